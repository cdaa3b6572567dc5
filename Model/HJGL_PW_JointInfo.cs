using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Weld joints; the cover and backing welders (CellWelder, FloorWelder) name HJGL_BS_Welder.
    /// </summary>
    [Table(Name = "dbo.HJGL_PW_JointInfo")]
    public partial class HJGL_PW_JointInfo
    {
        [Column(IsPrimaryKey = true)] public string JOT_ID { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string JOT_JointNo { get; set; }
        [Column] public string JOT_CellWelder { get; set; }
        [Column] public string JOT_FloorWelder { get; set; }
    }
}
