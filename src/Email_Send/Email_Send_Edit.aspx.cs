/*
 * Lets a user tick recipients in a checkbox tree of system users and send them one mail with a
 * typed title and body. On the first load the Save button's visibility is set from the user's
 * rights, and the tree is built as one root with a flat list of users beneath it. Each user node
 * keeps that user's email in CommandName. Checking a node cascades to its children. Save collects
 * the emails of checked nodes other than the root and passes them to the mail helper with sender
 * settings loaded by a fixed id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using System.Web.Services;


using System.Data.Common;
using FineUIPro.Web.common;

namespace FineUIPro.Web.Email_Send
{
    public partial class Email_Send_Edit : PageBase
    {


        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Both steps run only on the first request. A postback such as Save therefore does
                // not clear and rebuild the tree, which would drop the user's check marks.
                GetButtonPower();
                InitMenuTree();
            }
        }
        #endregion

        #region 菜单树
        /// <summary>
        /// 初始化菜单
        /// </summary>
        private void InitMenuTree()
        {
            this.tvMenu.Nodes.Clear();
            TreeNode root = new TreeNode();
            root.Text = "ALL People";
            // NodeID "0" marks the root: SetCheckParentNode stops there, and btnSave_Click leaves
            // it out of the recipients.
            root.NodeID = "0";
            root.Expanded = true;
            root.EnableCheckEvent = true;
            root.EnableCheckBox = true;
            this.tvMenu.Nodes.Add(root);
            this.GetNodes(root.Nodes, root.NodeID);

        }

        /// <summary>
        /// 获取节点
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="parentId"></param>
        private void GetNodes(TreeNodeCollection nodes, string parentId)
        {
            // One query loads all users except the account "gly", ordered by user name. parentId
            // is not used, so every user becomes a direct child of the root and the tree has only
            // two levels.
            var x = (from q in BLL.Funs.DB.Sys_User where q.Account != "gly" orderby q.UserName select q).ToList();
            foreach (Model.Sys_User item in x)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = (item.UserName + "（" + item.Email + ")").ToString();
                newNode.NodeID = item.UserId;
                // CommandName holds the email, so the send step reads recipients straight off the
                // checked nodes without another query.
                newNode.CommandName = item.Email;
                newNode.EnableCheckEvent = true;
                newNode.EnableCheckBox = true;
                newNode.Selectable = true;
                nodes.Add(newNode);
            }
        }

        /// <summary>
        /// 节点选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvMenu_NodeCheck(object sender, TreeCheckEventArgs e)
        {
            // Checking the root checks every user under it, while a user node has no children to
            // cascade to. Unchecking clears descendants only, so unchecking one user leaves the
            // root checked; the root is filtered out of the recipients anyway.
            if (e.Checked)
            {
                //选中下级所有节点
                this.tvMenu.CheckAllNodes(e.Node.Nodes);
                //设置祖级节点选中
                SetCheckParentNode(e.Node);

            }
            else
            {
                //取消下级所有节点
                this.tvMenu.UncheckAllNodes(e.Node.Nodes);
            }
        }

        /// <summary>
        /// 设置祖级节点选中
        /// </summary>
        /// <param name="node"></param>
        private void SetCheckParentNode(TreeNode node)
        {
            // Walks upward, checking each ancestor until it reaches the root with NodeID "0". In
            // this two-level tree a user's parent is the root, so the call changes nothing.
            if (node.ParentNode != null && node.ParentNode.NodeID != "0")
            {
                node.ParentNode.Checked = true;
                if (node.ParentNode.ParentNode.NodeID != "0")
                {
                    SetCheckParentNode(node.ParentNode);
                }
            }
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 按钮权限方法
        /// </summary>
        private void GetButtonPower()
        {
            // Only the presence of "Save" in the user's button list for this menu matters. Without
            // it, btnSave keeps the Hidden state it already has.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "D2C1FC96-CF5C-4D12-9DF2-101F9478EBCE");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }

            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">事件参数</param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Model.Email_Pop pop = new Model.Email_Pop();
            // This call sits outside the try, so an exception here is not turned into a
            // notification. Its EmailYx becomes the from address.
            pop = BLL.Common.MailHelper.getEmailPop("7EC5E991-B7A0-495A-90ED-2BE15370C959");
            string from = pop.EmailYx;
            string[] to = null;
            string title = string.Empty;
            string content = string.Empty;
            string cc = string.Empty;
            string bcc = string.Empty;
            string fileattach = string.Empty;
            string[] attach = null;
            string mess = "";
            // With nothing checked, the array is empty rather than null, so the send below still
            // runs with no recipients and the outcome is decided inside SendNetMail.
            var menus =
           
           from q in this.tvMenu.GetCheckedNodes()
           where q.NodeID != "0"
           select q.CommandName;
            to = menus.ToList().ToArray();
            if (to != null)
            {
                title = this.txtSendTitle.Text.Trim();
                try
                {
                    content = this.txtSendContent.Text.Trim();
                    attach = null;
                    // cc, bcc and attachments are empty. On false, mess carries the reason and is
                    // shown as an error.
                    if (BLL.Common.MailHelper.SendNetMail(pop, from, to, title, content, cc, bcc, fileattach, attach, out mess) == true)
                    {
                        ShowNotify("Send Successfully!", MessageBoxIcon.Success);
                    }
                    else
                    {
                        ShowNotify(mess, MessageBoxIcon.Error);
                    }
                }
                catch (Exception e1)
                {
                    ShowNotify(e1.Message, MessageBoxIcon.Error);
                }

            }
        }
        #endregion
    }
}
