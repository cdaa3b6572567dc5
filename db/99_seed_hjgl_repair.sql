-- 硬度检测报告信息 (menu DE6F5EC4-...): the menu opens the reports' list, HardTestReport.aspx, which names this menu id and
-- opens HardTestReportEdit.aspx?HardTestReportId=... for one report (the edit page alone opens with no report).
UPDATE dbo.Sys_Menu SET Url = N'HJGL/HotHardManage/HardTestReport.aspx' WHERE MenuId = N'DE6F5EC4-28DA-4603-ADC4-ED7BCEAFDEB2'
GO
