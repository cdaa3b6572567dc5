/*
 * Answers a posted FoNo value with the FC_SESReport rows whose FO equals it, serialized as JSON.
 * The response body is empty when no rows match. The handler declares session access through
 * IRequiresSessionState.
 */
using Model;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;

namespace FineUIPro.Web.SES
{
    public class SESReport1 : IHttpHandler, IRequiresSessionState
    {
        public SGGLDB db = BLL.Funs.DB;

        JavaScriptSerializer j = new JavaScriptSerializer();
        private void ResponseError(HttpContext context)
        {
            context.Response.StatusCode = 500;
            context.Response.Write("No SES");
        }
        #region 获取FC_SESReport客户端回歸数据 + void ProcessRequest(HttpContext context)
        /// <summary>
        /// 获取FC_SESReport客户端回歸数据
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            string foNo = context.Request.Form["FoNo"];
            
            string ses = SESReportBrid(foNo);
            context.Response.Write(ses);
        }
        #endregion
        #region 通过FO号查询SES报价列表
        public string SESReportBrid(string FoNo)
        {
            string strJson = "";
            // Uses an exact match on FO. When there are no rows, the method returns an empty
            // string rather than "[]", so callers must handle an empty body.
            List<FC_SESReport> pageTable = db.FC_SESReport.Where(p => p.FO == FoNo).ToList();
            if (pageTable.Count > 0)
            {
                strJson = j.Serialize(pageTable);
            }
            return strJson;

        }
        #endregion
        /// <summary>
        /// Returning false tells ASP.NET not to reuse this handler instance, along with its
        /// serializer, for another request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
