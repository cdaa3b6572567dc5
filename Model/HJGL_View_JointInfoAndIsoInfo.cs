using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Joints with the codes of their pipeline, unit and installation (view), as the import finds an existing joint.
    /// </summary>
    [Table(Name = "dbo.HJGL_View_JointInfoAndIsoInfo")]
    public partial class HJGL_View_JointInfoAndIsoInfo
    {
        [Column(IsPrimaryKey = true)] public string JOT_ID { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string ISO_IsoNo { get; set; }
        [Column] public string JOT_JointNo { get; set; }
        [Column] public string UnitCode { get; set; }
        [Column] public string InstallationCode { get; set; }
        [Column] public string DReportID { get; set; }
    }
}
