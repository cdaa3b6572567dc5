/*
 * Lets a user act on a notice in its signing workflow. The page loads the notice named by the
 * noticeId query value, shows its content and completed sign records, and offers the next sign
 * step plus a handler chosen from posted users. NoticeId and State are kept in ViewState so they
 * survive postbacks. On submit, SaveData either completes the pending sign record when the notice
 * is at the sign state and the user agrees, or stamps the current record and adds a new one for
 * the chosen handler and step. It then rewrites the notice with the selected step as its new
 * state.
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
    public partial class NoticeSign : PageBase
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string NoticeId
        {
            get
            {
                // Backed by ViewState so the value survives postbacks; it is null until Page_Load
                // sets it.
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

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.LoadData();
                this.drpSignMan.DataTextField = "UserName";
                this.drpSignMan.DataValueField = "UserId";
                // Only users with IsPost set are offered as handlers, sorted by name, and a
                // please-select entry is added after binding.
                this.drpSignMan.DataSource = BLL.Funs.DB.Sys_User.Where(x => x.IsPost == true).OrderBy(x => x.UserName).ToList();
                this.drpSignMan.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpSignMan);
                Model.Sys_System system = BLL.Funs.DB.Sys_System.FirstOrDefault(x => x.SystemId == CurrUser.LoginSystemId);
                if (system != null)
                {
                    // The project and system rows are shown for system type 0 or for type 1
                    // without multiple projects, and hidden for any other type; if no system
                    // record matches, they keep their markup setting.
                    if ((system.SystemType == "0") || (system.SystemType == "1" && system.IsMoreProject == false)) //集团无项目
                    {
                        this.trProjects.Hidden = false;
                        this.trSystems.Hidden = false;
                    }
                    else
                    {
                        this.trProjects.Hidden = true;
                        this.trSystems.Hidden = true;
                    }
                }
                this.NoticeId = Request.QueryString["noticeId"];
                // State decides which sign steps are offered and whether a handler must be chosen.
                this.State = BLL.Common_NoticeService.GetNoticeByNoticeId(this.NoticeId).State;
                if (!string.IsNullOrEmpty(this.State))
                {
                    this.drpSignStep.DataTextField = "Name";
                    this.drpSignStep.DataValueField = "Id";
                    this.drpSignStep.DataSource = BLL.Common_NoticeService.GetNetSignStepByState(this.State);
                    this.drpSignStep.DataBind();
                    // Index 1 is preselected, the same choice rblIsAgree_SelectedIndexChanged
                    // makes on agreement; it picks index 0 on disagreement.
                    this.drpSignStep.SelectedIndex = 1;
                    // At the sign state no next handler is chosen, so the handler list is locked.
                    if (this.State == BLL.Const.Common_Notice_Sign)
                    {
                        this.drpSignMan.Enabled = false;
                    }
                }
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
                    this.txtMainContent.Text = notice.MainContent;
                    this.txtProjects.Text = notice.AccessProjectText;
                    this.txtSystems.Text = notice.AccessSystemText;
                    // Only records with a SinaDate, that is steps already signed, are listed.
                    this.Grid1.DataSource = Funs.DB.View_Common_NoticeSign.Where(x => x.NoticeId == this.NoticeId && x.SinaDate != null);
                    this.Grid1.DataBind();
                }
            }
        }

        /// <summary>
        /// 加载基础信息
        /// </summary>
        private void LoadData()
        {
            this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Without the submit right the click does nothing and no message is shown.
            if (this.GetRolePowerBySystemMenuId("提交"))
            {
                this.SaveData(true);
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData(bool isClose)
        {
            // isClose is true for submit and false when saving before opening attachments, and
            // only submit enforces the handler choice.
            if (isClose)
            {
                if (this.State != BLL.Const.Common_Notice_Sign)
                {
                    // The text "null" is the handler list's value when nothing is chosen.
                    if (this.drpSignMan.SelectedValue == "null")
                    {
                        this.ShowNotify("请选择办理人员！", MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            // Agreeing at the sign state completes the pending sign record with date, opinion and
            // agreement, and no new record is added.
            if (State == BLL.Const.Common_Notice_Sign && rblIsAgree.SelectedValue == "True")
            {
                ///签发人的信息更新
                Model.Common_NoticeSign noticeSign = BLL.Common_NoticeSignService.GetNoticeSignByNoticeId(this.NoticeId);
                noticeSign.SinaDate = DateTime.Now;
                noticeSign.SignIdea = this.txtSignIdea.Text.Trim();
                // SelectedValue is parsed by Convert.ToBoolean, so the radio values must be the
                // text True or False.
                noticeSign.IsAgree = Convert.ToBoolean(this.rblIsAgree.SelectedValue);
                BLL.Common_NoticeSignService.UpdateNoticeSign(noticeSign);
            }
            else
            {
                // Otherwise a chosen handler closes out the current record and opens a new one for
                // that handler at the selected step; with no handler chosen, no sign record
                // changes.
                if (this.drpSignMan.SelectedValue != "null")
                {
                    ///签发人的信息添加及更新
                    Model.Common_NoticeSign noticeSign = BLL.Common_NoticeSignService.GetNoticeSignByNoticeId(this.NoticeId);
                    noticeSign.SinaDate = DateTime.Now;
                    noticeSign.SignIdea = this.txtSignIdea.Text.Trim();
                    noticeSign.IsAgree = Convert.ToBoolean(this.rblIsAgree.SelectedValue);
                    BLL.Common_NoticeSignService.UpdateNoticeSign(noticeSign);

                    ///签发人的信息添加及更新
                    Model.Common_NoticeSign noticeSignNew = new Model.Common_NoticeSign();
                    noticeSignNew.NoticeId = this.NoticeId;
                    noticeSignNew.SignMan = this.drpSignMan.SelectedValue;
                    noticeSignNew.SignStep = this.drpSignStep.SelectedValue;
                    BLL.Common_NoticeSignService.AddNoticeSign(noticeSignNew);
                }
            }

            // A new notice object is built from the form, and the fields this page does not edit
            // are copied from the stored notice so the update keeps them.
            Model.Common_Notice notice = new Model.Common_Notice
            {
                NoticeCode = this.txtNoticeCode.Text.Trim(),
                NoticeTitle = this.txtNoticeTitle.Text.Trim()
            };
            if (!string.IsNullOrEmpty(CurrUser.LoginProjectId))
            {
                notice.ProjectId = CurrUser.LoginProjectId;
            }
            notice.SystemId = CurrUser.LoginSystemId;
            notice.MainContent = this.txtMainContent.Text.Trim();
            if (!string.IsNullOrEmpty(this.NoticeId))
            {
                notice.NoticeId = this.NoticeId;
                Model.Common_Notice newNotice = BLL.Common_NoticeService.GetNoticeByNoticeId(this.NoticeId);
                notice.ClearUpMan = newNotice.ClearUpMan;
                notice.IsRelease = newNotice.IsRelease;
                // The selected step becomes the notice's new state, which the next load of this
                // page reads into State.
                notice.State = this.drpSignStep.SelectedValue;
                notice.AccessProjectId = newNotice.AccessProjectId;
                notice.AccessSystemId = newNotice.AccessSystemId;
                notice.AccessProjectText = newNotice.AccessProjectText;
                notice.AccessSystemText = newNotice.AccessSystemText;
                BLL.Common_NoticeService.UpdateNotice(notice);

                // The edit entry is logged only for an existing notice; the compile entry below is
                // logged on every save.
                BLL.Sys_LogService.AddLog(CurrUser.LoginSystemId, CurrUser.LoginProjectId, CurrUser.UserId, "修改通知");
            }
            BLL.Sys_LogService.AddLog(CurrUser.LoginSystemId, CurrUser.LoginProjectId, CurrUser.UserId, "编制通知");
            if (isClose)
            {
                // Only submit closes the dialog and posts back, so the attachment path leaves the
                // page open.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }

        /// <summary>
        /// 是否同意
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rblIsAgree_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler list is re-enabled first and locked again only when the user agrees at
            // the sign state.
            this.drpSignMan.Enabled = true;
            if (this.rblIsAgree.SelectedValue == "True")
            {
                if (State == BLL.Const.Common_Notice_Sign)
                {
                    this.drpSignMan.Enabled = false;
                }
                this.drpSignStep.SelectedIndex = 1;
            }
            else
            {
                this.drpSignStep.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 附件管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // An unsaved notice is saved first without closing, so the uploader has a key to
            // attach files to.
            if (string.IsNullOrEmpty(this.NoticeId))
            {
                this.SaveData(false);
            }
            string menuid = string.Empty;
            // The menu id is set only under System_1; otherwise it stays empty and is passed as
            // empty to the power check and the uploader.
            if (this.CurrUser.LoginSystemId == BLL.Const.System_1)
            {
                menuid = "7A07FD8A-18FC-44D4-ACDC-E4F80C6122B5";
            }
            string editflag = "0";
            // edit=1 is sent to the uploader when the user holds the submit right on that menu,
            // otherwise edit=0.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, menuid, "提交"))
            {
                editflag = "1";
            }
            // Attachments are keyed by NoticeId and stored under the FileUpload/Notice path.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/Notice&menuId={1}&edit={2}", this.NoticeId, menuid, editflag)));
        }

        /// <summary>
        /// 权限
        /// </summary>
        /// <param name="btnType"></param>
        /// <returns></returns>
        private bool GetRolePowerBySystemMenuId(string btnType)
        {
            bool isRolepower = false;
            // Users outside System_1 never receive the right, so submit does nothing for them.
            if (this.CurrUser.LoginSystemId == BLL.Const.System_1)
            {
                isRolepower = BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7A07FD8A-18FC-44D4-ACDC-E4F80C6122B5", btnType);
            }
            return isRolepower;
        }
    }
}
