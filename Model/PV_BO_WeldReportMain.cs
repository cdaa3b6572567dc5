/*
 * Maps dbo.PV_BO_WeldReportMain rows for LINQ to SQL, one report header for each DReportID.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_BO_WeldReportMain")]
    public partial class PV_BO_WeldReportMain
    {
        [Column(IsPrimaryKey = true)] public string DReportID { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string Remark { get; set; }
        /// <summary>
        /// This is the only non-nullable date here, so an unset value is inserted as
        /// DateTime.MinValue, not NULL.
        /// </summary>
        [Column] public DateTime ReportDate { get; set; }
        [Column] public int? ReportType { get; set; }
        [Column] public DateTime? TableDate { get; set; }
        [Column] public string Tabler { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string WeldDailyReportNo { get; set; }
    }
}
