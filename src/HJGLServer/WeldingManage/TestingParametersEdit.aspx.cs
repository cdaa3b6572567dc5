/*
 * Edits one testing-parameter record, such as steel, heat treatment, testing equipment, film,
 * voltage and exposure, in a popup window. On the first load, Page_Load fills the drop-downs and
 * then, when the request carries TestingParametersId, copies the stored record into the controls.
 * btnSave_Click rebuilds a whole record from the controls and either updates the record behind the
 * id kept in ViewState or adds a new one under a fresh id. After saving, it logs the action, shows
 * a notice and hides the window with a postback to its parent.
 */
using BLL;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGLServer.WeldingManage
{
    public partial class TestingParametersEdit : PageBase
    {
        /// <summary>
        /// Kept in ViewState so the id survives postbacks; it is empty for a new record until the
        /// first save assigns one.
        /// </summary>
        private string TestingParametersId
        {
            get
            {
                return (string)ViewState["TestingParametersId"];
            }
            set
            {
                ViewState["TestingParametersId"] = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding and loading run only on the first request, so a save postback reads the
            // user's edits instead of reloaded values.
            if (!IsPostBack)
            {
                // The close button hides the window on the client without a postback.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();


                //钢材
                this.drpSTE_ID.DataTextField = "STE_Code";
                this.drpSTE_ID.DataValueField = "STE_ID";
                this.drpSTE_ID.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.drpSTE_ID.DataBind();
                // The save handler treats a selected value of "null" as no choice, so the
                // placeholder row must not be saved as a steel id.
                Funs.FineUIPleaseSelect(this.drpSTE_ID);

                //是否热处理
                this.drpIsHot.DataTextField = "Text";
                this.drpIsHot.DataValueField = "Value";
                this.drpIsHot.DataSource = DropListService.IsTrueOrFalseDrpList();
                this.drpIsHot.DataBind();

                //检测设备
                this.drpTestingEquipment.DataTextField = "Text";
                this.drpTestingEquipment.DataValueField = "Value";
                this.drpTestingEquipment.DataSource = DropListService.TestingEquipmentListItem();
                this.drpTestingEquipment.DataBind();
                Funs.FineUIPleaseSelect(this.drpTestingEquipment);

                // The id comes from the query string or form; when it is missing or empty the page
                // works in add mode.
                this.TestingParametersId = Request.Params["TestingParametersId"];
                if (!string.IsNullOrEmpty(this.TestingParametersId))
                {
                    var item = BLL.HJGL_TestingParametersService.GetTestingParametersById(this.TestingParametersId);
                    if (item != null)
                    {
                        this.txtWeldSpecification.Text = item.WeldSpecification;
                        // Stored steel and equipment ids are selected only when present, leaving
                        // the placeholder selected otherwise.
                        if (!string.IsNullOrEmpty(item.STE_ID))
                        {
                            this.drpSTE_ID.SelectedValue = item.STE_ID;
                        }
                        this.txtTestingTime.Text = item.TestingTime;
                        // The yes/no list is matched by the text of IsHot, so its values must read
                        // "True" or "False".
                        this.drpIsHot.SelectedValue = item.IsHot.ToString();
                        this.txtImageQualityModel.Text = item.ImageQualityModel;
                        this.txtWireDiameterCode.Text = item.WireDiameterCode;
                        if (!string.IsNullOrEmpty(item.TestingEquipment))
                        {
                            this.drpTestingEquipment.SelectedValue = item.TestingEquipment;
                        }
                        this.txtFilmModel.Text = item.FilmModel;
                        this.txtIntensifyingWay.Text = item.IntensifyingWay;
                        this.txtTubeVoltage.Text = item.TubeVoltage;
                        this.txtSourceActivity.Text = item.SourceActivity;
                        this.txtExposureTime.Text = item.ExposureTime;
                        this.txtTransilluminationMode.Text = item.TransilluminationMode;
                        this.txtFocalLength.Text = item.FocalLength;
                        // The two numeric fields stay blank when the stored value is null.
                        if (item.TransilluminationNum != null)
                        {
                            this.txtTransilluminationNum.Text = Convert.ToString(item.TransilluminationNum);
                        }
                        if (item.EffectiveLength != null)
                        {
                            this.txtEffectiveLength.Text = Convert.ToString(item.EffectiveLength);
                        }
                    }
                }
                else
                {
                    // A new record defaults to no heat treatment.
                    this.drpIsHot.SelectedValue = "False";
                }
            }
        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Only the add path checks the "增加" button permission; when an id is already held, the
            // save goes ahead without this check.
            if (string.IsNullOrEmpty(this.TestingParametersId) && !BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C3D3402A-B7B2-4887-97B0-6211D21469DC", "增加"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // Every field is rebuilt from the controls, so the update writes the whole record and
            // not only changed fields.
            Model.HJGL_WeldingManage_TestingParameters newItem = new Model.HJGL_WeldingManage_TestingParameters();
            newItem.WeldSpecification = this.txtWeldSpecification.Text.Trim();
            // A placeholder selection leaves STE_ID unset, so no steel is stored.
            if (this.drpSTE_ID.SelectedValue != "null")
            {
                newItem.STE_ID = this.drpSTE_ID.SelectedValue;
            }
            newItem.TestingTime = this.txtTestingTime.Text.Trim();
            // Convert.ToBoolean parses the selected "True" or "False" value.
            newItem.IsHot = Convert.ToBoolean(this.drpIsHot.SelectedValue);
            newItem.ImageQualityModel = this.txtImageQualityModel.Text.Trim();
            newItem.WireDiameterCode = this.txtWireDiameterCode.Text.Trim();
            if (this.drpTestingEquipment.SelectedValue != "null")
            {
                newItem.TestingEquipment =this.drpTestingEquipment.SelectedValue;
            }
            newItem.FilmModel = this.txtFilmModel.Text.Trim();
            newItem.IntensifyingWay = this.txtIntensifyingWay.Text.Trim();
            newItem.TubeVoltage = this.txtTubeVoltage.Text.Trim();
            newItem.SourceActivity = this.txtSourceActivity.Text.Trim();
            newItem.ExposureTime = this.txtExposureTime.Text.Trim();
            newItem.TransilluminationMode = this.txtTransilluminationMode.Text.Trim();
            newItem.FocalLength = this.txtFocalLength.Text.Trim();
            // Both numeric text boxes are parsed through Funs helpers, so a blank box is not
            // passed on as text.
            newItem.TransilluminationNum = Funs.GetNewIntOrZero(this.txtTransilluminationNum.Text.Trim());
            newItem.EffectiveLength = Funs.GetNewDecimalOrZero(this.txtEffectiveLength.Text.Trim());
            
            // An existing id means update; for example, after a first save in add mode the id is
            // set, so a second click on the same page updates that record instead of adding
            // another.
            if (!string.IsNullOrEmpty(this.TestingParametersId))
            {
                newItem.TestingParametersId = this.TestingParametersId;
                BLL.HJGL_TestingParametersService.UpdateTestingParameters(newItem);
                BLL.Sys_LogService.AddLog(Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改检测工艺参数");
            }
            else
            {
                // The new id is stored back into ViewState before the insert, so later saves on
                // this page target the same row.
                this.TestingParametersId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingManage_TestingParameters));
                newItem.TestingParametersId = this.TestingParametersId;
                BLL.HJGL_TestingParametersService.AddTestingParameters(newItem);
                BLL.Sys_LogService.AddLog(Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加检测工艺参数");
            }
           
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            // Hides the popup and posts back to the page that opened it.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
    }
}
