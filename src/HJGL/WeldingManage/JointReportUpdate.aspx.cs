/*
 * Edits one weld joint's root-pass welder, cap welder, welding position and welding date; the
 * joint is chosen by the JOT_ID query parameter. First load fills the position list. When an ID is
 * given, it also fills both welder lists from the joint's project and preselects the stored
 * values, with the welding date falling back to the joint's daily report date. Save reloads the
 * joint by the same parameter and checks each drop-down in turn against the value "null". It then
 * writes all four fields with one SubmitChanges, logs the change and closes the window with a
 * postback.
 */
using System;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class JointReportUpdate : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // btnSave_Click reads the same parameter again, so the window must be opened with
                // JOT_ID for both load and save to reach the same joint.
                string jotId = Request.Params["JOT_ID"];
                this.drpLocation.DataTextField = "Text";
                this.drpLocation.DataValueField = "Value";
                this.drpLocation.DataSource = BLL.DropListService.HJGL_JOT_LocationItem();
                this.drpLocation.DataBind();
                if (!string.IsNullOrEmpty(jotId))
                {
                    Model.HJGL_PW_JointInfo jot = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(jotId);
                    // The report is found through the joint's DReportID and is used only for the
                    // date fallback below.
                    Model.HJGL_BO_WeldReportMain report = BLL.HJGL_WeldReportService.GetWeldReportByDReportID(jot.DReportID);
                    this.drpCellWelder.DataTextField = "Text";
                    this.drpCellWelder.DataValueField = "Value";
                    // Both welder lists come from the joint's own project, not the login project,
                    // so the welders stored on the joint are among the choices.
                    this.drpCellWelder.DataSource = BLL.HJGL_PersonManageService.GetProjectWelderList(jot.ProjectId);
                    this.drpCellWelder.DataBind();
                    BLL.Funs.FineUIPleaseSelect(drpCellWelder);
                    this.drpFloorWelder.DataTextField = "Text";
                    this.drpFloorWelder.DataValueField = "Value";
                    this.drpFloorWelder.DataSource = BLL.HJGL_PersonManageService.GetProjectWelderList(jot.ProjectId);
                    this.drpFloorWelder.DataBind();
                    BLL.Funs.FineUIPleaseSelect(drpFloorWelder);
                    this.drpFloorWelder.SelectedValue = jot.JOT_FloorWelder;
                    this.drpCellWelder.SelectedValue = jot.JOT_CellWelder;
                    if(!string.IsNullOrEmpty(jot.JOT_Location))
                    {
                        this.drpLocation.SelectedValue = jot.JOT_Location;
                    }
                    // The joint's own welding date comes first. If it has none, the daily report's
                    // weld date is shown when that report exists; otherwise the picker stays
                    // empty.
                    if (jot.Jot_WeldingDate != null)
                    {
                        this.txtWeldingDate.Text = jot.Jot_WeldingDate.Value.ToString();
                    }
                    else
                    {
                        if (report != null)
                        {
                            this.txtWeldingDate.Text = report.JOT_WeldDate.ToString();
                        }
                    }
                }
            }
        }
        #endregion

        #region 打底焊工切换
        /// <summary>
        /// 打底焊工切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpFloorWelder_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a root-pass welder also sets the cap welder to the same person, and the
            // user can then change it. The value "null", meaning no choice, leaves the cap welder
            // as it was.
            if (this.drpFloorWelder.SelectedValue != "null")
            {
                this.drpCellWelder.SelectedValue = this.drpFloorWelder.SelectedValue;
            }

        }
        #endregion

        #region 保存按钮
        /// <summary>
        ///  保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string jotId = Request.Params["JOT_ID"];
            var jot = BLL.Funs.DB.HJGL_PW_JointInfo.FirstOrDefault(x => x.JOT_ID == jotId);
            // Checks run in the order root-pass welder, cap welder, position. The first one left
            // at "null" shows a warning and returns before SubmitChanges is called.
            if (this.drpFloorWelder.SelectedValue != "null")
            {
                jot.JOT_FloorWelder = drpFloorWelder.SelectedValue;
            }
            else
            {
                Alert.ShowInTop("请选择打底焊工！", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpCellWelder.SelectedValue != "null")
            {
                jot.JOT_CellWelder = drpCellWelder.SelectedValue;
            }
            else
            {
                Alert.ShowInTop("请选择盖面焊工！", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpLocation.SelectedValue != "null")
            {
                jot.JOT_Location = this.drpLocation.SelectedValue;
            }
            else
            {
                Alert.ShowInTop("请选择焊接位置！", MessageBoxIcon.Warning);
                return;
            }
            jot.Jot_WeldingDate = Convert.ToDateTime(this.txtWeldingDate.Text.Trim());
            // One SubmitChanges writes the welders, position and date of the joint together. The
            // log entry and the closing script follow only after it.
            BLL.Funs.DB.SubmitChanges();
            BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "更新日报信息！");
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            Alert.ShowInTop("日报信息更新成功！", MessageBoxIcon.Success);
        }
        #endregion
    }
}
