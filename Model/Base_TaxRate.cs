/*
 * Maps dbo.Base_TaxRate rows, a string key with a nullable decimal rate and remarks, for LINQ to
 * SQL.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_TaxRate")]
    public partial class Base_TaxRate
    {
        [Column(IsPrimaryKey = true)] public string TaxRateId { get; set; }
        [Column] public decimal? TaxRate { get; set; }
        [Column] public string Remarks { get; set; }
    }
}
