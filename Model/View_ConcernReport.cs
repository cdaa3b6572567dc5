/*
 * Maps a report view that has no key column, so LINQ to SQL queries it without identity tracking
 * and cannot write through it.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_ConcernReport (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_ConcernReport")]
    public partial class View_ConcernReport
    {
        /// <summary>
        /// Every column is a string, including CM_CM_RevisedEnd and EntryDate, so sorting or
        /// comparing them orders text rather than dates.
        /// </summary>
        [Column] public string CM_CM_RevisedEnd { get; set; }
        [Column] public string Descriptions { get; set; }
        [Column] public string EntryDate { get; set; }
        [Column] public string PM_General_Category { get; set; }
        [Column] public string PM_General_Priority { get; set; }
        [Column] public string PM_MA_ProjectApproval { get; set; }
        [Column] public string ProjectControl_ConstManager { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
        [Column] public string ProjectControl_JobTitle { get; set; }
        [Column] public string ProjectControl_JobType { get; set; }
        [Column] public string ProjectControl_MS_MC { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
    }
}
