/*
 * Handles a login request that carries action, account and pwd parameters, and writes the page to
 * open next into the response. Login first checks the credentials against an LDAP directory over
 * SSL. On success, it creates the local Sys_User record if none exists, or fills in a missing name
 * or e-mail from the directory, then signs in through Sys_UserService.ADUserLogOn. If the
 * directory check fails, it falls back to Sys_UserService.UserLogOn with the local password. The
 * response body is default.htm on success and empty otherwise.
 */
using BLL;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace FineUIPro.Web
{
    public partial class loginApi : System.Web.UI.Page
    {
        #region 定义项
        private string action = string.Empty;
        private string account = string.Empty;
        private string pwd = string.Empty;
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Request.Params["action"];
            account = Request.Params["account"];
            pwd = Request.Params["pwd"];
            // Any action value other than login leaves the response body empty.
            if (action == "login")
            {
                string result = Login(account, pwd);
                Response.Write(result);
            }
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="account"></param>
        /// <param name="pwd"></param>
        private string Login(string account, string pwd)
        {
            string result = "";

            string ldapUserName = "<LDAP_PROXY_USER>";
            string ldapPassword = "<LDAP_PROXY_PASSWORD>";
            string ldapDomain = System.Configuration.ConfigurationManager.AppSettings["LdapDomain"];

            string ldapPath = "o=AUTH";
            string ldapSslSerialKey = "<LDAP_CERTIFICATE_SERIAL>";
            try
            {
                LdapUser retLdapUser = new LdapUser();
                // AuthenticateUser returns false without contacting the directory when account or
                // pwd is empty. It also returns false when the directory call throws, so both
                // cases fall through to the local login.
                if (AuthenticateUser(account, pwd, ldapUserName, ldapPassword, ldapDomain, ldapPath, ldapSslSerialKey, out retLdapUser))
                {
                    var userList = from x in Funs.DB.Sys_User
                                   where x.Account == account
                                   select x;
                    // A directory-authenticated account with no local record gets a new user with
                    // the common-users role and IsPost set to true. Its name and e-mail are copied
                    // from the directory entry.
                    if (userList.Count() == 0)
                    {
                        Model.Sys_User user = new Model.Sys_User();
                        user.UserId = SQLHelper.GetNewID(typeof(Model.Sys_User));
                        user.Account = account;
                        user.UserName = retLdapUser.FullName;
                        user.Email = retLdapUser.EmailAddress;
                        user.RoleId = BLL.Const.Role_CommonUsers;
                        user.IsPost = true;
                        Funs.DB.Sys_User.InsertOnSubmit(user);
                        Funs.DB.SubmitChanges();
                    }
                    else
                    {
                        // An existing record is updated only when its user name or e-mail is
                        // empty. In that case, both fields are overwritten from the directory
                        // entry.
                        if (string.IsNullOrEmpty(userList.First().UserName) || string.IsNullOrEmpty(userList.First().Email))
                        {
                            Model.Sys_User user = Funs.DB.Sys_User.FirstOrDefault(x => x.UserId == userList.First().UserId);
                            if (user != null)
                            {
                                user.UserName = retLdapUser.FullName;
                                user.Email = retLdapUser.EmailAddress;
                                Funs.DB.SubmitChanges();
                            }
                        }
                    }
                    // If ADUserLogOn refuses the user, result stays empty even though the
                    // directory accepted the password.
                    if (Sys_UserService.ADUserLogOn(account, true, this.Page))
                    {
                        result = "default.htm";
                    }
                }                
                else if (Sys_UserService.UserLogOn(account, pwd, true, this.Page))
                {
                    result = "default.htm";
                }
                else
                {
                    Alert.Show("验证未通过", MessageBoxIcon.Success);
                }
            }
            catch (Exception E)
            {
                Alert.Show(E.ToString(), MessageBoxIcon.Success);
            }
            return result;
        }
        /// <summary>
        /// Active Directory验证用户
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <returns>验证成功返回true,否则返回false</returns>
        public bool AuthenticateUser(string userName, string password, string ldapUserName, string ldapPassword,
                                     string ldapDomain, string ldapPath, string ldapSslSerialKey, out LdapUser ldapUser)
        {
            bool IsAuthenticate = false;
            ldapUser = null;
            // ldapUser stays null when either credential is empty, so callers must not read it
            // after a false result.
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
            {
                LdapUser _ldapUser = new LdapUser();
                LdapAuthentication _ldapAuthentication = new LdapAuthentication();
                _ldapAuthentication.UserNameProxyUser = ldapUserName;
                _ldapAuthentication.PasswordProxyUser = ldapPassword;
                _ldapAuthentication.Domain = ldapDomain;
                _ldapAuthentication.Path = ldapPath;
                // The connection uses SSL and checks the server certificate locally against the
                // given serial number instead of accepting any certificate.
                _ldapAuthentication.UseSecureSocketLayer = true;
                _ldapAuthentication.VerifyCertificateLocally = true;
                _ldapAuthentication.AllowAnyCertificates = false;
                _ldapAuthentication.LocallyVerificationCertificate = null;
                _ldapAuthentication.LocallyVerificationCertificateSerialNumber = ldapSslSerialKey;
                if (userName.IndexOf('\\') > 0)
                {
                    userName = userName.Split('\\')[1];
                }
                try
                {
                    IsAuthenticate = _ldapAuthentication.CheckPassword(userName, password, out _ldapUser);
                    ldapUser = _ldapUser;
                }
                catch (Exception)
                {
                    IsAuthenticate = false;
                }
            }
            return IsAuthenticate;
        }
    }
}
