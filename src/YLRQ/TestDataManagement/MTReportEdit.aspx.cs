/*
 * Builds and saves a magnetic particle (MT) test report for one weld, and lists that weld's
 * quality ratings. On first load, Page_Load splits the '|'-separated reportPrintId query value
 * into IDs kept in ViewState. It fills the form from the commission, weld, steel, test method and
 * weld method records and applies fixed defaults. If a matching PV_CH_TestingReportPrint row
 * exists, its saved values replace the defaults; otherwise a new report code is made.
 * btnSave_Click writes the form back, inserting or updating according to whether
 * TestingReportPrintId is set. BindGrid reloads the rating grid with the same IDs and the STE_ID,
 * STE_ID2 and WME_ID query values whenever the grid pages, sorts or changes page size.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using FineUIPro;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class MTReportEdit : PageBase
    {
        /// <summary>
        /// 磁粉报告表主键
        /// </summary>
        private string TestingReportPrintId
        {
            // Stays null until Page_Load finds a saved report or btnSave_Click inserts one.
            // btnSave_Click uses null to mean insert and any value to mean update, so setting it
            // after the first insert makes a second save on the same page update that row.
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
        /// 无损检测打印ID
        /// </summary>
        private string ReportPrintId
        {
            // Holds the URL-decoded reportPrintId query value unchanged. Page_Load reads five
            // '|'-separated parts from it, so it needs at least five.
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
        /// 技术规格书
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
        /// 检测方法
        /// </summary>
        private string NDT_ID
        {
            // These IDs live in ViewState, not in fields. They therefore survive postbacks, and
            // btnSave_Click and every BindGrid call after the first request can still read the
            // values Page_Load took from the query string.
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
        /// 委托单ID
        /// </summary>
        private string EntrustId
        {
            get
            {
                return (string)ViewState["EntrustId"];
            }
            set
            {
                ViewState["EntrustId"] = value;
            }
        }
     
        /// <summary>
        /// 焊接信息ID
        /// </summary>
        private string WeldingId
        {
            get
            {
                return (string)ViewState["WeldingId"];
            }
            set
            {
                ViewState["WeldingId"] = value;
            }
        }

        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Dropdowns and form values are set only on the first request. On postbacks the
            // controls keep what the user entered, and the IDs come back from ViewState.
            if (!IsPostBack)
            {
                ///试验时机
                this.drpTestingTime.DataValueField = "ConstValue";
                // Each dropdown follows the same pattern: ConstValue and ConstText pairs from
                // BLL.ConstValue.drpConstItemList for one named group, bound and then passed to
                // BLL.Funs.FineUIPleaseSelect.
                this.drpTestingTime.DataTextField = "ConstText";
                this.drpTestingTime.DataSource = BLL.ConstValue.drpConstItemList("TestingTime");
                this.drpTestingTime.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpTestingTime);
                ///热处理状态
                this.drpHotProessState.DataValueField = "ConstValue";
                this.drpHotProessState.DataTextField = "ConstText";
                this.drpHotProessState.DataSource = BLL.ConstValue.drpConstItemList("HotProessState");
                this.drpHotProessState.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpHotProessState);
                ///磁化方法
                this.drpTestMethod.DataValueField = "ConstValue";
                this.drpTestMethod.DataTextField = "ConstText";
                this.drpTestMethod.DataSource = BLL.ConstValue.drpConstItemList("TestMethod");
                this.drpTestMethod.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpTestMethod);
                ///磁记仪名称
                this.drpEquipmentName.DataValueField = "ConstValue";
                this.drpEquipmentName.DataTextField = "ConstText";
                this.drpEquipmentName.DataSource = BLL.ConstValue.drpConstItemList("EquipmentName");
                this.drpEquipmentName.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpEquipmentName);
                ///磁记仪型号
                this.drpEquipmentModel.DataValueField = "ConstValue";
                this.drpEquipmentModel.DataTextField = "ConstText";
                this.drpEquipmentModel.DataSource = BLL.ConstValue.drpConstItemList("EquipmentModel");
                this.drpEquipmentModel.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpEquipmentModel);
                ///灵敏度试块
                this.drpSensitivityTestBlock.DataValueField = "ConstValue";
                this.drpSensitivityTestBlock.DataTextField = "ConstText";
                this.drpSensitivityTestBlock.DataSource = BLL.ConstValue.drpConstItemList("SensitivityTestBlock");
                this.drpSensitivityTestBlock.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpSensitivityTestBlock);
                ///磁粉类别
                this.drpMagneticPowderType.DataValueField = "ConstValue";
                this.drpMagneticPowderType.DataTextField = "ConstText";
                this.drpMagneticPowderType.DataSource = BLL.ConstValue.drpConstItemList("MagneticPowderType");
                this.drpMagneticPowderType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpMagneticPowderType);
                ///喷洒浓度
                this.drpConcentration.DataValueField = "ConstValue";
                this.drpConcentration.DataTextField = "ConstText";
                this.drpConcentration.DataSource = BLL.ConstValue.drpConstItemList("Concentration");
                this.drpConcentration.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpConcentration);


                // Nothing below runs when the parameter is missing or empty, so the form keeps
                // only the bound dropdown lists and the grid is never bound.
                this.ReportPrintId = System.Web.HttpUtility.UrlDecode(Request.Params["reportPrintId"]);
                if (!string.IsNullOrEmpty(ReportPrintId))
                {
                    // 第一次取出IDs查询字符串参数 (例如："1|2|3|4|5")
                    this.WeldingId = this.ReportPrintId.Split('|')[0]; ;
                    this.Specifications = this.ReportPrintId.Split('|')[1];
                    this.NDT_ID = this.ReportPrintId.Split('|')[2];
                    this.EntrustId = this.ReportPrintId.Split('|')[3];
                    string Area = this.ReportPrintId.Split('|')[4];

                    ////工程名称、委托编号
                    Model.PV_EntrustRecord trust = BLL.Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == EntrustId);
                    Model.Base_Project proj = BLL.Funs.DB.Base_Project.FirstOrDefault(s => s.ProjectId == trust.ProjectId);
                    Model.PV_WeldInformation joint = BLL.Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == WeldingId);
                    // Fixed default texts for the two unit boxes. When a saved report is found,
                    // txtContractUnit is overwritten with its ContractUnitId.
                    this.txtCH_TrustUnit.Text = "样例检测部";
                    this.txtContractUnit.Text = "示范安装集团";
                    if (joint != null)
                    {
                        // Both boxes show the weld code. txtIso_No is the one saved as JotyName.
                        this.txtWeldingCode.Text = joint.WeldingCode;
                        this.txtIso_No.Text = joint.WeldingCode;
                        // Only the first material (TextureMaterial1) is looked up in the steel
                        // table to show its code.
                        Model.HJGL_BS_Steel stee1 = BLL.Funs.DB.HJGL_BS_Steel.FirstOrDefault(s => s.STE_ID == joint.TextureMaterial1);
                        if (stee1 != null)
                        {
                            this.txtSteelCode.Text = stee1.STE_Code;
                        }
                        // The test method fields are filled only when the weld record was found,
                        // because this lookup sits inside the joint check.
                        Model.PV_TestMethod method = BLL.Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == this.NDT_ID);
                        if (method != null)
                        {
                            this.txtNDTR_Name.Text = method.Ndt_NdtName;
                            this.txtCH_NDTCriteria.Text = method.Ndt_TestStandardCode;
                            this.txtCH_AcceptGrade.Text = method.Ndt_Level;
                        }

                        // The weld method comes from the WME_ID query parameter, not from the weld
                        // record.
                        Model.HJGL_BS_WeldMethod wme = BLL.Funs.DB.HJGL_BS_WeldMethod.FirstOrDefault(p => p.WME_ID == Request.Params["WME_ID"]);
                        if (wme != null)
                        {
                            this.txtWME_Name.Text = wme.WME_Name;
                        }
                    }
                    // Fixed defaults for a new report. The saved-record branch below replaces most
                    // of them. Equipment name and model, and pole spacing, get no default here.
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
                    this.drpTestingTime.Text = "焊后";

                    // A saved report matches only when specification, test method and commission
                    // agree with the split IDs. STE_ID, STE_ID2 and WME_ID must also agree with
                    // the query string, which are the same values btnSave_Click writes.
                    Model.PV_CH_TestingReportPrint mt = BLL.Funs.DB.PV_CH_TestingReportPrint.FirstOrDefault(s => (s.Specifications == this.Specifications) && (s.NdtId == this.NDT_ID) && (s.EntrustId == this.EntrustId)
                        && s.STE_ID == Request.Params["STE_ID"] && s.STE_ID2 == Request.Params["STE_ID2"] && s.WME_ID == Request.Params["WME_ID"]);
                    // 更新数据
                    if (mt != null)
                    {
                        // 承检单位
                        this.txtContractUnit.Text = mt.ContractUnitId;
                        ///ID
                        this.TestingReportPrintId = mt.TestingReportPrintId;
                        this.hdReportCode.Text = mt.ReportCode;
                        // The stored code starts with "MT-", so dropping the first three
                        // characters shows the rest. For example "MT-X-001" shows as "X-001".
                        // Codes of three characters or fewer are shown unchanged.
                        if (!string.IsNullOrEmpty(mt.ReportCode) && mt.ReportCode.Length > 3)
                        {
                            this.txtMTReportCode.Text = mt.ReportCode.Substring(3);
                        }
                        else
                        {
                            this.txtMTReportCode.Text = mt.ReportCode;
                        }
                        this.hdReportCode.Text = mt.ReportCode;

                        // 表面状态
                        this.txtSurfaceState.Text = mt.MT_SurfaceState;

                        // 灵敏度试块
                        this.drpSensitivityTestBlock.Text = mt.MT_SensitivityTestBlock;

                        // 电流种类
                        this.txtCurrentType.Text = mt.MT_CurrentType;

                        // 提升力
                        this.txtLiftingPower.Text = mt.MT_LiftingPower;

                        // 磁化时间
                        this.txtMagnetizationTime.Text = mt.MT_MagnetizationTime;

                        // 磁粉类别
                        this.drpMagneticPowderType.Text = mt.MT_MagneticPowderType;

                        // 喷洒浓度
                        this.drpConcentration.Text = mt.MT_Concentration;

                        // 施加方法
                        this.txtImposingMethod.Text = mt.MT_ImposingMethod;

                        this.drpEquipmentName.Text = mt.EquipmentName;
                        this.drpEquipmentModel.Text = mt.EquipmentCode;
                        this.drpTestingTime.Text = mt.TestingTime;

                        this.txtPrinter.Text = mt.Printer;
                        // The date is shown as yyyy-MM-dd, which matches the text btnSave_Click
                        // parses back through BLL.Funs.GetNewDateTime.
                        this.txtPrintTime.Text = string.Format("{0:yyyy-MM-dd}", mt.PrintTime);
                        // The print checkbox is ticked only when both the printer and the print
                        // date are non-blank.
                        if (!string.IsNullOrEmpty(txtPrinter.Text.Trim()) && !string.IsNullOrEmpty(txtPrintTime.Text.Trim()))
                        {
                            cbIsPrint.Checked = true;
                        }

                        this.drpHotProessState.Text = mt.HotProessState;
                        this.txtPoleSpacing.Text = mt.PoleSpacing;
                    }
                    else
                    {
                        //生成报告编号
                        this.hdReportCode.Text = BLL.SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId3", "PV_CH_TestingReportPrint", "ReportCode", proj.ProjectId, "MT-" + proj.TestEngineeringCode + "-");
                        // The visible box drops the three-character "MT-" prefix, in the same way
                        // as the saved-record branch.
                        this.txtMTReportCode.Text = this.hdReportCode.Text.Substring(3);
                    }
                    // The grid is bound only after the IDs are stored, since its query parameters
                    // read them.
                    this.BindGrid();
                }
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Used only to copy ProjectId. If the commission is not found, ProjectId is left as it
            // was.
            Model.PV_EntrustRecord entrustRecord = BLL.Funs.DB.PV_EntrustRecord.FirstOrDefault(s => s.Id == EntrustId);
            Model.PV_CH_TestingReportPrint testing = new Model.PV_CH_TestingReportPrint();
            // When TestingReportPrintId is set, the loaded row replaces this new object. This
            // WeldingId assignment therefore reaches only newly inserted rows.
            testing.WeldingId = this.WeldingId;
            if (!string.IsNullOrEmpty(this.TestingReportPrintId))
            {
                testing = BLL.Funs.DB.PV_CH_TestingReportPrint.FirstOrDefault(s => s.TestingReportPrintId == TestingReportPrintId);
            }
            if (entrustRecord != null)
            {
                testing.ProjectId = entrustRecord.ProjectId;
            }
            testing.Specifications = this.Specifications;
            testing.JotyName = this.txtIso_No.Text;
            testing.NdtId = this.NDT_ID;
            testing.EntrustId = this.EntrustId;
            testing.JotyName = this.txtIso_No.Text;
            // The saved code comes from the hidden field, which holds the full code with its "MT-"
            // prefix, not from the shortened text in txtMTReportCode.
            testing.ReportCode = this.hdReportCode.Text.Trim();
            testing.ContractUnitId = this.txtContractUnit.Text.Trim();
            testing.MT_SurfaceState = this.txtSurfaceState.Text.Trim(); // 表面状态
            // Every dropdown below follows one rule. A SelectedValue of "null" leaves the field
            // untouched, so an existing row keeps its old value. Otherwise the displayed Text is
            // preferred, which keeps free text such as the defaults set in Page_Load, and
            // SelectedValue is used only when Text is blank.
            if (this.drpSensitivityTestBlock.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpSensitivityTestBlock.Text.Trim()))
                {
                    testing.MT_SensitivityTestBlock = this.drpSensitivityTestBlock.Text.Trim();
                }
                else
                {
                    testing.MT_SensitivityTestBlock = this.drpSensitivityTestBlock.SelectedValue;
                }
            }
            testing.MT_CurrentType = this.txtCurrentType.Text.Trim(); // 电流种类
            testing.MT_LiftingPower = this.txtLiftingPower.Text.Trim(); // 提升力
            testing.MT_MagnetizationTime = this.txtMagnetizationTime.Text.Trim(); // 磁化时间
            if (this.drpMagneticPowderType.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpMagneticPowderType.Text.Trim()))
                {
                    testing.MT_MagneticPowderType = this.drpMagneticPowderType.Text.Trim();
                }
                else
                {
                    testing.MT_MagneticPowderType = this.drpMagneticPowderType.SelectedValue;
                }
            }
            if (this.drpConcentration.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpConcentration.Text.Trim()))
                {
                    testing.MT_Concentration = this.drpConcentration.Text.Trim();
                }
                else
                {
                    testing.MT_Concentration = this.drpConcentration.SelectedValue;
                }
            }
            testing.MT_ImposingMethod = this.txtImposingMethod.Text.Trim(); // 施加方法
            if (this.drpTestMethod.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTestMethod.Text.Trim()))
                {
                    testing.MT_TestMethod = this.drpTestMethod.Text.Trim();
                }
                else
                {
                    testing.MT_TestMethod = this.drpTestMethod.SelectedValue;
                }
            }
            if (this.drpTestingTime.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTestingTime.Text.Trim()))
                {
                    testing.TestingTime = this.drpTestingTime.Text.Trim();
                }
                else
                {
                    testing.TestingTime = this.drpTestingTime.SelectedValue;
                }
            }
            if (this.drpEquipmentName.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpEquipmentName.Text.Trim()))
                {
                    testing.EquipmentName = this.drpEquipmentName.Text.Trim();
                }
                else
                {
                    testing.EquipmentName = this.drpEquipmentName.SelectedValue;
                }
            }
            if (this.drpEquipmentModel.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpEquipmentModel.Text.Trim()))
                {
                    testing.EquipmentCode = this.drpEquipmentModel.Text.Trim();
                }
                else
                {
                    testing.EquipmentCode = this.drpEquipmentModel.SelectedValue;
                }
            }
            testing.Printer = this.txtPrinter.Text.Trim(); // 探伤人员

            // The date picker text is converted by BLL.Funs.GetNewDateTime.
            // cbIsPrint_CheckedChanged empties that text when printing is unticked.
            testing.PrintTime = BLL.Funs.GetNewDateTime(this.txtPrintTime.Text.Trim());
            if (this.drpHotProessState.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpHotProessState.Text.Trim()))
                {
                    testing.HotProessState = this.drpHotProessState.Text.Trim();
                }
                else
                {
                    testing.HotProessState = this.drpHotProessState.SelectedValue;
                }
            }
            testing.PoleSpacing = this.txtPoleSpacing.Text.Trim();
            // These three query values are the extra match keys Page_Load uses to find this row
            // again. They must be written so a later load of the same URL reopens this report.
            testing.STE_ID = Request.Params["STE_ID"];
            testing.STE_ID2 = Request.Params["STE_ID2"];
            testing.WME_ID = Request.Params["WME_ID"];
            // Insert path: the row gets Type "MT" and a new ID from BLL.SQLHelper.GetNewID. The ID
            // is kept in ViewState so the next click updates instead of inserting again.
            if (string.IsNullOrEmpty(this.TestingReportPrintId))      //新增
            {
                testing.Type = "MT";
                this.TestingReportPrintId = BLL.SQLHelper.GetNewID(typeof(Model.PV_CH_TestingReportPrint));
                testing.TestingReportPrintId = this.TestingReportPrintId;
                BLL.Funs.DB.PV_CH_TestingReportPrint.InsertOnSubmit(testing);
            }
            // For the update path, nothing calls InsertOnSubmit or Attach. The edits reach the
            // database only through the change tracking of the BLL.Funs.DB context that loaded the
            // row.
            BLL.Funs.DB.SubmitChanges();

            ShowNotify("提交成功！", MessageBoxIcon.Success);

            // After the notice, the script hides the window that hosts this page.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideReference());
        }

        #endregion

        #region 绑定Grid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // WED_Code joins the backing welder codes and the cover welder codes with a comma, for
            // example "W01,W02" + "," + "W03". STUFF removes the leading comma that FOR XML PATH
            // leaves on each list. If either list finds no welders, its part is left out together
            // with its comma, so the other list is still shown.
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
            // The parameters bind the ViewState IDs and the query values. Specifications is
            // matched against JointDesc, and an empty STE_ID2 matches any second material because
            // of the "or @STE_ID2=''" clause.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@WeldingId", this.WeldingId));
            listStr.Add(new SqlParameter("@JointDesc", this.Specifications));
            listStr.Add(new SqlParameter("@STE_ID", Request.Params["STE_ID"]));
            listStr.Add(new SqlParameter("@STE_ID2", Request.Params["STE_ID2"]));
            listStr.Add(new SqlParameter("@WME_ID", Request.Params["WME_ID"]));
            listStr.Add(new SqlParameter("@NDT", this.NDT_ID));
            listStr.Add(new SqlParameter("@EntrustId", this.EntrustId));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full query result, before GetFilteredTable applies
            // Grid1.FilteredData. The pager total therefore counts unfiltered rows.
            Grid1.RecordCount = table.Rows.Count;
            table = this.GetFilteredTable(Grid1.FilteredData, table);
            // GetPagedDataTable cuts the filtered table down to the rows for Grid1's current page,
            // and only those rows are bound.
            DataTable source = this.GetPagedDataTable(Grid1, table);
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
            // Paging re-runs the whole query. BindGrid then takes the new page index from Grid1.
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also re-runs the query. BindGrid passes no sort to the SQL, so any ordering
            // comes from the paging helper.
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size is set before rebinding so that GetPagedDataTable uses the new size.
            // The list values must be whole numbers for Convert.ToInt32.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 打印信息清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Unticking clears the printer and the date. The next save then writes an empty
            // printer and whatever GetNewDateTime returns for empty text. Ticking the box changes
            // nothing.
            if (!cbIsPrint.Checked)
            {
                this.txtPrinter.Text = string.Empty;
                this.txtPrintTime.Text = string.Empty;
            }
        }
    }
}
