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
        [Column] public decimal? UsingAmount { get; set; }
    }
}
