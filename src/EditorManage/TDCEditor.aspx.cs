/*
 * Lists project records from Editor_EProject in Grid1, narrowed first by SQL from the job type,
 * job status and job number boxes and then in memory by the grid's column filters, before one page
 * is cut out and bound. Every paging, sorting, filter, search and popup-close event writes its
 * state onto the grid and then calls BindGrid, so BindGrid is the single place that rebuilds
 * Grid1. Selecting a Grid1 row fills Grid2 through BindGrid2 from TDCService, and Grid2's own
 * paging and sorting reload it using Grid1's currently selected row. Edit and view actions open
 * TDCEditorEdit.aspx in Window1 for the selected row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;

namespace FineUIPro.Web.EditorManage
{
    public partial class TDCEditor : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned before the postback check, so the custom column filter is set on every
            // request, not only the first load.
            this.FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // Both dropdowns show ConstText and carry ConstValue; BindGrid treats a selected
                // value equal to the string "null" as no filter.
                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstValue";
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                Funs.FineUIPleaseSelectJobType(this.drpJobType);
                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);
                // Keeps the page-size dropdown in step with the grid's initial page size before
                // the first bind.
                ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BindGrid();
            }
        }
        #endregion

        #region 筛选自定义代码
        /// <summary>
        /// 筛选自定义代码
        /// </summary>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // Column filter changes only rebind; the filtering itself happens inside BindGrid via
            // GetFilteredTable.
            this.BindGrid();
        }

        /// <summary>
        /// Decides whether one cell value passes one column filter, for the seven columns checked
        /// below; any other column or operator returns false. "equal" is an exact, case-sensitive
        /// string match and "contain" a substring test, so with source "J-1023" and filter "102",
        /// contain gives true and equal gives false.
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool ret = false;
            // The seven column blocks are identical except for the column name, so each rule
            // applies alike to them all.
            if (column == "ProjectControl_JobNo")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    ret = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    ret = true;
                }
            }
            if (column == "ProjectControl_JobType")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    ret = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    ret = true;
                }
            }
            if (column == "ProjectControl_JobTitle")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    ret = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    ret = true;
                }
            }
            if (column == "ProjectControl_JobStatus")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    ret = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    ret = true;
                }
            }
            if (column == "ProjectControl_BUCode")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    ret = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    ret = true;
                }
            }
            if (column == "PM_General_Priority")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    ret = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    ret = true;
                }
            }
            if (column == "PM_General_Category")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    ret = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    ret = true;
                }
            }

            // ret stays false unless one of the seven column blocks matched.
            return ret;
        }
        #endregion

        #region 绑定Grid
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // "WHERE 1=1" lets each optional condition below be appended uniformly with a leading
            // AND, whether or not earlier ones were added.
            string strSql = @"SELECT EProjectId,ProjectControl_JobNo,ProjectControl_JobType,ProjectControl_JobStatus,ProjectControl_JobTitle,ProjectControl_BUCode,PM_General_Priority,PM_General_Category FROM dbo.Editor_EProject WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The job type condition compares the column with the selected item's display text,
            // not its value.
            if (this.drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }
            // Status is also checked for null, since changing the job type clears and reloads this
            // list and may leave nothing selected.
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));
            }
            if (!string.IsNullOrEmpty(txtJobNO.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                // Trailing "%" makes this a prefix match: "AB" finds job numbers beginning with
                // "AB", not ones merely containing it.
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // Column filters run on the SQL result in memory, after the SQL conditions and before
            // paging.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // RecordCount is the filtered total across all pages, taken before the table is cut
            // down to the current page.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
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
            // Stores the requested page on the grid, then rebuilds so BindGrid slices that page.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 改变每页显示的数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Page size comes from the dropdown's value as an integer; it takes effect on the
            // rebind that follows.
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
            // Sort state is stored on the grid before rebinding, since BindGrid reads grid state
            // rather than event arguments.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 弹窗关闭事件
        /// <summary>
        /// 弹窗关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Reloads the list after the edit window closes so changes made there appear.
            this.BindGrid();
        }
        #endregion

        #region 项目编辑
        /// <summary>
        /// 项目编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Only a single record is opened: SelectedRowID is used even if several rows are
            // selected.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            //获取选中的行标识
            string eProjectId = Grid1.SelectedRowID;
            var eProject = BLL.EProjectService.GeteProjectById(eProjectId);
            if (eProject != null)
            {
                // When the record is not found, the window keeps its previous title.
                Window1.Title = "TDC Editor(Job No. " + eProject.ProjectControl_JobNo + ")";
            }
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("TDCEditorEdit.aspx?eProjectId={0}", eProjectId, "编辑 - ")));
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // Reuses the toolbar edit logic; passing nulls works because btnEdit_Click reads
            // neither argument.
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// 双击选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-clicking a row opens the same edit window as the edit buttons.
            btnEdit_Click(null, null);
        }
        #endregion

        #region 删除验证
        /// <summary>
        /// 删除验证
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // Returns true when errInfo is empty; otherwise shows it in the top window if isShow
            // is set and returns false.
            string errInfo = string.Empty;

            if (string.IsNullOrEmpty(errInfo))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(errInfo);
                }
                return false;
            }
        }
        #endregion

        #region 获取权限按钮
        /// <summary>
        /// 获取权限按钮
        /// </summary>
        private void GetButtonPower()
        {
            // Edit buttons are unhidden only if this user's button list for the given menu id
            // includes "Modify"; otherwise they keep whatever visibility the markup gives them.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "38F7019D-E3A6-4621-A004-12B39FD14621");
            {
                if (buttonList.Count() > 0)
                {
                    if (buttonList.Contains("Modify"))
                    {
                        this.btnEdit.Hidden = false;
                        this.btnMenuEdit.Hidden = false;
                    }
                }
            }
        }
        #endregion

        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status list is emptied and refilled each time the job type changes; the two
            // branches differ only in the argument passed. The grid is not rebound here, so the
            // new filter applies on the next search.
            this.drpJobStatus.Items.Clear();
            if (this.drpJobType.SelectedText == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }
            if (this.drpJobType.SelectedText != "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Applies the current dropdown and job number filters by rebuilding Grid1 from page
            // one's current state.
            this.BindGrid();
        }

        #region Grid2的方法
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Each row selection reloads Grid2 with the details for that Grid1 row.
            string eProjectId = Grid1.SelectedRowID;
            this.BindGrid2(eProjectId);
        }

        private void BindGrid2(string eProjectId)
        {
            // Grid2 gets no column filtering, only paging over the full result for the given
            // project id.
            DataTable tb = BLL.TDCService.GetDataTable(eProjectId);

            // RecordCount is set to the full row total before GetPagedDataTable slices out the
            // current page.
            Grid2.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid2, tb);
            Grid2.DataSource = table;
            Grid2.DataBind();
        }

        protected void Grid2_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid2.PageIndex = e.NewPageIndex;
            // Grid2 keeps no id of its own; it reloads from whichever Grid1 row is selected at the
            // time.
            BindGrid2(Grid1.SelectedRowID);
        }

        protected void ddlPageSize2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same pattern as Grid1: store the size on Grid2, then reload for Grid1's selected
            // row.
            Grid2.PageSize = Convert.ToInt32(ddlPageSize2.SelectedValue);
            BindGrid2(Grid1.SelectedRowID);
        }

        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on Grid2 before reloading for Grid1's selected
            // row.
            Grid2.SortDirection = e.SortDirection;
            Grid2.SortField = e.SortField;
            BindGrid2(Grid1.SelectedRowID);
        }
        #endregion

        #region 查看
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // Same checks and title as editing, but the URL adds view=1 so the edit page opens in
            // view mode.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            //获取选中的行标识
            string eProjectId = Grid1.SelectedRowID;
            var eProject = BLL.EProjectService.GeteProjectById(eProjectId);
            if (eProject != null)
            {
                Window1.Title = "TDC Editor(Job No. " + eProject.ProjectControl_JobNo + ")";
            }
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("TDCEditorEdit.aspx?eProjectId={0}&view=1", eProjectId, "编辑 - ")));
        }
        #endregion
    }
}
