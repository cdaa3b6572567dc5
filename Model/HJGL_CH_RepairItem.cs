/*
 * Maps dbo.HJGL_CH_RepairItem rows through LINQ to SQL; each item has its own key and a
 * CH_RepairID matching a HJGL_CH_Repair key.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_RepairItem")]
    public partial class HJGL_CH_RepairItem
    {
        [Column(IsPrimaryKey = true)] public string CH_RepairItemId { get; set; }
        [Column] public string CH_RepairID { get; set; }
        [Column] public string CheckPerson { get; set; }
        [Column] public string CheckPlace { get; set; }
        [Column] public string DefectNature { get; set; }
        [Column] public string ExtendedNum { get; set; }
        [Column] public string FilmNum { get; set; }
        [Column] public string JOT_ID { get; set; }
        /// <summary>
        /// RepairItemRecordId shares name and type with the HJGL_CH_RepairItemRecord key.
        /// </summary>
        [Column] public string RepairItemRecordId { get; set; }
        /// <summary>
        /// States is a string, so any state value is stored as text.
        /// </summary>
        [Column] public string States { get; set; }
        [Column] public string Remark { get; set; }
            [Column] public string EquipmentId { get; set; }
        /// <summary>
        /// FeedbackDate, ReportNoticeDate and ShootDate are nullable and set independently of each
        /// other.
        /// </summary>
        [Column] public DateTime? FeedbackDate { get; set; }
        [Column] public string FeedbackMan { get; set; }
        [Column] public DateTime? ReportNoticeDate { get; set; }
        [Column] public DateTime? ShootDate { get; set; }
        [Column] public string ShootMan { get; set; }
}
}
