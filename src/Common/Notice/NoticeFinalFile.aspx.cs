/*
 * Edits a notice's final-file record. On first load the page fills the organizer drop-down and, if
 * the request's NoticeId matches a stored notice, shows its fields and hides the save button.
 * Saving builds a new Common_Notice from the form in the approve-completed state, then updates the
 * record under the current NoticeId or inserts it under a fresh key. The attachment button saves
 * first when no NoticeId exists yet, so the uploader window always gets a key to attach files to.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.common.Notice
{
    public partial class NoticeFinalFile : PageBase
    {
        #region 公開屬性
        /// <summary>
        /// Kept in ViewState so the id set on first load, or assigned by an insert, survives later
        /// postbacks; it is null until set.
        /// </summary>
        public string NoticeId
        {
            get
            {
                return (string)ViewState["NoticeId"];
            }
            set
            {
                ViewState["NoticeId"] = value;
            }
        }
        #endregion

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
                btnClose.OnClientClick = ActiveWindow.GetHideReference();

                this.drpClearUpMan.DataTextField = "UserName";
                this.drpClearUpMan.DataValueField = "UserId";
                // Only users with IsPost true are offered, sorted by UserName.
                this.drpClearUpMan.DataSource = (from x in Funs.DB.Sys_User where x.IsPost == true orderby x.UserName select x).ToList();
                this.drpClearUpMan.DataBind();
                Funs.FineUIPleaseSelect(this.drpClearUpMan);
                NoticeId = Request.Params["NoticeId"];

                Model.Common_Notice notice = BLL.Common_NoticeService.GetNoticeByNoticeId(NoticeId);
                if (notice != null)
                {
                    this.txtNoticeCode.Text = notice.NoticeCode;
                    this.txtNoticeTitle.Text = notice.NoticeTitle;
                    this.drpClearUpMan.SelectedValue = notice.ClearUpMan;
                   
                    this.txtMainContent.Text = notice.MainContent;
                    // An existing notice opens for viewing: with save hidden, only the attachment
                    // link and close remain.
                    this.btnSave.Hidden = true;
                }
            }
        }
        #endregion

        protected void btnSave_Click(object sender, EventArgs e)
        {
            SaveData(true);
        }

        private void SaveData(bool isClose)
        {
            // "0" is treated as no selection, so nothing is saved until an organizer is chosen.
            if (this.drpClearUpMan.SelectedValue == "0")
            {
                ShowNotify("请选择整理人！", MessageBoxIcon.Warning);
                return;
            }
            Model.Common_Notice notice = BLL.Common_NoticeService.GetNoticeByNoticeId(NoticeId);
            // Runs when no stored notice matches or an id is set, so a non-empty NoticeId always
            // leads to an update and an empty one leads to an insert.
            if (notice == null || !string.IsNullOrEmpty(NoticeId))
            {
                Model.Common_Notice newNotice = new Model.Common_Notice();
                if (!string.IsNullOrEmpty(CurrUser.LoginProjectId))
                {
                    newNotice.ProjectId = CurrUser.LoginProjectId;
                }
                newNotice.SystemId = CurrUser.LoginSystemId;
                newNotice.NoticeCode = this.txtNoticeCode.Text.Trim();
                newNotice.NoticeTitle = this.txtNoticeTitle.Text.Trim();
                newNotice.IsRelease = false;
                if (this.drpClearUpMan.SelectedValue != "0")
                {
                    newNotice.ClearUpMan = this.drpClearUpMan.SelectedValue;
                }
                else
                {
                    newNotice.ClearUpMan = null;
                }
                newNotice.MainContent = this.txtMainContent.Text.Trim();
                newNotice.Flag = "1";
                // The record is stored directly in the approve-completed state.
                newNotice.State = BLL.Const.Common_Notice_ApproveCompleted;
                newNotice.AccessProjectId = CurrUser.LoginProjectId;
                newNotice.AccessSystemId = CurrUser.LoginSystemId;
                // A key is generated on every save but used only by the insert branch.
                string newKeyID = SQLHelper.GetNewID(typeof(Model.Common_Notice));
                if (!string.IsNullOrEmpty(NoticeId))
                {
                    newNotice.NoticeId = NoticeId;
                    var oldNotice = BLL.Common_NoticeService.GetNoticeByNoticeId(NoticeId);
                   
                    // The update takes all fields from the form; CompileDate is set only on the
                    // insert path.
                    BLL.Common_NoticeService.UpdateNotice(newNotice);
                    BLL.Sys_LogService.AddLog(this.CurrUser.LoginSystemId, CurrUser.LoginProjectId, this.CurrUser.UserId, "修改管理通知定稿文件");
                }
                else
                {
                    newNotice.NoticeId = newKeyID;
                    // Storing the new key makes later saves and the upload link reuse this record
                    // instead of inserting again.
                    NoticeId = newKeyID;
                    newNotice.CompileDate = DateTime.Now;
                    BLL.Common_NoticeService.AddNotice(newNotice);
                    BLL.Sys_LogService.AddLog(this.CurrUser.LoginSystemId, CurrUser.LoginProjectId, this.CurrUser.UserId, "添加管理通知定稿文件");
                }
            }
            if (isClose)
            {
                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // Hides the window with a postback reference so the opening page receives a
                // postback.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }

        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            if (this.drpClearUpMan.SelectedValue == "0")
            {
                ShowNotify("请选择整理人！", MessageBoxIcon.Warning);
                return;
            }
            if (string.IsNullOrEmpty(NoticeId))
            {
                // Passes false so the page stays open and the uploader below gets the new
                // NoticeId.
                SaveData(false);
            }

            //附件
            string menuId = string.Empty;
            // For any other system menuId stays empty.
            if (CurrUser.LoginSystemId == BLL.Const.System_1)
            {
                menuId = "7A07FD8A-18FC-44D4-ACDC-E4F80C6122B5";
            }
            string type = "0";
            // The uploader is editable only when the user has 提交 power on the menu and the page
            // was opened without a NoticeId: a new notice gives edit=1, an existing one gives
            // edit=0.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, menuId, "提交") && string.IsNullOrEmpty(Request.Params["NoticeId"]))
            {
                type = "1";
            }
            // Files are stored under FileUpload/Notice and keyed by NoticeId.
            PageContext.RegisterStartupScript(Window1.GetShowReference("../../AttachFile/webuploader.aspx?toKeyId=" + NoticeId + "&path=FileUpload/Notice&menuId=" + menuId + "&edit=" + type  + ""));
        }
    }
}
