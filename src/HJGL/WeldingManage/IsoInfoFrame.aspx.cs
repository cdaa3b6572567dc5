/*
 * Builds a navigation tree for the logged-in project that goes from installation to unit to work
 * area to pipeline drawing, limited by the user's unit and optionally by a pipeline-number text.
 * InitTreeMenu loads the project's installations, work areas and units once, narrows them when the
 * text box has a value, and passes them to the recursive BindNodes. BindNodes reads each node's
 * ToolTip as its level marker to choose which children to add. Work-area nodes get a placeholder
 * child, and leftTree_TreeNodeExpanded replaces it with drawing nodes on demand. Changing the text
 * rebuilds the whole tree.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using BLL;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class IsoInfoFrame : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built only on first load; later postbacks change it through the expand
            // and text-change handlers.
            if (!IsPostBack)
            {
                this.InitTreeMenu();
            }
        }
        #endregion

        #region 区域树加载
        /// <summary>
        /// 区域树节点
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first lets Tree_TextChanged rebuild the tree without adding a second copy
            // of every node.
            this.leftTree.Nodes.Clear();
            // 1.绑定装置
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "装置-单位-工作区";
            // The root keeps an empty ToolTip, which BindNodes treats as the root level.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.leftTree.Nodes.Add(rootNode);
            // These lists are passed down every level of BindNodes, so the text filter below
            // affects the whole tree.
            var pInstallation = BLL.Funs.DB.Project_Installation.Where(x => x.ProjectId == this.CurrUser.LoginProjectId).ToList();
            var pWorkArea = BLL.Funs.DB.Project_WorkArea.Where(x => x.ProjectId == this.CurrUser.LoginProjectId).ToList();
            var pUnits = BLL.Funs.DB.Project_Unit.Where(x => x.ProjectId == this.CurrUser.LoginProjectId).ToList();
            if (!string.IsNullOrEmpty(this.txtIsono.Text))
            {
                var workAreaIdList = BLL.Funs.DB.HJGL_PW_IsoInfo.Where(x => x.ProjectId == this.CurrUser.LoginProjectId && x.ISO_IsoNo.Contains(this.txtIsono.Text.Trim())).OrderBy(x => x.ISO_IsoNo).Select(x => x.BAW_ID).Distinct().ToList();
                // Only work areas that hold a matching drawing are kept, and installations and
                // units are then cut down to those that own one of them. For example, if the text
                // matches drawings in work areas A1 and B2, only those two areas and their
                // installations and units remain.
                pWorkArea = pWorkArea.OrderBy(x => x.WorkAreaCode).Where(x => workAreaIdList.Contains(x.WorkAreaId)).ToList();
                // The join yields one installation per matching work area, so Distinct removes the
                // repeats.
                pInstallation = pInstallation.Join(pWorkArea, x => x.InstallationId, y => y.InstallationId, (x, y) => x).Distinct().ToList();
                pUnits = pUnits.Join(pWorkArea, x => x.UnitId, y => y.UnitId, (x, y) => x).Distinct().ToList();
            }
            // 完整层级：装置 → 单位 → 工作区
            this.BindNodes(rootNode, pInstallation, pWorkArea, pUnits);
        }
        /// <summary>
        /// 树节点绑定
        /// </summary>
        private void BindNodes(TreeNode node, List<Model.Project_Installation> pInstallation, List<Model.Project_WorkArea> pWorkArea, List<Model.Project_Unit> pUnits)
        {
            // ToolTip is the level marker: empty for the root, then "装置", "单位" and "区域", each
            // branch adding the next level.
            if (string.IsNullOrEmpty(node.ToolTip))
            {
                var installationList = pInstallation;
                var unitInfo = BLL.Funs.DB.Project_Unit.FirstOrDefault(x => x.ProjectId == this.CurrUser.LoginProjectId && x.UnitId == this.CurrUser.UnitId);
                // Users of UnitType "5", or whose unit is not a unit of the project, see every
                // installation. Other users see only
                // installations where their unit has a work area.
                if (unitInfo != null && unitInfo.UnitType != "5")
                {
                    // 按当前用户单位过滤装置
                    installationList = pInstallation.Join(pWorkArea, x => x.InstallationId, y => y.InstallationId, (x, y) => new { x, y }).Where(a => a.y.UnitId == this.CurrUser.UnitId).OrderBy(a => a.x.InstallationId).Select(a => a.x).Distinct().ToList();
                }
                foreach (var item in installationList)
                {
                    TreeNode newNode = new TreeNode();
                    newNode.NodeID = item.InstallationId;
                    newNode.Text = item.InstallationName;
                    newNode.ToolTip = "装置";
                    newNode.Expanded = true;
                    node.Nodes.Add(newNode);
                    this.BindNodes(newNode, pInstallation, pWorkArea, pUnits);
                }
            }
            else if (node.ToolTip == "装置")
            {
                // 当前装置下所有用到的单位（WorkArea → Unit）
                List<Model.Project_Unit> ulist = null;
                // The lookup uses pUnits, which the text filter may have narrowed; if the user's
                // unit is not in it, the else branch lists every type "3" unit.
                var unitInfo = pUnits.FirstOrDefault(x => x.UnitId == this.CurrUser.UnitId);
                if (unitInfo != null && unitInfo.UnitType != "5")
                {
                    // A user whose unit is not type "5" sees only their own unit, and only if it
                    // is type "3" and has a work area in this installation.
                    ulist = pUnits.Join(pWorkArea, x => x.UnitId, y => y.UnitId, (x, y) => new { x, y })
                                  .Where(a => a.y.InstallationId == node.NodeID && a.x.UnitType == "3" && a.x.UnitId == CurrUser.UnitId).Select(a => a.x).ToList();
                }
                else
                {
                    ulist = pUnits.Join(pWorkArea, x => x.UnitId, y => y.UnitId, (x, y) => new { x, y })
                                   .Where(a => a.y.InstallationId == node.NodeID && a.x.UnitType == "3").Select(a => a.x).ToList();
                }
                // 排序（按入场时间），去重
                ulist = ulist.OrderBy(x => x.InTime).Distinct().ToList();
                foreach (var u in ulist)
                {
                    // A unit with no record in Base_UnitService gets no node, and neither do its
                    // work areas.
                    var unitModel = Base_UnitService.GetUnit(u.UnitId);
                    if (unitModel != null)
                    {
                        TreeNode newNode = new TreeNode();
                        newNode.Text = unitModel.UnitName;
                        // The installation is added to the ID because one unit can appear under
                        // several installations; Split('|')[0] later recovers the UnitId.
                        newNode.NodeID = u.UnitId + "|" + node.NodeID;   // 复合ID：UnitId|InstallationId
                        newNode.ToolTip = "单位";
                        node.Nodes.Add(newNode);
                        // 继续展开单位下的工作区
                        this.BindNodes(newNode, pInstallation, pWorkArea, pUnits);
                    }
                }
            }
            else if (node.ToolTip == "单位")
            {
                // 该单位在当前装置下的所有工作区
                IEnumerable<Model.Project_WorkArea> workAreaList = pWorkArea.Where(x => x.InstallationId == node.ParentNode.NodeID && x.UnitId == node.NodeID.Split('|')[0]);
                workAreaList = workAreaList.OrderByDescending(x => x.WorkAreaCode);
                foreach (var q in workAreaList)
                {
                    TreeNode newNode = new TreeNode();
                    // The count runs one query per work area, keyed by unit and work area, and
                    // ignores the text filter.
                    var count = Funs.DB.HJGL_PW_IsoInfo.Count(x => x.ProjectId == this.CurrUser.LoginProjectId && x.BSU_ID == node.NodeID.Split('|')[0] && x.BAW_ID == q.WorkAreaId);
                    newNode.Text = q.WorkAreaCode + "【" + count + "】管线";
                    newNode.NodeID = q.WorkAreaId;
                    // Expanding this node raises leftTree_TreeNodeExpanded, which loads its
                    // drawings.
                    newNode.EnableExpandEvent = true;   // 允许延迟加载
                    newNode.ToolTip = "区域";
                    node.Nodes.Add(newNode);
                    this.BindNodes(newNode, pInstallation, pWorkArea, pUnits);
                }
            }
            else if (node.ToolTip == "区域")
            {
                // The placeholder child makes the work-area node expandable before any drawings
                // are loaded.
                TreeNode newNode = new TreeNode();
                newNode.Text = "管线";
                newNode.NodeID = "管线";
                node.Nodes.Add(newNode);
            }
        }

        #endregion

        #region 动态加载ISO管线图树
        /// <summary>
        /// 树节点展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void leftTree_TreeNodeExpanded(object sender, TreeNodeEventArgs e)
        {
            if (e.Node.ToolTip == "区域")
            {
                // This removes the placeholder, or an earlier load, so repeated expands do not
                // duplicate drawing nodes.
                e.Node.Nodes.Clear();
                List<Model.HJGL_PW_IsoInfo> isoList = new List<Model.HJGL_PW_IsoInfo>();
                if (!string.IsNullOrEmpty(this.txtIsono.Text))
                {
                    // The text filter is applied again so the drawings listed match the filtered
                    // tree; the selection is by work area only, not by unit.
                    isoList = BLL.Funs.DB.HJGL_PW_IsoInfo.Where(x => x.ProjectId == this.CurrUser.LoginProjectId && x.BAW_ID == e.Node.NodeID && x.ISO_IsoNo.Contains(this.txtIsono.Text.Trim())).OrderBy(x => x.ISO_IsoNo).ToList();
                }
                else
                {
                    isoList = BLL.Funs.DB.HJGL_PW_IsoInfo.Where(x => x.ProjectId == this.CurrUser.LoginProjectId && x.BAW_ID == e.Node.NodeID).OrderBy(x => x.ISO_IsoNo).ToList();
                }
                foreach (var item in isoList)
                {
                    // One count query runs per drawing to show its number of joints.
                    var count = BLL.Funs.DB.HJGL_PW_JointInfo.Where(x => x.ISO_ID == item.ISO_ID).Count();
                    TreeNode newNode = new TreeNode();
                    newNode.Text = item.ISO_IsoNo;
                    newNode.Text += "【" + count + "焊口】";
                    newNode.ToolTip = "管线";
                    newNode.NodeID = item.ISO_ID;
                    // 使用CAD阅读器打开图纸
                    newNode.NavigateUrl = $"../../FileManage/ReadCad.aspx?officetype=1&url={item.ISO_ID}";
                    newNode.Target = "mainframe";
                    e.Node.Nodes.Add(newNode);
                }
            }
        }
        #endregion

        #region 管线号变化时，树重绘
        /// <summary>
        /// 管线号变化时，树重绘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // The whole tree is rebuilt with the new text, so any drawing lists already expanded
            // return to placeholders.
            this.InitTreeMenu();
        }
        #endregion
    }
}
