/*
 * Loads, permission-gates and saves one lessons-learned record. It opens in one of three modes
 * from the query string: view-only (view=1), edit (lessonsLearnedId given) or new (only eProjectId
 * given). Page_Load fills the dropdowns, loads the record or prepares a new code, and then decides
 * whether Save stays visible. btnSave_Click rebuilds the entity from the form and either updates
 * or inserts it. Dropdowns hold constant values, but the record stores their display texts, so
 * both methods convert between the two.
 */
using System;
using BLL;
using System.Collections.Generic;
using System.Linq;

namespace FineUIPro.Web.EditorManage
{
    public partial class LessonsLearnedEditorEdit : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// 页面的初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request, so a postback keeps what the user has typed
            // and selected.
            if (!IsPostBack)
            {
                // In view mode Save stays hidden, and GetButtonPower is skipped so it cannot show
                // the button again.
                if (Request.Params["view"] == "1")
                {
                    btnSave.Hidden = true;
                }
                else
                {
                    this.GetButtonPower();
                }
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // The true argument is used on all four dropdowns, and btnSave_Click reads the
                // string "null" as "nothing chosen".
                BLL.ConstService.InitConstValueDropDownList(this.drpAppliedDiscip, "LessonsLearned-AppliedDiscip", true);
                BLL.ConstService.InitConstValueDropDownList(this.drpStage, "LessonsLearned-Stage", true);
                BLL.ConstService.InitConstValueDropDownList(this.drpKeyword, "LessonsLearned-Keyword", true);

                BLL.Sys_UserService.InitUserDropDownList(this.drpPostBy, true);
                string lessonsLearnedId = Request.Params["lessonsLearnedId"];
                if (!string.IsNullOrEmpty(lessonsLearnedId))
                {
                    Model.Editor_LessonsLearned lessonsLearned = BLL.LessonsLearnedService.GetLessonsLearnedById(lessonsLearnedId);
                    if (lessonsLearned != null)
                    {
                        this.txtId.Text = lessonsLearned.Id;
                        this.txtJobNo.Text = lessonsLearned.JobNo;
                        if (!string.IsNullOrEmpty(lessonsLearned.PostBy))
                        {
                            // PostBy is stored as a user name, but the dropdown is keyed by
                            // UserId, so the name is looked up first. If no user has that name,
                            // the dropdown keeps its default.
                            Model.Sys_User postByUser = BLL.Sys_UserService.GetUserByUserName(lessonsLearned.PostBy);
                            if (postByUser != null)
                            {
                                this.drpPostBy.SelectedValue = postByUser.UserId;
                            }
                        }
                        if (lessonsLearned.EntryDate.HasValue)
                        {
                            this.txtEntryDate.Text = string.Format("{0:yyyy-MM-dd}", lessonsLearned.EntryDate);
                        }
                        if (!string.IsNullOrEmpty(lessonsLearned.AppliedDiscip))
                        {
                            // The record holds the constant's text, so the text plus its group
                            // finds the matching ConstValue to select.
                            this.drpAppliedDiscip.SelectedValue = BLL.ConstService.GetConstListByTextAndGroupId(lessonsLearned.AppliedDiscip, "LessonsLearned-AppliedDiscip").ConstValue;
                        }
                        if (!string.IsNullOrEmpty(lessonsLearned.Stage))
                        {
                            this.drpStage.SelectedValue = BLL.ConstService.GetConstListByTextAndGroupId(lessonsLearned.Stage, "LessonsLearned-Stage").ConstValue;
                        }
                        if (!string.IsNullOrEmpty(lessonsLearned.Keyword))
                        {
                            this.drpKeyword.SelectedValue = BLL.ConstService.GetConstListByTextAndGroupId(lessonsLearned.Keyword, "LessonsLearned-Keyword").ConstValue;
                        }

                        this.txtDescription.Text = lessonsLearned.Description;
                        this.txtRootCause.Text = lessonsLearned.RootCause;
                        this.txtLessonLearned.Text = lessonsLearned.LessonLearned;
                        // This runs after GetButtonPower, so it overrides it: only the poster
                        // shown in the dropdown or the user with Const.sysglyUserId keeps Save.
                        if (this.CurrUser.UserId != this.drpPostBy.SelectedValue && this.CurrUser.UserId != BLL.Const.sysglyUserId)
                        {
                            btnSave.Hidden = true;
                        }
                    }
                }
                else
                {
                    string eProjectId = Request.Params["eProjectId"];
                    if (!string.IsNullOrEmpty(eProjectId))
                    {
                        Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(eProjectId);
                        if (eProject != null)
                        {
                            this.txtJobNo.Text = eProject.ProjectControl_JobNo;
                            // A new display code is asked from the stored procedure, using the job
                            // number and a dash as its prefix (job "J100" gives prefix "J100-").
                            // If there is no eProjectId or no matching project, Id and JobNo stay
                            // blank.
                            this.txtId.Text = BLL.SQLHelper.RunProcNewId("SpGetNewCodeByJobNo3", "dbo.Editor_LessonsLearned", "Id", eProject.ProjectControl_JobNo + "-");
                        }
                    }
                    // A new record defaults to the current user as poster and today as the entry
                    // date.
                    this.drpPostBy.SelectedValue = CurrUser.UserId;
                    this.txtEntryDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
            }
        }
        #endregion

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string lessonsLearnedId = Request.Params["lessonsLearnedId"];
            Model.Editor_LessonsLearned lessonsLearned = new Model.Editor_LessonsLearned();
            // Id is the visible code; LessonsLearnedId, set further down, is the row key.
            lessonsLearned.Id = this.txtId.Text.Trim();
            lessonsLearned.JobNo = this.txtJobNo.Text.Trim();
            if (this.drpPostBy.SelectedValue != "null")
            {
                // The poster's display text is saved, not the UserId, which matches the name
                // lookup Page_Load does when it reloads the record.
                lessonsLearned.PostBy = this.drpPostBy.SelectedItem.Text.Trim();
            }

            lessonsLearned.EntryDate = BLL.Funs.GetNewDateTime(this.txtEntryDate.Text.Trim());
            if (this.drpAppliedDiscip.SelectedValue != "null")
            {
                lessonsLearned.AppliedDiscip = this.drpAppliedDiscip.SelectedItem.Text;
            }
            if (this.drpStage.SelectedValue != "null")
            {
                lessonsLearned.Stage = this.drpStage.SelectedItem.Text;
            }
            if (this.drpKeyword.SelectedValue != "null")
            {
                lessonsLearned.Keyword = this.drpKeyword.SelectedItem.Text;
            }

            lessonsLearned.Description = this.txtDescription.Text.Trim();
            lessonsLearned.RootCause = this.txtRootCause.Text.Trim();
            lessonsLearned.LessonLearned = this.txtLessonLearned.Text.Trim();

            if (!string.IsNullOrEmpty(lessonsLearnedId))
            {
                Model.Editor_LessonsLearned oldLessonsLearned = BLL.LessonsLearnedService.GetLessonsLearnedById(lessonsLearnedId);
                Model.Sys_User oldPostByUser = (oldLessonsLearned != null && !string.IsNullOrEmpty(oldLessonsLearned.PostBy)) ? BLL.Sys_UserService.GetUserByUserName(oldLessonsLearned.PostBy) : null;
                // Permission is checked against the poster already stored in the database, not the
                // dropdown, so changing Post By on the form does not grant the right to save. Only
                // that poster or the Const.sysglyUserId user may update.
                if (this.CurrUser.UserId != BLL.Const.sysglyUserId && (oldPostByUser == null || oldPostByUser.UserId != this.CurrUser.UserId))
                {
                    ShowNotify("You do not have permission to modify this record!", MessageBoxIcon.Warning);
                    return;
                }
                lessonsLearned.LessonsLearnedId = lessonsLearnedId;
                BLL.LessonsLearnedService.UpdateLessonsLearned(lessonsLearned);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Lessons Learned Editor information!");
            }
            else
            {
                // A new record is tied to the project from the query string and gets a fresh key
                // from SQLHelper.GetNewID.
                lessonsLearned.EProjectId = Request.Params["eProjectId"];
                lessonsLearnedId = SQLHelper.GetNewID(typeof(Model.Editor_LessonsLearned));
                lessonsLearned.LessonsLearnedId = lessonsLearnedId;
                BLL.LessonsLearnedService.AddLessonsLearned(lessonsLearned);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Lessons Learned Editor information!");
            }

            ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            // Closes the dialog with a postback so the page that opened it can reload its data.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        #region 权限按钮方法
        /// <summary>
        /// Fetches the buttons this user may use on the menu with the fixed id shown. This method
        /// can only un-hide Save; it never hides it.
        /// </summary>
        private void GetButtonPower()
        {
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "94400031-F93E-48FC-8838-BB4951D55847");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
            }
        }
        #endregion
    }
}
