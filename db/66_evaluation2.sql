-- Contractor evaluation, second part: the score report's averages (Report/ReportPrint report 4), the safety variants of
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
