/*
 * Lists on-guard welders registered to the project given in the request, with code, name and unit,
 * and serves as a picker: btnSure writes the selected welder id back to the opening window. The
 * code and name boxes and all grid paging, sorting and filter events re-run BindGrid, which
 * rebuilds the query from the current box values.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;

namespace FineUIPro.Web.WeldMat.UsingPlan
{
    public partial class ShowUsingMan : PageBase
    {
        #region 加载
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
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Read from the request on every bind rather than kept in ViewState.
            string projectId = Request.Params["projectId"];

            // The WED_IfOnGuard condition applies to the left-joined welder table, so project rows
            // with no matching welder are dropped along with welders whose flag is not 1.
            string strSql = @"SELECT pw.WED_ID,w.WED_Code,w.WED_Name,u.UnitName
                              FROM dbo.Project_Welder pw
                              LEFT JOIN dbo.HJGL_BS_Welder w ON w.WED_ID = pw.WED_ID
							  LEFT JOIN dbo.Base_Unit u ON u.UnitId = w.WED_Unit
                              WHERE w.WED_IfOnGuard=1 AND pw.ProjectId=@ProjectId";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // The project filter is always applied; the code and name filters are added only when
            // their boxes are non-blank after trimming.
            listStr.Add(new SqlParameter("@ProjectId", projectId));
            if (!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
            {
                strSql += " AND WED_Code LIKE @Code";
                listStr.Add(new SqlParameter("@Code", "%" + this.txtCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                strSql += " AND WED_Name LIKE @Name";
                listStr.Add(new SqlParameter("@Name", "%" + this.txtName.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The pager total is the full query row count; the grid's filter data and the paging
            // helper then shape the rows that are bound.
            Grid1.RecordCount = tb.Rows.Count;

            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 排序
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            string selectedID = Grid1.SelectedRowID;
            // Writes the selected welder id back to the opening window and hides this one, posting
            // the opener back.
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(selectedID) + ActiveWindow.GetHidePostBackReference());
        }

        protected void Text_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 分页选择下拉改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion
    }
}
