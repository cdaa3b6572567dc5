/*
 * Maps rows of dbo.View_Report_Permit_PressurePipingVesse, with the view name spelled exactly as
 * the database has it, onto string properties matched by column name. With no primary key, LINQ to
 * SQL reads these rows but will not write them.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_Report_Permit_PressurePipingVesse (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_Report_Permit_PressurePipingVesse")]
    public partial class View_Report_Permit_PressurePipingVesse
    {
        [Column] public string ArchiveAccep { get; set; }
        [Column] public string PType { get; set; }
        [Column] public string PressurePiping { get; set; }
        [Column] public string PressureVessel { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobTitle { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
        [Column] public string SQIB { get; set; }
        [Column] public string ThrdConstJian { get; set; }
    }
}
