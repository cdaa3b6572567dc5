/*
 * Maps dbo.Weld_UsingPlan, keyed by UsingPlanId, with one row per plan of welding material use.
 * Its state is spread over separate nullable flags rather than held in one status column. IsFinish
 * goes with FinishMan and FinishDate, and IsCancel goes with CancelDate and CancelResult. IsSubmit
 * and IsNeedConfirm have no date of their own.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Plans of welding material use; the storeman confirms a plan finished (FingerMark, RLSB).
    /// </summary>
    [Table(Name = "dbo.Weld_UsingPlan")]
    public partial class Weld_UsingPlan
    {
        [Column(IsPrimaryKey = true)] public string UsingPlanId { get; set; }
        /// <summary>
        /// UsingManOne, and UsingManTwo at the end, are two distinct text columns, and either may
        /// be null.
        /// </summary>
        [Column] public string UsingManOne { get; set; }
        [Column] public bool? IsFinish { get; set; }
        [Column] public string FinishMan { get; set; }
        [Column] public DateTime? FinishDate { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string WeldId { get; set; }
        [Column] public decimal? Amount { get; set; }
        [Column] public string InPutMan { get; set; }
        /// <summary>
        /// OrderTime is a separate string beside the nullable OrderDate, so the two must be read
        /// together.
        /// </summary>
        [Column] public DateTime? OrderDate { get; set; }
        [Column] public string OrderTime { get; set; }
        [Column] public string UsingUnit { get; set; }
        [Column] public bool? IsCancel { get; set; }
        [Column] public DateTime? InPutDate { get; set; }
        [Column] public DateTime? CancelDate { get; set; }
        [Column] public string CancelResult { get; set; }
        [Column] public bool? IsSubmit { get; set; }
        [Column] public bool? IsSteelStru { get; set; }
        [Column] public string STE_ID { get; set; }
        [Column] public string STE_Name { get; set; }
        [Column] public string TeamGroupId { get; set; }
        [Column] public string UsePosition { get; set; }
        [Column] public bool? IsNeedConfirm { get; set; }
        [Column] public string UsingManTwo { get; set; }
    }
}
