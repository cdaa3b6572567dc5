/*
 * Moves welding-material stock-in records from one unit store to another. Both store lists are
 * limited to the current user's unit, and only Weld_StockIn rows with Flag "1" in the chosen
 * source store can be moved. With rdIsAll at "1" every such row is moved. Otherwise
 * rdIsAll_SelectedIndexChanged shows Grid1, BindGrid lists those rows, and only the ticked ones
 * are moved. Each moved row gets the target store and records the source store, the mover and the
 * move date, and the changes are saved by one SubmitChanges call.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockMove : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpMoveInMan.DataValueField = "UserId";
                this.drpMoveInMan.DataTextField = "UserName";
                this.drpMoveInMan.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpMoveInMan.DataBind();
                // The mover defaults to the logged-in user and the date to today, so a move can be
                // saved without touching them.
                this.drpMoveInMan.SelectedValue = CurrUser.UserId;

                BLL.UnitStoreService.InitUnitStoreDropDownList(this.drpUnitStoreOut, this.CurrUser.UnitId, true);
                BLL.UnitStoreService.InitUnitStoreDropDownList(this.drpUnitStoreIn, this.CurrUser.UnitId, true);
                this.txtMoveInDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                // The grid stays hidden until the user switches to picking rows; moving all rows
                // needs no grid.
                this.Grid1.Hidden = true;
            }
        }
        #endregion

        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (this.drpUnitStoreOut.SelectedValue == Const._Null)
            {
                Alert.ShowInTop("请选择要移出的仓库！", MessageBoxIcon.Warning);
            }
            else if (this.drpUnitStoreIn.SelectedValue == Const._Null)
            {
                Alert.ShowInTop("请选择要移入的仓库！", MessageBoxIcon.Warning);
            }
            else
            {
                // This query also guards the row-picking mode: if the source store has no Flag "1"
                // rows, neither mode moves anything and a warning is shown instead.
                var stpckIn = Funs.DB.Weld_StockIn.Where(x => x.Flag == "1" && x.UnitStoreId == drpUnitStoreOut.SelectedValue);
                int sunNub = stpckIn.Count();
                if (sunNub > 0)
                {
                    if (this.rdIsAll.SelectedValue == "1")
                    {
                        foreach (var item in stpckIn)
                        {
                            item.UnitStoreId = this.drpUnitStoreIn.SelectedValue;
                            // MoveInStoreId keeps the store the row came from, while UnitStoreId
                            // becomes the target store.
                            item.MoveInStoreId = this.drpUnitStoreOut.SelectedValue;
                            item.MoveInManId = this.drpMoveInMan.SelectedValue;
                            // The move date is the date entered on the form, or the server's
                            // current time if none is entered.
                            item.MoveInDate = string.IsNullOrEmpty(this.txtMoveInDate.Text) ? DateTime.Now : Convert.ToDateTime(this.txtMoveInDate.Text);
                        }
                        // The count in the message is the number of rows the query found, all of
                        // which were changed in the loop.
                        Funs.DB.SubmitChanges();
                        ShowNotify("成功移库" + sunNub.ToString() + "个！", MessageBoxIcon.Success);
                    }
                    else
                    {
                        if (this.Grid1.SelectedRowIDArray.Count() > 0)
                        {
                            foreach (var item in this.Grid1.SelectedRowIDArray)
                            {
                                // Each ticked row ID is looked up as a StockInId; IDs that return
                                // null are skipped.
                                var stockIn = BLL.StockInService.GetStockInById(item);
                                if (stockIn != null)
                                {
                                    stockIn.UnitStoreId = this.drpUnitStoreIn.SelectedValue;
                                    stockIn.MoveInStoreId = this.drpUnitStoreOut.SelectedValue;
                                    stockIn.MoveInManId = this.drpMoveInMan.SelectedValue;
                                    stockIn.MoveInDate = string.IsNullOrEmpty(this.txtMoveInDate.Text) ? DateTime.Now : Convert.ToDateTime(this.txtMoveInDate.Text);
                                }
                            }
                            Funs.DB.SubmitChanges();
                            // The reported count is the number of ticked IDs, including any that
                            // GetStockInById did not find.
                            ShowNotify("成功移库" + this.Grid1.SelectedRowIDArray.Count().ToString() + "个！", MessageBoxIcon.Success);
                        }
                        else
                        {
                            Alert.ShowInTop("请选择要移出的焊材！", MessageBoxIcon.Warning);
                            // Returning here skips the hide script, so the window stays open for a
                            // selection.
                            return;
                        }
                    }
                    // The window closes, and the parent posts back, only after a move has been
                    // saved.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
                else
                {
                    Alert.ShowInTop("未发现移出仓库入库信息！", MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Lists Flag '1' stock-in rows joined to weld and weld-type details for display; the
            // source-store condition is added as a parameter only when a store is chosen.
            string strSql = @"SELECT StockIn.StockInId,StockIn.WeldId,Weld.WeldCode,Weld.WeldName,Weld.WeldSpec,StockIn.Warrantybook,
                                    WeldType.WeldTypeName,WeldType.WeldUnit
                              FROM dbo.Weld_StockIn AS StockIn
                              LEFT JOIN dbo.Weld_WeldInfo AS Weld ON Weld.WeldId=StockIn.WeldId
                              LEFT JOIN dbo.Weld_WeldType AS WeldType ON WeldType.WeldTypeId = Weld.WeldTypeId
                              WHERE StockIn.Flag='1'  ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (this.drpUnitStoreOut.SelectedValue != Const._Null)
            {
                strSql += " AND StockIn.UnitStoreId = @UnitStoreId";
                listStr.Add(new SqlParameter("@UnitStoreId", this.drpUnitStoreOut.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        protected void rdIsAll_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.rdIsAll.SelectedValue == "0")
            {
                // Picking rows needs a source store, since the grid lists only that store's rows;
                // switching back to all rows just hides the grid.
                if (this.drpUnitStoreOut.SelectedValue == Const._Null)
                {
                    Alert.ShowInTop("请选择要移出的仓库！", MessageBoxIcon.Warning);
                }
                else
                {
                    this.Grid1.Hidden = false;
                    BindGrid();
                }
            }
            else
            {
                this.Grid1.Hidden = true;
            }           
        }
    }
}
