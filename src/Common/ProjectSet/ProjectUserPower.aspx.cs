/*
 * Lets an administrator grant one project user access to the menus and buttons of one project
 * subsystem. Clicking a subsystem in the project-system tree stores the module ID and project ID
 * in view state, clears the user and the menu tree, and lists that project's units and users.
 * Clicking a user then builds the module's menu tree, with buttons under every non-top menu, and
 * checks the grants already saved. A subsystem must therefore be chosen before a user. Saving
 * deletes the user's menu and button grants for that module and project, then writes one row for
 * each checked node.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectUserPower : PageBase
    {
        #region 项目菜单授权主键
        /// <summary>
        /// 用户id
        /// </summary>
        public string UserId
        {
            get
            {
                // Null until a user node is clicked, and reset to null each time a different
                // subsystem is clicked.
                return (string)ViewState["UserId"];
            }
            set
            {
                ViewState["UserId"] = value;
            }
        }

        /// <summary>
        /// 项目id
        /// </summary>
        public string ProjectId
        {
            get
            {
                // Set from the project node that is the parent of the clicked subsystem node.
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }

        /// <summary>
        /// 菜单模块id
        /// </summary>
        public string MenuModuleId
        {
            get
            {
                // Holds the part of the subsystem node ID before the '|'. Its length being under
                // three decides whether users are listed, menus are bound and saving is allowed.
                return (string)ViewState["MenuModuleId"];
            }
            set
            {
                ViewState["MenuModuleId"] = value;
            }
        }
        #endregion

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Trees are built only on the first request, so postback events work on the nodes
            // already in place.
            if (!IsPostBack)
            {
                InitTreeProjectSystem();
                InitMenuTree();
            }
        }

        private void InitTreeProjectSystem()
        {
            this.tvProjectSystem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目系统";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvProjectSystem.Nodes.Add(rootNode);
            BoundProjectSystemTree(rootNode.Nodes);
        }

        /// <summary>
        /// 绑定功能菜单
        /// </summary>
        /// <param name="nodes"></param>
        private void BoundProjectSystemTree(TreeNodeCollection nodes)
        {
            // Every project is listed, with no filter on the current user.
            var projectList = (from x in Funs.DB.Base_Project select x).ToList();
            if (projectList.Count() > 0)
            {
                TreeNode tn = null;
                foreach (var pList in projectList)
                {

                    tn = new TreeNode();
                    tn.Text = pList.ProjectName;
                    tn.NodeID = pList.ProjectId;
                    nodes.Add(tn);

                    // The same subsystem list is fetched again for each project and placed under
                    // every project node.
                    ListItem[] ms = CommonService.GetIsMoreProjectSystemList();
                    TreeNode gn = null;
                    foreach (ListItem item in ms)
                    {
                        gn = new TreeNode();
                        gn.Text = item.Text;
                        // For example, item value "3" under project "P1" gives "3|P1", and
                        // tvProjectSystem_NodeCommand splits on '|' to get "3" back as the module
                        // ID.
                        gn.NodeID = item.Value + "|" + pList.ProjectId;
                        // Only subsystem nodes raise click events, so the handler can rely on the
                        // selected node having a project node as its parent.
                        gn.EnableClickEvent = true;
                        tn.Nodes.Add(gn);
                    }

                }
            }
        }

        private void InitUserTree(string projectId)
        {
            this.tvUser.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "单位用户";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvUser.Nodes.Add(rootNode);
            // Only units linked to this project are listed, ordered by unit code.
            var unitList = (from x in Funs.DB.Project_Unit
                            join z in Funs.DB.Base_Unit on x.UnitId equals z.UnitId
                            orderby z.UnitCode
                            where x.ProjectId == projectId
                            select new { x.UnitId, z.UnitName });
            foreach (var q in unitList)
            {
                var userList = (from x in Funs.DB.Project_User
                                join y in Funs.DB.Sys_User on x.UserId equals y.UserId
                                orderby y.UserCode
                                where x.ProjectId == projectId && y.UnitId == q.UnitId
                                select new { y.UserId, y.UserName });

                // Units with no users in this project get no node at all.
                if (userList.Count() > 0)
                {
                    TreeNode unitNode = new TreeNode();
                    unitNode.Text = q.UnitName;
                    unitNode.NodeID = q.UnitId;
                    rootNode.Nodes.Add(unitNode);

                    foreach (var item in userList)
                    {
                        TreeNode userNode = new TreeNode();
                        userNode.Text = item.UserName;
                        userNode.NodeID = item.UserId;
                        // Only user nodes are clickable, so tvUser_NodeCommand always receives a
                        // user ID rather than a unit ID.
                        userNode.EnableClickEvent = true;
                        unitNode.Nodes.Add(userNode);
                    }
                }
            }
        }

        /// <summary> 
        /// 绑定功能菜单
        /// </summary>
        private void InitMenuTree()
        {
            // Leaves only an empty root, so menus from an earlier selection are not shown after
            // the subsystem changes.
            this.tvMenu.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "系统功能";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            rootNode.EnableCheckBox = true;
            this.tvMenu.Nodes.Add(rootNode);
        }

        private void MenuBindDataBySystem(string systemId)
        {
            this.tvMenu.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "系统功能";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            rootNode.EnableCheckBox = true;
            // The root raises check events too, so checking it checks the whole tree through
            // tvMenu_NodeCheck.
            rootNode.EnableCheckEvent = true;
            this.tvMenu.Nodes.Add(rootNode);
            GetNodes(rootNode.Nodes, null, systemId);
        }
        /// <summary>
        /// Builds the menu tree one level at a time. With a null parent it takes the module's top
        /// menus (SuperMenu "0"); otherwise it takes the children of parentId. Buttons are added
        /// only under non-top menus, and then it recurses into every new node.
        /// </summary>
        private void GetNodes(TreeNodeCollection nodes, string parentId, string systemId)
        {
            List<Model.Sys_Menu> menus = null;
            if (parentId == null)
            {
                // Only the top level is filtered by module; deeper levels are reached purely
                // through SuperMenu links.
                menus = (from x in Funs.DB.Sys_Menu where x.SuperMenu == "0" && x.MenuModule == systemId orderby x.SortIndex select x).ToList();
            }
            else
            {
                menus = (from x in Funs.DB.Sys_Menu where x.SuperMenu == parentId orderby x.SortIndex select x).ToList();
            }
            foreach (Model.Sys_Menu m in menus)
            {
                TreeNode tn = new TreeNode();
                tn.Text = m.MenuName;
                tn.NodeID = m.MenuId;
                tn.EnableCheckEvent = true;
                tn.EnableCheckBox = true;
                tn.Selectable = true;
                nodes.Add(tn);

                if (m.SuperMenu != "0")
                {
                    List<Model.ButtonToMenu> buttons = (from x in Funs.DB.ButtonToMenu where x.MenuId == m.MenuId orderby x.SortIndex select x).ToList();
                    foreach (Model.ButtonToMenu b in buttons)
                    {
                        TreeNode nodee = new TreeNode();
                        nodee.Text = b.ButtonName;
                        nodee.NodeID = b.ButtonToMenuId;
                        nodee.EnableCheckEvent = true;
                        nodee.EnableCheckBox = true;
                        nodee.Selectable = true;
                        tn.Nodes.Add(nodee);
                    }

                }

            }

            // The recursion also visits button nodes, querying for menus whose SuperMenu equals a
            // button ID.
            for (int i = 0; i < nodes.Count; i++)
            {
                this.GetNodes(nodes[i].Nodes, nodes[i].NodeID, systemId);
            }
        }

        protected void tvMenu_NodeCheck(object sender, TreeCheckEventArgs e)
        {
            // Checking a node cascades down to all its descendants and up to its ancestors;
            // unchecking cascades only down, so the ancestors stay checked.
            if (e.Checked)
            {
                this.tvMenu.CheckAllNodes(e.Node.Nodes);
                SetCheckParentNode(e.Node);
            }
            else
            {
                this.tvMenu.UncheckAllNodes(e.Node.Nodes);
            }
        }

        /// <summary>
        /// 递归选中父节点
        /// </summary>
        /// <param name="node"></param>
        private void SetCheckParentNode(TreeNode node)
        {
            // Stops at the root "0", so the root is never checked automatically. For a top-level
            // menu, the parent is the root and nothing happens.
            if (node.ParentNode != null && node.ParentNode.NodeID != "0")
            {
                node.ParentNode.Checked = true;
                // For a second-level node, the grandparent is the root, so only the parent is
                // checked and recursion ends.
                if (node.ParentNode.ParentNode.NodeID != "0")
                {
                    SetCheckParentNode(node.ParentNode);
                }
            }
        }

        /// <summary>
        /// 选择用户节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvUser_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            this.UserId = this.tvUser.SelectedNode.NodeID;
            lbUserName.Text = "用户名称：" + this.tvUser.SelectedNode.Text.Trim();
            // The menu tree is rebuilt only if a subsystem was chosen first. Saved grants are then
            // applied, because the rebuild leaves every node unchecked.
            if (MenuModuleId != null && MenuModuleId.Length < 3)
            {
                MenuBindDataBySystem(MenuModuleId);
                SetPowerToMenu();
            }
        }

        /// <summary>
        /// 选择项目系统节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvProjectSystem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            string menuId = this.tvProjectSystem.SelectedNode.NodeID;
            this.MenuModuleId = menuId.Split('|')[0];
            this.ProjectId = this.tvProjectSystem.SelectedNode.ParentNode.NodeID;
            lbSystemName.Text = "项目系统：" + this.tvProjectSystem.SelectedNode.ParentNode.Text.Trim() + "《" + this.tvProjectSystem.SelectedNode.Text.Trim() + "》";
            // Clearing the user forces a fresh user choice for the new project before saving.
            this.UserId = null;
            lbUserName.Text = string.Empty;
            InitMenuTree();
            // Users are loaded only for module IDs shorter than three characters, the same rule
            // that btnSave_Click requires.
            if (MenuModuleId.Length < 3)
            {
                InitUserTree(ProjectId);
            }

        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The logged-in user's own permission for the "提交" button on a fixed menu ID is
            // checked before anything is written.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E473554C-C788-4798-B8E5-2AD8A0A1C1CE", "提交"))
            {
                // Saving needs a chosen user and project and a module ID other than "0" and
                // shorter than three characters.
                if (!string.IsNullOrEmpty(this.UserId) && !string.IsNullOrEmpty(ProjectId) && MenuModuleId != "0" && MenuModuleId.Length < 3)
                {
                    // Deleting first makes the save a full replacement, so any grant left
                    // unchecked in the tree is removed.
                    BLL.Project_UserButtonPowerService.DeleteProject_UserButtonPower(this.UserId, MenuModuleId, ProjectId);
                    BLL.Project_UserPowerService.DeleteUserPower(this.UserId, MenuModuleId, ProjectId);
                    foreach (TreeNode node in this.tvMenu.GetCheckedNodes())
                    {
                        if (node.NodeID != "0")
                        {
                            // The menu check and the button check are made independently for each
                            // checked node, so an ID found in both tables would produce both rows.
                            if (CommonService.IsExistMenu(node.NodeID))
                            {
                                Model.Project_UserPower userPower = new Model.Project_UserPower
                                {
                                    UserId = this.UserId,
                                    ProjectId = ProjectId,
                                    MenuId = node.NodeID
                                };
                                BLL.Project_UserPowerService.SaveProject_UserPower(userPower);
                            }

                            if (CommonService.isExistButtonToMenu(node.NodeID))
                            {
                                Model.Project_UserButtonPower buttonPower = new Model.Project_UserButtonPower
                                {
                                    ProjectId = ProjectId,
                                    UserId = this.UserId,
                                    MenuId = node.ParentNode.NodeID,
                                    ButtonToMenuId = node.NodeID
                                };
                                BLL.Project_UserButtonPowerService.SaveProject_UserButtonPower(buttonPower);
                            }
                        }
                    }

                    BLL.Sys_LogService.AddLog(Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "提交项目用户菜单授权");
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('提交成功！')", true);
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('请选择系统、项目、用户！')", true);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
         }

        /// <summary>
        /// Reloads the saved grants into the current menu tree, throwing away unsaved check
        /// changes. It does nothing when no user is selected.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.UserId))
            {
                string[] menuList = BLL.Project_UserPowerService.GetProject_UserPowerMenuIdByUserId(this.UserId,this.ProjectId);
                if (menuList != null)
                {
                    // Starts at the root's children, since the root itself is never stored as a
                    // grant.
                    GetCheckedNodes(this.tvMenu.Nodes[0].Nodes, menuList);
                }
            }
        }

        protected void SetPowerToMenu()
        {
            if (!string.IsNullOrEmpty(this.UserId))
            {
                string[] menuList = BLL.Project_UserPowerService.GetProject_UserPowerMenuIdByUserId(this.UserId, this.ProjectId);
                if (menuList != null)
                {
                    GetCheckedNodes(this.tvMenu.Nodes[0].Nodes, menuList);
                }
            }
        }

        /// <summary>
        /// Resets each node to unchecked and collapsed, then checks and expands it if its ID is a
        /// granted menu. A node whose parent is a granted menu is also checked when a saved button
        /// grant for that menu, user and project names it. The same is then done one level down.
        /// </summary>
        private void GetCheckedNodes(TreeNodeCollection nodes, string[] powerToMenuId)
        {
            foreach (TreeNode tn in nodes)
            {
                tn.Checked = false;
                tn.Expanded = false;
                if (powerToMenuId.Contains(tn.NodeID))
                {
                    tn.Checked = true;
                    tn.Expanded = true;
                }
                // Top-level nodes have the root as parent and are skipped, since only non-top
                // menus carry buttons.
                if (tn.ParentNode.NodeID != "0")
                {
                    if (powerToMenuId.Contains(tn.ParentNode.NodeID))
                    {
                        // This query runs once for each node under a granted menu, and its result
                        // is read only by the Contains call.
                        var buttons = (from x in Funs.DB.Project_UserButtonPower where x.UserId == UserId && x.MenuId == tn.ParentNode.NodeID && x.ProjectId == ProjectId select x.ButtonToMenuId);
                        if (buttons.Contains(tn.NodeID))
                        {
                            tn.Checked = true;
                        }
                    }
                }
            }
            // Each level is fully set before its children are visited, and every node's ParentNode
            // is non-null because recursion starts below the root.
            for (int i = 0; i < nodes.Count; i++)
            {
                GetCheckedNodes(nodes[i].Nodes, powerToMenuId);
            }
        }
    }
}
