/*
 * Maps each row of dbo.Pipeline_WeldJoint to one joint keyed by WeldJointId. The joint is placed
 * under a pipeline by PipelineId and under a daily record by WeldingDailyId, and it also holds a
 * WeldingDailyCode column. Size, Dia, Thickness and DoneDin are decimal?, unlike the string
 * Thickness on PV_WeldInformation.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Weld joints (the columns read so far; the welding modules add the rest).
    /// </summary>
    [Table(Name = "dbo.Pipeline_WeldJoint")]
    public partial class Pipeline_WeldJoint
    {
        [Column(IsPrimaryKey = true)] public string WeldJointId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string PipelineId { get; set; }
        [Column] public string WeldJointCode { get; set; }
        [Column] public decimal? Size { get; set; }
        /// <summary>
        /// IsCancel is bool?. In C#, IsCancel != true holds for both false and null, while IsCancel
        /// == false holds only for false.
        /// </summary>
        [Column] public bool? IsCancel { get; set; }
        [Column] public string WeldingDailyId { get; set; }
        [Column] public string BackingWelderId { get; set; }
        [Column] public string CoverWelderId { get; set; }
        [Column] public string WeldingDailyCode { get; set; }
        [Column] public string PipeAssembly1Id { get; set; }
        [Column] public string GrooveTypeId { get; set; }
        [Column] public string WeldingMethodId { get; set; }
        [Column] public decimal? Dia { get; set; }
        /// <summary>
        /// HeartNo1 and HeartNo2 form numbered pairs held in separate columns, like Material1Id and
        /// Material2Id and PipeAssembly1Id and PipeAssembly2Id.
        /// </summary>
        [Column] public string HeartNo1 { get; set; }
        [Column] public string HeartNo2 { get; set; }
        [Column] public bool? IsHotProess { get; set; }
        [Column] public string JointArea { get; set; }
        [Column] public string JointAttribute { get; set; }
        [Column] public string Material1Id { get; set; }
        [Column] public string Material2Id { get; set; }
        [Column] public string PipeAssembly2Id { get; set; }
        /// <summary>
        /// PipeSegment is a string here but an int? on Pipeline_Pipeline.
        /// </summary>
        [Column] public string PipeSegment { get; set; }
        [Column] public string PipingClassId { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string Specification { get; set; }
        [Column] public string SystemNumber { get; set; }
        [Column] public string TestPackageNo { get; set; }
        [Column] public decimal? Thickness { get; set; }
        [Column] public string WeldMatId { get; set; }
        [Column] public string WeldSilkId { get; set; }
        [Column] public string WeldTypeId { get; set; }
        [Column] public string WeldingLocationId { get; set; }
        [Column] public decimal? DoneDin { get; set; }
        [Column] public string OldWeldJointCode { get; set; }
    }
}
