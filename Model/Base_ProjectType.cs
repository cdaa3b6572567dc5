using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Project types (WelderManageEdit).
    /// </summary>
    [Table(Name = "dbo.Base_ProjectType")]
    public partial class Base_ProjectType
    {
        [Column(IsPrimaryKey = true)] public string ProjectTypeId { get; set; }
        [Column] public string ProjectTypeCode { get; set; }
        [Column] public string ProjectTypeName { get; set; }
    }
}
