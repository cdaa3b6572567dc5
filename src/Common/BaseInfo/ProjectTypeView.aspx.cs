/*
 * Shows one project type's name and remark read-only in a dialog. On first request it reads
 * ProjectTypeId from the request, keeps it in ViewState, and fills the two boxes if the type
 * exists; the close button only hides the dialog on the client.
 */
using System;
using BLL;
using Model;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectTypeView : PageBase
    {
        #region 项目id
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
                // An empty id or an unknown type leaves both boxes blank.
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

    }
}
