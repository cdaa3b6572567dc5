/*
 * Maps rows of dbo.View_EMC_Que_Punishment into objects that LINQ to SQL fills column by column,
 * each [Column] property matching a view column of the same name. Its property list matches
 * View_EMC_Punishment member for member, but the two are separate types with no shared base. A
 * value of one can't be passed where the other is expected, and a column added to one class isn't
 * added to the other. Nullable value types let NULL columns come through as null.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The contractor quality punishments (Flag "2"): View_EMC_Punishment under the name the quality pages use.
    /// </summary>
    [Table(Name = "dbo.View_EMC_Que_Punishment")]
    public partial class View_EMC_Que_Punishment
    {
        /// <summary>
        /// The key for LINQ to SQL identity tracking: two rows sharing a PunishmentId would come
        /// back as one object, so the view must keep this value unique.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string PunishmentId { get; set; }
        [Column] public string Flag { get; set; }
        [Column] public DateTime? PunishDate { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string ItemNo { get; set; }
        [Column] public string ContractorId { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public string Location { get; set; }
        [Column] public string Description { get; set; }
        [Column] public decimal? Company { get; set; }
        [Column] public decimal? Individual { get; set; }
        [Column] public decimal? Backcharge { get; set; }
        [Column] public string ViolationDegree { get; set; }
        [Column] public string Contract_AdminId { get; set; }
        [Column] public string Contract_Admin { get; set; }
        [Column] public string Main_CoordinatorId { get; set; }
        [Column] public string Main_Coordinator { get; set; }
        [Column] public string MCDept { get; set; }
        [Column] public string User_Representative { get; set; }
        [Column] public string BYC_RU { get; set; }
        [Column] public string BYC_RUName { get; set; }
        [Column] public string Violation_Inspector { get; set; }
        [Column] public string Violation_InspectorName { get; set; }
        [Column] public string InspectionDep { get; set; }
        [Column] public bool? SelectYesNo { get; set; }
        [Column] public string Def { get; set; }
        [Column] public DateTime? CompletionDate { get; set; }
        [Column] public string SES_No { get; set; }
        [Column] public string ViolationRelatedSes { get; set; }
        [Column] public string EmailIsSend { get; set; }
        [Column] public DateTime? CreateDate { get; set; }
        [Column] public string Requisitioner { get; set; }
        [Column] public string RequisitionerName { get; set; }
        [Column] public bool? IsFrame { get; set; }
        [Column] public string ViolationClause { get; set; }
        [Column] public string ViolationPerson { get; set; }
        [Column] public string AuditMan { get; set; }
        [Column] public string AuditManName { get; set; }
        /// <summary>
        /// IsPass, like SelectYesNo and IsFrame, is bool?, which gives three states: true, false,
        /// and null for a NULL column.
        /// </summary>
        [Column] public bool? IsPass { get; set; }
        [Column] public string AuditResult { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
