/*
 * Serves a page that lists hardness-test commissions in a project tree and shows the welded items
 * of the chosen node in a paged grid, with create, edit, print-flag and delete actions.
 * InitTreeMenu builds a root, the user's projects and, depending on the search text, either the
 * matching commissions right away or a placeholder that tvControlItem_NodeExpand replaces on first
 * expand. Clicking a node stores its id in the ViewState-backed HardProessTrustId, and BindGrid
 * then picks one of three SQL queries by the node's CommandName, refills the header fields through
 * SetTextTemp and PageInfoLoad, and pages the rows in memory. Deleting a commission or a single
 * item unlinks the related hot-treatment results, clears weld hardness results and removes the
 * hardness rows through the shared Funs.DB context. Popup edits send the saved id back through
 * hdTrustID, which Window1_Close reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using BLL;
using FineUIPro.Web.common;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

namespace FineUIPro.Web.YLRQ.HardProessManage
{
    public partial class HardProessTrust : PageBase
    {
        #region 定义项
        /// <summary>
        /// 硬度委托Id
        /// </summary>
        public string HardProessTrustId
        {
            get
            {
                // The value is kept in ViewState, so it survives postbacks. It is null until first
                // assigned, which Page_Load does with an empty string on the first request.
                return (string)ViewState["HardProessTrustId"];
            }
            set
            {
                ViewState["HardProessTrustId"] = value;
            }
        }
        #endregion

        #region  页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request. On postbacks the tree and grid are rebuilt by
            // the event handlers instead.
            if (!IsPostBack)
            {
                // Copies the grid's configured PageSize into the dropdown so that both agree
                // before any data is bound.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BridProjectGrid();
                // Cleared before the tree is built, so lookups by this id match no commission
                // until a node is clicked.
                this.HardProessTrustId = string.Empty;              
                this.InitTreeMenu();//加载树
            }
        }

        /// <summary>
        /// 绑定项目列表
        /// </summary>
        public void BridProjectGrid()
        {
            // Uses the same "2" argument as the tree's project query. The dropdown then defaults
            // to the login project.
            this.GridProject.DataSource = Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            this.GridProject.DataBind();
            this.drpProject.Value = this.CurrUser.LoginProjectId;
        }

        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // The tree is rebuilt for the new project selection, and the project's node is then
            // selected so that BindGrid takes its project branch.
            InitTreeMenu();
            this.tvControlItem.SelectedNodeID = this.drpProject.Value;
            BindGrid();
        }
        /// <summary>
        /// 树形菜单
        /// </summary>
        private void InitTreeMenu()
        {
            // The whole tree is rebuilt on every call, so expanded commission nodes and the
            // previous selection are lost.
            tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            // The root carries no CommandName, so selecting it makes BindGrid use its default
            // branch across all of the user's projects.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            rootNode.ToolTip = "红色表示施工号下存在未打印的硬度委托记录";
            rootNode.EnableClickEvent = true;
            tvControlItem.Nodes.Add(rootNode);

            var projectList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "2");
            // When nothing is picked in drpProject, every project of the user is listed; otherwise
            // only the picked ones are.
            if (this.drpProject.Values.Length > 0)
            {
                projectList = projectList.Where(x => this.drpProject.Values.Contains(x.ProjectId)).ToList();
            }

            //获取硬度委托
            var trustListHard = new List<Model.PV_CH_HardProessTrust>();
            // rblPrint "2" means all, "1" printed only, "0" unprinted (IsPrint null or false).
            // Each query matches the search text as a substring of the code, so empty text matches
            // every code. Any other value leaves the list empty. Rows come from all projects and
            // are split per project below.
            if (rblPrint.SelectedValue == "2")
            {
                trustListHard = (from x in Funs.DB.PV_CH_HardProessTrust
                                 where x.HardProessTrustCode.Contains(txtSearchNo.Text.Trim())                               
                                 select x).ToList();
            }
            else if (rblPrint.SelectedValue == "1")
            {
                trustListHard = (from x in Funs.DB.PV_CH_HardProessTrust
                                 where x.HardProessTrustCode.Contains(txtSearchNo.Text.Trim()) && x.IsPrint == true
                                 select x).ToList();
            }
            else if (rblPrint.SelectedValue == "0")
            {
                trustListHard = (from x in Funs.DB.PV_CH_HardProessTrust
                                 where x.HardProessTrustCode.Contains(txtSearchNo.Text.Trim()) && (x.IsPrint == null || x.IsPrint == false)
                                 select x).ToList();
            }

            foreach (var item in projectList)
            {
                TreeNode proNode = new TreeNode();
                proNode.NodeID = item.ProjectId;
                // A project is shown in red when any fetched commission of it is unprinted. Under
                // filter "1" the list holds only printed rows, so no project turns red.
                if (trustListHard.Where(x => x.ProjectId == item.ProjectId && (x.IsPrint == null || x.IsPrint == false)).Count() > 0)
                {
                    proNode.Text = "<font color='#FF7575'>" + item.ProjectCode + "," + item.EquipmentName + "," + item.ProductNum + "</font>";
                }
                else
                {
                    proNode.Text = item.ProjectCode + "," + item.EquipmentName + "," + item.ProductNum + "";
                }
                proNode.ToolTip = item.ProjectName;
                proNode.CommandName = "项目名称";
                proNode.EnableClickEvent = true;
                proNode.EnableExpandEvent = true;
                rootNode.Nodes.Add(proNode);

                // With search text, the matches are attached at once, newest first, and the
                // project is expanded. A project with no match gets no children and no
                // placeholder.
                if (!string.IsNullOrEmpty(txtSearchNo.Text.Trim()))
                {//查询条件
                    var trustListProjectSearch = (from x in trustListHard where x.ProjectId == item.ProjectId orderby x.CreateDate descending select x).ToList();
                    if (trustListProjectSearch.Count > 0)
                    {
                        proNode.Expanded = true;
                        BindNodes(proNode, trustListProjectSearch);
                    }
                }
                else
                {
                    // The placeholder makes the node expandable; tvControlItem_NodeExpand swaps it
                    // for the real commissions when the node is expanded.
                    TreeNode tn = new TreeNode();
                    tn.NodeID = "temp";
                    tn.Text = "正在加载...";
                    proNode.Nodes.Add(tn);
                }
            }
        }

        /// <summary>
        ///  绑定树子节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="trustList"></param>
        private void BindNodes(TreeNode node, List<Model.PV_CH_HardProessTrust> trustList)
        {
            // Each commission becomes a child whose NodeID is the commission id and whose
            // CommandName "委托单号" is what BindGrid and cbIsPrint_CheckedChanged test for.
            foreach (var item in trustList)
            {
                TreeNode noChildNode = new TreeNode();
                // A null IsPrint counts as unprinted and is shown in red, the same as false.
                if (item.IsPrint == true)
                {
                    noChildNode.Text = item.HardProessTrustCode;
                }
                else
                {
                    noChildNode.Text = "<font color='#FF7575'>" + item.HardProessTrustCode + "</font>";
                }
                noChildNode.NodeID = item.HardProessTrustId;
                noChildNode.ToolTip = item.HardProessTrustCode;
                noChildNode.CommandName = "委托单号";
                noChildNode.EnableClickEvent = true;
                node.Nodes.Add(noChildNode);
            }
        }

        /// <summary>
        /// 点击节点展开时触发该事件并加载该节点下级节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            if (e.Node.Nodes != null)
            {
                // Removes the placeholder or earlier children so that expanding again does not
                // duplicate nodes.
                e.Node.Nodes.Clear();
            }

            var trustList = new List<Model.PV_CH_HardProessTrust>();
            // Uses the same three filters as InitTreeMenu but limited to the expanded project and
            // ordered oldest first, unlike the newest-first order used in search mode.
            if (rblPrint.SelectedValue == "2")
            {
                trustList = (from x in Funs.DB.PV_CH_HardProessTrust
                             where x.HardProessTrustCode.Contains(txtSearchNo.Text.Trim()) && x.ProjectId == e.Node.NodeID
                             orderby x.CreateDate
                             select x).ToList();
            }
            else if (rblPrint.SelectedValue == "1")
            {
                trustList = (from x in Funs.DB.PV_CH_HardProessTrust
                             where x.HardProessTrustCode.Contains(txtSearchNo.Text.Trim()) && x.ProjectId == e.Node.NodeID && x.IsPrint == true
                             orderby x.CreateDate
                             select x).ToList();
            }
            else if (rblPrint.SelectedValue == "0")
            {
                trustList = (from x in Funs.DB.PV_CH_HardProessTrust
                             where x.HardProessTrustCode.Contains(txtSearchNo.Text.Trim()) && x.ProjectId == e.Node.NodeID && (x.IsPrint == null || x.IsPrint == false)
                             orderby x.CreateDate
                             select x).ToList();
            }
            BindNodes(e.Node, trustList);
        }

        /// <summary>
        /// 点击节点时触发该事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // When a project node is clicked, SelectedNodeID is a project id, so HardProessTrustId
            // then holds a project id and the commission lookups by it normally find nothing.
            this.HardProessTrustId = this.tvControlItem.SelectedNodeID;
            BindGrid();
        }
        #endregion

        #region BindGrid 绑定Grid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The header fields are blanked first so that PageInfoLoad only has to fill them when
            // the current id resolves to a commission.
            this.SetTextTemp();
            this.PageInfoLoad();
            // A string of the user's project ids, used only by the default branch.
            var projectId = BLL.Base_ProjectService.GetStrOnProjectIds(this.CurrUser.UserId, "2");
            // With no selected node nothing is queried and the grid keeps whatever it last showed.
            if (this.tvControlItem.SelectedNode != null)
            {
                if (this.tvControlItem.SelectedNode.CommandName == "委托单号")
                {
                    strSql = @"SELECT * FROM dbo.PV_View_CH_HardProessTrustItem AS Trust WHERE Trust.ProjectId= @ProjectId AND Trust.HardProessTrustId=@HardProessTrustId and IsNeedHardTest=1";
                    var trust = Funs.DB.PV_CH_HardProessTrust.FirstOrDefault(e => e.HardProessTrustId == this.HardProessTrustId);
                    // The project comes from the commission itself and falls back to the login
                    // project if the commission no longer exists.
                    listStr.Add(new SqlParameter("@ProjectId", trust != null ? trust.ProjectId : this.CurrUser.LoginProjectId));
                    listStr.Add(new SqlParameter("@HardProessTrustId", this.HardProessTrustId));
                }
                else if (this.tvControlItem.SelectedNode.CommandName == "项目名称")
                {
                    // Shows every item of the project that is assigned to some commission and
                    // needs a hardness test.
                    strSql = @"SELECT * FROM dbo.PV_View_CH_HardProessTrustItem AS Trust WHERE Trust.ProjectId= @ProjectId and Trust.HardProessTrustId is not null and IsNeedHardTest=1";
                    //项目Id
                    listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
                }
                else
                {//默认显示项目下所有
                    // CHARINDEX keeps rows whose ProjectId occurs anywhere inside the id string.
                    // This is a text containment test, not a comparison against a list.
                    strSql = @"SELECT * FROM dbo.PV_View_CH_HardProessTrustItem AS Trust WHERE Trust.HardProessTrustId is not null AND CHARINDEX(Trust.ProjectId,@ProjectId)>0 and IsNeedHardTest=1";
                    listStr.Add(new SqlParameter("@ProjectId", projectId));
                }
                if (!string.IsNullOrEmpty(txtWeldingCode.Text.Trim()))
                {//焊口编号
                    // The weld code is passed as a parameter and wrapped in % wildcards inside
                    // SQL, so the text typed by the user becomes a substring match.
                    strSql += " and Trust.WeldingCode like '%'+@WeldingCode+'%' ";
                    listStr.Add(new SqlParameter("@WeldingCode", this.txtWeldingCode.Text.Trim()));
                }
                SqlParameter[] parameter = listStr.ToArray();
                DataTable source = SQLHelper.GetDataTableRunText(strSql, parameter);
                // All matching rows are loaded and RecordCount is set to their full count;
                // GetPagedDataTable then cuts out the current page, so every page change or sort
                // runs the full query again.
                Grid1.RecordCount = source.Rows.Count;
                DataTable tt = GetPagedDataTable(Grid1, source);
                Grid1.DataSource = tt;
                Grid1.DataBind();
            }
        }



        /// <summary>
        ///  搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Runs when the weld-code search text changes and filters the current node's rows.
            BindGrid();
        }
        #endregion

        #region 链接选择数据绑定PageInfoLoad
        /// <summary>
        /// 信息页面加载
        /// </summary>
        private void PageInfoLoad()
        {
            // The delete and print buttons stay hidden unless the current id resolves to a
            // commission. cbIsPrint is shown here but never hidden.
            this.btnDelete.Hidden = true;
            this.btnPrint.Hidden = true;
            Model.PV_CH_HardProessTrust trust = Funs.DB.PV_CH_HardProessTrust.FirstOrDefault(e => e.HardProessTrustId == this.HardProessTrustId);
            if (trust != null)
            {
                this.txtHardProessTrustCode.Text = trust.HardProessTrustCode;
                // If the unit or user lookup fails, the field keeps the empty value that
                // SetTextTemp set in BindGrid.
                if (!string.IsNullOrEmpty(trust.TrustUnitId))
                {
                    Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(trust.TrustUnitId);
                    if (unit != null)
                    {
                        this.drpCH_TrustUnit.Text = unit.UnitName;
                    }
                }

                this.txtProjectName.Text = trust.ProjectName;
                this.txtConstructionNo.Text = trust.ConstructionNo;
                if (!string.IsNullOrEmpty(trust.TrstManId))
                {
                    Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(trust.TrstManId);
                    if (user != null)
                    {
                        this.drpCH_TrustMan.Text = user.UserName;
                    }
                }              
                // A null IsPrint shows as unchecked.
                if (trust.IsPrint==true)
                {
                    this.cbIsPrint.Checked = true;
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
        /// 清空文本框
        /// </summary>
        private void SetTextTemp()
        {
            // Resets the header fields and the print flag. It is called before the fields are
            // refilled and whenever the tree filter changes.
            this.txtHardProessTrustCode.Text = string.Empty;
            this.drpCH_TrustUnit.Text = string.Empty;
            this.txtProjectName.Text = string.Empty;
            this.txtConstructionNo.Text = string.Empty;
            this.drpCH_TrustMan.Text = string.Empty;
            this.cbIsPrint.Checked = false;
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Rebinds from a fresh query so that the rows for the new page index are cut out.
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Rebinds from a fresh query after the sort changes.
            BindGrid();
        }

        /// <summary>
        /// 改变页显示数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is applied to the grid before rebinding so that GetPagedDataTable uses
            // it.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        #endregion

        #region 新增、编辑、删除
        /// <summary>
        /// 增加按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // The permission is checked against a fixed menu id and the button name. Edit and
            // delete use the same menu id with their own button names.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "678E1DC5-F7C8-475B-936D-CC331F5530B5", "增加"))
            {
                // Creating a commission requires a project node; its id goes to the popup as
                // ProjectId, and the empty HardProessTrustId marks a new record.
                if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "项目名称")
                {
                    this.SetTextTemp();
                    string url = String.Format("HardProessTrustEdit.aspx?HardProessTrustId={0}&ProjectId={1}", string.Empty, this.tvControlItem.SelectedNodeID, "新增 - ");
                    // The save-state reference lets the popup write the saved id into hdTrustID,
                    // which Window1_Close reads afterwards.
                    PageContext.RegisterStartupScript((Window1.GetSaveStateReference(hdTrustID.ClientID)) + (Window1.GetShowReference(url)));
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

        /// <summary>
        /// 编辑按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "678E1DC5-F7C8-475B-936D-CC331F5530B5", "编辑"))
            {
                // Editing needs the current id to resolve to an existing commission, so it fails
                // when a project node was clicked last.
                var trust = Funs.DB.PV_CH_HardProessTrust.FirstOrDefault(p => p.HardProessTrustId == this.HardProessTrustId);
                if (trust != null)
                {
                    string url = String.Format("HardProessTrustEdit.aspx?HardProessTrustId={0}", this.HardProessTrustId, "编辑 - ");
                    PageContext.RegisterStartupScript((Window1.GetSaveStateReference(hdTrustID.ClientID)) + (Window1.GetShowReference(url)));
                }
                else
                {
                    ShowNotify("请选择要修改的硬度委托记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }



        /// <summary>
        /// 删除按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "678E1DC5-F7C8-475B-936D-CC331F5530B5", "删除"))
            {
                var trustManage = Funs.DB.PV_CH_HardProessTrust.FirstOrDefault(p => p.HardProessTrustId == this.HardProessTrustId);
                if (trustManage != null)
                {
                    // A printed commission cannot be deleted until cbIsPrint is unchecked.
                    if (trustManage.IsPrint==true)
                    {
                        ShowNotify("硬度委托已打印，无法删除！", MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // Hot-treatment results linked to this commission are unlinked: the
                        // hardness-test flag is set false and the link and completion date are
                        // cleared, with each row saved as it changes.
                        var trustItem = Funs.DB.PV_CH_HotProessResult.Where(p => p.HardProessTrustId == trustManage.HardProessTrustId);
                        if (trustItem.Count() > 0)
                        {
                            foreach (var item in trustItem)
                            {
                                item.IsNeedHardTest = false;
                                item.HardProessTrustId = null;
                                item.CompleteDate = null;
                                Funs.DB.SubmitChanges();
                            }
                        }
                        // Weld records reached through PV_View_HotWeldInformation by the HotIds of
                        // the hardness results get their hardness result date and OK flag cleared.
                        var itemResult = Funs.DB.PV_CH_HardProessResult.Where(x => x.HardProessTrustId == this.HardProessTrustId);
                        if (itemResult != null)
                        {
                            var hotids = itemResult.Select(p => p.HotId).Distinct();
                            var ww= Funs.DB.PV_View_HotWeldInformation.Where(p => hotids.Contains(p.HotId));
                            var weldIds = ww.Select(p => p.WeldingId).ToList();
                            var weldInformations = Funs.DB.PV_WeldInformation.Where(p => weldIds.Contains(p.WeldingId)).ToList();
                            foreach (var itemId in weldIds)
                            {
                                var weldInformation = weldInformations.FirstOrDefault(p => p.WeldingId == itemId);
                                if (weldInformation != null)
                                {                                   
                                    weldInformation.HardResultDate = null;
                                    weldInformation.HardProessResultOK = null;
                                    Funs.DB.SubmitChanges();
                                }
                            }
                        }
                        // The result rows, items and the commission itself are queued and then
                        // removed together by the SubmitChanges that follows.
                        Funs.DB.PV_CH_HardProessResult.DeleteAllOnSubmit(itemResult);
                        var itemProess = Funs.DB.PV_HardProessItem.Where(x => x.HardProessTrustId == this.HardProessTrustId);
                        if (itemProess != null)
                        {
                            Funs.DB.PV_HardProessItem.DeleteAllOnSubmit(itemProess);
                        }




                        Funs.DB.PV_CH_HardProessTrust.DeleteOnSubmit(trustManage);
                        Funs.DB.SubmitChanges();
                        Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                        // After the delete the tree is rebuilt and the grid emptied.
                        // HardProessTrustId still holds the deleted id, so later lookups by it
                        // find nothing.
                        this.InitTreeMenu();
                        this.SetTextTemp();
                        Grid1.DataSource = null;
                        Grid1.DataBind();
                    }
                }
                else
                {
                    ShowNotify("请选择要删除的硬度委托记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.InitTreeMenu();
            // hdTrustID carries the id written by the popup. It is cleared afterwards so that a
            // later close without a save does not reuse an old id.
            this.HardProessTrustId = this.hdTrustID.Text;
            this.tvControlItem.SelectedNodeID = this.HardProessTrustId;
            this.BindGrid();
            this.hdTrustID.Text = string.Empty;
        }

        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree when the commission-code search text changes, which switches
            // between the search mode and the lazy-loading mode.
            this.InitTreeMenu();
        }

        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Only a selected commission node is updated. The new print state is saved directly,
            // and the tree colour changes only on its next rebuild.
            if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "委托单号")
            {
                Model.PV_CH_HardProessTrust trust = Funs.DB.PV_CH_HardProessTrust.FirstOrDefault(p => p.HardProessTrustId == this.HardProessTrustId);
                if (trust != null)
                {
                    trust.IsPrint = this.cbIsPrint.Checked;
                    Funs.DB.SubmitChanges();
                }
            }
        }
        #endregion

        protected void rblPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A filter change rebuilds the tree and blanks the header, but it does not rebind the
            // grid.
            this.InitTreeMenu();
            SetTextTemp();
        }

        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // At least one row must be selected, but the delete below acts on the row of the
            // clicked command, e.RowIndex.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
                return;
            }
            if (e.CommandName == "Delete")
            {
                // The first data key of the row is taken as the hardness item id.
                string hardProessItemId = Grid1.DataKeys[e.RowIndex][0].ToString();
                var itemProessItem = Funs.DB.PV_HardProessItem.FirstOrDefault(x => x.HardProessItemId == hardProessItemId);
                if (itemProessItem != null)
                {                    
                    Funs.DB.PV_HardProessItem.DeleteOnSubmit(itemProessItem);
                    // At most one hardness result per item is removed. The linked hot-treatment
                    // result is unlinked the same way btnDelete_Click does, and all of it is
                    // committed in one SubmitChanges.
                    var itemResult = Funs.DB.PV_CH_HardProessResult.FirstOrDefault(p => p.HardProessItemId == hardProessItemId);
                    if (itemResult != null)
                    {
                        Funs.DB.PV_CH_HardProessResult.DeleteOnSubmit(itemResult);
                    }
                    var hotProject = Funs.DB.PV_CH_HotProessResult.FirstOrDefault(p => p.HotProessTrustItemId == itemProessItem.HotProessTrustItemId);
                    if (hotProject != null)
                    {
                        hotProject.IsNeedHardTest = false;
                        hotProject.HardProessTrustId = null;
                        hotProject.CompleteDate = null;
                    }
                    Funs.DB.SubmitChanges();
                    BindGrid();
                    Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                }
            }
        }





        #region Excel导出
        #region Excel办理
        /// <summary>
        /// ExcelCreateRow
        /// </summary>
        /// <param name="ws">XSSFSheet</param>
        /// <param name="hssfworkbook">work</param>
        /// <param name="sRows">起始rows</param>
        /// <param name="eRows">截止rows</param>
        /// <returns></returns>
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd)
        {
            // Creates rows sRows to eRows inclusive at 21.8 points, styles cells cStart to cEnd,
            // and merges columns 1–2 and 5–6 on each row. For example, sRows 3 and eRows 5 give
            // three rows and six merged regions.
            for (int rows = sRows; rows <= eRows; rows++)
            {
                ws.CreateRow(rows);
                ws.GetRow(rows).HeightInPoints = 21.8f;

                for (int c = cStart; c <= cEnd; c++)
                {
                    ws.GetRow(rows).CreateCell(c);
                    ws.GetRow(rows).GetCell(c).CellStyle = style;
                }
                NPOI.SS.Util.CellRangeAddress region1 = new NPOI.SS.Util.CellRangeAddress(rows, rows, 1, 2);
                ws.AddMergedRegion(region1);

                NPOI.SS.Util.CellRangeAddress region2 = new NPOI.SS.Util.CellRangeAddress(rows, rows, 5, 6);
                ws.AddMergedRegion(region2);
            }
            return ws;
        }

        /// <summary>
        /// ExcelCreateRowTitle
        /// </summary>
        /// <param name="ws">XSSFSheet</param>
        /// <param name="hssfworkbook">work</param>
        /// <param name="sRows">起始rows</param>
        /// <param name="eRows">截止rows</param>
        /// <returns></returns>
        private XSSFSheet ExcelCreateRowTitle(XSSFSheet ws, XSSFWorkbook hssfworkbook, ICellStyle style, int sRows, int eRows, int cStart, int cEnd, float height = 21.8f)
        {
            // Works like ExcelCreateRow but without merging and with a caller-chosen row height
            // that defaults to 21.8 points.
            for (int rows = sRows; rows <= eRows; rows++)
            {
                ws.CreateRow(rows);
                ws.GetRow(rows).HeightInPoints = height;

                for (int c = cStart; c <= cEnd; c++)
                {
                    ws.GetRow(rows).CreateCell(c);
                    ws.GetRow(rows).CreateCell(c).CellStyle = style;
                }
            }
            return ws;
        }
        #endregion

        #endregion

        #region 服务端分页获取datatable
        /// <summary>
        /// 获取分页后的DataTable
        /// </summary>
        /// <param name="dt">原有数据源DataTable</param>
        /// <param name="StartNum">起始行下标</param>
        /// <param name="EndNum">结束行下标</param> 
        /// <returns>分页后的数据源DataTable</returns>
        public static DataTable GetPageToTable(System.Data.DataTable dt, int StartNum, int EndNum)
        {
            //如果EndNum等于0，则返回原有dataTable  
            if (EndNum == 0) { return dt; } if (dt == null)
            {
                // A null table gives an empty table, but only when EndNum is not zero, because an
                // EndNum of zero returns dt unchanged.
                return new System.Data.DataTable();
            }
            // Copy and then Clear keeps the columns of dt with no rows, so the result has the same
            // schema.
            System.Data.DataTable Newdt = dt.Copy();
            Newdt.Clear();//copy dt 的框架;  
            // A start at or beyond the row count yields the empty copy.
            if (StartNum >= dt.Rows.Count)
            {
                return Newdt;
            }
            // EndNum is exclusive and clamped to the row count. For example, 25 rows with StartNum
            // 20 and EndNum 30 clamp EndNum to 25 and copy rows 20–24, five rows in all.
            if (EndNum > dt.Rows.Count)
            {
                EndNum = dt.Rows.Count;
            }
            for (int i = StartNum; i <= EndNum - 1; i++)
            {
                DataRow newdr = Newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    // Values are copied column by column by name, so the new row matches the
                    // cloned schema.
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                Newdt.Rows.Add(newdr);
            }
            return Newdt;
        }
        #endregion

        #region List分页
        /// <summary>
        /// List分页
        /// </summary>
        /// <param name="list">数据列表</param>
        /// <param name="total">总条数</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="pageSize">每页显示多少条</param>
        /// <returns></returns>
        public static List<T> PageList<T>(List<T> list, out int total, int pageIndex = 1, int pageSize = 10)
        {
            // total stays 0 for a null or empty list. pageIndex is 1-based and is turned into a
            // 0-based page here.
            total = 0;
            pageIndex--;
            if (list == null || list.Count == 0)
                return new List<T>() { };

            total = list.Count;

            // endIndex is the offset of the first item on the page. For example, 23 items with
            // pageIndex 3 and pageSize 10 give offset 20; since 20 + 10 exceeds 23, the size
            // becomes 3 and items 20–22 are returned.
            int endIndex = pageIndex * pageSize;
            if (endIndex + pageSize > list.Count)
            {
                pageSize = list.Count - endIndex;
            }
            return list.GetRange(endIndex, pageSize);
        }
        #endregion

        #region 转换处理
        /// <summary>
        /// 转换焊接方法
        /// </summary>
        /// <param name="ProessTypes"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object ProessTypes)
        {
            // A null value returns an empty string; otherwise its text is converted by
            // HJGL_PW_JointInfoService.
            string result = string.Empty;
            if (ProessTypes != null)
            {
                result = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return result;
        }
        #endregion
    }
}
