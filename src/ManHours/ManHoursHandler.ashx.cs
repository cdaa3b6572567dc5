/*
 * Returns the current month's man-hour plan list for one user as JSON over HTTP. The handler reads
 * the current user from session and answers 400 when it is absent. It restricts the requested
 * UserId to the caller's own id unless the caller is account "gly" or matches the given role or
 * department. It builds the yyyyMM key from today's date and writes the PlanService result as
 * JSON.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace FineUIPro.Web.ManHours
{
    /// <summary>
    /// ManHoursHandler 的摘要说明
    /// </summary>
    public class ManHoursHandler : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            // The UserId parameter is read before any session check; it may be replaced below.
            string userId = context.Request["UserId"].ToString();
            Model.Sys_User currUser = context.Session["CurrUser"] as Model.Sys_User;
            if (currUser == null)
            {
                context.Response.StatusCode = 400;
                return;
            }
            // As ManHours' Edit/New: the administrator, the man-hours role and department pick any user, others get their own.
            if (!(currUser.Account == "gly" || currUser.RoleId == "39be6729-aecc-46cb-bfe2-08e6974c557f" || currUser.DepartId == "01ED3DA9-589A-494C-9188-94BFD6DC761E"))
            {
                // Callers without the privileges get their own id, whatever UserId they sent.
                userId = currUser.UserId;
            }
            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            // The month is zero-padded, so May 2024 gives "2024" + "05" = "202405".
            string json = BLL.JsonHelper.DataTableToJSON(BLL.PlanService.GetList(year.ToString()+month.ToString("00"), userId));
            HttpContext.Current.Response.Write(json);
            // Ends the response so that nothing else is written after the JSON.
            HttpContext.Current.Response.End();
        }

        public bool IsReusable
        {
            get
            {
                // False, so ASP.NET does not reuse one instance for several requests.
                return false;
            }
        }
    }
}
