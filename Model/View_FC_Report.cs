/*
 * Maps rows of dbo.View_FC_Report for LINQ to SQL queries, each property filled from the view
 * column of the same name. Money columns are decimal?, while the rate, volume and trend columns
 * are string, so those reach callers as text rather than numbers. Nothing in the class computes a
 * figure: UnusedBudget and the deviations come as the view returns them.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The contracts with their budget, cost and volume figures (SESRelatedData's FO report export).
    /// </summary>
    [Table(Name = "dbo.View_FC_Report")]
    public partial class View_FC_Report
    {
        /// <summary>
        /// An int key, so a NULL in that column can't be materialized, and within one tracking
        /// DataContext rows with the same ID return one shared object.
        /// </summary>
        [Column(IsPrimaryKey = true)] public int ID { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string FC_Status { get; set; }
        [Column] public string ConstRecords { get; set; }
        [Column] public string DisciplineId { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public string ContractorId { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string Contract_AdminId { get; set; }
        [Column] public string Contract_Admin { get; set; }
        [Column] public string Buyer { get; set; }
        [Column] public string Main_CoordinatorId { get; set; }
        [Column] public string Main_Coordinator { get; set; }
        [Column] public string MCDept { get; set; }
        [Column] public decimal? Budget { get; set; }
        [Column] public decimal? Actual_Cost { get; set; }
        [Column] public decimal? Commitment { get; set; }
        [Column] public decimal? Spending_commitment { get; set; }
        [Column] public DateTime? Validate_Date { get; set; }
        [Column] public DateTime? Expire_Date { get; set; }
        [Column] public decimal? UnusedBudget { get; set; }
        [Column] public string UnusedBudgetRate { get; set; }
        [Column] public string Volume_Allocation { get; set; }
        [Column] public string Target_Volume { get; set; }
        [Column] public string Actual_Volume { get; set; }
        [Column] public string Volume_Deviation { get; set; }
        [Column] public string Volume_allocation_deviation { get; set; }
        [Column] public string Budget_Running_out { get; set; }
        [Column] public string Budget_progress_VS_Time { get; set; }
    }
}
