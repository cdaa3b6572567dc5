-- Contractor evaluation (src/Evaluation): the scores, the report tables the performance report fills, the views the
-- evaluation pages read, and the procedures of the reports.

CREATE TABLE dbo.FC_Score (
    FC_ScoreId INT IDENTITY(1,1) NOT NULL,
    Contract_No NVARCHAR(500) NULL,
    Score1 DECIMAL(18,2) NULL,
    Score2 DECIMAL(18,2) NULL,
    Score3 DECIMAL(18,2) NULL,
    Score4 DECIMAL(18,2) NULL,
    Score5 DECIMAL(18,2) NULL,
    Score6 DECIMAL(18,2) NULL,
    UserId NVARCHAR(500) NULL,
    UserName NVARCHAR(500) NULL,
    Role NVARCHAR(500) NULL,
    RoleId NVARCHAR(500) NULL,
    DateIn DATETIME NULL,
    Honesty DECIMAL(18,2) NULL,
    Timely DECIMAL(18,2) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_FC_Score PRIMARY KEY (FC_ScoreId)
)
GO
CREATE TABLE dbo.Score_JournalEvaluation (
    JournalId INT IDENTITY(1,1) NOT NULL,
    SES_No NVARCHAR(500) NULL,
    Contract_No NVARCHAR(500) NULL,
    Role NVARCHAR(500) NULL,
    Evaluate_UserId NVARCHAR(500) NULL,
    Evaluate_UserName NVARCHAR(500) NULL,
    Evaluate_Time DATETIME NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Score_JournalEvaluation PRIMARY KEY (JournalId)
)
GO
CREATE TABLE dbo.FC_OverviewReport (
    ID INT IDENTITY(1,1) NOT NULL,
    TotalAvgScore1 DECIMAL(18,2) NULL,
    AvgEvaScore2 DECIMAL(18,2) NULL,
    TotalAvgScore2 DECIMAL(18,2) NULL,
    AvgEvaScore3 DECIMAL(18,2) NULL,
    TotalAvgScore3 DECIMAL(18,2) NULL,
    AvgEvaScore4 DECIMAL(18,2) NULL,
    TotalAvgScore4 DECIMAL(18,2) NULL,
    AvgEvaScore5 DECIMAL(18,2) NULL,
    TotalAvgScore5 DECIMAL(18,2) NULL,
    AvgEvaScore6 DECIMAL(18,2) NULL,
    TotalAvgScore6 DECIMAL(18,2) NULL,
    TimelyAvgSocre DECIMAL(18,2) NULL,
    HonestyAvgScore DECIMAL(18,2) NULL,
    CTSSAvgScore DECIMAL(18,2) NULL,
    CTSCAvgScore DECIMAL(18,2) NULL,
    MainCoordinatorAvgScore DECIMAL(18,2) NULL,
    UserRepresentativeAvgScore DECIMAL(18,2) NULL,
    CTSTAvgScore DECIMAL(18,2) NULL,
    CTEDAvgScore DECIMAL(18,2) NULL,
    IsSafe BIT NULL,
    ReportMonth NVARCHAR(500) NULL,
    FO_NO NVARCHAR(500) NULL,
    Work_Description NVARCHAR(500) NULL,
    Contractor NVARCHAR(500) NULL,
    ContractorCN NVARCHAR(500) NULL,
    ContractorEN NVARCHAR(500) NULL,
    ContractorShortName NVARCHAR(500) NULL,
    Main_Coordinator NVARCHAR(500) NULL,
    Total DECIMAL(18,2) NULL,
    Participation_Rate DECIMAL(18,2) NULL,
    EvaluateNum INT NULL,
    UserNum INT NULL,
    AvgEvaScore1 DECIMAL(18,2) NULL,
    CONSTRAINT PK_FC_OverviewReport PRIMARY KEY (ID)
)
GO
CREATE TABLE dbo.FC_NoEvaluatedUser (
    ID INT IDENTITY(1,1) NOT NULL,
    ReportMonth NVARCHAR(500) NULL,
    IsSafe BIT NULL,
    NotEvaluatedFoNo NVARCHAR(500) NULL,
    Account NVARCHAR(500) NULL,
    UserName NVARCHAR(500) NULL,
    IsEvaluate NVARCHAR(500) NULL,
    RoleName NVARCHAR(500) NULL,
    DepartName NVARCHAR(500) NULL,
    CONSTRAINT PK_FC_NoEvaluatedUser PRIMARY KEY (ID)
)
GO
CREATE TABLE dbo.FC_BigDepartEvaRate (
    ID INT IDENTITY(1,1) NOT NULL,
    ReportMonth NVARCHAR(500) NULL,
    Depart NVARCHAR(500) NULL,
    Team NVARCHAR(500) NULL,
    Participation_Rate DECIMAL(18,2) NULL,
    Participation_Rate_Type NVARCHAR(500) NULL,
    IsSafe BIT NULL,
    CONSTRAINT PK_FC_BigDepartEvaRate PRIMARY KEY (ID)
)
GO
CREATE TABLE dbo.SafetyPerformance (
    SafetyPerformanceId NVARCHAR(500) NOT NULL,
    ContractorId NVARCHAR(500) NULL,
    Years NVARCHAR(500) NULL,
    YearPrize NVARCHAR(500) NULL,
    Bonus DECIMAL(18,2) NULL,
    CONSTRAINT PK_SafetyPerformance PRIMARY KEY (SafetyPerformanceId)
)
GO
-- The contract's evaluation fields (ContractorEvaluationEdit) and whether a punishment was taken into an evaluation.
ALTER TABLE dbo.FC_SESRelatedData ADD Enumeration NVARCHAR(500) NULL, Forecasted DECIMAL(18,2) NULL, InquiryNum INT NULL,
    NCRReviewNum INT NULL, OthersNum INT NULL, PriceEvaluation1 NVARCHAR(500) NULL, PriceEvaluation2 NVARCHAR(500) NULL,
    PriceLevel NVARCHAR(50) NULL, Proposed NVARCHAR(500) NULL, ReviewOfFC NVARCHAR(500) NULL, SafetyBonus NVARCHAR(500) NULL,
    TechnicalBonus NVARCHAR(500) NULL, RectificationTimes NVARCHAR(50) NULL, GreenTimes NVARCHAR(50) NULL, YellowGreenTimes NVARCHAR(50) NULL,
    YellowTimes NVARCHAR(50) NULL, RedYellowTimes NVARCHAR(50) NULL, RedTimes NVARCHAR(50) NULL
GO
ALTER TABLE dbo.EMC_Punishment ADD IsUserEvaluated BIT NULL, IsUserEvaluatedTime DATETIME NULL, IsDepEvaluated BIT NULL,
    IsDepEvaluatedTime DATETIME NULL
GO
-- The users who score a contract: its user representative (UserType 1, a "User" evaluation).
CREATE VIEW dbo.EmailUserView
AS
SELECT NEWID() AS ConGuid, u.UserId, u.UserName, u.Email, fo.FO_NO, d.Discipline, 1 AS UserType,
       YEAR(GETDATE()) AS DateYear, MONTH(GETDATE()) AS DateMonth, 0 AS EmailType, CAST(NULL AS NVARCHAR(50)) AS EmailName,
       CASE WHEN EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = fo.FO_NO AND s.UserId = u.UserId AND s.Role = N'User'
           AND YEAR(s.DateIn) = YEAR(GETDATE()) AND MONTH(s.DateIn) = MONTH(GETDATE())) THEN 1 ELSE 0 END AS IsEvaluateType,
       CAST(N'User' AS NVARCHAR(50)) AS IsEvaluateName, 0 AS IsSafetyEvaluate
FROM dbo.FC_SESRelatedData AS fo
JOIN dbo.Sys_User AS u ON u.UserId = fo.User_Representative
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
GO
-- The department (leader) evaluators of a contract: its main coordinator (UserType 2, a "Dep" evaluation).
CREATE VIEW dbo.EmailUserLeaderView
AS
SELECT NEWID() AS ConGuid, u.UserId, u.UserName, u.Email, fo.FO_NO, d.Discipline, 2 AS UserType,
       YEAR(GETDATE()) AS DateYear, MONTH(GETDATE()) AS DateMonth, 0 AS EmailType, CAST(NULL AS NVARCHAR(50)) AS EmailName,
       CASE WHEN EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = fo.FO_NO AND s.UserId = u.UserId AND s.Role = N'Dep'
           AND YEAR(s.DateIn) = YEAR(GETDATE()) AND MONTH(s.DateIn) = MONTH(GETDATE())) THEN 1 ELSE 0 END AS IsEvaluateType,
       CAST(N'Dep' AS NVARCHAR(50)) AS IsEvaluateName, 0 AS IsSafetyEvaluate
FROM dbo.FC_SESRelatedData AS fo
JOIN dbo.Sys_User AS u ON u.UserId = fo.Main_Coordinator
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
GO
-- The SES entries of a contract with the names of its people.
CREATE VIEW dbo.FC_SESReportView
AS
SELECT r.ID, r.FO AS FO_NO, r.SES_No, r.Requisitioner, mc.Account AS MainCoordinatorUser, ca.Account AS ContractAdminUser,
       ur.Account AS UserRepresentativeUser, CAST(NULL AS NVARCHAR(50)) AS ViolationDegree, CAST(r.Blocked AS NVARCHAR(50)) AS Blocked,
       CAST(NULL AS NVARCHAR(50)) AS Deleted, CAST(NULL AS NVARCHAR(50)) AS ShowViolationDegree
FROM dbo.FC_SESReport AS r
LEFT JOIN dbo.FC_SESRelatedData AS fo ON fo.FO_NO = r.FO
LEFT JOIN dbo.Sys_User AS mc ON mc.UserId = fo.Main_Coordinator
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = fo.Contract_Admin
LEFT JOIN dbo.Sys_User AS ur ON ur.UserId = fo.User_Representative
GO
-- Honesty / timeliness marks of a contract (none recorded here: the score keeps them empty).
CREATE VIEW dbo.HonestyTimelyView
AS
SELECT fo.FO_NO AS Contract_No, CAST(NULL AS DECIMAL(18,2)) AS Honesty, CAST(NULL AS DECIMAL(18,2)) AS Timely
FROM dbo.FC_SESRelatedData AS fo
GO
CREATE VIEW dbo.TAR_HonestyTimelyView
AS
SELECT fo.FO_NO AS Contract_No, CAST(NULL AS DECIMAL(18,2)) AS Honesty, CAST(NULL AS DECIMAL(18,2)) AS Timely
FROM dbo.FC_SESRelatedData AS fo
GO
CREATE VIEW dbo.View_FC_Contractor
AS
SELECT CAST(fo.ID AS NVARCHAR(50)) AS ID, c.Contractor, d.Discipline, c.Contractor AS ContractorShortName, fo.FO_NO, fo.FC_Status,
       fo.Validate_Date, fo.Expire_Date
FROM dbo.FC_SESRelatedData AS fo
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
GO
-- The contract's evaluation sheet (ContractorEvaluation, ContractorEvaluationEdit).
CREATE VIEW dbo.View_Contractor_Evaluation
AS
SELECT fo.ID, fo.NCRReviewNum AS NCRTimes, CAST(NULL AS NVARCHAR(50)) AS RectificationTimes, CAST(NULL AS NVARCHAR(50)) AS GreenTimes,
       CAST(NULL AS NVARCHAR(50)) AS YellowGreenTimes, CAST(NULL AS NVARCHAR(50)) AS YellowTimes, CAST(NULL AS NVARCHAR(50)) AS RedYellowTimes,
       CAST(NULL AS NVARCHAR(50)) AS RedTimes, CAST(NULL AS NVARCHAR(50)) AS NotAudit, CAST(fo.OthersNum AS NVARCHAR(50)) AS OthersNum,
       CAST(NULL AS DECIMAL(18,2)) AS TechnicalBonusMalus, fo.Proposed, d.Discipline, fo.FO_NO, fo.Validate_Date, fo.Expire_Date,
       c.Contractor, CAST(NULL AS NVARCHAR(50)) AS VolumeAllocation, CAST(NULL AS NVARCHAR(50)) AS Spending_commitment,
       CAST(fo.Forecasted AS NVARCHAR(50)) AS Forecasted, CAST(NULL AS DECIMAL(18,2)) AS Total, CAST(NULL AS NVARCHAR(50)) AS YearAvg,
       CAST(fo.IfExtend AS NVARCHAR(50)) AS IfExtend, fo.PreviousFO, fo.FC_Status, fo.Contractor AS ContractorId, fo.Enumeration,
       fo.PriceEvaluation1, fo.PriceEvaluation2, fo.PriceLevel, CAST(fo.InquiryNum AS NVARCHAR(50)) AS InterviewTimes, fo.ReviewOfFC,
       CAST(DATEDIFF(YEAR, fo.Validate_Date, fo.Expire_Date) AS NVARCHAR(50)) AS YearDiff, fo.BuyerId, fo.Contract_Admin,
       fo.Main_Coordinator AS Main_CoordinatorId
FROM dbo.FC_SESRelatedData AS fo
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
GO
CREATE VIEW dbo.View_FC_ContractManagement
AS
SELECT CAST(fo.ID AS NVARCHAR(50)) AS ID, CAST(NULL AS NVARCHAR(50)) AS FileType, CAST(NULL AS DATETIME) AS OccurDate, fo.FO_NO,
       d.Discipline, d.Discipline AS DisciplineCN, d.Discipline AS DisciplineEn, c.Contractor, c.Contractor AS ContractorCN,
       c.Contractor AS ContractorEn, c.Contractor AS ContractorShortName, fo.Remark, fo.Contract_Admin, fo.Main_Coordinator,
       CAST(NULL AS NVARCHAR(50)) AS MCDept, fo.User_Representative, CAST(NULL AS NVARCHAR(50)) AS RenvetraDept,
       CAST(NULL AS DATETIME) AS UploadDate, CAST(NULL AS NVARCHAR(50)) AS BycDept
FROM dbo.FC_SESRelatedData AS fo
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
GO
-- A contract's monthly score (the sum of the six average scores) between two dates.
CREATE PROCEDURE dbo.Sp_ContractorEvaluation
    @StartTime DATETIME,
    @EndTime DATETIME,
    @FoNo NVARCHAR(50)
AS
SELECT s.Contract_No AS FO_NO, CONVERT(NVARCHAR(7), s.DateIn, 120) AS dataMonth,
       AVG(ISNULL(s.Score1, 0) + ISNULL(s.Score2, 0) + ISNULL(s.Score3, 0) + ISNULL(s.Score4, 0) + ISNULL(s.Score5, 0) + ISNULL(s.Score6, 0)) AS SumScore
FROM dbo.FC_Score AS s
WHERE s.Contract_No = @FoNo AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)
GROUP BY s.Contract_No, CONVERT(NVARCHAR(7), s.DateIn, 120)
GO
-- The overview of the scores entered between two dates: per contract, the users' average of each score.
CREATE PROCEDURE dbo.FN_OverviewReport
    @StartTime DATETIME,
    @EndTime DATETIME
AS
SELECT fo.FO_NO, c.Contractor, fo.Contract_Title AS Work_Description, mc.UserName AS Main_Coordinator,
       CAST(AVG(s.Score1) AS DECIMAL(18,2)) AS AvgEvaScore1, CAST(AVG(s.Score2) AS DECIMAL(18,2)) AS AvgEvaScore2, CAST(AVG(s.Score3) AS DECIMAL(18,2)) AS AvgEvaScore3,
       CAST(AVG(s.Score4) AS DECIMAL(18,2)) AS AvgEvaScore4, CAST(AVG(s.Score5) AS DECIMAL(18,2)) AS AvgEvaScore5, CAST(AVG(s.Score6) AS DECIMAL(18,2)) AS AvgEvaScore6,
       COUNT(*) AS EvaluateNum
FROM dbo.FC_Score AS s
JOIN dbo.FC_SESRelatedData AS fo ON fo.FO_NO = s.Contract_No
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Sys_User AS mc ON mc.UserId = fo.Main_Coordinator
WHERE s.Role = 'User' AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)
GROUP BY fo.FO_NO, c.Contractor, fo.Contract_Title, mc.UserName
GO
-- Every score entered between two dates, with its contract (EvaluationReport's extreme scores: the page keeps the extreme ones).
CREATE PROCEDURE dbo.FN_ExtremeScoresReport
    @StartTime DATETIME,
    @EndTime DATETIME
AS
SELECT NEWID() AS NewGuid, fo.FO_NO, c.Contractor, fo.Contract_Title AS Work_Description, s.UserName, ca.UserName AS Contract_Admin,
       s.DateIn, s.Role, s.Score1, s.Score2, s.Score3, s.Score4, s.Score5, s.Score6, (ISNULL(s.Timely, 0) + ISNULL(s.Honesty, 0)) AS Score7
FROM dbo.FC_Score AS s
JOIN dbo.FC_SESRelatedData AS fo ON fo.FO_NO = s.Contract_No
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = fo.Contract_Admin
WHERE s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)
GO
-- The monthly score of every contract between two dates (EvaluationReport's year to date).
CREATE PROCEDURE dbo.FN_YearToDateReport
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
WHERE s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime)
GROUP BY fo.FO_NO, fo.Contract_Title, c.Contractor, ca.UserName, mc.UserName, CONVERT(NVARCHAR(7), s.DateIn, 120)
GO
-- The evaluating users (user representatives) who have not scored their contract between two dates.
CREATE PROCEDURE dbo.FN_NoEvaluationUsersReport
    @StartTime DATETIME,
    @EndTime DATETIME
AS
SELECT v.FO_NO AS Contract_No, u.Account AS Evaluate_UserName, u.UserName, '0' AS isEvaluate, 'User' AS RoleName, d.DepartName,
       CAST(NULL AS NVARCHAR(50)) AS CTSSEva, CAST(NULL AS NVARCHAR(50)) AS CTSCEva, CAST(NULL AS NVARCHAR(50)) AS MainCEva,
       CAST(NULL AS NVARCHAR(50)) AS UserREva, CAST(NULL AS NVARCHAR(50)) AS CTMT1Eva, CAST(NULL AS NVARCHAR(50)) AS CTMT2Eva,
       CAST(NULL AS NVARCHAR(50)) AS ConAREva
FROM dbo.EmailUserView AS v
JOIN dbo.Sys_User AS u ON u.UserId = v.UserId
LEFT JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
WHERE NOT EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = v.FO_NO AND s.UserId = v.UserId
                  AND s.DateIn >= @StartTime AND s.DateIn < DATEADD(DAY, 1, @EndTime))
GO
