-- Tables of the Base area (mapped by Model/Base.cs)
CREATE TABLE dbo.Base_Project (
    ProjectId NVARCHAR(50) NOT NULL,
    ProjectCode NVARCHAR(500) NULL,
    ProjectName NVARCHAR(500) NULL,
    ShortName NVARCHAR(500) NULL,
    ProjectSoft NVARCHAR(500) NULL,
    StartDate DATETIME NULL,
    EndDate DATETIME NULL,
    ProjectPrincipal NVARCHAR(500) NULL,
    ProjectManager NVARCHAR(500) NULL,
    SecurePrincipal NVARCHAR(500) NULL,
    TechnicalPrincipal NVARCHAR(500) NULL,
    CreateManId NVARCHAR(50) NULL,
    IsClosed BIT NULL,
    TestStandardId NVARCHAR(50) NULL,
    CheckUnitId NVARCHAR(50) NULL,
    WatchUnit NVARCHAR(500) NULL,
    TestEngineeringCode NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    BodyMaterial NVARCHAR(500) NULL,
    ConstructionPrincipal NVARCHAR(500) NULL,
    EquipmentName NVARCHAR(500) NULL,
    ProductNum NVARCHAR(500) NULL,
    ProjectAddress NVARCHAR(500) NULL,
    ProjectTypeId NVARCHAR(50) NULL,
    TagNum NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_Project PRIMARY KEY (ProjectId)
)
GO
CREATE TABLE dbo.Base_Unit (
    UnitId NVARCHAR(50) NOT NULL,
    UnitCode NVARCHAR(500) NULL,
    UnitName NVARCHAR(500) NULL,
    IsSubUnit BIT NULL,
    Remark NVARCHAR(MAX) NULL,
    Telephone NVARCHAR(500) NULL,
    UnitTypeId NVARCHAR(50) NULL,
    Address NVARCHAR(500) NULL,
    Corporate NVARCHAR(500) NULL,
    Fax NVARCHAR(500) NULL,
    ProjectRange NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_Unit PRIMARY KEY (UnitId)
)
GO
CREATE TABLE dbo.Base_Depart (
    DepartId NVARCHAR(50) NOT NULL,
    DepartCode NVARCHAR(500) NULL,
    DepartName NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    DepartHead NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_Depart PRIMARY KEY (DepartId)
)
GO
CREATE TABLE dbo.Base_UnitType (
    UnitTypeId NVARCHAR(50) NOT NULL,
    UnitTypeCode NVARCHAR(500) NULL,
    UnitTypeName NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_UnitType PRIMARY KEY (UnitTypeId)
)
GO
CREATE TABLE dbo.Project_Unit (
    ProjectUnitId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    UnitId NVARCHAR(50) NULL,
    UnitType NVARCHAR(500) NULL,
    InTime DATETIME NULL,
    OutTime DATETIME NULL,
    CONSTRAINT PK_Project_Unit PRIMARY KEY (ProjectUnitId)
)
GO
