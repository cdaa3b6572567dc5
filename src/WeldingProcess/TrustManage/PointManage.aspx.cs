/*
 * Builds the weld-inspection point-batch management page, which has a lazily expanded tree of
 * units, installations, detection types, detection rates and batches on the left and the items of
 * the selected batch in a grid on the right. On the first request, Page_Load defaults the month
 * picker to today, builds the top two tree levels and runs EndPoint over stale open batches.
 * Clicking a batch node stores its id in view state as PointBatchId, and every later grid refresh
 * goes through BindGrid, which also reloads the batch header labels. Toolbar and menu handlers
 * first check a button permission for the current user. They then either open a dialog page for
 * the stored batch or change batch, item and trust records directly, after which they refresh the
 * tree or grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.WeldingProcess.TrustManage
{
    public partial class PointManage : PageBase
    {
        #region 定义项
        /// <summary>
        /// 批ID
        /// </summary>
        public string PointBatchId
        {
            get
            {
                // Kept in ViewState so the selected batch survives postbacks, and it stays null
                // until a batch node is clicked. BindGrid turns null into an empty string, and the
                // button handlers test it or look it up before acting.
                return (string)ViewState["PointBatchId"];
            }
            set
            {
                ViewState["PointBatchId"] = value;
            }
        }
        #endregion

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Syncs the page-size dropdown with the grid's current PageSize, so
                // ddlPageSize_SelectedIndexChanged starts from a value that matches the grid.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // The month picker must hold a date before any tree expansion, because
                // tvControlItem_TreeNodeExpanded parses this text with Convert.ToDateTime to build
                // its month window.
                this.txtJotDate.Text = DateTime.Now.Date.ToShortDateString();
                this.InitTreeMenu();
                this.EndPoint();
            }
        }

        /// <summary>
        /// 结束点口
        /// </summary>
        private void EndPoint()
        {
            // Uses today's date with no time part, so the 15-day cut-off below compares whole
            // days.
            var newDate = DateTime.Now.Date;
            // Picks batches still open (EndDate null) whose StartDate is at least 15 days before
            // today. For example, a batch started 20 days ago with no EndDate is selected, and one
            // started 10 days ago is not.
            var pointBatchs = Funs.DB.Batch_PointBatch.Where(x =>  x.StartDate <= newDate.AddDays(-15) && x.EndDate == null).ToList();
            foreach (var pointBatch in pointBatchs)
            {
                // Items are ordered by CreatDate, so items[0] below is the earliest-created item
                // of the batch.
                var items = Funs.DB.Batch_PointBatchItem.Where(x => x.PointBatchId == pointBatch.PointBatchId).OrderBy(x => x.CreatDate).ToList();
                var rate = BLL.Base_DetectionRateService.GetDetectionRateByDetectionRateId(pointBatch.DetectionRateId); //检测比例
                // When no item of the batch has PointState "1", no point has been chosen yet, so
                // the earliest item is marked with state "1" and the current time.
                if (items.Where(e => e.PointState == "1").Count() == 0) //全部未组对
                {
                    // Guards items[0]: a stale batch with no items gets no point and no update in
                    // this branch.
                    if (items.Count() > 0)
                    {
                        BLL.Batch_PointBatchItemService.UpdatePointBatchItem(items[0].PointBatchItemId, "1", DateTime.Now);//设置第一个点口为固定点口
                        // After fixing the first point, the batch itself is updated with the
                        // current time through UpdatePointBatch.
                        BLL.Batch_PointBatchService.UpdatePointBatch(pointBatch.PointBatchId, DateTime.Now);
                    }                      
                }
                // Treats the batch as full once its item count reaches 100 divided by the rate
                // value. For example, a rate value of 10 needs 10 items and a value of 20 needs 5.
                // This check runs independently of the branch above, so one batch can receive both
                // updates in the same pass.
                if (items.Count() > 0 && (items.Count() >= (100 / rate.DetectionRateValue)))
                {
                    BLL.Batch_PointBatchService.UpdatePointBatch(pointBatch.PointBatchId, DateTime.Now);
                    // The clear date is written after the UpdatePointBatch call, which is the same
                    // order btnClear_Click uses for a manual end.
                    BLL.Batch_PointBatchService.UpdatePointBatchClearDate(pointBatch.PointBatchId, DateTime.Now);
                }
            }
        }

        #region 加载树
        /// <summary>
        /// 加载树
        /// </summary>
        private void InitTreeMenu()
        {
            // Only warns when the month is empty. The method does not return, so the top two
            // levels are still rebuilt, because they do not depend on the month.
            if (string.IsNullOrEmpty(this.txtJotDate.Text))
            {
                Alert.ShowInTop("请选择月份！", MessageBoxIcon.Warning);
            }
            // Clears the whole tree so that a rebuild from Tree_TextChanged or btnGenerate_Click
            // replaces the nodes instead of adding duplicates.
            this.tvControlItem.Nodes.Clear();

            // Loads the current user's own unit record for the logged-in project, and its UnitType
            // decides below whether all units are listed.
            var myProject = BLL.Project_UnitService.GetProject_UnitByProjectIdUnitId(this.CurrUser.LoginProjectId, this.CurrUser.UnitId);
            // This query is deferred, so it is composed into the Base_Unit query below and sends
            // the project's work-area unit ids as a subquery.
            var pointManageUnits = from x in Funs.DB.Project_WorkArea
                                   where x.ProjectId == this.CurrUser.LoginProjectId
                                   select x.UnitId;
            var constructionUnitsList = (from x in Funs.DB.Base_Unit
                             where pointManageUnits.Distinct().Contains(x.UnitId)
                             select new { x.UnitId, x.UnitName });
            // UnitType values "1" to "4" keep the full list of units that own work areas in the
            // project. The empty branch is intentional, because only the else branch narrows the
            // list.
            if (myProject != null && (myProject.UnitType == "1" || myProject.UnitType == "2" || myProject.UnitType == "3" || myProject.UnitType == "4"))//建设单位和监理单位和第三方检测单位
            {
            }
            else
            {
                // Every other user, and also a user with no project-unit record, sees only their
                // own unit, giving at most one root node.
                constructionUnitsList = constructionUnitsList.Where(x => x.UnitId == this.CurrUser.UnitId);
            }
            foreach (var unit in constructionUnitsList)  //施工单位
            {
                TreeNode newNode = new TreeNode
                {
                    Text = unit.UnitName,
                    NodeID = unit.UnitId,
                    ToolTip = "施工单位",
                    Expanded = true
                };
                this.tvControlItem.Nodes.Add(newNode);

                // Joins installations to point batches, so an installation appears under a unit
                // only if it has at least one batch for that unit. Distinct collapses the
                // one-row-per-batch duplicates that the join produces.
                var installationsList = (from x in Funs.DB.Project_Installation
                                         from y in Funs.DB.Batch_PointBatch
                                         where x.InstallationId == y.InstallationId
                                         && x.ProjectId == this.CurrUser.LoginProjectId && y.UnitId == unit.UnitId
                                         orderby x.InstallationCode
                                         select new { x.InstallationId, x.InstallationName }).Distinct();
                foreach (var item in installationsList) //装置
                {
                    // The NodeID is "installationId|unitId", and the expand handler reads the
                    // first segment of this id and of the parent's id. EnableExpandEvent makes
                    // expanding the node post back to tvControlItem_TreeNodeExpanded.
                    TreeNode newItem = new TreeNode
                    {
                        Text = item.InstallationName,
                        NodeID = item.InstallationId + "|" + newNode.NodeID,
                        EnableExpandEvent = true,
                        ToolTip = "装置"
                    };
                    newNode.Nodes.Add(newItem);

                    // Adds a placeholder child so the installation node shows an expander. The
                    // placeholder has an empty ToolTip, and the expand handler clears it before
                    // adding the real detection-type nodes.
                    TreeNode Node_DetectionType = new TreeNode
                    {
                        Text = "探伤类型",
                        NodeID = "探伤类型",
                    };
                    newItem.Nodes.Add(Node_DetectionType);
                }
            }            
        }

        /// <summary>
        /// 绑定节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pointManages"></param>
        private void BindNodes(TreeNode node, List<Model.View_Batch_PointBatch> pointManages)
        {
            // Builds a subtree from an already-loaded list of batch view rows instead of querying
            // level by level. It dispatches on the node's ToolTip and recurses with the subset of
            // rows that match each child. The levels go unit, installation, detection type,
            // detection rate and then batch, and each child's NodeID is its own id followed by "|"
            // and the parent's NodeID.
            if (node.ToolTip == "施工单位")  //单位
            {
                // Distinct on an anonymous type compares by member values, so each installation
                // appears once. It is applied after the sort, and for in-memory rows Distinct
                // keeps the first-seen order.
                var installationsList = (from x in pointManages where x.ProjectId == this.CurrUser.LoginProjectId orderby x.InstallationCode select new { x.InstallationId, x.InstallationName }).Distinct();
                foreach (var item in installationsList) //装置
                {
                    TreeNode newItem = new TreeNode
                    {
                        Text = item.InstallationName,
                        NodeID = item.InstallationId + "|" + node.NodeID,
                        ToolTip = "装置"
                    };
                    node.Nodes.Add(newItem);
                    // Narrows the rows to this installation before recursing, so deeper levels
                    // only see batches under it.
                    var returnlist = pointManages.Where(e => e.InstallationId == item.InstallationId);
                    if (returnlist.Count() > 0)
                    {
                        this.BindNodes(newItem, returnlist.ToList());
                    }
                }
            }
            else if (node.ToolTip == "装置")  //装置
            {
                // Rows arriving here are already narrowed to one installation, so this lists the
                // detection types used by that installation's batches, ordered by type code.
                var detectionTypesList = (from x in pointManages orderby x.DetectionTypeCode select new { x.DetectionTypeId, x.DetectionTypeName }).Distinct();
                foreach (var item in detectionTypesList) //探伤类型
                {
                    TreeNode newItem = new TreeNode
                    {
                        Text = item.DetectionTypeName,
                        NodeID = item.DetectionTypeId + "|" + node.NodeID,
                        ToolTip = "探伤类型"
                    };
                    node.Nodes.Add(newItem);
                    var returnlist = pointManages.Where(e => e.DetectionTypeId == item.DetectionTypeId);
                    if (returnlist.Count() > 0)
                    {
                        this.BindNodes(newItem, returnlist.ToList());
                    }
                }
            }
            else if (node.ToolTip == "探伤类型") //探伤类型
            {
                // The detection-rate node shows the rate code as its text and uses the rate id as
                // the first NodeID segment.
                var detectionRatesList = (from x in pointManages orderby x.DetectionRateCode select new { x.DetectionRateId, x.DetectionRateCode }).Distinct();
                foreach (var item in detectionRatesList) //检测比例
                {
                    TreeNode newItem = new TreeNode
                    {
                        Text = item.DetectionRateCode,
                        NodeID = item.DetectionRateId + "|" + node.NodeID,
                        ToolTip = "检测比例"
                    };
                    node.Nodes.Add(newItem);
                    var returnlist = pointManages.Where(e => e.DetectionRateId == item.DetectionRateId);
                    if (returnlist.Count() > 0)
                    {
                        this.BindNodes(newItem, returnlist.ToList());
                    }
                }
            }
            else if (node.ToolTip == "检测比例") //检测比例
            {
                // At the last level every row is a batch, and batches are added in order of
                // PointBatchCode.
                var batch = pointManages.OrderBy(x=>x.PointBatchCode);
                foreach (var item in batch) //批号
                {
                    // With no month chosen, no batch nodes are added at all, while the levels
                    // above are still built.
                    if (!string.IsNullOrEmpty(this.txtJotDate.Text))
                    {
                        var date = Convert.ToDateTime(this.txtJotDate.Text.Trim());
                        // Rebuilds the date as the first day of the picked month. For example, any
                        // day in March gives start as the first of March and end as the first of
                        // April, which makes a half-open month window.
                        var strDate = date.Year.ToString() + "-" + date.Month.ToString() + "-" + "01";
                        var start = Convert.ToDateTime(strDate);
                        var end = start.AddMonths(1);
                        // Unlike the expand handler, this level filters on the items' WeldingDate
                        // within the month, not on the batch StartDate. A batch is shown only if
                        // at least one of its items was welded that month.
                        var batchItem = Funs.DB.Batch_PointBatchItem.Where(x => x.PointBatchId == item.PointBatchId && x.WeldingDate >= start && x.WeldingDate < end);
                        if (batchItem.Count() > 0)
                        {
                            // Only batch nodes enable the click event, which is what lets
                            // tvControlItem_NodeCommand load the grid. The NodeID is the bare
                            // batch id, so it can be stored directly as PointBatchId.
                            TreeNode newItem = new TreeNode
                            {
                                NodeID = item.PointBatchId,
                                ToolTip = "批",
                                EnableClickEvent = true
                            };
                            // Colour priority runs in this order: a batch with a repair point is
                            // blue, an open batch is pink, a closed but untrusted batch is orange,
                            // and a trusted batch started or closed today is red. Anything else is
                            // plain text, and each coloured case replaces the ToolTip with a
                            // status text.
                            if (Batch_PointBatchService.GetIsShowPointRepairByPointBatchId(item.PointBatchId))
                            {
                                newItem.Text = "<font color='#0000FF'>" + item.PointBatchCode + "</font>";
                                newItem.ToolTip = "批中存在返修口";
                            }
                            else
                            {
                                if (item.EndDate == null)
                                {
                                    newItem.Text = "<font color='#FA58D0'>" + item.PointBatchCode + "</font>";
                                    newItem.ToolTip = "批尚未关闭";
                                }
                                else
                                {
                                    // A null IsTrust counts as untrusted, the same as false.
                                    if (item.IsTrust == null || item.IsTrust==false)
                                    {
                                        newItem.Text = "<font color='#FF8C00'>" + item.PointBatchCode + "</font>";
                                        newItem.ToolTip = "批未委托";
                                    }
                                    else if (string.Format("{0:yyyy-MM-dd}", item.StartDate) == string.Format("{0:yyyy-MM-dd}", DateTime.Now) || string.Format("{0:yyyy-MM-dd}", item.EndDate) == string.Format("{0:yyyy-MM-dd}", DateTime.Now))
                                    {
                                        // Dates are compared as yyyy-MM-dd strings, so only the
                                        // calendar day matters. A null date formats as an empty
                                        // string and never matches today.
                                        newItem.Text = "<font color='#EE0000'>" + item.PointBatchCode + "</font>";
                                        newItem.ToolTip = "当天批";
                                    }
                                    else
                                    {
                                        newItem.Text = item.PointBatchCode;
                                    }
                                }
                            }
                            node.Nodes.Add(newItem);
                        }
                    }
                }
            }
        }
        #endregion

        #region 树节点展开事件
        /// <summary>
        /// 树节点展开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_TreeNodeExpanded(object sender, TreeNodeEventArgs e)
        {            
            // Recomputes the month window from the picker on every expansion. All three levels
            // below keep only batches whose StartDate falls in the range from start up to, but not
            // including, end.
            DateTime start = Convert.ToDateTime(this.txtJotDate.Text.Trim());
            string strDate = start.Year.ToString() + "-" + start.Month.ToString() + "-" + "01";
            DateTime date = Convert.ToDateTime(strDate);
            DateTime end = date.AddMonths(1);            
            // Removes the placeholder or earlier children, so re-expanding a node rebuilds it from
            // current data and filters.
            e.Node.Nodes.Clear();
            if (e.Node.ToolTip == "装置")
            {                
                // Walks every detection type in the base table, but a child node is added only
                // when the installation and unit have batches of that type in the month.
                var detectionTypes = from x in Funs.DB.Base_DetectionType orderby x.DetectionTypeCode select new { x.DetectionTypeId, x.DetectionTypeName };
                foreach (var item in detectionTypes) //探伤类型
                {
                    // The first segment of this node's id is the installation id, and the first
                    // segment of the parent's id is the unit id, both from the "id|parentId"
                    // scheme set in InitTreeMenu.
                    var pointBacths = Funs.DB.Batch_PointBatch.Where(x => x.ProjectId == this.CurrUser.LoginProjectId 
                                                                    && x.InstallationId == e.Node.NodeID.Split('|')[0] && x.UnitId == e.Node.ParentNode.NodeID.Split('|')[0] 
                                                                    && x.DetectionTypeId == item.DetectionTypeId && x.StartDate >= start && x.StartDate < end);  
                    TreeNode newItem = new TreeNode();
                    if (pointBacths.Count() > 0)
                    {
                        newItem.Text = item.DetectionTypeName;
                        newItem.NodeID = item.DetectionTypeId + "|" + e.Node.NodeID;
                        newItem.EnableExpandEvent = true;
                        newItem.ToolTip = "探伤类型";
                        e.Node.Nodes.Add(newItem);
                    }

                    // A placeholder under each detection-type node makes it expandable. If newItem
                    // was not added to the tree, the placeholder is not added either.
                    TreeNode Node_PointDetectionRate = new TreeNode
                    {
                        Text = "检测比例",
                        NodeID = "检测比例",
                    };
                    newItem.Nodes.Add(Node_PointDetectionRate);
                }
            }
            if (e.Node.ToolTip == "探伤类型")
            {
                var detectionRates = from x in Funs.DB.Base_DetectionRate orderby x.DetectionRateCode select new { x.DetectionRateId, x.DetectionRateCode };
                foreach (var item in detectionRates) //检测比例
                {
                    // Ancestors supply the filter keys: this node gives the detection type, the
                    // parent gives the installation and the grandparent gives the unit.
                    var pointBacths = Funs.DB.Batch_PointBatch.Where(x => x.ProjectId == this.CurrUser.LoginProjectId 
                                                                && x.InstallationId == e.Node.ParentNode.NodeID.Split('|')[0] && x.UnitId == e.Node.ParentNode.ParentNode.NodeID.Split('|')[0] 
                                                                && x.DetectionTypeId == e.Node.NodeID.Split('|')[0] && x.DetectionRateId == item.DetectionRateId && x.StartDate >= start && x.StartDate < end);                  
                    TreeNode newItem = new TreeNode();
                    if (pointBacths.Count() > 0)
                    {
                        newItem.Text = item.DetectionRateCode;
                        newItem.NodeID = item.DetectionRateId + "|" + e.Node.NodeID;
                        newItem.EnableExpandEvent = true;
                        newItem.ToolTip = "检测比例";
                        e.Node.Nodes.Add(newItem);
                    }

                    // The placeholder makes the rate node expandable, so the batch list is only
                    // queried when the rate node itself is opened.
                    TreeNode Node_PointBatch = new TreeNode
                    {
                        Text = "检测批",
                        NodeID = "检测批",
                    };
                    newItem.Nodes.Add(Node_PointBatch);
                }
            }
            if (e.Node.ToolTip == "检测比例")
            {
                // The inner join to welders supplies WelderCode for the text filter. A batch whose
                // WelderId has no welder row is left out of the list.
                var pointBacths = from x in Funs.DB.Batch_PointBatch
                                  join y in Funs.DB.Welder_Welder on x.WelderId equals y.WelderId
                                  where x.ProjectId == this.CurrUser.LoginProjectId 
                                  && x.InstallationId == e.Node.ParentNode.ParentNode.NodeID.Split('|')[0] && x.UnitId == e.Node.ParentNode.ParentNode.ParentNode.NodeID.Split('|')[0] 
                                  && x.DetectionTypeId == e.Node.ParentNode.NodeID.Split('|')[0] && x.DetectionRateId == e.Node.NodeID.Split('|')[0]
                                  && x.StartDate >= start && x.StartDate < end
                                  select new { x.PointBatchId, x.PointBatchCode, x.StartDate, x.EndDate, x.ClearDate, x.IsTrust, x.IsCheck, y.WelderCode };
                // The filters are added to the still-unexecuted query, so they run in the
                // database. Both text filters are substring matches on trimmed input.
                if (!string.IsNullOrEmpty(this.txtWelderCode.Text))
                {
                    pointBacths = pointBacths.Where(x => x.WelderCode.Contains(this.txtWelderCode.Text.Trim()));
                }
                if (!string.IsNullOrEmpty(this.txtPointBatchCode.Text))
                {
                    pointBacths = pointBacths.Where(x => x.PointBatchCode.Contains(this.txtPointBatchCode.Text.Trim()));
                }
                // The state dropdown works as follows: "2" keeps open batches and "3" keeps closed
                // ones, both by EndDate. "4" keeps unended batches and "5" keeps ended ones, both
                // by ClearDate. Any other value applies no filter.
                if (this.drpState.SelectedValue == "2")//未关闭批
                {
                    pointBacths = pointBacths.Where(p => p.EndDate == null);
                }
                else if (this.drpState.SelectedValue == "3")//已关闭批
                {
                    pointBacths = pointBacths.Where(p => p.EndDate != null);
                }
                else if (this.drpState.SelectedValue == "4")//未结束批
                {
                    pointBacths = pointBacths.Where(p => p.ClearDate == null);
                }
                else if (this.drpState.SelectedValue == "5")//已结束批
                {
                    pointBacths = pointBacths.Where(p => p.ClearDate != null);
                }
                
                // The trust dropdown works as follows: "2" keeps batches with IsTrust null or
                // false, "3" keeps trusted batches and "4" keeps checked batches. Any other value
                // applies no filter.
                if (this.drpTrust.SelectedValue == "2")//未委托
                {
                    pointBacths = pointBacths.Where(x => x.IsTrust == null || x.IsTrust == false);
                }
                else if (this.drpTrust.SelectedValue == "3")//已委托
                {
                    pointBacths = pointBacths.Where(x => x.IsTrust != null && x.IsTrust == true);
                }
                else if (this.drpTrust.SelectedValue == "4")//已检测
                {
                    pointBacths = pointBacths.Where(x => x.IsCheck != null && x.IsCheck == true);
                }
                // The composed query executes here, and each resulting batch then costs one more
                // count query on its items.
                foreach (var item in pointBacths)
                {
                    // Hides batches that have no items at all. Unlike BindNodes, this check
                    // ignores the welding date.
                    var BatchItem = Funs.DB.Batch_PointBatchItem.Where(x => x.PointBatchId == item.PointBatchId);
                    if (BatchItem.Count() > 0)
                    {
                        // The ToolTip "批号" is kept only for uncoloured batches, because the
                        // branches below overwrite it with the same status texts used in
                        // BindNodes.
                        TreeNode newItem = new TreeNode
                        {
                            NodeID = item.PointBatchId,
                            ToolTip = "批号",
                            EnableClickEvent = true
                        };
                        if (Batch_PointBatchService.GetIsShowPointRepairByPointBatchId(item.PointBatchId))
                        {
                            newItem.Text = "<font color='#0000FF'>" + item.PointBatchCode + "</font>";
                            newItem.ToolTip = "批中存在返修口";
                        }
                        else
                        {
                            if (item.EndDate == null)
                            {
                                newItem.Text = "<font color='#FA58D0'>" + item.PointBatchCode + "</font>";
                                newItem.ToolTip = "批尚未关闭";
                            }
                            else
                            {
                                if (item.IsTrust == null || item.IsTrust==false)
                                {
                                    newItem.Text = "<font color='#FF8C00'>" + item.PointBatchCode + "</font>";
                                    newItem.ToolTip = "批未委托";
                                }
                                else if (string.Format("{0:yyyy-MM-dd}", item.StartDate) == string.Format("{0:yyyy-MM-dd}", DateTime.Now) || string.Format("{0:yyyy-MM-dd}", item.EndDate) == string.Format("{0:yyyy-MM-dd}", DateTime.Now))
                                {
                                    newItem.Text = "<font color='#EE0000'>" + item.PointBatchCode + "</font>";
                                    newItem.ToolTip = "当天批";
                                }
                                else
                                {
                                    newItem.Text = item.PointBatchCode;
                                }
                            }
                        }
                        e.Node.Nodes.Add(newItem);
                    }
                }
            }
        }
        #endregion

        #region 节点单击事件
        /// <summary>
        /// 树节点单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // A selected id of "0" is ignored. Only batch nodes raise this command, because only
            // they enable the click event, so the stored id is a batch id.
            if (this.tvControlItem.SelectedNodeID != "0")
            {
                this.PointBatchId = tvControlItem.SelectedNodeID;
                BindGrid();                
            }
        }
        #endregion

        /// <summary>
        /// 加载批信息
        /// </summary>
        private void PageInfoLoad()
        {
            // Resets the labels to blank and to the open and unended texts first, so a missing
            // batch or null dates never leave values from the previous batch on screen.
            this.txtStartDate.Text = string.Empty;
            this.txtEndDate.Text = string.Empty;
            this.txtState.Text = "未关闭";
            this.txtClearDate.Text = string.Empty;
            this.txtClearState.Text = "批未结束";            
            Model.Batch_PointBatch pointBatch = BLL.Batch_PointBatchService.GetPointBatchById(this.PointBatchId);
            if (pointBatch != null)
            {
                // Each date label is filled only when its date is set, and setting EndDate or
                // ClearDate also flips the matching state text.
                if (pointBatch.StartDate != null)
                {
                    this.txtStartDate.Text = string.Format("{0:yyyy-MM-dd}", pointBatch.StartDate);
                }
                if (pointBatch.EndDate != null)
                {
                    this.txtEndDate.Text = string.Format("{0:yyyy-MM-dd}", pointBatch.EndDate);
                    this.txtState.Text = "已关闭";
                }
                if (pointBatch.ClearDate != null)
                {
                    this.txtClearDate.Text = string.Format("{0:yyyy-MM-dd}", pointBatch.ClearDate);
                    this.txtClearState.Text = "批结束";
                }
            }
        }
        #endregion

        #region 绑定数据表
        /// <summary>
        /// 绑定数据表
        /// </summary>
        private void BindGrid()
        {
            // Refreshes the header labels with every grid bind, so paging, sorting and dialog
            // closes also show the current batch state.
            PageInfoLoad();
            // Reads the item rows for one batch from the view through a parameterised query. The
            // query has no ORDER BY clause.
            string strSql = @"SELECT PointBatchItemId,PointBatchId,WeldJointId,PointState,PointDate,RepairDate,CutDate,WorkAreaCode,
                                     WeldJointCode,MaterialCode,JointArea,Size,WeldingDate,PipelineCode,PipingClassName,Remark
                                FROM dbo.View_Batch_PointBatchItem
                               WHERE PointBatchId=@PointBatchId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A null batch id is sent as an empty string, so before any batch is clicked the query
            // returns no rows and the grid is empty.
            listStr.Add(new SqlParameter("@PointBatchId", this.PointBatchId ?? string.Empty));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full result before paging, so the pager knows the total.
            // GetPagedDataTable then slices out the current page.
            Grid1.RecordCount = tb.Rows.Count; 
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
            // Only the rows of the current page are styled, and each row needs one more lookup by
            // its first data key.
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                var item = BLL.Batch_PointBatchItemService.GetPointBatchItemByPointBatchItemId(this.Grid1.Rows[i].DataKeys[0].ToString());
                if (item != null)
                {
                    // Column 3 turns red for an item with IsCheckRepair true. Otherwise, an item
                    // with any PointState gets blue in columns 3 and 6. The indexes refer to grid
                    // column positions.
                    if (item.IsCheckRepair == true)
                    {
                        this.Grid1.Rows[i].CellCssClasses[3] = "colorredRed";
                    }
                    else if (item.PointState != null)
                    {
                        this.Grid1.Rows[i].CellCssClasses[3] = "colorredBlue";
                        this.Grid1.Rows[i].CellCssClasses[6] = "colorredBlue";
                    }
                }
            }
        }
        #endregion

        #region 刷新列表
        /// <summary>
        /// TextBox TextChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 分页事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging only rebinds, and BindGrid reads the new page index from the grid when it
            // slices the data.
            BindGrid();
        }

        /// <summary>
        /// 排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting only rebinds through BindGrid, and no sort expression is applied in this
            // handler.
            BindGrid();
        }

        /// <summary>
        /// 页数改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size must be set before BindGrid, because paging uses it to slice the
            // table.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinds after the dialog window closes, so changes made by the dialog pages opened
            // from this page appear in the grid and header.
            BindGrid();
        }
        #endregion
        
        #region 条件查询
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds only the top two tree levels. The welder, batch-code, state and trust
            // filters are read again when nodes are next expanded.
            this.InitTreeMenu();
        }
        #endregion

        #region 点口关闭
        /// <summary>
        /// 关闭
        /// </summary>
        protected void btnClose_Click(object sender, EventArgs e)
        {
            // Each toolbar action checks a named button permission for the user in the current
            // project under the same fixed identifier string. On failure it shows the no-privilege
            // notice.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3ACE25CE-C5CE-4CEC-AD27-0D5CF1DF2F01", "手动点口关闭"))
            {
                if (string.IsNullOrEmpty(this.PointBatchId))
                {
                    Alert.ShowInTop("请选择所关闭的批次！", MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // The close dialog opens only for a batch that is not already closed, and the
                    // dialog page receives the batch id in its query string.
                    if (!Batch_PointBatchService.IsPointBatchClose(this.PointBatchId))
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ShowPointClose.aspx?PointBatchId={0}", this.PointBatchId, "手动点口关闭 - ")));
                    }
                    else
                    {
                        Alert.ShowInTop("该批次已关闭！", MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion
        
        #region 重新打开点口
        /// <summary>
        /// 重新打开点口
        /// </summary>
        protected void btnOpenResetPoint_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3ACE25CE-C5CE-4CEC-AD27-0D5CF1DF2F01", "打开重新点口"))
            {
                // With no batch selected, PointBatchId is null and no batch is found, so the
                // handler falls through to the "select a closed batch" alert.
                var pointBatch = Funs.DB.Batch_PointBatch.FirstOrDefault(x => x.PointBatchId == this.PointBatchId);
                // Reopening requires a batch that is closed (EndDate set) and whose IsCheck is
                // still null.
                if (pointBatch != null && pointBatch.EndDate!=null && pointBatch.IsCheck==null)
                {
                    // Any item of the batch with IsCheckRepair true blocks reopening.
                    var pointItems = Funs.DB.Batch_PointBatchItem.FirstOrDefault(p => p.PointBatchId == PointBatchId && p.IsCheckRepair == true);
                    if (pointItems != null)
                    {
                        Alert.ShowInTop("已检测，不能打开重新点口！");
                        return;
                    }

                    // TopointBatch holds the comma-separated batch ids written by GenerateTrust,
                    // so this substring match finds trust orders that include this batch.
                    var trustItems = Funs.DB.Batch_BatchTrust.Where(x => x.TopointBatch.Contains(PointBatchId));
                    // Blocks reopening if any matching trust order is marked as checked.
                    if (trustItems.Count() > 0 && trustItems.FirstOrDefault(x => x.IsCheck.Value == true) != null)
                    {
                        Alert.ShowInTop("已检测，不能打开重新点口！");
                        return;
                    }
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("OpenResetPoint.aspx?PointBatchId={0}", this.PointBatchId, "重新点口 - ")));
                }
                else
                {
                    Alert.ShowInTop("请选择已关闭且未检测批！");
                }
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        

        #region 结束批
        /// <summary>
        /// 结束批
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3ACE25CE-C5CE-4CEC-AD27-0D5CF1DF2F01", "手动结束批"))
            {
                // This message is shown in both cases, both when the batch was just ended and when
                // its ClearDate was already set.
                string ShowNotify = "该批次已结束！";
                var pointBatch = BLL.Batch_PointBatchService.GetPointBatchById(this.PointBatchId);
                // Only a batch with no ClearDate is ended, so repeating the action does not
                // overwrite an existing clear date.
                if (pointBatch != null && pointBatch.ClearDate == null) 
                {
                    BLL.Batch_PointBatchService.UpdatePointBatch(this.PointBatchId, DateTime.Now);
                    BLL.Batch_PointBatchService.UpdatePointBatchClearDate(this.PointBatchId, DateTime.Now);
                    this.txtClearDate.Text = pointBatch.ClearDate.Value.ToShortDateString();
                    this.txtClearState.Text = "批结束";
                    // Logs the manual end under the same identifier, with the batch id as the
                    // record reference.
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3ACE25CE-C5CE-4CEC-AD27-0D5CF1DF2F01", "手动结束批", this.PointBatchId);
                }
                Alert.ShowInTop(ShowNotify);
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 重新选择扩口
        /// <summary>
        /// 重新选择扩口
        /// </summary>
        protected void btnSelectExpandPoint_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3ACE25CE-C5CE-4CEC-AD27-0D5CF1DF2F01", "重新选择扩口"))
            {
                var pointBatch = BLL.Batch_PointBatchService.GetPointBatchById(this.PointBatchId);
                // The expansion-point dialog opens only for a batch that exists, and otherwise the
                // handler asks the user to pick one.
                if (pointBatch != null)
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SelectExpandPoint.aspx?PointBatchId={0}", this.PointBatchId, "选择扩口 - ")));
                }
                else
                {
                    Alert.ShowInTop("请选择扩透所在的批次！", MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion
        
        #region 生成委托单
        /// <summary>
        /// 生成委托单
        /// </summary>
        protected void btnGenerate_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3ACE25CE-C5CE-4CEC-AD27-0D5CF1DF2F01", "生成"))
            {
                // Each View_GenerateTrust row describes one trust order still waiting to be
                // generated for the project. An empty result means everything has been generated.
                var generateTrustLists = Funs.DB.View_GenerateTrust.Where(x => x.ProjectId == this.CurrUser.LoginProjectId).ToList();
                if (generateTrustLists.Count() > 0)
                {
                    var unitInfo = BLL.Base_UnitService.GetUnit(this.CurrUser.UnitId);
                    // A user with no unit record, or with UnitTypeId "1", "2" or "3", generates
                    // for every unit. This uses the Base_Unit type, not the project-unit UnitType
                    // tested in InitTreeMenu.
                    if (unitInfo == null || unitInfo.UnitTypeId == "1" || unitInfo.UnitTypeId == "2" || unitInfo.UnitTypeId == "3")
                    {
                        this.GenerateTrust(generateTrustLists);
                    }
                    else
                    {
                        var GTrustLists = generateTrustLists.Where(x => x.UnitId == this.CurrUser.UnitId);
                        if (GTrustLists.Count() > 0)
                        {
                            this.GenerateTrust(GTrustLists.ToList());
                        }
                        else
                        {
                            Alert.ShowInTop("所属单位点口已全部生成委托单！", MessageBoxIcon.Warning);
                        }
                    }
                    // The log entry and the tree and grid refresh run even when the user's unit
                    // had nothing to generate, so the colours show the new trust states.
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3ACE25CE-C5CE-4CEC-AD27-0D5CF1DF2F01", "生成", null);
                    this.InitTreeMenu();
                    this.BindGrid();
                }
                else
                {
                    Alert.ShowInTop("已全部生成委托单！", MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 生成委托单
        /// </summary>
        private void GenerateTrust(List<Model.View_GenerateTrust> GenerateTrustLists)
        {
            // One data context is kept for the item lookups and updates below, so the changes made
            // to fixedItem are saved by its SubmitChanges.
            var db = BLL.Funs.DB;
            foreach (var trust in GenerateTrustLists)
            {
                Model.Batch_BatchTrust newBatchTrust = new Model.Batch_BatchTrust();
                var project = BLL.Base_ProjectService.GetProjectByProjectId(trust.ProjectId);
                var unit = BLL.Base_UnitService.GetUnit(trust.UnitId);
                var detectionType = BLL.Base_DetectionTypeService.GetDetectionTypeByDetectionTypeId(trust.DetectionTypeId);
                var workArea = BLL.Project_WorkAreaService.GetProject_WorkAreaByWorkAreaId(trust.WorkAreaId);
                string strTrustBatchCode = string.Empty;
                // A fresh trust code is made only for PointState "1" with IsCheckRepair false. A
                // null IsCheckRepair fails the false test and reuses the code from the view row.
                if (trust.PointState == "1" && trust.IsCheckRepair == false)
                {
                    strTrustBatchCode = project.ProjectCode + "-" + unit.UnitCode + "-" + detectionType.DetectionTypeCode + "-" + workArea.WorkAreaCode + "-";
                    // The prefix is project code, unit code, detection type code and work area
                    // code joined by dashes. It is passed to SpGetNewCode together with the table
                    // and column, which produce the final code.
                    newBatchTrust.TrustBatchCode = BLL.SQLHelper.RunProcNewId("SpGetNewCode", "dbo.Batch_BatchTrust", "TrustBatchCode", project.ProjectId, strTrustBatchCode);
                }
                else
                {
                    newBatchTrust.TrustBatchCode = trust.TrustBatchCode;
                }
                var newKeyID = SQLHelper.GetNewID(typeof(Model.Batch_BatchTrust));
                newBatchTrust.TrustBatchId = newKeyID;

                newBatchTrust.TrustDate = DateTime.Now;
                newBatchTrust.ProjectId = trust.ProjectId;
                newBatchTrust.UnitId = trust.UnitId;
                newBatchTrust.InstallationId = trust.InstallationId;
                newBatchTrust.WorkAreaId = trust.WorkAreaId;
                newBatchTrust.DetectionTypeId = trust.DetectionTypeId;
                // A repair-check group is stored as TrustType "3", and every other group copies
                // its PointState as the type.
                if (trust.IsCheckRepair==true)
                {
                    newBatchTrust.TrustType = "3";
                }
                else
                {                    
                    newBatchTrust.TrustType = trust.PointState;
                }
                // The header is saved before its items, because each item refers to newKeyID.
                BLL.Batch_BatchTrustService.AddBatchTrust(newBatchTrust);
                List<Model.View_GenerateTrustItem> newTrustItems = null;
                // The items are gathered with the same keys as the header row. The reuse branch
                // also matches TrustBatchCode, so each group gets only the items of its existing
                // code.
                if (trust.PointState == "1" && trust.IsCheckRepair == false)
                {
                    newTrustItems = db.View_GenerateTrustItem.Where(x => x.ProjectId == trust.ProjectId
                                                                    && x.InstallationId == trust.InstallationId
                                                                    && x.WorkAreaId == trust.WorkAreaId
                                                                    && x.UnitId == trust.UnitId
                                                                    && x.DetectionTypeId == trust.DetectionTypeId
                                                                    && x.PointState == trust.PointState && x.IsCheckRepair == trust.IsCheckRepair).ToList();
                }
                else
                {
                    newTrustItems = db.View_GenerateTrustItem.Where(x => x.ProjectId == trust.ProjectId
                                                                    && x.InstallationId == trust.InstallationId
                                                                    && x.WorkAreaId == trust.WorkAreaId
                                                                    && x.UnitId == trust.UnitId
                                                                    && x.DetectionTypeId == trust.DetectionTypeId
                                                                    && x.PointState == trust.PointState && x.IsCheckRepair == trust.IsCheckRepair
                                                                    && x.TrustBatchCode == trust.TrustBatchCode).ToList();
                }
                string str = string.Empty;
                foreach (var item in newTrustItems)
                {
                    // Only items that pass GetIsGenerateTrust become trust items and add their
                    // batch id to str. The two flag updates below run for every item in the group.
                    if (Batch_PointBatchService.GetIsGenerateTrust(item.PointBatchItemId))
                    {
                        // str collects batch ids with a trailing comma and may repeat an id. For
                        // example, items from batches A, A and B give "A,A,B,".
                        str += item.PointBatchId + ",";
                        var newTrustBatchItem = new Model.Batch_BatchTrustItem();
                        newTrustBatchItem.TrustBatchItemId = SQLHelper.GetNewID(typeof(Model.Batch_BatchTrustItem));
                        newTrustBatchItem.TrustBatchId = newKeyID;
                        newTrustBatchItem.PointBatchItemId = item.PointBatchItemId;
                        newTrustBatchItem.WeldJointId = item.WeldJointId;
                        newTrustBatchItem.CreateDate = DateTime.Now;
                        BLL.Batch_BatchTrustItemService.AddBatchTrustItem(newTrustBatchItem);
                    }
                    var fixedItem = db.Batch_PointBatchItem.FirstOrDefault(e => e.PointBatchItemId == item.PointBatchItemId);
                    if (item.IsCheckRepair == true)
                    {
                        // A repair-check item has its flag cleared once it is trusted, so the same
                        // repair does not form another group on the next run.
                        fixedItem.IsCheckRepair = false;
                    }
                    fixedItem.IsBuildTrust = true;
                    // Saves each item immediately through the shared context before the next item
                    // is processed.
                    db.SubmitChanges();
                }
                if (!string.IsNullOrEmpty(str))
                {
                    // Marks every batch that supplied a trust item as trusted. A repeated id just
                    // sets the same state again.
                    List<string> strPointBatchs = BLL.Funs.GetStrListByStr(str, ',');
                    foreach (string pointBatch in strPointBatchs)
                    {
                        var updatePointBatch = BLL.Batch_PointBatchService.GetPointBatchById(pointBatch);
                        if (updatePointBatch != null)
                        {
                            BLL.Batch_PointBatchService.UpdatePointTrustState(pointBatch, true);
                        }
                    }
                    // Drops the trailing comma, so "A,A,B," becomes "A,A,B", which is then stored
                    // as the header's TopointBatch.
                    str = str.Substring(0, str.Length - 1);
                    var pointBatchTrust = BLL.Batch_BatchTrustService.GetBatchTrustById(newKeyID);
                    if (pointBatchTrust != null)
                    {
                        pointBatchTrust.TopointBatch = str;
                        BLL.Batch_BatchTrustService.UpdateBatchTrust(pointBatchTrust);
                    } 
                }
            }
            // Shown once after all groups have been processed.
            Alert.ShowInTop("已成功生成委托单！", MessageBoxIcon.Success);
        }

        /// <summary>
        /// 切除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCut_Click(object sender, EventArgs e)
        {
            // The handler needs a selection but acts only on SelectedRowID, which is a single
            // item.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            var posnItem = BLL.Batch_PointBatchItemService.GetPointBatchItemByPointBatchItemId(Grid1.SelectedRowID);
            if (posnItem != null)
            {
                // An item that has a point state and is already part of a trust order cannot be
                // cut.
                if (posnItem.PointState != null && posnItem.IsBuildTrust == true)
                {
                    Alert.ShowInTop("焊口已委托，不能切除！", MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // The point date and state are saved into the Old fields before cutting,
                    // because btnCancel_Click restores them from there.
                    posnItem.OldPointDate = posnItem.PointDate;
                    posnItem.OldPointState = posnItem.PointState;
                    posnItem.CutDate = DateTime.Now;
                    BLL.Funs.DB.SubmitChanges();

                    // Records the cut against the item with the marker "C".
                    BLL.Batch_PointBatchService.UpdateNewKuoOrCutJointNo(posnItem.PointBatchItemId, "C");

                    var batch = BLL.Batch_PointBatchService.GetPointBatchById(this.PointBatchId);
                    if (batch != null)
                    {
                        // The batch loses its trusted flag, so the tree shows it as untrusted
                        // (orange) after the next rebuild.
                        batch.IsTrust = false;
                        BLL.Batch_PointBatchService.UpdatePointBatch(batch);
                    }
                    this.BindGrid();
                    ShowNotify("焊口切除成功！", MessageBoxIcon.Success);
                    return;
                }
            }
            else
            {
                Alert.ShowInTop("未选中要切除的焊口！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// 撤销按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            string pointBatchItemId = Grid1.SelectedRowID;
            // The undo runs only when GetIsShowCancellation allows it, and otherwise the handler
            // returns without a message.
            if (BLL.Batch_PointBatchService.GetIsShowCancellation(pointBatchItemId))
            {
                var posnItem = BLL.Batch_PointBatchItemService.GetPointBatchItemByPointBatchItemId(Grid1.SelectedRowID);
                if (posnItem != null)
                {
                    var db = BLL.Funs.DB;
                    // Restores the point date and state saved by btnCut_Click and clears every
                    // trust-related field of the item.
                    posnItem.PointDate = posnItem.OldPointDate;
                    posnItem.PointState = posnItem.OldPointState;                    
                    posnItem.CutDate = null;                    

                    posnItem.IsBuildTrust = null;
                    posnItem.IsCheckRepair = null;
                    posnItem.JointMark = null;
                    posnItem.ToPointBatchItemId = null;
                    posnItem.Remark = null;
                    posnItem.TrustBatchCode = null;
                    BLL.Funs.DB.SubmitChanges();

                    // Removes this item from its trust order. An unsubmitted NDE item goes first,
                    // then its NDE header if no items are left.
                    var trust = Funs.DB.Batch_BatchTrustItem.FirstOrDefault(p => p.PointBatchItemId == pointBatchItemId);
                    if (trust != null)
                    {
                        var nde = Funs.DB.Batch_NDEItem.FirstOrDefault(x => x.TrustBatchItemId == trust.TrustBatchItemId && x.SubmitDate == null);
                        if ( nde != null)
                        {
                            string newNDEId = nde.NDEID;
                            BLL.Batch_NDEItemService.DeleteNDEItemByNDEItemID(nde.NDEItemID);
                            var ndes = BLL.Batch_NDEItemService.GetNDEItemByNDEID(newNDEId);
                            if (ndes.Count() == 0)
                            {
                                BLL.Batch_NDEService.DeleteNDEById(newNDEId);
                            }
                        }
                        string trustBatchId = trust.TrustBatchId;
                        // The trust item is deleted before the remaining items are counted, so the
                        // trust header is deleted when this was its last item.
                        BLL.Batch_BatchTrustItemService.DeleteTrustItemByTrustBatchItemId(trust.TrustBatchItemId);
                        var trusts = BLL.Batch_BatchTrustItemService.GetBatchTrustItemByTrustBatchId(trustBatchId);
                        if (trusts.Count() == 0)
                        {
                            BLL.Batch_BatchTrustService.DeleteBatchTrustById(trustBatchId);
                        }
                    }
                    db.SubmitChanges();
                    // The weld joint's number is cancelled only after the item and trust changes
                    // have been submitted.
                    BLL.Batch_PointBatchService.CancellationJointNo(posnItem.WeldJointId);//作废口号


                }
            }           
        }
        #endregion

        #region 打印 

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Builds "UnitCode|ProjectCode|NDE Type：TypeCode" for the selected batch, writing NULL
            // for any empty part. For example, unit U1, no project code and type RT give
            // "U1|NULL|NDE Type：RT".
            if (!string.IsNullOrEmpty(this.PointBatchId))
            {
                var codeStr = string.Empty;
                var point = Funs.DB.View_Batch_PointBatch.FirstOrDefault(x => x.PointBatchId == PointBatchId);
                if (point != null)
                {
                    if (!string.IsNullOrEmpty(point.UnitCode))
                    {
                        codeStr = point.UnitCode;
                    }
                    else
                    {
                        codeStr = "NULL";
                    }
                    if (!string.IsNullOrEmpty(point.ProjectCode))
                    {
                        codeStr = codeStr + "|" + point.ProjectCode;
                    }
                    else
                    {
                        codeStr += "|NULL";
                    }
                    if (!string.IsNullOrEmpty(point.DetectionTypeCode))
                    {
                        codeStr = codeStr + "|NDE Type：" + point.DetectionTypeCode;
                    }
                    else
                    {
                        codeStr += "|NDE Type：NULL";
                    }
                }
            }
        }

        /// <summary>
        /// 取得新委托单号
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string GetNewRTrust(string code)
        {
            int number = 0;
            string newTrustBatchCode = string.Empty;
            // Increments a repair suffix. For example, "T5R2" gives an R at index 2, the digit 2
            // becomes 3, and the last character is replaced, giving "T5R3". A code with no R1 to
            // R4 gets "R1" appended, so "T5" becomes "T5R1".
            if (code.Contains("R1") || code.Contains("R2") || code.Contains("R3") || code.Contains("R4"))
            {
                var oldCode = code.LastIndexOf("R");
                // An R at index 0 or a digit that fails to parse leaves the result as an empty
                // string. The catch swallows the parse error.
                if (oldCode > 0)
                {
                    try
                    {
                        number = Convert.ToInt32(code.Substring(oldCode + 1, 1)) +1;
                        // The whole code's last character is replaced, so the suffix digit is
                        // expected at the very end of the code.
                        newTrustBatchCode = code.Substring(0, code.Length -1) + number.ToString();
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            else
            {
                newTrustBatchCode = code + "R1";
            }
            return newTrustBatchCode;
        }

        /// <summary>
        /// 取得新委托单号
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string GetNewKTrust(string code)
        {
            int number = 0;
            string newTrustBatchCode = string.Empty;
            // Works like GetNewRTrust with a "K1-" suffix. For example, "T5K1-2" reads the digit
            // three characters after "K1-", giving "T5K1-3", and a code with no K1-1 to K1-4
            // becomes "T5K1-1".
            if (code.Contains("K1-1") || code.Contains("K1-2") || code.Contains("K1-3") || code.Contains("K1-4"))
            {
                var oldCode = code.LastIndexOf("K1-");
                if (oldCode > 0)
                {
                    try
                    {
                        number = Convert.ToInt32(code.Substring(oldCode + 3, 1)) + 1;
                        newTrustBatchCode = code.Substring(0, code.Length - 1) + number.ToString();
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            else
            {
                newTrustBatchCode = code + "K1-1";
            }
            return newTrustBatchCode;
        }
        #endregion
    }
}
