/*
 * Creates one man-hour plan row from three drop-down lists and two text boxes. A non-empty
 * eprojectId query value preselects the job and locks the job list. On save, the chosen discipline
 * is loaded again so its name and Roles can be copied into the row, and the engineer's name is
 * taken from the list text.
 */
using System;
using System.Linq;
using BLL;

namespace FineUIPro.Web.ManHours
{
    /// <summary>
    /// Man hours added: a ManHours_Plan row (project, discipline, engineer, account, man hours) outside a
    /// resource plan; eprojectId fixes the project (ManHours information's Add ManHours on a plan row).
    /// </summary>
    public partial class AddManHours : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpJobNo.DataTextField = "ProjectControl_JobNo";
                this.drpJobNo.DataValueField = "EProjectId";
                this.drpJobNo.DataSource = BLL.EProjectService.GetEProjectList();
                this.drpJobNo.DataBind();
                // Each list gets a please-select entry after binding, and the save check treats
                // Const._Null as no choice.
                Funs.FineUIPleaseSelect(this.drpJobNo);
                this.drpDiscipline.DataTextField = "DisciplinesWBSName";
                this.drpDiscipline.DataValueField = "DisciplinesWBSId";
                // Disciplines are listed in code order.
                this.drpDiscipline.DataSource = (from x in Funs.DB.Base_DisciplinesWBS orderby x.DisciplinesWBSCode select x).ToList();
                this.drpDiscipline.DataBind();
                Funs.FineUIPleaseSelect(this.drpDiscipline);
                this.drpEngineer.DataTextField = "UserName";
                this.drpEngineer.DataValueField = "UserId";
                this.drpEngineer.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpEngineer.DataBind();
                Funs.FineUIPleaseSelect(this.drpEngineer);
                string eProjectId = Request.Params["eprojectId"];
                if (!string.IsNullOrEmpty(eProjectId))
                {
                    // The preset job is set after the please-select entry is added, so it replaces
                    // that default.
                    this.drpJobNo.SelectedValue = eProjectId;
                    this.drpJobNo.Readonly = true;
                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // All three lists must hold a choice; account and man hours are not required.
            if (this.drpJobNo.SelectedValue == Const._Null || this.drpDiscipline.SelectedValue == Const._Null || this.drpEngineer.SelectedValue == Const._Null)
            {
                Alert.ShowInTop("Please select Job No, Discipline and Engineer!", MessageBoxIcon.Warning);
                return;
            }
            var discipline = BLL.DisciplinesWBSService.GetDisciplinesWBSById(this.drpDiscipline.SelectedValue);
            // A new row starts open: AccountDisabled 0 is what the Account Disabled window shows
            // as not disabled.
            Model.ManHours_Plan plan = new Model.ManHours_Plan
            {
                ManHoursPlanId = SQLHelper.GetNewID(typeof(Model.ManHours_Plan)),
                EProjectId = this.drpJobNo.SelectedValue,
                DisciplineId = discipline.DisciplinesWBSId,
                Discipline = discipline.DisciplinesWBSName,
                Roles = discipline.Roles,
                EngineerId = this.drpEngineer.SelectedValue,
                EngineerName = this.drpEngineer.SelectedText,
                Account = this.txtAccount.Text.Trim(),
                ManHours = Funs.GetNewInt(this.txtManHours.Text.Trim()),
                AccountDisabled = 0
            };
            // The row is inserted and submitted at once. The log entry, the notice and a closing
            // postback follow, so the page under the window reloads.
            Funs.DB.ManHours_Plan.InsertOnSubmit(plan);
            Funs.DB.SubmitChanges();
            BLL.Sys_LogService.AddLog(CurrUser.UserId, "Add ManHours");
            ShowNotify("Save successfully!", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
    }
}
