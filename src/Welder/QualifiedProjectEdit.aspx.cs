/*
 * Edits or creates one welder qualified-project record in a dialog. On first load the record id
 * and welder id come from the query string and are kept in view state, then the form and the
 * welder's name and code are filled in. SaveData checks the user's button permission. It then
 * updates the row when a record id is known, or inserts one with a new id, and writes a log entry.
 * The click handler then closes the dialog and posts back the page that opened it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using BLL;

namespace FineUIPro.Web.Welder
{
    /// <summary>
    /// 焊工合格项目编辑
    /// </summary>
    public partial class QualifiedProjectEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 主键
        /// </summary>
        public string WelderQualifiedProjectId
        {
            get
            {
                // The cast yields null when the key was never set, which SaveData treats as the
                // add case. Both ids live in view state so they survive the save postback, when
                // Page_Load no longer reads the query string.
                return (string)ViewState["WelderQualifiedProjectId"];
            }
            set
            {
                ViewState["WelderQualifiedProjectId"] = value;
            }
        }

        /// <summary>
        /// 焊工ID
        /// </summary>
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

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // A missing or empty id means a new record; a present id puts both this method and
                // SaveData into edit mode.
                this.WelderQualifiedProjectId = Request.Params["WelderQualifiedProjectId"];
                this.WED_ID = Request.Params["WED_ID"];
                if (!string.IsNullOrEmpty(this.WelderQualifiedProjectId))
                {
                    Model.HJGL_BS_WelderQualifiedProject welder = BLL.HJGL_WelderQualifiedProjectService.GetWelderQualifiedProjectById(this.WelderQualifiedProjectId);
                    if (welder != null)
                    {
                        // In edit mode the stored record's welder id replaces the WED_ID query
                        // value, so the header labels and the saved row follow the record.
                        this.WED_ID = welder.WED_ID;
                        this.txtQualifiedProjectCode.Text = welder.QualifiedProjectCode;
                        if (welder.LimitDate.HasValue)
                        {
                            // Dates are written as yyyy-MM-dd text so the pickers receive a date
                            // with no time part; a null date leaves the picker blank.
                            this.txtLimitDate.Text = string.Format("{0:yyyy-MM-dd}", welder.LimitDate);
                        }
                        this.txtCertificateNo.Text = welder.CertificateNo;
                        if (welder.CheckDate.HasValue)
                        {
                            this.txtCheckDate.Text = string.Format("{0:yyyy-MM-dd}", welder.CheckDate);
                        }
                    }
                }

                // Runs in both modes, after WED_ID may have been replaced by the record's value;
                // the labels stay blank when no welder matches.
                Model.HJGL_BS_Welder welderInfo = BLL.HJGL_PersonManageService.GetWelderByWenId(this.WED_ID);
                if (welderInfo != null)
                {
                    this.lbWedlerName.Text = welderInfo.WED_Name;
                    this.lbWedlerCode.Text = welderInfo.WED_Code;
                }
            }
        }

        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The dialog is closed and its opener posted back after SaveData returns, whichever
            // branch it took, including the no-permission warning.
            this.SaveData();
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            // Saving needs the current user's permission for the 提交 button under this fixed id
            // within the login project; without it nothing is written.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EE32CADB-1F07-4B1A-932E-D62B053295F3", "提交"))
            {
                Model.HJGL_BS_WelderQualifiedProject newWelder = new Model.HJGL_BS_WelderQualifiedProject();
                newWelder.WED_ID = this.WED_ID;
                newWelder.QualifiedProjectCode = this.txtQualifiedProjectCode.Text.Trim();
                newWelder.LimitDate = BLL.Funs.GetNewDateTime(this.txtLimitDate.Text.Trim());
                newWelder.CertificateNo = this.txtCertificateNo.Text.Trim();
                newWelder.CheckDate = BLL.Funs.GetNewDateTime(this.txtCheckDate.Text.Trim());
                if (!string.IsNullOrEmpty(this.WelderQualifiedProjectId)) //编辑数据
                {
                    newWelder.WelderQualifiedProjectId = this.WelderQualifiedProjectId;
                    BLL.HJGL_WelderQualifiedProjectService.UpdateWelderQualifiedProject(newWelder);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_6, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊工合格项目信息");
                }
                else        // 增加数据
                {
                    newWelder.WelderQualifiedProjectId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_BS_WelderQualifiedProject));
                    // Keeping the new id means a second save from this page instance updates the
                    // row just inserted instead of adding another.
                    this.WelderQualifiedProjectId = newWelder.WelderQualifiedProjectId;
                    BLL.HJGL_WelderQualifiedProjectService.AddWelderQualifiedProject(newWelder);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_6, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊工合格项目信息");
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
    }
}
