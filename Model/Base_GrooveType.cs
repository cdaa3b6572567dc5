/*
 * Maps dbo.Base_GrooveType, keyed by GrooveTypeId. Rows hold a code, name and remark.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Groove (bevel) types.
    /// </summary>
    [Table(Name = "dbo.Base_GrooveType")]
    public partial class Base_GrooveType
    {
        [Column(IsPrimaryKey = true)] public string GrooveTypeId { get; set; }
        [Column] public string GrooveTypeCode { get; set; }
        [Column] public string GrooveTypeName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
