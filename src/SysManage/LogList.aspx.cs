/*
 * Shows the system operation log in a grid that can be paged, filtered and sorted. BindGrid reads
 * all log rows joined to the user's name, newest first. It then applies the grid's filter state,
 * using FilterDataRowItemImplement to test each value, records the filtered count and binds one
 * page. Each grid event stores its new setting on Grid1 and then calls BindGrid, so the setting
 * must be in place before the rebind.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using BLL;
using Model;

namespace FineUIPro.Web.SysManage
{
    public partial class LogList : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Registered on every request, postbacks included, so the filter test is set when
            // Grid1_FilterChange rebinds the grid.
            this.FilterDataRowItem = FilterDataRowItemImplement;
            // On postbacks the event handlers rebind the grid themselves.
            if (!IsPostBack)
            {
                //默认绑定内容
                this.BindGrid();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The LEFT JOIN keeps log rows whose UserId has no matching user, and their UserName
            // is then null. The whole log is read on each bind, and paging happens in memory
            // afterwards.
            string strSql = @"SELECT LogId,dbo.Sys_Log.UserId,OperationTime,Ip,HostName,OperationLog,dbo.Sys_User.UserName FROM Sys_Log 
                              LEFT JOIN dbo.Sys_User ON Sys_User.UserId = Sys_Log.UserId
                              order by OperationTime desc";
            DataTable table = SQLHelper.GetDataTableRunText(strSql);

            // Filtering runs before counting, so RecordCount and the pager reflect only matching
            // rows.
            table = GetFilteredTable(Grid1.FilteredData, table);
            Grid1.RecordCount = table.Rows.Count;
            // Grid1's PageIndex, PageSize and sort settings, set by the handlers below, reach this
            // step through Grid1.
            DataTable newtable = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = newtable;
            Grid1.DataBind();

        }
        #endregion

        #region 筛选

        /// <summary>
        /// 筛选事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 筛选判断实现
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Any column other than UserName and OperationTime, or any other operator, leaves this
            // false, so the value does not match.
            bool bl = false;
            if (column == "UserName")
            {
                string strsourceObj = sourceObj.ToString();
                string strfillteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    // Ordinal, case-sensitive comparison: a filter of "admin" does not match
                    // "Admin".
                    if (strsourceObj == strfillteredObj)
                    {
                        bl = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    // Substring match, also case-sensitive; an empty filter string matches every
                    // name.
                    if (strsourceObj.Contains(strfillteredObj))
                    {
                        bl = true;
                    }
                }
            }
            else if (column == "OperationTime")
            {
                // Rows with no operation time never match a time filter.
                if (!string.IsNullOrEmpty(sourceObj.ToString()))
                {
                    DateTime strsourceObj = Convert.ToDateTime(sourceObj);
                    DateTime strfillteredObj = Convert.ToDateTime(fillteredObj);
                    if (fillteredOperator == "greater")
                    {
                        if (strsourceObj > strfillteredObj)
                        {
                            bl = true;
                        }
                    }
                    else if (fillteredOperator == "less")
                    {
                        if (strsourceObj < strfillteredObj)
                        {
                            bl = true;
                        }
                    }
                    else if (fillteredOperator == "equal")
                    {
                        // Compares the full date and time, so a filter value of midnight on a day
                        // matches only entries logged exactly at midnight, not the whole day.
                        if (strsourceObj == strfillteredObj)
                        {
                            bl = true;
                        }
                    }
                }
            }
            return bl;
        }
        #endregion

        #region 每页大小下拉框事件
        /// <summary>
        /// 每页大小下拉框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value must parse as an integer or Convert.ToInt32 throws. The page
            // index is left as it was.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 分页索引改变事件
        /// <summary>
        /// 分页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be stored before BindGrid, which reads it from Grid1.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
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
            // Stored on Grid1 for the paging step in BindGrid; the SQL itself always orders by
            // OperationTime descending.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion
    }
}
