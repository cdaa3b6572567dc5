/*
 * Shows one welding procedure record in an editable form and writes the edited fields back. On the
 * first request Page_Load reads the weldingProcedureId request value into ViewState, fills the
 * image drop-down, copies each field of the loaded record into its text box, and selects and
 * previews the stored image. drpImage_SelectedIndexChanged swaps the preview whenever another
 * image is picked. btnSave_Click checks the user's button permission, reloads the same record by
 * the id kept in ViewState, overwrites its fields from the trimmed text boxes and saves it through
 * UpdateWeldProcedure.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class ShowProduceReport : PageBase
    {
        /// <summary>
        /// 焊接工艺ID
        /// </summary>
        public string WeldingProcedureId
        {
            // The id is kept in ViewState so it survives postbacks; the request value is read only
            // on the first load, and btnSave_Click relies on this stored copy.
            get
            {
                // Returns null until Page_Load has stored a value, because the ViewState entry is
                // then absent and casting null to string succeeds.
                return (string)ViewState["WeldingProcedureId"];
            }
            set
            {
                ViewState["WeldingProcedureId"] = value;
            }
        }
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The filling below runs only on the first request; Page_Load also runs before button
            // events on postbacks, so refilling here would overwrite the user's edits before
            // btnSave_Click reads them.
            if (!IsPostBack)
            {
                // Request.Params searches the query string, form, cookies and server variables; a
                // missing key gives null, which skips the loading block below.
                this.WeldingProcedureId = Request.Params["weldingProcedureId"];
                drpImage.DataTextField = "ImageContent";
                drpImage.DataValueField = "ImageId";
                // The drop-down is filled before the record is read, so the stored ImageId
                // assigned further down can match one of its items.
                drpImage.DataSource = BLL.HJGL_ProcedureImageService.GetImageContentList();
                drpImage.DataBind();
                BLL.Funs.FineUIPleaseSelect(drpImage);
                if (!string.IsNullOrEmpty(this.WeldingProcedureId))
                {
                    // The id is expected to name an existing procedure; the fields below are read
                    // from the returned record directly.
                    Model.HJGL_PW_WeldingProcedure weldingProcedure = BLL.HJGL_WeldingProcedureService.GetWeldingProcedureByWeldingProcedureId(this.WeldingProcedureId);
                    this.txtProcedureCode.Text = weldingProcedure.WeldingProcedureCode;
                    // ProcedureDate is nullable; when it has a value it is shown as yyyy-MM-dd,
                    // otherwise the date box keeps its empty default.
                    if (weldingProcedure.ProcedureDate != null)
                    {
                        this.txtProcedureDate.Text = string.Format("{0:yyyy-MM-dd}", weldingProcedure.ProcedureDate);
                    }
                    this.txtWeldedJoints.Text = weldingProcedure.WeldedJoints;
                    this.txtGrooveForm.Text = weldingProcedure.GrooveForm;
                    this.txtMaterialCode.Text = weldingProcedure.MaterialCode;
                    this.txtThicknessRange.Text = weldingProcedure.ThicknessRange;
                    this.txtMaterialStandard.Text = weldingProcedure.MaterialStandard;
                    this.txtMaterialType.Text = weldingProcedure.MaterialType;
                    this.txtMaterialModel.Text = weldingProcedure.MaterialModel;
                    this.txtMaterialSpecification.Text = weldingProcedure.MaterialSpecification;
                    this.txtWeldingPosition.Text = weldingProcedure.WeldingPosition;
                    this.txtHotTemperatures.Text = weldingProcedure.HotTemperatures;
                    // HoldingTime is shown in the box named txtHoldingDate, and btnSave_Click
                    // writes that same box back to HoldingTime.
                    this.txtHoldingDate.Text = weldingProcedure.HoldingTime;
                    this.txtPreheatingTemperature.Text = weldingProcedure.PreheatingTemperature;
                    this.txtHeatingMode.Text = weldingProcedure.HeatingMode;
                    this.txtGasComponent.Text = weldingProcedure.GasComponent;
                    this.txtGasFlow.Text = weldingProcedure.GasFlow;
                    this.txtPolarDiameter.Text = weldingProcedure.PolarDiameter;
                    this.txtNozzleDiameter.Text = weldingProcedure.NozzleDiameter;
                    this.txtWeldLayer.Text = weldingProcedure.WeldLayer;
                    this.txtWeldMethod.Text = weldingProcedure.WeldMethod;
                    this.txtCardNum.Text = weldingProcedure.CardNum;
                    this.txtDiameter.Text = weldingProcedure.Diameter;
                    this.txtPolarity.Text = weldingProcedure.Polarity;
                    this.txtElectricCurrent.Text = weldingProcedure.ElectricCurrent;
                    this.txtVoltage.Text = weldingProcedure.Voltage;
                    this.txtSpeed.Text = weldingProcedure.Speed;
                    this.txtLineCapacity.Text = weldingProcedure.LineCapacity;
                    this.txtTestingRT.Text = weldingProcedure.TestingRT;
                    this.txtTestingPT.Text = weldingProcedure.TestingPT;
                    this.txtTestingMT.Text = weldingProcedure.TestingMT;
                    this.txtTestingUT.Text = weldingProcedure.TestingUT;
                    this.txtTestingOther.Text = weldingProcedure.TestingOther;
                    this.txtTechnicalMeasures.Text = weldingProcedure.TechnicalMeasures;
                    this.txtDescription.Text = weldingProcedure.Description;
                    // The selection is set only when an image id is stored, and the preview only
                    // when its image record is also found; otherwise the drop-down keeps its
                    // initial selection and no picture is shown.
                    if (!string.IsNullOrEmpty(weldingProcedure.ImageId))
                    {
                        drpImage.SelectedValue = weldingProcedure.ImageId;
                        var p = BLL.HJGL_ProcedureImageService.GetImageById(weldingProcedure.ImageId);
                        if (p != null)
                        {
                            string uploadFileUrl = p.AttachUrl;
                            // AttachUrl is used as a path under the application root, hence the ~/
                            // prefix.
                            this.imgURL.ImageUrl = "~/" + uploadFileUrl;
                        }
                    }
                }
            }
        }
        #endregion

        #region drpImage_SelectedIndexChanged
        /// <summary>
        /// 图片下拉索引改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpImage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The preview is cleared first, so choosing the Const._Null entry, or an id with no
            // image record, leaves no picture from the previous choice.
            this.imgURL.ImageUrl = null;
            if (drpImage.SelectedValue != Const._Null)
            {
                string imageId = drpImage.SelectedValue;
                var p = BLL.HJGL_ProcedureImageService.GetImageById(imageId);
                if (p != null)
                {
                    string uploadFileUrl = p.AttachUrl;
                    this.imgURL.ImageUrl = "~/" + uploadFileUrl;
                }
            }
        }
        #endregion        
        
        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The save runs only when GetAllButtonPowerList grants the current user, within the
            // login project, the action passed with the fixed id string; otherwise the warning in
            // the else branch is shown and nothing is written.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EFDSFVDE-RTHN-7UMG-6666-5TGED48F8IOL", "提交"))
            {
                // The record is fetched again rather than built new, so any column not assigned
                // below, such as the procedure code, keeps its stored value in the update.
                Model.HJGL_PW_WeldingProcedure newWeldingProcedure = BLL.HJGL_WeldingProcedureService.GetWeldingProcedureByWeldingProcedureId(this.WeldingProcedureId);
                // Only the date goes through a conversion, Funs.GetNewDateTime; every other field
                // is stored as the trimmed text of its box.
                newWeldingProcedure.ProcedureDate = BLL.Funs.GetNewDateTime(this.txtProcedureDate.Text);
                newWeldingProcedure.WeldedJoints = this.txtWeldedJoints.Text.Trim();
                newWeldingProcedure.GrooveForm = this.txtGrooveForm.Text.Trim();
                newWeldingProcedure.MaterialCode = this.txtMaterialCode.Text.Trim();
                newWeldingProcedure.ThicknessRange = this.txtThicknessRange.Text.Trim();
                newWeldingProcedure.MaterialStandard = this.txtMaterialStandard.Text.Trim();
                newWeldingProcedure.MaterialType = this.txtMaterialType.Text.Trim();
                newWeldingProcedure.MaterialModel = this.txtMaterialModel.Text.Trim();
                newWeldingProcedure.MaterialSpecification = this.txtMaterialSpecification.Text.Trim();
                newWeldingProcedure.WeldingPosition = this.txtWeldingPosition.Text.Trim();
                newWeldingProcedure.HotTemperatures = this.txtHotTemperatures.Text.Trim();
                newWeldingProcedure.HoldingTime = this.txtHoldingDate.Text.Trim();
                newWeldingProcedure.PreheatingTemperature = this.txtPreheatingTemperature.Text.Trim();
                newWeldingProcedure.HeatingMode = this.txtHeatingMode.Text.Trim();
                newWeldingProcedure.GasComponent = this.txtGasComponent.Text.Trim();
                newWeldingProcedure.GasFlow = this.txtGasFlow.Text.Trim();
                newWeldingProcedure.PolarDiameter = this.txtPolarDiameter.Text.Trim();
                newWeldingProcedure.NozzleDiameter = this.txtNozzleDiameter.Text.Trim();
                newWeldingProcedure.WeldLayer = this.txtWeldLayer.Text.Trim();
                newWeldingProcedure.WeldMethod = this.txtWeldMethod.Text.Trim();
                newWeldingProcedure.CardNum = this.txtCardNum.Text.Trim();
                newWeldingProcedure.Diameter = this.txtDiameter.Text.Trim();
                newWeldingProcedure.Polarity = this.txtPolarity.Text.Trim();
                newWeldingProcedure.ElectricCurrent = this.txtElectricCurrent.Text.Trim();
                newWeldingProcedure.Voltage = this.txtVoltage.Text.Trim();
                newWeldingProcedure.Speed = this.txtSpeed.Text.Trim();
                newWeldingProcedure.LineCapacity = this.txtLineCapacity.Text.Trim();
                newWeldingProcedure.TestingRT = this.txtTestingRT.Text.Trim();
                newWeldingProcedure.TestingPT = this.txtTestingPT.Text.Trim();
                newWeldingProcedure.TestingMT = this.txtTestingMT.Text.Trim();
                newWeldingProcedure.TestingUT = this.txtTestingUT.Text.Trim();
                newWeldingProcedure.TestingOther = this.txtTestingOther.Text.Trim();
                newWeldingProcedure.TechnicalMeasures = this.txtTechnicalMeasures.Text.Trim();
                newWeldingProcedure.Description = this.txtDescription.Text.Trim();
                // With the Const._Null entry selected, ImageId is left as loaded, so picking that
                // entry does not remove an image already linked to the procedure.
                if (drpImage.SelectedValue != Const._Null)
                {
                    newWeldingProcedure.ImageId = drpImage.SelectedValue;
                }
                // The update, the log entry, the success message and the closing script all depend
                // on the stored id being present.
                if (!string.IsNullOrEmpty(this.WeldingProcedureId))
                {
                    newWeldingProcedure.WeldingProcedureId = this.WeldingProcedureId;
                    BLL.HJGL_WeldingProcedureService.UpdateWeldProcedure(newWeldingProcedure);
                    BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊接工艺！");
                    Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                    // The startup script hides the window this page is shown in and refreshes the
                    // page beneath it, so the changed record shows there.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

    }
}
