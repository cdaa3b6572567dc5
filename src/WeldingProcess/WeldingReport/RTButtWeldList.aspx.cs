/*
 * Shows a project's RT butt-weld list in a paged grid and exports it as an HTML table that Excel
 * can open. Every refresh path goes through BindGrid: the query button, paging, page-size change,
 * sort and export. BindGrid rebuilds the stored-procedure parameters from the four filter
 * drop-downs on each call, so the grid always follows the current selections. The work-area list
 * depends on the installation and unit lists, so it is filled after them on first load and
 * refilled whenever either changes. Export widens the grid to a single 10000-row page, rebinds it,
 * and writes out its column headers and bound rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public partial class RTButtWeldList : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Drop-downs are filled only on the first request, because refilling them on a
            // postback would reset the user's filter selections.
            if (!IsPostBack)
            {
                // Nothing is bound here: the grid stays empty until a query, paging or sort event
                // calls BindGrid.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                //单位
                Base_UnitService.InitProjectUnitDropDownList(drpUnitId, true, this.CurrUser.LoginProjectId,"5", Resources.Lan.PleaseSelect);
                BLL.Project_InstallationService.InitInstallationDropDownList(drpInstallationId, true, this.CurrUser.LoginProjectId, Resources.Lan.PleaseSelect);
                // The work-area list is filled after the installation and unit lists because it is
                // filtered by their selected values, which on first load are whatever those
                // freshly filled lists select by default.
                BLL.Project_WorkAreaService.InitWorkAreaDropDownList(drpWorkAreaId, true, this.CurrUser.LoginProjectId, this.drpInstallationId.SelectedValue, this.drpUnitId.SelectedValue, string.Empty, Resources.Lan.PleaseSelect);
                Base_PipingClassService.InitPipingClassDropDownList(drpPipingClass, true, Resources.Lan.PleaseSelect);
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Parameters are rebuilt from the current selections on every call, and a drop-down
            // whose value is the string "null" is treated as no filter.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@projectId", this.CurrUser.LoginProjectId));
            if (this.drpInstallationId.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@installationId", this.drpInstallationId.SelectedValue));
            }
            else
            {
                // A parameter whose Value is C# null is sent by ADO.NET as if it were not
                // supplied, so the procedure falls back on its own default for this filter.
                listStr.Add(new SqlParameter("@installationId", null));
            }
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
            if (this.drpPipingClass.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@pipelineClassId", this.drpPipingClass.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@pipelineClassId", null));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The procedure returns every matching row, and paging is done afterwards in memory.
            System.Data.DataTable tb = SQLHelper.GetDataTableRunProc("sp_rpt_RTButtWeldList", parameter);
            // RecordCount takes the full row count before slicing so the pager can work out the
            // page total, e.g. 45 rows at page size 20 give 3 pages.
            Grid1.RecordCount = tb.Rows.Count;
            // GetPagedDataTable is given Grid1, whose page index and size the handlers below set
            // before they call BindGrid.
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
            // The new size is assigned before rebinding so both the slice and the pager use it;
            // the selector's value must parse as an integer.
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
            // Sorting reruns the full query and paging, and this handler applies no sort order of
            // its own.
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
            // Clears any buffered output so the download body holds only the generated table.
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // The file name is the localized report title plus a generated suffix, URL-encoded as
            // UTF-8 so non-ASCII characters survive in the header; the .xls extension makes Excel
            // open the HTML table.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode(Resources.Lan.RTButtWeldList + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Ending the response stops the page from writing its own markup after the table.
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
            // One page of 10000 rows at index 0, followed by a rebind, loads up to the first 10000
            // matching rows into grid.Rows, which is what the loops below read; the grid keeps
            // these settings afterwards.
            grid.PageSize = 10000;
            grid.PageIndex = 0;
            this.BindGrid();
            // The meta tag declares UTF-8 so Excel decodes non-ASCII headers and values correctly.
            strHTMLBuilder.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            strHTMLBuilder.Append(@"<table cellspacing=""0"" rules=""all"" border=""1"" style=""border-collapse:collapse;"">");
            //取出表格中的列
            strHTMLBuilder.Append("<tr>");
            // The header row has one cell per grid column in column order, so every data row below
            // lines up with it.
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
                    // Cell text comes from the row's bound values, indexed by the column's
                    // position.
                    string strValue = gr.Values[gc.ColumnIndex].ToString();
                    // For the row-number column, the exported text is taken from the labNumber
                    // label rendered in that row.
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

        /// <summary>
        /// Clearing first keeps old work areas from mixing with the new list, which is filtered by
        /// the new installation together with the currently selected unit.
        /// </summary>
        protected void drpInstallationId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.drpWorkAreaId.Items.Clear();
            if (this.drpInstallationId.SelectedValue != "null")
            {
                BLL.Project_WorkAreaService.InitWorkAreaDropDownList(drpWorkAreaId, true, this.CurrUser.LoginProjectId, this.drpInstallationId.SelectedValue, this.drpUnitId.SelectedValue, string.Empty,  Resources.Lan.PleaseSelect);
            }
            else
            {
                Funs.FineUIPleaseSelect(drpWorkAreaId, Resources.Lan.PleaseSelect);
            }
            // Resetting to "null" leaves the work-area filter unset, so BindGrid passes a null
            // work area until the user picks one again.
            this.drpWorkAreaId.SelectedValue = "null";
        }
        /// <summary>
        /// Works like the installation handler: a unit change refills the work areas filtered by
        /// both current selections and resets the work-area choice.
        /// </summary>
        protected void drpUnitId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.drpWorkAreaId.Items.Clear();
            if (this.drpUnitId.SelectedValue != "null")
            {
                BLL.Project_WorkAreaService.InitWorkAreaDropDownList(drpWorkAreaId, true, this.CurrUser.LoginProjectId, this.drpInstallationId.SelectedValue, this.drpUnitId.SelectedValue, string.Empty,Resources.Lan.PleaseSelect);
            }
            else
            {
                Funs.FineUIPleaseSelect(drpWorkAreaId, Resources.Lan.PleaseSelect);
            }
            this.drpWorkAreaId.SelectedValue = "null";
        }
    }
}
