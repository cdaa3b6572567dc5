/*
 * Adds or edits one monthly cost report for a project. When saved, it also copies the report's
 * budget and cost figures onto that project's record. Page_Load fills the job number picker and,
 * when a costReportId query parameter is given, loads that report into the form. btnSave_Click
 * checks that a project and month are set. It then inserts or updates depending on whether an id
 * was passed, and updates the project's figures.
 */
using BLL;
using System;

namespace FineUIPro.Web.EditorManage
{
    public partial class CostReportEdit : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // The picker shows each project's job number but submits its EProjectId.
                this.drpEProjectId.DataTextField = "ProjectControl_JobNo";
                this.drpEProjectId.DataValueField = "EProjectId";
                this.drpEProjectId.DataSource = EProjectService.GetEProjectList();
                this.drpEProjectId.DataBind();
                // Adds a placeholder entry. Save and the change handler treat the value "null" as
                // no project chosen.
                Funs.FineUIPleaseSelect(this.drpEProjectId);
                string id = Request.Params["costReportId"];
                // Without an id the form opens empty for a new report.
                if (!String.IsNullOrEmpty(id))
                {
                    Model.Editor_CostReport model = CostReportService.GetCostReportById(id);
                    if (model != null)
                    {
                        // Job type is read from the project, since the report does not store it.
                        if (!string.IsNullOrEmpty(model.EProjectId))
                        {
                            Model.Editor_EProject projectControl = BLL.EProjectService.GeteProjectById(model.EProjectId);
                            if (projectControl != null)
                            {
                                this.drpEProjectId.SelectedValue = projectControl.EProjectId;
                                this.txtJobType.Text = projectControl.ProjectControl_JobType;
                            }
                        }
                        this.txtMonth.Text = string.Format("{0:yyyy-MM}", model.Monthly);
                        // A missing amount shows as an empty box rather than 0.
                        this.txtOrginalBudget.Text = !model.OrginalBudget.HasValue ? "" : model.OrginalBudget.ToString();
                        this.txtChangedBudget.Text = !model.ChangedBudget.HasValue ? "" : model.ChangedBudget.ToString();
                        this.txtActualCost.Text = !model.ActualCost.HasValue ? "" : model.ActualCost.ToString();
                        this.txtCommittedPRPO.Text = !model.CommittedPRPO.HasValue ? "" : model.CommittedPRPO.ToString();
                        this.txtCommittedSSRs.Text = !model.CommittedSSRs.HasValue ? "" : model.CommittedSSRs.ToString();
                        this.txtCostToComplete.Text = !model.CostToComplete.HasValue ? "" : model.CostToComplete.ToString();
                    }
                }
            }
        }
        #endregion

        #region 保存提交按钮
        /// <summary>
        /// 保存点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Saving is refused while the placeholder is selected.
                if (this.drpEProjectId.SelectedValue == "null")
                {
                    ShowAlert("Please select Job No.!", MessageBoxIcon.Warning);
                    return;
                }

                if (string.IsNullOrEmpty(this.txtMonth.Text.Trim()))
                {
                    ShowAlert("Please select Month!", MessageBoxIcon.Warning);
                    return;
                }

                // The same query parameter decides below whether this save updates or inserts.
                string id = Request.Params["costReportId"];

                Model.Editor_CostReport model = new Model.Editor_CostReport();
                model.EProjectId = this.drpEProjectId.SelectedValue;
                model.Monthly = this.txtMonth.Text.Trim();
                // Each amount goes through Funs.GetNewDecimalOrZero, including boxes left empty.
                model.OrginalBudget = Funs.GetNewDecimalOrZero(this.txtOrginalBudget.Text.Trim());
                model.ChangedBudget = Funs.GetNewDecimalOrZero(this.txtChangedBudget.Text.Trim());
                model.ActualCost = Funs.GetNewDecimalOrZero(this.txtActualCost.Text.Trim());
                model.CommittedPRPO = Funs.GetNewDecimalOrZero(this.txtCommittedPRPO.Text.Trim());
                model.CommittedSSRs = Funs.GetNewDecimalOrZero(this.txtCommittedSSRs.Text.Trim());
                model.CostToComplete = Funs.GetNewDecimalOrZero(this.txtCostToComplete.Text.Trim());

                //修改
                if (!String.IsNullOrEmpty(id))
                {
                    model.CostReportId = id;
                    CostReportService.UpdateCostReport(model);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Cost report!");
                }
                else//新增
                {
                    // A new report gets its id from SQLHelper.GetNewID before being added.
                    id = SQLHelper.GetNewID(typeof(Model.Editor_CostReport));
                    model.CostReportId = id;
                    CostReportService.AddCostReport(model);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Cost report!");
                }
                //修改该项目预算信息
                Model.Editor_EProject projectControl = BLL.EProjectService.GeteProjectById(model.EProjectId);
                // The project takes the figures of whichever report was saved last, whatever its
                // month. If the project lookup returns null, the report is already saved when the
                // catch shows the error.
                projectControl.ProjectControl_OrginalBudget = model.OrginalBudget;
                projectControl.ProjectControl_ChangedBudget = model.ChangedBudget;
                projectControl.ProjectControl_Actual = model.ActualCost;
                projectControl.ProjectControl_CommittedPRPO = model.CommittedPRPO;
                projectControl.ProjectControl_CommittedSSRs = model.CommittedSSRs;
                projectControl.PM_General_CostToComplete = model.CostToComplete;
                // The project is stamped with the time and user of this save.
                projectControl.ModifyDate = DateTime.Now;
                projectControl.ModifyPerson = this.CurrUser.UserId;
                BLL.EProjectService.UpdateOrginalBudget(projectControl);
                ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                // Hides the window with a postback so the opening list can refresh.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference()); //Save Successfully 后 关闭当前页 发送回发请求
            }
            catch (Exception ex)
            {
                Alert.ShowInParent(ex.ToString());
            }
        }
        #endregion

        protected void drpEProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting a real project shows its job type. Selecting the placeholder clears it.
            if (this.drpEProjectId.SelectedValue != "null")
            {
                Model.Editor_EProject projectControl = EProjectService.GeteProjectById(this.drpEProjectId.SelectedValue);
                if (projectControl != null)
                {
                    this.txtJobType.Text = projectControl.ProjectControl_JobType;
                }
                return;
            }
            else
            {
                this.txtJobType.Text = string.Empty;
            }
        }
    }
}
