/*
 * Maps dbo.HJGL_BS_TestStandard rows through LINQ to SQL; TestStandardId is the string key, with a
 * code, name and remark.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_TestStandard")]
    public partial class HJGL_BS_TestStandard
    {
        [Column(IsPrimaryKey = true)] public string TestStandardId { get; set; }
        [Column] public string TestStandardCode { get; set; }
        [Column] public string TestStandardName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
