using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welder team groups of a unit in a project.
    /// </summary>
    [Table(Name = "dbo.Welder_TeamGroup")]
    public partial class Welder_TeamGroup
    {
        [Column(IsPrimaryKey = true)] public string TeamGroupId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string TeamGroupCode { get; set; }
        [Column] public string TeamGroupName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
