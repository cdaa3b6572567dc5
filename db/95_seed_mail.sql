-- The mail server setting (Email_Pop, the one row every sending page reads): the SMTP stand-in on this
-- machine. The run script sets the port of each stack (2525 for ./run start) when it creates the database.
INSERT INTO dbo.Email_Pop (EmailID, EmailFwq, EmailDk, EmailYx, EmailUsername, EmailPass, CreateTime, CreateName) VALUES
    (N'7EC5E991-B7A0-495A-90ED-2BE15370C959', N'127.0.0.1', N'2525', N'sggl@localhost', N'sggl', N'sggl', NULL, N'gly')
GO
