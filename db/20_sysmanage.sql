-- Tables of the administration pages (Common/SysManage, SysManage, Common/ProjectSet), mapped by Model/<table>.cs.
-- Common_Notice, Weld_Storeman, HJGL_PW_IsoInfo, HJGL_BO_WeldReportMain, Pipeline_Pipeline and Batch_BatchTrust hold
-- only the columns these pages read (delete checks, the storeman of a user); their own modules add the rest.
CREATE TABLE dbo.Sys_ActualManHourMonthSet (
    ActualManHourMonthId NVARCHAR(50) NOT NULL,
    DepartId NVARCHAR(50) NULL,
    Person NVARCHAR(500) NULL,
    Years NVARCHAR(500) NULL,
    Month1 DECIMAL(18,2) NULL,
    Month2 DECIMAL(18,2) NULL,
    Month3 DECIMAL(18,2) NULL,
    Month4 DECIMAL(18,2) NULL,
    Month5 DECIMAL(18,2) NULL,
    Month6 DECIMAL(18,2) NULL,
    Month7 DECIMAL(18,2) NULL,
    Month8 DECIMAL(18,2) NULL,
    Month9 DECIMAL(18,2) NULL,
    Month10 DECIMAL(18,2) NULL,
    Month11 DECIMAL(18,2) NULL,
    Month12 DECIMAL(18,2) NULL,
    CONSTRAINT PK_Sys_ActualManHourMonthSet PRIMARY KEY (ActualManHourMonthId)
)
GO
CREATE TABLE dbo.Sys_UserToEMial (
    UserToEmailId NVARCHAR(50) NOT NULL,
    UserId NVARCHAR(50) NULL,
    IsLeader BIT NULL,
    CONSTRAINT PK_Sys_UserToEMial PRIMARY KEY (UserToEmailId)
)
GO
CREATE TABLE dbo.Project_Installation (
    InstallationId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    InstallationCode NVARCHAR(500) NULL,
    InstallationName NVARCHAR(500) NULL,
    Def NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Project_Installation PRIMARY KEY (InstallationId)
)
GO
CREATE TABLE dbo.Project_WorkArea (
    WorkAreaId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    InstallationId NVARCHAR(50) NULL,
    WorkAreaCode NVARCHAR(500) NULL,
    WorkAreaName NVARCHAR(500) NULL,
    UnitId NVARCHAR(50) NULL,
    SupervisorUnitId NVARCHAR(50) NULL,
    Def NVARCHAR(MAX) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Project_WorkArea PRIMARY KEY (WorkAreaId)
)
GO
CREATE TABLE dbo.Project_ProjectPicture (
    ProjectPictureId NVARCHAR(50) NOT NULL,
    ProjectPictureCode NVARCHAR(500) NULL,
    ProjectPictureName NVARCHAR(500) NULL,
    CreateDate DATETIME NULL,
    IsShow BIT NULL,
    Remark NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Project_ProjectPicture PRIMARY KEY (ProjectPictureId)
)
GO
CREATE TABLE dbo.Project_TestStandard (
    ProjectTestStandardId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    DetectionTypeId NVARCHAR(50) NULL,
    TestStandardIds NVARCHAR(MAX) NULL,
    TestStandardNames NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Project_TestStandard PRIMARY KEY (ProjectTestStandardId)
)
GO
CREATE TABLE dbo.Project_Welder (
    ProjectWelderId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    WED_ID NVARCHAR(50) NULL,
    CONSTRAINT PK_Project_Welder PRIMARY KEY (ProjectWelderId)
)
GO
CREATE TABLE dbo.Base_Organization (
    OrganizationId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    UnitId NVARCHAR(50) NULL,
    Post NVARCHAR(500) NULL,
    CardNo NVARCHAR(500) NULL,
    PersonName NVARCHAR(500) NULL,
    Telephone NVARCHAR(500) NULL,
    CellPhone NVARCHAR(500) NULL,
    Email NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_Organization PRIMARY KEY (OrganizationId)
)
GO
CREATE TABLE dbo.Base_TeamGroup (
    TeamGroupId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    UnitId NVARCHAR(50) NULL,
    WorkAreaId NVARCHAR(50) NULL,
    TeamGroupCode NVARCHAR(500) NULL,
    TeamGroupName NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_TeamGroup PRIMARY KEY (TeamGroupId)
)
GO
CREATE TABLE dbo.Welder_TeamGroup (
    TeamGroupId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    UnitId NVARCHAR(50) NULL,
    TeamGroupCode NVARCHAR(500) NULL,
    TeamGroupName NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Welder_TeamGroup PRIMARY KEY (TeamGroupId)
)
GO
CREATE TABLE dbo.Base_DetectionType (
    DetectionTypeId NVARCHAR(50) NOT NULL,
    DetectionTypeCode NVARCHAR(500) NULL,
    DetectionTypeName NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_DetectionType PRIMARY KEY (DetectionTypeId)
)
GO
CREATE TABLE dbo.Base_TestStandard (
    TestStandardId NVARCHAR(50) NOT NULL,
    TestStandardName NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_TestStandard PRIMARY KEY (TestStandardId)
)
GO
CREATE TABLE dbo.Weld_Storeman (
    StoremanId NVARCHAR(50) NOT NULL,
    UserId NVARCHAR(50) NULL,
    StoreCode NVARCHAR(500) NULL,
    StoreName NVARCHAR(500) NULL,
    IdentityCard NVARCHAR(500) NULL,
    SignatureUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Weld_Storeman PRIMARY KEY (StoremanId)
)
GO
CREATE TABLE dbo.Common_Notice (
    NoticeId NVARCHAR(50) NOT NULL,
    NoticeCode NVARCHAR(500) NULL,
    NoticeTitle NVARCHAR(500) NULL,
    MainContent NVARCHAR(MAX) NULL,
    CompileDate DATETIME NULL,
    ClearUpMan NVARCHAR(500) NULL,
    ProjectId NVARCHAR(50) NULL,
    SystemId NVARCHAR(50) NULL,
    AccessProjectId NVARCHAR(50) NULL,
    AccessProjectText NVARCHAR(500) NULL,
    AccessSystemId NVARCHAR(50) NULL,
    AccessSystemText NVARCHAR(500) NULL,
    IsRelease BIT NULL,
    State NVARCHAR(500) NULL,
    Flag NVARCHAR(500) NULL,
    CONSTRAINT PK_Common_Notice PRIMARY KEY (NoticeId)
)
GO
CREATE TABLE dbo.HJGL_PW_IsoInfo (
    ISO_ID NVARCHAR(50) NOT NULL,
    ISO_IsoNo NVARCHAR(500) NULL,
    ProjectId NVARCHAR(50) NULL,
    BAW_ID NVARCHAR(50) NULL,
    CONSTRAINT PK_HJGL_PW_IsoInfo PRIMARY KEY (ISO_ID)
)
GO
CREATE TABLE dbo.HJGL_BO_WeldReportMain (
    DReportID NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    InstallationId NVARCHAR(50) NULL,
    JOT_DailyReportNo NVARCHAR(500) NULL,
    JOT_WeldDate DATETIME NULL,
    CONSTRAINT PK_HJGL_BO_WeldReportMain PRIMARY KEY (DReportID)
)
GO
CREATE TABLE dbo.Pipeline_Pipeline (
    PipelineId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    WorkAreaId NVARCHAR(50) NULL,
    PipelineCode NVARCHAR(500) NULL,
    CONSTRAINT PK_Pipeline_Pipeline PRIMARY KEY (PipelineId)
)
GO
CREATE TABLE dbo.Batch_BatchTrust (
    TrustBatchId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    TestStandard NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Batch_BatchTrust PRIMARY KEY (TrustBatchId)
)
GO
-- Project_Unit: the phone and scope of a unit in a project (EditOrganization, EditTeamGroup).
ALTER TABLE dbo.Project_Unit ADD Phone NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Project_Unit ADD ProjectRange NVARCHAR(MAX) NULL
GO
-- Users with their role, unit and department names (UserList, UpdatePassword).
CREATE VIEW dbo.View_Common_UserList
AS
SELECT u.UserId, u.Account, u.UserCode, u.UserName, u.IsPost, u.RoleId, r.RoleName, u.UnitId, un.UnitCode, un.UnitName,
       u.DepartId, d.DepartName, u.Email, u.Phone
FROM dbo.Sys_User AS u
LEFT JOIN dbo.Sys_Role AS r ON r.RoleId = u.RoleId
LEFT JOIN dbo.Base_Unit AS un ON un.UnitId = u.UnitId
LEFT JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
GO
-- The units of each project (ProjectUnit).
CREATE VIEW dbo.View_Common_Project_UnitList
AS
SELECT pu.ProjectUnitId, pu.ProjectId, pu.UnitId, pu.UnitType, pu.InTime, pu.OutTime, u.UnitCode, u.UnitName,
       t.UnitTypeName
FROM dbo.Project_Unit AS pu
LEFT JOIN dbo.Base_Unit AS u ON u.UnitId = pu.UnitId
LEFT JOIN dbo.Base_UnitType AS t ON t.UnitTypeId = u.UnitTypeId
GO
-- The users of each project (ProjectUser).
CREATE VIEW dbo.View_Common_Project_UserList
AS
SELECT pu.ProjectUserId, pu.ProjectId, pu.UserId, pu.RoleId, pu.UnitId, pu.IsPost, u.Account, u.UserCode, u.UserName,
       un.UnitName, r.RoleName
FROM dbo.Project_User AS pu
LEFT JOIN dbo.Sys_User AS u ON u.UserId = pu.UserId
LEFT JOIN dbo.Base_Unit AS un ON un.UnitId = pu.UnitId
LEFT JOIN dbo.Sys_Role AS r ON r.RoleId = pu.RoleId
GO
