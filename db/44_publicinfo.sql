-- Public information (src/PublicInfo): the welding base lists (components, DN/outside diameter reference, defects,
-- detection rates, groove types, weld types, welding methods, piping classes and their inspection rules), welder
-- violation types and welder violations, the standards and laws file registers, and the statistics procedures.

CREATE TABLE dbo.Base_Components (
    ComponentsId NVARCHAR(50) NOT NULL,
    ComponentsCode NVARCHAR(50) NULL,
    ComponentsName NVARCHAR(200) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_Components PRIMARY KEY (ComponentsId)
)
GO
CREATE TABLE dbo.Base_DNCompare (
    DNCompareId NVARCHAR(50) NOT NULL,
    PipeSize NVARCHAR(50) NULL,
    OutSizeDia DECIMAL(18,2) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_DNCompare PRIMARY KEY (DNCompareId)
)
GO
CREATE TABLE dbo.Base_Defect (
    DefectId NVARCHAR(50) NOT NULL,
    DefectName NVARCHAR(100) NULL,
    DefectEngName NVARCHAR(200) NULL,
    CONSTRAINT PK_Base_Defect PRIMARY KEY (DefectId)
)
GO
CREATE TABLE dbo.Base_DetectionRate (
    DetectionRateId NVARCHAR(50) NOT NULL,
    DetectionRateCode NVARCHAR(50) NULL,
    DetectionRateValue INT NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_DetectionRate PRIMARY KEY (DetectionRateId)
)
GO
CREATE TABLE dbo.Base_GrooveType (
    GrooveTypeId NVARCHAR(50) NOT NULL,
    GrooveTypeCode NVARCHAR(50) NULL,
    GrooveTypeName NVARCHAR(100) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_GrooveType PRIMARY KEY (GrooveTypeId)
)
GO
CREATE TABLE dbo.Base_WeldType (
    WeldTypeId NVARCHAR(50) NOT NULL,
    WeldTypeCode NVARCHAR(50) NULL,
    WeldTypeName NVARCHAR(100) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_WeldType PRIMARY KEY (WeldTypeId)
)
GO
CREATE TABLE dbo.Base_WeldingMethod (
    WeldingMethodId NVARCHAR(50) NOT NULL,
    WeldingMethodCode NVARCHAR(50) NULL,
    WeldingMethodName NVARCHAR(100) NULL,
    ConsumablesType NVARCHAR(50) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_WeldingMethod PRIMARY KEY (WeldingMethodId)
)
GO
CREATE TABLE dbo.Base_PipingClass (
    PipingClassId NVARCHAR(50) NOT NULL,
    PipingClassCode NVARCHAR(50) NULL,
    PipingClassName NVARCHAR(100) NULL,
    PNO NVARCHAR(50) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_PipingClass PRIMARY KEY (PipingClassId)
)
GO
CREATE TABLE dbo.Base_PipingClassDetail (
    PipingClassDetailId NVARCHAR(50) NOT NULL,
    PipingClassId NVARCHAR(50) NULL,
    WeldTypeId NVARCHAR(50) NULL,
    DetectionTypeId NVARCHAR(50) NULL,
    DetectionRateId NVARCHAR(50) NULL,
    AcceptLevel NVARCHAR(50) NULL,
    SizeMin DECIMAL(18,2) NULL,
    SizeMax DECIMAL(18,2) NULL,
    ThicknessMin DECIMAL(18,2) NULL,
    ThicknessMax DECIMAL(18,2) NULL,
    CONSTRAINT PK_Base_PipingClassDetail PRIMARY KEY (PipingClassDetailId)
)
GO
CREATE VIEW dbo.View_Base_PipingClassDetail AS
SELECT d.PipingClassDetailId, d.PipingClassId, d.WeldTypeId, d.DetectionTypeId, d.DetectionRateId, d.AcceptLevel,
       d.SizeMin, d.SizeMax, d.ThicknessMin, d.ThicknessMax,
       c.PipingClassCode, c.PipingClassName, w.WeldTypeCode, t.DetectionTypeCode, r.DetectionRateCode
FROM dbo.Base_PipingClassDetail AS d
LEFT JOIN dbo.Base_PipingClass AS c ON c.PipingClassId = d.PipingClassId
LEFT JOIN dbo.Base_WeldType AS w ON w.WeldTypeId = d.WeldTypeId
LEFT JOIN dbo.Base_DetectionType AS t ON t.DetectionTypeId = d.DetectionTypeId
LEFT JOIN dbo.Base_DetectionRate AS r ON r.DetectionRateId = d.DetectionRateId
GO
CREATE TABLE dbo.Base_WelderViolationType (
    WelderViolationTypeId NVARCHAR(50) NOT NULL,
    WelderViolationType NVARCHAR(200) NULL,
    Flag NVARCHAR(10) NULL,
    Remark NVARCHAR(500) NULL,
    CONSTRAINT PK_Base_WelderViolationType PRIMARY KEY (WelderViolationTypeId)
)
GO
CREATE TABLE dbo.Welder_Violation (
    WelderViolationId NVARCHAR(50) NOT NULL,
    WelderId NVARCHAR(50) NULL,
    UnitId NVARCHAR(50) NULL,
    ViolationDate DATETIME NULL,
    WelderViolationTypeId NVARCHAR(50) NULL,
    Results NVARCHAR(200) NULL,
    SpecialNote NVARCHAR(1000) NULL,
    Project NVARCHAR(200) NULL,
    RecordMan NVARCHAR(50) NULL,
    CONSTRAINT PK_Welder_Violation PRIMARY KEY (WelderViolationId)
)
GO
CREATE TABLE dbo.FileControl_CompanyStandards (
    CompanyStandardsId NVARCHAR(50) NOT NULL,
    CompanyStandardsCode NVARCHAR(50) NULL,
    CompanyStandardsName NVARCHAR(200) NULL,
    Abstract NVARCHAR(1000) NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    Remarks NVARCHAR(1000) NULL,
    AttachUrl NVARCHAR(1000) NULL,
    CONSTRAINT PK_FileControl_CompanyStandards PRIMARY KEY (CompanyStandardsId)
)
GO
CREATE TABLE dbo.FileControl_DomesticLawsRegulations (
    DomesticLawsRegulationsId NVARCHAR(50) NOT NULL,
    DomesticLawsRegulationsCode NVARCHAR(50) NULL,
    DomesticLawsRegulationsName NVARCHAR(200) NULL,
    Abstract NVARCHAR(1000) NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    Remarks NVARCHAR(1000) NULL,
    AttachUrl NVARCHAR(1000) NULL,
    CONSTRAINT PK_FileControl_DomesticLawsRegulations PRIMARY KEY (DomesticLawsRegulationsId)
)
GO
CREATE TABLE dbo.FileControl_DomesticStandards (
    DomesticStandardsId NVARCHAR(50) NOT NULL,
    DomesticStandardsCode NVARCHAR(50) NULL,
    DomesticStandardsName NVARCHAR(200) NULL,
    Abstract NVARCHAR(1000) NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    Remarks NVARCHAR(1000) NULL,
    AttachUrl NVARCHAR(1000) NULL,
    CONSTRAINT PK_FileControl_DomesticStandards PRIMARY KEY (DomesticStandardsId)
)
GO
CREATE TABLE dbo.FileControl_ForeignStandards (
    ForeignStandardsId NVARCHAR(50) NOT NULL,
    ForeignStandardsCode NVARCHAR(50) NULL,
    ForeignStandardsName NVARCHAR(200) NULL,
    Abstract NVARCHAR(1000) NULL,
    CompileMan NVARCHAR(50) NULL,
    CompileDate DATETIME NULL,
    Remarks NVARCHAR(1000) NULL,
    AttachUrl NVARCHAR(1000) NULL,
    CONSTRAINT PK_FileControl_ForeignStandards PRIMARY KEY (ForeignStandardsId)
)
GO

-- Columns of the welding tables that the base lists check before a delete (piping class of a pipeline; components,
-- groove type and welding method of a joint).
ALTER TABLE dbo.Pipeline_Pipeline ADD PipingClassId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD PipeAssembly1Id NVARCHAR(50) NULL, GrooveTypeId NVARCHAR(50) NULL, WeldingMethodId NVARCHAR(50) NULL
GO

-- Columns of the welding and testing tables that the statistics read: the unit of a welding daily report, the
-- welders of a joint (root and cover), the films of an inspection item and how many passed.
ALTER TABLE dbo.Pipeline_WeldingDaily ADD UnitId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Pipeline_WeldJoint ADD BackingWelderId NVARCHAR(50) NULL, CoverWelderId NVARCHAR(50) NULL
GO
ALTER TABLE dbo.Batch_NDEItem ADD TotalFilm INT NULL, PassFilm INT NULL
GO

-- Welding quality per project and month (StatisticsByMonthly): joints and dyne (size) welded in the month of their
-- daily report, films inspected on those joints and how many passed, first-pass rate in percent. Filters: project
-- type, project short name (contains), project, year (yyyy); NULL = all.
CREATE PROCEDURE dbo.WeldingQualityMonthStatisticReport
    @projectType NVARCHAR(50) = NULL,
    @projectShort NVARCHAR(500) = NULL,
    @projectId NVARCHAR(50) = NULL,
    @Year NVARCHAR(10) = NULL
AS
BEGIN
    SELECT w.ProjectId + w.Months AS Id, p.ProjectCode, p.ProjectName, w.Months, w.WeldJointNum, w.TotalSize,
           ISNULL(f.TotalFilm, 0) AS TotalFilm, ISNULL(f.PassFilm, 0) AS PassFilm,
           CASE WHEN ISNULL(f.TotalFilm, 0) = 0 THEN 0 ELSE CAST(ROUND(f.PassFilm * 100.0 / f.TotalFilm, 2) AS DECIMAL(18,2)) END AS PassRate
    FROM (SELECT j.ProjectId, CONVERT(VARCHAR(7), d.WeldingDate, 120) AS Months, COUNT(*) AS WeldJointNum, SUM(ISNULL(j.Size, 0)) AS TotalSize
          FROM dbo.Pipeline_WeldJoint AS j
          INNER JOIN dbo.Pipeline_WeldingDaily AS d ON d.WeldingDailyId = j.WeldingDailyId
          GROUP BY j.ProjectId, CONVERT(VARCHAR(7), d.WeldingDate, 120)) AS w
    INNER JOIN dbo.Base_Project AS p ON p.ProjectId = w.ProjectId
    LEFT JOIN (SELECT j.ProjectId, CONVERT(VARCHAR(7), d.WeldingDate, 120) AS Months, SUM(ISNULL(n.TotalFilm, 0)) AS TotalFilm, SUM(ISNULL(n.PassFilm, 0)) AS PassFilm
               FROM dbo.Batch_NDEItem AS n
               INNER JOIN dbo.Batch_BatchTrustItem AS t ON t.TrustBatchItemId = n.TrustBatchItemId
               INNER JOIN dbo.Pipeline_WeldJoint AS j ON j.WeldJointId = t.WeldJointId
               INNER JOIN dbo.Pipeline_WeldingDaily AS d ON d.WeldingDailyId = j.WeldingDailyId
               GROUP BY j.ProjectId, CONVERT(VARCHAR(7), d.WeldingDate, 120)) AS f ON f.ProjectId = w.ProjectId AND f.Months = w.Months
    WHERE (@projectType IS NULL OR p.ProjectTypeId = @projectType)
      AND (@projectShort IS NULL OR p.ShortName LIKE '%' + @projectShort + '%')
      AND (@projectId IS NULL OR p.ProjectId = @projectId)
      AND (@Year IS NULL OR LEFT(w.Months, 4) = @Year)
    ORDER BY p.ProjectCode, w.Months
END
GO

-- Welding per unit (StatisticsByUnit): the dyne (size) each unit has welded up to the start date and up to the end
-- date, and its first-pass rate (passed films / inspected films, percent) over the same two spans. Filter: project type.
CREATE PROCEDURE dbo.UnitReport
    @projectTypeId NVARCHAR(50) = NULL,
    @startDate NVARCHAR(50) = NULL,
    @endDate NVARCHAR(50) = NULL
AS
BEGIN
    SELECT u.UnitId, u.UnitName,
           SUM(CASE WHEN @startDate IS NULL OR d.WeldingDate <= @startDate THEN ISNULL(j.Size, 0) ELSE 0 END) AS SizeToStart,
           SUM(CASE WHEN @endDate IS NULL OR d.WeldingDate <= @endDate THEN ISNULL(j.Size, 0) ELSE 0 END) AS SizeToEnd,
           CASE WHEN SUM(CASE WHEN @startDate IS NULL OR d.WeldingDate <= @startDate THEN ISNULL(n.TotalFilm, 0) ELSE 0 END) = 0 THEN 0
                ELSE CAST(ROUND(SUM(CASE WHEN @startDate IS NULL OR d.WeldingDate <= @startDate THEN ISNULL(n.PassFilm, 0) ELSE 0 END) * 100.0
                     / SUM(CASE WHEN @startDate IS NULL OR d.WeldingDate <= @startDate THEN ISNULL(n.TotalFilm, 0) ELSE 0 END), 2) AS DECIMAL(18,2)) END AS PassRateToStart,
           CASE WHEN SUM(CASE WHEN @endDate IS NULL OR d.WeldingDate <= @endDate THEN ISNULL(n.TotalFilm, 0) ELSE 0 END) = 0 THEN 0
                ELSE CAST(ROUND(SUM(CASE WHEN @endDate IS NULL OR d.WeldingDate <= @endDate THEN ISNULL(n.PassFilm, 0) ELSE 0 END) * 100.0
                     / SUM(CASE WHEN @endDate IS NULL OR d.WeldingDate <= @endDate THEN ISNULL(n.TotalFilm, 0) ELSE 0 END), 2) AS DECIMAL(18,2)) END AS PassRateToEnd
    FROM dbo.Pipeline_WeldJoint AS j
    INNER JOIN dbo.Pipeline_WeldingDaily AS d ON d.WeldingDailyId = j.WeldingDailyId
    INNER JOIN dbo.Base_Unit AS u ON u.UnitId = d.UnitId
    INNER JOIN dbo.Base_Project AS p ON p.ProjectId = j.ProjectId
    LEFT JOIN (SELECT t.WeldJointId, SUM(ISNULL(i.TotalFilm, 0)) AS TotalFilm, SUM(ISNULL(i.PassFilm, 0)) AS PassFilm
               FROM dbo.Batch_NDEItem AS i
               INNER JOIN dbo.Batch_BatchTrustItem AS t ON t.TrustBatchItemId = i.TrustBatchItemId
               GROUP BY t.WeldJointId) AS n ON n.WeldJointId = j.WeldJointId
    WHERE (@projectTypeId IS NULL OR p.ProjectTypeId = @projectTypeId)
    GROUP BY u.UnitId, u.UnitName
    ORDER BY u.UnitName
END
GO

-- Welder ranking (WelderRank): per welder (root or cover welder of a joint welded in the date span) the joints, dyne,
-- inspected and passed films and the first-pass rate in percent, best rate first. Filters: project type, project, dates.
CREATE PROCEDURE dbo.WelderRanking
    @projectTypeId NVARCHAR(50) = NULL,
    @startDate NVARCHAR(50) = NULL,
    @endDate NVARCHAR(50) = NULL,
    @projectId NVARCHAR(50) = NULL
AS
BEGIN
    SELECT w.WelderId, w.WelderCode, w.WelderName, COUNT(*) AS WeldJointNum, SUM(ISNULL(j.Size, 0)) AS TotalSize,
           SUM(ISNULL(n.TotalFilm, 0)) AS TotalFilm, SUM(ISNULL(n.PassFilm, 0)) AS PassFilm,
           CASE WHEN SUM(ISNULL(n.TotalFilm, 0)) = 0 THEN 0
                ELSE CAST(ROUND(SUM(ISNULL(n.PassFilm, 0)) * 100.0 / SUM(ISNULL(n.TotalFilm, 0)), 2) AS DECIMAL(18,2)) END AS PassRate
    FROM dbo.Pipeline_WeldJoint AS j
    INNER JOIN dbo.Pipeline_WeldingDaily AS d ON d.WeldingDailyId = j.WeldingDailyId
    INNER JOIN dbo.Welder_Welder AS w ON w.WelderId = j.BackingWelderId OR w.WelderId = j.CoverWelderId
    INNER JOIN dbo.Base_Project AS p ON p.ProjectId = j.ProjectId
    LEFT JOIN (SELECT t.WeldJointId, SUM(ISNULL(i.TotalFilm, 0)) AS TotalFilm, SUM(ISNULL(i.PassFilm, 0)) AS PassFilm
               FROM dbo.Batch_NDEItem AS i
               INNER JOIN dbo.Batch_BatchTrustItem AS t ON t.TrustBatchItemId = i.TrustBatchItemId
               GROUP BY t.WeldJointId) AS n ON n.WeldJointId = j.WeldJointId
    WHERE (@projectTypeId IS NULL OR p.ProjectTypeId = @projectTypeId)
      AND (@projectId IS NULL OR j.ProjectId = @projectId)
      AND (@startDate IS NULL OR d.WeldingDate >= @startDate)
      AND (@endDate IS NULL OR d.WeldingDate <= @endDate)
    GROUP BY w.WelderId, w.WelderCode, w.WelderName
    ORDER BY PassRate DESC, w.WelderCode
END
GO
