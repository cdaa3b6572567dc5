/*
 * Creates a run of weld joints on one pipeline in a single save. On first load the page keeps the
 * pipeline id from the query string in view state, fills the pick lists, and shows the pipeline's
 * code with its work area, installation and unit. On save it checks the user's save right and the
 * required fields, then builds one joint from the form. It inserts that joint once per number in
 * the start–stop range under a generated code, skipping codes the pipeline already has. A change
 * to diameter or wall thickness rebuilds the specification text.
 */
using System;
using System.Data;
using System.Linq;
using BLL;
using System.Web.UI;
using FineUIPro;
using Model;
using Resources;
namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class JointInfoBatchEdit : PageBase
    {
        /// <summary>
        /// 管线Id
        /// </summary>
        private string PipelineId
        {
            // Kept in view state so that the id read from the query string on first load is still
            // there on the postback that saves.
            get
            {
                return (string)ViewState["PipelineId"];
            }
            set
            {
                ViewState["PipelineId"] = value;
            }
        }

        /// <summary>
        /// Set from the loaded pipeline in LoadShowInfo and copied onto every new joint; it stays
        /// null if no pipeline was found for the id.
        /// </summary>
        private string ProjectId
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

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request reads the query string and fills the form. Postbacks rely on
            // view state for the ids and on the controls' own state for the lists.
            if (!IsPostBack)
            {
                this.PipelineId = Request.Params["PipelineId"];
                this.LoadDropDownList();
                this.LoadShowInfo();
            }
        }

        /// <summary>
        /// 下拉选择框
        /// </summary>
        private void LoadDropDownList()
        {
            // Both material lists are filled from the same source, but only the first one is
            // required on save.
            Base_MaterialService.InitMaterialDropDownList(this.drpMaterial1, true, Resources.Lan.PleaseSelect);
            Base_MaterialService.InitMaterialDropDownList(this.drpMaterial2, true, Resources.Lan.PleaseSelect);

            // The weld-type choice is required, and it also decides whether a welding method must
            // be chosen before saving.
            BLL.Base_WeldTypeService.InitWeldTypeDropDownList(this.drpWeldType, Resources.Lan.PleaseSelect, false);

            BLL.Base_GrooveTypeService.InitGrooveTypeDropDownList(this.drpGrooveType, true, Resources.Lan.PleaseSelect);

            this.drpJointAttribute.DataTextField = "Text";
            this.drpJointAttribute.DataValueField = "Value";
            this.drpJointAttribute.DataSource = BLL.DropListService.HJGL_JointAttributeItem();
            this.drpJointAttribute.DataBind();
            Funs.FineUIPleaseSelect(this.drpJointAttribute, Resources.Lan.PleaseSelect);
            
            BLL.Base_WeldingMethodService.InitWeldingMethodDropDownList(this.drpWeldingMethod, true, Resources.Lan.PleaseSelect);

            // The same consumables helper fills two lists, which differ only by the argument "1"
            // for the silk list and "2" for the mat list.
            BLL.Base_ConsumablesService.InitConsumablesDropDownList(this.drpWeldSilk, true, "1", Resources.Lan.PleaseSelect);
            BLL.Base_ConsumablesService.InitConsumablesDropDownList(this.drpWeldMat, true, "2", Resources.Lan.PleaseSelect);

            this.drpWeldingLocation.DataTextField = "WeldingLocationCode";
            this.drpWeldingLocation.DataValueField = "WeldingLocationId";
            // Locations are listed in order of their code, with the code shown as the text and the
            // id kept as the value.
            this.drpWeldingLocation.DataSource = Funs.DB.Base_WeldingLocation.OrderBy(x => x.WeldingLocationCode);
            this.drpWeldingLocation.DataBind();
            Funs.FineUIPleaseSelect(this.drpWeldingLocation, Resources.Lan.PleaseSelect);

            this.drpIsHotProess.DataValueField = "Value";
            this.drpIsHotProess.DataTextField = "Text";
            this.drpIsHotProess.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
            this.drpIsHotProess.DataBind();
            Funs.FineUIPleaseSelect(this.drpIsHotProess, Resources.Lan.PleaseSelect);
        }

        /// <summary>
        ///  加载页面数据
        /// </summary>
        private void LoadShowInfo()
        {
            // The header is filled through a chain of lookups: the pipeline, then its work area,
            // then that area's installation and unit. Each lookup that finds nothing leaves its
            // labels blank.
            Model.Pipeline_Pipeline pipeline = BLL.Pipeline_PipelineService.GetPipelineByPipelineId(this.PipelineId);
            if (pipeline != null)
            {
                this.ProjectId = pipeline.ProjectId;
                this.txtPipelineCode.Text = pipeline.PipelineCode;
                Model.Project_WorkArea workArea = BLL.Project_WorkAreaService.GetProject_WorkAreaByWorkAreaId(pipeline.WorkAreaId);
                if (workArea != null)
                {
                    this.txtWorkAreaId.Text = workArea.WorkAreaCode;
                    Model.Project_Installation installation = BLL.Project_InstallationService.GetProject_InstallationByInstallationId(workArea.InstallationId);
                    if (installation != null)
                    {
                        this.lbInstallationName.Text = installation.InstallationName;
                    }
                    Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(workArea.UnitId);
                    if (unit != null)
                    {
                        this.lbUnitName.Text = unit.UnitName;
                    }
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
            // Saving needs the save right on the id string that is also written with each log
            // entry; without that right only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", Const.BtnSave))
            {
                // Specification, first material, weld type, joint attribute, size, diameter and
                // thickness are all required, and a list left at Const._Null counts as empty. The
                // second material, method, groove type, location and consumables are optional.
                if (!string.IsNullOrEmpty(this.txtSpecification.Text.Trim())
                && this.drpMaterial1.SelectedValue != Const._Null && this.drpWeldType.SelectedValue != Const._Null
                && this.drpJointAttribute.SelectedValue != Const._Null && !string.IsNullOrEmpty(this.txtSize.Text.Trim())
                && !string.IsNullOrEmpty(this.txtDia.Text.Trim()) && !string.IsNullOrEmpty(this.txtThickness.Text.Trim()))
                {
                    Model.Base_WeldType weldType = Base_WeldTypeService.GetWeldTypeByWeldTypeId(this.drpWeldType.SelectedValue);
                    if (weldType != null)
                    {
                        // Any weld type whose code is not "SOB" also needs a welding method. A
                        // weld type id that finds no record skips this check.
                        if (weldType.WeldTypeCode != "SOB")
                        {
                            if (this.drpWeldingMethod.SelectedValue == BLL.Const._Null)
                            {
                                Alert.ShowInTop("焊接方法不能为空", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    // These are the start and stop numbers of the range. For example, 8 and 11
                    // give four joints, while a stop number below the start is refused before
                    // anything is written.
                    Int32 strat = Funs.GetNewIntOrZero(this.txtWeldJointCode1.Text.Trim());
                    Int32 orId = Funs.GetNewIntOrZero(this.txtWeldJointCode2.Text.Trim());
                    if (orId < strat)
                    {
                        Alert.ShowInTop(Resources.Lan.StopBigStart, MessageBoxIcon.Warning);
                        return;
                    }
                    // One joint object is filled from the form and reused for the whole range;
                    // only its code changes between inserts.
                    Model.Pipeline_WeldJoint newJoint = new Model.Pipeline_WeldJoint();
                    newJoint.ProjectId = this.ProjectId;
                    newJoint.PipelineId = this.PipelineId;
                    newJoint.WeldJointCode = this.txtWeldJointCode.Text.Trim();
                    newJoint.Specification = this.txtSpecification.Text.Trim();
                    if (this.drpMaterial1.SelectedValue != Const._Null)
                    {
                        newJoint.Material1Id = this.drpMaterial1.SelectedValue;
                    }
                    if (this.drpMaterial2.SelectedValue != Const._Null)
                    {
                        newJoint.Material2Id = this.drpMaterial2.SelectedValue;
                    }
                    if (this.drpJointAttribute.SelectedValue != Const._Null)
                    {
                        newJoint.JointAttribute = this.drpJointAttribute.SelectedValue;
                        // The attribute "活动S" maps to joint area "S", and every other chosen
                        // attribute maps to "F".
                        if (this.drpJointAttribute.SelectedValue == "活动S")
                        {
                            newJoint.JointArea = "S";
                        }
                        else
                        {
                            newJoint.JointArea = "F";
                        }
                    }
                    if (this.drpWeldType.SelectedValue != Const._Null)
                    {
                        newJoint.WeldTypeId = this.drpWeldType.SelectedValue;
                    }
                    newJoint.Size = Funs.GetNewDecimal(this.txtSize.Text);
                    newJoint.Dia = Funs.GetNewDecimal(this.txtDia.Text);
                    newJoint.Thickness = Funs.GetNewDecimal(this.txtThickness.Text);
                    // The piping class is not on this form, so it is read again from the pipeline
                    // record.
                    newJoint.PipingClassId = Pipeline_PipelineService.GetPipelineByPipelineId(this.PipelineId).PipingClassId;
                    if (this.drpJointAttribute.SelectedValue != Const._Null)
                    {
                        newJoint.JointAttribute = this.drpJointAttribute.SelectedValue;
                    }

                    if (this.drpWeldingMethod.SelectedValue != Const._Null)
                    {
                        newJoint.WeldingMethodId = this.drpWeldingMethod.SelectedValue;
                    }
                    if (this.drpWeldSilk.SelectedValue != Const._Null)
                    {
                        newJoint.WeldSilkId = this.drpWeldSilk.SelectedValue;
                    }
                    if (this.drpWeldMat.SelectedValue != Const._Null)
                    {
                        newJoint.WeldMatId = this.drpWeldMat.SelectedValue;
                    }
                    if (this.drpGrooveType.SelectedValue != Const._Null)
                    {
                        newJoint.GrooveTypeId = this.drpGrooveType.SelectedValue;
                    }
                    if (this.drpWeldingLocation.SelectedValue != Const._Null)
                    {
                        newJoint.WeldingLocationId = this.drpWeldingLocation.SelectedValue;
                    }
                    if (this.drpIsHotProess.SelectedValue != Const._Null)
                    {
                        // The hot-process list value is converted with Convert.ToBoolean, so the
                        // list's values must be text that this method accepts as a boolean.
                        newJoint.IsHotProess = Convert.ToBoolean(this.drpIsHotProess.SelectedValue);
                    }
                    // Numbers below 10 get a leading zero: prefix "A" with range 8 to 11 gives
                    // A08, A09, A10 and A11. Larger numbers are appended as they are.
                    for (Int32 i = strat; i <= orId; i++)
                    {
                        if (i < 10)
                        {
                            newJoint.WeldJointCode = this.txtWeldJointCode.Text.Trim() + "0" + Convert.ToString(i);
                        }
                        else
                        {
                            newJoint.WeldJointCode = this.txtWeldJointCode.Text.Trim() + Convert.ToString(i);
                        }
                        // A code the pipeline already has is skipped without a warning. Only new
                        // codes are inserted, and each insert writes one add log entry.
                        if (!Pipeline_WeldJointService.IsExistWeldJointCode(newJoint.WeldJointCode, this.PipelineId, string.Empty))
                        {
                            Pipeline_WeldJointService.AddWeldJoint(newJoint);
                            BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", BLL.Const.BtnAdd, string.Empty);

                        }
                    }
                    // Success is reported even when every code in the range already existed. The
                    // registered script then hides the active window and refreshes the page.
                    Alert.ShowInTop(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                    PageContext.RegisterStartupScript(FineUIPro.ActiveWindow.GetHideRefreshReference());
                }
                else
                {
                    Alert.ShowInTop(Resources.Lan.RequestPages, MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Rebuilds the specification only when both diameter and thickness are filled: 114.3 and 6
        /// give "Φ114.3*6". Otherwise the text is left as it was.
        /// </summary>
        protected void txtText_TextChanged(object sender, EventArgs e)
        {
            string dia = string.Empty;
            if (!string.IsNullOrEmpty(this.txtDia.Text.Trim()))
            {
                dia = this.txtDia.Text.Trim();
                if (!string.IsNullOrEmpty(this.txtThickness.Text.Trim()))
                {
                    this.txtSpecification.Text = "Φ" + dia + "*" + this.txtThickness.Text.Trim();
                }
            }

        }

    }
}
