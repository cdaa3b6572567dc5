/*
 * Backs an edit dialog for a penetrant-testing (PT) inspection report. On the first request it
 * reads a '|'-separated key from the query string and prefills the form from weld, steel,
 * test-method and welding-method records. It then overlays any report already saved under the same
 * six keys. Identifiers parsed at load are kept in ViewState so that later postbacks, such as
 * save, paging and sorting, still see them. Saving either updates the loaded report row or inserts
 * a new one typed "PT", then closes the window, while a grid lists quality-rating rows for the
 * same weld, materials, method, NDT and entrust.
 */
using AspNet = System.Web.UI;
using BLL;
using FineUIPro;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class PTReportEdit : PageBase
    {
        #region 定义项

        /// <summary>
        /// Primary key of the saved report row. It stays empty until Page_Load finds a matching
        /// record or the first save inserts one, and btnSave_Click uses its presence to choose
        /// update over insert. It lives in ViewState because Page_Load fills these values only on
        /// the first request.
        /// </summary>
        private string TestingReportPrintId
        {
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
        /// 报告单Id
        /// </summary>
        private string ReportPrintId
        {
            // Raw decoded query value, expected to hold at least five '|'-separated parts;
            // Page_Load splits it into the properties below.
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
        /// 规格型号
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
        /// NDT_ID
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
        /// 委托申请单Id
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
        /// 焊口Id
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
        #endregion

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 

        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below runs only on the first request. Postbacks rely on ViewState and the
            // controls' posted state, so rebinding here on every request would reset the user's
            // edits.
            if (!IsPostBack)
            {
                // 绑定检测时机
                this.drpTestingTime.DataValueField = "ConstValue";
                this.drpTestingTime.DataTextField = "ConstText";
                this.drpTestingTime.DataSource = BLL.ConstValue.drpConstItemList("TestingTime");
                this.drpTestingTime.DataBind();
                BLL.Funs.FineUIPleaseSelect(drpTestingTime);

                // 绑定表热处理状态
                this.drpHotProessState.DataValueField = "ConstValue";
                this.drpHotProessState.DataTextField = "ConstText";
                this.drpHotProessState.DataSource = BLL.ConstValue.drpConstItemList("HotProessState");
                this.drpHotProessState.DataBind();
                BLL.Funs.FineUIPleaseSelect(drpHotProessState);

                this.ReportPrintId = HttpUtility.UrlDecode(Request.Params["reportPrintId"]);
                if (!string.IsNullOrEmpty(ReportPrintId))
                {
                    // Example: "W1|DN50|N3|E7|J" gives WeldingId W1, Specifications DN50, NDT_ID
                    // N3 and EntrustId E7. A value with fewer than five parts makes one of these
                    // indexings throw IndexOutOfRangeException.
                    this.WeldingId = ReportPrintId.Split('|')[0];
                    this.Specifications = ReportPrintId.Split('|')[1];
                    this.NDT_ID = ReportPrintId.Split('|')[2];
                    this.EntrustId = ReportPrintId.Split('|')[3];
                    string JointInfo = ReportPrintId.Split('|')[4];

                    // 绑定报告单初始信息
                    var entrust = Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == this.EntrustId);
                    var projectInfo = Funs.DB.Base_Project.FirstOrDefault(s => s.ProjectId == entrust.ProjectId);
                    var jointInfo = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == this.WeldingId);

                    // Trust unit and contract unit start as fixed text; the contract unit is
                    // replaced by a saved report's value in the edit branch below.
                    this.txtCH_TrustUnit.Text = "北岸分部";
                    this.txtContractUnit.Text = "远航建设集团";
                    if (jointInfo != null)
                    {
                        this.txtWeldingCode.Text = jointInfo.WeldingCode;
                        // The ISO number box is filled with the weld code too, and the save writes
                        // that box to JotyName.
                        this.txtIso_No.Text = jointInfo.WeldingCode;

                        // Only the first material, TextureMaterial1, supplies the displayed steel
                        // code.
                        var steel = Funs.DB.HJGL_BS_Steel.FirstOrDefault(s => s.STE_ID == jointInfo.TextureMaterial1);
                        if (steel != null)
                        {
                            this.txtSteelCode.Text = steel.STE_Code;
                        }

                        var testMenod = Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == this.NDT_ID);
                        if (testMenod != null)
                        {
                            this.txtNDTR_Name.Text = testMenod.Ndt_NdtName;
                            this.txtCH_NDTCriteria.Text = testMenod.Ndt_TestStandardCode;
                            this.txtCH_AcceptGrade.Text = testMenod.Ndt_Level;
                        }

                        // The welding method is looked up by the WME_ID query parameter, not from
                        // the weld record; the same parameter is used by the saved-report lookup,
                        // the save and the grid query.
                        var jointWME = Funs.DB.HJGL_BS_WeldMethod.FirstOrDefault(p => p.WME_ID == Request.Params["WME_ID"]);
                        if (jointWME != null)
                        {
                            txtWME_Name.Text = jointWME.WME_Name;
                        }
                    }
                    // These fixed PT defaults apply to every new report; a matching saved report
                    // overwrites most of them in the edit branch below. The test method is never
                    // reloaded from the record.
                    this.txtTestMethod.Text = "ⅡC-d";
                    this.txtSpecifications.Text = Specifications;
                    this.drpHotProessState.Text = "消应力";
                    this.txtPenetrantGrade.Text = "DPT-5A";
                    this.txtCleaningGrade.Text = "DPT-5A";
                    this.txtImagingGrade.Text = "DPT-5A";
                    this.txtImposingMethod.Text = "喷洒";
                    this.txtObservationMethod.Text = "目视";
                    this.txtSensitivityTestBlock.Text = "C级";
                    this.txtTestBlock.Text = "B型";
                    this.txtSurfaceState.Text = "机械打磨";
                    this.drpTestingTime.Text = "焊后";
                    // These three start as spaces plus a unit, and the save trims them. An
                    // untouched field therefore stores just the unit, e.g. "               ℃" is
                    // saved as "℃".
                    this.txtOsmoticTemperature.Text = "               ℃";
                    this.txtPermeationTime.Text = "               min";
                    this.txtImagingTime.Text = "               min";

                    // 修改
                    var printInfo = Funs.DB.PV_CH_TestingReportPrint.FirstOrDefault(s => s.Specifications == Specifications && s.NdtId == this.NDT_ID && s.EntrustId == this.EntrustId && s.STE_ID == Request.Params["STE_ID"] && s.STE_ID2 == Request.Params["STE_ID2"] && s.WME_ID == Request.Params["WME_ID"]);
                    // A match needs all six values equal, including STE_ID, STE_ID2 and WME_ID
                    // from the query string. The same specification under another material pair or
                    // welding method therefore gets its own report.
                    if (printInfo != null)
                    {
                        this.txtContractUnit.Text = printInfo.ContractUnitId;
                        this.TestingReportPrintId = printInfo.TestingReportPrintId;
                        // A stored code carries a three-character prefix, which the new-code
                        // branch builds from "PT-", and the visible box drops it: "PT-ABC-0001"
                        // shows "ABC-0001". Codes of three characters or fewer, empty codes and
                        // null codes are shown as stored.
                        if (!string.IsNullOrEmpty(printInfo.ReportCode) && printInfo.ReportCode.Length > 3)
                        {
                            this.txtPTReportCode.Text = printInfo.ReportCode.Substring(3);
                        }
                        else
                        {
                            this.txtPTReportCode.Text = printInfo.ReportCode;
                        }
                        // The full code is kept in the hidden field, and that is what
                        // btnSave_Click writes back, not the visible box.
                        this.hdReportCode.Text = printInfo.ReportCode;
                        this.txtSurfaceState.Text = printInfo.PT_SurfaceState;
                        this.txtPenetrantGrade.Text = printInfo.PT_PenetrantGrade;
                        this.txtCleaningGrade.Text = printInfo.PT_CleaningGrade;
                        this.txtImagingGrade.Text = printInfo.PT_ImagingGrade;
                        this.txtOsmoticTemperature.Text = printInfo.PT_OsmoticTemperature;
                        this.txtImposingMethod.Text = printInfo.PT_ImposingMethod;
                        this.txtObservationMethod.Text = printInfo.PT_ObservationMethod;
                        this.txtSensitivityTestBlock.Text = printInfo.PT_SensitivityTestBlock;
                        this.txtTestBlock.Text = printInfo.TestBlock;
                        this.txtPermeationTime.Text = printInfo.PT_PermeationTime;
                        this.txtImagingTime.Text = printInfo.PT_ImagingTime;
                        this.drpTestingTime.Text = printInfo.TestingTime;
                        this.txtPrinter.Text = printInfo.Printer;
                        // A null PrintTime formats to an empty string, which leaves the print
                        // checkbox unchecked below.
                        this.txtPrintTime.Text = string.Format("{0:yyyy-MM-dd}", printInfo.PrintTime);

                        // The checkbox is ticked only when both printer and print date are
                        // present.
                        if (!string.IsNullOrEmpty(this.txtPrinter.Text.Trim()) && !string.IsNullOrEmpty(this.txtPrintTime.Text.Trim()))
                        {
                            this.cbIsPrint.Checked = true;
                        }

                        this.drpHotProessState.Text = printInfo.HotProessState;
                    }
                    else
                    {
                        // New reports get a code generated by the stored procedure, scoped to the
                        // project and prefixed with "PT-", the project's TestEngineeringCode and a
                        // dash. Substring(3) then strips the "PT-" for display, while the hidden
                        // field keeps the full code for saving.
                        this.hdReportCode.Text = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId3", "PV_CH_TestingReportPrint", "ReportCode", projectInfo.ProjectId, "PT-" + projectInfo.TestEngineeringCode + "-");
                        this.txtPTReportCode.Text = this.hdReportCode.Text.Substring(3);
                        this.txtContractUnit.Text = "远航建设集团";
                    }

                    // The grid is bound once here; paging, sorting and page-size changes rebind it
                    // through the handlers below.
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
            // Save works from the ViewState-held keys and the current control values; it does not
            // parse reportPrintId again.
            var entrust = Funs.DB.PV_EntrustRecord.FirstOrDefault(s => s.Id == this.EntrustId);
            Model.PV_CH_TestingReportPrint printInfo = new Model.PV_CH_TestingReportPrint();
            printInfo.WeldingId = this.WeldingId;

            // 修改
            if (!string.IsNullOrEmpty(this.TestingReportPrintId))
            {
                printInfo = Funs.DB.PV_CH_TestingReportPrint.FirstOrDefault(s => s.TestingReportPrintId == this.TestingReportPrintId);
            }

            // Without a matching entrust, ProjectId keeps its current value, which is null on a
            // new row.
            if (entrust != null)
            {
                printInfo.ProjectId = entrust.ProjectId;
            }
            printInfo.Specifications = this.Specifications;    // 规格型号
            printInfo.JotyName = this.txtIso_No.Text;      // Iso编号
            printInfo.NdtId = this.NDT_ID;
            printInfo.EntrustId = this.EntrustId;
            // ReportCode comes from the hidden field, which holds the full prefixed code.
            printInfo.ReportCode = this.hdReportCode.Text.Trim();
            printInfo.ContractUnitId = this.txtContractUnit.Text.Trim();    // 受检单位
            printInfo.PT_SurfaceState = this.txtSurfaceState.Text.Trim();  // 表面状态
            printInfo.PT_PenetrantGrade = this.txtPenetrantGrade.Text.Trim();  // 渗透剂等级
            printInfo.PT_CleaningGrade = this.txtCleaningGrade.Text.Trim(); //清洗剂等级
            printInfo.PT_ImagingGrade = this.txtImagingGrade.Text.Trim(); //显像剂等级
            printInfo.PT_OsmoticTemperature = this.txtOsmoticTemperature.Text.Trim(); //渗透温度
            printInfo.PT_ImposingMethod = this.txtImposingMethod.Text.Trim();  // 施加方法
            printInfo.PT_ObservationMethod = this.txtObservationMethod.Text.Trim();    // 观察方式
            printInfo.PT_SensitivityTestBlock = this.txtSensitivityTestBlock.Text.Trim();    // 灵敏度试块
            printInfo.TestBlock = this.txtTestBlock.Text.Trim();    // 试块类型
            printInfo.PT_PermeationTime = this.txtPermeationTime.Text.Trim(); //渗透时间
            printInfo.PT_ImagingTime = this.txtImagingTime.Text.Trim();    // 显像时间
            printInfo.Printer = this.txtPrinter.Text.Trim();    // 出单人
            printInfo.PrintTime = BLL.Funs.GetNewDateTime(this.txtPrintTime.Text.Trim());    // 出单时间

            // 检测时间
            if (this.drpTestingTime.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTestingTime.Text.Trim()))
                {
                    printInfo.TestingTime = this.drpTestingTime.Text.Trim();
                }
                else
                {
                    printInfo.TestingTime = this.drpTestingTime.SelectedValue;
                }
            }

            // 热处理状态
            if (this.drpHotProessState.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpHotProessState.Text.Trim()))
                {
                    printInfo.HotProessState = this.drpHotProessState.Text.Trim();
                }
                else
                {
                    printInfo.HotProessState = this.drpHotProessState.SelectedValue;
                }
            }
            // The material and welding-method keys are read from the request on every save, and
            // Page_Load's lookup matches on them. They must carry the same values as at load for
            // the saved row to be found again.
            printInfo.STE_ID = Request.Params["STE_ID"];
            printInfo.STE_ID2 = Request.Params["STE_ID2"];
            printInfo.WME_ID = Request.Params["WME_ID"];

            // 保存
            if (string.IsNullOrEmpty(this.TestingReportPrintId))
            {
                // Only new rows get Type "PT" and a generated key. The key is written to ViewState
                // before insert, so a later save from this page takes the update path instead of
                // inserting a second row.
                printInfo.Type = "PT";
                this.TestingReportPrintId = SQLHelper.GetNewID(typeof(Model.PV_CH_TestingReportPrint));
                printInfo.TestingReportPrintId = this.TestingReportPrintId;
                BLL.Funs.DB.PV_CH_TestingReportPrint.InsertOnSubmit(printInfo);
            }

            // One SubmitChanges commits either the pending insert or the changed fields of the
            // loaded row.
            BLL.Funs.DB.SubmitChanges();

            ShowNotify("提交成功！", MessageBoxIcon.Success);
            // Hides the hosting window once the success notice is shown.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideReference());
        }
        #endregion

        #region Grid绑定
        /// <summary>
        /// 列表绑定
        /// </summary>
        private void BindGrid()
        {
            // Rows are limited to the current weld and must also match the joint description (the
            // Specifications part of the key), the first material, welding method, NDT and
            // entrust; an empty STE_ID2 skips the second-material check. WED_Code joins the codes
            // of backing welders and then cover welders with commas, each side looked up through
            // StrToTable. For example, backing W01,W02 and cover W03 give "W01,W02,W03".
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

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@WeldingId", this.WeldingId));
            listStr.Add(new SqlParameter("@JointDesc", this.Specifications));
            listStr.Add(new SqlParameter("@STE_ID", Request.Params["STE_ID"]));
            listStr.Add(new SqlParameter("@STE_ID2", Request.Params["STE_ID2"]));
            listStr.Add(new SqlParameter("@WME_ID", Request.Params["WME_ID"]));
            listStr.Add(new SqlParameter("@NDT", this.NDT_ID));
            listStr.Add(new SqlParameter("@EntrustId", this.EntrustId));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The total count is taken before the filtering step. The table is then passed through
            // GetFilteredTable with the grid's filter data and through GetPagedDataTable with
            // Grid1 before binding.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页排序

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Each page change reruns the full query and rebinds through BindGrid.
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also reruns the full query. The SQL has no ORDER BY, so any order shown
            // comes from the Grid1 state passed to the helpers in BindGrid.
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉改变时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown's values must parse as integers; the new page size takes effect on the
            // rebind that follows.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 复选框是否选中
        /// <summary>
        /// 复选框是否选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Unchecking clears printer and print time, so the next save stores them blank.
            // Checking the box again restores nothing.
            if (!this.cbIsPrint.Checked)
            {
                this.txtPrinter.Text = string.Empty;
                this.txtPrintTime.Text = string.Empty;
            }
        }
        #endregion
    }
}
