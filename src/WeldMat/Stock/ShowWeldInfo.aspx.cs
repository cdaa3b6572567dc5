/*
 * Lists weld materials with their remaining stock in a popup grid, and returns the id of a
 * double-clicked row to the window that opened it. Page_Load fills the weld-type dropdown and
 * binds once. Every filter, paging, sort and text-change handler then rebinds through BindGrid,
 * which rebuilds the SQL from the current control values each time. The record count, column
 * filtering and paging are all applied after the query has returned its full result.
 */
using System;
using System.Data;
using System.Linq;
using BLL;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class ShowWeldInfo : PageBase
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
            // StockAmount sums Amount minus UsingAmount per weld, treating NULLs as 0 and counting
            // only stock-in rows with a positive remainder. For example, rows (10,4) and (5,5)
            // give 6. A weld with no remaining stock still appears, with a NULL StockAmount from
            // the LEFT JOIN. "WHERE 1=1" lets each optional filter be appended with AND.
            string strSql = @"SELECT WeldInfo.WeldId, WeldInfo.WeldCode, WeldInfo.WeldName, WeldInfo.WeldSpec,WeldInfo.WeldTypeId,
                                     WeldType.WeldTypeName,WeldType.WeldUnit,v.StockAmount
                                FROM Weld_WeldInfo AS WeldInfo
                                LEFT JOIN Weld_WeldType AS WeldType ON WeldType.WeldTypeId =WeldInfo.WeldTypeId 
                                LEFT JOIN (SELECT WeldId, sum(ISNULL(Amount,0)-ISNULL(UsingAmount,0)) AS StockAmount
                                             FROM dbo.Weld_StockIn 
                                            WHERE (ISNULL(Amount,0)-ISNULL(UsingAmount,0))>0  
                                            GROUP BY WeldId) v ON v.WeldId = WeldInfo.WeldId
                                WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The string "null" is what counts as no weld type chosen; any other value filters by
            // that type id.
            if (this.drpWeldType.SelectedValue != "null")
            {
                strSql += " AND WeldInfo.WeldTypeId = @WeldTypeId";
                listStr.Add(new SqlParameter("@WeldTypeId", this.drpWeldType.SelectedValue));
            }
            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                // A '*' splits the text into two parts that must both appear in WeldName, in any
                // position. For example, "E43*3.2" requires both "E43" and "3.2". Only the first
                // two pieces are used, and an empty piece becomes "%%", which matches any name.
                if (this.txtName.Text.Contains("*"))
                {
                    var names = this.txtName.Text.Trim().Split('*'); 
                   
                    strSql += " AND WeldName LIKE @WeldName1 AND WeldName LIKE @WeldName2 ";
                    listStr.Add(new SqlParameter("@WeldName1", "%" + names[0] + "%"));
                    
                    listStr.Add(new SqlParameter("@WeldName2", "%" + names[1] + "%"));
                }
                else
                {
                    strSql += " AND WeldName LIKE @WeldName";
                    listStr.Add(new SqlParameter("@WeldName", "%" + this.txtName.Text.Trim() + "%"));
                }
            }

    SqlParameter[] parameter = listStr.ToArray();

    DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
    // RecordCount is the row count before the grid's column filters are applied.
    this.Grid1.RecordCount = table.Rows.Count;

    // Column filtering comes first, then paging. GetPagedDataTable receives Grid1 itself, so the
    // page index and page size set by the handlers below reach it through the grid.
    table = GetFilteredTable(Grid1.FilteredData, table);

    DataTable tableTemp = GetPagedDataTable(Grid1, table);
    Grid1.DataSource = tableTemp;
    Grid1.DataBind();
}

/// <summary>
/// 分页选择事件
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
{
    // The new page index is stored on the grid before rebinding so that BindGrid pages from it.
    Grid1.PageIndex = e.NewPageIndex;
    BindGrid();
}

/// <summary>
/// ddlSelect 选择事件
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
{
    // The page size is changed on the grid before rebinding so that BindGrid uses the new size.
    Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
    BindGrid();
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

protected void drpWeldType_SelectedIndexChanged(object sender, EventArgs e)
{
    BindGrid();
}

protected void Grid1_Sort(object sender, GridSortEventArgs e)
{
    BindGrid();
}
#endregion

protected void TextBox_TextChanged(object sender, EventArgs e)
{
    BindGrid();
}

/// <summary>
/// 双击选择
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
{
    string Id = Grid1.SelectedRowID;
    // Writes the selected row id back to the opening window, then hides this page with a postback
    // so the opener can act on the value.
    PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(Id) + ActiveWindow.GetHidePostBackReference());
}
}
}
