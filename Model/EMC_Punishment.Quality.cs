/*
 * Adds LINQ to SQL column mappings for quality incidents to EMC_Punishment and maps the other
 * tables and views that incident pages read. Because EMC_Punishment is partial, these columns and
 * those in the SES declaration form one entity. Each audit step is a row of EMC_PunishmentAudit
 * tied to an incident by PunishmentId. Two database views are read, one pairing users with
 * incident ids and audit dates, the other flattening incidents for reports, and FC_SESRelatedData
 * gives a contract with its main coordinator. No Association attributes are declared, so all links
 * are joins on matching values.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The columns of a contractor quality incident (Flag "2") and its audit flow (States "0" to "7").
    /// </summary>
    public partial class EMC_Punishment
    {
        [Column] public DateTime? PunishDate { get; set; }
        [Column] public string Description { get; set; }
        [Column] public string Location { get; set; }
        [Column] public string Violation_Inspector { get; set; }
        [Column] public DateTime? CreateDate { get; set; }
        /// <summary>
        /// Flag and States are codes held as strings, so filters compare them with "2" or "0" to
        /// "7" as text.
        /// </summary>
        [Column] public string Flag { get; set; }
        [Column] public string States { get; set; }
        [Column] public string SeType { get; set; }
        [Column] public bool? IsFrame { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string ContractRequester { get; set; }
        [Column] public string PVTRequester { get; set; }
        [Column] public DateTime? MainCoordinatorEndDate { get; set; }
        [Column] public DateTime? UserDepStartDate { get; set; }
        [Column] public string UserDep { get; set; }
        [Column] public string ContractAdmin { get; set; }
        [Column] public string Buyer { get; set; }
        /// <summary>
        /// Pause is nullable; null and false both count as not paused under a == true test.
        /// </summary>
        [Column] public bool? Pause { get; set; }
        /// <summary>
        /// IsPass, AuditMan and AuditResult repeat the names on EMC_PunishmentAudit; the mapping
        /// does not keep them in step with the audit rows.
        /// </summary>
        [Column] public bool? IsPass { get; set; }
        [Column] public string AuditMan { get; set; }
        [Column] public string AuditResult { get; set; }
    }

    /// <summary>
    /// One step of an incident's audit: who (a user id, a department id or "SSR"), when, passed or not, why.
    /// </summary>
    [Table(Name = "dbo.EMC_PunishmentAudit")]
    public partial class EMC_PunishmentAudit
    {
        /// <summary>
        /// String key assigned by the caller; each audit step is its own row.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string AuditId { get; set; }
        [Column] public string PunishmentId { get; set; }
        /// <summary>
        /// A plain string, so a join to users only matches the steps that hold a user id.
        /// </summary>
        [Column] public string AuditMan { get; set; }
        [Column] public DateTime? AuditDate { get; set; }
        [Column] public bool? IsPass { get; set; }
        [Column] public string AuditResult { get; set; }
    }

    /// <summary>
    /// Users and the incidents they audited: the receivers of the incident mails.
    /// </summary>
    [Table(Name = "dbo.View_EMail_UserTo")]
    public partial class View_EMail_UserTo
    {
        /// <summary>
        /// Key used by LINQ to SQL to track view rows; the view also carries PunishmentId and
        /// AuditDate to filter by incident.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string UserId { get; set; }
        [Column] public string ChineseName { get; set; }
        [Column] public string Email { get; set; }
        [Column] public string PunishmentId { get; set; }
        [Column] public DateTime? AuditDate { get; set; }
    }

    /// <summary>
    /// The quality incidents with their contract and people (IncidentInvestigationReport).
    /// </summary>
    [Table(Name = "dbo.View_EMC_PunishmentReport")]
    public partial class View_EMC_PunishmentReport
    {
        [Column(IsPrimaryKey = true)] public string PunishmentId { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string Original_WC { get; set; }
        [Column] public string SeType { get; set; }
        [Column] public DateTime? PunishDate { get; set; }
        [Column] public string Location { get; set; }
        [Column] public string Description { get; set; }
        [Column] public string ViolationDegree { get; set; }
        [Column] public string IndividualPerson { get; set; }
        /// <summary>
        /// Company and Individual are nullable decimal amounts, named like the columns on
        /// EMC_Punishment.
        /// </summary>
        [Column] public decimal? Company { get; set; }
        [Column] public decimal? Individual { get; set; }
        [Column] public string Violation_InspectorName { get; set; }
        [Column] public string Violation_InspectorDepart { get; set; }
        [Column] public string DepartLeaderName { get; set; }
        [Column] public string Main_CoordinatorName { get; set; }
        [Column] public string MCDpartment { get; set; }
        [Column] public string UserDepName { get; set; }
        [Column] public string ContractAdminName { get; set; }
        [Column] public string ViolationRelatedSes { get; set; }
        [Column] public string SES_No { get; set; }
        [Column] public DateTime? CompletionDate { get; set; }
        [Column] public string States { get; set; }
        [Column] public string SSRAdminName { get; set; }
        [Column] public DateTime? SSRStaratDate { get; set; }
        [Column] public DateTime? SSREndDate { get; set; }
        /// <summary>
        /// Stay days are int? values supplied by the view; nothing here derives them from the start
        /// and end dates.
        /// </summary>
        [Column] public int? SSRStayDays { get; set; }
        [Column] public DateTime? MainCoordinatorStartDate { get; set; }
        [Column] public DateTime? MainCoordinatorEndDate { get; set; }
        [Column] public int? MainCoordinatorStayDays { get; set; }
        [Column] public DateTime? UserDepStartDate { get; set; }
        [Column] public DateTime? UserDepEndDate { get; set; }
        [Column] public int? UserDepStayDays { get; set; }
    }

    /// <summary>
    /// A contract (FO) with its main coordinator: the part the quality incident pages read.
    /// </summary>
    [Table(Name = "dbo.FC_SESRelatedData")]
    public partial class FC_SESRelatedData
    {
        /// <summary>
        /// The database assigns ID on insert; EMC_Contractor_Qualification.FoId holds this value.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string Contractor { get; set; }
        /// <summary>
        /// A plain string; the report view carries a separate Main_CoordinatorName column.
        /// </summary>
        [Column] public string Main_Coordinator { get; set; }
    }
}
