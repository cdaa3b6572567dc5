// Stand-in for the single sign-on service (the sign-in page and the OAuth 2.0 token address) that
// ssocallback.aspx works with; Web.config serves it at SignIn.ashx and points the token setting at it.
// GET ?account=A&redirect_uri=U plays the sign-in: it issues a one-time code for account A and sends the
// browser to U?code=... . POST code=... (the token request) answers with the token JSON, whose id_token
// (unsigned) names in preferred_username the account the code was issued for; an unknown or used code gets 400.
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Web;

namespace SignIn
{
    public class SignInHandler : IHttpHandler
    {
        static readonly ConcurrentDictionary<string, string> Codes = new ConcurrentDictionary<string, string>();

        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            var request = context.Request;
            var response = context.Response;
            if (request.HttpMethod == "GET")
            {
                string account = request.QueryString["account"], redirect = request.QueryString["redirect_uri"];
                if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(redirect))
                {
                    response.StatusCode = 400;
                    return;
                }
                string code = Guid.NewGuid().ToString("N");
                Codes[code] = account;
                response.Redirect(redirect + (redirect.Contains("?") ? "&" : "?") + "code=" + code, false);
                return;
            }
            string name;
            if (request.Form["code"] == null || !Codes.TryRemove(request.Form["code"], out name))
            {
                response.StatusCode = 400;
                response.Write("{\"error\":\"invalid_grant\"}");
                return;
            }
            string idToken = Part("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "."
                + Part("{\"preferred_username\":\"" + HttpUtility.JavaScriptStringEncode(name) + "\"}") + ".";
            response.ContentType = "application/json";
            response.Write("{\"token_type\":\"Bearer\",\"scope\":\"profile openid\",\"expires_in\":3600,"
                + "\"access_token\":\"" + Guid.NewGuid().ToString("N") + "\",\"id_token\":\"" + idToken + "\"}");
        }

        static string Part(string json)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
