-- The notice of a framework contract evaluation (ContractorEvaluation's send mail reads the template named 框架合同评估).
INSERT INTO dbo.Email_SendTemplate (EmailId, EmailTitle, EmailContext, CreateName) VALUES
    (N'5E0A6C1B-2F3D-4C8E-9A71-0B6D2E4F8A11', N'框架合同评估', N'<p>Please fill in the framework contract evaluation form.</p>', N'gly')
GO
