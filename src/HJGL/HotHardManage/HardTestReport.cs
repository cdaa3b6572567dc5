/*
 * Runs a page for hardness test reports. A tree on the left lists the user's projects with their
 * reports under each one. Clicking a node stores its id in HardTestReportId (view state), and
 * BindGrid then fills the header labels and the item grid for that report, that project or all
 * projects. The dropdowns, the tree search boxes and the print radio list rebuild the tree through
 * InitTreeMenu, while the grid boxes, paging, sorting and the joint checkbox rebind through
 * BindGrid. Buttons open the edit window, undo, delete or print the selected report; the edit
 * window hands the saved id back through hdTrustID when it closes.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HardTestReport : PageBase
    {
        #region 控件
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Panel panelLeftRegion;
        protected Toolbar Toolbar8;
        protected DropDownList drpIsProjectClosed;
        protected Toolbar Toolbar7;
        protected DropDownList drpProjectId;
        protected Toolbar Toolbar5;
        protected TextBox txtTreeIsoNo;
        protected Toolbar Toolbar6;
        protected TextBox txtTreeJointNo;
        protected Toolbar Toolbar1;
        protected TextBox txtSearchNo;
        protected Toolbar Toolbar4;
        protected RadioButtonList rblPrint;
        protected Tree tvControlItem;
        protected Panel panelCenterRegion;
        protected Toolbar Toolbar2;
        /// <summary>
        /// Filled by the edit window through Window1.GetSaveStateReference; Window1_Close reads it
        /// as the report id to show and then empties it.
        /// </summary>
        protected HiddenField hdTrustID;
        protected ToolbarFill ToolbarFill1;
        protected Button btnEdit;
        protected Button btnUndo;
        protected Button btnDelete;
        protected Button btnPrint;
        protected Button btnPrintNew;
        /// <summary>
        /// Mirrors IsPrintReport of the shown report; toggling it writes the flag back only while a
        /// report node is selected.
        /// </summary>
        protected CheckBox cbIsPrint;
        protected Form SimpleForm1;
        protected Label txtHardTestReportCode;
        protected Label txtISO_IsoNo;
        protected Label drpCH_TrustUnit;
        protected Label txtSTE_Code;
        protected Label txtHotProessState;
        protected Label txtEquipmentName;
        protected Grid Grid1;
        protected Toolbar Toolbar3;
        protected TextBox txtIsoNo;
        /// <summary>
        /// Despite its name, when checked BindGrid keeps only the rows whose HardNessValue1 is
        /// null.
        /// </summary>
        protected CheckBox cbShowAllJoint;
        protected TextBox txtJointNo;
        protected ToolbarFill ToolbarFill2;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;
        protected Window Window1;
        protected Window Window2;
        protected Window Window4;
        protected Window Window3;
        #endregion

        #region 定义项
        /// <summary>
        /// 硬度检验报告Id
        /// </summary>
        public string HardTestReportId
        {
            // Cast of the view state entry, so this is null until something assigns it; Page_Load
            // sets it to the empty string on first load.
            get
            {
                // The value depends on the clicked node: a report id for a report node, a project
                // id for a project node, and "0" for the root, which is why BindGrid reuses it as
                // the project parameter.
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
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on the first request only. The tree starts with just the root node, so no
            // reports appear until a dropdown, search box or radio choice calls InitTreeMenu.
            if (!IsPostBack)
            {
                //已关闭项目
                this.drpIsProjectClosed.DataTextField = "Text";
                this.drpIsProjectClosed.DataValueField = "Value";
                this.drpIsProjectClosed.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsProjectClosed.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpIsProjectClosed);
                // Closed-state filter defaults to not closed, and that selected value is then
                // passed to the project query just below.
                this.drpIsProjectClosed.SelectedValue = "False";
                ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.HardTestReportId = string.Empty;
                //.项目名称
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // The selected value of drpIsProjectClosed and the fixed "1" are passed on to the
                // project lookup; the same call is repeated in the dropdown handler and in
                // InitTreeMenu, so the three lists stay in step.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, this.drpIsProjectClosed.SelectedValue, "1");
                this.drpProjectId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);
                //树初始化
                this.tvControlItem.Nodes.Clear();
                TreeNode rootNode = new TreeNode();
                rootNode.Text = "项目";
                rootNode.NodeID = "0";
                // The same root text, id and tooltip are built again in InitTreeMenu, and BindGrid
                // recognises the root by NodeID "0".
                rootNode.ToolTip = "红色表示施工号下存在未打印的硬度委托记录";
                rootNode.Expanded = true;
                rootNode.EnableClickEvent = true;
                this.tvControlItem.Nodes.Add(rootNode);
            }
        }
        /// <summary>
        /// 是否已关闭项目下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpIsProjectClosed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps the old projects from piling up under the new binding, and the
            // tree is rebuilt afterwards so it matches the new project list.
            this.drpProjectId.Items.Clear();
            this.drpProjectId.DataTextField = "ProjectCode";
            this.drpProjectId.DataValueField = "ProjectId";
            this.drpProjectId.DataSource = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, this.drpIsProjectClosed.SelectedValue, "1");
            this.drpProjectId.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.drpProjectId);
            this.InitTreeMenu();//加载树
        }
        /// <summary>
        /// 项目名称下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();//加载树
        }
        #endregion

        #region 构造树结构     
        /// <summary>
        /// 构造树结构
        /// </summary>
        /// <param name="node">父节点</param>
        /// <param name="trustList">报告列表</param>
        private void BindNodes(TreeNode node, List<Model.HJGL_CH_HardTestReport> trustList)
        {            
            // Adds one child per report in the order given; InitTreeMenu passes them sorted by
            // report code descending.
            foreach (var t in trustList)
            {
                TreeNode newNode = new TreeNode();
                string iso = string.Empty;
                // One database lookup per report. If the ISO record is missing, iso stays empty
                // and the node reads like "code-".
                var o = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(t.ISO_ID);
                if (o != null)
                {
                    iso = o.ISO_IsoNo;
                }
                if (t.IsPrintReport == true)
                {
                    newNode.Text = t.HardTestReportCode + "-" + iso;
                }
                else
                {
                    // Unprinted reports are shown in red; IsPrintReport of false and of null both
                    // land here.
                    newNode.Text = "<font color='#FF7575'>" + t.HardTestReportCode + "-" + iso + "</font>";
                }
                
                // NodeID carries the report id that tvControlItem_NodeCommand copies into
                // HardTestReportId.
                newNode.NodeID = t.HardTestReportId;
                newNode.ToolTip = t.HotHardCode;
                // This command name is the marker BindGrid and cbIsPrint_CheckedChanged test to
                // know a report node is selected.
                newNode.CommandName = "报告单号";
                newNode.EnableClickEvent = true;
                node.Nodes.Add(newNode);
            }
        }
        #endregion              

        #region 节点单击事件
        /// <summary>
        /// 节点单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Whatever node was clicked, its id is stored: report, project or root "0". BindGrid
            // then decides from the node's command name how to read it.
            this.HardTestReportId = this.tvControlItem.SelectedNodeID;
            this.BindGrid();
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Labels are cleared and then refilled by PageInfoLoad. This runs before the early
            // return below, so the header is refreshed even when no node is selected.
            this.SetTextTemp();
            this.PageInfoLoad();
            string strSql = string.Empty;
            // Built before the branch but used only for the root node, where it holds the user's
            // project ids in one string.
            string strProjectId = BLL.Base_ProjectService.GetStrOnProjectIds(this.CurrUser.UserId, "1");
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (tvControlItem.SelectedNode == null)
            {
                return;
            }
            // Report node: only that report's items. Project node: items of that project which
            // have a report and whose FileType is 'R' or null. Root: items with a report whose
            // ProjectId occurs as a substring of the user's project id string.
            if (tvControlItem.SelectedNode.CommandName == "报告单号")
            {
                strSql = @"SELECT *  FROM dbo.HJGL_View_CH_HardTestReportItem AS Trust WHERE Trust.HardTestReportId=@HardTestReportId";
                listStr.Add(new SqlParameter("@HardTestReportId", this.HardTestReportId));
            }
            else if (tvControlItem.SelectedNode.CommandName == "项目名称")
            {
                strSql = @"SELECT *  FROM dbo.HJGL_View_CH_HardTestReportItem AS Trust WHERE Trust.ProjectId= @ProjectId AND Trust.HardTestReportId is not null and (Trust.FileType='R' or Trust.FileType is null)";
                // On a project node HardTestReportId holds the project id, taken from the node's
                // NodeID.
                listStr.Add(new SqlParameter("@ProjectId", this.HardTestReportId));
            }
            else if (tvControlItem.SelectedNodeID == "0")
            {
                // If no branch matches, strSql stays empty and the filters below append to an
                // empty string.
                strSql = @"SELECT *  FROM dbo.HJGL_View_CH_HardTestReportItem AS Trust WHERE Trust.HardTestReportId is not null and CHARINDEX(Trust.ProjectId,@ProjectId)>0 ";
                listStr.Add(new SqlParameter("@ProjectId", strProjectId));
            }
            
            // The grid search boxes add LIKE conditions with % on both sides, so "12" matches
            // "A12B"; the values go in as parameters, not spliced into the text.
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
            if (cbShowAllJoint.Checked)
            {
                strSql += " and HardNessValue1 is null ";
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable dtTrust = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the full row count before filtering and paging, so the pager knows
            // the total number of pages.
            Grid1.RecordCount = dtTrust.Rows.Count;
            // The full table is first passed through the grid's filtered data and then cut to the
            // current page by GetPagedDataTable before binding.
            dtTrust = GetFilteredTable(Grid1.FilteredData, dtTrust);
            var table = this.GetPagedDataTable(Grid1, dtTrust);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 对象实体数据绑定控件方法
        /// </summary>
        private void PageInfoLoad()
        {
            // Every action button starts hidden and is shown only when the stored id matches a
            // report in the view; for a project or root node the lookup fails and they stay
            // hidden.
            this.btnEdit.Hidden = true;
            this.btnDelete.Hidden = true;
            this.btnPrint.Hidden = true;
            this.btnPrintNew.Hidden = true;
            // Looks up HardTestReportId in the report view; for a project id or "0" it finds
            // nothing.
            var tI = Funs.DB.HJGL_View_CH_HardTestReport.FirstOrDefault(x => x.HardTestReportId == this.HardTestReportId);
            if (tI != null)
            {
                this.txtHardTestReportCode.Text = tI.HardTestReportCode;
                this.drpCH_TrustUnit.Text = tI.UnitName;                
                this.txtISO_IsoNo.Text = tI.ISO_IsoNo;
                this.txtSTE_Code.Text = tI.STE_Code;
                this.txtHotProessState.Text = tI.HotProessState;
                this.txtEquipmentName.Text = tI.EquipmentName;
                this.btnEdit.Hidden = false;         
                // A null IsPrintReport counts as not printed.
                if (tI.IsPrintReport == true)
                {
                    this.cbIsPrint.Checked = true;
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
        /// SetTextTemp
        /// </summary>
        private void SetTextTemp()
        {
            // Clears the six header labels; called before refilling, before opening a new edit and
            // after a delete.
            this.txtHardTestReportCode.Text = string.Empty;
            this.txtISO_IsoNo.Text = string.Empty;
            this.drpCH_TrustUnit.Text = string.Empty;            
            this.txtSTE_Code.Text = string.Empty;
            this.txtHotProessState.Text = string.Empty;
            this.txtEquipmentName.Text = string.Empty;
        }
        #endregion

        #region 分页
        /// <summary>
        /// 索引
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 一页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values must parse as integers, otherwise Convert.ToInt32 throws.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Each button checks the user's right for the same fixed menu id, with the action name
            // ("增加", "提交", "撤消", "删除") picking the right.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "DE6F5EC4-28DA-4603-ADC4-ED7BCEAFDEB2", "增加"))
            {                                
                this.SetTextTemp();
                // An empty id tells the edit page to create a new report; the third format
                // argument has no placeholder and does not appear in the URL.
                string url = string.Format("HardTestReportEdit.aspx?HardTestReportId={0}", string.Empty, "新增 - ");
                // The save-state reference is registered before the show reference, so whatever
                // the window returns ends up in hdTrustID and is read again in Window1_Close.
                PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdTrustID.ClientID) + Window1.GetShowReference(url));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 修改按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "DE6F5EC4-28DA-4603-ADC4-ED7BCEAFDEB2", "提交"))
            {
                // Checks the stored id against real reports, so a selected project or root node is
                // refused as "no record chosen".
                var check = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
                if (check != null)
                {
                    var getUserUnit = BLL.Sys_UserService.GetUsersByUserId(this.CurrUser.UserId);                    
                    // Only users of one fixed unit id, or the system admin user, may open the
                    // editor; everyone else gets a warning.
                    if (getUserUnit.UnitId != "26645a1f-3256-4962-9b27-d33d7dea087e" && this.CurrUser.UserId != BLL.Const.sysglyUserId)
                    {
                        ShowNotify("非甬安公司用户或管理员，无法修改！", MessageBoxIcon.Warning);
                    }
                    else
                    {
                        string url = string.Format("HardTestReportEdit.aspx?HardTestReportId={0}", this.HardTestReportId, "编辑 - ");
                        PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdTrustID.ClientID) + Window1.GetShowReference(url));
                    }
                }
                else
                {
                    ShowNotify("请选择要修改的硬度检测报告记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 撤消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnUndo_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "DE6F5EC4-28DA-4603-ADC4-ED7BCEAFDEB2", "撤消"))
            {
                var check = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
                if (check != null)
                {
                    // Detaches each item from the report and clears its Flag, committing after
                    // each item, before the report itself is deleted. Result rows are not touched
                    // here, and there is no printed check as in delete.
                    var items = Funs.DB.HJGL_CH_HardTestReportItem.Where(x => x.HardTestReportId == this.HardTestReportId).ToList();
                    if (items.Count > 0)
                    {
                        foreach (var t in items)
                        {
                            t.HardTestReportId = null;
                            t.Flag = null;
                            Funs.DB.SubmitChanges();
                        }
                    }
                    BLL.HJGL_CH_HardTestReportService.DeleteCH_HardTestReportByCH_HardTestReportID(this.HardTestReportId);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, check.ProjectId, this.CurrUser.UserId, "撤消硬度检测报告");
                    Alert.ShowInTop("撤消成功！", MessageBoxIcon.Success);
                    // The tree is rebuilt so the node disappears and the grid is emptied;
                    // HardTestReportId still holds the removed id.
                    this.InitTreeMenu();//加载树
                    this.Grid1.DataSource = null;
                    Grid1.DataBind();
                }
                else
                {
                    ShowNotify("请选择要撤消的硬度检测报告！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "DE6F5EC4-28DA-4603-ADC4-ED7BCEAFDEB2", "删除"))
            {
                var mainItem = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
                if (mainItem != null)
                {                    
                    // Refuses if either the trust or the report has been printed.
                    if (mainItem.IsPrintTrust == true || mainItem.IsPrintReport == true)
                    {
                        ShowNotify("硬度检验报告已打印，无法删除！", MessageBoxIcon.Warning);
                        return;
                    }
                    var projectId = mainItem.ProjectId;
                    var list = BLL.HJGL_CH_HardTestReportService.GetView_CH_HardTestReportItemByCH_HardTestReportID(this.HardTestReportId);
                    // Stays true only if no item has any of the three hardness values; one value
                    // on one item blocks the delete.
                    bool ishv = true;
                    foreach (var t in list)
                    {
                        if (t.HardNessValue1.HasValue || t.HardNessValue2.HasValue || t.HardNessValue3.HasValue)
                        {
                            ishv = false;
                            break;
                        }
                    }
                    if (ishv)
                    {
                        // Results, then items, then the report record: the rows that point at the
                        // report id are removed before the report they point to.
                        BLL.HJGL_CH_HardTestResultService.DeleteHardTestResultsyHardTestReportId(this.HardTestReportId);
                        BLL.HJGL_CH_HardTestReportService.DeleteCH_HardTestReportItemByCH_HardTestReportID(this.HardTestReportId);
                        BLL.HJGL_CH_HardTestReportService.DeleteCH_HardTestReportByCH_HardTestReportID(this.HardTestReportId);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, projectId, this.CurrUser.UserId, "删除硬度检测报告");
                        Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                        this.InitTreeMenu();//加载树
                        this.Grid1.DataSource = null;
                        Grid1.DataBind();
                        this.SetTextTemp();
                    }
                    else
                    {
                        ShowNotify("硬度检验报告已录入数据，无法删除！", MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    ShowNotify("请选择要删除的硬度检测报告记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // The id returned by the edit window becomes the selection, the grid and labels are
            // rebound for it, and the hidden field is emptied so a later close does not reuse it.
            this.HardTestReportId = this.hdTrustID.Text;
            this.BindGrid();
            this.hdTrustID.Text = string.Empty;
        }


        /// <summary>
        /// 重新加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();//加载树
        }

        /// <summary>
        /// 打印按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Needs a stored id, but a project id or "0" also passes this test. In that case the
            // item query simply finds nothing.
            if (!string.IsNullOrEmpty(this.HardTestReportId))
            {
                var lists = Funs.DB.HJGL_CH_HardTestReportItem.Where(x => x.HardTestReportId == this.HardTestReportId);
                // The joint id and trust id are joined with a comma so each pair is carried
                // as one value. Line 515 splits them back, which only
                // works if neither id contains a comma.
                var jots = (from x in lists
                            join y in Funs.DB.HJGL_PW_JointInfo
                            on x.JOT_ID equals y.JOT_ID
                            select new { y.JOT_JointNo, Key = x.JOT_ID + "," + x.HotProessTrustId }).Distinct().OrderBy(x => x.JOT_JointNo).Select(x => x.Key);
                // Flags cycle 1, 2, 3, 1, 2, 3 over the pairs in joint-number order, and every
                // item of one pair gets the same flag; five pairs, for example, get 1, 2, 3, 1, 2.
                int idx = 1;
                foreach (var jot in jots)
                {
                    string jotId = jot.Split(',')[0];
                    string hotProessTrustId = jot.Split(',')[1];
                    var items = lists.Where(x => x.JOT_ID == jotId && x.HotProessTrustId == hotProessTrustId);
                    foreach (var x in items)
                    {
                        x.Flag = idx;
                        BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReportItem(x);
                    }
                    // After 1 or 2 the counter goes up; after 3 it goes back to 1, so it never
                    // reaches 4.
                    if (idx == 1 || idx == 2)
                    {
                        idx++;
                    }
                    else
                    {
                        idx = 1;
                    }
                }
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@HardTestReportId", this.HardTestReportId));
                // The stored procedure is run with the report id and Flag "0"; only its row count
                // is used here, to choose the layout and the page value.
                listStr.Add(new SqlParameter("@Flag", "0"));
                SqlParameter[] parameter = listStr.ToArray();
                DataTable dtTrust = SQLHelper.GetDataTableRunProc("HJGL_spCH_HardTestReportItem", parameter);

                // The row count, together with the constants 18 and 24, goes to
                // GetPagesCountByPageSize, and its result travels to the report page as varValue.
                string varValue = BLL.Funs.GetPagesCountByPageSize(18, 24, dtTrust.Rows.Count).ToString();
                var getCH_HardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
                if (getCH_HardTestReport != null)
                {
                    // The report is marked printed with the current time before the preview opens,
                    // and the checkbox is synced to match.
                    getCH_HardTestReport.IsPrintReport = true;
                    getCH_HardTestReport.PrintReportDate = System.DateTime.Now;
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(getCH_HardTestReport);
                    this.cbIsPrint.Checked = true;
                }
                // Up to 18 rows opens only report "18" in Window2; more rows also open report "19"
                // in Window4 with an empty varValue. For example, 25 rows opens both windows.
                if (dtTrust.Rows.Count <= 18)
                {                    
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0",
                        "18", this.HardTestReportId, varValue, "打印 - ")));
                }
                else
                {
                    PageContext.RegisterStartupScript(Window4.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0",
                        "19", this.HardTestReportId, string.Empty, "打印 - ")));
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0",
                        "18", this.HardTestReportId, varValue, "打印 - ")));
                }                
            }
            else
            {
                ShowNotify("请选择硬度检测报告记录！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 是否打印2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Works only while a report node is selected, so the flag cannot be written while a
            // project or the root is shown.
            if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "报告单号")
            {
                var getCH_HardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
                if (getCH_HardTestReport != null)
                {
                    if (this.cbIsPrint.Checked)
                    {
                        // Unlike the print buttons, this sets only the flag and leaves
                        // PrintReportDate as it is.
                        getCH_HardTestReport.IsPrintReport = true;                        
                    }
                    else
                    {
                        getCH_HardTestReport.IsPrintReport = false;
                    }
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(getCH_HardTestReport);
                }
            }
        }

        /// <summary>
        /// 是否显示所有焊口，复选框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbShowAllJoint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 单选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rblPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();//加载树
        }

        /// <summary>
        /// Shared handler for the grid search boxes; each change reruns the query with the current
        /// text.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// Same flow as btnPrint_Click, but it uses report ids "23" and "30" and numbers the joints
        /// differently.
        /// </summary>
        protected void btnPrintNew_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.HardTestReportId))
            {
                var lists = Funs.DB.HJGL_CH_HardTestReportItem.Where(x => x.HardTestReportId == this.HardTestReportId);
                // Groups by joint id alone, so all items of one joint get the same flag even when
                // they come from different trusts.
                var jots = lists.Join(Funs.DB.HJGL_PW_JointInfo, x => x.JOT_ID, y => y.JOT_ID, (x, y) => x.JOT_ID).Distinct();
                // Joints are ordered by Sort1 to Sort5 and then by JOT_ID, which keeps the order
                // fixed even when the sort fields tie.
                var j_Index = from x in Funs.DB.HJGL_PW_JointInfo where jots.Contains(x.JOT_ID) orderby x.Sort1, x.Sort2, x.Sort3, x.Sort4, x.Sort5, x.JOT_ID select x.JOT_ID;
                int idx = 1;
                foreach (var jot in j_Index)
                {
                    var items = lists.Where(x => x.JOT_ID == jot);
                    foreach (var x in items)
                    {
                        x.Flag = idx;
                        BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReportItem(x);
                    }
                    if (idx == 1 || idx == 2)
                    {
                        idx++;
                    }
                    else
                    {
                        idx = 1;
                    }
                }
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@HardTestReportId", this.HardTestReportId));
                listStr.Add(new SqlParameter("@Flag", "0"));
                SqlParameter[] parameter = listStr.ToArray();
                DataTable dtTrust = SQLHelper.GetDataTableRunProc("HJGL_spCH_HardTestReportItem", parameter);

                string varValue = BLL.Funs.GetPagesCountByPageSize(18, 24, dtTrust.Rows.Count).ToString();
                var getCH_HardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
                if (getCH_HardTestReport != null)
                {
                    getCH_HardTestReport.IsPrintReport = true;
                    getCH_HardTestReport.PrintReportDate = System.DateTime.Now;
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(getCH_HardTestReport);
                    this.cbIsPrint.Checked = true;
                }
                // Up to 18 rows opens only report "23"; more rows also open report "30" in Window4
                // with an empty varValue.
                if (dtTrust.Rows.Count <= 18)
                {                    
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "23", this.HardTestReportId, varValue, "打印 - ")));
                }
                else
                {                    
                    PageContext.RegisterStartupScript(Window4.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "30", this.HardTestReportId, string.Empty, "打印 - ")));
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "23", this.HardTestReportId, varValue, "打印 - ")));
                }
            }
            else
            {
                ShowNotify("请选择硬度检测报告记录！", MessageBoxIcon.Warning);
            }
        }       


        #endregion

    

        #region 加载树
        /// <summary>
        /// The projects of the user (command "项目名称") with their hardness reports (FileType "R") under them, as
        /// the search boxes and the print choice narrow them. Written here: the page calls it and the source does
        /// not hold it.
        /// </summary>
        private void InitTreeMenu()
        {
            // Rebuilds the tree from scratch each time, so any earlier selection and node state is
            // lost.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.NodeID = "0";
            rootNode.ToolTip = "红色表示施工号下存在未打印的硬度委托记录";
            rootNode.Expanded = true;
            rootNode.EnableClickEvent = true;
            this.tvControlItem.Nodes.Add(rootNode);
            var projects = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, this.drpIsProjectClosed.SelectedValue, "1");
            // A real project choice narrows the list to that one project; the "please select"
            // value and an empty value keep all of the user's projects.
            if (this.drpProjectId.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpProjectId.SelectedValue))
            {
                projects = projects.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            string searchNo = this.txtSearchNo.Text.Trim();
            // Reports of every project are loaded once with the code filter and later split per
            // project in memory; an empty search box matches every code.
            var reports = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.FileType == "R" && (searchNo == "" || x.HardTestReportCode.Contains(searchNo))).ToList();
            // "1" keeps printed reports, "0" keeps unprinted ones (false or null), and any other
            // value keeps all.
            if (this.rblPrint.SelectedValue == "1")
            {
                reports = reports.Where(x => x.IsPrintReport == true).ToList();
            }
            else if (this.rblPrint.SelectedValue == "0")
            {
                reports = reports.Where(x => x.IsPrintReport != true).ToList();
            }
            string isoNo = this.txtTreeIsoNo.Text.Trim();
            string jointNo = this.txtTreeJointNo.Text.Trim();
            if (isoNo != "" || jointNo != "")
            {
                // Tree ISO and joint boxes search the item view and keep only reports that have at
                // least one matching item; a box left empty does not restrict.
                var ids = Funs.DB.HJGL_View_CH_HardTestReportItem.Where(x => (isoNo == "" || x.ISO_IsoNo.Contains(isoNo)) && (jointNo == "" || x.JOT_JointNo.Contains(jointNo))).Select(x => x.HardTestReportId).Distinct().ToList();
                reports = reports.Where(x => ids.Contains(x.HardTestReportId)).ToList();
            }
            // Every project in the list gets a node, even one with no reports after filtering.
            foreach (var project in projects)
            {
                TreeNode tn = new TreeNode();
                var projectReports = reports.Where(x => x.ProjectId == project.ProjectId).OrderByDescending(x => x.HardTestReportCode).ToList();
                // Shows the project in red if any of its remaining reports is unprinted; a project
                // without reports stays in plain text.
                tn.Text = projectReports.Any(x => x.IsPrintReport != true) ? "<font color='#FF7575'>" + project.ProjectCode + "</font>" : project.ProjectCode;
                tn.NodeID = project.ProjectId;
                tn.ToolTip = project.ProjectName;
                // A project node carries this command name and its project id as NodeID, which
                // BindGrid uses to query that project's items.
                tn.CommandName = "项目名称";
                tn.EnableClickEvent = true;
                tn.Expanded = true;
                rootNode.Nodes.Add(tn);
                this.BindNodes(tn, projectReports);
            }
        }
        #endregion
}
}
