/*
 * Shows the email send log in a paged grid. Every bind loads all Email_SendLog rows, sets the
 * record count from them and passes the list with Grid1 to GetPagedDataTable for the current page.
 * Each handler first changes page, sort or page size on the grid, then rebinds.
 */
using BLL;
using BLL.Common;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace FineUIPro.Web.SendEmail
{
    /// <summary>
    /// 邮件发送日志
    /// </summary>
    public partial class SendEmailLog : PageBase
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
                this.BindGrid();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            List<Model.Email_SendLog> SendEmailList = new List<Model.Email_SendLog>();

            // The full log is read on each bind, so the count set below is the total number of log
            // rows, not the page size.
            SendEmailList = Funs.DB.Email_SendLog.ToList();

            // 设置数据表的数据量
            this.Grid1.RecordCount = SendEmailList.Count;

            DataTable table = this.GetPagedDataTable(Grid1, SendEmailList);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 改变显示数据的行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws unless the selected value is a whole number, so every
            // ddlPageSize value must be numeric.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // BindGrid passes Grid1 itself to GetPagedDataTable, so the new page index, and below
            // the sort field and direction, must be set on it before rebinding.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
    }
}
