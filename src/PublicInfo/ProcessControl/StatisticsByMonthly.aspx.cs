/*
 * Runs the WeldingQualityMonthStatisticReport stored procedure with project type, project short
 * name, project and year filters, and shows the result in Grid1 one page at a time. The analyse
 * button, paging, page size and sort all go through BindGrid, which reads the filter controls
 * afresh each time, so every query uses the controls' current values. Export widens the page size,
 * rebinds, and has MultiHeaderTable turn nested GroupField columns into header rows with rowspan
 * and colspan before the data cells are written.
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
    public partial class StatisticsByMonthly : PageBase
    {
        #region 页面加载
        /// <summary>
        /// Runs on the first request only. It syncs the page-size drop-down to the grid's
        /// configured size and fills the project type list with a please-select item. No query runs
        /// here, so the grid is first bound when a handler calls BindGrid.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                 ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // drpProjectId is not filled here; its items arrive only when
                // drpProjectType_SelectedIndexChanged runs.
                Base_ProjectTypeService.InitProjectTypeDropDownList(this.drpProjectType, true, Resources.Lan.PleaseSelect);               
            }
        }
        #endregion
        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // All four parameters are always added in a fixed order, carrying null when their
            // control has no choice, so the procedure always receives the same parameter names.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The literal string "null" is what counts as no type chosen; any other value, even an
            // empty string, is passed on unchanged.
            if (this.drpProjectType.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@projectType", this.drpProjectType.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@projectType", null));
            }
            // The emptiness test uses the untrimmed text, so input of only spaces passes it and is
            // sent as an empty string after Trim.
            if (!string.IsNullOrEmpty(this.txtProjectShort.Text))
            {
                listStr.Add(new SqlParameter("@projectShort", this.txtProjectShort.Text.Trim()));
            }
            else
            {
                listStr.Add(new SqlParameter("@projectShort", null));
            }
            // Same "null" convention as the project type; this list only has items after a project
            // type change has filled it.
            if (this.drpProjectId.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@projectId", this.drpProjectId.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@projectId", null));
            }
            // Here the text is trimmed before the test, so blank or spaces-only input becomes
            // null.
            if (!string.IsNullOrEmpty(this.txtYear.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@Year", this.txtYear.Text.Trim()));
            }
            else
            {
                listStr.Add(new SqlParameter("@Year", null));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The whole result set is loaded into memory; paging is done afterwards on this table.
            DataTable table = SQLHelper.GetDataTableRunProc("WeldingQualityMonthStatisticReport", parameter);

            // RecordCount comes from the full table before paging, and what GetPagedDataTable
            // returns for Grid1 is what the grid actually binds.
            this.Grid1.RecordCount = table.Rows.Count;
            DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion
        #region 分页
        /// <summary>
        /// Every page change re-runs the stored procedure and rebinds; nothing from e is read here.
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }
        #endregion
        #region 每页显示
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each drop-down item value must parse as an integer. The new size is stored on the
            // grid before rebinding so the paging step uses it.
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
            // Sorting re-runs the same query and rebinding; e is not read here.
            BindGrid();
        }
        #endregion
        #region 项目类型改变
        /// <summary>
        /// 项目类型改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refills the project list with projects of the chosen type for the current user, plus
            // a please-select item; the grid is not rebound until a query runs.
            BLL.Base_ProjectService.InitProjectListByType(drpProjectId, true, drpProjectType.SelectedValue, this.CurrUser.UserId, "False", Resources.Lan.PleaseSelect);
        }
        #endregion
        #region  执行查询
        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnAnalyse_Click(object sender, EventArgs e)
        {
            // This is the usual way a query starts, since Page_Load never binds the grid.
            this.BindGrid();
        }
        #endregion
        #region 导出数据
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Drops any page output buffered so far so the download holds only the table built
            // below.
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // The name is a fixed Chinese report title plus GetNewFileName's value, URL-encoded as
            // UTF-8 so non-ASCII text fits the header, with .xls added after encoding.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("焊接质量月统计报表" + fileName, Encoding.UTF8) + ".xls");
            // The body is HTML, not a binary workbook; the content type and .xls name mark it for
            // spreadsheet programs.
            Response.ContentType = "application/excel";
            Response.ContentEncoding = Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Response.End stops page processing after the write, so no page markup follows the
            // table in the file.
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
            // Raising the page size to 10000 and rebinding lets grid.Rows hold up to that many
            // rows, so the export covers more than the visible page.
            grid.PageSize = 10000;
            this.BindGrid();
            // The header layout comes from Grid1's column tree; body cells later use the leaf
            // columns it collects, in the same left-to-right order.
            MultiHeaderTable multiHeaderTable = new MultiHeaderTable();
            multiHeaderTable.ResolveMultiHeaderTable(Grid1.Columns);
            sb.Append("<meta http-equiv=\"Content-Type\" content=\"application/vnd.ms-excel;charset=utf-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            // One tr per header level; each entry is { rowspan, colspan, column, parent group } as
            // MultiHeaderTable built it.
            foreach (List<object[]> row in multiHeaderTable.MultiTable)
            {
                sb.Append("<tr>");
                foreach (object[] table in row)
                {
                    int rowspan = Convert.ToInt32(table[0]);
                    int colspan = Convert.ToInt32(table[1]);
                    GridColumn column = table[2] as GridColumn;
                    // Span attributes are written only when they differ from 1, and cells spanning
                    // several columns are centred over their children.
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
                    // Cell text is taken from the row's Values array at the leaf column's
                    // ColumnIndex.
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
        /// Flattens a FineUIPro column tree into header rows. Each cell is { rowspan, colspan,
        /// column, parent GroupField }. Example: A and G, where G groups B and H, and H groups C
        /// and D, gives rows [A rowspan 3, G colspan 3], [B rowspan 2, H colspan 2], [C, D] and
        /// Columns A, B, C, D.
        /// </summary>
        public class MultiHeaderTable
        {
            /// <summary>
            /// Header rows from the top down; a row's index equals the level ResolveMultiTable was
            /// given for it.
            /// </summary>
            public List<List<object[]>> MultiTable = new List<List<object[]>>();

            /// <summary>
            /// Leaf columns in left-to-right order, used as the export's data columns.
            /// </summary>
            public List<GridColumn> Columns = new List<GridColumn>();

            #region ResolveMultiHeaderTable
            /// <summary>
            /// Both lists are only appended to, so each instance should resolve one column set
            /// once.
            /// </summary>
            public void ResolveMultiHeaderTable(FineUIPro.GridColumnCollection columns)
            {
                List<object[]> row = new List<object[]>();
                foreach (FineUIPro.GridColumn column in columns)
                {
                    // Top-level cells start at span 1 with no parent; ResolveMultiTable raises
                    // spans afterwards.
                    row.Add(new object[] { 1, 1, column, null });
                }
                ResolveMultiTable(row, 0);
                ResolveColumns(row);
            }
            #endregion
            #region ResolveColumns
            private void ResolveColumns(List<object[]> row)
            {
                foreach (object[] obj in row)
                {
                    FineUIPro.GroupField groupColumn = obj[2] as FineUIPro.GroupField;
                    // A GroupField with children is descended into; one with no children counts as
                    // a leaf like any other column.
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
            /// Handles one header level. It sets each group's colspan to its child count, widens
            /// the group's ancestors, gathers all children into the next level, stores this row,
            /// and recurses while any children remain.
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
                        // Each ancestor gains childCount - 1 columns, since the group already
                        // filled one. In the example, when H with 2 children is reached at level
                        // 1, G at level 0 goes from colspan 2 to 3.
                        PlusColspan(level - 1, obj[3] as FineUIPro.GridColumn, groupColumn.Columns.Count - 1);

                        foreach (FineUIPro.GridColumn subColumn in groupColumn.Columns)
                        {
                            subRow.Add(new object[] { 1, 1, subColumn, groupColumn });
                        }
                    }
                }

                // The row is stored before recursing so deeper PlusColspan and PlusRowspan calls
                // can reach it by index.
                MultiTable.Add(row);

                if (subRow.Count > 0)
                {
                    // A new level below means every non-group cell at this level and above must
                    // stretch one row further.
                    PlusRowspan(level);
                    ResolveMultiTable(subRow, level + 1);
                }
            }
            #endregion
            #region PlusRowspan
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
                        // Group cells keep rowspan 1 because their children fill the rows beneath
                        // them.
                        continue;
                    }
                    obj[0] = Convert.ToInt32(obj[0]) + 1;
                }

                // In the example, B at level 1 rises to 2, and A at level 0, already 2, rises to
                // 3.
                PlusRowspan(level - 1);
            }
            #endregion
            #region PlusColspan
            /// <summary>
            /// Adds plusCount to the colspan of the entry at level whose column is parent, then
            /// repeats one level up with that entry's own parent; a level below 0 ends the walk.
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
            #endregion

        }
        #endregion
        #endregion
    }
}
