/*
 * Maps a view of NDE records, each tied to a trust batch by TrustBatchId and to its item rows in
 * View_Batch_NDEItem by NDEID. It has no key column, so LINQ to SQL only reads it.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_Batch_NDE.
    /// </summary>
    [Table(Name = "dbo.View_Batch_NDE")]
    public partial class View_Batch_NDE
    {
        [Column] public string NDEID { get; set; }
        [Column] public string NDECode { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public string TrustBatchId { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public DateTime? NDEDate { get; set; }
        [Column] public string NDEUnit { get; set; }
        [Column] public string UnitId { get; set; }
    }
}
