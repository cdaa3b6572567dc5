/*
 * Maps dbo.Base_TestStandard for LINQ to SQL; TestStandardId is a string key the caller assigns
 * before insert.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Test standards.
    /// </summary>
    [Table(Name = "dbo.Base_TestStandard")]
    public partial class Base_TestStandard
    {
        [Column(IsPrimaryKey = true)] public string TestStandardId { get; set; }
        [Column] public string TestStandardName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
