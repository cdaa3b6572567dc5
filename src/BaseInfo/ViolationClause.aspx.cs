/*
 * Browses violation clauses in two levels: a tree whose root holds the top-level clauses, and a
 * grid listing the clauses whose SupViolationClause equals the clicked node's id. Adding and
 * editing take place in ViolationClauseEdit.aspx, opened in Window1 with either the parent id or
 * the clause id in the query string. Closing that window rebinds the grid. Every rebind uses the
 * tree's selected node id as the parent filter. Deletion skips any clause still referenced by an
 * EMC_Punishment row.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using FineUIPro.Web.common;

namespace FineUIPro.Web.BaseInfo
{
    public partial class ViolationClause : PageBase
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
                this.GetButtonPower();
                // Attaches a client-side script that shows the message when no row is selected.
                // The confirmation text embeds the grid's live selected-count script, so the
                // prompt shows how many rows are selected.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                this.btnDelete.ConfirmText = String.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", Grid1.GetSelectedCountReference());
                // The tree is built only on the first request; later postbacks use the tree as it
                // already stands.
                InitTreeMenu();
            }
        }

        /// <summary>
        /// 加载树
        /// </summary>
        private void InitTreeMenu()
        {
            // The tree is cleared before the root is added so a rebuild does not duplicate nodes.
            // The root's NodeID of "0" is also the value btnAdd_Click rejects as a parent.
            this.tvViolationClause.Nodes.Clear();
            TreeNode root = new TreeNode();
            root.Text = "违章条款";
            root.NodeID = "0";
            root.Expanded = true;
            this.tvViolationClause.Nodes.Add(root);
            // Only one level is added under the root, so each clause node is a leaf.
            BoundTree(root.Nodes);
        }

        /// <summary>
        /// 绑定树形菜单
        /// </summary>
        /// <param name="nodes"></param>
        private void BoundTree(TreeNodeCollection nodes)
        {
            // Each top-level clause becomes a clickable child whose NodeID is its
            // ViolationClauseId; that id later filters the grid. An empty list leaves the root
            // with no children.
            List<Model.EMC_ViolationClause> guaranteetypes = BLL.ViolationClauseService.GetSupViolationClause();
            if (guaranteetypes.Count() > 0)
            {
                TreeNode newNode = null;
                foreach (var item in guaranteetypes)
                {
                    newNode = new TreeNode();
                    newNode.Text = item.ClauseDef;
                    newNode.NodeID = item.ViolationClauseId;
                    newNode.EnableClickEvent = true;
                    nodes.Add(newNode);
                }
            }
        }

        /// <summary>
        /// 树菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvViolationClause_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // The tree's selected node id, not the event argument, is passed as the parent filter.
            BindGrid(this.tvViolationClause.SelectedNodeID);
        }

        #region 绑定GRID
        /// <summary>
        /// 绑定GRID
        /// </summary>
        private void BindGrid(string supViolationClauseId)
        {
            // Each deduction column is returned as text: zero or NULL become 'N/A', and other
            // values are cast to REAL and then to VARCHAR. For example, 0 gives 'N/A' and 12.50
            // gives '12.5'. Rows are limited to one parent and ordered by SortIndex.
            string strSql = @"SELECT ViolationClauseId,ClauseDef,ApplicationDef,
                                     (CASE WHEN (DeductionIndividual1=0 OR DeductionIndividual1 IS NULL) THEN 'N/A' ELSE CAST(CAST(DeductionIndividual1 AS REAL) AS VARCHAR) END) AS DeductionIndividual1,
	                                 (CASE WHEN (DeductionComPany1=0 OR DeductionComPany1 IS NULL) THEN 'N/A' ELSE CAST(CAST(DeductionComPany1 AS REAL) AS VARCHAR) END) AS DeductionComPany1,
	                                 (CASE WHEN (DeductionIndividual2=0 OR DeductionIndividual2 IS NULL) THEN 'N/A' ELSE CAST(CAST(DeductionIndividual2 AS REAL) AS VARCHAR) END) AS DeductionIndividual2,
	                                 (CASE WHEN (DeductionComPany2=0 OR DeductionComPany2 IS NULL) THEN 'N/A' ELSE CAST(CAST(DeductionComPany2 AS REAL) AS VARCHAR) END) AS DeductionComPany2,
	                                 (CASE WHEN (DeductionIndividual3=0 OR DeductionIndividual3 IS NULL) THEN 'N/A' ELSE CAST(CAST(DeductionIndividual3 AS REAL) AS VARCHAR) END) AS DeductionIndividual3,
	                                 (CASE WHEN (DeductionComPany3=0 OR DeductionComPany3 IS NULL) THEN 'N/A' ELSE CAST(CAST(DeductionComPany3 AS REAL) AS VARCHAR) END) AS DeductionComPany3
                               FROM dbo.EMC_ViolationClause
                              WHERE SupViolationClause=@SupViolationClause
                              ORDER BY SortIndex";

            // The parent id travels as a SQL parameter rather than being joined into the query
            // text. Clicking the root passes "0", so the grid lists rows whose parent is stored as
            // "0".
            SqlParameter[] parameter = new List<SqlParameter> 
                { 
                  new SqlParameter("@SupViolationClause", supViolationClauseId)
                }.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The whole result is bound without in-memory paging.
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region 弹出添加窗口
        /// <summary>
        /// 选择新增树节点时弹出添加窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // A real parent is required: an empty selection or the root "0" stops with an alert in
            // the parent window.
            if (this.tvViolationClause.SelectedNodeID == "" || this.tvViolationClause.SelectedNodeID == "0")
            {
                Alert.ShowInParent("Please select Tree Node!");
                return;
            }
            string supViolationClauseId = tvViolationClause.SelectedNodeID;
            // Opens the edit page in Window1 with the selected node id as supViolationClauseId.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ViolationClauseEdit.aspx?supViolationClauseId={0}", supViolationClauseId, "编辑 - ")));
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Requires a selection, then opens the edit page for the row given by SelectedRowID,
            // passing violationClauseId instead of a parent id.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string violationClauseId = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ViolationClauseEdit.aspx?violationClauseId={0}", violationClauseId, "编辑 - ")));
        }

        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The arguments are null because btnEdit_Click reads neither; the menu item and
            // double-click share its selection check.
            btnEdit_Click(null, null);
        }

        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnEdit_Click(null, null);
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Empty selection does nothing. Each selected id is checked before deletion, and the
            // rebind, log entry and notification happen once after the loop.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    // A row is deleted only when the clause still exists and judgementDelete finds
                    // no punishment that refers to it. Passing false means rows that are blocked
                    // are skipped without an alert.
                    if (BLL.ViolationClauseService.GetViolationClause(id) != null && this.judgementDelete(id, false))
                    {
                        BLL.ViolationClauseService.DeleteViolationClause(id);
                    }
                }
                // The grid is refreshed for the same tree node so the remaining rows appear.
                BindGrid(tvViolationClause.SelectedNodeID);
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Delete Violation Clause");
                ShowNotify("Deleted successfully!");
            }
        }
        #endregion

        #region 关闭弹出窗口时GRID数据刷新
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding after the popup closes shows whatever was added or changed there.
            BindGrid(this.tvViolationClause.SelectedNodeID);
        }
        #endregion

        #region 分页、排序
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The requested sort field and direction are saved on the grid, then the grid is
            // rebound for the selected node.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            BindGrid(tvViolationClause.SelectedNodeID);
        }
        #endregion

        #region 判断是否能删除
        /// <summary>
        /// 判断是否能删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // Reasons are collected in content; if it stays empty, the clause is unused and may be
            // deleted.
            string content = string.Empty;
            // Any EMC_Punishment row with this ViolationClauseId blocks the delete.
            if (BLL.Funs.DB.EMC_Punishment.FirstOrDefault(x => x.ViolationClauseId == id) != null)
            {
                content += "This role is already in use in [违章条款] and cannot be deleted!";
            }
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                // The message is shown only when isShow is true; false is returned either way.
                if (isShow)
                { Alert.ShowInTop(content); }
                return false;
            }
        }
        #endregion
        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Reads the user's allowed button names for this menu id; an empty list leaves every
            // button as declared. Modify reveals both the toolbar edit button and the context-menu
            // item, and Delete does the same for its pair.
            List<string> btnList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "CCAF3391-23FD-4E4D-A552-0C4AD3CFF44A");
            if (btnList.Count() > 0)
            {
                //新增权限
                if (btnList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                //修改权限
                if (btnList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                }
                //删除权限
                if (btnList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion
        #endregion
    }
}
