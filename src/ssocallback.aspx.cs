/*
 * Completes a single sign-on: the identity provider redirects here with an authorization code,
 * which is exchanged for tokens and turned into a signed-in local user. Page_Load calls
 * GetAccessToken and passes its result to getUserInfo. It redirects to default.aspx when a
 * matching user is found, and back to Login.aspx otherwise. getUserInfo reads the user name from
 * the id_token payload and looks up a local account with IsPost set. On a match, it sets the forms
 * authentication cookie and the CurrUser session entry.
 */
using BLL;
using BLL.Common;
using Microsoft.IdentityModel.Tokens;
using Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace FineUIPro.Web
{
    public partial class ssocallback : System.Web.UI.Page
    {
        #region 定义项
        private string code = string.Empty;
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            code = Request.Params["code"];
            if (string.IsNullOrEmpty(code))
            {
                Response.Redirect("~/Login.aspx");
                return;
            }

            // GetAccessToken returns null when the token call fails. getUserInfo then throws on
            // token.id_token, catches the exception and returns null, which leads to the
            // Login.aspx redirect below.
            AccessTokenModel res = GetAccessToken(code);
            Model.Sys_User user = getUserInfo(res);
            if (user == null)
            {
                Response.Redirect("~/Login.aspx");
                return;
            }

            Response.Redirect("~/default.aspx");
        }

        private AccessTokenModel GetAccessToken(string _code)
        {
            string clientId = Funs.ClientId;
            string clientSecret = Funs.ClientSecret;
            string callback_url = Funs.Redirect_url;
            string grant_type = "authorization_code";
            string scope = "profile openid";
            //获得授权码之后请求AccessToken的api是：

            string tokenUrl = System.Configuration.ConfigurationManager.AppSettings["SSOTokenUrl"];

            try
            {
                //client_id:应用程序ID
                //client_secret: AzureAD分发的client secret
                //redirect_uri: 授权完成之后web页面跳转的地址
                //scope(作用域):profile openid
                //获取access token后回跳的url，需要和调用 authorize 时的 RedirectURL 完全匹配。
                string data = "code=" + code
                              + "&client_id=" + clientId
                              + "&client_secret=" + clientSecret
                              + "&grant_type=" + grant_type
                              + "&redirect_uri=" + callback_url
                              + "&scope=" + scope;

                // The request body is a set of form-style key=value pairs built from the page's
                // code field, which holds the same value as _code. The reply is deserialized into
                // AccessTokenModel.
                var res = JsonConvert.DeserializeObject<AccessTokenModel>(HttpHelper.PostJsonByHttps(tokenUrl, data));
                return res;
            }
            catch (Exception ex)
            {
                BLL.ErrLogInfo.WriteLog(ex.Message);
            }
            return null;
        }

        private Model.Sys_User getUserInfo(AccessTokenModel token)
        {
            try
            {
                string username = string.Empty;
                // The id_token is a JWT: header, payload and signature separated by dots. Only the
                // base64url-decoded payload is used below, and a token with fewer than two
                // segments throws, so the method returns null.
                string[] array = token.id_token.Split('.');
                //JWT的头部承载两部分信息：声明类型和声明加密的算法
                Encoding.UTF8.GetString(Base64UrlEncoder.DecodeBytes(array[0]));

                //payload承载着需要传递的数据，另外，JWT默认是不加密的，任何人都可以读到，所以不要把秘密信息放在这个部分。
                var payload = Encoding.UTF8.GetString(Base64UrlEncoder.DecodeBytes(array[1]));
                JObject jObject = JObject.Parse(payload);
                // The cn claim wins when present. Otherwise preferred_username is cut at the first
                // @, so name@domain becomes name. With neither claim, username stays empty.
                if (jObject["cn"] != null)
                {
                    username = jObject["cn"].ToString();
                }
                else if (jObject["preferred_username"] != null)
                {
                    string name = jObject["preferred_username"].ToString();
                    username = name.Split('@')[0];
                }

                // 查询数据库 是否有对应账号的名称
                Sys_User user = (from t in Funs.DB.Sys_User
                        where t.Account == username && t.IsPost == true
                        select t).FirstOrDefault();
                // Only accounts whose IsPost is true match the query. The authentication cookie
                // set for a match is not persistent, so it lasts only for the browser session.
                if (user != null)
                {
                    FormsAuthentication.SetAuthCookie(username, false);
                    Session["CurrUser"] = user;
                }

                return user;
            }
            catch (Exception ex)
            {
                BLL.ErrLogInfo.WriteLog(ex.Message);
            }
            return null;
        }
    }
}
