/*
 * Shows repair-commission orders as a tree of project, month and order nodes on the left and, for
 * the clicked order, its header fields and a paged grid of its repair items on the right.
 * InitTreeMenu rebuilds the tree from the project-state, project, NDT-type and printed filters,
 * and every filter change calls it again. Clicking an order node stores its id in the CH_RepairID
 * view-state property, which PageInfoLoad and the edit, delete, print and print-flag handlers
 * read. Editing happens in a pop-up window; its close event rebuilds the tree and re-selects the
 * order by the id saved into a hidden field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using Model;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RepairManageEdit : PageBase
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string CH_RepairID
        {
            // Kept in ViewState so the chosen order survives postbacks; before any node is clicked
            // the key is absent and the getter returns null, which the print-flag handler treats
            // like an empty id.
            get
            {
                return (string)ViewState["CH_RepairID"];
            }
            set
            {
                ViewState["CH_RepairID"] = value;
            }
        }

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are bound only on the first request; later postbacks keep their selections
            // from view state, and rebinding here would reset the filters.
            if (!IsPostBack)
            {
                ///是否关闭项目
                this.drpIsProjectClosed.DataTextField = "Text";
                this.drpIsProjectClosed.DataValueField = "Value";
                this.drpIsProjectClosed.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsProjectClosed.DataBind();
                Funs.FineUIPleaseSelect(this.drpIsProjectClosed);
                // Projects that are not closed are listed by default; the same selected value
                // drives the project query in InitTreeMenu.
                this.drpIsProjectClosed.SelectedValue = "False";
                // Fills the project check list shown inside DropDownBox1; the ids ticked there
                // come back through DropDownBox1.Values and narrow the tree.
                List<Base_Project> projectLists = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, this.drpIsProjectClosed.SelectedValue, "1");
                this.RadioButtonList1.DataTextField = "ProjectCode";
                this.RadioButtonList1.DataValueField = "ProjectId";
                this.RadioButtonList1.DataSource = projectLists;
                this.RadioButtonList1.DataBind();
                this.drpNdtType.DataTextField = "NDT_Code";
                this.drpNdtType.DataValueField = "NDT_ID";
                this.drpNdtType.DataSource = BLL.HJGL_TestingService.GetNDTTypeNameList();
                this.drpNdtType.DataBind();
                Funs.FineUIPleaseSelect(this.drpNdtType);
                this.drpIsPrint.DataTextField = "Text";
                this.drpIsPrint.DataValueField = "Value";
                this.drpIsPrint.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsPrint.DataBind();
                Funs.FineUIPleaseSelect(this.drpIsPrint);
                // Keeps the page-size drop-down showing the grid's configured page size, so the
                // first change starts from a matching value.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.InitTreeMenu(); //加载树
            }
        }

        /// <summary>
        /// 绑定树
        /// </summary>
        private void InitTreeMenu()
        {
            // The tree is cleared and rebuilt from scratch on each call, so any node selection is
            // lost; callers that need it must set SelectedNodeID again afterwards, as
            // Window1_Close does.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目-月份-委托单号";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);

            List<Model.HJGL_CH_Repair> repairLists = new List<Model.HJGL_CH_Repair>();
            // Selected project ids are joined with '|' into one string, and a project is kept when
            // its id occurs as a substring of that string. The filter is skipped unless the joined
            // text is longer than six characters, so an empty selection shows every project the
            // query returns.
            string selectProjectIds = string.Join("|", DropDownBox1.Values);

            var projects = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, this.drpIsProjectClosed.SelectedValue, "1");
            if (selectProjectIds.Length > 6)
            {
                projects = projects.Where(x => selectProjectIds.Contains(x.ProjectId)).ToList();
            }
            //委托单
            foreach (var item in projects)
            {
                TreeNode project = new TreeNode();
                project.Text = item.ProjectCode;
                project.NodeID = item.ProjectId;
                project.Expanded = true;
                project.ToolTip = "项目名称";
                rootNode.Nodes.Add(project);
                //管道数据
                repairLists = Funs.DB.HJGL_CH_Repair.Where(x => x.ProjectId == item.ProjectId).ToList();
                // Each filter is applied only when its drop-down holds a value other than
                // Const._Null; drpIsPrint's value is then parsed with Convert.ToBoolean, and
                // CH_PrintDate decides printed or not, the same date the print buttons and check
                // box set.
                if (drpIsPrint.SelectedValue != Const._Null)
                {
                    if (Convert.ToBoolean(drpIsPrint.SelectedValue))
                    {
                        repairLists = repairLists.Where(x => x.CH_PrintDate != null).ToList();
                    }
                    else
                    {
                        repairLists = repairLists.Where(x => x.CH_PrintDate == null).ToList();
                    }
                }

                if (drpNdtType.SelectedValue != Const._Null)
                {
                    repairLists = repairLists.Where(x => x.NDT_ID == this.drpNdtType.SelectedValue).ToList();
                }
                // The project node gets the already filtered list, and BindNodes splits it into
                // month and order nodes.
                BindNodes(project, repairLists);
            }
        }

        /// <summary>
        /// Recursive builder keyed on the node's ToolTip. A project node gets one child per
        /// distinct month of RepairTrustDate. Each month node then gets the orders from the same
        /// list whose month text equals its own Text. Nodes with any other ToolTip get no children.
        /// </summary>
        private void BindNodes(TreeNode node, List<Model.HJGL_CH_Repair> trustLists)
        {
            if (node.ToolTip == "项目名称")
            {
                ///按年月分组接单位
                var g = trustLists.Select(x => string.Format("{0:yyyy-MM}", x.RepairTrustDate)).Distinct();
                foreach (var gg in g)
                {
                    TreeNode newNode = new TreeNode();
                    newNode.Text = gg;
                    // Month node ids combine month and project id as "yyyy-MM|projectId", so the
                    // same month under two projects gets distinct ids; btnPrint_Click splits on
                    // '|' to get the project part back.
                    newNode.NodeID = gg + "|" + node.NodeID;
                    newNode.ToolTip = "月份";
                    node.Nodes.Add(newNode);
                    // The recursive call lands in the month branch, which adds only leaf order
                    // nodes, so the tree stops three levels below the root.
                    BindNodes(newNode, trustLists);
                }
            }
            else if (node.ToolTip == "月份")
            {
                // Orders are sorted by CH_RepairNo as text, descending, so for example "R9" is
                // listed above "R10".
                var trusts = trustLists.Where(x => string.Format("{0:yyyy-MM}", x.RepairTrustDate) == node.Text).OrderByDescending(x => x.CH_RepairNo);
                foreach (var item in trusts)
                {
                    TreeNode newNode = new TreeNode();
                    if (!string.IsNullOrEmpty(item.CH_RepairNo))
                    {
                        // The label is the trust day as yyyy-MM-dd, a space and the order number;
                        // orders without a number get a fixed placeholder text instead.
                        newNode.Text = string.Format("{0:yyyy-MM-dd}", item.RepairTrustDate)  + " " + item.CH_RepairNo;
                    }
                    else
                    {
                        newNode.Text = "未知";
                    }
                    // The leaf's NodeID is the order's primary key, so
                    // tvControlItem.SelectedNodeID doubles as the order id in BindGrid and the
                    // print handlers.
                    newNode.NodeID = item.CH_RepairID;
                    // Click events are enabled here and on no other node the builder creates.
                    newNode.EnableClickEvent = true;
                    node.Nodes.Add(newNode);
                }
            }
        }
        #endregion

        #region 树节点点击事件
        /// <summary>
        /// 树节点点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            //设置成控件为空
            this.SetTextTemp();
            // Runs after SetTextTemp blanked the labels, because PageInfoLoad writes a label only
            // when its lookup succeeds and would otherwise leave the previous order's text
            // showing.
            this.CH_RepairID = this.tvControlItem.SelectedNodeID;
            this.PageInfoLoad();
            // Keeps the month node holding the clicked order open after the postback.
            e.Node.ParentNode.Expanded = true;
        }
        #endregion

        #region 行详细数据加载

        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // Joins each repair item to its order, repair record, joint, iso info, weld method and
            // batch. All joins are LEFT, so an item still appears when a related row is missing,
            // with those columns null. The shown joint number appends RepairMark; under SQL
            // Server's default null handling a missing repair record makes that concatenation
            // null.
            string strSql = @"SELECT repairItem.CH_RepairItemId
                            ,repairItem.CH_RepairID
                            ,repairItem.JOT_ID
                            ,repair.NDT_ID
                            ,repairItem.DefectNature
                            ,repairItem.FilmNum
                            ,IsoInfo.ISO_IsoNo
                            ,(JointInfo.JOT_JointNo+repairRecord.RepairMark) AS JOT_JointNo
                            ,repairRecord.RepairMark
                            ,repairItem.Remark
                            ,CAST(JointInfo.JOT_Dia AS Decimal(18,2)) AS JOT_Dia
                            ,JointInfo.JOT_Sch
                            ,JointInfo.WLO_Code
                            ,WeldMethod.WME_Name
                            ,batch.BatchCode
                            ,JointInfo.Sort1,JointInfo.Sort2,JointInfo.Sort3,JointInfo.Sort4,JointInfo.Sort5
                            FROM HJGL_CH_RepairItem AS repairItem
                            LEFT JOIN dbo.HJGL_CH_Repair AS repair ON repair.CH_RepairID = repairItem.CH_RepairID
                            LEFT JOIN dbo.HJGL_CH_RepairItemRecord AS repairRecord ON repairRecord.RepairItemRecordId = repairItem.RepairItemRecordId
                            LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = repairItem.JOT_ID
                            LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON JointInfo.ISO_ID = IsoInfo.ISO_ID
                            LEFT JOIN dbo.HJGL_BS_WeldMethod AS WeldMethod ON WeldMethod.WME_ID=JointInfo.WME_ID
                            LEFT JOIN dbo.HJGL_BO_Batch AS batch ON batch.BatchId = repair.BatchId
                            WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Without a selected node no filter is added and the query returns the items of every
            // order. The id is passed as a parameter rather than spliced into the SQL text.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += " AND repairItem.CH_RepairID = @CH_RepairID";
                listStr.Add(new SqlParameter("@CH_RepairID", this.tvControlItem.SelectedNodeID));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full result before paging so the pager shows the total;
            // GetPagedDataTable then takes the rows to bind. The page-change and sort handlers
            // only call this method again.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable getPagedDataTable = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = getPagedDataTable;
            Grid1.DataBind();
        }

        /// <summary>
        /// 根据主键加载
        /// </summary>
        private void PageInfoLoad()
        {
            // Reads the order by CH_RepairID and turns each stored id into a display name through
            // its own lookup. When the order is not found, nothing is written and the grid is not
            // rebound.
            Model.HJGL_CH_Repair table = BLL.HJGL_RepairService.GetCH_RepairByID(this.CH_RepairID);
            if (table != null)
            {
                this.txtCH_RepairNo.Text = table.CH_RepairNo;
                if (!string.IsNullOrEmpty(table.CH_TrustUnit))
                {
                    Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(table.CH_TrustUnit);
                    if (unit != null)
                    {
                        this.drpCH_TrustUnit.Text = unit.UnitName;
                    }
                }

                if (!string.IsNullOrEmpty(table.InstallationId))
                {
                    var Installation = BLL.Project_InstallationService.GetInstallationByInstallationId(table.InstallationId);
                    if (Installation != null)
                    {
                        this.drpInstallationId.Text = Installation.InstallationName;
                    }
                }

                // Trust type "1" shows one label; any other value, including null, shows the
                // other.
                this.txtCH_TrustType.Text = table.CH_TrustType == "1" ? "委托" : "扩透";
                this.txtRepairTrustDate.Text = string.Format("{0:yyyy-MM-dd}", table.RepairTrustDate); 
                // The check box and labels mirror the stored print date. When it is unset the
                // labels are not touched here, so callers blank them first through SetTextTemp.
                if (table.CH_PrintDate.HasValue)
                {
                    this.ckbIsPrint.Checked = true;
                    this.lbPrintDate.Text = table.CH_PrintDate.Value.ToString();
                    this.lbPrinter.Text = table.CH_Printer.Trim();
                }
                else
                {
                    this.ckbIsPrint.Checked = false;
                }

                if (!string.IsNullOrEmpty(table.CH_Tabler))
                {
                    Sys_User user = BLL.Sys_UserService.GetUsersByUserId(table.CH_Tabler);
                    if (user != null)
                    {
                        this.drpCH_Tabler.Text = user.UserName;
                    }
                }
                if (!string.IsNullOrEmpty(table.CH_CheckUnit))
                {
                    Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(table.CH_CheckUnit);
                    if (unit != null)
                    {
                        this.drpCH_CheckUnit.Text = unit.UnitName;
                    }
                }
                // The detection rate is not stored on the order. It is reached through the order's
                // batch and then the batch's NDTR_ID, so it stays blank when either link is
                // missing.
                if (!string.IsNullOrEmpty(table.BatchId))
                {
                    var batch = BLL.HJGL_BO_BatchService.GetBatchById(table.BatchId);
                    if (batch != null)
                    {
                        if (!string.IsNullOrEmpty(batch.NDTR_ID))
                        {
                            var NDTRate = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(batch.NDTR_ID);
                            if (NDTRate != null)
                            {
                                this.drpCH_NDTRate.Text = NDTRate.NDTR_Name;
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(table.NDT_ID))
                {
                    Model.HJGL_BS_NDTType ndt = BLL.HJGL_TestingService.GetTestingByTestingId(table.NDT_ID);
                    if (ndt != null)
                    {
                        this.drpCH_NDTMethod.Text = ndt.NDT_Name;
                    }
                }
                if (!string.IsNullOrEmpty(table.CH_AcceptGrade))
                {
                    // The accept grade is matched by value against the list from
                    // HJGL_TrustManageEditService, and that entry's Text is shown.
                    var acceptGrade = BLL.HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Value == table.CH_AcceptGrade);
                    if(acceptGrade != null)
                    {
                        this.drpCH_AcceptGrade.Text = acceptGrade.Text;
                    }
                }
                this.txtCH_NDTCriteria.Text = table.CH_NDTCriteria;
                this.txtCH_ItemName.Text = table.CH_ItemName;
                if (!string.IsNullOrEmpty(table.CH_SlopeType))
                {
                    Model.HJGL_BS_SlopeType slopeType = BLL.HJGL_GrooveService.GetSlopeTypeByJSTID(table.CH_SlopeType);
                    if (slopeType != null)
                    {
                        this.drpCH_SlopeType.Text = slopeType.JST_Name;
                    }
                }
                if (!string.IsNullOrEmpty(table.CH_WeldMethod))
                {
                    Model.HJGL_BS_WeldMethod weldMethod = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(table.CH_WeldMethod);
                    if (weldMethod != null)
                    {
                        this.drpCH_WeldMethod.Text = weldMethod.WME_Name;
                    }
                }
                this.txtCH_Remark.Text = table.CH_Remark;
                // The grid reload comes last and filters by tvControlItem.SelectedNodeID rather
                // than CH_RepairID, so the grid follows the tree selection.
                this.BindGrid();
            }
        }

        #endregion

        /// <summary>
        /// 设置为空
        /// </summary>
        private void SetTextTemp()
        {
            // Clears every header label, but ckbIsPrint is left as it is; callers that need it
            // unchecked set it themselves, as btnDelete_Click does.
            this.txtCH_RepairNo.Text = string.Empty;
            this.drpCH_TrustUnit.Text = string.Empty;
            this.drpInstallationId.Text = string.Empty;
            this.txtCH_TrustType.Text = string.Empty;
            this.txtRepairTrustDate.Text = string.Empty;
            this.drpCH_Tabler.Text = string.Empty;
            this.lbPrintDate.Text = string.Empty;
            this.lbPrinter.Text = string.Empty;
            this.drpCH_CheckUnit.Text = string.Empty;
            this.drpCH_NDTRate.Text = string.Empty;
            this.drpCH_NDTMethod.Text = string.Empty;
            this.drpCH_AcceptGrade.Text = string.Empty;
            this.txtCH_NDTCriteria.Text = string.Empty;
            this.txtCH_ItemName.Text = string.Empty;
            this.drpCH_SlopeType.Text = string.Empty;
            this.drpCH_WeldMethod.Text = string.Empty;
            this.txtCH_Remark.Text = string.Empty;
        }

        #region  分页和排序
        /// <summary>
        /// 分页改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 分页选择下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size is parsed from the drop-down's value text, and the rebind applies it.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 右键菜单
        /// <summary>
        /// 点击编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Opening the editor requires the button power named "提交" under a fixed menu id for
            // the login project and user; without it only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "352C276B-0E56-4DB5-6666-2385AD1E51B1", "提交"))
            {
                // The existence check keeps the pop-up from opening for an empty or stale id.
                Model.HJGL_CH_Repair table = BLL.HJGL_RepairService.GetCH_RepairByID(this.CH_RepairID);
                if (table != null)
                {
                    string windowsUrl = String.Format("RepairManageItemEdit.aspx?RepairID={0}", this.CH_RepairID, "编辑 - ");
                    // hdCH_RepairID's client id is handed to the window as the place for the state
                    // it saves. Window1_Close reads that field to reselect the edited order.
                    PageContext.RegisterStartupScript(Window1.GetSaveStateReference(this.hdCH_RepairID.ClientID) + Window1.GetShowReference(windowsUrl));
                }
                else
                {
                    Alert.ShowInTop("请选择要修改的返修委托记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Uses the same permission scheme as editing, with the "删除" button name.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "352C276B-0E56-4DB5-6666-2385AD1E51B1", "删除"))
            {
                Model.HJGL_CH_Repair table = BLL.HJGL_RepairService.GetCH_RepairByID(this.CH_RepairID);
                if (table != null)
                {
                    //////删除委托单条目信息
                    BLL.HJGL_RepairItemService.DeleteCH_RepairItemByCH_RepairID(this.CH_RepairID);
                    ////删除委托单
                    BLL.HJGL_RepairService.DeleteRepairByCH_RepairID(this.CH_RepairID);
                    // Reached after the items and then the order itself were deleted, items first;
                    // the log entry is written only after both deletes.
                    BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除返修委托");

                    this.ShowNotify("删除成功！", MessageBoxIcon.Success);
                    // The rebuild drops the deleted order's node from the tree.
                    this.InitTreeMenu();
                    // The stored id is cleared and the detail fields and grid are emptied, since
                    // the deleted order no longer exists.
                    this.CH_RepairID = string.Empty;
                    this.SetTextTemp();
                    this.ckbIsPrint.Checked = false;
                    this.Grid1.RecordCount = 0;
                    this.Grid1.DataSource = new DataTable();
                    this.Grid1.DataBind();
                    this.PageInfoLoad();
                }
                else
                {
                    Alert.ShowInTop("请选择要删除的返修委托记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 弹出窗口关闭
        /// <summary>
        /// 弹出窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Takes the id the pop-up saved. The tree must be rebuilt before SelectedNodeID is
            // set, because InitTreeMenu clears all nodes and would drop the selection.
            this.CH_RepairID = this.hdCH_RepairID.Text;
            this.InitTreeMenu();
            this.PageInfoLoad();
            this.tvControlItem.SelectedNodeID = this.CH_RepairID;
            // The parent is expanded only when the id still matches a node in the rebuilt tree.
            if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.ParentNode != null)
            {
                this.tvControlItem.SelectedNode.ParentNode.Expanded = true;
            }
            // Emptied so that a later close without a new saved value does not reselect this
            // order.
            this.hdCH_RepairID.Text = string.Empty;
        }
        #endregion
        /// <summary>
        /// A filter change only rebuilds the tree; the right-hand details stay as they were until
        /// another order node is clicked.
        /// </summary>
        protected void drpNdtType_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitTreeMenu();
        }
        protected void drpIsPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitTreeMenu();
        }
        protected void ckbIsPrint_OnCheckedChanged(object sender, System.EventArgs e)
        {
            // Works on the stored order id, not on the current tree selection.
            if (!string.IsNullOrEmpty(this.CH_RepairID))
            {
                var repair = BLL.HJGL_RepairService.GetCH_RepairByID(this.CH_RepairID);
                if (ckbIsPrint.Checked)
                {
                    // Ticking stamps today's date without its time part and the current user's
                    // name. Unticking clears both, which moves the order back under the
                    // not-printed filter.
                    repair.CH_PrintDate = DateTime.Now.Date;
                    repair.CH_Printer = this.CurrUser.UserName;
                }
                else
                {
                    repair.CH_PrintDate = null;
                    repair.CH_Printer = null;
                }
                // After the save, labels are blanked and reloaded so the shown print date and
                // printer match the stored values.
                BLL.HJGL_RepairService.PrintCH_Repair(repair);
                this.SetTextTemp();
                this.PageInfoLoad();
            }
            else
            {
                Alert.ShowInTop("请选择委托单", MessageBoxIcon.Information);
            }
        }

        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // The selected node must be the order held in CH_RepairID, so a month or project
            // node, or a deleted order, prints and stamps nothing.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && this.tvControlItem.SelectedNodeID == this.CH_RepairID && BLL.HJGL_RepairService.GetCH_RepairByID(this.CH_RepairID) != null
                && this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.ParentNode != null)
            {
                // Printing stamps the order the same way as ticking the check box, before the
                // report window opens.
                var repair = BLL.HJGL_RepairService.GetCH_RepairByID(this.CH_RepairID);
                repair.CH_PrintDate = DateTime.Now.Date;
                repair.CH_Printer = this.CurrUser.UserName;
                BLL.HJGL_RepairService.PrintCH_Repair(repair);
                this.SetTextTemp();
                this.PageInfoLoad();
                //打印处理
                string projectType = string.Empty;
                // The parent of an order node is a month node whose id is "yyyy-MM|projectId".
                // Splitting on '|' gives two parts, and the second is the project id; a parent id
                // without '|' leaves projectType empty.
                string pNode = this.tvControlItem.SelectedNode.ParentNode.NodeID;
                if (!string.IsNullOrEmpty(pNode))
                {
                    string[] list = pNode.Split(new char[] { '|' });
                    if (list.Count() > 1)
                    {
                        projectType = list[1];
                    }
                }
                // Opens the report page with a fixed report id and the order id as
                // replaceParameter. btnPrint2_Click does the same with a different report id.
                PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "31", tvControlItem.SelectedNodeID, null, "打印 - ")));
            }
            else
            {
                Alert.ShowInTop("请选择委托单", MessageBoxIcon.Information);
            }
        }

        protected void btnPrint2_Click(object sender, EventArgs e)
        {
            // Uses the same guard as btnPrint_Click: the selected node, CH_RepairID and a stored
            // order must all agree before anything is stamped.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && this.tvControlItem.SelectedNodeID == this.CH_RepairID && BLL.HJGL_RepairService.GetCH_RepairByID(this.CH_RepairID) != null
                && this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.ParentNode != null)
            {
                var repair = BLL.HJGL_RepairService.GetCH_RepairByID(this.CH_RepairID);
                repair.CH_PrintDate = DateTime.Now.Date;
                repair.CH_Printer = this.CurrUser.UserName;
                BLL.HJGL_RepairService.PrintCH_Repair(repair);
                this.SetTextTemp();
                this.PageInfoLoad();
                //打印处理
                string projectType = string.Empty;
                string pNode = this.tvControlItem.SelectedNode.ParentNode.NodeID;
                if (!string.IsNullOrEmpty(pNode))
                {
                    string[] list = pNode.Split(new char[] { '|' });
                    if (list.Count() > 1)
                    {
                        projectType = list[1];
                    }
                }
                PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "47", tvControlItem.SelectedNodeID, null, "打印 - ")));
            }
            else
            {
                Alert.ShowInTop("请选择委托单", MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 是否关闭的项目下拉框改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpIsProjectClosed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The ticked projects are cleared because the list is re-queried for the new closed
            // state. With no ticked ids the joined string is empty, so the rebuilt tree has no
            // project filter.
            this.DropDownBox1.Values = new string[0];
            this.DropDownBox1.Text = string.Empty;
            List<Base_Project> projectLists = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, this.drpIsProjectClosed.SelectedValue, "1");
            this.RadioButtonList1.DataTextField = "ProjectCode";
            this.RadioButtonList1.DataValueField = "ProjectId";
            this.RadioButtonList1.DataSource = projectLists;
            this.RadioButtonList1.DataBind();
            InitTreeMenu();
        }

        /// <summary>
        /// Runs when the project selection in DropDownBox1 changes; the rebuild reads
        /// DropDownBox1.Values again.
        /// </summary>
        protected void DropDownBox1_TextChanged(object sender, EventArgs e)
        {
            InitTreeMenu();
        }

    }
}
