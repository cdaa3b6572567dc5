/*
 * Shows, for one project picked in a tree, the participating units read from
 * View_Common_Project_UnitList in a filterable, sortable, paged grid. On first load the project
 * dropdown and the tree are filled from the current user's projects. The tree has two fixed roots,
 * and changing the dropdown rebuilds it so that only the chosen project remains. Clicking a
 * project node, filtering, sorting, paging or changing the page size all end in BindGrid, which
 * queries by the tree's selected node ID. Units are added through SelectUnit.aspx in Window1 and
 * edited through EditOrganization.aspx in Window2, and closing Window1 rebinds the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.common.ProjectSet
{
    /// <summary>
    /// 项目对应参建单位设置
    /// </summary>
    public partial class ProjectUnit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The callback is assigned on every request, postbacks included, so it is in place
            // when a filter change calls BindGrid and GetFilteredTable.
            FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // First load only: the dropdown shows each project's code and posts back its ID,
                // taken from the user's projects without a category argument, while BoundTree asks
                // per category; a please-select entry is then added.
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId);
                this.drpProjectId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);

                // Keeps the page-size selector showing the grid's initial PageSize.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // The grid stays empty here until a project node is clicked, because BindGrid
                // takes its project from the tree's selection.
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
            // The tree's selected node ID is sent as the ProjectId parameter, so the grid holds
            // only the clicked project's units; the value goes through a SqlParameter, not into
            // the SQL text.
            string strSql = @"select * from View_Common_Project_UnitList
                              where ProjectId=@ProjectId";
            List<System.Data.SqlClient.SqlParameter> listStr = new List<System.Data.SqlClient.SqlParameter>();
            listStr.Add(new System.Data.SqlClient.SqlParameter("@ProjectId", this.tvProject.SelectedNodeID));
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, listStr.ToArray());
            // Filtering runs on the full result before paging, and RecordCount comes from the
            // filtered table: for example, 45 rows of which 12 match give RecordCount 12, and with
            // PageSize 10 the pager shows two pages.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            this.Grid1.RecordCount = tb.Rows.Count;

            // Only the rows returned for the grid's current page settings become its data source.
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
            // Only the UnitCode and UnitName columns are handled, each with the operators "equal"
            // and "contain"; any other column or operator leaves result false, so the row counts
            // as not matching.
            if (column == "UnitCode")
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
                    // Contains is an ordinal, case-sensitive substring test: a source of "ABC-01"
                    // with the filter "C-0" matches under contain but not under equal, and "c-0"
                    // matches neither.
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
            // Rebuilds the tree from scratch: two fixed roots with node IDs "1" and "2", each
            // filled by BoundTree with its own ID as the category argument.
            this.tvProject.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.NodeID = "1";
            rootNode.Expanded = true;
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
            // When the dropdown holds a real choice (neither null nor the literal "null"), each
            // category's list is cut to that one project, so each root keeps at most that project
            // and a root whose list lacks it gets no children.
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
                    // tvProject_NodeCommand, which binds the grid for that node's project ID.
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
            // Rebuilding clears every node, so the previous tree selection is lost; the grid is
            // not rebound here and keeps its rows until the next bind.
            this.InitTreeMenu();
        }

        /// <summary>
        /// 项目树点击
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void tvProject_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // The selected node's ID is exactly what BindGrid sends as ProjectId, so the grid only
            // binds when some node is selected.
            if (this.tvProject.SelectedNodeID != "0" && this.tvProject.SelectedNode != null)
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
            // The new index must be stored on the grid before BindGrid, which takes the page from
            // the grid's settings.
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
            // BindGrid's query has no ORDER BY, so the sort field and direction stored here reach
            // the data only through the grid passed to GetPagedDataTable.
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
            // The selector's value is parsed as an int, and rebinding recalculates the visible
            // page with the new size.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        #region 添加,编辑和删除事件
        /// <summary>
        /// 新增按钮事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void btnSelectUnit_Click(object sender, EventArgs e)
        {
            // Opens SelectUnit.aspx in Window1 for the selected node's ID; with nothing selected
            // it only shows a warning, and Window1_Close refreshes the grid afterwards.
            if (this.tvProject.SelectedNode != null)
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SelectUnit.aspx?projectId={0}", this.tvProject.SelectedNodeID, "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("请选择项目！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Grid行双击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Opens EditOrganization.aspx in Window2, passing the selected project and the
            // double-clicked row's ID as projectUnitId.
            PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("EditOrganization.aspx?projectId={0}&projectUnitId={1}", this.tvProject.SelectedNodeID, Grid1.SelectedRowID, "编辑 - ")));
        }

        /// <summary>
        /// 弹出窗口关闭后的处理事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding after the popup closes picks up units added in it, using the grid's
            // current filter, page and sort settings.
            this.BindGrid();
        }
        #endregion
    }
}
