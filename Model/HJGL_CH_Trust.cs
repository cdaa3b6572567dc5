/*
 * Maps dbo.HJGL_CH_Trust rows through LINQ to SQL, keyed by CH_TrustID, which HJGL_CH_TrustItem
 * carries as a column; each row holds CH_ text fields, project and installation ids and print
 * details.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_Trust")]
    public partial class HJGL_CH_Trust
    {
        [Column(IsPrimaryKey = true)] public string CH_TrustID { get; set; }
        [Column] public string BatchId { get; set; }
        [Column] public string CH_AcceptGrade { get; set; }
        [Column] public string CH_NDTCriteria { get; set; }
        [Column] public string CH_NDTMethod { get; set; }
        /// <summary>
        /// CH_NDTRate is a string, unlike the int? NDTR_Rate of HJGL_BS_NDTRate.
        /// </summary>
        [Column] public string CH_NDTRate { get; set; }
        [Column] public string CH_Remark { get; set; }
        [Column] public string CH_SlopeType { get; set; }
        [Column] public string CH_TrustCode { get; set; }
        [Column] public DateTime? CH_TrustDate { get; set; }
        [Column] public string CH_TrustMan { get; set; }
        [Column] public string CH_TrustType { get; set; }
        [Column] public string CH_TrustUnit { get; set; }
        [Column] public string CH_WeldMethod { get; set; }
        /// <summary>
        /// Flag is an int?, so a NULL reads back as null rather than 0.
        /// </summary>
        [Column] public int? Flag { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string ProjectId { get; set; }
        /// <summary>
        /// RepairItemRecordId shares name and type with the HJGL_CH_RepairItemRecord key.
        /// </summary>
        [Column] public string RepairItemRecordId { get; set; }
        [Column] public DateTime? CH_AuditDate { get; set; }
        [Column] public string CH_CheckUnit { get; set; }
        /// <summary>
        /// Two print trails are kept: CH_PrintDate with CH_Printer, and ReRecord_PrintDate with
        /// ReRecord_Printer, each pair nullable on its own.
        /// </summary>
        [Column] public DateTime? CH_PrintDate { get; set; }
        [Column] public string CH_Printer { get; set; }
        [Column] public DateTime? ReRecord_PrintDate { get; set; }
        [Column] public string ReRecord_Printer { get; set; }
    }
}
