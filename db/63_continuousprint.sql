-- Continuous printing of welding records (src/ContinuousPrint): the procedures that fill the printed forms.

-- The repair request list of CommissionRepairPrint shows when its record was printed.
ALTER TABLE dbo.HJGL_CH_Repair ADD Record_PrintDate DATETIME NULL
GO

-- The header of a testing request (TestOrderPrint): project, request, the method, rate and standard it asks for,
-- the welding method and groove of its joints, whether its pipeline is heat treated, who requested it.
CREATE PROCEDURE dbo.HJGL_sp_rpt_Trust
    @CH_TrustID NVARCHAR(50)
AS
BEGIN
    SELECT t.CH_TrustID, p.ProjectCode, p.ProjectName, t.CH_TrustCode, ISNULL(ins.InstallationCode, '') AS WorkAreaCode,
           (CASE WHEN (SELECT TOP 1 iso.IsHot FROM dbo.HJGL_CH_TrustItem ti
                       JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
                       JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
                       WHERE ti.CH_TrustID = t.CH_TrustID) = '1' THEN '是' ELSE '否' END) AS IsHot,
           ndt.NDT_Code, wm.WME_Code, st.JST_Name, rate.NDTR_Name, t.CH_NDTCriteria, t.CH_AcceptGrade AS AcceptGrade,
           tm.UserName AS TrustManName, '' AS AuditManName, CONVERT(VARCHAR(10), t.CH_TrustDate, 23) AS CH_TrustDate
    FROM dbo.HJGL_CH_Trust t
    LEFT JOIN dbo.Base_Project p ON p.ProjectId = t.ProjectId
    LEFT JOIN dbo.Project_Installation ins ON ins.InstallationId = t.InstallationId
    LEFT JOIN dbo.HJGL_BS_NDTType ndt ON ndt.NDT_ID = t.CH_NDTMethod
    LEFT JOIN dbo.HJGL_BS_WeldMethod wm ON wm.WME_ID = t.CH_WeldMethod
    LEFT JOIN dbo.HJGL_BS_SlopeType st ON st.JST_ID = t.CH_SlopeType
    LEFT JOIN dbo.HJGL_BS_NDTRate rate ON rate.NDTR_ID = t.CH_NDTRate
    LEFT JOIN dbo.Sys_User tm ON tm.UserId = t.CH_TrustMan
    WHERE t.CH_TrustID = @CH_TrustID
END
GO

-- The joints of a testing request, numbered (TestOrderPrint).
CREATE PROCEDURE dbo.HJGL_sp_rpt_TrustItem
    @CH_TrustID NVARCHAR(50)
AS
BEGIN
    SELECT ROW_NUMBER() OVER (ORDER BY iso.ISO_IsoNo, dbo.Fun_GetParseInt(j.JOT_JointNo), j.JOT_JointNo) AS Number,
           b.BatchCode, iso.ISO_IsoNo, j.JOT_JointNo,
           ISNULL(cw.WED_Code, '') + (CASE WHEN fw.WED_ID IS NOT NULL AND fw.WED_ID <> cw.WED_ID THEN '/' + fw.WED_Code ELSE '' END) AS WED_Code,
           j.JOT_JointDesc, ste.STE_Code, ISNULL(ti.CH_Remark, '') AS CH_Remark
    FROM dbo.HJGL_CH_TrustItem ti
    JOIN dbo.HJGL_CH_Trust t ON t.CH_TrustID = ti.CH_TrustID
    LEFT JOIN dbo.HJGL_BO_Batch b ON b.BatchId = t.BatchId
    LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
    LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
    LEFT JOIN dbo.HJGL_BS_Welder cw ON cw.WED_ID = j.JOT_CellWelder
    LEFT JOIN dbo.HJGL_BS_Welder fw ON fw.WED_ID = j.JOT_FloorWelder
    LEFT JOIN dbo.HJGL_BS_Steel ste ON ste.STE_ID = j.STE_ID
    WHERE ti.CH_TrustID = @CH_TrustID
END
GO

-- The welded joints of a pipeline (those in a daily weld report), for the pipe welding work record (WeldingRecordPrint).
CREATE PROCEDURE dbo.HJGL_spJointWorkRecordNew
    @IsoId NVARCHAR(50),
    @Flag NVARCHAR(10) = NULL
AS
BEGIN
    SELECT iso.ISO_IsoNo, j.JOT_JointNo,
           ISNULL(cw.WED_Code, '') + (CASE WHEN fw.WED_ID IS NOT NULL AND fw.WED_ID <> cw.WED_ID THEN '/' + fw.WED_Code ELSE '' END) AS WED_Code,
           j.JOT_JointDesc, ste.STE_Code, ISNULL(j.JOT_Location, '') AS weldLocal, wm.WME_Name,
           ISNULL(mat.WMT_MatName, '') + (CASE WHEN silk.WMT_MatName IS NOT NULL THEN '/' + silk.WMT_MatName ELSE '' END) AS WMT_MatName,
           j.JOT_PrepareTemp, CONVERT(VARCHAR(10), r.JOT_WeldDate, 23) AS WeldDate
    FROM dbo.HJGL_PW_JointInfo j
    JOIN dbo.HJGL_BO_WeldReportMain r ON r.DReportID = j.DReportID
    LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
    LEFT JOIN dbo.HJGL_BS_Welder cw ON cw.WED_ID = j.JOT_CellWelder
    LEFT JOIN dbo.HJGL_BS_Welder fw ON fw.WED_ID = j.JOT_FloorWelder
    LEFT JOIN dbo.HJGL_BS_Steel ste ON ste.STE_ID = j.STE_ID
    LEFT JOIN dbo.HJGL_BS_WeldMethod wm ON wm.WME_ID = j.WME_ID
    LEFT JOIN dbo.HJGL_BS_WeldMaterial mat ON mat.WMT_ID = j.JOT_WeldMat
    LEFT JOIN dbo.HJGL_BS_WeldMaterial silk ON silk.WMT_ID = j.JOT_WeldSilk
    WHERE j.ISO_ID = @IsoId
    ORDER BY dbo.Fun_GetParseInt(j.JOT_JointNo), j.JOT_JointNo
END
GO

-- The joints of one visual check (project, test rate of their batch, joint type group, check date), for the pipe
-- welded joint inspection record (WeldingJointInspection); a joint checked and passed (IsVI) is ticked as passed.
CREATE PROCEDURE dbo.HJGL_sp_WeldInspectionCheckRecordNew
    @ProjectId NVARCHAR(50),
    @NDTR_ID NVARCHAR(50),
    @JOTY_Group NVARCHAR(50),
    @VICheckDate DATETIME
AS
BEGIN
    SELECT iso.ISO_IsoNo, j.JOT_JointNo,
           ISNULL(cw.WED_Code, '') + (CASE WHEN fw.WED_ID IS NOT NULL AND fw.WED_ID <> cw.WED_ID THEN '/' + fw.WED_Code ELSE '' END) AS WED_Code,
           j.JOT_JointDesc, ste.STE_Code, j.JOT_Location, wm.WME_Name, mat.WMT_MatName, j.JOT_PrepareTemp,
           (CASE WHEN d.IsVI = 1 THEN '√' ELSE '' END) AS PassVI,
           (CASE WHEN d.IsVI = 0 THEN '√' ELSE '' END) AS NoPassVI,
           ISNULL(d.Remark, '') AS Remark
    FROM dbo.HJGL_BO_BatchDetail d
    JOIN dbo.HJGL_BO_Batch b ON b.BatchId = d.BatchId
    JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = d.JOT_ID
    LEFT JOIN dbo.HJGL_BS_JointType jt ON jt.JOTY_ID = j.JOTY_ID
    LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
    LEFT JOIN dbo.HJGL_BS_Welder cw ON cw.WED_ID = j.JOT_CellWelder
    LEFT JOIN dbo.HJGL_BS_Welder fw ON fw.WED_ID = j.JOT_FloorWelder
    LEFT JOIN dbo.HJGL_BS_Steel ste ON ste.STE_ID = j.STE_ID
    LEFT JOIN dbo.HJGL_BS_WeldMethod wm ON wm.WME_ID = j.WME_ID
    LEFT JOIN dbo.HJGL_BS_WeldMaterial mat ON mat.WMT_ID = j.JOT_WeldMat
    WHERE b.ProjectId = @ProjectId AND ISNULL(b.NDTR_ID, '') = ISNULL(@NDTR_ID, '') AND ISNULL(jt.JOTY_Group, '') = ISNULL(@JOTY_Group, '')
      AND CONVERT(VARCHAR(10), d.VICheckDate, 23) = CONVERT(VARCHAR(10), @VICheckDate, 23)
    ORDER BY iso.ISO_IsoNo, dbo.Fun_GetParseInt(j.JOT_JointNo), j.JOT_JointNo
END
GO

-- The header of a testing record (TestRecordtPrint): one request's joints of one pipeline and size.
CREATE PROCEDURE dbo.HJGL_sp_rpt_TrustRecord
    @CH_TrustID NVARCHAR(50),
    @ISO_ID NVARCHAR(50),
    @IsRepair NVARCHAR(10) = '0',
    @Desc NVARCHAR(500) = NULL,
    @Flag NVARCHAR(10) = NULL,
    @STE_Code NVARCHAR(50) = NULL
AS
BEGIN
    SELECT TOP 1 p.ProjectCode AS TestEngineeringCode, p.ProjectCode, p.ProjectName, t.CH_TrustCode AS RecordCode,
           u.UnitName AS ConUnitName, '' AS GuideBookCode, t.CH_AcceptGrade AS AcceptGrade, '' AS AcceptGrade2,
           b.BatchCode, t.CH_NDTCriteria, CONVERT(VARCHAR(10), t.CH_TrustDate, 23) AS CH_TrustDate, iso.ISO_IsoNo,
           st.JST_Name, rate.NDTR_Name, ste.STE_Code, wm.WME_Name, tm.UserName AS TrustManName
    FROM dbo.HJGL_CH_Trust t
    JOIN dbo.HJGL_CH_TrustItem ti ON ti.CH_TrustID = t.CH_TrustID
    JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
    LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
    LEFT JOIN dbo.Base_Project p ON p.ProjectId = t.ProjectId
    LEFT JOIN dbo.Base_Unit u ON u.UnitId = t.CH_TrustUnit
    LEFT JOIN dbo.HJGL_BO_Batch b ON b.BatchId = t.BatchId
    LEFT JOIN dbo.HJGL_BS_SlopeType st ON st.JST_ID = t.CH_SlopeType
    LEFT JOIN dbo.HJGL_BS_NDTRate rate ON rate.NDTR_ID = t.CH_NDTRate
    LEFT JOIN dbo.HJGL_BS_Steel ste ON ste.STE_ID = j.STE_ID
    LEFT JOIN dbo.HJGL_BS_WeldMethod wm ON wm.WME_ID = j.WME_ID
    LEFT JOIN dbo.Sys_User tm ON tm.UserId = t.CH_TrustMan
    WHERE t.CH_TrustID = @CH_TrustID AND j.ISO_ID = @ISO_ID AND ISNULL(j.JOT_JointDesc, '') = ISNULL(@Desc, '')
END
GO

-- The joints of a testing record (one request, pipeline, size, materials and welding method), with the film and
-- place of their radiography (TestRecordtPrint, RT).
CREATE PROCEDURE dbo.HJGL_sp_rpt_TrustItemRecordRT
    @CH_TrustID NVARCHAR(50),
    @ISO_ID NVARCHAR(50),
    @IsRepair NVARCHAR(10) = '0',
    @Desc NVARCHAR(500) = NULL,
    @Flag NVARCHAR(10) = NULL,
    @STE_Code NVARCHAR(50) = NULL,
    @STE_ID NVARCHAR(50) = NULL,
    @STE_ID2 NVARCHAR(50) = NULL,
    @WME_Name NVARCHAR(500) = NULL
AS
BEGIN
    SELECT ROW_NUMBER() OVER (ORDER BY dbo.Fun_GetParseInt(j.JOT_JointNo), j.JOT_JointNo) AS Number, j.JOT_JointNo, j.JOT_JointDesc,
           j.JOT_JointDesc AS Specification,
           ISNULL(cw.WED_Code, '') + (CASE WHEN fw.WED_ID IS NOT NULL AND fw.WED_ID <> cw.WED_ID THEN '/' + fw.WED_Code ELSE '' END) AS WED_Code,
           ISNULL((SELECT TOP 1 q.FilmNum FROM dbo.HJGL_BO_QualityRating q WHERE q.CH_TrustItemID = ti.CH_TrustItemID), '') AS FilmNum,
           ISNULL((SELECT TOP 1 q.RepairTag FROM dbo.HJGL_BO_QualityRating q WHERE q.CH_TrustItemID = ti.CH_TrustItemID), '') AS RepairMark,
           ISNULL(d.CheckAddress, '') AS CheckAddress
    FROM dbo.HJGL_CH_TrustItem ti
    JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ti.JOT_ID
    LEFT JOIN dbo.HJGL_BO_BatchDetail d ON d.BatchDetailId = ti.BatchDetailId
    LEFT JOIN dbo.HJGL_BS_Welder cw ON cw.WED_ID = j.JOT_CellWelder
    LEFT JOIN dbo.HJGL_BS_Welder fw ON fw.WED_ID = j.JOT_FloorWelder
    LEFT JOIN dbo.HJGL_BS_WeldMethod wm ON wm.WME_ID = j.WME_ID
    WHERE ti.CH_TrustID = @CH_TrustID AND j.ISO_ID = @ISO_ID AND ISNULL(j.JOT_JointDesc, '') = ISNULL(@Desc, '')
      AND ISNULL(j.STE_ID, '') = ISNULL(@STE_ID, '') AND ISNULL(j.STE_ID2, '') = ISNULL(@STE_ID2, '')
      AND ISNULL(wm.WME_Name, '') = ISNULL(@WME_Name, '')
END
GO

-- The same joints for a penetrant or magnetic particle record (TestRecordtPrint, PT and MT).
CREATE PROCEDURE dbo.HJGL_sp_rpt_TrustRecordPTItem
    @CH_TrustID NVARCHAR(50),
    @ISO_ID NVARCHAR(50),
    @IsRepair NVARCHAR(10) = '0',
    @Desc NVARCHAR(500) = NULL,
    @Flag NVARCHAR(10) = NULL,
    @STE_Code NVARCHAR(50) = NULL,
    @STE_ID NVARCHAR(50) = NULL,
    @STE_ID2 NVARCHAR(50) = NULL,
    @WME_Name NVARCHAR(500) = NULL
AS
BEGIN
    EXEC dbo.HJGL_sp_rpt_TrustItemRecordRT @CH_TrustID, @ISO_ID, @IsRepair, @Desc, @Flag, @STE_Code, @STE_ID, @STE_ID2, @WME_Name
END
GO

-- The same joints for an ultrasonic record (TestRecordtPrint, UT).
CREATE PROCEDURE dbo.HJGL_sp_rpt_TrustRecordUTItem
    @CH_TrustID NVARCHAR(50),
    @ISO_ID NVARCHAR(50),
    @IsRepair NVARCHAR(10) = '0',
    @Desc NVARCHAR(500) = NULL,
    @Flag NVARCHAR(10) = NULL,
    @STE_Code NVARCHAR(50) = NULL,
    @STE_ID NVARCHAR(50) = NULL,
    @STE_ID2 NVARCHAR(50) = NULL,
    @WME_Name NVARCHAR(500) = NULL
AS
BEGIN
    EXEC dbo.HJGL_sp_rpt_TrustItemRecordRT @CH_TrustID, @ISO_ID, @IsRepair, @Desc, @Flag, @STE_Code, @STE_ID, @STE_ID2, @WME_Name
END
GO

-- The header of a repair request (CommissionRepairPrint): project, request, the pipeline and joint it repairs, the
-- method, rate, standard and grade of its re-test, who made it.
CREATE PROCEDURE dbo.HJGL_sp_rpt_Repair
    @CH_RepairID NVARCHAR(50)
AS
BEGIN
    SELECT r.CH_RepairID, p.ProjectCode, p.ProjectName, r.CH_RepairNo, ISNULL(ins.InstallationCode, '') AS WorkAreaCode,
           u.UnitName, iso.ISO_IsoNo, r.CH_ItemName, (CASE WHEN iso.IsHot = '1' THEN '是' ELSE '否' END) AS IsHot,
           ndt.NDT_Code, wm.WME_Code, st.JST_Code, rate.NDTR_Name, r.CH_NDTCriteria, r.CH_AcceptGrade AS AcceptGrade,
           tm.UserName AS TrustManName, '' AS AuditManName, CONVERT(VARCHAR(10), r.RepairTrustDate, 23) AS RepairTrustDate
    FROM dbo.HJGL_CH_Repair r
    LEFT JOIN dbo.Base_Project p ON p.ProjectId = r.ProjectId
    LEFT JOIN dbo.Project_Installation ins ON ins.InstallationId = r.InstallationId
    LEFT JOIN dbo.Base_Unit u ON u.UnitId = r.CH_TrustUnit
    LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = r.ISO_ID
    LEFT JOIN dbo.HJGL_BS_NDTType ndt ON ndt.NDT_ID = r.NDT_ID
    LEFT JOIN dbo.HJGL_BS_WeldMethod wm ON wm.WME_ID = r.CH_WeldMethod
    LEFT JOIN dbo.HJGL_BS_SlopeType st ON st.JST_ID = r.CH_SlopeType
    LEFT JOIN dbo.HJGL_BO_Batch b ON b.BatchId = r.BatchId
    LEFT JOIN dbo.HJGL_BS_NDTRate rate ON rate.NDTR_ID = b.NDTR_ID
    LEFT JOIN dbo.Sys_User tm ON tm.UserId = r.CH_Tabler
    WHERE r.CH_RepairID = @CH_RepairID
END
GO

-- The joints of a repair request, numbered (CommissionRepairPrint).
CREATE PROCEDURE dbo.HJGL_sp_rpt_RepairItem
    @CH_RepairID NVARCHAR(50)
AS
BEGIN
    SELECT ROW_NUMBER() OVER (ORDER BY iso.ISO_IsoNo, dbo.Fun_GetParseInt(j.JOT_JointNo), j.JOT_JointNo) AS Number,
           b.BatchCode, iso.ISO_IsoNo, j.JOT_JointNo,
           ISNULL(cw.WED_Code, '') + (CASE WHEN fw.WED_ID IS NOT NULL AND fw.WED_ID <> cw.WED_ID THEN '/' + fw.WED_Code ELSE '' END) AS WED_Code,
           j.JOT_JointDesc, ste.STE_Code, ISNULL(ri.Remark, '') AS CH_Remark
    FROM dbo.HJGL_CH_RepairItem ri
    JOIN dbo.HJGL_CH_Repair r ON r.CH_RepairID = ri.CH_RepairID
    LEFT JOIN dbo.HJGL_BO_Batch b ON b.BatchId = r.BatchId
    LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = ri.JOT_ID
    LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
    LEFT JOIN dbo.HJGL_BS_Welder cw ON cw.WED_ID = j.JOT_CellWelder
    LEFT JOIN dbo.HJGL_BS_Welder fw ON fw.WED_ID = j.JOT_FloorWelder
    LEFT JOIN dbo.HJGL_BS_Steel ste ON ste.STE_ID = j.STE_ID
    WHERE ri.CH_RepairID = @CH_RepairID
END
GO

-- The header of a hardness test request (HardnessTestOrderPrint, HardnessCheckOrderPrint); the hardness standard is
-- its material's.
CREATE PROCEDURE dbo.HJGL_spCH_HardTestReport
    @HardTestReportId NVARCHAR(50)
AS
BEGIN
    SELECT h.HardTestReportId, p.ProjectCode, p.ProjectName, h.HotHardCode, u.UnitName AS TrustUnitName,
           CONVERT(VARCHAR(10), h.TestDate, 23) AS TestDate, h.HotProessState, h.TestMethod, h.TestStandard,
           ISNULL(ste.HardQuaStandard, '') AS HardQuaStandard
    FROM dbo.HJGL_CH_HardTestReport h
    LEFT JOIN dbo.Base_Project p ON p.ProjectId = h.ProjectId
    LEFT JOIN dbo.Base_Unit u ON u.UnitId = h.TrustUnitId
    LEFT JOIN dbo.HJGL_BS_Steel ste ON ste.STE_ID = h.STE_ID
    WHERE h.HardTestReportId = @HardTestReportId
END
GO

-- The joints of a hardness test request, each once (its items are a joint's test parts), numbered, with their batch
-- and the remarks of their items.
CREATE PROCEDURE dbo.HJGL_spCH_HardTestReportItemDistinct2
    @HardTestReportId NVARCHAR(50)
AS
BEGIN
    SELECT ROW_NUMBER() OVER (ORDER BY v.ISO_IsoNo, dbo.Fun_GetParseInt(v.JOT_JointNo), v.JOT_JointNo) AS Number, v.*
    FROM (SELECT DISTINCT iso.ISO_IsoNo, j.JOT_JointNo, j.JOT_JointDesc, ste.STE_Code,
                 (SELECT TOP 1 b.BatchCode FROM dbo.HJGL_BO_BatchDetail d JOIN dbo.HJGL_BO_Batch b ON b.BatchId = d.BatchId
                  WHERE d.JOT_ID = j.JOT_ID) AS BatchCode,
                 ISNULL(STUFF((SELECT DISTINCT ',' + x.Remark FROM dbo.HJGL_CH_HardTestReportItem x
                               WHERE x.HardTestReportId = @HardTestReportId AND x.JOT_ID = j.JOT_ID AND ISNULL(x.Remark, '') <> ''
                               FOR XML PATH('')), 1, 1, ''), '') AS RemarkStr
          FROM dbo.HJGL_CH_HardTestReportItem i
          JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = i.JOT_ID
          LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
          LEFT JOIN dbo.HJGL_BS_Steel ste ON ste.STE_ID = j.STE_ID
          WHERE i.HardTestReportId = @HardTestReportId) v
END
GO
