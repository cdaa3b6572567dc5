/*
 * Maps one repair rating row of dbo.HJGL_BO_QualityRatingRepair. Apart from its own key
 * QualityRatingRepairId and CH_RepairItemId in place of CH_TrustItemID, its 32 other columns have
 * the same names and types as those of HJGL_BO_QualityRating. A rating can therefore be copied
 * into a repair row property by property.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BO_QualityRatingRepair")]
    public partial class HJGL_BO_QualityRatingRepair
    {
        /// <summary>
        /// QualityRatingRepairId is a string key that the caller sets before insert.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string QualityRatingRepairId { get; set; }
        /// <summary>
        /// CH_RepairItemId ends in Id while the rating's link is CH_TrustItemID. Because property
        /// names are column names, each spelling must match its own table.
        /// </summary>
        [Column] public string CH_RepairItemId { get; set; }
        [Column] public string JOT_ID { get; set; }
            [Column] public string FilmNum { get; set; }
        [Column] public string DefectNature { get; set; }
        [Column] public string DefectLocation { get; set; }
        [Column] public decimal? DefectSize { get; set; }
        [Column] public bool? RMaterial { get; set; }
        /// <summary>
        /// IsPass is text here too, not a bool.
        /// </summary>
        [Column] public string IsPass { get; set; }
        [Column] public string RemakeResult { get; set; }
        /// <summary>
        /// The defect flags are nullable bools, so null and false are distinct values.
        /// </summary>
        [Column] public bool? Cack { get; set; }
        [Column] public bool? NotFusion { get; set; }
        [Column] public bool? NotPenetration { get; set; }
        [Column] public bool? StripDefects { get; set; }
        [Column] public bool? CircularDefects { get; set; }
        [Column] public bool? RootsBiteEdge { get; set; }
        [Column] public bool? RootsConcave { get; set; }
        [Column] public bool? DeepHoleDefects { get; set; }
        [Column] public bool? PseudoDefects { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public bool? Remake { get; set; }
        [Column] public string RepairTag { get; set; }
        [Column] public string DefectRation { get; set; }
        [Column] public string DefectLength { get; set; }
        [Column] public string DefectResult { get; set; }
        [Column] public string SignMan { get; set; }
        [Column] public DateTime? SignDate { get; set; }
        [Column] public string Remark { get; set; }
        /// <summary>
        /// DetectLength is a nullable decimal, separate from the string DefectLength above.
        /// </summary>
        [Column] public decimal? DetectLength { get; set; }
        [Column] public string PeakAmplitude { get; set; }
        [Column] public decimal? DepthDefect { get; set; }
        [Column] public decimal? IndicatingLength { get; set; }
        [Column] public decimal? DefectHeight { get; set; }
        [Column] public decimal? DefectsHighSide { get; set; }
}
}
