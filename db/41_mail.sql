-- Mail (Email_Send, SendEmail), contractor quality incidents (ContractorQuality) and support documents
-- (SupportDocument). Mapped by Model/Email_Params.cs, Email_SendTemplate.cs, Email_ToPeople.cs,
-- View_EmailUser_Send.cs, EMC_Punishment.Quality.cs and SupportDocument.cs.
CREATE TABLE dbo.Email_Params (
    EmailParamsId NVARCHAR(50) NOT NULL,
    MailClassName NVARCHAR(500) NULL,
    MailClassID NVARCHAR(500) NULL,
    CreateName NVARCHAR(500) NULL,
    CreateTime DATETIME NULL,
    UpdateName NVARCHAR(500) NULL,
    UpdateTime DATETIME NULL,
    CONSTRAINT PK_Email_Params PRIMARY KEY (EmailParamsId)
)
GO
CREATE TABLE dbo.Email_SendTemplate (
    EmailId NVARCHAR(50) NOT NULL,
    EmailParamsID NVARCHAR(500) NULL,
    EmailTitle NVARCHAR(500) NULL,
    EailTiaoJian NVARCHAR(500) NULL,
    EmailContext NVARCHAR(MAX) NULL,
    EmailUserYN INT NULL,
    CreateName NVARCHAR(500) NULL,
    CreateTime DATETIME NULL,
    UpdateName NVARCHAR(500) NULL,
    UpdateTime DATETIME NULL,
    CONSTRAINT PK_Email_SendTemplate PRIMARY KEY (EmailId)
)
GO
CREATE TABLE dbo.Email_ToPeople (
    EmID NVARCHAR(50) NOT NULL,
    EmtempID NVARCHAR(50) NULL,
    EmuserID NVARCHAR(50) NULL,
    EmuserName NVARCHAR(500) NULL,
    EMPeopleType NVARCHAR(10) NULL,
    EmuaerEmailAddress NVARCHAR(500) NULL,
    CONSTRAINT PK_Email_ToPeople PRIMARY KEY (EmID)
)
GO
-- Users with their department code (SendEmail).
CREATE VIEW dbo.View_Sys_Users
AS
SELECT u.UserId, u.UserName, u.Email, u.DepartId, d.DepartCode, d.DepartName, u.IsPost
FROM dbo.Sys_User AS u
LEFT JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
GO
-- The contracts (SES data), as far as the quality incident and send-mail pages read them.
CREATE TABLE dbo.FC_SESRelatedData (
    ID INT IDENTITY(1,1) NOT NULL,
    FO_NO NVARCHAR(50) NULL,
    Contractor NVARCHAR(500) NULL,
    Main_Coordinator NVARCHAR(50) NULL,
    CONSTRAINT PK_FC_SESRelatedData PRIMARY KEY (ID)
)
GO
CREATE TABLE dbo.FC_SESReport (
    ID INT IDENTITY(1,1) NOT NULL,
    FO NVARCHAR(50) NULL,
    Requisitioner NVARCHAR(500) NULL,
    Claim_sheets_receive DATETIME NULL,
    TECO_Date DATETIME NULL,
    Deleted NVARCHAR(50) NULL,
    Blocked NVARCHAR(50) NULL,
    CONSTRAINT PK_FC_SESReport PRIMARY KEY (ID)
)
GO
-- EMC_Punishment (10_baseinfo.sql) gets the columns of a quality incident and its audit flow.
ALTER TABLE dbo.EMC_Punishment ADD PunishDate DATETIME NULL, Description NVARCHAR(MAX) NULL, Location NVARCHAR(500) NULL,
    Violation_Inspector NVARCHAR(50) NULL, CreateDate DATETIME NULL, Flag NVARCHAR(10) NULL, States NVARCHAR(10) NULL,
    SeType NVARCHAR(10) NULL, IsFrame BIT NULL, FO_NO NVARCHAR(50) NULL, ContractRequester NVARCHAR(50) NULL,
    PVTRequester NVARCHAR(50) NULL, MainCoordinatorEndDate DATETIME NULL, UserDepStartDate DATETIME NULL,
    UserDep NVARCHAR(50) NULL, ContractAdmin NVARCHAR(50) NULL, Buyer NVARCHAR(50) NULL, Pause BIT NULL,
    IsPass BIT NULL, AuditMan NVARCHAR(50) NULL, AuditResult NVARCHAR(MAX) NULL
GO
CREATE TABLE dbo.EMC_PunishmentAudit (
    AuditId NVARCHAR(50) NOT NULL,
    PunishmentId NVARCHAR(50) NULL,
    AuditMan NVARCHAR(50) NULL,
    AuditDate DATETIME NULL,
    IsPass BIT NULL,
    AuditResult NVARCHAR(MAX) NULL,
    CONSTRAINT PK_EMC_PunishmentAudit PRIMARY KEY (AuditId)
)
GO
-- Users and the incidents they audited: the receivers of the incident mails (NoPassEdit).
CREATE VIEW dbo.View_EMail_UserTo
AS
SELECT u.UserId, u.ChineseName, u.Email, a.PunishmentId, a.AuditDate
FROM dbo.Sys_User AS u
LEFT JOIN dbo.EMC_PunishmentAudit AS a ON a.AuditMan = u.UserId
GO
-- The quality incidents with their contract and people (IncidentInvestigationReport).
CREATE VIEW dbo.View_EMC_PunishmentReport
AS
SELECT p.PunishmentId, p.FO_NO, fo.Contractor, CAST(NULL AS NVARCHAR(50)) AS Original_WC,
       CASE p.SeType WHEN '1' THEN 'Contract' WHEN '2' THEN 'PVT' ELSE p.SeType END AS SeType,
       p.PunishDate, p.Location, p.Description, CAST(NULL AS NVARCHAR(50)) AS ViolationDegree,
       CAST(NULL AS NVARCHAR(50)) AS IndividualPerson, CAST(NULL AS DECIMAL(18,2)) AS Company,
       CAST(NULL AS DECIMAL(18,2)) AS Individual, iu.UserName AS Violation_InspectorName,
       idp.DepartName AS Violation_InspectorDepart, dl.UserName AS DepartLeaderName,
       mc.UserName AS Main_CoordinatorName, mcd.DepartName AS MCDpartment, ud.DepartName AS UserDepName,
       ca.UserName AS ContractAdminName, CAST(NULL AS NVARCHAR(50)) AS ViolationRelatedSes,
       CAST(NULL AS NVARCHAR(50)) AS SES_No, CAST(NULL AS DATETIME) AS CompletionDate, p.States,
       CAST(NULL AS NVARCHAR(50)) AS SSRAdminName, p.CreateDate AS SSRStaratDate, CAST(NULL AS DATETIME) AS SSREndDate,
       CAST(NULL AS INT) AS SSRStayDays, CAST(NULL AS DATETIME) AS MainCoordinatorStartDate, p.MainCoordinatorEndDate,
       CAST(NULL AS INT) AS MainCoordinatorStayDays, p.UserDepStartDate, CAST(NULL AS DATETIME) AS UserDepEndDate,
       CAST(NULL AS INT) AS UserDepStayDays
FROM dbo.EMC_Punishment AS p
LEFT JOIN dbo.FC_SESRelatedData AS fo ON fo.FO_NO = p.FO_NO
LEFT JOIN dbo.Sys_User AS iu ON iu.UserId = p.Violation_Inspector
LEFT JOIN dbo.Base_Depart AS idp ON idp.DepartId = iu.DepartId
LEFT JOIN dbo.Sys_User AS dl ON dl.UserId = idp.DepartLeader
LEFT JOIN dbo.Sys_User AS mc ON mc.UserId = fo.Main_Coordinator
LEFT JOIN dbo.Base_Depart AS mcd ON mcd.DepartId = mc.DepartId
LEFT JOIN dbo.Base_Depart AS ud ON ud.DepartId = p.UserDep
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = p.ContractAdmin
WHERE p.Flag = '2'
GO
CREATE TABLE dbo.SupportDocument_GuideManual (
    GuideManualId NVARCHAR(50) NOT NULL,
    GuideManual NVARCHAR(500) NULL,
    UploadBy NVARCHAR(50) NULL,
    UploadDate DATETIME NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_SupportDocument_GuideManual PRIMARY KEY (GuideManualId)
)
GO
CREATE TABLE dbo.SupportDocument_Template (
    TemplateId NVARCHAR(50) NOT NULL,
    Template NVARCHAR(500) NULL,
    UploadBy NVARCHAR(50) NULL,
    UploadDate DATETIME NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_SupportDocument_Template PRIMARY KEY (TemplateId)
)
GO
