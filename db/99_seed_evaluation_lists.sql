-- The safety discipline: the evaluation reports and SafetyEvaluation take the contracts of this discipline as the safety
-- ones (the id the pages name).
INSERT INTO dbo.Base_Discipline (DisciplineId, Discipline, DisciplineCN) VALUES
    (N'ddcd51c2-1059-4cc8-8f6f-8936da88a4c4', N'Safety', N'安全');
GO
-- ContractorEvaluationEdit's score grid has these four rows.
INSERT INTO dbo.YearsScore (RowNo) VALUES (1), (2), (3), (4);
GO
-- The contract states SESRelatedDataEdit sets from the expiry date besides Valid and Closed (a state not in the list is
-- not kept); the evaluation pages read "Expired Soon".
INSERT INTO dbo.Sys_Const (ConstId, ConstValue, ConstText, GroupId, SortIndex) VALUES
    (N'EVAL2-FC_Status-ExpiredSoon', N'Expired Soon', N'Expired Soon', N'FC_Status', 3),
    (N'EVAL2-FC_Status-Expired', N'Expired', N'Expired', N'FC_Status', 4);
GO
