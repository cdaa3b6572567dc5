/*
 * Adds nineteen tables to SGGLDB for three families of contract lists, signed contracts and
 * contract management, plus contractor qualification, standard templates, SSR sheets, contract,
 * contractor and punishment views and the SES report. The three families follow the same list,
 * signed and management pattern, but each member is a separate entity type with its own table.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<FC_List> FC_List => GetTable<FC_List>();
        public Table<FC_SignedContracts> FC_SignedContracts => GetTable<FC_SignedContracts>();
        public Table<FC_ContractManagement> FC_ContractManagement => GetTable<FC_ContractManagement>();
        public Table<EMC_OneTimeContracts> EMC_OneTimeContracts => GetTable<EMC_OneTimeContracts>();
        public Table<EMC_OneTimeSignedContracts> EMC_OneTimeSignedContracts => GetTable<EMC_OneTimeSignedContracts>();
        public Table<EMC_OneTimeContractManagement> EMC_OneTimeContractManagement => GetTable<EMC_OneTimeContractManagement>();
        public Table<EMC_CTSalesContracts> EMC_CTSalesContracts => GetTable<EMC_CTSalesContracts>();
        public Table<EMC_CTSalesSignedContracts> EMC_CTSalesSignedContracts => GetTable<EMC_CTSalesSignedContracts>();
        public Table<EMC_CTSalesContractManagement> EMC_CTSalesContractManagement => GetTable<EMC_CTSalesContractManagement>();
        public Table<EMC_Contractor_Qualification> EMC_Contractor_Qualification => GetTable<EMC_Contractor_Qualification>();
        /// <summary>
        /// StandardTemplate maps to dbo.StandardTemplate and SSR to dbo.SSR through their Table
        /// attributes. The property sharing its type's name is legal C#, and in type positions such
        /// as Table&lt;SSR&gt; the name still resolves to the type.
        /// </summary>
        public Table<StandardTemplate> StandardTemplate => GetTable<StandardTemplate>();
        public Table<SSR> SSR => GetTable<SSR>();
        public Table<View_EMC_OneTimeContracts> View_EMC_OneTimeContracts => GetTable<View_EMC_OneTimeContracts>();
        public Table<View_EMC_CTSalesContracts> View_EMC_CTSalesContracts => GetTable<View_EMC_CTSalesContracts>();
        public Table<View_Contractor_DropDownValue> View_Contractor_DropDownValue => GetTable<View_Contractor_DropDownValue>();
        public Table<View_FC_SESRelatedData> View_FC_SESRelatedData => GetTable<View_FC_SESRelatedData>();
        public Table<View_EMC_Punishment> View_EMC_Punishment => GetTable<View_EMC_Punishment>();
        public Table<View_EMC_Que_Punishment> View_EMC_Que_Punishment => GetTable<View_EMC_Que_Punishment>();
        /// <summary>
        /// For types with a primary key, rows already loaded are cached by key in this context, so
        /// a second query returns the same objects for the same keys rather than fresh copies.
        /// </summary>
        public Table<FC_SESReport> FC_SESReport => GetTable<FC_SESReport>();
    }
}
