/*
 * Runs the UnitReport stored procedure for a project type and a start-to-end date range, showing
 * the rows in Grid1 a page at a time. Four grid column headers carry the chosen dates, so
 * ModifyGridColumnHeadText runs on first load and again before each analyse query. Paging, page
 * size and sort just call BindGrid, which reads the filter controls each time. Export rebinds with
 * a large page size and writes an HTML table whose header rows and spans MultiHeaderTable derives
 * from nested GroupField columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;


namespace FineUIPro.Web.PublicInfo.ProcessControl
{
    public partial class StatisticsByUnit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// First request only: it sets the page size choice, the project type list and default
        /// dates, then writes those dates into the headers. No data is bound until a query runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BLL.Base_ProjectTypeService.InitProjectTypeDropDownList(this.drpProjectTypeId, true, Resources.Lan.PleaseSelect);
                //对开始和结束时间赋初值
                string year = System.DateTime.Now.Year.ToString();
                // The start defaults to January 1 of the current year and the end to today, both
                // as yyyy-MM-dd text, so the first query covers the year to date.
                this.txtStartDate.Text = year + "-01-01";
                this.txtEndDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                // Must follow the date assignments, because it reads the date boxes' text.
                this.ModifyGridColumnHeadText();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Three parameters are always added, with null where a control holds nothing, so
            // UnitReport always sees the same names.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The string "null" from the drop-down means no type chosen; an empty string would
            // still be sent as a value.
            if (this.drpProjectTypeId.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@projectTypeId", this.drpProjectTypeId.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@projectTypeId", null));
            }
            // Dates go to the procedure as trimmed text, not as DateTime values; blank text
            // becomes null.
            if (!string.IsNullOrEmpty(this.txtStartDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@startDate", this.txtStartDate.Text.Trim()));
            }
            else
            {
                listStr.Add(new SqlParameter("@startDate", null));
            }
            if (!string.IsNullOrEmpty(this.txtEndDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@endDate", this.txtEndDate.Text.Trim()));
            }
            else
            {
                listStr.Add(new SqlParameter("@endDate", null));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The full result is loaded before any paging.
            DataTable table = BLL.SQLHelper.GetDataTableRunProc("UnitReport", parameter);

            // RecordCount takes the full row count, while Grid1 binds the table GetPagedDataTable
            // returns.
            this.Grid1.RecordCount = table.Rows.Count;
            DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region 分页
        /// <summary>
        /// Each page change reruns the procedure with the current filters.
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }
        #endregion
        #region 每页显示
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Item values must parse as integers; the size is set before rebinding so the query
            // uses it.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion
        #region 表头排序
        /// <summary>
        /// 列头排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Rebinds with current filters; e is not read.
            BindGrid();
        }
        #endregion

        #region 执行查询
        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnAnalyse_Click(object sender, EventArgs e)
        {
            // Headers are refreshed first so they show the same dates the query is about to use.
            this.ModifyGridColumnHeadText();
            this.BindGrid();
        }
        #endregion
        #region 导出数据
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Clears buffered output so the file contains only the generated table.
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // The title comes from the resources and is followed by GetNewFileName's value. Both
            // are URL-encoded as UTF-8 and .xls is added after encoding.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode(Resources.Lan.StatisticsByUnit + fileName, Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Ends the response so no page markup is written after the table.
            Response.End();
        }
        #endregion
        #region 指定格式
        #region GetGridTableHtml
        /// <summary>
        /// 提供导出过程指定呈现在网格上
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            // A page size of 10000 with a rebind puts up to that many rows in grid.Rows for the
            // export. The headers are not refreshed here, so they keep their current text.
            grid.PageSize = 10000;
            this.BindGrid();
            MultiHeaderTable multiHeaderTable = new MultiHeaderTable();
            // Builds header levels and the ordered leaf columns from Grid1's columns.
            multiHeaderTable.ResolveMultiHeaderTable(Grid1.Columns);
            sb.Append("<meta http-equiv=\"Content-Type\" content=\"application/vnd.ms-excel;charset=utf-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            foreach (List<object[]> row in multiHeaderTable.MultiTable)
            {
                sb.Append("<tr>");
                foreach (object[] table in row)
                {
                    int rowspan = Convert.ToInt32(table[0]);
                    int colspan = Convert.ToInt32(table[1]);
                    GridColumn column = table[2] as GridColumn;
                    // A cell gets rowspan or colspan only when the span is not 1, and
                    // column-spanning cells are centred.
                    sb.AppendFormat(
                        "<th{0}{1}{2}>{3}</th>",
                        (rowspan != 1) ? " rowspan=\"" + rowspan.ToString() + "\"" : "",
                        (colspan != 1) ? " colspan=\"" + colspan.ToString() + "\"" : "",
                        (colspan != 1) ? " style=\"text-align:center;\"" : "",
                        column.HeaderText);
                }
                sb.Append("</tr>");
            }
            // write GridView rows content
            foreach (GridRow gvrow in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in multiHeaderTable.Columns)
                {
                    // Each body cell takes the row value at that leaf column's ColumnIndex, one td
                    // per leaf column.
                    string val = ((object[])gvrow.Values)[column.ColumnIndex].ToString();
                    sb.AppendFormat("<td>{0}</td>", val);
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
        #endregion

        #region  带表头合并的grid
        /// <summary>
        /// Turns nested columns into header rows of { rowspan, colspan, column, parent } entries.
        /// Example: X and Y, with Y grouping P, Q and R, gives rows [X rowspan 2, Y colspan 3], [P,
        /// Q, R] and Columns X, P, Q, R.
        /// </summary>
        public class MultiHeaderTable
        {
            public List<List<object[]>> MultiTable = new List<List<object[]>>();

            public List<GridColumn> Columns = new List<GridColumn>();

            /// <summary>
            /// Call once per instance, since the results accumulate in the two public lists.
            /// </summary>
            public void ResolveMultiHeaderTable(FineUIPro.GridColumnCollection columns)
            {
                List<object[]> row = new List<object[]>();
                foreach (FineUIPro.GridColumn column in columns)
                {
                    // Level-0 entries have no parent, so ancestor walks from them stop at once.
                    row.Add(new object[] { 1, 1, column, null });
                }

                ResolveMultiTable(row, 0);

                // Collects leaves in a separate depth-first pass over the same top-level entries.
                ResolveColumns(row);
            }

            private void ResolveColumns(List<object[]> row)
            {
                foreach (object[] obj in row)
                {
                    FineUIPro.GroupField groupColumn = obj[2] as FineUIPro.GroupField;
                    // Only a GroupField with at least one child is expanded; anything else is
                    // stored as a leaf.
                    if (groupColumn != null && groupColumn.Columns.Count > 0)
                    {
                        List<object[]> subRow = new List<object[]>();
                        foreach (FineUIPro.GridColumn subColumn in groupColumn.Columns)
                        {
                            subRow.Add(new object[] { 1, 1, subColumn, groupColumn });
                        }
                        ResolveColumns(subRow);
                    }
                    else
                    {
                        Columns.Add(obj[2] as FineUIPro.GridColumn);
                    }
                }
            }

            /// <summary>
            /// For one level, it sizes each group's colspan and pushes the extra width up to its
            /// ancestors. It then appends the row and recurses on the gathered children.
            /// </summary>
            private void ResolveMultiTable(List<object[]> row, int level)
            {
                List<object[]> subRow = new List<object[]>();

                foreach (object[] obj in row)
                {
                    FineUIPro.GroupField groupColumn = obj[2] as FineUIPro.GroupField;
                    if (groupColumn != null && groupColumn.Columns.Count > 0)
                    {
                        obj[1] = Convert.ToInt32(groupColumn.Columns.Count);
                        // With Y grouping P and Z, and Z grouping Q, R and S, Y starts at colspan
                        // 2; reaching Z adds 3 - 1 = 2, so Y ends at 4.
                        PlusColspan(level - 1, obj[3] as FineUIPro.GridColumn, groupColumn.Columns.Count - 1);

                        foreach (FineUIPro.GridColumn subColumn in groupColumn.Columns)
                        {
                            subRow.Add(new object[] { 1, 1, subColumn, groupColumn });
                        }
                    }
                }

                // Appended before recursion so deeper levels can find this row in MultiTable by
                // level.
                MultiTable.Add(row);

                if (subRow.Count > 0)
                {
                    // Non-group cells here and above grow one row taller to reach the new bottom
                    // level.
                    PlusRowspan(level);
                    ResolveMultiTable(subRow, level + 1);
                }
            }

            /// <summary>
            /// Recursive walk from level up to 0, adding one row of height to each leaf cell on the
            /// way.
            /// </summary>
            private void PlusRowspan(int level)
            {
                if (level < 0)
                {
                    return;
                }

                foreach (object[] obj in MultiTable[level])
                {
                    FineUIPro.GroupField groupColumn = obj[2] as FineUIPro.GroupField;
                    // Group cells are skipped, since their children sit in the rows below them.
                    if (groupColumn != null && groupColumn.Columns.Count > 0)
                    {
                        continue;
                    }
                    obj[0] = Convert.ToInt32(obj[0]) + 1;
                }
                PlusRowspan(level - 1);
            }

            /// <summary>
            /// Climbs from level toward the top, widening the entry that holds parent by plusCount
            /// and then that entry's own parent; it stops below level 0.
            /// </summary>
            private void PlusColspan(int level, FineUIPro.GridColumn parent, int plusCount)
            {
                if (level < 0)
                {
                    return;
                }
                foreach (object[] obj in MultiTable[level])
                {
                    FineUIPro.GridColumn column = obj[2] as FineUIPro.GridColumn;
                    if (column == parent)
                    {
                        obj[1] = Convert.ToInt32(obj[1]) + plusCount;
                        PlusColspan(level - 1, obj[3] as FineUIPro.GridColumn, plusCount);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region 修改GRID头部标题文本
        /// <summary>
        /// 修改GRID头部标题文本
        /// </summary>
        private void ModifyGridColumnHeadText()
        {
            // Reads the date boxes as typed, and the same text goes into the headers.
            string tstartDate = this.txtStartDate.Text.Trim();
            string tendDate = this.txtEndDate.Text.Trim();
            // Columns are looked up by ID; BStartDate and BEndDate get English wording,
            // GFStartDate and GFEndDate Chinese wording.
            GridColumn column = this.Grid1.FindColumn("BStartDate");
            GridColumn column1 = this.Grid1.FindColumn("BEndDate");
            // With start text S the header reads To End of(S), so it always mirrors the date box
            // exactly.
            column.HeaderText = "To End of(" + tstartDate + ")";
            column1.HeaderText = "To End of(" + tendDate + ")";

            GridColumn column4 = this.Grid1.FindColumn("GFStartDate");
            GridColumn column5 = this.Grid1.FindColumn("GFEndDate");
            column4.HeaderText = "截止（" + tstartDate + "）";
            column5.HeaderText = "截止（" + tendDate + "）";
        }
        #endregion
    }
}
