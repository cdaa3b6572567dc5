/*
 * Maps one row of dbo.Sp_WelderOKRateStatistics per RateId, holding a WED_ID, a month, nullable
 * film counts and a decimal OKRate. Nothing here computes OKRate from the counts.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Monthly pass rates of certified welders (WelderOKRateStatisticsEdit).
    /// </summary>
    [Table(Name = "dbo.Sp_WelderOKRateStatistics")]
    public partial class Sp_WelderOKRateStatistics
    {
        [Column(IsPrimaryKey = true)] public string RateId { get; set; }
        [Column] public string WED_ID { get; set; }
        [Column] public DateTime? Months { get; set; }
        /// <summary>
        /// The counts are int?, so a database-side Sum over them returns null rather than 0 when no
        /// rows match, and a ?? 0 is needed to get a number.
        /// </summary>
        [Column] public int? TotalFilmNum { get; set; }
        [Column] public int? OneToatalFilmNum { get; set; }
        [Column] public int? OneRepairFilmNum { get; set; }
        [Column] public int? OnePassFilmNum { get; set; }
        [Column] public int? TwoRepairFilmNum { get; set; }
        [Column] public int? ThreeRepairFilmNum { get; set; }
        [Column] public int? CRepairFilmNum { get; set; }
        [Column] public int? NoRepairFilmNum { get; set; }
        [Column] public int? KPassFilmNum { get; set; }
        [Column] public int? RMaterialFilmNum { get; set; }
        [Column] public decimal? OKRate { get; set; }
        [Column] public string Remark { get; set; }
    }
}
