/*
 * Lists users whose email is set in a paged, sortable grid with a name search box. Each bind
 * reruns the query in GetSource, which sorts by the grid's current sort field and direction and
 * filters in memory by the search text. GetTotalCount and GetPagedDataTable each call GetSource,
 * so one bind runs the query twice. The search box's second trigger turns the name filter on and
 * the first clears it, since the filter applies only while ShowTrigger1 is true.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using BLL;
using System.Security.Cryptography;
using System.Web.UI.HtmlControls;

namespace FineUIPro.Web.SendEmail
{
    /// <summary>
    /// 发送邮件 - 选择人员
    /// </summary>
    public partial class SelectUserControl : System.Web.UI.UserControl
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
                BindGrid();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // 设置数据表的数据量
            this.Grid1.RecordCount = this.GetTotalCount();

            DataTable table = this.GetPagedDataTable();
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();
        }


        #region 计算数据表的记录数
        /// <summary>
        /// 计算数据表的记录数
        /// </summary>
        /// <returns></returns>
        private int GetTotalCount()
        {
            return this.GetSource().Rows.Count;
        }
        #endregion

        #region 用DataTable进行排序和分页
        /// <summary>
        /// 用DataTable进行分页
        /// </summary>
        /// <returns></returns>
        private DataTable GetPagedDataTable()
        {
            int pageIndex = this.Grid1.PageIndex;
            int pageSize = this.Grid1.PageSize;

            DataTable table = GetSource(); ;  // 从数据库中取数据

            // 对排序好的DataTable进行分页
            DataTable pagedTable = table.Clone();
            // Rows are cut from the sorted, filtered table. For example, page 2 of size 10 over 25
            // rows gives start 20 and end 30, capped to 25, so five rows are copied. A start past
            // the last row copies none and returns an empty table with the same columns.
            int start = pageIndex * pageSize;
            int end = (pageIndex + 1) * pageSize;
            if (end > table.Rows.Count)
            {
                end = table.Rows.Count;
            }

            for (int i = start; i < end; i++)
            {
                pagedTable.ImportRow(table.Rows[i]);
            }


            return pagedTable;
        }



        #endregion
        #endregion

        private DataTable GetSource()
        {
            string sortField = Grid1.SortField;
            string sortDirection = Grid1.SortDirection;
            // Rows with a null or empty Email are left out in SQL; the statement takes no
            // parameters, so the array passed on is empty.
            string strSql = @"select UserId,UserName,Email from Sys_User WHERE Email IS NOT NULL AND Email!='' ";      
            List<SqlParameter> listStr = new List<SqlParameter>();

            SqlParameter[] parameter = listStr.ToArray();

            // The result's DefaultView is used so the sorting and the name filter both run in
            // memory on the DataTable.
            DataView view = SQLHelper.GetDataTableRunText(strSql, parameter).DefaultView;
            // 根据ViewState中的排序字段和排序方向，对DataTable进行排序
            view.Sort = String.Format("{0} {1}", sortField, sortDirection);

            List<string> filters = new List<string>();

            string strTxt = this.ttbSearch.Text.Trim();
            // The name filter applies only while trigger 1 is shown, which Trigger2Click turns on
            // and Trigger1Click turns off, so typed text alone does not filter.
            if (!string.IsNullOrEmpty(strTxt) && this.ttbSearch.ShowTrigger1)
            {
                // A DataView LIKE pattern uses * as its wildcard, so the escaped text is wrapped
                // in * for a contains match.
                filters.Add(String.Format("UserName LIKE '*{0}*'", EscapeLikeValue(strTxt)));
            }

            if (filters.Count > 0)
            {
                view.RowFilter = String.Join(" AND ", filters.ToArray());
            }

            return view.ToTable();
        }
        /// <summary>
        /// Makes text literal inside a DataView LIKE pattern: *, %, [ and ] are each wrapped in
        /// brackets and a single quote is doubled, so a*b'c becomes a[*]b''c.
        /// </summary>
        public static string EscapeLikeValue(string valueWithoutWildcards)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < valueWithoutWildcards.Length; i++)
            {
                char c = valueWithoutWildcards[i];
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append("[").Append(c).Append("]");
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        #region 分页和排序事件
        /// <summary>
        /// 分页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 搜索框图片触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ttbSearch_Trigger1Click(object sender, EventArgs e)
        {
            // Clearing the text and hiding the trigger removes the name filter before the rebind.
            this.ttbSearch.Text = String.Empty;
            this.ttbSearch.ShowTrigger1 = false;
            this.BindGrid();
        }
        /// <summary>
        /// 搜索框图片触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ttbSearch_Trigger2Click(object sender, EventArgs e)
        {
            // Showing trigger 1 is what enables the filter in GetSource, so this rebind applies
            // the typed name.
            this.ttbSearch.ShowTrigger1 = true;
            this.BindGrid();
        }
    }
}
