/*
 * Maps rows of the report view dbo.View_Report_DocumentationStatusMC, one property per column
 * matched by name. No member is a primary key, so the rows are read-only to LINQ to SQL and each
 * query materializes new objects. Apart from PM_MA_JobReveive, every column is a string.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_Report_DocumentationStatusMC (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_Report_DocumentationStatusMC")]
    public partial class View_Report_DocumentationStatusMC
    {
        [Column] public string ALLS { get; set; }
        /// <summary>
        /// Architectral and MasterpLanning must keep this exact spelling, since the property name
        /// is the column name selected by the generated SQL; correcting it would make the query
        /// fail.
        /// </summary>
        [Column] public string Architectral { get; set; }
        [Column] public string Civil { get; set; }
        [Column] public string Communication { get; set; }
        [Column] public string Electrical { get; set; }
        [Column] public string Equipment { get; set; }
        [Column] public string HSE { get; set; }
        [Column] public string HVAC { get; set; }
        [Column] public string Instrument { get; set; }
        [Column] public string MC { get; set; }
        [Column] public string MasterpLanning { get; set; }
        [Column] public DateTime? PM_MA_JobReveive { get; set; }
        [Column] public string Phase { get; set; }
        [Column] public string Piping { get; set; }
        [Column] public string Plumbling { get; set; }
        [Column] public string Process { get; set; }
        [Column] public string ProjectControl_BUCode { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
        [Column] public string ProjectControl_JobType { get; set; }
        [Column] public string ProjectControl_LeadByName { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
        [Column] public string ProjectControl_TDCManager { get; set; }
    }
}
