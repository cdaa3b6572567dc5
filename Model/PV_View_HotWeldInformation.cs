/*
 * Maps each row of dbo.PV_View_HotWeldInformation to one object keyed by HotId, the value the two
 * trust item mappings also carry in their HotId column.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_View_HotWeldInformation")]
    public partial class PV_View_HotWeldInformation
    {
        [Column(IsPrimaryKey = true)] public string HotId { get; set; }
        [Column] public string AgainId { get; set; }
        [Column] public string DReportID { get; set; }
        [Column] public string HardRepairMark { get; set; }
        [Column] public string HeatTreatmentType { get; set; }
        /// <summary>
        /// IsHotProessTrust is an int?. It reads the stored number, and NULL becomes null, not
        /// zero.
        /// </summary>
        [Column] public int? IsHotProessTrust { get; set; }
        [Column] public string JointDesc { get; set; }
        [Column] public string JOT_JointNo { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string RepairFalg { get; set; }
        /// <summary>
        /// RepairNum and TrustType are int? as in PV_View_CH_HotProessTrustItem.
        /// </summary>
        [Column] public int? RepairNum { get; set; }
        [Column] public string STE_Code { get; set; }
        [Column] public int? TrustType { get; set; }
        [Column] public string WeldingCode { get; set; }
        [Column] public string WeldingId { get; set; }
    }
}
