using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Test standards of a project per detection type (ids and names comma separated).
    /// </summary>
    [Table(Name = "dbo.Project_TestStandard")]
    public partial class Project_TestStandard
    {
        [Column(IsPrimaryKey = true)] public string ProjectTestStandardId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public string TestStandardIds { get; set; }
        [Column] public string TestStandardNames { get; set; }
    }
}
