/*
 * Maps a view of NDE item results that has no key column. Each row links to its NDE record by
 * NDEID and to the trusted joint by TrustBatchItemId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_Batch_NDEItem.
    /// </summary>
    [Table(Name = "dbo.View_Batch_NDEItem")]
    public partial class View_Batch_NDEItem
    {
        [Column] public string NDEItemID { get; set; }
        [Column] public string CheckDefects { get; set; }
        [Column] public string CheckResult { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public DateTime? FilmDate { get; set; }
        [Column] public string JudgeGrade { get; set; }
        [Column] public string NDEReportNo { get; set; }
        /// <summary>
        /// PassFilm and TotalFilm are nullable ints. A ratio computed from them needs both values
        /// set and TotalFilm above zero, or the division either yields null or fails.
        /// </summary>
        [Column] public int? PassFilm { get; set; }
        [Column] public string PipelineCode { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string RepairLocation { get; set; }
        [Column] public DateTime? ReportDate { get; set; }
        [Column] public DateTime? RequestDate { get; set; }
        [Column] public DateTime? SubmitDate { get; set; }
        [Column] public int? TotalFilm { get; set; }
        [Column] public string TrustBatchItemId { get; set; }
        [Column] public string WeldJointCode { get; set; }
        [Column] public string WelderCode { get; set; }
        [Column] public string WorkAreaCode { get; set; }
        [Column] public string NDEID { get; set; }
        /// <summary>
        /// IsCancelTrust is nullable, so a query has to state how rows with no value are treated.
        /// </summary>
        [Column] public bool? IsCancelTrust { get; set; }
        [Column] public string CheckResultStr { get; set; }
    }
}
