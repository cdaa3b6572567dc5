/*
 * Edits a single project type, made up of a name and a remark, in a dialog. On first load it reads
 * ProjectTypeId from the request into ViewState and fills the two boxes from the stored type. On
 * save, after a permission check, it updates the type when that id is set and otherwise inserts a
 * new one, logs the action, then hides the dialog and refreshes the parent.
 */
using System;
using BLL;
using Model;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectTypeEdit : PageBase
    {
        #region 项目id
        /// <summary>
        /// Kept in ViewState so the id read on the first request is still there when the save
        /// button posts back.
        /// </summary>
        private string ProjectTypeId
        {
            get
            {
                return (string)ViewState["ProjectTypeId"];
            }
            set
            {
                ViewState["ProjectTypeId"] = value;
            }
        }
        #endregion

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // Request.Params also searches form, cookie and server values, not only the query
                // string.
                ProjectTypeId = Request.Params["ProjectTypeId"];
                if (!String.IsNullOrEmpty(ProjectTypeId))
                {
                    Base_ProjectType project = Base_ProjectTypeService.GetProjectTypeByProjectTypeId(ProjectTypeId);
                    if (project != null)
                    {
                        this.txtProjectTypeName.Text = project.ProjectTypeName;
                        this.txtRemark.Text = project.Remark;
                    }
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string TitleId = "061C448D-345B-4E21-A088-5DC2283C3954";
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, TitleId, "保存"))
            {
                Base_ProjectType newProject = new Base_ProjectType
                {
                    ProjectTypeName = this.txtProjectTypeName.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim(),
                };
                // A non-empty id means the dialog was opened for an existing type, so the update
                // branch is taken.
                if (!String.IsNullOrEmpty(ProjectTypeId))
                {
                    newProject.ProjectTypeId = ProjectTypeId;
                    BLL.Base_ProjectTypeService.UpdateProjectType(newProject);
                    Sys_LogService.AddLog(Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, TitleId, "修改", ProjectTypeId);
                }
                else
                {
                    // The new id is written back to the ViewState property, so a second save from
                    // this page would take the update branch instead of inserting again.
                    ProjectTypeId = SQLHelper.GetNewID(typeof(Model.Base_ProjectType));
                    newProject.ProjectTypeId = ProjectTypeId;
                    BLL.Base_ProjectTypeService.AddProjectType(newProject);
                    Sys_LogService.AddLog(Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, TitleId, "增加", ProjectTypeId);
                }
                // The success notice shows before the startup script hides the dialog and posts
                // back its parent.
                ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                // Without the save right this alert goes to the top window and the dialog stays
                // open.
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
