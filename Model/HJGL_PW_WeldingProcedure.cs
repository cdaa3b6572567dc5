/*
 * Maps the welding procedure rows of dbo.HJGL_PW_WeldingProcedure, keyed by WeldingProcedureId and
 * carrying ImageId and STE_ID keys. Apart from the key, only ProcedureDate, IsAdd and
 * SpecimenThickness have typed values. Every other parameter is a string, so ranges and units are
 * kept as typed but cannot be compared numerically in a query.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_PW_WeldingProcedure")]
    public partial class HJGL_PW_WeldingProcedure
    {
        /// <summary>
        /// The key is not database-generated, so it must be set before the insert is submitted.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string WeldingProcedureId { get; set; }
        [Column] public string CardNum { get; set; }
        [Column] public string Description { get; set; }
        [Column] public string Diameter { get; set; }
        [Column] public string ElectricCurrent { get; set; }
        [Column] public string GasComponent { get; set; }
        [Column] public string GasFlow { get; set; }
        [Column] public string GrooveForm { get; set; }
        [Column] public string HeatingMode { get; set; }
        [Column] public string HoldingTime { get; set; }
        [Column] public string HotTemperatures { get; set; }
        /// <summary>
        /// ImageId holds a key of an HJGL_PW_ProcedureImageManage row as a plain string. No
        /// association is declared here, so the image is read through a separate query or join.
        /// </summary>
        [Column] public string ImageId { get; set; }
        /// <summary>
        /// IsAdd is nullable, so null is a third state beside true and false.
        /// </summary>
        [Column] public bool? IsAdd { get; set; }
        [Column] public string JointsForm { get; set; }
        [Column] public string LineCapacity { get; set; }
        [Column] public string MaterialCode { get; set; }
        [Column] public string MaterialGroup { get; set; }
        [Column] public string MaterialModel { get; set; }
        [Column] public string MaterialSpecification { get; set; }
        [Column] public string MaterialStandard { get; set; }
        [Column] public string MaterialType { get; set; }
        [Column] public string NozzleDiameter { get; set; }
        /// <summary>
        /// The property name is used as the column name, so the upper-case PWHT must stay as
        /// written.
        /// </summary>
        [Column] public string PWHT { get; set; }
        [Column] public string PolarDiameter { get; set; }
        [Column] public string Polarity { get; set; }
        [Column] public string PreheatingTemperature { get; set; }
        [Column] public DateTime? ProcedureDate { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string STE_ID { get; set; }
        [Column] public string Specification { get; set; }
        /// <summary>
        /// SpecimenThickness is the one numeric dimension, while ThicknessRange and WRange are
        /// text.
        /// </summary>
        [Column] public decimal? SpecimenThickness { get; set; }
        [Column] public string Speed { get; set; }
        [Column] public string TechnicalMeasures { get; set; }
        /// <summary>
        /// Each testing requirement is its own string column, one per method plus TestingOther.
        /// </summary>
        [Column] public string TestingMT { get; set; }
        [Column] public string TestingOther { get; set; }
        [Column] public string TestingPT { get; set; }
        [Column] public string TestingRT { get; set; }
        [Column] public string TestingUT { get; set; }
        [Column] public string ThicknessRange { get; set; }
        [Column] public string TubeDiameter { get; set; }
        [Column] public string Voltage { get; set; }
        [Column] public string WRange { get; set; }
        [Column] public string WType { get; set; }
        [Column] public string WeldLayer { get; set; }
        [Column] public string WeldMethod { get; set; }
        [Column] public string WeldPositionCode { get; set; }
        [Column] public string WeldPreheating { get; set; }
        [Column] public string WeldedJoints { get; set; }
        [Column] public string Welding { get; set; }
        [Column] public string WeldingPosition { get; set; }
        /// <summary>
        /// WeldingProcedureCode is a separate string from the key, and nothing in this class makes
        /// it unique.
        /// </summary>
        [Column] public string WeldingProcedureCode { get; set; }
    }
}
