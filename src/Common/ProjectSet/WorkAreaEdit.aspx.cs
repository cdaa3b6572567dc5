/*
 * Creates or edits one work area in a dialog. On first load the work area ID and project ID come
 * from the query string. The project is replaced by the stored area's own project when one is
 * found. The unit, installation and supervisor-unit lists are then filled for that project before
 * PersonLoad copies the area into the form. Saving validates the form and checks the code against
 * existing ones, then inserts when no work area ID was given and updates otherwise.
 */
using System;
using System.Windows.Forms;
using BLL;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class WorkAreaEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 主键
        /// </summary>
        private string ProjectId
        {
            get
            {
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }

        /// <summary>
        /// 主键
        /// </summary>
        public string WorkAreaId
        {
            // An empty WorkAreaId marks a new record, and btnSave_Click uses it to choose between
            // add and update.
            get
            {
                return (string)ViewState["WorkAreaId"];
            }
            set
            {
                ViewState["WorkAreaId"] = value;
            }
        }
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.WorkAreaId = Request.Params["workAreaId"];
                this.ProjectId = Request.Params["projectId"];
                // Editing can arrive without projectId, since the grid's context menu sends only
                // workAreaId. The stored area's ProjectId therefore takes precedence whenever the
                // lookup finds one.
                Model.Project_WorkArea workArea = BLL.Project_WorkAreaService.getWorkAreaByWorkAreaId(this.WorkAreaId);
                if (workArea != null)
                {
                    this.ProjectId = workArea.ProjectId;
                }

                this.drpUnit.DataTextField = "UnitName";
                this.drpUnit.DataValueField = "UnitId";
                // The lists must be bound after ProjectId is settled, because each one is loaded
                // for that project.
                this.drpUnit.DataSource = BLL.Base_UnitService.GetUnitCodeByProjectIdList(this.ProjectId);
                this.drpUnit.DataBind();
                // btnSave_Click treats the selected value "null" as nothing chosen.
                BLL.Funs.FineUIPleaseSelect(this.drpUnit);

                this.drpInstallation.DataTextField = "Text";
                this.drpInstallation.DataValueField = "Value";
                this.drpInstallation.DataSource = BLL.Project_InstallationService.GetInstallationList(this.ProjectId);
                this.drpInstallation.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpInstallation);

                this.drpSupervisorUnit.DataTextField = "UnitName";
                this.drpSupervisorUnit.DataValueField = "UnitId";
                this.drpSupervisorUnit.DataSource = BLL.Base_UnitService.GetUnitsByProjectUnitType(this.ProjectId, "2");
                this.drpSupervisorUnit.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpSupervisorUnit);

                PersonLoad(workArea);
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        protected void PersonLoad(Model.Project_WorkArea workArea)
        {
            // Fields are filled only for an existing area. Dropdowns are set only when the stored
            // ID is non-empty, which leaves the placeholder for a new area or a blank reference.
            if (workArea != null)
            {
                if (!string.IsNullOrEmpty(workArea.UnitId))
                {
                    this.drpUnit.SelectedValue = workArea.UnitId;
                }
                this.txtWorkAreaCode.Text = workArea.WorkAreaCode;

                if (!string.IsNullOrEmpty(workArea.InstallationId))
                {
                    drpInstallation.SelectedValue = workArea.InstallationId;
                }
                this.txtDef.Text = workArea.Def;
                this.txtWorkAreaName.Text = workArea.WorkAreaName;
                if (!string.IsNullOrEmpty(workArea.SupervisorUnitId))
                {
                    this.drpSupervisorUnit.SelectedValue = workArea.SupervisorUnitId;
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8BB978BC-8461-4820-A0B0-E6C59A1CC855", "提交"))
            {
                // Unit, code, name and installation are required. The supervisor unit is optional
                // and is copied only when chosen.
                if (this.drpUnit.SelectedValue == "null" || string.IsNullOrEmpty(this.txtWorkAreaCode.Text.Trim())
                    || string.IsNullOrEmpty(this.txtWorkAreaName.Text.Trim()) || this.drpInstallation.SelectedValue == "null")
                {
                    Alert.ShowInTop("区域编号、区域名称、单位、装置不能为空！", MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // The code is checked within the project and the chosen installation, and the
                    // current WorkAreaId is passed along too.
                    if (BLL.Project_WorkAreaService.IsExistWorkAreaCode(this.ProjectId, this.txtWorkAreaCode.Text.Trim(), this.WorkAreaId, this.drpInstallation.SelectedValue))
                    {
                        Alert.ShowInTop("该项目装置下此区域编号已存在！", MessageBoxIcon.Warning);
                        return;
                    }
                }
                // A fresh entity is filled from the form for both add and update, and only the
                // update path sets WorkAreaId.
                Model.Project_WorkArea newItem = new Model.Project_WorkArea();
                newItem.ProjectId = this.ProjectId;
                newItem.WorkAreaCode = this.txtWorkAreaCode.Text.Trim();
                // Def is saved untrimmed, unlike the code and name.
                newItem.Def = this.txtDef.Text;
                newItem.WorkAreaName = this.txtWorkAreaName.Text.Trim();
                if (this.drpUnit.SelectedValue != "null")
                {
                    newItem.UnitId = this.drpUnit.SelectedValue;
                }

                if (this.drpInstallation.SelectedValue != "null")
                {
                    newItem.InstallationId = this.drpInstallation.SelectedValue;
                }

                if (this.drpSupervisorUnit.SelectedValue != "null")
                {
                    newItem.SupervisorUnitId = this.drpSupervisorUnit.SelectedValue;
                }
                if (string.IsNullOrEmpty(this.WorkAreaId))
                {
                    BLL.Project_WorkAreaService.AddWorkArea(newItem);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "增加施工区域");
                }
                else
                {
                    newItem.WorkAreaId = this.WorkAreaId;
                    BLL.Project_WorkAreaService.updateWorkArea(newItem);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改施工区域");
                }
                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                // Hiding the window with a postback fires Window1_Close on the opening WorkArea
                // page, which rebinds its grid.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
