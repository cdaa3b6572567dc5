/*
 * Edits the construction-management fields of one Editor_EProject record, chosen by the EProjectId
 * request parameter. On the first request, Page_Load fills the date pickers, checkboxes, number
 * boxes and remark areas from the stored record, calls btnCalculated_Click to derive the two
 * progress percentages, and limits which dates each user may pick. btnSave_Click reloads the
 * record and builds a change log by comparing stored values with the form. It then writes the form
 * back and persists it, reloads the record again, and derives the job status and closed date from
 * that reloaded record and related TDC document dates. Finally it logs, saves the status, and may
 * send a project-closed or MC notice email; chbNA switches the punch C killed date to a sentinel
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using FineUIPro;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Specialized;

namespace FineUIPro.Web.EditorManage
{
    public partial class CMEditorEdit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 页面Load事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The same EProjectId is read again in btnSave_Click. If no record matches it, the
            // population block is skipped and only the date limits further down are applied.
            string eProjectId = Request.Params["EProjectId"];
            // Controls are filled only on the first request, so on postbacks they keep what the
            // user posted, and btnSave_Click reads the edits instead of reloaded values.
            if (!IsPostBack)
            {
                // With view=1 only the Calculate and Save buttons are hidden; the Close button
                // stays.
                if (Request.Params["view"] == "1")   // 查看
                {
                    btnCalculated.Hidden = true;                   
                    btnSave.Hidden = true;
                }
                // Close hides the surrounding dialog on the client without posting back.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // 得到模型
                Model.Editor_EProject eProject = EProjectService.GeteProjectById(eProjectId);
                if (eProject != null)
                {
                    // The picker shows the revised start if one is stored, otherwise the schedule
                    // start from project control, otherwise nothing. Because save reads this
                    // picker, the first save after this fallback stores the schedule date as the
                    // revised date.
                    if (eProject.CM_CC_RevisedStart != null)
                    {
                        txtCM_CC_RevisedStart.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_CC_RevisedStart);
                    }
                    else if (eProject.ProjectControl_CC_SchStart != null)
                    {
                        txtCM_CC_RevisedStart.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_CC_SchStart);
                    }

                    // Only a stored true checks the box; null and false both leave it unchecked,
                    // which matches save writing null for an unchecked box.
                    if (eProject.CM_CC_RevisedStartIsAct == true)
                    {
                        this.cbCM_CC_RevisedStart.Checked = true;
                    }
                    else
                    {
                        this.cbCM_CC_RevisedStart.Checked = false;
                    }
                    if (eProject.CM_CC_RevisedEnd != null)
                    {
                        txtCM_CC_RevisedEnd.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_CC_RevisedEnd);
                    }
                    else if (eProject.ProjectControl_CC_SchEnd != null)
                    {
                        txtCM_CC_RevisedEnd.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_CC_SchEnd);
                    }
                    if (eProject.CM_CC_RevisedEndIsAct == true)
                    {
                        this.cbCM_CC_RevisedEnd.Checked = true;
                    }
                    else
                    {
                        this.cbCM_CC_RevisedEnd.Checked = false;
                    }
                    // The stored value is shown first, but btnCalculated_Click below overwrites it
                    // whenever both Civil dates are filled and span a non-zero number of days.
                    this.txtCM_CC_AcutalProgress.Text = eProject.CM_CC_AcutalProgress.ToString();
                    if (eProject.CM_CM_RevisedStart != null)
                    {
                        txtCM_CM_RevisedStart.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_CM_RevisedStart);
                    }
                    else if (eProject.ProjectControl_CM_SchStart != null)
                    {
                        txtCM_CM_RevisedStart.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_CM_SchStart);
                    }
                    if (eProject.CM_CM_RevisedStartIsAct == true)
                    {
                        this.cbCM_CM_RevisedStart.Checked = true;
                    }
                    else
                    {
                        this.cbCM_CM_RevisedStart.Checked = false;
                    }
                    if (eProject.CM_CM_RevisedEnd != null)
                    {
                        txtCM_CM_RevisedEnd.Text = string.Format("{0:yyyy-MM-dd}", eProject.CM_CM_RevisedEnd);
                    }
                    else if (eProject.ProjectControl_CM_SchEnd != null)
                    {
                        txtCM_CM_RevisedEnd.Text = string.Format("{0:yyyy-MM-dd}", eProject.ProjectControl_CM_SchEnd);
                    }
                    if (eProject.CM_CM_RevisedEndIsAct == true)
                    {
                        this.cbCM_CM_RevisedEnd.Checked = true;
                    }
                    else
                    {
                        this.cbCM_CM_RevisedEnd.Checked = false;
                    }
                    // This is replaced by the calculated value under the same conditions as the
                    // Civil progress above.
                    this.txtCM_CM_AcutalProgress.Text = Convert.ToString(eProject.CM_CM_AcutalProgress);

                    // Cost to complete comes from the PM section of the record and is shown blank
                    // when null.
                    this.txtCM_Cost.Text = eProject.PM_General_CostToComplete != null ? Convert.ToString(eProject.PM_General_CostToComplete) : "";
                    // A stored 1900-01-01 is the sentinel that save writes when N/A is ticked. It
                    // is shown as a ticked N/A box with a cleared, disabled picker; any other date
                    // is shown as is.
                    if (eProject.CM_Punch_CKilledDate != null)  // signoff
                    {
                        if (Convert.ToDateTime(eProject.CM_Punch_CKilledDate) == Convert.ToDateTime("1900-01-01"))
                        {
                            chbNA.Checked = true;
                            this.txtCM_Punch_CKilledDate.Enabled = false;
                            txtCM_Punch_CKilledDate.Text = "";
                        }
                        else
                        {
                            this.txtCM_Punch_CKilledDate.Enabled = true;
                            this.txtCM_Punch_CKilledDate.Text = Convert.ToDateTime(eProject.CM_Punch_CKilledDate).ToString("yyyy-MM-dd");
                        }
                    }
                    else
                    {
                        this.txtCM_Punch_CKilledDate.Text = "";
                    }
                    // Optional dates are shown as yyyy-MM-dd, or blank when null.
                    this.txtCM_KickOffMetting.Text = eProject.CM_KickOffMetting != null ? Convert.ToDateTime(eProject.CM_KickOffMetting).ToString("yyyy-MM-dd") : "";
                    this.txtCM_MA_MC.Text = eProject.CM_MA_MC != null ? Convert.ToDateTime(eProject.CM_MA_MC).ToString("yyyy-MM-dd") : "";                  
                    this.txtCM_Remarks_Construction.Text = eProject.CM_Remarks_Construction;
                    this.txtCM_Remarks_Procurement.Text = eProject.CM_Remarks_Procurement;
                    this.txtCM_Remarks_QualityHSE.Text = eProject.CM_Remarks_QualityHSE;
                    this.txtDate_of_Registration.Text = eProject.CM_Date_of_Registration != null ? Convert.ToDateTime(eProject.CM_Date_of_Registration).ToString("yyyy-MM-dd") : "";

                    // The PM's procurement remark is shown read-only next to the CM remark, and
                    // only when it is not empty.
                    if (!string.IsNullOrEmpty(eProject.PM_Remarks_Procurement))
                    {
                        lblPMProcurement.Text = "PM-Procurement：" + eProject.PM_Remarks_Procurement;
                    }
                    // Passing null sender and args is enough because btnCalculated_Click reads
                    // only the pickers. Running it here fills the progress boxes from the dates
                    // just loaded.
                    btnCalculated_Click(null, null);
                }
                // The kick-off meeting cannot be picked later than the server time at page load.
                txtCM_KickOffMetting.MaxDate = System.DateTime.Now;
                // Once an MC date is stored, the picker is locked for every account except "gly".
                if (eProject != null && eProject.CM_MA_MC != null && CurrUser.Account != "gly")
                {
                    txtCM_MA_MC.Enabled = false;
                }
                // Except for account "gly" and the listed role id, the allowed MC range depends on
                // today's day of month. From the 10th on, only the current month is allowed: on
                // the 15th of a 30-day month, days 1 to 30. Before the 10th, the range runs from
                // the first day of the previous month up to now.
                if (CurrUser.Account != "gly" && CurrUser.RoleId != "39be6729-aecc-46cb-bfe2-08e6974c557f")
                {
                    int day = DateTime.Now.Day;
                    // This builds the first of the current month as text such as year-month-01 and
                    // parses it back, dropping the time of day.
                    DateTime mindate = Convert.ToDateTime(DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-01");
                    if (day >= 10)
                    {
                        txtCM_MA_MC.MinDate = mindate;
                        // Adding one month and subtracting one day gives the last day of the
                        // current month.
                        txtCM_MA_MC.MaxDate = mindate.AddMonths(1).AddDays(-1);
                    }
                    else
                    {
                        txtCM_MA_MC.MinDate = mindate.AddMonths(-1);
                        txtCM_MA_MC.MaxDate = System.DateTime.Now;
                    }
                }
                // The punch C killed date and the registration date cannot be in the future.
                txtCM_Punch_CKilledDate.MaxDate = System.DateTime.Now;
                txtDate_of_Registration.MaxDate = System.DateTime.Now;
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // For Small Invest and Projects jobs, an original budget strictly above this amount
            // requires one more document date before closure. For example, 1,000,001 needs eight
            // dates, while 1,000,000 or a null budget needs seven.
            int jobBudget1 = 1000000;
            // The change log starts with the job number and "_CM：". Each differing field then
            // appends "name 由old修改为new，", meaning "from old changed to new".
            string saveNote = string.Empty;
            string eProjectId = Request.Params["EProjectId"];
            // The record is reloaded so comparisons use current stored values. If it is missing,
            // everything up to the notification is skipped.
            Model.Editor_EProject newEproject = EProjectService.GeteProjectById(eProjectId);
            if (newEproject != null)
            {
                saveNote = newEproject.ProjectControl_JobNo + "_CM：";
                // The stored date is compared with the picker text as converted by
                // BLL.Funs.GetNewDateTime. The entry shows the old date (blank when null) and the
                // raw new text.
                if (newEproject.CM_CC_RevisedStart != BLL.Funs.GetNewDateTime(this.txtCM_CC_RevisedStart.Text.Trim()))
                {
                    saveNote += "Civil_F/A Start 由" + (newEproject.CM_CC_RevisedStart == null ? "" : string.Format("{0:yyyy-MM-dd}", newEproject.CM_CC_RevisedStart)) + "修改为" + this.txtCM_CC_RevisedStart.Text.Trim() + "，";
                }
                // Null flags count as false here, so a null flag with an unchecked box logs
                // nothing, consistent with save storing null for unchecked.
                if ((newEproject.CM_CC_RevisedStartIsAct == null ? false : Convert.ToBoolean(newEproject.CM_CC_RevisedStartIsAct)) != this.cbCM_CC_RevisedStart.Checked)
                {
                    saveNote += "Civil_F/A Start Actual 由" + (newEproject.CM_CC_RevisedStartIsAct == null ? false : Convert.ToBoolean(newEproject.CM_CC_RevisedStartIsAct)) + "修改为" + this.cbCM_CC_RevisedStart.Checked + "，";
                }
                if (newEproject.CM_CC_RevisedEnd != BLL.Funs.GetNewDateTime(this.txtCM_CC_RevisedEnd.Text.Trim()))
                {
                    saveNote += "Civil_F/A End 由" + (newEproject.CM_CC_RevisedEnd == null ? "" : string.Format("{0:yyyy-MM-dd}", newEproject.CM_CC_RevisedEnd)) + "修改为" + this.txtCM_CC_RevisedEnd.Text.Trim() + "，";
                }
                if ((newEproject.CM_CC_RevisedEndIsAct == null ? false : Convert.ToBoolean(newEproject.CM_CC_RevisedEndIsAct)) != this.cbCM_CC_RevisedEnd.Checked)
                {
                    saveNote += "Civil_F/A End Actual 由" + (newEproject.CM_CC_RevisedEndIsAct == null ? false : Convert.ToBoolean(newEproject.CM_CC_RevisedEndIsAct)) + "修改为" + this.cbCM_CC_RevisedEnd.Checked + "，";
                }
                if (newEproject.CM_CM_RevisedStart != BLL.Funs.GetNewDateTime(this.txtCM_CM_RevisedStart.Text.Trim()))
                {
                    saveNote += "Mech./E&I_F/A Start 由" + (newEproject.CM_CM_RevisedStart == null ? "" : string.Format("{0:yyyy-MM-dd}", newEproject.CM_CM_RevisedStart)) + "修改为" + this.txtCM_CM_RevisedStart.Text.Trim() + "，";
                }
                if ((newEproject.CM_CM_RevisedStartIsAct == null ? false : Convert.ToBoolean(newEproject.CM_CM_RevisedStartIsAct)) != this.cbCM_CM_RevisedStart.Checked)
                {
                    saveNote += "Mech./E&I_F/A Start Actual 由" + (newEproject.CM_CM_RevisedStartIsAct == null ? false : Convert.ToBoolean(newEproject.CM_CM_RevisedStartIsAct)) + "修改为" + this.cbCM_CM_RevisedStart.Checked + "，";
                }
                if (newEproject.CM_CM_RevisedEnd != BLL.Funs.GetNewDateTime(this.txtCM_CM_RevisedEnd.Text.Trim()))
                {
                    saveNote += "Mech./E&I_F/A End 由" + (newEproject.CM_CM_RevisedEnd == null ? "" : string.Format("{0:yyyy-MM-dd}", newEproject.CM_CM_RevisedEnd)) + "修改为" + this.txtCM_CM_RevisedEnd.Text.Trim() + "，";
                }
                if ((newEproject.CM_CM_RevisedEndIsAct == null ? false : Convert.ToBoolean(newEproject.CM_CM_RevisedEndIsAct)) != this.cbCM_CM_RevisedEnd.Checked)
                {
                    saveNote += "Mech./E&I_F/A End Actual 由" + (newEproject.CM_CM_RevisedEndIsAct == null ? false : Convert.ToBoolean(newEproject.CM_CM_RevisedEndIsAct)) + "修改为" + this.cbCM_CM_RevisedEnd.Checked + "，";
                }
                if (newEproject.CM_KickOffMetting != BLL.Funs.GetNewDateTime(this.txtCM_KickOffMetting.Text.Trim()))
                {
                    saveNote += "Const.Kick-off Meeting 由" + (newEproject.CM_KickOffMetting == null ? "" : string.Format("{0:yyyy-MM-dd}", newEproject.CM_KickOffMetting)) + "修改为" + this.txtCM_KickOffMetting.Text.Trim() + "，";
                }
                if (newEproject.CM_MA_MC != BLL.Funs.GetNewDateTime(this.txtCM_MA_MC.Text.Trim()))
                {
                    saveNote += "MC 由" + (newEproject.CM_MA_MC == null ? "" : string.Format("{0:yyyy-MM-dd}", newEproject.CM_MA_MC)) + "修改为" + this.txtCM_MA_MC.Text.Trim() + "，";
                }
                // The cost is compared only when at least one side has a value, so a null stored
                // cost with an empty box adds no entry.
                if (newEproject.PM_General_CostToComplete != null || this.txtCM_Cost.Text != "")
                {
                    if (newEproject.PM_General_CostToComplete != BLL.Funs.GetNewDecimal(this.txtCM_Cost.Text.Trim()))
                    {
                        saveNote += "Cost to Complete 由" + (newEproject.PM_General_CostToComplete == null ? "" : newEproject.PM_General_CostToComplete.Value.ToString()) + "修改为" + this.txtCM_Cost.Text + "，";
                    }
                }
                // With N/A ticked the picker is empty, so a stored real date differs from it and
                // is logged as changed to blank, even though save then writes the sentinel.
                if (newEproject.CM_Punch_CKilledDate != BLL.Funs.GetNewDateTime(this.txtCM_Punch_CKilledDate.Text.Trim()))
                {
                    saveNote += "C Killed Date 由" + (newEproject.CM_Punch_CKilledDate == null ? "" : string.Format("{0:yyyy-MM-dd}", newEproject.CM_Punch_CKilledDate)) + "修改为" + this.txtCM_Punch_CKilledDate.Text.Trim() + "，";
                }
                if (newEproject.CM_Date_of_Registration != BLL.Funs.GetNewDateTime(this.txtDate_of_Registration.Text.Trim()))
                {
                    saveNote += "Date of Registration 由" + (newEproject.CM_Date_of_Registration == null ? "" : string.Format("{0:yyyy-MM-dd}", newEproject.CM_Date_of_Registration)) + "修改为" + this.txtDate_of_Registration.Text.Trim() + "，";
                }

                // This guard stops a null stored remark with an empty box from being logged. The
                // inner comparison then uses the trimmed text.
                if (!string.IsNullOrEmpty(newEproject.CM_Remarks_Construction) || this.txtCM_Remarks_Construction.Text != "")
                {
                    if (newEproject.CM_Remarks_Construction != this.txtCM_Remarks_Construction.Text.Trim())
                    {
                        saveNote = saveNote + "Construction 由" + newEproject.CM_Remarks_Construction + "修改为" + this.txtCM_Remarks_Construction.Text.Trim() + "，";
                    }
                }
                if (!string.IsNullOrEmpty(newEproject.CM_Remarks_Procurement) || this.txtCM_Remarks_Procurement.Text != "")
                {
                    if (newEproject.CM_Remarks_Procurement != this.txtCM_Remarks_Procurement.Text.Trim())
                    {
                        saveNote = saveNote + "Procurement 由" + newEproject.CM_Remarks_Procurement + "修改为" + this.txtCM_Remarks_Procurement.Text.Trim() + "，";
                    }
                }
                if (!string.IsNullOrEmpty(newEproject.CM_Remarks_QualityHSE) || this.txtCM_Remarks_QualityHSE.Text != "")
                {
                    if (newEproject.CM_Remarks_QualityHSE != this.txtCM_Remarks_QualityHSE.Text.Trim())
                    {
                        saveNote = saveNote + "Quality&HSE 由" + newEproject.CM_Remarks_QualityHSE + "修改为" + this.txtCM_Remarks_QualityHSE.Text.Trim() + "，";
                    }
                }
                // The id is set from the request again. The record came from the same id, so this
                // keeps the key unchanged.
                newEproject.EProjectId = eProjectId;
                newEproject.CM_CC_RevisedStart = BLL.Funs.GetNewDateTime(this.txtCM_CC_RevisedStart.Text.Trim());
                newEproject.CM_CC_RevisedEnd = BLL.Funs.GetNewDateTime(this.txtCM_CC_RevisedEnd.Text.Trim());
                // A checked box stores true and an unchecked one stores null; this page never
                // stores false.
                if (this.cbCM_CC_RevisedStart.Checked)
                {
                    newEproject.CM_CC_RevisedStartIsAct = true;
                }
                else
                {
                    newEproject.CM_CC_RevisedStartIsAct = null;
                }
                if (this.cbCM_CC_RevisedEnd.Checked)
                {
                    newEproject.CM_CC_RevisedEndIsAct = true;
                }
                else
                {
                    newEproject.CM_CC_RevisedEndIsAct = null;
                }
                newEproject.CM_CM_RevisedStart = BLL.Funs.GetNewDateTime(this.txtCM_CM_RevisedStart.Text.Trim());
                newEproject.CM_CM_RevisedEnd = BLL.Funs.GetNewDateTime(this.txtCM_CM_RevisedEnd.Text.Trim());
                if (this.cbCM_CM_RevisedStart.Checked)
                {
                    newEproject.CM_CM_RevisedStartIsAct = true;
                }
                else
                {
                    newEproject.CM_CM_RevisedStartIsAct = null;
                }
                if (this.cbCM_CM_RevisedEnd.Checked)
                {
                    newEproject.CM_CM_RevisedEndIsAct = true;
                }
                else
                {
                    newEproject.CM_CM_RevisedEndIsAct = null;
                }
                // Progress is recalculated from the current pickers and today before being read,
                // so with both dates filled and a non-zero span, any value typed into the box is
                // replaced.
                btnCalculated_Click(null, null);
                if (this.txtCM_CC_AcutalProgress.Text.Trim() != string.Empty)
                {
                    newEproject.CM_CC_AcutalProgress = Convert.ToDecimal(txtCM_CC_AcutalProgress.Text.Trim());
                }
                if (this.txtCM_CM_AcutalProgress.Text.Trim() != string.Empty)
                {
                    newEproject.CM_CM_AcutalProgress = Convert.ToDecimal(txtCM_CM_AcutalProgress.Text.Trim());
                }
                newEproject.PM_General_CostToComplete = BLL.Funs.GetNewDecimalOrZero(this.txtCM_Cost.Text.Trim());           
                newEproject.CM_KickOffMetting = BLL.Funs.GetNewDateTime(this.txtCM_KickOffMetting.Text.Trim());
                // N/A stores the 1900-01-01 sentinel that Page_Load turns back into a ticked box.
                // Otherwise the picked date is stored, or null when the picker is empty.
                if (this.chbNA.Checked)
                {
                    newEproject.CM_Punch_CKilledDate = Convert.ToDateTime("1900-01-01");
                }
                else if (!String.IsNullOrEmpty(this.txtCM_Punch_CKilledDate.Text.Trim()))
                {
                    newEproject.CM_Punch_CKilledDate = BLL.Funs.GetNewDateTime(this.txtCM_Punch_CKilledDate.Text.Trim());
                }
                else
                {
                    newEproject.CM_Punch_CKilledDate = null;
                }
                // An empty MC picker clears a stored MC date, which also affects the status rules
                // below.
                if (!String.IsNullOrEmpty(this.txtCM_MA_MC.Text.Trim()))
                {
                    newEproject.CM_MA_MC = BLL.Funs.GetNewDateTime(this.txtCM_MA_MC.Text.Trim());
                }
                else
                {
                    newEproject.CM_MA_MC = null;
                }
                newEproject.CM_Remarks_Construction = this.txtCM_Remarks_Construction.Text.Trim();
                newEproject.CM_Remarks_Procurement = this.txtCM_Remarks_Procurement.Text.Trim();
                newEproject.CM_Remarks_QualityHSE = this.txtCM_Remarks_QualityHSE.Text.Trim();
                newEproject.CM_Date_of_Registration = BLL.Funs.GetNewDateTime(this.txtDate_of_Registration.Text.Trim());

                // Editor and time are stamped before persisting.
                newEproject.ModifyDate = DateTime.Now;
                newEproject.ModifyPerson = this.CurrUser.UserId;
                // The record is persisted first and then reloaded below, so the status rules read
                // the stored state after this save.
                EProjectService.UpdateProject(newEproject, "CM");

                // Conditions are read from the reloaded epro, but the new status is written into
                // newEproject. That starts from the status read at the top of this method and is
                // copied back to epro before UpdateProjectJobStatus.
                Model.Editor_EProject epro = EProjectService.GeteProjectById(newEproject.EProjectId);
                if (epro != null)
                {
                    // The status before any rule runs is kept so that a change can be added to the
                    // log.
                    string oldJobStatus = epro.ProjectControl_JobStatus;
                    // For all job types except Other, a stored kick-off date with no MC date and a
                    // project approval moves early-stage statuses to "In Construction". Early
                    // stages are null, empty, In Procurement, Detailed Design, On Going, Study and
                    // Not Start; any other status is kept.
                    if (epro.ProjectControl_JobType != "Other")
                    {
                        if (epro.CM_KickOffMetting != null && epro.CM_MA_MC == null && epro.PM_MA_ProjectApproval != null)
                        {
                            if (newEproject.ProjectControl_JobStatus == null || newEproject.ProjectControl_JobStatus == "" || newEproject.ProjectControl_JobStatus == "In Procurement" || newEproject.ProjectControl_JobStatus == "Detailed Design" || newEproject.ProjectControl_JobStatus == "On Going" || newEproject.ProjectControl_JobStatus == "Study" || newEproject.ProjectControl_JobStatus == "Not Start")
                            {
                                newEproject.ProjectControl_JobStatus = "In Construction";
                            }
                        }
                    }
                    // An MC date moves any early stage, or In Construction, to "MC". This block
                    // and the one above exclude each other on CM_MA_MC, and statuses such as
                    // Closed are left alone.
                    if (epro.CM_MA_MC != null)
                    {
                        if (newEproject.ProjectControl_JobStatus == null || newEproject.ProjectControl_JobStatus == "" || newEproject.ProjectControl_JobStatus == "In Procurement" || newEproject.ProjectControl_JobStatus == "In Construction" || newEproject.ProjectControl_JobStatus == "Detailed Design" || newEproject.ProjectControl_JobStatus == "On Going" || newEproject.ProjectControl_JobStatus == "Study" || newEproject.ProjectControl_JobStatus == "Not Start")
                        {
                            newEproject.ProjectControl_JobStatus = "MC";
                        }
                    }
                    // For Other jobs, project approval without an MC date sets "On Going" whatever
                    // the current status is. The closure check below can still replace it with
                    // Closed.
                    if (epro.ProjectControl_JobType == "Other")
                    {
                        if (epro.PM_MA_ProjectApproval != null && epro.CM_MA_MC == null)
                        {
                            newEproject.ProjectControl_JobStatus = "On Going";
                        }
                    }

                    // For each permit kind, "Acc" means both the PS and the PA final acceptance
                    // dates are set, and "None" means both are missing. A kind with exactly one of
                    // the two dates is neither, which blocks closure.
                    bool safetyAcc = epro.Permit_PS_SafetyFinalAcc != null && epro.Permit_PA_SafetyFinalACC != null;
                    bool safetyNone = epro.Permit_PS_SafetyFinalAcc == null && epro.Permit_PA_SafetyFinalACC == null;
                    bool ffAcc = epro.Permit_PS_FFFinalAcc != null && epro.Permit_PA_FFFinalACC != null;
                    bool ffNone = epro.Permit_PS_FFFinalAcc == null && epro.Permit_PA_FFFinalACC == null;
                    bool envAcc = epro.Permit_PS_EnvFinalAcc != null && epro.Permit_PA_EnvFinalACC != null;
                    bool envNone = epro.Permit_PS_EnvFinalAcc == null && epro.Permit_PA_EnvFinalACC == null;
                    // Every kind must be fully accepted or fully absent, and the single case of FF
                    // accepted while safety and environment are both absent is excluded. For
                    // example, all three absent passes, safety accepted with the other two absent
                    // passes, and only FF accepted does not.
                    if ((safetyAcc || safetyNone) && (ffAcc || ffNone) && (envAcc || envNone) && !(safetyNone && ffAcc && envNone))   // Closed
                    {
                        // For MOC, closure needs four dates: the as-built handover received, the
                        // MD PDF received, the BC close date and the registration date. When all
                        // four exist, the latest becomes the closed date.
                        if (newEproject.ProjectControl_JobType == "MOC")  // MOC
                        {
                            List<DateTime> listDate = new List<DateTime>();
                            Model.Editor_TDC tdc1 = TDCService.GetTDCByEprojectId(newEproject.EProjectId, "D02_AS-BUILT");
                            if (tdc1 != null)
                            {
                                if (tdc1.ReceiveHC != null)
                                {
                                    listDate.Add(Convert.ToDateTime(tdc1.ReceiveHC));
                                }
                            }
                            Model.Editor_TDC tdc2 = TDCService.GetTDCByEprojectId(newEproject.EProjectId, "D03_MD");
                            if (tdc2 != null)
                            {
                                if (tdc2.ReceivePDF != null)
                                {
                                    listDate.Add(Convert.ToDateTime(tdc2.ReceivePDF));
                                }
                            }
                            if (newEproject.ProjectControl_BC_CloseDate != null)
                            {
                                listDate.Add(Convert.ToDateTime(newEproject.ProjectControl_BC_CloseDate));
                            }
                            if (newEproject.CM_Date_of_Registration != null)
                            {
                                listDate.Add(Convert.ToDateTime(newEproject.CM_Date_of_Registration));
                            }
                            // An ascending sort puts the latest date last, so with four dates
                            // listDate[3] is the maximum.
                            listDate.Sort();
                            if (listDate.Count == 4)
                            {
                                newEproject.ProjectControl_ClosedDate = listDate[3];
                                newEproject.ProjectControl_JobStatus = "Closed";
                            }
                        }
                        else if (newEproject.ProjectControl_JobType == "Small Invest" || newEproject.ProjectControl_JobType == "Projects")  // Small Invest  
                        {
                            // Small Invest and Projects need seven dates: as-built handover, BC
                            // close, MD PDF, punch C killed, MC handover, registration and RFSU
                            // handover. The FC handover is added as an eighth when the budget
                            // exceeds jobBudget1.
                            List<DateTime> listDates = new List<DateTime>();
                            Model.Editor_TDC tdcAutAut = TDCService.GetTDCByEprojectId(newEproject.EProjectId, "D02_AS-BUILT");
                            if (tdcAutAut != null)
                            {
                                if (tdcAutAut.ReceiveHC != null)
                                {
                                    listDates.Add(Convert.ToDateTime(tdcAutAut.ReceiveHC));
                                }
                            }
                            if (newEproject.ProjectControl_BC_CloseDate != null)
                            {
                                listDates.Add(Convert.ToDateTime(newEproject.ProjectControl_BC_CloseDate));
                            }
                            Model.Editor_TDC tdcMD = TDCService.GetTDCByEprojectId(newEproject.EProjectId, "D03_MD");
                            if (tdcMD != null)
                            {
                                if (tdcMD.ReceivePDF != null)
                                {
                                    listDates.Add(Convert.ToDateTime(tdcMD.ReceivePDF));
                                }
                            }
                            // The 1900-01-01 N/A sentinel counts as present here. Being earlier
                            // than any real date, it does not become the closed date when the
                            // other dates exist.
                            if (newEproject.CM_Punch_CKilledDate != null)
                            {
                                listDates.Add(Convert.ToDateTime(newEproject.CM_Punch_CKilledDate));
                            }
                            Model.Editor_TDC tdcMC = TDCService.GetTDCByEprojectId(newEproject.EProjectId, "D11_MC");
                            if (tdcMC != null)
                            {
                                if (tdcMC.ReceiveHC != null)
                                {
                                    listDates.Add(Convert.ToDateTime(tdcMC.ReceiveHC));
                                }
                            }
                            if (newEproject.CM_Date_of_Registration != null)
                            {
                                listDates.Add(Convert.ToDateTime(newEproject.CM_Date_of_Registration));
                            }
                            Model.Editor_TDC tdcRFSU = TDCService.GetTDCByEprojectId(newEproject.EProjectId, "D12_RFSU");  // RFSU
                            if (tdcRFSU != null)
                            {
                                if (tdcRFSU.ReceiveHC != null)
                                {
                                    listDates.Add(Convert.ToDateTime(tdcRFSU.ReceiveHC));
                                }
                            }

                            // The FC date is only looked up above the threshold, and the required
                            // count becomes eight. A missing FC date then keeps the job open even
                            // if the other seven exist.
                            if (newEproject.ProjectControl_OrginalBudget != null && newEproject.ProjectControl_OrginalBudget > jobBudget1)
                            {
                                Model.Editor_TDC tdcBudget = TDCService.GetTDCByEprojectId(newEproject.EProjectId, "D30_FC");  // Budget
                                if (tdcBudget != null)
                                {
                                    if (tdcBudget.ReceiveHC != null)
                                    {
                                        listDates.Add(Convert.ToDateTime(tdcBudget.ReceiveHC));
                                    }
                                }
                                listDates.Sort();
                                // After sorting, the last of the eight dates is the latest, and it
                                // becomes the closed date.
                                if (listDates.Count == 8)
                                {
                                    newEproject.ProjectControl_ClosedDate = listDates[7];
                                    newEproject.ProjectControl_JobStatus = "Closed";
                                }
                            }
                            else
                            {
                                listDates.Sort();
                                // Without the budget date, seven present dates close the job, and
                                // the latest of them becomes the closed date.
                                if (listDates.Count == 7)
                                {
                                    newEproject.ProjectControl_ClosedDate = listDates[6];
                                    newEproject.ProjectControl_JobStatus = "Closed";
                                }
                            }
                        }
                        else if (newEproject.ProjectControl_JobType == "Other")  // Other
                        {
                            // Other jobs need three dates: as-built handover, BC close and MD PDF.
                            // When all exist, the latest of them is the closed date.
                            List<DateTime> listDates = new List<DateTime>();
                            Model.Editor_TDC tdcOtherAsBuilt = TDCService.GetTDCByEprojectId(newEproject.EProjectId, "D02_AS-BUILT");
                            if (tdcOtherAsBuilt != null)
                            {
                                if (tdcOtherAsBuilt.ReceiveHC != null)
                                {
                                    listDates.Add(Convert.ToDateTime(tdcOtherAsBuilt.ReceiveHC));
                                }
                            }
                            if (newEproject.ProjectControl_BC_CloseDate != null)
                            {
                                listDates.Add(Convert.ToDateTime(newEproject.ProjectControl_BC_CloseDate));
                            }
                            Model.Editor_TDC tdcOtherMD = TDCService.GetTDCByEprojectId(newEproject.EProjectId, "D03_MD");
                            if (tdcOtherMD != null)
                            {
                                if (tdcOtherMD.ReceivePDF != null)
                                {
                                    listDates.Add(Convert.ToDateTime(tdcOtherMD.ReceivePDF));
                                }
                            }

                            listDates.Sort();
                            if (listDates.Count == 3)
                            {
                                newEproject.ProjectControl_ClosedDate = listDates[2];
                                newEproject.ProjectControl_JobStatus = "Closed";
                            }
                        }
                    }
                    // A status that differs from the one before the rules ran is added to the log.
                    if (oldJobStatus != newEproject.ProjectControl_JobStatus)
                    {
                        saveNote += "Job Status 由" + oldJobStatus + "修改为" + newEproject.ProjectControl_JobStatus + "，";
                    }

                    // The log ends with "操作成功！" ("operation successful") and is written even when
                    // no field changed, holding only the prefix and this marker.
                    saveNote += "操作成功！";

                    Sys_LogService.AddLog(CurrUser.UserId, saveNote);

                    ///更新编辑项目的Status
                    epro.EProjectId = newEproject.EProjectId;
                    // The status and closed date derived above are copied onto the reloaded
                    // record, and UpdateProjectJobStatus saves them separately from the earlier
                    // UpdateProject call.
                    epro.ProjectControl_JobStatus = newEproject.ProjectControl_JobStatus;
                    epro.ProjectControl_ClosedDate = newEproject.ProjectControl_ClosedDate;
                    EProjectService.UpdateProjectJobStatus(epro);

                    #region 项目关闭邮件
                    // The project-closed email is sent at most once per job. Any send log whose
                    // title contains "<JobNo>-项目关闭" ("project closed") suppresses it, whatever
                    // that send's status was.
                    string closeEmailTitle = epro.ProjectControl_JobNo + "-项目关闭";
                    if (Funs.DB.Email_SendLog.Where(x => x.EmailTile.Contains(closeEmailTitle)).Count() == 0)
                    {
                        // Only MOC jobs that are now Closed get this email.
                        if (epro.ProjectControl_JobType == "MOC" && epro.ProjectControl_JobStatus == "Closed")
                        {
                            // Job title and number are passed by name to EmailSendMessage together
                            // with the "PCFSR" code.
                            NameValueCollection users = new NameValueCollection();
                            users.Add("projectName", epro.ProjectControl_JobTitle.ToString().Trim());
                            users.Add("projectNo", epro.ProjectControl_JobNo.ToString().Trim());
                            ///发送项目关闭邮件 
                            this.EmailSendMessage(epro, "PCFSR", users, "1", "3");
                        }
                    }
                    #endregion

                    #region MC通知文件消息
                    // The MC notice is suppressed only by a log whose title contains the job
                    // number, "MC" and "Completed" and whose status contains "发送成功" ("sent
                    // successfully"). A failed earlier send therefore does not stop a later save
                    // from trying again.
                    if (Funs.DB.Email_SendLog.Where(x => x.EmailTile.Contains(epro.ProjectControl_JobNo) 
                    && x.EmailTile.Contains("MC") 
                    && x.EmailTile.Contains("Completed") 
                    && x.EmailStatus.Contains("发送成功")).Count() == 0)
                    {
                        // Other jobs never get the MC notice.
                        if (epro.ProjectControl_JobType == "Projects" || epro.ProjectControl_JobType == "Small Invest" 
                            || epro.ProjectControl_JobType == "MOC")
                        {
                            // The notice needs the job to be in MC status with an MC date. Both
                            // come from the reloaded record and the status just derived.
                            if (epro.ProjectControl_JobStatus == "MC" && epro.CM_MA_MC != null)
                            {
                                NameValueCollection projectEmail = new NameValueCollection();
                                projectEmail.Add("projectName", epro.ProjectControl_JobTitle.ToString().Trim());
                                projectEmail.Add("projectNo", epro.ProjectControl_JobNo.ToString().Trim());
                                projectEmail.Add("CM_MA_MC", epro.CM_MA_MC == null ? "" : Convert.ToDateTime(epro.CM_MA_MC).ToString("yyyy-MM-dd"));
                                projectEmail.Add("projectBUCode", epro.ProjectControl_BUCode);
                                // CM_MA_MC6 is the MC date plus six months. AddMonths clamps to
                                // the month end, so an MC date on the 31st lands on the last day
                                // of a shorter target month.
                                projectEmail.Add("CM_MA_MC6", epro.CM_MA_MC == null ? "" : Convert.ToDateTime(epro.CM_MA_MC).AddMonths(6).ToString("yyyy-MM-dd"));
                                // For each of PM, EM and CM, the name stored on the project is
                                // paired with the user's Chinese name from the user table. When
                                // the user id finds no user, both values are blank, so every key
                                // is always present.
                                var PMUser = BLL.Sys_UserService.GetUsersByUserId(epro.ProjectControl_ProjectManagerId);
                                if (PMUser != null)
                                {
                                    projectEmail.Add("PMUserName", epro.ProjectControl_ProjectManager);
                                    projectEmail.Add("PMChineseName", PMUser.ChineseName);
                                }
                                else
                                {
                                    projectEmail.Add("PMUserName", "");
                                    projectEmail.Add("PMChineseName", "");
                                }
                                var EMUser = BLL.Sys_UserService.GetUsersByUserId(epro.ProjectControl_EMManagerId);
                                if (EMUser != null)
                                {
                                    projectEmail.Add("EMUserName", epro.ProjectControl_EMManager);
                                    projectEmail.Add("EMChineseName", EMUser.ChineseName);
                                }
                                else
                                {
                                    projectEmail.Add("EMUserName", "");
                                    projectEmail.Add("EMChineseName", "");
                                }
                                var CMUser = BLL.Sys_UserService.GetUsersByUserId(epro.ProjectControl_ConstManagerId);
                                if (CMUser != null)
                                {
                                    projectEmail.Add("CMUserName", epro.ProjectControl_ConstManager);
                                    projectEmail.Add("CMChineseName", CMUser.ChineseName);
                                }
                                else
                                {
                                    projectEmail.Add("CMUserName", "");
                                    projectEmail.Add("CMChineseName", "");
                                }
                                projectEmail.Add("ProjectControl_FilesLink", epro.ProjectControl_FilesLink);
                                // This send passes newEproject rather than epro, together with the
                                // "MAM2" code and the values gathered above.
                                this.EmailSendMessage(newEproject, "MAM2", projectEmail, "1");
                            }
                        }
                    }
                    #endregion
                }
            }
            // The notification runs even when no record matched. GetHidePostBackReference closes
            // the dialog and posts back the page that opened it.
            ShowNotify("Save successfully!", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        /// <summary>
        /// chbNA_OnCheckedChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void chbNA_OnCheckedChanged(object sender, EventArgs e)
        {
            // Ticking N/A clears and disables the picker, so save stores the sentinel instead.
            // Unticking only re-enables the picker and does not restore the previous date.
            if (chbNA.Checked)
            {
                txtCM_Punch_CKilledDate.Text = string.Empty;
                this.txtCM_Punch_CKilledDate.Enabled = false;
            }
            else
            {
                this.txtCM_Punch_CKilledDate.Enabled = true;
            }
        }

        /// <summary>
        /// Progress is whole days elapsed since start divided by whole days from start to end,
        /// times 100, clamped to 0–100. For example, a start 40 days ago and an end 100 days after
        /// start give 40. A start in the future gives 0, and a past end gives 100.
        /// </summary>
        protected void btnCalculated_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCM_CC_RevisedStart.Text.Trim()) && !string.IsNullOrEmpty(txtCM_CC_RevisedEnd.Text.Trim()))
            {
                decimal alreadyDays = 0;
                decimal totalDays = 0;
                // TimeSpan.Days truncates toward zero, and the time of day of Now counts toward
                // elapsed time. The parsed picker dates fall at midnight, so a partial day adds
                // nothing until it completes.
                alreadyDays = (System.DateTime.Now - Convert.ToDateTime(txtCM_CC_RevisedStart.Text.Trim())).Days;
                totalDays = (Convert.ToDateTime(txtCM_CC_RevisedEnd.Text.Trim()) - Convert.ToDateTime(txtCM_CC_RevisedStart.Text.Trim())).Days;
                // When start equals end the box is left untouched, which avoids dividing by zero
                // and keeps whatever value was loaded or typed.
                if (totalDays != 0)
                {
                    // Decimal division keeps the fraction, so 1 day of 3 gives 33.333… and that
                    // full string is put in the box.
                    decimal jd = alreadyDays / totalDays * 100;
                    if (jd > 100)
                    {
                        txtCM_CC_AcutalProgress.Text = "100";
                    }
                    else if (jd < 0)
                    {
                        txtCM_CC_AcutalProgress.Text = "0";
                    }
                    else
                    {
                        txtCM_CC_AcutalProgress.Text = jd.ToString();
                    }
                }
            }
            if (!string.IsNullOrEmpty(txtCM_CM_RevisedStart.Text.Trim()) && !string.IsNullOrEmpty(txtCM_CM_RevisedEnd.Text.Trim()))
            {
                decimal alreadyDays = 0;
                decimal totalDays = 0;
                alreadyDays = (System.DateTime.Now - Convert.ToDateTime(txtCM_CM_RevisedStart.Text.Trim())).Days;
                totalDays = (Convert.ToDateTime(txtCM_CM_RevisedEnd.Text.Trim()) - Convert.ToDateTime(txtCM_CM_RevisedStart.Text.Trim())).Days;
                if (totalDays != 0)
                {
                    decimal jd = alreadyDays / totalDays * 100;
                    if (jd > 100)
                    {
                        txtCM_CM_AcutalProgress.Text = "100";
                    }
                    else if (jd < 0)
                    {
                        txtCM_CM_AcutalProgress.Text = "0";
                    }
                    else
                    {
                        txtCM_CM_AcutalProgress.Text = jd.ToString();
                    }
                }
            }
        }
        #endregion

        #region 获取权限按钮
        /// <summary>
        /// 获取按钮权限
        /// </summary>  
        private void GetButtonPower()
        {
            // Save and Calculate are shown only when the user's button list for this menu id
            // contains "Save". An empty list or one without "Save" leaves both buttons as they
            // are.
            List<string> buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "CBE8B464-8E1B-446B-8BC0-FE4E4B0FB43E");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    btnSave.Hidden = false;
                    btnCalculated.Hidden = false;
                }
            }
        }
        #endregion
    }
}
