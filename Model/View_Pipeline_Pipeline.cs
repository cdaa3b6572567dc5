/*
 * Maps rows of dbo.View_Pipeline_Pipeline for LINQ to SQL queries, each property filled from the
 * view column of the same name. No member is marked IsPrimaryKey, so the rows can be read but not
 * changed through SubmitChanges.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_Pipeline_Pipeline (pipelines with their unit name and work area code).
    /// </summary>
    [Table(Name = "dbo.View_Pipeline_Pipeline")]
    public partial class View_Pipeline_Pipeline
    {
        [Column] public string PipelineId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string WorkAreaId { get; set; }
        [Column] public string PipelineCode { get; set; }
        [Column] public string PipingClassId { get; set; }
        /// <summary>
        /// DesignPressure, DesignTemperature and TestPressure are string, so they reach callers as
        /// text, not as numbers.
        /// </summary>
        [Column] public string DesignPressure { get; set; }
        [Column] public string DesignTemperature { get; set; }
        [Column] public string DrawingsNum { get; set; }
        /// <summary>
        /// IfPickling is bool?, while IfPicklingStr is a separate text column from the view;
        /// nothing here keeps the two in step.
        /// </summary>
        [Column] public bool? IfPickling { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string MainMaterialId { get; set; }
        [Column] public string MediumId { get; set; }
        [Column] public int? PipeSegment { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string Sheet { get; set; }
        [Column] public string SingleNumber { get; set; }
        [Column] public string Specification { get; set; }
        [Column] public string SubSystemNumber { get; set; }
        [Column] public string SystemNumber { get; set; }
        [Column] public string TestPressure { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string WorkPackageCode { get; set; }
        [Column] public string UnitName { get; set; }
        [Column] public string WorkAreaCode { get; set; }
        [Column] public string MediumCode { get; set; }
        [Column] public string PipingClassCode { get; set; }
        [Column] public string MaterialCode { get; set; }
        [Column] public string IfPicklingStr { get; set; }
        /// <summary>
        /// TotalDin is decimal? and JointCount is int?, both null when their view column is NULL.
        /// </summary>
        [Column] public decimal? TotalDin { get; set; }
        [Column] public int? JointCount { get; set; }
    }
}
