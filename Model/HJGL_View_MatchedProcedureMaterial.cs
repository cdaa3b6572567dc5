/*
 * Maps the view dbo.HJGL_View_MatchedProcedureMaterial for LINQ to SQL reads, with one object per
 * MatchedProcedureMaterialId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_View_MatchedProcedureMaterial")]
    public partial class HJGL_View_MatchedProcedureMaterial
    {
        [Column(IsPrimaryKey = true)] public string MatchedProcedureMaterialId { get; set; }
        [Column] public string STE_Name { get; set; }
        [Column] public string MaterialClass { get; set; }
        [Column] public string MaterialGroup { get; set; }
        /// <summary>
        /// Dia and Thickness are nullable decimals, so a range test on them drops rows where they
        /// are null.
        /// </summary>
        [Column] public decimal? Dia { get; set; }
        /// <summary>
        /// This is a string column, unlike the bool? IsHotTreatment of
        /// HJGL_WeldingProcedure_MatchedProcedureMaterial, so filters here compare text.
        /// </summary>
        [Column] public string IsHotTreatmentName { get; set; }
        /// <summary>
        /// The 1 and 2 columns come in pairs for material class, material group and steel name.
        /// </summary>
        [Column] public string MaterialClass1 { get; set; }
        [Column] public string MaterialClass2 { get; set; }
        [Column] public string MaterialGroup1 { get; set; }
        [Column] public string MaterialGroup2 { get; set; }
        [Column] public string STE_Name1 { get; set; }
        [Column] public string STE_Name2 { get; set; }
        [Column] public decimal? Thickness { get; set; }
        [Column] public string WME_Name { get; set; }
        [Column] public string WeldingPosition { get; set; }
    }
}
