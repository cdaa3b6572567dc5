/*
 * Maps dbo.Weld_RecycleMatTop, keyed by RecycleMatTopId. Its columns repeat those of
 * Weld_RecycleMat from UsingMatId to UsePosition. Instead of Warrantybook, Number, ReturnMatTop
 * and UsingAmount, it has Jot_ID and Moneys.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Material ends (heads) given back; welder and storeman confirm it (FingerMark, RLSB).
    /// </summary>
    [Table(Name = "dbo.Weld_RecycleMatTop")]
    public partial class Weld_RecycleMatTop
    {
        [Column(IsPrimaryKey = true)] public string RecycleMatTopId { get; set; }
        [Column] public string UsingMatId { get; set; }
        [Column] public string RecycleMan { get; set; }
        [Column] public string StockMan { get; set; }
        [Column] public decimal? RecycleAmount { get; set; }
        [Column] public DateTime? RecycleDate { get; set; }
        [Column] public bool? IsWelderConfirm { get; set; }
        [Column] public bool? IsStoreManConfirm { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string WeldId { get; set; }
        [Column] public string UsingPlanId { get; set; }
        [Column] public string UsePosition { get; set; }
        [Column] public string Jot_ID { get; set; }
        /// <summary>
        /// Moneys is decimal?, so it is null when no value is stored and must be defaulted before
        /// it is summed with plain decimals.
        /// </summary>
        [Column] public decimal? Moneys { get; set; }
    }
}
