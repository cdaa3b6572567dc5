/*
 * Maps the table dbo.HJGL_WeldingManage_TestingParameters for LINQ to SQL, with one row of testing
 * settings per TestingParametersId.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_WeldingManage_TestingParameters")]
    public partial class HJGL_WeldingManage_TestingParameters
    {
        [Column(IsPrimaryKey = true)] public string TestingParametersId { get; set; }
        [Column] public string WeldSpecification { get; set; }
        [Column] public string STE_ID { get; set; }
        /// <summary>
        /// Most settings are strings, so values such as voltage or time are stored as written text
        /// and must be parsed before any arithmetic.
        /// </summary>
        [Column] public string TestingTime { get; set; }
        [Column] public bool? IsHot { get; set; }
        [Column] public string ImageQualityModel { get; set; }
        [Column] public string WireDiameterCode { get; set; }
        [Column] public string TestingEquipment { get; set; }
        [Column] public string FilmModel { get; set; }
        [Column] public string IntensifyingWay { get; set; }
        [Column] public string TubeVoltage { get; set; }
        [Column] public string SourceActivity { get; set; }
        [Column] public string ExposureTime { get; set; }
        [Column] public string TransilluminationMode { get; set; }
        [Column] public string FocalLength { get; set; }
        /// <summary>
        /// TransilluminationNum and EffectiveLength are the only numeric columns, and both are
        /// nullable.
        /// </summary>
        [Column] public int? TransilluminationNum { get; set; }
        [Column] public decimal? EffectiveLength { get; set; }
    }
}
