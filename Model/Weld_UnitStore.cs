using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Stores of a unit that hold welding material.
    /// </summary>
    [Table(Name = "dbo.Weld_UnitStore")]
    public partial class Weld_UnitStore
    {
        [Column(IsPrimaryKey = true)] public string UnitStoreId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string UnitStoreCode { get; set; }
        [Column] public string UnitStoreName { get; set; }
        [Column] public bool? IsUse { get; set; }
    }
}
