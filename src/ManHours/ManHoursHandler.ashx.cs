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
            string userId = context.Request["UserId"].ToString();
            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            // The period is year and month joined without padding: March 2024 gives "20243",
            // November 2024 gives "202411".
            string json = BLL.JsonHelper.DataTableToJSON(BLL.PlanService.GetList(year.ToString()+month.ToString(), userId));
            HttpContext.Current.Response.Write(json);
            HttpContext.Current.Response.End();
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
