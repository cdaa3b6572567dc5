/*
 * Edits one approval-flow step for a menu module. On the first request it fills the role
 * checklist, then either shows the stored step named by the menuId and audiFlowId query values or
 * proposes the next step number. On save it builds an AudiFlow from the form and joins the checked
 * role ids into one comma-separated string. It adds a record when audiFlowId is absent and updates
 * one when it is present. A step marked as the end stores no role and is refused when
 * IsAuditFlowEnd reports an end step; every other step needs at least one role, and nothing is
 * saved without the save button right.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class AudiFlowEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling the controls only on the first request keeps the user's edits from being
            // overwritten on postbacks such as the end-checkbox change.
            if (!IsPostBack)
            {
                this.LoadData();
                string menuId = Request.Params["menuId"];
                string audiFlowId = Request.Params["audiFlowId"];
                this.BindDropDownBox();
                // An empty audiFlowId means a new step is being added, so no stored record is
                // read.
                if (!string.IsNullOrEmpty(audiFlowId))
                {
                    Model.AudiFlow model = BLL.AudiFlowService.GetAudiFlowsByFlowModuleAndAudiFlowId(menuId, audiFlowId);
                    if (model != null)
                    {
                        this.txtAudiFlowStep.Text = model.AudiFlowStep.ToString();
                        this.txtAuditFlowName.Text = model.AuditFlowName;
                        // IsFlowEnd is nullable; when no value is stored the checkbox keeps its
                        // markup default.
                        if (model.IsFlowEnd.HasValue)
                        {
                            this.IsFlowEnd.Checked = Convert.ToBoolean(model.IsFlowEnd);
                        }
                        // RoleId holds the comma-joined string that ConvertRole writes on save.
                        this.DropDownBox1.Value = model.RoleId;
                    }
                }
                else
                {
                    // A new step defaults to one past the module's highest step number, for
                    // example 4 when steps 1 to 3 exist.
                    this.txtAudiFlowStep.Text = this.GetMaxId();
                }
            }
        }
        #endregion

        #region 保存按钮事件
        /// <summary>
        /// 保存按钮事件 (事件处理)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Without the save right nothing is written, the dialog stays open and only a notice
            // is shown.
            if (GetButtonPower("保存"))
            {
                Model.AudiFlow newAudiFlow = new Model.AudiFlow();
                // Values holds every checked role id; ConvertRole turns this array into the stored
                // string.
                string[] roleId = this.DropDownBox1.Values;
                bool? newIsEnd = null;
                if (this.IsFlowEnd.Checked)
                {
                    newIsEnd = true;
                }
                else
                {
                    newIsEnd = false;
                }

                string menuId = Request.Params["menuId"];
                string audiFlowId = Request.Params["audiFlowId"];

                // Convert.ToInt32 throws a FormatException if the step box is empty.
                newAudiFlow.AudiFlowStep = Convert.ToInt32(this.txtAudiFlowStep.Text);
                newAudiFlow.AuditFlowName = this.txtAuditFlowName.Text.Trim();
                newAudiFlow.FlowModule = menuId;
                newAudiFlow.RoleId = this.ConvertRole(roleId);
                newAudiFlow.IsFlowEnd = newIsEnd;
                if (String.IsNullOrEmpty(audiFlowId))
                {
                    // An end step skips the role requirement, and its RoleId is set to null before
                    // saving.
                    if (newIsEnd == true)
                    {
                        // The end step is added only when IsAuditFlowEnd returns false for this
                        // menu; otherwise the user is told the flow already has its final step.
                        if (!BLL.AudiFlowService.IsAuditFlowEnd(menuId, audiFlowId))
                        {
                            newAudiFlow.RoleId = null;
                            BLL.AudiFlowService.AddAuditFlow(newAudiFlow);

                            BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加菜单流程信息");
                        }
                        else
                        {
                            this.ShowNotify("流程步骤设置已完成，没有下一步骤！");
                        }
                    }
                    else
                    {
                        // A non-end step is saved only when at least one role was checked.
                        if (roleId.Count() > 0)
                        {
                            BLL.AudiFlowService.AddAuditFlow(newAudiFlow);

                            BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加菜单流程信息");
                        }
                        else
                        {
                            this.ShowNotify("请选择角色！");
                        }
                    }
                }
                else
                {
                    // Setting the id makes the service update the existing row instead of adding
                    // one.
                    newAudiFlow.AudiFlowId = audiFlowId;
                    if (newIsEnd == true)
                    {
                        // When IsAuditFlowEnd reports an end step, the update is refused with a
                        // notice and nothing is written.
                        if (BLL.AudiFlowService.IsAuditFlowEnd(menuId, audiFlowId))
                        {
                            this.ShowNotify("流程已有完成步骤！");
                        }
                        else
                        {
                            newAudiFlow.RoleId = null;
                            BLL.AudiFlowService.UpdateAuditFlow(newAudiFlow);

                            BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改菜单流程信息");
                        }
                    }
                    else
                    {
                        if (roleId.Count() > 0)
                        {
                            BLL.AudiFlowService.UpdateAuditFlow(newAudiFlow);

                            BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改菜单流程信息");
                        }
                        else
                        {
                            this.ShowNotify("请选择角色！");
                        }
                    }
                }
                // Hides the dialog and posts back to the opener after whichever branch above ran,
                // including the branches that only showed a notice.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                this.ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        private void LoadData()
        {
            // The close button hides the dialog on the client without a server round trip.
            this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
        }
        #endregion

        #region BindDropDownBox
        /// <summary>
        /// 绑定下拉选择框
        /// </summary>
        private void BindDropDownBox()
        {
            // Only roles flagged IsAuditFlow=1 are offered, in SortIndex order; RoleId becomes
            // each item's value and RoleName its text.
            string strSql = "select RoleId,RoleName from Sys_Role where IsAuditFlow=1 order by SortIndex";
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, null);
            this.RadioButtonList1.DataSource = tb;
            this.RadioButtonList1.DataTextField = "RoleName";
            this.RadioButtonList1.DataValueField = "RoleId";
            this.RadioButtonList1.DataBind();
        }
        #endregion

        /// <summary>
        /// 转化roleid
        /// </summary>
        /// <param name="roleIds"></param>
        /// <returns></returns>
        protected string ConvertRole(string[] roleIds)
        {
            // Each id is appended with a comma and the final comma is cut off: {"a","b"} builds
            // "a,b," and returns "a,b". A null or empty array returns null.
            string result = null;
            if (roleIds != null && roleIds.Count() > 0)
            {
                foreach (string id in roleIds)
                {
                    result = result + id + ",";
                }
                if (result != string.Empty)
                {
                    result = result.Substring(0, result.Length - 1);
                }
            }
            return result;
        }
        private string GetMaxId()
        {
            int result = 0;
            // ISNULL makes a module with no steps yield 1; otherwise the query returns MAX+1, so a
            // highest step of 3 gives 4. An absent menuId is sent as an empty string.
            string str = "SELECT (ISNULL(MAX(AudiFlowStep),0)+1) from AudiFlow where FlowModule=@FlowModule";
            SqlParameter[] parameters = { new SqlParameter("@FlowModule", Request.Params["menuId"] ?? string.Empty) };
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(str, parameters);
            // If no row or a DBNull comes back, the result stays 0.
            if (tb != null && tb.Rows.Count > 0 && tb.Rows[0][0] != DBNull.Value)
            {
                result = Convert.ToInt32(tb.Rows[0][0]);
            }
            return (result).ToString();
        }

        #region 获得按钮权限
        /// <summary>
        /// 获得按钮权限
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Asks CommonService whether the current user, in the logged-in project, holds the
            // named button on this fixed menu id.
            return BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "07341D61-A34D-41AB-B26B-37C1FB433665", button);
        }
        #endregion

        /// <summary>
        /// 复选控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void IsFlowEnd_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Checking the end box clears the chosen roles because an end step stores none;
            // unchecking it does not restore them.
            if (this.IsFlowEnd.Checked)
            {
                this.DropDownBox1.Value = null;
                this.DropDownBox1.Text = string.Empty;
            }
        }
    }
}
