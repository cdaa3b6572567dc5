/*
 * Shows one work area read-only in a popup, loaded by the WorkAreaId query parameter. Project,
 * installation and unit ids are turned into names through service lookups. If no record matches,
 * every field stays blank.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.Common.ProjectSet
{
    public partial class WorkAreaView : PageBase
    {

        /// <summary>
        /// 鰱Jn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                // Read only on first load. The page keeps no state, so postbacks need nothing
                // here.
                string WorkAreaId = Request.Params["WorkAreaId"];
                var workArea = BLL.Project_WorkAreaService.GetProject_WorkAreaByWorkAreaId(WorkAreaId);
                if (workArea != null)
                {
                    this.txtWorkAreaCode.Text = workArea.WorkAreaCode;
                    this.txtRemark.Text = workArea.Remark;

                    var project = BLL.Base_ProjectService.GetProjectByProjectId(workArea.ProjectId);
                    if (project != null)
                    {
                        this.txtProject.Text = project.ProjectName;
                    }

                    // The installation and both unit names are looked up by id and written to the
                    // text boxes directly, with no null check of their own.
                    this.txtInstallationName.Text = BLL.Project_InstallationService.GetProject_InstallationNameByInstallationId(workArea.InstallationId);
                    this.txtUnitName.Text = BLL.Base_UnitService.GetUnitNameByUnitId(workArea.UnitId);
                    this.txtSupervisorUnitName.Text = BLL.Base_UnitService.GetUnitNameByUnitId(workArea.SupervisorUnitId);
                }
            }
        }
    }
}
