-- HJGL welding management (src/HJGL/WeldingManage): pipelines, joints, daily weld reports, test batches and
-- points, testing requests, repairs, procedure qualifications and process cards (mapped by the Model/ entities
-- of the same names). Columns added to tables that earlier files created come as ALTER TABLE.


CREATE TABLE dbo.AuditFlowApprove (
    AuditFlowApproveId NVARCHAR(50) NOT NULL,
    HandleDate DATETIME NULL,
    HandleStep INT NULL,
    HandleUser NVARCHAR(500) NULL,
    IsAgree BIT NULL,
    MenuId NVARCHAR(500) NULL,
    MyOpinions NVARCHAR(MAX) NULL,
    ToKey NVARCHAR(500) NULL,
    CONSTRAINT PK_AuditFlowApprove PRIMARY KEY (AuditFlowApproveId)
)
GO

ALTER TABLE dbo.HJGL_BO_Batch ADD
    BatchCloseDate DATETIME NULL,
    BatchCondition NVARCHAR(MAX) NULL,
    BatchIsClosed BIT NULL,
    BatchStartDate DATETIME NULL,
    ExecStandardId NVARCHAR(500) NULL,
    ISC_ID NVARCHAR(500) NULL,
    ISO_ID NVARCHAR(500) NULL,
    InstallationId NVARCHAR(500) NULL,
    IsSpecial BIT NULL,
    SER_ID NVARCHAR(500) NULL,
    STE_ID NVARCHAR(500) NULL,
    TestPackage NVARCHAR(500) NULL,
    WED_ID NVARCHAR(500) NULL
GO

ALTER TABLE dbo.HJGL_BO_BatchDetail ADD
    CheckAddress NVARCHAR(500) NULL,
    Checker NVARCHAR(500) NULL,
    ConfirmDate DATETIME NULL,
    IsVI BIT NULL,
    JOT_ID NVARCHAR(500) NULL,
    NDT NVARCHAR(500) NULL,
    PointDate DATETIME NULL,
    PointType NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    ReportFeedback DATETIME NULL,
    ToRepairId NVARCHAR(500) NULL,
    VICheckDate DATETIME NULL
GO

CREATE TABLE dbo.HJGL_BO_PreWeldReportMain (
    PreWeldReportId NVARCHAR(50) NOT NULL,
    AuditDate DATETIME NULL,
    ProjectId NVARCHAR(500) NULL,
    AuditMan NVARCHAR(500) NULL,
    ISO_ID NVARCHAR(500) NULL,
    JOT_ID NVARCHAR(500) NULL,
    JOT_CellWelderID NVARCHAR(500) NULL,
    JOT_Dia DECIMAL(18,4) NULL,
    JOT_FloorWelderID NVARCHAR(500) NULL,
    JOT_JointAttribute NVARCHAR(500) NULL,
    JOT_Location NVARCHAR(500) NULL,
    JOT_Sch DECIMAL(18,4) NULL,
    JOT_WeldDate DATETIME NULL,
    JOT_WeldMat NVARCHAR(500) NULL,
    JOT_WeldSilk NVARCHAR(500) NULL,
    WLO_CodeID NVARCHAR(500) NULL,
    WME_ID NVARCHAR(500) NULL,
    JOT_Size NVARCHAR(500) NULL,
    JOT_Remark NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    WelderHardMan NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BO_PreWeldReportMain PRIMARY KEY (PreWeldReportId)
)
GO

CREATE TABLE dbo.HJGL_BO_QualityRating (
    QualityRatingId NVARCHAR(50) NOT NULL,
    ISO_ID NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BO_QualityRating PRIMARY KEY (QualityRatingId)
)
GO

CREATE TABLE dbo.HJGL_BO_QualityRatingRepair (
    QualityRatingRepairId NVARCHAR(50) NOT NULL,
    CH_RepairItemId NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BO_QualityRatingRepair PRIMARY KEY (QualityRatingRepairId)
)
GO

ALTER TABLE dbo.HJGL_BO_WeldReportMain ADD
    BSU_ID NVARCHAR(500) NULL,
    CHT_TableDate DATETIME NULL,
    CHT_Tabler NVARCHAR(500) NULL,
    JOT_Remark NVARCHAR(MAX) NULL
GO

CREATE TABLE dbo.HJGL_BS_Component (
    COM_ID NVARCHAR(50) NOT NULL,
    COM_Code NVARCHAR(500) NULL,
    COM_Name NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BS_Component PRIMARY KEY (COM_ID)
)
GO

ALTER TABLE dbo.HJGL_BS_JointType ADD
    JOYT_ShortName NVARCHAR(500) NULL
GO

CREATE TABLE dbo.HJGL_BS_MaterialStandard (
    MaterialStandardId NVARCHAR(50) NOT NULL,
    MaterialStandardCode NVARCHAR(500) NULL,
    MaterialStandardName NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BS_MaterialStandard PRIMARY KEY (MaterialStandardId)
)
GO

CREATE TABLE dbo.HJGL_BS_SchTab (
    BST_ID NVARCHAR(50) NOT NULL,
    BST_Dia DECIMAL(18,4) NULL,
    BST_Inch DECIMAL(18,4) NULL,
    CONSTRAINT PK_HJGL_BS_SchTab PRIMARY KEY (BST_ID)
)
GO

CREATE TABLE dbo.HJGL_BS_Service (
    SER_ID NVARCHAR(50) NOT NULL,
    SER_Code NVARCHAR(500) NULL,
    SER_Name NVARCHAR(500) NULL,
    SER_Abbreviate NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BS_Service PRIMARY KEY (SER_ID)
)
GO

CREATE TABLE dbo.HJGL_CH_HardTestReportItem (
    CH_HardTestReportItemID NVARCHAR(50) NOT NULL,
    JOT_ID NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_CH_HardTestReportItem PRIMARY KEY (CH_HardTestReportItemID)
)
GO

CREATE TABLE dbo.HJGL_CH_HotProessResult (
    HotProessResultId NVARCHAR(50) NOT NULL,
    HotProessTrustId NVARCHAR(500) NULL,
    JOT_ID NVARCHAR(500) NULL,
    ProessTypes NVARCHAR(500) NULL,
    IsOK BIT NULL,
    CONSTRAINT PK_HJGL_CH_HotProessResult PRIMARY KEY (HotProessResultId)
)
GO

CREATE TABLE dbo.HJGL_CH_HotProessTrustItem (
    HotProessTrustItemId NVARCHAR(50) NOT NULL,
    JOT_ID NVARCHAR(500) NULL,
    TrustItemID NVARCHAR(500) NULL,
    ProessTypes NVARCHAR(500) NULL,
    TrustDate DATETIME NULL,
    HotProessTrustId NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_CH_HotProessTrustItem PRIMARY KEY (HotProessTrustItemId)
)
GO

CREATE TABLE dbo.HJGL_CH_Repair (
    CH_RepairID NVARCHAR(50) NOT NULL,
    BatchId NVARCHAR(500) NULL,
    CH_AcceptGrade NVARCHAR(500) NULL,
    CH_ItemName NVARCHAR(500) NULL,
    CH_NDTCriteria NVARCHAR(500) NULL,
    CH_RepairNo NVARCHAR(500) NULL,
    CH_SlopeType NVARCHAR(500) NULL,
    CH_Tabler NVARCHAR(500) NULL,
    CH_TrustType NVARCHAR(500) NULL,
    CH_TrustUnit NVARCHAR(500) NULL,
    CH_WeldMethod NVARCHAR(500) NULL,
    ISO_ID NVARCHAR(500) NULL,
    InstallationId NVARCHAR(500) NULL,
    JOT_ID NVARCHAR(500) NULL,
    NDT_ID NVARCHAR(500) NULL,
    ProjectId NVARCHAR(500) NULL,
    RepairTrustDate DATETIME NULL,
    TrustItemID NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_CH_Repair PRIMARY KEY (CH_RepairID)
)
GO

CREATE TABLE dbo.HJGL_CH_RepairItem (
    CH_RepairItemId NVARCHAR(50) NOT NULL,
    CH_RepairID NVARCHAR(500) NULL,
    CheckPerson NVARCHAR(500) NULL,
    CheckPlace NVARCHAR(500) NULL,
    DefectNature NVARCHAR(500) NULL,
    ExtendedNum NVARCHAR(500) NULL,
    FilmNum NVARCHAR(500) NULL,
    JOT_ID NVARCHAR(500) NULL,
    RepairItemRecordId NVARCHAR(500) NULL,
    States NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_CH_RepairItem PRIMARY KEY (CH_RepairItemId)
)
GO

CREATE TABLE dbo.HJGL_CH_RepairItemRecord (
    RepairItemRecordId NVARCHAR(50) NOT NULL,
    IsPrint BIT NULL,
    JOT_ID NVARCHAR(500) NULL,
    PrintDate DATETIME NULL,
    PrintMan NVARCHAR(500) NULL,
    BatchId NVARCHAR(500) NULL,
    ConfirmDate DATETIME NULL,
    FilmNum NVARCHAR(500) NULL,
    IsWeld BIT NULL,
    JOT_CellWelder NVARCHAR(500) NULL,
    JOT_FloorWelder NVARCHAR(500) NULL,
    NDT_ID NVARCHAR(500) NULL,
    RepairMark NVARCHAR(500) NULL,
    TrustItemID NVARCHAR(500) NULL,
    TrustRemark NVARCHAR(MAX) NULL,
    WeldDate DATETIME NULL,
    ProjectId NVARCHAR(500) NULL,
    ISO_ID NVARCHAR(500) NULL,
    DefectNature NVARCHAR(500) NULL,
    ConstructionPerson NVARCHAR(500) NULL,
    FeedbackDate DATETIME NULL,
    CONSTRAINT PK_HJGL_CH_RepairItemRecord PRIMARY KEY (RepairItemRecordId)
)
GO

ALTER TABLE dbo.HJGL_CH_Trust ADD
    CH_AcceptGrade NVARCHAR(500) NULL,
    CH_NDTCriteria NVARCHAR(500) NULL,
    CH_NDTMethod NVARCHAR(500) NULL,
    CH_NDTRate NVARCHAR(500) NULL,
    CH_Remark NVARCHAR(MAX) NULL,
    CH_SlopeType NVARCHAR(500) NULL,
    CH_TrustCode NVARCHAR(500) NULL,
    CH_TrustDate DATETIME NULL,
    CH_TrustMan NVARCHAR(500) NULL,
    CH_TrustType NVARCHAR(500) NULL,
    CH_TrustUnit NVARCHAR(500) NULL,
    CH_WeldMethod NVARCHAR(500) NULL,
    Flag INT NULL,
    InstallationId NVARCHAR(500) NULL,
    ProjectId NVARCHAR(500) NULL,
    RepairItemRecordId NVARCHAR(500) NULL
GO

CREATE TABLE dbo.HJGL_CH_TrustItem (
    CH_TrustItemID NVARCHAR(50) NOT NULL,
    BatchDetailId NVARCHAR(500) NULL,
    CH_Remark NVARCHAR(MAX) NULL,
    CH_TrustID NVARCHAR(500) NULL,
    JOT_ID NVARCHAR(500) NULL,
    States NVARCHAR(500) NULL,
    FeedbackDate DATETIME NULL,
    CONSTRAINT PK_HJGL_CH_TrustItem PRIMARY KEY (CH_TrustItemID)
)
GO

CREATE TABLE dbo.HJGL_HotProess (
    HotProessId NVARCHAR(50) NOT NULL,
    HotProessNo NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_HotProess PRIMARY KEY (HotProessId)
)
GO

ALTER TABLE dbo.HJGL_PW_IsoInfo ADD
    ISC_ID NVARCHAR(500) NULL,
    ISO_DesignPress DECIMAL(18,4) NULL,
    ISO_DesignTemperature DECIMAL(18,4) NULL,
    ISO_Dia DECIMAL(18,4) NULL,
    ISO_Executive NVARCHAR(500) NULL,
    ISO_Insulator NVARCHAR(500) NULL,
    ISO_Paint NVARCHAR(500) NULL,
    ISO_Remark NVARCHAR(MAX) NULL,
    ISO_Sch DECIMAL(18,4) NULL,
    ISO_TestPress DECIMAL(18,4) NULL,
    IsHot NVARCHAR(500) NULL,
    IsHotType NVARCHAR(500) NULL,
    Joty_B_Level NVARCHAR(500) NULL,
    Joty_B_Rate NVARCHAR(500) NULL,
    Joty_C_Level NVARCHAR(500) NULL,
    Joty_C_Rate NVARCHAR(500) NULL,
    Joty_D_Level NVARCHAR(500) NULL,
    Joty_D_Rate NVARCHAR(500) NULL,
    LeakageTest NVARCHAR(500) NULL,
    MaterialStandardId NVARCHAR(500) NULL,
    OperatingPressure NVARCHAR(500) NULL,
    OperatingTemperature NVARCHAR(500) NULL,
    PipeLineClass NVARCHAR(500) NULL,
    PipeLineLength DECIMAL(18,4) NULL,
    PressureTestPackageNo NVARCHAR(500) NULL,
    SER_ID NVARCHAR(500) NULL,
    TestCategoryNum NVARCHAR(500) NULL,
    ISO_Specification NVARCHAR(500) NULL,
    ISO_TestTemperature NVARCHAR(500) NULL,
    FileName NVARCHAR(500) NULL
GO

ALTER TABLE dbo.HJGL_PW_JointInfo ADD
    TrustNDT NVARCHAR(500) NULL,
    TrustCode NVARCHAR(500) NULL,
    TrustDate DATETIME NULL,
    PointType NVARCHAR(500) NULL,
    RT_States NVARCHAR(500) NULL,
    PT_States NVARCHAR(500) NULL,
    MT_States NVARCHAR(500) NULL,
    UT_States NVARCHAR(500) NULL,
    PAUT_States NVARCHAR(500) NULL,
    Sort1 NVARCHAR(500) NULL,
    Sort2 INT NULL,
    Sort3 NVARCHAR(500) NULL,
    Sort4 INT NULL,
    Sort5 INT NULL
GO

CREATE TABLE dbo.HJGL_PW_ProcedureImageManage (
    ImageId NVARCHAR(50) NOT NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    ImageContent NVARCHAR(MAX) NULL,
    JOTY_ID NVARCHAR(500) NULL,
    JST_ID NVARCHAR(500) NULL,
    Thickness DECIMAL(18,4) NULL,
    WME_ID NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_PW_ProcedureImageManage PRIMARY KEY (ImageId)
)
GO

CREATE TABLE dbo.HJGL_PW_WeldingProcedure (
    WeldingProcedureId NVARCHAR(50) NOT NULL,
    CardNum NVARCHAR(500) NULL,
    Description NVARCHAR(MAX) NULL,
    Diameter NVARCHAR(500) NULL,
    ElectricCurrent NVARCHAR(500) NULL,
    GasComponent NVARCHAR(500) NULL,
    GasFlow NVARCHAR(500) NULL,
    GrooveForm NVARCHAR(500) NULL,
    HeatingMode NVARCHAR(500) NULL,
    HoldingTime NVARCHAR(500) NULL,
    HotTemperatures NVARCHAR(500) NULL,
    ImageId NVARCHAR(500) NULL,
    IsAdd BIT NULL,
    JointsForm NVARCHAR(500) NULL,
    LineCapacity NVARCHAR(500) NULL,
    MaterialCode NVARCHAR(500) NULL,
    MaterialGroup NVARCHAR(500) NULL,
    MaterialModel NVARCHAR(500) NULL,
    MaterialSpecification NVARCHAR(500) NULL,
    MaterialStandard NVARCHAR(500) NULL,
    MaterialType NVARCHAR(500) NULL,
    NozzleDiameter NVARCHAR(500) NULL,
    PWHT NVARCHAR(500) NULL,
    PolarDiameter NVARCHAR(500) NULL,
    Polarity NVARCHAR(500) NULL,
    PreheatingTemperature NVARCHAR(500) NULL,
    ProcedureDate DATETIME NULL,
    Remark NVARCHAR(MAX) NULL,
    STE_ID NVARCHAR(500) NULL,
    Specification NVARCHAR(500) NULL,
    SpecimenThickness DECIMAL(18,4) NULL,
    Speed NVARCHAR(500) NULL,
    TechnicalMeasures NVARCHAR(MAX) NULL,
    TestingMT NVARCHAR(500) NULL,
    TestingOther NVARCHAR(500) NULL,
    TestingPT NVARCHAR(500) NULL,
    TestingRT NVARCHAR(500) NULL,
    TestingUT NVARCHAR(500) NULL,
    ThicknessRange NVARCHAR(500) NULL,
    TubeDiameter NVARCHAR(500) NULL,
    Voltage NVARCHAR(500) NULL,
    WRange NVARCHAR(500) NULL,
    WType NVARCHAR(500) NULL,
    WeldLayer NVARCHAR(500) NULL,
    WeldMethod NVARCHAR(500) NULL,
    WeldPositionCode NVARCHAR(500) NULL,
    WeldPreheating NVARCHAR(500) NULL,
    WeldedJoints NVARCHAR(500) NULL,
    Welding NVARCHAR(500) NULL,
    WeldingPosition NVARCHAR(500) NULL,
    WeldingProcedureCode NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_PW_WeldingProcedure PRIMARY KEY (WeldingProcedureId)
)
GO

CREATE TABLE dbo.HJGL_WeldingProcedure_MatchedProcedureMaterial (
    MatchedProcedureMaterialId NVARCHAR(50) NOT NULL,
    Flag NVARCHAR(500) NULL,
    ProjectId NVARCHAR(500) NULL,
    STE_ID1 NVARCHAR(500) NULL,
    Specifications NVARCHAR(500) NULL,
    WeldingMethodId NVARCHAR(500) NULL,
    Thickness DECIMAL(18,4) NULL,
    WeldingPosition NVARCHAR(500) NULL,
    WeldingProcedureId NVARCHAR(500) NULL,
    WeldingProcessCardId NVARCHAR(500) NULL,
    STE_ID2 NVARCHAR(500) NULL,
    Dia DECIMAL(18,4) NULL,
    IsHotTreatment BIT NULL,
    EvaluationCriteria NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_HJGL_WeldingProcedure_MatchedProcedureMaterial PRIMARY KEY (MatchedProcedureMaterialId)
)
GO

CREATE TABLE dbo.HJGL_WeldingProcedure_WeldHotProcessCard (
    WeldHpcId NVARCHAR(50) NOT NULL,
    Buchangdx NVARCHAR(500) NULL,
    Bwcailao NVARCHAR(500) NULL,
    Bwdianshu NVARCHAR(500) NULL,
    Bwkuandu NVARCHAR(500) NULL,
    Bwshijian NVARCHAR(500) NULL,
    Bwwendu NVARCHAR(500) NULL,
    BzPerson NVARCHAR(500) NULL,
    Cewendianshc NVARCHAR(500) NULL,
    Cewenyq NVARCHAR(500) NULL,
    Ewailq NVARCHAR(500) NULL,
    Flag NVARCHAR(500) NULL,
    Guandaocz NVARCHAR(500) NULL,
    Guandaogg NVARCHAR(500) NULL,
    Hanhouchl NVARCHAR(500) NULL,
    HpcCode NVARCHAR(500) NULL,
    HpcId NVARCHAR(500) NULL,
    Jiaredaigd NVARCHAR(500) NULL,
    Jiareqixh NVARCHAR(500) NULL,
    Jiaresd NVARCHAR(500) NULL,
    Jietouxs NVARCHAR(500) NULL,
    Kzxtxh NVARCHAR(500) NULL,
    Lenquesd NVARCHAR(500) NULL,
    Lilunhanhou NVARCHAR(500) NULL,
    ProjectId NVARCHAR(500) NULL,
    Qishuyq NVARCHAR(500) NULL,
    Shejiwj NVARCHAR(500) NULL,
    UnitId NVARCHAR(500) NULL,
    Yijuhanpin NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_WeldingProcedure_WeldHotProcessCard PRIMARY KEY (WeldHpcId)
)
GO

CREATE TABLE dbo.HJGL_WeldingProcedure_WeldRepairCard (
    WeldRepairCardId NVARCHAR(50) NOT NULL,
    AfterTemp1 NVARCHAR(500) NULL,
    AfterTemp2 NVARCHAR(500) NULL,
    AfterTemp3 NVARCHAR(500) NULL,
    AfterTemp4 NVARCHAR(500) NULL,
    AfterTemp5 NVARCHAR(500) NULL,
    AfterTemp6 NVARCHAR(500) NULL,
    BakingSpecifications1 NVARCHAR(500) NULL,
    BakingSpecifications2 NVARCHAR(500) NULL,
    BakingSpecifications3 NVARCHAR(500) NULL,
    BakingSpecifications4 NVARCHAR(500) NULL,
    CompileDate DATETIME NULL,
    CompileMan NVARCHAR(500) NULL,
    Current1 NVARCHAR(500) NULL,
    Current2 NVARCHAR(500) NULL,
    Current3 NVARCHAR(500) NULL,
    Current4 NVARCHAR(500) NULL,
    Current5 NVARCHAR(500) NULL,
    Current6 NVARCHAR(500) NULL,
    Dia1 NVARCHAR(500) NULL,
    Dia2 NVARCHAR(500) NULL,
    Dia3 NVARCHAR(500) NULL,
    Dia4 NVARCHAR(500) NULL,
    Dia5 NVARCHAR(500) NULL,
    Dia6 NVARCHAR(500) NULL,
    Dosage1 NVARCHAR(500) NULL,
    Dosage2 NVARCHAR(500) NULL,
    Dosage3 NVARCHAR(500) NULL,
    Dosage4 NVARCHAR(500) NULL,
    ExamineDate DATETIME NULL,
    ExamineMan NVARCHAR(500) NULL,
    Flag NVARCHAR(500) NULL,
    Grade1 NVARCHAR(500) NULL,
    Grade2 NVARCHAR(500) NULL,
    Grade3 NVARCHAR(500) NULL,
    Grade4 NVARCHAR(500) NULL,
    JOT_ID NVARCHAR(500) NULL,
    Layer1 NVARCHAR(500) NULL,
    Layer2 NVARCHAR(500) NULL,
    Layer3 NVARCHAR(500) NULL,
    Layer4 NVARCHAR(500) NULL,
    Layer5 NVARCHAR(500) NULL,
    Layer6 NVARCHAR(500) NULL,
    LayerTemp1 NVARCHAR(500) NULL,
    LayerTemp2 NVARCHAR(500) NULL,
    LayerTemp3 NVARCHAR(500) NULL,
    LayerTemp4 NVARCHAR(500) NULL,
    LayerTemp5 NVARCHAR(500) NULL,
    LayerTemp6 NVARCHAR(500) NULL,
    PowerPolarity1 NVARCHAR(500) NULL,
    PowerPolarity2 NVARCHAR(500) NULL,
    PowerPolarity3 NVARCHAR(500) NULL,
    PowerPolarity4 NVARCHAR(500) NULL,
    PowerPolarity5 NVARCHAR(500) NULL,
    PowerPolarity6 NVARCHAR(500) NULL,
    PreTemp1 NVARCHAR(500) NULL,
    PreTemp2 NVARCHAR(500) NULL,
    PreTemp3 NVARCHAR(500) NULL,
    PreTemp4 NVARCHAR(500) NULL,
    PreTemp5 NVARCHAR(500) NULL,
    PreTemp6 NVARCHAR(500) NULL,
    ProjectId NVARCHAR(500) NULL,
    RepairLength NVARCHAR(500) NULL,
    RepairNum NVARCHAR(500) NULL,
    RepairPart NVARCHAR(500) NULL,
    RepairStep1 NVARCHAR(500) NULL,
    RepairStep2 NVARCHAR(500) NULL,
    RepairStep3 NVARCHAR(500) NULL,
    RepairStep4 NVARCHAR(500) NULL,
    RepairStep5 NVARCHAR(500) NULL,
    Specifications1 NVARCHAR(500) NULL,
    Specifications2 NVARCHAR(500) NULL,
    Specifications3 NVARCHAR(500) NULL,
    Specifications4 NVARCHAR(500) NULL,
    Speed1 NVARCHAR(500) NULL,
    Speed2 NVARCHAR(500) NULL,
    Speed3 NVARCHAR(500) NULL,
    Speed4 NVARCHAR(500) NULL,
    Speed5 NVARCHAR(500) NULL,
    Speed6 NVARCHAR(500) NULL,
    Time1 NVARCHAR(500) NULL,
    Time2 NVARCHAR(500) NULL,
    Time3 NVARCHAR(500) NULL,
    Time4 NVARCHAR(500) NULL,
    Voltage1 NVARCHAR(500) NULL,
    Voltage2 NVARCHAR(500) NULL,
    Voltage3 NVARCHAR(500) NULL,
    Voltage4 NVARCHAR(500) NULL,
    Voltage5 NVARCHAR(500) NULL,
    Voltage6 NVARCHAR(500) NULL,
    WeldGrade1 NVARCHAR(500) NULL,
    WeldGrade2 NVARCHAR(500) NULL,
    WeldGrade3 NVARCHAR(500) NULL,
    WeldGrade4 NVARCHAR(500) NULL,
    WeldGrade5 NVARCHAR(500) NULL,
    WeldGrade6 NVARCHAR(500) NULL,
    WeldMethod1 NVARCHAR(500) NULL,
    WeldMethod2 NVARCHAR(500) NULL,
    WeldMethod3 NVARCHAR(500) NULL,
    WeldMethod4 NVARCHAR(500) NULL,
    WeldMethod5 NVARCHAR(500) NULL,
    WeldMethod6 NVARCHAR(500) NULL,
    WeldRepairCardCode NVARCHAR(500) NULL,
    WeldingProcedureCode NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_WeldingProcedure_WeldRepairCard PRIMARY KEY (WeldRepairCardId)
)
GO

CREATE TABLE dbo.HJGL_WeldingProcedure_WeldingProcessCard (
    WeldingProcessCardId NVARCHAR(50) NOT NULL,
    ApprovalDate DATETIME NULL,
    ApprovalMan NVARCHAR(500) NULL,
    BaseGrade NVARCHAR(500) NULL,
    BaseSpecifications NVARCHAR(500) NULL,
    BaseWeldThickness NVARCHAR(500) NULL,
    BluntEdge NVARCHAR(500) NULL,
    CompileDate DATETIME NULL,
    CompileMan NVARCHAR(500) NULL,
    CoolRate NVARCHAR(500) NULL,
    CurrentType NVARCHAR(500) NULL,
    ExamineDate DATETIME NULL,
    ExamineMan NVARCHAR(500) NULL,
    GasBackFlow NVARCHAR(500) NULL,
    GasBackType NVARCHAR(500) NULL,
    GasPositiveFlow NVARCHAR(500) NULL,
    GasPositiveType NVARCHAR(500) NULL,
    GrooveAngle NVARCHAR(500) NULL,
    GrooveProcessing NVARCHAR(500) NULL,
    GroupPairGap NVARCHAR(500) NULL,
    HeatingRate NVARCHAR(500) NULL,
    HeatingTemperature NVARCHAR(500) NULL,
    HoldTime NVARCHAR(500) NULL,
    InterlayerTemperature NVARCHAR(500) NULL,
    JointForm NVARCHAR(500) NULL,
    JointImageId NVARCHAR(500) NULL,
    Layer1 NVARCHAR(500) NULL,
    Layer2 NVARCHAR(500) NULL,
    Layer3 NVARCHAR(500) NULL,
    Layer4 NVARCHAR(500) NULL,
    Layer5 NVARCHAR(500) NULL,
    Layer6 NVARCHAR(500) NULL,
    Major NVARCHAR(500) NULL,
    MaterialBakingSpecifications1 NVARCHAR(500) NULL,
    MaterialBakingSpecifications2 NVARCHAR(500) NULL,
    MaterialGrade1 NVARCHAR(500) NULL,
    MaterialGrade2 NVARCHAR(500) NULL,
    MaterialSpecifications1 NVARCHAR(500) NULL,
    MaterialSpecifications2 NVARCHAR(500) NULL,
    Polarity1 NVARCHAR(500) NULL,
    Polarity2 NVARCHAR(500) NULL,
    PreheatTemperature NVARCHAR(500) NULL,
    ProjectId NVARCHAR(500) NULL,
    Remark1 NVARCHAR(MAX) NULL,
    Remark2 NVARCHAR(MAX) NULL,
    Remark3 NVARCHAR(MAX) NULL,
    Remark4 NVARCHAR(MAX) NULL,
    Remark5 NVARCHAR(MAX) NULL,
    Remark6 NVARCHAR(MAX) NULL,
    State NVARCHAR(500) NULL,
    SurfaceCleaning NVARCHAR(500) NULL,
    TungstenSpecifications NVARCHAR(500) NULL,
    TungstenType NVARCHAR(500) NULL,
    WME_ID NVARCHAR(500) NULL,
    WeldCurrent1 NVARCHAR(500) NULL,
    WeldCurrent2 NVARCHAR(500) NULL,
    WeldCurrent3 NVARCHAR(500) NULL,
    WeldCurrent4 NVARCHAR(500) NULL,
    WeldCurrent5 NVARCHAR(500) NULL,
    WeldCurrent6 NVARCHAR(500) NULL,
    WeldGrade1 NVARCHAR(500) NULL,
    WeldGrade2 NVARCHAR(500) NULL,
    WeldGrade3 NVARCHAR(500) NULL,
    WeldGrade4 NVARCHAR(500) NULL,
    WeldGrade5 NVARCHAR(500) NULL,
    WeldGrade6 NVARCHAR(500) NULL,
    WeldMethod1 NVARCHAR(500) NULL,
    WeldMethod2 NVARCHAR(500) NULL,
    WeldMethod3 NVARCHAR(500) NULL,
    WeldMethod4 NVARCHAR(500) NULL,
    WeldMethod5 NVARCHAR(500) NULL,
    WeldMethod6 NVARCHAR(500) NULL,
    WeldSpecifications1 NVARCHAR(500) NULL,
    WeldSpecifications2 NVARCHAR(500) NULL,
    WeldSpecifications3 NVARCHAR(500) NULL,
    WeldSpecifications4 NVARCHAR(500) NULL,
    WeldSpecifications5 NVARCHAR(500) NULL,
    WeldSpecifications6 NVARCHAR(500) NULL,
    WeldSpeed1 NVARCHAR(500) NULL,
    WeldSpeed2 NVARCHAR(500) NULL,
    WeldSpeed3 NVARCHAR(500) NULL,
    WeldSpeed4 NVARCHAR(500) NULL,
    WeldSpeed5 NVARCHAR(500) NULL,
    WeldSpeed6 NVARCHAR(500) NULL,
    WeldVoltage1 NVARCHAR(500) NULL,
    WeldVoltage2 NVARCHAR(500) NULL,
    WeldVoltage3 NVARCHAR(500) NULL,
    WeldVoltage4 NVARCHAR(500) NULL,
    WeldVoltage5 NVARCHAR(500) NULL,
    WeldVoltage6 NVARCHAR(500) NULL,
    WeldingPosition NVARCHAR(500) NULL,
    WeldingProcedureCode NVARCHAR(500) NULL,
    WeldingProcessCardCode NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_WeldingProcedure_WeldingProcessCard PRIMARY KEY (WeldingProcessCardId)
)
GO

-- The project settings that the HJGL pages read by number ("5" the batching condition, "4" DataIn's automatic
-- import, "6" hardness): the rows of Project_Sys_Set, which ProjectSave copies from ProjectId '0' for a new project.
CREATE VIEW dbo.Project_SysSet AS
SELECT CAST(SetId AS NVARCHAR(50)) + '|' + ProjectId AS SysSetId, CAST(SetId AS NVARCHAR(50)) AS SetId, ProjectId, SetName,
       SetValue, IsAuto
FROM dbo.Project_Sys_Set
GO

-- Minimal result tables of heat treatment and hardness tests, as far as the point selection reads them.
CREATE TABLE dbo.HJGL_CH_HardTestResult (
    HardTestResultId NVARCHAR(50) NOT NULL,
    JOT_ID NVARCHAR(50) NULL,
    IsOK BIT NULL,
    CONSTRAINT PK_HJGL_CH_HardTestResult PRIMARY KEY (HardTestResultId)
)
GO
CREATE TABLE dbo.HJGL_HotProessItem (
    HotProessItemId NVARCHAR(50) NOT NULL,
    HotProessId NVARCHAR(50) NULL,
    JOT_ID NVARCHAR(50) NULL,
    CONSTRAINT PK_HJGL_HotProessItem PRIMARY KEY (HotProessItemId)
)
GO

-- Pipelines with their medium, steel, class, material standard, joint count and inches.
CREATE VIEW dbo.HJGL_View_IsoInfo AS
SELECT iso.ProjectId, iso.ISO_ID, iso.STE_ID, iso.SER_ID, ser.SER_Name AS SERName, iso.ISO_IsoNo,
       (SELECT SUM(ISNULL(j.JOT_Size, 0)) FROM dbo.HJGL_PW_JointInfo j WHERE j.ISO_ID = iso.ISO_ID) AS ISO_TotalDin,
       iso.ISO_Insulator, ste.STE_Code AS STECode, iso.ISO_Executive, iso.ISO_Specification,
       (SELECT COUNT(*) FROM dbo.HJGL_PW_JointInfo j WHERE j.ISO_ID = iso.ISO_ID) AS ISO_JointQty,
       cls.ISC_IsoName AS IDName, iso.ISO_DesignPress, iso.ISO_DesignTemperature, iso.ISO_TestPress, iso.ISO_TestTemperature,
       iso.ISO_Remark, iso.MaterialStandardId, iso.PressureTestPackageNo, iso.OperatingPressure, iso.OperatingTemperature,
       iso.PipeLineClass, iso.PipeLineLength, iso.LeakageTest, iso.TestCategoryNum, ms.MaterialStandardCode, iso.BAW_ID, iso.BSU_ID
FROM dbo.HJGL_PW_IsoInfo iso
LEFT JOIN dbo.HJGL_BS_Service ser ON ser.SER_ID = iso.SER_ID
LEFT JOIN dbo.HJGL_BS_Steel ste ON ste.STE_ID = iso.STE_ID
LEFT JOIN dbo.HJGL_BS_IsoClass cls ON cls.ISC_ID = iso.ISC_ID
LEFT JOIN dbo.HJGL_BS_MaterialStandard ms ON ms.MaterialStandardId = iso.MaterialStandardId
GO

-- Joints with their pipeline number.
CREATE VIEW dbo.HJGL_View_JointInfo AS
SELECT j.JOT_ID, j.ProjectId, j.ISO_ID, iso.ISO_IsoNo, j.JOT_JointNo, j.JOT_JointDesc, j.STE_ID, j.JOT_CellWelder, j.JOT_FloorWelder, j.DReportID
FROM dbo.HJGL_PW_JointInfo j
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
GO

-- Test batches with the testing types of their joints (one row a batch detail).
CREATE VIEW dbo.HJGL_View_BatchTree AS
SELECT b.BatchId, b.BatchCode, b.ProjectId, b.ReportFeedback, d.NDT, d.ISO_ID, iso.ISO_IsoNo AS Iso_IsoNo
FROM dbo.HJGL_BO_Batch b
JOIN dbo.HJGL_BO_BatchDetail d ON d.BatchId = b.BatchId
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = d.ISO_ID
GO

-- Joints of testing requests with the request's project and code.
CREATE VIEW dbo.HJGL_View_CH_TrustItem AS
SELECT ti.CH_TrustItemID, ti.CH_TrustID, ti.JOT_ID, ti.BatchDetailId, ti.States, ti.CH_Remark, ti.FeedbackDate,
       t.ProjectId, t.CH_TrustCode, t.CH_TrustDate, t.CH_NDTMethod, t.BatchId
FROM dbo.HJGL_CH_TrustItem ti
JOIN dbo.HJGL_CH_Trust t ON t.CH_TrustID = ti.CH_TrustID
GO

CREATE VIEW dbo.HJGL_View_CH_HotProessResult AS
SELECT r.HotProessResultId, r.JOT_ID, r.IsOK, j.ProjectId
FROM dbo.HJGL_CH_HotProessResult r
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = r.JOT_ID
GO

CREATE VIEW dbo.HJGL_View_CH_HardTestResult AS
SELECT r.HardTestResultId, r.JOT_ID, r.IsOK, j.ProjectId
FROM dbo.HJGL_CH_HardTestResult r
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = r.JOT_ID
GO

CREATE VIEW dbo.HJGL_View_CH_HotProessTrustItem AS
SELECT i.HotProessTrustItemId, i.JOT_ID, i.TrustDate, r.IsOK, j.ProjectId
FROM dbo.HJGL_CH_HotProessTrustItem i
LEFT JOIN dbo.HJGL_CH_HotProessResult r ON r.JOT_ID = i.JOT_ID AND r.HotProessTrustId = i.HotProessTrustId
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = i.JOT_ID
GO

-- Heat treatment items with their joint's daily report.
CREATE VIEW dbo.View_HotProessItem AS
SELECT i.HotProessItemId, i.HotProessId, i.JOT_ID, j.JOT_JointNo, j.DReportID
FROM dbo.HJGL_HotProessItem i
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = i.JOT_ID
GO

-- Repair records with pipeline, joint, welders and batch.
CREATE VIEW dbo.HJGL_View_CH_RepairItemRecord AS
SELECT r.RepairItemRecordId, r.ProjectId, r.ISO_ID, r.JOT_ID, r.FilmNum, r.TrustItemID, r.BatchId, r.RepairMark, r.DefectNature,
       r.IsWeld, r.JOT_CellWelder, r.JOT_FloorWelder, r.WeldDate, r.ConstructionPerson, r.ConfirmDate, r.FeedbackDate, r.NDT_ID,
       r.IsPrint, r.PrintMan, r.PrintDate, r.TrustRemark, p.ProjectCode, iso.ISO_IsoNo, j.JOT_JointNo, m.WME_Name, s.STE_Code,
       cw.WED_Code AS CellWelderCode, fw.WED_Code AS FloorWelderCode, b.BatchCode, n.NDT_Code, n.NDT_Name,
       ri.ExtendedNum, ri.CheckPerson
FROM dbo.HJGL_CH_RepairItemRecord r
LEFT JOIN dbo.Base_Project p ON p.ProjectId = r.ProjectId
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = r.ISO_ID
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = r.JOT_ID
LEFT JOIN dbo.HJGL_BS_WeldMethod m ON m.WME_ID = j.WME_ID
LEFT JOIN dbo.HJGL_BS_Steel s ON s.STE_ID = j.STE_ID
LEFT JOIN dbo.HJGL_BS_Welder cw ON cw.WED_ID = r.JOT_CellWelder
LEFT JOIN dbo.HJGL_BS_Welder fw ON fw.WED_ID = r.JOT_FloorWelder
LEFT JOIN dbo.HJGL_BO_Batch b ON b.BatchId = r.BatchId
LEFT JOIN dbo.HJGL_BS_NDTType n ON n.NDT_ID = r.NDT_ID
LEFT JOIN dbo.HJGL_CH_RepairItem ri ON ri.RepairItemRecordId = r.RepairItemRecordId
GO

-- Welding procedure qualifications with steel names, classes, groups, method and standard.
CREATE VIEW dbo.HJGL_View_WeldingProcedure AS
SELECT wp.WeldingProcedureId, wp.WeldingProcedureCode, wp.STE_ID1, wp.STE_ID2, s1.STE_Name AS STE_Name1, s2.STE_Name AS STE_Name2,
       c1.MaterialClass AS MaterialClass1, c2.MaterialClass AS MaterialClass2, g1.MaterialGroup AS MaterialGroup1, g2.MaterialGroup AS MaterialGroup2,
       wp.Specifications, wp.WeldingMethodId, m.WME_Name AS WeldMethodName, wp.MinImpactDia, wp.MaxImpactDia, wp.MinImpactThickness,
       wp.MaxImpactThickness, wp.NoMinImpactThickness, wp.NoMaxImpactThickness, wp.WeldingPosition, wp.IsHotTreatment,
       (CASE WHEN wp.IsHotTreatment = 1 THEN '是' ELSE '否' END) AS IsHotTreatmentName, wp.StandardId, st.StandardCode
FROM dbo.HJGL_WeldingProcedure_WeldingProcedure wp
LEFT JOIN dbo.HJGL_BS_Steel s1 ON s1.STE_ID = wp.STE_ID1
LEFT JOIN dbo.HJGL_BS_Steel s2 ON s2.STE_ID = wp.STE_ID2
LEFT JOIN dbo.HJGL_BS_MaterialClass c1 ON c1.MaterialClassId = s1.MaterialType
LEFT JOIN dbo.HJGL_BS_MaterialClass c2 ON c2.MaterialClassId = s2.MaterialType
LEFT JOIN dbo.HJGL_BS_MaterialGroup g1 ON g1.MaterialGroupId = s1.MaterialGroup
LEFT JOIN dbo.HJGL_BS_MaterialGroup g2 ON g2.MaterialGroupId = s2.MaterialGroup
LEFT JOIN dbo.HJGL_BS_WeldMethod m ON m.WME_ID = wp.WeldingMethodId
LEFT JOIN dbo.HJGL_BS_Standard st ON st.StandardId = wp.StandardId
GO

-- Materials matched to procedures, with steels, method, procedure and process card.
CREATE VIEW dbo.HJGL_View_MatchedProcedureMaterial AS
SELECT mm.MatchedProcedureMaterialId, mm.ProjectId, mm.STE_ID1, s1.STE_Name AS STE_Name1, mm.STE_ID2, s2.STE_Name AS STE_Name2,
       s1.STE_Name, c1.MaterialClass, g1.MaterialGroup,
       c1.MaterialClass AS MaterialClass1, c2.MaterialClass AS MaterialClass2, g1.MaterialGroup AS MaterialGroup1, g2.MaterialGroup AS MaterialGroup2,
       mm.Specifications, mm.WeldingMethodId, m.WME_Name, mm.Thickness, mm.Dia, mm.IsHotTreatment,
       (CASE WHEN mm.IsHotTreatment = 1 THEN '是' ELSE '否' END) AS IsHotTreatmentName,
       mm.WeldingProcedureId, mm.WeldingPosition, wp.WeldingProcedureCode, mm.EvaluationCriteria, mm.WeldingProcessCardId,
       pc.WeldingProcessCardCode, pc.State, mm.Remark, mm.Flag
FROM dbo.HJGL_WeldingProcedure_MatchedProcedureMaterial mm
LEFT JOIN dbo.HJGL_BS_Steel s1 ON s1.STE_ID = mm.STE_ID1
LEFT JOIN dbo.HJGL_BS_Steel s2 ON s2.STE_ID = mm.STE_ID2
LEFT JOIN dbo.HJGL_BS_MaterialClass c1 ON c1.MaterialClassId = s1.MaterialType
LEFT JOIN dbo.HJGL_BS_MaterialClass c2 ON c2.MaterialClassId = s2.MaterialType
LEFT JOIN dbo.HJGL_BS_MaterialGroup g1 ON g1.MaterialGroupId = s1.MaterialGroup
LEFT JOIN dbo.HJGL_BS_MaterialGroup g2 ON g2.MaterialGroupId = s2.MaterialGroup
LEFT JOIN dbo.HJGL_BS_WeldMethod m ON m.WME_ID = mm.WeldingMethodId
LEFT JOIN dbo.HJGL_WeldingProcedure_WeldingProcedure wp ON wp.WeldingProcedureId = mm.WeldingProcedureId
LEFT JOIN dbo.HJGL_WeldingProcedure_WeldingProcessCard pc ON pc.WeldingProcessCardId = mm.WeldingProcessCardId
GO
-- Repair process cards with their joint, pipeline, project, installation, unit, work area, steel and welder.
CREATE VIEW dbo.HJGL_View_WeldRepairCard AS
SELECT rc.WeldRepairCardId,
       rc.AfterTemp1,
       rc.AfterTemp2,
       rc.AfterTemp3,
       rc.AfterTemp4,
       rc.AfterTemp5,
       rc.AfterTemp6,
       rc.BakingSpecifications1,
       rc.BakingSpecifications2,
       rc.BakingSpecifications3,
       rc.BakingSpecifications4,
       rc.CompileDate,
       rc.CompileMan,
       rc.Current1,
       rc.Current2,
       rc.Current3,
       rc.Current4,
       rc.Current5,
       rc.Current6,
       rc.Dia1,
       rc.Dia2,
       rc.Dia3,
       rc.Dia4,
       rc.Dia5,
       rc.Dia6,
       rc.Dosage1,
       rc.Dosage2,
       rc.Dosage3,
       rc.Dosage4,
       rc.ExamineDate,
       rc.ExamineMan,
       rc.Flag,
       rc.Grade1,
       rc.Grade2,
       rc.Grade3,
       rc.Grade4,
       rc.JOT_ID,
       rc.Layer1,
       rc.Layer2,
       rc.Layer3,
       rc.Layer4,
       rc.Layer5,
       rc.Layer6,
       rc.LayerTemp1,
       rc.LayerTemp2,
       rc.LayerTemp3,
       rc.LayerTemp4,
       rc.LayerTemp5,
       rc.LayerTemp6,
       rc.PowerPolarity1,
       rc.PowerPolarity2,
       rc.PowerPolarity3,
       rc.PowerPolarity4,
       rc.PowerPolarity5,
       rc.PowerPolarity6,
       rc.PreTemp1,
       rc.PreTemp2,
       rc.PreTemp3,
       rc.PreTemp4,
       rc.PreTemp5,
       rc.PreTemp6,
       rc.ProjectId,
       rc.RepairLength,
       rc.RepairNum,
       rc.RepairPart,
       rc.RepairStep1,
       rc.RepairStep2,
       rc.RepairStep3,
       rc.RepairStep4,
       rc.RepairStep5,
       rc.Specifications1,
       rc.Specifications2,
       rc.Specifications3,
       rc.Specifications4,
       rc.Speed1,
       rc.Speed2,
       rc.Speed3,
       rc.Speed4,
       rc.Speed5,
       rc.Speed6,
       rc.Time1,
       rc.Time2,
       rc.Time3,
       rc.Time4,
       rc.Voltage1,
       rc.Voltage2,
       rc.Voltage3,
       rc.Voltage4,
       rc.Voltage5,
       rc.Voltage6,
       rc.WeldGrade1,
       rc.WeldGrade2,
       rc.WeldGrade3,
       rc.WeldGrade4,
       rc.WeldGrade5,
       rc.WeldGrade6,
       rc.WeldMethod1,
       rc.WeldMethod2,
       rc.WeldMethod3,
       rc.WeldMethod4,
       rc.WeldMethod5,
       rc.WeldMethod6,
       rc.WeldRepairCardCode,
       rc.WeldingProcedureCode,
       p.ProjectName, j.JOT_JointNo, j.JOT_JointDesc, iso.ISO_IsoNo, ins.InstallationName, u.UnitName, wa.WorkAreaCode,
       s.STE_Name, w.WED_Code, rc.RepairPart AS CHT_RepairLocation
FROM dbo.HJGL_WeldingProcedure_WeldRepairCard rc
LEFT JOIN dbo.Base_Project p ON p.ProjectId = rc.ProjectId
LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = rc.JOT_ID
LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = j.ISO_ID
LEFT JOIN dbo.Project_Installation ins ON ins.InstallationId = j.InstallationId
LEFT JOIN dbo.Base_Unit u ON u.UnitId = iso.BSU_ID
LEFT JOIN dbo.Project_WorkArea wa ON wa.WorkAreaId = iso.BAW_ID
LEFT JOIN dbo.HJGL_BS_Steel s ON s.STE_ID = j.STE_ID
LEFT JOIN dbo.HJGL_BS_Welder w ON w.WED_ID = j.JOT_CellWelder
GO

-- The leading number of a joint number ('12A' gives 12, no digits give 0), for ordering joints.
CREATE FUNCTION dbo.Fun_GetParseInt(@str NVARCHAR(500))
RETURNS INT
AS
BEGIN
    DECLARE @i INT
    DECLARE @num NVARCHAR(500)
    SET @num = ''
    SET @i = 1
    WHILE @i <= LEN(ISNULL(@str, ''))
    BEGIN
        IF SUBSTRING(@str, @i, 1) LIKE '[0-9]'
            SET @num = @num + SUBSTRING(@str, @i, 1)
        ELSE IF LEN(@num) > 0
            BREAK
        SET @i = @i + 1
    END
    IF LEN(@num) = 0
        RETURN 0
    RETURN CONVERT(INT, @num)
END
GO
-- The repaired joints of a project, the rows of the repair work record print (@Flag is passed as '0').
CREATE PROCEDURE dbo.HJGL_spRepairJointWorkRecord
    @ProjectId NVARCHAR(50),
    @Flag NVARCHAR(10) = NULL
AS
BEGIN
    SELECT r.RepairItemRecordId, r.ProjectId, iso.ISO_IsoNo, j.JOT_JointNo, r.RepairMark, r.DefectNature,
           cw.WED_Code AS CellWelderCode, fw.WED_Code AS FloorWelderCode, r.WeldDate, r.ConfirmDate
    FROM dbo.HJGL_CH_RepairItemRecord r
    LEFT JOIN dbo.HJGL_PW_JointInfo j ON j.JOT_ID = r.JOT_ID
    LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = r.ISO_ID
    LEFT JOIN dbo.HJGL_BS_Welder cw ON cw.WED_ID = r.JOT_CellWelder
    LEFT JOIN dbo.HJGL_BS_Welder fw ON fw.WED_ID = r.JOT_FloorWelder
    WHERE r.ProjectId = @ProjectId
    ORDER BY iso.ISO_IsoNo, j.JOT_JointNo
END
GO
