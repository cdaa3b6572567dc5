/*
 * Lists welds of a user's projects that have hardness test items not yet tied to a report, lets
 * the user edit their three hardness readings, and groups selected rows into hardness test
 * reports. The project tree drives everything: clicking a project fills the ISO dropdown and binds
 * the grid, and BindGrid is the shared refresh used after paging, sorting, editing, saving and
 * generating. Each grid row carries four data keys: three item ids at positions 0 to 2 and the
 * weld id at position 3. Saving writes readings and a check date back to the items, while
 * generating also creates report headers and links the items to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using Newtonsoft.Json.Linq;
using Model;
using System.Data.SqlClient;
using System.Data;

namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HardReportSet : PageBase
    {
        #region 定义项
        /// <summary>
        /// Kept in ViewState so it survives postbacks; it is created empty on the first GET, and
        /// BindGrid appends "itemOneId,itemTwoId" pairs for the rows selected at each rebind.
        /// </summary>
        public List<string> SelectList
        {
            get
            {
                return (List<string>)ViewState["SelectList"];
            }
            set
            {
                ViewState["SelectList"] = value;
            }
        }
        #endregion

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Must be initialised here, because BindGrid calls Add on it and would fail on a
                // null list.
                this.SelectList = new List<string>();
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // The same user-project query feeds InitTreeMenu, so the dropdown and the tree
                // start from the same set of projects.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId,"1");
                this.drpProjectId.DataBind();
                // Adds the please-select entry, whose value the code later compares against the
                // string "null".
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);

                this.drpIsoNo.DataTextField = "ISO_IsoNo";
                this.drpIsoNo.DataValueField = "ISO_ID";
                BLL.Funs.FineUIPleaseSelect(this.drpIsoNo);

                // The tree is built only on the first load; later rebuilds come from the project
                // dropdown's change event.
                this.InitTreeMenu();
            }
        }
        /// <summary>
        /// 初始化树
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first lets this method be called again without duplicating nodes.
            this.tvControlItem.Nodes.Clear();
            // 树控件显示父节点
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            List<Model.Base_Project> pdList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // Filters only when the dropdown holds a real choice: more than one selected value, or
            // exactly one that is not the "null" placeholder; otherwise every project of the user
            // is shown.
            if (drpProjectId.SelectedValueArray.Length > 1 || (drpProjectId.SelectedValueArray.Length == 1 && this.drpProjectId.SelectedValue != "null"))
            {
                pdList = pdList.Where(x => drpProjectId.SelectedValueArray.Contains(x.ProjectId)).ToList();
            }
            // Finds projects that still have shown hardness items with no report attached; these
            // are the projects highlighted in the tree.
            string strSql = @"SELECT DISTINCT JointInfo.ProjectId
                              FROM dbo.HJGL_PW_JointInfo AS JointInfo 
                              LEFT JOIN dbo.HJGL_CH_HardTestReportItem AS ReportItem ON JointInfo.JOT_ID = ReportItem.JOT_ID
                              WHERE ReportItem.IsShow=1 AND ReportItem.HardTestReportId IS NULL";
            DataTable table = SQLHelper.GetDataTableRunText(strSql, null);

            foreach (var item in pdList)
            {
                TreeNode tn = new TreeNode();
                // A project found in that result is drawn in red, so a project with pending items
                // stands out, for example "P01" becomes a red "P01" while projects with nothing
                // pending keep plain text.
                if (table.Select("ProjectId='" + item.ProjectId + "'").Count() > 0)
                {
                    tn.Text = "<font color='#FF7575'>" + item.ProjectCode + "</font>";
                }
                else
                {
                    tn.Text = item.ProjectCode;
                }
                // 必须要有NodeID，这是树展开的依据
                tn.NodeID = item.ProjectId;
                tn.ToolTip = item.ProjectName;
                // 节点的中文名
                tn.CommandName = "项目名称";
                // 是否可点击
                tn.EnableClickEvent = true;
                // 添加到父节点的子节点集合中
                rootNode.Nodes.Add(tn);
            }
        }
        /// <summary>
        /// 项目下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree so that it reflects the new project filter.
            this.InitTreeMenu();
        }

        protected void btnGenerating_Click(object sender, EventArgs e)
        {
            // Generation needs the "生成" button right on this menu for the current user's login
            // project; without it only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "9C585A87-0D10-45E0-88F0-72B831C0C70A", "生成"))
            {
                // Selected indexes refer to rows of the current grid page, matched below against
                // each merged row's "index".
                int[] rowList = Grid1.SelectedRowIndexArray;
                int count = 0;
                int flag = 0;
                var rows = Grid1.GetMergedData();
                string JOT_ID = string.Empty;
                string HardTestReportId = string.Empty;
                string HardTestReportItemOneId = string.Empty;
                string HardTestReportItemTwoId = string.Empty;
                string HardTestReportItemThreeId = string.Empty;
                string ISO_ID = string.Empty;
                string STE_Code = string.Empty;
                List<string> materialS = new List<string>();
                // First pass: gathers the material code of every selected row so that mixed
                // materials can be rejected before anything is written.
                foreach (JObject mergedRow in rows)
                {
                    JObject values = mergedRow.Value<JObject>("values");
                    int index = mergedRow.Value<int>("index");
                    if (Array.IndexOf(rowList, index) > -1)
                    {
                        materialS.Add(values.Value<string>("STE_Code").ToString());

                    }
                }
                // Two selected welds with codes "A" and "B" give a distinct count of 2 and abort
                // the whole action; one selected weld, or none, passes.
                if (materialS.Distinct().Count() >1)
                {
                    ShowNotify("必须是相同材质的焊缝才能生成报告！", MessageBoxIcon.Warning);
                    return;
                }
                // Second pass: walks rows in grid order, starting a new report whenever the ISO
                // changes from the previous selected row, so rows of one ISO that are not adjacent
                // end up in separate reports.
                foreach (JObject mergedRow in rows)
                {


                    string status = mergedRow.Value<string>("status");
                    JObject values = mergedRow.Value<JObject>("values");
                    int index = mergedRow.Value<int>("index");
                    if (Array.IndexOf(rowList, index) > -1)
                    {
                        // Key 3 is the weld id and keys 0 to 2 are the three hardness item ids of
                        // that weld.
                        JOT_ID = (Grid1.DataKeys[index][3]).ToString();
                        HardTestReportItemOneId = (Grid1.DataKeys[index][0]).ToString();
                        HardTestReportItemTwoId = (Grid1.DataKeys[index][1]).ToString();
                        HardTestReportItemThreeId = (Grid1.DataKeys[index][2]).ToString();
                        Model.HJGL_PW_JointInfo jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(JOT_ID);
                        Model.HJGL_PW_IsoInfo isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(jointInfo.ISO_ID);
                        // A different ISO from the previous selected row ends the current report
                        // and begins another; the first selected row always takes this branch
                        // because ISO_ID starts empty.
                        if (ISO_ID != jointInfo.ISO_ID)
                        {
                            flag = 0;
                            // Closes the previous report, when the lookup finds one, by writing
                            // its state and the number of rows counted for it.
                            var hotReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(HardTestReportId);
                            if (hotReport != null)
                            {

                                hotReport.HotProessState = "消应力热处理";
                                hotReport.TestCount = count;
                                BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(hotReport);
                            }

                            // Restarts the row count at 1 because the current row is the first of
                            // the new report.
                            count = 0;
                            count++;
                            ISO_ID = jointInfo.ISO_ID;
                            // The new id is kept in HardTestReportId so that the following rows
                            // and the final update after the loop refer to this report.
                            HardTestReportId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReport));
                            Model.HJGL_CH_HardTestReport newHardTestReport = new Model.HJGL_CH_HardTestReport();
                            newHardTestReport.HardTestReportId = HardTestReportId;
                            // The report code comes from a stored procedure that issues the next
                            // code per project, using the project code plus "-" as prefix.
                            newHardTestReport.HardTestReportCode = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.HJGL_CH_HardTestReport", "HardTestReportCode", jointInfo.ProjectId, BLL.Base_ProjectService.GetProjectCode(jointInfo.ProjectId) + "-");

                            newHardTestReport.ProjectId = jointInfo.ProjectId;
                            newHardTestReport.ISO_ID = isoInfo.ISO_ID;
                            newHardTestReport.TestDate = System.DateTime.Now;
                            newHardTestReport.TrustUnitId = isoInfo.BSU_ID;
                            newHardTestReport.TestStandard = "GB/T17394.1-2014";
                            newHardTestReport.STE_ID = isoInfo.STE_ID;
                            // Setting "6" of the project supplies the test equipment id; when the
                            // setting or the equipment is missing, those report fields stay unset.
                            var temSet = BLL.Project_SysSetService.GetSysSetBySetId("6", jointInfo.ProjectId);
                            if (temSet != null)
                            {
                                newHardTestReport.EquipmentId = temSet.SetValue;
                                var node = BLL.HJGL_EquipmentService.GetEquipmentById(temSet.SetValue);
                                if (node != null)
                                {
                                    newHardTestReport.InstrumentType = node.EquipmentName;
                                }
                            }
                            // This provisional name is replaced after the loop, but only for the
                            // last report created.
                            newHardTestReport.ReportName = newHardTestReport.HardTestReportCode + "-" + isoInfo.ISO_IsoNo;
                            
                            newHardTestReport.ContractUnit = "示例建设公司";
                            newHardTestReport.TestMethod = "里氏硬度";
                            newHardTestReport.FileType = "R";
                            BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReport(newHardTestReport);
                        }
                        else
                        {
                            // Same ISO as the previous selected row, so the row is counted towards
                            // the open report.
                            count++;
                        }
                        // Despite its name, STE_Code here holds the last weld id seen, and flag is
                        // raised once per new weld.
                        if (STE_Code != JOT_ID)
                        {
                            STE_Code = JOT_ID;
                            flag++;
                        }
                        // All three items of the weld get the current report id, their own reading
                        // column, the shared remark and the same flag value.
                        Model.HJGL_CH_HardTestReportItem itemOne = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportItemByID(HardTestReportItemOneId);
                        itemOne.HardTestReportId = HardTestReportId;
                        itemOne.HardNessValue = BLL.Funs.GetNewInt(values.Value<string>("HardNessValue1"));
                        itemOne.Remark = values.Value<string>("Remark");
                        itemOne.Flag = flag;
                        BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReportItem(itemOne);

                        Model.HJGL_CH_HardTestReportItem itemTwo = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportItemByID(HardTestReportItemTwoId);
                        itemTwo.HardTestReportId = HardTestReportId;
                        itemTwo.HardNessValue = BLL.Funs.GetNewInt(values.Value<string>("HardNessValue2"));
                        itemTwo.Remark = values.Value<string>("Remark");
                        itemTwo.Flag = flag;
                        BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReportItem(itemTwo);

                        Model.HJGL_CH_HardTestReportItem itemThree = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportItemByID(HardTestReportItemThreeId);
                        itemThree.HardTestReportId = HardTestReportId;
                        itemThree.HardNessValue = BLL.Funs.GetNewInt(values.Value<string>("HardNessValue3"));
                        itemThree.Remark = values.Value<string>("Remark");
                        itemThree.Flag = flag;
                        BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReportItem(itemThree);
                        // The flag cycles 1, 2, 3 across consecutive welds: welds A, B, C get 1,
                        // 2, 3 and a fourth weld D gets 1 again; a change of ISO also resets it.
                        if (flag == 3)
                        {
                            flag = 0;
                        }


                    }


                }
                // After the loop the last report still needs its state and count, since only
                // earlier reports were closed inside the loop.
                var report = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(HardTestReportId);
                if (report != null)
                {

                    report.HotProessState = "消应力热处理";
                    report.TestCount = count;
                    var isoNo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(report.ISO_ID);
                    if (isoNo != null)
                    {
                        // The report name is drawn from the same numbering procedure, with
                        // "projectCode-IsoNo-" as prefix.
                        report.ReportName = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.HJGL_CH_HardTestReport", "ReportName", isoNo.ProjectId, BLL.Base_ProjectService.GetProjectCode(isoNo.ProjectId) + "-" + isoNo.ISO_IsoNo + "-");

                    }
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(report);
                }
                // Reached even when no rows were selected; the log entry and success message do
                // not depend on how many reports were made.
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "生成硬度检测报告！");
                ShowNotify("成功生成硬度检测报告！", MessageBoxIcon.Success);
                // Rebinding drops the linked items from the grid, because its query keeps only
                // items with no report id.
                BindGrid();
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 树菜单
        /// <summary>
        /// 树节点点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Loads the ISOs of the clicked project into the ISO dropdown, using the tree's
            // selected node id as the project id.
            var q = BLL.Funs.DB.HJGL_PW_IsoInfo.Where(x => x.ProjectId == tvControlItem.SelectedNodeID);
            var getData = from x in q
                          select new
                          {
                              x.ISO_ID,
                              x.ISO_IsoNo,
                          };
            // Old items are cleared first so that ISOs from a previously clicked project do not
            // remain.
            this.drpIsoNo.Items.Clear();
            this.drpIsoNo.DataSource = getData.Distinct();
            this.drpIsoNo.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpIsoNo);
            // Resets the filter to the placeholder so that the grid shows every ISO of the new
            // project.
            drpIsoNo.SelectedValue = "null";
            this.BindGrid();
        }
        #endregion

        #region 编辑后询问是否保存
        /// <summary>
        /// 编辑后询问是否保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 绑定列表

        private void BindGrid()
        {
            // Records the keys of the rows selected before the rebind, since rebinding replaces
            // the page's rows.
            int[] rowList = Grid1.SelectedRowIndexArray;
            foreach (int x in rowList)
            {
                SelectList.Add(Grid1.DataKeys[x][0]?.ToString() + "," + Grid1.DataKeys[x][1]?.ToString());
            }
            // Shows only items of the project selected in the tree that are not yet in a report.
            string strSql = @"select * from dbo.HJGL_View_CH_HardTestReportItemSet Item
                               where Item.ProjectId=@ProjectId and HardTestReportId is null ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            // The ISO filter is added only when a real ISO is chosen, and is passed as a parameter
            // like the project id.
            if (drpIsoNo.SelectedValue != "null")
            {
                strSql += " AND Item.ISO_ID = @IsoId";
                listStr.Add(new SqlParameter("@IsoId", this.drpIsoNo.SelectedValue));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is set to the full row count before paging so that the pager can compute
            // its page count; GetPagedDataTable then cuts out the current page.
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 每页记录数下拉选择事件 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size has to be set before rebinding, or the old size would be used for
            // the cut.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 保存选中的数据
        /// <summary>
        /// 保存选中的数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // A check date is required because it is stamped on every saved item.
            if (!string.IsNullOrEmpty(txtCheckDate.Text))
            {
                // Only rows edited on the client are returned, so unedited rows are left
                // untouched.
                JArray mergedData = Grid1.GetModifiedData();
                string JOT_ID = string.Empty;
                string HardTestReportItemOneId = string.Empty;
                string HardTestReportItemTwoId = string.Empty;
                string HardTestReportItemThreeId = string.Empty;
                string STE_ID = string.Empty;
                string LDSTE_ID = string.Empty;
                string GXMaterial = string.Empty;
                string strsql = string.Empty;
                foreach (JObject mergedRow in mergedData)
                {
                    string status = mergedRow.Value<string>("status");
                    JObject values = mergedRow.Value<JObject>("values");
                    int index = mergedRow.Value<int>("index");
                    // Key 3 holds the weld id; keys 0 to 2 may be null, in which case the item id
                    // passed to the lookup is null.
                    JOT_ID = (Grid1.DataKeys[index][3]).ToString();
                    HardTestReportItemOneId = Grid1.DataKeys[index][0] == null ? null : Grid1.DataKeys[index][0].ToString();
                    HardTestReportItemTwoId = Grid1.DataKeys[index][1] == null ? null : Grid1.DataKeys[index][1].ToString();
                    HardTestReportItemThreeId = Grid1.DataKeys[index][2] == null ? null : Grid1.DataKeys[index][2].ToString();
                    Model.HJGL_PW_JointInfo jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(JOT_ID);
                    // Loaded as in generation but unused afterwards here, apart from requiring
                    // that the weld is found.
                    Model.HJGL_PW_IsoInfo isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(jointInfo.ISO_ID);

                    // Each of the three items takes its own reading column, the shared remark and
                    // the date; unlike generation, no report id or flag is changed.
                    Model.HJGL_CH_HardTestReportItem itemOne = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportItemByID(HardTestReportItemOneId);

                    itemOne.HardNessValue = BLL.Funs.GetNewInt(values.Value<string>("HardNessValue1"));
                    itemOne.Remark = values.Value<string>("Remark") == null ? null : values.Value<string>("Remark").ToString();
                    // Convert.ToDateTime throws on text that is not a valid date, so the loop
                    // stops at the first item it reaches.
                    itemOne.CheckDate = System.Convert.ToDateTime(txtCheckDate.Text);
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReportItem(itemOne);
                    Model.HJGL_CH_HardTestReportItem itemTwo = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportItemByID(HardTestReportItemTwoId);
                    itemTwo.HardNessValue = BLL.Funs.GetNewInt(values.Value<string>("HardNessValue2"));
                    itemTwo.Remark = values.Value<string>("Remark") == null ? null : values.Value<string>("Remark").ToString();
                    itemTwo.CheckDate = System.Convert.ToDateTime(txtCheckDate.Text);
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReportItem(itemTwo);
                    Model.HJGL_CH_HardTestReportItem itemThree = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportItemByID(HardTestReportItemThreeId);
                    itemThree.HardNessValue = BLL.Funs.GetNewInt(values.Value<string>("HardNessValue3"));
                    itemThree.Remark = values.Value<string>("Remark") == null ? null : values.Value<string>("Remark").ToString();
                    itemThree.CheckDate = System.Convert.ToDateTime(txtCheckDate.Text);
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReportItem(itemThree);
                }
                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // Rebinding shows the saved values, and the rows stay listed because they still
                // have no report.
                BindGrid();
            }
            else
            {
                ShowNotify("请选择检测日期！", MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
