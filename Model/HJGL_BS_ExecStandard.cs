/*
 * Maps dbo.HJGL_BS_ExecStandard rows through LINQ to SQL; ExecStandardId is the key, a name
 * HJGL_BS_WeldControl also carries as a column.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_ExecStandard")]
    public partial class HJGL_BS_ExecStandard
    {
        [Column(IsPrimaryKey = true)] public string ExecStandardId { get; set; }
        [Column] public string ExecStandardCode { get; set; }
        [Column] public string ExecStandardName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
