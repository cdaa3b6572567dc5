/*
 * Maps the man-hour, resource plan, design input and notice tables, plus the view
 * dbo.View_NewManHours_Plan, for LINQ to SQL, and adds project control columns to Editor_EProject.
 * Rows share string ids. ManHours_Actual carries ManHoursPlanId and ResourcePlanId, ManHours_Plan
 * and Resource_PlanDetail carry ResourcePlanId, and ManHours_PlanDetail carries PlanManHoursId.
 * Most classes also carry EProjectId. View_NewManHours_Plan repeats every ManHours_Plan column and
 * adds IsCalculated and four ProjectControl fields. Hours have different types in different
 * tables: int? on plans, double? on plan details and actuals, and decimal? on resource plan
 * details.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.ManHours_Plan")]
    public partial class ManHours_Plan
    {
        /// <summary>
        /// String key with no generated value; an insert sends whatever ManHoursPlanId the object
        /// holds, and the primary key refuses null.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string ManHoursPlanId { get; set; }
        [Column] public string ResourcePlanId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string DisciplineId { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public string EngineerId { get; set; }
        [Column] public string EngineerName { get; set; }
        [Column] public string Roles { get; set; }
        [Column] public string Account { get; set; }
        /// <summary>
        /// Whole hours as int?, so a value like 7.5 from a double? Hour or Hours column must be
        /// converted to fit; for example, (int)7.5 gives 7.
        /// </summary>
        [Column] public int? ManHours { get; set; }
        /// <summary>
        /// AccountDisabled and IsClose are int? rather than bool?, so filters compare against a
        /// number, and a null value matches neither 0 nor 1.
        /// </summary>
        [Column] public int? AccountDisabled { get; set; }
        [Column] public int? IsClose { get; set; }
    }

    [Table(Name = "dbo.ManHours_PlanDetail")]
    public partial class ManHours_PlanDetail
    {
        [Column(IsPrimaryKey = true)] public string ManHoursPlanDetailId { get; set; }
        /// <summary>
        /// This name differs from the ManHoursPlanId used in the other tables, so a query that uses
        /// ManHoursPlanId on this class will not compile.
        /// </summary>
        [Column] public string PlanManHoursId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string UserName { get; set; }
        /// <summary>
        /// DateMonth is a full DateTime?, so grouping by month needs its Year and Month parts,
        /// since two days of one month are distinct values.
        /// </summary>
        [Column] public DateTime? DateMonth { get; set; }
        /// <summary>
        /// Nullable double; a SQL Sum over it skips null rows, so 8, null and 4.5 give 12.5.
        /// </summary>
        [Column] public double? Hour { get; set; }
    }

    [Table(Name = "dbo.ManHours_Actual")]
    public partial class ManHours_Actual
    {
        [Column(IsPrimaryKey = true)] public string ManHoursActualId { get; set; }
        [Column] public string ManHoursPlanId { get; set; }
        [Column] public string ResourcePlanId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string Type { get; set; }
        [Column] public string Description { get; set; }
        [Column] public string DisciplineId { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string UserName { get; set; }
        [Column] public string Roles { get; set; }
        [Column] public string Account { get; set; }
        /// <summary>
        /// Month is a DateTime? while ManHoursDate is a string; they are separate columns, and this
        /// mapping does not keep them in step.
        /// </summary>
        [Column] public DateTime? Month { get; set; }
        /// <summary>
        /// Nullable double: 8 and 7.5 hours sum to 15.5, a value the int? ManHours of a plan cannot
        /// hold exactly.
        /// </summary>
        [Column] public double? Hours { get; set; }
        [Column] public string Itype { get; set; }
        [Column] public string ManHoursDate { get; set; }
    }

    [Table(Name = "dbo.View_NewManHours_Plan")]
    public partial class View_NewManHours_Plan
    {
        /// <summary>
        /// View key: with object tracking on, one object is returned per ManHoursPlanId, so
        /// duplicate keys in the view would collapse into the first row read.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string ManHoursPlanId { get; set; }
        [Column] public string ResourcePlanId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string DisciplineId { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public string EngineerId { get; set; }
        [Column] public string EngineerName { get; set; }
        [Column] public string Roles { get; set; }
        [Column] public string Account { get; set; }
        [Column] public int? ManHours { get; set; }
        [Column] public int? AccountDisabled { get; set; }
        [Column] public int? IsClose { get; set; }
        /// <summary>
        /// This column is on the view only; ManHours_Plan has no IsCalculated column.
        /// </summary>
        [Column] public int? IsCalculated { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobTitle { get; set; }
        [Column] public string ProjectControl_JobType { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
    }

    [Table(Name = "dbo.Resource_Plan")]
    public partial class Resource_Plan
    {
        [Column(IsPrimaryKey = true)] public string ResourcePlanId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string WO { get; set; }
        /// <summary>
        /// Each stage has a DateTime? start and a bool? NotApplicable flag; only ProjectApproval
        /// and MC lack an end date.
        /// </summary>
        [Column] public DateTime? ProjectApproval_Sch_Start { get; set; }
        [Column] public bool? ProjectApproval_Sch_NotApplicable { get; set; }
        [Column] public DateTime? Detail_Eng_Civil_Sch_Start { get; set; }
        [Column] public DateTime? Detail_Eng_Civil_Sch_End { get; set; }
        [Column] public bool? Detail_Eng_Civil_Sch_NotApplicable { get; set; }
        [Column] public DateTime? Detail_Eng_Mech_EI_Sch_Start { get; set; }
        [Column] public DateTime? Detail_Eng_Mech_EI_Sch_End { get; set; }
        [Column] public bool? Detail_Eng_Mech_EI_Sch_NotApplicable { get; set; }
        [Column] public DateTime? LLE_Procurement_Sch_Start { get; set; }
        [Column] public DateTime? LLE_Procurement_Sch_End { get; set; }
        [Column] public bool? LLE_Procurement_Sch_NotApplicable { get; set; }
        [Column] public DateTime? Const_Civil_Sch_Start { get; set; }
        [Column] public DateTime? Const_Civil_Sch_End { get; set; }
        [Column] public bool? Const_Civil_Sch_NotApplicable { get; set; }
        /// <summary>
        /// Const_Mech_EI names have no Sch part, unlike the other stages, so code matching columns
        /// by name has to treat these three separately.
        /// </summary>
        [Column] public DateTime? Const_Mech_EI_Start { get; set; }
        [Column] public DateTime? Const_Mech_EI_End { get; set; }
        [Column] public bool? Const_Mech_EI_NotApplicable { get; set; }
        [Column] public DateTime? MC_Sch_Start { get; set; }
        [Column] public bool? MC_Sch_NotApplicable { get; set; }
        [Column] public string Phase { get; set; }
        [Column] public string Design { get; set; }
        [Column] public string Procurement { get; set; }
        [Column] public string Construction { get; set; }
        /// <summary>
        /// IsClose is int? here too, and CountNum is a nullable int.
        /// </summary>
        [Column] public int? IsClose { get; set; }
        [Column] public int? CountNum { get; set; }
        [Column] public DateTime? CreateDate { get; set; }
    }

    [Table(Name = "dbo.Resource_PlanDetail")]
    public partial class Resource_PlanDetail
    {
        [Column(IsPrimaryKey = true)] public string ResourcePlanDetailId { get; set; }
        [Column] public string ResourcePlanId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string DisciplinesWBSId { get; set; }
        [Column] public string DisciplinesWBSCode { get; set; }
        [Column] public string DisciplinesWBSName { get; set; }
        [Column] public string WBS { get; set; }
        /// <summary>
        /// Four groups follow in order, each with a person id string, a decimal? ratio and decimal?
        /// man-hours numbered 1 to 4: Designers, Checkers, Approvers and Leaders.
        /// </summary>
        [Column] public string DesignersId { get; set; }
        /// <summary>
        /// Decimal keeps exact tenths, so 0.1 + 0.2 gives exactly 0.3, where double gives
        /// 0.30000000000000004.
        /// </summary>
        [Column] public decimal? Ratio1 { get; set; }
        [Column] public decimal? ManHours1 { get; set; }
        [Column] public string CheckersId { get; set; }
        [Column] public decimal? Ratio2 { get; set; }
        [Column] public decimal? ManHours2 { get; set; }
        [Column] public string ApproversId { get; set; }
        [Column] public decimal? Ratio3 { get; set; }
        [Column] public decimal? ManHours3 { get; set; }
        [Column] public string LeadersId { get; set; }
        [Column] public decimal? Ratio4 { get; set; }
        [Column] public decimal? ManHours4 { get; set; }
        [Column] public string Types { get; set; }
        /// <summary>
        /// ISort is a nullable int, so an ascending sort on it puts null rows first on SQL Server.
        /// </summary>
        [Column] public int? ISort { get; set; }
        [Column] public DateTime? Sch_Start { get; set; }
        [Column] public DateTime? Sch_End { get; set; }
    }

    [Table(Name = "dbo.Editor_PM")]
    public partial class Editor_PM
    {
        [Column(IsPrimaryKey = true)] public string PMId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string DisciplinesWBSCode { get; set; }
        [Column] public string DisciplinesWBSName { get; set; }
        [Column] public string WBS { get; set; }
        /// <summary>
        /// Scheduled and revised dates are separate nullable pairs, so setting a revised date
        /// leaves SchStart and SchEnd unchanged in this mapping.
        /// </summary>
        [Column] public DateTime? SchStart { get; set; }
        [Column] public DateTime? SchEnd { get; set; }
        [Column] public DateTime? RevisedStart { get; set; }
        [Column] public DateTime? RevisedEnd { get; set; }
    }

    [Table(Name = "dbo.Design_Input")]
    public partial class Design_Input
    {
        [Column(IsPrimaryKey = true)] public string DesignInputId { get; set; }
        [Column] public string EProjectId { get; set; }
        /// <summary>
        /// Nullable int that shares its name with the int key of Design_Rect_Init; an inner join on
        /// it drops inputs whose DesignRectId is null.
        /// </summary>
        [Column] public int? DesignRectId { get; set; }
        [Column] public string DesignInputChName { get; set; }
        [Column] public string DesignInputEnName { get; set; }
        [Column] public string DesignInputNo { get; set; }
        [Column] public string IssuedDiscipline { get; set; }
        [Column] public string IssuedDisciplineCode { get; set; }
        [Column] public string ReceivedDiscipline { get; set; }
        [Column] public string ReceivedDisciplineCode { get; set; }
        [Column] public string IssuedMan { get; set; }
        [Column] public string ReceivedMan { get; set; }
        [Column] public DateTime? PlanStartDate { get; set; }
        [Column] public DateTime? PlanEndDate { get; set; }
        [Column] public DateTime? ActStartDate { get; set; }
        [Column] public DateTime? ActEndDate { get; set; }
        /// <summary>
        /// Three states; IsComplete == false leaves out rows where it is null.
        /// </summary>
        [Column] public bool? IsComplete { get; set; }
    }

    [Table(Name = "dbo.Design_Notice")]
    public partial class Design_Notice
    {
        [Column(IsPrimaryKey = true)] public string DesignNoticeId { get; set; }
        [Column] public string DesignInputId { get; set; }
        /// <summary>
        /// Same type as the DesignNoticeId key, but nothing in this mapping checks that it names an
        /// existing notice.
        /// </summary>
        [Column] public string Sup_DesignNoticeId { get; set; }
        [Column] public string DesignStage { get; set; }
        [Column] public string MutualIssuedNo { get; set; }
        [Column] public string MutualIssuedName { get; set; }
        [Column] public string MutualIssuedDef { get; set; }
        [Column] public DateTime? PlanMutualIssuedDate { get; set; }
        [Column] public DateTime? ActMutualIssuedDate { get; set; }
        [Column] public bool? IsNeedConfirm { get; set; }
        [Column] public string ConfirmResult { get; set; }
        [Column] public string IssuedMan { get; set; }
        [Column] public string ReceivedMan { get; set; }
        [Column] public string ReceivedManDef { get; set; }
        [Column] public string ProjectManagerId { get; set; }
        [Column] public string Flag { get; set; }
    }

    [Table(Name = "dbo.Design_NoticeFlow")]
    public partial class Design_NoticeFlow
    {
        [Column(IsPrimaryKey = true)] public string NoticeFlowId { get; set; }
        /// <summary>
        /// Not a key, so many flow rows can share one DesignNoticeId.
        /// </summary>
        [Column] public string DesignNoticeId { get; set; }
        [Column] public string SubmitMan { get; set; }
        [Column] public string SubmitStep { get; set; }
        [Column] public string HandleState { get; set; }
        [Column] public string HandleIdea { get; set; }
        /// <summary>
        /// Nullable; an ascending sort on it puts rows without a date first on SQL Server.
        /// </summary>
        [Column] public DateTime? SubmitDate { get; set; }
    }

    [Table(Name = "dbo.Design_Rect_Init")]
    public partial class Design_Rect_Init
    {
        /// <summary>
        /// Int key that the database does not generate here, so a new row inserts whatever
        /// DesignRectId it holds, which is 0 by default.
        /// </summary>
        [Column(IsPrimaryKey = true)] public int DesignRectId { get; set; }
        [Column] public string DesignInputChName { get; set; }
        [Column] public string DesignInputEnName { get; set; }
        [Column] public string DesignInputNo { get; set; }
        [Column] public string IssuedDiscipline { get; set; }
        [Column] public string IssuedDisciplineCode { get; set; }
    }

    public partial class Editor_EProject
    {
        [Column] public string ProjectControl_JobType { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
        [Column] public string ProjectControl_LeadByName { get; set; }
        [Column] public string ProjectControl_MOCFormNo { get; set; }
        /// <summary>
        /// Manager ids are plain strings, and nothing in this mapping ties them to a user row.
        /// </summary>
        [Column] public string ProjectControl_ProjectManagerId { get; set; }
        [Column] public string ProjectControl_ConstManagerId { get; set; }
        [Column] public string ProjectControl_EMManagerId { get; set; }
        [Column] public string ProjectControl_Account { get; set; }
        [Column] public string ProjectControl_NetworkNo { get; set; }
        [Column] public string ProjectControl_CI_Civil { get; set; }
        [Column] public string ProjectControl_CI_Electrical { get; set; }
        [Column] public string ProjectControl_CI_Equipment { get; set; }
        [Column] public string ProjectControl_CI_Instrument { get; set; }
        [Column] public string ProjectControl_CI_Process { get; set; }
        /// <summary>
        /// These DateTime? columns are nullable, so a comparison such as Job_Hold &lt; today drops
        /// rows where the value is null.
        /// </summary>
        [Column] public DateTime? ProjectControl_MS_Approval { get; set; }
        [Column] public DateTime? ProjectControl_MS_Close { get; set; }
        [Column] public DateTime? ProjectControl_Revised_MC_Date { get; set; }
        [Column] public DateTime? ProjectControl_PC_CancelDate { get; set; }
        [Column] public DateTime? Job_Hold { get; set; }
        [Column] public string PM_General_CDI { get; set; }
        [Column] public string PM_General_Priority { get; set; }
        [Column] public string PM_General_Category { get; set; }
        [Column] public string StudyWo { get; set; }
        [Column] public string CTEInvolved { get; set; }
        /// <summary>
        /// Four nullable flags; a test == true keeps only rows set to true and skips null ones.
        /// </summary>
        [Column] public bool? DesignInputIsFile { get; set; }
        [Column] public bool? DesignPlanIsComplete { get; set; }
        [Column] public bool? DesignDocumentIsConfirm { get; set; }
        [Column] public bool? IsNewCreate { get; set; }
        /// <summary>
        /// ModifyDate and ModifyPerson are ordinary columns, and this mapping does not fill them on
        /// save.
        /// </summary>
        [Column] public DateTime? ModifyDate { get; set; }
        [Column] public string ModifyPerson { get; set; }
    }
}
