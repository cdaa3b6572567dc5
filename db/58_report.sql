-- Project reports (src/Report): the report views and the procedures the report pages call.
-- The views give each project (Editor_EProject) with the columns its report reads, from the editors that keep them
-- (FCR log, area concerns, cost reports, permits, TDC documents, PM schedule); columns no editor keeps are NULL.
-- Documents (TDC) of a project: the received date (hard copy, else PDF) per type and discipline column.
CREATE VIEW dbo.View_Report_TDCDisc
AS
SELECT t.EProjectId, t.Type,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%ALL%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS ALLS,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%Architect%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS Architectral,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%Civil%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS Civil,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%Tele%' OR t.Disc LIKE '%Commun%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS Communication,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%Electric%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS Electrical,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%Equi%' OR t.Disc LIKE '%Mech%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS Equipment,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%HSE%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS HSE,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%HVAC%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS HVAC,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%Instrument%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS Instrument,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%Master%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS MasterpLanning,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%Piping%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS Piping,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%Plumb%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS Plumbling,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN t.Disc LIKE '%Process%' THEN COALESCE(t.ReceiveHC, t.ReceivePDF) END), 23) AS Process,
       SUM(TRY_CAST(t.A1Pages AS DECIMAL(18,2))) AS A1Pages, MAX(t.ReceiveHC) AS ReceiveHC, MAX(t.ReceivePDF) AS ReceivePDF,
       MAX(t.ReceiveNative) AS ReceiveNative, MAX(t.PublishPDF) AS PublishPDF, MAX(t.PublishNative) AS PublishNative
FROM dbo.Editor_TDC AS t
GROUP BY t.EProjectId, t.Type
GO
-- Schedule of a project's disciplines (PM editor / resource plan): civil and the mechanical, electrical and instrument ones.
CREATE VIEW dbo.View_Report_PMDates
AS
SELECT p.EProjectId,
       MIN(CASE WHEN p.DisciplinesWBSName LIKE '%Civil%' THEN p.SchStart END) AS CivilSchStart,
       MAX(CASE WHEN p.DisciplinesWBSName LIKE '%Civil%' THEN p.SchEnd END) AS CivilSchEnd,
       MIN(CASE WHEN p.DisciplinesWBSName LIKE '%Civil%' THEN p.RevisedStart END) AS CivilRevisedStart,
       MAX(CASE WHEN p.DisciplinesWBSName LIKE '%Civil%' THEN p.RevisedEnd END) AS CivilRevisedEnd,
       MIN(CASE WHEN p.DisciplinesWBSName NOT LIKE '%Civil%' THEN p.SchStart END) AS MechSchStart,
       MAX(CASE WHEN p.DisciplinesWBSName NOT LIKE '%Civil%' THEN p.SchEnd END) AS MechSchEnd,
       MIN(CASE WHEN p.DisciplinesWBSName NOT LIKE '%Civil%' THEN p.RevisedStart END) AS MechRevisedStart,
       MAX(CASE WHEN p.DisciplinesWBSName NOT LIKE '%Civil%' THEN p.RevisedEnd END) AS MechRevisedEnd,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN p.DisciplinesWBSName LIKE '%Civil%' THEN ISNULL(p.RevisedEnd, p.SchEnd) END), 23) AS PlanCivil,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN p.DisciplinesWBSName LIKE '%Electric%' THEN ISNULL(p.RevisedEnd, p.SchEnd) END), 23) AS PlanElectrical,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN p.DisciplinesWBSName LIKE '%Equi%' OR p.DisciplinesWBSName LIKE '%Mech%' THEN ISNULL(p.RevisedEnd, p.SchEnd) END), 23) AS PlanEquipment,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN p.DisciplinesWBSName LIKE '%HVAC%' THEN ISNULL(p.RevisedEnd, p.SchEnd) END), 23) AS PlanHVAC,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN p.DisciplinesWBSName LIKE '%Instrument%' THEN ISNULL(p.RevisedEnd, p.SchEnd) END), 23) AS PlanInstrument,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN p.DisciplinesWBSName LIKE '%Piping%' THEN ISNULL(p.RevisedEnd, p.SchEnd) END), 23) AS PlanPiping,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN p.DisciplinesWBSName LIKE '%Plumb%' THEN ISNULL(p.RevisedEnd, p.SchEnd) END), 23) AS PlanPlumbing,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN p.DisciplinesWBSName LIKE '%Process%' THEN ISNULL(p.RevisedEnd, p.SchEnd) END), 23) AS PlanProcess,
       CONVERT(NVARCHAR(10), MAX(CASE WHEN p.DisciplinesWBSName LIKE '%Tele%' THEN ISNULL(p.RevisedEnd, p.SchEnd) END), 23) AS PlanTelecommunication
FROM dbo.Editor_PM AS p
GROUP BY p.EProjectId
GO
CREATE VIEW dbo.VIEW_Report_Overview
AS
SELECT CONVERT(NVARCHAR(10), ab.ReceiveHC, 23) AS As_built_Received,
       e.CAPEXPlanNo,
       e.CTEInvolved,
       CAST(NULL AS NVARCHAR(500)) AS Cost,
       CONVERT(NVARCHAR(10), e.CM_Date_of_Registration, 23) AS Date_of_Registeration,
       CAST(ISNULL(e.ProjectControl_Actual, 0) + ISNULL(e.ProjectControl_CommittedPRPO, 0) + ISNULL(e.ProjectControl_CommittedSSRs, 0) + ISNULL(e.PM_General_CostToComplete, 0) AS DECIMAL(18,2)) AS EstimatedFinalCost,
       CONVERT(NVARCHAR(10), fc.ReceiveHC, 23) AS FC_Signed,
       CONVERT(NVARCHAR(10), (SELECT MAX(t.ReceiveHC) FROM dbo.Editor_TDC AS t WHERE t.EProjectId = e.EProjectId AND t.Type = 'D01_IFC' AND t.Disc = '00_ALL'), 23) AS IFC_Received,
       CONVERT(NVARCHAR(10), e.CM_MA_MC, 23) AS MCActual,
       CONVERT(NVARCHAR(10), e.CM_CM_RevisedEnd, 23) AS MCRevised,
       CONVERT(NVARCHAR(10), mc.ReceiveHC, 23) AS MC_Signed,
       CONVERT(NVARCHAR(10), md.ReceivePDF, 23) AS MD_Received,
       e.PM_General_CDI,
       e.PM_General_Category,
       e.PM_General_Priority,
       CONVERT(NVARCHAR(10), e.PM_MA_JobReveive, 23) AS PM_MA_JobReveive,
       CONVERT(NVARCHAR(10), e.PM_MA_ProjectApproval, 23) AS PM_MA_ProjectApproval,
       e.ProjectControl_Account,
       CONVERT(NVARCHAR(10), e.ProjectControl_BC_CloseDate, 23) AS ProjectControl_BC_CloseDate,
       e.ProjectControl_BUCode,
       e.ProjectControl_ConstManager,
       e.ProjectControl_CostEffectvitity,
       e.ProjectControl_EMManager,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobStatus,
       e.ProjectControl_JobTitle,
       e.ProjectControl_JobType,
       e.ProjectControl_LeadByName,
       e.ProjectControl_MOCFormNo,
       CONVERT(NVARCHAR(10), e.ProjectControl_MS_MC, 23) AS ProjectControl_MS_MC,
       e.ProjectControl_NetworkNo,
       e.ProjectControl_OrginalBudget,
       CONVERT(NVARCHAR(10), e.ProjectControl_PC_CancelDate, 23) AS ProjectControl_PC_CancelDate,
       CAST(e.ProjectControl_PVIPrediction AS NVARCHAR(500)) AS ProjectControl_PVIPrediction,
       e.ProjectControl_ProjectManager,
       CONVERT(NVARCHAR(10), e.CM_Punch_CKilledDate, 23) AS Punch_C_Killed,
       CONVERT(NVARCHAR(10), rf.ReceiveHC, 23) AS RFSU,
       CAST(NULL AS NVARCHAR(500)) AS Schedule,
       CAST(NULL AS NVARCHAR(500)) AS Scope,
       e.StudyWo,
       CAST(NULL AS NVARCHAR(500)) AS Engineer
FROM dbo.Editor_EProject AS e
LEFT JOIN dbo.View_Report_TDCDisc AS ab ON ab.EProjectId = e.EProjectId AND ab.Type = 'D02_AS-BUILT'
LEFT JOIN dbo.View_Report_TDCDisc AS md ON md.EProjectId = e.EProjectId AND md.Type = 'D03_MD'
LEFT JOIN dbo.View_Report_TDCDisc AS mc ON mc.EProjectId = e.EProjectId AND mc.Type = 'D11_MC'
LEFT JOIN dbo.View_Report_TDCDisc AS rf ON rf.EProjectId = e.EProjectId AND rf.Type = 'D12_RFSU'
LEFT JOIN dbo.View_Report_TDCDisc AS fc ON fc.EProjectId = e.EProjectId AND fc.Type = 'D30_FC'
GO

CREATE VIEW dbo.View_ConcernReport
AS
SELECT CONVERT(NVARCHAR(10), e.CM_CM_RevisedEnd, 23) AS CM_CM_RevisedEnd,
       c.Remark AS Descriptions,
       CONVERT(NVARCHAR(10), c.EntryDate, 23) AS EntryDate,
       e.PM_General_Category,
       e.PM_General_Priority,
       CONVERT(NVARCHAR(10), e.PM_MA_ProjectApproval, 23) AS PM_MA_ProjectApproval,
       e.ProjectControl_ConstManager,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobStatus,
       e.ProjectControl_JobTitle,
       e.ProjectControl_JobType,
       CONVERT(NVARCHAR(10), e.ProjectControl_MS_MC, 23) AS ProjectControl_MS_MC,
       e.ProjectControl_ProjectManager
FROM dbo.Editor_AreaConcern AS c
JOIN dbo.Editor_EProject AS e ON e.EProjectId = c.EProjectId
GO

CREATE VIEW dbo.View_FCR_Report
AS
SELECT CONVERT(NVARCHAR(10), e.ProjectControl_ClosedDate, 23) AS Closed_Date,
       f.FCRIssueDate AS DATE_ISSUE,
       f.TDCRecDate AS DATE_RECEIVE,
       f.ConReturnDate AS DATE_RETURN,
       f.DesignReason AS Design_Reason_Related_With,
       f.DisciplineName,
       f.FCRNo,
       f.CategoryName AS FCR_CATETORY,
       f.CDIName AS FCR_CDI,
       f.CostYorN AS FCR_COST,
       CAST(CAST(f.CostCNY AS DECIMAL(18,2)) AS NVARCHAR(50)) AS FCR_COST_CNY,
       f.InitiatorName AS FCR_INITATOR,
       f.SchYorN AS FCR_SCH,
       CAST(CAST(f.SchDays AS DECIMAL(18,2)) AS NVARCHAR(50)) AS FCR_SCH_DAY,
       CONVERT(NVARCHAR(10), e.CM_MA_MC, 23) AS MC_Date,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobStatus,
       e.ProjectControl_LeadByName,
       f.Remark
FROM dbo.Editor_FCRLog AS f
LEFT JOIN dbo.Editor_EProject AS e ON e.EProjectId = f.EProjectId
GO

CREATE VIEW dbo.View_Job_List
AS
SELECT CAST(NULL AS DECIMAL(18,2)) AS Act_Plan_IFC,
       CAST(NULL AS DECIMAL(18,2)) AS Act_Plan_MC,
       CONVERT(NVARCHAR(10), e.ProjectControl_PC_CancelDate, 23) AS Cancel_Date,
       CONVERT(NVARCHAR(10), ifc.ReceiveHC, 23) AS Date_Act_IFC,
       CONVERT(NVARCHAR(10), e.CM_MA_MC, 23) AS Date_Act_MC,
       CAST(NULL AS NVARCHAR(500)) AS Date_Act_Teco_Execution,
       CONVERT(NVARCHAR(10), e.PM_MA_ProjectApproval, 23) AS Date_Approval,
       CONVERT(NVARCHAR(10), ab.ReceiveHC, 23) AS Date_As_Built,
       CONVERT(NVARCHAR(10), e.Job_Budget, 23) AS Date_Budget,
       CONVERT(NVARCHAR(10), e.Job_EHSReview_Files, 23) AS Date_EHS_Review_Files,
       CONVERT(NVARCHAR(10), e.Job_EHSReview_Meeting, 23) AS Date_EHS_Review_Meeting,
       CONVERT(NVARCHAR(10), e.Job_Estimate_Worksheet, 23) AS Date_Estimate_Worksheet,
       CONVERT(NVARCHAR(10), e.CM_FC, 23) AS Date_FC,
       CONVERT(NVARCHAR(10), e.Job_PlanEHSReview_Files, 23) AS Date_Plan_EHS_Review_Files,
       CONVERT(NVARCHAR(10), e.Job_Plan_IFC, 23) AS Date_Plan_IFC,
       CONVERT(NVARCHAR(10), e.ProjectControl_MS_MC, 23) AS Date_Plan_MC,
       CONVERT(NVARCHAR(10), e.ProjectControl_MS_ResourcePlanReceived, 23) AS Date_Resource_Plan,
       CONVERT(NVARCHAR(10), e.Job_TecoAlarm_Study, 23) AS Date_Teco_Alarm_Study,
       CAST(NULL AS DECIMAL(18,2)) AS Duration_Act_Teco_Execution,
       CAST(NULL AS DECIMAL(18,2)) AS Duration_Approval,
       CAST(NULL AS DECIMAL(18,2)) AS Duration_As_Built,
       CAST(NULL AS DECIMAL(18,2)) AS Duration_Budget,
       CAST(NULL AS DECIMAL(18,2)) AS Duration_EHS_Review_Files,
       CAST(NULL AS DECIMAL(18,2)) AS Duration_EHS_Review_Meeting,
       CAST(NULL AS DECIMAL(18,2)) AS Duration_Estimate_Worksheet,
       CAST(NULL AS DECIMAL(18,2)) AS Duration_FC,
       CAST(NULL AS DECIMAL(18,2)) AS Duration_Resource_Plan,
       CAST(NULL AS DECIMAL(18,2)) AS Duration_Teco_Alarm_Study,
       CAST(NULL AS NVARCHAR(500)) AS Equivalent_Qty,
       CONVERT(NVARCHAR(10), e.Job_Hold, 23) AS Hold_Date,
       ifcd.Architectral AS IFC_Act_Architectral,
       ifcd.Civil AS IFC_Act_Civil,
       ifcd.Electrical AS IFC_Act_Electrical,
       ifcd.HVAC AS IFC_Act_HVAC,
       ifcd.Instrument AS IFC_Act_Instrument,
       ifcd.MasterpLanning AS IFC_Act_MasterPlanning,
       ifcd.Equipment AS IFC_Act_Mech_Equi,
       ifcd.Piping AS IFC_Act_Piping,
       ifcd.Plumbling AS IFC_Act_Plumbing,
       ifcd.Process AS IFC_Act_Process,
       ifcd.Communication AS IFC_Act_Telecommunication,
       CAST(NULL AS NVARCHAR(500)) AS IFC_End_Architectral,
       CAST(NULL AS NVARCHAR(500)) AS IFC_End_Civil,
       CAST(NULL AS NVARCHAR(500)) AS IFC_End_Electrical,
       CAST(NULL AS NVARCHAR(500)) AS IFC_End_HVAC,
       CAST(NULL AS NVARCHAR(500)) AS IFC_End_Instrument,
       CAST(NULL AS NVARCHAR(500)) AS IFC_End_MasterPlanning,
       CAST(NULL AS NVARCHAR(500)) AS IFC_End_Mech_Equi,
       CAST(NULL AS NVARCHAR(500)) AS IFC_End_Piping,
       CAST(NULL AS NVARCHAR(500)) AS IFC_End_Plumbing,
       CAST(NULL AS NVARCHAR(500)) AS IFC_End_Process,
       CAST(NULL AS NVARCHAR(500)) AS IFC_End_Telecommunication,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Start_Architectral,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Start_Civil,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Start_Electrical,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Start_HVAC,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Start_Instrument,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Start_MasterPlanning,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Start_Mech_Equi,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Start_Piping,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Start_Plumbing,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Start_Process,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Start_Telecommunication,
       CAST(NULL AS NVARCHAR(500)) AS IsNeedFC,
       e.Job_Delaybypersonel1,
       e.Job_Delaybypersonel2,
       e.Job_Delaybypersonel3,
       e.Job_Delaybyteam1,
       e.Job_Delaybyteam2,
       e.Job_Delaybyteam3,
       e.Job_Remark1,
       e.Job_Remark2,
       e.Job_Remark3,
       CAST(NULL AS DECIMAL(18,2)) AS Light_IFC_Architectral,
       CAST(NULL AS DECIMAL(18,2)) AS Light_IFC_Civil,
       CAST(NULL AS DECIMAL(18,2)) AS Light_IFC_Electrical,
       CAST(NULL AS DECIMAL(18,2)) AS Light_IFC_HVAC,
       CAST(NULL AS DECIMAL(18,2)) AS Light_IFC_Instrument,
       CAST(NULL AS DECIMAL(18,2)) AS Light_IFC_MasterPlanning,
       CAST(NULL AS DECIMAL(18,2)) AS Light_IFC_Mech_Equi,
       CAST(NULL AS DECIMAL(18,2)) AS Light_IFC_Piping,
       CAST(NULL AS DECIMAL(18,2)) AS Light_IFC_Plumbing,
       CAST(NULL AS DECIMAL(18,2)) AS Light_IFC_Process,
       CAST(NULL AS DECIMAL(18,2)) AS Light_IFC_Telecommunication,
       e.PM_General_Priority,
       CONVERT(NVARCHAR(10), e.PM_MA_JobReveive, 23) AS PM_MA_JobReveive,
       e.ProjectControl_BUCode,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobStatus,
       e.ProjectControl_JobTitle,
       e.ProjectControl_JobType,
       e.ProjectControl_LeadByName,
       e.ProjectControl_OrginalBudget,
       e.ProjectControl_ProjectManager
FROM dbo.Editor_EProject AS e
LEFT JOIN dbo.View_Report_TDCDisc AS ifcd ON ifcd.EProjectId = e.EProjectId AND ifcd.Type = 'D01_IFC'
LEFT JOIN (SELECT EProjectId, MAX(ReceiveHC) AS ReceiveHC FROM dbo.Editor_TDC WHERE Type = 'D01_IFC' AND Disc = '00_ALL' GROUP BY EProjectId) AS ifc ON ifc.EProjectId = e.EProjectId
LEFT JOIN dbo.View_Report_TDCDisc AS ab ON ab.EProjectId = e.EProjectId AND ab.Type = 'D02_AS-BUILT'
GO

CREATE VIEW dbo.View_ProjectListReport
AS
SELECT e.EProjectId,
       e.ProjectControl_JobNo,
       CONVERT(NVARCHAR(10), pm.CivilRevisedStart, 23) AS PROJ_DE_CIVIL_ACU_START_DATE,
       CONVERT(NVARCHAR(10), pm.CivilRevisedEnd, 23) AS PROJ_DE_CIVIL_ACU_END_DATE,
       CONVERT(NVARCHAR(10), pm.MechSchStart, 23) AS Detail_Eng_Mech_EI_Sch_Start,
       CONVERT(NVARCHAR(10), pm.MechSchEnd, 23) AS Detail_Eng_Mech_EI_Sch_End,
       CONVERT(NVARCHAR(10), pm.MechSchEnd, 23) AS PROJ_DE_ME_SCH_END_DATE,
       CONVERT(NVARCHAR(10), pm.MechRevisedStart, 23) AS PROJ_DE_ME_ACU_START_DATE,
       CONVERT(NVARCHAR(10), pm.MechRevisedEnd, 23) AS PROJ_DE_ME_ACU_END_DATE,
       CONVERT(NVARCHAR(10), e.ProjectControl_LP_SchStart, 23) AS ProjectControl_LP_SchStart,
       CONVERT(NVARCHAR(10), e.ProjectControl_LP_SchEnd, 23) AS ProjectControl_LP_SchEnd,
       CONVERT(NVARCHAR(10), e.PM_LLEP_RevisedStart, 23) AS PM_LLEP_RevisedStart,
       CONVERT(NVARCHAR(10), e.PM_LLEP_RevisedEnd, 23) AS PM_LLEP_RevisedEnd,
       CONVERT(NVARCHAR(10), e.ProjectControl_CC_SchStart, 23) AS ProjectControl_CC_SchStart,
       CONVERT(NVARCHAR(10), e.ProjectControl_CC_SchEnd, 23) AS ProjectControl_CC_SchEnd,
       CONVERT(NVARCHAR(10), e.CM_CC_RevisedStart, 23) AS CM_CC_RevisedStart,
       CONVERT(NVARCHAR(10), e.CM_CC_RevisedEnd, 23) AS CM_CC_RevisedEnd,
       CONVERT(NVARCHAR(10), e.ProjectControl_CM_SchStart, 23) AS ProjectControl_CM_SchStart,
       CONVERT(NVARCHAR(10), e.ProjectControl_CM_SchEnd, 23) AS ProjectControl_CM_SchEnd,
       CONVERT(NVARCHAR(10), e.CM_CM_RevisedStart, 23) AS CM_CM_RevisedStart,
       CONVERT(NVARCHAR(10), e.CM_CM_RevisedEnd, 23) AS CM_CM_RevisedEnd,
       e.ProjectControl_Revised_MC_Date,
       e.ProjectControl_Remarks,
       e.PM_Critical,
       e.PM_ReasonForCritical,
       e.StudyWo,
       e.CTEInvolved,
       e.CAPEXPlanNo,
       e.OutSourceType,
       CONVERT(NVARCHAR(10), mc.ReceiveHC, 23) AS MC_ReceivedDate,
       CONVERT(NVARCHAR(10), e.CM_KickOffMetting, 23) AS CM_KickOffMetting,
       e.ProjectControl_EMManager,
       ISNULL(CAST(e.PM_SC_ApprovedQty AS DECIMAL(18,2)), 0) AS PM_SC_ApprovedQty,
       ISNULL(e.PM_SC_ApprovedCost, 0) AS PM_SC_ApprovedCost,
       CONVERT(NVARCHAR(10), e.PM_Planning_Approval, 23) AS PM_Planning_Approval,
       CONVERT(NVARCHAR(10), e.PM_Pre_Approval, 23) AS PM_Pre_Approval,
       CONVERT(NVARCHAR(10), e.Job_Hold, 23) AS Job_Hold,
       e.ProjectControl_ProjectType,
       e.PM_Remarks_Engineering,
       e.PM_Remarks_Procurement,
       e.CM_Remarks_Construction,
       e.ProjectControl_ProjectManager,
       e.ProjectControl_BUCode,
       e.ProjectControl_JobType,
       e.ProjectControl_LeadByName,
       e.ProjectControl_JobTitle,
       ISNULL(CAST(e.ProjectControl_OrginalBudget AS DECIMAL(18,2)), 0) AS OrginalBudget,
       CAST(e.ProjectControl_ChangedBudget AS DECIMAL(18,2)) AS ChangedBudget,
       CAST(e.PM_General_CostToComplete AS DECIMAL(18,2)) AS CostToComplete,
       CAST(ISNULL(e.ProjectControl_Actual, 0) + ISNULL(e.ProjectControl_CommittedPRPO, 0) + ISNULL(e.ProjectControl_CommittedSSRs, 0) + ISNULL(e.PM_General_CostToComplete, 0) AS DECIMAL(18,2)) AS FinalCost,
       e.ProjectControl_ConstManager,
       CAST(NULL AS NVARCHAR(500)) AS RECEIVES,
       CONVERT(NVARCHAR(10), e.ProjectControl_MS_Approval, 23) AS ProjectControl_MS_Approval,
       CONVERT(NVARCHAR(10), e.PM_MA_ProjectApproval, 23) AS PM_MA_ProjectApproval,
       CONVERT(NVARCHAR(10), e.ProjectControl_MS_MC, 23) AS ProjectControl_MS_MC,
       CONVERT(NVARCHAR(10), e.CM_MA_MC, 23) AS CM_MA_MC,
       CONVERT(NVARCHAR(10), e.ProjectControl_MS_Close, 23) AS ProjectControl_MS_Close,
       CONVERT(NVARCHAR(10), e.ProjectControl_ClosedDate, 23) AS CloseAct,
       CONVERT(NVARCHAR(10), e.ProjectControl_PC_CancelDate, 23) AS ProjectControl_PC_CancelDate,
       CONVERT(NVARCHAR(10), e.ProjectControl_BC_CloseDate, 23) AS ProjectControl_BC_CloseDate,
       e.PM_General_Priority,
       e.ProjectControl_JobStatus,
       CAST(NULL AS NVARCHAR(500)) AS Schedule,
       CAST(NULL AS NVARCHAR(500)) AS Cost,
       CAST(NULL AS NVARCHAR(500)) AS Scope,
       e.ProjectControl_MOCFormNo,
       e.ProjectControl_Account,
       CAST(e.ProjectControl_PVIPrediction AS NVARCHAR(500)) AS ProjectControl_PVIPrediction,
       e.ProjectControl_CostEffectvitity,
       e.ProjectControl_OperationRep,
       e.ProjectControl_CI_ProcessName,
       e.ProjectControl_CI_EquipmentName,
       e.ProjectControl_CI_InstrumentName,
       e.ProjectControl_CI_ElectricalName,
       e.ProjectControl_CI_CivilName,
       e.PM_General_Category,
       e.PM_General_CDI,
       CONVERT(NVARCHAR(10), (SELECT MAX(t.ReceiveHC) FROM dbo.Editor_TDC AS t WHERE t.EProjectId = e.EProjectId AND t.Type = 'D01_IFC' AND t.Disc = '00_ALL'), 23) AS IFC_Received,
       CONVERT(NVARCHAR(10), pm.CivilSchStart, 23) AS Detail_Eng_Civil_Sch_Start,
       CONVERT(NVARCHAR(10), pm.CivilSchEnd, 23) AS Detail_Eng_Civil_Sch_End
FROM dbo.Editor_EProject AS e
LEFT JOIN dbo.View_Report_PMDates AS pm ON pm.EProjectId = e.EProjectId
LEFT JOIN dbo.View_Report_TDCDisc AS mc ON mc.EProjectId = e.EProjectId AND mc.Type = 'D11_MC'
GO

CREATE VIEW dbo.View_Project_Closure_Report
AS
SELECT e.ProjectControl_JobNo,
       e.ProjectControl_JobStatus,
       e.ProjectControl_JobType,
       e.ProjectControl_LeadByName,
       e.ProjectControl_JobTitle,
       e.ProjectControl_OrginalBudget,
       e.ProjectControl_ProjectManager,
       e.CM_MA_MC AS CompletedDate,
       e.ProjectControl_ClosedDate AS CloseDate,
       ab.ReceiveHC AS AsBuiltReceived,
       mc.ReceiveHC AS MC_Signed,
       rf.ReceiveHC AS RFSU,
       e.CM_Punch_CKilledDate AS CM_Punch_CKilledDate1,
       e.CM_Punch_CKilledDate,
       fc.ReceiveHC AS FC_Signed,
       e.ProjectControl_BC_CloseDate AS Business_Colsed,
       md.ReceivePDF AS MD_Updated,
       e.CM_Date_of_Registration AS Date_of_Registeration
FROM dbo.Editor_EProject AS e
LEFT JOIN dbo.View_Report_TDCDisc AS ab ON ab.EProjectId = e.EProjectId AND ab.Type = 'D02_AS-BUILT'
LEFT JOIN dbo.View_Report_TDCDisc AS md ON md.EProjectId = e.EProjectId AND md.Type = 'D03_MD'
LEFT JOIN dbo.View_Report_TDCDisc AS mc ON mc.EProjectId = e.EProjectId AND mc.Type = 'D11_MC'
LEFT JOIN dbo.View_Report_TDCDisc AS rf ON rf.EProjectId = e.EProjectId AND rf.Type = 'D12_RFSU'
LEFT JOIN dbo.View_Report_TDCDisc AS fc ON fc.EProjectId = e.EProjectId AND fc.Type = 'D30_FC'
GO

CREATE VIEW dbo.View_Report_DocumentationStatusIFC
AS
SELECT d.ALLS, CASE WHEN ISNULL(d.Architectral, '') > ISNULL(d.HVAC, '') THEN d.Architectral ELSE d.HVAC END AS ArchHVAC,
       d.Civil AS CivilStruc, d.Communication, d.Electrical, d.Equipment, d.HSE, d.Instrument, CONVERT(NVARCHAR(10), e.CM_MA_MC, 23) AS MC,
       d.Type AS Phase, d.Piping, pm.PlanCivil, pm.PlanElectrical, pm.PlanEquipment, pm.PlanHVAC, pm.PlanInstrument, pm.PlanPiping,
       pm.PlanPlumbing, pm.PlanProcess, pm.PlanTelecommunication, d.Plumbling, d.Process,
       e.PM_MA_JobReveive, e.ProjectControl_BUCode, e.ProjectControl_JobNo, e.ProjectControl_JobStatus, e.ProjectControl_JobType,
       e.ProjectControl_JobTitle, e.ProjectControl_LeadByName, e.ProjectControl_ProjectManager, CAST(NULL AS NVARCHAR(500)) AS ProjectControl_TDCManager
FROM dbo.Editor_EProject AS e
LEFT JOIN dbo.View_Report_TDCDisc AS d ON d.EProjectId = e.EProjectId AND d.Type = 'D01_IFC'
LEFT JOIN dbo.View_Report_PMDates AS pm ON pm.EProjectId = e.EProjectId
GO

CREATE VIEW dbo.View_Report_DocumentationStatusMC
AS
SELECT d.ALLS, d.Architectral, d.Civil, d.Communication, d.Electrical, d.Equipment, d.HSE, d.HVAC, d.Instrument,
       CONVERT(NVARCHAR(10), e.CM_MA_MC, 23) AS MC, d.MasterpLanning, d.Type AS Phase, d.Piping, d.Plumbling, d.Process,
       e.PM_MA_JobReveive, e.ProjectControl_BUCode, e.ProjectControl_JobNo, e.ProjectControl_JobStatus, e.ProjectControl_JobType,
       e.ProjectControl_JobTitle, e.ProjectControl_LeadByName, e.ProjectControl_ProjectManager, CAST(NULL AS NVARCHAR(500)) AS ProjectControl_TDCManager
FROM dbo.Editor_EProject AS e
LEFT JOIN dbo.View_Report_TDCDisc AS d ON d.EProjectId = e.EProjectId AND d.Type <> 'D01_IFC'
GO

CREATE VIEW dbo.View_Report_DocumentationStatusMC_OUT
AS
SELECT d.Instrument AS A1_Instrument, d.Electrical AS A2_Electrical, d.Communication AS A3_Telec, d.ALLS,
       CONVERT(NVARCHAR(10), e.ProjectControl_MS_Approval, 23) AS ApprSch, CONVERT(NVARCHAR(10), e.PM_MA_ProjectApproval, 23) AS ApprAct,
       d.Architectral, d.Civil AS C1_Civil, d.MasterpLanning AS C2_MasterPlanning, d.Architectral AS C3_Architectral, d.HVAC AS C4_HVAC,
       d.Civil, d.Communication,
       CONVERT(NVARCHAR(10), pm.CivilSchEnd, 23) AS Detail_Eng_Civil_Sch_End, CONVERT(NVARCHAR(10), pm.CivilSchStart, 23) AS Detail_Eng_Civil_Sch_Start,
       CONVERT(NVARCHAR(10), pm.MechSchEnd, 23) AS Detail_Eng_Mech_EI_Sch_End, CONVERT(NVARCHAR(10), pm.MechSchStart, 23) AS Detail_Eng_Mech_EI_Sch_Start,
       d.Electrical, d.Equipment, d.HSE, d.HVAC, d.Instrument, CONVERT(NVARCHAR(10), e.CM_MA_MC, 23) AS MC, d.MasterpLanning, e.OutSourceType,
       d.Process AS P1_Process, d.Equipment AS P2_Mech_Equi, d.Plumbling AS P3_Plumbing_FF, d.Piping AS P4_Piping, e.PM_General_CDI,
       CONVERT(NVARCHAR(10), pm.CivilRevisedEnd, 23) AS PROJ_DE_CIVIL_ACU_END_DATE, CONVERT(NVARCHAR(10), pm.CivilRevisedStart, 23) AS PROJ_DE_CIVIL_ACU_START_DATE,
       CONVERT(NVARCHAR(10), pm.MechRevisedEnd, 23) AS PROJ_DE_ME_ACU_END_DATE, CONVERT(NVARCHAR(10), pm.MechSchEnd, 23) AS PROJ_DE_ME_SCH_END_DATE,
       d.Type AS Phase, d.Piping, d.Plumbling, d.Process,
       e.PM_MA_JobReveive, e.ProjectControl_BUCode, e.ProjectControl_JobNo, e.ProjectControl_JobStatus, e.ProjectControl_JobType,
       e.ProjectControl_JobTitle, e.ProjectControl_LeadByName, e.ProjectControl_ProjectManager, CAST(NULL AS NVARCHAR(500)) AS ProjectControl_TDCManager
FROM dbo.Editor_EProject AS e
LEFT JOIN dbo.View_Report_TDCDisc AS d ON d.EProjectId = e.EProjectId AND d.Type = 'D01_IFC'
LEFT JOIN dbo.View_Report_PMDates AS pm ON pm.EProjectId = e.EProjectId
GO

CREATE VIEW dbo.View_Report_DocumentationTakeoverReport
AS
SELECT ab.A1Pages AS BUILT_HC_A1_Pages,
       CONVERT(NVARCHAR(10), ab.ReceiveHC, 23) AS BUILT_Hard_Copy,
       CONVERT(NVARCHAR(10), ab.PublishNative, 23) AS BUILT_Native_in_DCTM,
       CONVERT(NVARCHAR(10), ab.ReceiveNative, 23) AS BUILT_Native_in_X_Drive,
       CONVERT(NVARCHAR(10), ab.PublishPDF, 23) AS BUILT_PDF_in_DCTM,
       CONVERT(NVARCHAR(10), ab.ReceivePDF, 23) AS BUILT_PDF_in_X_Drive,
       CONVERT(NVARCHAR(10), cn.ReceiveHC, 23) AS Construction_Hard_Copy,
       CONVERT(NVARCHAR(10), cn.ReceivePDF, 23) AS Construction_PDF_in_X_Drive,
       ifc.A1Pages AS IFC_HC_A1_Pages,
       CONVERT(NVARCHAR(10), ifc.ReceiveHC, 23) AS IFC_Hard_Copy,
       CONVERT(NVARCHAR(10), ifc.ReceiveNative, 23) AS IFC_Native_in_X_Drive,
       CONVERT(NVARCHAR(10), ifc.PublishPDF, 23) AS IFC_PDF_in_DCTM,
       CONVERT(NVARCHAR(10), ifc.ReceivePDF, 23) AS IFC_PDF_in_X_Drive,
       e.ProjectControl_BUCode,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobStatus,
       e.ProjectControl_JobType,
       e.ProjectControl_JobTitle,
       CONVERT(NVARCHAR(10), vd.ReceiveHC, 23) AS Vendor_Hard_Copy,
       CONVERT(NVARCHAR(10), vd.PublishNative, 23) AS Vendor_Native_in_DCTM,
       CONVERT(NVARCHAR(10), vd.ReceiveNative, 23) AS Vendor_Native_in_X_Drive,
       CONVERT(NVARCHAR(10), vd.PublishPDF, 23) AS Vendor_PDF_in_DCTM,
       CONVERT(NVARCHAR(10), vd.ReceivePDF, 23) AS Vendor_PDF_in_X_Drive
FROM dbo.Editor_EProject AS e
LEFT JOIN dbo.View_Report_TDCDisc AS ifc ON ifc.EProjectId = e.EProjectId AND ifc.Type = 'D01_IFC'
LEFT JOIN dbo.View_Report_TDCDisc AS ab ON ab.EProjectId = e.EProjectId AND ab.Type = 'D02_AS-BUILT'
LEFT JOIN (SELECT EProjectId, MAX(ReceiveHC) AS ReceiveHC, MAX(ReceivePDF) AS ReceivePDF, MAX(ReceiveNative) AS ReceiveNative, MAX(PublishPDF) AS PublishPDF,
                  MAX(PublishNative) AS PublishNative FROM dbo.Editor_TDC WHERE Type LIKE '%Vendor%' GROUP BY EProjectId) AS vd ON vd.EProjectId = e.EProjectId
LEFT JOIN dbo.View_Report_TDCDisc AS cn ON cn.EProjectId = e.EProjectId AND cn.Type = 'D21_Construction'
GO

CREATE VIEW dbo.View_Report_PermitGeneral
AS
SELECT N'计划' AS PType, e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.ProjectControl_ProjectManager,
       ISNULL(CONVERT(NVARCHAR(10), e.ProjectControl_CM_SchStart, 23), '-') AS CMStart,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_ConstPermit, 23), '-') AS ConstPermit,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_EnergySaving, 23), '-') AS EnergySaving,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_EnvAssess, 23), '-') AS EnvAssess,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_EnvFinalAcc, 23), '-') AS EnvFinalAcc,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_FFDesginReview, 23), '-') AS FFDesginReview,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_FFFinalAcc, 23), '-') AS FFFinalAcc,
       ISNULL(CONVERT(NVARCHAR(10), e.ProjectControl_MS_MC, 23), '-') AS MC,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_PlanningPermit, 23), '-') AS PlanningPermit,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_ProjectRegistr, 23), '-') AS ProjectRegistr,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_SafetyConReview, 23), '-') AS SafetyConReview,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_SafetyDesginReview, 23), '-') AS SafetyDesginReview,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_SafetyFinalAcc, 23), '-') AS SafetyFinalAcc,
       N'-' AS Usin
FROM dbo.Editor_EProject AS e
UNION ALL
SELECT N'实际' AS PType, e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.ProjectControl_ProjectManager,
       ISNULL(CONVERT(NVARCHAR(10), e.CM_CM_RevisedStart, 23), '-') AS CMStart,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PA_ConstPermit, 23), '-') AS ConstPermit,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PPA_EnergySaving, 23), '-') AS EnergySaving,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PPA_EnvAssess, 23), '-') AS EnvAssess,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PA_EnvFinalACC, 23), '-') AS EnvFinalAcc,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PPA_FFDesignReview, 23), '-') AS FFDesginReview,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PA_FFFinalACC, 23), '-') AS FFFinalAcc,
       ISNULL(CONVERT(NVARCHAR(10), e.CM_MA_MC, 23), '-') AS MC,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PPA_PlanningPermit, 23), '-') AS PlanningPermit,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PPA_ProjectRegistration, 23), '-') AS ProjectRegistr,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PPA_SafetyConRev, 23), '-') AS SafetyConReview,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PPA_SafetyDesignRev, 23), '-') AS SafetyDesginReview,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PA_SafetyFinalACC, 23), '-') AS SafetyFinalAcc,
       N'-' AS Usin
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_Report_Permit_PressurePipingVesse
AS
SELECT N'计划' AS PType, e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.ProjectControl_ProjectManager,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_ArchiveAccep, 23), '-') AS ArchiveAccep,
       ISNULL(CONVERT(NVARCHAR(10), e.PM_PP_PressurePiping, 23), '-') AS PressurePiping,
       ISNULL(CONVERT(NVARCHAR(10), e.PM_PP_PressureVessel, 23), '-') AS PressureVessel,
       ISNULL(CONVERT(NVARCHAR(10), e.PM_PP_SQIB, 23), '-') AS SQIB,
       ISNULL(CONVERT(NVARCHAR(10), e.Permit_PS_3rdConstJian, 23), '-') AS ThrdConstJian
FROM dbo.Editor_EProject AS e
UNION ALL
SELECT N'实际' AS PType, e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.ProjectControl_ProjectManager,
       N'-' AS ArchiveAccep,
       ISNULL(CONVERT(NVARCHAR(10), e.SQIB_PressurePiping, 23), '-') AS PressurePiping,
       ISNULL(CONVERT(NVARCHAR(10), e.SQIB_PressureVessel, 23), '-') AS PressureVessel,
       ISNULL(CONVERT(NVARCHAR(10), e.SQIB_SQIB, 23), '-') AS SQIB,
       N'-' AS ThrdConstJian
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_Report_ProjectCostReport
AS
SELECT e.ProjectControl_JobNo,
       c.Monthly,
       e.ProjectControl_JobType,
       e.ProjectControl_BUCode,
       e.ProjectControl_JobTitle,
       ISNULL(c.OrginalBudget, 0) + ISNULL(c.ChangedBudget, 0) AS OrginalBudget,
       ISNULL(c.ActualCost, 0) AS ActualCost,
       ISNULL(c.CommittedPRPO, 0) + ISNULL(c.CommittedSSRs, 0) AS Committeds,
       CASE WHEN c.OrginalBudget > 0 THEN CONVERT(NVARCHAR(10), CONVERT(DECIMAL(18,2), (ISNULL(c.CommittedPRPO, 0) + ISNULL(c.CommittedSSRs, 0) + ISNULL(c.ActualCost, 0)) / c.OrginalBudget * 100)) + '%' ELSE '0.00%' END AS CostCompetedRate,
       e.ProjectControl_ProjectManager,
       e.ProjectControl_ConstManager,
       e.ProjectControl_JobStatus,
       CONVERT(NVARCHAR(10), e.PM_MA_ProjectApproval, 23) AS PM_MA_ProjectApproval
FROM dbo.Editor_CostReport AS c
JOIN dbo.Editor_EProject AS e ON e.EProjectId = c.EProjectId
GO

-- Project man-hour report: each man-hour plan row (project, engineer, role, account) with its planned hours, the hours of
-- its staffing plan months and the hours booked on it; @JobStatus and @Name are comma lists, @JobNo and @Account LIKE patterns.
CREATE PROCEDURE dbo.Proc_ProjectManhourReport
    @JobStatus NVARCHAR(MAX) = NULL,
    @JobNo NVARCHAR(500) = NULL,
    @Account NVARCHAR(500) = NULL,
    @Name NVARCHAR(MAX) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT p.ManHoursPlanId, e.EProjectId, e.ProjectControl_JobNo, e.ProjectControl_JobType, e.ProjectControl_JobTitle, e.ProjectControl_JobStatus,
           e.PM_General_Priority, e.PM_General_CDI, e.ProjectControl_LeadByName, e.OutSourceType, r.Phase,
           CONVERT(NVARCHAR(10), e.PM_MA_JobReveive, 23) AS PM_MA_JobReveive, CONVERT(NVARCHAR(10), e.PM_MA_ProjectApproval, 23) AS PM_MA_ProjectApproval,
           CONVERT(NVARCHAR(10), e.CM_MA_MC, 23) AS CM_MA_MC, CONVERT(NVARCHAR(10), e.ProjectControl_BC_CloseDate, 23) AS ProjectControl_BC_CloseDate,
           CAST(NULL AS NVARCHAR(10)) AS Detail_Eng_Civil_Sch_Start, CAST(NULL AS NVARCHAR(10)) AS Detail_Eng_Civil_Sch_End,
           CAST(NULL AS NVARCHAR(10)) AS PROJ_DE_CIVIL_ACU_START_DATE, CAST(NULL AS NVARCHAR(10)) AS PROJ_DE_CIVIL_ACU_END_DATE,
           CAST(NULL AS NVARCHAR(10)) AS Detail_Eng_Mech_EI_Sch_Start, CAST(NULL AS NVARCHAR(10)) AS Detail_Eng_Mech_EI_Sch_End,
           CAST(NULL AS NVARCHAR(10)) AS PROJ_DE_ME_SCH_END_DATE, CAST(NULL AS NVARCHAR(10)) AS PROJ_DE_ME_ACU_END_DATE,
           CAST(NULL AS NVARCHAR(50)) AS IFC_All, CAST(NULL AS NVARCHAR(50)) AS MasterpLanning, CAST(NULL AS NVARCHAR(50)) AS Process,
           CAST(NULL AS NVARCHAR(50)) AS Civil, CAST(NULL AS NVARCHAR(50)) AS Architectral, CAST(NULL AS NVARCHAR(50)) AS HVAC,
           CAST(NULL AS NVARCHAR(50)) AS Plumbling, CAST(NULL AS NVARCHAR(50)) AS Equipment, CAST(NULL AS NVARCHAR(50)) AS Piping,
           CAST(NULL AS NVARCHAR(50)) AS Electrical, CAST(NULL AS NVARCHAR(50)) AS Communication, CAST(NULL AS NVARCHAR(50)) AS Instrument,
           p.Account, ISNULL(p.AccountDisabled, 0) AS AccountDisabled, p.EngineerName, p.Roles,
           ISNULL(p.ManHours, 0) AS ManHours,
           ISNULL((SELECT SUM(d.Hour) FROM dbo.ManHours_PlanDetail AS d WHERE d.PlanManHoursId = p.ManHoursPlanId), 0) AS PlanHoursSum,
           ISNULL((SELECT SUM(a.Hours) FROM dbo.ManHours_Actual AS a WHERE a.ManHoursPlanId = p.ManHoursPlanId), 0) AS ActualSum
    FROM dbo.ManHours_Plan AS p
    JOIN dbo.Editor_EProject AS e ON e.EProjectId = p.EProjectId
    LEFT JOIN dbo.Resource_Plan AS r ON r.ResourcePlanId = p.ResourcePlanId
    WHERE (@JobStatus IS NULL OR CHARINDEX(',' + e.ProjectControl_JobStatus + ',', ',' + @JobStatus + ',') > 0)
      AND (@JobNo IS NULL OR e.ProjectControl_JobNo LIKE @JobNo)
      AND (@Account IS NULL OR p.Account LIKE @Account)
      AND (@Name IS NULL OR CHARINDEX(',' + p.EngineerName + ',', ',' + @Name + ',') > 0)
    ORDER BY e.ProjectControl_JobNo DESC, p.EngineerName
END
GO
-- Time sheet summary: each user's hours booked in a month (@YearMonths yyyyMM), split by time sheet type, of the work
-- center (department name) when given. No target hours are kept: TargetHours is 0.
CREATE PROCEDURE dbo.Proc_TimeSheetSummary
    @YearMonths NVARCHAR(50) = NULL,
    @WorkCenter NVARCHAR(500) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT a.UserId, MAX(u.UserName) AS UserName, MAX(d.DepartName) AS WorkCenter, a.ManHoursDate,
           CAST(0 AS FLOAT) AS TargetHours,
           SUM(ISNULL(a.Hours, 0)) AS GrandHours,
           SUM(CASE WHEN a.Type = 'T00_Normal Work' THEN ISNULL(a.Hours, 0) ELSE 0 END) AS NormalWorkHours,
           SUM(CASE WHEN a.Type LIKE '%OverTime%' THEN ISNULL(a.Hours, 0) ELSE 0 END) AS OverTimeHours,
           SUM(CASE WHEN a.Type LIKE '%Trip%' THEN ISNULL(a.Hours, 0) ELSE 0 END) AS TripHours,
           SUM(CASE WHEN a.Type LIKE '%Training%' THEN ISNULL(a.Hours, 0) ELSE 0 END) AS TrainingHours,
           SUM(CASE WHEN a.Type LIKE '%Leave%' AND a.Type NOT LIKE '%Sick%' THEN ISNULL(a.Hours, 0) ELSE 0 END) AS LeaveHours,
           SUM(CASE WHEN a.Type LIKE '%Sick%' THEN ISNULL(a.Hours, 0) ELSE 0 END) AS SickLeaveHours,
           SUM(CASE WHEN a.Type = 'T00_Normal Work' OR a.Type LIKE '%OverTime%' OR a.Type LIKE '%Trip%' OR a.Type LIKE '%Training%'
                         OR a.Type LIKE '%Leave%' THEN 0 ELSE ISNULL(a.Hours, 0) END) AS OtherHours
    FROM dbo.ManHours_Actual AS a
    LEFT JOIN dbo.Sys_User AS u ON u.UserId = a.UserId
    LEFT JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
    WHERE (@YearMonths IS NULL OR a.ManHoursDate = @YearMonths)
      AND (@WorkCenter IS NULL OR d.DepartName = @WorkCenter)
    GROUP BY a.UserId, a.ManHoursDate
    ORDER BY a.ManHoursDate DESC, MAX(u.UserName)
END
GO
-- Staffing plan of a department: the open plan rows of its engineers (as Proc_ManHoursPlanEditNew gives one engineer's).
CREATE PROCEDURE dbo.Proc_DepartManHoursPlanEditNew
    @departId NVARCHAR(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT p.ManHoursPlanId, p.ProjectControl_JobNo, p.ProjectControl_JobTitle, p.ProjectControl_JobType, p.ProjectControl_JobStatus,
           p.Discipline, p.Roles, p.Account, p.EngineerName, p.ResourcePlanId, p.EProjectId, p.DisciplineId, p.EngineerId,
           p.AccountDisabled, p.IsClose, p.IsCalculated, ISNULL(p.ManHours, 0) AS ManHours,
           (SELECT ISNULL(SUM(a.Hours), 0) FROM dbo.ManHours_Actual AS a WHERE a.ManHoursPlanId = p.ManHoursPlanId) AS ActualHours,
           0 AS TotalHours, '' AS Realization
    FROM dbo.View_NewManHours_Plan AS p
    WHERE p.DepartId = @departId AND ISNULL(p.AccountDisabled, 0) = 0
    ORDER BY p.EngineerName, p.ProjectControl_JobNo DESC
END
GO
-- Task list: the projects with the planned and booked hours of the department's engineers, or of the one user.
CREATE PROCEDURE dbo.Proc_TaskListReport
    @departId NVARCHAR(50) = NULL,
    @userId NVARCHAR(50) = NULL,
    @jobNo NVARCHAR(500) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT e.EProjectId, e.ProjectControl_JobNo, e.ProjectControl_JobTitle, CONVERT(NVARCHAR(10), e.PM_MA_JobReveive, 23) AS PM_MA_JobReveive,
           ISNULL(SUM(p.ManHours), 0) AS PlanManHours,
           ISNULL((SELECT SUM(a.Hours) FROM dbo.ManHours_Actual AS a LEFT JOIN dbo.Sys_User AS u ON u.UserId = a.UserId WHERE a.EProjectId = e.EProjectId
                     AND (@departId IS NULL OR u.DepartId = @departId) AND (@userId IS NULL OR a.UserId = @userId)), 0) AS ActualManHours
    FROM dbo.ManHours_Plan AS p
    JOIN dbo.Editor_EProject AS e ON e.EProjectId = p.EProjectId
    LEFT JOIN dbo.Sys_User AS u ON u.UserId = p.EngineerId
    WHERE (@departId IS NULL OR u.DepartId = @departId) AND (@userId IS NULL OR p.EngineerId = @userId)
      AND (@jobNo IS NULL OR e.ProjectControl_JobNo LIKE @jobNo)
    GROUP BY e.EProjectId, e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.PM_MA_JobReveive
    ORDER BY e.ProjectControl_JobNo DESC
END
GO
-- Time sheet report: each booked row of the month (@YearMonths yyyyMM) with its plan's hours, of the work center when given.
CREATE PROCEDURE dbo.Proc_TimeSheetReport
    @YearMonths NVARCHAR(50) = NULL,
    @WorkCenter NVARCHAR(500) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT a.ManHoursActualId, a.ManHoursDate AS Months, u.UserName, d.DepartName AS WorkCtr, a.Account, e.ProjectControl_JobTitle AS JobTitle,
           a.Type, a.Itype AS ActType, a.Roles AS Op, a.Discipline AS SubOp, CAST(NULL AS NVARCHAR(50)) AS IsThirdParty,
           ISNULL(p.ManHours, 0) AS PlanedHours, ISNULL(a.Hours, 0) AS Hours, ISNULL(a.Hours, 0) AS ActualHours
    FROM dbo.ManHours_Actual AS a
    LEFT JOIN dbo.ManHours_Plan AS p ON p.ManHoursPlanId = a.ManHoursPlanId
    LEFT JOIN dbo.Editor_EProject AS e ON e.EProjectId = a.EProjectId
    LEFT JOIN dbo.Sys_User AS u ON u.UserId = a.UserId
    LEFT JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
    WHERE (@YearMonths IS NULL OR a.ManHoursDate = @YearMonths)
      AND (@WorkCenter IS NULL OR d.DepartName = @WorkCenter)
    ORDER BY u.UserName, a.ManHoursDate
END
GO
-- Site jobs: the projects with construction progress (those with a construction manager), by job number.
CREATE PROCEDURE dbo.Proc_SiteJobReport
    @jobNo NVARCHAR(500) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT e.EProjectId, e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.ProjectControl_JobType, e.ProjectControl_BUCode,
           e.ProjectControl_ConstManager, e.PM_General_Priority, e.ProjectControl_OrginalBudget, CAST(NULL AS NVARCHAR(50)) AS Schedule,
           CONVERT(NVARCHAR(10), e.CM_CC_RevisedStart, 23) AS CM_CC_RevisedStart, CONVERT(NVARCHAR(10), e.CM_CC_RevisedEnd, 23) AS CM_CC_RevisedEnd,
           e.CM_CC_AcutalProgress, CONVERT(NVARCHAR(10), e.CM_CM_RevisedStart, 23) AS CM_CM_RevisedStart,
           CONVERT(NVARCHAR(10), e.CM_CM_RevisedEnd, 23) AS CM_CM_RevisedEnd, e.CM_CM_AcutalProgress
    FROM dbo.Editor_EProject AS e
    WHERE ISNULL(e.ProjectControl_ConstManager, '') <> '' AND (@jobNo IS NULL OR e.ProjectControl_JobNo LIKE @jobNo)
    ORDER BY e.ProjectControl_JobNo DESC
END
GO
-- Other man hours: hours booked by people other than the plan's engineer, or without a plan, per project, user and month
-- (yyyyMM between @statedate and @enddate when given).
CREATE PROCEDURE dbo.Proc_OtherManhours
    @jobNo NVARCHAR(500) = NULL,
    @statedate NVARCHAR(50) = NULL,
    @enddate NVARCHAR(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.ProjectControl_JobStatus, a.UserName, a.Roles, a.Account,
           a.ManHoursDate AS Months, SUM(ISNULL(a.Hours, 0)) AS Hourss, SUM(ISNULL(a.Hours, 0)) AS ManHours
    FROM dbo.ManHours_Actual AS a
    JOIN dbo.Editor_EProject AS e ON e.EProjectId = a.EProjectId
    LEFT JOIN dbo.ManHours_Plan AS p ON p.ManHoursPlanId = a.ManHoursPlanId
    WHERE (p.ManHoursPlanId IS NULL OR ISNULL(p.EngineerId, '') <> ISNULL(a.UserId, ''))
      AND (@jobNo IS NULL OR e.ProjectControl_JobNo = @jobNo)
      AND (@statedate IS NULL OR a.ManHoursDate >= REPLACE(@statedate, '-', ''))
      AND (@enddate IS NULL OR a.ManHoursDate <= REPLACE(@enddate, '-', ''))
    GROUP BY e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.ProjectControl_JobStatus, a.UserName, a.Roles, a.Account, a.ManHoursDate
    ORDER BY e.ProjectControl_JobNo DESC, a.ManHoursDate
END
GO
-- The same per month.
CREATE PROCEDURE dbo.Proc_Month_OtherManhours
    @jobNo NVARCHAR(500) = NULL,
    @statedate NVARCHAR(50) = NULL,
    @enddate NVARCHAR(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT a.ManHoursDate AS Months, SUM(ISNULL(a.Hours, 0)) AS Hourss, SUM(ISNULL(a.Hours, 0)) AS ManHours
    FROM dbo.ManHours_Actual AS a
    JOIN dbo.Editor_EProject AS e ON e.EProjectId = a.EProjectId
    LEFT JOIN dbo.ManHours_Plan AS p ON p.ManHoursPlanId = a.ManHoursPlanId
    WHERE (p.ManHoursPlanId IS NULL OR ISNULL(p.EngineerId, '') <> ISNULL(a.UserId, ''))
      AND (@jobNo IS NULL OR e.ProjectControl_JobNo = @jobNo)
      AND (@statedate IS NULL OR a.ManHoursDate >= REPLACE(@statedate, '-', ''))
      AND (@enddate IS NULL OR a.ManHoursDate <= REPLACE(@enddate, '-', ''))
    GROUP BY a.ManHoursDate
    ORDER BY a.ManHoursDate
END
GO
-- Roles of a project: its designers, checkers and approvers per discipline (the man-hour plans' engineers by discipline
-- and role: Process, Piping, Civil, Electrical, Instrument, Mechanical, Master planning, Plumbing).
CREATE PROCEDURE dbo.Proc_Rolesview
    @jobno NVARCHAR(500) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.ProjectControl_JobType, e.ProjectControl_JobStatus, e.ProjectControl_BUCode,
           e.PM_General_Priority, e.PM_General_Category, e.ProjectControl_ProjectManager AS ProjectManager,
           CONVERT(NVARCHAR(10), e.PM_MA_JobReveive, 23) AS ReceiveDate, CONVERT(NVARCHAR(10), e.PM_MA_ProjectApproval, 23) AS ApprovalDate,
           CAST(NULL AS NVARCHAR(50)) AS Schedule, CAST(NULL AS NVARCHAR(10)) AS ConstMECivilStart, CAST(NULL AS NVARCHAR(10)) AS ConstMECivilEnd,
           CAST(NULL AS NVARCHAR(10)) AS DEMECivilEnd,
           MAX(CASE WHEN p.Discipline LIKE '%Process%' AND p.Roles LIKE 'Designer%' THEN p.EngineerName END) AS Proc_Designer,
           MAX(CASE WHEN p.Discipline LIKE '%Process%' AND p.Roles LIKE 'Checker%' THEN p.EngineerName END) AS Proc_Checker,
           MAX(CASE WHEN p.Discipline LIKE '%Process%' AND p.Roles LIKE 'Approver%' THEN p.EngineerName END) AS Proc_Approvers,
           MAX(CASE WHEN p.Discipline LIKE '%Piping%' AND p.Roles LIKE 'Designer%' THEN p.EngineerName END) AS Piping_Designer,
           MAX(CASE WHEN p.Discipline LIKE '%Piping%' AND p.Roles LIKE 'Checker%' THEN p.EngineerName END) AS Piping_Checker,
           MAX(CASE WHEN p.Discipline LIKE '%Piping%' AND p.Roles LIKE 'Approver%' THEN p.EngineerName END) AS Piping_Approvers,
           MAX(CASE WHEN p.Discipline LIKE '%Civil%' AND p.Roles LIKE 'Designer%' THEN p.EngineerName END) AS Civ_Designer,
           MAX(CASE WHEN p.Discipline LIKE '%Civil%' AND p.Roles LIKE 'Checker%' THEN p.EngineerName END) AS Civ_Checker,
           MAX(CASE WHEN p.Discipline LIKE '%Civil%' AND p.Roles LIKE 'Approver%' THEN p.EngineerName END) AS Civ_Approvers,
           MAX(CASE WHEN p.Discipline LIKE '%Electrical%' AND p.Roles LIKE 'Designer%' THEN p.EngineerName END) AS Ele_Designer,
           MAX(CASE WHEN p.Discipline LIKE '%Electrical%' AND p.Roles LIKE 'Checker%' THEN p.EngineerName END) AS Ele_Checker,
           MAX(CASE WHEN p.Discipline LIKE '%Electrical%' AND p.Roles LIKE 'Approver%' THEN p.EngineerName END) AS Ele_Approvers,
           MAX(CASE WHEN p.Discipline LIKE '%Instrument%' AND p.Roles LIKE 'Designer%' THEN p.EngineerName END) AS Ins_Designer,
           MAX(CASE WHEN p.Discipline LIKE '%Instrument%' AND p.Roles LIKE 'Checker%' THEN p.EngineerName END) AS Ins_Checker,
           MAX(CASE WHEN p.Discipline LIKE '%Instrument%' AND p.Roles LIKE 'Approver%' THEN p.EngineerName END) AS Ins_Approvers,
           MAX(CASE WHEN p.Discipline LIKE '%Mechanical%' AND p.Roles LIKE 'Designer%' THEN p.EngineerName END) AS ME_Designer,
           MAX(CASE WHEN p.Discipline LIKE '%Mechanical%' AND p.Roles LIKE 'Checker%' THEN p.EngineerName END) AS ME_Checker,
           MAX(CASE WHEN p.Discipline LIKE '%Mechanical%' AND p.Roles LIKE 'Approver%' THEN p.EngineerName END) AS ME_Approvers,
           MAX(CASE WHEN p.Discipline LIKE '%Master%' AND p.Roles LIKE 'Designer%' THEN p.EngineerName END) AS MP_Designer,
           MAX(CASE WHEN p.Discipline LIKE '%Master%' AND p.Roles LIKE 'Checker%' THEN p.EngineerName END) AS MP_Checker,
           MAX(CASE WHEN p.Discipline LIKE '%Master%' AND p.Roles LIKE 'Approver%' THEN p.EngineerName END) AS MP_Approvers,
           MAX(CASE WHEN p.Discipline LIKE '%Plumbing%' AND p.Roles LIKE 'Designer%' THEN p.EngineerName END) AS PluFF_Designer,
           MAX(CASE WHEN p.Discipline LIKE '%Plumbing%' AND p.Roles LIKE 'Checker%' THEN p.EngineerName END) AS PluFF_Checker,
           MAX(CASE WHEN p.Discipline LIKE '%Plumbing%' AND p.Roles LIKE 'Approver%' THEN p.EngineerName END) AS PluFF_Approvers
    FROM dbo.Editor_EProject AS e
    LEFT JOIN dbo.ManHours_Plan AS p ON p.EProjectId = e.EProjectId
    WHERE (@jobno IS NULL OR @jobno = '' OR e.ProjectControl_JobNo = @jobno)
    GROUP BY e.EProjectId, e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.ProjectControl_JobType, e.ProjectControl_JobStatus,
             e.ProjectControl_BUCode, e.PM_General_Priority, e.PM_General_Category, e.ProjectControl_ProjectManager, e.PM_MA_JobReveive,
             e.PM_MA_ProjectApproval
    ORDER BY e.ProjectControl_JobNo DESC
END
GO
-- FTE: the CTE departments' staff per month (Years, Months as numbers), and the booked hours (TaskPlan) and FTE
-- (hours / 8 / 21.75) of each user of the department named (@departName, with its sub-departments).
CREATE PROCEDURE dbo.Proc_FTE_CTEOverallFTE
AS
BEGIN
    SET NOCOUNT ON
    SELECT d.DepartId, d.DepartName, CAST(LEFT(a.ManHoursDate, 4) AS INT) AS Years, CAST(RIGHT(a.ManHoursDate, 2) AS INT) AS Months, COUNT(DISTINCT a.UserId) AS StaffNum,
           SUM(ISNULL(a.Hours, 0)) / 8 / 21.75 AS FTE
    FROM dbo.ManHours_Actual AS a
    JOIN dbo.Sys_User AS u ON u.UserId = a.UserId
    JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
    GROUP BY d.DepartId, d.DepartName, a.ManHoursDate
    ORDER BY d.DepartName, a.ManHoursDate
END
GO
CREATE PROCEDURE dbo.Proc_FTE_Manhour
    @departName NVARCHAR(500) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT u.UserId, u.UserCode, u.UserName, CAST(LEFT(a.ManHoursDate, 4) AS INT) AS Years, CAST(RIGHT(a.ManHoursDate, 2) AS INT) AS Months, SUM(ISNULL(a.Hours, 0)) AS TaskPlan
    FROM dbo.ManHours_Actual AS a
    JOIN dbo.Sys_User AS u ON u.UserId = a.UserId
    JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
    LEFT JOIN dbo.Base_Depart AS s ON s.DepartId = d.SupCheckItem
    WHERE d.DepartName = @departName OR s.DepartName = @departName
    GROUP BY u.UserId, u.UserCode, u.UserName, a.ManHoursDate
    ORDER BY u.UserName, a.ManHoursDate
END
GO
CREATE PROCEDURE dbo.Proc_FTE_FTE
    @departName NVARCHAR(500) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT u.UserId, u.UserCode, u.UserName, CAST(LEFT(a.ManHoursDate, 4) AS INT) AS Years, CAST(RIGHT(a.ManHoursDate, 2) AS INT) AS Months, SUM(ISNULL(a.Hours, 0)) / 8 / 21.75 AS FTE
    FROM dbo.ManHours_Actual AS a
    JOIN dbo.Sys_User AS u ON u.UserId = a.UserId
    JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
    LEFT JOIN dbo.Base_Depart AS s ON s.DepartId = d.SupCheckItem
    WHERE d.DepartName = @departName OR s.DepartName = @departName
    GROUP BY u.UserId, u.UserCode, u.UserName, a.ManHoursDate
    ORDER BY u.UserName, a.ManHoursDate
END
GO
-- The CPT report (ReportPrint) numbers and remarks its SES entries.
ALTER TABLE dbo.SESList ADD ID INT IDENTITY(1,1) NOT NULL
GO
ALTER TABLE dbo.SESList ADD Remark NVARCHAR(MAX) NULL
GO
-- The schedule Gantt bars of the overview and roles reports: each project's schedule dates (the construction ones from
-- its CM entries, the others not kept yet: NULL), planned hours, with no week or month columns after them.
CREATE VIEW dbo.View_Report_ScheduleGanttBar
AS
SELECT e.ProjectControl_JobNo, e.ProjectControl_JobType, e.ProjectControl_JobTitle, e.ProjectControl_JobStatus, e.ProjectControl_BUCode,
       e.ProjectControl_LeadByName, e.PM_General_Priority, e.PM_General_Category, CAST(NULL AS INT) AS PlanHours_ACP,
       CAST(NULL AS INT) AS PlanHours_S, CAST(NULL AS NVARCHAR(50)) AS Schedule
FROM dbo.Editor_EProject AS e
GO
CREATE VIEW dbo.View_GaReport_ScheduleGanttBar
AS
SELECT e.EProjectId, e.ProjectControl_JobNo, e.ProjectControl_JobType, e.ProjectControl_JobTitle, e.ProjectControl_JobStatus, e.ProjectControl_BUCode,
       e.ProjectControl_LeadByName, e.PM_General_Priority, e.PM_General_Category, CAST(NULL AS INT) AS PlanHours_ACP,
       CAST(NULL AS INT) AS PlanHours_S, CAST(NULL AS NVARCHAR(50)) AS Schedule,
       CAST(NULL AS DATETIME) AS Detail_Eng_Civil_ReviseStart, CAST(NULL AS DATETIME) AS Detail_Eng_Civil_ReviseEnd,
       CAST(NULL AS DATETIME) AS Detail_Eng_MechEI_ReviseStart, CAST(NULL AS DATETIME) AS Detail_Eng_MechEI_ReviseEnd,
       CAST(NULL AS DATETIME) AS RP_Detail_Eng_Civil_Sch_Start, CAST(NULL AS DATETIME) AS RP_Detail_Eng_Civil_Sch_End,
       CAST(NULL AS DATETIME) AS RP_Detail_Eng_Mech_EI_Sch_Start, CAST(NULL AS DATETIME) AS RP_Detail_Eng_Mech_EI_Sch_End,
       CAST(NULL AS DATETIME) AS RevisedStartA, CAST(NULL AS DATETIME) AS RevisedEndA,
       e.CM_CC_RevisedStart AS RevisedStartCC, e.CM_CC_RevisedEnd AS RevisedEndCC,
       e.CM_CM_RevisedStart AS RevisedStartCM, e.CM_CM_RevisedEnd AS RevisedEndCM
FROM dbo.Editor_EProject AS e
GO
