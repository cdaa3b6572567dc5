/*
 * Lets the user pick a project from a paged, sortable grid and records the choice in a long-lived
 * cookie. BindGrid runs one parameterized query over open projects whose ids appear in the user's
 * project-id string, adds optional code and name filters, and binds just the current page. Query,
 * paging, page-size and sort handlers each change the grid's state first and then call BindGrid
 * again. Double-clicking a row writes that row's id to the SelectProject cookie and closes the
 * dialog with a postback to its parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using BLL;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class SelectProject : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The grid is bound before any row is pre-selected, so the id passed in the query
                // string can match a loaded row.
                this.BindGrid();
                string projectId = Request.QueryString["projectId"];
                if (projectId != null)
                {
                    // Marks the caller's current project as selected; the check is only for null,
                    // so an empty projectId is still assigned.
                    this.Grid1.SelectedRowIDArray = new string[] { projectId };
                }
            }
        }

        /// <summary>
        /// 表单查询数据绑定datatable
        /// </summary>
        private void BindGrid()
        {
            // The user's permitted project ids arrive as one string, which the query below
            // searches with CHARINDEX.
            string strProjectIds = Base_ProjectService.GetStrProjectIds(this.CurrUser.UserId, "False");
            // CHARINDEX(p.ProjectId, @ProjectIds) > 0 keeps any project whose id occurs anywhere
            // in that string, and IsClosed = 0 drops closed projects.
            string strSql = @"select P.*,t.ProjectTypeName 
                              from Base_Project p
                                   LEFT JOIN dbo.Base_ProjectType t ON t.ProjectTypeId = p.ProjectTypeId  
                              where IsClosed=0  AND CHARINDEX(p.ProjectId,@ProjectIds)>0  ";
            List<SqlParameter> listStr = new List<SqlParameter>
            {
                new SqlParameter("@ProjectIds", strProjectIds)
            };
            // Each filter is added only when its box has text, and it is wrapped in % on both
            // sides for a contains match, so a code box holding 01 matches both 0105 and A010.
            if (!String.IsNullOrEmpty(this.txtProjectCode .Text))
            {
                strSql += " and ProjectCode LIKE  @ProjectCode";
                listStr.Add(new SqlParameter("@ProjectCode", "%" + this.txtProjectCode .Text.Trim() + "%"));
            }

            if (!String.IsNullOrEmpty(this.txtProjectName.Text))
            {
                strSql += " and ProjectName LIKE  @ProjectName";
                listStr.Add(new SqlParameter("@ProjectName", "%" + this.txtProjectName.Text.Trim() + "%"));
            }

           

            // This base order is applied in SQL, before paging.
            strSql += " order by ProjectCode";

            SqlParameter[] parameter = listStr.ToArray();

            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full result, before paging, so the pager shows the total
            // number of pages rather than only the rows of one page.
            Grid1.RecordCount = table.Rows.Count;

            // GetPagedDataTable is given the grid so it can cut the full table down to the rows of
            // the current page.
            DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 选择项目
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // The cookie is written only when a row is selected; the dialog closes in either case.
            if (Grid1.SelectedRowIDArray.Length > 0)
            {
                // Secure is set only when the Https setting is exactly the lowercase string
                // "true"; any other value, or a missing key, leaves the cookie usable over plain
                // HTTP.
                string https = ConfigurationManager.AppSettings["Https"];
                string strValue = e.RowID;
                HttpCookie cookie = new HttpCookie("SelectProject");
                cookie["projectId"] = strValue;
                // The cookie lasts one year from now, so the choice survives browser restarts.
                cookie.Expires = DateTime.Now.AddYears(1);
                if (https == "true")
                {
                    cookie.Secure = true;
                }
                Response.Cookies.Add(cookie);
            }
            // Posting back the parent lets it read the new cookie value.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Each grid event stores the new grid state and then calls BindGrid again, which
            // reruns the whole query and slices out the page again.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 显示行数改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values must be integer text, as Convert.ToInt32 parses them.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion
    }
}
