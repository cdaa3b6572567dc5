/*
 * Edits one component record in a FineUI dialog. On first load it reads ComponentsId from the
 * request and, if a matching record exists, fills the code, name and remark boxes. On save it
 * checks the user's add or modify permission, rejects a duplicate code, then either updates the
 * record under the same id or inserts one under a newly generated id. Both paths log the action
 * under the same identifier string used in the permission check, then show a success notice and
 * close the dialog.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class ComponentsEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading values only on the first request keeps a postback from overwriting what the
            // user has typed.
            if (!IsPostBack)
            {
                this.txtComponentsCode.Focus();
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string componentsId = Request.Params["ComponentsId"];
                // A missing or empty id means add mode and leaves the boxes blank; an id with no
                // matching record also leaves them blank.
                if (!string.IsNullOrEmpty(componentsId))
                {
                    Model.Base_Components components = BLL.Base_ComponentsService.GetComponentsByComponentsId(componentsId);
                    if (components != null)
                    {
                        this.txtComponentsCode.Text = components.ComponentsCode;
                        this.txtComponentsName.Text = components.ComponentsName;
                        this.txtRemark.Text = components.Remark;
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
            // The id is read from the request again rather than kept in page state; its presence
            // picks both the permission action checked here and the update-or-insert branch below.
            string componentsId = Request.Params["ComponentsId"];
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0009", string.IsNullOrEmpty(componentsId) ? "增加" : "修改"))
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
            // The trimmed code is checked together with the current id, which is empty when
            // adding; a match stops the save before anything is written.
            if (BLL.Base_ComponentsService.IsExistComponentsCode(this.txtComponentsCode.Text.Trim(), componentsId))
            {
                Alert.ShowInTop("组件代号已存在！", MessageBoxIcon.Warning);
                return;
            }
            Model.Base_Components newComponents = new Model.Base_Components
            {
                ComponentsCode = this.txtComponentsCode.Text.Trim(),
                ComponentsName = this.txtComponentsName.Text.Trim(),
                Remark = this.txtRemark.Text.Trim(),
            };
            if (!string.IsNullOrEmpty(componentsId))
            {
                newComponents.ComponentsId = componentsId;
                BLL.Base_ComponentsService.UpdateComponents(newComponents);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0009", "修改", componentsId);
            }
            else
            {
                // The id is generated before the insert so the log call below can record it.
                newComponents.ComponentsId = BLL.SQLHelper.GetNewID(typeof(Model.Base_Components));
                BLL.Base_ComponentsService.AddComponents(newComponents);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0009", "增加", newComponents.ComponentsId);
            }
            ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            // FineUI's hide-postback reference closes this dialog and posts back the page that
            // opened it.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
