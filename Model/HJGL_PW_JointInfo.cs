using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Weld joints (owned by wt-i17; the columns the welder pages use, until that branch lands).
    /// </summary>
    [Table(Name = "dbo.HJGL_PW_JointInfo")]
    public partial class HJGL_PW_JointInfo
    {
        [Column(IsPrimaryKey = true)] public string JOT_ID { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string JOT_JointNo { get; set; }
        [Column] public string JOT_CellWelder { get; set; }
        [Column] public string JOT_FloorWelder { get; set; }
        [Column] public System.DateTime? JOT_WeldDate { get; set; }
    }
}
