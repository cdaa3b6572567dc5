/*
 * Maps dbo.Base_DisciplinesWBS: a code, name and WBS for each discipline entry. Each row also
 * holds its department, the people in the roles Designer, Checker, Approver and Leader, and
 * several operation fields.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_DisciplinesWBS")]
    public partial class Base_DisciplinesWBS
    {
        [Column(IsPrimaryKey = true)] public string DisciplinesWBSId { get; set; }
        [Column] public string DisciplinesWBSCode { get; set; }
        [Column] public string DisciplinesWBSName { get; set; }
        [Column] public string WBS { get; set; }
        [Column] public string DepartId { get; set; }
        /// <summary>
        /// DepartName is held on the row next to DepartId; this mapping declares no link to
        /// Base_Depart.
        /// </summary>
        [Column] public string DepartName { get; set; }
        [Column] public string Designer { get; set; }
        [Column] public string Checker { get; set; }
        [Column] public string Approver { get; set; }
        [Column] public string Leader { get; set; }
        [Column] public string Roles { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string Type { get; set; }
        /// <summary>
        /// NetworkOper, NetworkOper1 and WorkorderOper are separate plain string columns.
        /// </summary>
        [Column] public string NetworkOper { get; set; }
        [Column] public string NetworkOper1 { get; set; }
        [Column] public string WorkorderOper { get; set; }
    }
}
