-- Tables of the HJGL_Welder area (mapped by Model/HJGL_Welder.cs)
CREATE TABLE dbo.HJGL_BS_Welder (
    WED_ID NVARCHAR(50) NOT NULL,
    WED_Code NVARCHAR(500) NULL,
    WED_Name NVARCHAR(500) NULL,
    WED_Unit NVARCHAR(500) NULL,
    WED_Sex NVARCHAR(500) NULL,
    IdentityCard NVARCHAR(500) NULL,
    WED_WorkCode NVARCHAR(500) NULL,
    WED_IfOnGuard BIT NULL,
    WED_Remark NVARCHAR(MAX) NULL,
    MaxHanTiao DECIMAL(18,4) NULL,
    MaxWeldingWire DECIMAL(18,4) NULL,
    IsOAM BIT NULL,
    MyFinger NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    LimitDate DATETIME NULL,
    ProjectId NVARCHAR(50) NULL,
    RecordDate DATETIME NULL,
    SignatureUrl NVARCHAR(MAX) NULL,
    WED_Birthday DATETIME NULL,
    WED_Class NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BS_Welder PRIMARY KEY (WED_ID)
)
GO
CREATE TABLE dbo.HJGL_BS_WelderQualifiedProject (
    WelderQualifiedProjectId NVARCHAR(50) NOT NULL,
    WED_ID NVARCHAR(50) NULL,
    QualifiedProjectCode NVARCHAR(500) NULL,
    LimitDate DATETIME NULL,
    IsSteelStru BIT NULL,
    IsDemoteUse BIT NULL,
    DemoteUseSteelType NVARCHAR(500) NULL,
    WeldingMethodId NVARCHAR(50) NULL,
    MaterialType NVARCHAR(500) NULL,
    WeldingLocationId NVARCHAR(50) NULL,
    WeldType NVARCHAR(500) NULL,
    ThicknessMax DECIMAL(18,4) NULL,
    SizesMin DECIMAL(18,4) NULL,
    MaterialTypeName NVARCHAR(500) NULL,
    CertificateNo NVARCHAR(500) NULL,
    CheckDate DATETIME NULL,
    CONSTRAINT PK_HJGL_BS_WelderQualifiedProject PRIMARY KEY (WelderQualifiedProjectId)
)
GO
CREATE TABLE dbo.OAM_User (
    MID_ID BIGINT NOT NULL,
    MID_Code NVARCHAR(500) NULL,
    MID_Name NVARCHAR(500) NULL,
    MID_Unit NVARCHAR(500) NULL,
    MID_Sex NVARCHAR(500) NULL,
    MID_IdentityCard NVARCHAR(500) NULL,
    MID_WordCode NVARCHAR(500) NULL,
    MID_IfOnGuard BIT NULL,
    MID_Remark NVARCHAR(MAX) NULL,
    MID_HanTiao DECIMAL(18,4) NULL,
    MID_WeldingWire DECIMAL(18,4) NULL,
    IsSync BIT NULL,
    CONSTRAINT PK_OAM_User PRIMARY KEY (MID_ID)
)
GO
CREATE TABLE dbo.OAM_UesrQualified (
    MIDWelder_ID BIGINT NOT NULL,
    MIDWelder_Code NVARCHAR(500) NULL,
    MIDWelder_QualifiedProjectCode NVARCHAR(500) NULL,
    MIDWelder_LimitDate DATETIME NULL,
    MIDWelder_sfxgjgbl BIT NULL,
    MIDWelder_jjsybl BIT NULL,
    MIDWelder_jjsy NVARCHAR(500) NULL,
    IsSync BIT NULL,
    CONSTRAINT PK_OAM_UesrQualified PRIMARY KEY (MIDWelder_ID)
)
GO
