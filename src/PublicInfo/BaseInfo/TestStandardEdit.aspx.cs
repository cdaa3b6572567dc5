/*
 * Creates or edits a test standard record in a dialog, choosing the mode by whether the
 * testStandardId request parameter is present. On first load it fills the name and remark from the
 * stored record. On save it checks the user's add or modify permission and rejects a name already
 * used by another record. It then updates or inserts, logs the action with the same mode label,
 * and closes the dialog.
 */
using System;
using System.Linq;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class TestStandardEdit : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.txtTestStandardName.Focus();
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // An absent or empty id means add mode; the save handler reads the same parameter
                // again, so both handlers must agree on it.
                string testStandardId = Request.Params["testStandardId"];
                if (!string.IsNullOrEmpty(testStandardId))
                {
                    Model.Base_TestStandard testStandard = BLL.Base_TestStandardService.GetTestStandardById(testStandardId);
                    // An id with no matching record leaves both fields empty.
                    if (testStandard != null)
                    {
                        this.txtTestStandardName.Text = testStandard.TestStandardName;
                        this.txtRemark.Text = testStandard.Remark;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string testStandardId = Request.Params["testStandardId"];
            // The permission label depends on the mode, "增加" without an id and "修改" with one,
            // matching the label written to the log.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E89298B1-10C7-4265-94E5-BE814B5C324F", string.IsNullOrEmpty(testStandardId) ? "增加" : "修改"))
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
            // The name is compared after trimming; in edit mode the record's own id is excluded,
            // so saving an unchanged name is not reported as a duplicate.
            var qua = BLL.Funs.DB.Base_TestStandard.FirstOrDefault(x => x.TestStandardName == this.txtTestStandardName.Text.Trim() && (testStandardId == null || x.TestStandardId != testStandardId));
            if (qua != null)
            {
                Alert.ShowInTop("检测标准已存在！", MessageBoxIcon.Warning);
            }
            else
            {
                Model.Base_TestStandard newtestStandard = new Model.Base_TestStandard
                {
                    TestStandardName = this.txtTestStandardName.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim(),
                };
                // Both branches store the same trimmed values and differ only in how the id is set
                // and which service call runs.
                if (!string.IsNullOrEmpty(testStandardId))
                {
                    newtestStandard.TestStandardId = testStandardId;
                    BLL.Base_TestStandardService.UpdateTestStandard(newtestStandard);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E89298B1-10C7-4265-94E5-BE814B5C324F", "修改", testStandardId);
                }
                else
                {
                    newtestStandard.TestStandardId = BLL.SQLHelper.GetNewID(typeof(Model.Base_TestStandard));
                    BLL.Base_TestStandardService.AddTestStandard(newtestStandard);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E89298B1-10C7-4265-94E5-BE814B5C324F", "增加", newtestStandard.TestStandardId);
                }
                ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                // Closes the dialog and posts back the page that opened it.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }
    }
}
