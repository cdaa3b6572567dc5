/*
 * Maps a view of pipes per project with a composite key of PipeId and ProjectId, so LINQ to SQL
 * tracks a row by both values together.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.View_CheckResultsSummaryTree")]
    public partial class View_CheckResultsSummaryTree
    {
        [Column(IsPrimaryKey = true)] public string PipeId { get; set; }
        [Column] public string PipeCode { get; set; }
        [Column(IsPrimaryKey = true)] public string ProjectId { get; set; }
    }
}
