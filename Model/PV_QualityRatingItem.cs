/*
 * Maps dbo.PV_QualityRatingItem rows for LINQ to SQL, a rating line that names its project and
 * weld by code rather than by id.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_QualityRatingItem")]
    public partial class PV_QualityRatingItem
    {
        /// <summary>
        /// The key has the same name as the key of PV_BO_QualityRating, so both tables can hold a
        /// row for one id, and no association joins them.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string QualityRatingId { get; set; }
        [Column] public string DefectResult { get; set; }
        [Column] public string FilmNum { get; set; }
        [Column] public string IsPass { get; set; }
        [Column] public string MethodId { get; set; }
        [Column] public string MethodLevel { get; set; }
        [Column] public string ProjectCode { get; set; }
        [Column] public string RepairMark { get; set; }
        [Column] public DateTime? SignDate { get; set; }
        [Column] public string SignMan { get; set; }
        [Column] public string WedCode { get; set; }
        [Column] public string WeldingCode { get; set; }
    }
}
