/*
 * Maps dbo.Base_DisciplineCategory, a list of categories keyed by CategoryId.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_DisciplineCategory")]
    public partial class Base_DisciplineCategory
    {
        [Column(IsPrimaryKey = true)] public string CategoryId { get; set; }
        [Column] public string Category { get; set; }
        [Column] public string Remarks { get; set; }
    }
}
