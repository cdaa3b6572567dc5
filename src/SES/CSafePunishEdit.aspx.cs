/*
 * Edits one contractor safety punishment record. Page_Load fills the dropdowns and, when a
 * punishmentId query parameter is present, loads that record into the form and decides from the
 * user's role and department which fields they may change. btnSave_Click checks the required
 * choices and the related SES number. If that number is not one of the chosen contract's SES
 * reports, it asks for confirmation, and PageManager1_CustomEvent then calls Save. Save writes the
 * form as a new or updated record and may send one notification mail for it, marking the mail as
 * sent. PunishmentId is kept in ViewState so the key loaded on the first request is still known on
 * the save postback.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;
namespace FineUIPro.Web.SES
{
    public partial class CSafePunishEdit : PageBase
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string PunishmentId
        {
            get
            {
                // Casting the ViewState entry returns null until the key has been set, which
                // btnSave_Click relies on to detect a new record.
                return (string)ViewState["PunishmentId"];
            }
            set
            {
                this.ViewState["PunishmentId"] = value;
            }
        }
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, so later postbacks keep what the user typed instead
            // of reloading the stored record.
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // A value of "1" hides the save button at the end of this method, overriding every
                // permission decision made before it.
                var unitType = Request.Params["view"];
                var role = Sys_RoleService.GetRole(this.CurrUser.RoleId);
                // Only the role named "Contract Administrator" may enter and must fill SES No and
                // completion date. A missing role falls into the else branch like any other role.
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

                // The lists are filled before any SelectedValue is assigned from the record,
                // because a selection can only land on an item that already exists.
                ContractorService.InitDropDownList(drpContractor, true);
                DepartService.InitDepartToWhere(drpBYC_RU, true);
                Sys_UserService.InitUserDropDownList(drpViolationInspector, true);
                // Off by default; it is switched on only for the owning department or the "gly"
                // account further down.
                this.txtViolationRelatedSes.Enabled = false;
                // An empty or missing parameter means a new record, and the whole loading block is
                // skipped.
                this.PunishmentId = Request.Params["punishmentId"];
                if (!string.IsNullOrEmpty(this.PunishmentId))
                {
                    // Two reads of the same key: the view supplies the display fields, and the
                    // entity p is used only for ViolationDegree.
                    var punishment = PunishmentService.GetPunishmentViewById(this.PunishmentId);
                    var p = PunishmentService.GetPunishmentById(this.PunishmentId);
                    if (punishment != null)
                    {
                        // PunishDate is split into a yyyy-MM-dd date box and an HH:mm time box;
                        // Save joins them again with a space.
                        this.txtPunishDate.Text = punishment.PunishDate.HasValue ? string.Format("{0:yyyy-MM-dd}", punishment.PunishDate) : "";
                        this.txtPunishTime.Text = punishment.PunishDate.HasValue ? string.Format("{0:HH:mm}", punishment.PunishDate) : "";
                        if (!string.IsNullOrEmpty(punishment.ContractorId))
                        {
                            this.drpContractor.SelectedValue = punishment.ContractorId;
                            // The contract list depends on the contractor, so it must be rebuilt
                            // for this contractor before FO_NO can be selected.
                            SESRelatedDataService.InitFONoDropDownList(this.drpFO_No, this.drpContractor.SelectedValue, true);
                            this.drpFO_No.SelectedValue = punishment.FO_NO;
                        }
                        this.txtDiscispline.Text = punishment.Discipline;
                        this.txtLocation.Text = punishment.Location;
                        this.txtDescription.Text = punishment.Description;
                        this.txtCompany.Text = punishment.Company.HasValue ? punishment.Company.ToString() : "";
                        this.txtIndividual.Text = punishment.Individual.HasValue ? punishment.Individual.ToString() : "";
                        this.txtBackcharge.Text = punishment.Backcharge.HasValue ? punishment.Backcharge.Value.ToString("0.00") : "";
                        if (p != null && !string.IsNullOrEmpty(p.ViolationDegree))
                        {
                            this.drpViolationDegree.SelectedValue = p.ViolationDegree;
                        }
                        this.txtContractAdmin.Text = punishment.Contract_Admin;
                        this.txtMainCoordinator.Text = punishment.Main_Coordinator;
                        this.txtMCDept.Text = punishment.MCDept;
                        this.txtUserRepresentative.Text = punishment.User_Representative;

                        // The nullable flag maps to "True", "False" or "". This matches the empty
                        // check in btnSave_Click and Convert.ToBoolean in Save.
                        if (punishment.SelectYesNo != null)
                            this.drpSelectYesNo.SelectedValue = punishment.SelectYesNo.GetValueOrDefault() ? "True" : "False";
                        else this.drpSelectYesNo.SelectedValue = "";
                        this.txtDef.Text = punishment.Def;
                        if (!string.IsNullOrEmpty(punishment.BYC_RU))
                        {
                            this.drpBYC_RU.SelectedValue = punishment.BYC_RU;
                            // A responsible department shown as "NA" disables the GPDep panel, the
                            // same rule drpBYC_RU_SelectedIndexChanged applies on change.
                            if (this.drpBYC_RU.SelectedText == "NA")
                            {
                                this.GPDep.Enabled = false;
                            }
                        }
                        if (!string.IsNullOrEmpty(punishment.Violation_Inspector))
                        {
                            this.drpViolationInspector.SelectedValue = punishment.Violation_Inspector;
                            // Looks up the inspector user, then that user's department, to show
                            // the department name.
                            var dep = DepartService.GetDepartNameById(BLL.Sys_UserService.GetUsersByUserId(punishment.Violation_Inspector).DepartId);
                            this.txtInspectionDep.Text = dep;
                        }
                        // Only a user whose department equals the record's BYC_RU, or the "gly"
                        // account, may save and fill the related-SES fields.
                        if (this.CurrUser.DepartId == punishment.BYC_RU || this.CurrUser.Account == "gly")
                        {
                            this.btnSave.Hidden = false;
                            this.txtViolationRelatedSes.Enabled = true;
                            this.drpSelectYesNo.Enabled = true;
                            this.txtDef.Enabled = true;
                        }
                        else
                        {
                            this.btnSave.Hidden = true;
                            this.txtViolationRelatedSes.Enabled = false;
                            this.drpSelectYesNo.Enabled = false;
                            this.txtDef.Enabled = false;
                        }
                        // Collects every distinct responsible department used by Flag "1"
                        // punishments, leaving out null and "NA". Users belonging to one of them
                        // get the inspector fields hidden.
                        var CTList = (from x in Funs.DB.EMC_Punishment where x.Flag == "1" && x.BYC_RU != null && x.BYC_RU != "NA" select x.BYC_RU).Distinct().ToArray();
                        if (this.CurrUser.DepartId != null && CTList.Contains(this.CurrUser.DepartId))
                        {
                            this.drpViolationInspector.Hidden = true;
                            this.txtInspectionDep.Hidden = true;
                        }
                        this.txtCompletionDate.Text = punishment.CompletionDate.HasValue ? string.Format("{0:yyyy-MM-dd}", punishment.CompletionDate) : "";
                        this.txtSESNo.Text = punishment.SES_No;
                        this.txtViolationRelatedSes.Text = punishment.ViolationRelatedSes;
                    }
                }
                if (unitType == "1")
                {
                    btnSave.Hidden = true;
                }
                else
                {
                    // Only reached when view is not "1". It may unhide the save button or disable
                    // the form, depending on the user's button rights.
                    GetButtonPower();
                }
            }
        }
        #endregion

        /// <summary>
        /// Receives the answer of the confirmation shown at the end of btnSave_Click. OK saves
        /// despite the SES number not matching the contract; Cancel only shows a notice.
        /// </summary>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            if (e.EventArgument == "SaveConfirm_OK")
            {
                Save();
            }
            else if (e.EventArgument == "SaveConfirm_Cancel")
            {
                ShowNotify("执行了取消操作！");
            }
        }

        #region 保存按钮
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The required dropdowns are checked in order. The first one still on the Const._Null
            // placeholder shows its warning and stops the save.
            if (this.drpContractor.SelectedValue == Const._Null)
            {
                Alert.ShowInTop("Please select Contractor!", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpFO_No.SelectedValue == Const._Null)
            {
                Alert.ShowInTop("Please select Contract No.!", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpViolationInspector.SelectedValue == Const._Null)
            {
                Alert.ShowInTop("Please select Violation Inspector!", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpBYC_RU.SelectedValue == Const._Null)
            {
                Alert.ShowInTop("Please select BYC Resp. Dept.!", MessageBoxIcon.Warning);
                return;
            }
            if (!string.IsNullOrEmpty(this.PunishmentId))
            {
                // Reloads the stored record so the permission test uses its saved BYC_RU rather
                // than the value currently chosen on the form.
                var p = PunishmentService.GetPunishmentById(this.PunishmentId);
                if (this.CurrUser.DepartId == p.BYC_RU || this.CurrUser.Account == "gly")
                {
                    // For the owning department or "gly", the related-SES yes/no choice may not
                    // stay empty.
                    if (this.drpSelectYesNo.SelectedValue == "")
                    {
                        Alert.ShowInTop("请选择是否有关联SES请选择是否有关联SES!", MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            if (this.PunishmentId == null)
            {
                // Turns a null key into an empty string, so Save's IsNullOrEmpty test treats the
                // record as new.
                PunishmentId = string.Empty;
            }
            //校验
            if (this.txtViolationRelatedSes.Text != string.Empty && this.drpFO_No.SelectedValue != Const._Null)
            {
                // A deferred query of the SES numbers reported for the chosen contract. It runs
                // only when Contains is evaluated below.
                IQueryable<string> q = from x in Funs.DB.FC_SESReport where x.FO == this.drpFO_No.SelectedValue select x.SES_No;
                // The number must be exactly 10 characters. A 9-character entry is rejected here
                // before any database lookup.
                if (this.txtViolationRelatedSes.Text.Length != 10)
                {
                    // User text is HTML-encoded because it is placed inside the message box
                    // markup.
                    Alert.ShowInTop("SES NO:" + System.Web.HttpUtility.HtmlEncode(this.txtViolationRelatedSes.Text) + "长度不等10位，请检查并填入正确的SES号！", MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    if (!q.Contains(this.txtViolationRelatedSes.Text))
                    {
                        // The confirm dialog raises SaveConfirm_OK or SaveConfirm_Cancel through
                        // PageManager1. Returning here means Save runs later only from
                        // PageManager1_CustomEvent.
                        PageContext.RegisterStartupScript(Confirm.GetShowReference("SES NO:" + System.Web.HttpUtility.HtmlEncode(this.txtViolationRelatedSes.Text) + " 不属于合同：" + System.Web.HttpUtility.HtmlEncode(this.drpFO_No.SelectedValue) + ", 确认(继续) / 取消(退出）", String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
                        return;
                    }
                    else
                    {
                        Save();
                    }
                }
            }
            else
            {
                Save();
            }
        }
        /// <summary>
        /// 统一保存方法
        /// </summary>
        private void Save()
        {

            // A fresh entity is built from the form for both insert and update; PunishmentId
            // decides which service call receives it.
            var newPunishment = new Model.EMC_Punishment();
            // Date and time are joined as "yyyy-MM-dd HH:mm" before parsing. For example, date box
            // 2020-01-05 and time box 14:30 give "2020-01-05 14:30".
            newPunishment.PunishDate = Funs.GetNewDateTime(this.txtPunishDate.Text.Trim() + " " + this.txtPunishTime.Text.Trim());
            newPunishment.FO_NO = this.drpFO_No.SelectedValue;
            if (this.txtSESNo.Text.Trim() != string.Empty)
            {
                newPunishment.SES_No = this.txtSESNo.Text.Trim();
            }
            newPunishment.Location = this.txtLocation.Text.Trim();
            newPunishment.Description = this.txtDescription.Text.Trim();
            // An empty box leaves Company, and likewise Individual below, as null instead of zero.
            if (this.txtCompany.Text != string.Empty)
                newPunishment.Company = Convert.ToDecimal(this.txtCompany.Text.Trim());
            if (this.txtIndividual.Text != string.Empty)
                newPunishment.Individual = Convert.ToDecimal(this.txtIndividual.Text.Trim());
            newPunishment.ViolationDegree = this.drpViolationDegree.SelectedValue;
            if (this.drpBYC_RU.SelectedValue != Const._Null)
            {
                newPunishment.BYC_RU = this.drpBYC_RU.SelectedValue;
            }
            if (this.drpViolationInspector.SelectedValue != Const._Null)
            {
                newPunishment.Violation_Inspector = this.drpViolationInspector.SelectedValue;
            }
            // An empty selection leaves SelectYesNo null, matching the "" state Page_Load shows
            // for a null value.
            if (this.drpSelectYesNo.SelectedValue != "")
            {
                newPunishment.SelectYesNo = Convert.ToBoolean(this.drpSelectYesNo.SelectedValue); ;
            }
            if (this.txtDef.Text != "")
            {
                newPunishment.Def = this.txtDef.Text.Trim();
            }
            newPunishment.ViolationRelatedSes = this.txtViolationRelatedSes.Text.Trim();
            newPunishment.CompletionDate = Funs.GetNewDateTime(this.txtCompletionDate.Text.Trim());
            // Flag "1" is the value that the department query in Page_Load and the mail query
            // below filter on.
            newPunishment.Flag = "1";

            if (!string.IsNullOrEmpty(PunishmentId))
            {
                newPunishment.PunishmentId = PunishmentId;
                PunishmentService.UpdatePunishment(newPunishment);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Contractor Safety Punishment!");
            }
            else
            {
                // A new key is stored in the ViewState property as well as on the entity, so the
                // mail query below can find the inserted row.
                PunishmentId = SQLHelper.GetNewID(typeof(Model.EMC_Punishment));
                newPunishment.PunishmentId = PunishmentId;
                // CreateDate is set only on insert.
                newPunishment.CreateDate = System.DateTime.Now;
                PunishmentService.AddPunishment(newPunishment);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Contractor Safety Punishment!");
            }
            //发送邮件
            var q = (from x in Funs.DB.EMC_Punishment
                     where (x.RelatedSesMailIsSend == null || x.RelatedSesMailIsSend == false) && x.BYC_RU != null && x.BYC_RU.ToUpper() != "NA" && x.Flag == "1" && x.PunishmentId == newPunishment.PunishmentId
                     select x).ToList();
            if (q.Count() > 0)
            {
                // Mail account settings are read by a fixed EmailID. If the row is missing, the
                // method returns before the success notice and before the window is closed.
                var pop = Funs.DB.Email_Pop.FirstOrDefault(x => x.EmailID == "7EC5E991-B7A0-495A-90ED-2BE15370C959");
                if (pop == null)
                {
                    return;
                }
                foreach (var item in q)
                {
                    string[] mailAddress = null;
                    string[] mailCcList = null;

                    string str = "";
                    // Mail is only attempted when a template with this name exists.
                    if (Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("承包商EHSS违规关联SES号的填写通知")).Count() > 0)
                    {
                        // The recipient is the leader of the record's responsible department, and
                        // only if that user has a non-empty email.
                        var depLeader = BLL.DepartService.GetDepartById(item.BYC_RU);
                        if (depLeader != null && !string.IsNullOrEmpty(depLeader.DepartLeader))
                        {
                            var user = Funs.DB.Sys_User.Where(x => x.UserId == depLeader.DepartLeader && x.Email != null && x.Email != "");
                            if (user != null)
                                mailAddress = user.Select(x => x.Email).ToArray();

                            var contractorName = string.Empty;

                            var contractorRelated = SESRelatedDataService.GetSESRelatedDataByFoNo(item.FO_NO);
                            if(contractorRelated != null)
                            {
                                // The copy list is the contract's administrator and main
                                // coordinator, with duplicate addresses removed.
                                mailCcList = (from x in Funs.DB.Sys_User
                                              where (x.UserId == contractorRelated.Contract_Admin || x.UserId == contractorRelated.Main_Coordinator) && x.Email != null && x.Email != ""
                                              select x.Email).Distinct().ToArray();

                                // Contractor display name for the mail. It stays empty when the
                                // contract's contractor is not found.
                                var c1 = (from x in Funs.DB.View_Contractor_DropDownValue where x.ContractorId == contractorRelated.Contractor select x).FirstOrDefault();
                                if (c1 != null)
                                {
                                    contractorName = c1.Contractor;
                                }
                            }
                            if (mailAddress.Length > 0)
                            {
                                // Named values for the contract number, contractor, date, time and
                                // description are handed to SendPunishSesMail with the template
                                // name.
                                System.Collections.Specialized.NameValueCollection nvc = new System.Collections.Specialized.NameValueCollection();
                                nvc.Add("ContractNo", contractorRelated.FO_NO);
                                nvc.Add("Contractor", contractorName);
                                nvc.Add("Date", item.PunishDate.HasValue ? item.PunishDate.Value.ToString("yyyy-MM-dd") : "");
                                nvc.Add("Time", item.PunishDate.HasValue ? item.PunishDate.Value.ToString("HH:mm") : "");
                                nvc.Add("Violation Description", item.Description);

                                // The sent flag is set and saved through the shared Funs.DB
                                // context only when sending succeeds. A failed send leaves the
                                // flag unset, so the next save tries again.
                                if (BLL.Common.MailHelper.SendPunishSesMail(pop, nvc, "承包商EHSS违规关联SES号的填写通知", mailAddress, mailCcList, ref str))
                                {
                                    item.RelatedSesMailIsSend = true;
                                    BLL.Funs.DB.SubmitChanges();
                                }
                            }
                        }
                    }
                }
            }

            ShowNotify("Save successfully!", MessageBoxIcon.Information);
            // Closes the dialog and triggers a postback in the page that opened it.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        /// <summary>
        /// A new contractor rebuilds the contract list, resets the selection to the placeholder and
        /// clears the discipline. The contact fields filled from the old contract are left as they
        /// were.
        /// </summary>
        protected void drpContractor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.drpContractor.SelectedValue != Const._Null)
            {
                this.drpFO_No.Items.Clear();
                SESRelatedDataService.InitFONoDropDownList(this.drpFO_No, this.drpContractor.SelectedValue, true);
                this.drpFO_No.SelectedValue = Const._Null;
                this.txtDiscispline.Text = string.Empty;
            }
        }

        /// <summary>
        /// Choosing a contract copies its discipline and contacts from the SES related data. The
        /// placeholder, or a contract with no related data, leaves the fields unchanged.
        /// </summary>
        protected void drpFO_No_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.drpFO_No.SelectedValue != Const._Null)
            {
                var sesRelated = SESRelatedDataService.GetSESRelatedDataViewByFO(this.drpFO_No.SelectedValue);
                if (sesRelated != null)
                {
                    this.txtDiscispline.Text = sesRelated.Discipline;
                    this.txtContractAdmin.Text = sesRelated.Contract_Admin;
                    this.txtMainCoordinator.Text = sesRelated.Main_Coordinator;
                    this.txtUserRepresentative.Text = sesRelated.User_Representative;
                    this.txtMCDept.Text = sesRelated.MCDept;
                }
            }
        }

        protected void drpViolationInspector_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.drpViolationInspector.SelectedValue != Const._Null)
            {
                // Same lookup as Page_Load: inspector user, then that user's department name.
                var dep = DepartService.GetDepartNameById(BLL.Sys_UserService.GetUsersByUserId(drpViolationInspector.SelectedValue).DepartId);
                this.txtInspectionDep.Text = dep;
            }
        }

        #region
        protected void drpSelectYesNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "True" makes the related SES number editable and required. "False" or empty makes it
            // read-only and not required, and requires Def instead.
            if (this.drpSelectYesNo.SelectedValue == "True")
            {
                this.txtViolationRelatedSes.Readonly = false;
                this.txtViolationRelatedSes.ShowRedStar = true;
                this.txtViolationRelatedSes.Required = true;
            }
            else
            {
                this.txtViolationRelatedSes.Readonly = true;
                this.txtViolationRelatedSes.ShowRedStar = false;
                this.txtViolationRelatedSes.Required = false;

                this.txtDef.ShowRedStar = true;
                this.txtDef.Required = true;
            }
        }
        #endregion

        #region 经济处罚合计变化事件
        /// <summary>
        /// 经济处罚事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPunish_OnTextChanged(object sender, EventArgs e)
        {
            // Both start at zero so an empty box counts as nothing. For example, Company 100 and
            // Individual 25.5 give a Backcharge of "125.50".
            decimal? Company = 0;
            decimal? Individual = 0;
            if (this.txtCompany.Text != string.Empty)
            {
                Company = Funs.GetNewDecimal(this.txtCompany.Text);
            }
            if (this.txtIndividual.Text != string.Empty)
            {
                Individual = Funs.GetNewDecimal(this.txtIndividual.Text);
            }
            this.txtBackcharge.Text = (Company + Individual).Value.ToString("0.00");
        }
        #endregion

        /// <summary>
        /// Passing false disables every listed input, and passing true enables them. The save
        /// button itself is not touched.
        /// </summary>
        private void SetReadonly(bool read)
        {
            txtPunishDate.Enabled = read;
            txtPunishTime.Enabled = read;
            drpContractor.Enabled = read;
            drpFO_No.Enabled = read;
            txtDiscispline.Enabled = read;
            txtLocation.Enabled = read;
            txtDescription.Enabled = read;
            txtCompany.Enabled = read;
            txtIndividual.Enabled = read;
            txtBackcharge.Enabled = read;
            drpViolationDegree.Enabled = read;
            txtContractAdmin.Enabled = read;
            txtMainCoordinator.Enabled = read;
            txtMCDept.Enabled = read;
            txtUserRepresentative.Enabled =read;
            drpBYC_RU.Enabled = read;
            drpViolationInspector.Enabled = read;
            txtInspectionDep.Enabled = read;
            txtSESNo.Enabled = read;
            txtCompletionDate.Enabled = read;
        }
        private void GetButtonPower()
        {
            // Fetches the current user's button rights for a fixed menu id. An empty list changes
            // nothing.
            List<String> listStr = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "244D0EA5-BF8A-47A2-A2FA-EE4B7B284029");
            if (listStr.Count() > 0)
            {
                // Having "Save" shows the save button. Having any other rights but not "Save"
                // disables all form inputs through SetReadonly(false).
                if (listStr.Contains("Save"))
                {
                    btnSave.Hidden = false;
                }
                else
                {
                    SetReadonly(false);
                }
            }
        }

        protected void drpBYC_RU_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the department shown as "NA" disables the GPDep panel; any other choice enables
            // it again.
            if (this.drpBYC_RU.SelectedText == "NA")
            {
                GPDep.Enabled = false;
            }
            else
            {
                GPDep.Enabled = true;
            }
        }
    }
}
