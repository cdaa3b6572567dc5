-- Common parts: project types, approval flows, notices and their handling steps, laws and regulations,
-- attachments, the file manager's files, the print reports.
CREATE TABLE dbo.Base_ProjectType (
    ProjectTypeId NVARCHAR(50) NOT NULL,
    ProjectTypeName NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_ProjectType PRIMARY KEY (ProjectTypeId)
)
GO
CREATE TABLE dbo.AudiFlow (
    AudiFlowId NVARCHAR(50) NOT NULL,
    FlowModule NVARCHAR(50) NULL,
    AudiFlowStep INT NULL,
    AuditFlowName NVARCHAR(500) NULL,
    RoleId NVARCHAR(MAX) NULL,
    IsFlowEnd BIT NULL,
    CONSTRAINT PK_AudiFlow PRIMARY KEY (AudiFlowId)
)
GO
CREATE TABLE dbo.Common_NoticeSign (
    NoticeSignId NVARCHAR(50) NOT NULL,
    NoticeId NVARCHAR(50) NULL,
    SignMan NVARCHAR(50) NULL,
    SignStep NVARCHAR(50) NULL,
    SignIdea NVARCHAR(MAX) NULL,
    IsAgree BIT NULL,
    SinaDate DATETIME NULL,
    CONSTRAINT PK_Common_NoticeSign PRIMARY KEY (NoticeSignId)
)
GO
-- A notice goes to several projects and systems (ids joined with ',').
ALTER TABLE dbo.Common_Notice ALTER COLUMN AccessProjectId NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Common_Notice ALTER COLUMN AccessProjectText NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Common_Notice ALTER COLUMN AccessSystemId NVARCHAR(MAX) NULL
GO
CREATE VIEW dbo.View_Common_Notice
AS
SELECT n.NoticeId, n.NoticeCode, n.NoticeTitle, n.MainContent, n.CompileDate, n.ClearUpMan, u.UserName AS ClearUpManName,
       n.ProjectId, n.SystemId, n.AccessProjectId, n.AccessProjectText, n.AccessSystemId, n.AccessSystemText,
       n.IsRelease, (CASE WHEN n.IsRelease = 1 THEN '已发布' ELSE '未发布' END) AS IsReleaseName,
       n.State, (CASE n.State WHEN '0' THEN '编制' WHEN '1' THEN '审核' WHEN '2' THEN '签发' WHEN '3' THEN '审批完成' ELSE '' END) AS StateName,
       n.Flag
FROM dbo.Common_Notice n
LEFT JOIN dbo.Sys_User u ON u.UserId = n.ClearUpMan
GO
CREATE VIEW dbo.View_Common_NoticeSign
AS
SELECT s.NoticeSignId, s.NoticeId, s.SignMan, u.UserName AS SignManName, s.SignStep,
       (CASE s.SignStep WHEN '0' THEN '编制' WHEN '1' THEN '审核' WHEN '2' THEN '签发' WHEN '3' THEN '审批完成' ELSE '' END) AS SignStepName,
       s.SignIdea, s.IsAgree, (CASE WHEN s.IsAgree = 1 THEN '同意' WHEN s.IsAgree = 0 THEN '不同意' ELSE '' END) AS IsAgreeName,
       s.SinaDate
FROM dbo.Common_NoticeSign s
LEFT JOIN dbo.Sys_User u ON u.UserId = s.SignMan
GO
CREATE TABLE dbo.Common_LawRegulation (
    LawRegulationId NVARCHAR(50) NOT NULL,
    LawRegulationCode INT NULL,
    LawRegulationName NVARCHAR(500) NULL,
    LawRegulationGrade NVARCHAR(50) NULL,
    ApproveDate DATETIME NULL,
    AffectiveDate DATETIME NULL,
    RevisionDate DATETIME NULL,
    ImplementationDate DATETIME NULL,
    AttentionItem NVARCHAR(MAX) NULL,
    Type NVARCHAR(50) NULL,
    IsModel NVARCHAR(50) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Common_LawRegulation PRIMARY KEY (LawRegulationId)
)
GO
CREATE TABLE dbo.Common_ConstructionStandardList (
    StandardId NVARCHAR(50) NOT NULL,
    StandardName NVARCHAR(500) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Common_ConstructionStandardList PRIMARY KEY (StandardId)
)
GO
CREATE TABLE dbo.AttachFile (
    AttachFileId NVARCHAR(50) NOT NULL,
    ToKeyId NVARCHAR(50) NULL,
    AttachSource NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    MenuId NVARCHAR(50) NULL,
    CONSTRAINT PK_AttachFile PRIMARY KEY (AttachFileId)
)
GO
CREATE TABLE dbo.Common_FileManageType (
    FileCode NVARCHAR(50) NOT NULL,
    FileType NVARCHAR(500) NULL,
    SortIndex INT NULL,
    CONSTRAINT PK_Common_FileManageType PRIMARY KEY (FileCode)
)
GO
CREATE TABLE dbo.Common_FileManage (
    FileId INT IDENTITY(1,1) NOT NULL,
    FileCode NVARCHAR(500) NULL,
    FileName NVARCHAR(500) NULL,
    FileSize NVARCHAR(50) NULL,
    FileType NVARCHAR(50) NULL,
    BigType NVARCHAR(50) NULL,
    SmallType NVARCHAR(50) NULL,
    FileCreate NVARCHAR(50) NULL,
    FileDate DATETIME NULL,
    FileContent VARBINARY(MAX) NULL,
    CONSTRAINT PK_Common_FileManage PRIMARY KEY (FileId)
)
GO
-- The print reports; the rows of ProjectId '0' are copied for each new project.
CREATE TABLE dbo.Common_ReportServer (
    ReportId NVARCHAR(50) NOT NULL,
    ReportName NVARCHAR(500) NULL,
    TabContent NVARCHAR(MAX) NULL,
    InitTabContent NVARCHAR(MAX) NULL,
    ProjectId NVARCHAR(50) NOT NULL,
    CONSTRAINT PK_Common_ReportServer PRIMARY KEY (ReportId, ProjectId)
)
GO
-- The settings of a project (the rows of ProjectId '0' are copied for each new project).
CREATE TABLE dbo.Project_Sys_Set (
    SetId INT NOT NULL,
    SetName NVARCHAR(500) NULL,
    IsAuto BIT NULL,
    SetValue NVARCHAR(MAX) NULL,
    ProjectId NVARCHAR(50) NOT NULL,
    CONSTRAINT PK_Project_Sys_Set PRIMARY KEY (SetId, ProjectId)
)
GO
-- The project edit page copies the settings of ProjectId '0' for a new project.
ALTER TABLE dbo.Sys_Set ADD IsAuto BIT NULL, ProjectId NVARCHAR(50) NULL
GO
