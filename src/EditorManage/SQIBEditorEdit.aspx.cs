/*
 * Edits three inspection dates of the one project named by the EProjectId request parameter. On
 * first load the date pickers are filled as yyyy-MM-dd and capped at today, and Save is hidden for
 * view=1 or otherwise left to the user's permissions. Save compares each picker with the stored
 * value to build a change log, writes the new dates and modify stamp, records the log, and updates
 * the project. It then closes the dialog with a postback to its parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FineUIPro;
using System.Data.SqlClient;
using Model;
using BLL;

namespace FineUIPro.Web.EditorManage
{
    public partial class SQIBEditorEdit : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // GetButtonPower only ever shows Save and never hides it, so without the Save
                // permission the button keeps its markup state.
                if (Request.Params["view"] == "1")
                {
                    this.btnSave.Hidden = true;
                }
                else
                {
                    this.GetButtonPower();
                }

                // The close button hides the dialog on the client without a postback.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string eprojctId = Request.Params["EProjectId"];
                if (!string.IsNullOrEmpty(eprojctId))
                {
                    Editor_EProject project = EProjectService.GeteProjectById(eprojctId);
                    if (project != null)
                    {
                        // A stored null shows as an empty picker.
                        this.txtSQIB_PressureVessel.Text = project.SQIB_PressureVessel == null ? "" : Convert.ToDateTime(project.SQIB_PressureVessel).ToString("yyyy-MM-dd");
                        this.txtSQIB_PressurePiping.Text = project.SQIB_PressurePiping == null ? "" : Convert.ToDateTime(project.SQIB_PressurePiping).ToString("yyyy-MM-dd");
                        this.txtSQIB_SQIB.Text = project.SQIB_SQIB == null ? "" : Convert.ToDateTime(project.SQIB_SQIB).ToString("yyyy-MM-dd");
                    }
                }
                // Capping the pickers at the current time keeps future dates from being chosen.
                this.txtSQIB_PressureVessel.MaxDate = DateTime.Now;
                this.txtSQIB_PressurePiping.MaxDate = DateTime.Now;
                this.txtSQIB_SQIB.MaxDate = DateTime.Now;
            }
        }
        #endregion

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string log = string.Empty;            
            string eprojctId = Request.Params["EProjectId"];
            if (!string.IsNullOrEmpty(eprojctId))
            {
                Editor_EProject project = EProjectService.GeteProjectById(eprojctId);
                if (project != null)
                {
                    log = project.ProjectControl_JobNo + "_SQIB：";
                    // The log starts with the job number and "_SQIB：", then adds an old-to-new
                    // fragment for each changed date, with an empty old value when the stored date
                    // is null. "操作成功！" is appended even when nothing changed.
                    if (project.SQIB_PressureVessel != Funs.GetNewDateTime(this.txtSQIB_PressureVessel.Text.Trim()))
                    {
                        log += "Pressure Vessel 由" + (project.SQIB_PressureVessel == null ? "" : string.Format("{0:yyyy-MM-dd}", project.SQIB_PressureVessel)) + "修改为" + txtSQIB_PressureVessel.Text.Trim()+"，";
                    }

                    if (project.SQIB_PressurePiping != Funs.GetNewDateTime(this.txtSQIB_PressurePiping.Text.Trim()))
                    {
                        log += "Pressure Piping 由" + (project.SQIB_PressurePiping == null ? "" : string.Format("{0:yyyy-MM-dd}", project.SQIB_PressurePiping)) + "修改为" + txtSQIB_PressurePiping.Text.Trim() + "，";
                    }

                    if (project.SQIB_SQIB != Funs.GetNewDateTime(this.txtSQIB_SQIB.Text.Trim()))
                    {
                        log += "QIB 由" + (project.SQIB_SQIB == null ? "" : string.Format("{0:yyyy-MM-dd}", project.SQIB_SQIB)) + "修改为" + txtSQIB_SQIB.Text.Trim() + "，";
                    }
                    log += "操作成功！";
                    project.EProjectId = eprojctId;
                    project.SQIB_PressureVessel = Funs.GetNewDateTime(this.txtSQIB_PressureVessel.Text.Trim());
                    project.SQIB_PressurePiping = Funs.GetNewDateTime(this.txtSQIB_PressurePiping.Text.Trim());
                    project.SQIB_SQIB = Funs.GetNewDateTime(this.txtSQIB_SQIB.Text.Trim());
                    project.ModifyDate = DateTime.Now;
                    project.ModifyPerson = this.CurrUser.UserId;
                    // The log entry is added before UpdateProject runs.
                    Sys_LogService.AddLog(CurrUser.UserId, log);
                    EProjectService.UpdateProject(project, "SQIB");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
            }
            // This runs whether or not a project was found, so the dialog always closes and the
            // parent page always posts back.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 获取权限按钮
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the current user's button permissions under a fixed identifier. Save is
            // shown only when the list contains "Save".
            List<string> buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "F1CBF2DD-D977-4C82-966B-643570773C5D");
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
