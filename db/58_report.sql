-- Project reports (src/Report): the report views and the procedures the report pages call.
-- The views give each project (Editor_EProject) with the columns its report reads; columns no editor keeps yet are NULL.
CREATE VIEW dbo.VIEW_Report_Overview
AS
SELECT CAST(NULL AS NVARCHAR(500)) AS As_built_Received,
       e.CAPEXPlanNo,
       e.CTEInvolved,
       CAST(NULL AS NVARCHAR(500)) AS Cost,
       CAST(NULL AS NVARCHAR(500)) AS Date_of_Registeration,
       CAST(NULL AS DECIMAL(18,2)) AS EstimatedFinalCost,
       CAST(NULL AS NVARCHAR(500)) AS FC_Signed,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Received,
       CAST(NULL AS NVARCHAR(500)) AS MCActual,
       CAST(NULL AS NVARCHAR(500)) AS MCRevised,
       CAST(NULL AS NVARCHAR(500)) AS MC_Signed,
       CAST(NULL AS NVARCHAR(500)) AS MD_Received,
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
       CAST(NULL AS NVARCHAR(500)) AS Punch_C_Killed,
       CAST(NULL AS NVARCHAR(500)) AS RFSU,
       CAST(NULL AS NVARCHAR(500)) AS Schedule,
       CAST(NULL AS NVARCHAR(500)) AS Scope,
       e.StudyWo,
       CAST(NULL AS NVARCHAR(500)) AS Engineer
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_ConcernReport
AS
SELECT CONVERT(NVARCHAR(10), e.CM_CM_RevisedEnd, 23) AS CM_CM_RevisedEnd,
       CAST(NULL AS NVARCHAR(500)) AS Descriptions,
       CAST(NULL AS NVARCHAR(500)) AS EntryDate,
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
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_FCR_Report
AS
SELECT CAST(NULL AS NVARCHAR(500)) AS Closed_Date,
       CAST(NULL AS DATETIME) AS DATE_ISSUE,
       CAST(NULL AS DATETIME) AS DATE_RECEIVE,
       CAST(NULL AS DATETIME) AS DATE_RETURN,
       CAST(NULL AS NVARCHAR(500)) AS Design_Reason_Related_With,
       CAST(NULL AS NVARCHAR(500)) AS DisciplineName,
       CAST(NULL AS NVARCHAR(500)) AS FCRNo,
       CAST(NULL AS NVARCHAR(500)) AS FCR_CATETORY,
       CAST(NULL AS NVARCHAR(500)) AS FCR_CDI,
       CAST(NULL AS NVARCHAR(500)) AS FCR_COST,
       CAST(NULL AS NVARCHAR(500)) AS FCR_COST_CNY,
       CAST(NULL AS NVARCHAR(500)) AS FCR_INITATOR,
       CAST(NULL AS NVARCHAR(500)) AS FCR_SCH,
       CAST(NULL AS NVARCHAR(500)) AS FCR_SCH_DAY,
       CAST(NULL AS NVARCHAR(500)) AS MC_Date,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobStatus,
       e.ProjectControl_LeadByName,
       CAST(NULL AS NVARCHAR(500)) AS Remark
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_Job_List
AS
SELECT CAST(NULL AS DECIMAL(18,2)) AS Act_Plan_IFC,
       CAST(NULL AS DECIMAL(18,2)) AS Act_Plan_MC,
       CAST(NULL AS NVARCHAR(500)) AS Cancel_Date,
       CAST(NULL AS NVARCHAR(500)) AS Date_Act_IFC,
       CAST(NULL AS NVARCHAR(500)) AS Date_Act_MC,
       CAST(NULL AS NVARCHAR(500)) AS Date_Act_Teco_Execution,
       CAST(NULL AS NVARCHAR(500)) AS Date_Approval,
       CAST(NULL AS NVARCHAR(500)) AS Date_As_Built,
       CAST(NULL AS NVARCHAR(500)) AS Date_Budget,
       CAST(NULL AS NVARCHAR(500)) AS Date_EHS_Review_Files,
       CAST(NULL AS NVARCHAR(500)) AS Date_EHS_Review_Meeting,
       CAST(NULL AS NVARCHAR(500)) AS Date_Estimate_Worksheet,
       CAST(NULL AS NVARCHAR(500)) AS Date_FC,
       CAST(NULL AS NVARCHAR(500)) AS Date_Plan_EHS_Review_Files,
       CAST(NULL AS NVARCHAR(500)) AS Date_Plan_IFC,
       CAST(NULL AS NVARCHAR(500)) AS Date_Plan_MC,
       CAST(NULL AS NVARCHAR(500)) AS Date_Resource_Plan,
       CAST(NULL AS NVARCHAR(500)) AS Date_Teco_Alarm_Study,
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
       CAST(NULL AS NVARCHAR(500)) AS Hold_Date,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Act_Architectral,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Act_Civil,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Act_Electrical,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Act_HVAC,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Act_Instrument,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Act_MasterPlanning,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Act_Mech_Equi,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Act_Piping,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Act_Plumbing,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Act_Process,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Act_Telecommunication,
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
GO

CREATE VIEW dbo.View_ProjectListReport
AS
SELECT e.EProjectId,
       e.ProjectControl_JobNo,
       CAST(NULL AS NVARCHAR(500)) AS PROJ_DE_CIVIL_ACU_START_DATE,
       CAST(NULL AS NVARCHAR(500)) AS PROJ_DE_CIVIL_ACU_END_DATE,
       CAST(NULL AS NVARCHAR(500)) AS Detail_Eng_Mech_EI_Sch_Start,
       CAST(NULL AS NVARCHAR(500)) AS Detail_Eng_Mech_EI_Sch_End,
       CAST(NULL AS NVARCHAR(500)) AS PROJ_DE_ME_SCH_END_DATE,
       CAST(NULL AS NVARCHAR(500)) AS PROJ_DE_ME_ACU_END_DATE,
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
       CAST(NULL AS NVARCHAR(500)) AS MC_ReceivedDate,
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
       CAST(NULL AS DECIMAL(18,2)) AS ChangedBudget,
       CAST(NULL AS DECIMAL(18,2)) AS CostToComplete,
       CAST(NULL AS DECIMAL(18,2)) AS FinalCost,
       e.ProjectControl_ConstManager,
       CAST(NULL AS NVARCHAR(500)) AS RECEIVES,
       CONVERT(NVARCHAR(10), e.ProjectControl_MS_Approval, 23) AS ProjectControl_MS_Approval,
       CONVERT(NVARCHAR(10), e.PM_MA_ProjectApproval, 23) AS PM_MA_ProjectApproval,
       CONVERT(NVARCHAR(10), e.ProjectControl_MS_MC, 23) AS ProjectControl_MS_MC,
       CONVERT(NVARCHAR(10), e.CM_MA_MC, 23) AS CM_MA_MC,
       CONVERT(NVARCHAR(10), e.ProjectControl_MS_Close, 23) AS ProjectControl_MS_Close,
       CAST(NULL AS NVARCHAR(500)) AS CloseAct,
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
       CAST(NULL AS NVARCHAR(500)) AS IFC_Received,
       CAST(NULL AS NVARCHAR(500)) AS Detail_Eng_Civil_Sch_Start,
       CAST(NULL AS NVARCHAR(500)) AS Detail_Eng_Civil_Sch_End
FROM dbo.Editor_EProject AS e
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
       CAST(NULL AS DATETIME) AS CompletedDate,
       CAST(NULL AS DATETIME) AS CloseDate,
       CAST(NULL AS DATETIME) AS AsBuiltReceived,
       CAST(NULL AS DATETIME) AS MC_Signed,
       CAST(NULL AS DATETIME) AS RFSU,
       CAST(NULL AS DATETIME) AS CM_Punch_CKilledDate1,
       e.CM_Punch_CKilledDate,
       CAST(NULL AS DATETIME) AS FC_Signed,
       CAST(NULL AS DATETIME) AS Business_Colsed,
       CAST(NULL AS DATETIME) AS MD_Updated,
       CAST(NULL AS DATETIME) AS Date_of_Registeration
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_Report_DocumentationStatusIFC
AS
SELECT CAST(NULL AS NVARCHAR(500)) AS ALLS,
       CAST(NULL AS NVARCHAR(500)) AS ArchHVAC,
       CAST(NULL AS NVARCHAR(500)) AS CivilStruc,
       CAST(NULL AS NVARCHAR(500)) AS Communication,
       CAST(NULL AS NVARCHAR(500)) AS Electrical,
       CAST(NULL AS NVARCHAR(500)) AS Equipment,
       CAST(NULL AS NVARCHAR(500)) AS HSE,
       CAST(NULL AS NVARCHAR(500)) AS Instrument,
       CAST(NULL AS NVARCHAR(500)) AS MC,
       e.PM_MA_JobReveive,
       CAST(NULL AS NVARCHAR(500)) AS Phase,
       CAST(NULL AS NVARCHAR(500)) AS Piping,
       CAST(NULL AS NVARCHAR(500)) AS PlanCivil,
       CAST(NULL AS NVARCHAR(500)) AS PlanElectrical,
       CAST(NULL AS NVARCHAR(500)) AS PlanEquipment,
       CAST(NULL AS NVARCHAR(500)) AS PlanHVAC,
       CAST(NULL AS NVARCHAR(500)) AS PlanInstrument,
       CAST(NULL AS NVARCHAR(500)) AS PlanPiping,
       CAST(NULL AS NVARCHAR(500)) AS PlanPlumbing,
       CAST(NULL AS NVARCHAR(500)) AS PlanProcess,
       CAST(NULL AS NVARCHAR(500)) AS PlanTelecommunication,
       CAST(NULL AS NVARCHAR(500)) AS Plumbling,
       CAST(NULL AS NVARCHAR(500)) AS Process,
       e.ProjectControl_BUCode,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobStatus,
       e.ProjectControl_JobType,
       e.ProjectControl_LeadByName,
       e.ProjectControl_ProjectManager,
       CAST(NULL AS NVARCHAR(500)) AS ProjectControl_TDCManager
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_Report_DocumentationStatusMC
AS
SELECT CAST(NULL AS NVARCHAR(500)) AS ALLS,
       CAST(NULL AS NVARCHAR(500)) AS Architectral,
       CAST(NULL AS NVARCHAR(500)) AS Civil,
       CAST(NULL AS NVARCHAR(500)) AS Communication,
       CAST(NULL AS NVARCHAR(500)) AS Electrical,
       CAST(NULL AS NVARCHAR(500)) AS Equipment,
       CAST(NULL AS NVARCHAR(500)) AS HSE,
       CAST(NULL AS NVARCHAR(500)) AS HVAC,
       CAST(NULL AS NVARCHAR(500)) AS Instrument,
       CAST(NULL AS NVARCHAR(500)) AS MC,
       CAST(NULL AS NVARCHAR(500)) AS MasterpLanning,
       e.PM_MA_JobReveive,
       CAST(NULL AS NVARCHAR(500)) AS Phase,
       CAST(NULL AS NVARCHAR(500)) AS Piping,
       CAST(NULL AS NVARCHAR(500)) AS Plumbling,
       CAST(NULL AS NVARCHAR(500)) AS Process,
       e.ProjectControl_BUCode,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobStatus,
       e.ProjectControl_JobType,
       e.ProjectControl_LeadByName,
       e.ProjectControl_ProjectManager,
       CAST(NULL AS NVARCHAR(500)) AS ProjectControl_TDCManager
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_Report_DocumentationStatusMC_OUT
AS
SELECT CAST(NULL AS NVARCHAR(500)) AS A1_Instrument,
       CAST(NULL AS NVARCHAR(500)) AS A2_Electrical,
       CAST(NULL AS NVARCHAR(500)) AS A3_Telec,
       CAST(NULL AS NVARCHAR(500)) AS ALLS,
       CAST(NULL AS NVARCHAR(500)) AS ApprAct,
       CAST(NULL AS NVARCHAR(500)) AS ApprSch,
       CAST(NULL AS NVARCHAR(500)) AS Architectral,
       CAST(NULL AS NVARCHAR(500)) AS C1_Civil,
       CAST(NULL AS NVARCHAR(500)) AS C2_MasterPlanning,
       CAST(NULL AS NVARCHAR(500)) AS C3_Architectral,
       CAST(NULL AS NVARCHAR(500)) AS C4_HVAC,
       CAST(NULL AS NVARCHAR(500)) AS Civil,
       CAST(NULL AS NVARCHAR(500)) AS Communication,
       CAST(NULL AS NVARCHAR(500)) AS Detail_Eng_Civil_Sch_End,
       CAST(NULL AS NVARCHAR(500)) AS Detail_Eng_Civil_Sch_Start,
       CAST(NULL AS NVARCHAR(500)) AS Detail_Eng_Mech_EI_Sch_End,
       CAST(NULL AS NVARCHAR(500)) AS Detail_Eng_Mech_EI_Sch_Start,
       CAST(NULL AS NVARCHAR(500)) AS Electrical,
       CAST(NULL AS NVARCHAR(500)) AS Equipment,
       CAST(NULL AS NVARCHAR(500)) AS HSE,
       CAST(NULL AS NVARCHAR(500)) AS HVAC,
       CAST(NULL AS NVARCHAR(500)) AS Instrument,
       CAST(NULL AS NVARCHAR(500)) AS MC,
       CAST(NULL AS NVARCHAR(500)) AS MasterpLanning,
       e.OutSourceType,
       CAST(NULL AS NVARCHAR(500)) AS P1_Process,
       CAST(NULL AS NVARCHAR(500)) AS P2_Mech_Equi,
       CAST(NULL AS NVARCHAR(500)) AS P3_Plumbing_FF,
       CAST(NULL AS NVARCHAR(500)) AS P4_Piping,
       e.PM_General_CDI,
       e.PM_MA_JobReveive,
       CAST(NULL AS NVARCHAR(500)) AS PROJ_DE_CIVIL_ACU_END_DATE,
       CAST(NULL AS NVARCHAR(500)) AS PROJ_DE_CIVIL_ACU_START_DATE,
       CAST(NULL AS NVARCHAR(500)) AS PROJ_DE_ME_ACU_END_DATE,
       CAST(NULL AS NVARCHAR(500)) AS PROJ_DE_ME_SCH_END_DATE,
       CAST(NULL AS NVARCHAR(500)) AS Phase,
       CAST(NULL AS NVARCHAR(500)) AS Piping,
       CAST(NULL AS NVARCHAR(500)) AS Plumbling,
       CAST(NULL AS NVARCHAR(500)) AS Process,
       e.ProjectControl_BUCode,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobStatus,
       e.ProjectControl_JobType,
       e.ProjectControl_LeadByName,
       e.ProjectControl_ProjectManager,
       CAST(NULL AS NVARCHAR(500)) AS ProjectControl_TDCManager
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_Report_DocumentationTakeoverReport
AS
SELECT CAST(NULL AS DECIMAL(18,2)) AS BUILT_HC_A1_Pages,
       CAST(NULL AS NVARCHAR(500)) AS BUILT_Hard_Copy,
       CAST(NULL AS NVARCHAR(500)) AS BUILT_Native_in_DCTM,
       CAST(NULL AS NVARCHAR(500)) AS BUILT_Native_in_X_Drive,
       CAST(NULL AS NVARCHAR(500)) AS BUILT_PDF_in_DCTM,
       CAST(NULL AS NVARCHAR(500)) AS BUILT_PDF_in_X_Drive,
       CAST(NULL AS NVARCHAR(500)) AS Construction_Hard_Copy,
       CAST(NULL AS NVARCHAR(500)) AS Construction_PDF_in_X_Drive,
       CAST(NULL AS DECIMAL(18,2)) AS IFC_HC_A1_Pages,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Hard_Copy,
       CAST(NULL AS NVARCHAR(500)) AS IFC_Native_in_X_Drive,
       CAST(NULL AS NVARCHAR(500)) AS IFC_PDF_in_DCTM,
       CAST(NULL AS NVARCHAR(500)) AS IFC_PDF_in_X_Drive,
       e.ProjectControl_BUCode,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobStatus,
       CAST(NULL AS NVARCHAR(500)) AS Vendor_Hard_Copy,
       CAST(NULL AS NVARCHAR(500)) AS Vendor_Native_in_DCTM,
       CAST(NULL AS NVARCHAR(500)) AS Vendor_Native_in_X_Drive,
       CAST(NULL AS NVARCHAR(500)) AS Vendor_PDF_in_DCTM,
       CAST(NULL AS NVARCHAR(500)) AS Vendor_PDF_in_X_Drive
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_Report_PermitGeneral
AS
SELECT CAST(NULL AS NVARCHAR(500)) AS CMStart,
       CAST(NULL AS NVARCHAR(500)) AS ConstPermit,
       CAST(NULL AS NVARCHAR(500)) AS EnergySaving,
       CAST(NULL AS NVARCHAR(500)) AS EnvAssess,
       CAST(NULL AS NVARCHAR(500)) AS EnvFinalAcc,
       CAST(NULL AS NVARCHAR(500)) AS FFDesginReview,
       CAST(NULL AS NVARCHAR(500)) AS FFFinalAcc,
       CAST(NULL AS NVARCHAR(500)) AS MC,
       CAST(NULL AS NVARCHAR(500)) AS PType,
       CAST(NULL AS NVARCHAR(500)) AS PlanningPermit,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobTitle,
       e.ProjectControl_ProjectManager,
       CAST(NULL AS NVARCHAR(500)) AS ProjectRegistr,
       CAST(NULL AS NVARCHAR(500)) AS SafetyConReview,
       CAST(NULL AS NVARCHAR(500)) AS SafetyDesginReview,
       CAST(NULL AS NVARCHAR(500)) AS SafetyFinalAcc,
       CAST(NULL AS NVARCHAR(500)) AS Usin
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_Report_Permit_PressurePipingVesse
AS
SELECT CAST(NULL AS NVARCHAR(500)) AS ArchiveAccep,
       CAST(NULL AS NVARCHAR(500)) AS PType,
       CAST(NULL AS NVARCHAR(500)) AS PressurePiping,
       CAST(NULL AS NVARCHAR(500)) AS PressureVessel,
       e.ProjectControl_JobNo,
       e.ProjectControl_JobTitle,
       e.ProjectControl_ProjectManager,
       CAST(NULL AS NVARCHAR(500)) AS SQIB,
       CAST(NULL AS NVARCHAR(500)) AS ThrdConstJian
FROM dbo.Editor_EProject AS e
GO

CREATE VIEW dbo.View_Report_ProjectCostReport
AS
SELECT e.ProjectControl_JobNo,
       CAST(NULL AS NVARCHAR(500)) AS Monthly,
       e.ProjectControl_JobType,
       e.ProjectControl_BUCode,
       e.ProjectControl_JobTitle,
       CAST(NULL AS DECIMAL(18,2)) AS OrginalBudget,
       CAST(NULL AS DECIMAL(18,2)) AS ActualCost,
       CAST(NULL AS DECIMAL(18,2)) AS Committeds,
       CAST(NULL AS NVARCHAR(500)) AS CostCompetedRate,
       e.ProjectControl_ProjectManager,
       e.ProjectControl_ConstManager,
       e.ProjectControl_JobStatus,
       CONVERT(NVARCHAR(10), e.PM_MA_ProjectApproval, 23) AS PM_MA_ProjectApproval
FROM dbo.Editor_EProject AS e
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
SELECT e.ProjectControl_JobNo, e.ProjectControl_JobType, e.ProjectControl_JobTitle, e.ProjectControl_JobStatus, e.ProjectControl_BUCode,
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
