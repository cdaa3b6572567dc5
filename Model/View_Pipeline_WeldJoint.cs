/*
 * Maps rows of dbo.View_Pipeline_WeldJoint for LINQ to SQL queries, each property filled from the
 * view column of the same name. Several id columns, such as Material1Id or WeldTypeId, have a
 * column with the same stem ending in Code later in the class, and the class keeps no link between
 * the two. No member is marked IsPrimaryKey, so SubmitChanges can't write these rows and they are
 * not tracked by identity.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_Pipeline_WeldJoint.
    /// </summary>
    [Table(Name = "dbo.View_Pipeline_WeldJoint")]
    public partial class View_Pipeline_WeldJoint
    {
        [Column] public string WeldJointId { get; set; }
        /// <summary>
        /// Dia, Size and Thickness are decimal?, so a NULL reads as null, not 0.
        /// </summary>
        [Column] public decimal? Dia { get; set; }
        [Column] public string GrooveTypeId { get; set; }
        [Column] public string HeartNo1 { get; set; }
        [Column] public string HeartNo2 { get; set; }
        /// <summary>
        /// IsCancel and IsHotProess are bool?. IsHotProessStr further down is a separate text
        /// column, and nothing here keeps it in step with IsHotProess.
        /// </summary>
        [Column] public bool? IsCancel { get; set; }
        [Column] public bool? IsHotProess { get; set; }
        [Column] public string JointAttribute { get; set; }
        [Column] public string Material1Id { get; set; }
        [Column] public string Material2Id { get; set; }
        [Column] public string PipeAssembly1Id { get; set; }
        [Column] public string PipeAssembly2Id { get; set; }
        /// <summary>
        /// PipeSegment is string here, while View_Pipeline_Pipeline maps a column of the same name
        /// as int?, so values can't be compared across the two without converting.
        /// </summary>
        [Column] public string PipeSegment { get; set; }
        [Column] public string PipelineId { get; set; }
        [Column] public string PipingClassId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public decimal? Size { get; set; }
        [Column] public string Specification { get; set; }
        [Column] public string SystemNumber { get; set; }
        [Column] public string TestPackageNo { get; set; }
        [Column] public decimal? Thickness { get; set; }
        [Column] public string WeldJointCode { get; set; }
        [Column] public string WeldMatId { get; set; }
        [Column] public string WeldSilkId { get; set; }
        [Column] public string WeldTypeId { get; set; }
        [Column] public string WeldingLocationId { get; set; }
        [Column] public string WeldingMethodId { get; set; }
        [Column] public string PipelineCode { get; set; }
        [Column] public string PipingClassCode { get; set; }
        [Column] public string ComponentsCode1 { get; set; }
        [Column] public string ComponentsCode2 { get; set; }
        [Column] public string Is_hjName { get; set; }
        [Column] public string IsHotProessStr { get; set; }
        [Column] public string Material1Code { get; set; }
        [Column] public string Material2Code { get; set; }
        [Column] public string WeldTypeCode { get; set; }
        [Column] public string GrooveTypeCode { get; set; }
        [Column] public string WeldingMethodCode { get; set; }
        [Column] public string WeldSilkCode { get; set; }
        [Column] public string WeldMatCode { get; set; }
        [Column] public string WeldingDailyCode { get; set; }
        [Column] public string BackingWelderCode { get; set; }
        [Column] public string CoverWelderCode { get; set; }
        [Column] public string WeldingLocationCode { get; set; }
        /// <summary>
        /// WeldingDate is DateTime? and DoneDin is decimal?, both null when their view column is
        /// NULL.
        /// </summary>
        [Column] public DateTime? WeldingDate { get; set; }
        [Column] public decimal? DoneDin { get; set; }
    }
}
