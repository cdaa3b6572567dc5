/*
 * Adds eight tables to SGGLDB: SES and CPT lists, the SES-report-to-CPT link, CCP lists with their
 * SES entries, file management, and two contract and report views. Each is a deferred query on
 * this context.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<SESList> SESList => GetTable<SESList>();
        public Table<CPTList> CPTList => GetTable<CPTList>();
        public Table<FC_SESReportToCPT> FC_SESReportToCPT => GetTable<FC_SESReportToCPT>();
        public Table<CCP_List> CCP_List => GetTable<CCP_List>();
        public Table<CCP_SESList> CCP_SESList => GetTable<CCP_SESList>();
        public Table<FilesManagement> FilesManagement => GetTable<FilesManagement>();
        public Table<View_FC_ContractManagementLists> View_FC_ContractManagementLists => GetTable<View_FC_ContractManagementLists>();
        public Table<View_FC_Report> View_FC_Report => GetTable<View_FC_Report>();
    }
}
