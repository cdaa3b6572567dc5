/*
 * Shows a read-only detail view of one engineering project, chosen by the eProjectId request
 * parameter. On the first request, Page_Load fetches the project record through EProjectService
 * and copies its fields into text boxes, check boxes and labels. It then binds one unpaged grid of
 * support staff and six paged grids of related rows. Each BindGrid method reads eProjectId from
 * the request again, runs its own parameterized query or stored procedure, and passes the full
 * table with the grid to GetPagedDataTable before binding. The paging, page-size and sort handlers
 * only change the grid's state and then call the matching bind method, so that state must be set
 * before the rebind runs.
 */
using BLL;
using FineUIPro;
using FineUIPro.Web.common;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.EditorManage
{
    public partial class EProjectDetail : PageBase
    {
        /// <summary>
        /// Holds the rows bound to Grid2. It is filled only in Page_Load on the first request, so
        /// during a postback it is the empty list created here.
        /// </summary>
        List<Model.Editor_PM> pMLists = new List<Model.Editor_PM>();
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The form and grids are filled only on the initial request. On postbacks this whole
            // block is skipped, and only the grid event handlers further down query and bind data
            // again.
            if (!IsPostBack)
            {
                string eProjectId = Request.Params["eProjectId"];
                // A missing or empty id, or an id with no matching project, leaves every control
                // at its default and binds none of the grids.
                if (!string.IsNullOrEmpty(eProjectId))
                {
                    Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(eProjectId);
                    if (eProject != null)
                    {
                        // Plain string fields are copied as they are, so a null value simply
                        // leaves the box empty.
                        txtJobNo.Text = eProject.ProjectControl_JobNo;
                        txtNotesLink.Text = eProject.ProjectControl_NotesLink;
                        txtFilesLink.Text = eProject.ProjectControl_FilesLink;
                        txtConstManger.Text = eProject.ProjectControl_ConstManager;
                        txtJobType.Text = eProject.ProjectControl_JobType;
                        // The budget is shown as a whole number through Convert.ToInt32. A null
                        // budget becomes an empty string and is never passed to the conversion.
                        txtOrginalBudget.Text = eProject.ProjectControl_OrginalBudget == null ? "" : Convert.ToInt32(eProject.ProjectControl_OrginalBudget).ToString();
                        txtEMManger.Text = eProject.ProjectControl_EMManager;
                        txtJobStatus.Text = eProject.ProjectControl_JobStatus;
                        txtAccount.Text = eProject.ProjectControl_Account;
                        txtJobTitle.Text = eProject.ProjectControl_JobTitle;

                        
                        // Nullable numeric fields are each guarded by a null check, so an absent
                        // value leaves the box at its default instead of showing text.
                        if (eProject.ProjectControl_PVIPrediction != null)
                        {
                            txtPVIPrediction.Text = eProject.ProjectControl_PVIPrediction.ToString();
                        }
                        txtBuCode.Text = eProject.ProjectControl_BUCode;
                        txtCostEffectvitity.Text = eProject.ProjectControl_CostEffectvitity;
                        txtMOCFormNO.Text = eProject.ProjectControl_MOCFormNo;
                        // LeadBy holds a department id, which is looked up and shown as a name. An
                        // empty id skips the lookup and leaves the box blank.
                        if (!string.IsNullOrEmpty(eProject.ProjectControl_LeadBy))
                        {
                            txtLeadBy.Text = DepartService.GetDepartNameById(eProject.ProjectControl_LeadBy);
                        }                        
                        txtOprerationRep.Text = eProject.ProjectControl_OperationRep;
                        txtNetworkNo.Text = eProject.ProjectControl_NetworkNo;
                        txtProjectManager.Text = eProject.ProjectControl_ProjectManager;
                        txtRemark.Text = eProject.ProjectControl_Remarks;

                        // Dates use the {0:yyyy-MM-dd} format, which keeps a four-digit year,
                        // two-digit month and two-digit day and drops any time of day stored with
                        // the value.
                        if (eProject.ProjectControl_LP_SchStart != null)
                        {
                            txtLPSchStart.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_LP_SchStart);
                        }
                        if (eProject.ProjectControl_LP_SchEnd != null)
                        {
                            txtLPSchEnd.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_LP_SchEnd);
                        }
                        if (eProject.ProjectControl_LP_Progress != null)
                        {
                            txtLPProgress.Text = eProject.ProjectControl_LP_Progress.ToString();
                        }
                        
                        // The CC and CM blocks follow the same pattern as the LP block above:
                        // start and end dates formatted as yyyy-MM-dd, and progress shown through
                        // ToString, each only when present.
                        if (eProject.ProjectControl_CC_SchStart != null)
                        {
                            txtCCSchStart.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_CC_SchStart);
                        }
                        if (eProject.ProjectControl_CC_SchEnd != null)
                        {
                            txtCCSchEnd.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_CC_SchEnd);
                        }
                        if (eProject.ProjectControl_CC_Progress != null)
                        {
                            txtCCProgress.Text = eProject.ProjectControl_CC_Progress.ToString();
                        }
                        if (eProject.ProjectControl_CM_SchStart != null)
                        {
                            txtCMSchStart.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_CM_SchStart);
                        }
                        if (eProject.ProjectControl_CM_SchEnd != null)
                        {
                            txtCMSchEnd.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_CM_SchEnd);
                        }
                        if (eProject.ProjectControl_CM_Progress != null)
                        {
                            txtCMProgress.Text = eProject.ProjectControl_CM_Progress.ToString();
                        }
                        txtCIProcess.Text = eProject.ProjectControl_CI_ProcessName;
                        txtEquipment.Text = eProject.ProjectControl_CI_EquipmentName;
                        txtInstrument.Text = eProject.ProjectControl_CI_InstrumentName;
                        txtElectrical.Text = eProject.ProjectControl_CI_ElectricalName;
                        txtCivil.Text = eProject.ProjectControl_CI_CivilName;

                        // Budget and cost amounts are shown with their default ToString output,
                        // with no number format applied, unlike the original budget above, which
                        // is converted to an integer first.
                        if (eProject.ProjectControl_ChangedBudget != null)
                        {
                            txtChangedBudget.Text = eProject.ProjectControl_ChangedBudget.ToString();
                        }
                        if (eProject.ProjectControl_CommittedPRPO != null)
                        {
                            txtCommitted_PRPO.Text = eProject.ProjectControl_CommittedPRPO.ToString();
                        }
                        if (eProject.ProjectControl_CommittedSSRs != null)
                        {
                            txtCommitted_SSRs.Text = eProject.ProjectControl_CommittedSSRs.ToString();
                        }
                        if (eProject.ProjectControl_Actual != null)
                        {
                            txtActual.Text = eProject.ProjectControl_Actual.ToString();
                        }
                        if (eProject.ProjectControl_MS_ResourcePlanReceived != null)
                        {
                            txtResourcePlanReceived.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_MS_ResourcePlanReceived);
                        }
                        // Reads PM_MA_SR, the same field that fills txtMA_SR further down, so both
                        // boxes show the same date.
                        if (eProject.PM_MA_SR != null)
                        {
                            txtMS_SR.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_MA_SR);
                        }
                        if (eProject.ProjectControl_MS_Approval != null)
                        {
                            txtMS_Approval.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_MS_Approval);
                        }
                        if (eProject.ProjectControl_MS_MC != null)
                        {
                            txtMS_MC.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_MS_MC);
                        }
                        if (eProject.ProjectControl_MS_Close != null)
                        {
                            txtMS_Close.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_MS_Close);
                        }
                        if (eProject.ProjectControl_BC_CloseDate != null)
                        {
                            txtBC_CloseDate.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_BC_CloseDate);
                        }
                        if (eProject.ProjectControl_PC_CancelDate != null)
                        {
                            txtCancelDate.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_PC_CancelDate);
                        }
                        txtCAPEXPlanNo.Text = eProject.CAPEXPlanNo;
                        txtGeneral_CDI.Text = eProject.PM_General_CDI;
                        if (eProject.PM_General_CostToComplete != null)
                        {
                            txtGeneral_CostToComplete.Text = eProject.PM_General_CostToComplete.ToString();
                        }
                        txtGeneral_Priority.Text = eProject.PM_General_Priority;
                        txtGeneral_Category.Text = eProject.PM_General_Category;
                        // Each of these three check boxes is ticked only when its date is present,
                        // and the date is then shown beside it. A null date leaves the box
                        // unticked and the date box empty.
                        if (eProject.PM_PP_PressureVessel != null)
                        {
                            cbPM_PressureVessel.Checked = true;
                            txtPM_PressureVessel.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_PP_PressureVessel);
                        }
                        if (eProject.PM_PP_PressurePiping != null)
                        {
                            cbPM_PressurePiping.Checked = true;
                            txtPM_PressurePiping.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_PP_PressurePiping);
                        }
                        if (eProject.PM_PP_SQIB != null)
                        {
                            cbPM_SQIB.Checked = true;
                            txtPM_SQIB.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_PP_SQIB);
                        }
                        if (eProject.PM_SC_ApprovedQty != null)
                        {
                            txtSC_ApprovedQty.Text = eProject.PM_SC_ApprovedQty.ToString();
                        }
                        if (eProject.PM_SC_ApprovedCost != null)
                        {
                            txtSC_ApprovedCost.Text = eProject.PM_SC_ApprovedCost.ToString();
                        }
                        if (eProject.PM_SC_PendingQty != null)
                        {
                            txtSC_PendingQty.Text = eProject.PM_SC_PendingQty.ToString();
                        }
                        if (eProject.PM_SC_PendingCost != null)
                        {
                            txtSC_PendingCost.Text = eProject.PM_SC_PendingCost.ToString();
                        }

                        // Milestone and revised-schedule dates in this section are each shown only
                        // when set, in the same yyyy-MM-dd form as above.
                        if (eProject.PM_MA_JobReveive != null)
                        {
                            txtMA_JobReveive.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_MA_JobReveive);
                        }
                        if (eProject.PM_MA_KickOffMeeting != null)
                        {
                            txtMA_KickOffMeeting.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_MA_KickOffMeeting);
                        }
                        if (eProject.PM_MA_SR != null)
                        {
                            txtMA_SR.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_MA_SR);
                        }
                        if (eProject.PM_MA_ProjectApproval != null)
                        {
                            txtProjectApproval.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_MA_ProjectApproval);
                        }
                        if (eProject.PM_LLEP_RevisedStart != null)
                        {
                            txtLLEP_RevisedStart.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_LLEP_RevisedStart);
                        }
                        if (eProject.PM_LLEP_RevisedEnd != null)
                        {
                            txtLLEP_RevisedEnd.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_LLEP_RevisedEnd);
                        }
                        if (eProject.PM_LLEP_ActualProgress != null)
                        {
                            txtLLEP_ActualProgress.Text = eProject.PM_LLEP_ActualProgress.ToString();
                        }

                        if (eProject.PM_Study_StartDate != null)
                        {
                            txtStartDate.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_Study_StartDate);
                        }
                        if (eProject.PM_Study_EndDate != null)
                        {
                            txtEndDate.Text = string.Format("{0:yyyy-MM-dd}", eProject.PM_Study_EndDate);
                        }
                        txtRemarks_Engineering.Text = eProject.PM_Remarks_Engineering;
                        // The CM procurement remark is shown here on a label with a
                        // "CM-Procurement：" prefix, next to the PM procurement remark box. When
                        // the CM remark is null or empty, the label text is left as it is.
                        if (!string.IsNullOrEmpty(eProject.CM_Remarks_Procurement))
                        {
                            lblCMProcurement.Text = "CM-Procurement：" + eProject.CM_Remarks_Procurement;
                        }
                        txtRemarks_Procurement.Text = eProject.PM_Remarks_Procurement;
                        ///绑定支持的人员
                        pMLists = PMService.GetPMByEprojectId(eProjectId);
                        // The list returned for this project is bound directly, without
                        // RecordCount or GetPagedDataTable, unlike the six grids bound at the end
                        // of Page_Load.
                        this.Grid2.DataSource = pMLists;
                        this.Grid2.DataBind();

                        // The CM revised schedule mirrors the PM one: revised start and end dates
                        // plus actual progress, each filled only when not null.
                        if (eProject.CM_CC_RevisedStart != null)
                        {
                            txtCCRevisedStart.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_CC_RevisedStart);
                        }
                        if (eProject.CM_CC_RevisedEnd != null)
                        {
                            txtCCRevisedEnd.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_CC_RevisedEnd);
                        }
                        if (eProject.CM_CC_AcutalProgress != null)
                        {
                            txtCCAcutalProgress.Text = eProject.CM_CC_AcutalProgress.ToString();
                        }

                        if (eProject.CM_CM_RevisedStart != null)
                        {
                            txtCM_RevisedStart.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_CM_RevisedStart);
                        }
                        if (eProject.CM_CM_RevisedEnd != null)
                        {
                            txtCM_RevisedEnd.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_CM_RevisedEnd);
                        }
                        if (eProject.CM_CM_AcutalProgress != null)
                        {
                            txtCM_AcutalProgress.Text = eProject.CM_CM_AcutalProgress.ToString();
                        }

                        if (eProject.CM_KickOffMetting != null)
                        {
                            txtCM_KickOffMetting.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_KickOffMetting);
                        }
                        if (eProject.CM_MA_MC != null)
                        {
                            txtCM_MA_MC.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_MA_MC);
                        }
                        if (eProject.CM_FC != null)
                        {
                            txtCM_FC.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_FC);
                        }
                        // The cost box in the CM section is filled from PM_General_CostToComplete,
                        // the same value shown in txtGeneral_CostToComplete.
                        if (eProject.PM_General_CostToComplete != null)
                        {
                            txtCM_Cost.Text = eProject.PM_General_CostToComplete.ToString();
                        }
                        if (eProject.CM_Punch_CKilledDate != null)
                        {
                            txtCM_Punch_CKilledDate.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_Punch_CKilledDate);
                        }

                        // These CM remark boxes take the raw strings. A null remark leaves its box
                        // empty.
                        txtConstruction.Text = eProject.CM_Remarks_Construction;
                        txtProcurement.Text = eProject.CM_Remarks_Procurement;
                        txtQualityHSE.Text = eProject.CM_Remarks_QualityHSE;
                        // This mirrors the CM label above. The PM procurement remark appears in
                        // the CM section with a "PM-Procurement：" prefix, and only when it is not
                        // empty.
                        if (!string.IsNullOrEmpty(eProject.PM_Remarks_Procurement))
                        {
                            lblPMProcurement.Text = "PM-Procurement：" + eProject.PM_Remarks_Procurement;
                        }
                        if (eProject.SQIB_PressureVessel != null)
                        {
                            txtPressureVessel.Text = string.Format("{0:yyyy-MM-dd}", eProject.SQIB_PressureVessel);
                        }
                        if (eProject.SQIB_PressurePiping != null)
                        {
                            txtPressurePiping.Text = string.Format("{0:yyyy-MM-dd}", eProject.SQIB_PressurePiping);
                        }
                        if (eProject.SQIB_SQIB != null)
                        {
                            txtSQIB.Text = string.Format("{0:yyyy-MM-dd}", eProject.SQIB_SQIB);
                        }
                        // Permit dates use a conditional expression instead of an if block. Null
                        // gives an empty string, and Convert.ToDateTime runs only for a present
                        // value, which is then formatted as yyyy-MM-dd. Every permit box is
                        // therefore assigned, even when its date is missing.
                        txtPermit_PPA_EnvAssess.Text = eProject.Permit_PPA_EnvAssess == null ? "" : Convert.ToDateTime(eProject.Permit_PPA_EnvAssess).ToString("yyyy-MM-dd");
                        txtPermit_PPA_EnergySaving.Text = eProject.Permit_PPA_EnergySaving == null ? "" : Convert.ToDateTime(eProject.Permit_PPA_EnergySaving).ToString("yyyy-MM-dd");
                        txtPermit_PPA_ProjectRegistration.Text = eProject.Permit_PPA_ProjectRegistration == null ? "" : Convert.ToDateTime(eProject.Permit_PPA_ProjectRegistration).ToString("yyyy-MM-dd");
                        txtPermit_PPA_PlanningPermit.Text = eProject.Permit_PPA_PlanningPermit == null ? "" : Convert.ToDateTime(eProject.Permit_PPA_PlanningPermit).ToString("yyyy-MM-dd");
                        txtPermit_PPA_SafetyConRev.Text = eProject.Permit_PPA_SafetyConRev == null ? "" : Convert.ToDateTime(eProject.Permit_PPA_SafetyConRev).ToString("yyyy-MM-dd");
                        txtPermit_PPA_SafetyDesignRev.Text = eProject.Permit_PPA_SafetyDesignRev == null ? "" : Convert.ToDateTime(eProject.Permit_PPA_SafetyDesignRev).ToString("yyyy-MM-dd");
                        txtPermit_PS_SafetyDesginReview.Text = eProject.Permit_PS_SafetyDesginReview == null ? "" : Convert.ToDateTime(eProject.Permit_PS_SafetyDesginReview).ToString("yyyy-MM-dd");
                        txtPermit_PPA_FFDesignReview.Text = eProject.Permit_PPA_FFDesignReview == null ? "" : Convert.ToDateTime(eProject.Permit_PPA_FFDesignReview).ToString("yyyy-MM-dd");
                        txtPermit_PS_EnvAssess.Text = eProject.Permit_PS_EnvAssess == null ? "" : Convert.ToDateTime(eProject.Permit_PS_EnvAssess).ToString("yyyy-MM-dd");
                        txtPermit_PS_EnergySaving.Text = eProject.Permit_PS_EnergySaving == null ? "" : Convert.ToDateTime(eProject.Permit_PS_EnergySaving).ToString("yyyy-MM-dd");
                        txtPermit_PS_ProjectRegistr.Text = eProject.Permit_PS_ProjectRegistr == null ? "" : Convert.ToDateTime(eProject.Permit_PS_ProjectRegistr).ToString("yyyy-MM-dd");
                        txtPermit_PS_PlanningPermit.Text = eProject.Permit_PS_PlanningPermit == null ? "" : Convert.ToDateTime(eProject.Permit_PS_PlanningPermit).ToString("yyyy-MM-dd");
                        txtPermit_PS_SafetyConReview.Text = eProject.Permit_PS_SafetyConReview == null ? "" : Convert.ToDateTime(eProject.Permit_PS_SafetyConReview).ToString("yyyy-MM-dd");
                        txtPermit_PS_FFDesginReview.Text = eProject.Permit_PS_FFDesginReview == null ? "" : Convert.ToDateTime(eProject.Permit_PS_FFDesginReview).ToString("yyyy-MM-dd");
                        txtPermit_PS_ConstPermit.Text = eProject.Permit_PS_ConstPermit == null ? "" : Convert.ToDateTime(eProject.Permit_PS_ConstPermit).ToString("yyyy-MM-dd");
                        txtPermit_PS_SafetyFinalAcc.Text = eProject.Permit_PS_SafetyFinalAcc == null ? "" : Convert.ToDateTime(eProject.Permit_PS_SafetyFinalAcc).ToString("yyyy-MM-dd");
                        txtPermit_PS_FFFinalAcc.Text = eProject.Permit_PS_FFFinalAcc == null ? "" : Convert.ToDateTime(eProject.Permit_PS_FFFinalAcc).ToString("yyyy-MM-dd");
                        txtPermit_PS_EnvFinalAcc.Text = eProject.Permit_PS_EnvFinalAcc == null ? "" : Convert.ToDateTime(eProject.Permit_PS_EnvFinalAcc).ToString("yyyy-MM-dd");
                        txtPermit_PS_ArchiveAccep.Text = eProject.Permit_PS_ArchiveAccep == null ? "" : Convert.ToDateTime(eProject.Permit_PS_ArchiveAccep).ToString("yyyy-MM-dd");
                        txtPermit_PS_3rdConstJian.Text = eProject.Permit_PS_3rdConstJian == null ? "" : Convert.ToDateTime(eProject.Permit_PS_3rdConstJian).ToString("yyyy-MM-dd");
                        txtPermit_PA_ConstPermit.Text = eProject.Permit_PA_ConstPermit == null ? "" : Convert.ToDateTime(eProject.Permit_PA_ConstPermit).ToString("yyyy-MM-dd");
                        txtPermit_PA_SafetyFinalACC.Text = eProject.Permit_PA_SafetyFinalACC == null ? "" : Convert.ToDateTime(eProject.Permit_PA_SafetyFinalACC).ToString("yyyy-MM-dd");
                        txtPermit_PA_FFFinalACC.Text = eProject.Permit_PA_FFFinalACC == null ? "" : Convert.ToDateTime(eProject.Permit_PA_FFFinalACC).ToString("yyyy-MM-dd");
                        txtPermit_PA_EnvFinalACC.Text = eProject.Permit_PA_EnvFinalACC == null ? "" : Convert.ToDateTime(eProject.Permit_PA_EnvFinalACC).ToString("yyyy-MM-dd");

                        #region 许可时间轴
                        // Each timeline check box is ticked when either date of its pair is set.
                        // For example, the environmental assessment box is ticked when only the
                        // PPA date is filled and the PS date is null. The earlier steps pair PS
                        // with PPA fields, while the construction permit and the three final
                        // acceptances pair PS with PA fields.
                        if (eProject.Permit_PS_EnvAssess != null || eProject.Permit_PPA_EnvAssess != null)
                        {
                            this.chkPermit_PS_EnvAssess.Checked = true;
                        }
                        if (eProject.Permit_PS_EnergySaving != null || eProject.Permit_PPA_EnergySaving != null)
                        {
                            this.chkPermit_PS_EnergySaving.Checked = true;
                        }
                        if (eProject.Permit_PS_ProjectRegistr != null || eProject.Permit_PPA_ProjectRegistration != null)
                        {
                            this.chkPermit_PS_ProjectRegistr.Checked = true;
                        }
                        if (eProject.Permit_PS_PlanningPermit != null || eProject.Permit_PPA_PlanningPermit != null)
                        {
                            this.chkPermit_PS_PlanningPermit.Checked = true;
                        }
                        if (eProject.Permit_PS_SafetyDesginReview != null || eProject.Permit_PPA_SafetyDesignRev != null)
                        {
                            this.chkPermit_PS_SafetyDesginReview.Checked = true;
                        }
                        if (eProject.Permit_PS_FFDesginReview != null || eProject.Permit_PPA_FFDesignReview != null)
                        {
                            this.chkPermit_PS_FFDesginReview.Checked = true;
                        }
                        if (eProject.Permit_PS_ConstPermit != null || eProject.Permit_PA_ConstPermit != null)
                        {
                            this.chkPermit_PS_ConstPermit.Checked = true;
                        }
                        if (eProject.Permit_PS_SafetyFinalAcc != null || eProject.Permit_PA_SafetyFinalACC != null)
                        {
                            this.chkPermit_PS_SafetyFinalAcc.Checked = true;
                        }
                        if (eProject.Permit_PS_FFFinalAcc != null || eProject.Permit_PA_FFFinalACC != null)
                        {
                            this.chkPermit_PS_FFFinalAcc.Checked = true;
                        }
                        if (eProject.Permit_PS_EnvFinalAcc != null || eProject.Permit_PA_EnvFinalACC != null)
                        {
                            this.chkPermit_PS_EnvFinalAcc.Checked = true;
                        }
                        // The archive acceptance and third-party construction boxes have no paired
                        // field, so each depends only on its own PS date.
                        if (eProject.Permit_PS_ArchiveAccep != null)
                        {
                            this.chkPermit_PS_ArchiveAccep.Checked = true;
                        }
                        if (eProject.Permit_PS_3rdConstJian != null)
                        {
                            this.chkPermit_PS_3rdConstJian.Checked = true;
                        }
                        #endregion

                        // The six grids are bound only after a project was found. Each bind makes
                        // its own database call, keyed on the same request id, and starts from the
                        // grid's default page index, page size and sort.
                        this.BindGridTDC();
                        this.BindGridLessonsLearned();
                        this.BindGridAreaConcern();
                        this.BindGridPunch();
                        this.BindGridFCRLog();
                        this.BindGridKeyQuantity();
                    }
                }
            }
        }
        /// <summary>
        /// Loads every lessons-learned row of the project and binds the result of
        /// GetPagedDataTable. The query returns all matching rows. RecordCount is set to that full
        /// count, and then the table is passed together with the grid, whose PageIndex, PageSize
        /// and sort settings are set by the handlers below.
        /// </summary>
        private void BindGridLessonsLearned()
        {
            string strSql2 = @"SELECT LessonsLearnedId,Id,JobNo,PostBy,EntryDate,AppliedDiscip,Stage,Keyword,Description,RootCause,LessonLearned FROM dbo.Editor_LessonsLearned WHERE EProjectId=@eprojectId";
            List<SqlParameter> listStr2 = new List<SqlParameter>();
            // The id is read from the request each time rather than from a field, so the method
            // also works when a postback handler calls it. This holds only as long as the request
            // still carries eProjectId.
            string eProjectId= Request.Params["eProjectId"];
            // Sending the id as a SqlParameter keeps the request value out of the SQL text.
            listStr2.Add(new SqlParameter("@eprojectId", eProjectId));
            SqlParameter[] parameter = listStr2.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql2, parameter);
            // RecordCount is the total before paging, which lets the pager work out the page
            // count. For example, 45 rows with a page size of 20 give three pages, the last
            // holding 5 rows.
            GridLessonLearned.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(GridLessonLearned, tb);
            GridLessonLearned.DataSource = table;
            GridLessonLearned.DataBind();
        }
        /// <summary>
        /// Stores the page the user chose and rebinds. The full query runs again on every page
        /// change, and only the page selection differs.
        /// </summary>
        protected void GridLessonLearned_PageIndexChange(object sender, GridPageEventArgs e)
        {
            GridLessonLearned.PageIndex = e.NewPageIndex;
            BindGridLessonsLearned();
        }

        /// <summary>
        /// The dropdown values must parse as integers, or Convert.ToInt32 throws a FormatException.
        /// The new size is stored before rebinding so that GetPagedDataTable receives it with the
        /// grid.
        /// </summary>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridLessonLearned.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGridLessonsLearned();
        }

        /// <summary>
        /// The sort field and direction from the event are stored on the grid before rebinding. The
        /// SQL has no ORDER BY, so any ordering has to come from these grid settings, which are
        /// passed along with the table.
        /// </summary>
        protected void GridLessonLearned_Sort(object sender, GridSortEventArgs e)
        {
            GridLessonLearned.SortDirection = e.SortDirection;
            GridLessonLearned.SortField = e.SortField;
            this.BindGridLessonsLearned();
        }

        /// <summary>
        /// Follows the same flow as BindGridLessonsLearned, for the TDC rows of the project: a full
        /// query by project id, the total into RecordCount, and then the table from
        /// GetPagedDataTable is bound.
        /// </summary>
        private void BindGridTDC()
        {
            string strSql2 = @"SELECT TDCId, EProjectId, Type, Disc, A1Pages, ReceiveHC, ReceivePDF, ReceiveNative, PublishPDF, PublishNative, ToPlant, ToCHA, Remarks  FROM dbo.Editor_TDC WHERE EProjectId=@eprojectId ";
            List<SqlParameter> listStr2 = new List<SqlParameter>();
            string eProjectId = Request.Params["eProjectId"];
            listStr2.Add(new SqlParameter("@eprojectId", eProjectId));
            SqlParameter[] parameter = listStr2.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql2, parameter);
            GridTDC.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(GridTDC, tb);
            GridTDC.DataSource = table;
            GridTDC.DataBind();
        }
        /// <summary>
        /// Sets the requested TDC page and rebinds; the query is run again in full.
        /// </summary>
        protected void GridTDC_PageIndexChange(object sender, GridPageEventArgs e)
        {
            GridTDC.PageIndex = e.NewPageIndex;
            BindGridTDC();
        }

        /// <summary>
        /// Applies the size chosen in ddlTDCPageSize, whose values must be integer strings, and
        /// rebinds with it.
        /// </summary>
        protected void ddlTDCPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridTDC.PageSize = Convert.ToInt32(ddlTDCPageSize.SelectedValue);
            this.BindGridTDC();
        }

        /// <summary>
        /// Records the TDC sort column and direction before the rebind, so the next bind passes
        /// them along with the grid.
        /// </summary>
        protected void GridTDC_Sort(object sender, GridSortEventArgs e)
        {
            GridTDC.SortDirection = e.SortDirection;
            GridTDC.SortField = e.SortField;
            this.BindGridTDC();
        }

        /// <summary>
        /// Loads the project's area-of-concern rows, names included as stored in the table, and
        /// binds them in the same paged way as the other grids.
        /// </summary>
        private void BindGridAreaConcern()
        {
            string strSql2 = @"SELECT AreaConcernId,EProjectId,SN,EntryDate,CreatedByName,CategoryCauseName,Remark FROM dbo.Editor_AreaConcern WHERE EProjectId=@eprojectId";
            List<SqlParameter> listStr2 = new List<SqlParameter>();
            string eProjectId = Request.Params["eProjectId"];
            listStr2.Add(new SqlParameter("@eprojectId", eProjectId));
            SqlParameter[] parameter = listStr2.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql2, parameter);
            GridAreaConcern.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(GridAreaConcern, tb);
            GridAreaConcern.DataSource = table;
            GridAreaConcern.DataBind();
        }
        /// <summary>
        /// Moves the area-of-concern grid to the chosen page and queries again.
        /// </summary>
        protected void GridAreaConcern_PageIndexChange(object sender, GridPageEventArgs e)
        {
            GridAreaConcern.PageIndex = e.NewPageIndex;
            BindGridAreaConcern();
        }

        /// <summary>
        /// ddlAreaConcern sets the page size for this grid only; each grid has its own size
        /// dropdown and keeps its own PageSize.
        /// </summary>
        protected void ddlAreaConcern_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridAreaConcern.PageSize = Convert.ToInt32(ddlAreaConcern.SelectedValue);
            this.BindGridAreaConcern();
        }

        /// <summary>
        /// Stores the sort settings for the area-of-concern grid and then rebinds.
        /// </summary>
        protected void GridAreaConcern_Sort(object sender, GridSortEventArgs e)
        {
            GridAreaConcern.SortDirection = e.SortDirection;
            GridAreaConcern.SortField = e.SortField;
            this.BindGridAreaConcern();
        }

        /// <summary>
        /// SELECT * returns every column of Editor_Punch, so the grid's columns can bind to any
        /// field of that table, and a column added to the table also arrives here.
        /// </summary>
        private void BindGridPunch()
        {
            string strSql2 = @"SELECT * FROM dbo.Editor_Punch WHERE EProjectId=@eprojectId";
            List<SqlParameter> listStr2 = new List<SqlParameter>();
            string eProjectId = Request.Params["eProjectId"];
            listStr2.Add(new SqlParameter("@eprojectId", eProjectId));
            SqlParameter[] parameter = listStr2.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql2, parameter);
            GridPunch.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(GridPunch, tb);
            GridPunch.DataSource = table;
            GridPunch.DataBind();
        }
        /// <summary>
        /// Moves the punch grid to the chosen page and queries again.
        /// </summary>
        protected void GridPunch_PageIndexChange(object sender, GridPageEventArgs e)
        {
            GridPunch.PageIndex = e.NewPageIndex;
            BindGridPunch();
        }

        /// <summary>
        /// Sets the punch grid's page size from ddlPunch, which must hold integer values, and
        /// rebinds.
        /// </summary>
        protected void ddlPunch_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridPunch.PageSize = Convert.ToInt32(ddlPunch.SelectedValue);
            this.BindGridPunch();
        }

        /// <summary>
        /// Stores the punch grid's sort settings before the rebind reads them.
        /// </summary>
        protected void GridPunch_Sort(object sender, GridSortEventArgs e)
        {
            GridPunch.SortDirection = e.SortDirection;
            GridPunch.SortField = e.SortField;
            this.BindGridPunch();
        }

        /// <summary>
        /// Loads all FCR log columns for the project with SELECT * and binds them in the same paged
        /// way as the other grids.
        /// </summary>
        private void BindGridFCRLog()
        {
            string strSql2 = @"SELECT * FROM dbo.Editor_FCRLog WHERE EProjectId=@eprojectId";
            List<SqlParameter> listStr2 = new List<SqlParameter>();
            string eProjectId = Request.Params["eProjectId"];
            listStr2.Add(new SqlParameter("@eprojectId", eProjectId));
            SqlParameter[] parameter = listStr2.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql2, parameter);
            GridFCRLog.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(GridFCRLog, tb);
            GridFCRLog.DataSource = table;
            GridFCRLog.DataBind();
        }
        /// <summary>
        /// Moves the FCR log grid to the chosen page and queries again.
        /// </summary>
        protected void GridFCRLog_PageIndexChange(object sender, GridPageEventArgs e)
        {
            GridFCRLog.PageIndex = e.NewPageIndex;
            BindGridFCRLog();
        }

        /// <summary>
        /// Sets the FCR log page size from ddlFCRLog and rebinds.
        /// </summary>
        protected void ddlFCRLog_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridFCRLog.PageSize = Convert.ToInt32(ddlFCRLog.SelectedValue);
            this.BindGridFCRLog();
        }

        /// <summary>
        /// Records the FCR log sort column and direction, then rebinds.
        /// </summary>
        protected void GridFCRLog_Sort(object sender, GridSortEventArgs e)
        {
            GridFCRLog.SortDirection = e.SortDirection;
            GridFCRLog.SortField = e.SortField;
            this.BindGridFCRLog();
        }

        private void BindGridKeyQuantity()
        {
            var listStr = new List<SqlParameter>
                    {
                        new SqlParameter("@eprojectId",Request.Params["eProjectId"]),
                    };
            SqlParameter[] parameter = listStr.ToArray();
            // Whatever columns Proc_KeyQuantityLists returns are what GridKeyQuantity can bind,
            // and its full row count becomes RecordCount.
            DataTable tb = SQLHelper.GetDataTableRunProc("Proc_KeyQuantityLists", parameter);
            GridKeyQuantity.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(GridKeyQuantity, tb);
            GridKeyQuantity.DataSource = table;
            GridKeyQuantity.DataBind();
        }
        /// <summary>
        /// Moves the key quantity grid to the chosen page and runs the stored procedure again.
        /// </summary>
        protected void GridKeyQuantity_PageIndexChange(object sender, GridPageEventArgs e)
        {
            GridKeyQuantity.PageIndex = e.NewPageIndex;
            this.BindGridKeyQuantity();
        }

        /// <summary>
        /// Sets the key quantity page size from ddlKeyQuantity, whose values must parse as
        /// integers, and rebinds.
        /// </summary>
        protected void ddlKeyQuantity_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridKeyQuantity.PageSize = Convert.ToInt32(ddlKeyQuantity.SelectedValue);
            this.BindGridKeyQuantity();
        }

        /// <summary>
        /// Stores the sort settings for the key quantity grid before calling the stored procedure
        /// again.
        /// </summary>
        protected void GridKeyQuantity_Sort(object sender, GridSortEventArgs e)
        {
            GridKeyQuantity.SortDirection = e.SortDirection;
            GridKeyQuantity.SortField = e.SortField;
            this.BindGridKeyQuantity();
        }
        #endregion
    }
}
