/*
 * Edit form for one project picture record, opened in a popup window. On first load an id in the
 * query string fills the fields from the stored record; no id means a new record dated today.
 * Uploading through filePhoto saves the image under ~/upload and puts its path into imgPhoto, and
 * btnSave later copies that path into AttachUrl. Save updates the record when an id was passed and
 * otherwise inserts one with a new id, logs the action, then closes the window with a postback so
 * the list page rebinds.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectPictureEdit : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button hides the popup on the client without a server round trip.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string ProjectPictureId = Request.Params["ProjectPictureId"];

                if (!string.IsNullOrEmpty(ProjectPictureId))
                {
                    var getData = BLL.Project_ProjectPictureService.GetProjectPictureById(ProjectPictureId);
                    if (getData != null)
                    {
                        this.txtProjectPictureCode.Text = getData.ProjectPictureCode;
                        this.txtProjectPictureName.Text = getData.ProjectPictureName;
                        // A missing CreateDate leaves the date box empty; otherwise it is shown as
                        // yyyy-MM-dd.
                        if (getData.CreateDate != null)
                        {
                            this.txtCreateDate.Text = string.Format("{0:yyyy-MM-dd}", getData.CreateDate);
                        }
                        // IsShow is compared with true, so both false and null leave the box
                        // unchecked.
                        if (getData.IsShow == true)
                        {
                            this.cbIsShow.Checked = true;
                        }
                        else
                        {
                            this.cbIsShow.Checked = false;
                        }
                        this.txtRemark.Text = getData.Remark;
                        // The image control is set only when a stored path exists, so an empty
                        // path keeps the control's default.
                        if (!string.IsNullOrEmpty(getData.AttachUrl))
                        {
                            imgPhoto.ImageUrl = getData.AttachUrl;
                        }
                    }
                }
                else
                {
                    this.txtCreateDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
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
            // This check and the log entries written below use the same menu id.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "36B10E8B-3DBA-4244-9996-746C90B4B710", "保存"))
            {
                // Whether the save is an update or an insert depends only on whether the window
                // was opened with a ProjectPictureId.
                string ProjectPictureId = Request.Params["ProjectPictureId"];
                Model.Project_ProjectPicture newProjectPicture = new Model.Project_ProjectPicture();
                newProjectPicture.ProjectPictureCode = this.txtProjectPictureCode.Text.Trim();
                newProjectPicture.ProjectPictureName = this.txtProjectPictureName.Text.Trim();
                // The date text is converted through Funs.GetNewDateTime before it is stored.
                newProjectPicture.CreateDate = BLL.Funs.GetNewDateTime(this.txtCreateDate.Text.Trim());
                if (cbIsShow.Checked)
                {
                    newProjectPicture.IsShow = true;
                }
                else
                {
                    newProjectPicture.IsShow = false;
                }
                newProjectPicture.Remark = this.txtRemark.Text.Trim();
                // The attachment path is read from the image control, so it holds the last upload
                // in this window or else the loaded record's path.
                newProjectPicture.AttachUrl = imgPhoto.ImageUrl;

                if (!string.IsNullOrEmpty(ProjectPictureId))
                {
                    newProjectPicture.ProjectPictureId = ProjectPictureId;
                    BLL.Project_ProjectPictureService.UpdateProjectPicture(newProjectPicture);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "36B10E8B-3DBA-4244-9996-746C90B4B710", "修改", ProjectPictureId);
                }
                else
                {
                    // A new id is generated only for inserts; it is also the key of the 增加 log
                    // entry.
                    ProjectPictureId = SQLHelper.GetNewID(typeof(Model.Project_ProjectPicture));
                    newProjectPicture.ProjectPictureId = ProjectPictureId;

                    BLL.Project_ProjectPictureService.AddProjectPicture(newProjectPicture);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "36B10E8B-3DBA-4244-9996-746C90B4B710", "增加", ProjectPictureId);
                }
                ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                // Hides the window with a postback, which fires the list page's Window1_Close
                // handler and rebinds its grid.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// 图片上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void filePhoto_FileSelected(object sender, EventArgs e)
        {
            if (this.filePhoto.HasFile)
            {
                string shortName = filePhoto.ShortFileName;
                // A file rejected by ValidateFileType ends the upload with a warning, and nothing
                // is saved.
                if (!ValidateFileType(shortName))
                {
                    ShowNotify(Resources.Lan.InvalidFileType, MessageBoxIcon.Warning);
                    return;
                }

                // Colons, spaces, backslashes and slashes become underscores, and the current tick
                // count is put in front so repeat uploads of one name get different file names.
                // Example: "site plan.jpg" becomes "<ticks>_site_plan.jpg".
                shortName = shortName.Replace(":", "_").Replace(" ", "_").Replace("\\", "_").Replace("/", "_");
                shortName = System.DateTime.Now.Ticks.ToString() + "_" + shortName;
		
		filePhoto.SaveAs(Server.MapPath("~/upload/" + shortName));
                imgPhoto.ImageUrl = "~/upload/" + shortName;
                // Resetting clears the upload control so the same file can be chosen again.
                this.filePhoto.Reset();
                // The extension is taken from the last dot and compared case-sensitively. Only a
                // lowercase ".jpg" checks the show box; ".JPG" or ".png" leave it unchecked.
                var extension = shortName.Substring(shortName.LastIndexOf('.'));
                if (extension == ".jpg")
                {
                    this.cbIsShow.Checked = true;
                }
                else
                {
                    this.cbIsShow.Checked = false;
                }
            }
        }
    }
}
