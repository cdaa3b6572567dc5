-- Tables of other modules that the modules' start pages (src/Common/Main*.aspx, main*.aspx) read with raw SQL:
-- welding consumables (MainWeldMat), welders (mainFullViews), joints, daily reports, trusts, inspections and point
-- batches (MainSupervision, mainFullViews), inspection batches (mainGarlanor). Each holds only the columns those
-- pages use; their own modules add the rest.

-- Welding consumables: type, consumable, stock-in, usage plan and issue (MainWeldMat).
CREATE TABLE dbo.Weld_WeldType (
    WeldTypeId NVARCHAR(50) NOT NULL,
    WeldTypeName NVARCHAR(500) NULL,
    CONSTRAINT PK_Weld_WeldType PRIMARY KEY (WeldTypeId)
)
GO
CREATE TABLE dbo.Weld_WeldInfo (
    WeldId NVARCHAR(50) NOT NULL,
    WeldName NVARCHAR(500) NULL,
    WeldSpec NVARCHAR(500) NULL,
    WeldTypeId NVARCHAR(50) NULL,
    WarnAmount DECIMAL(18,4) NULL,
    CONSTRAINT PK_Weld_WeldInfo PRIMARY KEY (WeldId)
)
GO
CREATE TABLE dbo.Weld_StockIn (
    StockInId NVARCHAR(50) NOT NULL,
    WeldId NVARCHAR(50) NULL,
    Amount DECIMAL(18,4) NULL,
    UsingAmount DECIMAL(18,4) NULL,
    CONSTRAINT PK_Weld_StockIn PRIMARY KEY (StockInId)
)
GO
CREATE TABLE dbo.Weld_UsingPlan (
    UsingPlanId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    WeldId NVARCHAR(50) NULL,
    Amount DECIMAL(18,4) NULL,
    InPutMan NVARCHAR(50) NULL,
    OrderDate DATETIME NULL,
    OrderTime NVARCHAR(500) NULL,
    UsingManOne NVARCHAR(50) NULL,
    UsingUnit NVARCHAR(50) NULL,
    IsCancel BIT NULL,
    CONSTRAINT PK_Weld_UsingPlan PRIMARY KEY (UsingPlanId)
)
GO
CREATE TABLE dbo.Weld_UsingMat (
    UsingMatId NVARCHAR(50) NOT NULL,
    UsingPlanId NVARCHAR(50) NULL,
    CONSTRAINT PK_Weld_UsingMat PRIMARY KEY (UsingMatId)
)
GO

-- Welders and their certificates (mainFullViews).
CREATE TABLE dbo.Welder_Welder (
    WelderId NVARCHAR(50) NOT NULL,
    WelderCode NVARCHAR(500) NULL,
    WelderName NVARCHAR(500) NULL,
    IsOnDuty BIT NULL,
    CertificateValidity DATETIME NULL,
    CONSTRAINT PK_Welder_Welder PRIMARY KEY (WelderId)
)
GO

-- Joints and welding daily reports (MainSupervision, mainFullViews).
CREATE TABLE dbo.Pipeline_WeldingDaily (
    WeldingDailyId NVARCHAR(50) NOT NULL,
    WeldingDate DATETIME NULL,
    CONSTRAINT PK_Pipeline_WeldingDaily PRIMARY KEY (WeldingDailyId)
)
GO
CREATE TABLE dbo.Pipeline_WeldJoint (
    WeldJointId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    PipelineId NVARCHAR(50) NULL,
    WeldJointCode NVARCHAR(500) NULL,
    Size DECIMAL(18,4) NULL,
    IsCancel BIT NULL,
    WeldingDailyId NVARCHAR(50) NULL,
    CONSTRAINT PK_Pipeline_WeldJoint PRIMARY KEY (WeldJointId)
)
GO

-- Point batches, trusts and inspections (MainSupervision, mainFullViews).
ALTER TABLE dbo.Base_DetectionType ADD SysType NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Batch_BatchTrust ADD TrustBatchCode NVARCHAR(500) NULL, DetectionTypeId NVARCHAR(50) NULL
GO
CREATE TABLE dbo.Batch_PointBatch (
    PointBatchId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    PointBatchCode NVARCHAR(500) NULL,
    CONSTRAINT PK_Batch_PointBatch PRIMARY KEY (PointBatchId)
)
GO
CREATE TABLE dbo.Batch_PointBatchItem (
    PointBatchItemId NVARCHAR(50) NOT NULL,
    PointBatchId NVARCHAR(50) NULL,
    WeldJointId NVARCHAR(50) NULL,
    PointState NVARCHAR(50) NULL,
    PointDate DATETIME NULL,
    CONSTRAINT PK_Batch_PointBatchItem PRIMARY KEY (PointBatchItemId)
)
GO
CREATE TABLE dbo.Batch_BatchTrustItem (
    TrustBatchItemId NVARCHAR(50) NOT NULL,
    TrustBatchId NVARCHAR(50) NULL,
    PointBatchItemId NVARCHAR(50) NULL,
    WeldJointId NVARCHAR(50) NULL,
    IsCancelTrust BIT NULL,
    CONSTRAINT PK_Batch_BatchTrustItem PRIMARY KEY (TrustBatchItemId)
)
GO
CREATE TABLE dbo.Batch_NDE (
    NDEID NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    NDECode NVARCHAR(500) NULL,
    CONSTRAINT PK_Batch_NDE PRIMARY KEY (NDEID)
)
GO
CREATE TABLE dbo.Batch_NDEItem (
    NDEItemID NVARCHAR(50) NOT NULL,
    NDEID NVARCHAR(50) NULL,
    TrustBatchItemId NVARCHAR(50) NULL,
    DetectionTypeId NVARCHAR(50) NULL,
    NDEReportNo NVARCHAR(500) NULL,
    SubmitDate DATETIME NULL,
    CONSTRAINT PK_Batch_NDEItem PRIMARY KEY (NDEItemID)
)
GO

-- Inspection batches with their joint type, rate, details and trusts (mainGarlanor).
CREATE TABLE dbo.HJGL_BS_JointType (
    JOTY_ID NVARCHAR(50) NOT NULL,
    JOTY_Name NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BS_JointType PRIMARY KEY (JOTY_ID)
)
GO
CREATE TABLE dbo.HJGL_BS_NDTRate (
    NDTR_ID NVARCHAR(50) NOT NULL,
    NDTR_Name NVARCHAR(500) NULL,
    CONSTRAINT PK_HJGL_BS_NDTRate PRIMARY KEY (NDTR_ID)
)
GO
CREATE TABLE dbo.HJGL_BO_Batch (
    BatchId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    BatchCode NVARCHAR(500) NULL,
    JOTY_ID NVARCHAR(50) NULL,
    NDTR_ID NVARCHAR(50) NULL,
    SubmitAskDate DATETIME NULL,
    AskCompleteDate DATETIME NULL,
    ReportFeedback DATETIME NULL,
    CONSTRAINT PK_HJGL_BO_Batch PRIMARY KEY (BatchId)
)
GO
CREATE TABLE dbo.HJGL_BO_BatchDetail (
    BatchDetailId NVARCHAR(50) NOT NULL,
    BatchId NVARCHAR(50) NULL,
    ISO_ID NVARCHAR(50) NULL,
    CONSTRAINT PK_HJGL_BO_BatchDetail PRIMARY KEY (BatchDetailId)
)
GO
CREATE TABLE dbo.HJGL_CH_Trust (
    CH_TrustID NVARCHAR(50) NOT NULL,
    BatchId NVARCHAR(50) NULL,
    CONSTRAINT PK_HJGL_CH_Trust PRIMARY KEY (CH_TrustID)
)
GO
