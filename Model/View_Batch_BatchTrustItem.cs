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
        [Column] public string TrustBatchId { get; set; }
        [Column] public string WeldJointCode { get; set; }
        [Column] public string TrustBatchCode { get; set; }
        [Column] public string TrustType { get; set; }
        [Column] public string WelderCode { get; set; }
        [Column] public string WorkAreaCode { get; set; }
    }
}
