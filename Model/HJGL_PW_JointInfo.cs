/*
 * Maps each weld joint row of dbo.HJGL_PW_JointInfo, keyed by JOT_ID, and together with the repair
 * part forms the full column set. A joint reaches its pipeline through ISO_ID and its work area,
 * installation and unit through other key strings. Welder, status, trust and check fields are
 * plain strings. Neither part sets UpdateCheck or IsVersion, so on update LINQ to SQL compares the
 * original value of every mapped column. A row that was changed elsewhere in the meantime makes
 * SubmitChanges throw a ChangeConflictException.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_PW_JointInfo")]
    public partial class HJGL_PW_JointInfo
    {
        /// <summary>
        /// JOT_ID is the identity used by the DataContext cache, so two loads of the same JOT_ID in
        /// one context return the same object.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string JOT_ID { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string BAW_ID { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string JOT_JointNo { get; set; }
        [Column] public string JOT_JointDesc { get; set; }
        /// <summary>
        /// JOT_Dia and JOT_Size are decimal?, so they can be compared numerically in queries.
        /// </summary>
        [Column] public decimal? JOT_Dia { get; set; }
        /// <summary>
        /// The pipeline's ISO_Sch is a decimal, but this schedule is a string, so comparing the two
        /// needs a conversion.
        /// </summary>
        [Column] public string JOT_Sch { get; set; }
        [Column] public decimal? JOT_Size { get; set; }
        [Column] public string JOT_JointAttribute { get; set; }
        [Column] public string JOT_CellWelder { get; set; }
        [Column] public string JOT_FloorWelder { get; set; }
        /// <summary>
        /// The property name is used as the column name, so the mixed-case Jot_WeldingDate must
        /// stay as written.
        /// </summary>
        [Column] public System.DateTime? Jot_WeldingDate { get; set; }
        [Column] public string JOT_QualifiedLevel { get; set; }
        [Column] public string JOT_WeldSilk { get; set; }
        [Column] public string JOT_WeldMat { get; set; }
        [Column] public string JOT_Location { get; set; }
        /// <summary>
        /// The three temperatures are nullable decimals, and null means no value was stored.
        /// </summary>
        [Column] public decimal? JOT_PrepareTemp { get; set; }
        [Column] public decimal? JOT_CellTemp { get; set; }
        [Column] public decimal? JOT_LastTemp { get; set; }
        [Column] public string JOT_DailyReportNo { get; set; }
        [Column] public decimal? JOT_DoneDin { get; set; }
        [Column] public string JOT_Component1 { get; set; }
        [Column] public string JOT_Component2 { get; set; }
        [Column] public string JOT_Remark { get; set; }
        [Column] public string JOT_Electricity { get; set; }
        [Column] public string JOT_Voltage { get; set; }
        /// <summary>
        /// Status, trust and check flags are strings, so their values are whatever text the writing
        /// code uses.
        /// </summary>
        [Column] public string JOT_JointStatus { get; set; }
        [Column] public string JOT_TrustFlag { get; set; }
        [Column] public string JOT_CheckFlag { get; set; }
        [Column] public string DReportID { get; set; }
        [Column] public string STE_ID { get; set; }
        [Column] public string STE_ID2 { get; set; }
        [Column] public string JOTY_ID { get; set; }
        [Column] public string JST_ID { get; set; }
        [Column] public string WME_ID { get; set; }
        [Column] public string NDTR_ID { get; set; }
        [Column] public string WLO_Code { get; set; }
        [Column] public string IS_Proess { get; set; }
        [Column] public bool? IsSpecial { get; set; }
        [Column] public string ProessTypes { get; set; }
        [Column] public string HotProessRemark { get; set; }
        [Column] public bool? HotProessResultOK { get; set; }
        [Column] public string PressureTestPackageNo { get; set; }
        /// <summary>
        /// WeldL is an int?, so only whole values fit.
        /// </summary>
        [Column] public int? WeldL { get; set; }
        [Column] public string WeldSpecification { get; set; }
        [Column] public string TrustNDT { get; set; }
        [Column] public string TrustCode { get; set; }
        [Column] public System.DateTime? TrustDate { get; set; }
        [Column] public string PointType { get; set; }
        /// <summary>
        /// Each testing method has its own state string, one column per method.
        /// </summary>
        [Column] public string RT_States { get; set; }
        [Column] public string PT_States { get; set; }
        [Column] public string MT_States { get; set; }
        [Column] public string UT_States { get; set; }
        [Column] public string PAUT_States { get; set; }
        /// <summary>
        /// Sort1 to Sort5 alternate between string and int? columns. Ordering on a string column is
        /// textual, so "10" sorts before "9".
        /// </summary>
        [Column] public string Sort1 { get; set; }
        [Column] public int? Sort2 { get; set; }
        [Column] public string Sort3 { get; set; }
        [Column] public int? Sort4 { get; set; }
        [Column] public int? Sort5 { get; set; }
        /// <summary>
        /// RT_FeedbackDate is nullable, so a joint without feedback keeps it null.
        /// </summary>
        [Column] public System.DateTime? RT_FeedbackDate { get; set; }
        [Column] public int? FileNum { get; set; }
        [Column] public int? RMaterialNum { get; set; }
    }
}
