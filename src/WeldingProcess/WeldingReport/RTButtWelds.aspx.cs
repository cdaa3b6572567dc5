/*
 * Lists a project's RT butt welds in a paged grid, filtered by unit, installation and piping
 * class, and exports the loaded rows as an HTML table served as an .xls file. The query, paging,
 * page-size and sort handlers all call BindGrid, which rereads the three drop-downs and reruns the
 * stored procedure each time. Export rebinds the grid as one large page before walking its columns
 * and rows, so it depends on BindGrid having filled Grid1.Rows.
 */
using System;
using System.Data;
using System.Text;
using BLL;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public partial class RTButtWelds : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled only on the first request so that postbacks keep the chosen
            // filters; the grid itself is not bound until a query or grid event.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                //单位
                Base_UnitService.InitProjectUnitDropDownList(drpUnitId, true, this.CurrUser.LoginProjectId, "5", Resources.Lan.PleaseSelect);
                BLL.Project_InstallationService.InitInstallationDropDownList(drpInstallationId, true, this.CurrUser.LoginProjectId, Resources.Lan.PleaseSelect);
                Base_PipingClassService.InitPipingClassDropDownList(drpPipingClassId, true, Resources.Lan.PleaseSelect);
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The unit, installation and piping-class selections map to @unitId, @installationId
            // and @pipingClassId. A drop-down showing "null" yields a parameter with a null value,
            // which ADO.NET treats as not supplied, so the procedure's default applies.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@projectId", this.CurrUser.LoginProjectId));
            if (this.drpUnitId.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@unitId", this.drpUnitId.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@unitId", null));
            }
            if (this.drpInstallationId.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@installationId", this.drpInstallationId.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@installationId", null));
            }
            if (this.drpPipingClassId.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@pipingClassId", this.drpPipingClassId.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@pipingClassId", null));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // All matching rows come back at once, and only the current page is bound below.
            System.Data.DataTable tb = SQLHelper.GetDataTableRunProc("sp_rpt_RTButtWelds", parameter);
            // The total count is recorded before paging so the pager shows every page, e.g. 101
            // rows at 50 per page give 3 pages.
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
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
            this.BindGrid();
        }

        /// <summary>
        /// 分页下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The size is assigned before BindGrid so the next slice and the pager use it.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting only reruns the query and paging.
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
            // The file name is the title resource plus a generated name, URL-encoded in UTF-8 for
            // the header; the .xls suffix lets Excel open the HTML.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode(Resources.Lan.RTButtWelds + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Stops the page so nothing is written after the table.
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
            StringBuilder strHTMLBuilder = new StringBuilder();
            // A single page of 10000 rows from index 0 puts up to 10000 rows into grid.Rows, which
            // the loops below read; the grid keeps this page size after the export.
            grid.PageSize = 10000;
            grid.PageIndex = 0;
            this.BindGrid();
            strHTMLBuilder.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            strHTMLBuilder.Append(@"<table cellspacing=""0"" rules=""all"" border=""1"" style=""border-collapse:collapse;"">");
            //取出表格中的列
            strHTMLBuilder.Append("<tr>");
            // Header cells follow the order of grid.Columns so that the data cells line up under
            // them.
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
                    // For the row-number column, the text shown in the row's labNumber label is
                    // exported instead of the bound value.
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
