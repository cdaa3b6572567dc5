/*
 * Lets a user grant a role menu and button permissions for one subsystem of one project. Three
 * trees drive it: a project/system tree, a role tree and a menu tree. The chosen role, project and
 * module are kept in ViewState. Once both a role and a system are chosen, the menu tree is rebuilt
 * from Sys_Menu for that module, with buttons as child nodes. The nodes are then checked from the
 * stored grants. Saving deletes the existing grants for that role, module and project, then
 * inserts one row for each checked menu or button node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Model;
using BLL;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectRolePower : PageBase
    {
        #region 定义项
        /// <summary>
        /// 角色菜单，功能菜单权限
        /// </summary>
        public string RoleId
        {
            // Held in ViewState so the choice survives postbacks; it stays null until a role node
            // is clicked in tvRole_NodeCommand.
            get
            {
                return (string)ViewState["RoleId"];
            }
            set
            {
                ViewState["RoleId"] = value;
            }
        }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string ProjectId
        {
            // Taken from the parent of the clicked project-system node; it scopes both loading and
            // saving of permissions.
            get
            {
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }

        /// <summary>
        /// 菜单模块编号
        /// </summary>
        public string MenuModuleId
        {
            // The part before "|" of the clicked system node id; the menu tree is only rebuilt
            // when this is shorter than three characters.
            get
            {
                return (string)ViewState["MenuModuleId"];
            }
            set
            {
                ViewState["MenuModuleId"] = value;
            }
        }
        #endregion

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Trees are built only on the first request, so later postbacks keep the user's
            // selections and checks instead of rebuilding them.
            if (!IsPostBack)
            {
                InitRoleTree();
                InitTreeProjectSystem();
                // The menu tree starts with only its root; its contents depend on both a role and
                // a system being chosen later.
                InitMenuTree();
            }
        }

        /// <summary>
        /// 项目系统列表
        /// </summary>
        private void InitTreeProjectSystem()
        {
            this.tvProjectSystem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目系统";
            // The root id "0" is the value the other methods check to know they have reached the
            // top.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvProjectSystem.Nodes.Add(rootNode);
            this.BoundProjectSystemTree(rootNode.Nodes);
        }

        /// <summary>
        /// 绑定系统树
        /// </summary>
        /// <param name="nodes"></param>
        private void BoundProjectSystemTree(TreeNodeCollection nodes)
        {
            // Every project gets one child node for each entry of the project system list.
            var projectList = (from x in Funs.DB.Base_Project select x).ToList();
            if (projectList.Count() > 0)
            {
                TreeNode tn = null;
                foreach (var project in projectList)
                {
                    tn = new TreeNode();
                    tn.Text = project.ProjectName;
                    tn.NodeID = project.ProjectId;
                    nodes.Add(tn);
                    // Each system node id joins the list value and the project id, e.g. value "1"
                    // under project "P1" gives "1|P1", which tvProjectSystem_NodeCommand splits
                    // back apart.
                    ListItem[] items = CommonService.GetIsMoreProjectSystemList();
                    TreeNode pro = null;
                    foreach (ListItem item in items)
                    {
                        pro = new TreeNode();
                        pro.Text = item.Text;
                        pro.NodeID = item.Value+"|"+project.ProjectId;
                        // Only these leaf nodes raise click commands; the root and project nodes
                        // do not, so the clicked node's parent is a project node.
                        pro.EnableClickEvent = true;
                        tn.Nodes.Add(pro);
                    }
                }
            }
        }

        /// <summary>
        /// 角色列表
        /// </summary>
        private void InitRoleTree()
        {
            this.tvRole.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "角色";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvRole.Nodes.Add(rootNode);
            var roleList = from x in Funs.DB.Sys_Role orderby x.RoleName select x;
            foreach (var role in roleList)
            {
                TreeNode tn = new TreeNode();
                tn.Text = role.RoleName;
                tn.NodeID = role.RoleId;
                tn.Expanded = true;
                tn.EnableClickEvent = true;
                rootNode.Nodes.Add(tn);
            }
        }

        /// <summary>
        /// 功能菜单列表
        /// </summary>
        private void InitMenuTree()
        {
            this.tvMenu.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "系统功能";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            // Unlike MenuBindDataBySystem, this placeholder root does not enable check events.
            rootNode.EnableCheckBox = true;
            this.tvMenu.Nodes.Add(rootNode);
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="systemId"></param>
        private void MenuBindDataBySystem(string systemId)
        {
            this.tvMenu.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "系统功能";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            rootNode.EnableCheckBox = true;
            // Enabling the check event on the root lets checking it cascade through
            // tvMenu_NodeCheck to the whole tree.
            rootNode.EnableCheckEvent = true;
            this.tvMenu.Nodes.Add(rootNode);
            this.GetNodes(rootNode.Nodes, null, systemId);
        }

        /// <summary>
        /// 递归数据
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="parentId"></param>
        private void GetNodes(TreeNodeCollection nodes, string parentId,string systemId)
        {
            // Builds one level per call and then recurses, running one query per node visited.
            List<Sys_Menu> getSysMenus = null;
            if (parentId == null)
            {
                // Only the top level filters by module; deeper levels filter by parent id alone,
                // so children follow whichever top-level menu they hang under.
                getSysMenus = (from x in Funs.DB.Sys_Menu where x.SuperMenu == "0" && x.MenuModule == systemId orderby x.SortIndex select x).ToList();
            }
            else
            {
                getSysMenus = (from x in Funs.DB.Sys_Menu where x.SuperMenu == parentId   orderby x.SortIndex select x).ToList();
            }
            foreach (var role in getSysMenus)
            {
                TreeNode tn = new TreeNode();
                tn.Text = role.MenuName;
                tn.NodeID = role.MenuId;
                tn.EnableCheckEvent = true;
                tn.EnableCheckBox = true;
                tn.Selectable = true;
                nodes.Add(tn);
                // Button nodes are added only under menus that are not top level, so a top-level
                // menu never shows buttons.
                if (role.SuperMenu != "0")
                {
                    var getButtons = (from x in Funs.DB.ButtonToMenu where x.MenuId == role.MenuId orderby x.SortIndex select x).ToList();
                    foreach (var b in getButtons)
                    {
                        TreeNode button = new TreeNode();
                        button.Text = b.ButtonName;
                        button.NodeID = b.ButtonToMenuId;
                        button.EnableCheckEvent = true;
                        button.EnableCheckBox = true;
                        button.Selectable = true;
                        tn.Nodes.Add(button);
                    }
                }
            }
            // Every node added at this level is recursed into, including button nodes, whose ids
            // are then queried as parent menu ids.
            for (int i = 0; i < nodes.Count; i++)
            {
                GetNodes(nodes[i].Nodes, nodes[i].NodeID, systemId);
            }
        }

        /// <summary>
        /// 授权树触发点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvMenu_NodeCheck(object sender, TreeCheckEventArgs e)
        {
            // Checking cascades down to all descendants and up to the ancestors; unchecking
            // cascades down only and leaves the ancestors checked.
            if (e.Checked == true)
            {
                this.tvMenu.CheckAllNodes(e.Node.Nodes);
                this.SetCheckParentNode(e.Node);
            }
            else
            {
                this.tvMenu.UncheckAllNodes(e.Node.Nodes);
            }
        }

        /// <summary>
        /// 递归节点
        /// </summary>
        /// <param name="node"></param>
        private void SetCheckParentNode(TreeNode node)
        {
            // Walks upward but never checks the root "0". For example, checking a button under
            // menu B, which sits under top menu A, checks B, then A, and stops because A's parent
            // is the root.
            if (node.ParentNode != null && node.ParentNode.NodeID != "0")
            {
                node.ParentNode.Checked = true;
                if (node.ParentNode.ParentNode.NodeID != "0")
                {
                    this.SetCheckParentNode(node.ParentNode);
                }
            }
        }

        /// <summary>
        /// 角色树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvRole_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Records the role; the menu tree is only rebuilt when a system has already been
            // chosen.
            RoleId = this.tvRole.SelectedNode.NodeID;
            this.lbRoleName.Text = "角色：" + this.tvRole.SelectedNode.Text.Trim();
            if (MenuModuleId != null && MenuModuleId.Length < 3)
            {
                this.MenuBindDataBySystem(MenuModuleId);
                this.SetPowerToMenu();
            }
        }

        /// <summary>
        ///  项目系统树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvProjectSystem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            string systemId= tvProjectSystem.SelectedNode.NodeID;
            // For node "1|P1", MenuModuleId becomes "1" and ProjectId is read from the parent
            // node, "P1".
            MenuModuleId = systemId.Split('|')[0];
            ProjectId = tvProjectSystem.SelectedNode.ParentNode.NodeID;
            this.lbSystemName.Text = "项目系统：" + tvProjectSystem.SelectedNode.ParentNode.Text.Trim() + "《" + this.tvProjectSystem.SelectedNode.Text.Trim() + "》";
            // The rebuild also needs a role to be chosen, because SetPowerToMenu loads grants for
            // RoleId.
            if (MenuModuleId.Length < 3 && RoleId != null)
            {
                this.MenuBindDataBySystem(MenuModuleId);
                this.SetPowerToMenu();
            }
        }

        /// <summary>
        /// 保存权限
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The current user's button permission is checked before any write; without it the
            // method returns with only a notice.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "27643029-2227-4BDC-BB41-648DDD1DAADD", "提交"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return;
            }
            // A role, a project and a module must all be set before anything is deleted or saved.
            if (!string.IsNullOrEmpty(RoleId) && !string.IsNullOrEmpty(ProjectId) && MenuModuleId != "0" && MenuModuleId.Length < 3)
            {
                // The old button grants and menu grants for this role, module and project are
                // removed first, so the save replaces the whole set and unchecked nodes are simply
                // not written again.
                Project_RoleButtonPowerService.DeleteProject_RoleButtonPower(RoleId, MenuModuleId, ProjectId);
                Project_RolePowerService.DeleteRolePower(RoleId, MenuModuleId, ProjectId);
                // Each checked node is classified by looking its id up: a menu id gives a
                // Project_RolePower row, and a button-to-menu id gives a Project_RoleButtonPower
                // row.
                foreach (TreeNode node in tvMenu.GetCheckedNodes())
                {
                    if (node.NodeID != "0")
                    {
                        if (CommonService.IsExistMenu(node.NodeID))
                        {
                            Project_RolePower rpm = new Project_RolePower();
                            rpm.RoleId = RoleId;
                            rpm.ProjectId = ProjectId;
                            rpm.MenuId = node.NodeID;
                            Project_RolePowerService.SaveProject_RolePower(rpm);
                        }
                        if (CommonService.isExistButtonToMenu(node.NodeID))
                        {
                            Project_RoleButtonPower rbp = new Project_RoleButtonPower();    //角色功能权限
                            rbp.ProjectId = ProjectId;
                            rbp.RoleId = RoleId;
                            // The button's tree parent is the menu GetNodes attached it to, so
                            // that parent id is stored as the button's MenuId.
                            rbp.MenuId = node.ParentNode.NodeID;
                            rbp.ButtonToMenuId = node.NodeID;
                            Project_RoleButtonPowerService.SaveProject_RoleButtonPower(rbp);
                        }
                    }
                }
                Sys_LogService.AddLog(Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "提交项目角色菜单授权");
                this.ShowNotify("提交成功！");
            }
            else
            {
                this.ShowNotify("请选择项目系统、角色！");
            }
        }

        /// <summary>
        /// 取消下权限
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reapplies the stored grants to the current tree, which discards unsaved check
            // changes without rebuilding the nodes.
            if (!string.IsNullOrEmpty(RoleId))
            {
                string[] powerToMenuIdList = Project_RolePowerService.GetProject_RolePowerMenuIdByRoleId(RoleId, this.ProjectId);
                if (powerToMenuIdList != null)
                {
                    this.GetCheckedNodes(this.tvMenu.Nodes[0].Nodes, powerToMenuIdList);
                }
            }
        }

        /// <summary>
        /// 显示本角色权限菜单
        /// </summary>
        protected void SetPowerToMenu()
        {
            if (!string.IsNullOrEmpty(RoleId))
            {
                string[] powerToMenuIdList = Project_RolePowerService.GetProject_RolePowerMenuIdByRoleId(RoleId,this.ProjectId);
                if (powerToMenuIdList != null)
                {
                    // Nodes[0] is the root, so the walk starts at its children and the root's own
                    // check is left unchanged.
                    this.GetCheckedNodes(this.tvMenu.Nodes[0].Nodes, powerToMenuIdList);
                }
            }
        }

        /// <summary>
        /// 递归节点
        /// </summary>
        /// <param name="nodes"></param>
        private void GetCheckedNodes(TreeNodeCollection nodes, string[] powerToMenuId)
        {
            foreach (TreeNode tn in nodes)
            {
                // Every node is reset first, so checks left from a previously selected role do not
                // carry over.
                tn.Checked = false;   //先清空
                tn.Expanded = false;   //先清空
                if (powerToMenuId.Contains(tn.NodeID))
                {
                    tn.Checked = true;
                    tn.Expanded = true;
                }
                // Nodes whose parent is the root are top-level menus and skip this. Other nodes
                // are rechecked when their parent menu is granted and the stored button grants for
                // that menu list this node's id.
                if (tn.ParentNode.NodeID != "0")
                {
                    if (powerToMenuId.Contains(tn.ParentNode.NodeID)) //if it has the parent Node funtions;if not do nothing;
                    {
                        // Runs one query for each node that has a granted parent.
                        var getbutton = (from x in Funs.DB.Project_RoleButtonPower where x.RoleId == RoleId && x.ProjectId == ProjectId && x.MenuId == tn.ParentNode.NodeID select x.ButtonToMenuId).ToList();
                        if (getbutton.Contains(tn.NodeID))
                        {
                            tn.Checked = true;
                        }
                    }
                }
            }
            // Child levels are handled after this whole level has been set.
            for (int i = 0; i < nodes.Count; i++)
            {
                GetCheckedNodes(nodes[i].Nodes, powerToMenuId);
            }
        }
    }
}
