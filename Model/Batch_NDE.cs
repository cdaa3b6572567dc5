/*
 * Maps dbo.Batch_NDE for LINQ to SQL: one inspection record whose TrustBatchId names the
 * commission it answers, matched by value only.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table Batch_NDE.
    /// </summary>
    [Table(Name = "dbo.Batch_NDE")]
    public partial class Batch_NDE
    {
        [Column(IsPrimaryKey = true)] public string NDEID { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string NDECode { get; set; }
        [Column] public DateTime? NDEDate { get; set; }
        /// <summary>
        /// NDEMan and NDEUnit are free strings; the mapping does not tie them to user or unit
        /// tables.
        /// </summary>
        [Column] public string NDEMan { get; set; }
        [Column] public string NDEUnit { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string TrustBatchId { get; set; }
        [Column] public string UnitId { get; set; }
    }
}
