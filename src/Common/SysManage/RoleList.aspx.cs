/*
 * Lists roles in a grid with a role-name filter, paging and sorting. New and Edit open
 * RoleListEdit in Window1, and closing that window rebinds the grid so changes show. Delete and
 * edit are gated by GetButtonPower for one fixed menu id. Deletion, from the toolbar or a row
 * command, refuses built-in roles (RoleType "0") and roles that judgementDelete finds assigned to
 * a user.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Configuration;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BLL;
using Model;

namespace FineUIPro.Web.common.SysManage
{
    public partial class RoleList : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The filter callback is assigned on every request, not only the first load, so
            // postback rebinds can still filter.
            FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // The client script opens the edit window directly, and "return false" stops the
                // button from posting back.
                btnNew.OnClientClick = Window1.GetShowReference("RoleListEdit.aspx") + "return false;";
                // When no row is selected, this shows an alert in the browser and no delete
                // request is sent.
                btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！");
                // The embedded script is evaluated by the confirm box, so the dialog shows the
                // number of rows selected at the moment of the click.
                btnDelete.ConfirmText = String.Format("你确定要删除选中的&nbsp;<b><script>{0}</script></b>&nbsp;行数据吗？",
                    Grid1.GetSelectedCountReference());
                // The page-size dropdown starts in step with the grid's configured page size.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BindGrid();
            }
        }

        private void BindGrid()
        {
            string strSql = @"SELECT RoleId,RoleName,IsAuditFlow,IsAPPLeaderRole,Def FROM dbo.Sys_Role";
            // All roles are loaded, then filtered, counted and paged in memory, in the same steps
            // as the log list.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql);
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            this.Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Only the RoleName column is filtered, with case-sensitive "equal" or "contain"; rows are
        /// rejected for any other column or operator.
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool match = false;
            if (column == "RoleName")
            {
                string RoleName = sourceObj.ToString();
                string filter = fillteredObj.ToString();
                if (fillteredOperator == "equal" && RoleName == filter)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && RoleName.Contains(filter))
                {
                    match = true;
                }
            }
            return match;
        }

        /// <summary>
        /// 删除选中行按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The whole delete needs the "删除" button right on this menu.
            if (this.GetButtonPower("删除"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length > 0)
                {
                    bool isDeleted = false;
                    foreach (int rowIndex in this.Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of a row is its RoleId.
                        string id = this.Grid1.DataKeys[rowIndex][0].ToString();
                        Model.Sys_Role role = BLL.Sys_RoleService.GetRole(id);
                        if (role != null)
                        {
                            //内置项，不允许删除
                            if (role.RoleType == "0")
                            {
                                // The return leaves the handler at once. Roles deleted earlier in
                                // this loop stay deleted, but the grid is not rebound and no log
                                // entry is written.
                                ShowNotify("内置项，不允许删除！", MessageBoxIcon.Warning);
                                return;
                            }

                            // Roles still assigned to users are skipped without a message. The
                            // success notice and the log entry follow only if a role was deleted.
                            if (this.judgementDelete(id, false))
                            {
                                BLL.Sys_RoleService.DeleteRole(id);
                                isDeleted = true;
                            }
                        }

                    }
                    // The grid is rebound once after the loop instead of after each deletion.
                    BindGrid();

                    // The in-use warning appears whenever nothing was deleted, including when none
                    // of the selected ids resolved to a role.
                    if (isDeleted)
                    {
                        // One log entry is written per click, however many roles were removed.
                        BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除角色信息");
                        ShowNotify("删除数据成功!（表格数据已重新绑定）");
                    }
                    else
                    {
                        ShowNotify("该角色已在【用户信息】中使用，不能删除！", MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }

        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            //获取选中行的主键
            string id = Grid1.DataKeys[e.RowIndex][0].ToString();
            // The permission is checked before the command name, so users without the delete right
            // get the notice for any row command.
            if (this.GetButtonPower("删除"))
            {
                if (e.CommandName == "Delete")
                {
                    Model.Sys_Role role = BLL.Sys_RoleService.GetRole(id);
                    if (role != null)
                    {
                        //内置项，不允许删除
                        if (role.RoleType == "0")
                        {
                            ShowNotify("内置项，不允许删除！", MessageBoxIcon.Warning);
                            return;
                        }


                        // With isShow true, a role still assigned to a user raises an alert
                        // instead of being deleted.
                        if (this.judgementDelete(id, true))
                        {
                            BLL.Sys_RoleService.DeleteRole(id);
                            BindGrid();
                            ShowNotify("删除数据成功!（表格数据已重新绑定）");
                        }
                    }
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页显示条数变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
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
            BindGrid();
        }

        /// <summary>
        /// Rebinding here makes adds and edits made in the dialog appear in the list.
        /// </summary>
        protected void Window1_Close(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelectRows_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (this.GetButtonPower("修改"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInParent("请至少选择一条记录！");
                    return;
                }
                // The edit dialog receives the id of the grid's selected row in its roleId query
                // parameter.
                string id = this.Grid1.SelectedRowID;
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("RoleListEdit.aspx?roleId={0}", id, "编辑 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The double-click reuses the Edit handler, which reads neither of its arguments, so
        /// permission and selection checks apply the same way.
        /// </summary>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// 按钮权限
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // The same fixed menu id is used by RoleListEdit's save check, so both pages share one
            // set of button rights.
            return BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EBAD373C-8EB4-49A1-2222-6794FFCAF9B6", button);
        }

        /// <summary>
        /// 判断该对象是否已使用
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // Returns true when no Sys_User has this RoleId, meaning the role may be deleted. A
            // non-empty content marks the role as in use, and isShow decides whether that message
            // is shown at the top before returning false.
            string content = string.Empty;
            var q2 = Funs.DB.Sys_User.FirstOrDefault(x => x.RoleId == id);
            if (q2 != null)
            {
                content = "该角色已在【用户信息】中使用，不能删除！";
            }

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
    }
}
