/*
 * Maps the dbo.SSR table to this entity, with one string key and nullable dates, counts and flags.
 * Each property maps to the column of the same name.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A service sheet (SES) and its return.
    /// </summary>
    [Table(Name = "dbo.SSR")]
    public partial class SSR
    {
        /// <summary>
        /// SSRId is the identity key, and updates and deletes find the row by it. It must be set
        /// before insert, because changing it on a tracked entity makes LINQ to SQL throw.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string SSRId { get; set; }
        [Column] public string SES_No { get; set; }
        [Column] public string WorkOrder { get; set; }
        [Column] public string Op { get; set; }
        [Column] public string Network { get; set; }
        [Column] public string Nop { get; set; }
        [Column] public string RequisitionerId { get; set; }
        [Column] public string RequisitionerName { get; set; }
        [Column] public string DepartmentId { get; set; }
        [Column] public string DepartmentName { get; set; }
        [Column] public DateTime? SubmmisionDate { get; set; }
        [Column] public DateTime? ReturnDate { get; set; }
        [Column] public DateTime? CompletionDate { get; set; }
        [Column] public string ContractNo { get; set; }
        [Column] public string Address { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public DateTime? InputDate { get; set; }
        [Column] public int? NotRetrunDuration { get; set; }
        [Column] public string ContractAdmin { get; set; }
        /// <summary>
        /// IsRetruned is a nullable flag, so a query on IsRetruned == false leaves out rows where
        /// it is null.
        /// </summary>
        [Column] public bool? IsRetruned { get; set; }
        [Column] public int? RetrunDuration { get; set; }
        /// <summary>"Returned" once the sheet has a return date, else "Not Returned" (kept by SSRService; the list filters on it).</summary>
        [Column] public string ReturnStatus { get; set; }
    }
}
