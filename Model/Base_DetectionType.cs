/*
 * Maps dbo.Base_DetectionType: code, name and remark of each detection type. The class is partial,
 * so more columns can be mapped elsewhere.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Detection (NDE) types.
    /// </summary>
    [Table(Name = "dbo.Base_DetectionType")]
    public partial class Base_DetectionType
    {
        [Column(IsPrimaryKey = true)] public string DetectionTypeId { get; set; }
        [Column] public string DetectionTypeCode { get; set; }
        [Column] public string DetectionTypeName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
