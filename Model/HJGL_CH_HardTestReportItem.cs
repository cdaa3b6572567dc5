/*
 * Maps dbo.HJGL_CH_HardTestReportItem rows through LINQ to SQL; each item has its own key and a
 * HardTestReportId matching a report's key.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_HardTestReportItem")]
    public partial class HJGL_CH_HardTestReportItem
    {
        [Column(IsPrimaryKey = true)] public string HardTestReportItemId { get; set; }
        [Column] public string JOT_ID { get; set; }
            [Column] public string HardTestReportId { get; set; }
        [Column] public string HotProessTrustId { get; set; }
        [Column] public string TestPart { get; set; }
        /// <summary>
        /// SortIndex, HardNessValue and Flag are int?, so each reads as null, not 0, when the
        /// column holds NULL.
        /// </summary>
        [Column] public int? SortIndex { get; set; }
        [Column] public bool? IsShow { get; set; }
        [Column] public int? HardNessValue { get; set; }
        [Column] public int? Flag { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public DateTime? CheckDate { get; set; }
}
}
