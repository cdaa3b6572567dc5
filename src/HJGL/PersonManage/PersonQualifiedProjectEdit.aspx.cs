/*
 * Edits one qualified project of a welder, its qualification code and limit date, in a dialog
 * window. On first load it reads WelderQualifiedProjectId and WED_ID from the query. An existing
 * record replaces WED_ID with its own welder and fills the boxes, and the welder's name and code
 * are shown either way. Saving checks the user's 提交 right, then updates the record when an id is
 * known or adds one with a new id, logs the change and closes the window. Both ids live in
 * ViewState so they survive the postback of 保存.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.HJGL.PersonManage
{
    public partial class PersonQualifiedProjectEdit : PageBase
    {
        #region 定义项
        public string WelderQualifiedProjectId
        {
            get
            {
                return (string)ViewState["WelderQualifiedProjectId"];
            }
            set
            {
                ViewState["WelderQualifiedProjectId"] = value;
            }
        }
         public string WED_ID
        {
            get
            {
                return (string)ViewState["WED_ID"];
            }
            set
            {
                ViewState["WED_ID"] = value;
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 初始加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.WelderQualifiedProjectId = Request.Params["WelderQualifiedProjectId"];              
                this.WED_ID = Request.Params["WED_ID"];
                // With no record id the window opens empty for a new record of the welder given by
                // WED_ID.
                if (!string.IsNullOrEmpty(this.WelderQualifiedProjectId))
                {
                    Model.HJGL_BS_WelderQualifiedProject welderQualifiedProject = BLL.HJGL_WelderQualifiedProjectService.GetWelderQualifiedProjectById(this.WelderQualifiedProjectId);
                    if (welderQualifiedProject != null)
                    {
                        // The record's own welder takes precedence over the WED_ID of the query,
                        // so the labels and the saved record name the welder the record belongs
                        // to.
                        this.WED_ID = welderQualifiedProject.WED_ID;
                        this.txtQualifiedProjectCode.Text = welderQualifiedProject.QualifiedProjectCode;
                        // A record without a limit date leaves the date box empty.
                        if (welderQualifiedProject.LimitDate != null)
                        {
                            this.txtLimitDate.Text = string.Format("{0:yyyy-MM-dd}", welderQualifiedProject.LimitDate);
                        }
                    }
                }

                // When no welder is found, the two labels keep their default text.
                Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(this.WED_ID);
                if (welder != null)
                {
                    this.lbWedlerName.Text = welder.WED_Name;
                    this.lbWedlerCode.Text = welder.WED_Code;
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.SaveData();           
        }

        /// <summary>
        /// 保存方法
        /// </summary>
        private void SaveData()
        {
            // The right is checked against the fixed menu id given here and the 提交 button, not
            // against the menu of this page as GetButtonPower does.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "提交"))
            {
                // A full new object is built from the boxes on every save, for update and add
                // alike; the limit date text goes through GetNewDateTime.
                Model.HJGL_BS_WelderQualifiedProject welderQualifiedProject = new Model.HJGL_BS_WelderQualifiedProject
                {
                    WED_ID = this.WED_ID,
                    QualifiedProjectCode = this.txtQualifiedProjectCode.Text.Trim(),
                    LimitDate = BLL.Funs.GetNewDateTime(this.txtLimitDate.Text.Trim())
                };
                if (!string.IsNullOrEmpty(this.WelderQualifiedProjectId))
                {
                    welderQualifiedProject.WelderQualifiedProjectId = this.WelderQualifiedProjectId;
                    BLL.HJGL_WelderQualifiedProjectService.UpdateWelderQualifiedProject(welderQualifiedProject);
                    BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊工合格项目信息");
                }
                else
                {
                    welderQualifiedProject.WelderQualifiedProjectId = SQLHelper.GetNewID(typeof(Model.HJGL_BS_WelderQualifiedProject));
                    // Keeping the new id in ViewState makes a second 保存 in the same window update
                    // this record instead of adding another.
                    this.WelderQualifiedProjectId = welderQualifiedProject.WelderQualifiedProjectId;
                    BLL.HJGL_WelderQualifiedProjectService.AddWelderQualifiedProject(welderQualifiedProject);
                    BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊工合格项目信息");
                }
                // Closing with a postback lets the page beneath refresh its list.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion
    }
}
