/*
 * Edits a Base_Project of software type "2" that carries equipment name, tag number, product
 * number and body material. On the first request it binds the creator and principal dropdowns and,
 * when a ProjectId is in the query string, fills the form from that project. Saving checks the
 * button permission and requires both dropdowns. It then rejects a clash on code, equipment name
 * and product number, counted directly on Funs.DB, and either inserts the project with links for
 * the current user or updates it while keeping its test-engineering code. On success the window
 * closes with a postback to the parent.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using System.Linq;
using BLL;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectYlrqSave : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadData();
                // IsPostLoad does all the binding and filling, and runs only on the first request,
                // so postbacks keep the user's input.
                IsPostLoad();
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void LoadData()
        {
            this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
        }

        /// <summary>
        /// 绑定下拉框与数据行
        /// </summary>
        public void IsPostLoad()
        {
            string projectId = Request.QueryString["ProjectId"];
            #region 创建人
            this.drpCreateMan.SelectedValue = this.CurrUser.UserId;
            this.drpCreateMan.DataTextField = "UserName";
            this.drpCreateMan.DataValueField = "UserId";
            this.drpCreateMan.DataSource = BLL.Sys_UserService.GetUserList();
            this.drpCreateMan.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.drpCreateMan);
            // The value assigned after DataBind is the one that decides the default creator.
            this.drpCreateMan.SelectedValue = this.CurrUser.UserId;
            #endregion

            #region 项目经理
            this.ddlProjectPrincipal.SelectedValue = this.CurrUser.UserId;
            this.ddlProjectPrincipal.DataTextField = "UserName";
            // The value field is UserName, so ProjectPrincipal is stored as a user name rather
            // than a user id, and the stored value is matched against names when loading.
            this.ddlProjectPrincipal.DataValueField = "UserName";
            this.ddlProjectPrincipal.DataSource = BLL.Sys_UserService.GetUserList(); ;
            this.ddlProjectPrincipal.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlProjectPrincipal);
            #endregion

            if (!string.IsNullOrEmpty(projectId))
            {
                Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(projectId);
                if (project != null)
                {
                    this.txtProjectCode.Text = project.ProjectCode;
                    this.txtProjectName.Text = project.ProjectName;
                    if (project.StartDate.HasValue)
                    {
                        this.txtStartDate.Text = string.Format("{0:yyyy-MM-dd}", project.StartDate);
                    }
                    if (project.EndDate.HasValue)
                    {
                        this.txtEndDate.Text = string.Format("{0:yyyy-MM-dd}", project.EndDate);
                    }
                    // An empty stored creator keeps the current user as the default.
                    if (!string.IsNullOrEmpty(project.CreateManId))
                    {
                        this.drpCreateMan.SelectedValue = project.CreateManId;
                    }
                    this.ddlProjectPrincipal.SelectedValue = project.ProjectPrincipal;
                    this.txtEquipmentName.Text = project.EquipmentName;
                    this.txtTagNum.Text = project.TagNum;
                    this.txtProductNum.Text = project.ProductNum;
                    this.txtBodyMaterial.Text = project.BodyMaterial;
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F4B314DA-1F95-4B82-2222-3A20ED04FA17", "提交"))
            {
                if (this.drpCreateMan.SelectedValue == Const._Null)
                {
                    ShowNotify("请选择创建人！");
                    return;
                }
                // Unlike ProjectSave, the principal here is a required dropdown.
                if (this.ddlProjectPrincipal.SelectedValue == Const._Null)
                {
                    ShowNotify("请选择项目经理！");
                    return;
                }
                Model.Base_Project newProject = new Model.Base_Project();
                string projectId = Request.QueryString["ProjectId"];
                newProject.ProjectCode = this.txtProjectCode.Text.Trim();
                newProject.ProjectName = this.txtProjectName.Text.Trim();
                if (!string.IsNullOrEmpty(this.txtStartDate.Text.Trim()))
                {
                    newProject.StartDate = Convert.ToDateTime(this.txtStartDate.Text.Trim());
                }
                if (!string.IsNullOrEmpty(this.txtEndDate.Text.Trim()))
                {
                    newProject.EndDate = Convert.ToDateTime(this.txtEndDate.Text.Trim());
                }
                newProject.ProjectPrincipal = this.ddlProjectPrincipal.SelectedValue;
                newProject.CreateManId = this.drpCreateMan.SelectedValue;
                // ProjectSoft "2" marks projects saved by this page. The duplicate checks below do
                // not filter by ProjectSoft, so they compare against projects of every type.
                newProject.ProjectSoft = "2";
                newProject.EquipmentName = this.txtEquipmentName.Text;
                newProject.TagNum = this.txtTagNum.Text;
                newProject.ProductNum = this.txtProductNum.Text;
                newProject.BodyMaterial = this.txtBodyMaterial.Text;
                // Projects saved here are always stored as open; the form has no closed box.
                newProject.IsClosed = false;



                if (string.IsNullOrEmpty(projectId))
                {
                    string pid = SQLHelper.GetNewID(typeof(Model.Base_Project));
                    projectId = pid;
                    newProject.ProjectId = pid;
                    //施工号和设备名称和产品编号相同判断是否已添加
                    if (Funs.DB.Base_Project.Count(p => p.ProjectCode == this.txtProjectCode.Text.Trim() && p.EquipmentName == this.txtEquipmentName.Text.Trim() && p.ProductNum == this.txtProductNum.Text.Trim()) == 0)
                    {
                        BLL.Base_ProjectService.AddProject(newProject);
                        #region  管理员除外
                        // The sysgly user is not linked; every other creator gets the project
                        // linked to their unit and is added as a project user.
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
                        BLL.Sys_LogService.AddLog(Const.System_1, this.CurrUser.LoginProjectId, CurrUser.UserId, "添加压力容器项目信息");
                    }
                    else
                    {
                        // The message lists the three values that together clashed.
                        Alert.ShowInParent("施工号(" + this.txtProjectCode.Text.Trim() + "),设备名称(" + this.txtEquipmentName.Text.Trim() + "),产品编号(" + this.txtProductNum.Text.Trim() + ")已存在！");
                        return;
                    }
                }
                else
                {
                    // On update the record being edited is excluded from the count, so saving it
                    // unchanged does not report itself as a duplicate.
                    if (Funs.DB.Base_Project.Count(p => p.ProjectCode == this.txtProjectCode.Text.Trim() && p.EquipmentName == this.txtEquipmentName.Text.Trim() && p.ProductNum == this.txtProductNum.Text.Trim() && p.ProjectId != projectId) == 0)
                    {
                        // Only TestEngineeringCode is copied from the stored record; other columns
                        // that this form does not set are left unset on newProject before
                        // UpdateProject.
                        Model.Base_Project newBase_Project = BLL.Base_ProjectService.GetProjectByProjectId(projectId);

                        newProject.ProjectId = projectId;
                        //保留检测工程编号                        
                        newProject.TestEngineeringCode = newBase_Project.TestEngineeringCode;

                        BLL.Base_ProjectService.UpdateProject(newProject);

                        BLL.Sys_LogService.AddLog(Const.System_1, this.CurrUser.LoginProjectId, CurrUser.UserId, "修改项目信息");
                    }
                    else
                    {
                        Alert.ShowInParent("施工号(" + this.txtProjectCode.Text.Trim() + "),设备名称(" + this.txtEquipmentName.Text.Trim() + "),产品编号(" + this.txtProductNum.Text.Trim() + ")已存在！");
                        return;
                    }
                }
                // Reached only after a successful add or update, since the duplicate branches
                // return first.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion
    }
}
