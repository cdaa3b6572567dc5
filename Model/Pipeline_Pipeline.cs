/*
 * Maps each row of dbo.Pipeline_Pipeline to one pipeline keyed by PipelineId. It refers to its
 * project, work area, installation, unit, piping class, material and medium only by id strings. No
 * association is mapped, so related rows come from separate queries or joins on these ids.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Pipelines of the welding process module.
    /// </summary>
    [Table(Name = "dbo.Pipeline_Pipeline")]
    public partial class Pipeline_Pipeline
    {
        [Column(IsPrimaryKey = true)] public string PipelineId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string WorkAreaId { get; set; }
        [Column] public string PipelineCode { get; set; }
        [Column] public string PipingClassId { get; set; }
        /// <summary>
        /// Design pressure, design temperature and test pressure are strings. They keep whatever
        /// text was stored and need parsing before any arithmetic.
        /// </summary>
        [Column] public string DesignPressure { get; set; }
        [Column] public string DesignTemperature { get; set; }
        [Column] public string DrawingsNum { get; set; }
        /// <summary>
        /// IfPickling is bool?, with null distinct from false.
        /// </summary>
        [Column] public bool? IfPickling { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string MainMaterialId { get; set; }
        [Column] public string MediumId { get; set; }
        /// <summary>
        /// PipeSegment is an int? here but a string on Pipeline_WeldJoint.
        /// </summary>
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
    }
}
