/*
 * Maps rows of dbo.View_FCR_Report for LINQ to SQL queries, each property filled from the view
 * column of the same name. No member is marked IsPrimaryKey, so rows get no identity: they can be
 * queried but not inserted, updated or deleted through SubmitChanges.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_FCR_Report (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_FCR_Report")]
    public partial class View_FCR_Report
    {
        /// <summary>
        /// Closed_Date and MC_Date are string, unlike the DATE_ columns, so they arrive as text and
        /// must be parsed before any date arithmetic in C#.
        /// </summary>
        [Column] public string Closed_Date { get; set; }
        [Column] public DateTime? DATE_ISSUE { get; set; }
        [Column] public DateTime? DATE_RECEIVE { get; set; }
        [Column] public DateTime? DATE_RETURN { get; set; }
        [Column] public string Design_Reason_Related_With { get; set; }
        [Column] public string DisciplineName { get; set; }
        [Column] public string FCRNo { get; set; }
        [Column] public string FCR_CATETORY { get; set; }
        [Column] public string FCR_CDI { get; set; }
        [Column] public string FCR_COST { get; set; }
        [Column] public string FCR_COST_CNY { get; set; }
        [Column] public string FCR_INITATOR { get; set; }
        [Column] public string FCR_SCH { get; set; }
        [Column] public string FCR_SCH_DAY { get; set; }
        [Column] public string MC_Date { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
        [Column] public string ProjectControl_LeadByName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
