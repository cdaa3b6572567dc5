-- Welding process (pipe): pipelines, joints, weld reports, point batches, trusts, test results (src/WeldingProcess).

CREATE TABLE dbo.Base_Consumables (
    ConsumablesId NVARCHAR(50) NOT NULL,
    ConsumablesCode NVARCHAR(500) NULL,
    ConsumablesType NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_Consumables PRIMARY KEY (ConsumablesId)
)
GO
CREATE TABLE dbo.Base_Material (
    MaterialId NVARCHAR(50) NOT NULL,
    MaterialCode NVARCHAR(500) NULL,
    MaterialType NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_Material PRIMARY KEY (MaterialId)
)
GO
CREATE TABLE dbo.Base_Medium (
    MediumId NVARCHAR(50) NOT NULL,
    MediumCode NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_Medium PRIMARY KEY (MediumId)
)
GO
CREATE TABLE dbo.Base_WeldingLocation (
    WeldingLocationId NVARCHAR(50) NOT NULL,
    WeldingLocationCode NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_WeldingLocation PRIMARY KEY (WeldingLocationId)
)
GO
ALTER TABLE dbo.Batch_BatchTrustItem ADD CancelReason NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_BatchTrustItem ADD CreateDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_BatchTrustItem ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_NDE ADD InstallationId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_NDE ADD NDEDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_NDE ADD NDEMan NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_NDE ADD NDEUnit NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_NDE ADD TrustBatchId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_NDE ADD UnitId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_PointBatch ADD ClearDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_PointBatch ADD DetectionRateId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_PointBatch ADD DetectionTypeId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_PointBatch ADD EndDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_PointBatch ADD InstallationId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_PointBatch ADD IsCheck BIT NULL
GO
ALTER TABLE dbo.Batch_PointBatch ADD StartDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_PointBatch ADD UnitId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_PointBatch ADD WelderId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_PointBatch ADD IsTrust BIT NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD IsBuildTrust BIT NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD IsCheckRepair BIT NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD JointMark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD ToPointBatchItemId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD TrustBatchCode NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD WeldingDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD CreatDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD RepairDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD CutDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD OldPointDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_PointBatchItem ADD OldPointState NVARCHAR(500) NULL
GO
CREATE TABLE dbo.HotProess_TrustItem (
    HotProessTrustItemId NVARCHAR(50) NOT NULL,
    WeldJointId NVARCHAR(50) NULL,
    CONSTRAINT PK_HotProess_TrustItem PRIMARY KEY (HotProessTrustItemId)
)
GO
CREATE TABLE dbo.Pipeline_PipelineDetectionType (
    PipelineDetectionTypeId NVARCHAR(50) NOT NULL,
    DetectionRateId NVARCHAR(50) NULL,
    DetectionTypeId NVARCHAR(50) NULL,
    MaxDia DECIMAL(18,4) NULL,
    MaxThickness DECIMAL(18,4) NULL,
    MinDia DECIMAL(18,4) NULL,
    MinThickness DECIMAL(18,4) NULL,
    PipelineId NVARCHAR(50) NULL,
    QualificationLevel NVARCHAR(500) NULL,
    WeldTypeId NVARCHAR(50) NULL,
    CONSTRAINT PK_Pipeline_PipelineDetectionType PRIMARY KEY (PipelineDetectionTypeId)
)
GO
ALTER TABLE dbo.Pipeline_WeldingDaily ADD InstallationId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldingDaily ADD ProjectId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldingDaily ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldingDaily ADD TableDate DATETIME NULL
GO
ALTER TABLE dbo.Pipeline_WeldingDaily ADD Tabler NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldingDaily ADD WeldingDailyCode NVARCHAR(500) NULL
GO
CREATE TABLE dbo.Sys_DataInTemp (
    TempId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    RowNo INT NULL,
    Time DATETIME NULL,
    ToopValue NVARCHAR(500) NULL,
    UserId NVARCHAR(50) NULL,
    Value1 NVARCHAR(500) NULL,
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
    Value2 NVARCHAR(500) NULL,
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
    Value3 NVARCHAR(500) NULL,
    Value30 NVARCHAR(500) NULL,
    Value31 NVARCHAR(500) NULL,
    Value32 NVARCHAR(500) NULL,
    Value33 NVARCHAR(500) NULL,
    Value34 NVARCHAR(500) NULL,
    Value35 NVARCHAR(500) NULL,
    Value36 NVARCHAR(500) NULL,
    Value4 NVARCHAR(500) NULL,
    Value5 NVARCHAR(500) NULL,
    Value6 NVARCHAR(500) NULL,
    Value7 NVARCHAR(500) NULL,
    Value8 NVARCHAR(500) NULL,
    Value9 NVARCHAR(500) NULL,
    CONSTRAINT PK_Sys_DataInTemp PRIMARY KEY (TempId)
)
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD DesignPressure NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD DesignTemperature NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD DrawingsNum NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD IfPickling BIT NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD InstallationId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD MainMaterialId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD MediumId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD PipeSegment INT NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD Sheet NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD SingleNumber NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD Specification NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD SubSystemNumber NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD SystemNumber NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD TestPressure NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD UnitId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_Pipeline ADD WorkPackageCode NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD WeldingDailyCode NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD Dia DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD HeartNo1 NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD HeartNo2 NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD IsHotProess BIT NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD JointArea NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD JointAttribute NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD Material1Id NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD Material2Id NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD PipeAssembly2Id NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD PipeSegment NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD PipingClassId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD Specification NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD SystemNumber NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD TestPackageNo NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD Thickness DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD WeldMatId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD WeldSilkId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD WeldTypeId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD WeldingLocationId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD DoneDin DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD OldWeldJointCode NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_NDEItem ADD CheckDefects NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_NDEItem ADD CheckResult NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_NDEItem ADD FilmDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_NDEItem ADD JudgeGrade NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_NDEItem ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_NDEItem ADD RepairLocation NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_NDEItem ADD ReportDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_NDEItem ADD RequestDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_BatchTrust ADD NDEUuit NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_BatchTrust ADD InstallationId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_BatchTrust ADD TopointBatch NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_BatchTrust ADD TrustDate DATETIME NULL
GO
ALTER TABLE dbo.Batch_BatchTrust ADD TrustType NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_BatchTrust ADD UnitId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_BatchTrust ADD WorkAreaId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_BatchTrust ADD IsCheck BIT NULL
GO
ALTER TABLE dbo.Welder_WelderQualify ADD LimitDate DATETIME NULL
GO
ALTER TABLE dbo.Welder_WelderQualify ADD WeldType NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Base_WeldType ADD WeldTypeGroup NVARCHAR(500) NULL
GO
CREATE VIEW dbo.View_Pipeline_Pipeline AS
SELECT p.PipelineId, p.ProjectId, p.WorkAreaId, p.PipelineCode, p.PipingClassId, p.DesignPressure, p.DesignTemperature, p.DrawingsNum, p.IfPickling, p.InstallationId, p.MainMaterialId, p.MediumId, p.PipeSegment, p.Remark, p.Sheet, p.SingleNumber, p.Specification, p.SubSystemNumber, p.SystemNumber, p.TestPressure, p.UnitId, p.WorkPackageCode, u.UnitName, w.WorkAreaCode
FROM dbo.Pipeline_Pipeline AS p LEFT JOIN dbo.Base_Unit AS u ON u.UnitId = p.UnitId LEFT JOIN dbo.Project_WorkArea AS w ON w.WorkAreaId = p.WorkAreaId
GO
CREATE VIEW dbo.View_Pipeline_WeldJoint AS
SELECT j.WeldJointId, j.Dia, j.GrooveTypeId, j.HeartNo1, j.HeartNo2, j.IsCancel, j.IsHotProess, j.JointAttribute, j.Material1Id, j.Material2Id, j.PipeAssembly1Id, j.PipeAssembly2Id, j.PipeSegment, j.PipelineId, j.PipingClassId, j.ProjectId, j.Remark, j.Size, j.Specification, j.SystemNumber, j.TestPackageNo, j.Thickness, j.WeldJointCode, j.WeldMatId, j.WeldSilkId, j.WeldTypeId, j.WeldingLocationId, j.WeldingMethodId, p.PipelineCode
FROM dbo.Pipeline_WeldJoint AS j LEFT JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId
GO
CREATE VIEW dbo.View_WeldJointAndPipeline AS
SELECT p.ProjectId, p.PipelineCode, u.UnitCode, j.WeldJointCode, w.WorkAreaCode, p.PipelineId, j.WeldJointId, j.WeldingDailyId
FROM dbo.Pipeline_Pipeline AS p LEFT JOIN dbo.Pipeline_WeldJoint AS j ON j.PipelineId = p.PipelineId LEFT JOIN dbo.Base_Unit AS u ON u.UnitId = p.UnitId LEFT JOIN dbo.Project_WorkArea AS w ON w.WorkAreaId = p.WorkAreaId
GO
CREATE VIEW dbo.View_Pipeline_NoWeldingPipeline AS
SELECT p.PipelineId, p.InstallationId, p.UnitId, p.PipelineCode, p.WorkAreaId
FROM dbo.Pipeline_Pipeline AS p WHERE EXISTS (SELECT 1 FROM dbo.Pipeline_WeldJoint AS j WHERE j.PipelineId = p.PipelineId AND j.WeldingDailyId IS NULL)
GO
CREATE VIEW dbo.View_Batch_PointBatch AS
SELECT b.PointBatchId, r.DetectionRateCode, b.DetectionRateId, t.DetectionTypeCode, b.DetectionTypeId, b.InstallationId, b.PointBatchCode, pr.ProjectCode, b.ProjectId, u.UnitCode, t.DetectionTypeName, b.EndDate, i.InstallationCode, b.IsTrust, b.StartDate, i.InstallationName
FROM dbo.Batch_PointBatch AS b LEFT JOIN dbo.Base_Project AS pr ON pr.ProjectId = b.ProjectId LEFT JOIN dbo.Base_Unit AS u ON u.UnitId = b.UnitId LEFT JOIN dbo.Project_Installation AS i ON i.InstallationId = b.InstallationId LEFT JOIN dbo.Base_DetectionType AS t ON t.DetectionTypeId = b.DetectionTypeId LEFT JOIN dbo.Base_DetectionRate AS r ON r.DetectionRateId = b.DetectionRateId LEFT JOIN dbo.Welder_Welder AS wd ON wd.WelderId = b.WelderId
GO
CREATE VIEW dbo.View_Batch_PointBatchItem AS
SELECT b.PointBatchItemId, b.CutDate, p.PipelineCode, b.PointBatchId, b.PointState, b.RepairDate, j.WeldJointCode
FROM dbo.Batch_PointBatchItem AS b LEFT JOIN dbo.Batch_PointBatch AS pb ON pb.PointBatchId = b.PointBatchId LEFT JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = b.WeldJointId LEFT JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId LEFT JOIN dbo.Welder_Welder AS wd ON wd.WelderId = j.BackingWelderId
GO
CREATE VIEW dbo.View_GenerateTrustItem AS
SELECT b.PointBatchItemId, pb.DetectionTypeId, pb.InstallationId, COALESCE(b.IsCheckRepair, CAST(0 AS BIT)) AS IsCheckRepair, b.PointBatchId, b.PointState, pb.ProjectId, b.TrustBatchCode, pb.UnitId, b.WeldJointId, p.WorkAreaId
FROM dbo.Batch_PointBatchItem AS b INNER JOIN dbo.Batch_PointBatch AS pb ON pb.PointBatchId = b.PointBatchId INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = b.WeldJointId INNER JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId WHERE b.PointState IS NOT NULL AND (b.IsBuildTrust IS NULL OR b.IsBuildTrust = 0)
GO
CREATE VIEW dbo.View_GenerateTrust AS
SELECT DISTINCT pb.ProjectId, pb.DetectionTypeId, pb.InstallationId, COALESCE(b.IsCheckRepair, CAST(0 AS BIT)) AS IsCheckRepair, b.PointState, b.TrustBatchCode, pb.UnitId, p.WorkAreaId
FROM dbo.Batch_PointBatchItem AS b INNER JOIN dbo.Batch_PointBatch AS pb ON pb.PointBatchId = b.PointBatchId INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = b.WeldJointId INNER JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId WHERE b.PointState IS NOT NULL AND (b.IsBuildTrust IS NULL OR b.IsBuildTrust = 0)
GO
CREATE VIEW dbo.View_Batch_BatchTrust AS
SELECT b.TrustBatchId, b.NDEUuit, b.DetectionTypeId, b.InstallationId, b.ProjectId, b.UnitId, t.DetectionTypeCode, b.TestStandard, b.TrustBatchCode, b.TrustDate
FROM dbo.Batch_BatchTrust AS b LEFT JOIN dbo.Base_DetectionType AS t ON t.DetectionTypeId = b.DetectionTypeId
GO
CREATE VIEW dbo.View_Batch_BatchTrustItem AS
SELECT b.TrustBatchItemId, p.PipelineCode, bt.ProjectId, b.TrustBatchId, j.WeldJointCode, bt.TrustBatchCode, bt.TrustType, wd.WelderCode, w.WorkAreaCode
FROM dbo.Batch_BatchTrustItem AS b LEFT JOIN dbo.Batch_BatchTrust AS bt ON bt.TrustBatchId = b.TrustBatchId LEFT JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = b.WeldJointId LEFT JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId LEFT JOIN dbo.Project_WorkArea AS w ON w.WorkAreaId = p.WorkAreaId LEFT JOIN dbo.Welder_Welder AS wd ON wd.WelderId = j.BackingWelderId
GO
CREATE VIEW dbo.View_Batch_NDE AS
SELECT n.NDEID, n.NDECode, n.ProjectId, bt.DetectionTypeId, n.TrustBatchId, n.InstallationId, n.NDEDate, n.NDEUnit, n.UnitId
FROM dbo.Batch_NDE AS n LEFT JOIN dbo.Batch_BatchTrust AS bt ON bt.TrustBatchId = n.TrustBatchId
GO
CREATE VIEW dbo.View_Batch_NDEItem AS
SELECT n.NDEItemID, n.CheckDefects, n.CheckResult, n.DetectionTypeId, n.FilmDate, n.JudgeGrade, n.NDEReportNo, n.PassFilm, p.PipelineCode, n.Remark, n.RepairLocation, n.ReportDate, n.RequestDate, n.SubmitDate, n.TotalFilm, n.TrustBatchItemId, j.WeldJointCode, wd.WelderCode, w.WorkAreaCode, n.NDEID, b.IsCancelTrust
FROM dbo.Batch_NDEItem AS n LEFT JOIN dbo.Batch_BatchTrustItem AS b ON b.TrustBatchItemId = n.TrustBatchItemId LEFT JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = b.WeldJointId LEFT JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId LEFT JOIN dbo.Project_WorkArea AS w ON w.WorkAreaId = p.WorkAreaId LEFT JOIN dbo.Welder_Welder AS wd ON wd.WelderId = j.BackingWelderId
GO
CREATE VIEW dbo.View_NDTBacklogList AS
SELECT bt.ProjectId, bt.DetectionTypeId, bt.InstallationId, p.PipelineCode, bt.TrustBatchCode, b.TrustBatchItemId, bt.UnitId, j.WeldJointCode
FROM dbo.Batch_BatchTrustItem AS b INNER JOIN dbo.Batch_BatchTrust AS bt ON bt.TrustBatchId = b.TrustBatchId LEFT JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = b.WeldJointId LEFT JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId WHERE (b.IsCancelTrust IS NULL OR b.IsCancelTrust = 0) AND NOT EXISTS (SELECT 1 FROM dbo.Batch_NDEItem AS n WHERE n.TrustBatchItemId = b.TrustBatchItemId AND n.CheckResult IS NOT NULL)
GO
