using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_HardTestReport")]
    public partial class HJGL_CH_HardTestReport
    {
        [Column(IsPrimaryKey = true)] public string HardTestReportId { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string EquipmentId { get; set; }
    }
}
