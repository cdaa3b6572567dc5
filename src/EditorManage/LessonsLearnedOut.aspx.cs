/*
 * Shows lessons-learned records of all projects, each joined to its project's job number, in a
 * paged, sortable grid with an optional job-number substring filter. It also exports the rows as
 * an HTML table that Excel can open. BindGrid rebuilds the query from the text box on every call,
 * so paging, sorting, the dropdown handler and the export all use the current filter. The export
 * raises the page size so BindGrid binds every matching row, then writes the grid's columns and
 * rows directly to the response and ends it.
 */
using BLL;
using NPOI.HSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.EditorManage
{
    public partial class LessonsLearnedOut : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // First load only: syncs the page-size dropdown and binds; later requests rebind from
            // the handlers.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        /// <summary>
        /// 绑定数据源
        /// </summary>
        private void BindGrid()
        {
            // The left join keeps a record even when no project row matches, leaving
            // ProjectControl_JobNo null; WHERE 1=1 lets the optional condition be appended with
            // AND.
            string strSql = @"SELECT lessonsLearned.LessonsLearnedId, 
                                     lessonsLearned.EProjectId, 
                                     lessonsLearned.Id, 
                                     lessonsLearned.JobNo, 
                                     lessonsLearned.PostBy, 
                                     lessonsLearned.EntryDate, 
                                     lessonsLearned.AppliedDiscip, 
                                     lessonsLearned.Stage, 
                                     lessonsLearned.Keyword, 
                                     lessonsLearned.Description, 
                                     lessonsLearned.RootCause, 
                                     lessonsLearned.LessonLearned,
                                     eproject.ProjectControl_JobNo
                                FROM Editor_LessonsLearned as lessonsLearned left join Editor_EProject as eproject on eproject.EProjectId = lessonsLearned.EProjectId WHERE 1=1 ";

            List<SqlParameter> listStr = new List<SqlParameter>();

            // A blank or whitespace-only box adds no condition, so every record is listed.
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND eproject.ProjectControl_JobNo like @jobNo ";
                // Wrapping the text in % matches it anywhere in the job number: "123" matches both
                // "123-A" and "X1234".
                listStr.Add(new SqlParameter("@jobNo", "%" + this.txtJobNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The total is taken before paging so the pager counts every matching row.
            Grid1.RecordCount = table.Rows.Count;
            DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        #endregion        

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion
        protected void DropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any dropdown wired to this handler just re-runs the query with the current filter
            // text.
            this.BindGrid();
        }
        #region 导出功能
        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // ClearContent drops anything already buffered so the download holds only the table.
            HttpResponse response = this.Response;
            response.ClearContent();
            string filename = Funs.GetNewFileName();
            // The name is URL-encoded as UTF-8 so non-ASCII characters survive in the header; .xls
            // is appended after encoding.
            this.Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("LessonsLearned" + filename, System.Text.Encoding.UTF8) + ".xls");
            this.Response.ContentType = "application/excel";
            this.Response.ContentEncoding = System.Text.Encoding.UTF8;
            // Page 0 with a size of 100000 makes BindGrid put up to 100000 matching rows into
            // Grid1.Rows; GetGridTableHtml widens this further when there are more.
            Grid1.PageIndex = 0;
            Grid1.PageSize = 100000;
            this.BindGrid();
            this.Response.Write(GetGridTableHtml(Grid1));
            // End stops page processing here, so no page markup follows the table in the
            // downloaded file.
            this.Response.End();
        }

        /// <summary>
        /// 获取表格HTML
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            // Builds one header row from the column headers plus one row per bound grid row, as an
            // HTML table that Excel opens as a sheet.
            StringBuilder sb = new StringBuilder();
            // The page size is raised to the record count when that is larger, so the export
            // holds every row in the current sort order.
            grid.PageSize = Math.Max(grid.RecordCount, grid.PageSize);
            this.BindGrid();
            // The meta tag declares UTF-8 so Excel reads non-ASCII text correctly.
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");

            // 输出表头
            sb.Append("<tr>");
            foreach (GridColumn column in grid.Columns)
            {
                // Header text is written as it stands, without HTML encoding.
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");

            // 输出每一行
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Cells are read by each column's index, so row cells line up with the header
                    // cells column for column.
                    string rowValue = row.Values[column.ColumnIndex].ToString();
                    // Decoding first avoids double encoding. A stored "&amp;" becomes "&" and is
                    // written back as "&amp;", not "&amp;amp;".
                    sb.AppendFormat("<td>{0}</td>", HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(rowValue)));
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
        #endregion
    }
}
