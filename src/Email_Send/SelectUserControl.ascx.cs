/*
 * Shows system users (id, name, email) in a paged, sortable grid with a user-name search. Each
 * bind calls GetSource, which reads all of Sys_User and sorts the rows in a DataView by the grid's
 * sort field and direction. GetSource then adds the name filter and copies the view to a table.
 * The total count and the current page are both taken from that table. The two search triggers
 * turn the filter off or on and rebind.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Email_Send
{
    public partial class SelectUserControl : System.Web.UI.UserControl
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">事件参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The first request binds the grid; after that only the paging, sort and search
                // handlers rebind it.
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
            //关联Grid的RecordCount属性，绑定Grid的总行数
            this.Grid1.RecordCount = this.GetTotalCount();

            // 1.设置总项数
            // 2.获取当前分页数据
            DataTable table = this.GetPagedDataTable();
            // The source query runs twice per bind, once for the count and once for the page. Both
            // see the same filter, so the pager total matches the rows being paged.
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();
        }

        /// <summary>
        /// 获取数据总行数
        /// </summary>
        /// <returns>符合过滤条件的数据行数</returns>
        private int GetTotalCount()
        {
            return GetSource().Rows.Count;
        }
        #endregion

        #region 获取分页数据
        /// <summary>
        /// 获取分页数据
        /// </summary>
        /// <returns>当前页应该显示的数据</returns>
        private DataTable GetPagedDataTable()
        {
            int pageIndex = this.Grid1.PageIndex;
            int pageSize = this.Grid1.PageSize;

            DataTable table = GetSource();
            // The cloned table has the columns but no rows, ready for ImportRow.
            DataTable newTable = table.Clone();

            // Example: index 0 and size 20 over 7 rows give rowBegin 0 and rowEnd 20, which is
            // clamped to 7, so all seven rows are copied. A begin at or beyond the row count
            // copies nothing.
            int rowBegin = pageIndex * pageSize;
            int rowEnd = (pageIndex + 1) * pageSize;
            if (rowEnd > table.Rows.Count)
            {
                rowEnd = table.Rows.Count;
            }

            for (int i = rowBegin; i < rowEnd; i++)
            {
                // 导入每一行
                newTable.ImportRow(table.Rows[i]);
            }
            return newTable;
        }
        #endregion 获取分页数据

        #region 获取数据源
        /// <summary>
        /// 获取数据表的数据源
        /// </summary>
        /// <returns>数据表</returns>
        private DataTable GetSource()
        {
            //GridView排序的列名
            string sortField = this.Grid1.SortField;
            //排序方向
            string sortDirection = this.Grid1.SortDirection;

            // The parameter list stays empty, so the query runs with no parameters.
            string strSql = @"select UserId,UserName,Email from Sys_User where 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            SqlParameter[] parameter = listStr.ToArray();

            DataView view1 = SQLHelper.GetDataTableRunText(strSql, parameter).DefaultView;
            // A "field direction" string such as "UserName DESC" sorts the view before ToTable
            // copies it.
            view1.Sort = string.Format("{0} {1}", sortField, sortDirection);

            //过滤条件
            List<string> filters = new List<string>();

            //根据第1个TwinTriggerBox的值来做过滤，Filter1就是我们所写的过滤表达式
            string keyText = this.ttbSearch.Text.Trim();
            // Filtering needs both non-empty text and ShowTrigger1 true. Only Trigger2 turns that
            // flag on, and Trigger1 turns it off.
            if (!string.IsNullOrEmpty(keyText) && this.ttbSearch.ShowTrigger1)
            {
                //模糊查询
                filters.Add(string.Format("UserName LIKE '*{0}*'", EscapeLikeValue(keyText)));
            }

            //连接所有过滤表达式
            if (filters.Count > 0)
            {
                // With one filter, the joined expression is "UserName LIKE '*key*'", a match
                // anywhere in the name.
                view1.RowFilter = String.Join(" AND ", filters.ToArray());
            }

            // Rows come out in view order, which the positional paging relies on.
            DataTable table = view1.ToTable();
            return table;
        }

        /// <summary>
        /// 处理like查询中的关键字
        /// </summary>
        /// <param name="valueWithoutWildcards"></param>
        /// <returns></returns>
        public static string EscapeLikeValue(string valueWithoutWildcards)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < valueWithoutWildcards.Length; i++)
            {
                char c = valueWithoutWildcards[i];
                // Wildcards and brackets are wrapped in brackets so they match literally, and a
                // quote is doubled to stay inside the string. Example: "50%" becomes "50[%]".
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append("[").Append(c).Append("]");
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        #endregion 获取数据源

        #region 分页排序 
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
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 查询触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ttbSearch_Trigger1Click(object sender, EventArgs e)
        {
            // Clears the search and hides Trigger1, so the rebind shows every user.
            this.ttbSearch.Text = string.Empty;
            this.ttbSearch.ShowTrigger1 = false;
            this.BindGrid();
        }

        /// <summary>
        /// 查询触发2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ttbSearch_Trigger2Click(object sender, EventArgs e)
        {
            // Turns the filter on for the text currently in the box, then rebinds.
            this.ttbSearch.ShowTrigger1 = true;
            this.BindGrid();
        }
        #endregion
    }
}
