/*
 * Shows the detection analysis report for the logged-in project as a paged grid, and exports it as
 * an HTML table that Excel can open. Every query, page change, page-size change, sort and export
 * goes through BindGrid. BindGrid sends the project, unit, work area and optional pipeline code to
 * the stored procedure sp_rpt_DetectionAnalyze, sets the grid's record count from the full result,
 * and binds the table that GetPagedDataTable returns. Choosing a unit rebuilds the work area list,
 * and the value "null" marks the please-select entry in both dropdowns.
 */
using BLL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;
using System.Text;

namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public class DetectionAnalyze : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Grid Grid1;
        protected Toolbar Toolbar1;
        protected DropDownList drpUnitId;
        protected DropDownList drpWorkAreaId;
        protected TextBox txtPipelineCode;
        protected ToolbarFill ToolbarFill1;
        protected Button BtnAnalyse;
        protected Button btnOut;
        protected System.Web.UI.WebControls.Label labNumber;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Shows the grid's configured page size in the selector, so the two agree before
                // the user changes either one.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BLL.Base_UnitService.InitProjectUnitDropDownList(this.drpUnitId, true, this.CurrUser.LoginProjectId, "5", Resources.Lan.PleaseSelect);
                // The work area list is loaded with the unit selection made on the line above, so
                // both lists start consistent.
                BLL.Project_WorkAreaService.InitWorkAreaDropDownList(drpWorkAreaId, true, this.CurrUser.LoginProjectId, string.Empty, this.drpUnitId.SelectedValue, string.Empty, Resources.Lan.PleaseSelect);
            }
        }

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@projectId", this.CurrUser.LoginProjectId));
            // The string "null" is the please-select value. In that case the parameter is still
            // added, but with a null value; a chosen unit is sent as its id.
            if (this.drpUnitId.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@unitId", this.drpUnitId.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@unitId", null));
            }
            if (this.drpWorkAreaId.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@workAreaId", this.drpWorkAreaId.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@workAreaId", null));
            }
            // Unlike the dropdown filters, the pipeline code parameter is left out entirely when
            // the box is blank or whitespace. A filled value is sent trimmed.
            if (!string.IsNullOrEmpty(this.txtPipelineCode.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@pipelineCode", this.txtPipelineCode.Text.Trim()));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The procedure returns every matching row. The count is taken from this full table
            // before paging, so the pager sees the true total: for example, 230 rows at page size
            // 20 gives 12 pages.
            DataTable tb = SQLHelper.GetDataTableRunProc("sp_rpt_DetectionAnalyze", parameter);
            this.Grid1.RecordCount = tb.Rows.Count;
            DataTable ftb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = ftb;
            Grid1.DataBind();
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The whole query is re-run on every page change, because no result is kept between
            // requests.
            this.BindGrid();
        }
        #endregion

        #region 分页条数
        /// <summary>
        /// 分页条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 relies on the selector holding only numeric values. The new size
            // takes effect in the rebind that follows.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        #endregion
        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnAnalyse_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 导出数据
        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Clears any buffered page output so the response body holds only the exported table.
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // The file name joins the localized report name with a generated name and is
            // URL-encoded as UTF-8 for the header. It ends in .xls even though the body is HTML.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode(Resources.Lan.DetectionAnalyze + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            //调用导出方法
            Response.Write(GetGridTableHtml(Grid1));
            // Ends the response so no page markup is written after the table.
            Response.End();
        }

        /// <summary>
        /// 导出方法
        /// </summary>
        /// <param name="grid"></param>
        private string GetGridTableHtml(Grid grid)
        {
            // Rebinds the grid at page index 0 with a page size of 10000, so the export covers
            // that many rows in one pass rather than only the page on screen.
            StringBuilder strHtml = new StringBuilder();
            //绑定表格
            grid.PageSize = 10000;
            grid.PageIndex = 0;
            this.BindGrid();
            strHtml.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            //拼接Html
            strHtml.Append(@"<table cellspacing=""0"" rules=""all"" border=""1"" style=""border-collapse:collapse;"">");
            //拼接表头
            strHtml.Append(@"<tr>");
            // Header cells follow grid column order, and the body loop below uses the same order,
            // so values stay under their headers.
            foreach (GridColumn column in grid.Columns)
            {
                strHtml.AppendFormat(@"<td>{0}</td>", column.HeaderText);
            }
            strHtml.Append(@"</tr>");
            //拼接内容行
            foreach (GridRow row in grid.Rows)
            {
                strHtml.Append(@"<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Each cell is read from the row's value array at the column's index. For the
                    // tfNumber column, the text of the labNumber label found in that row replaces
                    // the raw value.
                    string html = ((object[])row.Values)[column.ColumnIndex].ToString();
                    if (column.ColumnID == "tfNumber")
                    {
                        System.Web.UI.WebControls.Label labType = row.FindControl("labNumber") as System.Web.UI.WebControls.Label;
                        html = labType.Text;
                    }
                    strHtml.AppendFormat(@"<td>{0}</td>", html);
                }
                strHtml.Append(@"</tr>");
            }
            strHtml.Append(@"</table>");
            //返回客户端
            return strHtml.ToString();
        }
        #endregion

        protected void drpUnitId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The old work areas are cleared first so that entries from the previous unit do not
            // remain.
            this.drpWorkAreaId.Items.Clear();
            if (this.drpUnitId.SelectedValue != "null")
            {
                BLL.Project_WorkAreaService.InitWorkAreaDropDownList(drpWorkAreaId, true, this.CurrUser.LoginProjectId, string.Empty, this.drpUnitId.SelectedValue, string.Empty, Resources.Lan.PleaseSelect);
            }
            else
            {
                // When the please-select unit is chosen, the list is refilled through
                // Funs.FineUIPleaseSelect instead of the work area service.
                Funs.FineUIPleaseSelect(drpWorkAreaId, Resources.Lan.PleaseSelect);
            }
            // Forces the please-select entry, so BindGrid sends a null work area until the user
            // picks one for the new unit.
            this.drpWorkAreaId.SelectedValue = "null";
        }
    }
}
