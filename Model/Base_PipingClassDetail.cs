using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Inspection rules of a piping class: weld type, detection type and rate, size and thickness ranges, acceptance level.
    /// </summary>
    [Table(Name = "dbo.Base_PipingClassDetail")]
    public partial class Base_PipingClassDetail
    {
        [Column(IsPrimaryKey = true)] public string PipingClassDetailId { get; set; }
        [Column] public string PipingClassId { get; set; }
        [Column] public string WeldTypeId { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public string DetectionRateId { get; set; }
        [Column] public string AcceptLevel { get; set; }
        [Column] public decimal? SizeMin { get; set; }
        [Column] public decimal? SizeMax { get; set; }
        [Column] public decimal? ThicknessMin { get; set; }
        [Column] public decimal? ThicknessMax { get; set; }
    }
}
