/*
 * Lists projects in a master grid (Grid1) and, for the selected project, shows its design input
 * records in Grid2 and the notices tied to those inputs in Grid3. Each grid is rebuilt from a
 * parameterised SQL query assembled from the page's filter controls, then narrowed in memory by
 * the grid's column filters through FilterDataRowItemImplement before binding. Most handlers read
 * Grid1.SelectedRowID, or the Grid2/Grid3 selection, as shared state, then check the current user
 * against the project manager, EM manager, issuer or receiver. Only after those checks do they
 * open a dialog window or call BLL services to change records. Closing a dialog rebinds the detail
 * grids so its changes appear. Project-level steps (completing the plan with e-mails, submitting
 * for filing, confirming documents) change Editor_EProject flags and rebind Grid1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using FineUIPro;

namespace FineUIPro.Web.Design
{
    public partial class DesignInput : PageBase
    {
        #region DefinedProperty

        #endregion
        #region Page_Load
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The filter delegate is assigned on every request, postbacks included, because
            // GetFilteredTable in all three BindGrid methods relies on it to judge each cell
            // against the grid's column filters.
            this.FilterDataRowItem = FilterDataRowItemImplement;
            // Dropdowns and the first Grid1 bind are set up only on the first request; on
            // postbacks the controls keep their state and the event handlers do the rebinding.
            if (!IsPostBack)
            {

                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstValue";
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                // BindGrid treats a selected value of "null" as no job type filter, so the
                // unselected entry of this list is expected to carry that value.
                BLL.Funs.FineUIPleaseSelectJobType(this.drpJobType);

                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                BLL.Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);

                // Keeps the page-size dropdown in step with the grid's configured PageSize, so
                // ddlPageSize_SelectedIndexChanged starts from the same number.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }
        private void BindGrid()
        {
            // DesignInputCompleted is 1 only when the project has at least one Design_Input row
            // and every one of them has IsComplete=1. For example, 3 inputs with 3 complete give
            // 1, 3 inputs with 2 complete give 0, and 0 inputs give 0 because the count>0 test
            // fails. WHERE 1=1 lets each optional filter below be appended as " AND ...".
            string strSql = @"SELECT EProjectId,e.ProjectControl_JobNo,
                                     e.ProjectControl_JobType,e.ProjectControl_JobStatus,
                                     e.ProjectControl_JobTitle,e.ProjectControl_BUCode,
				                     (CASE WHEN (SELECT COUNT(*) FROM dbo.Design_Input input WHERE input.EProjectId=e.EProjectId) =
				                                (SELECT COUNT(*) FROM dbo.Design_Input input WHERE input.EProjectId=e.EProjectId AND input.IsComplete=1)
                                                 AND (SELECT COUNT(*) FROM dbo.Design_Input input WHERE input.EProjectId=e.EProjectId)>0
                                           THEN 1 ELSE 0 end) AS DesignInputCompleted
                                FROM dbo.Editor_EProject e WHERE 1=1 ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // The parameter takes the item's display text, not its value, so
            // ProjectControl_JobType is compared against the text shown in the dropdown.
            if (drpJobType.SelectedValue != "null")
            {
                strSql += " AND e.ProjectControl_JobType=@JobType ";
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }
            // Status is also checked for a real null because drpJobType_SelectedIndexChanged
            // clears and rebuilds drpJobStatus, which can leave no selection.
            if (drpJobStatus.SelectedValue != "null" && drpJobStatus.SelectedValue!=null)
            {
                strSql += " AND e.ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));
            }
            // The job number filter is a prefix match: "AB" becomes "AB%", which matches "AB123"
            // but not "XAB1".
            if (!string.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                strSql += " AND e.ProjectControl_JobNo LIKE @jobNO ";
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim()+"%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);


            // Column filters run in memory after the SQL filters. RecordCount is taken from the
            // filtered table before paging, so the pager counts every matching row and not just
            // one page.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            Grid1.RecordCount = tb.Rows.Count;
            // Only Grid1 is paged here: GetPagedDataTable cuts the table to the grid's current
            // page. Grid2 and Grid3 bind their whole tables.
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// Rebinding makes BindGrid read the new Grid1.FilteredData.
        /// </summary>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 自定义过滤数据行
        /// </summary>
        private bool FilterDataRowItemImplement(Object sourceObj, String fillteredOperator, Object fillteredObj, String column)
        {
            // Called per cell by the grid filter. It returns true only for the operators "equal"
            // (exact string match) and "contain" (case-sensitive substring). Any other operator,
            // or a column not listed below, yields false. For example, source "J-1001" with filter
            // "100" passes "contain" but fails "equal".
            bool retValue = false;
            if (column == "ProjectControl_JobNo")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }
            if (column == "ProjectControl_JobType")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }
            if (column == "ProjectControl_JobTitle")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }
            if (column == "ProjectControl_JobStatus")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }

            if (column == "ProjectControl_BUCode")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }

            // From here the column names are the ones Grid2 and Grid3 produce, because one
            // delegate serves every grid on the page. DesignInputName holds both names joined by
            // "<br/> " in BindGrid2, so an "equal" filter must match that whole string, while
            // "contain" can match either name.
            if (column == "DesignInputName")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }

            if (column == "DesignInputNo")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }

            if (column == "IssuedDiscipline")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }

            if (column == "IssuedMan")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }

            if (column == "ReceivedDiscipline")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }

            if (column == "ReceivedMan")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }
            if (column == "MutualIssuedNo")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }
            if (column == "MutualIssuedName")
            {
                string tbSource = sourceObj.ToString();
                string tbFillter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && tbSource == tbFillter)
                {
                    retValue = true;
                }
                if (fillteredOperator == "contain" && tbSource.Contains(tbFillter))
                {
                    retValue = true;
                }
            }
            return retValue;
        }

        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // The new index has to be on the grid before BindGrid, because GetPagedDataTable picks
            // the page from Grid1's current settings.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Page size comes from the dropdown's value string. The page is re-sliced with the new
            // size by BindGrid.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Sort settings are stored on Grid1 first so they are in place when BindGrid pages and
            // binds the table.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first stops the rebuilt list from adding to the old items.
            this.drpJobStatus.Items.Clear();
            // Job type "Other" loads the status group with argument "3". Any other text, including
            // the unselected entry, uses "2". Grid1 is not rebound here; the new status list only
            // applies on the next search.
            if (drpJobType.SelectedText == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }
            if (drpJobType.SelectedText != "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Re-runs the Grid1 query with the current job type, status and job number inputs.
            BindGrid();
        }

        protected void btnFind_Click(object sender, EventArgs e)
        {
            // Applies Grid2's own name and discipline text boxes to the currently selected
            // project.
            string eprojectId = Grid1.SelectedRowID;
            BindGrid2(eprojectId);
        }

        protected void btnFind3_Click(object sender, EventArgs e)
        { 
            string eprojectId = this.Grid1.SelectedRowID;
            BindGrid3(eprojectId);
        }

        /// <summary>
        /// Refreshes Grid2 after the matrix dialog closes, but only while a project is still
        /// selected, since BindGrid2 filters on that id.
        /// </summary>
        protected void Window1_Close(object sender, EventArgs e)
        {
            string eProjectId = this.Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(eProjectId))
            {
                BindGrid2(eProjectId);
            }
        }

        protected void Window2_Close(object sender, EventArgs e)
        {
            string eProjectId = this.Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(eProjectId))
            {
                BindGrid2(eProjectId);
            }
        }

        /// <summary>
        /// hdDesignInputId is the hidden field registered through GetSaveStateReference when
        /// Window3 is opened by the notice buttons. A non-empty value makes this handler call
        /// BindGrid3 with it, after Grid2 has been refreshed.
        /// </summary>
        protected void Window3_Close(object sender, EventArgs e)
        {
            string eProjectId = this.Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(eProjectId))
            {
                BindGrid2(eProjectId);
            }
            string designInputId = this.hdDesignInputId.Text;
            if (!string.IsNullOrEmpty(designInputId))
            {
                BindGrid3(designInputId);
            }
        }

        /// <summary>
        /// Opening the matrix needs three things: a Grid1 selection, a project whose PM_General_CDI
        /// is "CTE", and a current user who is that project's project manager or EM manager.
        /// Projects with any other PM_General_CDI value get the message that design input applies
        /// only to CTE-designed projects.
        /// </summary>
        protected void btnMatrix_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请选择项目!");
                return;
            }
            string eprojectId = this.Grid1.SelectedRowID;
            var eProject = BLL.EProjectService.GeteProjectById(eprojectId);
            if (eProject.PM_General_CDI == "CTE")
            {
                if (eProject != null)
                {
                    if (this.CurrUser.UserId == eProject.ProjectControl_ProjectManagerId || this.CurrUser.UserId == eProject.ProjectControl_EMManagerId)
                    {
                        this.Window1.Title = "Design Input Matrix (Job No. " + eProject.ProjectControl_JobNo + ")"; ;
                        // The matrix page receives the project id in the query string, and
                        // Window1_Close refreshes Grid2 when it closes.
                        PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("DesignInputMatrix.aspx?eProjectId={0}", eprojectId, "编辑 - ")));
                    }
                    else
                    {
                        Alert.ShowInParent("只能由所选项目的PM或EM操作!");
                    }
                }
            }
            else
            {
                Alert.ShowInParent("专业互提条件输入只适用于CTE设计的项目，不适用于CDI外委项目!");
            }

        }

        /// <summary>
        /// Same selection, "CTE" and PM/EM checks as btnMatrix_Click, but it opens
        /// OtherDesignInput.aspx.
        /// </summary>
        protected void btnOther_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请选择项目!");
                return;
            }
            string eprojectId = this.Grid1.SelectedRowID;
            var eProject = BLL.EProjectService.GeteProjectById(eprojectId);
            if (eProject.PM_General_CDI == "CTE")
            {
                if (eProject != null)
                {
                    if (this.CurrUser.UserId == eProject.ProjectControl_ProjectManagerId || this.CurrUser.UserId == eProject.ProjectControl_EMManagerId)
                    {
                        this.Window2.Title = "Other Design Input (Job No. " + eProject.ProjectControl_JobNo + ")"; ;
                        PageContext.RegisterStartupScript(Window6.GetShowReference(string.Format("OtherDesignInput.aspx?eProjectId={0}", eprojectId, "编辑 - ")));
                    }
                    else
                    {
                        Alert.ShowInParent("只能由所选项目的PM或EM操作!");
                    }
                }
            }
            else
            {
                Alert.ShowInParent("专业互提条件输入只适用于CTE设计的项目，不适用于CDI外委项目!");
            }
        }

        /// <summary>
        /// 表格行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // btnMatrix_Click does not read its arguments, so nulls are passed; its selection and
            // permission checks still apply to the double-clicked row.
            btnMatrix_Click(null, null);
        }

        /// <summary>
        /// 表格行选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Both detail grids are rebuilt for the newly selected project. Any text entered in
            // their toolbar filters still applies.
            string eprojectId = this.Grid1.SelectedRowID;
            BindGrid2(eprojectId);
            BindGrid3(eprojectId);
        }

        #endregion

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid2(string eprojectId)
        {
            // The "<br/> " joins the Chinese and English names so the grid shows them on two
            // lines. The LEFT JOINs keep inputs whose IssuedMan or ReceivedMan has no matching
            // Sys_User row, leaving the user name null.
            string strSql = @"SELECT  input.DesignInputId,input.DesignRectId,(input.DesignInputChName+'<br/> '+input.DesignInputEnName) AS DesignInputName,
                                      input.DesignInputNo,input.IssuedDiscipline,input.IssuedDisciplineCode,input.ReceivedDiscipline,
									  i.UserName AS IssuedMan,r.UserName AS ReceivedMan,input.PlanStartDate,input.PlanEndDate,input.ActStartDate,
									  input.ActEndDate,input.IsComplete      
                              FROM dbo.Design_Input input
							  LEFT JOIN dbo.Sys_User i ON i.UserId = input.IssuedMan
							  LEFT JOIN dbo.Sys_User r ON r.UserId = input.ReceivedMan
							  WHERE input.EProjectId=@EProjectId ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@EProjectId", eprojectId));
            // Matches the text anywhere in either name. For example, "pipe" becomes "%pipe%".
            if (!string.IsNullOrEmpty(this.txtDesignInputName.Text))
            {
                strSql += " AND (input.DesignInputChName LIKE @designInputName OR input.DesignInputEnName LIKE @designInputName)";
                listStr.Add(new SqlParameter("@designInputName", "%" + this.txtDesignInputName.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtIssuedDiscipline.Text))
            {
                strSql += " AND input.IssuedDiscipline LIKE @IssuedDiscipline ";
                listStr.Add(new SqlParameter("@IssuedDiscipline", "%" + this.txtIssuedDiscipline.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtReceivedDiscipline.Text))
            {
                strSql += " AND input.ReceivedDiscipline LIKE @ReceivedDiscipline ";
                listStr.Add(new SqlParameter("@ReceivedDiscipline", "%" + this.txtReceivedDiscipline.Text.Trim() + "%"));
            }
            // ORDER BY is appended after every optional AND clause because it must close the
            // statement.
            strSql += " ORDER BY input.IssuedDisciplineCode"; ;

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);


            // Unlike Grid1 there is no paging step, so RecordCount equals the number of rows
            // bound.
            tb = GetFilteredTable(Grid2.FilteredData, tb);
            Grid2.RecordCount = tb.Rows.Count;

            Grid2.DataSource = tb;
            Grid2.DataBind();


        }

        protected void Grid2_FilterChange(object sender, EventArgs e)
        {
            // Rebinds with Grid1's current selection so the new Grid2 column filter is applied to
            // the same project.
            BindGrid2(this.Grid1.SelectedRowID);
        }

        protected void Grid3_FilterChange(object sender, EventArgs e)
        {
            BindGrid3(this.Grid1.SelectedRowID);
        }

        private void BindGrid3(string eprojectId)
        {
            // Produces one row per notice, with discipline and date columns taken from its design
            // input. Because the WHERE tests input.EProjectId, notices with no matching input are
            // dropped even though the join is LEFT. IsNeedConfirm is converted to the text 'Yes'
            // or 'No', so an "equal" column filter on it must use those words.
            string strSql = @"SELECT notice.DesignNoticeId, notice.DesignStage,notice.MutualIssuedNo,notice.MutualIssuedName,notice.MutualIssuedDef,
                                     notice.PlanMutualIssuedDate,notice.ActMutualIssuedDate,input.IssuedDiscipline,input.ReceivedDiscipline,
									 input.DesignInputNo,input.ActStartDate,input.ActEndDate, 
                                     (CASE WHEN notice.IsNeedConfirm=1 THEN 'Yes' ELSE 'No' END) AS IsNeedConfirm,
									 notice.ConfirmResult,i.UserName AS IssuedMan,r.UserName AS ReceivedMan,notice.ReceivedManDef
                              FROM dbo.Design_Notice notice
							  LEFT JOIN dbo.Design_Input input ON input.DesignInputId = notice.DesignInputId
							  LEFT JOIN dbo.Sys_User i ON i.UserId = notice.IssuedMan
							  LEFT JOIN dbo.Sys_User r ON r.UserId = notice.ReceivedMan
							  WHERE input.EProjectId=@EProjectId";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@EProjectId", eprojectId));
            if (!string.IsNullOrEmpty(this.txtDesignInputName3.Text))
            {
                // Unlike Grid2, the name filter here searches only MutualIssuedName.
                strSql += " AND notice.MutualIssuedName LIKE @designInputName ";
                listStr.Add(new SqlParameter("@designInputName", "%" + this.txtDesignInputName3.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtIssuedDiscipline3.Text))
            {
                strSql += " AND input.IssuedDiscipline LIKE @IssuedDiscipline ";
                listStr.Add(new SqlParameter("@IssuedDiscipline", "%" + this.txtIssuedDiscipline3.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtReceivedDiscipline3.Text))
            {
                strSql += " AND input.ReceivedDiscipline LIKE @ReceivedDiscipline ";
                listStr.Add(new SqlParameter("@ReceivedDiscipline", "%" + this.txtReceivedDiscipline3.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);


            tb = GetFilteredTable(Grid3.FilteredData, tb);
            Grid3.RecordCount = tb.Rows.Count;

            Grid3.DataSource = tb;
            Grid3.DataBind();
        }

        /// <summary>
        /// 菜单修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
             // The project permission check runs before the Grid2 selection check. A missing
             // project gets the same PM/EM message as a user without permission.
             var project = BLL.EProjectService.GeteProjectById(this.Grid1.SelectedRowID);
                if (project != null)
                {
                    if (this.CurrUser.UserId == project.ProjectControl_ProjectManagerId || this.CurrUser.UserId == project.ProjectControl_EMManagerId)
                    {
                        if (this.Grid2.SelectedRowIndexArray.Length == 0)
                        {
                            Alert.ShowInParent("请选择设计输入!");
                            return;
                        }
                        string designInputId = this.Grid2.SelectedRowID;
                        // Opens the plan editor for the selected input in Window2; Window2_Close
                        // rebinds Grid2 afterwards.
                        PageContext.RegisterStartupScript(Window2.GetShowReference(string.Format("DesignInputPlan.aspx?designInputId={0}", designInputId, "编辑 - ")));
                    }
                    else
                    {
                        Alert.ShowInParent("只能由该项目的PM或EM操作!");
                    }
                }
                else
                {
                    Alert.ShowInParent("只能由该项目的PM或EM操作!");
                }
        }

        /// <summary>
        /// 完成设计输入策划
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCompletePlan_Click(object sender, EventArgs e)
        {
            // Completing the plan needs a selected project, a current user who is its PM or EM, a
            // project not already marked complete, and fully planned inputs.
            var getEProjectId = this.Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(getEProjectId))
            {
                var getProject = BLL.EProjectService.GeteProjectById(getEProjectId);
                if (getProject != null)
                {
                    if (this.CurrUser.UserId == getProject.ProjectControl_ProjectManagerId || this.CurrUser.UserId == getProject.ProjectControl_EMManagerId)
                    {
                        if (getProject.DesignPlanIsComplete == true)
                        {
                            ShowNotify("The design input plan has been completed ,Cannot be repeated!", MessageBoxIcon.Warning);
                            return;
                        }
                        // Every input must have an issuer, a receiver, and both planned dates; the
                        // first gap ends the loop. If the service returns no inputs, the loop does
                        // not run, flag stays true and the plan is marked complete.
                        bool flag = true;
                        var listInput = BLL.DesignInputService.GetDesignInputByProject(getEProjectId);
                        foreach (var item in listInput)
                        {
                            if (item.IssuedMan == null || item.ReceivedMan == null || !item.PlanStartDate.HasValue || !item.PlanEndDate.HasValue)
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (flag == false)
                        {
                            ShowNotify("Design Input Plan has unfinished items!", MessageBoxIcon.Warning);
                        }
                        else
                        {
                            // The project flag is set before any mail is sent, so a mail step that
                            // throws after this point leaves the plan already marked complete.
                            BLL.DesignInputService.DesignInputPlanComplete(getEProjectId, true);

                            #region 邮件发送
                            PageBase page = new PageBase();
                            // One mail per input, sent only to that input's issuer. Inputs whose
                            // IssuedMan is empty get no mail.
                            foreach (var item in listInput)
                            {
                                string pEnPlanEndDate = string.Empty;
                                string pPlanEndDate = string.Empty;
                                if (item.PlanEndDate.HasValue)
                                {
                                    // Ch_PlanEndDate uses the month/day pattern of the thread's
                                    // current culture, while En_PlanEndDate is built from the
                                    // en-US day number and month name.
                                    pPlanEndDate = string.Format("{0:M}", item.PlanEndDate);
                                    var ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                                    string day = item.PlanEndDate.Value.ToString("dd", ci) + "th";
                                    string month = item.PlanEndDate.Value.ToString("MMMM", ci);
                                    pEnPlanEndDate = day + " of " + month;
                                }

                                // These named values go to EmailSendMessage together with the
                                // "DesignInput" key and a one-person recipient list.
                                System.Collections.Specialized.NameValueCollection values = new System.Collections.Specialized.NameValueCollection();
                                values.Add("IssuedDiscOrNo", item.IssuedDiscipline);
                                values.Add("En_PlanEndDate", pEnPlanEndDate);
                                values.Add("Ch_PlanEndDate", pPlanEndDate);

                                if (!string.IsNullOrEmpty(item.IssuedMan))
                                {
                                    Model.Sys_User count = new Model.Sys_User();
                                    count = BLL.Sys_UserService.GetUsersByUserId(item.IssuedMan);
                                    values.Add("UserName", count.UserName);
                                    List<Model.Sys_User> sendPerson = new List<Model.Sys_User>();
                                    sendPerson.Add(count);

                                    page.EmailSendMessage("DesignInput", values, "0", sendPerson, "");
                                }
                            }
                            #endregion

                            ShowNotify("Design Input Plan Completed!", MessageBoxIcon.Success);
                            // Grid1 is rebound so the project list reflects the completed plan.
                            BindGrid();
                        }
                    }
                    else
                    {
                        Alert.ShowInParent("No permission, please let PM or ME operate!");
                    }
                }
                else
                {
                    Alert.ShowInParent("No permission, please let PM or ME operate!");
                }
            }
            else
            {
                ShowNotify("Please select project!", MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// 菜单删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Deletes every selected Grid2 row. Each row's project is checked on its own. A failed
            // permission check or a missing project stops the loop, but rows already deleted stay
            // deleted. A row rejected by judgementDelete is skipped without stopping the loop.
            if (this.Grid2.SelectedRowIndexArray.Length > 0)
            {
                // The ids are collected with ToList before the loop, because BindGrid2 inside the
                // loop rebinds Grid2 and would change DataKeys under a lazy query.
                foreach (string id in Grid2.SelectedRowIndexArray.Select(rowIndex => Grid2.DataKeys[rowIndex][0].ToString()).ToList())
                {
                    string eProjectId = BLL.DesignInputService.GetDesignInputById(id).EProjectId;
                    var getTemp = BLL.EProjectService.GeteProjectById(eProjectId);
                    if (getTemp != null)
                    {
                        if (this.CurrUser.UserId == getTemp.ProjectControl_ProjectManagerId || this.CurrUser.UserId == getTemp.ProjectControl_EMManagerId)
                        {
                            if (this.judgementDelete(eProjectId))
                            {
                                BLL.DesignInputService.DeleteDesignInputById(id);
                                ShowNotify("该记录已删除!", MessageBoxIcon.Success);
                                // Grid2 is rebound after each deletion, and a notification and a
                                // log entry are written per deleted row.
                                BindGrid2(eProjectId);
                                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Design Input Plan");
                            }
                        }
                        else
                        {
                            Alert.ShowInParent("只能由该项目的PM或EM操作!");
                            return;
                        }

                    }
                    else
                    {
                        Alert.ShowInParent("只能由该项目的PM或EM操作!");
                        return;
                    }
                }
            }
            else
            {
                ShowNotify("请选择要删除的记录!", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 菜单删除互提通知单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDeleteNotice_Click(object sender, EventArgs e)
        {
            // A notice is deleted only when no other notice points to it through
            // Sup_DesignNoticeId and the current user is the issuer of its design input. With no
            // selection the handler does nothing and shows no message.
            string id = this.Grid3.SelectedRowID;
            if (!string.IsNullOrEmpty(id))
            {
                string designInputId = BLL.DesignInputService.GetDesignNotice(id).DesignInputId;
                var designInput = BLL.DesignInputService.GetDesignInputById(designInputId);
                // Counts notices whose Sup_DesignNoticeId is this notice's id; any such notice
                // blocks the delete.
                var getNoticeFlow = BLL.Funs.DB.Design_Notice.Where(x => x.Sup_DesignNoticeId == id).Count();
                if (getNoticeFlow==0)
                {
                    if (this.CurrUser.UserId == designInput.IssuedMan)
                    {
                        BLL.DesignInputService.DeleteDesignNoticeById(id);
                        ShowNotify("该通知单已删除!", MessageBoxIcon.Success);
                        BindGrid3(this.Grid1.SelectedRowID);
                        BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Design Notice");
                    }
                    else
                    {
                        ShowNotify("只能由提出人删除!", MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    ShowNotify("有变更通知单了，不能删除！");
                }
               
            }

        }

        /**
        * 删除验证：管理员可直接删除，设计输入策划已完成的项目不允许再删除
        **/
        private Boolean judgementDelete(string eProjectId)
        {
            // The account "gly" skips the check and may always delete.
            if (this.CurrUser.Account == "gly")
            {
                return true;
            }

            // errorInfos is the only flag: an empty string means deletion is allowed. A project id
            // with no matching row also passes.
            String errorInfos = "";
            if (BLL.Funs.DB.Editor_EProject.Where(x => x.EProjectId == eProjectId && x.DesignPlanIsComplete == true).ToList().Count > 0)
            {
                errorInfos = "设计输入策划已完成，不能删除！";
            }

            if (errorInfos == "")
            {
                return true;
            }
            ShowNotify(errorInfos);
            return false;
        }

        /// <summary>
        /// 创建互提通知单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCreateIssuedNotice_Click(object sender, EventArgs e)
        {
            // Creating a notice requires a fully planned input (issuer, receiver, both planned
            // dates), a current user who is its issuer, and no notice yet returned by
            // GetDesignNoticeById for that input id.
            if (this.Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请选择设计输入记录!");
                return;
            }

            string designInputId = this.Grid2.SelectedRowID;
            var notice = BLL.DesignInputService.GetDesignNoticeById(designInputId);
            var designInput = BLL.DesignInputService.GetDesignInputById(designInputId);
            if (!string.IsNullOrEmpty(designInput.IssuedMan) && !string.IsNullOrEmpty(designInput.ReceivedMan) && designInput.PlanStartDate.HasValue && designInput.PlanEndDate.HasValue)
            {
                if (designInput.IssuedMan == this.CurrUser.UserId)
                {
                    if (notice == null)
                    {
                        string url = string.Format("IssuedNotice.aspx?designInputId={0}&flag=add", designInputId, "编辑 - ");
                        // The save-state reference for hdDesignInputId is placed ahead of the show
                        // script, so Window3_Close can later read hdDesignInputId and refresh
                        // Grid3.
                        PageContext.RegisterStartupScript(Window3.GetSaveStateReference(this.hdDesignInputId.ClientID) + Window3.GetShowReference(url));
                    }
                    else
                    {
                        ShowNotify("互提通知单已创建，可增补互提通知单!", MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    ShowNotify("只能由提出人来创建!", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("设计输入策划未完成，不能创建互提通知单!", MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// 增补互提通知单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddIssuedNotice_Click(object sender, EventArgs e)
        {
            // A supplementary notice is the opposite case to btnCreateIssuedNotice_Click: a notice
            // must already exist for the input. Only the issuer may add one, and planned dates are
            // not rechecked here.
            if (this.Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请选择设计输入记录!");
                return;
            }

            string designInputId = this.Grid2.SelectedRowID;
            var designInput = BLL.DesignInputService.GetDesignInputById(designInputId);
            var notice = BLL.DesignInputService.GetDesignNoticeById(designInputId);
            if (designInput.IssuedMan == this.CurrUser.UserId)
            {
                if (notice != null)
                {
                    string url = string.Format("IssuedNotice.aspx?designInputId={0}&flag=sup", designInputId, "编辑 - ");
                    PageContext.RegisterStartupScript(Window3.GetSaveStateReference(this.hdDesignInputId.ClientID) + Window3.GetShowReference(url));
                }
                else
                {
                    ShowNotify("请先创建互提通知单!", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("当前用户不是提出人，不能创建!", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Editing is allowed only while GetNoticeFlow returns a record for the notice whose
        /// SubmitMan is the current user. A null result is reported as the notice's process having
        /// ended.
        /// </summary>
        protected void btnMenuEditNotice_Click(object sender, EventArgs e)
        {
            if (this.Grid3.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请选择通知单!");
                return;
            }
            string noticeId = this.Grid3.SelectedRowID;
            if (!string.IsNullOrEmpty(noticeId))
            {
                var noticeFlow = BLL.DesignInputService.GetNoticeFlow(noticeId);
                if (noticeFlow!=null)
                {
                    if (noticeFlow.SubmitMan == this.CurrUser.UserId)
                    {
                        string url = string.Format("IssuedNotice.aspx?designNoticeId={0}&flag=edit", noticeId, "编辑 - ");
                        PageContext.RegisterStartupScript(Window3.GetSaveStateReference(this.hdDesignInputId.ClientID) + Window3.GetShowReference(url));                        
                    }
                    else
                    {
                        ShowNotify("当前用户不是办理人!", MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    ShowNotify("该通知单办理流程已结束!", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("请选择互提通知单!", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 申请变更事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuChange_Click(object sender, EventArgs e)
        {
            // Only the issuer of the notice's design input may request a change, and only on
            // notices whose Flag is "1". Any other Flag value is reported as not being an issued
            // notice. The dialog opens with flag=change.
            if (this.Grid3.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请选择通知单!");
                return;
            }
           string noticeId = this.Grid3.SelectedRowID;
            if (!string.IsNullOrEmpty(noticeId))
            {
                 string designInputId=BLL.DesignInputService.GetDesignNotice(noticeId).DesignInputId;
                    if (BLL.DesignInputService.GetDesignInputById(designInputId).IssuedMan==this.CurrUser.UserId)
                    {
                        if (BLL.DesignInputService.GetDesignNotice(noticeId).Flag=="1")
                        {
                            string url = string.Format("IssuedNotice.aspx?designNoticeId={0}&flag=change", noticeId, "编辑 - ");
                            PageContext.RegisterStartupScript(Window3.GetSaveStateReference(this.hdDesignInputId.ClientID) + Window3.GetShowReference(url));
                        }
                        else
                        {
                            Alert.ShowInParent("请选择互提通知单（非变更通知单）!");
                        }
                        
                    }
                    else
                    {
                        ShowNotify("当前用户不是提出人，不能操作!", MessageBoxIcon.Warning);
                    }
            }
            else
            {
                ShowNotify("请选择互提通知单!", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 办理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNoticeFlow_Click(object sender, EventArgs e)
        {
            // Apart from requiring a Grid3 selection, there is no user check here;
            // IssuedNoticeFlow.aspx opens in Window4 with the same hidden-field save-state as the
            // other notice dialogs.
            if (this.Grid3.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请选择通知单!");
                return;
            }
            string noticeId = this.Grid3.SelectedRowID;
            if (!string.IsNullOrEmpty(noticeId))
            {
                    string url = string.Format("IssuedNoticeFlow.aspx?designNoticeId={0}", noticeId, "编辑 - ");
                    PageContext.RegisterStartupScript(Window4.GetSaveStateReference(this.hdDesignInputId.ClientID) + Window4.GetShowReference(url));
            }
            else
            {
                ShowNotify("请选择通知单!", MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// 最终完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnComplete_Click(object sender, EventArgs e)
        {
            // Acts on Grid2.SelectedRowID only, even when several rows are selected. The input's
            // receiver, the project's EM manager or the project manager may complete it, but only
            // once a notice exists for the input.
            if (this.Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }

            string designInputId = this.Grid2.SelectedRowID;
            var designInput = BLL.DesignInputService.GetDesignInputById(designInputId);
            var project = BLL.EProjectService.GeteProjectById(designInput.EProjectId);
            var notice = BLL.DesignInputService.GetDesignNoticeById(designInputId);

            if (this.CurrUser.UserId == designInput.ReceivedMan || this.CurrUser.UserId == project.ProjectControl_EMManagerId || this.CurrUser.UserId == project.ProjectControl_ProjectManagerId)
            {

                if (notice != null)
                {
                    // IsComplete is what Grid1's DesignInputCompleted column and
                    // btnSubmitForFiling_Click count. The completion time is the server's local
                    // DateTime.Now. Grid1 is not rebound here, so its completed column updates on
                    // the next BindGrid.
                    BLL.DesignInputService.UpdateDesignInputComplete(designInputId, true, DateTime.Now);
                       ShowNotify("Design Input Process Completed!", MessageBoxIcon.Success);
                       BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Design Input Process Completed");
                       BindGrid2(this.Grid1.SelectedRowID);
                }
                else
                {
                    Alert.ShowInParent("Issued Notice Not Created!");
                }

            }
            else
            {
                Alert.ShowInParent("No permission, please let received person or PM or ME operate!");
            }
        }

        /// <summary>
        /// 提交归档事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmitForFiling_Click(object sender, EventArgs e)
        {
            // No user check is made here. Filing needs the same rule as DesignInputCompleted: at
            // least one input and all of them complete. For example, 4 inputs with 4 complete are
            // filed, while 0 inputs or 4 with 3 complete are refused.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select one record!");
                return;
            }
            string Id = this.Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(Id))
            {
                var input = BLL.Funs.DB.Design_Input.Where(x => x.EProjectId == Id);
                var getComplete = BLL.Funs.DB.Design_Input.Where(x => x.EProjectId == Id && x.IsComplete == true);
                // Both queries are deferred and only run against the database when Count() is
                // called.
                if (input.Count() > 0 && input.Count() == getComplete.Count())
                {
                    BLL.DesignInputService.UpdateProjectFiling(Id, true);
                    ShowNotify("Design input has been submitted for filing!", MessageBoxIcon.Success);
                    BindGrid();
                }
                else
                {
                    ShowNotify("Issued notice Process not completed,Cannot submit for filing!", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("Please select at record!", MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// 文档归档确认事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDocumentConfirm_Click(object sender, EventArgs e)
        {
            // Confirmation requires the project's DesignInputIsFile to be true. A missing project
            // and an unfiled project get the same message.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select one record!");
                return;
            }
            string Id = this.Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(Id))
            {
                var proj = BLL.Funs.DB.Editor_EProject.Where(x => x.EProjectId == Id);
                if (proj.Count() > 0)
                {
                    if (proj.First().DesignInputIsFile == true)
                    {
                        BLL.DesignInputService.UpdateDesignDocumentIsConfirm(Id, true);
                        ShowNotify("Design input document confirmed!", MessageBoxIcon.Success);
                        BindGrid();
                    }
                    else
                    {
                        ShowNotify("Please submit the document for archiving before confirmation!", MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    ShowNotify("Please submit the document for archiving before confirmation!", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("Please select at record!", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 文档归档回退事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDocumentFallback_Click(object sender, EventArgs e)
        {
            // Apart from requiring a Grid1 selection, no check is made; DocumentFallback.aspx
            // receives the project id and opens in Window5.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string eprojectId = this.Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window5.GetShowReference(string.Format("DocumentFallback.aspx?eprojectId={0}", eprojectId, "编辑 - ")));
        }

        #region 菜单操作

        #endregion



    }
}
