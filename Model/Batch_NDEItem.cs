/*
 * Maps dbo.Batch_NDEItem for LINQ to SQL: each row is one result within an inspection record, tied
 * to it by NDEID and to the commissioned joint by TrustBatchItemId, both matched by value.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Inspection (NDE) report items (the columns read so far).
    /// </summary>
    [Table(Name = "dbo.Batch_NDEItem")]
    public partial class Batch_NDEItem
    {
        [Column(IsPrimaryKey = true)] public string NDEItemID { get; set; }
        [Column] public string NDEID { get; set; }
        [Column] public string TrustBatchItemId { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public string NDEReportNo { get; set; }
        [Column] public DateTime? SubmitDate { get; set; }
        /// <summary>
        /// CheckDefects, CheckResult and JudgeGrade are kept as text; the mapping applies no code
        /// list.
        /// </summary>
        [Column] public string CheckDefects { get; set; }
        [Column] public string CheckResult { get; set; }
        [Column] public DateTime? FilmDate { get; set; }
        [Column] public string JudgeGrade { get; set; }
        /// <summary>
        /// Film counts are int?, so lifted arithmetic such as TotalFilm - PassFilm gives null when
        /// either is null.
        /// </summary>
        [Column] public int? PassFilm { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string RepairLocation { get; set; }
        [Column] public DateTime? ReportDate { get; set; }
        [Column] public DateTime? RequestDate { get; set; }
        [Column] public int? TotalFilm { get; set; }
    }
}
