-- Menu rows of the pressure-vessel test-data pages that name no menu id of their own and that no page opens:
-- the testing methods (beside 检测时机信息) and the test record prints (beside the testing report print).
INSERT INTO dbo.Sys_Menu (MenuId, MenuName, Url, SuperMenu, MenuModule, SortIndex, IsEnd) VALUES
    (N'D5E1A7C0-21A0-4B5E-9C11-5A1E0C7E0001', N'检测方法', N'YLRQ/BaseInfo/PV_Testing.aspx', N'C8FF3902-831D-5CE0-992F-F4064233BF3B', N'4', 199, 1),
    (N'D5E1A7C0-21A0-4B5E-9C11-5A1E0C7E0002', N'检测记录打印', N'YLRQ/TestDataManagement/TestRecordtPrint.aspx', N'5B817847-CC07-58D9-9980-2D6AE18E5498', N'5', 221, 1),
    (N'D5E1A7C0-21A0-4B5E-9C11-5A1E0C7E0003', N'返修检测记录打印', N'YLRQ/TestDataManagement/ReworkTestRecordtPrint.aspx', N'5B817847-CC07-58D9-9980-2D6AE18E5498', N'5', 222, 1)
GO
