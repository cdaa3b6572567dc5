/*
 * Maps a view of one-time contracts keyed by OneTimeContractsId, with the discipline id next to
 * its name and the people involved given only as names.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The one-time contracts with the names of their discipline, people, price scheme and contractor.
    /// </summary>
    [Table(Name = "dbo.View_EMC_OneTimeContracts")]
    public partial class View_EMC_OneTimeContracts
    {
        [Column(IsPrimaryKey = true)] public string OneTimeContractsId { get; set; }
        [Column] public string ItemNumber { get; set; }
        [Column] public string DisciplineId { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public string ItemName { get; set; }
        /// <summary>
        /// RegistrationDate and EndDate are nullable dates, and range filters on them leave out
        /// rows where the date is null.
        /// </summary>
        [Column] public DateTime? RegistrationDate { get; set; }
        [Column] public string ContractAdminName { get; set; }
        [Column] public string CostEngineerName { get; set; }
        [Column] public string BuyerName { get; set; }
        [Column] public string ProjectManagerName { get; set; }
        [Column] public string ConstructionManagerName { get; set; }
        [Column] public string ConstructionEngineerName { get; set; }
        /// <summary>
        /// TotalBudget is nullable. Summing it in memory with + makes the total null at the first
        /// missing budget, while a LINQ to SQL Sum skips nulls.
        /// </summary>
        [Column] public decimal? TotalBudget { get; set; }
        [Column] public string PriceScheme { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string DesignUnits { get; set; }
        [Column] public string Progress { get; set; }
        [Column] public DateTime? EndDate { get; set; }
        [Column] public string Remark { get; set; }
    }
}
