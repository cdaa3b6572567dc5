/*
 * Adds seven Table properties to the SGGLDB context for check-result, testing-report,
 * remake-reason, test-package and hard-test types. Each access calls GetTable, which returns a
 * query over this context, so nothing reaches the database until the query is enumerated.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<View_CheckResultsSummaryTree> View_CheckResultsSummaryTree => GetTable<View_CheckResultsSummaryTree>();
        public Table<HJGL_CH_TestingReportPrint> HJGL_CH_TestingReportPrint => GetTable<HJGL_CH_TestingReportPrint>();
        public Table<HJGL_BO_RemakeReason> HJGL_BO_RemakeReason => GetTable<HJGL_BO_RemakeReason>();
        public Table<HJGL_TP_TestPackage> HJGL_TP_TestPackage => GetTable<HJGL_TP_TestPackage>();
        public Table<HJGL_View_CheckResult> HJGL_View_CheckResult => GetTable<HJGL_View_CheckResult>();
        public Table<HJGL_View_ReCheckRecordPrint> HJGL_View_ReCheckRecordPrint => GetTable<HJGL_View_ReCheckRecordPrint>();
        public Table<HJGL_CH_HardTestReport> HJGL_CH_HardTestReport => GetTable<HJGL_CH_HardTestReport>();
    }
}
