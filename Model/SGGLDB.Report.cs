/*
 * Adds thirteen report types to SGGLDB, covering documentation status, permits, concerns, FCR,
 * jobs, project lists, closure, takeover and project cost. If one of these types has no
 * IsPrimaryKey column, LINQ to SQL still reads it but throws on any insert, update or delete
 * submitted through SubmitChanges.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<View_Report_DocumentationStatusMC> View_Report_DocumentationStatusMC => GetTable<View_Report_DocumentationStatusMC>();
        /// <summary>
        /// VIEW_Report_Overview differs in letter case from the other View_ names. C# names are
        /// case sensitive, so it must be written exactly so.
        /// </summary>
        public Table<VIEW_Report_Overview> VIEW_Report_Overview => GetTable<VIEW_Report_Overview>();
        public Table<View_Report_Permit_PressurePipingVesse> View_Report_Permit_PressurePipingVesse => GetTable<View_Report_Permit_PressurePipingVesse>();
        public Table<View_Report_PermitGeneral> View_Report_PermitGeneral => GetTable<View_Report_PermitGeneral>();
        public Table<View_ConcernReport> View_ConcernReport => GetTable<View_ConcernReport>();
        public Table<View_FCR_Report> View_FCR_Report => GetTable<View_FCR_Report>();
        public Table<View_Job_List> View_Job_List => GetTable<View_Job_List>();
        public Table<View_ProjectListReport> View_ProjectListReport => GetTable<View_ProjectListReport>();
        public Table<View_Project_Closure_Report> View_Project_Closure_Report => GetTable<View_Project_Closure_Report>();
        public Table<View_Report_DocumentationStatusIFC> View_Report_DocumentationStatusIFC => GetTable<View_Report_DocumentationStatusIFC>();
        public Table<View_Report_DocumentationStatusMC_OUT> View_Report_DocumentationStatusMC_OUT => GetTable<View_Report_DocumentationStatusMC_OUT>();
        public Table<View_Report_DocumentationTakeoverReport> View_Report_DocumentationTakeoverReport => GetTable<View_Report_DocumentationTakeoverReport>();
        public Table<View_Report_ProjectCostReport> View_Report_ProjectCostReport => GetTable<View_Report_ProjectCostReport>();
    }
}
