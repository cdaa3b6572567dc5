/*
 * Lists newly created projects from Editor_EProject in Grid1 and shows the resource plans of the
 * selected project in Grid2. Grid1 can be narrowed by drop-down, job-number and column-header
 * filters. BindGrid builds a parameterized query from the toolbar filters and narrows the result
 * with Grid1's header filters through FilterDataRowItemImplement. It then sets the record count
 * and binds one page. Selecting a Grid1 row works out which add and edit controls the user may see
 * for that project and loads its plans into Grid2. Add, edit and view open pages in Window1, keyed
 * by project id and, for Grid2 rows, by plan id; closing Window1 rebinds Grid1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;


namespace FineUIPro.Web.ResourcePlan
{
    public partial class ResourcePlan : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs outside the IsPostBack check, so the column matcher is set on every
            // request, including the postbacks where filtering, paging and sorting rebind Grid1.
            this.FilterDataRowItem = new FilterDataRowItemDelegate(FilterDataRowItemImplement);
            if (!IsPostBack)
            {
                ///绑定下拉框
                this.drpJobType.DataTextField = "ConstText";
                // Both drop-downs show ConstText and carry ConstValue. BindGrid treats the value
                // "null" as no filter, and when it does filter it compares the item's text, not
                // its value.
                this.drpJobType.DataValueField = "ConstValue";
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                BLL.Funs.FineUIPleaseSelectJobType(this.drpJobType);
                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                BLL.Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);
                // Grid1 is bound once here; later binds come from the search, filter, paging, sort
                // and dialog-close handlers.
                this.BindGrid();
            }
        }
        #endregion

        #region 数据绑定

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Only rows with IsNewCreate=1 are listed. Each toolbar filter below appends an AND
            // clause with its own parameter.
            string strSql = @"SELECT EProjectId,ProjectControl_JobNo,ProjectControl_JobType,
                                     ProjectControl_JobStatus,ProjectControl_JobTitle,ProjectControl_BUCode,
                                     PM_General_Priority,PM_General_Category,ProjectControl_LeadByName
                               FROM dbo.Editor_EProject 
                               WHERE IsNewCreate=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (this.drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                // The column is compared with the shown text of the chosen type.
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }

            // Unlike the type filter, this one is also skipped when no value is selected at all.
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));

            }
            if (!string.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                // This is a prefix match: "J12" becomes "J12%", which matches J12 and J120 but not
                // XJ12.
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // 2.获取当前分页数据并绑定至表格
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        /// <summary>
        /// 数据绑定
        /// </summary>
        public void BindGridPlan(string EProjectId)
        {
            // The left join keeps plans whose project row is missing, with empty project columns.
            // Grid2 is bound whole, without paging.
            string strSql = @"SELECT [ResourcePlanId] ,Resource_Plan.[EProjectId] ,[WO],ProjectControl_JobNo,
                                     ProjectControl_JobType,ProjectControl_JobStatus,ProjectControl_JobTitle,
                                     ProjectControl_BUCode,PM_General_Priority,PM_General_Category
                              FROM [Resource_Plan]
                             left join Editor_EProject on Resource_Plan.EProjectId=Editor_EProject.EProjectId
                             where 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();

            // An empty id adds no condition, so every plan would be listed.
            if (!string.IsNullOrEmpty(EProjectId))
            {
                strSql += " AND  Resource_Plan.EProjectId=@EProjectId ";
                listStr.Add(new SqlParameter("@EProjectId", EProjectId));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            this.Grid2.DataSource = tb;
            this.Grid2.DataBind();
        }
        #endregion

        #region 翻页 排序 过滤条件
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // BindGrid passes Grid1 to GetPagedDataTable, so the new index is stored before the
            // rebind.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        /// <summary>
        /// 下拉框选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size is the drop-down's value converted to an integer.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort field and direction are stored on Grid1 before the rebind.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        protected void Window1_Close(object sender, EventArgs e)
        {
            // Window1 hosts the add and edit pages, so closing it refreshes Grid1.
            this.BindGrid();
        }

        /// <summary>
        /// 过滤条件发生变化时触发数据绑定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Matches one row value against one header filter for seven named columns, comparing both
        /// as strings. "equal" needs an exact match and "contain" a case-sensitive substring.
        /// Example: with source "J1234" and filter "23", contain gives true and equal gives false.
        /// Any other column or operator leaves result false.
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool result = false;
            if (column == "ProjectControl_JobNo")
            {
                string _sourceCompare = sourceObj.ToString();
                string _fillteredCompare = fillteredObj.ToString();

                if (fillteredOperator == "equal" && _sourceCompare == _fillteredCompare)
                {
                    result = true;
                }
                else if (fillteredOperator == "contain" && _sourceCompare.Contains(_fillteredCompare))
                {
                    result = true;
                }
            }

            // Same rule as the job-number block, and likewise for each block below.
            if (column == "ProjectControl_JobType")
            {
                string _sourceCompare = sourceObj.ToString();
                string _fillteredCompare = fillteredObj.ToString();

                if (fillteredOperator == "equal" && _sourceCompare == _fillteredCompare)
                {
                    result = true;
                }
                else if (fillteredOperator == "contain" && _sourceCompare.Contains(_fillteredCompare))
                {
                    result = true;
                }
            }
            if (column == "ProjectControl_JobTitle")
            {
                string _sourceCompare = sourceObj.ToString();
                string _fillteredCompare = fillteredObj.ToString();

                if (fillteredOperator == "equal" && _sourceCompare == _fillteredCompare)
                {
                    result = true;
                }
                else if (fillteredOperator == "contain" && _sourceCompare.Contains(_fillteredCompare))
                {
                    result = true;
                }
            }

            if (column == "ProjectControl_JobStatus")
            {
                string _sourceCompare = sourceObj.ToString();
                string _fillteredCompare = fillteredObj.ToString();

                if (fillteredOperator == "equal" && _sourceCompare == _fillteredCompare)
                {
                    result = true;
                }
                else if (fillteredOperator == "contain" && _sourceCompare.Contains(_fillteredCompare))
                {
                    result = true;
                }
            }

            if (column == "ProjectControl_BUCode")
            {
                string _sourceCompare = sourceObj.ToString();
                string _fillteredCompare = fillteredObj.ToString();

                if (fillteredOperator == "equal" && _sourceCompare == _fillteredCompare)
                {
                    result = true;
                }
                else if (fillteredOperator == "contain" && _sourceCompare.Contains(_fillteredCompare))
                {
                    result = true;
                }
            }

            if (column == "PM_General_Priority")
            {
                string _sourceCompare = sourceObj.ToString();
                string _fillteredCompare = fillteredObj.ToString();

                if (fillteredOperator == "equal" && _sourceCompare == _fillteredCompare)
                {
                    result = true;
                }
                else if (fillteredOperator == "contain" && _sourceCompare.Contains(_fillteredCompare))
                {
                    result = true;
                }
            }

            if (column == "PM_General_Category")
            {
                string _sourceCompare = sourceObj.ToString();
                string _fillteredCompare = fillteredObj.ToString();

                if (fillteredOperator == "equal" && _sourceCompare == _fillteredCompare)
                {
                    result = true;
                }
                else if (fillteredOperator == "contain" && _sourceCompare.Contains(_fillteredCompare))
                {
                    result = true;
                }
            }

            return result;
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // A Grid1 row must be selected; its row id is the EProjectId used for both lookups
            // below.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var eProjectId = this.Grid1.SelectedRowID;
            List<Model.Resource_Plan> list = BLL.ResourcePlanService.GetResourcePlanByEProjectId(eProjectId);
            string otherYn = BLL.EProjectService.GeteProjectById(eProjectId).ProjectControl_JobType;
            // "Other" projects take no resource plan. Any other project may have at most two, so
            // the add page opens only while fewer than two exist.
            if (otherYn != "Other")
            {
                if (list != null && list.Count() >= 2)
                {
                    Alert.Show("最多只能填报二张资源！");
                }
                else
                {
                    // Opens the add page in Window1 with the project id in the query string.
                    PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("ResourcePlanAdd.aspx?eProjectId={0}", eProjectId, "新增 - ")));
                }
            }
            else
            {
                Alert.Show("Other类型的项目不用填报资源！");
            }
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            // Grid2's row id is the ResourcePlanId. Its data keys hold ResourcePlanId at index 0
            // and EProjectId at index 1, which is how Grid2_RowCommand reads them.
            string resourcePlanId = this.Grid2.SelectedRowID;
            var eProjectId = this.Grid2.DataKeys[Grid2.SelectedRowIndex];
            string eProjectId1 = eProjectId[1].ToString();
            Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(eProjectId1);
            // The edit page opens only when both the project and the current user's record are
            // found; otherwise the click does nothing.
            if (eProject != null)
            {
                Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(this.CurrUser.UserId);
                if (user != null)
                {
                    var role = BLL.Sys_RoleService.GetRole(user.RoleId);
                    PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("ResourcePlanEdit.aspx?ResourcePlanId={0}&&eProjectId={1}", resourcePlanId, eProject.EProjectId, "编辑 - ")));
                }
            }

        }

        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // Reuses the toolbar handler, which never reads its arguments, so null is passed.
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// 行选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            var eProjectId = this.Grid1.SelectedRowID;
            // Button visibility is worked out for each newly selected project before its plans are
            // loaded into Grid2.
            GetButtonPower(eProjectId);
            BindGridPlan(eProjectId);
        }


        /// <summary>
        /// 行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            string resourcePlanId = this.Grid2.SelectedRowID;
            // The data keys come from the clicked row index, while the plan id comes from
            // SelectedRowID.
            var eProjectId = this.Grid2.DataKeys[e.RowIndex];
            string eProjectId1 = eProjectId[1].ToString();
            PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("ResourcePlanEdit.aspx?ResourcePlanId={0}&eProjectId={1}", resourcePlanId, eProjectId1, "编辑 - ")));
        }
        protected void Grid2_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The clicked row's key pair: the plan id at 0 and the project id at 1.
            var ids = this.Grid2.DataKeys[e.RowIndex];
            string resourcePlanId = ids[0].ToString();
            string eProjectId = ids[1].ToString();
            string otherYn = BLL.EProjectService.GeteProjectById(eProjectId).ProjectControl_JobType; 
            // Only plans of "Other" projects can be closed by hand. For any other project the
            // warning shows whatever the command was.
            if (otherYn == "Other")
            {

                if (e.CommandName == "close")
                {
                    // The plan id and 1 are passed to UpdateManHourPlanAccountDisabled; the alert
                    // then reports the linked man-hours as AccountDisabled.
                    BLL.PlanService.UpdateManHourPlanAccountDisabled(resourcePlanId, 1);
                    Alert.Show("此资源关联的人工时AccountDisabled!");
                }
            }
            else
            {
                Alert.Show("Other类型才可手动AccountDisabled!");
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 判断是否可以被删除
        /// </summary>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string content = string.Empty;
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content);
                }
                return false;
            }
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 权限按钮方法
        /// </summary>
        private void GetButtonPower(string eprojectId)
        {
            // Buttons and double-click start hidden and off here, then are revealed according to
            // the project and the user's rights.
            this.btnNew.Hidden = true;
            this.btnEdit.Hidden = true;
            this.btnMenuEdit.Hidden = true;
            this.Grid2.EnableRowDoubleClickEvent = false;
            // The project, the user's button list for this menu id, and the user with their role
            // feed the three checks below.
            var eProject = BLL.EProjectService.GeteProjectById(eprojectId);
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "BC216B1B-4DD4-49E9-8B6D-A207E674455A");
            //如果非admin用户
            Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(this.CurrUser.UserId);
            var role = BLL.Sys_RoleService.GetRole(user.RoleId);
            // First case: the lead-by name contains "CTE" (a null name counts as empty), or the
            // user id equals BLL.Const.sysglyUserId. All edit controls then show only if the user
            // is in the department with this fixed id.
            if ((eProject.ProjectControl_LeadByName ?? string.Empty).Contains("CTE") || (CurrUser.UserId == BLL.Const.sysglyUserId))
            {
                if (user != null)
                {
                    if (user.DepartId == "01ED3DA9-589A-494C-9188-94BFD6DC761E")
                    {
                        this.btnNew.Hidden = false;
                        this.btnEdit.Hidden = false;
                        this.btnMenuEdit.Hidden = false;
                        this.Grid2.EnableRowDoubleClickEvent = true;
                    }
                }
            }
            else if (role.RoleName == "PPE" && buttonList.Count() > 0 || (CurrUser.UserId == BLL.Const.sysglyUserId))
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                    this.Grid2.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid2.EnableRowDoubleClickEvent = false;
                }

            }
            // This check is not chained with else, so it also runs after either case above. For a
            // non-PPE user with buttons, or the sysglyUserId user, it can reveal more controls.
            // Without "Modify" it turns double-click off even if the first case turned it on.
            if (buttonList.Count() > 0 && role.RoleName != "PPE" || (CurrUser.UserId == BLL.Const.sysglyUserId))
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;

                }
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                    this.Grid2.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid2.EnableRowDoubleClickEvent = false;
                }

            }
        }

        #endregion

        #region 下拉框选择事件
        /// <summary>
        /// 下拉框选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.drpJobStatus.Items.Clear();
            // Exactly one of the two calls runs: the status list is rebuilt with "3" for type
            // "Other" and "2" for any other type. Grid1 is not rebound until Search is pressed.
            if (this.drpJobType.SelectedText == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3",true);
            }
            if (this.drpJobType.SelectedText != "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }
        #endregion

        #region 查询

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Rebinds Grid1 with the current drop-down and job-number filters.
            BindGrid();
        }
        #endregion

         /// <summary>
         /// 右键查看按钮
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // Uses the same keys as edit, the plan id from SelectedRowID and the project id from
            // data key index 1, and opens the view page in Window1.
            if (Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string resourcePlanId = this.Grid2.SelectedRowID;
            var eProjectId = this.Grid2.DataKeys[Grid2.SelectedRowIndex];
            string eProjectId1 = eProjectId[1].ToString();
            PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("ResourcePlanView.aspx?ResourcePlanId={0}&eProjectId={1}", resourcePlanId, eProjectId1, "编辑 - ")));
           

        }
    }
}
