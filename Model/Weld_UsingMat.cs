/*
 * Maps dbo.Weld_UsingMat, keyed by UsingMatId, with one row per issue of welding material. The
 * same id is carried by Weld_RecycleMat, Weld_RecycleMatTop and Weld_View_ReleaseRecovery. Its
 * StockInId and UsingPlanId carry the key names of Weld_StockIn and Weld_UsingPlan.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding material handed out to a welder; welder and storeman confirm it (FingerMark, RLSB).
    /// </summary>
    [Table(Name = "dbo.Weld_UsingMat")]
    public partial class Weld_UsingMat
    {
        [Column(IsPrimaryKey = true)] public string UsingMatId { get; set; }
        [Column] public string UsingPlanId { get; set; }
        [Column] public string StockInId { get; set; }
        [Column] public string UsingMan { get; set; }
        [Column] public string StoreMan { get; set; }
        [Column] public decimal? Amount { get; set; }
        [Column] public DateTime? UsingDate { get; set; }
        [Column] public bool? IsWelderConfirm { get; set; }
        [Column] public bool? IsStoreManConfirm { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string WeldId { get; set; }
        [Column] public string UsePosition { get; set; }
        /// <summary>
        /// TwoAmount is a second nullable decimal beside Amount; neither is derived from the other
        /// here.
        /// </summary>
        [Column] public decimal? TwoAmount { get; set; }
        [Column] public string Warrantybook { get; set; }
        [Column] public string Number { get; set; }
        [Column] public bool? IsClose { get; set; }
        [Column] public bool? IsOnTime { get; set; }
        [Column] public string Jot_ID { get; set; }
    }
}
