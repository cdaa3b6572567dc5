/*
 * Maps dbo.EMC_OneTimeContracts for LINQ to SQL: one one-time contract item with its registration
 * date, assigned people, budget, price scheme, contractor and end date.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A one-time contract.
    /// </summary>
    [Table(Name = "dbo.EMC_OneTimeContracts")]
    public partial class EMC_OneTimeContracts
    {
        [Column(IsPrimaryKey = true)] public string OneTimeContractsId { get; set; }
        [Column] public string ItemNumber { get; set; }
        /// <summary>
        /// DisciplineId, PriceSchemeId and ContractorId are string ids matched by value.
        /// </summary>
        [Column] public string DisciplineId { get; set; }
        [Column] public string ItemName { get; set; }
        [Column] public DateTime? RegistrationDate { get; set; }
        /// <summary>
        /// The people from ContractAdmin to ConstructionEngineer are stored as strings; no
        /// association ties them to users.
        /// </summary>
        [Column] public string ContractAdmin { get; set; }
        [Column] public string CostEngineer { get; set; }
        [Column] public string Buyer { get; set; }
        [Column] public string ProjectManager { get; set; }
        [Column] public string ConstructionManager { get; set; }
        [Column] public string ConstructionEngineer { get; set; }
        /// <summary>
        /// TotalBudget is decimal?; Progress is text, not a number.
        /// </summary>
        [Column] public decimal? TotalBudget { get; set; }
        [Column] public string PriceSchemeId { get; set; }
        [Column] public string ContractorId { get; set; }
        [Column] public string DesignUnits { get; set; }
        [Column] public string Progress { get; set; }
        [Column] public DateTime? EndDate { get; set; }
        [Column] public string Remark { get; set; }
    }
}
