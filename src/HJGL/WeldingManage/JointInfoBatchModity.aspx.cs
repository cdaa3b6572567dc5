/*
 * Lets a user edit several weld joints at once. The joint ids arrive comma-separated in the
 * jotIdList request parameter, the form is pre-filled from the first joint, and saving writes the
 * form values back to the listed joints one by one. On first load the drop-downs are bound before
 * stored values are selected into them, and the first joint's ISO_ID is kept in ViewState for
 * later postbacks. Change handlers on diameter, wall thickness, length, weld type, material and
 * heat treatment fill dependent fields while the user edits. On save, joints already found in a
 * batch detail or a heat-treatment trust item are only partly updated unless the current user is
 * the one held in BLL.Const.sysglyUserId.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class JointInfoBatchModity : PageBase
    {
        #region 变量

        /// <summary>
        /// ISO id of the first joint in the list, kept in ViewState so it survives postbacks. It is
        /// set only in LoadShowInfo and read by ddlJOTY_ID_SelectedIndexChanged to find the ISO
        /// record that drives the inspection defaults. It stays null if jotIdList is empty or the
        /// first joint is not found.
        /// </summary>
        private string ISO_ID
        {
            get
            {
                return (string)ViewState["ISO_ID"];
            }
            set
            {
                ViewState["ISO_ID"] = value;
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
            // Binding and pre-filling run only on the first request. On postbacks the controls
            // keep the user's edits through their own state, and re-running this would overwrite
            // them with the stored joint values.
            if (!IsPostBack)
            {
                // The lists must be bound first, because LoadShowInfo selects stored ids into them
                // and a value can only be selected once its item is in the list.
                this.LoadDropDownList();
                this.LoadShowInfo();
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        private void LoadDropDownList()
        {
            //材质1
            this.ddlSTE1.DataTextField = "STE_Code";
            this.ddlSTE1.DataValueField = "STE_ID";
            // Both material lists are bound to the same steel list, so material 2 can hold the
            // same id as material 1; ddlSTE1_SelectedIndexChanged relies on this when it copies
            // the selection across.
            this.ddlSTE1.DataSource = HJGL_MaterialService.GetSteelList();
            this.ddlSTE1.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlSTE1);

            //材质2
            this.ddlSTE2.DataTextField = "STE_Code";
            this.ddlSTE2.DataValueField = "STE_ID";
            this.ddlSTE2.DataSource = HJGL_MaterialService.GetSteelList();
            this.ddlSTE2.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlSTE2);

            //焊缝类型
            this.ddlJOTY_ID.DataTextField = "JOTY_Name";
            this.ddlJOTY_ID.DataValueField = "JOTY_ID";
            this.ddlJOTY_ID.DataSource = BLL.HJGL_WeldService.GetJointTypeNameList("2");
            this.ddlJOTY_ID.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlJOTY_ID);

            //坡口类型
            this.ddlJST_ID.DataTextField = "JST_Name";
            this.ddlJST_ID.DataValueField = "JST_ID";
            this.ddlJST_ID.DataSource = BLL.HJGL_GrooveService.GetSlopeTypeNameList();
            this.ddlJST_ID.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlJST_ID);

            //口属性
            this.ddlJointAttribute.DataTextField = "Text";
            this.ddlJointAttribute.DataValueField = "Value";
            this.ddlJointAttribute.DataSource = BLL.DropListService.HJGL_JointAttributeItem();
            this.ddlJointAttribute.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlJointAttribute);

            //焊接方法
            this.ddlWME_ID.DataTextField = "WME_Name";
            this.ddlWME_ID.DataValueField = "WME_ID";
            this.ddlWME_ID.DataSource = BLL.HJGL_WeldingMethodService.GetWeldMethodNameList();
            this.ddlWME_ID.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlWME_ID);

            //焊接位置
            this.ddlWLO_CODE.DataTextField = "Text";
            this.ddlWLO_CODE.DataValueField = "Value";
            this.ddlWLO_CODE.DataSource = BLL.DropListService.HJGL_WLO_CODEItem();
            this.ddlWLO_CODE.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlWLO_CODE);

            //装置
            this.drpInstallationId.DataTextField = "Text";
            this.drpInstallationId.DataValueField = "Value";
            // Installations are limited to the project the current user is logged into, so a joint
            // whose InstallationId belongs to another project finds no matching item here.
            drpInstallationId.DataSource = Project_InstallationService.GetInstallationList(this.CurrUser.LoginProjectId);
            drpInstallationId.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.drpInstallationId);
            //检测比例
            this.drpNDTR_ID.DataTextField = "NDTR_Name";
            this.drpNDTR_ID.DataValueField = "NDTR_ID";
            this.drpNDTR_ID.DataSource = BLL.HJGL_DetectionService.GetNDTRateNameList();
            this.drpNDTR_ID.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.drpNDTR_ID);
            //检测级别
            this.drpJOT_QualifiedLevel.DataTextField = "Text";
            this.drpJOT_QualifiedLevel.DataValueField = "Value";
            this.drpJOT_QualifiedLevel.DataSource = DropListService.HJGL_NDTClassItem();
            this.drpJOT_QualifiedLevel.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.drpJOT_QualifiedLevel);

            //焊丝
            this.ddlWeldSilk.DataTextField = "WMT_MatCode";
            this.ddlWeldSilk.DataValueField = "WMT_ID";
            // Welding wire and welding consumable lists come from the same service call, split by
            // the argument passed in, and both show WMT_MatCode while storing WMT_ID.
            this.ddlWeldSilk.DataSource = HJGL_ConsumablesService.GetMaterialList("1");
            this.ddlWeldSilk.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlWeldSilk);

            //焊材
            this.ddlWeldMat.DataTextField = "WMT_MatCode";
            this.ddlWeldMat.DataValueField = "WMT_ID";
            this.ddlWeldMat.DataSource = HJGL_ConsumablesService.GetMaterialList("2");
            this.ddlWeldMat.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlWeldMat);
        }

        /// <summary>
        /// 单据信息
        /// </summary>
        private void LoadShowInfo()
        {
            // The joint ids come from the query or form parameter jotIdList, for example
            // "J1,J2,J3". With no parameter the form stays blank apart from the bound lists.
            string jotId = Request.Params["jotIdList"];
            if (!string.IsNullOrEmpty(jotId))
            {
                string[] jotIds = jotId.Split(',');
                // The label shows the codes of all listed joints, built by the service from the
                // whole comma-separated string, while the field values below come only from the
                // first id, "J1" in the example.
                txtJointNoS.Text = BLL.HJGL_PW_JointInfoService.ConvertJointCodeString(jotId);
                var joint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(jotIds[0]);
                if (joint != null)
                {
                    this.ISO_ID = joint.ISO_ID;
                    this.txtJointDesc.Text = joint.JOT_JointDesc;
                    // A joint that already has a DReportID keeps its inspection rate locked;
                    // btnSave_Click matches this by skipping NDTR_ID for any joint that has a
                    // DReportID.
                    if (!string.IsNullOrEmpty(joint.DReportID))
                    {
                        this.drpNDTR_ID.Enabled = false;
                    }

                    // Besides selecting material 1, the hardness standard of that steel is shown
                    // read-only, the same lookup ddlSTE1_SelectedIndexChanged does when the user
                    // picks another material.
                    if (!string.IsNullOrEmpty(joint.STE_ID))
                    {
                        this.ddlSTE1.SelectedValue = joint.STE_ID;
                        Model.HJGL_BS_Steel getStee = HJGL_MaterialService.GetSteelBySteID(joint.STE_ID);
                        if (getStee != null)
                        {
                            this.txtHardQuaStandard.Text = getStee.HardQuaStandard;
                        }
                    }
                    if (!string.IsNullOrEmpty(joint.STE_ID2))
                    {
                        this.ddlSTE2.SelectedValue = joint.STE_ID2;
                    }
                    if (!string.IsNullOrEmpty(joint.JOTY_ID))
                    {
                        this.ddlJOTY_ID.SelectedValue = joint.JOTY_ID;
                    }
                    if (!string.IsNullOrEmpty(joint.JST_ID))
                    {
                        this.ddlJST_ID.SelectedValue = joint.JST_ID;
                    }
                    if (!string.IsNullOrEmpty(joint.JOT_JointAttribute))
                    {
                        this.ddlJointAttribute.SelectedValue = joint.JOT_JointAttribute;
                    }
                    if (!string.IsNullOrEmpty(joint.WME_ID))
                    {
                        this.ddlWME_ID.SelectedValue = joint.WME_ID;
                    }
                    this.txtSize.Text = Convert.ToString(joint.JOT_Size);
                    this.txtSch.Text = joint.JOT_Sch;

                    if (joint.JOT_Dia != null)
                    {
                        this.txtDia.Text = Convert.ToString(joint.JOT_Dia);
                    }
                   
                    if (!string.IsNullOrEmpty(joint.WLO_Code))
                    {
                        this.ddlWLO_CODE.SelectedValue = joint.WLO_Code;
                    }
                    this.txtLastTemp.Text = Convert.ToString(joint.JOT_LastTemp);
                    this.txtCellTemp.Text = Convert.ToString(joint.JOT_CellTemp);
                    this.txtPrepareTemp.Text = Convert.ToString(joint.JOT_PrepareTemp);
                    if (!string.IsNullOrEmpty(joint.JOT_WeldSilk))
                    {
                        this.ddlWeldSilk.SelectedValue = joint.JOT_WeldSilk;
                    }

                    if (joint.WeldL !=null )
                    {
                        this.txtWeldL.Text = joint.WeldL.ToString();
                    }   

                    if (!string.IsNullOrEmpty(joint.JOT_WeldMat))
                    {
                        this.ddlWeldMat.SelectedValue = joint.JOT_WeldMat;
                    }
                    this.txtElectricity.Text = joint.JOT_Electricity;
                    // Heat-treatment types are stored as one string joined by "|", so "A|B"
                    // becomes the two selected values A and B. The type picker is shown only when
                    // IS_Proess is "1"; otherwise it keeps the hidden state set in markup.
                    if (!string.IsNullOrEmpty(joint.IS_Proess))
                    {
                        this.drpIS_Proess.SelectedValue = joint.IS_Proess;
                        if (joint.IS_Proess == "1")
                        {
                            this.drpProessTypes.Hidden = false;
                            if (!string.IsNullOrEmpty(joint.ProessTypes))
                            {
                                string[] values = joint.ProessTypes.Split('|');
                                this.drpProessTypes.Values = values;
                            }
                        }
                    }
                    // A null IsSpecial is shown as "0", the same as false, so saving such a joint
                    // unchanged writes false rather than null.
                    if (joint.IsSpecial == true)
                    {
                        this.drpIsSpecial.SelectedValue = "1";
                    }
                    else
                    {
                        this.drpIsSpecial.SelectedValue = "0";
                    }
                    if (!string.IsNullOrEmpty(joint.InstallationId))
                    {
                        this.drpInstallationId.SelectedValue = joint.InstallationId;
                    }
                    if (!string.IsNullOrEmpty(joint.NDTR_ID))
                    {
                        this.drpNDTR_ID.SelectedValue = joint.NDTR_ID;
                    }
                    if (!string.IsNullOrEmpty(joint.JOT_QualifiedLevel))
                    {
                        this.drpJOT_QualifiedLevel.SelectedValue = joint.JOT_QualifiedLevel;
                    }
                    this.txtPressureTestPackageNo.Text = joint.PressureTestPackageNo;
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The save is refused unless the current user has the button permission named by this
            // menu id and the submit action in the login project.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-6666-77E36269FA50",
                  "提交"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }

            // The string "null" stands for no selection in every drop-down here. Installation,
            // material 1, weld type, groove type, joint attribute and welding method are required,
            // and the first missing one stops the save before any joint is touched.
            if (this.drpInstallationId.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择装置", MessageBoxIcon.Warning);
                return;
            }
            if (this.ddlSTE1.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择材质1", MessageBoxIcon.Warning);
                return;
            }
            if (this.ddlJOTY_ID.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择焊缝类型！", MessageBoxIcon.Warning);
                return;
            }
            if (this.ddlJST_ID.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择坡口类型！", MessageBoxIcon.Warning);
                return;
            }
            if (this.ddlJointAttribute.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择焊口属性！", MessageBoxIcon.Warning);
                return;
            }
            if (this.ddlWME_ID.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择焊接方法！", MessageBoxIcon.Warning);
                return;
            }
            int weldL;
            // Length may be empty but, if given, must parse as an int; for example "12.5" is
            // rejected. This check is what lets Convert.ToInt32 further down run without a format
            // error.
            if (!string.IsNullOrEmpty(this.txtWeldL.Text) && !int.TryParse(this.txtWeldL.Text, out weldL))
            {
                Alert.ShowInTop("焊缝长度请输入整数！", MessageBoxIcon.Warning);
                return;
            }
            
            // jotIdList is read again from the request on the postback, so the ids are the ones
            // the page was opened with, not anything kept in ViewState.
            string jotId = Request.Params["jotIdList"];
            if (!string.IsNullOrEmpty(jotId))
            {   
                Model.SGGLDB db = Funs.DB;
                string[] jotIds = jotId.Split(',');
                foreach (var item in jotIds)
                {
                    string itemJotId = item;
                    // Each joint is loaded through the shared context from Funs.DB, its properties
                    // are changed on that entity, and the change is handed to UpdateJointInfo.
                    Model.HJGL_PW_JointInfo joint = db.HJGL_PW_JointInfo.FirstOrDefault(x => x.JOT_ID == itemJotId);


                    var getHotProessTrustItem = (from x in BLL.Funs.DB.HJGL_CH_HotProessTrustItem
                                                 where x.JOT_ID == itemJotId
                                                 select x).ToList();

                    //审核通过的无法修改
                    Model.HJGL_BO_BatchDetail getBatchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByJotId(itemJotId);


                    // A joint counts as locked when it already sits in a batch detail or has at
                    // least one heat-treatment trust item. For locked joints, users other than the
                    // one in BLL.Const.sysglyUserId may only change preheat temperature, pressure
                    // test package number and the heat-treatment fields; that user gets the full
                    // update in the else branch.
                    if ((getBatchDetail != null || getHotProessTrustItem.Count > 0) && this.CurrUser.UserId != BLL.Const.sysglyUserId)
                    {
                        joint.JOT_PrepareTemp = Funs.GetNewDecimal(this.txtPrepareTemp.Text);
                        joint.PressureTestPackageNo = this.txtPressureTestPackageNo.Text;

                        // Leaving the heat-treatment choice at "null" keeps the stored IS_Proess
                        // and ProessTypes. Choosing a value other than "1" changes IS_Proess but
                        // leaves the old ProessTypes string in place.
                        if (drpIS_Proess.SelectedValue != "null")
                        {
                            joint.IS_Proess = drpIS_Proess.SelectedValue;
                            if (drpIS_Proess.SelectedValue == "1")
                            {
                                if (this.drpProessTypes.Values.Length > 0)
                                {
                                    joint.ProessTypes = string.Join("|", this.drpProessTypes.Values);
                                }
                                else
                                {
                                    // Returning here ends the whole loop, so joints earlier in the
                                    // list have already been written while this one and the ones
                                    // after it are not, and the window stays open.
                                    Alert.ShowInTop("请选择热处理类型！", MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                        BLL.HJGL_PW_JointInfoService.UpdateJointInfo(joint);
                    }
                    else
                    {
                        // Full update: text and number boxes overwrite the stored values even when
                        // empty, while each drop-down overwrites only when something other than
                        // "null" is selected. A blank diameter box therefore writes whatever
                        // GetNewDecimal gives for empty text, but an unselected weld position
                        // keeps the old code.
                        joint.JOT_JointDesc = this.txtJointDesc.Text.Trim();
                        if (this.ddlSTE1.SelectedValue != "null")
                        {
                            joint.STE_ID = this.ddlSTE1.SelectedValue;
                        }
                        if (this.ddlSTE2.SelectedValue != "null")
                        {
                            joint.STE_ID2 = this.ddlSTE2.SelectedValue;
                        }
                        if (this.ddlJOTY_ID.SelectedValue != "null")
                        {
                            joint.JOTY_ID = this.ddlJOTY_ID.SelectedValue;
                        }
                        if (this.ddlJST_ID.SelectedValue != "null")
                        {
                            joint.JST_ID = this.ddlJST_ID.SelectedValue;
                        }
                        if (this.ddlJointAttribute.SelectedValue != "null")
                        {
                            joint.JOT_JointAttribute = this.ddlJointAttribute.SelectedValue;
                        }
                        if (this.ddlWME_ID.SelectedValue != "null")
                        {
                            joint.WME_ID = this.ddlWME_ID.SelectedValue;
                        }
                        if (this.drpInstallationId.SelectedValue != "null")
                        {
                            joint.InstallationId = this.drpInstallationId.SelectedValue;
                        }
                        joint.JOT_Size = Funs.GetNewDecimal(this.txtSize.Text);
                        joint.JOT_Dia = Funs.GetNewDecimal(this.txtDia.Text);
                        joint.JOT_Sch = this.txtSch.Text.Trim();
                        // Every full update puts the trust, check and status flags back to these
                        // fixed codes, whatever they were before.
                        joint.JOT_TrustFlag = "00";
                        joint.JOT_CheckFlag = "00";
                        joint.JOT_JointStatus = "100";
                        if (this.ddlWLO_CODE.SelectedValue != "null")
                        {
                            joint.WLO_Code = this.ddlWLO_CODE.SelectedValue;
                        }
                        // The inspection rate is written only for joints without a DReportID, so
                        // in a mixed batch joints that have one keep their own rate even though
                        // the drop-down was enabled from the first joint.
                        if (drpNDTR_ID.SelectedValue != "null")
                        {
                            if (string.IsNullOrEmpty(joint.DReportID))
                            {
                                joint.NDTR_ID = drpNDTR_ID.SelectedValue;
                            }
                        }

                        if (drpJOT_QualifiedLevel.SelectedValue != "null")
                        {
                            joint.JOT_QualifiedLevel = drpJOT_QualifiedLevel.SelectedValue;
                        }

                        joint.JOT_LastTemp = Funs.GetNewDecimal(this.txtLastTemp.Text);
                        joint.JOT_CellTemp = Funs.GetNewDecimal(this.txtCellTemp.Text);
                        joint.JOT_PrepareTemp = Funs.GetNewDecimal(this.txtPrepareTemp.Text);
                        joint.JOT_Electricity = this.txtElectricity.Text.Trim();
                        joint.PressureTestPackageNo = this.txtPressureTestPackageNo.Text;
                        // Any value other than "1", including "null", saves IsSpecial as false.
                        if (drpIsSpecial.SelectedValue == "1")
                        {
                            joint.IsSpecial = true;
                        }
                        else
                        {
                            joint.IsSpecial = false;
                        }
                        if (drpIS_Proess.SelectedValue != "null")
                        {
                            joint.IS_Proess = drpIS_Proess.SelectedValue;
                            if (drpIS_Proess.SelectedValue == "1")
                            {
                                if (this.drpProessTypes.Values.Length > 0)
                                {
                                    joint.ProessTypes = string.Join("|", this.drpProessTypes.Values);
                                }
                                else
                                {
                                    Alert.ShowInTop("请选择热处理类型！", MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }

                        if (ddlWeldSilk.SelectedValue != "null")
                        {
                            joint.JOT_WeldSilk = ddlWeldSilk.SelectedValue;
                        }
                        if (ddlWeldMat.SelectedValue != "null")
                        {
                            joint.JOT_WeldMat = ddlWeldMat.SelectedValue;
                        }

                        // An empty length box keeps the stored WeldL; the format was already
                        // checked before the loop.
                        if (!string.IsNullOrEmpty(txtWeldL.Text))
                        {
                            joint.WeldL = Convert.ToInt32( txtWeldL.Text);
                        }
                  
                        //通知单支线焊口同步材质
                        if (joint.DReportID != null)
                        {
                            // Runs only for joints with a DReportID and before UpdateJointInfo.
                            // The joint attribute passed in is never "null", because the
                            // required-field checks above stop the save first.
                            BLL.HJGL_PW_JointInfoService.UpdateJointNoAddG(itemJotId, this.ddlJointAttribute.SelectedValue, "修改");
                        }
                        BLL.HJGL_PW_JointInfoService.UpdateJointInfo(joint);

                    }
                }
            }

            // After the loop the hosting window is closed with a postback to its parent, so the
            // list there refreshes. This runs even when jotIdList was empty and nothing was saved.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            ShowNotify("提交成功！", MessageBoxIcon.Success);
        }

        /// <summary>
        /// 外径、壁厚输入框改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtText_TextChanged(object sender, EventArgs e)
        {
            // Diameter drives three fields. For example, "508" gives 508, which is at least 500,
            // so the joint is marked special. The size is then looked up from the diameter, and
            // the description becomes "Φ508×10" if the wall thickness is "10".
            if (!string.IsNullOrEmpty(this.txtDia.Text.Trim()))
            {
                // Text that does not parse is treated as zero, so it neither marks the joint
                // special nor stops the size lookup.
                decimal dia = BLL.Funs.GetNewDecimalOrZero(this.txtDia.Text.Trim());
                if (dia >= 500)
                {
                    // Only sets special at 500 or more; a smaller diameter does not reset an
                    // earlier choice back to "0".
                    this.drpIsSpecial.SelectedValue = "1";
                }
                // The size box is filled only when the lookup finds a match; otherwise the user's
                // own size value stays.
                decimal? hotDia = BLL.HJGL_ControlService.GetSizeByDia(dia);
                if (hotDia.HasValue)
                {
                    this.txtSize.Text = Convert.ToString(hotDia);
                }
            }

            // The description is rebuilt only when both diameter and wall thickness are filled,
            // replacing whatever text was typed there.
            if (!string.IsNullOrEmpty(this.txtDia.Text.Trim()) && !string.IsNullOrEmpty(this.txtSch.Text.Trim()))
            {
                this.txtJointDesc.Text = "Φ" + this.txtDia.Text.Trim() + "×" + this.txtSch.Text.Trim();
            }
        }



        /// <summary>
        /// 中心间距输入框改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtWeldL_TextChanged(object sender, EventArgs e)
        {
            // With length "300" and wall thickness "10" the description becomes "L=300×10". It
            // replaces a description built from the diameter, and an empty wall thickness leaves
            // the text ending in "×".
            if (!string.IsNullOrEmpty(this.txtWeldL.Text.Trim()) )
            {
                this.txtJointDesc.Text = "L=" + this.txtWeldL.Text.Trim() + "×" + this.txtSch.Text.Trim();
            }
        }
        

        /// <summary>
        /// 焊缝类型下拉框SelectedIndexChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlJOTY_ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Defaults the inspection rate and level from the weld control record found by the
            // ISO's ISC_ID and executive standard. Unknown weld types, missing control records and
            // the "null" choice clear both drop-downs.
            if (this.ddlJOTY_ID.SelectedValue != "null")
            {
                Model.HJGL_BS_JointType getJointType = HJGL_WeldService.GetJointTypeByID(this.ddlJOTY_ID.SelectedValue);
                if (getJointType != null)
                {
                    // Uses ISO_ID from the first joint, so all joints in the batch get the
                    // defaults of that one ISO. When the ISO record or its ISC_ID or executive
                    // standard is missing, the rate and level keep their current selection instead
                    // of being cleared.
                    Model.HJGL_PW_IsoInfo isoInfo = HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.ISO_ID);
                    if (isoInfo != null)
                    {
                        if (!string.IsNullOrEmpty(isoInfo.ISC_ID) && !string.IsNullOrEmpty(isoInfo.ISO_Executive))
                        {
                            Model.HJGL_BS_WeldControl getHJGL_WeldControl = BLL.HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(isoInfo.ISC_ID, isoInfo.ISO_Executive);
                            if (getHJGL_WeldControl != null)
                            {
                                // The weld type group picks which pair of control fields applies:
                                // group "1" uses Joty_Rate and Joty_Level, "2" the C pair and "3"
                                // the D pair. Any other group clears both drop-downs.
                                if (getJointType.JOTY_Group == "1")
                                {
                                    this.drpNDTR_ID.SelectedValue = getHJGL_WeldControl.Joty_Rate;
                                    this.drpJOT_QualifiedLevel.SelectedValue = getHJGL_WeldControl.Joty_Level;
                                }
                                else if (getJointType.JOTY_Group == "2")
                                {
                                    this.drpNDTR_ID.SelectedValue = getHJGL_WeldControl.Joty_C_Rate;
                                    this.drpJOT_QualifiedLevel.SelectedValue = getHJGL_WeldControl.Joty_C_Level;
                                }
                                else if (getJointType.JOTY_Group == "3")
                                {
                                    this.drpNDTR_ID.SelectedValue = getHJGL_WeldControl.Joty_D_Rate;
                                    this.drpJOT_QualifiedLevel.SelectedValue = getHJGL_WeldControl.Joty_D_Level;
                                }
                                else
                                {
                                    this.drpNDTR_ID.SelectedValue = "null";
                                    this.drpJOT_QualifiedLevel.SelectedValue = "null";
                                }
                            }
                            else
                            {
                                this.drpNDTR_ID.SelectedValue = "null";
                                this.drpJOT_QualifiedLevel.SelectedValue = "null";
                            }
                        }
                    }
                }
                else
                {
                    this.drpNDTR_ID.SelectedValue = "null";
                    this.drpJOT_QualifiedLevel.SelectedValue = "null";
                }
            }
            else
            {
                this.drpNDTR_ID.SelectedValue = "null";
                this.drpJOT_QualifiedLevel.SelectedValue = "null";
            }
        }

        /// <summary>
        /// 材质1下拉框改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlSTE1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking material 1 shows its hardness standard, empty when the steel is not found,
            // and copies the same id into material 2. Choosing "null" clears only the standard and
            // leaves material 2 as it was.
            if (this.ddlSTE1.SelectedValue != "null")
            {
                Model.HJGL_BS_Steel getStee = HJGL_MaterialService.GetSteelBySteID(this.ddlSTE1.SelectedValue);
                if (getStee != null)
                {
                    this.txtHardQuaStandard.Text = getStee.HardQuaStandard;
                }
                else
                {
                    this.txtHardQuaStandard.Text = string.Empty;
                }
                this.ddlSTE2.SelectedValue = this.ddlSTE1.SelectedValue;
            }
            else
            {
                this.txtHardQuaStandard.Text = string.Empty;
            }
        }

        /// <summary>
        /// 是否热处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpIS_Proess_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The heat-treatment type picker is shown only for "1". Hiding it keeps its selected
            // values, but they are saved only when the choice is "1".
            if (this.drpIS_Proess.SelectedValue == "1")
            {
                this.drpProessTypes.Hidden = false;
            }
            else
            {
                this.drpProessTypes.Hidden = true;
            }
        }
        #endregion
    }
}
