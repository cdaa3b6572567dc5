/*
 * Queries film records through the stored procedure HJGL_sp_FilmInfo, filtered by unit and a date
 * range, and shows them in a paged grid that can be exported as an HTML table saved with an .xls
 * name. The first request only fills the unit list; the grid stays empty until the query button is
 * pressed. Paging, page-size changes and the query button all run BindGrid, and the export rebinds
 * the grid with one large page before reading its rows, so the file holds the rows that match the
 * current filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using BLL;
using System.Text;
using System.Diagnostics;

namespace FineUIPro.Web.Welder
{
    public partial class FilmInfoQuery : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The unit list offers only units that appear as BSU_ID on at least one ISO
                // record; the distinct ids are joined to Base_Unit for their names.
                var units = from x in Funs.DB.HJGL_PW_IsoInfo.Select(x => x.BSU_ID).Distinct()
                            join y in Funs.DB.Base_Unit on x equals y.UnitId
                            select new { y.UnitId, y.UnitName };
                this.drpUnit.DataTextField = "UnitName";
                this.drpUnit.DataValueField = "UnitId";
                this.drpUnit.DataSource = units;
                this.drpUnit.DataBind();
                // BindGrid treats a selected value of "null" as no unit chosen.
                Funs.FineUIPleaseSelect(this.drpUnit);
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Each of the three parameters is added on every call, with a null value when its
            // control is empty, so the procedure always receives the same parameter set.
            if (this.drpUnit.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@unitId", this.drpUnit.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@unitId", null));
            }
            if (!string.IsNullOrEmpty(this.txtStartDate.Text.Trim()))
            {
                // Dates are passed as the trimmed text of the picker, not as DateTime values.
                listStr.Add(new SqlParameter("@date1", this.txtStartDate.Text.Trim()));
            }
            else
            {
                listStr.Add(new SqlParameter("@date1", null));
            }
            if (!string.IsNullOrEmpty(this.txtEndDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@date2", this.txtEndDate.Text.Trim()));
            }
            else
            {
                listStr.Add(new SqlParameter("@date2", null));
            }
            SqlParameter[] parameter = listStr.ToArray();
            Stopwatch watch = new Stopwatch();
            watch.Start();//开始监视代码运行时间
            DataTable tb = SQLHelper.GetDataTableRunProc("HJGL_sp_FilmInfo", parameter);
            // RecordCount is the procedure's row count before the grid's column filters are
            // applied.
            Grid1.RecordCount = tb.Rows.Count;

            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable newtb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = newtb;
            Grid1.DataBind();

            watch.Stop();//停止监视
            TimeSpan timespan = watch.Elapsed; //获取当前实例测量得出的总时间
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // PageIndex is set first because BindGrid builds the page from the grid's properties.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        /// <summary>
        /// 分页选择下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnQuery_Click(object sender, EventArgs e)
        {
            // The query button is the only handler here that first fills the grid.
            this.BindGrid();
        }

        #region 导出
        /// <summary>
        /// 导出按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // ClearContent drops any markup already buffered so the response body is only the
            // generated table.
            Response.ClearContent();
            var filename = Funs.GetNewFileName();
            // The file name is the text prefix plus Funs.GetNewFileName(), URL-encoded as UTF-8 so
            // non-ASCII characters survive in the header, with .xls appended after encoding.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("RT拍片信息" + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Response.End stops the page so nothing else is written after the table.
            Response.End();
        }

        /// <summary>
        /// 导出Grid数据为Excel格式
        /// </summary>
        /// <param name="grid">Grid控件</param>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder strHTML = new StringBuilder();
            // The meta tag declares UTF-8 so the program that opens the file reads non-ASCII text
            // correctly.
            strHTML.Append(
                "<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            strHTML.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            strHTML.Append("<tr>");

            // Rebinding with page size 100000 from page 0 puts all filtered rows, up to 100000,
            // into grid.Rows before they are read.
            Grid1.PageSize = 100000;
            Grid1.PageIndex = 0;
            BindGrid();

            foreach (GridColumn column in grid.Columns)
            {
                // Header cells come from each column's HeaderText, in column order.
                strHTML.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            strHTML.Append("</tr>");

            foreach (GridRow row in grid.Rows)
            {
                strHTML.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Each cell is the row's value at that column's index, written into the cell
                    // as it is.
                    string html = row.Values[column.ColumnIndex].ToString();
                    strHTML.AppendFormat("<td>{0}</td>", html);
                }

                strHTML.Append("</tr>");
            }

            strHTML.Append("</table>");

            return strHTML.ToString();
        }
        #endregion
    }
}
