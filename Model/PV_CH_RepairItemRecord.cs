/*
 * Maps dbo.PV_CH_RepairItemRecord rows for LINQ to SQL, linked by string ids to a quality rating,
 * a method, an entrust and a weld. FirstRepairItemRecordId and OldRepairItemRecordId hold keys of
 * this same table, so records can form a chain, though nothing in the mapping enforces it.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_CH_RepairItemRecord")]
    public partial class PV_CH_RepairItemRecord
    {
        [Column(IsPrimaryKey = true)] public string RepairItemRecordId { get; set; }
        [Column] public string BackingWelderId { get; set; }
        /// <summary>
        /// This is a nullable int rather than bool, so it can hold more than two states.
        /// </summary>
        [Column] public int? Confirmation { get; set; }
        [Column] public DateTime? ConfirmDate { get; set; }
        [Column] public string CoverWelderId { get; set; }
        [Column] public string DefectNature { get; set; }
        [Column] public string DefectResult { get; set; }
        [Column] public string EntrustId { get; set; }
        [Column] public string FilmNum { get; set; }
        [Column] public string FirstRepairItemRecordId { get; set; }
        [Column] public bool? IsPrint { get; set; }
        [Column] public string MethodId { get; set; }
        [Column] public string NdtId { get; set; }
        [Column] public string OldRepairItemRecordId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string QualityRatingId { get; set; }
        [Column] public string RepairMark { get; set; }
        [Column] public string SerialNumber { get; set; }
        [Column] public string WeldingId { get; set; }
        [Column] public string WmeId { get; set; }
    }
}
