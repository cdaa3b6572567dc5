/*
 * Edits one magnetic-particle (MT) test report print record, keyed by a drawing (ISO_ID), a joint
 * description, an NDT method and a batch, all taken from one compound request parameter. On first
 * load Page_Load binds the dropdowns and writes fixed defaults. It then replaces them with values
 * looked up from the drawing, batch, trust, hard-test report and testing-parameter tables, and
 * finally with any saved record, before BindGrid shows the matching quality-rating rows. The key
 * parts live in ViewState so btnSave_Click and BindGrid can use them on later postbacks, while
 * STE_ID, STE_ID2 and WME_ID are read from the request each time. Saving inserts a record the
 * first time and updates it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using BLL;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class MTReportEdit : PageBase
    {
        /// <summary>
        /// 主键
        /// </summary>
        private string TestingReportPrintId
        {
            // Id of the saved report row. It stays null until Page_Load finds an existing record
            // or the first save creates one, and btnSave_Click uses it to choose between insert
            // and update.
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
        /// 主键
        /// </summary>
        private string ReportPrintId
        {
            // Holds the URL-decoded compound key "ISO_ID|Specifications|NDT_ID|BatchId|joint
            // numbers". It is split only on first load, and its parts are copied to the properties
            // below.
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
        /// Like the other key parts, this is kept in ViewState so the value set on first load is
        /// still there when Save, paging or sorting post back; nothing sets it again on those
        /// postbacks.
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

        /// <summary>
        /// Joint description (JOT_JointDesc) used to filter joints, testing parameters and grid
        /// rows, and stored as the report's Specifications.
        /// </summary>
        private string Specifications
        {
            get
            {
                return (string)ViewState["Specifications"];
            }
            set
            {
                ViewState["Specifications"] = value;
            }
        }

        /// <summary>
        /// NDT method id, matched against the trust's CH_NDTMethod, a batch detail's NDT text and
        /// the testing record id.
        /// </summary>
        private string NDT_ID
        {
            get
            {
                return (string)ViewState["NDT_ID"];
            }
            set
            {
                ViewState["NDT_ID"] = value;
            }
        }

        /// <summary>
        /// Batch id, used to find the trust and the NDT rate on load, and the project id on save.
        /// </summary>
        private string BatchId
        {
            get
            {
                return (string)ViewState["BatchId"];
            }
            set
            {
                ViewState["BatchId"] = value;
            }
        }

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below runs only on the first request. On postbacks the controls keep
            // their posted values and the ViewState properties keep the key, so re-running this
            // block would overwrite the user's edits.
            if (!IsPostBack)
            {
                // Each dropdown is bound from a named constant list and then given a leading
                // choice by Funs.FineUIPleaseSelect.
                this.drpTestingTime.DataValueField = "ConstValue";
                this.drpTestingTime.DataTextField = "ConstText";
                this.drpTestingTime.DataSource = BLL.ConstValue.drpConstItemList("TestingTime");
                this.drpTestingTime.DataBind();
                Funs.FineUIPleaseSelect(this.drpTestingTime);

                this.drpHotProessState.DataValueField = "ConstValue";
                this.drpHotProessState.DataTextField = "ConstText";
                this.drpHotProessState.DataSource = BLL.ConstValue.drpConstItemList("HotProessState");
                this.drpHotProessState.DataBind();
                Funs.FineUIPleaseSelect(this.drpHotProessState);

                this.drpTestMethod.DataValueField = "ConstValue";
                this.drpTestMethod.DataTextField = "ConstText";
                this.drpTestMethod.DataSource = BLL.ConstValue.drpConstItemList("TestMethod");
                this.drpTestMethod.DataBind();
                Funs.FineUIPleaseSelect(this.drpTestMethod);

                this.drpEquipmentName.DataValueField = "ConstValue";
                this.drpEquipmentName.DataTextField = "ConstText";
                this.drpEquipmentName.DataSource = BLL.ConstValue.drpConstItemList("EquipmentName");
                this.drpEquipmentName.DataBind();
                Funs.FineUIPleaseSelect(this.drpEquipmentName);

                this.drpEquipmentModel.DataValueField = "ConstValue";
                this.drpEquipmentModel.DataTextField = "ConstText";
                this.drpEquipmentModel.DataSource = BLL.ConstValue.drpConstItemList("EquipmentModel");
                this.drpEquipmentModel.DataBind();
                Funs.FineUIPleaseSelect(this.drpEquipmentModel);

                this.drpSensitivityTestBlock.DataValueField = "ConstValue";
                this.drpSensitivityTestBlock.DataTextField = "ConstText";
                this.drpSensitivityTestBlock.DataSource = BLL.ConstValue.drpConstItemList("SensitivityTestBlock");
                this.drpSensitivityTestBlock.DataBind();
                Funs.FineUIPleaseSelect(this.drpSensitivityTestBlock);

                this.drpMagneticPowderType.DataValueField = "ConstValue";
                this.drpMagneticPowderType.DataTextField = "ConstText";
                this.drpMagneticPowderType.DataSource = BLL.ConstValue.drpConstItemList("MagneticPowderType");
                this.drpMagneticPowderType.DataBind();
                Funs.FineUIPleaseSelect(this.drpMagneticPowderType);

                this.drpConcentration.DataValueField = "ConstValue";
                this.drpConcentration.DataTextField = "ConstText";
                this.drpConcentration.DataSource = BLL.ConstValue.drpConstItemList("Concentration");
                this.drpConcentration.DataBind();
                Funs.FineUIPleaseSelect(this.drpConcentration);

                // Only the raw parameter's presence is tested; the decoded copy replaces it before
                // splitting. Example: "iso1|DN100|ndt1|b1|3,5" gives ISO_ID "iso1", Specifications
                // "DN100", NDT_ID "ndt1", BatchId "b1" and jotIds {"3","5"}.
                this.ReportPrintId = Request.Params["reportPrintId"];
                if (!string.IsNullOrEmpty(ReportPrintId))
                {
                    this.ReportPrintId = System.Web.HttpUtility.UrlDecode(Request.Params["reportPrintId"]);
                    this.ISO_ID = this.ReportPrintId.Split('|')[0];
                    this.Specifications = this.ReportPrintId.Split('|')[1];
                    this.NDT_ID = this.ReportPrintId.Split('|')[2];
                    this.BatchId = this.ReportPrintId.Split('|')[3];
                    // Despite the name, these are joint numbers; the loop further down matches
                    // them against JOT_JointNo within the drawing.
                    string[] jotIds = this.ReportPrintId.Split('|')[4].Split(',');

                    var iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(ISO_ID);
                    var batch = BLL.HJGL_BO_BatchService.GetBatchById(BatchId);
                    // trust and hardTestReport are deferred LINQ queries, so each Count() or
                    // First() on them below runs the query again.
                    var trust = from x in Funs.DB.HJGL_CH_Trust
                                where x.BatchId == this.BatchId && x.CH_NDTMethod == NDT_ID
                                select x;
                    var hardTestReport = from x in Funs.DB.HJGL_CH_HardTestReport where x.ISO_ID == ISO_ID select x;

                    // The project is looked up only when the drawing exists; it supplies the code
                    // prefix for a new report number.
                    var project = iso != null ? BLL.Base_ProjectService.GetProjectByProjectId(iso.ProjectId) : null;


                    // Fixed defaults come first so that the lookups below, and finally a saved
                    // record, can overwrite them.
                    this.txtCH_TrustUnit.Text = "示例建设工程有限公司";
                    this.drpTestingTime.Text = "焊后";
                    if (iso != null)
                    {
                        this.txtIsoNo.Text = iso.ISO_IsoNo;
                        // This value is temporary: the joint-type loop further down writes
                        // txtIso_No again, even with an empty string when no joint type is found.
                        this.txtIso_No.Text = iso.ISO_IsoNo;
                        var unit = BLL.Base_UnitService.GetUnit(iso.BSU_ID);
                        if (unit != null)
                        {
                            this.txtContractUnit.Text = unit.UnitName;
                        }
                        // Selects the drawing's joints with this description that are in this
                        // batch and whose batch-detail NDT text contains NDT_ID. Only the first is
                        // used, to get the steel code. Contains is a substring test, so an id
                        // inside a longer NDT string also matches.
                        var newjoint = from x in Funs.DB.HJGL_PW_JointInfo
                                       join y in Funs.DB.HJGL_BO_BatchDetail
                                       on x.JOT_ID equals y.JOT_ID
                                       where x.ISO_ID == ISO_ID && x.JOT_JointDesc == Specifications && y.BatchId == BatchId && y.NDT.Contains(NDT_ID)
                                       select x;
                        var joint = newjoint.FirstOrDefault();
                        if (joint != null)
                        {
                            var steel = HJGL_MaterialService.GetSteelBySteID(joint.STE_ID);
                            if (steel != null)
                            {
                                this.txtSteelCode.Text = steel.STE_Code;
                            }
                        }

                        // When testing parameters exist for this description and the drawing's
                        // steel, the first match's TestingTime replaces the default testing time.
                        var testingPara = from x in Funs.DB.HJGL_WeldingManage_TestingParameters
                                          where x.WeldSpecification == Specifications
                                          && x.STE_ID == iso.STE_ID
                                          select x;
                        if (testingPara.Count() > 0)
                        {
                            this.drpTestingTime.Text = testingPara.First().TestingTime;
                        }
                    }

                    if (batch != null)
                    {
                        // The NDT rate name comes from the batch's NDTR_ID.
                        var NDTRate = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(batch.NDTR_ID);
                        if (NDTRate != null)
                        {
                            this.txtNDTR_Name.Text = NDTRate.NDTR_Name;
                        }
                    }

                    // Only the first trust for this batch and NDT method supplies the welding
                    // method, criteria and acceptance grade.
                    if (trust.Count() > 0)
                    {
                        var weldMethod = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(trust.First().CH_WeldMethod);
                        if (weldMethod != null)
                        {
                            this.txtWME_Name.Text = weldMethod.WME_Name;
                        }
                        this.txtCH_NDTCriteria.Text = trust.First().CH_NDTCriteria;
                        var newjoint = from x in Funs.DB.HJGL_PW_JointInfo
                                       join y in Funs.DB.HJGL_CH_TrustItem
                                       on x.JOT_ID equals y.JOT_ID
                                       where y.CH_TrustID == trust.First().CH_TrustID
                                       select x;
                        if (newjoint.Count() > 0)
                        {
                            var testing = BLL.HJGL_TestingService.GetTestingByTestingId(this.NDT_ID);
                            var jointType = BLL.HJGL_WeldService.GetJointTypeByID(newjoint.First().JOTY_ID);
                            // The grade is fixed to "Ⅰ" only for an MT or PT testing record on a
                            // joint whose type group is "1". Otherwise it is the qualified level
                            // of the first joint in the trust. Example: NDT_Code "MT" with
                            // JOTY_Group "2" takes the else branch.
                            if (testing != null && jointType != null && (testing.NDT_Code == "MT" || testing.NDT_Code == "PT") && jointType.JOTY_Group == "1")
                            {
                                this.txtCH_AcceptGrade.Text = "Ⅰ";
                            }
                            else
                            {
                                this.txtCH_AcceptGrade.Text = (from x in Funs.DB.HJGL_PW_JointInfo
                                                               join y in Funs.DB.HJGL_CH_TrustItem
                                                               on x.JOT_ID equals y.JOT_ID
                                                               where y.CH_TrustID == trust.First().CH_TrustID
                                                               select x.JOT_QualifiedLevel).FirstOrDefault();
                            }
                        }
                    }
                    // Equipment name and code come from the first hard-test report on the same
                    // drawing, not from this batch.
                    if (hardTestReport.Count() > 0)
                    {
                        var equipment = BLL.HJGL_EquipmentService.GetEquipmentById(hardTestReport.First().EquipmentId);
                        if (equipment != null)
                        {
                            this.drpEquipmentName.Text = equipment.EquipmentName;
                            this.drpEquipmentModel.Text = equipment.EquipmentCode;
                        }
                    }

                    // Second set of MT defaults. These run after the lookups, so only the saved
                    // record below can replace them.
                    this.txtSpecifications.Text = Specifications;
                    this.drpHotProessState.Text = "消应力";
                    this.drpTestMethod.Text = "连续磁轭法";
                    this.txtSurfaceState.Text = "机械打磨";
                    this.drpSensitivityTestBlock.Text = "A1:30/100";
                    this.txtCurrentType.Text = "交流电";
                    this.txtLiftingPower.Text = "≥45N";
                    this.txtMagnetizationTime.Text = "1-3s";
                    this.drpMagneticPowderType.Text = "黑磁膏";
                    this.drpConcentration.Text = "1.2-2.4mL/100mL";
                    this.txtImposingMethod.Text = "喷洒";

                    // Walks the requested joint numbers in order and keeps the name of the first
                    // joint type found. Numbers not on this drawing, or whose type has no name,
                    // are skipped. Example: for {"3","5"}, if joint 3 has no named type, joint 5's
                    // type name is used and the loop stops.
                    string jointType1 = string.Empty;
                    foreach (var jointNo in jotIds)
                    {
                        var jointId = (from x in Funs.DB.HJGL_PW_JointInfo where x.ISO_ID == ISO_ID && x.JOT_JointNo == jointNo select x.JOT_ID).FirstOrDefault();
                        if (jointId != null)
                        {
                            if (string.IsNullOrEmpty(jointType1))
                            {
                                var jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(jointId);
                                if (jointInfo != null)
                                {
                                    var jointTypeName = BLL.HJGL_WeldService.GetJointTypeByID(jointInfo.JOTY_ID);
                                    if (jointTypeName != null && !string.IsNullOrEmpty(jointTypeName.JOTY_Name))
                                    {
                                        jointType1 = jointTypeName.JOTY_Name;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // This joint type name is what btnSave_Click later stores as JotyName.
                    this.txtIso_No.Text = jointType1;

                    // The saved record is looked up with the four key parts plus STE_ID, STE_ID2
                    // and WME_ID from the request. BindGrid and btnSave_Click read the same three
                    // request values.
                    var reportPrint = BLL.HJGL_TestingReportPrintService.GetTestingReportPrint(this.ISO_ID, this.Specifications, this.NDT_ID, this.BatchId, Request.Params["STE_ID"], Request.Params["STE_ID2"], Request.Params["WME_ID"]);
                    if (reportPrint != null)
                    {
                        // Saved values override every default and lookup above. Keeping the id in
                        // ViewState makes the next save an update.
                        this.TestingReportPrintId = reportPrint.TestingReportPrintId;
                        this.txtMTReportCode.Text = reportPrint.ReportCode;
                        this.hdReportCode.Text = reportPrint.ReportCode;
                        this.txtSurfaceState.Text = reportPrint.MT_SurfaceState;
                        this.drpSensitivityTestBlock.Text = reportPrint.MT_SensitivityTestBlock;
                        this.txtCurrentType.Text = reportPrint.MT_CurrentType;
                        this.txtLiftingPower.Text = reportPrint.MT_LiftingPower;
                        this.txtMagnetizationTime.Text = reportPrint.MT_MagnetizationTime;
                        this.drpMagneticPowderType.Text = reportPrint.MT_MagneticPowderType;
                        this.drpConcentration.Text = reportPrint.MT_Concentration;
                        this.txtImposingMethod.Text = reportPrint.MT_ImposingMethod;
                        this.drpEquipmentName.Text = reportPrint.EquipmentName;
                        this.drpEquipmentModel.Text = reportPrint.EquipmentCode;
                        this.drpTestingTime.Text = reportPrint.TestingTime;
                        this.txtPrinter.Text = reportPrint.Printer;
                        this.txtPrintTime.Text = string.Format("{0:yyyy-MM-dd}", reportPrint.PrintTime);
                        // The print checkbox is ticked only when both the printer and the
                        // formatted print date are non-blank.
                        if (!string.IsNullOrEmpty(this.txtPrinter.Text.Trim()) && !string.IsNullOrEmpty(this.txtPrintTime.Text.Trim()))
                        {
                            this.cbIsPrint.Checked = true;
                        }
                        this.drpHotProessState.Text = reportPrint.HotProessState;
                        this.txtPoleSpacing.Text = reportPrint.PoleSpacing;
                    }
                    else if (iso != null)
                    {
                        // When there is no saved record, a stored procedure generates a new report
                        // code for the drawing's project, prefixed with the project's test
                        // engineering code and "-MT-". The hidden field keeps the code that
                        // btnSave_Click stores.
                        this.hdReportCode.Text = BLL.SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId3", "HJGL_CH_TestingReportPrint", "ReportCode", iso.ProjectId, project.TestEngineeringCode + "-MT-");
                        this.txtMTReportCode.Text = this.hdReportCode.Text;
                    }
                    // The grid is bound last, after the key parts it filters on have been set.
                    this.BindGrid();
                }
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
            // A new entity is built from the form on every save. The batch supplies only
            // ProjectId, which stays unset if the batch is not found.
            var BatchInfo = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
            Model.HJGL_CH_TestingReportPrint reportPrint = new Model.HJGL_CH_TestingReportPrint();
            reportPrint.ISO_ID = this.ISO_ID;
            if (BatchInfo != null)
            {
                reportPrint.ProjectId = BatchInfo.ProjectId;
            }
            reportPrint.Specifications = this.Specifications;
            reportPrint.NDT_ID = this.NDT_ID;
            reportPrint.BatchId = this.BatchId;
            reportPrint.JotyName = this.txtIso_No.Text;
            // The saved code is the hidden field's value set on load, not txtMTReportCode's text.
            reportPrint.ReportCode = this.hdReportCode.Text.Trim();
            reportPrint.ContractUnitId = this.txtContractUnit.Text.Trim();

            reportPrint.MT_SurfaceState = this.txtSurfaceState.Text.Trim();
            // The same pattern repeats for each dropdown below. When the selected value equals
            // Const._Null, the field is left unset. Otherwise the displayed text wins, because
            // load sets these dropdowns by Text; the selected value is used only when the text is
            // blank.
            if (this.drpSensitivityTestBlock.SelectedValue != Const._Null)
            {
                if (!string.IsNullOrEmpty(this.drpSensitivityTestBlock.Text.Trim()))
                {
                    reportPrint.MT_SensitivityTestBlock = this.drpSensitivityTestBlock.Text.Trim();
                }
                else
                {
                    reportPrint.MT_SensitivityTestBlock = this.drpSensitivityTestBlock.SelectedValue;
                }

            }
            reportPrint.MT_CurrentType = this.txtCurrentType.Text.Trim();
            reportPrint.MT_LiftingPower = this.txtLiftingPower.Text.Trim();
            reportPrint.MT_MagnetizationTime = this.txtMagnetizationTime.Text.Trim();
            if (this.drpMagneticPowderType.SelectedValue != Const._Null)
            {
                if (!string.IsNullOrEmpty(this.drpMagneticPowderType.Text.Trim()))
                {
                    reportPrint.MT_MagneticPowderType = this.drpMagneticPowderType.Text.Trim();
                }
                else
                {
                    reportPrint.MT_MagneticPowderType = this.drpMagneticPowderType.SelectedValue;
                }
            }
            if (this.drpConcentration.SelectedValue != Const._Null)
            {
                if (!string.IsNullOrEmpty(this.drpConcentration.Text.Trim()))
                {
                    reportPrint.MT_Concentration = this.drpConcentration.Text.Trim();
                }
                else
                {
                    reportPrint.MT_Concentration = this.drpConcentration.SelectedValue;
                }
            }
            reportPrint.MT_ImposingMethod = this.txtImposingMethod.Text.Trim();
            if (this.drpTestMethod.SelectedValue != Const._Null)
            {
                if (!string.IsNullOrEmpty(this.drpTestMethod.Text.Trim()))
                {
                    reportPrint.MT_TestMethod = this.drpTestMethod.Text.Trim();
                }
                else
                {
                    reportPrint.MT_TestMethod = this.drpTestMethod.SelectedValue;
                }
            }
            if (this.drpTestingTime.SelectedValue != Const._Null)
            {
                if (!string.IsNullOrEmpty(this.drpTestingTime.Text.Trim()))
                {
                    reportPrint.TestingTime = this.drpTestingTime.Text.Trim();
                }
                else
                {
                    reportPrint.TestingTime = this.drpTestingTime.SelectedValue;
                }
            }
            if (this.drpEquipmentName.SelectedValue != Const._Null)
            {
                if (!string.IsNullOrEmpty(this.drpEquipmentName.Text.Trim()))
                {
                    reportPrint.EquipmentName = this.drpEquipmentName.Text.Trim();
                }
                else
                {
                    reportPrint.EquipmentName = this.drpEquipmentName.SelectedValue;
                }

            }
            if (this.drpEquipmentModel.SelectedValue != Const._Null)
            {
                if (!string.IsNullOrEmpty(this.drpEquipmentModel.Text.Trim()))
                {
                    reportPrint.EquipmentCode = this.drpEquipmentModel.Text.Trim();
                }
                else
                {
                    reportPrint.EquipmentCode = this.drpEquipmentModel.SelectedValue;
                }
            }
            // Unchecking cbIsPrint blanks these two fields, so the printer is saved empty and the
            // date is parsed from an empty string by Funs.GetNewDateTime.
            reportPrint.Printer = this.txtPrinter.Text.Trim();
            reportPrint.PrintTime = Funs.GetNewDateTime(this.txtPrintTime.Text.Trim());
            if (this.drpHotProessState.SelectedValue != Const._Null)
            {
                if (!string.IsNullOrEmpty(this.drpHotProessState.Text.Trim()))
                {
                    reportPrint.HotProessState = this.drpHotProessState.Text.Trim();
                }
                else
                {
                    reportPrint.HotProessState = this.drpHotProessState.SelectedValue;
                }
            }
            reportPrint.PoleSpacing = this.txtPoleSpacing.Text.Trim();

            // These three come from the request, not ViewState; on load the same request values
            // went to GetTestingReportPrint and BindGrid.
            reportPrint.STE_ID = Request.Params["STE_ID"];
            reportPrint.STE_ID2 = Request.Params["STE_ID2"];
            reportPrint.WME_ID = Request.Params["WME_ID"];
            // An empty id means no record was found on load and none has been saved yet. A new id
            // is generated and kept in ViewState, so a second click on this page updates the row
            // instead of inserting another. Type is set to "MT" only here.
            if (string.IsNullOrEmpty(this.TestingReportPrintId))
            {
                reportPrint.Type = "MT";
                this.TestingReportPrintId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_TestingReportPrint));
                reportPrint.TestingReportPrintId = this.TestingReportPrintId;
                BLL.HJGL_TestingReportPrintService.AddTestingReportPrint(reportPrint);
                BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId , this.CurrUser.UserId, "添加磁粉检测报告");
            }
            else
            {
                reportPrint.TestingReportPrintId = this.TestingReportPrintId;
                BLL.HJGL_TestingReportPrintService.UpdateTestingReportPrint(reportPrint);
                BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId , this.CurrUser.UserId, "修改磁粉检测报告");
            }

            // After the notice, a startup script hides the hosting window.
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHideReference());
        }
        #endregion

        #region 绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // When @STE_ID2 is an empty string, any second steel matches. A joint number gets a
            // "K" suffix when its batch detail PointType is '2'. Batch detail is joined on JOT_ID
            // and the trust's batch, so a joint that appears in several batches gives one row.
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
            // Parameters are matched to the SQL by name. STE_ID, STE_ID2 and WME_ID are taken from
            // the request on every call, including paging and sorting postbacks.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ISO_ID", this.ISO_ID));
            listStr.Add(new SqlParameter("@JOT_JointDesc", this.Specifications));
            listStr.Add(new SqlParameter("@NDT", this.NDT_ID));
            listStr.Add(new SqlParameter("@BatchId", this.BatchId));
            listStr.Add(new SqlParameter("@STE_ID", Request.Params["STE_ID"]));
            listStr.Add(new SqlParameter("@STE_ID2", Request.Params["STE_ID2"]));
            listStr.Add(new SqlParameter("@WME_ID", Request.Params["WME_ID"]));

            SqlParameter[] parameter = listStr.ToArray();
            var table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the unfiltered row total. It is set before the filter and paging
            // helpers reduce the table to the current page's rows.
            Grid1.RecordCount = table.Rows.Count;
            table = GetFilteredTable(Grid1.FilteredData, table);
            var tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        /// <summary>
        /// 分页选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Each page change reruns the full query and pages the fresh table instead of reusing
            // a cached one.
            this.BindGrid();
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also just rebinds; no sort field is read here.
            this.BindGrid();
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is parsed from the selected value with Convert.ToInt32 and takes effect
            // in the rebind that follows.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Unchecking clears the printer and print time. Checking leaves both fields as they
            // are for the user to fill.
            if (!this.cbIsPrint.Checked)
            {
                this.txtPrinter.Text = string.Empty;
                this.txtPrintTime.Text = string.Empty;
            }
        }
    }
}
