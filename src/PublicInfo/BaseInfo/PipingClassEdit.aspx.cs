/*
 * Backs a pop-up form that adds or edits one piping-class record, selected by PipingClassId in the
 * request. On first load the code, name, PNO and remark of an existing record are shown for
 * editing. Saving checks the user's button permission, rejects a code already in use, builds the
 * record from trimmed input and either updates the existing row or inserts one under a new id,
 * logging the action in both cases.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class PipingClassEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are filled only on the first request so a postback keeps the user's edits.
            if (!IsPostBack)
            {
                this.txtPipingClassCode.Focus();
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string pipingClassId = Request.Params["PipingClassId"];
                // A missing or unknown id leaves every box empty, which is the add form.
                if (!string.IsNullOrEmpty(pipingClassId))
                {
                    Model.Base_PipingClass pipingClass = BLL.Base_PipingClassService.GetPipingClassByPipingClassId(pipingClassId);
                    if (pipingClass != null)
                    {
                        this.txtPipingClassCode.Text = pipingClass.PipingClassCode;
                        this.txtPipingClassName.Text = pipingClass.PipingClassName;
                        // PNO is shown as plain text and saved trimmed, with no check of its own.
                        this.txtPNO.Text = pipingClass.PNO;
                        this.txtRemark.Text = pipingClass.Remark;
                    }
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // No state survives from the first load, so the id comes from the request again; empty
            // means add.
            string pipingClassId = Request.Params["PipingClassId"];
            // The permission action follows the same empty-id test as the save branch below, and a
            // refusal returns before anything is saved.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-1234-VC6D-865CE48F0005", string.IsNullOrEmpty(pipingClassId) ? "增加" : "修改"))
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
            // The trimmed code is both checked and stored, so leading or trailing spaces cannot
            // end up in the saved code.
            if (BLL.Base_PipingClassService.IsExistPipingClassCode(this.txtPipingClassCode.Text.Trim(), pipingClassId))
            {
                Alert.ShowInTop("管道等级代号已存在！", MessageBoxIcon.Warning);
                return;
            }
            Model.Base_PipingClass newPipingClass = new Model.Base_PipingClass
            {
                PipingClassCode = this.txtPipingClassCode.Text.Trim(),
                PipingClassName = this.txtPipingClassName.Text.Trim(),
                PNO = this.txtPNO.Text.Trim(),
                Remark = this.txtRemark.Text.Trim(),
            };
            // The edit path reuses the request id for the update and the log; the add path must
            // assign its generated id first, since the insert and the log both read it.
            if (!string.IsNullOrEmpty(pipingClassId))
            {
                newPipingClass.PipingClassId = pipingClassId;
                BLL.Base_PipingClassService.UpdatePipingClass(newPipingClass);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-1234-VC6D-865CE48F0005", "修改", pipingClassId);
            }
            else
            {
                newPipingClass.PipingClassId = BLL.SQLHelper.GetNewID(typeof(Model.Base_PipingClass));
                BLL.Base_PipingClassService.AddPipingClass(newPipingClass);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-1234-VC6D-865CE48F0005", "增加", newPipingClass.PipingClassId);
            }
            ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            // Hiding with a postback, unlike the Close button, lets the opening page respond to
            // the completed save.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
