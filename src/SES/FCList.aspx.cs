/*
 * Shows FC_SESRelatedData rows in a paged, sortable grid with three optional contains-filters, and
 * opens FCListEdit in a popup for the selected row. Every event (first load, page change, page
 * size change, sort, filter edit and popup close) ends in BindGrid. BindGrid rebuilds the query
 * from the current filter boxes, loads all matching rows, sets RecordCount to their full count and
 * binds the page returned by GetPagedDataTable for the grid. Each handler sets PageIndex, PageSize
 * or the sort fields on the grid before calling BindGrid. Edit buttons become visible only when
 * the user's button list for the menu contains "Modify".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;
using Model;
using System.Web.UI;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class FCList : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Permissions, page size and the first bind run once; later requests rebind only from
            // the event handlers below.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // The page-size list starts on the grid's own page size so the two agree before
                // any change.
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
            // "WHERE 1=1" lets each filter below be appended with AND whether or not any earlier
            // filter was added.
            string strSql = @"SELECT ID,
                                     FO_NO,
                                     Contract_Title,
                                     Contractor,
                                     Contract_Admin,
                                     Buyer,
                                     Main_Coordinator,
                                     Pricing_Scheme,
                                     Item,
                                     Material_Group,
                                     Purchase_Group,
                                     Cost_Element,
                                     Vendor_NO,
                                     Currency,
                                     Original_WC,
                                     Type,
                                     User_Representative,
                                     Applicant,
                                     Validate_Date,
                                     Expire_Date,
                                     FC_Status,
                                     Contract_Person,
                                     Contract_Tel,
                                     Total_Budget,
                                     Proportion_of_FC_Definition,
                                     Actual_Budget
                            FROM dbo.FC_SESRelatedData WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Each filter is a contains match: the trimmed text is wrapped in percent signs, so
            // "123" becomes "%123%" and matches any FO_NO containing 123; the value is passed as a
            // parameter, not spliced into the SQL text.
            if (!string.IsNullOrEmpty(this.txtFoNo.Text.Trim()))
            {
                strSql += " AND FO_NO LIKE @foNo";
                listStr.Add(new SqlParameter("@foNo", "%" + this.txtFoNo.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtContractTitle.Text.Trim()))
            {
                strSql += " AND Contract_Title LIKE @ContractTitle";
                listStr.Add(new SqlParameter("@ContractTitle", "%" + this.txtContractTitle.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtContractor.Text.Trim()))
            {
                strSql += " AND Contractor LIKE @Contractor";
                listStr.Add(new SqlParameter("@Contractor", "%" + this.txtContractor.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // All matching rows are loaded here; paging happens afterwards on this table.
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is the full match count so the pager can show every page; for example,
            // 45 rows with a page size of 20 gives 3 pages, the last holding 5 rows.
            Grid1.RecordCount = tb.Rows.Count;
            // GetPagedDataTable receives the grid so it can use the grid's current page, size and
            // sort settings to cut the table.
            var getPageTable = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = getPageTable;
            Grid1.DataBind();
        }

        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be stored before rebinding, because BindGrid reads the page from
            // the grid.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页显示条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list values are page sizes as text, converted here; the page index is not reset.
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
            // Sort direction and field are stored on the grid first so the rebind can apply them.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 查询
        /// <summary>
        /// Any filter box change rebinds with the current filters; the page index is kept as it
        /// was.
        /// </summary>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 关闭弹出窗口后刷新grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds after the edit popup closes so saved changes show in the list.
            this.BindGrid();
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 修改按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // With nothing selected an alert is shown in the parent; with several rows selected,
            // only SelectedRowID is used.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            // The row id is passed as ID, which FCListEdit reads to find the SES row.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("FCListEdit.aspx?ID={0}", id, "编辑 - ")));
        }

        /// <summary>
        /// The context-menu item and the row double-click both reuse btnEdit_Click, which ignores
        /// its arguments, so null is passed.
        /// </summary>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            btnEdit_Click(null, null);
        }

        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnEdit_Click(null, null);
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // "Modify" unhides both the toolbar edit button and the context-menu edit item
            // together.
            var buttonList = CommonService.GetAllButtonList(CurrUser.UserId, "0AA3C45B-D742-4710-8F97-D5D5F453AC69");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                }
            }
        }
        #endregion
    }
}
