-- EditorManage (lessons learned, PM, permits, project control, punch, SQIB, TDC): the PM columns and the punch view.

ALTER TABLE dbo.Editor_PM ADD RevisedStartIsAct BIT NULL;
GO
ALTER TABLE dbo.Editor_PM ADD RevisedEndIsAct BIT NULL;
GO

-- Punch items with their project's job number; States: 1 open, 2 checked by the CTE checker.
CREATE VIEW dbo.View_Punch AS
SELECT p.PunchId, p.EProjectId, e.ProjectControl_JobNo,
       CASE WHEN p.CTECheckDate IS NULL THEN '1' ELSE '2' END AS States,
       p.TagNo, p.ClassId, p.ClassName, p.DisciplineId, p.DisciplineName, p.Area, p.Description, p.ActionType,
       p.RespUnitPerson, p.BYC_Person, p.InitiatedByDate, p.InitiatedByName, p.ResiedById, p.ResiedByName,
       p.PlanedFinishDate, p.CTECheckerId, p.CTECheckerName, p.CTECheckDate, p.OwnerCheckerId, p.OwnerCheckDate, p.Remark
FROM dbo.Editor_Punch AS p
LEFT JOIN dbo.Editor_EProject AS e ON e.EProjectId = p.EProjectId;
GO
