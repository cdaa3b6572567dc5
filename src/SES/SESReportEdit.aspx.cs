/*
 * Loads one SES report record into an edit form and writes the form back as an update. On the
 * first request, Page_Load reads the "id" request parameter, fetches that record and copies every
 * field into the text boxes and date pickers. Dates are shown as yyyy-MM-dd and numbers with
 * "0.##". btnSave_Click reads the same controls back into a new record object, parsing dates and
 * numbers, and passes it to the update service with a log entry only when an id is present. Load
 * and save share just the controls and the id, which save reads again from the request rather than
 * from page state.
 */
using System;
using FineUIPro;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class SESReportEdit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The fill runs only on the first request. On the postback from the save button,
            // Page_Load runs before btnSave_Click, so without this guard the stored values would
            // overwrite the user's edits before save reads them.
            if (!IsPostBack)
            {
                // The close button hides the hosting window on the client without posting back, so
                // nothing is saved.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // Request.Params looks through the query string, form, cookies and server
                // variables. A missing or empty id leaves every control blank, as for a new
                // record.
                string id = Request.Params["id"];
                if (!string.IsNullOrEmpty(id))
                {
                    // If no record matches the id, the form stays empty, and later saves still
                    // send the update with that id.
                    var getSESReport = BLL.SESReportService.GetSESReportById(id);
                    if (getSESReport != null)
                    {
                        this.txtSES_No.Text = getSESReport.SES_No;
                        this.txtShort_Descrption.Text = getSESReport.Short_Descrption;
                        // Date columns are nullable. A null date leaves the picker empty instead
                        // of printing a minimum or default date.
                        if (getSESReport.Start_Date != null)
                        {
                            // yyyy-MM-dd keeps only the date with a four-digit year and two-digit
                            // month and day. Any time part is dropped here, and save parses the
                            // picker text back from this same form.
                            this.txtStart_Date.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.Start_Date);
                        }
                        if (getSESReport.End_Date != null)
                        {
                            this.txtEnd_Date.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.End_Date);
                        }
                        this.txtCreated_by.Text = getSESReport.Created_by;
                        if (getSESReport.Created_on != null)
                        {
                            this.txtCreated_on.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.Created_on);
                        }
                        if (getSESReport.TECO_Date != null)
                        {
                            this.txtTECO_Date.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.TECO_Date);
                        }
                        if (getSESReport.TECO_Format != null)
                        {
                            this.txtTECO_Format.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.TECO_Format);
                        }
                        this.txtRequisitioner.Text = getSESReport.Requisitioner;
                        this.txtFO.Text = getSESReport.FO;
                        // "0.##" prints at most two decimals and no trailing zeros. For example,
                        // 3.00 shows as "3", 12.50 as "12.5" and 1.234 as "1.23". Save parses that
                        // shown text, so a third decimal does not survive an edit.
                        this.txtItem.Text = getSESReport.Item != null?getSESReport.Item.Value.ToString("0.##"):"";
                        this.txtVendor_Name.Text = getSESReport.Vendor_Name;
                        this.txtDiscipline.Text = getSESReport.Discipline;
                        // The budget is a decimal. It is formatted with the current culture, and
                        // save parses it back with the same culture, so the decimal separator
                        // matches when both run under one culture.
                        this.txtSSR_budget.Text = getSESReport.SSR_budget != null?getSESReport.SSR_budget.Value.ToString("0.##"):"";
                        this.txtCurrency.Text = getSESReport.Currency;
                        this.txtContractor_quotation.Text = getSESReport.Contractor_quotation != null?getSESReport.Contractor_quotation.Value.ToString("0.##"):"";
                        this.txtSSR_Actual_cost.Text = getSESReport.SSR_Actual_cost != null?getSESReport.SSR_Actual_cost.Value.ToString("0.##"):"";
                        this.txtCost_checker.Text = getSESReport.Cost_checker;
                        this.txtTax_rate.Text = getSESReport.Tax_rate != null?getSESReport.Tax_rate.Value.ToString("0.##"):"";
                        this.txtChanged_by.Text = getSESReport.Changed_by;
                        this.txtDeviation.Text = getSESReport.Deviation != null?getSESReport.Deviation.Value.ToString("0.##"):"";
                        this.txtDeviation_Percentage.Text = getSESReport.Deviation_Percentage != null?getSESReport.Deviation_Percentage.Value.ToString("0.##"):"";
                        // Text fields such as this one are copied as stored, with no null check.
                        // The control simply shows nothing for a null.
                        this.txtOverrun.Text = getSESReport.Overrun;
                        this.txtLong_text.Text = getSESReport.Long_text;
                        // Work_Order is formatted with "0.##" like the decimals, but save parses
                        // it with int.Parse. The shown text is always digits only because the
                        // value is whole.
                        this.txtWork_Order.Text = getSESReport.Work_Order != null?getSESReport.Work_Order.Value.ToString("0.##"):"";
                        this.txtFunction_location.Text = getSESReport.Function_location;
                        this.txtMain_work_center.Text = getSESReport.Main_work_center;
                        this.txtWork_Center.Text = getSESReport.Work_Center;
                        this.txtCost_center.Text = getSESReport.Cost_center;
                        this.txtWBS.Text = getSESReport.WBS;
                        this.txtNetwork.Text = getSESReport.Network;
                        if (getSESReport.TODAY != null)
                        {
                            this.txtTODAY.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.TODAY);
                        }
                        if (getSESReport.Claim_sheets_receive != null)
                        {
                            this.txtClaim_sheets_receive.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.Claim_sheets_receive);
                        }
                        if (getSESReport.CS_REC_Format != null)
                        {
                            this.txtCS_REC_Format.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.CS_REC_Format);
                        }
                        // This "to today" value is a stored string and is shown as stored. Nothing
                        // on this page computes it from the dates around it.
                        this.txtNo_SUBM_To_today.Text = getSESReport.No_SUBM_To_today;
                        // Contractor_duration is read back as an int, unlike the decimal durations
                        // that follow it.
                        this.txtContractor_duration.Text = getSESReport.Contractor_duration != null?getSESReport.Contractor_duration.Value.ToString("0.##"):"";
                        if (getSESReport.Engineer_confirmed_o != null)
                        {
                            this.txtEngineer_confirmed_o.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.Engineer_confirmed_o);
                        }
                        if (getSESReport.ENG_CONF_Format != null)
                        {
                            this.txtENG_CONF_Format.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.ENG_CONF_Format);
                        }
                        this.txtNo_BoQ_CONF_to_today.Text = getSESReport.No_BoQ_CONF_to_today;
                        this.txtBoQ_confirmation_dur.Text = getSESReport.BoQ_confirmation_dur != null?getSESReport.BoQ_confirmation_dur.Value.ToString("0.##"):"";
                        if (getSESReport.SES_Confirmed_on != null)
                        {
                            this.txtSES_Confirmed_on.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.SES_Confirmed_on);
                        }
                        if (getSESReport.SES_CONF_Format != null)
                        {
                            this.txtSES_CONF_Format.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.SES_CONF_Format);
                        }
                        this.txtNo_SES_to_today.Text = getSESReport.No_SES_to_today;
                        this.txtSettlement_duration.Text = getSESReport.Settlement_duration != null?getSESReport.Settlement_duration.Value.ToString("0.##"):"";
                        if (getSESReport.Invoiced_on != null)
                        {
                            this.txtInvoiced_on.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.Invoiced_on);
                        }
                        this.txtInvoice_duration.Text = getSESReport.Invoice_duration != null?getSESReport.Invoice_duration.Value.ToString("0.##"):"";
                        if (getSESReport.Payment_made_on != null)
                        {
                            this.txtPayment_made_on.Text = string.Format("{0:yyyy-MM-dd}", getSESReport.Payment_made_on);
                        }
                        this.txtPayment_duration.Text = getSESReport.Payment_duration != null?getSESReport.Payment_duration.Value.ToString("0.##"):"";
                        // The remark text area is bound to the Remark1 column, and save writes it
                        // back to the same column.
                        this.txtRemark.Text = getSESReport.Remark1;
                        this.txtAccepted.Text = getSESReport.Accepted;
                        this.txtBlocked.Text = getSESReport.Blocked;
                        this.txtDeleted.Text = getSESReport.Deleted;
                    }
                }
            }
         }

        #endregion
        
        #region 保存按钮
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The id is read again here because Page_Load keeps no copy of it. The save therefore
            // targets whatever id the current request carries.
            string id = Request.Params["id"];
            // A fresh object is built instead of the loaded record. Any property that this method
            // does not assign keeps its type default in the object passed to the update.
            Model.FC_SESReport SESReport = new Model.FC_SESReport();
            // Trim removes leading and trailing spaces. A blank box is stored as an empty string,
            // not as null.
            SESReport.SES_No = this.txtSES_No.Text.Trim();
            SESReport.Short_Descrption = this.txtShort_Descrption.Text.Trim();
            // GetNewDateTime turns the date picker text into a nullable date, so an empty picker
            // can pass through here; an empty numeric box below is stored as null too.
            SESReport.Start_Date = Funs.GetNewDateTime(this.txtStart_Date.Text.Trim());
            SESReport.End_Date = Funs.GetNewDateTime(this.txtEnd_Date.Text.Trim());
            SESReport.Created_by = this.txtCreated_by.Text.Trim();
            SESReport.Created_on = Funs.GetNewDateTime(this.txtCreated_on.Text.Trim());
            SESReport.TECO_Date = Funs.GetNewDateTime(this.txtTECO_Date.Text.Trim());
            SESReport.TECO_Format = Funs.GetNewDateTime(this.txtTECO_Format.Text.Trim());
            SESReport.Requisitioner = this.txtRequisitioner.Text.Trim();
            SESReport.FO = this.txtFO.Text.Trim();
            // int.Parse accepts only a whole number, so this box must hold one or be empty. The
            // load writes an int through "0.##", which yields digits only, for example 12.
            SESReport.Item = string.IsNullOrEmpty(this.txtItem.Text.Trim()) ? (int?)null : int.Parse(this.txtItem.Text.Trim());
            SESReport.Vendor_Name = this.txtVendor_Name.Text.Trim();
            SESReport.Discipline = this.txtDiscipline.Text.Trim();
            // decimal.Parse uses the current culture. Text such as "12,5" under a culture that
            // uses a point, or any non-numeric text, throws FormatException. The handler then
            // stops before the update, so nothing is written.
            SESReport.SSR_budget = string.IsNullOrEmpty(this.txtSSR_budget.Text.Trim()) ? (decimal?)null : decimal.Parse(this.txtSSR_budget.Text.Trim());
            SESReport.Currency = this.txtCurrency.Text.Trim();
            SESReport.Contractor_quotation = string.IsNullOrEmpty(this.txtContractor_quotation.Text.Trim()) ? (decimal?)null : decimal.Parse(this.txtContractor_quotation.Text.Trim());
            SESReport.SSR_Actual_cost = string.IsNullOrEmpty(this.txtSSR_Actual_cost.Text.Trim()) ? (decimal?)null : decimal.Parse(this.txtSSR_Actual_cost.Text.Trim());
            SESReport.Cost_checker = this.txtCost_checker.Text.Trim();
            SESReport.Tax_rate = string.IsNullOrEmpty(this.txtTax_rate.Text.Trim()) ? (decimal?)null : decimal.Parse(this.txtTax_rate.Text.Trim());
            SESReport.Changed_by = this.txtChanged_by.Text.Trim();
            SESReport.Deviation = string.IsNullOrEmpty(this.txtDeviation.Text.Trim()) ? (decimal?)null : decimal.Parse(this.txtDeviation.Text.Trim());
            SESReport.Deviation_Percentage = string.IsNullOrEmpty(this.txtDeviation_Percentage.Text.Trim()) ? (decimal?)null : decimal.Parse(this.txtDeviation_Percentage.Text.Trim());
            SESReport.Overrun = this.txtOverrun.Text.Trim();
            SESReport.Long_text = this.txtLong_text.Text.Trim();
            // A number outside the int range, for example 3000000000, makes int.Parse throw
            // OverflowException. That ends the save before the update, like a format error does.
            SESReport.Work_Order = string.IsNullOrEmpty(this.txtWork_Order.Text.Trim()) ? (int?)null : int.Parse(this.txtWork_Order.Text.Trim());
            SESReport.Function_location = this.txtFunction_location.Text.Trim();
            SESReport.Main_work_center = this.txtMain_work_center.Text.Trim();
            SESReport.Work_Center = this.txtWork_Center.Text.Trim();
            SESReport.Cost_center = this.txtCost_center.Text.Trim();
            SESReport.WBS = this.txtWBS.Text.Trim();
            SESReport.Network = this.txtNetwork.Text.Trim();
            SESReport.TODAY = Funs.GetNewDateTime(this.txtTODAY.Text.Trim());
            SESReport.Claim_sheets_receive = Funs.GetNewDateTime(this.txtClaim_sheets_receive.Text.Trim());
            SESReport.CS_REC_Format = Funs.GetNewDateTime(this.txtCS_REC_Format.Text.Trim());
            SESReport.No_SUBM_To_today = this.txtNo_SUBM_To_today.Text.Trim();
            // Because this is parsed as an int, a typed value such as 2.5 throws, while the
            // decimal durations below accept it.
            SESReport.Contractor_duration = string.IsNullOrEmpty(this.txtContractor_duration.Text.Trim()) ? (int?)null : int.Parse(this.txtContractor_duration.Text.Trim());
            SESReport.Engineer_confirmed_o = Funs.GetNewDateTime(this.txtEngineer_confirmed_o.Text.Trim());
            SESReport.ENG_CONF_Format = Funs.GetNewDateTime(this.txtENG_CONF_Format.Text.Trim());
            SESReport.No_BoQ_CONF_to_today = this.txtNo_BoQ_CONF_to_today.Text.Trim();
            // Durations parsed with decimal.Parse take fractions, so "2.5" is stored as 2.5.
            SESReport.BoQ_confirmation_dur = string.IsNullOrEmpty(this.txtBoQ_confirmation_dur.Text.Trim()) ? (decimal?)null : decimal.Parse(this.txtBoQ_confirmation_dur.Text.Trim());
            SESReport.SES_Confirmed_on = Funs.GetNewDateTime(this.txtSES_Confirmed_on.Text.Trim());
            SESReport.SES_CONF_Format = Funs.GetNewDateTime(this.txtSES_CONF_Format.Text.Trim());
            SESReport.No_SES_to_today = this.txtNo_SES_to_today.Text.Trim();
            SESReport.Settlement_duration = string.IsNullOrEmpty(this.txtSettlement_duration.Text.Trim()) ? (decimal?)null : decimal.Parse(this.txtSettlement_duration.Text.Trim());
            SESReport.Invoiced_on = Funs.GetNewDateTime(this.txtInvoiced_on.Text.Trim());
            SESReport.Invoice_duration = string.IsNullOrEmpty(this.txtInvoice_duration.Text.Trim()) ? (decimal?)null : decimal.Parse(this.txtInvoice_duration.Text.Trim());
            SESReport.Payment_made_on = Funs.GetNewDateTime(this.txtPayment_made_on.Text.Trim());
            SESReport.Payment_duration = string.IsNullOrEmpty(this.txtPayment_duration.Text.Trim()) ? (decimal?)null : decimal.Parse(this.txtPayment_duration.Text.Trim());
            // The text area's content goes back into Remark1, the same column that Page_Load read.
            SESReport.Remark1 = this.txtRemark.Text.Trim();
            SESReport.Accepted = this.txtAccepted.Text.Trim();
            SESReport.Deleted = this.txtDeleted.Text.Trim();
            SESReport.Blocked = this.txtBlocked.Text.Trim();
            // Without an id, nothing is persisted, logged or announced. The window still closes
            // through the script registered below.
            if (!string.IsNullOrEmpty(id))
            {
                // Convert.ToInt32 throws FormatException on a non-numeric id, for example "abc".
                // This happens after every control has been parsed but before any write.
                SESReport.ID = Convert.ToInt32(id);
                // The update runs before logging. If it throws, neither the log entry nor the
                // success notice is produced.
                BLL.SESReportService.UpdateSESReport(SESReport);
                // The log entry records the current user's id with a fixed message. The id of the
                // record that changed is not included.
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify SES Report!");
                // The notice is shown only after the update and the log call have both returned.
                ShowNotify("Save  successfully!", MessageBoxIcon.Success);
            }
            // This script hides the hosting window and posts back the page that opened it, so the
            // parent can refresh. It is registered on every save, whether or not an update ran.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
        
    }
}
