using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding methods; ConsumablesType lists the consumables (1 wire, 2 electrode) comma separated.
    /// </summary>
    [Table(Name = "dbo.Base_WeldingMethod")]
    public partial class Base_WeldingMethod
    {
        [Column(IsPrimaryKey = true)] public string WeldingMethodId { get; set; }
        [Column] public string WeldingMethodCode { get; set; }
        [Column] public string WeldingMethodName { get; set; }
        [Column] public string ConsumablesType { get; set; }
        [Column] public string Remark { get; set; }
    }
}
