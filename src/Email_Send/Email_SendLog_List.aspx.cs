/*
 * Shows the email send log in a grid, newest first. Each bind reads every row of Email_SendLog,
 * applies the grid's column filters, records the filtered row count, then cuts out the current
 * page. The filter, page-size, page and sort handlers update grid state and rebind through this
 * same path.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.Email_Send
{
    public partial class Email_SendLog_List : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request binds here; postbacks rebind from their own event handlers.
            if (!IsPostBack)
            {
                BindGrid();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            string sql = @"select EmailId, EmailTile, EmailContent, EmailURL, EmailName, EmailStatus, CreateTime, CreateName
from Email_SendLog Order BY CreateTime DESC";

            DataTable tb = SQLHelper.GetDataTableRunText(sql, null);

            // 过滤
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // The count is taken after filtering but before paging, so the pager reflects every
            // matching row, not just the visible page.
            Grid1.RecordCount = tb.Rows.Count;
            // 分页
            tb = GetPagedDataTable(Grid1, tb);

            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored before rebinding so that paging uses it.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            BindGrid();
        }
    }
}
