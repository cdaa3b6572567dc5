/*
 * Adds the HJGL accessors to SGGLDB, along with AuditFlowApprove and Project_SysSet, each property
 * calling GetTable<T>() on every read. A LINQ query joining two of these from the same SGGLDB
 * instance is translated into one SQL statement. Mixing tables from two instances in one query
 * throws instead.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<HJGL_BO_Batch> HJGL_BO_Batch => GetTable<HJGL_BO_Batch>();
        public Table<HJGL_BO_BatchDetail> HJGL_BO_BatchDetail => GetTable<HJGL_BO_BatchDetail>();
        /// <summary>
        /// HJGL_CH_TrustItem and HJGL_CH_Trust are separate tables, so reading a trust with its
        /// items takes either two queries or one join over both accessors.
        /// </summary>
        public Table<HJGL_CH_TrustItem> HJGL_CH_TrustItem => GetTable<HJGL_CH_TrustItem>();
        public Table<HJGL_CH_Trust> HJGL_CH_Trust => GetTable<HJGL_CH_Trust>();
        public Table<HJGL_CH_RepairItem> HJGL_CH_RepairItem => GetTable<HJGL_CH_RepairItem>();
        public Table<HJGL_WeldingProcedure_WeldHotProcessCard> HJGL_WeldingProcedure_WeldHotProcessCard => GetTable<HJGL_WeldingProcedure_WeldHotProcessCard>();
        public Table<HJGL_WeldingProcedure_WeldingProcessCard> HJGL_WeldingProcedure_WeldingProcessCard => GetTable<HJGL_WeldingProcedure_WeldingProcessCard>();
        public Table<HJGL_PW_ProcedureImageManage> HJGL_PW_ProcedureImageManage => GetTable<HJGL_PW_ProcedureImageManage>();
        public Table<HJGL_WeldingProcedure_WeldRepairCard> HJGL_WeldingProcedure_WeldRepairCard => GetTable<HJGL_WeldingProcedure_WeldRepairCard>();
        public Table<HJGL_PW_WeldingProcedure> HJGL_PW_WeldingProcedure => GetTable<HJGL_PW_WeldingProcedure>();
        public Table<HJGL_WeldingProcedure_MatchedProcedureMaterial> HJGL_WeldingProcedure_MatchedProcedureMaterial => GetTable<HJGL_WeldingProcedure_MatchedProcedureMaterial>();
        public Table<HJGL_View_BatchTree> HJGL_View_BatchTree => GetTable<HJGL_View_BatchTree>();
        public Table<HJGL_CH_Repair> HJGL_CH_Repair => GetTable<HJGL_CH_Repair>();
        /// <summary>
        /// AuditFlowApprove carries no HJGL_ prefix but is exposed in this group the same way.
        /// </summary>
        public Table<AuditFlowApprove> AuditFlowApprove => GetTable<AuditFlowApprove>();
        /// <summary>
        /// HJGL_View_ entities are read through Table&lt;T&gt; like the tables. Whether
        /// SubmitChanges can write to one depends on the database object it maps to, not on this
        /// accessor.
        /// </summary>
        public Table<HJGL_View_CH_TrustItem> HJGL_View_CH_TrustItem => GetTable<HJGL_View_CH_TrustItem>();
        public Table<HJGL_HotProess> HJGL_HotProess => GetTable<HJGL_HotProess>();
        public Table<HJGL_CH_RepairItemRecord> HJGL_CH_RepairItemRecord => GetTable<HJGL_CH_RepairItemRecord>();
        public Table<HJGL_BO_PreWeldReportMain> HJGL_BO_PreWeldReportMain => GetTable<HJGL_BO_PreWeldReportMain>();
        public Table<HJGL_BO_QualityRating> HJGL_BO_QualityRating => GetTable<HJGL_BO_QualityRating>();
        public Table<HJGL_BO_QualityRatingRepair> HJGL_BO_QualityRatingRepair => GetTable<HJGL_BO_QualityRatingRepair>();
        public Table<HJGL_BS_SchTab> HJGL_BS_SchTab => GetTable<HJGL_BS_SchTab>();
        public Table<HJGL_CH_HardTestReportItem> HJGL_CH_HardTestReportItem => GetTable<HJGL_CH_HardTestReportItem>();
        public Table<HJGL_CH_HotProessResult> HJGL_CH_HotProessResult => GetTable<HJGL_CH_HotProessResult>();
        /// <summary>
        /// HJGL_CH_HotProessTrustItem is its own entity type; PV_View_CH_HotProessTrustItem,
        /// despite the similar name, is a different type and is not returned by this property.
        /// </summary>
        public Table<HJGL_CH_HotProessTrustItem> HJGL_CH_HotProessTrustItem => GetTable<HJGL_CH_HotProessTrustItem>();
        public Table<HJGL_View_CH_HardTestResult> HJGL_View_CH_HardTestResult => GetTable<HJGL_View_CH_HardTestResult>();
        public Table<HJGL_View_CH_HotProessResult> HJGL_View_CH_HotProessResult => GetTable<HJGL_View_CH_HotProessResult>();
        public Table<HJGL_View_CH_HotProessTrustItem> HJGL_View_CH_HotProessTrustItem => GetTable<HJGL_View_CH_HotProessTrustItem>();
        public Table<HJGL_View_CH_RepairItemRecord> HJGL_View_CH_RepairItemRecord => GetTable<HJGL_View_CH_RepairItemRecord>();
        public Table<HJGL_View_JointInfo> HJGL_View_JointInfo => GetTable<HJGL_View_JointInfo>();
        public Table<View_HotProessItem> View_HotProessItem => GetTable<View_HotProessItem>();
        public Table<HJGL_BS_Component> HJGL_BS_Component => GetTable<HJGL_BS_Component>();
        public Table<HJGL_BS_MaterialStandard> HJGL_BS_MaterialStandard => GetTable<HJGL_BS_MaterialStandard>();
        public Table<HJGL_BS_Service> HJGL_BS_Service => GetTable<HJGL_BS_Service>();
        /// <summary>
        /// Returns the dbo.Project_SysSet mapping keyed by SysSetId. For example,
        /// db.Project_SysSet.Where(s =&gt; s.ProjectId == id) returns one project's settings, and
        /// adding a second object with a SysSetId already tracked by this instance fails at
        /// SubmitChanges with a duplicate key error.
        /// </summary>
        public Table<Project_SysSet> Project_SysSet => GetTable<Project_SysSet>();
        public Table<HJGL_View_MatchedProcedureMaterial> HJGL_View_MatchedProcedureMaterial => GetTable<HJGL_View_MatchedProcedureMaterial>();
        public Table<HJGL_View_WeldRepairCard> HJGL_View_WeldRepairCard => GetTable<HJGL_View_WeldRepairCard>();
    }
}
