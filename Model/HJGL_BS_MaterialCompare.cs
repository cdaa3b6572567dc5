/*
 * Maps dbo.HJGL_BS_MaterialCompare rows through LINQ to SQL; each row holds STE_ID, WME_ID and two
 * WMT ids, named like the keys of HJGL_BS_Steel, HJGL_BS_WeldMethod and HJGL_BS_WeldMaterial.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_MaterialCompare")]
    public partial class HJGL_BS_MaterialCompare
    {
        [Column(IsPrimaryKey = true)] public string MaterialCompareId { get; set; }
        [Column] public string STE_ID { get; set; }
        [Column] public string WME_ID { get; set; }
        [Column] public string WMT_ID1 { get; set; }
        [Column] public string WMT_ID2 { get; set; }
        [Column] public string Remark { get; set; }
    }
}
