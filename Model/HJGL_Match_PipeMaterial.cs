/*
 * Maps dbo.HJGL_Match_PipeMaterial, which pairs a pipeline, named by ISO_ID, with a component,
 * named by MaterialId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The components a pipeline needs and has used.
    /// </summary>
    [Table(Name = "dbo.HJGL_Match_PipeMaterial")]
    public partial class HJGL_Match_PipeMaterial
    {
        [Column(IsPrimaryKey = true)] public string PipeMaterialId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string MaterialId { get; set; }
        /// <summary>
        /// Both counts are nullable decimals. A C# difference such as 10 minus 4 gives 6, but it
        /// gives null if either side is null.
        /// </summary>
        [Column] public decimal? NeedCount { get; set; }
        [Column] public decimal? UsedCount { get; set; }
    }
}
