/*
 * Lets a user pick hardness test reports from a project tree, mark each weld joint's hardness as
 * passed, failed or not checkable, save those results, and export the grid as an Excel-readable
 * HTML table. InitTreeMenu builds the tree. BindNodes adds the report nodes, either at once when a
 * search code is typed or lazily when a project node is expanded. Clicking a node stores its ID in
 * view state and calls BindGrid, which queries the result view for that report, project or all of
 * the user's projects, pages the rows and overlays saved results onto the checkbox columns.
 * Paging, sorting, page-size and filter changes all rebind through BindGrid, and btnSave replaces
 * the saved results of the bound rows with the grid's merged data.
 */
using System;
using System.Linq;
using BLL;
using Newtonsoft.Json.Linq;
using Model;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data;

namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HardTestResult : PageBase
    {
        #region 定义项

        /// <summary>
        /// 硬度检验报告主键
        /// </summary>
        public string HardTestReportId
        {
            // Kept in view state so it survives postbacks; it holds whatever node ID was last
            // clicked, so it can be a project ID or "0" as well as a report ID, and it is null
            // before any click.
            get
            {
                return (string)ViewState["HardTestReportId"];
            }
            set
            {
                ViewState["HardTestReportId"] = value;
            }
        }

        #endregion

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; on later postbacks the controls restore their
            // own state.
            if (!IsPostBack)
            {
                // Keeps the page-size dropdown in step with the grid's actual PageSize so the
                // first selection shown matches the real paging.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // 绑定项目信息

                #region 绑定下拉框
               
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // The same call with "1" feeds InitTreeMenu, so the dropdown entries and the
                // project nodes come from one list.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                // Adds the please-select entry; InitTreeMenu treats a single "null" selection as
                // no project filter.
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);
     
                #endregion

                #region 绑定报告编号树
                // 绑定报告编号树
                this.tvHardTestTrust.Nodes.Clear();
                // Only the root node is created here; project nodes appear once InitTreeMenu runs
                // after the project selection or the search code changes.
                TreeNode tn = new TreeNode();
                tn.Text = "项目";
                tn.NodeID = "0";
                // The colours named in the tooltip are set by BindNodes: green when every joint of
                // a report has a recorded result.
                tn.ToolTip = "绿色为结果全部反馈，黑色为未完全反馈";
                tn.Expanded = true;
                tn.EnableClickEvent = true;
                this.tvHardTestTrust.Nodes.Add(tn);
                #endregion

                CheckBoxField cb1 = this.Grid1.FindColumn("IsOK1") as CheckBoxField;
                // The header text becomes checkbox icon markup followed by the label;
                // GetGridTableHtml copies this header text into the export unchanged.
                cb1.HeaderText = "<i class=\"ui-icon f-grid-checkbox myheadercheckbox\"></i>&nbsp;硬度合格";

                CheckBoxField cb2 = this.Grid1.FindColumn("IsOK2") as CheckBoxField;
                cb2.HeaderText = "<i class=\"ui-icon f-grid-checkbox myheadercheckbox\"></i>&nbsp;硬度不合格";
               

            }
        }
        #endregion

        #region 更改填报项目后

        /// <summary>
        /// 更改填报项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the tree is rebuilt; the grid keeps its previous rows until another node is
            // clicked.
            this.InitTreeMenu();
        }

        #endregion

        #region TextBox的TextChanged事件
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // BindGrid reads txtIsoNo, txtJointNo and rblState afresh on each call, so a rebind is
            // enough to apply changed filter values.
            this.BindGrid();
        }
        #endregion

        #region BindGrid
        /// <summary>
        /// 根据选择的树绑定表格
        /// </summary>
        private void BindGrid()
        {
            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();

            // With no node selected nothing is queried and the grid keeps its current rows.
            if (this.tvHardTestTrust.SelectedNode == null)
            {
                return;
            }
            // Used only in the root-node case, where CHARINDEX keeps rows whose ProjectId occurs
            // somewhere inside this string.
            string projectId = BLL.Base_ProjectService.GetStrProjectIds(this.CurrUser.UserId,"1");
            // The node level is told by CommandName: report nodes are set by BindNodes, project
            // nodes by InitTreeMenu, and the root is recognised by NodeID "0". newid() adds a
            // random column to each row.
            if (this.tvHardTestTrust.SelectedNode.CommandName == "报告编号")
            {
                strSql = @"SELECT *,newid() as New_ID FROM dbo.HJGL_View_CH_HardTestResult
                            WHERE HardTestReportId=@HardTestReportId";
                listStr.Add(new SqlParameter("@HardTestReportId", this.tvHardTestTrust.SelectedNodeID));
            }
            else if (this.tvHardTestTrust.SelectedNode.CommandName == "项目名称")
            {
                // At project level only rows linked to a report with FileType 'R' or no FileType
                // are shown.
                strSql = @"SELECT *,newid() as New_ID FROM dbo.HJGL_View_CH_HardTestResult
                           WHERE ProjectId= @ProjectId AND HardTestReportId is not null and (FileType='R' or FileType is null)";
                listStr.Add(new SqlParameter("@ProjectId", this.tvHardTestTrust.SelectedNodeID));
            }
            else if (this.tvHardTestTrust.SelectedNodeID == "0")
            {
                strSql = @"SELECT *,newid() as New_ID FROM dbo.HJGL_View_CH_HardTestResult
                         WHERE CHARINDEX(ProjectId,@ProjectId)>0 and HardTestReportId is not null";
                listStr.Add(new SqlParameter("@ProjectId", projectId));
            }

            #region 查询条件

            // Filters are appended with "and", so they narrow whichever base query was chosen;
            // values are wrapped in % for a contains match, e.g. "12" matches "A-120".
            if (!string.IsNullOrEmpty(this.txtIsoNo.Text.Trim()))
            {
                strSql += " and ISO_IsoNo like @IsoNo ";
                listStr.Add(new SqlParameter("@IsoNo", "%" + this.txtIsoNo.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtJointNo.Text.Trim()))
            {
                strSql += " and JOT_JointNo like @JointNo ";
                listStr.Add(new SqlParameter("@JointNo", "%" + this.txtJointNo.Text.Trim() + "%"));
            }
            // rblState "1" keeps passed rows, "0" failed rows, and "3" rows with neither a result
            // nor cannot-check recorded; any other value adds no state filter.
            if (this.rblState.SelectedValue == "1")
            {
                strSql += " and IsOK =1 ";
            }
            else if (this.rblState.SelectedValue == "0")
            {
                strSql += " and IsOK =0 ";
            }
            else if (this.rblState.SelectedValue == "3")
            {
                strSql += " and IsOK is null and CannotCheck is null";
            }
            #endregion

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount comes from the full query result, before the grid's own filter is
            // applied; the filtered table is then handed with Grid1 to the base page's
            // GetPagedDataTable, and its output is what gets bound.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
            // Each bound row is looked up by report and joint, and the saved result overrides the
            // bound checkbox values: column 4 is pass, 5 is fail and 6 is cannot-check, so these
            // indexes must follow the grid's column order. A saved IsOK of null leaves columns 4
            // and 5 as bound.
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                // DataKeys["JOT_ID","HardTestReportId"]
                var HardTestResult = BLL.HJGL_CH_HardTestResultService.GetHardTestResultByHardTestReportIdAndJotID(Grid1.Rows[i].DataKeys[1].ToString(), Grid1.Rows[i].DataKeys[0].ToString());
                if (HardTestResult != null)
                {
                    if (HardTestResult.IsOK == true)
                    {
                        Grid1.Rows[i].Values[4] = "True";
                        Grid1.Rows[i].Values[5] = "False";
                    }
                    if (HardTestResult.IsOK == false)
                    {
                        Grid1.Rows[i].Values[4] = "False";
                        Grid1.Rows[i].Values[5] = "True";
                    }
                    if (HardTestResult.CannotCheck == true)
                    {
                        Grid1.Rows[i].Values[6] = "True";
                    }
                }
            }
        }
        #endregion

        #region InitTreeMenu
        /// <summary>
        /// 绑定第一级节点
        /// </summary>
        private void InitTreeMenu()
        {
            // The whole tree is rebuilt from scratch, so earlier expanded or loaded report nodes
            // are discarded.
            this.tvHardTestTrust.Nodes.Clear();
            TreeNode tn = new TreeNode();
            tn.Text = "项目";
            tn.NodeID = "0";
            tn.ToolTip = "绿色为结果全部反馈，黑色为未完全反馈";
            tn.Expanded = true;
            tn.EnableClickEvent = true;
            this.tvHardTestTrust.Nodes.Add(tn);
            // Starts from all projects the user may see and narrows below.
            var projectList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
           
       
            // Narrows to the selected projects unless the only selected value is the "null"
            // placeholder; e.g. selecting two projects keeps just those two project nodes.
            if (this.drpProjectId.SelectedValueArray.Length > 1 || (this.drpProjectId.SelectedValueArray.Length == 1 && this.drpProjectId.SelectedValue != "null"))
            {
                projectList = projectList.Where(x => this.drpProjectId.SelectedValueArray.Contains(x.ProjectId)).ToList();
            }
       
            var hardTestTrust = new List<Model.HJGL_CH_HardTestReport>();
            // 查询条件（委托单编号）
            hardTestTrust = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim())).ToList();
            foreach (var project in projectList)
            {
                TreeNode root = new TreeNode();
                root.Text = project.ProjectCode;
                root.NodeID = project.ProjectId;
                root.EnableClickEvent = true;
                root.EnableExpandEvent = true;
                root.ToolTip = project.ProjectName;
                root.CommandName = "项目名称";
                tn.Nodes.Add(root);
                // 查询条件（委托单编号）
                if (!string.IsNullOrEmpty(this.txtSearchNo.Text.Trim()))
                {
                    var trustList = hardTestTrust.Where(x => x.ProjectId == project.ProjectId && (x.FileType == null || x.FileType == "T")).OrderByDescending(x => x.HotHardCode).ToList();
                    if (trustList.Count > 0)
                    {
                        root.Expanded = true;
                        BindNodes(root, trustList);
                    }
                }
                else
                {
                    // Without a search code, a placeholder child makes the project expandable;
                    // tvControlItem_NodeExpand replaces it with the real report nodes.
                    TreeNode tnChild = new TreeNode();
                    tnChild.NodeID = "temp";
                    tnChild.Text = "正在加载...";
                    root.Nodes.Add(tnChild);
                }
            }
        }
        #endregion

        #region Tree_TextChanged
        /// <summary>
        /// 委托编号改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // A changed search code rebuilds the tree so that it applies to both the eager and the
            // lazy loading paths.
            this.InitTreeMenu();
        }
        #endregion

        #region tvControlItem_NodeExpand
        /// <summary>
        /// 节点Expand事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            // Clears the placeholder or previously loaded children so that repeated expansion does
            // not add duplicate report nodes.
            if (e.Node.Nodes != null)
            {
                e.Node.Nodes.Clear();
            }
            // Loads this project's reports whose HotHardCode contains the search text, ordered by
            // HotHardCode descending; no FileType condition is applied on this path.
            var hardTestTrust = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.HotHardCode.Contains(this.txtSearchNo.Text.Trim()) && x.ProjectId == e.Node.NodeID).OrderByDescending(x => x.HotHardCode).ToList();
            BindNodes(e.Node, hardTestTrust);
        }
        #endregion

        #region BindNodes
        /// <summary>
        /// 绑定树节点（调用方法时，hardTestTrust须根据查询条件筛选出来）
        /// </summary>
        /// <param name="node"></param>
        /// <param name="trustList"></param>
        private void BindNodes(TreeNode node, List<Model.HJGL_CH_HardTestReport> trustList)
        {
            // Each report node runs three count queries against the database: distinct joints in
            // the report items, results with IsOK set, and results marked cannot-check.
            foreach (var item in trustList)
            {
                TreeNode tnChild = new TreeNode();
                //判断硬度结果是否已全部回传进度
                int ciderCount = (from x in Funs.DB.HJGL_CH_HardTestReportItem where x.HardTestReportId == item.HardTestReportId select x.JOT_ID).Distinct().Count();
                var hardCount = Funs.DB.HJGL_CH_HardTestResult.Where(x => x.HardTestReportId == item.HardTestReportId && x.IsOK != null);
                var cannotCheckCount = Funs.DB.HJGL_CH_HardTestResult.Where(x => x.HardTestReportId == item.HardTestReportId && x.CannotCheck == true);
                // The node turns green when the distinct joint count equals judged plus
                // cannot-check results; e.g. 5 joints with 3 judged and 2 cannot-check gives 5 ==
                // 3 + 2, while 3 + 1 leaves it black.
                if (ciderCount == hardCount.Count() + cannotCheckCount.Count())
                {
                    tnChild.Text = "<font color='#009966'>" + item.HotHardCode + "</font>";
                }
                else
                {
                    tnChild.Text = item.HotHardCode;
                }
                tnChild.NodeID = item.HardTestReportId;
                tnChild.ToolTip = item.HotHardCode;
                // BindGrid checks this CommandName to query a single report by the node's ID.
                tnChild.CommandName = "报告编号";
                tnChild.EnableClickEvent = true;
                node.Nodes.Add(tnChild);
            }
        }
        #endregion
        #region 硬度合格与不合格选项互斥
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // CheckBox1 is the pass column, and the fail column is taken at ColumnIndex + 1, so
            // the mutual exclusion depends on the two columns staying adjacent.
            if (e.CommandName == "CheckBox1")
            {
                CheckBoxField cb1 = (CheckBoxField)this.Grid1.FindColumn(e.ColumnIndex);
                bool isChecked = cb1.GetCheckedState(e.RowIndex);
                if (isChecked == true)
                {
                    CheckBoxField cb2 = (CheckBoxField)this.Grid1.FindColumn(e.ColumnIndex + 1);
                    bool isChecked1 = cb2.GetCheckedState(e.RowIndex);
                    if (isChecked1 == true)
                    {
                        cb2.SetCheckedState(e.RowIndex, false);
                    }
                }
            }
            if (e.CommandName == "CheckBox2")
            {
                CheckBoxField cb2 = (CheckBoxField)this.Grid1.FindColumn(e.ColumnIndex);
                bool isChecked = cb2.GetCheckedState(e.RowIndex);
                // Cleared first so that unticking fail leaves no pending row for
                // PageManager1_CustomEvent.
                hdIndex.Text = string.Empty;
                if (isChecked == true)
                {
                    var jot_id = Grid1.Rows[e.RowIndex].Values[1].ToString();
                    var weldJointCode = Grid1.Rows[e.RowIndex].Values[2].ToString();
                    // The dialog answers through PageManager1 with Confirm_OK or Confirm_Cancel;
                    // the row index stored in hdIndex tells the handler which row to update.
                    PageContext.RegisterStartupScript(Confirm.GetShowReference("是否确认管线" + jot_id + "的焊口" + weldJointCode + "硬度不合格？", string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
                    hdIndex.Text = e.RowIndex.ToString();
                    // The pass column sits at ColumnIndex - 1 and is unticked when fail is ticked.
                    CheckBoxField cb1 = (CheckBoxField)this.Grid1.FindColumn(e.ColumnIndex - 1);
                    bool isChecked1 = cb1.GetCheckedState(e.RowIndex);
                    if (isChecked1 == true)
                    {
                        cb1.SetCheckedState(e.RowIndex, false);
                    }
                }
            }
        }
        #endregion
        #region Confirm_OK 硬度不合格
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            //相应硬度不合格表格行后的“是”按钮
            if (!string.IsNullOrEmpty(hdIndex.Text))
            {
                // Acts only on a row left pending by Grid1_RowCommand: OK keeps fail ticked by
                // writing "True" into column 5, and Cancel clears it with "False".
                if (e.EventArgument == "Confirm_OK")
                {
                    Grid1.Rows[Funs.GetNewIntOrZero(hdIndex.Text)].Values[5] = "True";
                }
                //绑定表格后的“否”按钮
                else if (e.EventArgument == "Confirm_Cancel")
                {
                    Grid1.Rows[Funs.GetNewIntOrZero(hdIndex.Text)].Values[5] = "False";
                }
            }
        }
        #endregion

        #region 树菜单单击


        /// <summary>
        /// 树节点链接事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvHardTestTrust_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Stores the clicked node's ID whatever its level; btnView later resolves it as a
            // report ID.
            HardTestReportId = tvHardTestTrust.SelectedNodeID;
            this.Grid1.DataSource = null;
            this.Grid1.DataBind();
            this.BindGrid();
        }
        #endregion

        #region 分页、排序
        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Only the page index changes; BindGrid re-runs the query and pages the fresh result.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort settings are placed on the grid before rebinding, since BindGrid rebuilds the
            // table from a new query each time.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion
        #endregion

        #region 改变分页显示数量
        /// <summary>
        /// 改变分页显示数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws if a dropdown value is not numeric, so the dropdown's values
            // must stay numbers.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 查看焊口硬度检验报告
        /// <summary>
        /// 查看焊口硬度检验报告
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            // The view window opens only when the stored node ID resolves to a report; otherwise a
            // warning asks the user to choose one.
            var hardTestTrust = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
            if (hardTestTrust != null)
            {
                // Window1 shows HardTestReportEdit.aspx in view mode for the stored report ID.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("HardTestReportEdit.aspx?HardTestReportId={0}&type=view", HardTestReportId, "查看 - ")));
            }
            else
            {
                this.ShowNotify("请选择要处理的硬度检验报告记录！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 保存反馈结果
        /// <summary>
        /// 保存反馈结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving requires the "提交" button right for this menu ID in the user's login project;
            // without it only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "359320A4-D9F7-4462-B8D3-64FECFA5261C", "提交"))
            {
                // 先删除所有结果
                var hardTestResults = (from x in Funs.DB.HJGL_CH_HardTestResult select x);
                // Old results are removed for every row currently bound to the grid, one delete at
                // a time, and the merged grid data is written back as new rows. Results of rows
                // on other pages are kept.
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    var jot_id = Grid1.Rows[i].DataKeys[0].ToString();
                    var hardTestReportId = Grid1.Rows[i].DataKeys[1].ToString();
                    // hardTestResults is a query, so each FirstOrDefault is a separate database
                    // lookup. SubmitChanges runs once per deletion, so a failure partway leaves
                    // the earlier deletions committed.
                    var hardTestResult = hardTestResults.FirstOrDefault(x => x.JOT_ID == jot_id && x.HardTestReportId == hardTestReportId);
                
                    if (hardTestResult !=null)
                    {
                        Funs.DB.HJGL_CH_HardTestResult.DeleteOnSubmit(hardTestResult);
                        Funs.DB.SubmitChanges();
                    }
                }//重新录入
                // Both queries are run inside the loop, once per row ticked as passed.
                var reportItems = from x in Funs.DB.HJGL_CH_HardTestReportItem select x;
                var proessResult = from x in Funs.DB.HJGL_CH_HotProessResult select x;

                // 修改新的反馈
                JArray mergedData = Grid1.GetMergedData();


                foreach (JObject values in mergedData)
                {


                    Model.HJGL_CH_HardTestResult result = new Model.HJGL_CH_HardTestResult();
                    string state = values.Value<string>("status");
                    JObject valuesItem = values.Value<JObject>("values");
                    int i = values.Value<int>("index");

                    // The report ID comes from the row's data keys and the joint ID from the
                    // merged values.
                    result.HardTestReportId = Grid1.Rows[i].DataKeys[1].ToString();
                    result.JOT_ID = valuesItem.Value<string>("JOT_ID").ToString();
                    CheckBoxField cb1 = (CheckBoxField)this.Grid1.FindColumn("IsOK1");
                    CheckBoxField cb2 = (CheckBoxField)this.Grid1.FindColumn("IsOK2");
                    bool isChecked1 = cb1.GetCheckedState(i);
                    bool isChecked2 = cb2.GetCheckedState(i);
                    // A passed joint is dated now, and through the report item's HotProessTrustId
                    // the matching HJGL_CH_HotProessResult for the same joint is also set OK and
                    // updated.
                    if (isChecked1)
                    {
                        result.IsOK = true;
                        result.ResultDate = System.DateTime.Now;
                        Model.HJGL_CH_HardTestReportItem hardTestReportItem = reportItems.Where(x => x.HardTestReportId == result.HardTestReportId && x.JOT_ID == result.JOT_ID).FirstOrDefault();

                        if (hardTestReportItem != null)
                        {
                            Model.HJGL_CH_HotProessResult hotProess = proessResult.Where(x => x.HotProessTrustId == hardTestReportItem.HotProessTrustId && x.JOT_ID == result.JOT_ID).FirstOrDefault();
                            if (hotProess != null)
                            {
                                hotProess.IsOK = true;
                                BLL.HJGL_CH_HotProessResultService.UpdateHotProessResult(hotProess);
                                Model.HJGL_PW_JointInfo jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(hotProess.JOT_ID);
                                if (jointInfo != null)
                                {
                                    if (jointInfo.HotProessResultOK == null)
                                    {
                                        BLL.HJGL_PW_JointInfoService.WriteBackHardTestResultOKAndDate(jointInfo.JOT_ID, true);
                                    }
                                }
                            }
                        }
                        // Hardness OK is written back for every passed joint, whether or not a
                        // report item or hot process result was found.
                        BLL.HJGL_PW_JointInfoService.WriteBackHardTestResultOKAndDate(result.JOT_ID, true);
                    }
                    // If both boxes were ticked this later branch wins, storing IsOK false after
                    // the true write-back; Grid1_RowCommand keeps the two exclusive while editing.
                    if (isChecked2)
                    {
                        result.IsOK = false;
                        result.ResultDate = System.DateTime.Now;
                        BLL.HJGL_PW_JointInfoService.WriteBackHardTestResultOKAndDate(result.JOT_ID, false);
                    }
                    // CannotCheck is set only when ticked and is otherwise left unset. A row with
                    // neither box ticked is still saved with IsOK unset, so BindNodes does not
                    // count it as fed back.
                    CheckBoxField cbCannotCheck = (CheckBoxField)this.Grid1.FindColumn("CannotCheck");
                    bool isChecked = cbCannotCheck.GetCheckedState(i);
                    if (isChecked)
                    {
                        result.CannotCheck = true;
                    }
                    result.Remark = valuesItem.Value<string>("Remark");
                    // One new result record is added per merged row, replacing the one deleted
                    // above.
                    BLL.HJGL_CH_HardTestResultService.AddHardTestResult(result);

                }
                this.ShowNotify("提交成功！", MessageBoxIcon.Success);
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出检测结果反馈表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Buffered output is cleared so only the table is sent, and Response.End stops the
            // page after writing so nothing else follows it.
            Response.ClearContent();

            string filename = Funs.GetNewFileName();
            // The name is "硬度检验结果反馈" plus GetNewFileName's value, URL-encoded as UTF-8 so the
            // Chinese text survives in the header, with ".xls" appended after encoding.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("硬度检验结果反馈" + filename, System.Text.Encoding.UTF8) + ".xls");
            // An HTML table sent with an Excel content type, plus the UTF-8 meta tag written by
            // GetGridTableHtml, lets Excel open the download as a sheet.
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            Response.End();
        }

        /// <summary>
        /// 生成Html
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" " +
                "style=\"border-collapse:collapse;\">");
            #region 表头
            sb.Append("<tr>");
            // Rebinding with PageSize 10000 on page 0 makes the export cover up to 10000 rows
            // instead of only the visible page, with BindGrid's result overlay applied.
            Grid1.PageSize = 10000;
            Grid1.PageIndex = 0;
            this.BindGrid();
            // Hidden columns are skipped in both the header and body loops so that cells line up
            // under their headers.
            foreach (GridColumn column in grid.Columns)
            {
                // 跳过隐藏的列
                if (column.Hidden)
                {
                    continue;
                }
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");
            #endregion

            #region 表格内容            
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");

                foreach (GridColumn column in grid.Columns)
                {
                    // 跳过隐藏的列
                    if (column.Hidden)
                    {
                        continue;
                    }
                    // 取出文本数据
                    string text = row.Values[column.ColumnIndex].ToString();
                    // The row-number column is a template, so its text is read from the row's
                    // labNumber label instead of the row values.
                    if (column.ColumnID == "tfNumber")
                    {
                        System.Web.UI.WebControls.Label states = row.FindControl("labNumber") as System.Web.UI.WebControls.Label;
                        text = states.Text;
                    }
                    //输出Grid控件表格行CheckBoxField列的值
                    if (text == "True")
                    {
                        text = "√";
                    }
                    if (text == "False")
                    {
                        text = "";
                    }
                     
                    sb.AppendFormat("<td>{0}</td>", text);
                }
                sb.Append("</tr>");
            }
            #endregion

            sb.Append("</table>");

            return sb.ToString();
        }
        #endregion


    }
}
