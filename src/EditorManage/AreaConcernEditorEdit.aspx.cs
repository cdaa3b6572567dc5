/*
 * Shows one Area Concern record in a form inside the list page's window and saves it back.
 * Page_Load either loads the record named by areaConcernId or, when that is absent, prepares a new
 * one for the project in eProjectId with a generated SN, today's date and the current user.
 * btnSave_Click builds a fresh Editor_AreaConcern from the form each time and either updates the
 * existing key after an ownership check or inserts it under a new key. On success it closes the
 * window with a postback, which makes the list page rebind its grid.
 */
using System;
using BLL;
using Model;
using System.Linq;
using System.Web.UI;
using System.Collections.Generic;
using System.Data.SqlClient;
using FineUIPro;

namespace FineUIPro.Web.EditorManage
{
    public partial class AreaConcernEditorEdit : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set up only on first load, so a Save postback keeps the values the user typed
            // instead of reloading them.
            if (!IsPostBack)
            {
                // Close hides the hosting window on the client without a postback, so nothing is
                // saved.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // type=2 is what the list page's View action passes; Save is hidden and
                // GetButtonPower is skipped, so no permission can show it again and the form
                // becomes read-only.
                if (Request.Params["type"]== "2")
                {
                    this.btnSave.Hidden = true;
                }
                else
                {
                    // GetButtonPower can only un-hide Save; it runs before the ownership check
                    // further down, so for an existing record that check has the last word.
                    GetButtonPower();
                }
                // Both dropdowns are filled here, before the stored record's values are selected
                // into them below.
                BLL.Sys_UserService.InitUserDropDownList(this.drpCreatedBy,true);
                BLL.ConstService.InitConstIdDropDownList(this.drpCategoryCause, "AreaCencerns-Category", true);
                string areaConcernId = Request.Params["areaConcernId"];
                // A present areaConcernId means an existing record is edited or viewed; without it
                // the page prepares a new record.
                if (areaConcernId!=null)
                {
                    var model = BLL.AreaConcernService.GetAreaConcernById(areaConcernId);
                    if (model != null)
                    {
                        this.txtSN.Text = model.SN;
                        // EntryDate may be null, in which case the date box stays empty; otherwise
                        // it is shown as yyyy-MM-dd.
                        if (model.EntryDate!=null)
                        {
                            this.txtEntryDate.Text= string.Format("{0:yyyy-MM-dd}", model.EntryDate);
                        }
                        if (!string.IsNullOrEmpty(model.CreatedById))
                        {
                            this.drpCreatedBy.SelectedValue = model.CreatedById;
                        }
                        if (!string.IsNullOrEmpty(model.CategoryCauseId))
                        {
                            this.drpCategoryCause.SelectedValue = model.CategoryCauseId;
                        }
                        this.txtRemark.Text = model.Remark;
                        // Only the creator, matched by user name against CreatedByName, or the
                        // user whose id is Const.sysglyUserId may save; anyone else still sees the
                        // record but with Save hidden.
                        if (model.CreatedByName != this.CurrUser.UserName && this.CurrUser.UserId != BLL.Const.sysglyUserId)
                        {
                            this.btnSave.Hidden = true;
                        }
                    }
                }
                else
                {
                    string eProjectId = Request.Params["eProjectId"];
                    if (!string.IsNullOrEmpty(eProjectId))
                    {
                        var eproject = BLL.EProjectService.GeteProjectById(eProjectId);
                        if (eproject!=null)
                        {
                            // The new SN comes from the stored procedure SpGetNewCodeByJobNo3 over
                            // the SN column of dbo.Editor_AreaConcern, prefixed with the project's
                            // job number and a dash, e.g. job number J100 gives the prefix
                            // "J100-". If eProjectId is missing or finds no project, SN stays
                            // empty.
                            this.txtSN.Text = BLL.SQLHelper.RunProcNewId("SpGetNewCodeByJobNo3", "dbo.Editor_AreaConcern", "SN", eproject.ProjectControl_JobNo + "-");
                        }
                    }
                    this.txtEntryDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                    this.drpCreatedBy.SelectedValue = this.CurrUser.UserId;
                }                
            }
        }
        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The same query-string value as on load decides between update and insert.
            string areaConcernId = Request.Params["areaConcernId"];
            Editor_AreaConcern newModel = new Editor_AreaConcern();
            newModel.SN = this.txtSN.Text.Trim(); ;
            newModel.EntryDate = Funs.GetNewDateTime(this.txtEntryDate.Text.Trim());
            // The value "null" is treated as no selection, so both the id and its display text
            // stay unset; when set, the display text is stored next to the id.
            if (this.drpCreatedBy.SelectedValue!="null")
            {
                newModel.CreatedById = this.drpCreatedBy.SelectedValue;
                newModel.CreatedByName= this.drpCreatedBy.SelectedItem.Text;
            }
            if (this.drpCategoryCause.SelectedValue != "null")
            {
                newModel.CategoryCauseId = this.drpCategoryCause.SelectedValue;
                newModel.CategoryCauseName= this.drpCategoryCause.SelectedItem.Text;
            }
            newModel.Remark = this.txtRemark.Text.Trim();
            if (!string.IsNullOrEmpty(areaConcernId))
            {
                var oldModel = BLL.AreaConcernService.GetAreaConcernById(areaConcernId);
                // Ownership is checked again against the stored record at save time; if that
                // record no longer exists, the check is passed and the update still runs.
                if (oldModel != null && oldModel.CreatedByName != this.CurrUser.UserName && this.CurrUser.UserId != BLL.Const.sysglyUserId)
                {
                    this.ShowAlert("该Arae Concern的Created By不是您，不能修改！", MessageBoxIcon.Warning);
                    return;
                }
                newModel.AreaConcernId = areaConcernId;
                BLL.AreaConcernService.UpdateAreaConcern(newModel);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Area Concern Editor information!");
            }
            else
            {
                // A new record is tied to the project from the query string and gets a fresh key
                // from SQLHelper.GetNewID before it is added.
                newModel.EProjectId = Request.Params["eProjectId"];
                areaConcernId = SQLHelper.GetNewID(typeof(Model.Editor_AreaConcern));
                newModel.AreaConcernId = areaConcernId;
                AreaConcernService.AddAreaConcern(newModel);
                Sys_LogService.AddLog(this.CurrUser.UserId, "Add Area Concern Editor information!");
            }
            ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            // Hides the window and posts back the page that opened it; on the list page this fires
            // Window1_Close, which rebinds the grid.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 获取权限按钮
        /// <summary>
        /// 获取权限按钮
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the button names the current user holds for the given menu id; only "Save"
            // is looked at here, and an empty list leaves Save as it is.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "A9FC3DF6-A176-4FED-AA8F-F3BB4144D147");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
            }
        }
        #endregion
    }
}
