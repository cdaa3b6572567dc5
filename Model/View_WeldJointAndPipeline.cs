/*
 * Maps rows of dbo.View_WeldJointAndPipeline, which set weld joint ids and codes beside pipeline,
 * unit, work area and welding daily ids. No key is marked, so LINQ to SQL reads these rows but
 * cannot submit changes to them.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_WeldJointAndPipeline.
    /// </summary>
    [Table(Name = "dbo.View_WeldJointAndPipeline")]
    public partial class View_WeldJointAndPipeline
    {
        [Column] public string ProjectId { get; set; }
        [Column] public string PipelineCode { get; set; }
        [Column] public string UnitCode { get; set; }
        [Column] public string WeldJointCode { get; set; }
        [Column] public string WorkAreaCode { get; set; }
        [Column] public string PipelineId { get; set; }
        [Column] public string WeldJointId { get; set; }
        [Column] public string WeldingDailyId { get; set; }
    }
}
