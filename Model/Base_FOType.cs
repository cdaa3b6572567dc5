/*
 * Maps dbo.Base_FOType, a list of FO types with a remark.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_FOType")]
    public partial class Base_FOType
    {
        [Column(IsPrimaryKey = true)] public string FOTypeId { get; set; }
        [Column] public string FOType { get; set; }
        [Column] public string Remark { get; set; }
    }
}
