/*
 * Shows and saves the return of one issued weld-material record, identified by the usingMatId
 * query parameter. Page_Load fills the welder and storekeeper lists, loads the issue and its weld
 * info, and then overlays any saved return record. btnSave_Click rebuilds a full return record
 * from the form and inserts or updates it. It then adjusts the stock-in balance and marks the
 * issue's on-time and closed states. Query parameters steer the page: flag=1 hides saving,
 * welderId fixes the welder, and a non-empty isOnTime skips the 4/12-hour check.
 */
using BLL;
using Model;
using System;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.WeldMat.Recycle
{
    public partial class RecycleMatEdit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loads only on first request, so a save postback does not overwrite what the user
            // entered.
            if (!IsPostBack)
            {
                string usingMatId = Request.Params["usingMatId"];
                string welderId = Request.Params["welderId"];
                string flag = Request.Params["flag"];
                // flag=1 comes from RecycleMat's view menu and makes the dialog read-only by
                // hiding the save button.
                if (flag == "1")
                {
                    btnSave.Hidden = true;
                }
                else
                {
                    btnSave.Hidden = false;
                }

                // usingMatId must name an existing issue whose weld info and weld type also exist,
                // because each lookup feeds the next one.
                var usingMat = BLL.UsingMatService.GetUsingMatById(usingMatId);
                var weldInfo = BLL.WeldInfoService.GetWeldInfoById(usingMat.WeldId);
                var weldType = BLL.WeldTypeService.GetWeldTypeById(weldInfo.WeldTypeId);

                //实际退料人：焊工
                this.drpWelder.Items.Clear();
                drpWelder.DataTextField = "Text";
                drpWelder.DataValueField = "Value";
                // Welder choices come from the issue's usage plan.
                drpWelder.DataSource = BLL.HJGL_PersonManageService.GetWelderByUsingPlan(usingMat.UsingPlanId);//项目焊工
                drpWelder.DataBind();
                // When the caller names a welder, that welder is preselected and the dropdown is
                // locked.
                if (!string.IsNullOrEmpty(welderId))
                {
                    this.drpWelder.SelectedValue = welderId;
                    this.drpWelder.Readonly = true;
                }
                // 加载保管员
                this.drpStoreMan.Items.Clear();
                drpStoreMan.DataTextField = "Text";
                drpStoreMan.DataValueField = "Value";
                drpStoreMan.DataSource = BLL.StoremanInfoService.GetStoremanList();
                drpStoreMan.DataBind();
                this.txtWeldName.Text = weldInfo.WeldName;
                this.txtWeldSpec.Text = weldInfo.WeldSpec;
                this.txtWarrantybook.Text = usingMat.Warrantybook;
                this.txtNumber.Text = usingMat.Number;
                // These are the defaults for a new return, amount 0 and the current time; both are
                // overwritten below if a return already exists.
                this.txtRecycleAmount.Text = "0";
                this.txtRecycleDate.Text = DateTime.Now.ToString();
                //退料人：当前登陆保管员
                var storeman = BLL.StoremanInfoService.GetStoremanByUserId(this.CurrUser.UserId);
                if (storeman!=null)
                {
                    this.drpStoreMan.SelectedValue =storeman.StoremanId;
                }
                var recyleMat = RecycleMatService.GetRecycleMatByUsingMatId(usingMatId);
                if (recyleMat != null)
                {
                    // A saved return's RecycleDate must have a value because .Value is read
                    // directly.
                    txtRecycleDate.Text = recyleMat.RecycleDate.Value.ToString();
                    if (recyleMat.RecycleAmount.HasValue)
                    {
                        this.txtRecycleAmount.Text = recyleMat.RecycleAmount.Value.ToString();
                    }
                    if (recyleMat.ReturnMatTop.HasValue)
                    {
                        this.txtRecycleTopAmount.Text = recyleMat.ReturnMatTop.Value.ToString();
                    }
                    if (recyleMat.StockMan != null)
                    {
                        this.drpStoreMan.SelectedValue = recyleMat.StockMan;
                    }
                    if (recyleMat.RecycleMan != null)
                    {
                        this.drpWelder.SelectedValue = recyleMat.RecycleMan;
                    }

                }
                // Runs after the saved values are loaded, so for 焊条 the top-amount box always
                // shows Amount + TwoAmount, with a null amount counted as 0. For example, 10 and 2
                // give 12. Other weld types hide the box.
                if (weldType.WeldTypeName == "焊条")
                {
                    txtRecycleTopAmount.Hidden = false;
                    var amount = usingMat.Amount.HasValue ? usingMat.Amount.Value : 0M;
                    var twoAmount = usingMat.TwoAmount.HasValue ? usingMat.TwoAmount.Value : 0M;
                    this.txtRecycleTopAmount.Text = (amount + twoAmount).ToString();
                }
                else
                {
                    txtRecycleTopAmount.Hidden = true;
                }
            }
        }


        #endregion

        #region 焊材退库
        /// <summary>
        /// 焊材退库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The query parameters are read again on each save, so the URL must still carry
            // usingMatId.
            string usingMatId = Request.Params["usingMatId"];
            string isOnTime = Request.Params["isOnTime"];
            bool diffTime = false;
            var usingMat = BLL.UsingMatService.GetUsingMatById(usingMatId);
            var recyleMat = RecycleMatService.GetRecycleMatByUsingMatId(usingMatId);
            var weldInfo = BLL.WeldInfoService.GetWeldInfoById(usingMat.WeldId);
            var weldType = BLL.WeldTypeService.GetWeldTypeById(weldInfo.WeldTypeId);
            // An empty amount stops the save before anything is written.
            if (this.txtRecycleAmount.Text == string.Empty)
            {
                ShowNotify("请输入退回数量！");
                return;
            }
            // A fresh record is built from the form each time; on update it replaces the stored
            // record under the old RecycleMatId.
            Weld_RecycleMat newrecyleMat = new Weld_RecycleMat();
            newrecyleMat.ProjectId = usingMat.ProjectId ;
            newrecyleMat.WeldId = usingMat.WeldId;
            newrecyleMat.UsingPlanId = usingMat.UsingPlanId;
            // Without isOnTime, the save uses the same overdue rule as RecycleMat: 4 hours for 焊条
            // and 12 hours for other types. For example, a non-焊条 issue at 06:00 saved at 19:00
            // gives 18:00 < 19:00, so diffTime becomes true.
            if (string.IsNullOrEmpty(isOnTime))
            {
                if (weldType.WeldTypeName == "焊条")
                {
                    if (usingMat.UsingDate.Value.AddHours(4) < System.DateTime.Now)
                    {
                        diffTime = true;
                    }
                }
                else
                {
                    if (usingMat.UsingDate.Value.AddHours(12) < System.DateTime.Now)
                    {
                        diffTime = true;
                    }
                }
            }
            else
            {
                diffTime = false;
            }
            if (this.txtRecycleAmount.Text != "")
            {
                newrecyleMat.RecycleAmount = Convert.ToDecimal(this.txtRecycleAmount.Text);
            }
            if (this.txtRecycleTopAmount.Text != "")
            {
                // The top amount is parsed and stored as an integer.
                newrecyleMat.ReturnMatTop = Convert.ToInt32(this.txtRecycleTopAmount.Text);
            }
            newrecyleMat.RecycleMan = this.drpWelder.SelectedValue;
            newrecyleMat.StockMan = this.drpStoreMan.SelectedValue;
            newrecyleMat.RecycleDate = Convert.ToDateTime(this.txtRecycleDate.Text);
            newrecyleMat.Warrantybook = usingMat.Warrantybook;
            newrecyleMat.Number = usingMat.Number;
            newrecyleMat.UsePosition = usingMat.UsePosition;
            newrecyleMat.UsingMatId = usingMatId;
            // Saving here sets both confirmation flags, so RecycleMat afterwards treats this
            // return as fully confirmed.
            newrecyleMat.IsStoreManConfirm = true;
            newrecyleMat.IsWelderConfirm = true;
            // Checked before any write. With lifted decimal comparison, a null RecycleAmount or
            // Amount compares false and passes. For example, Amount 10 with 12 entered is refused.
            // TwoAmount plays no part in this limit.
            if (newrecyleMat.RecycleAmount > usingMat.Amount)
            {
                ShowNotify("退回数量不能大于领用数量！");
                return;
            }
            if (recyleMat == null)
            {                        
                // Only a first save generates a new ID.
                newrecyleMat.RecycleMatId = SQLHelper.GetNewID(typeof(Weld_RecycleMat));
                BLL.RecycleMatService.AddRecycleMat(newrecyleMat);  //焊材退库

                #region 退回的数量更新焊材入库单的剩余数量
                // The stock-in record is adjusted only when the issue has a StockInId and a
                // nonzero amount was entered, so an amount of "0" leaves it unchanged.
                if (!string.IsNullOrEmpty(usingMat.StockInId))
                {
                    if (this.txtRecycleAmount.Text != "" && this.txtRecycleAmount.Text != "0")
                    {
                        decimal recycleAmount = Convert.ToDecimal(this.txtRecycleAmount.Text);
                        BLL.StockInService.UpdateStockInAmount(usingMat.StockInId, recycleAmount);
                    }
                }
                #endregion

            }
            else
            {
                newrecyleMat.RecycleMatId = recyleMat.RecycleMatId;
                // Read from the record fetched before the update, so it holds the previously saved
                // amount; a null amount counts as 0.
                decimal oldrecycleAmount = recyleMat.RecycleAmount.HasValue ? recyleMat.RecycleAmount.Value : 0;
                BLL.RecycleMatService.UpdateRecycleMat(newrecyleMat);

                #region 更新后的退回数量更新焊材入库单的剩余数量 退回数量可修改：修改前更新回去再修改更新
                if (!string.IsNullOrEmpty(usingMat.StockInId))
                {
                    if (this.txtRecycleAmount.Text != "")
                    {
                        decimal recycleAmount = Convert.ToDecimal(this.txtRecycleAmount.Text);
                        // The old amount is passed with the new one so the stock-in balance is
                        // adjusted by the difference, for example 3 old and 5 new gives +2. When
                        // the new amount is "0" the earlier credit is reversed.
                        BLL.StockInService.UpdateStockInAmount(usingMat.StockInId, oldrecycleAmount, recycleAmount);
                    }
                }                
                #endregion
              
            }
            // Runs for both insert and update: it records diffTime on the issue and marks the
            // issue closed.
            BLL.UsingMatService.UsingMatIsOnTime(usingMatId, diffTime);
            BLL.UsingMatService.UsingMatIsColse(usingMatId, true);
            ShowNotify("焊材已退回仓库！");
            // Hides the dialog with a postback to the opener; when the opener is RecycleMat's
            // Window1, its close handler rebinds the grid.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
