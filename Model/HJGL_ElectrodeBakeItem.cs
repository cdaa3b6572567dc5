/*
 * Maps each baking row of dbo.HJGL_ElectrodeBakeItem, which is linked to its header by
 * ElectrodeID. The time of each stage is split into separate hour and minute integers, and every
 * count and temperature is a nullable int.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Rows of an electrode baking record.
    /// </summary>
    [Table(Name = "dbo.HJGL_ElectrodeBakeItem")]
    public partial class HJGL_ElectrodeBakeItem
    {
        [Column(IsPrimaryKey = true)] public string ElectrodeItemID { get; set; }
        [Column] public string ElectrodeID { get; set; }
        [Column] public string ElectrodeModel { get; set; }
        [Column] public string CardCode { get; set; }
        [Column] public string BatchCode { get; set; }
        [Column] public string InLibCode { get; set; }
        [Column] public string Specifications { get; set; }
        [Column] public int? ElectrodeCount { get; set; }
        /// <summary>
        /// Each stage time is an hour and minute pair, for example 13 and 5 for 13:05. The two are
        /// independent nullable columns, so one can be set without the other.
        /// </summary>
        [Column] public int? OvenElectricHours { get; set; }
        [Column] public int? OvenElectricMinute { get; set; }
        /// <summary>
        /// Temperatures are whole numbers, so fractional readings cannot be stored.
        /// </summary>
        [Column] public int? OvenElectricTemperature { get; set; }
        [Column] public int? ConstantTemperature { get; set; }
        [Column] public int? ConstantStartHours { get; set; }
        [Column] public int? ConstantStartMinute { get; set; }
        [Column] public int? ConstantEndHours { get; set; }
        [Column] public int? ConstantEndMinute { get; set; }
        [Column] public int? MoveInBoxHours { get; set; }
        [Column] public int? MoveInBoxMinute { get; set; }
        [Column] public int? MoveInTemperature { get; set; }
        /// <summary>
        /// BakeNumber is an int?, so null stands for a number that was not entered, not zero.
        /// </summary>
        [Column] public int? BakeNumber { get; set; }
        [Column] public string BakeHead { get; set; }
    }
}
