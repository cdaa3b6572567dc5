using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Weld defect natures (Chinese and English names).
    /// </summary>
    [Table(Name = "dbo.Base_Defect")]
    public partial class Base_Defect
    {
        [Column(IsPrimaryKey = true)] public string DefectId { get; set; }
        [Column] public string DefectName { get; set; }
        [Column] public string DefectEngName { get; set; }
    }
}
