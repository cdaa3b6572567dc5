/*
 * Maps dbo.Weld_StockIn, keyed by StockInId, with one row per receipt of welding material. Amount,
 * UsingAmount and RecycleAmount are separate nullable decimals, as are Weight and RecycleWeight,
 * so each quantity is stored and none is computed here.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding material in stock; given-back material goes back into it (FingerMark, RLSB).
    /// </summary>
    [Table(Name = "dbo.Weld_StockIn")]
    public partial class Weld_StockIn
    {
        [Column(IsPrimaryKey = true)] public string StockInId { get; set; }
        [Column] public string WeldId { get; set; }
        [Column] public decimal? Amount { get; set; }
        /// <summary>
        /// Because these are decimal?, Amount - UsingAmount yields null if either side is null;
        /// with GetValueOrDefault(), 10 and null give 10.
        /// </summary>
        [Column] public decimal? UsingAmount { get; set; }
        [Column] public decimal? Weight { get; set; }
        [Column] public string Materialman { get; set; }
        [Column] public DateTime? InStockDate { get; set; }
        [Column] public DateTime? ReviewDate { get; set; }
        [Column] public string Warrantybook { get; set; }
        [Column] public string HeartNo { get; set; }
        [Column] public string UnitStoreId { get; set; }
        [Column] public string Flag { get; set; }
        [Column] public string AttachUrl { get; set; }
        /// <summary>
        /// IsSure and IsReview are bool?, so null and false both count as not done when tested with
        /// == true.
        /// </summary>
        [Column] public bool? IsSure { get; set; }
        [Column] public string SureMan { get; set; }
        [Column] public bool? IsReview { get; set; }
        [Column] public string ReviewMan { get; set; }
        [Column] public string ReviewResult { get; set; }
        [Column] public string Number { get; set; }
        [Column] public decimal? RecycleAmount { get; set; }
        [Column] public decimal? RecycleWeight { get; set; }
        [Column] public string SupplierId { get; set; }
        [Column] public string MoveInStoreId { get; set; }
        [Column] public string MoveInManId { get; set; }
        [Column] public DateTime? MoveInDate { get; set; }
    }
}
