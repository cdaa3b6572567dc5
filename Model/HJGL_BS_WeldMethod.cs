/*
 * Maps dbo.HJGL_BS_WeldMethod rows through LINQ to SQL; WME_ID is the key, a name also carried by
 * HJGL_BS_MaterialCompare and HJGL_CH_TestingReportPrint.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_WeldMethod")]
    public partial class HJGL_BS_WeldMethod
    {
        [Column(IsPrimaryKey = true)] public string WME_ID { get; set; }
        [Column] public string WME_Code { get; set; }
        [Column] public string WME_Name { get; set; }
        [Column] public string WME_Remark { get; set; }
    }
}
