/*
 * Adds audit, department, date and budget columns to the FC_ContractManagement entity. Being
 * partial, these members merge with the class's other declaration, so each one maps by property
 * name to a column of dbo.FC_ContractManagement.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The columns the contract management windows (SESRelatedDataContractManage ... 13) add to a file.
    /// </summary>
    public partial class FC_ContractManagement
    {
        [Column] public DateTime? AuditDate { get; set; }
        [Column] public string AuditResult { get; set; }
        [Column] public string BycDept { get; set; }
        [Column] public DateTime? EndDate { get; set; }
        [Column] public DateTime? OccurDate { get; set; }
        [Column] public string RenvetraDept { get; set; }
        [Column] public DateTime? StartDate { get; set; }
        /// <summary>
        /// SupplementedBudget and TotalBudget are separate nullable columns, and nothing here
        /// derives one from the other.
        /// </summary>
        [Column] public decimal? SupplementedBudget { get; set; }
        [Column] public decimal? TotalBudget { get; set; }
    }
}
