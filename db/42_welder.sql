-- Welders: welder records of both generations, qualified items, QR codes, fingerprints and faces, welder cards,
-- the confirmations the fingerprint reader and the camera make, chosen grid columns, welding records, pass rates.
ALTER TABLE dbo.HJGL_BS_Welder ADD EDU_ID NVARCHAR(50) NULL
GO
ALTER TABLE dbo.HJGL_BS_Welder ADD IsFaceTrain BIT NULL
GO
ALTER TABLE dbo.Weld_Storeman ADD MyFinger NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Weld_Storeman ADD IsFaceTrain BIT NULL
GO
ALTER TABLE dbo.HJGL_PW_IsoInfo ADD BSU_ID NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Welder_Welder ADD UnitId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Welder_Welder ADD ProjectTypeId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Welder_Welder ADD Sex NVARCHAR(10) NULL
GO
ALTER TABLE dbo.Welder_Welder ADD Birthday DATETIME NULL
GO
ALTER TABLE dbo.Welder_Welder ADD IdentityCard NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Welder_Welder ADD CertificateNum NVARCHAR(100) NULL
GO
ALTER TABLE dbo.Welder_Welder ADD WelderLevel NVARCHAR(100) NULL
GO
ALTER TABLE dbo.Welder_Welder ADD Remark NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Welder_Welder ADD PhotoUrl NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Welder_Welder ADD QRCodeAttachUrl NVARCHAR(MAX) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD StockInId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD UsingMan NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD StoreMan NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD Amount DECIMAL(18,4) NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD UsingDate DATETIME NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD IsWelderConfirm BIT NULL
GO
ALTER TABLE dbo.Weld_UsingMat ADD IsStoreManConfirm BIT NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD IsFinish BIT NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD FinishMan NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Weld_UsingPlan ADD FinishDate DATETIME NULL
GO
CREATE TABLE dbo.Welder_WelderQualify (
    WelderQualifyId NVARCHAR(50) NOT NULL,
    WelderId NVARCHAR(50) NULL,
    CheckDate DATETIME NULL,
    QualificationItem NVARCHAR(500) NULL,
    WeldingMethod NVARCHAR(100) NULL,
    MaterialType NVARCHAR(100) NULL,
    ThicknessMax DECIMAL(18,4) NULL,
    SizesMin DECIMAL(18,4) NULL,
    WeldingLocation NVARCHAR(100) NULL,
    Remark NVARCHAR(500) NULL,
    IsPrintShow BIT NULL,
    CONSTRAINT PK_Welder_WelderQualify PRIMARY KEY (WelderQualifyId)
)
GO
CREATE TABLE dbo.Weld_RecycleMat (
    RecycleMatId NVARCHAR(50) NOT NULL,
    UsingMatId NVARCHAR(50) NULL,
    RecycleMan NVARCHAR(50) NULL,
    StockMan NVARCHAR(50) NULL,
    RecycleAmount DECIMAL(18,4) NULL,
    RecycleDate DATETIME NULL,
    IsWelderConfirm BIT NULL,
    IsStoreManConfirm BIT NULL,
    CONSTRAINT PK_Weld_RecycleMat PRIMARY KEY (RecycleMatId)
)
GO
CREATE TABLE dbo.Weld_RecycleMatTop (
    RecycleMatId NVARCHAR(50) NOT NULL,
    UsingMatId NVARCHAR(50) NULL,
    RecycleMan NVARCHAR(50) NULL,
    StockMan NVARCHAR(50) NULL,
    RecycleAmount DECIMAL(18,4) NULL,
    RecycleDate DATETIME NULL,
    IsWelderConfirm BIT NULL,
    IsStoreManConfirm BIT NULL,
    CONSTRAINT PK_Weld_RecycleMatTop PRIMARY KEY (RecycleMatId)
)
GO
CREATE TABLE dbo.Sys_UserShowColumns (
    ShowColumnId NVARCHAR(50) NOT NULL,
    UserId NVARCHAR(50) NULL,
    Columns NVARCHAR(MAX) NULL,
    ShowType NVARCHAR(50) NULL,
    CONSTRAINT PK_Sys_UserShowColumns PRIMARY KEY (ShowColumnId)
)
GO
CREATE TABLE dbo.WeldRecordIn (
    WeldRecordInId NVARCHAR(50) NOT NULL,
    WelderId NVARCHAR(50) NULL,
    WeldMothed NVARCHAR(100) NULL,
    QualifiedProjectCode NVARCHAR(500) NULL,
    WeldingDate DATETIME NULL,
    ProjectCode NVARCHAR(100) NULL,
    WeldJoint NVARCHAR(500) NULL,
    CONSTRAINT PK_WeldRecordIn PRIMARY KEY (WeldRecordInId)
)
GO
CREATE TABLE dbo.Sys_ExcelOutput (
    ExcelOutputId NVARCHAR(50) NOT NULL,
    UnitId NVARCHAR(50) NULL,
    MenuId NVARCHAR(50) NULL,
    PrintId NVARCHAR(50) NULL,
    CONSTRAINT PK_Sys_ExcelOutput PRIMARY KEY (ExcelOutputId)
)
GO
CREATE TABLE dbo.Sp_WelderOKRateStatistics (
    RateId NVARCHAR(50) NOT NULL,
    WED_ID NVARCHAR(50) NULL,
    Months DATETIME NULL,
    TotalFilmNum INT NULL,
    OneToatalFilmNum INT NULL,
    OneRepairFilmNum INT NULL,
    OnePassFilmNum INT NULL,
    TwoRepairFilmNum INT NULL,
    ThreeRepairFilmNum INT NULL,
    CRepairFilmNum INT NULL,
    NoRepairFilmNum INT NULL,
    KPassFilmNum INT NULL,
    RMaterialFilmNum INT NULL,
    OKRate DECIMAL(18,2) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_Sp_WelderOKRateStatistics PRIMARY KEY (RateId)
)
GO

-- Film information: the RT films (quality ratings) of the checked joints welded in the period by the unit's welders (cover or
-- root pass), with their request, shooting and result.
CREATE PROCEDURE dbo.HJGL_sp_FilmInfo
    @unitId NVARCHAR(50) = NULL,
    @date1 DATETIME = NULL,
    @date2 DATETIME = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT j.JOT_ID, iso.ISO_IsoNo, j.JOT_JointNo, rep.JOT_WeldDate,
           cell.WED_Code AS CellWelderCode, cell.WED_Name AS CellWelderName,
           floor1.WED_Code AS FloorWelderCode, floor1.WED_Name AS FloorWelderName,
           unit.UnitName, t.CH_TrustCode, ti.ShootDate, q.FilmNum, q.DefectNature, q.DefectResult, q.IsPass
    FROM HJGL_BO_QualityRating AS q
    JOIN HJGL_CH_TrustItem AS ti ON ti.CH_TrustItemID = q.CH_TrustItemID
    JOIN HJGL_CH_Trust AS t ON t.CH_TrustID = ti.CH_TrustID
    JOIN HJGL_BS_NDTType AS ndt ON ndt.NDT_ID = t.CH_NDTMethod
    JOIN HJGL_PW_JointInfo AS j ON j.JOT_ID = ti.JOT_ID
    LEFT JOIN HJGL_PW_IsoInfo AS iso ON iso.ISO_ID = j.ISO_ID
    LEFT JOIN HJGL_BO_WeldReportMain AS rep ON rep.DReportID = j.DReportID
    LEFT JOIN HJGL_BS_Welder AS cell ON cell.WED_ID = j.JOT_CellWelder
    LEFT JOIN HJGL_BS_Welder AS floor1 ON floor1.WED_ID = j.JOT_FloorWelder
    LEFT JOIN Base_Unit AS unit ON unit.UnitId = ISNULL(cell.WED_Unit, floor1.WED_Unit)
    WHERE ndt.NDT_Code LIKE 'RT%'
      AND (@unitId IS NULL OR cell.WED_Unit = @unitId OR floor1.WED_Unit = @unitId)
      AND (@date1 IS NULL OR rep.JOT_WeldDate >= @date1)
      AND (@date2 IS NULL OR rep.JOT_WeldDate <= @date2)
    ORDER BY iso.ISO_IsoNo, j.JOT_JointNo, q.FilmNum
END
GO

-- Welder performance: per welder, the joints welded (cover or root pass) in the period, their inches, RT films and films
-- passed, of the projects (a comma-ended list of ids), installation, steel and unit given.
CREATE PROCEDURE dbo.HJGL_sp_rpt_welderPerformance
    @unitcode NVARCHAR(50) = NULL,
    @steel NVARCHAR(50) = NULL,
    @WED_ID NVARCHAR(50) = NULL,
    @date1 DATETIME = NULL,
    @date2 DATETIME = NULL,
    @projectId NVARCHAR(MAX) = NULL,
    @installationId NVARCHAR(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT w.WED_ID, w.WED_Code, w.WED_Name, unit.UnitName, COUNT(j.JOT_ID) AS JointNum, SUM(j.JOT_DoneDin) AS DoneDin,
           SUM(ISNULL(f.FilmNum, 0)) AS FilmNum, SUM(ISNULL(f.PassFilmNum, 0)) AS PassFilmNum
    FROM HJGL_BS_Welder AS w
    JOIN HJGL_PW_JointInfo AS j ON j.JOT_CellWelder = w.WED_ID OR j.JOT_FloorWelder = w.WED_ID
    LEFT JOIN HJGL_BO_WeldReportMain AS rep ON rep.DReportID = j.DReportID
    LEFT JOIN (SELECT q.JOT_ID, COUNT(*) AS FilmNum, SUM(CASE WHEN q.IsPass = N'合格' THEN 1 ELSE 0 END) AS PassFilmNum
               FROM HJGL_BO_QualityRating AS q
               JOIN HJGL_CH_TrustItem AS ti ON ti.CH_TrustItemID = q.CH_TrustItemID
               JOIN HJGL_CH_Trust AS t ON t.CH_TrustID = ti.CH_TrustID
               JOIN HJGL_BS_NDTType AS ndt ON ndt.NDT_ID = t.CH_NDTMethod
               WHERE ndt.NDT_Code LIKE 'RT%' GROUP BY q.JOT_ID) AS f ON f.JOT_ID = j.JOT_ID
    LEFT JOIN Base_Unit AS unit ON unit.UnitId = w.WED_Unit
    WHERE (@unitcode IS NULL OR w.WED_Unit = @unitcode)
      AND (@WED_ID IS NULL OR w.WED_ID = @WED_ID)
      AND (@steel IS NULL OR j.STE_ID = @steel)
      AND (@installationId IS NULL OR j.InstallationId = @installationId)
      AND (@date1 IS NULL OR rep.JOT_WeldDate >= @date1)
      AND (@date2 IS NULL OR rep.JOT_WeldDate <= @date2)
      AND (@projectId IS NULL OR CHARINDEX(j.ProjectId + ',', @projectId) > 0)
    GROUP BY w.WED_ID, w.WED_Code, w.WED_Name, unit.UnitName
    ORDER BY w.WED_Code
END
GO
