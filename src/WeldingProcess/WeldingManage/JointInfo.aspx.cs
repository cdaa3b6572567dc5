/*
 * Lets a user browse the weld joints of the login project. A tree on the left lists installations,
 * units, work areas and pipelines, and a paged grid on the right shows the joints of the selected
 * pipeline node. InitTreeMenu filters work areas by the pipeline-code search text, keeps only the
 * installations and units that own a matching work area, and BindNodes then recurses down the
 * levels. Pipeline nodes are loaded only when a work-area node is expanded. Clicking a pipeline,
 * searching, paging, sorting and closing editor windows all rebuild the grid through BindGrid,
 * which filters by the tree's selected node id. Add, edit and delete check button permissions for
 * one fixed menu id, and the Excel export rebinds the grid with a single large page.
 */
using BLL;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class JointInfo : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Done only on the first request, so postbacks from the tree, grid or buttons don't
            // rebuild the tree or reset the user's page size and column choices.
            if (!IsPostBack)
            {
                // Shows the grid's current page size in the dropdown;
                // ddlPageSize_SelectedIndexChanged later copies the value the other way.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.InitTreeMenu();

                // Loads this user's saved column choice under the key "Joint". Window4_Close
                // repeats this lookup after the column dialog closes. When nothing is saved, the
                // grid keeps the column visibility set in its markup.
                Model.Sys_UserShowColumns column = BLL.UserShowColumnsService.GetColumnsByUserId(CurrUser.UserId, "Joint");
                if (column != null)
                {
                    this.GetShowColumn(column.Columns);
                }
                // Only the account with exactly this name sees the delete-all menu item;
                // btnMenuDelAll_Click checks the same account again on the server.
                if (CurrUser.Account == "gly")
                {
                    btnMenuDelAll.Hidden = false;
                }
                else
                {
                    btnMenuDelAll.Hidden = true;
                }
            }
        }
        #endregion

        #region 树事件

        #region 加载树及节点绑定
        /// <summary>
        /// 加载树及节点绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu(); // 台账树绑定
        }

        /// <summary>
        /// Called again from the search, project-change and window-close handlers, so it must start
        /// from an empty tree.
        /// </summary>
        private void InitTreeMenu() //台账树
        {
            // Without clearing, each rebuild would add a second copy of every root node.
            this.tvControlItem.Nodes.Clear();

            var projectInstallation = from x in Funs.DB.Project_Installation select x;
            var projectWorkArea = from x in Funs.DB.Project_WorkArea select x;
            var projectUnit = from x in Funs.DB.Project_Unit select x;
            var pPipeline = from x in Funs.DB.Pipeline_Pipeline select x;

            var installationlList = projectInstallation.Where(x => x.ProjectId == this.CurrUser.LoginProjectId).ToList();
            var workAreaList = projectWorkArea.Where(x => x.ProjectId == this.CurrUser.LoginProjectId).ToList();
            var unitList = projectUnit.Where(x => x.ProjectId == this.CurrUser.LoginProjectId).ToList();

            // Work area ids of the project's pipelines whose code contains the search text. An
            // empty search box matches every pipeline, so every work area with at least one
            // pipeline stays. Work areas without any matching pipeline drop out of the tree.
            List<string> workAreaIdList = pPipeline.Where(x => x.ProjectId == this.CurrUser.LoginProjectId && x.PipelineCode.Contains(this.txtPipelineCode.Text.Trim())).OrderBy(x => x.PipelineCode).Select(x => x.WorkAreaId).Distinct().ToList();
            workAreaList = workAreaList.Where(x => workAreaIdList.Contains(x.WorkAreaId)).OrderBy(x => x.WorkAreaCode).ToList();
            // The join yields an installation once per matching work area, so an installation with
            // three matching areas would appear three times; Distinct removes the repeats.
            installationlList = installationlList.Join(workAreaList, x => x.InstallationId, y => y.InstallationId, (x, y) => x).Distinct().ToList();
            // Same narrowing for units, through the UnitId of each remaining work area.
            unitList = unitList.Join(workAreaList, x => x.UnitId, y => y.UnitId, (x, y) => x).Distinct().ToList();
            // A null node tells BindNodes to build the root level.
            BindNodes(null, installationlList, workAreaList, unitList);
        }
        /// <summary>
        /// 树节点绑定
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pInstallation"></param>
        /// <param name="pWorkArea"></param>
        /// <param name="pUnits"></param>
        private void BindNodes(TreeNode node, List<Model.Project_Installation> pInstallation, List<Model.Project_WorkArea> pWorkArea, List<Model.Project_Unit> pUnits)
        {
            // The node's ToolTip text selects the level being built: null builds installations,
            // the installation text builds units, the unit text builds work areas, and the area
            // text adds a placeholder. Changing these resource strings changes this dispatch.
            if (node == null)
            {
                var installations = pInstallation;

                // The current user's own unit in this project, read from the database rather than
                // from the filtered lists.
                var projectUnit = Funs.DB.Project_Unit.FirstOrDefault(x => x.ProjectId == this.CurrUser.LoginProjectId && x.UnitId == this.CurrUser.UnitId);
                // When the user's unit type contains neither "1" nor "2", the root shows only
                // installations where the user's unit has a work area. A user with no project-unit
                // record sees every filtered installation.
                if (projectUnit != null && !projectUnit.UnitType.Contains("2") && !projectUnit.UnitType.Contains("1"))
                {
                    // This branch orders by InstallationId; the unrestricted branch keeps the
                    // order of the incoming list.
                    installations = (from x in pInstallation
                                     join y in pWorkArea on x.InstallationId equals y.InstallationId
                                     where y.UnitId == this.CurrUser.UnitId
                                     orderby x.InstallationId select x).Distinct().ToList();
                }
                foreach (var item in installations)
                {
                    TreeNode newNew = new TreeNode();
                    newNew.NodeID = item.InstallationId;
                    newNew.Text = item.InstallationName;
                    newNew.ToolTip = Resources.Lan.InstallationName;
                    newNew.Expanded = true;
                    this.tvControlItem.Nodes.Add(newNew);

                    // Recursing at once builds units and work areas eagerly; only pipelines are
                    // deferred until expand.
                    BindNodes(newNew, pInstallation, pWorkArea, pUnits);
                }
            }
            else if (node.ToolTip == Resources.Lan.InstallationName)
            {
                List<Model.Project_Unit> units = null;
                // This lookup uses the filtered unit list. If the user's unit owns no matching
                // work area it is missing here, so projectUnit is null and the unrestricted branch
                // lists all type "5" units.
                var projectUnit = pUnits.FirstOrDefault(x => x.UnitId == this.CurrUser.UnitId);
                if (projectUnit != null && !projectUnit.UnitType.Contains("2") && !projectUnit.UnitType.Contains("1"))
                {
                    // Under an installation, only units whose type equals "5" appear. This branch
                    // also keeps only the user's own unit.
                    units = (from x in pUnits
                             join y in pWorkArea on x.UnitId equals y.UnitId
                             where y.InstallationId == node.NodeID && x.UnitType == "5" && y.UnitId == this.CurrUser.UnitId
                             select x).ToList();
                }
                else
                {
                    units = (from x in pUnits
                             join y in pWorkArea on x.UnitId equals y.UnitId
                             where y.InstallationId == node.NodeID && x.UnitType == "5"
                             select x).ToList();
                }

                // The join repeats a unit once per work area in this installation; Distinct drops
                // the repeats after ordering by InTime.
                units = units.OrderBy(x => x.InTime).Distinct().ToList();
                foreach (var item in units)
                {
                    // The display name comes from the base unit record, and units without one are
                    // skipped.
                    Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(item.UnitId);
                    if (unit != null)
                    {
                        TreeNode newNew = new TreeNode();
                        newNew.Text = unit.UnitName;
                        // The NodeID joins unit id and installation id with '|', e.g. "U1|I7", so
                        // one unit under two installations gets two distinct ids. The work-area
                        // level splits off the part before '|'.
                        newNew.NodeID = item.UnitId + "|" + node.NodeID;
                        newNew.ToolTip = Resources.Lan.UnitName;
                        node.Nodes.Add(newNew);
                        BindNodes(newNew, pInstallation, pWorkArea, pUnits);
                    }
                }
            }
            else if (node.ToolTip == Resources.Lan.UnitName)
            {
                // The parent node's id is the installation id, and the first split segment is the
                // unit id.
                var lists = from x in pWorkArea where x.InstallationId == node.ParentNode.NodeID && x.UnitId == node.NodeID.Split('|')[0] select x;
                lists = lists.OrderByDescending(x => x.WorkAreaCode);
                var pPipeline = from x in Funs.DB.Pipeline_Pipeline select x;
                foreach (var q in lists)
                {
                    // Runs one count query per work area. The count ignores the pipeline-code
                    // search text, so it can be larger than the number of pipelines listed when
                    // the node expands.
                    int pipeNum = pPipeline.Where(x => x.ProjectId == this.CurrUser.LoginProjectId && x.UnitId == node.NodeID.Split('|')[0] && x.WorkAreaId == q.WorkAreaId).Count();
                    TreeNode newNew = new TreeNode();
                    newNew.Text = q.WorkAreaCode + "【" + pipeNum + " " + Resources.Lan.Pipeline + "】";
                    newNew.NodeID = q.WorkAreaId;
                    // Makes expanding this node post back to tvControlItem_TreeNodeExpanded, where
                    // the pipelines are loaded.
                    newNew.EnableExpandEvent = true;
                    newNew.ToolTip = Resources.Lan.Area;
                    node.Nodes.Add(newNew);
                    // The recursion reaches the area branch, which adds the placeholder child.
                    BindNodes(newNew, pInstallation, pWorkArea, pUnits);
                }


            }
            else if (node.ToolTip == Resources.Lan.Area)
            {
                // A placeholder child makes the area node show as expandable. The expand handler
                // replaces it with real pipelines. Its ToolTip is empty, so BindNodes never
                // dispatches on it.
                TreeNode newNew = new TreeNode();
                newNew.Text = Resources.Lan.Pipeline;
                newNew.NodeID = Resources.Lan.Pipeline;
                node.Nodes.Add(newNew);
            }
        }
        #endregion

        /// <summary>
        /// 展开节点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_TreeNodeExpanded(object sender, TreeNodeEventArgs e)
        {
            TreeNode ParentNode = e.Node;

            // Only work-area nodes load children here; every other level was filled by BindNodes.
            if (ParentNode.ToolTip == Resources.Lan.Area)   //绑定管线
            {
                // Removes the placeholder, or pipelines from an earlier expand, so repeated
                // expansion doesn't duplicate nodes.
                ParentNode.Nodes.Clear();

                List<Model.Pipeline_Pipeline> Items = new List<Model.Pipeline_Pipeline>();

                var pPipeline = from x in Funs.DB.Pipeline_Pipeline select x;
                // Uses the same code filter as InitTreeMenu, so only matching pipelines are
                // listed, ordered by code.
                Items = pPipeline.Where(x => x.ProjectId == this.CurrUser.LoginProjectId && x.WorkAreaId == ParentNode.NodeID && x.PipelineCode.Contains(this.txtPipelineCode.Text.Trim())).OrderBy(x => x.PipelineCode).ToList();

                foreach (var item in Items)
                {
                    // One count query per pipeline, used only for the label.
                    var weldJointCount = (from x in Funs.DB.Pipeline_WeldJoint where x.PipelineId == item.PipelineId select x).Count();
                    TreeNode newNew = new TreeNode();
                    // A sheet value is added in parentheses. For example, code P-100 with sheet 2
                    // and 5 joints gives "P-100(2)【5 …】".
                    if (!string.IsNullOrEmpty(item.Sheet))
                    {
                        newNew.Text = item.PipelineCode + "(" + item.Sheet + ")";
                    }
                    else
                    {
                        newNew.Text = item.PipelineCode;
                    }
                    newNew.Text = newNew.Text + "【" + weldJointCount + " " + Resources.Lan.WeldingJoint + "】";
                    newNew.ToolTip = Resources.Lan.PipelinePage;

                    newNew.NodeID = item.PipelineId;
                    // A click posts back to tvControlItem_NodeCommand. The NodeID is the pipeline
                    // id that BindGrid and the add/export buttons read as the selection.
                    newNew.EnableClickEvent = true;

                    ParentNode.Nodes.Add(newNew);
                }
            }
        }
        /// <summary>
        /// 节点鼠标点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // BindGrid reads the newly selected node id itself.
            this.BindGrid();
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // IsCancel is turned into text in SQL. Grid1_RowDataBound compares against that same
            // text, so the two must stay in step.
            string strSql = @"SELECT WeldJointId,ProjectId,PipelineId,WeldJointCode,PipingClassCode,PipeSegment,JointAttribute,
                                     ComponentsCode1,ComponentsCode2,Is_hjName,IsHotProessStr,Material1Code,Material2Code,
                                     WeldTypeCode,Specification,HeartNo1,HeartNo2,Size,Dia,Thickness,GrooveTypeCode,
                                     WeldingMethodCode,WeldSilkCode,WeldMatCode,WeldingDate,WeldingDailyCode,DoneDin,
                                     BackingWelderCode,CoverWelderCode,SystemNumber,TestPackageNo,Remark,WeldingLocationCode,
                                     (CASE WHEN IsCancel=1 THEN '是' ELSE '否' END) AS IsCancel
                              FROM View_Pipeline_WeldJoint WHERE 1= 1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Rows come only from the pipeline whose id equals the tree's selected node id. Values
            // go in as SQL parameters, not concatenated text.
            strSql += " AND PipelineId =@PipelineId";
            listStr.Add(new SqlParameter("@PipelineId", this.tvControlItem.SelectedNodeID));
            if (!string.IsNullOrEmpty(this.txtWeldJointCode.Text.Trim()))
            {
                strSql += " AND WeldJointCode LIKE @WeldJointCode";
                // Wildcards on both sides give a substring match. An empty box adds no condition.
                listStr.Add(new SqlParameter("@WeldJointCode", "%" + this.txtWeldJointCode.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable source = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the total before paging, so the pager counts all rows.
            // GetPagedDataTable receives the full table and Grid1 and returns the rows to bind.
            Grid1.RecordCount = source.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, source);
            Grid1.DataSource = table;
            Grid1.DataBind();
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
            // Paging is done by rebinding; BindGrid passes Grid1, with its new page index, to
            // GetPagedDataTable.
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
        /// 每页记录数下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values must parse as integers. The new size takes effect in the rebind
            // that follows.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            // DataItem is a DataRowView because BindGrid binds a DataTable.
            DataRowView rowview = e.DataItem as DataRowView;
            string isCancel = rowview["IsCancel"].ToString();
            if (isCancel == "是")
            {
                // Tags cancelled joints with a row attribute so they can be styled differently.
                e.RowAttributes["data-color"] = "color1";
            }
        }

        #region Grid行双击事件
        /// <summary>
        /// Grid行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Edit permission for this page's fixed menu id; without it only a notice is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", "修改"))
            {
                // Opens the editor for the selected joint. Window1_Close then rebuilds the tree
                // and the grid.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("JointInfoEdit.aspx?WeldJointId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt);
            }
        }
        #endregion

        #region 增加
        /// <summary>
        /// 增加按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", "增加"))
            {
                // Adding is allowed only when the selected node resolves to a pipeline, i.e. a
                // pipeline node is selected.
                Model.Pipeline_Pipeline pipeline = Pipeline_PipelineService.GetPipelineByPipelineId(this.tvControlItem.SelectedNodeID);
                if (pipeline != null)
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("JointInfoEdit.aspx?PipelineId={0}", tvControlItem.SelectedNodeID, "新增 - ")));
                }
                else
                {
                    ShowNotify(Resources.Lan.PleaseSelectPipelinetFirst);
                }
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt);
            }
        }
        /// <summary>
        /// 批量新增按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBatchAdd_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", "增加"))
            {
                Model.Pipeline_Pipeline pipeline = Pipeline_PipelineService.GetPipelineByPipelineId(this.tvControlItem.SelectedNodeID);
                if (pipeline != null)
                {
                    // Same checks as btnNew_Click, but opens the batch editor for the selected
                    // pipeline.
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("JointInfoBatchEdit.aspx?PipelineId={0}", tvControlItem.SelectedNodeID, "新增 - ")));
                }
                else
                {
                    ShowNotify(Resources.Lan.PleaseSelectPipelinetFirst);
                }
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt);
            }
        }
        #endregion

        #region Grid行点击事件
        /// <summary>
        /// 修改按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", "修改"))
            {
                // A row must be selected before the editor opens.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord);
                    return;
                }
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("JointInfoEdit.aspx?WeldJointId={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt);
            }
        }

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord);
                    return;
                }
                // With several rows selected, per-row refusal messages are suppressed. Blocked
                // rows are skipped silently, and the success notice still shows.
                bool isShow = true;
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }

                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each row is the weld joint id.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();

                        // Only joints that pass judgementDelete are deleted and logged.
                        if (judgementDelete(id, isShow))
                        {
                            Pipeline_WeldJointService.DeleteWeldJointById(id);

                            BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", "删除", id);
                        }
                    }
                    ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                    this.BindGrid();
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt);
            }
        }

        /// <summary>
        /// 全部删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelAll_Click(object sender, EventArgs e)
        {
            // Repeats on the server the account check that Page_Load uses to hide this item.
            if (CurrUser.Account != "gly")
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt);
                return;
            }
            if (string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                Alert.ShowInTop("请选择要删除的记录！");
                return;
            }
            string id = Grid1.SelectedRowID;
            // Removes the joint's NDE data before the joint itself. Unlike the normal delete, this
            // path doesn't call judgementDelete, so welded or heat-treated joints are removed too.
            BLL.Batch_NDEItemService.DeleteAllNDEInfoToWeldJoint(id);
            BLL.Pipeline_WeldJointService.DeleteWeldJointById(id);

            // Logged with the same menu id and action as the normal delete.
            BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", "删除", id);

            ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
            this.BindGrid();
        }
        #endregion


        #region 打印
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing needs a pipeline node selected; other selections only show a notice.
            string pipelineId = tvControlItem.SelectedNodeID;
            Model.Pipeline_Pipeline pipeline = Pipeline_PipelineService.GetPipelineByPipelineId(pipelineId);
            if (pipeline != null)
            {
                string workArea = string.Empty;
                Model.Base_Project p = BLL.Base_ProjectService.GetProjectByProjectId(this.CurrUser.LoginProjectId);
                var wa = BLL.Project_WorkAreaService.GetProject_WorkAreaByWorkAreaId(pipeline.WorkAreaId);
                if (wa != null)
                {
                    var inst = BLL.Project_InstallationService.GetProject_InstallationByInstallationId(wa.InstallationId);
                    // Builds "project name|installation name" from the pipeline's work area.
                    workArea = p.ProjectName + "|" + inst.InstallationName;
                }

                if (!string.IsNullOrEmpty(workArea))
                {
                    // Slashes become commas before the text is escaped.
                    workArea = Microsoft.JScript.GlobalObject.escape(workArea.Replace("/", ","));
                }
            }
            else
            {
                ShowNotify(Resources.Lan.PleaseSelectPipeline);
            }
        }
        #endregion

        /// <summary>
        /// Both are rebuilt so the pipeline joint counts and the grid reflect edits made in the
        /// window.
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.InitTreeMenu();
            this.BindGrid();
        }

        #region 搜索
        /// <summary>
        /// 焊缝搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 树搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnTreeSearch_Click(object sender, EventArgs e)
        {
            // The tree is rebuilt with the new code filter before the grid is rebound.
            this.InitTreeMenu();  // 台账树绑定
            BindGrid();
        }
        #endregion

        #region 判断是否可以删除
        /// <summary>
        /// 判断选择的数据能否删除
        /// </summary>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // Each check overwrites strInfo, so when both apply the heat-treatment message is the
            // one shown.
            string strInfo = string.Empty;
            // A joint with a welding daily id counts as welded and can't be deleted.
            if (!string.IsNullOrEmpty(Pipeline_WeldJointService.GetWeldJointByWeldJointId(id).WeldingDailyId))
            {
                strInfo = "该焊口已焊接，不能删除！";
            }

            // Any heat-treatment trust item that references the joint also blocks deletion.
            var hotProessTrustItem = Funs.DB.HotProess_TrustItem.FirstOrDefault(x => x.WeldJointId == id);
            if (hotProessTrustItem != null)
            {
                strInfo = "热处理已经使用了该焊口，不能删除！";
            }

            if (string.IsNullOrEmpty(strInfo))
            {
                return true;
            }
            else
            {
                // isShow is false for multi-row deletes, so refusals there stay silent.
                if (isShow)
                {
                    Alert.ShowInTop(strInfo, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        protected void btnOut_Click(object sender, EventArgs e)
        {
            // The selected id is tried first as a pipeline, then as a work area. Work-area nodes
            // use the work area id as NodeID, so exporting from an area node exports that whole
            // area.
            var pipeline = BLL.Pipeline_PipelineService.GetPipelineByPipelineId(this.tvControlItem.SelectedNodeID);
            var wa = BLL.Project_WorkAreaService.GetProject_WorkAreaByWorkAreaId(this.tvControlItem.SelectedNodeID);
            if (pipeline != null)
            {
                PageContext.RegisterStartupScript(Window3.GetShowReference(String.Format("JointInfoOut.aspx?PipelineId={0}", tvControlItem.SelectedNodeID, "导出 - ")));
            }else if (wa!=null)
            {
                PageContext.RegisterStartupScript(Window3.GetShowReference(String.Format("JointInfoOut.aspx?WorkAreaId={0}", tvControlItem.SelectedNodeID, "导出 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.PleaseSelectPipelineOrArea);
            }
        }

        protected void btnOut2_Click(object sender, EventArgs e)
        {
            var pipeline = BLL.Pipeline_PipelineService.GetPipelineByPipelineId(this.tvControlItem.SelectedNodeID);
            if (pipeline != null)
            {
                // Replaces the page output with a file download.
                Response.ClearContent();
                string fileName = Funs.GetNewFileName();
                // The name is UTF-8 URL-encoded so non-ASCII resource text survives in the header;
                // ".xls" is added after encoding.
                Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode(Resources.Lan.WeldingJointInfo + fileName, System.Text.Encoding.UTF8) + ".xls");
                Response.ContentType = "application/excel";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // Setting page 0 with a size of 100000 makes BindGrid bind up to 100000 rows on
                // one page, so the export covers every row up to that size.
                Grid1.PageSize = 100000;
                Grid1.PageIndex = 0;
                this.BindGrid();
                Response.Write(GetGridTableHtml(Grid1));
                // Ending the response stops further page processing, so only the table HTML is
                // sent.
                Response.End();
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.PleaseSelectPipelinetFirst);
            }
        }

        /// <summary>
        /// Builds an HTML table with a UTF-8 meta tag, which is written with an Excel content type
        /// and .xls name.
        /// </summary>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");

            // 输出表头
            sb.Append("<tr>");
            // Every column is exported, hidden ones included, except the serial-number column.
            foreach (GridColumn column in grid.Columns)
            {
                // The header skips the serial column by its header text, while the rows skip it by
                // the id "tfNumber". Both must refer to the same column, or headers shift against
                // cells.
                if (column.HeaderText != Resources.Lan.SerialNumber)
                {
                    sb.AppendFormat("<td>{0}</td>", column.HeaderText);
                }

            }
            sb.Append("</tr>");

            // 输出每一行
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // row.Values holds each cell's value by column index.
                    string html = row.Values[column.ColumnIndex].ToString();
                    if (column.ColumnID != "tfNumber")
                    {
                        sb.AppendFormat("<td>{0}</td>", html);
                    }
                }
                sb.Append("</tr>");
            }

            sb.Append("</table>");

            return sb.ToString();
        }

        #region 显示列设置
        /// <summary>
        /// 显示列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelectColumn_Click(object sender, EventArgs e)
        {
            // Opens the column picker; Window4_Close applies the saved choice.
            PageContext.RegisterStartupScript(Window4.GetShowReference(String.Format("JointShowColumn.aspx", "显示列 - ")));
        }

        protected void Window4_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinds the grid first, then reapplies the user's saved visibility.
            this.BindGrid();
            Model.Sys_UserShowColumns column = BLL.UserShowColumnsService.GetColumnsByUserId(CurrUser.UserId, "Joint");
            if (column != null)
            {
                this.GetShowColumn(column.Columns);
            }
        }

        /// <summary>
        /// An empty setting leaves visibility unchanged. Otherwise columns 1 to 30 are hidden and
        /// only the listed indexes are shown again; column 0 is never touched. For example, "3,5,"
        /// shows columns 3 and 5, and the empty piece after the trailing comma is skipped.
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
                this.Grid1.Columns[22].Hidden = true;
                this.Grid1.Columns[23].Hidden = true;
                this.Grid1.Columns[24].Hidden = true;
                this.Grid1.Columns[25].Hidden = true;
                this.Grid1.Columns[26].Hidden = true;
                this.Grid1.Columns[27].Hidden = true;
                this.Grid1.Columns[28].Hidden = true;
                this.Grid1.Columns[29].Hidden = true;
                this.Grid1.Columns[30].Hidden = true;
                // The setting is a comma-separated list of column indexes.
                List<string> ColumnList = column.Split(',').ToList();
                foreach (string item in ColumnList)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        this.Grid1.Columns[Convert.ToInt32(item)].Hidden = false;
                    }
                }
            }
        }
        #endregion
    }
}
