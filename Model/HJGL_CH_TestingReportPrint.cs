/*
 * Maps dbo.HJGL_CH_TestingReportPrint rows through LINQ to SQL, keyed by TestingReportPrintId.
 * Beside shared ids such as ISO_ID, NDT_ID, BatchId, STE_ID and WME_ID, the columns fall into
 * groups by prefix, MT_, PT_, RT_ and UT_, plus unprefixed ones. Every column except PrintTime is
 * a string, so all parameter values, numeric or not, are stored and compared as text.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_TestingReportPrint")]
    public partial class HJGL_CH_TestingReportPrint
    {
        [Column(IsPrimaryKey = true)] public string TestingReportPrintId { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string Specifications { get; set; }
        [Column] public string NDT_ID { get; set; }
        [Column] public string BatchId { get; set; }
        /// <summary>
        /// STE_ID and STE_ID2 are two separate ids on one row, both of the same type as the
        /// HJGL_BS_Steel key.
        /// </summary>
        [Column] public string STE_ID { get; set; }
        [Column] public string STE_ID2 { get; set; }
        [Column] public string WME_ID { get; set; }
        [Column] public string ContractUnitId { get; set; }
        [Column] public string EffectiveLength { get; set; }
        /// <summary>
        /// EquipmentCode, EquipmentName, FilmModel and IntensifyingWay reuse names of
        /// HJGL_BS_Equipment columns but are separate columns on this row, holding whatever was
        /// written to this row.
        /// </summary>
        [Column] public string EquipmentCode { get; set; }
        [Column] public string EquipmentName { get; set; }
        [Column] public string ExposureTime { get; set; }
        [Column] public string FilmModel { get; set; }
        [Column] public string FocalLength { get; set; }
        [Column] public string HotProessState { get; set; }
        [Column] public string ImageQualityModel { get; set; }
        [Column] public string IntensifyingWay { get; set; }
        [Column] public string JotyName { get; set; }
        /// <summary>
        /// The MT_ columns form one parameter group; this class does not tie which group is filled
        /// to Type or NDT_ID.
        /// </summary>
        [Column] public string MT_Concentration { get; set; }
        [Column] public string MT_CurrentType { get; set; }
        [Column] public string MT_ImposingMethod { get; set; }
        [Column] public string MT_LiftingPower { get; set; }
        [Column] public string MT_MagneticPowderType { get; set; }
        [Column] public string MT_MagnetizationTime { get; set; }
        [Column] public string MT_SensitivityTestBlock { get; set; }
        [Column] public string MT_SurfaceState { get; set; }
        [Column] public string MT_TestMethod { get; set; }
        /// <summary>
        /// The PT_ columns form a second group, each stored as text.
        /// </summary>
        [Column] public string PT_CleaningGrade { get; set; }
        [Column] public string PT_ImagingGrade { get; set; }
        [Column] public string PT_ImagingTime { get; set; }
        [Column] public string PT_ImposingMethod { get; set; }
        [Column] public string PT_ObservationMethod { get; set; }
        [Column] public string PT_OsmoticTemperature { get; set; }
        [Column] public string PT_PenetrantGrade { get; set; }
        [Column] public string PT_PermeationTime { get; set; }
        [Column] public string PT_SensitivityTestBlock { get; set; }
        [Column] public string PT_SurfaceState { get; set; }
        [Column] public string PoleSpacing { get; set; }
        /// <summary>
        /// PrintTime is the only non-string column, a nullable DateTime that stays null until set.
        /// </summary>
        [Column] public DateTime? PrintTime { get; set; }
        [Column] public string Printer { get; set; }
        [Column] public string ProjectId { get; set; }
        /// <summary>
        /// The RT_ columns form a third group; other unprefixed columns such as TubeVoltage and
        /// SourceActivity sit among the groups alphabetically rather than by prefix.
        /// </summary>
        [Column] public string RT_DeveloperTemperature { get; set; }
        [Column] public string RT_DeveloperTime { get; set; }
        [Column] public string RT_FilmDensity { get; set; }
        [Column] public string RT_FocalSize { get; set; }
        [Column] public string RT_SourceType { get; set; }
        [Column] public string RT_TechnicalGrade { get; set; }
        [Column] public string RT_TubeCurrent { get; set; }
        [Column] public string ReportCode { get; set; }
        [Column] public string SourceActivity { get; set; }
        [Column] public string TestBlock { get; set; }
        [Column] public string TestingTime { get; set; }
        [Column] public string TransilluminationMode { get; set; }
        [Column] public string TubeVoltage { get; set; }
        /// <summary>
        /// Type is an ordinary string column named Type; C# allows it as a property name without
        /// escaping.
        /// </summary>
        [Column] public string Type { get; set; }
        /// <summary>
        /// The UT_ columns form the fourth group.
        /// </summary>
        [Column] public string UT_CouplingAgent { get; set; }
        [Column] public string UT_DetectionSensitivity { get; set; }
        [Column] public string UT_DetectionSurface { get; set; }
        [Column] public string UT_ProbeType { get; set; }
        [Column] public string UT_ScanningRate { get; set; }
        [Column] public string UT_StandardTestBlock { get; set; }
        /// <summary>
        /// UT_StandardTestBlock2 is a second column beside UT_StandardTestBlock, so two block
        /// values can be kept on one row.
        /// </summary>
        [Column] public string UT_StandardTestBlock2 { get; set; }
        [Column] public string UT_SurfaceCompensation { get; set; }
        [Column] public string UT_SurfaceState { get; set; }
        [Column] public string UT_TechnicalGrade { get; set; }
        [Column] public string WireDiameterCode { get; set; }
    }
}
