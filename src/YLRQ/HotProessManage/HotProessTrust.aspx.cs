/*
 * A FineUI page for browsing and maintaining heat-treatment trust records. The left tree lists the
 * user's projects, with each project's trust records as child nodes, filtered by the search text
 * and the printed/unprinted radio list. Selecting a node stores its id in the ViewState-backed
 * HotProessTrustId. BindGrid and PageInfoLoad read that id to fill the header labels, show or hide
 * the buttons, and load trust items from PV_View_CH_HotProessTrustItem. New and Edit open an edit
 * page in Window1, whose close handler reads the id back from hdTrustID. Delete clears weld
 * results, then removes the result, item and trust rows.
 */
using BLL;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.YLRQ.HotProessManage
{
    /// <summary>
    /// Page class. Only HotProessTrustId is kept across postbacks by this code, in ViewState; the
    /// protected fields are the markup's controls.
    /// </summary>
    public class HotProessTrust : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Panel panelLeftRegion;
        protected Toolbar Toolbar1;
        protected TextBox txtSearchNo;
        protected Toolbar Toolbar5;
        /// <summary>
        /// Project drop-down box with a project grid inside it; when it has values, InitTreeMenu
        /// shows only those projects.
        /// </summary>
        protected DropDownBox drpProject;
        protected Grid GridProject;
        protected Toolbar Toolbar4;
        /// <summary>
        /// Print filter. "2" shows all trusts, "1" only printed ones and "0" unprinted ones
        /// (IsPrint null or false), in both InitTreeMenu and tvControlItem_NodeExpand.
        /// </summary>
        protected RadioButtonList rblPrint;
        protected Tree tvControlItem;
        protected Panel panelCenterRegion;
        protected Toolbar Toolbar2;
        /// <summary>
        /// Window1 writes the saved trust id into this hidden field, through GetSaveStateReference;
        /// Window1_Close reads it and then empties it.
        /// </summary>
        protected HiddenField hdTrustID;
        protected ToolbarFill ToolbarFill1;
        protected Button btnNew;
        protected Button btnEdit;
        protected Button btnDelete;
        protected Button btnPrint;
        protected Form SimpleForm1;
        protected Label txtProjectName;
        /// <summary>
        /// Changing this box writes IsPrint to the selected trust at once, in
        /// cbIsPrint_CheckedChanged.
        /// </summary>
        protected CheckBox cbIsPrint;
        protected Label txtHotProessTrustCode;
        protected Label drpCH_TrustUnit;
        protected Label txtConstructionNo;
        protected Label drpCH_TrustMan;
        protected Grid Grid1;
        protected Toolbar Toolbar3;
        protected DropDownList drpProessTypes;
        protected TextBox txtWeldingCode;
        protected ToolbarFill ToolbarFill2;
        protected System.Web.UI.WebControls.Label Label8;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;
        protected Window Window1;

        /// <summary>
        /// 唯一码
        /// </summary>
        public string HotProessTrustId
        {
            // Returns null until something is stored, because a missing ViewState key reads as
            // null; Page_Load stores an empty string on the first request.
            get
            {
                return (string)ViewState["HotProessTrustId"];
            }
            set
            {
                ViewState["HotProessTrustId"] = value;
            }
        }

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request. Postbacks rely on ViewState and the controls' own
            // state.
            if (!IsPostBack)
            {
                // Starts the page-size list on the grid's current size, so
                // ddlPageSize_SelectedIndexChanged begins from a matching value.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                this.drpProessTypes.DataTextField = "Name";
                this.drpProessTypes.DataValueField = "Id";
                // Binds the process types by Id/Name, then Funs.FineUIPleaseSelect adds the
                // placeholder item. BindGrid treats a selected value of the string "null" as no
                // filter.
                this.drpProessTypes.DataSource = BLL.HJGL_PW_JointInfoService.GetProessTypes();
                this.drpProessTypes.DataBind();
                Funs.FineUIPleaseSelect(this.drpProessTypes);

                // Fills the project drop-down before InitTreeMenu runs, because InitTreeMenu reads
                // drpProject.Values to limit the projects.
                this.BridProjectGrid();
                this.HotProessTrustId = string.Empty;
                this.InitTreeMenu();
            }
        }

        public void BridProjectGrid()
        {
            // Lists the projects for the current user, passing the same "2" argument that the
            // tree's project query uses.
            GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            GridProject.DataBind();
            // Preselects the user's login project.
            drpProject.Value = this.CurrUser.LoginProjectId;
        }

        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree for the new project choice, then selects the node whose id equals
            // the drop-down value. A project node carries CommandName "项目名称", so BindGrid then
            // queries that project's items.
            this.InitTreeMenu();
            this.tvControlItem.SelectedNodeID = drpProject.Value;
            this.BindGrid();
        }

        #region 加载树
        /// <summary>
        /// 加载树
        /// </summary>
        private void InitTreeMenu()
        {
            // Drops all earlier nodes, so each call builds the tree from scratch.
            tvControlItem.Nodes.Clear();
            // Root node with id "0" and no CommandName. Selecting it sends BindGrid to its last
            // branch, which covers every project id in the user's id string.
            TreeNode rootNode = new TreeNode
            {
                Text = "项目",
                NodeID = "0",
                Expanded = true,
                ToolTip = "红色表示施工号下存在未打印的热处理委托记录",
                EnableClickEvent = true
            };
            tvControlItem.Nodes.Add(rootNode);

            // Project list for the tree. This uses GetOnProjectListByUserId, while the drop-down
            // grid uses GetYlrqProjectListByUserId.
            List<Model.Base_Project> projectList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "2");

            // An empty drop-down selection keeps every project from the list.
            if (this.drpProject.Values.Length > 0)
            {
                projectList = projectList.Where(x => this.drpProject.Values.Contains(x.ProjectId)).ToList();
            }
            // If rblPrint holds none of "2", "1" or "0", the list stays empty, so no project turns
            // red and no child nodes are added.
            List<Model.PV_CH_HotProessTrust> trustList = new List<Model.PV_CH_HotProessTrust>();
            if (this.rblPrint.SelectedValue == "2")
            {
                // Loads matching trusts for all projects in one query, matching the trimmed search
                // text as a substring of the code. Rows are matched to projects in memory below.
                trustList = Funs.DB.PV_CH_HotProessTrust.Where(p => p.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim())).ToList();
            }
            else if (this.rblPrint.SelectedValue == "1")
            {
                trustList = Funs.DB.PV_CH_HotProessTrust.Where(p => p.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && p.IsPrint == true).ToList();
            }
            else if (this.rblPrint.SelectedValue == "0")
            {
                trustList = Funs.DB.PV_CH_HotProessTrust.Where(p => p.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && (p.IsPrint == null || p.IsPrint == false)).ToList();
            }

            foreach (Model.Base_Project project in projectList)
            {
                TreeNode treeNodeProject = new TreeNode
                {
                    NodeID = project.ProjectId
                };
                // Colours a project red when trustList has any unprinted trust for it. Under
                // filter "1" only printed trusts are loaded, so no project turns red.
                if (trustList.Where(x => x.ProjectId == project.ProjectId && (x.IsPrint == null || x.IsPrint == false)).Count() > 0)
                {
                    // Node text is "ProjectCode,EquipmentName,ProductNum", wrapped in a font tag
                    // when red.
                    treeNodeProject.Text = "<font color='#FF7575'>" + project.ProjectCode + ","+ project.EquipmentName + "," + project.ProductNum + "</font>";
                }
                else
                {
                    treeNodeProject.Text = project.ProjectCode + "," + project.EquipmentName + "," + project.ProductNum;
                }
               
                treeNodeProject.ToolTip = project.ProjectName;
                treeNodeProject.CommandName = "项目名称";
                treeNodeProject.EnableClickEvent = true;
                treeNodeProject.EnableExpandEvent = true;
                rootNode.Nodes.Add(treeNodeProject);
                // With search text, matching trusts are attached now and the project node is
                // expanded. Without it, a single "temp" placeholder gives the node an expand
                // arrow, and tvControlItem_NodeExpand replaces it on first expand.
                if (!string.IsNullOrEmpty(this.txtSearchNo.Text.Trim()))
                {
                    // Newest first here. tvControlItem_NodeExpand orders the same records oldest
                    // first.
                    var treeNodechildren = trustList.Where(x => x.ProjectId == project.ProjectId).OrderByDescending(x => x.CreateDate).ToList();
                    if (treeNodechildren.Count > 0)
                    {
                        treeNodeProject.Expanded = true;
                        this.BindNodes(treeNodeProject, treeNodechildren);
                    }
                }
                else
                {
                    TreeNode nodeTemp = new TreeNode
                    {
                        NodeID = "temp",
                        Text = "正在加载..."
                    };
                    treeNodeProject.Nodes.Add(nodeTemp);
                }
            }
        }
        /// <summary>
        /// 展开树节点
        /// </summary>
        /// <param name="node"></param>
        private void BindNodes(TreeNode node, List<Model.PV_CH_HotProessTrust> trustList)
        {
            // Each trust becomes a leaf node; unprinted ones are shown in red.
            foreach (Model.PV_CH_HotProessTrust hot in  trustList)
            {
                TreeNode ChildNode = new TreeNode();
                if (hot.IsPrint == true)
                {
                    ChildNode.Text = hot.HotProessTrustCode;
                }
                else
                {
                    ChildNode.Text = "<font color='#FF7575'>" + hot.HotProessTrustCode + "</font>";
                }

                // The node id is the trust id, which tvControlItem_NodeCommand copies into
                // HotProessTrustId.
                ChildNode.NodeID = hot.HotProessTrustId;
                ChildNode.ToolTip = hot.HotProessTrustCode;
                // BindGrid, btnNew_Click and cbIsPrint_CheckedChanged all test this CommandName to
                // tell trust nodes from project nodes.
                ChildNode.CommandName = "委托单号";
                ChildNode.EnableClickEvent = true;
                node.Nodes.Add(ChildNode);
            }
        }
        /// <summary>
        /// 树展开时加载子节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            // Clears the placeholder and any children from an earlier expand, so expanding again
            // does not duplicate nodes.
            if (e.Node.Nodes != null)
            {
                e.Node.Nodes.Clear();
            }
            List<Model.PV_CH_HotProessTrust> trustList = new List<Model.PV_CH_HotProessTrust>();
            // Same three print filters and search text as InitTreeMenu, narrowed to the expanded
            // project and sorted by CreateDate ascending.
            if (this.rblPrint.SelectedValue == "2")
            {
                trustList = Funs.DB.PV_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && x.ProjectId == e.Node.NodeID).OrderBy(p => p.CreateDate).ToList();
            }
            else if (this.rblPrint.SelectedValue == "1")
            {
                trustList = Funs.DB.PV_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && x.ProjectId == e.Node.NodeID && x.IsPrint == true).OrderBy(p => p.CreateDate).ToList();
            }
            else if (this.rblPrint.SelectedValue == "0")
            {
                trustList = Funs.DB.PV_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && x.ProjectId == e.Node.NodeID && (x.IsPrint == null || x.IsPrint == false)).OrderBy(p => p.CreateDate).ToList();
            }
            this.BindNodes(e.Node, trustList);
        }
        /// <summary>
        /// 选择树节点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // For a project node this stores the project id, and for the root "0". PageInfoLoad
            // then finds no trust with that id and keeps Edit, Delete and Print hidden.
            this.HotProessTrustId = this.tvControlItem.SelectedNodeID;
            this.BindGrid();
        }
        #endregion

        #region BindGrid
        /// <summary>
        /// BindGrid
        /// </summary>
        private void BindGrid()
        {
            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Header labels are cleared and buttons re-hidden before the node check. With no
            // selected node, the grid is left as it was while the header is still reset.
            this.SetTextTemp();
            this.PageInfoLoad();
            // One string holding the user's project ids, used by the CHARINDEX test in the last
            // branch.
            string currUserLoginProjectIds = BLL.Base_ProjectService.GetStrOnProjectIds(CurrUser.UserId, "2");

            if (this.tvControlItem.SelectedNode != null)
            {
                //委托单号
                if (this.tvControlItem.SelectedNode.CommandName == "委托单号")
                {
                    strSql = "SELECT * FROM dbo.PV_View_CH_HotProessTrustItem AS Trust WHERE Trust.ProjectId= @ProjectId AND Trust.HotProessTrustId=@HotProessTrustId";
                    // Takes the project id from the trust record itself and falls back to the
                    // login project when no trust has that id.
                    Model.PV_CH_HotProessTrust projectIdStr = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(e => e.HotProessTrustId == this.HotProessTrustId);
                    listStr.Add(new SqlParameter("@ProjectId", (projectIdStr != null ? projectIdStr.ProjectId : this.CurrUser.LoginProjectId)));
                    //已选择的热处理委托ID
                    listStr.Add(new SqlParameter("@HotProessTrustId", this.HotProessTrustId));
                }
                else if (this.tvControlItem.SelectedNode.CommandName == "项目名称")
                {
                    strSql = "SELECT * FROM dbo.PV_View_CH_HotProessTrustItem AS Trust WHERE Trust.ProjectId= @ProjectId and Trust.HotProessTrustId is not null";
                    //项目Id
                    listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
                }
                else
                {
                    // Root or other node: matches rows whose ProjectId occurs as a substring of
                    // the id string from GetStrOnProjectIds.
                    strSql = "SELECT * FROM dbo.PV_View_CH_HotProessTrustItem AS Trust WHERE Trust.HotProessTrustId is not null AND CHARINDEX(Trust.ProjectId,@ProjectId)>0";
                    listStr.Add(new SqlParameter("@ProjectId", currUserLoginProjectIds));
                }

				// These two optional filters are appended after whichever branch built the base
				// query.
				if (this.drpProessTypes.SelectedValue != "null")
				{
					strSql += " and Trust.ProessTypes=@ProessTypes ";
					listStr.Add(new SqlParameter("@ProessTypes", this.drpProessTypes.SelectedValue));
				}
				if (!string.IsNullOrEmpty(this.txtWeldingCode.Text.Trim()))
				{
					// The pattern is built in SQL around a parameter, so the typed text is sent as
					// a value. Any % or _ in it still act as LIKE wildcards.
					strSql += " and Trust.WeldingCode like '%'+@WeldingCode+'%' ";
					listStr.Add(new SqlParameter("@WeldingCode", this.txtWeldingCode.Text.Trim()));
				}

				SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                // RecordCount takes the full row count before the page is cut out, so the pager
                // sees the total. GetPagedDataTable then returns the current page's rows from the
                // full table.
                Grid1.RecordCount = tb.Rows.Count;
                DataTable table = this.GetPagedDataTable(Grid1, tb);
                Grid1.DataSource = table;
                Grid1.DataBind();
            }
        }
        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Text-change handler that re-runs the grid query with the current filters.
            this.BindGrid();
        }

        #endregion

        #region 页面数据加载
        private void PageInfoLoad()
        {
            // Hidden first and re-shown only when HotProessTrustId names an existing trust.
            this.btnEdit.Hidden = true;
            this.btnDelete.Hidden = true;
            this.btnPrint.Hidden = true;
            Model.PV_CH_HotProessTrust trust = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(e => e.HotProessTrustId == this.HotProessTrustId);
            if (trust != null)
            {
                this.txtHotProessTrustCode.Text = trust.HotProessTrustCode;
                //委托单位
                if (!string.IsNullOrEmpty(trust.TrustUnitId))
                {
                    Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(trust.TrustUnitId);
                    if (unit != null)
                    {
                        // If the unit is not found, the label keeps the empty text set by
                        // SetTextTemp; BindGrid always calls SetTextTemp first.
                        this.drpCH_TrustUnit.Text = unit.UnitName;
                    }
                }
                this.txtProjectName.Text = trust.ProjectName;
                this.txtConstructionNo.Text = trust.ConstructionNo;
                //制单人
                if (!string.IsNullOrEmpty(trust.TrstManId))
                {
                    Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(trust.TrstManId);
                    if (user != null)
                    {
                        this.drpCH_TrustMan.Text = user.UserName;
                    }
                }
                // Printed trusts cannot be edited: Edit is hidden again, while Print and Delete
                // stay visible. btnDelete_Click refuses printed trusts on its own.
                this.btnEdit.Hidden = false;
                if (trust.IsPrint == true)
                {
                    this.cbIsPrint.Checked = true;
                    this.btnEdit.Hidden = true;
                }
                else
                {
                    this.cbIsPrint.Checked = false;
                }
                this.btnPrint.Hidden = false;
                this.cbIsPrint.Hidden = false;
                this.btnDelete.Hidden = false;
            }
        }
        /// <summary>
        /// Resets only the header labels and the print box; button visibility is left to
        /// PageInfoLoad.
        /// </summary>
        private void SetTextTemp()
        {
            this.txtHotProessTrustCode.Text = string.Empty;
            this.drpCH_TrustUnit.Text = string.Empty;
            this.txtProjectName.Text = string.Empty;
            this.txtConstructionNo.Text = string.Empty;
            this.drpCH_TrustMan.Text = string.Empty;
            this.cbIsPrint.Checked = false;
        }
        #endregion

        #region 分页、排序、关闭弹出窗口
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging and sorting both re-run the whole query through BindGrid.
            this.BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Parses the chosen size and rebinds, so the page is recut at the new size.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 增删改操作 
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // The permission check uses the login project, not the project selected in the tree.
            // The same id string is used by New, Edit and Delete.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1DEBBAB0-FB77-4753-8481-5F51BDFB0874", "增加"))
            {
                // A project node must be selected; a trust node or the root gets the warning.
                if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "项目名称")
                {
                    this.SetTextTemp();
                    // Passes an empty trust id and the selected project id to the edit page.
                    string url = String.Format("HotProessTrustEdit.aspx?HotProessTrustId={0}&ProjectId={1}",
                      string.Empty, this.tvControlItem.SelectedNodeID, "新增 - ");
                    // Binds Window1's saved state to hdTrustID before showing the window, so
                    // Window1_Close can read the id the edit page returns.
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

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1DEBBAB0-FB77-4753-8481-5F51BDFB0874", "编辑"))
            {
                // Re-reads the trust, because the stored id may be a project id or may point to a
                // trust that no longer exists.
                Model.PV_CH_HotProessTrust trust = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(p => p.HotProessTrustId == this.HotProessTrustId);
                if (trust != null)
                {
                    string window = String.Format("HotProessTrustEdit.aspx?HotProessTrustId={0}", this.HotProessTrustId, "编辑 - ");
                    PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdTrustID.ClientID) + Window1.GetShowReference(window));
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

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1DEBBAB0-FB77-4753-8481-5F51BDFB0874", "删除"))
            {
                Model.PV_CH_HotProessTrust trust = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(p => p.HotProessTrustId == this.HotProessTrustId);
                if (trust != null)
                {
                    // Printed trusts are refused before anything is changed.
                    if (trust.IsPrint == true)
                    {
                        ShowNotify("热处理委托已打印，无法删除！", MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        // Deferred query over this trust's result rows. It is used both to find
                        // the welds and, below, for the delete.
                        var result = Funs.DB.PV_CH_HotProessResult.Where(x => x.HotProessTrustId == this.HotProessTrustId);
                        if (result != null)
                        {
                            // Maps each distinct HotId to welds through
                            // PV_View_HotWeldInformation.
                            var hotIds = result.Select(p => p.HotId).Distinct();
                            var hotWeldList = Funs.DB.PV_View_HotWeldInformation.Where(p => hotIds.Contains(p.HotId)).ToList();
                            if (hotWeldList.Count > 0)
                            {
                                // Clears HotResultDate and HotProessResultOK on each linked weld.
                                // Each SubmitChanges commits a weld on its own, before the rows
                                // below are deleted.
                                List<string> weldIds = hotWeldList.ConvertAll(p => p.WeldingId);
                                var weldInfos = Funs.DB.PV_WeldInformation.Where(p => weldIds.Contains(p.WeldingId));
                                foreach (string itemId in weldIds)
                                {
                                    var weldInfo = weldInfos.FirstOrDefault(p => p.WeldingId == itemId);
                                    if (weldInfo != null)
                                    {
                                        weldInfo.HotResultDate = null;
                                        weldInfo.HotProessResultOK = null;
                                        Funs.DB.SubmitChanges();
                                    }
                                }
                            }
                        }

                        //删除热处理报告明细
                        Funs.DB.PV_CH_HotProessResult.DeleteAllOnSubmit(result);

                        //删除热处理委托
                        var trustItem = Funs.DB.PV_CH_HotProessTrustItem.Where(x => x.HotProessTrustId == HotProessTrustId);
                        // Deletes the trust items and the trust, together with the queued result
                        // rows, in the SubmitChanges that follows.
                        if (trustItem != null)
                        {
                            Funs.DB.PV_CH_HotProessTrustItem.DeleteAllOnSubmit(trustItem);
                        }
                        Funs.DB.PV_CH_HotProessTrust.DeleteOnSubmit(trust);
                        Funs.DB.SubmitChanges();

                        Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                        // Rebuilds the tree and empties the header and grid directly.
                        // HotProessTrustId still holds the deleted id.
                        this.InitTreeMenu();

                        this.SetTextTemp();
                        this.Grid1.DataSource = null;
                        this.Grid1.DataBind();
                    }

                }
                else
                {
                    ShowNotify("请选择要删除的热处理委托记录！", MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebuilds the tree first, then copies the id returned by the edit window, selects
            // that node and reloads the grid. The hidden field is emptied last, ready for the next
            // window.
            this.InitTreeMenu();
            this.HotProessTrustId = this.hdTrustID.Text;
            this.tvControlItem.SelectedNodeID = HotProessTrustId;
            this.BindGrid();
            this.hdTrustID.Text = string.Empty;
        }
        #endregion

        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree with the current search text and filters.
            this.InitTreeMenu();
        }

        /// <summary>
        ///是否打印checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Acts only when a trust node is selected. The tree is not rebuilt here, so node
            // colours change on the next rebuild.
            if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "委托单号")
            {
                Model.PV_CH_HotProessTrust trust = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(p => p.HotProessTrustId == this.HotProessTrustId);
                if (trust != null)
                {
                    if (cbIsPrint.Checked)
                    {
                        trust.IsPrint = true;
                    }
                    else
                    {
                        trust.IsPrint = false;
                    }
                    Funs.DB.SubmitChanges();
                }
            }
        }

        #region 左侧树加载条件筛选
        /// <summary>
        /// 筛选条件（已打印，未打印）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rblPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree under the new print filter and clears the header; the grid keeps
            // its rows.
            InitTreeMenu();
            SetTextTemp();
        }
        #endregion 


        #region 导出成Execl
        /// <summary>
        /// 创建新的行并设置行格式
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="hssfworkbook"></param>
        /// <param name="sRows"></param>
        /// <param name="eRows"></param>
        /// <param name="style">style格式</param>
        /// <param name="cStart">创建行的起始列</param>
        /// <param name="cEnd">创建行的结束列</param>
        /// <returns></returns>
        private NPOI.XSSF.UserModel.XSSFSheet ExcelCreateRow(NPOI.XSSF.UserModel.XSSFSheet ws, NPOI.XSSF.UserModel.XSSFWorkbook hssfworkbook, int sRows, int eRows, NPOI.SS.UserModel.ICellStyle style, int cStart, int cEnd)
        {
            // Creates rows sRows to eRows inclusive, at 21.8 points each. Every cell from cStart
            // to cEnd gets style. Each row then merges columns 1–2, 3–4, 5–7 and 8–9 whatever
            // cStart and cEnd are. For example, sRows 5 and eRows 7 give 3 rows and 12 merged
            // regions.
            NPOI.SS.Util.CellRangeAddress region;
            #region 创建行并合并
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                ws.GetRow(i).HeightInPoints = 21.8f;
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = style;
                }

                //添加合并区域
                region = new NPOI.SS.Util.CellRangeAddress(i, i, 1, 2);
                //合并指定的单元格
                ws.AddMergedRegion(region);
                region = new NPOI.SS.Util.CellRangeAddress(i, i, 3, 4);
                ws.AddMergedRegion(region);
                region = new NPOI.SS.Util.CellRangeAddress(i, i, 5, 7);
                ws.AddMergedRegion(region);
                region = new NPOI.SS.Util.CellRangeAddress(i, i, 8, 9);
                ws.AddMergedRegion(region);
            }
            #endregion
            return ws;
        }

        private NPOI.XSSF.UserModel.XSSFSheet ExcelCreateRowTitle(NPOI.XSSF.UserModel.XSSFSheet ws, NPOI.XSSF.UserModel.XSSFWorkbook hssfworkbook, NPOI.SS.UserModel.ICellStyle style, int sRows, int eRows, int cStart, int cEnd)
        {
            #region 创建行
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                // The first two rows are 25.5 points high, the next two 24 and the rest 21.8. For
                // sRows 0 and eRows 5, rows 0–1 get 25.5, rows 2–3 get 24 and rows 4–5 get 21.8.
                ws.GetRow(i).HeightInPoints = (i == sRows ? 25.5f : i == (sRows + 1) ? 25.5f : i == (sRows + 2) ? 24f : i == (sRows + 3) ? 24f : 21.8f);
                // Each column from cStart to cEnd gets a cell carrying style.
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).CreateCell(j).CellStyle = style;
                }
            }
            #endregion
            return ws;
        }
        #endregion

        #region 分页转换
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            // EndNum 0 returns the input table as it is; this test runs before the null check, so
            // a null table is returned too.
            if (EndNum == 0)
                return dt;

            if (dt == null)
                return new DataTable();

            // Copy followed by Clear gives an empty table with the same columns.
            DataTable newdt = dt.Copy();
            newdt.Clear();
            // A start at or past the last row returns the empty copy.
            if (StartNum >= dt.Rows.Count)
                return newdt;
            if (EndNum > dt.Rows.Count)
                EndNum = dt.Rows.Count;
            // StartNum is inclusive and EndNum exclusive. With 25 rows, StartNum 20 and EndNum 30,
            // EndNum is clamped to 25 and rows 20 to 24 are copied.
            for (int i = StartNum; i <= EndNum - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }
        #endregion

        #region 实体转list分页
        public static List<T> PageList<T>(List<T> list, out int total, int pageIndex = 1, int pageSize = 10)
        {
            total = 0;
            // pageIndex is 1-based; it is turned into a 0-based index here.
            pageIndex--;
            // A null or empty list returns an empty list with total 0.
            if (list == null || list.Count == 0)
                return new List<T>();

            total = list.Count;
            int tempSum = pageIndex * pageSize;
            // Shortens the last page. With 23 items, pageIndex 3 and pageSize 10, tempSum is 20
            // and pageSize becomes 3, so items 20 to 22 are returned. The requested page must
            // start within the list; otherwise the count goes negative and GetRange throws.
            if (tempSum + pageSize > list.Count)
            {
                pageSize = list.Count - tempSum;
            }
            return list.GetRange(tempSum, pageSize);
        }
        #endregion
        #endregion
        /// <summary>
        /// 转换 
        /// </summary>
        /// <param name="ProessTypes"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object ProessTypes)
        {
            // Returns an empty string for null. Any other value is passed as a string to
            // HJGL_PW_JointInfoService.ConvertProessTypes.
            string proessTypes = string.Empty;
            if (ProessTypes != null)
            {
                proessTypes = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }

            return proessTypes;
        }
    }
}
