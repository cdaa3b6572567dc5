/*
 * Lets an administrator grant a role access to menus and menu buttons, one system at a time. Three
 * trees work together: a role tree, a system tree grouped under two fixed parent nodes, and a
 * checkbox tree of menus and their buttons. Clicking a role or a system stores its id in
 * ViewState. Once both are known, the menu tree is rebuilt for that system and the role's saved
 * permissions are ticked on it. Ticking a node cascades to its children and ancestors. Save
 * deletes the role's stored rows for the selected system and writes one row for each ticked menu
 * or button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;

namespace FineUIPro.Web.common.SysManage
{
    public partial class RolePower : PageBase
    {
        /// <summary>
        /// 角色主键
        /// </summary>
        public string RoleId
        {
            get
            {
                // Null until a role node is clicked. ViewState keeps the id across postbacks, so
                // the system click, save and cancel handlers all know which role is being edited.
                return (string)ViewState["RoleId"];
            }
            set
            {
                ViewState["RoleId"] = value;
            }
        }

        public string MenuModuleId
        {
            get
            {
                // Holds the NodeID of the last clicked system node, which can be one of the group
                // nodes "100" or "101". It is null before any system click.
                return (string)ViewState["MenuModuleId"];
            }
            set
            {
                ViewState["MenuModuleId"] = value;
            }
        }

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The trees are built only on the first request. The click, check and save handlers
            // work on the nodes already present and rebuild only the menu tree.
            if (!IsPostBack)
            {
                InitRoleTree();
                InitSystemTree();
                // At this point the menu tree holds only its root. Menus are added once a system
                // is chosen, through MenuBindDataBySystem.
                InitMenuTree();
            }
        }
        #endregion

        #region 角色树
        /// <summary>
        /// 初始化角色树
        /// </summary>
        private void InitRoleTree()
        {
            tvRole.Nodes.Clear();
            TreeNode tnRole = new TreeNode();
            tnRole.Text = "角色";
            tnRole.NodeID = "0";
            tnRole.Expanded = true;
            this.tvRole.Nodes.Add(tnRole);

            // Roles are sorted by name and each node's id is the RoleId. Child nodes enable click
            // events so that selecting them raises tvRole_NodeCommand.
            var roles = from x in Funs.DB.Sys_Role orderby x.RoleName select x;
            foreach (var role in roles)
            {
                TreeNode tn = new TreeNode();
                tn.Text = role.RoleName;
                tn.NodeID = role.RoleId;
                tn.Expanded = true;
                tn.EnableClickEvent = true;
                tnRole.Nodes.Add(tn);
            }
        }
        #endregion

        #region 上级系统树
        /// <summary>
        /// 系统树
        /// </summary>
        private void InitSystemTree()
        {
            tvSystem.Nodes.Clear();
            TreeNode tnUnit = new TreeNode();
            tnUnit.Text = "综合平台";
            // The group ids "100" and "101" are three characters long. The Length < 3 tests in
            // both click handlers therefore skip menu binding when a group node is clicked.
            tnUnit.NodeID = "100";
            tnUnit.Expanded = true;
            this.tvSystem.Nodes.Add(tnUnit);
            // The second argument is the SystemType value, so type "0" systems go under the first
            // group and type "1" systems under the second.
            GetSystemTreeNodes(tnUnit.Nodes, "0");

            TreeNode tntnCQMS = new TreeNode();
            tntnCQMS.Text = "项目现场施工管理";
            tntnCQMS.NodeID = "101";
            tntnCQMS.Expanded = true;
            this.tvSystem.Nodes.Add(tntnCQMS);
            GetSystemTreeNodes(tntnCQMS.Nodes, "1");
        }

        /// <summary>
        /// 获取系统
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="systemType"></param>
        private void GetSystemTreeNodes(TreeNodeCollection nodes, string systemType)
        {
            // Only enabled systems are listed, ordered by SorIndex. The node id is the SystemId,
            // which later filters top-level menus by MenuModule.
            var systems = from x in Funs.DB.Sys_System where x.SystemType == systemType && x.IsEnable == true orderby x.SorIndex select x;
            foreach (var item in systems)
            {
                TreeNode tn = new TreeNode();
                tn.Text = item.SystemName;
                tn.NodeID = item.SystemId;
                tn.Expanded = true;
                tn.EnableClickEvent = true;
                nodes.Add(tn);
            }
        }
        #endregion

        #region 菜单树
        /// <summary>
        /// 菜单树
        /// </summary>
        private void InitMenuTree()
        {
            tvMenu.Nodes.Clear();
            TreeNode tn = new TreeNode();
            tn.Text = "系统功能";
            // The root id "0" matches the SuperMenu value used for top-level menus. It is the
            // value SetCheckParentNode, GetCheckedNodes and btnSave compare against to recognise
            // the root.
            tn.NodeID = "0";
            tn.Expanded = true;
            tn.EnableCheckBox = true;
            this.tvMenu.Nodes.Add(tn);
        }
        /// <summary>
        /// 根据系统绑定树
        /// </summary>
        /// <param name="systemId"></param>
        private void MenuBindDataBySystem(string systemId)
        {
            // The tree is rebuilt from scratch on each role or system click, so any ticks not yet
            // saved are lost.
            tvMenu.Nodes.Clear();
            TreeNode tn = new TreeNode();
            tn.Text = "系统功能";
            tn.NodeID = "0";
            tn.Expanded = true;
            tn.EnableCheckBox = true;
            tn.EnableCheckEvent = true;
            this.tvMenu.Nodes.Add(tn);
            // A null parentId makes GetNodes load the top-level menus of this system. Deeper
            // levels are then filled recursively.
            GetNodes(tn.Nodes, null, systemId);
        }

        /// <summary>
        /// 绑定树方法
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="parentId"></param>
        private void GetNodes(TreeNodeCollection nodes, string parentId, string systemId)
        {
            var menus = new List<Model.Sys_Menu>();
            if (parentId == null)
            {
                // Only top-level menus are filtered by MenuModule. Deeper levels match on
                // SuperMenu alone, so they belong to the system through their parent chain.
                menus = (from x in Funs.DB.Sys_Menu where x.SuperMenu == "0" && x.MenuModule == systemId orderby x.SortIndex select x).ToList();
            }
            else
            {
                menus = (from x in Funs.DB.Sys_Menu where x.SuperMenu == parentId orderby x.SortIndex select x).ToList();
            }
            foreach (var item in menus)
            {
                TreeNode tn = new TreeNode();
                tn.Text = item.MenuName;
                tn.NodeID = item.MenuId;
                tn.EnableCheckEvent = true;
                tn.EnableCheckBox = true;
                tn.Selectable = true;
                nodes.Add(tn);
                // Buttons are attached only under menus below the top level. Their NodeID is a
                // ButtonToMenuId, which is how btnSave later tells button nodes apart from menu
                // nodes.
                if (item.SuperMenu != "0")
                {
                    var buttons = from x in Funs.DB.ButtonToMenu where x.MenuId == item.MenuId orderby x.SortIndex select x;
                    foreach (var bi in buttons)
                    {
                        TreeNode tnc = new TreeNode();
                        tnc.Text = bi.ButtonName;
                        tnc.NodeID = bi.ButtonToMenuId;
                        tnc.EnableCheckEvent = true;
                        tnc.EnableCheckBox = true;
                        tnc.Selectable = true;
                        tn.Nodes.Add(tnc);
                    }
                }
            }
            // Recursion starts only after this whole level is filled, and it descends into every
            // child, button nodes included. For a button node the query looks for menus whose
            // SuperMenu equals that ButtonToMenuId.
            for (int i = 0; i < nodes.Count; i++)
            {
                GetNodes(nodes[i].Nodes, nodes[i].NodeID, systemId);
            }
        }
        #endregion

        #region 角色权限设置
        /// <summary>
        /// 角色权限设置 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvMenu_NodeCheck(object sender, TreeCheckEventArgs e)
        {
            // Ticking cascades both ways: all descendants are ticked, and so are the ancestors
            // below the root. Unticking clears only the descendants and leaves the ancestors
            // ticked. For example, ticking a button ticks its menu and that menu's parent;
            // unticking the button later leaves both menus ticked.
            if (e.Checked)
            {
                tvMenu.CheckAllNodes(e.Node.Nodes);
                SetCheckParentNode(e.Node);
            }
            else
            {
                tvMenu.UncheckAllNodes(e.Node.Nodes);
            }
        }

        /// <summary>
        /// 递归选中父节点
        /// </summary>
        /// <param name="node"></param>
        private void SetCheckParentNode(TreeNode node)
        {
            // Walks upward and ticks each ancestor, stopping at the child of the root, so the root
            // itself is never ticked. Example: button, then submenu, then top menu. The submenu is
            // ticked, then the top menu, then the walk stops because the top menu's parent has id
            // "0".
            if (node.ParentNode != null && node.ParentNode.NodeID !="0")
            {
                node.ParentNode.Checked = true;
                if (node.ParentNode.ParentNode.NodeID != "0")
                {
                    SetCheckParentNode(node.ParentNode);
                }
            }
        }
        #endregion

        #region 角色树单击事件
        /// <summary>
        /// 角色树单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvRole_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // The role id is kept both in ViewState and in the hidden field lbRoleId.
            this.RoleId = tvRole.SelectedNode.NodeID;
            this.lbRoleId.Text = tvRole.SelectedNode.NodeID;
            this.lbRoleName.Text = "角色：" + tvRole.SelectedNode.Text.Trim();
            // The menus are rebound only if a real system was clicked earlier, not a group node,
            // so that the new role's permissions can be shown for it.
            if (MenuModuleId != null && MenuModuleId.Length < 3)
            {
                MenuBindDataBySystem(MenuModuleId);
                SetPowerToMenu();
            }
        }

        /// <summary>
        /// 系统树单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvSystem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            this.MenuModuleId = tvSystem.SelectedNode.NodeID;
            this.lbSystemName.Text = "     系统：" + tvSystem.SelectedNode.Text.Trim();
            // This constant only adds a note to the label. Binding below still proceeds as for any
            // other system.
            if (MenuModuleId == Const.System_4)
            {
                this.lbSystemName.Text += "(暂未开放！)";
            }
            // Group nodes ("100", "101") fail this length test, so the current menu tree stays as
            // it is.
            if (tvSystem.SelectedNode.NodeID.Length < 3)
            {
                MenuBindDataBySystem(MenuModuleId);
                SetPowerToMenu();
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存数据事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving is allowed only when this check passes for the current project, the current
            // user, this fixed identifier and the "提交" button. Otherwise only a notice is shown.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "2231022B-3519-42FC-2222-1DB9A98039DD", "提交"))
            {
                // The system id is read from the tree's current selection, not from MenuModuleId.
                string systemId = tvSystem.SelectedNode != null ? tvSystem.SelectedNode.NodeID : null;
                if (!string.IsNullOrEmpty(RoleId) && !string.IsNullOrEmpty(systemId))
                {
                    // Permissions are replaced, not merged. Every stored button and menu row for
                    // this role and system is deleted first, so saving with nothing ticked clears
                    // the role's access to the system.
                    BLL.Sys_ButtonPowerService.DeleteButtonPower(RoleId, systemId);
                    BLL.Sys_RolePowerService.DeleteRolePower(RoleId, systemId);
                    var nodes = tvMenu.GetCheckedNodes();
                    foreach (var item in nodes)
                    {
                        // The root node is ticked only by the user, never by the cascade. It is
                        // skipped because it stands for no menu.
                        if (item.NodeID != "0")
                        {
                            // Each ticked node is tested against both tables. A menu id yields a
                            // Sys_RolePower row. A button id yields a Sys_ButtonPower row whose
                            // MenuId is taken from the parent node in the tree.
                            if (BLL.CommonService.IsExistMenu(item.NodeID))
                            {
                                Model.Sys_RolePower rolePower = new Model.Sys_RolePower();
                                rolePower.RoleId = RoleId;
                                rolePower.MenuId = item.NodeID;
                                BLL.Sys_RolePowerService.SaveRolePower(rolePower);
                            }

                            if (BLL.CommonService.isExistButtonToMenu(item.NodeID))
                            {
                                Model.Sys_ButtonPower buttonPower = new Model.Sys_ButtonPower();
                                buttonPower.RoleId = RoleId;
                                buttonPower.MenuId = item.ParentNode.NodeID;
                                buttonPower.ButtonToMenuId = item.NodeID;
                                BLL.Sys_ButtonPowerService.SaveButtonPower(buttonPower);
                            }
                        }
                    }
                    // One log entry is written per save, after all rows are inserted.
                    BLL.Sys_LogService.AddLog(Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "提交角色菜单授权");
                    ShowNotify("提交成功！");
                }
                else
                {
                    ShowNotify("请选择角色和系统！");
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion

        #region 取消
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reapplies the role's saved permissions to the tree that is already built, discarding
            // ticks that were not saved. Nothing happens when no role is selected.
            if (!string.IsNullOrEmpty(RoleId))
            {
                string[] menuIds = BLL.Sys_RolePowerService.GetMenuIdByRoleId(RoleId);
                if (menuIds != null)
                {
                    // Nodes[0] is the "0" root, so the walk starts at the top-level menus.
                    this.GetCheckedNodes(tvMenu.Nodes[0].Nodes, menuIds);
                }
            }
        }
        #endregion

        #region 选中的节点设置
        /// <summary>
        /// 选中的节点设置
        /// </summary>
        protected void SetPowerToMenu()
        {
            // Called right after the menu tree is rebuilt. When no role has been chosen yet, the
            // tree stays unticked.
            if (!string.IsNullOrEmpty(RoleId))
            {
                string[] menuIds = BLL.Sys_RolePowerService.GetMenuIdByRoleId(RoleId);
                if (menuIds != null)
                {
                    this.GetCheckedNodes(tvMenu.Nodes[0].Nodes, menuIds);
                }
            }
        }

        /// <summary>
        /// 取菜单
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="powerToMenuId"></param>
        private void GetCheckedNodes(TreeNodeCollection nodes, string[] powerToMenuId)
        {
            // Every node is first reset to unticked and collapsed. It is then ticked and expanded
            // only if its id is among the role's menu ids.
            foreach (TreeNode tn in nodes)
            {
                tn.Checked = false;
                tn.Expanded = false;
                if (powerToMenuId.Contains<string>(tn.NodeID))
                {
                    tn.Checked = true;
                    tn.Expanded = true;
                }

                //按钮
                if (tn.ParentNode.NodeID != "0")
                {
                    // This branch handles a node whose parent menu is granted to the role. The
                    // node is ticked if a Sys_ButtonPower row exists for this role, that parent
                    // menu and this node's id. The query runs once for every such node.
                    if (powerToMenuId.Contains<string>(tn.ParentNode.NodeID))
                    {
                        var buttonIds = from x in Funs.DB.Sys_ButtonPower where x.RoleId == RoleId && x.MenuId == tn.ParentNode.NodeID select x.ButtonToMenuId;
                        if (buttonIds.Contains(tn.NodeID))
                        {
                            tn.Checked = true;
                        }
                    }
                }
            }
            // Children are visited only after this whole level has been set.
            for (int i = 0; i < nodes.Count; i++)
            {
                GetCheckedNodes(nodes[i].Nodes, powerToMenuId);
            }
        }
        #endregion
    }
}
