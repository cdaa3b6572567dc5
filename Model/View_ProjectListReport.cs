/*
 * Maps a database view to a LINQ to SQL entity. Each property binds to the view column of the same
 * name, since no [Column] gives a Name. No member is marked IsPrimaryKey, so the data context can
 * query these rows but cannot insert, update or delete through this class. Milestone dates mostly
 * arrive as text, and budgets and quantities as nullable decimals.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_ProjectListReport (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_ProjectListReport")]
    public partial class View_ProjectListReport
    {
        /// <summary>
        /// Without a primary key the context keeps no identity cache for this type. Two rows with
        /// the same EProjectId therefore come back as two separate objects, and neither is tracked
        /// for changes.
        /// </summary>
        [Column] public string EProjectId { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        /// <summary>
        /// These start and end dates are strings, so ordering or comparing them through the
        /// property sorts the text, not the dates it names. Parse them before any date arithmetic.
        /// </summary>
        [Column] public string PROJ_DE_CIVIL_ACU_START_DATE { get; set; }
        [Column] public string PROJ_DE_CIVIL_ACU_END_DATE { get; set; }
        [Column] public string Detail_Eng_Mech_EI_Sch_Start { get; set; }
        [Column] public string Detail_Eng_Mech_EI_Sch_End { get; set; }
        [Column] public string PROJ_DE_ME_SCH_END_DATE { get; set; }
        [Column] public string PROJ_DE_ME_ACU_START_DATE { get; set; }
        [Column] public string PROJ_DE_ME_ACU_END_DATE { get; set; }
        [Column] public string ProjectControl_LP_SchStart { get; set; }
        [Column] public string ProjectControl_LP_SchEnd { get; set; }
        [Column] public string PM_LLEP_RevisedStart { get; set; }
        [Column] public string PM_LLEP_RevisedEnd { get; set; }
        [Column] public string ProjectControl_CC_SchStart { get; set; }
        [Column] public string ProjectControl_CC_SchEnd { get; set; }
        [Column] public string CM_CC_RevisedStart { get; set; }
        [Column] public string CM_CC_RevisedEnd { get; set; }
        [Column] public string ProjectControl_CM_SchStart { get; set; }
        [Column] public string ProjectControl_CM_SchEnd { get; set; }
        [Column] public string CM_CM_RevisedStart { get; set; }
        [Column] public string CM_CM_RevisedEnd { get; set; }
        /// <summary>
        /// This is the only date typed DateTime?, so it sorts and compares as a date, and a NULL in
        /// the view arrives as null.
        /// </summary>
        [Column] public DateTime? ProjectControl_Revised_MC_Date { get; set; }
        [Column] public string ProjectControl_Remarks { get; set; }
        [Column] public string PM_Critical { get; set; }
        [Column] public string PM_ReasonForCritical { get; set; }
        [Column] public string StudyWo { get; set; }
        [Column] public string CTEInvolved { get; set; }
        [Column] public string CAPEXPlanNo { get; set; }
        [Column] public string OutSourceType { get; set; }
        [Column] public string MC_ReceivedDate { get; set; }
        /// <summary>
        /// Each property binds to a view column by its exact spelling. Names such as
        /// CM_KickOffMetting, OrginalBudget and ProjectControl_CostEffectvitity must stay as
        /// written unless the view's columns change with them.
        /// </summary>
        [Column] public string CM_KickOffMetting { get; set; }
        [Column] public string ProjectControl_EMManager { get; set; }
        /// <summary>
        /// Quantities and costs are nullable decimals, so a NULL in the view stays null here rather
        /// than becoming 0.
        /// </summary>
        [Column] public decimal? PM_SC_ApprovedQty { get; set; }
        [Column] public decimal? PM_SC_ApprovedCost { get; set; }
        [Column] public string PM_Planning_Approval { get; set; }
        [Column] public string PM_Pre_Approval { get; set; }
        [Column] public string Job_Hold { get; set; }
        [Column] public string ProjectControl_ProjectType { get; set; }
        [Column] public string PM_Remarks_Engineering { get; set; }
        [Column] public string PM_Remarks_Procurement { get; set; }
        [Column] public string CM_Remarks_Construction { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
        [Column] public string ProjectControl_BUCode { get; set; }
        [Column] public string ProjectControl_JobType { get; set; }
        [Column] public string ProjectControl_LeadByName { get; set; }
        [Column] public string ProjectControl_JobTitle { get; set; }
        /// <summary>
        /// The four budget figures are separate columns. Nothing in this class derives one from
        /// another, so FinalCost is whatever the view returns.
        /// </summary>
        [Column] public decimal? OrginalBudget { get; set; }
        [Column] public decimal? ChangedBudget { get; set; }
        [Column] public decimal? CostToComplete { get; set; }
        [Column] public decimal? FinalCost { get; set; }
        [Column] public string ProjectControl_ConstManager { get; set; }
        [Column] public string RECEIVES { get; set; }
        [Column] public string ProjectControl_MS_Approval { get; set; }
        [Column] public string PM_MA_ProjectApproval { get; set; }
        [Column] public string ProjectControl_MS_MC { get; set; }
        [Column] public string CM_MA_MC { get; set; }
        [Column] public string ProjectControl_MS_Close { get; set; }
        [Column] public string CloseAct { get; set; }
        [Column] public string ProjectControl_PC_CancelDate { get; set; }
        [Column] public string ProjectControl_BC_CloseDate { get; set; }
        [Column] public string PM_General_Priority { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
        [Column] public string Schedule { get; set; }
        [Column] public string Cost { get; set; }
        [Column] public string Scope { get; set; }
        [Column] public string ProjectControl_MOCFormNo { get; set; }
        [Column] public string ProjectControl_Account { get; set; }
        [Column] public string ProjectControl_PVIPrediction { get; set; }
        [Column] public string ProjectControl_CostEffectvitity { get; set; }
        [Column] public string ProjectControl_OperationRep { get; set; }
        [Column] public string ProjectControl_CI_ProcessName { get; set; }
        [Column] public string ProjectControl_CI_EquipmentName { get; set; }
        [Column] public string ProjectControl_CI_InstrumentName { get; set; }
        [Column] public string ProjectControl_CI_ElectricalName { get; set; }
        [Column] public string ProjectControl_CI_CivilName { get; set; }
        [Column] public string PM_General_Category { get; set; }
        [Column] public string PM_General_CDI { get; set; }
        [Column] public string IFC_Received { get; set; }
        /// <summary>
        /// Property order does not matter to the mapping, since each member binds by name, so these
        /// two civil schedule columns can sit at the end.
        /// </summary>
        [Column] public string Detail_Eng_Civil_Sch_Start { get; set; }
        [Column] public string Detail_Eng_Civil_Sch_End { get; set; }
    }
}
