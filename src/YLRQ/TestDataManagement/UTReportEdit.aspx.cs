/*
 * Edits the UT test report print record for one weld, specification, NDT method and entrust
 * record, and lists the matching quality ratings beneath it. On first load Page_Load fills the
 * lookup dropdowns and splits the reportPrintId query value into the keys kept in ViewState. It
 * then shows weld, steel, method and groove details, and either loads an existing
 * PV_CH_TestingReportPrint row or asks a stored procedure for a new report code. btnSave_Click
 * copies the form into that row, inserting it the first time and updating it afterwards, and
 * BindGrid queries the ratings with the same keys. STE_ID, STE_ID2 and WME_ID are not kept in
 * ViewState but read from the request on each call, so the page's query string must carry them on
 * postbacks as well.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web;
using BLL;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class UTReportEdit : PageBase
    {
        #region 属性变量

        /// <summary>
        /// Primary key of the PV_CH_TestingReportPrint row being edited; empty means no row exists
        /// yet, and btnSave_Click uses that to choose insert over update. It is set when Page_Load
        /// finds a row and again after an insert, so a second save on the same page updates the new
        /// row instead of inserting another.
        /// </summary>
        private string TestingReportPrintId
        {
            set { ViewState["TestingReportPrintId"] = value; }
            get { return (string)ViewState["TestingReportPrintId"]; }
        }
        /// <summary>
        /// ReportPrintId
        /// </summary>
        private string ReportPrintId
        {
            // Holds the decoded reportPrintId query value, five parts joined by '|': welding id,
            // specification, NDT id, entrust id and one more part; the first four are copied into
            // the properties below.
            set { ViewState["ReportPrintId"] = value; }
            get { return (string)ViewState["ReportPrintId"]; }
        }

        /// <summary>
        /// Specifications
        /// </summary>
        private string Specifications
        {
            // Specification text from the query value; it is shown in txtSpecifications, keys the
            // report row lookup and is matched against JointDesc in BindGrid.
            set { ViewState["Specifications"] = value; }
            get { return (string)ViewState["Specifications"]; }
        }

        /// <summary>
        /// NDT_ID
        /// </summary>
        private string NDT_ID
        {
            // NDT method id; it selects the PV_TestMethod whose name, standard and level fill the
            // read-only fields, and it is part of the report key.
            set { ViewState["NDT_ID"] = value; }
            get { return (string)ViewState["NDT_ID"]; }
        }

        /// <summary>
        /// EntrustId
        /// </summary>
        private string EntrustId
        {
            // Entrust record id; it gives the project for new report codes and the ProjectId on
            // save, and it filters both the report row and the grid.
            set { ViewState["EntrustId"] = value; }
            get { return (string)ViewState["EntrustId"]; }
        }

        /// <summary>
        /// WeldingId
        /// </summary>
        private string WeldingId
        {
            // Weld id; it picks the PV_WeldInformation row shown on the form and the quality
            // ratings in the grid, and it is written only to newly inserted report rows.
            set { ViewState["WeldingId"] = value; }
            get { return (string)ViewState["WeldingId"]; }
        }
        #endregion

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Everything below runs only on the first request; later postbacks keep the control
            // values and the ViewState keys from that load.
            if (!IsPostBack)
            {

                //技术等级
                this.drpTechnicalGrade.DataValueField = "ConstValue";
                this.drpTechnicalGrade.DataTextField = "ConstText";
                // Each dropdown gets its items from the constant list named by the string, with
                // ConstValue as value and ConstText as display; the same pattern repeats for each
                // lookup below.
                this.drpTechnicalGrade.DataSource = BLL.ConstValue.drpConstItemList("TechnicalGrade");
                this.drpTechnicalGrade.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpTechnicalGrade);

                //探伤时机
                this.drpTestingTime.DataValueField = "ConstValue";
                this.drpTestingTime.DataTextField = "ConstText";
                this.drpTestingTime.DataSource = BLL.ConstValue.drpConstItemList("TestingTime");
                this.drpTestingTime.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpTestingTime);

                //热加工状态
                this.drpHotProessState.DataValueField = "ConstValue";
                this.drpHotProessState.DataTextField = "ConstText";
                this.drpHotProessState.DataSource = BLL.ConstValue.drpConstItemList("HotProessState");
                this.drpHotProessState.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpHotProessState);

                //探测面
                this.drpDetectionSurface.DataValueField = "ConstValue";
                this.drpDetectionSurface.DataTextField = "ConstText";
                this.drpDetectionSurface.DataSource = BLL.ConstValue.drpConstItemList("DetectionSurface");
                this.drpDetectionSurface.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpDetectionSurface);

                //标准试块1
                this.drpStandardTestBlock.DataValueField = "ConstValue";
                this.drpStandardTestBlock.DataTextField = "ConstText";
                this.drpStandardTestBlock.DataSource = BLL.ConstValue.drpConstItemList("StandardTestBlock");
                this.drpStandardTestBlock.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpStandardTestBlock);

                //标准试块2
                this.drpStandardTestBlock2.DataValueField = "ConstValue";
                this.drpStandardTestBlock2.DataTextField = "ConstText";
                // Both test block dropdowns share the StandardTestBlock list.
                this.drpStandardTestBlock2.DataSource = BLL.ConstValue.drpConstItemList("StandardTestBlock");
                this.drpStandardTestBlock2.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpStandardTestBlock2);

                //仪器编号
                this.drpEquipmentCode.DataValueField = "ConstValue";
                this.drpEquipmentCode.DataTextField = "ConstText";
                // The equipment code dropdown reads the UTEquipmentModel list.
                this.drpEquipmentCode.DataSource = BLL.ConstValue.drpConstItemList("UTEquipmentModel");
                this.drpEquipmentCode.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpEquipmentCode);

                //检测灵敏度
                this.drpDetectionSensitivity.DataValueField = "ConstValue";
                this.drpDetectionSensitivity.DataTextField = "ConstText";
                this.drpDetectionSensitivity.DataSource = BLL.ConstValue.drpConstItemList("DetectionSensitivity");
                this.drpDetectionSensitivity.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpDetectionSensitivity);

                //耦合剂
                this.drpCouplingAgent.DataValueField = "ConstValue";
                this.drpCouplingAgent.DataTextField = "ConstText";
                this.drpCouplingAgent.DataSource = BLL.ConstValue.drpConstItemList("CouplingAgent");
                this.drpCouplingAgent.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpCouplingAgent);

                ReportPrintId = HttpUtility.UrlDecode(Request.Params["reportPrintId"]);
                // When the parameter is missing or empty nothing else is loaded, leaving a form
                // with only the dropdown lists filled and an unbound grid.
                if (!string.IsNullOrEmpty(ReportPrintId))
                {
                    // Example: 'W1|S1|N1|E1|X' gives WeldingId W1, Specifications S1, NDT_ID N1
                    // and EntrustId E1, while the fifth part goes into a local.
                    WeldingId = ReportPrintId.Split('|')[0];
                    Specifications = ReportPrintId.Split('|')[1];
                    NDT_ID = ReportPrintId.Split('|')[2];
                    EntrustId = ReportPrintId.Split('|')[3];
                    string SAS = ReportPrintId.Split('|')[4];
                    // The entrust record supplies the project, whose id and TestEngineeringCode
                    // are needed only when a new report code is generated further down.
                    var trust = BLL.Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == EntrustId);
                    var project = BLL.Funs.DB.Base_Project.FirstOrDefault(s => s.ProjectId == trust.ProjectId);
                    var weld = BLL.Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == WeldingId);
                    // Trust and contract unit start with fixed text; an existing report row later
                    // replaces the contract unit with its stored value.
                    this.txtCH_TrustUnit.Text = "示例委托单位"; //委托单位
                    this.txtContractUnit.Text = "示例施工单位";//合同单位
                    // Weld code, steel, NDT, method and groove fields stay blank when the weld row
                    // is not found.
                    if (weld != null)
                    {
                        this.txtWeldingCode.Text = weld.WeldingCode;
                        // Both the weld code box and txtIso_No get the weld code; txtIso_No is the
                        // one saved as JotyName.
                        this.txtIso_No.Text = weld.WeldingCode;
                        // The steel code is looked up through the weld's first material.
                        var getSteel = BLL.Funs.DB.HJGL_BS_Steel.FirstOrDefault(s => s.STE_ID == weld.TextureMaterial1);
                        if (getSteel != null)
                        {
                            this.txtSteelCode.Text = getSteel.STE_Code;
                        }
                        var getNdt = BLL.Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == NDT_ID);
                        if (getNdt != null)
                        {
                            this.txtNDTR_Name.Text = getNdt.Ndt_NdtName;  //无损检测报告
                            this.txtCH_NDTCriteria.Text = getNdt.Ndt_TestStandardCode; //无损检测标准及合格级别
                            this.txtCH_AcceptGrade.Text = getNdt.Ndt_Level;  //验收等级
                        }
                        // The weld method comes from the WME_ID request parameter, not from the
                        // weld row.
                        var getWelder = BLL.Funs.DB.HJGL_BS_WeldMethod.FirstOrDefault(p => p.WME_ID == Request.Params["WME_ID"]);
                        if (getWelder != null)
                        {
                            this.txtWME_Name.Text = getWelder.WME_Name;  //焊接方法
                        }
                        // The groove name is found through the weld's GrooveType.
                        var getSlopeType = BLL.Funs.DB.HJGL_BS_SlopeType.FirstOrDefault(p => p.JST_ID == weld.GrooveType);
                        if (getSlopeType != null)
                        {
                            this.txtSlopeType.Text = getSlopeType.JST_Name;  // 对口型式
                        }
                    }
                    this.txtSpecifications.Text = Specifications; //规格
                    // Fixed defaults for a fresh report; when a stored row is found below, its
                    // values overwrite these, including heat state and testing time.
                    this.drpHotProessState.Text = "消应力";//热加工状态
                    this.drpTestingTime.Text = "焊后";//探伤时机
                    this.txtSurfaceState.Text = "机械打磨"; //表面状态
                    this.txtProbeType.Text = "2.5MHZ10×10K2"; //探头类型
                    this.txtSurfaceCompensation.Text = "     dB"; //表面补偿	           
                    this.txtScanningRate.Text = "声程1:1";
                    // A report row is identified by specification, NDT id, entrust id, both steel
                    // ids and weld method; the weld id is not part of this match, so welds sharing
                    // these values share one report row.
                    var testReportPrint = BLL.Funs.DB.PV_CH_TestingReportPrint.FirstOrDefault(s => s.Specifications == Specifications
                                                                                && s.NdtId == NDT_ID && s.EntrustId == EntrustId && s.STE_ID == this.Request.Params["STE_ID"]
                                                                                && s.STE_ID2 == this.Request.Params["STE_ID2"] && s.WME_ID == this.Request.Params["WME_ID"]);
                    if (testReportPrint != null)
                    {
                        this.txtContractUnit.Text = testReportPrint.ContractUnitId;//合同单位

                        TestingReportPrintId = testReportPrint.TestingReportPrintId;
                        // The stored ReportCode keeps its three-character prefix while the visible
                        // box drops it, so 'UT-P1-001' shows as 'P1-001'; codes of three
                        // characters or fewer are shown whole.
                        if (!string.IsNullOrEmpty(testReportPrint.ReportCode) && testReportPrint.ReportCode.Length > 3)
                        {
                            txtUTReportCode.Text = testReportPrint.ReportCode.Substring(3);
                        }
                        else
                        {
                            txtUTReportCode.Text = testReportPrint.ReportCode;
                        }
                        // hdReportCode keeps the full code, and btnSave_Click writes this hidden
                        // value rather than txtUTReportCode.
                        this.hdReportCode.Text = testReportPrint.ReportCode; //报告编号
                        // Dropdowns are set by Text, matching the save path, which stores the
                        // selected text when there is one.
                        this.drpTechnicalGrade.Text = testReportPrint.UT_TechnicalGrade;//检测等级
                        this.drpDetectionSurface.Text = testReportPrint.UT_DetectionSurface; //探测面
                        this.txtSurfaceState.Text = testReportPrint.UT_SurfaceState; //表面状态
                        this.drpStandardTestBlock.Text = testReportPrint.UT_StandardTestBlock; //标准试块1
                        this.drpStandardTestBlock2.Text = testReportPrint.UT_StandardTestBlock2;//标准试块2
                        this.txtProbeType.Text = testReportPrint.UT_ProbeType; //探头类型
                        this.txtSurfaceCompensation.Text = testReportPrint.UT_SurfaceCompensation; //表面补偿	           
                        this.txtScanningRate.Text = testReportPrint.UT_ScanningRate;//扫查方向及范围
                        this.drpDetectionSensitivity.Text = testReportPrint.UT_DetectionSensitivity;//检测灵敏度
                        this.drpCouplingAgent.Text = testReportPrint.UT_CouplingAgent;//耦合剂
                        this.drpEquipmentCode.Text = testReportPrint.EquipmentCode; // 仪器型号编码
                        this.drpTestingTime.Text = testReportPrint.TestingTime;

                        this.txtPrinter.Text = testReportPrint.Printer;
                        // A null PrintTime formats as an empty string, which leaves cbIsPrint
                        // unchecked.
                        this.txtPrintTime.Text = string.Format("{0:yyyy-MM-dd}", testReportPrint.PrintTime);
                        // The print checkbox is ticked only when both printer and print date are
                        // present.
                        if (!string.IsNullOrEmpty(this.txtPrinter.Text.Trim()) && !string.IsNullOrEmpty(this.txtPrintTime.Text.Trim()))
                        {
                            this.cbIsPrint.Checked = true;
                        }
                        this.drpHotProessState.Text = testReportPrint.HotProessState;
                    }
                    else
                    {
                        // A new code is requested from the SpGetNewCodeByProjectId3 procedure for
                        // the ReportCode column of PV_CH_TestingReportPrint in this project; the
                        // prefix is 'UT-' plus the project's TestEngineeringCode and '-', so a
                        // code P1 gives 'UT-P1-'.
                        this.hdReportCode.Text = BLL.SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId3", "PV_CH_TestingReportPrint", "ReportCode", project.ProjectId, "UT-" + project.TestEngineeringCode + "-");
                        // Dropping three characters removes the 'UT-' part of that prefix from the
                        // visible code.
                        this.txtUTReportCode.Text = hdReportCode.Text.Substring(3);
                        // The defaults are set again here for the new-report case.
                        this.txtContractUnit.Text =  "示例施工单位";
                        this.txtSurfaceState.Text = "机械打磨";
                        this.txtProbeType.Text = "2.5MHZ10×10K2"; //探头类型
                        this.txtSurfaceCompensation.Text = "     dB"; //表面补偿	           
                        this.txtScanningRate.Text = "声程1:1";
                    }
                    // The grid is bound once on first load; paging, sorting and page-size changes
                    // rebind it.
                    this.BindGrid();
                }
            }

        }
        #endregion //页面加载

        #region 增加、编辑
        /// <summary>
        /// 增加、编辑按钮
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The entrust record is read only to copy its ProjectId; if it is not found, ProjectId
            // is left as it was.
            var request = BLL.Funs.DB.PV_EntrustRecord.FirstOrDefault(s => s.Id == EntrustId);

            Model.PV_CH_TestingReportPrint newTestingReportPrint = new Model.PV_CH_TestingReportPrint(); //无损检测报告单            
            // WeldingId is set before the edit check, so it lands only on a newly inserted row.
            newTestingReportPrint.WeldingId = WeldingId;
            if (!string.IsNullOrEmpty(TestingReportPrintId))
            {
                // For an edit the row loaded from Funs.DB replaces the new object, and
                // SubmitChanges writes the property changes made on it without an insert.
                newTestingReportPrint = BLL.Funs.DB.PV_CH_TestingReportPrint.FirstOrDefault(s => s.TestingReportPrintId == TestingReportPrintId);
            }
            if (request != null)
            {
                newTestingReportPrint.ProjectId = request.ProjectId;
            }
            newTestingReportPrint.Specifications = Specifications;
            newTestingReportPrint.NdtId = NDT_ID;
            newTestingReportPrint.EntrustId = EntrustId;
            // JotyName takes the untrimmed txtIso_No text, which Page_Load fills with the weld
            // code.
            newTestingReportPrint.JotyName = this.txtIso_No.Text; //焊缝编号 
            newTestingReportPrint.ReportCode = this.hdReportCode.Text.Trim(); //报告编号
            newTestingReportPrint.ContractUnitId = this.txtContractUnit.Text.Trim();//合同单位
            // A SelectedValue of "null" leaves the field untouched, so an edited row keeps its old
            // value and a new row keeps its default. Otherwise the display text is stored when
            // present, falling back to SelectedValue; the same rule repeats for each dropdown
            // below.
            if (this.drpTechnicalGrade.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTechnicalGrade.Text.Trim()))
                {
                    newTestingReportPrint.UT_TechnicalGrade = this.drpTechnicalGrade.Text.Trim();//检测等级
                }
                else
                {
                    newTestingReportPrint.UT_TechnicalGrade = this.drpTechnicalGrade.SelectedValue;                //检测等级
                }
            }

            if (this.drpDetectionSurface.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpDetectionSurface.Text.Trim()))
                {
                    newTestingReportPrint.UT_DetectionSurface = this.drpDetectionSurface.Text.Trim(); //探测面
                }
                else
                {
                    newTestingReportPrint.UT_DetectionSurface = this.drpDetectionSurface.SelectedValue;  //探测面
                }
            }

            newTestingReportPrint.UT_SurfaceState = this.txtSurfaceState.Text.Trim(); //表面状态
            //试块1
            if (this.drpStandardTestBlock.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpStandardTestBlock.Text.Trim()))
                {
                    newTestingReportPrint.UT_StandardTestBlock = this.drpStandardTestBlock.Text.Trim(); //标准试块1
                }
                else
                {
                    newTestingReportPrint.UT_StandardTestBlock = this.drpStandardTestBlock.SelectedValue;//标准试块1
                }
            }

            //试块2
            if (this.drpStandardTestBlock2.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpStandardTestBlock2.Text.Trim()))
                {
                    newTestingReportPrint.UT_StandardTestBlock2 = this.drpStandardTestBlock2.Text.Trim(); //标准试块2
                }
                else
                {
                    newTestingReportPrint.UT_StandardTestBlock2 = this.drpStandardTestBlock2.SelectedValue;//标准试块2

                }
            }

            // Free-text fields are stored trimmed and can be saved empty.
            newTestingReportPrint.UT_ProbeType = this.txtProbeType.Text.Trim(); //探头类型
            newTestingReportPrint.UT_SurfaceCompensation = this.txtSurfaceCompensation.Text.Trim(); //表面补偿	   
            newTestingReportPrint.UT_ScanningRate = this.txtScanningRate.Text.Trim();//扫查方向及范围

            if (this.drpDetectionSensitivity.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpDetectionSensitivity.Text.Trim()))
                {
                    newTestingReportPrint.UT_DetectionSensitivity = this.drpDetectionSensitivity.Text.Trim(); ;//检测灵敏度
                }
                else
                {
                    newTestingReportPrint.UT_DetectionSensitivity = this.drpDetectionSensitivity.SelectedValue;//检测灵敏度
                }
            }

            if (this.drpCouplingAgent.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpCouplingAgent.Text.Trim()))
                {
                    newTestingReportPrint.UT_CouplingAgent = this.drpCouplingAgent.Text.Trim();//耦合剂
                }
                else
                {
                    newTestingReportPrint.UT_CouplingAgent = this.drpCouplingAgent.SelectedValue;//耦合剂
                }
            }

            if (this.drpTestingTime.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTestingTime.Text.Trim()))
                {
                    newTestingReportPrint.TestingTime = this.drpTestingTime.Text.Trim();  //探伤时机
                }
                else
                {
                    newTestingReportPrint.TestingTime = this.drpTestingTime.SelectedValue;  //探伤时机
                }
            }

            if (this.drpEquipmentCode.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpEquipmentCode.Text.Trim()))
                {
                    newTestingReportPrint.EquipmentCode = this.drpEquipmentCode.Text.Trim();// 仪器编号
                }
                else
                {
                    newTestingReportPrint.EquipmentCode = this.drpEquipmentCode.SelectedValue;// 仪器编号
                }
            }

            newTestingReportPrint.Printer = this.txtPrinter.Text.Trim();
            // The print date is parsed by Funs.GetNewDateTime from the date picker text; both
            // printer and date are empty after cbIsPrint is unticked.
            newTestingReportPrint.PrintTime = BLL.Funs.GetNewDateTime(this.txtPrintTime.Text.Trim());

            if (this.drpHotProessState.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpHotProessState.Text.Trim()))
                {
                    newTestingReportPrint.HotProessState = this.drpHotProessState.Text.Trim();
                }
                else
                {
                    newTestingReportPrint.HotProessState = this.drpHotProessState.SelectedValue;
                }
            }

            // The steel and method ids come from the request again, so they must match those used
            // when the row was looked up in Page_Load.
            newTestingReportPrint.STE_ID = this.Request.Params["STE_ID"];
            newTestingReportPrint.STE_ID2 = this.Request.Params["STE_ID2"];
            newTestingReportPrint.WME_ID = this.Request.Params["WME_ID"];
            // Only a new row gets Type 'UT', a generated id and an insert; the id is also stored
            // in ViewState so the next save updates that row.
            if (string.IsNullOrEmpty(TestingReportPrintId))	//根据从参数传递的主键判断是否为“编辑”
            {
                newTestingReportPrint.Type = "UT";	//新增            
                TestingReportPrintId = SQLHelper.GetNewID(typeof(Model.PV_CH_TestingReportPrint));
                newTestingReportPrint.TestingReportPrintId = TestingReportPrintId;
                Funs.DB.PV_CH_TestingReportPrint.InsertOnSubmit(newTestingReportPrint);
            }

            // One SubmitChanges writes either the queued insert or the edits to the loaded row.
            Funs.DB.SubmitChanges();
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            // After the notify message, the startup script hides the active window that hosts this
            // page.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideReference());
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The quality ratings are filtered by the same key as the report: welding id,
            // specification (matched against JointDesc), steel, weld method, NDT method and
            // entrust record. An empty STE_ID2 matches any second material. The welder column
            // joins the backing welder codes and the cover welder codes with commas; an empty
            // list is left out together with its comma.
            string strSql = @"SELECT QualityRating.QualityRatingId,
                                QualityRating.MethodId,
                                QualityRating.WeldingId,
                                test.Ndt_NdtCode,
                                JointInfo.JointDesc,
                                JointInfo.WeldingCode,
                                QualityRating.FilmNum,
                                STUFF(ISNULL(','+(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Code) FROM (select Welder.WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(JointInfo.BackingWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a),'')+ISNULL(','+(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Code) FROM (select Welder.WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(JointInfo.CoverWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a),''), 1, 1, '') as WED_Code,
                                QualityRating.DefectNature,
                                QualityRating.DefectSize,
                                QualityRating.DefectResult,
                                QualityRating.Remark
                                FROM dbo.PV_BO_QualityRating AS QualityRating
                                left join PV_ManagementMethod as record on record.MethodId=QualityRating.MethodId
                                LEFT JOIN dbo.PV_EntrustRecord trust ON trust.Id = record.EntrustId
                                LEFT JOIN DBO.PV_WeldInformation AS JointInfo ON JointInfo.WeldingId=QualityRating.WeldingId
                                left join PV_TestMethod as test on test.Ndt_Id=trust.NdtId
                                WHERE QualityRating.WeldingId=@WeldingId
                                AND JointInfo.JointDesc=@JointDesc 
                                AND JointInfo.TextureMaterial1=@STE_ID AND (JointInfo.TextureMaterial2=@STE_ID2  or @STE_ID2='') 
                                AND JointInfo.WmeId=@WME_ID
                                AND trust.NdtId = @NDT 
                                AND trust.Id=@EntrustId";
            // The parameters bind the ViewState keys and the request's STE_ID, STE_ID2 and WME_ID,
            // the same set used to find the report row.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@WeldingId", WeldingId));
            listStr.Add(new SqlParameter("@JointDesc", Specifications));
            listStr.Add(new SqlParameter("@NDT", NDT_ID));
            listStr.Add(new SqlParameter("@EntrustId", EntrustId));
            listStr.Add(new SqlParameter("@STE_ID", this.Request.Params["STE_ID"]));
            listStr.Add(new SqlParameter("@STE_ID2", this.Request.Params["STE_ID2"]));
            listStr.Add(new SqlParameter("@WME_ID", this.Request.Params["WME_ID"]));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is taken from the full result before grid filtering, so it counts every
            // matching rating.
            Grid1.RecordCount = tb.Rows.Count;

            // Filters entered in the grid are applied next, then GetPagedDataTable takes the
            // current page from Grid1.
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        #endregion

        #region 排序
        /// <summary>
        /// 页面索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Rebinding reruns the query, filtering and paging with Grid1's current state.
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also just rebinds; BindGrid itself applies no sort field.
            this.BindGrid();
        }

        /// <summary>
        /// 下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size is parsed from the dropdown's value before rebinding.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// Unticking the print checkbox clears printer and print date, so the next save stores an
        /// empty printer and whatever GetNewDateTime makes of empty text; ticking it changes
        /// nothing.
        /// </summary>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (!this.cbIsPrint.Checked)
            {
                this.txtPrinter.Text = string.Empty;
                this.txtPrintTime.Text = string.Empty;
            }
        }
    }
}
