/*
 * Holds one discipline row for the first hours grid of the resource plan view. The row carries the
 * discipline and WBS identity from Base_DisciplinesWBS, then the assigned designer, checker,
 * approver and leader, each with a ratio and man-hours, the schedule dates and a total. All values
 * but iSort are strings, so grid cells can show blanks.
 */
using System.Web;

namespace FineUIPro.Web.ResourcePlan
{
    /// <summary>
    /// 专业/设计师各阶段工时
    /// </summary>
    public class NewBaseDisciplinesWBS
    {
        public string DisciplinesWBSId { get; set; }

        /// <summary>
        /// 专业代码
        /// </summary>
        public string DisciplinesWBSCode { get; set; }

        /// <summary>
        /// 专业名称
        /// </summary>
        public string DisciplinesWBSName { get; set; }

        public string WBS { get; set; }

        public string NetworkOper { get; set; }

        public string WorkorderOper { get; set; }

        public string DepartId { get; set; }

        public string DepartName { get; set; }

        public string Designer { get; set; }

        public string Ratio1 { get; set; }

        public string ManHours1 { get; set; }

        public string Checker { get; set; }

        public string Ratio2 { get; set; }

        public string ManHours2 { get; set; }

        public string Approver { get; set; }

        public string Ratio3 { get; set; }

        public string ManHours3 { get; set; }

        public string Leader { get; set; }

        public string Ratio4 { get; set; }

        public string ManHours4 { get; set; }

        /// <summary>
        /// ResourcePlanView.BindGrid sets this to the sum of the four ManHours values, or to an
        /// empty string when that sum is zero.
        /// </summary>
        public string TotalManHours { get; set; }

        public string Types { get; set; }

        public int iSort { get; set; }

        public string Sch_Start { get; set; }

        public string Sch_End { get; set; }

        public string Roles { get; set; }

    }

}
