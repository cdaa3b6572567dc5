/*
 * Maps each hardness test row of dbo.HJGL_View_CH_HardTestReportItem, tied to its report by
 * HardTestReportId and to a joint by JOT_ID. Joint, pipeline and welder codes appear next to the
 * keys.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_View_CH_HardTestReportItem")]
    public partial class HJGL_View_CH_HardTestReportItem
    {
        [Column(IsPrimaryKey = true)] public string HardTestReportItemId { get; set; }
        [Column] public string HardTestReportId { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string HotProessTrustId { get; set; }
        [Column] public string TestPart { get; set; }
        /// <summary>
        /// SortIndex and Flag are int?, so a null index sorts first in ascending SQL Server order.
        /// </summary>
        [Column] public int? SortIndex { get; set; }
        /// <summary>
        /// IsShow is nullable, so null is a third state beside true and false.
        /// </summary>
        [Column] public bool? IsShow { get; set; }
        [Column] public int? Flag { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public DateTime? CheckDate { get; set; }
        /// <summary>
        /// The three hardness readings are separate int? columns. In C#, 200 + 210 + 205 gives 615,
        /// but the sum is null if any reading is null.
        /// </summary>
        [Column] public int? HardNessValue1 { get; set; }
        [Column] public int? HardNessValue2 { get; set; }
        [Column] public int? HardNessValue3 { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string ISO_IsoNo { get; set; }
        [Column] public string JOT_JointNo { get; set; }
        [Column] public string HotHardCode { get; set; }
        [Column] public string FileType { get; set; }
        [Column] public string STE_Code { get; set; }
        [Column] public string JOT_JointDesc { get; set; }
        [Column] public string WED_Code { get; set; }
        [Column] public DateTime? TestDate { get; set; }
    }
}
