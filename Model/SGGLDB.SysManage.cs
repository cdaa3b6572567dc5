/*
 * Adds twenty administration tables to SGGLDB and maps two of its types inline: a project-user
 * view and a project-unit view, each tied by its Table attribute to a dbo view and keyed on one
 * string. A Project_Unit part adds two more columns to that entity. A Column attribute without a
 * Name maps its property to the column of the same name, so renaming a property breaks the mapping
 * unless Name is set.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Tables and views of the administration pages (Common/SysManage, SysManage, Common/ProjectSet).
    /// </summary>
    public partial class SGGLDB
    {
        public Table<Sys_ActualManHourMonthSet> Sys_ActualManHourMonthSet => GetTable<Sys_ActualManHourMonthSet>();
        public Table<Sys_UserToEMial> Sys_UserToEMial => GetTable<Sys_UserToEMial>();
        public Table<Project_Installation> Project_Installation => GetTable<Project_Installation>();
        public Table<Project_WorkArea> Project_WorkArea => GetTable<Project_WorkArea>();
        public Table<Project_ProjectPicture> Project_ProjectPicture => GetTable<Project_ProjectPicture>();
        public Table<Project_TestStandard> Project_TestStandard => GetTable<Project_TestStandard>();
        public Table<Project_Welder> Project_Welder => GetTable<Project_Welder>();
        public Table<Base_Organization> Base_Organization => GetTable<Base_Organization>();
        public Table<Base_TeamGroup> Base_TeamGroup => GetTable<Base_TeamGroup>();
        public Table<Welder_TeamGroup> Welder_TeamGroup => GetTable<Welder_TeamGroup>();
        public Table<Base_DetectionType> Base_DetectionType => GetTable<Base_DetectionType>();
        public Table<Base_TestStandard> Base_TestStandard => GetTable<Base_TestStandard>();
        public Table<Weld_Storeman> Weld_Storeman => GetTable<Weld_Storeman>();
        public Table<Common_Notice> Common_Notice => GetTable<Common_Notice>();
        public Table<HJGL_PW_IsoInfo> HJGL_PW_IsoInfo => GetTable<HJGL_PW_IsoInfo>();
        public Table<HJGL_BO_WeldReportMain> HJGL_BO_WeldReportMain => GetTable<HJGL_BO_WeldReportMain>();
        public Table<Pipeline_Pipeline> Pipeline_Pipeline => GetTable<Pipeline_Pipeline>();
        public Table<Batch_BatchTrust> Batch_BatchTrust => GetTable<Batch_BatchTrust>();
        /// <summary>
        /// These two properties return the view types declared below, and their keys let the
        /// context cache rows by ProjectUserId and ProjectUnitId.
        /// </summary>
        public Table<View_Common_Project_UserList> View_Common_Project_UserList => GetTable<View_Common_Project_UserList>();
        public Table<View_Common_Project_UnitList> View_Common_Project_UnitList => GetTable<View_Common_Project_UnitList>();
    }

    [Table(Name = "dbo.View_Common_Project_UserList")]
    public partial class View_Common_Project_UserList
    {
        /// <summary>
        /// With the default object tracking, rows sharing a ProjectUserId materialize as one cached
        /// object. If the view yields duplicates for a key, later rows show the first row's values.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string ProjectUserId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string RoleId { get; set; }
        [Column] public string UnitId { get; set; }
        /// <summary>
        /// IsPost is nullable, so a filter IsPost == false becomes SQL = 0 and leaves out rows
        /// where it is null.
        /// </summary>
        [Column] public bool? IsPost { get; set; }
        [Column] public string Account { get; set; }
        [Column] public string UserCode { get; set; }
        [Column] public string UserName { get; set; }
        [Column] public string UnitName { get; set; }
        [Column] public string RoleName { get; set; }
    }

    [Table(Name = "dbo.View_Common_Project_UnitList")]
    public partial class View_Common_Project_UnitList
    {
        [Column(IsPrimaryKey = true)] public string ProjectUnitId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string UnitType { get; set; }
        /// <summary>
        /// InTime and OutTime are nullable, so comparing either with a DateTime in a query drops
        /// rows where it is null. Such rows are included only with an explicit == null test.
        /// </summary>
        [Column] public DateTime? InTime { get; set; }
        [Column] public DateTime? OutTime { get; set; }
        [Column] public string UnitCode { get; set; }
        [Column] public string UnitName { get; set; }
        [Column] public string UnitTypeName { get; set; }
    }

    /// <summary>
    /// Columns of Project_Unit that the project unit pages add (db/20_sysmanage.sql).
    /// </summary>
    public partial class Project_Unit
    {
        /// <summary>
        /// Both come back null where the database value is null, and their names must match the
        /// Project_Unit table's columns exactly.
        /// </summary>
        [Column] public string Phone { get; set; }
        [Column] public string ProjectRange { get; set; }
    }
}
