/*
 * Maps each row of the SQL view dbo.View_Project_Closure_Report onto one object, with each
 * property matched to the column of the same name because no Column attribute gives a Name. No
 * member is marked as primary key, so LINQ to SQL can read these rows but will not insert, update
 * or delete them through SubmitChanges.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_Project_Closure_Report (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_Project_Closure_Report")]
    public partial class View_Project_Closure_Report
    {
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
        [Column] public string ProjectControl_JobType { get; set; }
        [Column] public string ProjectControl_LeadByName { get; set; }
        [Column] public string ProjectControl_JobTitle { get; set; }
        [Column] public decimal? ProjectControl_OrginalBudget { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
        /// <summary>
        /// Every date column here is DateTime?, so a job without that milestone reads as null
        /// rather than DateTime.MinValue.
        /// </summary>
        [Column] public DateTime? CompletedDate { get; set; }
        [Column] public DateTime? CloseDate { get; set; }
        [Column] public DateTime? AsBuiltReceived { get; set; }
        [Column] public DateTime? MC_Signed { get; set; }
        [Column] public DateTime? RFSU { get; set; }
        [Column] public DateTime? CM_Punch_CKilledDate1 { get; set; }
        [Column] public DateTime? CM_Punch_CKilledDate { get; set; }
        [Column] public DateTime? FC_Signed { get; set; }
        [Column] public DateTime? Business_Colsed { get; set; }
        [Column] public DateTime? MD_Updated { get; set; }
        [Column] public DateTime? Date_of_Registeration { get; set; }
    }
}
