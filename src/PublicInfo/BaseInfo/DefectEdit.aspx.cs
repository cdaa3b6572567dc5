/*
 * Backs a pop-up form that adds or edits one defect record; the presence of DefectId in the
 * request decides which. On first load an existing record's two names are copied into the text
 * boxes. On save the handler checks the user's button permission, rejects a duplicate name, then
 * updates or inserts the record and writes a log entry, in that order.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class DefectEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling the boxes only on the first request keeps a postback from overwriting what
            // the user typed with stored values.
            if (!IsPostBack)
            {
                this.txtDefectName.Focus();
                // The Close button hides the window on the client without a postback, so nothing
                // is saved.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string defectId = Request.Params["DefectId"];
                if (!string.IsNullOrEmpty(defectId))
                {
                    Model.Base_Defect defect = BLL.Base_DefectService.GetDefectByDefectId(defectId);
                    // An id with no matching record leaves the boxes empty, as for a new defect.
                    if (defect != null)
                    {
                        this.txtDefectName.Text = defect.DefectName;
                        this.txtDefectEngName.Text = defect.DefectEngName;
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
            // The id is read from the request again because nothing from the first load is kept;
            // empty means add, and this one test picks the permission word, the branch and the
            // logged action.
            string defectId = Request.Params["DefectId"];
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D68AE881-7472-4C48-953D-E13C46D6E2A4", string.IsNullOrEmpty(defectId) ? "增加" : "编辑"))
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
            // The trimmed name is what gets checked and what gets saved, so surrounding spaces
            // never reach the store.
            if (BLL.Base_DefectService.IsExistDefectName(this.txtDefectName.Text.Trim(), defectId))
            {
                Alert.ShowInTop("缺陷名称已存在！", MessageBoxIcon.Warning);
                return;
            }
            Model.Base_Defect newDefect = new Model.Base_Defect
            {
                DefectName = this.txtDefectName.Text.Trim(),
                DefectEngName = this.txtDefectEngName.Text.Trim(),
            };
            if (!string.IsNullOrEmpty(defectId))
            {
                newDefect.DefectId = defectId;
                BLL.Base_DefectService.UpdateDefect(newDefect);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D68AE881-7472-4C48-953D-E13C46D6E2A4", "修改", defectId);
            }
            else
            {
                newDefect.DefectId = BLL.SQLHelper.GetNewID(typeof(Model.Base_Defect));
                BLL.Base_DefectService.AddDefect(newDefect);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D68AE881-7472-4C48-953D-E13C46D6E2A4", "增加", newDefect.DefectId);
            }
            ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            // Hiding with a postback, unlike the Close button, lets the opening page respond once
            // the save has finished.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
