/*
 * Maps each row of dbo.Pipeline_PipelineDetectionType to one object linking a PipelineId to a
 * detection type, detection rate and weld type, with diameter and thickness bounds.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table Pipeline_PipelineDetectionType.
    /// </summary>
    [Table(Name = "dbo.Pipeline_PipelineDetectionType")]
    public partial class Pipeline_PipelineDetectionType
    {
        [Column(IsPrimaryKey = true)] public string PipelineDetectionTypeId { get; set; }
        [Column] public string DetectionRateId { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        /// <summary>
        /// Each bound is its own decimal? column; the mapping does not keep MinDia at or below
        /// MaxDia, or MinThickness at or below MaxThickness.
        /// </summary>
        [Column] public decimal? MaxDia { get; set; }
        [Column] public decimal? MaxThickness { get; set; }
        [Column] public decimal? MinDia { get; set; }
        [Column] public decimal? MinThickness { get; set; }
        [Column] public string PipelineId { get; set; }
        [Column] public string QualificationLevel { get; set; }
        [Column] public string WeldTypeId { get; set; }
    }
}
