/*
 * Maps a report view whose columns LINQ to SQL reads by property name. No column is marked as a
 * primary key, so the class can be queried, but LINQ to SQL will not insert, update or delete
 * through it. Each query also returns new objects, with no identity tracking. Most fields are
 * strings, including the date-like ones, and only the two cost figures are decimals.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view VIEW_Report_Overview (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.VIEW_Report_Overview")]
    public partial class VIEW_Report_Overview
    {
        /// <summary>
        /// Date-like columns such as Date_of_Registeration, MCActual and MC_Signed are text, so
        /// OrderBy and range comparisons on them compare characters, not dates.
        /// </summary>
        [Column] public string As_built_Received { get; set; }
        [Column] public string CAPEXPlanNo { get; set; }
        [Column] public string CTEInvolved { get; set; }
        [Column] public string Cost { get; set; }
        [Column] public string Date_of_Registeration { get; set; }
        /// <summary>
        /// EstimatedFinalCost and ProjectControl_OrginalBudget are the only numeric columns, and
        /// both are nullable. A LINQ to SQL Sum over either one returns null when no rows match.
        /// </summary>
        [Column] public decimal? EstimatedFinalCost { get; set; }
        [Column] public string FC_Signed { get; set; }
        [Column] public string IFC_Received { get; set; }
        [Column] public string MCActual { get; set; }
        [Column] public string MCRevised { get; set; }
        [Column] public string MC_Signed { get; set; }
        [Column] public string MD_Received { get; set; }
        [Column] public string PM_General_CDI { get; set; }
        [Column] public string PM_General_Category { get; set; }
        [Column] public string PM_General_Priority { get; set; }
        [Column] public string PM_MA_JobReveive { get; set; }
        [Column] public string PM_MA_ProjectApproval { get; set; }
        [Column] public string ProjectControl_Account { get; set; }
        [Column] public string ProjectControl_BC_CloseDate { get; set; }
        [Column] public string ProjectControl_BUCode { get; set; }
        [Column] public string ProjectControl_ConstManager { get; set; }
        [Column] public string ProjectControl_CostEffectvitity { get; set; }
        [Column] public string ProjectControl_EMManager { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
        [Column] public string ProjectControl_JobTitle { get; set; }
        [Column] public string ProjectControl_JobType { get; set; }
        [Column] public string ProjectControl_LeadByName { get; set; }
        [Column] public string ProjectControl_MOCFormNo { get; set; }
        [Column] public string ProjectControl_MS_MC { get; set; }
        [Column] public string ProjectControl_NetworkNo { get; set; }
        [Column] public decimal? ProjectControl_OrginalBudget { get; set; }
        [Column] public string ProjectControl_PC_CancelDate { get; set; }
        [Column] public string ProjectControl_PVIPrediction { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
        [Column] public string Punch_C_Killed { get; set; }
        [Column] public string RFSU { get; set; }
        [Column] public string Schedule { get; set; }
        [Column] public string Scope { get; set; }
        [Column] public string StudyWo { get; set; }
        /// <summary>
        /// Engineer is declared last, but like every column it is matched by name, so declaration
        /// order has no effect on queries.
        /// </summary>
        [Column] public string Engineer { get; set; }
    }
}
