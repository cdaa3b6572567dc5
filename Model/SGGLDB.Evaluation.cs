/*
 * Adds accessors for score, report, user, contractor and contract entities to SGGLDB; every
 * property calls GetTable<T>() again on each access and stores nothing.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<FC_Score> FC_Score => GetTable<FC_Score>();
        public Table<Score_JournalEvaluation> Score_JournalEvaluation => GetTable<Score_JournalEvaluation>();
        /// <summary>
        /// Entities whose names end in View, or start with View_, are exposed exactly like tables.
        /// A query on any of them runs only when enumerated, for example by ToList or foreach.
        /// </summary>
        public Table<FC_SESReportView> FC_SESReportView => GetTable<FC_SESReportView>();
        public Table<HonestyTimelyView> HonestyTimelyView => GetTable<HonestyTimelyView>();
        public Table<TAR_HonestyTimelyView> TAR_HonestyTimelyView => GetTable<TAR_HonestyTimelyView>();
        public Table<EmailUserView> EmailUserView => GetTable<EmailUserView>();
        public Table<EmailUserLeaderView> EmailUserLeaderView => GetTable<EmailUserLeaderView>();
        public Table<FC_OverviewReport> FC_OverviewReport => GetTable<FC_OverviewReport>();
        public Table<FC_NoEvaluatedUser> FC_NoEvaluatedUser => GetTable<FC_NoEvaluatedUser>();
        public Table<FC_BigDepartEvaRate> FC_BigDepartEvaRate => GetTable<FC_BigDepartEvaRate>();
        /// <summary>
        /// SafetyPerformance has no prefix but is reached the same way.
        /// </summary>
        public Table<SafetyPerformance> SafetyPerformance => GetTable<SafetyPerformance>();
        public Table<View_Contractor_Evaluation> View_Contractor_Evaluation => GetTable<View_Contractor_Evaluation>();
        public Table<View_FC_ContractManagement> View_FC_ContractManagement => GetTable<View_FC_ContractManagement>();
        public Table<View_FC_Contractor> View_FC_Contractor => GetTable<View_FC_Contractor>();
    }
}
