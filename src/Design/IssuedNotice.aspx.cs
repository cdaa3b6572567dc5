/*
 * Runs the design-notice workflow page: it creates notices for a design input, edits them, and
 * moves them through an issuer step, an optional project-manager step and a receiver step.
 * Page_Load fills the form from the design input when flag is "add" or "sup", or from a saved
 * notice when designNoticeId is given. For a saved notice that is not being edited, it prepares a
 * change notice numbered "CH" plus three digits. Each button handler checks the current user
 * against the issuer or the current flow handler. It then calls AddIssuedManSave for new notices
 * or UpdateNoticeAndFlow for edits, which write Design_Notice and Design_NoticeFlow rows and call
 * SendEmail to notify the next handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.Design
{
    public partial class IssuedNotice : PageBase
    {
        #region  Load
        /// <summary>
        /// Runs only on the first request. It fills the three user dropdowns and then copies values
        /// into the form from the design input, the saved notice, or both, depending on the
        /// designInputId, designNoticeId and flag query parameters.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button hides the dialog on the client without posting back.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                BLL.Sys_UserService.InitUserDropDownList(this.drpIssuedMan, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpReceivedMan, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpProjectMan, true);
                // These three query parameters are read again in the save and permission methods,
                // so every postback keeps the same mode as the first load.
                string designInputId = Request.Params["designInputId"];
                string noticeId = Request.Params["designNoticeId"];
                string flag = Request.Params["flag"];

                if (!string.IsNullOrEmpty(designInputId))
                {
                    // A new notice ("add") or a supplementary one ("sup") starts from the design
                    // input and its project, with the design stage preset to "IFC" and the planned
                    // start and end dates copied into the two date pickers.
                    if (flag == "add" || flag == "sup")
                    {
                        var designInput = BLL.DesignInputService.GetDesignInputById(designInputId);
                        var eProject = BLL.EProjectService.GeteProjectById(designInput.EProjectId);
                        this.txtJobNo.Text = eProject.ProjectControl_JobNo;
                        this.txtJobTitle.Text = eProject.ProjectControl_JobTitle;
                        this.txtDesignStage.Text = "IFC";
                        this.txtMutualIssuedName.Text = designInput.DesignInputChName + " " + designInput.DesignInputEnName;
                        this.txtPlanMutualIssuedDate.Text = string.Format("{0:yyyy-MM-dd}", designInput.PlanStartDate);
                        this.txtActMutualIssuedDate.Text = string.Format("{0:yyyy-MM-dd}", designInput.PlanEndDate);
                        this.txtIssuedDiscipline.Text = designInput.IssuedDiscipline;
                        this.txtReceivedDiscipline.Text = designInput.ReceivedDiscipline;
                        // On first load the radio still holds its markup default, so the
                        // project-manager controls follow that default until the user changes it.
                        if (this.rdIsNeedConfirm.SelectedValue == "True")
                        {
                            this.drpProjectMan.Enabled = true;
                            this.Pgroup.Enabled = true;
                        }
                        else
                        {
                            this.drpProjectMan.Enabled = false;
                            this.Pgroup.Enabled = false;
                        }

                        // Builds the number prefix from the job number and both discipline codes.
                        // For example, job "J100" with codes "PI" and "EL" gives "J100-DI-PI-EL-".
                        // The prefix, table and column names go to the SpGetNewCodeByJobNo3
                        // procedure, and its result becomes the suggested number.
                        string constCode = eProject.ProjectControl_JobNo + "-DI-" + designInput.IssuedDisciplineCode + "-" + designInput.ReceivedDisciplineCode + "-";
                        this.txtMutualIssuedNo.Text = BLL.SQLHelper.RunProcNewId("SpGetNewCodeByJobNo3", "dbo.Design_Notice", "MutualIssuedNo", constCode);

                        // A dropdown selection is set only when a stored user id exists, so the
                        // lists' own default stays in place otherwise.
                        if (!string.IsNullOrEmpty(designInput.IssuedMan))
                        {
                            this.drpIssuedMan.SelectedValue = designInput.IssuedMan;
                        }
                        if (!string.IsNullOrEmpty(designInput.ReceivedMan))
                        {
                            this.drpReceivedMan.SelectedValue = designInput.ReceivedMan;
                        }
                        if (!string.IsNullOrEmpty(eProject.ProjectControl_ProjectManagerId))
                        {
                            this.drpProjectMan.SelectedValue = eProject.ProjectControl_ProjectManagerId;
                        }
                    }
                }
                // When a notice id is given, the saved notice, its design input and its project
                // take precedence. This branch runs after the one above, so its values overwrite
                // any filled there.
                if (!string.IsNullOrEmpty(noticeId))
                {
                    var notice = BLL.DesignInputService.GetDesignNotice(noticeId);
                    var input = BLL.DesignInputService.GetDesignInputById(notice.DesignInputId);
                    var eProject = BLL.EProjectService.GeteProjectById(input.EProjectId);
                    this.txtJobNo.Text = eProject.ProjectControl_JobNo;
                    this.txtJobTitle.Text = eProject.ProjectControl_JobTitle;
                    this.txtIssuedDiscipline.Text = input.IssuedDiscipline;
                    this.txtReceivedDiscipline.Text = input.ReceivedDiscipline;
                    this.txtDesignStage.Text = notice.DesignStage;
                    this.txtMutualIssuedName.Text = notice.MutualIssuedName;
                    this.txtMutualIssuedDef.Text = notice.MutualIssuedDef;
                    // Value.ToString() yields "True" or "False", which matches the radio values
                    // compared elsewhere. The Value access expects IsNeedConfirm to have been
                    // stored.
                    this.rdIsNeedConfirm.SelectedValue = notice.IsNeedConfirm.Value.ToString();
                    if (notice.IsNeedConfirm == true)
                    {
                        this.drpProjectMan.Enabled = true;
                        this.Pgroup.Enabled = true;
                    }
                    else
                    {
                        this.drpProjectMan.Enabled = false;
                        this.Pgroup.Enabled = false;
                    }
                    this.txtPMDef.Text = notice.ConfirmResult;
                    this.txtReceivedManDef.Text = notice.ReceivedManDef;
                    if (!string.IsNullOrEmpty(notice.IssuedMan))
                    {
                        this.drpIssuedMan.SelectedValue = notice.IssuedMan;
                    }
                    if (!string.IsNullOrEmpty(notice.ReceivedMan))
                    {
                        this.drpReceivedMan.SelectedValue = notice.ReceivedMan;
                    }
                    if (!string.IsNullOrEmpty(notice.ProjectManagerId))
                    {
                        this.drpProjectMan.SelectedValue = notice.ProjectManagerId;
                    }
                    if (notice.PlanMutualIssuedDate != null)
                    {
                        this.txtPlanMutualIssuedDate.Text = string.Format("{0:yyyy-MM-dd}", notice.PlanMutualIssuedDate);
                    }
                    if (notice.ActMutualIssuedDate != null)
                    {
                        this.txtActMutualIssuedDate.Text = string.Format("{0:yyyy-MM-dd}", notice.ActMutualIssuedDate);
                    }
                    // In edit mode the saved number is kept. A notice whose Flag is "2" (a change
                    // notice created by AddIssuedManSave) also has its stage and name locked.
                    if (flag == "edit")
                    {
                        if (notice.Flag == "2")
                        {
                            this.txtDesignStage.Enabled = false;
                            this.txtMutualIssuedName.Enabled = false;
                        }                        
                        this.txtMutualIssuedNo.Text = notice.MutualIssuedNo;
                    }
                    else
                    {
                        // Any other flag with a notice id prepares a new change notice from the
                        // saved one. Stage and name are locked, and the previous project-manager
                        // and receiver comments are cleared so the new notice starts without them.
                        this.txtDesignStage.Enabled = false;
                        this.txtMutualIssuedName.Enabled = false;
                        this.txtPMDef.Text = "";
                        this.txtReceivedManDef.Text = "";
                        // Finds earlier change notices of this notice through Sup_DesignNoticeId.
                        // Descending string order puts the highest "CHnnn" number first, as long
                        // as every number has exactly three digits.
                        var getNotice = from x in Funs.DB.Design_Notice
                                        where x.Sup_DesignNoticeId == noticeId
                                        orderby x.MutualIssuedNo descending
                                        select x;
                        string lsh = string.Empty;
                        if (getNotice.Count() > 0)
                        {
                            // Takes the three digits after "CH" from the highest existing number
                            // and passes them to Funs.GetThreeNumber. For example,
                            // "CH002-J100-DI-PI-EL-001" gives "002".
                            lsh = Funs.GetThreeNumber(getNotice.First().MutualIssuedNo.Substring(2, 3));
                        }
                        else
                        {
                            // With no earlier change notice, the first one is numbered "001".
                            lsh = "001";
                        }
                        // The change number wraps the parent number. For example, "001" and
                        // "J100-DI-PI-EL-001" give "CH001-J100-DI-PI-EL-001".
                        this.txtMutualIssuedNo.Text = "CH" + lsh + "-" + notice.MutualIssuedNo;
                    }
                }
            }
        }
        #endregion
        #region  更改是否项目经理确认菜单树
        /// <summary>
        /// 更改是否项目经理确认菜单树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rdIsNeedConfirm_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same enable rule as Page_Load, so the project-manager dropdown and the
            // Pgroup panel follow the radio after each change.
            if (this.rdIsNeedConfirm.SelectedValue == "True")
            {
                this.drpProjectMan.Enabled = true;
                this.Pgroup.Enabled = true;
            }
            else
            {
                this.drpProjectMan.Enabled = false;
                this.Pgroup.Enabled = false;
            }
        }
        #endregion


        #region 提出人保存
        /// <summary>
        /// 提出人增加保存
        /// </summary>
        /// <param name="state"></param>
        private void AddIssuedManSave(string state)
        {
            // For a change notice only designNoticeId may be present, so the design input id is
            // then taken from the parent notice.
            string designInputId = Request.Params["designInputId"];
            string noticeId = Request.Params["designNoticeId"];
            string flag = Request.Params["flag"];
            var notice = BLL.DesignInputService.GetDesignNotice(noticeId);
            if (string.IsNullOrEmpty(designInputId))
            {
                designInputId = notice.DesignInputId;
            }
            // Always inserts a new notice with a fresh GUID, even for a change notice; the parent
            // record is left as it is.
            Model.Design_Notice newNotice = new Model.Design_Notice();
            newNotice.DesignNoticeId = Guid.NewGuid().ToString();
            newNotice.DesignInputId = designInputId;
            newNotice.DesignStage = this.txtDesignStage.Text.Trim();
            newNotice.MutualIssuedNo = this.txtMutualIssuedNo.Text.Trim();
            newNotice.MutualIssuedName = this.txtMutualIssuedName.Text.Trim();
            newNotice.MutualIssuedDef = this.txtMutualIssuedDef.Text.Trim();
            // The radio values must be "True" or "False" for Convert.ToBoolean to succeed.
            newNotice.IsNeedConfirm = Convert.ToBoolean(this.rdIsNeedConfirm.SelectedValue);
            newNotice.IssuedMan = this.drpIssuedMan.SelectedValue;
            newNotice.ReceivedMan = this.drpReceivedMan.SelectedValue;
            newNotice.ProjectManagerId = this.drpProjectMan.SelectedValue;
            // An empty date picker leaves the date null instead of failing conversion.
            if (!string.IsNullOrEmpty(this.txtPlanMutualIssuedDate.Text))
            {
                newNotice.PlanMutualIssuedDate = Convert.ToDateTime(this.txtPlanMutualIssuedDate.Text);
            }
            if (!string.IsNullOrEmpty(this.txtActMutualIssuedDate.Text))
            {
                newNotice.ActMutualIssuedDate = Convert.ToDateTime(this.txtActMutualIssuedDate.Text);
            }
            // New and supplementary notices get Flag "1" and Sup_DesignNoticeId "0", meaning they
            // have no parent. Change notices get Flag "2" and point to the parent, which Page_Load
            // queries when numbering later changes and uses to lock fields on edit.
            if (flag == "add" || flag == "sup")
            {
                newNotice.Flag = "1";
                newNotice.Sup_DesignNoticeId = "0";
            }
            if (flag == "change")
            {
                newNotice.Flag = "2";
                newNotice.Sup_DesignNoticeId = noticeId;
            }
            BLL.DesignInputService.AddDesignNotice(newNotice);

            #region   流程
            // "Submit" starts the workflow right away; any other state (the pause button passes
            // "Pause") saves only a draft issuer step.
            if (state == "Submit")
            {
                // This count runs after the insert above. A result of 1 means this is the first
                // notice for the design input, so its actual start date is set now. Later notices
                // set it only if it is still empty.
                if (Funs.DB.Design_Notice.Where(x => x.DesignInputId == designInputId).Count() == 1)
                {
                    BLL.DesignInputService.UpdateDesignInputActStartDate(designInputId, System.DateTime.Now);
                }
                else
                {
                    var input = BLL.DesignInputService.GetDesignInputById(designInputId);
                    if (input.ActStartDate == null)
                    {
                        BLL.DesignInputService.UpdateDesignInputActStartDate(designInputId, System.DateTime.Now);
                    }
                }
                // Records the issuer step as already handled, with the current time and the notice
                // description as the handling comment.
                Model.Design_NoticeFlow flow1 = new Model.Design_NoticeFlow();
                flow1.NoticeFlowId = Guid.NewGuid().ToString();
                flow1.DesignNoticeId = newNotice.DesignNoticeId;
                flow1.SubmitStep = "提出人";
                flow1.SubmitMan = this.drpIssuedMan.SelectedValue;
                flow1.SubmitDate = DateTime.Now;
                flow1.HandleState = "已提交";
                flow1.HandleIdea = this.txtMutualIssuedDef.Text.Trim();
                BLL.DesignInputService.AddNoticeFlow(flow1);

                Model.Design_NoticeFlow flow2 = new Model.Design_NoticeFlow();
                flow2.NoticeFlowId = Guid.NewGuid().ToString();
                flow2.DesignNoticeId = newNotice.DesignNoticeId;
                // The next pending step goes to the project manager when confirmation is required,
                // otherwise directly to the receiver.
                if (this.rdIsNeedConfirm.SelectedValue == "True")
                {
                    flow2.SubmitStep = "项目经理";
                    flow2.SubmitMan = this.drpProjectMan.SelectedValue;
                    flow2.HandleIdea = this.txtPMDef.Text.Trim();
                }
                else
                {
                    flow2.SubmitStep = "接收人";
                    flow2.SubmitMan = this.drpReceivedMan.SelectedValue;
                    flow2.HandleIdea = this.txtReceivedManDef.Text.Trim();
                }
                // A null SubmitDate together with "待办理" marks this row as the open step.
                // GetCurSubmitMan reads the flow to decide who may act next.
                flow2.SubmitDate = null;
                flow2.HandleState = "待办理";
                BLL.DesignInputService.AddNoticeFlow(flow2);
                // Notifies the next handler, using the issuer's names in the message.
                SendEmail(newNotice.DesignNoticeId, flow1.SubmitMan, flow2.SubmitMan);
            }
            else
            {
                // A paused notice gets one issuer row in "待提交" state with no date. A later
                // edit-mode submit closes that row and opens the next step.
                Model.Design_NoticeFlow flow1 = new Model.Design_NoticeFlow();
                flow1.NoticeFlowId = Guid.NewGuid().ToString();
                flow1.DesignNoticeId = newNotice.DesignNoticeId;
                flow1.SubmitStep = "提出人";
                flow1.SubmitMan = this.drpIssuedMan.SelectedValue;
                flow1.SubmitDate = null;
                flow1.HandleState = "待提交";
                flow1.HandleIdea = this.txtMutualIssuedDef.Text.Trim();
                BLL.DesignInputService.AddNoticeFlow(flow1);
            }
            #endregion
            ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            // Returns the design input id to the parent window and closes the dialog with a
            // postback, so the opener can refresh.
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(designInputId) + ActiveWindow.GetHidePostBackReference());

        }
        #endregion

        #region 暂存按钮
        /// <summary>
        /// Allowed for the notice's issuer or the current flow handler. New, supplementary and
        /// change notices are inserted as drafts; edits update the notice without moving the flow
        /// unless it is at a later step.
        /// </summary>
        protected void btnPause_Click(object sender, EventArgs e)
        {
            string curSubmitMan = this.GetCurSubmitMan();
            // For new notices GetIssuedMan reads the dropdown, so the user must pick themselves as
            // issuer. In edit mode it reads the saved issuer.
            if (this.GetIssuedMan() == this.CurrUser.UserId || curSubmitMan == this.CurrUser.UserId)
            {
                string flag = Request.Params["flag"];
                if (flag == "add" || flag == "sup" || flag == "change")
                {
                    this.AddIssuedManSave("Pause");
                }
                if (flag == "edit")
                {
                    this.UpdateNoticeAndFlow("Pause");
                }
            }
            else
            {
                ShowNotify("非当前办理人，不能操作!", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 提出人提交按钮
        protected void btnIssuedManSubmit_Click(object sender, EventArgs e)
        {
            string curSubmitMan = this.GetCurSubmitMan();
            // In edit mode the issuer check is skipped, so only the current flow handler may
            // submit. For new notices the selected issuer may submit.
            if ((Request.Params["flag"] != "edit" && this.GetIssuedMan() == this.CurrUser.UserId) || curSubmitMan == this.CurrUser.UserId)
            {
                string flag = Request.Params["flag"];
                if (flag == "add" || flag == "sup" || flag == "change")
                {
                    this.AddIssuedManSave("Submit");
                }
                if (flag == "edit")
                {
                    this.UpdateNoticeAndFlow("Submit");
                }
            }
            else
            {
                ShowNotify("非当前办理人，不能操作!", MessageBoxIcon.Warning);
            }
        }
        #endregion 

        #region 项目经理提交按钮
        /// <summary>
        /// The project-manager and receiver buttons all require the current user to be the flow's
        /// current handler. UpdateNoticeAndFlow then decides the action from that flow's step.
        /// </summary>
        protected void btnProjectManSubmit_Click(object sender, EventArgs e)
        {
            string curSubmitMan = this.GetCurSubmitMan();
            if (curSubmitMan == this.CurrUser.UserId)
            {
                this.UpdateNoticeAndFlow("Submit");
            }
            else
            {
                ShowNotify("非当前办理人，不能操作!", MessageBoxIcon.Warning);
            }
        }
        #endregion 

        #region 项目经理返回按钮
        protected void btnProjectManReturn_Click(object sender, EventArgs e)
        {
            string curSubmitMan = this.GetCurSubmitMan();
            if (curSubmitMan == this.CurrUser.UserId)
            {
                this.UpdateNoticeAndFlow("Return");
            }
            else
            {
                ShowNotify("非当前办理人，不能操作!", MessageBoxIcon.Warning);
            }
        }
        #endregion 

        #region 接受人提交按钮
        /// <summary>
        /// Submits at whichever step the flow is at. At the receiver step this completes the design
        /// input.
        /// </summary>
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            var curSubmitMan = this.GetCurSubmitMan();
            if (curSubmitMan == this.CurrUser.UserId)
            {
                this.UpdateNoticeAndFlow("Submit");
            }
            else
            {
                ShowNotify("非当前办理人，不能操作!", MessageBoxIcon.Warning);
            }
        }
        #endregion 

        #region 接收人返回按钮
        protected void btnReceivedManReturn_Click(object sender, EventArgs e)
        {
            string curSubmitMan = this.GetCurSubmitMan();
            if (curSubmitMan == this.CurrUser.UserId)
            {
                this.UpdateNoticeAndFlow("Return");
            }
            else
            {
                ShowNotify("非当前办理人，不能操作!", MessageBoxIcon.Warning);
            }
        }
        #endregion 

        #region  获取当前办理人ID
        /// <summary>
        /// 获取当前办理人ID
        /// </summary>
        /// <returns></returns>
        private string  GetCurSubmitMan()
        {
            // Returns the SubmitMan of the flow row that GetNoticeFlow returns for this notice, or
            // an empty string when there is none (for example, a new notice). Callers compare the
            // result with the current user id.
            string NoticeId = Request.Params["designNoticeId"];
            var flow = BLL.DesignInputService.GetNoticeFlow(NoticeId);
            if (flow != null)
            {
                return flow.SubmitMan;
            }
            return "";
        }

        /// <summary>
        /// 获取提出人ID（编辑时取已保存的提出人）
        /// </summary>
        /// <returns></returns>
        private string GetIssuedMan()
        {
            // In edit mode the issuer comes from the saved notice, so changing the dropdown cannot
            // grant permission. A missing notice yields an empty string.
            if (Request.Params["flag"] == "edit")
            {
                var notice = BLL.DesignInputService.GetDesignNotice(Request.Params["designNoticeId"]);
                return notice != null ? notice.IssuedMan : "";
            }
            return this.drpIssuedMan.SelectedValue;
        }
        #endregion

        #region  编辑、提交资料
        /// <summary>
        /// 编辑、提交资料
        /// </summary>
        /// <param name="state"></param>
        private void UpdateNoticeAndFlow(string state)
        {
            // Does nothing unless flag is "edit". All callers that reach it are gated by a
            // permission check first.
            string noticeID = Request.Params["designNoticeId"];
            string flag = Request.Params["flag"];
            if (flag == "edit")
            {
                var notice = BLL.DesignInputService.GetDesignNotice(noticeID);
                // Builds a detached notice from the form, keeping the saved notice's id and design
                // input id. Only the issuer branch writes it back as a whole.
                Model.Design_Notice newNotice = new Model.Design_Notice();
                newNotice.DesignInputId = notice.DesignInputId;
                newNotice.DesignStage = this.txtDesignStage.Text.Trim();
                newNotice.MutualIssuedNo = this.txtMutualIssuedNo.Text.Trim();
                newNotice.MutualIssuedName = this.txtMutualIssuedName.Text.Trim();
                newNotice.MutualIssuedDef = this.txtMutualIssuedDef.Text.Trim();
                newNotice.IsNeedConfirm = Convert.ToBoolean(this.rdIsNeedConfirm.SelectedValue);
                newNotice.IssuedMan = this.drpIssuedMan.SelectedValue;
                newNotice.ReceivedMan = this.drpReceivedMan.SelectedValue;
                newNotice.ProjectManagerId = this.drpProjectMan.SelectedValue;
                if (!string.IsNullOrEmpty(this.txtPlanMutualIssuedDate.Text))
                {
                    newNotice.PlanMutualIssuedDate = Convert.ToDateTime(this.txtPlanMutualIssuedDate.Text);
                }
                if (!string.IsNullOrEmpty(this.txtActMutualIssuedDate.Text))
                {
                    newNotice.ActMutualIssuedDate = Convert.ToDateTime(this.txtActMutualIssuedDate.Text);
                }
                newNotice.DesignNoticeId = notice.DesignNoticeId;
                var flow = BLL.DesignInputService.GetNoticeFlow(noticeID);
                // The step of the current flow row selects the branch: issuer, project manager, or
                // else receiver.
                if (flow.SubmitStep == "提出人")
                {
                    // The issuer's save updates every notice field. When paused, the flow is left
                    // unchanged.
                    BLL.DesignInputService.UpdateDesignNotice(newNotice);
                    if (state == "Submit")
                    {
                        // Closes the issuer's open row as "已提交" with the description and time,
                        // then opens the project-manager or receiver step according to the radio.
                        BLL.DesignInputService.UpdateDesignFlow(flow.NoticeFlowId, "已提交", this.txtMutualIssuedDef.Text.Trim(), System.DateTime.Now);
                        Model.Design_NoticeFlow flow1 = new Model.Design_NoticeFlow();
                        flow1.NoticeFlowId = Guid.NewGuid().ToString();
                        flow1.DesignNoticeId = newNotice.DesignNoticeId;
                        if (this.rdIsNeedConfirm.SelectedValue == "True")
                        {
                            flow1.SubmitStep = "项目经理";
                            flow1.SubmitMan = this.drpProjectMan.SelectedValue;
                        }
                        else
                        {
                            flow1.SubmitStep = "接收人";
                            flow1.SubmitMan = this.drpReceivedMan.SelectedValue;
                        }
                        flow1.SubmitDate = null;
                        flow1.HandleState = "待办理";
                        BLL.DesignInputService.AddNoticeFlow(flow1);
                        SendEmail(noticeID, flow.SubmitMan, flow1.SubmitMan);
                    }
                }
                else if (flow.SubmitStep == "项目经理")
                {
                    // The project manager's save stores only the PM comment; other edited fields
                    // on the form are not written.
                    BLL.DesignInputService.UpdateProjectDef(newNotice.DesignNoticeId, this.txtPMDef.Text.Trim());
                    if (state == "Submit")
                    {
                        // Approval closes the PM row and hands the notice to the receiver.
                        BLL.DesignInputService.UpdateDesignFlow(flow.NoticeFlowId, "已提交", this.txtPMDef.Text.Trim(), System.DateTime.Now);
                        Model.Design_NoticeFlow flow1 = new Model.Design_NoticeFlow();
                        flow1.NoticeFlowId = Guid.NewGuid().ToString();
                        flow1.DesignNoticeId = newNotice.DesignNoticeId;
                        flow1.SubmitStep = "接收人";
                        flow1.SubmitMan = this.drpReceivedMan.SelectedValue;
                        flow1.SubmitDate = null;
                        flow1.HandleState = "待办理";
                        BLL.DesignInputService.AddNoticeFlow(flow1);
                        SendEmail(noticeID, flow.SubmitMan, flow1.SubmitMan);
                    }
                    else if (state == "Return")
                    {
                        // Returning closes the PM row as "已返回" and reopens an issuer step. The
                        // handling comment of that step is the saved notice description, not the
                        // form text.
                        BLL.DesignInputService.UpdateDesignFlow(flow.NoticeFlowId, "已返回", this.txtPMDef.Text.Trim(), System.DateTime.Now);
                        Model.Design_NoticeFlow flow1 = new Model.Design_NoticeFlow();
                        flow1.NoticeFlowId = Guid.NewGuid().ToString();
                        flow1.DesignNoticeId = newNotice.DesignNoticeId;
                        flow1.SubmitStep = "提出人";
                        flow1.SubmitMan = this.drpIssuedMan.SelectedValue;
                        flow1.HandleIdea = notice.MutualIssuedDef;
                        flow1.SubmitDate = null;
                        flow1.HandleState = "待办理";
                        BLL.DesignInputService.AddNoticeFlow(flow1);
                        SendEmail(noticeID, flow.SubmitMan, flow1.SubmitMan);
                    }
                }
                else
                {
                    // Any step other than issuer or project manager is treated as the receiver,
                    // whose save stores only the receiver comment.
                    BLL.DesignInputService.UpdateReceivedManDef(newNotice.DesignNoticeId, this.txtReceivedManDef.Text.Trim());
                    if (state == "Submit")
                    {
                        BLL.DesignInputService.UpdateDesignFlow(flow.NoticeFlowId, "已提交", this.txtReceivedManDef.Text.Trim(), System.DateTime.Now);
                        // Receiver approval adds no further flow row, which ends the workflow, and
                        // marks the design input complete with the current time.
                        BLL.DesignInputService.UpdateDesignInputComplete(notice.DesignInputId, true, System.DateTime.Now);
                    }
                    else if (state == "Return")
                    {
                        // Returning from the receiver reopens an issuer step in the same way as
                        // the PM return.
                        BLL.DesignInputService.UpdateDesignFlow(flow.NoticeFlowId, "已返回", this.txtReceivedManDef.Text.Trim(), System.DateTime.Now);
                        Model.Design_NoticeFlow flow1 = new Model.Design_NoticeFlow();
                        flow1.NoticeFlowId = Guid.NewGuid().ToString();
                        flow1.DesignNoticeId = newNotice.DesignNoticeId;
                        flow1.SubmitStep = "提出人";
                        flow1.SubmitMan = this.drpIssuedMan.SelectedValue;
                        flow1.HandleIdea = notice.MutualIssuedDef;
                        flow1.SubmitDate = null;
                        flow1.HandleState = "待办理";
                        BLL.DesignInputService.AddNoticeFlow(flow1);
                        var input = BLL.DesignInputService.GetDesignInputById(notice.DesignInputId);
                        SendEmail(noticeID, flow.SubmitMan, flow1.SubmitMan);
                    }
                }
                ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                // The write-back uses the saved notice's design input id so the opener refreshes
                // the right input.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(notice.DesignInputId) + ActiveWindow.GetHidePostBackReference());
            }
        }
        #endregion

        #region 发送邮件
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="noticeId"></param>
        /// <param name="submitMan"></param>
        /// <param name="userId"></param>
        private void SendEmail(string noticeId, string submitMan, string userId)
        {
            // Loads the notice, then its design input and project, to build the message fields.
            // The noticeId must already exist in the database, which is why callers pass it after
            // saving.
            var notice = BLL.DesignInputService.GetDesignNotice(noticeId);
            var input = BLL.DesignInputService.GetDesignInputById(notice.DesignInputId);
            var eProject = BLL.EProjectService.GeteProjectById(input.EProjectId);

            string Person_Ch = string.Empty;
            string Person_En = string.Empty;
            // The sender's Chinese and English names default to empty strings when submitMan
            // matches no user.
            var getUser = from x in Funs.DB.Sys_User where x.UserId == submitMan select x;
            if (getUser.Count() > 0)
            {
                Person_Ch = getUser.First().ChineseName;
                Person_En = getUser.First().UserName;
            }
            NameValueCollection values = new NameValueCollection();
            values.Add("projectNo", eProject.ProjectControl_JobNo);
            // Combines the project, the design input and the notice number. For example, "J100",
            // "Plant", names "管道 Piping", input number "DI-01" and notice "J100-DI-PI-EL-001" give
            // "J100-Plant,管道 Piping DI-01 J100-DI-PI-EL-001".
            values.Add("IssuedDiscOrNo", eProject.ProjectControl_JobNo + "-" + eProject.ProjectControl_JobTitle + "," + input.DesignInputChName + " " + input.DesignInputEnName + " " + input.DesignInputNo + " " + notice.MutualIssuedNo);
            values.Add("Person_Ch", Person_Ch);
            values.Add("Person_En", Person_En);
            // No mail is sent when there is no recipient id. Otherwise the single recipient gets
            // the "DesignInput" template with these values.
            if (!string.IsNullOrEmpty(userId))
            {
                Model.Sys_User user = new Model.Sys_User();
                user = Sys_UserService.GetUsersByUserId(userId);
                values.Add("UserName", user.UserName);
                List<Model.Sys_User> users = new List<Model.Sys_User>();
                users.Add(user);
                EmailSendMessage("DesignInput", values, "1", users, string.Empty);
            }
        }
        #endregion
    }
}
