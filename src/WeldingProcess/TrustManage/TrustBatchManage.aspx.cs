/*
 * Manages inspection trust batches for the login project. On first load the page fills the month,
 * day and NDE unit dropdowns, then builds a tree of units, installations and detection types.
 * Batch leaves are loaded only when a detection-type node is expanded. Clicking a batch leaf loads
 * its header fields and test-standard choices and binds the grid of its items. The grid, save,
 * print, export and delete handlers all read the selected tree node ID as the trust batch ID.
 * Changing the month or day rebuilds the tree and rebinds the grid.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.IO;
using System.Text;
using System.Data;
using System.Web;
using BLL;

namespace FineUIPro.Web.WeldingProcess.TrustManage
{
    public class TrustBatchManage : PageBase
    {
        /// <summary>
        /// Control fields matched by name to the server controls declared in the page markup, so
        /// renaming one here needs the same rename in the markup.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Panel panelLeftRegion;
        protected Toolbar Toolbar1;
        /// <summary>
        /// Holds the month as yyyy-MM text. InitTreeMenu, the expand handler and BindDayByYearMonth
        /// append "-01" or "-" plus a day to it and parse the result, so it must keep that format.
        /// </summary>
        protected DatePicker txtTrustDateMonth;
        /// <summary>
        /// Day-of-month filter. Its values are unpadded day numbers such as "5", and the expand
        /// handler treats an empty value or the text "null" as no day filter.
        /// </summary>
        protected DropDownList drpSelectDay;
        protected Toolbar Toolbar5;
        /// <summary>
        /// Substring filter on TrustBatchCode, used only when batch leaves are loaded on expand.
        /// Empty text matches every code.
        /// </summary>
        protected TextBox txtSearchCode;
        /// <summary>
        /// Four-level tree whose NodeIDs carry their ancestors' IDs joined by '|', so handlers can
        /// recover parents. Leaf NodeIDs are plain TrustBatchIds.
        /// </summary>
        protected Tree tvControlItem;
        protected Panel panelCenterRegion;
        protected Toolbar Toolbar3;
        protected ToolbarFill ToolbarFill1;
        /// <summary>
        /// NDE unit choice, offered from project units whose UnitType contains "4". Save writes it
        /// to the selected batch.
        /// </summary>
        protected DropDownList drpNDEUnit;
        /// <summary>
        /// Test standards. SelectedValueArray is read and written, and it is joined or split with
        /// commas when stored on the batch.
        /// </summary>
        protected DropDownList drpTestStandard;
        protected Button btnSave;
        protected Button btnPrint;
        protected Button btnExport;
        protected Button btnDelete;
        protected Form SimpleForm1;
        protected Label txtTrustBatchCode;
        protected Label txtTrustDate;
        protected Label txtDetectionTypeCode;
        /// <summary>
        /// Item grid for the selected batch, fed by BindGrid and re-bound on paging, sorting and
        /// page-size changes.
        /// </summary>
        protected Grid Grid1;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;
        /// <summary>
        /// Hosts the print report. Closing it rebuilds the tree and rebinds the grid.
        /// </summary>
        protected Window Window1;
        /// <summary>
        /// Hosts the cancel-trust dialog. Closing it rebinds only the grid.
        /// </summary>
        protected Window Window2;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Initialisation runs only on the first request. Postbacks keep control state and rely
            // on the event handlers below to rebind.
            if (!IsPostBack)
            {
                // The default month is the current one in yyyy-MM form, which the parsing code
                // elsewhere expects.
                this.txtTrustDateMonth.Text = String.Format("{0:yyyy-MM}", DateTime.Now);
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // Fills the NDE dropdown with project units of type "4" plus a please-select item.
                BLL.Base_UnitService.InitProjectUnitDropDownList(this.drpNDEUnit, false, this.CurrUser.LoginProjectId, "4", Resources.Lan.PleaseSelect);
                // When exactly one such unit exists in the project, it is preselected. With zero
                // or several, the placeholder stays selected.
                var units = BLL.Funs.DB.Project_Unit.Where(x => x.ProjectId == this.CurrUser.LoginProjectId && x.UnitType.Contains("4"));
                if(units.Count() == 1)
                {
                    this.drpNDEUnit.SelectedValue = units.First().UnitId;
                }

                // Fills the day list for the chosen month, then builds the tree for that month.
                this.BindDayByYearMonth(this.txtTrustDateMonth.Text.Trim());
                this.InitTreeMenu();  //加载树
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from scratch, so previously expanded batch leaves go back to
        /// their placeholder. An empty month text shows a warning and leaves the tree as it was.
        /// </summary>
        private void InitTreeMenu()
        {
            if (!string.IsNullOrEmpty(this.txtTrustDateMonth.Text.Trim()))
            {
                // The month text plus "-01" parses to the first day of that month. The end is the
                // first day of the next month, so the range covers the whole month with an
                // exclusive end.
                DateTime startTime = Convert.ToDateTime(this.txtTrustDateMonth.Text.Trim() + "-01");
                DateTime endTime = startTime.AddMonths(1);
                this.tvControlItem.Nodes.Clear();
                // Takes distinct unit IDs from the project's work areas and joins them to
                // Base_Unit for names. A unit with no work area in this project never gets a node.
                var unitIds = from x in Funs.DB.Project_WorkArea where x.ProjectId == CurrUser.LoginProjectId select x.UnitId;
                var result = unitIds.Distinct().Join(Funs.DB.Base_Unit, x => x, y => y.UnitId, (x, y) => new { UnitId = x, UnitName = y.UnitName });

                // Users whose project unit type is not "1", "2", "3" or "4" see only their own
                // unit. If the user's unit is not in the project, no narrowing happens and every
                // unit is listed.
                var unit = BLL.Project_UnitService.GetProject_UnitByProjectIdUnitId(CurrUser.LoginProjectId, CurrUser.UnitId);
                if (unit != null && unit.UnitType != "1"
                    && unit.UnitType != "2"
                    && unit.UnitType != "3"
                    && unit.UnitType != "4")
                {
                    result = result.Where(x => x.UnitId == CurrUser.UnitId);
                }
                if (result != null)
                {
                    // ToolTip "Unit" is the level tag that BindNodes checks to decide which
                    // children to add.
                    foreach (var unitItem in result)
                    {                                  
                        TreeNode treeNode = new TreeNode();
                        treeNode.Text = unitItem.UnitName;
                        treeNode.NodeID = unitItem.UnitId;
                        treeNode.Expanded = true;
                        treeNode.ToolTip = "Unit";
                        this.tvControlItem.Nodes.Add(treeNode);

                        // Recursion fills installations, then detection types with their
                        // placeholders, below this unit.
                        BindNodes(treeNode, startTime, endTime);
                    }
                }
                else
                {
                    Alert.ShowInTop(Resources.Lan.PleaseAddUnitFirst, MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.PleaseSelectTrustMonth, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Adds children according to the level tag in ToolTip. Unit nodes get installations that
        /// have a batch trust for that unit. Installation nodes get detection types found in the
        /// batch view for that unit and installation. DetectionType nodes get one placeholder child
        /// so they render as expandable. Neither query filters by month or day; those filters apply
        /// only when batches are loaded on expand. The start and end times are passed down but not
        /// read here.
        /// </summary>
        private void BindNodes(TreeNode node, DateTime startTime, DateTime endTime)
        {
            if (node.ToolTip == "Unit")
            {
                // Joins installations to batch trusts, keeps rows for this unit and project, and
                // returns each installation once, ordered by installation code.
                var installations = BLL.Funs.DB.Project_Installation.Join(
                    BLL.Funs.DB.Batch_BatchTrust,
                    x => x.InstallationId,
                    y => y.InstallationId,
                    (x, y) => new
                    {
                        x,
                        y
                    }).Where(h => h.y.UnitId == node.NodeID && h.x.ProjectId == CurrUser.LoginProjectId).OrderBy(h => h.x.InstallationCode).Select(h => h.x).Distinct();

                foreach (var item in installations)
                {
                    TreeNode treeNode = new TreeNode();
                    treeNode.Text = item.InstallationName;
                    // The NodeID becomes "installationId|unitId", for example "I1|U1". Children
                    // and the expand handler split on '|' and take element 0 to get the
                    // installation ID back.
                    treeNode.NodeID = item.InstallationId.ToString() + "|" + node.NodeID;//拼接字符串为了鉴别子节点是来自于哪个父节点
                    treeNode.ToolTip = "Installation";
                    node.Nodes.Add(treeNode);
 
                    BindNodes(treeNode, startTime, endTime);
                }
            }
            else if (node.ToolTip == "Installation")
            {
                // The parent node is the unit, whose NodeID is a plain UnitId. Element 0 of this
                // node's ID is the installation, so a detection type appears only where that unit
                // and installation have a batch of it.
                var detectionTypes = BLL.Funs.DB.View_Batch_BatchTrust.Join(
                    BLL.Funs.DB.Base_DetectionType,
                    x => x.DetectionTypeId,
                    y => y.DetectionTypeId,
                    (x, y) => new
                    {
                        x,
                        y
                    }).Where(h => h.x.UnitId == node.ParentNode.NodeID
                              && h.x.InstallationId == node.NodeID.Split('|')[0]
                              && h.x.ProjectId == this.CurrUser.LoginProjectId).OrderBy(h=>h.x.DetectionTypeCode).Select(h => h.y).Distinct();

                foreach (var item in detectionTypes)
                {
                    TreeNode treeNode = new TreeNode();
                    treeNode.Text = item.DetectionTypeCode;
                    // The NodeID becomes "detectionTypeId|installationId|unitId", for example
                    // "D1|I1|U1". The expand handler reads element 0 of this ID and element 0 of
                    // the parent's.
                    treeNode.NodeID = item.DetectionTypeId + "|" + node.NodeID;//拼接字符串为了鉴别子节点是来自于哪个父节点
                    treeNode.ToolTip = "DetectionType";
                    // Lets expanding this node post back to tvControlItem_TreeNodeExpanded, where
                    // the real batch leaves are loaded.
                    treeNode.EnableExpandEvent = true;
                    node.Nodes.Add(treeNode);

                    BindNodes(treeNode, startTime, endTime);
                }
            }
            else if (node.ToolTip == "DetectionType")
            {
                // A placeholder child whose ID is not a batch ID. It exists only so the node shows
                // an expander, and the expand handler clears it.
                TreeNode treeNode = new TreeNode();
                treeNode.Text = "加载...";
                treeNode.NodeID = "加载...";
                node.Nodes.Add(treeNode);
            }
        }

        /// <summary>
        /// Loads the batch leaves for an expanded detection-type node. Only DetectionType nodes are
        /// handled; expanding other nodes does nothing here.
        /// </summary>
        protected void tvControlItem_TreeNodeExpanded(object sender, TreeNodeEventArgs e)
        {
            if (e.Node.ToolTip == "DetectionType")
            {
                // Clears the placeholder, and on a repeated expansion clears the previous leaves,
                // so batches are never listed twice.
                e.Node.Nodes.Clear();
                // Filters by the chosen month, project and search text. It also filters by the
                // installation (element 0 of the parent's ID), the unit (the grandparent's plain
                // ID) and the detection type (element 0 of this node's ID). Results are ordered by
                // batch code, highest first.
                var trustTypes = BLL.Funs.DB.Batch_BatchTrust
                        .Where(x => x.TrustDate >= Convert.ToDateTime(this.txtTrustDateMonth.Text.Trim() + "-01") && x.TrustDate < Convert.ToDateTime(this.txtTrustDateMonth.Text.Trim() + "-01").AddMonths(1)
                         && x.ProjectId == this.CurrUser.LoginProjectId && x.TrustBatchCode.Contains(this.txtSearchCode.Text.Trim())
                         && x.InstallationId == e.Node.ParentNode.NodeID.Split('|')[0]
                         && x.UnitId == e.Node.ParentNode.ParentNode.NodeID
                         && x.DetectionTypeId == e.Node.NodeID.Split('|')[0]).OrderByDescending(x => x.TrustBatchCode);

                // With a day chosen, the month text plus "-" plus the day, such as "-5", parses to
                // that date. The range narrows to that date up to the next day, inside the month
                // range already applied.
                if (this.drpSelectDay.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpSelectDay.SelectedValue))
                {
                    trustTypes = trustTypes.Where(x => x.TrustDate >= Convert.ToDateTime(this.txtTrustDateMonth.Text.Trim() + "-" + this.drpSelectDay.SelectedValue) && x.TrustDate < Convert.ToDateTime(this.txtTrustDateMonth.Text.Trim() + "-" + this.drpSelectDay.SelectedValue).AddDays(1)).OrderByDescending(x => x.TrustBatchCode);
                }

                foreach (var item in trustTypes)
                {
                    TreeNode treeNode = new TreeNode();
                    // Dates are compared as yyyy-MM-dd strings, so time of day is ignored. Batches
                    // dated today get red font markup. The ToolTip here is a display label, not a
                    // level tag, so BindNodes and the expand handler ignore these leaves.
                    if (String.Format("{0:yyyy-MM-dd}", item.TrustDate) == String.Format("{0:yyyy-MM-dd}", DateTime.Now))
                    {
                        treeNode.Text = "<font color='#EE0000'>" + item.TrustBatchCode + "</font>";
                        treeNode.ToolTip = "当天委托单";
                    }
                    else
                    {
                        treeNode.Text = item.TrustBatchCode;
                        treeNode.ToolTip = "非当天委托单";
                    }                    
                    // The leaf ID is the TrustBatchId. NodeCommand, BindGrid, save, delete, print
                    // and export read it back through SelectedNodeID.
                    treeNode.NodeID = item.TrustBatchId;
                    // Only batch leaves raise the click command, so NodeCommand normally sees a
                    // batch ID.
                    treeNode.EnableClickEvent = true;
                    e.Node.Nodes.Add(treeNode);
                }
            }
        }

        /// <summary>
        /// Fills the day dropdown with 1 through the month's last day, then adds the please-select
        /// item. The last day is the first of the next month minus one day, for example 30 for a
        /// 30-day month. Month changes call this again, which resets any chosen day.
        /// </summary>
        private void BindDayByYearMonth(string yearMonth)
        {
            var dayList = new List<string>();
            DateTime dtStart;  //该月开始日期

            dtStart = DateTime.Parse(yearMonth + "-01");
           
            DateTime dtEnd; //该月结束

            dtEnd = DateTime.Parse(dtStart.AddMonths(1).AddDays(-1).ToShortDateString());          
            for (DateTime dt = dtStart; dt <= dtEnd; dt = dt.AddDays(1))
            {
                // Values are unpadded, for example "5" rather than "05", and the expand handler
                // concatenates them straight into a date string.
                dayList.Add(dt.Day.ToString());
            }
            this.drpSelectDay.DataValueField = dayList.ToString();
            this.drpSelectDay.DataTextField = dayList.ToString();
            this.drpSelectDay.DataSource = dayList;
            this.drpSelectDay.DataBind();
            Funs.FineUIPleaseSelect(this.drpSelectDay, Resources.Lan.PleaseSelect);

        }

        #region 节点命令事件
        /// <summary>
        /// 节点命令事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            #region 绑定委托信息
            // Loads the batch view for the clicked leaf. If none is found, the header and
            // dropdowns keep their previous values, but the grid still rebinds.
            var trustType = BLL.Batch_BatchTrustService.GetBatchTrustViewById(this.tvControlItem.SelectedNodeID);
            if (trustType != null)
            {
                //根据检测类型获取试验标准
                var detectionTypeId = trustType.DetectionTypeId;
                // Reads the project's test standards for this detection type. The comma-separated
                // names become dropdown items whose text and value are both the name, for example
                // "A,B" gives items A and B.
                var standardNames = BLL.Project_TestStandardService.GetProjectTestStandard(this.CurrUser.LoginProjectId, detectionTypeId);
                if (standardNames != null && !String.IsNullOrEmpty(standardNames.TestStandardNames))
                {
                    var strs = standardNames.TestStandardNames.Split(',');
                    ListItem[] file = new ListItem[strs.Length];
                    int i = 0;
                    foreach (string s in strs)
                    {
                        file[i] = new ListItem(s, s);
                        i++;
                    }
                    // Items are replaced only when the project has names for this type. Otherwise
                    // the previous options remain in the dropdown.
                    this.drpTestStandard.Items.Clear();
                    this.drpTestStandard.DataValueField = "Value";
                    this.drpTestStandard.DataTextField = "Text";
                    this.drpTestStandard.DataSource = file;
                    this.drpTestStandard.DataBind();
                }               

                this.txtTrustBatchCode.Text = trustType.TrustBatchCode;     //委托批号
                if (trustType.TrustDate != null)
                {
                    this.txtTrustDate.Text = String.Format("{0:yyyy-MM-dd}", trustType.TrustDate);  //委托日期
                }
                this.txtDetectionTypeCode.Text = trustType.DetectionTypeCode;     //检测类型
                #region 默认无损检测人员
                // A stored NDE unit is selected. Otherwise, if the project has exactly one
                // type-"4" unit, it is selected and also written to the batch at once, so opening
                // a batch can change the database.
                if (trustType.NDEUuit != null)
                {
                    this.drpNDEUnit.SelectedValue = trustType.NDEUuit;           //无损检测人员
                }
                else
                {
                    var units = BLL.Funs.DB.Project_Unit.Where(x => x.ProjectId == this.CurrUser.LoginProjectId && x.UnitType.Contains("4"));
                    if (units.Count() == 1)
                    {
                        this.drpNDEUnit.SelectedValue = units.First().UnitId;
                        BLL.Batch_BatchTrustService.BatchTrustNDEUnit(this.tvControlItem.SelectedNodeID, units.First().UnitId);
                    }
                }
                #endregion

                #region 绑定试验标准
                // Stored standards are split on commas and selected by value, so they must equal
                // item values built from the project's names.
                if (trustType.TestStandard != null)
                {
                    var testStrs = trustType.TestStandard.Split(',');
                    this.drpTestStandard.SelectedValueArray = testStrs;
                }
                else
                {
                    // With nothing stored and exactly one project standard, that standard is saved
                    // to the batch. The dropdown selection is not set on this request.
                    if (standardNames != null && !String.IsNullOrEmpty(standardNames.TestStandardNames))
                    {
                        var strs = standardNames.TestStandardNames.Split(',');
                        if(strs.Length == 1)
                        {
                            BLL.Batch_BatchTrustService.BatchTrustTestStandard(this.tvControlItem.SelectedNodeID, strs[0]);
                        }
                    }
                }
                
                #endregion
            }
            #endregion

            // Binds the grid for the selected leaf whether or not the batch view was found.
            this.BindGrid();
        }
        /// <summary>
        /// 绑定共有Grid表格
        /// </summary>
        private void BindGrid()
        {
            // Nothing is bound until a tree node is selected, so the grid keeps its previous
            // contents.
            if (this.tvControlItem.SelectedNode != null)
            {
                // Parameterized query on the item view, keyed by the selected node ID taken as a
                // TrustBatchId.
                String strSql = "SELECT * FROM dbo.View_Batch_BatchTrustItem d WHERE TrustBatchId=@TrustBatchId ";
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@TrustBatchId", this.tvControlItem.SelectedNodeID));
                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                // RecordCount is the row count of the batch before filtering, and the pager uses
                // it. The PageBase helpers then filter the table and cut out the page for Grid1.
                Grid1.RecordCount = tb.Rows.Count;
                tb = GetFilteredTable(Grid1.FilteredData, tb);
                var table = this.GetPagedDataTable(Grid1, tb);
                Grid1.DataSource = table;
                Grid1.DataBind();
            }
        }

        /// <summary>
        /// Paging and sorting only rebind. The page and sort state come from Grid1 through the
        /// PageBase helpers.
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value must be an integer string. The new size takes effect on the
            // rebind that follows.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// After printing, the tree is rebuilt, so expanded batch leaves collapse back to
        /// placeholders, and then the grid is rebound.
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.InitTreeMenu();  //加载树
            this.BindGrid();      //页面跳转刷新后重新绑定表格
        }
        /// <summary>
        /// The cancel dialog changes items only, so the tree is left as it is.
        /// </summary>
        protected void Window2_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();      //页面跳转刷新后重新绑定表格
        }

        /// <summary>
        /// Grid中获取编辑时间信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Permission check with the same fixed ID used by every button here, plus the
            // cancel-trust button name. Without the permission, only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "0CA58EC2-7934-49B3-A2C3-327FAD27C541", "取消委托"))
            {
                string id = Grid1.SelectedRowID;
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInParent("请至少选择一条记录！");
                    return;
                }
                // Opens CancelTrust.aspx in Window2 for the selected item row. The grid rebinds
                // when Window2 closes.
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("CancelTrust.aspx?trustBatchItemId={0}", id, "编辑 - ")));
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Rebinds only the grid. The tree and its search filter are not reapplied here.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 关键词下拉菜单触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // A month change rebuilds the day list first, which resets the day filter. It then
            // rebuilds the tree for the new month and rebinds the grid.
            this.BindDayByYearMonth(this.txtTrustDateMonth.Text.Trim());
            this.InitTreeMenu();  //加载树
            this.BindGrid();
        }

        /// <summary>
        /// Rebuilds the tree after a day change. The day filter itself takes effect only when
        /// detection-type nodes are expanded again.
        /// </summary>
        protected void drpSelect_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();  //加载树
            this.BindGrid();
        }

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Save needs the save-button permission. Without it, only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "0CA58EC2-7934-49B3-A2C3-327FAD27C541", "保存"))
            {

                if (this.tvControlItem.SelectedNode != null)
                {
                    // The selected node ID is used as the batch ID. It is not checked to be a
                    // batch leaf.
                    var testTrustId = this.tvControlItem.SelectedNodeID;

                    #region 保存无损检测人员
                    // Writes whatever value the NDE dropdown holds whenever it is not null.
                    var NDEUnit = this.drpNDEUnit.SelectedValue;
                    if (NDEUnit != null)
                    {
                        BLL.Batch_BatchTrustService.BatchTrustNDEUnit(testTrustId, NDEUnit);
                    }
                    #endregion

                    #region 保存试验标准
                    var testStandards = this.drpTestStandard.SelectedValueArray;
                    // Joins the chosen standards with commas, for example A and B give "A,B",
                    // matching the split in NodeCommand. An empty selection leaves the stored
                    // value unchanged.
                    if(testStandards.Length > 0)
                    {
                        string testId = String.Join(",", this.drpTestStandard.SelectedValueArray);
                        BLL.Batch_BatchTrustService.BatchTrustTestStandard(testTrustId, testId);
                    }
                    #endregion

                    // Success is reported whenever a node is selected, even if nothing was
                    // written.
                    ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                }
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除委托
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Delete needs the delete-button permission. Without it, only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "0CA58EC2-7934-49B3-A2C3-327FAD27C541", "删除"))
            {
                #region 数据获取
                // One context variable serves all the queries and SubmitChanges calls below, so
                // tracked edits are saved through the same instance.
                var db = Funs.DB;
                if (!String.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
                {
                    string trustBatchId = this.tvControlItem.SelectedNodeID;
                    // This query runs again each time it is enumerated or counted below.
                    var batchTrustItems = db.Batch_BatchTrustItem.Where(y => y.TrustBatchId == trustBatchId);
                    if (batchTrustItems.Count() > 0)
                    {
                        // Deletion is refused if any item's NDE item has a SubmitDate. The loop
                        // stops at the first such item.
                        bool checkState = false;
                        foreach (var item in batchTrustItems)
                        {
                            var ndeItem = BLL.Batch_NDEItemService.GetNDEItemByTrustItemId(item.TrustBatchItemId);
                            if (ndeItem != null && ndeItem.SubmitDate != null)
                            {
                                checkState = true;
                                break;
                            }
                        }
                        if (!checkState)
                        {
                            #region 删除点口对应检测类型是否委托
                            // Releases each item's point batch item before the trust is removed,
                            // so the point can be trusted again.
                            foreach (var item in batchTrustItems)
                            {
                                var point = db.Batch_PointBatchItem.FirstOrDefault(x => x.PointBatchItemId == item.PointBatchItemId);
                                if (point != null)
                                {
                                    #region 修改x光片状态
                                    // The last two characters of the point's TrustBatchCode decide
                                    // the flag. If they contain "R", for example a code ending
                                    // "R1", IsCheckRepair becomes true. Null codes, codes of
                                    // length 2 or less, and other endings set it false.
                                    if (point.TrustBatchCode != null && point.TrustBatchCode.Length > 2)
                                    {
                                        var trustBatchCode = point.TrustBatchCode.Substring(point.TrustBatchCode.Length - 2);   //切分托付码
                                        if (trustBatchCode.Contains("R"))        //此委托是返修检测，重新打包
                                        {
                                            point.IsCheckRepair = true;
                                        }
                                        else
                                        {
                                            point.IsCheckRepair = false;
                                        }
                                    }
                                    else
                                    {
                                        point.IsCheckRepair = false;
                                    }
                                    point.IsBuildTrust = null;
                                    // Changes are saved once per point, so earlier points stay
                                    // updated even if a later step fails.
                                    db.SubmitChanges();
                                    #endregion
                                }
                            }
                            #endregion

                            //修改相对象点状态                     
                            var pointBatchIds = db.Batch_BatchTrust.Where(x => x.TrustBatchId == trustBatchId).Select(x => x.TopointBatch).FirstOrDefault();
                            // TopointBatch holds comma-separated point batch IDs, for example
                            // "P1,P2". Each one that exists gets its trust state set to false.
                            if (!string.IsNullOrEmpty(pointBatchIds))
                            {
                                string[] pointIds = pointBatchIds.Split(',');
                                foreach (var pointBatchId in pointIds)
                                {
                                    Model.Batch_PointBatch pointBatch = BLL.Batch_PointBatchService.GetPointBatchById(pointBatchId);
                                    if (pointBatch != null)
                                    {
                                        BLL.Batch_PointBatchService.UpdatePointTrustState(pointBatchId, false);
                                    }
                                }
                            }

                            // If NDE headers exist for this batch, only the first one is removed,
                            // together with its items.
                            var check = db.Batch_NDE.Where(x => x.TrustBatchId == trustBatchId);

                            if (check.Count() > 0)
                            {
                                var items = db.Batch_NDEItem.Where(x => x.NDEID == check.First().NDEID);
                                db.Batch_NDEItem.DeleteAllOnSubmit(items);

                                db.Batch_NDE.DeleteOnSubmit(check.First());
                                db.SubmitChanges();
                            }
                            // Trust items are deleted before the batch header is deleted through
                            // the service, so dependents go first.
                            db.Batch_BatchTrustItem.DeleteAllOnSubmit(batchTrustItems);
                            db.SubmitChanges();
                            BLL.Batch_BatchTrustService.DeleteBatchTrustById(trustBatchId);

                            ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                        }
                        else
                        {
                            // Tells the user the batch cannot be deleted until the NDE record's
                            // review is cancelled.
                            ShowNotify("不能删除，请先取消检测单审核再删除！", MessageBoxIcon.Warning);
                        }
                    }
                    else //没有委托项，删除整单
                    {
                        // With no items, only the batch header is deleted. No point or point batch
                        // state is touched.
                        BLL.Batch_BatchTrustService.DeleteBatchTrustById(trustBatchId);
                        ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                    }
                }

                #endregion
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt,MessageBoxIcon.Warning);
            }
        }
        #endregion




        #region 打印按钮
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Print needs the print-button permission. Without it, only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "0CA58EC2-7934-49B3-A2C3-327FAD27C541", "打印"))
            {
                #region 后台报表打印
                string trustBatchId;
                if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
                {
                    trustBatchId = this.tvControlItem.SelectedNodeID;
                    var trust = BLL.Batch_BatchTrustService.GetBatchTrustViewById(trustBatchId);  //查询选中的委托单
                    if (trust != null)
                    {
                        // Opens the report page in Window1 with report=1 and the batch ID, only
                        // when the batch view exists. Closing it rebuilds the tree.
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Report/ReportPrint.aspx?report=1&trustBatchId={0}&parm={1}", trustBatchId, "编辑 - ")));
                    }
                }
                #endregion
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        //导出
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Reads the template File\Excel\BatchTrust.xls under the site root. Each export writes
            // into a new folder named by the current time.
            String strFileName = Server.MapPath("~/") + @"File\Excel\";    //模板存放地址
            string path = strFileName + @"BatchTrust.xls";
            string name = strFileName + DateTime.Now.ToString("yyyyMMddhhmmss") + @"\";  //导出位置文件夹
            if (!System.IO.Directory.Exists(name))
            {
                System.IO.Directory.CreateDirectory(name);
            }
            string pathName = name + @"out.xls";  //导出路径

            // Opens the template read-only and loads it into an HSSF workbook. A sheet named
            // "Sheet1" must exist in it.
            FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
            NPOI.HSSF.UserModel.HSSFWorkbook hssfworkbook = new NPOI.HSSF.UserModel.HSSFWorkbook(file);              //Excel模板
            NPOI.HSSF.UserModel.HSSFSheet sheet = (NPOI.HSSF.UserModel.HSSFSheet)hssfworkbook.GetSheet("Sheet1");     //表

            var trustId = this.tvControlItem.SelectedNodeID;
            var trust = BLL.Batch_BatchTrustService.GetBatchTrustById(trustId);

            // The work area code is filled only when the batch is found. Otherwise that cell gets
            // an empty string.
            Model.Project_WorkArea workArea = trust != null ? BLL.Project_WorkAreaService.GetProject_WorkAreaByWorkAreaId(trust.WorkAreaId) : null;
            string workRefer = string.Empty;
            if (workArea != null)
            {
                workRefer = workArea.WorkAreaCode;
            }
            #region 委托表头
            string TrustBatchCode = string.Empty;  //委托批号
            string TrustDate = string.Empty;  //委托时间
            string DetectionTypeCode = string.Empty;    //检测类型
            string AcceptanceStandard = string.Empty;   //验收标准
            string TestStandard = string.Empty;   //试验标准
            string UnitCode = string.Empty;   //单位
            string ProjectCode = string.Empty;   //工程
            string NDEUnit = string.Empty;       //无损检测人员

            // Header cells are written only when the batch is found. Otherwise the template header
            // is left as it is.
            if (trust != null)
            {
                TrustBatchCode = trust.TrustBatchCode;
                TrustDate = trust.TrustDate != null ? String.Format("{0:yyyy-MM-dd}", trust.TrustDate) : "";
                //检测类型
                var detection = BLL.Base_DetectionTypeService.GetDetectionTypeByDetectionTypeId(trust.DetectionTypeId);
                if (detection != null)
                {
                    DetectionTypeCode = detection.DetectionTypeCode;
                    // The acceptance-standard text is one fixed string for one SysType and another
                    // for every other type. The test standard is set only for one SysType and
                    // stays empty otherwise.
                    if (detection.SysType == "光谱检测")
                    {
                        AcceptanceStandard = "40-010-00-0-0-00-003,ASTM,SH3501,Q/SH 0706-2016";
                    }
                    else
                    {
                        AcceptanceStandard = "NB/T47013-2015,  ASME B31.3-2010, SH3517-2013";
                    }
                    if (detection.SysType == "射线检测")
                    {
                        TestStandard = "AB";
                    }
                }
                var project = BLL.Base_ProjectService.GetProjectByProjectId(trust.ProjectId);
                if (project != null)
                {
                    Model.Base_ProjectType type = BLL.Base_ProjectTypeService.GetProjectTypeByProjectTypeId(project.ProjectTypeId);
                    // The batch code is prefixed "CTP-" for one project type name and "CTE-"
                    // otherwise. The prefixed code is also the download file name.
                    if(type.ProjectTypeName == "大项目")
                    {
                        TrustBatchCode = "CTP-" + TrustBatchCode;
                    }
                    else
                    {
                        TrustBatchCode = "CTE-" + TrustBatchCode;
                    }
                    
                    ProjectCode = project.ProjectName;
                }
                var unit = BLL.Base_UnitService.GetUnit(trust.NDEUuit);
                if (unit != null)
                {
                    NDEUnit = unit.UnitCode;
                }

                // Each target cell is created if missing before it is written. Zero-based rows 0,
                // 1, 2, 4 and 6 must already exist in the template, because GetRow is not checked
                // for null.
                if (sheet.GetRow(0).GetCell(13) == null) sheet.GetRow(0).CreateCell(13);
                sheet.GetRow(0).GetCell(13).SetCellValue(ProjectCode);              //工程名称
                if (sheet.GetRow(1).GetCell(11) == null) sheet.GetRow(1).CreateCell(11);
                sheet.GetRow(1).GetCell(11).SetCellValue(TrustBatchCode);           //委单号
                if (sheet.GetRow(2).GetCell(8) == null) sheet.GetRow(2).CreateCell(8);
                sheet.GetRow(2).GetCell(8).SetCellValue(NDEUnit);                   //无损检测
                if (sheet.GetRow(2).GetCell(14) == null) sheet.GetRow(2).CreateCell(14);
                sheet.GetRow(2).GetCell(14).SetCellValue(workRefer);                //配合工位
                if (sheet.GetRow(4).GetCell(3) == null) sheet.GetRow(4).CreateCell(3);
                sheet.GetRow(4).GetCell(3).SetCellValue(TestStandard);              //试验标准
                if (sheet.GetRow(4).GetCell(8) == null) sheet.GetRow(4).CreateCell(8);
                sheet.GetRow(4).GetCell(8).SetCellValue(AcceptanceStandard);        //验收标准
                if (sheet.GetRow(6).GetCell(3) == null) sheet.GetRow(6).CreateCell(3);
                sheet.GetRow(6).GetCell(3).SetCellValue(DetectionTypeCode);         //检测类别
                if (sheet.GetRow(6).GetCell(8) == null) sheet.GetRow(6).CreateCell(8);
                sheet.GetRow(6).GetCell(8).SetCellValue(TrustDate);                 //委托日期
            }
            #endregion
            // Numbers the items 1, 2, 3 and so on, ordered by pipeline code and then weld joint
            // code, for the first column.
            DataTable data = SQLHelper.GetDataTableRunText(@"SELECT ROW_NUMBER() OVER(ORDER BY PipelineCode,WeldJointCode) AS Number,
                                       TrustBatchItemId, TrustBatchId, InstallationCode, WorkAreaCode, 
                                       PipelineCode, WeldJointCode,JointArea, MaterialCode, Size, Thickness,
                                       WeldTypeCode, WelderCode, WeldingMethodCode, DetectionRateCode, 
                                       AcceptLevel, Sheet
                        FROM dbo.View_Batch_BatchTrustItem WHERE TrustBatchId=@TrustBatchId", new SqlParameter[] { new SqlParameter("@TrustBatchId", trustId) });
            #region  委托单信息明细
            if (data.Rows.Count > 0)
            {
                // Detail rows start at zero-based row 9, the tenth sheet row, one row per item.
                // Missing rows and cells are created, and columns 3, 11 and 15 keep whatever the
                // template has.
                int rowNumber = 9;
                foreach (DataRow row in data.Rows)
                {
                    if (sheet.GetRow(rowNumber) == null) sheet.CreateRow(rowNumber);       //行数


                    if (sheet.GetRow(rowNumber).GetCell(0) == null) sheet.GetRow(rowNumber).CreateCell(0);     //列数
                    sheet.GetRow(rowNumber).GetCell(0).SetCellValue(row["Number"].ToString());

                    if (sheet.GetRow(rowNumber).GetCell(1) == null) sheet.GetRow(rowNumber).CreateCell(1);
                    sheet.GetRow(rowNumber).GetCell(1).SetCellValue(row["InstallationCode"].ToString());

                    if (sheet.GetRow(rowNumber).GetCell(2) == null) sheet.GetRow(rowNumber).CreateCell(2);
                    sheet.GetRow(rowNumber).GetCell(2).SetCellValue(row["PipelineCode"].ToString());

                    if (sheet.GetRow(rowNumber).GetCell(4) == null) sheet.GetRow(rowNumber).CreateCell(4);
                    sheet.GetRow(rowNumber).GetCell(4).SetCellValue(row["WeldJointCode"].ToString());

                    if (sheet.GetRow(rowNumber).GetCell(5) == null) sheet.GetRow(rowNumber).CreateCell(5);
                    sheet.GetRow(rowNumber).GetCell(5).SetCellValue(row["JointArea"].ToString());


                    if (sheet.GetRow(rowNumber).GetCell(6) == null) sheet.GetRow(rowNumber).CreateCell(6);
                    sheet.GetRow(rowNumber).GetCell(6).SetCellValue(row["MaterialCode"].ToString());

                    if (sheet.GetRow(rowNumber).GetCell(7) == null) sheet.GetRow(rowNumber).CreateCell(7);
                    sheet.GetRow(rowNumber).GetCell(7).SetCellValue(Convert.ToDouble(row["Size"]).ToString());

                    if (sheet.GetRow(rowNumber).GetCell(8) == null) sheet.GetRow(rowNumber).CreateCell(8);
                    sheet.GetRow(rowNumber).GetCell(8).SetCellValue(Convert.ToDouble(row["Thickness"]).ToString());

                    if (sheet.GetRow(rowNumber).GetCell(9) == null) sheet.GetRow(rowNumber).CreateCell(9);
                    sheet.GetRow(rowNumber).GetCell(9).SetCellValue(row["WeldTypeCode"].ToString());

                    if (sheet.GetRow(rowNumber).GetCell(10) == null) sheet.GetRow(rowNumber).CreateCell(10);
                    sheet.GetRow(rowNumber).GetCell(10).SetCellValue(row["WelderCode"].ToString());

                    if (sheet.GetRow(rowNumber).GetCell(12) == null) sheet.GetRow(rowNumber).CreateCell(12);
                    sheet.GetRow(rowNumber).GetCell(12).SetCellValue(row["WeldingMethodCode"].ToString());

                    if (sheet.GetRow(rowNumber).GetCell(13) == null) sheet.GetRow(rowNumber).CreateCell(13);
                    sheet.GetRow(rowNumber).GetCell(13).SetCellValue(row["DetectionRateCode"].ToString());

                    if (sheet.GetRow(rowNumber).GetCell(14) == null) sheet.GetRow(rowNumber).CreateCell(14);
                    sheet.GetRow(rowNumber).GetCell(14).SetCellValue(row["AcceptLevel"].ToString());

                    if (sheet.GetRow(rowNumber).GetCell(16) == null) sheet.GetRow(rowNumber).CreateCell(16);
                    sheet.GetRow(rowNumber).GetCell(16).SetCellValue(row["Sheet"].ToString());

                    rowNumber += 1;

                }
            }
            #endregion

            // Makes spreadsheet programs recalculate template formulas when the file is opened.
            sheet.ForceFormulaRecalculation = true;
            //文件流写入
            using (FileStream fs = File.OpenWrite(pathName))
            {
                // Saves the filled workbook as out.xls in the timestamped folder. That file is
                // then sent as the download.
                hssfworkbook.Write(fs);   //向打开的这个Excel文件中写入表单并保存。 
            }
            FileInfo fileInfo = new FileInfo(pathName);
            // Clears any pending page output so the response contains only the Excel file.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // 添加头信息，为"文件下载/另存为"对话框指定默认文件名 
            Response.AddHeader("Content-Disposition", "attachment; filename=" + TrustBatchCode + ".xls");
            // 添加头信息，指定文件大小，让浏览器能够显示下载进度 
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            // 指定返回的是一个不能被客户端读取的流，必须被下载 
            // 把文件流发送到客户端 
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fileInfo.FullName);

            // Ends the request here, so no normal page response follows the file.
            Response.End();
        }

        #region 判断该委托是否可以删除
        private bool judgementDelete(string id, bool isShow)
        {
            string strMessage = string.Empty;
            if (string.IsNullOrEmpty(strMessage))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(strMessage, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion
    }
}
