/*
 * Edits a Base_Project record of software type "1" in a popup window. On the first request it
 * fills the creator, check-unit and test-standard dropdowns, and when the query string carries a
 * ProjectId it loads that project into the form. Saving first checks the user's button permission.
 * It then builds a fresh Base_Project from the form and either inserts it or updates the stored
 * record. An insert gets a new id, copies template rows and links the current user; an update
 * carries over the columns the form does not show. Both paths may then generate a test-engineering
 * code for one fixed check unit, link the chosen check unit to the project, and close the window
 * with a postback to the parent.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using System.Linq;
using BLL;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectSave : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The dropdowns are bound and defaulted only on the first request, so a postback such
            // as Save does not reset the choices the user made.
            if (!IsPostBack)
            {
                // LoadData only wires the client-side close behaviour; it binds no data.
                LoadData();
                #region 创建人
                this.drpCreateMan.DataTextField = "UserName";
                this.drpCreateMan.DataValueField = "UserId";
                this.drpCreateMan.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpCreateMan.DataBind();
                // After the please-select entry is added, btnSave_Click treats the value
                // Const._Null as "nothing chosen" for these dropdowns.
                BLL.Funs.FineUIPleaseSelect(this.drpCreateMan);
                // A new project defaults its creator to the current user; for an existing project
                // the stored creator replaces this below, if the record has one.
                this.drpCreateMan.SelectedValue = this.CurrUser.UserId;
                #endregion

                #region 检测单位
                this.drpCheckUnit.DataTextField = "UnitName";
                this.drpCheckUnit.DataValueField = "UnitId";
                // Units are bound straight from Funs.DB, ordered by UnitCode, so they appear in
                // code order.
                this.drpCheckUnit.DataSource = from x in BLL.Funs.DB.Base_Unit
                                               orderby x.UnitCode
                                               select x;
                this.drpCheckUnit.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpCheckUnit);
                #endregion

                #region 检测标准
                this.drpTestStandardId.DataTextField = "TestStandardCode";
                this.drpTestStandardId.DataValueField = "TestStandardId";
                this.drpTestStandardId.DataSource = BLL.HJGL_TestStandardService.GetTestStandardNameList();
                this.drpTestStandardId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpTestStandardId);
                // A fixed test-standard id is preselected as the default; an existing project's
                // own standard replaces it below, but only when that standard is not empty.
                this.drpTestStandardId.SelectedValue = "4194689e-6932-43cd-ab4f-77259e1e3418";
                #endregion

                // An empty or missing ProjectId means a new project. btnSave_Click reads the same
                // query value to choose between insert and update.
                string projectId = Request.QueryString["ProjectId"];
                if (!string.IsNullOrEmpty(projectId))
                {
                    var getV = BLL.Base_ProjectService.GetProjectByProjectId(projectId);
                    if (getV != null)
                    {
                        this.txtProjectCode.Text = getV.ProjectCode;
                        this.txtProjectName.Text = getV.ProjectName;
                        this.txtShortName.Text = getV.ShortName;
                        if (getV.StartDate.HasValue)
                        {
                            // Dates are shown as yyyy-MM-dd, which Convert.ToDateTime parses back
                            // when saving.
                            this.txtStartDate.Text = string.Format("{0:yyyy-MM-dd}", getV.StartDate);
                        }
                        if (getV.EndDate.HasValue)
                        {
                            this.txtEndDate.Text = string.Format("{0:yyyy-MM-dd}", getV.EndDate);
                        }
                        this.txtProjectPrincipal.Text = getV.ProjectPrincipal;
                        this.txtProjectManager.Text = getV.ProjectManager;
                        this.txtSecurePrincipal.Text = getV.SecurePrincipal;
                        this.txtTechnicalPrincipal.Text = getV.TechnicalPrincipal;
                        this.txtRemark.Text = getV.Remark;
                        // IsClosed is nullable; only a stored true checks the box, and both null
                        // and false leave it unchecked.
                        if (getV.IsClosed == true)
                        {
                            this.ckbIsClosed.Checked = true;
                        }

                        // Empty stored ids keep the defaults set above, the current user for the
                        // creator and please-select for the unit.
                        if (!string.IsNullOrEmpty(getV.CreateManId))
                        {
                            this.drpCreateMan.SelectedValue = getV.CreateManId;
                        }

                        if (!string.IsNullOrEmpty(getV.CheckUnitId))
                        {
                            this.drpCheckUnit.SelectedValue = getV.CheckUnitId;
                        }

                        // The watch unit is free text, not a dropdown, so it is copied as stored.
                        this.txtWatchUnit.Text = getV.WatchUnit;
                        
                        if (!string.IsNullOrEmpty(getV.TestStandardId))
                        {
                            this.drpTestStandardId.SelectedValue = getV.TestStandardId;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void LoadData()
        {
            // Close only hides the popup on the client, with no postback, so the parent page is
            // not refreshed.
            this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
        }

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving requires the "提交" button permission under a fixed menu id in the user's login
            // project; without it nothing is written and a notice is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F4B314DA-1F95-4B82-2222-3A20ED04FA17", "提交"))
            {
                // The creator and the check unit are required; the test standard is optional.
                if (drpCreateMan.SelectedValue == Const._Null)
                {
                    ShowNotify("请选择创建人！");
                }
                else if (drpCheckUnit.SelectedValue == Const._Null)
                {
                    ShowNotify("请选择检测单位！");
                }
                else
                {
                    // A new object is built from the form on every save, so on update any column
                    // not set here must be copied from the stored record, as the update branch
                    // does.
                    Model.Base_Project newProject = new Model.Base_Project();
                    string projectId = Request.QueryString["ProjectId"];
                    newProject.ProjectCode = this.txtProjectCode.Text.Trim();
                    newProject.ProjectName = this.txtProjectName.Text.Trim();
                    newProject.ShortName = this.txtShortName.Text.Trim();
                    if (!string.IsNullOrEmpty(this.txtStartDate.Text.Trim()))
                    {
                        newProject.StartDate = Convert.ToDateTime(this.txtStartDate.Text.Trim());
                    }
                    if (!string.IsNullOrEmpty(this.txtEndDate.Text.Trim()))
                    {
                        newProject.EndDate = Convert.ToDateTime(this.txtEndDate.Text.Trim());
                    }
                    newProject.ProjectPrincipal = this.txtProjectPrincipal.Text.Trim();
                    newProject.ProjectManager = this.txtProjectManager.Text.Trim();
                    newProject.SecurePrincipal = this.txtSecurePrincipal.Text.Trim();
                    newProject.TechnicalPrincipal = this.txtTechnicalPrincipal.Text.Trim();
                    newProject.CreateManId = this.drpCreateMan.SelectedValue;
                    newProject.IsClosed = this.ckbIsClosed.Checked;
                    newProject.Remark = this.txtRemark.Text.Trim();
                    // ProjectSoft "1" marks projects saved by this page, and the same "1" is
                    // passed to the duplicate-code check below; ProjectYlrqSave saves with "2".
                    newProject.ProjectSoft = "1";
                    // A standard left at please-select leaves TestStandardId unset.
                    if (drpTestStandardId.SelectedValue != Const._Null)
                    {
                        newProject.TestStandardId = drpTestStandardId.SelectedValue;
                    }
                    if (drpCheckUnit.SelectedValue != Const._Null)
                    {
                        newProject.CheckUnitId = drpCheckUnit.SelectedValue;
                    }
                    newProject.WatchUnit = txtWatchUnit.Text.Trim();

                    if (string.IsNullOrEmpty(projectId))
                    {
                        // The new id is generated before the duplicate check and is passed to it,
                        // together with the trimmed code and type "1".
                        string pid = SQLHelper.GetNewID(typeof(Model.Base_Project));
                        projectId = pid;
                        newProject.ProjectId = pid;
                        //施工号和软件类型相同判断是否已添加
                        if (!BLL.Base_ProjectService.IsExistProjectCode(pid, this.txtProjectCode.Text.Trim(), "1"))
                        {
                            // The inserts below run only after AddProject, so a rejected duplicate
                            // code copies nothing.
                            BLL.Base_ProjectService.AddProject(newProject);
                            //复制报告索引编码表
                            string sqlReport = @"insert into dbo.Common_ReportServer (ReportId,TabContent, ReportName,InitTabContent,projectId) select ReportId,TabContent, ReportName,InitTabContent,'"
                                + pid + "'  from dbo.Common_ReportServer where projectId='0'";
                            // Copies every Common_ReportServer row of the template project '0'
                            // into the new project, with the new id written in as projectId.
                            SQLHelper.ExecutSql(sqlReport);
                            //复制系统配置图号到新项目中
                            string sqlSetr = @"insert into dbo.Project_Sys_Set (SetId,SetName,IsAuto,SetValue,ProjectId) select SetId,SetName,IsAuto,SetValue,'"
                               + pid + "'  from dbo.Project_Sys_Set where ProjectId='0'";
                            // Copies the Project_Sys_Set rows of template project '0' in the same
                            // way.
                            SQLHelper.ExecutSql(sqlSetr);
                            #region  管理员除外
                            // Every creator except the sysgly user gets the project linked to
                            // their own unit with an InTime, and is added as a project user with
                            // IsPost true.
                            if (this.CurrUser.UserId != Const.sysglyUserId)
                            {
                                //增加项目与施工单位关系
                                Model.Project_Unit newUnit = new Model.Project_Unit();
                                newUnit.ProjectId = pid;
                                newUnit.UnitId = this.CurrUser.UnitId;
                                newUnit.InTime = System.DateTime.Now;
                                BLL.Project_UnitService.AddProject_Unit(newUnit);

                                //把用户加到项目表中
                                Model.Project_User newProjectUser = new Model.Project_User();
                                newProjectUser.ProjectId = pid;
                                newProjectUser.UserId = this.CurrUser.UserId;
                                newProjectUser.IsPost = true;
                                BLL.Project_UserService.AddProject_User(newProjectUser);
                            }
                            #endregion
                            // The log entry is recorded under the user's current login project,
                            // not under the new project id.
                            BLL.Sys_LogService.AddLog(Const.System_1, this.CurrUser.LoginProjectId, CurrUser.UserId, "添加项目信息");
                        }
                        else
                        {
                            // The return skips the check-unit steps and the window close, so the
                            // user can correct the code.
                            Alert.ShowInParent("此施工号已存在！");
                            return;
                        }
                    }
                    else
                    {
                        // On update the existing id is passed to the duplicate check, with the
                        // same code and type "1".
                        if (!BLL.Base_ProjectService.IsExistProjectCode(projectId, this.txtProjectCode.Text.Trim(), "1"))
                        {
                            // The stored record supplies four columns that have no field on this
                            // form; they are copied onto newProject before UpdateProject.
                            Model.Base_Project newBase_Project = BLL.Base_ProjectService.GetProjectByProjectId(projectId);
                            newProject.ProjectId = projectId;
                            //保留检测工程编号
                            newProject.TestEngineeringCode = newBase_Project.TestEngineeringCode;
                            newProject.ProjectTypeId = newBase_Project.ProjectTypeId;
                            newProject.ProjectAddress = newBase_Project.ProjectAddress;
                            newProject.ConstructionPrincipal = newBase_Project.ConstructionPrincipal;
                            BLL.Base_ProjectService.UpdateProject(newProject);

                            // A successful update is logged the same way as an add.
                            BLL.Sys_LogService.AddLog(Const.System_1, this.CurrUser.LoginProjectId, CurrUser.UserId, "修改项目信息");
                        }
                        else
                        {
                            Alert.ShowInParent("此施工号已存在！");
                            return;
                        }
                    }

                    #region 指定检测单位，创建检测工程编号
                    // Only for one fixed check-unit id is a test-engineering code generated, and
                    // only while the project has none; an updated project keeps the code copied
                    // above.
                    if (this.drpCheckUnit.SelectedValue == "26645a1f-3256-4962-9b27-d33d7dea087e")
                    {
                        // Takes the last two digits of the current year, so the prefix is "YA"
                        // followed by those digits and then "-GD".
                        string year = System.DateTime.Now.Year.ToString().Substring(2, 2);
                        string codeRule = "YA" + year + "-GD";
                        if (string.IsNullOrEmpty(newProject.TestEngineeringCode))
                        {
                            // SpGetNewCode3 is called with the table, the column and the prefix,
                            // and its result becomes the code; the project is then saved a second
                            // time so the code is stored.
                            newProject.TestEngineeringCode = SQLHelper.RunProcNewId("SpGetNewCode3", "dbo.Base_Project", "TestEngineeringCode", codeRule);
                            BLL.Base_ProjectService.UpdateProject(newProject);
                        }
                    }
                    #endregion

                    if (this.drpCheckUnit.SelectedValue != Const._Null)
                    {
                        //增加项目与检测单位关系
                        Model.Project_Unit getUnit = BLL.Project_UnitService.GetProject_UnitByProjectIdUnitId(newProject.ProjectId, this.drpCheckUnit.SelectedValue);
                        if (getUnit == null)
                        {
                            Model.Project_Unit newUnit = new Model.Project_Unit();
                            newUnit.UnitId = this.drpCheckUnit.SelectedValue;
                            newUnit.ProjectId = newProject.ProjectId;
                            BLL.Project_UnitService.AddProject_Unit(newUnit);
                        }
                    }

                    // Hides the popup and triggers a postback in the parent page.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion

        #region 附件上传
        /// <summary>
        /// 附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // status is sent to the uploader as its edit flag, and it becomes "1" only when the
            // upload window is opened.
            string status = "0";
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F4B314DA-1F95-4B82-2222-3A20ED04FA17", "提交"))
            {
                // Attachments are keyed by ProjectId, so a project must be saved, and reopened
                // with its id, before files can be uploaded.
                if (string.IsNullOrEmpty(Request.QueryString["ProjectId"]))
                {
                    ShowNotify("保存数据后再上传！");
                }
                else
                {
                    status = "1";
                    // Opens the uploader in Window1 with the project id as toKeyId, a fixed
                    // storage path and the menu id; a user without the permission gets no window
                    // and no notice.
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/BaseInfo/Project&menuId={1}&edit={2}",
                                                                           Request.QueryString["ProjectId"], "F4B314DA-1F95-4B82-2222-3A20ED04FA17", status)));
                }
            }
        }
        #endregion
    }
}
