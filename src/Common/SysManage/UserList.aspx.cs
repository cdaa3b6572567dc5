/*
 * Lists every user except the fixed sysglyUserId account, in a grid that can be filtered, paged
 * and sorted. Adding and editing are done in UserListEdit.aspx inside Window1, and the grid
 * rebinds when that window closes. The toolbar delete and the row delete icon both require the
 * "删除" button permission and pass each user through judgementDelete. That check refuses users
 * still referenced by notices or project participation. For each allowed user, that user's log
 * entries are removed first and then the user.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.common.SysManage
{
    public partial class UserList : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This is assigned on every request because the page instance is new each time and
            // GetFilteredTable needs the delegate.
            this.FilterDataRowItem = this.FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Appending "return false;" opens the window on the client and stops the button's
                // own postback.
                this.btnNew.OnClientClick = Window1.GetShowReference("UserListEdit.aspx") + "return false;";
                // This client-side check alerts when no row is selected, before any postback
                // reaches btnDelete_Click.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！");
                // The confirm text embeds script that shows the current selected-row count when
                // the prompt appears.
                this.btnDelete.ConfirmText = String.Format("你确定要删除选中的&nbsp;<b><script>{0}</script></b>&nbsp;行数据吗？", Grid1.GetSelectedCountReference());
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
            else
            {
                // A postback whose event argument is "FilterChange" rebinds so that the new filter
                // takes effect.
                string eventArgument = this.GetRequestEventArgument();
                if (eventArgument == "FilterChange")
                {
                    this.BindGrid();
                }
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The fixed administrator user is excluded through the @UserId parameter.
            string strSql = @"SELECT UserId,Account,UserCode,UserName,IsPost,RoleName,UnitName,Email,DepartName,Phone,UnitCode FROM View_Common_UserList where UserId !=@UserId";
            SqlParameter[] parameter = new SqlParameter[]
            {
                    new SqlParameter("@UserId", Const.sysglyUserId)
            };

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // Filtering comes first, then the count, then paging, so RecordCount covers all
            // matching rows.
            tb = this.GetFilteredTable(Grid1.FilteredData, tb);
            this.Grid1.RecordCount = tb.Rows.Count;
            //排序
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();
        }
        #endregion

        #region 过滤
        /// <summary>
        /// 过滤列表行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// UserName, UnitCode, UnitName and RoleName match on "equal" or "contain"; IsPost matches
        /// only on "equal". Other columns or operators return false. For example, a UnitCode of
        /// "A-100" passes "contain" with "100" but fails "equal" with "100".
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool match = false;
            if (column == "UserName")
            {
                string userName = sourceObj.ToString();
                string filteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && userName == filteredValue)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && userName.Contains(filteredValue))
                {
                    match = true;
                }
            }
            if (column == "UnitCode")
            {
                string unitCode = sourceObj.ToString();
                string filteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && unitCode == filteredValue)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && unitCode.Contains(filteredValue))
                {
                    match = true;
                }
            }
            if (column == "UnitName")
            {
                string unitName = sourceObj.ToString();
                string filteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && unitName == filteredValue)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && unitName.Contains(filteredValue))
                {
                    match = true;
                }
            }
            if (column == "RoleName")
            {
                string roleName = sourceObj.ToString();
                string filteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && roleName == filteredValue)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && roleName.Contains(filteredValue))
                {
                    match = true;
                }
            }
            if (column == "IsPost")
            {
                string isPost = sourceObj.ToString();
                string filteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && isPost == filteredValue)
                {
                    match = true;
                }
            }            
            return match;
        }
        #endregion

        #region 行筛选
        /// <summary>
        /// 行筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PreRowDataBound(object sender, GridPreRowEventArgs e)
        {
        }
        #endregion

        #region 刪除
        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The permission check comes first. If there is no selection, nothing happens here,
            // because the client-side alert normally stops the request.
            if (GetButtonPower("删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of the row is the UserId.
                        string userId = Grid1.DataKeys[rowIndex][0].ToString();
                        // Each row is checked on its own. A refused user is skipped and a notice
                        // shows the reason. For an allowed user, the log rows are deleted before
                        // the user record.
                        if (judgementDelete(userId))
                        {
                            //删除日志
                            BLL.Sys_LogService.DeleteLogByUserId(userId);
                            BLL.Sys_UserService.DeleteUser(userId);
                        }
                    }
                    // The rebind, log entry and success notice run once, after the loop, however
                    // many rows judgementDelete allowed.
                    BindGrid();
                    
                    BLL.Sys_LogService.AddLog(Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "删除用户信息");
                    ShowNotify("删除数据成功!（表格数据已重新绑定）");
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }

        /// <summary>
        /// 单击行删除图标 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The user id is read from the clicked row before the permission check.
            string userId = Grid1.DataKeys[e.RowIndex][0].ToString();
            if (GetButtonPower("删除"))
            {
                // Only the "Delete" command is handled. Other command names do nothing.
                if (e.CommandName == "Delete")
                {
                    // Unlike the toolbar delete, the rebind, log entry and notice happen here only
                    // when the user is actually deleted.
                    if (judgementDelete(userId))
                    {
                        //删除日志
                        BLL.Sys_LogService.DeleteLogByUserId(userId);
                        BLL.Sys_UserService.DeleteUser(userId);
                        BindGrid();
                        BLL.Sys_LogService.AddLog(Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "删除用户信息");
                        ShowNotify("删除数据成功!（表格数据已重新绑定）");                    
                    }
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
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
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 分页条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = System.Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 弹出窗口关闭时刷新表格
        /// <summary>
        /// 弹出窗口关闭时刷新表格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds after the add or edit window closes so that saved changes show in the grid.
            this.BindGrid();
        }
        #endregion

        #region 选中行数据
        /// <summary>
        /// 选中行数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelectRows_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region 修改事件
        /// <summary>
        /// 修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Editing also requires the "修改" button permission.
            if (GetButtonPower("修改"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInParent("请至少选择一条记录！");
                }
                else
                {
                    // SelectedRowID yields one row, so only that user's id is passed to
                    // UserListEdit.aspx.
                    string id = Grid1.SelectedRowID;
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("UserListEdit.aspx?userId={0}", id, "编辑 - ")));
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click goes through the same permission and selection checks as the edit
            // button.
            btnEdit_Click(null, null);
        }
        #endregion
        
        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // The permission is checked for the current project and user, under this fixed
            // identifier and the given button name.
            return BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "E6F0167E-B0FD-4A32-2222-25FB9E0FDC4E", button);
        }
        #endregion

        #region judgementDelete
        /// <summary>
        /// 是否可以刪除判断
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        private bool judgementDelete(string userId)
        {
            // Both checks always run, so when both match, the later message about project
            // participation overwrites the one about notices.
            string strMess = "";
            if (BLL.Common_NoticeService.GetNoticeCountByUserId(userId) > 0)
            {
                strMess = "通知中已经使用了该用户，不能删除！";
            }
            if (BLL.Funs.DB.Project_User.FirstOrDefault(x => x.UserId == userId) != null)
            {
                strMess = "项目设置参与用户已经使用了该用户，不能删除！";
            }
            // Deletion is allowed only when neither check set a message. On refusal the reason is
            // shown before false is returned.
            if (strMess == "")
            {
                return true;
            }
            else
            {
                ShowNotify(strMess);
                return false;
            }
        }
        #endregion
    }
}
