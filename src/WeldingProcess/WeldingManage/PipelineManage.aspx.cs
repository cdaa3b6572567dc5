/*
 * Shows the pipelines of the logged-in project in a paged grid, driven by a three-level tree of
 * installation, unit and work area. Page_Load builds the tree with InitTreeMenu, which loads the
 * project's installations, work areas and units into memory and hands them to the recursive
 * BindNodes. Clicking a work-area node, searching, paging, sorting, changing page size or closing
 * either popup window rebinds the grid through BindGrid. BindGrid reads the tree's selected node
 * ID and the search boxes to build a parameterised query, then pages the result and sets footer
 * totals. Add, edit and delete first check a button permission for one shared menu id, and delete
 * is refused for any pipeline that has welded joints.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;
using BLL;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class PipelineManage : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Aligns the page-size dropdown with the grid's starting PageSize, so the first
                // dropdown change starts from the size actually in use.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // 绑定树控件
                this.InitTreeMenu();
                // Column choices are saved per user under the key "Pipeline"; with no saved record
                // the grid keeps the column visibility from its markup.
                var q = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "Pipeline");
                if (q != null)
                {
                    this.GetShowColumn(q.Columns);
                }
            }
        }

        /// <summary>
        /// 项目选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the tree is rebuilt here; the grid keeps its current rows until a node is
            // clicked or a search runs.
            this.InitTreeMenu();
        }

        /// <summary>
        /// 跟新树
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first stops a rebuild, such as a tree search, from adding duplicate nodes.
            this.tvControlItem.Nodes.Clear();
            var projectInstallation = Funs.DB.Project_Installation.Select(x=>x);
            var projectWorkArea = Funs.DB.Project_WorkArea.Select(x=>x);
            var projectUnit = Funs.DB.Project_Unit.Select(x => x);
            // The three lists are materialised with ToList, so every later filter and join,
            // including those in BindNodes, runs in memory against the current login project.
            var iProjectInstallations = projectInstallation.Where(x => x.ProjectId == CurrUser.LoginProjectId).ToList();
            var iProjectWorkAreas = projectWorkArea.Where(x => x.ProjectId == CurrUser.LoginProjectId).ToList();
            var iProjectUnits = projectUnit.Where(x => x.ProjectId == CurrUser.LoginProjectId).ToList();
            // The emptiness check uses the untrimmed text but the match uses the trimmed text, so
            // a box of only spaces matches every work area through Contains(""), which only
            // re-sorts them by code.
            if (!string.IsNullOrEmpty(this.txtWorkArea.Text))
            {
                iProjectWorkAreas = (from x in iProjectWorkAreas where x.WorkAreaCode.Contains(this.txtWorkArea.Text.Trim()) orderby x.WorkAreaCode select x).ToList();
                // Installations and units survive only if a remaining work area points at them.
                // For example, text "A1" keeping work areas A1-01 and A1-02 of installation I3
                // leaves I3 as the only installation.
                iProjectInstallations = (from x in iProjectInstallations
                                         join y in iProjectWorkAreas
                                          on x.InstallationId equals y.InstallationId
                                         select x).Distinct().ToList();
                iProjectUnits = (from x in iProjectUnits
                                         join y in iProjectWorkAreas
                                          on x.UnitId equals y.UnitId
                                         select x).Distinct().ToList();
            }
            // A null parent node tells BindNodes to build the top, installation level.
            BindNodes(null, iProjectInstallations, iProjectWorkAreas, iProjectUnits);
        }

        /// <summary>
        /// 绑定节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pInstallation"></param>
        /// <param name="pWorkArea"></param>
        /// <param name="pUnits"></param>
        private void BindNodes(TreeNode node, List<Model.Project_Installation> pInstallation, List<Model.Project_WorkArea> pWorkArea, List<Model.Project_Unit> pUnits)
        {
            // The node's ToolTip text marks its level (installation, then company). Those resource
            // strings must stay distinct, or a node would be expanded as the wrong level.
            if (node == null)  // 区域标段
            {
                var iProjectInstallations = pInstallation;
                // Looks up the current user's own unit in this project. If that unit's UnitType
                // contains neither "1" nor "2", the user only sees installations where a work area
                // is assigned to their unit. If the unit is not found, every installation is
                // shown.
                var projectUnit = Funs.DB.Project_Unit.FirstOrDefault(x => x.ProjectId == CurrUser.LoginProjectId && x.UnitId == CurrUser.UnitId);
                if (projectUnit != null)
                {
                    if (!projectUnit.UnitType.Contains("2") && !projectUnit.UnitType.Contains("1"))
                    {
                        // The join yields one row per matching work area, so Distinct removes
                        // repeated installations. It works because the rows are the same in-memory
                        // entity instances.
                        iProjectInstallations = (from b in (from x in pInstallation
                                                            join y in pWorkArea
                                                             on x.InstallationId equals y.InstallationId
                                                            select new { x, y })
                                                 where b.y.UnitId == CurrUser.UnitId
                                                 orderby b.x.InstallationId
                                                 select b.x).Distinct().ToList();
                    }
                }
                foreach (var item in iProjectInstallations)
                {
                    TreeNode newNode = new TreeNode();
                    newNode.NodeID = item.InstallationId;
                    newNode.Text = item.InstallationName;
                    newNode.ToolTip = Resources.Lan.InstallationName;
                    newNode.Expanded = true;
                    this.tvControlItem.Nodes.Add(newNode);
                    // Recurses straight away, so each installation node is filled with its unit
                    // children before the next installation is added.
                    BindNodes(newNode, pInstallation, pWorkArea, pUnits);
                }
            }
            else if (node.ToolTip == Resources.Lan.InstallationName)// 单位工程
            {
                List<Model.Project_Unit> getProjectUnits = null;
                var pUnit = Funs.DB.Project_Unit.FirstOrDefault(x => x.ProjectId == CurrUser.LoginProjectId && x.UnitId == CurrUser.UnitId);
                // Uses the same UnitType test as the root level. Under that restriction only the
                // user's own unit appears. In both branches, only units whose UnitType contains
                // "5" and that have a work area in this installation are listed.
                if (pUnit!=null && !pUnit.UnitType.Contains("2") && !pUnit.UnitType.Contains("1"))
                {
                    getProjectUnits = (from b in (from x in pUnits
                                                  join y in pWorkArea
                                                      on x.UnitId equals y.UnitId
                                                  select new { x, y })
                                       where b.y.InstallationId == node.NodeID && b.x.UnitType.Contains("5") && b.x.UnitId == CurrUser.UnitId
                                       select b.x).ToList();
                }
                else
                {
                    getProjectUnits = (from b in (from x in pUnits
                                                  join y in pWorkArea
                                                   on x.UnitId equals y.UnitId
                                                  select new { x, y })
                                       where b.y.InstallationId == node.NodeID && b.x.UnitType.Contains("5")
                                       select b.x).ToList();
                }
                // The join repeats a unit once per work area it owns in this installation;
                // Distinct collapses those repeats, and the units are then ordered by InTime.
                getProjectUnits = (from x in getProjectUnits
                                  orderby x.InTime
                                  select x).Distinct().ToList();
                foreach (var getProjectUnit in getProjectUnits)
                {
                    // A project unit with no matching base unit record gets no node, and so
                    // neither do its work areas.
                    var unit = BLL.Base_UnitService.GetUnit(getProjectUnit.UnitId);
                    if (unit != null)
                    {
                        TreeNode newNode = new TreeNode();
                        newNode.Text = unit.UnitName;
                        newNode.NodeID = getProjectUnit.UnitId + "|" + node.NodeID;
                        newNode.ToolTip = Resources.Lan.CompanyName;
                        node.Nodes.Add(newNode);
                        BindNodes(newNode, pInstallation, pWorkArea, pUnits);
                    }
                }
            }
            else if (node.ToolTip == Resources.Lan.CompanyName)// 单位工程
            {
                // Uses the parent installation node's ID and the unit part of this node's ID, so
                // only work areas belonging to both appear under this unit.
                var getWorkAreas = from x in pWorkArea where x.InstallationId == node.ParentNode.NodeID && x.UnitId == node.NodeID.Split('|')[0] select x; // 绑定该节点下 单位工程数据
                getWorkAreas = from x in getWorkAreas orderby x.WorkAreaCode descending select x;
                // This query is not run here. Each Count below sends its own database query, one
                // per work area.
                var pipelines = from x in Funs.DB.Pipeline_Pipeline select x;
                foreach (var q in getWorkAreas)
                {
                    // The count covers pipelines of this project, unit and work area. The text
                    // then reads like "WA01【12】" followed by the localised pipeline word.
                    var pipCount = pipelines.Count(x => x.ProjectId == this.CurrUser.LoginProjectId && x.UnitId == (node.NodeID.Split('|')[0]) && x.WorkAreaId == q.WorkAreaId);
                    TreeNode newNode = new TreeNode();
                    newNode.Text = q.WorkAreaCode+"【"+pipCount+"】"+ Resources.Lan.Pipeline;
                    // Work-area nodes carry the bare WorkAreaId, which BindGrid and btnNew_Click
                    // read from SelectedNodeID as a work-area key. These are also the only nodes
                    // with a click event.
                    newNode.NodeID = q.WorkAreaId;
                    newNode.EnableClickEvent = true;
                    newNode.ToolTip = Resources.Lan.Area;
                    node.Nodes.Add(newNode);
                }
            }
        }

        /// <summary>
        /// 树节点点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // The grid is filtered by whichever node is now selected, through SelectedNodeID
            // inside BindGrid.
            this.BindGrid();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Every filter is added as a SqlParameter rather than spliced into the SQL text. The
            // ProjectId condition is always present, so results never cross projects.
            string strSql =
                    @"SELECT ProjectId,WorkAreaId,PipelineId,PipelineCode,UnitName,MediumCode,PipingClassCode,
                                     SystemNumber,WorkAreaCode,WorkPackageCode,SingleNumber,SubSystemNumber,Sheet,PipeSegment,
                                     DrawingsNum,MaterialCode,Specification,DesignTemperature,TestPressure,DesignPressure,
                                     IfPicklingStr,Remark,TotalDin,JointCount
                                FROM View_Pipeline_Pipeline WHERE ProjectId= @ProjectId";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            // With no node selected, the grid shows the whole project.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += " AND WorkAreaId =@WorkAreaId";
                listStr.Add(new SqlParameter("@WorkAreaId", this.tvControlItem.SelectedNodeID));
            }
            if (!string.IsNullOrEmpty(this.txtPipelineCode.Text.Trim()))     //管线号
            {
                strSql += " AND PipelineCode LIKE @PipelineCode";
                // The search text is wrapped in % so it matches anywhere in the pipeline code. For
                // example, "100" matches "P-1001-A".
                listStr.Add(new SqlParameter("@PipelineCode", "%" + this.txtPipelineCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtSingleNumber.Text.Trim()))     //单线图号
            {
                strSql += " AND SingleNumber LIKE @SingleNumber";
                listStr.Add(new SqlParameter("@SingleNumber", "%" + this.txtSingleNumber.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql,parameter);
            Grid1.RecordCount = tb.Rows.Count;
            // Passes the grid's FilteredData and the full query result to the PageBase helper
            // before paging.
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            // Only this page slice is bound. The summary below receives the full, unpaged table,
            // so footer totals cover every matching row, not just the visible page.
            DataTable table = this.GetPagedDataTable(Grid1, tb);

            this.OutputSummaryData(tb);

            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 输出统计信息
        /// </summary>
        /// <param name="tb"></param>
        private void OutputSummaryData(DataTable tb)
        {
            decimal TotalDin = 0;
            int JointCount = 0;
            // ToString turns DBNull cells into empty strings before parsing. For example, TotalDin
            // values 2.5, 4 and null with JointCount 3, 5 and 0 give totals of 6.5 and 8.
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                TotalDin += Funs.GetNewDecimalOrZero(tb.Rows[i]["TotalDin"].ToString());
                JointCount += Funs.GetNewIntOrZero(tb.Rows[i]["JointCount"].ToString());
            }
            JObject summary = new JObject();
            // The "total" label goes into the PipelineCode column so it shows in that column's
            // footer cell.
            summary.Add("PipelineCode", Resources.Lan.Total);
            summary.Add("TotalDin", TotalDin);
            summary.Add("JointCount", JointCount);

            Grid1.SummaryData = summary;
        }


        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The grid is bound by hand, so each paging, sorting or page-size change stores the
            // new state first and then requeries through BindGrid.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        /// <summary>
        /// 设置分页行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values must be integer strings, since Convert.ToInt32 throws on
            // anything else.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 树节点查询按钮 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnTreeSearch_Click(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }
        #endregion
        #region 编辑数据
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Every action on this page checks the same menu id, with the action name ("修改", "增加",
            // "删除") selecting which button permission is required.
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-6UIO-3EFM-5TGED48F0001", "修改"))
            {
                // Opens the edit window for the grid's selected row, passing its ID as PipelineId.
                PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("PipelineManageEdit.aspx?PipelineId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 右键菜单事件
        /// <summary>
        /// 增加管线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-6UIO-3EFM-5TGED48F0001", "增加"))
            {
                // A new pipeline needs an existing work area as its parent. Selecting an
                // installation or unit node, or nothing, fails this lookup and shows the prompt
                // instead.
                Model.Project_WorkArea getWorkArea = BLL.Project_WorkAreaService.GetProject_WorkAreaByWorkAreaId(this.tvControlItem.SelectedNodeID);
                if (getWorkArea != null)
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("PipelineManageEdit.aspx?workAreaId={0}", this.tvControlItem.SelectedNodeID, "新增 - ")));
                }
                else
                {
                    ShowNotify(Resources.Lan.PleaseSelectAreaFirst, MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-6UIO-3EFM-5TGED48F0001", "修改"))
            {

                // Only SelectedRowID is passed to the edit page, so with several rows selected a
                // single pipeline is opened.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                    return;
                }
                PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("PipelineManageEdit.aspx?PipelineId={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-6UIO-3EFM-5TGED48F0001", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                    return;
                }
                // When several rows are selected, blocking messages are suppressed. Pipelines that
                // cannot be deleted are then skipped without an alert, while the others are still
                // deleted.
                bool isShow = true;
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each row is the pipeline ID used for the check, the
                    // delete and the log entry.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    if (this.judgementDelete(id, isShow))
                    {
                        Pipeline_PipelineService.DeletePipeline(id);
                        // Each successful delete is logged separately with the pipeline ID, under
                        // the same menu id and action name as the permission check.
                        BLL.Sys_LogService.AddLog(Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-6UIO-3EFM-5TGED48F0001", "删除", id);
                        ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                    }
                }
                // Rebinds once after the loop, so the grid and its totals drop every deleted row
                // together.
                BindGrid();
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 窗体关闭事件
        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region  删除判断
        /// <summary>
        /// 删除判断
        /// </summary>
        /// <param name="id"></param>
        private bool judgementDelete(string id, bool isShow)
        {
            #region 必须先删除该焊口底下管线,对应日焊接报表
            string strName = string.Empty;
            string idsName = string.Empty;
            // A pipeline is blocked from deletion when any of its weld joints has a
            // WeldingDailyId. Joints without one do not block it.
            var pipelineWelds = Funs.DB.Pipeline_WeldJoint.Where(x => x.PipelineId == id && x.WeldingDailyId != null);
            // Count() runs one query and the foreach runs another, and each joint then adds its
            // own daily-report lookup.
            if (pipelineWelds.Count() > 0)
            {
                foreach (var item in pipelineWelds)
                {
                    // Builds the alert text by listing each joint code, followed by its daily
                    // report code when that report is found.
                    idsName += Resources.Lan.WeldingJointNumber + "：" + item.WeldJointCode;
                    var welding = Funs.DB.Pipeline_WeldingDaily.FirstOrDefault(x => x.WeldingDailyId == item.WeldingDailyId);
                    if (welding != null)
                    {
                        idsName += "；" + Resources.Lan.DailyWeldingReportNumber + ":" + welding.WeldingDailyCode;
                    }
                }
                strName = Resources.Lan.WeldingJointOfThePipeline + ":" + idsName;
            }
            #endregion
            // An empty message means no joint blocked the delete, so the caller may go ahead.
            if (string.IsNullOrEmpty(strName))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(strName, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        protected void btnSelectColumn_Click(object sender, EventArgs e)
        {
            // Opens the column picker, which saves the user's choices that Window2_Close reads
            // back.
            PageContext.RegisterStartupScript(Window2.GetShowReference(string.Format("../../WeldingManage/PipelineShowColumn.aspx", "显示列 - ")));
        }

        protected void Window2_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinds the grid, then reapplies the saved column choices so the picker's changes
            // show without a page reload.
            this.BindGrid();
            var q = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "Pipeline");
            if (q != null)
            {
                this.GetShowColumn(q.Columns);
            }
        }

        /// <summary>
        /// The saved value is a comma-separated list of column indexes. Columns 1 to 21 are hidden
        /// and the listed ones shown again, while column 0 and any index above 21 keep their state.
        /// For example, "2,5,9" leaves columns 0, 2, 5 and 9 visible in that range.
        /// </summary>
        private void GetShowColumn(string column)
        {
            if (!string.IsNullOrEmpty(column))
            {
                this.Grid1.Columns[1].Hidden = true;
                this.Grid1.Columns[2].Hidden = true;
                this.Grid1.Columns[3].Hidden = true;
                this.Grid1.Columns[4].Hidden = true;
                this.Grid1.Columns[5].Hidden = true;
                this.Grid1.Columns[6].Hidden = true;
                this.Grid1.Columns[7].Hidden = true;
                this.Grid1.Columns[8].Hidden = true;
                this.Grid1.Columns[9].Hidden = true;
                this.Grid1.Columns[10].Hidden = true;
                this.Grid1.Columns[11].Hidden = true;
                this.Grid1.Columns[12].Hidden = true;
                this.Grid1.Columns[13].Hidden = true;
                this.Grid1.Columns[14].Hidden = true;
                this.Grid1.Columns[15].Hidden = true;
                this.Grid1.Columns[16].Hidden = true;
                this.Grid1.Columns[17].Hidden = true;
                this.Grid1.Columns[18].Hidden = true;
                this.Grid1.Columns[19].Hidden = true;
                this.Grid1.Columns[20].Hidden = true;
                this.Grid1.Columns[21].Hidden = true;
                var columnNum = column.Split(',').ToList();
                foreach (var c in columnNum)
                {
                    // Convert.ToInt32 throws on any entry that is not a number, including the
                    // empty entry a trailing comma creates. An index outside the grid's columns
                    // throws as well.
                    this.Grid1.Columns[Convert.ToInt32(c)].Hidden = false;
                }
            }
        }
    }
}
