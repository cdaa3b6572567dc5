-- HJGL materials and matching, weld material records, welder scores, data import, weld inspection reports.

-- Pipe components (管道组成件) of a project.
CREATE TABLE dbo.HJGL_Match_Material (
    MaterialId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    Code NVARCHAR(500) NULL,
    Name NVARCHAR(500) NULL,
    Standard NVARCHAR(500) NULL,
    SteelName NVARCHAR(500) NULL,
    UNIT NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_Match_Material PRIMARY KEY (MaterialId)
)
GO
-- The components a pipeline needs and has used.
CREATE TABLE dbo.HJGL_Match_PipeMaterial (
    PipeMaterialId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    ISO_ID NVARCHAR(50) NULL,
    MaterialId NVARCHAR(50) NULL,
    NeedCount DECIMAL(18,2) NULL,
    UsedCount DECIMAL(18,2) NULL,
    CONSTRAINT PK_HJGL_Match_PipeMaterial PRIMARY KEY (PipeMaterialId)
)
GO
-- Material receipts (进料单).
CREATE TABLE dbo.HJGL_Match_InStorage (
    InStorageId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    InStorageCode NVARCHAR(500) NULL,
    UnitId NVARCHAR(50) NULL,
    InTime DATETIME NULL,
    CompileMan NVARCHAR(50) NULL,
    State NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_Match_InStorage PRIMARY KEY (InStorageId)
)
GO
-- The rows of a material receipt.
CREATE TABLE dbo.HJGL_Match_InStorageItem (
    InStorageItemId NVARCHAR(50) NOT NULL,
    InStorageId NVARCHAR(50) NULL,
    MaterialId NVARCHAR(50) NULL,
    InCount DECIMAL(18,2) NULL,
    CONSTRAINT PK_HJGL_Match_InStorageItem PRIMARY KEY (InStorageItemId)
)
GO
-- Stock of each component, raised by receipts.
CREATE TABLE dbo.HJGL_Match_Storage (
    StorageId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    MaterialId NVARCHAR(50) NULL,
    InCount DECIMAL(18,2) NULL,
    CONSTRAINT PK_HJGL_Match_Storage PRIMARY KEY (StorageId)
)
GO
-- Weld material issue registers (焊材发放情况记录).
CREATE TABLE dbo.HJGL_EMaterialRegist (
    EMaterialRegistId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    UnitName NVARCHAR(500) NULL,
    EMaterialRegistCode NVARCHAR(500) NULL,
    EMaterialRegistDate DATETIME NULL,
    DeliveryMan NVARCHAR(500) NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    CONSTRAINT PK_HJGL_EMaterialRegist PRIMARY KEY (EMaterialRegistId)
)
GO
-- The rows of a weld material issue register.
CREATE TABLE dbo.HJGL_EMaterialRegistItem (
    EMaterialRegistItemId NVARCHAR(50) NOT NULL,
    EMaterialRegistId NVARCHAR(50) NULL,
    SpecificationsModel NVARCHAR(500) NULL,
    UnitName NVARCHAR(500) NULL,
    MaterialCount INT NULL,
    ItemCode NVARCHAR(500) NULL,
    Testrecords NVARCHAR(500) NULL,
    Models NVARCHAR(500) NULL,
    WMT_ID NVARCHAR(50) NULL,
    CONSTRAINT PK_HJGL_EMaterialRegistItem PRIMARY KEY (EMaterialRegistItemId)
)
GO
-- Temperature and humidity records of the weld material store.
CREATE TABLE dbo.HJGL_EWeldRHRecord (
    EWeldRHRecordId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    UnitId NVARCHAR(50) NULL,
    EWeldRHRecordCode NVARCHAR(500) NULL,
    EWeldRHRecordDate DATETIME NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    CONSTRAINT PK_HJGL_EWeldRHRecord PRIMARY KEY (EWeldRHRecordId)
)
GO
-- The readings of a temperature and humidity record.
CREATE TABLE dbo.HJGL_EWeldRHRecordItem (
    EWeldRHRecordItemId NVARCHAR(50) NOT NULL,
    EWeldRHRecordId NVARCHAR(50) NULL,
    EWeldRHRecordMonth INT NULL,
    EWeldRHRecordDay INT NULL,
    EWeldRHRecordHours INT NULL,
    RoomTemperature DECIMAL(18,2) NULL,
    Humidity DECIMAL(18,2) NULL,
    RecordMan NVARCHAR(500) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_EWeldRHRecordItem PRIMARY KEY (EWeldRHRecordItemId)
)
GO
-- Electrode issue and recovery records.
CREATE TABLE dbo.HJGL_ElectrodeRecovery (
    ElectrodeRecoveryId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    ElectrodeRecoveryCode NVARCHAR(500) NULL,
    ElectrodeRecoveryDate DATETIME NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    AuditMan NVARCHAR(50) NULL,
    AuditDate DATETIME NULL,
    CONSTRAINT PK_HJGL_ElectrodeRecovery PRIMARY KEY (ElectrodeRecoveryId)
)
GO
-- The rows of an electrode recovery record.
CREATE TABLE dbo.HJGL_ElectrodeRecoveryItem (
    ElectrodeRecoveryItemID NVARCHAR(50) NOT NULL,
    ElectrodeRecoveryId NVARCHAR(50) NULL,
    ProjectId NVARCHAR(50) NULL,
    WMT_ID NVARCHAR(50) NULL,
    ElectrodeRecoveryModel NVARCHAR(500) NULL,
    ElectrodeGrade NVARCHAR(500) NULL,
    BatchNumber NVARCHAR(500) NULL,
    InLibCode NVARCHAR(500) NULL,
    Specifications NVARCHAR(500) NULL,
    WelderCode NVARCHAR(500) NULL,
    UseSite NVARCHAR(500) NULL,
    WeldingMaterial NVARCHAR(500) NULL,
    RecipientsCount DECIMAL(18,2) NULL,
    RecoveryCount DECIMAL(18,2) NULL,
    GrantMan NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_ElectrodeRecoveryItem PRIMARY KEY (ElectrodeRecoveryItemID)
)
GO
-- A welder's past work (焊工业绩).
CREATE TABLE dbo.HJGL_BS_WelderScore (
    WelderScoreId NVARCHAR(50) NOT NULL,
    WED_ID NVARCHAR(50) NULL,
    ProjectName NVARCHAR(500) NULL,
    UnitName NVARCHAR(500) NULL,
    TotalJot INT NULL,
    QualifiedJot INT NULL,
    WeldRange NVARCHAR(500) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BS_WelderScore PRIMARY KEY (WelderScoreId)
)
GO
-- Rows of an imported sheet waiting to be checked and submitted (Type: what is imported).
CREATE TABLE dbo.HJGL_Sys_DataInTemp (
    TempId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    UserId NVARCHAR(50) NULL,
    Time DATETIME NULL,
    RowNo INT NULL,
    Type NVARCHAR(500) NULL,
    ToopValue NVARCHAR(500) NULL,
    Value1 NVARCHAR(500) NULL,
    Value2 NVARCHAR(500) NULL,
    Value3 NVARCHAR(500) NULL,
    Value4 NVARCHAR(500) NULL,
    Value5 NVARCHAR(500) NULL,
    Value6 NVARCHAR(500) NULL,
    Value7 NVARCHAR(500) NULL,
    Value8 NVARCHAR(500) NULL,
    Value9 NVARCHAR(500) NULL,
    Value10 NVARCHAR(500) NULL,
    Value11 NVARCHAR(500) NULL,
    Value12 NVARCHAR(500) NULL,
    Value13 NVARCHAR(500) NULL,
    Value14 NVARCHAR(500) NULL,
    Value15 NVARCHAR(500) NULL,
    Value16 NVARCHAR(500) NULL,
    Value17 NVARCHAR(500) NULL,
    Value18 NVARCHAR(500) NULL,
    Value19 NVARCHAR(500) NULL,
    Value20 NVARCHAR(500) NULL,
    Value21 NVARCHAR(500) NULL,
    Value22 NVARCHAR(500) NULL,
    Value23 NVARCHAR(500) NULL,
    Value24 NVARCHAR(500) NULL,
    Value25 NVARCHAR(500) NULL,
    Value26 NVARCHAR(500) NULL,
    Value27 NVARCHAR(500) NULL,
    Value28 NVARCHAR(500) NULL,
    Value29 NVARCHAR(500) NULL,
    Value30 NVARCHAR(500) NULL,
    Value31 NVARCHAR(500) NULL,
    Value32 NVARCHAR(500) NULL,
    Value33 NVARCHAR(500) NULL,
    Value34 NVARCHAR(500) NULL,
    Value35 NVARCHAR(500) NULL,
    Value36 NVARCHAR(500) NULL,
    Value37 NVARCHAR(500) NULL,
    Value38 NVARCHAR(500) NULL,
    Value39 NVARCHAR(500) NULL,
    Value40 NVARCHAR(500) NULL,
    Value41 NVARCHAR(500) NULL,
    Value42 NVARCHAR(500) NULL,
    Value43 NVARCHAR(500) NULL,
    Value44 NVARCHAR(500) NULL,
    Value45 NVARCHAR(500) NULL,
    Value46 NVARCHAR(500) NULL,
    Value47 NVARCHAR(500) NULL,
    Value48 NVARCHAR(500) NULL,
    Value49 NVARCHAR(500) NULL,
    Value50 NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_Sys_DataInTemp PRIMARY KEY (TempId)
)
GO
-- Heat treatment trusts.
CREATE TABLE dbo.HJGL_CH_HotProessTrust (
    HotProessTrustId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    HotProessTrustCode NVARCHAR(500) NULL,
    ProjectName NVARCHAR(500) NULL,
    ConstructionNo NVARCHAR(500) NULL,
    TrustUnitId NVARCHAR(50) NULL,
    TrstManId NVARCHAR(50) NULL,
    TrustType NVARCHAR(500) NULL,
    IsPrint BIT NULL,
    CONSTRAINT PK_HJGL_CH_HotProessTrust PRIMARY KEY (HotProessTrustId)
)
GO
-- Heat treatment record rows of a trust (steps 4 and 5): the columns the trusts add to the table of db/45_hjgl.sql.
ALTER TABLE dbo.HJGL_HotProessItem ADD HotProessTrustId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD ProessTypes NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD PointCount INT NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD RequiredT NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD ActualT NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD RequestTime NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD ActualTime NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD RecordChartNo NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD HardnessReportNo NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD HotProessDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD SortIndex INT NULL
GO
-- Columns that these pages add to tables of other parts.
ALTER TABLE dbo.HJGL_BS_SchTab ADD BST_DN NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_BO_Batch ADD IsPrintRTTestingResult BIT NULL
GO
-- The components each pipeline needs, with the component's code, name, standard and unit.
CREATE VIEW dbo.HJGL_View_MatchPipeMaterial
AS
SELECT pm.PipeMaterialId, pm.ProjectId, pm.ISO_ID, pm.MaterialId, iso.ISO_IsoNo, pm.NeedCount, pm.UsedCount,
       m.Code, m.Name, m.Standard, m.UNIT
FROM dbo.HJGL_Match_PipeMaterial pm
LEFT JOIN dbo.HJGL_Match_Material m ON m.MaterialId = pm.MaterialId
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = pm.ISO_ID
GO
-- Joints with the codes of their pipeline's unit and installation, as the import finds an existing joint.
CREATE VIEW dbo.HJGL_View_JointInfoAndIsoInfo
AS
SELECT joint.JOT_ID, joint.ProjectId, joint.ISO_ID, iso.ISO_IsoNo, joint.JOT_JointNo, unit.UnitCode,
       ins.InstallationCode, joint.DReportID
FROM dbo.HJGL_PW_JointInfo joint
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = joint.ISO_ID
LEFT JOIN dbo.Base_Unit unit ON unit.UnitId = iso.BSU_ID
LEFT JOIN dbo.Project_Installation ins ON ins.InstallationId = joint.InstallationId
GO
-- Statistics sample table (统计样表): each joint of the chosen project(s), whether it is welded, whether it needs
-- heat treatment, and the method and result of its tests; every filter left null is not applied.
CREATE PROCEDURE dbo.HJGL_sp_StatisticsSampleTable
    @projectId NVARCHAR(50) = NULL,
    @iso_isoNo NVARCHAR(100) = NULL,
    @isHotPress BIT = NULL,
    @Welded NVARCHAR(10) = NULL,
    @ndtType NVARCHAR(50) = NULL,
    @ndtResult NVARCHAR(50) = NULL
AS
BEGIN
    SELECT joint.JOT_ID, project.ProjectCode, project.ProjectName, iso.ISO_IsoNo, joint.JOT_JointNo, joint.JOT_JointDesc,
           joint.JOT_Dia, joint.JOT_Sch,
           (CASE WHEN joint.DReportID IS NULL THEN '未焊' ELSE '已焊' END) AS WeldedState,
           report.JOT_WeldDate,
           (CASE WHEN joint.IS_Proess = '1' THEN '是' ELSE '否' END) AS IsHotPress,
           ndt.NDT_Code,
           (CASE WHEN item.States = '1' THEN '合格' WHEN item.States = '2' THEN '不合格'
                 WHEN item.States IS NOT NULL THEN '待检测' END) AS CheckResult
    FROM dbo.HJGL_PW_JointInfo joint
    LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = joint.ISO_ID
    LEFT JOIN dbo.Base_Project project ON project.ProjectId = joint.ProjectId
    LEFT JOIN dbo.HJGL_BO_WeldReportMain report ON report.DReportID = joint.DReportID
    LEFT JOIN dbo.HJGL_CH_TrustItem item ON item.JOT_ID = joint.JOT_ID
    LEFT JOIN dbo.HJGL_CH_Trust trust ON trust.CH_TrustID = item.CH_TrustID
    LEFT JOIN dbo.HJGL_BS_NDTType ndt ON ndt.NDT_ID = trust.CH_NDTMethod
    WHERE (@projectId IS NULL OR joint.ProjectId = @projectId)
      AND (@iso_isoNo IS NULL OR iso.ISO_IsoNo LIKE '%' + @iso_isoNo + '%')
      AND (@isHotPress IS NULL OR joint.IS_Proess = '1')
      AND (@Welded IS NULL OR (@Welded = '1' AND joint.DReportID IS NOT NULL) OR (@Welded = '0' AND joint.DReportID IS NULL))
      AND (@ndtType IS NULL OR ndt.NDT_Code = @ndtType)
      AND (@ndtResult IS NULL OR (@ndtResult = '合格' AND item.States = '1') OR (@ndtResult = '不合格' AND item.States = '2')
           OR (@ndtResult = '待检测' AND item.States IS NOT NULL AND item.States NOT IN ('1', '2')))
    ORDER BY iso.ISO_IsoNo, joint.JOT_JointNo
END
GO
-- Weld inspection check record (焊接检查检验记录) of one day: the joints of a project checked by eye that day, of one
-- detection rate and joint type group (and of the chosen pipelines, ISO_IDs separated by commas).
CREATE PROCEDURE dbo.HJGL_sp_WeldInspectionCheckRecord
    @ProjectId NVARCHAR(50) = NULL,
    @VICheckDate DATETIME = NULL,
    @NDTR_ID NVARCHAR(50) = NULL,
    @JOTY_Group NVARCHAR(50) = NULL,
    @ISO_ID NVARCHAR(MAX) = NULL
AS
BEGIN
    SELECT batchDetail.BatchDetailId, iso.ISO_ID, iso.ISO_IsoNo, joint.JOT_ID, joint.JOT_JointNo, joint.JOT_JointDesc,
           joint.JOT_Dia, joint.JOT_Sch, welder.WED_Code AS WelderCode, batchDetail.VICheckDate,
           (CASE WHEN batchDetail.IsVI = 1 THEN '合格' ELSE '' END) AS CheckResult, batchDetail.Checker
    FROM dbo.HJGL_BO_BatchDetail batchDetail
    LEFT JOIN dbo.HJGL_BO_Batch batch ON batch.BatchId = batchDetail.BatchId
    LEFT JOIN dbo.HJGL_PW_JointInfo joint ON joint.JOT_ID = batchDetail.JOT_ID
    LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = joint.ISO_ID
    LEFT JOIN dbo.HJGL_BS_JointType jointType ON jointType.JOTY_ID = joint.JOTY_ID
    LEFT JOIN dbo.HJGL_BS_Welder welder ON welder.WED_ID = joint.JOT_CellWelder
    WHERE batchDetail.VICheckDate IS NOT NULL
      AND (@ProjectId IS NULL OR batch.ProjectId = @ProjectId)
      AND (@VICheckDate IS NULL OR CONVERT(DATE, batchDetail.VICheckDate) = CONVERT(DATE, @VICheckDate))
      AND (@NDTR_ID IS NULL OR batch.NDTR_ID = @NDTR_ID)
      AND (@JOTY_Group IS NULL OR jointType.JOTY_Group = @JOTY_Group)
      AND (@ISO_ID IS NULL OR CHARINDEX(joint.ISO_ID, @ISO_ID) > 0)
    ORDER BY iso.ISO_IsoNo, joint.JOT_JointNo
END
GO
-- RT testing result of a batch (射线检测结果): each joint of the batch with its test trust and result.
-- Column 11 (CheckResult) is the result text; a report filler row would read 以下空白 there.
CREATE PROCEDURE dbo.spRT_CheckResult
    @BatchId NVARCHAR(50) = NULL
AS
BEGIN
    SELECT iso.ISO_IsoNo, joint.JOT_JointNo, welder.WED_Code AS WelderCode, joint.JOT_JointDesc, report.JOT_WeldDate,
           trust.CH_TrustCode, ndt.NDT_Code, batchDetail.PointType, item.CH_Remark, item.FeedbackDate,
           (CASE WHEN item.States = '1' THEN '合格' WHEN item.States = '2' THEN '不合格' ELSE '待检测' END) AS CheckResult,
           batchDetail.BatchDetailId
    FROM dbo.HJGL_BO_BatchDetail batchDetail
    LEFT JOIN dbo.HJGL_PW_JointInfo joint ON joint.JOT_ID = batchDetail.JOT_ID
    LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = joint.ISO_ID
    LEFT JOIN dbo.HJGL_BS_Welder welder ON welder.WED_ID = joint.JOT_CellWelder
    LEFT JOIN dbo.HJGL_BO_WeldReportMain report ON report.DReportID = joint.DReportID
    LEFT JOIN dbo.HJGL_CH_TrustItem item ON item.BatchDetailId = batchDetail.BatchDetailId
    LEFT JOIN dbo.HJGL_CH_Trust trust ON trust.CH_TrustID = item.CH_TrustID
    LEFT JOIN dbo.HJGL_BS_NDTType ndt ON ndt.NDT_ID = trust.CH_NDTMethod
    WHERE batchDetail.BatchId = @BatchId
    ORDER BY iso.ISO_IsoNo, joint.JOT_JointNo
END
GO
-- Repairs of a batch: joints and films of the first, second and third repair (RepairMark R1, R2, R3).
CREATE PROCEDURE dbo.spRT_CheckRepairResult
    @BatchId NVARCHAR(50) = NULL
AS
BEGIN
    SELECT COUNT(DISTINCT CASE WHEN RepairMark = 'R1' THEN JOT_ID END) AS JotNumR1,
           COUNT(DISTINCT CASE WHEN RepairMark = 'R2' THEN JOT_ID END) AS JotNumR2,
           COUNT(DISTINCT CASE WHEN RepairMark = 'R3' THEN JOT_ID END) AS JotNumR3,
           SUM(CASE WHEN RepairMark = 'R1' THEN 1 ELSE 0 END) AS FilmNumR1,
           SUM(CASE WHEN RepairMark = 'R2' THEN 1 ELSE 0 END) AS FilmNumR2,
           SUM(CASE WHEN RepairMark = 'R3' THEN 1 ELSE 0 END) AS FilmNumR3
    FROM dbo.HJGL_CH_RepairItemRecord
    WHERE BatchId = @BatchId
END
GO
-- Who made and changed a pipeline (the pipeline import lists them).
ALTER TABLE dbo.HJGL_PW_IsoInfo ADD ISO_Modifier NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_PW_IsoInfo ADD ISO_ModifyDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_PW_IsoInfo ADD ISO_Creator NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_PW_IsoInfo ADD ISO_CreateDate DATETIME NULL
GO
-- Joints with their pipeline, installation, steels, welders, report, batch and base data names, as the joint import
-- lists them (the columns of db/45_hjgl.sql's view and more; columns no table holds yet are empty).
DROP VIEW dbo.HJGL_View_JointInfo
GO
CREATE VIEW dbo.HJGL_View_JointInfo AS
SELECT j.JOT_ID, j.ProjectId, j.ISO_ID, iso.ISO_IsoNo, j.JOT_JointNo, j.JOT_JointDesc, j.STE_ID, j.JOT_CellWelder, j.JOT_FloorWelder, j.DReportID,
       ins.InstallationName, j.JOT_DailyReportNo, report.JOT_WeldDate, s1.STE_Name AS STE_Name1, s2.STE_Name AS STE_Name2,
       w1.WED_Code AS WED_Code1, w1.WED_Name AS WED_Name1, w2.WED_Code AS WED_Code2, w2.WED_Name AS WED_Name2,
       j.WLO_Code, j.JOT_DoneDin, CAST(NULL AS NVARCHAR(10)) AS IS_Compute, j.JOT_Component1 AS Component1, j.JOT_Component2 AS Component2,
       j.JOT_WeldMat AS WeldMat, j.JOT_JointStatus AS JointStatus, j.JOT_Dia, j.JOT_Size, j.JOT_Sch, CAST(NULL AS NVARCHAR(50)) AS JOT_FactSch,
       j.JOT_WeldSilk AS WeldSilk, jt.JOTY_Name, wm.WME_Name, st.JST_Name, j.IS_Proess, j.JOT_PrepareTemp, j.JOT_CellTemp, j.JOT_LastTemp,
       j.JOT_JointAttribute, batch.BatchCode, detail.PointDate, j.ProessTypes, j.JOT_Remark, rate.NDTR_Name,
       CAST(NULL AS NVARCHAR(10)) AS Is_hj, CAST(NULL AS NVARCHAR(10)) AS If_dk
FROM dbo.HJGL_PW_JointInfo j
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.Project_Installation ins ON ins.InstallationId = j.InstallationId
LEFT JOIN dbo.HJGL_BO_WeldReportMain report ON report.DReportID = j.DReportID
LEFT JOIN dbo.HJGL_BS_Steel s1 ON s1.STE_ID = j.STE_ID
LEFT JOIN dbo.HJGL_BS_Steel s2 ON s2.STE_ID = j.STE_ID2
LEFT JOIN dbo.HJGL_BS_Welder w1 ON w1.WED_ID = j.JOT_CellWelder
LEFT JOIN dbo.HJGL_BS_Welder w2 ON w2.WED_ID = j.JOT_FloorWelder
LEFT JOIN dbo.HJGL_BS_JointType jt ON jt.JOTY_ID = j.JOTY_ID
LEFT JOIN dbo.HJGL_BS_WeldMethod wm ON wm.WME_ID = j.WME_ID
LEFT JOIN dbo.HJGL_BS_SlopeType st ON st.JST_ID = j.JST_ID
LEFT JOIN dbo.HJGL_BS_NDTRate rate ON rate.NDTR_ID = j.NDTR_ID
LEFT JOIN dbo.HJGL_BO_BatchDetail detail ON detail.JOT_ID = j.JOT_ID
LEFT JOIN dbo.HJGL_BO_Batch batch ON batch.BatchId = detail.BatchId
GO
