/*
 * Maps each reading row of dbo.HJGL_EWeldRHRecordItem, which is tied to its record by the
 * EWeldRHRecordId string.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The readings of a temperature and humidity record.
    /// </summary>
    [Table(Name = "dbo.HJGL_EWeldRHRecordItem")]
    public partial class HJGL_EWeldRHRecordItem
    {
        [Column(IsPrimaryKey = true)] public string EWeldRHRecordItemId { get; set; }
        [Column] public string EWeldRHRecordId { get; set; }
        /// <summary>
        /// A reading's time is stored as separate month, day and hour integers. This class has no
        /// year column, and any of the three parts may be null on its own.
        /// </summary>
        [Column] public int? EWeldRHRecordMonth { get; set; }
        [Column] public int? EWeldRHRecordDay { get; set; }
        [Column] public int? EWeldRHRecordHours { get; set; }
        /// <summary>
        /// Decimal keeps readings exact to the column's scale, and null means no reading was
        /// stored.
        /// </summary>
        [Column] public decimal? RoomTemperature { get; set; }
        [Column] public decimal? Humidity { get; set; }
        [Column] public string RecordMan { get; set; }
        [Column] public string Remark { get; set; }
    }
}
