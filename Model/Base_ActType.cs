/*
 * Maps dbo.Base_ActType, a list of act types with a remark, keyed by ActTypeId.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_ActType")]
    public partial class Base_ActType
    {
        [Column(IsPrimaryKey = true)] public string ActTypeId { get; set; }
        [Column] public string ActType { get; set; }
        [Column] public string Remark { get; set; }
    }
}
