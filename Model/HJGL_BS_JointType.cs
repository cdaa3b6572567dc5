/*
 * Maps dbo.HJGL_BS_JointType rows through LINQ to SQL, keyed by JOTY_ID.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_JointType")]
    public partial class HJGL_BS_JointType
    {
        [Column(IsPrimaryKey = true)] public string JOTY_ID { get; set; }
        [Column] public string JOTY_Code { get; set; }
        [Column] public string JOTY_Name { get; set; }
        [Column] public string JOTY_Remark { get; set; }
        [Column] public string JOTY_Group { get; set; }
        [Column] public string ProjectSoft { get; set; }
        /// <summary>
        /// With no Name given, LINQ to SQL maps this to a column called JOYT_ShortName, letters in
        /// that order, so renaming the property changes the mapped column.
        /// </summary>
        [Column] public string JOYT_ShortName { get; set; }
    }
}
