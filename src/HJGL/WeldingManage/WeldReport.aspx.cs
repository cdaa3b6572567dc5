/*
 * Browses and maintains daily welding reports for a project picked from the user's projects. The
 * left tree is rebuilt for a chosen month: a root node, one node per distinct weld date, and
 * report nodes loaded only when a date is expanded. Selecting a report stores its id in view
 * state, fills the header labels, binds its joints to the grid and shows a daily amount. IsDelete
 * collects the reasons a report is locked (closed batch or heat treatment), and that text decides
 * edit visibility, edit and delete refusals and red marking in the tree. When the edit window
 * closes, the id it leaves in a hidden field becomes the current report and tree, grid and amount
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using BLL;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldReport : PageBase
    {
        #region 定义项
        /// <summary>
        /// 施工日报主键
        /// </summary>
        public string DReportID
        {
            get
            {
                // Empty on first load. Set by clicking a report node or from the hidden field
                // after the edit window closes. Every query on this page keys on it.
                return (string)ViewState["DReportID"];
            }
            set
            {
                ViewState["DReportID"] = value;
            }
        }

        /// <summary>
        /// 施工日报项目Id
        /// </summary>
        public string ProjectId
        {
            get
            {
                // Filled from the selected report's own record when a report node is clicked.
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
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
                // Keeps the page-size dropdown in step with the grid's configured size.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.DReportID = string.Empty;
                // Defaults the month picker to the current month, which InitTreeMenu uses as the
                // start of its date range.
                txtReportDate.Text = string.Format("{0:yyyy-MM}", DateTime.Now);
                this.drpProject.DataTextField = "ProjectCode";
                this.drpProject.DataValueField = "ProjectId";
                this.drpProject.DataSource = BLL.Base_ProjectService.GetProjectListByUserId(this.CurrUser.UserId, "1");
                drpProject.DataBind();
                // The login project is preselected; the tree queries filter on this dropdown's
                // value.
                this.drpProject.SelectedValue = this.CurrUser.LoginProjectId;

                this.InitTreeMenu();  //加载树
            }
        }
        #endregion

        #region 树加载
        /// <summary>
        /// 树加载
        /// </summary>
        private void InitTreeMenu()
        {
            // Cleared before the month check, so a blank month leaves an empty tree.
            this.tvControlItem.Nodes.Clear();
            if (string.IsNullOrEmpty(this.txtReportDate.Text.Trim()))
            {
                ShowNotify("请选择日报月份！", MessageBoxIcon.Warning);
                return;
            }

            TreeNode rootNode = new TreeNode();
            rootNode.Text = "月份-日期-日报号";
            rootNode.NodeID = "0";
            rootNode.ToolTip = "月份";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);

            //显示日报列表
            DateTime startTime = Funs.GetNewDateTime(this.txtReportDate.Text.Trim()).Value;
            // The range is half-open: from the first day of the chosen month up to, but excluding,
            // the first day of the next month.
            DateTime endTime = startTime.AddMonths(1);
            var dates = from x in Funs.DB.HJGL_BO_WeldReportMain
                        where x.JOT_WeldDate >= startTime && x.JOT_WeldDate < endTime
                        && x.ProjectId == this.drpProject.SelectedValue
                        orderby x.JOT_WeldDate descending
                        select x.JOT_WeldDate;

            // Distinct yields one tree node per weld date, even when several reports share that
            // date.
            foreach (var item in dates.Distinct())
            {
                TreeNode tn = new TreeNode();
                tn.Text = string.Format("{0:yyyy-MM-dd}", item);
                // Date node ids combine the date with the root id "0"; only the node text is
                // parsed later.
                tn.NodeID = item.ToString() + "|" + rootNode.NodeID;
                tn.ToolTip = "日期";
                tn.EnableExpandEvent = true;
                rootNode.Nodes.Add(tn);
                // The placeholder child makes the date node expandable, so NodeExpand fires and
                // BindNodes replaces it with real reports.
                TreeNode newNode = new TreeNode();
                newNode.NodeID = "temp";
                newNode.Text = "正在加载...";
                tn.Nodes.Add(newNode);
            }
        }

        /// <summary>
        /// 节点展开时加载子节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="projectId"></param>
        private void BindNodes(TreeNode node, string projectId)
        {
            // Only date nodes get children. Root and report nodes add nothing here.
            if (node.ToolTip == "日期")
            {
                // Strips the red font markup that an earlier expand may have added, so the text
                // parses back to a date.
                string dateText = node.Text.Replace("<font color='#FF7575'>", string.Empty).Replace("</font>", string.Empty);
                // Reports are filtered by both weld date and project, and ordered by report number
                // descending.
                var allMain = Funs.DB.HJGL_BO_WeldReportMain.Where(x => x.JOT_WeldDate == Funs.GetNewDateTime(dateText) && x.ProjectId == projectId).OrderByDescending(x => x.JOT_DailyReportNo);
                foreach (var weldReportMain in allMain)
                {
                    TreeNode newNode = new TreeNode();

                    if (!string.IsNullOrEmpty(weldReportMain.JOT_DailyReportNo))
                    {
                        newNode.Text = weldReportMain.JOT_DailyReportNo;
                    }
                    else
                    {
                        // Reports without a number still get a visible node.
                        newNode.Text = "未知";
                    }

                    //判断该主表下是否能删除
                    if (!string.IsNullOrEmpty(IsDelete(weldReportMain.DReportID)))
                    {
                        // A locked report turns red, and so do its date node and the root, so the
                        // lock shows even when collapsed. The StartsWith checks stop the markup
                        // being wrapped twice when several reports under one date are locked.
                        newNode.Text = "<font color='#FF7575'>" + newNode.Text + "</font>";
                        if (!node.Text.StartsWith("<font"))
                        {
                            node.Text = "<font color='#FF7575'>" + node.Text + "</font>";
                        }
                        newNode.ToolTip = "该日报下焊口所在批已关闭或已做热处理，不能删除";
                        if (!node.ParentNode.Text.StartsWith("<font"))
                        {
                            node.ParentNode.Text = "<font color='#FF7575'>" + node.ParentNode.Text + "</font>";
                        }
                    }

                    // The report key becomes the node id; NodeCommand reads it back through
                    // SelectedNodeID. Click events are enabled only on these report nodes.
                    newNode.NodeID = weldReportMain.DReportID;
                    newNode.EnableClickEvent = true;
                    node.Nodes.Add(newNode);
                }
            }
        }

        //热处理 
        protected string ConvertISProess(object JOT_ID)
        {
            // Maps the joint's flag "1" to "是" and "0" to "否". It returns an empty string for a
            // null id, a missing joint or any other flag value.
            string op = string.Empty;
            if (JOT_ID != null)
            {
                Model.HJGL_PW_JointInfo jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(JOT_ID.ToString());
                if (jointInfo != null)
                {
                    if (jointInfo.IS_Proess == "1")
                    {
                        op = "是";
                    }
                    else if (jointInfo.IS_Proess == "0")
                    {
                        op = "否";
                    }
                }
            }
            return op;
        }

        /// <summary>
        /// 节点命名查询时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Only report nodes raise this event, so the selected id is a report key.
            DReportID = tvControlItem.SelectedNodeID;
            if (this.DReportID != null)
            {
                Model.HJGL_BO_WeldReportMain weldReportMain = BLL.HJGL_WeldReportService.GetWeldReportByDReportID(this.DReportID);
                this.ProjectId = weldReportMain.ProjectId;
                // BindGrid fills txtJOT_WeldDate through PageInfoLoad, and CalculationAmount reads
                // that label, so this order is required.
                this.BindGrid();
                this.CalculationAmount();
            }
        }

        /// <summary>
        /// 计算日产量
        /// </summary>
        private void CalculationAmount()
        {
            // Cleared first so no figure from a previously selected report remains.
            this.lbAmountInfo.Text = string.Empty;
            // Reads the weld date from the header label. If no report is loaded the label is
            // empty, no date parses and nothing is computed.
            DateTime? weldDate = Funs.GetNewDateTime(this.txtJOT_WeldDate.Text);
            if (weldDate != null)
            {
                List<Model.HJGL_PW_JointInfo> getJoints = BLL.HJGL_PW_JointInfoService.GetJointInfoByDReportId(this.DReportID);
                Model.HJGL_BO_WeldReportMain report = BLL.HJGL_WeldReportService.GetWeldReportByDReportID(this.DReportID);
                // Falls back to the login project when the report record is not found.
                string reportProjectId = report != null ? report.ProjectId : CurrUser.LoginProjectId;
                // The label is overwritten for each joint's cell welder, so it ends with the last
                // non-null value. For example, with welders A then B returning 12 and 7.5, the
                // label shows "7.5". The format "0.##" drops trailing zeros, so 12.50 shows as
                // "12.5".
                foreach (var item in getJoints)
                {
                    decimal? amountDN = BLL.HJGL_PW_JointInfoService.GetWelderDN(reportProjectId, item.JOT_CellWelder, weldDate.Value);
                    if (amountDN != null)
                    {
                        this.lbAmountInfo.Text = string.Format("{0:0.##}", amountDN);
                    }
                }
            }
        }

        /// <summary>
        /// 节点展开前触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            // Clearing removes the placeholder and any children from an earlier expand, so
            // re-expanding does not duplicate reports.
            if (e.Node.Nodes != null)
            {
                e.Node.Nodes.Clear();
            }
            this.BindNodes(e.Node, this.drpProject.SelectedValue);
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Header labels and button visibility are refreshed before the joint rows are loaded.
            this.PageInfoLoad();//页面信息获取

            // Joins each joint to its drawing, NDT rate, welders, method and materials to get
            // display codes. WLO_Code 'F' shows as 安装 and every other code as 预制. The report id is
            // passed as a parameter.
            string strSql = @"SELECT JointInfo.JOT_ID,JointInfo.JOT_JointNo,IsoInfo.ISO_IsoNo,NDTRate.NDTR_Name,
                                     CellWelder.WED_Code AS JOT_CellWelderCode,FloorWelder.WED_Code AS JOT_FloorWelderCode,
                                     (CASE WHEN JointInfo.WLO_Code ='F' THEN '安装' ELSE '预制' END) AS WLO_CodeName,
                                     JointInfo.JOT_JointAttribute,JointInfo.JOT_Location,JointInfo.JOT_Size,JointInfo.JOT_DoneDin,
                                     JointInfo.JOT_Dia,JointInfo.JOT_Sch,WeldMethod.WME_Name,WeldMat.WMT_MatCode AS WeldMatCode,WeldSilk.WMT_MatCode AS WeldSilkCode
                              FROM HJGL_PW_JointInfo AS JointInfo
                              LEFT JOIN HJGL_PW_IsoInfo AS IsoInfo ON JointInfo.ISO_ID =IsoInfo.ISO_ID
                              LEFT JOIN HJGL_BS_NDTRate AS NDTRate ON JointInfo.NDTR_ID =NDTRate.NDTR_ID
                              LEFT JOIN HJGL_BS_Welder AS CellWelder ON JointInfo.JOT_CellWelder =CellWelder.WED_ID
                              LEFT JOIN HJGL_BS_Welder AS FloorWelder ON JointInfo.JOT_FloorWelder =FloorWelder.WED_ID
                              LEFT JOIN HJGL_BS_WeldMethod AS WeldMethod ON WeldMethod.WME_ID = JointInfo.WME_ID
                              LEFT JOIN HJGL_BS_WeldMaterial AS WeldMat ON WeldMat.WMT_ID=JointInfo.JOT_WeldMat
                              LEFT JOIN HJGL_BS_WeldMaterial AS WeldSilk ON WeldSilk.WMT_ID=JointInfo.JOT_WeldSilk
                              WHERE JointInfo.DReportID=@DReportID";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@DReportID", this.DReportID));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount takes the unfiltered row count; the PageBase helpers then apply the
            // grid's filters and cut out the current page.
            this.Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 页面信息加载
        /// </summary>
        private void PageInfoLoad()
        {
            // Both buttons stay hidden unless a report record is found below.
            this.btnEdit.Hidden = true;
            this.btnDelete.Hidden = true;

            // The reset clears the labels, so a missing report leaves the header blank.
            this.SimpleForm1.Reset(); //表单重置，保证以前的文本框没有数据

            Model.HJGL_BO_WeldReportMain row = BLL.HJGL_WeldReportService.GetWeldReportByDReportID(this.DReportID);
            if (row != null)
            {
                this.txtDReportID.Text = row.JOT_DailyReportNo;
                if (!string.IsNullOrEmpty(row.BSU_ID))
                {
                    Model.Base_Unit Unit = BLL.Base_UnitService.GetUnit(row.BSU_ID);
                    if (Unit != null)
                    {
                        this.drpUnit.Text = Unit.UnitName;
                    }
                }

                if (!string.IsNullOrEmpty(row.InstallationId))
                {
                    Model.Project_Installation Installation = BLL.Project_InstallationService.GetInstallationByInstallationId(row.InstallationId);
                    if (Installation != null)
                    {
                        this.drpInstall.Text = Installation.InstallationName;
                    }
                }

                if (!string.IsNullOrEmpty(row.CHT_Tabler))
                {
                    Model.Sys_User UnitMasterId = BLL.Sys_UserService.GetUsersByUserId(row.CHT_Tabler);
                    if (UnitMasterId != null)
                    {
                        this.drpCHT_Tabler.Text = UnitMasterId.UserName;
                    }
                }

                this.txtJOT_WeldDate.Text = string.Format("{0:yyyy-MM-dd}", row.JOT_WeldDate);
                this.txtCHT_TableDate.Text = string.Format("{0:yyyy-MM-dd}", row.CHT_TableDate);
                this.txtJOT_Remark.Text = row.JOT_Remark;

                // Delete is shown for any loaded report, and the click checks the lock again. Edit
                // is shown only when IsDelete returns an empty string.
                this.btnDelete.Hidden = false;
                if (string.IsNullOrEmpty(IsDelete(row.DReportID)))
                {
                    this.btnEdit.Hidden = false;
                }
            }
        }

        /// <summary>
        /// 判断该主表下是否能删除或能编辑
        /// </summary>
        /// <param name="dReportID"></param>
        /// <returns></returns>
        private string IsDelete(string dReportID)
        {
            // Returns an empty string when the report may be edited or deleted; otherwise it
            // returns a message naming the blocking joints. For example, one joint in a closed
            // batch gives "该日报下焊口所在批已关闭！焊口号：…；所在批号：…".
            string op = string.Empty;
            var joints = from x in Funs.DB.HJGL_PW_JointInfo
                         where x.DReportID == dReportID
                         select x;

            // Count and the loop below each run their own query against the joint table.
            if (joints.Count() > 0)
            {
                string strJotNo1 = string.Empty;
                foreach (var item in joints)
                {
                    Model.HJGL_BO_BatchDetail batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByJotId(item.JOT_ID);
                    if (batchDetail != null)
                    {
                        Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(batchDetail.BatchId);
                        // Only batches whose nullable BatchIsClosed is true block the report.
                        if (batch != null && batch.BatchIsClosed == true)
                        {
                            strJotNo1 = strJotNo1 + "焊口号：" + item.JOT_JointNo + "；所在批号：" + batch.BatchCode;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(strJotNo1))
                {
                    op = op + "该日报下焊口所在批已关闭！" + strJotNo1;
                }
            }

            // Rows from the heat-treatment view whose HotProessId is set count as heat-treated
            // joints of this report.
            var jointHots = from x in Funs.DB.View_HotProessItem
                            where x.DReportID == dReportID && x.HotProessId != null
                            select x;

            if (jointHots.Count() > 0)
            {
                string strJotNo2 = string.Empty;
                foreach (var itemHot in jointHots)
                {
                    strJotNo2 = strJotNo2 + "焊口号：" + itemHot.JOT_JointNo;
                    // If the heat-treatment record is missing, only the joint number is added to
                    // the message.
                    Model.HJGL_HotProess hot = Funs.DB.HJGL_HotProess.FirstOrDefault(x => x.HotProessId == itemHot.HotProessId);
                    if (hot != null)
                    {
                        strJotNo2 = strJotNo2 + "；热处理单号：" + hot.HotProessNo;
                    }
                }
                // The heat-treatment part is appended after any closed-batch part, so both reasons
                // can appear together.
                op = op + "该日报下焊口已做热处理！" + strJotNo2;
            }
            return op;
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Each page change reloads the rows from the database before paging.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        /// <summary>
        /// 设置分页数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each page-size option must parse as an integer.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 维护相关操作
        #region 新增按钮
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Creating a report needs the add permission. The edit page opens with an empty id.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "5TYHMD2F-2582-4DEB-6666-6E9DCFEFBGHO", "增加"))
            {
                string windowsUrl = String.Format("WeldReportEdit.aspx?DReportID={0}", string.Empty, "新增 - ");
                // Saving window state into the hidden field lets the edit page hand back the saved
                // report id, which Window1_Close reads.
                PageContext.RegisterStartupScript(Window1.GetSaveStateReference(this.hdDReportID.ClientID) + Window1.GetShowReference(windowsUrl));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);

            }
        }
        #endregion

        #region 修改按钮
        /// <summary>
        /// 修改按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Editing needs submit permission, and locked reports are refused even when the button
            // is visible.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "5TYHMD2F-2582-4DEB-6666-6E9DCFEFBGHO", "提交"))
            {
                if (!string.IsNullOrEmpty(this.IsDelete(this.DReportID)))
                {
                    ShowNotify("已使用单据不能修改！", MessageBoxIcon.Warning);
                    return;
                }
                Model.HJGL_BO_WeldReportMain weldReportMain = BLL.HJGL_WeldReportService.GetWeldReportByDReportID(this.DReportID);
                // No record is found when no report is selected, for example when the id is still
                // empty.
                if (weldReportMain != null)
                {
                    string windowsUrl = String.Format("WeldReportEdit.aspx?DReportID={0}", this.DReportID, "编辑 - ");
                    PageContext.RegisterStartupScript(Window1.GetSaveStateReference(this.hdDReportID.ClientID) + Window1.GetShowReference(windowsUrl));
                }
                else
                {
                    ShowNotify("请先选择日报！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除按钮
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deleting needs the delete permission.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "5TYHMD2F-2582-4DEB-6666-6E9DCFEFBGHO", "删除"))
            {
                // The lock check runs first, and the full list of reasons is shown in a top-level
                // alert.
                string strResult = IsDelete(DReportID);
                if (!string.IsNullOrEmpty(strResult))
                {
                    Alert.ShowInTop(strResult, MessageBoxIcon.Warning);
                }
                else
                {
                    if (!string.IsNullOrEmpty(DReportID))
                    {
                        var joints = BLL.HJGL_PW_JointInfoService.GetJointInfosByDReportID(this.DReportID);
                        if (joints.Count() > 0)
                        {
                            // Each joint is detached before the report is deleted. The report
                            // link, both welders and DoneDin are cleared, the joint number is
                            // updated in "Delete" mode and its batch detail is removed.
                            foreach (var item in joints)
                            {
                                item.DReportID = null;
                                item.JOT_CellWelder = null;
                                item.JOT_FloorWelder = null;
                                item.JOT_DoneDin = null;
                                BLL.HJGL_PW_JointInfoService.UpdateJointInfoByDReport(item);
                                BLL.HJGL_PW_JointInfoService.UpdateJointNoAddG(item.JOT_ID, item.JOT_JointAttribute, "Delete");
                                BLL.HJGL_BO_BatchDetailService.DeleteBatchDetail(item.JOT_ID);
                            }
                        }
                        BLL.HJGL_WeldReportService.DeleteWeldReportByDReportID(DReportID);
                        // The deletion is logged against the login project.
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊接日报");

                        Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                        // The tree is rebuilt without the deleted report. BindGrid then finds no
                        // record for the old id, so the header stays reset and the grid is empty.
                        this.InitTreeMenu();  //重新加载树
                        this.BindGrid();
                    }
                    else
                    {
                        ShowNotify("请先选择日报！", MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 弹出框关闭后触发的事件
        /// <summary>
        /// 弹出框关闭后触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // The id written back by the edit window becomes the current report. Clearing the
            // hidden field afterwards makes the next window start empty.
            this.DReportID = this.hdDReportID.Text;
            this.BindGrid();
            this.InitTreeMenu();  //重新加载树
            this.hdDReportID.Text = string.Empty;
            this.CalculationAmount();
        }
        #endregion

        /// <summary>
        /// 文本改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // A new month rebuilds the tree and rebinds the grid for the currently selected report
            // id.
            this.InitTreeMenu();
            this.BindGrid();
        }

        /// <summary>
        /// 下拉改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the project rebuilds the tree for that project; the current report id is
            // left as it was.
            this.InitTreeMenu();
            this.BindGrid();
        }

        /// <summary>
        /// 打印按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
