/*
 * Runs the edit dialog for one project's PM section, with the project picked by the EProjectId
 * request parameter. On first load Page_Load fills the dropdowns and fields from the project
 * record, computes LLEP progress through btnCalculated_Click, binds the per-discipline schedule
 * grid and shows the PM and EM groups according to the user's role or assignment.
 * Grid1_RowDataBound decides which date cells of that grid can be edited. btnSave_Click compares
 * the form with the stored record to build a log text, writes the fields and each grid row, then
 * reloads the project to move its job status forward, possibly mark it Closed, and send reminder
 * emails that have not yet been sent successfully. The checkbox and date-box handlers keep each
 * pressure vessel, pressure piping and SQIB flag in step with its date.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using FineUIPro;
using Newtonsoft.Json.Linq;
using System.Data;

namespace FineUIPro.Web.EditorManage
{
    public partial class PMEditorEdit : PageBase
    {
        private List<Model.Editor_PM> projectControlLists = new List<Model.Editor_PM>();
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All setup runs only on the first GET. On postbacks the controls keep their posted
            // state, so running this again would overwrite the user's edits with stored values.
            if (!IsPostBack)
            {
                // view=1 opens the dialog read-only by hiding Calculate and Save. The fields are
                // still filled below, and Close still works.
                if (Request.Params["view"] == "1")
                {
                    this.btnCalculated.Hidden = true;
                    this.btnSave.Hidden = true;
                }
                // Close hides the dialog on the client without a postback, so nothing is saved.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // The CDI and Category lists come from the constant groups "PM-CDI" and
                // "PM-Category". The project stores the item text, not the value, so the loader
                // below maps the text back to a value and the save path writes SelectedItem.Text.
                BLL.ConstService.InitConstValueDropDownList(this.drpPM_General_CDI, "PM-CDI", true);
                BLL.ConstService.InitConstValueDropDownList(this.drpPM_General_Category, "PM-Category", true);
                // Reason For Critical comes from a system constant group. Unlike CDI and Category,
                // it is stored and restored by its value.
                BLL.ConstValue.InitSysConstDropDownList(drpReasonForCritical, "ReasonForCritical", false);
                // The three team lists and three personnel lists are each filled with a blank
                // first entry. They must be filled before the stored ids are selected below.
                DepartService.InitDepartDropDownList(drpDelaybyteam1, true);
                DepartService.InitDepartDropDownList(drpDelaybyteam2, true);
                DepartService.InitDepartDropDownList(drpDelaybyteam3, true);
                Sys_UserService.InitUserDropDownList(drpDelaybypersonel1, true);
                Sys_UserService.InitUserDropDownList(drpDelaybypersonel2, true);
                Sys_UserService.InitUserDropDownList(drpDelaybypersonel3, true);

                // Without EProjectId only the lists and the date limits are set, and every field
                // stays empty.
                string EProjectId = Request.Params["EProjectId"];
                if (!string.IsNullOrEmpty(EProjectId))
                {
                    // This one project row supplies every field of the form, the LLEP dates, the
                    // notice label and the data used to decide whether the PM and EM groups are
                    // shown.
                    Model.Editor_EProject edf = BLL.EProjectService.GeteProjectById(EProjectId);
                    // Each pressure flag can only set its checkbox to true, so an unset or false
                    // flag leaves the box in its initial state. The matching date box is filled on
                    // its own line and is blank when the date is null.
                    if (edf.PM_PressureVesselChecked == true)
                    {
                        this.cbPM_PressureVessel.Checked = true;
                    }
                    this.txtPM_PressureVessel.Text = edf.PM_PP_PressureVessel.HasValue ? Convert.ToDateTime(edf.PM_PP_PressureVessel).ToString("yyyy-MM-dd") : "";
                    if (edf.PM_PressurePipingChecked == true)
                    {
                        this.cbPM_PressurePiping.Checked = true;
                    }
                    this.txtPM_PressurePiping.Text = edf.PM_PP_PressurePiping.HasValue ? Convert.ToDateTime(edf.PM_PP_PressurePiping).ToString("yyyy-MM-dd") : "";
                    if (edf.PM_SQIBChecked == true)
                    {
                        this.cbPM_SQIB.Checked = true;
                    }
                    this.txtPM_SQIB.Text = edf.PM_PP_SQIB.HasValue ? Convert.ToDateTime(edf.PM_PP_SQIB).ToString("yyyy-MM-dd") : "";

                    // The stored CDI is item text. Its constant is looked up by that text within
                    // "PM-CDI" and its ConstValue is selected. An empty stored text leaves the
                    // list on its initial entry.
                    if (!string.IsNullOrEmpty(edf.PM_General_CDI))
                    {
                        this.drpPM_General_CDI.SelectedValue = BLL.ConstService.GetConstListByTextAndGroupId(edf.PM_General_CDI, "PM-CDI").ConstValue;
                    }
                    // Cost To Complete shows the decimal's default string, or blank when null. On
                    // save the box text goes back through GetNewDecimalOrZero.
                    this.txtPM_General_CostToComplete.Text = edf.PM_General_CostToComplete.HasValue ? edf.PM_General_CostToComplete.ToString() : "";
                    if (!string.IsNullOrEmpty(edf.PM_General_Category))
                    {
                        this.drpPM_General_Category.SelectedValue = BLL.ConstService.GetConstListByTextAndGroupId(edf.PM_General_Category, "PM-Category").ConstValue;
                    }
                    // Critical and Reason For Critical are selected directly by their stored
                    // values, with no text lookup.
                    if (!string.IsNullOrEmpty(edf.PM_Critical))
                    {
                        this.drpCritical.SelectedValue = edf.PM_Critical;
                    }
                    if (!string.IsNullOrEmpty(edf.PM_ReasonForCritical))
                    {
                        this.drpReasonForCritical.SelectedValue = edf.PM_ReasonForCritical;
                    }
                    // Every date is shown as yyyy-MM-dd and is blank when null, which is the text
                    // the save path parses back with GetNewDateTime.
                    this.txtPM_MA_JobReveive.Text = edf.PM_MA_JobReveive.HasValue ? Convert.ToDateTime(edf.PM_MA_JobReveive).ToString("yyyy-MM-dd") : "";
                    this.txtPM_MA_KickOffMeeting.Text = edf.PM_MA_KickOffMeeting.HasValue ? Convert.ToDateTime(edf.PM_MA_KickOffMeeting).ToString("yyyy-MM-dd") : "";
                    this.txtPM_MA_SR.Text = edf.PM_MA_SR.HasValue ? Convert.ToDateTime(edf.PM_MA_SR).ToString("yyyy-MM-dd") : "";
                    this.txtPM_MA_ProjectApproval.Text = edf.PM_MA_ProjectApproval == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.PM_MA_ProjectApproval);
                    this.txtPlanning_Approval.Text = edf.PM_Planning_Approval == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.PM_Planning_Approval);
                    this.txtPre_Approval.Text = edf.PM_Pre_Approval == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.PM_Pre_Approval);
                    // When no revised start is stored, the forecast LLEP start falls back to the
                    // scheduled start from project control. On save, whatever text is shown here
                    // is written to PM_LLEP_RevisedStart, so the first save turns the fallback
                    // into a stored revised date.
                    if (edf.PM_LLEP_RevisedStart.HasValue)
                    {
                        this.txtPM_LLEP_RevisedStart.Text = string.Format("{0:yyyy-MM-dd}", edf.PM_LLEP_RevisedStart);
                    }
                    else if (edf.ProjectControl_LP_SchStart.HasValue)
                    {
                        this.txtPM_LLEP_RevisedStart.Text = string.Format("{0:yyyy-MM-dd}", edf.ProjectControl_LP_SchStart);
                    }
                    // The actual tick is set both ways here, unlike the pressure flags above. A
                    // null flag shows as unticked.
                    if (edf.PM_LLEP_RevisedStartIsAct == true)
                    {
                        this.cbLLEP_RevisedStart.Checked = true;
                    }
                    else
                    {
                        this.cbLLEP_RevisedStart.Checked = false;
                    }
                    // The end date follows the same fallback: the revised end if stored, otherwise
                    // the scheduled end from project control.
                    if (edf.PM_LLEP_RevisedEnd.HasValue)
                    {
                        this.txtPM_LLEP_RevisedEnd.Text = string.Format("{0:yyyy-MM-dd}", edf.PM_LLEP_RevisedEnd);
                    }
                    else if (edf.ProjectControl_LP_SchEnd.HasValue)
                    {
                        this.txtPM_LLEP_RevisedEnd.Text = string.Format("{0:yyyy-MM-dd}", edf.ProjectControl_LP_SchEnd);
                    }
                    if (edf.PM_LLEP_RevisedEndIsAct == true)
                    {
                        this.cbLLEP_RevisedEnd.Checked = true;
                    }
                    else
                    {
                        this.cbLLEP_RevisedEnd.Checked = false;
                    }
                    // Shows the stored progress. The btnCalculated_Click call below replaces it
                    // whenever both LLEP dates are filled and differ.
                    this.txtPM_LLEP_ActualProgress.Text = Convert.ToString(edf.PM_LLEP_ActualProgress);
                    this.txtPM_Remarks_Engineering.Text = edf.PM_Remarks_Engineering;
                    this.txtPM_Remarks_Procurement.Text = edf.PM_Remarks_Procurement;
                    this.txtStartDate.Text = edf.PM_Study_StartDate == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.PM_Study_StartDate);
                    this.txtEndDate.Text = edf.PM_Study_EndDate == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.PM_Study_EndDate);
                    // OutSourceType is selected by its stored value, and null keeps the list's
                    // initial selection. The save path writes null when the value "0" is selected.
                    if (!string.IsNullOrEmpty(edf.OutSourceType))
                    {
                        this.drpOutSourceType.SelectedValue = edf.OutSourceType;
                    }
                    // CM procurement remarks appear only as label text after a fixed caption.
                    // Nothing on this page writes them back.
                    if (!string.IsNullOrEmpty(edf.CM_Remarks_Procurement))
                    {
                        this.lblCMProcurement.Text = "CM-Procurement：" + edf.CM_Remarks_Procurement;
                    }

                    // Job section dates follow the same yyyy-MM-dd, blank-when-null rule.
                    this.txtPlanEHSReview_Files.Text = edf.Job_PlanEHSReview_Files == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.Job_PlanEHSReview_Files);
                    this.txtEHSReview_Files_Meeting.Text = edf.Job_EHSReview_Meeting == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.Job_EHSReview_Meeting);
                    this.txtEHSReview_Files.Text = edf.Job_EHSReview_Files == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.Job_EHSReview_Files);
                    this.txtEstimate_Worksheet.Text = edf.Job_Estimate_Worksheet == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.Job_Estimate_Worksheet);
                    this.txtBudget.Text = edf.Job_Budget == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.Job_Budget);
                    this.txtTecoAlarm_Study.Text = edf.Job_TecoAlarm_Study == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.Job_TecoAlarm_Study);
                    this.txtPlan_IFC.Text = edf.Job_Plan_IFC == null ? "" : string.Format("{0:yyyy-MM-dd}", edf.Job_Plan_IFC);
                    // A stored delay team or personnel id is selected only when it is present.
                    if (!string.IsNullOrEmpty(edf.Job_Delaybyteam1))
                    {
                        this.drpDelaybyteam1.SelectedValue = edf.Job_Delaybyteam1;
                    }
                    if (!string.IsNullOrEmpty(edf.Job_Delaybyteam2))
                    {
                        this.drpDelaybyteam2.SelectedValue = edf.Job_Delaybyteam2;
                    }
                    if (!string.IsNullOrEmpty(edf.Job_Delaybyteam3))
                    {
                        this.drpDelaybyteam3.SelectedValue = edf.Job_Delaybyteam3;
                    }
                    if (!string.IsNullOrEmpty(edf.Job_Delaybypersonel1))
                    {
                        this.drpDelaybypersonel1.SelectedValue = edf.Job_Delaybypersonel1;
                    }
                    if (!string.IsNullOrEmpty(edf.Job_Delaybypersonel2))
                    {
                        this.drpDelaybypersonel2.SelectedValue = edf.Job_Delaybypersonel2;
                    }
                    if (!string.IsNullOrEmpty(edf.Job_Delaybypersonel3))
                    {
                        this.drpDelaybypersonel3.SelectedValue = edf.Job_Delaybypersonel3;
                    }
                    this.txtRemark1.Text = edf.Job_Remark1;
                    this.txtRemark2.Text = edf.Job_Remark2;
                    this.txtRemark3.Text = edf.Job_Remark3;

                    // Computes LLEP progress from the two date boxes just filled. It must run
                    // after them, because it does nothing while either box is empty. The handler
                    // ignores sender and e, so null is passed for both.
                    btnCalculated_Click(null, null);

                    // Loads this project's Editor_PM rows, each carrying a discipline name. An
                    // empty list leaves the grid unbound, and the save loop then finds no rows.
                    List<Model.Editor_PM> pmlist = BLL.PMService.GetPMByEprojectId(EProjectId);
                    if (pmlist.Count > 0)
                    {
                        this.Grid1.DataSource = pmlist;
                        this.Grid1.DataBind();
                    }
                    // A filled vessel or piping date forces its box to be ticked even if the
                    // stored flag is false, so the next save stores a flag that follows the date.
                    // SQIB has no such step.
                    if (!string.IsNullOrEmpty(this.txtPM_PressureVessel.Text.Trim()))
                    {
                        this.cbPM_PressureVessel.Checked = true;
                    }
                    if (!string.IsNullOrEmpty(this.txtPM_PressurePiping.Text.Trim()))
                    {
                        this.cbPM_PressurePiping.Checked = true;
                    }
                    // The fixed role id sees both the PM and EM groups. Otherwise, a user who is
                    // both project manager and EM manager sees both, the EM manager alone sees
                    // only EM, and the project manager alone sees only PM. Any other user keeps
                    // both groups as initially declared. The both-roles test must come before the
                    // single-role tests, because each of those hides the other group.
                    if (CurrUser.RoleId == "39be6729-aecc-46cb-bfe2-08e6974c557f")
                    {
                        this.gpPM.Hidden = false;
                        this.gpEM.Hidden = false;
                    }
                    else if (CurrUser.UserId == edf.ProjectControl_ProjectManagerId && CurrUser.UserId == edf.ProjectControl_EMManagerId)
                    {
                        this.gpEM.Hidden = false;
                        this.gpPM.Hidden = false;
                    }
                    else if (CurrUser.UserId == edf.ProjectControl_EMManagerId)
                    {
                        this.gpEM.Hidden = false;
                        this.gpPM.Hidden = true;
                    }
                    else if (CurrUser.UserId == edf.ProjectControl_ProjectManagerId)
                    {
                        this.gpEM.Hidden = true;
                        this.gpPM.Hidden = false;
                    }
                }
                #region 时间选择
                // Milestone dates cannot be picked after the moment of this first load. These
                // limits are set even without a project id, and the other date boxes have no
                // limit.
                this.txtPM_MA_JobReveive.MaxDate = DateTime.Now;
                this.txtPM_MA_KickOffMeeting.MaxDate = DateTime.Now;
                this.txtPM_MA_SR.MaxDate = DateTime.Now;
                this.txtPM_MA_ProjectApproval.MaxDate = DateTime.Now;
                #endregion
            }
        }
        #endregion

        #region 表格行绑定事件
        /// <summary>
        /// 是否可编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            // Runs once per bound row, and items that are not Editor_PM are left alone. FineUIPro
            // treats a cell carrying the f-grid-cell-uneditable class as not editable, so setting
            // that class is how each lock below works; the row data itself is unchanged.
            Model.Editor_PM drv = e.DataItem as Model.Editor_PM;
            if (drv != null)
            {
                var DisciplinesWBSName = drv.DisciplinesWBSName.ToString();
                // Looks for any D01_IFC document of this project whose Disc contains the
                // discipline name as a substring. For example, a name such as "Piping" would match
                // a Disc such as "03_Piping". One match is enough to lock the row's revised end.
                var Disc = BLL.Funs.DB.Editor_TDC.Where(x => x.EProjectId == drv.EProjectId && x.Type == "D01_IFC" && x.Disc.Contains(DisciplinesWBSName)).Select(x => x.Disc).FirstOrDefault();
                // A Disc that is found but empty counts as no match.
                if (Disc != null && !string.IsNullOrEmpty(Disc))
                {
                    RenderField RevisedEnd = this.Grid1.FindColumn("RevisedEnd") as RenderField;
                    e.CellCssClasses[RevisedEnd.ColumnIndex] = "f-grid-cell-uneditable";
                }
                // These three disciplines have all four date cells locked for every user,
                // including the fixed role. Locking RevisedEnd again has no extra effect because
                // it assigns the same class.
                if (DisciplinesWBSName == "PID" || DisciplinesWBSName == "Document" || DisciplinesWBSName == "Cost Estimate")
                {
                    RenderField SchStart = this.Grid1.FindColumn("SchStart") as RenderField;
                    e.CellCssClasses[SchStart.ColumnIndex] = "f-grid-cell-uneditable";
                    RenderField SchEnd = this.Grid1.FindColumn("SchEnd") as RenderField;
                    e.CellCssClasses[SchEnd.ColumnIndex] = "f-grid-cell-uneditable";
                    RenderField RevisedStart = this.Grid1.FindColumn("RevisedStart") as RenderField;
                    e.CellCssClasses[RevisedStart.ColumnIndex] = "f-grid-cell-uneditable";
                    RenderField RevisedEnd = this.Grid1.FindColumn("RevisedEnd") as RenderField;
                    e.CellCssClasses[RevisedEnd.ColumnIndex] = "f-grid-cell-uneditable";
                }
                else
                {
                    // For other disciplines, only the fixed role id and the user
                    // BLL.Const.sysglyUserId may edit the scheduled dates. For everyone else
                    // SchStart and SchEnd are locked, while the revised dates stay editable unless
                    // the IFC check above locked RevisedEnd.
                    if(CurrUser.RoleId!= "39be6729-aecc-46cb-bfe2-08e6974c557f" && CurrUser.UserId != BLL.Const.sysglyUserId)
                    {
                        RenderField SchStart = this.Grid1.FindColumn("SchStart") as RenderField;
                        e.CellCssClasses[SchStart.ColumnIndex] = "f-grid-cell-uneditable";
                        RenderField SchEnd = this.Grid1.FindColumn("SchEnd") as RenderField;
                        e.CellCssClasses[SchEnd.ColumnIndex] = "f-grid-cell-uneditable";
                    }
                }
            }
        }
        #endregion
       
        #region 数据项的保存
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // When the original budget is above this threshold, a Small Invest or Projects job
            // also needs the D30_FC final report date before it can close, making 8 required dates
            // instead of 7.
            int unitPrice = 1000000;
            {
                // Contents collects one old-to-new entry per changed field, then any job status
                // change, then a success suffix. It is written to the system log once, near the
                // end.
                string Contents = string.Empty;
                string EProjectId = Request.Params["EProjectId"];
                // The record is loaded before any write, so every comparison below sees the stored
                // values. The same object then receives the new values and is saved. If no project
                // matches, no fields are saved, but the grid rows still are.
                Model.Editor_EProject edef = BLL.EProjectService.GeteProjectById(EProjectId);
                if (edef != null)
                {
                    // Every log text starts with the job number followed by a PM tag.
                    Contents = edef.ProjectControl_JobNo + "_PM：";
                    // A dropdown entry is skipped only when nothing was stored and the placeholder
                    // "null" is still selected. Otherwise the stored text is compared with the
                    // selected item's text. For example, stored null with item "X" chosen logs
                    // empty to X, while stored "X" with "X" still chosen logs nothing.
                    if (edef.PM_General_CDI != null || this.drpPM_General_CDI.SelectedValue != "null")
                    {
                        if (edef.PM_General_CDI != this.drpPM_General_CDI.SelectedItem.Text)
                        {

                            Contents += "CDI 由" + edef.PM_General_CDI + "修改为" + this.drpPM_General_CDI.SelectedItem.Text + "，";
                        }
                    }
                    // OutSource Type uses "0", not "null", as its no-selection value, and it is
                    // compared against the item text.
                    if (edef.OutSourceType != null || this.drpOutSourceType.SelectedValue != "0")
                    {
                        if (edef.OutSourceType != this.drpOutSourceType.SelectedItem.Text)
                        {

                            Contents += "OutSource Type 由" + edef.OutSourceType + "修改为" + this.drpOutSourceType.SelectedItem.Text + "，";
                        }
                    }
                    if (edef.PM_General_Category != null || this.drpPM_General_Category.SelectedValue != "null")
                    {
                        if (edef.PM_General_Category != this.drpPM_General_Category.SelectedItem.Text)
                        {
                            Contents += "Category 由" + edef.PM_General_Category + "修改为" + this.drpPM_General_Category.SelectedItem.Text + "，";
                        }
                    }
                    // Critical compares the stored value with the selected item's text, while the
                    // save below stores the selected value.
                    if (edef.PM_Critical != null || this.drpCritical.SelectedValue != "null")
                    {
                        if (edef.PM_Critical != this.drpCritical.SelectedItem.Text)
                        {
                            Contents += "Critical 由" + edef.PM_Critical + "修改为" + this.drpCritical.SelectedItem.Text + "，";
                        }
                    }
                    // Reason For Critical is compared by value. The old value's display text is
                    // looked up in the ReasonForCritical constants, so the old text is empty when
                    // the stored value is null or no longer listed.
                    if (edef.PM_ReasonForCritical != drpReasonForCritical.SelectedValue)
                    {
                        var reason =  BLL.Funs.DB.Sys_Const.Where(x => x.ConstValue == edef.PM_ReasonForCritical && x.GroupId == "ReasonForCritical").FirstOrDefault();
                        Contents += "Reason For Critical 由" + (reason != null ? reason.ConstText : "") + "修改为" + drpReasonForCritical.SelectedItem.Text + "，";
                    }
                    // A null flag counts as false, so a flag never set and a box left unticked log
                    // nothing. The log shows each boolean as its True/False text.
                    if ((edef.PM_PressureVesselChecked ?? false) != this.cbPM_PressureVessel.Checked)
                    {
                        Contents += "Pressure Vessel 由" + (edef.PM_PressureVesselChecked ?? false) + "修改为" + this.cbPM_PressureVessel.Checked + "，";
                    }
                    if ((edef.PM_PressurePipingChecked ?? false) != this.cbPM_PressurePiping.Checked)
                    {
                        Contents += "Pressure Piping 由" + (edef.PM_PressurePipingChecked ?? false) + "修改为" + this.cbPM_PressurePiping.Checked + "，";
                    }
                    if ((edef.PM_SQIBChecked ?? false) != this.cbPM_SQIB.Checked)
                    {
                        Contents += "SQIB 由" + (edef.PM_SQIBChecked ?? false) + "修改为" + this.cbPM_SQIB.Checked + "，";
                    }

                    // Dates are compared after parsing the trimmed box text with GetNewDateTime,
                    // so only a different date logs an entry, not a different spelling of the same
                    // date. The old date is shown as yyyy-MM-dd and the new one as typed.
                    if (edef.PM_MA_JobReveive != BLL.Funs.GetNewDateTime(this.txtPM_MA_JobReveive.Text.Trim()))
                    {
                        Contents += "Job Reveive 由" + (edef.PM_MA_JobReveive == null ? "" : string.Format("{0:yyyy-MM-dd}", edef.PM_MA_JobReveive)) + "修改为" + this.txtPM_MA_JobReveive.Text.Trim() + "，";
                    }
                    if (edef.PM_MA_KickOffMeeting != BLL.Funs.GetNewDateTime(this.txtPM_MA_KickOffMeeting.Text.Trim()))
                    {
                        Contents += "Kick-off Meeting 由" + (edef.PM_MA_KickOffMeeting == null ? "" : string.Format("{0:yyyy-MM-dd}", edef.PM_MA_KickOffMeeting)) + "修改为" + this.txtPM_MA_KickOffMeeting.Text.Trim() + "，";
                    }
                    if (edef.PM_MA_SR != BLL.Funs.GetNewDateTime(this.txtPM_MA_SR.Text.Trim()))
                    {
                        Contents += "SR1/2 由" + (edef.PM_MA_SR == null ? "" : string.Format("{0:yyyy-MM-dd}", edef.PM_MA_SR)) + "修改为" + this.txtPM_MA_SR.Text.Trim() + "，";
                    }


                    if (edef.PM_MA_ProjectApproval != BLL.Funs.GetNewDateTime(this.txtPM_MA_ProjectApproval.Text.Trim()))
                    {
                        Contents += "Project Approval 由" + (edef.PM_MA_ProjectApproval == null ? "" : string.Format("{0:yyyy-MM-dd}", edef.PM_MA_ProjectApproval)) + "修改为" + this.txtPM_MA_ProjectApproval.Text.Trim() + "，";
                    }
                    if (edef.PM_Planning_Approval != BLL.Funs.GetNewDateTime(this.txtPlanning_Approval.Text.Trim()))
                    {
                        Contents += "Planning Cost Approval 由" + (edef.PM_Planning_Approval == null ? "" : string.Format("{0:yyyy-MM-dd}", edef.PM_Planning_Approval)) + "修改为" + this.txtPlanning_Approval.Text.Trim() + "，";
                    }
                    if (edef.PM_Pre_Approval != BLL.Funs.GetNewDateTime(this.txtPre_Approval.Text.Trim()))
                    {
                        Contents += "Pre-Approval 由" + (edef.PM_Pre_Approval == null ? "" : string.Format("{0:yyyy-MM-dd}", edef.PM_Pre_Approval)) + "修改为" + this.txtPre_Approval.Text.Trim() + "，";
                    }

                    // The LLEP forecast dates are compared with the stored values, not with the
                    // scheduled fallback the loader may have shown. A fallback that is shown and
                    // saved unchanged therefore still logs a change from empty.
                    if (edef.PM_LLEP_RevisedStart != BLL.Funs.GetNewDateTime(this.txtPM_LLEP_RevisedStart.Text.Trim()))
                    {
                        Contents += "LLEP_Forecast Start 由" + (edef.PM_LLEP_RevisedStart == null ? "" : string.Format("{0:yyyy-MM-dd}", edef.PM_LLEP_RevisedStart)) + "修改为" + this.txtPM_LLEP_RevisedStart.Text.Trim() + "，";
                    }
                    if ((edef.PM_LLEP_RevisedStartIsAct ?? false) != this.cbLLEP_RevisedStart.Checked)
                    {
                        Contents += "LLEP_Forecast Start Actual 由" + (edef.PM_LLEP_RevisedStartIsAct ?? false) + "修改为" + this.cbLLEP_RevisedStart.Checked + "，";
                    }
                    if (edef.PM_LLEP_RevisedEnd != BLL.Funs.GetNewDateTime(this.txtPM_LLEP_RevisedEnd.Text.Trim()))
                    {
                        Contents += "LLEP_Forecast End 由" + (edef.PM_LLEP_RevisedEnd == null ? "" : string.Format("{0:yyyy-MM-dd}", edef.PM_LLEP_RevisedEnd)) + "修改为" + this.txtPM_LLEP_RevisedEnd.Text.Trim() + "，";
                    }
                    if ((edef.PM_LLEP_RevisedEndIsAct ?? false) != this.cbLLEP_RevisedEnd.Checked)
                    {
                        Contents += "LLEP_Forecast End Actual 由" + (edef.PM_LLEP_RevisedEndIsAct ?? false) + "修改为" + this.cbLLEP_RevisedEnd.Checked + "，";
                    }
                    if (edef.PM_Study_StartDate != BLL.Funs.GetNewDateTime(this.txtStartDate.Text.Trim()))
                    {
                        Contents += "Forecast Start 由" + (edef.PM_Study_StartDate == null ? "" : string.Format("{0:yyyy-MM-dd}", edef.PM_Study_StartDate)) + "修改为" + this.txtStartDate.Text.Trim() + "，";
                    }
                    if (edef.PM_Study_EndDate != BLL.Funs.GetNewDateTime(this.txtEndDate.Text.Trim()))
                    {
                        Contents += "Forecast End 由" + (edef.PM_Study_EndDate == null ? "" : string.Format("{0:yyyy-MM-dd}", edef.PM_Study_EndDate)) + "修改为" + this.txtEndDate.Text.Trim() + "，";
                    }
                    // Remarks are compared after trimming the box, while the stored text is used
                    // as is. The save below also trims, so saving the same text a second time logs
                    // nothing.
                    if (edef.PM_Remarks_Engineering != this.txtPM_Remarks_Engineering.Text.Trim())
                    {
                        Contents += "Engineering 由" + edef.PM_Remarks_Engineering + "修改为" + this.txtPM_Remarks_Engineering.Text.Trim() + "，";
                    }
                    if (edef.PM_Remarks_Procurement != this.txtPM_Remarks_Procurement.Text.Trim())
                    {
                        Contents += "Procurement 由" + edef.PM_Remarks_Procurement + "修改为" + this.txtPM_Remarks_Procurement.Text.Trim() + "，";
                    }

                    // All comparisons are done. From here the same object is overwritten with the
                    // form values, and EProjectId is set to the request id it was loaded by.
                    edef.EProjectId = EProjectId;
                    // The placeholder "null" clears CDI. Otherwise the item text, not the value,
                    // is stored, which matches the text lookup in the loader.
                    if (this.drpPM_General_CDI.SelectedValue != "null")
                    {
                        edef.PM_General_CDI = this.drpPM_General_CDI.SelectedItem.Text;
                    }
                    else
                    {
                        edef.PM_General_CDI = null;
                    }
                    edef.PM_General_CostToComplete = BLL.Funs.GetNewDecimalOrZero(this.txtPM_General_CostToComplete.Text.Trim());
                    if (this.drpPM_General_Category.SelectedValue != "null")
                    {
                        edef.PM_General_Category = this.drpPM_General_Category.SelectedItem.Text;
                    }
                    else
                    {
                        edef.PM_General_Category = null;
                    }                 
                    // Critical and Reason are stored as the selected values with no placeholder
                    // check, so a blank entry's value is stored as it is.
                    edef.PM_Critical = this.drpCritical.SelectedValue;  
                    edef.PM_ReasonForCritical = this.drpReasonForCritical.SelectedValue;
                    // Forecast dates come from the boxes, which may still hold the scheduled
                    // fallback from the first load.
                    edef.PM_LLEP_RevisedStart = BLL.Funs.GetNewDateTime(this.txtPM_LLEP_RevisedStart.Text.Trim());
                    edef.PM_LLEP_RevisedEnd = BLL.Funs.GetNewDateTime(this.txtPM_LLEP_RevisedEnd.Text.Trim());
                    // Actual ticks are stored as true or null, never false. The ?? false in the
                    // log comparison treats both unticked states the same.
                    if (cbLLEP_RevisedStart.Checked)
                    {
                        edef.PM_LLEP_RevisedStartIsAct = true;
                    }
                    else
                    {
                        edef.PM_LLEP_RevisedStartIsAct = null;
                    }
                    if (cbLLEP_RevisedEnd.Checked)
                    {
                        edef.PM_LLEP_RevisedEndIsAct = true;
                    }
                    else
                    {
                        edef.PM_LLEP_RevisedEndIsAct = null;
                    }
                    // Recomputes progress from the current LLEP boxes before the box is read. This
                    // way the saved progress matches the dates being saved even if Calculate was
                    // not pressed.
                    btnCalculated_Click(null, null);
                    // An empty box keeps the stored progress. Convert.ToDecimal uses the current
                    // culture and throws on text that is not a number.
                    if (this.txtPM_LLEP_ActualProgress.Text.Trim() != string.Empty)
                    {
                        edef.PM_LLEP_ActualProgress = Convert.ToDecimal(this.txtPM_LLEP_ActualProgress.Text.Trim());
                    }
                    // Milestone and approval dates are written as parsed from the boxes. The
                    // status rules below read them back through the reloaded record.
                    edef.PM_MA_JobReveive = BLL.Funs.GetNewDateTime(this.txtPM_MA_JobReveive.Text.Trim());
                    edef.PM_MA_KickOffMeeting = BLL.Funs.GetNewDateTime(this.txtPM_MA_KickOffMeeting.Text.Trim());
                    edef.PM_MA_SR = BLL.Funs.GetNewDateTime(this.txtPM_MA_SR.Text.Trim());
                    edef.PM_MA_ProjectApproval = BLL.Funs.GetNewDateTime(this.txtPM_MA_ProjectApproval.Text.Trim());
                    edef.PM_Pre_Approval = BLL.Funs.GetNewDateTime(this.txtPre_Approval.Text.Trim());
                    edef.PM_Planning_Approval = BLL.Funs.GetNewDateTime(this.txtPlanning_Approval.Text.Trim());
                    edef.PM_Remarks_Engineering = this.txtPM_Remarks_Engineering.Text.Trim();
                    edef.PM_Remarks_Procurement = this.txtPM_Remarks_Procurement.Text.Trim();
                    // Pressure dates are stored as parsed, and the flags below are stored as plain
                    // true/false from the boxes.
                    edef.PM_PP_PressureVessel = BLL.Funs.GetNewDateTime(this.txtPM_PressureVessel.Text.Trim());
                    edef.PM_PP_PressurePiping = BLL.Funs.GetNewDateTime(this.txtPM_PressurePiping.Text.Trim());
                    edef.PM_PP_SQIB = BLL.Funs.GetNewDateTime(this.txtPM_SQIB.Text.Trim());
                    edef.PM_Study_StartDate = BLL.Funs.GetNewDateTime(this.txtStartDate.Text.Trim());
                    edef.PM_Study_EndDate = BLL.Funs.GetNewDateTime(this.txtEndDate.Text.Trim());
                    edef.PM_PressureVesselChecked = this.cbPM_PressureVessel.Checked;
                    edef.PM_PressurePipingChecked = this.cbPM_PressurePiping.Checked;
                    edef.PM_SQIBChecked = this.cbPM_SQIB.Checked;

                    // OutSourceType stores the selected value, or null when "0" is selected.
                    if (this.drpOutSourceType.SelectedValue != "0")
                    {
                        edef.OutSourceType = this.drpOutSourceType.SelectedValue;
                    }
                    else
                    {
                        edef.OutSourceType = null;
                    }

                    // Job section dates are written the same way as the PM dates.
                    edef.Job_PlanEHSReview_Files = BLL.Funs.GetNewDateTime(this.txtPlanEHSReview_Files.Text.Trim());
                    edef.Job_EHSReview_Meeting = BLL.Funs.GetNewDateTime(this.txtEHSReview_Files_Meeting.Text.Trim());
                    edef.Job_Budget = BLL.Funs.GetNewDateTime(this.txtBudget.Text.Trim());
                    edef.Job_EHSReview_Files = BLL.Funs.GetNewDateTime(this.txtEHSReview_Files.Text.Trim());
                    edef.Job_Estimate_Worksheet = BLL.Funs.GetNewDateTime(this.txtEstimate_Worksheet.Text.Trim());
                    edef.Job_Plan_IFC = BLL.Funs.GetNewDateTime(this.txtPlan_IFC.Text.Trim());
                    edef.Job_TecoAlarm_Study = BLL.Funs.GetNewDateTime(this.txtTecoAlarm_Study.Text.Trim());
                    // A delay team or person is written only when an entry other than the
                    // placeholder is chosen. Choosing the placeholder leaves the stored id
                    // unchanged.
                    if (drpDelaybyteam1.SelectedValue != "null")
                    {
                        edef.Job_Delaybyteam1 = this.drpDelaybyteam1.SelectedValue;
                    }
                    if (drpDelaybyteam2.SelectedValue != "null")
                    {
                        edef.Job_Delaybyteam2 = this.drpDelaybyteam2.SelectedValue;
                    }
                    if (drpDelaybyteam3.SelectedValue != "null")
                    {
                        edef.Job_Delaybyteam3 = this.drpDelaybyteam3.SelectedValue;
                    }

                    if (drpDelaybypersonel1.SelectedValue != "null")
                    {
                        edef.Job_Delaybypersonel1 = this.drpDelaybypersonel1.SelectedValue;
                    }
                    if (drpDelaybypersonel2.SelectedValue != "null")
                    {
                        edef.Job_Delaybypersonel2 = this.drpDelaybypersonel2.SelectedValue;
                    }
                    if (drpDelaybypersonel3.SelectedValue != "null")
                    {
                        edef.Job_Delaybypersonel3 = this.drpDelaybypersonel3.SelectedValue;
                    }
                    // Job remarks are trimmed and stored, even when empty.
                    edef.Job_Remark1 = this.txtRemark1.Text.Trim();
                    edef.Job_Remark2 = this.txtRemark2.Text.Trim();
                    edef.Job_Remark3 = this.txtRemark3.Text.Trim();
                    // The modify date and person are stamped on every save, even when no field
                    // changed.
                    edef.ModifyDate = DateTime.Now;
                    edef.ModifyPerson = this.CurrUser.UserId;
                    // Persists the PM fields through UpdateProject with the "PM" argument. This
                    // must happen before the grid and status steps, which reload the project and
                    // rely on these values being stored.
                    BLL.EProjectService.UpdateProject(edef, "PM");
                }

                // FineUIPro's GetMergedData returns every grid row with the client's edits merged
                // in, and each item holds its cell values under "values". With no bound rows the
                // loop is skipped.
                var rowDatas = Grid1.GetMergedData();
                if (rowDatas.Count > 0)
                {
                    int I = 0;
                    foreach (var mergedRow in rowDatas)
                    {
                        var PMId = Grid1.DataKeys[I][0].ToString();
                        var values = mergedRow.Value<JObject>("values");
                        // Each date cell is parsed with GetNewDateTime. All four are written back
                        // even when unchanged, including cells that row binding showed as locked.
                        DateTime? SchStart = BLL.Funs.GetNewDateTime(values.Value<string>("SchStart").ToString());
                        DateTime? SchEnd= BLL.Funs.GetNewDateTime(values.Value<string>("SchEnd").ToString());
                        DateTime? RevisedStart = BLL.Funs.GetNewDateTime(values.Value<string>("RevisedStart").ToString());
                        DateTime? RevisedEnd = BLL.Funs.GetNewDateTime(values.Value<string>("RevisedEnd").ToString());
                        var proKey = BLL.Funs.DB.Editor_PM.FirstOrDefault(x => x.PMId == PMId);
                        if (proKey != null)
                        {
                            proKey.SchStart = SchStart;
                            proKey.SchEnd = SchEnd;
                            proKey.RevisedStart = RevisedStart;
                            proKey.RevisedEnd = RevisedEnd;
                            // The actual flags arrive as text. Convert.ToBoolean accepts "true"
                            // and "false" in any case, returns false for null, and throws on any
                            // other text.
                            proKey.RevisedStartIsAct = Convert.ToBoolean(values.Value<string>("RevisedStartIsAct"));
                            proKey.RevisedEndIsAct = Convert.ToBoolean(values.Value<string>("RevisedEndIsAct"));
                            // Each row is committed on its own, so a failure on a later row leaves
                            // the earlier rows saved.
                            BLL.Funs.DB.SubmitChanges();
                        }
                        I++;
                    }
                }
                #region 数据库表更新项目完工日期
                // Reloaded after UpdateProject so the status rules see the new PM dates together
                // with the CM, permit and project control fields that this page does not edit.
                Model.Editor_EProject edf = BLL.EProjectService.GeteProjectById(edef.EProjectId);
                if (edf != null)
                {
                    // The status before the rules run, used only to log a change.
                    string oldJobStatus = edf.ProjectControl_JobStatus;
                    // Each stage rule tests the new dates on edf but the previous status on edef,
                    // the snapshot taken before this save. edf's status is never read by the
                    // rules, so a later matching rule simply overwrites an earlier one. For
                    // example, edef status "Not Start" with planning approval set and no project
                    // approval gives Study.
                    if ((edf.PM_MA_ProjectApproval == null || edf.PM_MA_ProjectApproval.ToString() == "") && edf.PM_Planning_Approval != null)
                    {
                        if (edef.ProjectControl_JobStatus == null || edef.ProjectControl_JobStatus == "" || edef.ProjectControl_JobStatus == "Not Start")
                            edf.ProjectControl_JobStatus = "Study";//项目列表JobStatus项目状态为等于study，
                    }
                    // For Other jobs, project approval without an MC date sets On Going, whatever
                    // the previous status was.
                    if (edf.ProjectControl_JobType == "Other")
                    {
                        if (edf.PM_MA_ProjectApproval != null && edf.CM_MA_MC == null)
                        {
                            edf.ProjectControl_JobStatus = "On Going";
                        }
                    }
                    // IFC counts as received when a D01_IFC record for discipline "00_ALL" has a
                    // hard-copy receive date.
                    var tdcPDF = BLL.Funs.DB.Editor_TDC.Where(x => x.EProjectId == edf.EProjectId && x.Type == "D01_IFC" && x.Disc == "00_ALL" && x.ReceiveHC != null);
                    if (edf.ProjectControl_JobType != "Other")
                    {
                        // A non-Other job with project approval but no received 00_ALL IFC goes to
                        // Detailed Design, from no status or any listed earlier stage.
                        if (edf.PM_MA_ProjectApproval != null && tdcPDF.Count() == 0)
                        {
                            if (edef.ProjectControl_JobStatus == null || edef.ProjectControl_JobStatus == "" || edef.ProjectControl_JobStatus == "On Going" || edef.ProjectControl_JobStatus == "Study" || edef.ProjectControl_JobStatus == "Not Start")
                                edf.ProjectControl_JobStatus = "Detailed Design";
                        }
                    }                    
                    // A received 00_ALL IFC, or any D01_IFC row with Disc "90_NA", moves an
                    // approved non-Other job to In Procurement. For example, with previous status
                    // Study, project approval set and only a 90_NA row, the rule above first sets
                    // Detailed Design and this rule replaces it with In Procurement.
                    var tdcIFC = BLL.Funs.DB.Editor_TDC.Where(x => x.EProjectId == edf.EProjectId && x.Type == "D01_IFC" && x.Disc == "00_ALL" && x.ReceiveHC != null);
                    var tdcNA = BLL.Funs.DB.Editor_TDC.Where(x => x.EProjectId == edf.EProjectId && x.Type == "D01_IFC" && x.Disc == "90_NA");
                    if (edf.ProjectControl_JobType != "Other")
                    {
                        if (edf.PM_MA_ProjectApproval != null && (tdcIFC.Count() > 0 || tdcNA.Count() > 0))
                        {
                            if (edef.ProjectControl_JobStatus == null || edef.ProjectControl_JobStatus == "" || edef.ProjectControl_JobStatus == "Detailed Design" || edef.ProjectControl_JobStatus == "On Going" || edef.ProjectControl_JobStatus == "Study" || edef.ProjectControl_JobStatus=="Not Start")
                                edf.ProjectControl_JobStatus = "In Procurement";
                        }
                    }
                    
                    // An MC date sets MC from no status or any listed stage up to In Construction.
                    // A previous status outside that list is left alone by this rule.
                    if (edf.CM_MA_MC != null)
                    {
                        if (edef.ProjectControl_JobStatus == null || edef.ProjectControl_JobStatus == "" || edef.ProjectControl_JobStatus == "In Procurement" || edef.ProjectControl_JobStatus == "In Construction" || edef.ProjectControl_JobStatus == "Detailed Design" || edef.ProjectControl_JobStatus == "On Going" || edef.ProjectControl_JobStatus == "Study" || edef.ProjectControl_JobStatus == "Not Start")
                            edf.ProjectControl_JobStatus = "MC";
                    }
                    // Permits count as finished when each of the Safety, FF and Env pairs (PS and
                    // PA final acceptance) is either fully set or fully empty, in these seven
                    // combinations: all three set, Safety only, Safety and FF, Safety and Env, FF
                    // and Env, Env only, or none set. A pair with only one of its two dates set
                    // matches none of them.
                    bool isPermitFinished = false;
                    if (edf.Permit_PS_SafetyFinalAcc != null && edf.Permit_PA_SafetyFinalACC != null && edf.Permit_PS_FFFinalAcc != null && edf.Permit_PA_FFFinalACC != null && edf.Permit_PS_EnvFinalAcc != null && edf.Permit_PA_EnvFinalACC != null)
                    {
                        isPermitFinished = true;
                    }
                    if (edf.Permit_PS_SafetyFinalAcc != null && edf.Permit_PA_SafetyFinalACC != null && edf.Permit_PS_FFFinalAcc == null && edf.Permit_PA_FFFinalACC == null && edf.Permit_PS_EnvFinalAcc == null && edf.Permit_PA_EnvFinalACC == null)
                    {
                        isPermitFinished = true;
                    }
                    if (edf.Permit_PS_SafetyFinalAcc != null && edf.Permit_PA_SafetyFinalACC != null && edf.Permit_PS_FFFinalAcc != null && edf.Permit_PA_FFFinalACC != null && edf.Permit_PS_EnvFinalAcc == null && edf.Permit_PA_EnvFinalACC == null)
                    {
                        isPermitFinished = true;
                    }
                    if (edf.Permit_PS_SafetyFinalAcc != null && edf.Permit_PA_SafetyFinalACC != null && edf.Permit_PS_FFFinalAcc == null && edf.Permit_PA_FFFinalACC == null && edf.Permit_PS_EnvFinalAcc != null && edf.Permit_PA_EnvFinalACC != null)
                    {
                        isPermitFinished = true;
                    }
                    if (edf.Permit_PS_SafetyFinalAcc == null && edf.Permit_PA_SafetyFinalACC == null && edf.Permit_PS_FFFinalAcc != null && edf.Permit_PA_FFFinalACC != null && edf.Permit_PS_EnvFinalAcc != null && edf.Permit_PA_EnvFinalACC != null)
                    {
                        isPermitFinished = true;
                    }
                    if (edf.Permit_PS_SafetyFinalAcc == null && edf.Permit_PA_SafetyFinalACC == null && edf.Permit_PS_FFFinalAcc == null && edf.Permit_PA_FFFinalACC == null && edf.Permit_PS_EnvFinalAcc != null && edf.Permit_PA_EnvFinalACC != null)
                    {
                        isPermitFinished = true;
                    }
                    if (edf.Permit_PS_SafetyFinalAcc == null && edf.Permit_PA_SafetyFinalACC == null && edf.Permit_PS_FFFinalAcc == null && edf.Permit_PA_FFFinalACC == null && edf.Permit_PS_EnvFinalAcc == null && edf.Permit_PA_EnvFinalACC == null)
                    {
                        isPermitFinished = true;
                    }
                    // Closing is attempted only once permits are finished. Each job type then
                    // needs a fixed set of dates, and each source adds at most one date, so a full
                    // count means every source has a date.
                    if (isPermitFinished)
                    {
                        if (edef.ProjectControl_JobType == "MOC")
                        {
                            // MOC jobs need four dates: the D02_AS-BUILT hard copy, the D03_MD PDF
                            // receipt, the BC close date and the registration date.
                            List<DateTime> dateTimes = new List<DateTime>();
                            // pdf As-Build
                            Model.Editor_TDC model = BLL.TDCService.GetTDCByEprojectId(edef.EProjectId, "D02_AS-BUILT");
                            if (model != null)
                            {
                                if (model.ReceiveHC != null)
                                {
                                    dateTimes.Add(Convert.ToDateTime(model.ReceiveHC));
                                }
                            }
                            // 控制中心闭环日期
                            Model.Editor_TDC model2 = BLL.TDCService.GetTDCByEprojectId(edef.EProjectId, "D03_MD");
                            if (model2 != null)
                            {
                                if (model2.ReceivePDF != null)
                                {
                                    dateTimes.Add(Convert.ToDateTime(model2.ReceivePDF));
                                }
                            }
                            //控制交工闭环日期
                            if (edef.ProjectControl_BC_CloseDate != null)
                            {
                                dateTimes.Add(Convert.ToDateTime(edef.ProjectControl_BC_CloseDate));
                            }
                            //投产命令
                            if (edef.CM_Date_of_Registration != null)
                            {
                                dateTimes.Add(Convert.ToDateTime(edef.CM_Date_of_Registration));
                            }
                            // An ascending sort puts the latest date last, and that date becomes
                            // the closed date. For example, with all four present and the
                            // registration date the latest, ClosedDate is the registration date
                            // and the status is Closed. With only three dates the job stays open.
                            dateTimes.Sort();
                            if (dateTimes.Count == 4)
                            {
                                edf.ProjectControl_ClosedDate = dateTimes[3];
                                edf.ProjectControl_JobStatus = "Closed";
                            }
                        }
                        else if (edef.ProjectControl_JobType == "Small Invest" || edef.ProjectControl_JobType == "Projects")
                        {
                            // Small Invest and Projects jobs need seven dates: the as-built hard
                            // copy, BC close, the D03_MD PDF, the punch killed date, the D11_MC
                            // and D12_RFSU hard copies, and registration.
                            List<DateTime> dateTimes = new List<DateTime>();
                            // pdf As-Build
                            Model.Editor_TDC model = BLL.TDCService.GetTDCByEprojectId(edef.EProjectId, "D02_AS-BUILT");
                            if (model != null)
                            {
                                if (model.ReceiveHC != null)
                                {
                                    dateTimes.Add(Convert.ToDateTime(model.ReceiveHC));
                                }
                            }
                            //控制交工闭环日期
                            if (edef.ProjectControl_BC_CloseDate != null)
                            {
                                dateTimes.Add(Convert.ToDateTime(edef.ProjectControl_BC_CloseDate));
                            }
                            // 控制中心闭环日期
                            Model.Editor_TDC model2 = BLL.TDCService.GetTDCByEprojectId(edef.EProjectId, "D03_MD");
                            if (model2 != null)
                            {
                                if (model2.ReceivePDF != null)
                                {
                                    dateTimes.Add(Convert.ToDateTime(model2.ReceivePDF));
                                }
                            }
                            // 含糊项PU结束日期
                            if (edef.CM_Punch_CKilledDate != null)
                            {
                                dateTimes.Add(Convert.ToDateTime(edef.CM_Punch_CKilledDate));
                            }
                            //含糊项MC日期
                            Model.Editor_TDC model3 = BLL.TDCService.GetTDCByEprojectId(edef.EProjectId, "D11_MC");
                            if (model3 != null)
                            {
                                if (model3.ReceiveHC != null)
                                {
                                    dateTimes.Add(Convert.ToDateTime(model3.ReceiveHC));
                                }
                            }
                            //投产命令
                            if (edef.CM_Date_of_Registration != null)
                            {
                                dateTimes.Add(Convert.ToDateTime(edef.CM_Date_of_Registration));
                            }
                            //RFSU
                            Model.Editor_TDC model4 = BLL.TDCService.GetTDCByEprojectId(edef.EProjectId, "D12_RFSU");
                            if (model4 != null)
                            {
                                if (model4.ReceiveHC != null)
                                {
                                    dateTimes.Add(Convert.ToDateTime(model4.ReceiveHC));
                                }
                            }
                            // A null original budget fails this comparison and takes the
                            // seven-date path. For example, a budget of 1,500,000 needs the D30_FC
                            // hard copy as an eighth date, while a budget of exactly 1,000,000
                            // does not.
                            if (edef.ProjectControl_OrginalBudget > unitPrice)
                            {
                                //最终报告
                                Model.Editor_TDC model5 = BLL.TDCService.GetTDCByEprojectId(edef.EProjectId, "D30_FC");
                                if (model5 != null)
                                {
                                    if (model5.ReceiveHC != null)
                                    {
                                        dateTimes.Add(Convert.ToDateTime(model5.ReceiveHC));
                                    }
                                }
                                dateTimes.Sort();
                                if (dateTimes.Count == 8)
                                {
                                    edf.ProjectControl_ClosedDate = dateTimes[7];
                                    edf.ProjectControl_JobStatus = "Closed";
                                }
                            }
                            else
                            {
                                dateTimes.Sort();
                                if (dateTimes.Count == 7)
                                {
                                    edf.ProjectControl_ClosedDate = dateTimes[6];
                                    edf.ProjectControl_JobStatus = "Closed";
                                }
                            }
                        }
                        else if (edef.ProjectControl_JobType == "Other")
                        {
                            // Other jobs need three dates: the as-built hard copy, BC close and
                            // the D03_MD PDF.
                            List<DateTime> dateTimes = new List<DateTime>();
                            // pdf As-Built
                            Model.Editor_TDC model = BLL.TDCService.GetTDCByEprojectId(edef.EProjectId, "D02_AS-BUILT");
                            if (model != null)
                            {
                                if (model.ReceiveHC != null)
                                {
                                    dateTimes.Add(Convert.ToDateTime(model.ReceiveHC));
                                }
                            }
                            //控制交工闭环日期
                            if (edef.ProjectControl_BC_CloseDate != null)
                            {
                                dateTimes.Add(Convert.ToDateTime(edef.ProjectControl_BC_CloseDate));
                            }
                            // 控制中心闭环日期
                            Model.Editor_TDC model2 = BLL.TDCService.GetTDCByEprojectId(edef.EProjectId, "D03_MD");
                            if (model2 != null)
                            {
                                if (model2.ReceivePDF != null)
                                {
                                    dateTimes.Add(Convert.ToDateTime(model2.ReceivePDF));
                                }
                            }
                            dateTimes.Sort();
                            if (dateTimes.Count == 3)
                            {
                                edf.ProjectControl_ClosedDate = dateTimes[2];
                                edf.ProjectControl_JobStatus = "Closed";
                            }
                        }
                    }
                    // A status change from any rule above, including Closed, is added to the log
                    // before the success suffix.
                    if (oldJobStatus != edf.ProjectControl_JobStatus)
                    {
                        Contents += "Job Status 由" + oldJobStatus + "修改为" + edf.ProjectControl_JobStatus + "，";
                    }
                    Contents += "操作成功！";
                    // Writes one log entry per save with the user id and the collected text, even
                    // when no field changed.
                    Sys_LogService.AddLog(CurrUser.UserId, Contents);
                    // Passes the reloaded record, with its new status and any closed date, to
                    // UpdateProjectJobStatus.
                    edf.EProjectId = edef.EProjectId;
                    BLL.EProjectService.UpdateProjectJobStatus(edf);
                }
                #endregion
                #region 项目到通知提醒
                // Reloaded once more so the reminders test the status that was just written.
                Model.Editor_EProject edef1 = BLL.EProjectService.GeteProjectById(EProjectId);
                if (edef1 != null)
                {
                    // Reminders use the current box ticks and the stored status. Each one is sent
                    // only if no send-log entry has a subject containing the title and a status
                    // containing the success text, so each reminder title goes out at most once
                    // after a successful send.
                    if (this.cbPM_PressureVessel.Checked && edef1.ProjectControl_JobStatus == "In Construction")
                    {
                        string title = edf.ProjectControl_JobNo + "-压力管道报备提醒";
                        int count = Funs.DB.Email_SendLog.Where(x => x.EmailTile.Contains(title) && x.EmailStatus.Contains("发送成功")).Count();
                        if (count == 0)
                        {
                            NameValueCollection collection = new NameValueCollection();
                            collection.Add("projectName", edef.ProjectControl_JobTitle.ToString().Trim());
                            collection.Add("projectNo", edef.ProjectControl_JobNo.ToString().Trim());
                            // EmailSendMessage receives the project loaded before the save, a
                            // template code, and the project name and number values.
                            EmailSendMessage(edef, "WPR", collection, "1", "0");
                        }
                    }
                    // When the job is at MC, the vessel registration reminder is sent. After it is
                    // sent, the stored vessel date is set to three months after the MC date.
                    if (this.cbPM_PressureVessel.Checked && edef1.ProjectControl_JobStatus == "MC")
                    {
                        string title = edf.ProjectControl_JobNo + "-压力容器注册提醒";
                        int count = Funs.DB.Email_SendLog.Where(x => x.EmailTile.Contains(title) && x.EmailStatus.Contains("发送成功")).Count();
                        if (count == 0)
                        {
                            NameValueCollection collection = new NameValueCollection();
                            collection.Add("projectName", edef.ProjectControl_JobTitle.ToString().Trim());
                            collection.Add("projectNo", edef.ProjectControl_JobNo.ToString().Trim());
                            EmailSendMessage(edef, "PVRR", collection, "1", "0");
                            if (edef1.CM_MA_MC != null)
                            {
                                edef1.EProjectId = EProjectId;
                                // AddMonths keeps the day of the month unless the target month is
                                // shorter, in which case it uses that month's last day, so the
                                // 31st can become the 30th.
                                edef1.PM_PP_PressureVessel = edef1.CM_MA_MC.Value.AddMonths(3);
                                // Only this stored date is written, through UpdateProjectJobTime.
                                // The form box is not changed here.
                                BLL.EProjectService.UpdateProjectJobTime(edef1);
                            }
                        }
                    }
                    if (this.cbPM_PressurePiping.Checked && edef1.ProjectControl_JobStatus == "In Construction")
                    {
                        string title = edf.ProjectControl_JobNo + "-压力管道报备提醒";
                        int count = Funs.DB.Email_SendLog.Where(x => x.EmailTile.Contains(title) && x.EmailStatus.Contains("发送成功")).Count();
                        if (count == 0)
                        {
                            NameValueCollection collection = new NameValueCollection();
                            collection.Add("projectName", edef.ProjectControl_JobTitle.ToString().Trim());
                            collection.Add("projectNo", edef.ProjectControl_JobNo.ToString().Trim());
                            EmailSendMessage(edef, "WPP", collection, "1", "0");
                        }
                    }
                    // The QIB reminder needs only the tick, whatever the status.
                    if (this.cbPM_SQIB.Checked)
                    {
                        string title = edf.ProjectControl_JobNo + "-QIB监检提醒";
                        int count = Funs.DB.Email_SendLog.Where(x => x.EmailTile.Contains(title) && x.EmailStatus.Contains("发送成功")).Count();
                        if (count == 0)
                        {
                            NameValueCollection collection = new NameValueCollection();
                            collection.Add("projectName", edef.ProjectControl_JobTitle.ToString().Trim());
                            collection.Add("projectNo", edef.ProjectControl_JobNo.ToString().Trim());
                            EmailSendMessage(edef, "QIBIR", collection, "1", "0");
                        }
                    }
                }
                #endregion
            }
            // Runs whether or not the project was found. It hides the dialog and posts back the
            // page that opened it.
            ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 压力容器选择
        /// <summary>
        /// 压力容器选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPM_PressureVessel_TextChanged(object sender, EventArgs e)
        {
            // Typing or clearing a vessel date ticks or unticks its box, so the saved flag follows
            // whether a date is present. Whitespace alone counts as a date here, although the save
            // path trims it.
            if (!string.IsNullOrEmpty(this.txtPM_PressureVessel.Text))
            {
                this.cbPM_PressureVessel.Checked = true;
            }
            else
            {
                this.cbPM_PressureVessel.Checked = false;
            }
        }
        #endregion
        #region 压力管道选择
        /// <summary>
        /// 压力管道选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPM_PressurePiping_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtPM_PressurePiping.Text))
            {
                this.cbPM_PressurePiping.Checked = true;
            }
            else
            {
                this.cbPM_PressurePiping.Checked = false;
            }
        }
        #endregion
        #region QIB选择
        /// <summary>
        /// QIB选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtPM_SQIB_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtPM_SQIB.Text))
            {
                this.cbPM_SQIB.Checked = true;
            }
            else
            {
                this.cbPM_SQIB.Checked = false;
            }
        }
        #endregion

        #region 是否填报时填充日期
        /// <summary>
        /// 压力容器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PressureVessel_OnCheckedChanged(object sender, EventArgs e)
        {
            // Ticking fills in a suggested vessel date: the stored date if there is one, otherwise
            // three months after the CM MC date, otherwise blank. Unticking restores the stored
            // date or blank, so unticking alone never clears a stored date; save writes the box
            // text, not the tick. For example, with no stored date and an MC date on the 15th, the
            // box shows the 15th three months later.
            string EProjectId = Request.Params["EProjectId"];
            if (!string.IsNullOrEmpty(EProjectId))
            {
                // Each toggle reloads the project by the request id. Without an id, nothing
                // changes.
                Model.Editor_EProject edf = BLL.EProjectService.GeteProjectById(EProjectId);
                if (this.cbPM_PressureVessel.Checked)
                {
                    if (edf.PM_PP_PressureVessel == null)
                    {
                        if (edf.CM_MA_MC != null)
                        {
                            this.txtPM_PressureVessel.Text = edf.CM_MA_MC.Value.AddMonths(3).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            this.txtPM_PressureVessel.Text = "";
                        }
                    }
                    else
                    {
                        this.txtPM_PressureVessel.Text = Convert.ToDateTime(edf.PM_PP_PressureVessel).ToString("yyyy-MM-dd");
                    }
                }
                else
                {
                    if (edf.PM_PP_PressureVessel != null)
                    {
                        this.txtPM_PressureVessel.Text = Convert.ToDateTime(edf.PM_PP_PressureVessel).ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        this.txtPM_PressureVessel.Text = "";
                    }
                }
            }
        }
        /// <summary>
        /// 压力管道
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PressurePiping_OnCheckedChanged(object sender, EventArgs e)
        {
            string EProjectId = Request.Params["EProjectId"];
            if (!string.IsNullOrEmpty(EProjectId))
            {
                Model.Editor_EProject edf = BLL.EProjectService.GeteProjectById(EProjectId);
                if (this.cbPM_PressurePiping.Checked)
                {
                    // DateTime.Now.Date drops the time, so today at any hour compares as equal to
                    // March 30 at midnight.
                    DateTime dateTime = DateTime.Now.Date;
                    int year = dateTime.Year;
                    string Deadline;
                    if (edf.PM_PP_PressurePiping == null)
                    {
                        // With no stored piping date, the suggested date is the next March 30 on
                        // or after today. For example, ticking on March 30 gives this year's March
                        // 30, and ticking on March 31 gives next year's.
                        if (dateTime <= Convert.ToDateTime(year + "-03-30"))
                        {
                            Deadline = year + "-03-30";
                        }
                        else
                        {
                            Deadline = (year+1) + "-03-30";
                        }
                           
                        
                        this.txtPM_PressurePiping.Text = Deadline;
                    }
                    else
                    {
                        // A stored piping date always wins over the suggestion, and unticking
                        // shows it again or shows blank.
                        this.txtPM_PressurePiping.Text = Convert.ToDateTime(edf.PM_PP_PressurePiping).ToString("yyyy-MM-dd");
                    }
                }
                else
                {
                    if (edf.PM_PP_PressurePiping != null)
                    {
                        this.txtPM_PressurePiping.Text = Convert.ToDateTime(edf.PM_PP_PressurePiping).ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        this.txtPM_PressurePiping.Text = "";
                    }
                }
            }
        }
        /// <summary>
        /// QIB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SQIB_OnCheckedChanged(object sender, EventArgs e)
        {
            string EProjectId = Request.Params["EProjectId"];
            if (!string.IsNullOrEmpty(EProjectId))
            {
                Model.Editor_EProject edf = BLL.EProjectService.GeteProjectById(EProjectId);
                if (this.cbPM_SQIB.Checked)
                {
                    if (edf.PM_PP_SQIB == null)
                    {
                        // SQIB suggests two months after ProjectControl_MS_MC, whereas the vessel
                        // handler uses CM_MA_MC and three months. Unticking restores the stored
                        // date or blank.
                        if (edf.ProjectControl_MS_MC != null)
                        {
                            this.txtPM_SQIB.Text = edf.ProjectControl_MS_MC.Value.AddMonths(2).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            this.txtPM_SQIB.Text = "";
                        }
                    }
                    else
                    {
                        this.txtPM_SQIB.Text = Convert.ToDateTime(edf.PM_PP_SQIB).ToString("yyyy-MM-dd");
                    }
                }
                else
                {
                    if (edf.PM_PP_SQIB != null)
                    {
                        this.txtPM_SQIB.Text = Convert.ToDateTime(edf.PM_PP_SQIB).ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        this.txtPM_SQIB.Text = "";
                    }
                }
            }
        }
        /// <summary>
        /// 项目实际完工进度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCalculated_Click(object sender, EventArgs e)
        {
            // Progress is computed only when both LLEP boxes hold text; otherwise the progress box
            // keeps its value. Convert.ToDateTime throws on text that is not a date.
            if (!string.IsNullOrEmpty(this.txtPM_LLEP_RevisedStart.Text.Trim()) && !string.IsNullOrEmpty(this.txtPM_LLEP_RevisedEnd.Text.Trim()))
            {
                decimal pmLLEPRevisedDays = 0;
                decimal pmLLEPRevisedEndDays = 0;
                // Counts elapsed whole days from the forecast start to now. Days truncates, so
                // part of a day counts as zero, and a start in the future gives a negative count.
                pmLLEPRevisedDays = (DateTime.Now - Convert.ToDateTime(this.txtPM_LLEP_RevisedStart.Text.Trim())).Days;
                // The planned span in whole days. A span of zero skips the calculation and leaves
                // the box unchanged.
                pmLLEPRevisedEndDays = (Convert.ToDateTime(this.txtPM_LLEP_RevisedEnd.Text.Trim()) - Convert.ToDateTime(this.txtPM_LLEP_RevisedStart.Text.Trim())).Days;
                if (pmLLEPRevisedEndDays != 0)
                {
                    // Decimal percentage of the span that has elapsed. For example, a start 10
                    // days ago with a 40-day span gives 10 / 40 * 100 = 25. With a 30-day span the
                    // result is 33.33… at full decimal precision, written without rounding.
                    decimal pmLLEPResult = pmLLEPRevisedDays / pmLLEPRevisedEndDays * 100;
                    // The result is clamped to 0–100. A date past the end gives 100. A future
                    // start, or an end before the start (negative span with positive elapsed
                    // days), gives a negative result and shows 0.
                    if (pmLLEPResult > 100)
                    {
                        this.txtPM_LLEP_ActualProgress.Text = "100";
                    }
                    else if (pmLLEPResult < 0)
                    {
                        this.txtPM_LLEP_ActualProgress.Text = "0";
                    }
                    else
                    {
                        this.txtPM_LLEP_ActualProgress.Text = pmLLEPResult.ToString();
                    }
                }
            }
        }

        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Reads the button names granted to the user for the fixed menu id. A "Save" grant
            // unhides both Save and Calculate; without it the buttons keep their current
            // visibility.
            var toorbars = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "E65DBEA9-C4D1-4B80-A7A0-B69D7DF65095");
            if (toorbars.Count() > 0)
            {
                if (toorbars.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                    this.btnCalculated.Hidden = false;
                }
            }
        }
        #endregion 

        /// <summary>
        /// Returns the hard-copy receive date, as yyyy-MM-dd, of the first D01_IFC document of this
        /// project whose Disc contains the given value. It returns an empty string when that record
        /// has no date, and null when dis is null or no record matches. It uses the same substring
        /// match as row binding, so the date shown agrees with which rows have their revised end
        /// locked.
        /// </summary>
        protected string ConvertActualIFC(object dis)
        {
            if (dis != null)
            {
                string EProjectId = Request.Params["EProjectId"];
                var Act_IFC = BLL.Funs.DB.Editor_TDC.Where(x => x.EProjectId == EProjectId && x.Type == "D01_IFC" && x.Disc.Contains(dis.ToString())).FirstOrDefault();
                if (Act_IFC != null)
                {
                    return string.Format("{0:yyyy-MM-dd}", Act_IFC.ReceiveHC);
                }
            }
            return null;
        }
    }
}
