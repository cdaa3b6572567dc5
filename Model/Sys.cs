/*
 * Maps the user, role, system, menu, permission, log and settings tables, plus one drop-down view,
 * to LINQ to SQL entity classes, and exposes each one as a typed table property on the SGGLDB
 * context. Permissions sit in two layers. Sys_RolePower and Sys_ButtonPower grant menus and menu
 * buttons to a role, while the Project_ tables grant the same things per project, either to a role
 * or directly to a user. The rows are linked only by shared id strings such as RoleId, MenuId and
 * ButtonToMenuId. No association attributes are declared, so every link between tables is written
 * as an explicit join in the querying code.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Model
{
    public partial class SGGLDB
    {
        /// <summary>
        /// Each property calls GetTable every time it is read and returns a Table&lt;T&gt; for the
        /// mapped class. A query built on it is translated to SQL and runs when it is enumerated,
        /// not when the property is read.
        /// </summary>
        public Table<Sys_User> Sys_User => GetTable<Sys_User>();
        public Table<Sys_Role> Sys_Role => GetTable<Sys_Role>();
        public Table<Sys_System> Sys_System => GetTable<Sys_System>();
        public Table<Sys_Menu> Sys_Menu => GetTable<Sys_Menu>();
        /// <summary>
        /// ButtonToMenu lists the buttons a menu offers, and the button grant tables refer to its
        /// rows by ButtonToMenuId.
        /// </summary>
        public Table<ButtonToMenu> ButtonToMenu => GetTable<ButtonToMenu>();
        public Table<Sys_RolePower> Sys_RolePower => GetTable<Sys_RolePower>();
        public Table<Sys_ButtonPower> Sys_ButtonPower => GetTable<Sys_ButtonPower>();
        /// <summary>
        /// The Project_ tables repeat the role grants with an added ProjectId. Project_UserPower
        /// and Project_UserButtonPower grant to a UserId instead of a RoleId, so a check that
        /// covers both roles and users has to read both kinds of table.
        /// </summary>
        public Table<Project_User> Project_User => GetTable<Project_User>();
        public Table<Project_UserPower> Project_UserPower => GetTable<Project_UserPower>();
        public Table<Project_UserButtonPower> Project_UserButtonPower => GetTable<Project_UserButtonPower>();
        public Table<Project_RolePower> Project_RolePower => GetTable<Project_RolePower>();
        public Table<Project_RoleButtonPower> Project_RoleButtonPower => GetTable<Project_RoleButtonPower>();
        public Table<Sys_Log> Sys_Log => GetTable<Sys_Log>();
        public Table<Sys_Set> Sys_Set => GetTable<Sys_Set>();
        /// <summary>
        /// This view is mapped like a table, and ID is the key LINQ to SQL uses to identify its
        /// rows.
        /// </summary>
        public Table<View_UserDepartDropDownList> View_UserDepartDropDownList => GetTable<View_UserDepartDropDownList>();
    }

    [Table(Name = "dbo.Sys_User")]
    public partial class Sys_User
    {
        /// <summary>
        /// UserId is the key LINQ to SQL uses for identity tracking and in the WHERE clause of
        /// updates and deletes. It must be set before an insert, and changing it on a loaded row
        /// throws.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string UserId { get; set; }
        [Column] public string Account { get; set; }
        [Column] public string UserCode { get; set; }
        [Column] public string UserName { get; set; }
        [Column] public string Password { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string DepartId { get; set; }
        /// <summary>
        /// RoleId holds a single Sys_Role key, and a user's role within a project is stored
        /// separately in Project_User.RoleId.
        /// </summary>
        [Column] public string RoleId { get; set; }
        /// <summary>
        /// IsPost is nullable, so a filter such as u.IsPost == true leaves out rows where it is
        /// null as well as rows where it is false.
        /// </summary>
        [Column] public bool? IsPost { get; set; }
        /// <summary>
        /// AllowLoginSystem is mapped as plain text rather than a bool, so its allowed values are
        /// set by the code that writes it.
        /// </summary>
        [Column] public string AllowLoginSystem { get; set; }
        [Column] public string Phone { get; set; }
        [Column] public string Email { get; set; }
        [Column] public string EmailPassword { get; set; }
        [Column] public string SignatureUrl { get; set; }
        /// <summary>
        /// LoginProjectId and LoginSystemId are plain id strings, and nothing here ties them to a
        /// project or a Sys_System row.
        /// </summary>
        [Column] public string LoginProjectId { get; set; }
        [Column] public string LoginSystemId { get; set; }
        [Column] public string ChineseName { get; set; }
        [Column] public string Address { get; set; }
    }

    [Table(Name = "dbo.Sys_Role")]
    public partial class Sys_Role
    {
        [Column(IsPrimaryKey = true)] public string RoleId { get; set; }
        [Column] public string RoleName { get; set; }
        [Column] public string RoleCode { get; set; }
        [Column] public string Def { get; set; }
        /// <summary>
        /// SortIndex is nullable, and when a query orders by it, SQL Server puts null values first
        /// in ascending order.
        /// </summary>
        [Column] public int? SortIndex { get; set; }
        [Column] public bool? IsAPPLeaderRole { get; set; }
        [Column] public bool? IsAuditFlow { get; set; }
        [Column] public string RoleType { get; set; }
    }

    [Table(Name = "dbo.Sys_System")]
    public partial class Sys_System
    {
        [Column(IsPrimaryKey = true)] public string SystemId { get; set; }
        [Column] public string SystemName { get; set; }
        [Column] public string SystemType { get; set; }
        [Column] public bool? IsEnable { get; set; }
        [Column] public bool? IsMoreProject { get; set; }
        /// <summary>
        /// SorIndex is matched to its column by that exact name, so renaming the property would map
        /// it to a column that does not exist.
        /// </summary>
        [Column] public int? SorIndex { get; set; }
    }

    [Table(Name = "dbo.Sys_Menu")]
    public partial class Sys_Menu
    {
        [Column(IsPrimaryKey = true)] public string MenuId { get; set; }
        [Column] public string MenuName { get; set; }
        [Column] public string Icon { get; set; }
        [Column] public string Url { get; set; }
        [Column] public int? SortIndex { get; set; }
        /// <summary>
        /// SuperMenu is only a string column with no association, so any menu hierarchy built on it
        /// comes from explicit queries or from grouping in memory.
        /// </summary>
        [Column] public string SuperMenu { get; set; }
        [Column] public string MenuModule { get; set; }
        [Column] public bool? IsOffice { get; set; }
        /// <summary>
        /// IsOffice, IsEnd and IsAudiFlow are nullable flags, so every filter on them has to decide
        /// how null rows are treated.
        /// </summary>
        [Column] public bool? IsEnd { get; set; }
        [Column] public bool? IsAudiFlow { get; set; }
    }

    [Table(Name = "dbo.ButtonToMenu")]
    public partial class ButtonToMenu
    {
        [Column(IsPrimaryKey = true)] public string ButtonToMenuId { get; set; }
        [Column] public string MenuId { get; set; }
        [Column] public string ButtonName { get; set; }
        [Column] public int? SortIndex { get; set; }
    }

    [Table(Name = "dbo.Sys_RolePower")]
    public partial class Sys_RolePower
    {
        /// <summary>
        /// Each row grants one menu to one role. Only RolePowerId is the key, so nothing declared
        /// here prevents duplicate RoleId and MenuId pairs.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string RolePowerId { get; set; }
        [Column] public string RoleId { get; set; }
        [Column] public string MenuId { get; set; }
    }

    [Table(Name = "dbo.Sys_ButtonPower")]
    public partial class Sys_ButtonPower
    {
        /// <summary>
        /// A button grant stores both the MenuId and the ButtonToMenuId, so grants can be filtered
        /// by menu without joining ButtonToMenu.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string ButtonPowerId { get; set; }
        [Column] public string RoleId { get; set; }
        [Column] public string MenuId { get; set; }
        [Column] public string ButtonToMenuId { get; set; }
    }

    [Table(Name = "dbo.Project_User")]
    public partial class Project_User
    {
        /// <summary>
        /// Project_User places a user in a project with its own RoleId, UnitId and IsPost, and
        /// these can differ from the values on the user's Sys_User row.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string ProjectUserId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string RoleId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public bool? IsPost { get; set; }
    }

    [Table(Name = "dbo.Project_UserPower")]
    public partial class Project_UserPower
    {
        [Column(IsPrimaryKey = true)] public string UserPowerId { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string MenuId { get; set; }
    }

    [Table(Name = "dbo.Project_UserButtonPower")]
    public partial class Project_UserButtonPower
    {
        [Column(IsPrimaryKey = true)] public string ButtonPowerId { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string MenuId { get; set; }
        [Column] public string ButtonToMenuId { get; set; }
    }

    [Table(Name = "dbo.Project_RolePower")]
    public partial class Project_RolePower
    {
        [Column(IsPrimaryKey = true)] public string RolePowerId { get; set; }
        [Column] public string RoleId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string MenuId { get; set; }
    }

    [Table(Name = "dbo.Project_RoleButtonPower")]
    public partial class Project_RoleButtonPower
    {
        [Column(IsPrimaryKey = true)] public string ButtonPowerId { get; set; }
        [Column] public string RoleId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string MenuId { get; set; }
        [Column] public string ButtonToMenuId { get; set; }
    }

    [Table(Name = "dbo.Sys_Log")]
    public partial class Sys_Log
    {
        /// <summary>
        /// LogId is a string key with no database generation declared, so each new log row needs an
        /// id supplied before it is inserted.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string LogId { get; set; }
        [Column] public string UserId { get; set; }
        /// <summary>
        /// OperationTime is nullable, and a date-range filter on it skips rows where it is null.
        /// </summary>
        [Column] public DateTime? OperationTime { get; set; }
        [Column] public string Ip { get; set; }
        [Column] public string HostName { get; set; }
        [Column] public string OperationLog { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string SystemId { get; set; }
        [Column] public string MenuId { get; set; }
        [Column] public string ButtonName { get; set; }
        [Column] public string DataId { get; set; }
    }

    [Table(Name = "dbo.Sys_Set")]
    public partial class Sys_Set
    {
        /// <summary>
        /// SetId is a non-nullable int key with no IsDbGenerated set, so the inserting code
        /// supplies it. A new Sys_Set left at the default gets SetId 0.
        /// </summary>
        [Column(IsPrimaryKey = true)] public int SetId { get; set; }
        [Column] public string SetName { get; set; }
        /// <summary>
        /// SetValue is text, so any numeric or boolean setting is parsed by the code that reads it.
        /// </summary>
        [Column] public string SetValue { get; set; }
    }

    [Table(Name = "dbo.View_UserDepartDropDownList")]
    public partial class View_UserDepartDropDownList
    {
        [Column(IsPrimaryKey = true)] public string ID { get; set; }
        [Column] public string Name { get; set; }
    }
}
