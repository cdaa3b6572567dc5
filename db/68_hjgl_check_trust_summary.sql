-- HJGL testing: the view of CheckManage/CheckQuantityStatistics.

-- Per pipeline and installation: its joints, how many of them are in a testing request, passed and failed.
CREATE VIEW dbo.HJGL_View_TrustNumSummary AS
SELECT j.ProjectId, j.InstallationId, j.ISO_ID, iso.ISO_IsoNo AS IsoNo, COUNT(*) AS JointNum, COUNT(t.JOT_ID) AS TrustNum,
       SUM(CASE WHEN t.States = '2' THEN 1 ELSE 0 END) AS PassNum, SUM(CASE WHEN t.States = '4' THEN 1 ELSE 0 END) AS FailNum
FROM dbo.HJGL_PW_JointInfo j
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN (SELECT JOT_ID, MAX(States) AS States FROM dbo.HJGL_CH_TrustItem GROUP BY JOT_ID) t ON t.JOT_ID = j.JOT_ID
GROUP BY j.ProjectId, j.InstallationId, j.ISO_ID, iso.ISO_IsoNo
GO
