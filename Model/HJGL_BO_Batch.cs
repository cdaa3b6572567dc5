/*
 * Maps a batch row of dbo.HJGL_BO_Batch to a LINQ to SQL entity: its code, start and close dates,
 * closed flag, grouping ids and request dates. HJGL_BO_BatchDetail rows point back to it through
 * BatchId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BO_Batch")]
    public partial class HJGL_BO_Batch
    {
        /// <summary>
        /// BatchId is a string key that the caller assigns before insert.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string BatchId { get; set; }
        [Column] public DateTime? BatchCloseDate { get; set; }
        [Column] public string BatchCode { get; set; }
        [Column] public string BatchCondition { get; set; }
        /// <summary>
        /// BatchIsClosed is a nullable bool, so null, false and true are three separate values. A
        /// filter on false does not match null rows, and nothing here ties the flag to
        /// BatchCloseDate.
        /// </summary>
        [Column] public bool? BatchIsClosed { get; set; }
        [Column] public DateTime? BatchStartDate { get; set; }
        [Column] public string ExecStandardId { get; set; }
        [Column] public string ISC_ID { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string InstallationId { get; set; }
        /// <summary>
        /// A null IsSpecial is likewise distinct from false.
        /// </summary>
        [Column] public bool? IsSpecial { get; set; }
        [Column] public string JOTY_ID { get; set; }
        [Column] public string NDTR_ID { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public DateTime? ReportFeedback { get; set; }
        [Column] public string SER_ID { get; set; }
        [Column] public string STE_ID { get; set; }
        [Column] public string TestPackage { get; set; }
        [Column] public string WED_ID { get; set; }
        [Column] public DateTime? SubmitAskDate { get; set; }
        [Column] public DateTime? AskCompleteDate { get; set; }
    }
}
