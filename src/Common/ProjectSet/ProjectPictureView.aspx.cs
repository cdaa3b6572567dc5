/*
 * Read-only popup showing one project picture record, chosen by the ProjectPictureId query value,
 * with the same field formatting as the edit page. The fields stay empty when the id is missing or
 * matches no record, and the close button only hides the window on the client.
 */
using System;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectPictureView : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string ProjectPictureId = Request.Params["ProjectPictureId"];
                if (!string.IsNullOrEmpty(ProjectPictureId))
                {
                    var getData = BLL.Project_ProjectPictureService.GetProjectPictureById(ProjectPictureId);
                    if (getData != null)
                    {
                        this.txtProjectPictureCode.Text = getData.ProjectPictureCode;
                        this.txtProjectPictureName.Text = getData.ProjectPictureName;
                        // CreateDate is shown as yyyy-MM-dd only when present, and IsShow counts
                        // as checked only when it is true, so null shows unchecked.
                        if (getData.CreateDate != null)
                        {
                            this.txtCreateDate.Text = string.Format("{0:yyyy-MM-dd}", getData.CreateDate);
                        }
                        if (getData.IsShow == true)
                        {
                            this.cbIsShow.Checked = true;
                        }
                        else
                        {
                            this.cbIsShow.Checked = false;
                        }
                        this.txtRemark.Text = getData.Remark;
                        if (!string.IsNullOrEmpty(getData.AttachUrl))
                        {
                            imgPhoto.ImageUrl = getData.AttachUrl;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
