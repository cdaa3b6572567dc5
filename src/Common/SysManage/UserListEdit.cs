/*
 * Shows a dialog for adding or editing a system user. On the first request, Page_Load binds the
 * role, unit, department and system lists, then selects the current user's unit and loads the user
 * named by the userId query value, if any. btnSave_Click checks the unit choice and the uniqueness
 * of the account and name. It then builds a Sys_User and either adds it with a generated id and
 * initial password or updates it. For one specific role, it also creates or updates a
 * Weld_Storeman row tied to the user. The other handlers help fill the form: a role change
 * suggests the next numeric user code, and a photo upload sets the image URL that is saved as
 * SignatureUrl.
 */
namespace FineUIPro.Web.common.SysManage
{
    using BLL;
    using FineUIPro;
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Web.UI.HtmlControls;

    public class UserListEdit : PageBase
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtUserName;
        protected global::FineUIPro.TextBox txtAccount;
        protected global::FineUIPro.DropDownList drpRole;
        protected global::FineUIPro.TextBox txtUserCode;
        protected global::FineUIPro.DropDownList drpUnit;
        protected global::FineUIPro.DropDownList drpDepart;
        protected global::FineUIPro.TextBox txtEmail;
        protected global::FineUIPro.TextBox txtEmailPassword;
        protected global::FineUIPro.TextBox txtPhone;
        protected global::FineUIPro.CheckBox cbIsPost;
        protected global::FineUIPro.DropDownBox DropDownBox1;
        protected global::FineUIPro.SimpleForm SimpleForm2;
        protected global::FineUIPro.Label Label1;
        protected global::FineUIPro.CheckBoxList RadioButtonList1;
        protected global::FineUIPro.FileUpload filePhoto;
        protected global::FineUIPro.Image imgPhoto;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;

        /// <summary>
        /// Hides the hosting window and posts back its parent so it can rebind.
        /// </summary>
        protected void btnClose_Click(object sender, EventArgs e)
        {
            PageContext.RegisterStartupScript(this.ActiveWindow.GetHidePostBackReference());
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Permission check for the "提交" button on this page's menu id; without it, only a
            // notice is shown.
            if (BLL.CommonService.GetAllButtonPowerList(base.CurrUser.LoginProjectId, base.CurrUser.UserId, "E6F0167E-B0FD-4A32-2222-25FB9E0FDC4E", "提交"))
            {
                // userId is read from the request on each postback; empty means add mode.
                string userId = this.Request.Params["userId"];
                // Both the literal "null" and an empty value count as no unit chosen, which blocks
                // saving.
                if ((this.drpUnit.SelectedValue == "null") || string.IsNullOrEmpty(this.drpUnit.SelectedValue))
                {
                    Alert.ShowInParent("请选择所属单位！");
                }
                else if (Sys_UserService.IsExistUserAccount(userId, this.txtAccount.Text.Trim()))
                {
                    Alert.ShowInParent("用户账号已存在！");
                }
                else if (Sys_UserService.IsExistUserName(userId, this.txtUserName.Text.Trim(), this.drpUnit.SelectedValue))
                {
                    Alert.ShowInParent("该单位用户已存在！");
                }
                else
                {
                    Sys_User user = new Sys_User();
                    user.UserCode = this.txtUserCode.Text.Trim();
                    user.UserName = this.txtUserName.Text.Trim();
                    user.Account = this.txtAccount.Text.Trim();
                    // Any dropdown still on "null" leaves its field unset.
                    if (this.drpUnit.SelectedValue != "null")
                    {
                        user.UnitId = this.drpUnit.SelectedValue;
                    }
                    if (this.drpDepart.SelectedValue != "null")
                    {
                        user.DepartId = this.drpDepart.SelectedValue;
                    }
                    if (this.drpRole.SelectedValue != "null")
                    {
                        user.RoleId = this.drpRole.SelectedValue;
                    }
                    user.IsPost = this.cbIsPost.Checked;
                    // The chosen system values are stored joined by "|"; for example, systems A
                    // and B give "A|B", which Page_Load splits back apart.
                    user.AllowLoginSystem = string.Join("|", this.DropDownBox1.Values);
                    user.Phone = this.txtPhone.Text.Trim();
                    user.Email = this.txtEmail.Text.Trim();
                    // A blank email password leaves EmailPassword unset on the entity.
                    if (!string.IsNullOrEmpty(this.txtEmailPassword.Text.Trim()))
                    {
                        user.EmailPassword = this.txtEmailPassword.Text.Trim();
                    }
                    // The image URL comes from filePhoto_FileSelected or from the stored user
                    // loaded in Page_Load.
                    user.SignatureUrl = this.imgPhoto.ImageUrl;
                    if (string.IsNullOrEmpty(userId))
                    {
                        string newUserId = SQLHelper.GetNewID(typeof(Sys_User));
                        user.UserId = newUserId;
                        // The initial password comes from Sys_UserService.GetEncryptionPassword
                        // using the unit id and phone.
                        user.Password = Sys_UserService.GetEncryptionPassword(user.UnitId, user.Phone);
                        Sys_UserService.AddUser(user);
                        Sys_LogService.AddLog(Const.System_1, base.CurrUser.LoginProjectId, base.CurrUser.UserId, "添加用户信息");
                        ShowNotify("增加用户数据成功!（表格数据已重新绑定）");

                        // Users saved with this role also get a Weld_Storeman row keyed by the new
                        // user id, copying the user code and name.
                        if (user.RoleId == "B1FA72CD-09E7-4BAA-B8ED-F16A6ACCB1E2")
                        {
                            var bangz = new Weld_Storeman
                            {
                                StoremanId = SQLHelper.GetNewID(typeof(Weld_Storeman)),
                                UserId = newUserId,
                                StoreCode = user.UserCode,
                                StoreName = user.UserName
                            };
                            StoremanInfoService.AddStoreMan(bangz);
                        }
                    }
                    else
                    {
                        user.UserId = userId;
                        Sys_UserService.UpdateUser(user);
                        Sys_LogService.AddLog(Const.System_1, base.CurrUser.LoginProjectId, base.CurrUser.UserId, "修改用户信息");
                        ShowNotify("修改用户数据成功!（表格数据已重新绑定）");

                        // On edit with this role, the storeman row is created if missing, or
                        // otherwise has its code and name synced to the user. Other roles leave
                        // Weld_Storeman rows alone.
                        if (user.RoleId == "B1FA72CD-09E7-4BAA-B8ED-F16A6ACCB1E2")
                        {
                            var bangz = StoremanInfoService.GetStoremanByUserId(userId);
                            if (bangz == null)
                            {
                                var saveBanz = new Weld_Storeman
                                {
                                    StoremanId = SQLHelper.GetNewID(typeof(Weld_Storeman)),
                                    UserId = userId,
                                    StoreCode = user.UserCode,
                                    StoreName = user.UserName
                                };
                                StoremanInfoService.AddStoreMan(saveBanz);
                            }
                            else
                            {
                                bangz.StoreCode = user.UserCode;
                                bangz.StoreName = user.UserName;
                                StoremanInfoService.UpdateStoreMan(bangz);
                            }
                        }
                    }
                    // The window closes only after a successful add or update; a failed validation
                    // keeps it open with the alert.
                    PageContext.RegisterStartupScript(this.ActiveWindow.GetHidePostBackReference());
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }

        /// <summary>
        /// Binds the enabled Sys_System rows to RadioButtonList1, showing SystemName and using
        /// SystemId as the value.
        /// </summary>
        private void BindEnumrableToDropDownList()
        {
            List<Sys_System> list = new List<Sys_System>();
            list = (from x in Funs.DB.Sys_System
                    where x.IsEnable == true
                    select x).ToList<Sys_System>();
            this.RadioButtonList1.DataTextField = "SystemName";
            this.RadioButtonList1.DataValueField = "SystemId";
            this.RadioButtonList1.DataSource = list;
            this.RadioButtonList1.DataBind();
        }

        private void BindUnit()
        {
            // The SQL labels each unit by IsSubUnit and orders by that label, so DataGroupField
            // can group the dropdown into two contiguous sections.
            string query = "select UnitId,UnitName, \r\n                        (case when IsSubUnit=1 then '施工承包商' else '非施工承包商' end) as UnitType\r\n                        from Base_Unit order by UnitType";
            var dataTable = SQLHelper.GetDataTableRunText(query, null);
            this.drpUnit.DataGroupField = "UnitType";
            this.drpUnit.DataTextField = "UnitName";
            this.drpUnit.DataValueField = "UnitId";
            this.drpUnit.DataSource = dataTable;
            this.drpUnit.DataBind();
            // Added after DataBind so the please-select entry is not lost when the items are
            // replaced.
            BLL.Funs.FineUIPleaseSelect(this.drpUnit);
        }

        /// <summary>
        /// Suggests a user code when the role changes, based on posted users whose codes are
        /// non-empty. The highest numeric code from 201 to 899 is taken plus one, and 201 is used
        /// when none exists. For example, codes "245", "950" and "abc" give "246".
        /// </summary>
        protected void drpRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            string roleId = this.drpRole.SelectedValue;
            var roleMaxUser = Sys_UserService.GetMaxUserByRoleId(roleId);
            // All posted users with a code are loaded, and the numeric filtering happens in memory
            // because IsIntCode cannot be translated into a database query.
            List<Sys_User> userList = (from x in BLL.Funs.DB.Sys_User
                                       where x.IsPost == true && (x.UserCode != "" && x.UserCode != null)
                                       select x).ToList();
            // IsIntCode comes first in the && chain, so Convert.ToInt32 only ever sees codes that
            // parse as integers.
            Sys_User userByCode = (from x in userList where IsIntCode(x.UserCode) && Convert.ToInt32(x.UserCode) >= 201 && Convert.ToInt32(x.UserCode) < 900 orderby Convert.ToInt32(x.UserCode) descending select x).FirstOrDefault();
            if (userByCode == null || Convert.ToInt32(userByCode.UserCode) < 161)
            {
                this.txtUserCode.Text = "201";
            }
            else
            {
                this.txtUserCode.Text = (Convert.ToInt32(userByCode.UserCode) + 1).ToString();
            }
        }

        /// <summary>
        /// Uses int.TryParse, so null, empty or non-numeric codes give false instead of throwing.
        /// </summary>
        private static bool IsIntCode(string code)
        {
            int n;
            return int.TryParse(code, out n);
        }
        
        /// <summary>
        /// Rejects file types that PageBase.ValidateFileType refuses. It replaces ':', space, '\'
        /// and '/' with '_' and prefixes the current tick count, so "my sign.png" becomes
        /// "&lt;ticks&gt;_my_sign.png". It then saves the file under ~/upload/ and points imgPhoto
        /// at it. The upload control is reset so the same file can be picked again.
        /// </summary>
        protected void filePhoto_FileSelected(object sender, EventArgs e)
        {
            if (this.filePhoto.HasFile)
            {
                string shortFileName = this.filePhoto.ShortFileName;
                //文件验证
                if (!PageBase.ValidateFileType(shortFileName))
                {
                    ShowNotify("无效的文件类型！");
                    return;
                }
                shortFileName = shortFileName.Replace(":", "_").Replace(" ", "_").Replace(@"\", "_").Replace(@"/", "_");
                shortFileName = DateTime.Now.Ticks.ToString() + "_" + shortFileName;
                this.filePhoto.SaveAs(base.Server.MapPath("~/upload/" + shortFileName));
                this.imgPhoto.ImageUrl = "~/upload/" + shortFileName;
                this.filePhoto.Reset();
            }
        }
        
        /// <summary>
        /// Runs only on the first request. The lists are bound before any SelectedValue is set,
        /// because a value can only be selected once its item exists. The current user's unit is
        /// selected first, and the edited user's stored unit then overrides it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                // Close is handled on the client, hiding the window without a postback.
                this.btnClose.OnClientClick = this.ActiveWindow.GetHideReference();
                this.BindEnumrableToDropDownList();
                string userId = this.Request.Params["userId"];
                this.drpRole.DataTextField = "RoleName";
                this.drpRole.DataValueField = "RoleId";
                this.drpRole.DataSource = Sys_RoleService.GetRoleList();
                this.drpRole.DataBind();
                Funs.FineUIPleaseSelect(this.drpRole);
                this.BindUnit();
                this.drpDepart.DataTextField = "DepartName";
                this.drpDepart.DataValueField = "DepartId";
                this.drpDepart.DataSource = BLL.Base_DepartService.GetDeparts();
                this.drpDepart.DataBind();
                Funs.FineUIPleaseSelect(this.drpDepart);
                if (!string.IsNullOrEmpty(base.CurrUser.UnitId))
                {
                    this.drpUnit.SelectedValue = base.CurrUser.UnitId;
                }
                if (!string.IsNullOrEmpty(userId))
                {
                    Sys_User usersByUserId = Sys_UserService.GetUsersByUserId(userId);
                    if (usersByUserId != null)
                    {
                        if (!string.IsNullOrEmpty(usersByUserId.UnitId))
                        {
                            this.drpUnit.SelectedValue = usersByUserId.UnitId;
                        }
                        if (!string.IsNullOrEmpty(usersByUserId.DepartId))
                        {
                            this.drpDepart.SelectedValue = usersByUserId.DepartId;
                        }
                        this.txtUserCode.Text = usersByUserId.UserCode;
                        this.txtUserName.Text = usersByUserId.UserName;
                        this.txtAccount.Text = usersByUserId.Account;
                        if (!string.IsNullOrEmpty(usersByUserId.RoleId))
                        {
                            this.drpRole.SelectedValue = usersByUserId.RoleId;
                        }
                        if (usersByUserId.IsPost.HasValue)
                        {
                            this.cbIsPost.Checked = usersByUserId.IsPost.Value;
                        }
                        // Splits the stored "|"-joined system ids back into the DropDownBox
                        // selection.
                        if (usersByUserId.AllowLoginSystem != null)
                        {
                            string[] values = usersByUserId.AllowLoginSystem.Split('|');
                            this.DropDownBox1.Values = values;
                        }
                        this.txtPhone.Text = usersByUserId.Phone;
                        this.txtEmail.Text = usersByUserId.Email;
                        if (!string.IsNullOrEmpty(usersByUserId.SignatureUrl))
                        {
                            this.imgPhoto.ImageUrl = usersByUserId.SignatureUrl;
                        }
                    }
                }
            }
        }
    }
}
