/*
 * Adds or edits a single work area inside a popup window. A WorkAreaId in the query string selects
 * edit mode and loads the record; without one the page adds a record under the installation given
 * in the query string. Project and installation ids are kept in ViewState and shown read-only by
 * name. On save, the code must be unique within the installation and a construction unit is
 * required. The save then updates or inserts, logs the action, and closes the window with a
 * postback so the opener can refresh.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.Common.ProjectSet
{
    public partial class WorkAreaEdit : PageBase
    {
        /// <summary>
        /// Null or empty means add mode. Both Page_Load and btnSave_Click branch on it.
        /// </summary>
        public string WorkAreaId
        {
            get
            {
                return (string)ViewState["WorkAreaId"];
            }
            set
            {
                ViewState["WorkAreaId"] = value;
            }
        }
        public string ProjectId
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
        public string InstallationId
        {
            get
            {
                return (string)ViewState["InstallationId"];
            }
            set
            {
                ViewState["InstallationId"] = value;
            }
        }

        /// <summary>
        /// 維T
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.txtWorkAreaCode.Focus();
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // In add mode these query-string values decide the new record's installation and
                // project. In edit mode they are overwritten below from the stored record.
                InstallationId = Request.Params["InstallationId"];
                var ins = BLL.Project_InstallationService.GetProject_InstallationByInstallationId(InstallationId);
                if (ins != null)
                {
                    ProjectId = ins.ProjectId;
                }
                
                WorkAreaId = Request.Params["WorkAreaId"];               
                if (!string.IsNullOrEmpty(WorkAreaId))
                {
                    var workArea = BLL.Project_WorkAreaService.GetProject_WorkAreaByWorkAreaId(WorkAreaId);
                    if (workArea != null)
                    {
                        this.txtWorkAreaCode.Text = workArea.WorkAreaCode;
                        this.txtWorkAreaName.Text = workArea.WorkAreaName;
                        this.txtRemark.Text = workArea.Remark;
                        // Edit mode takes project and installation from the record itself, so the
                        // unit lists and name fields reflect where the record really belongs.
                        this.ProjectId = workArea.ProjectId;
                        this.InstallationId = workArea.InstallationId;
                        // The dropdowns are filled before their SelectedValue is set, because a
                        // value can only be selected once its item exists.
                        BLL.Base_UnitService.InitProjectUnitDropDownList(this.drpUnit, true, this.ProjectId, "5", Resources.Lan.PleaseSelect);
                        BLL.Base_UnitService.InitProjectUnitDropDownList(this.drpSupervisorUnit, true, this.ProjectId, "3", Resources.Lan.PleaseSelect);
                        if (!string.IsNullOrEmpty(workArea.UnitId))
                        {
                            this.drpUnit.SelectedValue = workArea.UnitId;
                        }
                        if (!string.IsNullOrEmpty(workArea.SupervisorUnitId))
                        {
                            this.drpSupervisorUnit.SelectedValue = workArea.SupervisorUnitId;
                        }
                    }
                }
                else
                {
                    // The add-mode dropdowns use the project derived from the query-string
                    // installation.
                    BLL.Base_UnitService.InitProjectUnitDropDownList(this.drpUnit, true, this.ProjectId, "5", Resources.Lan.PleaseSelect);
                    BLL.Base_UnitService.InitProjectUnitDropDownList(this.drpSupervisorUnit, true, this.ProjectId, "3", Resources.Lan.PleaseSelect);
                }
                var project = BLL.Base_ProjectService.GetProjectByProjectId(this.ProjectId);
                if (project != null)
                {
                    this.txtProject.Text = project.ProjectName;
                }

                var installation = BLL.Project_InstallationService.GetProject_InstallationByInstallationId(InstallationId);
                if (installation != null)
                {
                    this.txtInstallation.Text = installation.InstallationName;
                }
            }
        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string newKeyID = string.Empty;
            // The id is settled before the duplicate-code check, because that check takes the
            // record's id as well as the code and installation. A new record gets a freshly
            // generated id here.
            if (!string.IsNullOrEmpty(WorkAreaId))
            {
                newKeyID = WorkAreaId; 
            }
            else
            {
                newKeyID = SQLHelper.GetNewID(typeof(Model.Project_WorkArea));
            }
            
            if (BLL.Project_WorkAreaService.IsExitWorkAreaCodeToIns(this.txtWorkAreaCode.Text.Trim(),this.InstallationId, newKeyID))
            {
                Alert.ShowInTop(Resources.Lan.CodeExists, MessageBoxIcon.Warning);
                return;
            }
            // "null" is the prompt item's value, so a construction unit is mandatory. The
            // supervisor unit further down is optional.
            if (this.drpUnit.SelectedValue == "null")
            {
                Alert.ShowInTop(Resources.Lan.PleaseSelectConstructionUnit, MessageBoxIcon.Warning);
                return;
            }
            Model.Project_WorkArea newPipingArea = new Model.Project_WorkArea
            {
                WorkAreaCode = this.txtWorkAreaCode.Text.Trim(),
                WorkAreaName = this.txtWorkAreaName.Text.Trim(),
                ProjectId = ProjectId,
                InstallationId = this.InstallationId,
                UnitId = this.drpUnit.SelectedValue,                
                Remark = this.txtRemark.Text.Trim(),
            };
            // SupervisorUnitId is left unset when no supervisor unit is chosen.
            if (this.drpSupervisorUnit.SelectedValue != "null")
            {
                newPipingArea.SupervisorUnitId = this.drpSupervisorUnit.SelectedValue;
            }

            if (!string.IsNullOrEmpty(WorkAreaId))
            {
                // Update keeps the existing id. Insert uses the id generated above, so the checked
                // id and the stored id are the same.
                newPipingArea.WorkAreaId = WorkAreaId;
                BLL.Project_WorkAreaService.UpdateProject_WorkArea(newPipingArea);
                BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A4308F9A-0280-49C5-BEE4-FA858FE1CE24", "修改", WorkAreaId);
            }
            else
            {
                newPipingArea.WorkAreaId = newKeyID;               
                BLL.Project_WorkAreaService.AddProject_WorkArea(newPipingArea);
                BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A4308F9A-0280-49C5-BEE4-FA858FE1CE24", "增加", newKeyID);
            }
           
            ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            // Hides the popup and posts back the parent page, which lets the list page rebind.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
    }
}
