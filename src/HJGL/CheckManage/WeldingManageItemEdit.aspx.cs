/*
 * Edits one RT testing report for a set of welded joints, identified by a pipeline, specification,
 * NDT method, batch and joint numbers packed into the "reportPrintId" query value. On first load
 * Page_Load binds the dropdowns and fills fields with derived values looked up from the pipeline,
 * batch, trust, hardness report and joints. It then overwrites them with a saved report if one
 * matches, or generates a new report code, and finally binds the rating grid. The keys are kept in
 * ViewState so that btnSave_Click and BindGrid still have them on postbacks, while STE_ID, STE_ID2
 * and WME_ID are read from the request every time. Saving inserts when TestingReportPrintId is
 * empty and updates otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class RTReportEdit : PageBase
    {
        /// <summary>
        /// 射线报告ID
        /// </summary>
        private string TestingReportPrintId
        {
            get
            {
                // Stays null on the first view unless Page_Load finds a saved report.
                // btnSave_Click assigns a new ID on insert, so a second save from the same page
                // updates that row instead of inserting another one.
                return (string)ViewState["TestingReportPrintId"];
            }
            set
            {
                ViewState["TestingReportPrintId"] = value;
            }
        }

        /// <summary>
        /// 报告编码
        /// </summary>
        private string ReportPrintId
        {
            get
            {
                // Holds the whole decoded query value, five segments separated by '|'. It is read
                // only in Page_Load, which splits it into the keys below.
                return (string)ViewState["ReportPrintId"];
            }
            set
            {
                ViewState["ReportPrintId"] = value;
            }
        }

        /// <summary>
        /// 焊接记录
        /// </summary>
        private string ISO_ID
        {
            get
            {
                // First segment of ReportPrintId, the pipeline key. It filters joints, hardness
                // reports, quality ratings and the saved-report lookup.
                return (string)ViewState["ISO_ID"];
            }
            set
            {
                ViewState["ISO_ID"] = value;
            }
        }

        /// <summary>
        /// 规格
        /// </summary>
        private string Specifications
        {
            get
            {
                // Second segment. It is compared with JOT_JointDesc on joints and with
                // WeldSpecification on testing parameters.
                return (string)ViewState["Specifications"];
            }
            set
            {
                ViewState["Specifications"] = value;
            }
        }

        /// <summary>
        /// 检测方式
        /// </summary>
        private string NDT_ID
        {
            get
            {
                // Third segment. It matches CH_NDTMethod on trusts and NDT_ID on repairs, and is
                // tested by substring (Contains) against a batch detail's NDT text.
                return (string)ViewState["NDT_ID"];
            }
            set
            {
                ViewState["NDT_ID"] = value;
            }
        }

        private string BatchId
        {
            get
            {
                // Fourth segment. It limits trusts, repairs and batch-detail joins to a single
                // batch.
                return (string)ViewState["BatchId"];
            }
            set
            {
                ViewState["BatchId"] = value;
            }
        }

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All loading runs only on the first request. Postbacks rely on the posted control
            // values and the ViewState keys, so edits made by the user are not overwritten.
            if (!IsPostBack)
            {
                #region 下拉框数据绑定
                // Each dropdown binds ConstValue/ConstText pairs from a named constant list.
                // btnSave_Click later treats a SelectedValue of "null" as no selection.
                this.drpTestingTime.DataValueField = "ConstValue";
                this.drpTestingTime.DataTextField = "ConstText";
                this.drpTestingTime.DataSource = BLL.ConstValue.drpConstItemList("TestingTime");
                this.drpTestingTime.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpTestingTime);

                this.drpHotProessState.DataValueField = "ConstValue";
                this.drpHotProessState.DataTextField = "ConstText";
                this.drpHotProessState.DataSource = BLL.ConstValue.drpConstItemList("HotProessState");
                this.drpHotProessState.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpHotProessState);

                this.drpTransilluminationMode.DataValueField = "ConstValue";
                this.drpTransilluminationMode.DataTextField = "ConstText";
                this.drpTransilluminationMode.DataSource = BLL.ConstValue.drpConstItemList("TransilluminationMode");
                this.drpTransilluminationMode.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpTransilluminationMode);

                // Equipment items use EquipmentId as their value. Save stores that value, and
                // GetEquipmentById is called with it both here and in
                // drpEquipmentCode_SelectedIndexChanged.
                this.drpEquipmentCode.DataValueField = "EquipmentId";
                this.drpEquipmentCode.DataTextField = "EquipmentName";
                this.drpEquipmentCode.DataSource = BLL.HJGL_EquipmentService.GetEquipmentList();
                this.drpEquipmentCode.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpEquipmentCode);

                this.drpSourceType.DataValueField = "ConstValue";
                this.drpSourceType.DataTextField = "ConstText";
                this.drpSourceType.DataSource = BLL.ConstValue.drpConstItemList("SourceType");
                this.drpSourceType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpSourceType);

                this.drpImageQualityModel.DataValueField = "ConstValue";
                this.drpImageQualityModel.DataTextField = "ConstText";
                this.drpImageQualityModel.DataSource = BLL.ConstValue.drpConstItemList("ImageQualityModel");
                this.drpImageQualityModel.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpImageQualityModel);

                this.drpFilmDensity.DataValueField = "ConstValue";
                this.drpFilmDensity.DataTextField = "ConstText";
                this.drpFilmDensity.DataSource = BLL.ConstValue.drpConstItemList("FilmDensity");
                this.drpFilmDensity.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpFilmDensity);
                #endregion

                // If the parameter is missing or empty, nothing else runs: fields stay blank, the
                // grid is not bound, and the ViewState keys stay null for any later save.
                ReportPrintId = HttpUtility.UrlDecode(Request.Params["reportPrintId"]);
                if (!string.IsNullOrEmpty(ReportPrintId))
                {
                    #region 赋默认值
                    // These defaults hold unless a saved report found further down replaces them.
                    this.drpFilmDensity.Text = "2.0～4.5";
                    this.txtDeveloperTemperature.Text = "18℃～22℃";
                    this.txtDeveloperTime.Text = "4～8min";
                    this.drpTubeCurrent.Text = "               mA";
                    #endregion

                    // Example: "p1|DN100|n1|b1|J1,J2" gives ISO_ID "p1", Specifications "DN100",
                    // NDT_ID "n1", BatchId "b1" and jointNos ["J1","J2"]. A value with fewer than
                    // five segments throws IndexOutOfRangeException here.
                    ISO_ID = ReportPrintId.Split('|')[0];
                    Specifications = ReportPrintId.Split('|')[1];
                    NDT_ID = ReportPrintId.Split('|')[2];
                    BatchId = ReportPrintId.Split('|')[3];
                    string[] jointNos = ReportPrintId.Split('|')[4].Split(',');

                    #region 绑定默认的值
                    var iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(ISO_ID);
                    var batch = BLL.HJGL_BO_BatchService.GetBatchById(BatchId);
                    // trust and hardTestReport are unexecuted queries. Each Count() or First()
                    // below sends its own query to the database.
                    var trust = BLL.Funs.DB.HJGL_CH_Trust.Where(x => x.BatchId == BatchId && x.CH_NDTMethod == NDT_ID);
                    var hardTestReport = BLL.Funs.DB.HJGL_CH_HardTestReport.Where(x => x.ISO_ID == ISO_ID);
                    // project is looked up only when the pipeline exists. The new-code branch
                    // needs it, so an unknown pipeline leaves the report code empty.
                    var project = iso != null ? BLL.Base_ProjectService.GetProjectByProjectId(iso.ProjectId) : null;
                    // Set before the lookups, so the testing-parameter match below can replace the
                    // testing time and tube voltage.
                    this.txtCH_TrustUnit.Text = "示例建设工程有限公司";
                    this.drpTestingTime.Text = "焊后";
                    this.txtTubeVoltage.Text = "               kv";
                    if (iso != null)
                    {
                        this.txtIsoNo.Text = iso.ISO_IsoNo;
                        var unit = BLL.Base_UnitService.GetUnit(iso.BSU_ID);
                        if (unit != null)
                        {
                            this.txtContractUnit.Text = unit.UnitName;
                        }
                        // Takes the first joint on this pipeline with the same specification that
                        // sits in this batch and whose NDT text contains NDT_ID. Only that joint's
                        // steel code is shown.
                        var joint = (from x in BLL.Funs.DB.HJGL_PW_JointInfo
                                     join y in BLL.Funs.DB.HJGL_BO_BatchDetail on x.JOT_ID equals y.JOT_ID
                                     where x.ISO_ID == ISO_ID && x.JOT_JointDesc == Specifications && y.BatchId == BatchId && y.NDT.Contains(NDT_ID)
                                     select x).FirstOrDefault();
                        if (joint != null)
                        {
                            var steel = BLL.HJGL_MaterialService.GetSteelBySteID(joint.STE_ID);
                            if (steel != null)
                            {
                                this.txtSteelCode.Text = steel.STE_Code;
                            }
                        }
                        // Parameters are matched on the pipeline's STE_ID, not the joint's. The
                        // first match overrides testing time, transillumination mode, tube voltage
                        // and wire diameter code.
                        var parameters = BLL.Funs.DB.HJGL_WeldingManage_TestingParameters.Where(x => x.WeldSpecification == Specifications && x.STE_ID == iso.STE_ID);
                        if (parameters.Count() > 0)
                        {
                            this.drpTestingTime.Text = parameters.First().TestingTime;
                            this.drpTransilluminationMode.Text = parameters.First().TransilluminationMode;
                            this.txtTubeVoltage.Text = parameters.First().TubeVoltage;
                            this.txtWireDiameterCode.Text = parameters.First().WireDiameterCode;
                        }
                    }
                    if (batch != null)
                    {
                        // The detection-rate name comes from the batch's NDTR_ID. With no batch
                        // the field stays empty.
                        var ndtRate = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(batch.NDTR_ID);
                        if (ndtRate != null)
                        {
                            this.txtNDTR_Name.Text = ndtRate.NDTR_Name;
                        }
                    }
                    // The first trust of this batch and method supplies the weld method and
                    // criteria. The accept grade is JOT_QualifiedLevel of the first joint found
                    // among that trust's items; neither query is ordered, so the first row is
                    // whatever the database returns.
                    if (trust.Count() > 0)
                    {
                        var weldMethod = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(trust.First().CH_WeldMethod);
                        if (weldMethod != null)
                        {
                            this.txtWME_Name.Text = weldMethod.WME_Name;
                        }
                        this.txtCH_NDTCriteria.Text = trust.First().CH_NDTCriteria;
                        this.txtCH_AcceptGrade.Text = (from x in BLL.Funs.DB.HJGL_PW_JointInfo
                                                       join y in BLL.Funs.DB.HJGL_CH_TrustItem on x.JOT_ID equals y.JOT_ID
                                                       where y.CH_TrustID == trust.First().CH_TrustID
                                                       select x.JOT_QualifiedLevel).FirstOrDefault();
                    }
                    // When the pipeline has hardness-test reports, the first one's equipment code
                    // is shown in the equipment dropdown text.
                    if (hardTestReport.Count() > 0)
                    {
                        var equipment = BLL.HJGL_EquipmentService.GetEquipmentById(hardTestReport.First().EquipmentId);
                        if (equipment != null)
                        {
                            this.drpEquipmentCode.Text = equipment.EquipmentCode;
                        }
                    }
                    // A saved report loaded below replaces these defaults.
                    this.txtSpecifications.Text = Specifications;
                    this.drpHotProessState.Text = "消应力";
                    this.txtTechnicalGrade.Text = "AB";
                    this.txtFilmModel.Text = "AGFA C";
                    this.txtIntensifyingWay.Text = "Pb(0.1/0.1)";
                    // Unit-only placeholders with leading spaces are saved as typed apart from
                    // Trim, so an untouched "               Ci" is stored as "Ci".
                    this.txtSourceActivity.Text = "               Ci";
                    this.drpImageQualityModel.Text = "FE JB";
                    this.txtFocalLength.Text = "               mm";
                    this.txtExposureTime.Text = "               min";
                    this.txtEffectiveLength.Text = "               mm";
                    // jotyName takes the type name of the first listed joint that exists on the
                    // pipeline and has a named joint type.
                    string jotyName = string.Empty;
                    // The loop stops at the first joint whose trust item in this batch and method
                    // points to known equipment, and sets the source type from that equipment's
                    // name. Example: with ["J1","J2"], if J1 has equipment but no type name, the
                    // loop breaks after J1 and jotyName stays empty.
                    foreach (var jointNo in jointNos)
                    {
                        // Joint numbers not found on this pipeline give a null jointId and are
                        // skipped. An empty segment such as one left by a trailing comma is looked
                        // up as "".
                        var jointId = (from x in BLL.Funs.DB.HJGL_PW_JointInfo where x.ISO_ID == ISO_ID && x.JOT_JointNo == jointNo select x.JOT_ID).FirstOrDefault();
                        if (jointId != null)
                        {
                            if (string.IsNullOrEmpty(jotyName))
                            {
                                var joint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(jointId);
                                if (joint != null)
                                {
                                    var jointType = BLL.HJGL_WeldService.GetJointTypeByID(joint.JOTY_ID);
                                    if (jointType != null && !string.IsNullOrEmpty(jointType.JOTY_Name))
                                    {
                                        jotyName = jointType.JOTY_Name;
                                    }
                                }
                            }
                            var check = (from x in BLL.Funs.DB.HJGL_CH_TrustItem
                                         join y in BLL.Funs.DB.HJGL_CH_Trust on x.CH_TrustID equals y.CH_TrustID
                                         where x.JOT_ID == jointId && y.CH_NDTMethod == NDT_ID && y.BatchId == BatchId
                                         select x).FirstOrDefault();
                            if (check != null)
                            {
                                var equipment = BLL.HJGL_EquipmentService.GetEquipmentById(check.EquipmentId);
                                if (equipment != null)
                                {
                                    this.drpSourceType.Text = equipment.EquipmentName;
                                    break;
                                }
                            }
                        }
                    }
                    // txtIso_No carries the joint type name. btnSave_Click stores it as JotyName.
                    this.txtIso_No.Text = jotyName;

                    // A saved report is matched on seven keys; the two steel IDs and the weld
                    // method come straight from the request. When one matches, its values replace
                    // every default and derived value set above.
                    var testingReport = BLL.HJGL_TestingReportPrintService.GetTestingReportPrint(ISO_ID, Specifications, NDT_ID, BatchId,
                       Request.Params["STE_ID"], Request.Params["STE_ID2"], Request.Params["WME_ID"]); //测试报告实体
                    if (testingReport != null) //测试报告不为null
                    {
                        // Storing the ID switches btnSave_Click from insert to update.
                        TestingReportPrintId = testingReport.TestingReportPrintId;
                        this.txtRTReportCode.Text = testingReport.ReportCode;
                        // The hidden field is what save reads; the visible code box only mirrors
                        // it.
                        this.hdReportCode.Text = testingReport.ReportCode;
                        this.txtTechnicalGrade.Text = testingReport.RT_TechnicalGrade;
                        this.drpTubeCurrent.Text = testingReport.RT_TubeCurrent;
                        this.drpSourceType.Text = testingReport.RT_SourceType;
                        this.drpFilmDensity.Text = testingReport.RT_FilmDensity;
                        this.txtDeveloperTemperature.Text = testingReport.RT_DeveloperTemperature;
                        this.txtDeveloperTime.Text = testingReport.RT_DeveloperTime;
                        this.txtPrinter.Text = testingReport.Printer;
                        // A null PrintTime formats as an empty string, which also keeps cbIsPrint
                        // unchecked below.
                        this.txtPrintTime.Text = string.Format("{0:yyyy-MM-dd}", testingReport.PrintTime);
                        this.drpTestingTime.Text = testingReport.TestingTime;
                        this.drpTransilluminationMode.Text = testingReport.TransilluminationMode;
                        this.txtTubeVoltage.Text = testingReport.TubeVoltage;
                        this.txtSourceActivity.Text = testingReport.SourceActivity;
                        this.drpImageQualityModel.Text = testingReport.ImageQualityModel;
                        this.txtWireDiameterCode.Text = testingReport.WireDiameterCode;
                        this.txtFocalLength.Text = testingReport.FocalLength;
                        this.txtExposureTime.Text = testingReport.ExposureTime;
                        this.txtEffectiveLength.Text = testingReport.EffectiveLength;


                        //绑定设备项
                        if (!string.IsNullOrEmpty(testingReport.EquipmentCode))
                        {
                            // The saved EquipmentCode is the EquipmentId that btnSave_Click took
                            // from SelectedValue, so it selects the same item again. Focal size,
                            // film, intensifying way and line energy are then refreshed from the
                            // current equipment record, not from the saved report.
                            this.drpEquipmentCode.SelectedValue = testingReport.EquipmentCode;
                            var equipment = BLL.HJGL_EquipmentService.GetEquipmentById(drpEquipmentCode.SelectedValue);
                            if (equipment != null)
                            {
                                this.txtFocalSize.Text = equipment.FocalSize;
                                this.txtFilmModel.Text = equipment.FilmModel;
                                this.txtIntensifyingWay.Text = equipment.IntensifyingWay;
                                this.txtLineEnergy.Text = equipment.LineEnergy;
                            }
                        }

                        // The print box is checked only when both printer and print time are
                        // present.
                        if (!string.IsNullOrEmpty(this.txtPrinter.Text.Trim()) && !string.IsNullOrEmpty(this.txtPrintTime.Text.Trim()))
                        {
                            this.cbIsPrint.Checked = true;
                        }
                        this.drpHotProessState.Text = testingReport.HotProessState;
                    }
                    else if (project != null)//为null时
                    {
                        // Builds a new report code only for an unsaved report under a known
                        // project.
                        int maxCode = 0;
                        string jcPrefix = project.TestEngineeringCode + "-" + "RT" + "-";
                        // prefixLeng is the 1-based position just after the prefix. Example:
                        // TestEngineeringCode "P01" gives prefix "P01-RT-" (7 characters), so
                        // SUBSTRING starts at 8, and "P01-RT-0042" yields 42.
                        int prefixLeng = jcPrefix.Length + 1;
                        string codesql = "SELECT MAX(CONVERT(INT, SUBSTRING(ReportCode,@prefixLeng,LEN(ReportCode)))) FROM HJGL_CH_TestingReportPrint WHERE ProjectId=@ProjectId AND  ReportCode LIKE @prefix";
                        List<SqlParameter> listStr = new List<SqlParameter>();
                        listStr.Add(new SqlParameter("@prefixLeng", prefixLeng));
                        listStr.Add(new SqlParameter("@ProjectId", iso.ProjectId));
                        // The LIKE pattern matches the prefix anywhere in ReportCode, limited to
                        // this project.
                        listStr.Add(new SqlParameter("@prefix", "%" + jcPrefix + "%"));
                        SqlParameter[] parameter = listStr.ToArray();
                        string retrunValue = SQLHelper.getStr(codesql, parameter);
                        // When the query returns an empty string, maxCode stays 0 and the first
                        // procedure is used.
                        if (retrunValue != "")
                        {
                            maxCode = Convert.ToInt32(retrunValue);
                        }
                        // Only the highest existing number picks the procedure: 998 uses
                        // SpGetNewCodeByProjectId3, and 999 or more uses SpGetNewCodeThreeToFour.
                        // Both receive the same table, column, project and prefix.
                        if (maxCode < 999)
                        {
                            this.hdReportCode.Text = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId3", "HJGL_CH_TestingReportPrint", "ReportCode", iso.ProjectId, project.TestEngineeringCode + "-RT-");
                        }
                        else
                        {
                            this.hdReportCode.Text = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeThreeToFour", "HJGL_CH_TestingReportPrint", "ReportCode", iso.ProjectId, project.TestEngineeringCode + "-RT-");
                        }
                        // The generated code is written to both fields so that save and display
                        // agree.
                        this.txtRTReportCode.Text = this.hdReportCode.Text;
                    }
                    #endregion
                    // The grid loads only on this first-load path, after the ViewState keys are
                    // set; the paging and sort handlers rebind from those keys.
                    BindGrid();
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
            // The batch supplies only ProjectId, which is left null if the batch is not found.
            var batch = BLL.HJGL_BO_BatchService.GetBatchById(BatchId);

            // A fresh entity is built from the form on every save, and the same object is used for
            // both insert and update.
            Model.HJGL_CH_TestingReportPrint testingReportPrint = new Model.HJGL_CH_TestingReportPrint();
            testingReportPrint.ISO_ID = ISO_ID;
            if (batch != null)
            {
                testingReportPrint.ProjectId = batch.ProjectId;
            }
            testingReportPrint.Specifications = Specifications;
            testingReportPrint.JotyName = this.txtIso_No.Text;
            testingReportPrint.NDT_ID = NDT_ID;
            testingReportPrint.BatchId = BatchId;
            // The code is taken from the hidden field, so typing in txtRTReportCode does not
            // change what is stored.
            testingReportPrint.ReportCode = this.hdReportCode.Text.Trim();
            testingReportPrint.ContractUnitId = this.txtContractUnit.Text.Trim();
            testingReportPrint.RT_TechnicalGrade = this.txtTechnicalGrade.Text.Trim();
            // Pattern used for each dropdown: a "null" selection leaves the property unset,
            // otherwise trimmed Text is stored, falling back to SelectedValue when Text is empty.
            if (this.drpTubeCurrent.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(drpTubeCurrent.Text.Trim()))
                {
                    testingReportPrint.RT_TubeCurrent = drpTubeCurrent.Text.Trim();
                }
                else
                {
                    testingReportPrint.RT_TubeCurrent = drpTubeCurrent.SelectedValue;
                }
            }
            if (this.drpSourceType.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(drpSourceType.Text.Trim()))
                {
                    testingReportPrint.RT_SourceType = drpSourceType.Text.Trim();
                }
                else
                {
                    testingReportPrint.RT_SourceType = drpSourceType.SelectedValue;
                }
            }
            if (this.drpFilmDensity.SelectedValue != "null")
            {
                // This emptiness test uses untrimmed Text, so whitespace-only text is stored as an
                // empty string. drpImageQualityModel below behaves the same way.
                if (!string.IsNullOrEmpty(drpFilmDensity.Text))
                {
                    testingReportPrint.RT_FilmDensity = drpFilmDensity.Text.Trim();
                }
                else
                {
                    testingReportPrint.RT_FilmDensity = drpFilmDensity.SelectedValue;
                }
            }
            testingReportPrint.RT_DeveloperTemperature = this.txtDeveloperTemperature.Text.Trim();
            testingReportPrint.RT_DeveloperTime = this.txtDeveloperTime.Text.Trim();
            testingReportPrint.Printer = this.txtPrinter.Text.Trim();
            testingReportPrint.PrintTime = Funs.GetNewDateTime(this.txtPrintTime.Text.Trim());
            if (this.drpTestingTime.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTestingTime.Text.Trim()))
                {
                    testingReportPrint.TestingTime = this.drpTestingTime.Text.Trim();
                }
                else
                {
                    testingReportPrint.TestingTime = this.drpTestingTime.SelectedValue;
                }
            }
            if (this.drpTransilluminationMode.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTransilluminationMode.Text.Trim()))
                {
                    testingReportPrint.TransilluminationMode = this.drpTransilluminationMode.Text.Trim();
                }
                else
                {
                    testingReportPrint.TransilluminationMode = this.drpTransilluminationMode.SelectedValue;
                }
            }
            testingReportPrint.TubeVoltage = this.txtTubeVoltage.Text.Trim();
            testingReportPrint.SourceActivity = this.txtSourceActivity.Text.Trim();
            if (this.drpImageQualityModel.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpImageQualityModel.Text))
                {
                    testingReportPrint.ImageQualityModel = this.drpImageQualityModel.Text.Trim();
                }
                else
                {
                    testingReportPrint.ImageQualityModel = this.drpImageQualityModel.SelectedValue;
                }
            }
            testingReportPrint.WireDiameterCode = this.txtWireDiameterCode.Text.Trim();
            testingReportPrint.FocalLength = this.txtFocalLength.Text.Trim();
            testingReportPrint.ExposureTime = this.txtExposureTime.Text.Trim();
            testingReportPrint.EffectiveLength = this.txtEffectiveLength.Text.Trim();
            // EquipmentCode and EquipmentName both receive the selected EquipmentId. Focal size,
            // film model and intensifying way are copied from the equipment record, so edits to
            // those text boxes are not stored.
            if (drpEquipmentCode.SelectedValue != "null")
            {
                testingReportPrint.EquipmentCode = this.drpEquipmentCode.SelectedValue;
                testingReportPrint.EquipmentName = this.drpEquipmentCode.SelectedValue;
                var equipment = BLL.HJGL_EquipmentService.GetEquipmentById(drpEquipmentCode.SelectedValue);
                if (equipment != null)
                {
                    testingReportPrint.RT_FocalSize = equipment.FocalSize;
                    testingReportPrint.FilmModel = equipment.FilmModel;
                    testingReportPrint.IntensifyingWay = equipment.IntensifyingWay;
                }
            }
            if (this.drpHotProessState.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpHotProessState.Text.Trim()))
                {
                    testingReportPrint.HotProessState = this.drpHotProessState.Text.Trim();
                }
                else
                {
                    testingReportPrint.HotProessState = this.drpHotProessState.SelectedValue;
                }
            }
            // These three keys are read from the page's request on every save, so they must be in
            // the page URL on postback as well.
            testingReportPrint.STE_ID = Request.Params["STE_ID"];
            testingReportPrint.STE_ID2 = Request.Params["STE_ID2"];
            testingReportPrint.WME_ID = Request.Params["WME_ID"];
            // The first save gets a new ID and Type "RT". The ID is kept in ViewState so any later
            // save from this page updates the same row.
            if (string.IsNullOrEmpty(TestingReportPrintId))
            {
                testingReportPrint.Type = "RT";
                TestingReportPrintId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_TestingReportPrint));
                testingReportPrint.TestingReportPrintId = TestingReportPrintId;
                BLL.HJGL_TestingReportPrintService.AddTestingReportPrint(testingReportPrint);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加射线检测报告");
            }
            else
            {
                testingReportPrint.TestingReportPrintId = TestingReportPrintId;
                BLL.HJGL_TestingReportPrintService.UpdateTestingReportPrint(testingReportPrint);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改射线检测报告");
            }
            // After a successful save the hosting window is closed via a startup script.
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHideReference());
        }


        #region 明细
        /// <summary>
        /// 绑定明细
        /// </summary>
        private void BindGrid()
        {
            // This combines ratings from first inspections with ratings from repair inspections
            // for the same pipeline, specification, steel, weld method, method and batch. Number
            // orders the rows by joint number, then film number. Joints whose batch PointType is
            // '2' get a 'K' suffix. Repair film numbers carry the repair mark appended. An empty
            // @STE_ID2 matches any second steel. The LEFT JOINs behave as inner joins here because
            // the WHERE clause tests their columns. Only the batch detail row of the report's batch
            // is joined, so a joint in several batches appears once.
            string strSql = @"SELECT v.* FROM
                              (SELECT ROW_NUMBER() OVER(ORDER BY report.JOT_JointNo,report.FilmNum) AS Number,report.* 
                               FROM
                                (SELECT v1.* FROM
                                   (SELECT QualityRating.QualityRatingId,
                                    JointInfo.JOT_JointDesc,JointInfo.JOT_JointNo+(case batchDetail.PointType when '2' then 'K' else '' end) as JOT_JointNo,
                                    QualityRating.FilmNum,Welder.WED_Code,
                                    QualityRating.DefectNature,QualityRating.DefectRation as DefectSize,
                                    QualityRating.DefectResult,QualityRating.Remark
                                FROM dbo.HJGL_BO_QualityRating AS QualityRating
                                LEFT JOIN DBO.HJGL_CH_TrustItem AS TrustItem ON TrustItem.CH_TrustItemID = QualityRating.CH_TrustItemID
                                LEFT JOIN dbo.HJGL_CH_Trust trust ON trust.CH_TrustID = TrustItem.CH_TrustID
                                LEFT JOIN DBO.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID=QualityRating.JOT_ID
                                LEFT JOIN dbo.HJGL_BO_BatchDetail batchDetail ON batchDetail.JOT_ID = QualityRating.JOT_ID AND batchDetail.BatchId = trust.BatchId
                                LEFT JOIN DBO.HJGL_BS_Welder AS Welder ON Welder.WED_ID =JointInfo.JOT_CellWelder
                             WHERE QualityRating.ISO_ID=@ISO_ID 
                             AND JointInfo.JOT_JointDesc=@JOT_JointDesc AND JointInfo.STE_ID=@STE_ID AND (JointInfo.STE_ID2=@STE_ID2 or @STE_ID2='') AND JointInfo.WME_ID=@WME_ID
                             AND trust.CH_NDTMethod=@NDT 
                             AND trust.BatchId=@BatchId
                             ) v1
                             UNION all 
                             SELECT v2.* from
                               (SELECT  qualityRatingRepair.QualityRatingRepairId AS QualityRatingId,
                                JointInfo.JOT_JointDesc,JointInfo.JOT_JointNo+(case batchDetail.PointType when '2' then 'K' else '' end) as JOT_JointNo,
                                (qualityRatingRepair.FilmNum+record.RepairMark) AS FilmNum,
                                Welder.WED_Code,qualityRatingRepair.DefectNature,
                                qualityRatingRepair.DefectRation as DefectSize,qualityRatingRepair.DefectResult,
                                qualityRatingRepair.Remark
                            FROM dbo.HJGL_BO_QualityRatingRepair AS qualityRatingRepair
                            LEFT JOIN dbo.HJGL_CH_RepairItem AS repairItem ON repairItem.CH_RepairItemId = qualityRatingRepair.CH_RepairItemId
                            LEFT JOIN dbo.HJGL_CH_Repair repair ON repair.CH_RepairID = repairItem.CH_RepairID
                            LEFT JOIN DBO.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID=qualityRatingRepair.JOT_ID
                            LEFT JOIN dbo.HJGL_BO_BatchDetail batchDetail ON batchDetail.JOT_ID = qualityRatingRepair.JOT_ID AND batchDetail.BatchId = repair.BatchId
                            LEFT JOIN dbo.HJGL_CH_RepairItemRecord record ON record.RepairItemRecordId = repairItem.RepairItemRecordId
                            LEFT JOIN DBO.HJGL_BS_Welder AS Welder ON Welder.WED_ID =record.JOT_CellWelder
                            WHERE qualityRatingRepair.ISO_ID=@ISO_ID 
                                 AND JointInfo.JOT_JointDesc=@JOT_JointDesc AND JointInfo.STE_ID=@STE_ID AND (JointInfo.STE_ID2=@STE_ID2 or @STE_ID2='') AND JointInfo.WME_ID=@WME_ID
                                 AND repair.NDT_ID=@NDT
                                 AND repair.BatchId=@BatchId
                                 ) v2) 
                            report) v";

            // All seven query parameters come from ViewState or the request. An STE_ID2 of empty
            // string matches any second steel through the "or @STE_ID2=''" test.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ISO_ID", ISO_ID));
            listStr.Add(new SqlParameter("@JOT_JointDesc", Specifications));
            listStr.Add(new SqlParameter("@NDT", NDT_ID));
            listStr.Add(new SqlParameter("@BatchId", BatchId));
            listStr.Add(new SqlParameter("@STE_ID", Request.Params["STE_ID"]));
            listStr.Add(new SqlParameter("@STE_ID2", Request.Params["STE_ID2"]));
            listStr.Add(new SqlParameter("@WME_ID", Request.Params["WME_ID"]));
            SqlParameter[] parameter = listStr.ToArray();

            // Rows come from the SQL above: first-inspection ratings plus repair ratings, numbered
            // by joint number then film number.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full result before GetFilteredTable applies the grid's
            // filters.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetFilteredTable(Grid1.FilteredData, tb);
            var source = this.GetPagedDataTable(Grid1, table);
            Grid1.DataSource = source;
            Grid1.DataBind();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Rebinds by rerunning the whole query with the same keys.
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort arguments are not read here; the grid is simply rebound with the same
            // query.
            BindGrid();
        }

        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size is applied before rebinding. A non-numeric value in ddlPageSize
            // would make Convert.ToInt32 throw.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 打印信息
        /// <summary>
        /// 打印复选框改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Unchecking clears both print fields so that save stores no printer. Checking fills
            // in nothing.
            if (!this.cbIsPrint.Checked)
            {
                this.txtPrinter.Text = string.Empty;
                this.txtPrintTime.Text = string.Empty;
            }
        }
        #endregion

        protected void drpEquipmentCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A "null" selection, or an ID with no equipment record, clears all four equipment
            // fields. Otherwise they are filled from the record, as in Page_Load.
            if (drpEquipmentCode.SelectedValue != "null")
            {
                var equipment = BLL.HJGL_EquipmentService.GetEquipmentById(drpEquipmentCode.SelectedValue);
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

    }
}
