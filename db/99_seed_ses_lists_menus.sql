-- The choice lists the SES related data pages read (Sys_Const groups YesOrNo and FC_Status),
-- and the menu row of SES related data, which named one of the page's pieces, points at the page.
INSERT INTO dbo.Sys_Const (ConstId, ConstValue, ConstText, GroupId, SortIndex) VALUES
    (N'SES2-YesOrNo-Y', N'Y', N'Yes', N'YesOrNo', 1),
    (N'SES2-YesOrNo-N', N'N', N'No', N'YesOrNo', 2),
    (N'SES2-FC_Status-Valid', N'Valid', N'Valid', N'FC_Status', 1),
    (N'SES2-FC_Status-Closed', N'Closed', N'Closed', N'FC_Status', 2)
GO
UPDATE dbo.Sys_Menu SET Url = N'SES/SESRelatedData.aspx' WHERE MenuId = N'1F13D624-91E5-42FD-95F2-E77F0AF7B744'
GO
-- The CCPUpload menu row: CCPUpload is the file window of one CCP (it needs the CCP's id and number); the menu opens
-- the CCP view list, which names that menu id and opens the window for each CCP.
UPDATE dbo.Sys_Menu SET Url = N'CCP/CcpViewList.aspx' WHERE MenuId = N'C5EC3424-6F48-4383-AC12-AE5AB44C6B5E'
GO
