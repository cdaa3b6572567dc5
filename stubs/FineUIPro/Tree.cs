// Stand-in for FineUIPro's Tree: nested lists of TreeNodes kept whole in ViewState. Postback arguments:
// "Command$<NodeID>" (NodeCommand, selects the node), "Expand$<NodeID>" (NodeExpand), "Check$<NodeID>"
// (NodeCheck). The selected node id is posted in the hidden field UniqueID, the checked node ids in
// the check boxes named UniqueID + "$chk".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Web.UI;

namespace FineUIPro
{
    [ParseChildren(true, "Nodes")]
    public class TreeNode
    {
        private TreeNodeCollection nodes;

        public TreeNode()
        {
            EnableClickEvent = false;
            Selectable = true;
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TreeNodeCollection Nodes
        {
            get { return nodes ?? (nodes = new TreeNodeCollection(this)); }
        }

        public TreeNode ParentNode { get; internal set; }

        public string Text { get; set; }

        private string nodeId;

        public string NodeID
        {
            get { return nodeId ?? Text; }
            set { nodeId = value; }
        }

        public string ToolTip { get; set; }
        public bool Expanded { get; set; }
        public bool EnableClickEvent { get; set; }
        public bool EnableExpandEvent { get; set; }
        public bool EnableCheckBox { get; set; }
        public bool EnableCheckEvent { get; set; }
        public bool Checked { get; set; }
        public bool Selectable { get; set; }
        public bool Leaf { get; set; }
        public string CommandName { get; set; }
        public string CommandArgument { get; set; }
        public string NavigateUrl { get; set; }
        public string Target { get; set; }
        /// <summary>
        /// Neither Icon nor IconUrl is rendered, so nodes show no icon in this stub, unlike
        /// FineUIPro, which draws it before the node text; Save also leaves Icon out, so it is lost
        /// on postback.
        /// </summary>
        public Icon Icon { get; set; }
        public string IconUrl { get; set; }
        public string Attributes { get; set; }

        public object[] Save()
        {
            return new object[]
            {
                Text, nodeId, ToolTip, Expanded, EnableClickEvent, EnableExpandEvent, EnableCheckBox, EnableCheckEvent, Checked,
                Selectable, Leaf, CommandName, CommandArgument, NavigateUrl, Target, IconUrl, Nodes.Select(n => (object)n.Save()).ToArray()
            };
        }

        public static TreeNode Load(object[] a)
        {
            var n = new TreeNode
            {
                Text = (string)a[0], nodeId = (string)a[1], ToolTip = (string)a[2], Expanded = (bool)a[3], EnableClickEvent = (bool)a[4],
                EnableExpandEvent = (bool)a[5], EnableCheckBox = (bool)a[6], EnableCheckEvent = (bool)a[7], Checked = (bool)a[8],
                Selectable = (bool)a[9], Leaf = (bool)a[10], CommandName = (string)a[11], CommandArgument = (string)a[12],
                NavigateUrl = (string)a[13], Target = (string)a[14], IconUrl = (string)a[15]
            };
            foreach (object[] c in (object[])a[16])
            {
                n.Nodes.Add(Load(c));
            }
            return n;
        }
    }

    public class TreeNodeCollection : System.Collections.ObjectModel.Collection<TreeNode>
    {
        private readonly TreeNode parent;

        public TreeNodeCollection(TreeNode parent)
        {
            this.parent = parent;
        }

        protected override void InsertItem(int index, TreeNode node)
        {
            node.ParentNode = parent;
            base.InsertItem(index, node);
        }
    }

    public class TreeNodeEventArgs : EventArgs
    {
        public TreeNodeEventArgs(TreeNode node)
        {
            Node = node;
        }

        public TreeNode Node { get; private set; }

        public string NodeID
        {
            get { return Node == null ? null : Node.NodeID; }
        }
    }

    public class TreeCommandEventArgs : TreeNodeEventArgs
    {
        public TreeCommandEventArgs(TreeNode node) : base(node)
        {
        }

        public string CommandName
        {
            get { return Node == null ? null : Node.CommandName; }
        }

        public string CommandArgument
        {
            get { return Node == null ? null : Node.CommandArgument; }
        }
    }

    public class TreeCheckEventArgs : TreeNodeEventArgs
    {
        public TreeCheckEventArgs(TreeNode node, bool isChecked) : base(node)
        {
            Checked = isChecked;
        }

        public bool Checked { get; private set; }
    }

    public class Tree : PanelBase, IPostBackEventHandler, IPostBackDataHandler
    {
        public event EventHandler<TreeCommandEventArgs> NodeCommand;

        public event EventHandler<TreeNodeEventArgs> NodeExpand;

        public event EventHandler<TreeNodeEventArgs> NodeCollapse;

        public event EventHandler<TreeCheckEventArgs> NodeCheck;

        private readonly TreeNode root = new TreeNode();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TreeNodeCollection Nodes
        {
            get { return root.Nodes; }
        }

        public string SelectedNodeID
        {
            get { return Get<string>("SelectedNodeID", string.Empty); }
            set { Set("SelectedNodeID", value); }
        }

        public TreeNode SelectedNode
        {
            get { return SelectedNodeID.Length == 0 ? null : FindNode(SelectedNodeID); }
        }

        public string[] SelectedNodeIDArray
        {
            get { return SelectedNodeID.Length == 0 ? new string[0] : new[] { SelectedNodeID }; }
            set { SelectedNodeID = value != null && value.Length > 0 ? value[0] : null; }
        }

        public bool EnableCheckBox { get; set; }
        public bool EnableSingleClickExpand { get; set; }
        /// <summary>
        /// Nothing here reads EnableMultiSelect: a single SelectedNodeID holds the selection, so
        /// SelectedNodeIDArray keeps at most one id, unlike FineUIPro, where this lets several
        /// nodes be selected together and the array lists them all.
        /// </summary>
        public bool EnableMultiSelect { get; set; }
        public bool AutoLeafIdentification { get; set; }
        public bool EnableArrows { get; set; }
        public bool EnableLines { get; set; }
        public bool KeepCurrentSelection { get; set; }
        public bool ShowHeaderNodes { get; set; }
        public bool EnableIcons { get; set; }
        public bool CascadeCheck { get; set; }

        private IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in All(n.Nodes))
                {
                    yield return c;
                }
            }
        }

        public TreeNode FindNode(string nodeId)
        {
            if (nodeId == null)
            {
                return null;
            }
            return All(Nodes).FirstOrDefault(n => n.NodeID == nodeId);
        }

        public TreeNode[] GetCheckedNodes()
        {
            return All(Nodes).Where(n => n.Checked).ToArray();
        }

        public string[] GetCheckedNodeIDs()
        {
            return GetCheckedNodes().Select(n => n.NodeID).ToArray();
        }

        public void CheckAllNodes()
        {
            CheckAllNodes(Nodes);
        }

        public void UncheckAllNodes()
        {
            UncheckAllNodes(Nodes);
        }

        public void CheckAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in All(nodes))
            {
                n.Checked = true;
            }
        }

        public void UncheckAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in All(nodes))
            {
                n.Checked = false;
            }
        }

        public void ExpandAllNodes()
        {
            foreach (TreeNode n in All(Nodes))
            {
                n.Expanded = true;
            }
        }

        public void CollapseAllNodes()
        {
            foreach (TreeNode n in All(Nodes))
            {
                n.Expanded = false;
            }
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), Nodes.Select(n => (object)n.Save()).ToArray());
        }

        protected override void LoadViewState(object savedState)
        {
            var p = (Pair)savedState;
            base.LoadViewState(p.First);
            Nodes.Clear();
            foreach (object[] a in (object[])p.Second)
            {
                Nodes.Add(TreeNode.Load(a));
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (postCollection[UniqueID + "$shown"] == null)
            {
                return false;
            }
            string sel = postCollection[postDataKey];
            if (!string.IsNullOrEmpty(sel))
            {
                SelectedNodeID = sel;
            }
            var chk = new HashSet<string>(postCollection.GetValues(UniqueID + "$chk") ?? new string[0]);
            foreach (TreeNode n in All(Nodes))
            {
                if (n.EnableCheckBox || EnableCheckBox)
                {
                    n.Checked = chk.Contains(n.NodeID);
                }
            }
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            string arg = eventArgument ?? "";
            int i = arg.IndexOf('$');
            if (i < 0)
            {
                return;
            }
            string kind = arg.Substring(0, i);
            TreeNode node = FindNode(arg.Substring(i + 1));
            if (node == null)
            {
                return;
            }
            if (kind == "Command")
            {
                SelectedNodeID = node.NodeID;
                if (NodeCommand != null)
                {
                    NodeCommand(this, new TreeCommandEventArgs(node));
                }
            }
            else if (kind == "Expand")
            {
                node.Expanded = true;
                if (NodeExpand != null)
                {
                    NodeExpand(this, new TreeNodeEventArgs(node));
                }
            }
            else if (kind == "Collapse")
            {
                node.Expanded = false;
                if (NodeCollapse != null)
                {
                    NodeCollapse(this, new TreeNodeEventArgs(node));
                }
            }
            else if (kind == "Check")
            {
                if (NodeCheck != null)
                {
                    NodeCheck(this, new TreeCheckEventArgs(node, node.Checked));
                }
            }
        }

        protected override void RenderBody(HtmlTextWriter w)
        {
            w.Write("<input type=\"hidden\" name=\"" + UniqueID + "$shown\" value=\"1\" />");
            w.Write("<input type=\"hidden\" id=\"" + ClientID + "_sel\" name=\"" + UniqueID + "\" value=\"" + Util.Attr(SelectedNodeID) + "\" />");
            w.Write("<ul class=\"f-tree\">");
            foreach (TreeNode n in Nodes)
            {
                RenderNode(w, n);
            }
            w.Write("</ul>");
        }

        private void RenderNode(HtmlTextWriter w, TreeNode n)
        {
            bool hasChildren = n.Nodes.Count > 0 || (!n.Leaf && n.EnableExpandEvent);
            w.Write("<li class=\"f-node" + (n.NodeID == SelectedNodeID ? " f-selected" : "") + "\" data-id=\"" + Util.Attr(n.NodeID) + "\">");
            if (hasChildren)
            {
                string expand = n.EnableExpandEvent && !n.Expanded ? Util.PostBack(this, "Expand$" + n.NodeID) : "F.treeToggle(this);";
                w.Write("<a href=\"javascript:;\" class=\"f-expander\" onclick=\"" + Util.Attr(expand) + "\">" + (n.Expanded ? "&#9662;" : "&#9656;") + "</a>");
            }
            else
            {
                w.Write("<span class=\"f-expander\"></span>");
            }
            if (n.EnableCheckBox || EnableCheckBox)
            {
                w.Write("<input type=\"checkbox\" name=\"" + UniqueID + "$chk\" value=\"" + Util.Attr(n.NodeID) + "\"" + (n.Checked ? " checked=\"checked\"" : "")
                    + (n.EnableCheckEvent ? " onclick=\"" + Util.Attr(Util.PostBack(this, "Check$" + n.NodeID)) + "\"" : "") + " />");
            }
            string click = "F.treeSelect(this," + Util.JS(ClientID) + ");";
            if (n.EnableClickEvent)
            {
                click += Util.PostBack(this, "Command$" + n.NodeID);
            }
            else if (hasChildren && string.IsNullOrEmpty(n.NavigateUrl))
            {
                click += "F.treeToggle(this);";
            }
            string href = string.IsNullOrEmpty(n.NavigateUrl) ? "javascript:;" : Util.ResolveUrl(n.NavigateUrl);
            // A node whose Target names a TabStrip of the page opens its page in a tab of that strip.
            Control strip = string.IsNullOrEmpty(n.Target) || string.IsNullOrEmpty(n.NavigateUrl) ? null : Util.FindById(Page, n.Target);
            if (strip is TabStrip)
            {
                click += "F.addTab(" + Util.JS(strip.ClientID) + "," + Util.JS(n.NodeID) + "," + Util.JS(href) + "," + Util.JS(n.Text) + ");return false;";
            }
            w.Write("<a class=\"f-nodetext\" href=\"" + Util.Attr(href) + "\"" + (string.IsNullOrEmpty(n.Target) || strip is TabStrip ? "" : " target=\"" + Util.Attr(n.Target) + "\"")
                + (string.IsNullOrEmpty(n.ToolTip) ? "" : " title=\"" + Util.Attr(n.ToolTip) + "\"")
                + (n.Selectable ? " onclick=\"" + Util.Attr(click) + "\"" : "") + ">" + n.Text + "</a>");
            if (n.Nodes.Count > 0)
            {
                w.Write("<ul" + (n.Expanded ? "" : " style=\"display:none\"") + ">");
                foreach (TreeNode c in n.Nodes)
                {
                    RenderNode(w, c);
                }
                w.Write("</ul>");
            }
            w.Write("</li>");
        }
    }
}
