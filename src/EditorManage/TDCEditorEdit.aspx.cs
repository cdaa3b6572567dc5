/*
 * Code-behind for a pop-up editor that keeps one project's list of technical document records in
 * an editable grid. Page_Load fills the dropdowns and grid and wires the client-side add and
 * delete scripts, so rows change only in the browser until save. btnSave_Click replaces all of the
 * project's records with the grid rows and copies construction receipt dates onto matching
 * handover records. It then recomputes the project's job status and closing date from document and
 * permit dates, sends notification emails not yet logged, and saves the project.
 * ddType_OnSelectedIndexChanged and Grid1_RowSelect adjust editor limits and the delete button
 * while a user edits.
 */
using BLL;
using Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;

namespace FineUIPro.Web.EditorManage
{
    public partial class TDCEditorEdit : PageBase
    {
        /// <summary>
        /// Passed to the grid's add-new-record script; with false, new blank rows are inserted at
        /// the start of the grid instead of after the last row.
        /// </summary>
        bool AppendToEnd = false;

        #region 页面加载
        /// <summary>
        /// Only the first request does setup; postbacks keep the grid's edited state, which
        /// btnSave_Click later reads back through GetMergedData.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // With view=1 the page is read-only: new, delete and save are hidden and the
                // permission check is skipped, so the user's rights cannot show them again.
                if (Request.Params["view"] == "1")
                {
                    this.btnNew.Hidden = true;
                    this.btnDelete.Hidden = true;
                    this.btnSave.Hidden = true;
                }
                else
                {
                    //获取按钮权限
                    this.GetButtonPower();
                }
                // Close only hides the window on the client and posts nothing, so unsaved grid
                // edits are discarded.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string eProjectId = Request.Params["eProjectId"];
                BLL.ConstService.InitConstValueDropDownList(this.ddType, "TDC-Type", false);
                this.ddDisc.DataTextField = "ConstText";
                this.ddDisc.DataValueField = "ConstValue";
                // The discipline list depends on the project, so it is bound from eProjectId
                // rather than the shared constant table used for the type list.
                this.ddDisc.DataSource = BLL.TDCService.GetTDCDiscByEprojectId(eProjectId);
                this.ddDisc.DataBind();
                string scriptDelete = GetDeleteScript();
                // Blank values for a new grid row; these keys match the fields btnSave_Click reads
                // from each row's values.
                JObject defaultObj = new JObject();
                defaultObj.Add("Type", "");
                defaultObj.Add("Disc", "");
                defaultObj.Add("A1Pages", "");
                defaultObj.Add("ReceiveHC", "");
                defaultObj.Add("ReceivePDF", "");
                defaultObj.Add("ReceiveNative", "");
                defaultObj.Add("PublishPDF", "");
                defaultObj.Add("PublishNative", "");
                defaultObj.Add("Remarks", "");
                this.btnNew.OnClientClick = Grid1.GetAddNewRecordReference(defaultObj, AppendToEnd);
                // The no-selection alert runs first and stops the confirm dialog when no row is
                // chosen; deleting only removes rows from the browser grid until save.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one record!") + scriptDelete;
                // Without an eProjectId the grid stays empty, and a later save would use a null
                // project id.
                if (!string.IsNullOrEmpty(eProjectId))
                {
                    this.BindGrid(eProjectId);
                }
            }
        }

        private void BindGrid(string eProjectId)
        {
            // The table's rows become the grid records that GetMergedData later returns on save.
            DataTable table = BLL.TDCService.GetDataTable(eProjectId);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region GridRowSelect
        /// <summary>
        /// Runs on each row selection and toggles delete for that row alone, so the delete button
        /// reflects the last selected row.
        /// </summary>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            string tdcId = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(tdcId))
            {
                // The lookup reads the stored record, so a row added in the grid but not yet saved
                // finds nothing and keeps delete visible.
                var getTDCInfo = from x in Funs.DB.Editor_TDC where x.TDCId == tdcId select x;
                //已同步CM数据的不允许删除CM项目数据
                if (getTDCInfo.Count() > 0 && getTDCInfo.First().Type == "D21_Construction" && getTDCInfo.First().IsSync == true)
                {
                    // A D21_Construction row already synced to the CM side cannot be deleted from
                    // here; any other type, or a row not yet synced, shows delete again.
                    this.btnDelete.Hidden = true;
                }
                else
                {
                    this.btnDelete.Hidden = false;
                }
            }
        }
        #endregion

        #region 获取删除提示信息脚本
        private string GetDeleteScript()
        {
            // Pressing OK runs the grid's client-side delete of the selected rows; cancel runs
            // nothing.
            return Confirm.GetShowReference("Make sure to delete the current data?", String.Empty, MessageBoxIcon.Question,
                Grid1.GetDeleteSelectedRowsReference(), String.Empty);
        }
        #endregion

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Budget threshold used in the Small Invest and Projects closing rule: an original
            // budget above it also needs the D30_FC receipt date, raising the required count of
            // dates from seven to eight.
            int projectBudget = 1000000;
            // Any exception in the save, close-out or email steps is caught below and its full
            // text shown in the parent window, so the success notice and window close are skipped.
            try
            {
                List<Editor_TDC> tdcList = new List<Editor_TDC>();
                // Every grid row is turned into a new record with a fresh id, because the save
                // below deletes all of the project's records and inserts this list as the full
                // replacement.
                JArray mergedData = Grid1.GetMergedData();
                if (mergedData.Count > 0)
                {
                    Editor_TDC tdc = null;
                    for (int i = 0; i < mergedData.Count; i++)
                    {
                        JObject values = mergedData[i] as JObject;
                        tdc = new Editor_TDC();
                        tdc.TDCId = Guid.NewGuid().ToString();
                        tdc.EProjectId = Request.Params["eProjectId"];
                        // Type, Disc, A1Pages and Remarks become null when the key is absent,
                        // while each date field is parsed from its string with
                        // Funs.GetNewDateTime.
                        tdc.Type = values["values"]["Type"] != null ? values["values"]["Type"].ToString() : null;
                        tdc.Disc = values["values"]["Disc"] != null ? values["values"]["Disc"].ToString() : null;
                        tdc.A1Pages = values["values"]["A1Pages"] != null ? values["values"]["A1Pages"].ToString() : null;
                        tdc.ReceiveHC = Funs.GetNewDateTime(values["values"]["ReceiveHC"].ToString());
                        tdc.ReceivePDF = Funs.GetNewDateTime(values["values"]["ReceivePDF"].ToString());
                        tdc.ReceiveNative = Funs.GetNewDateTime(values["values"]["ReceiveNative"].ToString());
                        tdc.PublishPDF = Funs.GetNewDateTime(values["values"]["PublishPDF"].ToString());
                        tdc.PublishNative = Funs.GetNewDateTime(values["values"]["PublishNative"].ToString());
                        // A row with no input date gets today's date, so new rows are stamped on
                        // first save and existing rows keep their stored date.
                        if (values["values"]["InputDate"] != null && values["values"]["InputDate"].ToString() != "")
                        {
                            tdc.InputDate = Funs.GetNewDateTime(values["values"]["InputDate"].ToString());
                        }
                        else
                        {
                            tdc.InputDate = Funs.GetNewDateTime(DateTime.Now.ToShortDateString());
                        }
                        tdc.Remarks = values["values"]["Remarks"] != null ? values["values"]["Remarks"].ToString() : null;
                        // This check reads the stored records before DeleteEditorTDC removes them;
                        // it carries the synced flag to the new row when any stored record of the
                        // same project, type and discipline was synced. Moving it after the delete
                        // would lose every flag.
                        if (Funs.DB.Editor_TDC.Any(x => x.EProjectId == tdc.EProjectId && x.Type == tdc.Type && x.Disc == tdc.Disc && x.IsSync == true))
                        {
                            tdc.IsSync = true;
                        }
                        tdcList.Add(tdc);
                    }
                }
                // Delete then insert: the project's stored records become exactly the rows built
                // above, and an empty grid leaves the project with none.
                BLL.TDCService.DeleteEditorTDC(Request.Params["eProjectId"]);
                BLL.TDCService.AddEditorTDC(tdcList);

                //CM项目交工文件
                foreach (var item in tdcList)
                {
                    // Each D21_Construction record pushes its receipt dates onto the project's
                    // handover records with the same discipline.
                    if (item.Type == "D21_Construction")
                    {
                        var isBySubItem = (from x in Funs.DB.Editor_CM_HTD where x.EProjectId == item.EProjectId && x.Discipline == item.Disc select x);
                        if (isBySubItem.Count() > 0)
                        {
                            // With neither hard-copy nor PDF receipt date, the handover records
                            // are left untouched.
                            if (item.ReceiveHC == null && item.ReceivePDF == null)
                            {
                                continue;
                            }
                            DateTime? receiveDate;
                            string status = null;
                            // Both dates present gives the later one and status Completed; one
                            // date gives that date and clears status to null. For example, hard
                            // copy on day 12 and PDF on day 9 gives day 12 and Completed.
                            if (item.ReceiveHC != null && item.ReceivePDF != null)
                            {
                                receiveDate = item.ReceiveHC > item.ReceivePDF ? item.ReceiveHC : item.ReceivePDF;
                                status = "Completed";
                            }
                            else
                            {
                                receiveDate = item.ReceiveHC == null ? item.ReceivePDF : item.ReceiveHC;
                            }
                            foreach (Editor_CM_HTD htd in isBySubItem)
                            {
                                htd.ReceiveDate = receiveDate;
                                htd.Status = status;
                                // Changes are submitted once per handover record inside the loop.
                                Funs.DB.SubmitChanges();
                            }
                        }
                    }
                }
                // Rebinding shows the reinserted rows with their new ids.
                BindGrid(Request.Params["eProjectId"]);

                #region 项目关闭
                // From here the project's job status and closing date are derived again from the
                // records just saved.
                Editor_EProject projectControl = BLL.EProjectService.GeteProjectById(Request.Params["eProjectId"]);
                if (projectControl != null)
                {
                    #region  JobStatus: RFC状态=IFC:Detailed Design; 获取批准:In Procurement
                    //IFC未收时变更-Detailed Design 
                    var IFC = (from x in Funs.DB.Editor_TDC where x.EProjectId == projectControl.EProjectId && x.Type == "D01_IFC" && x.Disc == "00_ALL" && x.ReceiveHC != null select x);
                    // Other jobs skip both status rules. An approved project whose IFC for 00_ALL
                    // has no hard-copy receipt moves from an empty, On Going, Study or Not Start
                    // status to Detailed Design.
                    if (projectControl.ProjectControl_JobType != "Other")
                    {
                        if (projectControl.PM_MA_ProjectApproval != null && IFC.Count() == 0)
                        {
                            if (projectControl.ProjectControl_JobStatus == null || projectControl.ProjectControl_JobStatus == "" || projectControl.ProjectControl_JobStatus == "On Going"
                                || projectControl.ProjectControl_JobStatus == "Study" || projectControl.ProjectControl_JobStatus == "Not Start")
                                projectControl.ProjectControl_JobStatus = "Detailed Design";
                        }
                    }

                    //批准获取时状态变更-In Procurement
                    var DT = (from x in Funs.DB.Editor_TDC where x.EProjectId == projectControl.EProjectId && x.Type == "D01_IFC" && x.Disc == "00_ALL" && x.ReceiveHC != null select x);
                    // A D01_IFC record with discipline 90_NA counts as IFC done whatever its
                    // dates.
                    var EP = (from x in Funs.DB.Editor_TDC where x.EProjectId == projectControl.EProjectId && x.Type == "D01_IFC" && x.Disc == "90_NA" select x);
                    if (projectControl.ProjectControl_JobType != "Other")
                    {
                        // This runs after the Detailed Design rule and accepts Detailed Design as
                        // a starting status. An approved project with a 90_NA IFC record but no
                        // 00_ALL receipt is set to Detailed Design above and then to In
                        // Procurement here.
                        if (projectControl.PM_MA_ProjectApproval != null && (DT.Count() > 0 || EP.Count() > 0))
                        {
                            if (projectControl.ProjectControl_JobStatus == null || projectControl.ProjectControl_JobStatus == ""
                               || projectControl.ProjectControl_JobStatus == "Detailed Design"
                               || projectControl.ProjectControl_JobStatus == "On Going"
                               || projectControl.ProjectControl_JobStatus == "Study"
                               || projectControl.ProjectControl_JobStatus == "Not Start")
                                projectControl.ProjectControl_JobStatus = "In Procurement";
                        }
                    }
                    #endregion

                    #region JObStatus + ClosedDate: QHSE-Phase I,Phase II, Final Acceptance;  All NA: Closed
                    //状态+关闭时间=安全：Compl. Acceptance
                    bool safetyAcc = projectControl.Permit_PS_SafetyFinalAcc != null && projectControl.Permit_PA_SafetyFinalACC != null;
                    // Each permit area counts as accepted when both of its final acceptance dates
                    // are set and as none when both are empty; one date without the other makes
                    // isFinalAcc false.
                    bool safetyNone = projectControl.Permit_PS_SafetyFinalAcc == null && projectControl.Permit_PA_SafetyFinalACC == null;
                    bool ffAcc = projectControl.Permit_PS_FFFinalAcc != null && projectControl.Permit_PA_FFFinalACC != null;
                    bool ffNone = projectControl.Permit_PS_FFFinalAcc == null && projectControl.Permit_PA_FFFinalACC == null;
                    bool envAcc = projectControl.Permit_PS_EnvFinalAcc != null && projectControl.Permit_PA_EnvFinalACC != null;
                    bool envNone = projectControl.Permit_PS_EnvFinalAcc == null && projectControl.Permit_PA_EnvFinalACC == null;
                    // Seven of the eight accepted-or-none combinations qualify; the one not listed
                    // is safety none, fire-fighting accepted and environment none.
                    bool isFinalAcc = (safetyAcc && ffAcc && envAcc)
                        || (safetyAcc && ffNone && envNone)
                        || (safetyAcc && ffAcc && envNone)
                        || (safetyAcc && ffNone && envAcc)
                        || (safetyNone && ffAcc && envAcc)
                        || (safetyNone && ffNone && envAcc)
                        || (safetyNone && ffNone && envNone);

                    //MOC
                    if (isFinalAcc && projectControl.ProjectControl_JobType == "MOC")
                    {
                        // MOC closing needs four dates: as-built hard copy, master document PDF,
                        // handover close and registration. A missing one leaves the count below
                        // four and the project open.
                        List<DateTime> dates = new List<DateTime>();
                        //as-built
                        Editor_TDC ASBuilt = TDCService.GetTDCByEprojectId(projectControl.EProjectId, "D02_AS-BUILT");
                        if (ASBuilt != null)
                        {
                            if (ASBuilt.ReceiveHC != null)
                            {
                                dates.Add(Convert.ToDateTime(ASBuilt.ReceiveHC));
                            }
                        }
                        //Master Doc.
                        Editor_TDC Master = TDCService.GetTDCByEprojectId(projectControl.EProjectId, "D03_MD");
                        if (Master != null)
                        {
                            if (Master.ReceivePDF != null)
                            {
                                dates.Add(Convert.ToDateTime(Master.ReceivePDF));
                            }
                        }
                        //Handover Certificate
                        if (projectControl.ProjectControl_BC_CloseDate != null)
                        {
                            dates.Add(Convert.ToDateTime(projectControl.ProjectControl_BC_CloseDate));
                        }
                        //BA close out Report
                        if (projectControl.CM_Date_of_Registration != null)
                        {
                            dates.Add(Convert.ToDateTime(projectControl.CM_Date_of_Registration));
                        }
                        // Sorting puts the latest date last, and that becomes the closing date.
                        // With dates on days 10, 3, 25 and 7 of one month, dates[3] is day 25.
                        dates.Sort();
                        if (dates.Count == 4)
                        {
                            projectControl.ProjectControl_ClosedDate = dates[3];
                            projectControl.ProjectControl_JobStatus = "Closed";
                        }
                    }
                    //SI+CAPEX
                    else if (isFinalAcc && (projectControl.ProjectControl_JobType == "Small Invest" || projectControl.ProjectControl_JobType == "Projects"))
                    {
                        // Small Invest and Projects need seven dates: as-built, handover close,
                        // master document, punch list close, MC, registration and RFSU. The D30
                        // rule below may require an eighth.
                        List<DateTime> dates = new List<DateTime>();
                        //as-built
                        Editor_TDC ASBuilt = TDCService.GetTDCByEprojectId(projectControl.EProjectId, "D02_AS-BUILT");
                        if (ASBuilt != null)
                        {
                            if (ASBuilt.ReceiveHC != null)
                            {
                                dates.Add(Convert.ToDateTime(ASBuilt.ReceiveHC));
                            }
                        }
                        //Handover Certificate
                        if (projectControl.ProjectControl_BC_CloseDate != null)
                        {
                            dates.Add(Convert.ToDateTime(projectControl.ProjectControl_BC_CloseDate));
                        }
                        //Master Doc.
                        Editor_TDC hMaster = TDCService.GetTDCByEprojectId(projectControl.EProjectId, "D03_MD");
                        if (hMaster != null)
                        {
                            if (hMaster.ReceivePDF != null)
                            {
                                dates.Add(Convert.ToDateTime(hMaster.ReceivePDF));
                            }
                        }
                        //Punch List Close(Date+Remark)
                        if (projectControl.CM_Punch_CKilledDate != null)
                        {
                            dates.Add(Convert.ToDateTime(projectControl.CM_Punch_CKilledDate));
                        }

                        //MC Cert.
                        Editor_TDC MC = TDCService.GetTDCByEprojectId(projectControl.EProjectId, "D11_MC");
                        if (MC != null)
                        {
                            if (MC.ReceiveHC != null)
                            {
                                dates.Add(Convert.ToDateTime(MC.ReceiveHC));
                            }
                        }
                        //BA close out Report
                        if (projectControl.CM_Date_of_Registration != null)
                        {
                            dates.Add(Convert.ToDateTime(projectControl.CM_Date_of_Registration));
                        }
                        //RFSU Cert.
                        Editor_TDC RFSU = TDCService.GetTDCByEprojectId(projectControl.EProjectId, "D12_RFSU");
                        if (RFSU != null)
                        {
                            if (RFSU.ReceiveHC != null)
                            {
                                dates.Add(Convert.ToDateTime(RFSU.ReceiveHC));
                            }
                        }

                        //As-Built+Operation date.  Exist D30 FC Cert.Complete's Date
                        if (projectControl.ProjectControl_OrginalBudget != null && projectControl.ProjectControl_OrginalBudget > projectBudget)
                        {
                            Editor_TDC D30 = TDCService.GetTDCByEprojectId(projectControl.EProjectId, "D30_FC");
                            if (D30 != null)
                            {
                                if (D30.ReceiveHC != null)
                                {
                                    dates.Add(Convert.ToDateTime(D30.ReceiveHC));
                                }
                            }
                            dates.Sort();
                            // When all eight dates are present, the latest one, dates[7] after
                            // sorting, becomes the closing date.
                            if (dates.Count == 8)
                            {
                                projectControl.ProjectControl_ClosedDate = dates[7];
                                projectControl.ProjectControl_JobStatus = "Closed";
                            }
                        }
                        else    //As-Built+Operation date.  No D30 FC Cert.Complete's Date
                        {
                            dates.Sort();
                            // With seven dates, dates[6] is the latest and becomes the closing
                            // date.
                            if (dates.Count == 7)
                            {
                                projectControl.ProjectControl_ClosedDate = dates[6];
                                projectControl.ProjectControl_JobStatus = "Closed";
                            }
                        }
                    }
                    else if (isFinalAcc && projectControl.ProjectControl_JobType == "Other")
                    {
                        // Other jobs close on three dates: as-built hard copy, handover close and
                        // master document PDF.
                        List<DateTime> dates = new List<DateTime>();
                        //as-built
                        Editor_TDC ASBuilt = TDCService.GetTDCByEprojectId(projectControl.EProjectId, "D02_AS-BUILT");
                        if (ASBuilt != null)
                        {
                            if (ASBuilt.ReceiveHC != null)
                            {
                                dates.Add(Convert.ToDateTime(ASBuilt.ReceiveHC));
                            }
                        }
                        //Handover Certificate
                        if (projectControl.ProjectControl_BC_CloseDate != null)
                        {
                            dates.Add(Convert.ToDateTime(projectControl.ProjectControl_BC_CloseDate));
                        }
                        //Master Doc.
                        Editor_TDC Master = TDCService.GetTDCByEprojectId(projectControl.EProjectId, "D03_MD");
                        if (Master != null)
                        {
                            if (Master.ReceivePDF != null)
                            {
                                dates.Add(Convert.ToDateTime(Master.ReceivePDF));
                            }
                        }
                        dates.Sort();
                        // Closing only sets the date and Closed status; when dates are missing,
                        // the status from the rules above stays as it is.
                        if (dates.Count == 3)
                        {
                            projectControl.ProjectControl_ClosedDate = dates[2];
                            projectControl.ProjectControl_JobStatus = "Closed";
                        }
                    }
                    #endregion

                    projectControl.EProjectId = projectControl.EProjectId;
                    // The status and any closing date worked out above are saved here, after the
                    // document records were already replaced.
                    BLL.EProjectService.UpdateProjectJobStatus(projectControl);

                    //项目关闭发送邮件
                    string closeEmailTitle = projectControl.ProjectControl_JobNo + "-项目关闭";
                    // The email log is searched for any title containing the job number plus the
                    // closing suffix, so the closing notice goes out at most once per job number.
                    int closeEmail = (from x in Funs.DB.Email_SendLog where x.EmailTile.Contains(closeEmailTitle) select x).Count();
                    // Only MOC jobs that are Closed after this save send the closing notice.
                    if (closeEmail == 0 && projectControl.ProjectControl_JobType == "MOC"
                            && projectControl.ProjectControl_JobStatus == "Closed")
                    {
                        NameValueCollection obj = new NameValueCollection();
                        obj.Add("projectName", (projectControl.ProjectControl_JobTitle).ToString().Trim());
                        obj.Add("projectNo", (projectControl.ProjectControl_JobNo).ToString().Trim());
                        // The collection keys fill the named placeholders of the PCFSR message
                        // template.
                        EmailSendMessage(projectControl, "PCFSR", obj, "1", "3");
                    }

                    //项目交工文件归档信息
                    foreach (var item in tdcList)
                    {
                        if (item.Type == "D21_Construction")
                        {
                            if (item.ReceiveHC != null && item.ReceivePDF != null)
                            {
                                var isBySubItem = (from x in Funs.DB.Editor_CM_HTD where x.EProjectId == projectControl.EProjectId && x.Discipline == item.Disc select x);
                                string cmTDCEmailTitle = projectControl.ProjectControl_JobNo + "-" + item.Disc + "项目交工技术文件归档信息";
                                // Only logs with the success status count, so a failed send is
                                // tried again on the next save for that discipline.
                                var cmTDCEmail = from x in Funs.DB.Email_SendLog where x.EmailTile.Contains(cmTDCEmailTitle) && x.EmailStatus == "发送成功" select x;
                                if (cmTDCEmail.Count() == 0)
                                {
                                    NameValueCollection obj = new NameValueCollection();
                                    obj.Add("projectNo", (projectControl.ProjectControl_JobNo).ToString().Trim());
                                    obj.Add("projectName", (projectControl.ProjectControl_JobTitle).ToString().Trim());
                                    obj.Add("discipline", (item.Disc).ToString().Trim());
                                    // Contractor names come from the first matching handover
                                    // record; with none, both contractor fields are sent empty.
                                    if (isBySubItem.Count() > 0)
                                    {
                                        Model.Base_Contractor contractor = BLL.ContractorService.GetContractorById(isBySubItem.First().ContractorId);
                                        obj.Add("contractor", (contractor.ContractorShortName).Trim());
                                        obj.Add("contractorCN", (contractor.ContractorName).Trim());
                                    }
                                    else
                                    {
                                        obj.Add("contractor", "");
                                        obj.Add("contractorCN", "");
                                    }
                                    // One CMTDC message is sent per qualifying discipline.
                                    EmailSendMessage(projectControl, "CMTDC", obj, "1", "5");
                                }
                            }
                        }
                    }
                }
                #endregion
                ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                // Hides the pop-up and posts back to the parent page so it can reload the saved
                // data.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            catch (Exception ex)
            {
                Alert.ShowInParent(ex.ToString());
            }
        }

        #region A1等方面DatePicker可选时间IFC交付文件
        /// <summary>
        /// 类型下拉列表选择值 切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddType_OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // For every type except D12_RFSU the five receipt and publish date editors cannot pick
            // dates after the current time; RFSU allows dates up to a hundred years ahead.
            // DatePicker6 is left unchanged.
            if (this.ddType.SelectedValue != "D12_RFSU")
            {
                DatePicker1.MaxDate = DateTime.Now;
                DatePicker2.MaxDate = DateTime.Now;
                DatePicker3.MaxDate = DateTime.Now;
                DatePicker4.MaxDate = DateTime.Now;
                DatePicker5.MaxDate = DateTime.Now;
            }
            else
            {
                DatePicker1.MaxDate = DateTime.Now.AddYears(100);
                DatePicker2.MaxDate = DateTime.Now.AddYears(100);
                DatePicker3.MaxDate = DateTime.Now.AddYears(100);
                DatePicker4.MaxDate = DateTime.Now.AddYears(100);
                DatePicker5.MaxDate = DateTime.Now.AddYears(100);
            }
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Only the Save right changes anything: it shows new, delete and save. Without it the
            // buttons keep the state set in the page markup.
            var buttonList = BLL.CommonService.GetAllButtonList(CurrUser.UserId, "38F7019D-E3A6-4621-A004-12B39FD14621");
            //保存权限
            if (buttonList.Count > 0 && buttonList.Contains("Save"))
            {
                this.btnNew.Hidden = false;
                this.btnDelete.Hidden = false;
                this.btnSave.Hidden = false;
            }
        }
        #endregion
    }
}
