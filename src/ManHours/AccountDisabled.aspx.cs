/*
 * Shows one man-hour plan's job, engineer and account, and saves its AccountDisabled flag from a
 * two-choice radio list. The plan is found by the ManHoursPlanId query value, once on load and
 * again on save.
 */
using System;
using BLL;

namespace FineUIPro.Web.ManHours
{
    /// <summary>
    /// A man-hour plan row's account disabled (ManHours_Plan.AccountDisabled: 1 disabled, 0 open).
    /// </summary>
    public partial class AccountDisabled : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                var plan = BLL.PlanService.GetPlanByIds(Request.Params["ManHoursPlanId"]);
                if (plan != null)
                {
                    var eProject = BLL.EProjectService.GeteProjectById(plan.EProjectId);
                    if (eProject != null)
                    {
                        this.txtJobNo.Text = eProject.ProjectControl_JobNo;
                        this.txtJobTitle.Text = eProject.ProjectControl_JobTitle;
                    }
                    this.txtEngineer.Text = BLL.Sys_UserService.GetUserNameByUserId(plan.EngineerId);
                    this.txtAccount.Text = plan.Account;
                    // Only a stored 1 selects 1; any other value shows as 0.
                    this.rblAccountDisabled.SelectedValue = plan.AccountDisabled == 1 ? "1" : "0";
                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The plan is read again on save because the page keeps nothing from the first
            // request.
            var plan = BLL.PlanService.GetPlanByIds(Request.Params["ManHoursPlanId"]);
            if (plan != null)
            {
                plan.AccountDisabled = Convert.ToInt32(this.rblAccountDisabled.SelectedValue);
                Funs.DB.SubmitChanges();
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Account Disabled");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            // The window closes with a postback even when no plan was found, so the page under it
            // reloads either way.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
    }
}
