/*
 * Maps the table dbo.HJGL_WeldingProcedure_MatchedProcedureMaterial for LINQ to SQL. Its rows
 * carry STE_ID1 and STE_ID2, size, position and the ids of a welding procedure and a process card.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_WeldingProcedure_MatchedProcedureMaterial")]
    public partial class HJGL_WeldingProcedure_MatchedProcedureMaterial
    {
        [Column(IsPrimaryKey = true)] public string MatchedProcedureMaterialId { get; set; }
        [Column] public string Flag { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string STE_ID1 { get; set; }
        [Column] public string Specifications { get; set; }
        [Column] public string WeldingMethodId { get; set; }
        [Column] public decimal? Thickness { get; set; }
        [Column] public string WeldingPosition { get; set; }
        /// <summary>
        /// WeldingProcedureId and WeldingProcessCardId share name and type with the keys of those
        /// two tables, and either can be null.
        /// </summary>
        [Column] public string WeldingProcedureId { get; set; }
        [Column] public string WeldingProcessCardId { get; set; }
        [Column] public string STE_ID2 { get; set; }
        [Column] public decimal? Dia { get; set; }
        /// <summary>
        /// Three states; IsHotTreatment == false skips rows where it is null.
        /// </summary>
        [Column] public bool? IsHotTreatment { get; set; }
        [Column] public string EvaluationCriteria { get; set; }
        [Column] public string Remark { get; set; }
    }
}
