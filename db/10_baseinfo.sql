-- Tables of the BaseInfo pages (mapped by Model/Base_*.cs, Model/EMC_*.cs, Model/Sys_Const.cs)
CREATE TABLE dbo.Base_ActType (
    ActTypeId NVARCHAR(50) NOT NULL,
    ActType NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_ActType PRIMARY KEY (ActTypeId)
)
GO
CREATE TABLE dbo.Base_Const (
    ConstId NVARCHAR(50) NOT NULL,
    ConstValue NVARCHAR(500) NULL,
    ConstText NVARCHAR(500) NULL,
    GroupId NVARCHAR(500) NULL,
    GroupType NVARCHAR(500) NULL,
    SortIndex INT NULL,
    CONSTRAINT PK_Base_Const PRIMARY KEY (ConstId)
)
GO
CREATE TABLE dbo.Base_Contractor (
    ContractorId NVARCHAR(50) NOT NULL,
    ContractorName NVARCHAR(500) NULL,
    ContractorShortName NVARCHAR(500) NULL,
    Contractor NVARCHAR(500) NULL,
    ContractorCN NVARCHAR(500) NULL,
    VendorNumber NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_Contractor PRIMARY KEY (ContractorId)
)
GO
CREATE TABLE dbo.Base_Currency (
    CurrencyId NVARCHAR(50) NOT NULL,
    Currency NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_Currency PRIMARY KEY (CurrencyId)
)
GO
CREATE TABLE dbo.Base_Discipline (
    DisciplineId NVARCHAR(50) NOT NULL,
    Discipline NVARCHAR(500) NULL,
    DisciplineCN NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_Discipline PRIMARY KEY (DisciplineId)
)
GO
CREATE TABLE dbo.Base_DisciplineCategory (
    CategoryId NVARCHAR(50) NOT NULL,
    Category NVARCHAR(500) NULL,
    Remarks NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_DisciplineCategory PRIMARY KEY (CategoryId)
)
GO
CREATE TABLE dbo.Base_DisciplinesWBS (
    DisciplinesWBSId NVARCHAR(50) NOT NULL,
    DisciplinesWBSCode NVARCHAR(500) NULL,
    DisciplinesWBSName NVARCHAR(500) NULL,
    WBS NVARCHAR(500) NULL,
    DepartId NVARCHAR(500) NULL,
    DepartName NVARCHAR(500) NULL,
    Designer NVARCHAR(500) NULL,
    Checker NVARCHAR(500) NULL,
    Approver NVARCHAR(500) NULL,
    Leader NVARCHAR(500) NULL,
    Roles NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    Type NVARCHAR(500) NULL,
    NetworkOper NVARCHAR(500) NULL,
    NetworkOper1 NVARCHAR(500) NULL,
    WorkorderOper NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_DisciplinesWBS PRIMARY KEY (DisciplinesWBSId)
)
GO
CREATE TABLE dbo.Base_FOOffset (
    FOOffsetId NVARCHAR(50) NOT NULL,
    FO_NO NVARCHAR(500) NULL,
    Offset DECIMAL(18,4) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_FOOffset PRIMARY KEY (FOOffsetId)
)
GO
CREATE TABLE dbo.Base_FOType (
    FOTypeId NVARCHAR(50) NOT NULL,
    FOType NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_FOType PRIMARY KEY (FOTypeId)
)
GO
CREATE TABLE dbo.Base_FileType (
    FileTypeId NVARCHAR(50) NOT NULL,
    FileType NVARCHAR(500) NULL,
    IsExport BIT NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_FileType PRIMARY KEY (FileTypeId)
)
GO
CREATE TABLE dbo.Base_HyperLinkSet (
    HyperLinkId NVARCHAR(50) NOT NULL,
    HyperLinkName NVARCHAR(500) NULL,
    HyperLinkUrl NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_HyperLinkSet PRIMARY KEY (HyperLinkId)
)
GO
CREATE TABLE dbo.Base_Item (
    ItemId NVARCHAR(50) NOT NULL,
    Item NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_Item PRIMARY KEY (ItemId)
)
GO
CREATE TABLE dbo.Base_PriceScheme (
    PriceSchemeId NVARCHAR(50) NOT NULL,
    PriceScheme NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_PriceScheme PRIMARY KEY (PriceSchemeId)
)
GO
CREATE TABLE dbo.Base_QuantityDesctiption (
    KeyId NVARCHAR(50) NOT NULL,
    DepartId NVARCHAR(500) NULL,
    DisciplinesWBSId NVARCHAR(500) NULL,
    QuantityDesctiption NVARCHAR(500) NULL,
    PlanMHRsUnit DECIMAL(18,4) NULL,
    CONSTRAINT PK_Base_QuantityDesctiption PRIMARY KEY (KeyId)
)
GO
CREATE TABLE dbo.Base_TaxRate (
    TaxRateId NVARCHAR(50) NOT NULL,
    TaxRate DECIMAL(18,4) NULL,
    Remarks NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_TaxRate PRIMARY KEY (TaxRateId)
)
GO
CREATE TABLE dbo.Base_TemplateType (
    TemplateTypeId NVARCHAR(50) NOT NULL,
    TemplateType NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_TemplateType PRIMARY KEY (TemplateTypeId)
)
GO
CREATE TABLE dbo.Base_Type (
    TypeId NVARCHAR(50) NOT NULL,
    Type NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Base_Type PRIMARY KEY (TypeId)
)
GO
CREATE TABLE dbo.EMC_ViolationClause (
    ViolationClauseId NVARCHAR(50) NOT NULL,
    SupViolationClause NVARCHAR(500) NULL,
    ClauseDef NVARCHAR(MAX) NULL,
    ApplicationDef NVARCHAR(MAX) NULL,
    DeductionIndividual1 DECIMAL(18,4) NULL,
    DeductionComPany1 DECIMAL(18,4) NULL,
    DeductionIndividual2 DECIMAL(18,4) NULL,
    DeductionComPany2 DECIMAL(18,4) NULL,
    DeductionIndividual3 DECIMAL(18,4) NULL,
    DeductionComPany3 DECIMAL(18,4) NULL,
    SortIndex INT NULL,
    CONSTRAINT PK_EMC_ViolationClause PRIMARY KEY (ViolationClauseId)
)
GO
CREATE TABLE dbo.EMC_Punishment (
    PunishmentId NVARCHAR(50) NOT NULL,
    ViolationClauseId NVARCHAR(500) NULL,
    CONSTRAINT PK_EMC_Punishment PRIMARY KEY (PunishmentId)
)
GO
CREATE TABLE dbo.Sys_Const (
    ConstId NVARCHAR(50) NOT NULL,
    ConstValue NVARCHAR(500) NULL,
    ConstText NVARCHAR(500) NULL,
    GroupId NVARCHAR(500) NULL,
    SortIndex INT NULL,
    CONSTRAINT PK_Sys_Const PRIMARY KEY (ConstId)
)
GO
-- Base_Depart (01_tables_base.sql) gets the columns the Department pages use
ALTER TABLE dbo.Base_Depart ADD DepartLeader NVARCHAR(50) NULL, DelegatedRepresentative NVARCHAR(50) NULL, SupCheckItem NVARCHAR(50) NULL
GO
-- Fixed lists that the BaseInfo pages offer
INSERT INTO dbo.Sys_Const (ConstId, ConstValue, ConstText, GroupId, SortIndex) VALUES
    ('Resource_PlanType-1', '1', 'Design', 'Resource_PlanType', 1),
    ('Resource_PlanType-2', '2', 'Construction', 'Resource_PlanType', 2),
    ('Resource_PlanType-3', '3', 'Other', 'Resource_PlanType', 3),
    ('Resource_PlanType-4', '4', 'Project Manager', 'Resource_PlanType', 4),
    ('KeyQuantityType-1', '1', 'Design', 'KeyQuantityType', 1),
    ('KeyQuantityType-2', '2', 'Construction', 'KeyQuantityType', 2)
GO
-- Top-level violation clauses; the Violation Clause page adds the clauses under them
INSERT INTO dbo.EMC_ViolationClause (ViolationClauseId, SupViolationClause, ClauseDef, SortIndex) VALUES
    ('VC-SAFETY', '0', 'Safety', 1),
    ('VC-QUALITY', '0', 'Quality', 2),
    ('VC-ENVIRONMENT', '0', 'Environment', 3)
GO
