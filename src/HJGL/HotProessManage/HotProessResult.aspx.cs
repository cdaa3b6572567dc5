/*
 * Runs a FineUI page for reviewing and submitting heat-treatment results. On first load it fills
 * the process-type and project dropdowns, builds the project tree and binds the grid. Tree clicks,
 * the search box, paging, sorting and page-size changes all end in BindGrid, which builds a
 * parameterised query on the result view from the current filters, pages it, and sets each visible
 * row's two checkboxes from the stored result record. Checking a hard-test box saves that row at
 * once. The save button walks the grid's changed rows, stores each result's curve number, remark,
 * hard-test and pass flags, and for process types "4" or "5" writes the pass state back to the
 * joint.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.HotProessManage
{
    public partial class HotProessResult : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // Dropdowns, tree and grid are built only on the first request; later postbacks keep
            // their state and are handled by the event methods below.
            if (!IsPostBack)
            {
                // Keeps the page-size selector showing the grid's configured page size, so
                // ddlPageSize_SelectedIndexChanged starts from the same value.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                //绑定下拉项目
                List<Model.HandleStep> getProqTypes = new List<Model.HandleStep>(); ;
                // The empty list created on the line above is replaced by the service result.
                getProqTypes = BLL.HJGL_PW_JointInfoService.GetProessTypes();
                drpProessTypes.DataTextField = "Name";
                drpProessTypes.DataValueField = "Id";
                drpProessTypes.DataSource = getProqTypes;
                drpProessTypes.DataBind();
                // BindGrid treats the selected value "null" as no process-type filter.
                Funs.FineUIPleaseSelect(drpProessTypes);

                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // Passes the same user and "1" arguments that InitTreeMenu and BindGrid use, so
                // the dropdown, tree and grid work from one project set.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);
                // Preselecting the login project makes InitTreeMenu, called next, narrow the tree
                // to that single project.
                this.drpProjectId.SelectedValue = this.CurrUser.LoginProjectId;
                // 绑定表格树
                this.InitTreeMenu();
                // If that node exists, it carries CommandName "项目名称", so the first BindGrid takes
                // the single-project branch.
                this.tvHotProessTrust.SelectedNodeID = this.CurrUser.LoginProjectId;
                // 绑定表格
                BindGrid();
            }
        }
        /// <summary>
        /// 项目下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the tree is rebuilt; the grid keeps its rows until a node is clicked or another
            // filter rebinds it.
            this.InitTreeMenu();
        }
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Builds the SQL text and its parameter list step by step from the tree selection,
            // process type, search text and pass filter, runs it, then applies column filters and
            // paging before binding.
            string strSql = string.Empty;
            List<System.Data.SqlClient.SqlParameter> listStr = new List<System.Data.SqlClient.SqlParameter>();
            string strOnProjectIds = BLL.Base_ProjectService.GetStrOnProjectIds(this.CurrUser.UserId, "1");//获取当前用户下状态为实施的项目信息
            // A clicked project node filters by its exact ProjectId; the root node "0" or no
            // selection falls through to the all-projects branch.
            if (tvHotProessTrust.SelectedNode != null && tvHotProessTrust.SelectedNode.CommandName == "项目名称")
            {
                strSql = @"SELECT *  FROM dbo.HJGL_View_CH_HotProessResult AS Result WHERE Result.ProjectId= @ProjectId ";
                listStr.Add(new System.Data.SqlClient.SqlParameter("@ProjectId", this.tvHotProessTrust.SelectedNodeID));
            }
            else  //全部
            {
                // CHARINDEX keeps every row whose ProjectId occurs inside the id string returned
                // by GetStrOnProjectIds, so all of the user's projects are covered by a single
                // parameter.
                strSql = @"SELECT *  FROM dbo.HJGL_View_CH_HotProessResult AS Result  WHERE CHARINDEX(Result.ProjectId,@ProjectId)>0 ";
                listStr.Add(new System.Data.SqlClient.SqlParameter("@ProjectId", strOnProjectIds));
            }
            if (this.drpProessTypes.SelectedValue != "null")
            {
                strSql += " and Result.ProessTypes=@ProessTypes ";
                listStr.Add(new System.Data.SqlClient.SqlParameter("@ProessTypes", this.drpProessTypes.SelectedValue));
            }
            if (!string.IsNullOrEmpty(txtSearchNo.Text.Trim()))
            {
                strSql += " AND RecordChartNo like @RecordChartNo";
                // The text is wrapped in % for a contains match, e.g. "12" matches "A-123".
                listStr.Add(new System.Data.SqlClient.SqlParameter("@RecordChartNo", "%" + txtSearchNo.Text.Trim() + "%"));
            }
            // "1" keeps passed rows and "0" keeps rows whose IsOK is null; any other value adds no
            // condition, and only then do rows with IsOK false appear.
            if (rblIsOK.SelectedValue == "1")
            {
                strSql += " AND IsOK=1";
            }
            else if (rblIsOK.SelectedValue == "0")
            {
                strSql += " AND IsOK is null";
            }
            System.Data.SqlClient.SqlParameter[] parameter = listStr.ToArray();

            System.Data.DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount comes from the full query result before the grid's column filters, so
            // the pager counts every row the SQL returned.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            // Only the current page is bound, so Grid1.Rows[i] and Grid1.DataKeys[i] below refer
            // to rows on this page.
            System.Data.DataTable newtb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource =newtb;
            Grid1.DataBind();
            // Each visible row reloads its result record, one lookup per row, to set the
            // checkboxes.
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                var item = BLL.HJGL_CH_HotProessResultService.GetHotProessResultByID(Grid1.DataKeys[i][0].ToString());
                if (item != null)
                {
                    System.Web.UI.WebControls.CheckBox cbIsNeedHardTest = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[i].FindControl("cbIsNeedHardTest");
                    // The hard-test box shows only when ProessTypes contains "4" and column 5 of
                    // the row is non-empty. Contains also matches a value such as "2,4", whereas
                    // the write-back checks below compare for equality with "4" or "5".
                    if (item.ProessTypes.Contains("4") && !string.IsNullOrEmpty(((object[])Grid1.Rows[i].Values)[5].ToString()))
                    {
                        cbIsNeedHardTest.Visible = true;
                    }
                    else
                    {
                        cbIsNeedHardTest.Visible = false;
                    }
                    // These lines only ever tick the boxes; nothing here unticks them.
                    if (item.IsNeedHardTest == true)
                    {
                        cbIsNeedHardTest.Checked = true;
                    }
                    System.Web.UI.WebControls.CheckBox cbIsOK = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[i].FindControl("cbIsOK");
                    if (item.IsOK == true)
                    {
                        cbIsOK.Checked = true;
                    }
                }
            }
        }

        protected void cbIsNeedHardTest_OnCheckedChanged(object sender, EventArgs e)
        {
            // The sender is matched to its row by comparing ClientID with each row's hard-test
            // checkbox.
            System.Web.UI.WebControls.CheckBox cb = sender as System.Web.UI.WebControls.CheckBox;
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                System.Web.UI.WebControls.CheckBox cbIsNeedHardTest = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[i].FindControl("cbIsNeedHardTest");
                if (cb.ClientID == cbIsNeedHardTest.ClientID)
                {
                    // Only a tick is saved here; an untick is handled in btnSave_Click, which
                    // clears the flag and may delete the hard-test report.
                    if (cb.Checked) //需要硬度检验
                    {
                        var item = BLL.HJGL_CH_HotProessResultService.GetHotProessResultByID(Grid1.DataKeys[i][0].ToString());
                        item.IsNeedHardTest = true;
                        // Requiring a hard test also marks the result as passed and stamps
                        // ResultDate only if it is empty, so an earlier date is kept.
                        item.IsOK = true;
                        if (!item.ResultDate.HasValue)
                        {
                            item.ResultDate = DateTime.Now;
                        }
                        BLL.HJGL_CH_HotProessResultService.UpdateHotProessResult(item);
                        // Only results whose type is exactly "4" or "5" push the pass state and
                        // date back to the joint.
                        if (item.ProessTypes == "4" || item.ProessTypes == "5")
                        {
                            BLL.HJGL_PW_JointInfoService.WriteBackHotProessResultOKAndDate(item.JOT_ID, true);
                        }

                        // Rebinding reloads the checkboxes from the record just saved.
                        BindGrid();
                    }
                }
            }
        }

        /// <summary>
        /// 回车事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Pressing Enter in the search box rebinds with the new text; the tree is left as it
            // is.
            this.BindGrid();
        }


        /// <summary>
        /// 初始化树
        /// </summary>
        private void InitTreeMenu()
        {
            // Rebuilds the tree from scratch. The root node "0" has no CommandName, so when it is
            // selected BindGrid shows all of the user's projects.
            this.tvHotProessTrust.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            rootNode.EnableClickEvent = true;
            this.tvHotProessTrust.Nodes.Add(rootNode);
            var getDepts = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // Filters only when a real project is chosen. For example, a single selection of
            // "null" has length 1 and value "null", so no filter is applied and every project is
            // listed.
            if (this.drpProjectId.SelectedValueArray.Length > 1 || (this.drpProjectId.SelectedValueArray.Length == 1 && this.drpProjectId.SelectedValue != "null"))
            {
                getDepts = getDepts.Where(x => this.drpProjectId.SelectedValueArray.Contains(x.ProjectId)).ToList();
            }
            foreach (var dept in getDepts)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = dept.ProjectCode;
                newNode.NodeID = dept.ProjectId;
                newNode.Expanded = true;
                newNode.ToolTip = dept.ProjectName;
                // BindGrid uses this CommandName to recognise a project node.
                newNode.CommandName = "项目名称";
                newNode.EnableClickEvent = true;
                rootNode.Nodes.Add(newNode);
            }
        }

        /// <summary>
        /// 树更改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree, then rebinds the grid with the current selection.
            this.InitTreeMenu();
            this.BindGrid();
        }

        /// <summary>
        /// 树节点选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvHotProessTrust_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Clears the grid before binding it again for the newly selected node.
            this.Grid1.DataSource = null;
            this.Grid1.DataBind();
            this.BindGrid();
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 分页显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index must be set before BindGrid, because the paging in BindGrid uses
            // the grid's current page.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Stores the sort direction and field on the grid, then rebinds.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes the page size and rebinds; the current page index is left unchanged.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 查看
        protected void btnView_Click(object sender, EventArgs e)
        {
        }
        #endregion


        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Submitting requires the "提交" button right for a fixed menu id in the login project;
            // without it the user gets a warning and nothing is saved.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C13DBFD6-FC8C-4E20-83D6-B9882AD76BB2", "提交"))
            {
                string JOT_ID = string.Empty;
                int TestCount = 0;
                int IsOkCount = 0;
                string IsNeedHardTest = string.Empty;
                string CH_HardTestReportID = string.Empty;
                List<string> HotProessStates = new List<string>();
                string HotProessState = string.Empty;
                // GetMergedData returns the rows changed on the client, each with its status,
                // edited values and row index on the current page.
                JArray mergedData = Grid1.GetMergedData();
                foreach (JObject values in mergedData)
                {
                    string status = values.Value<string>("status");
                    JObject item = values.Value<JObject>("values");
                    int rowIndex = values.Value<int>("index");
                    var result = BLL.HJGL_CH_HotProessResultService.GetHotProessResultByID(Grid1.DataKeys[rowIndex][0].ToString());
                    // The curve number is read from column 5 of the bound row, the same column
                    // that controls whether the hard-test box is shown.
                    result.HotProessCurveNo = ((object[])Grid1.Rows[rowIndex].Values)[5].ToString();

                    System.Web.UI.WebControls.CheckBox cbIsNeedHardTest = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[rowIndex].FindControl("cbIsNeedHardTest");
                    // When the hard-test box is unticked, the linked hard-test report is found by
                    // joint and trust. If that report is marked IsPrintTrust, the flag stays true
                    // and the report is kept; otherwise the report is deleted and the flag is
                    // cleared.
                    if (!cbIsNeedHardTest.Checked)//不需要硬度检验
                    {
                        bool dl = true;
                        JOT_ID = item.Value<string>("JOT_ID").ToString();
                        string HotProessTrustId = item.Value<string>("HotProessTrustId").ToString();
                        var ReportItem = BLL.HJGL_CH_HardTestReportService.GetHardTestReportItemByJotIDAndHotProessTrustId(JOT_ID, HotProessTrustId);
                        if (ReportItem != null)
                        {
                            var itemReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(ReportItem.HardTestReportId);
                            if (itemReport != null)
                            {
                                if (itemReport.IsPrintTrust == true)
                                {
                                    dl = false;
                                    result.IsNeedHardTest = true;
                                }
                            }
                        }
                        if (dl)
                        {
                            if (ReportItem != null)
                            {
                                string testId = ReportItem.HardTestReportId;
                                // The report's items are deleted before the report itself.
                                BLL.HJGL_CH_HardTestReportService.DeleteCH_HardTestReportItemByCH_HardTestReportID(testId);
                                BLL.HJGL_CH_HardTestReportService.DeleteCH_HardTestReportByCH_HardTestReportID(testId);
                            }
                            result.IsNeedHardTest = false;
                        }
                    }
                    result.Remark = item.Value<string>("Remark");

                    System.Web.UI.WebControls.CheckBox cbIsOK = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[rowIndex].FindControl("cbIsOK");
                    // A ticked pass box sets IsOK true and fills ResultDate only if it is empty.
                    // An unticked box sets IsOK to null rather than false, which is the state the
                    // "0" filter in BindGrid looks for.
                    if (cbIsOK.Checked)
                    {
                        result.IsOK = true;
                        if (!result.ResultDate.HasValue)
                        {
                            result.ResultDate = DateTime.Now;
                        }
                        if (result.ProessTypes == "4" || result.ProessTypes == "5")
                        {
                            BLL.HJGL_PW_JointInfoService.WriteBackHotProessResultOKAndDate(result.JOT_ID, true);
                        }
                    }
                    else
                    {
                        result.IsOK = null;
                        if (result.ProessTypes == "4" || result.ProessTypes == "5")
                        {
                            BLL.HJGL_PW_JointInfoService.WriteBackHotProessResultOKAndDate(result.JOT_ID, null);
                        }
                    }
                    // Each changed row is saved on its own, after its flags and remark are set.
                    BLL.HJGL_CH_HotProessResultService.UpdateHotProessResult(result);
                }
                #region  计算热处理报告表里面的统计数据
                var CH_HardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(CH_HardTestReportID);
                if (CH_HardTestReport != null)
                {
                    HotProessStates = HotProessStates.Distinct().ToList();
                    foreach (string hps in HotProessStates)
                    {
                        HotProessState = HotProessState + hps + ",";
                    }
                    HotProessState = HotProessState.Substring(0, HotProessState.LastIndexOf(","));
                    CH_HardTestReport.HotProessState = HotProessState;
                    CH_HardTestReport.TestCount = TestCount;
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(CH_HardTestReport);
                }
                #endregion
                ShowNotify("提交成功！", MessageBoxIcon.Success);
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// Grid template helper: returns an empty string for null, otherwise the display text from
        /// the joint service.
        /// </summary>
        protected string ConvertProessTypes(object ProessTypes)
        {
            string proessTypes = string.Empty;
            if (ProessTypes != null)
            {
                proessTypes = HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return proessTypes;
        }

        /// <summary>
        /// Loads the result by id, then takes the first heat-treatment item with the same trust and
        /// joint and returns its RecordChartNo. It returns an empty string if the id, result or
        /// item is missing.
        /// </summary>
        protected string ConvertHotProessCurveNo(object HotProessResultId)
        {
            string HotProessCurveNo = string.Empty;
            if (HotProessResultId != null)
            {
                Model.HJGL_CH_HotProessResult result = BLL.HJGL_CH_HotProessResultService.GetHotProessResultByID(HotProessResultId.ToString());
                if (result != null)
                {
                    var curve = Funs.DB.HJGL_HotProessItem.FirstOrDefault(x => x.HotProessTrustId == result.HotProessTrustId && x.JOT_ID == result.JOT_ID);
                    if (curve != null)
                    {
                        HotProessCurveNo = curve.RecordChartNo;
                    }
                }
            }
            return HotProessCurveNo;
        }
        /// <summary>
        /// Applies only to results whose type contains "4". It follows the result to a hard-test
        /// report item with the same trust and joint, then to a hard-test result with that report
        /// and joint. It returns "是" for true, "否" for false, and an empty string when IsOK is null
        /// or any link is missing.
        /// </summary>
        protected string ConvertHardTestResult(object HotProessResultId)
        {
            string result = string.Empty;
            if (HotProessResultId != null)
            {
                Model.HJGL_CH_HotProessResult item = HJGL_CH_HotProessResultService.GetHotProessResultByID(HotProessResultId.ToString());
                if (item != null && item.ProessTypes.Contains("4"))
                {
                    var hardReportItem = Funs.DB.HJGL_CH_HardTestReportItem.FirstOrDefault(x => x.HotProessTrustId == item.HotProessTrustId && x.JOT_ID == item.JOT_ID);
                    if (hardReportItem != null)
                    {
                        var hardResult = Funs.DB.HJGL_CH_HardTestResult.FirstOrDefault(x => x.HardTestReportId == hardReportItem.HardTestReportId && x.JOT_ID == hardReportItem.JOT_ID);
                        if (hardResult != null)
                        {
                            if (hardResult.IsOK == true)
                            {
                                result = "是";
                            }
                            else if (hardResult.IsOK == false)
                            {
                                result = "否";
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
}
