/*
 * Maps dbo.HJGL_BS_IsoClass rows through LINQ to SQL under the string key ISC_ID, a name
 * HJGL_BS_WeldControl also carries as a column.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_IsoClass")]
    public partial class HJGL_BS_IsoClass
    {
        [Column(IsPrimaryKey = true)] public string ISC_ID { get; set; }
        [Column] public string ISC_IsoCode { get; set; }
        [Column] public string ISC_IsoName { get; set; }
        [Column] public string ISC_Remark { get; set; }
    }
}
