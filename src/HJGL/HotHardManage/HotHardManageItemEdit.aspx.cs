/*
 * Edits one hardness test report header and lists its item rows in a grid. On first load it binds
 * the steel, unit and equipment drop-downs, takes the project from the stored report or else from
 * the user's login project, fills the form, and binds the grid filtered by that project and report
 * id. Both ids live in ViewState, so every later postback (save, sort, delete, drop-down changes)
 * acts on the same report. Saving checks a button permission, validates the steel and material
 * standard, then adds or updates the record and closes the window. Deleting removes only item rows
 * that have no hardness values.
 */
using System;
using System.Data;
using BLL;
using System.Linq;

namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HotHardManageItemEdit : PageBase
    {
        /// <summary>
        /// Id of the report being edited, kept across postbacks; it is null or empty for a new
        /// report until the first save stores it.
        /// </summary>
        public string HardTestReportId
        {
            get
            {
                return (string)ViewState["HardTestReportId"];
            }
            set
            {
                ViewState["HardTestReportId"] = value;
            }
        }
        /// <summary>
        /// Project that scopes the unit list and the grid query; set on first load and again in
        /// PageInfoLoad.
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
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The id comes from the query string or form; when it is missing, the lookups
                // below find nothing and the page behaves as a new report.
                this.HardTestReportId = Request.Params["HardTestReportId"];
                this.ddlSTE.DataTextField = "STE_Code";
                this.ddlSTE.DataValueField = "STE_ID";
                this.ddlSTE.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.ddlSTE.DataBind();
                Funs.FineUIPleaseSelect(this.ddlSTE);
                // ProjectId must be resolved here, before the unit list is loaded, because that
                // list is filtered by project.
                var get = Funs.DB.HJGL_View_CH_HardTestReport.FirstOrDefault(x => x.HardTestReportId == HardTestReportId);
                if (get != null)
                {
                    this.ProjectId = get.ProjectId;
                }
                else
                {
                    this.ProjectId = this.CurrUser.LoginProjectId;
                }
                // The unit list is bound only when the service returns a list; no placeholder item
                // is added to it.
                var unitList = BLL.Base_UnitService.GetUnitsByProjectUnitType(ProjectId, BLL.Const.ProjectUnitType_4);
                if (unitList != null)
                {
                    this.drpUnit.DataTextField = "UnitName";
                    this.drpUnit.DataValueField = "UnitId";
                    this.drpUnit.DataSource = unitList;
                    this.drpUnit.DataBind();
                }
                // All drop-downs are bound before PageInfoLoad runs, because that method sets
                // their SelectedValue from the stored report.
                this.drpEquipment.DataTextField = "EquipmentCode";
                this.drpEquipment.DataValueField = "EquipmentId";
                this.drpEquipment.DataSource = BLL.HJGL_EquipmentService.GetEquipmentList();
                this.drpEquipment.DataBind();
                Funs.FineUIPleaseSelect(this.drpEquipment);
                ///加载页面初始数据
                PageInfoLoad();
                ///绑定表格
                BindGrid();
                ///如果是"完成报告"、"审核通过报告"、"查看"，则无修改、保存功能
                if (!string.IsNullOrEmpty(Request.Params["type"]))
                {
                    // Any non-empty type parameter hides saving, so the form is effectively
                    // read-only; grid deletion is not affected here.
                    btnSave.Hidden = true;
                }
            }
        }
        /// <summary>
        /// 加载页面初始数据
        /// </summary>
        private void PageInfoLoad()
        {
            //硬度检验报告委托信息
            var CH_HardTestReport = Funs.DB.HJGL_View_CH_HardTestReport.FirstOrDefault(x => x.HardTestReportId == this.HardTestReportId);
            if (CH_HardTestReport != null)
            {
                this.ProjectId = CH_HardTestReport.ProjectId;
                this.txtHotHardCode.Text = CH_HardTestReport.HotHardCode;
                if (!string.IsNullOrEmpty(CH_HardTestReport.TrustUnitId))
                {
                    this.drpUnit.SelectedValue = CH_HardTestReport.TrustUnitId;
                }
                if (!string.IsNullOrEmpty(CH_HardTestReport.ISO_ID))
                {
                    // The steel is first taken from the report's ISO record, if it has one, and
                    // shows that steel's hardness quality standard.
                    var iso = HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(CH_HardTestReport.ISO_ID);
                    if (iso != null)
                    {
                        var ste = BLL.HJGL_MaterialService.GetSteelBySteID(iso.STE_ID);
                        if (ste != null)
                        {
                            this.ddlSTE.SelectedValue = iso.STE_ID;
                            this.txtMaterialStandard.Text = ste.HardQuaStandard;
                        }
                    }
                }
                // This runs after the ISO step, so a steel stored on the report itself wins. For
                // example, if the ISO points to steel A and the report stores steel B, the form
                // shows B and B's standard.
                if (!string.IsNullOrEmpty(CH_HardTestReport.STE_ID))
                {
                    var ste = BLL.HJGL_MaterialService.GetSteelBySteID(CH_HardTestReport.STE_ID);
                    if (ste != null)
                    {
                        this.ddlSTE.SelectedValue = CH_HardTestReport.STE_ID;
                        this.txtMaterialStandard.Text = ste.HardQuaStandard;
                    }
                }
                if (CH_HardTestReport.TestDate != null)
                {
                    this.txtTestDate.Text = string.Format("{0:yyyy-MM-dd}", CH_HardTestReport.TestDate);
                }
                this.txtInstrumentType.Text = CH_HardTestReport.InstrumentType;
                if (!string.IsNullOrEmpty(CH_HardTestReport.EquipmentId))
                {
                    this.drpEquipment.SelectedValue = CH_HardTestReport.EquipmentId;
                }
                // An empty stored test standard is shown as the fixed default standard text.
                if (string.IsNullOrEmpty(CH_HardTestReport.TestStandard))
                {
                    this.txtTestStandard.Text = "GB/T17394.1-2014";
                }
                else
                {
                    this.txtTestStandard.Text = CH_HardTestReport.TestStandard;
                }
            }
            else
            {
                // With no stored report, the form is cleared and the test date is set to today.
                this.SimpleForm1.Reset();
                this.txtTestDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);

            }
        }
        /// <summary>
        /// 材质下拉事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlSTE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The string "null" is the value this page treats as no selection; in that case, or
            // for an unknown steel, the standard box is cleared.
            if (this.ddlSTE.SelectedValue != "null")
            {
                var ste = BLL.HJGL_MaterialService.GetSteelBySteID(this.ddlSTE.SelectedValue);
                if (ste != null)
                {
                    this.txtMaterialStandard.Text = ste.HardQuaStandard;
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

        #region 数据绑定及分页排序
        /// <summary>
        /// 数据绑定方法
        /// </summary>
        private void BindGrid()
        {
            // Rows come from the item view matching both ProjectId and HardTestReportId, then go
            // into a DataTable so the grid helpers can filter and page them.
            var getListAll = Funs.DB.HJGL_View_CH_HardTestReportItem.Where(x => x.ProjectId == this.ProjectId && x.HardTestReportId == this.HardTestReportId).ToList();
            var getListData = this.LINQToDataTable(getListAll);

            // RecordCount is taken before filtering, so it counts every row of the report, not
            // just the filtered ones.
            Grid1.RecordCount = getListData.Rows.Count;
            getListData = GetFilteredTable(Grid1.FilteredData, getListData);

            // Only the current page of the filtered table is bound, using the grid's own page
            // index and size.
            DataTable getListPage = GetPagedDataTable(Grid1, getListData);
            Grid1.DataSource = getListPage;
            Grid1.DataBind();
        }
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting only rebinds; the sort column and direction are read from Grid1 by the
            // paging helper.
            this.CollectGridJointInfo();
            BindGrid();
        }
        #endregion

        #region 操作
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            #region 权限
            // Saving requires the "提交" right on the fixed menu identifier for the user's login
            // project; otherwise only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "72B3E508-1315-4CC3-6666-E840FA701A0E", "提交"))
            {
                Model.HJGL_CH_HardTestReport CH_HardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(this.HardTestReportId);
                if (CH_HardTestReport == null)
                {
                    CH_HardTestReport = new Model.HJGL_CH_HardTestReport();
                }
                if (CH_HardTestReport != null)
                {
                    // Validation runs before any field is copied, so a rejected save leaves the
                    // loaded entity unchanged and nothing is written.
                    if (this.ddlSTE.SelectedValue == "null")
                    {
                        ShowNotify("请选择材质！", MessageBoxIcon.Warning);
                        return;
                    }
                    if (string.IsNullOrEmpty(this.txtMaterialStandard.Text.Trim()))
                    {
                        ShowNotify("被检验材料标准不能为空！", MessageBoxIcon.Warning);
                        return;
                    }
                    CH_HardTestReport.STE_ID = this.ddlSTE.SelectedValue;
                    ///硬度编号
                    CH_HardTestReport.HotHardCode = this.txtHotHardCode.Text.Trim();

                    CH_HardTestReport.ProjectId = this.ProjectId;
                    // Trust unit and equipment are overwritten only when something is selected;
                    // with the placeholder selected, an update keeps the stored values.
                    if (this.drpUnit.SelectedValue != "null")
                    {
                        CH_HardTestReport.TrustUnitId = this.drpUnit.SelectedValue;
                    }
                    // The saved test date is the current time at save, not the value in the date
                    // picker.
                    CH_HardTestReport.TestDate = DateTime.Now;
                    CH_HardTestReport.InstrumentType = this.txtInstrumentType.Text.Trim();
                    if (this.drpEquipment.SelectedValue != "null")
                    {
                        CH_HardTestReport.EquipmentId = this.drpEquipment.SelectedValue;
                    }
                    CH_HardTestReport.TestStandard = this.txtTestStandard.Text.Trim();
                    // An entity with no id is treated as new and added; one loaded with an id is
                    // updated. Each branch writes its own log entry.
                    if (string.IsNullOrEmpty(CH_HardTestReport.HardTestReportId))
                    {
                        BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReport(CH_HardTestReport);
                        // The entity's id after the add is kept in ViewState, so a later save on
                        // the same page looks up that record again.
                        this.HardTestReportId = CH_HardTestReport.HardTestReportId;
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, CH_HardTestReport.ProjectId, this.CurrUser.UserId, "添加硬度委托信息");
                    }
                    else
                    {
                        BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(CH_HardTestReport);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, CH_HardTestReport.ProjectId, this.CurrUser.UserId, "修改硬度委托信息");
                    }
                }
                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // Without a Report parameter, the report id is written back to the parent before
                // the window closes with a postback; with it, the window just closes.
                if (string.IsNullOrEmpty(Request.Params["Report"]))
                {
                    PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(CH_HardTestReport.HardTestReportId)
                        + ActiveWindow.GetHidePostBackReference());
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
            #endregion
        }


        #region 修改页面Grid基础数据信息
        /// <summary>
        /// 修改页面Grid基础数据信息
        /// </summary>
        private void CollectGridJointInfo()
        {
            for (int i = 0; i < this.Grid1.Rows.Count; i++)
            {
            }
        }
        #endregion
        #endregion

        #region 菜单操作
        /// <summary>
        /// 删除右键单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Nothing happens when no row is selected.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                var listdata = BLL.HJGL_CH_HardTestReportService.GetView_CH_HardTestReportItemByCH_HardTestReportID(this.HardTestReportId);
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row is matched against the report's item
                    // view list loaded once above.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    var delData = listdata.FirstOrDefault(x => x.HardTestReportItemId == rowID);

                    // A row with any of the three hardness values entered stops the whole loop
                    // with a warning. Rows already deleted earlier in the loop stay deleted,
                    // because each one is submitted on its own.
                    if (delData.HardNessValue1 != null || delData.HardNessValue2 != null || delData.HardNessValue3 != null)
                    {
                        ShowNotify("硬度检验报告已录入数据，无法删除！", MessageBoxIcon.Warning);
                        return;
                    }
                    // Deletion matches on report, joint, test part and sort index rather than the
                    // row id, so every stored item that shares those four values is removed
                    // together.
                    Funs.DB.HJGL_CH_HardTestReportItem.DeleteAllOnSubmit(Funs.DB.HJGL_CH_HardTestReportItem.Where(x => x.HardTestReportId == this.HardTestReportId && x.JOT_ID == delData.JOT_ID && x.TestPart == delData.TestPart && x.SortIndex == delData.SortIndex));
                    Funs.DB.SubmitChanges();
                }
                this.BindGrid();
                ShowNotify("操作完成!", MessageBoxIcon.Success);
            }
        }
        #endregion

        protected void drpEquipment_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking equipment copies its name into the instrument type box; an unknown id leaves
            // the box as it was, while the placeholder clears it.
            if (this.drpEquipment.SelectedValue != "null")
            {
                var Equipment = BLL.HJGL_EquipmentService.GetEquipmentById(this.drpEquipment.SelectedValue);
                if (Equipment != null)
                {
                    this.txtInstrumentType.Text = Equipment.EquipmentName;
                }
            }
            else
            {
                this.txtInstrumentType.Text = string.Empty;
            }
        }
    }
}
