/*
 * Maps dbo.HJGL_CH_RepairItemRecord rows through LINQ to SQL, keyed by RepairItemRecordId, which
 * HJGL_CH_RepairItem and HJGL_CH_Trust also carry as a column.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_RepairItemRecord")]
    public partial class HJGL_CH_RepairItemRecord
    {
        [Column(IsPrimaryKey = true)] public string RepairItemRecordId { get; set; }
        /// <summary>
        /// IsPrint and IsWeld are bool?, so null must be handled apart from false.
        /// </summary>
        [Column] public bool? IsPrint { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public DateTime? PrintDate { get; set; }
        [Column] public string PrintMan { get; set; }
        [Column] public string BatchId { get; set; }
        /// <summary>
        /// Each dated step keeps its own nullable date, and several pair with a person string:
        /// PrintDate with PrintMan, ReceiveDate with ReceiveMan, SignDate with SignMan.
        /// </summary>
        [Column] public DateTime? ConfirmDate { get; set; }
        [Column] public string FilmNum { get; set; }
        [Column] public bool? IsWeld { get; set; }
        /// <summary>
        /// JOT_CellWelder and JOT_FloorWelder are two separate string columns on the same record.
        /// </summary>
        [Column] public string JOT_CellWelder { get; set; }
        [Column] public string JOT_FloorWelder { get; set; }
        [Column] public string NDT_ID { get; set; }
        [Column] public string RepairMark { get; set; }
        [Column] public string TrustItemID { get; set; }
        [Column] public string TrustRemark { get; set; }
        [Column] public DateTime? WeldDate { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string DefectNature { get; set; }
        [Column] public string ConstructionPerson { get; set; }
        [Column] public DateTime? FeedbackDate { get; set; }
        [Column] public DateTime? ReceiveDate { get; set; }
        [Column] public string ReceiveMan { get; set; }
        [Column] public DateTime? SignDate { get; set; }
        [Column] public string SignMan { get; set; }
    }
}
