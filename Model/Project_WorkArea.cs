/*
 * Maps each row of dbo.Project_WorkArea to one work area keyed by WorkAreaId, the key matching the
 * WorkAreaId column of Pipeline_Pipeline.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Work areas of a project, each under an installation.
    /// </summary>
    [Table(Name = "dbo.Project_WorkArea")]
    public partial class Project_WorkArea
    {
        [Column(IsPrimaryKey = true)] public string WorkAreaId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string WorkAreaCode { get; set; }
        [Column] public string WorkAreaName { get; set; }
        /// <summary>
        /// UnitId and SupervisorUnitId are two separate unit ids on the same row.
        /// </summary>
        [Column] public string UnitId { get; set; }
        [Column] public string SupervisorUnitId { get; set; }
        [Column] public string Def { get; set; }
        [Column] public string Remark { get; set; }
    }
}
