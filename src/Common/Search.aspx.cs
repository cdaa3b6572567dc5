/*
 * Search dialog that edits a filter carried as one string of thirteen '|'-separated fields in
 * fixed order: job no, title, type, status, division, project manager, construction manager,
 * operation rep, account, MOC form no, lead by, engineer, critical. On first load it fills the
 * drop-down lists and pre-fills each control from the s query parameter. The Sure button rebuilds
 * the string from the controls and writes it back to the calling window, and Reset clears the
 * controls. Page_Load and btnSure_Click must keep the same field order, since position is the only
 * link between them.
 */
using System;
using System.Linq;
using BLL;


namespace FineUIPro.Web.common
{
    public partial class Search : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling and pre-filling only on the first request keeps postbacks from overwriting
            // the user's later edits.
            if (!IsPostBack)
            {                
                // 作业类型
                ConstService.InitConstIdDropDownList(this.drpType, "ProjectPlanner-JobType", true);
                // 作业状态
                ConstService.InitConstIdDropDownList(this.drpStatus, "ProjectPlanner-JobStatus", true);
                // 部门
                DepartService.InitDepartDropDownList(this.drpDivision, true);
                // 项目经理
                Sys_UserService.InitUserDropDownList(this.drpProjectManager, true);
                // 施工经理
                Sys_UserService.InitUserDropDownList(this.drpConstManager, true);
                // 运维经理
                Sys_UserService.InitUserDropDownList(this.drpOperationRep, true);
                // 负责人
                Sys_UserService.InitDropDownList(this.drpLeadBy, true);
                // 工程师
                Sys_UserService.InitUserDropDownList(this.drpEngineer, true);

                // The code reads positions 0 to 12, so the caller must send all thirteen fields
                // with empty ones included. Example: "J-001|Pump" followed by eleven '|' fills
                // only the job number and title.
                string queryStr = Request.Params["s"];
                var querys = BLL.Funs.GetStrListByStr(queryStr, '|');
                if (!string.IsNullOrEmpty(querys[0]))
                {
                    this.txtJobNo.Text = querys[0];
                }
                if (!string.IsNullOrEmpty(querys[1]))
                {
                    this.txtJobTitle.Text = querys[1];
                }
                if (!string.IsNullOrEmpty(querys[2]))
                {
                    // The lists hold ids while the string holds display texts, so each text is
                    // looked up back to its id. A text with no match leaves the list at its
                    // current selection.
                    var q = ConstService.GetConstListByTextAndGroupId(querys[2], "ProjectPlanner-JobType");
                    if (q != null)
                    {
                        this.drpType.SelectedValue = q.ConstId;
                    }
                }
                if (!string.IsNullOrEmpty(querys[3]))
                {
                    var q = ConstService.GetConstListByTextAndGroupId(querys[3], "ProjectPlanner-JobStatus");
                    if (q != null)
                    {
                        this.drpStatus.SelectedValue = q.ConstId;
                    }
                }
                if (!string.IsNullOrEmpty(querys[4]))
                {
                    var q = DepartService.GetDepartByName(querys[4]);
                    if (q != null)
                    {
                        this.drpDivision.SelectedValue = q.DepartId;
                    }
                }
                if (!string.IsNullOrEmpty(querys[5]))
                {
                    var q = Sys_UserService.GetUserByUserName(querys[5]);
                    if (q != null)
                    {
                        this.drpProjectManager.SelectedValue = q.UserId;
                    }
                }
                if (!string.IsNullOrEmpty(querys[6]))
                {
                    var q = Sys_UserService.GetUserByUserName(querys[6]);
                    if (q != null)
                    {
                        this.drpConstManager.SelectedValue = q.UserId;
                    }
                }
                if (!string.IsNullOrEmpty(querys[7]))
                {
                    var q = Sys_UserService.GetUserByUserName(querys[7]);
                    if (q != null)
                    {
                        this.drpOperationRep.SelectedValue = q.UserId;
                    }
                }
                if (!string.IsNullOrEmpty(querys[8]))
                {
                    this.txtAccount.Text = querys[8];
                }
                if (!string.IsNullOrEmpty(querys[9]))
                {
                    this.txtMOCFormNo.Text = querys[9];
                }
                if (!string.IsNullOrEmpty(querys[10]))
                {
                    // Lead by comes from a different list source, so its text is resolved through
                    // View_UserDepartDropDownList by Name to the ID used as the item value.
                    var q = Funs.DB.View_UserDepartDropDownList.FirstOrDefault(x => x.Name == querys[10]);
                    if (q != null)
                    {
                        this.drpLeadBy.SelectedValue = q.ID;
                    }
                }
                if (!string.IsNullOrEmpty(querys[11]))
                {
                    var q = Sys_UserService.GetUserByUserName(querys[11]);
                    if (q != null)
                    {
                        this.drpEngineer.SelectedValue = q.UserId;
                    }
                }
                if (!string.IsNullOrEmpty(querys[12]))
                {                    
                    // Critical travels as the list value itself rather than a text, so it is
                    // assigned without a lookup.
                    this.drpCritical.SelectedValue = querys[12];
                }
            }
        }
        #endregion

        #region 确定
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            string jobNo = this.txtJobNo.Text.Trim();
            string jobTitle = this.txtJobTitle.Text.Trim();
            string type = string.Empty;
            string status = string.Empty;
            string division = string.Empty;
            string projectManager = string.Empty;
            string constManager = string.Empty;
            string operationRep = string.Empty;
            string account = this.txtAccount.Text.Trim();
            string mocFormNo = this.txtMOCFormNo.Text.Trim();
            string leadBy = string.Empty;
            string engineer = string.Empty;
            string critical = string.Empty;
            // A value of "null" or an empty value means nothing is selected, and the field stays
            // empty. Otherwise the item's display text, not its id, goes into the string, which is
            // what Page_Load looks up again.
            if (this.drpType.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpType.SelectedValue))
            {
                type = this.drpType.SelectedItem.Text.Trim();
            }
            if (this.drpStatus.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpStatus.SelectedValue))
            {
                status = this.drpStatus.SelectedItem.Text.Trim();
            }
            if (this.drpDivision.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpDivision.SelectedValue))
            {
                division = this.drpDivision.SelectedItem.Text.Trim();
            }
            if (this.drpProjectManager.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpProjectManager.SelectedValue))
            {
                projectManager = this.drpProjectManager.SelectedItem.Text.Trim();
            }
            if (this.drpConstManager.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpConstManager.SelectedValue))
            {
                constManager = this.drpConstManager.SelectedItem.Text.Trim();
            }
            if (this.drpOperationRep.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpOperationRep.SelectedValue))
            {
                operationRep = this.drpOperationRep.SelectedItem.Text.Trim();
            }
            if (this.drpLeadBy.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpLeadBy.SelectedValue))
            {
                leadBy = this.drpLeadBy.SelectedItem.Text.Trim();
            }
            if (this.drpEngineer.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpEngineer.SelectedValue))
            {
                engineer = this.drpEngineer.SelectedItem.Text.Trim();
            }
            // "0" is the no-filter choice for critical; any other value is passed on as it is.
            if (this.drpCritical.SelectedValue != "0")
            {
                critical = this.drpCritical.SelectedValue;
            }

            // Field order must match Page_Load's positions. Text containing '|' would be read back
            // as two fields and shift every later one.
            string values = jobNo + "|" + jobTitle + "|" + type + "|" + status + "|" + division + "|"
                + projectManager + "|" + constManager + "|" + operationRep + "|" + account + "|" + mocFormNo + "|"
                + leadBy + "|" + engineer + "|" + critical;
            // Hands the string back to the field that opened this window, then hides the window
            // with a postback so the caller can apply the filter.
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(values) + ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 重置
        /// <summary>
        /// 重置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnReset_Click(object sender, EventArgs e)
        {
            // Each list goes back to its first item and each text box to empty.
            this.txtJobNo.Text = string.Empty;
            this.txtJobTitle.Text = string.Empty;
            this.drpType.SelectedIndex = 0;
            this.drpStatus.SelectedIndex = 0;
            this.drpDivision.SelectedIndex = 0;
            this.drpProjectManager.SelectedIndex = 0;
            this.drpConstManager.SelectedIndex = 0;
            this.drpOperationRep.SelectedIndex = 0;
            this.txtAccount.Text = string.Empty;
            this.txtMOCFormNo.Text = string.Empty;
            this.drpLeadBy.SelectedIndex = 0;
            this.drpEngineer.SelectedIndex = 0;
        }
        #endregion
    }
}
