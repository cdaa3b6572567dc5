/*
 * Edits the planning fields of one design input (issuing user, receiving user and planned start
 * and end dates) in a popup window identified by the designInputId query parameter. Page_Load
 * fills both user lists and loads the record and its project. It preselects each user from the
 * stored value or, when none is stored, from the project's control contacts matched against the
 * discipline text. btnSave_Click refuses changes once a notice exists and requires all four
 * fields. It then saves them, emails the issuing user and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.Design
{
    /// <summary>
    /// Popup page that keeps no id of its own: load and save each read designInputId from the
    /// request again.
    /// </summary>
    public class DesignInputPlan : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected PageManager PageManager1;

        protected Panel Panel1;

        protected Form Form2;

        protected TextBox txtDesignInputName;

        protected TextBox txtDesignInputNo;

        protected TextBox txtIssuedDiscipline;

        /// <summary>
        /// Both user lists are filled in Page_Load; btnSave_Click treats a selected value of "null"
        /// as no user chosen.
        /// </summary>
        protected DropDownList drpIssuedMan;

        protected TextBox txtReceivedDiscipline;

        protected DropDownList drpReceivedMan;

        protected DatePicker txtPlanStartDate;

        protected DatePicker txtPlanEndDate;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected Button btnSave;

        protected Button btnClose;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // Close hides the popup on the client without a postback.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                Sys_UserService.InitUserDropDownList(this.drpIssuedMan, true);
                Sys_UserService.InitUserDropDownList(this.drpReceivedMan, true);
                var designInputId = Request.Params["designInputId"];
                // Without an id the form stays blank apart from the filled user lists.
                if (!string.IsNullOrEmpty(designInputId))
                {
                    var DesignInput = DesignInputService.GetDesignInputById(designInputId);
                    // The project may be null; only the fallback user selection below checks for
                    // that.
                    var eProject = BLL.EProjectService.GeteProjectById(DesignInput.EProjectId);
                    // The name box shows the Chinese and English names joined by a space.
                    this.txtDesignInputName.Text = DesignInput.DesignInputChName + " " + DesignInput.DesignInputEnName;
                    this.txtDesignInputNo.Text = DesignInput.DesignInputNo;
                    this.txtIssuedDiscipline.Text = DesignInput.IssuedDiscipline;
                    this.txtReceivedDiscipline.Text = DesignInput.ReceivedDiscipline;
                    // A stored issuer always wins; only when it is empty is a default taken from
                    // the project contacts.
                    if (!string.IsNullOrEmpty(DesignInput.IssuedMan))
                    {
                        this.drpIssuedMan.SelectedValue = DesignInput.IssuedMan;
                    }
                    else
                    {
                        if (eProject != null)
                        {
                            // These discipline checks are separate ifs, not else-ifs, so when the
                            // text matches several keywords, the last match with a nonempty
                            // contact wins. For example, "Piping/Instrument" first selects the
                            // process contact and then replaces it with the instrument contact.
                            // Matching is a case-sensitive substring test.
                            if (DesignInput.IssuedDiscipline.Contains("Process") || DesignInput.IssuedDiscipline.Contains("Piping"))
                            {
                                if (!string.IsNullOrEmpty(eProject.ProjectControl_CI_Process))
                                {
                                    this.drpIssuedMan.SelectedValue = eProject.ProjectControl_CI_Process;
                                }
                            }
                            if (DesignInput.IssuedDiscipline.Contains("Equipment"))
                            {
                                if (!string.IsNullOrEmpty(eProject.ProjectControl_CI_Equipment))
                                {
                                    this.drpIssuedMan.SelectedValue = eProject.ProjectControl_CI_Equipment;
                                }
                            }
                            if (DesignInput.IssuedDiscipline.Contains("Instrument"))
                            {
                                if (!string.IsNullOrEmpty(eProject.ProjectControl_CI_Instrument))
                                {
                                    this.drpIssuedMan.SelectedValue = eProject.ProjectControl_CI_Instrument;
                                }
                            }
                            if (DesignInput.IssuedDiscipline.Contains("Electrical"))
                            {
                                if (!string.IsNullOrEmpty(eProject.ProjectControl_CI_Electrical))
                                {
                                    this.drpIssuedMan.SelectedValue = eProject.ProjectControl_CI_Electrical;
                                }
                            }
                            // Checked last, so a discipline text containing "PM" ends on the
                            // project manager whenever that contact is set.
                            if (DesignInput.IssuedDiscipline.Contains("PM"))
                            {
                                if (!string.IsNullOrEmpty(eProject.ProjectControl_ProjectManager))
                                {
                                    this.drpIssuedMan.SelectedValue = eProject.ProjectControl_ProjectManager;
                                }
                            }
                        }
                    }
                    // Same fallback rules as the issuer, applied to the receiving discipline and
                    // the receiver list.
                    if (!string.IsNullOrEmpty(DesignInput.ReceivedMan))
                    {
                        this.drpReceivedMan.SelectedValue = DesignInput.ReceivedMan;
                    }
                    else
                    {
                        if (eProject != null)
                        {
                            if (DesignInput.ReceivedDiscipline.Contains("Process") || DesignInput.ReceivedDiscipline.Contains("Piping"))
                            {
                                if (!string.IsNullOrEmpty(eProject.ProjectControl_CI_Process))
                                {
                                    this.drpReceivedMan.SelectedValue = eProject.ProjectControl_CI_Process;
                                }
                            }
                            if (DesignInput.ReceivedDiscipline.Contains("Equipment"))
                            {
                                if (!string.IsNullOrEmpty(eProject.ProjectControl_CI_Equipment))
                                {
                                    this.drpReceivedMan.SelectedValue = eProject.ProjectControl_CI_Equipment;
                                }
                            }
                            if (DesignInput.ReceivedDiscipline.Contains("Instrument"))
                            {
                                if (!string.IsNullOrEmpty(eProject.ProjectControl_CI_Instrument))
                                {
                                    this.drpReceivedMan.SelectedValue = eProject.ProjectControl_CI_Instrument;
                                }
                            }
                            if (DesignInput.ReceivedDiscipline.Contains("Electrical"))
                            {
                                if (!string.IsNullOrEmpty(eProject.ProjectControl_CI_Electrical))
                                {
                                    this.drpReceivedMan.SelectedValue = eProject.ProjectControl_CI_Electrical;
                                }
                            }
                            if (DesignInput.ReceivedDiscipline.Contains("PM"))
                            {
                                if (!string.IsNullOrEmpty(eProject.ProjectControl_ProjectManager))
                                {
                                    this.drpReceivedMan.SelectedValue = eProject.ProjectControl_ProjectManager;
                                }
                            }
                        }
                    }
                    // Dates are written as yyyy-MM-dd, the text btnSave_Click later parses back; a
                    // missing date leaves its picker empty.
                    if (DesignInput.PlanStartDate.HasValue)
                    {
                        this.txtPlanStartDate.Text = string.Format("{0:yyyy-MM-dd}", DesignInput.PlanStartDate);
                    }
                    if (DesignInput.PlanEndDate.HasValue)
                    {
                        this.txtPlanEndDate.Text = string.Format("{0:yyyy-MM-dd}", DesignInput.PlanEndDate);
                    }
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order, and each failing check shows a warning and returns, so
        /// nothing is written until every check passes.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            var designInputId = Request.Params["designInputId"];
            string issuedMan = null;
            string receivedMan = null;
            DateTime? planStartTime = null;
            DateTime? planEndTime = null;

            // Once any notice row references this design input, the plan is locked and cannot be
            // saved.
            if (Funs.DB.Design_Notice.Where(x => x.DesignInputId == designInputId).Count() > 0)
            {
                Alert.ShowInTop("已创建了通知单不能修改!", MessageBoxIcon.Warning); return;
            }

            // The string "null" is the list value meaning no selection, so both users are
            // required.
            if (this.drpIssuedMan.SelectedValue != "null")
            {
                issuedMan = this.drpIssuedMan.SelectedValue;
            }
            else
            {
                Alert.ShowInTop("请选择提出人!", MessageBoxIcon.Warning); return;
            }
            if (this.drpReceivedMan.SelectedValue != "null")
            {
                receivedMan = this.drpReceivedMan.SelectedValue;
            }
            else
            {
                Alert.ShowInTop("请选择接收人!", MessageBoxIcon.Warning); return;
            }

            // Both plan dates are required; Convert.ToDateTime parses the picker text with the
            // server's current culture.
            if (!string.IsNullOrEmpty(this.txtPlanStartDate.Text))
            {
                planStartTime = Convert.ToDateTime(this.txtPlanStartDate.Text);
            }
            else
            {
                Alert.ShowInTop("请选择计划开始日期!", MessageBoxIcon.Warning); return;
            }

            if (!string.IsNullOrEmpty(this.txtPlanEndDate.Text))
            {
                planEndTime = Convert.ToDateTime(this.txtPlanEndDate.Text);
            }
            else
            {
                Alert.ShowInTop("请选择计划结束日期!", MessageBoxIcon.Warning); return;
            }
            // Writes all four fields in one call; the record is then read again to build the
            // email.
            DesignInputService.UpdateDesignInputPlan(designInputId, issuedMan, receivedMan, planStartTime, planEndTime);
            var design = DesignInputService.GetDesignInputById(designInputId);
            var eProject = BLL.EProjectService.GeteProjectById(design.EProjectId);
            if (design != null)
            {
                // Email placeholders: the project job number, a description, and the current
                // user's Chinese and login names. With job number "J1", title "Plant", names "A B"
                // and number "D-01", the description is "J1-Plant,A B D-01". Without a project it
                // starts with the comma.
                NameValueCollection values = new NameValueCollection();
                values.Add("projectNo", eProject != null ? eProject.ProjectControl_JobNo : string.Empty);
                values.Add("IssuedDiscOrNo", (eProject != null ? eProject.ProjectControl_JobNo + "-" + eProject.ProjectControl_JobTitle : string.Empty) + "," + design.DesignInputChName + " " + design.DesignInputEnName + " " + design.DesignInputNo);
                values.Add("Person_Ch", this.CurrUser.ChineseName);
                values.Add("Person_En", this.CurrUser.UserName);
                // Only the issuing user is emailed, as a one-item recipient list; the receiving
                // user gets no message here.
                if (!string.IsNullOrEmpty(issuedMan))
                {
                    var sendUser = new Model.Sys_User();
                    sendUser = Sys_UserService.GetUsersByUserId(issuedMan);
                    values.Add("UserName", sendUser.UserName);
                    List<Model.Sys_User> emali = new List<Model.Sys_User>();
                    emali.Add(sendUser);
                    this.EmailSendMessage("DesignInput", values, "1", emali, "");
                }
            }
            // Hides the popup and posts back the page that opened it, so that page can refresh.
            ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
    }
}
