/*
 * Lets users browse the pipelines of the logged-in project in a tree and maintain the
 * pipe-material rows linked to them in a grid. InitTreeMenu loads the project's installations,
 * work areas and units once and hands them to the recursive BindNodes. BindNodes builds the levels
 * installation, unit and work area eagerly. Pipelines under a work area are only loaded when that
 * node is expanded. Clicking a pipeline, paging, sorting, searching and closing the edit window
 * all rerun BindGrid. Add, edit and delete first check button rights and then open
 * PipeMaterialEdit.aspx in Window1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;

namespace FineUIPro.Web.HJGL.Match
{
    public partial class PipeMaterial : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on the first request only, so postbacks keep the tree's expanded and selected
            // state.
            if (!IsPostBack)
            {
                // Makes the page-size dropdown show the grid's current page size.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.InitTreeMenu();
            }
        }

        /// <summary>
        /// 初始化树
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first lets Tree_TextChanged rebuild the tree without duplicating nodes.
            this.tvControlItem.Nodes.Clear();
            // The root has no ToolTip, which is how BindNodes recognises the top level.
            TreeNode rootNode = new TreeNode
            {
                Text = "装置-单位-工作区",
                NodeID = "0",
                Expanded = true
            };
            this.tvControlItem.Nodes.Add(rootNode);

            // The three lists are read once per build and passed down the recursion, so every
            // level filters in memory.
            var insAllList = (from x in Funs.DB.Project_Installation where x.ProjectId == this.CurrUser.LoginProjectId select x).ToList();
            var wRAllList = (from x in Funs.DB.Project_WorkArea where x.ProjectId == this.CurrUser.LoginProjectId select x).ToList();
            var unitAllList = (from x in Funs.DB.Project_Unit where x.ProjectId == this.CurrUser.LoginProjectId select x).ToList();
            // With search text, only work areas holding a matching pipeline are kept, and then
            // only the installations and units joined to those work areas. Example: if "A-01"
            // matches pipelines only in work area W1, the tree keeps W1, its installation and its
            // unit.
            if (!string.IsNullOrEmpty(this.txtIsono.Text))
            {
                // 搜索管线 
                var workAreaIdList = (from x in Funs.DB.HJGL_PW_IsoInfo where x.ProjectId == this.CurrUser.LoginProjectId && x.ISO_IsoNo.Contains(this.txtIsono.Text.Trim()) orderby x.ISO_IsoNo select x.BAW_ID).Distinct().ToList();
                wRAllList = wRAllList.Where(x => workAreaIdList.Contains(x.WorkAreaId)).OrderBy(x => x.WorkAreaCode).ToList();

                // The join yields an installation once per remaining work area, so Distinct
                // removes the repeats.
                insAllList = (from x in insAllList join y in wRAllList on x.InstallationId equals y.InstallationId select x).Distinct().ToList();
                unitAllList = (from x in unitAllList join y in wRAllList on x.UnitId equals y.UnitId select x).Distinct().ToList();
            }
            this.BindNodes(rootNode, insAllList, wRAllList, unitAllList);
        }

        /// <summary>
        /// 数据绑定到树
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pInstallation"></param> 
        /// <param name="pWorkArea"></param>
        private void BindNodes(TreeNode node, List<Model.Project_Installation> pInstallation, List<Model.Project_WorkArea> pWorkArea, List<Model.Project_Unit> pUnits)
        {
            // The ToolTip marks the level being filled: empty is the root, "装置" is an
            // installation, "单位" is a unit and "区域" is a work area. Each branch adds the next
            // level and recurses into it.
            if (string.IsNullOrEmpty(node.ToolTip))
            {
                var insList = pInstallation;
                var getUnit = Funs.DB.Project_Unit.FirstOrDefault(x => x.ProjectId == this.CurrUser.LoginProjectId && x.UnitId == this.CurrUser.UnitId);
                // A user whose unit is not type "5" only sees installations where their own unit
                // has a work area. If the user's unit is not a unit of the project, getUnit is null
                // and every installation is shown.
                if (getUnit != null && getUnit.UnitType != "5")  //当单位类型为施工总包，能看到所有的单位数据
                {
                    // Joining through the work areas yields an installation once per matching work
                    // area, and Distinct collapses these repeats.
                    insList = (from x in pInstallation
                               join y in pWorkArea on x.InstallationId equals y.InstallationId
                               where y.UnitId == this.CurrUser.UnitId
                               orderby y.WorkAreaCode
                               select x).Distinct().ToList();
                }
                foreach (var item in insList)
                {
                    TreeNode newNode = new TreeNode
                    {
                        NodeID = item.InstallationId,
                        Text = item.InstallationName,
                        ToolTip = "装置",
                        Expanded = true
                    };
                    node.Nodes.Add(newNode);
                    // The full lists are passed down, not insList, so lower levels filter from the
                    // complete project data.
                    this.BindNodes(newNode, pInstallation, pWorkArea, pUnits);
                }
            }
            else if (node.ToolTip == "装置")
            {
                // Only units of type "3" that have a work area in this installation are listed.
                List<Model.Project_Unit> units = null;
                // The user's unit is looked up in pUnits, which may already be narrowed by the
                // search. If the search removed it, getUnit is null and all type "3" units are
                // shown.
                var getUnit = pUnits.FirstOrDefault(x => x.UnitId == this.CurrUser.UnitId);
                if (getUnit == null || getUnit.UnitType == "5")   //当单位类型为施工总包，能看到所有的单位数据
                {
                    units = (from x in pUnits
                             join y in pWorkArea on x.UnitId equals y.UnitId
                             where y.InstallationId == node.NodeID && x.UnitType == "3"
                             select x).ToList();
                }
                else
                {
                    units = (from x in pUnits
                             join y in pWorkArea on x.UnitId equals y.UnitId
                             where y.InstallationId == node.NodeID && x.UnitType == "3" && x.UnitId == this.CurrUser.UnitId
                             select x).ToList();
                }
                // The join repeats a unit once for each of its work areas in the installation, and
                // Distinct removes those repeats.
                units = units.OrderBy(x => x.InTime).Distinct().ToList();
                foreach (var item in units)
                {
                    // The display name comes from Base_UnitService. A unit it returns null for
                    // gets no node.
                    var getUnitModel = BLL.Base_UnitService.GetUnit(item.UnitId);
                    if (getUnitModel != null)
                    {
                        // The NodeID combines unit and installation, for example "U1|I1", so the
                        // same unit under two installations gets two different IDs. The unit level
                        // below reads the unit ID back from the part before '|'.
                        TreeNode newNode = new TreeNode
                        {
                            Text = getUnitModel.UnitName,
                            NodeID = item.UnitId.ToString() + "|" + node.NodeID,
                            ToolTip = "单位"
                        };
                        node.Nodes.Add(newNode);
                        this.BindNodes(newNode, pInstallation, pWorkArea, pUnits);
                    }
                }
            }
            else if (node.ToolTip == "单位")
            {
                // Work areas are matched on the parent installation's NodeID and on the unit ID
                // split from this node's composite ID.
                var wareAreaList = pWorkArea.Where(x => x.InstallationId == node.ParentNode.NodeID && x.UnitId == node.NodeID.Split('|')[0]);
                wareAreaList = wareAreaList.OrderByDescending(x => x.WorkAreaCode);
                foreach (var q in wareAreaList)
                {
                    // Runs one count query per work area to show how many pipelines belong to this
                    // unit in that area.
                    int pipeCount = Funs.DB.HJGL_PW_IsoInfo.Where(x => x.ProjectId == this.CurrUser.LoginProjectId && x.BSU_ID == node.NodeID.Split('|')[0] && x.BAW_ID == q.WorkAreaId).Count();
                    // EnableExpandEvent makes expanding this node raise
                    // tvControlItem_TreeNodeExpanded, which loads its pipelines. Work-area nodes
                    // use the plain WorkAreaId as NodeID, and that handler filters on it.
                    TreeNode newNode = new TreeNode
                    {
                        Text = q.WorkAreaCode + "【" + pipeCount + "管线】",
                        NodeID = q.WorkAreaId,
                        EnableExpandEvent = true,
                        ToolTip = "区域"
                    };
                    node.Nodes.Add(newNode);
                    this.BindNodes(newNode, pInstallation, pWorkArea, pUnits);
                }
            }
            else if (node.ToolTip == "区域")
            {
                // Adds a placeholder child so the work area shows as expandable. The expand
                // handler replaces it with the real pipelines.
                TreeNode newNode = new TreeNode
                {
                    Text = "管线",
                    NodeID = "管线"
                };
                node.Nodes.Add(newNode);
            }
        }

        /// <summary>
        /// 展开树事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_TreeNodeExpanded(object sender, TreeNodeEventArgs e)
        {
            // Only work-area nodes load children on demand; other levels are built in full by
            // BindNodes.
            if (e.Node.ToolTip == "区域")
            {
                // Removes the placeholder or an earlier load, so each expansion shows fresh data
                // without duplicates.
                e.Node.Nodes.Clear();
                List<Model.HJGL_PW_IsoInfo> q = new List<Model.HJGL_PW_IsoInfo>();
                // Applies the same search text as the tree build, so only matching pipelines
                // appear under the work area.
                if (!string.IsNullOrEmpty(this.txtIsono.Text))
                {
                    q = (from x in Funs.DB.HJGL_PW_IsoInfo
                         where x.ProjectId == this.CurrUser.LoginProjectId && x.BAW_ID == e.Node.NodeID && x.ISO_IsoNo.Contains(this.txtIsono.Text.Trim())
                         orderby x.ISO_IsoNo
                         select x).ToList();
                }
                else
                {
                    q = (from x in Funs.DB.HJGL_PW_IsoInfo
                         where x.ProjectId == this.CurrUser.LoginProjectId && x.BAW_ID == e.Node.NodeID
                         orderby x.ISO_IsoNo
                         select x).ToList();
                }

                foreach (var item in q)
                {
                    // Runs one count query per pipeline to show its joint count in the node text.
                    var jointCount = Funs.DB.HJGL_PW_JointInfo.Where(x => x.ISO_ID == item.ISO_ID).Count();
                    TreeNode newNode = new TreeNode
                    {
                        Text = item.ISO_IsoNo,
                    };
                    newNode.Text += "【" + jointCount.ToString() + "焊口】";
                    // This ToolTip marks pipeline nodes. BindGrid compares against the same exact
                    // string, so both must stay identical.
                    newNode.ToolTip = "管线(页数)【焊口数】";
                    newNode.NodeID = item.ISO_ID;
                    // Clicking a pipeline node raises tvControlItem_NodeCommand, which rebinds the
                    // grid for it.
                    newNode.EnableClickEvent = true;
                    e.Node.Nodes.Add(newNode);
                }
            }
        }

        /// <summary>
        /// 点击树节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // BindGrid reads the tree's SelectedNode itself instead of using the event arguments.
            this.BindGrid();
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Starts from every row of the project in the view. The conditions below are appended
            // with AND, and values are passed as parameters.
            string strSql = @"SELECT PipeMaterialId,ProjectId,MaterialId,ISO_IsoNo,NeedCount,UsedCount,Code,Name,Standard,UNIT FROM HJGL_View_MatchPipeMaterial WHERE ProjectId= @ProjectId";
            List<System.Data.SqlClient.SqlParameter> listStr = new List<System.Data.SqlClient.SqlParameter>
            {
                new System.Data.SqlClient.SqlParameter("@ProjectId", this.CurrUser.LoginProjectId)
            };
            // A pipeline node selected in the tree lists that pipeline's materials only.
            if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.ToolTip == "管线(页数)【焊口数】")
            {
                strSql += " AND ISO_ID = @ISO_ID";
                listStr.Add(new System.Data.SqlClient.SqlParameter("@ISO_ID", this.tvControlItem.SelectedNodeID));
            }
            // The search text filters the grid on its own and combines with a selected pipeline.
            // With text "A-01" and a selected pipeline, only that pipeline's rows matching %A-01%
            // are returned.
            if (!string.IsNullOrEmpty(this.txtIsono.Text.Trim()))
            {
                strSql += " AND ISO_IsoNo LIKE @ISO_IsoNo";
                listStr.Add(new System.Data.SqlClient.SqlParameter("@ISO_IsoNo", "%" + this.txtIsono.Text.Trim() + "%"));
            }
            System.Data.SqlClient.SqlParameter[] parameter = listStr.ToArray();
            System.Data.DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from all rows the query returned, before GetFilteredTable and
            // GetPagedDataTable run on the table.
            Grid1.RecordCount = tb.Rows.Count;

            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 分页选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Each page change reruns the whole query before the page is cut out.
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also reruns the full query and rebinding.
            this.BindGrid();
        }

        /// <summary>
        /// 分页下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size must be set before rebinding so the page is cut with it.
            // Convert.ToInt32 throws on a non-numeric value.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Every button on this page checks rights against the same menu ID; only the button
            // name ("修改", "增加", "删除") differs.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "62DAFBF7-809D-403B-A72B-08189E6E15F2", "修改"))
            {
                // Opens the edit window for the double-clicked row, with its ID passed as
                // PipeMaterialId.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipeMaterialEdit.aspx?PipeMaterialId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 增加按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Adding needs the "增加" right and a selected pipeline.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "62DAFBF7-809D-403B-A72B-08189E6E15F2", "增加"))
            {
                // The selected node ID is looked up as a pipeline ID. When this yields null, for
                // example with a unit or work-area node selected, the user is asked to choose a
                // pipeline.
                Model.HJGL_PW_IsoInfo iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.tvControlItem.SelectedNodeID);
                if (iso != null)
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipeMaterialEdit.aspx?ISO_ID={0}", this.tvControlItem.SelectedNodeID, "新增 - ")));
                }
                else
                {
                    Alert.ShowInTop("请先选择管线！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "62DAFBF7-809D-403B-A72B-08189E6E15F2", "修改"))
            {
                // Editing needs at least one selected row; the grid's SelectedRowID is passed to
                // the edit page.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipeMaterialEdit.aspx?PipeMaterialId={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "62DAFBF7-809D-403B-A72B-08189E6E15F2", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }

                // When several rows are deleted at once, isShow is false, so judgementDelete does
                // not raise one alert per row.
                bool isShow = true;
                if (this.Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row holds the PipeMaterialId that is
                    // deleted and logged.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    if (this.judgementDelete(id, isShow))
                    {
                        BLL.HJGL_Match_PipeMaterialService.DeleteHJGL_Match_PipeMaterial(id);
                        // Writes one log entry for each deleted row.
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除管线组成件对应表");
                    }
                }
                ShowNotify("删除成功！", MessageBoxIcon.Success);
                // Rebinding removes the deleted rows from the grid.
                this.BindGrid();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 关闭弹出框
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinds when the edit window closes, so added or changed rows show up.
            this.BindGrid();
        }

        /// <summary>
        /// 搜索框文本改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Only the grid follows this search box; the tree keeps its current nodes.
            this.BindGrid();
        }

        /// <summary>
        /// 树查询改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // The tree is rebuilt for the new search text before the grid is requeried, so both
            // show the same filter.
            this.InitTreeMenu();
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 判断能否删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string mess = string.Empty;
            if (string.IsNullOrEmpty(mess))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(mess, MessageBoxIcon.Error);
                }
                return false;
            }
        }
    }
}
