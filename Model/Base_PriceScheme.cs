/*
 * Maps dbo.Base_PriceScheme, a list of price schemes with a remark.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_PriceScheme")]
    public partial class Base_PriceScheme
    {
        [Column(IsPrimaryKey = true)] public string PriceSchemeId { get; set; }
        [Column] public string PriceScheme { get; set; }
        [Column] public string Remark { get; set; }
    }
}
