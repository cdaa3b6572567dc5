using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_HardTestReportItem")]
    public partial class HJGL_CH_HardTestReportItem
    {
        [Column(IsPrimaryKey = true)] public string CH_HardTestReportItemID { get; set; }
        [Column] public string JOT_ID { get; set; }
    }
}
