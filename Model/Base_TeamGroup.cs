/*
 * Maps dbo.Base_TeamGroup for LINQ to SQL; ProjectId, UnitId and WorkAreaId are plain string
 * columns with no Association, so related rows are reached by joins.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Team groups of a unit in a project.
    /// </summary>
    [Table(Name = "dbo.Base_TeamGroup")]
    public partial class Base_TeamGroup
    {
        /// <summary>
        /// Not database generated: the caller assigns it before insert.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string TeamGroupId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string WorkAreaId { get; set; }
        [Column] public string TeamGroupCode { get; set; }
        [Column] public string TeamGroupName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
