/*
 * Code-behind for a page that browses hardness-test commissions in a tree and shows the chosen
 * one's header fields and joint rows in a grid. The project dropdown, search number, test date and
 * print-state radio list feed InitTreeMenu, which puts project nodes under a root node. When a
 * search number or date is given it fills them at once; otherwise it adds a placeholder that
 * tvControlItem_NodeExpand replaces. Clicking a node stores its NodeID in the ViewState-backed
 * HardTestReportId, and BindGrid picks its SQL by the selected node's CommandName. Buttons add,
 * edit, delete or print the current record or toggle its print flag, and the popup window hands a
 * new or edited id back through a hidden field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;

namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HotHardManageEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 硬度委托主键
        /// </summary>
        public string HardTestReportId
        {
            get
            {
                // Kept in ViewState so it survives postbacks. It holds whatever node ID was last
                // clicked: a report id for a commission node, a ProjectId for a project node, or
                // "0" for the root, and BindGrid relies on all three.
                return (string)ViewState["HardTestReportId"];
            }
            set
            {
                ViewState["HardTestReportId"] = value;
            }
        }
        #endregion

        #region 页面加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; later postbacks keep the controls' state, and
            // repeating this would clear the tree the user has expanded.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.HardTestReportId = string.Empty;
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);
                ////获取树的数据
                this.tvControlItem.Nodes.Clear();
                // Only the root is drawn at first; project nodes appear once InitTreeMenu runs
                // after a project, search or print-filter change.
                TreeNode rootNode = new TreeNode();
                rootNode.Text = "项目";
                rootNode.NodeID = "0";
                rootNode.ToolTip = "红色表示施工号下存在未打印的硬度委托记录";
                rootNode.Expanded = true;
                rootNode.EnableClickEvent = true;
                this.tvControlItem.Nodes.Add(rootNode);
            }
        }
        #endregion

        #region 区域节点选中
        /// <summary>
        /// 区域树的菜单编辑树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing projects only rebuilds the tree; the grid keeps its last contents until a
            // node is clicked.
            this.InitTreeMenu();
        }

        #endregion

        #region 绑定树节点菜单
        /// <summary>
        /// 绑定树节点菜单
        /// </summary>
        private void InitTreeMenu()
        {
            // The tree is rebuilt from scratch on every filter change, so expanded and selected
            // state is lost.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.NodeID = "0";
            rootNode.ToolTip = "红色表示施工号下存在未打印的硬度委托记录";
            rootNode.Expanded = true;
            rootNode.EnableClickEvent = true;
            this.tvControlItem.Nodes.Add(rootNode);
            List<Model.Base_Project> projectLists = BLL.Base_ProjectService.GetOnProjectListByUserId(CurrUser.UserId, "1");
            // Narrows to the chosen projects when two or more are ticked, or when one is ticked
            // and its value is not "null"; otherwise every project returned for the user stays in
            // the tree.
            if (this.drpProjectId.SelectedValueArray.Length > 1 || (this.drpProjectId.SelectedValueArray.Length == 1 && this.drpProjectId.SelectedValue != "null"))
            {
                projectLists = projectLists.Where(x => this.drpProjectId.SelectedValueArray.Contains(x.ProjectId)).ToList();
            }
            // rblPrint selects the print filter: "2" loads all, "1" only printed, "0" only
            // unprinted (IsPrintTrust null or false); any other value leaves the list empty. The
            // date filter compares only the date part of TestDate, so a record tested at any hour
            // of that day matches.
            List<Model.HJGL_CH_HardTestReport> hotHardLists = new List<Model.HJGL_CH_HardTestReport>();
            if (!string.IsNullOrEmpty(this.txtDate.Text.Trim()))
            {
                if (this.rblPrint.SelectedValue == "2")
                {
                    hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && x.TestDate.Value.Date == Funs.GetNewDateTime(this.txtDate.Text.Trim())).ToList();
                }
                else if (this.rblPrint.SelectedValue == "1")
                {
                    hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && x.IsPrintTrust == true && x.TestDate.Value.Date == Funs.GetNewDateTime(this.txtDate.Text.Trim())).ToList();
                }
                else if (this.rblPrint.SelectedValue == "0")
                {
                    hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && (x.IsPrintTrust == null || x.IsPrintTrust == false) && x.TestDate.Value.Date == Funs.GetNewDateTime(this.txtDate.Text.Trim())).ToList();
                }
            }
            else
            {
                if (this.rblPrint.SelectedValue == "2")
                {
                    hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim())).ToList();
                }
                else if (this.rblPrint.SelectedValue == "1")
                {
                    hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && x.IsPrintTrust == true).ToList();
                }
                else if (this.rblPrint.SelectedValue == "0")
                {
                    hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && (x.IsPrintTrust == null || x.IsPrintTrust == false)).ToList();
                }
            }
            foreach (var item in projectLists)
            {
                TreeNode tn = new TreeNode();
                // A project is shown in red when any loaded record of it is unprinted. For
                // example, with filter "1" only printed records are loaded, so no project turns
                // red even if it has unprinted records.
                if (hotHardLists.Where(x => x.ProjectId == item.ProjectId && (x.IsPrintTrust == null || x.IsPrintTrust == false)).Count() > 0)
                {
                    tn.Text = "<font color='#FF7575'>" + item.ProjectCode + "</font>";
                }
                else
                {
                    tn.Text = item.ProjectCode;
                }

                tn.NodeID = item.ProjectId;
                tn.EnableClickEvent = true;
                tn.EnableExpandEvent = true;
                tn.ToolTip = item.ProjectName;
                // CommandName tags the node kind; BindGrid and cbIsPrint_CheckedChanged branch on
                // these exact strings, so they must stay identical.
                tn.CommandName = "项目名称";
                rootNode.Nodes.Add(tn);
                // With a search code or date, matching records are attached now and the node
                // expanded, and a project with no match gets no children at all. Without either, a
                // placeholder child gives the node an expand arrow so its records load only when
                // tvControlItem_NodeExpand fires.
                if (!string.IsNullOrEmpty(this.txtSearchNo.Text.Trim()) || !string.IsNullOrEmpty(this.txtDate.Text.Trim()))
                {
                    var trustLists = hotHardLists.Where(x => x.ProjectId == item.ProjectId).OrderByDescending(x => x.HotHardCode).ToList();
                    if (trustLists.Count() > 0)
                    {
                        tn.Expanded = true;
                        this.BindNodes(tn, trustLists);
                    }
                }
                else
                {
                    TreeNode node = new TreeNode();
                    // The placeholder is removed by the Clear in tvControlItem_NodeExpand before
                    // the real children are added.
                    node.NodeID = "temp";
                    node.Text = "正在加载...";
                    tn.Nodes.Add(node);
                }
            }
        }
        #endregion

        #region 节点展开事件
        /// <summary>
        /// 节点展开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            ////删除原有的节点
            if (e.Node.Nodes != null)
            {
                // Removes the placeholder or the children of an earlier expand so records are not
                // added twice.
                e.Node.Nodes.Clear();
            }
            // Same print and date filters as InitTreeMenu, restricted to the expanded project's id
            // and ordered by code descending like the search path.
            List<Model.HJGL_CH_HardTestReport> hotHardLists = new List<Model.HJGL_CH_HardTestReport> ();
            if (!string.IsNullOrEmpty(this.txtDate.Text.Trim()))
            {
                if (this.rblPrint.SelectedValue=="2")
                {
                   hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && x.TestDate.Value.Date == Funs.GetNewDateTime(this.txtDate.Text.Trim()) && x.ProjectId == e.Node.NodeID).OrderByDescending(x => x.HotHardCode).ToList();
                }
                else if (this.rblPrint.SelectedValue == "1")
                {
                    hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && x.IsPrintTrust == true && x.TestDate.Value.Date == Funs.GetNewDateTime(this.txtDate.Text.Trim()) && x.ProjectId == e.Node.NodeID).OrderByDescending(x => x.HotHardCode).ToList();
                }
                else if (this.rblPrint.SelectedValue == "0")
                {
                    hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && (x.IsPrintTrust == null || x.IsPrintTrust == false) && x.TestDate.Value.Date == Funs.GetNewDateTime(this.txtDate.Text.Trim()) && x.ProjectId == e.Node.NodeID).OrderByDescending(x => x.HotHardCode).ToList();
                }
            }
            else
            {
                if (this.rblPrint.SelectedValue == "2")
                {
                    hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && x.ProjectId == e.Node.NodeID).OrderByDescending(x => x.HotHardCode).ToList();
                }
                else if (this.rblPrint.SelectedValue == "1")
                {
                    hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && x.IsPrintTrust == true && x.ProjectId == e.Node.NodeID).OrderByDescending(x => x.HotHardCode).ToList();
                }
                else if (this.rblPrint.SelectedValue == "0")
                {
                    hotHardLists = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && (x.IsPrintTrust == null || x.IsPrintTrust == false) && x.ProjectId == e.Node.NodeID).OrderByDescending(x => x.HotHardCode).ToList();
                }
            }
            // Keeps only records with FileType null or "T", the same condition BindGrid uses for a
            // project node.
            hotHardLists = hotHardLists.Where(x => x.FileType == null || x.FileType == "T").ToList();
            this.BindNodes(e.Node, hotHardLists);
        }

        /// <summary>
        /// 绑定节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="trustLists"></param>
        private void BindNodes(TreeNode node, List<Model.HJGL_CH_HardTestReport> trustLists)
        {
            // Printed records show TrustName, or the code when that is empty; unprinted ones show
            // the code in red. For example, after printing, a record coded RC-01 appears as RC-01,
            // a hyphen and the print date.
            foreach (var item in trustLists)
            {
                TreeNode tn = new TreeNode();
                if (item.IsPrintTrust == true)
                {
                    if (string.IsNullOrEmpty(item.TrustName))
                    {
                        tn.Text = item.HotHardCode;
                    }
                    else
                    {
                        tn.Text = item.TrustName;
                    }                    
                }
                else
                {
                    tn.Text = "<font color='#FF7575'>" + item.HotHardCode + "</font>";
                }                
                // The report id becomes the node id, which tvControlItem_NodeCommand copies into
                // HardTestReportId.
                tn.NodeID = item.HardTestReportId;
                tn.ToolTip = item.HotHardCode;
                tn.CommandName = "委托单号";
                tn.EnableClickEvent = true;
                node.Nodes.Add(tn);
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
            // Any node can be clicked, so this may store a report id, a project id or "0";
            // BindGrid tells them apart by the selected node's CommandName.
            this.HardTestReportId = this.tvControlItem.SelectedNodeID;
            this.BindGrid();
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// Rebinds with the current selection unchanged, so the ISO and joint filters read in
        /// BindGrid take effect.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 绑定数据
        /// </summary>                
        private void BindGrid()
        {
            // Header fields are cleared first because PageInfoLoad fills them only when a report
            // is found, so a project or root selection leaves them empty.
            this.SetTextTemp();
            this.PageInfoLoad();
            string strSql = string.Empty;
            // The user's project id string is used only by the root-node branch below.
            string strProjectId = BLL.Base_ProjectService.GetStrOnProjectIds(CurrUser.UserId, "1");
            List<SqlParameter> listStr = new List<SqlParameter>();
            // No selection is treated like a commission node and queried by HardTestReportId,
            // which is empty after the first load.
            if (this.tvControlItem.SelectedNode == null || this.tvControlItem.SelectedNode.CommandName == "委托单号")
            {
                strSql = "SELECT *  FROM dbo.HJGL_View_CH_HardTestReportItem AS Trust WHERE Trust.HardTestReportId=@HardTestReportId";
                listStr.Add(new SqlParameter("@HardTestReportId", this.HardTestReportId));
            }
            else if (this.tvControlItem.SelectedNode.CommandName == "项目名称")
            {
                strSql = "SELECT *  FROM dbo.HJGL_View_CH_HardTestReportItem AS Trust WHERE Trust.ProjectId= @ProjectId AND Trust.HardTestReportId is not null and (Trust.FileType='T' or Trust.FileType is null)";
                // HardTestReportId holds the project id here, because NodeCommand stores the
                // clicked node's ID whatever its kind.
                listStr.Add(new SqlParameter("@ProjectId", this.HardTestReportId));
            }
            else if (this.tvControlItem.SelectedNodeID == "0")
            {
                // The root node has no CommandName, so it reaches this test on its id; CHARINDEX
                // keeps rows whose ProjectId occurs anywhere inside the project id string.
                strSql = "SELECT *  FROM dbo.HJGL_View_CH_HardTestReportItem AS Trust WHERE Trust.HardTestReportId is not null and CHARINDEX(Trust.ProjectId,@ProjectId)>0 ";
                listStr.Add(new SqlParameter("@ProjectId", strProjectId));
            }
            // Each filter appends an AND clause with its own parameter and wraps the text in % so
            // it matches anywhere in the ISO or joint number.
            if (!string.IsNullOrEmpty(this.txtIsoNo.Text.Trim()))
            {
                strSql += " and Trust.ISO_IsoNo like @IsoNo ";
                listStr.Add(new SqlParameter("@IsoNo", "%" + this.txtIsoNo.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtJointNo.Text.Trim()))
            {
                strSql += " and Trust.JOT_JointNo like @JointNo ";
                listStr.Add(new SqlParameter("@JointNo", "%" + this.txtJointNo.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is set before GetFilteredTable, so it counts every row the query
            // returned, not only those left by the grid's column filters.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        private void PageInfoLoad()
        {
            // All action buttons start hidden and are shown only when HardTestReportId names an
            // existing report, so project and root selections get none. btnSave is not touched
            // here.
            this.btnEdit.Hidden = true;
            this.btnDelete.Hidden = true;
            this.btnPrint.Hidden = true;
            this.btnPrint2.Hidden = true;
            Model.HJGL_View_CH_HardTestReport hardTestReport = Funs.DB.HJGL_View_CH_HardTestReport.FirstOrDefault(x => x.HardTestReportId == this.HardTestReportId);
            if (hardTestReport != null)
            {
                this.txtHotHardCode.Text = hardTestReport.HotHardCode;
                this.txtCH_TrustUnit.Text = hardTestReport.UnitName;
                this.txtTestMethod.Text = hardTestReport.TestMethod;
                if (hardTestReport.TestDate != null)
                {
                    // A null test date leaves the field as SetTextTemp cleared it.
                    this.txtTestDate.Text = string.Format("{0:yyyy-MM-dd}", hardTestReport.TestDate);
                }
                this.txtInstrumentType.Text = hardTestReport.InstrumentType;
                this.txtEquipmentName.Text = hardTestReport.EquipmentName;
                this.txtTestStandard.Text = hardTestReport.TestStandard;
                this.btnEdit.Hidden = false;
                // A printed commission hides Edit, so this page offers no edit for it until
                // cbIsPrint is unticked.
                if (hardTestReport.IsPrintTrust == true)
                {
                    this.cbIsPrint.Checked = true;
                    this.btnEdit.Hidden = true;
                }
                else
                {
                    this.cbIsPrint.Checked = false;
                }
                this.btnPrint.Hidden = false;
                this.btnPrint2.Hidden = false;
                this.cbIsPrint.Hidden = false;
                this.btnDelete.Hidden = false;
            }
        }

        /// <summary>
        /// 控件赋值初始化
        /// </summary>
        private void SetTextTemp()
        {
            // cbIsPrint is not reset here; PageInfoLoad sets it only when a report is found.
            this.txtHotHardCode.Text = string.Empty;
            this.txtCH_TrustUnit.Text = string.Empty;
            this.txtTestMethod.Text = string.Empty;
            this.txtTestDate.Text = string.Empty;
            this.txtInstrumentType.Text = string.Empty;
            this.txtEquipmentName.Text = string.Empty;
            this.txtTestStandard.Text = string.Empty;
        }
        #endregion

        #region 分页
        /// <summary>
        /// 每页显示数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging re-runs the whole query through BindGrid.
            this.BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 索引改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws if a dropdown value is not an integer.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 增加
        /// <summary>
        /// 增加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Each button checks the user's right on the same menu id string with its own action
            // name: 增加 here, 修改 for save, 提交 for edit, 删除 for delete. Print and the print checkbox
            // make no such check.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "72B3E508-1315-4CC3-6666-E840FA701A0E", "增加"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // Opens the item editor with an empty id; GetSaveStateReference has the popup write
            // its result into hdHardTestReportId, which Window1_Close reads.
            this.SetTextTemp();
            string url = string.Format("HotHardManageItemEdit.aspx?HardTestReportId={0}", string.Empty, "新增 - ");
            PageContext.RegisterStartupScript(Window1.GetSaveStateReference(this.hdHardTestReportId.ClientID) + Window1.GetShowReference(url));
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "72B3E508-1315-4CC3-6666-E840FA701A0E", "修改"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // Loading and submitting through the same db variable means the TestMethod change is
            // tracked and written by SubmitChanges. Only TestMethod is saved; the other header
            // fields are labels.
            Model.SGGLDB db = Funs.DB;
            Model.HJGL_CH_HardTestReport hardTestReport = db.HJGL_CH_HardTestReport.FirstOrDefault(x => x.HardTestReportId == this.HardTestReportId);
            if (hardTestReport != null)
            {
                hardTestReport.TestMethod = this.txtTestMethod.Text.Trim();
                db.SubmitChanges();
                this.txtTestMethod.Text = hardTestReport.TestMethod;
                Alert.ShowInTop("试验方法更新成功！", MessageBoxIcon.Success);
            }
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "72B3E508-1315-4CC3-6666-E840FA701A0E", "提交"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // Same popup as add, opened on the current record.
            string url = string.Format("HotHardManageItemEdit.aspx?HardTestReportId={0}", this.HardTestReportId, "编辑 - ");
            PageContext.RegisterStartupScript(Window1.GetSaveStateReference(this.hdHardTestReportId.ClientID) + Window1.GetShowReference(url));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "72B3E508-1315-4CC3-6666-E840FA701A0E", "删除"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // Deletion is refused once either the commission or its report has been printed.
            Model.HJGL_CH_HardTestReport hardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
            if (hardTestReport.IsPrintTrust == true || hardTestReport.IsPrintReport == true)
            {
                ShowNotify("硬度检验委托已打印，无法删除！", MessageBoxIcon.Warning);
            }
            else
            {
                var trustItems = BLL.HJGL_CH_HardTestReportService.GetView_CH_HardTestReportItemByCH_HardTestReportID(this.HardTestReportId);
                // flag stays true only when every item has all three hardness values null, which
                // includes having no items; one recorded value anywhere blocks deletion.
                bool flag = true;
                foreach (var trust in trustItems)
                {
                    if (trust.HardNessValue1 != null || trust.HardNessValue2 != null || trust.HardNessValue3 != null)
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag == true)
                {
                    string strProjectId = hardTestReport.ProjectId;
                    // Children are deleted first: each item by its HotProessTrustId and JOT_ID,
                    // then the results, then the report itself. The log uses the project id read
                    // before deletion.
                    var reportItemLists = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportItemByHotProessTrustID(this.HardTestReportId);
                    foreach (var item in reportItemLists)
                    {
                        BLL.HJGL_CH_HardTestReportService.DeleteCH_HardTestReportItemByHotProessTrustId(item.HotProessTrustId, item.JOT_ID);
                    }
                    BLL.HJGL_CH_HardTestResultService.DeleteHardTestResultsyHardTestReportId(this.HardTestReportId);
                    BLL.HJGL_CH_HardTestReportService.DeleteCH_HardTestReportByCH_HardTestReportID(this.HardTestReportId);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, strProjectId, this.CurrUser.UserId, "删除硬度委托");
                    Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                    // The tree is rebuilt so the deleted node disappears; HardTestReportId still
                    // holds the deleted id until another node is clicked.
                    this.InitTreeMenu();
                    this.Grid1.DataSource = null;
                    this.Grid1.DataBind();
                    this.SetTextTemp();
                }
                else
                {
                    ShowNotify("硬度检验报告已录入数据，无法删除！", MessageBoxIcon.Warning);
                }
            }
        }
        #endregion

        #region 关闭弹出窗体
        /// <summary>
        /// 关闭弹出窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Takes the id the popup stored, shows that record, then clears the field so a later
            // close does not reuse it. If the field is empty, the empty id is adopted and no
            // record is shown.
            this.HardTestReportId = this.hdHardTestReportId.Text;
            this.BindGrid();
            this.hdHardTestReportId.Text = string.Empty;
        }
        #endregion

        #region 查询
        /// <summary>
        /// 选择框改变触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }
        #endregion

        #region 打印、取消
        /// <summary>
        /// 打印委托按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.HardTestReportId))
            {
                // The record is marked printed before the report window opens, so the flag is set
                // even if no printout follows. TrustName becomes the code, a hyphen and today's
                // date as yyyy-MM-dd.
                Model.HJGL_CH_HardTestReport hardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
                if (hardTestReport != null)
                {
                    hardTestReport.IsPrintTrust = true;
                    hardTestReport.PrintTrustDate = DateTime.Now;
                    hardTestReport.TrustName = hardTestReport.HotHardCode + "-" + string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(hardTestReport);
                    // The tree is not rebuilt, so the node stays red until the next InitTreeMenu.
                    this.cbIsPrint.Checked = true;
                }
                // Opens the shared report viewer with report id "6", this record's id as the
                // replacement parameter and an empty varValue.
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "6", this.HardTestReportId, string.Empty, "打印 - ")));
            }
            else
            {
                ShowNotify("请选择硬度委托记录！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 打印委托按钮2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint2_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.HardTestReportId))
            {
                Model.HJGL_CH_HardTestReport hardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
                if (hardTestReport != null)
                {
                    hardTestReport.IsPrintTrust = true;
                    hardTestReport.PrintTrustDate = DateTime.Now;
                    hardTestReport.TrustName = hardTestReport.HotHardCode + "-" + string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(hardTestReport);
                    this.cbIsPrint.Checked = true;
                }
                // Differs from btnPrint only in report id "43" and in passing the current user
                // name, URL-encoded so non-ASCII characters survive the query string.
                string varValue = System.Web.HttpUtility.UrlEncodeUnicode(CurrUser.UserName);
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "43", this.HardTestReportId, varValue, "打印 - ")));
            }
            else
            {
                ShowNotify("请选择硬度委托记录！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 取消打印委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Acts only when a commission node is selected; on a project or root node the box
            // changes on screen but nothing is saved.
            if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "委托单号")
            {
                Model.HJGL_CH_HardTestReport hardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
                if (hardTestReport != null)
                {
                    if (this.cbIsPrint.Checked)
                    {
                        hardTestReport.IsPrintTrust = true;
                        hardTestReport.PrintTrustDate = DateTime.Now;
                        hardTestReport.TrustName = hardTestReport.HotHardCode + "-" + string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    }
                    else
                    {
                        // Unticking clears the flag, date and TrustName, so BindNodes shows the
                        // red code again and PageInfoLoad shows Edit.
                        hardTestReport.IsPrintTrust = false;
                        hardTestReport.PrintTrustDate = null;
                        hardTestReport.TrustName = null;
                    }
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(hardTestReport);                    
                }
            }
        }
        #endregion

        /// <summary>
        /// Changing the print filter rebuilds the tree with the new filter; the grid is left as it
        /// was.
        /// </summary>
        protected void rblPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }
    }
}
