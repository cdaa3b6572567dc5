/*
 * Shows welding-material stock summed per weld, with name and weld-type filters, paging, sorting
 * and an Excel export. BindGrid builds one SQL query that totals Weld_StockIn by WeldId and joins
 * weld and type details, adding a condition for each filled filter; every grid event and filter
 * change re-runs it. Double-clicking a row, or using the menu item, opens a detail page for that
 * weld in Window1. The export rebinds the grid with a large page and writes its headers and rows
 * as an HTML table sent as an .xls download.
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
    public partial class StockSelect : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Keeps the page-size drop-down in step with the grid's configured PageSize.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpWeldType.DataTextField = "WeldTypeName";
                this.drpWeldType.DataValueField = "WeldTypeId";
                this.drpWeldType.DataSource = BLL.WeldTypeService.GetWeldTypeList();
                this.drpWeldType.DataBind();
                // A select-prompt entry is added; BindGrid applies the type filter only when the
                // selected value differs from Const._Null.
                Funs.FineUIPleaseSelect(this.drpWeldType);
                BindGrid();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The inner query groups every stock-in row by WeldId, whatever its Flag or store,
            // treating null Amount, UsingAmount and RecycleAmount as 0: remaining = total amount
            // minus total used. The outer query multiplies counts by ConvertValue when it is
            // positive and otherwise shows the summed Weight; the recycle column is null without a
            // positive ConvertValue. Example: amounts 10 and 6 with 4 used give 12, and
            // ConvertValue 5 shows 60.
            string strSql = @" SELECT v.WeldId, weld.WeldCode, weld.WeldName,weld.WeldSpec,wType.WeldTypeName,wType.WeldUnit,
                                     (CASE WHEN weld.ConvertValue>0
                                           THEN v.RemainingAmount*weld.ConvertValue 
                                           ELSE v.[Weight] END) AS RemainingAmount,
                                     (CASE WHEN weld.ConvertValue>0
                                           THEN v.RecycleAmount*weld.ConvertValue 
                                           ELSE NULL END) AS RecycleAmount
                                 FROM                
                                     (SELECT stockIn.WeldId, (SUM(ISNULL(stockIn.Amount,0))-SUM(ISNULL(stockIn.UsingAmount,0)))AS RemainingAmount,SUM(stockIn.[Weight]) AS [Weight],
									         SUM(ISNULL(stockIn.RecycleAmount,0)) AS RecycleAmount               
                                      FROM dbo.Weld_StockIn stockIn
                                      GROUP BY stockIn.WeldId)v
                                      LEFT JOIN dbo.Weld_WeldInfo AS weld ON weld.WeldId=v.WeldId
                                      LEFT JOIN dbo.Weld_WeldType AS wType ON wType.WeldTypeId = weld.WeldTypeId 
                                 WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtWeldName.Text.Trim()))
            {
                strSql += " AND weld.WeldName LIKE @WeldName";
                // Wrapping the text in % on both sides makes this a contains match; the value goes
                // in as a parameter, not into the SQL text.
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim() + "%"));
            }
            if (this.drpWeldType.SelectedValue != Const._Null)
            {
                strSql += " AND weld.WeldTypeId = @WeldTypeId";
                listStr.Add(new SqlParameter("@WeldTypeId", this.drpWeldType.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken before GetFilteredTable, so the pager counts every query row;
            // GetPagedDataTable then cuts the filtered table down to the current page.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        /// <summary>
        /// 过滤事件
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
            // Paging, sorting and page-size changes only update the grid settings and rebind,
            // since BindGrid reads them when it pages the table.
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
        /// 改变分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #region 查询条件发生变化
        /// <summary>
        /// 文本框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 焊材类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpWeldType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        /// <summary>
        /// 双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // The menu handler does not use its arguments, so null is passed for both.
            btnMenuView_Click(null, null);
        }

        /// <summary>
        /// 查看详细
        /// </summary>
        /// <param name="sender"></param>  
        /// <param name="e"></param>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // A selection is required because the detail page is keyed by the selected row.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            // The selected row's ID is passed as WeldId to the detail page.
            string id = Grid1.SelectedRowID;
            if (!String.IsNullOrEmpty(id))
            {
                string url = String.Format("StockSelectDetail.aspx?WeldId={0}", id, "编辑 - ");
                PageContext.RegisterStartupScript(Window1.GetShowReference(url));
            }
        }
        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            Response.ClearContent();
            string filename = BLL.Funs.GetNewFileName();
            // The download name is a fixed prefix plus a generated name, URL-encoded as UTF-8 so
            // the Chinese text survives in the header, with .xls added after encoding.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("库存查询" + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The body is an HTML table with an Excel content type; Response.End then stops the
            // page from rendering anything after it.
            Response.Write(GetGridTableHtml(Grid1));
            Response.End();
        }

        /// <summary>
        /// 输出错误信息
        /// </summary>
        /// <param name="grid">Grid控件名称</param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            System.Text.StringBuilder strHtml = new System.Text.StringBuilder();
            strHtml.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            strHtml.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            strHtml.Append("<tr>");
            // Setting PageSize to 10000 and PageIndex to 0 before rebinding puts up to 10000
            // summed rows on one page, so the export is not limited to the page on screen; the
            // current filters still apply.
            Grid1.PageSize = 10000;
            Grid1.PageIndex = 0;
            BindGrid();
            foreach (GridColumn item in grid.Columns)
            {
                strHtml.AppendFormat("<td>{0}</td>", item.HeaderText);
            }
            strHtml.Append("</tr>");

            foreach (GridRow row in grid.Rows)
            {
                strHtml.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Cells are written from the grid's row values by column index, in column
                    // order, matching the header row above.
                    string strValue = row.Values[column.ColumnIndex].ToString();
                    // The tfNumber column is rendered through a lblNumber label in each row, so
                    // its text is read from that control instead of the row values.
                    if (column.ColumnID == "tfNumber")
                    {
                        System.Web.UI.WebControls.Label label = row.FindControl("lblNumber") as System.Web.UI.WebControls.Label;
                        strValue = label.Text;
                    }
                    strHtml.AppendFormat("<td>{0}</td>", strValue);
                }
                strHtml.Append("</tr>");
            }
            strHtml.Append("</table>");
            return strHtml.ToString();
        }
        #endregion
    }
}
