/*
 * Maps dbo.CCP_List for LINQ to SQL: one CCP row with its contract, contractor, buyer and budget
 * data held as plain columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A CCP (contract completion payment) of a contract.
    /// </summary>
    [Table(Name = "dbo.CCP_List")]
    public partial class CCP_List
    {
        /// <summary>
        /// IsDbGenerated: the database assigns ID on insert, LINQ to SQL leaves it out of the
        /// INSERT and reads it back after SubmitChanges.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        /// <summary>
        /// CCP_No is a separate nullable number, distinct from the generated ID.
        /// </summary>
        [Column] public int? CCP_No { get; set; }
        [Column] public string CPT_No { get; set; }
        [Column] public string Contract_No { get; set; }
        [Column] public int? Contract_Id { get; set; }
        [Column] public string Contractor_CN { get; set; }
        [Column] public string Contractor_Eng { get; set; }
        [Column] public string Contract_Title { get; set; }
        [Column] public string Pricing_Method { get; set; }
        [Column] public DateTime? Created_Time { get; set; }
        [Column] public string Created_UserId { get; set; }
        [Column] public string Created_UserName { get; set; }
        [Column] public string Buyer { get; set; }
        [Column] public decimal? Contract_Budget { get; set; }
        [Column] public string Contract_Type { get; set; }
        [Column] public string Payment_Term { get; set; }
        [Column] public string Vendor_Code { get; set; }
    }
}
