-- The safety discipline: the evaluation reports and SafetyEvaluation take the contracts of this discipline as the safety
-- ones (the id the pages name).
INSERT INTO dbo.Base_Discipline (DisciplineId, Discipline, DisciplineCN) VALUES
    (N'ddcd51c2-1059-4cc8-8f6f-8936da88a4c4', N'Safety', N'安全');
GO
-- ContractorEvaluationEdit's score grid has these four rows.
INSERT INTO dbo.YearsScore (RowNo) VALUES (1), (2), (3), (4);
GO
