/*
 * Popup for issuing welding material against a using plan. The grid lists confirmed stock-in
 * batches of the plan's weld material in the current user's unit, and the user picks one and
 * enters a first and a second issue amount. The plan id is kept in view state across postbacks,
 * and the header shows the planned and already issued amounts. btnSure_Click reads the edited
 * values of the selected batch, checks them against the batch's stock and the plan, creates a new
 * issue record, adds the amounts to the batch's used amount, and opens UsingMatCheck.aspx in
 * Window1. Nothing is created when the plan already has an issue record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using System.Web;
using BLL;

namespace FineUIPro.Web.WeldMat.UsingSentMat
{
    public partial class ShowStockIn : PageBase
    {
        #region 定义变量
        /// <summary>
        /// 领用计划编号
        /// </summary>
        private string UsingPlanId
        {
            // Kept in ViewState so BindGrid and btnSure_Click still see the plan id on postbacks.
            get
            {
                return (string)ViewState["UsingPlanId"];
            }
            set
            {
                ViewState["UsingPlanId"] = value;
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                UsingPlanId = Request.Params["UsingPlanId"];
                var usingPlan = BLL.UsingPlanService.GetUsingPlanById(UsingPlanId);
                var welder = BLL.HJGL_PersonManageService.GetWelderByWenId(usingPlan.UsingManOne);
                var usingAmount = BLL.UsingMatService.GetUsingAmountSum(UsingPlanId);
                string matInfo = string.Empty;
                if (usingPlan != null && welder != null)
                {
                    matInfo = "焊工：" + welder.WED_Code + "-" + welder.WED_Name + "计划领用焊材数量为：" + usingPlan.Amount.Value.ToString();
                }
                //已领取数量
                if (usingAmount > 0)
                {
                    // Unlike the return list, this summary shows no excess amount, only planned
                    // and issued.
                    matInfo = matInfo + "已领用:" + usingAmount.ToString();
                }
                this.lbUsingMatInfo.Text = matInfo;
                this.BindGrid();
            }
        }
        #endregion

        #region BindGrid()
        /// <summary>
        /// BindGrid()
        /// </summary>
        private void BindGrid()
        {
            var usingPlan = BLL.UsingPlanService.GetUsingPlanById(UsingPlanId);

            // A batch is listed while Amount − UsingAmount + RecycleAmount is above 0 (nulls count
            // as 0), but StockAmount shows only Amount − UsingAmount: with 100 received, 95 used
            // and 3 returned the batch is listed (8 > 0) with StockAmount 5 and RecycleAmount 3.
            // It must also be in an in-use store (IsUse=1) of the user's unit, be confirmed
            // (IsSure=1) and hold the plan's WeldId.
            string strSql = @" SELECT StockIn.StockInId, StockIn.WeldId,StockIn.Warrantybook,
                                      WeldInfo.WeldCode,WeldInfo.WeldName,WeldInfo.WeldSpec,WeldInfo.WeldTypeId,
                                      WeldType.WeldTypeName,'根' AS WeldUnit,store.UnitStoreName,
                                      (StockIn.Amount-ISNULL(StockIn.UsingAmount,0)) AS StockAmount,
									  StockIn.HeartNo, StockIn.RecycleAmount, @OneAmount as  OneAmount 
                                 FROM Weld_StockIn AS StockIn
                                     LEFT JOIN Weld_WeldInfo AS WeldInfo ON WeldInfo.WeldId = StockIn.WeldId
                                     LEFT JOIN Weld_WeldType AS WeldType ON WeldType.WeldTypeId = WeldInfo.WeldTypeId
                                     LEFT JOIN dbo.Weld_Supplier supplier ON supplier.SupplierId=StockIn.SupplierId
									 LEFT JOIN dbo.Weld_UnitStore store ON store.UnitStoreId = StockIn.UnitStoreId
                                WHERE (StockIn.Amount-ISNULL(StockIn.UsingAmount,0)+ISNULL(StockIn.RecycleAmount,0))>0 
                                       AND store.IsUse=1 AND StockIn.IsSure=1
                                       AND StockIn.WeldId=@WeldId AND store.UnitId=@UnitId";

            List<SqlParameter> listStr = new List<SqlParameter>();
            if (usingPlan != null)
            {
                // The plan amount is echoed as the OneAmount column, so each row's first issue
                // amount starts at the planned quantity.
                listStr.Add(new SqlParameter("@OneAmount", usingPlan.Amount));
                listStr.Add(new SqlParameter("@WeldId", usingPlan.WeldId));
            }
            else
            {
                listStr.Add(new SqlParameter("@WeldId", null));
            }

            // The unit filter limits batches to stores that belong to the current user's unit.
            if (this.CurrUser.UnitId != null)
            {
                // 账套权限
                listStr.Add(new SqlParameter("@UnitId", this.CurrUser.UnitId));
            }
            else
            {
                listStr.Add(new SqlParameter("@UnitId", null));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = GetSortTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 文本改变时重新绑定
        /// <summary>
        /// 文本改变时重新绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 确定事件
        /// <summary>
        /// 确定事件
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            var stockInId = this.Grid1.SelectedRowID;
            decimal oneAmount = 0;
            decimal twoAmount = 0;
            // GetMergedData returns the rows with the user's cell edits merged in, so OneAmount
            // and TwoAmount are the typed amounts rather than the bound ones.
            JArray data = Grid1.GetMergedData();
            foreach (JObject mergedRow in data)
            {
                JObject values = mergedRow.Value<JObject>("values");
                string stockinId = values.Value<string>("StockInId");
                // Only the row whose StockInId equals the selected row id is read; all other rows
                // are ignored.
                if (stockInId == stockinId)
                {
                    // Empty cells are tested first because converting "" to decimal fails; an
                    // empty cell skips its check and leaves its amount at 0.
                    if (values.Value<string>("OneAmount") != "" && values.Value<string>("StockAmount") != "")
                    {
                        // The first amount is checked against current stock and the second against
                        // the returned amount: OneAmount 6 against StockAmount 5 is rejected,
                        // TwoAmount 2 against RecycleAmount 3 passes.
                        if (values.Value<decimal>("OneAmount") > values.Value<decimal>("StockAmount"))
                        {
                            Alert.ShowInTop("一次领用数量的库存不足！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    if (values.Value<string>("TwoAmount") != "" && values.Value<string>("RecycleAmount") != "")
                    {
                        if (values.Value<decimal>("TwoAmount") > values.Value<decimal>("RecycleAmount"))
                        {
                            Alert.ShowInTop("二次领用数量的库存不足！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    if (values.Value<string>("OneAmount") != "")
                    {
                        oneAmount = values.Value<decimal>("OneAmount");
                    }
                    if (values.Value<string>("TwoAmount") != "")
                    {
                        twoAmount = values.Value<decimal>("TwoAmount");
                    }
                }
            }

            var usingPlan = BLL.UsingPlanService.GetUsingPlanById(UsingPlanId);
            if (usingPlan != null)
            {
                var stockInMode = BLL.StockInService.GetStockInById(stockInId);
                // Both amounts together may not exceed the plan: 6 + 5 = 11 against a plan of 10
                // is rejected, 6 + 4 = 10 passes; a plan with no Amount makes this comparison
                // false, so it passes.
                if ((oneAmount + twoAmount) > usingPlan.Amount)
                {
                    Alert.ShowInTop("领用数量要不能大于计划数量，请重新录入数量！", MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // A new issue record is built only when none exists for this plan; otherwise
                    // the click ends without a message.
                    var usingMatMode = BLL.UsingMatService.GetUsingMatByPlanId(UsingPlanId);
                    if (usingMatMode == null)        //为新增
                    {
                        Model.Weld_UsingMat newUsingMat = new Model.Weld_UsingMat();
                        newUsingMat.UsingMatId = SQLHelper.GetNewID(typeof(Model.Weld_UsingMat));
                        var poj = BLL.Base_ProjectService.GetProjectByProjectId(usingPlan.ProjectId);
                        newUsingMat.ProjectId = usingPlan.ProjectId;
                        newUsingMat.UsingPlanId = this.UsingPlanId;
                        newUsingMat.Amount = oneAmount;
                        newUsingMat.TwoAmount = twoAmount;
                        newUsingMat.UsingMan = usingPlan.UsingManOne;
                        newUsingMat.UsingDate = DateTime.Now;
                        newUsingMat.Warrantybook = stockInMode.Warrantybook;
                        // The batch's Number is reused when it has one; otherwise the
                        // SpGetNewCodeByProjectId procedure generates a new Weld_UsingMat.Number
                        // prefixed with the project code and "-".
                        if (!string.IsNullOrEmpty(stockInMode.Number))
                        {
                            newUsingMat.Number = stockInMode.Number;
                        }
                        else
                        {
                            string doctype = poj.ProjectCode + "-";
                            newUsingMat.Number = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.Weld_UsingMat", "Number", usingPlan.ProjectId, doctype);
                        }
                        newUsingMat.StockInId = stockInId;
                        newUsingMat.UsePosition = usingPlan.UsePosition;
                        newUsingMat.WeldId = usingPlan.WeldId;
                        // StoreMan is filled only when the logged-in user is registered as a
                        // storeman.
                        var storeman = BLL.StoremanInfoService.GetStoremanByUserId(this.CurrUser.UserId);
                        if (storeman != null)
                        {
                            newUsingMat.StoreMan = storeman.StoremanId;
                        }
                        // A total of zero or less saves nothing and asks for an amount; for a
                        // positive total the record is added and UpdateStockInUsingAmount then
                        // receives both amounts for the batch.
                        if (newUsingMat.Amount + newUsingMat.TwoAmount > 0)
                        {
                            BLL.UsingMatService.AddUsingMat(newUsingMat);
                            BLL.StockInService.UpdateStockInUsingAmount(newUsingMat.StockInId, newUsingMat.Amount, newUsingMat.TwoAmount);
                        }
                        else
                        {
                            ShowNotify("请填写领用数量！");
                            return;
                        }

                        string url = string.Format("UsingMatCheck.aspx?keyId={0}&grid=1&isFinger=1&FingerOrFace={1}", newUsingMat.UsingMatId, "2", "编辑 - ");
                        // Window1 keeps the welder as its saved state and opens the check page for
                        // the new record with grid=1, isFinger=1 and FingerOrFace=2.
                        PageContext.RegisterStartupScript(Window1.GetSaveStateReference(newUsingMat.UsingMan) + Window1.GetShowReference(url));
                    }
                }
            }
        }
        #endregion
    }
}
