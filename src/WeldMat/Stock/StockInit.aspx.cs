/*
 * Lists stock records whose Flag is '0' in Grid1, joined to weld, user, weld type, store and unit
 * data by one SQL query in BindGrid. Search fields, the weld type list, paging, sorting, column
 * filters and closing the edit window all rebuild the grid through BindGrid, which reads the
 * current control values each time. Row actions open StockInitEdit.aspx in Window1, toggle the
 * warranty book confirmation, or delete records. New, confirm and delete first check button
 * permissions for one menu id, and view and confirm also require the record's store to belong to
 * the user's unit and be in use. ConvertAmount and ConvertWeight return per-weld totals as
 * formatted text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using System.Data.SqlClient;
using System.Web.UI.DataVisualization.Charting;

namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockInit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The page-size list is set to the grid's page size, and the weld type list is bound
            // and passed through Funs.FineUIPleaseSelect before the first grid bind; BindGrid
            // treats the value "null" as no type filter.
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.drpWeldType.DataTextField = "WeldTypeName";
                this.drpWeldType.DataValueField = "WeldTypeId";
                this.drpWeldType.DataSource = BLL.WeldTypeService.GetWeldTypeList();
                this.drpWeldType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpWeldType);
                BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Only Flag '0' rows are read. IsUploadAttach is '是' when AttachUrl is neither null
            // nor empty and '否' otherwise. Materialman and SureMan are shown as user names taken
            // from two separate joins of Sys_User.
            string strSql = @"SELECT StockIn.StockInId,StockIn.WeldId,StockIn.Amount,StockIn.Weight,Users.UserName AS Materialman,StockIn.InStockDate,
                                     Weld.WeldCode,Weld.WeldName,Weld.WeldSpec, WeldType.WeldTypeName,StockIn.Warrantybook,
                                    WeldType.WeldUnit,(unit.UnitName+'('+store.UnitStoreName+')') AS UnitStoreName,
                                    (CASE WHEN (StockIn.AttachUrl!='' AND StockIn.AttachUrl IS NOT NULL) THEN '是' ELSE '否' END) IsUploadAttach,
                                    StockIn.RecycleWeight,StockIn.IsSure ,sureUser.UserName AS SureMan
                              FROM dbo.Weld_StockIn AS StockIn
                              LEFT JOIN dbo.Weld_WeldInfo AS Weld ON Weld.WeldId=StockIn.WeldId
                              LEFT JOIN dbo.Sys_User AS Users ON Users.UserId=StockIn.Materialman
							  LEFT JOIN dbo.Sys_User AS sureUser ON sureUser.UserId=StockIn.SureMan
                              LEFT JOIN dbo.Weld_WeldType AS WeldType ON WeldType.WeldTypeId = Weld.WeldTypeId
                              LEFT JOIN dbo.Weld_UnitStore store ON store.UnitStoreId=StockIn.UnitStoreId
							  LEFT JOIN dbo.Base_Unit unit ON unit.UnitId=store.UnitId
                              WHERE StockIn.Flag='0'";
            // Each filter appends an AND clause with a matching SqlParameter, so typed text is
            // passed as a parameter value rather than built into the SQL string; name and warranty
            // book match anywhere in the value through % on both sides.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtWeldName.Text.Trim()))
            {
                strSql += " AND Weld.WeldName LIKE @WeldName";
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim() + "%"));
            }
            if (this.drpWeldType.SelectedValue != "null")
            {
                strSql += " AND Weld.WeldTypeId = @WeldTypeId";
                listStr.Add(new SqlParameter("@WeldTypeId", this.drpWeldType.SelectedValue));
            }
            if (!string.IsNullOrEmpty(this.txtWarrantybook.Text.Trim()))
            {
                strSql += " AND StockIn.Warrantybook LIKE @Warrantybook";
                listStr.Add(new SqlParameter("@Warrantybook", "%" + this.txtWarrantybook.Text.Trim() + "%"));
            }
            // Accounts other than "gly" see only rows whose store belongs to their unit. Because
            // store is a LEFT JOIN, rows without a store are dropped by this condition as well.
            if (this.CurrUser.Account != "gly")
            {
                strSql += " AND store.UnitId = @UnitId";
                listStr.Add(new SqlParameter("@UnitId", this.CurrUser.UnitId));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full query result before the grid's column filters
            // run; the filtered table is then cut down to the current page.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is set before rebinding so that GetPagedDataTable works from it.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid(); 
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on the grid before the rebind.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        /// <summary>
        /// 改变每页显示的页码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 父窗体刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding after the edit window closes shows whatever it saved or changed.
            BindGrid();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// Choosing a type filters at once, without pressing search.
        /// </summary>
        protected void drpWeldType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Opens StockInitEdit.aspx with an empty StockInId; without the "增加" permission the
            // click does nothing and shows no message.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "BD71676E-9680-4C52-8271-3257C9A0B656", "增加"))
            {               
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("StockInitEdit.aspx?StockInId={0}", string.Empty, "编辑 - ")));
            }
        }

        /// <summary>
        /// Grid行双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click reuses the view handler, so the same selection, unit and store checks
            // apply.
            btnMenuView_Click(null, null);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // Viewing checks no button permission. It needs a selected row, a store on the record,
            // a store of the user's own unit and a store in use; a record without a store does
            // nothing.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            string id = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(id))
            {
                Model.Weld_StockIn er = BLL.StockInService.GetStockInById(id);
                if (er.UnitStoreId != null)
                {
                    var unitStore = BLL.UnitStoreService.GetUnitStoreById(er.UnitStoreId);
                    if (unitStore != null && unitStore.UnitId == this.CurrUser.UnitId)
                    {
                        if (unitStore.IsUse == true)
                        {
                            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("StockInitEdit.aspx?StockInId={0}", id, "编辑 - ")));
                        }
                        else
                        {
                            Alert.ShowInTop("该仓库已停用，不能修改！", MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        Alert.ShowInTop("非本单位的数据，不能修改！", MessageBoxIcon.Warning);
                    }
                }
            }
        }
        /// <summary>
        /// 审批确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuSure_Click(object sender, EventArgs e)
        {
            // Permission is checked against the "校对" button of the same menu id, and a warning is
            // shown without it.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "BD71676E-9680-4C52-8271-3257C9A0B656", "校对"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                string id = Grid1.SelectedRowID;
                if (!string.IsNullOrEmpty(id))
                {
                    Model.Weld_StockIn stockIn = BLL.StockInService.GetStockInById(id);
                    if (stockIn.UnitStoreId != null)
                    {
                        var unitStore = BLL.UnitStoreService.GetUnitStoreById(stockIn.UnitStoreId);
                        if (unitStore != null && unitStore.UnitId == this.CurrUser.UnitId)
                        {
                            if (unitStore.IsUse == true)
                            {
                                // The confirmation toggles. A confirmed record is cleared by
                                // passing null for both flag and user, and an unconfirmed one is
                                // marked true with the current user id. The button's confirmation
                                // text is changed in the same branch.
                                if (stockIn.IsSure == true)
                                {
                                    btnMenuSure.ConfirmText = "是否取消质保书自编号确认？";
                                    BLL.StockInService.WarrantybookSure(id, null, null);
                                }
                                else
                                {
                                    btnMenuSure.ConfirmText = "是否确认质保书自编号正确？";
                                    BLL.StockInService.WarrantybookSure(id, true, this.CurrUser.UserId);
                                }
                                // The grid is rebound, a notice shown and a log written in either
                                // direction.
                                BindGrid();
                                ShowNotify("质保书自编号确认成功!", MessageBoxIcon.Success);

                                BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "质保书自编号确认");
                            }
                            else
                            {
                                Alert.ShowInTop("该仓库已停用，不能进行质保书自编号确认！", MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            Alert.ShowInTop("非本单位的数据，不能进行质保书自编号确认！", MessageBoxIcon.Warning);
                        }
                    }
                   
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId,this.CurrUser.UserId, "BD71676E-9680-4C52-8271-3257C9A0B656", "删除"))
            {
                // With no row selected, the method returns without any message.
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    bool isShow = false;
                    // isShow is true only when exactly one row is selected. judgementDelete
                    // therefore shows its message only for a single-row delete, and in a multi-row
                    // delete any refused row is skipped silently.
                    if (Grid1.SelectedRowIndexArray.Length == 1)
                    {
                        isShow = true;
                    }
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The key is the first data key of each selected row. Each allowed row is
                        // deleted and logged on its own, and the grid is rebound once after the
                        // loop.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();               
                        if (judgementDelete(rowID, isShow))
                        {
                            BLL.StockInService.DeleteStockInById(rowID);
                            BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除库存初始化");
                        }
                    }
                    BindGrid();
                    ShowNotify("删除数据成功!", MessageBoxIcon.Success);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns true, allowing the delete, while content is empty. Otherwise it shows content in
        /// an alert when isShow is set and returns false.
        /// </summary>
        private bool judgementDelete(string rowID, bool isShow)
        {
            string content = string.Empty;           
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content);
                }
                return false;
            }
        }
        #endregion

        #region 获取
        /// <summary>
        /// 计算焊材总数量
        /// </summary>
        /// <param name="weldId"></param>
        /// <returns></returns>
        protected string ConvertAmount(object weldId)
        {
            // Sums Amount over every record for this weld id whose Flag is "0" and formats it with
            // at most two decimals: amounts 10 and 2.5 give "12.5". A null weld id gives "0".
            // Because the sum is nullable, one null Amount turns it to null, which formats as an
            // empty string.
            decimal? i = 0;
            if (weldId != null)
            {
                List<Model.Weld_StockIn> stockIns = BLL.StockInService.GetStockInListByWeldId(weldId.ToString());
                if (stockIns != null)
                {
                    foreach (var stockIn in stockIns)
                    {
                        if (stockIn.Flag == "0")   //入库
                        {
                            i = i + stockIn.Amount;
                        }
                    }
                }
            }

            return String.Format("{0:0.##}", i);
        }
        /// <summary>
        /// 计算焊材总重量
        /// </summary>
        /// <param name="weldId"></param>
        /// <returns></returns>
        protected string ConvertWeight(object weldId)
        {
            // Works like ConvertAmount but sums Weight. A null weld id likewise gives "0", and the
            // result is empty once a null Weight is added.
            decimal? i = 0;
            if (weldId != null)
            {
                List<Model.Weld_StockIn> stockIns = BLL.StockInService.GetStockInListByWeldId(weldId.ToString());
                if (stockIns != null)
                {
                    foreach (var stockIn in stockIns)
                    {
                        if (stockIn.Flag == "0")   //入库
                        {
                            i = i + stockIn.Weight;
                        }                      
                    }
                }
            }
            return String.Format("{0:0.##}", i);
        }

        #endregion
    }
}
