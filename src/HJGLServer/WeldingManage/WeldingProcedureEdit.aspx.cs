/*
 * Code-behind for a pop-up form that creates or edits one welding procedure record and its
 * attachments. On first load it fills four drop-downs from the service layer. If the request
 * carries WeldingProcedureId, it loads that record into the controls, looking up each chosen
 * steel's material class and group for display. Save and attachment upload both call SaveData,
 * which builds a fresh model from the controls. SaveData adds the record when no id is held yet
 * and updates it otherwise. The id kept in ViewState is the state those handlers share, so a
 * record added once is updated on every later save from the same page.
 */
using System;
using System.Web.UI;
using BLL;

namespace FineUIPro.Web.HJGLServer.WeldingManage
{
    public partial class WeldingProcedureEdit : PageBase
    {
        /// <summary>
        /// Kept in ViewState rather than a field so the id survives postbacks; SaveData writes it
        /// after an insert, which turns later saves on this page into updates.
        /// </summary>
        private string WeldingProcedureId
        {
            get
            {
                return (string)ViewState["WeldingProcedureId"];
            }
            set
            {
                ViewState["WeldingProcedureId"] = value;
            }
        }


        /// <summary>
        /// Everything runs only on the first GET, because postbacks restore control values and
        /// ViewState themselves; rebinding here would discard the user's selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Closing hides the hosting window on the client without a postback, so nothing is
                // saved.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                ///下拉框绑定
                this.drpSteel1.DataTextField = "STE_Name";
                this.drpSteel1.DataValueField = "STE_ID";
                this.drpSteel1.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.drpSteel1.DataBind();
                // Adds the "please select" entry after DataBind; elsewhere the code treats the
                // value "null" as that placeholder.
                Funs.FineUIPleaseSelect(this.drpSteel1);

                this.drpSteel2.DataTextField = "STE_Name";
                this.drpSteel2.DataValueField = "STE_ID";
                this.drpSteel2.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.drpSteel2.DataBind();
                Funs.FineUIPleaseSelect(this.drpSteel2);

                this.drpWeldingMethodId.DataTextField = "WME_Name";
                this.drpWeldingMethodId.DataValueField = "WME_ID";
                this.drpWeldingMethodId.DataSource = BLL.HJGL_WeldingMethodService.GetWeldMethodNameList();
                this.drpWeldingMethodId.DataBind();
                Funs.FineUIPleaseSelect(this.drpWeldingMethodId);

                this.drpStandardId.DataTextField = "StandardCode";
                this.drpStandardId.DataValueField = "StandardId";
                this.drpStandardId.DataSource = BLL.HJGL_StandardService.GetStandardList();
                this.drpStandardId.DataBind();
                Funs.FineUIPleaseSelect(this.drpStandardId);

                //加载信息
                WeldingProcedureId = Request.Params["WeldingProcedureId"];
                // The id comes from the query or form parameters, and an empty value means a new
                // record; it is also stored in ViewState here so the save handlers can see it.
                if (!string.IsNullOrEmpty(WeldingProcedureId))
                {
                    // A missing record leaves the form empty with no date filled in, and the id
                    // stays set, so a later save goes down the update path with that id.
                    var wld = BLL.HJGL_WeldingManage_WeldingProcedureService.GetWeldingProcedureById(WeldingProcedureId);
                    if (wld != null)
                    {
                        this.txtWeldingProcedureCode.Text = wld.WeldingProcedureCode;
                        // CompileDate is nullable; a null value leaves the date picker empty
                        // rather than showing a default.
                        if (wld.CompileDate.HasValue)
                        {
                            this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", wld.CompileDate);
                        }
                        // Setting SelectedValue assumes the stored steel id is among the bound
                        // items from GetSteelList.
                        if (!string.IsNullOrEmpty(wld.STE_ID1))
                        {
                            this.drpSteel1.SelectedValue = wld.STE_ID1;
                            // The class and group boxes are derived from the steel, not stored on
                            // the procedure, so they are looked up again each time; each lookup
                            // step is skipped quietly when a key is empty or nothing is found.
                            var steel = BLL.HJGL_MaterialService.GetSteelBySteID(wld.STE_ID1);
                            if (steel != null)
                            {
                                if (!string.IsNullOrEmpty(steel.MaterialType))
                                {
                                    var mc = BLL.HJGL_MaterialClassService.GetMaterialClassById(steel.MaterialType);
                                    if (mc != null)
                                    {
                                        this.txtMaterialClass1.Text = mc.MaterialClass;
                                    }
                                }
                                if (!string.IsNullOrEmpty(steel.MaterialGroup))
                                {
                                    var mg = BLL.HJGL_MaterialGroupService.GetMaterialGroupById(steel.MaterialGroup);
                                    if (mg != null)
                                    {
                                        this.txtMaterialGroup1.Text = mg.MaterialGroup;
                                    }
                                }
                            }
                        }
                        // The second steel follows the same lookup chain as the first, filling the
                        // "2" boxes.
                        if (!string.IsNullOrEmpty(wld.STE_ID2))
                        {
                            this.drpSteel2.SelectedValue = wld.STE_ID2;
                            var steel = BLL.HJGL_MaterialService.GetSteelBySteID(wld.STE_ID2);
                            if (steel != null)
                            {
                                if (!string.IsNullOrEmpty(steel.MaterialType))
                                {
                                    var mc = BLL.HJGL_MaterialClassService.GetMaterialClassById(steel.MaterialType);
                                    if (mc != null)
                                    {
                                        this.txtMaterialClass2.Text = mc.MaterialClass;
                                    }
                                }
                                if (!string.IsNullOrEmpty(steel.MaterialGroup))
                                {
                                    var mg = BLL.HJGL_MaterialGroupService.GetMaterialGroupById(steel.MaterialGroup);
                                    if (mg != null)
                                    {
                                        this.txtMaterialGroup2.Text = mg.MaterialGroup;
                                    }
                                }
                            }
                        }
                        this.txtSpecifications.Text = wld.Specifications;
                        this.txtWeldingModel.Text = wld.WeldingModel;
                        this.txtWeldingGrade.Text = wld.WeldingGrade;
                        this.txtWeldingSpecifications.Text = wld.WeldingSpecifications;
                        this.txtWeldingPosition.Text = wld.WeldingPosition;
                        if (!string.IsNullOrEmpty(wld.WeldingMethodId))
                        {
                            this.drpWeldingMethodId.SelectedValue = wld.WeldingMethodId;
                        }
                        // Convert.ToString is used only for values that are present, so absent
                        // limits show as empty boxes instead of a zero.
                        if (wld.MinImpactDia != null)
                        {
                            this.txtMinImpactDia.Text = Convert.ToString(wld.MinImpactDia);
                        }
                        if (wld.MaxImpactDia != null)
                        {
                            this.txtMaxImpactDia.Text = Convert.ToString(wld.MaxImpactDia);
                        }
                        if (wld.MinImpactThickness != null)
                        {
                            this.txtMinImpactThickness.Text = Convert.ToString(wld.MinImpactThickness);
                        }
                        if (wld.MaxImpactThickness != null)
                        {
                            this.txtMaxImpactThickness.Text = Convert.ToString(wld.MaxImpactThickness);
                        }
                        if (wld.NoMinImpactThickness != null)
                        {
                            this.txtNoMinImpactThickness.Text = Convert.ToString(wld.NoMinImpactThickness);
                        }
                        if (wld.NoMaxImpactThickness != null)
                        {
                            this.txtNoMaxImpactThickness.Text = Convert.ToString(wld.NoMaxImpactThickness);
                        }
                        if (!string.IsNullOrEmpty(wld.StandardId))
                        {
                            this.drpStandardId.SelectedValue = wld.StandardId;
                        }
                        // IsHotTreatment is compared with true, so both null and false leave the
                        // box unchecked.
                        if (wld.IsHotTreatment == true)
                        {
                            this.cbkIsHotTreatment.Checked = true;
                        }
                        else
                        {
                            this.cbkIsHotTreatment.Checked = false;
                        }
                        this.txtRemark.Text = wld.Remark;

                        this.txtJointType.Text = wld.JointType;
                        this.txtMotorization.Text = wld.Motorization;
                        this.txtProtectiveGas.Text = wld.ProtectiveGas;
                        this.txtStretching.Text = wld.Stretching;
                        this.txtBend.Text = wld.Bend;
                        this.txtToAttack.Text = wld.ToAttack;
                        this.txtOthers.Text = wld.Others;
                    }
                }
                else
                {
                    // A new record starts with today's date in yyyy-MM-dd form.
                    this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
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
            // Permission is checked only when WeldingProcedureId is empty, that is, when this save
            // would add a record; the user needs the "增加" button right on this menu id.
            if (string.IsNullOrEmpty(WeldingProcedureId) && !BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "63CD1C52-1A87-4946-9CA7-8C3C2CB0CA2E", "增加"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // The first steel is the one required field, and the placeholder value "null" counts
            // as unselected; the second steel, method and standard may stay unselected.
            if (drpSteel1.SelectedValue == "null")
            {
                Alert.ShowInTop("材质1不能为空！", MessageBoxIcon.Warning);
                return;
            }
            
            // A success notice is then shown, and the window is closed with a postback reference
            // so the parent page can refresh.
            SaveData();
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        /// <summary>
        /// 保存数据方法
        /// </summary>
        private void SaveData()
        {
            // A new model object is built on every save, so any column not set below is sent to
            // the service with its default value, for both insert and update.
            Model.HJGL_WeldingProcedure_WeldingProcedure newWeldingProcedure = new Model.HJGL_WeldingProcedure_WeldingProcedure();
            newWeldingProcedure.WeldingProcedureCode = this.txtWeldingProcedureCode.Text.Trim();
            // Text from the date picker and number boxes goes through Funs helpers that produce
            // the nullable values the model expects; an empty box is passed to them as an empty
            // string after Trim.
            newWeldingProcedure.CompileDate = BLL.Funs.GetNewDateTime(this.txtCompileDate.Text.Trim());
            // Each drop-down maps the placeholder to an unset property instead of storing the
            // literal "null".
            if (drpSteel1.SelectedValue != "null")
            {
                newWeldingProcedure.STE_ID1 = drpSteel1.SelectedValue;
            }
            if (drpSteel2.SelectedValue != "null")
            {
                newWeldingProcedure.STE_ID2 = drpSteel2.SelectedValue;
            }
            newWeldingProcedure.Specifications = this.txtSpecifications.Text.Trim();
            newWeldingProcedure.WeldingModel = this.txtWeldingModel.Text.Trim();
            newWeldingProcedure.WeldingGrade = this.txtWeldingGrade.Text.Trim();
            newWeldingProcedure.WeldingSpecifications = this.txtWeldingSpecifications.Text.Trim();
            newWeldingProcedure.WeldingPosition = this.txtWeldingPosition.Text.Trim();
            if (drpWeldingMethodId.SelectedValue != "null")
            {
                newWeldingProcedure.WeldingMethodId = drpWeldingMethodId.SelectedValue;
            }
            newWeldingProcedure.Remark = this.txtRemark.Text.Trim();
            newWeldingProcedure.MinImpactThickness = BLL.Funs.GetNewDecimal(this.txtMinImpactThickness.Text.Trim());
            newWeldingProcedure.MaxImpactThickness = BLL.Funs.GetNewDecimal(this.txtMaxImpactThickness.Text.Trim());
            newWeldingProcedure.NoMinImpactThickness = BLL.Funs.GetNewDecimal(this.txtNoMinImpactThickness.Text.Trim());
            newWeldingProcedure.NoMaxImpactThickness = BLL.Funs.GetNewDecimal(this.txtNoMaxImpactThickness.Text.Trim());
            if (this.cbkIsHotTreatment.Checked)
            {
                newWeldingProcedure.IsHotTreatment = true;
            }
            else
            {
                newWeldingProcedure.IsHotTreatment = false;
            }
            newWeldingProcedure.MinImpactDia = BLL.Funs.GetNewDecimal(this.txtMinImpactDia.Text.Trim());
            newWeldingProcedure.MaxImpactDia = BLL.Funs.GetNewDecimal(this.txtMaxImpactDia.Text.Trim());
            if (drpStandardId.SelectedValue != "null")
            {
                newWeldingProcedure.StandardId = drpStandardId.SelectedValue;
            }
            newWeldingProcedure.JointType = this.txtJointType.Text.Trim();
            newWeldingProcedure.Motorization = this.txtMotorization.Text.Trim();
            newWeldingProcedure.ProtectiveGas = this.txtProtectiveGas.Text.Trim();
            newWeldingProcedure.Stretching = this.txtStretching.Text.Trim();
            newWeldingProcedure.Bend = this.txtBend.Text.Trim();
            newWeldingProcedure.ToAttack = this.txtToAttack.Text.Trim();
            newWeldingProcedure.Others = this.txtOthers.Text.Trim();
            // Example: a page opened without an id adds the record and stores the new id in
            // ViewState; a second Save click on the same page then updates that record instead of
            // adding another.
            if (!string.IsNullOrEmpty(WeldingProcedureId))
            {
                newWeldingProcedure.WeldingProcedureId = WeldingProcedureId;
                BLL.HJGL_WeldingManage_WeldingProcedureService.UpdateWeldingProcedure(newWeldingProcedure);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊接工艺评定台账");
            }
            else
            {
                // The id is written to ViewState before the insert, so the attachment handler and
                // later saves use the same key.
                WeldingProcedureId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_WeldingProcedure));
                newWeldingProcedure.WeldingProcedureId = WeldingProcedureId;
                BLL.HJGL_WeldingManage_WeldingProcedureService.AddWeldingProcedure(newWeldingProcedure);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊接工艺评定台账");
            }
        }

        /// <summary>
        /// 附件上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // canAdd becomes "1" whenever the window is opened, because the window opens only
            // inside the permission branch below.
            string canAdd = "0";
            // This needs the "提交" right, not the "增加" right checked by Save; without it the click
            // does nothing and shows no message.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "63CD1C52-1A87-4946-9CA7-8C3C2CB0CA2E", "提交"))
            {
                // A new record is saved first, without the steel check that Save runs, so the
                // upload page has a real id to attach files to.
                if (string.IsNullOrEmpty(WeldingProcedureId))
                {
                    SaveData();
                }
                canAdd = "1";
                // Example of the resulting URL: toKeyId=<the procedure
                // id>&path=FileUpload/HJGLServer/WeldingManage&menuId=<this page's menu
                // id>&edit=1, opened in Window1.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGLServer/WeldingManage&menuId={1}&edit={2}", WeldingProcedureId, "63CD1C52-1A87-4946-9CA7-8C3C2CB0CA2E", canAdd)));
            }
        }

        /// <summary>
        /// 材质1下拉框选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpSteel1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler fills the same class and group boxes as Page_Load, using the same
            // lookup chain, but for a selection the user has just made.
            if (drpSteel1.SelectedValue != "null")
            {
                var steel = BLL.HJGL_MaterialService.GetSteelBySteID(drpSteel1.SelectedValue);
                if (steel != null)
                {
                    if (!string.IsNullOrEmpty(steel.MaterialType))
                    {
                        var mc = BLL.HJGL_MaterialClassService.GetMaterialClassById(steel.MaterialType);
                        if (mc != null)
                        {
                            this.txtMaterialClass1.Text = mc.MaterialClass;
                        }
                    }
                    if (!string.IsNullOrEmpty(steel.MaterialGroup))
                    {
                        var mg = BLL.HJGL_MaterialGroupService.GetMaterialGroupById(steel.MaterialGroup);
                        if (mg != null)
                        {
                            this.txtMaterialGroup1.Text = mg.MaterialGroup;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 材质2下拉框选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpSteel2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler mirrors the first steel's handler, filling the "2" boxes from the
            // second steel.
            if (drpSteel2.SelectedValue != "null")
            {
                var steel = BLL.HJGL_MaterialService.GetSteelBySteID(drpSteel2.SelectedValue);
                if (steel != null)
                {
                    if (!string.IsNullOrEmpty(steel.MaterialType))
                    {
                        var mc = BLL.HJGL_MaterialClassService.GetMaterialClassById(steel.MaterialType);
                        if (mc != null)
                        {
                            this.txtMaterialClass2.Text = mc.MaterialClass;
                        }
                    }
                    if (!string.IsNullOrEmpty(steel.MaterialGroup))
                    {
                        var mg = BLL.HJGL_MaterialGroupService.GetMaterialGroupById(steel.MaterialGroup);
                        if (mg != null)
                        {
                            this.txtMaterialGroup2.Text = mg.MaterialGroup;
                        }
                    }
                }
            }
        }
    }
}
