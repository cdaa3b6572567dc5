/*
 * LINQ to SQL entity for dbo.Welder_WelderQualify, with one row per qualified item linked to a
 * welder by the string WelderId. Its other partial part adds the LimitDate and WeldType columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Qualified items of a Welder_Welder welder (WelderPrint).
    /// </summary>
    [Table(Name = "dbo.Welder_WelderQualify")]
    public partial class Welder_WelderQualify
    {
        [Column(IsPrimaryKey = true)] public string WelderQualifyId { get; set; }
        [Column] public string WelderId { get; set; }
        [Column] public DateTime? CheckDate { get; set; }
        [Column] public string QualificationItem { get; set; }
        [Column] public string WeldingMethod { get; set; }
        [Column] public string MaterialType { get; set; }
        /// <summary>
        /// Nullable decimals: an item may leave its thickness or size limit unset.
        /// </summary>
        [Column] public decimal? ThicknessMax { get; set; }
        [Column] public decimal? SizesMin { get; set; }
        [Column] public string WeldingLocation { get; set; }
        [Column] public string Remark { get; set; }
        /// <summary>
        /// Nullable flag, so null has to be told apart from false.
        /// </summary>
        [Column] public bool? IsPrintShow { get; set; }
    }
}
