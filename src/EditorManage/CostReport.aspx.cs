/*
 * Lists monthly cost reports joined to their project's job number and type, with optional filters
 * by job number prefix and by month. Every handler that changes filters, page, page size or sort,
 * or that closes the edit window, ends by calling BindGrid. BindGrid reruns the query and pages
 * the result. Editing happens in CostReportEdit.aspx inside Window1, and Window2 hosts the import
 * page. Deletion removes each selected report that still exists and then refreshes the list once.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.EditorManage
{
    public partial class CostReport : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first request; later postbacks rebind through their own handlers.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // Sets the page-size picker to the grid's configured size so both agree from the
                // start.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // "WHERE 1=1" lets each optional filter below append its own "AND" clause without
            // checking whether it is the first.
            string strSql = @"SELECT CostReport.CostReportId, 
                                     CostReport.EProjectId, 
                                     CostReport.Monthly, 
                                     CostReport.OrginalBudget, 
                                     CostReport.ChangedBudget, 
                                     CostReport.ActualCost, 
                                     CostReport.CommittedPRPO, 
                                     CostReport.CommittedSSRs, 
                                     CostReport.CostToComplete,
                                     eProject.ProjectControl_JobNo,
                                     eProject.ProjectControl_JobType  FROM Editor_CostReport AS CostReport " +
                  @" LEFT JOIN dbo.Editor_EProject AS eProject ON eProject.EProjectId = CostReport.EProjectId " +
                  @" WHERE 1=1 ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                // Prefix match: entering "J12" sends "J12%", which also matches J120 and J12-A.
                strSql += " AND eProject.ProjectControl_JobNo LIKE @jobNo ";
                listStr.Add(new SqlParameter("@jobNo", this.txtJobNO.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtMonthlyS.Text.Trim()))
            {
                strSql += " AND CostReport.Monthly=@Monthly ";
                // The picker text is a string, so the yyyy-MM format leaves it unchanged. Monthly
                // is compared exactly with that text.
                listStr.Add(new SqlParameter("@Monthly", string.Format("{0:yyyy-MM}", this.txtMonthlyS.Text.Trim())));
            }
            // The query always orders newest month first.
            strSql += " ORDER BY Monthly DESC ";
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is set to the full row total before paging, so the pager shows every
            // page. GetPagedDataTable then takes the grid's current page from the whole table.
            Grid1.RecordCount = tb.Rows.Count;
            var table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 右键删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // With no row selected, nothing happens and no message is shown.
            if (this.Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row holds the report id.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    if (BLL.CostReportService.GetCostReportById(id) != null)
                    {
                        // isShow is false, so a refused row would be skipped silently while the
                        // rest are deleted.
                        if (judgementDelete(id, false))
                        {
                            BLL.CostReportService.DeleteCostReportById(id);
                        }
                    }
                }
                // Rebinding, logging and notifying happen once per action, not once per row.
                this.BindGrid();
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Cost report information");
                ShowNotify("Deleted successfully!");
            }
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
            // Stores the new page index, then rebinds so the paging above uses it.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 改变每页显示行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the page size rebinds with the new size.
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
            // Saves the sort settings on the grid before rebinding.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 弹出窗口事件
        /// <summary>
        /// Closing the edit window reloads the list so saved changes appear.
        /// </summary>
        protected void Window1_Close(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Editing needs a selection; when several rows are selected, only SelectedRowID is
            // opened.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }

            string id = Grid1.SelectedRowID;
            // The id is passed as costReportId, which CostReportEdit reads to load the record.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("CostReportEdit.aspx?costReportId={0}", id, "编辑 - ")));
        }

        /// <summary>
        /// 标准处理清单右键编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The context-menu edit reuses the toolbar edit logic, including its selection check.
            this.btnEdit_Click(null, null);
        }

        /// <summary>
        /// GRID行点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // A double-click opens the same editor as the edit button.
            this.btnEdit_Click(null, null);
        }
        #endregion

        #region 判断某内容是否可以删除
        /// <summary>
        /// 判断某条记录是否可以删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow">是否提示服</param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            var msgInfo = string.Empty;//提示信息

            // msgInfo is never filled here, so this currently returns true for every id.
            if (string.IsNullOrEmpty(msgInfo))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(msgInfo);
                }
                return false;
            }
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 权限按钮方法
        /// </summary>
        private void GetButtonPower()
        {
            // Only the Import button depends on the user's buttons for this menu id.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "02069175-4901-4325-8019-3442D409233E");
            //导入
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Import"))
                {
                    this.btnImport.Hidden = false;
                }
            }
        }
        #endregion

        #region 搜索
        /// <summary>
        /// 搜索按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 导入
        /// <summary>
        /// 导入按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // Opens the import page in Window2.
            PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("CostReportIn.aspx", "导入 - ")));
        }
        #endregion
    }
}
