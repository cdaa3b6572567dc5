-- Pressure vessels (src/YLRQ): weld seams, daily weld reports, testing methods and trusts, rework,
-- heat treatment and hardness trusts and results, quality ratings. Columns as all of src/YLRQ uses them.

CREATE TABLE dbo.PV_BO_QualityRating (
    QualityRatingId NVARCHAR(50) NOT NULL,
    Cack BIT,
    CircularDefects BIT,
    DeepHoleDefects BIT,
    DefectHeight DECIMAL(18,2),
    DefectLength NVARCHAR(200),
    DefectLocation NVARCHAR(200),
    DefectNature NVARCHAR(200),
    DefectRation NVARCHAR(200),
    DefectResult NVARCHAR(200),
    DefectsHighSide DECIMAL(18,2),
    DefectSize DECIMAL(18,2),
    DepthDefect DECIMAL(18,2),
    DetectLength DECIMAL(18,2),
    FilmNum NVARCHAR(200),
    FirstMethodId NVARCHAR(200),
    IndicatingLength DECIMAL(18,2),
    IsPass NVARCHAR(200),
    MethodId NVARCHAR(200),
    NotFusion BIT,
    NotPenetration BIT,
    PeakAmplitude NVARCHAR(200),
    PseudoDefects BIT,
    Remake BIT,
    RemakeResult NVARCHAR(200),
    Remark NVARCHAR(200),
    RepairTag NVARCHAR(200),
    RMaterial BIT,
    RootsBiteEdge BIT,
    RootsConcave BIT,
    SignDate DATETIME,
    SignMan NVARCHAR(200),
    StripDefects BIT,
    WeldingId NVARCHAR(200),
    CONSTRAINT PK_PV_BO_QualityRating PRIMARY KEY (QualityRatingId)
);
GO

CREATE TABLE dbo.PV_BO_RemakeReason (
    RemakeId NVARCHAR(50) NOT NULL,
    BackScattering BIT,
    Blackness_TooHigh BIT,
    Blackness_TooLow BIT,
    CheckMan NVARCHAR(200),
    EllipticalOpening_TooMuch BIT,
    EllipticalOpening_TooSmall BIT,
    FilmSensitizingScreen BIT,
    Ghosting BIT,
    ImageQualityMeter_Defect BIT,
    ImageQualityMeter_Error BIT,
    LocationIsNot BIT,
    NegativeOffset BIT,
    PseudoDefects_Mark BIT,
    PseudoDefects_Obstacles BIT,
    QualityRatingId NVARCHAR(200),
    RayField_FocalLengthSmall BIT,
    RayField_Tilt BIT,
    RayField_Whitehead BIT,
    TypeNum_Defect BIT,
    TypeNum_Displacement BIT,
    TypeNum_Error BIT,
    TypeNum_Position BIT,
    WashPiece BIT,
    CONSTRAINT PK_PV_BO_RemakeReason PRIMARY KEY (RemakeId)
);
GO

CREATE TABLE dbo.PV_BO_WeldReportMain (
    DReportID NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(200),
    Remark NVARCHAR(200),
    ReportDate DATETIME,
    ReportType INT,
    TableDate DATETIME,
    Tabler NVARCHAR(200),
    UnitId NVARCHAR(200),
    WeldDailyReportNo NVARCHAR(200),
    CONSTRAINT PK_PV_BO_WeldReportMain PRIMARY KEY (DReportID)
);
GO

CREATE TABLE dbo.PV_CH_AgainHotInfo (
    AgainId NVARCHAR(50) NOT NULL,
    IsHotProessTrust BIT,
    ProjectId NVARCHAR(200),
    RepairNum INT,
    TrustType INT,
    WeldingId NVARCHAR(200),
    CONSTRAINT PK_PV_CH_AgainHotInfo PRIMARY KEY (AgainId)
);
GO

CREATE TABLE dbo.PV_CH_HardProessResult (
    HardProessResultId NVARCHAR(50) NOT NULL,
    HardProessItemId NVARCHAR(200),
    HardProessTrustId NVARCHAR(200),
    HotId NVARCHAR(200),
    HotProessTrustId NVARCHAR(200),
    HotProessTrustItemId NVARCHAR(200),
    IsOK INT,
    ProjectId NVARCHAR(200),
    Remark NVARCHAR(200),
    ResultDate DATETIME,
    CONSTRAINT PK_PV_CH_HardProessResult PRIMARY KEY (HardProessResultId)
);
GO

CREATE TABLE dbo.PV_CH_HardProessTrust (
    HardProessTrustId NVARCHAR(50) NOT NULL,
    ConstructionNo NVARCHAR(200),
    CreateDate DATETIME,
    CreateTime DATETIME,
    HardProessTrustCode NVARCHAR(200),
    IsPrint BIT,
    ProjectId NVARCHAR(200),
    ProjectName NVARCHAR(200),
    TrstManId NVARCHAR(200),
    TrustType NVARCHAR(200),
    TrustUnitId NVARCHAR(200),
    CONSTRAINT PK_PV_CH_HardProessTrust PRIMARY KEY (HardProessTrustId)
);
GO

CREATE TABLE dbo.PV_CH_HotProessResult (
    HotProessResultId NVARCHAR(50) NOT NULL,
    CompleteDate DATETIME,
    HardProessTrustId NVARCHAR(200),
    HotId NVARCHAR(200),
    HotProessTrustId NVARCHAR(200),
    HotProessTrustItemId NVARCHAR(200),
    IsNeedHardTest BIT,
    IsOK BIT,
    ProessTypes NVARCHAR(200),
    ProjectId NVARCHAR(200),
    ResultDate DATETIME,
    CONSTRAINT PK_PV_CH_HotProessResult PRIMARY KEY (HotProessResultId)
);
GO

CREATE TABLE dbo.PV_CH_HotProessTrust (
    HotProessTrustId NVARCHAR(50) NOT NULL,
    ConstructionNo NVARCHAR(200),
    CreateDate DATETIME,
    HotProessTrustCode NVARCHAR(200),
    IsPrint BIT,
    ProjectId NVARCHAR(200),
    ProjectName NVARCHAR(200),
    TrstManId NVARCHAR(200),
    TrustUnitId NVARCHAR(200),
    CONSTRAINT PK_PV_CH_HotProessTrust PRIMARY KEY (HotProessTrustId)
);
GO

CREATE TABLE dbo.PV_CH_HotProessTrustItem (
    HotProessTrustItemId NVARCHAR(50) NOT NULL,
    HardRepairMark NVARCHAR(200),
    HardTestResultId NVARCHAR(200),
    HotId NVARCHAR(200),
    HotProessTrustId NVARCHAR(200),
    ProessTypes NVARCHAR(200),
    ProjectId NVARCHAR(200),
    Remark NVARCHAR(200),
    TrustDate DATETIME,
    TrustItemID NVARCHAR(200),
    TrustType INT,
    CONSTRAINT PK_PV_CH_HotProessTrustItem PRIMARY KEY (HotProessTrustItemId)
);
GO

CREATE TABLE dbo.PV_CH_RepairItemRecord (
    RepairItemRecordId NVARCHAR(50) NOT NULL,
    BackingWelderId NVARCHAR(200),
    Confirmation INT,
    ConfirmDate DATETIME,
    CoverWelderId NVARCHAR(200),
    DefectNature NVARCHAR(200),
    DefectResult NVARCHAR(200),
    EntrustId NVARCHAR(200),
    FilmNum NVARCHAR(200),
    FirstRepairItemRecordId NVARCHAR(200),
    IsPrint BIT,
    MethodId NVARCHAR(200),
    NdtId NVARCHAR(200),
    OldRepairItemRecordId NVARCHAR(200),
    ProjectId NVARCHAR(200),
    QualityRatingId NVARCHAR(200),
    RepairMark NVARCHAR(200),
    SerialNumber NVARCHAR(200),
    WeldingId NVARCHAR(200),
    WmeId NVARCHAR(200),
    CONSTRAINT PK_PV_CH_RepairItemRecord PRIMARY KEY (RepairItemRecordId)
);
GO

CREATE TABLE dbo.PV_CH_TestingReportPrint (
    TestingReportPrintId NVARCHAR(50) NOT NULL,
    ContractUnitId NVARCHAR(200),
    EffectiveLength NVARCHAR(200),
    EntrustId NVARCHAR(200),
    EquipmentCode NVARCHAR(200),
    EquipmentName NVARCHAR(200),
    ExposureTime NVARCHAR(200),
    FilmModel NVARCHAR(200),
    FocalLength NVARCHAR(200),
    HotProessState NVARCHAR(200),
    ImageQualityModel NVARCHAR(200),
    IntensifyingWay NVARCHAR(200),
    JotyName NVARCHAR(200),
    MT_Concentration NVARCHAR(200),
    MT_CurrentType NVARCHAR(200),
    MT_ImposingMethod NVARCHAR(200),
    MT_LiftingPower NVARCHAR(200),
    MT_MagneticPowderType NVARCHAR(200),
    MT_MagnetizationTime NVARCHAR(200),
    MT_SensitivityTestBlock NVARCHAR(200),
    MT_SurfaceState NVARCHAR(200),
    MT_TestMethod NVARCHAR(200),
    NdtId NVARCHAR(200),
    PoleSpacing NVARCHAR(200),
    Printer NVARCHAR(200),
    PrintTime DATETIME,
    ProjectId NVARCHAR(200),
    PT_CleaningGrade NVARCHAR(200),
    PT_ImagingGrade NVARCHAR(200),
    PT_ImagingTime NVARCHAR(200),
    PT_ImposingMethod NVARCHAR(200),
    PT_ObservationMethod NVARCHAR(200),
    PT_OsmoticTemperature NVARCHAR(200),
    PT_PenetrantGrade NVARCHAR(200),
    PT_PermeationTime NVARCHAR(200),
    PT_SensitivityTestBlock NVARCHAR(200),
    PT_SurfaceState NVARCHAR(200),
    ReportCode NVARCHAR(200),
    RT_DeveloperTemperature NVARCHAR(200),
    RT_DeveloperTime NVARCHAR(200),
    RT_FilmDensity NVARCHAR(200),
    RT_FocalSize NVARCHAR(200),
    RT_SourceType NVARCHAR(200),
    RT_TechnicalGrade NVARCHAR(200),
    RT_TubeCurrent NVARCHAR(200),
    SourceActivity NVARCHAR(200),
    Specifications NVARCHAR(200),
    STE_ID NVARCHAR(200),
    STE_ID2 NVARCHAR(200),
    TestBlock NVARCHAR(200),
    TestingTime NVARCHAR(200),
    TransilluminationMode NVARCHAR(200),
    TubeVoltage NVARCHAR(200),
    Type NVARCHAR(200),
    UT_CouplingAgent NVARCHAR(200),
    UT_DetectionSensitivity NVARCHAR(200),
    UT_DetectionSurface NVARCHAR(200),
    UT_ProbeType NVARCHAR(200),
    UT_ScanningRate NVARCHAR(200),
    UT_StandardTestBlock NVARCHAR(200),
    UT_StandardTestBlock2 NVARCHAR(200),
    UT_SurfaceCompensation NVARCHAR(200),
    UT_SurfaceState NVARCHAR(200),
    UT_TechnicalGrade NVARCHAR(200),
    WeldingId NVARCHAR(200),
    WireDiameterCode NVARCHAR(200),
    WME_ID NVARCHAR(200),
    CONSTRAINT PK_PV_CH_TestingReportPrint PRIMARY KEY (TestingReportPrintId)
);
GO

CREATE TABLE dbo.PV_DetectionTime (
    Id NVARCHAR(50) NOT NULL,
    DetectionTime NVARCHAR(200),
    ProjectSoft NVARCHAR(200),
    Remark NVARCHAR(200),
    CONSTRAINT PK_PV_DetectionTime PRIMARY KEY (Id)
);
GO

CREATE TABLE dbo.PV_EntrustRecord (
    Id NVARCHAR(50) NOT NULL,
    CreateId NVARCHAR(200),
    CreateTime DATETIME,
    EntrustCode NVARCHAR(200),
    EntrustData DATETIME,
    EntrustNo INT,
    EntrustType INT,
    GrooveType NVARCHAR(200),
    IsPrint INT,
    NdtId NVARCHAR(200),
    PrinterId NVARCHAR(200),
    PrintTime DATETIME,
    ProjectId NVARCHAR(200),
    TestStandardId NVARCHAR(200),
    WmeId NVARCHAR(200),
    CONSTRAINT PK_PV_EntrustRecord PRIMARY KEY (Id)
);
GO

CREATE TABLE dbo.PV_HardProessItem (
    HardProessItemId NVARCHAR(50) NOT NULL,
    HardProessResultId NVARCHAR(200),
    HardProessTrustId NVARCHAR(200),
    HotId NVARCHAR(200),
    HotProessTrustId NVARCHAR(200),
    HotProessTrustItemId NVARCHAR(200),
    ProjectId NVARCHAR(200),
    Remark NVARCHAR(200),
    TrustDate DATETIME,
    WeldingCode NVARCHAR(200),
    CONSTRAINT PK_PV_HardProessItem PRIMARY KEY (HardProessItemId)
);
GO

CREATE TABLE dbo.PV_ManagementMethod (
    MethodId NVARCHAR(50) NOT NULL,
    CreateId NVARCHAR(200),
    CreateTime DATETIME,
    DetectionStatus INT,
    DetectionTimeId NVARCHAR(200),
    EntrustCode NVARCHAR(200),
    EntrustData DATETIME,
    EntrustId NVARCHAR(200),
    EntrustPeople NVARCHAR(200),
    EntrustStatus INT,
    EquipmentId NVARCHAR(200),
    FeedbackData DATETIME,
    FeedbackPeople NVARCHAR(200),
    FilmingLocation NVARCHAR(200),
    GrooveType NVARCHAR(200),
    Id NVARCHAR(200),
    NdtCode NVARCHAR(200),
    NdtId NVARCHAR(200),
    Printer NVARCHAR(200),
    PrinterDate DATETIME,
    ProjectId NVARCHAR(200),
    Remarks NVARCHAR(200),
    ShootDate DATETIME,
    ShootMan NVARCHAR(200),
    TestStandardId NVARCHAR(200),
    UnableCheck BIT,
    UnableCheckReason NVARCHAR(200),
    WeldingId NVARCHAR(200),
    WmeId NVARCHAR(200),
    CONSTRAINT PK_PV_ManagementMethod PRIMARY KEY (MethodId)
);
GO

CREATE TABLE dbo.PV_QualityRatingItem (
    QualityRatingId NVARCHAR(50) NOT NULL,
    DefectResult NVARCHAR(200),
    FilmNum NVARCHAR(200),
    IsPass NVARCHAR(200),
    MethodId NVARCHAR(200),
    MethodLevel NVARCHAR(200),
    ProjectCode NVARCHAR(200),
    RepairMark NVARCHAR(200),
    SignDate DATETIME,
    SignMan NVARCHAR(200),
    WedCode NVARCHAR(200),
    WeldingCode NVARCHAR(200),
    CONSTRAINT PK_PV_QualityRatingItem PRIMARY KEY (QualityRatingId)
);
GO

CREATE TABLE dbo.PV_ReworkManagementMethod (
    ReworkId NVARCHAR(50) NOT NULL,
    CreateId NVARCHAR(200),
    CreateTime DATETIME,
    DefectNature NVARCHAR(200),
    DetectionStatus INT,
    DetectionTimeId NVARCHAR(200),
    EntrustCode NVARCHAR(200),
    EntrustData DATETIME,
    EntrustId NVARCHAR(200),
    EntrustPeople NVARCHAR(200),
    EntrustStatus INT,
    EquipmentId NVARCHAR(200),
    FeedbackData DATETIME,
    FeedbackPeople NVARCHAR(200),
    FilmingLocation NVARCHAR(200),
    GrooveType NVARCHAR(200),
    Id NVARCHAR(200),
    NdtCode NVARCHAR(200),
    NdtId NVARCHAR(200),
    Printer NVARCHAR(200),
    PrinterDate DATETIME,
    ProjectId NVARCHAR(200),
    Remarks NVARCHAR(200),
    RepairItemRecordId NVARCHAR(200),
    ShootDate DATETIME,
    ShootMan NVARCHAR(200),
    TestStandardId NVARCHAR(200),
    UnableCheck BIT,
    UnableCheckReason NVARCHAR(200),
    WeldingId NVARCHAR(200),
    WmeId NVARCHAR(200),
    CONSTRAINT PK_PV_ReworkManagementMethod PRIMARY KEY (ReworkId)
);
GO

CREATE TABLE dbo.PV_TestMethod (
    Ndt_Id NVARCHAR(50) NOT NULL,
    Ndt_Level NVARCHAR(200),
    Ndt_NdtCode NVARCHAR(200),
    Ndt_NdtName NVARCHAR(200),
    Ndt_NdtrId NVARCHAR(200),
    Ndt_NdtrRate INT,
    Ndt_ProjectSoft NVARCHAR(200),
    Ndt_Remarks NVARCHAR(200),
    Ndt_TestStandardCode NVARCHAR(200),
    Ndt_TestStandardId NVARCHAR(200),
    CONSTRAINT PK_PV_TestMethod PRIMARY KEY (Ndt_Id)
);
GO

CREATE TABLE dbo.PV_WeldAppearanceRecord (
    AppearanceId NVARCHAR(50) NOT NULL,
    CreateId NVARCHAR(200),
    CreateTime DATETIME,
    InspectConclusion NVARCHAR(200),
    InspectTime DATETIME,
    MaxAngularity DECIMAL(18,2),
    MaxContinuousLength DECIMAL(18,2),
    MaxStaggerEdge DECIMAL(18,2),
    MaxUndercutDepth DECIMAL(18,2),
    MaxUndercutLength DECIMAL(18,2),
    WeldingCode NVARCHAR(200),
    WeldingId NVARCHAR(200),
    WeldLegHeigth DECIMAL(18,2),
    CONSTRAINT PK_PV_WeldAppearanceRecord PRIMARY KEY (AppearanceId)
);
GO

CREATE TABLE dbo.PV_WeldInformation (
    WeldingId NVARCHAR(50) NOT NULL,
    BackingWelderId NVARCHAR(200),
    Confirmation INT,
    CoverWelderId NVARCHAR(200),
    CreateId NVARCHAR(200),
    CreateTime DATETIME,
    DReportID NVARCHAR(200),
    GrooveType NVARCHAR(200),
    HardProessResultOK BIT,
    HardProessTrustDate DATETIME,
    HardResultDate DATETIME,
    HeatTreatmentType NVARCHAR(200),
    HotProessResultOK BIT,
    HotProessTrustDate DATETIME,
    HotReportId NVARCHAR(200),
    HotResultDate DATETIME,
    IsProess BIT,
    JointDesc NVARCHAR(200),
    MT_States NVARCHAR(200),
    MT_TrustCode NVARCHAR(200),
    MT_TrustDate DATETIME,
    MTIsRepair1 BIT,
    MTIsRepair2 BIT,
    MTIsRepair3 BIT,
    Ndt_Id NVARCHAR(200),
    Ndt_Level NVARCHAR(200),
    Ndt_NdtCode NVARCHAR(200),
    Ndt_NdtName NVARCHAR(200),
    Ndt_NdtrRate NVARCHAR(200),
    Negative NVARCHAR(200),
    PAUT_States NVARCHAR(200),
    PAUT_TrustCode NVARCHAR(200),
    PAUT_TrustDate DATETIME,
    PAUTIsRepair1 BIT,
    PAUTIsRepair2 BIT,
    PAUTIsRepair3 BIT,
    ProjectId NVARCHAR(200),
    PT_States NVARCHAR(200),
    PT_TrustCode NVARCHAR(200),
    PT_TrustDate DATETIME,
    PTIsRepair1 BIT,
    PTIsRepair2 BIT,
    PTIsRepair3 BIT,
    QualifiedClerkId NVARCHAR(200),
    QualifiedDate DATETIME,
    QualifiedStatus INT,
    R_Material INT,
    RepairMark NVARCHAR(200),
    RT1_RepairFilm NVARCHAR(200),
    RT1_RepairFilmNum INT,
    RT2_RepairFilm NVARCHAR(200),
    RT2_RepairFilmNum INT,
    RT3_RepairFilm NVARCHAR(200),
    RT3_RepairFilmNum INT,
    RT_FilmNum INT,
    RT_States NVARCHAR(200),
    RT_TrustCode NVARCHAR(200),
    RT_TrustDate DATETIME,
    RTFeedbackDate DATETIME,
    SortField NVARCHAR(200),
    TextureMaterial1 NVARCHAR(200),
    TextureMaterial2 NVARCHAR(200),
    Thickness NVARCHAR(200),
    TOFD_States NVARCHAR(200),
    TOFD_TrustCode NVARCHAR(200),
    TOFD_TrustDate DATETIME,
    UnitId NVARCHAR(200),
    UT_States NVARCHAR(200),
    UT_TrustCode NVARCHAR(200),
    UT_TrustDate DATETIME,
    UTIsRepair1 BIT,
    UTIsRepair2 BIT,
    UTIsRepair3 BIT,
    WeldingCode NVARCHAR(200),
    WeldLength NVARCHAR(200),
    WeldUnit INT,
    WmeId NVARCHAR(200),
    CONSTRAINT PK_PV_WeldInformation PRIMARY KEY (WeldingId)
);
GO

-- The ids of a comma-separated list (welder ids of a seam ...).
CREATE FUNCTION dbo.StrToTable (@str NVARCHAR(MAX))
RETURNS @result TABLE (Id NVARCHAR(200))
AS
BEGIN
    DECLARE @i INT
    SET @str = ISNULL(@str, '')
    WHILE LEN(@str) > 0
    BEGIN
        SET @i = CHARINDEX(',', @str)
        IF @i = 0
        BEGIN
            INSERT INTO @result (Id) VALUES (@str)
            SET @str = ''
        END
        ELSE
        BEGIN
            IF @i > 1 INSERT INTO @result (Id) VALUES (SUBSTRING(@str, 1, @i - 1))
            SET @str = SUBSTRING(@str, @i + 1, LEN(@str))
        END
    END
    RETURN
END
GO

-- Seams needing heat treatment: each seam with heat treatment types (HotId = WeldingId, repair number 0), and each
-- repeat after a rework (PV_CH_AgainHotInfo, HotId = AgainId).
CREATE VIEW dbo.PV_View_HotWeldInformation AS
SELECT w.WeldingId AS HotId, CAST(NULL AS NVARCHAR(50)) AS AgainId, w.DReportID, w.RepairMark AS HardRepairMark, w.HeatTreatmentType,
       CASE WHEN EXISTS (SELECT 1 FROM dbo.PV_CH_HotProessTrustItem AS i WHERE i.HotId = w.WeldingId) THEN 1 ELSE 0 END AS IsHotProessTrust,
       w.JointDesc, w.WeldingCode AS JOT_JointNo, w.ProjectId, w.RepairMark AS RepairFalg, 0 AS RepairNum, s.STE_Code, 1 AS TrustType,
       w.WeldingCode, w.WeldingId
FROM dbo.PV_WeldInformation AS w
LEFT JOIN dbo.HJGL_BS_Steel AS s ON s.STE_ID = w.TextureMaterial1
WHERE ISNULL(w.HeatTreatmentType, '') <> ''
UNION ALL
SELECT a.AgainId AS HotId, a.AgainId, w.DReportID, w.RepairMark AS HardRepairMark, w.HeatTreatmentType,
       CASE WHEN a.IsHotProessTrust = 1 THEN 1 ELSE 0 END AS IsHotProessTrust,
       w.JointDesc, w.WeldingCode AS JOT_JointNo, a.ProjectId, w.RepairMark AS RepairFalg, a.RepairNum, s.STE_Code, a.TrustType,
       w.WeldingCode, w.WeldingId
FROM dbo.PV_CH_AgainHotInfo AS a
INNER JOIN dbo.PV_WeldInformation AS w ON w.WeldingId = a.WeldingId
LEFT JOIN dbo.HJGL_BS_Steel AS s ON s.STE_ID = w.TextureMaterial1
GO

-- Heat treatment trust items with their seam and result.
CREATE VIEW dbo.PV_View_CH_HotProessTrustItem AS
SELECT i.HotProessTrustItemId, h.AgainId, h.DReportID, i.HardRepairMark, i.HardTestResultId, i.HotId, i.HotProessTrustId,
       CASE WHEN r.IsOK = 1 THEN 1 WHEN r.IsOK = 0 THEN 0 ELSE NULL END AS IsOK, h.JointDesc, h.JOT_JointNo, i.ProessTypes, i.ProjectId,
       h.RepairFalg, h.RepairNum, m.ReportDate, h.STE_Code, i.TrustDate, i.TrustType, h.WeldingCode, h.WeldingId,
       r.HotProessResultId, r.IsNeedHardTest, r.CompleteDate, i.Remark,
       (SELECT MAX(hi.HardProessTrustId) FROM dbo.PV_HardProessItem AS hi WHERE hi.HotProessTrustItemId = i.HotProessTrustItemId) AS HardProessTrustId
FROM dbo.PV_CH_HotProessTrustItem AS i
LEFT JOIN dbo.PV_View_HotWeldInformation AS h ON h.HotId = i.HotId
LEFT JOIN dbo.PV_BO_WeldReportMain AS m ON m.DReportID = h.DReportID
LEFT JOIN dbo.PV_CH_HotProessResult AS r ON r.HotProessTrustItemId = i.HotProessTrustItemId
GO

-- Hardness trust items: the heat treatment items (stress relief, step 4) with their hardness request.
CREATE VIEW dbo.PV_View_CH_HardProessTrustItem AS
SELECT i.HotProessTrustItemId, r.CompleteDate, hi.HardProessTrustId, hi.HardProessItemId, i.HotId, i.HotProessTrustId, i.TrustDate AS HotTrustDate,
       r.IsNeedHardTest, h.JointDesc, i.ProjectId, h.RepairFalg, h.STE_Code, hi.TrustDate, h.WeldingCode
FROM dbo.PV_CH_HotProessTrustItem AS i
LEFT JOIN dbo.PV_View_HotWeldInformation AS h ON h.HotId = i.HotId
LEFT JOIN dbo.PV_CH_HotProessResult AS r ON r.HotProessTrustItemId = i.HotProessTrustItemId
LEFT JOIN dbo.PV_HardProessItem AS hi ON hi.HotProessTrustItemId = i.HotProessTrustItemId
GO

-- Heat treatment results by seam (for the result page).
CREATE VIEW dbo.PV_View_CH_HotResultItem AS
SELECT r.HotProessResultId, r.HotProessTrustId, r.HotProessTrustItemId, r.HotId, r.ProessTypes, r.ProjectId, r.IsOK AS HotIsOK,
       r.CompleteDate, r.ResultDate, r.ResultDate AS HotResultDate, r.IsNeedHardTest, t.HotProessTrustCode,
       h.WeldingCode, h.WeldingId, h.JointDesc, h.STE_Code
FROM dbo.PV_CH_HotProessResult AS r
LEFT JOIN dbo.PV_CH_HotProessTrust AS t ON t.HotProessTrustId = r.HotProessTrustId
LEFT JOIN dbo.PV_View_HotWeldInformation AS h ON h.HotId = r.HotId
GO

-- Hardness results by seam (for the result page).
CREATE VIEW dbo.PV_View_CH_HardResultItem AS
SELECT r.HardProessResultId, r.HardProessTrustId, r.HotId, r.ProjectId, r.IsOK,
       CASE WHEN r.IsOK = 1 THEN 1 ELSE 0 END AS IsOK1, CASE WHEN r.IsOK = 0 THEN 1 ELSE 0 END AS IsOK2,
       CASE WHEN r.IsOK = 2 THEN 1 ELSE 0 END AS IsOK3, r.ResultDate, r.Remark, t.HardProessTrustCode,
       h.WeldingCode, h.WeldingId, h.JointDesc, h.STE_Code
FROM dbo.PV_CH_HardProessResult AS r
LEFT JOIN dbo.PV_CH_HardProessTrust AS t ON t.HardProessTrustId = r.HardProessTrustId
LEFT JOIN dbo.PV_View_HotWeldInformation AS h ON h.HotId = r.HotId
GO

-- Feedback results: each seam of the projects (@projectId a comma-ended id list), its testing methods and results,
-- heat treatment and hardness, in the columns the page's column choice names.
CREATE PROCEDURE dbo.PV_sp_FeedbackResultSelect
    @weldingCode NVARCHAR(100) = NULL,
    @projectId NVARCHAR(MAX) = NULL,
    @trustStartDate DATETIME = NULL,
    @trustEndDate DATETIME = NULL,
    @feedbackStartDate DATETIME = NULL,
    @feedbackEndDate DATETIME = NULL,
    @ndtType NVARCHAR(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT w.WeldingId, p.ProjectCode, p.ProjectName, w.WeldingCode,
           ISNULL(b.WED_Code, '') + CASE WHEN c.WED_Code IS NULL THEN '' ELSE ',' + c.WED_Code END AS WelderCode,
           s1.STE_Code AS STE_Code1, t.Ndt_NdtrRate, r.ReportDate, r.WeldDailyReportNo AS Batch, w.WeldLength, w.Thickness,
           m.FeedbackData, w.RT_TrustCode, w.RT_TrustDate, w.RT_States AS RTTestResult, w.UT_TrustCode, w.UT_States AS UTTestResult,
           w.MT_TrustCode, w.MT_States AS MTTestResult, w.PT_TrustCode, w.PT_States AS PTTestResult,
           w.PAUT_TrustCode, w.PAUT_TrustDate, w.PAUT_States AS PAUTTestResult,
           CASE WHEN m.UnableCheck = 1 THEN '是' ELSE '' END AS UnableCheck, m.UnableCheckReason,
           w.HeatTreatmentType, hot.HotProessTrustCode, w.HotProessTrustDate,
           CASE WHEN w.HotProessResultOK = 1 THEN '是' ELSE '' END AS HotProessResultOK, w.HotResultDate,
           CASE WHEN w.HotProessResultOK = 0 THEN '是' ELSE '' END AS HotProessResultNotOK,
           hard.HardProessTrustCode, w.HardProessTrustDate,
           CASE WHEN w.HardProessResultOK = 1 THEN '是' ELSE '' END AS HardProessResultOK, w.HardResultDate,
           CASE WHEN w.HardProessResultOK = 0 THEN '是' ELSE '' END AS HardProessResultNotOK,
           m.NdtCode, m.EntrustData
    FROM dbo.PV_WeldInformation AS w
    INNER JOIN dbo.Base_Project AS p ON p.ProjectId = w.ProjectId
    LEFT JOIN dbo.PV_BO_WeldReportMain AS r ON r.DReportID = w.DReportID
    LEFT JOIN dbo.HJGL_BS_Welder AS b ON b.WED_ID = w.BackingWelderId
    LEFT JOIN dbo.HJGL_BS_Welder AS c ON c.WED_ID = w.CoverWelderId
    LEFT JOIN dbo.HJGL_BS_Steel AS s1 ON s1.STE_ID = w.TextureMaterial1
    LEFT JOIN dbo.PV_ManagementMethod AS m ON m.WeldingId = w.WeldingId
    LEFT JOIN dbo.PV_TestMethod AS t ON t.Ndt_Id = m.NdtId
    LEFT JOIN (SELECT i.HotId, MAX(h.HotProessTrustCode) AS HotProessTrustCode FROM dbo.PV_CH_HotProessTrustItem AS i
               INNER JOIN dbo.PV_CH_HotProessTrust AS h ON h.HotProessTrustId = i.HotProessTrustId GROUP BY i.HotId) AS hot ON hot.HotId = w.WeldingId
    LEFT JOIN (SELECT i.HotId, MAX(h.HardProessTrustCode) AS HardProessTrustCode FROM dbo.PV_HardProessItem AS i
               INNER JOIN dbo.PV_CH_HardProessTrust AS h ON h.HardProessTrustId = i.HardProessTrustId GROUP BY i.HotId) AS hard ON hard.HotId = w.WeldingId
    WHERE (@weldingCode IS NULL OR w.WeldingCode LIKE '%' + @weldingCode + '%')
      AND (@projectId IS NULL OR CHARINDEX(w.ProjectId + ',', @projectId) > 0)
      AND (@trustStartDate IS NULL OR m.EntrustData >= @trustStartDate)
      AND (@trustEndDate IS NULL OR m.EntrustData < DATEADD(DAY, 1, @trustEndDate))
      AND (@feedbackStartDate IS NULL OR m.FeedbackData >= @feedbackStartDate)
      AND (@feedbackEndDate IS NULL OR m.FeedbackData < DATEADD(DAY, 1, @feedbackEndDate))
      AND (@ndtType IS NULL OR m.NdtCode = @ndtType)
    ORDER BY p.ProjectCode, w.WeldingCode
END
GO

-- Sample table: the seams of the project, welded or not (on a daily report), after heat treatment or not,
-- with the result of the chosen testing method.
CREATE PROCEDURE dbo.PV_sp_StatisticsSampleTable
    @projectId NVARCHAR(50) = NULL,
    @weldingCode NVARCHAR(50) = NULL,
    @isHotPress BIT = NULL,
    @Welded NVARCHAR(10) = NULL,
    @ndtType NVARCHAR(50) = NULL,
    @ndtResult NVARCHAR(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    -- The result list's texts (合格/不合格/待检测) as the check pages write the states.
    DECLARE @state NVARCHAR(50)
    SET @state = CASE @ndtResult WHEN N'合格' THEN N'检测合格' WHEN N'不合格' THEN N'待返修' ELSE @ndtResult END
    SELECT w.WeldingId, p.ProjectCode, w.WeldingCode, w.JointDesc, s1.STE_Code AS STE_Code1, s2.STE_Code AS STE_Code2, w.Thickness,
           w.WeldLength, wm.WME_Name, w.HeatTreatmentType, r.ReportDate,
           CASE WHEN w.DReportID IS NULL THEN '未焊' ELSE '已焊' END AS WeldedState,
           w.RT_States, w.PT_States, w.MT_States, w.UT_States, w.PAUT_States, w.TOFD_States
    FROM dbo.PV_WeldInformation AS w
    INNER JOIN dbo.Base_Project AS p ON p.ProjectId = w.ProjectId
    LEFT JOIN dbo.PV_BO_WeldReportMain AS r ON r.DReportID = w.DReportID
    LEFT JOIN dbo.HJGL_BS_Steel AS s1 ON s1.STE_ID = w.TextureMaterial1
    LEFT JOIN dbo.HJGL_BS_Steel AS s2 ON s2.STE_ID = w.TextureMaterial2
    LEFT JOIN dbo.HJGL_BS_WeldMethod AS wm ON wm.WME_ID = w.WmeId
    WHERE (@projectId IS NULL OR w.ProjectId = @projectId)
      AND (@weldingCode IS NULL OR w.WeldingCode LIKE '%' + @weldingCode + '%')
      AND (@isHotPress IS NULL OR ISNULL(w.HeatTreatmentType, '') <> '')
      AND (@Welded IS NULL OR (@Welded = '1' AND w.DReportID IS NOT NULL) OR (@Welded = '0' AND w.DReportID IS NULL))
      AND (@ndtResult IS NULL OR (@ndtType LIKE '%RT%' AND w.RT_States = @state) OR (@ndtType LIKE '%PT%' AND w.PT_States = @state)
           OR (@ndtType LIKE '%MT%' AND w.MT_States = @state) OR (@ndtType LIKE '%UT%' AND w.UT_States = @state))
    ORDER BY w.WeldingCode
END
GO

-- The welders chosen and approved for a project (the rework pages read them).
ALTER TABLE dbo.Project_Welder ADD IsSelected BIT NULL, SelectedMan NVARCHAR(50) NULL, IsApprove BIT NULL, ApproveMan NVARCHAR(50) NULL
GO
