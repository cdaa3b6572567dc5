/*
 * Report page that runs the stored procedure sp_rpt_MediaComprehensive for the logged-in project
 * and shows one page of the result in Grid1. The rows can be narrowed by unit, work area and
 * medium. Paging, page-size changes, sorting and the query button all call BindGrid, which reads
 * the three drop-downs again on every call, so the filters live only in the controls' posted
 * state. The unit list drives the work-area list through drpUnitId_SelectedIndexChanged. Export
 * rebinds the grid with a large page size and streams its rows as an HTML table that Excel can
 * open.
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
    public partial class MediaComprehensive : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled only on the first request; on postbacks the controls keep their
            // items and selections, and refilling them here would reset the user's choices.
            if (!IsPostBack)
            {
                // Starts the page-size selector at the grid's configured size so the two agree
                // before any paging happens.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                Base_UnitService.InitProjectUnitDropDownList(drpUnitId, true, this.CurrUser.LoginProjectId, "5", Resources.Lan.PleaseSelect);
                // Work areas are loaded for whatever unit is selected right after the unit list is
                // filled, and are refilled later whenever the unit changes.
                Project_WorkAreaService.InitWorkAreaDropDownList(drpWorkAreaId, true, this.CurrUser.LoginProjectId, string.Empty, drpUnitId.SelectedValue, string.Empty, Resources.Lan.PleaseSelect);
                Base_MediumService.InitMediumDropDownList(drpMediumId, true, Resources.Lan.PleaseSelect);
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The list always gets four parameters in the same order: project, unit, work area,
            // medium.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@projectId", CurrUser.LoginProjectId));
            // BLL.Const._Null is the value of the please-select item; any other selection becomes
            // a filter value.
            if (drpUnitId.SelectedValue != BLL.Const._Null)
            {
                listStr.Add(new SqlParameter("@unitId", drpUnitId.SelectedValue));
            }
            else
            {
                // With no unit chosen the parameter is still added, with a null value, so every
                // call passes the same set of parameter names.
                listStr.Add(new SqlParameter("@unitId", null));
            }
            if (drpWorkAreaId.SelectedValue != BLL.Const._Null)
            {
                listStr.Add(new SqlParameter("@workAreaId", drpWorkAreaId.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@workAreaId", null));
            }
            if (drpMediumId.SelectedValue != BLL.Const._Null)
            {
                listStr.Add(new SqlParameter("@mediumId", drpMediumId.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@mediumId", null));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The full result is fetched on every bind, including plain page changes.
            DataTable tb = SQLHelper.GetDataTableRunProc("sp_rpt_MediaComprehensive", parameter);
            // RecordCount is set from the whole result before GetPagedDataTable receives the grid
            // and the full table, so the pager can count every row even though only one page is
            // bound.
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
            // The selector's values must parse as integers for Convert.ToInt32; the new size takes
            // effect in the rebind that follows.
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
            // Sorting only rebinds with the current filters; no sort field is read in this
            // handler.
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
            // Clears any buffered page output so the download body holds only the generated table.
            Response.ClearContent();
            string filename = Funs.GetNewFileName();
            // The name is the localized report title plus a name from Funs.GetNewFileName,
            // URL-encoded as UTF-8 so non-ASCII title text survives in the header.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode(Resources.Lan.MediaComprehensive + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Response.End stops the page here, so the normal page markup is not appended to the
            // file.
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
            // Widens the page to 10000 rows at index 0 and rebinds, so the export holds up to the
            // first 10000 rows rather than only the page on screen.
            grid.PageSize = 10000;
            grid.PageIndex = 0;
            BindGrid();
            strHtml.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            strHtml.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            strHtml.Append("<tr>");
            // Header cells follow grid column order, and each data row walks the same columns, so
            // headers and values line up.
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
                    // The tfNumber column's shown text is read from the labNumber label inside the
                    // row instead of from Values.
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

        #region 单位改变刷新作业区
        /// <summary>
        /// 单位改变刷新作业区
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpUnitId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Old work areas are removed first so entries from the previously chosen unit never
            // linger.
            this.drpWorkAreaId.Items.Clear();
            if (this.drpUnitId.SelectedValue != BLL.Const._Null)
            {
                Project_WorkAreaService.InitWorkAreaDropDownList(drpWorkAreaId, true, this.CurrUser.LoginProjectId, string.Empty, drpUnitId.SelectedValue, string.Empty, Resources.Lan.PleaseSelect);
            }
            else
            {
                // With no unit chosen, only the please-select item is added, so no work area can
                // be picked without a unit.
                BLL.Funs.FineUIPleaseSelect(this.drpWorkAreaId, Resources.Lan.PleaseSelect);
            }
            // Resetting to _Null makes the next BindGrid send a null work area instead of one left
            // over from another unit.
            this.drpWorkAreaId.SelectedValue = BLL.Const._Null;
        }
        #endregion
    }
}
