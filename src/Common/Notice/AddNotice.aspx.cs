/*
 * Lets a user create or edit a notice and route it to a handler for approval. On first load,
 * Page_Load fills the user, project and system lists. When the query string carries a notice id,
 * it also loads that notice's fields. SaveData then builds a fresh notice entity from the form and
 * inserts or updates it. It also creates or reuses an unsigned sign entry for the chosen handler.
 * NoticeId lives in ViewState, so once the attachment button saves a draft, later saves update
 * that record instead of inserting another.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FineUIPro.Web.common.Notice
{
    public partial class AddNotice : PageBase
    {
        /// <summary>
        /// Kept in ViewState so it survives postbacks. It is empty for a new notice until SaveData
        /// assigns the generated key.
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
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {

            // The lists are bound only once, so postbacks keep the user's selections.
            if (!IsPostBack)
            {

                LoadData();
                this.drpClearUpMan.DataTextField = "UserName";
                this.drpClearUpMan.DataValueField = "UserId";
                // Only users with IsPost true are offered, sorted by name.
                this.drpClearUpMan.DataSource = Funs.DB.Sys_User.Where(x => x.IsPost == true).OrderBy(x => x.UserName).ToList();
                this.drpClearUpMan.DataBind();
                Funs.FineUIPleaseSelect(this.drpClearUpMan);
                // If no system matches the login, neither branch runs: both rows stay visible but
                // their lists are left unbound.
                var system = Funs.DB.Sys_System.FirstOrDefault(x => x.SystemId == this.CurrUser.LoginSystemId);
                if (system != null)
                {
                    //判断系统类型
                    if (system.SystemType == "0" || (system.SystemType == "1" && system.IsMoreProject == true))  //0 共用系統 1项目系统
                    {
                        this.drpProjects.DataTextField = "ProjectName";
                        this.drpProjects.DataValueField = "ProjectId";
                        this.drpProjects.DataSource = Funs.DB.Base_Project.OrderBy(x => x.StartDate).ToList();
                        this.drpProjects.DataBind();
                        List<Model.Sys_System> systems = Funs.DB.Sys_System.Where(x => x.IsEnable == true).OrderBy(x => x.SorIndex).ToList();
                        // Logins other than System_1 narrow the list to their own system and the
                        // next id. For example, a login id that parses to 3 keeps systems 3 and 4.
                        if (this.CurrUser.LoginSystemId != BLL.Const.System_1)
                        {
                            string projectSystemId = (Funs.GetNewInt(this.CurrUser.LoginSystemId) + 1).ToString();
                            systems = systems.Where(x => x.SystemId == this.CurrUser.LoginSystemId || x.SystemId == projectSystemId).OrderBy(x => x.SorIndex).ToList();
                        }
                        // The system list is bound only when at least one system remains after the
                        // filter.
                        if (systems.Count() > 0)
                        {
                            this.drpSystems.DataTextField = "SystemName";
                            this.drpSystems.DataValueField = "SystemId";
                            this.drpSystems.DataSource = systems;
                            this.drpSystems.DataBind();
                        }
                    }
                    else
                    {
                        // With both rows hidden their lists have no items, so SaveData falls back
                        // to the login project and system ids.
                        this.trProjects.Hidden = true;
                        this.trSystems.Hidden = true;
                    }
                }

                this.drpSignMan.DataTextField = "UserName";
                this.drpSignMan.DataValueField = "UserId";
                if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
                {
                    // The join still needs a Project_User row, so the admin user passes through
                    // any of its project rows while other users must be posted in the login
                    // project. The query is deferred and runs at DataBind.
                    this.drpSignMan.DataSource = from x in Funs.DB.Sys_User
                                                 join y in Funs.DB.Project_User
                                                 on x.UserId equals y.UserId
                                                 where (x.IsPost == true && y.ProjectId == this.CurrUser.LoginProjectId) || x.UserId == BLL.Const.sysglyUserId
                                                 orderby x.UserName
                                                 select x;
                }
                else
                {
                    this.drpSignMan.DataSource = Funs.DB.Sys_User.Where(x => x.IsPost == true).OrderBy(x => x.UserName).ToList();
                }

                this.drpSignMan.DataBind();
                Funs.FineUIPleaseSelect(this.drpSignMan);
                // An empty id means a new notice. A present id makes the code read-only and loads
                // the stored values.
                this.NoticeId = Request.QueryString["noticeId"];
                if (!string.IsNullOrEmpty(this.NoticeId))
                {
                    this.txtNoticeCode.Readonly = true;
                    var notice = BLL.Common_NoticeService.GetNoticeByNoticeId(this.NoticeId);
                    if (notice != null)
                    {
                        this.txtNoticeCode.Text = notice.NoticeCode;
                        this.txtNoticeTitle.Text = notice.NoticeTitle;
                        if (notice.ClearUpMan != null)
                        {
                            this.drpClearUpMan.SelectedValue = notice.ClearUpMan;
                        }
                        // The boolean's text, "True" or "False", is what Convert.ToBoolean in
                        // SaveData parses back.
                        this.drpIsRelease.SelectedValue = notice.IsRelease.ToString();
                        this.txtMainContent.Text = notice.MainContent;
                        if (!string.IsNullOrEmpty(notice.AccessProjectId))
                        {
                            // SaveData stores the ids comma-joined, so splitting restores the
                            // multi-selection.
                            this.drpProjects.SelectedValueArray = notice.AccessProjectId.Split(',');
                        }
                        if (!string.IsNullOrEmpty(notice.AccessSystemId))
                        {
                            this.drpSystems.SelectedValueArray = notice.AccessSystemId.Split(',');
                        }
                    }
                }
                else
                {
                    // A new notice defaults its clear-up man to the current user.
                    this.drpClearUpMan.SelectedValue = this.CurrUser.UserId;
                }
            }
        }
        private void LoadData()
        {
            // Closes the window on the client without a postback.
            this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
        }
        #endregion

        #region 保存按钮
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving needs the "提交" button power on the notice menu; without it only a warning is
            // shown.
            if (this.GetRolePowerBySystemMenuId("提交"))
            {
                this.SaveData(true);
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// isClose is true from the save button, which validates both person lists and closes the
        /// window afterwards. The attachment button passes false and saves a draft without
        /// validation.
        /// </summary>
        private void SaveData(bool isClose)
        {
            if (isClose)
            {
                if (this.drpClearUpMan.SelectedValue == "null")
                {
                    ShowNotify("请选择整理人！", MessageBoxIcon.Warning);
                    return;
                }
                if (this.drpSignMan.SelectedValue == "null")
                {
                    ShowNotify("请选择办理人员！", MessageBoxIcon.Warning);
                    return;
                }
            }
            // A new entity is built on each save. CompileDate is set only on the insert path.
            Model.Common_Notice notice = new Model.Common_Notice();
            if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
            {
                notice.ProjectId = this.CurrUser.LoginProjectId;
            }
            notice.SystemId = this.CurrUser.LoginSystemId;
            notice.NoticeCode = this.txtNoticeCode.Text.Trim();
            notice.NoticeTitle = this.txtNoticeTitle.Text.Trim();
            notice.IsRelease = Convert.ToBoolean(this.drpIsRelease.SelectedValue);
            if (this.drpClearUpMan.SelectedValue != "0")
            {
                notice.ClearUpMan = this.drpClearUpMan.SelectedValue;
            }
            else
            {
                notice.ClearUpMan = null;
            }
            notice.MainContent = this.txtMainContent.Text.Trim();

            // With no handler chosen the notice stays in the compile state; otherwise it moves to
            // the check state.
            if (this.drpSignMan.SelectedValue == "0")
            {
                notice.State = BLL.Const.Common_Notice_Compile;
            }
            else
            {
                notice.State = BLL.Const.Common_Notice_Check;
            }
            // Selected ids and texts are comma-joined and the trailing comma is cut at
            // LastIndexOf. For example, picking A and B gives "A,B,", which becomes "A,B". With
            // nothing selected only the login project id is stored, and AccessProjectText is left
            // unset.
            if (this.drpProjects.SelectedItemArray.Count() > 0)
            {
                string projectIds = string.Empty;
                string projectText = string.Empty;
                foreach (FineUIPro.ListItem item in this.drpProjects.SelectedItemArray)
                {
                    projectIds += item.Value + ",";
                    projectText += item.Text + ",";
                }
                if (!string.IsNullOrEmpty(projectIds))
                {
                    projectIds = projectIds.Substring(0, projectIds.LastIndexOf(","));
                }
                if (!string.IsNullOrEmpty(projectText))
                {
                    projectText = projectText.Substring(0, projectText.LastIndexOf(","));
                }
                notice.AccessProjectId = projectIds;
                notice.AccessProjectText = projectText;
            }
            else
            {
                notice.AccessProjectId = this.CurrUser.LoginProjectId;
            }

            // The count comes from SelectedIndexArray but the loop reads SelectedItemArray. The
            // trimming and the fallback to the login system match the project block.
            if (this.drpSystems.SelectedIndexArray.Count() > 0)
            {
                string systemsIds = string.Empty;
                string systemsText = string.Empty;
                foreach (FineUIPro.ListItem item in this.drpSystems.SelectedItemArray)
                {
                    systemsIds += item.Value + ",";
                    systemsText += item.Text + ",";
                }
                if (!string.IsNullOrEmpty(systemsIds))
                {
                    systemsIds = systemsIds.Substring(0, systemsIds.LastIndexOf(","));
                }
                if (!string.IsNullOrEmpty(systemsText))
                {
                    systemsText = systemsText.Substring(0, systemsText.LastIndexOf(","));
                }
                notice.AccessSystemId = systemsIds;
                notice.AccessSystemText = systemsText;
            }
            else
            {
                notice.AccessSystemId = this.CurrUser.LoginSystemId;
            }

            // A key is generated on every save but is used only when inserting.
            var newKeyID = SQLHelper.GetNewID(typeof(Model.Common_Notice));
            if (!string.IsNullOrEmpty(this.NoticeId))
            {
                notice.NoticeId = this.NoticeId;
                // The stored record is read before UpdateNotice so that its previous state, not
                // the new one, decides whether the sign entry is stamped.
                Model.Common_Notice puss = BLL.Common_NoticeService.GetNoticeByNoticeId(this.NoticeId);

                BLL.Common_NoticeService.UpdateNotice(notice);

                // A notice that was in the compile state gets its sign entry dated now and marked
                // agreed.
                if (puss.State == BLL.Const.Common_Notice_Compile)
                {
                    Model.Common_NoticeSign theNoticeSign = Common_NoticeSignService.GetNoticeSignByNoticeId(this.NoticeId);
                    theNoticeSign.SinaDate = System.DateTime.Now;
                    theNoticeSign.IsAgree = true;
                    BLL.Common_NoticeSignService.UpdateNoticeSign(theNoticeSign);
                }
                BLL.Sys_LogService.AddLog(this.CurrUser.LoginSystemId, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改通知");
            }
            else
            {
                notice.NoticeId = newKeyID;
                // Storing the key lets a later save or an attachment upload target this record
                // instead of inserting again.
                NoticeId = newKeyID;
                notice.CompileDate = System.DateTime.Now;
                BLL.Common_NoticeService.AddNotice(notice);
                BLL.Sys_LogService.AddLog(this.CurrUser.LoginSystemId, this.CurrUser.LoginProjectId, CurrUser.UserId, "添加通知");
            }
            // The approval entry is added when a handler is chosen and the notice has no open
            // (unsigned) entry, so a later save gives the open entry the chosen handler rather
            // than adding another one.
            Model.Common_NoticeSign openSign = Common_NoticeSignService.GetNoticeSignByNoticeId(notice.NoticeId);
            if (this.drpSignMan.SelectedValue != "null" && openSign != null && openSign.SinaDate == null)
            {
                openSign.SignMan = this.drpSignMan.SelectedValue;
                openSign.SignStep = this.drpSignStep.SelectedValue;
                Common_NoticeSignService.UpdateNoticeSign(openSign);
            }
            else if (this.drpSignMan.SelectedValue != "null")
            {
                //同时自动创建一条审批记录
                Model.Common_NoticeSign noticeSign = new Model.Common_NoticeSign();
                noticeSign.NoticeId = notice.NoticeId;
                noticeSign.SignMan = this.drpSignMan.SelectedValue;
                noticeSign.SignStep = this.drpSignStep.SelectedValue;
                Common_NoticeSignService.AddNoticeSign(noticeSign);
            }
            // This log entry is written on every save, in addition to the add or modify entry
            // above.
            BLL.Sys_LogService.AddLog(this.CurrUser.LoginSystemId, this.CurrUser.LoginProjectId, CurrUser.UserId, "编制通知");
            if (isClose)
            {
                // Hides the window and posts back the parent page.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }
        #endregion

        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // The upload needs a key, so a notice without one is first saved as a draft.
            if (string.IsNullOrEmpty(this.NoticeId))
            {
                SaveData(false);
            }
            // The notice menu on every login system, as for saving: the uploader's edit flag depends on it.
            string menuId = "7A07FD8A-18FC-44D4-ACDC-E4F80C6122B5";
            string edit = "0";
            // The uploader opens editable ("1") only for users with the "提交" power on that menu;
            // otherwise it opens read-only.
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, menuId, "提交"))
            {
                edit = "1";
            }
            // toKeyId ties the uploaded files to this notice's id, and path names their storage
            // folder.
            string url = "../../AttachFile/webuploader.aspx?toKeyId=" + this.NoticeId + "&path=FileUpload/Notice&menuId=" + menuId + "&edit=" + edit;
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(url));
        }

        #region 判断菜单权限
        /// <summary>
        ///  判断菜单权限
        /// </summary>
        private bool GetRolePowerBySystemMenuId(string btnType)
        {
            // The notice menu's button power holds on every login system: notices are kept per system.
            bool sign = BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7A07FD8A-18FC-44D4-ACDC-E4F80C6122B5", btnType);
            // The same menu id is used by the attachment button's edit flag, so saving and
            // uploading share one permission.
            return sign;
        }
        #endregion

    }
}
