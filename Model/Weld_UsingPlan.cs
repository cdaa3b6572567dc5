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
        [Column] public string UsingManOne { get; set; }
        [Column] public bool? IsFinish { get; set; }
        [Column] public string FinishMan { get; set; }
        [Column] public DateTime? FinishDate { get; set; }
    }
}
