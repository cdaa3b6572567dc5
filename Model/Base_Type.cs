/*
 * Maps dbo.Base_Type rows, a string key, type text and remark, for LINQ to SQL.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_Type")]
    public partial class Base_Type
    {
        [Column(IsPrimaryKey = true)] public string TypeId { get; set; }
        [Column] public string Type { get; set; }
        [Column] public string Remark { get; set; }
    }
}
