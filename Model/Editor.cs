/*
 * Adds nine Editor tables to the SGGLDB context and maps each one to a class through LINQ to SQL
 * attributes. Editor_EProject holds one project's control, schedule, permit, job and remark
 * values. The other eight classes each carry an EProjectId string that pairs their rows with a
 * project. No Association attribute is declared, so LINQ to SQL neither loads nor deletes those
 * rows along with a project; queries must filter or join on EProjectId themselves.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Model
{
    public partial class SGGLDB
    {
        /// <summary>
        /// Each property calls GetTable on every access and keeps no field of its own. Queries
        /// built on it run against this context, and rows added through it reach the database only
        /// when the context submits its changes.
        /// </summary>
        public Table<Editor_EProject> Editor_EProject => GetTable<Editor_EProject>();
        public Table<Editor_CostReport> Editor_CostReport => GetTable<Editor_CostReport>();
        public Table<Editor_AreaConcern> Editor_AreaConcern => GetTable<Editor_AreaConcern>();
        public Table<Editor_FCRLog> Editor_FCRLog => GetTable<Editor_FCRLog>();
        public Table<Editor_KeyQuantity> Editor_KeyQuantity => GetTable<Editor_KeyQuantity>();
        public Table<Editor_CM_HTD> Editor_CM_HTD => GetTable<Editor_CM_HTD>();
        public Table<Editor_TDC> Editor_TDC => GetTable<Editor_TDC>();
        public Table<Editor_LessonsLearned> Editor_LessonsLearned => GetTable<Editor_LessonsLearned>();
        public Table<Editor_Punch> Editor_Punch => GetTable<Editor_Punch>();
    }

    [Table(Name = "dbo.Editor_EProject")]
    public partial class Editor_EProject
    {
        /// <summary>
        /// EProjectId is a string key without IsDbGenerated, so code must set a unique value before
        /// inserting. LINQ to SQL also uses this key to track the entity and to build UPDATE and
        /// DELETE statements.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string EProjectId { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobTitle { get; set; }
        [Column] public string ProjectControl_BUCode { get; set; }
        /// <summary>
        /// No Column attribute here gives a Name, so each property name is also the column name.
        /// Renaming a property such as ProjectControl_OrginalBudget would point it at a column that
        /// does not exist, unless Column(Name = ...) keeps the old name.
        /// </summary>
        [Column] public decimal? ProjectControl_OrginalBudget { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
        [Column] public string ProjectControl_ConstManager { get; set; }
        /// <summary>
        /// The CC, CM and LP blocks are each a start date, an end date and a decimal progress. All
        /// three values are nullable, so a block can be partly filled, and nothing in the mapping
        /// checks that a start comes before its end.
        /// </summary>
        [Column] public DateTime? ProjectControl_CC_SchStart { get; set; }
        [Column] public DateTime? ProjectControl_CC_SchEnd { get; set; }
        [Column] public decimal? ProjectControl_CC_Progress { get; set; }
        [Column] public DateTime? ProjectControl_CM_SchStart { get; set; }
        [Column] public DateTime? ProjectControl_CM_SchEnd { get; set; }
        [Column] public decimal? ProjectControl_CM_Progress { get; set; }
        [Column] public DateTime? ProjectControl_LP_SchStart { get; set; }
        [Column] public DateTime? ProjectControl_LP_SchEnd { get; set; }
        [Column] public decimal? ProjectControl_LP_Progress { get; set; }
        [Column] public DateTime? ProjectControl_MS_MC { get; set; }
        /// <summary>
        /// Approved and pending quantities are int? and their costs are decimal?. These are stored
        /// side by side and none is derived from another here, so a total has to be computed in a
        /// query or by the caller.
        /// </summary>
        [Column] public int? PM_SC_ApprovedQty { get; set; }
        [Column] public decimal? PM_SC_ApprovedCost { get; set; }
        [Column] public int? PM_SC_PendingQty { get; set; }
        [Column] public decimal? PM_SC_PendingCost { get; set; }
        [Column] public DateTime? PM_MA_ProjectApproval { get; set; }
        [Column] public DateTime? PM_LLEP_RevisedStart { get; set; }
        [Column] public DateTime? PM_LLEP_RevisedEnd { get; set; }
        [Column] public decimal? PM_LLEP_ActualProgress { get; set; }
        [Column] public string PM_Remarks_Engineering { get; set; }
        [Column] public string PM_Remarks_Procurement { get; set; }
        /// <summary>
        /// These revised dates pair with the CM_CC_...IsAct and CM_CM_...IsAct flags further down
        /// by name only. The mapping stores date and flag independently, so setting a date leaves
        /// its flag unchanged.
        /// </summary>
        [Column] public DateTime? CM_CC_RevisedStart { get; set; }
        [Column] public DateTime? CM_CC_RevisedEnd { get; set; }
        /// <summary>
        /// AcutalProgress is spelled as the column is, because the property name is the mapped
        /// column name.
        /// </summary>
        [Column] public decimal? CM_CC_AcutalProgress { get; set; }
        [Column] public DateTime? CM_CM_RevisedStart { get; set; }
        [Column] public DateTime? CM_CM_RevisedEnd { get; set; }
        [Column] public decimal? CM_CM_AcutalProgress { get; set; }
        [Column] public DateTime? CM_MA_MC { get; set; }
        [Column] public string CM_Remarks_Construction { get; set; }
        [Column] public string CM_Remarks_QualityHSE { get; set; }
        // Columns the EditorManage pages read and write
        [Column] public string CAPEXPlanNo { get; set; }
        /// <summary>
        /// Each IsAct flag is bool?, so it has three states. A row that never set the flag holds
        /// null, and a test such as == true treats that null the same as false.
        /// </summary>
        [Column] public bool? CM_CC_RevisedEndIsAct { get; set; }
        [Column] public bool? CM_CC_RevisedStartIsAct { get; set; }
        [Column] public bool? CM_CM_RevisedEndIsAct { get; set; }
        [Column] public bool? CM_CM_RevisedStartIsAct { get; set; }
        /// <summary>
        /// The CM_... dates added here are nullable like the earlier ones, so a missing milestone
        /// reads back as null rather than as a default date.
        /// </summary>
        [Column] public DateTime? CM_Date_of_Registration { get; set; }
        [Column] public DateTime? CM_FC { get; set; }
        [Column] public DateTime? CM_KickOffMetting { get; set; }
        [Column] public DateTime? CM_Punch_CKilledDate { get; set; }
        [Column] public string CM_Remarks_Procurement { get; set; }
        /// <summary>
        /// CreateDate and CreatePerson are ordinary columns. Nothing in the mapping fills them on
        /// insert, so the writing code must set them.
        /// </summary>
        [Column] public DateTime? CreateDate { get; set; }
        [Column] public string CreatePerson { get; set; }
        /// <summary>
        /// Job_Budget is a DateTime?, not an amount, and the other Job_... date columns around it
        /// are nullable dates as well.
        /// </summary>
        [Column] public DateTime? Job_Budget { get; set; }
        /// <summary>
        /// The delay columns come in fixed slots 1 to 3, per person and per team, with matching
        /// Job_Remark slots. Each slot is its own column, so a fourth entry would need a new column
        /// and a new property.
        /// </summary>
        [Column] public string Job_Delaybypersonel1 { get; set; }
        [Column] public string Job_Delaybypersonel2 { get; set; }
        [Column] public string Job_Delaybypersonel3 { get; set; }
        [Column] public string Job_Delaybyteam1 { get; set; }
        [Column] public string Job_Delaybyteam2 { get; set; }
        [Column] public string Job_Delaybyteam3 { get; set; }
        [Column] public DateTime? Job_EHSReview_Files { get; set; }
        [Column] public DateTime? Job_EHSReview_Meeting { get; set; }
        [Column] public DateTime? Job_Estimate_Worksheet { get; set; }
        [Column] public DateTime? Job_PlanEHSReview_Files { get; set; }
        [Column] public DateTime? Job_Plan_IFC { get; set; }
        [Column] public string Job_Remark1 { get; set; }
        [Column] public string Job_Remark2 { get; set; }
        [Column] public string Job_Remark3 { get; set; }
        [Column] public DateTime? Job_TecoAlarm_Study { get; set; }
        [Column] public string OutSourceType { get; set; }
        [Column] public string PM_Critical { get; set; }
        /// <summary>
        /// PM_General_CostToComplete is stored here apart from Editor_CostReport.CostToComplete;
        /// nothing in the mapping keeps the two values in step.
        /// </summary>
        [Column] public decimal? PM_General_CostToComplete { get; set; }
        /// <summary>
        /// Like the CM flags, these bool? flags for the LLEP revised dates are stored apart from
        /// the dates they sit beside.
        /// </summary>
        [Column] public bool? PM_LLEP_RevisedEndIsAct { get; set; }
        [Column] public bool? PM_LLEP_RevisedStartIsAct { get; set; }
        [Column] public DateTime? PM_MA_JobReveive { get; set; }
        [Column] public DateTime? PM_MA_KickOffMeeting { get; set; }
        [Column] public DateTime? PM_MA_SR { get; set; }
        [Column] public DateTime? PM_PP_PressurePiping { get; set; }
        [Column] public DateTime? PM_PP_PressureVessel { get; set; }
        [Column] public DateTime? PM_PP_SQIB { get; set; }
        [Column] public DateTime? PM_Planning_Approval { get; set; }
        [Column] public DateTime? PM_Pre_Approval { get; set; }
        /// <summary>
        /// These three Checked flags sit beside the PM_PP_ dates by name only. A flag can be true
        /// while the matching date is null, or the other way round.
        /// </summary>
        [Column] public bool? PM_PressurePipingChecked { get; set; }
        [Column] public bool? PM_PressureVesselChecked { get; set; }
        [Column] public string PM_ReasonForCritical { get; set; }
        [Column] public bool? PM_SQIBChecked { get; set; }
        [Column] public DateTime? PM_Study_EndDate { get; set; }
        [Column] public DateTime? PM_Study_StartDate { get; set; }
        /// <summary>
        /// The Permit_PA and Permit_PPA dates have no Checked columns; only the Permit_PS block
        /// below pairs each date with a flag.
        /// </summary>
        [Column] public DateTime? Permit_PA_ConstPermit { get; set; }
        [Column] public DateTime? Permit_PA_EnvFinalACC { get; set; }
        [Column] public DateTime? Permit_PA_FFFinalACC { get; set; }
        [Column] public DateTime? Permit_PA_SafetyFinalACC { get; set; }
        [Column] public DateTime? Permit_PPA_EnergySaving { get; set; }
        [Column] public DateTime? Permit_PPA_EnvAssess { get; set; }
        [Column] public DateTime? Permit_PPA_FFDesignReview { get; set; }
        [Column] public DateTime? Permit_PPA_PlanningPermit { get; set; }
        [Column] public DateTime? Permit_PPA_ProjectRegistration { get; set; }
        [Column] public DateTime? Permit_PPA_SafetyConRev { get; set; }
        [Column] public DateTime? Permit_PPA_SafetyDesignRev { get; set; }
        /// <summary>
        /// Each Permit_PS date is followed by a bool? ...Checked column. The two are written
        /// independently, so code reading a permit state has to look at both.
        /// </summary>
        [Column] public DateTime? Permit_PS_3rdConstJian { get; set; }
        [Column] public bool? Permit_PS_3rdConstJianChecked { get; set; }
        [Column] public DateTime? Permit_PS_ArchiveAccep { get; set; }
        [Column] public bool? Permit_PS_ArchiveAccepChecked { get; set; }
        [Column] public DateTime? Permit_PS_ConstPermit { get; set; }
        [Column] public bool? Permit_PS_ConstPermitChecked { get; set; }
        [Column] public DateTime? Permit_PS_EnergySaving { get; set; }
        [Column] public bool? Permit_PS_EnergySavingChecked { get; set; }
        [Column] public DateTime? Permit_PS_EnvAssess { get; set; }
        [Column] public bool? Permit_PS_EnvAssessChecked { get; set; }
        [Column] public DateTime? Permit_PS_EnvFinalAcc { get; set; }
        [Column] public bool? Permit_PS_EnvFinalAccChecked { get; set; }
        /// <summary>
        /// FFDesginReview and SafetyDesginReview are spelled as the columns are; correcting only
        /// the property name would break the mapping.
        /// </summary>
        [Column] public DateTime? Permit_PS_FFDesginReview { get; set; }
        [Column] public bool? Permit_PS_FFDesginReviewChecked { get; set; }
        [Column] public DateTime? Permit_PS_FFFinalAcc { get; set; }
        [Column] public bool? Permit_PS_FFFinalAccChecked { get; set; }
        [Column] public DateTime? Permit_PS_PlanningPermit { get; set; }
        [Column] public bool? Permit_PS_PlanningPermitChecked { get; set; }
        [Column] public DateTime? Permit_PS_ProjectRegistr { get; set; }
        [Column] public bool? Permit_PS_ProjectRegistrChecked { get; set; }
        [Column] public DateTime? Permit_PS_SafetyConReview { get; set; }
        [Column] public bool? Permit_PS_SafetyConReviewChecked { get; set; }
        [Column] public DateTime? Permit_PS_SafetyDesginReview { get; set; }
        [Column] public bool? Permit_PS_SafetyDesginReviewChecked { get; set; }
        [Column] public DateTime? Permit_PS_SafetyFinalAcc { get; set; }
        [Column] public bool? Permit_PS_SafetyFinalAccChecked { get; set; }
        /// <summary>
        /// ProjectControl_Actual, the changed budget and the two committed amounts are nullable
        /// decimals. A sum over them in C# needs null handling, because adding a null decimal?
        /// yields null.
        /// </summary>
        [Column] public decimal? ProjectControl_Actual { get; set; }
        [Column] public DateTime? ProjectControl_BC_CloseDate { get; set; }
        [Column] public string ProjectControl_CI_CivilName { get; set; }
        [Column] public string ProjectControl_CI_ElectricalName { get; set; }
        [Column] public string ProjectControl_CI_EquipmentName { get; set; }
        [Column] public string ProjectControl_CI_InstrumentName { get; set; }
        [Column] public string ProjectControl_CI_ProcessName { get; set; }
        [Column] public decimal? ProjectControl_ChangedBudget { get; set; }
        [Column] public DateTime? ProjectControl_ClosedDate { get; set; }
        [Column] public decimal? ProjectControl_CommittedPRPO { get; set; }
        [Column] public decimal? ProjectControl_CommittedSSRs { get; set; }
        /// <summary>
        /// ProjectControl_CostEffectvitity is a string, so any grading kept in it is compared as
        /// text.
        /// </summary>
        [Column] public string ProjectControl_CostEffectvitity { get; set; }
        [Column] public string ProjectControl_EMManager { get; set; }
        [Column] public string ProjectControl_FilesLink { get; set; }
        [Column] public string ProjectControl_LeadBy { get; set; }
        /// <summary>
        /// Both MS dates are nullable and are stored apart from ProjectControl_MS_MC further up.
        /// </summary>
        [Column] public DateTime? ProjectControl_MS_ResourcePlanReceived { get; set; }
        [Column] public DateTime? ProjectControl_MS_SR { get; set; }
        [Column] public DateTime? ProjectControl_NetworkDate { get; set; }
        [Column] public string ProjectControl_NotesLink { get; set; }
        /// <summary>
        /// The representative is stored both as a name and as an id. Changing one does not update
        /// the other.
        /// </summary>
        [Column] public string ProjectControl_OperationRep { get; set; }
        [Column] public string ProjectControl_OperationRepId { get; set; }
        [Column] public decimal? ProjectControl_PVIPrediction { get; set; }
        [Column] public string ProjectControl_ProjectType { get; set; }
        [Column] public DateTime? ProjectControl_RFSU_CloseDate { get; set; }
        [Column] public string ProjectControl_Remarks { get; set; }
        /// <summary>
        /// The SQIB_ dates are separate columns from the PM_PP_ dates with similar names, and
        /// nothing here keeps them in step.
        /// </summary>
        [Column] public DateTime? SQIB_PressurePiping { get; set; }
        [Column] public DateTime? SQIB_PressureVessel { get; set; }
        [Column] public DateTime? SQIB_SQIB { get; set; }
    }

    [Table(Name = "dbo.Editor_CostReport")]
    public partial class Editor_CostReport
    {
        /// <summary>
        /// CostReportId is the key. Several report rows can carry the same EProjectId, and only a
        /// query can tell them apart by Monthly.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string CostReportId { get; set; }
        [Column] public string EProjectId { get; set; }
        /// <summary>
        /// Monthly is a string, so ordering or range filters on it compare text, not dates.
        /// </summary>
        [Column] public string Monthly { get; set; }
        /// <summary>
        /// These amounts mirror budget and cost columns on Editor_EProject by name, but the mapping
        /// does not copy values between the two tables.
        /// </summary>
        [Column] public decimal? OrginalBudget { get; set; }
        [Column] public decimal? ChangedBudget { get; set; }
        [Column] public decimal? ActualCost { get; set; }
        [Column] public decimal? CommittedPRPO { get; set; }
        [Column] public decimal? CommittedSSRs { get; set; }
        [Column] public decimal? CostToComplete { get; set; }
    }

    [Table(Name = "dbo.Editor_AreaConcern")]
    public partial class Editor_AreaConcern
    {
        /// <summary>
        /// AreaConcernId is the key. SN is an ordinary string column with no uniqueness set by this
        /// mapping.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string AreaConcernId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string SN { get; set; }
        [Column] public DateTime? EntryDate { get; set; }
        /// <summary>
        /// The creator and the cause are each stored as an id plus a name. A rename at the source
        /// leaves the stored names unchanged until the row is rewritten.
        /// </summary>
        [Column] public string CreatedById { get; set; }
        [Column] public string CreatedByName { get; set; }
        [Column] public string CategoryCauseId { get; set; }
        [Column] public string CategoryCauseName { get; set; }
        [Column] public string Remark { get; set; }
    }

    [Table(Name = "dbo.Editor_FCRLog")]
    public partial class Editor_FCRLog
    {
        /// <summary>
        /// FCRLogId is the key. FCRNo is an ordinary column, so duplicate numbers are not prevented
        /// by this mapping.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string FCRLogId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string FCRNo { get; set; }
        /// <summary>
        /// Discipline, category, initiator and CDI are each kept as an id or code with its name
        /// copied beside it.
        /// </summary>
        [Column] public string DisciplineId { get; set; }
        [Column] public string DisciplineName { get; set; }
        [Column] public string CategoryId { get; set; }
        [Column] public string CategoryName { get; set; }
        [Column] public string Initiator { get; set; }
        [Column] public string InitiatorName { get; set; }
        [Column] public string DesignReason { get; set; }
        [Column] public string CDIId { get; set; }
        [Column] public string CDIName { get; set; }
        /// <summary>
        /// The three dates are independent nullable columns, and nothing here checks their order.
        /// </summary>
        [Column] public DateTime? TDCRecDate { get; set; }
        [Column] public DateTime? FCRIssueDate { get; set; }
        [Column] public DateTime? ConReturnDate { get; set; }
        /// <summary>
        /// CostYorN and SchYorN are strings rather than bool?, so the values that mean yes or no
        /// are whatever the writing code stores. CostCNY and SchDays are separate nullable decimals
        /// and are not cleared by this mapping when the flag says no.
        /// </summary>
        [Column] public string CostYorN { get; set; }
        [Column] public decimal? CostCNY { get; set; }
        [Column] public string SchYorN { get; set; }
        [Column] public decimal? SchDays { get; set; }
        [Column] public string Remark { get; set; }
    }

    [Table(Name = "dbo.Editor_KeyQuantity")]
    public partial class Editor_KeyQuantity
    {
        /// <summary>
        /// KeyQuantityId is the key. Type, Identifier and Descipline are free strings, with
        /// Descipline spelled as its column is.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string KeyQuantityId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string Type { get; set; }
        [Column] public string Identifier { get; set; }
        [Column] public string Descipline { get; set; }
        [Column] public string QuantityDesctiption { get; set; }
        /// <summary>
        /// PlanMHRsUnit, InputQuantity and PlanMHRs are all stored columns, and this class computes
        /// none of them from the others. Whatever relation they have must be kept by the code that
        /// writes them.
        /// </summary>
        [Column] public decimal? PlanMHRsUnit { get; set; }
        [Column] public decimal? InputQuantity { get; set; }
        [Column] public decimal? PlanMHRs { get; set; }
    }

    [Table(Name = "dbo.Editor_CM_HTD")]
    public partial class Editor_CM_HTD
    {
        /// <summary>
        /// HTDID is the key. ContractorId is a plain string with no association to a contractor
        /// table.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string HTDID { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string ContractorId { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public DateTime? ReceiveDate { get; set; }
        /// <summary>
        /// Status is free text, so a filter on it must match the stored wording exactly.
        /// </summary>
        [Column] public string Status { get; set; }
    }

    [Table(Name = "dbo.Editor_TDC")]
    public partial class Editor_TDC
    {
        /// <summary>
        /// TDCId is the key. Type, Disc and A1Pages are strings, so A1Pages is not summed as a
        /// number without a conversion.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string TDCId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string Type { get; set; }
        [Column] public string Disc { get; set; }
        [Column] public string A1Pages { get; set; }
        /// <summary>
        /// Each receive and publish date is nullable on its own. A row can record a PDF date
        /// without a native date, for example.
        /// </summary>
        [Column] public DateTime? ReceiveHC { get; set; }
        [Column] public DateTime? ReceivePDF { get; set; }
        [Column] public DateTime? ReceiveNative { get; set; }
        [Column] public DateTime? PublishPDF { get; set; }
        [Column] public DateTime? PublishNative { get; set; }
        [Column] public DateTime? ToPlant { get; set; }
        [Column] public DateTime? ToCHA { get; set; }
        [Column] public DateTime? InputDate { get; set; }
        [Column] public string Remarks { get; set; }
        /// <summary>
        /// IsSync is bool?, so rows written without it hold null. A query for unsynced rows must
        /// test for both false and null to catch every row not marked true.
        /// </summary>
        [Column] public bool? IsSync { get; set; }
    }

    [Table(Name = "dbo.Editor_LessonsLearned")]
    public partial class Editor_LessonsLearned
    {
        /// <summary>
        /// LessonsLearnedId is the key LINQ to SQL uses for identity. Id is an ordinary column, so
        /// two rows may share it.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string LessonsLearnedId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string Id { get; set; }
        /// <summary>
        /// JobNo is stored on the row itself, apart from ProjectControl_JobNo on the project, and
        /// nothing keeps the two equal.
        /// </summary>
        [Column] public string JobNo { get; set; }
        [Column] public string PostBy { get; set; }
        [Column] public DateTime? EntryDate { get; set; }
        [Column] public string AppliedDiscip { get; set; }
        [Column] public string Stage { get; set; }
        [Column] public string Keyword { get; set; }
        [Column] public string Description { get; set; }
        [Column] public string RootCause { get; set; }
        [Column] public string LessonLearned { get; set; }
    }

    [Table(Name = "dbo.Editor_Punch")]
    public partial class Editor_Punch
    {
        /// <summary>
        /// PunchId is the key. TagNo and Area are free strings with no uniqueness set here.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string PunchId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string TagNo { get; set; }
        /// <summary>
        /// Class and discipline are each an id with a copied name, like the other Editor tables.
        /// </summary>
        [Column] public string ClassId { get; set; }
        [Column] public string ClassName { get; set; }
        [Column] public string DisciplineId { get; set; }
        [Column] public string DisciplineName { get; set; }
        [Column] public string Area { get; set; }
        [Column] public string Description { get; set; }
        [Column] public string ActionType { get; set; }
        [Column] public string RespUnitPerson { get; set; }
        [Column] public string BYC_Person { get; set; }
        [Column] public DateTime? InitiatedByDate { get; set; }
        [Column] public string InitiatedByName { get; set; }
        /// <summary>
        /// ResiedById and ResiedByName are spelled as their columns are, and the property names
        /// must stay so.
        /// </summary>
        [Column] public string ResiedById { get; set; }
        [Column] public string ResiedByName { get; set; }
        [Column] public DateTime? PlanedFinishDate { get; set; }
        /// <summary>
        /// The CTE checker has an id, a name and a date, while the owner check keeps only an id and
        /// a date.
        /// </summary>
        [Column] public string CTECheckerId { get; set; }
        [Column] public string CTECheckerName { get; set; }
        [Column] public DateTime? CTECheckDate { get; set; }
        [Column] public string OwnerCheckerId { get; set; }
        [Column] public DateTime? OwnerCheckDate { get; set; }
        [Column] public string Remark { get; set; }
    }
}
