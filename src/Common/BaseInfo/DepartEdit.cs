/*
 * Add/edit dialog for one department. The departId query parameter chooses the mode both on load,
 * where an existing record fills the form, and on save, where it decides between insert and
 * update. Saving checks the 提交 permission and rejects duplicates by code or name. It then writes
 * the trimmed field values, logs the action and closes the dialog with a postback so the opening
 * page can refresh.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;

namespace FineUIPro.Web.common.BaseInfo
{
    public class DepartEdit : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Form SimpleForm1;
        protected TextBox txtDepartCode;
        protected TextBox txtDepartName;
        protected TextBox txtDepartHead;
        protected TextArea txtRemark;
        protected Toolbar Toolbar1;
        protected Button btnSave;
        protected Button btnClose;

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The Close button hides the dialog in the browser without a server round trip.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string departId = Request.Params["departId"];
                // A missing or unknown ID leaves the fields empty, so the form then displays like
                // an add form.
                if (!string.IsNullOrEmpty(departId))
                {
                    Model.Base_Depart depart = BLL.Base_DepartService.GetDepart(departId);
                    if (depart != null)
                    {
                        this.txtDepartCode.Text = depart.DepartCode;
                        this.txtDepartName.Text = depart.DepartName;
                        this.txtDepartHead.Text = depart.DepartHead;
                        this.txtRemark.Text = depart.Remark;
                    }
                }
            }
        }
        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "C5C87BF2-1EF4-48DA-2222-1862EA47CBEB", "提交"))
            {
                string departId = Request.Params["departId"];
                // The current departId is sent along with the trimmed code and name for the
                // duplicate check. On a match nothing is saved and the alert is shown in the
                // parent window.
                if (BLL.Base_DepartService.IsExistDepart(departId, this.txtDepartCode.Text.Trim(), this.txtDepartName.Text.Trim()))
                {
                    Alert.ShowInParent("部门编号或名称已存在！");
                }
                else
                {
                    // A fresh entity is built for both modes from the trimmed text box values.
                    Model.Base_Depart newDepart = new Model.Base_Depart();
                    newDepart.DepartCode = this.txtDepartCode.Text.Trim();
                    newDepart.DepartName = this.txtDepartName.Text.Trim();
                    newDepart.DepartHead = this.txtDepartHead.Text.Trim();
                    newDepart.Remark = this.txtRemark.Text.Trim();
                    // An empty departId means insert; any non-empty value is treated as an update
                    // of that ID.
                    if (string.IsNullOrEmpty(departId))
                    {
                        BLL.Base_DepartService.AddDepart(newDepart);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "添加部门信息");
                        ShowNotify("增加部门数据成功!（表格数据已重新绑定）");
                    }
                    else
                    {
                        newDepart.DepartId = departId;
                        BLL.Base_DepartService.UpdateDepart(newDepart);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "修改部门信息");
                        ShowNotify("修改部门数据成功!（表格数据已重新绑定）");
                    }
                   
                    // Hides the dialog and posts back to the parent page, whose window close
                    // handler rebinds its grid.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion
    }
}
