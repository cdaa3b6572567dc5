/*
 * Shows project records from Editor_EProject in a master grid and their key quantity rows in a
 * detail grid. BindGrid builds a parameterised query from the job type, job status and job number
 * boxes, then filters the result by the grid's column filters, counts it and cuts out the current
 * page. Paging, sorting, filtering, search and closing the popup window all set grid state first
 * and then call BindGrid again. Selecting a master row loads Grid2 from a stored procedure. The
 * edit and view actions open KeyQuantityEditorList.aspx in Window1 for the selected project.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.EditorManage
{
    public partial class KeyQuantityEditor : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included, because a new page object is built for
            // each request and the callback field would otherwise be empty when a filter postback
            // reaches BindGrid.
            FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Button visibility and the row double-click switch are set once, on the first
                // load.
                GetButtonPower();

                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstValue";
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                // BindGrid leaves out the job type condition when the selected value is the string
                // "null".
                BLL.Funs.FineUIPleaseSelectJobType(drpJobType);
                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                BLL.Funs.FineUIPleaseSelectJobStatus(drpJobStatus);

                // Makes the page size dropdown show the size the grid starts with, so the first
                // change in ddlPageSize_SelectedIndexChanged starts from a matching value.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets each optional condition below be appended with " AND ..." whether or
            // not any condition comes before it.
            string strSql = @"SELECT EProjectId,ProjectControl_JobNo,ProjectControl_JobType,ProjectControl_JobStatus,ProjectControl_JobTitle,ProjectControl_BUCode,PM_General_Priority,PM_General_Category FROM dbo.Editor_EProject WHERE 1=1 ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // The condition compares the column with the item's display text, not its value, so
            // the text must match what is stored in ProjectControl_JobType.
            if (this.drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }

            // Also checks for null because drpJobType_SelectedIndexChanged clears and refills this
            // list, and the selection can be empty afterwards.
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));
            }

            if (!String.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                // Prefix match: typing " AB1 " becomes "AB1%", which matches AB123 but not XAB1.
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();

            DataTable table = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // Column filters are applied in memory after the SQL query, and RecordCount is taken
            // from the filtered table, so the pager counts only rows that pass both.
            table = GetFilteredTable(Grid1.FilteredData, table);
            Grid1.RecordCount = table.Rows.Count;
            // The page, size and sort handlers set these values on Grid1 before calling BindGrid,
            // and Grid1 is passed here so the right page can be cut out.
            DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 过滤的Handler
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Each listed column uses the same rule: "equal" needs an exact, case-sensitive string
            // match, and "contain" needs a case-sensitive substring. For example, "AB12" contains
            // "B1" but does not equal "ab12". A column or operator not handled here leaves match
            // false, so the row is filtered out.
            bool match = false;
            if (column == "ProjectControl_JobNo")
            {
                string str = sourceObj.ToString();
                string fObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && str == fObj) //等于
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && str.Contains(fObj))
                {
                    match = true;
                }
            }
            if (column == "ProjectControl_JobType")
            {
                string str = sourceObj.ToString();
                string fObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && str == fObj) //等于
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && str.Contains(fObj))
                {
                    match = true;
                }
            }
            if (column == "ProjectControl_JobTitle")
            {
                string str = sourceObj.ToString();
                string fObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && str == fObj) //等于
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && str.Contains(fObj))
                {
                    match = true;
                }
            }

            if (column == "ProjectControl_JobStatus")
            {
                string str = sourceObj.ToString();
                string fObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && str == fObj) //等于
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && str.Contains(fObj))
                {
                    match = true;
                }
            }

            if (column == "ProjectControl_BUCode")
            {
                // A DBNull cell turns into an empty string through ToString, so it matches only an
                // empty "equal" value, but it matches any "contain" value that is empty.
                string registerDateStr = sourceObj.ToString();
                string sD = fillteredObj.ToString();
                if (fillteredOperator == "equal" && registerDateStr == sD) //等于
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && registerDateStr.Contains(sD))
                {
                    match = true;
                }
            }

            if (column == "PM_General_Priority")
            {
                string registerDateStr = sourceObj.ToString();
                string sD = fillteredObj.ToString();
                if (fillteredOperator == "equal" && registerDateStr == sD) //等于
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && registerDateStr.Contains(sD))
                {
                    match = true;
                }
            }

            if (column == "PM_General_Category")
            {
                string str = sourceObj.ToString();
                string fObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && str == fObj) //等于
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && str.Contains(fObj))
                {
                    match = true;
                }
            }

            return match;
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored first, so BindGrid cuts out the requested page.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the page size changes, and the current page index is kept for the rebind.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort direction and field are stored on the grid before the rebind so that the paging
            // step can use them.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            BindGrid();
        }
        /// <summary>
        /// 回发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Reloads Grid1 when the popup closes, so changes made in KeyQuantityEditorList.aspx
            // show up in the list.
            BindGrid();
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // SelectedRowID is read below, so the method stops with a message when nothing is
            // selected.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            // If no project is found, the window keeps its earlier title but still opens with the
            // id.
            var project = BLL.EProjectService.GeteProjectById(id);
            if (project != null)
            {
                Window1.Title = "Key Quantity Editor(Job No. " + project.ProjectControl_JobNo + ")";
            }

            // The selected project's id is passed as eProjectId, and the editor page loads that
            // project.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("KeyQuantityEditorList.aspx?eProjectId={0}", id, "编辑 - ")));
        }

        /// <summary>
        /// 菜单点击方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // Passes nulls, which is fine because btnEdit_Click reads neither argument, and the
            // selection check still applies.
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// 双击方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Runs only when EnableRowDoubleClickEvent has been switched on by GetButtonPower.
            btnEdit_Click(null, null);
        }
        #endregion

        #region 删除
        private bool judgementDelete(string id, bool isShow)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(result);
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion

        #region Other
        /// <summary>
        /// 下拉列表改变类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status list is rebuilt with a different code for the "Other" job type ("3") than
            // for the rest ("2"). Grid1 is not rebound here, and the new choice takes effect when
            // Search is clicked.
            this.drpJobStatus.Items.Clear();
            if (this.drpJobType.SelectedText == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }

            if (this.drpJobType.SelectedText != "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }

        /// <summary>
        /// 搜索按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Rebinds with the current dropdown and text box values, and keeps the grid's page
            // index.
            BindGrid();
        }

        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the names of the buttons the current user may use on this page's menu entry,
            // and only the name "Modify" is checked.
            var buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "070C3436-1408-430B-B8BD-C6D2CCB80103");
            // An empty list changes nothing, so the edit controls and double-click keep their
            // markup defaults.
            if (buttonList.Count() > 0)
            {
                //修改
                if (buttonList.Contains("Modify"))
                {
                    btnEdit.Hidden = false;
                    btnMenuEdit.Hidden = false;
                    // Double-click opens the editor through btnEdit_Click, so it is tied to the
                    // same permission as the edit buttons.
                    Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    Grid1.EnableRowDoubleClickEvent = false;
                }

            }
        }

        /// <summary>
        /// 选中行改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            string id = Grid1.SelectedRowID;

            // Loads the detail grid for the row that was just selected. Grid2 keeps its current
            // page index and size.
            BindGrid2(id);
        }

        /// <summary>
        /// 绑定第二个表格
        /// </summary>
        private void BindGrid2(string eProjectId)
        {
            SqlParameter[] parameterDetail = new List<SqlParameter>
            {
                new SqlParameter("@eprojectId", eProjectId)
            }.ToArray();
            // Grid2 rows come straight from the stored procedure and skip the in-memory column
            // filtering used for Grid1. The record count is taken before paging.
            DataTable table = BLL.SQLHelper.GetDataTableRunProc("Proc_KeyQuantityLists", parameterDetail);
            Grid2.RecordCount = table.Rows.Count;
            DataTable tb = GetPagedDataTable(Grid2, table);
            Grid2.DataSource = tb;
            Grid2.DataBind();
        }


        /// <summary>
        /// 分页索引改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.Grid2.PageIndex = e.NewPageIndex;
            // Each Grid2 handler reloads using Grid1's current selection, so the detail grid
            // always follows the selected master row.
            BindGrid2(Grid1.SelectedRowID);
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the page size changes, and Grid2's current page index is kept.
            this.Grid2.PageSize = Convert.ToInt32(ddlPageSize2.SelectedValue);
            BindGrid2(Grid1.SelectedRowID);
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            this.Grid2.SortDirection = e.SortDirection;
            // Sort settings are stored before the reload, in the same way as for Grid1.
            this.Grid2.SortField = e.SortField;
            BindGrid2(Grid1.SelectedRowID);
        }

        #endregion

        #region 菜单点主界面查看
        /// <summary>
        /// 菜单点击方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // Uses the same selection check and title as btnEdit_Click.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            var project = BLL.EProjectService.GeteProjectById(id);
            if (project != null)
            {
                Window1.Title = "Key Quantity Editor(Job No. " + project.ProjectControl_JobNo + ")";
            }

            // Differs from the edit action only by the view=1 query value, which is passed on to
            // the editor page.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("KeyQuantityEditorList.aspx?eProjectId={0}&view=1", id, "编辑 - ")));
        }
        #endregion
    }
}
