using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The grid columns each user chose to see, per grid (ShowType).
    /// </summary>
    [Table(Name = "dbo.Sys_UserShowColumns")]
    public partial class Sys_UserShowColumns
    {
        [Column(IsPrimaryKey = true)] public string ShowColumnId { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string Columns { get; set; }
        [Column] public string ShowType { get; set; }
    }
}
