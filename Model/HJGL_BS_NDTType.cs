/*
 * Maps dbo.HJGL_BS_NDTType rows through LINQ to SQL, keyed by NDT_ID.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_NDTType")]
    public partial class HJGL_BS_NDTType
    {
        [Column(IsPrimaryKey = true)] public string NDT_ID { get; set; }
        [Column] public string NDT_Code { get; set; }
        [Column] public string NDT_Name { get; set; }
        [Column] public string SysType { get; set; }
        [Column] public string NDT_Description { get; set; }
        /// <summary>
        /// NDT_SecuritySpace is the only numeric column here, a decimal? that is null when the
        /// column is NULL.
        /// </summary>
        [Column] public decimal? NDT_SecuritySpace { get; set; }
        [Column] public string NDT_Harm { get; set; }
        [Column] public string NDT_Remark { get; set; }
        /// <summary>
        /// ProjectSoft is also a column of HJGL_BS_JointType, under the same name.
        /// </summary>
        [Column] public string ProjectSoft { get; set; }
    }
}
