/*
 * Maps dbo.Base_ProjectType, keyed by ProjectTypeId. Base_Project.ProjectTypeId refers to it by
 * value.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Project types.
    /// </summary>
    [Table(Name = "dbo.Base_ProjectType")]
    public partial class Base_ProjectType
    {
        [Column(IsPrimaryKey = true)] public string ProjectTypeId { get; set; }
        [Column] public string ProjectTypeName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
