/*
 * Maps rows of the report view dbo.View_Report_DocumentationStatusIFC, one property per column
 * matched by name. With no primary key, LINQ to SQL will not write through this class and does not
 * cache rows by identity, so each query builds fresh objects. The discipline and plan columns are
 * plain strings, so their values reach callers as text.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_Report_DocumentationStatusIFC (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_Report_DocumentationStatusIFC")]
    public partial class View_Report_DocumentationStatusIFC
    {
        [Column] public string ALLS { get; set; }
        [Column] public string ArchHVAC { get; set; }
        [Column] public string CivilStruc { get; set; }
        [Column] public string Communication { get; set; }
        [Column] public string Electrical { get; set; }
        [Column] public string Equipment { get; set; }
        [Column] public string HSE { get; set; }
        [Column] public string Instrument { get; set; }
        [Column] public string MC { get; set; }
        /// <summary>
        /// PM_MA_JobReveive is the only date-typed column and is nullable; its spelling must stay
        /// as it is, because the property name is the column name placed in the generated SQL.
        /// </summary>
        [Column] public DateTime? PM_MA_JobReveive { get; set; }
        [Column] public string Phase { get; set; }
        [Column] public string Piping { get; set; }
        [Column] public string PlanCivil { get; set; }
        [Column] public string PlanElectrical { get; set; }
        [Column] public string PlanEquipment { get; set; }
        [Column] public string PlanHVAC { get; set; }
        [Column] public string PlanInstrument { get; set; }
        [Column] public string PlanPiping { get; set; }
        [Column] public string PlanPlumbing { get; set; }
        [Column] public string PlanProcess { get; set; }
        [Column] public string PlanTelecommunication { get; set; }
        /// <summary>
        /// Plumbling is also spelled as the view's column; renaming the property would break the
        /// mapping, since no Name is given.
        /// </summary>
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
