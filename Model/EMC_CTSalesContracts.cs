/*
 * Maps dbo.EMC_CTSalesContracts for LINQ to SQL: one sales contract per row with customer, price
 * type, service type, price, tax, term and status.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A CT sales contract.
    /// </summary>
    [Table(Name = "dbo.EMC_CTSalesContracts")]
    public partial class EMC_CTSalesContracts
    {
        [Column(IsPrimaryKey = true)] public string CTSalesContractsId { get; set; }
        [Column] public string ContractNumber { get; set; }
        [Column] public string ContractTitle { get; set; }
        [Column] public string Customer { get; set; }
        [Column] public string CustomerNum { get; set; }
        [Column] public string PriceType { get; set; }
        [Column] public string ServiceType { get; set; }
        /// <summary>
        /// ContractPrice is decimal? while VAT is a string, so the two cannot be multiplied without
        /// parsing VAT first.
        /// </summary>
        [Column] public decimal? ContractPrice { get; set; }
        [Column] public string VAT { get; set; }
        /// <summary>
        /// Term start and end are both nullable; the mapping does not require the end to fall after
        /// the start.
        /// </summary>
        [Column] public DateTime? ContractTermStart { get; set; }
        [Column] public DateTime? ContractTermEnd { get; set; }
        [Column] public string Status { get; set; }
        [Column] public string DeptOfRevenue { get; set; }
        [Column] public string ConfirmedBy { get; set; }
        [Column] public string Remark { get; set; }
    }
}
