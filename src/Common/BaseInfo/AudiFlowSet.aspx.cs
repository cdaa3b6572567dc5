/*
 * Maintains approval-flow steps per menu. A tree lists enabled systems and, under each one, the
 * menus flagged for approval flow; the grid shows the AudiFlow rows of the selected menu, ordered
 * by step. The tree is built once on first load, and the grid stays empty until a node is clicked.
 * After that, BindGrid re-queries by the selected node ID on click, sort, delete and dialog close.
 * Adding and editing both open AudiFlowEdit.aspx in Window1 with the selected menu ID (plus the
 * row ID when editing), so every action depends on the tree selection surviving across postbacks.
 */
using System;
using System.Linq;
using System.Web;
using BLL;
using System.Data;
using System.Data.SqlClient;
using Model;
using NPOI.HSSF.UserModel;

namespace FineUIPro.Web.common.BaseInfo
{
    public class AudiFlowSet : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Panel panelLeftRegion;
        /// <summary>
        /// Node IDs carry meaning: "0" is the root, system nodes use SystemId and menu nodes use
        /// MenuId. The selected ID is used directly as the FlowModule filter and as the menuId
        /// passed to the editor.
        /// </summary>
        protected Tree tvAudiFlow;
        protected Panel panelCenterRegion;
        protected Grid Grid1;
        protected Toolbar Toolbar3;
        protected Label Label1;
        protected ToolbarFill ToolbarFill1;
        protected Button btnNew;
        protected Button btnDelete;
        protected System.Web.UI.WebControls.Label Label8;
        /// <summary>
        /// Dialog that hosts AudiFlowEdit.aspx; its close event rebinds the grid so saved changes
        /// appear.
        /// </summary>
        protected Window Window1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // With no row selected the browser shows this alert instead of posting back, so
                // btnDelete_Click normally runs only with a selection.
                this.btnDelete.OnClientClick = this.Grid1.GetNoSelectionAlertReference("请至少选择一项！");
                // The confirm text embeds a script reference that the grid evaluates in the
                // browser, so the prompt shows the live count of selected rows.
                this.btnDelete.ConfirmText = String.Format("你确定要删除选中的&nbsp;<b><script>{0}</script></b>&nbsp;行数据吗？", Grid1.GetSelectedCountReference());

                // Only the tree is built on first load; the grid is bound later, when a node is
                // clicked.
                InitTreeMenu();
            }
        }

        #region 绑定数据
        private void BindGrid()
        {
            // Rows are matched by FlowModule equal to the selected tree node ID, passed as a
            // parameter rather than concatenated. Ordering by AudiFlowStep keeps the steps in
            // sequence, for example 1, 2, 3, whatever order they were inserted in.
            string strSql = @"select * from AudiFlow where FlowModule=@FlowModule order by AudiFlowStep";
            SqlParameter[] parameter = new SqlParameter[] {
                    new SqlParameter("@FlowModule", this.tvAudiFlow.SelectedNodeID)
                    };
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 加载菜单树
        private void InitTreeMenu()
        {
            // Clearing first keeps a rebuild from duplicating nodes.
            this.tvAudiFlow.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "审批流程菜单";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvAudiFlow.Nodes.Add(rootNode);

            // Only enabled systems become branches, ordered by SorIndex.
            var sys = from x in Funs.DB.Sys_System
                      where x.IsEnable == true
                      orderby x.SorIndex
                      select x;

            if (sys.Count() > 0)
            {
                TreeNode itemProNode = null;
                foreach (var item in sys)
                {
                    itemProNode = new TreeNode();
                    itemProNode.Text = item.SystemName;
                    itemProNode.NodeID = item.SystemId;
                    rootNode.Nodes.Add(itemProNode);
                    // Each system starts its menu recursion at SuperMenu "0" (the top-level
                    // menus), with click events disabled on that first level.
                    BoundTree(itemProNode.Nodes, item.SystemId, "0", false);
                }
            }
        }
        /// <summary>
        /// Recursively adds the menus flagged IsAudiFlow whose parent is superMenu within the given
        /// system, running one database query per node visited. A menu that is not flagged drops
        /// its whole subtree, because recursion continues only from nodes that were added.
        /// </summary>
        private void BoundTree(TreeNodeCollection nodes, string systemId, string superMenu, bool IsEnableClickEvent)
        {
            var menus = (from x in Funs.DB.Sys_Menu
                        where x.SuperMenu == superMenu && x.MenuModule == systemId && x.IsAudiFlow == true
                        orderby x.SortIndex
                        select x).ToList();

            if (menus.Count() > 0)
            {
                TreeNode itemProNode = null;
                foreach (var item in menus)
                {
                    itemProNode = new TreeNode();
                    itemProNode.Text = item.MenuName;
                    itemProNode.NodeID = item.MenuId;
                    itemProNode.EnableClickEvent = IsEnableClickEvent;
                    nodes.Add(itemProNode);
                    // item.MenuModule equals systemId because of the filter above, so the subtree
                    // stays in the same system. Passing true makes every level below the top one
                    // clickable.
                    BoundTree(itemProNode.Nodes, item.MenuModule, item.MenuId, true);
                }
            }
        }
        #endregion

        #region 树点击事件
        /// <summary>
        /// 树点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvAudiFlow_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Ignores the root node "0" and a missing selection; any other node that raises the
            // event loads its flow steps.
            if (this.tvAudiFlow.SelectedNodeID != "0" && this.tvAudiFlow.SelectedNode != null)
            {
                BindGrid();                
            }
        }
        #endregion

        #region 表格排序
        /// <summary>
        /// 表格排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort settings are stored on the grid, and the data is re-queried through
            // BindGrid.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Adding a step requires a leaf: the selected ID must have no Sys_Menu children at
            // all, flagged or not, and must be longer than two characters, which excludes the root
            // "0". Otherwise a warning asks for a last-level menu.
            if (this.tvAudiFlow.SelectedNode != null)
            {
                var menus = from x in Funs.DB.Sys_Menu
                            where x.SuperMenu == this.tvAudiFlow.SelectedNodeID
                            select x;
                if (menus.Count() == 0 && this.tvAudiFlow.SelectedNodeID.Length > 2)
                {
                    // Opens the editor in add mode: only menuId is passed, no audiFlowId.
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("AudiFlowEdit.aspx?menuId={0}", this.tvAudiFlow.SelectedNodeID, "编辑 - ")));
                }
                else
                {
                    Alert.ShowInTop("请选择末级菜单！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop("请选择菜单！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 表格行双击事件

        /// <summary>
        /// 表格行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Edit mode: the editor receives both the selected menu ID and the double-clicked
            // row's ID.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("AudiFlowEdit.aspx?menuId={0}&audiFlowId={1}", this.tvAudiFlow.SelectedNodeID, Grid1.SelectedRowID, "编辑 - ")));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The permission is checked on the server even though the button is visible; without
            // the 删除 right the user only gets a notice.
            if (GetButtonPower("删除"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in this.Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is the AudiFlow ID handed to the
                        // service for deletion.
                        string strAudiFlowId = Grid1.DataKeys[rowIndex][0].ToString();
                        BLL.AudiFlowService.DeleteAuditFlow(strAudiFlowId);
                    }
                    // The grid is rebound once after all deletions so every removed row
                    // disappears, and one log entry covers the whole batch.
                    BindGrid();
                    BLL.Sys_LogService.AddLog(Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "删除审批流程信息");
                    ShowNotify("删除数据成功!（表格数据已重新绑定）");
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion

        #region 关闭窗口刷新表


        /// <summary>
        /// 关闭窗口刷新表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Runs after the AudiFlowEdit dialog closes and re-queries, so new or edited steps
            // appear.
            BindGrid();
        }
        #endregion

        #region 转换角色
        /// <summary>
        /// Turns a comma-separated list of role IDs into a comma-separated list of role names. IDs
        /// with no matching role are skipped, and null input returns an empty string. Example:
        /// "r1,r2,r3" where r2 is unknown yields "Name1,Name3".
        /// </summary>
        protected string ConvertRole(object roleIds)
        {
            string roleName = string.Empty;
            if (roleIds != null)
            {
                string[] strs = roleIds.ToString().Split(new char[] { ',' });
                foreach (string role in strs)
                {
                    var role1 = Sys_RoleService.GetRole(role);
                    if (role1 != null)
                    {
                        roleName += role1.RoleName + ",";
                    }
                }
                if (roleName != string.Empty)
                {
                    // Drops the trailing comma left by the loop. The emptiness check above avoids
                    // calling Substring with length -1, which would throw.
                    roleName = roleName.Substring(0, roleName.Length - 1);
                }
            }
            return roleName;
        }
        #endregion
        
        /// <summary>
        /// 页面按钮权限
        /// </summary>
        /// <param name="button">按钮</param>
        /// <returns>true/false</returns>
        private bool GetButtonPower(string button)
        {
            // Asks the permission service whether the current user, within the logged-in project,
            // may use the named button on this page, identified by the fixed ID string.
            return BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "07341D61-A34D-41AB-B26B-37C1FB433665", button);
        }
    }
}
