/*
 * Shows one notice read-only. On the first request it reads the notice named by the noticeId query
 * value and fills its code, title, compiler name, release flag, content and access lists. It also
 * lists the sign records that have a sign date. The attachment link opens the uploader for that
 * notice without an edit parameter.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using System.Data;
using BLL;

namespace FineUIPro.Web.common.Notice
{
    public partial class NoticeSignParticular : PageBase
    {
        #region 定义属性
        /// <summary>
        /// 主键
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

        /// <summary>
        /// 通知状态
        /// </summary>
        public string State
        {
            get
            {
                return (string)ViewState["State"];
            }

            set
            {
                ViewState["State"] = value;
            }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.NoticeId = Request.QueryString["noticeId"];
                this.State = BLL.Common_NoticeService.GetNoticeByNoticeId(this.NoticeId).State;
                ///绑定本页面的基本信息
                Model.Common_Notice notice = BLL.Common_NoticeService.GetNoticeByNoticeId(this.NoticeId);
                if (notice != null)
                {
                    this.txtNoticeCode.Text = notice.NoticeCode;
                    this.txtNoticeTitle.Text = notice.NoticeTitle;
                    if (notice.ClearUpMan != null)
                    {
                        Model.Sys_User userC = BLL.Sys_UserService.GetUsersByUserId(notice.ClearUpMan);
                        if (userC != null)
                        {
                            this.txtClearUpMan.Text = userC.UserName;
                        }
                    }
                    // The release box gets text only for a released notice; otherwise it keeps its
                    // markup value.
                    if (notice.IsRelease == true)
                    {
                        this.txtIsRelease.Text = "已发布";
                    }
                    this.txtMainContent.Text = notice.MainContent;
                    this.txtProjects.Text = notice.AccessProjectText;
                    this.txtSystems.Text = notice.AccessSystemText;
                    // Only completed sign steps, those with a SinaDate, appear in the grid.
                    this.Grid1.DataSource = Funs.DB.View_Common_NoticeSign.Where(x => x.NoticeId == this.NoticeId && x.SinaDate != null);
                    this.Grid1.DataBind();
                }
            }
        }

        /// <summary>
        /// 附件管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            string menuid = string.Empty;
            // The menu id is filled only under System_1; other systems pass an empty one to the
            // uploader.
            if (this.CurrUser.LoginSystemId == BLL.Const.System_1)
            {
                menuid = "7A07FD8A-18FC-44D4-ACDC-E4F80C6122B5";
            }
            // No edit parameter is added here, while NoticeSign sends edit=0 or edit=1.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/Notice&menuId={1}", this.NoticeId, menuid)));
        }
    }
}
