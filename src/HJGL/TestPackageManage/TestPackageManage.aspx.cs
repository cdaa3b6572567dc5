using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.HJGL.TestPackageManage
{
    /// <summary>
    /// Browse page: a lazily loaded tree of projects and their test packages, with a grid of
    /// batches and a grid of drawings for the selected package.
    /// </summary>
    public class TestPackageManage : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Panel panelLeftRegion;
        protected Tree tvControlItem;
        protected Panel panelCenterRegion;
        protected Grid Grid1;
        protected Grid Grid2;
        protected Window Window1;

        private DataTable data2 = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.InitTreeMenu();//加载树
            }
        }

        private void InitTreeMenu()
        {
            tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "施工号-试压包号";
            rootNode.ToolTip = "施工号";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            tvControlItem.Nodes.Add(rootNode);

            // The root node exists even when this list is empty, so the tree always shows at least
            // "0".
            List<Model.Base_Project> projects = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            foreach (var item in projects)
            {
                TreeNode node = new TreeNode();
                node.Text = item.ProjectCode;
                node.NodeID = item.ProjectId;
                node.EnableExpandEvent = true;
                node.ToolTip = "施工号";
                rootNode.Nodes.Add(node);

                // Placeholder child so the project shows an expand arrow; tvControlItem_NodeExpand
                // replaces it with the real package nodes.
                TreeNode tempNode = new TreeNode();
                tempNode.NodeID = "temp";
                tempNode.Text = "正在加载...";
                node.Nodes.Add(tempNode);
            }
        }

        /// <summary>
        /// Adds one child per distinct non-empty package number of the project; null or empty
        /// numbers are skipped.
        /// </summary>
        private void BindNodes(TreeNode node)
        {  
            var ps = (from x in BLL.Funs.DB.HJGL_PW_IsoInfo
                      where x.ProjectId == node.NodeID
                      select x.PressureTestPackageNo).Distinct();

            if (ps.Count() > 0)
            {
                foreach (var item in ps)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        TreeNode newNode;
                        newNode = new TreeNode();
                        newNode.Text = item + "(" + node.Text + ")";
                        // The project code is appended to the NodeID so that the same package
                        // number under two projects still gets distinct node IDs.
                        newNode.NodeID = item + "(" + node.Text + ")";
                        // CommandName holds the bare package number, which the grids use as the
                        // query parameter instead of the decorated NodeID.
                        newNode.CommandName = item;
                        newNode.EnableClickEvent = true;
                        node.Nodes.Add(newNode);
                    }
                }
            }
        }

        /// <summary>
        /// ISO清单
        /// </summary>
        private void BindGrid2()
        {
            // TotalSize sums every joint size of a drawing and NoSize only joints whose DReportID
            // is null; ISNULL turns a drawing with no joints into 0 rather than null.
            string strSql = @"select pro.ProjectCode, ISO_ID,ISO_IsoNo,[dbo].[HJGL_Fun_GetBatchByIso](ISO_ID) as BatchCode,
                                    (SELECT ISNULL(SUM(jot.JOT_Size),0) FROM dbo.HJGL_PW_JointInfo jot WHERE jot.ISO_ID=iso.ISO_ID) AS TotalSize,
                                    (SELECT ISNULL(SUM(jot.JOT_Size),0) FROM dbo.HJGL_PW_JointInfo jot WHERE jot.ISO_ID=iso.ISO_ID
                                         AND jot.DReportID IS NULL) AS NoSize
                              from dbo.HJGL_PW_IsoInfo iso
                              left join Base_Project pro on pro.ProjectId=iso.ProjectId
                              WHERE iso.ProjectId=@ProjectId ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // @ProjectId gets the selected project inside this branch and null otherwise, so the
            // query returns no rows until a tree node is selected.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += " AND PressureTestPackageNo = @PressureTestPackageNo";
                listStr.Add(new SqlParameter("@PressureTestPackageNo", this.tvControlItem.SelectedNode.CommandName));
                // The project ID comes from the parent node, which relies on the selected node
                // being a package node under a project node.
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNode.ParentNode.NodeID));
            }
            else
            {
                listStr.Add(new SqlParameter("@ProjectId", DBNull.Value));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The result is kept in data2 so OutputSummaryData can total the same rows that were
            // bound.
            data2 = SQLHelper.GetDataTableRunText(strSql, parameter);
            DataTable tb = GetSortTable(this.Grid2, data2);
            Grid2.DataSource = tb;
            Grid2.DataBind();
        }

        /// <summary>
        /// 绑定ISO统计表
        /// </summary>
        private void OutputSummaryData()
        {
            float TotalSizeSum = 0, NoSizeSum = 0;

            // Example: two rows with TotalSize 10.5 and 4 give "14.50" in the footer.
            foreach (DataRow rows in data2.Rows)
            {
                TotalSizeSum += Convert.ToSingle(rows["TotalSize"]);
                NoSizeSum += Convert.ToSingle(rows["NoSize"]);
            }

            var summary = new Newtonsoft.Json.Linq.JObject();
            summary.Add("ProjectCode", "合计：");
            summary.Add("TotalSize", TotalSizeSum.ToString("F2"));
            summary.Add("NoSize", NoSizeSum.ToString("F2"));
            Grid2.SummaryData = summary;
        }

        /// <summary>
        /// 绑定已报审委托单
        /// </summary>
        private void BindGrid1()
        {
            // IsPass is '否' while any trust item of the batch has States other than '2', or while
            // the batch is not closed; otherwise '是'.
            string strSql = @"select project.ProjectCode, v.BatchId,batch.BatchCode,ty.JOTY_Name,rate.NDTR_Name,
                                     batch.SubmitAskDate, batch.AskCompleteDate,
                                     (case when (select Count(*) from dbo.HJGL_CH_TrustItem item 
                                      left join dbo.HJGL_BO_BatchDetail batchDetail on batchDetail.BatchDetailId=item.BatchDetailId
                                      where item.States!='2' and batchDetail.BatchId=v.BatchId)>0 OR
                                      (SELECT COUNT(*) FROM dbo.HJGL_BO_Batch b WHERE b.BatchId=v.BatchId AND b.BatchIsClosed=1)=0
                                      THEN '否' else '是' end) as IsPass,
                                     (select ReportFeedback from dbo.HJGL_BO_Batch d 
                                     where d.BatchId=v.BatchId) as ReportFeedback
                                from 
                                    (select distinct detail.BatchId from dbo.HJGL_BO_BatchDetail detail 
                                            left join dbo.HJGL_PW_IsoInfo iso on detail.ISO_ID=iso.ISO_ID
                                            WHERE iso.PressureTestPackageNo=@PressureTestPackageNo
                                                  and iso.ProjectId=@ProjectId) as v
                                     left join dbo.HJGL_BO_Batch batch on batch.BatchId=v.BatchId
                                     LEFT JOIN dbo.HJGL_BS_JointType ty ON ty.JOTY_ID = batch.JOTY_ID
                                     LEFT JOIN dbo.HJGL_BS_NDTRate rate ON rate.NDTR_ID = batch.NDTR_ID
                                     left join dbo.Base_Project project on project.ProjectId=batch.ProjectId";
          
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                listStr.Add(new SqlParameter("@PressureTestPackageNo", this.tvControlItem.SelectedNode.CommandName));
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNode.ParentNode.NodeID));
            }
            else
            {
                listStr.Add(new SqlParameter("@PressureTestPackageNo", DBNull.Value));
                listStr.Add(new SqlParameter("@ProjectId", DBNull.Value));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable data = SQLHelper.GetDataTableRunText(strSql, parameter);
            DataTable tb = GetSortTable(this.Grid1, data);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        /// <summary>
        /// 节点展开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
         {
            if (e.Node.Nodes!=null)
            {
                // Clearing first removes the "正在加载..." placeholder and keeps repeated expansions
                // from adding duplicate children.
                e.Node.Nodes.Clear();
            }
            BindNodes(e.Node);
        }

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid1();
            BindGrid2();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            // Cleared so the summary is built only from the rows BindGrid2 loads next.
            data2 = null;
            BindGrid1();
            BindGrid2();
            OutputSummaryData();
        }
        #endregion

        #region 弹出窗关闭事件
        protected void Window1_Close(object sender, EventArgs e)
        {           
            BindGrid1();
            BindGrid2();
        }
        #endregion
    }
}
