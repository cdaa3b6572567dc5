/*
 * Maps each row of dbo.PV_WeldAppearanceRecord to one object per AppearanceId. It ties measured
 * values to a weld through WeldingId and WeldingCode.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_WeldAppearanceRecord")]
    public partial class PV_WeldAppearanceRecord
    {
        [Column(IsPrimaryKey = true)] public string AppearanceId { get; set; }
        [Column] public string CreateId { get; set; }
        [Column] public DateTime? CreateTime { get; set; }
        [Column] public string InspectConclusion { get; set; }
        [Column] public DateTime? InspectTime { get; set; }
        /// <summary>
        /// Measurements are decimal?, so a NULL column reads as null rather than 0, and decimal
        /// digits are not rounded as with a double.
        /// </summary>
        [Column] public decimal? MaxAngularity { get; set; }
        [Column] public decimal? MaxContinuousLength { get; set; }
        [Column] public decimal? MaxStaggerEdge { get; set; }
        [Column] public decimal? MaxUndercutDepth { get; set; }
        [Column] public decimal? MaxUndercutLength { get; set; }
        [Column] public string WeldingCode { get; set; }
        [Column] public string WeldingId { get; set; }
        [Column] public decimal? WeldLegHeigth { get; set; }
    }
}
