/*
 * Backs the edit page for one weld joint of a pipeline. On the first request it binds every lookup
 * list and reads the joint and pipeline ids from the request. It then either shows an existing
 * joint's values with its weld, batch and trust status, or pre-fills a new joint from the
 * pipeline's defaults. Both ids live in ViewState, so the later postbacks (save, copy, and the
 * change handlers that derive size, description, hardness and inspection settings) all act on the
 * same joint. Saving checks permission and validates the form, inserts or updates the record, then
 * recomputes five sort columns from the joint number with a direct SQL update and closes the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class JointInfoEdit : PageBase
    {
        /// <summary>
        /// 管线ID  
        /// </summary>
        private string ISO_ID
        {
            get
            {
                // Returns null until Page_Load stores a value. ViewState carries the id across
                // postbacks, so every later handler works on the pipeline fixed on the first
                // request.
                return (string)ViewState["ISO_ID"];
            }
            set
            {
                ViewState["ISO_ID"] = value;
            }
        }

        /// <summary>
        /// 焊口ID  
        /// </summary>
        public string JOT_ID
        {
            get
            {
                // Null or empty for a new joint. btnSave_Click sets it during the first insert, so
                // a second click on the same page updates that record instead of inserting again.
                return (string)ViewState["JOT_ID"];
            }
            set
            {
                ViewState["JOT_ID"] = value;
            }
        }

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below runs only on the first request. Postbacks keep control values
            // through view state, so repeating this would overwrite the user's edits with stored
            // data.
            if (!IsPostBack)
            {
                JOT_ID = Request.Params["JOT_ID"];
                // The request value is only a fallback: for an existing joint it is replaced below
                // by the record's own pipeline id.
                ISO_ID = Request.Params["ISO_ID"];

                // The lists must be bound before LoadShowInfo and LoadPageInfo set SelectedValue,
                // because a selection can only point at an item that is already in the list.
                LoadDropDownList();

                // A null result is handled as the new-joint case throughout the rest of the load.
                Model.HJGL_PW_JointInfo jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(JOT_ID);

                if (jointInfo != null)
                {
                    ISO_ID = jointInfo.ISO_ID;
                    LoadShowInfo(jointInfo);
                }
                // Called in both cases. With a record it shows the joint's own values; with null
                // it takes defaults from the pipeline in ISO_ID.
                LoadPageInfo(jointInfo);
            }
        }

        /// <summary>
        /// 加载页面下拉框下拉项
        /// </summary>
        private void LoadDropDownList()
        {
            #region 材质1
            // Each list below follows the same pattern: text and value field names, a service data
            // source, DataBind, then Funs.FineUIPleaseSelect. The rest of the page compares
            // SelectedValue with the string "null" (not a null reference) to detect that nothing
            // was chosen.
            this.ddlSTE1.DataTextField = "STE_Code";
            this.ddlSTE1.DataValueField = "STE_ID";
            this.ddlSTE1.DataSource = BLL.HJGL_MaterialService.GetSteelList();
            this.ddlSTE1.DataBind();
            Funs.FineUIPleaseSelect(this.ddlSTE1);
            #endregion

            #region 材质2
            this.ddlSTE2.DataTextField = "STE_Code";
            this.ddlSTE2.DataValueField = "STE_ID";
            // Material 2 is bound from the same steel list as material 1, so any two steels can be
            // paired.
            this.ddlSTE2.DataSource = BLL.HJGL_MaterialService.GetSteelList();
            this.ddlSTE2.DataBind();
            Funs.FineUIPleaseSelect(this.ddlSTE2);
            #endregion

            #region 焊缝类型
            this.ddlJOTY_ID.DataTextField = "JOTY_Name";
            this.ddlJOTY_ID.DataValueField = "JOTY_ID";
            this.ddlJOTY_ID.DataSource = BLL.HJGL_WeldService.GetJointTypeNameList("2");
            this.ddlJOTY_ID.DataBind();
            Funs.FineUIPleaseSelect(this.ddlJOTY_ID);
            #endregion

            #region 坡口类型
            this.ddlJST_ID.DataTextField = "JST_Name";
            this.ddlJST_ID.DataValueField = "JST_ID";
            this.ddlJST_ID.DataSource = BLL.HJGL_GrooveService.GetSlopeTypeNameList();
            this.ddlJST_ID.DataBind();
            Funs.FineUIPleaseSelect(this.ddlJST_ID);
            #endregion

            #region 焊口属性
            this.ddlJointAttribute.DataTextField = "Text";
            this.ddlJointAttribute.DataValueField = "Value";
            this.ddlJointAttribute.DataSource = BLL.DropListService.HJGL_JointAttributeItem();
            this.ddlJointAttribute.DataBind();
            Funs.FineUIPleaseSelect(this.ddlJointAttribute);
            #endregion

            #region 焊接方法
            this.ddlWME_ID.DataTextField = "WME_Name";
            this.ddlWME_ID.DataValueField = "WME_ID";
            this.ddlWME_ID.DataSource = BLL.HJGL_WeldingMethodService.GetWeldMethodNameList();
            this.ddlWME_ID.DataBind();
            Funs.FineUIPleaseSelect(this.ddlWME_ID);
            #endregion

            #region 焊口布置区域
            this.ddlWLO_CODE.DataTextField = "Text";
            this.ddlWLO_CODE.DataValueField = "Value";
            this.ddlWLO_CODE.DataSource = BLL.DropListService.HJGL_WLO_CODEItem();
            this.ddlWLO_CODE.DataBind();
            Funs.FineUIPleaseSelect(this.ddlWLO_CODE);
            #endregion

            #region 构件1
            this.ddlComponent1.DataTextField = "COM_Name";
            this.ddlComponent1.DataValueField = "COM_ID";
            this.ddlComponent1.DataSource = BLL.HJGL_ComponentsService.GetComponentNameList();
            this.ddlComponent1.DataBind();
            Funs.FineUIPleaseSelect(this.ddlComponent1);
            #endregion

            #region 构件2
            this.ddlComponent2.DataTextField = "COM_Name";
            this.ddlComponent2.DataValueField = "COM_ID";
            this.ddlComponent2.DataSource = BLL.HJGL_ComponentsService.GetComponentNameList();
            this.ddlComponent2.DataBind();
            Funs.FineUIPleaseSelect(this.ddlComponent2);
            #endregion

            #region 焊丝
            this.ddlWeldSilk.DataTextField = "WMT_MatCode";
            this.ddlWeldSilk.DataValueField = "WMT_ID";
            // Welding wire and flux both come from HJGL_ConsumablesService.GetMaterialList and
            // differ only in the argument passed, "1" here and "2" for flux.
            this.ddlWeldSilk.DataSource = BLL.HJGL_ConsumablesService.GetMaterialList("1");
            this.ddlWeldSilk.DataBind();
            Funs.FineUIPleaseSelect(this.ddlWeldSilk);
            #endregion

            #region 焊剂牌号
            this.ddlWeldMat.DataTextField = "WMT_MatCode";
            this.ddlWeldMat.DataValueField = "WMT_ID";
            this.ddlWeldMat.DataSource = BLL.HJGL_ConsumablesService.GetMaterialList("2");
            this.ddlWeldMat.DataBind();
            Funs.FineUIPleaseSelect(this.ddlWeldMat);
            #endregion

            #region 热处理类型
            // The heat-treatment type list is a CheckBoxList despite its name, and it gets no
            // placeholder item because several types can be checked at once.
            List<Model.HandleStep> Types = new List<Model.HandleStep>();
            Types = BLL.HJGL_PW_JointInfoService.GetProessTypes();
            this.RadioButtonList1.DataTextField = "Name";
            this.RadioButtonList1.DataValueField = "Id";
            this.RadioButtonList1.DataSource = Types;
            this.RadioButtonList1.DataBind();
            #endregion

            #region 焊口所在装置
            this.drpInstallationId.DataTextField = "Text";
            this.drpInstallationId.DataValueField = "Value";
            // Only the installations of the logged-in user's current project are offered.
            this.drpInstallationId.DataSource = BLL.Project_InstallationService.GetInstallationList(this.CurrUser.LoginProjectId);
            this.drpInstallationId.DataBind();
            Funs.FineUIPleaseSelect(this.drpInstallationId);
            #endregion

            #region 探伤类型
            this.drpNDTR_ID.DataTextField = "NDTR_Name";
            this.drpNDTR_ID.DataValueField = "NDTR_ID";
            this.drpNDTR_ID.DataSource = BLL.HJGL_DetectionService.GetNDTRateNameList();
            this.drpNDTR_ID.DataBind();
            Funs.FineUIPleaseSelect(this.drpNDTR_ID);
            #endregion

            #region 合格等级
            this.drpJOT_QualifiedLevel.DataTextField = "Text";
            this.drpJOT_QualifiedLevel.DataValueField = "Value";
            this.drpJOT_QualifiedLevel.DataSource = BLL.DropListService.HJGL_NDTClassItem();
            this.drpJOT_QualifiedLevel.DataBind();
            Funs.FineUIPleaseSelect(this.drpJOT_QualifiedLevel);
            #endregion
        }

        /// <summary>
        /// 加载显示
        /// </summary>
        /// <param name="jointInfo"></param>
        private void LoadShowInfo(Model.HJGL_PW_JointInfo jointInfo)
        {
            // The four status labels start at their "not done" texts. Each is overwritten below
            // only when the matching record exists.
            txtReport.Text = "未焊接";
            txtPoint.Text = "未点口";
            ddlTrustFlag.Text = "未委托";
            ddlCheckFlag.Text = "未检测";

            if (!string.IsNullOrEmpty(JOT_ID))
            {
                var bdi = Funs.DB.HJGL_CH_HotProessTrustItem.Where(x => x.JOT_ID == JOT_ID);
                Model.HJGL_BO_BatchDetail bd = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByJotId(JOT_ID);
                // Locking rule: once the joint is in an inspection batch or has a heat-treatment
                // trust item, its technical fields become read-only. This applies to every user
                // except the one whose id equals Const.sysglyUserId.
                if ((bd != null || bdi.Count() > 0)
                    && CurrUser.UserId!= BLL.Const.sysglyUserId)
                {
                    this.TextIsReadOnly(true);
                    if (bd != null)
                    {
                        // Only batch membership can disable Copy, and only when that batch is
                        // closed. A trust item alone locks the fields but leaves Copy enabled.
                        Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(bd.BatchId);
                        if (batch.BatchIsClosed == true)
                        {
                            this.btnCopy.Enabled = false;
                        }
                    }
                }
                // This check applies to every user, including the one exempted above. The
                // heat-treatment yes/no choice is frozen whenever any trust item exists for the
                // joint.
                if (bdi.Count() > 0)
                {
                    drpIS_Proess.Enabled = false;
                }
                else
                {
                    drpIS_Proess.Enabled = true;
                }
            }
            #region 显示焊口信息
            if (jointInfo != null)
            {
                // A non-empty DReportID marks the joint as welded. The report number, date,
                // welders and done diameter are filled only when the report record itself can be
                // loaded.
                if (!string.IsNullOrEmpty(jointInfo.DReportID))
                {
                    this.txtReport.Text = "已焊接";
                    Model.HJGL_BO_WeldReportMain report = BLL.HJGL_WeldReportService.GetWeldReportByDReportID(jointInfo.DReportID);
                    if (report != null)
                    {
                        this.ddlReportCode.Text = report.JOT_DailyReportNo;
                        // The joint's own welding date is shown when set, and the report's weld
                        // date otherwise. Both are formatted as yyyy-MM-dd.
                        if (jointInfo.Jot_WeldingDate != null)
                        {
                            this.txtReportDate.Text = string.Format("{0:yyyy-MM-dd}", jointInfo.Jot_WeldingDate);
                        }
                        else
                        {
                            this.txtReportDate.Text = string.Format("{0:yyyy-MM-dd}", report.JOT_WeldDate);
                        }
                        if (!string.IsNullOrEmpty(jointInfo.JOT_FloorWelder))
                        {
                            // Welder ids are resolved to a code and a name. An id with no welder
                            // record leaves both labels blank.
                            Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(jointInfo.JOT_FloorWelder);
                            if (welder != null)
                            {
                                this.txtFloorWelder.Text = welder.WED_Code;
                                this.txtFloorWelderName.Text = welder.WED_Name;
                            }

                        }
                        if (!string.IsNullOrEmpty(jointInfo.JOT_CellWelder))
                        {
                            Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(jointInfo.JOT_CellWelder);
                            if (welder != null)
                            {
                                this.txtCellWelder.Text = welder.WED_Code;
                                this.txtCellWelderName.Text = welder.WED_Name;
                            }
                        }
                        // The done diameter is shown only for a welded joint whose report could be
                        // loaded. btnSave_Click later reads this label back when updating.
                        txtDoneDia.Text = Convert.ToString(jointInfo.JOT_DoneDin);
                    }
                }
                // Point status comes from the batch detail. PointType "1", "2" and "3" map to the
                // three status texts. Any other non-null value still marks the joint as pointed
                // but leaves ddlJointStatus unchanged.
                Model.HJGL_BO_BatchDetail batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByJotId(jointInfo.JOT_ID);
                if (batchDetail!=null)
                {
                    if (batchDetail.PointType!=null)
                    {
                        if (batchDetail.PointType == "1")
                        {
                            ddlJointStatus.Text = "点口";
                        }
                        if (batchDetail.PointType == "2")
                        {
                            ddlJointStatus.Text = "扩透";
                        }
                        if (batchDetail.PointType == "3")
                        {
                            ddlJointStatus.Text = "切除";
                        }
                        txtPoint.Text = "已点口";
                    }
                }
                // Any trust item marks the joint as entrusted. It counts as inspected only when
                // the first trust row returned has States "2". For example, with two rows where
                // only the second has "2", the page shows entrusted but not inspected.
                var trust = Funs.DB.HJGL_CH_TrustItem.Where(x => x.JOT_ID == jointInfo.JOT_ID);
                if (trust.Count()>0)
                {
                    ddlTrustFlag.Text = "已委托";
                }
                if (trust.Count() > 0 && trust.First().States=="2")
                {
                    ddlCheckFlag.Text = "已检测";
                }
          
            }
            #endregion

            #region 显示管线信息
            // 加载页面上显示的管线内容
            Model.HJGL_PW_IsoInfo isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.ISO_ID);

            // The installation name is looked up from the joint record's InstallationId, while the
            // unit name comes from the pipeline's BSU_ID.
            if (isoInfo != null)
            {
                this.txtISONO.Text = isoInfo.ISO_IsoNo;

                // 装置名称
                Model.Project_Installation installation = BLL.Project_InstallationService.GetInstallationByInstallationId(jointInfo.InstallationId);
                if (installation != null)
                {
                    lbInstallationName.Text = installation.InstallationName;
                }
                // 单位工程
                Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(isoInfo.BSU_ID);
                if (unit != null)
                {
                    lbUnitName.Text = unit.UnitName;
                }
            }
            #endregion
        }

        /// <summary>
        /// 加载页面信息
        /// </summary>
        /// <param name="jointInfo"></param>
        protected void LoadPageInfo(Model.HJGL_PW_JointInfo jointInfo)
        {
            // Existing joint: stored values are copied into the controls. Each drop-down is set
            // only when its stored id is non-empty, so an empty field leaves the placeholder
            // selected.
            if (jointInfo != null)
            {
                this.txtJointNo.Text = jointInfo.JOT_JointNo;
                this.txtJointDesc.Text = jointInfo.JOT_JointDesc;
                // Once the joint is on a daily report, the inspection type is disabled here,
                // whatever TextIsReadOnly later decides.
                if (!string.IsNullOrEmpty(jointInfo.DReportID))
                {
                    this.drpNDTR_ID.Enabled = false;
                }
                if (!string.IsNullOrEmpty(jointInfo.STE_ID))
                {
                    this.ddlSTE1.SelectedValue = jointInfo.STE_ID;
                    // The hardness requirement is not stored on the joint. It is looked up from
                    // material 1's steel record every time the page loads.
                    Model.HJGL_BS_Steel steel = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID);
                    if (steel != null)
                    {
                        this.txtHardQuaStandard.Text = steel.HardQuaStandard;
                    }
                }
                if (!string.IsNullOrEmpty(jointInfo.STE_ID2))
                {
                    this.ddlSTE2.SelectedValue = jointInfo.STE_ID2;
                }
                if (!string.IsNullOrEmpty(jointInfo.JOTY_ID))
                {
                    this.ddlJOTY_ID.SelectedValue = jointInfo.JOTY_ID;
                }
                if (!string.IsNullOrEmpty(jointInfo.JST_ID))
                {
                    this.ddlJST_ID.SelectedValue = jointInfo.JST_ID;
                }
                if (!string.IsNullOrEmpty(jointInfo.JOT_JointAttribute))
                {
                    this.ddlJointAttribute.SelectedValue = jointInfo.JOT_JointAttribute;
                }
                if (!string.IsNullOrEmpty(jointInfo.WME_ID))
                {
                    this.ddlWME_ID.SelectedValue = jointInfo.WME_ID;
                }
                this.txtSize.Text = Convert.ToString(jointInfo.JOT_Size);
                // A missing diameter is shown as 0 with two decimals. For example, null gives
                // "0.00" and 114.3 gives "114.30"; group and decimal separators follow the current
                // culture.
                this.txtDial.Text = jointInfo.JOT_Dia.GetValueOrDefault(0).ToString("N2");
                this.txtSch.Text = jointInfo.JOT_Sch;
                if (!string.IsNullOrEmpty(jointInfo.WLO_Code))
                {
                    this.ddlWLO_CODE.SelectedValue = jointInfo.WLO_Code;
                }
                if (!string.IsNullOrEmpty(jointInfo.JOT_Component1))
                {
                    this.ddlComponent1.SelectedValue = jointInfo.JOT_Component1;
                }
                if (!string.IsNullOrEmpty(jointInfo.JOT_Component2))
                {
                    this.ddlComponent2.SelectedValue = jointInfo.JOT_Component2;
                }
                this.txtLastTemp.Text = Convert.ToString(jointInfo.JOT_LastTemp);
                this.txtCellTemp.Text = Convert.ToString(jointInfo.JOT_CellTemp);
                this.txtPrepareTemp.Text = Convert.ToString(jointInfo.JOT_PrepareTemp);
                if (!string.IsNullOrEmpty(jointInfo.JOT_WeldSilk))
                {
                    this.ddlWeldSilk.SelectedValue = jointInfo.JOT_WeldSilk;
                }
                if (jointInfo.WeldL != null)
                {
                    this.txtWeldL.Text = jointInfo.WeldL.ToString();
                }
                if (!string.IsNullOrEmpty(jointInfo.JOT_WeldMat))
                {
                    this.ddlWeldMat.SelectedValue = jointInfo.JOT_WeldMat;
                }
                this.txtElectricity.Text = jointInfo.JOT_Electricity;
                this.txtVoltage.Text = jointInfo.JOT_Voltage;               
                // IS_Proess "1" reveals the type box and restores the stored '|'-separated list,
                // so "1|3" becomes the values ["1","3"]. Any other value keeps the box in its
                // default state.
                if (!string.IsNullOrEmpty(jointInfo.IS_Proess))
                {
                    drpIS_Proess.SelectedValue = jointInfo.IS_Proess;
                    if (jointInfo.IS_Proess == "1")
                    {
                        drpProessTypes.Hidden = false;
                        if (!string.IsNullOrEmpty(jointInfo.ProessTypes))
                        {
                            string[] array = jointInfo.ProessTypes.Split('|');
                            this.drpProessTypes.Values = array;
                        }
                    }

                }
                // Both null and false are shown as "0".
                if (jointInfo.IsSpecial == true)
                {
                    this.drpIsSpecial.SelectedValue = "1";
                }
                else
                {
                    this.drpIsSpecial.SelectedValue = "0";
                }
                
                this.txtRemark.Text = jointInfo.JOT_Remark;
                if (!string.IsNullOrEmpty(jointInfo.InstallationId))
                {
                    this.drpInstallationId.SelectedValue = jointInfo.InstallationId;
                }
                if (!string.IsNullOrEmpty(jointInfo.NDTR_ID))
                {
                    this.drpNDTR_ID.SelectedValue = jointInfo.NDTR_ID;
                }
                if (!string.IsNullOrEmpty(jointInfo.JOT_QualifiedLevel))
                {
                    this.drpJOT_QualifiedLevel.SelectedValue = jointInfo.JOT_QualifiedLevel;
                }

                // The pressure test package number is copied as stored, even when empty.
                this.txtPressureTestPackageNo.Text = jointInfo.PressureTestPackageNo;
            }
            else
            {
                // New joint: defaults come from the pipeline. Its material fills both material
                // lists, its heat-treatment flag and types fill the heat-treatment controls, and
                // its pressure test package number is copied when present.
                Model.HJGL_PW_IsoInfo isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.ISO_ID);
                if (isoInfo != null)
                {
                    if (!string.IsNullOrEmpty(isoInfo.STE_ID))
                    {
                        this.ddlSTE1.SelectedValue = isoInfo.STE_ID;
                        this.ddlSTE2.SelectedValue = isoInfo.STE_ID;
                        // The hardness lookup runs only when material 1 ended up on a real item
                        // rather than the placeholder value.
                        if (this.ddlSTE1.SelectedValue != "null")
                        {                          
                            Model.HJGL_BS_Steel steel = BLL.HJGL_MaterialService.GetSteelBySteID(this.ddlSTE1.SelectedValue);
                            if (steel != null)
                            {
                                this.txtHardQuaStandard.Text = steel.HardQuaStandard;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(isoInfo.IsHot))
                    {
                        // The pipeline's IsHot is read back through the list before the type box
                        // is revealed. IsHotType uses the same '|' format as the joint's
                        // ProessTypes.
                        drpIS_Proess.SelectedValue = isoInfo.IsHot;
                        if (drpIS_Proess.SelectedValue=="1")
                        {
                            drpProessTypes.Hidden = false;
                            if (!string.IsNullOrEmpty(isoInfo.IsHotType))
                            {
                                string[] array = isoInfo.IsHotType.Split('|');
                                this.drpProessTypes.Values = array;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(isoInfo.PressureTestPackageNo))
                    {
                        this.txtPressureTestPackageNo.Text = isoInfo.PressureTestPackageNo;
                    }
                }
            }
        }

        #region Textreadonly
        /// <summary>
        /// Textreadonly调用函数
        /// </summary>
        /// <param name="readOnly"></param>
        private void TextIsReadOnly(bool readOnly)
        {
    
            // Text boxes are switched through Readonly and drop-downs through Enabled. Preheat
            // temperature, the pressure test package number, the copy source box and the
            // heat-treatment controls are not touched here. drpIS_Proess is handled separately in
            // LoadShowInfo.
            this.txtJointNo.Readonly = readOnly;
            this.ddlWLO_CODE.Enabled = !readOnly;
            this.ddlSTE1.Enabled = !readOnly;
            this.ddlSTE2.Enabled = !readOnly;
            this.ddlComponent1.Enabled = !readOnly;
            this.ddlComponent2.Enabled = !readOnly;
            this.txtJointDesc.Readonly = readOnly;
            this.ddlJOTY_ID.Enabled = !readOnly;          
            this.txtSize.Readonly = readOnly;
            this.txtDial.Readonly = readOnly;
            this.ddlJST_ID.Enabled = !readOnly;
            this.txtSch.Readonly = readOnly;
            this.txtLastTemp.Readonly = readOnly;
            this.txtCellTemp.Readonly = readOnly;
            this.ddlJointAttribute.Enabled = !readOnly;
            this.ddlWME_ID.Enabled = !readOnly;
            this.ddlWeldSilk.Enabled = !readOnly;
            this.ddlWeldMat.Enabled = !readOnly;
            this.txtElectricity.Readonly = readOnly;
            this.txtVoltage.Readonly = readOnly;
            this.txtRemark.Readonly = readOnly;
            this.drpInstallationId.Enabled = !readOnly;
            this.drpNDTR_ID.Enabled = !readOnly;
            this.drpJOT_QualifiedLevel.Enabled = !readOnly;
            this.drpIsSpecial.Enabled = !readOnly;
            this.txtHardQuaStandard.Readonly = readOnly;
            this.txtWeldL.Readonly = readOnly;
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
            // The whole save is gated by a button permission for the current project and user,
            // checked against a fixed menu id and the "提交" action. Without that permission, only a
            // warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-6666-77E36269FA50", "提交"))
            {
                // Joint numbers must be unique within a pipeline. The trimmed number, ISO_ID and
                // the current JOT_ID (empty for a new joint) are passed to the service. A match
                // stops the save before any other field is read.
                if (BLL.HJGL_PW_JointInfoService.IsExistJointInfoCode(this.CurrUser.LoginProjectId, this.txtJointNo.Text.Trim(), this.ISO_ID, JOT_ID))
                {
                    Alert.ShowInTop("该管线焊口号已存在！", MessageBoxIcon.Warning);
                }
                else
                {
                    // A fresh object is built from the form even when updating. Fields the form
                    // does not carry are copied from the stored record in the update branch.
                    Model.HJGL_PW_JointInfo jointInfo = new Model.HJGL_PW_JointInfo();
                    jointInfo.ProjectId = this.CurrUser.LoginProjectId;
                    jointInfo.ISO_ID = this.ISO_ID;
                    #region 赋值代码
                    jointInfo.JOT_JointNo = this.txtJointNo.Text.Trim();
                    jointInfo.JOT_JointDesc = this.txtJointDesc.Text.Trim();
                    // Validation is interleaved with assignment: the first required list still on
                    // the placeholder stops the save with its own warning, before anything is
                    // written. Required fields are material 1, weld type, groove type, joint
                    // attribute, welding method, installation, inspection type, qualified level,
                    // and heat-treatment types when heat treatment is "1". Material 2, location,
                    // both components, wire and flux are optional.
                    if (ddlSTE1.SelectedValue != "null")
                    {
                        jointInfo.STE_ID = this.ddlSTE1.SelectedValue;
                    }
                    else
                    {
                        Alert.ShowInTop("请选择材质1！", MessageBoxIcon.Warning);
                        return;
                    }
                    if (ddlSTE2.SelectedValue != "null")
                    {
                        jointInfo.STE_ID2 = this.ddlSTE2.SelectedValue;
                    }
                    if (ddlJOTY_ID.SelectedValue != "null")
                    {
                        jointInfo.JOTY_ID = this.ddlJOTY_ID.SelectedValue;
                    }
                    else
                    {
                        Alert.ShowInTop("请选择焊缝类型！", MessageBoxIcon.Warning);
                        return;
                    }
                    if (ddlJST_ID.SelectedValue != "null")
                    {
                        jointInfo.JST_ID = this.ddlJST_ID.SelectedValue;
                    }
                    else
                    {
                        Alert.ShowInTop("请选择坡口类型！", MessageBoxIcon.Warning);
                        return;
                    }
                    if (ddlJointAttribute.SelectedValue != "null")
                    {
                        jointInfo.JOT_JointAttribute = this.ddlJointAttribute.SelectedValue;
                    }
                    else
                    {
                        Alert.ShowInTop("请选择焊口属性！", MessageBoxIcon.Warning);
                        return;
                    }
                    if (ddlWME_ID.SelectedValue != "null")
                    {
                        jointInfo.WME_ID = this.ddlWME_ID.SelectedValue;
                    }
                    else
                    {
                        Alert.ShowInTop("请选择焊接方法！", MessageBoxIcon.Warning);
                        return;
                    }
                    jointInfo.JOT_Size = Funs.GetNewDecimal(this.txtSize.Text);
                    jointInfo.JOT_Dia = Funs.GetNewDecimal(this.txtDial.Text);
                    jointInfo.JOT_Sch = this.txtSch.Text.Trim();
                    
                    if (ddlWLO_CODE.SelectedValue != "null")
                    {
                        jointInfo.WLO_Code = this.ddlWLO_CODE.SelectedValue;
                    }
                    if (ddlComponent1.SelectedValue != "null")
                    {
                        jointInfo.JOT_Component1 = this.ddlComponent1.SelectedValue;
                    }
                    if (ddlComponent2.SelectedValue != "null")
                    {
                        jointInfo.JOT_Component2 = this.ddlComponent2.SelectedValue;
                    }
                    jointInfo.JOT_LastTemp = Funs.GetNewDecimal(this.txtLastTemp.Text);
                    jointInfo.JOT_CellTemp = Funs.GetNewDecimal(this.txtCellTemp.Text);
                    jointInfo.JOT_PrepareTemp = Funs.GetNewDecimal(this.txtPrepareTemp.Text);
                    if (ddlWeldSilk.SelectedValue != "null")
                    {
                        jointInfo.JOT_WeldSilk = this.ddlWeldSilk.SelectedValue;
                    }
                    if (ddlWeldMat.SelectedValue != "null")
                    {
                        jointInfo.JOT_WeldMat = this.ddlWeldMat.SelectedValue;
                    }
                    jointInfo.JOT_Electricity = this.txtElectricity.Text.Trim();
                    jointInfo.JOT_Voltage = this.txtVoltage.Text.Trim();
                    // With the placeholder, IS_Proess and ProessTypes stay unset. With "1", at
                    // least one type must be chosen, and the values are joined with '|', so
                    // ["1","3"] becomes "1|3", the format LoadPageInfo splits again.
                    if (drpIS_Proess.SelectedValue != "null")
                    {
                        jointInfo.IS_Proess = this.drpIS_Proess.SelectedValue;
                        if (drpIS_Proess.SelectedValue == "1")
                        {
                            if (drpProessTypes.Values.Length > 0)
                            {
                                jointInfo.ProessTypes = string.Join("|", drpProessTypes.Values);
                            }
                            else
                            {
                                Alert.ShowInTop("请选择热处理类型！", MessageBoxIcon.Warning);
                                return;
                            }
                            
                        }
                    }
                    jointInfo.JOT_Remark = this.txtRemark.Text;
                    jointInfo.PressureTestPackageNo = this.txtPressureTestPackageNo.Text;
                    if (drpInstallationId.SelectedValue != "null")
                    {
                        jointInfo.InstallationId = this.drpInstallationId.SelectedValue;
                    }
                    else
                    {
                        Alert.ShowInTop("请选择装置！", MessageBoxIcon.Warning);
                        return;
                    }
                    if (drpNDTR_ID.SelectedValue != "null")
                    {
                        jointInfo.NDTR_ID = this.drpNDTR_ID.SelectedValue;
                    }
                    else
                    {
                        Alert.ShowInTop("请选择探伤类型！", MessageBoxIcon.Warning);
                        return;
                    }
                    if (drpJOT_QualifiedLevel.SelectedValue != "null")
                    {
                        jointInfo.JOT_QualifiedLevel = this.drpJOT_QualifiedLevel.SelectedValue;
                    }
                    else
                    {
                        Alert.ShowInTop("请选择合格等级！", MessageBoxIcon.Warning);
                        return;
                    }
                    // Any value other than "1" is saved as not special.
                    if (this.drpIsSpecial.SelectedValue == "1")
                    {
                        jointInfo.IsSpecial = true;
                    }
                    else
                    {
                        jointInfo.IsSpecial = false;
                    }
                    // WeldL must be an integer, so a non-integer entry such as "12.5" stops the
                    // save here with a warning, after validation and before saving.
                    if (!string.IsNullOrEmpty(this.txtWeldL.Text))
                    {
                        int weldL;
                        if (!int.TryParse(this.txtWeldL.Text, out weldL))
                        {
                            Alert.ShowInTop("焊缝长度请输入整数！", MessageBoxIcon.Warning);
                            return;
                        }
                        jointInfo.WeldL = weldL;
                    }
                    #endregion
                    // An empty JOT_ID means insert and anything else means update. Both branches,
                    // when they succeed, continue to the sort-column update below.
                    if (string.IsNullOrEmpty(this.JOT_ID))
                    {
                        try
                        {
                            // If the insert fails, the new id is cleared and the save stops with
                            // an error message.
                            jointInfo.JOT_ID = SQLHelper.GetNewID(typeof(Model.HJGL_PW_JointInfo));
                            // The id is stored in ViewState before the insert so that the sort
                            // update below and any later click on Save target this record.
                            this.JOT_ID = jointInfo.JOT_ID;
                            BLL.HJGL_PW_JointInfoService.AddJointInfo(jointInfo);
                            BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊口信息！");
                        }
                        catch
                        {
                            // Clearing the id returns the page to the new-joint state, so the next
                            // click tries a fresh insert instead of updating.
                            this.JOT_ID = null;
                            Alert.ShowInTop("保存失败！", MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else
                    {
                        // The stored record supplies what the form does not edit: location, daily
                        // report link and the two welders. The batch and heat-treatment trust
                        // state decide whether the joint number may change.
                        Model.HJGL_PW_JointInfo getJointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(JOT_ID);
                        var hpt = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustItemByJOT_ID(this.JOT_ID);
                        var batch = (from x in Funs.DB.HJGL_BO_Batch
                                     join y in Funs.DB.HJGL_BO_BatchDetail on x.BatchId equals y.BatchId
                                     where y.JOT_ID == this.JOT_ID
                                     select x).FirstOrDefault();
                        jointInfo.JOT_Location = getJointInfo.JOT_Location;
                        bool isBatchClosed = false;
                        if (batch != null && batch.BatchIsClosed == true)
                        {
                            isBatchClosed = true;
                        }
                        // When a trust item exists or the batch is closed, the other fields may
                        // still change, but a different joint number stops the save. For example,
                        // stored "12" and typed "12A" with a closed batch gives a warning and no
                        // update.
                        if (hpt.Count > 0 || isBatchClosed)
                        {
                            if (jointInfo.JOT_JointNo != getJointInfo.JOT_JointNo)
                            {
                                Alert.ShowInTop("热处理已委托或者批关闭，不能修改焊口号！", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        // The id, report link and welders are restored from the stored record so
                        // the update does not blank them.
                        jointInfo.JOT_ID = JOT_ID;
                        jointInfo.DReportID = getJointInfo.DReportID;
                        jointInfo.JOT_CellWelder = getJointInfo.JOT_CellWelder;
                        jointInfo.JOT_FloorWelder = getJointInfo.JOT_FloorWelder;
                        // The label holds text only for a welded joint with a loadable report. Its
                        // text is parsed with Convert.ToDecimal when non-empty; otherwise
                        // JOT_DoneDin is left unset on the new object.
                        if (this.txtDoneDia.Text != string.Empty)
                        {
                            jointInfo.JOT_DoneDin = Convert.ToDecimal(this.txtDoneDia.Text);
                        }
                        try
                        {
                            BLL.HJGL_PW_JointInfoService.UpdateJointInfo(jointInfo);
                        }
                        catch
                        {
                            // A failed update returns here, before the report-related call, the
                            // log entry and the sort update.
                            Alert.ShowInTop("保存失败！", MessageBoxIcon.Error);
                            return;
                        }

                        // For a welded joint, the service is called with the chosen joint
                        // attribute and "Add". This runs only after the update has succeeded.
                        if (getJointInfo.DReportID!=null)
                        {
                            BLL.HJGL_PW_JointInfoService.UpdateJointNoAddG(JOT_ID, this.ddlJointAttribute.SelectedValue,"Add");
                        }

                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊口信息！");
                    }

                    // Recomputes five sort keys from JOT_JointNo for this one row. Sort1 is 'B'
                    // when the number starts with a letter and 'C' otherwise. Sort2 is the leading
                    // number, Sort3 the first character, and Sort4 and Sort5 the numbers around a
                    // 'Z'. For example, "12" gives C, 12, '1', 2, 0; "3Z5" gives Sort1 'C', Sort2
                    // 3, Sort3 '3', Sort5 5. Quotes in JOT_ID are doubled so the literal stays
                    // well-formed.
                    string strSql=                               
                                    @"UPDATE dbo.HJGL_PW_JointInfo SET 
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
                                      WHERE JOT_ID='" + (JOT_ID ?? string.Empty).Replace("'", "''") + "'";
                    // Runs after the record is written, so the keys follow the joint number just
                    // saved.
                    SQLHelper.ExecutSql(strSql);

                    // Hides the active window with a postback reference for the page that opened
                    // it, then shows the success notice.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                    ShowNotify("提交成功！", MessageBoxIcon.Success); 
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 选择热处理选择是时显示热处理列表
        protected void drpIS_Proess_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only shows or hides the type box. Values already chosen stay in it, and
            // btnSave_Click reads them only when the choice is "1".
            if (this.drpIS_Proess.SelectedValue =="1")
            {               
                drpProessTypes.Hidden = false;               
            }
            else
            {
                drpProessTypes.Hidden = true;               
            }
        }
        #endregion

        #region CheckBoxList热处理类型多选
        /// <summary>
        /// 热处理类型多选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Types already used by this joint's heat-treatment trust items are merged back into
            // the selection, so unchecking them has no effect. For example, checked ["1"] with a
            // trust item type "2" becomes ["1","2"], stored as "1|2", and the box text comes from
            // ConvertProessTypes.
            var getIsoDSC = from x in Funs.DB.HJGL_CH_HotProessTrustItem
                            where x.JOT_ID == JOT_ID
                            select x.ProessTypes;
            // This tests the box's values before the merge. An empty box only shows a warning and
            // changes nothing.
            if (drpProessTypes.Values.Length > 0)
            {
                List<string> selectString = RadioButtonList1.SelectedValueArray.ToList();
                foreach (var item in getIsoDSC)
                {
                    if (!selectString.Contains(item))
                    {
                        selectString.Add(item);
                    }
                }
                RadioButtonList1.SelectedValueArray = selectString.ToArray();
                drpProessTypes.Values = selectString.ToArray();

                string drpProessTypesvalue = string.Join("|", drpProessTypes.Values);
                drpProessTypes.Text = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(drpProessTypesvalue);
            }
            else
            {
                Alert.ShowInTop("请选择热处理类型！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 当选择焊缝类型时给探伤类型和等级合格赋值
        protected void ddlJOTY_ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The weld type drives inspection defaults from the pipeline: JOTY_Group "1", "2" and
            // "3" take the pipeline's B, C and D rate and level. Any other group, or a missing
            // pipeline, leaves both lists unchanged. An unknown type or the placeholder resets
            // both to "null".
            if (this.ddlJOTY_ID.SelectedValue != "null")
            {
                Model.HJGL_BS_JointType jointType = BLL.HJGL_WeldService.GetJointTypeByID(this.ddlJOTY_ID.SelectedValue);
                if (jointType != null)
                {
                    Model.HJGL_PW_IsoInfo iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.ISO_ID);
                    if (iso != null)
                    {
                        if (jointType.JOTY_Group == "1")
                        {
                            this.drpNDTR_ID.SelectedValue = iso.Joty_B_Rate;
                            this.drpJOT_QualifiedLevel.SelectedValue = iso.Joty_B_Level;
                        }
                        else if (jointType.JOTY_Group == "2")
                        {
                            this.drpNDTR_ID.SelectedValue = iso.Joty_C_Rate;
                            this.drpJOT_QualifiedLevel.SelectedValue = iso.Joty_C_Level;
                        }
                        else if (jointType.JOTY_Group == "3")
                        {
                            this.drpNDTR_ID.SelectedValue = iso.Joty_D_Rate;
                            this.drpJOT_QualifiedLevel.SelectedValue = iso.Joty_D_Level;
                        }
                    }
                }
                else
                {
                    this.drpNDTR_ID.SelectedValue = "null";
                    this.drpJOT_QualifiedLevel.Text = "null";
                }
            }
            else
            {
                this.drpNDTR_ID.SelectedValue = "null";
                this.drpJOT_QualifiedLevel.Text = "null";
            }
        }
        #endregion

        #region 更换第一材质时主动更换硬度要求
        /// <summary>
        /// 第一材质下拉框改变时给硬度标准赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlSTE1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking material 1 refreshes the hardness requirement (empty when no steel record is
            // found) and copies the same choice into material 2, overwriting any earlier material
            // 2. Choosing the placeholder clears the hardness but leaves material 2 as it was.
            if (this.ddlSTE1.SelectedValue != "null")
            {
                Model.HJGL_BS_Steel steel = BLL.HJGL_MaterialService.GetSteelBySteID(this.ddlSTE1.SelectedValue);
                if (steel != null)
                {
                    this.txtHardQuaStandard.Text = steel.HardQuaStandard;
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
        #endregion

        /// <summary>
        /// 复制按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCopy_Click(object sender, EventArgs e)
        {
            // Copies the technical values of another joint into the form, looking it up by the
            // number typed in txtJointNoS within the same pipeline and project. The joint number,
            // welders and report data are not copied, and nothing is saved until Save is clicked.
            // An empty box, no pipeline, or no matching joint does nothing.
            if (!string.IsNullOrEmpty(this.txtJointNoS.Text.Trim()) && !string.IsNullOrEmpty(this.ISO_ID))
            {
                Model.HJGL_PW_JointInfo jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJointNoAndIsoId(this.txtJointNoS.Text.Trim(), this.ISO_ID, this.CurrUser.LoginProjectId);
                if (jointInfo != null)
                {
                    this.txtJointDesc.Text = jointInfo.JOT_JointDesc;
                    // Material 2 is set only from the source's own STE_ID2 when that is non-empty;
                    // otherwise the current choice stays.
                    if (!string.IsNullOrEmpty(jointInfo.STE_ID))
                    {
                        this.ddlSTE1.SelectedValue = jointInfo.STE_ID;
                        Model.HJGL_BS_Steel steel = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID);
                        if (steel != null)
                        {
                            this.txtHardQuaStandard.Text = steel.HardQuaStandard;
                        }
                    }
                    if (!string.IsNullOrEmpty(jointInfo.STE_ID2))
                    {
                        this.ddlSTE2.SelectedValue = jointInfo.STE_ID2;
                    }
                    if (!string.IsNullOrEmpty(jointInfo.JOTY_ID))
                    {
                        this.ddlJOTY_ID.SelectedValue = jointInfo.JOTY_ID;
                    }
                    if (!string.IsNullOrEmpty(jointInfo.JST_ID))
                    {
                        this.ddlJST_ID.SelectedValue = jointInfo.JST_ID;
                    }
                    if (!string.IsNullOrEmpty(jointInfo.JOT_JointAttribute))
                    {
                        this.ddlJointAttribute.SelectedValue = jointInfo.JOT_JointAttribute;
                    }
                    if (!string.IsNullOrEmpty(jointInfo.WME_ID))
                    {
                        this.ddlWME_ID.SelectedValue = jointInfo.WME_ID;
                    }
                    this.txtSize.Text = Convert.ToString(jointInfo.JOT_Size);
                    // Unlike LoadPageInfo, the diameter is shown with Convert.ToString rather than
                    // the "N2" format.
                    this.txtDial.Text = Convert.ToString(jointInfo.JOT_Dia);
                    this.txtSch.Text = jointInfo.JOT_Sch;
                    if (!string.IsNullOrEmpty(jointInfo.WLO_Code))
                    {
                        this.ddlWLO_CODE.SelectedValue = jointInfo.WLO_Code;
                    }
                    if (!string.IsNullOrEmpty(jointInfo.JOT_Component1))
                    {
                        this.ddlComponent1.SelectedValue = jointInfo.JOT_Component1;
                    }
                    if (!string.IsNullOrEmpty(jointInfo.JOT_Component2))
                    {
                        this.ddlComponent2.SelectedValue = jointInfo.JOT_Component2;
                    }
                    this.txtLastTemp.Text = Convert.ToString(jointInfo.JOT_LastTemp);
                    this.txtCellTemp.Text = Convert.ToString(jointInfo.JOT_CellTemp);
                    this.txtPrepareTemp.Text = Convert.ToString(jointInfo.JOT_PrepareTemp);
                    if (!string.IsNullOrEmpty(jointInfo.JOT_WeldSilk))
                    {
                        this.ddlWeldSilk.SelectedValue = jointInfo.JOT_WeldSilk;
                    }
                    if (!string.IsNullOrEmpty(jointInfo.JOT_WeldMat))
                    {
                        this.ddlWeldMat.SelectedValue = jointInfo.JOT_WeldMat;
                    }
                    this.txtElectricity.Text = jointInfo.JOT_Electricity;
                    this.txtVoltage.Text = jointInfo.JOT_Voltage;                
                    // An empty source flag leaves the current heat-treatment choice as it is. With
                    // "1", the box is shown and its types are restored from the '|' list.
                    if (!string.IsNullOrEmpty(jointInfo.IS_Proess))
                    {
                        drpIS_Proess.SelectedValue = jointInfo.IS_Proess;
                        if (jointInfo.IS_Proess == "1")
                        {
                            drpProessTypes.Hidden = false;
                            if (!string.IsNullOrEmpty(jointInfo.ProessTypes))
                            {
                                string[] array = jointInfo.ProessTypes.Split('|');
                                this.drpProessTypes.Values = array;
                            }

                        }
                    }
                    if (jointInfo.WeldL != null)
                    {
                        this.txtWeldL.Text = jointInfo.WeldL.ToString();
                    }
                    this.txtRemark.Text = jointInfo.JOT_Remark;
                    if (!string.IsNullOrEmpty(jointInfo.InstallationId))
                    {
                        this.drpInstallationId.SelectedValue = jointInfo.InstallationId;
                    }
                    if (!string.IsNullOrEmpty(jointInfo.NDTR_ID))
                    {
                        this.drpNDTR_ID.SelectedValue = jointInfo.NDTR_ID;
                    }
                    if (!string.IsNullOrEmpty(jointInfo.JOT_QualifiedLevel))
                    {
                        this.drpJOT_QualifiedLevel.SelectedValue = jointInfo.JOT_QualifiedLevel;
                    }
                    // drpIsSpecial is always overwritten, with null counting as "0".
                    if (jointInfo.IsSpecial == true)
                    {
                        this.drpIsSpecial.SelectedValue = "1";
                    }
                    else
                    {
                        this.drpIsSpecial.SelectedValue = "0";
                    }

                    this.txtPressureTestPackageNo.Text = jointInfo.PressureTestPackageNo;
                }
            }
        }

        /// <summary>
        /// 直径发生改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtText_TextChanged(object sender, EventArgs e)
        {
            // Runs the same steps as txtDial_TextChanged. A diameter of 500 or more, such as 610,
            // sets the special flag to "1"; nothing here sets it back to "0". The size comes from
            // HJGL_ControlService.GetSizeByDia when it returns a value. With a schedule present,
            // the description becomes "Φ" + diameter + "×" + schedule, for example "Φ610×8".
            if (!string.IsNullOrEmpty(this.txtDial.Text.Trim()))
            {
                decimal dia = BLL.Funs.GetNewDecimalOrZero(this.txtDial.Text.Trim());
                if (dia >= 500)
                {
                    this.drpIsSpecial.SelectedValue = "1";
                }
                decimal? size = BLL.HJGL_ControlService.GetSizeByDia(dia);
                if (size != null)
                {
                    this.txtSize.Text = Convert.ToString(size);
                }
            }
            if (!string.IsNullOrEmpty(this.txtDial.Text.Trim()) && !string.IsNullOrEmpty(this.txtSch.Text.Trim()))
            {
                this.txtJointDesc.Text = "Φ" + this.txtDial.Text.Trim() + "×" + this.txtSch.Text.Trim();
            }
        }

        /// <summary>
        /// 直径发生改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtDial_TextChanged(object sender, EventArgs e)
        {
            // A diameter below 500, such as 219.1, leaves the special flag as it was. A null size
            // lookup leaves the size box unchanged. The description uses the trimmed text as
            // typed, not the parsed number.
            if (!string.IsNullOrEmpty(this.txtDial.Text.Trim()))
            {
                decimal dia = BLL.Funs.GetNewDecimalOrZero(this.txtDial.Text.Trim());
                if (dia >= 500)
                {
                    this.drpIsSpecial.SelectedValue = "1";
                }
                decimal? size = BLL.HJGL_ControlService.GetSizeByDia(dia);
                if (size != null)
                {
                    this.txtSize.Text = Convert.ToString(size);
                }
            }
            if (!string.IsNullOrEmpty(this.txtDial.Text.Trim()) && !string.IsNullOrEmpty(this.txtSch.Text.Trim()))
            {
                this.txtJointDesc.Text = "Φ" + this.txtDial.Text.Trim() + "×" + this.txtSch.Text.Trim();
            }
        }
        /// <summary>
        /// 焊缝长度发生改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtWeldL_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtWeldL.Text.Trim()))
            {
                // Replaces the description with a length form. The schedule part is appended even
                // when empty, so a length of 1200 with no schedule gives "L=1200×". Clearing the
                // length box leaves the description unchanged.
                this.txtJointDesc.Text = "L=" + this.txtWeldL.Text.Trim() + "×" + this.txtSch.Text.Trim();
            }
        }

    }
}
