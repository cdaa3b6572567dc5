/*
 * Search dialog that prefills a keyword box, a contract number box and two drop-downs from a
 * '|'-separated query parameter "s". On confirm, it writes the chosen values back to the opening
 * window as one '|'-separated string and hides itself. Page_Load and btnSure_Click share the field
 * order, so the four positions read on load match the first four written on confirm.
 */
using System;

namespace FineUIPro.Web.common
{
    public partial class MainSearch : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender">控件源</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding and prefill run only on the first request; on postback the controls keep the
            // user's edits instead of being reset from the query string.
            if (!IsPostBack)
            {
                this.drpContractAdmin.DataTextField = "UserName";
                this.drpContractAdmin.DataValueField = "UserId";
                this.drpContractAdmin.DataSource = BLL.Sys_UserService.getUserListByRoleId("483fa2a4-f9c6-448a-ab6c-ad7424131514", false);
                this.drpContractAdmin.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpContractAdmin);

                BLL.PriceSchemeService.InitDropDownList(this.drpPricingScheme, true);

                // Positions 0 to 3 hold keyword, contract number, admin user id and pricing
                // scheme; the indexing assumes the list has at least four entries, and an empty
                // entry leaves its control untouched.
                var strParam = BLL.Funs.GetStrListByStr(Request.Params["s"], '|');
                if (!string.IsNullOrEmpty(strParam[0]))
                {
                    txtKeyword.Text = strParam[0];
                }

                if (!string.IsNullOrEmpty(strParam[1]))
                {
                    this.txtContractNo.Text = strParam[1];
                }

                if (!string.IsNullOrEmpty(strParam[2]))
                {
                    this.drpContractAdmin.SelectedValue = strParam[2];
                }

                if (!string.IsNullOrEmpty(strParam[3]))
                {
                    this.drpPricingScheme.SelectedValue = strParam[3];
                }
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            string keyText = this.txtKeyword.Text.Trim();
            string contractNo = this.txtContractNo.Text.Trim();
            string person = string.Empty;
            string scheme = string.Empty;
            // Both the literal text "null" and an empty value count as no selection, so that field
            // is written as an empty string.
            if (this.drpContractAdmin.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpContractAdmin.SelectedValue))
            {
                person = this.drpContractAdmin.SelectedValue;
            }

            if (this.drpPricingScheme.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpPricingScheme.SelectedValue))
            {
                scheme = this.drpPricingScheme.SelectedValue;
            }

            // For example keyword "pipe", no contract number, admin "u1" and no scheme give
            // "pipe||u1||u1".
            string text = keyText + "|" + contractNo + "|" + person + "|" + scheme + "|" + person;
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(text) + ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 重置
        /// <summary>
        /// 重置
        /// </summary>
        protected void btnReset_Click(object sender, EventArgs e)
        {
            this.txtKeyword.Text = string.Empty;
            this.txtContractNo.Text = string.Empty;
            // Each drop-down goes back to its first item.
            this.drpContractAdmin.SelectedIndex = 0;
            this.drpPricingScheme.SelectedIndex = 0;            
        }
        #endregion
    }
}
