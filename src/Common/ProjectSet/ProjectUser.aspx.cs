/*
 * Lists, for one project picked in a tree, its users read from View_Common_Project_UserList in a
 * filterable, sortable, paged grid. On first load the project dropdown and the two-root tree are
 * filled from the current user's projects, and changing the dropdown rebuilds the tree around the
 * chosen project. Node clicks, filtering, sorting, paging and page-size changes all rebind through
 * BindGrid, which queries by the tree's selected node ID. Users are added through SelectUser.aspx
 * in Window1, whose close rebinds the grid, and selected rows are deleted one by one after a
 * button-permission check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.common.ProjectSet
{
    /// <summary>
    /// 工程项目用户设置
    /// </summary>
    public partial class ProjectUser : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The callback is assigned on every request, not only the first, so GetFilteredTable
            // has it whenever a filter change calls BindGrid.
            FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // First load only: the dropdown shows project codes and posts back project IDs
                // from the user's projects, with no category argument, and then gets a
                // please-select entry.
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId);
                this.drpProjectId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);

                // Keeps the page-size selector showing the grid's initial PageSize.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // No grid bind happens on load; it waits until a project node is clicked.
                this.InitTreeMenu();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The selected tree node's ID is passed as a SqlParameter for ProjectId, so only that
            // project's users are returned.
            string strSql = @"select * from View_Common_Project_UserList
                              where ProjectId=@ProjectId";
            List<System.Data.SqlClient.SqlParameter> listStr = new List<System.Data.SqlClient.SqlParameter>();
            listStr.Add(new System.Data.SqlClient.SqlParameter("@ProjectId", this.tvProject.SelectedNodeID));
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, listStr.ToArray());
            // Rows are filtered before counting and paging, so RecordCount reflects matches: for
            // example, 30 users with 7 matching give RecordCount 7, which is one page at PageSize
            // 10.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            this.Grid1.RecordCount = tb.Rows.Count;
            
            // Only the rows returned for the grid's current page settings are bound.
            DataTable newtb = GetPagedDataTable(Grid1, tb);

            Grid1.DataSource = newtb;
            Grid1.DataBind();
        }
        #endregion

        #region 表格筛选
        /// <summary>
        /// 表格筛选
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 表格数据筛选逻辑
        /// </summary>
        /// <param name="sourceObj">数据库值</param>
        /// <param name="fillteredOperator">筛选操作符</param>
        /// <param name="fillteredObj">筛选值</param>
        /// <param name="column">筛选列</param>
        /// <returns>true表示符合筛选逻辑，false表示不符合筛选逻辑</returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool result = false;
            // Two columns are handled, UserName and UnitName, each with "equal" or "contain"; any
            // other column or operator leaves result false, so the row is treated as not matching.
            if (column == "UserName")
            {
                string sValue = sourceObj.ToString();
                string fValue = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (sValue == fValue)
                    {
                        result = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    // Contains is an ordinal, case-sensitive substring test: "Zhang Wei" matches
                    // the contain filter "Wei" but not "wei", and it matches equal only for the
                    // full "Zhang Wei".
                    if (sValue.Contains(fValue))
                    {
                        result = true;
                    }
                }
            }
            else if (column == "UnitName")
            {
                string sValue = sourceObj.ToString();
                string fValue = fillteredObj.ToString();
                if (fillteredOperator == "equal")
                {
                    if (sValue == fValue)
                    {
                        result = true;
                    }
                }
                else if (fillteredOperator == "contain")
                {
                    if (sValue.Contains(fValue))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }
        #endregion

        #region 初始化菜单
        /// <summary>
        /// 初始化菜单
        /// </summary>
        private void InitTreeMenu()
        {
            // Clears and rebuilds the tree as two fixed roots, "1" and "2", each filled by
            // BoundTree with its node ID as the category argument.
            this.tvProject.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "管道安装";
            rootNode.NodeID = "1";
            this.tvProject.Nodes.Add(rootNode);

            TreeNode rooteNode2 = new TreeNode();
            rooteNode2.Text = "压力容器";
            rooteNode2.NodeID = "2";
            this.tvProject.Nodes.Add(rooteNode2);

            this.BoundTree(rootNode.Nodes, "1");
            this.BoundTree(rooteNode2.Nodes, "2");
        }

        /// <summary>
        /// 绑定项目树
        /// </summary>
        /// <param name="nodes">树节点集合</param>
        private void BoundTree(TreeNodeCollection nodes, string projectSoft)
        {
            List<Model.Base_Project> getList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, projectSoft);
            // With a real dropdown choice (neither null nor the literal "null"), each category
            // list shrinks to that one project; a root whose list lacks it is left with no
            // children.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                getList = getList.Where(e => e.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            if (getList.Count() > 0)
            {
                TreeNode newNode = null;
                foreach (var getT in getList)
                {
                    newNode = new TreeNode();
                    newNode.Text = getT.ProjectCode;
                    newNode.NodeID = getT.ProjectId;
                    newNode.ToolTip = getT.ProjectName;
                    // Project nodes are made clickable, and a click posts back to
                    // tvProject_NodeCommand, which uses the node ID as the project to bind.
                    newNode.EnableClickEvent = true;
                    nodes.Add(newNode);
                }
            }
        }
        #endregion

        /// <summary>
        /// 项目下拉框
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilding drops every node and the current selection; the grid is not rebound here
            // and keeps its rows until the next bind.
            this.InitTreeMenu();
        }

        #region
        /// <summary>
        /// 项目树点击
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void tvProject_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // The grid binds only with a node selected, because BindGrid sends that node's ID as
            // ProjectId.
            if (this.tvProject.SelectedNodeID != "0" && this.tvProject.SelectedNode!=null)
            {
                this.BindGrid();
            }
        }

        /// <summary>
        /// 分页索引
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new index on the grid first, since BindGrid takes the page from the
            // grid's settings.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The query has no ORDER BY, so the stored sort field and direction reach the data
            // only through the grid passed to GetPagedDataTable.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        /// <summary>
        /// 每页显示多少行下拉框
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selector's value is parsed as an int and becomes the new page size for the
            // rebind.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 添加,编辑和删除事件
        /// <summary>
        /// 新增按钮事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void btnSelectUser_Click(object sender, EventArgs e)
        {
            // Opens SelectUser.aspx in Window1 for the selected node's ID; with no node selected
            // it only warns, and Window1_Close refreshes the grid afterwards.
            if (this.tvProject.SelectedNode != null)
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SelectUser.aspx?projectId={0}", this.tvProject.SelectedNodeID, "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("请选择项目！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 弹出窗口关闭后的处理事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding after the popup closes shows users added in it, using the grid's current
            // filter, page and sort settings.
            this.BindGrid();
        }

        /// <summary>
        /// 删除数据事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deleting requires the current user's button permission on the login project, checked
            // with a fixed menu ID and the "提交" action; without it a notice is shown and nothing
            // is deleted.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "BF1EC3DB-9278-4FE9-BE09-B364FD13AF97", "提交"))
            {
                // With no rows selected nothing happens and no message is shown.
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is taken as the project-user ID,
                        // and rows are deleted one at a time.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        BLL.Project_UserService.DeleteProject_UserByProjectUserId(rowID);
                    }
                    // The grid is rebound once after all deletions, then a single log entry covers
                    // the whole batch and a notice is shown.
                    this.BindGrid();
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除用户信息");
                    ShowNotify("删除数据成功!（表格数据已重新绑定）");
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion
    }
}
