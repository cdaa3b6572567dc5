using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Nominal pipe size against outside diameter (reference list).
    /// </summary>
    [Table(Name = "dbo.Base_DNCompare")]
    public partial class Base_DNCompare
    {
        [Column(IsPrimaryKey = true)] public string DNCompareId { get; set; }
        [Column] public string PipeSize { get; set; }
        [Column] public decimal? OutSizeDia { get; set; }
        [Column] public string Remark { get; set; }
    }
}
