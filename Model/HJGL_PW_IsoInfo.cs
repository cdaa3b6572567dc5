using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Pipelines (iso drawings) of the welding module; BAW_ID is the work area.
    /// </summary>
    [Table(Name = "dbo.HJGL_PW_IsoInfo")]
    public partial class HJGL_PW_IsoInfo
    {
        [Column(IsPrimaryKey = true)] public string ISO_ID { get; set; }
        [Column] public string ISO_IsoNo { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string BAW_ID { get; set; }
        [Column] public string BSU_ID { get; set; }
        [Column] public string STE_ID { get; set; }
    }
}
