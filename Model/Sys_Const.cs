/*
 * Maps constant entries, each with a stored value, a display text, a group id used to select one
 * list, and a nullable sort index.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Sys_Const")]
    public partial class Sys_Const
    {
        [Column(IsPrimaryKey = true)] public string ConstId { get; set; }
        [Column] public string ConstValue { get; set; }
        [Column] public string ConstText { get; set; }
        [Column] public string GroupId { get; set; }
        [Column] public int? SortIndex { get; set; }
    }
}
