/*
 * Maps dbo.CCP_SESList for LINQ to SQL: each row is one SES line under a CCP, with the quoted,
 * reviewed, reduced and final amounts as nullable decimals.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A settlement line (an SES) of a CCP.
    /// </summary>
    [Table(Name = "dbo.CCP_SESList")]
    public partial class CCP_SESList
    {
        /// <summary>
        /// Generated by the database on insert and read back after SubmitChanges.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int? CCP_No { get; set; }
        /// <summary>
        /// Non-nullable int: every row needs a value, and a new object holds 0 until it is set.
        /// </summary>
        [Column] public int CCP_Id { get; set; }
        [Column] public string CPT_No { get; set; }
        [Column] public int? CPT_Id { get; set; }
        [Column] public string Ses_No { get; set; }
        [Column] public int? Ses_Id { get; set; }
        [Column] public string Contract_No { get; set; }
        [Column] public int? Contract_Id { get; set; }
        [Column] public string Project_Name { get; set; }
        [Column] public decimal? Contractor_Quotation { get; set; }
        /// <summary>
        /// Money columns are decimal?; lifted arithmetic over them gives null as soon as one
        /// operand is null.
        /// </summary>
        [Column] public decimal? Incl_Tax { get; set; }
        [Column] public decimal? ThirdParty_PriceReview { get; set; }
        [Column] public int? Con_Days { get; set; }
        [Column] public decimal? Reduction { get; set; }
        [Column] public decimal? Reduction_Rate { get; set; }
        [Column] public decimal? Deduction_DeductionRate { get; set; }
        [Column] public decimal? DelayedDeduction { get; set; }
        [Column] public decimal? Final_SettlementAmount { get; set; }
        [Column] public DateTime? Created_Time { get; set; }
        [Column] public string Created_UserId { get; set; }
        [Column] public string Created_UserName { get; set; }
        [Column] public string Created_ChineseName { get; set; }
    }
}
