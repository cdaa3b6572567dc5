/*
 * Maps dbo.Base_FOOffset, a decimal Offset for each FO_NO value, with a remark.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_FOOffset")]
    public partial class Base_FOOffset
    {
        [Column(IsPrimaryKey = true)] public string FOOffsetId { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public decimal? Offset { get; set; }
        [Column] public string Remark { get; set; }
    }
}
