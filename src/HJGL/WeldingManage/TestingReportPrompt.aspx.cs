/*
 * Lists batch detail rows that have at least one trust item, beside a lazily loaded tree of
 * projects, batches and pipelines. Page_Load fills the NDT and report-feedback filters, builds the
 * project level of the tree and binds the grid. Expanding a node queries HJGL_View_BatchTree for
 * that project and BindNodes adds the next level. Clicking a node, changing a filter, paging or
 * sorting re-runs BindGrid, which builds a parameterized SQL query from the selected node and
 * filters. btnOut_Click rebinds up to 10000 rows and streams them as an HTML table that Excel
 * opens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class TestingReportPrompt : PageBase
    {
        #region 定义变量
        /// <summary>
        /// 管线ID
        /// </summary>
        private string ISO_ID
        {
            // Holds the NodeID of the last clicked tree node across postbacks; for a pipeline node
            // this is the combined batch|pipeline value, not a bare ISO_ID.
            get
            {
                return (string)ViewState["ISO_ID"];
            }
            set
            {
                ViewState["ISO_ID"] = value;
            }
        }
        #endregion

        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The page-size drop-down is set to the grid's PageSize so the two agree from the
                // start.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                drpNDT.DataTextField = "NDT_Code";
                drpNDT.DataValueField = "NDT_ID";
                drpNDT.DataSource = BLL.HJGL_TestingService.GetNDTTypeNameList();
                drpNDT.DataBind();
                BLL.Funs.FineUIPleaseSelect(drpNDT);
                this.drpCompleteReport.DataTextField = "Text";
                this.drpCompleteReport.DataValueField = "Value";
                this.drpCompleteReport.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpCompleteReport.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpCompleteReport);

                // The tree is built before BindGrid, which reads the tree's selection; with
                // nothing selected the grid is limited to the login project.
                this.InitTreeMenu();

                this.BindGrid();
            }
        }

        /// <summary>
        /// 加载树
        /// </summary>
        private void InitTreeMenu()
        {
            // Only the root and the project level are built here; deeper levels are loaded in
            // tvControlItem_NodeExpand, and clearing first lets a filter change rebuild the tree
            // from scratch.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "施工号-批次号-管线号";
            rootNode.ToolTip = "施工号";
            // The root shares the project-level ToolTip but has no expand or click event enabled,
            // and its NodeID 0 is not a project id.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            // 绑定到树控件
            this.tvControlItem.Nodes.Add(rootNode);
            List<Model.Base_Project> getprojectLists = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, Const.ProjectState_1);
            foreach (var item in getprojectLists)
            {
                // The handlers decide a node's level by its ToolTip text, not by its depth, so
                // project nodes must carry exactly this text.
                TreeNode node = new TreeNode();
                node.Text = item.ProjectCode;
                node.NodeID = item.ProjectId;
                node.ToolTip = "施工号";
                node.EnableExpandEvent = true;
                node.EnableClickEvent = true;
                rootNode.Nodes.Add(node);

                // 生成当前节点的子节点
                TreeNode temp = new TreeNode();
                temp.NodeID = "temp";
                temp.Text = "正在加载...";
                node.Nodes.Add(temp);
            }
        }

        /// <summary>
        /// 绑定子节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="batchLists"></param>
        private void BindNodes(TreeNode node, List<Model.HJGL_View_BatchTree> batchLists)
        {
            // At project level the rows are grouped into one node per distinct BatchId, BatchCode
            // and ReportFeedback combination.
            if (node.ToolTip == "施工号")
            {
                var batchTrees = (from x in batchLists
                                  group x by new { x.BatchId, x.BatchCode, x.ReportFeedback } into g
                                  select new { g.Key }).ToList();
                foreach (var item in batchTrees)
                {
                    TreeNode newNode = new TreeNode();
                    // Batches that already have a ReportFeedback value are drawn in green through
                    // a font tag in the node text.
                    if (item.Key.ReportFeedback != null)
                    {
                        newNode.Text = "<font color='#009966'>" + item.Key.BatchCode + "</font>";
                    }
                    else
                    {
                        newNode.Text = item.Key.BatchCode;
                    }
                    newNode.NodeID = item.Key.BatchId;
                    newNode.ToolTip = "批次号";
                    newNode.EnableClickEvent = true;
                    newNode.EnableExpandEvent = true;
                    node.Nodes.Add(newNode);
                    TreeNode temp = new TreeNode();
                    temp.NodeID = "temp";
                    temp.Text = "正在加载...";
                    newNode.Nodes.Add(temp);
                }
            }
            // At batch level only this batch's rows are kept and grouped into one node per
            // pipeline.
            if (node.ToolTip == "批次号")
            {
                var getBatchDetailByBatchId = from x in batchLists
                                              where x.BatchId == node.NodeID
                                              select x;

                var getBatchDetailIsoTrees = (from x in getBatchDetailByBatchId
                                              group x by new { x.ISO_ID, x.Iso_IsoNo } into g
                                              select new { g.Key }).ToList();
                foreach (var item in getBatchDetailIsoTrees)
                {
                    TreeNode newNode = new TreeNode();
                    newNode.Text = item.Key.Iso_IsoNo;
                    // The id joins batch and pipeline ids with a bar, for example B1|I7, which
                    // BindGrid splits to filter on both; these nodes get no ToolTip and no temp
                    // child, so they are leaves.
                    newNode.NodeID = node.NodeID + "|" + item.Key.ISO_ID;
                    newNode.EnableClickEvent = true;
                    node.Nodes.Add(newNode);
                }
            }
        }

        /// <summary>
        /// 树节点点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Clicking a node at any level rebinds the grid for that node's scope.
            this.ISO_ID = tvControlItem.SelectedNodeID;
            this.BindGrid();
        }

        /// <summary>
        /// 树节点展开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            // The temp placeholder, or children from an earlier expand, is removed first so
            // repeated expands do not duplicate nodes.
            if (e.Node.Nodes != null)
            {
                e.Node.Nodes.Clear();
            }
            string projectId = string.Empty;
            // 如果是选中工程
            if (e.Node.ToolTip == "施工号")
            {
                projectId = e.NodeID;
            }
            if (e.Node.ToolTip == "批次号")
            {
                // For a batch node the project comes from its parent, because the view is queried
                // per project and narrowed to the batch later in BindNodes.
                projectId = e.Node.ParentNode.NodeID;
            }
            List<Model.HJGL_View_BatchTree> batchLists = new List<Model.HJGL_View_BatchTree>();
            // With an NDT type selected, only view rows whose NDT text contains that NDT_ID are
            // loaded, so the tree shows just the batches and pipelines that include it.
            if (this.drpNDT.SelectedValue != BLL.Const._Null)
            {
                batchLists = (from x in BLL.Funs.DB.HJGL_View_BatchTree where x.ProjectId == projectId && x.NDT.Contains(this.drpNDT.SelectedValue) select x).ToList();
            }
            else
            {
                batchLists = (from x in BLL.Funs.DB.HJGL_View_BatchTree where x.ProjectId == projectId select x).ToList();
            }
            this.BindNodes(e.Node, batchLists );
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // NDTName turns a detail's comma-separated NDT ids into its NDT codes: both sides are
            // wrapped in commas, so ,x, is found in ,x,y, but not in ,xy,; FOR XML PATH joins the
            // codes, each with a leading comma, and STUFF drops the first comma. WHERE 1 = 1 lets
            // later clauses start with AND, and the subquery keeps only details with at least one
            // HJGL_CH_TrustItem row.
            string strSql = @"SELECT BatchDetail.BatchDetailId, BatchDetail.BatchId, BatchDetail.ISO_ID,
                                     BatchDetail.JOT_ID, BatchDetail.NDT,
                                     NDTName = STUFF((SELECT ',' + NDT_Code FROM HJGL_BS_NDTType AS B WHERE PATINDEX('%,' + RTRIM(B.NDT_ID) + ',%', ',' + BatchDetail.NDT + ',') > 0 ORDER BY PATINDEX('%,' + RTRIM(BatchDetail.NDT) + ',%', ',' + BatchDetail.NDT + ',') FOR XML PATH('')), 1, 1,''),
                                     Batch.BatchCode, Batch.SubmitAskDate, Batch.AskCompleteDate, Batch.ReportFeedback,
                                     Project.ProjectCode,IsoInfo.Iso_IsoNo,JointInfo.JOT_JointNo,
                                     JointInfo.Sort1,JointInfo.Sort2,JointInfo.Sort3,JointInfo.Sort4,JointInfo.Sort5
                                FROM dbo.HJGL_BO_BatchDetail AS BatchDetail
                                LEFT JOIN dbo.HJGL_BO_Batch AS Batch ON Batch.BatchId = BatchDetail.BatchId
                                LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = BatchDetail.JOT_ID
                                LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON IsoInfo.ISO_ID = BatchDetail.ISO_ID
                                LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId = Batch.ProjectId
                                WHERE 1 = 1 and(select count(*) from HJGL_CH_TrustItem ti where ti.BatchDetailId = BatchDetail.BatchDetailId) > 0";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // 查询条件：如果选中节点是施工号，就查询此施工号下面所以的批次明细数据；如果选中节点是批次号，就查询此批次号下面对应的批次明细数据
            if (tvControlItem.SelectedNodeID != string.Empty)
            {
                // 如果是选中的管线
                if (tvControlItem.SelectedNodeID.Split(new char[] { '|' }).Length > 1)
                {
                    // A bar in the selected id marks a pipeline node; its second part is the
                    // ISO_ID and the parent node holds the batch, so both filters are added, and
                    // only when the pipeline record is found.
                    var iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(tvControlItem.SelectedNodeID.Split(new char[] { '|' })[1]);
                    if (iso != null)
                    {
                        strSql += " AND IsoInfo.ISO_ID = @ISO_ID";
                        listStr.Add(new SqlParameter("@ISO_ID", tvControlItem.SelectedNodeID.Split(new char[] { '|' })[1]));
                        strSql += " AND BatchDetail.BatchId = @BatchId";
                        listStr.Add(new SqlParameter("@BatchId", tvControlItem.SelectedNode.ParentNode.NodeID));
                    }
                }
                else
                {
                    // A node without a bar is a project or a batch; both lookups are tried, and
                    // each one that finds a record adds its own filter.
                    var pro = BLL.Base_ProjectService.GetProjectByProjectId(tvControlItem.SelectedNodeID);
                    var pp = BLL.HJGL_BO_BatchService.GetBatchById(tvControlItem.SelectedNodeID);
                    if (pro != null)
                    {
                        strSql += " AND Batch.ProjectId = @ProjectId";
                        listStr.Add(new SqlParameter("@ProjectId", tvControlItem.SelectedNodeID));
                    }
                    if (pp != null)
                    {
                        strSql += " AND BatchDetail.BatchId = @BatchId";
                        listStr.Add(new SqlParameter("@BatchId", tvControlItem.SelectedNodeID));
                    }
                }
            }
            else
            {
                // With no node selected the grid is limited to the project the user is logged
                // into.
                strSql += " AND Batch.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            }
            if (this.drpNDT.SelectedValue != BLL.Const._Null)
            {
                // This matches the selected NDT type as one item of the comma-separated NDT list,
                // so a detail with several NDT types is listed when any of them is selected.
                strSql += " AND PATINDEX('%,' + RTRIM(@NDT) + ',%', ',' + BatchDetail.NDT + ',') > 0";
                listStr.Add(new SqlParameter("@NDT", this.drpNDT.SelectedValue));
            }
            if (this.drpCompleteReport.SelectedValue != BLL.Const._Null)
            {
                // The value is compared with the text True; any other value except Const._Null
                // selects batches whose ReportFeedback is still empty.
                if (this.drpCompleteReport.SelectedValue == "True")
                {
                    strSql += " AND Batch.ReportFeedback is not null";
                }
                else
                {
                    strSql += " AND Batch.ReportFeedback is null";
                }
            }
            
            SqlParameter[] parameter = listStr.ToArray();
            DataTable source = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full query result, before GetFilteredTable applies
            // Grid1.FilteredData and GetPagedDataTable takes the rows handed to the grid.
            Grid1.RecordCount = source.Rows.Count;
            source = GetFilteredTable(Grid1.FilteredData, source);
            var table = this.GetPagedDataTable(Grid1, source);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// NDT改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpNDT_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tree is rebuilt so batch and pipeline levels are reloaded with the new NDT
            // filter on their next expand.
            this.InitTreeMenu();
            this.BindGrid();
        }
        /// <summary>
        /// 是否完成反馈改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpCompleteReport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilding the tree here returns it to the project level before the grid is rebound
            // with the new feedback filter.
            this.InitTreeMenu();
            this.BindGrid();
        }
        #endregion

        #region 分页，排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging, sorting, page-size changes and closing Window1 all re-run the full query
            // through BindGrid instead of reusing earlier rows.
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 改变页数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value must be an integer string, or Convert.ToInt32 throws.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 导出文件
        /// <summary>
        /// 导出按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            Response.ClearContent();
            string filename = BLL.Funs.GetNewFileName();
            // The fixed prefix plus GetNewFileName's result is URL-encoded as UTF-8 so its
            // non-ASCII text survives in the header; .xls is appended after encoding.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("检测报告反馈" + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // A large page size makes the export hold up to 10000 rows; the grid is rebound from
            // the first page so those rows are written.
            Grid1.PageSize = 10000;
            Grid1.PageIndex = 0;
            BindGrid();
            // The table goes out with an .xls name and an Excel content type so Excel opens it as
            // a sheet; Response.End stops the page so no page markup follows it.
            Response.Write(GetGridTableHtml(Grid1));
            Response.End();
        }

        /// <summary>
        /// 绘制表格HTML
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            // 必须这样设置：contentType="application/excel; charset=UTF-8"
            sb.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            // 表头
            sb.Append("<tr>");
            // The header row takes every column's HeaderText, so the export has the same columns
            // in the same order as the grid.
            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");
            // 数据
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                // 数据列
                foreach (GridColumn column in grid.Columns)
                {
                    // 关联表格列表列索引，可以用来获取单元格数据
                    string checkText = row.Values[column.ColumnIndex].ToString();
                    // The row-number column is filled by a Label rather than a bound value, so its
                    // text is read from the row's labNumber control when one is found.
                    if (column.ColumnID == "tfNumber")
                    {
                        if (row.FindControl("labNumber") is System.Web.UI.WebControls.Label)
                        {
                            checkText = (row.FindControl("labNumber") as System.Web.UI.WebControls.Label).Text;
                        }
                    }
                    // The three date columns are re-parsed and written as yyyy-MM-dd; text that
                    // GetNewDateTime turns into null becomes an empty cell.
                    if (column.ColumnID == "SubmitAskDate" || column.ColumnID == "AskCompleteDate" || column.ColumnID == "ReportFeedback")
                    {
                        DateTime? getValue = BLL.Funs.GetNewDateTime(checkText);
                        if (getValue != null)
                        {
                            checkText = string.Format("{0:yyyy-MM-dd}", getValue);
                        }
                        else
                        {
                            checkText = string.Empty;
                        }
                    }
                    // The numberformat:@ style marks each cell as text in Excel, so a value such
                    // as 007 keeps its leading zeros and codes are not turned into numbers or
                    // dates.
                    sb.AppendFormat(@"<td style='vnd.ms-excel.numberformat:@;width:140px;'>{0}</td>", checkText);
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
        #endregion
    }
}
