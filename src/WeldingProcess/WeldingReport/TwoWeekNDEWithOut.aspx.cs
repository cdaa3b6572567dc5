/*
 * Shows a two-week rolling table for a chosen end date in a paged grid, with export to an .xls
 * file. BindGrid requires the date and runs the stored procedure with it and the project. It then
 * binds the current page and retitles grid columns 3 to 16 with the fourteen days ending on that
 * date. Paging, page-size changes, queries and export all route through BindGrid, so the date
 * headers are recomputed each time.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BLL;
using System.Data;

namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public partial class TwoWeekNDEWithOut : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The date defaults to today on first load only, so postbacks keep the user's date;
            // the grid stays empty until a query.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.txtDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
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
            // The date is mandatory: when it is blank, a warning is shown and the method returns
            // before querying, which leaves the grid as it was.
            if (!string.IsNullOrEmpty(this.txtDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@Date", this.txtDate.Text.Trim()));
            }
            else
            {
                ShowNotify(Resources.Lan.SelectEndDate, MessageBoxIcon.Warning);
                return;
            }
            listStr.Add(new SqlParameter("@projectId", this.CurrUser.LoginProjectId));
            SqlParameter[] parameter = listStr.ToArray();
            // The full result set is fetched, and RecordCount records its size before
            // GetPagedDataTable slices out the current page.
            DataTable tb = SQLHelper.GetDataTableRunProc("TwoWeekNDEWithOut", parameter);
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
            // This is the same trimmed text that went to the procedure, parsed here to label the
            // day columns.
            DateTime oIndtm = Convert.ToDateTime(this.txtDate.Text.Trim());
            // Columns 3 to 16 hold fourteen consecutive days ending at the chosen date, formatted
            // MM-dd. Column 16 is the date itself and column 3 is thirteen days earlier, e.g. for
            // day D, column 10 shows D minus 6, so the grid needs at least 17 columns.
            this.Grid1.Columns[16].HeaderText = string.Format("{0:MM-dd}", oIndtm);
            this.Grid1.Columns[15].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-1));
            this.Grid1.Columns[14].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-2));
            this.Grid1.Columns[13].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-3));
            this.Grid1.Columns[12].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-4));
            this.Grid1.Columns[11].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-5));
            this.Grid1.Columns[10].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-6));
            this.Grid1.Columns[9].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-7));
            this.Grid1.Columns[8].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-8));
            this.Grid1.Columns[7].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-9));
            this.Grid1.Columns[6].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-10));
            this.Grid1.Columns[5].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-11));
            this.Grid1.Columns[4].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-12));
            this.Grid1.Columns[3].HeaderText = string.Format("{0:MM-dd}", oIndtm.AddDays(-13));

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
            this.BindGrid();
        }

        /// <summary>
        /// 分页下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The size is set before rebinding so the pager and the slice use it.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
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
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // The file name is a fixed title plus a generated suffix, URL-encoded in UTF-8 so it
            // survives in the header.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("积压焊口两周滚动统计" + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Ends the response so no page markup follows the table.
            Response.End();
        }

        /// <summary>
        /// 获取表格html格式
        /// 功能：将表格转化为html格式字符串
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            System.Text.StringBuilder strHTMLBuilder = new System.Text.StringBuilder();
            // A single 10000-row page at index 0 loads up to 10000 rows into grid.Rows. The rebind
            // also refreshes the date headers that the header loop below exports.
            grid.PageSize = 10000;
            grid.PageIndex = 0;
            this.BindGrid();
            strHTMLBuilder.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            strHTMLBuilder.Append(@"<table cellspacing=""0"" rules=""all"" border=""1"" style=""border-collapse:collapse;"">");
            //取出表格中的列
            strHTMLBuilder.Append("<tr>");
            foreach (GridColumn gc in grid.Columns)
            {
                strHTMLBuilder.AppendFormat("<td>{0}</td>", gc.HeaderText);
            }
            strHTMLBuilder.Append("</tr>");
            foreach (GridRow gr in grid.Rows)
            {
                strHTMLBuilder.Append("<tr>");
                foreach (GridColumn gc in grid.Columns)
                {
                    string strValue = gr.Values[gc.ColumnIndex].ToString();
                    // The row-number column exports the text of the row's labNumber label instead
                    // of the bound value.
                    if (gc.ColumnID == "tfNumber")
                    {
                        System.Web.UI.WebControls.Label lbl = gr.FindControl("labNumber") as System.Web.UI.WebControls.Label;
                        strValue = lbl.Text;
                    }
                    strHTMLBuilder.AppendFormat("<td>{0}</td>", strValue);
                }
                strHTMLBuilder.Append("</tr>");
            }
            strHTMLBuilder.Append("</table>");
            return strHTMLBuilder.ToString();
        }
        #endregion
    }
}
