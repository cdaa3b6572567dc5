/*
 * Maps rows of dbo.View_Pipeline_NoWeldingPipeline into string properties by column name for LINQ
 * to SQL reads. With no key member, the rows can't be written back through SubmitChanges.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_Pipeline_NoWeldingPipeline.
    /// </summary>
    [Table(Name = "dbo.View_Pipeline_NoWeldingPipeline")]
    public partial class View_Pipeline_NoWeldingPipeline
    {
        [Column] public string PipelineId { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string PipelineCode { get; set; }
        [Column] public string WorkAreaId { get; set; }
    }
}
