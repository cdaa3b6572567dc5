/*
 * Backs a page for repair heat-treatment trust orders. A tree on the left lists the user's
 * projects, with orders of trust type "2" under each, filtered by order-number text and print
 * status. The grid shows item rows from a database view for the selected node. Clicking a node
 * stores its id in HotProessTrustId, which later handlers read as an order id, or as a project id
 * for project nodes. New and edit open Window1, whose saved id comes back through hdTrustID when
 * it closes; delete, print and the printed check box act on the id in view state.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.HotProessManage
{
    public partial class RepairHotProessTrust : PageBase
    {
        #region Id
        /// <summary>
        /// 编号
        /// </summary>
        public string HotProessTrustId
        {
            get
            {
                // Held in ViewState so the clicked node's id survives postbacks; Page_Load sets it
                // to empty on first load, and before that it reads as null.
                return (string)ViewState["HotProessTrustId"];
            }
            set
            {
                ViewState["HotProessTrustId"] = value;
            }
        }
        #endregion

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Makes the page-size drop-down show the grid's current page size.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                List<Model.HandleStep> list = new List<Model.HandleStep>();

                // Process steps are bound with Name as the shown text and Id as the value that
                // BindGrid compares against Trust.ProessTypes.
                list = HJGL_PW_JointInfoService.GetProessTypes();
                this.drpProessTypes.DataTextField = "Name";
                this.drpProessTypes.DataValueField = "Id";
                this.drpProessTypes.DataSource = list;
                this.drpProessTypes.DataBind();
                // BindGrid adds the process-type condition unless the selected value is the string
                // "null".
                Funs.FineUIPleaseSelect(this.drpProessTypes);

                this.HotProessTrustId = string.Empty;
                this.InitTreeMenu();
                // Selecting the root node sends the first BindGrid into its branch with no project
                // condition.
                this.tvControlItem.SelectedNodeID = "0";
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定树
        /// <summary>
        /// 绑定树
        /// </summary>
        private void InitTreeMenu()
        {
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode
            {
                Text = "项目",
                NodeID = "0",
                Expanded = true,
                EnableClickEvent = true
            };
            this.tvControlItem.Nodes.Add(rootNode);
            // Only projects returned for the current user get nodes, so orders belonging to any
            // other project never appear in the tree.
            var projectList = BLL.Base_ProjectService.GetProjectListByUserId(this.CurrUser.UserId, "1");
            List<Model.HJGL_CH_HotProessTrust> trustlists = new List<Model.HJGL_CH_HotProessTrust>();
            // "2" lists all orders, "1" only printed ones and "0" only unprinted ones; any other
            // value leaves the list empty. Every branch also requires TrustType "2" and a code
            // containing the search text.
            if (this.rblPrint.SelectedValue == "2")
            {
                trustlists = (from x in BLL.Funs.DB.HJGL_CH_HotProessTrust where x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && x.TrustType == "2" select x).ToList();
            }
            else if (this.rblPrint.SelectedValue == "1")
            {
                trustlists = (from x in BLL.Funs.DB.HJGL_CH_HotProessTrust where x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && x.IsPrint == true && x.TrustType == "2" select x).ToList();
            }
            else if (this.rblPrint.SelectedValue == "0")
            {
                // IsPrint is nullable, and an order never marked either way counts as unprinted
                // here.
                trustlists = (from x in BLL.Funs.DB.HJGL_CH_HotProessTrust where x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && (x.IsPrint == null || x.IsPrint == false) && x.TrustType == "2" select x).ToList();
            }

            foreach (var project in projectList)
            {
                TreeNode projectNode = new TreeNode
                {
                    Text = project.ProjectCode,
                    NodeID = project.ProjectId,
                    Expanded = true,
                    ToolTip = project.ProjectName,
                    CommandName = "项目名称",
                    EnableClickEvent = true
                };
                rootNode.Nodes.Add(projectNode);
                // All matching orders are fetched in one query and split per project in memory.
                // Descending string order puts "R-0010" above "R-0009".
                var tools = trustlists.Where(x => x.ProjectId == project.ProjectId).OrderByDescending(x => x.HotProessTrustCode).ToList();
                this.BindNodes(projectNode, tools);
            }
        }

        /// <summary>
        /// Adds one leaf per order under the project node. The command name "委托单号" is what BindGrid
        /// and cbIsPrint_CheckedChanged test to recognise an order node.
        /// </summary>
        private void BindNodes(TreeNode node, List<Model.HJGL_CH_HotProessTrust> trustList)
        {
            foreach (var trust in trustList)
            {
                TreeNode trustNode = new TreeNode
                {
                    Text = trust.HotProessTrustCode,
                    NodeID = trust.HotProessTrustId,
                    ToolTip = trust.HotProessTrustCode,
                    CommandName = "委托单号",
                    EnableClickEvent = true
                };
                node.Nodes.Add(trustNode);
            }
        }
        #endregion

        #region 节点选择
        /// <summary>
        /// 节点选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // The stored id is an order id, a project id or "0", depending on which level of the
            // tree was clicked.
            this.HotProessTrustId = this.tvControlItem.SelectedNodeID;
            this.BindGrid();
        }
        #endregion

        #region grid绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Labels are cleared before PageInfoLoad refills them, so a node that is not an order
            // leaves them blank instead of showing the previous order.
            this.SetTextTemp();
            this.PageInfoLoad();
            // Each branch picks rows by the selected node's type. The "TrustItemID is not null"
            // condition drops trusts that have no items. With no node selected (the order was
            // deleted or left the tree) the grid is left as it is.
            if (this.tvControlItem.SelectedNode == null)
            {
                return;
            }
            if (this.tvControlItem.SelectedNode.CommandName == "委托单号")
            {
                strSql = @"SELECT *  FROM dbo.HJGL_View_CH_HotProessTrustItem AS Trust WHERE Trust.ProjectId= @ProjectId" +
                                " AND Trust.HotProessTrustId=@HotProessTrustId and Trust.TrustItemID is not null";
                // The project filter here uses the project node that holds the order.
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNode.ParentNode.NodeID));
                listStr.Add(new SqlParameter("@HotProessTrustId", this.HotProessTrustId));
            }
            else if (this.tvControlItem.SelectedNode.CommandName == "项目名称")
            {
                strSql = @"SELECT *  FROM dbo.HJGL_View_CH_HotProessTrustItem AS Trust WHERE Trust.ProjectId= @ProjectId and Trust.HotProessTrustId is not null" +
                    " and Trust.TrustItemID is not null";
                // For a project node, HotProessTrustId holds the project id, because the node
                // command stored the clicked node's id there.
                listStr.Add(new SqlParameter("@ProjectId", this.HotProessTrustId));
            }
            else if (this.tvControlItem.SelectedNodeID == "0")
            {
                // The root branch has no project condition, so it returns rows for every project
                // in the view, not just the user's.
                strSql = @"SELECT *  FROM dbo.HJGL_View_CH_HotProessTrustItem AS Trust WHERE Trust.HotProessTrustId is not null and Trust.TrustItemID is not null";
            }
            // The optional filters are appended with "and" onto whichever branch query was built
            // above.
            if (this.drpProessTypes.SelectedValue != "null")
            {
                strSql += " and Trust.ProessTypes=@ProessTypes ";
                listStr.Add(new SqlParameter("@ProessTypes", this.drpProessTypes.SelectedValue));
            }
            if (!string.IsNullOrEmpty(this.txtIsoNo.Text.Trim()))
            {
                // Wildcards are joined in SQL while the text itself stays a parameter, so "12"
                // matches "A-12-3".
                strSql += " and Trust.ISO_IsoNo like '%'+@ISO_IsoNo+'%' ";
                listStr.Add(new SqlParameter("@ISO_IsoNo", this.txtIsoNo.Text.Trim()));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from every row the query returned. GetFilteredTable then
            // applies the grid's own column filters, and GetPagedDataTable cuts out the rows for
            // the current page.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 搜索事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Rebinds with the current node and filters whenever a filter text box changes.
            this.BindGrid();
        }

        #region 页面信息加载
        /// <summary>
        /// 页面信息加载
        /// </summary>
        private void PageInfoLoad()
        {
            // Order buttons start hidden and are shown again only when the id resolves to an
            // order, so project and root nodes get no edit, delete or print.
            this.btnEdit.Hidden = true;
            this.btnDelete.Hidden = true;
            this.btnPrint.Hidden = true;
            Model.HJGL_CH_HotProessTrust cH_HotProessTrust = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(this.HotProessTrustId);
            if (cH_HotProessTrust != null)
            {
                this.txtHotProessTrustCode.Text = cH_HotProessTrust.HotProessTrustCode;
                // Unit and user ids are resolved to names. A missing id or record leaves the label
                // as cleared by SetTextTemp.
                if (!string.IsNullOrEmpty(cH_HotProessTrust.TrustUnitId))
                {
                    var unit = BLL.Base_UnitService.GetUnit(cH_HotProessTrust.TrustUnitId);
                    if (unit != null)
                    {
                        this.drpCH_TrustUnit.Text = unit.UnitName;
                    }
                }
                this.txtProjectName.Text = cH_HotProessTrust.ProjectName;
                this.txtConstructionNo.Text = cH_HotProessTrust.ConstructionNo;
                if (!string.IsNullOrEmpty(cH_HotProessTrust.TrstManId))
                {
                    var user = BLL.Sys_UserService.GetUsersByUserId(cH_HotProessTrust.TrstManId);
                    if (user != null)
                    {
                        this.drpCH_TrustMan.Text = user.UserName;
                    }
                }
                if (cH_HotProessTrust.IsPrint == true)
                {
                    this.cbIsPrint.Checked = true;
                }
                else
                {
                    this.cbIsPrint.Checked = false;
                }

                this.btnPrint.Hidden = false;
                this.cbIsPrint.Hidden = false;
                this.btnEdit.Hidden = false;
                this.btnDelete.Hidden = false;
            }
        }

        /// <summary>
        /// 设置TextBox的值
        /// </summary>
        private void SetTextTemp()
        {
            // Resets the detail labels and the printed check box without touching the grid or
            // HotProessTrustId.
            this.txtHotProessTrustCode.Text = string.Empty;
            this.drpCH_TrustUnit.Text = string.Empty;
            this.txtProjectName.Text = string.Empty;
            this.txtConstructionNo.Text = string.Empty;
            this.drpCH_TrustMan.Text = string.Empty;
            this.cbIsPrint.Checked = false;
        }
        #endregion
        #endregion

        #region 新增按钮
        /// <summary>
        /// 新增按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Each action checks the user's right for this menu id under its own action name: "增加"
            // here, "提交" for edit and "删除" for delete.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B7D46C88-5868-431D-B226-909614122163", "增加"))
            {
                // New needs a project node, because the selected node id is passed to the edit
                // page as ProjectId together with an empty trust id.
                if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "项目名称")
                {
                    SetTextTemp();
                    string strMaterialTrackingIm = String.Format("RepairHotProessTrustEdit.aspx?HotProessTrustId={0}&ProjectId={1}", string.Empty, this.tvControlItem.SelectedNodeID, "新增 - ");
                    // GetSaveStateReference makes the edit window's saved value land in hdTrustID,
                    // which Window1_Close reads.
                    PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdTrustID.ClientID) + Window1.GetShowReference(strMaterialTrackingIm));
                }
                else
                {
                    this.ShowNotify("请先选择项目！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B7D46C88-5868-431D-B226-909614122163", "提交"))
            {
                Model.HJGL_CH_HotProessTrust cH_HotProessTrust = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(this.HotProessTrustId);
                // Edit proceeds only if the current id resolves to an order; a project or root
                // selection gets the warning.
                if (cH_HotProessTrust != null)
                {
                    string strMaterialTrackingIm = String.Format("RepairHotProessTrustEdit.aspx?HotProessTrustId={0}", this.HotProessTrustId, "编辑 - ");
                    PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdTrustID.ClientID) + Window1.GetShowReference(strMaterialTrackingIm));
                }
                else
                {
                    this.ShowNotify("请选择要修改的返修热处理委托记录！", MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion  

        #region 删除数据
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B7D46C88-5868-431D-B226-909614122163", "删除"))
            {
                Model.HJGL_CH_HotProessTrust cH_HotProessTrust = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(this.HotProessTrustId);
                if (cH_HotProessTrust != null)
                {
                    // Results, process items and trust items are deleted before the trust row they
                    // belong to, then the action is logged.
                    BLL.HJGL_CH_HotProessResultService.DeleteHotProessResultsyHotProessTrustId(this.HotProessTrustId);
                    BLL.HJGL_HotProessManageEditService.DeleteHotProessItemByHotProessTrustId(this.HotProessTrustId);
                    BLL.HJGL_CH_HotProessTrustService.DeleteCH_HotProessTrustItemByCH_HotProessTrustID(this.HotProessTrustId);
                    BLL.HJGL_CH_HotProessTrustService.DeleteCH_HotProessTrustByCH_HotProessTrustID(this.HotProessTrustId);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除返修热处理委托");
                    Alert.ShowInTop("删除成功！", MessageBoxIcon.Information);
                    // The tree is rebuilt so the deleted order disappears. The grid is emptied
                    // directly rather than through BindGrid.
                    this.InitTreeMenu();
                    this.SetTextTemp();
                    this.Grid1.DataSource = null;
                    this.Grid1.DataBind();
                }
                else
                {
                    this.ShowNotify("请选择要删除的返修热处理委托记录！", MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // The tree is rebuilt first so a newly saved order has a node that the selection below
            // can find.
            this.InitTreeMenu();
            // hdTrustID holds the id the edit window saved, or is empty if nothing was saved.
            // When it is empty, the previous selection is kept.
            if (!string.IsNullOrEmpty(this.hdTrustID.Text))
            {
                this.HotProessTrustId = this.hdTrustID.Text;
            }
            // Re-selecting by id restores the order's node, and BindGrid then refreshes the labels
            // and the grid for it.
            this.tvControlItem.SelectedNodeID = this.HotProessTrustId;
            this.BindGrid();
            // Cleared so that a later close without saving does not reuse this id.
            this.hdTrustID.Text = string.Empty;
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree when the order-number search text changes; the grid is left as it
            // is.
            this.InitTreeMenu();
        }

        /// <summary>
        /// 打印按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Only needs a non-empty id. The print button itself is shown only after PageInfoLoad
            // has resolved an order.
            if (!string.IsNullOrEmpty(this.HotProessTrustId))
            {
                string menuId = "15";
                var trust = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(this.HotProessTrustId);
                if (trust != null)
                {
                    // The order is marked printed and saved before the report window opens, and
                    // the check box is updated to match.
                    trust.IsPrint = true;
                    BLL.HJGL_CH_HotProessTrustService.UpdateCH_HotProessTrust(trust);
                    this.cbIsPrint.Checked = true;
                }
                // The report id and the order id are passed in the query string as reportId and
                // replaceParameter.
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", menuId, this.HotProessTrustId, string.Empty, "打印 - ")));
            }
            else
            {
                this.ShowNotify("请选择返修热处理委托记录！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 处理流程DataFormatString
        /// </summary>
        /// <param name="ProessTypes"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object ProessTypes)
        {
            string result = string.Empty;
            // A null value gives an empty string; otherwise the service turns the stored value
            // into display text.
            if (ProessTypes != null)
            {
                result = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return result;
        }

        #region 是否打印
        /// <summary>
        /// 是否打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Only an order node has a record to update. For project or root nodes the check box
            // change is not saved.
            if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "委托单号")
            {
                var trust = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(this.HotProessTrustId);
                if (trust != null)
                {
                    if (this.cbIsPrint.Checked)
                    {
                        trust.IsPrint = true;
                    }
                    else
                    {
                        trust.IsPrint = false;
                    }
                    BLL.HJGL_CH_HotProessTrustService.UpdateCH_HotProessTrust(trust);
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree under the new print filter and clears the labels. The grid keeps its
        /// rows until another node is selected.
        /// </summary>
        protected void rblPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitTreeMenu();
            this.SetTextTemp();
        }
        #endregion
    }
}
