/*
 * Edits one pipeline record and lists the welded joints that belong to it. On the first request,
 * Page_Load keeps the ISO_ID from the query string in ViewState. PersonLoad then fills every
 * drop-down and either copies the stored record into the form or, for a new record, pre-selects
 * inspection settings from the weld control data. BindGrid loads the joint grid by the same
 * ISO_ID. btnSave_Click checks the form field by field, stops at the first gap with a warning, and
 * then inserts or updates; on update it first rewrites the joints' inspection rate and level when
 * the piping class or execution standard changed. btnCopy_Click and DrpList_SelectedIndexChanged
 * refill parts of the form from another record or from weld control data.
 */
using System;
using System.Data;
using System.Linq;
using BLL;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class PipelineManageEdit : PageBase
    {
        /// <summary>
        /// 行ID
        /// </summary>
        private string ISO_ID
        {
            get
            {
                // ViewState keeps the id across postbacks. The cast returns null until something
                // is stored, but Page_Load stores an empty string first, so later reads see "" for
                // a new record.
                return (string)ViewState["ISO_ID"];
            }
            set
            {
                ViewState["ISO_ID"] = value;
            }
        }

        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are bound and the record is loaded only on the first request. Postbacks keep
            // the controls' state, so rerunning this would overwrite whatever the user has
            // changed.
            if (!IsPostBack)
            {
                // The page-size selector starts on the grid's configured page size, so the two
                // agree before the user changes either.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // An empty id stands for a new record. btnSave_Click tests it with IsNullOrEmpty
                // to choose insert, and BindGrid passes it as the @ISO_ID parameter.
                this.ISO_ID = string.Empty;
                if (!string.IsNullOrEmpty(Request.Params["ISO_ID"]))
                {
                    ISO_ID = Request.Params["ISO_ID"];
                }

                // View mode only hides the save button. The fields, the copy button and the grid
                // stay as they are in edit mode.
                if (Request.Params["type"] == "view")
                {
                    this.btnSave.Hidden = true;
                }
                // When no record matches, for example with the empty id of a new record, the null
                // result sends PersonLoad down its new-record branch.
                var isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.ISO_ID);
                this.PersonLoad(isoInfo);
                BindGrid();
            }
        }

        /// <summary>
        /// 绑定管线信息
        /// </summary>
        protected void PersonLoad(Model.HJGL_PW_IsoInfo isoInfo)
        {
            //介质
            this.drpSER.DataTextField = "SER_Name";
            // Every list here follows the same three steps: set the text and value fields, bind
            // the data, then call FineUIPleaseSelect to add the placeholder entry. Throughout the
            // page the value "null" is treated as "nothing chosen".
            this.drpSER.DataValueField = "SER_ID";
            this.drpSER.DataSource = BLL.HJGL_MediumService.GetBSServiceList();
            this.drpSER.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpSER);

            //材质
            this.drpSTEName.DataTextField = "STE_Code";
            this.drpSTEName.DataValueField = "STE_ID";
            this.drpSTEName.DataSource = BLL.HJGL_MaterialService.GetSteelList();
            this.drpSTEName.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpSTEName);

            //执行标准
            this.drpExecStandard.DataTextField = "ExecStandardName";
            this.drpExecStandard.DataValueField = "ExecStandardId";
            this.drpExecStandard.DataSource = BLL.HJGL_ExecStandardService.GetExecStandardNameList();
            this.drpExecStandard.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpExecStandard);

            //管道等级
            this.drpIDName.DataTextField = "ISC_IsoName";
            this.drpIDName.DataValueField = "ISC_ID";
            this.drpIDName.DataSource = BLL.HJGL_PipingClassService.GetIsoClassNameList();
            this.drpIDName.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpIDName);

            //材料标准
            this.drpMaterialStandardId.DataTextField = "MaterialStandardCode";
            this.drpMaterialStandardId.DataValueField = "MaterialStandardId";
            this.drpMaterialStandardId.DataSource = BLL.HJGL_MaterialStandardService.GetMaterialStandardList();
            this.drpMaterialStandardId.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpMaterialStandardId);

            // 管线类别
            this.drpPipeLineClass.DataTextField = "Text";
            this.drpPipeLineClass.DataValueField = "Value";
            this.drpPipeLineClass.DataSource = BLL.DropListService.HJGL_PipeLineClassItem();
            this.drpPipeLineClass.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpPipeLineClass);

            //单位
            this.drpBUS_ID.DataTextField = "UnitName";
            this.drpBUS_ID.DataValueField = "UnitId";
            // Units are limited to those returned for the login project, so a record from another
            // project can hold a unit that is not in this list.
            this.drpBUS_ID.DataSource = BLL.Base_UnitService.GetUnitCodeByProjectIdList(this.CurrUser.LoginProjectId);
            this.drpBUS_ID.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpBUS_ID);
            // Called directly with null arguments to build the work-area list for the unit
            // currently selected, which right after binding is the placeholder. drpWorkAreaId
            // therefore holds at least its placeholder before any record value is applied.
            this.drpBUS_ID_SelectedIndexChanged(null, null);

            //焊接部位
            this.drpJoty_B_Rate.DataTextField = "NDTR_Name";
            this.drpJoty_B_Rate.DataValueField = "NDTR_ID";
            this.drpJoty_B_Rate.DataSource = BLL.HJGL_DetectionService.GetNDTRateNameList();
            this.drpJoty_B_Rate.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpJoty_B_Rate);
            // The butt (B), fillet (C) and branch (D) rate lists are three separate bindings of
            // the same NDT rate list. This lets each weld kind hold its own selection.
            this.drpJoty_C_Rate.DataTextField = "NDTR_Name";
            this.drpJoty_C_Rate.DataValueField = "NDTR_ID";
            this.drpJoty_C_Rate.DataSource = BLL.HJGL_DetectionService.GetNDTRateNameList();
            this.drpJoty_C_Rate.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpJoty_C_Rate);
            this.drpJoty_D_Rate.DataTextField = "NDTR_Name";
            this.drpJoty_D_Rate.DataValueField = "NDTR_ID";
            this.drpJoty_D_Rate.DataSource = BLL.HJGL_DetectionService.GetNDTRateNameList();
            this.drpJoty_D_Rate.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpJoty_D_Rate);
            // drpJoty_Level is the butt-weld level list. It carries no B in its name, yet it is
            // read and written as Joty_B_Level.
            this.drpJoty_Level.DataTextField = "Text";
            this.drpJoty_Level.DataValueField = "Value";
            this.drpJoty_Level.DataSource = BLL.DropListService.HJGL_Joty_LevelItem();
            this.drpJoty_Level.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpJoty_Level);
            this.drpJoty_C_Level.DataTextField = "Text";
            this.drpJoty_C_Level.DataValueField = "Value";
            this.drpJoty_C_Level.DataSource = BLL.DropListService.HJGL_Joty_LevelItem();
            this.drpJoty_C_Level.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpJoty_C_Level);
            this.drpJoty_D_Level.DataTextField = "Text";
            this.drpJoty_D_Level.DataValueField = "Value";
            this.drpJoty_D_Level.DataSource = BLL.DropListService.HJGL_Joty_LevelItem();
            this.drpJoty_D_Level.DataBind();
            BLL.Funs.FineUIPleaseSelect(drpJoty_D_Level);

            // An existing record fills the form from its stored values. Otherwise the inspection
            // lists are pre-selected from weld control data and the package number defaults to
            // "/".
            if (isoInfo != null)
            {
                // 检测已经存在不可更改（更改检测会自动影响到焊口检测数据）
                var batchInfoItems = Funs.DB.HJGL_BO_BatchDetail.Where(x => x.ISO_ID == isoInfo.ISO_ID);
                // A single batch-detail row for this line is enough to lock piping class,
                // material, execution standard and the three rate lists. The three level lists and
                // all other fields stay editable.
                if (batchInfoItems.Count() > 0)
                {
                    this.drpIDName.Enabled = false;
                    this.drpSTEName.Enabled = false;
                    this.drpExecStandard.Enabled = false;
                    this.drpJoty_B_Rate.Enabled = false;
                    this.drpJoty_C_Rate.Enabled = false;
                    this.drpJoty_D_Rate.Enabled = false;
                }
                // For every account except "gly", the line number box is locked as soon as one
                // quality-rating row references this line. The "gly" account can still edit it.
                if (this.CurrUser.Account != "gly")
                {
                    var qualityRatingItems = Funs.DB.HJGL_BO_QualityRating.Where(x => x.ISO_ID == isoInfo.ISO_ID);
                    if (qualityRatingItems.Count() > 0)
                    {
                        this.txtISO_IsoNo.Enabled = false;
                    }
                }

                this.txtISO_IsoNo.Text = isoInfo.ISO_IsoNo;

                // The unit must be set and the handler called before the work area is assigned.
                // The handler rebuilds drpWorkAreaId for this unit, so the stored BAW_ID becomes
                // one of its items.
                if (!string.IsNullOrEmpty(isoInfo.BSU_ID))
                {
                    this.drpBUS_ID.SelectedValue = isoInfo.BSU_ID;
                    this.drpBUS_ID_SelectedIndexChanged(null, null);
                }
                if (!string.IsNullOrEmpty(isoInfo.BAW_ID))
                {
                    this.drpWorkAreaId.SelectedValue = isoInfo.BAW_ID;
                }
                if (!string.IsNullOrEmpty(isoInfo.SER_ID))
                {
                    this.drpSER.SelectedValue = isoInfo.SER_ID;
                    // The abbreviation is not stored on the line; it is read from the medium
                    // record. If that lookup returns null, the box keeps its current text.
                    var service = BLL.HJGL_MediumService.GetServiceBySERID(this.drpSER.SelectedValue);
                    if (service != null)
                    {
                        this.txtServiceAbbreviate.Text = service.SER_Abbreviate;
                    }
                }
                if (!string.IsNullOrEmpty(isoInfo.STE_ID))
                {
                    this.drpSTEName.SelectedValue = isoInfo.STE_ID;
                }
                this.txtISO_Paint.Text = isoInfo.ISO_Paint;
                this.txtISO_Insulator.Text = isoInfo.ISO_Insulator;
                if (!string.IsNullOrEmpty(isoInfo.ISO_Executive))
                {
                    this.drpExecStandard.SelectedValue = isoInfo.ISO_Executive;
                }
                // These three values are shown through ToString without a null check, unlike the
                // copy path, which tests each one first.
                this.txtISO_DesignPress.Text = isoInfo.ISO_DesignPress.ToString();
                this.txtISO_DesignTemperature.Text = isoInfo.ISO_DesignTemperature.ToString();
                this.txtISO_TestPress.Text = isoInfo.ISO_TestPress.ToString();

                if (!string.IsNullOrEmpty(isoInfo.ISC_ID))
                {
                    this.drpIDName.SelectedValue = isoInfo.ISC_ID;
                }
                this.txtISO_Remark.Text = isoInfo.ISO_Remark;

                if (!string.IsNullOrEmpty(isoInfo.MaterialStandardId))
                {
                    this.drpMaterialStandardId.SelectedValue = isoInfo.MaterialStandardId;
                }
                // A blank package number is shown as "/". Save stores the box as typed, so "/" is
                // saved unless the user replaces it.
                if (!string.IsNullOrEmpty(isoInfo.PressureTestPackageNo))
                {
                    this.txtPressureTestPackageNo.Text = isoInfo.PressureTestPackageNo;
                }
                else
                {
                    this.txtPressureTestPackageNo.Text = "/";
                }

                this.txtOperatingPressure.Text = isoInfo.OperatingPressure;
                this.txtOperatingTemperature.Text = isoInfo.OperatingTemperature;

                if (!string.IsNullOrEmpty(isoInfo.PipeLineClass))
                {
                    this.drpPipeLineClass.SelectedValue = isoInfo.PipeLineClass;
                }
                if (isoInfo.PipeLineLength.HasValue)
                {
                    // Set only when a length exists, so a record without one leaves the number box
                    // empty. Save then refuses the record until a length is entered.
                    this.txtPipeLineLength.Text = Convert.ToString(isoInfo.PipeLineLength);
                }
                this.txtLeakageTest.Text = isoInfo.LeakageTest;
                this.txtTestCategoryNum.Text = isoInfo.TestCategoryNum;

                //焊接部位
                if (!string.IsNullOrEmpty(isoInfo.Joty_B_Rate))
                {
                    this.drpJoty_B_Rate.SelectedValue = isoInfo.Joty_B_Rate;
                }
                if (!string.IsNullOrEmpty(isoInfo.Joty_C_Rate))
                {
                    this.drpJoty_C_Rate.SelectedValue = isoInfo.Joty_C_Rate;
                }
                if (!string.IsNullOrEmpty(isoInfo.Joty_D_Rate))
                {
                    this.drpJoty_D_Rate.SelectedValue = isoInfo.Joty_D_Rate;
                }
                if (!string.IsNullOrEmpty(isoInfo.Joty_B_Level))
                {
                    this.drpJoty_Level.SelectedValue = isoInfo.Joty_B_Level;
                }
                if (!string.IsNullOrEmpty(isoInfo.Joty_C_Level))
                {
                    this.drpJoty_C_Level.SelectedValue = isoInfo.Joty_C_Level;
                }
                if (!string.IsNullOrEmpty(isoInfo.Joty_D_Level))
                {
                    this.drpJoty_D_Level.SelectedValue = isoInfo.Joty_D_Level;
                }

                // When IsHot is "1", the heat-treatment type box is shown and lbl is hidden. For
                // any other stored value, both keep the visibility set in the markup.
                if (!string.IsNullOrEmpty(isoInfo.IsHot))
                {
                    this.drpIsHot.SelectedValue = isoInfo.IsHot;
                    if (isoInfo.IsHot == "1")
                    {
                        this.drpIsHotType.Hidden = false;
                        this.lbl.Hidden = true;
                        if (!string.IsNullOrEmpty(isoInfo.IsHotType))
                        {
                            // Types are stored joined with "|". For example, "A|B" splits into
                            // ["A","B"], and these become the box's selected values, which is the
                            // reverse of the join done on save.
                            string[] items = isoInfo.IsHotType.Split('|');
                            this.drpIsHotType.Values = items;
                        }
                    }
                }
                // Diameter and wall thickness are shown only when present. Save requires both, so
                // an older record without them cannot be saved until they are filled in.
                if (isoInfo.ISO_Dia != null)
                {
                    this.txtDia.Text = isoInfo.ISO_Dia.ToString();
                }
                if (isoInfo.ISO_Sch != null)
                {
                    this.txtSch.Text = isoInfo.ISO_Sch.ToString();
                }
            }
            else
            {
                // For a new record, the lookup receives whatever the piping-class and
                // execution-standard lists have selected right after binding. Whatever weld
                // control row comes back pre-fills the inspection selections.
                var weldControlItem = BLL.HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(this.drpIDName.SelectedValue, this.drpExecStandard.SelectedValue);
                if (weldControlItem != null)
                {
                    if (!string.IsNullOrEmpty(weldControlItem.Joty_Rate))
                    {
                        // The test category number is taken from the code of the NDT rate named by
                        // the butt-weld rate. It is filled only when that rate record is found,
                        // while the B rate is selected either way.
                        var ndtrateItem = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(weldControlItem.Joty_Rate);
                        if (ndtrateItem != null)
                        {
                            this.txtTestCategoryNum.Text = ndtrateItem.NDTR_Code;
                        }
                        // The weld control row names its butt-weld fields Joty_Rate and
                        // Joty_Level, without a B. Its fillet and branch fields carry C and D,
                        // which map to the lists with the same letters.
                        this.drpJoty_B_Rate.SelectedValue = weldControlItem.Joty_Rate;
                    }
                    if (!string.IsNullOrEmpty(weldControlItem.Joty_Level))
                    {
                        this.drpJoty_Level.SelectedValue = weldControlItem.Joty_Level;
                    }

                    if (!string.IsNullOrEmpty(weldControlItem.Joty_C_Rate))
                    {
                        this.drpJoty_C_Rate.SelectedValue = weldControlItem.Joty_C_Rate;
                    }
                    if (!string.IsNullOrEmpty(weldControlItem.Joty_C_Level))
                    {
                        this.drpJoty_C_Level.SelectedValue = weldControlItem.Joty_C_Level;
                    }

                    if (!string.IsNullOrEmpty(weldControlItem.Joty_D_Rate))
                    {
                        this.drpJoty_D_Rate.SelectedValue = weldControlItem.Joty_D_Rate;
                    }
                    if (!string.IsNullOrEmpty(weldControlItem.Joty_D_Level))
                    {
                        this.drpJoty_D_Level.SelectedValue = weldControlItem.Joty_D_Level;
                    }
                }
                this.txtPressureTestPackageNo.Text = "/";
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The whole save is gated by a button-permission check for the login project and user,
            // with a fixed menu id and action name. A user who fails it sees only a warning, and
            // nothing is read or written.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-6UIO-6666-5TGED48F0001", "提交"))
            {
                // The trimmed number is checked within the login project, with the current ISO_ID
                // passed along. On a match the method returns before building the entity.
                if (BLL.HJGL_PW_IsoInfoService.IsExistIsoInfoCode(this.txtISO_IsoNo.Text.Trim(), this.CurrUser.LoginProjectId, this.ISO_ID))
                {
                    Alert.ShowInTop("该单线图号已存在！", MessageBoxIcon.Warning);
                    return;
                }
                // A new entity is built for both insert and update, and each field is copied from
                // the form. Optional inputs left on the placeholder, such as work area or IsHot,
                // therefore stay null on this object.
                Model.HJGL_PW_IsoInfo newIsoInfo = new Model.HJGL_PW_IsoInfo
                {
                    ProjectId = this.CurrUser.LoginProjectId
                };
                // Required inputs are checked in form order. The first one missing aborts with its
                // own warning, and nothing is written until every check passes.
                if (this.drpBUS_ID.SelectedValue != "null")
                {
                    newIsoInfo.BSU_ID = this.drpBUS_ID.SelectedValue;
                }
                else
                {
                    Alert.ShowInTop("请选择单位！", MessageBoxIcon.Warning);
                    return;
                }
                // Work area is the one list that may stay on the placeholder without a warning;
                // BAW_ID then remains null.
                if (this.drpWorkAreaId.SelectedValue != "null")
                {
                    newIsoInfo.BAW_ID = this.drpWorkAreaId.SelectedValue;
                }

                if (this.drpExecStandard.SelectedValue != "null")
                {
                    newIsoInfo.ISO_Executive = this.drpExecStandard.SelectedValue;
                }
                else
                {
                    Alert.ShowInTop("请选择执行标准！", MessageBoxIcon.Warning);
                    return;
                }
                if (this.drpIDName.SelectedValue != "null")
                {
                    newIsoInfo.ISC_ID = this.drpIDName.SelectedValue;
                }
                else
                {
                    Alert.ShowInTop("请选择管道等级！", MessageBoxIcon.Warning);
                    return;
                }
                if (this.drpSTEName.SelectedValue != "null")
                {
                    newIsoInfo.STE_ID = this.drpSTEName.SelectedValue;
                }
                else
                {
                    Alert.ShowInTop("请选择材质！", MessageBoxIcon.Warning);
                    return;
                }
                if (this.drpSER.SelectedValue != "null")
                {
                    newIsoInfo.SER_ID = this.drpSER.SelectedValue;
                }
                else
                {
                    Alert.ShowInTop("请选择介质！", MessageBoxIcon.Warning);
                    return;
                }
                // Trimmed the same way as in the duplicate check, so the stored number is exactly
                // the one that was checked.
                newIsoInfo.ISO_IsoNo = this.txtISO_IsoNo.Text.Trim();
                if (!string.IsNullOrEmpty(this.txtISO_Paint.Text.Trim()))
                {
                    newIsoInfo.ISO_Paint = this.txtISO_Paint.Text.Trim();
                }
                else
                {
                    Alert.ShowInTop("请输入涂漆类别！", MessageBoxIcon.Warning);
                    return;
                }
                if (!string.IsNullOrEmpty(this.txtISO_Insulator.Text.Trim()))
                {
                    newIsoInfo.ISO_Insulator = this.txtISO_Insulator.Text.Trim();
                }
                else
                {
                    Alert.ShowInTop("请输入绝热类别！", MessageBoxIcon.Warning);
                    return;
                }
                // The pressure and temperature inputs are number boxes, so their text is parsed
                // with Funs.GetNewDecimal without trimming. An empty box blocks the save.
                if (!string.IsNullOrEmpty(this.txtISO_DesignPress.Text))
                {
                    newIsoInfo.ISO_DesignPress = BLL.Funs.GetNewDecimal(this.txtISO_DesignPress.Text);
                }
                else
                {
                    Alert.ShowInTop("请输入设计压力！", MessageBoxIcon.Warning);
                    return;
                }
                if (!string.IsNullOrEmpty(this.txtISO_DesignTemperature.Text))
                {
                    newIsoInfo.ISO_DesignTemperature = BLL.Funs.GetNewDecimal(this.txtISO_DesignTemperature.Text);
                }
                else
                {
                    Alert.ShowInTop("请输入设计温度！", MessageBoxIcon.Warning);
                    return;
                }
                if (!string.IsNullOrEmpty(this.txtISO_TestPress.Text))
                {
                    newIsoInfo.ISO_TestPress = BLL.Funs.GetNewDecimal(this.txtISO_TestPress.Text);
                }
                else
                {
                    Alert.ShowInTop("请输入耐压试验！", MessageBoxIcon.Warning);
                    return;
                }
                newIsoInfo.ISO_Remark = this.txtISO_Remark.Text.Trim();

                if (this.drpMaterialStandardId.SelectedValue != "null")
                {
                    newIsoInfo.MaterialStandardId = this.drpMaterialStandardId.SelectedValue;
                }
                else
                {
                    Alert.ShowInTop("请选择材质标准！", MessageBoxIcon.Warning);
                    return;
                }
                // Not required. The "/" default set on load is stored as it is, and an empty box
                // stores an empty string.
                newIsoInfo.PressureTestPackageNo = this.txtPressureTestPackageNo.Text.Trim();

                if (!string.IsNullOrEmpty(this.txtOperatingPressure.Text.Trim()))
                {
                    newIsoInfo.OperatingPressure = this.txtOperatingPressure.Text.Trim();
                }
                else
                {
                    Alert.ShowInTop("请输入操作压力！", MessageBoxIcon.Warning);
                    return;
                }
                if (!string.IsNullOrEmpty(this.txtOperatingTemperature.Text.Trim()))
                {
                    newIsoInfo.OperatingTemperature = this.txtOperatingTemperature.Text.Trim();
                }
                else
                {
                    Alert.ShowInTop("请输入操作温度！", MessageBoxIcon.Warning);
                    return;
                }
                if (this.drpPipeLineClass.SelectedValue != "null")
                {
                    newIsoInfo.PipeLineClass = this.drpPipeLineClass.SelectedValue;
                }
                else
                {
                    Alert.ShowInTop("请选择管道类别！", MessageBoxIcon.Warning);
                    return;
                }
                if (!string.IsNullOrEmpty(this.txtPipeLineLength.Text.Trim()))
                {
                    newIsoInfo.PipeLineLength = BLL.Funs.GetNewDecimal(this.txtPipeLineLength.Text.Trim());
                }
                else
                {
                    Alert.ShowInTop("请输入管线长度！", MessageBoxIcon.Warning);
                    return;
                }
                if (!string.IsNullOrEmpty(this.txtLeakageTest.Text.Trim()))
                {
                    newIsoInfo.LeakageTest = this.txtLeakageTest.Text.Trim();
                }
                else
                {
                    Alert.ShowInTop("请输入泄露性试验！", MessageBoxIcon.Warning);
                    return;
                }
                if (!string.IsNullOrEmpty(this.txtTestCategoryNum.Text.Trim()))
                {
                    newIsoInfo.TestCategoryNum = this.txtTestCategoryNum.Text.Trim();
                }
                else
                {
                    Alert.ShowInTop("请输入检测类别序号！", MessageBoxIcon.Warning);
                    return;
                }

                // With the placeholder chosen, IsHot and IsHotType both stay null. With "1", at
                // least one type is required, and the types are joined with "|": two values X and
                // Y become "X|Y". Any other value stores no type, even if types are still ticked.
                if (this.drpIsHot.SelectedValue != "null")
                {
                    newIsoInfo.IsHot = this.drpIsHot.SelectedValue;
                    if (this.drpIsHot.SelectedValue == "1")
                    {
                        if (this.drpIsHotType.Values.Length > 0)
                        {
                            newIsoInfo.IsHotType = string.Join("|", this.drpIsHotType.Values);
                        }
                        else
                        {
                            Alert.ShowInTop("请选择热处理类型！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }

                // Thickness and diameter are converted with Convert.ToDecimal rather than
                // Funs.GetNewDecimal. Thickness is checked first, so if both are empty the
                // thickness warning is the one shown.
                if (!string.IsNullOrEmpty(this.txtSch.Text))
                {
                    newIsoInfo.ISO_Sch = Convert.ToDecimal(this.txtSch.Text);
                }
                else
                {
                    Alert.ShowInTop("请输入壁厚！", MessageBoxIcon.Warning);
                    return;
                }
                if (!string.IsNullOrEmpty(this.txtDia.Text))
                {
                    newIsoInfo.ISO_Dia = Convert.ToDecimal(this.txtDia.Text);
                }
                else
                {
                    Alert.ShowInTop("请输入外径！", MessageBoxIcon.Warning);
                    return;
                }
                //焊接部位
                if (this.drpJoty_B_Rate.SelectedValue == "null")
                {
                    Alert.ShowInTop("对接焊缝检测比例不能为空！", MessageBoxIcon.Warning);
                    return;
                }

                newIsoInfo.Joty_B_Rate = this.drpJoty_B_Rate.SelectedValue;
                if (this.drpJoty_Level.SelectedValue == "null")
                {
                    Alert.ShowInTop("对接焊缝合格等级不能为空！", MessageBoxIcon.Warning);
                    return;
                }
                newIsoInfo.Joty_B_Level = this.drpJoty_Level.SelectedValue;
                if (this.drpJoty_C_Rate.SelectedValue == "null")
                {
                    Alert.ShowInTop("角焊缝检测比例不能为空！", MessageBoxIcon.Warning);
                    return;
                }
                newIsoInfo.Joty_C_Rate = this.drpJoty_C_Rate.SelectedValue;
                if (this.drpJoty_C_Level.SelectedValue == "null")
                {
                    Alert.ShowInTop("角焊缝合格等级不能为空！", MessageBoxIcon.Warning);
                    return;
                }
                newIsoInfo.Joty_C_Level = this.drpJoty_C_Level.SelectedValue;
                if (this.drpJoty_D_Rate.SelectedValue == "null")
                {
                    Alert.ShowInTop("支管链接接头检测比例不能为空！", MessageBoxIcon.Warning);
                    return;
                }
                newIsoInfo.Joty_D_Rate = this.drpJoty_D_Rate.SelectedValue;
                if (this.drpJoty_D_Level.SelectedValue == "null")
                {
                    Alert.ShowInTop("支管链接焊缝合格等级不能为空！", MessageBoxIcon.Warning);
                    return;
                }
                newIsoInfo.Joty_D_Level = this.drpJoty_D_Level.SelectedValue;
                // An empty id means insert. A new key comes from SQLHelper.GetNewID, the record is
                // added, and a log entry is written under the login project and user.
                if (string.IsNullOrEmpty(this.ISO_ID))
                {
                    newIsoInfo.ISO_ID = SQLHelper.GetNewID(typeof(Model.HJGL_PW_IsoInfo));
                    BLL.HJGL_PW_IsoInfoService.AddIsoInfo(newIsoInfo);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "增加管线信息");
                }
                else
                {
                    // Updating an existing line: the old record is read before UpdateIsoInfo runs
                    // so its piping class and execution standard can be compared with the
                    // selection. The old record is loaded with the ISO_ID kept in ViewState.
                    newIsoInfo.ISO_ID = this.ISO_ID;
                    var oldIsoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.ISO_ID);
                    // A change of piping class or of execution standard re-applies inspection
                    // settings to the joints.
                    if (this.drpIDName.SelectedValue != oldIsoInfo.ISC_ID || this.drpExecStandard.SelectedValue != oldIsoInfo.ISO_Executive)
                    {
                        // The weld control row for the newly selected class and standard pair. If
                        // none exists, the loop below leaves every joint unchanged.
                        var weldControlItem = BLL.HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(this.drpIDName.SelectedValue, this.drpExecStandard.SelectedValue);
                        // Every joint of this line is visited, and each joint's type decides which
                        // pair of settings it receives.
                        var jointInfoItems = Funs.DB.HJGL_PW_JointInfo.Where(x => x.ISO_ID == this.ISO_ID);
                        if (jointInfoItems.Count() > 0)
                        {
                            foreach (var item in jointInfoItems)
                            {
                                var jointType = BLL.HJGL_WeldService.GetJointTypeByID(item.JOTY_ID);
                                // The joint is read again by JOT_ID through Funs.DB, and this
                                // object is the one changed and submitted.
                                var j = Funs.DB.HJGL_PW_JointInfo.FirstOrDefault(x => x.JOT_ID == item.JOT_ID);
                                if (j != null)
                                {
                                    if (weldControlItem != null && jointType != null)
                                    {
                                        // Type group "1" takes the butt-weld rate and level, "2"
                                        // the fillet pair and "3" the branch pair. A joint with
                                        // any other group, or with no type record, keeps its
                                        // current values.
                                        if (jointType.JOTY_Group == "1")
                                        {
                                            j.NDTR_ID = weldControlItem.Joty_Rate;
                                            j.JOT_QualifiedLevel = weldControlItem.Joty_Level;
                                        }
                                        else if (jointType.JOTY_Group == "2")
                                        {
                                            j.NDTR_ID = weldControlItem.Joty_C_Rate;
                                            j.JOT_QualifiedLevel = weldControlItem.Joty_C_Level;
                                        }
                                        else if (jointType.JOTY_Group == "3")
                                        {
                                            j.NDTR_ID = weldControlItem.Joty_D_Rate;
                                            j.JOT_QualifiedLevel = weldControlItem.Joty_D_Level;
                                        }
                                        // Changes are submitted once per joint, so all joint
                                        // updates are written before the line record itself is
                                        // updated.
                                        Funs.DB.SubmitChanges();
                                    }
                                }
                            }
                        }
                    }

                    // The line record is updated only after any joint rewrite, and a "modify" log
                    // entry follows.
                    BLL.HJGL_PW_IsoInfoService.UpdateIsoInfo(newIsoInfo);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改管线信息");
                }
                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // Closes the hosting window and posts back to the page that opened it, so that
                // page can refresh after a save.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Rebinding reruns the full joint query; paging is applied inside BindGrid.
            this.BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // This handler does no sorting of its own; it only reruns BindGrid.
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size must be on the grid before BindGrid, because the paging helper cuts the
            // table by the grid's current settings.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        private void BindGrid()
        {
            // Lists the joints of this line in the login project. Each row shows whether a weld
            // report exists (DReportID set gives 是, otherwise 否), the weld date, the cell and
            // floor welders by name, the batch point type (1 is 点口, 2 is 扩透, anything else is
            // blank), whether any trust item exists, and the States of one trust item. A joint
            // with several batch-detail rows yields one grid row per batch row.
            string strSql = @"SELECT JointInfo.ProjectId,JointInfo.ISO_ID,JointInfo.JOT_ID,JointInfo.JOT_JointNo,
                                     JointInfo.JOT_JointAttribute,(CASE WHEN JointInfo.DReportID IS NOT NULL THEN '是' ELSE '否' END) AS Is_hjName,
                                     WeldReportMain.JOT_WeldDate,Welder.WED_Name as WED_Name1,FloorWelder.WED_Name as WED_Name2,
                                    (CASE WHEN bat.PointType='1' THEN '点口' WHEN bat.PointType='2' THEN '扩透' ELSE '' END)  AS JointStatusName,
                                    (CASE WHEN (SELECT COUNT(*) FROM dbo.HJGL_CH_TrustItem t WHERE t.JOT_ID=JointInfo.JOT_ID )>0 THEN '已委托' ELSE '未委托' END) AS JOT_TrustFlagName,
                                    (SELECT TOP 1 t.States FROM dbo.HJGL_CH_TrustItem t WHERE t.JOT_ID=JointInfo.JOT_ID ) AS CheckState
                             FROM HJGL_PW_JointInfo AS JointInfo
                             LEFT JOIN HJGL_BO_WeldReportMain AS WeldReportMain on WeldReportMain.DReportID=JointInfo.DReportID
                             LEFT JOIN dbo.HJGL_BO_BatchDetail AS bat ON bat.JOT_ID = JointInfo.JOT_ID
                             LEFT JOIN HJGL_BS_Welder AS Welder on Welder.WED_ID= JointInfo.JOT_CellWelder
                             LEFT JOIN HJGL_BS_Welder as FloorWelder on FloorWelder.WED_ID=JointInfo.JOT_FloorWelder
                             WHERE   JointInfo.ProjectId= @ProjectId AND JointInfo.ISO_ID= @ISO_ID";

            // Project and line id are passed as SQL parameters, not joined into the query text.
            List<SqlParameter> listStr = new List<SqlParameter>
            {
                new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId),
                new SqlParameter("@ISO_ID", this.ISO_ID)
            };



            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The joint tab is shown once rows exist. Nothing here hides it again when a later
            // query returns none.
            if (tb.Rows.Count > 0)
            {
                this.Tab2.Hidden = false;
            }

            // RecordCount is the row count before the grid's filters are applied. GetFilteredTable
            // then applies them, and GetPagedDataTable keeps only the current page.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        protected void btnCopy_Click(object sender, EventArgs e)
        {
            // Does nothing when no source number is entered. The lookup is by number within the
            // login project.
            if (!string.IsNullOrEmpty(this.txtISO_IsoNoS.Text.Trim()))
            {
                var isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoNo(this.txtISO_IsoNoS.Text.Trim(), this.CurrUser.LoginProjectId);
                if (isoInfo != null)
                {
                    // The new line's own number is cleared, so a copy cannot be saved under the
                    // source number without passing the duplicate check first.
                    this.txtISO_IsoNo.Text = string.Empty;

                    if (!string.IsNullOrEmpty(isoInfo.BSU_ID))
                    {
                        // The unit is set without calling drpBUS_ID_SelectedIndexChanged, so the
                        // work-area list is not rebuilt, and no work area is copied.
                        this.drpBUS_ID.SelectedValue = isoInfo.BSU_ID;
                    }
                    if (!string.IsNullOrEmpty(isoInfo.ISC_ID))
                    {
                        this.drpIDName.SelectedValue = isoInfo.ISC_ID;
                    }
                    if (!string.IsNullOrEmpty(isoInfo.ISO_Executive))
                    {
                        this.drpExecStandard.SelectedValue = isoInfo.ISO_Executive;
                    }
                    if (!string.IsNullOrEmpty(isoInfo.STE_ID))
                    {
                        this.drpSTEName.SelectedValue = isoInfo.STE_ID;
                    }

                    if (!string.IsNullOrEmpty(isoInfo.MaterialStandardId))
                    {
                        this.drpMaterialStandardId.SelectedValue = isoInfo.MaterialStandardId;
                    }

                    if (!string.IsNullOrEmpty(isoInfo.SER_ID))
                    {
                        this.drpSER.SelectedValue = isoInfo.SER_ID;
                        var service = BLL.HJGL_MediumService.GetServiceBySERID(this.drpSER.SelectedValue);
                        if (service != null)
                        {
                            this.txtServiceAbbreviate.Text = service.SER_Abbreviate;
                        }
                    }
                    // Heat treatment fields (IsHot and its types) are not copied; those controls
                    // keep their current state.
                    this.txtPressureTestPackageNo.Text = isoInfo.PressureTestPackageNo;
                    this.txtISO_Paint.Text = isoInfo.ISO_Paint;
                    this.txtISO_Insulator.Text = isoInfo.ISO_Insulator;
                    this.txtOperatingPressure.Text = isoInfo.OperatingPressure;
                    this.txtOperatingTemperature.Text = isoInfo.OperatingTemperature;
                    if (!string.IsNullOrEmpty(isoInfo.PipeLineClass))
                    {
                        this.drpPipeLineClass.SelectedValue = isoInfo.PipeLineClass;
                    }
                    if (isoInfo.PipeLineLength != null)
                    {
                        this.txtPipeLineLength.Text = isoInfo.PipeLineLength.ToString();
                    }

                    this.txtLeakageTest.Text = isoInfo.LeakageTest;
                    if (isoInfo.ISO_DesignPress != null)
                    {
                        this.txtISO_DesignPress.Text = isoInfo.ISO_DesignPress.ToString();
                    }

                    if (isoInfo.ISO_DesignTemperature != null)
                    {
                        this.txtISO_DesignTemperature.Text = isoInfo.ISO_DesignTemperature.ToString();
                    }

                    if (isoInfo.ISO_TestPress != null)
                    {
                        this.txtISO_TestPress.Text = isoInfo.ISO_TestPress.ToString();
                    }

                    this.txtTestCategoryNum.Text = isoInfo.TestCategoryNum;
                    this.txtISO_Remark.Text = isoInfo.ISO_Remark;

                    if (isoInfo.ISO_Dia != null)
                    {
                        this.txtDia.Text = isoInfo.ISO_Dia.ToString();
                    }
                    if (isoInfo.ISO_Sch != null)
                    {
                        this.txtSch.Text = isoInfo.ISO_Sch.ToString();
                    }
                    //焊接部位
                    if (!string.IsNullOrEmpty(isoInfo.Joty_B_Rate))
                    {
                        this.drpJoty_B_Rate.SelectedValue = isoInfo.Joty_B_Rate;
                    }
                    if (!string.IsNullOrEmpty(isoInfo.Joty_C_Rate))
                    {
                        this.drpJoty_C_Rate.SelectedValue = isoInfo.Joty_C_Rate;
                    }
                    if (!string.IsNullOrEmpty(isoInfo.Joty_D_Rate))
                    {
                        this.drpJoty_D_Rate.SelectedValue = isoInfo.Joty_D_Rate;
                    }
                    if (!string.IsNullOrEmpty(isoInfo.Joty_B_Level))
                    {
                        this.drpJoty_Level.SelectedValue = isoInfo.Joty_B_Level;
                    }
                    if (!string.IsNullOrEmpty(isoInfo.Joty_C_Level))
                    {
                        this.drpJoty_C_Level.SelectedValue = isoInfo.Joty_C_Level;
                    }
                    if (!string.IsNullOrEmpty(isoInfo.Joty_D_Level))
                    {
                        this.drpJoty_D_Level.SelectedValue = isoInfo.Joty_D_Level;
                    }
                }
                else
                {
                    // When the source number is not found, most fields are reset. Diameter,
                    // thickness, remark and the six inspection lists keep their values.
                    this.txtISO_IsoNo.Text = string.Empty;
                    this.drpBUS_ID.SelectedValue = "null";
                    this.drpIDName.SelectedValue = "null";
                    this.drpExecStandard.SelectedValue = "null";
                    this.drpSTEName.SelectedValue = "null";
                    this.drpMaterialStandardId.SelectedValue = "null";
                    this.drpSER.SelectedValue = "null";
                    this.txtPressureTestPackageNo.Text = string.Empty;
                    this.txtISO_Paint.Text = string.Empty;
                    this.txtISO_Insulator.Text = string.Empty;
                    this.txtOperatingPressure.Text = string.Empty;
                    this.txtOperatingTemperature.Text = string.Empty;
                    this.drpPipeLineClass.SelectedValue = "null";
                    this.txtPipeLineLength.Text = string.Empty;
                    this.txtLeakageTest.Text = string.Empty;
                    this.txtServiceAbbreviate.Text = string.Empty;
                    this.txtISO_DesignPress.Text = string.Empty;
                    this.txtISO_DesignTemperature.Text = string.Empty;
                    this.txtISO_TestPress.Text = string.Empty;
                    this.txtTestCategoryNum.Text = string.Empty;
                }
            }
        }
        protected void DrpList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Recomputes both dependent parts no matter which list raised the event: first the
            // medium abbreviation, then the inspection selections for the current class and
            // standard pair. An unknown medium empties the abbreviation.
            var service = BLL.HJGL_MediumService.GetServiceBySERID(this.drpSER.SelectedValue);
            if (service != null)
            {
                this.txtServiceAbbreviate.Text = service.SER_Abbreviate;
            }
            else
            {
                this.txtServiceAbbreviate.Text = string.Empty;
            }


            // Uses the same mapping as the new-record branch of PersonLoad. A field that is empty
            // on the weld control row leaves its list unchanged.
            var weldControlItem = BLL.HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(this.drpIDName.SelectedValue, this.drpExecStandard.SelectedValue);
            if (weldControlItem != null)
            {
                if (!string.IsNullOrEmpty(weldControlItem.Joty_Rate))
                {
                    var ndtrateItem = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(weldControlItem.Joty_Rate);
                    if (ndtrateItem != null)
                    {
                        this.txtTestCategoryNum.Text = ndtrateItem.NDTR_Code;
                    }
                    this.drpJoty_B_Rate.SelectedValue = weldControlItem.Joty_Rate;
                }
                if (!string.IsNullOrEmpty(weldControlItem.Joty_Level))
                {
                    this.drpJoty_Level.SelectedValue = weldControlItem.Joty_Level;
                }

                if (!string.IsNullOrEmpty(weldControlItem.Joty_C_Rate))
                {
                    this.drpJoty_C_Rate.SelectedValue = weldControlItem.Joty_C_Rate;
                }
                if (!string.IsNullOrEmpty(weldControlItem.Joty_C_Level))
                {
                    this.drpJoty_C_Level.SelectedValue = weldControlItem.Joty_C_Level;
                }
                if (!string.IsNullOrEmpty(weldControlItem.Joty_D_Rate))
                {
                    this.drpJoty_D_Rate.SelectedValue = weldControlItem.Joty_D_Rate;
                }
                if (!string.IsNullOrEmpty(weldControlItem.Joty_D_Level))
                {
                    this.drpJoty_D_Level.SelectedValue = weldControlItem.Joty_D_Level;
                }
            }
            else
            {
                // When no weld control row matches, all six inspection lists go back to the
                // placeholder. Save then refuses the record until they are chosen. The test
                // category number is left untouched.
                this.drpJoty_B_Rate.SelectedValue = "null";
                this.drpJoty_Level.SelectedValue = "null";
                this.drpJoty_C_Rate.SelectedValue = "null";
                this.drpJoty_C_Level.SelectedValue = "null";
                this.drpJoty_D_Rate.SelectedValue = "null";
                this.drpJoty_D_Level.SelectedValue = "null";
            }

        }

        /// <summary>
        /// The work areas offered are the project's work areas of the chosen unit.
        /// </summary>
        protected void drpBUS_ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first stops areas of the previous unit from lingering in the list.
            this.drpWorkAreaId.Items.Clear();
            if (this.drpBUS_ID.SelectedValue != "null")
            {
                BLL.Project_WorkAreaService.InitWorkAreaDropDownList(this.drpWorkAreaId, false, this.CurrUser.LoginProjectId, string.Empty, this.drpBUS_ID.SelectedValue, string.Empty, string.Empty);
            }
            // The placeholder is added whether or not a unit is chosen, so with no unit the list
            // holds only that entry.
            BLL.Funs.FineUIPleaseSelect(this.drpWorkAreaId);
        }

        protected void drpIsHot_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only "1" shows the type box. Hiding it does not clear chosen types, but save reads
            // them only when IsHot is "1". Unlike PersonLoad, this handler does not change lbl.
            if (this.drpIsHot.SelectedValue == "1")
            {
                this.drpIsHotType.Hidden = false;
            }
            else
            {
                this.drpIsHotType.Hidden = true;
            }
        }
        protected void TabStrip1_TabIndexChanged(object sender, EventArgs e)
        {
            // Form2 is hidden while the second tab is active and shown for any other tab.
            if (this.TabStrip1.ActiveTabIndex == 1)
            {
                this.Form2.Hidden = true;
            }
            else
            {
                this.Form2.Hidden = false;
            }
        }
        protected string ConvertCheckState(object checkState)
        {
            // Maps a trust item state to its display text: "1" 待检测, "2" 检测合格, "3" 待重检, "4" 待返修.
            // Null or any other value gives an empty string.
            string str = string.Empty;
            if (checkState != null)
            {
                if (checkState.ToString() == "1")
                {
                    str = "待检测";
                }
                if (checkState.ToString() == "2")
                {
                    str = "检测合格";
                }
                if (checkState.ToString() == "3")
                {
                    str = "待重检";
                }
                if (checkState.ToString() == "4")
                {
                    str = "待返修";
                }
            }
            return str;
        }
    }
}
