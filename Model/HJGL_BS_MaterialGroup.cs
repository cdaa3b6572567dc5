/*
 * Maps dbo.HJGL_BS_MaterialGroup rows through LINQ to SQL, keyed by MaterialGroupId.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_MaterialGroup")]
    public partial class HJGL_BS_MaterialGroup
    {
        [Column(IsPrimaryKey = true)] public string MaterialGroupId { get; set; }
        [Column] public string MaterialGroupCode { get; set; }
        [Column] public string MaterialGroup { get; set; }
        [Column] public string Remark { get; set; }
        /// <summary>
        /// MaterialClassId has the name and type of the HJGL_BS_MaterialClass key, so groups can be
        /// joined to their class on equal values.
        /// </summary>
        [Column] public string MaterialClassId { get; set; }
    }
}
