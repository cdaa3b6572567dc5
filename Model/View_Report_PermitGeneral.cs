/*
 * Maps rows of dbo.View_Report_PermitGeneral by column name for reading only, since no primary key
 * is set. Every column is a string, including the permit and acceptance columns, so whatever the
 * view supplies reaches the page as text without conversion.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_Report_PermitGeneral (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_Report_PermitGeneral")]
    public partial class View_Report_PermitGeneral
    {
        [Column] public string CMStart { get; set; }
        [Column] public string ConstPermit { get; set; }
        [Column] public string EnergySaving { get; set; }
        [Column] public string EnvAssess { get; set; }
        [Column] public string EnvFinalAcc { get; set; }
        /// <summary>
        /// FFDesginReview, and SafetyDesginReview below, keep this spelling because the property
        /// name is the column name queried.
        /// </summary>
        [Column] public string FFDesginReview { get; set; }
        [Column] public string FFFinalAcc { get; set; }
        [Column] public string MC { get; set; }
        [Column] public string PType { get; set; }
        [Column] public string PlanningPermit { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobTitle { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
        [Column] public string ProjectRegistr { get; set; }
        [Column] public string SafetyConReview { get; set; }
        [Column] public string SafetyDesginReview { get; set; }
        [Column] public string SafetyFinalAcc { get; set; }
        [Column] public string Usin { get; set; }
    }
}
