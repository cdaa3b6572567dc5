/*
 * Maps dbo.HJGL_CH_HardTestResult rows through LINQ to SQL, keyed by HardTestResultId and carrying
 * HardTestReportId and JOT_ID.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_HardTestResult")]
    public partial class HJGL_CH_HardTestResult
    {
        [Column(IsPrimaryKey = true)] public string HardTestResultId { get; set; }
        [Column] public string HardTestReportId { get; set; }
        [Column] public string JOT_ID { get; set; }
        /// <summary>
        /// IsOK and CannotCheck are separate nullable flags, so each can hold null, true or false.
        /// </summary>
        [Column] public bool? IsOK { get; set; }
        [Column] public DateTime? ResultDate { get; set; }
        [Column] public bool? CannotCheck { get; set; }
        [Column] public string Remark { get; set; }
    }
}
