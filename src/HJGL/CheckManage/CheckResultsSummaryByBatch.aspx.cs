/*
 * Builds a per-batch summary of non-destructive test results. A tree lists the user's projects and
 * loads each project's batches only when the project node is expanded. Clicking a batch fills the
 * header fields and twenty pass/fail labels from check-result data, then binds the grid from a
 * stored procedure. Sorting, paging and page-size events rebind the same grid from the tree's
 * current selection. Print packs the header fields and label texts into one pipe-separated,
 * URL-encoded string for the report page, and export writes the grid as an HTML table served as an
 * Excel file.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.CheckManage
{
    /// <summary>
    /// 无损检测结果汇总表(按批次)
    /// </summary>
    public partial class CheckResultsSummaryByBatch : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, because rebinding on postback would reset the
            // project filter and collapse the tree the user has built up.
            if (!IsPostBack)
            {
                // Syncs the page-size dropdown to the grid's configured size so both start out
                // showing the same value.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // Uses the same project query (user id with flag "1") that InitTreeMenu uses, so
                // the dropdown and the tree offer the same projects.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(drpProjectId);
                // The tree is built after the dropdown is bound because InitTreeMenu reads
                // drpProjectId.SelectedValue to decide its filter.
                this.InitTreeMenu();
            }
        }

        //  加载菜单目录
        private void InitTreeMenu()
        {
            // Clears first so a rebuild after a project change does not duplicate nodes; any
            // expanded batches are dropped and fetched again on the next expand.
            this.tvControlItem.Nodes.Clear();
            FineUIPro.TreeNode root = new FineUIPro.TreeNode();
            root.Text = "施工号-批编号";
            root.ToolTip = "项目";
            // The root uses id "0", project nodes use ProjectId and batch nodes use BatchId, so
            // BindGrid, BindPage and print take the project id from a batch node's parent.
            root.NodeID = "0";
            root.Expanded = true;
            this.tvControlItem.Nodes.Add(root);
            var projectList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // When there is no choice, either null or the literal string "null", every project is
            // shown; otherwise the list is narrowed to the project with the selected id.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                projectList = projectList.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            foreach (var project in projectList)
            {
                FineUIPro.TreeNode newNode = new FineUIPro.TreeNode();
                newNode.Text = project.ProjectCode;
                newNode.NodeID = project.ProjectId;
                // The expand event is turned on so batches are fetched in tvControlItem_NodeExpand
                // only for the project being opened, not for every project up front.
                newNode.EnableExpandEvent = true;
                newNode.ToolTip = project.ProjectName;
                // This CommandName marks the project level; BindNodes adds batches only under
                // nodes that carry it.
                newNode.CommandName = "施工号";
                root.Nodes.Add(newNode);

                // The placeholder child gives the project node something to expand; NodeExpand
                // clears it before the real batches are added.
                FineUIPro.TreeNode newNode2 = new FineUIPro.TreeNode();
                newNode2.NodeID = "temp";
                newNode2.Text = "正在加载...";
                newNode.Nodes.Add(newNode2);
            }
        }

        /// <summary>
        /// 展开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, FineUIPro.TreeNodeEventArgs e)
        {
            // Clearing removes the placeholder and any batches from an earlier expand, so
            // expanding the same project again does not add duplicates.
            if (e.Node.Nodes != null)
            {
                e.Node.Nodes.Clear();
            }

            // e.NodeID is the ProjectId assigned in InitTreeMenu, so this loads every batch of the
            // expanded project.
            var batchLists = Funs.DB.HJGL_BO_Batch.Where(x => x.ProjectId == e.NodeID).ToList();

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", e.NodeID));
            SqlParameter[] parameter = listStr.ToArray();

            // The procedure's rows, keyed by BatchId and carrying an IsPrint column, decide how
            // each batch node is coloured in BindNodes.
            System.Data.DataTable dt = SQLHelper.GetDataTableRunProc("HJGL_spTestingReportPrint", parameter);

            BindNodes(e.Node, batchLists, dt);
        }

        /// <summary>
        /// Adds one clickable child per batch under a project node, with its text styled by whether
        /// the batch still has rows with IsPrint=0 in dt.
        /// </summary>
        private void BindNodes(FineUIPro.TreeNode node, List<Model.HJGL_BO_Batch> batchLists, System.Data.DataTable dt)
        {
            // Only project nodes get children; expanding a node with any other CommandName adds
            // nothing.
            if (node.CommandName == "施工号")
            {
                // Batch codes are ordered descending as strings, so codes "001", "003" and "002"
                // appear as 003, 002, 001.
                var getBatchlists = batchLists.OrderByDescending(x => x.BatchCode).Distinct();

                foreach (var l in getBatchlists)
                {
                    //日期-批编号
                    var getDt = dt.Select("BatchId='" + l.BatchId + "' and IsPrint=0");

                    FineUIPro.TreeNode newNode = new FineUIPro.TreeNode();
                    // A batch with at least one row in dt having IsPrint=0 gets plain text; a
                    // batch with no such row, including one missing from dt entirely, is wrapped
                    // in green font markup.
                    if (getDt.Count() > 0)
                    {
                        // Node text is the batch start date as yyyy-MM-dd, a space, then the batch
                        // code; a null start date leaves only the space and the code.
                        newNode.Text = string.Format("{0:yyyy-MM-dd}", l.BatchStartDate) + " " + l.BatchCode;
                    }
                    else
                    {
                        newNode.Text = "<font color='#009966'>" + string.Format("{0:yyyy-MM-dd}", l.BatchStartDate) + " " + l.BatchCode + "</font>";
                    }
                    newNode.NodeID = l.BatchId;
                    newNode.ToolTip = "日期-批编号";
                    newNode.CommandName = "批编号";
                    // Click events are enabled only on these batch nodes, so they are the nodes
                    // that raise NodeCommand and load the summary and the grid.
                    newNode.EnableClickEvent = true;
                    node.Nodes.Add(newNode);
                }
            }
        }

        /// <summary>
        /// 树节点点击(单击)事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, FineUIPro.TreeCommandEventArgs e)
        {
            // BindPage runs before BindGrid; both read the selected node and its parent, so the
            // labels and the grid always describe the same batch.
            this.BindPage();
            this.BindGrid();
        }

        /// <summary>
        /// 绑定列表
        /// </summary>
        private void BindGrid()
        {
            // A batch node is needed here, because its id is the BatchId and its parent's id is
            // the ProjectId passed to the procedure.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && !string.IsNullOrEmpty(this.tvControlItem.SelectedNode.ParentNode.NodeID))
            {
                string batchId = this.tvControlItem.SelectedNodeID;
                string projectId = this.tvControlItem.SelectedNode.ParentNode.NodeID;

                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@ProjectId", projectId));
                listStr.Add(new SqlParameter("@BatchId", batchId));
                SqlParameter[] parameter = listStr.ToArray();
                // The whole result set is loaded, RecordCount is set from its full row count, and
                // GetPagedDataTable then cuts out the current page using the grid's paging and
                // sort settings.
                System.Data.DataTable tb = SQLHelper.GetDataTableRunProc("HJGL_sp_CheckResultSummaryByBatch1", parameter);
                Grid1.RecordCount = tb.Rows.Count;
                System.Data.DataTable table = this.GetPagedDataTable(Grid1, tb);
                Grid1.DataSource = table;
                Grid1.DataBind();
            }
        }

        private void BindPage()
        {
            // vz holds the selected batch id and its parent project id, which every query below
            // uses.
            var vz = new
            {
                bathcId = this.tvControlItem.SelectedNodeID,
                projectId = this.tvControlItem.SelectedNode.ParentNode.NodeID
            };

            var H = Funs.DB;
            // The supervision text is reset first so that a project without a WatchUnit shows an
            // empty field rather than the previous batch's value.
            this.txtSupervisionUnit.Text = string.Empty;
            // Takes the first installation code found for the project and shows it only when it is
            // non-empty.
            string workAreaCode = (from x in H.Project_Installation
                                   where x.ProjectId == vz.projectId
                                   select x.InstallationCode).FirstOrDefault();
            if (!string.IsNullOrEmpty(workAreaCode))
            {
                this.txtWorkAreaCode.Text = workAreaCode;
            }

            var project = BLL.Base_ProjectService.GetProjectByProjectId(vz.projectId);
            if (!string.IsNullOrEmpty(project.WatchUnit))
            {
                this.txtSupervisionUnit.Text = project.WatchUnit;
            }
            // The construction unit and the testing standard are fixed text, not loaded from data;
            // print later reads txtTestingStandard back from this field.
            this.txtConstructionUnit.Text = "恒远示范施工集团";
            this.txtTestingStandard.Text = "NB/T47013-2015";

            // Holds all check results of this batch; each block below narrows it by JOTY_Group
            // ("1", "2" or "3", matching the Ⅰ/Ⅱ/Ⅲ comments), by States, and by the method name in
            // SysType.
            var result = H.HJGL_View_CheckResult.Where(x => x.ProjectId == vz.projectId && x.BatchId == vz.bathcId);
            //Ⅰ级RT
            var rt1 = result.Where(x => x.JOTY_Group == "1" && x.States == "2" && x.SysType == "射线检测");
            // The RT cell shows the result count, a slash, then the number of quality-rating rows
            // matched by CH_TrustItemID plus repair-rating rows matched by JOT_ID; 4 results with
            // 3 ratings and 1 repair give "4/4".
            if (rt1.Count() > 0)
            {
                var rtPass = Funs.DB.HJGL_BO_QualityRating.Where(x => rt1.Select(y => y.CH_TrustItemID).Contains(x.CH_TrustItemID)).Count();
                var rtRepair = Funs.DB.HJGL_BO_QualityRatingRepair.Where(x => rt1.Select(y => y.JOT_ID).Contains(x.JOT_ID)).Count();

                this.lblRT1.Text = rt1.Count().ToString() + "/" + (rtPass + rtRepair).ToString();
            }
            else
            {
                // A bare "/" marks a method with no results; print passes this text on unchanged.
                this.lblRT1.Text = "/";
            }
            //Ⅰ级UT
            var ut1 = result.Where(x => x.JOTY_Group == "1" && x.States == "2" && x.SysType == "超声波检测");
            if (ut1.Count() > 0)
            {
                // The UT, MT and PT cells show the count, a slash, then the sum of JOT_Dia
                // (missing values count as 0) times 3.14 divided by 1000, to three decimals;
                // diameters 100 and 219 give 319*3.14/1000 = 1.00166, shown as "2/1.002".
                this.lblUT1.Text = ut1.Count().ToString() + "/" + (Convert.ToDouble(ut1.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblUT1.Text = "/";
            }
            //Ⅰ级MT
            var mt1 = result.Where(x => x.JOTY_Group == "1" && x.States == "2" && x.SysType == "磁粉检测");
            if (mt1.Count() > 0)
            {
                this.lblMT1.Text = mt1.Count().ToString() + "/" + (Convert.ToDouble(mt1.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblMT1.Text = "/";
            }
            //Ⅰ级PT
            var pt1 = result.Where(x => x.JOTY_Group == "1" && x.States == "2" && x.SysType == "渗透检测");
            if (pt1.Count() > 0)
            {
                this.lblPT1.Text = pt1.Count().ToString() + "/" + (Convert.ToDouble(pt1.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblPT1.Text = "/";
            }
            //Ⅱ级MT
            var mt2 = result.Where(x => x.JOTY_Group == "2" && x.States == "2" && x.SysType == "磁粉检测");
            // Group 2 fills only the MT and PT labels; the print string keeps this same ten-cell
            // layout.
            if (mt2.Count() > 0)
            {
                this.lblMT2.Text = mt2.Count().ToString() + "/" + (Convert.ToDouble(mt2.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblMT2.Text = "/";
            }
            //Ⅱ级PT
            var pt2 = result.Where(x => x.JOTY_Group == "2" && x.States == "2" && x.SysType == "渗透检测");
            if (pt2.Count() > 0)
            {
                this.lblPT2.Text = pt2.Count().ToString() + "/" + (Convert.ToDouble(pt2.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblPT2.Text = "/";
            }
            //Ⅲ级RT
            var rt3 = result.Where(x => x.JOTY_Group == "3" && x.States == "2" && x.SysType == "射线检测");
            // Same RT rule as group 1: the count, then rating matches plus repair matches, for
            // group 3.
            if (rt3.Count() > 0)
            {
                var rtPass = Funs.DB.HJGL_BO_QualityRating.Where(x => rt3.Select(y => y.CH_TrustItemID).Contains(x.CH_TrustItemID)).Count();
                var rtRepair = Funs.DB.HJGL_BO_QualityRatingRepair.Where(x => rt3.Select(y => y.JOT_ID).Contains(x.JOT_ID)).Count();

                this.lblRT3.Text = rt3.Count().ToString() + "/" + (rtPass + rtRepair).ToString();
            }
            else
            {
                this.lblRT3.Text = "/";
            }
            //Ⅲ级UT
            var ut3 = result.Where(x => x.JOTY_Group == "3" && x.States == "2" && x.SysType == "超声波检测");
            if (ut3.Count() > 0)
            {
                this.lblUT3.Text = ut3.Count().ToString() + "/" + (Convert.ToDouble(ut3.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblUT3.Text = "/";
            }
            //Ⅲ级MT
            var mt3 = result.Where(x => x.JOTY_Group == "3" && x.States == "2" && x.SysType == "磁粉检测");
            if (mt3.Count() > 0)
            {
                this.lblMT3.Text = mt3.Count().ToString() + "/" + (Convert.ToDouble(mt3.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblMT3.Text = "/";
            }
            //Ⅲ级PT
            var pt3 = result.Where(x => x.JOTY_Group == "3" && x.States == "2" && x.SysType == "渗透检测");
            if (pt3.Count() > 0)
            {
                this.lblPT3.Text = pt3.Count().ToString() + "/" + (Convert.ToDouble(pt3.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblPT3.Text = "/";
            }

            //不合格
            //Ⅰ级RT
            var unRT1 = result.Where(x => x.JOTY_Group == "1" && x.States == "4" && x.SysType == "射线检测");
            // This block, under the existing 不合格 heading, uses States "4" and feeds failCount in
            // print. Its RT second figure counts only rating rows whose IsPass equals "不合格", with
            // no repair rows added.
            if (unRT1.Count() > 0)
            {
                var rtPass = Funs.DB.HJGL_BO_QualityRating.Where(x => x.IsPass == "不合格" && unRT1.Select(y => y.CH_TrustItemID).Contains(x.CH_TrustItemID)).Count();
                this.lblUnRT1.Text = unRT1.Count().ToString() + "/" + rtPass.ToString();
            }
            else
            {
                this.lblUnRT1.Text = "/";
            }
            //Ⅰ级UT
            var ut1Un = result.Where(x => x.JOTY_Group == "1" && x.States == "4" && x.SysType == "超声波检测");
            if (ut1Un.Count() > 0)
            {
                // The failed UT, MT and PT cells use the same diameter-times-3.14-over-1000 figure
                // as the first block.
                this.lblUnUT1.Text = ut1Un.Count().ToString() + "/" + (Convert.ToDouble(ut1Un.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblUnUT1.Text = "/";
            }
            //Ⅰ级MT
            var mt1Un = result.Where(x => x.JOTY_Group == "1" && x.States == "4" && x.SysType == "磁粉检测");
            if (mt1Un.Count() > 0)
            {
                this.lblUnMT1.Text = mt1Un.Count().ToString() + "/" + (Convert.ToDouble(mt1Un.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblUnMT1.Text = "/";
            }
            //Ⅰ级PT
            var pt1Un = result.Where(x => x.JOTY_Group == "1" && x.States == "4" && x.SysType == "渗透检测");
            if (pt1Un.Count() > 0)
            {
                this.lblUnPT1.Text = pt1Un.Count().ToString() + "/" + (Convert.ToDouble(pt1Un.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblUnPT1.Text = "/";
            }
            //Ⅱ级MT
            var mt2Un = result.Where(x => x.JOTY_Group == "2" && x.States == "4" && x.SysType == "磁粉检测");
            if (mt2Un.Count() > 0)
            {
                this.lblUnMT2.Text = mt2Un.Count().ToString() + "/" + (Convert.ToDouble(mt2Un.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblUnMT2.Text = "/";
            }
            //Ⅱ级PT
            var pt2Un = result.Where(x => x.JOTY_Group == "2" && x.States == "4" && x.SysType == "渗透检测");
            if (pt2Un.Count() > 0)
            {
                this.lblUnPT2.Text = pt2Un.Count().ToString() + "/" + (Convert.ToDouble(pt2Un.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblUnPT2.Text = "/";
            }
            //Ⅲ级RT
            var unRT3 = result.Where(x => x.JOTY_Group == "3" && x.States == "4" && x.SysType == "射线检测");
            if (unRT3.Count() > 0)
            {
                var rtPass = Funs.DB.HJGL_BO_QualityRating.Where(x => x.IsPass == "不合格" && unRT3.Select(y => y.CH_TrustItemID).Contains(x.CH_TrustItemID)).Count();
                this.lblUnRT3.Text = unRT3.Count().ToString() + "/" + rtPass.ToString();
            }
            else
            {
                this.lblUnRT3.Text = "/";
            }
            //Ⅲ级UT
            var ut3Un = result.Where(x => x.JOTY_Group == "3" && x.States == "4" && x.SysType == "超声波检测");
            if (ut3Un.Count() > 0)
            {
                this.lblUnUT3.Text = ut3Un.Count().ToString() + "/" + (Convert.ToDouble(ut3Un.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblUnUT3.Text = "/";
            }
            //Ⅲ级MT
            var mt3Un = result.Where(x => x.JOTY_Group == "3" && x.States == "4" && x.SysType == "磁粉检测");
            if (mt3Un.Count() > 0)
            {
                this.lblUnMT3.Text = mt3Un.Count().ToString() + "/" + (Convert.ToDouble(mt3Un.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblUnMT3.Text = "/";
            }
            //Ⅲ级PT
            var pt3Un = result.Where(x => x.JOTY_Group == "3" && x.States == "4" && x.SysType == "渗透检测");
            if (pt3Un.Count() > 0)
            {
                this.lblUnPT3.Text = pt3Un.Count().ToString() + "/" + (Convert.ToDouble(pt3Un.Sum(x => x.JOT_Dia.HasValue ? x.JOT_Dia.Value : 0)) * 3.14 / 1000).ToString("#0.000");
            }
            else
            {
                this.lblUnPT3.Text = "/";
            }
        }

        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The new sort direction and field are stored on the grid before rebinding so that
            // GetPagedDataTable in BindGrid sees them.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new page index, then rebinds; BindGrid places only that page's rows in
            // the grid.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 页码改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Takes the new page size from the dropdown's selected value and rebinds with it.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 联动
        /// <summary>
        /// 项目选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree filtered to the chosen project; the grid and labels keep the last
            // batch's data until another batch is clicked.
            this.InitTreeMenu();
        }
        #endregion

        #region 报表打印
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing needs a selected node; with no selection a warning is shown instead.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                string batchId = this.tvControlItem.SelectedNodeID;
                if (batchId != null)
                {
                    string projectId = this.tvControlItem.SelectedNode.ParentNode.NodeID;
                    // replaceStr "projectId|batchId" is passed to the report page as
                    // replaceParameter.
                    string replaceStr = projectId + "|" + batchId;

                    List<SqlParameter> listStr = new List<SqlParameter>();
                    listStr.Add(new SqlParameter("@ProjectId", projectId));
                    listStr.Add(new SqlParameter("@BatchId", batchId));
                    listStr.Add(new SqlParameter("@Flag", "0"));
                    SqlParameter[] parameter = listStr.ToArray();

                    // Runs the procedure with Flag "0", not the one the grid uses; its row count
                    // gives the page count and picks which reports to open.
                    System.Data.DataTable tb = SQLHelper.GetDataTableRunProc("HJGL_sp_CheckResultSummaryByBatch", parameter);
                    string num = (BLL.Funs.GetPagesCountByPageSize(5, 14, tb.Rows.Count)).ToString();
                    string projectName = BLL.Base_ProjectService.GetProjectByProjectId(projectId).ProjectName;
                    string projectCode = BLL.Base_ProjectService.GetProjectByProjectId(projectId).ProjectCode;
                    string surveyUnitname = string.Empty;
                    string supervisionUnitname = this.txtSupervisionUnit.Text.Trim();
                    // The ten pass cells are joined in a fixed order: RT1, UT1, MT1, PT1, MT2,
                    // PT2, RT3, UT3, MT3, PT3. failCount uses the same order with the Un labels.
                    // Each cell holds digits and a slash but no pipe, so splitting on "|" keeps
                    // every position.
                    string passCount = this.lblRT1.Text.Trim() + "|" + this.lblUT1.Text.Trim() + "|" + this.lblMT1.Text.Trim() + "|" + this.lblPT1.Text.Trim() + "|" + this.lblMT2.Text.Trim() + "|" + this.lblPT2.Text.Trim() + "|" + this.lblRT3.Text.Trim() + "|" + this.lblUT3.Text.Trim() + "|" + this.lblMT3.Text.Trim() + "|" + this.lblPT3.Text.Trim();
                    string failCount = this.lblUnRT1.Text.Trim() + "|" + this.lblUnUT1.Text.Trim() + "|" + this.lblUnMT1.Text.Trim() + "|" + this.lblUnPT1.Text.Trim() + "|" + this.lblUnMT2.Text.Trim() + "|" + this.lblUnPT2.Text.Trim() + "|" + this.lblUnRT3.Text.Trim() + "|" + this.lblUnUT3.Text.Trim() + "|" + this.lblUnMT3.Text.Trim() + "|" + this.lblUnPT3.Text.Trim();
                    // The first installation code of the project is reused as both the work-area
                    // and the users fields.
                    string weldIds = (from x in Funs.DB.Project_Installation
                                      where x.ProjectId == projectId
                                      select x.InstallationCode).FirstOrDefault();
                    string workAreaIds = weldIds;
                    string constructionUnitname = "恒远示范施工集团";
                    string criteria = this.txtTestingStandard.Text.Trim();
                    string users = weldIds;
                    string print_Date = DateTime.Now.ToShortDateString();
                    // The result has 31 pipe-separated fields: page count, project name,
                    // supervision unit, two "NULL" literals, ten pass cells, ten fail cells, work
                    // area, construction unit, standard, users, print date and project code.
                    // Adding a field shifts every later position.
                    surveyUnitname = num + "|" + projectName + "|" + supervisionUnitname + "|NULL|NULL|" + passCount + "|" + failCount + "|" + workAreaIds + "|"
                        + constructionUnitname + "|" + criteria + "|" + users + "|" + print_Date + "|" + projectCode;
                    // Encoded so the Chinese text and the pipe separators survive inside the query
                    // string.
                    surveyUnitname = HttpUtility.UrlEncodeUnicode(surveyUnitname);
                    // With 5 rows or fewer, only report 610 opens in Window1; with more, report
                    // 620 opens in Window2 and 610 opens in Window1, both in the same response.
                    if (tb.Rows.Count <= 5)
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "610", replaceStr, surveyUnitname, "打印 - ")));                       
                    }
                    else
                    {
                        PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "620", replaceStr, surveyUnitname, "打印 - ")));
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "610", replaceStr, surveyUnitname, "打印 - ")));
                    }
                }
            }
            else
            {
                ShowNotify("请选择要打印的汇总表！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Clears any buffered output so the response carries only the table.
            Response.ClearContent();
            string filename = Funs.GetNewFileName();
            // The file name is the prefix plus Funs.GetNewFileName's result, URL-encoded as UTF-8,
            // with an .xls extension, although the body is HTML that Excel opens.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("管道无损检测结果汇总表" + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Response.End stops the page here so no page markup is appended after the table.
            Response.End();
        }

        /// <summary>
        /// Builds an HTML table of every grid column header and every row for the Excel export.
        /// </summary>
        private string GetGridTableHtml(Grid grid)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // A page size of 100000 and a rebind put up to that many rows on one page, so the
            // export covers more than the page currently on screen.
            grid.PageSize = 100000;
            this.BindGrid();
            // The meta tag tells Excel to read the text as UTF-8 so Chinese headers and values
            // display correctly.
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            sb.Append("<tr>");
            foreach (FineUIPro.GridColumn column in grid.Columns)
            {
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");
            foreach (FineUIPro.GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (FineUIPro.GridColumn column in grid.Columns)
                {
                    // Cell text comes from the row's values by column index; the tfNumber column
                    // instead takes the text of the labNumber label inside that row.
                    string html = row.Values[column.ColumnIndex].ToString();
                    if (column.ColumnID == "tfNumber")
                    {
                        html = (row.FindControl("labNumber") as System.Web.UI.WebControls.Label).Text;
                    }
                    sb.AppendFormat("<td>{0}</td>", html);
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
    }
}
