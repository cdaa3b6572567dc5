/*
 * Lists, for the projects open to the current user, a tree of project nodes whose installation
 * children load only when a project node is expanded. Clicking an installation fills the header
 * labels and binds the grid with rows from HJGL_View_TrustNumSummary for the parent project,
 * filtered in memory to that installation. Export writes the bound grid as an HTML table served as
 * an .xls download. The nested MultiHeaderTable turns nested GroupField columns into header rows
 * with row and column spans, plus a left-to-right list of leaf columns for the data cells. The
 * sort, page and page-size handlers store grid state and then rebind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using AspNet = System.Web.UI.WebControls;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using BLL;
using FineUIPro;


namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class CheckQuantityStatistics : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on first load only, because postbacks keep control state and re-running would
            // reset the chosen project and rebuild the tree.
            if (!IsPostBack)
            {
                // Starts the page-size dropdown on the grid's configured PageSize so the two agree
                // before any user change.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // Uses the same project list that InitTreeMenu loads, so the dropdown and the tree
                // offer the same projects.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);
                // Called after the dropdown is bound, because InitTreeMenu reads the dropdown's
                // selection to decide which projects to show.
                this.InitTreeMenu();
            }
        }
        #endregion

        #region 加载树
        /// <summary>
        /// 加载树
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing is needed because this also runs when the project dropdown changes; without
            // it the project nodes would be added twice.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "施工号-装置";
            rootNode.ToolTip = "项目";
            // The root carries NodeID "0". Only installation nodes set EnableClickEvent, so
            // neither the root nor the project nodes reach tvControlItem_NodeCommand through that
            // flag.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            List<Model.Base_Project> projects = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // A chosen project narrows the tree to that single project; the string "null" is
            // treated the same as no selection.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue!="null")
            {
                projects = projects.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            foreach (var project in projects)
            {
                TreeNode node = new TreeNode();
                node.Text = project.ProjectCode;
                node.NodeID = project.ProjectId;
                // Expanding posts back to tvControlItem_NodeExpand, which is where this project's
                // installations are loaded.
                node.EnableExpandEvent = true;
                node.ToolTip = project.ProjectName;
                // BindNodes checks this CommandName, so installation children are added only under
                // project-level nodes.
                node.CommandName = "施工号";
                rootNode.Nodes.Add(node);

                // The placeholder child makes the node show an expand arrow before its real
                // children exist; the expand handler removes it.
                TreeNode tempNode = new TreeNode();
                tempNode.NodeID = "temp";
                tempNode.Text = "正在加载...";
                node.Nodes.Add(tempNode);
            }
        }
        #endregion

        #region 树节点展开事件
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            // Clearing removes the placeholder and any earlier-loaded installations, so expanding
            // the same node again does not duplicate children.
            if (e.Node.Nodes != null)
            {
                e.Node.Nodes.Clear();
            }
            // For project nodes e.NodeID is the ProjectId, because InitTreeMenu sets it that way.
            var list = (from x in Funs.DB.Project_Installation where x.ProjectId == e.NodeID select x).ToList();
            BindNodes(e.Node, list);
        }
        #endregion

        #region 递归绑定所有节点
        private void BindNodes(TreeNode node, List<Model.Project_Installation> treeLists)
        {
            if (node.CommandName == "施工号")
            {
                // Installation nodes are ordered by code from high to low, e.g. codes 03, 01, 02
                // are shown as 03, 02, 01.
                var rootTreeLists = treeLists.OrderByDescending(x => x.InstallationCode).Distinct();
                foreach (var item in rootTreeLists)
                {
                    TreeNode node1 = new TreeNode();
                    node1.Text = item.InstallationCode;
                    node1.NodeID = item.InstallationId;
                    node1.ToolTip = item.InstallationName;
                    // This CommandName marks installation nodes, and EnableClickEvent sends their
                    // clicks to tvControlItem_NodeCommand.
                    node1.CommandName = "装置";
                    node1.EnableClickEvent = true;
                    node.Nodes.Add(node1);
                }
            }
        }
        #endregion

        #region 节点点击事件
        /// <summary>
        /// 节点点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // BindPage fills the header labels and BindGrid fills the rows; both read the tree's
            // current selection.
            this.BindPage();
            this.BindGrid();
        }
        #endregion

       

        #region 绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {

            // A selected installation node has a project node as parent, and that parent's NodeID
            // is the ProjectId used in the query.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && !string.IsNullOrEmpty(this.tvControlItem.SelectedNode.ParentNode.NodeID))
            {
                // The query returns every view row of the project ordered by IsoNo; narrowing to
                // one installation happens afterwards in memory.
                string strSql = @"SELECT * FROM HJGL_View_TrustNumSummary WHERE ProjectId = @ProjectId order by IsoNo";
                //在SQL语句中转化参数为@ProjectId的值
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNode.ParentNode.NodeID));
                //将赋值完后的集合转化为数组
                SqlParameter[] parameter = listStr.ToArray();
                //使用公共方法GetDataTableRunText(strSql,parameter,2)查询数据库中否存在符合的值
                DataTable rptPackage = SQLHelper.GetDataTableRunText(strSql, parameter);


                // DataTable.Select keeps only the rows of the selected installation, whose NodeID
                // is its InstallationId.
                DataRow[] dr = rptPackage.Select("InstallationId='" + this.tvControlItem.SelectedNodeID + "'");
                // RecordCount is the number of filtered rows, not the number of project rows
                // returned by the query.
                this.Grid1.RecordCount = dr.Count();
                var tb = dr;              
                Grid1.DataSource = tb;
                Grid1.DataBind();
            }

        }
        /// <summary>
        /// 绑定装置/单元基本信息
        /// </summary>
        private void BindPage()
        {
            // Uses the same guard as BindGrid, so the labels and the grid describe the same
            // installation.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && !string.IsNullOrEmpty(this.tvControlItem.SelectedNode.ParentNode.NodeID))
            {
                Model.Project_Installation WorkAreaItem = BLL.Project_InstallationService.GetInstallationByInstallationId(this.tvControlItem.SelectedNodeID);
                if (WorkAreaItem!=null)
                {
                    this.txtWorkAreaCode.Text = WorkAreaItem.InstallationCode;
                }
                // The testing standard is fixed text and is not read from data; it is set whenever
                // an installation is selected.
                this.txtTestingStandard.Text = "NB/T47013-2015";
            }
            else
            {
                // Without a selection only the installation code is cleared; the testing standard
                // label keeps its last value.
                this.txtWorkAreaCode.Text = string.Empty;
            }
        }

        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Stores the requested sort field and direction on the grid before rebinding.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 分页
        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // Stores the new page index before rebinding, so the grid shows that page.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws if the dropdown holds a value that is not an integer.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }


        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds only the tree for the chosen project; the grid and labels keep what they
            // showed before.
            this.InitTreeMenu();
        }
        #endregion
        #region 导出
        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
           
            // Discards buffered output so the download contains only the table markup.
            Response.ClearContent();
            string fileName = Funs.GetNewFileName();
            // The Chinese title plus the Funs.GetNewFileName value is URL-encoded as UTF-8 so the
            // name survives in the header; ".xls" is appended outside the encoding.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("管道无损检测数量统计表" + fileName, System.Text.Encoding.UTF8) + ".xls");
            // With this content type and the meta tag written at the top of the body, Excel opens
            // the HTML table as a sheet.
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            this.Response.Write(GetGridTableHtml(Grid1));
            // Ends the response so no page markup follows the table in the file.
            Response.End();
        }
        /// <summary>
        /// GetGridTableHtml
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            // The export builds its header from the MultiHeaderTable class defined below in this file
            // (the PipelineManageOut2 page it named is not in the project).
            MultiHeaderTable multiHeaderTable = new MultiHeaderTable();
            // Must run before writing: it fills MultiTable with the header rows and Columns with
            // the leaf columns used for data cells.
            multiHeaderTable.ResolveMultiHeaderTable(Grid1.Columns);

            sb.Append("<meta http-equiv=\"Content-Type\" content=\"application/vnd.ms-excel;charset=utf-8\"/>");
            // Create the table object
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");

            // Each MultiTable entry is one header row, top level first; each cell is {rowSpan,
            // colSpan, column, parent group}.
            foreach (List<object[]> row in multiHeaderTable.MultiTable)
            {
                sb.Append("<tr>");

                foreach (object[] cell in row)
                {
                    int rowSpan = Convert.ToInt32(cell[0]);
                    int colSpan = Convert.ToInt32(cell[1]);
                    GridColumn column = cell[2] as GridColumn;

                    // Span attributes are written only when a span is not 1, and centring applies
                    // only to cells spanning several columns. For example, a group with three
                    // children gives colspan="3" and centred text.
                    sb.AppendFormat("<th{0}{1}{2}>{3}</th>",
                        (rowSpan != 1) ? " rowspan=\"" + rowSpan.ToString() + "\"" : "",
                        (colSpan != 1) ? " colspan=\"" + colSpan.ToString() + "\"" : "",
                        (colSpan != 1) ? " style=\"text-align:center;\"" : "",
                        column.HeaderText);
                }

                sb.Append("</tr>");
            }

            // grid.Rows holds the rows of the grid as currently bound, so the file matches what
            // was last shown.
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");

                // Only leaf columns produce data cells, in left-to-right order; ColumnIndex
                // selects the matching value in the row.
                foreach (GridColumn column in multiHeaderTable.Columns)
                {
                    string rendered = row.Values[column.ColumnIndex].ToString();
                    sb.AppendFormat("<td>{0}</td>", rendered);
                }

                sb.Append("</tr>");
            }

            sb.Append("</table>");

            return sb.ToString();
        }
        #endregion

        #region 多列标题导出
        /// <summary>
        /// Each header cell is an object[4]: {RowSpan, ColSpan, column, parent GroupField, or null
        /// at the top level}.
        /// </summary>
        public class MultiHeaderTable
        {
            /// <summary>
            /// Holds one list of cells per header level; an entry's index equals its level, which
            /// PlusRowspan and PlusColspan rely on.
            /// </summary>
            public List<List<object[]>> MultiTable = new List<List<object[]>>();
            /// <summary>
            /// Leaf columns in display order, filled by ResolveColumns.
            /// </summary>
            public List<GridColumn> Columns = new List<GridColumn>();

            #region ResolveMultiHeaderTable 解析多列标题
            /// <summary>
            /// Top-level columns start as 1×1 cells with no parent. The breadth-first span pass
            /// then runs, followed by the depth-first leaf pass.
            /// </summary>
            public void ResolveMultiHeaderTable(GridColumnCollection columns)
            {
                List<object[]> row = new List<object[]>();
                foreach (GridColumn column in columns)
                {
                    object[] cell = new object[4];
                    cell[0] = 1; // RowSpan
                    cell[1] = 1; // ColSpan
                    cell[2] = column; // GridColumn
                    cell[3] = null; // Parent
                    row.Add(cell);
                }

                // 解析总体结构
                ResolveMultiTable(row, 0);

                // 解析列
                ResolveColumns(row);
            }
            #endregion

            #region  ResolveColumns 解析列
            /// <summary>
            /// Depth-first: a group is replaced by its children where it stands, so leaves come out
            /// in display order. For example, A, G(B, C), D yields A, B, C, D.
            /// </summary>
            private void ResolveColumns(List<object[]> row)
            {
                foreach (object[] cell in row)
                {
                    GroupField col = cell[2] as GroupField;
                    if (col != null && col.Columns.Count > 0)
                    {
                        List<object[]> tempRow = new List<object[]>();
                        foreach (var tempCol in col.Columns)
                        {
                            tempRow.Add(new object[] { 1, 1, tempCol, col });
                        }

                        ResolveColumns(tempRow);
                    }
                    else
                    {
                        Columns.Add(cell[2] as GridColumn);
                    }

                }
            }
            #endregion

            #region 递归解析总体结构 ResolveMultiTable
            /// <summary>
            /// Builds one header level per call and collects the children of this level's groups
            /// into the row for the next level.
            /// </summary>
            private void ResolveMultiTable(List<object[]> row, int level)
            {
                // 下一行信息
                List<object[]> nextRow = new List<object[]>();

                foreach (object[] cell in row)
                {

                    GroupField col = cell[2] as GroupField;
                    if (col != null && col.Columns.Count > 0)
                    {
                        // 增加父列的总列数
                        cell[1] = Convert.ToInt32(col.Columns.Count);
                        // A group with n children spans n columns itself. Its ancestors widen by
                        // n−1, because each had already counted this group as one column. Example:
                        // P(G, X) starts with colspan 2; G has 3 children, so G gets 3 and P
                        // becomes 2+2=4, matching its 4 leaves.
                        PlusColspan(level - 1, cell[3] as GridColumn, col.Columns.Count - 1);

                        foreach (var tempCol in col.Columns)
                        {
                            // Children record their group as parent so PlusColspan can climb from
                            // them to the ancestors.
                            nextRow.Add(new object[] { 1, 1, tempCol, col });
                        }
                    }

                }

                // The row is added before recursing, so MultiTable[level] already exists when
                // PlusRowspan and PlusColspan index it.
                MultiTable.Add(row);

                // When a deeper level exists, every non-group cell in this and upper rows grows by
                // one row. Example: A beside G(B, C) gives [A rowspan 2, G colspan 2] over [B, C].
                if (nextRow.Count > 0)
                {
                    // 增加最底层的行跨度
                    PlusRowspan(level);

                    this.ResolveMultiTable(nextRow, level + 1);
                }
            }
            #endregion

            #region  PlusRowspan 递归增加行跨度
            // 递归处理增加行跨度
            private void PlusRowspan(int level)
            {
                // 根结点，没有父列，已到顶
                if (level < 0)
                {
                    return;
                }

                // Group cells are skipped because their children fill the rows below them.
                foreach (object[] curCell in MultiTable[level])
                {
                    // 组列，并且下一层已经被处理
                    GroupField col = curCell[2] as GroupField;
                    if (col != null && col.Columns.Count > 0)
                    {
                        continue;
                    }


                    curCell[0] = Convert.ToInt32(curCell[0]) + 1;
                }

                PlusRowspan(level - 1);
            }
            #endregion

            #region  PlusColspan 递归增加列跨度
            // 递归处理增加列跨度
            private void PlusColspan(int level, GridColumn parent, int plusCount)
            {
                // 根结点，没有父列，已到顶
                if (level < 0)
                {
                    return;
                }

                foreach (object[] curCell in MultiTable[level])
                {
                    // Matches the parent cell by reference, then keeps adding the same amount to
                    // that cell's own parent one level up, until it passes the top row.
                    if (curCell[2] as GridColumn == parent)
                    {
                        curCell[1] = Convert.ToInt32(curCell[1]) + plusCount;

                        PlusColspan(level - 1, curCell[3] as GridColumn, plusCount);
                    }
                }
            }
            #endregion
        }
        #endregion

    }
}
