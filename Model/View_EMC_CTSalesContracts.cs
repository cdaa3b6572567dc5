/*
 * Maps a view of CT sales contracts keyed by CTSalesContractsId, with the DeptOfRevenue and
 * ConfirmedBy ids paired with their name columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The CT sales contracts with their term and the names of their departments.
    /// </summary>
    [Table(Name = "dbo.View_EMC_CTSalesContracts")]
    public partial class View_EMC_CTSalesContracts
    {
        [Column(IsPrimaryKey = true)] public string CTSalesContractsId { get; set; }
        [Column] public string ContractNumber { get; set; }
        [Column] public string ContractTitle { get; set; }
        [Column] public string Customer { get; set; }
        [Column] public string CustomerNum { get; set; }
        [Column] public string PriceType { get; set; }
        [Column] public string ServiceType { get; set; }
        /// <summary>
        /// ContractPrice is the only numeric column and is nullable. VAT and ContractTerm are text,
        /// so any tax or term arithmetic has to parse them first.
        /// </summary>
        [Column] public decimal? ContractPrice { get; set; }
        [Column] public string VAT { get; set; }
        [Column] public string ContractTerm { get; set; }
        [Column] public string Status { get; set; }
        [Column] public string DeptOfRevenue { get; set; }
        [Column] public string DeptOfRevenueName { get; set; }
        [Column] public string ConfirmedBy { get; set; }
        [Column] public string ConfirmedByName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
