/*
 * Adds four tables to the SGGLDB context and maps welder rows, their qualified projects and two
 * OAM tables for LINQ to SQL. Each context property calls GetTable, and queries built on the
 * Table<T> it returns reach the table named in the class's Table attribute.
 * HJGL_BS_WelderQualifiedProject carries WED_ID, which has the same name and type as the welder
 * key. No key here is marked IsDbGenerated, so an insert sends whatever key value the object
 * holds.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Model
{
    public partial class SGGLDB
    {
        /// <summary>
        /// These properties are expression-bodied, so GetTable runs on every access and no field
        /// stores the result.
        /// </summary>
        public Table<HJGL_BS_Welder> HJGL_BS_Welder => GetTable<HJGL_BS_Welder>();
        public Table<HJGL_BS_WelderQualifiedProject> HJGL_BS_WelderQualifiedProject => GetTable<HJGL_BS_WelderQualifiedProject>();
        public Table<OAM_User> OAM_User => GetTable<OAM_User>();
        public Table<OAM_UesrQualified> OAM_UesrQualified => GetTable<OAM_UesrQualified>();
    }

    [Table(Name = "dbo.HJGL_BS_Welder")]
    public partial class HJGL_BS_Welder
    {
        /// <summary>
        /// String key with no default; inserting a welder whose WED_ID is null fails, because a
        /// primary key column cannot hold null.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string WED_ID { get; set; }
        [Column] public string WED_Code { get; set; }
        [Column] public string WED_Name { get; set; }
        [Column] public string WED_Unit { get; set; }
        [Column] public string WED_Sex { get; set; }
        [Column] public string IdentityCard { get; set; }
        [Column] public string WED_WorkCode { get; set; }
        [Column] public bool? WED_IfOnGuard { get; set; }
        [Column] public string WED_Remark { get; set; }
        /// <summary>
        /// Nullable decimals; a SQL Sum over them skips nulls, so 2.5, null and 1.5 add up to 4.0.
        /// </summary>
        [Column] public decimal? MaxHanTiao { get; set; }
        [Column] public decimal? MaxWeldingWire { get; set; }
        [Column] public bool? IsOAM { get; set; }
        [Column] public string MyFinger { get; set; }
        [Column] public string AttachUrl { get; set; }
        /// <summary>
        /// The welder's own LimitDate is separate from the LimitDate on each qualified project row.
        /// </summary>
        [Column] public DateTime? LimitDate { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public DateTime? RecordDate { get; set; }
        [Column] public string SignatureUrl { get; set; }
        [Column] public DateTime? WED_Birthday { get; set; }
        [Column] public string WED_Class { get; set; }
        [Column] public string EDU_ID { get; set; }
        [Column] public bool? IsFaceTrain { get; set; }
    }

    [Table(Name = "dbo.HJGL_BS_WelderQualifiedProject")]
    public partial class HJGL_BS_WelderQualifiedProject
    {
        [Column(IsPrimaryKey = true)] public string WelderQualifiedProjectId { get; set; }
        [Column] public string WED_ID { get; set; }
        [Column] public string QualifiedProjectCode { get; set; }
        /// <summary>
        /// Nullable; a query test such as LimitDate &gt;= today drops rows that have no date.
        /// </summary>
        [Column] public DateTime? LimitDate { get; set; }
        [Column] public bool? IsSteelStru { get; set; }
        [Column] public bool? IsDemoteUse { get; set; }
        [Column] public string DemoteUseSteelType { get; set; }
        [Column] public string WeldingMethodId { get; set; }
        [Column] public string MaterialType { get; set; }
        [Column] public string WeldingLocationId { get; set; }
        [Column] public string WeldType { get; set; }
        /// <summary>
        /// ThicknessMax and SizesMin are nullable decimals, and a comparison against a null value
        /// leaves the row out.
        /// </summary>
        [Column] public decimal? ThicknessMax { get; set; }
        [Column] public decimal? SizesMin { get; set; }
        [Column] public string MaterialTypeName { get; set; }
        [Column] public string CertificateNo { get; set; }
        [Column] public DateTime? CheckDate { get; set; }
    }

    [Table(Name = "dbo.OAM_User")]
    public partial class OAM_User
    {
        /// <summary>
        /// Non-nullable long key: a new OAM_User has MID_ID 0 until it is set, and an insert sends
        /// that 0.
        /// </summary>
        [Column(IsPrimaryKey = true)] public long MID_ID { get; set; }
        [Column] public string MID_Code { get; set; }
        [Column] public string MID_Name { get; set; }
        [Column] public string MID_Unit { get; set; }
        [Column] public string MID_Sex { get; set; }
        [Column] public string MID_IdentityCard { get; set; }
        [Column] public string MID_WordCode { get; set; }
        [Column] public bool? MID_IfOnGuard { get; set; }
        [Column] public string MID_Remark { get; set; }
        [Column] public decimal? MID_HanTiao { get; set; }
        [Column] public decimal? MID_WeldingWire { get; set; }
        /// <summary>
        /// Nullable flag; a filter IsSync == false leaves out rows where IsSync is null.
        /// </summary>
        [Column] public bool? IsSync { get; set; }
    }

    [Table(Name = "dbo.OAM_UesrQualified")]
    public partial class OAM_UesrQualified
    {
        /// <summary>
        /// Long key like MID_ID; a new row holds 0 until it is given a value.
        /// </summary>
        [Column(IsPrimaryKey = true)] public long MIDWelder_ID { get; set; }
        [Column] public string MIDWelder_Code { get; set; }
        [Column] public string MIDWelder_QualifiedProjectCode { get; set; }
        [Column] public DateTime? MIDWelder_LimitDate { get; set; }
        [Column] public bool? MIDWelder_sfxgjgbl { get; set; }
        [Column] public bool? MIDWelder_jjsybl { get; set; }
        [Column] public string MIDWelder_jjsy { get; set; }
        [Column] public bool? IsSync { get; set; }
    }
}
