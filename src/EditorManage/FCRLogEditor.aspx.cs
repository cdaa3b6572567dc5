/*
 * Lists Editor_EProject rows in Grid1, filtered by job type, job status and a job-number prefix,
 * and shows the FCR log rows of the selected project in Grid2. Page_Load fills the dropdowns,
 * applies button permissions and binds Grid1 on the first request only. After that, the search
 * button, the header filter, paging, sorting, the page-size dropdown and closing the popup each
 * call BindGrid, which re-runs the query and slices the result to the current page. Selecting a
 * Grid1 row calls BindGrid2 with Grid1.SelectedRowID, and every Grid2 paging or sorting event
 * reads that same selection again. The edit and view actions open Window1 on FCRLogEditorList.aspx
 * for the selected project.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;
using FineUIPro.Web.common;

namespace FineUIPro.Web.EditorManage
{
    public partial class FCRLogEditor : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on every request, postbacks included, before any handler can reach
            // BindGrid, because GetFilteredTable in BindGrid matches header-filter values through
            // this delegate.
            this.FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Runs only on the first request, so the visibility and double-click settings it
                // makes are decided once per page load.
                this.GetButtonPower();
                //项目类型
                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstValue";
                // The text field is what BindGrid later sends to SQL, and the value field is only
                // used to detect the "null" no-filter choice.
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                // BindGrid skips the job type condition when SelectedValue is the string "null".
                Funs.FineUIPleaseSelectJobType(this.drpJobType);
                //项目状态
                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);
                // 每页记录数
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();               
                this.BindGrid();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // "WHERE 1=1" lets each optional filter below be appended as " AND ..." without
            // tracking whether it is the first condition.
            string strSql = @"SELECT EProjectId,ProjectControl_JobNo,ProjectControl_JobType,ProjectControl_JobStatus,ProjectControl_JobTitle,ProjectControl_BUCode,PM_General_Priority,PM_General_Category FROM dbo.Editor_EProject WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                // The column is compared with the item's display text, not its ConstValue.
                listStr.Add(new SqlParameter("@JobType", drpJobType.SelectedItem.Text));
            }

            // Unlike the job type check, this one also skips when SelectedValue is null, for
            // example after drpJobType_SelectedIndexChanged has cleared and refilled the list.
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", drpJobStatus.SelectedItem.Text));
            }
            if (!string.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                // Prefix match on the trimmed input: typing " AB12 " sends "AB12%", which matches
                // "AB12-001" but not "XAB12".
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // Header filters are applied in memory to the full query result, and RecordCount is
            // taken after filtering so the pager counts only matching rows. GetPagedDataTable then
            // cuts out the rows for Grid1's current PageIndex and PageSize.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 单元格自定义过滤
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Stays false for any column not handled below and for any operator other than "equal"
            // or "contain", so such filters hide every row.
            bool isMatched = false;
            /// 自定义“包含”过滤
            if (column == "ProjectControl_JobNo")
            {
                // Both sides are compared as strings. "equal" needs an exact, case-sensitive
                // match, while "contain" is a case-sensitive substring test: the filter "12"
                // matches "J-1203", but "j" does not match "J-1203".
                string realObj = sourceObj.ToString();
                string filterObj = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (realObj == filterObj)
                    {
                        isMatched = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (realObj.Contains(filterObj))
                    {
                        isMatched = true;
                    }
                }
            }
            // Same equal/contain logic as the job number block; the seven column blocks differ
            // only in the column name they test.
            if (column == "ProjectControl_JobType")
            {
                string realObj = sourceObj.ToString();
                string filterObj = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (realObj == filterObj)
                    {
                        isMatched = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (realObj.Contains(filterObj))
                    {
                        isMatched = true;
                    }
                }
            }
            if (column == "ProjectControl_JobTitle")
            {
                string realObj = sourceObj.ToString();
                string filterObj = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (realObj == filterObj)
                    {
                        isMatched = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (realObj.Contains(filterObj))
                    {
                        isMatched = true;
                    }
                }
            }
            // Header filtering on status works on the stored text, independently of the
            // drpJobStatus condition already applied in SQL.
            if (column == "ProjectControl_JobStatus")
            {
                string realObj = sourceObj.ToString();
                string filterObj = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (realObj == filterObj)
                    {
                        isMatched = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (realObj.Contains(filterObj))
                    {
                        isMatched = true;
                    }
                }
            }
            if (column == "ProjectControl_BUCode")
            {
                string realObj = sourceObj.ToString();
                string filterObj = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (realObj == filterObj)
                    {
                        isMatched = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (realObj.Contains(filterObj))
                    {
                        isMatched = true;
                    }
                }
            }
            // Priority is also converted with ToString, so a numeric filter value such as 1
            // matches the text "1".
            if (column == "PM_General_Priority")
            {
                string realObj = sourceObj.ToString();
                string filterObj = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (realObj == filterObj)
                    {
                        isMatched = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (realObj.Contains(filterObj))
                    {
                        isMatched = true;
                    }
                }
            }
            if (column == "PM_General_Category")
            {
                string realObj = sourceObj.ToString();
                string filterObj = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (realObj == filterObj)
                    {
                        isMatched = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (realObj.Contains(filterObj))
                    {
                        isMatched = true;
                    }
                }
            }
            // A column name matches at most one block, so the result comes from that block alone.
            return isMatched;
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be stored before rebinding, because GetPagedDataTable reads
            // Grid1.PageIndex to choose the rows.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }



        /// <summary>
        /// 前往指定页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 expects the dropdown values to be integers. The grid is re-queried,
            // not just re-sliced.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort settings are stored on the grid before BindGrid re-runs the query and paging.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }


        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Re-queries so changes saved in the popup show up in the list.
            this.BindGrid();
        }

        /// <summary>
        /// 弹出窗口修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Stops with an alert when no row is selected; otherwise the project ID comes from
            // Grid1.SelectedRowID.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(id);
            if (eProject!=null)
            {
                // When no project is found, Window1 keeps whatever title it already had.
                Window1.Title = "FCR Log Editor(Job No. " + eProject.ProjectControl_JobNo + ")";
            }
            // Registers a client script that opens Window1 on FCRLogEditorList.aspx with the
            // project ID in the query string, without the view=1 flag that btnMenuView_Click adds.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("FCRLogEditorList.aspx?eProjectId={0}", id, "编辑 - ")));
        }


        /// <summary>
        /// 浮动菜单修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // Null arguments are fine here because btnEdit_Click never reads sender or e.
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// DataGrid双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // This event only fires when GetButtonPower found the Modify right and enabled row
            // double-click.
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// 删除验证
        /// </summary>
        private bool judgementDelete(string id, bool isShow)
        {
            string returnValue = String.Empty;
            if (string.IsNullOrEmpty(returnValue))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(returnValue);
                }
                return false;
            }
        }
        #endregion

        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status list is rebuilt for the chosen job type, and the grid is not rebound, so
            // the new choice only applies at the next search.
            this.drpJobStatus.Items.Clear();
            if (this.drpJobType.SelectedText == "Other")
            {
                // The two conditions are complementary, so exactly one InitConstValueProjectStatus
                // call runs: "3" when the type text is "Other", "2" for any other type.
                ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }
            if (this.drpJobType.SelectedText != "Other")
            {
                ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        #region 按钮权限
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the names of the buttons the current user may use under this GUID-identified
            // menu.
            List<string> buttonList = CommonService.GetAllButtonList(CurrUser.UserId, "BAFC1DBF-CA33-43A8-8338-AB3510B77BCB");
            // If the list is empty, nothing is changed, so the edit buttons and double-click keep
            // the settings from the markup.
            if (buttonList.Count() > 0)
            {
                //修改权限
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                    // One Modify right controls the toolbar button, the context-menu item and row
                    // double-click together.
                    this.Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid1.EnableRowDoubleClickEvent = false;
                }
            }
        }
        #endregion

        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Each row selection reloads Grid2 with only that project's FCR log rows.
            var eProjectId = Grid1.SelectedRowID;
            BindGrid2(eProjectId);
        }

        #region Grid2绑定事件
        void BindGrid2(string eProjectId)
        {
            // No search or header filter applies here; the only condition is the parameterized
            // project ID.
            string strSql = @"SELECT FCRLogId, EProjectId, FCRNo, 
                                     DisciplineId, DisciplineName, CategoryId, 
                                     CategoryName, Initiator, InitiatorName, 
                                     CDIId, CDIName, TDCRecDate, FCRIssueDate, 
                                     ConReturnDate, CostYorN, CostCNY, 
                                     SchYorN, SchDays, Remark, DesignReason
                        FROM Editor_FCRLog 
                        WHERE EProjectId=@eProjectId";
            SqlParameter[] parameter = new List<SqlParameter>
                {
                    new SqlParameter("@eProjectId", eProjectId)
                }.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount comes from the unpaged result so the pager shows the full count, and
            // GetPagedDataTable then takes the current page using Grid2's own PageIndex and
            // PageSize.
            Grid2.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid2, tb);
            Grid2.DataSource = table;
            Grid2.DataBind();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid2.PageIndex = e.NewPageIndex;
            // Grid2's paging, page-size and sort handlers all read Grid1.SelectedRowID again, so
            // they depend on the Grid1 selection still being in place.
            BindGrid2(Grid1.SelectedRowID);
        }

        /// <summary>
        /// 前往指定页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 expects the second page-size dropdown to hold integer values as
            // well.
            Grid2.PageSize = Convert.ToInt32(ddlPageSize2.SelectedValue);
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
            this.Grid2.SortField = e.SortField;
            BindGrid2(Grid1.SelectedRowID);
        }
        #endregion

        /// <summary>
        /// 编辑弹出浮动菜单权限
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // Same selection check, title update and popup as btnEdit_Click, but not tied to the
            // Modify right in GetButtonPower.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(id);
            if (eProject != null)
            {
                Window1.Title = "FCR Log Editor(Job No. " + eProject.ProjectControl_JobNo + ")";
            }
            // Appends view=1 to the query string, which is the only difference from the URL
            // btnEdit_Click opens.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("FCRLogEditorList.aspx?eProjectId={0}&view=1", id, "编辑 - ")));
        }
    }
}
