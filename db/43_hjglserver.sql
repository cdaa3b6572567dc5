-- Welding base tables of HJGLServer (mapped by Model/HJGL_BS_*.cs and the others named below)

CREATE TABLE dbo.HJGL_BS_MaterialClass (
    MaterialClassId NVARCHAR(50) NOT NULL,
    MaterialClassCode NVARCHAR(500) NULL,
    MaterialClass NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_BS_MaterialClass PRIMARY KEY (MaterialClassId)
)
GO

CREATE TABLE dbo.HJGL_BS_MaterialGroup (
    MaterialGroupId NVARCHAR(50) NOT NULL,
    MaterialGroupCode NVARCHAR(500) NULL,
    MaterialGroup NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    MaterialClassId NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BS_MaterialGroup PRIMARY KEY (MaterialGroupId)
)
GO

CREATE TABLE dbo.HJGL_BS_Steel (
    STE_ID NVARCHAR(50) NOT NULL,
    STE_Code NVARCHAR(500) NULL,
    STE_Name NVARCHAR(500) NULL,
    STE_SteelType NVARCHAR(500) NULL,
    STE_Remark NVARCHAR(MAX) NULL,
    MaterialType NVARCHAR(500) NULL,
    MaterialGroup NVARCHAR(500) NULL,
    HardQuaStandard NVARCHAR(500) NULL,
    IsUse BIT NULL,
    CONSTRAINT PK_HJGL_BS_Steel PRIMARY KEY (STE_ID)
)
GO

CREATE TABLE dbo.HJGL_BS_MaterialCompare (
    MaterialCompareId NVARCHAR(50) NOT NULL,
    STE_ID NVARCHAR(500) NULL,
    WME_ID NVARCHAR(500) NULL,
    WMT_ID1 NVARCHAR(500) NULL,
    WMT_ID2 NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_BS_MaterialCompare PRIMARY KEY (MaterialCompareId)
)
GO

CREATE TABLE dbo.HJGL_BS_WeldMethod (
    WME_ID NVARCHAR(50) NOT NULL,
    WME_Code NVARCHAR(500) NULL,
    WME_Name NVARCHAR(500) NULL,
    WME_Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_BS_WeldMethod PRIMARY KEY (WME_ID)
)
GO

CREATE TABLE dbo.HJGL_BS_WeldMaterial (
    WMT_ID NVARCHAR(50) NOT NULL,
    WMT_MatCode NVARCHAR(500) NULL,
    WMT_MatName NVARCHAR(500) NULL,
    WMT_MatType NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BS_WeldMaterial PRIMARY KEY (WMT_ID)
)
GO

CREATE TABLE dbo.HJGL_BS_SlopeType (
    JST_ID NVARCHAR(50) NOT NULL,
    JST_Code NVARCHAR(500) NULL,
    JST_Name NVARCHAR(500) NULL,
    JST_Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_BS_SlopeType PRIMARY KEY (JST_ID)
)
GO

-- HJGL_BS_JointType is created in 30_start_tables.sql with JOTY_ID, JOTY_Name; the rest of its columns:
ALTER TABLE dbo.HJGL_BS_JointType ADD JOTY_Code NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BS_JointType ADD JOTY_Remark NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.HJGL_BS_JointType ADD JOTY_Group NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BS_JointType ADD ProjectSoft NVARCHAR(500) NULL
GO

CREATE TABLE dbo.HJGL_BS_NDTType (
    NDT_ID NVARCHAR(50) NOT NULL,
    NDT_Code NVARCHAR(500) NULL,
    NDT_Name NVARCHAR(500) NULL,
    SysType NVARCHAR(500) NULL,
    NDT_Description NVARCHAR(MAX) NULL,
    NDT_SecuritySpace DECIMAL(18,4) NULL,
    NDT_Harm NVARCHAR(500) NULL,
    NDT_Remark NVARCHAR(MAX) NULL,
    ProjectSoft NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BS_NDTType PRIMARY KEY (NDT_ID)
)
GO

-- HJGL_BS_NDTRate is created in 30_start_tables.sql with NDTR_ID, NDTR_Name; the rest of its columns:
ALTER TABLE dbo.HJGL_BS_NDTRate ADD NDTR_Code NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BS_NDTRate ADD NDTR_Rate INT NULL
GO
ALTER TABLE dbo.HJGL_BS_NDTRate ADD NDTR_Remark NVARCHAR(MAX) NULL
GO

CREATE TABLE dbo.HJGL_BS_TestStandard (
    TestStandardId NVARCHAR(50) NOT NULL,
    TestStandardCode NVARCHAR(500) NULL,
    TestStandardName NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_BS_TestStandard PRIMARY KEY (TestStandardId)
)
GO

CREATE TABLE dbo.HJGL_BS_Standard (
    StandardId NVARCHAR(50) NOT NULL,
    StandardCode NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_BS_Standard PRIMARY KEY (StandardId)
)
GO

CREATE TABLE dbo.HJGL_BS_ExecStandard (
    ExecStandardId NVARCHAR(50) NOT NULL,
    ExecStandardCode NVARCHAR(500) NULL,
    ExecStandardName NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_BS_ExecStandard PRIMARY KEY (ExecStandardId)
)
GO

CREATE TABLE dbo.HJGL_BS_IsoClass (
    ISC_ID NVARCHAR(50) NOT NULL,
    ISC_IsoCode NVARCHAR(500) NULL,
    ISC_IsoName NVARCHAR(500) NULL,
    ISC_Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_BS_IsoClass PRIMARY KEY (ISC_ID)
)
GO

CREATE TABLE dbo.HJGL_BS_WeldControl (
    WeldControlId NVARCHAR(50) NOT NULL,
    ExecStandardId NVARCHAR(500) NULL,
    ISC_ID NVARCHAR(500) NULL,
    JotyId NVARCHAR(500) NULL,
    Joty_Rate NVARCHAR(500) NULL,
    Joty_Level NVARCHAR(500) NULL,
    JotyId_C NVARCHAR(500) NULL,
    Joty_C_Rate NVARCHAR(500) NULL,
    Joty_C_Level NVARCHAR(500) NULL,
    JotyId_D NVARCHAR(500) NULL,
    Joty_D_Rate NVARCHAR(500) NULL,
    Joty_D_Level NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BS_WeldControl PRIMARY KEY (WeldControlId)
)
GO

CREATE TABLE dbo.HJGL_Base_HotProcessCard (
    HpcId NVARCHAR(50) NOT NULL,
    Shejiwj NVARCHAR(500) NULL,
    Guandaocz NVARCHAR(500) NULL,
    Guandaogg NVARCHAR(500) NULL,
    Jietouxs NVARCHAR(500) NULL,
    Yijuhanpin NVARCHAR(500) NULL,
    Kzxtxh NVARCHAR(500) NULL,
    Jiareqixh NVARCHAR(500) NULL,
    Cewenyq NVARCHAR(500) NULL,
    Buchangdx NVARCHAR(500) NULL,
    Jiaredaigd NVARCHAR(500) NULL,
    Bwkuandu NVARCHAR(500) NULL,
    Bwcailao NVARCHAR(500) NULL,
    Bwdianshu NVARCHAR(500) NULL,
    Cewendianshc NVARCHAR(MAX) NULL,
    Hanhouchl NVARCHAR(500) NULL,
    Jiaresd NVARCHAR(500) NULL,
    Bwwendu NVARCHAR(500) NULL,
    Bwshijian NVARCHAR(500) NULL,
    Lenquesd NVARCHAR(500) NULL,
    Ewailq NVARCHAR(500) NULL,
    Lilunhanhou NVARCHAR(MAX) NULL,
    Qishuyq NVARCHAR(500) NULL,
    Qitashc NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_Base_HotProcessCard PRIMARY KEY (HpcId)
)
GO

CREATE TABLE dbo.HJGL_WeldingProcedure_JointImage (
    JointImageId NVARCHAR(50) NOT NULL,
    JointImageName NVARCHAR(500) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_WeldingProcedure_JointImage PRIMARY KEY (JointImageId)
)
GO

CREATE TABLE dbo.HJGL_WeldingProcedure_JointImageItem (
    JointImageItemId NVARCHAR(50) NOT NULL,
    JointImageId NVARCHAR(500) NULL,
    Code NVARCHAR(500) NULL,
    WME_ID NVARCHAR(500) NULL,
    WeldCurrent NVARCHAR(500) NULL,
    WeldVoltage NVARCHAR(500) NULL,
    WeldSpeed NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_WeldingProcedure_JointImageItem PRIMARY KEY (JointImageItemId)
)
GO

CREATE TABLE dbo.HJGL_WeldingManage_TestingParameters (
    TestingParametersId NVARCHAR(50) NOT NULL,
    WeldSpecification NVARCHAR(500) NULL,
    STE_ID NVARCHAR(500) NULL,
    TestingTime NVARCHAR(500) NULL,
    IsHot BIT NULL,
    ImageQualityModel NVARCHAR(500) NULL,
    WireDiameterCode NVARCHAR(500) NULL,
    TestingEquipment NVARCHAR(500) NULL,
    FilmModel NVARCHAR(500) NULL,
    IntensifyingWay NVARCHAR(500) NULL,
    TubeVoltage NVARCHAR(500) NULL,
    SourceActivity NVARCHAR(500) NULL,
    ExposureTime NVARCHAR(500) NULL,
    TransilluminationMode NVARCHAR(500) NULL,
    FocalLength NVARCHAR(500) NULL,
    TransilluminationNum INT NULL,
    EffectiveLength DECIMAL(18,4) NULL,
    CONSTRAINT PK_HJGL_WeldingManage_TestingParameters PRIMARY KEY (TestingParametersId)
)
GO

CREATE TABLE dbo.HJGL_WeldingProcedure_WeldingProcedure (
    WeldingProcedureId NVARCHAR(50) NOT NULL,
    WeldingProcedureCode NVARCHAR(500) NULL,
    CompileDate DATETIME NULL,
    STE_ID1 NVARCHAR(500) NULL,
    STE_ID2 NVARCHAR(500) NULL,
    Specifications NVARCHAR(500) NULL,
    WeldingModel NVARCHAR(500) NULL,
    WeldingGrade NVARCHAR(500) NULL,
    WeldingSpecifications NVARCHAR(500) NULL,
    WeldingPosition NVARCHAR(500) NULL,
    WeldingMethodId NVARCHAR(500) NULL,
    MinImpactDia DECIMAL(18,4) NULL,
    MaxImpactDia DECIMAL(18,4) NULL,
    MinImpactThickness DECIMAL(18,4) NULL,
    MaxImpactThickness DECIMAL(18,4) NULL,
    NoMinImpactThickness DECIMAL(18,4) NULL,
    NoMaxImpactThickness DECIMAL(18,4) NULL,
    IsHotTreatment BIT NULL,
    StandardId NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    JointType NVARCHAR(500) NULL,
    Motorization NVARCHAR(500) NULL,
    ProtectiveGas NVARCHAR(500) NULL,
    Stretching NVARCHAR(500) NULL,
    Bend NVARCHAR(500) NULL,
    ToAttack NVARCHAR(500) NULL,
    Others NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_WeldingProcedure_WeldingProcedure PRIMARY KEY (WeldingProcedureId)
)
GO

CREATE TABLE dbo.HJGL_PW_JointInfo (
    JOT_ID NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(500) NULL,
    ISO_ID NVARCHAR(500) NULL,
    BAW_ID NVARCHAR(500) NULL,
    InstallationId NVARCHAR(500) NULL,
    UnitId NVARCHAR(500) NULL,
    JOT_JointNo NVARCHAR(500) NULL,
    JOT_JointDesc NVARCHAR(500) NULL,
    JOT_Dia DECIMAL(18,4) NULL,
    JOT_Sch NVARCHAR(500) NULL,
    JOT_Size DECIMAL(18,4) NULL,
    JOT_JointAttribute NVARCHAR(500) NULL,
    JOT_CellWelder NVARCHAR(500) NULL,
    JOT_FloorWelder NVARCHAR(500) NULL,
    Jot_WeldingDate DATETIME NULL,
    JOT_QualifiedLevel NVARCHAR(500) NULL,
    JOT_WeldSilk NVARCHAR(500) NULL,
    JOT_WeldMat NVARCHAR(500) NULL,
    JOT_Location NVARCHAR(500) NULL,
    JOT_PrepareTemp DECIMAL(18,4) NULL,
    JOT_CellTemp DECIMAL(18,4) NULL,
    JOT_LastTemp DECIMAL(18,4) NULL,
    JOT_DailyReportNo NVARCHAR(500) NULL,
    JOT_DoneDin DECIMAL(18,4) NULL,
    JOT_Component1 NVARCHAR(500) NULL,
    JOT_Component2 NVARCHAR(500) NULL,
    JOT_Remark NVARCHAR(MAX) NULL,
    JOT_Electricity NVARCHAR(500) NULL,
    JOT_Voltage NVARCHAR(500) NULL,
    JOT_JointStatus NVARCHAR(500) NULL,
    JOT_TrustFlag NVARCHAR(500) NULL,
    JOT_CheckFlag NVARCHAR(500) NULL,
    DReportID NVARCHAR(500) NULL,
    STE_ID NVARCHAR(500) NULL,
    STE_ID2 NVARCHAR(500) NULL,
    JOTY_ID NVARCHAR(500) NULL,
    JST_ID NVARCHAR(500) NULL,
    WME_ID NVARCHAR(500) NULL,
    NDTR_ID NVARCHAR(500) NULL,
    WLO_Code NVARCHAR(500) NULL,
    IS_Proess NVARCHAR(500) NULL,
    IsSpecial BIT NULL,
    ProessTypes NVARCHAR(500) NULL,
    HotProessRemark NVARCHAR(MAX) NULL,
    HotProessResultOK BIT NULL,
    PressureTestPackageNo NVARCHAR(500) NULL,
    WeldL INT NULL,
    WeldSpecification NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_PW_JointInfo PRIMARY KEY (JOT_ID)
)
GO
-- Pipelines name their steel (Material page refuses to delete a steel a pipeline uses)
ALTER TABLE dbo.HJGL_PW_IsoInfo ADD STE_ID NVARCHAR(50) NULL
GO
