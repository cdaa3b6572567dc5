/*
 * Lets the user pick a welding material from a popup. Grid1 lists Weld_WeldInfo rows with their
 * type and remaining stock, filtered by the type dropdown and the name box, and paged in memory
 * after the SQL query. Selecting a Grid1 row fills Grid2 with that material's stock-in batches
 * that still have quantity left. Double-clicking a Grid1 row writes its id back to the opener and
 * closes the window. Every paging, sorting or filtering event simply rebinds the affected grid,
 * and Grid2 is always rebuilt from Grid1's current selection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using FineUIPro;
using BLL;
using System.Data;
using Model;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectWeldMat : PageBase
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
                // Starts the page-size dropdown at the grid's configured PageSize so the two
                // agree.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpWeldType.DataTextField = "WeldTypeName";
                this.drpWeldType.DataValueField = "WeldTypeId";
                this.drpWeldType.DataSource = WeldTypeService.GetWeldTypeList();
                this.drpWeldType.DataBind();
                // Save-style checks in BindGrid treat Const._Null as "all types".
                BLL.Funs.FineUIPleaseSelect(this.drpWeldType);

                this.BindGrid();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Stock per material is the sum of Amount minus UsingAmount over its stock-in rows,
            // with nulls taken as 0 and only rows that have a positive remainder counted. For
            // example, rows (10, 4) and (5, 5) give 6. The LEFT JOIN keeps materials with no
            // stock, whose StockAmount is then null. WHERE 1=1 lets each filter be appended with
            // AND.
            string strSql = @"SELECT WeldInfo.WeldId, WeldInfo.WeldCode, WeldInfo.WeldName, WeldInfo.WeldSpec,WeldInfo.WeldTypeId,
                                     WeldType.WeldTypeName,WeldType.WeldUnit,v.StockAmount
                                FROM Weld_WeldInfo AS WeldInfo
                                LEFT JOIN Weld_WeldType AS WeldType ON WeldType.WeldTypeId =WeldInfo.WeldTypeId 
                                LEFT JOIN (SELECT WeldId, sum(ISNULL(Amount,0)-ISNULL(UsingAmount,0)) AS StockAmount
                                             FROM dbo.Weld_StockIn 
                                            WHERE (ISNULL(Amount,0)-ISNULL(UsingAmount,0))>0  
                                            GROUP BY WeldId) v ON v.WeldId = WeldInfo.WeldId
                                WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (this.drpWeldType.SelectedValue != Const._Null)
            {
                strSql += " AND WeldInfo.WeldTypeId = @WeldTypeId";
                listStr.Add(new SqlParameter("@WeldTypeId", this.drpWeldType.SelectedValue));
            }
            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                // A '*' splits the text into two parts that must both occur in the name, in any
                // order; "ab*cd" matches names containing both "ab" and "cd". Only the first two
                // parts are used.
                if (this.txtName.Text.Contains("*"))
                {
                    string[] weld = this.txtName.Text.Trim().Split('*');
                    strSql += " AND WeldName LIKE @WeldName1 AND WeldName LIKE @WeldName2 ";
                    listStr.Add(new SqlParameter("@WeldName1", "%" + weld[0] + "%"));
                    listStr.Add(new SqlParameter("@WeldName2", "%" + weld[1] + "%"));
                }
                else
                {
                    strSql += " AND WeldName LIKE @WeldName";
                    // Without '*', the trimmed text may appear anywhere in the name.
                    listStr.Add(new SqlParameter("@WeldName", "%" + txtName.Text.Trim() + "%"));
                }
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // The record count comes from the SQL rows. GetFilteredTable then applies the grid's
            // own column filters, and GetPagedDataTable cuts out the current page.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid2(string weldId)
        {
            // Returns only batches of one WeldId with remaining quantity above zero. IsReview 1/0
            // becomes yes/no text, and null becomes empty. The unit text depends on whether the
            // type name equals one fixed value, and is Kg otherwise.
            string strSql = @" SELECT StockIn.StockInId, StockIn.WeldId,StockIn.Warrantybook,supplier.SupplierName,
                                      WeldInfo.WeldCode,WeldInfo.WeldName,WeldInfo.WeldSpec,WeldInfo.WeldTypeId,
                                      (CASE StockIn.IsReview WHEN 1 THEN '是' WHEN 0 THEN '否' ELSE '' END) AS IsReview,
                                      WeldType.WeldTypeName,(CASE WHEN weldType.WeldTypeName='焊条' THEN '根' ELSE 'Kg' END) AS WeldUnit,
                                      (StockIn.Amount-ISNULL(StockIn.UsingAmount,0)) AS StockAmount,
                                       StockIn.AttachUrl
                                 FROM Weld_StockIn AS StockIn
                                     LEFT JOIN Weld_WeldInfo AS WeldInfo ON WeldInfo.WeldId = StockIn.WeldId
                                     LEFT JOIN Weld_WeldType AS WeldType ON WeldType.WeldTypeId = WeldInfo.WeldTypeId
                                     LEFT JOIN dbo.Weld_Supplier supplier ON supplier.SupplierId=StockIn.SupplierId
                                WHERE (StockIn.Amount-ISNULL(StockIn.UsingAmount,0))>0 AND StockIn.WeldId=@WeldId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // With no Grid1 selection the parameter is DBNull; "StockIn.WeldId = NULL" matches no
            // row in SQL, so Grid2 comes back empty.
            if (weldId != null)
            {
                listStr.Add(new SqlParameter("@WeldId", weldId));
            }
            else
            {
                listStr.Add(new SqlParameter("@WeldId", DBNull.Value));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            Grid2.RecordCount = tb.Rows.Count;
            // Grid2 is sorted using its SortField and SortDirection but is not paged here, and its
            // record count is the full row count.
            DataTable table = GetSortTable(Grid2, tb);
            Grid2.DataSource = table;
            Grid2.DataBind();

            // For each row, the attachment path kept in lbtnUrl's CommandArgument has its
            // backslashes turned into forward slashes, and the link text is replaced with
            // attachment links relative to "../../"; an empty path leaves the text unchanged.
            for (int i = 0; i < this.Grid2.Rows.Count; i++)
            {
                System.Web.UI.WebControls.LinkButton lbUrl = (System.Web.UI.WebControls.LinkButton)Grid2.Rows[i].FindControl("lbtnUrl");
                string ysUrl = lbUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(ysUrl))
                {
                    ysUrl = ysUrl.Replace('\\', '/');
                    lbUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../../", ysUrl);
                }
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 行选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, FineUIPro.GridRowSelectEventArgs e)
        {
            // The selected row id is passed on as the WeldId for Grid2's query.
            string strId = this.Grid1.SelectedRowID;
            this.BindGrid2(strId);
        }

        /// <summary>
        /// 页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // Paging only changes PageIndex; BindGrid re-runs the whole query and slices out the
            // new page.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new page size is applied and the grid is rebuilt, using the current PageIndex.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 查询条件过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // Column filters are read from Grid1.FilteredData during the rebind.
            this.BindGrid();
        }

        /// <summary>
        /// 下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpWeldType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 输入框查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 回传数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            string strId = this.Grid1.SelectedRowID;
            // The id is written back to the opener first, and then the window is hidden with a
            // postback in the parent.
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(strId) + ActiveWindow.GetHidePostBackReference());
        }

        /// <summary>
        /// 页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid2.PageIndex = e.NewPageIndex;
            // Grid2 always follows Grid1's current selection; with no selection it binds empty.
            this.BindGrid2(this.Grid1.SelectedRowID);
        }

        /// <summary>
        /// 每页记录数下拉改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same rebuild as for paging, with Grid2's new page size.
            this.Grid2.PageSize = Convert.ToInt32(ddlPageSize2.SelectedValue);
            this.BindGrid2(this.Grid1.SelectedRowID);
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            // The sort field and direction are stored on Grid2 before rebinding because
            // GetSortTable reads them from the grid.
            this.Grid2.SortDirection = e.SortDirection;
            this.Grid2.SortField = e.SortField;
            this.BindGrid2(this.Grid1.SelectedRowID);
        }
        #endregion
    }
}
