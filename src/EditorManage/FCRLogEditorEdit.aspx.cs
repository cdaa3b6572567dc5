/*
 * Loads one FCR log record into an edit form, or prepares a blank form, and writes the form back
 * as an insert or an update. Page_Load fills every dropdown first and only then selects the stored
 * values, because a value can be selected only once its list is bound. The query string drives the
 * page: FCRLogId chooses edit or add, eProjectId ties new records and the generated FCR number to
 * a project, and view=1 makes the form read-only. Changing the discipline regenerates the FCR
 * number, and a successful save closes the window with a postback so the opening list can refresh.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using FineUIPro.Web.common;
using System.Collections.Generic;

namespace FineUIPro.Web.EditorManage
{
    public partial class FCRLogEditorEdit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All binding and loading happens only on the first request; on postbacks the controls
            // keep their posted values, and reloading here would overwrite what the user typed.
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // In view mode Save stays hidden and the button permission lookup is skipped.
                if (Request.Params["view"] == "1")
                {
                    this.btnSave.Hidden = true;
                }
                else
                {
                    // GetButtonPower can only unhide Save; the initiator check further down may
                    // hide it again for an existing record.
                    this.GetButtonPower();
                }
                // 绑定下拉框
                BLL.ConstService.InitConstIdDropDownList(drpDiscipline, "FCRLog-Discipline", true);
                BLL.ConstService.InitConstIdDropDownList(drpCategory, "FCRLog-Category", true);
                BLL.ConstService.InitConstIdDropDownList(drpCDI, "PM-CDI", true);
                // The user list is bound here so that the stored initiator, or the current user
                // for a new record, can be selected in it below.
                BLL.Sys_UserService.InitUserDropDownList(this.drpInitiator, true);

                // 绑定下拉框
                this.drpCostYorN.DataTextField = "ConstText";
                this.drpCostYorN.DataValueField = "ConstValue";
                this.drpCostYorN.DataSource = BLL.ConstValue.drpConstItemList("YesOrNo");
                this.drpCostYorN.DataBind();
                Funs.FineUIPleaseSelect(this.drpCostYorN);

                this.drpSchYorN.DataTextField = "ConstText";
                this.drpSchYorN.DataValueField = "ConstValue";
                this.drpSchYorN.DataSource = BLL.ConstValue.drpConstItemList("YesOrNo");
                this.drpSchYorN.DataBind();
                Funs.FineUIPleaseSelect(this.drpSchYorN);

                // A non-empty FCRLogId means an existing record is being edited; without it the
                // form is for a new record.
                string batchId = Request.Params["FCRLogId"];
                if (!string.IsNullOrEmpty(batchId))
                {
                    Model.Editor_FCRLog batch = BLL.FCRLogService.GetFCRLogById(batchId);
                    // If no record matches the id the form stays blank, yet Save still takes the
                    // update path because the id is present.
                    if (batch != null)
                    {
                        this.txtFCRNo.Text = batch.FCRNo;
                        // Optional ids are selected only when present, so a record without a
                        // discipline, category or CDI leaves that list on its default entry.
                        if (!string.IsNullOrEmpty(batch.DisciplineId))
                        {
                            this.drpDiscipline.SelectedValue = batch.DisciplineId;
                        }
                        if (!string.IsNullOrEmpty(batch.CategoryId))
                        {
                            this.drpCategory.SelectedValue = batch.CategoryId;
                        }
                        this.drpInitiator.SelectedValue = batch.Initiator;
                        this.drpDesignReason.SelectedValue = batch.DesignReason;
                        if (!string.IsNullOrEmpty(batch.CDIId))
                        {
                            this.drpCDI.SelectedValue = batch.CDIId;
                        }
                        if (batch.TDCRecDate != null)
                        {
                            // Nullable dates are shown as year-month-day text, which the save
                            // handler parses back; a null date leaves its box empty.
                            this.txtTDCRecDate.Text = string.Format("{0:yyyy-MM-dd}", batch.TDCRecDate);
                        }
                        if (batch.FCRIssueDate != null)
                        {
                            this.txtFCRIssueDate.Text = string.Format("{0:yyyy-MM-dd}", batch.FCRIssueDate);
                        }
                        if (batch.ConReturnDate != null)
                        {
                            this.txtConReturnDate.Text = string.Format("{0:yyyy-MM-dd}", batch.ConReturnDate);
                        }
                        this.drpCostYorN.SelectedValue = batch.CostYorN;
                        if (batch.CostCNY != null)
                        {
                            this.txtCost.Text = batch.CostCNY.ToString();
                        }
                        this.drpSchYorN.SelectedValue = batch.SchYorN;
                        if (batch.SchDays != null)
                        {
                            this.txtSchDay.Text = batch.SchDays.ToString();
                        }
                        // Save is hidden for an existing record unless the current user is its
                        // initiator, holds the fixed role id, or is the sysglyUserId account. This
                        // runs after GetButtonPower, so it overrides a Save granted there.
                        // btnSave_Click checks the same three-way rule again.
                        if (CurrUser.UserId != this.drpInitiator.SelectedValue && CurrUser.RoleId != "56f738a9-afeb-4639-8c51-6981d17e6cb3" && CurrUser.UserId != BLL.Const.sysglyUserId)
                        {
                            this.btnSave.Hidden = true;
                        }
                        this.txtRemark.Text = batch.Remark;
                    }
                }
                else
                {
                    // A new record defaults its initiator to the current user.
                    this.drpInitiator.SelectedValue = CurrUser.UserId;
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Discipline is the only required field. Both the literal "null" value and an empty
            // selection count as nothing chosen, and the FCR number is also built from this
            // choice.
            if (this.drpDiscipline.SelectedValue == "null" || String.IsNullOrEmpty(this.drpDiscipline.SelectedValue))
            {
                ShowAlert("Please select Discipline!", MessageBoxIcon.Warning);
                return;
            }
            string batchId = Request.Params["FCRLogId"];
            // A fresh entity is built from the form on every save, so the object passed to
            // UpdateFCRLog carries every field as it is currently shown on the form.
            Model.Editor_FCRLog batch = new Model.Editor_FCRLog();
            batch.FCRNo = this.txtFCRNo.Text.Trim();
            // Each dropdown stores both its id and its display text; a "null" selection leaves
            // both properties unset.
            if (this.drpDiscipline.SelectedValue != "null")
            {
                batch.DisciplineId = drpDiscipline.SelectedValue;
                batch.DisciplineName = this.drpDiscipline.SelectedItem.Text.Trim();
            }
            if (this.drpCategory.SelectedValue != "null")
            {
                batch.CategoryId = this.drpCategory.SelectedValue;
                batch.CategoryName = this.drpCategory.SelectedItem.Text.Trim();
            }
            if (this.drpInitiator.SelectedValue != "null")
            {
                batch.Initiator = this.drpInitiator.SelectedValue;
                batch.InitiatorName = this.drpInitiator.SelectedItem.Text;
            }
            batch.DesignReason = this.drpDesignReason.SelectedValue;
            if (this.drpCDI.SelectedValue != "null")
            {
                batch.CDIId = this.drpCDI.SelectedValue;
                batch.CDIName = this.drpCDI.SelectedItem.Text.Trim();
            }
            batch.TDCRecDate = Funs.GetNewDateTime(this.txtTDCRecDate.Text.Trim());
            batch.FCRIssueDate = Funs.GetNewDateTime(this.txtFCRIssueDate.Text.Trim());
            batch.ConReturnDate = Funs.GetNewDateTime(this.txtConReturnDate.Text.Trim());
            if (this.drpCostYorN.SelectedValue != "null")
            {
                batch.CostYorN = this.drpCostYorN.SelectedValue;
            }
            batch.CostCNY = Funs.GetNewDecimal(this.txtCost.Text.Trim());
            if (this.drpSchYorN.SelectedValue != "null")
            {
                batch.SchYorN = this.drpSchYorN.SelectedValue;
            }
            batch.SchDays = Funs.GetNewDecimal(this.txtSchDay.Text.Trim());
            batch.Remark = this.txtRemark.Text.Trim();

            // An id in the query string selects update; otherwise a new record is created under
            // the project named by eProjectId.
            if (!string.IsNullOrEmpty(batchId))
            {
                Model.Editor_FCRLog oldBatch = BLL.FCRLogService.GetFCRLogById(batchId);
                // The permission rule from Page_Load is enforced again against the stored
                // initiator. If the stored record is not found, the check is skipped and the
                // update still runs.
                if (oldBatch != null && CurrUser.UserId != oldBatch.Initiator && CurrUser.RoleId != "56f738a9-afeb-4639-8c51-6981d17e6cb3" && CurrUser.UserId != BLL.Const.sysglyUserId)
                {
                    ShowAlert("You do not have permission to modify this record!", MessageBoxIcon.Warning);
                    return;
                }
                batch.FCRLogId = batchId;
                BLL.FCRLogService.UpdateFCRLog(batch);
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Modify FCR Log Editor information!");
                ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            }
            else
            {
                batch.EProjectId = Request.Params["eProjectId"];
                // The new record's key comes from SQLHelper.GetNewID before AddFCRLog is called.
                batchId = SQLHelper.GetNewID(typeof(Model.Editor_FCRLog));
                batch.FCRLogId = batchId;
                BLL.FCRLogService.AddFCRLog(batch);
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Add FCR Log Editor information!");
                ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            }
            // Hides this window with a postback to the page that opened it; in FCRLogEditorList,
            // Window1_Close then rebinds the grid.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
        /// <summary>
        /// DropDownList变更事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpDiscipline_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Regenerates the FCR number from the project job number and the chosen discipline;
            // choosing the "null" entry clears it.
            if (this.drpDiscipline.SelectedValue != "null")
            {
                string jobNO = string.Empty;
                string eProjectId = Request.Params["eProjectId"];
                // The list page's edit link passes only FCRLogId, so in that case the project is
                // taken from the stored record instead.
                if (string.IsNullOrEmpty(eProjectId) && !string.IsNullOrEmpty(Request.Params["FCRLogId"]))
                {
                    Model.Editor_FCRLog log = BLL.FCRLogService.GetFCRLogById(Request.Params["FCRLogId"]);
                    if (log != null)
                    {
                        eProjectId = log.EProjectId;
                    }
                }
                Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(eProjectId);
                if (eProject != null)
                {
                    // If no project is found, the job number stays empty and the prefix starts
                    // with the dash.
                    jobNO = eProject.ProjectControl_JobNo;
                }
                string discipline = this.drpDiscipline.SelectedItem.Text;
                // The discipline code is the item text before its first underscore. For example,
                // "ME_Mechanical" gives "ME", and with job number "J100" the prefix becomes
                // "J100-FCR-ME-".
                string disciNo = discipline.Substring(0, discipline.IndexOf('_'));
                string codeCommon = jobNO + "-FCR-" + disciNo + "-";
                // The prefix, table and column go to the stored procedure, and its returned code
                // replaces whatever FCR number was typed.
                this.txtFCRNo.Text = SQLHelper.RunProcNewId("SpGetNewCodeByJobNo3", "dbo.Editor_FCRLog", "FCRNo", codeCommon);
            }
            else
            {
                this.txtFCRNo.Text = string.Empty;
            }
        }

        #region 按钮权限
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the button names granted to the current user for the menu id that
            // FCRLogEditorList also uses. Only a "Save" entry matters here, and an empty list
            // changes nothing.
            List<string> buttonList = CommonService.GetAllButtonList(CurrUser.UserId, "BAFC1DBF-CA33-43A8-8338-AB3510B77BCB");
            if (buttonList.Count() > 0)
            {
                //保存权限
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
            }
        }
        #endregion
    }
}
