/*
 * Manages weld-material stock-in records: it lists them and routes the add, edit, move, confirm
 * and delete actions. BindGrid queries stock-in rows with Flag '1', together with their weld,
 * user, type and store details. It narrows them by the search boxes and, for any account other
 * than "gly", by the current user's unit, then filters and pages in memory. Each action first
 * checks a button permission, by button name, against the same menu id. Edit and confirm also
 * require the record's store to belong to the user's unit and to be in use. Add and edit open
 * StockInEdit.aspx in Window1, and closing that window rebinds the grid.
 */
using System;
using System.Data;
using System.Linq;
using BLL;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockIn : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                drpWeldType.DataTextField = "WeldTypeName";
                drpWeldType.DataValueField = "WeldTypeId";
                drpWeldType.DataSource = BLL.WeldTypeService.GetWeldTypeList();
                drpWeldType.DataBind();
                BLL.Funs.FineUIPleaseSelect(drpWeldType);

                this.BindGrid();
            }
        }
        #endregion

        #region 绑定Grid数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // UnitStoreName is built as "unit name(store name)". IsUploadAttach is '是' only when
            // AttachUrl is neither NULL nor empty; otherwise it is '否'.
            string strSql = @"SELECT StockIn.StockInId,StockIn.WeldId,StockIn.Amount,StockIn.Weight,Users.UserName AS Materialman,StockIn.InStockDate,
                                     ReviewDate,Weld.WeldCode,Weld.WeldName,Weld.WeldSpec,StockIn.Warrantybook, StockIn.HeartNo,
                                    WeldType.WeldTypeName,WeldType.WeldUnit,(unit.UnitName+'('+store.UnitStoreName+')') AS UnitStoreName,
                                    (CASE WHEN (StockIn.AttachUrl!='' AND StockIn.AttachUrl IS NOT NULL) THEN '是' ELSE '否' END) IsUploadAttach,
									StockIn.IsSure ,sureUser.UserName AS SureMan
                              FROM dbo.Weld_StockIn AS StockIn
                              LEFT JOIN dbo.Weld_WeldInfo AS Weld ON Weld.WeldId=StockIn.WeldId
                              LEFT JOIN dbo.Sys_User AS Users ON Users.UserId=StockIn.Materialman
							  LEFT JOIN dbo.Sys_User AS sureUser ON sureUser.UserId=StockIn.SureMan
                              LEFT JOIN dbo.Weld_WeldType AS WeldType ON WeldType.WeldTypeId = Weld.WeldTypeId
                              LEFT JOIN dbo.Weld_UnitStore store ON store.UnitStoreId=StockIn.UnitStoreId
							  LEFT JOIN dbo.Base_Unit unit ON unit.UnitId=store.UnitId
                              WHERE StockIn.Flag='1'  ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Each non-empty search box adds a contains-match (LIKE with % on both sides). The
            // text is bound as a parameter rather than spliced into the SQL.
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
            // Accounts other than "gly" see only rows whose store belongs to their own unit, while
            // "gly" sees every unit. For restricted accounts, rows without a store drop out,
            // because store.UnitId is NULL and fails the equality test.
            if (this.CurrUser.Account!= "gly")
            {
                strSql += " AND store.UnitId = @UnitId";
                listStr.Add(new SqlParameter("@UnitId", this.CurrUser.UnitId ));
            }
            SqlParameter[] parameter = listStr.ToArray();

            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the count before column filters; filtering and paging then run in
            // memory on the full table.
            this.Grid1.RecordCount = table.Rows.Count;

            table = GetFilteredTable(Grid1.FilteredData, table);

            DataTable tableTemp = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tableTemp;
            Grid1.DataBind();
        }

        /// <summary>
        /// 过滤数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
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
            // The sort field and direction are stored on Grid1 before rebinding, because BindGrid
            // hands the grid to GetPagedDataTable.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        /// <summary>
        /// ddlSelect 选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// Rebinds after the edit window closes so that saved changes show in the list.
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }

        protected void drpWeldType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Opens the edit page with an empty StockInId, which is how a new record is requested.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C6CF24D7-DCC4-4278-9B28-1B45FBA1A99B", "增加"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("StockInEdit.aspx?StockInId={0}", string.Empty, "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 库存移库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMoveStore_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C6CF24D7-DCC4-4278-9B28-1B45FBA1A99B", "移库"))
            {
                // The "gly" account is refused with a warning. Any other account that has the move
                // permission opens StockMove.aspx in Window2.
                if (this.CurrUser.Account != "gly")
                {
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("StockMove.aspx", "移库 - ")));
                }
                else
                {
                    Alert.ShowInTop("管理员不能操作！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 质保书自编号确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuSure_Click(object sender, EventArgs e)
        {
            // Toggles the confirmation of the warranty-book number. A record already confirmed
            // (IsSure true) is cleared by passing null for both the flag and the user. Otherwise
            // it is set to true with the current user id. A row must be selected first.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C6CF24D7-DCC4-4278-9B28-1B45FBA1A99B", "校对"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                string rowID = Grid1.SelectedRowID;
                if (!string.IsNullOrEmpty(rowID))
                {
                    var stockIn = BLL.StockInService.GetStockInById(rowID);
                    // A record with a null UnitStoreId falls through with no update and no
                    // message.
                    if (stockIn.UnitStoreId != null)
                    {
                        var unitStore = BLL.UnitStoreService.GetUnitStoreById(stockIn.UnitStoreId);
                        // A store that cannot be found is treated the same as one belonging to
                        // another unit.
                        if (unitStore != null && unitStore.UnitId == this.CurrUser.UnitId)
                        {
                            // The comparison is with true, so a store whose IsUse is false or null
                            // blocks the action.
                            if (unitStore.IsUse == true)
                            {
                                if (stockIn.IsSure == true)
                                {
                                    this.btnMenuSure.ConfirmText = "是否取消质保书自编号确认？";
                                    BLL.StockInService.WarrantybookSure(rowID, null, null);
                                }
                                else
                                {
                                    this.btnMenuSure.ConfirmText = "是否确认质保书自编号正确？";
                                    string UserId = this.CurrUser.UserId;
                                    BLL.StockInService.WarrantybookSure(rowID, true, UserId);
                                }
                                // The grid is rebound after either branch so that the IsSure and
                                // SureMan columns show the new state, and the action is then
                                // logged.
                                this.BindGrid();
                                ShowNotify("质保书自编号确认成功!", MessageBoxIcon.Success);
                                BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "质保书自编号确认");
                            }
                            else
                            {
                                Alert.ShowInTop("该仓库已停用，不能进行质保书自编号确认！", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            Alert.ShowInTop("非本单位的数据，不能进行质保书自编号确认！", MessageBoxIcon.Warning);
                            return;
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
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 修改按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// Shared by the double-click and the edit menu, so both paths get the same permission,
        /// selection, ownership and in-use checks before StockInEdit.aspx opens with the row id. As
        /// with confirmation, a record with no store silently does nothing.
        /// </summary>
        private void EditData()
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C6CF24D7-DCC4-4278-9B28-1B45FBA1A99B", "修改"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                string StockInId = Grid1.SelectedRowID;
                if (!string.IsNullOrEmpty(StockInId))
                {
                    var stockIn = BLL.StockInService.GetStockInById(StockInId);
                    if (stockIn.UnitStoreId != null)
                    {
                        var unitStore = BLL.UnitStoreService.GetUnitStoreById(stockIn.UnitStoreId);
                        if (unitStore != null && unitStore.UnitId == this.CurrUser.UnitId)
                        {
                            if (unitStore.IsUse == true)
                            {
                                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("StockInEdit.aspx?StockInId={0}", StockInId, "编辑 - ")));
                            }
                            else
                            {
                                Alert.ShowInTop("该仓库已停用，不能修改！", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            Alert.ShowInTop("非本单位的数据，不能修改！", MessageBoxIcon.Warning);
                            return;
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
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        private void DeleteData()
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C6CF24D7-DCC4-4278-9B28-1B45FBA1A99B", "删除"))
            {
                // Delete requires exactly one selected row; selecting none or several gives the
                // same warning.
                if (Grid1.SelectedRowIndexArray.Length == 1)
                {
                    string rowID = Grid1.SelectedRowID.ToString();
                    // The row and its log entry are removed only when judgementDelete finds no
                    // blocking reason.
                    if (judgementDelete(rowID))
                    {
                        BLL.StockInService.DeleteStockInById(rowID);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊材入库录入");
                    }
                }
                else
                {
                    Alert.ShowInTop("请选择要删除的记录！", MessageBoxIcon.Warning);
                    return;
                }
                this.BindGrid();
                ShowNotify("删除数据成功!", MessageBoxIcon.Success);
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 判断删除
        /// </summary>
        /// <param name="rowID"></param>
        /// <returns></returns>
        private bool judgementDelete(string rowID)
        {
            // Blocks deletion when any Weld_UsingMat record references this StockInId. An empty
            // message means no reason was found, so the method returns true; otherwise it shows
            // the message in an alert and returns false.
            string strMessage = string.Empty;
            var stock = BLL.Funs.DB.Weld_UsingMat.Where(x => x.StockInId == rowID);
            if (stock.Count() > 0)
            {
                strMessage = "该入库材料已有领用，不能删除！";
            }
            if (string.IsNullOrEmpty(strMessage))
            {
                return true;
            }
            else
            {
                Alert.ShowInTop(strMessage);
                return false;
            }
        }
    }
}
