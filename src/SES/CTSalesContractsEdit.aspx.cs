/*
 * Edits one CT sales contract record in a popup window. On the first request it fills the two
 * department lists and, when a ctSalesContractsId query parameter is present, copies the stored
 * record into the form. On save it builds a whole record from the current form values, then
 * updates the record under that id or inserts one under a newly generated id. The view=1 parameter
 * hides Save on load and also makes btnSave_Click return before writing. Otherwise Save becomes
 * visible when the user's button list for the menu contains "Save". After a save, a log entry is
 * written and a startup script hides the window with a postback.
 */
using System;
using System.Linq;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class CTSalesContractsEdit : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are filled only on the first request; on postbacks the controls keep the
            // posted values that btnSave_Click reads, so refilling here would overwrite the user's
            // edits.
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // view=1 opens the page read-only, and GetButtonPower is skipped entirely.
                if (Request.Params["view"] == "1")
                {
                    btnSave.Hidden = true;
                }
                else
                {
                    // GetButtonPower only ever sets Hidden to false; it never hides Save.
                    GetButtonPower();
                }
                // Both lists are bound before the record is read, so the stored values assigned to
                // SelectedValue below have items to match.
                BLL.DepartService.InitDropDownList(drpDeptOfRevenue, true);
                BLL.DepartService.InitDropDownList(drpConfirmedBy, true);
                string ctSalesContractsId = Request.Params["ctSalesContractsId"];
                // With no id the form stays blank, and the next save takes the insert branch.
                if (!string.IsNullOrEmpty(ctSalesContractsId))
                {
                    var cTSalesContracts = BLL.CTSalesContractsService.GetCTSalesContractsById(ctSalesContractsId);
                    if (cTSalesContracts != null)
                    {
                        this.txtContractNumber.Text = cTSalesContracts.ContractNumber;
                        this.txtContractTitle.Text = cTSalesContracts.ContractTitle;
                        this.txtCustomer.Text = cTSalesContracts.Customer;
                        this.txtCustomerNum.Text = cTSalesContracts.CustomerNum;
                        this.txtPriceType.Text = cTSalesContracts.PriceType;
                        this.txtServiceType.Text = cTSalesContracts.ServiceType;
                        // An absent price leaves the box empty rather than showing a number.
                        this.txtContractPrice.Text = cTSalesContracts.ContractPrice.HasValue ? cTSalesContracts.ContractPrice.ToString() : "";
                        this.txtVAT.Text = cTSalesContracts.VAT;
                        // Both term dates are shown as four-digit year, two-digit month and
                        // two-digit day; a null date leaves the picker empty.
                        this.txtContracrTermStart.Text = cTSalesContracts.ContractTermStart.HasValue ? string.Format("{0:yyyy-MM-dd}", cTSalesContracts.ContractTermStart) : "";
                        this.txtContracrTermEnd.Text = cTSalesContracts.ContractTermEnd.HasValue ? string.Format("{0:yyyy-MM-dd}", cTSalesContracts.ContractTermEnd) : "";
                        this.txtStatus.Text = cTSalesContracts.Status;
                        // Empty stored values skip the assignment, so the list keeps whatever item
                        // the init call selected.
                        if (!string.IsNullOrEmpty(cTSalesContracts.DeptOfRevenue))
                        {
                            this.drpDeptOfRevenue.SelectedValue = cTSalesContracts.DeptOfRevenue;
                        }
                        if (!string.IsNullOrEmpty(cTSalesContracts.ConfirmedBy))
                        {
                            this.drpConfirmedBy.SelectedValue = cTSalesContracts.ConfirmedBy;
                        }
                        this.txtRemark.Text = cTSalesContracts.Remark;
                    }
                }
            }
        }
        #endregion

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The same view flag and "Save" permission that shape the page on load are checked
            // again on the server before any write; failing either returns without saving or
            // notifying.
            if (Request.Params["view"] == "1" || !CommonService.GetAllButtonList(CurrUser.UserId, "A0E90E04-B5F4-4A7A-BD77-F509D9C27C32").Contains("Save"))
            {
                return;
            }
            string ctSalesContractsId = Request.Params["ctSalesContractsId"];
            // The record comes entirely from the form; nothing is read back from the stored record
            // first, so any field missing from the form is left unset here.
            Model.EMC_CTSalesContracts newCTSalesContracts = new Model.EMC_CTSalesContracts
            {
                ContractNumber = this.txtContractNumber.Text.Trim(),
                ContractTitle = this.txtContractTitle.Text.Trim(),
                Customer = this.txtCustomer.Text.Trim(),
                CustomerNum = this.txtCustomerNum.Text.Trim(),
                PriceType = this.txtPriceType.Text.Trim(),
                ServiceType = this.txtServiceType.Text.Trim(),
                ContractPrice = BLL.Funs.GetNewDecimalOrZero(this.txtContractPrice.Text.Trim()),
                VAT = this.txtVAT.Text.Trim(),
                ContractTermStart = BLL.Funs.GetNewDateTime(this.txtContracrTermStart.Text.Trim()),
                ContractTermEnd = BLL.Funs.GetNewDateTime(this.txtContracrTermEnd.Text.Trim()),
                Status = this.txtStatus.Text.Trim(),
                Remark = this.txtRemark.Text.Trim()
            };
            // The literal text "null" and an empty value both count as no selection, and
            // DeptOfRevenue then stays unset on the new object.
            if (drpDeptOfRevenue.SelectedValue != "null" && !string.IsNullOrEmpty(drpDeptOfRevenue.SelectedValue))
            {
                newCTSalesContracts.DeptOfRevenue = this.drpDeptOfRevenue.SelectedValue;
            }

            if (drpConfirmedBy.SelectedValue != "null" && !string.IsNullOrEmpty(drpConfirmedBy.SelectedValue))
            {
                newCTSalesContracts.ConfirmedBy = this.drpConfirmedBy.SelectedValue;
            }

            // A non-empty id from the query string picks the update path; otherwise a new id is
            // generated and the record is inserted.
            if (!string.IsNullOrEmpty(ctSalesContractsId))
            {
                newCTSalesContracts.CTSalesContractsId = ctSalesContractsId;
                BLL.CTSalesContractsService.UpdateCTSalesContracts(newCTSalesContracts);

                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Modify CT Sales Contracts!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                newCTSalesContracts.CTSalesContractsId = SQLHelper.GetNewID(typeof(Model.EMC_CTSalesContracts));
                BLL.CTSalesContractsService.AddCTSalesContracts(newCTSalesContracts);

                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Add CT Sales Contracts!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            ShowNotify("Save successfully!", MessageBoxIcon.Success);
            // Hides this popup and posts back to the page that opened it.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// Reads the names of the buttons the current user may use under this menu id.
        /// </summary>
        private void GetButtonPower()
        {
            var buttonList = CommonService.GetAllButtonList(CurrUser.UserId, "A0E90E04-B5F4-4A7A-BD77-F509D9C27C32");
            // An empty list leaves the button as it is.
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
