/*
 * Maps dbo.Base_WeldType for LINQ to SQL; the WeldTypeGroup column from the other partial
 * declaration joins these columns in one entity.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Weld types (butt, socket ...).
    /// </summary>
    [Table(Name = "dbo.Base_WeldType")]
    public partial class Base_WeldType
    {
        [Column(IsPrimaryKey = true)] public string WeldTypeId { get; set; }
        [Column] public string WeldTypeCode { get; set; }
        [Column] public string WeldTypeName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
