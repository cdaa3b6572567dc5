/*
 * Maps rows of dbo.View_HotProessItem for LINQ to SQL queries, each property taking the view
 * column of the same name. No member is marked IsPrimaryKey, so SubmitChanges can't insert, update
 * or delete these rows.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.View_HotProessItem")]
    public partial class View_HotProessItem
    {
        [Column] public string HotProessItemId { get; set; }
        [Column] public string DReportID { get; set; }
        [Column] public string HotProessId { get; set; }
        [Column] public string JOT_JointNo { get; set; }
            [Column] public string JOT_ID { get; set; }
        [Column] public string ProjectId { get; set; }
        /// <summary>
        /// PointCount is int? and PrintDate is DateTime?, so NULL columns come through as null,
        /// while RequestTime and ActualTime are string and arrive as text.
        /// </summary>
        [Column] public int? PointCount { get; set; }
        [Column] public string RequiredT { get; set; }
        [Column] public string ActualT { get; set; }
        [Column] public string RequestTime { get; set; }
        [Column] public string ActualTime { get; set; }
        [Column] public string RecordChartNo { get; set; }
        [Column] public string HardnessReportNo { get; set; }
        [Column] public bool? IsPrint { get; set; }
        [Column] public DateTime? PrintDate { get; set; }
        [Column] public string ISO_ID { get; set; }
}
}
