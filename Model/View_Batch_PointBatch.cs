/*
 * Maps a view of point batches, with the detection, project, unit and installation codes and names
 * resolved next to their ids. It has no key column, so LINQ to SQL only queries it.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_Batch_PointBatch.
    /// </summary>
    [Table(Name = "dbo.View_Batch_PointBatch")]
    public partial class View_Batch_PointBatch
    {
        /// <summary>
        /// View_Batch_PointBatchItem rows carry PointBatchId, so a batch's items come from an
        /// explicit join or filter on it.
        /// </summary>
        [Column] public string PointBatchId { get; set; }
        [Column] public string DetectionRateCode { get; set; }
        [Column] public string DetectionRateId { get; set; }
        [Column] public string DetectionTypeCode { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string PointBatchCode { get; set; }
        [Column] public string ProjectCode { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UnitCode { get; set; }
        [Column] public string DetectionTypeName { get; set; }
        /// <summary>
        /// StartDate, EndDate and IsTrust are nullable, and a date-range filter skips rows where
        /// the date is null.
        /// </summary>
        [Column] public DateTime? EndDate { get; set; }
        [Column] public string InstallationCode { get; set; }
        [Column] public bool? IsTrust { get; set; }
        [Column] public DateTime? StartDate { get; set; }
        [Column] public string InstallationName { get; set; }
    }
}
