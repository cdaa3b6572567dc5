using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// View: places of use (使用位置) known in a project.
    /// </summary>
    [Table(Name = "dbo.View_UsePosition")]
    public partial class View_UsePosition
    {
        [Column(IsPrimaryKey = true)] public string ProjectId { get; set; }
        [Column(IsPrimaryKey = true)] public string UsePosition { get; set; }
    }
}
