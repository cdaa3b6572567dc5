/*
 * Maps the view dbo.HJGL_View_CH_HardTestResult for LINQ to SQL queries.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_View_CH_HardTestResult")]
    public partial class HJGL_View_CH_HardTestResult
    {
        [Column(IsPrimaryKey = true)] public string HardTestResultId { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string ProjectId { get; set; }
        /// <summary>
        /// A filter IsOK == false skips rows where IsOK is null.
        /// </summary>
        [Column] public bool? IsOK { get; set; }
    }
}
