/*
 * Maps dbo.HJGL_BS_Steel rows through LINQ to SQL, keyed by STE_ID, the name several other tables
 * use for their steel columns.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_Steel")]
    public partial class HJGL_BS_Steel
    {
        [Column(IsPrimaryKey = true)] public string STE_ID { get; set; }
        [Column] public string STE_Code { get; set; }
        [Column] public string STE_Name { get; set; }
        [Column] public string STE_SteelType { get; set; }
        [Column] public string STE_Remark { get; set; }
        [Column] public string MaterialType { get; set; }
        [Column] public string MaterialGroup { get; set; }
        [Column] public string HardQuaStandard { get; set; }
        /// <summary>
        /// IsUse is a bool?, so a NULL reads back as null; a filter written as IsUse == true treats
        /// null the same as false.
        /// </summary>
        [Column] public bool? IsUse { get; set; }
    }
}
