/*
 * Maps rows of dbo.View_Report_ProjectCostReport by column name; the rows are read-only because no
 * primary key is set. Budget, actual cost and committed amounts come as nullable decimals, while
 * the rate, month and approval columns are strings.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_Report_ProjectCostReport (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_Report_ProjectCostReport")]
    public partial class View_Report_ProjectCostReport
    {
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string Monthly { get; set; }
        [Column] public string ProjectControl_JobType { get; set; }
        [Column] public string ProjectControl_BUCode { get; set; }
        [Column] public string ProjectControl_JobTitle { get; set; }
        [Column] public decimal? OrginalBudget { get; set; }
        [Column] public decimal? ActualCost { get; set; }
        [Column] public decimal? Committeds { get; set; }
        /// <summary>
        /// CostCompetedRate is a string, so any percentage arithmetic must parse it first; it is
        /// not computed here from ActualCost and OrginalBudget.
        /// </summary>
        [Column] public string CostCompetedRate { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
        [Column] public string ProjectControl_ConstManager { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
        [Column] public string PM_MA_ProjectApproval { get; set; }
    }
}
