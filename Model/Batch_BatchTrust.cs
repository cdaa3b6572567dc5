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
    }
}
