using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Weld joints (the columns read so far; the welding modules add the rest).
    /// </summary>
    [Table(Name = "dbo.Pipeline_WeldJoint")]
    public partial class Pipeline_WeldJoint
    {
        [Column(IsPrimaryKey = true)] public string WeldJointId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string PipelineId { get; set; }
        [Column] public string WeldJointCode { get; set; }
        [Column] public decimal? Size { get; set; }
        [Column] public bool? IsCancel { get; set; }
        [Column] public string WeldingDailyId { get; set; }
        [Column] public string PipeAssembly1Id { get; set; }
        [Column] public string GrooveTypeId { get; set; }
        [Column] public string WeldingMethodId { get; set; }
    }
}
