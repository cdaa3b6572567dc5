/*
 * Exposes the hard-test result table and two hard-test report types, each as a fresh query over
 * the SGGLDB context.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<HJGL_CH_HardTestResult> HJGL_CH_HardTestResult => GetTable<HJGL_CH_HardTestResult>();
        public Table<HJGL_View_CH_HardTestReport> HJGL_View_CH_HardTestReport => GetTable<HJGL_View_CH_HardTestReport>();
        public Table<HJGL_View_CH_HardTestReportItem> HJGL_View_CH_HardTestReportItem => GetTable<HJGL_View_CH_HardTestReportItem>();
    }
}
