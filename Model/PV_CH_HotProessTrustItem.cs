/*
 * Maps dbo.PV_CH_HotProessTrustItem rows for LINQ to SQL, one line under a PV_CH_HotProessTrust
 * header, matched by HotProessTrustId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_CH_HotProessTrustItem")]
    public partial class PV_CH_HotProessTrustItem
    {
        /// <summary>
        /// This is the primary key. TrustItemID below is a separate ordinary column and plays no
        /// part in identity.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string HotProessTrustItemId { get; set; }
        [Column] public string HardRepairMark { get; set; }
        [Column] public string HardTestResultId { get; set; }
        [Column] public string HotId { get; set; }
        [Column] public string HotProessTrustId { get; set; }
        [Column] public string ProessTypes { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public DateTime? TrustDate { get; set; }
        [Column] public string TrustItemID { get; set; }
        [Column] public int? TrustType { get; set; }
    }
}
