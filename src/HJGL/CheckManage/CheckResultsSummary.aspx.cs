/*
 * Shows a summary of weld inspection results for one pipe at a time, drawn from the projects the
 * current user can see. Page_Load fills the project dropdown and builds a tree. Project nodes load
 * their pipe children only when expanded. Clicking a pipe node runs BindPage, which counts
 * HJGL_View_CheckResult rows by method, joint group and state into labels, then BindGrid, which
 * fills Grid1 from a stored procedure. Sorting, paging and page-size changes rebind only the grid.
 * Printing reads back what BindPage last wrote into a '|'-joined, URL-encoded report value, and
 * export writes Grid1's rows as an HTML table served as .xls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class CheckResultsSummary : PageBase
    {
        #region 加载

        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; after that the tree changes only through the
            // dropdown change handler and the expand handler.
            if (!IsPostBack)
            {
                // Keeps the page-size dropdown in step with the grid's initial PageSize, so
                // ddlPageSize_SelectedIndexChanged starts from the same value.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                // 绑定工程下拉 
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // Uses the same call and arguments as InitTreeMenu, so the dropdown offers exactly
                // the projects that can appear in the tree.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                // Must run before InitTreeMenu, which reads drpProjectId.SelectedValue to decide
                // whether to filter the projects.
                Funs.FineUIPleaseSelect(this.drpProjectId);
                InitTreeMenu();
            }
        }

        /// <summary>
        /// 加载树数据
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first lets drpProjectId_SelectedIndexChanged call this again without
            // duplicating nodes.
            this.tvControlItem.Nodes.Clear();

            TreeNode nodeRoot = new TreeNode();
            nodeRoot.Text = "施工号-管道编号";
            nodeRoot.ToolTip = "项目";
            // Of the nodes built here and in BindNodes, only pipe nodes set EnableClickEvent, so
            // clicking the root or a project node does not reach tvControlItem_NodeCommand.
            nodeRoot.NodeID = "0";
            nodeRoot.Expanded = true;
            this.tvControlItem.Nodes.Add(nodeRoot);
            List<Model.Base_Project> getprojects = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // Filters to the chosen project unless the dropdown value is null or the text "null";
            // otherwise every project of the user gets a node. For example, with three projects
            // and one selected, only one project node is added.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                getprojects = getprojects.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();

            }
            foreach (var getproject in getprojects)
            {
                TreeNode node = new TreeNode();
                node.Text = getproject.ProjectCode;
                // The project id becomes the node id. tvControlItem_NodeExpand passes it to the
                // tree view query, and BindPage later reads it back as the parent of a pipe node.
                node.NodeID = getproject.ProjectId;
                node.EnableExpandEvent = true;
                node.ToolTip = getproject.ProjectName;
                // BindNodes adds pipe children only under nodes with this command name.
                node.CommandName = "施工号";
                nodeRoot.Nodes.Add(node);
                // A placeholder child, so the node shows as expandable before its pipes are
                // loaded; the expand handler removes it.
                TreeNode node2 = new TreeNode();
                node2.NodeID = "temp";
                node2.Text = "正在加载...";
                node.Nodes.Add(node2);
            }
        }

        /// <summary>
        /// 树展开异步事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            TreeNode parentNode = e.Node;
            if (parentNode.Nodes != null)
            {
                // Removes the placeholder, and any pipes left from an earlier expand, so expanding
                // again does not add the same pipes twice.
                parentNode.Nodes.Clear();
            }

            //获得管线编号
            List<Model.View_CheckResultsSummaryTree> viewPipes = (from x in Funs.DB.View_CheckResultsSummaryTree where x.ProjectId == e.NodeID select x).ToList();
            // e.NodeID is the project id set in InitTreeMenu. All matching view rows are loaded
            // into memory before BindNodes sorts them.
            this.BindNodes(parentNode, viewPipes);
        }

        /// <summary>
        /// 绑定节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="treeLists"></param>
        private void BindNodes(TreeNode node, List<Model.View_CheckResultsSummaryTree> treeLists)
        {
            // Only project nodes expand into pipes; any other node gets no children here.
            if (node.CommandName == "施工号")
            {
                // Ordered by PipeCode as strings, descending, so for example "A-10" comes before
                // "A-02".
                var viewIsoClasss = (from x in treeLists select x).OrderByDescending(x => x.PipeCode).Distinct();
                foreach (var item in viewIsoClasss)
                {
                    TreeNode newNode = new TreeNode();
                    newNode.Text = item.PipeCode;
                    // The node id is PipeId and ProjectId joined by '|'. BindGrid, BindPage and
                    // btnPrint_Click split the selected node id and read its parts by position,
                    // and they take the project id from the parent node.
                    newNode.NodeID = item.PipeId + "|" + item.ProjectId;
                    newNode.ToolTip = "管道编号";
                    newNode.CommandName="管道编号";
                    // Only these pipe nodes raise tvControlItem_NodeCommand.
                    newNode.EnableClickEvent = true;
                    node.Nodes.Add(newNode);
                }
            }
        }


        /// <summary>
        /// 树加载后默认点击根节点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // BindPage fills the summary labels and header text boxes that btnPrint_Click later
            // reads. BindGrid then fills the detail grid for the same node.
            this.BindPage();
            this.BindGrid();
        }

        #region 查询功能
        /// <summary>
        /// 数据统计
        /// </summary>
        private void BindGrid()
        {
            // Runs only when a node is selected and its parent has an id, because the parent node
            // supplies the project id.
            if (!string.IsNullOrEmpty(tvControlItem.SelectedNodeID) && !string.IsNullOrEmpty(tvControlItem.SelectedNode.ParentNode.NodeID))
            {
                // The parts of the '|'-split node id are read by position: the first as ISC_ID,
                // the second as SER_ID, the third as STE_ID.
                var ids = tvControlItem.SelectedNodeID.Split('|').ToList();
                var projectId = tvControlItem.SelectedNode.ParentNode.NodeID;
                var isc_id = ids[0];
                var ser_id = ids[1];
                var ste_id = ids[2];
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@ProjectId", projectId));
                listStr.Add(new SqlParameter("@ISC_ID", isc_id));
                listStr.Add(new SqlParameter("@SER_ID", ser_id));
                listStr.Add(new SqlParameter("@STE_ID", ste_id));
                listStr.Add(new SqlParameter("@Flag", "0"));
                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunProc("HJGL_sp_CheckResultSummary1", parameter);
                // RecordCount is set from the full result before paging, so the pager counts all
                // rows, not just those on the current page.
                Grid1.RecordCount = tb.Rows.Count;
                // GetPagedDataTable from PageBase receives the grid and the full table; only its
                // result is bound.
                var table = this.GetPagedDataTable(Grid1, tb);

                Grid1.DataSource = table;
                Grid1.DataBind();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindPage()
        {
            #region 查询条件

            // Unlike BindGrid, there is no guard for an empty selection, so this requires a
            // selected node with a parent. It is called only from tvControlItem_NodeCommand.
            var ids = tvControlItem.SelectedNodeID.Split('|').ToList();
            var projectId = tvControlItem.SelectedNode.ParentNode.NodeID;
            var isoClassId = ids[0];
            var serviceId = ids[1];
            var steId = ids[2];


            //射线检测
            var rt1 = from x in Funs.DB.HJGL_View_CheckResult
                      where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                      && x.JOTY_Group == "1" && x.States == "2" && x.SysType == "射线检测"
                      select x;

            //射线检测
            var rt3 = from x in Funs.DB.HJGL_View_CheckResult
                      where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                      && x.JOTY_Group == "3" && x.States == "2" && x.SysType == "射线检测"
                      select x;

            //射线检测（不合格）
            var unRT1 = from x in Funs.DB.HJGL_View_CheckResult
                        where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                        && x.JOTY_Group == "1" && x.States == "4" && x.SysType == "射线检测"
                        select x;
            //射线检测（不合格）
            var unRT3 = from x in Funs.DB.HJGL_View_CheckResult
                        where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                        && x.JOTY_Group == "3" && x.States == "4" && x.SysType == "射线检测"
                        select x;
            #endregion
            #region 工程基础信息
            // These three boxes are blanked before refilling. txtWorkAreaCode is not blanked and
            // keeps its earlier text when no installation code is found.
            txtSupervisionUnit.Text = string.Empty;
            txtPipeClass.Text = string.Empty;
            txtPipelineCode.Text = string.Empty;
            // A deferred query: each FirstOrDefault below runs it again, and only the project's
            // first installation code is used.
            var installation = from x in Funs.DB.Project_Installation where x.ProjectId == projectId select x.InstallationCode;
            if (!string.IsNullOrEmpty(installation.FirstOrDefault()))
            {
                txtWorkAreaCode.Text = installation.FirstOrDefault();
            }
            // Project looked up by the parent node's id; WatchUnit is copied only when it is
            // non-empty.
            Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(projectId);
            if (!string.IsNullOrEmpty(project.WatchUnit))
            {
                txtSupervisionUnit.Text = project.WatchUnit;
            }
            // Construction unit and testing standard are fixed texts, not read from the project.
            txtConstructionUnit.Text = "示例施工单位";
            txtTestingStandard.Text = "NB/T47013-2015";

            // The pipe class name is looked up by the first part of the node id.
            txtPipeClass.Text = BLL.HJGL_PipingClassService.GetPipingClassByPipingClassId(isoClassId).ISC_IsoName;
            // The pipeline code is the clicked node's text, which is the pipe code set in
            // BindNodes.
            txtPipelineCode.Text = tvControlItem.SelectedNode.Text;
            #endregion
            #region 射线
            // rt1 is a deferred query, so each Count() here is a separate database query. The
            // label reads joints/ratings. For example, 4 joints with 5 quality ratings matched by
            // CH_TrustItemID and 1 repair rating matched by JOT_ID gives "4/6".
            if (rt1.Count() > 0)
            {
                // Ratings are matched by the trust item ids of the rt1 rows, and repair ratings by
                // their joint ids.
                var viewqrs = Funs.DB.HJGL_BO_QualityRating.Where(x => rt1.Select(y => y.CH_TrustItemID).Contains(x.CH_TrustItemID)).ToList();
                var viewqrrs = Funs.DB.HJGL_BO_QualityRatingRepair.Where(x => rt1.Select(y => y.JOT_ID).Contains(x.JOT_ID)).ToList();
                var value = rt1.Count() + "/" + (viewqrs.Count() + viewqrrs.Count());
                lblRT1.Text = value;
            }
            else
            {
                // A lone "/" marks a group with no matching joints; btnPrint_Click passes this
                // text through unchanged.
                lblRT1.Text = "/";
            }

            // Same as the group "1" block above, for joint group "3".
            if (rt3.Count() > 0)
            {
                var viewqrs = Funs.DB.HJGL_BO_QualityRating.Where(x => rt3.Select(y => y.CH_TrustItemID).Contains(x.CH_TrustItemID)).ToList();
                var viewqrrs = Funs.DB.HJGL_BO_QualityRatingRepair.Where(x => rt3.Select(y => y.JOT_ID).Contains(x.JOT_ID)).ToList();
                var value = rt3.Count() + "/" + (viewqrs.Count() + viewqrrs.Count());
                lblRT3.Text = value;
            }
            else
            {
                lblRT3.Text = "/";
            }
            // For States "4" rows, the figure after the slash counts only ratings whose IsPass is
            // "不合格" and leaves out repair ratings. For example, 2 joints with 3 such ratings gives
            // "2/3".
            if (unRT1.Count() > 0)
            {
                var viewqrunrs = Funs.DB.HJGL_BO_QualityRating.Where(x => x.IsPass == "不合格" && unRT1.Select(y => y.CH_TrustItemID).Contains(x.CH_TrustItemID)).ToList();
                var value = unRT1.Count() + "/" + viewqrunrs.Count;
                lblUnRT1.Text = value;
            }
            else
            {
                lblUnRT1.Text = "/";
            }

            if (unRT3.Count() > 0)
            {
                var viewqrunrs = Funs.DB.HJGL_BO_QualityRating.Where(x => x.IsPass == "不合格" && unRT3.Select(y => y.CH_TrustItemID).Contains(x.CH_TrustItemID)).ToList();
                var value = unRT3.Count() + "/" + viewqrunrs.Count;
                lblUnRT3.Text = value;
            }
            else
            {
                lblUnRT3.Text = "/";
            }

            #endregion
            #region 超声
            // The ultrasonic, magnetic and penetrant labels share one format: the joint count,
            // then the sum of JOT_Dia (nulls taken as 0) times 3.14, divided by 1000, shown to
            // three decimals.
            var ut1 = from x in Funs.DB.HJGL_View_CheckResult
                      where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                      && x.JOTY_Group == "1" && x.States == "2" && x.SysType == "超声波检测"
                      select x;
            //超声
            var ut3 = from x in Funs.DB.HJGL_View_CheckResult
                      where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                      && x.JOTY_Group == "3" && x.States == "2" && x.SysType == "超声波检测"
                      select x;

            //超声（不合格）
            var unut1 = from x in Funs.DB.HJGL_View_CheckResult
                        where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                        && x.JOTY_Group == "1" && x.States == "4" && x.SysType == "超声波检测"
                        select x;
            //超声（不合格）
            var unut3 = from x in Funs.DB.HJGL_View_CheckResult
                        where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                        && x.JOTY_Group == "3" && x.States == "4" && x.SysType == "超声波检测"
                        select x;


            if (ut1.Count() > 0)
            {
                // Example: two joints with JOT_Dia 100 and 219 give 319 × 3.14 / 1000 = 1.00166,
                // shown as "2/1.002".
                var value = ut1.Count() + "/" + (Convert.ToDouble(ut1.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblUT1.Text = value;
            }
            else
            {
                lblUT1.Text = "/";
            }
            // Same formula for joint group "3".
            if (ut3.Count() > 0)
            {
                var value = ut3.Count() + "/" + (Convert.ToDouble(ut3.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblUT3.Text = value;
            }
            else
            {
                lblUT3.Text = "/";
            }

            // States "4" rows use the same count and diameter formula as States "2" rows. By
            // contrast, the RT failure labels above count ratings.
            if (unut1.Count() > 0)
            {
                var value = unut1.Count() + "/" + (Convert.ToDouble(unut1.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblUnUT1.Text = value;
            }
            else
            {
                lblUnUT1.Text = "/";
            }
            // Group "3" with States "4", same formula.
            if (unut3.Count() > 0)
            {
                var value = unut3.Count() + "/" + (Convert.ToDouble(unut3.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblUnUT3.Text = value;
            }
            else
            {
                lblUnUT3.Text = "/";
            }
            #endregion
            #region 磁粉
            // Magnetic testing also covers joint group "2", so it fills six labels where RT and UT
            // fill four.
            var mt1 = from x in Funs.DB.HJGL_View_CheckResult
                      where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                      && x.JOTY_Group == "1" && x.States == "2" && x.SysType == "磁粉检测"
                      select x;
            var mt2 = from x in Funs.DB.HJGL_View_CheckResult
                      where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                      && x.JOTY_Group == "2" && x.States == "2" && x.SysType == "磁粉检测"
                      select x;
            var mt3 = from x in Funs.DB.HJGL_View_CheckResult
                      where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                      && x.JOTY_Group == "3" && x.States == "2" && x.SysType == "磁粉检测"
                      select x;
            var unmt1 = from x in Funs.DB.HJGL_View_CheckResult
                        where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                        && x.JOTY_Group == "1" && x.States == "4" && x.SysType == "磁粉检测"
                        select x;
            var unmt2 = from x in Funs.DB.HJGL_View_CheckResult
                        where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                        && x.JOTY_Group == "2" && x.States == "4" && x.SysType == "磁粉检测"
                        select x;
            var unmt3 = from x in Funs.DB.HJGL_View_CheckResult
                        where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                        && x.JOTY_Group == "3" && x.States == "4" && x.SysType == "磁粉检测"
                        select x;
            // Every MT label uses the count and diameter formula; an empty group shows "/".
            if (mt1.Count() > 0)
            {
                var value = mt1.Count() + "/" + (Convert.ToDouble(mt1.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblMT1.Text = value;
            }
            else
            {
                lblMT1.Text = "/";
            }
            // Group "2" labels exist only for MT and PT, and btnPrint_Click reads them between the
            // group 1 and group 3 labels.
            if (mt2.Count() > 0)
            {
                var value = mt2.Count() + "/" + (Convert.ToDouble(mt2.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblMT2.Text = value;
            }
            else
            {
                lblMT2.Text = "/";
            }

            if (mt3.Count() > 0)
            {
                var value = mt3.Count() + "/" + (Convert.ToDouble(mt3.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblMT3.Text = value;
            }
            else
            {
                lblMT3.Text = "/";
            }
            // Failure rows for MT, with the same formula as the States "2" rows.
            if (unmt1.Count() > 0)
            {
                var value = unmt1.Count() + "/" + (Convert.ToDouble(unmt1.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblUnMT1.Text = value;
            }
            else
            {
                lblUnMT1.Text = "/";
            }
            if (unmt2.Count() > 0)
            {
                var value = unmt2.Count() + "/" + (Convert.ToDouble(unmt2.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblUnMT2.Text = value;
            }
            else
            {
                lblUnMT2.Text = "/";
            }

            if (unmt3.Count() > 0)
            {
                var value = unmt3.Count() + "/" + (Convert.ToDouble(unmt3.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblUnMT3.Text = value;
            }
            else
            {
                lblUnMT3.Text = "/";
            }
            #endregion
            #region 渗透
            // Penetrant testing mirrors the magnetic block: groups "1", "2" and "3", each for
            // States "2" and "4".
            var pt1 = from x in Funs.DB.HJGL_View_CheckResult
                      where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                      && x.JOTY_Group == "1" && x.States == "2" && x.SysType == "渗透检测"
                      select x;
            var pt2 = from x in Funs.DB.HJGL_View_CheckResult
                      where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                      && x.JOTY_Group == "2" && x.States == "2" && x.SysType == "渗透检测"
                      select x;
            var pt3 = from x in Funs.DB.HJGL_View_CheckResult
                      where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                      && x.JOTY_Group == "3" && x.States == "2" && x.SysType == "渗透检测"
                      select x;
            var unpt1 = from x in Funs.DB.HJGL_View_CheckResult
                        where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                        && x.JOTY_Group == "1" && x.States == "4" && x.SysType == "渗透检测"
                        select x;
            var unpt2 = from x in Funs.DB.HJGL_View_CheckResult
                        where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                        && x.JOTY_Group == "2" && x.States == "4" && x.SysType == "渗透检测"
                        select x;
            var unpt3 = from x in Funs.DB.HJGL_View_CheckResult
                        where x.ProjectId == projectId && x.ISC_ID == isoClassId && x.STE_ID == steId && x.SER_ID == serviceId
                        && x.JOTY_Group == "3" && x.States == "4" && x.SysType == "渗透检测"
                        select x;


            // Each PT label uses the same count and diameter formula; an empty group shows "/".
            if (pt1.Count() > 0)
            {
                var value = pt1.Count() + "/" + (Convert.ToDouble(pt1.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblPT1.Text = value;
            }
            else
            {
                lblPT1.Text = "/";
            }
            if (pt2.Count() > 0)
            {
                var value = pt2.Count() + "/" + (Convert.ToDouble(pt2.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblPT2.Text = value;
            }
            else
            {
                lblPT2.Text = "/";
            }
            if (pt3.Count() > 0)
            {
                var value = pt3.Count() + "/" + (Convert.ToDouble(pt3.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblPT3.Text = value;
            }
            else
            {
                lblPT3.Text = "/";
            }
            // Failure rows for PT, with the same formula.
            if (unpt1.Count() > 0)
            {
                var value = unpt1.Count() + "/" + (Convert.ToDouble(unpt1.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblUnPT1.Text = value;
            }
            else
            {
                lblUnPT1.Text = "/";
            }
            if (unpt2.Count() > 0)
            {
                var value = unpt2.Count() + "/" + (Convert.ToDouble(unpt2.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblUnPT2.Text = value;
            }
            else
            {
                lblUnPT2.Text = "/";
            }
            if (unpt3.Count() > 0)
            {
                var value = unpt3.Count() + "/" + (Convert.ToDouble(unpt3.Sum(x => x.JOT_Dia == null ? 0 : x.JOT_Dia.Value)) * 3.14 / 1000).ToString("#0.000");
                lblUnPT3.Text = value;
            }
            else
            {
                lblUnPT3.Text = "/";
            }
            #endregion

        }

        #endregion

        #endregion

        #region Grid排序事件
        /// <summary>
        /// Grid1排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Stores the new sort settings on the grid before rebinding; the summary labels are
            // left as they were.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region Grid1分页选择事件
        /// <summary>
        /// Grid1分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Only the grid is rebound for the new page. BindGrid reruns the procedure and resets
            // RecordCount each time.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        #endregion

        #region 每页几条数据下拉选择事件
        /// <summary>
        /// 每页几条数据下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Parses the selected value as an int before rebinding the grid at the new size.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 工程项目下拉改变事件
        /// <summary>
        /// 对应项目下拉框改变后加载树菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree for the new project choice. The grid and labels keep the last
            // pipe's data until another pipe node is clicked.
            this.InitTreeMenu();
        }
        #endregion

        #region 打印事件
        /// <summary>
        /// 打印事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing needs a selected node; otherwise a warning is shown instead.
            if (!string.IsNullOrEmpty(tvControlItem.SelectedNodeID))
            {
                var ids = tvControlItem.SelectedNodeID.Split('|').ToList();
                if (ids != null)
                {
                    // The project id comes from the parent node; the other three ids are read by
                    // position from the node id, as in BindGrid.
                    var projectId = tvControlItem.SelectedNode.ParentNode.NodeID;
                    var isc_id = ids[0];
                    var ser_id = ids[1];
                    var ste_id = ids[2];
                    // The four ids joined by '|' go unencoded into the replaceParameter query
                    // value.
                    var vars = projectId + "|" + isc_id + "|" + ser_id + "|" + ste_id;
                    List<SqlParameter> listStr = new List<SqlParameter>();
                    listStr.Add(new SqlParameter("@ProjectId", projectId));
                    listStr.Add(new SqlParameter("@ISC_ID", isc_id));
                    listStr.Add(new SqlParameter("@SER_ID", ser_id));
                    listStr.Add(new SqlParameter("@STE_ID", ste_id));
                    listStr.Add(new SqlParameter("@Flag", "0"));
                    SqlParameter[] parameter = listStr.ToArray();
                    // Calls HJGL_sp_CheckResultSummary, not the procedure BindGrid uses, with the
                    // same parameters. Only its row count is used here.
                    DataTable tb = SQLHelper.GetDataTableRunProc("HJGL_sp_CheckResultSummary", parameter);
                    // GetPagesCountByPageSize receives 5, 14 and the row count; its result becomes
                    // the first report field.
                    var pagesCount = BLL.Funs.GetPagesCountByPageSize(5, 14, tb.Rows.Count).ToString();

                    // The project is fetched twice, once for its name and once for its code.
                    var projectName = BLL.Base_ProjectService.GetProjectByProjectId(projectId).ProjectName;
                    var projectCode = BLL.Base_ProjectService.GetProjectByProjectId(projectId).ProjectCode;
                    var reqValue = string.Empty;

                    // Read from the text box BindPage filled, so the print reflects the header
                    // values of the last clicked node.
                    var supervisionUnit = txtSupervisionUnit.Text.Trim();
                    var pipeClass = string.Empty;
                    var pipelineCode = string.Empty;

                    pipeClass = BLL.HJGL_PipingClassService.GetPipingClassByPipingClassId(isc_id).ISC_IsoName;

                    pipelineCode = tvControlItem.SelectedNode.Text;

                    
                    // Ten States "2" labels in a fixed order: group 1 RT, UT, MT, PT; group 2 MT,
                    // PT; group 3 RT, UT, MT, PT. Each label already contains its own '/'.
                    var value =
                         lblRT1.Text.Trim() + "|" + lblUT1.Text.Trim() + "|" + lblMT1.Text.Trim() + "|" + lblPT1.Text.Trim()
                          + "|" + lblMT2.Text.Trim() + "|" + lblPT2.Text.Trim() + "|" + lblRT3.Text.Trim() + "|" + lblUT3.Text.Trim()
                          + "|" + lblMT3.Text.Trim() + "|" + lblPT3.Text.Trim();

                    // The States "4" labels, in the same order as value.
                    var value2 =
                         lblUnRT1.Text.Trim() + "|" + lblUnUT1.Text.Trim() + "|" + lblUnMT1.Text.Trim() + "|" + lblUnPT1.Text.Trim()
                          + "|" + lblUnMT2.Text.Trim() + "|" + lblUnPT2.Text.Trim() + "|" + lblUnRT3.Text.Trim() + "|" + lblUnUT3.Text.Trim()
                          + "|" + lblUnMT3.Text.Trim() + "|" + lblUnPT3.Text.Trim();

                    // The project's first installation code, used both as work and as drawingCode.
                    var workArea = (from x in Funs.DB.Project_Installation where x.ProjectId == projectId select x.InstallationCode).FirstOrDefault();
                    var work = workArea;
                    var test = "示例施工单位";
                    var TestingStandard = txtTestingStandard.Text.Trim();
                    var drawingCode = workArea;
                    // The short date string follows the server thread's current culture.
                    var date = DateTime.Now.ToShortDateString();
                    // 31 '|'-separated fields, by position: page count, project name, supervision
                    // unit, pipe class, pipeline code, 10 value labels, 10 value2 labels, work
                    // area, construction unit, standard, drawing code, date, project code. A '|'
                    // inside any of these texts would shift every later field.
                    reqValue = pagesCount + "|" + projectName + "|" + supervisionUnit + "|" + pipeClass + "|" + pipelineCode + "|" + value
                        + "|" + value2 + "|" + work + "|" + test + "|" + TestingStandard + "|" + drawingCode + "|" + date + "|" + projectCode;
                    // Encodes the whole string for use in a query string; non-ASCII characters
                    // become %uXXXX escapes.
                    reqValue = System.Web.HttpUtility.UrlEncodeUnicode(reqValue);

                    // With 5 rows or fewer, only report 61 opens, in Window1. With more, report 62
                    // opens in Window2 and report 61 in Window1, both with the same parameters.
                    if (tb.Rows.Count <= 5)
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "61", vars, reqValue, "打印 - ")));
                    }
                    else
                    {
                        PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "62", vars, reqValue, "打印 - ")));
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "61", vars, reqValue, "打印 - ")));
                    }
                        
                   
                }
            }
            else
            {
                ShowNotify("请选择要打印的汇总表！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Discards any buffered page output so the response holds only the exported table.
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // The download name is the fixed title plus GetNewFileName's result, UTF-8 URL-encoded
            // so the Chinese title survives in the header, with ".xls" appended after encoding.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("管道无损检测结果汇总表" + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            // 导出excel的编码
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The body is an HTML table; the .xls name and the content type make the browser offer
            // it as a spreadsheet download.
            Response.Write(this.GetGridTableHtml(Grid1));
            // Ends the response so no page markup follows the table.
            Response.End();
        }

        /// <summary>
        /// 说明：导出GRID数据
        /// </summary>
        /// <param name="grid">Grid控件</param>
        private string GetGridTableHtml(Grid grid)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Page size 100000 at page 0 before BindGrid puts up to 100000 rows on one page, so
            // the export is not limited to the visible page. The grid keeps these settings
            // afterward.
            grid.PageSize = 100000;
            grid.PageIndex = 0;
            // BindGrid rebinds only when a tree node is still selected.
            this.BindGrid();
            // The meta tag tells Excel to read the content as UTF-8.
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            // 增加标题
            sb.Append("<tr>");
            // The header row takes each column's HeaderText, in column order.
            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Cell text is the row value at the column's index, converted with ToString.
                    string value = row.Values[column.ColumnIndex].ToString();
                    // The tfNumber column's text comes from its labNumber label rather than from
                    // row.Values.
                    if (column.ColumnID == "tfNumber")
                    {
                        value = (row.FindControl("labNumber") as System.Web.UI.WebControls.Label).Text;
                    }
                    sb.AppendFormat("<td>{0}</td>", value);
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
        #endregion
    }
}
