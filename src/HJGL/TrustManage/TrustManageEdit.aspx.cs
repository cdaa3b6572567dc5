/*
 * Lists trust orders in a tree grouped by project, month and order, shows the clicked order's
 * header as read-only labels with its items in a paged grid, and lets the user stamp it printed,
 * open a report, open an edit window or delete it. Page_Load fills the four filter lists once and
 * builds the tree, and every filter change rebuilds it through InitTreeMenu. A click on an order
 * node stores its id in CH_TrustID, which the handlers that act on the order read. PageInfoLoad
 * fills the labels and then calls BindGrid. PageInfoLoad leaves a label untouched when its lookup
 * fails, so SetTextTemp is called before it on a node click, after a print stamp and after a
 * delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;

namespace FineUIPro.Web.HJGL.TrustManage
{
    public partial class TrustManageEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 无损委托主键
        /// </summary>
        public string CH_TrustID
        {
            // Kept in ViewState so the chosen order survives postbacks. It is null until an order
            // node is clicked and is set to empty after a delete.
            get
            {
                return (string)ViewState["CH_TrustID"];
            }
            set
            {
                ViewState["CH_TrustID"] = value;
            }
        }
        #endregion

        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled only on the first request. Rebinding on postbacks would reset the
            // user's filter choices.
            if (!IsPostBack)
            {
                this.drpIsProjectClosed.DataTextField = "Text";
                this.drpIsProjectClosed.DataValueField = "Value";
                this.drpIsProjectClosed.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsProjectClosed.DataBind();
                Funs.FineUIPleaseSelect(this.drpIsProjectClosed);
                this.drpIsProjectClosed.SelectedValue = "False";

                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, this.drpIsProjectClosed.SelectedValue, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);
                this.drpProjectId.SelectedValue = this.CurrUser.LoginProjectId;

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

                // Keeps the page-size dropdown in step with the grid's own page size.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // Runs last because it reads all four filter lists filled above.
                this.InitTreeMenu();
            }
        }
        #endregion

        #region 加载树
        /// <summary>
        /// 加载树：项目-月份-委托单号
        /// </summary>
        private void InitTreeMenu()
        {
            // Cleared first because this method runs again on every filter change and would
            // otherwise stack duplicate trees.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目-月份-委托单号";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);

            List<Model.HJGL_CH_Trust> trustLists = new List<Model.HJGL_CH_Trust>();
            // Same project query as the dropdown, so the tree and the project list agree on which
            // projects are visible.
            List<Model.Base_Project> projects = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, this.drpIsProjectClosed.SelectedValue, "1");
            // The value "null" is treated as no choice. Otherwise only the chosen project is kept;
            // picking P1 leaves one project node, P1.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                projects = projects.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }

            foreach (var item in projects)
            {
                TreeNode projectNode = new TreeNode();
                projectNode.Text = item.ProjectCode;
                projectNode.NodeID = item.ProjectId;
                projectNode.Expanded = true;
                projectNode.ToolTip = "项目名称";
                rootNode.Nodes.Add(projectNode);

                // Loads all of the project's orders from the database, then narrows them in memory
                // by the print and NDT filters below.
                trustLists = (from x in Funs.DB.HJGL_CH_Trust where x.ProjectId == item.ProjectId select x).ToList();
                // "null" means no print filter. Otherwise the value is parsed by
                // Convert.ToBoolean, so it must be a boolean string: true keeps orders with a
                // print date, false keeps those without.
                if (this.drpIsPrint.SelectedValue != "null")
                {
                    if (Convert.ToBoolean(this.drpIsPrint.SelectedValue))
                    {
                        trustLists = trustLists.Where(x => x.CH_PrintDate.HasValue).ToList();
                    }
                    else
                    {
                        trustLists = trustLists.Where(x => !x.CH_PrintDate.HasValue).ToList();
                    }
                }
                if (this.drpNdtType.SelectedValue != "null")
                {
                    // Compares the order's CH_NDTMethod with NDT_ID, the value field of the NDT
                    // list.
                    trustLists = trustLists.Where(x => x.CH_NDTMethod == this.drpNdtType.SelectedValue).ToList();
                }

                // BindNodes takes the whole filtered list. Each level picks out its own rows from
                // it.
                this.BindNodes(projectNode, trustLists);
            }
        }

        /// <summary>
        /// 绑定树节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="trustLists"></param>
        private void BindNodes(TreeNode node, List<Model.HJGL_CH_Trust> trustLists)
        {
            // The ToolTip text serves as the level marker. Project nodes get month children, month
            // nodes get order children, and any other node gets nothing. Changing the tooltip
            // strings set in InitTreeMenu or below breaks the tree.
            if (node.ToolTip == "项目名称")
            {
                // Orders whose dates share a year and month produce one key. Distinct then yields
                // one month node per month that has orders.
                var months = trustLists.Select(x => string.Format("{0:yyyy-MM}", x.CH_TrustDate)).Distinct();
                foreach (var month in months)
                {
                    TreeNode monthNode = new TreeNode();
                    monthNode.Text = month;
                    // The project id is appended so the same month under two projects gets two
                    // ids, such as "<month>|P1" and "<month>|P2".
                    monthNode.NodeID = month + "|" + node.NodeID;
                    monthNode.ToolTip = "月份";
                    node.Nodes.Add(monthNode);
                    // Recurses with the full list. The month branch matches the orders back
                    // against this node's text.
                    this.BindNodes(monthNode, trustLists);
                }
            }
            else if (node.ToolTip == "月份")
            {
                var trusts = trustLists.Where(x => string.Format("{0:yyyy-MM}", x.CH_TrustDate) == node.Text).OrderByDescending(x => x.CH_TrustCode);
                foreach (var trust in trusts)
                {
                    TreeNode trustNode = new TreeNode();
                    if (!string.IsNullOrEmpty(trust.CH_TrustCode))
                    {
                        trustNode.Text = string.Format("{0:yyyy-MM-dd}", trust.CH_TrustDate) + " " + trust.CH_TrustCode;
                    }
                    else
                    {
                        // An order with no code still gets a node, labelled with this placeholder,
                        // so it can be opened.
                        trustNode.Text = "未知";
                    }
                    // The order id becomes the node id. tvControlItem_NodeCommand and the print
                    // buttons read it back through SelectedNodeID.
                    trustNode.NodeID = trust.CH_TrustID;
                    // Only order nodes raise the click command. Project and month nodes just
                    // expand.
                    trustNode.EnableClickEvent = true;
                    node.Nodes.Add(trustNode);
                }
            }
        }
        #endregion

        #region 点击树节点
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Clears the labels first, because PageInfoLoad skips a label when its lookup returns
            // null and would leave the previous order's value in it.
            this.SetTextTemp();
            this.CH_TrustID = this.tvControlItem.SelectedNodeID;
            this.PageInfoLoad();
            // Month nodes are not created expanded, so the clicked order's parent is expanded to
            // keep it in view.
            e.Node.ParentNode.Expanded = true;
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 绑定委托明细
        /// </summary>
        private void BindGrid()
        {
            // One row per item of the order. The remark falls back to "iso,joint 返修" when the item
            // remark is empty and its batch detail links to a repair record; repair joint J5 on
            // ISO-1 gives "ISO-1,J5 返修". A PointType of 2 appends K to the joint number, and the
            // diameter is cast to two decimals.
            string strSql = @"SELECT TrustItem.CH_TrustItemID
                         ,TrustItem.CH_TrustID
                         ,TrustItem.JOT_ID
                         ,TrustItem.CHT_CheckItemId
                         ,TrustItem.CH_CheckMethod
                         ,TrustItem.CH_UnitNo
                         ,TrustItem.CH_CheckResult
                         ,TrustItem.CH_RepairLocation
                         ,(CASE WHEN (TrustItem.CH_Remark IS NULL OR TrustItem.CH_Remark='') AND jotR.JOT_JointNo IS NOT NULL
                          THEN isoR.ISO_IsoNo+','+jotR.JOT_JointNo+' 返修' ELSE TrustItem.CH_Remark END) AS CH_Remark
                         ,IsoInfo.ISO_IsoNo
                         ,(CASE WHEN batchDetail.PointType=2 THEN JointInfo.JOT_JointNo+'K' ELSE JointInfo.JOT_JointNo END) AS JOT_JointNo
                         ,CAST(JointInfo.JOT_Dia AS Decimal(18,2)) AS JOT_Dia
                         ,JointInfo.JOT_Sch
                         ,JointInfo.WLO_Code
                         ,WeldMethod.WME_Name
                         ,batch.BatchCode
                         ,JointInfo.Sort1,JointInfo.Sort2,JointInfo.Sort3,JointInfo.Sort4,JointInfo.Sort5
                          FROM HJGL_CH_TrustItem AS TrustItem
                         LEFT JOIN HJGL_CH_Trust AS Trust ON Trust.CH_TrustID = TrustItem.CH_TrustID
                         LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = TrustItem.JOT_ID
                         LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON JointInfo.ISO_ID = IsoInfo.ISO_ID
                         LEFT JOIN dbo.HJGL_BS_WeldMethod AS WeldMethod ON WeldMethod.WME_ID=JointInfo.WME_ID
                         LEFT JOIN dbo.HJGL_BO_Batch AS batch ON batch.BatchId=Trust.BatchId
                         LEFT JOIN dbo.HJGL_BO_BatchDetail AS batchDetail ON batchDetail.BatchDetailId = TrustItem.BatchDetailId
                         LEFT JOIN dbo.HJGL_CH_RepairItemRecord AS repair ON batchDetail.ToRepairId=repair.RepairItemRecordId
                         LEFT JOIN dbo.HJGL_PW_JointInfo AS jotR ON jotR.JOT_ID = repair.JOT_ID
                         LEFT JOIN dbo.HJGL_PW_IsoInfo AS isoR ON isoR.ISO_ID = repair.ISO_ID
                         WHERE TrustItem.CH_TrustID=@CH_TrustID";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The order id is passed as a parameter rather than joined into the SQL text.
            listStr.Add(new SqlParameter("@CH_TrustID", this.CH_TrustID));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The record count is the unfiltered row count, taken before the grid's own filter is
            // applied below.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // Cuts the filtered table to the grid's current page and size, so paging and sorting
            // only need this method re-run.
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 加载页面信息
        /// <summary>
        /// 加载委托单信息
        /// </summary>
        private void PageInfoLoad()
        {
            // If no order is found nothing is written, and the grid is not rebound either.
            Model.HJGL_CH_Trust trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(this.CH_TrustID);
            if (trust != null)
            {
                // Fetched up front because the accept-grade rule below needs the NDT code.
                Model.HJGL_BS_NDTType ndtType = BLL.HJGL_TestingService.GetTestingByTestingId(trust.CH_NDTMethod);
                this.txtCH_TrustCode.Text = trust.CH_TrustCode;
                if (!string.IsNullOrEmpty(trust.CH_TrustUnit))
                {
                    var trustUnit = BLL.Base_UnitService.GetUnit(trust.CH_TrustUnit);
                    if (trustUnit != null)
                    {
                        this.drpCH_TrustUnit.Text = trustUnit.UnitName;
                    }
                }
                if (!string.IsNullOrEmpty(trust.InstallationId))
                {
                    var installation = BLL.Project_InstallationService.GetInstallationByInstallationId(trust.InstallationId);
                    if (installation != null)
                    {
                        this.drpInstallationId.Text = installation.InstallationName;
                    }
                }
                // "1" shows 委托. Any other value, null included, shows 扩透.
                this.txtCH_TrustType.Text = trust.CH_TrustType == "1" ? "委托" : "扩透";
                this.txtCH_TrustDate.Text = string.Format("{0:yyyy-MM-dd}", trust.CH_TrustDate);
                // The checkbox is only ever set true here. Its false state comes from the
                // SetTextTemp calls that run first.
                if (trust.CH_PrintDate.HasValue)
                {
                    this.ckbIsPrint.Checked = true;
                    this.lbPrintDate.Text = trust.CH_PrintDate.Value.ToString();
                    this.lbPrinter.Text = trust.CH_Printer.Trim();
                }
                if (!string.IsNullOrEmpty(trust.CH_TrustMan))
                {
                    var trustMan = BLL.Sys_UserService.GetUsersByUserId(trust.CH_TrustMan);
                    if (trustMan != null)
                    {
                        this.drpCH_TrustMan.Text = trustMan.UserName;
                    }
                }
                if (!string.IsNullOrEmpty(trust.CH_CheckUnit))
                {
                    var checkUnit = BLL.Base_UnitService.GetUnit(trust.CH_CheckUnit);
                    if (checkUnit != null)
                    {
                        this.drpCH_CheckUnit.Text = checkUnit.UnitName;
                    }
                }
                // The NDT rate is not stored on the order. It is read through the order's batch
                // and then the batch's NDTR_ID.
                if (!string.IsNullOrEmpty(trust.BatchId))
                {
                    var batch = BLL.HJGL_BO_BatchService.GetBatchById(trust.BatchId);
                    if (batch != null)
                    {
                        if (!string.IsNullOrEmpty(batch.NDTR_ID))
                        {
                            var ndtRate = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(batch.NDTR_ID);
                            if (ndtRate != null)
                            {
                                this.drpCH_NDTRate.Text = ndtRate.NDTR_Name;
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(trust.CH_NDTMethod))
                {
                    var ndtMethod = BLL.HJGL_TestingService.GetTestingByTestingId(trust.CH_NDTMethod);
                    if (ndtMethod != null)
                    {
                        this.drpCH_NDTMethod.Text = ndtMethod.NDT_Name;
                    }
                }
                // A stored grade only gates this block; the label shows a value derived from the
                // order's joints. If the first joint returned has a type in group "1" and the
                // method code is MT or PT, the label shows Ⅰ; otherwise it shows that joint's
                // JOT_QualifiedLevel.
                if (!string.IsNullOrEmpty(trust.CH_AcceptGrade))
                {
                    var joints = from x in Funs.DB.HJGL_PW_JointInfo
                                 join y in Funs.DB.HJGL_CH_TrustItem on x.JOT_ID equals y.JOT_ID
                                 where y.CH_TrustID == this.CH_TrustID
                                 select x;
                    // With no joints on the order, the label stays as SetTextTemp left it.
                    if (joints.Count() > 0)
                    {
                        var jointType = BLL.HJGL_WeldService.GetJointTypeByID(joints.First().JOTY_ID);
                        if (ndtType != null && jointType != null && (ndtType.NDT_Code == "MT" || ndtType.NDT_Code == "PT") && jointType.JOTY_Group == "1")
                        {
                            this.drpCH_AcceptGrade.Text = "Ⅰ";
                        }
                        else
                        {
                            this.drpCH_AcceptGrade.Text = (from x in Funs.DB.HJGL_PW_JointInfo
                                                           join y in Funs.DB.HJGL_CH_TrustItem on x.JOT_ID equals y.JOT_ID
                                                           where y.CH_TrustID == this.CH_TrustID
                                                           select x.JOT_QualifiedLevel).FirstOrDefault();
                        }
                    }
                }
                this.txtCH_NDTCriteria.Text = trust.CH_NDTCriteria;
                if (!string.IsNullOrEmpty(trust.CH_SlopeType))
                {
                    var slopeType = BLL.HJGL_GrooveService.GetSlopeTypeByJSTID(trust.CH_SlopeType);
                    if (slopeType != null)
                    {
                        this.drpCH_SlopeType.Text = slopeType.JST_Name;
                    }
                }
                if (!string.IsNullOrEmpty(trust.CH_WeldMethod))
                {
                    var weldMethod = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(trust.CH_WeldMethod);
                    if (weldMethod != null)
                    {
                        this.drpCH_WeldMethod.Text = weldMethod.WME_Name;
                    }
                }
                this.txtCH_Remark.Text = trust.CH_Remark;
                // Loads the items grid only after the header is shown, and only when the order
                // exists.
                this.BindGrid();
            }
        }

        /// <summary>
        /// 清空文本
        /// </summary>
        private void SetTextTemp()
        {
            // Must blank every label PageInfoLoad writes. A label added there without a line here
            // keeps showing the previous order's value.
            this.txtCH_TrustCode.Text = string.Empty;
            this.drpCH_TrustUnit.Text = string.Empty;
            this.drpInstallationId.Text = string.Empty;
            this.txtCH_TrustType.Text = string.Empty;
            this.txtCH_TrustDate.Text = string.Empty;
            this.drpCH_TrustMan.Text = string.Empty;
            this.ckbIsPrint.Checked = false;
            this.lbPrintDate.Text = string.Empty;
            this.lbPrinter.Text = string.Empty;
            this.drpCH_CheckUnit.Text = string.Empty;
            this.drpCH_NDTRate.Text = string.Empty;
            this.drpCH_NDTMethod.Text = string.Empty;
            this.drpCH_AcceptGrade.Text = string.Empty;
            this.txtCH_NDTCriteria.Text = string.Empty;
            this.drpCH_SlopeType.Text = string.Empty;
            this.drpCH_WeldMethod.Text = string.Empty;
            this.txtCH_Remark.Text = string.Empty;
        }
        #endregion

        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging and sorting both re-run the whole query. BindGrid reads the new page and sort
            // from Grid1.
            this.BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value must be a number, because Convert.ToInt32 is used here.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 编辑
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Checks the user's button right for this menu id with the button name "提交". Delete
            // checks the same menu id with "删除".
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "10123AB9-2CC1-494A-6666-FEAB50FCACBE", "提交"))
            {
                // Re-read from the database so the audit check uses the current record. It also
                // returns nothing when no order has been chosen.
                var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(this.CH_TrustID);
                if (trust != null)
                {
                    // An audited order, one with an audit date, cannot be edited. Delete applies
                    // the same rule.
                    if (trust.CH_AuditDate.HasValue)
                    {
                        Alert.ShowInTop("此委托单已审核！", MessageBoxIcon.Warning);
                    }
                    else
                    {
                        string window = string.Format("TrustManageItemEdit.aspx?TrustID={0}", this.CH_TrustID, "编辑 - ");
                        // Saves the order id as the window's state, then opens the item edit page
                        // with the id as TrustID in the query string.
                        PageContext.RegisterStartupScript(Window1.GetSaveStateReference(this.CH_TrustID) + Window1.GetShowReference(window));
                    }
                }
                else
                {
                    Alert.ShowInTop("请选择要修改的无损委托记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "10123AB9-2CC1-494A-6666-FEAB50FCACBE", "删除"))
            {
                var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(this.CH_TrustID);
                if (trust != null)
                {
                    if (trust.CH_AuditDate.HasValue)
                    {
                        Alert.ShowInTop("此委托单已审核！", MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // The order's items are removed first, then the order row itself.
                        BLL.HJGL_TrustManageEditService.DeleteCH_TrustItemByCH_TrustID(this.CH_TrustID);
                        BLL.HJGL_TrustManageEditService.DeleteCH_TrustByCH_TrustID(this.CH_TrustID);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除无损委托");
                        ShowNotify("删除成功！", MessageBoxIcon.Success);
                        // Rebuilds the tree so the deleted order's node is gone.
                        this.InitTreeMenu();
                        // The deleted order is let go: the id, the fields and its items grid are
                        // emptied.
                        this.CH_TrustID = string.Empty;
                        this.SetTextTemp();
                        this.BindGrid();
                        this.PageInfoLoad();
                    }
                }
                else
                {
                    Alert.ShowInTop("请选择要删除的无损委托记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 关闭弹出窗口
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // The edit window may have changed the order, so the tree and the header are reloaded
            // from the database when it closes.
            this.InitTreeMenu();
            this.PageInfoLoad();
        }
        #endregion

        #region 查询条件
        protected void drpIsProjectClosed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the project list for the new open/closed choice. This must happen before
            // InitTreeMenu, which reads drpProjectId.
            this.drpProjectId.Items.Clear();
            this.drpProjectId.DataTextField = "ProjectCode";
            this.drpProjectId.DataValueField = "ProjectId";
            this.drpProjectId.DataSource = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, this.drpIsProjectClosed.SelectedValue, "1");
            this.drpProjectId.DataBind();
            Funs.FineUIPleaseSelect(this.drpProjectId);
            this.InitTreeMenu();
        }

        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each filter change rebuilds the whole tree. The labels and grid stay on the last
            // opened order.
            this.InitTreeMenu();
        }

        protected void drpNdtType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }

        protected void drpIsPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }
        #endregion

        #region 是否打印
        protected void ckbIsPrint_OnCheckedChanged(object sender, EventArgs e)
        {
            // Only a chosen order can be stamped. An empty or null id shows the prompt instead.
            if (!string.IsNullOrEmpty(this.CH_TrustID))
            {
                var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(this.CH_TrustID);
                if (trust == null)
                {
                    Alert.ShowInTop("请选择委托单", MessageBoxIcon.Information);
                    return;
                }
                // Checking stores today's date with the time dropped, and the current user's name.
                // Unchecking clears both, so the order counts as unprinted for the print filter.
                if (this.ckbIsPrint.Checked)
                {
                    trust.CH_PrintDate = DateTime.Now.Date;
                    trust.CH_Printer = this.CurrUser.UserName;
                }
                else
                {
                    trust.CH_PrintDate = null;
                    trust.CH_Printer = null;
                }
                // Saves the change, then reloads the labels from the database so the print date
                // and printer show what was stored. The tree is not rebuilt here.
                BLL.HJGL_TrustManageEditService.PrintCH_Trust(trust);
                this.SetTextTemp();
                this.PageInfoLoad();
            }
            else
            {
                Alert.ShowInTop("请选择委托单", MessageBoxIcon.Information);
            }
        }
        #endregion

        #region 打印
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // The tree's selected node must be the order held in CH_TrustID. A selected project or
            // month node fails this check and shows the prompt.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && this.tvControlItem.SelectedNodeID == this.CH_TrustID)
            {
                var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(this.CH_TrustID);
                // Opening a report also stamps the order as printed today by the current user,
                // just as the checkbox does.
                trust.CH_PrintDate = DateTime.Now.Date;
                trust.CH_Printer = this.CurrUser.UserName;
                BLL.HJGL_TrustManageEditService.PrintCH_Trust(trust);
                this.SetTextTemp();
                this.PageInfoLoad();
                // Opens the report page with report id 4 and the order id as replaceParameter. The
                // null argument formats to an empty varValue.
                PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "4", this.tvControlItem.SelectedNodeID, null, "打印 - ")));
            }
            else
            {
                Alert.ShowInTop("请选择委托单", MessageBoxIcon.Information);
            }
        }

        protected void btnPrint2_Click(object sender, EventArgs e)
        {
            // Same steps as btnPrint_Click; only the report id passed differs, 44 here.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && this.tvControlItem.SelectedNodeID == this.CH_TrustID)
            {
                var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(this.CH_TrustID);
                trust.CH_PrintDate = DateTime.Now.Date;
                trust.CH_Printer = this.CurrUser.UserName;
                BLL.HJGL_TrustManageEditService.PrintCH_Trust(trust);
                this.SetTextTemp();
                this.PageInfoLoad();
                PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "44", this.tvControlItem.SelectedNodeID, null, "打印 - ")));
            }
            else
            {
                Alert.ShowInTop("请选择委托单", MessageBoxIcon.Information);
            }
        }

        protected void btnPrint3_Click(object sender, EventArgs e)
        {
            // Same steps as btnPrint_Click; only the report id passed differs, 99 here.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && this.tvControlItem.SelectedNodeID == this.CH_TrustID)
            {
                var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(this.CH_TrustID);
                trust.CH_PrintDate = DateTime.Now.Date;
                trust.CH_Printer = this.CurrUser.UserName;
                BLL.HJGL_TrustManageEditService.PrintCH_Trust(trust);
                this.SetTextTemp();
                this.PageInfoLoad();
                PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "99", this.tvControlItem.SelectedNodeID, null, "打印 - ")));
            }
            else
            {
                Alert.ShowInTop("请选择委托单", MessageBoxIcon.Information);
            }
        }
        #endregion
    }
}
