/*
 * Lists heat-treatment trust records in a tree grouped by project, and shows the joint items of
 * the selected node in a paged grid with the trust's header fields above it. Page_Load fills the
 * dropdowns and calls InitTreeMenu, which builds project nodes filtered by the selected projects,
 * the search text and the print-status radio list. Trust nodes under a project are either built at
 * once when searching or loaded on expand. Clicking a node stores its ID in the ViewState-backed
 * HotProessTrustId, and BindGrid then refreshes the header labels and the grid query. The toolbar
 * buttons edit, delete, print or change the print flag of that stored trust, and the edit window
 * hands a trust ID back through hdTrustID when it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;

namespace FineUIPro.Web.HJGL.HotProessManage
{
    /// <summary>
    /// 热处理委托
    /// </summary>
    public partial class HotProessTrust : PageBase
    {
        #region 定义项
        /// <summary>
        /// 热处理委托ID
        /// </summary>
        public string HotProessTrustId
        {
            get
            {
                // Kept in ViewState so the clicked node survives postbacks. Because NodeCommand
                // copies SelectedNodeID whatever the node type, it holds a trust ID after a trust
                // node is clicked, a project ID after a project node, and "0" after the root. The
                // cast returns null until the first request sets it to empty.
                return (string)ViewState["HotProessTrustId"];
            }
            set
            {
                ViewState["HotProessTrustId"] = value;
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
            // Runs only on the first request; on postbacks the controls keep their state and their
            // selections are not reset.
            if (!IsPostBack)
            {
                // Starts the page-size dropdown on the grid's own page size, so the first change
                // in ddlPageSize_SelectedIndexChanged starts from a matching value.
                ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                List<Model.HandleStep> list = new List<Model.HandleStep>();
                list = HJGL_PW_JointInfoService.GetProessTypes();
                this.drpProessTypes.DataTextField = "Name";
                this.drpProessTypes.DataValueField = "Id";
                this.drpProessTypes.DataSource = list;
                this.drpProessTypes.DataBind();
                // A select prompt is added at the top; BindGrid treats a selected value of "null"
                // as having no process-type filter.
                Funs.FineUIPleaseSelect(this.drpProessTypes);

                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);
                // Preselects the user's login project, so the first tree normally shows just that
                // project through the filter in InitTreeMenu.
                this.drpProjectId.SelectedValue = this.CurrUser.LoginProjectId;
                // Starts with no trust selected, so PageInfoLoad finds nothing and the edit,
                // delete and print handlers warn until a node is clicked.
                this.HotProessTrustId = string.Empty;
                this.InitTreeMenu();
            }
        }

        /// <summary>
        /// Only the tree is rebuilt here; the grid keeps its rows until another node is clicked.
        /// </summary>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }

        /// <summary>
        /// 初始化树菜单
        /// </summary>
        private void InitTreeMenu()
        {
            // Cleared first so that each rebuild, from any handler, does not add a second set of
            // nodes.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            rootNode.ToolTip = "红色表示施工号下存在未打印的热处理委托记录";
            // The root is clickable; it sets HotProessTrustId to "0", and BindGrid then takes its
            // last branch, listing trusts across all of the user's projects.
            rootNode.EnableClickEvent = true;
            this.tvControlItem.Nodes.Add(rootNode);

            var ProjectList = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // Filters only when several projects are chosen, or one project that is not the "null"
            // prompt. For example, two selected projects keep those two, while a bare prompt keeps
            // the user's full project list.
            if (this.drpProjectId.SelectedValueArray.Length > 1 || (this.drpProjectId.SelectedValueArray.Length == 1 && this.drpProjectId.SelectedValue != "null"))
            {
                ProjectList = ProjectList.Where(x => this.drpProjectId.SelectedValueArray.Contains(x.ProjectId)).ToList();
            }
            List<Model.HJGL_CH_HotProessTrust> TrustList = new List<Model.HJGL_CH_HotProessTrust>();
            // "2" keeps all trusts, "1" only printed ones, "0" only those with IsPrint null or
            // false; any other value leaves the list empty. An empty search box matches every
            // code. This list only colours project nodes and, when searching, supplies their
            // children.
            if (this.rblPrint.SelectedValue == "2")
            {
                TrustList = Funs.DB.HJGL_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim())).ToList();
            }
            else if (this.rblPrint.SelectedValue == "1")
            {
                TrustList = Funs.DB.HJGL_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && x.IsPrint == true).ToList();
            }
            else if (this.rblPrint.SelectedValue == "0")
            {
                TrustList = Funs.DB.HJGL_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && (x.IsPrint == null || x.IsPrint == false)).ToList();
            }
            foreach (var item in ProjectList)
            {
                //项目
                TreeNode tn = new TreeNode();
                tn.NodeID = item.ProjectId;
                
                // A project turns red when the filtered list holds any unprinted trust for it, so
                // with filter "1" no project is ever red.
                if (TrustList.Where(x => x.ProjectId == item.ProjectId && (x.IsPrint == null || x.IsPrint == false)).Count() > 0)
                {
                    // Text is rendered as HTML, so the project code is encoded while the font tag
                    // is left as markup.
                    tn.Text = "<font color='#FF7575'>" + HttpUtility.HtmlEncode(item.ProjectCode) + "</font>";
                }
                else
                {
                    tn.Text = HttpUtility.HtmlEncode(item.ProjectCode);
                }
                tn.ToolTip = HttpUtility.HtmlEncode(item.ProjectName);
                tn.CommandName = "项目名称";
                tn.EnableClickEvent = true;
                tn.EnableExpandEvent = true;
                rootNode.Nodes.Add(tn);
                // With search text, children are built now and the project is expanded only if it
                // has matches; other projects get no children. Without search text, a "temp"
                // placeholder makes the node expandable, and tvControlItem_NodeExpand swaps it for
                // the real trusts.
                if (!string.IsNullOrEmpty(this.txtSearchNo.Text.Trim()))
                {
                    // Newest trusts first, the same order NodeExpand uses.
                    var projectNodesList = TrustList.Where(x => x.ProjectId == item.ProjectId).OrderByDescending(x => x.CreateDate).ToList();
                    if (projectNodesList.Count > 0)
                    {
                        tn.Expanded = true;
                        BindNodes(tn, projectNodesList);
                    }
                }
                else
                {
                    TreeNode oneNode = new TreeNode();
                    oneNode.NodeID = "temp";
                    oneNode.Text = "正在加载...";
                    tn.Nodes.Add(oneNode);
                }
            }
        }

        /// <summary>
        /// 绑定节点
        /// </summary>
        /// <param name="node"></param>
        private void BindNodes(TreeNode node, List<Model.HJGL_CH_HotProessTrust> trustList)
        {
            // Each trust becomes a clickable leaf whose NodeID is the trust ID and whose
            // CommandName "委托单号" is what BindGrid and cbIsPrint_CheckedChanged check to recognise
            // a trust node. Unprinted trusts are shown in red.
            foreach (var item in trustList)
            {
                TreeNode tnInfo = new TreeNode();
                if (item.IsPrint == true)
                {
                    tnInfo.Text = HttpUtility.HtmlEncode(item.HotProessTrustCode);
                }
                else
                {
                    tnInfo.Text = "<font color='#FF7575'>" + HttpUtility.HtmlEncode(item.HotProessTrustCode) + "</font>";
                }
                tnInfo.NodeID = item.HotProessTrustId;
                tnInfo.ToolTip = HttpUtility.HtmlEncode(item.HotProessTrustCode);
                tnInfo.CommandName = "委托单号";
                tnInfo.EnableClickEvent = true;
                node.Nodes.Add(tnInfo);
            }

        }

        /// <summary>
        /// 树节点折叠/展开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            // Removes the "temp" placeholder or earlier children, so each expand reloads the
            // trusts from the database instead of adding duplicates.
            TreeNode node = e.Node;
            if (node.Nodes != null)
            {
                node.Nodes.Clear();
            }
            var trustList = new List<Model.HJGL_CH_HotProessTrust>();
            // Applies the same search and print filters as InitTreeMenu, plus the expanded
            // project's ID, so the children agree with the node's colour; other radio values add
            // no children.
            if (this.rblPrint.SelectedValue == "2")
            {
                trustList = Funs.DB.HJGL_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && x.ProjectId == node.NodeID).OrderByDescending(x => x.CreateDate).ToList();
            }
            else if (this.rblPrint.SelectedValue == "1")
            {
                trustList = Funs.DB.HJGL_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && x.IsPrint==true && x.ProjectId == node.NodeID).OrderByDescending(x => x.CreateDate).ToList();
            }
            else if (this.rblPrint.SelectedValue == "0")
            {
                trustList = Funs.DB.HJGL_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && (x.IsPrint == null || x.IsPrint == false) && x.ProjectId == node.NodeID).OrderByDescending(x => x.CreateDate).ToList();
            }
            this.BindNodes(e.Node, trustList);
        }

        /// <summary>
        /// 菜单树节点点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // SelectedNodeID is copied whatever the node type, which is why BindGrid reads
            // CommandName to decide what the ID means.
            this.HotProessTrustId = this.tvControlItem.SelectedNodeID;
            this.BindGrid();
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // SetTextTemp and PageInfoLoad run before the query, so the header labels always match
            // the current selection. When no node is selected nothing is bound and the grid keeps
            // its previous rows.
            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();
            SetTextTemp();
            this.PageInfoLoad();
            // The combined ID string of the user's projects is used only by the root-node branch.
            string ProjectIds = BLL.Base_ProjectService.GetStrOnProjectIds(CurrUser.UserId, "1");
            if (this.tvControlItem.SelectedNode != null)
            {
                if (this.tvControlItem.SelectedNode.CommandName == "委托单号")
                {
                    strSql = @"SELECT *  FROM dbo.HJGL_View_CH_HotProessTrustItem AS Trust WHERE Trust.ProjectId= @ProjectId AND Trust.HotProessTrustId=@HotProessTrustId ";
                    var _Ob= BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(HotProessTrustId);
                    // Filters by the trust's own project; if the trust lookup returns null, it
                    // falls back to the user's login project.
                    listStr.Add(new SqlParameter("@ProjectId", _Ob==null?CurrUser.LoginProjectId:_Ob.ProjectId));
                    listStr.Add(new SqlParameter("@HotProessTrustId", this.HotProessTrustId));
                }
                else if (this.tvControlItem.SelectedNode.CommandName == "项目名称")
                {
                    // For a project node, HotProessTrustId holds the project ID; only rows that
                    // belong to some trust are listed.
                    strSql = @"SELECT *  FROM dbo.HJGL_View_CH_HotProessTrustItem AS Trust WHERE Trust.ProjectId= @ProjectId and Trust.HotProessTrustId is not null ";
                    listStr.Add(new SqlParameter("@ProjectId", this.HotProessTrustId));
                }
                else
                {
                    // Any other node, in practice the root, keeps rows whose ProjectId occurs as
                    // text inside the combined project-ID string.
                    strSql = @"SELECT *  FROM dbo.HJGL_View_CH_HotProessTrustItem AS Trust WHERE Trust.HotProessTrustId is not null AND CHARINDEX(Trust.ProjectId,@ProjectId)>0 ";
                    listStr.Add(new SqlParameter("@ProjectId", ProjectIds));
                }

                // Extra filters are appended with AND to whichever base query was chosen; the
                // "null" prompt means no process-type filter.
                if (this.drpProessTypes.SelectedValue != "null")
                {
                    strSql += " and Trust.ProessTypes=@ProessTypes ";
                    listStr.Add(new SqlParameter("@ProessTypes", this.drpProessTypes.SelectedValue));
                }
                if (!string.IsNullOrEmpty(this.txtIsoNo.Text.Trim()))
                {
                    // The wildcards are joined in SQL so the ISO number stays a bound parameter;
                    // for example "12" matches any ISO number containing 12.
                    strSql += " and Trust.ISO_IsoNo like '%'+@ISO_IsoNo+'%' ";
                    listStr.Add(new SqlParameter("@ISO_IsoNo", this.txtIsoNo.Text.Trim()));
                }
                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                // RecordCount is set from the full result before GetPagedDataTable cuts out the
                // rows for the grid's current page, so the pager shows the total count.
                Grid1.RecordCount = tb.Rows.Count;
                var table = this.GetPagedDataTable(Grid1, tb);
                Grid1.DataSource = table;
                Grid1.DataBind();
            }
        }

        /// <summary>
        /// 搜索框回车后触发，检索相应的节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Re-runs the grid query with the current tree selection and filters.
            this.BindGrid();
        }
        #endregion

        #region 加载热处理委托记录
        /// <summary>
        /// 加载热处理委托记录内容
        /// </summary>
        private void PageInfoLoad()
        {
            // Buttons are hidden first and shown again only when a trust is found, so a project,
            // root or empty selection leaves edit, delete and print unavailable.
            this.btnEdit.Hidden = true;
            this.btnDelete.Hidden = true;
            this.btnPrint.Hidden = true;

            // When HotProessTrustId holds a project ID or is empty and no trust is found, the
            // labels keep the blanks set by SetTextTemp.
            var TrustInfo = HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(this.HotProessTrustId);
            if (TrustInfo != null)
            {
                this.txtHotProessTrustCode.Text = TrustInfo.HotProessTrustCode;
                // Unit and person names are looked up only when an ID is stored and the lookup
                // succeeds; otherwise the label stays empty.
                if (!string.IsNullOrEmpty(TrustInfo.TrustUnitId))
                {
                    var Unit = BLL.Base_UnitService.GetUnit(TrustInfo.TrustUnitId);
                    if (Unit != null)
                    {
                        this.drpCH_TrustUnit.Text = Unit.UnitName;
                    }
                }

                this.txtProjectName.Text = TrustInfo.ProjectName;
                this.txtConstructionNo.Text = TrustInfo.ConstructionNo;
                if (!string.IsNullOrEmpty(TrustInfo.TrstManId))
                {
                    var User = BLL.Sys_UserService.GetUsersByUserId(TrustInfo.TrstManId);
                    if (User != null)
                    {
                        this.drpCH_TrustMan.Text = User.UserName;
                    }
                }

                // Edit is offered only for unprinted trusts; once IsPrint is true it is hidden
                // again, matching the delete handler's refusal for printed trusts.
                this.btnEdit.Hidden = false;
                if (TrustInfo.IsPrint == true)
                {
                    this.cbIsPrint.Checked = true;
                    btnEdit.Hidden = true;
                }
                else
                {
                    this.cbIsPrint.Checked = false;
                }
                this.btnPrint.Hidden = false;
                this.btnPrintNew.Hidden = false;
                this.cbIsPrint.Hidden = false;
                this.btnDelete.Hidden = false;
            }
        }

        /// <summary>
        /// 初始化文本框
        /// </summary>
        private void SetTextTemp()
        {
            // Clears the header so values from a previous selection are not left behind when the
            // new one is a project, the root or a missing trust.
            this.txtHotProessTrustCode.Text = string.Empty;
            this.drpCH_TrustUnit.Text = string.Empty;
            this.txtProjectName.Text = string.Empty;
            this.txtConstructionNo.Text = string.Empty;
            this.drpCH_TrustMan.Text = string.Empty;
            this.cbIsPrint.Checked = false;
        }
        #endregion

        #region 列表
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Rebinds with the grid's current page index; the whole result is queried again and
            // the new page is cut from it.
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Rebinds so the grid's current sort settings are applied on the next paging pass.
            this.BindGrid();
        }

        /// <summary>
        /// 每页行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size is set on the grid before rebinding, so GetPagedDataTable slices
            // with it.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        #endregion

        #region 按钮事件
        #region 增加
        /// <summary>
        /// 新增按钮按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Each action is gated by a permission check on the current project and user, with the
            // action name as the last argument.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C13DBFD6-FC8C-4E20-83D6-B9882AD76BB2", "增加"))
            {
                // A new trust needs a project node, because that node's ID is passed as ProjectId
                // to the edit page.
                if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "项目名称")
                {
                    this.SetTextTemp();
                    string url = string.Format("HotProessTrustEdit.aspx?HotProessTrustId={0}&ProjectId={1}", string.Empty, this.tvControlItem.SelectedNodeID, "新增 - ");
                    // GetSaveStateReference makes the window's saved state go into hdTrustID,
                    // which Window1_Close reads to reselect the record.
                    PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdTrustID.ClientID) + Window1.GetShowReference(url));
                }
                else
                {
                    ShowNotify("请先选择项目！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 提交
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C13DBFD6-FC8C-4E20-83D6-B9882AD76BB2", "提交"))
            {
                // A project or root selection finds no trust here, so the user is told to pick a
                // trust record.
                var TrustInfo = HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(HotProessTrustId);
                if (TrustInfo != null)
                {
                    string url = string.Format("HotProessTrustEdit.aspx?HotProessTrustId={0}", this.HotProessTrustId, "编辑 - ");
                    PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdTrustID.ClientID) + Window1.GetShowReference(url));
                }
                else
                {
                    ShowNotify("请选择要修改的热处理委托记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C13DBFD6-FC8C-4E20-83D6-B9882AD76BB2", "删除"))
            {
                var TrustInfo = HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(HotProessTrustId);
                if (TrustInfo != null)
                {
                    // Deletion is refused for printed trusts, and for any trust whose joint items
                    // already have a RecordChartNo entered.
                    if(TrustInfo.IsPrint==true)
                    {
                        ShowNotify("热处理委托已打印，无法删除！", MessageBoxIcon.Warning);
                        return;
                    }
                    var trustItem = Funs.DB.HJGL_HotProessItem.Where(x => x.HotProessTrustId == this.HotProessTrustId);
                    foreach (Model.HJGL_HotProessItem itemInfo in trustItem)
                    {
                        if (!string.IsNullOrEmpty(itemInfo.RecordChartNo))
                        {
                            ShowNotify("热处理录入已有数据，无法删除！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    //结果
                    HJGL_CH_HotProessResultService.DeleteHotProessResultsyHotProessTrustId(HotProessTrustId);
                    //接头
                    HJGL_HotProessManageEditService.DeleteHotProessItemByHotProessTrustId(HotProessTrustId);
                    //热处理委托
                    HJGL_CH_HotProessTrustService.DeleteCH_HotProessTrustItemByCH_HotProessTrustID(this.HotProessTrustId);
                    HJGL_CH_HotProessTrustService.DeleteCH_HotProessTrustByCH_HotProessTrustID(this.HotProessTrustId);
                    // The log entry uses the deleted trust's project, read before deletion.
                    BLL.Sys_LogService.AddLog(Const.System_3, TrustInfo.ProjectId, this.CurrUser.UserId, "删除热处理委托");
                    Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                    // The tree is rebuilt and the header and grid are cleared, so the deleted
                    // trust no longer appears.
                    this.InitTreeMenu();
                    this.SetTextTemp();
                    Grid1.DataSource = null;
                    Grid1.DataBind();
                }
                else
                {
                    ShowNotify("请选择要删除的热处理委托记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 弹出窗口关闭事件
        /// <summary>
        /// 弹出窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // The tree is rebuilt first so that it reflects saved changes before the returned
            // trust ID is selected; BindGrid then uses the selected node's CommandName to pick its
            // query.
            this.InitTreeMenu();
            this.HotProessTrustId = this.hdTrustID.Text;
            this.tvControlItem.SelectedNodeID = this.HotProessTrustId;
            this.BindGrid();
            // Cleared so a later close without saving does not reselect a stale ID.
            this.hdTrustID.Text = string.Empty;
        }
        #endregion

        /// <summary>
        /// 文本框文本改变事件，刷新树菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree using the current search text, project and print filters.
            this.InitTreeMenu();
        }
        #endregion

        #region 打印
        /// <summary>
        /// 打印事件-CH-11
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // The trust is marked printed before the report window opens, which hides Edit after
            // the next PageInfoLoad and blocks deletion. The report ID is passed with the trust ID
            // as its replace parameter.
            if (!string.IsNullOrEmpty(this.HotProessTrustId))
            {
                string reportName = "15";
                var TrustInfo = HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(HotProessTrustId);
                if (TrustInfo!=null)
                {
                    TrustInfo.IsPrint = true;
                    HJGL_CH_HotProessTrustService.UpdateCH_HotProessTrust(TrustInfo);
                    this.cbIsPrint.Checked = true;
                }
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", reportName, this.HotProessTrustId, string.Empty, "打印 - ")));
            }
            else
            {
                ShowNotify("请选择热处理委托记录！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 打印事件-CH-11-2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrintNew_Click(object sender, EventArgs e)
        {
            // Same steps as btnPrint_Click, but it opens a different report ID with the same trust
            // parameter.
            if (!string.IsNullOrEmpty(this.HotProessTrustId))
            {
                string reportName = "500";
                var TrustInfo = HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(HotProessTrustId);
                if (TrustInfo != null)
                {
                    TrustInfo.IsPrint = true;
                    HJGL_CH_HotProessTrustService.UpdateCH_HotProessTrust(TrustInfo);
                    this.cbIsPrint.Checked = true;
                }
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", reportName, this.HotProessTrustId, string.Empty, "打印 - ")));
            }
            else
            {
                ShowNotify("请选择热处理委托记录！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        ///热处理方法
        /// </summary>
        /// <param name="ProessTypes"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object ProessTypes)
        {
            // Null input gives an empty string; any other value is converted by its string form
            // through the service.
            string actionType = string.Empty;
            if (ProessTypes != null)
            {
                actionType = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return actionType;
        }
        #endregion        
        /// <summary>
        /// 是否打印点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
             // Saves the checkbox state only for a trust node with a matching record. Unchecking
             // clears IsPrint, so edit and delete become possible again; the tree colours change
             // only on the next rebuild.
             if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C13DBFD6-FC8C-4E20-83D6-B9882AD76BB2", "是否打印勾选"))
            {
                if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "委托单号")
                {
                    var TrustInfo = HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(HotProessTrustId);
                    if(TrustInfo!=null)
                    {
                        if (this.cbIsPrint.Checked)
                        {
                            TrustInfo.IsPrint = true;
                        }
                        else
                        {
                            TrustInfo.IsPrint = false;
                        }
                        HJGL_CH_HotProessTrustService.UpdateCH_HotProessTrust(TrustInfo);
                    }
                }
            }
        }

        protected void rblPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree with the new print filter and clears the header labels; the grid
            // keeps its rows until a node is clicked.
            this.InitTreeMenu();
            SetTextTemp();
        }
    }
}
