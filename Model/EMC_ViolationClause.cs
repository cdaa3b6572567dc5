/*
 * Maps dbo.EMC_ViolationClause rows through LINQ to SQL attributes. Each row has a string key,
 * clause texts, three numbered pairs of individual and company deductions, and a sort index. Every
 * number is nullable, so an unset deduction or index loads as null, not zero.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.EMC_ViolationClause")]
    public partial class EMC_ViolationClause
    {
        [Column(IsPrimaryKey = true)] public string ViolationClauseId { get; set; }
        /// <summary>
        /// SupViolationClause is an ordinary string column; no Association attribute ties it to
        /// another clause row, so a parent clause has to be looked up by a query.
        /// </summary>
        [Column] public string SupViolationClause { get; set; }
        [Column] public string ClauseDef { get; set; }
        [Column] public string ApplicationDef { get; set; }
        [Column] public decimal? DeductionIndividual1 { get; set; }
        [Column] public decimal? DeductionComPany1 { get; set; }
        [Column] public decimal? DeductionIndividual2 { get; set; }
        [Column] public decimal? DeductionComPany2 { get; set; }
        [Column] public decimal? DeductionIndividual3 { get; set; }
        [Column] public decimal? DeductionComPany3 { get; set; }
        [Column] public int? SortIndex { get; set; }
    }
}
