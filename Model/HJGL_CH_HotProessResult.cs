/*
 * Maps dbo.HJGL_CH_HotProessResult rows through LINQ to SQL, keyed by HotProessResultId and
 * carrying HotProessTrustId, the key name of HJGL_CH_HotProessTrust.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_HotProessResult")]
    public partial class HJGL_CH_HotProessResult
    {
        [Column(IsPrimaryKey = true)] public string HotProessResultId { get; set; }
        [Column] public string HotProessTrustId { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string ProessTypes { get; set; }
        /// <summary>
        /// IsOK and IsNeedHardTest are bool?; null in either is distinct from false.
        /// </summary>
        [Column] public bool? IsOK { get; set; }
            [Column] public bool? IsNeedHardTest { get; set; }
        [Column] public DateTime? ResultDate { get; set; }
        [Column] public string HotProessCurveNo { get; set; }
        [Column] public string Remark { get; set; }
}
}
