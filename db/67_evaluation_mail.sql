-- The receivers of the evaluation reminder (SendEmail): the users of Sys_UserToEMial ("User"; "Leader": IsLeader), a row per
-- contract they evaluate (View_FC_Evaluator) this month. IsEvaluateType 1: scored this month in that role (FC_Score); EmailType 2:
-- reminded this month (the reminder's send log names the user: MailHelper.SendNetMail with its users). SendEmail lists
-- the rows with neither.
CREATE VIEW dbo.View_EmailUserAll_Send
AS
SELECT NEWID() AS ConGuid, u.UserId, u.UserName, e.FO_NO, u.Email,
       CAST(CASE WHEN t.IsLeader = 1 THEN 'Leader' ELSE 'User' END AS NVARCHAR(50)) AS UserType,
       YEAR(GETDATE()) AS DateYear, MONTH(GETDATE()) AS DateMonth,
       CASE WHEN EXISTS (SELECT 1 FROM dbo.Email_SendLog AS l WHERE l.EmailURL = u.Email AND l.EmailName = u.UserName
                         AND l.EmailStatus = N'发送成功' AND YEAR(l.CreateTime) = YEAR(GETDATE()) AND MONTH(l.CreateTime) = MONTH(GETDATE()))
            THEN 2 ELSE 0 END AS EmailType, CAST(NULL AS NVARCHAR(50)) AS EmailName,
       CASE WHEN EXISTS (SELECT 1 FROM dbo.FC_Score AS s WHERE s.Contract_No = e.FO_NO AND s.UserId = e.UserId AND s.Role = e.RoleName
                         AND YEAR(s.DateIn) = YEAR(GETDATE()) AND MONTH(s.DateIn) = MONTH(GETDATE()))
            THEN 1 ELSE 0 END AS IsEvaluateType, e.RoleName AS IsEvaluateName, e.IsSafetyEvaluate
FROM dbo.Sys_UserToEMial AS t
JOIN dbo.Sys_User AS u ON u.UserId = t.UserId
JOIN dbo.View_FC_Evaluator AS e ON e.UserId = t.UserId
GO
CREATE VIEW dbo.View_EmailUser_Send
AS
SELECT * FROM dbo.View_EmailUserAll_Send WHERE UserType = 'User'
GO
CREATE VIEW dbo.View_EmailUserLeader_Send
AS
SELECT * FROM dbo.View_EmailUserAll_Send WHERE UserType = 'Leader'
GO
