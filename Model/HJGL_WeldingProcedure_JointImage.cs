/*
 * Maps the table dbo.HJGL_WeldingProcedure_JointImage, a named image record with AttachUrl and
 * Remark, for LINQ to SQL.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_WeldingProcedure_JointImage")]
    public partial class HJGL_WeldingProcedure_JointImage
    {
        /// <summary>
        /// JointImageItem and WeldingProcessCard rows carry a JointImageId column with the same
        /// name and type as this string key.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string JointImageId { get; set; }
        [Column] public string JointImageName { get; set; }
        [Column] public string AttachUrl { get; set; }
        [Column] public string Remark { get; set; }
    }
}
