-- Tables of the Email area (mapped by Model/Email.cs)
CREATE TABLE dbo.Email_Pop (
    EmailID NVARCHAR(50) NOT NULL,
    EmailFwq NVARCHAR(500) NULL,
    EmailDk NVARCHAR(500) NULL,
    EmailYx NVARCHAR(500) NULL,
    EmailUsername NVARCHAR(500) NULL,
    EmailPass NVARCHAR(500) NULL,
    CreateTime NVARCHAR(500) NULL,
    CreateName NVARCHAR(500) NULL,
    UpdateTime NVARCHAR(500) NULL,
    UpdateName NVARCHAR(500) NULL,
    CONSTRAINT PK_Email_Pop PRIMARY KEY (EmailID)
)
GO
CREATE TABLE dbo.Email_SendLog (
    EmailId NVARCHAR(50) NOT NULL,
    EmailTile NVARCHAR(500) NULL,
    EmailContent NVARCHAR(MAX) NULL,
    EmailURL NVARCHAR(MAX) NULL,
    EmailName NVARCHAR(500) NULL,
    EmailStatus NVARCHAR(500) NULL,
    CreateTime DATETIME NULL,
    CreateName NVARCHAR(500) NULL,
    CONSTRAINT PK_Email_SendLog PRIMARY KEY (EmailId)
)
GO
