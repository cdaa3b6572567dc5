/*
 * Report page that runs the stored procedure sp_rpt_NDEWithOut for the logged-in project and shows
 * the rows in a paged Grid1. The rows can be narrowed to one installation. Paging, page-size
 * changes, sorting and the query button all call BindGrid, which reads drpInstallationId again
 * each time. Export rebinds with a page size of 10000 and writes the grid's columns and rows as an
 * HTML table sent as an .xls download.
 */
using BLL;
using FineUIPro;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using System.Web;

namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public partial class NDEWithOut : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled only on first load so postbacks keep the user's installation
            // choice.
            if (!IsPostBack)
            {
                // The page-size selector starts at the grid's configured size.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                Project_InstallationService.InitInstallationDropDownList(drpInstallationId, true, this.CurrUser.LoginProjectId, Resources.Lan.PleaseSelect);
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The project id is always passed; the installation is the only optional filter.
            listStr.Add(new SqlParameter("@projectId", CurrUser.LoginProjectId));
            if (this.drpInstallationId.SelectedValue != BLL.Const._Null)
            {
                listStr.Add(new SqlParameter("@installationId", drpInstallationId.SelectedValue));
            }
            else
            {
                // The please-select item (Const._Null) still sends the parameter, with a null
                // value, rather than leaving it out.
                listStr.Add(new SqlParameter("@installationId", null));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The whole result is fetched on every bind, page changes included.
            DataTable tb = SQLHelper.GetDataTableRunProc("sp_rpt_NDEWithOut", parameter);
            // The total row count is set from the full table before GetPagedDataTable receives the
            // grid and that table, so the pager can count all rows.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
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
            BindGrid();
        }

        /// <summary>
        /// 分页选择 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selector values must parse as integers; the new size applies in the rebind.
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
            // Sorting rebinds with the current filter only; no sort field is read here.
            BindGrid();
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
            BindGrid();
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Clears buffered output so the file holds only the generated table.
            Response.ClearContent();
            string filename = Funs.GetNewFileName();
            // The file name is the localized title plus Funs.GetNewFileName, URL-encoded as UTF-8.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode(Resources.Lan.NDEWithOut + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Ends the response so no page markup follows the table in the file.
            Response.End();
        }

        /// <summary>
        /// 输出Grid内容至Excel
        /// </summary>
        /// <param name="grid">Grid控件</param>
        /// <returns>Table的HTML</returns>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder strHtml = new StringBuilder();
            // Up to 10000 rows starting at index 0 are bound for the export, in place of the page
            // on screen.
            grid.PageSize = 10000;
            grid.PageIndex = 0;
            BindGrid();
            strHtml.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            strHtml.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            strHtml.Append("<tr>");
            // Header cells come from HeaderText in column order, matching the order of the data
            // cells below.
            foreach (GridColumn gc in grid.Columns)
            {
                strHtml.AppendFormat("<td>{0}</td>", gc.HeaderText);
            }

            strHtml.Append("</tr>");
            foreach (GridRow gr in grid.Rows)
            {
                strHtml.Append("<tr>");
                foreach (GridColumn gc1 in grid.Columns)
                {
                    string renderValue = gr.Values[gc1.ColumnIndex].ToString();
                    // The tfNumber value is taken from the labNumber label in that row rather than
                    // from Values.
                    if (gc1.ColumnID == "tfNumber")
                    {
                        renderValue = (gr.FindControl("labNumber") as System.Web.UI.WebControls.Label).Text;
                    }
                    strHtml.AppendFormat("<td>{0}</td>", renderValue);
                }
                strHtml.Append("</tr>");
            }
            strHtml.Append("</table>");
            return strHtml.ToString();
        }
        #endregion
    }
}
