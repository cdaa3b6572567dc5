/*
 * Maps dbo.HJGL_BS_SlopeType rows through LINQ to SQL; JST_ID is the string key and the other
 * three columns are plain text.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_SlopeType")]
    public partial class HJGL_BS_SlopeType
    {
        [Column(IsPrimaryKey = true)] public string JST_ID { get; set; }
        [Column] public string JST_Code { get; set; }
        [Column] public string JST_Name { get; set; }
        [Column] public string JST_Remark { get; set; }
    }
}
