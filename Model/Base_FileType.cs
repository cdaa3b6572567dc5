/*
 * Maps dbo.Base_FileType, file types with a nullable IsExport flag and a remark.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_FileType")]
    public partial class Base_FileType
    {
        [Column(IsPrimaryKey = true)] public string FileTypeId { get; set; }
        [Column] public string FileType { get; set; }
        [Column] public bool? IsExport { get; set; }
        [Column] public string Remark { get; set; }
    }
}
