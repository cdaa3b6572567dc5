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
        [Column(IsPrimaryKey = true)] public string RecycleMatId { get; set; }
        [Column] public string UsingMatId { get; set; }
        [Column] public string RecycleMan { get; set; }
        [Column] public string StockMan { get; set; }
        [Column] public decimal? RecycleAmount { get; set; }
        [Column] public DateTime? RecycleDate { get; set; }
        [Column] public bool? IsWelderConfirm { get; set; }
        [Column] public bool? IsStoreManConfirm { get; set; }
    }
}
