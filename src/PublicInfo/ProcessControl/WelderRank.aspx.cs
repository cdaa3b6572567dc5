/*
 * Ranks welders by running the WelderRanking stored procedure with a project type, optional
 * project and optional start and end dates, and shows the result in Grid1 page by page. The
 * project list depends on the project type and is refilled whenever the type changes. Paging, page
 * size, sort and the analyse button all rerun BindGrid. Export rebinds with a large page size,
 * builds multi-level headers through MultiHeaderTable, and writes an HTML table whose number
 * column takes its text from a label in each row.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;

namespace FineUIPro.Web.PublicInfo.ProcessControl
{
    public partial class WelderRank : PageBase
    {
        #region 页面加载
        /// <summary>
        /// First request only: it sets up the page-size choice, the type list and the project list
        /// for the initially selected type; the grid stays unbound until a query.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // This list is filled with false as the second argument, and BindGrid passes its
                // selected value without a "null" check.
                Base_ProjectTypeService.InitProjectTypeDropDownList(this.drpProjectTypeId, false, Resources.Lan.PleaseSelect);
                // Uses the same fixed identifier string and "null" argument as
                // drpProjectType_OnSelectedIndexChanged, so both calls build the project list the
                // same way for a given type.
                BLL.Base_ProjectService.InitProjectListByType(drpProject, true, this.drpProjectTypeId.SelectedValue, "AF17168B-87BD-4GLY-1111-F0A0A1158F9B", "null", Resources.Lan.PleaseSelect);
            }
        }
        #endregion
        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The type value is always sent as selected.
            listStr.Add(new SqlParameter("@projectTypeId", this.drpProjectTypeId.SelectedValue));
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
            // Both an empty value and the string "null" count as no project and send null.
            if (!string.IsNullOrEmpty(this.drpProject.SelectedValue) && this.drpProject.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@projectId", this.drpProject.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@projectId", null));
            }

            SqlParameter[] parameter = listStr.ToArray();
            // The full result is loaded before paging.
            DataTable table = SQLHelper.GetDataTableRunProc("WelderRanking", parameter);

            // RecordCount holds all matching rows, and Grid1 binds what GetPagedDataTable returns
            // for it.
            this.Grid1.RecordCount = table.Rows.Count;
            DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region 项目类型改变
        /// <summary>
        /// 项目类型改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectType_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the project list for the new type; the grid keeps old results until a query
            // reruns.
            BLL.Base_ProjectService.InitProjectListByType(drpProject, true, drpProjectTypeId.SelectedValue, "AF17168B-87BD-4GLY-1111-F0A0A1158F9B", "null", Resources.Lan.PleaseSelect);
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
            // Item values must be integers; the size is stored before the rebind that uses it.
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
            // Runs the query with whatever filters the controls hold now.
            this.BindGrid();
        }
        #endregion
        #region 数据导出
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Clears buffered output so only the table goes to the file.
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // The file name is a resource title plus GetNewFileName's value, URL-encoded as UTF-8,
            // with .xls added after encoding.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode(Resources.Lan.WelderRank + fileName, Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Stops the page here so no page markup follows the table.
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
            // Page size 10000 and a rebind let grid.Rows hold up to that many rows for the export.
            grid.PageSize = 10000;
            this.BindGrid();
            MultiHeaderTable multiHeaderTable = new MultiHeaderTable();
            // The header levels and the leaf column order come from Grid1's columns.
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
                    // Spans are written only when not 1, and column-spanning headers are centred.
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
                    // The default cell text is the row value at the leaf column's ColumnIndex.
                    string val = ((object[])gvrow.Values)[column.ColumnIndex].ToString();
                    // For the tfNumber column the text is taken from the labNumber label found in
                    // the row, replacing the Values entry.
                    if (column.ColumnID == "tfNumber") //Number
                    {
                        var tfNumber = gvrow.FindControl("labNumber") as System.Web.UI.WebControls.Label;
                        val = tfNumber.Text;
                    }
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
        /// Converts nested columns into header rows of { rowspan, colspan, column, parent }
        /// entries. Example: N, W and T, with T grouping U and V, gives rows [N rowspan 2, W
        /// rowspan 2, T colspan 2], [U, V] and Columns N, W, U, V.
        /// </summary>
        public class MultiHeaderTable
        {
            public List<List<object[]>> MultiTable = new List<List<object[]>>();

            public List<GridColumn> Columns = new List<GridColumn>();

            #region ResolveMultiHeaderTable
            /// <summary>
            /// Results accumulate in the public lists, so use a fresh instance each time.
            /// </summary>
            public void ResolveMultiHeaderTable(FineUIPro.GridColumnCollection columns)
            {
                List<object[]> row = new List<object[]>();
                foreach (FineUIPro.GridColumn column in columns)
                {
                    // Top-level entries begin at span 1 with a null parent.
                    row.Add(new object[] { 1, 1, column, null });
                }

                ResolveMultiTable(row, 0);

                // Leaf collection is a separate pass, independent of the spans just computed.
                ResolveColumns(row);
            }
            #endregion

            #region ResolveColumns
            /// <summary>
            /// Depth-first, so the children of a group land where the group stood, keeping
            /// left-to-right order.
            /// </summary>
            private void ResolveColumns(List<object[]> row)
            {
                foreach (object[] obj in row)
                {
                    FineUIPro.GroupField groupColumn = obj[2] as FineUIPro.GroupField;
                    // A GroupField without children is treated as a leaf.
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
            #endregion

            #region ResolveMultiTable
            /// <summary>
            /// Processes one header level and recurses on the next while any group at this level
            /// has children.
            /// </summary>
            private void ResolveMultiTable(List<object[]> row, int level)
            {
                List<object[]> subRow = new List<object[]>();

                foreach (object[] obj in row)
                {
                    FineUIPro.GroupField groupColumn = obj[2] as FineUIPro.GroupField;
                    if (groupColumn != null && groupColumn.Columns.Count > 0)
                    {
                        // Colspan starts at the direct child count and is widened later by deeper
                        // groups.
                        obj[1] = Convert.ToInt32(groupColumn.Columns.Count);
                        // Ancestors gain childCount - 1 columns, because the group already took
                        // one of their columns.
                        PlusColspan(level - 1, obj[3] as FineUIPro.GridColumn, groupColumn.Columns.Count - 1);

                        foreach (FineUIPro.GridColumn subColumn in groupColumn.Columns)
                        {
                            subRow.Add(new object[] { 1, 1, subColumn, groupColumn });
                        }
                    }
                }

                // Stored before recursion so the ancestor walks below can reach this row by level.
                MultiTable.Add(row);

                if (subRow.Count > 0)
                {
                    // Leaf cells at this level and above extend one row down to meet the new
                    // level.
                    PlusRowspan(level);
                    ResolveMultiTable(subRow, level + 1);
                }
            }
            #endregion
            #region PlusRowspan
            /// <summary>
            /// Walks from level up to 0, adding one to the rowspan of each leaf cell on the way.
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
                    if (groupColumn != null && groupColumn.Columns.Count > 0)
                    {
                        continue;
                    }
                    // In the example, N and W at level 0 go from 1 to 2 when the U, V row is
                    // added.
                    obj[0] = Convert.ToInt32(obj[0]) + 1;
                }

                PlusRowspan(level - 1);
            }
            #endregion
            #region PlusColspan
            /// <summary>
            /// Widens the entry holding parent at level by plusCount, then continues with that
            /// entry's own parent one level up until the level drops below 0.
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
                        // Every matching ancestor gets the same plusCount, since each of them
                        // covers the group's added columns.
                        obj[1] = Convert.ToInt32(obj[1]) + plusCount;
                        PlusColspan(level - 1, obj[3] as FineUIPro.GridColumn, plusCount);
                    }
                }
            }
            #endregion

        }
        #endregion
        #endregion
    }
}
