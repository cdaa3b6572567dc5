/*
 * Maps dbo.CPTList for LINQ to SQL: one CPT report per row, holding the contract, contractor
 * names, price scheme, dates, amounts and sign-off names as plain columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A CPT report (contract payment transfer) of one contract (FO), made from its SES entries.
    /// </summary>
    [Table(Name = "dbo.CPTList")]
    public partial class CPTList
    {
        /// <summary>
        /// The database assigns ID on insert; LINQ to SQL reads it back after SubmitChanges.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string CPT_No { get; set; }
        [Column] public string Contract_No { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string ContractorEng { get; set; }
        [Column] public string ContractorCN { get; set; }
        [Column] public string FC_Desctription { get; set; }
        [Column] public string FC_Price_Scheme { get; set; }
        [Column] public DateTime? FC_Start_Date { get; set; }
        [Column] public DateTime? FC_End_Date { get; set; }
        [Column] public string CA { get; set; }
        [Column] public string Currency { get; set; }
        /// <summary>
        /// Tax and Net_Amount are decimal?, but Tax_Amount is a string, so it needs parsing before
        /// any arithmetic.
        /// </summary>
        [Column] public decimal? Tax { get; set; }
        [Column] public decimal? Net_Amount { get; set; }
        [Column] public string Tax_Amount { get; set; }
        [Column] public string CT_Director { get; set; }
        [Column] public string CT_GM { get; set; }
        [Column] public string Comment { get; set; }
        [Column] public DateTime? Report_Date { get; set; }
        [Column] public string UserId { get; set; }
        /// <summary>
        /// Last_Payment is text, not a number or date.
        /// </summary>
        [Column] public string Last_Payment { get; set; }
    }
}
