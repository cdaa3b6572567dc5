/*
 * Maps a view of the weld joints in a point batch, giving each joint's dates, pipeline, work area,
 * material and piping class as text or nullable values. It has no key column.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_Batch_PointBatchItem.
    /// </summary>
    [Table(Name = "dbo.View_Batch_PointBatchItem")]
    public partial class View_Batch_PointBatchItem
    {
        [Column] public string PointBatchItemId { get; set; }
        [Column] public DateTime? CutDate { get; set; }
        [Column] public string PipelineCode { get; set; }
        [Column] public string PointBatchId { get; set; }
        [Column] public string PointState { get; set; }
        [Column] public DateTime? RepairDate { get; set; }
        [Column] public string WeldJointCode { get; set; }
        [Column] public string WeldJointId { get; set; }
        /// <summary>
        /// All the dates here are nullable. Sorting by PointDate or WeldingDate puts joints with no
        /// date first on SQL Server, and range filters leave those joints out.
        /// </summary>
        [Column] public DateTime? PointDate { get; set; }
        [Column] public string WorkAreaCode { get; set; }
        [Column] public string MaterialCode { get; set; }
        [Column] public string JointArea { get; set; }
        [Column] public decimal? Size { get; set; }
        [Column] public DateTime? WeldingDate { get; set; }
        [Column] public string PipingClassName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
