/*
 * Shows one project's details read-only in a dialog. On first request it reads ProjectId from the
 * request, keeps it in ViewState, and, if the project exists, copies its fields into the controls.
 * Dates are shown as yyyy-MM-dd, and the type is shown by name rather than by id, through a second
 * lookup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectView : PageBase
    {
        #region 项目id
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
        #endregion

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // Request.Params also searches form, cookie and server values, not only the query
                // string.
                ProjectId = Request.Params["ProjectId"];
                if (!String.IsNullOrEmpty(ProjectId))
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
                            this. txtStartDate.Text = String.Format("{0:yyyy-MM-dd}", project.StartDate);
                        }
                        if (project.EndDate.HasValue)
                        {
                            this.txtEndDate.Text = String.Format("{0:yyyy-MM-dd}", project.EndDate);
                        }
                        // The lookup runs only when the project has a type id; otherwise the type
                        // box stays empty.
                        if (!string.IsNullOrEmpty(project.ProjectTypeId))
                        {
                            // Shows the type's name instead of its id, which is why this page uses
                            // a text box where the edit page uses a dropdown.
                            this. txtProjectType.Text = BLL.Base_ProjectTypeService.GetProjectTypeByProjectTypeId(project.ProjectTypeId).ProjectTypeName;
                        }
                        this. txtProjectPrincipal.Text = project.ProjectPrincipal;
                        this.txtConstructionPrincipal.Text = project.ConstructionPrincipal;
                        this.txtRemark.Text = project.Remark;
                        // A null IsClosed leaves the box unticked.
                        if (project.IsClosed != null)
                        {
                            this.ckbIsClosed.Checked = (bool)project.IsClosed;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
