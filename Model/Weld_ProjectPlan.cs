using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Planned welding material of a project (a remark per material).
    /// </summary>
    [Table(Name = "dbo.Weld_ProjectPlan")]
    public partial class Weld_ProjectPlan
    {
        [Column(IsPrimaryKey = true)] public string ProjectPlanId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string WeldId { get; set; }
        [Column] public decimal? Amount { get; set; }
        [Column] public string Remark { get; set; }
    }
}
