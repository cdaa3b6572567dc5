/*
 * Maps dbo.Base_DetectionRate, keyed by DetectionRateId.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Detection (NDE) rates: code and percentage.
    /// </summary>
    [Table(Name = "dbo.Base_DetectionRate")]
    public partial class Base_DetectionRate
    {
        [Column(IsPrimaryKey = true)] public string DetectionRateId { get; set; }
        [Column] public string DetectionRateCode { get; set; }
        /// <summary>
        /// The rate is a nullable int, so rows with no value must be handled before any arithmetic
        /// on it.
        /// </summary>
        [Column] public int? DetectionRateValue { get; set; }
        [Column] public string Remark { get; set; }
    }
}
