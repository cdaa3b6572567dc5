/*
 * Backs the project-control edit page for a single Editor_EProject. Page_Load fills every
 * drop-down first. It then either copies a stored project into the controls or proposes a new job
 * number. btnSave_Click checks the required selections and rebuilds a project from the controls.
 * It inserts or updates that project, records field changes in a log string, and reloads the saved
 * row to derive a Closed, Cancelled or Hold status. It then sends notification emails, each
 * guarded by a lookup in Email_SendLog so it goes out once. btnCalculated_Click turns the three
 * schedule date pairs into elapsed-time percentages; both Page_Load and btnSave_Click call it. The
 * remaining handlers reset dependent controls when the job type, status, budget or MC dates
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Collections.Specialized;
using BLL;

namespace FineUIPro.Web.EditorManage
{
    public partial class ProjectControlEditorEdit : PageBase
    {
        #region 页面加载函数
        /// <summary>
        /// Runs the one-time setup of the form. The lists are filled before any stored value is
        /// selected, because assigning SelectedValue needs the matching item to exist already. An
        /// existing project is loaded when the request carries eProjectId. Otherwise the page
        /// starts a new record with a generated job number.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request initialises the form. Postbacks from the other handlers keep
            // whatever the user has typed.
            if (!IsPostBack)
            {
                // Passing view=1 opens the page read-only by hiding Save and Calculated. In that
                // case GetButtonPower is never asked to unhide them.
                if (Request.Params["view"] == "1")
                {
                    this.btnCalculated.Hidden = true;
                    this.btnSave.Hidden = true;
                }
                else
                {
                    // GetButtonPower can only unhide buttons. Whatever is not granted to the
                    // current user keeps the visibility it already had.
                    this.GetButtonPower();
                }
                // The client-side handler closes the hosting window without a postback, so Close
                // never reaches the server.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // Each list is built with its placeholder item; the save code treats the value
                // "null" as "nothing selected". Job status is not built here; it is filled further
                // down, once the stored job type is known.
                BLL.ConstService.InitConstValueDropDownList(this.drpJobType, "ProjectPlanner-JobType", true);
                BLL.DepartService.InitDepartDropDownList(this.drpBuCode, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpProjectManager, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpEMManager, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpConstManager, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpOpre, true);
                BLL.Sys_UserService.InitDropDownList(this.drpLeadBy, true);
                BLL.Sys_UserService.InitUserDropDownList(drpCIProcess, true);
                BLL.Sys_UserService.InitUserDropDownList(drpEquipment, true);
                BLL.Sys_UserService.InitUserDropDownList(drpInstrument, true);
                BLL.Sys_UserService.InitUserDropDownList(drpElectrical, true);
                BLL.Sys_UserService.InitUserDropDownList(drpCivil, true);
                BLL.ConstService.InitConstValueDropDownList(drpPM_General_Priority, "PM-Priority", true);

                ///关闭日期当前日期之内
                this.txtBC_CloseDate.MaxDate = DateTime.Now;
                this.txtResourcePlanReceived.MaxDate = DateTime.Now;
                this.txtCancelDate.MaxDate = DateTime.Now;

                // An empty or absent eProjectId means the page is creating a new project.
                string eProjectId = Request.Params["eProjectId"];
                if (!string.IsNullOrEmpty(eProjectId))
                {
                    Model.Editor_EProject project = BLL.EProjectService.GeteProjectById(eProjectId);
                    if (project != null)
                    {
                        // For the job type "Other", the four manager lists are rebuilt without
                        // grouping. Project manager, construction manager and EM manager are
                        // refilled through InitDrpNA; the operation rep list is refilled through
                        // InitDropDownList. Each of the four is reset to its first item before any
                        // stored id is applied. The status list is built with argument "3" here
                        // and "2" for every other type, matching drpJobType_SelectedIndexChanged.
                        if (project.ProjectControl_JobType == "Other")
                        {
                            drpProjectManager.Items.Clear();
                            drpConstManager.Items.Clear();
                            drpOpre.Items.Clear();
                            drpEMManager.Items.Clear();
                            drpProjectManager.EnableGroup = false;
                            drpConstManager.EnableGroup = false;
                            drpOpre.EnableGroup = false;
                            drpEMManager.EnableGroup = false;
                            BLL.Sys_UserService.InitDrpNA(this.drpProjectManager, true);
                            BLL.Sys_UserService.InitDrpNA(this.drpConstManager, true);
                            BLL.Sys_UserService.InitDropDownList(this.drpOpre, true);
                            BLL.Sys_UserService.InitDrpNA(this.drpEMManager, true);
                            drpProjectManager.SelectedIndex = 0;
                            drpConstManager.SelectedIndex = 0;
                            drpOpre.SelectedIndex = 0;
                            drpEMManager.SelectedIndex = 0;
                            BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3", false);
                        }
                        else
                        {
                            BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", false);
                        }

                        // From here on, stored values are copied into the controls. Nullable
                        // numbers and dates become an empty string when unset, and dates are shown
                        // as yyyy-MM-dd.
                        txtJobNo.Text = project.ProjectControl_JobNo;
                        if (!string.IsNullOrEmpty(project.ProjectControl_BUCode))
                        {
                            // The BU code is stored as the department name. It is mapped back to a
                            // DepartId so the department drop-down can select it.
                            drpBuCode.SelectedValue = BLL.DepartService.GetDepartByName(project.ProjectControl_BUCode).DepartId;
                        }
                        txtNotesLink.Text = project.ProjectControl_NotesLink;
                        this.txtFilesLink.Text = project.ProjectControl_FilesLink;
                        if (!string.IsNullOrEmpty(project.ProjectControl_ConstManagerId) && project.ProjectControl_ConstManagerId != null)
                        {
                            this.drpConstManager.SelectedValue = project.ProjectControl_ConstManagerId.Trim();
                        }
                        if (!string.IsNullOrEmpty(project.ProjectControl_JobType.Trim()))
                        {
                            // Job type, job status and priority are stored as display text.
                            // GetConstListByTextAndGroupId turns that text back into the list
                            // value the drop-downs use.
                            this.drpJobType.SelectedValue = BLL.ConstService.GetConstListByTextAndGroupId(project.ProjectControl_JobType.Trim(), "ProjectPlanner-JobType").ConstValue;
                        }
                        if (!string.IsNullOrEmpty(project.ProjectControl_ProjectType))
                        {
                            this.drpProjType.SelectedValue = project.ProjectControl_ProjectType;
                        }
                        // The original budget is shown as a whole number. Convert.ToInt32 on a
                        // decimal rounds half to even, so 1500.5 shows as 1500 and 1501.5 as 1502.
                        txtOrginalBudget.Text = project.ProjectControl_OrginalBudget == null ? "" : Convert.ToInt32(project.ProjectControl_OrginalBudget).ToString();
                        if (!string.IsNullOrEmpty(project.ProjectControl_EMManagerId) && project.ProjectControl_EMManagerId != null)
                        {
                            this.drpEMManager.SelectedValue = project.ProjectControl_EMManagerId.Trim();
                        }
                        if (!string.IsNullOrEmpty(project.ProjectControl_JobStatus) && project.ProjectControl_JobStatus != null)
                        {
                            this.drpJobStatus.SelectedValue = BLL.ConstService.GetConstListByTextAndGroupId(project.ProjectControl_JobStatus.Trim(), "ProjectPlanner-JobStatus").ConstValue;
                        }
                        txtAccount.Text = project.ProjectControl_Account;
                        // The account is also copied into the hidden field hdAccount alongside the
                        // visible text box.
                        hdAccount.Text = project.ProjectControl_Account;
                        txtJobTitle.Text = project.ProjectControl_JobTitle;
                        txtPVIPrediction.Text = project.ProjectControl_PVIPrediction == null ? "" : project.ProjectControl_PVIPrediction.ToString();
                        txtCostEffectvitity.Text = project.ProjectControl_CostEffectvitity;
                        txtMOCFormNO.Text = project.ProjectControl_MOCFormNo;
                        if (!string.IsNullOrEmpty(project.ProjectControl_LeadBy) && project.ProjectControl_LeadBy != null)
                        {
                            this.drpLeadBy.SelectedValue = (project.ProjectControl_LeadBy.Trim());
                        }
                        if (!string.IsNullOrEmpty(project.ProjectControl_OperationRepId) && project.ProjectControl_OperationRepId != null)
                        {
                            this.drpOpre.SelectedValue = (project.ProjectControl_OperationRepId.Trim());
                        }
                        txtNetworkNo.Text = project.ProjectControl_NetworkNo;
                        // The network date is not editable here. It only travels in a hidden field
                        // in the date's default ToString form.
                        hdNetworkDate.Text = project.ProjectControl_NetworkDate == null ? "" : project.ProjectControl_NetworkDate.ToString();
                        if (!string.IsNullOrEmpty(project.ProjectControl_ProjectManagerId) && project.ProjectControl_ProjectManagerId != null)
                        {
                            this.drpProjectManager.SelectedValue = project.ProjectControl_ProjectManagerId.Trim();
                        }
                        if (!string.IsNullOrEmpty(project.PM_General_Priority))
                        {
                            drpPM_General_Priority.SelectedValue = BLL.ConstService.GetConstListByTextAndGroupId(project.PM_General_Priority, "PM-Priority").ConstValue;
                        }
                        this.txtRemark.Text = project.ProjectControl_Remarks;
                        // The LP, CC and CM schedule dates and progress values are restored.
                        // btnCalculated_Click, called at the end of this block, may overwrite the
                        // progress values.
                        txtLPSchStart.Text = project.ProjectControl_LP_SchStart == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_LP_SchStart);
                        txtLPSchEnd.Text = project.ProjectControl_LP_SchEnd == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_LP_SchEnd);
                        txtLPProgress.Text = project.ProjectControl_LP_Progress == null ? "" : project.ProjectControl_LP_Progress.ToString();
                        txtCCSchStart.Text = project.ProjectControl_CC_SchStart == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_CC_SchStart);
                        txtCCSchEnd.Text = project.ProjectControl_CC_SchEnd == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_CC_SchEnd);
                        txtCCProgress.Text = project.ProjectControl_CC_Progress == null ? "" : project.ProjectControl_CC_Progress.ToString();
                        txtCMSchStart.Text = project.ProjectControl_CM_SchStart == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_CM_SchStart);
                        txtCMSchEnd.Text = project.ProjectControl_CM_SchEnd == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_CM_SchEnd);
                        txtCMProgress.Text = project.ProjectControl_CM_Progress == null ? "" : project.ProjectControl_CM_Progress.ToString();
                        // The five CI discipline drop-downs hold user ids. The stored ids are
                        // trimmed before selection so that padded values still match list items.
                        if (!string.IsNullOrEmpty(project.ProjectControl_CI_Process) && project.ProjectControl_CI_Process != null)
                        {
                            drpCIProcess.SelectedValue = project.ProjectControl_CI_Process.Trim();
                        }
                        if (!string.IsNullOrEmpty(project.ProjectControl_CI_Equipment) && project.ProjectControl_CI_Equipment != null)
                        {
                            drpEquipment.SelectedValue = project.ProjectControl_CI_Equipment.Trim();
                        }
                        if (!string.IsNullOrEmpty(project.ProjectControl_CI_Instrument) && project.ProjectControl_CI_Instrument != null)
                        {
                            drpInstrument.SelectedValue = project.ProjectControl_CI_Instrument.Trim();
                        }
                        if (!string.IsNullOrEmpty(project.ProjectControl_CI_Electrical) && project.ProjectControl_CI_Electrical != null)
                        {
                            drpElectrical.SelectedValue = project.ProjectControl_CI_Electrical.Trim();
                        }
                        if (!string.IsNullOrEmpty(project.ProjectControl_CI_Civil) && project.ProjectControl_CI_Civil != null)
                        {
                            drpCivil.SelectedValue = project.ProjectControl_CI_Civil.Trim();
                        }
                        txtChangedBudget.Text = project.ProjectControl_ChangedBudget == null ? "" : project.ProjectControl_ChangedBudget.ToString();
                        txtCommitted_PRPO.Text = project.ProjectControl_CommittedPRPO == null ? "" : project.ProjectControl_CommittedPRPO.ToString();
                        txtCommitted_SSRs.Text = project.ProjectControl_CommittedSSRs == null ? "" : project.ProjectControl_CommittedSSRs.ToString();
                        txtActual.Text = project.ProjectControl_Actual == null ? "" : project.ProjectControl_Actual.ToString();
                        txtResourcePlanReceived.Text = project.ProjectControl_MS_ResourcePlanReceived == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_MS_ResourcePlanReceived);
                        txtMS_SR.Text = project.ProjectControl_MS_SR == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_MS_SR);
                        txtMS_Approval.Text = project.ProjectControl_MS_Approval == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_MS_Approval);
                        txtMS_MC.Text = project.ProjectControl_MS_MC == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_MS_MC);
                        txtMS_Close.Text = project.ProjectControl_MS_Close == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_MS_Close);

                        // Convert.ToString returns an empty string for a null nullable. Unset
                        // quantities and costs therefore appear as blank boxes, not as zero.
                        txtPM_SC_ApprovedQty.Text = Convert.ToString(project.PM_SC_ApprovedQty);
                        txtPM_SC_ApprovedCost.Text = Convert.ToString(project.PM_SC_ApprovedCost);
                        txtPM_SC_PendingQty.Text = Convert.ToString(project.PM_SC_PendingQty);
                        txtPM_SC_PendingCost.Text = Convert.ToString(project.PM_SC_PendingCost);
                        txtRFSUCloseDate.Text = project.ProjectControl_RFSU_CloseDate == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_RFSU_CloseDate);
                        txtBC_CloseDate.Text = project.ProjectControl_BC_CloseDate == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_BC_CloseDate);
                        txtCancelDate.Text = project.ProjectControl_PC_CancelDate == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_PC_CancelDate);
                        txtHold.Text = project.Job_Hold == null ? "" : String.Format("{0:yyyy-MM-dd}", project.Job_Hold);

                        txtCAPEXPlanNo.Text = project.CAPEXPlanNo;
                        txtStudyWo.Text = project.StudyWo;
                        this.drpCTEInvolved.SelectedValue = project.CTEInvolved;
                        this.txtRevisedMCDate.Text = project.ProjectControl_Revised_MC_Date == null ? "" : String.Format("{0:yyyy-MM-dd}", project.ProjectControl_Revised_MC_Date);
                        // Progress is recomputed from the restored dates against today's date. For
                        // any pair with both dates filled and a non-zero span, the stored progress
                        // figure is replaced in the form.
                        this.btnCalculated_Click(null, null);
                        // Returning here ends the load once an existing project has been shown.
                        // The else branch below only runs when no eProjectId was supplied.
                        return;
                    }
                }
                else
                {
                    // The two-digit current year, for example "24", is passed to the stored
                    // procedure SpGetNewCode3. Together with the table and the
                    // ProjectControl_JobNo column, it produces the proposed job number. The user
                    // can still edit the number before saving.
                    string time = DateTime.Now.ToString("yy");
                    txtJobNo.Text = BLL.SQLHelper.RunProcNewId("SpGetNewCode3", "dbo.Editor_EProject", "ProjectControl_JobNo", time);
                    // A new project starts with the status value "Not Start" preselected.
                    this.drpJobStatus.SelectedValue = "Not Start";
                }
            }
        }
        #endregion

        #region 保存按钮
        /// <summary>
        /// Saves the form. Four required drop-downs are checked first. A new Editor_EProject is
        /// then built entirely from the controls and inserted or updated. The saved row is read
        /// back so that Closed, Cancelled and Hold can be derived from fields other pages maintain.
        /// Finally the log entry is written and any due emails are sent. Any failed check or
        /// duplicate job number returns before the database is touched.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Budget thresholds used later in this method. Budgets above ModifityLimit add the
            // D30_FC document to the closing rule for Projects and Small Invest. MCLimit gates the
            // LL1 email, and LLELimit gates the LLR2 email. All comparisons are strict, so a
            // budget of exactly 1000000 does not count as above ModifityLimit.
            int ModifityLimit = 1000000, MCLimit = 10000000, LLELimit = 20000000;
            // "null" is the value of each list's placeholder item. Job type, status, BU code and
            // Lead By must all be chosen, and the first missing one stops the save with a warning.
            if (drpJobType.SelectedValue == "null")
            {
                Alert.ShowInTop("Please select Job type!", MessageBoxIcon.Warning);
                return;
            }
            if (drpJobStatus.SelectedValue == "null")
            {
                Alert.ShowInTop("Please select Job status!", MessageBoxIcon.Warning);
                return;
            }
            if (drpBuCode.SelectedValue == "null")
            {
                Alert.ShowInTop("Please select Bu.Code!", MessageBoxIcon.Warning);
                return;
            }
            if (drpLeadBy.SelectedValue == "null")
            {
                Alert.ShowInTop("Please select Lead By!", MessageBoxIcon.Warning);
                return;
            }
            // task collects the human-readable change log. It gets the job-number prefix for
            // updates, one fragment per changed field, and a closing success text before it is
            // written through Sys_LogService.
            string task = string.Empty;
            Model.Editor_EProject oldProject = null;
            string eProjectId = Request.Params["eProjectId"];
            if (!string.IsNullOrEmpty(eProjectId))
            {
                // The stored project is read before anything is saved. The change log and the
                // preserved Revised and Actual fields are both taken from this copy.
                oldProject = BLL.EProjectService.GeteProjectById(eProjectId);
                task = oldProject.ProjectControl_JobNo + "_Project Control：";
            }

            // A fresh entity is filled from the form, not the loaded one. Fields this method never
            // assigns are left at their defaults on this object.
            Model.Editor_EProject project = new Model.Editor_EProject
            {
                ProjectControl_JobNo = txtJobNo.Text.Trim(),
                ProjectControl_NotesLink = txtNotesLink.Text.Trim(),
                ProjectControl_FilesLink = txtFilesLink.Text.Trim()
            };
            // When a person drop-down is left on its placeholder, both the id and the display name
            // stay null on the new object.
            if (this.drpConstManager.SelectedValue != "null")
            {
                project.ProjectControl_ConstManagerId = this.drpConstManager.SelectedValue;
                project.ProjectControl_ConstManager = this.drpConstManager.SelectedItem.Text;
            }
            // Job type and job status are saved as item text, not as list values. The closing
            // rules below and Page_Load both compare or look up that text.
            project.ProjectControl_JobType = this.drpJobType.SelectedItem.Text;
            // "0" is the placeholder value of the project-type list, so an unselected type leaves
            // ProjectControl_ProjectType null.
            if (this.drpProjType.SelectedValue != "0")
            {
                project.ProjectControl_ProjectType = this.drpProjType.SelectedValue;
            }
            project.ProjectControl_OrginalBudget = BLL.Funs.GetNewIntOrZero(this.txtOrginalBudget.Text.Trim());
            if (this.drpEMManager.SelectedValue != "null")
            {
                project.ProjectControl_EMManagerId = this.drpEMManager.SelectedValue;
                project.ProjectControl_EMManager = this.drpEMManager.SelectedItem.Text;
            }
            project.ProjectControl_JobStatus = this.drpJobStatus.SelectedItem.Text;
            project.ProjectControl_Account = this.txtAccount.Text.Trim();
            project.ProjectControl_JobTitle = txtJobTitle.Text.Trim();
            project.ProjectControl_PVIPrediction = BLL.Funs.GetNewDecimalOrZero(this.txtPVIPrediction.Text);
            // The BU code is saved by department name. Page_Load maps it back with
            // GetDepartByName.
            project.ProjectControl_BUCode = this.drpBuCode.SelectedItem.Text;
            project.ProjectControl_CostEffectvitity = this.txtCostEffectvitity.Text.Trim();
            project.ProjectControl_MOCFormNo = this.txtMOCFormNO.Text.Trim();
            if (this.drpLeadBy.SelectedValue != "null")
            {
                project.ProjectControl_LeadBy = this.drpLeadBy.SelectedValue;
                project.ProjectControl_LeadByName = this.drpLeadBy.SelectedItem.Text.Trim();
            }
            if (this.drpOpre.SelectedValue != "null")
            {
                project.ProjectControl_OperationRepId = this.drpOpre.SelectedValue;
                project.ProjectControl_OperationRep = this.drpOpre.SelectedItem.Text;
            }
            project.ProjectControl_NetworkNo = this.txtNetworkNo.Text;
            if (this.drpProjectManager.SelectedValue != "null")
            {
                project.ProjectControl_ProjectManagerId = this.drpProjectManager.SelectedValue;
                project.ProjectControl_ProjectManager = this.drpProjectManager.SelectedItem.Text;
            }
            // Priority is saved as the item text. The placeholder explicitly clears it to null.
            if (drpPM_General_Priority.SelectedValue != "null")
            {
                project.PM_General_Priority = drpPM_General_Priority.SelectedItem.Text;
            }
            else
            {
                project.PM_General_Priority = null;
            }
            project.ProjectControl_Remarks = this.txtRemark.Text.Trim();
            project.ProjectControl_LP_SchStart = BLL.Funs.GetNewDateTime(txtLPSchStart.Text.Trim());
            project.ProjectControl_LP_SchEnd = BLL.Funs.GetNewDateTime(txtLPSchEnd.Text.Trim());

            // The progress boxes are recalculated from the current schedule dates before being
            // read. A typed progress value is therefore replaced whenever both dates of its pair
            // are set and span at least one day.
            this.btnCalculated_Click(null, null);

            // An empty progress box leaves that progress null. A non-numeric value would make
            // Convert.ToDecimal throw a FormatException.
            if (this.txtLPProgress.Text.Trim() != string.Empty)
            {
                project.ProjectControl_LP_Progress = Convert.ToDecimal(this.txtLPProgress.Text.Trim());
            }
            if (this.txtCCProgress.Text.Trim() != string.Empty)
            {
                project.ProjectControl_CC_Progress = Convert.ToDecimal(this.txtCCProgress.Text.Trim());
            }
            if (this.txtCMProgress.Text.Trim() != string.Empty)
            {
                project.ProjectControl_CM_Progress = Convert.ToDecimal(this.txtCMProgress.Text.Trim());
            }

            // The Revised and Actual schedule fields are seeded only once. On an update, each one
            // keeps its stored value and is filled from the form only while that stored value is
            // still null. For example, if PM_LLEP_RevisedStart already holds a date, changing the
            // LP start here does not touch it.
            if (!string.IsNullOrEmpty(eProjectId))
            {
                if (oldProject.PM_LLEP_RevisedStart == null)
                {
                    project.PM_LLEP_RevisedStart = BLL.Funs.GetNewDateTime(txtLPSchStart.Text.Trim());
                }
                else
                {
                    project.PM_LLEP_RevisedStart = oldProject.PM_LLEP_RevisedStart;
                }
                if (oldProject.PM_LLEP_RevisedEnd == null)
                {
                    project.PM_LLEP_RevisedEnd = BLL.Funs.GetNewDateTime(txtLPSchEnd.Text.Trim());
                }
                else
                {
                    project.PM_LLEP_RevisedEnd = oldProject.PM_LLEP_RevisedEnd;
                }
                if (oldProject.PM_LLEP_ActualProgress == null)
                {
                    project.PM_LLEP_ActualProgress = project.ProjectControl_LP_Progress;
                }
                else
                {
                    project.PM_LLEP_ActualProgress = oldProject.PM_LLEP_ActualProgress;
                }

                // The CC pair follows the same rule: the stored revised start, end and actual
                // progress win over the form once they have been set.
                if (oldProject.CM_CC_RevisedStart == null)
                {
                    project.CM_CC_RevisedStart = BLL.Funs.GetNewDateTime(txtCCSchStart.Text.Trim());
                }
                else
                {
                    project.CM_CC_RevisedStart = oldProject.CM_CC_RevisedStart;
                }
                if (oldProject.CM_CC_RevisedEnd == null)
                {
                    project.CM_CC_RevisedEnd = BLL.Funs.GetNewDateTime(txtCCSchEnd.Text.Trim());
                }
                else
                {
                    project.CM_CC_RevisedEnd = oldProject.CM_CC_RevisedEnd;
                }
                if (oldProject.CM_CC_AcutalProgress == null)
                {
                    project.CM_CC_AcutalProgress = project.ProjectControl_CC_Progress;
                }
                else
                {
                    project.CM_CC_AcutalProgress = oldProject.CM_CC_AcutalProgress;
                }

                // The CM pair follows the same rule again.
                if (oldProject.CM_CM_RevisedStart == null)
                {
                    project.CM_CM_RevisedStart = BLL.Funs.GetNewDateTime(txtCMSchStart.Text.Trim());
                }
                else
                {
                    project.CM_CM_RevisedStart = oldProject.CM_CM_RevisedStart;
                }
                if (oldProject.CM_CM_RevisedEnd == null)
                {
                    project.CM_CM_RevisedEnd = BLL.Funs.GetNewDateTime(txtCMSchEnd.Text.Trim());
                }
                else
                {
                    project.CM_CM_RevisedEnd = oldProject.CM_CM_RevisedEnd;
                }
                if (oldProject.CM_CM_AcutalProgress == null)
                {
                    project.CM_CM_AcutalProgress = project.ProjectControl_CM_Progress;
                }
                else
                {
                    project.CM_CM_AcutalProgress = oldProject.CM_CM_AcutalProgress;
                }
            }
            else
            {
                // A new project has nothing to preserve. Revised start and end copy the scheduled
                // dates, and actual progress copies the just-calculated progress.
                project.PM_LLEP_RevisedStart = BLL.Funs.GetNewDateTime(txtLPSchStart.Text.Trim());
                project.PM_LLEP_RevisedEnd = BLL.Funs.GetNewDateTime(txtLPSchEnd.Text.Trim());
                project.PM_LLEP_ActualProgress = project.ProjectControl_LP_Progress;

                project.CM_CC_RevisedStart = BLL.Funs.GetNewDateTime(txtCCSchStart.Text.Trim());
                project.CM_CC_RevisedEnd = BLL.Funs.GetNewDateTime(txtCCSchEnd.Text.Trim());
                project.CM_CC_AcutalProgress = project.ProjectControl_CC_Progress;

                project.CM_CM_RevisedStart = BLL.Funs.GetNewDateTime(txtCMSchStart.Text.Trim());
                project.CM_CM_RevisedEnd = BLL.Funs.GetNewDateTime(txtCMSchEnd.Text.Trim());
                project.CM_CM_AcutalProgress = project.ProjectControl_CM_Progress;
            }

            // Unlike the Revised copies above, the scheduled CC and CM dates are always taken from
            // the form.
            project.ProjectControl_CC_SchStart = BLL.Funs.GetNewDateTime(txtCCSchStart.Text.Trim());
            project.ProjectControl_CC_SchEnd = BLL.Funs.GetNewDateTime(txtCCSchEnd.Text.Trim());
            project.ProjectControl_CM_SchStart = BLL.Funs.GetNewDateTime(txtCMSchStart.Text.Trim());
            project.ProjectControl_CM_SchEnd = BLL.Funs.GetNewDateTime(txtCMSchEnd.Text.Trim());
            // Each CI discipline stores both the selected user id and the displayed name. A
            // placeholder leaves both null.
            if (drpCIProcess.SelectedValue != "null")
            {
                project.ProjectControl_CI_Process = this.drpCIProcess.SelectedValue;
                project.ProjectControl_CI_ProcessName = this.drpCIProcess.SelectedItem.Text;
            }
            if (drpEquipment.SelectedValue != "null")
            {
                project.ProjectControl_CI_Equipment = this.drpEquipment.SelectedValue;
                project.ProjectControl_CI_EquipmentName = this.drpEquipment.SelectedItem.Text;
            }
            if (drpInstrument.SelectedValue != "null")
            {
                project.ProjectControl_CI_Instrument = this.drpInstrument.SelectedValue;
                project.ProjectControl_CI_InstrumentName = this.drpInstrument.SelectedItem.Text;
            }
            if (drpElectrical.SelectedValue != "null")
            {
                project.ProjectControl_CI_Electrical = this.drpElectrical.SelectedValue;
                project.ProjectControl_CI_ElectricalName = this.drpElectrical.SelectedItem.Text;
            }
            if (drpCivil.SelectedValue != "null")
            {
                project.ProjectControl_CI_Civil = this.drpCivil.SelectedValue;
                project.ProjectControl_CI_CivilName = this.drpCivil.SelectedItem.Text;
            }

            // When no Revised MC date is entered, the MS MC date is saved as the revised value.
            // For example, a blank revised box with MC 2024-05-01 stores 2024-05-01 in both
            // fields.
            if (!string.IsNullOrEmpty(txtRevisedMCDate.Text))
            {
                project.ProjectControl_Revised_MC_Date = BLL.Funs.GetNewDateTime(txtRevisedMCDate.Text.Trim());
            }
            else
            {
                project.ProjectControl_Revised_MC_Date = BLL.Funs.GetNewDateTime(txtMS_MC.Text.Trim());
            }

            // Budget and cost amounts are parsed through the Funs helpers.
            project.ProjectControl_ChangedBudget = BLL.Funs.GetNewDecimalOrZero(this.txtChangedBudget.Text.Trim());
            project.ProjectControl_CommittedPRPO = BLL.Funs.GetNewDecimalOrZero(this.txtCommitted_PRPO.Text.Trim());
            project.ProjectControl_CommittedSSRs = BLL.Funs.GetNewDecimalOrZero(this.txtCommitted_SSRs.Text.Trim());
            project.ProjectControl_Actual = BLL.Funs.GetNewDecimalOrZero(this.txtActual.Text.Trim());

            project.ProjectControl_MS_ResourcePlanReceived = BLL.Funs.GetNewDateTime(txtResourcePlanReceived.Text.Trim());
            project.ProjectControl_MS_SR = BLL.Funs.GetNewDateTime(this.txtMS_SR.Text.Trim());
            project.ProjectControl_MS_Approval = BLL.Funs.GetNewDateTime(this.txtMS_Approval.Text.Trim());
            project.ProjectControl_MS_MC = BLL.Funs.GetNewDateTime(this.txtMS_MC.Text.Trim());
            project.ProjectControl_MS_Close = BLL.Funs.GetNewDateTime(this.txtMS_Close.Text.Trim());

            project.Job_Hold = BLL.Funs.GetNewDateTime(this.txtHold.Text.Trim());

            // Schedule-change quantities go through GetNewInt and costs through GetNewDecimal.
            // These differ from the OrZero helpers used for the budget amounts above.
            project.PM_SC_ApprovedQty = BLL.Funs.GetNewInt(this.txtPM_SC_ApprovedQty.Text.Trim());
            project.PM_SC_ApprovedCost = BLL.Funs.GetNewDecimal(this.txtPM_SC_ApprovedCost.Text.Trim());
            project.PM_SC_PendingQty = BLL.Funs.GetNewInt(this.txtPM_SC_PendingQty.Text.Trim());
            project.PM_SC_PendingCost = BLL.Funs.GetNewDecimal(this.txtPM_SC_PendingCost.Text.Trim());

            project.ProjectControl_RFSU_CloseDate = BLL.Funs.GetNewDateTime(txtRFSUCloseDate.Text.Trim());
            // Entering a BC close date also sets the cost to complete to 0. Without a close date,
            // an update carries over the stored cost to complete when one exists. A new project
            // leaves it unset.
            if (!string.IsNullOrEmpty(this.txtBC_CloseDate.Text.Trim()))
            {
                project.ProjectControl_BC_CloseDate = BLL.Funs.GetNewDateTime(this.txtBC_CloseDate.Text.Trim());
                project.PM_General_CostToComplete = 0;
            }
            else if (oldProject != null)
            {
                if (oldProject.PM_General_CostToComplete != null)
                {
                    project.PM_General_CostToComplete = oldProject.PM_General_CostToComplete;
                }
            }

            project.ProjectControl_PC_CancelDate = BLL.Funs.GetNewDateTime(txtCancelDate.Text.Trim());

            project.CAPEXPlanNo = this.txtCAPEXPlanNo.Text.Trim();
            project.CTEInvolved = this.drpCTEInvolved.SelectedValue;
            project.StudyWo = this.txtStudyWo.Text.Trim();
            // Existing projects go through the update path with the change log. New projects go
            // through the insert path further below.
            if (!string.IsNullOrEmpty(eProjectId))
            {
                // The save only proceeds when IsExitJobNoById returns true for this job number and
                // id. Otherwise the warning below is shown and nothing is written.
                if (BLL.EProjectService.IsExitJobNoById(project.ProjectControl_JobNo, eProjectId)) //修改时
                {
                    project.EProjectId = eProjectId;
                    project.ModifyDate = DateTime.Now;
                    project.ModifyPerson = this.CurrUser.UserId;

                    // Each block below follows one pattern. It is skipped when the old value is
                    // null and the control is on its placeholder. Otherwise it compares old with
                    // new and appends "label 由 old 修改为 new，" when they differ.
                    if (oldProject.ProjectControl_JobType != null || this.drpJobType.SelectedValue != "null")
                    {
                        if (oldProject.ProjectControl_JobType != this.drpJobType.SelectedItem.Text)
                        {
                            task += "Job Type 由" + oldProject.ProjectControl_JobType + "修改为" + this.drpJobType.SelectedItem.Text + "，";
                        }
                    }
                    if (oldProject.ProjectControl_ProjectType != null || this.drpProjType.SelectedValue != "0")
                    {
                        if (oldProject.ProjectControl_ProjectType != this.drpProjType.SelectedValue)
                        {
                            task += "Proj.Type 由" + oldProject.ProjectControl_ProjectType + "修改为" + this.drpProjType.SelectedValue + "，";
                        }
                    }
                    if (oldProject.ProjectControl_JobStatus != null || this.drpJobStatus.SelectedValue != "null")
                    {
                        if (oldProject.ProjectControl_JobStatus != this.drpJobStatus.SelectedItem.Text)
                        {
                            task += "Job Status 由" + oldProject.ProjectControl_JobStatus + "修改为" + this.drpJobStatus.SelectedItem.Text + "，";
                        }
                    }
                    // Person fields are compared by user id but logged with the stored old name
                    // and the newly selected item text.
                    if (oldProject.ProjectControl_ProjectManager != null || this.drpProjectManager.SelectedValue != "null")
                    {
                        if (oldProject.ProjectControl_ProjectManagerId != this.drpProjectManager.SelectedValue)
                        {
                            task += "PM 由" + oldProject.ProjectControl_ProjectManager + "修改为" + this.drpProjectManager.SelectedItem.Text + "，";
                        }
                    }
                    if (oldProject.ProjectControl_EMManager != null || this.drpEMManager.SelectedValue != "null")
                    {
                        if (oldProject.ProjectControl_EMManagerId != this.drpEMManager.SelectedValue)
                        {
                            task += "EM 由" + oldProject.ProjectControl_EMManager + "修改为" + this.drpEMManager.SelectedItem.Text + "，";
                        }
                    }
                    if (oldProject.ProjectControl_ConstManager != null || this.drpConstManager.SelectedValue != "null")
                    {
                        if (oldProject.ProjectControl_ConstManagerId != this.drpConstManager.SelectedValue)
                        {
                            task += "CM 由" + oldProject.ProjectControl_ConstManager + "修改为" + this.drpConstManager.SelectedItem.Text + "，";
                        }
                    }
                    if (oldProject.ProjectControl_LeadBy != null || this.drpLeadBy.SelectedValue != "null")
                    {
                        if (oldProject.ProjectControl_LeadBy != this.drpLeadBy.SelectedValue)
                        {
                            task += "Lead By 由" + oldProject.ProjectControl_LeadByName + "修改为" + this.drpLeadBy.SelectedItem.Text + "，";
                        }
                    }
                    if (oldProject.ProjectControl_OperationRepId != null || this.drpOpre.SelectedValue != "null")
                    {
                        if (oldProject.ProjectControl_OperationRepId != this.drpOpre.SelectedValue)
                        {
                            task += "Operation Rep 由" + oldProject.ProjectControl_OperationRep + "修改为" + this.drpOpre.SelectedItem.Text + "，";
                        }
                    }
                    // The stored budget is compared with the box parsed as a decimal. A null
                    // stored budget against a blank box depends on what GetNewDecimalOrZero
                    // returns for an empty string.
                    if (oldProject.ProjectControl_OrginalBudget != BLL.Funs.GetNewDecimalOrZero(this.txtOrginalBudget.Text.Trim()))
                    {
                        task += "Orginal Budget 由" + (oldProject.ProjectControl_OrginalBudget == null ? "" : Convert.ToInt32(oldProject.ProjectControl_OrginalBudget).ToString()) + "修改为" + this.txtOrginalBudget.Text.Trim() + "，";
                    }
                    if (oldProject.ProjectControl_Revised_MC_Date != BLL.Funs.GetNewDateTime(this.txtRevisedMCDate.Text.Trim()))
                    {
                        task += "Revised MC Date 由" + (oldProject.ProjectControl_Revised_MC_Date == null ? "" : String.Format("{0:yyyy-MM-dd}", oldProject.ProjectControl_Revised_MC_Date)) + "修改为" + this.txtRevisedMCDate.Text.Trim() + "，";
                    }
                    if (oldProject.ProjectControl_Account != this.txtAccount.Text.Trim())
                    {
                        task += "Account No. 由" + oldProject.ProjectControl_Account + "修改为" + this.txtAccount.Text.Trim() + "，";
                    }
                    if (oldProject.ProjectControl_NetworkNo != this.txtNetworkNo.Text.Trim())
                    {
                        task += "Network No. 由" + oldProject.ProjectControl_NetworkNo + "修改为" + this.txtNetworkNo.Text.Trim() + "，";
                    }
                    if (oldProject.ProjectControl_MOCFormNo != this.txtMOCFormNO.Text.Trim())
                    {
                        task += "MOC Form No. 由" + oldProject.ProjectControl_MOCFormNo + "修改为" + this.txtMOCFormNO.Text.Trim() + "，";
                    }
                    if (oldProject.CAPEXPlanNo != this.txtCAPEXPlanNo.Text.Trim())
                    {
                        task += "CAPEX Plan No. 由" + oldProject.CAPEXPlanNo + "修改为" + this.txtCAPEXPlanNo.Text.Trim() + "，";
                    }
                    if (oldProject.StudyWo != this.txtStudyWo.Text.Trim())
                    {
                        task += "Study Wo 由" + oldProject.StudyWo + "修改为" + this.txtStudyWo.Text.Trim() + "，";
                    }
                    if (oldProject.PM_General_Priority != null || this.drpPM_General_Priority.SelectedValue != "null")
                    {
                        if (oldProject.PM_General_Priority != this.drpPM_General_Priority.SelectedItem.Text)
                        {
                            task += "Priority 由" + oldProject.PM_General_Priority + "修改为" + this.drpPM_General_Priority.SelectedItem.Text + "，";
                        }
                    }
                    if (oldProject.ProjectControl_Remarks != this.txtRemark.Text.Trim())
                    {
                        task += "Remarks 由" + oldProject.ProjectControl_Remarks + "修改为" + this.txtRemark.Text.Trim() + "，";
                    }
                    if (oldProject.ProjectControl_MS_SR != BLL.Funs.GetNewDateTime(this.txtMS_SR.Text.Trim()))
                    {
                        task += "SR 1/2 由" + (oldProject.ProjectControl_MS_SR == null ? "" : String.Format("{0:yyyy-MM-dd}", oldProject.ProjectControl_MS_SR)) + "修改为" + txtMS_SR.Text.Trim() + "，";
                    }
                    if (oldProject.ProjectControl_MS_Approval != BLL.Funs.GetNewDateTime(this.txtMS_Approval.Text.Trim()))
                    {
                        task += "Approval 由" + (oldProject.ProjectControl_MS_Approval == null ? "" : String.Format("{0:yyyy-MM-dd}", oldProject.ProjectControl_MS_Approval)) + "修改为" + txtMS_Approval.Text.Trim() + "，";
                    }
                    if (oldProject.ProjectControl_MS_MC != BLL.Funs.GetNewDateTime(this.txtMS_MC.Text.Trim()))
                    {
                        task += "MC 由" + (oldProject.ProjectControl_MS_MC == null ? "" : String.Format("{0:yyyy-MM-dd}", oldProject.ProjectControl_MS_MC)) + "修改为" + txtMS_MC.Text.Trim() + "，";
                    }
                    if (oldProject.ProjectControl_MS_Close != BLL.Funs.GetNewDateTime(this.txtMS_Close.Text.Trim()))
                    {
                        task += "MC 由" + (oldProject.ProjectControl_MS_Close == null ? "" : String.Format("{0:yyyy-MM-dd}", oldProject.ProjectControl_MS_Close)) + "修改为" + txtMS_Close.Text.Trim() + "，";
                    }

                    // The schedule-change quantity and cost checks run only when either the stored
                    // value or the text box is non-empty. When the stored value is null, the
                    // fragment includes the new text; otherwise it shows the old number.
                    if (oldProject.PM_SC_ApprovedQty != null || this.txtPM_SC_ApprovedQty.Text != "")
                    {
                        if (oldProject.PM_SC_ApprovedQty != BLL.Funs.GetNewInt(this.txtPM_SC_ApprovedQty.Text.Trim()))
                        {
                            task += "Approved Qty 由" + (oldProject.PM_SC_ApprovedQty == null ? "修改为" + this.txtPM_SC_ApprovedQty.Text : oldProject.PM_SC_ApprovedQty.Value.ToString()) + "，";
                        }
                    }
                    if (oldProject.PM_SC_ApprovedCost != null || this.txtPM_SC_ApprovedCost.Text != "")
                    {
                        if (oldProject.PM_SC_ApprovedCost != BLL.Funs.GetNewDecimal(this.txtPM_SC_ApprovedCost.Text.Trim()))
                        {
                            task += "Approved Cost 由" + (oldProject.PM_SC_ApprovedCost == null ? "修改为" + this.txtPM_SC_ApprovedCost.Text : oldProject.PM_SC_ApprovedCost.Value.ToString()) + "，";
                        }
                    }

                    if (oldProject.PM_SC_PendingQty != null || this.txtPM_SC_PendingQty.Text != "")
                    {
                        if (oldProject.PM_SC_PendingQty != BLL.Funs.GetNewInt(this.txtPM_SC_PendingQty.Text.Trim()))
                        {
                            task += "Pending Qty 由" + (oldProject.PM_SC_PendingQty == null ? "修改为" + this.txtPM_SC_PendingQty.Text : oldProject.PM_SC_PendingQty.Value.ToString()) + "，";
                        }
                    }
                    if (oldProject.PM_SC_PendingCost != null || this.txtPM_SC_PendingCost.Text != "")
                    {
                        if (oldProject.PM_SC_PendingCost != BLL.Funs.GetNewDecimal(this.txtPM_SC_PendingCost.Text.Trim()))
                        {
                            task += "Pending Cost 由" + (oldProject.PM_SC_PendingCost == null ? "修改为" + this.txtPM_SC_PendingCost.Text : oldProject.PM_SC_PendingCost.Value.ToString()) + "，";
                        }
                    }
                    // The close, cancel, hold and resource-plan dates are compared by parsing each
                    // box with GetNewDateTime and checking it against the stored nullable date.
                    if (oldProject.ProjectControl_BC_CloseDate != BLL.Funs.GetNewDateTime(this.txtBC_CloseDate.Text.Trim()))
                    {
                        task += "Close Date 由" + (oldProject.ProjectControl_BC_CloseDate == null ? "" : String.Format("{0:yyyy-MM-dd}", oldProject.ProjectControl_BC_CloseDate)) + "修改为" + this.txtBC_CloseDate.Text.Trim() + "，";
                    }
                    if (oldProject.ProjectControl_PC_CancelDate != BLL.Funs.GetNewDateTime(txtCancelDate.Text.Trim()))
                    {
                        task += "Cancel Date 由" + (oldProject.ProjectControl_PC_CancelDate == null ? "" : String.Format("{0:yyyy-MM-dd}", oldProject.ProjectControl_PC_CancelDate)) + "修改为" + this.txtCancelDate.Text.Trim() + "，";
                    }
                    if (oldProject.Job_Hold != BLL.Funs.GetNewDateTime(this.txtHold.Text.Trim()))
                    {
                        task += "Hold Date 由" + (oldProject.Job_Hold == null ? "" : String.Format("{0:yyyy-MM-dd}", oldProject.Job_Hold)) + "修改为" + this.txtHold.Text.Trim() + "，";
                    }
                    if (oldProject.ProjectControl_MS_ResourcePlanReceived != BLL.Funs.GetNewDateTime(this.txtResourcePlanReceived.Text.Trim()))
                    {
                        task += "Resource Plan Received 由" + (oldProject.ProjectControl_MS_ResourcePlanReceived == null ? "" : String.Format("{0:yyyy-MM-dd}", oldProject.ProjectControl_MS_ResourcePlanReceived)) + "修改为" + this.txtResourcePlanReceived.Text.Trim() + "，";
                    }
                    // The entity with EProjectId, ModifyDate and ModifyPerson set is handed to
                    // UpdateProjectControlEditor.
                    BLL.EProjectService.UpdateProjectControlEditor(project);

                }
                else
                {
                    // A job number rejected by IsExitJobNoById ends the save here, before any
                    // status, log or email work.
                    Alert.ShowInTop("The Job No. entered already exists！", MessageBoxIcon.Warning);
                    return;
                }

                // The network-number follow-up uses the stored job type. It only applies to
                // Projects and Small Invest, and only the first time a network number is present,
                // while ProjectControl_NetworkDate is still null.
                if (oldProject.ProjectControl_JobType == "Projects" || oldProject.ProjectControl_JobType == "Small Invest")
                {
                    if (!string.IsNullOrEmpty(this.txtNetworkNo.Text))
                    {
                        if (oldProject.ProjectControl_NetworkDate == null)
                        {
                            // Today's date, without a time, becomes the network date. It is
                            // written onto oldProject and then persisted through
                            // Funs.DB.SubmitChanges.
                            project.ProjectControl_NetworkDate = DateTime.Now.Date;
                            project.ProjectControl_NetworkNo = this.txtNetworkNo.Text.Trim();
                            oldProject.ProjectControl_NetworkDate = project.ProjectControl_NetworkDate;
                            Funs.DB.SubmitChanges();
                            // Only resource plans of this project with a null or empty WO are
                            // considered. Just the first one receives the network number as its
                            // WO.
                            var getRPlanList = Funs.DB.Resource_Plan.Where(x => x.EProjectId == eProjectId && (x.WO == null || x.WO == ""));
                            if (getRPlanList.Count() > 0)
                            {
                                string rpId = getRPlanList.First().ResourcePlanId;
                                BLL.ResourcePlanService.UpdateRPWO(rpId, this.txtNetworkNo.Text.Trim());

                                // Every man-hour plan of that resource plan gets the account
                                // "<network>-<operation>". For network N100 and an operation code
                                // of 0010, the account becomes N100-0010. If the discipline is not
                                // found, the operation part is empty and the account becomes
                                // N100-.
                                var mhplist = Funs.DB.ManHours_Plan.Where(x => x.ResourcePlanId == rpId).ToList();
                                if (mhplist.Count() > 0)
                                {
                                    foreach (var getMhp in mhplist)
                                    {
                                        string temp = string.Empty;
                                        Model.Base_DisciplinesWBS disciplinesWBS = BLL.DisciplinesWBSService.GetDisciplinesWBSById(getMhp.DisciplineId);
                                        if (disciplinesWBS != null)
                                        {
                                            // The first resource plan's Phase decides which
                                            // operation code is used. A phase containing
                                            // "Study/Concept Planning" uses NetworkOper1; any
                                            // other phase uses NetworkOper.
                                            if (getRPlanList.First().Phase.Contains("Study/Concept Planning"))
                                            {
                                                temp = disciplinesWBS.NetworkOper1;
                                            }
                                            else
                                            {
                                                temp = disciplinesWBS.NetworkOper;
                                            }
                                        }
                                        string account = this.txtNetworkNo.Text.Trim() + "-" + temp;
                                        BLL.PlanService.UpdateManHourPlanAccount(getMhp.ManHoursPlanId, account);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For job types other than Projects and Small Invest, the network box is
                    // disabled on the returned page.
                    txtNetworkNo.Enabled = false;
                }
            }
            else
            {
                // A new project is added only when IsExitJobNo returns true for the entered job
                // number. A new id is generated, and the record is flagged as newly created with
                // the current user and time.
                if (BLL.EProjectService.IsExitJobNo(project.ProjectControl_JobNo))
                {
                    project.EProjectId = SQLHelper.GetNewID(typeof(Model.Editor_EProject));
                    project.IsNewCreate = true;
                    project.CreateDate = DateTime.Now;
                    project.CreatePerson = this.CurrUser.UserId;
                    BLL.EProjectService.AddProjectControlEditor(project);
                    BLL.Sys_LogService.AddLog(CurrUser.UserId, "Add Project Control Editor information!");
                }
                else
                {
                    Alert.ShowInTop("The Job No. entered already exists！", MessageBoxIcon.Warning);
                    return;
                }
            }
            // The saved row is read back so the status rules can see values maintained elsewhere,
            // such as permits, TDC receipts and CM dates. Those fields are not on the form.
            Model.Editor_EProject pp = BLL.EProjectService.GeteProjectById(project.EProjectId); ;
            if (pp != null)
            {
                // The permit fields come in PS/PA pairs for Safety, FF and Env, and each pair must
                // be both set or both null. Seven of the eight set/null patterns across the three
                // pairs allow the closing check. The pattern with only FF set does not, and
                // neither does any pair where PS and PA disagree.
                if (pp.Permit_PS_SafetyFinalAcc != null && pp.Permit_PA_SafetyFinalACC != null && pp.Permit_PS_FFFinalAcc != null && pp.Permit_PA_FFFinalACC != null && pp.Permit_PS_EnvFinalAcc != null && pp.Permit_PA_EnvFinalACC != null
                || pp.Permit_PS_SafetyFinalAcc != null && pp.Permit_PA_SafetyFinalACC != null && pp.Permit_PS_FFFinalAcc == null && pp.Permit_PA_FFFinalACC == null && pp.Permit_PS_EnvFinalAcc == null && pp.Permit_PA_EnvFinalACC == null
                || pp.Permit_PS_SafetyFinalAcc != null && pp.Permit_PA_SafetyFinalACC != null && pp.Permit_PS_FFFinalAcc != null && pp.Permit_PA_FFFinalACC != null && pp.Permit_PS_EnvFinalAcc == null && pp.Permit_PA_EnvFinalACC == null
                || pp.Permit_PS_SafetyFinalAcc != null && pp.Permit_PA_SafetyFinalACC != null && pp.Permit_PS_FFFinalAcc == null && pp.Permit_PA_FFFinalACC == null && pp.Permit_PS_EnvFinalAcc != null && pp.Permit_PA_EnvFinalACC != null
                || pp.Permit_PS_SafetyFinalAcc == null && pp.Permit_PA_SafetyFinalACC == null && pp.Permit_PS_FFFinalAcc != null && pp.Permit_PA_FFFinalACC != null && pp.Permit_PS_EnvFinalAcc != null && pp.Permit_PA_EnvFinalACC != null
                || pp.Permit_PS_SafetyFinalAcc == null && pp.Permit_PA_SafetyFinalACC == null && pp.Permit_PS_FFFinalAcc == null && pp.Permit_PA_FFFinalACC == null && pp.Permit_PS_EnvFinalAcc != null && pp.Permit_PA_EnvFinalACC != null
                || pp.Permit_PS_SafetyFinalAcc == null && pp.Permit_PA_SafetyFinalACC == null && pp.Permit_PS_FFFinalAcc == null && pp.Permit_PA_FFFinalACC == null && pp.Permit_PS_EnvFinalAcc == null && pp.Permit_PA_EnvFinalACC == null
                )
                {
                    //Closed日期的确定方式==》取最晚日期
                    if (pp.ProjectControl_JobType == "MOC")
                    {
                        // For MOC, four dates must exist: D02 as-built HC receipt, D03 PDF
                        // receipt, BC close date and registration date. After sorting, the last
                        // entry is the latest date and becomes the closed date. With only three
                        // dates present, the status is left unchanged.
                        List<DateTime> list = new List<DateTime>();
                        Model.Editor_TDC tDC1 = BLL.TDCService.GetTDCByEprojectId(pp.EProjectId, "D02_AS-BUILT");
                        if (tDC1 != null)
                        {
                            if (tDC1.ReceiveHC != null)
                            {
                                list.Add(Convert.ToDateTime(tDC1.ReceiveHC));//D02 AS-BUILT Receive HC Date
                            }
                        }
                        Model.Editor_TDC tDC2 = BLL.TDCService.GetTDCByEprojectId(pp.EProjectId, "D03_MD");
                        if (tDC2 != null)
                        {
                            if (tDC2.ReceivePDF != null)
                            {
                                list.Add(Convert.ToDateTime(tDC2.ReceivePDF));//D03 manu. and equip
                            }
                        }
                        if (pp.ProjectControl_BC_CloseDate != null)
                        {
                            list.Add(Convert.ToDateTime(pp.ProjectControl_BC_CloseDate));//Date of cost balance
                        }
                        if (pp.CM_Date_of_Registration != null)
                        {
                            list.Add(Convert.ToDateTime(pp.CM_Date_of_Registration));//Date of Registration
                        }
                        list.Sort();
                        // list.Count equal to 4 means every source supplied a date. Any missing
                        // source keeps the job open.
                        if (list.Count == 4)
                        {
                            pp.ProjectControl_ClosedDate = list[3];
                            pp.ProjectControl_JobStatus = "Closed";
                        }
                    }
                    //for Small Invest and Projects
                    else if (pp.ProjectControl_JobType == "Small Invest" || pp.ProjectControl_JobType == "Projects")
                    {
                        // Projects and Small Invest need seven dates: D02, BC close, D03,
                        // punch-killed date, D11 MC, registration and D12 RFSU. Budgets above
                        // ModifityLimit also need the D30_FC receipt, making eight.
                        List<DateTime> list = new List<DateTime>();
                        Model.Editor_TDC tDC1 = BLL.TDCService.GetTDCByEprojectId(pp.EProjectId, "D02_AS-BUILT");
                        if (tDC1 != null)
                        {
                            if (tDC1.ReceiveHC != null)
                            {
                                list.Add(Convert.ToDateTime(tDC1.ReceiveHC));//D02 AS-BUILT Receive HC Date
                            }
                        }
                        if (pp.ProjectControl_BC_CloseDate != null)
                        {
                            list.Add(Convert.ToDateTime(pp.ProjectControl_BC_CloseDate));//Date of cost balance
                        }
                        Model.Editor_TDC tDC2 = BLL.TDCService.GetTDCByEprojectId(pp.EProjectId, "D03_MD");
                        if (tDC2 != null)
                        {
                            if (tDC2.ReceivePDF != null)
                            {
                                list.Add(Convert.ToDateTime(tDC2.ReceivePDF));//D03 manu. and equip
                            }
                        }
                        if (pp.CM_Punch_CKilledDate != null)
                        {
                            list.Add(Convert.ToDateTime(pp.CM_Punch_CKilledDate));//CM_Punch_CKilledDate Issue Date
                        }
                        Model.Editor_TDC tDC4 = BLL.TDCService.GetTDCByEprojectId(pp.EProjectId, "D11_MC");
                        if (tDC4 != null)
                        {
                            if (tDC4.ReceiveHC != null)
                            {
                                list.Add(Convert.ToDateTime(tDC4.ReceiveHC));//D11 MC Acceptance Certificate Received from Contractor Date
                            }
                        }
                        if (pp.CM_Date_of_Registration != null)
                        {
                            list.Add(Convert.ToDateTime(pp.CM_Date_of_Registration)); //Date of Registration
                        }
                        Model.Editor_TDC tDC5 = BLL.TDCService.GetTDCByEprojectId(pp.EProjectId, "D12_RFSU");//RFSU日期
                        if (tDC5 != null)
                        {
                            if (tDC5.ReceiveHC != null)
                            {
                                list.Add(Convert.ToDateTime(tDC5.ReceiveHC));//RFSU
                            }
                        }
                        // The budget comparison uses the reloaded row. For example, a budget of
                        // 1500000 requires all eight dates, and the eighth sorted entry becomes
                        // the closed date.
                        if (pp.ProjectControl_OrginalBudget > ModifityLimit)
                        {
                            Model.Editor_TDC tDC6 = BLL.TDCService.GetTDCByEprojectId(pp.EProjectId, "D30_FC");
                            if (tDC6 != null)
                            {
                                if (tDC6.ReceiveHC != null)
                                {
                                    list.Add(Convert.ToDateTime(tDC6.ReceiveHC));//'D30 PSSR Final Acceptance Received Date
                                }
                            }
                            list.Sort();
                            if (list.Count == 8)
                            {
                                pp.ProjectControl_ClosedDate = list[7];
                                pp.ProjectControl_JobStatus = "Closed";
                            }
                        }
                        else
                        {
                            list.Sort();
                            if (list.Count == 7)
                            {
                                pp.ProjectControl_ClosedDate = list[6];
                                pp.ProjectControl_JobStatus = "Closed";
                            }
                        }
                    }
                    //for Other
                    else if (pp.ProjectControl_JobType == "Other")
                    {
                        // The job type "Other" closes once D02, the BC close date and D03 are all
                        // present, taking the latest of the three.
                        List<DateTime> list = new List<DateTime>();
                        Model.Editor_TDC tDC1 = BLL.TDCService.GetTDCByEprojectId(pp.EProjectId, "D02_AS-BUILT");
                        if (tDC1 != null)
                        {
                            if (tDC1.ReceiveHC != null)
                            {
                                list.Add(Convert.ToDateTime(tDC1.ReceiveHC));//D02 AS-BUILT Receive HC Date
                            }
                        }
                        if (pp.ProjectControl_BC_CloseDate != null)
                        {
                            list.Add(Convert.ToDateTime(pp.ProjectControl_BC_CloseDate));//Date of cost balance
                        }
                        Model.Editor_TDC tDC2 = BLL.TDCService.GetTDCByEprojectId(pp.EProjectId, "D03_MD");
                        if (tDC2 != null)
                        {
                            if (tDC2.ReceivePDF != null)
                            {
                                list.Add(Convert.ToDateTime(tDC2.ReceivePDF));//D03 manu. and equip
                            }
                        }
                        list.Sort();
                        if (list.Count == 3)
                        {
                            pp.ProjectControl_ClosedDate = list[2];
                            pp.ProjectControl_JobStatus = "Closed";
                        }
                    }
                }
                // Cancel and hold are checked after the closing rules, so they override a derived
                // Closed status. A cancel date beats a hold date.
                if (pp.ProjectControl_PC_CancelDate != null)
                {
                    pp.ProjectControl_JobStatus = "Cancelled";
                }
                if (pp.Job_Hold != null && pp.ProjectControl_PC_CancelDate == null)
                {
                    pp.ProjectControl_JobStatus = "Hold";
                }
                // A status changed by these rules, compared with the stored status before the
                // save, adds one more fragment to the log. New projects have no old project and
                // add none.
                if (oldProject != null && oldProject.ProjectControl_JobStatus != pp.ProjectControl_JobStatus)
                {
                    task += "Job Status 由" + oldProject.ProjectControl_JobStatus + "修改为" + pp.ProjectControl_JobStatus + "，";
                }
                task += "操作成功！";

                // One log entry per save holds the field changes, the derived status change and
                // the success text.
                BLL.Sys_LogService.AddLog(CurrUser.UserId, task);

                pp.EProjectId = project.EProjectId;
                // The derived status and closed date are written through UpdateProjectJobStatus.
                BLL.EProjectService.UpdateProjectJobStatus(pp);
                // Cancelled or held projects have the AccountDisabled flag set on every man-hour
                // plan of the project.
                if ((pp.ProjectControl_JobStatus == "Cancelled" && pp.ProjectControl_PC_CancelDate != null) || (pp.ProjectControl_JobStatus == "Hold" && pp.Job_Hold != null))
                {
                    var mhp = from x in Funs.DB.ManHours_Plan
                              where x.EProjectId == project.EProjectId
                              select x;
                    if (mhp != null)
                    {
                        foreach (var item in mhp)
                        {
                            item.AccountDisabled = 1;
                        }
                        Funs.DB.SubmitChanges();
                    }
                }

                //邮件提示
                string closeEmailTitle = pp.ProjectControl_JobNo + "-项目关闭";
                // The closing email goes only to MOC jobs that are now Closed. It is sent at most
                // once: any logged email title containing "<job no>-项目关闭" suppresses it.
                if (Funs.DB.Email_SendLog.Where(x => x.EmailTile.Contains(closeEmailTitle)).Count() == 0 && pp.ProjectControl_JobType == "MOC" && pp.ProjectControl_JobStatus == "Closed")
                {
                    NameValueCollection no = new NameValueCollection();
                    no.Add("projectName", pp.ProjectControl_JobTitle.ToString().Trim());
                    no.Add("projectNo", pp.ProjectControl_JobNo.ToString().Trim());//发送项目编码
                    // The PCFSR template is filled with the project name and number. The extra
                    // arguments "1" and "3" are passed to EmailSendMessage as given.
                    EmailSendMessage(pp, "PCFSR", no, "1", "3");//项目关闭&发送HSE
                }
            }

            // The LL1 email is skipped when the log already holds a title with "<job no> Lesson
            // Learn". Titles that also contain "Lesson Learn Review" do not count for this check.
            string lLEmailTitle = pp.ProjectControl_JobNo + " Lesson Learn";
            string lLR2EmailTitle = pp.ProjectControl_JobNo + " Lesson Learn Review";
            if (Funs.DB.Email_SendLog.Where(x => x.EmailTile.Contains(lLEmailTitle) && !x.EmailTile.Contains(lLR2EmailTitle)).Count() == 0)
            {
                // The MC condition reads the status selected on the form, not the status derived
                // above. The budget must exceed MCLimit.
                if (project.ProjectControl_OrginalBudget > MCLimit && this.drpJobStatus.SelectedItem.Text == "MC")
                {
                    NameValueCollection no = new NameValueCollection();
                    no.Add("projectBUCode", pp.ProjectControl_BUCode);
                    no.Add("projectNo", pp.ProjectControl_JobNo.ToString().Trim());//发送项目编码
                    no.Add("projectName", pp.ProjectControl_JobTitle.ToString().Trim());//发送项目名称
                    no.Add("CM_MA_MC", pp.CM_MA_MC != null ? Convert.ToDateTime(pp.CM_MA_MC).ToString("yyyy-MM-dd") : "");
                    EmailSendMessage(project, "LL1", no, "1");//项目MC
                }
            }

            // LLR2 is sent once per job number when the saved budget exceeds LLELimit, whatever
            // the status.
            if (Funs.DB.Email_SendLog.Where(x => x.EmailTile.Contains(lLR2EmailTitle)).Count() == 0)
            {
                if (project.ProjectControl_OrginalBudget > LLELimit)
                {
                    NameValueCollection no = new NameValueCollection();
                    no.Add("projectBUCode", pp.ProjectControl_BUCode);
                    no.Add("projectNo", pp.ProjectControl_JobNo.ToString().Trim());//发送项目编码
                    no.Add("projectName", pp.ProjectControl_JobTitle.ToString().Trim());//发送项目名称

                    EmailSendMessage(project, "LLR2", no, "1");//项目LLR2
                }
            }

            //已封堵账号：修改后-projetct status等于holdd或canciolled状态之后，给network account发通知邮件，再也没收到had informed
            if (Funs.DB.Email_SendLog.Where(x => x.EmailTile.Contains(project.ProjectControl_JobNo) && x.EmailTile.Contains(project.ProjectControl_JobStatus) && x.EmailTile.Contains("has been") && x.EmailStatus.Contains("发送成功")).Count() == 0)
            {
                // The HC notice depends on the form's job type and status, not the derived ones.
                // It is only sent when no successfully sent log entry mentions this job number,
                // this status and "has been".
                if (project.ProjectControl_JobType == "Projects" || project.ProjectControl_JobType == "Small Invest" || project.ProjectControl_JobType == "MOC")
                {
                    // Only Hold and Cancelled trigger the notice; the reloaded project is what
                    // gets passed on.
                    if (project.ProjectControl_JobStatus == "Hold" || project.ProjectControl_JobStatus == "Cancelled")
                    {
                        HCEmailSendMessage(pp, "HC");//项目变更封堵账号
                    }
                }
            }
            // After the success toast, the window is hidden with a postback so the page that
            // opened it can refresh.
            ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 发送邮件
        /// <summary>
        /// 发送邮件
        /// </summary>
        protected void btnEmail_Click(object sender, EventArgs e)
        {
            // Nothing happens without an eProjectId. For Projects and Small Invest jobs with both
            // an account and a network number, the notice goes to the team and CI engineers,
            // copied to certain roles and department leaders. Every other case shows the
            // "conditions are not met" warning.
            string eProjectId = Request.Params["eProjectId"];
            if (!string.IsNullOrEmpty(eProjectId))
            {
                Model.Editor_EProject pro = BLL.EProjectService.GeteProjectById(eProjectId);
                // "N.A" is sent as the notes link when the project has none.
                string notesLink = "N.A";
                if (!string.IsNullOrEmpty(pro.ProjectControl_NotesLink))
                {
                    notesLink = pro.ProjectControl_NotesLink.Trim();
                }
                if (pro.ProjectControl_JobType == "Small Invest" || pro.ProjectControl_JobType == "Projects")
                {
                    if (!string.IsNullOrEmpty(pro.ProjectControl_Account) && !string.IsNullOrEmpty(pro.ProjectControl_NetworkNo))
                    {
                        NameValueCollection dict = new NameValueCollection();
                        dict.Add("projectNo", pro.ProjectControl_JobNo.Trim());
                        dict.Add("projectName", pro.ProjectControl_JobTitle.Trim());
                        dict.Add("accountNo", pro.ProjectControl_Account.Trim());
                        dict.Add("networkNo", pro.ProjectControl_NetworkNo.Trim());
                        dict.Add("notesLink", notesLink);

                        ///抄送人
                        string[] ccUsers = null;

                        ///收件人
                        string[] toUsers = null;
                        //CM,EM,PM,OP          
                        var get1 = from x in Funs.DB.Sys_User
                                   where (x.UserId == pro.ProjectControl_ConstManagerId || x.UserId == pro.ProjectControl_ProjectManagerId || x.UserId == pro.ProjectControl_EMManagerId || x.UserId == pro.ProjectControl_OperationRepId
                                         || x.UserId == pro.ProjectControl_CI_Process || x.UserId == pro.ProjectControl_CI_Equipment || x.UserId == pro.ProjectControl_CI_Instrument || x.UserId == pro.ProjectControl_CI_Electrical || x.UserId == pro.ProjectControl_CI_Civil)
                                         && x.Email != null && x.Email != ""
                                   select new { x.Email, x.UserId };


                        // The listed team members with a non-empty email are grouped on email and
                        // user id so that each pair appears once.
                        var list1 = from x in get1
                                    group x by new { x.Email, x.UserId } into g
                                    select g.Key;
                        var aList1 = list1.Select(x => new { EmuaerEmailAddress = x.Email, senduserid = x.UserId }).ToList();


                        // Engineers from this project's man-hour plans are added when their plan
                        // account contains "NZNIC".
                        var getUsers = from x in Funs.DB.ManHours_Plan
                                       join y in Funs.DB.Sys_User
                                       on x.EngineerId equals y.UserId
                                       where x.EProjectId == pro.EProjectId && x.Account.Contains("NZNIC")
                                       select new { y.Email, y.UserId };

                        var list = from x in getUsers
                                   group x by new { x.Email, x.UserId } into g
                                   select g.Key;
                        var aList = list.Select(x => new { EmuaerEmailAddress = x.Email, senduserid = x.UserId }).ToList();
                        // Both recipient sets are merged without duplicates when both have
                        // entries. Otherwise the non-empty one is used; if both are empty, toUsers
                        // becomes an empty array.
                        string[] toUsers1 = aList1.Where(o => o.EmuaerEmailAddress != null).Select(o => o.EmuaerEmailAddress).ToList().ToArray();
                        string[] toUsers2 = aList.Where(o => o.EmuaerEmailAddress != null).Select(o => o.EmuaerEmailAddress).ToList().ToArray();
                        if (toUsers1.Count() > 0 && toUsers2.Count() > 0)
                        {
                            toUsers = toUsers1.Union(toUsers2).Distinct().ToArray();
                        }
                        else if (toUsers1.Count() > 0)
                        {
                            toUsers = toUsers1;
                        }
                        else
                        {
                            toUsers = toUsers2;
                        }

                        // Users whose role is CTE_Director, CDS_Manager, Cost_Lead or PPE, and who
                        // have an email, are copied.
                        var Users = from x in Funs.DB.Sys_User
                                    join y in Funs.DB.Sys_Role
                                    on x.RoleId equals y.RoleId
                                    where (y.RoleName == "CTE_Director" || y.RoleName == "CDS_Manager" || y.RoleName == "Cost_Lead" || y.RoleName == "PPE")
                                    && x.Email != null && x.Email != ""
                                    select new { x.Email, x.UserId };

                        ///具有CTE Director,CDS_Manager,Cost_Lead,PPE角色的人
                        string[] ccUsers1 = Users.Select(x => x.Email).ToList().ToArray();

                        // The departments of the listed team members supply their department
                        // leaders as further copy recipients.
                        var depList = from x in Funs.DB.Sys_User
                                      where x.UserId == pro.ProjectControl_ConstManagerId || x.UserId == pro.ProjectControl_ProjectManagerId || x.UserId == pro.ProjectControl_EMManagerId || x.UserId == pro.ProjectControl_OperationRepId
                                      || x.UserId == pro.ProjectControl_CI_Process || x.UserId == pro.ProjectControl_CI_Equipment || x.UserId == pro.ProjectControl_CI_Instrument || x.UserId == pro.ProjectControl_CI_Electrical || x.UserId == pro.ProjectControl_CI_Civil
                                      select x.DepartId;
                        // Leaders are collected as distinct user ids. Departments without a leader
                        // are skipped.
                        List<string> userList = (from x in Funs.DB.Base_Depart
                                                 where depList.Contains(x.DepartId) && x.DepartLeader != null
                                                 select x.DepartLeader).Distinct().ToList();

                        var DLUsers = from x in Funs.DB.Sys_User
                                      where userList.Contains(x.UserId) && x.Email != null && x.Email != ""
                                      select new { x.Email, x.UserId };
                        var aList2 = DLUsers.Select(x => new { EmuaerEmailAddress = x.Email, senduserid = x.UserId }).ToList();
                        string[] ccUsers2 = aList2.Where(o => o.EmuaerEmailAddress != null).Select(o => o.EmuaerEmailAddress).ToList().ToArray();
                        // The copy list is merged with the same rule as the recipients.
                        if (ccUsers1.Count() > 0 && ccUsers2.Count() > 0)
                        {
                            ccUsers = ccUsers1.Union(ccUsers2).Distinct().ToArray();
                        }
                        else if (ccUsers1.Count() > 0)
                        {
                            ccUsers = ccUsers1;
                        }
                        else
                        {
                            ccUsers = ccUsers2;
                        }
                        // The PreApproval template is used while PM_MA_ProjectApproval is unset;
                        // once it has a value, the Approval template is used.
                        if (pro.PM_MA_ProjectApproval == null)
                        {
                            EmailSendMessage("PreApproval", dict, toUsers, ccUsers);
                        }
                        else
                        {
                            EmailSendMessage("Approval", dict, toUsers, ccUsers);
                        }
                        // Returning here keeps the warning below for the cases where nothing was
                        // sent.
                        return;
                    }
                }
                Alert.ShowInTop("Sending conditions are not met！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Lists the buttons granted to the current user for the menu entry identified by the
            // fixed GUID. An empty list changes nothing.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "DF08D995-70C6-4FFB-9619-08D9B7AE4EA0");
            if (buttonList.Count() > 0)
            {
                // The Save right also reveals Calculated, since both buttons change stored
                // progress values.
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                    this.btnCalculated.Hidden = false;
                }

                // The Send right reveals the email button.
                if (buttonList.Contains("Send"))
                {
                    this.btnEmail.Hidden = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Job Type 下拉列表选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same threshold as ModifityLimit in btnSave_Click. Only budgets strictly above it
            // prefill the MC date.
            int ModifityLimit = 1000000;
            // The status list is rebuilt to match the new type: argument "3" for Other and "2"
            // otherwise, as in Page_Load. Any earlier status selection is lost.
            drpJobStatus.Items.Clear();
            if (drpJobType.SelectedItem.Text == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3", false);
            }
            else
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", false);
            }

            string eProjectId = Request.Params["eProjectId"];
            // Only new projects get the MC default and the manager list reset. An existing project
            // keeps its MC date and manager choices when the type changes.
            if (string.IsNullOrEmpty(eProjectId))
            {
                // A Projects job with a budget above the limit gets an MC date one month from
                // today. AddMonths clamps to month end, so a change made on 31 January gives the
                // last day of February. ToShortDateString uses the server culture's format, not
                // yyyy-MM-dd.
                if (drpJobType.SelectedItem.Text == "Projects")
                {
                    if (BLL.Funs.GetNewDecimal(this.txtOrginalBudget.Text) > ModifityLimit)
                    {
                        this.txtMS_MC.Text = DateTime.Now.AddMonths(1).ToShortDateString();
                    }
                    else
                    {
                        txtMS_MC.Text = string.Empty;
                    }
                }
                else
                {
                    txtMS_MC.Text = string.Empty;
                }

                // The four manager lists are emptied and refilled. Other uses the ungrouped
                // InitDropDownList; every other type uses the grouped user list. Each one is reset
                // to its first item.
                this.drpProjectManager.Items.Clear();
                this.drpConstManager.Items.Clear();
                this.drpOpre.Items.Clear();
                this.drpEMManager.Items.Clear();
                if (drpJobType.SelectedItem.Text == "Other")
                {
                    this.drpProjectManager.EnableGroup = false;
                    this.drpConstManager.EnableGroup = false;
                    this.drpOpre.EnableGroup = false;
                    this.drpEMManager.EnableGroup = false;
                    BLL.Sys_UserService.InitDropDownList(this.drpProjectManager, true);
                    BLL.Sys_UserService.InitDropDownList(this.drpConstManager, true);
                    BLL.Sys_UserService.InitDropDownList(this.drpOpre, true);
                    BLL.Sys_UserService.InitDropDownList(this.drpEMManager, true);
                    drpProjectManager.SelectedIndex = 0;
                    drpConstManager.SelectedIndex = 0;
                    drpOpre.SelectedIndex = 0;
                    drpEMManager.SelectedIndex = 0;
                }
                else
                {
                    BLL.Sys_UserService.InitUserDropDownList(this.drpProjectManager, true);
                    BLL.Sys_UserService.InitUserDropDownList(this.drpConstManager, true);
                    BLL.Sys_UserService.InitUserDropDownList(this.drpOpre, true);
                    BLL.Sys_UserService.InitUserDropDownList(this.drpEMManager, true);
                    drpProjectManager.SelectedIndex = 0;
                    drpConstManager.SelectedIndex = 0;
                    drpOpre.SelectedIndex = 0;
                    drpEMManager.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Job Status 下拉列表选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJobStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing any status value other than "Hold" clears the hold date. Choosing "Hold"
            // restores the saved hold date when the project exists, leaving the box as it was for
            // a new project.
            if (this.drpJobStatus.SelectedValue != "Hold")
            {
                this.txtHold.Text = string.Empty;
            }
            else
            {
                Model.Editor_EProject pro = BLL.EProjectService.GeteProjectById(Request.Params["eProjectId"]);
                if (pro != null)
                {
                    this.txtHold.Text = pro.Job_Hold == null ? "" : String.Format("{0:yyyy-MM-dd}", pro.Job_Hold);
                }
            }
        }

        /// <summary>
        /// 项目预算TextChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtOrginalBudget_TextChanged(object sender, EventArgs e)
        {
            // Applies the same MC-date rule as drpJobType_SelectedIndexChanged when the budget is
            // edited, and again only for new projects. Any other job type clears the MC date.
            int ModifityLimit = 1000000;
            string eProjectId = Request.Params["eProjectId"];
            if (string.IsNullOrEmpty(eProjectId))
            {
                if (drpJobType.SelectedItem.Text == "Projects")
                {
                    if (BLL.Funs.GetNewDecimal(this.txtOrginalBudget.Text) > ModifityLimit)
                    {
                        this.txtMS_MC.Text = DateTime.Now.AddMonths(1).ToShortDateString();
                    }
                    else
                    {
                        txtMS_MC.Text = string.Empty;
                    }
                }
                else
                {
                    txtMS_MC.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// 项目进度计算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCalculated_Click(object sender, EventArgs e)
        {
            // Each schedule pair gives progress = elapsed days since start ÷ planned days × 100,
            // clamped to 0–100. For example, start 2024-01-01, end 2024-01-31 and today 2024-01-16
            // give 15 ÷ 30 × 100 = 50. A pair with a blank date or a zero-day span leaves its
            // progress box untouched.
            if (!string.IsNullOrEmpty(this.txtLPSchStart.Text.Trim()) && !string.IsNullOrEmpty(this.txtLPSchEnd.Text.Trim()))
            {
                decimal ActualDays = 0, ExactlyDays = 0;
                // TimeSpan.Days keeps whole days only. Text that is not a date makes
                // Convert.ToDateTime throw a FormatException.
                ActualDays = (decimal)(System.DateTime.Now.Subtract(Convert.ToDateTime(this.txtLPSchStart.Text.Trim()))).Days;
                ExactlyDays = (decimal)(Convert.ToDateTime(this.txtLPSchEnd.Text.Trim()).Subtract(Convert.ToDateTime(this.txtLPSchStart.Text.Trim()))).Days;
                if (ExactlyDays != 0)
                {
                    // The unrounded decimal is written out. For example, 10 of 30 days produces a
                    // long string starting 33.333.
                    decimal progress = ActualDays / ExactlyDays * 100;
                    if (progress > 100)
                    {
                        this.txtLPProgress.Text = "100";
                    }
                    else if (progress < 0)
                    {
                        this.txtLPProgress.Text = "0";
                    }
                    else
                    {
                        this.txtLPProgress.Text = progress.ToString();
                    }
                }
            }
            // The CC pair uses the same calculation and clamping as the LP pair.
            if (!string.IsNullOrEmpty(this.txtCCSchStart.Text.Trim()) && !string.IsNullOrEmpty(this.txtCCSchEnd.Text.Trim()))
            {
                decimal ActualDays = 0, ExactlyDays = 0;
                ActualDays = (decimal)(System.DateTime.Now.Subtract(Convert.ToDateTime(this.txtCCSchStart.Text.Trim()))).Days;
                ExactlyDays = (decimal)(Convert.ToDateTime(this.txtCCSchEnd.Text.Trim()).Subtract(Convert.ToDateTime(this.txtCCSchStart.Text.Trim()))).Days;
                if (ExactlyDays != 0)
                {
                    decimal progress = ActualDays / ExactlyDays * 100;
                    if (progress > 100)
                    {
                        this.txtCCProgress.Text = "100";
                    }
                    else if (progress < 0)
                    {
                        this.txtCCProgress.Text = "0";
                    }
                    else
                    {
                        this.txtCCProgress.Text = progress.ToString();
                    }
                }
            }
            // The CM pair uses the same calculation and clamping again.
            if (!string.IsNullOrEmpty(this.txtCMSchStart.Text.Trim()) && !string.IsNullOrEmpty(this.txtCMSchEnd.Text.Trim()))
            {
                decimal ActualDays = 0, ExactlyDays = 0;
                ActualDays = (decimal)(System.DateTime.Now.Subtract(Convert.ToDateTime(this.txtCMSchStart.Text.Trim()))).Days;
                ExactlyDays = (decimal)(Convert.ToDateTime(this.txtCMSchEnd.Text.Trim()).Subtract(Convert.ToDateTime(this.txtCMSchStart.Text.Trim()))).Days;
                if (ExactlyDays != 0)
                {
                    decimal progress = ActualDays / ExactlyDays * 100;
                    if (progress > 100)
                    {
                        this.txtCMProgress.Text = "100";
                    }
                    else if (progress < 0)
                    {
                        this.txtCMProgress.Text = "0";
                    }
                    else
                    {
                        this.txtCMProgress.Text = progress.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Entering a Revised MC date while the close date is empty proposes a close date six
        /// months later: 2024-03-15 gives 2024-09-15. Clearing the revised date also clears the
        /// close box, unless the stored project already has a close date.
        /// </summary>
        protected void txtRevisedMCDate_OnTextChanged(object sender, EventArgs e)
        {
            // The project is looked up to learn whether a close date was saved. A null result, as
            // for a new project, lets the box be cleared.
            Model.Editor_EProject pro = BLL.EProjectService.GeteProjectById(Request.Params["eProjectId"]);
            if (this.txtMS_Close.Text.Trim() == string.Empty && this.txtRevisedMCDate.Text.Trim() != string.Empty)
            {
                this.txtMS_Close.Text = string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(this.txtRevisedMCDate.Text.Trim()).AddMonths(6));
            }

            if (this.txtRevisedMCDate.Text.Trim() == string.Empty)
            {
                if (pro != null)
                {
                    if (pro.ProjectControl_MS_Close == null)
                    {
                        this.txtMS_Close.Text = "";
                    }
                }
                else
                {
                    this.txtMS_Close.Text = "";
                }
            }
        }

        /// <summary>
        /// Applies the same six-month close-date rule to the MS MC date. For example, 2024-08-31
        /// proposes 2025-02-28, because AddMonths clamps to month end.
        /// </summary>
        protected void txtMS_MC_OnTextChanged(object sender, EventArgs e)
        {
            Model.Editor_EProject pro = BLL.EProjectService.GeteProjectById(Request.Params["eProjectId"]);
            if (this.txtMS_Close.Text.Trim() == string.Empty && this.txtMS_MC.Text.Trim() != string.Empty)
            {
                this.txtMS_Close.Text = string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(this.txtMS_MC.Text.Trim()).AddMonths(6));
            }

            if (this.txtMS_MC.Text.Trim() == string.Empty)
            {
                if (pro != null)
                {
                    if (pro.ProjectControl_MS_Close == null)
                    {
                        this.txtMS_Close.Text = "";
                    }
                }
                else
                {
                    this.txtMS_Close.Text = "";
                }
            }
        }
    }
}
