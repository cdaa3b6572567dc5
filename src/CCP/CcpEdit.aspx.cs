/*
 * Edits one CCP header and the SES lines it pays. On first load the page fills the contract list;
 * if CcpId matches a CCP_List row, it shows that header, locks the contract and ticks the row's
 * saved SES in Grid1. Picking a contract copies header fields from View_FC_SESRelatedData,
 * proposes the next CCP number and rebinds the SES grid. Saving submits the header first so a new
 * row has its ID. It then replaces all of that CCP's CCP_SESList lines with one line per selected
 * SES.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;

namespace FineUIPro.Web.CCP
{
    /// <summary>
    /// Adds or edits a CCP (CcpList opens CcpEdit.aspx to add and CcpEdit.aspx?CcpId=..&amp;contractNo=.. to edit; the page is
    /// not in the repository and is written from that caller and the CCP_List / CCP_SESList tables the CCP pages read):
    /// the contract and its header, and the SES of the contract's CPTs that the CCP pays, one CCP_SESList line each.
    /// </summary>
    public partial class CcpEdit : PageBase
    {
        #region 属性
        /// <summary>
        /// CCP主键（新增时为0）
        /// </summary>
        public int CcpId
        {
            get
            {
                // ViewState keeps the id across postbacks. A missing entry reads as 0, which
                // BindGrid and btnSave_Click treat as a new CCP.
                return (int)(ViewState["CcpId"] ?? 0);
            }
            set
            {
                ViewState["CcpId"] = value;
            }
        }
        #endregion

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpContract.DataTextField = "FO_NO";
                this.drpContract.DataValueField = "ID";
                // The value is the FC_SESRelatedData ID, which the selection handler and save
                // parse back into contractId; the text shown is the FO number.
                this.drpContract.DataSource = Funs.DB.FC_SESRelatedData.OrderBy(x => x.FO_NO).Select(x => new { x.ID, x.FO_NO }).ToList();
                this.drpContract.DataBind();
                Funs.FineUIPleaseSelect(this.drpContract);

                int id;
                // TryParse leaves id at 0 when CcpId is missing or not a number.
                int.TryParse(Request.Params["CcpId"], out id);
                this.CcpId = id;
                var ccp = Funs.DB.CCP_List.FirstOrDefault(x => x.ID == id);
                if (ccp != null)
                {
                    this.drpContract.SelectedValue = ccp.Contract_Id.ToString();
                    // Locked when editing, so the selection handler cannot reset the CCP number
                    // and the grid for this record.
                    this.drpContract.Enabled = false;
                    this.txtCCP_No.Text = ccp.CCP_No.ToString();
                    this.txtContractor_CN.Text = ccp.Contractor_CN;
                    this.txtContractor_Eng.Text = ccp.Contractor_Eng;
                    this.txtContract_Title.Text = ccp.Contract_Title;
                    this.txtContract_Type.Text = ccp.Contract_Type;
                    this.txtPricing_Method.Text = ccp.Pricing_Method;
                    this.txtContract_Budget.Text = ccp.Contract_Budget.HasValue ? ccp.Contract_Budget.Value.ToString("0.00") : "";
                    this.txtBuyer.Text = ccp.Buyer;
                    this.txtVendor_Code.Text = ccp.Vendor_Code;
                    // Only "0" is kept as "0"; any other stored term, null included, is shown as
                    // "1".
                    this.drpPayment_Term.SelectedValue = ccp.Payment_Term == "0" ? "0" : "1";
                    this.BindGrid(ccp.Contract_No);
                    // Grid row IDs are SES numbers, and save reads them back as SES keys. This
                    // ticks the SES already on this CCP, so BindGrid must run first for those rows
                    // to exist.
                    this.Grid1.SelectedRowIDArray = Funs.DB.CCP_SESList.Where(x => x.CCP_Id == id).Select(x => x.Ses_No).ToArray();
                }
            }
        }

        /// <summary>
        /// 合同下CPT的SES（已被其他CCP支付的除外）
        /// </summary>
        private void BindGrid(string contractNo)
        {
            // Lists the SES of every CPT under the contract, leaving out SES already on another
            // CCP. For example, when editing CCP 7, its own SES stay visible while those on CCP 5
            // are hidden; for a new CCP, @CCP_Id is 0, so SES on any existing CCP are hidden. The
            // IS NOT NULL filter matters, because a single null Ses_No would make NOT IN match no
            // row.
            string strSql = @"SELECT s.SES,s.CPT_No,s.Short_Description,s.Quotation,s.Tax_Value,s.Con_Days
                              FROM dbo.SESList s
                              WHERE s.CPT_No IN (SELECT c.CPT_No FROM dbo.CPTList c WHERE c.Contract_No=@Contract_No)
                                AND s.SES NOT IN (SELECT l.Ses_No FROM dbo.CCP_SESList l WHERE l.CCP_Id<>@CCP_Id AND l.Ses_No IS NOT NULL)
                              ORDER BY s.CPT_No,s.SES";
            // A null contract number is sent as an empty string, so the query matches only CPT
            // rows whose Contract_No is empty.
            SqlParameter[] parameter = new List<SqlParameter>
            {
                new SqlParameter("@Contract_No", contractNo ?? ""),
                new SqlParameter("@CCP_Id", this.CcpId)
            }.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            this.Grid1.DataSource = tb;
            this.Grid1.DataBind();
        }
        #endregion

        #region 选择合同
        /// <summary>
        /// 选择合同：带出合同信息、下一个CCP编号及其CPT的SES
        /// </summary>
        protected void drpContract_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the ticks first so SES picked under the previous contract are not carried
            // over.
            this.Grid1.ClearSelection();
            int contractId;
            // A value that does not parse as an int leaves fo null, which clears the number and
            // rebinds the grid with no contract.
            var fo = int.TryParse(this.drpContract.SelectedValue, out contractId)
                ? Funs.DB.View_FC_SESRelatedData.FirstOrDefault(x => x.ID == contractId) : null;
            if (fo == null)
            {
                this.txtCCP_No.Text = string.Empty;
                this.BindGrid(null);
                return;
            }
            // This is only a proposal shown on screen; save computes the number again for a new
            // CCP and never reads this box.
            this.txtCCP_No.Text = this.NextCcpNo(contractId).ToString();
            this.txtContractor_CN.Text = fo.Contraor_CN;
            this.txtContractor_Eng.Text = fo.Contractor_Eng;
            this.txtContract_Title.Text = fo.Contract_Title;
            this.txtContract_Type.Text = fo.FOType;
            this.txtPricing_Method.Text = fo.Pricing_Scheme;
            this.txtContract_Budget.Text = fo.Actual_Budget.HasValue ? fo.Actual_Budget.Value.ToString("0.00") : "";
            this.txtBuyer.Text = fo.Buyer;
            this.txtVendor_Code.Text = fo.Vendor_NO;
            this.BindGrid(fo.FO_NO);
        }

        /// <summary>
        /// 合同的下一个CCP编号
        /// </summary>
        private int NextCcpNo(int contractId)
        {
            // Max over no rows gives null, so a contract's first CCP gets 1. With existing numbers
            // 1 and 3 the next is 4; gaps are not filled.
            return (Funs.DB.CCP_List.Where(x => x.Contract_Id == contractId).Max(x => x.CCP_No) ?? 0) + 1;
        }
        #endregion

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            int contractId;
            if (!int.TryParse(this.drpContract.SelectedValue, out contractId))
            {
                Alert.ShowInTop("Please select the contract!", MessageBoxIcon.Warning);
                return;
            }
            // Each selected row ID is an SES number.
            var sesNos = this.Grid1.SelectedRowIDArray.ToList();
            if (sesNos.Count == 0)
            {
                Alert.ShowInTop("Please select at least one record!", MessageBoxIcon.Warning);
                return;
            }
            var db = Funs.DB;
            // First throws if the contract row is gone. Its FO_NO is used only when building a new
            // CCP.
            var fo = db.FC_SESRelatedData.First(x => x.ID == contractId);
            // In add mode CcpId is 0, so no row is found and a new CCP_List is built. When
            // editing, the existing row is updated in place and keeps its CCP_No and contract.
            var ccp = db.CCP_List.FirstOrDefault(x => x.ID == this.CcpId);
            if (ccp == null)
            {
                ccp = new Model.CCP_List
                {
                    CCP_No = this.NextCcpNo(contractId),
                    Contract_Id = contractId,
                    Contract_No = fo.FO_NO,
                    Created_Time = DateTime.Now,
                    Created_UserId = this.CurrUser.UserId,
                    Created_UserName = this.CurrUser.UserName
                };
                db.CCP_List.InsertOnSubmit(ccp);
            }
            // Reloads the chosen SES sorted by CPT, then by SES; this order sets both the CPT list
            // and the order in which lines are inserted.
            var sesList = db.SESList.Where(x => sesNos.Contains(x.SES)).OrderBy(x => x.CPT_No).ThenBy(x => x.SES).ToList();
            var cptNos = sesList.Select(x => x.CPT_No).Distinct().ToList();
            var cpts = db.CPTList.Where(x => cptNos.Contains(x.CPT_No)).ToList();
            // Distinct CPT numbers in first-seen order, joined with commas; SES under two CPTs
            // give a value of the form "A,B".
            ccp.CPT_No = string.Join(",", cptNos);
            ccp.Contractor_CN = this.txtContractor_CN.Text.Trim();
            ccp.Contractor_Eng = this.txtContractor_Eng.Text.Trim();
            ccp.Contract_Title = this.txtContract_Title.Text.Trim();
            ccp.Contract_Type = this.txtContract_Type.Text.Trim();
            ccp.Pricing_Method = this.txtPricing_Method.Text.Trim();
            // Stored as 0 whenever GetNewDecimal returns null for the box's text.
            ccp.Contract_Budget = Funs.GetNewDecimal(this.txtContract_Budget.Text) ?? 0;
            ccp.Buyer = this.txtBuyer.Text.Trim();
            ccp.Vendor_Code = this.txtVendor_Code.Text.Trim();
            ccp.Payment_Term = this.drpPayment_Term.SelectedValue;
            // The first submit gives a new header its database ID, which the lines below copy into
            // CCP_Id.
            db.SubmitChanges();

            // The CCP's lines are the SES chosen: the quotation and the amount including tax of the CPT's SES, the
            // reduction between them and its rate in whole percent (as the CCP export reads it); the deductions no
            // page computes are 0, so the amount paid is the amount including tax.
            db.CCP_SESList.DeleteAllOnSubmit(db.CCP_SESList.Where(x => x.CCP_Id == ccp.ID));
            foreach (var ses in sesList)
            {
                // A missing quotation or tax value counts as 0.
                decimal quotation = ses.Quotation ?? 0, inclTax = ses.Tax_Value ?? 0;
                var cpt = cpts.FirstOrDefault(x => x.CPT_No == ses.CPT_No);
                // One query per SES. Ses_Id stays null when no FC_SESReportToCPT row exists, and
                // CPT_Id stays null when the CPT row is missing.
                var report = db.FC_SESReportToCPT.FirstOrDefault(x => x.SES_No == ses.SES);
                // Example: quotation 1000 and incl. tax 850 give Reduction 150 and Reduction_Rate
                // 15.00, and Final_SettlementAmount is 850. A zero quotation gives rate 0 instead
                // of dividing by zero.
                db.CCP_SESList.InsertOnSubmit(new Model.CCP_SESList
                {
                    CCP_Id = ccp.ID,
                    CCP_No = ccp.CCP_No,
                    CPT_No = ses.CPT_No,
                    CPT_Id = cpt != null ? cpt.ID : (int?)null,
                    Ses_No = ses.SES,
                    Ses_Id = report != null ? report.ID : (int?)null,
                    Contract_No = ccp.Contract_No,
                    Contract_Id = ccp.Contract_Id,
                    Project_Name = ses.Short_Description,
                    Contractor_Quotation = quotation,
                    Incl_Tax = inclTax,
                    ThirdParty_PriceReview = 0,
                    Con_Days = ses.Con_Days,
                    Reduction = quotation - inclTax,
                    Reduction_Rate = quotation == 0 ? 0 : Math.Round((quotation - inclTax) / quotation * 100, 2),
                    Deduction_DeductionRate = 0,
                    DelayedDeduction = 0,
                    Final_SettlementAmount = inclTax,
                    Created_Time = DateTime.Now,
                    Created_UserId = this.CurrUser.UserId,
                    Created_UserName = this.CurrUser.UserName,
                    Created_ChineseName = this.CurrUser.ChineseName
                });
            }
            // The deletes and inserts go in a single SubmitChanges, so the old lines are replaced
            // together with the new ones.
            db.SubmitChanges();
            // CcpId is never set to the new ID, so it is still 0 after an add and the log text
            // tells an add from an edit.
            Sys_LogService.AddLog(this.CurrUser.UserId, this.CcpId == 0 ? "Add CCP" : "Modify CCP");
            ShowNotify("Save successfully!", MessageBoxIcon.Success);
            // Hides the window and posts back to the page that opened it.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
