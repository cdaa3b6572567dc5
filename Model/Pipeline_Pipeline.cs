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
    }
}
