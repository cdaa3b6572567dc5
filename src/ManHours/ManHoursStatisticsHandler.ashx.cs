/*
 * Answers an HTTP request with man-hours data as JSON written straight to the response. The sId
 * request value is split on '@', and its second part is tried in turn as a department id, a user
 * id and a project id. Each lookup that finds something adds one parameter for
 * Proc_ManHoursStatisticsGrid2, together with a start date two years back. For D2 and UD ids the
 * reply also carries the department's month-set rows under SetJson, beside the procedure rows
 * under json. Any other prefix sends the procedure rows alone.
 */
using System;
using BLL;
using System.Web;
using System.Web.SessionState;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Model;

namespace FineUIPro.Web.ManHours
{
    /// <summary>
    /// ManHoursStatisticsHandler 的摘要说明
    /// </summary>
    public class ManHoursStatisticsHandler : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {

            string sId;
         
            DateTime year = DateTime.Now;
            year = year.AddYears(-2);
            string Start = year.ToString("yyyyMM");
            year = DateTime.Now;
            string End = year.ToString("yyyyMM"); ;
            // A request without sId fails here with a null reference, before the try block.
            sId = context.Request["sId"].ToString();
            try
            {
                String[] yuan = sId.Split('@');
                // The second part is a DepartId for D1 and D2 nodes but a UserId for UD nodes. The
                // same value goes to all three lookups, and only those that match add a parameter.
                String departId = yuan[1];
                Model.Base_Depart Depart = DepartService.GetDepartById(departId);
                List<SqlParameter> listStr = new List<SqlParameter>();
                // A department named CTE adds no @departId, so the procedure gets no department
                // filter for it.
                if (Depart != null && Depart.DepartName != "CTE")
                {
                    listStr.Add(new SqlParameter("@departId", Depart.DepartId));
                }
                 Model.View_Sys_Users user = Sys_UserService.GetCTEUserByUserId(departId);
                if (user!=null)
                {
                    listStr.Add(new SqlParameter("@userId", user.UserId));
                }
                Model.Editor_EProject eproject = EProjectService.GeteProjectById(departId);
                if (eproject != null)
                {
                    listStr.Add(new SqlParameter("@eprojectId", eproject.EProjectId));
                }
                // Always sent: the date two years before now, with no extra month taken off as in
                // WorkLoadData.
                listStr.Add(new SqlParameter("@startDate", DateTime.Now.AddYears(-2)));
                SqlParameter[] strSqlParameter0 = listStr.ToArray();
                string PageSetJson = "";
                if (yuan[0].ToString() == "D2")
                {
                    // The years are the current one, the two before and the next, matched as
                    // quoted strings; only DepartId is passed as a parameter.
                    DataTable SetDt = SQLHelper.GetDataTableRunText(@" SELECT * FROM Sys_ActualManHourMonthSet 
                                       where  Years in ('"
                                     + (DateTime.Now.Year - 1).ToString() + "','" + (DateTime.Now.Year - 2).ToString() + "','" + DateTime.Now.Year.ToString() + "','" + (DateTime.Now.Year + 1).ToString()
                                     + "')  and DepartId=@DepartId", new SqlParameter[] { new SqlParameter("@DepartId", yuan[1].ToString()) });
                    if (SetDt != null && SetDt.Rows.Count > 0)
                    {

                        PageSetJson = JsonHelper.DataTableToJSON(SetDt);

                    }
                    string strJson0 = JsonHelper.DataTableToJSON(SQLHelper.GetDataTableRunProc("Proc_ManHoursStatisticsGrid2", strSqlParameter0));


                    // The reply is built by concatenating two strings that are already serialized.
                    string allJson0 = "{\"json\":" + strJson0 + ",\"SetJson\":" + PageSetJson + "}";
                    HttpContext.Current.Response.Write(allJson0);
                }
                else if (yuan[0].ToString() == "UD")
                {
                    // For a user node the month-set lookup uses the third part, the user's
                    // department, not the user id.
                    DataTable SetDt = SQLHelper.GetDataTableRunText(@" SELECT * FROM Sys_ActualManHourMonthSet 
                                       where  Years in ('"
                                     + (DateTime.Now.Year - 1).ToString() + "','" + (DateTime.Now.Year - 2).ToString() + "','" + DateTime.Now.Year.ToString() + "','" + (DateTime.Now.Year + 1).ToString()
                                     + "')  and DepartId=@DepartId", new SqlParameter[] { new SqlParameter("@DepartId", yuan[2]) });
                    if (SetDt != null && SetDt.Rows.Count > 0)
                    {
                        PageSetJson = JsonHelper.DataTableToJSON(SetDt);
                    }

                    string strJson0 = JsonHelper.DataTableToJSON(SQLHelper.GetDataTableRunProc("Proc_ManHoursStatisticsGrid2", strSqlParameter0));
                    string allJson0 = "{\"json\":" + strJson0 + ",\"SetJson\":" + PageSetJson + "}";
                    HttpContext.Current.Response.Write(allJson0);
                }
                else
                {
                    // Here the body is the bare table JSON without the json/SetJson wrapper, so
                    // the client has to handle both shapes.
                    string strJson0 = JsonHelper.DataTableToJSON(SQLHelper.GetDataTableRunProc("Proc_ManHoursStatisticsGrid2", strSqlParameter0));
                    HttpContext.Current.Response.Write(strJson0);
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Returning false makes ASP.NET create a fresh handler for each request.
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
