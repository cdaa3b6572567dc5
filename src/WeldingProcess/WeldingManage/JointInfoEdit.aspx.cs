/*
 * Adds or edits a single weld joint on a pipeline. On first load the page reads the joint and
 * pipeline ids from the query string, fills every pick list, and copies the stored joint into the
 * form; with no joint id the form starts empty and saving inserts a new record. Saving checks the
 * user's save right, the required fields, the welding-method rule and code uniqueness, then builds
 * a joint object from the form. That object is inserted, or replaces the full record, or, for a
 * joint that already has a welding daily record, only its remark is changed. The cancel checkbox
 * is written to the database as soon as it changes, apart from the save button.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using FineUIPro;
using BLL;
using Resources;

namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class JointInfoEdit : PageBase
    {
        #region 定义变量
        /// <summary>
        /// 管线Id
        /// </summary>
        private string PipelineId
        {
            // Starts from the query string and is replaced by the joint's own pipeline when an
            // existing joint loads. It is used in the code check and on the saved joint.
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
        /// 焊口Id
        /// </summary>
        public string WeldJointId
        {
            // An empty or null value means a new joint: save then inserts instead of updating, and
            // the cancel checkbox finds no record to change.
            get
            {
                return (string)ViewState["WeldJointId"];
            }
            set
            {
                ViewState["WeldJointId"] = value;
            }
        }

        /// <summary>
        /// Taken from the joint when one loads, otherwise from the pipeline, and copied onto the
        /// saved joint.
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

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request loads ids and data; postbacks keep them through view state.
            if (!IsPostBack)
            {
                this.WeldJointId = Request.Params["WeldJointId"];
                this.PipelineId = Request.Params["PipelineId"];

                Model.Pipeline_Pipeline pipeline = BLL.Pipeline_PipelineService.GetPipelineByPipelineId(this.PipelineId);
                if (pipeline != null)
                {
                    this.ProjectId = pipeline.ProjectId;
                }
                // For an existing joint, the joint's stored pipeline and project replace the
                // values from the query string, so saves stay on the joint's own pipeline.
                Model.View_Pipeline_WeldJoint jointInfo = BLL.Pipeline_WeldJointService.GetViewWeldJointById(this.WeldJointId);
                if (jointInfo != null)
                {
                    this.PipelineId = jointInfo.PipelineId;
                    this.ProjectId = jointInfo.ProjectId;
                }
                // The lists must be bound before LoadPageInfo, because setting SelectedValue
                // chooses among items that already exist.
                this.LoadDropDownList();
                this.LoadPageInfo(jointInfo);
                this.LoadPageInfo(jointInfo);
            }
        }

        /// <summary>
        /// 下拉选择框
        /// </summary>
        private void LoadDropDownList()
        {
            // On this page the piping class is chosen by the user and is required on save.
            BLL.Base_PipingClassService.InitPipingClassDropDownList(this.drpPipingClass, true, Resources.Lan.PleaseSelect);
            BLL.Base_MaterialService.InitMaterialDropDownList(this.drpMaterial1, true, Resources.Lan.PleaseSelect);
            BLL.Base_MaterialService.InitMaterialDropDownList(this.drpMaterial2, true, Resources.Lan.PleaseSelect);

            BLL.Base_WeldTypeService.InitWeldTypeDropDownList(this.drpWeldType, Resources.Lan.PleaseSelect, false);

            BLL.Base_WeldingMethodService.InitWeldingMethodDropDownList(this.drpWeldingMethod, true, Resources.Lan.PleaseSelect);

            BLL.Base_GrooveTypeService.InitGrooveTypeDropDownList(this.drpGrooveType, true, Resources.Lan.PleaseSelect);

            this.drpJointAttribute.DataTextField = "Text";
            this.drpJointAttribute.DataValueField = "Value";
            this.drpJointAttribute.DataSource = BLL.DropListService.HJGL_JointAttributeItem();
            this.drpJointAttribute.DataBind();
            Funs.FineUIPleaseSelect(this.drpJointAttribute, Resources.Lan.PleaseSelect);
            
            // There are two component lists, one for each end, filled from the same source; both
            // are optional.
            BLL.Base_ComponentsService.InitComponentsDropDownList(this.drpPipeAssembly1, true, Resources.Lan.PleaseSelect);
            BLL.Base_ComponentsService.InitComponentsDropDownList(this.drpPipeAssembly2, true, Resources.Lan.PleaseSelect);
            BLL.Base_ConsumablesService.InitConsumablesDropDownList(this.drpWeldSilk, true, "1", Resources.Lan.PleaseSelect);
            BLL.Base_ConsumablesService.InitConsumablesDropDownList(this.drpWeldMat, true, "2", Resources.Lan.PleaseSelect);

            this.drpWeldingLocation.DataTextField = "WeldingLocationCode";
            this.drpWeldingLocation.DataValueField = "WeldingLocationId";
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
        /// 装载页面
        /// </summary>
        /// <param name="jointInfo"></param>
        protected void LoadPageInfo(Model.View_Pipeline_WeldJoint jointInfo)
        {
            // A null joint leaves every control empty or at its placeholder, which is how a new
            // joint starts.
            if (jointInfo != null)
            {
                this.txtWeldJointCode.Text = jointInfo.WeldJointCode;
                // Ids are only assigned when they are present, so a blank stored value keeps the
                // placeholder selected.
                if (!String.IsNullOrEmpty(jointInfo.PipingClassId))
                {
                    this.drpPipingClass.SelectedValue = jointInfo.PipingClassId;
                }
                this.txtPipeSegment.Text = jointInfo.PipeSegment;
                if (!String.IsNullOrEmpty(jointInfo.Material1Id))
                {
                    this.drpMaterial1.SelectedValue = jointInfo.Material1Id;
                }
                if (!String.IsNullOrEmpty(jointInfo.Material2Id))
                {
                    this.drpMaterial2.SelectedValue = jointInfo.Material2Id;
                }
                if (!String.IsNullOrEmpty(jointInfo.WeldTypeId))
                {
                    this.drpWeldType.SelectedValue = jointInfo.WeldTypeId;
                }
                this.txtSpecification.Text = jointInfo.Specification;
                if (jointInfo.Size != null)
                {
                    this.txtSize.Text = jointInfo.Size.ToString();
                }
                if (jointInfo.Dia != null)
                {
                    this.txtDia.Text = jointInfo.Dia.ToString();
                }
                if (jointInfo.Thickness != null)
                {
                    this.txtThickness.Text = jointInfo.Thickness.ToString();
                }
                if (!String.IsNullOrEmpty(jointInfo.WeldingMethodId))
                {
                    this.drpWeldingMethod.SelectedValue = jointInfo.WeldingMethodId;
                }
                this.txtHeartNo1.Text = jointInfo.HeartNo1;
                this.txtHeartNo2.Text = jointInfo.HeartNo2;
                if (!String.IsNullOrEmpty(jointInfo.GrooveTypeId))
                {
                    this.drpGrooveType.SelectedValue = jointInfo.GrooveTypeId;
                }
                if (!String.IsNullOrEmpty(jointInfo.JointAttribute))
                {
                    this.drpJointAttribute.SelectedValue = jointInfo.JointAttribute;
                }
                if (!String.IsNullOrEmpty(jointInfo.PipeAssembly1Id))
                {
                    this.drpPipeAssembly1.SelectedValue = jointInfo.PipeAssembly1Id;
                }
                if (!String.IsNullOrEmpty(jointInfo.PipeAssembly2Id))
                {
                    this.drpPipeAssembly2.SelectedValue = jointInfo.PipeAssembly2Id;
                }
                if (!String.IsNullOrEmpty(jointInfo.WeldSilkId))
                {
                    this.drpWeldSilk.SelectedValue = jointInfo.WeldSilkId;
                }
                if (!String.IsNullOrEmpty(jointInfo.WeldMatId))
                {
                    this.drpWeldMat.SelectedValue = jointInfo.WeldMatId;
                }
                if (!String.IsNullOrEmpty(jointInfo.WeldingLocationId))
                {
                    this.drpWeldingLocation.SelectedValue = jointInfo.WeldingLocationId;
                }
                // The nullable hot-process flag maps to the list values "True" and "False"; null
                // keeps the placeholder.
                if (jointInfo.IsHotProess == true)
                {
                    this.drpIsHotProess.SelectedValue = "True";
                }
                else if (jointInfo.IsHotProess == false)
                {
                    this.drpIsHotProess.SelectedValue = "False";
                }
                // The checkbox is only ever checked here; a false or unset flag leaves it at its
                // default.
                if (jointInfo.IsCancel == true)
                {
                    this.ckbIsCancel.Checked = true;
                }
                this.txtSystemNumber.Text = jointInfo.SystemNumber;
                this.txtTestPackageNo.Text = jointInfo.TestPackageNo;
                this.txtRemark.Text = jointInfo.Remark;
            }
        }

        /// <summary>
        /// 控制文本的状态，只读或者可操作
        /// </summary>
        /// <param name="readOnly"></param>
        private void TextIsReadOnly(bool readOnly)
        {
            // Text fields switch through Readonly and lists through the inverted Enabled value.
            // Groove type, location, hot process, specification, remark and the cancel checkbox
            // are not changed by this method.
            this.txtWeldJointCode.Readonly = readOnly;
            this.drpJointAttribute.Enabled = !readOnly;
            this.drpPipingClass.Enabled = !readOnly;
            this.txtPipeSegment.Readonly = readOnly;
            this.drpPipeAssembly1.Enabled = !readOnly;
            this.drpPipeAssembly2.Enabled = !readOnly;
            this.txtHeartNo1.Readonly = readOnly;
            this.txtHeartNo2.Readonly = readOnly;
            this.drpMaterial1.Enabled = !readOnly;
            this.txtSize.Readonly = readOnly;
            this.txtDia.Readonly = readOnly;
            this.drpMaterial2.Enabled = !readOnly;
            this.txtThickness.Readonly = readOnly;
            this.drpWeldType.Enabled = !readOnly;
            this.drpWeldingMethod.Enabled = !readOnly;
            this.drpWeldSilk.Enabled = !readOnly;
            this.drpWeldMat.Enabled = !readOnly;
            this.txtSystemNumber.Readonly = readOnly;
            this.txtTestPackageNo.Readonly = readOnly;

        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving needs the save right on the id string that is also written with the log
            // entries; without it only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", Const.BtnSave))
            {
                // Code, piping class, first material, weld type, joint attribute, size, diameter
                // and thickness are required. A list at Const._Null counts as not chosen.
                if (!string.IsNullOrEmpty(this.txtWeldJointCode.Text.Trim()) && this.drpPipingClass.SelectedValue != Const._Null 
                    && this.drpMaterial1.SelectedValue != Const._Null && this.drpWeldType.SelectedValue != Const._Null 
                    && this.drpJointAttribute.SelectedValue != Const._Null && !string.IsNullOrEmpty(this.txtSize.Text.Trim())
                    && !string.IsNullOrEmpty(this.txtDia.Text.Trim()) && !string.IsNullOrEmpty(this.txtThickness.Text.Trim()))
                {
                    Model.Base_WeldType weldType = Base_WeldTypeService.GetWeldTypeByWeldTypeId(this.drpWeldType.SelectedValue);
                    if (weldType != null)
                    {
                        // Any weld type whose code is not "SOB" needs a welding method. A weld
                        // type id that finds no record skips this check.
                        if (weldType.WeldTypeCode != "SOB")
                        {
                            if (this.drpWeldingMethod.SelectedValue == BLL.Const._Null)
                            {
                                Alert.ShowInTop("焊接方法不能为空", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    // The batch page passes an empty string here, but this page passes the current
                    // joint id along with the code and pipeline. A true result stops the save with
                    // a warning.
                    if (Pipeline_WeldJointService.IsExistWeldJointCode(this.txtWeldJointCode.Text.Trim(), PipelineId, this.WeldJointId))
                    {
                        Alert.ShowInTop(Resources.Lan.WeldingJointCodeExists, MessageBoxIcon.Warning);
                        return;
                    }
                    // A new object is built from the form on every save, and unchosen lists leave
                    // their fields null. For an update, this whole object is passed to
                    // UpdateWeldJoint.
                    Model.Pipeline_WeldJoint newJoint = new Model.Pipeline_WeldJoint();
                    newJoint.ProjectId = this.ProjectId;
                    newJoint.PipelineId = this.PipelineId;
                    newJoint.WeldJointCode = this.txtWeldJointCode.Text.Trim();
                    if (this.drpPipingClass.SelectedValue != Const._Null)
                    {
                        newJoint.PipingClassId = this.drpPipingClass.SelectedValue;
                    }

                    if (this.drpJointAttribute.SelectedValue != Const._Null)
                    {
                        newJoint.JointAttribute = this.drpJointAttribute.SelectedValue;
                        // The attribute "活动S" gives joint area "S", and any other chosen attribute
                        // gives "F".
                        if (this.drpJointAttribute.SelectedValue == "活动S")
                        {
                            newJoint.JointArea = "S";
                        }
                        else
                        {
                            newJoint.JointArea = "F";
                        }
                    }
                    newJoint.PipeSegment = this.txtPipeSegment.Text.Trim();
                    if (this.drpMaterial1.SelectedValue != Const._Null)
                    {
                        newJoint.Material1Id = this.drpMaterial1.SelectedValue;
                    }
                    if (this.drpMaterial2.SelectedValue != Const._Null)
                    {
                        newJoint.Material2Id = this.drpMaterial2.SelectedValue;
                    }
                    if (this.drpWeldType.SelectedValue != Const._Null)
                    {
                        newJoint.WeldTypeId = this.drpWeldType.SelectedValue;
                    }
                    newJoint.Specification = this.txtSpecification.Text.Trim();
                    newJoint.Size = Funs.GetNewDecimal(this.txtSize.Text.Trim());
                    newJoint.Dia = Funs.GetNewDecimal(this.txtDia.Text.Trim());
                    newJoint.Thickness = Funs.GetNewDecimal(this.txtThickness.Text.Trim());
                    if (this.drpWeldingMethod.SelectedValue != Const._Null)
                    {
                        newJoint.WeldingMethodId = this.drpWeldingMethod.SelectedValue;
                    }
                    newJoint.HeartNo1 = this.txtHeartNo1.Text.Trim();
                    newJoint.HeartNo2 = this.txtHeartNo2.Text.Trim();
                    if (this.drpGrooveType.SelectedValue != Const._Null)
                    {
                        newJoint.GrooveTypeId = this.drpGrooveType.SelectedValue;
                    }
                    if (this.drpPipeAssembly1.SelectedValue != Const._Null)
                    {
                        newJoint.PipeAssembly1Id = this.drpPipeAssembly1.SelectedValue;
                    }
                    if (this.drpPipeAssembly2.SelectedValue != Const._Null)
                    {
                        newJoint.PipeAssembly2Id = this.drpPipeAssembly2.SelectedValue;
                    }
                    if (this.drpWeldSilk.SelectedValue != Const._Null)
                    {
                        newJoint.WeldSilkId = this.drpWeldSilk.SelectedValue;
                    }
                    if (this.drpWeldMat.SelectedValue != Const._Null)
                    {
                        newJoint.WeldMatId = this.drpWeldMat.SelectedValue;
                    }
                    if (this.drpIsHotProess.SelectedValue != Const._Null)
                    {
                        newJoint.IsHotProess = Convert.ToBoolean(this.drpIsHotProess.SelectedValue);
                    }
                    if (this.drpWeldingLocation.SelectedValue != Const._Null)
                    {
                        newJoint.WeldingLocationId = this.drpWeldingLocation.SelectedValue;
                    }
                    newJoint.SystemNumber = this.txtSystemNumber.Text.Trim();
                    newJoint.TestPackageNo = this.txtTestPackageNo.Text.Trim();
                    newJoint.Remark = this.txtRemark.Text.Trim();
                    // Cancel is only set when the box is checked; an unchecked box leaves IsCancel
                    // unset on this object.
                    if (ckbIsCancel.Checked)
                    {
                        newJoint.IsCancel = true;
                    }
                    // No joint id means insert and log an add. Otherwise the stored joint decides
                    // between a remark-only change and a full update.
                    if (string.IsNullOrEmpty(this.WeldJointId))
                    {
                        Pipeline_WeldJointService.AddWeldJoint(newJoint);
                        BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", BLL.Const.BtnAdd, string.Empty);
                    }
                    else
                    {
                        // The stored record is read to see whether it already has a
                        // WeldingDailyId.
                        Model.Pipeline_WeldJoint joint = BLL.Pipeline_WeldJointService.GetWeldJointByWeldJointId(this.WeldJointId);
                        if (!string.IsNullOrEmpty(joint.WeldingDailyId))  ////已报焊口 只可改备注字段
                        {
                            // An empty remark box keeps the old remark, and every other form field
                            // is dropped on this path. No log entry is written here.
                            if (this.txtRemark.Text != "")
                                joint.Remark = this.txtRemark.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                        else
                        {
                            // The full update carries the existing id and is logged as a modify
                            // together with that id.
                            newJoint.WeldJointId = this.WeldJointId;
                            Pipeline_WeldJointService.UpdateWeldJoint(newJoint);
                            BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", BLL.Const.BtnModify, newJoint.WeldJointId);
                        }
                    }
                    // The registered script hides this window with a postback, and a success
                    // notice is shown.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                    ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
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
        /// 是否作废
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ckbIsCancel_OnCheckedChanged(object sender, EventArgs e)
        {
            // Runs on each change of the checkbox, under the same save right. It writes IsCancel
            // for the stored joint at once, whether the box is checked or cleared.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", Const.BtnSave))
            {
                var db = Funs.DB;
                // If no joint matches, as for a new one, nothing is written and no message is
                // shown.
                var q = db.Pipeline_WeldJoint.FirstOrDefault(x => x.WeldJointId == this.WeldJointId);
                if (q != null)
                {
                    q.IsCancel = this.ckbIsCancel.Checked;
                    db.SubmitChanges();
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                    ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Rebuilds the specification only when both diameter and thickness are filled: 114.3 and 6
        /// give "Φ114.3*6". Otherwise the text is left unchanged.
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
