/*
 * Maps dbo.HJGL_CH_HotProessTrustItem rows through LINQ to SQL; each item names a JOT_ID and a
 * HotProessTrustId under its own key.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_HotProessTrustItem")]
    public partial class HJGL_CH_HotProessTrustItem
    {
        [Column(IsPrimaryKey = true)] public string HotProessTrustItemId { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string TrustItemID { get; set; }
        [Column] public string ProessTypes { get; set; }
        [Column] public DateTime? TrustDate { get; set; }
        [Column] public string HotProessTrustId { get; set; }
            [Column] public string HardRepairMark { get; set; }
        /// <summary>
        /// HardTestResultId has the name and type of the HJGL_CH_HardTestResult key, so an item can
        /// be joined to a result on equal values.
        /// </summary>
        [Column] public string HardTestResultId { get; set; }
        [Column] public string Remark { get; set; }
}
}
