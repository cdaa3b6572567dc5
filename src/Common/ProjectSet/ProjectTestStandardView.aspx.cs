/*
 * Fills a read-only form for one project test standard, given by the projectTestStandardId request
 * parameter, turning its project and detection type ids into their names; the close button only
 * hides the window.
 */
using System;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectTestStandardView : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载：项目检测标准（只读）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                var getData = BLL.Project_TestStandardService.GetProjectTestStandardById(Request.Params["projectTestStandardId"]);
                // An unknown id leaves every box empty, and a missing project or detection type
                // leaves only its own box empty.
                if (getData != null)
                {
                    var project = BLL.Base_ProjectService.GetProjectByProjectId(getData.ProjectId);
                    if (project != null)
                    {
                        this.txtProject.Text = project.ProjectName;
                    }
                    var detectionType = BLL.Base_DetectionTypeService.GetDetectionTypeByDetectionTypeId(getData.DetectionTypeId);
                    if (detectionType != null)
                    {
                        this.txtDetectionType.Text = detectionType.DetectionTypeName;
                    }
                    this.txtTestStandardNames.Text = getData.TestStandardNames;
                }
            }
        }
        #endregion
    }
}
