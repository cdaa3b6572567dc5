/*
 * Maps each row of dbo.HJGL_ElectrodeRecoveryItem. Besides its header key the row repeats
 * ProjectId, so rows can be filtered by project without joining the header.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The rows of an electrode recovery record.
    /// </summary>
    [Table(Name = "dbo.HJGL_ElectrodeRecoveryItem")]
    public partial class HJGL_ElectrodeRecoveryItem
    {
        [Column(IsPrimaryKey = true)] public string ElectrodeRecoveryItemID { get; set; }
        [Column] public string ElectrodeRecoveryId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string WMT_ID { get; set; }
        [Column] public string ElectrodeRecoveryModel { get; set; }
        [Column] public string ElectrodeGrade { get; set; }
        [Column] public string BatchNumber { get; set; }
        [Column] public string InLibCode { get; set; }
        [Column] public string Specifications { get; set; }
        [Column] public string WelderCode { get; set; }
        [Column] public string UseSite { get; set; }
        [Column] public string WeldingMaterial { get; set; }
        /// <summary>
        /// Both amounts are decimals, so part quantities are kept. Their difference in C# uses
        /// lifted operators: 5 minus 1.5 gives 3.5, and if either side is null the result is null.
        /// </summary>
        [Column] public decimal? RecipientsCount { get; set; }
        [Column] public decimal? RecoveryCount { get; set; }
        [Column] public string GrantMan { get; set; }
    }
}
