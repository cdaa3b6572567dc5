using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BO_QualityRatingRepair")]
    public partial class HJGL_BO_QualityRatingRepair
    {
        [Column(IsPrimaryKey = true)] public string QualityRatingRepairId { get; set; }
        [Column] public string CH_RepairItemId { get; set; }
        [Column] public string JOT_ID { get; set; }
    }
}
