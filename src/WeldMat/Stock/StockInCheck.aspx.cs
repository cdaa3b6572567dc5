/*
 * Lists stock-in records marked for re-inspection (IsReview=1) together with their review results,
 * and opens a review editor for a chosen row. BindGrid rebuilds the SQL from the code and name
 * boxes on every call, then filters and pages in memory. Grid, text-change and window-close events
 * all rebind. Editing is gated by the "提交" permission on this page's menu id and opens
 * StockInCheckEdit.aspx in Window1, and closing that window rebinds the list.
 */
using System;
using System.Data;
using System.Linq;
using BLL;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockInCheck : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定Grid数据

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // ReviewResult '1' is shown as '合格' and '0' as '不合格'; any other value, including NULL,
            // shows as empty. Unlike the stock-in list, there is no Flag or unit restriction here.
            string strSql = @"SELECT StockIn.StockInId,StockIn.WeldId,StockIn.Amount,StockIn.Weight,Users.UserName AS Materialman,
                                     StockIn.InStockDate,ReviewMan.UserName AS ReviewManName,StockIn.ReviewDate,StockIn.HeartNo,
                                     (CASE StockIn.ReviewResult WHEN '1' THEN '合格' WHEN '0' THEN '不合格' ELSE '' END) AS ReviewResult,
                                     StockIn.Warrantybook,Weld.WeldCode,Weld.WeldName,Weld.WeldSpec,WeldType.WeldTypeName,WeldType.WeldUnit,
                                     (CASE WHEN (StockIn.AttachUrl!='' AND StockIn.AttachUrl IS NOT NULL) THEN '是' ELSE '否' END) IsUploadAttach
                              FROM dbo.Weld_StockIn AS StockIn
                                   LEFT JOIN dbo.Weld_WeldInfo AS Weld ON Weld.WeldId=StockIn.WeldId
                                   LEFT JOIN dbo.Sys_User AS Users ON Users.UserId=StockIn.Materialman
                                   LEFT JOIN dbo.Sys_User AS ReviewMan ON ReviewMan.UserId=StockIn.ReviewMan
                                   LEFT JOIN dbo.Weld_WeldType AS WeldType ON WeldType.WeldTypeId = Weld.WeldTypeId
                             WHERE StockIn.IsReview=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Code and name each add an independent contains-match, so when both are filled a row
            // must match both.
            if (!string.IsNullOrEmpty(this.txtWeldCode.Text.Trim()))
            {
                strSql += " AND Weld.WeldCode LIKE @WeldCode";
                listStr.Add(new SqlParameter("@WeldCode", "%" + this.txtWeldCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWeldName.Text.Trim()))
            {
                strSql += " AND Weld.WeldName LIKE @WeldName";
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();

            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The count is taken before column filters are applied.
            this.Grid1.RecordCount = table.Rows.Count;

            table = GetFilteredTable(Grid1.FilteredData, table);

            DataTable tableTemp = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tableTemp;
            Grid1.DataBind();
        }
        /// <summary>
        /// 过滤数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort state is stored on Grid1 before rebinding, because the grid is what
            // GetPagedDataTable receives.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        /// <summary>
        /// ddlSelect 选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// Rebinds after the review window closes so that a saved result appears in the list.
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 修改按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// Requires only that a row be selected and that the permission be granted. There is no
        /// store or unit check here, unlike editing on the stock-in page.
        /// </summary>
        private void EditData()
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B597B4F3-0C51-449C-B7A3-9E01ECE3F20B", "提交"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                string StockInId = Grid1.SelectedRowID;
                if (!string.IsNullOrEmpty(StockInId))
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("StockInCheckEdit.aspx?StockInId={0}", StockInId, "编辑 - ")));
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
    }
}
