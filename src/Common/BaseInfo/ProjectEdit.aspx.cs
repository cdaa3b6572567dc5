/*
 * Fills an edit dialog for a project record and saves it back, either as a new project or as an
 * update of the one named in the ProjectId query string. Page_Load fills the type dropdown and,
 * when an id is given, loads the stored project into the controls on first request only.
 * btnSave_Click checks the user's save permission, builds a fresh Base_Project from the controls,
 * and branches on the query-string id. In add mode it inserts the project, copies the shared
 * settings rows, and logs. In edit mode it carries over fields this form does not show before
 * updating.
 */
using System;
using System.Linq;
using System.Web;
using BLL;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectEdit : PageBase
    {

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request keeps the user's typed values when the save button
            // posts back; refilling here would replace them with the stored ones before
            // btnSave_Click reads the controls.
            if (!IsPostBack)
            {
                this.LoadData();
                // The dropdown must be filled before SelectedValue is set below, so that the
                // stored ProjectTypeId has a matching item to select.
                BLL.Base_ProjectTypeService.InitProjectTypeDropDownList(this.drpProjectType, true, Resources.Lan.PleaseSelect);

                string ProjectId = Request.QueryString["ProjectId"];
                if (!string.IsNullOrEmpty(ProjectId))
                {
                    Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(ProjectId);
                    if (project != null)
                    {
                        this.txtProjectCode.Text = project.ProjectCode;
                        this.txtProjectName.Text = project.ProjectName;
                        this.txtShortName.Text = project.ShortName;
                        this.txtProjectAddress.Text = project.ProjectAddress;
                        if (project.StartDate.HasValue)
                        {
                            // The yyyy-MM-dd text is what btnSave_Click later reads back with
                            // Convert.ToDateTime, so loading and saving a date round-trips it
                            // unchanged.
                            this.txtStartDate.Text = string.Format("{0:yyyy-MM-dd}", project.StartDate);
                        }
                        if (project.EndDate.HasValue)
                        {
                            this.txtEndDate.Text = string.Format("{0:yyyy-MM-dd}", project.EndDate);
                        }
                        if (project.ProjectTypeId != null)
                        {
                            this.drpProjectType.SelectedValue = project.ProjectTypeId;
                        }
                        this.txtProjectPrincipal.Text = project.ProjectPrincipal;
                        this.txtConstructionPrincipal.Text = project.ConstructionPrincipal;
                        this.txtRemark.Text = project.Remark;
                        // A null IsClosed leaves the checkbox at its default; because save always
                        // writes the checkbox state, such a project is stored with false (or true
                        // if the user ticks it) after the next save.
                        if (project.IsClosed != null)
                        {
                            this.ckbIsClosed.Checked = (bool)project.IsClosed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        void LoadData()
        {
            // Wires the close button to hide the dialog on the client, with no postback and no
            // save.
            btnClose.OnClientClick = ActiveWindow.GetHideReference();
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
            // The same TitleId serves both the permission lookup and the log entries below, so the
            // two stay tied to one menu item.
            string TitleId = "F4B314DA-1F95-4B82-2222-3A20ED04FA17";
            // Only a user holding the save right for this TitleId gets past this check; others get
            // a warning and nothing is written.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, TitleId, "保存"))
            {
                // A fresh object holds only what the form supplies, which is why the edit branch
                // must copy the remaining fields from the stored record.
                Model.Base_Project project = new Model.Base_Project();
                string ProjectId = Request.QueryString["ProjectId"];

                project.ProjectCode = txtProjectCode.Text.Trim();
                project.ProjectName = this.txtProjectName.Text.Trim();
                project.ShortName = this.txtShortName.Text.Trim();
                project.ProjectAddress = txtProjectAddress.Text.Trim();
                // An empty date box leaves StartDate unset (null) instead of passing empty text to
                // Convert.ToDateTime.
                if (!String.IsNullOrEmpty(txtStartDate.Text.Trim()))
                {
                    project.StartDate = Convert.ToDateTime(txtStartDate.Text.Trim());
                }
                if (!string.IsNullOrEmpty(this.txtEndDate.Text.Trim()))
                {
                    project.EndDate = Convert.ToDateTime(this.txtEndDate.Text.Trim());
                }
                // The text "null" counts as no type chosen, and ProjectTypeId is then left unset.
                if (this.drpProjectType.SelectedValue != "null")
                {
                    project.ProjectTypeId = this.drpProjectType.SelectedValue;
                }
                project.ProjectPrincipal = this.txtProjectPrincipal.Text.Trim();
                project.ConstructionPrincipal = this.txtConstructionPrincipal.Text.Trim();
                // Unlike the load side, this always writes a bool, so a null IsClosed in the
                // database becomes false after a save with the box unticked.
                project.IsClosed = this.ckbIsClosed.Checked;
                project.Remark = txtRemark.Text.Trim();
                // No ProjectId in the query string means add mode; the id is read from the request
                // again on each postback, not kept in ViewState.
                if (String.IsNullOrEmpty(ProjectId))
                {
                    string newProjectId = SQLHelper.GetNewID(typeof(Model.Base_Project));
                    project.ProjectId = newProjectId;
                    // The new id is created first so the duplicate-code check has an id to pass;
                    // the project is added only when the check returns false, otherwise a warning
                    // is shown and the method returns without closing the dialog.
                    if (!BLL.Base_ProjectService.IsExistProjectCode(newProjectId, txtProjectCode.Text.Trim()))
                    {
                        BLL.Base_ProjectService.AddProject(project);
                        // 增加项目时同步设置系统设置
                        string sql = "insert into dbo.Sys_Set (SetId,SetName,IsAuto,SetValue,ProjectId) select SetId,SetName,IsAuto,SetValue,'" + newProjectId + "'  from dbo.Sys_Set where ProjectId='0'";
                        // The copied rows come from the ProjectId '0' set, and they are inserted
                        // only after AddProject, so a new project starts with its own copy of
                        // those settings.
                        SQLHelper.ExecutSql(sql);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, TitleId, "增加", newProjectId);
                    }
                    else
                    {
                        Alert.ShowInParent(Resources.Lan.ProjectCodeExists, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    if (!BLL.Base_ProjectService.IsExistProjectCode(ProjectId, txtProjectCode.Text.Trim()))
                    {
                        // The stored record is reloaded only to carry over columns this form does
                        // not edit, such as ProjectSoft, CreateManId and the principal fields, so
                        // the update writes them back with their current values.
                        Model.Base_Project id = BLL.Base_ProjectService.GetProjectByProjectId(ProjectId);
                        project.ProjectId = ProjectId;
                        project.ProjectSoft = id.ProjectSoft;
                        project.CreateManId = id.CreateManId;
                        project.CheckUnitId = id.CheckUnitId;
                        project.TestEngineeringCode = id.TestEngineeringCode;
                        project.TestStandardId = id.TestStandardId;
                        project.WatchUnit = id.WatchUnit;
                        project.ProjectManager = id.ProjectManager;
                        project.SecurePrincipal = id.SecurePrincipal;
                        project.TechnicalPrincipal = id.TechnicalPrincipal;
                        BLL.Base_ProjectService.UpdateProject(project);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, TitleId, "修改", ProjectId);
                    }
                    else
                    {
                        Alert.ShowInParent(Resources.Lan.ProjectCodeExists, MessageBoxIcon.Warning);
                        return;
                    }
                }
                // Hides the dialog and posts back its parent so the parent can refresh; both
                // duplicate-code branches return before this line, so it runs only after a save.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                // Without the save right the dialog stays open and only a notification is shown.
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }

        }
        #endregion
    }
}
