/*
 * Edits one contractor quality incident and drives its first approval steps. Page_Load fills the
 * form from the stored record and shows the submit, not-pass and return buttons by state. SaveData
 * writes the form into a new or existing record. btnSubmit_Click saves first, then moves the state
 * on and adds the next audit row. Not-pass and return are handled by pages opened in Window1, and
 * most actions end by hiding this window with a postback so the list reloads.
 */
using System;
using BLL;

namespace FineUIPro.Web.ContractorQuality
{
    /// <summary>
    /// A quality incident (EMC_Punishment, Flag 2), opened by the incident list to add, edit (punishmentId) and view
    /// (view=1). 提交 moves it on: recorded (state 0) to the SSR (1, an audit step 'SSR'), the SSR to the requester
    /// of its contract (2: the contract's main coordinator for a framework contract, else the contract or PVT
    /// requester, an audit step of that user), as the list and ReturnReason name the steps. 不通过 (state 1 or 2) and
    /// 退回 (state 2) open NoPassEdit and ReturnReason.
    /// </summary>
    public partial class IncidentInvestigationEdit : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                BLL.Sys_UserService.InitUserDropDownList(this.drpViolationInspector, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpContractRequester, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpPVTRequester, true);
                // The inspector defaults to the current user; a stored incident overrides this
                // below, with Const._Null when none was recorded.
                this.drpViolationInspector.SelectedValue = this.CurrUser.UserId;
                var pun = BLL.PunishmentService.GetPunishmentById(Request.Params["punishmentId"]);
                if (pun != null)
                {
                    this.txtPunishDate.Text = pun.PunishDate.HasValue ? string.Format("{0:yyyy-MM-dd}", pun.PunishDate) : "";
                    this.txtLocation.Text = pun.Location;
                    this.txtDescription.Text = pun.Description;
                    this.drpViolationInspector.SelectedValue = pun.Violation_Inspector ?? Const._Null;
                    this.txtFO_No.Text = pun.FO_NO;
                    // Any SeType other than 2 shows as type 1.
                    this.rblSeType.SelectedValue = pun.SeType == "2" ? "2" : "1";
                    this.rbIsFrame.SelectedValue = pun.IsFrame == true ? "1" : "0";
                    this.drpContractRequester.SelectedValue = pun.ContractRequester ?? Const._Null;
                    this.drpPVTRequester.SelectedValue = pun.PVTRequester ?? Const._Null;
                    // Buttons by state: submit for 0 and 1, not pass for 1 and 2, return for 2
                    // only.
                    this.btnSubmit.Hidden = pun.States != Const.State_0 && pun.States != Const.State_1;
                    this.btnNoPass.Hidden = pun.States != Const.State_1 && pun.States != Const.State_2;
                    this.btnReturn.Hidden = pun.States != Const.State_2;
                }
                // View mode is checked after the state checks, so it hides every action button
                // whatever the state.
                if (Request.Params["view"] == "1")
                {
                    this.btnSave.Hidden = true;
                    this.btnSubmit.Hidden = true;
                    this.btnNoPass.Hidden = true;
                    this.btnReturn.Hidden = true;
                }
            }
        }

        /// <summary>
        /// Writes the fields into the incident (a new one: recorded now, state 0).
        /// </summary>
        private Model.EMC_Punishment SaveData()
        {
            // The record is looked up by the request id on each call; with no punishmentId, a
            // fresh record with a new id is made.
            var pun = BLL.PunishmentService.GetPunishmentById(Request.Params["punishmentId"]);
            bool isNew = pun == null;
            if (isNew)
            {
                pun = new Model.EMC_Punishment
                {
                    PunishmentId = SQLHelper.GetNewID(typeof(Model.EMC_Punishment)),
                    Flag = "2",
                    States = Const.State_0,
                    CreateDate = DateTime.Now
                };
            }
            pun.PunishDate = Funs.GetNewDateTime(this.txtPunishDate.Text.Trim());
            pun.Location = this.txtLocation.Text.Trim();
            pun.Description = this.txtDescription.Text.Trim();
            // An empty choice becomes null for the two requesters, but the inspector falls back to
            // the current user.
            pun.Violation_Inspector = this.drpViolationInspector.SelectedValue != Const._Null ? this.drpViolationInspector.SelectedValue : this.CurrUser.UserId;
            pun.FO_NO = this.txtFO_No.Text.Trim();
            pun.SeType = this.rblSeType.SelectedValue;
            pun.IsFrame = this.rbIsFrame.SelectedValue == "1";
            pun.ContractRequester = this.drpContractRequester.SelectedValue != Const._Null ? this.drpContractRequester.SelectedValue : null;
            pun.PVTRequester = this.drpPVTRequester.SelectedValue != Const._Null ? this.drpPVTRequester.SelectedValue : null;
            if (isNew)
            {
                BLL.PunishmentService.AddPunishment(pun);
            }
            else
            {
                BLL.PunishmentService.UpdatePunishment(pun);
            }
            return pun;
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            SaveData();
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "保存承包商质量事件调查");
            ShowNotify("保存成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            var pun = SaveData();
            // From state 0 the SSR step is opened with the literal 'SSR' as its auditor, to be
            // claimed by whoever submits next.
            if (pun.States == Const.State_0)
            {
                pun.States = Const.State_1;
                BLL.PunishmentAuditService.AddPunishmentAudit(new Model.EMC_PunishmentAudit { AuditId = SQLHelper.GetNewID(typeof(Model.EMC_PunishmentAudit)), PunishmentId = pun.PunishmentId, AuditMan = "SSR" });
            }
            else if (pun.States == Const.State_1)
            {
                // How the auditor is chosen: SeType 2 uses the PVT requester whatever IsFrame
                // says. SeType 1 uses the contract requester, or, for a framework contract, the
                // main coordinator of the SES record found by FO_NO.
                string auditMan = pun.SeType == "2" ? pun.PVTRequester : pun.ContractRequester;
                if (pun.SeType == "1" && pun.IsFrame == true)
                {
                    var sesData = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(pun.FO_NO);
                    auditMan = sesData != null ? sesData.Main_Coordinator : null;
                }
                // Without an auditor the submit stops here: the fields are already saved, but the
                // state stays 1 and no audit row is added.
                if (string.IsNullOrEmpty(auditMan))
                {
                    Alert.ShowInTop("请选择合同（框架合同的主协调人）或请购人！", MessageBoxIcon.Warning);
                    return;
                }
                // The submitting user claims the SSR row, which is marked passed; with no SSR row
                // the incident still moves on.
                var ssr = BLL.PunishmentAuditService.GetAuditByAuditMan(pun.PunishmentId, "SSR");
                if (ssr != null)
                {
                    ssr.AuditMan = this.CurrUser.UserId;
                    ssr.AuditDate = DateTime.Now;
                    ssr.IsPass = true;
                }
                pun.States = Const.State_2;
                BLL.PunishmentAuditService.AddPunishmentAudit(new Model.EMC_PunishmentAudit { AuditId = SQLHelper.GetNewID(typeof(Model.EMC_PunishmentAudit)), PunishmentId = pun.PunishmentId, AuditMan = auditMan });
            }
            // Stores the property changes made above on the loaded incident and SSR audit; in
            // other states nothing changed, yet the same notice and close still follow.
            Funs.DB.SubmitChanges();
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "提交承包商质量事件调查");
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        protected void btnNoPass_Click(object sender, EventArgs e)
        {
            // Only the request id is passed on; form edits that are not saved are not written
            // before the window opens.
            PageContext.RegisterStartupScript(Window1.GetShowReference("NoPassEdit.aspx?punishmentId=" + Request.Params["punishmentId"]));
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            PageContext.RegisterStartupScript(Window1.GetShowReference("ReturnReason.aspx?punishmentId=" + Request.Params["punishmentId"]));
        }

        /// <summary>
        /// Not passed or returned: the incident has left this step, so the window closes and the list is read again.
        /// </summary>
        protected void Window1_Close(object sender, EventArgs e)
        {
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
    }
}
