/*
 * Maps dbo.HJGL_BS_Standard rows through LINQ to SQL, keyed by StandardId, with a code and a
 * remark.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_Standard")]
    public partial class HJGL_BS_Standard
    {
        [Column(IsPrimaryKey = true)] public string StandardId { get; set; }
        [Column] public string StandardCode { get; set; }
        [Column] public string Remark { get; set; }
    }
}
