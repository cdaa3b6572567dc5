using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Inspection (NDE) report items (the columns read so far).
    /// </summary>
    [Table(Name = "dbo.Batch_NDEItem")]
    public partial class Batch_NDEItem
    {
        [Column(IsPrimaryKey = true)] public string NDEItemID { get; set; }
        [Column] public string NDEID { get; set; }
        [Column] public string TrustBatchItemId { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public string NDEReportNo { get; set; }
        [Column] public DateTime? SubmitDate { get; set; }
    }
}
