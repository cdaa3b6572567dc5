/*
 * Edits one detection-type rule for a pipeline: weld type, detection type, detection rate,
 * acceptance level, and diameter and wall-thickness ranges. On first load it fills the four
 * dropdowns and reads PipelineId and PipelineDetectionTypeId from the request. When an id is
 * given, it copies that stored record into the controls. Both ids are kept in ViewState so they
 * are still there when the save handler runs on postback. Saving builds a new object from the
 * controls, updates the record when an id exists or adds it under a fresh id, then closes the
 * window with a postback to the parent.
 */
using System;
 namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class PipelineDetectionTypeEdit : PageBase
    {
        #region 定义项

        /// <summary>
        ///  主键
        /// </summary>
        public string PipelineDetectionTypeId
        {
            get
            {
                // This is null until it is set, because casting a missing ViewState entry to
                // string gives null. Save reads a null or empty value as adding a new rule.
                return (string)ViewState["PipelineDetectionTypeId"];
            }
            set
            {
                ViewState["PipelineDetectionTypeId"] = value;
            }
        }

        /// <summary>
        /// 管线Id
        /// </summary>
        public string PipelineId
        {
            get
            {
                // This is first set from the request, then replaced by the stored record's
                // pipeline when an existing rule is loaded.
                return (string)ViewState["PipelineId"];
            }
            set
            {
                ViewState["PipelineId"] = value;
            }
        }

        #endregion

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.drpWeldType.Focus();           
                // The close button hides the dialog on the client without a postback, so nothing
                // is saved.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                //初始化焊缝类型
                BLL.Base_WeldTypeService.InitWeldTypeDropDownList(this.drpWeldType, Resources.Lan.PleaseSelect, true);
                //初始化检测类型
                BLL.Base_DetectionTypeService.InitDetectionTypeDropDownList(this.drpDetectionType, Resources.Lan.PleaseSelect, true, string.Empty);
                //检测比例
                BLL.Base_DetectionRateService.InitDetectionRateDropDownList(this.drpDetectionRate, Resources.Lan.PleaseSelect, true);
                //合格等级
                this.drpAcceptLevel.DataTextField = "Text";
                this.drpAcceptLevel.DataValueField = "Value";
                this.drpAcceptLevel.DataSource = BLL.DropListService.AcceptLevelList();
                this.drpAcceptLevel.DataBind();
                // The save handler treats a selected value of "null" as no choice, so any entry
                // carrying that value is not written.
                BLL.Funs.FineUIPleaseSelect(this.drpAcceptLevel);


                // Request.Params looks in the query string, form, cookies and server variables, so
                // either id may be missing and come back as null.
                this.PipelineId = Request.Params["PipelineId"];                
                this.PipelineDetectionTypeId = Request.Params["PipelineDetectionTypeId"];
                // With no id, the page is adding a new rule and the controls keep their initial
                // state.
                if (!string.IsNullOrEmpty(this.PipelineDetectionTypeId))
                {
                    Model.Pipeline_PipelineDetectionType dtype = BLL.Pipeline_PipelineDetectionTypeService.GetPipelineDetectionTypeByPipelineDetectionTypeId(this.PipelineDetectionTypeId);
                    if (dtype != null)
                    {

                        // The stored pipeline replaces the one from the request, so an update
                        // keeps the record's own pipeline.
                        this.PipelineId = dtype.PipelineId;
                        if (!string.IsNullOrEmpty(dtype.WeldTypeId))
                        {
                            // Each dropdown is set only when the stored value is non-empty;
                            // otherwise it keeps its initial selection.
                            this.drpWeldType.SelectedValue = dtype.WeldTypeId;
                        }
                        if (!string.IsNullOrEmpty(dtype.DetectionTypeId))
                        {
                            this.drpDetectionType.SelectedValue = dtype.DetectionTypeId;
                        }
                        if (!string.IsNullOrEmpty(dtype.QualificationLevel))
                        {
                            this.drpAcceptLevel.SelectedValue = dtype.QualificationLevel;
                        }
                        if (!string.IsNullOrEmpty(dtype.DetectionRateId))
                        {
                            this.drpDetectionRate.SelectedValue = dtype.DetectionRateId;
                        }
                        
                        // A null bound leaves its number box empty instead of showing a value.
                        if (dtype.MinDia != null)
                        {
                            this.txtMinDia.Text = dtype.MinDia.ToString();
                        }
                        if (dtype.MaxDia != null)
                        {
                            this.txtMaxDia.Text = dtype.MaxDia.ToString();
                        }
                        if (dtype.MinThickness != null)
                        {
                            this.txtMinThickness.Text = dtype.MinThickness.ToString();
                        }
                        if (dtype.MaxThickness != null)
                        {
                            this.txtMaxThickness.Text = dtype.MaxThickness.ToString();
                        }

                    }
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Every field is rebuilt from the controls rather than read from the stored record, so
            // an update overwrites all of them with what the form holds.
            Model.Pipeline_PipelineDetectionType dtype = new Model.Pipeline_PipelineDetectionType
            {
                PipelineId = this.PipelineId,
                MinDia = BLL.Funs.GetNewDecimal(this.txtMinDia.Text.Trim()),
                MaxDia = BLL.Funs.GetNewDecimal(this.txtMaxDia.Text.Trim()),
                MinThickness = BLL.Funs.GetNewDecimal(this.txtMinThickness.Text.Trim()),
                MaxThickness = BLL.Funs.GetNewDecimal(this.txtMaxThickness.Text.Trim())
            };

            // The id is set only when a real choice is selected, so a "null" selection leaves the
            // property unset on the saved object.
            if (this.drpWeldType.SelectedValue != "null")
            {
                dtype.WeldTypeId = this.drpWeldType.SelectedValue;
            }
            if (this.drpDetectionType.SelectedValue != "null")
            {
                dtype.DetectionTypeId = this.drpDetectionType.SelectedValue;
            }
            if (this.drpDetectionRate.SelectedValue != "null")
            {
                dtype.DetectionRateId = this.drpDetectionRate.SelectedValue;
            }
            if (this.drpAcceptLevel.SelectedValue != "null")
            {
                dtype.QualificationLevel = this.drpAcceptLevel.SelectedValue;
            }
            // An id that is already known means the record exists, so it is updated under that
            // same id.
            if (!string.IsNullOrEmpty(this.PipelineDetectionTypeId))
            {
                dtype.PipelineDetectionTypeId = this.PipelineDetectionTypeId;
                BLL.Pipeline_PipelineDetectionTypeService.UpdatePipelineDetectionType(dtype);
            }
            else
            {
                // The new id is stored back into ViewState, so a later save from this page updates
                // this record instead of adding a duplicate.
                this.PipelineDetectionTypeId = BLL.SQLHelper.GetNewID(typeof(Model.Pipeline_PipelineDetectionType));
                dtype.PipelineDetectionTypeId = this.PipelineDetectionTypeId;
                BLL.Pipeline_PipelineDetectionTypeService.AddPipelineDetectionType(dtype);
            }

            // This hides the dialog and posts back the parent page so it reloads its list of
            // rules.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
