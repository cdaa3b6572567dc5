/*
 * Edits one penetrant testing (PT) report print record for a single isometric, welding
 * specification, NDT method and batch. On first load, Page_Load splits the pipe-delimited
 * reportPrintId request value into the ViewState keys. It then fills the form from isometric,
 * unit, joint, steel, batch, trust and testing-parameter lookups and from fixed defaults. Any
 * stored report found for those keys plus the STE_ID, STE_ID2 and WME_ID query values overwrites
 * these; if none is found, a new report code is generated. BindGrid lists the matching quality
 * ratings using the same keys. btnSave_Click builds a record from the form and inserts it or
 * updates it, depending on whether Page_Load found an existing report id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public class PTReportEdit : PageBase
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
        protected TextBox txtPTReportCode;
        protected TextBox txtIsoNo;
        protected TextBox txtContractUnit;
        protected TextBox txtIso_No;
        protected TextBox txtSpecifications;
        protected TextBox txtSteelCode;
        protected TextBox txtCH_NDTCriteria;
        protected TextBox txtNDTR_Name;
        protected TextBox txtCH_AcceptGrade;
        protected DropDownList drpTestingTime;
        protected TextBox txtWME_Name;
        protected DropDownList drpHotProessState;
        protected TextBox txtSurfaceState;
        protected TextBox txtTestMethod;
        protected TextBox txtPenetrantGrade;
        protected TextBox txtCleaningGrade;
        protected TextBox txtImagingGrade;
        protected TextBox txtOsmoticTemperature;
        protected TextBox txtImposingMethod;
        protected TextBox txtObservationMethod;
        protected TextBox txtSensitivityTestBlock;
        protected TextBox txtTestBlock;
        protected TextBox txtPermeationTime;
        protected TextBox txtImagingTime;
        protected CheckBox cbIsPrint;
        protected TextBox txtPrinter;
        protected HiddenField hdReportCode;
        protected DatePicker txtPrintTime;
        protected Label lb11;
        protected Label Label1;
        protected Grid Grid1;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;

        /// <summary>
        /// Id of the stored report found on first load; it stays null when none was found.
        /// btnSave_Click inserts when it is null or empty and updates otherwise. After an insert it
        /// holds the new id, so a second save on the same page updates rather than adding another
        /// record.
        /// </summary>
        private string TestingReportPrintId
        {
            get { return (string)ViewState["TestingReportPrintId"]; }
            set { ViewState["TestingReportPrintId"] = value; }
        }

        /// <summary>
        /// Raw reportPrintId request value, kept for later postbacks; the parsed parts below are
        /// what the other methods use.
        /// </summary>
        private string ReportPrintId
        {
            get { return (string)ViewState["ReportPrintId"]; }
            set { ViewState["ReportPrintId"] = value; }
        }

        /// <summary>
        /// This key and the three below are set only by Page_Load from the reportPrintId parts.
        /// BindGrid and btnSave_Click read them back from ViewState on postbacks, so both depend on
        /// the first load having run with a non-empty reportPrintId.
        /// </summary>
        private string ISO_ID
        {
            get { return (string)ViewState["ISO_ID"]; }
            set { ViewState["ISO_ID"] = value; }
        }

        private string Specifications
        {
            get { return (string)ViewState["Specifications"]; }
            set { ViewState["Specifications"] = value; }
        }

        private string NDT_ID
        {
            get { return (string)ViewState["NDT_ID"]; }
            set { ViewState["NDT_ID"] = value; }
        }

        private string BatchId
        {
            get { return (string)ViewState["BatchId"]; }
            set { ViewState["BatchId"] = value; }
        }
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below runs only on the first request. Postbacks keep the control values
            // and ViewState keys set here.
            if (!IsPostBack)
            { 
                //加载试验时机
                this.drpTestingTime.DataValueField = "ConstValue";
                this.drpTestingTime.DataTextField = "ConstText";
                // Both dropdowns list constant items from the named constant groups, with
                // ConstValue as the value and ConstText as the display text.
                this.drpTestingTime.DataSource = BLL.ConstValue.drpConstItemList("TestingTime");
                this.drpTestingTime.DataBind();
                Funs.FineUIPleaseSelect(this.drpTestingTime);

                //加载热处理状态
                this.drpHotProessState.DataValueField = "ConstValue";
                this.drpHotProessState.DataTextField = "ConstText";
                this.drpHotProessState.DataSource = BLL.ConstValue.drpConstItemList("HotProessState");
                this.drpHotProessState.DataBind();
                Funs.FineUIPleaseSelect(this.drpHotProessState);

                // Expected format is ISO_ID|Specifications|NDT_ID|BatchId|jointNo1,jointNo2,...
                // For example "iso1|spec1|ndt1|b1|3,5" gives ISO_ID "iso1", BatchId "b1" and joint
                // numbers ["3","5"].
                ReportPrintId = Request.Params["reportPrintId"];
                if (!string.IsNullOrEmpty(ReportPrintId))
                {
                    // Each index assumes at least five pipe-separated parts. The string is split
                    // again for every part.
                    ISO_ID =ReportPrintId.Split('|')[0];
                    Specifications = ReportPrintId.Split('|')[1];
                    NDT_ID = ReportPrintId.Split('|')[2];
                    BatchId = ReportPrintId.Split('|')[3];
                    string[] JointNoArr = ReportPrintId.Split('|')[4].Split(',');//焊口
                    Model.HJGL_PW_IsoInfo iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.ISO_ID);
                    Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(BatchId);
                    // Deferred query; it runs again at each Count() or First() call below. The
                    // first matching trust for this batch and NDT method supplies the weld method,
                    // criteria and acceptance grade.
                    var trust = from x in Funs.DB.HJGL_CH_Trust where x.BatchId == BatchId && x.CH_NDTMethod == NDT_ID select x;
                    var hardReport = from x in Funs.DB.HJGL_CH_HardTestReport where x.ISO_ID == ISO_ID select x;
                    // project stays null when the ISO_ID matches no isometric record.
                    Model.Base_Project project = iso != null ? BLL.Base_ProjectService.GetProjectByProjectId(iso.ProjectId) : null;
                    // These defaults are set first so that the lookups below, and a stored report,
                    // can overwrite them.
                    this.txtCH_TrustUnit.Text = "示例施工单位";//检测单位 默认
                    this.drpTestingTime.Text = "焊后";   //试验时机
                    if (iso != null)
                    {
                        this.txtIsoNo.Text = iso.ISO_IsoNo;
                        Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(iso.BSU_ID);
                        if (unit != null)
                        {
                            this.txtContractUnit.Text = unit.UnitName; //委托单位                           
                        }

                        // First joint on this isometric whose description equals the specification
                        // and that has a batch detail in this batch. Contains is a substring test
                        // on the batch detail's NDT text, not an exact match. Its steel supplies
                        // the base material code.
                        var jotinfo = (from x in Funs.DB.HJGL_PW_JointInfo join y in Funs.DB.HJGL_BO_BatchDetail on x.JOT_ID equals y.JOT_ID 
                                        where x.ISO_ID == ISO_ID && x.JOT_JointDesc == Specifications && y.BatchId == BatchId && y.NDT.Contains(NDT_ID)
                                        select x).FirstOrDefault();
                        if (jotinfo != null)
                        {
                            Model.HJGL_BS_Steel steel = BLL.HJGL_MaterialService.GetSteelBySteID(jotinfo.STE_ID);
                            if (steel != null)
                            {
                                txtSteelCode.Text = steel.STE_Code;//母材牌号
                            }
                        }
                        ////获取焊接规范中的试验时机
                        var TestingParameters = from x in Funs.DB.HJGL_WeldingManage_TestingParameters where x.WeldSpecification == Specifications && x.STE_ID == iso.STE_ID select x;
                        if (TestingParameters.Count() > 0)
                        {
                            this.drpTestingTime.Text = TestingParameters.First().TestingTime;//试验时机
                        }
                    }
                    if (batch!=null)
                    {
                        // The detection rate name comes from the batch's NDTR_ID. It stays blank
                        // when the batch or rate is missing.
                        Model.HJGL_BS_NDTRate NDTRate = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(batch.NDTR_ID);
                        if (NDTRate != null)
                        {
                            this.txtNDTR_Name.Text = NDTRate.NDTR_Name;
                        }
                    }
              
                    if (trust.Count() > 0)
                    {
                        Model.HJGL_BS_WeldMethod WeldMethod = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(trust.First().CH_WeldMethod);
                        if (WeldMethod != null)
                        {
                            this.txtWME_Name.Text = WeldMethod.WME_Name;
                        }
                        this.txtCH_NDTCriteria.Text = trust.First().CH_NDTCriteria;

                        // Joints belonging to the items of the first matching trust. The first of
                        // them decides the joint type used for the acceptance grade.
                        var jotinfo = from x in Funs.DB.HJGL_PW_JointInfo join y in Funs.DB.HJGL_CH_TrustItem on x.JOT_ID equals y.JOT_ID
                                      where y.CH_TrustID == trust.First().CH_TrustID
                                      select x;
                        if (jotinfo.Count() > 0)
                        {
                            Model.HJGL_BS_NDTType NDTType = BLL.HJGL_TestingService.GetTestingByTestingId(NDT_ID);
                            Model.HJGL_BS_JointType jointType = BLL.HJGL_WeldService.GetJointTypeByID(jotinfo.First().JOTY_ID);
                            if (NDTType != null && jointType != null && (NDTType.NDT_Code == "MT" || NDTType.NDT_Code == "PT") && jointType.JOTY_Group=="1")
                            {
                                this.txtCH_AcceptGrade.Text = "Ⅰ";
                            }
                            else
                            {
                                // FirstOrDefault leaves the box null when no joint has a row here,
                                // although the Count() check above makes at least one row
                                // expected.
                                this.txtCH_AcceptGrade.Text = (from x in Funs.DB.HJGL_PW_JointInfo join y in Funs.DB.HJGL_CH_TrustItem on x.JOT_ID equals y.JOT_ID
                                                               where y.CH_TrustID == trust.First().CH_TrustID
                                                               select x.JOT_QualifiedLevel).FirstOrDefault();//质量等级

                            }
                        }
                        
                    }
                    // Fixed PT defaults. Unlike the lookups above, they are applied whether or not
                    // the isometric, batch or trust was found, and a stored report replaces them.
                    this.txtTestMethod.Text = "ⅡC-d";//试验方法
                    this.txtSpecifications.Text = Specifications;
                    this.drpHotProessState.Text = "消应力";//热处理状态 	默认是“消应力”。
                    this.txtPenetrantGrade.Text = "DPT-5A"; //渗透剂牌号
                    this.txtCleaningGrade.Text = "DPT-5A";  //清洗剂牌号
                    this.txtImagingGrade.Text = "DPT-5A";  //显象剂牌号
                    this.txtImposingMethod.Text = "喷洒";    //施加方法
                    this.txtObservationMethod.Text = "目视";    //观察方法
                    this.txtSensitivityTestBlock.Text = "C级";    //A型灵敏度试块
                    this.txtTestBlock.Text = "B型";    //B型试块
                    this.txtSurfaceState.Text = "机械打磨";    //表面状态
                    // The temperature and both time fields default to a run of spaces followed by
                    // the unit, not to a number.
                    this.txtOsmoticTemperature.Text = "               ℃";    //渗透温度
                    this.txtPermeationTime.Text = "               min";    //渗透时间
                    this.txtImagingTime.Text = "               min";    //显像时间

                    // Walks the requested joint numbers in order and takes the type name of the
                    // first joint that exists on this isometric and has a non-empty type name. For
                    // example, with ["3","5"], if joint 3 is not found on the isometric, joint 5
                    // is tried next. The loop breaks at the first hit, and joy stays empty if
                    // nothing matches.
                    var joy = "";
                    foreach (var item in JointNoArr)
                    {
                        // JOT_ID is a string here, so FirstOrDefault gives null when no joint on
                        // the isometric has this number.
                        var jotid = (from x in Funs.DB.HJGL_PW_JointInfo
                                     where x.ISO_ID == ISO_ID && x.JOT_JointNo == item  
                                     select x.JOT_ID).FirstOrDefault();
                        if (jotid!=null)
                        {
                            if (string.IsNullOrEmpty(joy))
                            {
                                Model.HJGL_PW_JointInfo jotinfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(jotid);
                                if (jotinfo!=null)
                                {
                                    Model.HJGL_BS_JointType jointType = BLL.HJGL_WeldService.GetJointTypeByID(jotinfo.JOTY_ID);
                                    if (jointType!=null && !string.IsNullOrEmpty(jointType.JOTY_Name))
                                    {
                                        joy = jointType.JOTY_Name;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    
                    // Despite its name, txtIso_No shows the joint type name. btnSave_Click saves
                    // it as JotyName.
                    this.txtIso_No.Text = joy;//适用区间

                    // A stored report is looked up by the four reportPrintId keys plus the STE_ID,
                    // STE_ID2 and WME_ID query values. btnSave_Click writes the same three query
                    // values, so a saved report is found again only when the page is reopened with
                    // the same query string.
                    Model.HJGL_CH_TestingReportPrint rt = BLL.HJGL_TestingReportPrintService.GetTestingReportPrint(ISO_ID, Specifications, NDT_ID, BatchId, Request.Params["STE_ID"], Request.Params["STE_ID2"],  Request.Params["WME_ID"]);
                    if (rt != null)
                    {
                        // Remembering the id turns the next save into an update.
                        this.TestingReportPrintId = rt.TestingReportPrintId;
                        this.txtPTReportCode.Text = rt.ReportCode;//报告编号
                        // The hidden field is the report code that btnSave_Click stores; the
                        // visible box only mirrors it.
                        this.hdReportCode.Text = rt.ReportCode;
                        this.txtSurfaceState.Text = rt.PT_SurfaceState;//表面状态
                        this.txtPenetrantGrade.Text = rt.PT_PenetrantGrade;  //渗透剂牌号
                        this.txtCleaningGrade.Text = rt.PT_CleaningGrade;    //清洗剂牌号
                        this.txtImagingGrade.Text = rt.PT_ImagingGrade;      //显象剂牌号
                        this.txtOsmoticTemperature.Text = rt.PT_OsmoticTemperature;//渗透温度                  
                        this.txtImposingMethod.Text = rt.PT_ImposingMethod;  //施加方法
                        this.txtObservationMethod.Text = rt.PT_ObservationMethod;    //观察方法
                        this.txtSensitivityTestBlock.Text = rt.PT_SensitivityTestBlock;  //灵敏度试块
                        this.txtPermeationTime.Text = rt.PT_PermeationTime;     //渗透时间
                        this.txtImagingTime.Text = rt.PT_ImagingTime;          //显现时间
                        this.drpTestingTime.Text = rt.TestingTime;  //试验时机
                        this.txtPrinter.Text = rt.Printer;//打印人
                        // The date is shown as yyyy-MM-dd. A null PrintTime formats to an empty
                        // string.
                        this.txtPrintTime.Text = string.Format("{0:yyyy-MM-dd}", rt.PrintTime);
                        // The print checkbox is ticked only when both the printer and the print
                        // date are non-empty after trimming.
                        if (!string.IsNullOrEmpty(this.txtPrinter.Text.Trim()) && !string.IsNullOrEmpty(this.txtPrintTime.Text.Trim()))
                        {
                            this.cbIsPrint.Checked = true;
                        }
                        // The stored heat treatment state replaces the fixed default, even when it
                        // is empty.
                        drpHotProessState.Text = rt.HotProessState;//热处理状态
                       
                    }
                    else
                    {
                        // A new report code is generated only when no report exists yet. It is
                        // prefixed with the project's TestEngineeringCode plus "-PT-", and only
                        // when the isometric and its project are found.
                        if (iso != null && project != null)
                        {
                            this.hdReportCode.Text = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId3", "HJGL_CH_TestingReportPrint", "ReportCode", iso.ProjectId,project.TestEngineeringCode + "-PT-");
                        }
                        // The visible box copies whatever the hidden field holds, so it matches
                        // the code that save will store even when no code was generated.
                        this.txtPTReportCode.Text = this.hdReportCode.Text;
                        // For a new report, the contract unit is reset to fixed default text,
                        // replacing the unit name looked up from the isometric above.
                        this.txtContractUnit.Text = "示例施工单位";
                    }
                    BindGrid();
                }
               
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存数据
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {

            // The batch is read only to copy its ProjectId. If the batch is missing, ProjectId is
            // left unset on the record.
            Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(BatchId);
            // A fresh record is built from the form on every save. Which stored row it refers to
            // is decided by TestingReportPrintId further down.
            Model.HJGL_CH_TestingReportPrint rt = new Model.HJGL_CH_TestingReportPrint();
            rt.ISO_ID = this.ISO_ID;
            if (batch!=null)
            {
                rt.ProjectId = batch.ProjectId;
            }
            rt.Specifications = Specifications;
            rt.JotyName = this.txtIso_No.Text;//焊缝类型。适用区段
            rt.NDT_ID = NDT_ID;//无损检测方式
            rt.BatchId = BatchId;//批次ID
            // The report code comes from the hidden field, so text typed into the visible report
            // code box is not what gets saved.
            rt.ReportCode = this.hdReportCode.Text.Trim();//报告编号
            // ContractUnitId receives the text shown in the unit box.
            rt.ContractUnitId =this.txtContractUnit.Text.Trim();//委托单位
            rt.PT_SurfaceState = this.txtSurfaceState.Text.Trim();//表面状态
            rt.PT_PenetrantGrade = this.txtPenetrantGrade.Text.Trim();  //渗透剂牌号
            rt.PT_CleaningGrade = this.txtCleaningGrade.Text.Trim();    //清洗剂牌号
            rt.PT_ImagingGrade = this.txtImagingGrade.Text.Trim();      //显象剂牌号
            rt.PT_OsmoticTemperature = this.txtOsmoticTemperature.Text.Trim();//渗透温度
            rt.PT_ImposingMethod = this.txtImposingMethod.Text.Trim();  //施加方法
            rt.PT_ObservationMethod = this.txtObservationMethod.Text.Trim();    //观察方法
            rt.PT_SensitivityTestBlock = this.txtSensitivityTestBlock.Text.Trim();  //灵敏度试块
            rt.TestBlock = this.txtTestBlock.Text.Trim();  //灵敏度试块
            rt.PT_PermeationTime = this.txtPermeationTime.Text.Trim();     //渗透时间
            rt.PT_ImagingTime = this.txtImagingTime.Text.Trim();            //显现时间
            rt.Printer = this.txtPrinter.Text.Trim();
            rt.PrintTime = Funs.GetNewDateTime(this.txtPrintTime.Text.Trim());
            // A selected value of "null" is treated as no choice, and TestingTime is then left
            // unset. Otherwise the dropdown's Text is used when it is non-empty, with
            // SelectedValue as the fallback.
            if (this.drpTestingTime.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpTestingTime.Text.Trim()))
                {
                    rt.TestingTime = this.drpTestingTime.Text.Trim();
                }
                else
                {
                    rt.TestingTime = this.drpTestingTime.SelectedValue;
                }
            }
            // Same rule as the testing time: "null" leaves HotProessState unset, and non-empty
            // Text wins over SelectedValue.
            if (this.drpHotProessState.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.drpHotProessState.Text.Trim()))
                {
                    rt.HotProessState = this.drpHotProessState.Text.Trim();
                }
                else
                {
                    rt.HotProessState = this.drpHotProessState.SelectedValue;
                }
            }
            // These three keys come from the query string, not from reportPrintId. They must match
            // the values used at load for the GetTestingReportPrint lookup to find this record
            // again.
            rt.STE_ID = Request.Params["STE_ID"];
            rt.STE_ID2 = Request.Params["STE_ID2"];
            rt.WME_ID = Request.Params["WME_ID"];
            if (string.IsNullOrEmpty(this.TestingReportPrintId))
            {
                // Type "PT" is set only on insert. An update does not assign it on this object.
                rt.Type = "PT";
                // The new id goes into ViewState first, so a later save from the same page updates
                // this record instead of inserting a duplicate.
                this.TestingReportPrintId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_TestingReportPrint));
                rt.TestingReportPrintId = this.TestingReportPrintId;
                BLL.HJGL_TestingReportPrintService.AddTestingReportPrint(rt);
                // Insert and update each write a log entry with a different message under the same
                // system constant, for the current user's login project.
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加渗透检测报告");
            }
            else
            {
                rt.TestingReportPrintId = this.TestingReportPrintId;
                BLL.HJGL_TestingReportPrintService.UpdateTestingReportPrint(rt);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改渗透检测报告");
            }
          
            // After a success notice, a startup script hides the active window that hosts this
            // page.
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHideReference());
        }
        #endregion

        #region 加载GRID

        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        private void BindGrid()
        {
            // Each quality rating row is joined to its trust, joint, batch detail and welder. The
            // joint number gets a "K" suffix when the batch detail PointType is '2'. An empty
            // @STE_ID2 matches joints with any STE_ID2. Only the batch detail row of the trust's
            // batch is joined.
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
            // All seven SQL parameters are always added. The three joint keys come from the query
            // string, as in Page_Load and save, so the grid shows only joints whose steel and weld
            // method match the report's lookup keys.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ISO_ID", ISO_ID));
            listStr.Add(new SqlParameter("@JOT_JointDesc", Specifications));
            listStr.Add(new SqlParameter("@NDT", NDT_ID));
            listStr.Add(new SqlParameter("@BatchId", BatchId));
            listStr.Add(new SqlParameter("@STE_ID", Request.Params["STE_ID"]));
            listStr.Add(new SqlParameter("@STE_ID2", Request.Params["STE_ID2"]));
            listStr.Add(new SqlParameter("@WME_ID", Request.Params["WME_ID"]));
            SqlParameter[] parameter = listStr.ToArray();

            //获取总条数
            System.Data.DataTable source = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is taken from the full query result before filtering, so it counts
            // unfiltered rows.
            Grid1.RecordCount = source.Rows.Count;

            // Rows are filtered with the grid's filter state first, and the page for the grid's
            // current index and size is then cut from the filtered table.
            source = GetFilteredTable(Grid1.FilteredData, source);

            System.Data.DataTable table = this.GetPagedDataTable(Grid1, source);

            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        #endregion

        /// <summary>
        /// Paging reruns the whole query and filter, then cuts out the new page.
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {        
            BindGrid();
        }

        /// <summary>
        /// Sorting also rebinds from a fresh query, with no extra sort handling in this method.
        /// </summary>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {           
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size comes straight from the dropdown value, so each item value must be an
            // integer string or Convert.ToInt32 throws.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);           
            BindGrid();
        }
        #endregion

        #region 是否打印
        /// <summary>
        /// 是否打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbIsPrint_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Unticking clears the printer and print date, so the next save stores an empty
            // printer. Ticking the box changes nothing here; the user fills both fields in by
            // hand.
            if (!this.cbIsPrint.Checked)
            {
                this.txtPrinter.Text = string.Empty;
                this.txtPrintTime.Text = string.Empty;
            }
        }
        #endregion
    }
}
