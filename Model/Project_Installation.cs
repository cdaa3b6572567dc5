/*
 * Maps each row of dbo.Project_Installation to one installation keyed by InstallationId, the key
 * matching the InstallationId columns of Pipeline_Pipeline, Project_WorkArea and
 * Pipeline_WeldingDaily.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Installations (units of plant) of a project.
    /// </summary>
    [Table(Name = "dbo.Project_Installation")]
    public partial class Project_Installation
    {
        [Column(IsPrimaryKey = true)] public string InstallationId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string InstallationCode { get; set; }
        [Column] public string InstallationName { get; set; }
        [Column] public string Def { get; set; }
    }
}
