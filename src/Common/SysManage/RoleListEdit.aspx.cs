/*
 * Add/edit dialog for one role, opened by RoleList. A missing roleId query parameter means a new
 * role; a present one means editing that role. On first load the fields are filled from the stored
 * role, and built-in roles (RoleType "0") get the Save button hidden. btnSave_Click repeats that
 * check on the server, then checks the permission and whether the name is taken, adds or updates
 * the role and logs it. Finally it hides the window with a postback so the parent list can rebind.
 */
using System;
using System.Security.Cryptography;
using System.Web;
using System.Web.Configuration;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Model;

namespace FineUIPro.Web.common.SysManage
{
    public partial class RoleListEdit : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Close hides the window on the client without saving.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string roleId = Request.Params["roleId"];
                if (!string.IsNullOrEmpty(roleId))
                {
                    Model.Sys_Role role = BLL.Sys_RoleService.GetRole(roleId);
                    if (role != null)
                    {
                        this.txtRoleName.Text = role.RoleName;
                        // Only a stored value of true checks the box; anything else leaves it
                        // unchecked.
                        if (role.IsAuditFlow == true)
                        {
                            this.chkIsAuditFlow.Checked = true;
                        }
                        else
                        {
                            this.chkIsAuditFlow.Checked = false;
                        }
                        if (role.IsAPPLeaderRole == true)
                        {
                            this.chkIsAPPLeaderRole.Checked = true;
                        }
                        else
                        {
                            this.chkIsAPPLeaderRole.Checked = false;
                        }
                        this.txtDef.Text = role.Def;
                        //内置项，不允许修改
                        if (role.RoleType == "0")
                        {
                            // Hiding Save only affects the UI; the save handler repeats the
                            // built-in check on the server.
                            this.btnSave.Hidden = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 保存事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EBAD373C-8EB4-49A1-2222-6794FFCAF9B6", "提交"))
            {
                // The roleId comes from the query string again, which stays the same across
                // postbacks of this dialog.
                string roleId = Request.Params["roleId"];
                if (!string.IsNullOrEmpty(roleId))
                {
                    Model.Sys_Role existRole = BLL.Sys_RoleService.GetRole(roleId);
                    //内置项，不允许修改
                    if (existRole != null && existRole.RoleType == "0")
                    {
                        ShowNotify("内置项，不允许修改！", MessageBoxIcon.Warning);
                        return;
                    }
                }
                // The name is checked in trimmed form, the same value that gets stored.
                if (BLL.Sys_RoleService.IsExistRoleName(roleId, this.txtRoleName.Text.Trim()))
                {
                    Alert.ShowInParent("角色名称已存在！");
                    return;
                }
                // Each flag always ends up true or false, never null, before it is passed to the
                // service.
                bool? isAudit = null;
                if (this.chkIsAuditFlow.Checked)
                {
                    isAudit = true;
                }
                else
                {
                    isAudit = false;
                }

                bool? isAPPLeader = null;
                if (this.chkIsAPPLeaderRole.Checked)
                {
                    isAPPLeader = true;
                }
                else
                {
                    isAPPLeader = false;
                }

                if (string.IsNullOrEmpty(roleId))
                {
                    // New roles are stored with type "1", never the built-in "0".
                    BLL.Sys_RoleService.AddRole(this.txtRoleName.Text.Trim(), this.txtDef.Text.Trim(), "1", isAudit, isAPPLeader);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加角色信息");
                }
                else
                {
                    BLL.Sys_RoleService.UpdateRole(roleId, this.txtRoleName.Text.Trim(), this.txtDef.Text.Trim(), isAudit, isAPPLeader);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改角色信息");
                }

                // Hiding with a postback lets RoleList's Window1_Close handler rebind its grid.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
    }
}
