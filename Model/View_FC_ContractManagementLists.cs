/*
 * Maps rows of dbo.View_FC_ContractManagementLists for LINQ to SQL reads, filling each property
 * from the view column of the same name. Only FileId is marked as the key, so nothing here
 * requires FC_ID or FO_NO to be unique.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The contract management files with their file type (SESRelatedData export).
    /// </summary>
    [Table(Name = "dbo.View_FC_ContractManagementLists")]
    public partial class View_FC_ContractManagementLists
    {
        /// <summary>
        /// The identity key: within one tracking DataContext, rows sharing a FileId resolve to one
        /// object, so the view must yield a unique value here.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string FileId { get; set; }
        [Column] public int? FC_ID { get; set; }
        [Column] public string FileTypeId { get; set; }
        [Column] public string FileTypeCode { get; set; }
        [Column] public string FileName { get; set; }
        [Column] public string UploadMan { get; set; }
        [Column] public DateTime? UploadDate { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string AttachUrl { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string ContractorType { get; set; }
        [Column] public string PreviousFO { get; set; }
        [Column] public string UploadManName { get; set; }
        /// <summary>
        /// The budget amounts are decimal?, so a NULL reads as null, and TotalBudget is taken as
        /// the view gives it; no sum is done here.
        /// </summary>
        [Column] public decimal? InitialBudget { get; set; }
        [Column] public decimal? SupplementedBudget { get; set; }
        [Column] public decimal? TotalBudget { get; set; }
        [Column] public decimal? CurrentAllocation { get; set; }
        [Column] public DateTime? StartDate { get; set; }
        [Column] public DateTime? EndDate { get; set; }
        [Column] public DateTime? AuditDate { get; set; }
        [Column] public string AuditResult { get; set; }
        [Column] public DateTime? OccurDate { get; set; }
        [Column] public string RenvetraDeptName { get; set; }
    }
}
