-- Contractor evaluation, beside db/57_evaluation.sql: the score report's averages (Report/ReportPrint report 4), the safety variants of
-- the reports, the department evaluation and participation rates, the evaluating users and the evaluation interface.

-- One contract's averaged scores between two dates (ReportPrint report 4, ScoreReport.rdlc data set ScoreDC): the six
-- scores averaged over every evaluator; the average total of each kind of evaluator (the user representative, the main
-- coordinator, the roles named CTSS / CTSC / CTS/T / CTE/D); the users' ("User") and departments' ("Dep") average totals.
CREATE PROCEDURE dbo.FN_AveScore
    @StartTime DATETIME,
    @EndTime DATETIME,
    @FcId NVARCHAR(50)
AS
SELECT NEWID() AS NewGuid, fo.FO_NO AS Contract_No, fo.Contract_Title, c.Contractor, fo.Contract_Title AS Contract_Title_CN,
       c.Contractor AS ContractorCN,
       CAST(ISNULL(AVG(s.Score1), 0) AS DECIMAL(18,2)) AS Score1, CAST(ISNULL(AVG(s.Score2), 0) AS DECIMAL(18,2)) AS Score2,
       CAST(ISNULL(AVG(s.Score3), 0) AS DECIMAL(18,2)) AS Score3, CAST(ISNULL(AVG(s.Score4), 0) AS DECIMAL(18,2)) AS Score4,
       CAST(ISNULL(AVG(s.Score5), 0) AS DECIMAL(18,2)) AS Score5, CAST(ISNULL(AVG(s.Score6), 0) AS DECIMAL(18,2)) AS Score6,
       CAST(ISNULL(AVG(CASE WHEN r.RoleName LIKE 'CTSS%' THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END), 0) AS DECIMAL(18,2)) AS CTSSAvgScore,
       CAST(ISNULL(AVG(CASE WHEN r.RoleName LIKE 'CTSC%' THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END), 0) AS DECIMAL(18,2)) AS CTSCAvgScore,
       CAST(ISNULL(AVG(CASE WHEN s.UserId = fo.Main_Coordinator THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END), 0) AS DECIMAL(18,2)) AS MainCoordinatorAvgScore,
       CAST(ISNULL(AVG(CASE WHEN s.UserId = fo.User_Representative THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END), 0) AS DECIMAL(18,2)) AS UserRepresentativeAvgScore,
       CAST(ISNULL(AVG(CASE WHEN r.RoleName LIKE 'CTS/T%' THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END), 0) AS DECIMAL(18,2)) AS CTSTAvgScore,
       CAST(ISNULL(AVG(CASE WHEN r.RoleName LIKE 'CTE/D%' THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END), 0) AS DECIMAL(18,2)) AS CTEDAvgScore,
       CAST(AVG(s.Timely) AS DECIMAL(18,2)) AS TimelyAvgSocre, CAST(AVG(s.Honesty) AS DECIMAL(18,2)) AS HonestyAvgScore,
       CAST(AVG(CASE WHEN s.Role = 'User' THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END) AS DECIMAL(18,2)) AS SumUserAvg,
       CAST(AVG(CASE WHEN s.Role = 'Dep' THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END) AS DECIMAL(18,2)) AS SumDepAvg
FROM dbo.FC_Score AS s
JOIN dbo.FC_SESRelatedData AS fo ON fo.FO_NO = s.Contract_No
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Sys_Role AS r ON r.RoleId = s.RoleId
WHERE s.Contract_No = @FcId AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)
GROUP BY fo.FO_NO, fo.Contract_Title, c.Contractor
GO

-- Safety and the rest: the reports tell a safety contract by its discipline (EvaluationReport's year to date and evaluated
-- users: DisciplineId 'ddcd51c2-1059-4cc8-8f6f-8936da88a4c4'); its evaluators are the safety evaluators
-- (IsSafetyEvaluate 1: SafetyEvaluation lists them, EvaluationNew the others). The seed names that discipline.
DROP VIEW dbo.EmailUserView
GO
CREATE VIEW dbo.EmailUserView
AS
SELECT NEWID() AS ConGuid, u.UserId, u.UserName, u.Email, fo.FO_NO, d.Discipline, 1 AS UserType,
       YEAR(GETDATE()) AS DateYear, MONTH(GETDATE()) AS DateMonth, 0 AS EmailType, CAST(NULL AS NVARCHAR(50)) AS EmailName,
       CASE WHEN EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = fo.FO_NO AND s.UserId = u.UserId AND s.Role = N'User'
           AND YEAR(s.DateIn) = YEAR(GETDATE()) AND MONTH(s.DateIn) = MONTH(GETDATE())) THEN 1 ELSE 0 END AS IsEvaluateType,
       CAST(N'User' AS NVARCHAR(50)) AS IsEvaluateName,
       CASE WHEN fo.DisciplineId = 'ddcd51c2-1059-4cc8-8f6f-8936da88a4c4' THEN 1 ELSE 0 END AS IsSafetyEvaluate
FROM dbo.FC_SESRelatedData AS fo
JOIN dbo.Sys_User AS u ON u.UserId = fo.User_Representative
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
GO
DROP VIEW dbo.EmailUserLeaderView
GO
CREATE VIEW dbo.EmailUserLeaderView
AS
SELECT NEWID() AS ConGuid, u.UserId, u.UserName, u.Email, fo.FO_NO, d.Discipline, 2 AS UserType,
       YEAR(GETDATE()) AS DateYear, MONTH(GETDATE()) AS DateMonth, 0 AS EmailType, CAST(NULL AS NVARCHAR(50)) AS EmailName,
       CASE WHEN EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = fo.FO_NO AND s.UserId = u.UserId AND s.Role = N'Dep'
           AND YEAR(s.DateIn) = YEAR(GETDATE()) AND MONTH(s.DateIn) = MONTH(GETDATE())) THEN 1 ELSE 0 END AS IsEvaluateType,
       CAST(N'Dep' AS NVARCHAR(50)) AS IsEvaluateName,
       CASE WHEN fo.DisciplineId = 'ddcd51c2-1059-4cc8-8f6f-8936da88a4c4' THEN 1 ELSE 0 END AS IsSafetyEvaluate
FROM dbo.FC_SESRelatedData AS fo
JOIN dbo.Sys_User AS u ON u.UserId = fo.Main_Coordinator
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
GO
-- Every evaluator of a contract: the user representative ("User") and the main coordinator ("Dep").
CREATE VIEW dbo.View_FC_Evaluator
AS
SELECT v.UserId, v.FO_NO, CAST(N'User' AS NVARCHAR(50)) AS RoleName, v.IsSafetyEvaluate FROM dbo.EmailUserView AS v
UNION ALL
SELECT l.UserId, l.FO_NO, CAST(N'Dep' AS NVARCHAR(50)) AS RoleName, l.IsSafetyEvaluate FROM dbo.EmailUserLeaderView AS l
GO
DROP PROCEDURE dbo.FN_OverviewReport
GO
-- The overview of the scores entered between two dates (contracts other than the safety ones; with @Safety 1 the safety ones), per contract: the users' average of each
-- score (AvgEvaScore), every evaluator's (TotalAvgScore), each kind of evaluator's average total, the evaluators who
-- scored of those who evaluate it (participation). ReportMonth is the month evaluated (the one before the dates).
CREATE PROCEDURE dbo.FN_OverviewReport
    @StartTime DATETIME,
    @EndTime DATETIME,
    @Safety INT = 0
AS
SELECT CONVERT(NVARCHAR(7), DATEADD(MONTH, -1, @StartTime), 120) AS ReportMonth, fo.FO_NO, c.Contractor, c.ContractorCN,
       c.Contractor AS ContractorEN, c.Contractor AS ContractorShortName, fo.Contract_Title AS Work_Description,
       mc.UserName AS Main_Coordinator,
       CAST(AVG(CASE WHEN s.Role = 'User' THEN s.Score1 END) AS DECIMAL(18,2)) AS AvgEvaScore1,
       CAST(AVG(CASE WHEN s.Role = 'User' THEN s.Score2 END) AS DECIMAL(18,2)) AS AvgEvaScore2,
       CAST(AVG(CASE WHEN s.Role = 'User' THEN s.Score3 END) AS DECIMAL(18,2)) AS AvgEvaScore3,
       CAST(AVG(CASE WHEN s.Role = 'User' THEN s.Score4 END) AS DECIMAL(18,2)) AS AvgEvaScore4,
       CAST(AVG(CASE WHEN s.Role = 'User' THEN s.Score5 END) AS DECIMAL(18,2)) AS AvgEvaScore5,
       CAST(AVG(CASE WHEN s.Role = 'User' THEN s.Score6 END) AS DECIMAL(18,2)) AS AvgEvaScore6,
       CAST(AVG(s.Score1) AS DECIMAL(18,2)) AS TotalAvgScore1, CAST(AVG(s.Score2) AS DECIMAL(18,2)) AS TotalAvgScore2,
       CAST(AVG(s.Score3) AS DECIMAL(18,2)) AS TotalAvgScore3, CAST(AVG(s.Score4) AS DECIMAL(18,2)) AS TotalAvgScore4,
       CAST(AVG(s.Score5) AS DECIMAL(18,2)) AS TotalAvgScore5, CAST(AVG(s.Score6) AS DECIMAL(18,2)) AS TotalAvgScore6,
       CAST(AVG(s.Timely) AS DECIMAL(18,2)) AS TimelyAvgSocre, CAST(AVG(s.Honesty) AS DECIMAL(18,2)) AS HonestyAvgScore,
       CAST(AVG(CASE WHEN r.RoleName LIKE 'CTSS%' THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END) AS DECIMAL(18,2)) AS CTSSAvgScore,
       CAST(AVG(CASE WHEN r.RoleName LIKE 'CTSC%' THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END) AS DECIMAL(18,2)) AS CTSCAvgScore,
       CAST(AVG(CASE WHEN s.UserId = fo.Main_Coordinator THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END) AS DECIMAL(18,2)) AS MainCoordinatorAvgScore,
       CAST(AVG(CASE WHEN s.UserId = fo.User_Representative THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END) AS DECIMAL(18,2)) AS UserRepresentativeAvgScore,
       CAST(AVG(CASE WHEN r.RoleName LIKE 'CTS/T%' THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END) AS DECIMAL(18,2)) AS CTSTAvgScore,
       CAST(AVG(CASE WHEN r.RoleName LIKE 'CTE/D%' THEN s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6 END) AS DECIMAL(18,2)) AS CTEDAvgScore,
       CAST(ISNULL(AVG(s.Score1 + s.Score2 + s.Score3 + s.Score4 + s.Score5 + s.Score6), 0) AS DECIMAL(18,2)) AS Total,
       COUNT(DISTINCT s.UserId) AS EvaluateNum,
       (SELECT COUNT(*) FROM dbo.View_FC_Evaluator AS e WHERE e.FO_NO = fo.FO_NO) AS UserNum,
       CAST(ISNULL(100.0 * COUNT(DISTINCT s.UserId) / NULLIF((SELECT COUNT(*) FROM dbo.View_FC_Evaluator AS e WHERE e.FO_NO = fo.FO_NO), 0), 0) AS DECIMAL(18,2)) AS Participation_Rate
FROM dbo.FC_Score AS s
JOIN dbo.FC_SESRelatedData AS fo ON fo.FO_NO = s.Contract_No
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Sys_User AS mc ON mc.UserId = fo.Main_Coordinator
LEFT JOIN dbo.Sys_Role AS r ON r.RoleId = s.RoleId
WHERE CASE WHEN fo.DisciplineId = 'ddcd51c2-1059-4cc8-8f6f-8936da88a4c4' THEN 1 ELSE 0 END = @Safety AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)
GROUP BY fo.FO_NO, c.Contractor, c.ContractorCN, fo.Contract_Title, mc.UserName, fo.Main_Coordinator, fo.User_Representative
GO
DROP PROCEDURE dbo.FN_NoEvaluationUsersReport
GO
-- The evaluators (user representatives "User"; main coordinators "Dep", named "AutoDep" and given in MainCEva) of contracts other than the safety ones (with @Safety 1 the safety ones) who
-- have not scored them between two dates.
CREATE PROCEDURE dbo.FN_NoEvaluationUsersReport
    @StartTime DATETIME,
    @EndTime DATETIME,
    @Safety INT = 0
AS
SELECT CONVERT(NVARCHAR(7), DATEADD(MONTH, -1, @StartTime), 120) AS ReportMonth, e.FO_NO AS Contract_No,
       CASE WHEN e.RoleName = 'Dep' THEN 'AutoDep' ELSE u.Account END AS Evaluate_UserName, u.UserName, '0' AS isEvaluate, e.RoleName, d.DepartName,
       CAST(NULL AS NVARCHAR(50)) AS CTSSEva, CAST(NULL AS NVARCHAR(50)) AS CTSCEva,
       CASE WHEN e.RoleName = 'Dep' THEN u.UserId END AS MainCEva,
       CAST(NULL AS NVARCHAR(50)) AS UserREva, CAST(NULL AS NVARCHAR(50)) AS CTMT1Eva, CAST(NULL AS NVARCHAR(50)) AS CTMT2Eva,
       CAST(NULL AS NVARCHAR(50)) AS ConAREva
FROM dbo.View_FC_Evaluator AS e
JOIN dbo.Sys_User AS u ON u.UserId = e.UserId
LEFT JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
WHERE e.IsSafetyEvaluate = @Safety
  AND NOT EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = e.FO_NO AND s.UserId = e.UserId AND s.Role = e.RoleName
                  AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime))
GO
-- The evaluators (user representatives "User"; main coordinators "Dep", named "AutoDep" and given in MainCEva) of contracts other than the safety ones (with @Safety 1 the safety ones) who
-- have scored them between two dates.
CREATE PROCEDURE dbo.FN_EvaluationUsersReport
    @StartTime DATETIME,
    @EndTime DATETIME,
    @Safety INT = 0
AS
SELECT CONVERT(NVARCHAR(7), DATEADD(MONTH, -1, @StartTime), 120) AS ReportMonth, e.FO_NO AS Contract_No,
       CASE WHEN e.RoleName = 'Dep' THEN 'AutoDep' ELSE u.Account END AS Evaluate_UserName, u.UserName, '1' AS isEvaluate, e.RoleName, d.DepartName,
       CAST(NULL AS NVARCHAR(50)) AS CTSSEva, CAST(NULL AS NVARCHAR(50)) AS CTSCEva,
       CASE WHEN e.RoleName = 'Dep' THEN u.UserId END AS MainCEva,
       CAST(NULL AS NVARCHAR(50)) AS UserREva, CAST(NULL AS NVARCHAR(50)) AS CTMT1Eva, CAST(NULL AS NVARCHAR(50)) AS CTMT2Eva,
       CAST(NULL AS NVARCHAR(50)) AS ConAREva
FROM dbo.View_FC_Evaluator AS e
JOIN dbo.Sys_User AS u ON u.UserId = e.UserId
LEFT JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
WHERE e.IsSafetyEvaluate = @Safety
  AND EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = e.FO_NO AND s.UserId = e.UserId AND s.Role = e.RoleName
                  AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime))
GO
-- The evaluation rate of each big department (contracts other than the safety ones; with @Safety 1 the safety ones): of its people's evaluations to make (one per
-- contract and evaluator), the percentage made between two dates. A big department is the department code up to its "/".
CREATE PROCEDURE dbo.sp_BigDepartEvaRate
    @StartTime DATETIME,
    @EndTime DATETIME,
    @Safety INT = 0
AS
SELECT CASE WHEN CHARINDEX('/', d.DepartCode) > 0 THEN LEFT(d.DepartCode, CHARINDEX('/', d.DepartCode) - 1) ELSE d.DepartCode END AS DepartCode, CAST(100.0 * SUM(CASE WHEN EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = e.FO_NO AND s.UserId = e.UserId AND s.Role = e.RoleName AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)) THEN 1 ELSE 0 END) / COUNT(*) AS DECIMAL(18,2)) AS Rate
FROM dbo.View_FC_Evaluator AS e
JOIN dbo.Sys_User AS u ON u.UserId = e.UserId
JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
WHERE e.IsSafetyEvaluate = @Safety
GROUP BY CASE WHEN CHARINDEX('/', d.DepartCode) > 0 THEN LEFT(d.DepartCode, CHARINDEX('/', d.DepartCode) - 1) ELSE d.DepartCode END
ORDER BY 1
GO
-- The same rate of each department.
CREATE PROCEDURE dbo.sp_DepartEvaRate
    @StartTime DATETIME,
    @EndTime DATETIME,
    @Safety INT = 0
AS
SELECT d.DepartCode, CAST(100.0 * SUM(CASE WHEN EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = e.FO_NO AND s.UserId = e.UserId AND s.Role = e.RoleName AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)) THEN 1 ELSE 0 END) / COUNT(*) AS DECIMAL(18,2)) AS Rate
FROM dbo.View_FC_Evaluator AS e
JOIN dbo.Sys_User AS u ON u.UserId = e.UserId
JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
WHERE e.IsSafetyEvaluate = @Safety
GROUP BY d.DepartCode
ORDER BY 1
GO
-- The participation rates (a fraction: the performance report shows it times 100) of the month evaluated
-- (PerformanceReport's extraction): each big department's (SubDepartCode empty) and each of its teams' (the departments
-- whose code goes on after the "/").
CREATE PROCEDURE dbo.sp_DepParticipationRate
    @StartTime DATETIME,
    @EndTime DATETIME,
    @Safety INT = 0
AS
SELECT CONVERT(NVARCHAR(7), DATEADD(MONTH, -1, @StartTime), 120) AS ReportMonth, CASE WHEN CHARINDEX('/', d.DepartCode) > 0 THEN LEFT(d.DepartCode, CHARINDEX('/', d.DepartCode) - 1) ELSE d.DepartCode END AS DepartCode,
       CAST(N'' AS NVARCHAR(500)) AS SubDepartCode, CAST(1.0 * SUM(CASE WHEN EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = e.FO_NO AND s.UserId = e.UserId AND s.Role = e.RoleName AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)) THEN 1 ELSE 0 END) / COUNT(*) AS DECIMAL(18,2)) AS Rate
FROM dbo.View_FC_Evaluator AS e
JOIN dbo.Sys_User AS u ON u.UserId = e.UserId
JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
WHERE e.IsSafetyEvaluate = @Safety
GROUP BY CASE WHEN CHARINDEX('/', d.DepartCode) > 0 THEN LEFT(d.DepartCode, CHARINDEX('/', d.DepartCode) - 1) ELSE d.DepartCode END
UNION ALL
SELECT CONVERT(NVARCHAR(7), DATEADD(MONTH, -1, @StartTime), 120) AS ReportMonth, CASE WHEN CHARINDEX('/', d.DepartCode) > 0 THEN LEFT(d.DepartCode, CHARINDEX('/', d.DepartCode) - 1) ELSE d.DepartCode END AS DepartCode,
       d.DepartCode AS SubDepartCode, CAST(1.0 * SUM(CASE WHEN EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = e.FO_NO AND s.UserId = e.UserId AND s.Role = e.RoleName AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)) THEN 1 ELSE 0 END) / COUNT(*) AS DECIMAL(18,2)) AS Rate
FROM dbo.View_FC_Evaluator AS e
JOIN dbo.Sys_User AS u ON u.UserId = e.UserId
JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
WHERE e.IsSafetyEvaluate = @Safety AND CHARINDEX('/', d.DepartCode) > 0
GROUP BY CASE WHEN CHARINDEX('/', d.DepartCode) > 0 THEN LEFT(d.DepartCode, CHARINDEX('/', d.DepartCode) - 1) ELSE d.DepartCode END, d.DepartCode
GO
-- FN_OverviewReport of the safety contracts.
CREATE PROCEDURE dbo.FN_Safety_OverviewReport
    @StartTime DATETIME,
    @EndTime DATETIME
AS
EXEC dbo.FN_OverviewReport @StartTime, @EndTime, 1
GO
-- Every score entered between two dates on a safety contract, with its contract (EvaluationReport's extreme scores).
CREATE PROCEDURE dbo.FN_Safety_ExtremeScoresReport
    @StartTime DATETIME,
    @EndTime DATETIME
AS
EXEC dbo.FN_ExtremeScoresReport @StartTime, @EndTime, 1
GO
-- The monthly score of every safety contract between two dates (EvaluationReport's year to date).
CREATE PROCEDURE dbo.FN_Safety_YearToDateReport
    @StartTime DATETIME,
    @EndTime DATETIME
AS
SELECT fo.FO_NO, fo.Contract_Title, c.Contractor, ca.UserName AS Contract_Admin, mc.UserName AS Main_Coordinator,
       CONVERT(NVARCHAR(7), s.DateIn, 120) AS dataMonth,
       AVG(ISNULL(s.Score1, 0) + ISNULL(s.Score2, 0) + ISNULL(s.Score3, 0) + ISNULL(s.Score4, 0) + ISNULL(s.Score5, 0) + ISNULL(s.Score6, 0)) AS SumScore
FROM dbo.FC_Score AS s
JOIN dbo.FC_SESRelatedData AS fo ON fo.FO_NO = s.Contract_No
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = fo.Contract_Admin
LEFT JOIN dbo.Sys_User AS mc ON mc.UserId = fo.Main_Coordinator
WHERE fo.DisciplineId = 'ddcd51c2-1059-4cc8-8f6f-8936da88a4c4' AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)
GROUP BY fo.FO_NO, fo.Contract_Title, c.Contractor, ca.UserName, mc.UserName, CONVERT(NVARCHAR(7), s.DateIn, 120)
GO
-- The evaluators (user representatives "User"; main coordinators "Dep", named "AutoDep" and given in MainCEva) of safety contracts who
-- have not scored them between two dates.
CREATE PROCEDURE dbo.FN_Safety_NoEvaluationUsersReport
    @StartTime DATETIME,
    @EndTime DATETIME
AS
EXEC dbo.FN_NoEvaluationUsersReport @StartTime, @EndTime, 1
GO
-- The evaluators (user representatives "User"; main coordinators "Dep", named "AutoDep" and given in MainCEva) of safety contracts who
-- have scored them between two dates.
CREATE PROCEDURE dbo.FN_Safety_EvaluationUsersReport
    @StartTime DATETIME,
    @EndTime DATETIME
AS
EXEC dbo.FN_EvaluationUsersReport @StartTime, @EndTime, 1
GO
-- The evaluation rate of each big department (safety contracts): of its people's evaluations to make (one per
-- contract and evaluator), the percentage made between two dates. A big department is the department code up to its "/".
CREATE PROCEDURE dbo.sp_Safety_BigDepartEvaRate
    @StartTime DATETIME,
    @EndTime DATETIME
AS
EXEC dbo.sp_BigDepartEvaRate @StartTime, @EndTime, 1
GO
-- The same rate of each department.
CREATE PROCEDURE dbo.sp_Safety_DepartEvaRate
    @StartTime DATETIME,
    @EndTime DATETIME
AS
EXEC dbo.sp_DepartEvaRate @StartTime, @EndTime, 1
GO
-- sp_DepParticipationRate of the safety contracts' evaluators.
CREATE PROCEDURE dbo.sp_Safety_DepParticipationRate
    @StartTime DATETIME,
    @EndTime DATETIME
AS
EXEC dbo.sp_DepParticipationRate @StartTime, @EndTime, 1
GO
-- The evaluations entered between two dates (MyWebService.GetContractEvaluation, for another system): each score
-- with its contract, contractor and evaluator.
CREATE PROCEDURE dbo.FN_Evaluation_Interface
    @firstDay DATETIME,
    @lastDay DATETIME
AS
SELECT fo.FO_NO, fo.Contract_Title, c.Contractor, d.Discipline, s.UserName, u.Account, s.Role, s.DateIn,
       s.Score1, s.Score2, s.Score3, s.Score4, s.Score5, s.Score6, s.Timely, s.Honesty,
       (ISNULL(s.Score1, 0) + ISNULL(s.Score2, 0) + ISNULL(s.Score3, 0) + ISNULL(s.Score4, 0) + ISNULL(s.Score5, 0) + ISNULL(s.Score6, 0)) AS SumScore
FROM dbo.FC_Score AS s
JOIN dbo.FC_SESRelatedData AS fo ON fo.FO_NO = s.Contract_No
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
LEFT JOIN dbo.Sys_User AS u ON u.UserId = s.UserId
WHERE s.DateIn >= @firstDay AND s.DateIn < DATEADD(DAY, 1, @lastDay)
ORDER BY fo.FO_NO, s.DateIn
GO
-- The contract documents (SES contract management, FC_ContractManagement) with their file type and contract: the
-- performance report lists the NCRs, contract interviews (合同约谈) and stop-work reports (停工整改报告) among them.
DROP VIEW dbo.View_FC_ContractManagement
GO
CREATE VIEW dbo.View_FC_ContractManagement
AS
SELECT con.FileId AS ID, ft.FileType, con.OccurDate, fo.FO_NO,
       d.Discipline, d.DisciplineCN, d.Discipline AS DisciplineEn, c.Contractor, c.ContractorCN,
       c.Contractor AS ContractorEn, c.Contractor AS ContractorShortName, con.Remark, ca.UserName AS Contract_Admin,
       mc.UserName AS Main_Coordinator, mcd.DepartName AS MCDept, ur.UserName AS User_Representative,
       rd.DepartName AS RenvetraDept, con.UploadDate, bd.DepartName AS BycDept
FROM dbo.FC_ContractManagement AS con
JOIN dbo.FC_SESRelatedData AS fo ON fo.ID = con.FC_ID
LEFT JOIN dbo.Base_FileType AS ft ON ft.FileTypeId = con.FileTypeId
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = fo.Contract_Admin
LEFT JOIN dbo.Sys_User AS mc ON mc.UserId = fo.Main_Coordinator
LEFT JOIN dbo.Base_Depart AS mcd ON mcd.DepartId = mc.DepartId
LEFT JOIN dbo.Sys_User AS ur ON ur.UserId = fo.User_Representative
LEFT JOIN dbo.Base_Depart AS rd ON rd.DepartId = con.RenvetraDept
LEFT JOIN dbo.Base_Depart AS bd ON bd.DepartId = con.BycDept
GO
-- The contract's evaluation sheet (ContractorEvaluation, ContractorEvaluationEdit) again, its text columns never NULL (the
-- pages show them with ToString()): the SES cost spent, the contract's average monthly score of the last twelve months
-- (YearAvg), counts 0 where nothing is recorded.
DROP VIEW dbo.View_Contractor_Evaluation
GO
CREATE VIEW dbo.View_Contractor_Evaluation
AS
SELECT fo.ID, fo.NCRReviewNum AS NCRTimes, ISNULL(fo.RectificationTimes, N'0') AS RectificationTimes, ISNULL(fo.GreenTimes, N'0') AS GreenTimes,
       ISNULL(fo.YellowGreenTimes, N'0') AS YellowGreenTimes, ISNULL(fo.YellowTimes, N'0') AS YellowTimes, ISNULL(fo.RedYellowTimes, N'0') AS RedYellowTimes,
       ISNULL(fo.RedTimes, N'0') AS RedTimes, CAST(NULL AS NVARCHAR(50)) AS NotAudit, ISNULL(CAST(fo.OthersNum AS NVARCHAR(50)), N'0') AS OthersNum,
       CAST(NULLIF(fo.TechnicalBonus, N'') AS DECIMAL(18,2)) AS TechnicalBonusMalus, fo.Proposed, d.Discipline, fo.FO_NO, fo.Validate_Date, fo.Expire_Date,
       c.Contractor, CAST(NULL AS NVARCHAR(50)) AS VolumeAllocation,
       ISNULL((SELECT CAST(SUM(r.SSR_Actual_cost) AS NVARCHAR(50)) FROM dbo.FC_SESReport AS r WHERE r.FO = fo.FO_NO), N'0') AS Spending_commitment,
       ISNULL(CAST(fo.Forecasted AS NVARCHAR(50)), N'') AS Forecasted, CAST(NULL AS DECIMAL(18,2)) AS Total,
       ISNULL((SELECT CAST(CAST(AVG(ISNULL(s.Score1, 0) + ISNULL(s.Score2, 0) + ISNULL(s.Score3, 0) + ISNULL(s.Score4, 0) + ISNULL(s.Score5, 0) + ISNULL(s.Score6, 0)) AS DECIMAL(18,2)) AS NVARCHAR(50))
               FROM dbo.FC_Score AS s WHERE s.Contract_No = fo.FO_NO AND s.DateIn >= DATEADD(MONTH, -12, GETDATE())), N'0') AS YearAvg,
       CAST(fo.IfExtend AS NVARCHAR(50)) AS IfExtend, ISNULL(fo.PreviousFO, N'') AS PreviousFO, fo.FC_Status, fo.Contractor AS ContractorId, fo.Enumeration,
       fo.PriceEvaluation1, fo.PriceEvaluation2, fo.PriceLevel, ISNULL(CAST(fo.InquiryNum AS NVARCHAR(50)), N'0') AS InterviewTimes, fo.ReviewOfFC,
       ISNULL(CAST(DATEDIFF(YEAR, fo.Validate_Date, fo.Expire_Date) AS NVARCHAR(50)), N'0') AS YearDiff, fo.BuyerId, fo.Contract_Admin,
       fo.Main_Coordinator AS Main_CoordinatorId
FROM dbo.FC_SESRelatedData AS fo
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
GO
-- The four rows of ContractorEvaluationEdit's two-year score grid (month headers and scores of the first and second year;
-- the page fills the cells).
CREATE TABLE dbo.YearsScore (
    RowNo INT NOT NULL,
    YearName NVARCHAR(50) NULL,
    M1 NVARCHAR(50) NULL, M2 NVARCHAR(50) NULL, M3 NVARCHAR(50) NULL, M4 NVARCHAR(50) NULL, M5 NVARCHAR(50) NULL, M6 NVARCHAR(50) NULL,
    M7 NVARCHAR(50) NULL, M8 NVARCHAR(50) NULL, M9 NVARCHAR(50) NULL, M10 NVARCHAR(50) NULL, M11 NVARCHAR(50) NULL, M12 NVARCHAR(50) NULL,
    CONSTRAINT PK_YearsScore PRIMARY KEY (RowNo)
)
GO
-- The extreme scores of the contracts other than the safety ones (with @Safety 1, FN_Safety_ExtremeScoresReport's, the safety ones).
DROP PROCEDURE dbo.FN_ExtremeScoresReport
GO
CREATE PROCEDURE dbo.FN_ExtremeScoresReport
    @StartTime DATETIME,
    @EndTime DATETIME,
    @Safety INT = 0
AS
SELECT NEWID() AS NewGuid, fo.FO_NO, c.Contractor, fo.Contract_Title AS Work_Description, s.UserName, ca.UserName AS Contract_Admin,
       s.DateIn, s.Role, s.Score1, s.Score2, s.Score3, s.Score4, s.Score5, s.Score6, (ISNULL(s.Timely, 0) + ISNULL(s.Honesty, 0)) AS Score7
FROM dbo.FC_Score AS s
JOIN dbo.FC_SESRelatedData AS fo ON fo.FO_NO = s.Contract_No
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = fo.Contract_Admin
WHERE CASE WHEN fo.DisciplineId = 'ddcd51c2-1059-4cc8-8f6f-8936da88a4c4' THEN 1 ELSE 0 END = @Safety AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)
GO
