/*
 * Maps one detail row of dbo.HJGL_BO_BatchDetail. It places a joint (JOT_ID, ISO_ID) in a batch
 * through BatchId and records its point, confirmation and visual check data.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BO_BatchDetail")]
    public partial class HJGL_BO_BatchDetail
    {
        [Column(IsPrimaryKey = true)] public string BatchDetailId { get; set; }
        /// <summary>
        /// BatchId holds the HJGL_BO_Batch key as a plain string column.
        /// </summary>
        [Column] public string BatchId { get; set; }
        [Column] public string CheckAddress { get; set; }
        [Column] public string Checker { get; set; }
        [Column] public DateTime? ConfirmDate { get; set; }
        [Column] public string ISO_ID { get; set; }
        /// <summary>
        /// IsVI is a nullable bool kept beside VICheckDate, and nothing here keeps the two
        /// consistent.
        /// </summary>
        [Column] public bool? IsVI { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string NDT { get; set; }
        [Column] public DateTime? PointDate { get; set; }
        [Column] public string PointType { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public DateTime? ReportFeedback { get; set; }
        [Column] public string ToRepairId { get; set; }
        [Column] public DateTime? VICheckDate { get; set; }
    }
}
