/*
 * Extends the SGGLDB LINQ to SQL context with five table properties and maps the project, unit,
 * department, unit type and project–unit tables they return. Each property calls GetTable on every
 * access and returns the context's Table for that entity type. Queries built on these properties
 * are translated to SQL against the mapped dbo tables.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Model
{
    public partial class SGGLDB
    {
        /// <summary>
        /// Queries and inserts through these properties work on the context's own tracked tables,
        /// so SubmitChanges on the same context saves them.
        /// </summary>
        public Table<Base_Project> Base_Project => GetTable<Base_Project>();
        public Table<Base_Unit> Base_Unit => GetTable<Base_Unit>();
        public Table<Base_Depart> Base_Depart => GetTable<Base_Depart>();
        public Table<Base_UnitType> Base_UnitType => GetTable<Base_UnitType>();
        public Table<Project_Unit> Project_Unit => GetTable<Project_Unit>();
    }

    [Table(Name = "dbo.Base_Project")]
    public partial class Base_Project
    {
        /// <summary>
        /// The string primary key is all LINQ to SQL uses to tell rows apart and track changes.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string ProjectId { get; set; }
        [Column] public string ProjectCode { get; set; }
        [Column] public string ProjectName { get; set; }
        [Column] public string ShortName { get; set; }
        [Column] public string ProjectSoft { get; set; }
        /// <summary>
        /// Start and end dates are nullable, so a project can be stored with either date left open.
        /// </summary>
        [Column] public DateTime? StartDate { get; set; }
        [Column] public DateTime? EndDate { get; set; }
        [Column] public string ProjectPrincipal { get; set; }
        [Column] public string ProjectManager { get; set; }
        [Column] public string SecurePrincipal { get; set; }
        [Column] public string TechnicalPrincipal { get; set; }
        [Column] public string CreateManId { get; set; }
        /// <summary>
        /// IsClosed has three states; a filter for open projects must accept null as well as false.
        /// </summary>
        [Column] public bool? IsClosed { get; set; }
        [Column] public string TestStandardId { get; set; }
        /// <summary>
        /// TestStandardId and CheckUnitId hold plain IDs; no association to another table is
        /// declared here.
        /// </summary>
        [Column] public string CheckUnitId { get; set; }
        [Column] public string WatchUnit { get; set; }
        [Column] public string TestEngineeringCode { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string BodyMaterial { get; set; }
        [Column] public string ConstructionPrincipal { get; set; }
        [Column] public string EquipmentName { get; set; }
        [Column] public string ProductNum { get; set; }
        [Column] public string ProjectAddress { get; set; }
        [Column] public string ProjectTypeId { get; set; }
        [Column] public string TagNum { get; set; }
    }

    [Table(Name = "dbo.Base_Unit")]
    public partial class Base_Unit
    {
        /// <summary>
        /// Maps dbo.Base_Unit. UnitTypeId refers to Base_UnitType by value only.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string UnitId { get; set; }
        [Column] public string UnitCode { get; set; }
        [Column] public string UnitName { get; set; }
        /// <summary>
        /// IsSubUnit is nullable, so a filter on it must decide how null is treated.
        /// </summary>
        [Column] public bool? IsSubUnit { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string Telephone { get; set; }
        [Column] public string UnitTypeId { get; set; }
        [Column] public string Address { get; set; }
        [Column] public string Corporate { get; set; }
        [Column] public string Fax { get; set; }
        [Column] public string ProjectRange { get; set; }
    }

    [Table(Name = "dbo.Base_Depart")]
    public partial class Base_Depart
    {
        /// <summary>
        /// Maps dbo.Base_Depart. Base_Depart is partial, so more of its columns can be mapped
        /// elsewhere.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string DepartId { get; set; }
        [Column] public string DepartCode { get; set; }
        [Column] public string DepartName { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string DepartHead { get; set; }
    }

    [Table(Name = "dbo.Base_UnitType")]
    public partial class Base_UnitType
    {
        /// <summary>
        /// Maps dbo.Base_UnitType: code and name of each unit type.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string UnitTypeId { get; set; }
        [Column] public string UnitTypeCode { get; set; }
        [Column] public string UnitTypeName { get; set; }
    }

    [Table(Name = "dbo.Project_Unit")]
    public partial class Project_Unit
    {
        /// <summary>
        /// Maps dbo.Project_Unit, one row for each unit taking part in a project. It has nullable
        /// entry and exit times.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string ProjectUnitId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UnitId { get; set; }
        /// <summary>
        /// UnitType here is a plain string column, separate from Base_Unit.UnitTypeId.
        /// </summary>
        [Column] public string UnitType { get; set; }
        [Column] public DateTime? InTime { get; set; }
        [Column] public DateTime? OutTime { get; set; }
    }
}
