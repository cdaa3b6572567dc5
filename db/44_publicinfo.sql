-- Public information (src/PublicInfo): the welding base lists (components, DN/outside diameter reference, defects,
-- detection rates, groove types, weld types, welding methods, piping classes and their inspection rules), welder
-- violation types and welder violations, the standards and laws file registers, and the statistics procedures.

CREATE TABLE dbo.Base_Components (
    ComponentsId NVARCHAR(50) NOT NULL,
    ComponentsCode NVARCHAR(50) NULL,
    ComponentsName NVARCHAR(200) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_Components PRIMARY KEY (ComponentsId)
)
GO
CREATE TABLE dbo.Base_DNCompare (
    DNCompareId NVARCHAR(50) NOT NULL,
    PipeSize NVARCHAR(50) NULL,
    OutSizeDia DECIMAL(18,2) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_DNCompare PRIMARY KEY (DNCompareId)
)
GO
CREATE TABLE dbo.Base_Defect (
    DefectId NVARCHAR(50) NOT NULL,
    DefectName NVARCHAR(100) NULL,
    DefectEngName NVARCHAR(200) NULL,
    CONSTRAINT PK_Base_Defect PRIMARY KEY (DefectId)
)
GO
CREATE TABLE dbo.Base_DetectionRate (
    DetectionRateId NVARCHAR(50) NOT NULL,
    DetectionRateCode NVARCHAR(50) NULL,
    DetectionRateValue INT NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_DetectionRate PRIMARY KEY (DetectionRateId)
)
GO
CREATE TABLE dbo.Base_GrooveType (
    GrooveTypeId NVARCHAR(50) NOT NULL,
    GrooveTypeCode NVARCHAR(50) NULL,
    GrooveTypeName NVARCHAR(100) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_GrooveType PRIMARY KEY (GrooveTypeId)
)
GO
CREATE TABLE dbo.Base_WeldType (
    WeldTypeId NVARCHAR(50) NOT NULL,
    WeldTypeCode NVARCHAR(50) NULL,
    WeldTypeName NVARCHAR(100) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_WeldType PRIMARY KEY (WeldTypeId)
)
GO
CREATE TABLE dbo.Base_WeldingMethod (
    WeldingMethodId NVARCHAR(50) NOT NULL,
    WeldingMethodCode NVARCHAR(50) NULL,
    WeldingMethodName NVARCHAR(100) NULL,
    ConsumablesType NVARCHAR(50) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_WeldingMethod PRIMARY KEY (WeldingMethodId)
)
GO
CREATE TABLE dbo.Base_PipingClass (
    PipingClassId NVARCHAR(50) NOT NULL,
    PipingClassCode NVARCHAR(50) NULL,
    PipingClassName NVARCHAR(100) NULL,
    PNO NVARCHAR(50) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_PipingClass PRIMARY KEY (PipingClassId)
)
GO
CREATE TABLE dbo.Base_PipingClassDetail (
    PipingClassDetailId NVARCHAR(50) NOT NULL,
    PipingClassId NVARCHAR(50) NULL,
    WeldTypeId NVARCHAR(50) NULL,
    DetectionTypeId NVARCHAR(50) NULL,
    DetectionRateId NVARCHAR(50) NULL,
    AcceptLevel NVARCHAR(50) NULL,
    SizeMin DECIMAL(18,2) NULL,
    SizeMax DECIMAL(18,2) NULL,
    ThicknessMin DECIMAL(18,2) NULL,
    ThicknessMax DECIMAL(18,2) NULL,
    CONSTRAINT PK_Base_PipingClassDetail PRIMARY KEY (PipingClassDetailId)
)
GO
CREATE VIEW dbo.View_Base_PipingClassDetail AS
SELECT d.PipingClassDetailId, d.PipingClassId, d.WeldTypeId, d.DetectionTypeId, d.DetectionRateId, d.AcceptLevel,
       d.SizeMin, d.SizeMax, d.ThicknessMin, d.ThicknessMax,
       c.PipingClassCode, c.PipingClassName, w.WeldTypeCode, t.DetectionTypeCode, r.DetectionRateCode
FROM dbo.Base_PipingClassDetail AS d
LEFT JOIN dbo.Base_PipingClass AS c ON c.PipingClassId = d.PipingClassId
LEFT JOIN dbo.Base_WeldType AS w ON w.WeldTypeId = d.WeldTypeId
LEFT JOIN dbo.Base_DetectionType AS t ON t.DetectionTypeId = d.DetectionTypeId
LEFT JOIN dbo.Base_DetectionRate AS r ON r.DetectionRateId = d.DetectionRateId
GO
CREATE TABLE dbo.Base_WelderViolationType (
    WelderViolationTypeId NVARCHAR(50) NOT NULL,
    WelderViolationType NVARCHAR(200) NULL,
    Flag NVARCHAR(10) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_WelderViolationType PRIMARY KEY (WelderViolationTypeId)
)
GO
CREATE TABLE dbo.Welder_Violation (
    WelderViolationId NVARCHAR(50) NOT NULL,
    WelderId NVARCHAR(50) NULL,
    UnitId NVARCHAR(50) NULL,
    ViolationDate DATETIME NULL,
    WelderViolationTypeId NVARCHAR(50) NULL,
    Results NVARCHAR(200) NULL,
    SpecialNote NVARCHAR(1000) NULL,
    Project NVARCHAR(200) NULL,
    RecordMan NVARCHAR(50) NULL,
    CONSTRAINT PK_Welder_Violation PRIMARY KEY (WelderViolationId)
)
GO
CREATE TABLE dbo.FileControl_CompanyStandards (
    CompanyStandardsId NVARCHAR(50) NOT NULL,
    CompanyStandardsCode NVARCHAR(50) NULL,
    CompanyStandardsName NVARCHAR(200) NULL,
    Abstract NVARCHAR(1000) NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    Remarks NVARCHAR(1000) NULL,
    AttachUrl NVARCHAR(1000) NULL,
    CONSTRAINT PK_FileControl_CompanyStandards PRIMARY KEY (CompanyStandardsId)
)
GO
CREATE TABLE dbo.FileControl_DomesticLawsRegulations (
    DomesticLawsRegulationsId NVARCHAR(50) NOT NULL,
    DomesticLawsRegulationsCode NVARCHAR(50) NULL,
    DomesticLawsRegulationsName NVARCHAR(200) NULL,
    Abstract NVARCHAR(1000) NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    Remarks NVARCHAR(1000) NULL,
    AttachUrl NVARCHAR(1000) NULL,
    CONSTRAINT PK_FileControl_DomesticLawsRegulations PRIMARY KEY (DomesticLawsRegulationsId)
)
GO
CREATE TABLE dbo.FileControl_DomesticStandards (
    DomesticStandardsId NVARCHAR(50) NOT NULL,
    DomesticStandardsCode NVARCHAR(50) NULL,
    DomesticStandardsName NVARCHAR(200) NULL,
    Abstract NVARCHAR(1000) NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    Remarks NVARCHAR(1000) NULL,
    AttachUrl NVARCHAR(1000) NULL,
    CONSTRAINT PK_FileControl_DomesticStandards PRIMARY KEY (DomesticStandardsId)
)
GO
CREATE TABLE dbo.FileControl_ForeignStandards (
    ForeignStandardsId NVARCHAR(50) NOT NULL,
    ForeignStandardsCode NVARCHAR(50) NULL,
    ForeignStandardsName NVARCHAR(200) NULL,
    Abstract NVARCHAR(1000) NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    Remarks NVARCHAR(1000) NULL,
    AttachUrl NVARCHAR(1000) NULL,
    CONSTRAINT PK_FileControl_ForeignStandards PRIMARY KEY (ForeignStandardsId)
)
GO

-- Columns of the welding tables that the base lists check before a delete (piping class of a pipeline; components,
-- groove type and welding method of a joint).
ALTER TABLE dbo.Pipeline_Pipeline ADD PipingClassId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD PipeAssembly1Id NVARCHAR(50) NULL, GrooveTypeId NVARCHAR(50) NULL, WeldingMethodId NVARCHAR(50) NULL
GO
