using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding materials: code, name, spec, type, steel type, conversion to weight and the stock warning amount.
    /// </summary>
    [Table(Name = "dbo.Weld_WeldInfo")]
    public partial class Weld_WeldInfo
    {
        [Column(IsPrimaryKey = true)] public string WeldId { get; set; }
        [Column] public string WeldCode { get; set; }
        [Column] public string WeldName { get; set; }
        [Column] public string WeldSpec { get; set; }
        [Column] public string WeldTypeId { get; set; }
        [Column] public string SteelType { get; set; }
        [Column] public decimal? ConvertValue { get; set; }
        [Column] public decimal? WarnAmount { get; set; }
        [Column] public string CreateMan { get; set; }
        [Column] public string ModifyMan { get; set; }
    }
}
