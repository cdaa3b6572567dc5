/*
 * Lists welder qualified projects whose LimitDate is not earlier than the database server's
 * current time, in a paged, filterable grid. The grid binds on the first request, on any postback
 * whose event argument is "reloadGrid", and on paging, page-size and sort events, all through
 * BindGrid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using BLL;

namespace FineUIPro.Web.Welder
{
    public partial class QualificationAnalysis : PageBase
    {
        #region 加载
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
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
            else
            {
                // A postback carrying the event argument "reloadGrid" rebinds; other postbacks
                // leave binding to their own handlers.
                string eventArgumentObj = GetRequestEventArgument();
                if (eventArgumentObj == "reloadGrid")
                {
                    this.BindGrid();
                }
            }
        }

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Rows whose LimitDate is earlier than GETDATE() are left out, and GETDATE() is the
            // current date and time on the database server, not on the web server.
            string strSql = @"SELECT WelderQualifiedProject.WelderQualifiedProjectId, 
                                     WelderQualifiedProject.WED_ID, 
                                     WelderQualifiedProject.QualifiedProjectCode, 
                                     WelderQualifiedProject.LimitDate, 
                                     WelderQualifiedProject.WeldingMethodId, 
                                     WelderQualifiedProject.MaterialType, 
                                     WelderQualifiedProject.WeldingLocationId, 
                                     WelderQualifiedProject.ThicknessMax, 
                                     WelderQualifiedProject.SizesMin FROM HJGL_BS_WelderQualifiedProject AS WelderQualifiedProject WHERE WelderQualifiedProject.LimitDate>=GETDATE() ";

            List<SqlParameter> listStr = new List<SqlParameter>();

            // The parameter list stays empty because the query has no variable parts.
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // RecordCount is taken after the grid's column filters, so the pager counts only the
            // rows that pass them.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable newtb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = newtb;
            Grid1.DataBind();
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 分页选择下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size is stored on the grid before BindGrid builds the page.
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
            this.BindGrid();
        }
        #endregion
        #endregion
        #endregion
    }
}
