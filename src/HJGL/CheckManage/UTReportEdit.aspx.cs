/*
 * Loads and saves one ultrasonic (UT) testing report record for a drawing, weld specification, NDT
 * method and batch, and lists the matching quality-rating rows in a grid. On the first request,
 * Page_Load fills the dropdowns from constant lists. It then splits the pipe-separated
 * reportPrintId query value into keys kept in ViewState. Next it prefills fields from the drawing,
 * batch, trust and hardness report, and overwrites them with a saved record when one is found.
 * btnSave_Click builds a record from the form and the STE_ID, STE_ID2 and WME_ID query values,
 * then inserts or updates depending on whether TestingReportPrintId is set. BindGrid reruns its
 * SQL from the ViewState keys on every paging, sorting or page-size change.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.HJGL.CheckManage
{
    /// <summary>
    /// All key state lives in ViewState properties so it survives postbacks. Save and the grid
    /// handlers depend on Page_Load having filled those properties on the first request.
    /// </summary>
    public class UTReportEdit : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Panel panelCenterRegion;
        protected Toolbar Toolbar2;
        protected ToolbarFill ToolbarFill1;
        protected Button btnSave;
        protected Form SimpleForm1;
        protected TextBox txtCH_TrustUnit;
        protected TextBox txtUTReportCode;
        protected TextBox txtIsoNo;
        protected TextBox txtContractUnit;
        /// <summary>
        /// Holds the joint type name found in Page_Load; Save stores it as JotyName.
        /// </summary>
        protected TextBox txtIso_No;
        protected TextBox txtSpecifications;
        protected TextBox txtSteelCode;
        protected TextBox txtCH_NDTCriteria;
        protected DropDownList drpTechnicalGrade;
        protected TextBox txtNDTR_Name;
        protected TextBox txtCH_AcceptGrade;
        protected DropDownList drpTestingTime;
        protected TextBox txtWME_Name;
        protected TextBox txtSlopeType;
        protected DropDownList drpHotProessState;
        protected DropDownList drpDetectionSurface;
        protected TextBox txtSurfaceState;
        protected DropDownList drpEquipmentCode;
        protected DropDownList drpStandardTestBlock;
        protected DropDownList drpStandardTestBlock2;
        protected TextBox txtProbeType;
        protected TextBox txtSurfaceCompensation;
        protected TextBox txtScanningRate;
        protected DropDownList drpDetectionSensitivity;
        protected DropDownList drpCouplingAgent;
        protected TextBox txtPrinter;
        protected DatePicker txtPrintTime;
        protected CheckBox cbIsPrint;
        /// <summary>
        /// Save reads the report code from here, not from txtUTReportCode. Page_Load puts the same
        /// value in both.
        /// </summary>
        protected HiddenField hdReportCode;
        protected Grid Grid1;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;

        /// <summary>
        /// 超声波报告模板Id
        /// </summary>
        private string TestingReportPrintId
        {
            // Null until Page_Load finds a saved record or Save inserts one. Save uses null to
            // choose insert over update.
            get
            {
                return (string)ViewState["TestingReportPrintId"];
            }
            set
            {
                ViewState["TestingReportPrintId"] = value;
            }
        }

        /// <summary>
        /// 报告主键Id
        /// </summary>
        private string ReportPrintId
        {
            // Decoded reportPrintId query value with parts
            // ISO_ID|Specifications|NDT_ID|BatchId|joint numbers, where the joint numbers are
            // separated by commas.
            get
            {
                return (string)ViewState["ReportPrintId"];
            }
            set
            {
                ViewState["ReportPrintId"] = value;
            }
        }

        /// <summary>
        /// First part of ReportPrintId. It is the drawing key used by the lookups, by Save and by
        /// the grid query.
        /// </summary>
        private string ISO_ID
        {
            get { return (string)ViewState["ISO_ID"]; }
            set { ViewState["ISO_ID"] = value; }
        }

        /// <summary>
        /// Second part of ReportPrintId. It is matched against the joints' JOT_JointDesc and
        /// against the testing parameters' WeldSpecification.
        /// </summary>
        private string Specifications
        {
            get { return (string)ViewState["Specifications"]; }
            set { ViewState["Specifications"] = value; }
        }

        /// <summary>
        /// Third part of ReportPrintId. It is compared with the trust's CH_NDTMethod, and is
        /// searched for as a substring in the batch detail NDT field.
        /// </summary>
        private string NDT_ID
        {
            get { return (string)ViewState["NDT_ID"]; }
            set { ViewState["NDT_ID"] = value; }
        }

        /// <summary>
        /// Fourth part of ReportPrintId. It selects the batch, its trust records and the grid rows.
        /// </summary>
        private string BatchId
        {
            get { return (string)ViewState["BatchId"]; }
            set { ViewState["BatchId"] = value; }
        }

        /// <summary>
        /// All setup runs only on the first request. Postbacks rely on ViewState and control state,
        /// so none of the lookups below run again.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                #region 加载下拉菜单
                // Each dropdown binds ConstValue as value and ConstText as text from the constant
                // group named in the call. BLL.Funs.FineUIPleaseSelect is then applied to it.
                this.drpTechnicalGrade.DataValueField = "ConstValue";
                this.drpTechnicalGrade.DataTextField = "ConstText";
                this.drpTechnicalGrade.DataSource = BLL.ConstValue.drpConstItemList("TechnicalGrade");
                this.drpTechnicalGrade.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpTechnicalGrade);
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
                this.drpDetectionSurface.DataValueField = "ConstValue";
                this.drpDetectionSurface.DataTextField = "ConstText";
                this.drpDetectionSurface.DataSource = BLL.ConstValue.drpConstItemList("DetectionSurface");
                this.drpDetectionSurface.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpDetectionSurface);
                this.drpStandardTestBlock.DataValueField = "ConstValue";
                this.drpStandardTestBlock.DataTextField = "ConstText";
                this.drpStandardTestBlock.DataSource = BLL.ConstValue.drpConstItemList("StandardTestBlock");
                this.drpStandardTestBlock.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpStandardTestBlock);
                // The second test block dropdown is bound to the same StandardTestBlock group as
                // the first.
                this.drpStandardTestBlock2.DataValueField = "ConstValue";
                this.drpStandardTestBlock2.DataTextField = "ConstText";
                this.drpStandardTestBlock2.DataSource = BLL.ConstValue.drpConstItemList("StandardTestBlock");
                this.drpStandardTestBlock2.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpStandardTestBlock2);
                this.drpEquipmentCode.DataValueField = "ConstValue";
                this.drpEquipmentCode.DataTextField = "ConstText";
                this.drpEquipmentCode.DataSource = BLL.ConstValue.drpConstItemList("UTEquipmentModel");
                this.drpEquipmentCode.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpEquipmentCode);
                this.drpDetectionSensitivity.DataValueField = "ConstValue";
                this.drpDetectionSensitivity.DataTextField = "ConstText";
                this.drpDetectionSensitivity.DataSource = BLL.ConstValue.drpConstItemList("DetectionSensitivity");
                this.drpDetectionSensitivity.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpDetectionSensitivity);
                this.drpCouplingAgent.DataValueField = "ConstValue";
                this.drpCouplingAgent.DataTextField = "ConstText";
                this.drpCouplingAgent.DataSource = BLL.ConstValue.drpConstItemList("CouplingAgent");
                this.drpCouplingAgent.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpCouplingAgent);
                #endregion
                // When the parameter is absent, ReportPrintId is null and the whole block below is
                // skipped. The form then stays at its dropdown defaults and the grid is never
                // bound.
                this.ReportPrintId = System.Web.HttpUtility.UrlDecode(Request.Params["reportPrintId"]);

                if (!string.IsNullOrEmpty(this.ReportPrintId))
                {
                    // Needs at least five pipe-separated parts, or the indexing throws. For
                    // example, "A|B|C|D|7,8" gives ISO_ID A, Specifications B, NDT_ID C, BatchId D
                    // and joint numbers 7 and 8.
                    this.ISO_ID = this.ReportPrintId.Split('|')[0];
                    this.Specifications = this.ReportPrintId.Split('|')[1];
                    this.NDT_ID = this.ReportPrintId.Split('|')[2];
                    this.BatchId = this.ReportPrintId.Split('|')[3];
                    // Joint numbers used further down to find the first joint with a named joint
                    // type.
                    string[] s = this.ReportPrintId.Split('|')[4].Split(',');

                    Model.HJGL_PW_IsoInfo iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.ISO_ID);
                    Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
                    // These two queries are only built here. Each later Count() or First() call
                    // runs its own database query.
                    var trust = Funs.DB.HJGL_CH_Trust.Where(x => x.BatchId == this.BatchId && x.CH_NDTMethod == this.NDT_ID);
                    var hardReport = Funs.DB.HJGL_CH_HardTestReport.Where(x => x.ISO_ID == this.ISO_ID);
                    // The project is loaded only when the drawing is found. Its
                    // TestEngineeringCode is needed for a new report code prefix.
                    Model.Base_Project projectParam = iso != null ? BLL.Base_ProjectService.GetProjectByProjectId(iso.ProjectId) : null;
                    // Defaults are set before the lookups so that found data can replace them. The
                    // testing time is overwritten by the testing parameters and again by a saved
                    // record.
                    this.txtCH_TrustUnit.Text = "示范建设集团";
                    this.drpTestingTime.Text = "焊后";
                    if (iso != null)
                    {
                        this.txtIsoNo.Text = iso.ISO_IsoNo;
                        // The unit name from the drawing's BSU_ID fills the contract unit, but the
                        // new-record branch later replaces it with a fixed name.
                        Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(iso.BSU_ID);
                        if (unit != null)
                        {
                            this.txtContractUnit.Text = unit.UnitName;
                        }
                        // Finds the first joint on this drawing with the given description that is
                        // also in this batch and whose NDT text contains NDT_ID. Only its steel is
                        // used.
                        var jointInfo = (from x in Funs.DB.HJGL_PW_JointInfo
                                         join y in Funs.DB.HJGL_BO_BatchDetail on x.JOT_ID equals y.JOT_ID
                                         where x.ISO_ID == this.ISO_ID && x.JOT_JointDesc == this.Specifications
                                         && y.BatchId == this.BatchId && y.NDT.Contains(this.NDT_ID)
                                         select x).FirstOrDefault();
                        if (jointInfo != null)
                        {
                            Model.HJGL_BS_Steel steel = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID);
                            if (steel != null)
                            {
                                this.txtSteelCode.Text = steel.STE_Code;
                            }
                        }

                        // Matches on the weld specification and on the drawing's steel, not the
                        // joint's. The first match's TestingTime replaces the default.
                        var testingParameters = Funs.DB.HJGL_WeldingManage_TestingParameters.Where(x => x.WeldSpecification == this.Specifications && x.STE_ID == iso.STE_ID);
                        if (testingParameters.Count() > 0)
                        {
                            this.drpTestingTime.Text = testingParameters.First().TestingTime;
                        }
                    }

                    if (batch != null)
                    {
                        // The batch's NDTR_ID gives the detection rate name shown on the report.
                        Model.HJGL_BS_NDTRate nDTRate = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(batch.NDTR_ID);
                        if (nDTRate != null)
                        {
                            this.txtNDTR_Name.Text = nDTRate.NDTR_Name;
                        }
                    }

                    // Only the first trust for this batch and NDT method is used. It supplies the
                    // weld method, groove type, NDT criteria and, through its trust items, the
                    // acceptance grade.
                    if (trust.Count() > 0)
                    {
                        Model.HJGL_BS_WeldMethod weldMethod = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(trust.First().CH_WeldMethod);
                        if (weldMethod != null)
                        {
                            this.txtWME_Name.Text = weldMethod.WME_Name;
                        }
                        Model.HJGL_BS_SlopeType slopeType = BLL.HJGL_GrooveService.GetSlopeTypeByJSTID(trust.First().CH_SlopeType);
                        if (slopeType != null)
                        {
                            this.txtSlopeType.Text = slopeType.JST_Name;
                        }
                        this.txtCH_NDTCriteria.Text = trust.First().CH_NDTCriteria;
                        // The acceptance grade is the qualified level of the first joint linked to
                        // that trust. It can be null when the trust has no items.
                        this.txtCH_AcceptGrade.Text = (from x in Funs.DB.HJGL_PW_JointInfo
                                                       join y in Funs.DB.HJGL_CH_TrustItem on x.JOT_ID equals y.JOT_ID
                                                       where y.CH_TrustID == trust.First().CH_TrustID
                                                       select x.JOT_QualifiedLevel).FirstOrDefault();
                    }

                    // The equipment code is taken from the first hardness test report on the same
                    // drawing, not from a UT record.
                    if (hardReport.Count() > 0)
                    {
                        Model.HJGL_BS_Equipment equipment = BLL.HJGL_EquipmentService.GetEquipmentById(hardReport.First().EquipmentId);
                        if (equipment != null)
                        {
                            this.drpEquipmentCode.Text = equipment.EquipmentCode;
                        }
                    }

                    #region 赋初值
                    // Fixed starting values for the UT parameters. A saved record found below
                    // overwrites all of them.
                    this.txtSpecifications.Text = this.Specifications;
                    this.drpHotProessState.Text = "消应力";
                    this.txtSurfaceState.Text = "机械打磨";
                    this.txtProbeType.Text = "2.5MHZ10×10K2";
                    this.txtSurfaceCompensation.Text = "     dB";
                    this.txtScanningRate.Text = "声程1:1";

                    string jointtypeName = string.Empty;
                    // Stops at the first listed joint number that exists on this drawing and whose
                    // joint type has a non-empty name. If none qualifies, jointtypeName stays
                    // empty and the field is cleared.
                    foreach (var item in s)
                    {
                        string jotId = (from x in Funs.DB.HJGL_PW_JointInfo
                                        where x.ISO_ID == this.ISO_ID && x.JOT_JointNo == item
                                        select x.JOT_ID).FirstOrDefault();
                        if (jotId != null)
                        {
                            if (string.IsNullOrEmpty(jointtypeName))
                            {
                                var jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(jotId);
                                if (jointInfo != null)
                                {
                                    Model.HJGL_BS_JointType jointType = HJGL_WeldService.GetJointTypeByID(jointInfo.JOTY_ID);
                                    if (jointType != null && !string.IsNullOrEmpty(jointType.JOTY_Name))
                                    {
                                        jointtypeName = jointType.JOTY_Name;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    this.txtIso_No.Text = jointtypeName;

                    #endregion
                    // The key includes STE_ID, STE_ID2 and WME_ID from the query string. The same
                    // drawing, specification, method and batch with different steels or weld
                    // method therefore resolve to different records.
                    Model.HJGL_CH_TestingReportPrint testingReportPrint = BLL.HJGL_TestingReportPrintService.GetTestingReportPrint(
                        this.ISO_ID, this.Specifications, this.NDT_ID, this.BatchId, Request.Params["STE_ID"], Request.Params["STE_ID2"], Request.Params["WME_ID"]);
                    if (testingReportPrint != null)
                    {
                        this.TestingReportPrintId = testingReportPrint.TestingReportPrintId;
                        this.txtUTReportCode.Text = testingReportPrint.ReportCode;
                        this.hdReportCode.Text = testingReportPrint.ReportCode;
                        this.drpTechnicalGrade.Text = testingReportPrint.UT_TechnicalGrade;
                        this.drpDetectionSurface.Text = testingReportPrint.UT_DetectionSurface;
                        this.txtSurfaceState.Text = testingReportPrint.UT_SurfaceState;
                        this.drpStandardTestBlock.Text = testingReportPrint.UT_StandardTestBlock;
                        this.drpStandardTestBlock2.Text = testingReportPrint.UT_StandardTestBlock2;
                        this.txtProbeType.Text = testingReportPrint.UT_ProbeType;
                        this.txtSurfaceCompensation.Text = testingReportPrint.UT_SurfaceCompensation;
                        this.txtScanningRate.Text = testingReportPrint.UT_ScanningRate;
                        this.drpDetectionSensitivity.Text = testingReportPrint.UT_DetectionSensitivity;
                        this.drpCouplingAgent.Text = testingReportPrint.UT_CouplingAgent;
                        this.drpEquipmentCode.Text = testingReportPrint.EquipmentCode;
                        this.drpTestingTime.Text = testingReportPrint.TestingTime;
                        this.txtPrinter.Text = testingReportPrint.Printer;
                        // A null PrintTime formats to an empty string, which leaves the date
                        // picker blank.
                        this.txtPrintTime.Text = string.Format("{0:yyyy-MM-dd}", testingReportPrint.PrintTime);

                        // The print checkbox is ticked only when both the printer and the print
                        // date are non-empty after trimming.
                        if (!string.IsNullOrEmpty(this.txtPrinter.Text.Trim()) && !string.IsNullOrEmpty(this.txtPrintTime.Text.Trim()))
                        {
                            this.cbIsPrint.Checked = true;
                        }
                        this.drpHotProessState.Text = testingReportPrint.HotProessState;
                    }
                    else
                    {
                        // A new code is generated by the stored procedure with the prefix
                        // TestEngineeringCode + "-UT-", when the drawing and its project are found.
                        // It is shown but not stored until Save.
                        if (iso != null && projectParam != null)
                        {
                            this.hdReportCode.Text = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId3", "HJGL_CH_TestingReportPrint", "ReportCode", iso.ProjectId, projectParam.TestEngineeringCode + "-UT-");
                            this.txtUTReportCode.Text = this.hdReportCode.Text;
                        }
                        // Unlike the saved-record path, this branch replaces the contract unit
                        // read from the drawing's unit with a fixed unit name. It also resets the
                        // text defaults.
                        this.txtContractUnit.Text = "示范建设集团";
                        this.txtSurfaceState.Text = "机械打磨";
                        this.txtProbeType.Text = "2.5MHZ10×10K2";
                        this.txtSurfaceCompensation.Text = "     dB";
                        this.txtScanningRate.Text = "声程1:1";
                    }
                    // The grid is bound only when reportPrintId was given. Later grid events
                    // rebind from the ViewState keys.
                    this.BindGrid();
                }
            }
        }


        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The batch is read only to copy its ProjectId. A missing batch saves a null
            // ProjectId.
            Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
            Model.HJGL_CH_TestingReportPrint newReport = new Model.HJGL_CH_TestingReportPrint
            {
                ISO_ID = this.ISO_ID,
                ProjectId = batch != null ? batch.ProjectId : null,
                Specifications = this.Specifications,
                NDT_ID = this.NDT_ID,
                BatchId = this.BatchId,
                JotyName = this.txtIso_No.Text,
                ReportCode = this.hdReportCode.Text.Trim(),
                ContractUnitId = this.txtContractUnit.Text.Trim()
            };
            // Every dropdown follows the same rule. It is skipped when SelectedValue is "null";
            // otherwise its trimmed Text is stored, falling back to SelectedValue only when Text
            // is empty. Stored values are therefore usually display texts, which matches how
            // Page_Load writes them back through Text.
            if (this.drpTechnicalGrade.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTechnicalGrade.Text.Trim()))
                {
                    newReport.UT_TechnicalGrade = this.drpTechnicalGrade.Text.Trim(); 
                }
                else
                {
                    newReport.UT_TechnicalGrade = this.drpTechnicalGrade.SelectedValue;
                }
            }

            if (this.drpDetectionSurface.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpDetectionSurface.Text.Trim()))
                {
                    newReport.UT_DetectionSurface = this.drpDetectionSurface.Text.Trim();
                }
                else
                {
                    newReport.UT_DetectionSurface = this.drpDetectionSurface.SelectedValue;
                }
            }
            // Free-text fields are stored trimmed, and empty strings are kept as they are.
            newReport.UT_SurfaceState = this.txtSurfaceState.Text.Trim();
            if (this.drpStandardTestBlock.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpStandardTestBlock.Text.Trim()))
                {
                    newReport.UT_StandardTestBlock = this.drpStandardTestBlock.Text.Trim();
                }
                else
                {
                    newReport.UT_StandardTestBlock = this.drpStandardTestBlock.SelectedValue;
                }
            }
            if (this.drpStandardTestBlock2.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpStandardTestBlock2.Text.Trim()))
                {
                    newReport.UT_StandardTestBlock2 = this.drpStandardTestBlock2.Text.Trim();
                }
                else
                {
                    newReport.UT_StandardTestBlock2 = this.drpStandardTestBlock2.SelectedValue;
                }
            }
            newReport.UT_ProbeType = this.txtProbeType.Text.Trim();
            newReport.UT_SurfaceCompensation = this.txtSurfaceCompensation.Text.Trim();
            newReport.UT_ScanningRate = this.txtScanningRate.Text.Trim();
            if (this.drpDetectionSensitivity.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpDetectionSensitivity.Text.Trim()))
                {
                    newReport.UT_DetectionSensitivity = this.drpDetectionSensitivity.Text.Trim();
                }
                else
                {
                    newReport.UT_DetectionSensitivity = this.drpDetectionSensitivity.SelectedValue;
                }
            }
            if (this.drpCouplingAgent.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpCouplingAgent.Text.Trim()))
                {
                    newReport.UT_CouplingAgent = this.drpCouplingAgent.Text.Trim();
                }
                else
                {
                    newReport.UT_CouplingAgent = this.drpCouplingAgent.SelectedValue;
                }
            }
            if (this.drpTestingTime.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTestingTime.Text.Trim()))
                {
                    newReport.TestingTime = this.drpTestingTime.Text.Trim();
                }
                else
                {
                    newReport.TestingTime = this.drpTestingTime.SelectedValue;
                }
            }
            // The equipment code follows the dropdown rule, so a code assigned through Text in
            // Page_Load is saved as that text.
            if (this.drpEquipmentCode.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpEquipmentCode.Text.Trim()))
                {
                    newReport.EquipmentCode = this.drpEquipmentCode.Text.Trim();
                }
                else
                {
                    newReport.EquipmentCode = this.drpEquipmentCode.SelectedValue;
                }
            }
            // When the print checkbox was unticked, its handler has already cleared these two
            // fields, so empty values are saved.
            newReport.Printer = this.txtPrinter.Text.Trim();
            // Converts the trimmed date text with BLL.Funs.GetNewDateTime. The field is blank when
            // no print date was set.
            newReport.PrintTime = BLL.Funs.GetNewDateTime(this.txtPrintTime.Text.Trim());
            if (this.drpHotProessState.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpHotProessState.Text.Trim()))
                {
                    newReport.HotProessState = this.drpHotProessState.Text.Trim();
                }
                else
                {
                    newReport.HotProessState = this.drpHotProessState.SelectedValue;
                }
            }
            // These query values become part of the saved record. They are the same ones
            // GetTestingReportPrint and BindGrid use, so a reload finds this record again.
            newReport.STE_ID = Request.Params["STE_ID"];
            newReport.STE_ID2 = Request.Params["STE_ID2"];
            newReport.WME_ID = Request.Params["WME_ID"];
            // Insert path: Type is set to "UT" only here. The new ID is kept in ViewState so that
            // a second Save on the same page updates instead of inserting a duplicate.
            if (string.IsNullOrEmpty(this.TestingReportPrintId))
            {
                newReport.Type = "UT";
                this.TestingReportPrintId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_TestingReportPrint));
                newReport.TestingReportPrintId = this.TestingReportPrintId;
                BLL.HJGL_TestingReportPrintService.AddTestingReportPrint(newReport);
                // Logs the add under System_3 with the user's login project and user ID.
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊缝超声检测报告");
            }
            else
            {
                // Update path: the record keeps its ID, and Type is not assigned on this object.
                newReport.TestingReportPrintId = this.TestingReportPrintId;
                BLL.HJGL_TestingReportPrintService.UpdateTestingReportPrint(newReport);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊缝超声检测报告");
            }
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            // After the notice, the startup script hides the window that hosts this page.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideReference());
        }

        #region Grid绑定
        /// <summary>
        /// Loads the quality-rating rows for the current drawing, specification, NDT method and
        /// batch, with the same steel and weld method filters as the saved record. It then filters
        /// and pages them into Grid1.
        /// </summary>
        private void BindGrid()
        {
            // Joins each rating to its trust item, trust, joint, batch detail and welder. A joint
            // number gets a "K" suffix when the batch detail's PointType is '2', e.g. 12 becomes
            // 12K. The STE_ID2 condition is dropped when @STE_ID2 is an empty string.
            string strSql = @"SELECT QualityRating.QualityRatingId,
                                    QualityRating.CH_TrustItemID,
                                    QualityRating.ISO_ID,
                                    QualityRating.JOT_ID,
                                    --BatchDetail.BatchDetailId,
                                    trust.CH_NDTMethod AS NDT,
                                    JointInfo.JOT_JointDesc,
                                    JointInfo.JOT_JointNo+(case batchDetail.PointType when '2' then 'K' else '' end) as JOT_JointNo,
                                    QualityRating.FilmNum,
                                    Welder.WED_Code,
                                    QualityRating.DefectNature,
                                    QualityRating.DefectSize,
                                    QualityRating.DefectResult,
                                    QualityRating.Remark
                                    FROM dbo.HJGL_BO_QualityRating AS QualityRating
                                    LEFT JOIN DBO.HJGL_CH_TrustItem AS TrustItem ON TrustItem.CH_TrustItemID = QualityRating.CH_TrustItemID
                                    LEFT JOIN dbo.HJGL_CH_Trust trust ON trust.CH_TrustID = TrustItem.CH_TrustID
                                    --LEFT JOIN DBO.HJGL_BO_BatchDetail AS BatchDetail ON BatchDetail.BatchDetailId=TrustItem.BatchDetailId
                                    LEFT JOIN DBO.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID=QualityRating.JOT_ID
                                    LEFT JOIN dbo.HJGL_BO_BatchDetail batchDetail ON batchDetail.JOT_ID = QualityRating.JOT_ID AND batchDetail.BatchId = trust.BatchId
                                    LEFT JOIN DBO.HJGL_BS_Welder AS Welder ON Welder.WED_ID =JointInfo.JOT_CellWelder
                                    WHERE QualityRating.ISO_ID=@ISO_ID 
                                    AND JointInfo.JOT_JointDesc=@JOT_JointDesc AND JointInfo.STE_ID=@STE_ID AND (JointInfo.STE_ID2=@STE_ID2 or @STE_ID2='') AND JointInfo.WME_ID=@WME_ID
                                    AND trust.CH_NDTMethod = @NDT 
                                    AND trust.BatchId=@BatchId";
            // Values are passed as SQL parameters, not concatenated into the query text.
            List<SqlParameter> listStr = new List<SqlParameter>
            {
                new SqlParameter("@ISO_ID", this.ISO_ID),
                new SqlParameter("@JOT_JointDesc", this.Specifications),
                new SqlParameter("@NDT", this.NDT_ID),
                new SqlParameter("@BatchId", this.BatchId),
                new SqlParameter("@STE_ID", Request.Params["STE_ID"]),
                new SqlParameter("@STE_ID2", Request.Params["STE_ID2"]),
                new SqlParameter("@WME_ID", Request.Params["WME_ID"])
            };

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is taken from the row count before GetFilteredTable runs, then
            // GetPagedDataTable cuts out the rows for the grid's current page.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        /// <summary>
        /// Paging only rebinds. BindGrid picks the page from the grid's own state through
        /// GetPagedDataTable.
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// The sort handler does not read e. It only rebinds through BindGrid.
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {

            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size must be set before rebinding so that GetPagedDataTable uses it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// Unticking clears the printer and print date so Save stores them empty. Ticking leaves
        /// both fields as they are.
        /// </summary>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (this.cbIsPrint.Checked == false)
            {
                this.txtPrinter.Text = string.Empty;
                this.txtPrintTime.Text = string.Empty;
            }
        }
    }
}
