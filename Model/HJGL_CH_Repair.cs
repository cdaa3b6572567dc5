/*
 * Maps dbo.HJGL_CH_Repair rows through LINQ to SQL, keyed by CH_RepairID, which HJGL_CH_RepairItem
 * carries as a column. Each row holds project, installation, ISO_ID, JOT_ID and NDT_ID references
 * as strings, with CH_ text fields and print details.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_Repair")]
    public partial class HJGL_CH_Repair
    {
        [Column(IsPrimaryKey = true)] public string CH_RepairID { get; set; }
        [Column] public string BatchId { get; set; }
        [Column] public string CH_AcceptGrade { get; set; }
        [Column] public string CH_ItemName { get; set; }
        [Column] public string CH_NDTCriteria { get; set; }
        [Column] public string CH_RepairNo { get; set; }
        /// <summary>
        /// CH_SlopeType and CH_WeldMethod are free strings, not columns named like the JST_ID or
        /// WME_ID keys.
        /// </summary>
        [Column] public string CH_SlopeType { get; set; }
        [Column] public string CH_Tabler { get; set; }
        [Column] public string CH_TrustType { get; set; }
        [Column] public string CH_TrustUnit { get; set; }
        [Column] public string CH_WeldMethod { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string NDT_ID { get; set; }
        [Column] public string ProjectId { get; set; }
        /// <summary>
        /// RepairTrustDate and CH_PrintDate are nullable, so a row can exist before either date is
        /// recorded.
        /// </summary>
        [Column] public DateTime? RepairTrustDate { get; set; }
        [Column] public string TrustItemID { get; set; }
            [Column] public string CH_CheckUnit { get; set; }
        [Column] public DateTime? CH_PrintDate { get; set; }
        [Column] public string CH_Printer { get; set; }
        [Column] public string CH_Remark { get; set; }
}
}
