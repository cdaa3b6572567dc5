/*
 * Lists project records in Grid1 for the project type picked in rblProjectSoft, and lets users
 * add, edit, delete and plan projects through pop-up windows. BindGrid is the one path to data. It
 * builds a parameterised query from the type, closed-state and creator controls, then applies the
 * grid's column filters in memory through FilterDataRowItemImplement. It sets the record count,
 * pages the table and toggles the columns that suit the type. Filter, paging, sort, delete and
 * window-close events rebind through BindGrid. Edit, delete and plan actions first ask
 * GetButtonPower for the matching button right, and deletes must also pass judgementDelete.
 */
using BLL;
using FineUIPro.Web.UIHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class Project : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A new page object is built on each request, so the filter delegate has to be
            // attached on every load, postbacks included, or column filtering would stop working
            // after the first request.
            this.FilterDataRowItem = this.FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Both settings run in the browser: the click is stopped with an alert when no row
                // is selected. The confirm text embeds a client script expression that fills in
                // the number of selected rows.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！");
                this.btnDelete.ConfirmText = String.Format("你确定要删除选中的&nbsp;<b><script>{0}</script></b>&nbsp;行数据吗？", Grid1.GetSelectedCountReference());

                // The creator list is bound once on first load and keeps its items across
                // postbacks, so BindGrid can read its SelectedValue on later requests.
                this.drpCreateMan.DataTextField = "UserName";
                this.drpCreateMan.DataValueField = "UserId";
                this.drpCreateMan.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpCreateMan.DataBind();
                Funs.FineUIPleaseSelect(this.drpCreateMan);

                // Keeps the page-size drop-down in step with the page size the grid starts with.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                BindGrid();
            }
        }
        #endregion

        /// <summary>
        /// 页面下拉框文本改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Rebinds with whatever the filter controls hold now, since BindGrid reads them
            // directly.
            BindGrid();
        }
        #region 数据绑定
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Parameters are collected in a list while clauses are appended, so each added clause
            // has a matching parameter. The project type value is added after the closed-state one
            // because parameter order does not matter to named parameters.
            string strSql = @"select * from Base_Project  where ProjectSoft=@ProjectSoft";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The closed-state clause applies only to type "1". Any rbIsClosed value other than
            // "0" filters for closed projects (true), so "0" means open projects only.
            if (this.rblProjectSoft.SelectedValue == "1")
            {
                strSql += " AND IsClosed=@IsClosed";
                if (this.rbIsClosed.SelectedValue == "0")
                {
                    listStr.Add(new SqlParameter("@IsClosed", false));
                }
                else
                {
                    listStr.Add(new SqlParameter("@IsClosed", true));
                }
            }

            listStr.Add(new SqlParameter("@ProjectSoft", this.rblProjectSoft.SelectedValue));
            // Only a value other than the literal string "null" narrows the list by creator; that
            // literal is what this check treats as no choice.
            if (this.drpCreateMan.SelectedValue != "null")
            {
                strSql += " and CreateManId=@CreateManId";
                listStr.Add(new SqlParameter("@CreateManId", this.drpCreateMan.SelectedValue));
            }

            // The SQL side always orders by ProjectCode, whatever sort field the grid holds.
            strSql += " order by ProjectCode";

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // Grid column filters are applied to the full result before counting, so RecordCount
            // is the filtered total. For example, 45 rows from SQL with 12 passing the filter give
            // RecordCount 12, and only then is the current page cut from those 12.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            Grid1.RecordCount = tb.Rows.Count;

            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

            // Column visibility is reset on every bind so it always matches the current project
            // type.
            HiddleColumns();
        }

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
            // Returns true when the cell value passes the filter. Columns other than the three
            // handled here, and operators not listed, fall through and return false.
            bool isFiltered = false;
            if (column == "ProjectName")
            {
                string content = sourceObj.ToString();
                string filterText = fillteredObj.ToString();
                // Text matching is exact and case-sensitive for both "equal" and "contain".
                if (fillteredOperator == "equal")
                {
                    if (content == filterText)
                    {
                        isFiltered = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (content.Contains(filterText))
                    {
                        isFiltered = true;
                    }
                }
            }
            else if (column == "StartDate")
            {
                // An empty date cell never matches, so rows without a start date drop out whenever
                // a start-date filter is set. "greater" and "less" are strict, so a row whose date
                // equals the filter value matches only "equal".
                if (!string.IsNullOrEmpty(sourceObj.ToString()))
                {
                    DateTime content = Convert.ToDateTime(sourceObj);
                    DateTime filterText = Convert.ToDateTime(fillteredObj);
                    if (fillteredOperator == "greater")
                    {
                        if (content > filterText)
                        {
                            isFiltered = true;
                        }
                    }
                    else if (fillteredOperator == "less")
                    {
                        if (content < filterText)
                        {
                            isFiltered = true;
                        }
                    }
                    else if (fillteredOperator == "equal")
                    {
                        if (content == filterText)
                        {
                            isFiltered = true;
                        }
                    }
                }
            }
            else if (column == "EndDate")
            {
                // Same rules as the start-date branch: empty cells never match, and the
                // comparisons are strict.
                if (!string.IsNullOrEmpty(sourceObj.ToString()))
                {
                    DateTime content = Convert.ToDateTime(sourceObj);
                    DateTime filterText = Convert.ToDateTime(fillteredObj);
                    if (fillteredOperator == "greater")
                    {
                        if (content > filterText)
                        {
                            isFiltered = true;
                        }
                    }
                    else if (fillteredOperator == "less")
                    {
                        if (content < filterText)
                        {
                            isFiltered = true;
                        }
                    }
                    else if (fillteredOperator == "equal")
                    {
                        if (content == filterText)
                        {
                            isFiltered = true;
                        }
                    }
                }
            }
            return isFiltered;
        }
        #endregion
        /// <summary>
        /// 行刷新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PreRowDataBound(object sender, GridPreRowEventArgs e)
        {
        }


        #region 删除数据
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Each selected row is checked on its own. A row that fails judgementDelete is left in
            // place with its own notice, and the loop goes on with the rest. The rebind, log entry
            // and success notice follow once the loop ends.
            if (GetButtonPower("删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // 获取选中数据的主键ID
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        if (judgementDelete(rowID))
                        {
                            BLL.Base_ProjectService.DeleteProject(rowID);
                        }
                    }
                    BindGrid();
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, CurrUser.UserId, "删除项目信息");
                    ShowNotify("删除数据成功!（表格数据已重新绑定）");
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }

        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The row key is read before the command name is checked, using the clicked row's
            // index into DataKeys.
            string rowID = Grid1.DataKeys[e.RowIndex][0].ToString();
            if (e.CommandName == "Delete")
            {
                if (GetButtonPower("删除"))
                {
                    // When judgementDelete refuses, the user sees its specific reason and then
                    // this general failure notice.
                    if (judgementDelete(rowID))
                    {
                        BLL.Base_ProjectService.DeleteProject(rowID);
                        BindGrid();
                        BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, CurrUser.UserId, "删除项目信息");
                        ShowNotify("删除数据成功!");
                    }
                    else
                    {
                        ShowNotify("删除数据失败!（项目已有使用数据）");
                    }
                }
                else
                {
                    ShowNotify("您没有这个权限，请与管理员联系！");
                }
            }
        }
        #endregion

        #region 分页

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index must be stored on the grid before BindGrid, because the paging
            // step reads it from Grid1.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down values must parse as integers, or Convert.ToInt32 throws.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }
        /// <summary>
        /// 排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Stores the sort field and direction on Grid1 before rebinding, so the rebind runs
            // with them.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion
        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds after a pop-up editor closes so saved changes appear in the list.
            BindGrid();
        }

        /// <summary>
        /// 创建人
        /// </summary>
        /// <param name="CreateManId"></param>
        /// <returns></returns>
        protected string ConvertCreateMan(object CreateManId)
        {
            // Returns an empty string when no id is given or no user matches, so the cell shows
            // blank rather than failing.
            string CreateMan = string.Empty;
            if (CreateManId != null)
            {
                Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(CreateManId.ToString());
                if (user != null)
                {
                    CreateMan = user.UserName;
                }
            }
            return CreateMan;
        }

        #region 按钮事件
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Type "1" opens ProjectSave.aspx and any other type opens ProjectYlrqSave.aspx, with
            // the type passed on. For example, type "2" gives ProjectYlrqSave.aspx?projectSoft=2.
            string saveUrl = this.rblProjectSoft.SelectedValue == "1"? "ProjectSave.aspx": "ProjectYlrqSave.aspx";
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format(saveUrl+"?projectSoft={0}", rblProjectSoft.SelectedValue, "新增项目")));
        }

        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("修改"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！");
                    return;
                }
                // The selected row's ID is passed as ProjectId so the editor loads that record, on
                // the same type-based page as for new projects.
                string id = Grid1.SelectedRowID;
                string saveUrl = this.rblProjectSoft.SelectedValue == "1" ? "ProjectSave.aspx" : "ProjectYlrqSave.aspx";
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format(saveUrl + "?projectSoft={0}&ProjectId={1}", rblProjectSoft.SelectedValue, id, "编辑 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }

        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Passes nulls because btnEdit_Click uses neither sender nor e, so double-clicking a
            // row goes through the same permission and selection checks.
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// 项目删除前判断
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        private bool judgementDelete(string projectId)
        {
            // Both usage checks always run. When both find data, the notice-table message is the
            // one shown, because it is assigned last.
            string errInfo = "";
            //是否表中使用
            if (Funs.DB.HJGL_PW_IsoInfo.Where(x => x.ProjectId == projectId).Count() > 0)
            {
                errInfo = "管线中已经使用了该项目，不能删除！";
            }
            if (BLL.Common_NoticeService.GetNoticeByProjectId(projectId).Count() > 0)
            {
                errInfo = "管理通知中已经使用了该项目，不能删除！";
            }

            // Deletion is allowed only when neither check found rows tied to the project;
            // otherwise the reason is shown here and false is returned.
            if (errInfo == "")
            {
                return true;
            }
            else
            {
                ShowNotify(errInfo);
                return false;
            }
        }
        #endregion

        #region 项目权限处理
        /// <summary>
        /// 按钮权限
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // The right is looked up for the logged-in user in the current login project, against
            // a fixed page identifier and the given button name.
            return CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "F4B314DA-1F95-4B82-2222-3A20ED04FA17", button);
        }
        #endregion
        protected void rbIsClosed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // BindGrid already ends by setting column visibility, so the list is refreshed with
            // the new closed-state filter.
            BindGrid();
            HiddleColumns();
        }

        protected void btnProjectPlan_Click(object sender, EventArgs e)
        {
            // Opening the project plan needs the "提交" right and a selected row. The plan page
            // opens in Window3 rather than Window1, so its closing does not trigger
            // Window1_Close's rebind.
            if (GetButtonPower("提交"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！");
                    return;
                }
                string id = Grid1.SelectedRowID;
                PageContext.RegisterStartupScript(Window3.GetShowReference(String.Format("ProjectPlan.aspx?ProjectId={0}", id, "编辑 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }

        private void HiddleColumns()
        {
            // Columns are addressed by position, so adding or reordering grid columns shifts which
            // ones these lines show or hide. Type "2" shows columns 5–9 and 21 and hides 3, 4,
            // 12–14, 17 and 18; every other type does the exact reverse.
            if (rblProjectSoft.SelectedValue == "2")
            {
                this.Grid1.Columns[3].Hidden = true;
                this.Grid1.Columns[4].Hidden = true;
                this.Grid1.Columns[5].Hidden = false;
                this.Grid1.Columns[6].Hidden = false;
                this.Grid1.Columns[7].Hidden = false;
                this.Grid1.Columns[8].Hidden = false;
                this.Grid1.Columns[9].Hidden = false;

                this.Grid1.Columns[12].Hidden = true;
                this.Grid1.Columns[13].Hidden = true;
                this.Grid1.Columns[14].Hidden = true;

                this.Grid1.Columns[17].Hidden = true;
                this.Grid1.Columns[18].Hidden = true;
                this.Grid1.Columns[21].Hidden = false;
                
            }
            else
            {
                this.Grid1.Columns[3].Hidden = false;
                this.Grid1.Columns[4].Hidden = false;
                this.Grid1.Columns[5].Hidden = true;
                this.Grid1.Columns[6].Hidden = true;
                this.Grid1.Columns[7].Hidden = true;
                this.Grid1.Columns[8].Hidden = true;
                this.Grid1.Columns[9].Hidden = true;

                this.Grid1.Columns[12].Hidden = false;
                this.Grid1.Columns[13].Hidden = false;
                this.Grid1.Columns[14].Hidden = false;

                this.Grid1.Columns[17].Hidden = false;
                this.Grid1.Columns[18].Hidden = false;
                this.Grid1.Columns[21].Hidden = true;
            }
        }
    }
}
