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
SELECT p.PipelineId, p.ProjectId, p.WorkAreaId, p.PipelineCode, p.PipingClassId, p.DesignPressure, p.DesignTemperature, p.DrawingsNum, p.IfPickling, p.InstallationId, p.MainMaterialId, p.MediumId, p.PipeSegment, p.Remark, p.Sheet, p.SingleNumber, p.Specification, p.SubSystemNumber, p.SystemNumber, p.TestPressure, p.UnitId, p.WorkPackageCode, u.UnitName, w.WorkAreaCode, md.MediumCode, pc.PipingClassCode, m.MaterialCode, CASE WHEN p.IfPickling = 1 THEN '是' ELSE '否' END AS IfPicklingStr, (SELECT SUM(ISNULL(j.Size, 0)) FROM dbo.Pipeline_WeldJoint AS j WHERE j.PipelineId = p.PipelineId) AS TotalDin, (SELECT COUNT(*) FROM dbo.Pipeline_WeldJoint AS j WHERE j.PipelineId = p.PipelineId) AS JointCount
FROM dbo.Pipeline_Pipeline AS p LEFT JOIN dbo.Base_Unit AS u ON u.UnitId = p.UnitId LEFT JOIN dbo.Project_WorkArea AS w ON w.WorkAreaId = p.WorkAreaId LEFT JOIN dbo.Base_Medium AS md ON md.MediumId = p.MediumId LEFT JOIN dbo.Base_PipingClass AS pc ON pc.PipingClassId = p.PipingClassId LEFT JOIN dbo.Base_Material AS m ON m.MaterialId = p.MainMaterialId
GO
CREATE VIEW dbo.View_Pipeline_WeldJoint AS
SELECT j.WeldJointId, j.Dia, j.GrooveTypeId, j.HeartNo1, j.HeartNo2, j.IsCancel, j.IsHotProess, j.JointAttribute, j.Material1Id, j.Material2Id, j.PipeAssembly1Id, j.PipeAssembly2Id, j.PipeSegment, j.PipelineId, j.PipingClassId, j.ProjectId AS ProjectId, j.Remark, j.Size, j.Specification, j.SystemNumber, j.TestPackageNo, j.Thickness, j.WeldJointCode, j.WeldMatId, j.WeldSilkId, j.WeldTypeId, j.WeldingLocationId, j.WeldingMethodId, p.PipelineCode, pc.PipingClassCode, c1.ComponentsCode AS ComponentsCode1, c2.ComponentsCode AS ComponentsCode2, CASE WHEN j.WeldingDailyId IS NULL THEN '否' ELSE '是' END AS Is_hjName, CASE WHEN j.IsHotProess = 1 THEN '是' ELSE '否' END AS IsHotProessStr, m1.MaterialCode AS Material1Code, m2.MaterialCode AS Material2Code, wt.WeldTypeCode, g.GrooveTypeCode, wm.WeldingMethodCode, ws.ConsumablesCode AS WeldSilkCode, wmat.ConsumablesCode AS WeldMatCode, j.WeldingDailyCode AS WeldingDailyCode, bw.WelderCode AS BackingWelderCode, cw.WelderCode AS CoverWelderCode, l.WeldingLocationCode, d.WeldingDate, j.DoneDin
FROM dbo.Pipeline_WeldJoint AS j LEFT JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId LEFT JOIN dbo.Base_PipingClass AS pc ON pc.PipingClassId = j.PipingClassId LEFT JOIN dbo.Base_Components AS c1 ON c1.ComponentsId = j.PipeAssembly1Id LEFT JOIN dbo.Base_Components AS c2 ON c2.ComponentsId = j.PipeAssembly2Id LEFT JOIN dbo.Base_Material AS m1 ON m1.MaterialId = j.Material1Id LEFT JOIN dbo.Base_Material AS m2 ON m2.MaterialId = j.Material2Id LEFT JOIN dbo.Base_WeldType AS wt ON wt.WeldTypeId = j.WeldTypeId LEFT JOIN dbo.Base_GrooveType AS g ON g.GrooveTypeId = j.GrooveTypeId LEFT JOIN dbo.Base_WeldingMethod AS wm ON wm.WeldingMethodId = j.WeldingMethodId LEFT JOIN dbo.Base_Consumables AS ws ON ws.ConsumablesId = j.WeldSilkId LEFT JOIN dbo.Base_Consumables AS wmat ON wmat.ConsumablesId = j.WeldMatId LEFT JOIN dbo.Pipeline_WeldingDaily AS d ON d.WeldingDailyId = j.WeldingDailyId LEFT JOIN dbo.Welder_Welder AS bw ON bw.WelderId = j.BackingWelderId LEFT JOIN dbo.Welder_Welder AS cw ON cw.WelderId = j.CoverWelderId LEFT JOIN dbo.Base_WeldingLocation AS l ON l.WeldingLocationId = j.WeldingLocationId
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
SELECT b.PointBatchItemId, b.CutDate, p.PipelineCode, b.PointBatchId, b.PointState, b.RepairDate, j.WeldJointCode, b.WeldJointId, b.PointDate, (SELECT w.WorkAreaCode FROM dbo.Project_WorkArea AS w WHERE w.WorkAreaId = p.WorkAreaId) AS WorkAreaCode, (SELECT m.MaterialCode FROM dbo.Base_Material AS m WHERE m.MaterialId = j.Material1Id) AS MaterialCode, j.JointArea, j.Size, b.WeldingDate AS WeldingDate, (SELECT pc.PipingClassName FROM dbo.Base_PipingClass AS pc WHERE pc.PipingClassId = p.PipingClassId) AS PipingClassName, b.Remark AS Remark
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
SELECT b.TrustBatchItemId, p.PipelineCode, bt.ProjectId AS ProjectId, b.TrustBatchId AS TrustBatchId, j.WeldJointCode, bt.TrustBatchCode, bt.TrustType, wd.WelderCode, w.WorkAreaCode, (SELECT i.InstallationCode FROM dbo.Project_Installation AS i WHERE i.InstallationId = bt.InstallationId) AS InstallationCode, j.JointArea, (SELECT m.MaterialCode FROM dbo.Base_Material AS m WHERE m.MaterialId = j.Material1Id) AS MaterialCode, (SELECT wt.WeldTypeCode FROM dbo.Base_WeldType AS wt WHERE wt.WeldTypeId = j.WeldTypeId) AS WeldTypeCode, (SELECT wm.WeldingMethodCode FROM dbo.Base_WeldingMethod AS wm WHERE wm.WeldingMethodId = j.WeldingMethodId) AS WeldingMethodCode, (SELECT r.DetectionRateCode FROM dbo.Batch_PointBatchItem AS pi INNER JOIN dbo.Batch_PointBatch AS pb ON pb.PointBatchId = pi.PointBatchId INNER JOIN dbo.Base_DetectionRate AS r ON r.DetectionRateId = pb.DetectionRateId WHERE pi.PointBatchItemId = b.PointBatchItemId) AS DetectionRateCode, CAST(NULL AS NVARCHAR(50)) AS AcceptLevel, p.Sheet, j.Size, j.Thickness
FROM dbo.Batch_BatchTrustItem AS b LEFT JOIN dbo.Batch_BatchTrust AS bt ON bt.TrustBatchId = b.TrustBatchId LEFT JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = b.WeldJointId LEFT JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId LEFT JOIN dbo.Project_WorkArea AS w ON w.WorkAreaId = p.WorkAreaId LEFT JOIN dbo.Welder_Welder AS wd ON wd.WelderId = j.BackingWelderId
GO
CREATE VIEW dbo.View_Batch_NDE AS
SELECT n.NDEID, n.NDECode, n.ProjectId, bt.DetectionTypeId, n.TrustBatchId, n.InstallationId, n.NDEDate, n.NDEUnit, n.UnitId
FROM dbo.Batch_NDE AS n LEFT JOIN dbo.Batch_BatchTrust AS bt ON bt.TrustBatchId = n.TrustBatchId
GO
CREATE VIEW dbo.View_Batch_NDEItem AS
SELECT n.NDEItemID, n.CheckDefects, n.CheckResult, n.DetectionTypeId, n.FilmDate, n.JudgeGrade, n.NDEReportNo, n.PassFilm, p.PipelineCode, n.Remark, n.RepairLocation, n.ReportDate, n.RequestDate, n.SubmitDate, n.TotalFilm, n.TrustBatchItemId, j.WeldJointCode, wd.WelderCode, w.WorkAreaCode, n.NDEID, b.IsCancelTrust, CASE n.CheckResult WHEN '1' THEN N'合格' WHEN '2' THEN N'不合格' END AS CheckResultStr
FROM dbo.Batch_NDEItem AS n LEFT JOIN dbo.Batch_BatchTrustItem AS b ON b.TrustBatchItemId = n.TrustBatchItemId LEFT JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = b.WeldJointId LEFT JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId LEFT JOIN dbo.Project_WorkArea AS w ON w.WorkAreaId = p.WorkAreaId LEFT JOIN dbo.Welder_Welder AS wd ON wd.WelderId = j.BackingWelderId
GO
CREATE VIEW dbo.View_NDTBacklogList AS
SELECT bt.ProjectId, bt.DetectionTypeId, bt.InstallationId, p.PipelineCode, bt.TrustBatchCode, b.TrustBatchItemId, bt.UnitId, j.WeldJointCode
FROM dbo.Batch_BatchTrustItem AS b INNER JOIN dbo.Batch_BatchTrust AS bt ON bt.TrustBatchId = b.TrustBatchId LEFT JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = b.WeldJointId LEFT JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId WHERE (b.IsCancelTrust IS NULL OR b.IsCancelTrust = 0) AND NOT EXISTS (SELECT 1 FROM dbo.Batch_NDEItem AS n WHERE n.TrustBatchItemId = b.TrustBatchItemId AND n.CheckResult IS NOT NULL)
GO

-- Joints with their pipeline, work area, weld report, welders and test state (JointComprehensive).
CREATE PROCEDURE dbo.sp_rpt_JointComprehensive
    @projectId NVARCHAR(50) = NULL,
    @workAreaId NVARCHAR(50) = NULL,
    @pipelineCode NVARCHAR(500) = NULL
AS
BEGIN
    SELECT j.WeldJointId, w.WorkAreaCode, p.PipelineCode, j.WeldJointCode, j.Specification, j.Size, j.Dia, j.Thickness,
           j.JointAttribute, j.JointArea, j.IsHotProess, j.IsCancel, d.WeldingDailyCode, d.WeldingDate,
           cw.WelderCode AS CoverWelderCode, bw.WelderCode AS BackingWelderCode, wt.WeldTypeCode, m.MaterialCode AS Material1Code
    FROM dbo.Pipeline_WeldJoint AS j
    INNER JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId
    LEFT JOIN dbo.Project_WorkArea AS w ON w.WorkAreaId = p.WorkAreaId
    LEFT JOIN dbo.Pipeline_WeldingDaily AS d ON d.WeldingDailyId = j.WeldingDailyId
    LEFT JOIN dbo.Welder_Welder AS cw ON cw.WelderId = j.CoverWelderId
    LEFT JOIN dbo.Welder_Welder AS bw ON bw.WelderId = j.BackingWelderId
    LEFT JOIN dbo.Base_WeldType AS wt ON wt.WeldTypeId = j.WeldTypeId
    LEFT JOIN dbo.Base_Material AS m ON m.MaterialId = j.Material1Id
    WHERE j.ProjectId = @projectId
      AND (@workAreaId IS NULL OR p.WorkAreaId = @workAreaId)
      AND (@pipelineCode IS NULL OR p.PipelineCode LIKE '%' + @pipelineCode + '%')
    ORDER BY p.PipelineCode, j.WeldJointCode
END
GO

-- Per pipeline: joints, welded joints, their size, and the trusted and tested joints (IsoCmprehensive).
CREATE PROCEDURE dbo.sp_rpt_IsoCmprehensive
    @projectId NVARCHAR(50) = NULL,
    @unitId NVARCHAR(50) = NULL,
    @workAreaId NVARCHAR(50) = NULL,
    @materialId NVARCHAR(50) = NULL,
    @pipelineCode NVARCHAR(500) = NULL
AS
BEGIN
    SELECT p.PipelineId, w.WorkAreaCode, p.PipelineCode, m.MaterialCode,
           (SELECT COUNT(*) FROM dbo.Pipeline_WeldJoint AS j WHERE j.PipelineId = p.PipelineId) AS JointNum,
           (SELECT COUNT(*) FROM dbo.Pipeline_WeldJoint AS j WHERE j.PipelineId = p.PipelineId AND j.WeldingDailyId IS NOT NULL) AS WeldedNum,
           (SELECT SUM(ISNULL(j.Size, 0)) FROM dbo.Pipeline_WeldJoint AS j WHERE j.PipelineId = p.PipelineId) AS TotalSize,
           (SELECT SUM(ISNULL(j.Size, 0)) FROM dbo.Pipeline_WeldJoint AS j WHERE j.PipelineId = p.PipelineId AND j.WeldingDailyId IS NOT NULL) AS WeldedSize,
           (SELECT COUNT(*) FROM dbo.Batch_BatchTrustItem AS t INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = t.WeldJointId WHERE j.PipelineId = p.PipelineId) AS TrustNum,
           (SELECT COUNT(*) FROM dbo.Batch_NDEItem AS n INNER JOIN dbo.Batch_BatchTrustItem AS t ON t.TrustBatchItemId = n.TrustBatchItemId
                INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = t.WeldJointId WHERE j.PipelineId = p.PipelineId AND n.CheckResult IS NOT NULL) AS CheckNum
    FROM dbo.Pipeline_Pipeline AS p
    LEFT JOIN dbo.Project_WorkArea AS w ON w.WorkAreaId = p.WorkAreaId
    LEFT JOIN dbo.Base_Material AS m ON m.MaterialId = p.MainMaterialId
    WHERE p.ProjectId = @projectId
      AND (@unitId IS NULL OR p.UnitId = @unitId)
      AND (@workAreaId IS NULL OR p.WorkAreaId = @workAreaId)
      AND (@materialId IS NULL OR p.MainMaterialId = @materialId)
      AND (@pipelineCode IS NULL OR p.PipelineCode LIKE '%' + @pipelineCode + '%')
    ORDER BY p.PipelineCode
END
GO

-- Per pipeline and detection type: joints welded, joints to test at the pipeline's rate, trusted, tested, passed (DetectionAnalyze).
CREATE PROCEDURE dbo.sp_rpt_DetectionAnalyze
    @projectId NVARCHAR(50) = NULL,
    @unitId NVARCHAR(50) = NULL,
    @workAreaId NVARCHAR(50) = NULL,
    @pipelineCode NVARCHAR(500) = NULL
AS
BEGIN
    SELECT pd.PipelineDetectionTypeId, w.WorkAreaCode, p.PipelineCode, t.DetectionTypeCode, r.DetectionRateCode,
           (SELECT COUNT(*) FROM dbo.Pipeline_WeldJoint AS j WHERE j.PipelineId = p.PipelineId AND j.WeldingDailyId IS NOT NULL) AS WeldedNum,
           CEILING((SELECT COUNT(*) FROM dbo.Pipeline_WeldJoint AS j WHERE j.PipelineId = p.PipelineId AND j.WeldingDailyId IS NOT NULL) * ISNULL(r.DetectionRateValue, 0) / 100.0) AS NeedNum,
           (SELECT COUNT(*) FROM dbo.Batch_BatchTrustItem AS ti INNER JOIN dbo.Batch_BatchTrust AS bt ON bt.TrustBatchId = ti.TrustBatchId
                INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = ti.WeldJointId WHERE j.PipelineId = p.PipelineId AND bt.DetectionTypeId = pd.DetectionTypeId) AS TrustNum,
           (SELECT COUNT(*) FROM dbo.Batch_NDEItem AS n INNER JOIN dbo.Batch_BatchTrustItem AS ti ON ti.TrustBatchItemId = n.TrustBatchItemId
                INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = ti.WeldJointId WHERE j.PipelineId = p.PipelineId AND n.DetectionTypeId = pd.DetectionTypeId AND n.CheckResult IS NOT NULL) AS CheckNum,
           (SELECT COUNT(*) FROM dbo.Batch_NDEItem AS n INNER JOIN dbo.Batch_BatchTrustItem AS ti ON ti.TrustBatchItemId = n.TrustBatchItemId
                INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = ti.WeldJointId WHERE j.PipelineId = p.PipelineId AND n.DetectionTypeId = pd.DetectionTypeId AND n.CheckResult = '1') AS PassNum
    FROM dbo.Pipeline_PipelineDetectionType AS pd
    INNER JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = pd.PipelineId
    LEFT JOIN dbo.Project_WorkArea AS w ON w.WorkAreaId = p.WorkAreaId
    LEFT JOIN dbo.Base_DetectionType AS t ON t.DetectionTypeId = pd.DetectionTypeId
    LEFT JOIN dbo.Base_DetectionRate AS r ON r.DetectionRateId = pd.DetectionRateId
    WHERE p.ProjectId = @projectId
      AND (@unitId IS NULL OR p.UnitId = @unitId)
      AND (@workAreaId IS NULL OR p.WorkAreaId = @workAreaId)
      AND (@pipelineCode IS NULL OR p.PipelineCode LIKE '%' + @pipelineCode + '%')
    ORDER BY p.PipelineCode, t.DetectionTypeCode
END
GO

-- Per medium: pipelines, joints, welded joints and size (MediaComprehensive).
CREATE PROCEDURE dbo.sp_rpt_MediaComprehensive
    @projectId NVARCHAR(50) = NULL,
    @unitId NVARCHAR(50) = NULL,
    @workAreaId NVARCHAR(50) = NULL,
    @mediumId NVARCHAR(50) = NULL
AS
BEGIN
    SELECT md.MediumId, md.MediumCode, COUNT(DISTINCT p.PipelineId) AS PipelineNum, COUNT(j.WeldJointId) AS JointNum,
           SUM(CASE WHEN j.WeldingDailyId IS NOT NULL THEN 1 ELSE 0 END) AS WeldedNum,
           SUM(ISNULL(j.Size, 0)) AS TotalSize,
           SUM(CASE WHEN j.WeldingDailyId IS NOT NULL THEN ISNULL(j.Size, 0) ELSE 0 END) AS WeldedSize
    FROM dbo.Pipeline_Pipeline AS p
    INNER JOIN dbo.Base_Medium AS md ON md.MediumId = p.MediumId
    LEFT JOIN dbo.Pipeline_WeldJoint AS j ON j.PipelineId = p.PipelineId
    WHERE p.ProjectId = @projectId
      AND (@unitId IS NULL OR p.UnitId = @unitId)
      AND (@workAreaId IS NULL OR p.WorkAreaId = @workAreaId)
      AND (@mediumId IS NULL OR p.MediumId = @mediumId)
    GROUP BY md.MediumId, md.MediumCode
    ORDER BY md.MediumCode
END
GO

-- Welded joints chosen as points but not yet trusted (NDEWithOut).
CREATE PROCEDURE dbo.sp_rpt_NDEWithOut
    @projectId NVARCHAR(50) = NULL,
    @installationId NVARCHAR(50) = NULL
AS
BEGIN
    SELECT pi.PointBatchItemId, pb.PointBatchCode, p.PipelineCode, j.WeldJointCode, t.DetectionTypeCode, pi.PointDate, d.WeldingDate
    FROM dbo.Batch_PointBatchItem AS pi
    INNER JOIN dbo.Batch_PointBatch AS pb ON pb.PointBatchId = pi.PointBatchId
    INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = pi.WeldJointId
    INNER JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId
    LEFT JOIN dbo.Pipeline_WeldingDaily AS d ON d.WeldingDailyId = j.WeldingDailyId
    LEFT JOIN dbo.Base_DetectionType AS t ON t.DetectionTypeId = pb.DetectionTypeId
    WHERE pb.ProjectId = @projectId AND pi.PointState IS NOT NULL
      AND (pi.IsBuildTrust IS NULL OR pi.IsBuildTrust = 0)
      AND (@installationId IS NULL OR pb.InstallationId = @installationId)
    ORDER BY pb.PointBatchCode, j.WeldJointCode
END
GO

-- Trusted joints still without a result, per unit and detection type, by the day of their trust over the two weeks
-- up to the date (Day01 thirteen days before, Day14 the date), and all of them (TwoWeekNDEWithOut).
CREATE PROCEDURE dbo.TwoWeekNDEWithOut
    @projectId NVARCHAR(50) = NULL,
    @Date NVARCHAR(50) = NULL
AS
BEGIN
    SELECT u.UnitName, t.DetectionTypeCode,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -13, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -12, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day01,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -12, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -11, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day02,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -11, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -10, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day03,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -10, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -9, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day04,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -9, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -8, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day05,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -8, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -7, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day06,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -7, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -6, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day07,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -6, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -5, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day08,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -5, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -4, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day09,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -4, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -3, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day10,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -3, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -2, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day11,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -2, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, -1, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day12,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, -1, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, 0, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day13,
           SUM(CASE WHEN bt.TrustDate >= DATEADD(DAY, 0, CAST(@Date AS DATETIME)) AND bt.TrustDate < DATEADD(DAY, 1, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS Day14,
           COUNT(*) AS Total
    FROM dbo.Batch_BatchTrustItem AS ti
    INNER JOIN dbo.Batch_BatchTrust AS bt ON bt.TrustBatchId = ti.TrustBatchId
    LEFT JOIN dbo.Base_Unit AS u ON u.UnitId = bt.UnitId
    LEFT JOIN dbo.Base_DetectionType AS t ON t.DetectionTypeId = bt.DetectionTypeId
    WHERE bt.ProjectId = @projectId
      AND (ti.IsCancelTrust IS NULL OR ti.IsCancelTrust = 0)
      AND bt.TrustDate < DATEADD(DAY, 1, CAST(@Date AS DATETIME))
      AND NOT EXISTS (SELECT 1 FROM dbo.Batch_NDEItem AS n WHERE n.TrustBatchItemId = ti.TrustBatchItemId AND n.CheckResult IS NOT NULL)
    GROUP BY u.UnitName, t.DetectionTypeCode
    ORDER BY u.UnitName, t.DetectionTypeCode
END
GO

-- RT tested butt welds (weld type BW) with their results (RTButtWeldList).
CREATE PROCEDURE dbo.sp_rpt_RTButtWeldList
    @projectId NVARCHAR(50) = NULL,
    @unitId NVARCHAR(50) = NULL,
    @installationId NVARCHAR(50) = NULL,
    @workAreaId NVARCHAR(50) = NULL,
    @pipelineClassId NVARCHAR(50) = NULL
AS
BEGIN
    SELECT n.NDEItemID, w.WorkAreaCode, p.PipelineCode, j.WeldJointCode, wt.WeldTypeCode, n.NDEReportNo, n.TotalFilm, n.PassFilm, n.CheckResult, n.ReportDate
    FROM dbo.Batch_NDEItem AS n
    INNER JOIN dbo.Batch_BatchTrustItem AS ti ON ti.TrustBatchItemId = n.TrustBatchItemId
    INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = ti.WeldJointId
    INNER JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId
    LEFT JOIN dbo.Project_WorkArea AS w ON w.WorkAreaId = p.WorkAreaId
    LEFT JOIN dbo.Base_WeldType AS wt ON wt.WeldTypeId = j.WeldTypeId
    INNER JOIN dbo.Base_DetectionType AS t ON t.DetectionTypeId = n.DetectionTypeId
    WHERE p.ProjectId = @projectId AND t.DetectionTypeCode = 'RT'
      AND (@unitId IS NULL OR p.UnitId = @unitId)
      AND (@installationId IS NULL OR p.InstallationId = @installationId)
      AND (@workAreaId IS NULL OR p.WorkAreaId = @workAreaId)
      AND (@pipelineClassId IS NULL OR p.PipingClassId = @pipelineClassId)
    ORDER BY p.PipelineCode, j.WeldJointCode
END
GO

-- Per piping class: welded joints, RT tested joints and films, passed films (RTButtWelds).
CREATE PROCEDURE dbo.sp_rpt_RTButtWelds
    @projectId NVARCHAR(50) = NULL,
    @unitId NVARCHAR(50) = NULL,
    @installationId NVARCHAR(50) = NULL,
    @pipingClassId NVARCHAR(50) = NULL
AS
BEGIN
    SELECT p.PipingClassId, pc.PipingClassCode,
           COUNT(DISTINCT j.WeldJointId) AS WeldedNum,
           COUNT(DISTINCT ti.WeldJointId) AS RTNum,
           SUM(ISNULL(n.TotalFilm, 0)) AS TotalFilm,
           SUM(ISNULL(n.PassFilm, 0)) AS PassFilm
    FROM dbo.Pipeline_WeldJoint AS j
    INNER JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId
    LEFT JOIN dbo.Base_PipingClass AS pc ON pc.PipingClassId = p.PipingClassId
    LEFT JOIN dbo.Batch_BatchTrustItem AS ti ON ti.WeldJointId = j.WeldJointId
    LEFT JOIN dbo.Batch_NDEItem AS n ON n.TrustBatchItemId = ti.TrustBatchItemId
    WHERE p.ProjectId = @projectId AND j.WeldingDailyId IS NOT NULL
      AND (@unitId IS NULL OR p.UnitId = @unitId)
      AND (@installationId IS NULL OR p.InstallationId = @installationId)
      AND (@pipingClassId IS NULL OR p.PipingClassId = @pipingClassId)
    GROUP BY p.PipingClassId, pc.PipingClassCode
    ORDER BY pc.PipingClassCode
END
GO

-- RT rejected rate per unit over the dates (RTRejectedRateReport): films tested, films rejected, rejected rate in percent.
-- @UnitIds: unit ids separated by commas.
CREATE PROCEDURE dbo.sp_RTRejectedRate
    @UnitIds NVARCHAR(MAX) = NULL,
    @date1 NVARCHAR(50) = NULL,
    @date2 NVARCHAR(50) = NULL,
    @projectId NVARCHAR(50) = NULL
AS
BEGIN
    SELECT p.UnitId, SUM(ISNULL(n.TotalFilm, 0)) AS TotalFilm,
           SUM(ISNULL(n.TotalFilm, 0) - ISNULL(n.PassFilm, 0)) AS RejectedFilm,
           CASE WHEN SUM(ISNULL(n.TotalFilm, 0)) = 0 THEN 0
                ELSE CAST(ROUND(SUM(ISNULL(n.TotalFilm, 0) - ISNULL(n.PassFilm, 0)) * 100.0 / SUM(ISNULL(n.TotalFilm, 0)), 2) AS DECIMAL(18,2)) END AS RejectedRate
    FROM dbo.Batch_NDEItem AS n
    INNER JOIN dbo.Batch_BatchTrustItem AS ti ON ti.TrustBatchItemId = n.TrustBatchItemId
    INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = ti.WeldJointId
    INNER JOIN dbo.Pipeline_Pipeline AS p ON p.PipelineId = j.PipelineId
    INNER JOIN dbo.Base_DetectionType AS t ON t.DetectionTypeId = n.DetectionTypeId
    WHERE p.ProjectId = @projectId AND t.DetectionTypeCode = 'RT'
      AND CHARINDEX(',' + p.UnitId + ',', ',' + ISNULL(@UnitIds, '') + ',') > 0
      AND n.ReportDate >= CAST(@date1 AS DATETIME) AND n.ReportDate < DATEADD(DAY, 1, CAST(@date2 AS DATETIME))
    GROUP BY p.UnitId
END
GO

-- Results of a detection system type (its SysType, name as 射线检测, or code) by project and fixed/rotating joint: passed joints before the date,
-- on the date and in all; rejected the same; rejected rate (NDEDetectionInformation).
CREATE PROCEDURE dbo.NDEDetectionInformation
    @projectId NVARCHAR(50) = NULL,
    @SysType NVARCHAR(50) = NULL,
    @Date NVARCHAR(50) = NULL
AS
BEGIN
    SELECT pr.ProjectCode, ISNULL(j.JointAttribute, '') AS JointAttribute,
           SUM(CASE WHEN n.CheckResult = '1' AND n.ReportDate < CAST(@Date AS DATETIME) THEN 1 ELSE 0 END) AS PassYesterday,
           SUM(CASE WHEN n.CheckResult = '1' AND n.ReportDate >= CAST(@Date AS DATETIME) AND n.ReportDate < DATEADD(DAY, 1, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS PassToday,
           SUM(CASE WHEN n.CheckResult = '1' THEN 1 ELSE 0 END) AS PassTotal,
           SUM(CASE WHEN n.CheckResult = '2' AND n.ReportDate < CAST(@Date AS DATETIME) THEN 1 ELSE 0 END) AS RejectYesterday,
           SUM(CASE WHEN n.CheckResult = '2' AND n.ReportDate >= CAST(@Date AS DATETIME) AND n.ReportDate < DATEADD(DAY, 1, CAST(@Date AS DATETIME)) THEN 1 ELSE 0 END) AS RejectToday,
           SUM(CASE WHEN n.CheckResult = '2' THEN 1 ELSE 0 END) AS RejectTotal,
           CASE WHEN COUNT(*) = 0 THEN 0 ELSE CAST(ROUND(SUM(CASE WHEN n.CheckResult = '2' THEN 1 ELSE 0 END) * 100.0 / COUNT(*), 2) AS DECIMAL(18,2)) END AS RejectRate
    FROM dbo.Batch_NDEItem AS n
    INNER JOIN dbo.Batch_BatchTrustItem AS ti ON ti.TrustBatchItemId = n.TrustBatchItemId
    INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = ti.WeldJointId
    INNER JOIN dbo.Base_Project AS pr ON pr.ProjectId = j.ProjectId
    INNER JOIN dbo.Base_DetectionType AS t ON t.DetectionTypeId = n.DetectionTypeId
    WHERE j.ProjectId = @projectId AND (t.SysType = @SysType OR t.DetectionTypeName = @SysType OR t.DetectionTypeCode = @SysType) AND n.CheckResult IS NOT NULL
    GROUP BY pr.ProjectCode, ISNULL(j.JointAttribute, '')
END
GO
