using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The approval steps of a menu (FlowModule); the step marked IsFlowEnd ends the flow.
    /// </summary>
    [Table(Name = "dbo.AudiFlow")]
    public partial class AudiFlow
    {
        [Column(IsPrimaryKey = true)] public string AudiFlowId { get; set; }
        [Column] public string FlowModule { get; set; }
        [Column] public int AudiFlowStep { get; set; }
        [Column] public string AuditFlowName { get; set; }
        [Column] public string RoleId { get; set; }
        [Column] public bool? IsFlowEnd { get; set; }
    }
}
