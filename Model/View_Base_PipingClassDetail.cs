/*
 * Maps a view of piping class detail rows, keyed by PipingClassDetailId so LINQ to SQL tracks each
 * row's identity. The raw ids are carried alongside the resolved codes and names.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Piping class details with the codes of their class, weld type, detection type and rate.
    /// </summary>
    [Table(Name = "dbo.View_Base_PipingClassDetail")]
    public partial class View_Base_PipingClassDetail
    {
        [Column(IsPrimaryKey = true)] public string PipingClassDetailId { get; set; }
        [Column] public string PipingClassId { get; set; }
        [Column] public string WeldTypeId { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public string DetectionRateId { get; set; }
        [Column] public string AcceptLevel { get; set; }
        /// <summary>
        /// The size and thickness bounds are nullable. In a translated comparison such as d.SizeMin
        /// &lt;= size, a null bound never matches, so an open-ended range needs an explicit null
        /// test.
        /// </summary>
        [Column] public decimal? SizeMin { get; set; }
        [Column] public decimal? SizeMax { get; set; }
        [Column] public decimal? ThicknessMin { get; set; }
        [Column] public decimal? ThicknessMax { get; set; }
        [Column] public string PipingClassCode { get; set; }
        [Column] public string PipingClassName { get; set; }
        [Column] public string WeldTypeCode { get; set; }
        [Column] public string DetectionTypeCode { get; set; }
        [Column] public string DetectionRateCode { get; set; }
    }
}
