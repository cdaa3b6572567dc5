/*
 * Adds a run of weld joints to one pipeline in a single save. On first load the page keeps the
 * pipeline id from the request in view state, fills every lookup list, and then pre-fills
 * diameter, schedule, material, description and heat-treatment fields from that pipeline's record.
 * Change handlers and the copy button refine the form on later postbacks, for example by picking
 * the inspection rate and level from the joint type, or by loading all fields from an existing
 * joint of the same pipeline. Saving checks the form and builds one joint record. It inserts that
 * record once per number in the chosen range, skips numbers that already exist, and writes sort
 * keys and a log entry for each inserted joint.
 */
using BLL;
using System;
using System.Linq;


namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class JointInfoBatchEdit : PageBase
    {
        #region 变量定义

        #region 管线编号
        /// <summary>
        /// 管线编号
        /// </summary>
        private string ISO_ID
        {
            get
            {
                // Kept in view state so that the pipeline id read on the first request is still
                // there for the save, copy and joint-type handlers, which run on postbacks where
                // the request no longer carries it.
                return (string)ViewState["ISO_ID"];
            }
            set
            {
                ViewState["ISO_ID"] = value;
            }

        }
        #endregion
        #endregion


        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request binds and pre-fills; on postbacks the controls keep the
            // user's edits and the handlers below act on them.
            if (!IsPostBack)
            {
                // If the request carries no id, the copy button does nothing, since it needs a
                // non-empty ISO_ID.
                ISO_ID = Request.Params["ISO_ID"];
                // The lists are bound before LoadShowInfo runs, so the values it selects in them
                // have items to match.
                this.LoadDropDownList();
                this.LoadShowInfo();
            }
        }
        #endregion

        #region 绑定下拉框
        /// <summary>
        /// 绑定下拉框
        /// </summary>
        private void LoadDropDownList()
        {
            //绑定材质1
            this.ddlSTE1.DataTextField = "STE_Code";
            // Each list below follows the same pattern: set the text and value fields, bind the
            // data, then add the please-select entry through Funs.FineUIPleaseSelect. The rest of
            // the page treats a selected value of "null" as nothing chosen.
            this.ddlSTE1.DataValueField = "STE_ID";
            this.ddlSTE1.DataSource = HJGL_MaterialService.GetSteelList();
            this.ddlSTE1.DataBind();
            Funs.FineUIPleaseSelect(this.ddlSTE1);

            //绑定材质2
            this.ddlSTE2.DataTextField = "STE_Code";
            this.ddlSTE2.DataValueField = "STE_ID";
            // Both material lists take the same steel list, so an id chosen in the first list can
            // be set on the second, which ddlSTE1_SelectedIndexChanged does when it copies the
            // first choice across.
            this.ddlSTE2.DataSource = HJGL_MaterialService.GetSteelList();
            this.ddlSTE2.DataBind();
            Funs.FineUIPleaseSelect(this.ddlSTE2);

            //绑定焊缝类型
            this.ddlJOTY_ID.DataTextField = "JOTY_Name";
            this.ddlJOTY_ID.DataValueField = "JOTY_ID";
            this.ddlJOTY_ID.DataSource = BLL.HJGL_WeldService.GetJointTypeNameList("2");
            this.ddlJOTY_ID.DataBind();
            Funs.FineUIPleaseSelect(this.ddlJOTY_ID);

            //绑定坡口类型
            this.ddlJST_ID.DataTextField = "JST_Name";
            this.ddlJST_ID.DataValueField = "JST_ID";
            this.ddlJST_ID.DataSource = BLL.HJGL_GrooveService.GetSlopeTypeNameList();
            this.ddlJST_ID.DataBind();
            Funs.FineUIPleaseSelect(this.ddlJST_ID);

            //焊口属性下拉框数据绑定
            this.ddlJointAttribute.DataTextField = "Text";
            this.ddlJointAttribute.DataValueField = "Value";
            this.ddlJointAttribute.DataSource = BLL.DropListService.HJGL_JointAttributeItem();
            this.ddlJointAttribute.DataBind();
            Funs.FineUIPleaseSelect(this.ddlJointAttribute);

            //绑定焊接方法
            this.ddlWME_ID.DataTextField = "WME_Name";
            this.ddlWME_ID.DataValueField = "WME_ID";
            this.ddlWME_ID.DataSource = BLL.HJGL_WeldingMethodService.GetWeldMethodNameList();
            this.ddlWME_ID.DataBind();
            Funs.FineUIPleaseSelect(this.ddlWME_ID);

            //绑定焊接位置
            this.ddlWLO_CODE.DataTextField = "Text";
            this.ddlWLO_CODE.DataValueField = "Value";
            this.ddlWLO_CODE.DataSource = BLL.DropListService.HJGL_WLO_CODEItem();
            this.ddlWLO_CODE.DataBind();
            Funs.FineUIPleaseSelect(this.ddlWLO_CODE);

            //装置下拉框数据绑定
            this.drpInstallationId.DataTextField = "Text";
            this.drpInstallationId.DataValueField = "Value";            
            // Unlike the other lists, the installations are limited to the project the current
            // user is logged into.
            drpInstallationId.DataSource = BLL.Project_InstallationService.GetInstallationList(this.CurrUser.LoginProjectId);
            this.drpInstallationId.DataBind();
            Funs.FineUIPleaseSelect(this.drpInstallationId);            

            //绑定无损等级
            this.drpNDTR_ID.DataTextField = "NDTR_Name";
            this.drpNDTR_ID.DataValueField = "NDTR_ID";
            this.drpNDTR_ID.DataSource = BLL.HJGL_DetectionService.GetNDTRateNameList();
            this.drpNDTR_ID.DataBind();
            Funs.FineUIPleaseSelect(this.drpNDTR_ID);

            //无损合格级别下拉框数据绑定
            this.drpJOT_QualifiedLevel.DataTextField = "Text";
            this.drpJOT_QualifiedLevel.DataValueField = "Value";
            this.drpJOT_QualifiedLevel.DataSource = BLL.DropListService.HJGL_NDTClassItem();
            this.drpJOT_QualifiedLevel.DataBind();
            Funs.FineUIPleaseSelect(this.drpJOT_QualifiedLevel);

            //焊丝
            this.ddlWeldSilk.DataTextField = "WMT_MatCode";
            this.ddlWeldSilk.DataValueField = "WMT_ID";
            // Welding wire and welding rod use one service call and differ only by the argument
            // passed, so both lists show consumable records with their material code as text.
            this.ddlWeldSilk.DataSource = BLL.HJGL_ConsumablesService.GetMaterialList("1");
            this.ddlWeldSilk.DataBind();
            Funs.FineUIPleaseSelect(this.ddlWeldSilk);

            //焊条
            this.ddlWeldMat.DataTextField = "WMT_MatCode";
            this.ddlWeldMat.DataValueField = "WMT_ID";
            this.ddlWeldMat.DataSource = BLL.HJGL_ConsumablesService.GetMaterialList("2");
            this.ddlWeldMat.DataBind();
            Funs.FineUIPleaseSelect(this.ddlWeldMat);
        }
        #endregion

        #region 加载显示信息
        /// <summary>
        /// 加载显示信息
        /// </summary>
        private void LoadShowInfo()
        {
            // Every default below comes from the pipeline record; if it is not found, the form
            // stays as bound, with no selections made.
            var VIso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(ISO_ID);
            if (VIso != null)
            {
                this.txtISONO.Text = VIso.ISO_IsoNo;
                var unit = BLL.Base_UnitService.GetUnit(VIso.BSU_ID);

                // The query is only built here; it runs when it is counted and read further down,
                // where its first result with "V" in its code becomes the default groove type.
                var slopType = BLL.Funs.DB.HJGL_BS_SlopeType.Where(x => x.JST_Code.Contains("V"));

                if (unit != null)
                {
                    this.lbUnitName.Text = unit.UnitName;
                }
                if (!string.IsNullOrEmpty(VIso.STE_ID))
                {
                    // Both material lists start with the pipeline's material, and the hardness
                    // standard text is filled from that steel record when it exists.
                    ddlSTE1.SelectedValue= VIso.STE_ID;
                    ddlSTE2.SelectedValue = VIso.STE_ID;

                    var ste = BLL.HJGL_MaterialService.GetSteelBySteID(VIso.STE_ID);
                    if (ste != null)
                    {
                        this.txtHardQuaStandard.Text = ste.HardQuaStandard;
                    }
                }

                if (VIso.ISO_Dia != null)
                {
                    this.txtDia.Text = VIso.ISO_Dia.Value.ToString();
                    // The size comes from a lookup on the diameter; when the lookup returns
                    // nothing, the size box stays empty.
                    var sie = BLL.HJGL_ControlService.GetSizeByDia(VIso.ISO_Dia.Value);
                    if (sie != null)
                    {
                        this.txtSize.Text = Convert.ToString(sie);
                    }
                }

                if (VIso.ISO_Sch != null)
                {
                    this.txtSch.Text = VIso.ISO_Sch.Value.ToString();
                }
                if (VIso.ISO_Dia != null && VIso.ISO_Sch != null)
                {
                    // Built only when both diameter and schedule are known. The "0.##" format
                    // drops trailing zeros, so a diameter of 219.10 and a schedule of 8.00 give
                    // "Φ219.1*8".
                    this.txtJointDesc.Text = "Φ" + VIso.ISO_Dia.Value.ToString("0.##") + "*" + VIso.ISO_Sch.Value.ToString("0.##");
                }
                
                // If no slope type code contains "V", the groove type stays at the please-select
                // entry, and save refuses until one is chosen.
                if (slopType.Count() > 0)
                {
                    this.ddlJST_ID.SelectedValue = slopType.First().JST_ID;
                }
                // Joint attribute and welding location start on these fixed values, whatever the
                // pipeline record holds.
                this.ddlJointAttribute.SelectedValue = "活动";
                this.ddlWLO_CODE.SelectedValue = "S";

                // The heat-treatment types box is shown only when heat treatment is "1". The
                // stored types are one string separated by '|', split here so each becomes a
                // selected value; this is the same format btnSave_Click writes back with
                // string.Join.
                if (!string.IsNullOrEmpty(VIso.IsHot))
                {
                    this.drpIS_Proess.SelectedValue = VIso.IsHot;
                    if (this.drpIS_Proess.SelectedValue == "1")
                    {
                        this.drpProessTypes.Hidden = false;
                        if (!string.IsNullOrEmpty(VIso.IsHotType))
                        {
                            string[] Types = VIso.IsHotType.Split(new char[] { '|' });
                            this.drpProessTypes.Values = Types;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(VIso.PressureTestPackageNo))
                {
                    this.txtPressureTestPackageNo.Text = VIso.PressureTestPackageNo;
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
            // The save runs only if the current user has the "提交" button permission for the given
            // menu id in the logged-in project; otherwise the warning at the end is shown and
            // nothing is written.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-6666-77E36269FA50", "提交"))
            {
                // The required selections are checked in this order, and the first missing one
                // stops the save with its own message. Material 2, location, inspection rate and
                // level, and the consumables may stay unselected.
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

                // The start and end of the range come from the two number boxes; equal values add
                // a single joint.
                int jotNoS = BLL.Funs.GetNewIntOrZero(this.txtJointNo1.Text.Trim());
                int jotNoE = BLL.Funs.GetNewIntOrZero(this.txtJointNo2.Text.Trim());
                // A reversed range is refused before anything is written; for example, start 5 and
                // end 3 stops here.
                if (jotNoE < jotNoS)
                {
                    Alert.ShowInTop("起编号应小于等于止编号！", MessageBoxIcon.Warning);
                    return;
                }

                // One record object is filled once and reused for every number in the range; only
                // its joint number and id change inside the loop.
                Model.HJGL_PW_JointInfo JointInfo = new Model.HJGL_PW_JointInfo();
                JointInfo.ProjectId = this.CurrUser.LoginProjectId;
                JointInfo.ISO_ID = this.ISO_ID;
                // The loop below overwrites this value with the prefix plus each number.
                JointInfo.JOT_JointNo = this.txtJointNo.Text.Trim();
                JointInfo.JOT_JointDesc = this.txtJointDesc.Text.Trim();

                // A field whose list is on "null" is left unset on the record rather than stored
                // as that text.
                if (this.ddlSTE1.SelectedValue != "null")
                {
                    JointInfo.STE_ID = this.ddlSTE1.SelectedValue;
                }
                if (this.ddlSTE2.SelectedValue != "null")
                {
                    JointInfo.STE_ID2 = this.ddlSTE2.SelectedValue;
                }
                if (this.ddlJOTY_ID.SelectedValue != "null")
                {
                    JointInfo.JOTY_ID = this.ddlJOTY_ID.SelectedValue;
                }
                if (this.ddlJST_ID.SelectedValue != "null")
                {
                    JointInfo.JST_ID = this.ddlJST_ID.SelectedValue;
                }
                if (this.ddlJointAttribute.SelectedValue != "null")
                {
                    JointInfo.JOT_JointAttribute = this.ddlJointAttribute.SelectedValue;
                }
                if (this.ddlWME_ID.SelectedValue != "null")
                {
                    JointInfo.WME_ID = this.ddlWME_ID.SelectedValue;
                }
                if (this.drpInstallationId.SelectedValue != "null")
                {
                    JointInfo.InstallationId = this.drpInstallationId.SelectedValue;
                }
                // Size and diameter are read from the boxes as they stand, including values filled
                // in by the pipeline defaults, the copy button or the diameter handler.
                JointInfo.JOT_Size = BLL.Funs.GetNewDecimal(this.txtSize.Text);
                JointInfo.JOT_Dia = BLL.Funs.GetNewDecimal(this.txtDia.Text);
                JointInfo.JOT_Sch = this.txtSch.Text.Trim();
                // Every new joint starts with these fixed trust, check and status values.
                JointInfo.JOT_TrustFlag = "00";
                JointInfo.JOT_CheckFlag = "00";
                JointInfo.JOT_JointStatus = "100";

                if (this.ddlWLO_CODE.SelectedValue != "null")
                {
                    JointInfo.WLO_Code = this.ddlWLO_CODE.SelectedValue;
                }
                if (this.drpNDTR_ID.SelectedValue != "null")
                {
                    JointInfo.NDTR_ID = this.drpNDTR_ID.SelectedValue;
                }
                if (this.drpJOT_QualifiedLevel.SelectedValue != "null")
                {
                    JointInfo.JOT_QualifiedLevel = this.drpJOT_QualifiedLevel.SelectedValue;
                }
                // The three temperatures are converted the same way as size and diameter, from the
                // current box text.
                JointInfo.JOT_LastTemp = BLL.Funs.GetNewDecimal(this.txtLastTemp.Text);
                JointInfo.JOT_CellTemp = BLL.Funs.GetNewDecimal(this.txtCellTemp.Text);
                JointInfo.JOT_PrepareTemp = BLL.Funs.GetNewDecimal(this.txtPrepareTemp.Text);
                JointInfo.JOT_Electricity = this.txtElectricity.Text.Trim();
                JointInfo.PressureTestPackageNo = this.txtPressureTestPackageNo.Text;

                // Any value other than "1" stores false.
                if (this.drpIsSpecial.SelectedValue == "1")
                {
                    JointInfo.IsSpecial = true;
                }
                else
                {
                    JointInfo.IsSpecial = false;
                }

                // 热处理
                if (this.drpIS_Proess.SelectedValue != "null")
                {

                    // The heat-treatment choice is stored as chosen. Only "1" needs at least one
                    // type; leaving the types empty then stops the save before any joint is added.
                    JointInfo.IS_Proess = this.drpIS_Proess.SelectedValue;
                    if (this.drpIS_Proess.SelectedValue == "1" )
                    {
                        if (this.drpProessTypes.Values.Length > 0)
                        {
                            // Several types are joined with '|', so selecting two types A and B
                            // stores "A|B", which LoadShowInfo and btnCopy_Click split back into
                            // separate values.
                            JointInfo.ProessTypes = string.Join("|", this.drpProessTypes.Values);
                        }
                        else
                        {
                            Alert.ShowInTop("请选择热处理类型！", MessageBoxIcon.Warning);
                            return ;
                        }
                    }
                }

                //焊丝
                if (this.ddlWeldSilk.SelectedValue != "null")
                {
                    JointInfo.JOT_WeldSilk = this.ddlWeldSilk.SelectedValue;
                }
                //焊条
                if (this.ddlWeldMat.SelectedValue != "null")
                {
                    JointInfo.JOT_WeldMat = this.ddlWeldMat.SelectedValue;
                }

                //焊口长度
                if (!string.IsNullOrEmpty(this.txtWeldL.Text))
                {
                    // Text that is not a whole number stops the save with a message.
                    int weldL;
                    if (!int.TryParse(this.txtWeldL.Text, out weldL))
                    {
                        Alert.ShowInTop("焊口长度应为整数！", MessageBoxIcon.Warning);
                        return;
                    }
                    JointInfo.WeldL = weldL;
                }

                // Each number from start to end inclusive yields one joint; a prefix "W" with
                // range 1 to 3 gives W1, W2 and W3.
                for (int i = jotNoS; i <= jotNoE; i++)
                {
                    // The prefix is trimmed and the number appended without padding, so 9 and 10
                    // give W9 and W10.
                    JointInfo.JOT_JointNo = this.txtJointNo.Text.Trim() + Convert.ToString(i) ;
                    // A number already used for this pipeline in the project is skipped without a
                    // message, so running the same range again adds only the missing joints.
                    if (!BLL.HJGL_PW_JointInfoService.IsExistJointInfoCode(this.CurrUser.LoginProjectId, JointInfo.JOT_JointNo, ISO_ID,null))
                    {
                        // An exception while adding one joint stops the save with an error
                        // message, and the success message below is not shown.
                        try
                        {
                            // A fresh id is taken for each joint, since the same record object is
                            // added again for every number.
                            JointInfo.JOT_ID = SQLHelper.GetNewID(typeof(Model.HJGL_PW_JointInfo));
                            BLL.HJGL_PW_JointInfoService.AddJointInfo(JointInfo);

                            //添加排序字段值更新
                            string UpdateEX = @"UPDATE dbo.HJGL_PW_JointInfo SET 
                                           Sort1=(case when PATINDEX('[A-Z]%',JOT_JointNo)>0   THEN 'B'
                                                       WHEN ISNUMERIC(JOT_JointNo)=1 then 'C' ELSE  'C' END),
							                       Sort2=(CASE WHEN ISNUMERIC(JOT_JointNo)=1 then try_cast(REPLACE(JOT_JointNo,'.','') AS INT)
                                                       WHEN ISNUMERIC(SUBSTRING(JOT_JointNo,0,CHARINDEX('Z',JOT_JointNo)))=1 
                                                       THEN TRY_CAST(SUBSTRING(JOT_JointNo,0,CHARINDEX('Z',JOT_JointNo)) as int)
                                                       WHEN PATINDEX('[0-9]%',JOT_JointNo)>0 then 
                                                       TRY_CAST(left(JOT_JointNo,PATINDEX('%[^0-9]%',JOT_JointNo)-1) as int)
                                                       ELSE 0  END),
                                           Sort3= SUBSTRING(JOT_JointNo,1,1),
                                           Sort4=(CASE WHEN CHARINDEX('Z',JOT_JointNo)>0 and SUBSTRING(JOT_JointNo,1,1)<>'Z' 
                                                        THEN ISNULL(TRY_CAST(SUBSTRING(replace(JOT_JointNo,'#',''),2,CHARINDEX('Z',JOT_JointNo)-2) as int),0)   
	                                                    WHEN PATINDEX('%[A-G]%',SUBSTRING(replace(JOT_JointNo,'#',''),2,len(JOT_JointNo)))>0 
	                                                    THEN ISNULL(TRY_CAST(SUBSTRING(JOT_JointNo,2,len(JOT_JointNo)-2) as int),0)
                                                        ELSE ISNULL(TRY_CAST(SUBSTRING(replace(JOT_JointNo,'#',''),2,len(JOT_JointNo)) as int),0) END),
                                           Sort5=(CASE WHEN CHARINDEX('Z',JOT_JointNo)>0 
                                                       THEN ISNULL(TRY_CAST(SUBSTRING(JOT_JointNo,charindex('Z',JOT_JointNo)+1,len(JOT_JointNo)) AS INT),0)
	                                                   WHEN PATINDEX('%[A-Y]',SUBSTRING(replace(JOT_JointNo,'#',''),2,len(JOT_JointNo)))>0 
	                                                   THEN ISNULL(TRY_CAST(SUBSTRING(JOT_JointNo,2,len(JOT_JointNo)-1) as int),0) ELSE 0 END)
                                      WHERE JOT_ID='" + JointInfo.JOT_ID + "'";
                            // Fills five sort columns for the joint just inserted, derived from
                            // its number. Sort1 is 'B' when the number starts with a letter and
                            // 'C' otherwise. Sort2 is the number before any 'Z' or at the start,
                            // Sort3 is the first character, and Sort4 and Sort5 are numbers around
                            // a 'Z' or after the first character. W12 gives B, 0, W, 12, 0; 12
                            // gives C, 12, 1, 2, 0.
                            BLL.SQLHelper.ExecutSql(UpdateEX);

                            // One log entry is written per added joint.
                            BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊口信息！");
                        }
                        catch
                        {
                            // Any exception from adding, sorting or logging a joint ends up here.
                            // The loop stops, so later numbers are not tried, and the dialog stays
                            // open.
                            Alert.ShowInTop("提交失败！", MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                // After the whole range is processed, the dialog is hidden and the page that
                // opened it posts back. This also happens when every number was skipped as
                // existing.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                ShowNotify("提交成功！", MessageBoxIcon.Success);    
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 复制
        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCopy_Click(object sender, EventArgs e)
        {
            // Copying needs both a source joint number and a pipeline; otherwise the click does
            // nothing.
            if (!string.IsNullOrEmpty(this.txtJointNoS.Text.Trim()) && !string.IsNullOrEmpty(ISO_ID))
            {
                // The source joint is looked up by its number within this pipeline and project; if
                // none matches, the form is left as it is.
                var isoJoint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJointNoAndIsoId(this.txtJointNoS.Text.Trim(), ISO_ID, CurrUser.LoginProjectId);
                if (isoJoint != null)
                {
                    // Only the copied joint's fields are loaded; the joint number prefix and range
                    // boxes are left untouched for the next save.
                    this.txtJointDesc.Text = isoJoint.JOT_JointDesc;
                    if (!string.IsNullOrEmpty(isoJoint.STE_ID))
                    {
                        // Unlike ddlSTE1_SelectedIndexChanged, setting the value here does not
                        // copy material 1 to material 2; material 2 comes from the source joint's
                        // own field below.
                        ddlSTE1.SelectedValue = isoJoint.STE_ID;
                        var ste = BLL.HJGL_MaterialService.GetSteelBySteID(isoJoint.STE_ID);
                        if (ste != null)
                        {
                            this.txtHardQuaStandard.Text = ste.HardQuaStandard;
                        }
                    }
                    if (!string.IsNullOrEmpty(isoJoint.STE_ID2))
                    {
                        ddlSTE2.SelectedValue = isoJoint.STE_ID2;
                    }
                    if (!string.IsNullOrEmpty(isoJoint.JOTY_ID))
                    {
                        this.ddlJOTY_ID.SelectedValue = isoJoint.JOTY_ID;
                        // Repeats the rate and level lookup of ddlJOTY_ID_SelectedIndexChanged,
                        // but without its resets to "null" when nothing matches. Any rate or level
                        // stored on the source joint further down replaces these.
                        var jointType = BLL.HJGL_WeldService.GetJointTypeByID(this.ddlJOTY_ID.SelectedValue);
                        if (jointType != null)
                        {
                            var iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(ISO_ID);
                            if (iso != null)
                            {
                                if (!string.IsNullOrEmpty(iso.ISC_ID) && !string.IsNullOrEmpty(iso.ISO_Executive))
                                {
                                    var control = BLL.HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(iso.ISC_ID, iso.ISO_Executive);
                                    if (control != null)
                                    {
                                        if (jointType.JOTY_Group == "1")
                                        {
                                            this.drpNDTR_ID.SelectedValue = control.Joty_Rate;
                                            this.drpJOT_QualifiedLevel.SelectedValue = control.Joty_Level;
                                        }
                                        else if (jointType.JOTY_Group == "2")
                                        {
                                            this.drpNDTR_ID.SelectedValue = control.Joty_C_Rate;
                                            this.drpJOT_QualifiedLevel.SelectedValue = control.Joty_C_Level;
                                        }
                                        else if (jointType.JOTY_Group == "3")
                                        {
                                            this.drpNDTR_ID.SelectedValue = control.Joty_D_Rate;
                                            this.drpJOT_QualifiedLevel.SelectedValue = control.Joty_D_Level;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(isoJoint.JST_ID))
                    {
                        this.ddlJST_ID.SelectedValue = isoJoint.JST_ID;
                    }
                    if (!string.IsNullOrEmpty(isoJoint.JOT_JointAttribute))
                    {
                        this.ddlJointAttribute.SelectedValue = isoJoint.JOT_JointAttribute;
                    }
                    if (!string.IsNullOrEmpty(isoJoint.WME_ID))
                    {
                        this.ddlWME_ID.SelectedValue = isoJoint.WME_ID;
                    }
                    // Empty numeric fields on the source joint become empty text, since
                    // Convert.ToString of a null value returns an empty string.
                    this.txtSize.Text = Convert.ToString(isoJoint.JOT_Size);
                    this.txtDia.Text = Convert.ToString(isoJoint.JOT_Dia);
                    this.txtSch.Text = isoJoint.JOT_Sch;

                    if (!string.IsNullOrEmpty(isoJoint.WLO_Code))
                    {
                        this.ddlWLO_CODE.SelectedValue = isoJoint.WLO_Code;
                    }
                    
                    this.txtLastTemp.Text = Convert.ToString(isoJoint.JOT_LastTemp);
                    this.txtCellTemp.Text = Convert.ToString(isoJoint.JOT_CellTemp);
                    this.txtPrepareTemp.Text = Convert.ToString(isoJoint.JOT_PrepareTemp);
                    if (!string.IsNullOrEmpty(isoJoint.JOT_WeldSilk))
                    {
                        this.ddlWeldSilk.SelectedValue = isoJoint.JOT_WeldSilk;
                    }
                    if (!string.IsNullOrEmpty(isoJoint.JOT_WeldMat))
                    {
                        this.ddlWeldMat.SelectedValue = isoJoint.JOT_WeldMat;
                    }
                    this.txtElectricity.Text = isoJoint.JOT_Electricity;
                    if (!string.IsNullOrEmpty(isoJoint.IS_Proess))
                    {
                        // Heat treatment and its types are restored the same way LoadShowInfo does
                        // it.
                        this.drpIS_Proess.SelectedValue = isoJoint.IS_Proess;
                        if (isoJoint.IS_Proess == "1")
                        {
                            this.drpProessTypes.Hidden = false;
                            if (!string.IsNullOrEmpty(isoJoint.ProessTypes))
                            {
                                string[] Types = isoJoint.ProessTypes.Split(new char[] { '|' });
                                this.drpProessTypes.Values = Types;
                            }
                        }
                    }
                    
                    if (!string.IsNullOrEmpty(isoJoint.InstallationId))
                    {
                        this.drpInstallationId.SelectedValue = isoJoint.InstallationId;
                    }
                    
                    if (!string.IsNullOrEmpty(isoJoint.NDTR_ID))
                    {
                        this.drpNDTR_ID.SelectedValue = isoJoint.NDTR_ID;
                    }
                    if (!string.IsNullOrEmpty(isoJoint.JOT_QualifiedLevel))
                    {
                        this.drpJOT_QualifiedLevel.SelectedValue = isoJoint.JOT_QualifiedLevel;
                    }
                    // IsSpecial is compared with true, so a source joint with no value counts as
                    // not special.
                    if (isoJoint.IsSpecial == true)
                    {
                        this.drpIsSpecial.SelectedValue = "1";
                    }
                    else
                    {
                        this.drpIsSpecial.SelectedValue = "0";
                    }
                    // Copied even when empty, so the copy can clear the pipeline's test package
                    // number shown on load.
                    this.txtPressureTestPackageNo.Text = isoJoint.PressureTestPackageNo;
                }
            }
        }
        #endregion

        /// <summary>
        /// 外径、壁厚 计算规格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtText_TextChanged(object sender, EventArgs e)
        {
            // The size lookup and the special flag depend only on the diameter box.
            if (!string.IsNullOrEmpty(this.txtDia.Text.Trim()))
            {
                decimal dia = BLL.Funs.GetNewDecimalOrZero(this.txtDia.Text.Trim());
                // A diameter of 500 or more switches the special flag to "1". Smaller values never
                // switch it back, so 600 followed by 400 leaves it on "1".
                if (dia >= 500)
                {
                    this.drpIsSpecial.SelectedValue = "1";
                }
                // Uses the same diameter-to-size lookup as LoadShowInfo; with no match, the
                // previous size stays.
                var sie = BLL.HJGL_ControlService.GetSizeByDia(dia);
                if (sie != null)
                {
                    this.txtSize.Text = Convert.ToString(sie);
                }
            }
            if (!string.IsNullOrEmpty(this.txtDia.Text.Trim()) && !string.IsNullOrEmpty(this.txtSch.Text.Trim()))
            {
                // Unlike LoadShowInfo, the description here uses the box text unformatted and a
                // "×" sign, so diameter 219.10 and schedule 8 give "Φ219.10×8".
                this.txtJointDesc.Text = "Φ" + this.txtDia.Text.Trim() + "×" + this.txtSch.Text.Trim();
            }
        }

        //焊缝长度 变更
        protected void txtWeldL_TextChanged(object sender, EventArgs e)
        {
            // Replaces whatever description the diameter gave with one based on the weld length;
            // length 300 and schedule 6 give "L=300×6". If the schedule is empty, the text ends in
            // "×".
            if (!string.IsNullOrEmpty(this.txtWeldL.Text.Trim()))
            {
                this.txtJointDesc.Text = "L=" + this.txtWeldL.Text .Trim() + "×" + this.txtSch.Text.Trim();
            }
        }
        #region 焊缝类型下拉框选择改变事件
        /// <summary>
        /// 焊缝类型下拉框选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlJOTY_ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The joint type's group picks which pair of rate and level fields of the weld control
            // record is used: group 1 the plain pair, group 2 the C pair, and group 3 the D pair.
            if (this.ddlJOTY_ID.SelectedValue != "null")
            {
                var jointType = BLL.HJGL_WeldService.GetJointTypeByID(this.ddlJOTY_ID.SelectedValue);
                if (jointType != null)
                {
                    // The control record is found from the pipeline's ISC_ID and executive
                    // standard. If the pipeline is missing or either value is empty, the current
                    // rate and level stay unchanged.
                    var iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(ISO_ID);
                    if (iso != null)
                    {
                        if (!string.IsNullOrEmpty(iso.ISC_ID) && !string.IsNullOrEmpty(iso.ISO_Executive))
                        {
                            var control = BLL.HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(iso.ISC_ID, iso.ISO_Executive);
                            if (control != null)
                            {
                                if (jointType.JOTY_Group == "1")
                                {
                                    this.drpNDTR_ID.SelectedValue = control.Joty_Rate;
                                    this.drpJOT_QualifiedLevel.SelectedValue = control.Joty_Level;
                                }
                                else if (jointType.JOTY_Group == "2")
                                {
                                    this.drpNDTR_ID.SelectedValue = control.Joty_C_Rate;
                                    this.drpJOT_QualifiedLevel.SelectedValue = control.Joty_C_Level;
                                }
                                else if (jointType.JOTY_Group == "3")
                                {
                                    this.drpNDTR_ID.SelectedValue = control.Joty_D_Rate;
                                    this.drpJOT_QualifiedLevel.SelectedValue = control.Joty_D_Level;
                                }
                                else
                                {
                                    // Any other group, a missing control record, an unknown joint
                                    // type or no joint type at all resets both lists to the
                                    // please-select value.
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
        #endregion

        /// <summary>
        /// 材质1下拉框选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlSTE1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing material 1 also sets material 2 to the same steel and shows that steel's
            // hardness standard, or clears the standard when the steel is not found.
            if (ddlSTE1.SelectedValue != "null")
            {
                var ste = BLL.HJGL_MaterialService.GetSteelBySteID(ddlSTE1.SelectedValue);
                if (ste != null)
                {
                    this.txtHardQuaStandard.Text = ste.HardQuaStandard;
                }
                else
                {
                    this.txtHardQuaStandard.Text = string.Empty;
                }
                this.ddlSTE2.SelectedValue = ddlSTE1.SelectedValue;
            }
            else
            {
                // Going back to please-select clears the standard but leaves material 2 as it was.
                this.txtHardQuaStandard.Text = string.Empty;
            }
        }

        //热处理
        protected void drpIS_Proess_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The types box appears only for "1". Hiding it does not clear the chosen types, but
            // save reads them only when heat treatment is "1".
            if (this.drpIS_Proess.SelectedValue == "1")
            {
                this.drpProessTypes.Hidden = false;
            }
            else
            {
                this.drpProessTypes.Hidden = true;
            }
        }
    }
}
