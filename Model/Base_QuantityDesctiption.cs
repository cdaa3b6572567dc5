/*
 * Maps dbo.Base_QuantityDesctiption for LINQ to SQL; each [Column] property binds to the column of
 * the same name.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_QuantityDesctiption")]
    public partial class Base_QuantityDesctiption
    {
        [Column(IsPrimaryKey = true)] public string KeyId { get; set; }
        [Column] public string DepartId { get; set; }
        [Column] public string DisciplinesWBSId { get; set; }
        [Column] public string QuantityDesctiption { get; set; }
        /// <summary>
        /// Nullable, so a NULL rate loads as null instead of failing.
        /// </summary>
        [Column] public decimal? PlanMHRsUnit { get; set; }
    }
}
