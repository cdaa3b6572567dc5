-- Man hours, resource plans and design inputs (src/ManHours, src/ResourcePlan, src/Design, Common/MainHandler.ashx).

CREATE TABLE dbo.ManHours_Plan (
    ManHoursPlanId NVARCHAR(50) NOT NULL,
    ResourcePlanId NVARCHAR(50) NULL,
    EProjectId NVARCHAR(50) NULL,
    DisciplineId NVARCHAR(50) NULL,
    Discipline NVARCHAR(500) NULL,
    EngineerId NVARCHAR(50) NULL,
    EngineerName NVARCHAR(500) NULL,
    Roles NVARCHAR(500) NULL,
    Account NVARCHAR(500) NULL,
    ManHours INT NULL,
    AccountDisabled INT NULL,
    IsClose INT NULL,
    CONSTRAINT PK_ManHours_Plan PRIMARY KEY (ManHoursPlanId)
)
GO
CREATE TABLE dbo.ManHours_PlanDetail (
    ManHoursPlanDetailId NVARCHAR(50) NOT NULL,
    PlanManHoursId NVARCHAR(50) NULL,
    EProjectId NVARCHAR(50) NULL,
    UserId NVARCHAR(50) NULL,
    UserName NVARCHAR(500) NULL,
    DateMonth DATETIME NULL,
    Hour FLOAT NULL,
    CONSTRAINT PK_ManHours_PlanDetail PRIMARY KEY (ManHoursPlanDetailId)
)
GO
CREATE TABLE dbo.ManHours_Actual (
    ManHoursActualId NVARCHAR(50) NOT NULL,
    ManHoursPlanId NVARCHAR(50) NULL,
    ResourcePlanId NVARCHAR(50) NULL,
    EProjectId NVARCHAR(50) NULL,
    Type NVARCHAR(500) NULL,
    Description NVARCHAR(MAX) NULL,
    DisciplineId NVARCHAR(50) NULL,
    Discipline NVARCHAR(500) NULL,
    UserId NVARCHAR(50) NULL,
    UserName NVARCHAR(500) NULL,
    Roles NVARCHAR(500) NULL,
    Account NVARCHAR(500) NULL,
    Month DATETIME NULL,
    Hours FLOAT NULL,
    Itype NVARCHAR(500) NULL,
    ManHoursDate NVARCHAR(500) NULL,
    CONSTRAINT PK_ManHours_Actual PRIMARY KEY (ManHoursActualId)
)
GO
CREATE TABLE dbo.Resource_Plan (
    ResourcePlanId NVARCHAR(50) NOT NULL,
    EProjectId NVARCHAR(50) NULL,
    WO NVARCHAR(500) NULL,
    ProjectApproval_Sch_Start DATETIME NULL,
    ProjectApproval_Sch_NotApplicable BIT NULL,
    Detail_Eng_Civil_Sch_Start DATETIME NULL,
    Detail_Eng_Civil_Sch_End DATETIME NULL,
    Detail_Eng_Civil_Sch_NotApplicable BIT NULL,
    Detail_Eng_Mech_EI_Sch_Start DATETIME NULL,
    Detail_Eng_Mech_EI_Sch_End DATETIME NULL,
    Detail_Eng_Mech_EI_Sch_NotApplicable BIT NULL,
    LLE_Procurement_Sch_Start DATETIME NULL,
    LLE_Procurement_Sch_End DATETIME NULL,
    LLE_Procurement_Sch_NotApplicable BIT NULL,
    Const_Civil_Sch_Start DATETIME NULL,
    Const_Civil_Sch_End DATETIME NULL,
    Const_Civil_Sch_NotApplicable BIT NULL,
    Const_Mech_EI_Start DATETIME NULL,
    Const_Mech_EI_End DATETIME NULL,
    Const_Mech_EI_NotApplicable BIT NULL,
    MC_Sch_Start DATETIME NULL,
    MC_Sch_NotApplicable BIT NULL,
    Phase NVARCHAR(500) NULL,
    Design NVARCHAR(500) NULL,
    Procurement NVARCHAR(500) NULL,
    Construction NVARCHAR(500) NULL,
    IsClose INT NULL,
    CountNum INT NULL,
    CreateDate DATETIME NULL,
    CONSTRAINT PK_Resource_Plan PRIMARY KEY (ResourcePlanId)
)
GO
CREATE TABLE dbo.Resource_PlanDetail (
    ResourcePlanDetailId NVARCHAR(50) NOT NULL,
    ResourcePlanId NVARCHAR(50) NULL,
    EProjectId NVARCHAR(50) NULL,
    DisciplinesWBSId NVARCHAR(50) NULL,
    DisciplinesWBSCode NVARCHAR(500) NULL,
    DisciplinesWBSName NVARCHAR(500) NULL,
    WBS NVARCHAR(500) NULL,
    DesignersId NVARCHAR(50) NULL,
    Ratio1 DECIMAL(18,2) NULL,
    ManHours1 DECIMAL(18,2) NULL,
    CheckersId NVARCHAR(50) NULL,
    Ratio2 DECIMAL(18,2) NULL,
    ManHours2 DECIMAL(18,2) NULL,
    ApproversId NVARCHAR(50) NULL,
    Ratio3 DECIMAL(18,2) NULL,
    ManHours3 DECIMAL(18,2) NULL,
    LeadersId NVARCHAR(50) NULL,
    Ratio4 DECIMAL(18,2) NULL,
    ManHours4 DECIMAL(18,2) NULL,
    Types NVARCHAR(500) NULL,
    ISort INT NULL,
    Sch_Start DATETIME NULL,
    Sch_End DATETIME NULL,
    CONSTRAINT PK_Resource_PlanDetail PRIMARY KEY (ResourcePlanDetailId)
)
GO
CREATE TABLE dbo.Editor_PM (
    PMId NVARCHAR(50) NOT NULL,
    EProjectId NVARCHAR(50) NULL,
    DisciplinesWBSCode NVARCHAR(500) NULL,
    DisciplinesWBSName NVARCHAR(500) NULL,
    WBS NVARCHAR(500) NULL,
    SchStart DATETIME NULL,
    SchEnd DATETIME NULL,
    RevisedStart DATETIME NULL,
    RevisedEnd DATETIME NULL,
    CONSTRAINT PK_Editor_PM PRIMARY KEY (PMId)
)
GO
CREATE TABLE dbo.Design_Input (
    DesignInputId NVARCHAR(50) NOT NULL,
    EProjectId NVARCHAR(50) NULL,
    DesignRectId NVARCHAR(50) NULL,
    DesignInputChName NVARCHAR(500) NULL,
    DesignInputEnName NVARCHAR(500) NULL,
    DesignInputNo NVARCHAR(500) NULL,
    IssuedDiscipline NVARCHAR(500) NULL,
    IssuedDisciplineCode NVARCHAR(500) NULL,
    ReceivedDiscipline NVARCHAR(500) NULL,
    ReceivedDisciplineCode NVARCHAR(500) NULL,
    IssuedMan NVARCHAR(500) NULL,
    ReceivedMan NVARCHAR(500) NULL,
    PlanStartDate DATETIME NULL,
    PlanEndDate DATETIME NULL,
    ActStartDate DATETIME NULL,
    ActEndDate DATETIME NULL,
    IsComplete BIT NULL,
    CONSTRAINT PK_Design_Input PRIMARY KEY (DesignInputId)
)
GO
CREATE TABLE dbo.Design_Notice (
    DesignNoticeId NVARCHAR(50) NOT NULL,
    DesignInputId NVARCHAR(50) NULL,
    Sup_DesignNoticeId NVARCHAR(50) NULL,
    DesignStage NVARCHAR(500) NULL,
    MutualIssuedNo NVARCHAR(500) NULL,
    MutualIssuedName NVARCHAR(500) NULL,
    MutualIssuedDef NVARCHAR(MAX) NULL,
    PlanMutualIssuedDate DATETIME NULL,
    ActMutualIssuedDate DATETIME NULL,
    IsNeedConfirm BIT NULL,
    ConfirmResult NVARCHAR(MAX) NULL,
    IssuedMan NVARCHAR(500) NULL,
    ReceivedMan NVARCHAR(500) NULL,
    ReceivedManDef NVARCHAR(MAX) NULL,
    ProjectManagerId NVARCHAR(50) NULL,
    Flag NVARCHAR(500) NULL,
    CONSTRAINT PK_Design_Notice PRIMARY KEY (DesignNoticeId)
)
GO
CREATE TABLE dbo.Design_NoticeFlow (
    NoticeFlowId NVARCHAR(50) NOT NULL,
    DesignNoticeId NVARCHAR(50) NULL,
    SubmitMan NVARCHAR(500) NULL,
    SubmitStep NVARCHAR(500) NULL,
    HandleState NVARCHAR(500) NULL,
    HandleIdea NVARCHAR(MAX) NULL,
    SubmitDate DATETIME NULL,
    CONSTRAINT PK_Design_NoticeFlow PRIMARY KEY (NoticeFlowId)
)
GO
CREATE TABLE dbo.Design_Rect_Init (
    DesignRectId INT NOT NULL,
    DesignInputChName NVARCHAR(500) NULL,
    DesignInputEnName NVARCHAR(500) NULL,
    DesignInputNo NVARCHAR(500) NULL,
    IssuedDiscipline NVARCHAR(500) NULL,
    IssuedDisciplineCode NVARCHAR(500) NULL,
    CONSTRAINT PK_Design_Rect_Init PRIMARY KEY (DesignRectId)
)
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_JobType NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_JobStatus NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_LeadByName NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_MOCFormNo NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_ProjectManagerId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_ConstManagerId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_EMManagerId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_Account NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_NetworkNo NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CI_Civil NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CI_Electrical NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CI_Equipment NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CI_Instrument NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_CI_Process NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_MS_Approval DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_MS_Close DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_Revised_MC_Date DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ProjectControl_PC_CancelDate DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD Job_Hold DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_General_CDI NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_General_Priority NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD PM_General_Category NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD StudyWo NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD CTEInvolved NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Editor_EProject ADD DesignInputIsFile BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD DesignPlanIsComplete BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD DesignDocumentIsConfirm BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD IsNewCreate BIT NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ModifyDate DATETIME NULL
GO
ALTER TABLE dbo.Editor_EProject ADD ModifyPerson NVARCHAR(500) NULL
GO
