/*
 * Maps each row of dbo.HJGL_HotProessItem to one joint by JOT_ID. The row holds both HotProessId
 * and HotProessTrustId, so it can be found from either parent.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Heat treatment record rows of a trust (steps 4 and 5).
    /// </summary>
    [Table(Name = "dbo.HJGL_HotProessItem")]
    public partial class HJGL_HotProessItem
    {
        [Column(IsPrimaryKey = true)] public string HotProessItemId { get; set; }
        [Column] public string HotProessId { get; set; }
        [Column] public string HotProessTrustId { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string ProessTypes { get; set; }
        [Column] public int? PointCount { get; set; }
        /// <summary>
        /// Required and actual temperatures and times are strings, so they compare as text unless
        /// they are parsed first.
        /// </summary>
        [Column] public string RequiredT { get; set; }
        [Column] public string ActualT { get; set; }
        [Column] public string RequestTime { get; set; }
        [Column] public string ActualTime { get; set; }
        [Column] public string RecordChartNo { get; set; }
        [Column] public string HardnessReportNo { get; set; }
        [Column] public DateTime? HotProessDate { get; set; }
        [Column] public string Remark { get; set; }
        /// <summary>
        /// SortIndex is nullable. In an ascending SQL Server sort, rows with a null index come
        /// before all numbered rows.
        /// </summary>
        [Column] public int? SortIndex { get; set; }
            /// <summary>
            /// IsPrint and PrintDate are separate columns, so setting one does not set the other.
            /// </summary>
            [Column] public bool? IsPrint { get; set; }
        [Column] public DateTime? PrintDate { get; set; }
}
}
