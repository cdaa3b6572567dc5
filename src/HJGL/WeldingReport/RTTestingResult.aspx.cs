/*
 * Shows radiographic (RT) testing results for one batch, chosen from a two-level tree of projects
 * and batches, and opens a printable report for it. On first load the project dropdown is filled
 * and InitTreeMenu builds the root and project nodes. Expanding a project node loads its batches
 * through BindNodes. Clicking a batch runs PageLoadInfo, which fills the header and repair-count
 * labels, then BindGrid. The tree's SelectedNodeID carries the batch id through all of these
 * steps. btnPrint_Click reads the labels that PageLoadInfo filled, so the printed header reflects
 * the last batch that was clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using System.Data.SqlClient;
using System.Data;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace FineUIPro.Web.HJGL.WeldingReport
{
    public partial class RTTestingResult : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // Second argument "1" is passed through unchanged; the same call is repeated in
                // InitTreeMenu, so the dropdown and the tree start from the same project list.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);
                this.InitTreeMenu();

                // Defaults the report date to today; Date.ToString includes a midnight time part
                // in the current culture's format, and this text later becomes the last segment of
                // the print parameter.
                this.txtReportDate.Text = System.DateTime.Now.Date.ToString();
            }
        }

        /// <summary>
        /// 项目下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }

        /// <summary>
        /// 显示树目录
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first lets InitTreeMenu be called again on each project change without
            // duplicating nodes.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "施工号-批编号";
            rootNode.ToolTip = "绿色为已打印，黑色为未打印";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);

            var project = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");

            // The literal "null" is treated the same as no selection, and in that case every
            // project from the user's list stays in the tree.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                project = project.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }

            foreach (var q in project)
            {
                TreeNode node = new TreeNode();
                node.Text = q.ProjectCode;
                node.NodeID = q.ProjectId;
                node.ToolTip = q.ProjectName;
                node.EnableExpandEvent = true;
                node.CommandName = "施工号";
                rootNode.Nodes.Add(node);

                // Placeholder child gives the project node an expander, so the user can trigger
                // tvControlItem_NodeExpand; that handler removes it before adding batch nodes.
                TreeNode tn = new TreeNode();
                tn.NodeID = "temp";
                tn.Text = "正在加载...";
                node.Nodes.Add(tn);
            }
        }

        /// <summary>
        /// 绑定树
        /// </summary>
        /// <param name="node"></param>
        private void BindNodes(TreeNode node, List<Model.HJGL_BO_Batch> batchLists)
        {
            // Only project nodes ("施工号") receive children, so a call with any other node adds
            // nothing.
            if (node.CommandName == "施工号")
            {
                // Batches are listed by BatchCode, highest first.
                var batchList = batchLists.OrderByDescending(x => x.BatchCode).Distinct();
                foreach (var item in batchList)
                {
                    TreeNode bn = new TreeNode();
                    // Printed batches are wrapped in a green font tag, which is what the root
                    // tooltip's colour legend refers to; the label reads as the yyyy-MM-dd start
                    // date, a space, then the batch code.
                    if (item.IsPrintRTTestingResult == true)
                    {
                        bn.Text = "<font color='#009966'>" + string.Format("{0:yyyy-MM-dd}", item.BatchStartDate) + " " + item.BatchCode + "</font>";
                    }
                    else
                    {
                        bn.Text = string.Format("{0:yyyy-MM-dd}", item.BatchStartDate) + " " + item.BatchCode;
                    }
                    // The batch id becomes the node id, which is the value SelectedNodeID returns
                    // to PageLoadInfo, BindGrid and btnPrint_Click.
                    bn.NodeID = item.BatchId;
                    bn.ToolTip = "日期-批编号";
                    bn.CommandName = "批编号";
                    // Enabling the click event is what makes a batch node raise
                    // tvControlItem_NodeCommand.
                    bn.EnableClickEvent = true;
                    node.Nodes.Add(bn);
                }
            }
        }

        /// <summary>
        /// 节点点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // PageLoadInfo runs before BindGrid; both read the selected node id independently, and
            // the labels set here are what btnPrint_Click later reads.
            this.PageLoadInfo();
            this.BindGrid();
        }

        /// <summary>
        /// 节点展开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            if (e.Node.Nodes != null)
            {
                // Removes the "正在加载..." placeholder and any batch nodes from an earlier expand, so
                // re-expanding does not duplicate entries.
                e.Node.Nodes.Clear();
            }

            // e.NodeID is the ProjectId set in InitTreeMenu; only batches with at least one
            // HJGL_BO_BatchDetail row are shown.
            var batchLists = Funs.DB.HJGL_BO_Batch.Where(x => x.ProjectId == e.NodeID 
            && Funs.DB.HJGL_BO_BatchDetail.Where(y => y.BatchId == x.BatchId).Count() > 0).ToList();
            BindNodes(e.Node, batchLists);
        }
        #endregion

        #region 加载批次
        private void PageLoadInfo()
        {
            var batchId = this.tvControlItem.SelectedNodeID;
            var ch_Trust =  BLL.HJGL_TrustManageEditService.GetTrustByBatchId(batchId);
            var details = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByBatchId(batchId);
            // Labels are reset first so a batch without a trust record does not keep the previous
            // batch's values.
            this.lblTrustUnit.Text = string.Empty;
            this.lblCH_NDTCriteria.Text = string.Empty;
            this.lblConstructionUnit.Text = string.Empty;
            if (ch_Trust != null)
            {
                // Fixed default trust-unit text, replaced only when CH_TrustUnit resolves to an
                // existing unit.
                this.lblTrustUnit.Text = "样板建设集团";
                if (!string.IsNullOrEmpty(ch_Trust.CH_TrustUnit))
                {
                    var getTrustUnit = BLL.Base_UnitService.GetUnit(ch_Trust.CH_TrustUnit);
                    if (getTrustUnit != null)
                    {
                        this.lblTrustUnit.Text = getTrustUnit.UnitName;
                    }
                }
                this.lblCH_NDTCriteria.Text = ch_Trust.CH_NDTCriteria;

                // The construction unit is derived from the first detail row: joint → its ISO
                // record → that record's BSU_ID unit name.
                if (details.Count() > 0)
                {
                    var getJotInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(details.First().JOT_ID);
                    var getIsoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(getJotInfo.ISO_ID);
                    if (getIsoInfo != null)
                    {
                        if (!string.IsNullOrEmpty(getIsoInfo.BSU_ID))
                        {
                            var unit = BLL.Base_UnitService.GetUnit(getIsoInfo.BSU_ID);
                            if (unit != null)
                            {
                                this.lblConstructionUnit.Text = unit.UnitName;
                            }
                        }
                    }
                }
            }

            // @BatchId is always supplied; with no selection its value is null, and ADO.NET does
            // not send a null-valued parameter, so the procedure falls back to its own default.
            List<SqlParameter> parameter = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(batchId))
            {
                parameter.Add(new SqlParameter("@BatchId", batchId));
            }
            else
            {
                parameter.Add(new SqlParameter("@BatchId", null));
            }
            SqlParameter[] parameters = parameter.ToArray();
            DataTable dt = SQLHelper.GetDataTableRunProc("spRT_CheckRepairResult", parameters);
            // Each row overwrites the same six labels, so the last row wins; with no rows the
            // labels keep their earlier text.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // JotNum columns fill the weld-count labels and FilmNum columns fill the
                // slice-count labels, with suffixes R1, R2 and R3 mapped to One, Two and Three.
                this.lblOneRepairWeldCount.Text = dt.Rows[i]["JotNumR1"].ToString();
                this.lblTwoRepairWeldCount.Text = dt.Rows[i]["JotNumR2"].ToString();
                this.lblThreeRepairWeldCount.Text = dt.Rows[i]["JotNumR3"].ToString();
                this.lblOneRepairSliceCount.Text = dt.Rows[i]["FilmNumR1"].ToString();
                this.lblTwoRepairSliceCount.Text = dt.Rows[i]["FilmNumR2"].ToString();
                this.lblThreeRepairSliceCount.Text = dt.Rows[i]["FilmNumR3"].ToString();
            }
        }
        #endregion

        #region 加载列表信息
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> parameter = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                parameter.Add(new SqlParameter("@BatchId", tvControlItem.SelectedNodeID));
            }
            else
            {
                parameter.Add(new SqlParameter("@BatchId", null));
            }
            SqlParameter[] parameters = parameter.ToArray();
            DataTable table = SQLHelper.GetDataTableRunProc("spRT_CheckResult", parameters);

            // Clone copies only the schema; the loop then imports every row except the "以下空白"
            // marker rows.
            DataTable newtable = table.Clone();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // The marker is located by position (column index 10), so reordering the
                // procedure's columns changes which rows are dropped.
                if (table.Rows[i][10].ToString() != "以下空白")
                {
                    newtable.ImportRow(table.Rows[i]);
                }
            }            

            // RecordCount is the marker-filtered row count; the grid's FilteredData filter is then
            // applied, and GetPagedDataTable cuts out the current page.
            Grid1.RecordCount = newtable.Rows.Count;
            newtable = GetFilteredTable(Grid1.FilteredData, newtable);
            var data = GetPagedDataTable(Grid1, newtable);
            Grid1.DataSource = data;
            Grid1.DataBind();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort direction and field are stored on the grid before BindGrid rebuilds and pages
            // the data.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 打印
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Every part defaults to empty, so a failed lookup leaves an empty segment rather than
            // breaking the pipe-separated layout.
            string batchId = string.Empty;
            string projectName = string.Empty;
            string trustUnit = string.Empty;
            string CH_NDTCriteria = string.Empty;
            string constructionUnit = string.Empty;
            string reportInfo = string.Empty;
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                batchId = this.tvControlItem.SelectedNodeID;
                var batch = BLL.HJGL_BO_BatchService.GetBatchById(batchId);
                if (batch != null)
                {
                    // The batch is flagged as printed as soon as the button is clicked, before the
                    // report window opens; the next expand of its project then shows the batch in
                    // green.
                    batch.IsPrintRTTestingResult = true;
                    BLL.HJGL_BO_BatchService.UpdateBatch(batch);

                    if (!string.IsNullOrEmpty(batch.ProjectId))
                    {
                        Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(batch.ProjectId);
                        if (project != null)
                        {
                            projectName = project.ProjectName;
                        }
                    }
                    // Header texts come from the labels filled in PageLoadInfo, not from a fresh
                    // lookup.
                    if (!string.IsNullOrEmpty(this.lblTrustUnit.Text.Trim()))
                    {
                        trustUnit = this.lblTrustUnit.Text.Trim();
                    }
                    if (!string.IsNullOrEmpty(this.lblCH_NDTCriteria.Text.Trim()))
                    {
                        CH_NDTCriteria = this.lblCH_NDTCriteria.Text.Trim();
                    }
                    if (!string.IsNullOrEmpty(this.lblConstructionUnit.Text.Trim()))
                    {
                        constructionUnit = this.lblConstructionUnit.Text.Trim();
                    }
                }
            }
            else
            {
                Alert.ShowInTop("请选择批编号！", MessageBoxIcon.Warning);
                return;
            }
            // Five fields joined by "|": project name, trust unit, NDT criteria, construction unit
            // and report date; for example, an empty criteria field gives "P|U||C|date".
            reportInfo = projectName + "|" + trustUnit + "|" + CH_NDTCriteria + "|" + constructionUnit + "|" + this.txtReportDate.Text;
            // Slashes (for example in the date text) become commas before JScript escape
            // percent-encodes the string for the query string.
            reportInfo = Microsoft.JScript.GlobalObject.escape(reportInfo.Replace("/", ","));
            // Opens the shared report printer in Window1 with report id "41", the batch id as
            // replaceParameter and the encoded header values as varValue.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "41", batchId, reportInfo)));
        }
        #endregion
    }
}
