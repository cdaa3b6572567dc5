/*
 * Shows and saves one hardness test report and its grid of test rows. On first load it fills the
 * steel, entrusting-unit and equipment dropdowns, reads the report header into the form and binds
 * the rows. Each grid row holds three hardness readings. CollectGridJointInfo stores each row as
 * three item records, deleting all of the report's items and re-adding them from the grid's merged
 * data. That is why sorting, saving and row clearing call it first, so grid edits reach the
 * database before anything rebinds or queries it. HardTestReportId and ProjectId live in
 * ViewState, so every postback handler depends on the values set on first load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HardTestReportEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 硬度检测报告Id
        /// </summary>
        public string HardTestReportId
        {
            get
            {
                // ViewState keeps the id across postbacks, so every later event handler works on
                // the report chosen on first load.
                return (string)ViewState["HardTestReportId"];
            }
            set
            {
                ViewState["HardTestReportId"] = value;
            }
        }

        /// <summary>
        /// 项目Id
        /// </summary>
        public string ProjectId
        {
            get
            {
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The report id comes only from the request on the first request; later postbacks
                // read it back from ViewState.
                this.HardTestReportId = Request.Params["HardTestReportId"];
                ddlSTE.DataTextField = "STE_Code";
                ddlSTE.DataValueField = "STE_ID";
                ddlSTE.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                ddlSTE.DataBind();
                BLL.Funs.FineUIPleaseSelect(ddlSTE);

                // ProjectId has to be known before the entrusting units are loaded below, because
                // the unit list is filtered by project. If no report matches, ProjectId stays
                // null.
                var HardTestReport = Funs.DB.HJGL_View_CH_HardTestReport.FirstOrDefault(x => x.HardTestReportId == this.HardTestReportId);
                if (HardTestReport != null)
                {
                    ProjectId = HardTestReport.ProjectId;
                }

                // Only units of the project unit type BLL.Const.ProjectUnitType_4 are offered as
                // entrusting units. A null list leaves the dropdown unbound.
                List<Model.Base_Unit> units = BLL.Base_UnitService.GetUnitsByProjectUnitType(ProjectId, BLL.Const.ProjectUnitType_4);
                if (units != null)
                {
                    drpUnit.DataTextField = "UnitName";
                    drpUnit.DataValueField = "UnitId";
                    drpUnit.DataSource = units;
                    drpUnit.DataBind();
                }

                drpEquipment.DataTextField = "EquipmentName";
                drpEquipment.DataValueField = "EquipmentId";
                drpEquipment.DataSource = BLL.HJGL_EquipmentService.GetEquipmentList();
                drpEquipment.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpEquipment);
                // The dropdowns are bound before PageInfoLoad so that the SelectedValue
                // assignments there can match items that already exist.
                PageInfoLoad();
                BindGrid();

                // Any non-empty "type" parameter opens the page read-only by hiding the save
                // button.
                if (!string.IsNullOrEmpty(Request.Params["type"]))
                {
                    this.btnSave.Hidden = true;
                }
            }
        }
        #endregion

        #region 界面初始化
        /// <summary>
        /// 内容加载
        /// </summary>
        private void PageInfoLoad()
        {
            // The report is read again here because this method also sets the form fields, not
            // just ProjectId.
            var getHardTestReport = Funs.DB.HJGL_View_CH_HardTestReport.FirstOrDefault(x => x.HardTestReportId == this.HardTestReportId);
            if (getHardTestReport != null)
            {
                ProjectId = getHardTestReport.ProjectId;
                this.txtHardTestReportCode.Text = getHardTestReport.HardTestReportCode;
                string execStandardName = string.Empty;
                if (!string.IsNullOrEmpty(getHardTestReport.TrustUnitId))
                {
                    this.drpUnit.SelectedValue = getHardTestReport.TrustUnitId;
                }
                if (!string.IsNullOrEmpty(getHardTestReport.ISO_ID))
                {
                    var getIdo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(getHardTestReport.ISO_ID);
                    if (getIdo != null)
                    {
                        this.txtIsoNo.Text = getIdo.ISO_IsoNo;
                        this.txtIsoNo2.Text = getIdo.ISO_IsoNo;

                        // The steel grade is first taken from the report's ISO record. The
                        // report's own STE_ID below overrides it when that id resolves to a steel.
                        var getSteel = BLL.HJGL_MaterialService.GetSteelBySteID(getIdo.STE_ID);
                        if (getSteel != null)
                        {
                            this.ddlSTE.SelectedValue = getIdo.STE_ID;
                            this.txtMaterialStandard.Text = getSteel.HardQuaStandard;
                        }

                        // Because this runs second, a report with its own valid STE_ID wins. For
                        // example, ISO steel A and report steel B select B and use B's
                        // HardQuaStandard.
                        var getSteel2 = BLL.HJGL_MaterialService.GetSteelBySteID(getHardTestReport.STE_ID);
                        if (getSteel2 != null)
                        {
                            this.ddlSTE.SelectedValue = getHardTestReport.STE_ID;
                            this.txtMaterialStandard.Text = getSteel2.HardQuaStandard;
                        }

                        if (!string.IsNullOrEmpty(getIdo.ISO_Executive))
                        {
                            var getExecStandard = BLL.HJGL_ExecStandardService.GetExecStandardById(getIdo.ISO_Executive);
                            if (getExecStandard != null)
                            {
                                execStandardName = getExecStandard.ExecStandardName;
                            }
                        }
                    }
                }

                this.txtContractUnit.Text = getHardTestReport.ContractUnit;
                this.txtSurfaceAppearance.Text = getHardTestReport.SurfaceAppearance;
                this.txtTestRate.Text = getHardTestReport.TestRate;
                this.txtHotProessState.Text = getHardTestReport.HotProessState;
                // When the report has no test method stored, a fixed default method text is shown.
                if (!string.IsNullOrEmpty(getHardTestReport.TestMethod))
                {
                    this.txtTestMethod.Text = getHardTestReport.TestMethod;
                }
                else
                {
                    this.txtTestMethod.Text = "里氏硬度";
                }
                this.txtTestStandard.Text = getHardTestReport.TestStandard;
                // A material standard stored on the report replaces the HardQuaStandard copied
                // from the steel above.
                if (!string.IsNullOrEmpty(getHardTestReport.MaterialStandard))
                {
                    this.txtMaterialStandard.Text = getHardTestReport.MaterialStandard;
                }

                if (!string.IsNullOrEmpty(getHardTestReport.EquipmentId))
                {
                    this.drpEquipment.SelectedValue = getHardTestReport.EquipmentId;
                }

                if (getHardTestReport.TestCount.HasValue)
                {
                    this.txtTestCount.Text = getHardTestReport.TestCount.ToString();
                }
                // When the report has no ExecStandard, the name of the ISO's executive standard is
                // shown, or an empty string if none was found.
                if (!string.IsNullOrEmpty(getHardTestReport.ExecStandard))
                {
                    this.txtExecStandard.Text = getHardTestReport.ExecStandard;
                }
                else
                {
                    this.txtExecStandard.Text = execStandardName;
                }
            }
            else
            {
                // With no matching report, all form fields are cleared.
                this.SimpleForm1.Reset();
            }
        }

        protected void ddlSTE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "null" is the value treated as no selection. Choosing nothing, or a grade that can't
            // be found, empties the material standard instead of keeping an old value.
            if (ddlSTE.SelectedValue != "null")
            {
                var getSteel = BLL.HJGL_MaterialService.GetSteelBySteID(ddlSTE.SelectedValue);
                if (getSteel != null)
                {
                    // Picking a grade copies its HardQuaStandard into the material standard field,
                    // so the user can still edit it before saving.
                    this.txtMaterialStandard.Text = getSteel.HardQuaStandard;
                }
                else
                {
                    this.txtMaterialStandard.Text = string.Empty;
                }
            }
            else
            {
                this.txtMaterialStandard.Text = string.Empty;
            }
        }
        #endregion

        #region 获取绑定数据的视图
        /// <summary>
        /// 硬度检测报告明细表格加载
        /// </summary>
        private void BindGrid()
        {
            // Rows are filtered by both project and report. If ProjectId is null, for example
            // because the report was not found, no rows match.
            List<Model.HJGL_View_CH_HardTestReportItem> U_ItemList = Funs.DB.HJGL_View_CH_HardTestReportItem.Where(x => x.ProjectId == this.ProjectId && x.HardTestReportId == HardTestReportId).ToList();
            DataTable source = this.LINQToDataTable(U_ItemList);
            // RecordCount is set from the full list before filtering and paging, so the pager
            // counts every item of the report.
            Grid1.RecordCount = source.Rows.Count;
            source = GetFilteredTable(Grid1.FilteredData, source);

            // Only the current page's slice of the filtered table is bound to the grid.
            DataTable table = GetPagedDataTable(Grid1, source);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Unsaved grid edits are written to the database first, because BindGrid reloads rows
            // from the database and would otherwise drop them.
            this.CollectGridJointInfo();
            BindGrid();
        }
        #endregion

        #region 窗口关闭事件
        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            List<string> ids = BLL.Funs.GetStrListByStr(this.hdItemsString.Text, '|');
            // After the child window closes, the grid is rebuilt from the database and the hidden
            // item string is reset for the next use.
            this.BindGrid();
            this.hdItemsString.Text = string.Empty;
        }
        #endregion

        #region 行点击事件
        /// <summary>
        /// 菜单删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Nothing happens when no row is selected.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                var getItemList = BLL.HJGL_CH_HardTestReportService.GetView_CH_HardTestReportItemByCH_HardTestReportID(this.HardTestReportId);
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The grid's first data key is the item id, which is used to find the matching
                    // view row for that grid line.
                    string rowId = Grid1.DataKeys[rowIndex][0].ToString();
                    Model.HJGL_View_CH_HardTestReportItem q = getItemList.Where(x => x.HardTestReportItemId == rowId).FirstOrDefault();
                    // Deletion stops at the first selected row that has any of its three readings
                    // filled in. Rows handled before it have already been deleted and committed.
                    if (q.HardNessValue1.HasValue || q.HardNessValue2.HasValue || q.HardNessValue3.HasValue)
                    {
                        ShowNotify("硬度检验报告已录入数据，无法删除！", MessageBoxIcon.Warning);
                        return;
                    }
                    // A grid row stands for every stored item with the same joint, test part and
                    // sort index, which covers all three reading records. Deleting by these keys
                    // removes all of them together.
                    Funs.DB.HJGL_CH_HardTestReportItem.DeleteAllOnSubmit(Funs.DB.HJGL_CH_HardTestReportItem.Where(x => x.HardTestReportId == this.HardTestReportId && x.JOT_ID == q.JOT_ID && x.TestPart == q.TestPart && x.SortIndex == q.SortIndex));
                    // Changes are committed once per row, not once for the whole selection.
                    Funs.DB.SubmitChanges();
                }
                BindGrid();
                ShowNotify("操作完成!", MessageBoxIcon.Success);
            }
        }
        #endregion

        #region 按钮事件
        #region 提交事件
        /// <summary>
        /// 保存提交事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The save only runs if the current user holds the submit right for this menu id in
            // the login project.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "DE6F5EC4-28DA-4603-ADC4-ED7BCEAFDEB2", "提交"))
            {
                Model.HJGL_CH_HardTestReport ch_hardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
                if (ch_hardTestReport != null)
                {
                    // The steel grade and material standard checks only apply when the report
                    // exists. Saving then stops before anything is written.
                    if (this.ddlSTE.SelectedValue == "null")
                    {
                        ShowNotify("请选择检件牌号！", MessageBoxIcon.Warning);
                        return;
                    }
                    if (string.IsNullOrEmpty(this.txtMaterialStandard.Text.Trim()))
                    {
                        ShowNotify("被检验材料标准不能为空！", MessageBoxIcon.Warning);
                        return;
                    }
                    // With no entrusting unit or equipment selected, the stored value is kept
                    // rather than cleared.
                    if (this.drpUnit.SelectedValue != "null")
                    {
                        ch_hardTestReport.TrustUnitId = this.drpUnit.SelectedValue;
                    }
                    ch_hardTestReport.STE_ID = this.ddlSTE.SelectedValue;
                    ch_hardTestReport.ContractUnit = this.txtContractUnit.Text;
                    ch_hardTestReport.SurfaceAppearance = this.txtSurfaceAppearance.Text;
                    ch_hardTestReport.TestMethod = this.txtTestMethod.Text.Trim();
                    ch_hardTestReport.TestStandard = this.txtTestStandard.Text.Trim();
                    ch_hardTestReport.MaterialStandard = this.txtMaterialStandard.Text.Trim();
                    if (this.drpEquipment.SelectedValue != "null")
                    {
                        ch_hardTestReport.EquipmentId = this.drpEquipment.SelectedValue;
                    }
                    ch_hardTestReport.TestRate = this.txtTestRate.Text.Trim();
                    // TestCount is converted with Funs.GetNewIntOrZero, so the count is always
                    // stored as a number.
                    ch_hardTestReport.TestCount = Funs.GetNewIntOrZero(this.txtTestCount.Text.Trim());
                    ch_hardTestReport.ExecStandard = this.txtExecStandard.Text.Trim();
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(ch_hardTestReport);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, ch_hardTestReport.ProjectId, this.CurrUser.UserId, "修改硬度检测报告信息");
                }

                // The grid rows are saved after the header, and this call runs even when the
                // report lookup returned null.
                this.CollectGridJointInfo();

                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // Without a "Report" parameter, the report id is passed back to the opening window
                // before the window closes with a postback. With the parameter, the window just
                // closes.
                if (string.IsNullOrEmpty(Request.Params["Report"]))
                {
                    PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(ch_hardTestReport.HardTestReportId) + ActiveWindow.GetHidePostBackReference());
                }
                else
                {
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 收集表格信息
        /// <summary>
        /// 收集表格信息
        /// </summary>
        private void CollectGridJointInfo()
        {
            // The header is read to get the TestDate that is written back to each joint below.
            var ch_hardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);

            JArray mergedData = Grid1.GetMergedData();
            string jointID = mergedData.Count > 0 ? mergedData[0].Value<JObject>("values").Value<string>("JOT_ID").ToString() : string.Empty;
            List<Model.HJGL_CH_HardTestReportItem> newItems = new List<Model.HJGL_CH_HardTestReportItem>();

            // Each merged row expands into three item records, one per reading. All three share
            // the row's joint, sort index, flag, test part, remark and trust id.
            foreach (JObject mergedRow in mergedData)
            {
                Model.HJGL_CH_HardTestReportItem newItem1 = new Model.HJGL_CH_HardTestReportItem();
                Model.HJGL_CH_HardTestReportItem newItem2 = new Model.HJGL_CH_HardTestReportItem();
                Model.HJGL_CH_HardTestReportItem newItem3 = new Model.HJGL_CH_HardTestReportItem();
                string status = mergedRow.Value<string>("status");
                JObject values = mergedRow.Value<JObject>("values");
                int Index = mergedRow.Value<int>("index");

                // The first record keeps the row's existing item id, which is also the grid data
                // key. The other two get new ids on every save.
                newItem1.HardTestReportItemId = values.Value<string>("HardTestReportItemId").ToString();
                newItem1.HardTestReportId = this.HardTestReportId;
                newItem1.JOT_ID = values.Value<string>("JOT_ID").ToString();
                newItem1.SortIndex = Funs.GetNewIntOrZero(values.Value<string>("SortIndex").ToString());
                newItem1.Flag = Funs.GetNewIntOrZero(values.Value<string>("Flag").ToString());
                // IsShow is set to true only when the grid value is the text "True". Otherwise it
                // stays at the entity's default.
                if (values.Value<string>("IsShow").ToString() == "True")
                { newItem1.IsShow = true; }
                newItem1.TestPart = values.Value<string>("TestPart").ToString();
                newItem1.HardNessValue = Funs.GetNewInt(values.Value<string>("HardNessValue1"));
                newItem1.Remark = values.Value<string>("Remark");
                newItem1.HotProessTrustId = values.Value<string>("HotProessTrustId").ToString();
                newItems.Add(newItem1);

                // The second record holds HardNessValue2 and is marked IsShow false.
                newItem2.HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem));
                newItem2.HardTestReportId = this.HardTestReportId;
                newItem2.JOT_ID = values.Value<string>("JOT_ID").ToString();
                newItem2.SortIndex = Funs.GetNewIntOrZero(values.Value<string>("SortIndex").ToString());
                newItem2.Flag = Funs.GetNewIntOrZero(values.Value<string>("Flag").ToString());
                newItem2.TestPart = values.Value<string>("TestPart").ToString();
                newItem2.HardNessValue = Funs.GetNewInt(values.Value<string>("HardNessValue2"));
                newItem2.IsShow = false;
                newItem2.Remark = values.Value<string>("Remark");
                newItem2.HotProessTrustId = values.Value<string>("HotProessTrustId").ToString();
                newItems.Add(newItem2);

                newItem3.HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem));
                newItem3.HardTestReportId = this.HardTestReportId;
                newItem3.JOT_ID = values.Value<string>("JOT_ID").ToString();
                newItem3.SortIndex = Funs.GetNewIntOrZero(values.Value<string>("SortIndex").ToString());
                newItem3.Flag = Funs.GetNewIntOrZero(values.Value<string>("Flag").ToString());
                newItem3.TestPart = values.Value<string>("TestPart").ToString();
                newItem3.HardNessValue = Funs.GetNewInt(values.Value<string>("HardNessValue3"));
                // The third record holds HardNessValue3 and has IsShow left null. This sets it
                // apart from the first two records of the same row.
                newItem3.IsShow = null;
                newItem3.Remark = values.Value<string>("Remark");
                newItem3.HotProessTrustId = values.Value<string>("HotProessTrustId").ToString();
                newItems.Add(newItem3);

                // The report's TestDate is written back to the row's joint, once for each grid
                // row. A joint listed in two rows gets it twice.
                BLL.HJGL_PW_JointInfoService.WriteBackHardTrustDate(newItem1.JOT_ID, ch_hardTestReport.TestDate);
            }

            // All items of the report are deleted and then re-added from newItems, so after this
            // call the stored items match the grid exactly. An empty grid leaves the report with
            // no items.
            BLL.HJGL_CH_HardTestReportService.DeleteCH_HardTestReportItemByCH_HardTestReportID(this.HardTestReportId);
            foreach (Model.HJGL_CH_HardTestReportItem newItem in newItems)
            {
                BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(newItem);
            }
        }
        #endregion

        /// <summary>
        /// 单击行清空数据
        /// </summary>
        protected void btnClearRow_Click(object sender, EventArgs e)
        {
            // Clearing only applies to selected rows; otherwise the user is warned.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                // The grid is saved first so that the stored records, and the kept first-record
                // ids used as data keys, match what is on screen.
                this.CollectGridJointInfo();
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The data key is the first record's id, which CollectGridJointInfo kept when
                    // it re-added the rows.
                    string rowId = Grid1.Rows[rowIndex].DataKeys[0].ToString();
                    List<Model.HJGL_CH_HardTestReportItem> items = new List<Model.HJGL_CH_HardTestReportItem>();
                    Model.HJGL_CH_HardTestReportItem q = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportItemByID(rowId);
                    // Records sharing the joint, test part, sort index and flag are the three
                    // readings of one grid row. Fetching them from Funs.DB lets SubmitChanges
                    // below persist the cleared values.
                    List<Model.HJGL_CH_HardTestReportItem> qs = BLL.Funs.DB.HJGL_CH_HardTestReportItem.Where(x => x.HardTestReportId == this.HardTestReportId && x.JOT_ID == q.JOT_ID && x.TestPart == q.TestPart && x.SortIndex == q.SortIndex && x.Flag == q.Flag).ToList();
                    items.Add(q);
                    items.AddRange(qs);
                    foreach (Model.HJGL_CH_HardTestReportItem item in items)
                    {
                        // Only the reading and remark are cleared. The records themselves stay, so
                        // the row still shows with empty values after rebinding.
                        item.HardNessValue = null;
                        item.Remark = null;
                        Funs.DB.SubmitChanges();
                    }
                }
                BindGrid();
            }
            else
            {
                // The warning is the only result when nothing is selected. The grid is not saved
                // or rebound.
                ShowNotify("请选择要清空的行!", MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
