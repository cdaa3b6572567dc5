/*
 * Maps each pipeline row of dbo.HJGL_PW_IsoInfo for LINQ to SQL, keyed by the string ISO_ID, which
 * joint, pipe material and batch tree rows also carry. Numeric design data are nullable decimals.
 * Operating values, test data and the B, C and D level and rate fields are strings, so they keep
 * whatever text was entered.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Pipelines (iso drawings) of the welding module; BAW_ID is the work area.
    /// </summary>
    [Table(Name = "dbo.HJGL_PW_IsoInfo")]
    public partial class HJGL_PW_IsoInfo
    {
        /// <summary>
        /// No IsDbGenerated is set on the key, so it must be assigned before the insert is
        /// submitted.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string ISO_ID { get; set; }
        [Column] public string ISO_IsoNo { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string BAW_ID { get; set; }
        [Column] public string BSU_ID { get; set; }
        [Column] public string STE_ID { get; set; }
        [Column] public string ISC_ID { get; set; }
        /// <summary>
        /// Design pressure, design temperature, diameter, schedule and test pressure are decimal?,
        /// so they stay exact and may each be null.
        /// </summary>
        [Column] public decimal? ISO_DesignPress { get; set; }
        [Column] public decimal? ISO_DesignTemperature { get; set; }
        [Column] public decimal? ISO_Dia { get; set; }
        [Column] public string ISO_Executive { get; set; }
        [Column] public string ISO_Insulator { get; set; }
        [Column] public string ISO_Paint { get; set; }
        [Column] public string ISO_Remark { get; set; }
        [Column] public decimal? ISO_Sch { get; set; }
        [Column] public decimal? ISO_TestPress { get; set; }
        /// <summary>
        /// IsHot and IsHotType are strings, not bool, so any check on them must compare text
        /// values.
        /// </summary>
        [Column] public string IsHot { get; set; }
        [Column] public string IsHotType { get; set; }
        /// <summary>
        /// Level and rate are kept as one pair of strings for each of the letters B, C and D. A
        /// rate is text and must be parsed before it is used in a calculation.
        /// </summary>
        [Column] public string Joty_B_Level { get; set; }
        [Column] public string Joty_B_Rate { get; set; }
        [Column] public string Joty_C_Level { get; set; }
        [Column] public string Joty_C_Rate { get; set; }
        [Column] public string Joty_D_Level { get; set; }
        [Column] public string Joty_D_Rate { get; set; }
        [Column] public string LeakageTest { get; set; }
        [Column] public string MaterialStandardId { get; set; }
        /// <summary>
        /// Unlike ISO_DesignPress, these are strings, so they cannot be compared as numbers in a
        /// query.
        /// </summary>
        [Column] public string OperatingPressure { get; set; }
        [Column] public string OperatingTemperature { get; set; }
        [Column] public string PipeLineClass { get; set; }
        /// <summary>
        /// PipeLineLength is the only length held as a number, and it may be null.
        /// </summary>
        [Column] public decimal? PipeLineLength { get; set; }
        [Column] public string PressureTestPackageNo { get; set; }
        [Column] public string SER_ID { get; set; }
        [Column] public string TestCategoryNum { get; set; }
        [Column] public string ISO_Specification { get; set; }
        [Column] public string ISO_TestTemperature { get; set; }
    }
}
