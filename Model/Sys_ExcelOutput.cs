using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Which printed report (PrintId) a unit uses for a menu's output.
    /// </summary>
    [Table(Name = "dbo.Sys_ExcelOutput")]
    public partial class Sys_ExcelOutput
    {
        [Column(IsPrimaryKey = true)] public string ExcelOutputId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string MenuId { get; set; }
        [Column] public string PrintId { get; set; }
    }
}
