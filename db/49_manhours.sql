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
    ManHours1 DECIMAL(18,0) NULL,
    CheckersId NVARCHAR(50) NULL,
    Ratio2 DECIMAL(18,2) NULL,
    ManHours2 DECIMAL(18,0) NULL,
    ApproversId NVARCHAR(50) NULL,
    Ratio3 DECIMAL(18,2) NULL,
    ManHours3 DECIMAL(18,0) NULL,
    LeadersId NVARCHAR(50) NULL,
    Ratio4 DECIMAL(18,2) NULL,
    ManHours4 DECIMAL(18,0) NULL,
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
    DesignRectId INT NULL,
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
-- Users with their department and role (ManHours statistics tree).
DROP VIEW dbo.View_Sys_Users
GO
CREATE VIEW dbo.View_Sys_Users
AS
SELECT u.UserId, u.UserCode, u.UserName, u.Email, u.DepartId, d.DepartCode, d.DepartName, u.IsPost, u.RoleId, r.RoleName
FROM dbo.Sys_User AS u
LEFT JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
LEFT JOIN dbo.Sys_Role AS r ON r.RoleId = u.RoleId
GO
-- The man-hour plan rows with their project and engineer (his name when the row has none); IsCalculated: he is on post.
CREATE VIEW dbo.View_NewManHours_Plan
AS
SELECT p.ManHoursPlanId, p.ResourcePlanId, p.EProjectId, p.DisciplineId, p.Discipline, p.EngineerId, ISNULL(p.EngineerName, u.UserName) AS EngineerName,
       p.Roles, p.Account, p.ManHours, p.AccountDisabled, p.IsClose,
       CASE WHEN u.IsPost = 1 THEN 1 ELSE 0 END AS IsCalculated,
       e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.ProjectControl_JobType, e.ProjectControl_JobStatus,
       e.ProjectControl_PC_CancelDate, e.CM_MA_MC, e.PM_MA_ProjectApproval, e.Job_Hold, u.DepartId
FROM dbo.ManHours_Plan AS p
LEFT JOIN dbo.Editor_EProject AS e ON e.EProjectId = p.EProjectId
LEFT JOIN dbo.Sys_User AS u ON u.UserId = p.EngineerId
GO
-- ManHours information: a page of plan rows (Layer 1: the engineer @sId, 2: the engineers of the department @sId,
-- 0: all; @Status 1: open accounts only) and their count.
CREATE PROCEDURE dbo.Proc_NewManHours_Plan
    @JobNo NVARCHAR(100) = '',
    @JobType NVARCHAR(100) = '',
    @JobStatus NVARCHAR(100) = '',
    @sId NVARCHAR(50) = '',
    @pageSize INT = 10,
    @pageIndex INT = 1,
    @Layer INT = 0,
    @Status INT = 1
AS
BEGIN
    SET NOCOUNT ON
    SELECT t.* FROM
        (SELECT ROW_NUMBER() OVER (ORDER BY p.ProjectControl_JobNo DESC, p.EngineerName, p.Discipline) AS RowNum,
                p.ManHoursPlanId, p.EProjectId, p.ProjectControl_JobNo, p.ProjectControl_JobTitle, p.ProjectControl_JobType,
                p.ProjectControl_JobStatus, p.Discipline, p.Roles, p.Account, p.EngineerName, p.ManHours,
                (SELECT ISNULL(SUM(a.Hours), 0) FROM dbo.ManHours_Actual AS a WHERE a.ManHoursPlanId = p.ManHoursPlanId) AS ActualHours,
                (SELECT ISNULL(SUM(d.Hour), 0) FROM dbo.ManHours_PlanDetail AS d WHERE d.PlanManHoursId = p.ManHoursPlanId) AS PlanHours,
                CASE WHEN p.AccountDisabled = 1 THEN 'Yes' ELSE 'No' END AS AccountDisabled
         FROM dbo.View_NewManHours_Plan AS p
         WHERE (@JobNo = '' OR p.ProjectControl_JobNo LIKE '%' + @JobNo + '%')
           AND (@JobType = '' OR p.ProjectControl_JobType = @JobType)
           AND (@JobStatus = '' OR p.ProjectControl_JobStatus = @JobStatus)
           AND (@Layer = 0 OR (@Layer = 1 AND p.EngineerId = @sId) OR (@Layer = 2 AND p.DepartId = @sId))
           AND (@Status <> 1 OR ISNULL(p.AccountDisabled, 0) = 0)) AS t
    WHERE t.RowNum > (@pageIndex - 1) * @pageSize AND t.RowNum <= @pageIndex * @pageSize
    ORDER BY t.RowNum
    SELECT COUNT(*) AS recordsTotal
    FROM dbo.View_NewManHours_Plan AS p
    WHERE (@JobNo = '' OR p.ProjectControl_JobNo LIKE '%' + @JobNo + '%')
      AND (@JobType = '' OR p.ProjectControl_JobType = @JobType)
      AND (@JobStatus = '' OR p.ProjectControl_JobStatus = @JobStatus)
      AND (@Layer = 0 OR (@Layer = 1 AND p.EngineerId = @sId) OR (@Layer = 2 AND p.DepartId = @sId))
      AND (@Status <> 1 OR ISNULL(p.AccountDisabled, 0) = 0)
END
GO
-- Staffing plan of an engineer: his open plan rows; ManHours the planned hours, ActualHours those booked so far
-- (the page adds the months it shows to them).
CREATE PROCEDURE dbo.Proc_ManHoursPlanEditNew
    @engineerId NVARCHAR(50)
AS
BEGIN
    SET NOCOUNT ON
    SELECT p.ManHoursPlanId, p.ProjectControl_JobNo, p.ProjectControl_JobTitle, p.ProjectControl_JobType, p.ProjectControl_JobStatus,
           p.Discipline, p.Roles, p.Account, p.EngineerName, p.ResourcePlanId, p.EProjectId, p.DisciplineId, p.EngineerId,
           p.AccountDisabled, p.IsClose, p.IsCalculated, ISNULL(p.ManHours, 0) AS ManHours,
           (SELECT ISNULL(SUM(a.Hours), 0) FROM dbo.ManHours_Actual AS a WHERE a.ManHoursPlanId = p.ManHoursPlanId) AS ActualHours,
           0 AS TotalHours, '' AS Realization
    FROM dbo.View_NewManHours_Plan AS p
    WHERE p.EngineerId = @engineerId AND ISNULL(p.AccountDisabled, 0) = 0
    ORDER BY p.ProjectControl_JobNo DESC, p.Discipline
END
GO
-- Statistics per project: planned and booked hours, of the department's engineers or the one user when given.
CREATE PROCEDURE dbo.Proc_ManHoursStatisticsGrid1
    @departId NVARCHAR(50) = NULL,
    @userId NVARCHAR(50) = NULL
AS
BEGIN
    SET NOCOUNT ON
    SELECT e.EProjectId, e.ProjectControl_JobNo, e.ProjectControl_JobTitle, e.ProjectControl_JobType, e.ProjectControl_JobStatus,
           ISNULL((SELECT SUM(p.ManHours) FROM dbo.View_NewManHours_Plan AS p WHERE p.EProjectId = e.EProjectId
                     AND (@departId IS NULL OR p.DepartId = @departId) AND (@userId IS NULL OR p.EngineerId = @userId)), 0) AS ManhoursPlan,
           ISNULL((SELECT SUM(a.Hours) FROM dbo.ManHours_Actual AS a LEFT JOIN dbo.Sys_User AS u ON u.UserId = a.UserId
                   WHERE a.EProjectId = e.EProjectId
                     AND (@departId IS NULL OR u.DepartId = @departId) AND (@userId IS NULL OR a.UserId = @userId)), 0) AS ManhoursActual
    FROM dbo.Editor_EProject AS e
    WHERE EXISTS (SELECT 1 FROM dbo.View_NewManHours_Plan AS p WHERE p.EProjectId = e.EProjectId
                    AND (@departId IS NULL OR p.DepartId = @departId) AND (@userId IS NULL OR p.EngineerId = @userId))
       OR EXISTS (SELECT 1 FROM dbo.ManHours_Actual AS a LEFT JOIN dbo.Sys_User AS u ON u.UserId = a.UserId WHERE a.EProjectId = e.EProjectId
                    AND (@departId IS NULL OR u.DepartId = @departId) AND (@userId IS NULL OR a.UserId = @userId))
    ORDER BY e.ProjectControl_JobNo DESC
END
GO
-- Statistics per month (yyyyMM): planned hours (the staffing plan's months), booked hours and those booked without a plan,
-- of the department, the user and the project when given, from @startDate on.
CREATE PROCEDURE dbo.Proc_ManHoursStatisticsGrid2
    @departId NVARCHAR(50) = NULL,
    @userId NVARCHAR(50) = NULL,
    @eprojectId NVARCHAR(50) = NULL,
    @startDate DATETIME = NULL
AS
BEGIN
    SET NOCOUNT ON
    CREATE TABLE #hours (Months NVARCHAR(6), PlanHours FLOAT, ActualHours FLOAT, NoPlanHours FLOAT)
    INSERT INTO #hours (Months, PlanHours, ActualHours, NoPlanHours)
    SELECT CONVERT(NVARCHAR(6), d.DateMonth, 112), d.Hour, 0, 0
    FROM dbo.ManHours_PlanDetail AS d LEFT JOIN dbo.Sys_User AS u ON u.UserId = d.UserId
    WHERE (@departId IS NULL OR u.DepartId = @departId) AND (@userId IS NULL OR d.UserId = @userId)
      AND (@eprojectId IS NULL OR d.EProjectId = @eprojectId) AND (@startDate IS NULL OR d.DateMonth >= @startDate)
    INSERT INTO #hours (Months, PlanHours, ActualHours, NoPlanHours)
    SELECT a.ManHoursDate, 0, a.Hours, CASE WHEN ISNULL(a.ManHoursPlanId, '') = '' THEN a.Hours ELSE 0 END
    FROM dbo.ManHours_Actual AS a LEFT JOIN dbo.Sys_User AS u ON u.UserId = a.UserId
    WHERE (@departId IS NULL OR u.DepartId = @departId) AND (@userId IS NULL OR a.UserId = @userId)
      AND (@eprojectId IS NULL OR a.EProjectId = @eprojectId) AND (@startDate IS NULL OR a.ManHoursDate >= CONVERT(NVARCHAR(6), @startDate, 112))
    SELECT Months, SUM(PlanHours) AS PlanHours, SUM(ActualHours) AS ActualHours, SUM(NoPlanHours) AS NoPlanHours
    FROM #hours GROUP BY Months ORDER BY Months
    DROP TABLE #hours
END
GO
-- The older statistics page: per project (ManHours planned, Hours booked) and per month (TaskPlan, TaskActual, NoPlanned)
-- of the user (@Layer 1), the department with its sub-departments (2) or the sub-department (3); @Start, @End yyyyMM.
CREATE PROCEDURE dbo.Proc_NewManHoursStatistics
    @Layer INT = 0,
    @sId NVARCHAR(50) = '',
    @Start NVARCHAR(6) = '',
    @End NVARCHAR(6) = '',
    @DepartId NVARCHAR(50) = ''
AS
BEGIN
    SET NOCOUNT ON
    CREATE TABLE #users (UserId NVARCHAR(50))
    INSERT INTO #users (UserId)
    SELECT u.UserId FROM dbo.Sys_User AS u LEFT JOIN dbo.Base_Depart AS d ON d.DepartId = u.DepartId
    WHERE @Layer = 0 OR (@Layer = 1 AND u.UserId = @sId) OR (@Layer = 2 AND (u.DepartId = @sId OR d.SupCheckItem = @sId))
       OR (@Layer = 3 AND u.DepartId = @sId)
    SELECT e.EProjectId, e.ProjectControl_JobNo, e.ProjectControl_JobTitle,
           ISNULL((SELECT SUM(p.ManHours) FROM dbo.ManHours_Plan AS p WHERE p.EProjectId = e.EProjectId
                     AND p.EngineerId IN (SELECT UserId FROM #users)), 0) AS ManHours,
           ISNULL((SELECT SUM(a.Hours) FROM dbo.ManHours_Actual AS a WHERE a.EProjectId = e.EProjectId
                     AND a.UserId IN (SELECT UserId FROM #users)
                     AND (@Start = '' OR a.ManHoursDate >= @Start) AND (@End = '' OR a.ManHoursDate <= @End)), 0) AS Hours
    FROM dbo.Editor_EProject AS e
    WHERE EXISTS (SELECT 1 FROM dbo.ManHours_Plan AS p WHERE p.EProjectId = e.EProjectId AND p.EngineerId IN (SELECT UserId FROM #users))
    ORDER BY e.ProjectControl_JobNo DESC
    CREATE TABLE #months (Months NVARCHAR(6), TaskPlan FLOAT, TaskActual FLOAT, NoPlanned FLOAT)
    INSERT INTO #months (Months, TaskPlan, TaskActual, NoPlanned)
    SELECT CONVERT(NVARCHAR(6), d.DateMonth, 112), d.Hour, 0, 0 FROM dbo.ManHours_PlanDetail AS d
    WHERE d.UserId IN (SELECT UserId FROM #users)
    INSERT INTO #months (Months, TaskPlan, TaskActual, NoPlanned)
    SELECT a.ManHoursDate, 0, a.Hours, CASE WHEN ISNULL(a.ManHoursPlanId, '') = '' THEN a.Hours ELSE 0 END
    FROM dbo.ManHours_Actual AS a WHERE a.UserId IN (SELECT UserId FROM #users)
    SELECT Months, SUM(TaskPlan) AS TaskPlan, SUM(TaskActual) AS TaskActual, SUM(NoPlanned) AS NoPlanned
    FROM #months WHERE (@Start = '' OR Months >= @Start) AND (@End = '' OR Months <= @End)
    GROUP BY Months ORDER BY Months
    DROP TABLE #months
    DROP TABLE #users
END
GO
-- The older statistics page, a project's months (@Layer 1: the project @sId, 0: all).
CREATE PROCEDURE dbo.Proc_NewManHoursStatisticsChild
    @Layer INT = 0,
    @sId NVARCHAR(50) = '',
    @Start NVARCHAR(6) = '',
    @End NVARCHAR(6) = ''
AS
BEGIN
    SET NOCOUNT ON
    CREATE TABLE #months (Months NVARCHAR(6), TaskPlan FLOAT, TaskActual FLOAT, NoPlanned FLOAT)
    INSERT INTO #months (Months, TaskPlan, TaskActual, NoPlanned)
    SELECT CONVERT(NVARCHAR(6), d.DateMonth, 112), d.Hour, 0, 0 FROM dbo.ManHours_PlanDetail AS d
    WHERE @Layer = 0 OR d.EProjectId = @sId
    INSERT INTO #months (Months, TaskPlan, TaskActual, NoPlanned)
    SELECT a.ManHoursDate, 0, a.Hours, CASE WHEN ISNULL(a.ManHoursPlanId, '') = '' THEN a.Hours ELSE 0 END
    FROM dbo.ManHours_Actual AS a WHERE @Layer = 0 OR a.EProjectId = @sId
    SELECT Months, SUM(TaskPlan) AS TaskPlan, SUM(TaskActual) AS TaskActual, SUM(NoPlanned) AS NoPlanned
    FROM #months WHERE (@Start = '' OR Months >= @Start) AND (@End = '' OR Months <= @End)
    GROUP BY Months ORDER BY Months
    DROP TABLE #months
END
GO
-- The project's man-hour plan per month (Common/MainHandler.ashx): planned (staffing plan) and booked hours.
CREATE PROCEDURE dbo.Proc_ManHoursPlan
    @sId NVARCHAR(50)
AS
BEGIN
    SET NOCOUNT ON
    CREATE TABLE #months (Monthly NVARCHAR(6), ManHoursPlan FLOAT, ManHoursActual FLOAT)
    INSERT INTO #months (Monthly, ManHoursPlan, ManHoursActual)
    SELECT CONVERT(NVARCHAR(6), d.DateMonth, 112), d.Hour, 0 FROM dbo.ManHours_PlanDetail AS d WHERE d.EProjectId = @sId
    INSERT INTO #months (Monthly, ManHoursPlan, ManHoursActual)
    SELECT a.ManHoursDate, 0, a.Hours FROM dbo.ManHours_Actual AS a WHERE a.EProjectId = @sId
    SELECT Monthly, SUM(ManHoursPlan) AS ManHoursPlan, SUM(ManHoursActual) AS ManHoursActual
    FROM #months GROUP BY Monthly ORDER BY Monthly
    DROP TABLE #months
END
GO
-- The project's schedule of the design WBS (Editor_PM): first the civil design rows, then the mechanical/E&I ones
-- (the resource plan's Detail Eng. Civil and Mech/EI dates).
CREATE PROCEDURE dbo.Proc_View_ResourcePlanDetailWBS
    @EProjectId NVARCHAR(50)
AS
BEGIN
    SET NOCOUNT ON
    SELECT pm.DisciplinesWBSCode, pm.DisciplinesWBSName, pm.WBS,
           CONVERT(NVARCHAR(10), pm.SchStart, 23) AS Sch_Start, CONVERT(NVARCHAR(10), pm.SchEnd, 23) AS Sch_End
    FROM dbo.Editor_PM AS pm
    WHERE pm.EProjectId = @EProjectId AND pm.DisciplinesWBSName LIKE '%Civil%'
    SELECT pm.DisciplinesWBSCode, pm.DisciplinesWBSName, pm.WBS,
           CONVERT(NVARCHAR(10), pm.SchStart, 23) AS Sch_Start, CONVERT(NVARCHAR(10), pm.SchEnd, 23) AS Sch_End
    FROM dbo.Editor_PM AS pm
    WHERE pm.EProjectId = @EProjectId AND pm.DisciplinesWBSName NOT LIKE '%Civil%'
      AND pm.DisciplinesWBSCode IN (SELECT w.DisciplinesWBSCode FROM dbo.Base_DisciplinesWBS AS w WHERE w.Type = '1')
END
GO
