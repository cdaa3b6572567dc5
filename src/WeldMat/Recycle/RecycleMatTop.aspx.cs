/*
 * Lists the records in Weld_RecycleMatTop together with their project, weld, weld type,
 * storekeeper and welder names, limited to projects whose ProjectSoft is '2'. BindGrid builds the
 * query with optional contains filters, then applies the grid's column filters and paging. Every
 * filter, page, sort or text event calls BindGrid again.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using BLL;
using System.Data;

namespace FineUIPro.Web.WeldMat.Recycle
{
    public partial class RecycleMatTop : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on first load; later events rebind through their own handlers.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();               
                this.BindGrid();
            }
        }
        #endregion
                
        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The WHERE test on Project.ProjectSoft drops rows with no matching project, because
            // the LEFT JOIN leaves ProjectSoft null for them.
            string strSql = @"SELECT RecycleMatTop.RecycleMatTopId, 
                                     RecycleMatTop.ProjectId, 
                                     RecycleMatTop.Jot_ID, 
                                     RecycleMatTop.WeldId, 
                                     RecycleMatTop.UsingPlanId, 
                                     RecycleMatTop.RecycleAmount, 
                                     RecycleMatTop.RecycleMan, 
                                     RecycleMatTop.RecycleDate, 
                                     RecycleMatTop.StockMan, 
                                     RecycleMatTop.Moneys, 
                                     RecycleMatTop.IsWelderConfirm, 
                                     RecycleMatTop.IsStoreManConfirm,
                                     Project.ProjectCode,
                                     Project.ProjectName,
                                     WeldInfo.WeldCode,
                                     WeldInfo.WeldName,
                                     WeldInfo.WeldSpec,
                                     WeldType.WeldTypeName,
                                     WeldType.WeldUnit,
                                     Storeman.StoreName AS StockManName,
                                     Welder.WED_Code AS WelderCode,
                                     Welder.WED_Name AS RecycleManName FROM dbo.Weld_RecycleMatTop AS RecycleMatTop LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId=RecycleMatTop.ProjectId LEFT JOIN dbo.Weld_WeldInfo AS WeldInfo ON WeldInfo.WeldId=RecycleMatTop.WeldId LEFT JOIN dbo.Weld_WeldType AS WeldType ON WeldType.WeldTypeId=WeldInfo.WeldTypeId LEFT JOIN dbo.Weld_Storeman AS Storeman ON Storeman.StoremanId=RecycleMatTop.StockMan LEFT JOIN dbo.HJGL_BS_Welder AS Welder ON Welder.WED_ID=RecycleMatTop.RecycleMan WHERE Project.ProjectSoft='2' ";
            // Each filter adds an AND clause with a parameter holding the trimmed text wrapped in
            // %; for example, "J12" becomes "%J12%".
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtWelderCode.Text.Trim()))
            {
                strSql += " AND WED_Code LIKE @WelderCode";
                listStr.Add(new SqlParameter("@WelderCode", "%" + this.txtWelderCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text.Trim()))
            {
                strSql += " AND ProjectCode LIKE @ProjectCode";
                listStr.Add(new SqlParameter("@ProjectCode", "%" + this.txtProjectCode.Text.Trim() + "%"));
            }           
            if (!string.IsNullOrEmpty(this.txtWeldName.Text.Trim()))
            {
                strSql += " AND WeldName LIKE @WeldName";
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtJOT_ID.Text.Trim()))
            {
                strSql += " AND Jot_ID LIKE @Jot_ID";
                listStr.Add(new SqlParameter("@Jot_ID", "%" + this.txtJOT_ID.Text.Trim() + "%"));
            }

            SqlParameter[] parmStr = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parmStr);
            // RecordCount is set from the query result, before the column filters in FilteredData
            // and paging are applied.
            Grid1.RecordCount = tb.Rows.Count;
            // Column filters set in the grid header are applied to the fetched DataTable rather
            // than to the SQL.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 自定义列筛选事件
        /// <summary>
        /// Grid1的自定义列筛选事件(Grid1_FilterChange)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // A column filter change rebuilds the whole query and then applies FilteredData again.
            this.BindGrid();
        }
        #endregion


        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort settings are stored on the grid before rebinding.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value must parse as an integer page size.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // A change in any filter box reruns the query with all current filter values.
            BindGrid();
        }
        #endregion
    }
}
