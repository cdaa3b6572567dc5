/*
 * Maps dbo.Base_TemplateType rows (key, type text, remark) to this class through LINQ to SQL
 * attributes.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_TemplateType")]
    public partial class Base_TemplateType
    {
        [Column(IsPrimaryKey = true)] public string TemplateTypeId { get; set; }
        [Column] public string TemplateType { get; set; }
        [Column] public string Remark { get; set; }
    }
}
