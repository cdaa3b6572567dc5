/*
 * Adds the import columns of an SES entry to the FC_SESReport entity, which maps to
 * dbo.FC_SESReport: descriptions, dates, costs, durations and status fields. Being partial, these
 * members merge with the declaration that holds the key ID and the table. Each maps to the column
 * with the same name as the property. Dates and amounts are nullable, so a missing value maps to
 * NULL.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The rest of an SES entry's columns: those the SES report import, edit and export read and write.
    /// </summary>
    public partial class FC_SESReport
    {
        /// <summary>
        /// Property names are the column names, so Short_Descrption and the other spellings must
        /// match the table exactly, and renaming one breaks its mapping.
        /// </summary>
        [Column] public string Short_Descrption { get; set; }
        [Column] public DateTime? Start_Date { get; set; }
        [Column] public DateTime? End_Date { get; set; }
        [Column] public string Created_by { get; set; }
        [Column] public DateTime? Created_on { get; set; }
        [Column] public DateTime? TECO_Format { get; set; }
        /// <summary>
        /// Item is a nullable decimal here, unlike the string Item of FC_SESRelatedData.
        /// </summary>
        [Column] public decimal? Item { get; set; }
        [Column] public string Vendor_Name { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public decimal? SSR_budget { get; set; }
        [Column] public string Currency { get; set; }
        [Column] public decimal? Contractor_quotation { get; set; }
        [Column] public decimal? SSR_Actual_cost { get; set; }
        [Column] public string Cost_checker { get; set; }
        [Column] public decimal? Tax_rate { get; set; }
        [Column] public string Changed_by { get; set; }
        /// <summary>
        /// Deviation and Deviation_Percentage are stored values; nothing in the class computes them
        /// from the budget or cost columns.
        /// </summary>
        [Column] public decimal? Deviation { get; set; }
        [Column] public decimal? Deviation_Percentage { get; set; }
        [Column] public string Overrun { get; set; }
        [Column] public string Long_text { get; set; }
        [Column] public string Function_location { get; set; }
        [Column] public string Main_work_center { get; set; }
        [Column] public string Cost_center { get; set; }
        [Column] public string WBS { get; set; }
        /// <summary>
        /// TODAY holds whatever date was written to it and does not follow the current date.
        /// </summary>
        [Column] public DateTime? TODAY { get; set; }
        [Column] public DateTime? CS_REC_Format { get; set; }
        /// <summary>
        /// The No_..._to_today columns are strings, while the nearby duration columns are nullable
        /// decimals.
        /// </summary>
        [Column] public string No_SUBM_To_today { get; set; }
        [Column] public decimal? Contractor_duration { get; set; }
        [Column] public DateTime? Engineer_confirmed_o { get; set; }
        [Column] public DateTime? ENG_CONF_Format { get; set; }
        [Column] public string No_BoQ_CONF_to_today { get; set; }
        [Column] public decimal? BoQ_confirmation_dur { get; set; }
        [Column] public DateTime? SES_Confirmed_on { get; set; }
        [Column] public DateTime? SES_CONF_Format { get; set; }
        [Column] public string No_SES_to_today { get; set; }
        [Column] public decimal? Settlement_duration { get; set; }
        [Column] public DateTime? Invoiced_on { get; set; }
        [Column] public decimal? Invoice_duration { get; set; }
        [Column] public DateTime? Payment_made_on { get; set; }
        [Column] public decimal? Payment_duration { get; set; }
        [Column] public string Remark1 { get; set; }
        /// <summary>
        /// Accepted is a string column, as are Deleted and Blocked in the other partial, so tests
        /// on them compare text rather than booleans.
        /// </summary>
        [Column] public string Accepted { get; set; }
        [Column] public DateTime? DateIn { get; set; }
        [Column] public string Dep { get; set; }
        [Column] public string Section { get; set; }
        [Column] public decimal? Reduced_by_quantity { get; set; }
        [Column] public string User_field { get; set; }
    }
}
