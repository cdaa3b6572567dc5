/*
 * Lists project records from Editor_EProject in Grid1, narrowed first by the job type, job status
 * and job-number controls in SQL and then by Grid1's column filters in memory, before paging.
 * Selecting a Grid1 row loads that project's rows from Editor_AreaConcern into Grid2. Grid2's
 * paging, page-size and sort handlers all reload from Grid1.SelectedRowID, so Grid2 always follows
 * the current Grid1 selection. The edit and view actions open AreaConcernEditorList.aspx in
 * Window1 for the selected project, and closing that window rebinds Grid1. Page_Load has to fill
 * the two dropdowns before the first BindGrid, because BindGrid reads their selected values.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BLL;
using System.Data;
using FineUIPro;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace FineUIPro.Web.EditorManage
{
    public partial class AreaConcernEditor : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, outside the IsPostBack check, so the row filter callback is in
            // place on postbacks such as Grid1_FilterChange as well as on first load.
            FilterDataRowItem = new FilterDataRowItemDelegate(FilterDataRowItemImplement);
            if (!IsPostBack)
            {
                // Edit buttons are shown only when the current user's button list includes "Save";
                // otherwise they keep their markup state.
                GetButtonPower();
                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstValue";
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                // BindGrid drops the job type condition when the selected value is the string
                // "null".
                Funs.FineUIPleaseSelectJobType(this.drpJobType);

                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);

                // Keeps the page-size dropdown in step with the grid's configured page size, so
                // the first choice the user sees matches the rows shown.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }        
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The "1=1" condition lets every optional filter below be appended the same way, each
            // starting with AND.
            string strSql = @"SELECT EProjectId,ProjectControl_JobNo,ProjectControl_JobType,ProjectControl_JobStatus,ProjectControl_JobTitle,ProjectControl_BUCode,PM_General_Priority,PM_General_Category FROM dbo.Editor_EProject WHERE 1=1 ";

            List<SqlParameter> listStr = new List<SqlParameter>();

            // The filter values are passed as parameters, not concatenated into the SQL text.
            if (this.drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                // The parameter is the item's display text, not its value, so
                // ProjectControl_JobType is compared with the text shown in the dropdown.
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }
            // This check also excludes a null SelectedValue, not just the string "null".
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));
            }
            if (this.txtJobNO.Text.Trim() != "")
            {
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                // Prefix match on the trimmed input: typing "AB" becomes "AB%", which matches job
                // numbers that start with AB.
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim()+"%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // Column filters run in memory on the SQL result. RecordCount is taken after filtering
            // and before paging, so the pager counts the whole filtered set, not just one page.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            Grid1.RecordCount = tb.Rows.Count;
            // Only the rows returned by GetPagedDataTable for the current page are bound.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 过滤
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }
        /// <summary>
        /// 过滤
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Each of the seven named columns uses the same rule: "equal" is an exact string
            // comparison and "contain" is a case-sensitive substring test on the ToString values.
            // Any other column or operator returns false. For example, source "J-1023" with filter
            // "102" matches under "contain" but not under "equal".
            bool isMatched = false;            
            if (column == "ProjectControl_JobNo")
            {
                string source = sourceObj.ToString();
                string filterd = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == filterd)
                {
                    isMatched = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filterd))
                {
                    isMatched = true;
                }
            }
            if (column == "ProjectControl_JobType")
            {
                string source = sourceObj.ToString();
                string filterd = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == filterd)
                {
                    isMatched = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filterd))
                {
                    isMatched = true;
                }
            }
            if (column == "ProjectControl_JobTitle")
            {
                string source = sourceObj.ToString();
                string filterd = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == filterd)
                {
                    isMatched = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filterd))
                {
                    isMatched = true;
                }
            }
            if (column == "ProjectControl_JobStatus")
            {
                string source = sourceObj.ToString();
                string filterd = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == filterd)
                {
                    isMatched = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filterd))
                {
                    isMatched = true;
                }
            }
            if (column == "ProjectControl_BUCode")
            {
                string source = sourceObj.ToString();
                string filterd = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == filterd)
                {
                    isMatched = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filterd))
                {
                    isMatched = true;
                }
            }
            if (column == "PM_General_Priority")
            {
                string source = sourceObj.ToString();
                string filterd = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == filterd)
                {
                    isMatched = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filterd))
                {
                    isMatched = true;
                }
            }
            if (column == "PM_General_Category")
            {
                string source = sourceObj.ToString();
                string filterd = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == filterd)
                {
                    isMatched = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filterd))
                {
                    isMatched = true;
                }
            }
            return isMatched;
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
            // The new index is stored before rebinding, so BindGrid returns the requested page.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 设置分页数 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value becomes the grid's page size, and the grid is then rebound with
            // it.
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
            // The sort direction and field are stored on the grid before the rebind.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender">"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding after the popup closes makes changes made in the editor window appear in
            // Grid1.
            BindGrid();
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Without this check, the code below would go on with no selected row.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            var eproject = BLL.EProjectService.GeteProjectById(id);
            if (eproject != null)
            {
                // If no project is found for the id, the window keeps its previous title.
                this.Window1.Title = "Area Concern Editor(Job No. " + eproject.ProjectControl_JobNo + ")";
            }
            // The popup opens the list page with the selected project's id in the eProjectId query
            // string.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("AreaConcernEditorList.aspx?eProjectId={0}", id, "编辑 - ")));
        }

        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // btnEdit_Click does not use its sender or event arguments, so passing nulls is enough
            // to reuse it, including its selection check.
            btnEdit_Click(null, null);
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// 表格双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // A double-click takes the same path as the edit button, so it shows the same window
            // and the same no-selection alert.
            btnEdit_Click(null, null);
        }
        #endregion

        #region 是否允许删除
        /// <summary>
        /// 是否允许删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow">返回类型 true：弹出提示；false：无提示</param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            #region
            // strInfo starts empty and nothing assigns it here, so the method returns true and the
            // alert branch is not reached.
            string strInfo = string.Empty;
            if (string.IsNullOrEmpty(strInfo))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(strInfo);
                }
                return false;
            }
            #endregion
        }
        #endregion

        #region 项目类型、状态联动
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status list is cleared first so the reload below replaces the items rather than
            // adding to them.
            this.drpJobStatus.Items.Clear();
            // Exactly one of the two branches runs: "3" is passed when the selected type text is
            // "Other" and "2" in every other case, including the placeholder item.
            if (this.drpJobType.SelectedText == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus","3",true);
            }
            if (this.drpJobType.SelectedText != "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion
        #region 获取权限按钮
        /// <summary>
        /// 获取权限按钮
        /// </summary>
        private void GetButtonPower()
        {
            // Looks up the buttons the current user may use for this page's fixed menu id.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "A9FC3DF6-A176-4FED-AA8F-F3BB4144D147");           
            if (buttonList.Count() > 0)
            {
                // Only "Save" is checked, and it reveals both the toolbar edit button and the
                // context-menu edit button.
                if (buttonList.Contains("Save"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                }
            }
        }
        #endregion

        #region 行选择事件
        /// <summary>
        /// 行选择事件
        /// </summary>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Grid2 is loaded from the Grid1 row that has just been selected.
            string id = Grid1.SelectedRowID;
            BindGrid2(id);
        }
        #endregion

        #region 绑定
        /// <summary>
        /// 绑定
        /// </summary>
        private void BindGrid2(string eProjectId)
        {
            // Only the project id filters these rows; Grid2 has no search or column-filter
            // controls of its own.
            string strSql = @"SELECT AreaConcernId, 
                                     EProjectId, 
                                     SN, 
                                     EntryDate, 
                                     CreatedById, 
                                     CreatedByName, 
                                     CategoryCauseId, 
                                     CategoryCauseName, 
                                     Remark
                            FROM dbo.Editor_AreaConcern WHERE EProjectId=@eProjectId";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@eProjectId", eProjectId));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full result before paging so Grid2's pager shows the
            // total.
            Grid2.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid2, tb);
            Grid2.DataSource = table;
            Grid2.DataBind();
        }
        #endregion

        #region 分页功能
        /// <summary>
        /// 分页
        /// </summary>
        protected void Grid2_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid2.PageIndex = e.NewPageIndex;
            // The reload uses Grid1's current selection, so Grid2 stays on the same project while
            // it pages.
            BindGrid2(Grid1.SelectedRowID);
        }
        #endregion

        #region 设置分页
        /// <summary>
        /// 设置分页数 
        /// </summary>
        protected void ddlPageSize2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size applies to the concerns of the project currently selected in
            // Grid1.
            Grid2.PageSize = Convert.ToInt32(ddlPageSize2.SelectedValue);
            BindGrid2(Grid1.SelectedRowID);
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            // The sort settings are stored before reloading the current project's concerns.
            Grid2.SortDirection = e.SortDirection;
            Grid2.SortField = e.SortField;
            BindGrid2(Grid1.SelectedRowID);
        }
        #endregion

        /// <summary>
        /// Works like btnEdit_Click, except that the query string adds type=2, and this handler is
        /// not tied to the Save permission check in GetButtonPower.
        /// </summary>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            var eproject = BLL.EProjectService.GeteProjectById(id);
            if (eproject != null)
            {
                this.Window1.Title = "Area Concern Editor(Job No. " + eproject.ProjectControl_JobNo + ")";
            }
            // The extra type=2 parameter is the only difference from the URL the edit action
            // opens.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("AreaConcernEditorList.aspx?eProjectId={0}&type=2", id, "编辑 - ")));
        }
    }
}
