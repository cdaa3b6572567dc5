-- The print reports the print designer lists (ProjectId '0': the templates), named after the pages that print them.
INSERT INTO dbo.Common_ReportServer (ReportId, ReportName, TabContent, InitTabContent, ProjectId) VALUES
    (N'4', N'委托单', NULL, NULL, N'0'),
    (N'22', N'焊接检查记录', NULL, NULL, N'0'),
    (N'31', N'返修通知单', NULL, NULL, N'0'),
    (N'41', N'射线检测结果', NULL, NULL, N'0'),
    (N'241', N'返修记录', NULL, NULL, N'0')
GO
-- The law and regulation menu opens the list (the edit page is its window).
UPDATE dbo.Sys_Menu SET Url = N'Common/Resource/LawRegulationList.aspx' WHERE MenuId = N'96DE448F-0629-40BC-2222-3E79686D3343'
GO
-- The welding process card (module 3) is approved through an approval flow: its menu and the menu above it
-- show in the approval flow set-up; the first roles may approve.
UPDATE dbo.Sys_Menu SET IsAudiFlow = 1 WHERE MenuId IN (N'F9F110BD-C417-4B4C-B61B-14046644521F', N'11A67F9A-A931-5C0F-BFBB-803E12B5BB16')
GO
UPDATE dbo.Sys_Role SET IsAuditFlow = 1 WHERE RoleId IN (N'0A0B5B3E-0000-4000-8000-000000000001', N'0A0B5B3E-0000-4000-8000-000000000002')
GO
