/*
 * Returns, for the project id in the sId query value, its monthly cost report rows and its
 * man-hour plan as one JSON object. The cost rows come from a parameterised query on
 * Editor_CostReport, and the plan comes from the stored procedure Proc_ManHoursPlan. Both results
 * are serialised by JsonHelper.DataTableToJSON.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.common
{
    public class MainHandler : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            string eprojectId = context.Request["sId"].ToString();
            // Signed-in users only, as the cost report and man-hour pages that show this data (PageBase).
            if (context.Session["CurrUser"] == null)
            {
                // The sId value is read before this check, and the reply carries no body.
                context.Response.StatusCode = 400;
                return;
            }

            try
            {
                // Rows are ordered by Monthly, so the client gets them month by month.
                string strSql = @"SELECT [CostReportId]
      ,[EProjectId]
      ,[Monthly]
      ,[OrginalBudget]
      ,[ChangedBudget]
      ,[ActualCost]
      , [CommittedPRPO]
      ,[CommittedSSRs]
      ,[CostToComplete] FROM [Editor_CostReport] WHERE EProjectId=@eProjectId order by MonthLy ";
                SqlParameter[] parameter1 = new System.Collections.Generic.List<SqlParameter> {
                    new SqlParameter("@EProjectId", eprojectId)
                }.ToArray();


               
                string costJson = BLL.JsonHelper.DataTableToJSON(BLL.SQLHelper.GetDataTableRunText(strSql, parameter1));



                SqlParameter[] param = new SqlParameter[]
               {                  
                    new SqlParameter("@sId", eprojectId)
               };
                string procedureName = "Proc_ManHoursPlan";
                var resultTable = BLL.SQLHelper.RunProcedure(procedureName, param, "t");
                // Only the first table the procedure returns is used.
                string v_planJson= BLL.JsonHelper.DataTableToJSON(resultTable.Tables[0]);
               

                // The two JSON texts are joined as returned, as
                // {"json":costRows,"json1":planRows}.
                string jsonStr = "{\"json\":" + costJson+ ",\"json1\":" + v_planJson + "}";
                HttpContext.Current.Response.Write(jsonStr);
            }
            catch (Exception e)
            {
                throw e;
            }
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
