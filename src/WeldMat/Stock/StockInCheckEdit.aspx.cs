/*
 * Shows one stock-in record read-only and lets the user record its re-inspection: reviewer, review
 * date and pass/fail. Page_Load reads StockInId from the request once and keeps it in ViewState,
 * so the save postback still knows which record to update. Saving builds a Weld_StockIn that
 * carries only the id and the review fields, passes it to UpdateStockInCheck, logs the change,
 * then closes the window with a postback so the list behind it rebinds.
 */
using System;
using BLL;

namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockInCheckEdit : PageBase
    {
        /// <summary>
        /// 主键
        /// </summary>
        private string StockInId
        {
            // The query string is read only on the first load, so the id must survive in ViewState
            // for the save postback. The getter returns null until the id has been set.
            get
            {
                return (string)ViewState["StockInId"];
            }
            set
            {
                ViewState["StockInId"] = value;
            }
        }

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpReviewMan.DataValueField = "UserId";
                this.drpReviewMan.DataTextField = "UserName";
                this.drpReviewMan.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpReviewMan.DataBind();
                // These defaults are set before the record loads, so a record without a stored
                // reviewer or review date shows the current user and today's date.
                this.drpReviewMan.SelectedValue = this.CurrUser.UserId;
                this.txtReviewDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                StockInId = Request.Params["StockInId"];
                if (!string.IsNullOrEmpty(StockInId))
                {
                    var stockIn = BLL.StockInService.GetStockInById(StockInId);
                    if (stockIn != null)
                    {
                        // Every field, including the review fields, is filled only when the record
                        // has a WeldId. Otherwise the labels stay empty and the defaults remain.
                        if (!string.IsNullOrEmpty(stockIn.WeldId))
                        {
                            Model.Weld_WeldInfo item = BLL.WeldInfoService.GetWeldInfoById(stockIn.WeldId);
                            if (item != null)
                            {
                                this.lblWeldCode.Text = item.WeldCode;
                                this.lblWeldName.Text = item.WeldName;
                                this.lblWeldSpec.Text = item.WeldSpec;
                                if (!string.IsNullOrEmpty(item.WeldTypeId))
                                {
                                    Model.Weld_WeldType weldType = BLL.WeldTypeService.GetWeldTypeById(item.WeldTypeId);
                                    if (weldType != null)
                                    {
                                        this.lblWeldType.Text = weldType.WeldTypeName;
                                        this.lblWeldUnit.Text = weldType.WeldUnit;
                                    }
                                }
                            }
                            if (stockIn.Amount != null)
                            {
                                this.lblAmount.Text = stockIn.Amount.ToString();
                            }
                            if (stockIn.Weight != null)
                            {
                                this.lblWeight.Text = stockIn.Weight.ToString();
                            }
                            if (!string.IsNullOrEmpty(stockIn.Materialman))
                            {
                                var uers = BLL.Sys_UserService.GetUsersByUserId(stockIn.Materialman);
                                if (uers != null)
                                {
                                    this.lblMaterialman.Text = uers.UserName;
                                }
                            }
                            if (stockIn.InStockDate != null)
                            {
                                this.lblInStockDate.Text = string.Format("{0:yyyy-MM-dd}", stockIn.InStockDate);
                            }
                            if (!string.IsNullOrEmpty(stockIn.ReviewMan))
                            {
                                this.drpReviewMan.SelectedValue = stockIn.ReviewMan;
                            }
                            if (stockIn.ReviewDate != null)
                            {
                                this.txtReviewDate.Text = string.Format("{0:yyyy-MM-dd}", stockIn.ReviewDate);
                            }
                            // Any ReviewResult other than "0", including null, selects "1", so an
                            // unreviewed record opens with "1" chosen.
                            rblReviewResult.SelectedValue = stockIn.ReviewResult == "0" ? "0" : "1";
                            this.lblWarrantybook.Text = stockIn.Warrantybook;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            SaveData();
            ShowNotify("保存成功！", MessageBoxIcon.Success);
            // Hiding with a postback makes the opener's Window1_Close handler run and rebind its
            // grid.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        /// <summary>
        /// Only the id and the three review fields are set on the new object. With an empty
        /// StockInId, nothing is saved or logged.
        /// </summary>
        private void SaveData()
        {
            Model.Weld_StockIn newStockIn = new Model.Weld_StockIn();
            newStockIn.ReviewMan = this.drpReviewMan.SelectedValue;
            newStockIn.ReviewDate = Funs.GetNewDateTime(this.txtReviewDate.Text.Trim());
            newStockIn.ReviewResult = rblReviewResult.SelectedValue;
            if (!string.IsNullOrEmpty(StockInId))
            {
                newStockIn.StockInId = StockInId;
                BLL.StockInService.UpdateStockInCheck(newStockIn);
                BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊材入库复验");
            }
        }

        /// <summary>
        /// 附件管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // Opens the uploader keyed to this record, under the StockIn upload path. It passes
            // the stock-in menu id rather than this page's, along with an edit flag of "0".
            // Without the "提交" permission, the click does nothing.
            string type = "0";
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B597B4F3-0C51-449C-B7A3-9E01ECE3F20B", "提交"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/WeldMat/StockIn&menuId={1}&edit={2}", StockInId, "C6CF24D7-DCC4-4278-9B28-1B45FBA1A99B", type)));
            }
        }
    }
}
