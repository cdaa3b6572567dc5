/*
 * Maps each row of dbo.Project_Welder to one object keyed by ProjectWelderId, pairing a ProjectId
 * with a WED_ID.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welders taken into a project.
    /// </summary>
    [Table(Name = "dbo.Project_Welder")]
    public partial class Project_Welder
    {
        [Column(IsPrimaryKey = true)] public string ProjectWelderId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string WED_ID { get; set; }
    }
}
