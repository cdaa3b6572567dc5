/*
 * Edits one pipeline record and the detection-type rows listed under it in Grid1. Page_Load fills
 * the form either from an existing pipeline, when a PipelineId arrives in the request, or from a
 * work area for a new pipeline. The ids kept in ViewState carry that context across postbacks.
 * SaveData inserts the pipeline when PipelineId is empty and updates it otherwise. Changing the
 * piping class, or adding a detection row, first calls SaveData(false) so the rows have a pipeline
 * to point to, then checks PipelineId to see whether that save went through.
 */
using System;
using System.Data;

namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class PipelineManageEdit : PageBase
    {
        /// <summary>
        /// 菜单Id
        /// </summary>
        private string MenuId
        {
            get
            {
                // Fixed menu key used in every permission check and log entry on this page.
                return "8IDKGJE2-09B1-6UIO-3EFM-5TGED48F0001";
            }
        }

        /// <summary>
        /// 管线主键
        /// </summary>
        public string PipelineId
        {
            get
            {
                // ViewState keeps the id across postbacks; it reads as null until Page_Load or
                // SaveData sets it, and an empty value means the pipeline is not saved yet.
                return (string)ViewState["PipelineId"];
            }
            set
            {
                ViewState["PipelineId"] = value;
            }
        }

        /// <summary>
        /// 项目Id
        /// </summary>
        public string ProjectId
        {
            // Filled on first load from the pipeline view or from the work area; SaveData copies
            // it into the record it writes.
            get
            {
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }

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
        /// 装置Id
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
        /// 主项Id
        /// </summary>
        public string WorkAreaId
        {
            get
            {
                // Also scopes the duplicate pipeline-code check in btnSave_Click and SaveData.
                return (string)ViewState["WorkAreaId"];
            }
            set
            {
                ViewState["WorkAreaId"] = value;
            }
        }

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding and filling run only on the first request; on postbacks the values come from
            // ViewState and the posted controls.
            if (!IsPostBack)
            {
                // A missing or empty id selects new-pipeline mode in the else branch below.
                this.PipelineId = Request.Params["PipelineId"];
                BLL.Base_MaterialService.InitMaterialDropDownList(this.drpMainMaterial, true, Resources.Lan.PleaseSelect);
                BLL.Base_MediumService.InitMediumDropDownList(this.drpMedium, true, Resources.Lan.PleaseSelect);
                BLL.Base_PipingClassService.InitPipingClassDropDownList(this.drpPipingClass, true, Resources.Lan.PleaseSelect);
                // Binds drpIfPickling to a Value/Text list and then adds the prompt entry; the
                // code here treats the SelectedValue "null" as that unselected prompt entry.
                this.drpIfPickling.DataValueField = "Value";
                this.drpIfPickling.DataTextField = "Text";
                this.drpIfPickling.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIfPickling.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpIfPickling, Resources.Lan.PleaseSelect);

                if (!string.IsNullOrEmpty(this.PipelineId))
                {
                    // Reads from a view that also carries display text, such as UnitName and
                    // WorkAreaCode, besides the stored ids.
                    var p = BLL.Pipeline_PipelineService.GetViewPipelineByPipelineId(this.PipelineId);
                    this.ProjectId = p.ProjectId;
                    this.UnitId = p.UnitId;
                    this.InstallationId = p.InstallationId;
                    this.WorkAreaId = p.WorkAreaId;
                    this.txtPipelineCode.Text = p.PipelineCode;
                    this.txtUnitName.Text = p.UnitName;
                    this.txtWorkAreaCode.Text = p.WorkAreaCode;
                    // Selected values are set only when an id is stored, so an empty id leaves the
                    // prompt entry showing.
                    if (!string.IsNullOrEmpty(p.MainMaterialId))
                    {
                        this.drpMainMaterial.SelectedValue = p.MainMaterialId;
                    }
                    if (!string.IsNullOrEmpty(p.MediumId))
                    {
                        this.drpMedium.SelectedValue = p.MediumId;
                    }
                    if (!string.IsNullOrEmpty(p.PipingClassId))
                    {
                        this.drpPipingClass.SelectedValue = p.PipingClassId;
                    }
                    this.txtSpecification.Text = p.Specification;
                    this.txtSingleNumber.Text = p.SingleNumber;
                    this.txtWorkPackageCode.Text = p.WorkPackageCode;
                    this.txtSystemNumber.Text = p.SystemNumber;
                    this.txtSubSystemNumber.Text = p.SubSystemNumber;
                    // PipeSegment is nullable; without a value the number box stays blank.
                    if (p.PipeSegment.HasValue)
                    {
                        this.txtPipeSegment.Text = p.PipeSegment.ToString();
                    }
                    this.txtSheet.Text = p.Sheet;
                    this.txtDrawingsNum.Text = p.DrawingsNum;
                    this.txtDesignTemperature.Text = p.DesignTemperature;
                    this.txtTestPressure.Text = p.TestPressure;
                    this.txtDesignPressure.Text = p.DesignPressure;

                    // IfPickling is a nullable bool: null leaves the prompt selected, and
                    // "True"/"False" are the strings Convert.ToBoolean reads back in SaveData.
                    if (p.IfPickling == true)
                    {
                        drpIfPickling.SelectedValue = "True";
                    }
                    else if (p.IfPickling == false)
                    {
                        drpIfPickling.SelectedValue = "False";
                    }

                    this.txtRemark.Text = p.Remark;
                    // Only an existing pipeline can have detection rows to show.
                    this.BindGrid();
                }
                else
                {
                    // New pipeline: the project, unit and installation ids are taken from the work
                    // area, so SaveData can fill them in later.
                    this.WorkAreaId = Request.Params["workAreaId"];
                    var w = BLL.Project_WorkAreaService.GetProject_WorkAreaByWorkAreaId(this.WorkAreaId);
                    // If no work area is found, those ids stay null and the code and unit boxes
                    // stay empty.
                    if (w != null)
                    {
                        this.ProjectId = w.ProjectId;
                        this.UnitId = w.UnitId;
                        this.InstallationId = w.InstallationId;
                        this.txtWorkAreaCode.Text = w.WorkAreaCode;
                        this.txtUnitName.Text = BLL.Base_UnitService.GetUnitNameByUnitId(this.UnitId);
                    }
                }
            }
        }

        #region 自动生成管线探伤设置
        /// <summary>
        /// 管线等级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpPipingClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Replaces the pipeline's detection-type rows with copies of the chosen piping class's
            // detail rows. For example, if the class has 3 detail rows, the grid then shows
            // exactly those 3 rows, and any rows added earlier through the popup are deleted.
            if (this.drpPipingClass.SelectedValue != "null") //当选择管线等级时，将从管线设计包含材料定义添加到管线的设计包中。 
            {
                // The new rows need a PipelineId, so an unsaved pipeline is saved first without a
                // log entry. If SaveData returns early, for example because no medium is selected
                // or the code already exists, PipelineId stays empty and nothing is copied.
                if (string.IsNullOrEmpty(this.PipelineId))
                {
                    this.SaveData(false);
                    if (string.IsNullOrEmpty(this.PipelineId))
                    {
                        return;
                    }
                }
                // Deleting first keeps repeated class changes from piling up rows.
                BLL.Pipeline_PipelineDetectionTypeService.DeletePipelineDetectionTypeByPipelineId(this.PipelineId);
                var pics = BLL.Base_PipingClassDetailService.GetPipingClassDetailByPipingClassId(this.drpPipingClass.SelectedValue);
                foreach (var item in pics)
                {
                    Model.Pipeline_PipelineDetectionType newPDT = new Model.Pipeline_PipelineDetectionType();
                    // Each copied row gets its own new id.
                    newPDT.PipelineDetectionTypeId = BLL.SQLHelper.GetNewID(typeof(Model.Pipeline_PipelineDetectionType));
                    newPDT.PipelineId = this.PipelineId;
                    newPDT.WeldTypeId = item.WeldTypeId;
                    newPDT.DetectionTypeId = item.DetectionTypeId;
                    newPDT.DetectionRateId = item.DetectionRateId;
                    // The field names differ between the two models: ThicknessMin/Max become
                    // MinThickness/MaxThickness, SizeMin/Max become MinDia/MaxDia, and AcceptLevel
                    // becomes QualificationLevel.
                    newPDT.MinThickness = item.ThicknessMin;
                    newPDT.MaxThickness = item.ThicknessMax;
                    newPDT.MinDia = item.SizeMin;
                    newPDT.MaxDia = item.SizeMax;
                    newPDT.QualificationLevel = item.AcceptLevel;
                    BLL.Pipeline_PipelineDetectionTypeService.AddPipelineDetectionType(newPDT);
                }
                this.BindGrid();
            }
        }
        #endregion


        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Converts the pipeline's detection rows to a DataTable. RecordCount is set from the
            // full row count before the grid's filter is applied.
            var dt = this.LINQToDataTable(BLL.Pipeline_PipelineDetectionTypeService.GetPipelineDetectionTypeList(this.PipelineId));
            Grid1.RecordCount = dt.Rows.Count;
            dt = GetFilteredTable(Grid1.FilteredData, dt);
            // GetPagedDataTable receives the grid itself and returns only the rows to show.
            DataTable tb = GetPagedDataTable(Grid1, dt);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region 列排序
        /// <summary>
        /// 首行列表的排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Permission is looked up by project, user, this menu key and the button name "保存".
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, this.MenuId, "保存"))
            {
                // The check takes the trimmed code, the work area and the current id, which is
                // null for a new pipeline.
                if (BLL.Pipeline_PipelineService.IsExistPipelineCode(this.txtPipelineCode.Text.Trim(), this.WorkAreaId, this.PipelineId))
                {
                    Alert.ShowInTop("该管线号已存在！", MessageBoxIcon.Warning);
                }
                else
                {
                    // Passing true makes SaveData write a log entry.
                    this.SaveData(true);
                    // SaveData returns early only when medium or piping class is unselected, and
                    // it shows an alert in that case. The window is closed only when both are
                    // chosen, so a failed save leaves the form open.
                    if (this.drpMedium.SelectedValue != "null" && this.drpPipingClass.SelectedValue != "null")
                    {
                        PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                    }
                }
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 保存方法
        /// </summary>
        /// <param name="b">提示保存是否成功</param>
        private void SaveData(bool b)
        {
            // Builds the whole record from the ViewState ids and the form controls, not from the
            // stored row.
            Model.Pipeline_Pipeline newPipeline = new Model.Pipeline_Pipeline();
            newPipeline.ProjectId = this.ProjectId;
            newPipeline.InstallationId = this.InstallationId;
            newPipeline.UnitId = this.UnitId;
            newPipeline.WorkAreaId = this.WorkAreaId;
            newPipeline.PipelineCode = this.txtPipelineCode.Text.Trim();
            // Main material is optional; an unselected list leaves MainMaterialId unset.
            if (this.drpMainMaterial.SelectedValue != "null")
            {
                newPipeline.MainMaterialId = this.drpMainMaterial.SelectedValue;
            }
            // Medium and piping class are required. Returning here leaves PipelineId unchanged,
            // which is how the callers that pass false detect a failed save.
            if (this.drpMedium.SelectedValue != "null")
            {
                newPipeline.MediumId = this.drpMedium.SelectedValue;
            }
            else
            {
                Alert.ShowInTop("请选择介质！");
                return;
            }
            if (this.drpPipingClass.SelectedValue != "null")
            {
                newPipeline.PipingClassId = this.drpPipingClass.SelectedValue;
            }
            else
            {
                Alert.ShowInTop("请选择管线等级！");
                return;
            }
            newPipeline.Specification = this.txtSpecification.Text.Trim();
            newPipeline.SingleNumber = this.txtSingleNumber.Text.Trim();
            newPipeline.WorkPackageCode = this.txtWorkPackageCode.Text.Trim();
            newPipeline.SystemNumber = this.txtSystemNumber.Text.Trim();
            newPipeline.SubSystemNumber = this.txtSubSystemNumber.Text.Trim();
            // txtPipeSegment is a NumberBox, so its text is numeric or empty.
            newPipeline.PipeSegment = BLL.Funs.GetNewInt(this.txtPipeSegment.Text.Trim());
            newPipeline.Sheet = this.txtSheet.Text.Trim();
            newPipeline.DrawingsNum = this.txtDrawingsNum.Text.Trim();
            newPipeline.DesignTemperature = this.txtDesignTemperature.Text.Trim();
            newPipeline.TestPressure = this.txtTestPressure.Text.Trim();
            newPipeline.DesignPressure = this.txtDesignPressure.Text.Trim();
            if (this.drpIfPickling.SelectedValue != "null")
            {
                // Convert.ToBoolean parses the "True"/"False" values from the list.
                newPipeline.IfPickling = Convert.ToBoolean(this.drpIfPickling.SelectedValue);
            }
            newPipeline.Remark = this.txtRemark.Text.Trim();
            // A PipelineId already present means update; an empty one means insert.
            if (!string.IsNullOrEmpty(this.PipelineId))
            {
                newPipeline.PipelineId = this.PipelineId;
                BLL.Pipeline_PipelineService.UpdatePipeline(newPipeline);
                // Only btnSave_Click passes true. The automatic saves from the piping-class change
                // and from btnNew write no log entry.
                if (b)
                {
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, this.MenuId, "修改", this.PipelineId);
                }
            }
            else
            {
                // Repeats the duplicate check because the piping-class and btnNew paths reach this
                // point without going through btnSave_Click's check.
                if (BLL.Pipeline_PipelineService.IsExistPipelineCode(newPipeline.PipelineCode, this.WorkAreaId, this.PipelineId))
                {
                    Alert.ShowInTop("该管线号已存在！", MessageBoxIcon.Warning);
                    return;
                }
                // The new id is stored in ViewState, so later postbacks update this record instead
                // of inserting it again.
                this.PipelineId = BLL.SQLHelper.GetNewID(typeof(Model.Pipeline_Pipeline));
                newPipeline.PipelineId = this.PipelineId;
                BLL.Pipeline_PipelineService.AddPipeline(newPipeline);
                if (b)
                {
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, this.MenuId, "增加", this.PipelineId);
                }
            }
        }

        /// <summary>
        /// 新增加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, this.MenuId, "增加"))
            {
                // A detection row needs a saved pipeline, so this follows the same save-then-check
                // pattern as the piping-class handler.
                if (string.IsNullOrEmpty(this.PipelineId))
                {
                    this.SaveData(false);
                    if (string.IsNullOrEmpty(this.PipelineId))
                    {
                        return;
                    }
                } 
                // Opens the detection-type editor in Window1 for this pipeline; Window1_Close
                // rebinds the grid afterwards.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipelineDetectionTypeEdit.aspx?PipelineId={0}", this.PipelineId, "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // BindGrid cuts out the page again using the grid's current settings.
            this.BindGrid();
        }

        /// <summary>
        /// 分页条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values are page sizes stored as text.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Reloads the rows after the popup closes, so any additions or edits show up.
            this.BindGrid();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, this.MenuId, "删除"))
            {
                // With no rows selected, nothing is deleted and no message is shown.
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of the row holds the detection-type id.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();
                        BLL.Pipeline_PipelineDetectionTypeService.DeletePipelineDetectionTypeById(id);
                    }
                    this.BindGrid();
                    ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        #region 双击事件
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.EditData();
        }
        #endregion

        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 编辑的方法
        /// </summary>
        private void EditData()
        {
            // The selection is checked before the permission, so an empty selection gets its
            // warning even without the right.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, this.MenuId, "修改"))
            {
                // Opens the same editor as btnNew, but passes the selected row's id instead of the
                // pipeline id, so it edits an existing row.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipelineDetectionTypeEdit.aspx?PipelineDetectionTypeId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
    }
}
