/*
 * Lists punch records, each joined to its project's job number, in a paged grid filtered by a
 * job-number fragment and two dropdowns, and exports the filtered rows as an Excel download built
 * from an HTML table. Every handler (paging, page size, sort, dropdown change, export) first
 * changes grid state and then calls BindGrid. BindGrid rebuilds the query from the current filter
 * controls each time, so filters carry across postbacks without separate stored state. For export,
 * the grid is widened to a single page that holds every matching row before it is rendered.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FineUIPro;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.EditorManage
{
    public partial class PunchEditorOut : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Dropdowns are filled and the grid is bound only on first load, so rebinding the
            // dropdowns on a postback cannot reset the user's selections.
            if (!IsPostBack)
            {
                drpDiscipline.DataValueField = "ConstId";
                drpDiscipline.DataTextField = "ConstText";
                drpDiscipline.DataSource = ConstService.GetConstListByGroupId("PunchDetails-Discipline");
                drpDiscipline.DataBind();
                Funs.FineUIPleaseSelectPunshDiscipline(drpDiscipline);

                drpClass.DataValueField = "ConstId";
                drpClass.DataTextField = "ConstText";
                drpClass.DataSource = ConstService.GetConstListByGroupId("Resourses-Class");
                drpClass.DataBind();
                Funs.FineUIPleaseSelectPunshClass(drpClass);

                // Matches the page-size dropdown to the grid's configured page size so the two
                // agree on first display.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }

        #region 数据绑定
        private void BindGrid()
        {
            // WHERE 1=1 lets each optional filter below be appended with a leading AND, whichever
            // ones apply. The left join keeps punches that have no project, but their job number
            // is null, so they drop out once a job-number filter is used.
            string strSql = @"SELECT punch.PunchId, punch.EProjectId,punch.DisciplineId, 
                                     punch.DisciplineName, punch.ClassId, punch.ClassName, 
                                     punch.TagNo, punch.RespUnitPerson, punch.ResiedById, 
                                     punch.ResiedByName, punch.PlanedFinishDate, punch.CTECheckerId, 
                                     punch.CTECheckerName, punch.CTECheckDate, punch.OwnerCheckerId, 
                                     punch.Description, punch.Remark,eproject.ProjectControl_JobNo
                                FROM Editor_Punch as punch 
                                left join Editor_EProject as eproject on eproject.EProjectId = punch.EProjectId 
                                WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND eproject.ProjectControl_JobNo like @jobNo ";
                // Wrapping the text in % gives a contains match, so "123" becomes "%123%". Passing
                // it as a parameter keeps the user's text out of the SQL string.
                listStr.Add(new SqlParameter("@jobNo", "%" + txtJobNo.Text.Trim() + "%"));
            }

            // The filter is skipped when the selected value is the literal string "null".
            if (this.drpDiscipline.SelectedValue != "null")
            {
                strSql += " AND DisciplineId=@DisciplineId ";
                listStr.Add(new SqlParameter("@DisciplineId", this.drpDiscipline.SelectedValue));
            }

            if (this.drpClass.SelectedValue != "null")
            {
                strSql += " AND ClassId=@ClassId ";
                listStr.Add(new SqlParameter("@ClassId", this.drpClass.SelectedValue));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full result before GetPagedDataTable receives the
            // grid, so the pager counts all matching rows rather than one page.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

        }
        #endregion

        #region 分页
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort settings are stored on the grid, and BindGrid passes the grid to
            // GetPagedDataTable.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        protected void DropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Clears buffered output so only the exported table goes into the download.
            Response.ClearContent();
            string name = Funs.GetNewFileName();
            // The file name is "Punch" plus GetNewFileName, URL-encoded as UTF-8 for the header,
            // with an .xls extension.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("Punch" + name, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = Encoding.UTF8;
            // Starts at the first page with room for up to 100000 rows, so the bind below loads
            // the result as one page.
            Grid1.PageIndex = 0;
            Grid1.PageSize = 100000;
            this.BindGrid();
            Response.Write(GetGridTableHtml(Grid1));
            // Ends the response so the page's normal markup is not appended to the file.
            Response.End();
        }

        /// <summary>
        /// 获取表格导出的HTML
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            // Raises the page size to RecordCount when that is larger, so 120000 records against a
            // size of 100000 gives 120000 and the rebind puts every row into grid.Rows.
            grid.PageSize = Math.Max(grid.RecordCount, grid.PageSize);
            this.BindGrid();
            // Declares the content as UTF-8 so Excel reads the HTML table's text correctly.
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append(@"<table cellspacing=""0"" rules=""all"" border=""1"" style=""border-collapse:collapse;"">");

            sb.Append("<tr>");

            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat(@"<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");

            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Each cell is read from the row's value array at the column's ColumnIndex and
                    // written as-is.
                    string tdValue = ((object[])row.Values)[column.ColumnIndex].ToString();
                    sb.AppendFormat(@"<td>{0}</td>", tdValue);
                }
                sb.Append("</tr>");
            }
            sb.Append(@"</table>");

            return sb.ToString();
        }
    }
}
