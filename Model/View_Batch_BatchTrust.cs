/*
 * Maps a view of trust batches that has no key column, so LINQ to SQL can query it but cannot
 * write through it. Rows in View_Batch_BatchTrustItem and View_Batch_NDE carry its TrustBatchId,
 * and since no associations are declared, those joins are written explicitly.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_Batch_BatchTrust.
    /// </summary>
    [Table(Name = "dbo.View_Batch_BatchTrust")]
    public partial class View_Batch_BatchTrust
    {
        [Column] public string TrustBatchId { get; set; }
        [Column] public string NDEUuit { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string DetectionTypeCode { get; set; }
        [Column] public string TestStandard { get; set; }
        [Column] public string TrustBatchCode { get; set; }
        [Column] public DateTime? TrustDate { get; set; }
    }
}
