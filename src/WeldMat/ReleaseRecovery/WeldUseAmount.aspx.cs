/*
 * Reports weld-material usage by running the stored procedure sp_Weld_ReleaseRecovery with
 * project, weld name and date-range filters. It can also export the grid as an HTML table that
 * Excel can open. The grid stays empty until the query button is pressed; after that, paging,
 * sorting and page-size changes rerun the same procedure with the current filter values. Export
 * rebinds the grid with a page size of 100000, so the file holds up to that many rows instead of
 * only the visible page.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace FineUIPro.Web.WeldMat.ReleaseRecovery
{
    public partial class WeldUseAmount : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the project list is prepared on first load; no data is bound until
            // BtnAnalyse_Click runs.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                //项目
                this.drpProject.DataTextField = "ProjectCode";
                this.drpProject.DataValueField = "ProjectId";
                this.drpProject.DataSource = Base_ProjectService.GetProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProject.DataBind();
                // BindGrid treats the value "null" of the please-select entry as no project.
                Funs.FineUIPleaseSelect(this.drpProject);
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            string sqlstr = "sp_Weld_ReleaseRecovery";
            // Every parameter is added on each call, with null for a blank filter, so the
            // parameter list is always the same.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (this.drpProject.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@ProjectId", this.drpProject.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@ProjectId", null));
            }

            if (!string.IsNullOrEmpty(this.txtWeldName.Text.Trim()))
            {
                // The weld name is wrapped in % before it is passed; for example, "E43" is sent as
                // "%E43%".
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim() + "%"));
            }
            else
            {
                listStr.Add(new SqlParameter("@WeldName", null));
            }
            if (!string.IsNullOrEmpty(this.txtStarTime.Text))
            {
                // Dates are parsed with Convert.ToDateTime under the server's culture, and a blank
                // picker sends null.
                listStr.Add(new SqlParameter("@StartDate", Convert.ToDateTime(this.txtStarTime.Text.Trim())));
            }
            else
            {
                listStr.Add(new SqlParameter("@StartDate", null));
            }

            if (!string.IsNullOrEmpty(this.txtEndTime.Text))
            {
                listStr.Add(new SqlParameter("@EndDate", Convert.ToDateTime(this.txtEndTime.Text.Trim())));
            }
            else
            {
                listStr.Add(new SqlParameter("@EndDate", null));
            }
            // WeldSpec is never filtered from this page, and IsTeamGroup is always sent as "1".
            listStr.Add(new SqlParameter("@WeldSpec", null));
            listStr.Add(new SqlParameter("@IsTeamGroup", "1"));
            SqlParameter[] parmStr = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunProc(sqlstr, parmStr);
            // RecordCount holds all returned rows for the pager, and GetPagedDataTable then keeps
            // only the current page.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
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
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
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
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region DDL页码index改变事件
        /// <summary>
        /// DDL页码index改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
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

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Clears buffered output so only the exported table is sent.
            Response.ClearContent();
            string filename = Funs.GetNewFileName();
            // The file name is the prefix plus Funs.GetNewFileName(), URL-encoded as UTF-8 so the
            // Chinese text survives in the header, with .xls appended.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("焊材用量统计(按班组)" + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Ends the response so the rest of the page is not rendered into the file.
            Response.End();
        }

        /// <summary>
        ///  HTML编码控件
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            // The meta tag tells Excel to read the HTML as UTF-8.
            sb.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            sb.Append(@"<table cellspacing=""0"" rules=""all"" border=""1"" style=""border-collapse:collapse;"">");

            sb.Append(@"<tr>");
            // Rebinds Grid1 on page 0 with a page size of 100000, so grid.Rows holds up to that
            // many rows before the table is written.
            this.Grid1.PageSize = 100000;
            this.Grid1.PageIndex = 0;
            this.BindGrid();
            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat(@"<td>{0}</td>", column.HeaderText);
            }
            sb.Append(@"</tr>");



            foreach (GridRow row in grid.Rows)
            {
                sb.Append(@"<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Each cell takes the row's value at the column's index, so values line up
                    // under the headers in grid column order.
                    string html = row.Values[column.ColumnIndex].ToString();
                    sb.AppendFormat(@"<td>{0}</td>", html);
                }
                sb.Append(@"</tr>");
            }

            sb.Append(@"</table>");
            return sb.ToString();
        }


        #endregion

    }
}
