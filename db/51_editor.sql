-- EditorManage (area concerns, CM, cost reports, FCR log, key quantities, project detail): the columns of
-- Editor_EProject its pages use, the editors' tables (mapped by Model/Editor.cs), the key quantity list procedure
ALTER TABLE dbo.Editor_EProject ADD CAPEXPlanNo NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CM_CC_RevisedEndIsAct BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CM_CC_RevisedStartIsAct BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CM_CM_RevisedEndIsAct BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CM_CM_RevisedStartIsAct BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CM_Date_of_Registration DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CM_FC DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CM_KickOffMetting DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CM_Punch_CKilledDate DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CM_Remarks_Procurement NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CreateDate DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CreatePerson NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Budget DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Delaybypersonel1 NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Delaybypersonel2 NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Delaybypersonel3 NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Delaybyteam1 NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Delaybyteam2 NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Delaybyteam3 NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_EHSReview_Files DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_EHSReview_Meeting DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Estimate_Worksheet DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_PlanEHSReview_Files DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Plan_IFC DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Remark1 NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Remark2 NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Remark3 NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_TecoAlarm_Study DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD OutSourceType NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_Critical NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_General_CostToComplete DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_LLEP_RevisedEndIsAct BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_LLEP_RevisedStartIsAct BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_MA_JobReveive DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_MA_KickOffMeeting DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_MA_SR DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_PP_PressurePiping DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_PP_PressureVessel DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_PP_SQIB DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_Planning_Approval DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_Pre_Approval DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_PressurePipingChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_PressureVesselChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_ReasonForCritical NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_SQIBChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_Study_EndDate DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_Study_StartDate DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PA_ConstPermit DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PA_EnvFinalACC DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PA_FFFinalACC DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PA_SafetyFinalACC DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PPA_EnergySaving DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PPA_EnvAssess DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PPA_FFDesignReview DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PPA_PlanningPermit DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PPA_ProjectRegistration DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PPA_SafetyConRev DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PPA_SafetyDesignRev DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_3rdConstJian DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_3rdConstJianChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_ArchiveAccep DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_ArchiveAccepChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_ConstPermit DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_ConstPermitChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_EnergySaving DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_EnergySavingChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_EnvAssess DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_EnvAssessChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_EnvFinalAcc DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_EnvFinalAccChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_FFDesginReview DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_FFDesginReviewChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_FFFinalAcc DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_FFFinalAccChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_PlanningPermit DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_PlanningPermitChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_ProjectRegistr DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_ProjectRegistrChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_SafetyConReview DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_SafetyConReviewChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_SafetyDesginReview DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_SafetyDesginReviewChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_SafetyFinalAcc DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Permit_PS_SafetyFinalAccChecked BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_Actual DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_BC_CloseDate DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CI_CivilName NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CI_ElectricalName NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CI_EquipmentName NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CI_InstrumentName NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CI_ProcessName NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_ChangedBudget DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_ClosedDate DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CommittedPRPO DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CommittedSSRs DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CostEffectvitity NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_EMManager NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_FilesLink NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_LeadBy NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_MS_ResourcePlanReceived DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_MS_SR DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_NetworkDate DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_NotesLink NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_OperationRep NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_OperationRepId NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_PVIPrediction DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_ProjectType NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_RFSU_CloseDate DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_Remarks NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD SQIB_PressurePiping DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD SQIB_PressureVessel DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD SQIB_SQIB DATETIME NULL
GO
CREATE TABLE dbo.Editor_AreaConcern (
    AreaConcernId NVARCHAR(50) NOT NULL,
    EProjectId NVARCHAR(50) NULL,
    SN NVARCHAR(500) NULL,
    EntryDate DATETIME NULL,
    CreatedById NVARCHAR(50) NULL,
    CreatedByName NVARCHAR(500) NULL,
    CategoryCauseId NVARCHAR(50) NULL,
    CategoryCauseName NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Editor_AreaConcern PRIMARY KEY (AreaConcernId)
)
GO
CREATE TABLE dbo.Editor_FCRLog (
    FCRLogId NVARCHAR(50) NOT NULL,
    EProjectId NVARCHAR(50) NULL,
    FCRNo NVARCHAR(500) NULL,
    DisciplineId NVARCHAR(50) NULL,
    DisciplineName NVARCHAR(500) NULL,
    CategoryId NVARCHAR(50) NULL,
    CategoryName NVARCHAR(500) NULL,
    Initiator NVARCHAR(500) NULL,
    InitiatorName NVARCHAR(500) NULL,
    DesignReason NVARCHAR(500) NULL,
    CDIId NVARCHAR(50) NULL,
    CDIName NVARCHAR(500) NULL,
    TDCRecDate DATETIME NULL,
    FCRIssueDate DATETIME NULL,
    ConReturnDate DATETIME NULL,
    CostYorN NVARCHAR(500) NULL,
    CostCNY DECIMAL(18,4) NULL,
    SchYorN NVARCHAR(500) NULL,
    SchDays DECIMAL(18,4) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Editor_FCRLog PRIMARY KEY (FCRLogId)
)
GO
CREATE TABLE dbo.Editor_KeyQuantity (
    KeyQuantityId NVARCHAR(50) NOT NULL,
    EProjectId NVARCHAR(50) NULL,
    Type NVARCHAR(500) NULL,
    Identifier NVARCHAR(500) NULL,
    Descipline NVARCHAR(500) NULL,
    QuantityDesctiption NVARCHAR(500) NULL,
    PlanMHRsUnit DECIMAL(18,4) NULL,
    InputQuantity DECIMAL(18,4) NULL,
    PlanMHRs DECIMAL(18,4) NULL,
    CONSTRAINT PK_Editor_KeyQuantity PRIMARY KEY (KeyQuantityId)
)
GO
CREATE TABLE dbo.Editor_CM_HTD (
    HTDID NVARCHAR(50) NOT NULL,
    EProjectId NVARCHAR(50) NULL,
    ContractorId NVARCHAR(50) NULL,
    Discipline NVARCHAR(500) NULL,
    ReceiveDate DATETIME NULL,
    Status NVARCHAR(500) NULL,
    CONSTRAINT PK_Editor_CM_HTD PRIMARY KEY (HTDID)
)
GO
CREATE TABLE dbo.Editor_TDC (
    TDCId NVARCHAR(50) NOT NULL,
    EProjectId NVARCHAR(50) NULL,
    Type NVARCHAR(500) NULL,
    Disc NVARCHAR(500) NULL,
    A1Pages NVARCHAR(500) NULL,
    ReceiveHC DATETIME NULL,
    ReceivePDF DATETIME NULL,
    ReceiveNative DATETIME NULL,
    PublishPDF DATETIME NULL,
    PublishNative DATETIME NULL,
    ToPlant DATETIME NULL,
    ToCHA DATETIME NULL,
    InputDate DATETIME NULL,
    Remarks NVARCHAR(MAX) NULL,
    IsSync BIT NULL,
    CONSTRAINT PK_Editor_TDC PRIMARY KEY (TDCId)
)
GO
CREATE TABLE dbo.Editor_LessonsLearned (
    LessonsLearnedId NVARCHAR(50) NOT NULL,
    EProjectId NVARCHAR(50) NULL,
    Id NVARCHAR(50) NULL,
    JobNo NVARCHAR(500) NULL,
    PostBy NVARCHAR(500) NULL,
    EntryDate DATETIME NULL,
    AppliedDiscip NVARCHAR(500) NULL,
    Stage NVARCHAR(500) NULL,
    Keyword NVARCHAR(500) NULL,
    Description NVARCHAR(MAX) NULL,
    RootCause NVARCHAR(MAX) NULL,
    LessonLearned NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Editor_LessonsLearned PRIMARY KEY (LessonsLearnedId)
)
GO
CREATE TABLE dbo.Editor_Punch (
    PunchId NVARCHAR(50) NOT NULL,
    EProjectId NVARCHAR(50) NULL,
    TagNo NVARCHAR(500) NULL,
    ClassId NVARCHAR(50) NULL,
    ClassName NVARCHAR(500) NULL,
    DisciplineId NVARCHAR(50) NULL,
    DisciplineName NVARCHAR(500) NULL,
    Area NVARCHAR(500) NULL,
    Description NVARCHAR(MAX) NULL,
    ActionType NVARCHAR(500) NULL,
    RespUnitPerson NVARCHAR(500) NULL,
    BYC_Person NVARCHAR(500) NULL,
    InitiatedByDate DATETIME NULL,
    InitiatedByName NVARCHAR(500) NULL,
    ResiedById NVARCHAR(50) NULL,
    ResiedByName NVARCHAR(500) NULL,
    PlanedFinishDate DATETIME NULL,
    CTECheckerId NVARCHAR(50) NULL,
    CTECheckerName NVARCHAR(500) NULL,
    CTECheckDate DATETIME NULL,
    OwnerCheckerId NVARCHAR(50) NULL,
    OwnerCheckDate DATETIME NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Editor_Punch PRIMARY KEY (PunchId)
)
GO
-- The key quantities of a project with the name of their type and the hours booked on their discipline
CREATE PROCEDURE dbo.Proc_KeyQuantityLists
    @eprojectId NVARCHAR(50)
AS
BEGIN
    SELECT k.KeyQuantityId, k.EProjectId, k.Type, c.ConstText AS TypeName, k.Identifier, k.Descipline,
           k.QuantityDesctiption, k.PlanMHRsUnit, k.InputQuantity, k.PlanMHRs,
           (SELECT SUM(a.Hours) FROM dbo.ManHours_Actual AS a WHERE a.EProjectId = k.EProjectId AND a.Discipline = k.Descipline) AS ActualMHRs
    FROM dbo.Editor_KeyQuantity AS k
    LEFT JOIN dbo.Sys_Const AS c ON c.GroupId = 'KeyQuantityType' AND c.ConstValue = k.Type
    WHERE k.EProjectId = @eprojectId
    ORDER BY k.Identifier, k.Descipline
END
GO
