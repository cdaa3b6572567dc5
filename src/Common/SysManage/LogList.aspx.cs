/*
 * Shows the system log in a filterable, sortable, paged grid. Every grid event (filter change,
 * page change, page size change, sort) first stores its new setting on Grid1 and then calls
 * BindGrid. BindGrid re-reads the whole log, keeps only the rows that FilterDataRowItemImplement
 * accepts, records how many matched and binds just the current page. Filtering, counting and
 * paging all happen in memory on each request.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Configuration;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BLL;
using Model;


namespace FineUIPro.Web.common.SysManage
{
    public partial class LogList : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The filter callback is assigned on every request, postbacks included, so it is in
            // place whenever a grid event rebinds.
            FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                BindGrid();
            }
        }

        private void BindGrid()
        {
            // The left joins keep log rows whose user, project or system has no match; those rows
            // get null names. Rows are ordered newest first and then by project.
            string strSql = @"select o.*,u.UserName,p.ProjectName,s.SystemName from dbo.Sys_Log o 
                              left join Sys_User u on u.UserId=o.UserId
                              left join Base_Project p on p.ProjectId=o.ProjectId
                              left join Sys_System s on s.SystemId=o.SystemId
                              order by o.OperationTime desc ,o.ProjectId";
            // The full log is loaded on each bind, with no paging or filtering pushed into SQL.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, null);
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // The count is taken after filtering and before paging, so the pager counts all
            // matching rows rather than the rows on one page.
            this.Grid1.RecordCount = tb.Rows.Count;
            // Grid1 is passed in so the helper can cut out the rows for its current page.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Returns true only for the ProjectName, SystemName, UserName and OperationTime columns
        /// with a matching operator; any other column or operator rejects the row. Text comparisons
        /// are case-sensitive: a project "Plant A" matches "contain" with "Plant", but fails
        /// "equal" with "plant a".
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool match = false;
            if (column == "ProjectName")
            {
                // A null name from the left joins arrives as DBNull, whose ToString is empty, so
                // such a row matches only an empty filter.
                string project = sourceObj.ToString();
                string projectfilter = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (project == projectfilter)
                    {
                        match = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (project.Contains(projectfilter))
                    {
                        match = true;
                    }
                }
            }
            else if (column == "SystemName")
            {
                string SystemName = sourceObj.ToString();
                string SystemNamefilter = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (SystemName == SystemNamefilter)
                    {
                        match = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (SystemName.Contains(SystemNamefilter))
                    {
                        match = true;
                    }
                }
            }
            else if (column == "UserName")
            {
                string UserName = sourceObj.ToString();
                string UserNamefilter = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (UserName == UserNamefilter)
                    {
                        match = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (UserName.Contains(UserNamefilter))
                    {
                        match = true;
                    }
                }
            }
            else if (column == "OperationTime")
            {
                // A row with no operation time never matches a time filter.
                if (!string.IsNullOrEmpty(sourceObj.ToString()))
                {
                    DateTime filterDate1 = Convert.ToDateTime(sourceObj);
                    // "equal" compares the full date and time, so an entry logged at 10:15 does
                    // not equal a filter set to that day at 00:00.
                    DateTime filterDate2 = Convert.ToDateTime(fillteredObj);
                    // "greater" and "less" are strict, so an entry exactly at the filter time is
                    // excluded from both.
                    if (fillteredOperator == "greater")
                    {
                        if (filterDate1 > filterDate2)
                        {
                            match = true;
                        }
                    }
                    else if (fillteredOperator == "less")
                    {
                        if (filterDate1 < filterDate2)
                        {
                            match = true;
                        }
                    }
                    else if (fillteredOperator == "equal")
                    {
                        if (filterDate1 == filterDate2)
                        {
                            match = true;
                        }
                    }
                }
            }


            return match;
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values must be numeric, since Convert.ToInt32 throws otherwise.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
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
