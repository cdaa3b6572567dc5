-- Tables of the Sys area (mapped by Model/Sys.cs)
CREATE TABLE dbo.Sys_User (
    UserId NVARCHAR(50) NOT NULL,
    Account NVARCHAR(500) NULL,
    UserCode NVARCHAR(500) NULL,
    UserName NVARCHAR(500) NULL,
    Password NVARCHAR(500) NULL,
    UnitId NVARCHAR(50) NULL,
    DepartId NVARCHAR(50) NULL,
    RoleId NVARCHAR(50) NULL,
    IsPost BIT NULL,
    AllowLoginSystem NVARCHAR(500) NULL,
    Phone NVARCHAR(500) NULL,
    Email NVARCHAR(500) NULL,
    EmailPassword NVARCHAR(500) NULL,
    SignatureUrl NVARCHAR(MAX) NULL,
    LoginProjectId NVARCHAR(50) NULL,
    LoginSystemId NVARCHAR(50) NULL,
    ChineseName NVARCHAR(500) NULL,
    Address NVARCHAR(500) NULL,
    CONSTRAINT PK_Sys_User PRIMARY KEY (UserId)
)
GO
CREATE TABLE dbo.Sys_Role (
    RoleId NVARCHAR(50) NOT NULL,
    RoleName NVARCHAR(500) NULL,
    RoleCode NVARCHAR(500) NULL,
    Def NVARCHAR(MAX) NULL,
    SortIndex INT NULL,
    IsAPPLeaderRole BIT NULL,
    IsAuditFlow BIT NULL,
    RoleType NVARCHAR(500) NULL,
    CONSTRAINT PK_Sys_Role PRIMARY KEY (RoleId)
)
GO
CREATE TABLE dbo.Sys_System (
    SystemId NVARCHAR(50) NOT NULL,
    SystemName NVARCHAR(500) NULL,
    SystemType NVARCHAR(500) NULL,
    IsEnable BIT NULL,
    IsMoreProject BIT NULL,
    SorIndex INT NULL,
    CONSTRAINT PK_Sys_System PRIMARY KEY (SystemId)
)
GO
CREATE TABLE dbo.Sys_Menu (
    MenuId NVARCHAR(50) NOT NULL,
    MenuName NVARCHAR(500) NULL,
    Icon NVARCHAR(500) NULL,
    Url NVARCHAR(MAX) NULL,
    SortIndex INT NULL,
    SuperMenu NVARCHAR(500) NULL,
    MenuModule NVARCHAR(500) NULL,
    IsOffice BIT NULL,
    IsEnd BIT NULL,
    IsAudiFlow BIT NULL,
    CONSTRAINT PK_Sys_Menu PRIMARY KEY (MenuId)
)
GO
CREATE TABLE dbo.ButtonToMenu (
    ButtonToMenuId NVARCHAR(50) NOT NULL,
    MenuId NVARCHAR(50) NULL,
    ButtonName NVARCHAR(500) NULL,
    SortIndex INT NULL,
    CONSTRAINT PK_ButtonToMenu PRIMARY KEY (ButtonToMenuId)
)
GO
CREATE TABLE dbo.Sys_RolePower (
    RolePowerId NVARCHAR(50) NOT NULL,
    RoleId NVARCHAR(50) NULL,
    MenuId NVARCHAR(50) NULL,
    CONSTRAINT PK_Sys_RolePower PRIMARY KEY (RolePowerId)
)
GO
CREATE TABLE dbo.Sys_ButtonPower (
    ButtonPowerId NVARCHAR(50) NOT NULL,
    RoleId NVARCHAR(50) NULL,
    MenuId NVARCHAR(50) NULL,
    ButtonToMenuId NVARCHAR(50) NULL,
    CONSTRAINT PK_Sys_ButtonPower PRIMARY KEY (ButtonPowerId)
)
GO
CREATE TABLE dbo.Project_User (
    ProjectUserId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    UserId NVARCHAR(50) NULL,
    RoleId NVARCHAR(50) NULL,
    UnitId NVARCHAR(50) NULL,
    IsPost BIT NULL,
    CONSTRAINT PK_Project_User PRIMARY KEY (ProjectUserId)
)
GO
CREATE TABLE dbo.Project_UserPower (
    UserPowerId NVARCHAR(50) NOT NULL,
    UserId NVARCHAR(50) NULL,
    ProjectId NVARCHAR(50) NULL,
    MenuId NVARCHAR(50) NULL,
    CONSTRAINT PK_Project_UserPower PRIMARY KEY (UserPowerId)
)
GO
CREATE TABLE dbo.Project_UserButtonPower (
    ButtonPowerId NVARCHAR(50) NOT NULL,
    UserId NVARCHAR(50) NULL,
    ProjectId NVARCHAR(50) NULL,
    MenuId NVARCHAR(50) NULL,
    ButtonToMenuId NVARCHAR(50) NULL,
    CONSTRAINT PK_Project_UserButtonPower PRIMARY KEY (ButtonPowerId)
)
GO
CREATE TABLE dbo.Project_RolePower (
    RolePowerId NVARCHAR(50) NOT NULL,
    RoleId NVARCHAR(50) NULL,
    ProjectId NVARCHAR(50) NULL,
    MenuId NVARCHAR(50) NULL,
    CONSTRAINT PK_Project_RolePower PRIMARY KEY (RolePowerId)
)
GO
CREATE TABLE dbo.Project_RoleButtonPower (
    ButtonPowerId NVARCHAR(50) NOT NULL,
    RoleId NVARCHAR(50) NULL,
    ProjectId NVARCHAR(50) NULL,
    MenuId NVARCHAR(50) NULL,
    ButtonToMenuId NVARCHAR(50) NULL,
    CONSTRAINT PK_Project_RoleButtonPower PRIMARY KEY (ButtonPowerId)
)
GO
CREATE TABLE dbo.Sys_Log (
    LogId NVARCHAR(50) NOT NULL,
    UserId NVARCHAR(50) NULL,
    OperationTime DATETIME NULL,
    Ip NVARCHAR(500) NULL,
    HostName NVARCHAR(500) NULL,
    OperationLog NVARCHAR(MAX) NULL,
    ProjectId NVARCHAR(50) NULL,
    SystemId NVARCHAR(50) NULL,
    MenuId NVARCHAR(50) NULL,
    ButtonName NVARCHAR(500) NULL,
    DataId NVARCHAR(50) NULL,
    CONSTRAINT PK_Sys_Log PRIMARY KEY (LogId)
)
GO
CREATE TABLE dbo.Sys_Set (
    SetId INT NOT NULL,
    SetName NVARCHAR(500) NULL,
    SetValue NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Sys_Set PRIMARY KEY (SetId)
)
GO
