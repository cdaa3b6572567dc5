/*
 * Lists weld stock-in records with each one's remaining quantity, either for the weld id given in
 * the query string or for all welds when cbShowAll is checked. Page_Load saves that id in
 * ViewState once, so every later BindGrid on a postback still filters by it. BindGrid then adds
 * unit, store and name conditions, applies the grid's column filters and pages the result.
 * Choosing a unit refills the store list, and the search button and every grid event end in
 * BindGrid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BLL;
using System.Linq;

namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockSelectDetail : PageBase
    {
        #region 焊材ID
        /// <summary>
        /// 焊材ID
        /// </summary>
        private string WeldId
        {
            get
            {
                // Returns null when ViewState has no entry, and the cast fails if something other
                // than a string is stored under this key.
                return (string)ViewState["WeldId"];
            }
            set
            {
                ViewState["WeldId"] = value;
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
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                //绑定单位
                this.drpUnit.DataTextField = "Text";
                this.drpUnit.DataValueField = "Value";
                this.drpUnit.DataSource = BLL.Base_UnitService.GetUnitList();
                this.drpUnit.DataBind();
                Funs.FineUIPleaseSelect(this.drpUnit);

                Funs.FineUIPleaseSelect(this.drpUnitStore);
                
                // Request.Params also searches form, cookie and server variables, not only the
                // query string.
                WeldId = Request.Params["WeldId"];
                // Binds only after WeldId is set, because BindGrid filters by it unless cbShowAll
                // is checked.
                BindGrid();

            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Remaining quantity is Amount minus UsingAmount, with a missing UsingAmount read as
            // 0. When ConvertValue is above 0 it is multiplied by ConvertValue: Amount 10,
            // UsingAmount 4 and ConvertValue 2.5 give 15.000. Otherwise Weight is shown as is.
            // RecycleAmount is converted the same way and is NULL without a ConvertValue.
            // StoreName joins unit and store names with '-', and is NULL if either is missing.
            string strSql = @"SELECT StockIn.StockInId, StockIn.WeldId, StockIn.Warrantybook,WeldInfo.WeldCode,
                                     WeldInfo.WeldName,WeldInfo.WeldSpec, WeldType.WeldTypeName,
                                     WeldType.WeldUnit, Users.UserName AS Materialman, StockIn.InStockDate,
									 (unit.UnitName+'-'+store.UnitStoreName) AS StoreName,
                                      CAST (CASE WHEN WeldInfo.ConvertValue>0
                                                THEN (StockIn.Amount-ISNULL(StockIn.UsingAmount,0)) * WeldInfo.ConvertValue
                                                ELSE (StockIn.[Weight]) END AS decimal(9,3)) AS Amount,
                                      CAST (CASE WHEN WeldInfo.ConvertValue>0
                                                THEN (ISNULL(StockIn.RecycleAmount,0)) * WeldInfo.ConvertValue
                                                ELSE NULL END AS decimal(9,3)) AS RecycleAmount
                             FROM dbo.Weld_StockIn AS StockIn
                             LEFT JOIN dbo.Weld_WeldInfo AS WeldInfo ON WeldInfo.WeldId=StockIn.WeldId
                             LEFT JOIN dbo.Weld_WeldType AS WeldType ON WeldType.WeldTypeId = WeldInfo.WeldTypeId
                             LEFT JOIN dbo.Sys_User AS Users ON Users.UserId=StockIn.Materialman
                             LEFT JOIN dbo.Weld_UnitStore store ON store.UnitStoreId = StockIn.UnitStoreId
							 LEFT JOIN dbo.Base_Unit unit ON unit.UnitId = store.UnitId
                             WHERE (StockIn.Amount-ISNULL(StockIn.UsingAmount,0))>=0  ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // When the checkbox is clear, only the page's weld id is shown; checking it removes
            // that limit.
            if (!this.cbShowAll.Checked)
            {
                strSql += " AND StockIn.WeldId=@WeldId";
                listStr.Add(new SqlParameter("@WeldId", WeldId));
            }
            if (this.drpUnit.SelectedValue != "null" && this.drpUnit.SelectedValue != null)
            {
                // Units are matched through the store's unit, so stock rows without a store drop
                // out once a unit is chosen.
                strSql += " AND unit.UnitId = @UnitId";
                listStr.Add(new SqlParameter("@UnitId", this.drpUnit.SelectedValue));
            }
            if (this.drpUnitStore.SelectedValue != "null" && this.drpUnitStore.SelectedValue != null)
            {
                strSql += " AND StockIn.UnitStoreId = @UnitStoreId";
                listStr.Add(new SqlParameter("@UnitStoreId", this.drpUnitStore.SelectedValue));                
            }
            if (!string.IsNullOrEmpty(txtWeldName.Text.Trim()))
            {
                strSql += " AND WeldInfo.WeldName LIKE @WeldName";
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount comes from the SQL result and is set before the grid's column filters
            // are applied.
            Grid1.RecordCount = tb.Rows.Count;
            // Column filters set on the grid are applied to the DataTable in memory, after the SQL
            // query, and paging runs on the filtered table.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 排序、分页
        /// <summary>
        /// 筛选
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
            // The page index is stored before rebinding, so BindGrid pages to the new page.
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
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Page-size values must be whole numbers for Convert.ToInt32.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 查询检索
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion
 
        #region 单位下拉框改变时事件
        /// <summary>
        /// 单位下拉框改变时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpUnit_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Refills the store list with the chosen unit's stores and resets it to the
            // placeholder. Choosing the placeholder unit leaves the store list and its selection
            // unchanged.
            if (this.drpUnit.SelectedValue != "null")
            {
                this.drpUnitStore.Items.Clear();
                UnitStoreService.InitUnitStoreAll(this.drpUnitStore, this.drpUnit.SelectedValue, true);
                this.drpUnitStore.SelectedValue = "null";
            }
        }
        #endregion
    }
}
