-- Pressure vessels, test data (src/YLRQ/TestDataManagement, BaseInfo, ReportInputOut): the testing equipment table,
-- the testing report list and the test record print procedures.

-- The list of DetectionTime reads who entered a row and when.
ALTER TABLE dbo.PV_DetectionTime ADD CreateId NVARCHAR(50) NULL, CreateTime DATETIME NULL
GO

CREATE TABLE dbo.HJGL_BS_Equipment (
    EquipmentId NVARCHAR(50) NOT NULL,
    EquipmentCode NVARCHAR(100) NULL,
    EquipmentName NVARCHAR(200) NULL,
    FocalSize NVARCHAR(100) NULL,
    FilmModel NVARCHAR(100) NULL,
    IntensifyingWay NVARCHAR(100) NULL,
    LineEnergy NVARCHAR(100) NULL,
    CONSTRAINT PK_HJGL_BS_Equipment PRIMARY KEY (EquipmentId)
)
GO

-- One testing report per rated trust item (seam, trust, method) of a project, with the report entered for it if any.
-- ReportCode is the entered report's code, else the method code (which picks the RT/UT/MT/PT report window);
-- IsPrint is 1 once the report has been printed. The list's keys are never NULL (its row command reads each one).
CREATE PROCEDURE dbo.PV_spTestingReportPrint
    @ProjectId NVARCHAR(50),
    @NDT NVARCHAR(50) = NULL,
    @IsPrint BIT = NULL,
    @PEntrustId NVARCHAR(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT m.WeldingId, ISNULL(w.JointDesc, '') AS JointDesc, m.NdtId, ISNULL(r.ReportCode, t.Ndt_NdtCode) AS ReportCode,
           ISNULL(CONVERT(NVARCHAR(10), r.PrintTime, 23), '') AS PrintTime, m.EntrustId, ISNULL(w.TextureMaterial1, '') AS STE_ID, ISNULL(w.TextureMaterial2, '') AS STE_ID2, ISNULL(w.WmeId, '') AS WME_ID, e.ProjectId,
           (CASE WHEN r.PrintTime IS NULL THEN 0 ELSE 1 END) AS IsPrint, e.EntrustCode, t.Ndt_NdtCode AS NdtCode, w.WeldingCode,
           s.STE_Code, wm.WME_Code,
           (CASE WHEN EXISTS (SELECT 1 FROM PV_BO_QualityRating q WHERE q.MethodId = m.MethodId AND q.IsPass = '不合格') THEN '不合格' ELSE '合格' END) AS IsPassName
    FROM PV_ManagementMethod AS m
    JOIN PV_EntrustRecord AS e ON e.Id = m.EntrustId
    JOIN PV_WeldInformation AS w ON w.WeldingId = m.WeldingId
    LEFT JOIN PV_TestMethod AS t ON t.Ndt_Id = m.NdtId
    LEFT JOIN HJGL_BS_Steel AS s ON s.STE_ID = w.TextureMaterial1
    LEFT JOIN HJGL_BS_WeldMethod AS wm ON wm.WME_ID = w.WmeId
    LEFT JOIN PV_CH_TestingReportPrint AS r ON r.WeldingId = m.WeldingId AND r.NdtId = m.NdtId AND r.EntrustId = m.EntrustId
    WHERE e.ProjectId = @ProjectId
      AND EXISTS (SELECT 1 FROM PV_BO_QualityRating q WHERE q.MethodId = m.MethodId)
      AND (@NDT IS NULL OR t.Ndt_NdtCode = @NDT)
      AND (@IsPrint IS NULL OR (CASE WHEN r.PrintTime IS NULL THEN 0 ELSE 1 END) = @IsPrint)
      AND (@PEntrustId IS NULL OR m.EntrustId = @PEntrustId)
    ORDER BY e.EntrustCode, w.WeldingCode
END
GO

-- The head of a test record: the trust item (@IsRepair 0: PV_ManagementMethod.MethodId, 1: PV_ReworkManagementMethod.ReworkId)
-- with its project, trust, seam and method.
CREATE PROCEDURE dbo.TestTitleRecordPrint
    @MethodId NVARCHAR(50),
    @IsRepair NVARCHAR(10) = '0'
AS
BEGIN
    SET NOCOUNT ON
    SELECT p.ProjectCode, p.ProjectName, p.TestEngineeringCode, p.TagNum, p.EquipmentName, p.ProjectCode AS GuideBookCode,
           e.EntrustCode AS RecordCode, e.EntrustCode AS BatchCode, e.EntrustData, u.UnitName, us.UserName,
           w.WeldingCode, s.STE_Code, wm.WME_Name, g.JST_Name, t.Ndt_NdtrRate AS NDTR_Rate, t.Ndt_Level, t.Ndt_Level AS AcceptGrade2,
           t.Ndt_TestStandardCode AS TestStandardCode
    FROM (SELECT MethodId AS ItemId, EntrustId, WeldingId, NdtId, EntrustPeople FROM PV_ManagementMethod WHERE @IsRepair <> '1'
          UNION ALL
          SELECT ReworkId AS ItemId, EntrustId, WeldingId, NdtId, EntrustPeople FROM PV_ReworkManagementMethod WHERE @IsRepair = '1') AS m
    JOIN PV_EntrustRecord AS e ON e.Id = m.EntrustId
    LEFT JOIN Base_Project AS p ON p.ProjectId = e.ProjectId
    LEFT JOIN PV_WeldInformation AS w ON w.WeldingId = m.WeldingId
    LEFT JOIN Base_Unit AS u ON u.UnitId = w.UnitId
    LEFT JOIN Sys_User AS us ON us.UserId = m.EntrustPeople
    LEFT JOIN HJGL_BS_Steel AS s ON s.STE_ID = w.TextureMaterial1
    LEFT JOIN HJGL_BS_WeldMethod AS wm ON wm.WME_ID = w.WmeId
    LEFT JOIN HJGL_BS_SlopeType AS g ON g.JST_ID = w.GrooveType
    LEFT JOIN PV_TestMethod AS t ON t.Ndt_Id = m.NdtId
    WHERE m.ItemId = @MethodId
END
GO

-- The rows of a test record: the seam's films under the trust and method with their ratings (the result in Remarks, the
-- rework record's Remark) and the defect measures the rework record shows.
CREATE PROCEDURE dbo.TestRecordPrint
    @EntrustId NVARCHAR(50),
    @NDT_Code NVARCHAR(50),
    @IsRepair NVARCHAR(10) = '0',
    @Desc NVARCHAR(200) = NULL,
    @TextureMaterial1 NVARCHAR(50) = NULL,
    @TextureMaterial2 NVARCHAR(50) = NULL,
    @WME_Name NVARCHAR(100) = NULL,
    @WeldingId NVARCHAR(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT ROW_NUMBER() OVER (ORDER BY w.WeldingCode, q.FilmNum) AS Number, w.WeldingCode, w.JointDesc,
           ISNULL(w.BackingWelderId, '') AS WelderNo, q.FilmNum,
           (CASE WHEN q.IsPass IS NULL THEN '' ELSE q.IsPass + ISNULL(' ' + q.DefectResult, '') END) AS Remarks,
           (CASE WHEN q.IsPass IS NULL THEN '' ELSE q.IsPass + ISNULL(' ' + q.DefectResult, '') END) AS Remark,
           ISNULL(q.RepairTag, '') AS RepairNum, q.DetectLength, q.PeakAmplitude, q.DefectLocation, q.DefectSize, q.DepthDefect, q.DefectRation
    FROM (SELECT MethodId AS ItemId, EntrustId, WeldingId, NdtId FROM PV_ManagementMethod WHERE @IsRepair <> '1'
          UNION ALL
          SELECT ReworkId AS ItemId, EntrustId, WeldingId, NdtId FROM PV_ReworkManagementMethod WHERE @IsRepair = '1') AS m
    JOIN PV_WeldInformation AS w ON w.WeldingId = m.WeldingId
    JOIN PV_TestMethod AS t ON t.Ndt_Id = m.NdtId
    LEFT JOIN PV_BO_QualityRating AS q ON q.MethodId = m.ItemId
    WHERE m.EntrustId = @EntrustId AND t.Ndt_NdtCode = @NDT_Code
      AND (@WeldingId IS NULL OR @WeldingId = '' OR m.WeldingId = @WeldingId)
END
GO
