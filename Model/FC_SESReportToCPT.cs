/*
 * Maps a row of dbo.FC_SESReportToCPT, an SES entry imported for a CPT report, to a LINQ to SQL
 * entity. Many of its columns share names and types with those of FC_SESReport, so a copy between
 * the two can go property by property wherever the names match. Every other column needs its own
 * handling.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A service entry sheet (SES) as imported for a CPT report (SESReportToCPT).
    /// </summary>
    [Table(Name = "dbo.FC_SESReportToCPT")]
    public partial class FC_SESReportToCPT
    {
        /// <summary>
        /// ID is generated by the database. A value set before insert is not sent, and the
        /// generated one is read back into the property after SubmitChanges.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string SES_No { get; set; }
        [Column] public string FO { get; set; }
        [Column] public string Short_Descrption { get; set; }
        [Column] public DateTime? Start_Date { get; set; }
        [Column] public DateTime? End_Date { get; set; }
        [Column] public string Created_by { get; set; }
        [Column] public DateTime? Created_on { get; set; }
        /// <summary>
        /// TECO_Date and TECO_Format are separate nullable date columns. The same holds for the
        /// other raw and _Format date pairs below, and nothing here derives one from the other.
        /// </summary>
        [Column] public DateTime? TECO_Date { get; set; }
        [Column] public DateTime? TECO_Format { get; set; }
        [Column] public string Requisitioner { get; set; }
        [Column] public decimal? Item { get; set; }
        [Column] public string Vendor_Name { get; set; }
        [Column] public decimal? SSR_budget { get; set; }
        [Column] public string Currency { get; set; }
        [Column] public decimal? Contractor_quotation { get; set; }
        [Column] public decimal? SSR_Actual_cost { get; set; }
        [Column] public decimal? Tax_rate { get; set; }
        [Column] public string Changed_by { get; set; }
        [Column] public decimal? Deviation { get; set; }
        [Column] public decimal? Deviation_Percentage { get; set; }
        [Column] public string Long_text { get; set; }
        [Column] public decimal? Work_Order { get; set; }
        [Column] public string Function_location { get; set; }
        [Column] public string Main_work_center { get; set; }
        [Column] public string Work_Center { get; set; }
        [Column] public string Cost_center { get; set; }
        [Column] public string WBS { get; set; }
        [Column] public string Network { get; set; }
        [Column] public DateTime? Claim_sheets_receive { get; set; }
        [Column] public DateTime? CS_REC_Format { get; set; }
        /// <summary>
        /// The durations are stored nullable decimals and are not computed from the dates in this
        /// class.
        /// </summary>
        [Column] public decimal? Contractor_duration { get; set; }
        [Column] public DateTime? Engineer_confirmed_o { get; set; }
        [Column] public DateTime? ENG_CONF_Format { get; set; }
        [Column] public decimal? BoQ_confirmation_dur { get; set; }
        [Column] public DateTime? SES_Confirmed_on { get; set; }
        [Column] public DateTime? SES_CONF_Format { get; set; }
        [Column] public decimal? Settlement_duration { get; set; }
        [Column] public DateTime? Invoiced_on { get; set; }
        [Column] public decimal? Invoice_duration { get; set; }
        [Column] public DateTime? Payment_made_on { get; set; }
        [Column] public decimal? Payment_duration { get; set; }
        /// <summary>
        /// Accepted, Deleted and Blocked are strings, not booleans.
        /// </summary>
        [Column] public string Accepted { get; set; }
        [Column] public string Deleted { get; set; }
        [Column] public string Blocked { get; set; }
        [Column] public DateTime? DateIn { get; set; }
        [Column] public string UserId { get; set; }
    }
}
