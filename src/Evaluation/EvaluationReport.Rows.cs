/*
 * Row types for the evaluation report page, plus the check that decides whether its export buttons
 * show. Each class is a set of settable properties named after result columns, so rows can be
 * filled by matching column names. Most values are strings, so callers must parse numbers or flags
 * themselves. The only logic here hides both export buttons when the current user lacks the
 * "Export" button right.
 */
using System;
using System.Collections.Generic;

namespace FineUIPro.Web.Evaluation
{
    public partial class EvaluationReport : PageBase
    {
        /// <summary>
        /// One row of FN_NoEvaluationUsersReport (columns by the same names), and one row of the not-evaluated-users grid.
        /// </summary>
        public class NoEvaluationUsers
        {
            public string FoGuid { get; set; }
            public string Contract_No { get; set; }
            public string NotEvaluatedFoNo { get; set; }
            public string Evaluate_UserName { get; set; }
            public string UserName { get; set; }
            public string isEvaluate { get; set; }
            public string RoleName { get; set; }
            public string DepartName { get; set; }
            public string CTSSEva { get; set; }
            public string CTSCEva { get; set; }
            public string MainCEva { get; set; }
            public string UserREva { get; set; }
            public string CTMT1Eva { get; set; }
            public string CTMT2Eva { get; set; }
            public string ConAREva { get; set; }
            /// <summary>
            /// Unlike the scalar properties above, this list and the index below are not named like
            /// result columns, so mapping rows by column name leaves them unset.
            /// </summary>
            public List<string> lsContract_No { get; set; }
            public int coIndex { get; set; }
        }

        /// <summary>
        /// One row of FN_YearToDateReport: a contract's summed score of one month.
        /// </summary>
        public class YearToDateModel
        {
            /// <summary>
            /// Defaults to string.Empty rather than null, so a row mapped from a result that lacks
            /// a column still gives empty text instead of null.
            /// </summary>
            public string FO_NO { get; set; } = string.Empty;
            public string Contract_Title { get; set; } = string.Empty;
            public string Contractor { get; set; } = string.Empty;
            public string Contract_Admin { get; set; } = string.Empty;
            public string Main_Coordinator { get; set; } = string.Empty;
            public string dataMonth { get; set; } = string.Empty;
            /// <summary>
            /// The monthly sum is kept as text; readers have to parse it, for example into a
            /// decimal or double, before comparing it with a threshold.
            /// </summary>
            public string SumScore { get; set; } = string.Empty;
        }

        /// <summary>
        /// One row of the extreme-scores grid (from FN_ExtremeScoresReport).
        /// </summary>
        public class ExtremeScores
        {
            public string NewGuid { get; set; }
            public string FO_NO { get; set; }
            public string Contractor { get; set; }
            public string Work_Description { get; set; }
            public string User { get; set; }
            public string Contract_Admin { get; set; }
            /// <summary>
            /// Nullable so that a database NULL in the date column can be mapped without failing.
            /// </summary>
            public DateTime? DateIn { get; set; }
            public string TotalScore1 { get; set; }
            public string TotalScore2 { get; set; }
            public string TotalScore3 { get; set; }
            public string TotalScore4 { get; set; }
            public string TotalScore5 { get; set; }
            public string TotalScore6 { get; set; }
            public string TotalTimelyHonesty { get; set; }
            public string CTSSTotalScore { get; set; }
            public string CTSCTotalScore { get; set; }
            public string CTEDTotalScore { get; set; }
            public string CTSTScore { get; set; }
            public string MainCoordinatorTotalScore { get; set; }
            public string UserRepresentativeTotalScore { get; set; }
        }

        /// <summary>
        /// 按钮权限: the export buttons need the "Export" right on this page's menu.
        /// </summary>
        private void GetButtonPower()
        {
            // GetButtonPower(string) is the base-page overload, distinct from this parameterless
            // method. When it returns false both buttons are hidden together; otherwise they keep
            // whatever Hidden state the markup gives them.
            if (!GetButtonPower("Export"))
            {
                this.btnExport.Hidden = true;
                this.btnExportScore.Hidden = true;
            }
        }
    }
}
