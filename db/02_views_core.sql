-- Views of the start (mapped in Model/Sys.cs).

-- Users on post and departments in one list (ID, Name), for the "lead by" choice.
CREATE VIEW dbo.View_UserDepartDropDownList
AS
SELECT UserId AS ID, UserName AS Name FROM dbo.Sys_User WHERE IsPost = 1
UNION ALL
SELECT DepartId AS ID, DepartName AS Name FROM dbo.Base_Depart
GO
