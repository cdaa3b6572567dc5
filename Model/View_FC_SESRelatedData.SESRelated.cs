/*
 * Adds further column mappings to the partial class View_FC_SESRelatedData. The compiler merges
 * them with the declarations in View_FC_SESRelatedData.cs and View_FC_SESRelatedData.Report.cs, so
 * the [Table] attribute and the ID key declared there cover these properties too. Each property
 * takes the view column of its own name, and a property name repeated across the parts won't
 * compile. Value types are nullable, so NULL columns read as null.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The rest of the view's columns: those the SES related data list, its exports and the CPT import read.
    /// </summary>
    public partial class View_FC_SESRelatedData
    {
        [Column] public decimal? Actual_Budget { get; set; }
        [Column] public string Allocation { get; set; }
        [Column] public string Buyer { get; set; }
        [Column] public string Connectedtransaction { get; set; }
        [Column] public string ConstRecords { get; set; }
        [Column] public string Contract_AdminId { get; set; }
        [Column] public string Contract_Person { get; set; }
        [Column] public string Contract_Tel { get; set; }
        [Column] public string ContractorId { get; set; }
        [Column] public string Contractor_Eng { get; set; }
        [Column] public string Contraor_CN { get; set; }
        [Column] public string Cost_Checker { get; set; }
        [Column] public string Cost_Element { get; set; }
        [Column] public string Currency { get; set; }
        [Column] public string DisciplineCategory { get; set; }
        [Column] public string DisciplineId { get; set; }
        [Column] public string Email { get; set; }
        /// <summary>
        /// ExceedLimit is int?, so a NULL reads as null, not 0, and comparisons on it in C# must
        /// allow for that.
        /// </summary>
        [Column] public int? ExceedLimit { get; set; }
        [Column] public DateTime? Expire_Date { get; set; }
        [Column] public string FOType { get; set; }
        [Column] public string FOTypeId { get; set; }
        [Column] public string Item { get; set; }
        [Column] public string MainHead { get; set; }
        [Column] public string MainHeadContact { get; set; }
        [Column] public string Main_CoordinatorId { get; set; }
        [Column] public string Material_Group { get; set; }
        [Column] public string Pricing_Scheme { get; set; }
        [Column] public string Pricing_SchemeId { get; set; }
        [Column] public string ProjectManager { get; set; }
        [Column] public string ProjectManagerContact { get; set; }
        [Column] public string Purchase_Group { get; set; }
        /// <summary>
        /// RemainingDuration is string, not a number, so it arrives as text from the view.
        /// </summary>
        [Column] public string RemainingDuration { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string SafetyOfficer { get; set; }
        [Column] public string SafetyOfficerContact { get; set; }
        [Column] public DateTime? Validate_Date { get; set; }
        [Column] public string Vendor_NO { get; set; }
        /// <summary>
        /// VolumeAllocation is decimal? here, while the Allocation column is string.
        /// </summary>
        [Column] public decimal? VolumeAllocation { get; set; }
        [Column] public string Contract_Title { get; set; }
    }
}
