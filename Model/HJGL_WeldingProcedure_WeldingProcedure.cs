/*
 * Maps the table dbo.HJGL_WeldingProcedure_WeldingProcedure for LINQ to SQL. Each
 * WeldingProcedureId has a code, two steel ids, diameter and thickness bounds, and text fields.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_WeldingProcedure_WeldingProcedure")]
    public partial class HJGL_WeldingProcedure_WeldingProcedure
    {
        [Column(IsPrimaryKey = true)] public string WeldingProcedureId { get; set; }
        /// <summary>
        /// Repair and process cards have a WeldingProcedureCode column of the same name, so joining
        /// on it compares codes, not keys.
        /// </summary>
        [Column] public string WeldingProcedureCode { get; set; }
        [Column] public System.DateTime? CompileDate { get; set; }
        [Column] public string STE_ID1 { get; set; }
        [Column] public string STE_ID2 { get; set; }
        [Column] public string Specifications { get; set; }
        [Column] public string WeldingModel { get; set; }
        [Column] public string WeldingGrade { get; set; }
        [Column] public string WeldingSpecifications { get; set; }
        [Column] public string WeldingPosition { get; set; }
        [Column] public string WeldingMethodId { get; set; }
        /// <summary>
        /// The bounds are nullable decimals. A query test MinImpactDia &lt;= 60 &amp;&amp; 60 &lt;=
        /// MaxImpactDia fails for a row with Min 50 and Max null, because SQL comparisons with null
        /// are not true.
        /// </summary>
        [Column] public decimal? MinImpactDia { get; set; }
        [Column] public decimal? MaxImpactDia { get; set; }
        [Column] public decimal? MinImpactThickness { get; set; }
        [Column] public decimal? MaxImpactThickness { get; set; }
        /// <summary>
        /// The NoMin/NoMax thickness pair is separate from the impact pair above, and both can be
        /// set on one row.
        /// </summary>
        [Column] public decimal? NoMinImpactThickness { get; set; }
        [Column] public decimal? NoMaxImpactThickness { get; set; }
        [Column] public bool? IsHotTreatment { get; set; }
        [Column] public string StandardId { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string JointType { get; set; }
        [Column] public string Motorization { get; set; }
        [Column] public string ProtectiveGas { get; set; }
        [Column] public string Stretching { get; set; }
        [Column] public string Bend { get; set; }
        [Column] public string ToAttack { get; set; }
        [Column] public string Others { get; set; }
    }
}
