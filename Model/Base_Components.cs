using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Pipe components (assemblies) a weld joint joins.
    /// </summary>
    [Table(Name = "dbo.Base_Components")]
    public partial class Base_Components
    {
        [Column(IsPrimaryKey = true)] public string ComponentsId { get; set; }
        [Column] public string ComponentsCode { get; set; }
        [Column] public string ComponentsName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
