-- HJGL testing: trusts, check results, quality ratings, reports, test packages

ALTER TABLE dbo.HJGL_BO_QualityRating ADD CH_TrustItemID NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD JOT_ID NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD FilmNum NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD IsPass NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD DefectResult NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD DefectNature NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD DefectLength NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD DefectLocation NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD DefectRation NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD PeakAmplitude NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD RepairTag NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD Remark NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD RemakeResult NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD SignMan NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD SignDate DATETIME NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD Cack BIT NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD CircularDefects BIT NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD DeepHoleDefects BIT NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD NotFusion BIT NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD NotPenetration BIT NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD PseudoDefects BIT NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD RMaterial BIT NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD Remake BIT NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD RootsBiteEdge BIT NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD RootsConcave BIT NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD StripDefects BIT NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD DefectHeight DECIMAL(18,2) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD DefectSize DECIMAL(18,2) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD DefectsHighSide DECIMAL(18,2) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD DepthDefect DECIMAL(18,2) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD DetectLength DECIMAL(18,2) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRating ADD IndicatingLength DECIMAL(18,2) NULL;
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD JOT_ID NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_RepairItemRecord ADD ReceiveDate DATETIME NULL;
ALTER TABLE dbo.HJGL_CH_RepairItemRecord ADD ReceiveMan NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_RepairItemRecord ADD SignDate DATETIME NULL;
ALTER TABLE dbo.HJGL_CH_RepairItemRecord ADD SignMan NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_Trust ADD CH_AuditDate DATETIME NULL;
ALTER TABLE dbo.HJGL_CH_Trust ADD CH_CheckUnit NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_Trust ADD CH_PrintDate DATETIME NULL;
ALTER TABLE dbo.HJGL_CH_Trust ADD CH_Printer NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_Trust ADD ReRecord_PrintDate DATETIME NULL;
ALTER TABLE dbo.HJGL_CH_Trust ADD ReRecord_Printer NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD EquipmentId NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD FeedbackMan NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD ReportNoticeDate DATETIME NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD ShootDate DATETIME NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD ShootMan NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD UnableCheck BIT NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD UnableCheckReason NVARCHAR(200) NULL;
GO

ALTER TABLE dbo.HJGL_PW_JointInfo ADD RT_FeedbackDate DATETIME NULL;
ALTER TABLE dbo.HJGL_PW_JointInfo ADD FileNum INT NULL;
ALTER TABLE dbo.HJGL_PW_JointInfo ADD RMaterialNum INT NULL;
GO

CREATE TABLE dbo.HJGL_CH_TestingReportPrint (
    TestingReportPrintId NVARCHAR(50) NOT NULL,
    ISO_ID NVARCHAR(500) NULL,
    Specifications NVARCHAR(500) NULL,
    NDT_ID NVARCHAR(500) NULL,
    BatchId NVARCHAR(500) NULL,
    STE_ID NVARCHAR(500) NULL,
    STE_ID2 NVARCHAR(500) NULL,
    WME_ID NVARCHAR(500) NULL,
    ContractUnitId NVARCHAR(500) NULL,
    EffectiveLength NVARCHAR(500) NULL,
    EquipmentCode NVARCHAR(500) NULL,
    EquipmentName NVARCHAR(500) NULL,
    ExposureTime NVARCHAR(500) NULL,
    FilmModel NVARCHAR(500) NULL,
    FocalLength NVARCHAR(500) NULL,
    HotProessState NVARCHAR(500) NULL,
    ImageQualityModel NVARCHAR(500) NULL,
    IntensifyingWay NVARCHAR(500) NULL,
    JotyName NVARCHAR(500) NULL,
    MT_Concentration NVARCHAR(500) NULL,
    MT_CurrentType NVARCHAR(500) NULL,
    MT_ImposingMethod NVARCHAR(500) NULL,
    MT_LiftingPower NVARCHAR(500) NULL,
    MT_MagneticPowderType NVARCHAR(500) NULL,
    MT_MagnetizationTime NVARCHAR(500) NULL,
    MT_SensitivityTestBlock NVARCHAR(500) NULL,
    MT_SurfaceState NVARCHAR(500) NULL,
    MT_TestMethod NVARCHAR(500) NULL,
    PT_CleaningGrade NVARCHAR(500) NULL,
    PT_ImagingGrade NVARCHAR(500) NULL,
    PT_ImagingTime NVARCHAR(500) NULL,
    PT_ImposingMethod NVARCHAR(500) NULL,
    PT_ObservationMethod NVARCHAR(500) NULL,
    PT_OsmoticTemperature NVARCHAR(500) NULL,
    PT_PenetrantGrade NVARCHAR(500) NULL,
    PT_PermeationTime NVARCHAR(500) NULL,
    PT_SensitivityTestBlock NVARCHAR(500) NULL,
    PT_SurfaceState NVARCHAR(500) NULL,
    PoleSpacing NVARCHAR(500) NULL,
    PrintTime DATETIME NULL,
    Printer NVARCHAR(500) NULL,
    ProjectId NVARCHAR(500) NULL,
    RT_DeveloperTemperature NVARCHAR(500) NULL,
    RT_DeveloperTime NVARCHAR(500) NULL,
    RT_FilmDensity NVARCHAR(500) NULL,
    RT_FocalSize NVARCHAR(500) NULL,
    RT_SourceType NVARCHAR(500) NULL,
    RT_TechnicalGrade NVARCHAR(500) NULL,
    RT_TubeCurrent NVARCHAR(500) NULL,
    ReportCode NVARCHAR(500) NULL,
    SourceActivity NVARCHAR(500) NULL,
    TestBlock NVARCHAR(500) NULL,
    TestingTime NVARCHAR(500) NULL,
    TransilluminationMode NVARCHAR(500) NULL,
    TubeVoltage NVARCHAR(500) NULL,
    Type NVARCHAR(500) NULL,
    UT_CouplingAgent NVARCHAR(500) NULL,
    UT_DetectionSensitivity NVARCHAR(500) NULL,
    UT_DetectionSurface NVARCHAR(500) NULL,
    UT_ProbeType NVARCHAR(500) NULL,
    UT_ScanningRate NVARCHAR(500) NULL,
    UT_StandardTestBlock NVARCHAR(500) NULL,
    UT_StandardTestBlock2 NVARCHAR(500) NULL,
    UT_SurfaceCompensation NVARCHAR(500) NULL,
    UT_SurfaceState NVARCHAR(500) NULL,
    UT_TechnicalGrade NVARCHAR(500) NULL,
    WireDiameterCode NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_CH_TestingReportPrint PRIMARY KEY (TestingReportPrintId)
)
GO

CREATE TABLE dbo.HJGL_BO_RemakeReason (
    QualityRatingId NVARCHAR(500) NULL,
    RemakeId NVARCHAR(50) NOT NULL,
    CheckMan NVARCHAR(500) NULL,
    BackScattering BIT NULL,
    Blackness_TooHigh BIT NULL,
    Blackness_TooLow BIT NULL,
    EllipticalOpening_TooMuch BIT NULL,
    EllipticalOpening_TooSmall BIT NULL,
    FilmSensitizingScreen BIT NULL,
    Ghosting BIT NULL,
    ImageQualityMeter_Defect BIT NULL,
    ImageQualityMeter_Error BIT NULL,
    LocationIsNot BIT NULL,
    NegativeOffset BIT NULL,
    PseudoDefects_Mark BIT NULL,
    PseudoDefects_Obstacles BIT NULL,
    RayField_FocalLengthSmall BIT NULL,
    RayField_Tilt BIT NULL,
    RayField_Whitehead BIT NULL,
    TypeNum_Defect BIT NULL,
    TypeNum_Displacement BIT NULL,
    TypeNum_Error BIT NULL,
    TypeNum_Position BIT NULL,
    WashPiece BIT NULL,
    CONSTRAINT PK_HJGL_BO_RemakeReason PRIMARY KEY (RemakeId)
)
GO

CREATE TABLE dbo.HJGL_TP_TestPackage (
    PTP_ID NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(500) NULL,
    PTP_TestPackageNo NVARCHAR(500) NULL,
    ComponentReinspection BIT NULL,
    OpenValve BIT NULL,
    PressureTest BIT NULL,
    StainlessTestWater BIT NULL,
    ConstructionPlanAsk NVARCHAR(500) NULL,
    Cover NVARCHAR(500) NULL,
    HotConform NVARCHAR(500) NULL,
    InstallationCorrectness NVARCHAR(500) NULL,
    InstallationId NVARCHAR(500) NULL,
    InstallationSpecification NVARCHAR(500) NULL,
    IsolationOpening NVARCHAR(500) NULL,
    IsolationRemoval NVARCHAR(500) NULL,
    MarkClearly NVARCHAR(500) NULL,
    MeetRequirements NVARCHAR(500) NULL,
    NDTConform NVARCHAR(500) NULL,
    PTP_CleaningMedium NVARCHAR(500) NULL,
    PTP_OperationMedium NVARCHAR(500) NULL,
    PTP_PurgingMedium NVARCHAR(500) NULL,
    PTP_TestAmbientTemp NVARCHAR(500) NULL,
    PTP_TestMediumTemp NVARCHAR(500) NULL,
    PTP_TestPackageName NVARCHAR(500) NULL,
    PTP_TestService NVARCHAR(500) NULL,
    WaterSpecification NVARCHAR(500) NULL,
    WorkRecord NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_TP_TestPackage PRIMARY KEY (PTP_ID)
)
GO

CREATE TABLE dbo.HJGL_CH_HardTestReport (
    HardTestReportId NVARCHAR(50) NOT NULL,
    ISO_ID NVARCHAR(500) NULL,
    EquipmentId NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_CH_HardTestReport PRIMARY KEY (HardTestReportId)
)
GO

-- The checked joints of the requests, with what the summaries group and count them by.
CREATE VIEW dbo.HJGL_View_CheckResult AS
SELECT ti.CH_TrustItemID, t.ProjectId, iso.ISC_ID, j.STE_ID, iso.SER_ID, jt.JOTY_Group, ti.States, ndt.SysType,
       ti.JOT_ID, t.BatchId, j.JOT_Dia
FROM dbo.HJGL_CH_TrustItem ti
JOIN dbo.HJGL_CH_Trust t ON t.CH_TrustID = ti.CH_TrustID
JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.HJGL_BS_JointType jt ON jt.JOTY_ID = j.JOTY_ID
LEFT JOIN dbo.HJGL_BS_NDTType ndt ON ndt.NDT_ID = t.CH_NDTMethod
GO

-- Requests with a film shot again (re-check records), with when their re-check record was printed.
CREATE VIEW dbo.HJGL_View_ReCheckRecordPrint AS
SELECT t.CH_TrustID, t.ProjectId, t.ReRecord_PrintDate
FROM dbo.HJGL_CH_Trust t
WHERE EXISTS (SELECT 1 FROM dbo.HJGL_BO_RemakeReason r
              JOIN dbo.HJGL_BO_QualityRating q ON q.QualityRatingId = r.QualityRatingId
              JOIN dbo.HJGL_CH_TrustItem ti ON ti.CH_TrustItemID = q.CH_TrustItemID
              WHERE ti.CH_TrustID = t.CH_TrustID)
GO

-- The pipe classes of a project's checked joints: class, medium and steel (PipeId packs their ids).
CREATE VIEW dbo.View_CheckResultsSummaryTree AS
SELECT DISTINCT iso.ProjectId, iso.ISC_ID + '|' + iso.SER_ID + '|' + j.STE_ID AS PipeId,
       ic.ISC_IsoCode + '-' + s.SER_Code + '-' + st.STE_Code AS PipeCode
FROM dbo.HJGL_CH_TrustItem ti
JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
JOIN dbo.HJGL_BS_IsoClass ic ON ic.ISC_ID = iso.ISC_ID
JOIN dbo.HJGL_BS_Service s ON s.SER_ID = iso.SER_ID
JOIN dbo.HJGL_BS_Steel st ON st.STE_ID = j.STE_ID
GO

-- Check results of the joints of one pipe class (class, medium, steel) of a project.
CREATE PROCEDURE dbo.HJGL_sp_CheckResultSummary1
    @ProjectId NVARCHAR(50), @ISC_ID NVARCHAR(50), @SER_ID NVARCHAR(50), @STE_ID NVARCHAR(50), @Flag NVARCHAR(10) = NULL
AS
SELECT ti.CH_TrustItemID, iso.ISO_IsoNo, j.JOT_JointNo, j.JOT_Dia, j.JOT_Sch, w.WED_Code, ndt.NDT_Code, ndt.NDT_Name,
       t.CH_TrustCode, t.CH_TrustDate, ti.States, CASE ti.States WHEN '2' THEN '合格' WHEN '3' THEN '合格' WHEN '4' THEN '不合格' ELSE '待检测' END AS StatesName,
       ti.FeedbackDate
FROM dbo.HJGL_CH_TrustItem ti
JOIN dbo.HJGL_CH_Trust t ON t.CH_TrustID = ti.CH_TrustID
JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.HJGL_BS_Welder w ON w.WED_ID = j.JOT_CellWelder
LEFT JOIN dbo.HJGL_BS_NDTType ndt ON ndt.NDT_ID = t.CH_NDTMethod
WHERE t.ProjectId = @ProjectId AND iso.ISC_ID = @ISC_ID AND iso.SER_ID = @SER_ID AND j.STE_ID = @STE_ID
ORDER BY iso.ISO_IsoNo, j.JOT_JointNo
GO

CREATE PROCEDURE dbo.HJGL_sp_CheckResultSummary
    @ProjectId NVARCHAR(50), @ISC_ID NVARCHAR(50), @SER_ID NVARCHAR(50), @STE_ID NVARCHAR(50), @Flag NVARCHAR(10) = NULL
AS
EXEC dbo.HJGL_sp_CheckResultSummary1 @ProjectId, @ISC_ID, @SER_ID, @STE_ID, @Flag
GO

-- Check results of the joints of one batch.
CREATE PROCEDURE dbo.HJGL_sp_CheckResultSummaryByBatch1
    @ProjectId NVARCHAR(50), @BatchId NVARCHAR(50), @Flag NVARCHAR(10) = NULL
AS
SELECT ti.CH_TrustItemID, iso.ISO_IsoNo, j.JOT_JointNo, j.JOT_Dia, j.JOT_Sch, w.WED_Code, ndt.NDT_Code, ndt.NDT_Name,
       t.CH_TrustCode, t.CH_TrustDate, ti.States, CASE ti.States WHEN '2' THEN '合格' WHEN '3' THEN '合格' WHEN '4' THEN '不合格' ELSE '待检测' END AS StatesName,
       ti.FeedbackDate
FROM dbo.HJGL_CH_TrustItem ti
JOIN dbo.HJGL_CH_Trust t ON t.CH_TrustID = ti.CH_TrustID
JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.HJGL_BS_Welder w ON w.WED_ID = j.JOT_CellWelder
LEFT JOIN dbo.HJGL_BS_NDTType ndt ON ndt.NDT_ID = t.CH_NDTMethod
WHERE t.ProjectId = @ProjectId AND t.BatchId = @BatchId
ORDER BY iso.ISO_IsoNo, j.JOT_JointNo
GO

CREATE PROCEDURE dbo.HJGL_sp_CheckResultSummaryByBatch
    @ProjectId NVARCHAR(50), @BatchId NVARCHAR(50), @Flag NVARCHAR(10) = NULL
AS
EXEC dbo.HJGL_sp_CheckResultSummaryByBatch1 @ProjectId, @BatchId, @Flag
GO

-- The batches of a project with requests, IsPrint 0 while a request of the batch is unprinted.
CREATE PROCEDURE dbo.HJGL_spTestingReportPrint
    @ProjectId NVARCHAR(50)
AS
SELECT t.BatchId, MIN(CASE WHEN t.CH_PrintDate IS NULL THEN 0 ELSE 1 END) AS IsPrint
FROM dbo.HJGL_CH_Trust t
WHERE t.ProjectId = @ProjectId AND t.BatchId IS NOT NULL
GROUP BY t.BatchId
GO

-- Radiographic results of a project per pipeline: joints requested, checked, passed, failed.
CREATE PROCEDURE dbo.HJGL_sp_RTColligateReport
    @ProjectId NVARCHAR(50)
AS
SELECT iso.ISO_ID, iso.ISO_IsoNo, COUNT(*) AS TrustNum,
       SUM(CASE WHEN ti.States IN ('2', '3', '4') THEN 1 ELSE 0 END) AS CheckNum,
       SUM(CASE WHEN ti.States IN ('2', '3') THEN 1 ELSE 0 END) AS PassNum,
       SUM(CASE WHEN ti.States = '4' THEN 1 ELSE 0 END) AS NoPassNum
FROM dbo.HJGL_CH_TrustItem ti
JOIN dbo.HJGL_CH_Trust t ON t.CH_TrustID = ti.CH_TrustID
JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
JOIN dbo.HJGL_BS_NDTType ndt ON ndt.NDT_ID = t.CH_NDTMethod
WHERE t.ProjectId = @ProjectId AND ndt.NDT_Code LIKE 'RT%'
GROUP BY iso.ISO_ID, iso.ISO_IsoNo
GO

-- The same for the other methods (UT, MT, PT ...), per pipeline and method.
CREATE PROCEDURE dbo.HJGL_sp_UnRTColligateReport
    @ProjectId NVARCHAR(50)
AS
SELECT iso.ISO_ID, iso.ISO_IsoNo, ndt.NDT_Code, COUNT(*) AS TrustNum,
       SUM(CASE WHEN ti.States IN ('2', '3', '4') THEN 1 ELSE 0 END) AS CheckNum,
       SUM(CASE WHEN ti.States IN ('2', '3') THEN 1 ELSE 0 END) AS PassNum,
       SUM(CASE WHEN ti.States = '4' THEN 1 ELSE 0 END) AS NoPassNum
FROM dbo.HJGL_CH_TrustItem ti
JOIN dbo.HJGL_CH_Trust t ON t.CH_TrustID = ti.CH_TrustID
JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
JOIN dbo.HJGL_BS_NDTType ndt ON ndt.NDT_ID = t.CH_NDTMethod
WHERE t.ProjectId = @ProjectId AND ndt.NDT_Code NOT LIKE 'RT%'
GROUP BY iso.ISO_ID, iso.ISO_IsoNo, ndt.NDT_Code
GO

ALTER TABLE dbo.HJGL_CH_TrustItem ADD Record_Printer NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD Record_PrintDate DATETIME NULL;
GO

-- The joint numbers of a request's joints of one pipeline and description whose film was shot again.
CREATE FUNCTION dbo.HJGL_Fun_GetReTrustRecordJoint(@TrustId NVARCHAR(50), @IsoId NVARCHAR(50), @JointDesc NVARCHAR(500))
RETURNS NVARCHAR(MAX)
AS
BEGIN
    DECLARE @joints NVARCHAR(MAX)
    SET @joints = STUFF((SELECT DISTINCT ',' + j.JOT_JointNo
                         FROM dbo.HJGL_BO_RemakeReason r
                         JOIN dbo.HJGL_BO_QualityRating q ON q.QualityRatingId = r.QualityRatingId
                         JOIN dbo.HJGL_CH_TrustItem ti ON ti.CH_TrustItemID = q.CH_TrustItemID
                         JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
                         WHERE ti.CH_TrustID = @TrustId AND q.ISO_ID = @IsoId AND ISNULL(j.JOT_JointDesc, '') = ISNULL(@JointDesc, '')
                         FOR XML PATH('')), 1, 1, '')
    RETURN @joints
END
GO

-- The requested joints to be rated, by batch and pipeline.
CREATE VIEW dbo.HJGL_View_RTQualityRating AS
SELECT ti.CH_TrustItemID, t.BatchId, b.BatchCode, j.ISO_ID, iso.ISO_IsoNo, t.CH_NDTMethod, ndt.NDT_Code AS NDT,
       t.ProjectId, p.ProjectCode, u.UnitName, j.JOT_JointNo, ti.States, 1 AS IsShow
FROM dbo.HJGL_CH_TrustItem ti
JOIN dbo.HJGL_CH_Trust t ON t.CH_TrustID = ti.CH_TrustID
JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.HJGL_BO_Batch b ON b.BatchId = t.BatchId
LEFT JOIN dbo.HJGL_BS_NDTType ndt ON ndt.NDT_ID = t.CH_NDTMethod
LEFT JOIN dbo.Base_Project p ON p.ProjectId = t.ProjectId
LEFT JOIN dbo.Base_Unit u ON u.UnitId = j.UnitId
GO

-- Columns the request pages list for each requested joint.
ALTER TABLE dbo.HJGL_CH_TrustItem ADD CHT_CheckItemId NVARCHAR(50) NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD CH_CheckMethod NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD CH_UnitNo NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD CH_CheckResult NVARCHAR(200) NULL;
ALTER TABLE dbo.HJGL_CH_TrustItem ADD CH_RepairLocation NVARCHAR(200) NULL;
GO

-- The joint numbers of a request's joints of one pipeline, description, steels and welding method.
CREATE FUNCTION dbo.HJGL_Fun_GetTrustRecordJoint(@TrustId NVARCHAR(50), @IsoId NVARCHAR(50), @JointDesc NVARCHAR(500),
    @SteId NVARCHAR(50), @SteId2 NVARCHAR(50), @WmeId NVARCHAR(50))
RETURNS NVARCHAR(MAX)
AS
BEGIN
    DECLARE @joints NVARCHAR(MAX)
    SET @joints = STUFF((SELECT ',' + j.JOT_JointNo
                         FROM dbo.HJGL_CH_TrustItem ti
                         JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
                         WHERE ti.CH_TrustID = @TrustId AND j.ISO_ID = @IsoId AND ISNULL(j.JOT_JointDesc, '') = ISNULL(@JointDesc, '')
                           AND ISNULL(j.STE_ID, '') = ISNULL(@SteId, '') AND ISNULL(j.STE_ID2, '') = ISNULL(@SteId2, '')
                           AND ISNULL(j.WME_ID, '') = ISNULL(@WmeId, '')
                         FOR XML PATH('')), 1, 1, '')
    RETURN @joints
END
GO
