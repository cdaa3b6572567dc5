/*
 * Lists issued welding materials that were not returned in time and exports that list as an HTML
 * table in a .xls download. Page_Load fills the project drop-down from the current user's projects
 * and does a first BindGrid. Each later action (query button, paging, sorting, page size) changes
 * grid state and calls BindGrid again. BindGrid rebuilds the SQL from the current filter controls,
 * loads all matching rows and hands one page to Grid1. Export rebinds with a very large page size
 * so that the grid rows hold the whole result before they are written out.
 */
using AspNet = System.Web.UI.WebControls;
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Web;
using FineUIPro;
using BLL;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace FineUIPro.Web.WeldMat.ReleaseRecovery
{
    public partial class TimeOutNoReturn : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {                
                // Makes the page-size drop-down show the grid's starting size, so the two agree
                // before any change.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();

                this.drpProject.DataTextField = "ProjectCode";
                this.drpProject.DataValueField = "ProjectId";
                this.drpProject.DataSource = BLL.Base_ProjectService.GetProjectListByUserId(this.CurrUser.UserId, "1");
                
                this.drpProject.DataBind();
                // Adds a please-select entry to the drop-down. BindGrid treats the value "null" as
                // no project filter.
                Funs.FineUIPleaseSelect(this.drpProject);

                BindGrid();
            }
        }
        #endregion

        /// <summary>
        /// Grid1绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Base query: the welder and storeman confirmations must both be set. Then either the
            // record is still open (IsClose null or 0) and has been out longer than its type
            // allows, or it is closed with IsOnTime = 1. The allowed time is 720 minutes for '焊丝'
            // and 240 minutes for '焊条', counted from UsingDate to the database server's current
            // time. For example, a '焊条' record issued 300 minutes ago and still open is listed; at
            // 200 minutes it is not. Amount adds Amount and TwoAmount, each counted as 0 when
            // null.
            string strSql = @"SELECT project.ProjectCode, weld.WeldName,weld.WeldCode,weld.WeldSpec,
                                     wtype.WeldTypeName,welder.WED_Code,welder.WED_Name,m.UsingDate, team.TeamGroupName,unit.UnitName,
									 users.StoreName AS StoreMan,(ISNULL(m.Amount,0)+ ISNULL(m.TwoAmount,0)) AS Amount
                              FROM dbo.Weld_UsingMat m
                                   LEFT JOIN dbo.Weld_UsingPlan usingPlan ON usingPlan.UsingPlanId = m.UsingPlanId 
                                   LEFT JOIN dbo.Weld_RecycleMat r ON m.UsingMatId=r.UsingMatId
                                   LEFT JOIN dbo.Weld_WeldInfo weld ON weld.WeldId = m.WeldId
								   LEFT JOIN dbo.Weld_WeldType wtype ON wtype.WeldTypeId = weld.WeldTypeId
                                   LEFT JOIN dbo.Base_Project project ON project.ProjectId = m.ProjectId
                                   LEFT JOIN dbo.HJGL_BS_Welder welder ON welder.WED_ID=m.UsingMan
								   LEFT JOIN dbo.Base_TeamGroup team ON team.TeamGroupId = usingPlan.TeamGroupId
		                           LEFT JOIN dbo.Base_Unit unit ON unit.UnitId=usingPlan.UsingUnit
								   LEFT JOIN dbo.Weld_Storeman users ON users.StoremanId=m.StoreMan
                              WHERE  m.IsWelderConfirm=1 AND m.IsStoreManConfirm=1 
                                     AND (((m.IsClose IS NULL OR m.IsClose=0)
									 AND (CASE WHEN ((wtype.WeldTypeName='焊丝' AND  DATEDIFF(MINUTE ,m.UsingDate,GETDATE())>720) OR
									           (wtype.WeldTypeName='焊条' AND  DATEDIFF(MINUTE ,m.UsingDate,GETDATE())>240)) THEN 1
									      ELSE 0 END)=1)
                                      OR (m.IsClose =1 AND m.IsOnTime=1))";

            // Filters are appended as AND clauses after the closing parenthesis of the base
            // condition, so they narrow both branches of the OR. Each value goes in as a
            // parameter, not as SQL text.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (this.drpProject.SelectedValue != "null")
            {
                strSql += " AND m.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.drpProject.SelectedValue));
            }

            if (!string.IsNullOrEmpty(this.txtWeldName.Text.Trim()))
            {
                strSql += " AND weld.WeldName LIKE @WeldName";
                // Text filters are contains-matches: the trimmed input is wrapped in % wildcards,
                // so "12" matches "A12B".
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtUnitName.Text.Trim()))
            {
                strSql += " AND unit.UnitName LIKE @UnitName";
                listStr.Add(new SqlParameter("@UnitName", "%" + this.txtUnitName.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtWEDCode.Text.Trim()))
            {
                strSql += " AND welder.WED_Code LIKE @WED_Code";
                listStr.Add(new SqlParameter("@WED_Code", "%" + this.txtWEDCode.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtWEDName.Text.Trim()))
            {
                strSql += " AND welder.WED_Name LIKE @WED_Name";
                listStr.Add(new SqlParameter("@WED_Name", "%" + this.txtWEDName.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtStoreMan.Text.Trim()))
            {
                strSql += " AND users.StoreName LIKE @StoreName";
                listStr.Add(new SqlParameter("@StoreName", "%" + this.txtStoreMan.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtTeamGroupName.Text.Trim()))
            {
                strSql += " AND team.TeamGroupName LIKE @TeamGroupName";
                listStr.Add(new SqlParameter("@TeamGroupName", "%" + this.txtTeamGroupName.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtStarTime.Text))
            {
                strSql += " AND m.UsingDate >= @startTime";
                // Dates are passed as the picker's text, and both bounds are inclusive.
                listStr.Add(new SqlParameter("@startTime", this.txtStarTime.Text.Trim()));
            }

            if (!string.IsNullOrEmpty(this.txtEndTime.Text))
            {
                strSql += " AND m.UsingDate <= @endTime";
                listStr.Add(new SqlParameter("@endTime", this.txtEndTime.Text.Trim()));
            }
            // ORDER BY has to come last, after every optional filter has been appended.
            strSql += " ORDER BY project.ProjectCode,m.UsingDate";
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the full result size, so the pager can count pages. GetPagedDataTable
            // keeps only the rows for the current PageIndex and PageSize.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        #region 分页、排序
        /// <summary>
        /// Grid1页索引改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging, sorting and page-size changes only update grid state and rebind. The query
            // runs again each time with the current filter values.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            // Sort field and direction are stored on the grid before BindGrid, so the rebind runs
            // with the new values already set.
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        /// <summary>
        /// 分页下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        #endregion

        #region 查询
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnAnalyse_Click(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 导出按钮
        /// <summary>
        /// 超时未退库统计导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            this.Response.ClearContent();
            string fileName = Funs.GetNewFileName();
            // The file name is the report title plus Funs.GetNewFileName, URL-encoded as UTF-8 so
            // the Chinese title survives in the header. The body is an HTML table sent with a
            // spreadsheet content type.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("超时未退库统计" + fileName, Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = Encoding.UTF8;
            this.Response.Write(this.GetGridTableHtml(Grid1));
            // Response.End stops the request after the table is written, so no page markup follows
            // it.
            this.Response.End();
        }

        /// <summary>
        /// 获取表格内容方法
        /// </summary>
        /// <param name="grid">Grid控件</param>
        private string GetGridTableHtml(Grid grid)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");

            //导出Excel文件获取全部数据
            this.Grid1.PageSize = 100000;
            // PageSize 100000 with PageIndex 0 puts up to 100000 result rows into Grid1.Rows as
            // one page. Results beyond that count are not exported.
            this.Grid1.PageIndex = 0;
            this.BindGrid();
            sb.Append("<tr>");
            foreach (GridColumn column in grid.Columns)
            {
                // The header row uses each column's HeaderText in grid column order. The data
                // cells below follow the same order through ColumnIndex.
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");

            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Each cell is the row value's ToString output, written into the cell as is.
                    string html = row.Values[column.ColumnIndex].ToString();
                    sb.AppendFormat("<td>{0}</td>", html);
                }
                sb.Append("</tr>");
            }

            sb.Append("</table>");
            return sb.ToString();
        }
        #endregion
    }
}
