/*
 * Shows the ISO comprehensive report for the logged-in project in a paged grid, and exports it as
 * an HTML table saved with an .xls name. Project, unit, work area, material and an optional
 * pipeline code feed the stored procedure sp_rpt_IsoCmprehensive through BindGrid, which every
 * query, paging, sizing, sorting and export action calls. The record count comes from the full
 * result, and the grid is bound to the table that GetPagedDataTable returns. Each dropdown uses
 * the value "null" for its please-select entry, and changing the unit rebuilds the work area list.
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
    public class IsoCmprehensive : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Grid Grid1;
        protected Toolbar Toolbar1;
        protected DropDownList drpUnitId;
        protected DropDownList drpWorkAreaId;
        protected DropDownList drpMaterialId;
        protected ToolbarFill ToolbarFill1;
        protected Button BtnAnalyse;
        protected Button btnOut;
        protected Toolbar Toolbar2;
        protected TextBox txtPipelineCode;
        protected ToolbarFill ToolbarFill2;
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
                // Aligns the page-size selector with the grid's own page size, so the first rebind
                // uses the size that is shown.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BLL.Base_UnitService.InitProjectUnitDropDownList(this.drpUnitId, true, this.CurrUser.LoginProjectId, "5", Resources.Lan.PleaseSelect);
                // Work areas are loaded for the unit selected on the line above.
                BLL.Project_WorkAreaService.InitWorkAreaDropDownList(drpWorkAreaId, true, this.CurrUser.LoginProjectId, string.Empty, this.drpUnitId.SelectedValue, string.Empty, Resources.Lan.PleaseSelect);
                // The material list does not depend on the unit, so a unit change leaves it and
                // its selection untouched.
                BLL.Base_MaterialService.InitMaterialDropDownList(drpMaterialId, true, Resources.Lan.PleaseSelect);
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
            // A value of "null" means no choice. The parameter is still added with a null value,
            // unlike the pipeline code, which is omitted when blank.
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
            // The material filter follows the same rule: its id when one is chosen, otherwise a
            // null-valued parameter.
            if (this.drpMaterialId.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@materialId", this.drpMaterialId.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@materialId", null));
            }
            // The text is trimmed before both the emptiness test and sending, so input made only
            // of spaces adds no filter.
            if (!string.IsNullOrEmpty(this.txtPipelineCode.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@pipelineCode", this.txtPipelineCode.Text.Trim()));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The full result of the procedure is counted before paging. For example, 45 rows at
            // page size 20 lets the pager show 3 pages.
            DataTable tb = SQLHelper.GetDataTableRunProc("sp_rpt_IsoCmprehensive", parameter);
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
            // Rebinding re-runs the stored procedure, because rows are not kept between postbacks.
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
            // Assumes every selector value parses as an integer. The new size is used by the
            // rebind on the next line.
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
            // Discards buffered output so that only the generated table reaches the client.
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // The localized report name plus a generated name is URL-encoded as UTF-8 for the
            // download header, and the body is HTML despite the .xls extension.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode(Resources.Lan.IsoCmprehensive + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            //调用导出方法
            Response.Write(GetGridTableHtml(Grid1));
            // Stops the response so the normal page rendering is not appended.
            Response.End();
        }

        /// <summary>
        /// 导出方法
        /// </summary>
        /// <param name="grid"></param>
        private string GetGridTableHtml(Grid grid)
        {
            // Setting page index 0 and page size 10000 before rebinding makes the grid hold that
            // many rows at once, so the export is not limited to the page on screen.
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
            // Column headers are written in grid column order, matching the cell order used for
            // each row below.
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
                    // Cells come from the row's value array at each column's index. The tfNumber
                    // column instead takes the text of the row's labNumber label.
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
            // Clears the old entries so work areas of the previous unit cannot stay selectable.
            this.drpWorkAreaId.Items.Clear();
            if (this.drpUnitId.SelectedValue != "null")
            {
                BLL.Project_WorkAreaService.InitWorkAreaDropDownList(drpWorkAreaId, true, this.CurrUser.LoginProjectId, string.Empty, this.drpUnitId.SelectedValue, string.Empty, Resources.Lan.PleaseSelect);
            }
            else
            {
                // With no unit chosen, the list is refilled through Funs.FineUIPleaseSelect rather
                // than the work area service.
                Funs.FineUIPleaseSelect(drpWorkAreaId, Resources.Lan.PleaseSelect);
            }
            // Resetting to "null" keeps BindGrid from filtering by a work area that belongs to
            // another unit.
            this.drpWorkAreaId.SelectedValue = "null";
        }
    }
}
