/*
 * Edits one SSR record in a popup window. On first load it fills the requisitioner, department and
 * contract-admin lists. It then either copies a stored record (when SSRId is in the query string)
 * into the controls, or starts a new one whose fields GetPage prefills from an SES report.
 * Changing the requisitioner or the SES No posts back to refill dependent fields, and changing the
 * submission date recomputes the not-returned day count. Saving goes through btnSave_Click, which
 * may first ask for confirmation; SaveData then checks the user's right, inserts or updates, and
 * closes the window.
 */
using BLL;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.SES
{
    public partial class SSREdit : PageBase
    {
        /// <summary>
        /// Everything here runs only on the first request. On postbacks the controls keep their
        /// posted values, and reloading would overwrite the user's edits.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // view=1 opens the page read-only by hiding Save. Otherwise GetButtonPower can
                // only reveal the button, so a user without the right sees Save as the markup
                // declares it.
                if (Request.Params["view"] == "1")
                {
                    this.btnSave.Hidden = true;
                }
                else
                {
                    this.GetButtonPower();
                }
                // The three lists are filled before the record is loaded so that the SelectedValue
                // assignments below have items to match.
                BLL.DepartService.InitDropDownList(this.drpDepartmentId, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpRequisitionerId, true);
                this.drpContractAdmin.DataTextField = "UserName";
                this.drpContractAdmin.DataValueField = "UserId";
                // The contract-admin list holds only users of one fixed role id, showing UserName
                // with UserId as the value. FineUIPleaseSelect is called after DataBind so it acts
                // on the bound list.
                this.drpContractAdmin.DataSource = BLL.Sys_UserService.getUserListByRoleId("483fa2a4-f9c6-448a-ab6c-ad7424131514", true);
                this.drpContractAdmin.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpContractAdmin);
                string rep = Request.Params["SSRId"];
                // A non-empty SSRId means edit mode. An id with no matching record leaves every
                // box empty, including the entry date.
                if (!string.IsNullOrEmpty(rep))
                {
                    var endOfline = BLL.SSRService.GetSSRById(rep);
                    if (endOfline != null)
                    {
                        this.txtSES_No.Text = endOfline.SES_No;
                        this.txtWorkOrder.Text = endOfline.WorkOrder;
                        this.txtOp.Text = endOfline.Op;
                        this.txtNetwork.Text = endOfline.Network;
                        this.txtnop.Text = endOfline.Nop;

                        if (!string.IsNullOrEmpty(endOfline.RequisitionerId))
                        {
                            this.drpRequisitionerId.SelectedValue = endOfline.RequisitionerId;
                        }
                        // When the record stores no department, the requisitioner's own DepartId
                        // is used. A record saved without a department therefore still shows one
                        // if its requisitioner has one.
                        if (!string.IsNullOrEmpty(endOfline.DepartmentId))
                        {
                            this.drpDepartmentId.SelectedValue = endOfline.DepartmentId;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(endOfline.RequisitionerId))
                            {
                                var requisitioner = BLL.Sys_UserService.GetUsersByUserId(endOfline.RequisitionerId);
                                if (requisitioner != null)
                                {
                                    this.drpDepartmentId.SelectedValue = requisitioner.DepartId;
                                }
                            }
                        }
                        // Submission and completion dates are shown as yyyy-MM-dd. Return and
                        // input dates use the "G" pattern, which adds the time of day in the
                        // server culture's format.
                        if (endOfline.SubmmisionDate.HasValue)
                        {
                            this.txtSubmmisionDate.Text = string.Format("{0:yyyy-MM-dd}", endOfline.SubmmisionDate);
                        }
                        if (endOfline.ReturnDate.HasValue)
                        {
                            this.txtReturnDate.Text = endOfline.ReturnDate.Value.ToString("G");
                        }
                        if (endOfline.CompletionDate.HasValue)
                        {
                            this.txtCompletionDate.Text = string.Format("{0:yyyy-MM-dd}", endOfline.CompletionDate);
                        }

                        this.txtContractNo.Text = endOfline.ContractNo;
                        this.txtAddress.Text = endOfline.Address;
                        this.txtRemark.Text = endOfline.Remark;

                        if (endOfline.InputDate.HasValue)
                        {
                            this.txtEntryDate.Text = endOfline.InputDate.Value.ToString("G");
                        }
                        // The stored day count is shown exactly as saved. It is recomputed against
                        // today only in txtSubmmisionDate_TextChanged and GetPage, not here.
                        if (endOfline.NotRetrunDuration.HasValue)
                        {
                            this.txtNotReturnDay.Text = endOfline.NotRetrunDuration.ToString();
                        }



                        if (!string.IsNullOrEmpty(endOfline.ContractAdmin))
                        {
                            this.drpContractAdmin.SelectedValue = endOfline.ContractAdmin;
                        }
                    }
                }
                else
                {
                    // A new record gets the current time as its entry date. GetPage then runs
                    // while the SES No box is still empty, so it takes its clearing branch and
                    // resets the lookup fields to blank or to their first list item.
                    this.txtEntryDate.Text = DateTime.Now.ToString("G");
                    this.GetPage();
                }
            }
        }

        /// <summary>
        /// Receives the custom event posted by the confirm dialog in btnSave_Click. Only the
        /// argument SaveConfirm_OK saves; the cancel argument falls through and nothing happens.
        /// </summary>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            if (e.EventArgument == "SaveConfirm_OK")
            {
                this.SaveData();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only when both dates are filled and completion is later than
            // submission. For example, completion two days after submission shows the dialog,
            // while equal dates or a missing date save at once.
            if (!string.IsNullOrEmpty(this.txtCompletionDate.Text) && !string.IsNullOrEmpty(this.txtSubmmisionDate.Text))
            {
                if (Convert.ToDateTime(this.txtCompletionDate.Text) > Convert.ToDateTime(this.txtSubmmisionDate.Text))
                {
                    // The dialog's OK posts SaveConfirm_OK back through PageManager1, so the
                    // actual save happens in a second request handled by PageManager1_CustomEvent.
                    PageContext.RegisterStartupScript(Confirm.GetShowReference("Completion Date Cannot be greater than Claim Sheet Receive,Are you sure to submit?", string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel1")));
                }
                else
                {
                    SaveData();
                }
            }
            else
            {
                SaveData();
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            // The Save right is checked again on the server, so hiding the button is not the only
            // guard. View mode or a missing right returns without saving and without closing the
            // window.
            if (Request.Params["view"] == "1" || !CommonService.GetAllButtonList(this.CurrUser.UserId, "C4BDD8A5-131C-47AE-855A-01E50F004046").Contains("Save"))
            {
                return;
            }
            string rep = Request.Params["SSRId"];
            // A fresh SSR object is built from the controls for both insert and update. Fields
            // left unset, such as a requisitioner while the list shows its "null" item, stay null
            // on the object.
            Model.SSR newSSR = new Model.SSR();

            newSSR.SES_No = this.txtSES_No.Text.Trim();
            newSSR.WorkOrder = this.txtWorkOrder.Text.Trim();
            newSSR.Op = this.txtOp.Text.Trim();
            newSSR.Network = this.txtNetwork.Text.Trim();
            newSSR.Nop = this.txtnop.Text.Trim();

            // The value "null" marks the no-selection entry. Only a real choice copies both the id
            // and the displayed text, which keeps the stored name in step with the id.
            if (this.drpRequisitionerId.SelectedValue != "null")
            {
                newSSR.RequisitionerId = this.drpRequisitionerId.SelectedValue;
                newSSR.RequisitionerName = this.drpRequisitionerId.SelectedItem.Text;
            }

            if (this.drpDepartmentId.SelectedValue != "null")
            {
                newSSR.DepartmentId = this.drpDepartmentId.SelectedValue;
                newSSR.DepartmentName = this.drpDepartmentId.SelectedItem.Text;
            }

            newSSR.SubmmisionDate = Funs.GetNewDateTime(this.txtSubmmisionDate.Text.Trim());
            newSSR.ReturnDate = Funs.GetNewDateTime(this.txtReturnDate.Text.Trim());
            newSSR.CompletionDate = Funs.GetNewDateTime(this.txtCompletionDate.Text.Trim());

            newSSR.ContractNo = this.txtContractNo.Text.Trim();
            newSSR.Address = this.txtAddress.Text.Trim();
            newSSR.Remark = this.txtRemark.Text.Trim();

            // The entry date is read back from its box. On update it therefore keeps the value
            // loaded in Page_Load rather than the time of saving, unless the user changed it.
            newSSR.InputDate = Funs.GetNewDateTime(this.txtEntryDate.Text.Trim());
            newSSR.NotRetrunDuration = Funs.GetNewInt(this.txtNotReturnDay.Text.Trim());

            if (this.drpContractAdmin.SelectedValue != "null")
            {
                newSSR.ContractAdmin = this.drpContractAdmin.SelectedValue;
            }
            // A present SSRId updates that record without checking SES No uniqueness. Without an
            // id, a new one is generated and the record is inserted only if no SSR already uses
            // the trimmed SES No; otherwise a warning is shown.
            if (!string.IsNullOrEmpty(rep))
            {
                newSSR.SSRId = rep;
                BLL.SSRService.UpdateSSR(newSSR);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify SSR!");

                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                if (BLL.SSRService.GetSSRBySESNo(this.txtSES_No.Text.Trim()) == null)
                {
                    newSSR.SSRId = SQLHelper.GetNewID(typeof(Model.SSR));
                    BLL.SSRService.AddSSR(newSSR);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add SSR!");
                    ShowNotify("Save successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    ShowNotify("Ses No:" + this.txtSES_No.Text.Trim() + " Already exists,Save failed!", MessageBoxIcon.Warning);
                }
            }
            // The window is hidden with a postback on every path past the permission check,
            // including the duplicate warning. The opener therefore gets a postback after any save
            // attempt.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Reveals Save only when the user's button list for this page's menu id contains
            // "Save". It never hides the button.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "C4BDD8A5-131C-47AE-855A-01E50F004046");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// 请款人ID下拉索引改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpRequisitionerId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both an empty value and the "null" entry count as no selection; they clear the
            // address and reset the department to its first item.
            if (!string.IsNullOrEmpty(this.drpRequisitionerId.SelectedValue) && this.drpRequisitionerId.SelectedValue != "null")
            {
                var endOfline = Sys_UserService.GetUsersByUserId(this.drpRequisitionerId.SelectedValue);
                if (endOfline != null)
                {
                    // Picking a requisitioner overwrites any typed address with the user's stored
                    // one. A user without a department resets the department list rather than
                    // keeping the previous choice.
                    this.txtAddress.Text = endOfline.Address;
                    if (!string.IsNullOrEmpty(endOfline.DepartId))
                    {
                        this.drpDepartmentId.SelectedValue = endOfline.DepartId;
                    }
                    else
                    {
                        this.drpDepartmentId.SelectedIndex = 0;
                    }
                }
            }
            else
            {
                this.txtAddress.Text = string.Empty;
                this.drpDepartmentId.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 请款日期文本框内容改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtSubmmisionDate_TextChanged(object sender, EventArgs e)
        {
            // The count is in whole days: the return date minus the submission date when a return
            // date exists, otherwise today minus the submission date. TimeSpan.Days truncates, so
            // a gap of 9 days 23 hours gives 9, and a return before submission gives a negative
            // number. Only a change of submission date triggers this; editing the return date does
            // not recompute here.
            if (!string.IsNullOrEmpty(this.txtSubmmisionDate.Text.Trim()))//请款日期
            {
                if (!string.IsNullOrEmpty(this.txtReturnDate.Text))
                {
                    this.txtNotReturnDay.Text = (Convert.ToDateTime(this.txtReturnDate.Text.Trim()) - Convert.ToDateTime(this.txtSubmmisionDate.Text.Trim())).Days.ToString();
                }
                else
                {
                    this.txtNotReturnDay.Text = (DateTime.Now - Convert.ToDateTime(this.txtSubmmisionDate.Text.Trim())).Days.ToString();
                }
            }
            else
            {
                this.txtNotReturnDay.Text = string.Empty;//未返回天数
            }

        }

        /// <summary>
        /// SES Number 内容改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtSES_No_TextChanged(object sender, EventArgs e)
        {
            this.GetPage();
        }

        /// <summary>
        /// 赋值SSRing中其他窗口
        /// </summary>
        private void GetPage()
        {
            // Prefills from the SES report whose number matches the trimmed SES No. Contract
            // number, requisitioner, department, submission date and contract admin are
            // overwritten whenever the report supplies them. Work order and network are filled
            // only while blank, so values already typed there survive a repeated lookup.
            if (!string.IsNullOrEmpty(this.txtSES_No.Text.Trim()))
            {
                var tbs = BLL.SESReportService.GetSESReportBySESNo(this.txtSES_No.Text.Trim());
                if (tbs != null)
                {
                    this.txtContractNo.Text = tbs.FO;//合同号
                    //工作项号为空,赋值
                    if (this.txtWorkOrder.Text == "")
                    {
                        // Work_Order is nullable; a null writes an empty string, which leaves the
                        // box blank and still fillable by a later lookup.
                        this.txtWorkOrder.Text = tbs.Work_Order.HasValue ? tbs.Work_Order.ToString() : "";//工作项号
                    };
                    if (this.txtNetwork.Text == "")
                    {
                        this.txtNetwork.Text = tbs.Network;//工作包
                    }
                    // 请款人及地址
                    if (!string.IsNullOrEmpty(tbs.Requisitioner))
                    {
                        // The report holds the requisitioner as an account name, which is mapped
                        // to a user id. An unknown account leaves the current requisitioner and
                        // address unchanged.
                        var sysUser = BLL.Sys_UserService.GetUserByAccount(tbs.Requisitioner);
                        if (sysUser != null)
                        {
                            this.drpRequisitionerId.SelectedValue = sysUser.UserId;
                            this.txtAddress.Text = sysUser.Address;
                        }
                    }
                    //请款部门
                    if (!string.IsNullOrEmpty(tbs.Work_Center))
                    {
                        // Work_Center is matched to a department by name; no match keeps the
                        // current department.
                        var baseDepart = DepartService.GetDepartByName(tbs.Work_Center);
                        if (baseDepart != null)
                        {
                            this.drpDepartmentId.SelectedValue = baseDepart.DepartId;
                        }
                    }
                    if (tbs.Claim_sheets_receive.HasValue)
                    {
                        // The day count uses the same rule as txtSubmmisionDate_TextChanged. It is
                        // repeated here so the count follows the date just taken from the report;
                        // a report without that date clears the count.
                        this.txtSubmmisionDate.Text = string.Format("{0:yyyy-MM-dd}", tbs.Claim_sheets_receive);
                        if (!string.IsNullOrEmpty(this.txtReturnDate.Text))
                        {
                            this.txtNotReturnDay.Text = (Convert.ToDateTime(this.txtReturnDate.Text.Trim()) - Convert.ToDateTime(this.txtSubmmisionDate.Text.Trim())).Days.ToString();
                        }
                        else
                        {
                            this.txtNotReturnDay.Text = (DateTime.Now - Convert.ToDateTime(this.txtSubmmisionDate.Text.Trim())).Days.ToString();
                        }
                    }
                    else
                    {
                        this.txtNotReturnDay.Text = string.Empty;
                    }
                    // The contract admin comes from related data keyed by the report's FO number.
                    // A missing row or an empty admin resets the list to its first item.
                    var sESRelatedData = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(tbs.FO);

                    if (sESRelatedData != null)
                    {
                        if (!string.IsNullOrEmpty(sESRelatedData.Contract_Admin))
                        {
                            this.drpContractAdmin.SelectedValue = sESRelatedData.Contract_Admin;
                        }
                        else
                        {
                            this.drpContractAdmin.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        this.drpContractAdmin.SelectedIndex = 0;
                    }
                }
                else
                {
                    //工作项号
                    this.txtWorkOrder.Text = string.Empty;
                    // An SES No with no matching report clears these seven fields. Op, address,
                    // remark, the day count and the other dates keep their values.
                    this.txtNetwork.Text = string.Empty;//工作包
                    this.drpRequisitionerId.SelectedIndex = 0;
                    this.drpDepartmentId.SelectedIndex = 0;
                    this.txtSubmmisionDate.Text = string.Empty;
                    this.drpContractAdmin.SelectedIndex = 0;
                    this.txtContractNo.Text = string.Empty;
                }
            }
            else
            {
                //工作项号
                this.txtWorkOrder.Text = string.Empty;
                // An empty SES No clears the same seven fields as the not-found case.
                this.txtNetwork.Text = string.Empty;
                this.drpRequisitionerId.SelectedIndex = 0;
                this.drpDepartmentId.SelectedIndex = 0;
                this.txtSubmmisionDate.Text = string.Empty;
                this.drpContractAdmin.SelectedIndex = 0;
                this.txtContractNo.Text = string.Empty;
            }
        }
    }
}
