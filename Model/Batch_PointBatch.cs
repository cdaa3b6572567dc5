/*
 * Maps dbo.Batch_PointBatch for LINQ to SQL: one sampling batch keyed by PointBatchId, with its
 * welder, detection type and rate held as string ids and a start, end and clear date.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table Batch_PointBatch.
    /// </summary>
    [Table(Name = "dbo.Batch_PointBatch")]
    public partial class Batch_PointBatch
    {
        [Column(IsPrimaryKey = true)] public string PointBatchId { get; set; }
        [Column] public DateTime? ClearDate { get; set; }
        [Column] public string DetectionRateId { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public DateTime? EndDate { get; set; }
        [Column] public string InstallationId { get; set; }
        /// <summary>
        /// IsCheck and IsTrust are nullable flags; comparisons with true treat null as not set.
        /// </summary>
        [Column] public bool? IsCheck { get; set; }
        [Column] public string PointBatchCode { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public DateTime? StartDate { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string WelderId { get; set; }
        [Column] public bool? IsTrust { get; set; }
    }
}
