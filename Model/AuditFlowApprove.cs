/*
 * Maps dbo.AuditFlowApprove: one handling of an approval step, with its user, date, step number,
 * agreement, opinion, menu and the key of the record it concerns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.AuditFlowApprove")]
    public partial class AuditFlowApprove
    {
        [Column(IsPrimaryKey = true)] public string AuditFlowApproveId { get; set; }
        [Column] public DateTime? HandleDate { get; set; }
        [Column] public int? HandleStep { get; set; }
        [Column] public string HandleUser { get; set; }
        /// <summary>
        /// IsAgree is nullable, so a row can hold true, false or no answer.
        /// </summary>
        [Column] public bool? IsAgree { get; set; }
        [Column] public string MenuId { get; set; }
        [Column] public string MyOpinions { get; set; }
        [Column] public string ToKey { get; set; }
    }
}
