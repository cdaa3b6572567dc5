/*
 * Edits one radiographic test report record for a weld. The record is keyed by a pipe-separated
 * reportPrintId from the query string together with the STE_ID, STE_ID2 and WME_ID query
 * parameters. On the first request, Page_Load fills the dropdowns and splits reportPrintId into
 * weld, specification, test method and entrust keys kept in ViewState. It then writes default
 * values and overwrites them from a matching saved PV_CH_TestingReportPrint row, or generates a
 * new report code when none matches. btnSave_Click writes the form back into that row, inserting
 * it while TestingReportPrintId is still empty, and BindGrid lists the matching quality ratings,
 * repair ratings included.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class RTReportEdit : PageBase
    {
        #region 变量定义
        /// <summary>
        /// TestingReportPrintId
        /// </summary>
        private string TestingReportPrintId
        {
            get
            {
                // Kept in ViewState so it survives postbacks. It stays null until Page_Load finds
                // a saved report or btnSave_Click inserts one, and an empty value is what makes
                // save insert rather than update.
                return ((string)(ViewState["TestingReportPrintId"]));
            }
            set
            {
                ViewState["TestingReportPrintId"] = value;
            }
        }
        /// <summary>
        /// ReportPrintId
        /// </summary>
        private string ReportPrintId
        {
            get
            {
                // Holds the decoded reportPrintId query value; only the first request reads and
                // splits it.
                return ((string)(ViewState["ReportPrintId"]));
            }
            set
            {
                ViewState["ReportPrintId"] = value;
            }
        }
        /// <summary>
        /// Specifications
        /// </summary>
        private string Specifications
        {
            get
            {
                // Second piece of reportPrintId. It is compared with JointDesc in BindGrid and is
                // one of the keys used to find and save the report.
                return ((string)(ViewState["Specifications"]));
            }
            set
            {
                ViewState["Specifications"] = value;
            }
        }
        /// <summary>
        /// NDT_ID
        /// </summary>
        private string NDT_ID
        {
            get
            {
                // Third piece of reportPrintId. It selects the test method, filters the grid and
                // is saved as NdtId.
                return ((string)(ViewState["NDT_ID"]));
            }
            set
            {
                ViewState["NDT_ID"] = value;
            }
        }
        /// <summary>
        /// EntrustId
        /// </summary>
        private string EntrustId
        {
            get
            {
                // Fourth piece of reportPrintId: the entrust record id that supplies the project
                // and narrows both the report lookup and the grid.
                return ((string)(ViewState["EntrustId"]));
            }
            set
            {
                ViewState["EntrustId"] = value;
            }
        }

        /// <summary>
        /// WeldingId
        /// </summary>
        private string WeldingId
        {
            get
            {
                // First piece of reportPrintId: the weld whose data fills the form and whose
                // ratings the grid lists, kept here so postbacks can use it without splitting the
                // parameter again.
                return ((string)(ViewState["WeldingId"]));
            }
            set
            {
                ViewState["WeldingId"] = value;
            }
        }
        #endregion
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Dropdowns and defaults are filled only on the first request; on postbacks the
            // controls keep their posted values and the ViewState keys stay as set here.
            if (!IsPostBack)
            {
                ///试验时机
                this.drpTestingTime.DataValueField = "ConstValue";
                this.drpTestingTime.DataTextField = "ConstText";
                // Constant-backed lists are bound by category name, using ConstValue as value and
                // ConstText as display text.
                this.drpTestingTime.DataSource = BLL.ConstValue.drpConstItemList("TestingTime");
                this.drpTestingTime.DataBind();
                // Adds a please-select entry after binding, so it is part of the list before any
                // Text is set below.
                BLL.Funs.FineUIPleaseSelect(this.drpTestingTime);
                ///焊接工艺状态
                this.drpHotProessState.DataValueField = "ConstValue";
                this.drpHotProessState.DataTextField = "ConstText";
                this.drpHotProessState.DataSource = BLL.ConstValue.drpConstItemList("HotProessState");
                this.drpHotProessState.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpHotProessState);
                ///透照方式
                this.drpTransilluminationMode.DataValueField = "ConstValue";
                this.drpTransilluminationMode.DataTextField = "ConstText";
                this.drpTransilluminationMode.DataSource = BLL.ConstValue.drpConstItemList("TransilluminationMode");
                this.drpTransilluminationMode.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpTransilluminationMode);
                ///设备型号
                this.drpEquipmentCode.DataValueField = "EquipmentId";
                this.drpEquipmentCode.DataTextField = "EquipmentName";
                // The equipment list uses the equipment id as value; save stores that id and the
                // change handler looks it up again.
                this.drpEquipmentCode.DataSource = BLL.HJGL_EquipmentService.GetEquipmentList();
                this.drpEquipmentCode.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpEquipmentCode);
                ///射线源类别
                this.drpSourceType.DataValueField = "ConstValue";
                this.drpSourceType.DataTextField = "ConstText";
                this.drpSourceType.DataSource = BLL.ConstValue.drpConstItemList("SourceType");
                this.drpSourceType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpSourceType);
                ///透照技术等级
                this.drpImageQualityModel.DataValueField = "ConstValue";
                this.drpImageQualityModel.DataTextField = "ConstText";
                this.drpImageQualityModel.DataSource = BLL.ConstValue.drpConstItemList("ImageQualityModel");
                this.drpImageQualityModel.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpImageQualityModel);
                ///底片黑度范围
                this.drpFilmDensity.DataValueField = "ConstValue";
                this.drpFilmDensity.DataTextField = "ConstText";
                this.drpFilmDensity.DataSource = BLL.ConstValue.drpConstItemList("FilmDensity");
                this.drpFilmDensity.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpFilmDensity);

                // Without this parameter no defaults are written, no report is looked up and the
                // grid is not bound.
                ReportPrintId = HttpUtility.UrlDecode(Request.Params["reportPrintId"]);
                if(!string.IsNullOrEmpty(ReportPrintId))
                {
                    ///底片黑度范围
                    this.drpFilmDensity.Text = "2.0～4.5";
                    this.txtDeveloperTemperature.Text = "18℃～22℃";
                    // Unit placeholders padded with spaces are saved after Trim, so an untouched
                    // value such as the tube current text ends up stored as just "mA".
                    this.txtDeveloperTime.Text = "4～8min";
                    ///管电流
                    this.drpTubeCurrent.Text = "               mA";

                    // reportPrintId needs at least five '|'-separated pieces: weld id,
                    // specification, test method id, entrust id and a fifth value. For example
                    // "W1|S1|N1|E1|3" gives WeldingId "W1", Specifications "S1", NDT_ID "N1" and
                    // EntrustId "E1"; fewer pieces make the indexing throw.
                    WeldingId = ReportPrintId.Split('|')[0];
                    Specifications = ReportPrintId.Split('|')[1];
                    NDT_ID = ReportPrintId.Split('|')[2];
                    EntrustId = ReportPrintId.Split('|')[3];
                    string num = ReportPrintId.Split('|')[4];

                    var trust = Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == EntrustId);
                    // The project comes from the entrust record's ProjectId and is used only for
                    // its TestEngineeringCode when a new report code is generated.
                    var project = Funs.DB.Base_Project.FirstOrDefault(s => s.ProjectId == trust.ProjectId);
                    // The weld supplies the weld code, the base material through TextureMaterial1,
                    // and the project id used for new report codes.
                    var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == WeldingId);
                    
                    ///鉴定机构
                    this.txtCH_TrustUnit.Text = "示例检测站";
                    ///生产单位（委托单位）
                    this.txtContractUnit.Text = "示例建设集团";

                    // Fields that depend on the weld: weld code, base material code, the test
                    // method's name, standard and acceptance level, and the welding method named
                    // by the WME_ID query parameter.
                    if (weld != null)
                    {
                        ///焊缝编号
                        this.txtWeldingCode.Text = weld.WeldingCode;
                        ///母材牌号
                        var steel = Funs.DB.HJGL_BS_Steel.FirstOrDefault(s => s.STE_ID == weld.TextureMaterial1);
                        if (steel != null)
                        {
                            this.txtSteelCode.Text = steel.STE_Code;
                        }

                        ///检测方法
                        var test = Funs.DB.PV_TestMethod.FirstOrDefault(p=>p.Ndt_Id == NDT_ID);
                        // The test method is matched on NDT_ID from reportPrintId, not on anything
                        // stored with the weld.
                        if (test != null)
                        {
                            this.txtNDTR_Name.Text = test.Ndt_NdtName;
                            ///检测标准 程序文件
                            this.txtCH_NDTCriteria.Text = test.Ndt_TestStandardCode;
                            ///合格级别 验收标准
                            this.txtCH_AcceptGrade.Text = test.Ndt_Level;
                        }

                        ///焊接方法
                        var weldMethod = Funs.DB.HJGL_BS_WeldMethod.FirstOrDefault(p => p.WME_ID == Request.Params["WME_ID"]);
                        // The welding method is chosen by the WME_ID query parameter, the same
                        // value later saved as WME_ID.
                        if (weldMethod != null)
                        {
                            this.txtWME_Name.Text = weldMethod.WME_Name;
                        }
                    }                  
                    ///规格
                    this.txtSpecifications.Text = Specifications;
                    ///焊接工艺状态
                    this.drpHotProessState.Text = "消应力";
                    ///试验时机
                    this.drpTestingTime.Text = "焊后";
                    ///技术等级
                    this.txtTechnicalGrade.Text = "AB";
                    ///胶片规格
                    this.txtFilmModel.Text = "AGFA C";
                    ///增感方式
                    this.txtIntensifyingWay.Text = "Pb(0.1/0.1)";
                    ///射线源活度
                    this.txtSourceActivity.Text = "               Ci";
                    ///像质计型号
                    this.drpImageQualityModel.Text = "FE JB";
                    ///焦点
                    this.txtFocalLength.Text = "               mm";
                    ///曝光时间
                    this.txtExposureTime.Text = "               min";
                    ///有效长度
                    this.txtEffectiveLength.Text = "               mm";
                    ///等同母材名称
                    string jotyName = weld.WeldingCode;
                    ///管道名称
                    this.txtIso_No.Text = weld.WeldingCode;

                    // A saved report is found by six keys, three from reportPrintId and three from
                    // the query string. btnSave_Click writes the same six values, so a report
                    // saved here is found again when the page is opened with the same parameters.
                    var report = Funs.DB.PV_CH_TestingReportPrint.FirstOrDefault(s => s.Specifications == Specifications
                    && s.NdtId == NDT_ID && s.EntrustId == EntrustId && s.STE_ID == Request.Params["STE_ID"]
                    && s.STE_ID2 == Request.Params["STE_ID2"] && s.WME_ID == Request.Params["WME_ID"]);
                    if (report != null)
                    {
                        ///委托单位
                        this.txtContractUnit.Text = report.ContractUnitId;                        
                        // Remembering the id makes a later save update this row instead of
                        // inserting another.
                        TestingReportPrintId = report.TestingReportPrintId;
                        ///报告编号
                        if (!string.IsNullOrEmpty(report.ReportCode) && report.ReportCode.Length > 3)
                        {
                            // The text box shows the code without its first three characters, for
                            // example "RT-A1-001" shows as "A1-001". Codes of three characters or
                            // fewer are shown unchanged.
                            this.txtRTReportCode.Text = report.ReportCode.Substring(3);
                        }
                        else
                        {
                            this.txtRTReportCode.Text = report.ReportCode;
                        }
                        ///设备型号
                        this.drpEquipmentCode.Text = report.EquipmentCode;
                        ///射线源类别
                        this.drpSourceType.Text = report.EquipmentName;

                        // The hidden field keeps the full code, and btnSave_Click reads ReportCode
                        // from here, not from the visible box. drpSourceType is set from
                        // EquipmentName above and again from RT_SourceType below, so the
                        // RT_SourceType value is the one shown.
                        this.hdReportCode.Text = report.ReportCode;
                        ///技术等级
                        this.txtTechnicalGrade.Text = report.RT_TechnicalGrade;
                        
                        ///管电流
                        this.drpTubeCurrent.Text = report.RT_TubeCurrent;
                        ///射线源类别
                        this.drpSourceType.Text = report.RT_SourceType;
                        ///底片黑度范围
                        this.drpFilmDensity.Text = report.RT_FilmDensity;
                        ///显影温度
                        this.txtDeveloperTemperature.Text = report.RT_DeveloperTemperature;
                        ///显影时间
                        this.txtDeveloperTime.Text = report.RT_DeveloperTime;
                        ///打印信息 打印人
                        this.txtPrinter.Text = report.Printer;
                        ///打印信息 打印时间
                        this.txtPrintTime.Text = string.Format("{0:yyyy-MM-dd}",report.PrintTime);
                        ///试验时机
                        this.drpTestingTime.Text = report.TestingTime;
                        ///透照方式
                        this.drpTransilluminationMode.Text = report.TransilluminationMode;
                        ///管电压
                        this.txtTubeVoltage.Text = report.TubeVoltage;
                        ///射线源活度
                        this.txtSourceActivity.Text = report.SourceActivity;
                        ///像质计型号
                        this.drpImageQualityModel.Text = report.ImageQualityModel;
                        ///金属丝直径
                        this.txtWireDiameterCode.Text = report.WireDiameterCode;
                        ///焦点
                        this.txtFocalLength.Text = report.FocalLength;
                        ///曝光时间
                        this.txtExposureTime.Text = report.ExposureTime;
                        ///有效长度
                        this.txtEffectiveLength.Text = report.EffectiveLength;

                        // Equipment details come from the equipment record, not from the report.
                        // With no saved equipment code, the film model and intensifying defaults
                        // written earlier remain.
                        if (!string.IsNullOrEmpty(report.EquipmentCode))
                        {
                            // Selecting by value first means the lookup on the next line uses the
                            // saved equipment id.
                            this.drpEquipmentCode.SelectedValue = report.EquipmentCode;
                            Model.HJGL_BS_Equipment equipment = BLL.HJGL_EquipmentService.GetEquipmentById(this.drpEquipmentCode.SelectedValue);
                            if(equipment!=null)
                            {
                                this.txtFocalSize.Text = equipment.FocalSize;
                                this.txtFilmModel.Text = equipment.FilmModel;
                                this.txtIntensifyingWay.Text = equipment.IntensifyingWay;
                                this.txtLineEnergy.Text = equipment.LineEnergy;
                            }
                        }

                        // The printed checkbox is not stored; it is checked only when both the
                        // printer and the formatted print date are non-empty.
                        if (!string.IsNullOrEmpty(this.txtPrinter.Text.Trim()) && !string.IsNullOrEmpty(this.txtPrintTime.Text.Trim()))
                        {
                            this.cbIsPrint.Checked = true;
                        }
                        ///焊接工艺状态
                        this.drpHotProessState.Text = report.HotProessState;
                    }
                    else
                    {
                        ///报告编号
                        this.hdReportCode.Text = BLL.SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId3", "PV_CH_TestingReportPrint", "ReportCode", weld.ProjectId, "RT-" + project.TestEngineeringCode + "-");
                        // With no saved report, a new code is generated for the weld's project
                        // with the prefix "RT-" plus TestEngineeringCode plus "-", so engineering
                        // code "T1" gives a code starting "RT-T1-". Substring(3) drops exactly the
                        // three-character "RT-" for display.
                        this.txtRTReportCode.Text = this.hdReportCode.Text.Substring(3);
                        ///管电压
                        this.txtTubeVoltage.Text = "               kv";
                    }
                    ///探伤比例信息表
                    BindGrid();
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
            // The entrust record only supplies ProjectId; if it is not found, the report's project
            // is left as it was.
            var entrust = Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == EntrustId);
            // A fresh entity serves a new report and is replaced by the stored row when an id is
            // known; only the fresh entity is queued for insert below.
            Model.PV_CH_TestingReportPrint report = new Model.PV_CH_TestingReportPrint();
            if (!string.IsNullOrEmpty(TestingReportPrintId))
            {
                report = Funs.DB.PV_CH_TestingReportPrint.FirstOrDefault(p => p.TestingReportPrintId == TestingReportPrintId);
            }
            if (entrust != null)
            {
                report.ProjectId = entrust.ProjectId;
            }
            report.WeldingId = WeldingId;
            report.EntrustId = EntrustId;
            report.Specifications = Specifications;
            // JotyName takes the pipe-name box, which Page_Load fills with the weld code.
            report.JotyName = this.txtIso_No.Text;
            report.NdtId = NDT_ID;
            ///报告编号
            report.ReportCode = this.hdReportCode.Text.Trim();
            ///委托单位
            report.ContractUnitId = this.txtContractUnit.Text.Trim();
            ///技术等级
            report.RT_TechnicalGrade = this.txtTechnicalGrade.Text.Trim();
            ///管电流
            if (this.drpTubeCurrent.SelectedValue != "null")
            {
                // For each dropdown, a selected value equal to the string "null" leaves the field
                // unchanged. Otherwise trimmed Text is preferred and SelectedValue is used only
                // when Text is empty, so text preset in Page_Load, such as the tube current
                // placeholder, is saved even if it is not a list item.
                if (!string.IsNullOrEmpty(this.drpTubeCurrent.Text.Trim()))
                {
                    report.RT_TubeCurrent = this.drpTubeCurrent.Text.Trim();
                }
                else
                {
                    report.RT_TubeCurrent = this.drpTubeCurrent.SelectedValue;
                }
            }
            ///射线源类别
            if (this.drpSourceType.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpSourceType.Text.Trim()))
                {
                    report.RT_SourceType = this.drpSourceType.Text.Trim();
                }
                else
                {
                    report.RT_SourceType = this.drpSourceType.SelectedValue;
                }
            }
            ///底片黑度范围
            if (this.drpFilmDensity.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpFilmDensity.Text))
                {
                    report.RT_FilmDensity = this.drpFilmDensity.Text.Trim();
                }
                else
                {
                    report.RT_FilmDensity = this.drpFilmDensity.SelectedValue;
                }
            }
            ///显影温度
            report.RT_DeveloperTemperature = this.txtDeveloperTemperature.Text.Trim();
            ///显影时间
            report.RT_DeveloperTime = this.txtDeveloperTime.Text.Trim();
            ///打印信息
            report.Printer = this.txtPrinter.Text.Trim();
            // The print date is converted from the picker's text, which is empty after the printed
            // box has been unchecked.
            report.PrintTime = BLL.Funs.GetNewDateTime(this.txtPrintTime.Text.Trim());
            ///试验时机
            if (this.drpTestingTime.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTestingTime.Text.Trim()))
                {
                    report.TestingTime = this.drpTestingTime.Text.Trim();
                }
                else
                {
                    report.TestingTime = this.drpTestingTime.SelectedValue;
                }
            }
            ///透照方式
            if (this.drpTransilluminationMode.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTransilluminationMode.Text.Trim()))
                {
                    report.TransilluminationMode = this.drpTransilluminationMode.Text.Trim();
                }
                else
                {
                    report.TransilluminationMode = this.drpTransilluminationMode.SelectedValue;
                }
            }
            ///管电压
            report.TubeVoltage = this.txtTubeVoltage.Text.Trim();
            ///射线源活度
            report.SourceActivity = this.txtSourceActivity.Text.Trim();
            ///像质计型号
            if (this.drpImageQualityModel.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpImageQualityModel.Text))
                {
                    report.ImageQualityModel = this.drpImageQualityModel.Text.Trim();
                }
                else
                {
                    report.ImageQualityModel = this.drpImageQualityModel.SelectedValue;
                }
            }
            ///金属丝直径
            report.WireDiameterCode = this.txtWireDiameterCode.Text.Trim();
            ///焦点
            report.FocalLength = this.txtFocalLength.Text.Trim();
            ///曝光时间
            report.ExposureTime = this.txtExposureTime.Text.Trim();
            ///有效长度
            report.EffectiveLength = this.txtEffectiveLength.Text.Trim();
            ///设备型号
            if (this.drpEquipmentCode.SelectedValue != "null")
            {
                // The selected equipment id is stored in both EquipmentCode and EquipmentName, and
                // Page_Load reselects the dropdown by EquipmentCode.
                report.EquipmentCode = this.drpEquipmentCode.SelectedValue;
                report.EquipmentName = this.drpEquipmentCode.SelectedValue;
                // Focal size, film model and intensifying screen are copied from the equipment
                // record, so the saved values follow that record whatever the text boxes show.
                var equipment = Funs.DB.HJGL_BS_Equipment.FirstOrDefault(s => s.EquipmentId == this.drpEquipmentCode.SelectedValue);
                if (equipment != null)
                {
                    report.RT_FocalSize = equipment.FocalSize;
                    report.FilmModel = equipment.FilmModel;
                    report.IntensifyingWay = equipment.IntensifyingWay;
                }
            }
            ///焊接工艺状态
            if (this.drpHotProessState.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpHotProessState.Text.Trim()))
                {
                    report.HotProessState = this.drpHotProessState.Text.Trim();
                }
                else
                {
                    report.HotProessState = this.drpHotProessState.SelectedValue;
                }
            }
            // Writing the query-string keys here lets Page_Load's six-key lookup find this row on
            // the next open.
            report.STE_ID = Request.Params["STE_ID"];
            report.STE_ID2 = Request.Params["STE_ID2"];
            report.WME_ID = Request.Params["WME_ID"];
            // The insert path runs only while no id was found in Page_Load or assigned by an
            // earlier save.
            if (string.IsNullOrEmpty(TestingReportPrintId))
            {
                report.Type = "RT";
                // Storing the new id in ViewState makes a second save on the same page update the
                // inserted row instead of adding a duplicate.
                TestingReportPrintId = BLL.SQLHelper.GetNewID(typeof(Model.PV_CH_TestingReportPrint));
                report.TestingReportPrintId = TestingReportPrintId;
                Funs.DB.PV_CH_TestingReportPrint.InsertOnSubmit(report);
            }
            // Commits either the queued insert or the changes made to the loaded row.
            Funs.DB.SubmitChanges();
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            // Closes the hosting window after the success notice.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideReference());
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // Unions two row sets: ratings linked through PV_ManagementMethod to the entrust
            // record, and repair ratings linked through PV_CH_RepairItemRecord, whose FilmNum is
            // combined with the record's RepairMark. Both sets are limited to the weld, joint
            // description, base materials, welding method, test method and entrust, and an empty
            // STE_ID2 or WME_ID matches any value. Number is ROW_NUMBER ordered by weld code, then
            // film number.
            string strSql = @"SELECT v.* FROM(
                            SELECT ROW_NUMBER() OVER(ORDER BY report.WeldingCode,report.FilmNum) AS Number,report.* 
                            FROM
                            (SELECT v1.* FROM(
                            SELECT QualityRating.QualityRatingId,
                            JointInfo.JointDesc,JointInfo.WeldingCode,
                            QualityRating.FilmNum,
                            STUFF(ISNULL(','+(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Code) FROM (select Welder.WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(JointInfo.BackingWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a),'')+ISNULL(','+(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Code) FROM (select Welder.WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(JointInfo.CoverWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a),''), 1, 1, '') as WED_Code,
                            QualityRating.DefectNature,QualityRating.DefectRation as DefectSize,
                            QualityRating.DefectResult,QualityRating.Remark
                            FROM dbo.PV_BO_QualityRating AS QualityRating
                            LEFT JOIN DBO.PV_ManagementMethod AS TrustItem ON TrustItem.MethodId = QualityRating.MethodId
                            LEFT JOIN dbo.PV_EntrustRecord trust ON trust.Id = TrustItem.EntrustId
                            LEFT JOIN DBO.PV_WeldInformation AS JointInfo ON JointInfo.WeldingId=QualityRating.WeldingId
                            WHERE QualityRating.WeldingId=@WeldingId
                            AND JointInfo.JointDesc=@JointDesc
                            AND JointInfo.TextureMaterial1=@STE_ID 
                            AND (JointInfo.TextureMaterial2=@STE_ID2 or @STE_ID2='') 
                            AND (JointInfo.WmeId=@WME_ID OR @WME_ID='')
                            AND trust.NdtId=@NDT
                            AND trust.Id=@EntrustId
                            ) v1
                            UNION all
                            SELECT v2.* from (
                            SELECT  qualityRatingRepair.QualityRatingId AS QualityRatingId,JointInfo.JointDesc,JointInfo.WeldingCode,(qualityRatingRepair.FilmNum+record.RepairMark) AS FilmNum,
                            STUFF(ISNULL(','+(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Code) FROM (select Welder.WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(record.BackingWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a),'')+ISNULL(','+(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Code) FROM (select Welder.WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(record.CoverWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a),''), 1, 1, '') as WED_Code,
                            qualityRatingRepair.DefectNature,
                            qualityRatingRepair.DefectRation as DefectSize,qualityRatingRepair.DefectResult,
                            qualityRatingRepair.Remark
                            FROM dbo.PV_BO_QualityRating AS qualityRatingRepair
                            LEFT JOIN dbo.PV_CH_RepairItemRecord record ON record.QualityRatingId = qualityRatingRepair.QualityRatingId
                            LEFT JOIN DBO.PV_WeldInformation AS JointInfo ON JointInfo.WeldingId=qualityRatingRepair.WeldingId
                            left join PV_EntrustRecord as trust on trust.Id=record.EntrustId
                            WHERE qualityRatingRepair.WeldingId=@WeldingId
                            AND JointInfo.JointDesc=@JointDesc 
                            AND JointInfo.TextureMaterial1=@STE_ID AND (JointInfo.TextureMaterial2=@STE_ID2 or @STE_ID2='') 
                            AND (JointInfo.WmeId=@WME_ID OR @WME_ID='')
                            AND record.NdtId=@NDT
                            AND trust.Id=@EntrustId
                            ) v2) 
                            report) v";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Parameter values come from ViewState and the query string, so every rebind on a
            // postback runs the same selection as the first load.
            listStr.Add(new SqlParameter("@WeldingId", this.WeldingId));
            listStr.Add(new SqlParameter("@JointDesc", Specifications));
            listStr.Add(new SqlParameter("@STE_ID", Request.Params["STE_ID"]));
            listStr.Add(new SqlParameter("@STE_ID2", Request.Params["STE_ID2"]));
            listStr.Add(new SqlParameter("@WME_ID", Request.Params["WME_ID"]));
            listStr.Add(new SqlParameter("@NDT", NDT_ID));
            listStr.Add(new SqlParameter("@EntrustId", EntrustId));

            SqlParameter[] parameter = listStr.ToArray();
            // The whole result set is read each time; paging is applied in memory afterwards.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is taken from the full result before GetFilteredTable applies the grid's
            // filters, and GetPagedDataTable then cuts out the page to show.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 分页选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging reruns the full query and re-cuts the page.
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Sorting also reruns the full query before rebinding.
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size is set before rebinding, because BindGrid passes the grid itself to
            // the paging step.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 已打印
        /// <summary>
        /// 已打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Unchecking clears the printer and print date, so save stores them empty and the box
            // comes back unchecked on the next open; checking fills nothing.
            if (!this.cbIsPrint.Checked)
            {
                this.txtPrinter.Text = string.Empty;
                this.txtPrintTime.Text = string.Empty;
            }
        }
        #endregion
        #region 设备选择事件
        /// <summary>
        /// 设备选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpEquipmentCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A "null" selection, or an id with no equipment record, clears the four equipment
            // fields; otherwise they are filled from the record, as Page_Load does for a saved
            // report.
            if (this.drpEquipmentCode.SelectedValue != "null")
            {
                Model.HJGL_BS_Equipment equipment = BLL.HJGL_EquipmentService.GetEquipmentById(this.drpEquipmentCode.SelectedValue);
                if (equipment != null)
                {
                    this.txtFocalSize.Text = equipment.FocalSize;
                    this.txtFilmModel.Text = equipment.FilmModel;
                    this.txtIntensifyingWay.Text = equipment.IntensifyingWay;
                    this.txtLineEnergy.Text = equipment.LineEnergy;
                }
                else
                {
                    this.txtFocalSize.Text = string.Empty;
                    this.txtFilmModel.Text = string.Empty;
                    this.txtIntensifyingWay.Text = string.Empty;
                    this.txtLineEnergy.Text = string.Empty;
                }
            }
            else
            {
                this.txtFocalSize.Text = string.Empty;
                this.txtFilmModel.Text = string.Empty;
                this.txtIntensifyingWay.Text = string.Empty;
                this.txtLineEnergy.Text = string.Empty;
            }
        }
        #endregion
    }
}
