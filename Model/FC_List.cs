/*
 * Maps a row of dbo.FC_List, one framework contract list entry, to a LINQ to SQL entity. Each
 * property maps to the column with the same name, so renaming a property changes the column it
 * reads. Budgets are nullable decimals, and the validity and meeting dates are nullable DateTimes.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The framework contract list kept per FO number (FCListEdit).
    /// </summary>
    [Table(Name = "dbo.FC_List")]
    public partial class FC_List
    {
        /// <summary>
        /// The string key is not generated by the database, so it must be set before the row is
        /// inserted.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string FCListId { get; set; }
        [Column] public string No { get; set; }
        [Column] public string ContractTitle { get; set; }
        [Column] public string FO_No { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string Contract_Admin { get; set; }
        [Column] public string Cost_Checker { get; set; }
        [Column] public string Buyer { get; set; }
        [Column] public string Main_Coordinator { get; set; }
        [Column] public string Pricing_Scheme { get; set; }
        [Column] public string Item { get; set; }
        [Column] public string Material_Group { get; set; }
        [Column] public string Purchase_Group { get; set; }
        [Column] public string Cost_Element { get; set; }
        /// <summary>
        /// Several columns resemble those of FC_SESRelatedData but differ in name (ContractTitle
        /// and Contract_Title, Vendor_No and Vendor_NO, OriginalW and Original_WC, Contact_Person
        /// and Contract_Person, Tel and Contract_Tel). Copying between the two must therefore map
        /// each one by hand.
        /// </summary>
        [Column] public string Vendor_No { get; set; }
        [Column] public string Currency { get; set; }
        [Column] public string OriginalW { get; set; }
        [Column] public string Type { get; set; }
        [Column] public string User_Representative { get; set; }
        [Column] public string Applicant { get; set; }
        [Column] public DateTime? Validate_Date { get; set; }
        [Column] public DateTime? Expire_Date { get; set; }
        [Column] public string FC_Status { get; set; }
        [Column] public string Contact_Person { get; set; }
        [Column] public string Tel { get; set; }
        [Column] public decimal? Total_Budget { get; set; }
        /// <summary>
        /// FC_Definition is a string here, while FC_SESRelatedData stores
        /// Proportion_of_FC_Definition as a nullable decimal.
        /// </summary>
        [Column] public string FC_Definition { get; set; }
        [Column] public decimal? Actual_Budget { get; set; }
        [Column] public string Key_Contractor { get; set; }
        /// <summary>
        /// The four meeting dates are independent nullable columns, and nothing here keeps them in
        /// order.
        /// </summary>
        [Column] public DateTime? First_Meeting { get; set; }
        [Column] public DateTime? Second_Meeting { get; set; }
        [Column] public DateTime? Third_Meeting { get; set; }
        [Column] public DateTime? Fourth_Meeting { get; set; }
    }
}
