/*
 * Maps a view of the joints in a trust batch, with pipeline, welder, material and inspection codes
 * already resolved to text. It has no key column, so LINQ to SQL only reads it.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_Batch_BatchTrustItem.
    /// </summary>
    [Table(Name = "dbo.View_Batch_BatchTrustItem")]
    public partial class View_Batch_BatchTrustItem
    {
        [Column] public string TrustBatchItemId { get; set; }
        [Column] public string PipelineCode { get; set; }
        [Column] public string ProjectId { get; set; }
        /// <summary>
        /// TrustBatchId links each item to its View_Batch_BatchTrust row, and View_Batch_NDEItem
        /// rows refer to TrustBatchItemId. Both joins are written explicitly.
        /// </summary>
        [Column] public string TrustBatchId { get; set; }
        [Column] public string WeldJointCode { get; set; }
        [Column] public string TrustBatchCode { get; set; }
        [Column] public string TrustType { get; set; }
        [Column] public string WelderCode { get; set; }
        [Column] public string WorkAreaCode { get; set; }
        [Column] public string InstallationCode { get; set; }
        [Column] public string JointArea { get; set; }
        [Column] public string MaterialCode { get; set; }
        [Column] public string WeldTypeCode { get; set; }
        [Column] public string WeldingMethodCode { get; set; }
        [Column] public string DetectionRateCode { get; set; }
        [Column] public string AcceptLevel { get; set; }
        [Column] public string Sheet { get; set; }
        /// <summary>
        /// Size and Thickness are nullable decimals. Comparing them against the nullable bounds in
        /// View_Base_PipingClassDetail gives no match when either side is null.
        /// </summary>
        [Column] public decimal? Size { get; set; }
        [Column] public decimal? Thickness { get; set; }
    }
}
