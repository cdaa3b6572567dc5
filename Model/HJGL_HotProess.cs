using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_HotProess")]
    public partial class HJGL_HotProess
    {
        [Column(IsPrimaryKey = true)] public string HotProessId { get; set; }
        [Column] public string HotProessNo { get; set; }
    }
}
