/*
 * Lists editor projects in a paged grid and opens edit, view or HTD pages for the selected row in
 * popup windows. BindGrid is the single data path. It builds a parameterized SQL query from the
 * toolbar filters and limits rows to the current user's projects unless the user is exempt. It
 * then applies the grid's header filters in memory, sets the record count and binds one page.
 * Search, header filter, paging, page size, sort and Window1 close all rebind through it, so the
 * grid always follows the current control state. Page_Load must register the header filter
 * predicate before any binding happens.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BLL;
using System.Collections.Generic;
using System.Linq;

namespace FineUIPro.Web.EditorManage
{
    public partial class CMEditor : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on every request, including postbacks, because header filter changes arrive
            // as postbacks and GetFilteredTable in BindGrid needs this predicate each time.
            FilterDataRowItem = FilterDataRowItemImplement;
            // Dropdowns are filled only on the first load; on postbacks the controls keep their
            // items and selections.
            if (!IsPostBack)
            {
                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstId";
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                BLL.Funs.FineUIPleaseSelectJobType(this.drpJobType);

                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstId";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                BLL.Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);

                // Keeps the page-size dropdown in step with the grid's configured PageSize, so the
                // first display and the dropdown agree.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BindGrid();
            }
        }
        #endregion

        #region 绑定Grid

        private void BindGrid()
        {
            // "WHERE 1=1" lets each optional filter below be appended as " AND ..." without
            // tracking whether it is the first condition.
            string strSql = @"SELECT EProjectId,ProjectControl_JobNo,ProjectControl_JobType,
                                     ProjectControl_JobStatus,ProjectControl_JobTitle,ProjectControl_BUCode,
                                     PM_General_Priority,PM_General_Category
                               FROM dbo.Editor_EProject 
                               WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Unless the user is BLL.Const.sysglyUserId or holds this fixed role id, only rows
            // whose ProjectControl_ConstManagerId equals the user's id are returned.
            if (CurrUser.UserId != BLL.Const.sysglyUserId && CurrUser.RoleId != "39be6729-aecc-46cb-bfe2-08e6974c557f")
            {
                strSql += " AND ProjectControl_ConstManagerId=@UserId ";
                listStr.Add(new SqlParameter("@UserId", CurrUser.UserId));
            }
            // A value of "null" means no job type is chosen. The column is matched against the
            // item's display text, not its ConstId value.
            if (this.drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }
            // Both the string "null" and a missing selection skip the status filter.
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));
            }
            if (!string.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                // Prefix match: input " A12 " is trimmed and becomes "A12%", matching "A123" but
                // not "XA12". Any % or _ the user types also acts as a LIKE wildcard.
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // Header filters run after the SQL query and before counting, so RecordCount and the
            // pager reflect both filter stages.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            Grid1.RecordCount = tb.Rows.Count;
            // Grid1 is passed so the returned slice follows the grid's current page settings.
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        #endregion

        #region 过滤表头
        /// <summary>
        /// 过滤表头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 前端过滤功能实现
        /// <summary>
        /// 过滤数据行
        /// </summary>
        /// <param name="sourceObj">待过滤的原始数据</param>
        /// <param name="fillteredOperator">过滤运算符</param>
        /// <param name="fillteredObj">过滤条件</param>
        /// <param name="column">字段名</param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Starts false, so any column not listed below, and any operator other than "equal" or
            // "contain", rejects the row.
            bool retVal = false;

            // Each of the seven column blocks below uses the same test on the ToString forms. For
            // example, source "JOB-100" passes "contain" with "100" but fails "equal" with "JOB".
            // Comparison is case-sensitive.
            if (column == "ProjectControl_JobNo")
            {
                string sourceValue = sourceObj.ToString();
                string realValue = fillteredObj.ToString();

                // 相等
                if (fillteredOperator == "equal" && sourceValue == realValue)
                {
                    retVal = true;
                }
                // 包含
                else if (fillteredOperator == "contain" && sourceValue.Contains(realValue))
                {
                    retVal = true;
                }
            }
            if (column == "ProjectControl_JobType")
            {
                string sourceValue = sourceObj.ToString();
                string realValue = fillteredObj.ToString();

                // 相等
                if (fillteredOperator == "equal" && sourceValue == realValue)
                {
                    retVal = true;
                }
                // 包含
                else if (fillteredOperator == "contain" && sourceValue.Contains(realValue))
                {
                    retVal = true;
                }
            }
            if (column == "ProjectControl_JobTitle")
            {
                string sourceValue = sourceObj.ToString();
                string realValue = fillteredObj.ToString();

                // 相等
                if (fillteredOperator == "equal" && sourceValue == realValue)
                {
                    retVal = true;
                }
                // 包含
                else if (fillteredOperator == "contain" && sourceValue.Contains(realValue))
                {
                    retVal = true;
                }
            }
            if (column == "ProjectControl_JobStatus")
            {
                string sourceValue = sourceObj.ToString();
                string realValue = fillteredObj.ToString();

                // 相等
                if (fillteredOperator == "equal" && sourceValue == realValue)
                {
                    retVal = true;
                }
                // 包含
                else if (fillteredOperator == "contain" && sourceValue.Contains(realValue))
                {
                    retVal = true;
                }
            }
            if (column == "ProjectControl_BUCode")
            {
                string sourceValue = sourceObj.ToString();
                string realValue = fillteredObj.ToString();

                // 相等
                if (fillteredOperator == "equal" && sourceValue == realValue)
                {
                    retVal = true;
                }
                // 包含
                else if (fillteredOperator == "contain" && sourceValue.Contains(realValue))
                {
                    retVal = true;
                }
            }
            if (column == "PM_General_Priority")
            {
                string sourceValue = sourceObj.ToString();
                string realValue = fillteredObj.ToString();

                // 相等
                if (fillteredOperator == "equal" && sourceValue == realValue)
                {
                    retVal = true;
                }
                // 包含
                else if (fillteredOperator == "contain" && sourceValue.Contains(realValue))
                {
                    retVal = true;
                }
            }
            if (column == "PM_General_Category")
            {
                string sourceValue = sourceObj.ToString();
                string realValue = fillteredObj.ToString();

                // 相等
                if (fillteredOperator == "equal" && sourceValue == realValue)
                {
                    retVal = true;
                }
                // 包含
                else if (fillteredOperator == "contain" && sourceValue.Contains(realValue))
                {
                    retVal = true;
                }
            }

            return retVal;
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored on the grid before rebinding, because BindGrid pages using
            // the grid's own state.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        #endregion

        #region 改变页目页数
        /// <summary>
        /// 改变页目页数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value is parsed as an integer page size, and paging restarts from the
            // grid's current index.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 列排序
        /// <summary>
        /// 列排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort settings are stored on the grid first, so the rebind runs with them in
            // place.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 窗口关闭
        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds after the edit window closes, so changes saved there show in the list.
            this.BindGrid();
        }

        protected void Window2_Close(object sender, EventArgs e)
        {

        }
        #endregion

        #region 查看编辑按钮
        /// <summary>
        /// 查看编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // With no selection, the user is alerted and nothing opens. Otherwise SelectedRowID is
            // sent on as the EProjectId query value.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one line!");
                return;
            }

            string id = Grid1.SelectedRowID;
            Model.Editor_EProject project = BLL.EProjectService.GeteProjectById(id);
            // If no project is found, the window keeps its previous title but is still opened.
            if (project != null)
            {              
                Window1.Title = "CM Editor(Job No. " + project.ProjectControl_JobNo + ")";
            }           
            // GetShowReference yields client script that opens Window1 on the edit page.
            // Registering it as startup script runs it when this postback's response reaches the
            // browser.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("CMEditorEdit.aspx?EProjectId={0}", id, "编辑 - ")));
        }

        protected void btnHTD_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one line!");
                return;
            }

            string id = Grid1.SelectedRowID;
            Model.Editor_EProject project = BLL.EProjectService.GeteProjectById(id);
            if (project != null)
            {
                Window2.Title = "CM HTD(Job No. " + project.ProjectControl_JobNo + ")";
            }

            
            // Same flow as the edit button, but it opens the HTD edit page in Window2, whose close
            // handler does not rebind the grid.
            PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("CMHTDEdit.aspx?EProjectId={0}", id, "编辑 - ")));
        }
        #endregion

        #region 表格双击事件
        /// <summary>
        /// 表格双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Reuses the edit handler; that handler ignores its sender and args, so passing nulls
            // is harmless.
            btnEdit_Click(null, null);
        }
        #endregion
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The context-menu edit entry behaves exactly like the toolbar edit button.
            btnEdit_Click(null, null);
        }

        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are cleared before reloading, so the old statuses do not stay in the list. Job
            // type "Other" loads statuses with argument "3", and every other type uses "2". The
            // grid is not rebound here, so the new status applies on the next search.
            drpJobStatus.Items.Clear();
            if (drpJobType.SelectedText == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }

            if (drpJobType.SelectedText != "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", true);

            }
        }
        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Search only rebinds; BindGrid reads the toolbar controls itself.
            BindGrid();
        }

        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the current user's allowed buttons for this fixed menu id. An empty list
            // leaves the buttons and double-click as set in markup. A list without "Modify"
            // disables row double-click but does not hide the edit buttons.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "CBE8B464-8E1B-446B-8BC0-FE4E4B0FB43E");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                    Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    Grid1.EnableRowDoubleClickEvent = false;
                }
            }
        }
        
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one line!");
                return;
            }
            string id = Grid1.SelectedRowID;
            Model.Editor_EProject project = BLL.EProjectService.GeteProjectById(id);
            if (project != null)
            {
                Window1.Title = "CM Editor(Job No. " + project.ProjectControl_JobNo + ")";
            }
           
            // Opens the same edit page in Window1 with view=1 added to the query string, reusing
            // the title logic of the edit button.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("CMEditorEdit.aspx?EProjectId={0}&view=1", id, "编辑 - ")));
        }
    }
}
