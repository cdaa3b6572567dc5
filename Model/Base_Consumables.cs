/*
 * Maps dbo.Base_Consumables, welding consumables by code and type. Weld joints refer to a row here
 * through WeldMatId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table Base_Consumables.
    /// </summary>
    [Table(Name = "dbo.Base_Consumables")]
    public partial class Base_Consumables
    {
        [Column(IsPrimaryKey = true)] public string ConsumablesId { get; set; }
        [Column] public string ConsumablesCode { get; set; }
        [Column] public string ConsumablesType { get; set; }
    }
}
