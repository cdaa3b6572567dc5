/*
 * Maps dbo.HJGL_BS_WeldMaterial rows through LINQ to SQL; WMT_ID is the key, matching in type the
 * WMT_ID1 and WMT_ID2 columns of HJGL_BS_MaterialCompare.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_WeldMaterial")]
    public partial class HJGL_BS_WeldMaterial
    {
        [Column(IsPrimaryKey = true)] public string WMT_ID { get; set; }
        [Column] public string WMT_MatCode { get; set; }
        [Column] public string WMT_MatName { get; set; }
        [Column] public string WMT_MatType { get; set; }
    }
}
