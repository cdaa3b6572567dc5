/*
 * Maps each row of dbo.PV_WeldInformation to one flat object keyed by WeldingId. The object holds
 * welder ids, materials, Ndt_ fields and Hot and Hard process dates and result flags. Each testing
 * prefix has its own block: MT, PAUT, PT, RT, TOFD and UT each carry _States, _TrustCode and
 * _TrustDate. MT, PAUT, PT and UT add three IsRepair flags, RT instead adds repair film text and
 * counts, and TOFD has neither. Every property except the key may hold null, so each read must
 * handle it.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_WeldInformation")]
    public partial class PV_WeldInformation
    {
        /// <summary>
        /// No IsDbGenerated is set, so the value in this property is what an insert sends, and
        /// updates and deletes are matched on it alone.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string WeldingId { get; set; }
        [Column] public string BackingWelderId { get; set; }
        [Column] public int? Confirmation { get; set; }
        [Column] public string CoverWelderId { get; set; }
        [Column] public string CreateId { get; set; }
        [Column] public DateTime? CreateTime { get; set; }
        [Column] public string DReportID { get; set; }
        [Column] public string GrooveType { get; set; }
        /// <summary>
        /// Hot and Hard process outcomes are bool?, so null is distinct from false; a check written
        /// as == true counts null as not OK.
        /// </summary>
        [Column] public bool? HardProessResultOK { get; set; }
        [Column] public DateTime? HardProessTrustDate { get; set; }
        [Column] public DateTime? HardResultDate { get; set; }
        [Column] public string HeatTreatmentType { get; set; }
        [Column] public bool? HotProessResultOK { get; set; }
        [Column] public DateTime? HotProessTrustDate { get; set; }
        [Column] public string HotReportId { get; set; }
        [Column] public DateTime? HotResultDate { get; set; }
        [Column] public bool? IsProess { get; set; }
        [Column] public string JointDesc { get; set; }
        /// <summary>
        /// Each block's _States value is a string, held as text rather than as a number.
        /// </summary>
        [Column] public string MT_States { get; set; }
        [Column] public string MT_TrustCode { get; set; }
        [Column] public DateTime? MT_TrustDate { get; set; }
        /// <summary>
        /// MTIsRepair1 to MTIsRepair3 are three separate flag columns, not a count; the PAUT, PT
        /// and UT blocks repeat this layout.
        /// </summary>
        [Column] public bool? MTIsRepair1 { get; set; }
        [Column] public bool? MTIsRepair2 { get; set; }
        [Column] public bool? MTIsRepair3 { get; set; }
        [Column] public string Ndt_Id { get; set; }
        [Column] public string Ndt_Level { get; set; }
        [Column] public string Ndt_NdtCode { get; set; }
        [Column] public string Ndt_NdtName { get; set; }
        /// <summary>
        /// Ndt_NdtrRate is a string here, while PV_TestMethod maps the same name as int?. Copying
        /// between them needs a conversion that fails on non-numeric text.
        /// </summary>
        [Column] public string Ndt_NdtrRate { get; set; }
        [Column] public string Negative { get; set; }
        [Column] public string PAUT_States { get; set; }
        [Column] public string PAUT_TrustCode { get; set; }
        [Column] public DateTime? PAUT_TrustDate { get; set; }
        [Column] public bool? PAUTIsRepair1 { get; set; }
        [Column] public bool? PAUTIsRepair2 { get; set; }
        [Column] public bool? PAUTIsRepair3 { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string PT_States { get; set; }
        [Column] public string PT_TrustCode { get; set; }
        [Column] public DateTime? PT_TrustDate { get; set; }
        [Column] public bool? PTIsRepair1 { get; set; }
        [Column] public bool? PTIsRepair2 { get; set; }
        [Column] public bool? PTIsRepair3 { get; set; }
        [Column] public string QualifiedClerkId { get; set; }
        [Column] public DateTime? QualifiedDate { get; set; }
        /// <summary>
        /// QualifiedStatus is an int?, while QualifiedDate and QualifiedClerkId sit beside it as
        /// separate columns.
        /// </summary>
        [Column] public int? QualifiedStatus { get; set; }
        [Column] public int? R_Material { get; set; }
        [Column] public string RepairMark { get; set; }
        /// <summary>
        /// RT1 to RT3 each pair a repair film string with an int? count; RT_FilmNum is a further
        /// count of its own.
        /// </summary>
        [Column] public string RT1_RepairFilm { get; set; }
        [Column] public int? RT1_RepairFilmNum { get; set; }
        [Column] public string RT2_RepairFilm { get; set; }
        [Column] public int? RT2_RepairFilmNum { get; set; }
        [Column] public string RT3_RepairFilm { get; set; }
        [Column] public int? RT3_RepairFilmNum { get; set; }
        [Column] public int? RT_FilmNum { get; set; }
        [Column] public string RT_States { get; set; }
        [Column] public string RT_TrustCode { get; set; }
        [Column] public DateTime? RT_TrustDate { get; set; }
        [Column] public DateTime? RTFeedbackDate { get; set; }
        [Column] public string SortField { get; set; }
        [Column] public string TextureMaterial1 { get; set; }
        [Column] public string TextureMaterial2 { get; set; }
        /// <summary>
        /// Thickness and WeldLength are strings, unlike the decimal? Thickness on
        /// Pipeline_WeldJoint, so numeric comparisons must parse them first.
        /// </summary>
        [Column] public string Thickness { get; set; }
        [Column] public string TOFD_States { get; set; }
        [Column] public string TOFD_TrustCode { get; set; }
        [Column] public DateTime? TOFD_TrustDate { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string UT_States { get; set; }
        [Column] public string UT_TrustCode { get; set; }
        [Column] public DateTime? UT_TrustDate { get; set; }
        [Column] public bool? UTIsRepair1 { get; set; }
        [Column] public bool? UTIsRepair2 { get; set; }
        [Column] public bool? UTIsRepair3 { get; set; }
        [Column] public string WeldingCode { get; set; }
        [Column] public string WeldLength { get; set; }
        /// <summary>
        /// WeldUnit is an int?, while UnitId is a string held in a separate column.
        /// </summary>
        [Column] public int? WeldUnit { get; set; }
        [Column] public string WmeId { get; set; }
    }
}
