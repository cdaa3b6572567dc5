/*
 * Loads one project record, chosen by the EProjectId query parameter, into a form of permit
 * checkboxes and date pickers, and writes the form back when saved. Page_Load fills each checkbox
 * from its flag and each picker from its nullable date. It then calls CheckBox_CheckedChanged, so
 * that each picker is enabled only while its checkbox is ticked. btnSave_Click copies every
 * control back onto the record and saves it through EProjectService.UpdateProject. It then reloads
 * the record and runs a closure check that, for the job types it handles, can set a closed date
 * and the Closed status. Finally it may queue notification emails through EmailSendMessage.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Web.Security;
using Newtonsoft.Json.Linq;
using BLL;
using System.Collections.Specialized;

namespace FineUIPro.Web.EditorManage
{
    public partial class PermitEditorEdit : PageBase
    {
        #region 加载页面

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All set-up runs only on the first GET; on postbacks the controls keep their posted
            // state, so reloading here would overwrite what the user just typed before
            // btnSave_Click reads it.
            if (!IsPostBack)
            {
                // view=1 opens the page read-only by hiding the save button. Any other value, or
                // no value, defers to the user's button rights instead.
                if (Request.Params["view"] == "1")
                {
                    this.btnSave.Hidden = true;
                }
                else
                {
                    // GetButtonPower can only reveal btnSave, never hide it, so whether the button
                    // starts hidden is decided by the control's own settings.
                    this.GetButtonPower();
                }
                // The close button hides the hosting window on the client with no postback, so
                // unsaved edits are simply dropped.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                // Only the PPA and PA pickers get an upper bound of the current server time. The
                // PS pickers, loaded further down, get no MaxDate here, so they accept future
                // dates.
                this.txtPermit_PPA_EnvAssess.MaxDate = DateTime.Now;
                this.txtPermit_PPA_EnergySaving.MaxDate = DateTime.Now;
                this.txtPermit_PPA_ProjectRegistration.MaxDate = DateTime.Now;
                this.txtPermit_PPA_PlanningPermit.MaxDate = DateTime.Now;

                // Same cap of today for the three PPA review pickers that pair with the safety and
                // fire-fighting design checkboxes.
                this.txtPermit_PPA_SafetyConRev.MaxDate = DateTime.Now;
                this.txtPermit_PPA_SafetyDesignRev.MaxDate = DateTime.Now;
                this.txtPermit_PPA_FFDesignReview.MaxDate = DateTime.Now;

                // Same cap for the four PA pickers paired with the construction permit and the
                // three final acceptance checkboxes.
                this.txtPermit_PA_ConstPermit.MaxDate = DateTime.Now;
                this.txtPermit_PA_SafetyFinalACC.MaxDate = DateTime.Now;
                this.txtPermit_PA_FFFinalACC.MaxDate = DateTime.Now;
                this.txtPermit_PA_EnvFinalACC.MaxDate = DateTime.Now;

                // With no EProjectId the form stays blank and CheckBox_CheckedChanged is never
                // called, so the pickers keep their default enabled state.
                string EProjectId = Request.Params["EProjectId"];
                if (!string.IsNullOrEmpty(EProjectId))
                {
                    // Reads the stored project once. Each block below copies one flag into a
                    // checkbox and up to two nullable dates into their pickers.
                    var eProject = BLL.EProjectService.GeteProjectById(EProjectId);
                    if (eProject != null)
                    {
                        #region 许可证办理背景详细
                        //环保评估
                        if (eProject.Permit_PS_EnvAssessChecked == true)
                        {
                            // The flag is a nullable bool compared with true, so both null and
                            // false leave the checkbox unticked.
                            this.chkPermit_PS_EnvAssess.Checked = true;
                        }
                        // A null date leaves the picker empty rather than showing a formatted
                        // default value.
                        if (eProject.Permit_PS_EnvAssess != null)
                        {
                            // Dates are written as yyyy-MM-dd text, which drops any time of day; a
                            // stored value with hours will come back as midnight after the next
                            // save.
                            this.txtPermit_PS_EnvAssess.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_EnvAssess);
                        }
                        if (eProject.Permit_PPA_EnvAssess != null)
                        {
                            this.txtPermit_PPA_EnvAssess.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PPA_EnvAssess);
                        }

                        //能效
                        if (eProject.Permit_PS_EnergySavingChecked == true)
                        {
                            this.chkPermit_PS_EnergySaving.Checked = true;
                        }
                        if (eProject.Permit_PS_EnergySaving != null)
                        {
                            this.txtPermit_PS_EnergySaving.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_EnergySaving);
                        }
                        if (eProject.Permit_PPA_EnergySaving != null)
                        {
                            this.txtPermit_PPA_EnergySaving.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PPA_EnergySaving);
                        }

                        //项目备案
                        if (eProject.Permit_PS_ProjectRegistrChecked == true)
                        {
                            this.chkPermit_PS_ProjectRegistr.Checked = true;
                        }
                        if (eProject.Permit_PS_ProjectRegistr != null)
                        {
                            this.txtPermit_PS_ProjectRegistr.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_ProjectRegistr);
                        }
                        if (eProject.Permit_PPA_ProjectRegistration != null)
                        {
                            this.txtPermit_PPA_ProjectRegistration.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PPA_ProjectRegistration);
                        }

                        //规划许可证
                        if (eProject.Permit_PS_PlanningPermitChecked == true)
                        {
                            this.chkPermit_PS_PlanningPermit.Checked = true;
                        }
                        if (eProject.Permit_PS_PlanningPermit != null)
                        {
                            this.txtPermit_PS_PlanningPermit.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_PlanningPermit);
                        }
                        if (eProject.Permit_PPA_PlanningPermit != null)
                        {
                            this.txtPermit_PPA_PlanningPermit.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PPA_PlanningPermit);
                        }

                        //安全初评
                        if (eProject.Permit_PS_SafetyConReviewChecked == true)
                        {
                            this.chkPermit_PS_SafetyConReview.Checked = true;
                        }
                        if (eProject.Permit_PS_SafetyConReview != null)
                        {
                            this.txtPermit_PS_SafetyConReview.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_SafetyConReview);
                        }
                        if (eProject.Permit_PPA_SafetyConRev != null)
                        {
                            this.txtPermit_PPA_SafetyConRev.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PPA_SafetyConRev);
                        }

                        //安全设计
                        if (eProject.Permit_PS_SafetyDesginReviewChecked == true)
                        {
                            this.chkPermit_PS_SafetyDesginReview.Checked = true;
                        }
                        if (eProject.Permit_PS_SafetyDesginReview != null)
                        {
                            this.txtPermit_PS_SafetyDesginReview.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_SafetyDesginReview);
                        }
                        if (eProject.Permit_PPA_SafetyDesignRev != null)
                        {
                            this.txtPermit_PPA_SafetyDesignRev.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PPA_SafetyDesignRev);
                        }

                        //消防设计
                        if (eProject.Permit_PS_FFDesginReviewChecked == true)
                        {
                            this.chkPermit_PS_FFDesginReview.Checked = true;
                        }
                        if (eProject.Permit_PS_FFDesginReview != null)
                        {
                            this.txtPermit_PS_FFDesginReview.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_FFDesginReview);
                        }
                        if (eProject.Permit_PPA_FFDesignReview != null)
                        {
                            this.txtPermit_PPA_FFDesignReview.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PPA_FFDesignReview);
                        }

                        //施工许可证
                        if (eProject.Permit_PS_ConstPermitChecked == true)
                        {
                            this.chkPermit_PS_ConstPermit.Checked = true;
                        }
                        if (eProject.Permit_PS_ConstPermit != null)
                        {
                            this.txtPermit_PS_ConstPermit.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_ConstPermit);
                        }
                        if (eProject.Permit_PA_ConstPermit != null)
                        {
                            this.txtPermit_PA_ConstPermit.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PA_ConstPermit);
                        }

                        //安全最终评价
                        if (eProject.Permit_PS_SafetyFinalAccChecked == true)
                        {
                            this.chkPermit_PS_SafetyFinalAcc.Checked = true;
                        }
                        if (eProject.Permit_PS_SafetyFinalAcc != null)
                        {
                            this.txtPermit_PS_SafetyFinalAcc.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_SafetyFinalAcc);
                        }
                        if (eProject.Permit_PA_SafetyFinalACC != null)
                        {
                            this.txtPermit_PA_SafetyFinalACC.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PA_SafetyFinalACC);
                        }

                        //消防验收
                        if (eProject.Permit_PS_FFFinalAccChecked == true)
                        {
                            this.chkPermit_PS_FFFinalAcc.Checked = true;
                        }
                        if (eProject.Permit_PS_FFFinalAcc != null)
                        {
                            this.txtPermit_PS_FFFinalAcc.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_FFFinalAcc);
                        }
                        if (eProject.Permit_PA_FFFinalACC != null)
                        {
                            this.txtPermit_PA_FFFinalACC.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PA_FFFinalACC);
                        }
                            
                        //环保验收
                        if (eProject.Permit_PS_EnvFinalAccChecked == true)
                        {
                            this.chkPermit_PS_EnvFinalAcc.Checked = true;
                        }
                        if (eProject.Permit_PS_EnvFinalAcc != null)
                        {
                            this.txtPermit_PS_EnvFinalAcc.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_EnvFinalAcc);
                        }
                        if (eProject.Permit_PA_EnvFinalACC != null)
                        {
                            this.txtPermit_PA_EnvFinalACC.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PA_EnvFinalACC);
                        }

                        //档案验收（备案）
                        if (eProject.Permit_PS_ArchiveAccepChecked == true)
                        {
                            this.chkPermit_PS_ArchiveAccep.Checked = true;
                        }
                        if (eProject.Permit_PS_ArchiveAccep != null)
                        {
                            this.txtPermit_PS_ArchiveAccep.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_ArchiveAccep);
                        }
                        #endregion
                        #region 许可证办理背景详细
                        //第三方施工监督
                        if (eProject.Permit_PS_3rdConstJianChecked == true)
                        {
                            // The last two checkboxes, archive acceptance and third-party
                            // construction, each pair with one PS picker and have no PPA or PA
                            // counterpart.
                            this.chkPermit_PS_3rdConstJian.Checked = true;
                        }
                        if (eProject.Permit_PS_3rdConstJian != null)
                        {
                            this.txtPermit_PS_3rdConstJian.Text = string.Format("{0:yyyy-MM-dd}", eProject.Permit_PS_3rdConstJian);
                        }
                        #endregion
                    }
                    // Runs once after loading, with null arguments, so the enabled state of every
                    // picker matches the ticks just restored. It sits outside the eProject null
                    // check, so it also runs when the id matches no project.
                    CheckBox_CheckedChanged(null, null);
                }
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Budget threshold used only in the Small Invest and Projects closure branch. A budget
            // strictly greater than this value adds an eighth required date.
            decimal decimalValue = 1000000;
            // The id is read again from the query string on the postback; without it the method
            // falls straight through to the success notice.
            string EProjectId = Request.Params["EProjectId"];
            if (!string.IsNullOrEmpty(EProjectId))
            {
                // The record is re-read on save, so only the fields assigned below are changed and
                // every other column keeps its stored value.
                var eProject = BLL.EProjectService.GeteProjectById(EProjectId);
                if (eProject != null)
                {
                    // Sets the key to the same value it was looked up by, which leaves the record
                    // unchanged.
                    eProject.EProjectId = EProjectId;                    
                    #region 许可证办理背景详细
                    //环保评估
                    eProject.Permit_PS_EnvAssessChecked = this.chkPermit_PS_EnvAssess.Checked;
                    // Each date is taken from the picker's trimmed text and stored as whatever
                    // GetNewDateTime returns. Checkbox and date are saved independently, so
                    // unticking a checkbox does not clear its date here.
                    eProject.Permit_PS_EnvAssess = BLL.Funs.GetNewDateTime(this.txtPermit_PS_EnvAssess.Text.Trim());
                    eProject.Permit_PPA_EnvAssess = BLL.Funs.GetNewDateTime(this.txtPermit_PPA_EnvAssess.Text.Trim());

                    //能效
                    eProject.Permit_PS_EnergySavingChecked = this.chkPermit_PS_EnergySaving.Checked;
                    eProject.Permit_PS_EnergySaving = BLL.Funs.GetNewDateTime(this.txtPermit_PS_EnergySaving.Text.Trim());
                    eProject.Permit_PPA_EnergySaving = BLL.Funs.GetNewDateTime(this.txtPermit_PPA_EnergySaving.Text.Trim());

                    //项目备案
                    eProject.Permit_PS_ProjectRegistrChecked = this.chkPermit_PS_ProjectRegistr.Checked;
                    eProject.Permit_PS_ProjectRegistr = BLL.Funs.GetNewDateTime(this.txtPermit_PS_ProjectRegistr.Text.Trim());
                    eProject.Permit_PPA_ProjectRegistration = BLL.Funs.GetNewDateTime(this.txtPermit_PPA_ProjectRegistration.Text.Trim());

                    //规划许可证
                    eProject.Permit_PS_PlanningPermitChecked = this.chkPermit_PS_PlanningPermit.Checked;
                    eProject.Permit_PS_PlanningPermit = BLL.Funs.GetNewDateTime(this.txtPermit_PS_PlanningPermit.Text.Trim());
                    eProject.Permit_PPA_PlanningPermit = BLL.Funs.GetNewDateTime(this.txtPermit_PPA_PlanningPermit.Text.Trim());

                    //安全初评
                    eProject.Permit_PS_SafetyConReviewChecked = this.chkPermit_PS_SafetyConReview.Checked;
                    eProject.Permit_PS_SafetyConReview = BLL.Funs.GetNewDateTime(this.txtPermit_PS_SafetyConReview.Text.Trim());
                    eProject.Permit_PPA_SafetyConRev = BLL.Funs.GetNewDateTime(this.txtPermit_PPA_SafetyConRev.Text.Trim());

                    //安全设计
                    eProject.Permit_PS_SafetyDesginReviewChecked = this.chkPermit_PS_SafetyDesginReview.Checked;
                    eProject.Permit_PS_SafetyDesginReview = BLL.Funs.GetNewDateTime(this.txtPermit_PS_SafetyDesginReview.Text.Trim());
                    eProject.Permit_PPA_SafetyDesignRev = BLL.Funs.GetNewDateTime(this.txtPermit_PPA_SafetyDesignRev.Text.Trim());

                    //消防设计
                    eProject.Permit_PS_FFDesginReviewChecked = this.chkPermit_PS_FFDesginReview.Checked;
                    eProject.Permit_PS_FFDesginReview = BLL.Funs.GetNewDateTime(this.txtPermit_PS_FFDesginReview.Text.Trim());
                    eProject.Permit_PPA_FFDesignReview = BLL.Funs.GetNewDateTime(this.txtPermit_PPA_FFDesignReview.Text.Trim());

                    //施工许可证
                    eProject.Permit_PS_ConstPermitChecked = this.chkPermit_PS_ConstPermit.Checked;
                    eProject.Permit_PS_ConstPermit = BLL.Funs.GetNewDateTime(this.txtPermit_PS_ConstPermit.Text.Trim());
                    eProject.Permit_PA_ConstPermit = BLL.Funs.GetNewDateTime(this.txtPermit_PA_ConstPermit.Text.Trim());

                    //安全最终评价
                    eProject.Permit_PS_SafetyFinalAccChecked = this.chkPermit_PS_SafetyFinalAcc.Checked;
                    eProject.Permit_PS_SafetyFinalAcc = BLL.Funs.GetNewDateTime(this.txtPermit_PS_SafetyFinalAcc.Text.Trim());
                    eProject.Permit_PA_SafetyFinalACC = BLL.Funs.GetNewDateTime(this.txtPermit_PA_SafetyFinalACC.Text.Trim());

                    //消防验收
                    eProject.Permit_PS_FFFinalAccChecked = this.chkPermit_PS_FFFinalAcc.Checked;
                    eProject.Permit_PS_FFFinalAcc = BLL.Funs.GetNewDateTime(this.txtPermit_PS_FFFinalAcc.Text.Trim());
                    eProject.Permit_PA_FFFinalACC = BLL.Funs.GetNewDateTime(this.txtPermit_PA_FFFinalACC.Text.Trim());

                    //环保验收
                    eProject.Permit_PS_EnvFinalAccChecked = this.chkPermit_PS_EnvFinalAcc.Checked;
                    eProject.Permit_PS_EnvFinalAcc = BLL.Funs.GetNewDateTime(this.txtPermit_PS_EnvFinalAcc.Text.Trim());
                    eProject.Permit_PA_EnvFinalACC = BLL.Funs.GetNewDateTime(this.txtPermit_PA_EnvFinalACC.Text.Trim());

                    //档案验收（备案）
                    eProject.Permit_PS_ArchiveAccepChecked = this.chkPermit_PS_ArchiveAccep.Checked;
                    eProject.Permit_PS_ArchiveAccep = BLL.Funs.GetNewDateTime(this.txtPermit_PS_ArchiveAccep.Text.Trim());
                    #endregion
                    #region 许可证办理背景详细
                    //第三方施工监督
                    eProject.Permit_PS_3rdConstJianChecked = this.chkPermit_PS_3rdConstJian.Checked;
                    // As in the blocks above, the flag and date of the last permit item are both
                    // copied from their controls.
                    eProject.Permit_PS_3rdConstJian = BLL.Funs.GetNewDateTime(this.txtPermit_PS_3rdConstJian.Text.Trim());
                    #endregion

                    // Audit fields are stamped on every successful save, even when no control
                    // value changed.
                    eProject.ModifyDate = DateTime.Now;
                    eProject.ModifyPerson = this.CurrUser.UserId;

                    // The record is saved before the closure check below, which reloads it. The
                    // check therefore sees the dates just entered, not the values from before this
                    // save.
                    BLL.EProjectService.UpdateProject(eProject, Const.ProjectProcess_PER);

                    //项目关闭验证
                    Model.Editor_EProject eProject1 = BLL.EProjectService.GeteProjectById(eProject.EProjectId); //得到状态更改之后的项目
                    // After the reload, the closure check first requires each of three pairs to be
                    // consistent: safety, fire-fighting and environmental final acceptance, each a
                    // PS date with its PA date. Every pair must have both dates or neither. Seven
                    // of the eight set/empty patterns pass, from all three pairs filled to none.
                    // The only failing pattern is the fire-fighting pair filled while the safety
                    // and environmental pairs are both empty.
                    if (eProject1 != null)
                    {
                        //项目关闭验证
                        if ((eProject1.Permit_PS_SafetyFinalAcc != null && eProject1.Permit_PA_SafetyFinalACC != null && eProject1.Permit_PS_FFFinalAcc != null && eProject1.Permit_PA_FFFinalACC != null && eProject1.Permit_PS_EnvFinalAcc != null && eProject1.Permit_PA_EnvFinalACC != null) || (eProject1.Permit_PS_SafetyFinalAcc != null && eProject1.Permit_PA_SafetyFinalACC != null && eProject1.Permit_PS_FFFinalAcc == null && eProject1.Permit_PA_FFFinalACC == null && eProject1.Permit_PS_EnvFinalAcc == null && eProject1.Permit_PA_EnvFinalACC == null) || (eProject1.Permit_PS_SafetyFinalAcc != null && eProject1.Permit_PA_SafetyFinalACC != null && eProject1.Permit_PS_FFFinalAcc != null && eProject1.Permit_PA_FFFinalACC != null && eProject1.Permit_PS_EnvFinalAcc == null && eProject1.Permit_PA_EnvFinalACC == null) || (eProject1.Permit_PS_SafetyFinalAcc != null && eProject1.Permit_PA_SafetyFinalACC != null && eProject1.Permit_PS_FFFinalAcc == null && eProject1.Permit_PA_FFFinalACC == null && eProject1.Permit_PS_EnvFinalAcc != null && eProject1.Permit_PA_EnvFinalACC != null) || (eProject1.Permit_PS_SafetyFinalAcc == null && eProject1.Permit_PA_SafetyFinalACC == null && eProject1.Permit_PS_FFFinalAcc != null && eProject1.Permit_PA_FFFinalACC != null && eProject1.Permit_PS_EnvFinalAcc != null && eProject1.Permit_PA_EnvFinalACC != null) || (eProject1.Permit_PS_SafetyFinalAcc == null && eProject1.Permit_PA_SafetyFinalACC == null && eProject1.Permit_PS_FFFinalAcc == null && eProject1.Permit_PA_FFFinalACC == null && eProject1.Permit_PS_EnvFinalAcc != null && eProject1.Permit_PA_EnvFinalACC != null) || (eProject1.Permit_PS_SafetyFinalAcc == null && eProject1.Permit_PA_SafetyFinalACC == null && eProject1.Permit_PS_FFFinalAcc == null && eProject1.Permit_PA_FFFinalACC == null && eProject1.Permit_PS_EnvFinalAcc == null && eProject1.Permit_PA_EnvFinalACC == null))
                        {
                            // Each job type collects a fixed set of source dates. A source adds a
                            // date only when its row and field are non-null, so the list is
                            // complete only when its count equals the number of sources. Job types
                            // other than MOC, Small Invest, Projects and Other skip closure
                            // entirely.
                            if (eProject.ProjectControl_JobType == "MOC")
                            {
                                // MOC closure draws on four sources: the D02_AS-BUILT received
                                // date, the D03_MD received PDF date, the contractor close date
                                // and the registration date.
                                List<DateTime> listDate = new List<DateTime>();
                                //查询D02_AS-BUILT专业
                                var tdcDNo28_DNo30 = BLL.TDCService.GetTDCByEprojectId(eProject.EProjectId, "D02_AS-BUILT");
                                // A missing TDC row and a row without ReceiveHC are treated alike:
                                // that source simply adds nothing.
                                if (tdcDNo28_DNo30 != null)
                                {
                                    if (tdcDNo28_DNo30.ReceiveHC != null)
                                    {
                                        listDate.Add(Convert.ToDateTime(tdcDNo28_DNo30.ReceiveHC));
                                    }
                                }

                                //查询D03_MD
                                var tdcDNo40 = BLL.TDCService.GetTDCByEprojectId(eProject.EProjectId, "D03_MD");
                                if (tdcDNo40 != null)
                                {
                                    if (tdcDNo40.ReceivePDF != null)
                                    {
                                        listDate.Add(Convert.ToDateTime(tdcDNo40.ReceivePDF));
                                    }
                                }

                                //项目承包商完工时间
                                if (eProject.ProjectControl_BC_CloseDate != null)
                                {
                                    // Convert.ToDateTime unwraps the nullable value already
                                    // checked for null on the line above.
                                    listDate.Add(Convert.ToDateTime(eProject.ProjectControl_BC_CloseDate));
                                }

                                //已发送验收登记证书时间
                                if (eProject.CM_Date_of_Registration != null)
                                {
                                    listDate.Add(Convert.ToDateTime(eProject.CM_Date_of_Registration));
                                }

                                // Sorting in ascending order puts the latest date last, so the
                                // closed date is the maximum of the collected dates.
                                listDate.Sort();
                                // With one source missing the count is three and nothing changes.
                                // For example, day values 5, 9, 2 and 7 sort to 2, 5, 7, 9, and
                                // listDate[3] is day 9.
                                if (listDate.Count == 4)
                                {
                                    // These two assignments change only the in-memory eProject;
                                    // nothing in this branch saves it.
                                    eProject.ProjectControl_ClosedDate = listDate[3];
                                    eProject.ProjectControl_JobStatus = Const.ProjectProcess_Closed;
                                }
                            }
                            else if (eProject.ProjectControl_JobType == "Small Invest" || eProject.ProjectControl_JobType == "Projects")
                            {
                                // Small Invest and Projects need seven sources: D02_AS-BUILT, the
                                // contractor close date, D03_MD, the punch-list close date,
                                // D11_MC, the registration date and D12_RFSU. An eighth, D30_FC,
                                // is needed only when the budget exceeds the threshold.
                                List<DateTime> listDate = new List<DateTime>();
                                //查询D02_AS-BUILT专业
                                var tdcDNo28_DNo30 = BLL.TDCService.GetTDCByEprojectId(eProject.EProjectId, "D02_AS-BUILT");
                                if (tdcDNo28_DNo30 != null)
                                {
                                    if (tdcDNo28_DNo30.ReceiveHC != null)
                                    {
                                        listDate.Add(Convert.ToDateTime(tdcDNo28_DNo30.ReceiveHC));
                                    }
                                }

                                //项目承包商完工时间
                                if (eProject.ProjectControl_BC_CloseDate != null)
                                {
                                    listDate.Add(Convert.ToDateTime(eProject.ProjectControl_BC_CloseDate));
                                }

                                //查询D03_MD
                                var tdcDNo40 = BLL.TDCService.GetTDCByEprojectId(eProject.EProjectId, "D03_MD");
                                if (tdcDNo40 != null)
                                {
                                    if (tdcDNo40.ReceivePDF != null)
                                    {
                                        listDate.Add(Convert.ToDateTime(tdcDNo40.ReceivePDF));
                                    }
                                }

                                //消项关闭日期
                                if (eProject.CM_Punch_CKilledDate != null)
                                {
                                    // Unlike MOC, this branch also waits for the punch-list close
                                    // date before it can close.
                                    listDate.Add(Convert.ToDateTime(eProject.CM_Punch_CKilledDate));
                                }

                                //查询D11_MC专业
                                var tdcDNo48 = BLL.TDCService.GetTDCByEprojectId(eProject.EProjectId, "D11_MC");
                                // D11_MC uses its ReceiveHC date, while D03_MD above uses
                                // ReceivePDF. Changing which field is read changes when a project
                                // can close.
                                if (tdcDNo48 != null)
                                {
                                    if (tdcDNo48.ReceiveHC != null)
                                    {
                                        listDate.Add(Convert.ToDateTime(tdcDNo48.ReceiveHC));
                                    }
                                }

                                //已发送验收登记证书时间
                                if (eProject.CM_Date_of_Registration != null)
                                {
                                    listDate.Add(Convert.ToDateTime(eProject.CM_Date_of_Registration));
                                }

                                //D12_RFSU
                                var tdcCM_Date_Of_RFSUCer = BLL.TDCService.GetTDCByEprojectId(eProject.EProjectId, "D12_RFSU");
                                if (tdcCM_Date_Of_RFSUCer != null)
                                {
                                    if (tdcCM_Date_Of_RFSUCer.ReceiveHC != null)
                                    {
                                        // The D12_RFSU received date is the seventh and last
                                        // source that every Small Invest or Projects job must
                                        // supply.
                                        listDate.Add(Convert.ToDateTime(tdcCM_Date_Of_RFSUCer.ReceiveHC));
                                    }
                                }

                                //大于阀值
                                if (eProject.ProjectControl_OrginalBudget != null && eProject.ProjectControl_OrginalBudget > decimalValue)
                                {
                                    //查询D30_FC专业
                                    var tdcDno60 = BLL.TDCService.GetTDCByEprojectId(eProject.EProjectId, "D30_FC");
                                    // Only reached when the budget is non-null and above 1000000.
                                    // A null budget, or one exactly equal to the threshold, takes
                                    // the seven-date path below.
                                    if (tdcDno60 != null)
                                    {
                                        if (tdcDno60.ReceiveHC != null)
                                        {
                                            listDate.Add(Convert.ToDateTime(tdcDno60.ReceiveHC));
                                        }
                                    }

                                    // Above the threshold all eight dates are required. For
                                    // example, seven dates plus a missing D30_FC gives a count of
                                    // seven, and the project stays open.
                                    listDate.Sort();
                                    if (listDate.Count == 8)
                                    {
                                        // listDate[7] is the latest of the eight dates once the
                                        // list is sorted.
                                        eProject.ProjectControl_ClosedDate = listDate[7];
                                        eProject.ProjectControl_JobStatus = Const.ProjectProcess_Closed;
                                    }
                                }
                                else
                                {
                                    // At or below the threshold, or with no budget, D30_FC is
                                    // never queried, so exactly seven dates are needed.
                                    // listDate[6] is then the latest.
                                    listDate.Sort();
                                    if (listDate.Count == 7)
                                    {
                                        eProject.ProjectControl_ClosedDate = listDate[6];
                                        eProject.ProjectControl_JobStatus = Const.ProjectProcess_Closed;
                                    }
                                }
                            }
                            else if (eProject.ProjectControl_JobType == "Other")
                            {
                                // Other needs three dates: D02_AS-BUILT ReceiveHC, the contractor
                                // close date and D03_MD ReceivePDF.
                                List<DateTime> listDate = new List<DateTime>();
                                //查询DD02
                                var tdcDNo28_DNo30 = BLL.TDCService.GetTDCByEprojectId(eProject.EProjectId, "D02_AS-BUILT");
                                if (tdcDNo28_DNo30 != null)
                                {
                                    if (tdcDNo28_DNo30.ReceiveHC != null)
                                    {
                                        listDate.Add(Convert.ToDateTime(tdcDNo28_DNo30.ReceiveHC));
                                    }
                                }

                                //项目承包商完工时间
                                if (eProject.ProjectControl_BC_CloseDate != null)
                                {
                                    listDate.Add(Convert.ToDateTime(eProject.ProjectControl_BC_CloseDate));
                                }

                                //查询D03
                                var tdcDNo40 = BLL.TDCService.GetTDCByEprojectId(eProject.EProjectId, "D03_MD");
                                if (tdcDNo40 != null)
                                {
                                    if (tdcDNo40.ReceivePDF != null)
                                    {
                                        listDate.Add(Convert.ToDateTime(tdcDNo40.ReceivePDF));
                                    }
                                }

                                listDate.Sort();
                                // Count 3 means all three sources supplied a date. For example,
                                // day values 4, 11 and 8 give listDate[2] equal to day 11.
                                if (listDate.Count == 3)
                                {
                                    eProject.ProjectControl_ClosedDate = listDate[2];
                                    eProject.ProjectControl_JobStatus = Const.ProjectProcess_Closed;
                                }
                            }
                        }

                        //项目状态处理，当关闭验证成功后给MOC Change Close流程发送邮件
                        eProject1.EProjectId = eProject.EProjectId;
                        // The status update is passed eProject1, the reloaded record, with its key
                        // copied from eProject. The closure branches above wrote their results
                        // onto eProject.
                        EProjectService.UpdateProjectJobStatus(eProject1);
                        // The log lookup key is the job number followed by a fixed suffix. It is
                        // used to send the closure mail at most once per job number.
                        string closeEmailTitle = eProject1.ProjectControl_JobNo + "-" + "项目关闭"; //查看是否已发送关闭邮箱
                        // Counts logged emails whose title contains the key as a substring. Any
                        // match, from any earlier save, suppresses the closure mail.
                        if (Funs.DB.Email_SendLog.Where(x => x.EmailTile.Contains(closeEmailTitle)).Count() == 0)
                        {
                            // The closure mail goes only to MOC jobs that the reloaded record
                            // shows as Closed. Other job types never get it.
                            if (eProject1.ProjectControl_JobType == Const.ProjectType_MOC && eProject1.ProjectControl_JobStatus == Const.ProjectProcess_Closed)
                            {
                                // The two values fill the projectName and projectNo placeholders
                                // of the mail template. ToString and Trim are called on the title
                                // and number, so both are expected to be non-null here.
                                NameValueCollection values = new NameValueCollection();
                                values.Add("projectName", eProject1.ProjectControl_JobTitle.ToString().Trim());
                                values.Add("projectNo", eProject1.ProjectControl_JobNo.ToString().Trim());
                                // Sends with template Const.Email_PCFSR and the fixed arguments
                                // "1" and "3", whose meaning lies inside EmailSendMessage.
                                EmailSendMessage(eProject1, Const.Email_PCFSR, values, "1", "3");
                            }
                        }
                    }

                    //立项专员已填写项目立项批准日期和立项许可证号 向施工单位负责消项的负责人发送邮件通知。
                    if (!string.IsNullOrEmpty(this.txtPermit_PS_ProjectRegistr.Text.Trim()) || !string.IsNullOrEmpty(this.txtPermit_PPA_ProjectRegistration.Text.Trim()))
                    {
                        // This notice is sent on every save where either registration picker holds
                        // text, not only the first time. It is also not checked against the send
                        // log.
                        NameValueCollection values = new NameValueCollection();
                        values.Add("projectName", eProject.ProjectControl_JobTitle.ToString().Trim());
                        values.Add("projectNo", eProject.ProjectControl_JobNo.ToString().Trim());
                        // Uses template Const.Email_QIB with arguments "1" and "0", and the
                        // in-memory eProject rather than the reloaded copy.
                        EmailSendMessage(eProject, Const.Email_QIB, values, "1", "0");
                    }
                }
            }
            // The success notice is shown unconditionally, including when EProjectId was missing
            // or matched no project and nothing was saved.
            ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            // Closes the dialog and posts back to the opener, so the parent page can refresh after
            // the save.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 绑定按钮
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the buttons this user may use for the fixed identifier string passed here.
            // The result is only searched for the save button.
            List<string> buttonlist = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "F75EFC0E-3DBB-4807-9FCB-DE2F2D6D7E4D");
            // An empty list leaves btnSave as it was; the Count check only guards the Contains
            // call below.
            if (buttonlist.Count() > 0)
            {
                // Only the save right is checked. Without it the button keeps whatever visibility
                // it already had.
                if (buttonlist.Contains(Const.BtnSave))
                {
                    this.btnSave.Hidden = false;
                }
            }
        }

        /// <summary>
        /// Recomputes the enabled state of every permit picker from its checkbox. It reads neither
        /// sender nor e, so it is safe to call with nulls, and the result is the same whichever
        /// checkbox changed.
        /// </summary>
        protected void CheckBox_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // For the first eleven checkboxes, a tick enables both of its pickers, the PS date and
            // its PPA or PA date, and clearing it disables both. Disabling does not clear the
            // dates, and btnSave_Click still saves whatever text the pickers hold.
            if (chkPermit_PS_EnvAssess.Checked == true)
            {
                this.txtPermit_PS_EnvAssess.Enabled = true;
                this.txtPermit_PPA_EnvAssess.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_EnvAssess.Enabled = false;
                this.txtPermit_PPA_EnvAssess.Enabled = false;
            }
            if (chkPermit_PS_EnergySaving.Checked == true)
            {
                this.txtPermit_PS_EnergySaving.Enabled = true;
                this.txtPermit_PPA_EnergySaving.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_EnergySaving.Enabled = false;
                this.txtPermit_PPA_EnergySaving.Enabled = false;
            }
            if (chkPermit_PS_ProjectRegistr.Checked == true)
            {
                this.txtPermit_PS_ProjectRegistr.Enabled = true;
                this.txtPermit_PPA_ProjectRegistration.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_ProjectRegistr.Enabled = false;
                this.txtPermit_PPA_ProjectRegistration.Enabled = false;
            }
            if (chkPermit_PS_PlanningPermit.Checked == true)
            {
                this.txtPermit_PS_PlanningPermit.Enabled = true;
                this.txtPermit_PPA_PlanningPermit.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_PlanningPermit.Enabled = false;
                this.txtPermit_PPA_PlanningPermit.Enabled = false;
            }
            if (chkPermit_PS_SafetyConReview.Checked == true)
            {
                this.txtPermit_PS_SafetyConReview.Enabled = true;
                this.txtPermit_PPA_SafetyConRev.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_SafetyConReview.Enabled = false;
                this.txtPermit_PPA_SafetyConRev.Enabled = false;
            }
            if (chkPermit_PS_SafetyDesginReview.Checked == true)
            {
                this.txtPermit_PS_SafetyDesginReview.Enabled = true;
                this.txtPermit_PPA_SafetyDesignRev.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_SafetyDesginReview.Enabled = false;
                this.txtPermit_PPA_SafetyDesignRev.Enabled = false;
            }
            if (chkPermit_PS_FFDesginReview.Checked == true)
            {
                this.txtPermit_PS_FFDesginReview.Enabled = true;
                this.txtPermit_PPA_FFDesignReview.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_FFDesginReview.Enabled = false;
                this.txtPermit_PPA_FFDesignReview.Enabled = false;
            }
            if (chkPermit_PS_ConstPermit.Checked == true)
            {
                this.txtPermit_PS_ConstPermit.Enabled = true;
                this.txtPermit_PA_ConstPermit.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_ConstPermit.Enabled = false;
                this.txtPermit_PA_ConstPermit.Enabled = false;
            }
            if (chkPermit_PS_SafetyFinalAcc.Checked == true)
            {
                this.txtPermit_PS_SafetyFinalAcc.Enabled = true;
                this.txtPermit_PA_SafetyFinalACC.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_SafetyFinalAcc.Enabled = false;
                this.txtPermit_PA_SafetyFinalACC.Enabled = false;
            }
            if (chkPermit_PS_FFFinalAcc.Checked == true)
            {
                this.txtPermit_PS_FFFinalAcc.Enabled = true;
                this.txtPermit_PA_FFFinalACC.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_FFFinalAcc.Enabled = false;
                this.txtPermit_PA_FFFinalACC.Enabled = false;
            }
            if (chkPermit_PS_EnvFinalAcc.Checked == true)
            {
                this.txtPermit_PS_EnvFinalAcc.Enabled = true;
                this.txtPermit_PA_EnvFinalACC.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_EnvFinalAcc.Enabled = false;
                this.txtPermit_PA_EnvFinalACC.Enabled = false;
            }
            // The archive acceptance checkbox governs a single PS picker, because it has no PPA or
            // PA date.
            if (chkPermit_PS_ArchiveAccep.Checked == true)
            {
                this.txtPermit_PS_ArchiveAccep.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_ArchiveAccep.Enabled = false;
            }
            // The third-party construction checkbox also controls only its single PS picker. It is
            // the last of the thirteen checkbox-to-picker rules.
            if (chkPermit_PS_3rdConstJian.Checked == true)
            {
                this.txtPermit_PS_3rdConstJian.Enabled = true;
            }
            else
            {
                this.txtPermit_PS_3rdConstJian.Enabled = false;
            }
        }
        #endregion
    }
}
