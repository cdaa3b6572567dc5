/*
 * Drives a FineUIPro edit window that creates, edits, views or audits a contractor quality
 * punishment record, meaning an EMC_Punishment row with Flag "2". Page_Load reads the view, audit
 * and punishmentId query parameters to decide which groups and buttons show. It fills the
 * dropdowns, then binds an existing record or defaults the inspector to the current user. The
 * FO-number handler pulls contract data and proposes the next item number, and the clause handler
 * presets deduction amounts. btnAttach_Click and btnSave_Click share the id kept in hdId, so files
 * uploaded before the first save attach to the new record. btnSave_Click either saves and emails
 * the next auditor, or records an audit decision and sends the result mails, then closes the
 * window with a postback to its parent.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class CQualityPunishEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All setup runs only on the first request. On postbacks the controls keep the user's
            // edits, so the save handler reads what was typed rather than values reloaded from the
            // database.
            if (!IsPostBack)
            {
                // Close only hides the hosting window on the client. Nothing is posted back or
                // saved.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string view = Request.Params["view"];
                // Any non-empty audit parameter reveals the audit group (pass/reject and audit
                // result). The same parameter later sends btnSave_Click down the audit branch
                // instead of the save branch.
                if (!string.IsNullOrEmpty(Request.Params["audit"]))
                {
                    this.GPAudit.Hidden = false;
                }

                // With view "1" the page is read-only, so Save is hidden. Otherwise GetButtonPower
                // can only unhide Save, so without the Save permission the button keeps its markup
                // state.
                if (view == "1")
                {
                    this.btnSave.Hidden = true;
                }
                else
                {
                    GetButtonPower();
                }

                //判断SES编号是否必填
                Model.Sys_Role role = BLL.Sys_RoleService.GetRole(this.CurrUser.RoleId);
                // Only a role named exactly "Contract Administrator" may type the SES number and
                // completion date, and for that role both are required. A missing role gets the
                // same disabled, optional fields as any other role.
                if (role != null && role.RoleName == "Contract Administrator")
                {
                    this.txtSESNo.Required = true;
                    this.txtCompletionDate.Required = true;
                    this.txtSESNo.Enabled = true;
                    this.txtCompletionDate.Enabled = true;
                }
                else
                {
                    this.txtSESNo.Required = false;
                    this.txtCompletionDate.Required = false;
                    this.txtSESNo.Enabled = false;
                    this.txtCompletionDate.Enabled = false;
                }
                // The lists are filled before the record is bound, so the SelectedValue
                // assignments below find matching items. The save handler treats the selected
                // value "null" as no selection.
                BLL.ViolationClauseService.InitViolationClause(drpViolationClause, true);
                BLL.DepartService.InitDepartToWhere(drpBYC_RU, true);
                BLL.Sys_UserService.InitUserDropDownList(drpViolationInspector, true);
                BLL.Sys_UserService.InitUserDropDownList(drpRequisitioner, true);
                //绑定表数据
                string punishmentId = Request.Params["punishmentId"];
                if (!string.IsNullOrEmpty(punishmentId))
                {
                    // Two reads are needed. The view supplies the joined display fields
                    // (contractor, coordinator, departments, SES data), and the entity supplies
                    // ItemNo, ViolationDegree, IsFrame, ViolationPerson and the audit state. If
                    // either is missing, the form is left unbound.
                    var punishInfo = BLL.PunishmentService.GetQuePunishmentViewById(punishmentId);
                    var itemInfo = BLL.PunishmentService.GetPunishmentById(punishmentId);
                    if (punishInfo != null && itemInfo != null)
                    {
                        // One PunishDate value is split into a date box and a time box.
                        // btnSave_Click joins them back as date, a space, then time before
                        // parsing.
                        this.txtPunishDate.Text = punishInfo.PunishDate.HasValue ? string.Format("{0:yyyy-MM-dd}", punishInfo.PunishDate) : "";
                        this.txtPunishTime.Text = punishInfo.PunishDate.HasValue ? punishInfo.PunishDate.Value.ToShortTimeString() : "";
                        this.txtFO_No.Text = punishInfo.FO_NO;
                        this.txtItemNo.Text = itemInfo.ItemNo;
                        this.txtContractor.Text = punishInfo.Contractor;
                        this.txtDiscispline.Text = punishInfo.Discipline;
                        this.txtLocation.Text = punishInfo.Location;
                        this.txtDescription.Text = punishInfo.Description;
                        // The amounts are shown only when present. An empty box stays unset on
                        // save instead of becoming zero.
                        this.txtCompany.Text = punishInfo.Company.HasValue ? punishInfo.Company.ToString() : "";
                        this.txtIndividual.Text = punishInfo.Individual.HasValue ? punishInfo.Individual.ToString() : "";
                        // The backcharge is shown with two decimals, matching the format
                        // txtPunish_OnTextChanged writes.
                        this.txtBackcharge.Text = punishInfo.Backcharge.HasValue ? punishInfo.Backcharge.Value.ToString("0.00") : "";
                        if (!string.IsNullOrEmpty(itemInfo.ViolationDegree))
                        {
                            this.drpViolationDegree.SelectedValue = itemInfo.ViolationDegree;
                        }
                        this.txtContractAdmin.Text = punishInfo.Contract_Admin;
                        this.txtMainCoordinator.Text = punishInfo.Main_Coordinator;
                        this.txtMCDept.Text = punishInfo.MCDept;
                        this.txtUserRepresentative.Text = punishInfo.User_Representative;
                        if (!string.IsNullOrEmpty(punishInfo.BYC_RU))
                        {
                            this.drpBYC_RU.SelectedValue = punishInfo.BYC_RU;
                        }
                        if (!string.IsNullOrEmpty(punishInfo.Violation_Inspector))
                        {
                            this.drpViolationInspector.SelectedValue = punishInfo.Violation_Inspector;
                            // The inspection department shown is the department name of the
                            // inspector's own user record, not the record's BYC/RU department.
                            string inspectionDep = BLL.DepartService.GetDepartNameById(BLL.Sys_UserService.GetUsersByUserId(punishInfo.Violation_Inspector).DepartId);
                            this.txtInspectionDep.Text = inspectionDep;
                        }
                        // A null or false IsFrame both select "0", so the radio always ends with a
                        // value.
                        if (itemInfo.IsFrame == true)
                        {
                            rbIsFrame.SelectedValue = "1";
                        }
                        else
                        {
                            rbIsFrame.SelectedValue = "0";
                        }
                        // The clause is only preselected. Unlike a user change, binding does not
                        // raise drpViolationClause_OnSelectedIndexChanged, so the stored amounts
                        // are kept.
                        if (!string.IsNullOrEmpty(itemInfo.ViolationClauseId))
                        {
                            this.drpViolationClause.SelectedValue = itemInfo.ViolationClauseId;
                        }

                        this.txtViolationPerson.Text = itemInfo.ViolationPerson;
                        if (!string.IsNullOrEmpty(punishInfo.Requisitioner))
                        {
                            this.drpRequisitioner.SelectedValue = punishInfo.Requisitioner;
                        }
                        // The department group, which holds the related SES entry, appears only
                        // for framework records. It also requires that the current user belongs to
                        // the record's BYC/RU department or uses the account "gly".
                        if (itemInfo.IsFrame == true && (this.CurrUser.DepartId == punishInfo.BYC_RU || this.CurrUser.Account == "gly"))
                        {
                            this.GPDep.Hidden = false;
                        }
                        else
                        {
                            this.GPDep.Hidden = true;
                        }
                        this.txtCompletionDate.Text = punishInfo.CompletionDate.HasValue ? string.Format("{0:yyyy-MM-dd}", punishInfo.CompletionDate) : "";
                        this.txtSESNo.Text = punishInfo.SES_No;
                        // The same related SES value fills both boxes. On save,
                        // txtViolationRelatedSes1 wins when it is not empty, and
                        // txtViolationRelatedSes is used otherwise.
                        this.txtViolationRelatedSes.Text = punishInfo.ViolationRelatedSes;
                        this.txtViolationRelatedSes1.Text = punishInfo.ViolationRelatedSes;
                        // hdId carries the record id for the attachment window and for a save that
                        // arrives without a punishmentId parameter.
                        this.hdId.Text = punishmentId;

                        // A null IsPass leaves the radio at its markup default, which marks a
                        // record not yet audited.
                        if (itemInfo.IsPass != null)
                        {
                            if (itemInfo.IsPass == true)
                            {
                                rbIsPass.SelectedValue = "1";
                            }
                            else
                            {
                                rbIsPass.SelectedValue = "0";
                            }                           
                        }
                        this.txtAuditResult.Text = itemInfo.AuditResult;

                        // This branch reads the view's IsFrame, while the checks above read the
                        // entity's. For framework records the discipline comes from contract data,
                        // so it is locked and the requisitioner hidden. Other records instead hide
                        // the contract role fields, BYC/RU and the role group.
                        if (punishInfo.IsFrame == true)
                        {
                            this.txtDiscispline.Readonly = true;
                            this.drpRequisitioner.Hidden = true;
                        }
                        else
                        {
                            this.txtDiscispline.Readonly = false;
                            this.txtContractAdmin.Hidden = true;
                            this.txtMainCoordinator.Hidden = true;
                            this.txtUserRepresentative.Hidden = true;
                            this.txtMCDept.Hidden = true;
                            this.drpBYC_RU.Hidden = true;
                            this.GPRole.Hidden = true;
                        }
                    }
                }
                else
                {
                    // A new record starts with the current user as violation inspector, showing
                    // that user's own department name.
                    this.drpViolationInspector.SelectedValue = CurrUser.UserId;
                    string inspectionDep = BLL.DepartService.GetDepartNameById(CurrUser.DepartId);
                    this.txtInspectionDep.Text = inspectionDep;

                }
            }
        }

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Both branches end by closing the window with a parent postback. They return early
            // only on the duplicate-SES, missing-clause or no-audit-permission checks.
            string punishmentId = Request.Params["punishmentId"];
            string audit = Request.Params["audit"];
            Model.EMC_Punishment newPunishment = new Model.EMC_Punishment();
            // A missing parameter is turned into an empty string, so the duplicate check and the
            // new/edit decision treat "absent" and "empty" alike.
            if (punishmentId == null)
            {
                punishmentId = string.Empty;
            }
            // The SES number must be unique among Flag "2" records, with the current id passed to
            // the check. This runs in audit mode too, before anything else is validated.
            if (BLL.PunishmentService.IsExistSES_NO(punishmentId, this.txtSESNo.Text.Trim(), "2"))
            {
                Alert.ShowInTop("The Backcharge SES NO. already exists!");
                return;
            }
            // "null" is the value of the unselected entry, so the clause is mandatory in both
            // modes.
            if (this.drpViolationClause.SelectedValue == "null")
            {
                Alert.ShowInTop("Please select Violation Clause!", MessageBoxIcon.Warning);
                return;
            }
            // Date and time are rejoined with a single space before parsing, mirroring how
            // Page_Load split them.
            newPunishment.PunishDate = BLL.Funs.GetNewDateTime(this.txtPunishDate.Text.Trim() + " " + this.txtPunishTime.Text.Trim());
            newPunishment.FO_NO = this.txtFO_No.Text.Trim();
            // A blank SES number leaves SES_No unset instead of storing an empty string.
            if (this.txtSESNo.Text.Trim() != string.Empty)
            {
                newPunishment.SES_No = this.txtSESNo.Text.Trim();
            }
            newPunishment.ItemNo = this.txtItemNo.Text.Trim();
            newPunishment.Location = this.txtLocation.Text.Trim();
            newPunishment.Description = this.txtDescription.Text.Trim();
            // Convert.ToDecimal runs only on non-empty text, so a blank amount stays null on the
            // new object.
            if (this.txtCompany.Text != string.Empty)
            {
                newPunishment.Company = Convert.ToDecimal(this.txtCompany.Text.Trim());
            }
            if (this.txtIndividual.Text != string.Empty)
            {
                newPunishment.Individual = Convert.ToDecimal(this.txtIndividual.Text.Trim());
            }
            newPunishment.ViolationDegree = this.drpViolationDegree.SelectedValue;
            if (this.drpBYC_RU.SelectedValue != "null")
            {
                newPunishment.BYC_RU = this.drpBYC_RU.SelectedValue;
            }
            if (this.drpViolationInspector.SelectedValue != "null")
            {
                newPunishment.Violation_Inspector = this.drpViolationInspector.SelectedValue;
            }
            newPunishment.CompletionDate = BLL.Funs.GetNewDateTime(this.txtCompletionDate.Text.Trim());
            // Flag "2" marks quality punishments. The duplicate SES check and the item-number
            // sequence in txtText_TextChanged both filter on it.
            newPunishment.Flag = "2";
            newPunishment.Contractor = this.txtContractor.Text.Trim();
            newPunishment.Discipline = this.txtDiscispline.Text.Trim();
            newPunishment.ViolationClauseId = this.drpViolationClause.SelectedValue;
            // The radio is set from the stored record on load, or by the FO-number handler when
            // contract data is found.
            if (rbIsFrame.SelectedValue == "1")
            {
                newPunishment.IsFrame = true;
            }
            else
            {
                newPunishment.IsFrame = false;
            }
            newPunishment.ViolationPerson = this.txtViolationPerson.Text.Trim();
            if (drpRequisitioner.SelectedValue!= "null")
            {
                newPunishment.Requisitioner = this.drpRequisitioner.SelectedValue;
            }
            // Either box may hold the related SES, depending on which group was visible. Neither
            // being filled leaves ViolationRelatedSes unset.
            if (!string.IsNullOrEmpty(this.txtViolationRelatedSes1.Text))
            {
                newPunishment.ViolationRelatedSes = this.txtViolationRelatedSes1.Text.Trim();
            }
            else if (!string.IsNullOrEmpty(this.txtViolationRelatedSes.Text))
            {
                newPunishment.ViolationRelatedSes = this.txtViolationRelatedSes.Text.Trim();
            }

            // Without an audit parameter the page saves the record and notifies the next auditor.
            if (string.IsNullOrEmpty(audit))
            {
                // Editing keeps the requested id. AttachUrl is copied from the first AttachFile
                // row keyed to this id, and is left unset when no file has been uploaded.
                if (!string.IsNullOrEmpty(punishmentId))
                {
                    newPunishment.PunishmentId = punishmentId;
                    var pititems = Funs.DB.AttachFile.Where(x => x.ToKeyId == punishmentId);
                    if (pititems.Count() > 0)
                    {
                        newPunishment.AttachUrl = pititems.First().AttachUrl;
                    }
                    BLL.PunishmentService.UpdatePunishment(newPunishment);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Contractor Quality Punishment!");
                }
                else
                {
                    // For a new record, an id already in hdId (set by btnAttach_Click or an
                    // earlier save in this window) is reused. Files uploaded before the first save
                    // are keyed to that id, so they link to the new row.
                    if (!string.IsNullOrEmpty(hdId.Text))
                    {
                        newPunishment.PunishmentId = hdId.Text.Trim();
                    }
                    else
                    {
                        // A freshly generated id is stored back into hdId, so a later attachment
                        // upload in the same window uses the same key.
                        newPunishment.PunishmentId = SQLHelper.GetNewID(typeof(Model.EMC_Punishment));
                        hdId.Text = newPunishment.PunishmentId;
                    }
                    var pititems = Funs.DB.AttachFile.Where(x => x.ToKeyId == newPunishment.PunishmentId);
                    if (pititems.Count() > 0)
                    {
                        newPunishment.AttachUrl = pititems.First().AttachUrl;
                    }
                    // CreateDate is set only when adding; an update sends no creation date.
                    newPunishment.CreateDate = DateTime.Now;
                    BLL.PunishmentService.AddPunishment(newPunishment);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Contractor Quality Punishment!");

                }

                // The record is reloaded to choose the auditor. The candidate is the contract's
                // main coordinator for framework records, or the requisitioner otherwise, with the
                // candidate's department leader as the fallback.
                var itemInfo = BLL.PunishmentService.GetPunishmentById(newPunishment.PunishmentId);
                string auditMan = string.Empty;
                if (itemInfo != null)
                {
                    if (itemInfo.IsFrame == true)
                    {
                        // Main_Coordinator here comes from the SES related data for the FO number,
                        // not from the text shown in txtMainCoordinator.
                        Model.FC_SESRelatedData sesData = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(itemInfo.FO_NO);
                        string uid = this.CurrUser.UserId;
                        string violationInspector = itemInfo.Violation_Inspector;
                        string departtLeader = string.Empty;
                        string main_Coordinator = sesData.Main_Coordinator;

                        Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(sesData.Main_Coordinator);
                        if (user != null)
                        {
                            var userDepart = BLL.DepartService.GetDepartById(user.DepartId);
                            if (userDepart != null)
                            {
                                departtLeader = userDepart.DepartLeader;
                            }
                        }

                        // With current user U, candidate C and C's department leader L: if U is
                        // neither, the auditor is C. If U is C but not L, the auditor is L. If U
                        // is L, no auditor is set. So the person who saves never becomes their own
                        // auditor.
                        if (uid != main_Coordinator)
                        {
                            if (uid != departtLeader)
                            {
                                auditMan = main_Coordinator;
                            }
                        }
                        else
                        {
                            if (uid != departtLeader)
                            {
                                auditMan = departtLeader;
                            }
                        }
                    }
                    else
                    {
                        string uid = this.CurrUser.UserId;
                        string violationInspector = itemInfo.Violation_Inspector;
                        string departtLeader = string.Empty;
                        string requisitioner = itemInfo.Requisitioner;

                        // Non-framework records use the stored requisitioner as candidate and
                        // apply the same three-way rule below.
                        Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(itemInfo.Requisitioner);
                        if (user != null)
                        {
                            var userDepart = BLL.DepartService.GetDepartById(user.DepartId);
                            if (userDepart != null)
                            {
                                departtLeader = userDepart.DepartLeader;
                            }
                        }

                        if (uid != requisitioner)
                        {
                            if (uid != departtLeader)
                            {
                                auditMan = requisitioner;
                            }
                        }
                        else
                        {
                            if (uid != departtLeader)
                            {
                                auditMan = departtLeader;
                            }
                        }
                    }
                }

                // The auditor notice goes out at most once. EmailIsSend is set and submitted only
                // after SendPunishSesMail reports success, so a failed send is tried again on the
                // next save.
                if (itemInfo.EmailIsSend==null || itemInfo.EmailIsSend == false)
                {
                    // The sending account is looked up by a fixed Email_Pop id. Without that row
                    // no mail is sent and the save still succeeds.
                    Model.Email_Pop popMail = Funs.DB.Email_Pop.FirstOrDefault(x => x.EmailID == "7EC5E991-B7A0-495A-90ED-2BE15370C959");
                    if (popMail != null)
                    {
                        string[] mailAddress = null;
                        string[] mailCcAddress = null;
                        string errInfo = "";
                        // Mail is sent only if a template whose name contains this text exists.
                        // The same text is passed as the template name to the mail helper.
                        if (Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("承包商质量违规审核通知")).Count() > 0)
                        {
                            // Recipients are users whose id equals the chosen auditor and who have
                            // a non-empty email. An empty array means nothing is sent.
                            var toPerson=BLL.Funs.DB.Sys_User.Where(x => x.UserId == auditMan && x.Email != null && x.Email!="");
                            if (toPerson != null)
                            {
                                mailAddress = toPerson.Select(x => x.Email).ToArray();
                            }
                            if (mailAddress.Length > 0)
                            {
                                // The placeholder values come from the reloaded record. The
                                // exception is Contractor, which is taken from the textbox. ItemNo
                                // is FO number, hyphen, item number, e.g. "F1" and "003" give
                                // "F1-003". Time uses a 24-hour "HH:mm" format.
                                System.Collections.Specialized.NameValueCollection valueList = new NameValueCollection();
                                valueList.Add("ContractNo", itemInfo.FO_NO);
                                valueList.Add("Contractor", this.txtContractor.Text);
                                valueList.Add("ItemNo", itemInfo.FO_NO + "-" + itemInfo.ItemNo);
                                valueList.Add("Date", itemInfo.PunishDate.HasValue ? itemInfo.PunishDate.Value.ToString("yyyy-MM-dd") : "");
                                valueList.Add("Time", itemInfo.PunishDate.HasValue ? itemInfo.PunishDate.Value.ToString("HH:mm") : "");
                                valueList.Add("Violation Description", itemInfo.Description);
                                if (BLL.Common.MailHelper.SendPunishSesMail(popMail, valueList, "承包商质量违规审核通知", mailAddress, mailCcAddress, ref errInfo))
                                {
                                    itemInfo.EmailIsSend = true;
                                    Funs.DB.SubmitChanges();
                                }

                            }
                        }
                    }
                }
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                 // Audit branch: the stored record is loaded by the requested id, and the form's
                 // edits to other fields are not applied here.
                 var  ps = BLL.PunishmentService.GetPunishmentById(punishmentId);
                // As the list's Audit decides: the main coordinator (framework) or the requisitioner,
                // that person's department leader, or the administrator.
                string auditId = ps.IsFrame == true ? BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(ps.FO_NO).Main_Coordinator : ps.Requisitioner;
                Model.Sys_User auditUser = BLL.Sys_UserService.GetUsersByUserId(auditId);
                Model.Base_Depart auditDepart = auditUser != null ? BLL.DepartService.GetDepartById(auditUser.DepartId) : null;
                // Allowed auditors are the candidate, the candidate's department leader, or the
                // user with id BLL.Const.sysglyUserId. Anyone else gets a warning, and the method
                // returns before anything changes.
                if (this.CurrUser.UserId != auditId && (auditDepart == null || this.CurrUser.UserId != auditDepart.DepartLeader) && this.CurrUser.UserId != BLL.Const.sysglyUserId)
                {
                    ShowNotify("您没有审核权限，请与管理员联系！", MessageBoxIcon.Warning);
                    return;
                }
                // The decision is recorded only while AuditEmailIsSend is not true. Once a result
                // mail has gone out, later audit submits leave AuditMan, IsPass and AuditResult as
                // they were.
                if (ps.AuditEmailIsSend == null || ps.AuditEmailIsSend == false)
                {
                    string createMan = ps.Violation_Inspector;
                    string auditMan = this.CurrUser.UserId;
                    ps.AuditMan= auditMan;
                    ps.IsAudit = true;
                    // Only "1" counts as passed; any other selection stores IsPass false.
                    if (rbIsPass.SelectedValue == "1")
                    {
                        ps.IsPass = true;
                    }
                    else
                    {
                        ps.IsPass = false;
                    }
                    ps.AuditResult = this.txtAuditResult.Text.Trim();
                    if (rbIsPass.SelectedValue != null)
                    {
                        Model.Email_Pop popMail = Funs.DB.Email_Pop.FirstOrDefault(x => x.EmailID == "7EC5E991-B7A0-495A-90ED-2BE15370C959");
                        if (popMail != null)
                        {
                            string[] mailAddress = null;
                            string[] mailCcAddress = null;
                            string errInfo = "";
                            bool isSucess = false;
                            // On pass, the result goes to the violation inspector plus any user
                            // whose account is "qa_reviewer", provided they have a non-empty
                            // email.
                            if (rbIsPass.SelectedValue == "1")
                            {
                                if (Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("承包商质量违规审核通过")).Count() > 0)
                                {
                                    var toPerson = BLL.Funs.DB.Sys_User.Where(x => (x.UserId == createMan || x.Account == "qa_reviewer") && x.Email != null && x.Email != "");
                                    if (toPerson != null)
                                    {
                                        mailAddress = toPerson.Select(x => x.Email).ToArray();
                                    }
                                    if (mailAddress.Length > 0)
                                    {
                                        System.Collections.Specialized.NameValueCollection valueList = new NameValueCollection();
                                        valueList.Add("ContractNo", ps.FO_NO);
                                        valueList.Add("Contractor", this.txtContractor.Text);
                                        valueList.Add("ItemNo", ps.FO_NO + "-" + ps.ItemNo);
                                        valueList.Add("Date", ps.PunishDate.HasValue ? ps.PunishDate.Value.ToString("yyyy-MM-dd") : "");
                                        valueList.Add("Time", ps.PunishDate.HasValue ? ps.PunishDate.Value.ToString("HH:mm") : "");
                                        valueList.Add("Violation Description", ps.Description);
                                        isSucess = BLL.Common.MailHelper.SendPunishSesMail(popMail, valueList, "承包商质量违规审核通过", mailAddress, mailCcAddress, ref errInfo);                                     
                                    }
                                }
                                // AuditEmailIsSend becomes true only after a successful send. It
                                // is saved together with the decision fields by the final
                                // SubmitChanges.
                                if (isSucess)
                                {
                                    ps.AuditEmailIsSend = true;
                                }
                            }
                            else
                            {
                                // On reject, only the violation inspector is mailed. The audit
                                // result text is added as the RejectionDescription placeholder.
                                if (Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("承包商质量违规审核被拒绝")).Count() > 0)
                                {
                                    var toPerson = BLL.Funs.DB.Sys_User.Where(x => x.UserId == createMan && x.Email != null && x.Email != "");
                                    if (toPerson != null)
                                    {
                                        mailAddress = toPerson.Select(x => x.Email).ToArray();
                                    }
                                    if (mailAddress.Length > 0)
                                    {
                                        System.Collections.Specialized.NameValueCollection valueList = new NameValueCollection();
                                        valueList.Add("ContractNo", ps.FO_NO);
                                        valueList.Add("Contractor", this.txtContractor.Text);
                                        valueList.Add("ItemNo", ps.FO_NO + "-" + ps.ItemNo);
                                        valueList.Add("Date", ps.PunishDate.HasValue ? ps.PunishDate.Value.ToString("yyyy-MM-dd") : "");
                                        valueList.Add("Time", ps.PunishDate.HasValue ? ps.PunishDate.Value.ToString("HH:mm") : "");
                                        valueList.Add("Violation Description", ps.Description);
                                        valueList.Add("RejectionDescription", this.txtAuditResult.Text.Trim());
                                        isSucess = BLL.Common.MailHelper.SendPunishSesMail(popMail, valueList, "承包商质量违规审核被拒绝", mailAddress, mailCcAddress, ref errInfo);
                                    }
                                }
                                if (isSucess)
                                {
                                    ps.AuditEmailIsSend = true;
                                }
                            }
                        }
                    }
                }

                // After a pass, this branch prompts for a related SES. The query keeps this record
                // only if it is a framework record whose BYC/RU is set and not "NA"
                // (case-insensitive) and whose related SES is still empty. It runs on every
                // approving submit, even when the decision block above was skipped.
                if (rbIsPass.SelectedValue == "1")
                {
                    List<Model.EMC_Punishment> punishmentItems = Funs.DB.EMC_Punishment.Where(x => x.PunishmentId == punishmentId && x.IsFrame == true && x.BYC_RU != null && x.BYC_RU.ToUpper() != "NA" && (x.ViolationRelatedSes == null || x.ViolationRelatedSes == "")).ToList();
                    //判断BYC/RU单位是否有“NA”，有则不发送邮件
                    if (punishmentItems.Count() > 0)
                    {
                        Model.Email_Pop popMail = Funs.DB.Email_Pop.FirstOrDefault(x => x.EmailID == "7EC5E991-B7A0-495A-90ED-2BE15370C959");
                        if (popMail != null)
                        {
                            foreach (var punishItem in punishmentItems)
                            {
                                string[] mailAddress = null;
                                string[] mailCcAddress = null;
                                string errInfo = "";
                                if (Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("承包商质量违规关联SES号的填写通知")).Count() > 0)
                                {
                                    // BYC_RU holds a department id, and the notice goes to that
                                    // department's leader when the leader has an email.
                                    var dep = BLL.DepartService.GetDepartById(punishItem.BYC_RU);
                                    if (dep != null && !string.IsNullOrEmpty(dep.DepartLeader))
                                    {
                                        var toPerson = BLL.Funs.DB.Sys_User.Where(x => x.UserId == dep.DepartLeader && x.Email != null && x.Email != "");
                                        if (toPerson != null)
                                        {
                                            mailAddress = toPerson.Select(x => x.Email).ToArray();
                                        }
                                        if (mailAddress.Length > 0)
                                        {
                                            System.Collections.Specialized.NameValueCollection valueList = new NameValueCollection();
                                            // This mail takes Contractor from the record rather
                                            // than the textbox, and carries no ItemNo placeholder.
                                            valueList.Add("ContractNo", punishItem.FO_NO);
                                            valueList.Add("Contractor", punishItem.Contractor);
                                            valueList.Add("Date", punishItem.PunishDate.HasValue ? punishItem.PunishDate.Value.ToString("yyyy-MM-dd") : "");
                                            valueList.Add("Time", punishItem.PunishDate.HasValue ? punishItem.PunishDate.Value.ToString("HH:mm") : "");
                                            valueList.Add("Violation Description", punishItem.Description);
                                            // RelatedSesMailIsSend is set and submitted per item
                                            // right after each successful send.
                                            if (BLL.Common.MailHelper.SendPunishSesMail(popMail, valueList, "承包商质量违规关联SES号的填写通知", mailAddress, mailCcAddress, ref errInfo))
                                            {
                                                punishItem.RelatedSesMailIsSend = true;
                                                Funs.DB.SubmitChanges();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Submits the changes still pending on Funs.DB at the end of the audit branch.
                Funs.DB.SubmitChanges();
            }

            // Hides the window and posts back the parent page, so its list shows the saved or
            // audited state.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        /// <summary>
        /// Runs when the FO number changes. Found contract data switches the form to the framework
        /// layout. Unknown numbers switch it to the non-framework layout and clear the contract
        /// fields. In both cases a next item number is proposed.
        /// </summary>
        protected void txtText_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtFO_No.Text))
            {
                string foNO = this.txtFO_No.Text.Trim();
                var getInfo = BLL.SESRelatedDataService.GetSESRelatedDataViewByFO(foNO);
                if (getInfo != null)
                {
                    this.txtContractor.Text = getInfo.Contractor;
                    this.txtDiscispline.Text = getInfo.Discipline;
                    this.txtContractAdmin.Text = getInfo.Contract_Admin;
                    this.txtMainCoordinator.Text = getInfo.Main_Coordinator;
                    this.txtUserRepresentative.Text = getInfo.User_Representative;
                    this.txtMCDept.Text = getInfo.MCDept;

                    ControlBase c1 = (ControlBase)this.txtContractAdmin;
                    ControlBase c2 = (ControlBase)this.txtMainCoordinator;
                    ControlBase c3 = (ControlBase)this.txtUserRepresentative;
                    ControlBase c4 = (ControlBase)this.txtMCDept;
                    ControlBase c5 = (ControlBase)this.drpBYC_RU;
                    ControlBase c6 = (ControlBase)this.GPRole;
                    c1.Hidden = false;
                    c2.Hidden = false;
                    c3.Hidden = false;
                    c4.Hidden = false;
                    c5.Hidden = false;
                    c6.Hidden = false;

                    // Framework records need no requisitioner, so the field is hidden and its
                    // required mark removed. The non-framework branch below restores both.
                    this.drpRequisitioner.Hidden = true;
                    this.txtViolationRelatedSes.Hidden = false;
                    this.GPDep.Hidden = false;
                    this.txtDiscispline.Readonly = true;
                    (drpRequisitioner as TextField).Required = false;
                    (drpRequisitioner as Field).ShowRedStar = false;
                    // This radio value is what btnSave_Click turns into IsFrame, so the FO lookup
                    // decides the record type.
                    rbIsFrame.SelectedValue = "1";
                }
                else
                {
                    this.txtDiscispline.Text = string.Empty;
                    this.txtContractor.Text = string.Empty;
                    this.txtContractAdmin.Text = string.Empty;
                    this.txtMainCoordinator.Text = string.Empty;
                    this.txtUserRepresentative.Text = string.Empty;
                    this.txtMCDept.Text = string.Empty;
                    this.txtDiscispline.Readonly = false;

                    ControlBase c1 = (ControlBase)this.txtContractAdmin;
                    ControlBase c2 = (ControlBase)this.txtMainCoordinator;
                    ControlBase c3 = (ControlBase)this.txtUserRepresentative;
                    ControlBase c4 = (ControlBase)this.txtMCDept;
                    ControlBase c5 = (ControlBase)this.drpBYC_RU;
                    ControlBase c6 = (ControlBase)this.GPRole;
                    c1.Hidden = true;
                    c2.Hidden = true;
                    c3.Hidden = true;
                    c4.Hidden = true;
                    c5.Hidden = true;
                    c6.Hidden = true;

                    rbIsFrame.SelectedValue = "0";
                    (drpRequisitioner as TextField).Required = true;
                    (drpRequisitioner as Field).ShowRedStar = true;
                    this.txtViolationRelatedSes.Hidden = true;
                    this.GPDep.Hidden = true;
                }
                // The next item number follows the highest ItemNo among Flag "2" records with this
                // FO number, padded to three digits. For example, a highest of "007" gives 8 and
                // shows "008", and no records give "001". Max compares strings, which matches
                // numeric order only while all numbers share the zero-padded width.
                var pits = Funs.DB.EMC_Punishment.Where(x => x.FO_NO == foNO&&x.Flag=="2");
                if (pits.Count() == 0)
                {
                    this.txtItemNo.Text = "001";
                }
                else
                {
                    string pitCode = pits.Max(x => x.ItemNo);
                    if (!string.IsNullOrEmpty(pitCode))
                    {
                        // Convert.ToInt32 needs the stored maximum to be plain digits.
                        int code = Convert.ToInt32(pitCode) + 1;
                        this.txtItemNo.Text = code.ToString("000");
                    }
                    else
                    {
                        this.txtItemNo.Text = "001";
                    }
                }
            }
        }
        #endregion

        #region drpViolationClause_OnSelectedIndexChanged
        /// <summary>
        /// drpViolationClause_OnSelectedIndexChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpViolationClause_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // The three tiers are checked in order and each non-zero company deduction overwrites
            // the previous one, so the last non-zero tier wins. For example, tier amounts 100,
            // 200, 0 select degree "2" with tier 2 amounts. If all three are zero, the fields keep
            // their current values.
            if (this.drpViolationClause.SelectedValue != "null")
            {
                var violationClause = BLL.ViolationClauseService.GetViolationClause(drpViolationClause.SelectedValue);
                if (violationClause.DeductionComPany1 != 0)//一次
                {
                    this.drpViolationDegree.SelectedValue = "1";
                    this.txtCompany.Text = violationClause.DeductionComPany1.ToString();
                    this.txtIndividual.Text = violationClause.DeductionIndividual1.ToString();
                    // The backcharge here is the plain sum of company and individual deductions,
                    // without the "0.00" formatting used elsewhere.
                    this.txtBackcharge.Text = (violationClause.DeductionComPany1 + violationClause.DeductionIndividual1).ToString();
                }
                if (violationClause.DeductionComPany2 != 0)//二次
                {
                    this.drpViolationDegree.SelectedValue = "2";
                    this.txtCompany.Text = violationClause.DeductionComPany2.ToString();
                    this.txtIndividual.Text = violationClause.DeductionIndividual2.ToString();
                    this.txtBackcharge.Text = (violationClause.DeductionComPany2 + violationClause.DeductionIndividual2).ToString();
                }
                if (violationClause.DeductionComPany3 != 0)//三次
                {
                    this.drpViolationDegree.SelectedValue = "3";
                    this.txtCompany.Text = violationClause.DeductionComPany3.ToString();
                    this.txtIndividual.Text = violationClause.DeductionIndividual3.ToString();
                    this.txtBackcharge.Text = (violationClause.DeductionComPany3 + violationClause.DeductionIndividual3).ToString();
                }
            }
        }
        #endregion

        #region 罚金-TextChanged事件
        /// <summary>
        /// 罚金-TextChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPunish_OnTextChanged(object sender, EventArgs e)
        {
            // Recomputes the backcharge whenever either amount changes. An empty box counts as 0,
            // so company "120" and individual "30.5" show "150.50".
            decimal? company = 0;
            decimal? individual = 0;
            if (this.txtCompany.Text != string.Empty)
            {
                company = BLL.Funs.GetNewDecimal(this.txtCompany.Text);
            }
            if (this.txtIndividual.Text != string.Empty)
            {
                individual = BLL.Funs.GetNewDecimal(this.txtIndividual.Text);
            }
            this.txtBackcharge.Text = (company + individual).Value.ToString("0.00");
        }
        #endregion 

        #region 上传附件
        /// <summary>
        /// 上传附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttach_Click(object sender, EventArgs e)
        {
            // Reserves the record id before the first save, so uploaded files are keyed to the id
            // btnSave_Click will later use for the new row.
            if (string.IsNullOrEmpty(hdId.Text))
            {
                hdId.Text = SQLHelper.GetNewID(typeof(Model.EMC_Punishment));
            }
            // The upload page receives the id as toKeyId, which is the key btnSave_Click searches
            // in AttachFile. It also receives the storage path and this page's menu id.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path=FileUpload/SES/EMC_Punishment&menuId={1}", hdId.Text, "5308E9CC-FD36-42C6-871B-F4B3C11EABC6")));
        }
        #endregion
        #region 权限按钮方法
        /// <summary>
        /// 获取按钮权限
        /// </summary>       
        private void GetButtonPower()
        {
            // The permission list is fetched for this page's menu id. Save is unhidden only when
            // the list contains "Save"; an empty list leaves the button as the markup set it.
            List<string> buttonList =  BLL.CommonService.GetAllButtonList(CurrUser.UserId, "5308E9CC-FD36-42C6-871B-F4B3C11EABC6");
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
