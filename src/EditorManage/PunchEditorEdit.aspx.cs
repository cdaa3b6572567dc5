/*
 * Shows one punch record in a form for viewing, editing, creating or CTE sign-off, and the query
 * string decides the mode. Page_Load fills the dropdowns. It then either loads the record named by
 * PunchId or, for a new record, proposes a tag number and a CTE checker from the project in
 * eProjectId. Save visibility is decided in steps that later steps override: view mode, button
 * permissions, ownership, then the CTE check state. btnSave_Click rebuilds a record from the
 * controls and adds or updates it, while btnCTEChecked_Click only stamps the check date on the
 * stored record; both close the window with a postback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using FineUIPro;

namespace FineUIPro.Web.EditorManage
{
    public partial class PunchEditorEdit : PageBase
    {
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are set up only on the first request; on postbacks the posted values are
            // kept, so the save handlers read what the user entered.
            if (!IsPostBack)
            {
                // The close button hides the hosting window on the client, without a server round
                // trip.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                // view=1 is passed by the list page's View menu item; Save stays hidden because
                // GetButtonPower is skipped and no later step unhides it.
                if (Request.Params["view"] == "1")
                {
                    this.btnSave.Hidden = true;
                }
                else
                {
                    //控制按钮的显示
                    this.GetButtonPower();
                }
                //类别
                BLL.ConstService.InitConstIdDropDownList(this.drpDiscipline, "PunchDetails-Discipline", true);
                //优先级
                BLL.ConstService.InitConstIdDropDownList(this.drpClass, "Resourses-Class", true);
                //CTE Checker
                BLL.Sys_UserService.InitUserDropDownList(this.drpCTEChecker, true);
                // With a PunchId the page edits or views that record; without one it prepares a
                // new record for the project in eProjectId.
                string punchId = Request.Params["PunchId"];
                if (!string.IsNullOrEmpty(punchId))
                {
                    Model.Editor_Punch punch = BLL.PunchService.GetPunchById(punchId);
                    if (punch != null)
                    {
                        // Dropdown selections are only set when an id is stored, so the unselected
                        // item stays chosen otherwise.
                        if (!string.IsNullOrEmpty(punch.DisciplineId))
                        {
                            this.drpDiscipline.SelectedValue = punch.DisciplineId;
                        }
                       
                        if (!string.IsNullOrEmpty(punch.ClassId))
                        {
                            this.drpClass.SelectedValue = punch.ClassId;
                        }
                        this.txtTagNo.Text = punch.TagNo;
                        this.txtRespUnitPerson.Text = punch.RespUnitPerson;
                        // Nullable dates are written as year-month-day text only when set, so an
                        // empty date leaves its picker blank.
                        if (punch.PlanedFinishDate != null)
                        {
                            this.txtPlanedFinishDate.Text = string.Format("{0:yyyy-MM-dd}", punch.PlanedFinishDate);
                        }
                        //CTE Checker
                        if (!string.IsNullOrEmpty(punch.CTECheckerId))
                        {
                            this.drpCTEChecker.SelectedValue = punch.CTECheckerId;
                        }
                        if (punch.CTECheckDate != null)
                        {
                            this.txtCTECheckDate.Text = string.Format("{0:yyyy-MM-dd}", punch.CTECheckDate);
                        }

                        this.txtArea.Text = punch.Area;
                        this.txtActionType.Text = punch.ActionType;
                        this.txtBYCPerson.Text = punch.BYC_Person;
                        this.txtInitiatedBy.Text = punch.InitiatedByName;
                        if (punch.InitiatedByDate != null)
                        {
                            this.txtInitiatedByDate.Text = string.Format("{0:yyyy-MM-dd}", punch.InitiatedByDate);
                        }
                       
                        this.txtDescription.Text = punch.Description;
                        this.txtRemark.Text = punch.Remark;
                        // Only the stored raiser (ResiedById) or the sysglyUserId account may
                        // save. This runs after GetButtonPower, so it hides Save even when the
                        // permission list allows it; btnSave_Click repeats the check on the
                        // server.
                        if (CurrUser.UserId != punch.ResiedById && CurrUser.UserId != BLL.Const.sysglyUserId)
                        {
                            this.btnSave.Hidden = true;
                        }

                        //CTE Checker
                        if (punch.CTECheckDate == null && punch.CTECheckerId == CurrUser.UserId)
                        {
                            // When the current user is the assigned checker and the punch is not
                            // yet checked, the record fields are locked and today's date is
                            // proposed as the check date. Save is swapped for the CTE Checked
                            // button, so this user can only sign off, even if they also raised the
                            // punch.
                            EnableText();
                            this.txtCTECheckDate.Enabled = true;
                            this.txtCTECheckDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                            this.btnSave.Hidden = true;
                            this.btnCTEChecked.Hidden = false;
                        }
                        else
                        {
                            // For every other user the check date is read-only; it is only filled
                            // through the sign-off path above.
                            this.txtCTECheckDate.Enabled = false;
                        }
                    }
                    // Once a check date exists the record is locked for all users, including the
                    // raiser and sysglyUserId.
                    if (punch != null && punch.CTECheckDate != null)
                    {
                        EnableText();
                    }
                }
                else
                {
                    // For a new record the page needs eProjectId to find the project; without a
                    // matching project the tag number stays empty and no checker is preselected.
                    string eProjectId = Request.Params["eProjectId"];//所属项目
                    if (!string.IsNullOrEmpty(eProjectId))
                    {
                        Model.Editor_EProject project = BLL.EProjectService.GeteProjectById(eProjectId);
                        if (project != null)
                        {
                            // The tag number comes from the stored procedure SpGetNewCodeByJobNo3,
                            // given the table, the column and the project's job number plus a
                            // hyphen as prefix; PunchEditorIn splits such tags at the hyphen to
                            // number its later rows.
                            this.txtTagNo.Text = BLL.SQLHelper.RunProcNewId("SpGetNewCodeByJobNo3", "dbo.Editor_Punch", "TagNo", project.ProjectControl_JobNo+"-");
                            //CTE Checker
                            if (!string.IsNullOrEmpty(project.ProjectControl_ConstManagerId))
                            {
                                // The project's ProjectControl_ConstManagerId user is preselected
                                // as CTE checker, and the user can still change it before saving.
                                this.drpCTEChecker.SelectedValue = project.ProjectControl_ConstManagerId;
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// 设置只读
        /// </summary>
        private void EnableText()
        {
            // Disables the classification, tag, responsible-unit, planned-date, description,
            // remark and checker inputs and hides Save. Area, action type, the BYC person and the
            // initiated-by fields are not touched here.
            this.drpDiscipline.Enabled = false;
            this.txtRespUnitPerson.Enabled = false;
            this.drpClass.Enabled = false;
            this.txtTagNo.Enabled = false;
            this.txtPlanedFinishDate.Enabled = false;
            this.txtDescription.Enabled = false;
            this.txtRemark.Enabled = false;
            this.drpCTEChecker.Enabled = false;
            this.btnSave.Hidden = true;
        }

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            #region  验证
            // Dropdowns carry the string "null" as the value of the unselected item. Priority, CTE
            // checker and planned finish date are required; discipline is optional.
            if (this.drpClass.SelectedValue == "null")
            {
                ShowNotify("Please select Priority", MessageBoxIcon.Warning);
                return;
            }

            if (this.drpCTEChecker.SelectedValue == "null")
            {
                ShowNotify("Please select CTEChecker!", MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(this.txtPlanedFinishDate.Text))
            {
                ShowNotify("Expected Finish Date Cannot be empty!", MessageBoxIcon.Warning);
                return;
            }
            #endregion

            // The same PunchId as in Page_Load decides between update and insert.
            string punchId = Request.Params["PunchId"];
            // A fresh entity is built from the form instead of changing the loaded one, so any
            // field without a control on this page is not set on it.
            Model.Editor_Punch Punch = new Model.Editor_Punch();
            if (this.drpDiscipline.SelectedValue != "null")
            {
                Punch.DisciplineId = this.drpDiscipline.SelectedValue;
                Punch.DisciplineName = this.drpDiscipline.SelectedItem.Text;
            }
            if (this.drpClass.SelectedValue != "null")
            {
                Punch.ClassId = this.drpClass.SelectedValue;
                Punch.ClassName = this.drpClass.SelectedItem.Text;
            }
            Punch.TagNo = this.txtTagNo.Text.Trim();
            Punch.RespUnitPerson = this.txtRespUnitPerson.Text.Trim();
            // The current user is recorded as raiser for a new punch; for an update these two
            // values are replaced by the stored ones below.
            Punch.ResiedById = this.CurrUser.UserId;
            Punch.ResiedByName = this.CurrUser.UserName;
            Punch.PlanedFinishDate = Funs.GetNewDateTime(this.txtPlanedFinishDate.Text.Trim());

            //CTE Checker
            if (this.drpCTEChecker.SelectedValue != "null")
            {
                Punch.CTECheckerId = this.drpCTEChecker.SelectedValue;
                Punch.CTECheckerName = this.drpCTEChecker.SelectedItem.Text;
            }
            Punch.CTECheckDate = Funs.GetNewDateTime(this.txtCTECheckDate.Text.Trim());
            Punch.Description = this.txtDescription.Text.Trim();
            Punch.Remark = this.txtRemark.Text.Trim();
            Punch.InitiatedByDate = Funs.GetNewDateTime(this.txtInitiatedByDate.Text.Trim());
            Punch.Area = this.txtArea.Text.Trim();
            Punch.ActionType = this.txtActionType.Text.Trim();
            Punch.BYC_Person = this.txtBYCPerson.Text.Trim();
            Punch.InitiatedByName = this.txtInitiatedBy.Text.Trim();
            if (!string.IsNullOrEmpty(punchId))
            {
                Model.Editor_Punch oldPunch = BLL.PunchService.GetPunchById(punchId);
                // The ownership rule from Page_Load is checked again on the server against the
                // stored record, and a record that no longer exists is refused the same way.
                if (oldPunch == null || (CurrUser.UserId != oldPunch.ResiedById && CurrUser.UserId != BLL.Const.sysglyUserId))
                {
                    ShowNotify("No permission!", MessageBoxIcon.Warning);
                    return;
                }
                // Keeping the stored raiser means an edit by sysglyUserId does not take over
                // ownership.
                Punch.ResiedById = oldPunch.ResiedById;
                Punch.ResiedByName = oldPunch.ResiedByName;
                Punch.PunchId = punchId;                
                BLL.PunchService.UpdatePunch(Punch);
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Modify Punch Editor information!");
            }
            else
            {
                Punch.EProjectId = Request.Params["eProjectId"];                
                // New ids come from SQLHelper.GetNewID for the entity type; EProjectId is set only
                // on insert and is taken from the query string.
                punchId = SQLHelper.GetNewID(typeof(Model.Editor_Punch));
                Punch.PunchId = punchId;                
                BLL.PunchService.AddPunch(Punch);
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Add Punch Editor information!");
            }
            ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            // Hiding the window with a postback raises the list page's Window1_Close, which
            // rebinds its grid.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        /// <summary>
        /// 控制按钮的显示
        /// </summary>
        private void GetButtonPower()
        {
            // Asks CommonService which buttons this user may use under this menu identifier, and
            // only "Save" matters here. It only ever sets Hidden to false, so without the
            // permission Save keeps the state it already has.
            List<string> toolbars = CommonService.GetAllButtonList(this.CurrUser.UserId, "B9B9ECE0-01B4-488C-BBE2-A4F9BCAEA8EA");
            if (toolbars.Count() > 0)
            {
                if (toolbars.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
            }
        }

        #region CTE Checked
        /// <summary>
        /// 保存CTE Checked按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCTEChecked_Click(object sender, EventArgs e)
        {
            string punchId = Request.Params["PunchId"];
            if (!string.IsNullOrEmpty(punchId))
            {
                Model.Editor_Punch Punch = BLL.PunchService.GetPunchById(punchId);
                // Only the assigned CTE checker may sign off; unlike saving, the sysglyUserId
                // account gets no exception here.
                if (Punch != null && Punch.CTECheckerId != CurrUser.UserId)
                {
                    ShowNotify("No permission!", MessageBoxIcon.Warning);
                    return;
                }
                if (Punch != null)
                {
                    // Only the check date changes on the loaded record, and everything else is
                    // saved as stored; from then on Page_Load locks the record.
                    Punch.CTECheckDate = Funs.GetNewDateTime(this.txtCTECheckDate.Text.Trim());
                    BLL.PunchService.UpdatePunch(Punch);
                }
            }            
            ShowNotify("CTE Checked Successfully!", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
