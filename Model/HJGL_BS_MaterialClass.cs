/*
 * Maps dbo.HJGL_BS_MaterialClass rows through LINQ to SQL; MaterialClassId is the key, and
 * HJGL_BS_MaterialGroup holds a column of the same name.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_MaterialClass")]
    public partial class HJGL_BS_MaterialClass
    {
        [Column(IsPrimaryKey = true)] public string MaterialClassId { get; set; }
        [Column] public string MaterialClassCode { get; set; }
        [Column] public string MaterialClass { get; set; }
        [Column] public string Remark { get; set; }
    }
}
