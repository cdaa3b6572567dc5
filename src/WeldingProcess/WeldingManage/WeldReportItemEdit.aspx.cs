/*
 * A picker dialog for adding welds to a welding daily report. The user narrows pipelines through a
 * work area tree, ticks weld joints in a grid, and chooses cover and backing welders, and the
 * picks are written back to the opener as a delimited string. The installation, unit and daily
 * report ids arrive together in one request parameter and are kept in view state. The tree loads
 * pipelines lazily for each work area. Both the grid and the returned string use a per-user cached
 * selection, so welds already picked are hidden from the grid but still kept in the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class WeldReportItemEdit : PageBase
    {
        #region 定义变量
       
        /// <summary>
        /// 单位Id
        /// </summary>
        public string UnitId
        {
            get
            {
                return (string)ViewState["UnitId"];
            }
            set
            {
                ViewState["UnitId"] = value;
            }
        }

        /// <summary>
        /// 装置ID
        /// </summary>
        public string InstallationId
        {
            get
            {
                return (string)ViewState["InstallationId"];
            }
            set
            {
                ViewState["InstallationId"] = value;
            }
        }
        /// <summary>
        /// 焊接日报焊缝ID
        /// </summary>
        public string WeldJointId
        {
            get
            {
                return (string)ViewState["WeldJointId"];
            }
            set
            {
                ViewState["WeldJointId"] = value;
            }
        }

        /// <summary>
        /// 焊接日报ID
        /// </summary>
        public string WeldingDailyId
        {
            get
            {
                return (string)ViewState["WeldingDailyId"];
            }
            set
            {
                ViewState["WeldingDailyId"] = value;
            }
        }

        public List<string> SelectedList
        {
            get
            {
                return (List<string>)ViewState["SelectedList"];
            }
            set
            {
                ViewState["SelectedList"] = value;
            }
        }
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // This list is set to an empty list on first load; btnAccept_Click builds its
                // result in a local string of the same name instead.
                this.SelectedList = new List<string>();
                string strList = Request.Params["strList"];
                // strList must hold exactly three '|'-separated parts, in this order: installation
                // id, unit id, daily report id. With any other count these stay null and the
                // welder lists are not filled, though the tree is still built.
                List<string> returnStrList = BLL.Funs.GetStrListByStr(strList, '|');
                if (returnStrList.Count() == 3)
                {
                    this.InstallationId = returnStrList[0];
                    this.UnitId = returnStrList[1];
                    this.WeldingDailyId = returnStrList[2];
                    string projectUserId = string.Empty;
                    // Both welder lists are limited to the current project and the unit from the
                    // request.
                    BLL.WelderService.InitProjectWelderDropDownList(this.drpCoverWelderId, true, this.CurrUser.LoginProjectId, this.UnitId, Resources.Lan.PleaseSelect);
                    BLL.WelderService.InitProjectWelderDropDownList(this.drpBackingWelderId, true, this.CurrUser.LoginProjectId, this.UnitId, Resources.Lan.PleaseSelect);
                }
                this.InitTreeMenu();
            }
        }
        #endregion

        #region 加载树菜单
        /// <summary>
        /// 加载树菜单
        /// </summary>
        private void InitTreeMenu()
        {
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = Resources.Lan.Area + "-" + Resources.Lan.PipelineCode;
            // The root is given the id "0", so it never matches a work area.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);

            var workAreaLists = BLL.Project_WorkAreaService.GetProject_WorkAreaLists(this.CurrUser.LoginProjectId, this.InstallationId, null, null);
            // Only pipelines of this installation and unit are loaded, optionally narrowed by a
            // substring match on the code typed in the search box.
            var PipelineList = (from x in BLL.Funs.DB.View_Pipeline_NoWeldingPipeline where x.InstallationId == this.InstallationId && x.UnitId == this.UnitId select x).ToList();
            if (!string.IsNullOrEmpty(this.txtPipelineCode.Text))
            {
                PipelineList = PipelineList.Where(x => x.PipelineCode.Contains(this.txtPipelineCode.Text.Trim())).ToList();
            }
            foreach (var workArea in workAreaLists)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = workArea.WorkAreaCode;
                newNode.NodeID = workArea.WorkAreaId;
                // Work area nodes post back on expand, and tvControlItem_TreeNodeExpanded then
                // fills in their pipelines.
                newNode.EnableExpandEvent = true;
                rootNode.Nodes.Add(newNode);

                var pipeline = from x in PipelineList where x.WorkAreaId == workArea.WorkAreaId orderby x.PipelineCode select x;
                // A placeholder child is added only when the area has matching pipelines, so only
                // those areas show an expand arrow. Expanding replaces the placeholder with the
                // real pipeline nodes.
                if (pipeline.Count() > 0)
                {
                    TreeNode newNode2 = new TreeNode();
                    newNode2.Text = "加载...";
                    newNode2.NodeID = "加载...";
                    newNode.Nodes.Add(newNode2);
                }
            }
        }

        /// <summary>
        /// 树节点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_TreeNodeExpanded(object sender, TreeNodeEventArgs e)
        {
            // Clearing the children removes the placeholder, or any nodes from an earlier expand,
            // before the list is rebuilt.
            e.Node.Nodes.Clear();
            string workAreaId = e.Node.NodeID;
            // This repeats InitTreeMenu's query and code filter, so the expanded children match
            // the areas that got a placeholder.
            var PipelineList = (from x in BLL.Funs.DB.View_Pipeline_NoWeldingPipeline where x.InstallationId == this.InstallationId && x.UnitId == this.UnitId select x).ToList();
            if (!string.IsNullOrEmpty(this.txtPipelineCode.Text))
            {
                PipelineList = PipelineList.Where(x => x.PipelineCode.Contains(this.txtPipelineCode.Text.Trim())).ToList();
            }
            var pipeline = from x in PipelineList where x.WorkAreaId == workAreaId orderby x.PipelineCode select x;
            foreach (var item in pipeline)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = item.PipelineCode;
                newNode.NodeID = item.PipelineId;
                newNode.ToolTip = item.PipelineCode;
                // Only pipeline nodes accept clicks; tvControlItem_NodeCommand responds by
                // rebinding the grid for the selected pipeline.
                newNode.EnableClickEvent = true;
                e.Node.Nodes.Add(newNode);
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The selected node's id is passed to the service as the pipeline id.
            string selectedPipelineId = this.tvControlItem.SelectedNodeID;
            var itemListInfo = BLL.Pipeline_WeldingDailyService.GetWeldReportItemFind(this.InstallationId, this.WeldingDailyId, selectedPipelineId);

            string selectIds = string.Empty;
            // The cache holds this user's earlier picks as '@'-separated records with
            // '|'-separated fields, and the weld joint id comes first. For example,
            // "J1|W1|W2|...@J2|..." removes joints J1 and J2 from the grid.
            var strObj = this.CacheGet("weldreportEdit" + this.CurrUser.UserId);
            if (strObj != null)
            {
                selectIds = strObj.ToString();
            }

            if (!string.IsNullOrEmpty(selectIds))
            {
                string[] WeldIds = selectIds.Split('@');
                foreach (string WeldId in WeldIds)
                {
                    string[] item = WeldId.Split('|');
                    var weldRemove = itemListInfo.FirstOrDefault(e => e.WeldJointId == item[0]);
                    if (weldRemove != null)
                    {
                        itemListInfo.Remove(weldRemove);
                    }
                }
            }
            // Weld type "0" shows only joints whose WeldTypeCode does not contain "SOB"; any other
            // value shows only the "SOB" joints.
            if (this.drpWeldType.SelectedValue == "0")
            {
                itemListInfo = itemListInfo.Where(x => !x.WeldTypeCode.Contains("SOB")).ToList();
            }
            else
            {
                itemListInfo = itemListInfo.Where(x => x.WeldTypeCode.Contains("SOB")).ToList();
            }
            DataTable dt = LINQToDataTable(itemListInfo);
            Grid1.RecordCount = dt.Rows.Count;
            dt = this.GetFilteredTable(Grid1.FilteredData, dt);
            var table = this.GetPagedDataTable(Grid1, dt);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion


        #region 查询点击
        /// <summary>
        ///查询点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            this.InitTreeMenu();
            BindGrid();
        }
        #endregion

        #region 树的节点命令
        /// <summary>
        /// 树的节点命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 盖面焊工下拉索引更改
        /// <summary>
        /// 盖面焊工下拉索引更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpCoverWelderId_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            this.drpBackingWelderId.SelectedValue = this.drpCoverWelderId.SelectedValue;
        }
        #endregion

        /// <summary>
        /// 焊接类型下拉索引更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpWeldType_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAccept_Click(object sender, EventArgs e)
        {
            // The result is built as a string, so this local hides the view-state property of the
            // same name.
            string SelectedList = string.Empty;

            string selectIds = string.Empty;
            var strObj = this.CacheGet("weldreportEdit" + this.CurrUser.UserId);
            if (strObj != null)
            {
                selectIds = strObj.ToString();
            }
            if (!string.IsNullOrEmpty(selectIds))
            {
                // Cached picks come first and are followed by an '@', so the new rows are appended
                // to them.
                SelectedList = selectIds + "@";
            }
            var selectList = this.Grid1.SelectedRowIDArray;
            if (this.drpWeldType.SelectedValue == "0")
            {
                // A welder is required only for non-"SOB" welds; a list value of "null" counts as
                // no welder chosen, and the save stops with a warning.
                if (this.drpCoverWelderId.SelectedValue != "null" && this.drpBackingWelderId.SelectedValue != "null")
                {
                    // Only rows on the current grid page are checked against the selected ids.
                    for (int i = 0; i < Grid1.Rows.Count; i++)
                    {
                        string weldJointId = this.Grid1.Rows[i].DataKeys[0].ToString();
                        if (selectList.Contains(weldJointId))
                        {
                            // Each record has nine '|'-separated fields: the joint id, cover
                            // welder, backing welder, and six "null" fields, e.g.
                            // "J5|W1|W2|null|null|null|null|null|null".
                            SelectedList += weldJointId + "|" + this.drpCoverWelderId.SelectedValue + "|" + this.drpBackingWelderId.SelectedValue + "|null|null|null|null|null|null@";
                        }
                    }
                }
                else
                {
                    ShowNotify(Resources.Lan.PleaseSelectWelder, MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    string weldJointId = this.Grid1.Rows[i].DataKeys[0].ToString();
                    if (selectList.Contains(weldJointId))
                    {
                        // "SOB" records keep the same nine-field layout, but with no welders: the
                        // joint id followed by eight "null" fields.
                        SelectedList += weldJointId + "|null|null|null|null|null|null|null|null@";
                    }
                }
            }
            if (SelectedList.Length > 0)
            {
                // This drops the final '@'. If nothing is cached or selected, the string stays
                // empty and an empty value is returned.
                SelectedList = SelectedList.Substring(0, SelectedList.Length - 1);
            }
            // The string is written back to the opener first, and then the dialog is hidden with a
            // postback, so the parent can read the value.
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(SelectedList) + ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
