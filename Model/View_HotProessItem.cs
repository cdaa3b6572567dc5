using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.View_HotProessItem")]
    public partial class View_HotProessItem
    {
        [Column(IsPrimaryKey = true)] public string HotProessItemId { get; set; }
        [Column] public string DReportID { get; set; }
        [Column] public string HotProessId { get; set; }
        [Column] public string JOT_JointNo { get; set; }
    }
}
