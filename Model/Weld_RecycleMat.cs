/*
 * Maps the table dbo.Weld_RecycleMat, keyed by RecycleMatId, with one row per return of welding
 * material. Its UsingMatId and UsingPlanId carry the key names of Weld_UsingMat and
 * Weld_UsingPlan.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding material given back; welder and storeman confirm it (FingerMark, RLSB).
    /// </summary>
    [Table(Name = "dbo.Weld_RecycleMat")]
    public partial class Weld_RecycleMat
    {
        [Column(IsPrimaryKey = true)] public string RecycleMatId { get; set; }
        [Column] public string UsingMatId { get; set; }
        [Column] public string RecycleMan { get; set; }
        [Column] public string StockMan { get; set; }
        [Column] public decimal? RecycleAmount { get; set; }
        [Column] public DateTime? RecycleDate { get; set; }
        /// <summary>
        /// Both confirmation flags are bool?, so an unconfirmed row may hold either null or false;
        /// test with == true rather than != false.
        /// </summary>
        [Column] public bool? IsWelderConfirm { get; set; }
        [Column] public bool? IsStoreManConfirm { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string WeldId { get; set; }
        [Column] public string UsingPlanId { get; set; }
        [Column] public string UsePosition { get; set; }
        [Column] public string Warrantybook { get; set; }
        [Column] public string Number { get; set; }
        /// <summary>
        /// ReturnMatTop is an int? count, unlike the decimal amounts around it, so mixing the two
        /// needs a cast.
        /// </summary>
        [Column] public int? ReturnMatTop { get; set; }
        [Column] public decimal? UsingAmount { get; set; }
    }
}
