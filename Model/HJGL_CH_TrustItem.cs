/*
 * Maps dbo.HJGL_CH_TrustItem rows through LINQ to SQL; each item has its own key, a CH_TrustID
 * matching a trust's key, and a JOT_ID.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_TrustItem")]
    public partial class HJGL_CH_TrustItem
    {
        [Column(IsPrimaryKey = true)] public string CH_TrustItemID { get; set; }
        [Column] public string BatchDetailId { get; set; }
        [Column] public string CH_Remark { get; set; }
        [Column] public string CH_TrustID { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string States { get; set; }
        [Column] public DateTime? FeedbackDate { get; set; }
        [Column] public string EquipmentId { get; set; }
        [Column] public string FeedbackMan { get; set; }
        [Column] public DateTime? ReportNoticeDate { get; set; }
        [Column] public DateTime? ShootDate { get; set; }
        [Column] public string ShootMan { get; set; }
        /// <summary>
        /// UnableCheck is a bool? with UnableCheckReason as free text beside it, each stored on its
        /// own.
        /// </summary>
        [Column] public bool? UnableCheck { get; set; }
        [Column] public string UnableCheckReason { get; set; }
        /// <summary>
        /// Record_Printer and Record_PrintDate form one more print pair, separate from the print
        /// columns of HJGL_CH_Trust.
        /// </summary>
        [Column] public string Record_Printer { get; set; }
        [Column] public DateTime? Record_PrintDate { get; set; }
    }
}
