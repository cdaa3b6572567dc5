/*
 * Lists non-destructive testing report rows for a project or one of its entrust records, and opens
 * edit, print or file-name dialogs for a chosen row. Page_Load fills the project picker grid, the
 * NDT and print-status filters, and a tree whose project nodes each carry a placeholder child.
 * Expanding a project node calls the stored procedure PV_spTestingReportPrint and adds one child
 * per entrust record, filtered by the print-status radio list. Selecting a node, changing a
 * filter, sorting, paging or closing the edit window all end in BindGrid, which reruns the same
 * procedure with the tree selection and filters and pages the result into Grid1. Row commands read
 * ten data keys from the clicked row to build their lookups and query strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using BLL;
using NPOI.XSSF.UserModel;
using Model;
using NPOI.HSSF.UserModel;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class TestingReportPrint : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Panel panelLeftRegion;
        protected Toolbar Toolbar4;
        protected DropDownBox drpProject;
        protected Grid GridProject;
        protected DropDownList DropDownList2;
        protected DropDownList DropDownList1;
        /// <summary>
        /// Print-status choice for the tree: "0" shows entrusts that still have unprinted rows, "1"
        /// shows fully printed ones, and any other value shows all of them.
        /// </summary>
        protected RadioButtonList rblPrint;
        /// <summary>
        /// Three levels: a root with id "0", project nodes marked by CommandName "施工号", and entrust
        /// nodes marked by "委托单号".
        /// </summary>
        protected Tree tvControlItem;
        protected Panel panelCenterRegion;
        protected Grid Grid1;
        protected Toolbar Toolbar1;
        protected DropDownList drpNDT;
        protected DropDownList drpIsPrint;
        protected ToolbarFill ToolbarFill1;
        protected System.Web.UI.WebControls.Label lblNDT_Code;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;
        protected Window Window1;
        protected Window Window2;

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on every request, postbacks included, so the custom filter is in place
            // whenever the project grid is rebound.
            FilterDataRowItem = FilterDataRowItemImplement;
            // Filters and the tree are built only on first load; postbacks keep their control
            // state.
            if (!IsPostBack)
            {
                this.BridProjectGrid();
                drpNDT.DataTextField = "Ndt_NdtCode";
                drpNDT.DataValueField = "Ndt_Id";
                // Text is the method code and value is its id, but BindGrid sends the text, not
                // the id, to the procedure.
                drpNDT.DataSource = BLL.Funs.DB.PV_TestMethod;
                drpNDT.DataBind();
                // BindGrid skips the NDT filter while the selected value is the string "null".
                BLL.Funs.FineUIPleaseSelect(drpNDT);

                this.drpIsPrint.DataTextField = "Text";
                this.drpIsPrint.DataValueField = "Value";
                // BindGrid passes this value through Convert.ToBoolean, so every value except the
                // "null" placeholder must parse as a boolean.
                this.drpIsPrint.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsPrint.DataBind();
                BLL.Funs.FineUIPleaseSelect(drpIsPrint);
                this.InitTreeMenu();
            }
        }

        /// <summary>
        /// 绑定工程Grid
        /// </summary>
        public void BridProjectGrid()
        {
            var lists = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            //绑定表格
            DataTable dt = this.LINQToDataTable(lists);
            // Applies GridProject's current column filters to the table before binding.
            dt = this.GetFilteredTable(this.GridProject.FilteredData, dt);
            GridProject.DataSource = dt;
            GridProject.DataBind();
        }

        /// <summary>
        /// 重新绑定树形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // Rebuilding first limits the tree to the chosen project. Selecting its node by
            // project id then gives BindGrid a project node whose parent is the root "0", so the
            // grid lists every row of the project.
            this.InitTreeMenu();
            tvControlItem.SelectedNodeID = this.drpProject.Value;
            this.BindGrid();
        }

        /// <summary>
        /// 工程Grid过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridProject_FilterChange(object sender, EventArgs e)
        {
            this.BridProjectGrid();
        }

        /// <summary>
        /// 工程Grid过滤条件
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Only the EquipmentName and ProjectCode columns can match; any other column or
            // operator returns false. "equal" needs an exact match and "contain" a case-sensitive
            // substring, so "contain" with "A1" accepts ProjectCode "XA12" but not "xa12".
            bool valid = false;
            if (column == "EquipmentName")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    valid = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    valid = true;
                }
            }
            if (column == "ProjectCode")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    valid = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    valid = true;
                }
            }
            return valid;
        }

        /// <summary>
        /// 初始化树形
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first lets this method run again after a project or print-status change
            // without duplicating nodes.
            tvControlItem.Nodes.Clear();
            TreeNode root = new TreeNode();
            root.Text = "施工号";
            root.ToolTip = "项目";
            root.NodeID = "0";
            root.Expanded = true;
            tvControlItem.Nodes.Add(root);
            // The tree uses a different service method from the project grid, with the same user
            // id and "2" argument.
            var pjs = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId,"2");
            // When a project is chosen in the drop-down box, only that project is listed;
            // otherwise all of the user's projects are.
            if (!string.IsNullOrEmpty(drpProject.Value))
            {
                pjs = pjs.Where(x => x.ProjectId == drpProject.Value).ToList();
            }
            foreach (var item in pjs)
            {
                TreeNode newNode = new TreeNode();
                // Display text joins code, equipment name and product number with commas, for
                // example "P01,Tank,3".
                newNode.Text = item.ProjectCode + "," + item.EquipmentName + "," + item.ProductNum;
                newNode.NodeID = item.ProjectId;
                newNode.EnableExpandEvent = true;
                newNode.ToolTip = item.ProjectName;
                // This marker is what BindNodes and BindGrid test to tell a project node from an
                // entrust node.
                newNode.CommandName = "施工号";
                root.Nodes.Add(newNode);

                // The placeholder child makes the node expandable so the expand event can load
                // entrusts on demand; tvControlItem_NodeExpand removes it.
                TreeNode tempNode = new TreeNode();
                tempNode.NodeID = "temp";
                tempNode.Text = "正在加载...";
                newNode.Nodes.Add(tempNode);
            }
        }

        /// <summary>
        /// 节点展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            if (e.Node.Nodes != null)
            {
                // Removes the placeholder, or the children from an earlier expansion, so expanding
                // again does not duplicate entrusts.
                e.Node.Nodes.Clear();
            }
            // Maps each entrust record id of the project to its entrust code; ToDictionary throws
            // if two records share an id.
            Dictionary<string, string> entrusDict = (from x in BLL.Funs.DB.PV_EntrustRecord
                                                     where x.ProjectId == e.NodeID
                                                     select x).ToDictionary(p => p.Id, s => s.EntrustCode);
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", e.NodeID));
            SqlParameter[] parameter = listStr.ToArray();
            // Called with only the project id, so the table covers all of the project's rows and
            // is used only to work out each entrust's print status.
            DataTable dt = SQLHelper.GetDataTableRunProc("PV_spTestingReportPrint", parameter);
            this.BindNodes(e.Node, entrusDict, dt);
        }

        /// <summary>
        /// 绑定节点信息
        /// </summary>
        /// <param name="node"></param>
        /// <param name="entrusDict"></param>
        /// <param name="dt"></param>
        private void BindNodes(TreeNode node, Dictionary<string, string> entrusDict, DataTable dt)
        {
            // Only project nodes get children; other nodes are left unchanged.
            if (node.CommandName == "施工号")
            {
                foreach (KeyValuePair<string, string> kvp in entrusDict)
                {
                    // Rows of this entrust that are still unprinted (IsPrint=0). An entrust with
                    // no rows at all in the table also yields zero here, so it counts as printed.
                    var rows = dt.Select("EntrustId='" + kvp.Key + "' and IsPrint=0");
                    // Example: an entrust with three rows, one unprinted, is shown in the default
                    // colour under "0" and hidden under "1". Under any other choice it is shown in
                    // the default colour.
                    if (this.rblPrint.SelectedValue == "0")
                    {
                        if (rows.Count() > 0)
                        {
                            TreeNode newNode = new TreeNode();
                            newNode.Text = kvp.Value;
                            newNode.NodeID = kvp.Key;
                            newNode.ToolTip = "委托单号";
                            newNode.CommandName = "委托单号";
                            // Enables clicking so that tvControlItem_NodeCommand runs and rebinds
                            // the grid for this entrust.
                            newNode.EnableClickEvent = true;
                            node.Nodes.Add(newNode);
                        }

                    }
                    else if (this.rblPrint.SelectedValue == "1")
                    {
                        if (rows.Count() == 0)
                        {
                            TreeNode newNode = new TreeNode();
                            // Green marks an entrust with no unprinted rows.
                            newNode.Text = "<font color='#009966'>" + kvp.Value + "</font>";
                            newNode.NodeID = kvp.Key;
                            newNode.ToolTip = "委托单号";
                            newNode.CommandName = "委托单号";
                            newNode.EnableClickEvent = true;
                            node.Nodes.Add(newNode);
                        }
                    }
                    else
                    {
                        // Any other choice lists every entrust and colours it green exactly when
                        // it has no unprinted rows.
                        TreeNode newNode = new TreeNode();
                        if (rows.Count() == 0)
                        {
                            newNode.Text = "<font color='#009966'>" + kvp.Value + "</font>";
                        }
                        else
                        {
                            newNode.Text = kvp.Value;
                        }
                        newNode.NodeID = kvp.Key;
                        newNode.ToolTip = "委托单号";
                        newNode.CommandName = "委托单号";
                        newNode.EnableClickEvent = true;
                        node.Nodes.Add(newNode);
                    }
                    
                }
            }
        }
        #endregion

        #region 节点单击事件
        /// <summary>
        /// 节点单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Runs only when a tree node is selected; otherwise the grid keeps what it last
            // showed.
            if (!string.IsNullOrEmpty(tvControlItem.SelectedNodeID) && !string.IsNullOrEmpty(tvControlItem.SelectedNode.ParentNode.NodeID))
            {
                List<SqlParameter> listStr = new List<SqlParameter>();
                bool isProjectNode = tvControlItem.SelectedNode.CommandName == "施工号";
                // A project node supplies its own id; an entrust node supplies its parent
                // project's id.
                listStr.Add(new SqlParameter("@ProjectId", isProjectNode ? tvControlItem.SelectedNodeID : tvControlItem.SelectedNode.ParentNode.NodeID));
                if (this.drpNDT.SelectedValue != "null")
                {
                    // Sends the method code shown in the list, not its id.
                    listStr.Add(new SqlParameter("@NDT", this.drpNDT.SelectedText));
                }

                if (this.drpIsPrint.SelectedValue != "null")
                {
                    listStr.Add(new SqlParameter("@IsPrint", Convert.ToBoolean(this.drpIsPrint.SelectedValue)));
                }
                if (!isProjectNode && !string.IsNullOrEmpty(tvControlItem.SelectedNodeID))
                {
                    // An entrust node narrows the result to that entrust through @PEntrustId.
                    listStr.Add(new SqlParameter("@PEntrustId", tvControlItem.SelectedNodeID));
                }

                SqlParameter[] parameter = listStr.ToArray();
                DataTable dt = SQLHelper.GetDataTableRunProc("PV_spTestingReportPrint", parameter);

                // Grid column filters are applied before counting, and RecordCount is taken from
                // the whole filtered table before paging, so the pager counts every matching row
                // and not only the page that is bound.
                dt = this.GetFilteredTable(Grid1.FilteredData, dt);
                Grid1.RecordCount = dt.Rows.Count;
                DataTable source = GetPagedDataTable(Grid1, dt);
                Grid1.DataSource = source;
                Grid1.DataBind();
            }
        }
        #endregion

        #region Grid行点击事件
        /// <summary>
        /// Grid行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // Key positions 0 to 9 must match the grid's data key order. Only key 8 is checked for
            // null; the others are expected to be non-null.
            object[] keys = this.Grid1.DataKeys[e.RowIndex];
            string weldingId = keys[0].ToString();
            string jointDesc = keys[1].ToString();
            string ndtId = keys[2].ToString();
            string reportCode = keys[3].ToString();
            string printTime = keys[4].ToString();
            string entrustId = keys[5].ToString();

            string STE_ID = keys[6].ToString();
            string STE_ID2 = keys[7].ToString();
            string WME_ID = keys[8] != null ? keys[8].ToString() : string.Empty;

            // Five keys joined by "|" and URL-encoded so the separators survive the query string;
            // for example "W1|D|N|E|T" becomes "W1%7cD%7cN%7cE%7cT".
            string reportPrintId = weldingId + "|" + jointDesc + "|" + ndtId + "|" + entrustId + "|" + printTime;
            reportPrintId = HttpUtility.UrlEncode(reportPrintId);
            string ProjectId = keys[9].ToString();
            // The weld is used only by the file-name command, for its unit and welding code.
            Model.PV_WeldInformation weld = BLL.Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == weldingId);
            if (e.CommandName == "edit")
            {
                // Checks whether the current user has the 编辑 button right for this page's menu id
                // before any edit window opens.
                var buttonList = BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "2CDBE0BE-50E9-4242-92EC-7A45DBE0D684", "编辑");
                if (buttonList)
                {
                    // The first matching method code in the report code picks the edit page, with
                    // RT tested first. UT, TOFD and PAUT share one page, and a code that matches
                    // none opens nothing.
                    if (reportCode.Contains("RT"))
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("RTReportEdit.aspx?reportPrintId={0}&STE_ID={1}&STE_ID2={2}&WME_ID={3}", reportPrintId, STE_ID, STE_ID2, WME_ID, "编辑 - ")));

                    }
                    else if (reportCode.Contains("PT"))
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PTReportEdit.aspx?reportPrintId={0}&STE_ID={1}&STE_ID2={2}&WME_ID={3}", reportPrintId, STE_ID, STE_ID2, WME_ID, "编辑 - ")));

                    }
                    else if (reportCode.Contains("MT"))
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("MTReportEdit.aspx?reportPrintId={0}&STE_ID={1}&STE_ID2={2}&WME_ID={3}", reportPrintId, STE_ID, STE_ID2, WME_ID, "编辑 - ")));

                    }
                    else if (reportCode.Contains("UT") || reportCode.Contains("TOFD") || reportCode.Contains("PAUT"))
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("UTReportEdit.aspx?reportPrintId={0}&STE_ID={1}&STE_ID2={2}&WME_ID={3}", reportPrintId, STE_ID, STE_ID2, WME_ID, "编辑 - ")));

                    }
                }
                else
                {
                    ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                }

            }
            if (e.CommandName == "print")
            {
                // Printing needs a saved report record that matches all seven key fields; without
                // one the user is told to edit the report first.
                var reportPrint = BLL.Funs.DB.PV_CH_TestingReportPrint.FirstOrDefault(s => s.WeldingId == weldingId && s.Specifications == jointDesc && s.NdtId == ndtId && s.EntrustId == entrustId && s.STE_ID == STE_ID && s.STE_ID2 == STE_ID2 && s.WME_ID == WME_ID);
                if (reportPrint != null)
                {
                    this.ExcelPrint(reportCode, reportPrint);
                }
                else
                {
                    ShowNotify("请先编辑检测报告！", MessageBoxIcon.Warning);
                    // Returning here skips the grid rebind at the end of the method.
                    return;
                }
            }

            if (e.CommandName == "fileName")
            {
                var reportPrint = BLL.Funs.DB.PV_CH_TestingReportPrint.FirstOrDefault(s => s.WeldingId == weldingId && s.Specifications == jointDesc && s.NdtId == ndtId && s.EntrustId == entrustId && s.STE_ID == STE_ID && s.STE_ID2 == STE_ID2 && s.WME_ID==WME_ID);
                // The file-name command takes the method code from the row's NDT id, not from the
                // report code.
                var testMethodInfo = BLL.Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == ndtId);
                if (reportPrint != null)
                {
                    string fileValue = string.Empty;
                    DateTime newTime = DateTime.Now.Date;
                    string strYear = string.Empty;
                    string strMonth = string.Empty;
                    string yearMonth = string.Empty;
                    // Days after the 20th count toward the next month. Day 20 of month 7 gives
                    // month "07" and day 21 gives "08"; day 21 of month 12 rolls over to "01" of
                    // the next year.
                    if (newTime.Day > 20)
                    {
                        newTime = newTime.AddMonths(1);
                        if (newTime.Month < 10)
                        {
                            strMonth = "0" + newTime.Month.ToString();
                        }
                        else
                        {
                            strMonth = newTime.Month.ToString();
                        }
                        // Keeps the last two digits of the four-digit year, so the prefix reads
                        // like "2408".
                        strYear = newTime.Year.ToString().Substring(2);

                    }
                    else
                    {
                        if (newTime.Month < 10)
                        {
                            strMonth = "0" + newTime.Month.ToString();
                        }
                        else
                        {
                            strMonth = newTime.Month.ToString();
                        }
                        strYear = newTime.Year.ToString().Substring(2);
                    }

                    yearMonth = strYear + strMonth;
                    string reportCodeStr = string.Empty;
                    // Drops the first three characters of the stored report code, so "RT-0012"
                    // gives "0012"; a code of three characters or fewer, or none, leaves this part
                    // empty.
                    if (!string.IsNullOrEmpty(reportPrint.ReportCode) && reportPrint.ReportCode.Length > 3)
                    {
                        reportCodeStr = reportPrint.ReportCode.Substring(3);
                    }
                    // The testing unit name comes from the weld's unit and stays empty when the
                    // weld or unit is not found.
                    string jcdw = string.Empty;
                    if (weld != null)
                    {
                        var unit = BLL.Funs.DB.Base_Unit.FirstOrDefault(x => x.UnitId == weld.UnitId);
                        if (unit != null)
                        {
                            jcdw = unit.UnitName;
                        }
                    }

                    string projectCode = BLL.Base_ProjectService.GetProjectCode(ProjectId);
                    string projectName = string.Empty;
                    var _ProjectInfo = BLL.Base_ProjectService.GetProjectByProjectId(ProjectId);
                    if (_ProjectInfo !=null)
                    {
                        projectName = _ProjectInfo.ProjectName;

                    }

                    // The entrusting person's user name comes from the matching management-method
                    // record and stays empty when none is found.
                    string STBH = string.Empty;
                    var mothods = BLL.Funs.DB.PV_ManagementMethod.FirstOrDefault(p => p.EntrustId == entrustId && p.WeldingId == weldingId && p.NdtId == ndtId );
                    if (mothods!=null)
                    {
                        var STBH_EntrustPerson = BLL.Funs.DB.Sys_User.FirstOrDefault(p => p.UserId == mothods.EntrustPeople);
                        if (STBH_EntrustPerson != null)
                            STBH = STBH_EntrustPerson.UserName;
                    }

                    // The file name takes the form
                    // "yymm-RT-code-unit-projectCode-projectName(weldingCode)-person". UT, TOFD
                    // and PAUT all use the "-UT-" segment.
                    if (testMethodInfo.Ndt_NdtCode == "RT")
                    {
                        fileValue = yearMonth + "-RT-" + reportCodeStr + "-" + jcdw + "-" + projectCode + "-" + projectName + "(" + weld.WeldingCode + ")-" + STBH;
                        // The name is URL-encoded and shown through FileCode.aspx in Window2.
                        PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("FileCode.aspx?code={0}", HttpUtility.UrlEncode(fileValue), "编辑 - ")));
                    }
                    else if (testMethodInfo.Ndt_NdtCode == "PT")
                    {
                        fileValue = yearMonth + "-PT-" + reportCodeStr + "-" + jcdw + "-" + projectCode + "-" + projectName + "(" + weld.WeldingCode + ")-" + STBH;
                        PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("FileCode.aspx?code={0}", HttpUtility.UrlEncode(fileValue), "编辑 - ")));
                    }
                    else if (testMethodInfo.Ndt_NdtCode == "MT")
                    {
                        fileValue = yearMonth + "-MT-" + reportCodeStr + "-" + jcdw + "-" + projectCode + "-" + projectName + "(" + weld.WeldingCode + ")-" + STBH;
                        PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("FileCode.aspx?code={0}", HttpUtility.UrlEncode(fileValue), "编辑 - ")));
                    }
                    else if (testMethodInfo.Ndt_NdtCode == "UT" || testMethodInfo.Ndt_NdtCode == "TOFD" || testMethodInfo.Ndt_NdtCode == "PAUT")
                    {
                        fileValue = yearMonth + "-UT-" + reportCodeStr + "-" + jcdw + "-" + projectCode + "-" + projectName + "(" + weld.WeldingCode + ")-" + STBH;
                        PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("FileCode.aspx?code={0}", HttpUtility.UrlEncode(fileValue), "编辑 - ")));
                    }

                }
                else
                {
                    ShowNotify("请先编辑检测报告！", MessageBoxIcon.Warning);
                    return;
                }

            }
            // Reached after every command except the two early returns, so the grid reflects any
            // change.
            this.BindGrid();
        }
        #endregion

        #region 绑定Grid排序
        /// <summary>
        /// 绑定Grid排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Stores the clicked column and direction on the grid before rebinding.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 选择显示页数
        /// <summary>
        /// 选择显示页数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down's values must parse as integers.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Rebinds so the grid shows the rows of the newly chosen page.
            this.BindGrid();
        }

        #endregion

        #region 关闭弹出窗体时重新绑定Grid
        /// <summary>
        /// 关闭窗口时重新数据绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Reloads after the edit window closes so saved report edits show in the grid.
            this.BindGrid();
        }
        #endregion

        #region Text_TextChanged
        /// <summary>
        /// Text_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            // Rebinds so a changed filter takes effect at once.
            this.BindGrid();
        }
        #endregion

        protected void rblPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the tree is rebuilt. The grid keeps its rows, and entrust children reappear
            // only when a project is expanded again.
            this.InitTreeMenu();
        }
    }
}
