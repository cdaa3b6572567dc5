/*
 * Runs a web page for inspection batches of weld joints: a tree on the left lists the user's
 * projects, the start months of their batches and, when a month is expanded, the batches
 * themselves, narrowed by the left-panel dropdowns through GetBatchList. Clicking a batch stores
 * its ID in the ViewState-backed BatchId, fills the header form and binds Grid1 with one row per
 * batch detail from a SQL query. The toolbar handlers act on that BatchId and on the NDT methods
 * ticked in each grid row: closing and opening the batch, saving remarks, recording the selected
 * points after coverage and rate checks, creating HJGL_CH_Trust orders and items, re-issuing them
 * under a higher Flag, cancelling them, deleting the batch and exporting the grid. The five check
 * lists are per-request fields, so BindGrid reloads them through LoadCheckLists before DataBind,
 * because Grid1_RowDataBound reads them to set each row's trust date and check boxes.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data.Linq;
using BLL;
using Newtonsoft.Json.Linq;
namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class PointManage : PageBase
    {
        #region 定义项
        /// <summary>
        /// 批ID
        /// </summary>
        public string BatchId
        {
            get
            {
                // BatchId is null until a batch node is clicked in the tree. It is kept in
                // ViewState, so every later postback handler (close, open, point, trust, cancel)
                // works on the batch the user last clicked, without reading the tree again.
                return (string)ViewState["BatchId"];
            }
            set
            {
                ViewState["BatchId"] = value;
            }
        }
        /// <summary>
        /// These five lists are plain fields and are not stored in ViewState, so they start out
        /// null on every postback. They are filled only by the first-load code in Page_Load or by
        /// LoadCheckLists. A grid bind that does not go through one of these would leave
        /// Grid1_RowDataBound querying null lists.
        /// </summary>
        public List<Model.HJGL_View_CH_TrustItem> trustItemList;
        /// <summary>
        /// Holds one entry per heat-treatment result row of the project: the joint ID in Id and the
        /// result flag in IsOK. Grid1_RowDataBound ticks cbHotPass only when the first entry for a
        /// joint has IsOK true.
        /// </summary>
        public List<Model.HJGLPointManageCheckIsOk> hotPass_JOT_ID_List;
        /// <summary>
        /// Holds hardness test results as joint ID and IsOK pairs for the project.
        /// Grid1_RowDataBound uses them for cbHardPass in the same way as the heat-treatment
        /// results.
        /// </summary>
        public List<Model.HJGLPointManageCheckIsOk> hardPassList;
        /// <summary>
        /// Holds the joints that have a heat-treatment trust item with a non-null TrustDate in the
        /// project. A joint only has to be present here for its cbHotTrust to be ticked; the IsOK
        /// value is not read for this list.
        /// </summary>
        public List<Model.HJGLPointManageCheckIsOk> HotProessTrustItemList;
        /// <summary>
        /// Holds the joint ID of every hardness report item, with no project condition, so it
        /// covers all projects. Being present in the list is enough to tick cbHotHard.
        /// </summary>
        public List<Model.HJGLPointManageCheckIsOk> hotHardList;

        public string EventArg
        {
            get
            {
                // Collects the reasons a point check failed, each ending in a comma.
                // btnNDTPoint_Click clears it at the start of each click, and Button1_Click puts
                // it in front of its confirm prompt. Because it lives in ViewState, the text from
                // the last check is still there on later postbacks.
                return (string)ViewState["EventArg"];
            }
            set
            {
                ViewState["EventArg"] = value;
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The dropdowns, check lists, column settings and tree are set up only on the first
            // request. Postbacks rely on the controls' own state and on the event handlers below.
            if (!IsPostBack)
            {
                this.drpIsProjectClosed.DataTextField = "Text";
                this.drpIsProjectClosed.DataValueField = "Value";
                this.drpIsProjectClosed.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsProjectClosed.DataBind();
                // Adds the "please select" entry. Throughout the page, a SelectedValue of "null"
                // is read as "no filter chosen".
                BLL.Funs.FineUIPleaseSelect(this.drpIsProjectClosed);
                // This must be set before the project list is loaded below, because that query
                // receives this dropdown's selected value as its state argument.
                this.drpIsProjectClosed.SelectedValue = "False";

                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // Loads the projects available to the current user for the chosen closed-state,
                // with "1" passed as the third argument.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId,drpIsProjectClosed.SelectedValue, "1");
                this.drpProjectId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);
                // Preselects the user's login project. This value scopes the check lists below and
                // the projects shown in the tree.
                this.drpProjectId.SelectedValue = this.CurrUser.LoginProjectId;

                this.drpIsClosed.DataTextField = "Text";
                this.drpIsClosed.DataValueField = "Value";
                this.drpIsClosed.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsClosed.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpIsClosed);

                this.drpIsQue.DataTextField = "Text";
                this.drpIsQue.DataValueField = "Value";
                this.drpIsQue.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsQue.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpIsQue);

                this.drpNDTRate.DataTextField = "NDTR_Name";
                this.drpNDTRate.DataValueField = "NDTR_ID";
                // Fills the NDT rate options. GetBatchList compares a batch's NDTR_ID with the
                // value chosen here.
                this.drpNDTRate.DataSource = BLL.HJGL_DetectionService.GetNDTRateNameList();
                this.drpNDTRate.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpNDTRate);


                this.drpIsDJ.DataTextField = "Text";
                this.drpIsDJ.DataValueField= "Value";
                this.drpIsDJ.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsDJ.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpIsDJ);

                this.drpIsoNo.DataTextField = "ISO_IsoNo";
                this.drpIsoNo.DataValueField = "ISO_ID";
                BLL.Funs.FineUIPleaseSelect(this.drpIsoNo);

                // drpISO_Code gets only the please-select entry here. Its real items are rebuilt
                // from the grid's data every time BindGrid runs.
                this.drpISO_Code.DataTextField = "Text";
                this.drpISO_Code.DataValueField = "Value";
                BLL.Funs.FineUIPleaseSelect(this.drpISO_Code);

                // These lists belong to this page instance. They are filled here for the selected
                // project and again in BindGrid for the project of the current batch.
                // Grid1_RowDataBound reads them for each row.
                trustItemList = BLL.HJGL_TrustManageEditService.GetView_CH_TrustItemByProjectId(this.drpProjectId.SelectedValue);
                // Runs the same query as LoadCheckLists, scoped to the preselected project, for
                // the case where no batch has been chosen yet.
                hotPass_JOT_ID_List= (from x in Funs.DB.HJGL_View_CH_HotProessResult where x.ProjectId == drpProjectId.SelectedValue  select new Model.HJGLPointManageCheckIsOk {Id=x.JOT_ID,IsOK=x.IsOK }).ToList();
                hardPassList = (from x in Funs.DB.HJGL_View_CH_HardTestResult where x.ProjectId == drpProjectId.SelectedValue  select new Model.HJGLPointManageCheckIsOk {Id = x.JOT_ID, IsOK = x.IsOK}).ToList();
                HotProessTrustItemList = (from x in Funs.DB.HJGL_View_CH_HotProessTrustItem where x.ProjectId == drpProjectId.SelectedValue &&x.TrustDate != null select new Model.HJGLPointManageCheckIsOk {Id = x.JOT_ID, IsOK = x.IsOK }).ToList();
                // Unlike the other lists, this query reads every hardness report item without a
                // project condition.
                hotHardList = (from x in Funs.DB.HJGL_CH_HardTestReportItem select new Model.HJGLPointManageCheckIsOk {Id = x.JOT_ID }).ToList();
                // Reads the user's saved column choice under the key "P". When nothing is saved,
                // the grid keeps the column visibility set in the markup.
                Model.Sys_UserShowColumns u = BLL.UserShowColumnsService.GetColumnsByUserId(CurrUser.UserId, "P");
                if (u != null)
                {
                    GetShowColumn(u.Columns);
                }
                //// 加载树
                this.InitTreeMenu();
            }
        }
        /// <summary>
        /// column is a comma-separated list of Grid1 column indexes. The optional columns 15 to 19
        /// are hidden first, then each listed index is shown. For example, "15,17" shows columns 15
        /// and 17 and leaves 16, 18 and 19 hidden. An empty or null string leaves the grid as it
        /// is, and a non-numeric entry makes Convert.ToInt32 throw.
        /// </summary>
        private void GetShowColumn(string column)
        {
            if (!string.IsNullOrEmpty(column))
            {
                Grid1.Columns[15].Hidden = true;
                Grid1.Columns[16].Hidden = true;
                Grid1.Columns[17].Hidden = true;
                Grid1.Columns[18].Hidden = true;
                Grid1.Columns[19].Hidden = true;
                var columns = column.Split(',').ToList();
                foreach (var item in columns)
                {
                    Grid1.Columns[Convert.ToInt32(item)].Hidden = false;
                }
            }
        }

        protected void btnSelectColumn_Click(object sender, EventArgs e)
        {
            // Opens PointManageShowColumn.aspx in Window4. The chosen columns are applied when
            // Window4_Close runs.
            PageContext.RegisterStartupScript(Window4.GetShowReference(string.Format("PointManageShowColumn.aspx", "显示列 - ")));
        }

        protected void Window4_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinds the grid first and then reapplies the saved column choice, since the dialog
            // may have just changed it.
            BindGrid();
            Model.Sys_UserShowColumns u = BLL.UserShowColumnsService.GetColumnsByUserId(CurrUser.UserId, "P");
            if (u != null)
            {
                GetShowColumn(u.Columns);
            }
        }
        #endregion

        #region 加载树
        /// <summary>
        /// Builds three levels of nodes: a root, one node per project and one node per batch start
        /// month. Batch nodes are not built here. Each month node gets a "temp" placeholder child
        /// so the tree draws it as expandable, and tvControlItem_NodeExpand replaces that
        /// placeholder with batches. The whole tree is cleared and rebuilt on every call.
        /// </summary>
        private void InitTreeMenu()
        {
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目-月份-批编号";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";

            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            var projectList = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, drpIsProjectClosed.SelectedValue, "1");
            // Once a real project is chosen, only that project is shown. With the please-select
            // entry, every project of the user for the chosen closed-state gets a node.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                projectList = projectList.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            foreach (var project in projectList)
            {
                TreeNode rootNode2 = new TreeNode();
                rootNode2.Text = project.ProjectCode;
                rootNode2.NodeID = project.ProjectId;
                rootNode2.Expanded = true;
                rootNode2.ToolTip = project.ProjectName;
                rootNode2.CommandName = "项目名称";
                rootNode.Nodes.Add(rootNode2);
                // GetBatchList is used here only to find which months exist. The same filters run
                // again when a month is expanded.
                var list = GetBatchList(project.ProjectId);
                // The installation filter applies only to month discovery here. NodeExpand does
                // not apply it, so an expanded month can list batches of any installation.
                if (this.drpInstallation.SelectedValue != null && this.drpInstallation.SelectedValue != "null")
                {
                    list = list.Where(x => x.InstallationId == this.drpInstallation.SelectedValue).ToList();
                }
                // Months are formatted as yyyy-MM text and made distinct. Sorting this text in
                // descending order also puts the months in descending date order. A batch with a
                // null BatchStartDate formats to an empty string and gets a month node with empty
                // text.
                var mouthList = list.Select(x => string.Format("{0:yyyy-MM}", x.BatchStartDate)).Distinct();
                mouthList = mouthList.OrderByDescending(x => x.ToString());
                // 月份类型
                foreach (var item in mouthList)
                {
                    TreeNode children = new TreeNode();
                    children.Text = item;
                    // The NodeID joins the month and the project ID with "|".
                    // tvControlItem_NodeExpand splits it on "|" to get the project back, and
                    // BindNodes matches batches against the month in node.Text.
                    children.NodeID = item + "|" + rootNode2.NodeID;
                    children.ToolTip = "月份";
                    children.CommandName = "月份";
                    // Expanding a month raises the server-side NodeExpand event, which loads its
                    // batches on demand.
                    children.EnableExpandEvent = true;
                    rootNode2.Nodes.Add(children);
                    TreeNode tn = new TreeNode();
                    // The placeholder node is what makes the month expandable. NodeExpand clears
                    // it before adding the real batch nodes.
                    tn.NodeID = "temp";
                    tn.Text = "正在加载...";
                    children.Nodes.Add(tn);
                }
            }
        }

        /// <summary>
        /// Loads every batch of the project and then narrows the list with four optional filters in
        /// a fixed order: closed state, drpIsQue, NDT rate and drpIsDJ. A filter set to "null" is
        /// skipped. The drpIsQue and drpIsDJ filters run several database queries per batch, so
        /// their cost grows with the number of batches.
        /// </summary>
        private List<Model.HJGL_BO_Batch> GetBatchList(string projectId)
        {
            // 批
            var batchLists = (from x in Funs.DB.HJGL_BO_Batch
                              where x.ProjectId == projectId
                              select x).ToList();
            List<Model.HJGL_BO_Batch> batchLists2 = new List<Model.HJGL_BO_Batch>();
            List<Model.HJGL_BO_Batch> batchLists3 = new List<Model.HJGL_BO_Batch>();
            List<Model.HJGL_BO_Batch> batchLists4 = new List<Model.HJGL_BO_Batch>();
            List<Model.HJGL_BO_Batch> batchLists5 = new List<Model.HJGL_BO_Batch>();
            if (this.drpIsClosed.SelectedValue != "null")
            {
                // The dropdown values parse with Convert.ToBoolean. A batch with a null
                // BatchIsClosed counts as not closed.
                if (Convert.ToBoolean(this.drpIsClosed.SelectedValue))
                {
                    batchLists = batchLists.Where(x => x.BatchIsClosed == true).ToList();
                }
                else
                {
                    batchLists = batchLists.Where(x => x.BatchIsClosed == false || x.BatchIsClosed == null).ToList();
                }
            }

            //是否选取
            if (this.drpIsQue.SelectedValue != "null")
            {
                // A batch goes into batchLists2 only when it has at least one HJGL_CH_Trust and
                // none of the trust items for its details has a States value other than "2". For
                // example, items with states "2" and "2" put the batch in batchLists2, while one
                // item with "1" sends it to batchLists3. A batch with a trust but no items also
                // ends up in batchLists2, and a batch with no trust always goes to batchLists3.
                foreach (var item in batchLists)
                {
                    bool isQue = true;
                    var batchdetail = (from x in Funs.DB.HJGL_BO_BatchDetail where x.BatchId == item.BatchId select x.BatchDetailId);
                    var trustList = from x in Funs.DB.HJGL_CH_Trust where x.BatchId == item.BatchId select x;
                    // This local variable hides the field of the same name, so this check does not
                    // use the field.
                    var trustItemList = from x in Funs.DB.HJGL_CH_TrustItem where batchdetail.Contains(x.BatchDetailId) select x;
                    if (trustItemList.Where(e => e.States != "2").Count() > 0)
                    {
                        isQue = false;
                    }
                    if (isQue && trustList.Count() > 0)
                    {
                        batchLists2.Add(item);
                    }
                    else
                    {
                        batchLists3.Add(item);
                    }
                }
                // "True" keeps the batches that passed the check and "False" keeps the rest, so
                // the two choices split the list between them.
                if (Convert.ToBoolean(this.drpIsQue.SelectedValue))
                {
                    batchLists = batchLists2;
                }
                else
                {
                    batchLists = batchLists3;
                }
            }
            //检测比例
            if (this.drpNDTRate.SelectedValue != "null")
            {
                // Keeps only batches whose NDT rate ID exactly matches the chosen rate.
                batchLists = batchLists.Where(x => x.NDTR_ID == this.drpNDTRate.SelectedValue).ToList();
            }

            //单焊道
            if (this.drpIsDJ.SelectedValue != "null")
            {
                // Only the joint of the batch's first detail decides which list the batch goes
                // into: a JOTY_ID equal to the fixed ID goes to batchLists4, any other value to
                // batchLists5. A batch with no details, or whose first joint is not found, goes
                // into neither list, so it is dropped whichever value is chosen.
                foreach (var item in batchLists)
                {
                    var batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByBatchId(item.BatchId).FirstOrDefault();
                    if (batchDetail != null)
                    {
                        var jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(batchDetail.JOT_ID);
                        if (jointInfo != null)
                        {
                            if (jointInfo.JOTY_ID == "1e2704c8-b088-4389-9adf-9d89ceffe85b")
                            {
                                batchLists4.Add(item);
                            }
                            else
                            {
                                batchLists5.Add(item);
                            }
                        }
                    }
                }
                // "True" keeps the batches whose first joint has the fixed joint type, and "False"
                // keeps those with another type.
                if (Convert.ToBoolean(this.drpIsDJ.SelectedValue))
                {
                    batchLists = batchLists4;
                }
                else
                {
                    batchLists = batchLists5;
                }
            }
            return batchLists;
        }

        /// <summary>
        /// 加载树节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="batchLists"></param>
        private void BindNodes(TreeNode node, List<Model.HJGL_BO_Batch> batchLists)
        {
            // Only month nodes get children. The batches whose start date formats to the node's
            // text are added, ordered by BatchCode as text in descending order.
            if (node.CommandName == "月份")
            {
                var rootItem = batchLists.Where(x => string.Format("{0:yyyy-MM}", x.BatchStartDate) == node.Text).OrderByDescending(x => x.BatchCode);
                foreach (var item in rootItem)
                {
                    TreeNode item1 = new TreeNode();
                    bool que = true;

                    var batchdetail = (from x in Funs.DB.HJGL_BO_BatchDetail where x.BatchId == item.BatchId select x.BatchDetailId);
                    var trustList = BLL.HJGL_TrustManageEditService.GetTrustByBatchId(item.BatchId);
                    string jointTypeName = string.Empty;
                    Model.HJGL_BS_JointType joytType = BLL.HJGL_WeldService.GetJointTypeByID(item.JOTY_ID);
                    if (joytType != null && !string.IsNullOrEmpty(joytType.JOYT_ShortName))
                    {
                        jointTypeName = joytType.JOYT_ShortName;
                    }
                    var ndtr = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(item.NDTR_ID);
                    // The node text is the start date, the NDT rate name, the batch code, and then
                    // the joint type short name and detail count in brackets. For example, rate
                    // "5%", code "B01", short name "BW" and three details give "<date>-5%
                    // B01(BW-3)". ndtr is used without a null check.
                    string batchText = string.Format("{0:yyyy-MM-dd}", item.BatchStartDate) + "-" + ndtr.NDTR_Name + " " + item.BatchCode + "(" + jointTypeName + "-" + batchdetail.Count() + ")";
                    item1.Text = batchText;
                    if (item.BatchIsClosed== true)
                    {
                        // A closed batch is shown in red first. The green check below can override
                        // this.
                        item1.Text = "<font color='#FF7575'>" + batchText + "</font>";
                    }
                    // When drpIsQue is set, GetBatchList has already kept only batches matching
                    // it, so the flag is taken from the dropdown instead of being worked out
                    // again.
                    if (this.drpIsQue.SelectedValue != "null")
                    {
                        if (Convert.ToBoolean(this.drpIsQue.SelectedValue))
                        {
                            que = true;
                        }
                        else
                        {
                            que = false;
                        }
                    }
                    else
                    {
                        // With no drpIsQue filter, a batch counts as not finished when it has no
                        // trust and a non-zero NDT rate, or when any trust item of its details is
                        // in a state other than "2". A batch with a zero rate and no trust keeps
                        // que true.
                        if (trustList == null && ndtr.NDTR_Rate.Value != 0)
                        {
                            que = false;
                        }
                        else
                        {
                            var trustItemList = from x in Funs.DB.HJGL_CH_TrustItem where batchdetail.Contains(x.BatchDetailId) select x;
                            if (trustItemList.Where(e => e.States != "2").Count() > 0)
                            {
                                que = false;
                            }
                        }
                    }
                    // Green overrides red only for closed batches, so an open batch is never
                    // coloured even when que is true.
                    if (que && item.BatchIsClosed == true)
                    {
                        item1.Text = "<font color='#00EE00'>" + batchText + "</font>";
                    }
                    // The NodeID is the BatchId, which tvControlItem_NodeCommand reads back
                    // through SelectedNodeID. The ToolTip text says red means closed and green
                    // means checked and passed.
                    item1.NodeID = item.BatchId;
                    item1.ToolTip = "批关闭为红色,批检测合格为绿色";
                    item1.EnableClickEvent = true;
                    node.Nodes.Add(item1);
                }
            }
        }

        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Clears the header fields first so values from the previous batch do not stay when
            // the new one cannot be found. PageInfoLoad then fills the form and binds the grid for
            // the new BatchId.
            this.EmptyText();
            this.BatchId = this.tvControlItem.SelectedNodeID;
            this.PageInfoLoad();
            // Keeps the month node that holds the clicked batch expanded after the postback.
            e.Node.ParentNode.Expanded = true;
        }

        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            if (e.Node.Nodes != null)
            {
                // Removes the "temp" placeholder, or batch nodes from an earlier expand, so
                // batches are not listed twice.
                e.Node.Nodes.Clear();
            }
            string parentId = e.NodeID;           
            string ProjectId = string.Empty;
            // A month NodeID has the form month|ProjectId. Without "|", ProjectId stays empty and
            // the query matches only batches whose project ID is empty.
            if (parentId.Split('|').Count() > 1)
            {
                ProjectId = parentId.Split('|')[1];
            }
            // 批
            var batchLists = GetBatchList(ProjectId);

            // BindNodes picks from the filtered batches those whose month matches this node's
            // text.
            this.BindNodes(e.Node, batchLists);
        }

        #endregion

        #region 绑定主表
        /// <summary>
        /// The query returns one row per detail of the batch, joining the joint, steel, weld
        /// method, ISO, class, service, welder and weld report tables. PointType 2 shows as "K".
        /// ISO_Code is "1-" followed by the class name, service code and steel code. STE_Code joins
        /// two different steel codes with "/". WED_Code joins the cell and floor welder codes when
        /// they are different welders. JOT_WeldDate and ConfirmDate use Jot_WeldingDate and fall
        /// back to the report's weld date. Every join is a LEFT JOIN, so a missing lookup row gives
        /// NULLs and does not drop the row.
        /// </summary>
        private void BindGrid()
        {
            // 主从表关系表达式
            string strSql = @"SELECT * FROM 
                               (SELECT BatchDetail.BatchDetailId,BatchDetail.BatchId,BatchDetail.ISO_ID,iso.ISO_IsoNo,WeldMethod.WME_Name,
                                     BatchDetail.NDT,(Case when BatchDetail.PointType=2 then 'K' else '' end) as PointType,
                                     '1-'+IsoClass.ISC_IsoName+'-'+Ser.SER_Code+'-'+Steel.STE_Code AS ISO_Code,JointInfo.WeldL,
                                     BatchDetail.PointDate,JointInfo.JOT_JointNo,Welder1.WED_ID,Welder2.WED_ID as WED_ID2,
									 (CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code!=Steel2.STE_Code
                                      THEN Steel.STE_Code + '/' + Steel2.STE_Code
                                      WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code
                                      ELSE ISNULL(Steel2.STE_Code,'') END) AS STE_Code, --材质
                                     (CASE WHEN JointInfo.JOT_CellWelder!=JointInfo.JOT_FloorWelder THEN Welder1.WED_Code+'/'+Welder2.WED_Code ELSE Welder1.WED_Code END) AS WED_Code,
									 (CASE WHEN  JointInfo.Jot_WeldingDate IS NOT NULL THEN JointInfo.Jot_WeldingDate
	                                       ELSE WeldReportMain.JOT_WeldDate END) AS JOT_WeldDate,
									 JointInfo.JOT_JointAttribute,JointInfo.JOT_Location,JointInfo.RT_States,JointInfo.PT_States,JointInfo.MT_States,JointInfo.UT_States,JointInfo.PAUT_States,
                                     JointInfo.ProessTypes,JointInfo.JOT_Dia,JointInfo.JOT_Sch,JointInfo.JOT_QualifiedLevel,
                                     (CASE WHEN  JointInfo.Jot_WeldingDate IS NOT NULL THEN JointInfo.Jot_WeldingDate
	                                       ELSE WeldReportMain.JOT_WeldDate END) AS ConfirmDate,
									 BatchDetail.CheckAddress,BatchDetail.IsVI,
                                     BatchDetail.VICheckDate,BatchDetail.Checker,BatchDetail.Remark,
                                     JointInfo.Sort1,JointInfo.Sort2,JointInfo.Sort3,JointInfo.Sort4,JointInfo.Sort5
                                FROM HJGL_BO_BatchDetail AS BatchDetail
                                     LEFT JOIN HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = BatchDetail.JOT_ID
                                     LEFT JOIN HJGL_BS_Steel AS Steel ON Steel.STE_ID=JointInfo.STE_ID
									 LEFT JOIN HJGL_BS_Steel AS Steel2 ON Steel2.STE_ID=JointInfo.STE_ID2
                                     left join HJGL_BS_WeldMethod AS WeldMethod on WeldMethod.WME_ID=JointInfo.WME_ID
                                     LEFT JOIN HJGL_PW_IsoInfo AS iso ON BatchDetail.ISO_ID = iso.ISO_ID
                                     LEFT JOIN HJGL_BS_IsoClass AS IsoClass ON IsoClass.ISC_ID =iso.ISC_ID
                                     LEFT JOIN HJGL_BS_Service AS Ser ON Ser.SER_ID = iso.SER_ID
                                     LEFT JOIN HJGL_BS_Welder AS Welder1 ON Welder1.WED_ID = JointInfo.JOT_CellWelder
                                     LEFT JOIN HJGL_BS_Welder AS Welder2 ON Welder2.WED_ID = JointInfo.JOT_FloorWelder
                                     LEFT JOIN HJGL_BO_WeldReportMain AS WeldReportMain on WeldReportMain.DReportID=JointInfo.DReportID) v
                               WHERE v.BatchId=@BatchId ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // All filter values are passed as SqlParameters rather than joined into the SQL text.
            // Each extra filter below appends its own AND clause and parameter.
            listStr.Add(new SqlParameter("@BatchId", this.BatchId));
            if (drpIsoNo.SelectedValue != "null")
            {
                strSql += " AND v.ISO_ID = @IsoId";
                listStr.Add(new SqlParameter("@IsoId", this.drpIsoNo.SelectedValue));
            }
            if (drpISO_Code.SelectedValue != "null")
            {
                strSql += " AND v.ISO_Code = @ISO_Code";
                listStr.Add(new SqlParameter("@ISO_Code", this.drpISO_Code.SelectedValue));
            }
            // The welder value has the form "WED_ID,WED_ID2", as built at the end of this method.
            // Both parts must match, so a row with the same first welder but a different second
            // welder does not match. A value without a comma would make the index 1 access throw.
            if ((this.drpWelder.SelectedValue != "null")&& this.drpWelder.SelectedValue!=null)
            {
                    strSql += " AND (v.WED_ID = @WED_ID1 and v.WED_ID2 = @WED_ID2)";
                    listStr.Add(new SqlParameter("@WED_ID1", this.drpWelder.SelectedValue.Split(',')[0]));
                    listStr.Add(new SqlParameter("@WED_ID2", this.drpWelder.SelectedValue.Split(',')[1]));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full query result, before the grid's column filters and
            // paging are applied.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // The table is first narrowed by the grid's column filters and then cut to the grid's
            // current page. Only that page is bound.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            var gridBatch = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
            // The check lists are loaded for the batch's own project, or for the selected project
            // when the batch is not found. This has to happen before DataBind, because each row's
            // RowDataBound reads these lists.
            this.LoadCheckLists(gridBatch != null ? gridBatch.ProjectId : this.drpProjectId.SelectedValue);
            Grid1.DataSource = table;
            Grid1.DataBind();

            //置ISO下拉框
            var isoList = tb.AsEnumerable().Select(x => x.Field<string>("ISO_Code")).Distinct().ToList();
            // When the table is empty, the old ISO code options stay in place.
            if (isoList.Count > 0)
            {
                ListItem[] item = new ListItem[isoList.Count];
                for (int i = 0; i < isoList.Count; i++)
                {
                    item[i] = new ListItem(isoList[i], isoList[i]);
                }
                this.drpISO_Code.Items.Clear();
                this.drpISO_Code.DataSource = item;
                this.drpISO_Code.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpISO_Code);
                // The selection goes back to please-select after every bind that has rows, so a
                // chosen ISO code filter lasts only for the bind that used it.
                this.drpISO_Code.SelectedValue = "null";
            }
            //置焊工下拉框
            if (this.drpWelder.SelectedValue == null || this.drpWelder.SelectedValue == "null")
            {
                this.drpWelder.Items.Clear();
                // Text is WED_Code, which can be "code1/code2" when the cell and floor welders
                // differ. Value carries both welder IDs for the filter above.
                foreach (var w in tb.AsEnumerable().Select(x => new { Value = x.Field<string>("WED_ID") + "," + x.Field<string>("WED_ID2"), Text = x.Field<string>("WED_Code") }).Distinct())
                {
                    this.drpWelder.Items.Add(new ListItem(w.Text, w.Value));
                }
                BLL.Funs.FineUIPleaseSelect(this.drpWelder);
                this.drpWelder.SelectedValue = "null";
            }
        }

        private void LoadCheckLists(string projectId)
        {
            // The queries match the first-load queries in Page_Load, but are scoped to the given
            // project. hotHardList again ignores the project.
            trustItemList = BLL.HJGL_TrustManageEditService.GetView_CH_TrustItemByProjectId(projectId);
            hotPass_JOT_ID_List = (from x in Funs.DB.HJGL_View_CH_HotProessResult where x.ProjectId == projectId select new Model.HJGLPointManageCheckIsOk { Id = x.JOT_ID, IsOK = x.IsOK }).ToList();
            hardPassList = (from x in Funs.DB.HJGL_View_CH_HardTestResult where x.ProjectId == projectId select new Model.HJGLPointManageCheckIsOk { Id = x.JOT_ID, IsOK = x.IsOK }).ToList();
            HotProessTrustItemList = (from x in Funs.DB.HJGL_View_CH_HotProessTrustItem where x.ProjectId == projectId && x.TrustDate != null select new Model.HJGLPointManageCheckIsOk { Id = x.JOT_ID, IsOK = x.IsOK }).ToList();
            hotHardList = (from x in Funs.DB.HJGL_CH_HardTestReportItem select new Model.HJGLPointManageCheckIsOk { Id = x.JOT_ID }).ToList();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Runs the whole query again and then takes the new page from the full result.
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size comes from the dropdown's value. A non-numeric value makes
            // Convert.ToInt32 throw.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 清空文本框
        /// </summary>
        private void EmptyText()
        {
            // This clears only the header form. The grid is refilled by PageInfoLoad.
            this.lblBatchCode.Text = string.Empty;
            this.lblInstallName.Text = string.Empty;
            this.lblISC_Name.Text = string.Empty;
            this.lblExecStandardName.Text = string.Empty;
            this.lblSTE_Name.Text = string.Empty;
            this.lblJOTY_Name.Text = string.Empty;
            this.lblNDTR_Name.Text = string.Empty;
            this.cbIsSpecial.Checked = false;
            this.cbBatchIsClosed.Checked = false;
            this.txtBatchStartDate.Text = string.Empty;
            this.lblBatchCloseDate.Text = string.Empty;
        }
        #endregion

        /// <summary>
        /// Shows the selected batch (BatchId) in the form above the grid and lists its joints.
        /// </summary>
        private void PageInfoLoad()
        {
            // Each lookup that returns null leaves its label empty. The grid is bound even when
            // the batch is not found, and it then shows no rows.
            var batch = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
            if (batch != null)
            {
                this.lblBatchCode.Text = batch.BatchCode;
                var installation = BLL.Project_InstallationService.GetInstallationByInstallationId(batch.InstallationId);
                this.lblInstallName.Text = installation == null ? string.Empty : installation.InstallationName;
                var isoClass = Funs.DB.HJGL_BS_IsoClass.FirstOrDefault(x => x.ISC_ID == batch.ISC_ID);
                this.lblISC_Name.Text = isoClass == null ? string.Empty : isoClass.ISC_IsoName;
                var steel = BLL.HJGL_MaterialService.GetSteelBySteID(batch.STE_ID);
                this.lblSTE_Name.Text = steel == null ? string.Empty : steel.STE_Name;
                var execStandard = Funs.DB.HJGL_BS_ExecStandard.FirstOrDefault(x => x.ExecStandardId == batch.ExecStandardId);
                this.lblExecStandardName.Text = execStandard == null ? string.Empty : execStandard.ExecStandardName;
                var jointType = BLL.HJGL_WeldService.GetJointTypeByID(batch.JOTY_ID);
                this.lblJOTY_Name.Text = jointType == null ? string.Empty : jointType.JOTY_Name;
                var ndtr = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(batch.NDTR_ID);
                this.lblNDTR_Name.Text = ndtr == null ? string.Empty : ndtr.NDTR_Name;
                // The flags are nullable, so only true ticks a box and both null and false leave
                // it unticked.
                this.cbIsSpecial.Checked = batch.IsSpecial == true;
                this.cbBatchIsClosed.Checked = batch.BatchIsClosed == true;
                this.txtBatchStartDate.Text = string.Format("{0:yyyy-MM-dd}", batch.BatchStartDate);
                this.lblBatchCloseDate.Text = string.Format("{0:yyyy-MM-dd}", batch.BatchCloseDate);
            }
            this.BindGrid();
        }

        #region 批关闭
        /// <summary>
        ///  批关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSystemClose_Click(object sender, EventArgs e)
        {
            // Access is checked against the fixed menu ID and the button name "批关闭". Without it,
            // only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId,
                             "3ACE25CE-C5CE-4CEC-6666-0D5CF1DF2F01", "批关闭"))
            {
                Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
                if (batch != null)
                {
                    // A batch that is already closed is left unchanged and only a message is
                    // shown.
                    if (batch.BatchIsClosed != true)
                    {

                        batch.BatchId = this.BatchId;
                        batch.BatchIsClosed = true;
                        // Sets the close date to now. btnNDTPoint_Click checks this date before it
                        // allows points to be set.
                        batch.BatchCloseDate = System.DateTime.Now;
                        BLL.HJGL_BO_BatchService.UpdateBatchIsClosed(batch);
                        // Closing also marks every detail of the batch with IsVI true and today's
                        // date (time part dropped). Opening the batch again does not undo this.
                        var batchDeatilLists = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByBatchId(this.BatchId);
                        foreach (var item in batchDeatilLists)
                        {
                            item.IsVI = true;
                            item.VICheckDate = DateTime.Now.Date;
                            BLL.HJGL_BO_BatchDetailService.UpdateBatchDetail(item);
                        }
                        // 更新批信息
                        this.BindGrid();

                        // 记录日志

                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "批关闭");
                        ShowNotify("批关闭成功！", MessageBoxIcon.Success);
                        // PageInfoLoad updates the header checkbox and close date and binds the
                        // grid again.
                        this.PageInfoLoad();
                    }
                    else
                    {
                        Alert.ShowInTop("批已关闭！", MessageBoxIcon.Information);
                    }
                }

            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 批打开
        /// <summary>
        /// 批打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOpen_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId,
                             "3ACE25CE-C5CE-4CEC-6666-0D5CF1DF2F01", "批打开"))
            {
                // A batch that already has a trust cannot be opened again, so orders stay tied to
                // a closed batch.
                Model.HJGL_CH_Trust trust = BLL.HJGL_TrustManageEditService.GetTrustByBatchId(this.BatchId);
                if (trust != null)
                {
                    Alert.ShowInTop("已生成委托单,不能打开批！", MessageBoxIcon.Information);
                }
                else
                {
                    Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
                    if (batch != null)
                    {
                        batch.BatchId = this.BatchId;
                        batch.BatchIsClosed = false;
                        // Clearing the close date makes btnNDTPoint_Click reject points until the
                        // batch is closed again.
                        batch.BatchCloseDate = null;
                        BLL.HJGL_BO_BatchService.UpdateBatchIsClosed(batch);

                        // 记录日志
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "批打开");
                        ShowNotify("批打开成功！", MessageBoxIcon.Success);
                        this.PageInfoLoad();
                    }
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 点口
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            // Confirm_OK comes from the confirm dialog opened by btnNDTPoint_Click or
            // Button1_Click. Pressing OK saves the ticked points even though the checks failed.
            // Pressing Cancel saves nothing.
            if (e.EventArgument == "Confirm_OK")
            {
                // 当点击窗口的OK按钮时执行这里的代码
                ComfirmPoint(true);
            }
            else if (e.EventArgument == "Confirm_Cancel")
            {
                // 当点击窗口的Cancel按钮时执行这里的代码
                ShowNotify("本次点口取消！");
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Requires the permission named "批打开" on the same menu ID.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3ACE25CE-C5CE-4CEC-6666-0D5CF1DF2F01", "批打开"))
            {
                // The batch is taken from the tree's selected node ID rather than from BatchId.
                Model.HJGL_BO_Batch b = BLL.HJGL_BO_BatchService.GetBatchById(this.tvControlItem.SelectedNodeID);
                if (b != null)
                {
                    // An empty date box leaves the stored start date unchanged.
                    if (!string.IsNullOrEmpty(this.txtBatchStartDate.Text.Trim()))
                    {
                        b.BatchStartDate = BLL.Funs.GetNewDateTime(txtBatchStartDate.Text.Trim());
                        BLL.HJGL_BO_BatchService.UpdateBatch(b);
                    }
                }
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    System.Web.UI.WebControls.HiddenField hdBatchDetailId = (System.Web.UI.WebControls.HiddenField)Grid1.Rows[i].FindControl("hdBatchDetailId");                   
                    System.Web.UI.WebControls.TextBox txtRemark = (System.Web.UI.WebControls.TextBox)Grid1.Rows[i].FindControl("txtRemark");
                    var batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(hdBatchDetailId.Value);
                    // Rows whose detail belongs to another batch are skipped, so a grid bound for
                    // one batch cannot overwrite another batch's details.
                    if (batchDetail != null && batchDetail.BatchId == this.BatchId)
                    {
                        batchDetail.Remark = txtRemark.Text.Trim();
                        BLL.HJGL_BO_BatchDetailService.UpdateBatchDetail(batchDetail);

                        // The remark is also copied to the first trust item of the detail, if
                        // there is one.
                        var trustItem = Funs.DB.HJGL_CH_TrustItem.FirstOrDefault(x=>x.BatchDetailId== hdBatchDetailId.Value);
                        if (trustItem !=null)
                        {
                            trustItem.CH_Remark = batchDetail.Remark;
                            BLL.HJGL_CH_TrustItemService.UpdateTrustItem(trustItem);
                        }
                    }
                }
                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
            }
        }

        /// <summary>
        /// 探伤点口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNDTPoint_Click(object sender, EventArgs e)
        {
            // Points can be set only on a closed batch (one with a close date) that has no trust
            // yet. Three rules are checked against the grid: every welder in the grid must appear
            // on a checked row; the checked rows must be all of one position kind, or, when there
            // are two kinds, more than 40% of them must be fixed; and the share of checked rows
            // must reach the batch's NDT rate percentage. If all three pass, the points are saved.
            // If not, a confirm dialog lists the reasons.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId,
                            "3ACE25CE-C5CE-4CEC-6666-0D5CF1DF2F01", "点口确认"))
            {
                if (!string.IsNullOrEmpty(this.BatchId))
                {
                    var batch = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
                    var ndt = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(batch.NDTR_ID);
                    // Clears any reasons left from an earlier click, because EventArg is kept in
                    // ViewState.
                    EventArg = string.Empty;
                    if (batch != null)
                    {
                        if (batch.BatchCloseDate != null)
                        {
                            var trustBatch = BLL.HJGL_TrustManageEditService.GetTrustByBatchId(this.BatchId);
                            if (trustBatch != null)
                            {
                                Alert.ShowInTop("已生成委托单,不能修改点口！", MessageBoxIcon.Information);
                            }
                            else
                            {
                                List<string> weldList = new List<string>();
                                List<string> fiedOrRotateList = new List<string>();
                                List<string> rotateList = new List<string>();
                                List<string> allWelderList = new List<string>();
                                // count is the number of rows with at least one NDT method ticked.
                                // Rows without a tick still add their welder to allWelderList.
                                int count = 0;
                                for (int i = 0; i < Grid1.Rows.Count; i++)        //检验批明细
                                {
                                    System.Web.UI.WebControls.CheckBoxList cblNDT = (System.Web.UI.WebControls.CheckBoxList)Grid1.Rows[i].FindControl("cblNDT");
                                    if (cblNDT.SelectedItem != null)
                                    {
                                        // Values[8] is read as the welder and Values[10] as the
                                        // position text, so the grid's column order decides what
                                        // these checks compare.
                                        weldList.Add((this.Grid1.Rows[i].Values as object[])[8].ToString());
                                        // A row counts as fixed when its position text equals
                                        // "固定". Every checked row, fixed or not, goes into
                                        // fiedOrRotateList.
                                        if ((this.Grid1.Rows[i].Values as object[])[10].ToString() == "固定")
                                        {
                                            rotateList.Add((this.Grid1.Rows[i].Values as object[])[10].ToString());
                                        }
                                        fiedOrRotateList.Add((this.Grid1.Rows[i].Values as object[])[10].ToString());
                                        count++;
                                    }
                                    allWelderList.Add((this.Grid1.Rows[i].Values as object[])[8].ToString());
                                }

                                // When no row is ticked, weldList is empty and ComfirmPoint(false)
                                // clears the points of every row of this batch.
                                if (allWelderList.Count() > 0 && fiedOrRotateList.Count() > 0 && weldList.Count() > 0)
                                {
                                    // weldList is a subset of allWelderList, so equal distinct
                                    // counts mean every welder appears on a checked row. Example:
                                    // 10 rows, NDT rate 20 and 2 checked rows give 2 * 100.0 / 10
                                    // = 20 ≥ 20, which passes. With two position kinds among 5
                                    // checked rows, 5 * 0.4 = 2.0, so at least 3 must be fixed.
                                    if ((allWelderList.Distinct().Count() == weldList.Distinct().Count())
                                        && (fiedOrRotateList.Distinct().Count() == 1 || (fiedOrRotateList.Distinct().Count() == 2 && fiedOrRotateList.Count() * 0.4 < rotateList.Count()))
                                        && count * 100.0 / Grid1.Rows.Count >= Convert.ToDouble(ndt.NDTR_Rate))
                                    {
                                        // 如果所有焊工全部包含   批比例符合
                                        ComfirmPoint(true);
                                    }
                                    else   //不符合时弹出提示消息框
                                    {
                                        if (allWelderList.Distinct().Count() != weldList.Distinct().Count())
                                        {
                                            EventArg += "焊工未完全覆盖,";
                                        }
                                        if (count * 100.0 / Grid1.Rows.Count < Convert.ToDouble(ndt.NDTR_Rate))
                                        {
                                            EventArg += "未达到批检测比例,";
                                        }
                                        if (fiedOrRotateList.Distinct().Count() == 2 && fiedOrRotateList.Count() * 0.4 > rotateList.Count())
                                        {
                                            EventArg += "固定口数未达到40%检测比例,";
                                        }
                                        // If none of the three messages was added, the points are
                                        // saved without asking.
                                        if (EventArg != string.Empty)
                                        {
                                            // Drops the trailing comma before the prompt text is
                                            // added.
                                            EventArg = EventArg.Substring(0, EventArg.Length - 1);
                                            // OK raises the Confirm_OK custom event and Cancel
                                            // raises Confirm_Cancel. On OK, ComfirmPoint reads the
                                            // ticked boxes from the grid as posted back with that
                                            // event.
                                            PageContext.RegisterStartupScript(Confirm.GetShowReference(EventArg + "点击确定按钮继续点口，点取消按钮本次不点口！", String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
                                        }
                                        else
                                        {
                                            ComfirmPoint(true);
                                        }
                                    }
                                }
                                else
                                {
                                    ComfirmPoint(false);
                                }
                            }
                        }
                        else
                        {
                            Alert.ShowInTop("批未关闭，不能探伤点口！", MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// With isPoint true, each row of this batch gets its ticked NDT method IDs joined by
        /// commas. For example, ticked methods a and b give "a,b". The row also gets the current
        /// time, PointType "1" and the user's name. A row with nothing ticked has these four fields
        /// cleared. With isPoint false, every row of the batch is cleared whatever is ticked.
        /// </summary>
        private void ComfirmPoint(bool isPoint)
        {
            if (isPoint)  //符合要求以后
            {
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    string ndt = string.Empty;
                    System.Web.UI.WebControls.CheckBoxList cblNDT = (System.Web.UI.WebControls.CheckBoxList)Grid1.Rows[i].FindControl("cblNDT");
                    System.Web.UI.WebControls.HiddenField hdBatchDetailId = (System.Web.UI.WebControls.HiddenField)Grid1.Rows[i].FindControl("hdBatchDetailId");
                    var batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(hdBatchDetailId.Value);
                    foreach (System.Web.UI.WebControls.ListItem item in cblNDT.Items)
                    {
                        if (item.Selected)
                        {
                            ndt += item.Value + ",";
                        }
                    }
                    if (!string.IsNullOrEmpty(ndt))
                    {
                        // Removes the trailing comma. The result is the format that
                        // Grid1_RowDataBound and the trust handlers split on ",".
                        ndt = ndt.Substring(0, ndt.LastIndexOf(","));
                    }
                    // Details that belong to another batch are skipped, as in the save handler.
                    if (batchDetail != null && batchDetail.BatchId == this.BatchId)
                    {
                        if (!string.IsNullOrEmpty(ndt))
                        {
                            batchDetail.NDT = ndt;
                            batchDetail.PointDate = System.DateTime.Now;
                            batchDetail.PointType = "1";
                            batchDetail.Checker = this.CurrUser.UserName;
                        }
                        else
                        {
                            batchDetail.NDT = null;
                            batchDetail.PointDate = null;
                            batchDetail.PointType = null;
                            batchDetail.Checker = null;
                        }
                        batchDetail.BatchDetailId = hdBatchDetailId.Value;
                        batchDetail.BatchId = this.BatchId;
                        BLL.HJGL_BO_BatchDetailService.UpdateBatchDetail(batchDetail);
                    }
                }
                //记录日志
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "点口确定！");
                ShowNotify("点口成功！", MessageBoxIcon.Success);
            }
            else     //取消时
            {
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    System.Web.UI.WebControls.HiddenField hdBatchDetailId = (System.Web.UI.WebControls.HiddenField)Grid1.Rows[i].FindControl("hdBatchDetailId");
                    var batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(hdBatchDetailId.Value);
                    if (batchDetail != null && batchDetail.BatchId == this.BatchId)
                    {
                        // Clears the four point fields the same way as an unticked row in the true
                        // branch.
                        batchDetail.NDT = null;
                        batchDetail.PointDate = null;
                        batchDetail.PointType = null;
                        batchDetail.Checker = null;
                        BLL.HJGL_BO_BatchDetailService.UpdateBatchDetail(batchDetail);
                    }

                }
                //记录日志
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "点口确定！");
                ShowNotify("取消点口！", MessageBoxIcon.Success);
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Shows a confirm dialog with the last stored EventArg in front of the question. OK
            // leads to ComfirmPoint(true) through Confirm_OK, and no script is attached to cancel.
            PageContext.RegisterStartupScript(Confirm.GetShowReference(EventArg + "确定操作吗?", "操作提示", MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), String.Empty));
        }

        /// <summary>
        /// 判断条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            // Runs for each row as it is bound. It looks up the template controls, fills the NDT
            // check list and marks it from the stored point, then sets the trust date and the four
            // check boxes from the lists loaded before binding.
            System.Web.UI.WebControls.CheckBoxList cblNDT = (System.Web.UI.WebControls.CheckBoxList)Grid1.Rows[e.RowIndex].FindControl("cblNDT");
            System.Web.UI.WebControls.HiddenField hdBatchDetailId = (System.Web.UI.WebControls.HiddenField)Grid1.Rows[e.RowIndex].FindControl("hdBatchDetailId");
            System.Web.UI.WebControls.Label lblTrustDate = (System.Web.UI.WebControls.Label)Grid1.Rows[e.RowIndex].FindControl("lblTrustDate");
            System.Web.UI.WebControls.Label lblCheckDate = (System.Web.UI.WebControls.Label)Grid1.Rows[e.RowIndex].FindControl("lblCheckDate");
            System.Web.UI.WebControls.CheckBox cbHotPass = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[e.RowIndex].FindControl("cbHotPass");
            System.Web.UI.WebControls.CheckBox cbHardPass = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[e.RowIndex].FindControl("cbHardPass");
            System.Web.UI.WebControls.CheckBox cbHotTrust = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[e.RowIndex].FindControl("cbHotTrust");
            System.Web.UI.WebControls.CheckBox cbHotHard = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[e.RowIndex].FindControl("cbHotHard");
            cblNDT.DataTextField = "NDT_Code";
            cblNDT.DataValueField = "NDT_ID";
            // The NDT options are loaded again for every row, with NDT_ID as the value that is
            // stored in a detail's NDT field.
            cblNDT.DataSource = BLL.HJGL_TestingService.GetNDTTypeNameList();
            cblNDT.DataBind();
            var batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(hdBatchDetailId.Value);
            if (batchDetail != null)
            {
                var batch = BLL.HJGL_BO_BatchService.GetBatchById(batchDetail.BatchId);
                if (!string.IsNullOrEmpty(batchDetail.NDT))
                {
                    // The stored NDT is a comma-separated list of NDT_IDs. Each matching option is
                    // ticked, and IDs without an option are ignored.
                    var ndtList = batchDetail.NDT.Split(',').ToList();
                    foreach (var item in ndtList)
                    {
                        for (int i = 0; i < cblNDT.Items.Count; i++)
                        {
                            if (cblNDT.Items[i].Value == item)
                            {
                                cblNDT.Items[i].Selected = true;
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(batchDetail.JOT_ID))
                {
                    // The trust date, heat-treatment and hardness marks come from the lists
                    // loaded before the grid is bound.
                    var trustItem = (from x in trustItemList where x.JOT_ID == batchDetail.JOT_ID select x).FirstOrDefault();
                    if (trustItem != null)
                    {
                        var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(trustItem.CH_TrustID);
                        if (trust != null)
                        {
                            if (trust.CH_TrustDate != null)
                            {
                                lblTrustDate.Text = string.Format("{0:yyyy-MM-dd}", trust.CH_TrustDate);
                            }
                        }
                    }
                    var hotProessResultOK = (from x in hotPass_JOT_ID_List where x.Id == batchDetail.JOT_ID select x).FirstOrDefault();
                    if (hotProessResultOK != null)
                    {
                        // Only IsOK true ticks the box. A false or null result leaves it unticked.
                        if (hotProessResultOK.IsOK == true)
                        {
                            cbHotPass.Checked = true;
                        }
                    }
                    var hardTestResultOk = (from x in hardPassList where x.Id == batchDetail.JOT_ID select x).FirstOrDefault();
                    if (hardTestResultOk != null)
                    {
                        if (hardTestResultOk.IsOK == true)
                        {
                            cbHardPass.Checked = true;
                        }
                    }
                    var hotProessTrust = (from x in HotProessTrustItemList where x.Id == batchDetail.JOT_ID select x).FirstOrDefault();
                    if (hotProessTrust != null)
                    {
                        // Presence alone ticks the box, whatever the IsOK value of the entry.
                        cbHotTrust.Checked = true;
                    }
                    var hotHard = (from x in hotHardList where x.Id == batchDetail.JOT_ID select x).FirstOrDefault();
                    if (hotHard != null)
                    {
                        // Presence in the hardness report items ticks the box.
                        cbHotHard.Checked = true;
                    }
                }
            }
        }
        #endregion

        #region 生成委托单
        /// <summary>
        /// 委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnGeneratingOrder_Click(object sender, EventArgs e)
        {
            // First saves each row's check address and remark to its detail. Then, only for a
            // closed batch with at least one pointed detail and no trust yet, creates trusts with
            // Flag 1: one per NDT method, each holding one item per detail pointed for that
            // method. For example, details A "RT" and B "RT,PT" give two trusts (RT and PT) with
            // three items. Each item starts in States "1" and is written back to its joint as
            // waiting for inspection.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId,
                           "3ACE25CE-C5CE-4CEC-6666-0D5CF1DF2F01", "生成委托单"))
            {
                if (!string.IsNullOrEmpty(this.BatchId))
                {
                    var batch = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
                    var batchDetailList = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByBatchId(this.BatchId);
                    // The details are updated even when no trust is created later, for example
                    // when the batch is still open.
                    for (int i = 0; i < Grid1.Rows.Count; i++)     //保存进度日期
                    {
                        System.Web.UI.WebControls.HiddenField hdBatchDetailId = (System.Web.UI.WebControls.HiddenField)Grid1.Rows[i].FindControl("hdBatchDetailId");
                        System.Web.UI.WebControls.TextBox txtCheckAddress = (System.Web.UI.WebControls.TextBox)Grid1.Rows[i].FindControl("txtCheckAddress");
                        System.Web.UI.WebControls.TextBox txtRemark = (System.Web.UI.WebControls.TextBox)Grid1.Rows[i].FindControl("txtRemark");
                        foreach (var item in batchDetailList)
                        {
                            if (item.BatchDetailId == hdBatchDetailId.Value)
                            {
                                item.CheckAddress = txtCheckAddress.Text.Trim();
                                item.Remark = txtRemark.Text.Trim();
                                BLL.HJGL_BO_BatchDetailService.UpdateBatchDetail(item);
                                break;
                            }
                        }
                    }
                    // Details with a null NDT are not counted, so a closed batch with no pointed
                    // rows only gets the address and remark save.
                    if (batch.BatchIsClosed == true && batchDetailList.Where(d => d.NDT != null).Count() > 0)  //批已经关闭
                    {
                        var trustList = from x in Funs.DB.HJGL_CH_Trust where x.BatchId == this.BatchId select x;
                        // Any existing trust for the batch stops the whole generation.
                        // btnAgainGenerating_Click is used to issue more orders.
                        if (trustList.Count() == 0)  //公用
                        {
                            // Only pointed details are walked from here on, so the Split below
                            // never sees a null NDT.
                            batchDetailList = batchDetailList.Where(d => d.NDT != null).ToList();
                            int Flag = 1;
                            foreach (var item in batchDetailList)   // 批明细
                            {
                                string[] ndt = item.NDT.Split(',');
                                foreach (var n in ndt)
                                {
                                    // Looks for a trust already created in this run for the same
                                    // batch, method and Flag. The first detail with a method
                                    // creates the trust, and later details add items to it.
                                    var trustListFlag = from x in Funs.DB.HJGL_CH_Trust where x.BatchId == this.BatchId && x.CH_NDTMethod == n && x.Flag == Flag select x;//  批Id，探伤方法，序号相同的委托
                                    if (trustListFlag.Count() == 0)
                                    {
                                        var jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(item.JOT_ID);    // 连接单信息
                                        var isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(jointInfo.ISO_ID);
                                        var testing = BLL.HJGL_TestingService.GetTestingByTestingId(n);
                                        // The weld control is looked up by the ISO's class and
                                        // execution standard, and sets the acceptance grade below.
                                        var weldControl = BLL.HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(isoInfo.ISC_ID, isoInfo.ISO_Executive);
                                        Model.HJGL_CH_Trust trust = new Model.HJGL_CH_Trust();
                                        trust.BatchId = this.BatchId;
                                        trust.CH_TrustID = SQLHelper.GetNewID(typeof(Model.HJGL_CH_Trust));
                                        trust.CH_TrustCode = SQLHelper.RunProcNewIdByProjectId("SpGetTrustCodeByProjectId", "dbo.HJGL_CH_Trust", "CH_TrustCode", batch.ProjectId, testing.NDT_Code + "-");//项目编号-探伤方式-000001
                                        trust.CH_NDTMethod = n;
                                        trust.Flag = Flag;
                                        trust.CH_TrustType = "1";
                                        trust.CH_TrustUnit = isoInfo.BSU_ID;
                                        trust.CH_TrustDate = System.DateTime.Now;
                                        trust.ProjectId = batch.ProjectId;
                                        trust.InstallationId = batch.InstallationId;
                                        trust.CH_WeldMethod = jointInfo.WME_ID;   //焊接方法
                                        trust.CH_SlopeType = jointInfo.JST_ID;    //坡口形式
                                        trust.CH_NDTRate = batch.NDTR_ID;         //检测比例
                                        // The NDT criteria field is always set to this fixed
                                        // standard text.
                                        trust.CH_NDTCriteria = "NB/T 47013-2015";
                                        trust.CH_TrustMan = this.CurrUser.UserId;
                                        if (weldControl != null)
                                        {
                                            // The acceptance grade for RT is looked up by
                                            // weldControl.Joty_Level and for every other method by
                                            // Joty_C_Level. Without a matching weld control or
                                            // grade, no grade is set.
                                            if (testing.NDT_Code == "RT")
                                            {
                                                trust.CH_AcceptGrade = BLL.HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_Level)?.Value;  // 验收标准
                                            }
                                            else
                                            {
                                                trust.CH_AcceptGrade = BLL.HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_C_Level)?.Value;  // 验收标准
                                            }
                                        }
                                        // The trust takes its remark from the detail that caused
                                        // it to be created.
                                        trust.CH_Remark = item.Remark;
                                        BLL.HJGL_TrustManageEditService.AddCH_Trust(trust);

                                        // 委托单明细
                                        Model.HJGL_CH_TrustItem trustItem = new Model.HJGL_CH_TrustItem();
                                        trustItem.CH_TrustID = trust.CH_TrustID;
                                        trustItem.JOT_ID = item.JOT_ID;
                                        trustItem.BatchDetailId = item.BatchDetailId;
                                        trustItem.States = "1";
                                        trustItem.CH_Remark = item.Remark;
                                        BLL.HJGL_TrustManageEditService.AddCH_TrustItem(trustItem);
                                        // Writes the method, the "点口" source, the trust code and
                                        // date and the status "待检测" back to the joint record.
                                        BLL.HJGL_PW_JointInfoService.JointTrustWriteBack(trustItem.JOT_ID, n, "点口", trust.CH_TrustCode, trust.CH_TrustDate, "待检测");
                                    }
                                    else
                                    {
                                      
                                        // 委托单明细
                                        Model.HJGL_CH_TrustItem trustItem = new Model.HJGL_CH_TrustItem();
                                        // Adds this detail as an item of the existing trust. The
                                        // trust's code and date are written back to the joint in
                                        // the same way as in the creating branch.
                                        trustItem.CH_TrustID = trustListFlag.First().CH_TrustID;
                                        trustItem.JOT_ID = item.JOT_ID;
                                        trustItem.BatchDetailId = item.BatchDetailId;
                                        trustItem.States = "1";
                                        trustItem.CH_Remark = item.Remark;
                                        BLL.HJGL_TrustManageEditService.AddCH_TrustItem(trustItem);
                                        BLL.HJGL_PW_JointInfoService.JointTrustWriteBack(trustItem.JOT_ID, n, "点口", trustListFlag.First().CH_TrustCode, trustListFlag.First().CH_TrustDate, "待检测");
                                    }
                                }
                            }
                            //记录日志
                            BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "生成委托单！");
                            ShowNotify("成功生成委托单！", MessageBoxIcon.Warning);
                        }
                        else
                        {
                            ShowNotify("已生成委托单！", MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        ShowNotify("批未关闭或批里没有点口！", MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Issues follow-up orders under the next Flag: the batch's highest Flag plus one, or 1
        /// when it has no trust. Existing flags 1 and 2 give 3. For each row of this batch, it
        /// saves the address and remark, and for each ticked method that has no trust item for this
        /// detail yet, adds an item to the (batch, method, Flag) trust, creating that trust first
        /// if needed. Unlike btnGeneratingOrder_Click, it checks neither the closed state nor an
        /// existing trust.
        /// </summary>
        protected void btnAgainGenerating_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId,
                           "3ACE25CE-C5CE-4CEC-6666-0D5CF1DF2F01", "生成委托单"))
            {
                if (!string.IsNullOrEmpty(this.BatchId))
                {
                    var batch = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
                    int Flag;   //有几次委托
                    var trustList = from x in Funs.DB.HJGL_CH_Trust where x.BatchId == this.BatchId select x;
                    // Max over the nullable Flag returns null when the batch has no trust, which
                    // is the case that starts at 1.
                    int? maxFlag = trustList.Max(x => x.Flag);
                    if (maxFlag == null)
                    {
                        Flag = 1;
                    }
                    else
                    {
                        Flag = maxFlag.Value + 1;     //取下一个序号计算
                    }
                    string ndt = string.Empty;       //记录委托单次NDT
                    for (int i = 0; i < Grid1.Rows.Count; i++)
                    {
                        System.Web.UI.WebControls.HiddenField hdBatchDetailId = (System.Web.UI.WebControls.HiddenField)Grid1.Rows[i].FindControl("hdBatchDetailId");   //批detailId
                        var batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(hdBatchDetailId.Value);
                        System.Web.UI.WebControls.CheckBoxList cblNDT = (System.Web.UI.WebControls.CheckBoxList)Grid1.Rows[i].FindControl("cblNDT");   //NDT
                        System.Web.UI.WebControls.TextBox txtCheckAddress = (System.Web.UI.WebControls.TextBox)Grid1.Rows[i].FindControl("txtCheckAddress");
                        System.Web.UI.WebControls.TextBox txtRemark = (System.Web.UI.WebControls.TextBox)Grid1.Rows[i].FindControl("txtRemark");
                        // Rows whose detail is missing or belongs to another batch are skipped
                        // completely.
                        if (batchDetail == null || batchDetail.BatchId != this.BatchId)
                        {
                            continue;
                        }
                        batchDetail.CheckAddress = txtCheckAddress.Text.Trim();   //检测地点
                        batchDetail.Remark = txtRemark.Text.Trim();   //备注
                        BLL.HJGL_BO_BatchDetailService.UpdateBatchDetail(batchDetail);
                        if (cblNDT.SelectedItem != null)
                        {
                            foreach (System.Web.UI.WebControls.ListItem item in cblNDT.Items)
                            {
                                if (item.Selected)
                                {
                                    // Matches any trust item of this detail for this method,
                                    // whatever its Flag, so a method that already has an order is
                                    // not ordered a second time.
                                    var trustItemList = from x in Funs.DB.HJGL_CH_TrustItem
                                                        join y in Funs.DB.HJGL_CH_Trust on x.CH_TrustID equals y.CH_TrustID
                                                        where x.BatchDetailId == hdBatchDetailId.Value
                                                        && y.CH_NDTMethod == item.Value
                                                        select x;
                                    if (trustItemList.Count() == 0)
                                    {
                                        // Trusts are grouped by method under the new Flag, so
                                        // every detail re-ordered for one method in this run
                                        // shares one trust.
                                        var trustListFlag = from x in Funs.DB.HJGL_CH_Trust where x.BatchId == this.BatchId && x.CH_NDTMethod == item.Value && x.Flag == Flag select x;//  批Id，探伤方法，序号相同的委托
                                        if (trustListFlag.Count() == 0)
                                        {
                                            var jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(batchDetail.JOT_ID);    // 连接单信息
                                            var isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(jointInfo.ISO_ID);
                                            var testing = BLL.HJGL_TestingService.GetTestingByTestingId(item.Value);
                                            var weldControl = BLL.HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(isoInfo.ISC_ID, isoInfo.ISO_Executive);
                                            Model.HJGL_CH_Trust trust = new Model.HJGL_CH_Trust();
                                            trust.BatchId = this.BatchId;
                                            trust.CH_TrustID = SQLHelper.GetNewID(typeof(Model.HJGL_CH_Trust));
                                            trust.CH_TrustCode = SQLHelper.RunProcNewIdByProjectId("SpGetTrustCodeByProjectId", "dbo.HJGL_CH_Trust", "CH_TrustCode", batch.ProjectId, testing.NDT_Code + "-");//项目编号-探伤方式-000001
                                            trust.CH_NDTMethod = item.Value;
                                            trust.CH_TrustUnit = isoInfo.BSU_ID;
                                            trust.Flag = Flag;
                                            trust.CH_TrustType = "1";
                                            trust.CH_TrustDate = System.DateTime.Now;
                                            trust.ProjectId = batch.ProjectId;
                                            trust.InstallationId = batch.InstallationId;
                                            trust.CH_WeldMethod = jointInfo.WME_ID;   //焊接方法
                                            trust.CH_SlopeType = jointInfo.JST_ID;    //坡口形式
                                            trust.CH_NDTRate = batch.NDTR_ID;         //检测比例
                                            trust.CH_NDTCriteria = "NB/T 47013-2015";
                                            trust.CH_TrustMan = this.CurrUser.UserId;
                                            if (weldControl != null)
                                            {
                                                if (testing.NDT_Code == "RT")
                                                {
                                                    trust.CH_AcceptGrade = BLL.HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_Level)?.Value;  // 验收标准
                                                }
                                                else
                                                {
                                                    trust.CH_AcceptGrade = BLL.HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_C_Level)?.Value;  // 验收标准
                                                }
                                            }
                                            trust.CH_Remark = batchDetail.Remark;
                                            BLL.HJGL_TrustManageEditService.AddCH_Trust(trust);

                                            // 委托单明细
                                            Model.HJGL_CH_TrustItem trustItem = new Model.HJGL_CH_TrustItem();
                                            trustItem.CH_TrustID = trust.CH_TrustID;
                                            trustItem.JOT_ID = batchDetail.JOT_ID;
                                            trustItem.BatchDetailId = batchDetail.BatchDetailId;
                                            trustItem.States = "1";
                                            trustItem.CH_Remark = batchDetail.Remark;
                                            BLL.HJGL_TrustManageEditService.AddCH_TrustItem(trustItem);
                                            BLL.HJGL_PW_JointInfoService.JointTrustWriteBack(trustItem.JOT_ID, item.Value, "点口", trust.CH_TrustCode, trust.CH_TrustDate, "待检测");
                                        }
                                        else
                                        {
                                            // 委托单明细
                                            Model.HJGL_CH_TrustItem trustItem = new Model.HJGL_CH_TrustItem();
                                            trustItem.CH_TrustID = trustListFlag.First().CH_TrustID;
                                            trustItem.JOT_ID = batchDetail.JOT_ID;
                                            trustItem.BatchDetailId = batchDetail.BatchDetailId;
                                            trustItem.States = "1";
                                            trustItem.CH_Remark = batchDetail.Remark;
                                            BLL.HJGL_TrustManageEditService.AddCH_TrustItem(trustItem);
                                            BLL.HJGL_PW_JointInfoService.JointTrustWriteBack(trustItem.JOT_ID, item.Value, "点口", trustListFlag.First().CH_TrustCode, trustListFlag.First().CH_TrustDate, "待检测");
                                        }
                                    }
                                    // Every ticked method is added to NDT, including methods that
                                    // already had an order, so NDT ends up as the full ticked
                                    // list.
                                    ndt += item.Value + ",";
                                }
                            }
                            // Removes the trailing comma.
                            if (!string.IsNullOrEmpty(ndt))
                            {
                                ndt = ndt.Substring(0, ndt.LastIndexOf(","));
                            }
                            if (!string.IsNullOrEmpty(ndt))
                            {
                                batchDetail.NDT = ndt;
                                batchDetail.PointDate = System.DateTime.Now;
                                batchDetail.PointType = "1";
                                batchDetail.Checker = this.CurrUser.UserName;
                                BLL.HJGL_BO_BatchDetailService.UpdateBatchDetail(batchDetail);
                                // ndt is declared outside the row loop, so it must be emptied here
                                // or the next row would inherit this row's methods. A row with
                                // nothing ticked keeps its stored NDT.
                                ndt = string.Empty;
                            }
                        }
                    }
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "再委托！");
                    ShowNotify("成功再委托！", MessageBoxIcon.Warning);
                    // Rebinds the grid so the new trust dates and ticks show at once.
                    this.BindGrid();
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        #region 删除批
        /// <summary>
        /// 批删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId,
                             "3ACE25CE-C5CE-4CEC-6666-0D5CF1DF2F01", "删除"))
            {
                // Deletes the batch selected in the tree, whatever BatchId holds.
                BLL.HJGL_BO_BatchService.DeleteBatch(this.tvControlItem.SelectedNodeID);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "检验批删除");
                ShowNotify("检验批删除成功！", MessageBoxIcon.Success);
                // Rebuilds the tree so the deleted batch's month no longer appears when no batch
                // remains in it. PageInfoLoad then reloads using BatchId.
                this.InitTreeMenu();
                this.PageInfoLoad();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 取消委托
        /// <summary>
        /// 取消委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // For each row of this batch pointed with PointType "1", removes the trust items of
            // the methods that are no longer ticked, but only items still in States "1". It then
            // cuts the stored NDT down to the remaining methods or clears the point. Rows with
            // PointType "2" ("K") are not touched.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId,
                             "3ACE25CE-C5CE-4CEC-6666-0D5CF1DF2F01", "取消委托确认"))
            {
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    System.Web.UI.WebControls.HiddenField hdBatchDetailId = (System.Web.UI.WebControls.HiddenField)Grid1.Rows[i].FindControl("hdBatchDetailId");
                    var batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(hdBatchDetailId.Value);
                    System.Web.UI.WebControls.CheckBoxList cblNDT = (System.Web.UI.WebControls.CheckBoxList)Grid1.Rows[i].FindControl("cblNDT");
                    string ndt = string.Empty;
                    // Trim is called on PointType, so a row with an NDT value and a null PointType
                    // would throw here.
                    if (batchDetail != null && batchDetail.BatchId == this.BatchId && batchDetail.NDT != null && batchDetail.PointType.Trim() == "1")
                    {
                        string[] carray = batchDetail.NDT.Split(',');
                        // With a single stored method, the row is cancelled only when no box is
                        // ticked at all.
                        if (carray.Count() == 1)    //检测方式单项
                        {
                            if (cblNDT.SelectedItem == null)
                            {
                                var trustItem = Funs.DB.HJGL_CH_TrustItem.Where(x => x.BatchDetailId == hdBatchDetailId.Value);
                                // Only the first trust item of the detail is checked. Items in any
                                // other state are kept.
                                if (trustItem.Count() > 0 && trustItem.FirstOrDefault().States == "1")
                                {
                                    BLL.HJGL_PW_JointInfoService.JointTrustWriteBack(batchDetail.JOT_ID, carray[0], null, null, null, null);   // 连接单委托回写
                                    BLL.HJGL_CH_TrustItemService.DeleteTrustItemById(trustItem.FirstOrDefault().CH_TrustItemID);
                                }
                                var updatetBatchDetail = Funs.DB.HJGL_BO_BatchDetail.FirstOrDefault(x => x.BatchDetailId == batchDetail.BatchDetailId);
                                // trustItem is a deferred query, so Any() runs it again here
                                // instead of reusing the count from before the delete. The point
                                // fields are cleared only when no item is left for the detail.
                                if (updatetBatchDetail != null && !trustItem.Any())
                                {
                                    updatetBatchDetail.NDT = null;
                                    updatetBatchDetail.PointDate = null;
                                    updatetBatchDetail.PointType = null;
                                    updatetBatchDetail.Checker = null;
                                    // The detail was loaded from Funs.DB, so SubmitChanges on that
                                    // context saves the cleared fields.
                                    Funs.DB.SubmitChanges();
                                }
                            }
                        }
                        else      //多项检测方式
                        {
                            List<string> ndtList = carray.ToList();
                            foreach (System.Web.UI.WebControls.ListItem item in cblNDT.Items)
                            {
                                if (!item.Selected)
                                {
                                    // This is a text containment test on the comma-separated NDT
                                    // value, not a comparison of the split items.
                                    if (batchDetail.NDT.Contains(item.Value))    //全部的 检测方法       
                                    {
                                        // Items are matched by the joint ID and the method here,
                                        // not by the detail ID as in the single-method case.
                                        var trustItem = from x in Funs.DB.HJGL_CH_TrustItem
                                                        join y in Funs.DB.HJGL_CH_Trust
                                                        on x.CH_TrustID equals y.CH_TrustID
                                                        where x.JOT_ID == batchDetail.JOT_ID
                                                        && y.CH_NDTMethod == item.Value
                                                        select x;
                                        if (trustItem.Count() > 0 && trustItem.FirstOrDefault().States == "1")
                                        {
                                            BLL.HJGL_PW_JointInfoService.JointTrustWriteBack(batchDetail.JOT_ID, item.Value, null, null, null, null);   // 连接单委托回写
                                            BLL.HJGL_CH_TrustItemService.DeleteTrustItemById(trustItem.FirstOrDefault().CH_TrustItemID);
                                            // A method is removed from the stored list only when
                                            // its item was actually deleted, so methods whose
                                            // items are past state "1" stay.
                                            ndtList.Remove(item.Value);
                                        }
                                    }
                                }
                            }

                            var updatetBatchDetail = Funs.DB.HJGL_BO_BatchDetail.FirstOrDefault(x => x.BatchDetailId == batchDetail.BatchDetailId);
                            var trustItemFlag = Funs.DB.HJGL_CH_TrustItem.FirstOrDefault(X => X.BatchDetailId == batchDetail.BatchDetailId);
                            if (updatetBatchDetail != null)
                            {
                                // The remaining methods are kept only while the detail still has
                                // at least one trust item. Otherwise the point is cleared
                                // completely.
                                if (ndtList.Count() > 0 && trustItemFlag != null)   //如果有探伤项且仍有委托
                                {
                                    foreach (var item in ndtList)
                                    {
                                        ndt += item + ",";
                                    }
                                    // Joins the remaining methods with commas and drops the
                                    // trailing one. For example, "a,b" with b cancelled becomes
                                    // "a".
                                    updatetBatchDetail.NDT = ndt.Substring(0, ndt.Length - 1);
                                }
                                else
                                {
                                    updatetBatchDetail.NDT = null;   //无探伤项  直接删除
                                    updatetBatchDetail.PointDate = null;
                                    updatetBatchDetail.PointType = null;
                                    updatetBatchDetail.Checker = null;
                                }
                                Funs.DB.SubmitChanges();
                            }

                        }
                    }
                }
                // The grid is rebound once after all rows, so the removed ticks and trust dates
                // disappear together.
                this.BindGrid();
                //记录日志
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "取消委托成功");
                ShowNotify("取消委托成功！", MessageBoxIcon.Success);
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 查询条件
        protected void drpIsProjectClosed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the project list for the new closed-state and rebuilds the tree with it.
            this.drpProjectId.Items.Clear();
            this.drpProjectId.DataTextField = "ProjectCode";
            this.drpProjectId.DataValueField = "ProjectId";
            this.drpProjectId.DataSource = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId,drpIsProjectClosed.SelectedValue, "1");
            this.drpProjectId.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.drpProjectId);

            this.InitTreeMenu();
        }

        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads the installations of the newly chosen project. The installation filter is used
            // only when building the month nodes.
            var installationList = BLL.Project_InstallationService.GetInstallationList(this.drpProjectId.SelectedValue);
            this.drpInstallation.Items.Clear();
            this.drpInstallation.DataTextField = "Text";
            this.drpInstallation.DataValueField = "Value";
            this.drpInstallation.DataSource = installationList;
            this.drpInstallation.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.drpInstallation);

            this.InitTreeMenu();
        }

        protected void drpInstallation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each left-panel filter change rebuilds the whole tree, because InitTreeMenu and
            // GetBatchList read the dropdowns directly.
            this.InitTreeMenu();
        }

        protected void drpIsClosed_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }

        protected void drpIsQue_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Any edit bound to this handler runs the whole grid query again.
            this.BindGrid();
        }

        protected void drpWelder_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a welder filters the grid. Going back to please-select rebuilds the welder
            // options from the new result.
            this.BindGrid();
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 导出按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Sends the grid as an HTML table with an Excel content type and a .xls name.
            // Response.End stops the page after the content is written.
            Response.ClearContent();
            string name = Funs.GetNewFileName();
            // The file name is URL-encoded in UTF-8 so the Chinese prefix survives in the header.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("检验批导出" + name, System.Text.Encoding.UTF8) + ".xls");       
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            Response.End();
        }
        /// <summary>
        /// Builds a table with one header cell for every grid column, hidden ones included. Each
        /// row's cells come from the row's Values by ColumnIndex. Template columns read their text
        /// box, label or check box instead, and true flags become "√".
        /// </summary>
        private string GetGridTableHtml(Grid grid)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append(@"<table cellspacing=""0"" rules=""all"" border=""1"" style=""border-collapse:collapse;"">");
            //输出列头
            sb.Append("<tr>");
            // Rebinds with a page size of 5000 so the current page holds up to 5000 rows. The grid
            // keeps this page size afterwards.
            Grid1.PageSize = 5000;
            this.BindGrid();
            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat(@"<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");
            //输出每行
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Values holds the bound data in column order. Columns below that have a
                    // template control replace this value.
                    string value = (row.Values as object[])[column.ColumnIndex].ToString();
                    if (column.ColumnID == "NDT")   //检测方法
                    {
                        // The NDT column is left blank, because its ticks are check list controls
                        // rather than text.
                        value = "";
                    }
                    if (column.ColumnID == "CheckAddress")  //检测地点
                    {
                        System.Web.UI.WebControls.TextBox txtCheckAddress = (row.FindControl("txtCheckAddress") as System.Web.UI.WebControls.TextBox);
                        value = txtCheckAddress.Text;
                    }
                    if (column.ColumnID == "Remark")  //备注
                    {
                        System.Web.UI.WebControls.TextBox txtRemark = (row.FindControl("txtRemark") as System.Web.UI.WebControls.TextBox);
                        value = txtRemark.Text;
                    }
                    if (column.ColumnID == "IsVI")    //监检
                    {
                       // The IsVI flag is read from Values[16], which depends on the grid's column
                       // order.
                       if( (row.Values as object[])[16].ToString() == "True")   //监检
                        {
                            value = "√";
                        }
                        else
                        {
                            value = "";
                        }
                    }
                    if (column.ColumnID == "TrustDate")    //委托日期
                    {
                        System.Web.UI.WebControls.Label lblTrustDate = (row.FindControl("lblTrustDate") as System.Web.UI.WebControls.Label);
                        value = lblTrustDate.Text;
                    }
                    if (column.ColumnID == "ProessTypes")   //热处理
                    {
                        System.Web.UI.WebControls.Label lbProessTypes = (row.FindControl("lbProessTypes") as System.Web.UI.WebControls.Label);
                        value = lbProessTypes.Text;
                    }
                    if (column.ColumnID == "HotPass")   //热处理通过
                    {
                        bool isChecked = (row.FindControl("cbHotPass") as System.Web.UI.WebControls.CheckBox).Checked;
                        if (isChecked) { value = "√"; } else { value = ""; }
                    }
                    if (column.ColumnID == "HardPass")   //硬度通过
                    {
                        bool isChecked = (row.FindControl("cbHardPass") as System.Web.UI.WebControls.CheckBox).Checked;
                        if (isChecked) { value = "√"; } else { value = ""; }
                    }
                    if (column.ColumnID == "HotTrust")   //报热处理委托
                    {
                        bool isChecked = (row.FindControl("cbHotTrust") as System.Web.UI.WebControls.CheckBox).Checked;
                        if (isChecked) { value = "√"; } else { value = ""; }
                    }
                    if (column.ColumnID == "HotHard")   //报硬度委托
                    {
                        bool isChecked = (row.FindControl("cbHotHard") as System.Web.UI.WebControls.CheckBox).Checked;
                        if (isChecked) { value = "√"; } else { value = ""; }
                    }
                    sb.AppendFormat(@"<td>{0}</td>", value);
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
        #endregion

        #region 转换热处理代号
        /// <summary>
        /// Returns an empty string for null. Otherwise the conversion of the ProessTypes code text
        /// is left to HJGL_PW_JointInfoService.
        /// </summary>
        protected string ConvertProessTypes(object ProessTypes)
        {
            string values = string.Empty;
            if (ProessTypes != null)
            {
                values = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return values;
        }
        #endregion
    }
}
