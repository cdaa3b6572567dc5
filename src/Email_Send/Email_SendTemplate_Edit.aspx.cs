/*
 * Edits one e-mail sending template. On first load it fills the parameter dropdown, and when the
 * query string carries an id it loads that template's title, condition, body and recipient mode
 * into the form. The recipient mode radio list (EmailUserYN) decides which pickers are shown: 0
 * hides all four, 1 shows the user pickers and 2 shows the role pickers, and its postback handler
 * keeps that visibility in step. On save, picked IDs are resolved against the full user or role
 * list and turned into Email_ToPeople rows, type "0" for send and "1" for copy. These rows go with
 * the template to Email_SendTemplateService Add or Update, and an empty or present query-string id
 * chooses between create and update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro.Web.Comm;
using BLL.Email_Send;
using Model;
using BLL;

namespace FineUIPro.Web.Email_Send
{
    /// <summary>
    /// 发送邮件模板编辑
    /// </summary>
    public partial class Email_SendTemplate_Edit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Form values are filled only on the first request; on postbacks the controls keep
            // what the user changed, and refilling here would overwrite those edits before
            // btnSave_Click reads them.
            if (!IsPostBack)
            {
                // The parameter list is bound before the stored template is applied, so the
                // SelectedValue set below has bound MailClassID items to match against.
                BindEmailParamsDropDownList();

                // 1.设置默认值
                string id = Request.Params["id"];
                // Without an id the page is in create mode and every field keeps its markup
                // default.
                if (!String.IsNullOrEmpty(id))
                {
                    Model.Email_SendTemplate SendTemplate = new Model.Email_SendTemplate();
                    SendTemplate = BLL.Email_Send.Email_SendTemplateService.GetEmail_SendTemplate(id);
                    this.rblAutoPostBack.SelectedValue = SendTemplate.EmailUserYN.ToString();
                    // EmailParamsID is trimmed before selecting, so a stored value padded with
                    // trailing spaces still matches a MailClassID item.
                    this.ddlEmailParamsID.SelectedValue = SendTemplate.EmailParamsID.Trim();
                    this.txtTemplateName.Text = SendTemplate.EmailTitle.ToString();
                    this.txtTemplateCondition.Text = SendTemplate.EailTiaoJian.ToString();
                    this.txtContent.Text = SendTemplate.EmailContext.ToString();
                }

                // Picker visibility follows the radio value, whether that came from the stored
                // EmailUserYN or from the markup default for a new template.
                if (rblAutoPostBack.SelectedValue == "0")
                {
                    this.ddlSendUserName.Hidden = true;
                    this.ddlccUserName.Hidden = true;
                    this.ddlSendRole.Hidden = true;
                    this.ddlccRole.Hidden = true;
                }
                else if (rblAutoPostBack.SelectedValue == "1")
                {
                    // In user mode the stored send and copy rows are loaded separately and shown
                    // by EmuserID values and EmuserName texts, which stay paired by index because
                    // both arrays are projected in order from the same list.
                    List<Model.Email_ToPeople> SendEmailTo = Email_ToPeopleService.GetSenderTopeopleList(id);
                    if (SendEmailTo.Count != 0 && SendEmailTo != null)
                    {
                        this.ddlSendUserName.Values = (from x in SendEmailTo select x.EmuserID).ToArray();
                        this.ddlSendUserName.Texts = (from x in SendEmailTo select x.EmuserName).ToArray();
                    }

                    List<Model.Email_ToPeople> CCEmailTo = Email_ToPeopleService.GetCCTopeopleList(id);
                    if (CCEmailTo.Count != 0 && CCEmailTo != null)
                    {
                        this.ddlccUserName.Values = (from x in CCEmailTo select x.EmuserID).ToArray();
                        this.ddlccUserName.Texts = (from x in CCEmailTo select x.EmuserName).ToArray();
                    }

                    this.ddlSendUserName.Hidden = false;
                    this.ddlccUserName.Hidden = false;

                    this.ddlSendRole.Hidden = true;
                    this.ddlccRole.Hidden = true;
                }
                else if (rblAutoPostBack.SelectedValue == "2")
                {
                    // Role mode reads the same Email_ToPeople rows; here EmuserID and EmuserName
                    // hold a role ID and role name, as written by the role branch of
                    // btnSave_Click.
                    List<Model.Email_ToPeople> sendTO = Email_ToPeopleService.GetSenderTopeopleList(id);
                    if (sendTO.Count != 0 && sendTO != null)
                    {
                        this.ddlSendRole.Values = (from x in sendTO select x.EmuserID).ToArray();
                        this.ddlSendRole.Texts = (from x in sendTO select x.EmuserName).ToArray();
                    }

                    List<Model.Email_ToPeople> ccTo = Email_ToPeopleService.GetCCTopeopleList(id);
                    if (ccTo.Count != 0 && ccTo != null)
                    {
                        this.ddlccRole.Values = (from x in ccTo select x.EmuserID).ToArray();
                        this.ddlccRole.Texts = (from x in ccTo select x.EmuserName).ToArray();
                    }

                    this.ddlSendUserName.Hidden = true;
                    this.ddlccUserName.Hidden = true;
                    this.ddlSendRole.Hidden = false;
                    this.ddlccRole.Hidden = false;
                }
            }
        }
        #endregion

        #region 绑定mail参数
        /// <summary>
        /// 绑定mail参数
        /// </summary>
        private void BindEmailParamsDropDownList()
        {
            // Binds every Email_Params record, showing MailClassName and keeping MailClassID as
            // the value that is saved as the template's EmailParamsID.
            List<Model.Email_Params> ep = new List<Model.Email_Params>();
            ep = BLL.Email_Send.Email_ParamsService.GetEmail_ParamsList();
            this.ddlEmailParamsID.DataTextField = "MailClassName";
            this.ddlEmailParamsID.DataValueField = "MailClassID";
            this.ddlEmailParamsID.DataSource = ep;
            this.ddlEmailParamsID.DataBind();
        }
        #endregion

        #region 邮件事件选择事件
        /// <summary>
        /// 邮件事件选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rblAutoPostBack_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching to 0 clears all four pickers as well as hiding them, so a later switch
            // back to 1 or 2 starts with empty pickers.
            if (rblAutoPostBack.SelectedValue == "0")
            {
                this.ddlccUserName.Value = string.Empty;
                this.ddlccUserName.Hidden = true;

                this.ddlSendUserName.Value = string.Empty;
                this.ddlSendUserName.Hidden = true;

                this.ddlccRole.Value = string.Empty;
                this.ddlccRole.Hidden = true;

                this.ddlSendRole.Value = string.Empty;
                this.ddlSendRole.Hidden = true;
            }
            else if (rblAutoPostBack.SelectedValue == "1")
            {
                // Switching between 1 and 2 only toggles visibility and leaves the hidden pair's
                // values in place; btnSave_Click reads only the pair that matches the selected
                // mode, so the hidden values are not saved.
                this.ddlSendUserName.Hidden = false;
                this.ddlccUserName.Hidden = false;

                this.ddlSendRole.Hidden = true;
                this.ddlccRole.Hidden = true;
            }
            else if (rblAutoPostBack.SelectedValue == "2")
            {
                this.ddlSendUserName.Hidden = true;
                this.ddlccUserName.Hidden = true;

                this.ddlSendRole.Hidden = false;
                this.ddlccRole.Hidden = false;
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
            // The id is read from the query string again rather than from page state; empty means
            // create, anything else means update of that template.
            string id = Request.Params["id"];
            #region EmailUserYN = 1 ==> 根据用户发送邮件
            // Three cases are handled: 1 builds recipients from users, 2 builds them from roles,
            // and any other value, including 0, saves the template without recipient rows.
            if (rblAutoPostBack.SelectedValue == "1")
            {
                #region 获取发件人员
                //获取收件人员
                List<Model.Sys_User> sendTo = new List<Model.Sys_User>();
                // When something is picked, each ID is trimmed and matched against the full user
                // list, and IDs with no matching user are dropped without notice; picks " u1",
                // "u2" and "x" with only users u1 and u2 yield two send recipients.
                if (!string.IsNullOrEmpty(ddlSendUserName.Value))
                {
                    string[] SendUserNameArr = this.ddlSendUserName.Values;
                    var userList = BLL.Sys_UserService.GetUserList();
                    foreach (var item in SendUserNameArr)
                    {
                        string itemstr = item.Trim();
                        var t = new Model.Sys_User();
                        t = userList.Where(o => o.UserId == itemstr).FirstOrDefault();
                        if (t != null) sendTo.Add(t);
                    }
                }

                //获取抄送人员
                List<Model.Sys_User> ccTo = new List<Model.Sys_User>();
                // Copy recipients are resolved the same way, with a second load of the full user
                // list.
                if (!string.IsNullOrEmpty(ddlccUserName.Value))
                {
                    string[] CCUserNameArr = this.ddlccUserName.Values;
                    var userList = BLL.Sys_UserService.GetUserList();
                    foreach (var item in CCUserNameArr)
                    {
                        string itemstr = item.Trim();
                        var t = new Model.Sys_User();
                        t = userList.Where(o => o.UserId == itemstr).FirstOrDefault();
                        if (t != null) ccTo.Add(t);
                    }
                }
                #endregion

                List<Model.Email_ToPeople> to = null;

                //创建
                if (string.IsNullOrEmpty(id))
                {
                    // A fresh GUID becomes EmailId and is also written into each recipient row's
                    // EmtempID, so the rows point at this template before either is stored.
                    Model.Email_SendTemplate SendTemplate = new Email_SendTemplate
                    {
                        EmailParamsID = this.ddlEmailParamsID.SelectedValue.ToString(),
                        EmailId = Guid.NewGuid().ToString(),
                        EmailTitle = this.txtTemplateName.Text.Trim(),
                        EailTiaoJian = this.txtTemplateCondition.Text.Trim(),
                        EmailContext = this.txtContent.Text,
                        EmailUserYN = Convert.ToInt32(this.rblAutoPostBack.SelectedValue)
                    };

                    //判断当前模板参数是否已经创建
                    List<Model.Email_SendTemplate> list = new List<Model.Email_SendTemplate>();
                    // Creation is refused when any template already exists for the selected
                    // parameter, so a create through this page only succeeds for a parameter that
                    // has no template yet; the update path makes no such check.
                    list = Email_SendTemplateService.GetEmailNotifierList(SendTemplate.EmailParamsID);
                    if (list == null || list.Count == 0)
                    {
                        to = new List<Model.Email_ToPeople>();
                        if (sendTo != null || sendTo.Count != 0)
                        {
                            foreach (var s in sendTo)
                            {
                                // Send recipients get EMPeopleType "0" and carry the user's e-mail
                                // address; a user whose UserName or Email is null makes ToString
                                // throw here.
                                Model.Email_ToPeople t = new Model.Email_ToPeople
                                {
                                    EmID = Guid.NewGuid().ToString(),
                                    EmtempID = SendTemplate.EmailId,
                                    EmuserID = s.UserId.ToString(),
                                    EmuserName = s.UserName.ToString(),
                                    EMPeopleType = "0",
                                    EmuaerEmailAddress = s.Email.ToString()
                                };
                                to.Add(t);
                            }
                        }

                        if (ccTo != null || ccTo.Count != 0)
                        {
                            foreach (var c in ccTo)
                            {
                                // Copy recipients get EMPeopleType "1" and go into the same list
                                // as the send recipients, which is passed whole to Add.
                                Model.Email_ToPeople t1 = new Model.Email_ToPeople
                                {
                                    EmID = Guid.NewGuid().ToString(),
                                    EmtempID = SendTemplate.EmailId,
                                    EmuserID = c.UserId.ToString(),
                                    EmuserName = c.UserName.ToString(),
                                    EMPeopleType = "1",
                                    EmuaerEmailAddress = c.Email.ToString()
                                };
                                to.Add(t1);
                            }
                        }


                        // Creation stamps CreateName and CreateTime from the signed-in user, while
                        // the update path stamps UpdateName and UpdateTime instead.
                        SendTemplate.CreateName = CurrUser.UserName;
                        SendTemplate.CreateTime = DateTime.Now;

                        BLL.Email_Send.Email_SendTemplateService.Add(SendTemplate, to);
                        BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add SendEmailTemplate!");
                    }
                    else
                    {
                        // Returning here skips the success notice and leaves the dialog open, so
                        // the user can choose a different parameter and save again.
                        ShowNotify("Cannot Be Created Repeatedly!", MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    // The stored template is loaded and only the fields this form edits are
                    // overwritten, so values the form does not show, such as the creation stamps,
                    // stay on the object passed to Update.
                    Model.Email_SendTemplate SendTemplate = Email_SendTemplateService.GetEmail_SendTemplate(id);
                    SendTemplate.EmailId = id;
                    SendTemplate.EmailParamsID = this.ddlEmailParamsID.SelectedValue.ToString();
                    SendTemplate.EailTiaoJian = this.txtTemplateCondition.Text.Trim();
                    SendTemplate.EmailTitle = this.txtTemplateName.Text.Trim();
                    // The body is saved untrimmed, unlike the title and condition, so whitespace
                    // in the editor's HTML is kept as entered.
                    SendTemplate.EmailContext = this.txtContent.Text;
                    SendTemplate.EmailUserYN = Convert.ToInt32(this.rblAutoPostBack.SelectedValue);

                    SendTemplate.UpdateName = CurrUser.UserName;
                    SendTemplate.UpdateTime = DateTime.Now;

                    // A fresh recipient list with new EmID GUIDs is built from the current picks
                    // and handed to Update together with the template.
                    to = new List<Model.Email_ToPeople>();
                    if (sendTo != null || sendTo.Count != 0)
                    {
                        foreach (var s in sendTo)
                        {
                            Model.Email_ToPeople t = new Model.Email_ToPeople
                            {
                                EmID = Guid.NewGuid().ToString(),
                                EmtempID = id,
                                EmuserID = s.UserId.ToString(),
                                EMPeopleType = "0",
                                EmuserName = s.UserName.ToString(),
                                EmuaerEmailAddress = s.Email.ToString()
                            };
                            to.Add(t);
                        }
                    }

                    if (ccTo.Count != 0 || ccTo != null)
                    {
                        foreach (var c in ccTo)
                        {
                            Model.Email_ToPeople t1 = new Model.Email_ToPeople
                            {
                                EmID = Guid.NewGuid().ToString(),
                                EmtempID = SendTemplate.EmailId,
                                EmuserID = c.UserId.ToString(),
                                EmuserName = c.UserName.ToString(),
                                EMPeopleType = "1",
                                EmuaerEmailAddress = c.Email.ToString()
                            };
                            to.Add(t1);
                        }
                    }


                    BLL.Email_Send.Email_SendTemplateService.Update(SendTemplate, to);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Update SendEmailTemplate!");
                }
                #endregion
                #region 根据角色
            }
            else if (rblAutoPostBack.SelectedValue == "2")
            {
                #region 获取发件人
                // Role mode resolves picked role IDs against the full role list the same way users
                // are resolved, dropping any ID with no matching role.
                List<Model.Sys_Role> sendTo = new List<Model.Sys_Role>();
                if (!string.IsNullOrEmpty(ddlSendRole.Value))
                {
                    string[] SendUserIDArr = this.ddlSendRole.Values;
                    var roleList = BLL.Sys_RoleService.GetRoleList();
                    foreach (var item in SendUserIDArr)
                    {
                        string itemstr = item.Trim();
                        var t = new Model.Sys_Role();
                        t = roleList.Where(o => o.RoleId == itemstr).FirstOrDefault();
                        if (t != null) sendTo.Add(t);
                    }
                }

                //获取抄送人员ID
                List<Model.Sys_Role> ccTo = new List<Model.Sys_Role>();
                if (!string.IsNullOrEmpty(ddlccRole.Value))
                {
                    string[] CCUserIDArr = this.ddlccRole.Values;
                    var roleList = BLL.Sys_RoleService.GetRoleList();
                    foreach (var item in CCUserIDArr)
                    {
                        string itemstr = item.Trim();
                        var t = new Model.Sys_Role();
                        t = roleList.Where(o => o.RoleId == itemstr).FirstOrDefault();
                        if (t != null) ccTo.Add(t);
                    }
                }
                #endregion

                List<Model.Email_ToPeople> to = null;

                //创建
                if (string.IsNullOrEmpty(id))
                {
                    Model.Email_SendTemplate SendTemplate = new Email_SendTemplate
                    {
                        EmailParamsID = this.ddlEmailParamsID.SelectedValue.ToString(),
                        EmailId = Guid.NewGuid().ToString(),
                        EmailTitle = this.txtTemplateName.Text.Trim(),
                        EailTiaoJian = this.txtTemplateCondition.Text.Trim(),
                        EmailContext = this.txtContent.Text,
                        EmailUserYN = Convert.ToInt32(this.rblAutoPostBack.SelectedValue)
                    };

                    //判断当前模板参数是否已经创建
                    List<Model.Email_SendTemplate> list = new List<Model.Email_SendTemplate>();
                    list = Email_SendTemplateService.GetEmailNotifierList(SendTemplate.EmailParamsID);
                    if (list == null || list.Count == 0)
                    {
                        to = new List<Model.Email_ToPeople>();
                        if (sendTo != null || sendTo.Count != 0)
                        {
                            foreach (var s in sendTo)
                            {
                                // Role recipients store the role ID and name in the user fields
                                // and leave the e-mail address empty, with type "0" for send and
                                // "1" for copy as in user mode.
                                Model.Email_ToPeople t = new Model.Email_ToPeople
                                {
                                    EmID = Guid.NewGuid().ToString(),
                                    EmtempID = SendTemplate.EmailId,
                                    EmuserID = s.RoleId.ToString(),
                                    EmuserName = s.RoleName.ToString(),
                                    EMPeopleType = "0",
                                    EmuaerEmailAddress = string.Empty
                                };
                                to.Add(t);
                            }
                        }

                        if (ccTo != null || ccTo.Count != 0)
                        {
                            foreach (var c in ccTo)
                            {
                                Model.Email_ToPeople t1 = new Model.Email_ToPeople
                                {
                                    EmID = Guid.NewGuid().ToString(),
                                    EmtempID = SendTemplate.EmailId,
                                    EmuserID = c.RoleId.ToString(),
                                    EmuserName = c.RoleName.ToString(),
                                    EMPeopleType = "1",
                                    EmuaerEmailAddress = string.Empty
                                };
                                to.Add(t1);
                            }
                        }


                        SendTemplate.CreateName = CurrUser.UserName;
                        SendTemplate.CreateTime = DateTime.Now;

                        // The template and its role rows are added together, and the action is
                        // logged under the current user.
                        BLL.Email_Send.Email_SendTemplateService.Add(SendTemplate, to);
                        BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add SendEmailTemplate!");
                    }
                    else
                    {
                        ShowNotify("Cannot Be Created Repeatedly!", MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    // Updating in role mode follows the user-mode update: the stored template is
                    // overwritten field by field and a new role recipient list is passed to
                    // Update.
                    Model.Email_SendTemplate SendTemplate = Email_SendTemplateService.GetEmail_SendTemplate(id);
                    SendTemplate.EmailId = id;
                    SendTemplate.EmailParamsID = this.ddlEmailParamsID.SelectedValue.ToString();
                    SendTemplate.EailTiaoJian = this.txtTemplateCondition.Text.Trim();
                    SendTemplate.EmailTitle = this.txtTemplateName.Text.Trim();
                    SendTemplate.EmailContext = this.txtContent.Text;
                    SendTemplate.EmailUserYN = Convert.ToInt32(this.rblAutoPostBack.SelectedValue);

                    SendTemplate.UpdateName = CurrUser.UserName;
                    SendTemplate.UpdateTime = DateTime.Now;

                    to = new List<Model.Email_ToPeople>();
                    if (sendTo != null || sendTo.Count != 0)
                    {
                        foreach (var s in sendTo)
                        {
                            Model.Email_ToPeople t = new Model.Email_ToPeople
                            {
                                EmID = Guid.NewGuid().ToString(),
                                EmtempID = id,
                                EmuserID = s.RoleId.ToString(),
                                EMPeopleType = "0",
                                EmuserName = s.RoleName.ToString(),
                                EmuaerEmailAddress = string.Empty
                            };
                            to.Add(t);
                        }
                    }

                    if (ccTo.Count != 0 || ccTo != null)
                    {
                        foreach (var c in ccTo)
                        {
                            Model.Email_ToPeople t1 = new Model.Email_ToPeople
                            {
                                EmID = Guid.NewGuid().ToString(),
                                EmtempID = SendTemplate.EmailId,
                                EmuserID = c.RoleId.ToString(),
                                EmuserName = c.RoleName.ToString(),
                                EMPeopleType = "1",
                                EmuaerEmailAddress = string.Empty
                            };
                            to.Add(t1);
                        }
                    }


                    BLL.Email_Send.Email_SendTemplateService.Update(SendTemplate, to);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Update SendEmailTemplate!");
                }
                #endregion
            }
            else
            {
                // In this mode no recipient rows are built, and a null list is passed to Add or
                // Update.
                List<Model.Email_ToPeople> to = null;
                if (string.IsNullOrEmpty(id))
                {
                    // Even in create mode the template is looked up by the empty id; when nothing
                    // comes back a new one with a fresh GUID is built, otherwise the returned
                    // object is reused with its EmailId set to the id. No duplicate check by
                    // parameter is made here.
                    Model.Email_SendTemplate SendTemplate = Email_SendTemplateService.GetEmail_SendTemplate(id);
                    if (SendTemplate == null)
                    {
                        SendTemplate = new Model.Email_SendTemplate();
                        SendTemplate.EmailId = Guid.NewGuid().ToString();
                    }
                    else
                    {
                        SendTemplate.EmailId = id;
                    }

                    SendTemplate.EmailParamsID = this.ddlEmailParamsID.SelectedValue.ToString();
                    SendTemplate.EailTiaoJian = this.txtTemplateCondition.Text.Trim();
                    SendTemplate.EmailTitle = this.txtTemplateName.Text.Trim();
                    SendTemplate.EmailContext = this.txtContent.Text;
                    SendTemplate.EmailUserYN = Convert.ToInt32(this.rblAutoPostBack.SelectedValue);

                    // Both the create and update paths of this mode set only UpdateName and
                    // UpdateTime.
                    SendTemplate.UpdateName = CurrUser.UserName;
                    SendTemplate.UpdateTime = DateTime.Now;
                    Email_SendTemplateService.Add(SendTemplate, to);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add SendEmailTemplate!");
                }
                else
                {
                    // If the id matches no stored template, a new object with a fresh GUID is
                    // built and still passed to Update.
                    Model.Email_SendTemplate SendTemplate = Email_SendTemplateService.GetEmail_SendTemplate(id);
                    if (SendTemplate == null)
                    {
                        SendTemplate = new Model.Email_SendTemplate();
                        SendTemplate.EmailId = Guid.NewGuid().ToString();
                    }
                    else
                    {
                        SendTemplate.EmailId = id;
                    }

                    SendTemplate.EmailParamsID = this.ddlEmailParamsID.SelectedValue.ToString();
                    SendTemplate.EailTiaoJian = this.txtTemplateCondition.Text.Trim();
                    SendTemplate.EmailTitle = this.txtTemplateName.Text.Trim();
                    SendTemplate.EmailContext = this.txtContent.Text;
                    SendTemplate.EmailUserYN = Convert.ToInt32(this.rblAutoPostBack.SelectedValue);

                    SendTemplate.UpdateName = CurrUser.UserName;
                    SendTemplate.UpdateTime = DateTime.Now;
                    Email_SendTemplateService.Update(SendTemplate, to);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Update SendEmailTemplate!");
                }
            }


            // Reached only after a save in any mode; the startup script hides the dialog and posts
            // back, which lets the list page's Window1_Close handler rebind its grid.
            ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
