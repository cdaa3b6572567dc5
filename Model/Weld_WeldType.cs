using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding material types (焊条, 焊丝 ...) with their unit.
    /// </summary>
    [Table(Name = "dbo.Weld_WeldType")]
    public partial class Weld_WeldType
    {
        [Column(IsPrimaryKey = true)] public string WeldTypeId { get; set; }
        [Column] public string WeldTypeName { get; set; }
        [Column] public string WeldUnit { get; set; }
        [Column] public string Remark { get; set; }
    }
}
