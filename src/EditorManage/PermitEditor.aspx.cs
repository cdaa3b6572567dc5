/*
 * Lists projects from Editor_EProject with toolbar filters for job type, status and job number
 * plus per-column header filters, and opens the permit editor for the selected project in a popup,
 * for editing or viewing. BindGrid runs the SQL for the toolbar filters, applies the grid's header
 * filters through GetFilteredTable, then counts and pages the result. Each paging, sort, filter,
 * search and popup-close handler ends by calling it. FilterDataRowItemImplement decides whether a
 * cell passes a header filter, and Page_Load registers it as FilterDataRowItem on every request.
 * Choosing a job type reloads the status list but does not rebind the grid.
 */
using BLL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using Newtonsoft.Json.Linq;
using FineUIPro;
using Model;
using System.Collections.Generic;


namespace FineUIPro.Web.EditorManage
{
    public partial class PermitEditor : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on every request, postbacks included, because a new page object is created
            // per request and header filtering happens during postbacks.
            FilterDataRowItem = new FilterDataRowItemDelegate(FilterDataRowItemImplement);
            if (!IsPostBack)
            {
                // Visibility of the edit controls depends on the current user's Modify grant.
                this.GetButtonPower();

                // Both lists show ConstText and carry ConstId as the value; BindGrid later filters
                // on the text.
                drpJobType.DataTextField = "ConstText";
                drpJobType.DataValueField = "ConstId";
                drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                drpJobType.DataBind();
                Funs.FineUIPleaseSelectJobType(drpJobType);


                drpJobStatus.DataTextField = "ConstText";
                drpJobStatus.DataValueField = "ConstId";
                drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                drpJobStatus.DataBind();
                Funs.FineUIPleaseSelectJobStatus(drpJobStatus);

                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                this.BindGrid();
            }
        }

        /// <summary>
        /// A header-filter change re-runs the query; BindGrid reads the new conditions from
        /// Grid1.FilteredData.
        /// </summary>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }




        /// <summary>
        /// Returns whether one cell passes one header-filter condition. Seven columns are handled,
        /// each by the same rule on the string forms: equal needs an exact, case-sensitive match
        /// and contain needs a substring. Example: column ProjectControl_JobNo, operator contain,
        /// value "123" and cell "A1234" gives true; with equal it gives false.
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Starts false, so any column or operator not listed below never passes.
            bool flag = false;

            if (column == "ProjectControl_JobNo")
            {
                string source = sourceObj.ToString();
                string fillted = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == fillted)
                {
                    flag = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(fillted))
                {
                    flag = true;
                }
            }
            if (column == "ProjectControl_JobType")
            {
                string source = sourceObj.ToString();
                string fillted = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == fillted)
                {
                    flag = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(fillted))
                {
                    flag = true;
                }
            }
            if (column == "ProjectControl_JobTitle")
            {
                string source = sourceObj.ToString();
                string fillted = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == fillted)
                {
                    flag = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(fillted))
                {
                    flag = true;
                }
            }
            if (column == "ProjectControl_JobStatus")
            {
                string source = sourceObj.ToString();
                string fillted = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == fillted)
                {
                    flag = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(fillted))
                {
                    flag = true;
                }
            }
            if (column == "ProjectControl_BUCode")
            {
                string source = sourceObj.ToString();
                string fillted = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == fillted)
                {
                    flag = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(fillted))
                {
                    flag = true;
                }
            }
            // Priority and category are compared as text as well, since both sides go through
            // ToString.
            if (column == "PM_General_Priority")
            {
                string source = sourceObj.ToString();
                string fillted = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == fillted)
                {
                    flag = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(fillted))
                {
                    flag = true;
                }
            }
            if (column == "PM_General_Category")
            {
                string source = sourceObj.ToString();
                string fillted = fillteredObj.ToString();

                if (fillteredOperator == "equal" && source == fillted)
                {
                    flag = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(fillted))
                {
                    flag = true;
                }
            }
            return flag;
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
            // Stores the new page index for BindGrid's paging.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinds from the stored page index using the new size.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Field and direction stay on the grid so later binds keep the order.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion
        #region 弹出窗口关闭后事件
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding after the popup closes shows changes saved there.
            BindGrid();
        }
        #endregion
        #region 编辑方法，按钮/菜单方法，双击方法
        /// <summary>
        /// 编辑按钮方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Also reached from the double-click and menu handlers, which pass null arguments that
            // this method never reads.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one line!");
                return;
            }
            // The selected row id serves as the EProjectId for both the title lookup and the edit
            // page.
            string EProjectId = Grid1.SelectedRowID;
            Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(EProjectId);
            // When no project is found the window keeps its current title and still opens.
            if (eProject != null)
            {
                // The title is set on the server before the show script is registered, so the
                // popup opens with the job number in its title.
                Window1.Title = "Permit Editor(Job No. " + eProject.ProjectControl_JobNo + ")";
            }
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PermitEditorEdit.aspx?EProjectId={0}", EProjectId, "编辑 - ")));
        }
        /// <summary>
        /// 行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, FineUIPro.GridRowClickEventArgs e)
        {
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// 修改菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// 项目类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the old statuses and selection before the list is rebuilt; the grid is not
            // rebound here, so the new status choice takes effect on the next search.
            drpJobStatus.Items.Clear();
            // The two conditions are complementary, so exactly one reload runs: "Other" passes "3"
            // and any other type text passes "2".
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
        /// 搜索按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 绑定数据源
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets each optional filter below be appended with AND in any combination.
            string strSql = @"SELECT EProjectId,ProjectControl_JobNo,ProjectControl_JobType,ProjectControl_JobStatus,ProjectControl_JobTitle,ProjectControl_BUCode,PM_General_Priority,PM_General_Category FROM dbo.Editor_EProject WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The value "null" counts as no selection; the parameter takes the selected item's
            // text, not its ConstId value.
            if (drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }
            // Status also checks for a real null because the job-type handler clears and rebuilds
            // its list, which may leave no selected value.
            if (drpJobStatus.SelectedValue != "null" && drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));
            }
            if (!string.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                // Prefix match only: "123" matches "1234" but not "A123".
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // Header filters run on the SQL result in memory before counting, so RecordCount and
            // the pager reflect both kinds of filter.
            table = GetFilteredTable(Grid1.FilteredData, table);
            Grid1.RecordCount = table.Rows.Count;
            DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        #endregion
        #region 按钮权限
        /// <summary>
        /// 按钮权限方法
        /// </summary>
        private void GetButtonPower()
        {
            // Only the Modify grant is looked up for the fixed menu id; an empty list changes
            // nothing.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "F75EFC0E-3DBB-4807-9FCB-DE2F2D6D7E4D");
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
                    // Without Modify the double-click route to the editor is turned off.
                    Grid1.EnableRowDoubleClickEvent = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Works like btnEdit_Click but opens the edit page with view=1 added to the query string.
        /// </summary>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one line!");
                return;
            }
            string EProjectId = Grid1.SelectedRowID;
            Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(EProjectId);
            if (eProject != null)
            {
                Window1.Title = "Permit Editor(Job No. " + eProject.ProjectControl_JobNo + ")";
            }
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PermitEditorEdit.aspx?EProjectId={0}&view=1", EProjectId, "编辑 - ")));
        }
    }
}
