/*
 * Maps each row of dbo.PV_View_CH_HotProessTrustItem to one object keyed by HotProessTrustItemId,
 * the same key name used by PV_View_CH_HardProessTrustItem. HotId and HotProessTrustId appear in
 * both mappings.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_View_CH_HotProessTrustItem")]
    public partial class PV_View_CH_HotProessTrustItem
    {
        [Column(IsPrimaryKey = true)] public string HotProessTrustItemId { get; set; }
        [Column] public string AgainId { get; set; }
        [Column] public string DReportID { get; set; }
        [Column] public string HardRepairMark { get; set; }
        [Column] public string HardTestResultId { get; set; }
        [Column] public string HotId { get; set; }
        [Column] public string HotProessTrustId { get; set; }
        /// <summary>
        /// IsOK is an int?, not a bool?, so whatever integer the column holds is kept as is, and
        /// NULL stays null rather than becoming 0.
        /// </summary>
        [Column] public int? IsOK { get; set; }
        [Column] public string JointDesc { get; set; }
        [Column] public string JOT_JointNo { get; set; }
        [Column] public string ProessTypes { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string RepairFalg { get; set; }
        /// <summary>
        /// RepairNum is a nullable count. Code that sums or compares it must decide what null
        /// counts as.
        /// </summary>
        [Column] public int? RepairNum { get; set; }
        [Column] public DateTime? ReportDate { get; set; }
        [Column] public string STE_Code { get; set; }
        [Column] public DateTime? TrustDate { get; set; }
        [Column] public int? TrustType { get; set; }
        [Column] public string WeldingCode { get; set; }
        [Column] public string WeldingId { get; set; }
    }
}
