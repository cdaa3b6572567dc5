/*
 * A pop-up form that adds or edits one installation of the project named in the query string. On
 * the first load, an installationId parameter fills the code, name and remark fields from the
 * stored record; without it the form starts empty. Saving rejects a code or name when
 * IsExistInstallation returns true. Otherwise it inserts a record under a new id or updates the
 * existing one, writes a log entry, and hides the window with a postback so that the parent page
 * rebinds its grid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class InstallationSave : PageBase
    {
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
                string projectId = Request.Params["projectId"];
                // Drops everything from the last '?' onward, so "abc?x" becomes "abc";
                // btnSave_Click repeats the same trimming.
                if (projectId.Contains("?"))
                {
                    projectId = projectId.Substring(0, projectId.LastIndexOf("?"));

                }
                string installationId = Request.Params["installationId"];
                if (!string.IsNullOrEmpty(installationId))
                {
                    Model.Project_Installation installation = BLL.Project_InstallationService.GetInstallationByInstallationId(installationId);
                    if (installation != null)
                    {
                        this.txtInstallationCode.Text = installation.InstallationCode;
                        this.txtInstallationName.Text = installation.InstallationName;
                        this.txtRemark.Text = installation.Def;

                    }
                }
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {

        }
        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string projectId = Request.Params["projectId"];
            if (projectId.Contains("?"))
            {
                projectId = projectId.Substring(0, projectId.LastIndexOf("?"));
            }
            string installationId = Request.Params["installationId"];
            // The existence check receives the current id (empty for a new record) together with
            // the trimmed name, code and project; a true result aborts the save with no change.
            if (BLL.Project_InstallationService.IsExistInstallation(installationId, this.txtInstallationName.Text.Trim(), this.txtInstallationCode.Text.Trim(), projectId))
            {
                Alert.ShowInParent("装置编号或名称已存在！");
                return;
            }
            else
            {
                // A new entity is built from the form on every save, so an update replaces each
                // field with the form values.
                Model.Project_Installation installation = new Model.Project_Installation();
                installation.InstallationCode = this.txtInstallationCode.Text.Trim();
                installation.InstallationName = this.txtInstallationName.Text.Trim();
                installation.ProjectId = projectId;
                installation.Def = this.txtRemark.Text.Trim();

                // An empty installationId means the form was opened by the add button, so a new id
                // is generated with SQLHelper.GetNewID.
                if (string.IsNullOrEmpty(installationId))
                {
                    installation.InstallationId = SQLHelper.GetNewID(typeof(Model.Project_Installation));
                    Project_InstallationService.AddInstallation(installation);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, projectId, this.CurrUser.UserId, "添加装置信息");
                }
                else
                {
                    installation.InstallationId = installationId;
                    Project_InstallationService.UpdateInstallation(installation);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, projectId, this.CurrUser.UserId, "修改装置信息");
                }
                // Hiding the window with a postback reference runs the parent page's window close
                // handler, which rebinds its grid.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }
        #endregion

        #region 关闭弹出窗口
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            Alert.ShowInParent("提交成功！");
            // Shows a success message, then hides this window the same way btnSave_Click does.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
