-- Weld materials store (src/WeldMat): types, specs, materials, unit stores, suppliers, project plans, stock in,
-- plans, issues and returns (their first columns come from 30_start_tables.sql and 42_welder.sql), electrode
-- baking, the release/recovery view and the use statistics procedure.

ALTER TABLE dbo.Weld_WeldType ADD WeldUnit NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_WeldType ADD Remark NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Weld_WeldInfo ADD WeldCode NVARCHAR(100) NULL
GO
ALTER TABLE dbo.Weld_WeldInfo ADD SteelType NVARCHAR(100) NULL
GO
ALTER TABLE dbo.Weld_WeldInfo ADD ConvertValue DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Weld_WeldInfo ADD CreateMan NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_WeldInfo ADD ModifyMan NVARCHAR(50) NULL
GO
CREATE TABLE dbo.Weld_Specifications (
    SpecificationsId NVARCHAR(50) NOT NULL,
    WeldTypeId NVARCHAR(50) NULL,
    Specifications NVARCHAR(100) NULL,
    MaxUsingNum DECIMAL(18,4) NULL,
    Remark NVARCHAR(MAX) NULL,
    CreateMan NVARCHAR(50) NULL,
    ModifyMan NVARCHAR(50) NULL,
    CONSTRAINT PK_Weld_Specifications PRIMARY KEY (SpecificationsId)
)
GO
CREATE TABLE dbo.Weld_UnitStore (
    UnitStoreId NVARCHAR(50) NOT NULL,
    UnitId NVARCHAR(50) NULL,
    UnitStoreCode NVARCHAR(50) NULL,
    UnitStoreName NVARCHAR(200) NULL,
    IsUse BIT NULL,
    CONSTRAINT PK_Weld_UnitStore PRIMARY KEY (UnitStoreId)
)
GO
CREATE TABLE dbo.Weld_Supplier (
    SupplierId NVARCHAR(50) NOT NULL,
    SupplierCode NVARCHAR(50) NULL,
    SupplierName NVARCHAR(200) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Weld_Supplier PRIMARY KEY (SupplierId)
)
GO
CREATE TABLE dbo.Weld_ProjectPlan (
    ProjectPlanId NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    WeldId NVARCHAR(50) NULL,
    Amount DECIMAL(18,4) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Weld_ProjectPlan PRIMARY KEY (ProjectPlanId)
)
GO
ALTER TABLE dbo.Weld_StockIn ADD Weight DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD Materialman NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD InStockDate DATETIME NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD ReviewDate DATETIME NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD Warrantybook NVARCHAR(200) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD HeartNo NVARCHAR(200) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD UnitStoreId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD Flag NVARCHAR(10) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD AttachUrl NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD IsSure BIT NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD SureMan NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD IsReview BIT NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD ReviewMan NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD ReviewResult NVARCHAR(10) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD Number NVARCHAR(100) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD RecycleAmount DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD RecycleWeight DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD SupplierId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD MoveInStoreId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD MoveInManId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_StockIn ADD MoveInDate DATETIME NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD InPutDate DATETIME NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD CancelDate DATETIME NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD CancelResult NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD IsSubmit BIT NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD IsSteelStru BIT NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD STE_ID NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD STE_Name NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD TeamGroupId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD UsePosition NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD IsNeedConfirm BIT NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD UsingManTwo NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD ProjectId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD WeldId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD UsePosition NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD TwoAmount DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD Warrantybook NVARCHAR(200) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD Number NVARCHAR(100) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD IsClose BIT NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD IsOnTime BIT NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD Jot_ID NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_RecycleMat ADD ProjectId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_RecycleMat ADD WeldId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_RecycleMat ADD UsingPlanId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_RecycleMat ADD UsePosition NVARCHAR(500) NULL
GO
ALTER TABLE dbo.Weld_RecycleMat ADD Warrantybook NVARCHAR(200) NULL
GO
ALTER TABLE dbo.Weld_RecycleMat ADD Number NVARCHAR(100) NULL
GO
ALTER TABLE dbo.Weld_RecycleMat ADD ReturnMatTop INT NULL
GO
ALTER TABLE dbo.Weld_RecycleMat ADD UsingAmount DECIMAL(18,4) NULL
GO
-- Material ends given back: keyed by RecycleMatTopId (the pages' key), with the issue they come from.
DROP TABLE dbo.Weld_RecycleMatTop
GO
CREATE TABLE dbo.Weld_RecycleMatTop (
    RecycleMatTopId NVARCHAR(50) NOT NULL,
    UsingMatId NVARCHAR(50) NULL,
    ProjectId NVARCHAR(50) NULL,
    Jot_ID NVARCHAR(50) NULL,
    WeldId NVARCHAR(50) NULL,
    UsingPlanId NVARCHAR(50) NULL,
    UsePosition NVARCHAR(500) NULL,
    RecycleMan NVARCHAR(50) NULL,
    StockMan NVARCHAR(50) NULL,
    RecycleAmount DECIMAL(18,4) NULL,
    RecycleDate DATETIME NULL,
    Moneys DECIMAL(18,4) NULL,
    IsWelderConfirm BIT NULL,
    IsStoreManConfirm BIT NULL,
    CONSTRAINT PK_Weld_RecycleMatTop PRIMARY KEY (RecycleMatTopId)
)
GO
CREATE TABLE dbo.HJGL_ElectrodeBake (
    ElectrodeID NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(50) NULL,
    UnitId NVARCHAR(50) NULL,
    ElectrodeCode NVARCHAR(100) NULL,
    ElectrodeDate DATETIME NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    EType NVARCHAR(10) NULL,
    CONSTRAINT PK_HJGL_ElectrodeBake PRIMARY KEY (ElectrodeID)
)
GO
CREATE TABLE dbo.HJGL_ElectrodeBakeItem (
    ElectrodeItemID NVARCHAR(50) NOT NULL,
    ElectrodeID NVARCHAR(50) NULL,
    ElectrodeModel NVARCHAR(200) NULL,
    CardCode NVARCHAR(200) NULL,
    BatchCode NVARCHAR(200) NULL,
    InLibCode NVARCHAR(200) NULL,
    Specifications NVARCHAR(200) NULL,
    ElectrodeCount INT NULL,
    OvenElectricHours INT NULL,
    OvenElectricMinute INT NULL,
    OvenElectricTemperature INT NULL,
    ConstantTemperature INT NULL,
    ConstantStartHours INT NULL,
    ConstantStartMinute INT NULL,
    ConstantEndHours INT NULL,
    ConstantEndMinute INT NULL,
    MoveInBoxHours INT NULL,
    MoveInBoxMinute INT NULL,
    MoveInTemperature INT NULL,
    BakeNumber INT NULL,
    BakeHead NVARCHAR(200) NULL,
    CONSTRAINT PK_HJGL_ElectrodeBakeItem PRIMARY KEY (ElectrodeItemID)
)
GO
-- Places of use named by the plans of a project (the plan page offers them again).
CREATE VIEW dbo.View_UsePosition
AS
SELECT DISTINCT ProjectId, UsePosition
FROM dbo.Weld_UsingPlan
WHERE UsePosition IS NOT NULL AND UsePosition <> ''
GO
-- Each issue of welding material with its return (发放回收记录), as the release/recovery pages list it.
CREATE VIEW dbo.Weld_View_ReleaseRecovery
AS
SELECT m.UsingMatId, m.ProjectId, plan1.UsingUnit, team.TeamGroupName, m.StoreMan, storeman.StoreName,
       storeman.SignatureUrl AS StoreNameUrl, weld.WeldTypeId, wtype.WeldTypeName, weld.WeldName, weld.WeldSpec,
       weld.WeldCode, m.UsePosition, m.UsingMan, welder.WED_Name AS UsingManName, welder.SignatureUrl AS UsingManUrl,
       m.UsingDate, YEAR(m.UsingDate) AS Years, MONTH(m.UsingDate) AS Months, DAY(m.UsingDate) AS Dayt,
       (ISNULL(m.Amount,0) + ISNULL(m.TwoAmount,0)) AS Amount, r.RecycleAmount, r.ReturnMatTop, r.ReturnMatTop AS MatTopAmount, r.RecycleDate,
       m.Warrantybook, m.Number
FROM dbo.Weld_UsingMat m
LEFT JOIN dbo.Weld_UsingPlan plan1 ON plan1.UsingPlanId = m.UsingPlanId
LEFT JOIN dbo.Weld_RecycleMat r ON r.UsingMatId = m.UsingMatId
LEFT JOIN dbo.Weld_WeldInfo weld ON weld.WeldId = m.WeldId
LEFT JOIN dbo.Weld_WeldType wtype ON wtype.WeldTypeId = weld.WeldTypeId
LEFT JOIN dbo.HJGL_BS_Welder welder ON welder.WED_ID = m.UsingMan
LEFT JOIN dbo.Weld_Storeman storeman ON storeman.StoremanId = m.StoreMan
LEFT JOIN dbo.Base_TeamGroup team ON team.TeamGroupId = plan1.TeamGroupId
GO
-- Use of welding material: issued, returned and returned ends per material (and spec), or per team group
-- (@IsTeamGroup = '1'); each filter left null is not applied. @WeldName is a LIKE pattern.
CREATE PROCEDURE dbo.sp_Weld_ReleaseRecovery
    @ProjectId NVARCHAR(50) = NULL,
    @WeldName NVARCHAR(200) = NULL,
    @WeldSpec NVARCHAR(200) = NULL,
    @StartDate DATETIME = NULL,
    @EndDate DATETIME = NULL,
    @IsTeamGroup NVARCHAR(10) = NULL
AS
BEGIN
    IF @IsTeamGroup = '1'
    BEGIN
        SELECT team.TeamGroupName, unit.UnitName, weld.WeldName, weld.WeldSpec, wtype.WeldTypeName, wtype.WeldUnit,
               SUM(ISNULL(m.Amount,0) + ISNULL(m.TwoAmount,0)) AS Amount,
               SUM(ISNULL(r.RecycleAmount,0)) AS RecycleAmount,
               SUM(ISNULL(r.ReturnMatTop,0)) AS MatTopAmount,
               SUM(ISNULL(m.Amount,0) + ISNULL(m.TwoAmount,0) - ISNULL(r.RecycleAmount,0)) AS UseAmount
        FROM dbo.Weld_UsingMat m
        LEFT JOIN dbo.Weld_UsingPlan plan1 ON plan1.UsingPlanId = m.UsingPlanId
        LEFT JOIN dbo.Weld_RecycleMat r ON r.UsingMatId = m.UsingMatId
        LEFT JOIN dbo.Weld_WeldInfo weld ON weld.WeldId = m.WeldId
        LEFT JOIN dbo.Weld_WeldType wtype ON wtype.WeldTypeId = weld.WeldTypeId
        LEFT JOIN dbo.Base_TeamGroup team ON team.TeamGroupId = plan1.TeamGroupId
        LEFT JOIN dbo.Base_Unit unit ON unit.UnitId = plan1.UsingUnit
        WHERE (@ProjectId IS NULL OR m.ProjectId = @ProjectId)
          AND (@WeldName IS NULL OR weld.WeldName LIKE @WeldName)
          AND (@WeldSpec IS NULL OR weld.WeldSpec = @WeldSpec)
          AND (@StartDate IS NULL OR m.UsingDate >= @StartDate)
          AND (@EndDate IS NULL OR m.UsingDate <= @EndDate)
        GROUP BY team.TeamGroupName, unit.UnitName, weld.WeldName, weld.WeldSpec, wtype.WeldTypeName, wtype.WeldUnit
        ORDER BY team.TeamGroupName, weld.WeldName, weld.WeldSpec
    END
    ELSE
    BEGIN
        SELECT weld.WeldName, weld.WeldSpec, wtype.WeldTypeName, wtype.WeldUnit,
               SUM(ISNULL(m.Amount,0) + ISNULL(m.TwoAmount,0)) AS Amount,
               SUM(ISNULL(r.RecycleAmount,0)) AS RecycleAmount,
               SUM(ISNULL(r.ReturnMatTop,0)) AS MatTopAmount,
               SUM(ISNULL(m.Amount,0) + ISNULL(m.TwoAmount,0) - ISNULL(r.RecycleAmount,0)) AS UseAmount
        FROM dbo.Weld_UsingMat m
        LEFT JOIN dbo.Weld_RecycleMat r ON r.UsingMatId = m.UsingMatId
        LEFT JOIN dbo.Weld_WeldInfo weld ON weld.WeldId = m.WeldId
        LEFT JOIN dbo.Weld_WeldType wtype ON wtype.WeldTypeId = weld.WeldTypeId
        WHERE (@ProjectId IS NULL OR m.ProjectId = @ProjectId)
          AND (@WeldName IS NULL OR weld.WeldName LIKE @WeldName)
          AND (@WeldSpec IS NULL OR weld.WeldSpec = @WeldSpec)
          AND (@StartDate IS NULL OR m.UsingDate >= @StartDate)
          AND (@EndDate IS NULL OR m.UsingDate <= @EndDate)
        GROUP BY weld.WeldName, weld.WeldSpec, wtype.WeldTypeName, wtype.WeldUnit
        ORDER BY weld.WeldName, weld.WeldSpec
    END
END
GO
