using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BO_QualityRating")]
    public partial class HJGL_BO_QualityRating
    {
        [Column(IsPrimaryKey = true)] public string QualityRatingId { get; set; }
        [Column] public string ISO_ID { get; set; }
    }
}
