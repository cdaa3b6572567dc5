/*
 * Maps dbo.Base_Currency, a list of currencies with a remark, keyed by CurrencyId.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_Currency")]
    public partial class Base_Currency
    {
        [Column(IsPrimaryKey = true)] public string CurrencyId { get; set; }
        [Column] public string Currency { get; set; }
        [Column] public string Remark { get; set; }
    }
}
