/*
 * Maps dbo.Batch_PointBatchItem for LINQ to SQL: one weld joint inside a sampling batch, tied to
 * it by PointBatchId and to the joint by WeldJointId, with its point state and a series of dates.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table Batch_PointBatchItem.
    /// </summary>
    [Table(Name = "dbo.Batch_PointBatchItem")]
    public partial class Batch_PointBatchItem
    {
        [Column(IsPrimaryKey = true)] public string PointBatchItemId { get; set; }
        [Column] public bool? IsBuildTrust { get; set; }
        [Column] public bool? IsCheckRepair { get; set; }
        [Column] public string JointMark { get; set; }
        [Column] public string PointBatchId { get; set; }
        [Column] public DateTime? PointDate { get; set; }
        [Column] public string PointState { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string ToPointBatchItemId { get; set; }
        [Column] public string TrustBatchCode { get; set; }
        [Column] public string WeldJointId { get; set; }
        [Column] public DateTime? WeldingDate { get; set; }
        [Column] public DateTime? CreatDate { get; set; }
        [Column] public DateTime? RepairDate { get; set; }
        [Column] public DateTime? CutDate { get; set; }
        /// <summary>
        /// OldPointDate and OldPointState sit beside PointDate and PointState as a second pair;
        /// nothing in the mapping copies one into the other.
        /// </summary>
        [Column] public DateTime? OldPointDate { get; set; }
        [Column] public string OldPointState { get; set; }
    }
}
