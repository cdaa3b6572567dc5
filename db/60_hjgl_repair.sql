-- HJGL repairs, hardness tests and heat treatment: the columns, views and procedures their pages use.

ALTER TABLE dbo.HJGL_CH_HardTestReport ADD ProjectId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD HotHardCode NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD HardTestReportCode NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD ReportName NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD TrustName NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD TrustUnitId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD STE_ID NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD TestDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD TestStandard NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD InstrumentType NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD ContractUnit NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD TestMethod NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD FileType NVARCHAR(10) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD HotProessState NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD TestCount INT NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD TestRate NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD ExecStandard NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD MaterialStandard NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD SurfaceAppearance NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD IsPrintTrust BIT NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD PrintTrustDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD IsPrintReport BIT NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestReport ADD PrintReportDate DATETIME NULL
GO
-- The rows' key is HardTestReportItemId, as the pages name it (the table had no rows yet).
DROP TABLE dbo.HJGL_CH_HardTestReportItem
GO
CREATE TABLE dbo.HJGL_CH_HardTestReportItem (
    HardTestReportItemId NVARCHAR(50) NOT NULL,
    HardTestReportId NVARCHAR(50) NULL,
    JOT_ID NVARCHAR(50) NULL,
    HotProessTrustId NVARCHAR(50) NULL,
    TestPart NVARCHAR(500) NULL,
    SortIndex INT NULL,
    IsShow BIT NULL,
    HardNessValue INT NULL,
    Flag INT NULL,
    Remark NVARCHAR(500) NULL,
    CheckDate DATETIME NULL,
    CONSTRAINT PK_HJGL_CH_HardTestReportItem PRIMARY KEY (HardTestReportItemId)
)
GO
ALTER TABLE dbo.HJGL_CH_HardTestResult ADD HardTestReportId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestResult ADD ResultDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestResult ADD CannotCheck BIT NULL
GO
ALTER TABLE dbo.HJGL_CH_HardTestResult ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HotProessResult ADD IsNeedHardTest BIT NULL
GO
ALTER TABLE dbo.HJGL_CH_HotProessResult ADD ResultDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_CH_HotProessResult ADD HotProessCurveNo NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HotProessResult ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HotProessTrust ADD CreateDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_CH_HotProessTrustItem ADD HardRepairMark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_HotProessTrustItem ADD HardTestResultId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_CH_HotProessTrustItem ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_Repair ADD CH_CheckUnit NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_CH_Repair ADD CH_PrintDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_CH_Repair ADD CH_Printer NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_Repair ADD CH_Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_RepairItem ADD EquipmentId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_CH_RepairItem ADD FeedbackDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_CH_RepairItem ADD FeedbackMan NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_CH_RepairItem ADD ReportNoticeDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_CH_RepairItem ADD ShootDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_CH_RepairItem ADD ShootMan NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD ProjectId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD InstallationId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD UnitId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD CheckUnitId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD HotProessTrustId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD Tabler NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD ProessDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD ProessMethod NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD ProessEquipment NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD Standards NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD NDTMethod NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD NDTRate NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD InspectionNum NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD TestWeldNum NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD CheckNum NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD Sendee NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProess ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD IsPrint BIT NULL
GO
ALTER TABLE dbo.HJGL_HotProessItem ADD PrintDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD FilmNum NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD DefectNature NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD DefectLocation NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD DefectSize DECIMAL(18,2) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD RMaterial BIT NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD IsPass NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD RemakeResult NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD Cack BIT NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD NotFusion BIT NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD NotPenetration BIT NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD StripDefects BIT NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD CircularDefects BIT NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD RootsBiteEdge BIT NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD RootsConcave BIT NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD DeepHoleDefects BIT NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD PseudoDefects BIT NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD ISO_ID NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD Remake BIT NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD RepairTag NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD DefectRation NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD DefectLength NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD DefectResult NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD SignMan NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD SignDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD Remark NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD DetectLength DECIMAL(18,2) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD PeakAmplitude NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD DepthDefect DECIMAL(18,2) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD IndicatingLength DECIMAL(18,2) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD DefectHeight DECIMAL(18,2) NULL
GO
ALTER TABLE dbo.HJGL_BO_QualityRatingRepair ADD DefectsHighSide DECIMAL(18,2) NULL
GO
-- Joint columns the repairs, hardness tests and heat treatments write back.
ALTER TABLE dbo.HJGL_PW_JointInfo ADD HardTrustDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD HardTestResultOK BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD HardTestResultDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD HotProessTrustDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD HotProessResultDate DATETIME NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD MT_IsRepair1 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD MT_IsRepair2 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD MT_IsRepair3 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD PT_IsRepair1 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD PT_IsRepair2 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD PT_IsRepair3 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD UT_IsRepair1 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD UT_IsRepair2 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD UT_IsRepair3 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD PAUT_IsRepair1 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD PAUT_IsRepair2 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD PAUT_IsRepair3 BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD RT1_RepairFilm NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD RT1_RepairNum INT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD RT2_RepairFilm NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD RT2_RepairNum INT NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD RT3_RepairFilm NVARCHAR(500) NULL
GO
ALTER TABLE dbo.HJGL_PW_JointInfo ADD RT3_RepairNum INT NULL
GO
-- Heat treatment rows with their joint, pipeline and trust.
DROP VIEW dbo.View_HotProessItem
GO
CREATE VIEW dbo.View_HotProessItem AS
SELECT i.HotProessItemId, i.HotProessId, i.HotProessTrustId, i.JOT_ID, j.JOT_JointNo, j.DReportID, j.ProjectId, j.ISO_ID, iso.ISO_IsoNo,
       j.JOT_JointDesc, i.ProessTypes, i.PointCount, i.RequiredT, i.ActualT, i.RequestTime, i.ActualTime, i.RecordChartNo,
       i.HardnessReportNo, i.HotProessDate, i.Remark, i.SortIndex, i.IsPrint, i.PrintDate, h.HotProessNo, t.HotProessTrustCode
FROM dbo.HJGL_HotProessItem i
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = i.JOT_ID
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.HJGL_HotProess h ON h.HotProessId = i.HotProessId
LEFT JOIN dbo.HJGL_CH_HotProessTrust t ON t.HotProessTrustId = i.HotProessTrustId
GO

-- Joints of heat treatment trusts with their step, trust and result.
DROP VIEW dbo.HJGL_View_CH_HotProessTrustItem
GO
CREATE VIEW dbo.HJGL_View_CH_HotProessTrustItem AS
SELECT i.HotProessTrustItemId, i.HotProessTrustId, i.JOT_ID, i.TrustItemID, i.ProessTypes, i.TrustDate, i.Remark, i.HardTestResultId,
       i.HardRepairMark, r.IsOK, t.ProjectId, t.HotProessTrustCode, t.TrustType, iso.ISO_ID, iso.ISO_IsoNo,
       j.JOT_JointNo + ISNULL(rec.RepairMark, '') + ISNULL(i.HardRepairMark, '') AS JOT_JointNo, j.JOT_JointDesc, j.JOT_Dia, j.JOT_Sch,
       s.STE_Code, wm.WME_Name, w.WED_Code, rep.JOT_WeldDate, rec.RepairMark
FROM dbo.HJGL_CH_HotProessTrustItem i
LEFT JOIN dbo.HJGL_CH_HotProessTrust t ON t.HotProessTrustId = i.HotProessTrustId
LEFT JOIN dbo.HJGL_CH_HotProessResult r ON r.JOT_ID = i.JOT_ID AND r.HotProessTrustId = i.HotProessTrustId AND r.ProessTypes = i.ProessTypes
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = i.JOT_ID
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.HJGL_BS_Steel s ON s.STE_ID = j.STE_ID
LEFT JOIN dbo.HJGL_BS_WeldMethod wm ON wm.WME_ID = j.WME_ID
LEFT JOIN dbo.HJGL_BS_Welder w ON w.WED_ID = j.JOT_CellWelder
LEFT JOIN dbo.HJGL_CH_RepairItemRecord rec ON rec.RepairItemRecordId = i.TrustItemID
LEFT JOIN dbo.HJGL_BO_WeldReportMain rep ON rep.DReportID = j.DReportID
GO

-- Heat treatment results with their joint and trust.
DROP VIEW dbo.HJGL_View_CH_HotProessResult
GO
CREATE VIEW dbo.HJGL_View_CH_HotProessResult AS
SELECT r.HotProessResultId, r.HotProessTrustId, r.JOT_ID, r.ProessTypes, r.IsOK, r.IsNeedHardTest, r.ResultDate, r.HotProessCurveNo, r.Remark,
       j.ProjectId, t.HotProessTrustCode, iso.ISO_IsoNo, j.JOT_JointNo, j.JOT_JointDesc, s.STE_Code,
       (SELECT TOP 1 ti.TrustDate FROM dbo.HJGL_CH_HotProessTrustItem ti WHERE ti.HotProessTrustId = r.HotProessTrustId AND ti.JOT_ID = r.JOT_ID) AS TrustDate,
       (SELECT TOP 1 hi.RecordChartNo FROM dbo.HJGL_HotProessItem hi WHERE hi.HotProessTrustId = r.HotProessTrustId AND hi.JOT_ID = r.JOT_ID AND hi.ProessTypes = r.ProessTypes) AS RecordChartNo
FROM dbo.HJGL_CH_HotProessResult r
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = r.JOT_ID
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.HJGL_BS_Steel s ON s.STE_ID = j.STE_ID
LEFT JOIN dbo.HJGL_CH_HotProessTrust t ON t.HotProessTrustId = r.HotProessTrustId
GO

-- Hardness requests/reports with their project, trust unit, steel, pipeline and instrument.
CREATE VIEW dbo.HJGL_View_CH_HardTestReport AS
SELECT r.HardTestReportId, r.ProjectId, r.ISO_ID, r.EquipmentId, r.HotHardCode, r.HardTestReportCode, r.ReportName, r.TrustName,
       r.TrustUnitId, r.STE_ID, r.TestDate, r.TestStandard, r.InstrumentType, r.ContractUnit, r.TestMethod, r.FileType, r.HotProessState,
       r.TestCount, r.TestRate, r.ExecStandard, r.MaterialStandard, r.SurfaceAppearance, r.IsPrintTrust, r.PrintTrustDate, r.IsPrintReport,
       r.PrintReportDate, u.UnitName, e.EquipmentName, e.EquipmentCode, iso.ISO_IsoNo, s.STE_Code, p.ProjectCode
FROM dbo.HJGL_CH_HardTestReport r
LEFT JOIN dbo.Base_Unit u ON u.UnitId = r.TrustUnitId
LEFT JOIN dbo.HJGL_BS_Equipment e ON e.EquipmentId = r.EquipmentId
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = r.ISO_ID
LEFT JOIN dbo.HJGL_BS_Steel s ON s.STE_ID = r.STE_ID
LEFT JOIN dbo.Base_Project p ON p.ProjectId = r.ProjectId
GO

-- The shown rows (IsShow = 1) of hardness requests/reports, each with the values of its three measurements:
-- its own and those of its two companion rows (IsShow 0 and IsShow NULL, same joint, part and place).
CREATE VIEW dbo.HJGL_View_CH_HardTestReportItem AS
SELECT i.HardTestReportItemId, i.HardTestReportId, i.JOT_ID, i.HotProessTrustId, i.TestPart, i.SortIndex, i.IsShow, i.Flag, i.Remark,
       i.CheckDate, i.HardNessValue AS HardNessValue1,
       (SELECT TOP 1 b.HardNessValue FROM dbo.HJGL_CH_HardTestReportItem b WHERE b.HardTestReportId = i.HardTestReportId AND b.JOT_ID = i.JOT_ID
           AND b.TestPart = i.TestPart AND b.SortIndex = i.SortIndex AND b.IsShow = 0) AS HardNessValue2,
       (SELECT TOP 1 c.HardNessValue FROM dbo.HJGL_CH_HardTestReportItem c WHERE c.HardTestReportId = i.HardTestReportId AND c.JOT_ID = i.JOT_ID
           AND c.TestPart = i.TestPart AND c.SortIndex = i.SortIndex AND c.IsShow IS NULL) AS HardNessValue3,
       r.ProjectId, r.HotHardCode, r.HardTestReportCode, r.FileType, r.TestDate, j.ISO_ID, iso.ISO_IsoNo, j.JOT_JointNo, j.JOT_JointDesc,
       s.STE_Code, w.WED_Code
FROM dbo.HJGL_CH_HardTestReportItem i
JOIN dbo.HJGL_CH_HardTestReport r ON r.HardTestReportId = i.HardTestReportId
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = i.JOT_ID
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.HJGL_BS_Steel s ON s.STE_ID = j.STE_ID
LEFT JOIN dbo.HJGL_BS_Welder w ON w.WED_ID = j.JOT_CellWelder
WHERE i.IsShow = 1
GO

-- The request rows not yet in a report (no HardTestReportId), one a joint, part and place, with the ids of
-- its three measurement rows, for making a hardness report.
CREATE VIEW dbo.HJGL_View_CH_HardTestReportItemSet AS
SELECT i.HardTestReportItemId AS HardTestReportItemOneId,
       (SELECT TOP 1 b.HardTestReportItemId FROM dbo.HJGL_CH_HardTestReportItem b WHERE b.HardTestReportId IS NULL AND b.JOT_ID = i.JOT_ID
           AND b.HotProessTrustId = i.HotProessTrustId AND b.TestPart = i.TestPart AND b.SortIndex = i.SortIndex AND b.IsShow = 0) AS HardTestReportItemTwoId,
       (SELECT TOP 1 c.HardTestReportItemId FROM dbo.HJGL_CH_HardTestReportItem c WHERE c.HardTestReportId IS NULL AND c.JOT_ID = i.JOT_ID
           AND c.HotProessTrustId = i.HotProessTrustId AND c.TestPart = i.TestPart AND c.SortIndex = i.SortIndex AND c.IsShow IS NULL) AS HardTestReportItemThreeId,
       i.JOT_ID, i.HardTestReportId, i.HotProessTrustId, i.TestPart, i.SortIndex, i.Remark, j.ProjectId, j.ISO_ID, iso.ISO_IsoNo,
       j.JOT_JointNo, j.JOT_JointDesc, s.STE_Code, w.WED_Code
FROM dbo.HJGL_CH_HardTestReportItem i
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = i.JOT_ID
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.HJGL_BS_Steel s ON s.STE_ID = j.STE_ID
LEFT JOIN dbo.HJGL_BS_Welder w ON w.WED_ID = j.JOT_CellWelder
WHERE i.IsShow = 1 AND i.HardTestReportId IS NULL
GO

-- Hardness results: one row a joint of a hardness report, with its result.
DROP VIEW dbo.HJGL_View_CH_HardTestResult
GO
CREATE VIEW dbo.HJGL_View_CH_HardTestResult AS
SELECT DISTINCT res.HardTestResultId, i.JOT_ID, i.HardTestReportId, i.HotProessTrustId, res.IsOK, res.ResultDate, res.CannotCheck, res.Remark,
       r.ProjectId, r.HotHardCode, r.HardTestReportCode, r.FileType, r.TestDate, iso.ISO_IsoNo, j.JOT_JointNo, j.JOT_JointDesc, s.STE_Code
FROM dbo.HJGL_CH_HardTestReportItem i
JOIN dbo.HJGL_CH_HardTestReport r ON r.HardTestReportId = i.HardTestReportId
LEFT JOIN dbo.HJGL_CH_HardTestResult res ON res.HardTestReportId = i.HardTestReportId AND res.JOT_ID = i.JOT_ID
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = i.JOT_ID
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.HJGL_BS_Steel s ON s.STE_ID = j.STE_ID
WHERE i.IsShow = 1
GO

-- The rows of a hardness report for its print.
CREATE PROCEDURE dbo.HJGL_spCH_HardTestReportItem
    @HardTestReportId NVARCHAR(50), @Flag NVARCHAR(10) = NULL
AS
SELECT * FROM dbo.HJGL_View_CH_HardTestReportItem WHERE HardTestReportId = @HardTestReportId ORDER BY JOT_JointNo, SortIndex
GO

-- The heat treatment rows of a pipeline for its print (@IsPrint '1' printed, '0' not, else all).
CREATE PROCEDURE dbo.HJGL_spHotProessItem
    @IsoId NVARCHAR(50), @Flag NVARCHAR(10) = NULL, @IsPrint NVARCHAR(10) = NULL
AS
SELECT * FROM dbo.View_HotProessItem
WHERE ISO_ID = @IsoId AND (@IsPrint IS NULL OR @IsPrint NOT IN ('0', '1') OR (@IsPrint = '1' AND IsPrint = 1) OR (@IsPrint = '0' AND (IsPrint IS NULL OR IsPrint = 0)))
ORDER BY JOT_JointNo
GO
