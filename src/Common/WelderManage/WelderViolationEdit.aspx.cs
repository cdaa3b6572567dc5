/*
 * Adds or edits one welder violation record in a dialog window. The first request fills the unit
 * and recorder lists. It then either loads the existing violation named by the WelderViolationId
 * query value, or defaults a new one from the welder named by welderId, and finally shows that
 * welder's code and name. The violation type and result lists depend on the chosen violation flag
 * and are refilled whenever the flag changes. Save inserts or updates depending on whether
 * WelderViolationId was given, then hides the window with a postback.
 */
using System;
using BLL;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.common.WelderManage
{
    public partial class WelderViolationEdit : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Close only hides the dialog on the client, without a postback.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();

                BLL.Base_UnitService.InitUnitDropDownList(this.drpUnit, true, "5", Resources.Lan.PleaseSelect);

                this.drpRecordMan.DataTextField = "UserName";
                this.drpRecordMan.DataValueField = "UserId";
                this.drpRecordMan.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpRecordMan.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpRecordMan, Resources.Lan.PleaseSelect);

                // The welder id starts from the query string and is kept in a hidden field so save
                // can read it on postback; an edited violation replaces it with its own welder id.
                this.hdWelderId.Text = Request.Params["welderId"];
                string welderViolationId = Request.Params["WelderViolationId"];
                if (!string.IsNullOrEmpty(welderViolationId))
                {
                    var welderViolation = BLL.WelderViolationService.GetViolationById(welderViolationId);
                    if (welderViolation != null)
                    {
                        this.hdWelderId.Text = welderViolation.WelderId;
                        if (!string.IsNullOrEmpty(welderViolation.UnitId))
                        {
                            this.drpUnit.SelectedValue = welderViolation.UnitId;
                        }
                        if (welderViolation.ViolationDate != null)
                        {
                            this.txtViolationDate.Text = string.Format("{0:yyyy-MM-dd}", welderViolation.ViolationDate);
                        }
                        if (!string.IsNullOrEmpty(welderViolation.WelderViolationTypeId))
                        {
                            var type = BLL.WelderViolationTypeService.GetWelderViolationType(welderViolation.WelderViolationTypeId);
                            // The flag comes from the violation type; the type and result lists
                            // are filled for that flag before the stored values are selected,
                            // since a selection needs its list filled first.
                            if (!string.IsNullOrEmpty(type.Flag))
                            {
                                this.drpViolationFlag.SelectedValue = type.Flag;
                                WelderViolationTypeService.InitWelderViolationTypeDropDownList(this.drpViolationType, type.Flag, true, Resources.Lan.PleaseSelect);
                                this.drpViolationType.SelectedValue = welderViolation.WelderViolationTypeId;

                                var results = BLL.DropListService.GetResultsList(type.Flag);
                                this.drpResults.DataValueField = "Value";
                                this.drpResults.DataTextField = "Text";
                                this.drpResults.DataSource = results;
                                this.drpResults.DataBind();
                                BLL.Funs.FineUIPleaseSelect(this.drpResults, Resources.Lan.PleaseSelect);
                            }

                            // The stored result is selected only when the violation has a type id.
                            if (!string.IsNullOrEmpty(welderViolation.Results))
                            {
                                this.drpResults.SelectedValue = welderViolation.Results;
                            }
                        }
                        this.txtSpecialNote.Text = welderViolation.SpecialNote;
                        this.txtProject.Text = welderViolation.Project;

                        if (!string.IsNullOrEmpty(welderViolation.RecordMan))
                        {
                            this.drpRecordMan.SelectedValue = welderViolation.RecordMan;
                        }
                    }
                }
                else
                {
                    // For a new violation, the unit defaults to the welder's unit, the recorder to
                    // the current user and the date to today.
                    var welder = BLL.WelderService.GetWelderById(this.hdWelderId.Text);
                    if (welder != null)
                    {
                        this.drpUnit.SelectedValue = welder.UnitId;
                    }
                    this.drpRecordMan.SelectedValue = this.CurrUser.UserId;
                    this.txtViolationDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                }
                // Runs in both modes, after the hidden welder id has its final value.
                var welderInfo = BLL.WelderService.GetWelderById(this.hdWelderId.Text);
                if (welderInfo != null)
                {
                    this.txtWelderCode.Text = welderInfo.WelderCode;
                    this.txtWelderName.Text = welderInfo.WelderName;
                }
            }
        }
        #endregion
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Add versus update is decided again from the query string, not from any state saved
            // on the page.
            string welderViolationId = Request.Params["WelderViolationId"];          
            Model.Welder_Violation newWelderViolation = new Model.Welder_Violation
            {
                WelderId = this.hdWelderId.Text
            };
            // "null" is treated as the value of the please-select item, so in that case the unit
            // is left unset.
            if (this.drpUnit.SelectedValue != "null")
            {
                newWelderViolation.UnitId = this.drpUnit.SelectedValue;
            }
            // A missing violation type stops the save before anything is written.
            if (drpViolationType.SelectedValue == "null" || string.IsNullOrEmpty(drpViolationType.SelectedValue))
            {
                ShowNotify("违章类型不能为空！", MessageBoxIcon.Warning);
                return;
            }
            newWelderViolation.ViolationDate = BLL.Funs.GetNewDateTime(this.txtViolationDate.Text.Trim());
            newWelderViolation.WelderViolationTypeId = drpViolationType.SelectedValue;
            newWelderViolation.Results = drpResults.SelectedValue;
            newWelderViolation.SpecialNote = this.txtSpecialNote.Text.Trim();
            newWelderViolation.Project = this.txtProject.Text.Trim();
            if (this.drpRecordMan.SelectedValue != "null")
            {
                newWelderViolation.RecordMan = this.drpRecordMan.SelectedValue;
            }
            if (!string.IsNullOrEmpty(welderViolationId))
            {               
                newWelderViolation.WelderViolationId = welderViolationId;
                BLL.WelderViolationService.UpdateWelderViolation(newWelderViolation);
            }
            else
            {               
                // A new record gets a fresh id from SQLHelper.GetNewID for the violation model
                // type.
                newWelderViolation.WelderViolationId = SQLHelper.GetNewID(typeof(Model.Welder_Violation));
                BLL.WelderViolationService.AddWelderViolation(newWelderViolation);
            }
            ShowNotify("保存成功！", MessageBoxIcon.Success);
            // Hides the dialog through a postback reference, so the page that opened it receives a
            // postback after the save.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        protected void drpViolationFlag_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // A flag value of "0" skips the refill and leaves the type and result lists as they
            // were.
            if (drpViolationFlag.SelectedValue != "0")
            {
                // Both dependent lists are rebuilt for the chosen flag, so any earlier type or
                // result choice is reset.
                WelderViolationTypeService.InitWelderViolationTypeDropDownList(this.drpViolationType, this.drpViolationFlag.SelectedValue, true, "-请选择-");

                var results = BLL.DropListService.GetResultsList(this.drpViolationFlag.SelectedValue);
                this.drpResults.DataValueField = "Value";
                this.drpResults.DataTextField = "Text";
                this.drpResults.DataSource = results;
                this.drpResults.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpResults, Resources.Lan.PleaseSelect);
            }
        }
    }
}
