/*
 * Lists departments in a grid with header filters, paging, a page-size choice and sorting, and
 * opens DepartEdit.aspx in Window1 to add or edit. Every change of filter, page, size or sort,
 * every deletion and every dialog close calls BindGrid. BindGrid reloads the whole Base_Depart
 * table and then filters and pages it in memory. Edit and delete check button permissions on the
 * server, and a department still used by any user is not deleted. The filter callback is assigned
 * on every request because filtering happens on postbacks.
 */
using System;
using System.Data;
using System.Linq;
using BLL;

namespace FineUIPro.Web.common.BaseInfo
{
    public class DepartList : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Grid Grid1;
        protected Toolbar Toolbar2;
        protected Button btnNew;
        protected Button btnEdit;
        protected Button btnDelete;
        protected System.Web.UI.WebControls.Label Label1;
        protected DropDownList DropDowsnList1;
        protected DropDownList DropDownList2;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;
        protected Window Window1;

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned outside the IsPostBack check so the row filter callback is in place on
            // every postback that filters or rebinds.
            this.FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Without a departId the dialog opens in add mode; the appended return false stops
                // the button from also posting back.
                btnNew.OnClientClick = Window1.GetShowReference("DepartEdit.aspx") + "return false;";
                this.btnDelete.OnClientClick = this.Grid1.GetNoSelectionAlertReference("请至少选择一项！");
                this.btnDelete.ConfirmText = String.Format("你确定要删除选中的&nbsp;<b><script>{0}</script></b>&nbsp;行数据吗？", Grid1.GetSelectedCountReference());
                // 在ddlPageSize中选中表格的当前页记录数
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }
        
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The whole table is loaded on each bind, filtered with the grid's current header
            // filters, and only then paged. RecordCount is taken from the filtered rows, so the
            // pager counts only matches. For example, 45 departments with 12 matching the filter
            // and a page size of 10 give two pages, of 10 and 2 rows.
            string strSql = @"SELECT * FROM Base_Depart order by DepartCode";
            DataTable table = SQLHelper.GetDataTableRunText(strSql, null);
            table = GetFilteredTable(Grid1.FilteredData, table);
            Grid1.RecordCount = table.Rows.Count;
            DataTable newtable = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = newtable;
            Grid1.DataBind();
        }

        #region 编辑数据
        /// <summary>
        /// 编辑数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Needs the 修改 right. When one or more rows are selected, only the grid's
            // SelectedRowID is opened for editing.
            if (GetButtonPower("修改"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInParent("请至少选择一条记录！");
                }
                else
                {
                    string id = this.Grid1.SelectedRowID;
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DepartEdit.aspx?departId={0}", id, "编辑 - ")));
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion
        
        #region 行双击事件

        /// <summary>
        /// 行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {           
            // Delegates to the Edit button handler, so double-click editing goes through the same
            // permission and selection checks; that handler does not use the null arguments.
            this.btnEdit_Click(null, null);
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Needs the 删除 right. Each selected row's first data key is checked with
            // judgementDelete and deleted only when no users reference it. Refused rows get their
            // own notice while the rest are still deleted. The grid rebind, the log entry and the
            // success notice follow once the loop ends.
            if (GetButtonPower("删除"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in this.Grid1.SelectedRowIndexArray)
                    {
                        string departId = Grid1.DataKeys[rowIndex][0].ToString();
                        if (this.judgementDelete(departId))
                        {
                            BLL.Base_DepartService.DeleteDepart(departId);
                        }
                    }

                    BindGrid();
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "删除部门信息");
                    ShowNotify("删除数据成功!（表格数据已重新绑定）");               
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion

        #region 按部门删除
        /// <summary>
        /// 按部门删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // Handles in-row commands. The department key is read from the clicked row before the
            // permission check, and only the Delete command acts.
            string departId = Grid1.DataKeys[e.RowIndex][0].ToString();
            if (GetButtonPower("删除"))
            {
                if (e.CommandName == "Delete")
                {
                    if (this.judgementDelete(departId))
                    {
                        BLL.Base_DepartService.DeleteDepart(departId);                        
                        BindGrid();
                        BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "删除部门信息");
                        ShowNotify("删除数据成功!（表格数据已重新绑定）");
                    }
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        /// <summary>
        /// 判断是否可以删除
        /// </summary>
        /// <param name="departId"></param>
        /// <returns></returns>
        private bool judgementDelete(string departId)
        {
            // Returns true when no user belongs to the department. Otherwise it shows the reason
            // as a notification and returns false, so callers skip the delete.
            string content = string.Empty;
            if (BLL.Sys_UserService.GetUserCountByDepartId(departId) > 0)
            {
                content = "用户中已使用了该部门，不能删除！";
            }
            if (content == string.Empty)
            {
                return true;
            }
            else
            {
                ShowNotify(content);
                return false;
            }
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
            // A header filter change rebinds so GetFilteredTable applies the new filter values.
            this.BindGrid();
        }
        #endregion
        
        #region 自定义行过滤事件

        /// <summary>
        /// 自定义过滤事件
        /// </summary>
        /// <param name="sourceObj">原表格中的数据，是个Object数组</param>
        /// <param name="fillteredOperator">过滤运算符(lessthan, lessequal, greatthan, greatequal, equal, contain)</param>
        /// <param name="fillteredObj">过滤的数据，是个object类型（比如 Number,Text,Datetime）按具体情况可进行相应的类型转换</param>
        /// <param name="column">过滤的列显示名称</param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Row filter for the grid's header filters. Only the DepartCode and DepartName columns
            // are handled, each with the equal and contain operators, compared as case-sensitive
            // strings; any other column or operator leaves the result false. Example: code "D012"
            // with filter "01" passes contain but fails equal, while filter "D012" passes both.
            bool isMeetCondition = false;
            // 1.过滤代码
            if (column == "DepartCode")
            {
                string sourceValues = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValues == fillteredValue)
                {
                    isMeetCondition = true;
                }
                else if (fillteredOperator == "contain" && sourceValues.Contains(fillteredValue))
                {
                    isMeetCondition = true;
                }
            }
            // 2.过滤名称
            if (column == "DepartName")
            {
                string sourceValues = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValues == fillteredValue)
                {
                    isMeetCondition = true;
                }
                else if (fillteredOperator == "contain" && sourceValues.Contains(fillteredValue))
                {
                    isMeetCondition = true;
                }
            }            
            return isMeetCondition;
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new page index before rebinding so GetPagedDataTable slices the right
            // page.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 分页条数下拉选择框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value must parse as an integer; the new size takes effect on the
            // rebind.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 表格的排序事件
        /// <summary>
        /// 表格的排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort field and direction are stored on the grid before the data is rebound.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 关闭窗口刷新表格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Runs after the DepartEdit dialog closes with a postback, so additions and edits show
            // up in the grid.
            BindGrid();
        }
       
        /// <summary>
        /// 页面按钮权限
        /// </summary>
        /// <param name="button">按钮</param>
        /// <returns>true/false</returns>
        private bool GetButtonPower(string button)
        {
            // Permission lookup for this page, keyed to its fixed ID string, the current user, the
            // logged-in project and the button name.
            return BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "C5C87BF2-1EF4-48DA-2222-1862EA47CBEB", button);
        }
    }
}
