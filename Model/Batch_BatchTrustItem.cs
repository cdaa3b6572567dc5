/*
 * Maps dbo.Batch_BatchTrustItem, a weld joint inside a test commission, for LINQ to SQL;
 * TrustBatchId, PointBatchItemId and WeldJointId link rows only by value.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table Batch_BatchTrustItem.
    /// </summary>
    [Table(Name = "dbo.Batch_BatchTrustItem")]
    public partial class Batch_BatchTrustItem
    {
        [Column(IsPrimaryKey = true)] public string TrustBatchItemId { get; set; }
        [Column] public string CancelReason { get; set; }
        [Column] public DateTime? CreateDate { get; set; }
        /// <summary>
        /// Nullable, so an item never marked cancelled reads null rather than false.
        /// </summary>
        [Column] public bool? IsCancelTrust { get; set; }
        [Column] public string PointBatchItemId { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string TrustBatchId { get; set; }
        [Column] public string WeldJointId { get; set; }
    }
}
