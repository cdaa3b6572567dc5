/*
 * Exposes five SOAP web methods that read reporting data from the SQL database and return it as
 * JSON text. Each method builds a SQL statement or stored-procedure call and runs it through
 * SQLHelper.GetDataTableRunText. A non-empty result is serialized with JsonHelper.DataTableToJson.
 * When the query returns no rows, the method returns a fixed Chinese message string instead of
 * JSON, so a client must tell the two apart by their content. No state is shared between calls,
 * and each method runs on its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Services;
using BLL;
using Model;

namespace FineUIPro.Web
{
    /// <summary>
    /// WebService 的摘要说明
    /// </summary>
    [WebService(Namespace = "https://service.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class MyWebService : System.Web.Services.WebService
    {
        #region eval教程Interface
        [WebMethod(Description = "根据月份获取评价记录,年和月用-隔开")]
        public string GetContractEvaluation(string month)
        {
            // DateTime.Parse throws a FormatException when month is not a parseable year-month
            // such as yyyy-MM, so malformed input surfaces as a SOAP fault rather than as a
            // message string.
            var firstDay = DateTime.Parse(month + "-01");
            // Both bounds are moved one month forward. For an input month M, firstDay becomes the
            // first day of the month after M, and lastDay becomes the twelfth day of that same
            // following month.
            firstDay = firstDay.AddMonths(1);
            string firstDayOfMonth = firstDay.ToString("yyyy-MM-dd");
            var lastDay = DateTime.Parse(month + "-12");
            lastDay = lastDay.AddMonths(1);
            string lastDayOfMonth = lastDay.ToString("yyyy-MM-dd");

            //根据month获取评价记录
            SqlParameter[] parameter = new List<SqlParameter>()
            {
                new SqlParameter("@firstDay", firstDayOfMonth),
                new SqlParameter("@lastDay", lastDayOfMonth)
            }.ToArray();
            // The two bounds are sent as yyyy-MM-dd strings, and FN_Evaluation_Interface decides
            // how they filter the evaluations.
            DataTable newtable = SQLHelper.GetDataTableRunText("exec FN_Evaluation_Interface @firstDay,@lastDay", parameter);
            if (newtable.Rows.Count > 0)
            {
                return JsonHelper.DataTableToJson(newtable);
            }
            return "该月份没有评价记录";
        }
        #endregion

        #region FC List Interface
        [WebMethod(Description = "获取FC List 列表")]
        public string GetFCList()
        {
            string str = "SELECT * from View_FC_SESRelatedData ";
            DataTable table = SQLHelper.GetDataTableRunText(str, null);
            if (table.Rows.Count > 0)
            {
                return JsonHelper.DataTableToJson(table);
            }
            return "没有记录";
        }
        #endregion
        #region SES Report Interface
        [WebMethod(Description = "根据SES_Confirmed_on最近月份获取 SES Report 列表")]
        public string GetSESReport(string lastMonth)
        {
            // Rows with no SES confirmation date, either NULL or an empty string, are always
            // selected. The clause appended below is joined with OR, so it widens the result
            // instead of narrowing it.
            var str = @"SELECT  Accepted, Blocked , Start_Date, End_Date,Created_by, TECO_Date, SES_No,  Work_Order,
                                      Short_Descrption, FO, Item,  Vendor_Name,SSR_budget,Contractor_quotation,SSR_Actual_cost, 
		                              WBS,Created_on,Claim_sheets_receive, SES_Confirmed_on, Invoiced_on, Payment_made_on, 
		                              Requisitioner, Currency,    Tax_rate,Changed_by, Deviation, Deviation_Percentage,Long_text,
		                              Function_location, Main_work_center,Work_Center,Cost_center,Network, Contractor_duration,
		                              Engineer_confirmed_o, BoQ_confirmation_dur,  Settlement_duration,Invoice_duration,Payment_duration
		                         FROM FC_SESReport 
								WHERE SES_Confirmed_on IS NULL or SES_Confirmed_on='' ";
            // When Funs.GetNewInt yields no value for lastMonth, the query is never run and a
            // prompt asking for the month count is returned instead.
            int? newMonth = Funs.GetNewInt(lastMonth);
            if (newMonth.HasValue)
            {
                // DATEDIFF(MONTH) counts calendar-month boundaries crossed. With lastMonth = 2, a
                // row confirmed on any day of the current month or the two preceding months
                // passes. Confirmation dates later than today give a negative difference and also
                // pass.
                str += " OR DATEDIFF(MONTH, SES_Confirmed_on, GETDATE()) <= @lastMonth";
                SqlParameter[] parameter = new List<SqlParameter>()
                {
                new SqlParameter("@lastMonth", newMonth.Value)
                }.ToArray();
                DataTable newtable = SQLHelper.GetDataTableRunText(str, parameter);
                if (newtable.Rows.Count > 0)
                {
                    return JsonHelper.DataTableToJson(newtable);
                }
                return "没有记录";
            }
            else
            {
                return "请输入最近月份！";
            }

        }
        #endregion
        #region SSR Collection Interface
        [WebMethod(Description = "获取 SSR Collection 列表")]
        public string GetSSRCollection()
        {
            // WorkOrderOp is 'WorkOrder-Op' only when both values are present. Otherwise ISNULL
            // turns the missing one into an empty string, so a single present value is returned
            // alone and two missing values give an empty string. Style 23 formats the dates as
            // yyyy-mm-dd.
            string str = @"select [SSRId], [SES_No], 
                                    (CASE WHEN WorkOrder IS NOT NULL AND Op IS NOT NULL
		                                    THEN WorkOrder + '-' + Op
		                                    ELSE (ISNULL(WorkOrder,'') + ISNULL(Op,'')) END) AS WorkOrderOp,
                                    [RequisitionerId], [RequisitionerName], [DepartmentId], 
                                    [DepartmentName], 
                                    CONVERT(nvarchar(10),SubmmisionDate,23) AS SubmmisionDate, 
                                    CONVERT(nvarchar(10),ReturnDate,23) AS ReturnDate, 
                                    CONVERT(nvarchar(10),CompletionDate,23) as CompletionDate,  
                                    [ContractNo], [Address], [Remark], 
                                     CONVERT(nvarchar(10),InputDate,23) as InputDate,
                                    [IsRetruned], [RetrunDuration], [NotRetrunDuration], [ContractAdmin]
                                from SSR ";

            DataTable table = SQLHelper.GetDataTableRunText(str, null);
            if (table.Rows.Count > 0)
            {
                return JsonHelper.DataTableToJson(table);
            }
            return "没有记录";

        }
        #endregion
        #region  WebService Sys_User infomation
        [WebMethod(Description = "获取用户账号，名称，部门信息")]
        public string GetUserInfo()
        {
            // The LEFT JOIN keeps users with no matching department, and their DepartCode comes
            // back as null in the JSON.
            string str = @"SELECT  Account,UserName,d.DepartCode FROM dbo.Sys_User u
                              LEFT JOIN dbo.Base_Depart d ON d.DepartId = u.DepartId";
            DataTable table = SQLHelper.GetDataTableRunText(str, null);
            if (table.Rows.Count > 0)
            {
                return JsonHelper.DataTableToJson(table);
            }
            return "没有记录";
        }
        #endregion
    }
}
