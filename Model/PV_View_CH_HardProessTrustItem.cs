/*
 * Maps each row of dbo.PV_View_CH_HardProessTrustItem to one object keyed by HotProessTrustItemId,
 * holding the trust ids, dates and weld codes as nullable values.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_View_CH_HardProessTrustItem")]
    public partial class PV_View_CH_HardProessTrustItem
    {
        /// <summary>
        /// Within one context, rows read with the same key value come back as the same instance, so
        /// two source rows sharing a value are seen as one object.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string HotProessTrustItemId { get; set; }
        [Column] public DateTime? CompleteDate { get; set; }
        [Column] public string HardProessTrustId { get; set; }
        [Column] public string HotId { get; set; }
        [Column] public string HotProessTrustId { get; set; }
        [Column] public DateTime? HotTrustDate { get; set; }
        /// <summary>
        /// A NULL column reads as null, which code must treat apart from false.
        /// </summary>
        [Column] public bool? IsNeedHardTest { get; set; }
        [Column] public string JointDesc { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string RepairFalg { get; set; }
        [Column] public string STE_Code { get; set; }
        [Column] public DateTime? TrustDate { get; set; }
        [Column] public string WeldingCode { get; set; }
    }
}
