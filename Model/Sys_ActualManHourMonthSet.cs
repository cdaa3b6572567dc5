/*
 * Maps a yearly man-hour row to LINQ to SQL, with one nullable decimal column for each calendar
 * month rather than a separate row per month.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Actual man-hours per month of a year: a row per department (DepartId) and one total row (Person = "0").
    /// </summary>
    [Table(Name = "dbo.Sys_ActualManHourMonthSet")]
    public partial class Sys_ActualManHourMonthSet
    {
        [Column(IsPrimaryKey = true)] public string ActualManHourMonthId { get; set; }
        [Column] public string DepartId { get; set; }
        [Column] public string Person { get; set; }
        /// <summary>
        /// Years is a string, so a filter compares it as text against the year value.
        /// </summary>
        [Column] public string Years { get; set; }
        /// <summary>
        /// Adding months with + gives null as soon as one month is null. For example, Month1 = 10
        /// and Month2 = null sum to null, so a total needs ?? 0 on each term.
        /// </summary>
        [Column] public decimal? Month1 { get; set; }
        [Column] public decimal? Month2 { get; set; }
        [Column] public decimal? Month3 { get; set; }
        [Column] public decimal? Month4 { get; set; }
        [Column] public decimal? Month5 { get; set; }
        [Column] public decimal? Month6 { get; set; }
        [Column] public decimal? Month7 { get; set; }
        [Column] public decimal? Month8 { get; set; }
        [Column] public decimal? Month9 { get; set; }
        [Column] public decimal? Month10 { get; set; }
        [Column] public decimal? Month11 { get; set; }
        [Column] public decimal? Month12 { get; set; }
    }
}
