/*
 * Maps dbo.Batch_BatchTrust, one test commission row, for LINQ to SQL; project, unit, work area,
 * installation and detection type are held as plain string ids with no mapped associations.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Test commissions; TestStandard holds the project test standard ids used.
    /// </summary>
    [Table(Name = "dbo.Batch_BatchTrust")]
    public partial class Batch_BatchTrust
    {
        [Column(IsPrimaryKey = true)] public string TrustBatchId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string TestStandard { get; set; }
        [Column] public string NDEUuit { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string TopointBatch { get; set; }
        [Column] public string TrustBatchCode { get; set; }
        /// <summary>
        /// Nullable: a commission row can exist without a date.
        /// </summary>
        [Column] public DateTime? TrustDate { get; set; }
        [Column] public string TrustType { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string WorkAreaId { get; set; }
        /// <summary>
        /// Three states, null, false and true; a test written as == true treats null like false.
        /// </summary>
        [Column] public bool? IsCheck { get; set; }
    }
}
