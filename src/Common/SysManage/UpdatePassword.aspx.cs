/*
 * Lists user accounts in a grid that can be filtered, paged and sorted, so passwords can be reset
 * or changed. Accounts other than the one matching sysglyAccount see only their own row. Reset
 * overwrites each selected user's password with a value computed from that user's UnitId and
 * Phone, except for the sysglyUserId account. Edit and double-click open UpdatePasswordEdit.aspx
 * in Window1, and closing that window rebinds the grid.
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
    public partial class UpdatePassword : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This is assigned on every request, postbacks included, because each request builds a
            // new page instance. Filtering therefore needs the delegate set again each time.
            this.FilterDataRowItem = this.FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                //每页记录数
                ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // The page-size list is set from the grid's current PageSize before the first
                // bind, so the two agree.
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
            string strSql = @"SELECT UserId,Account,UserCode,UserName,IsPost,RoleName,UnitName FROM View_Common_UserList";
            string strTable = " where Account = @Account";
            // The WHERE clause is appended only for accounts other than sysglyAccount. The
            // @Account parameter is passed in both cases but is used only when the clause is
            // present.
            if (CurrUser.Account != BLL.Const.sysglyAccount)
            {
                strSql = strSql + strTable;                
            }
            SqlParameter[] parameter = new SqlParameter[]
            {
                new SqlParameter("@Account", CurrUser.Account)
            };
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // Filtering runs before the count and the paging step, so RecordCount reflects every
            // matching row and not just the rows on the current page.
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
        /// Decides whether one cell value passes one grid filter. UserName and UnitName accept
        /// "equal" or "contain"; IsPost accepts only "equal". Any other column or operator returns
        /// false. Comparisons are ordinal and case-sensitive: for the value "Smith", "contain" with
        /// "mi" matches, while "equal" with "mi" does not.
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
            // IsPost is compared as text only, so the filter value must equal the cell's ToString
            // form exactly.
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

        #region 分页排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Setting PageIndex and then rebinding lets GetPagedDataTable read the new page from
            // the grid.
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
            // The selected value is parsed as an integer page size.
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
            // The sort settings are stored on the grid before the rebind, which reads them.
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
            // Rebinds after the edit window closes so that changes made there appear in the grid.
            this.BindGrid();
        }
        #endregion

        #region 重置密码
        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Each selected row is reset on its own. Users that cannot be found are skipped
            // without a message. The rebind, log entry and notice happen once, after the loop.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of the row is the UserId.
                    string userId = Grid1.DataKeys[rowIndex][0].ToString();

                    Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(userId);
                    if (user != null)
                    {
                        // The default password is derived from the user's UnitId and Phone.
                        string Password = BLL.Sys_UserService.GetEncryptionPassword(user.UnitId, user.Phone);
                        // The sysglyUserId account gets sysglyPassWord, encrypted, instead of the
                        // derived value.
                        if (user.UserId == BLL.Const.sysglyUserId)
                        {
                            Password = BLL.Sys_UserService.EncryptionPassword(BLL.Const.sysglyPassWord);
                        }
                       
                        BLL.Sys_UserService.UpdatePassword(userId, Password);
                    }
                }
                BindGrid();
                BLL.Sys_LogService.AddLog(Const.System_1, CurrUser.LoginProjectId, CurrUser.UserId, "重置密码");
                
                ShowNotify("密码已重置为初始密码!");
            }
            else
            {
                ShowNotify("请至少选中一行！");
            }
        }
        #endregion

        #region 修改密码
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The edit handler requires a selection. Without one it alerts and returns before
            // opening any window.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请至少选择一条记录！");
                return;
            }
            // SelectedRowID identifies a single row, so only one user opens in the dialog even
            // when several rows are selected.
            string userId = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("UpdatePasswordEdit.aspx?userId={0}", userId, "编辑 - ")));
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
            // Reuses the edit handler. The nulls are harmless because btnEdit_Click never reads
            // its sender or arguments.
            btnEdit_Click(null, null);
        }
        #endregion
    }
}
