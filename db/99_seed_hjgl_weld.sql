-- HJGL welding management: the project settings that ProjectSave copies into each new project (ProjectId '0').
-- Setting 5, the batching condition of welded joints (WeldReportEdit): the same conditions the pre-weld audit and the
-- welding web service batch by: 1 installation, 2 testing rate, 3 joint type, 4 pipe class, 5 steel, 6 standard,
-- 7 special joint.
INSERT INTO dbo.Project_Sys_Set (SetId, SetName, IsAuto, SetValue, ProjectId) VALUES (5, N'组批条件', NULL, N'1|2|3|4|5|6|7', N'0')
GO
