/*
 * Builds the report of users who have not completed evaluations for a chosen month and binds it to
 * Grid4, with paging, page-size and sort handlers that rebind it. BindGrid4 turns the month in
 * txtStartTime into a date window and runs one of two stored procedures, picked by drpIsSpecial.
 * It converts the result rows into NoEvaluationUsers objects and builds one summary row per
 * evaluator. The first section groups rows by evaluator name and role; seven more sections take
 * only "Dep" rows and add one row per distinct user id in each evaluator column. All rows share
 * one running coIndex, and the whole list is paged in memory for the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using BLL;
using System.Data.SqlClient;
using System.Data;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Drawing.Imaging;

namespace FineUIPro.Web.Evaluation
{
    public partial class EvaluationReport : PageBase
    {
        /// <summary>
        /// Rebuilds the full list from the database on every call, so each page change, page-size
        /// change or sort reruns the stored procedure.
        /// </summary>
        public void BindGrid4()
        {
            //查询日期
            string Time2 = (DateTime.Parse(this.txtStartTime.Text + "-01").AddMonths(1)).ToString("yyyy-MM-dd");
            // The start is day 1 and the end is day 13 of the month after the one entered. For
            // example, input of month M in "yyyy-MM" form gives day 1 of M+1 and day 13 of M+1.
            // Input that is not in "yyyy-MM" form makes DateTime.Parse throw.
            string Time = (DateTime.Parse(this.txtStartTime.Text + "-13").AddMonths(1)).ToString("yyyy-MM-dd");
            List<NoEvaluationUsers> listh = new List<NoEvaluationUsers>();
            DataTable tabletem = new DataTable();
            // A value of "0" runs FN_NoEvaluationUsersReport; any other selected value runs
            // FN_Safety_NoEvaluationUsersReport with the same two parameters.
            if (drpIsSpecial.SelectedValue == "0")
            {
                tabletem = SQLHelper.GetDataTableRunText("exec FN_NoEvaluationUsersReport @StartDate,@EndDate", new SqlParameter[] { new SqlParameter("@StartDate", Time2), new SqlParameter("@EndDate", Time) });
            }
            else
            {
                tabletem = SQLHelper.GetDataTableRunText("exec FN_Safety_NoEvaluationUsersReport @StartDate,@EndDate", new SqlParameter[] { new SqlParameter("@StartDate", Time2), new SqlParameter("@EndDate", Time) });
            }
            // Newtonsoft writes a DataTable as an array of row objects, so this round trip maps
            // columns to NoEvaluationUsers properties by name.
            List<NoEvaluationUsers> list = JsonConvert.DeserializeObject<List<NoEvaluationUsers>>(JsonConvert.SerializeObject(tabletem));
            // With no rows, listh stays empty and the grid binds with a record count of zero.
            if (list.Count > 0)
            {
                // Skips rows whose Evaluate_UserName is null, empty or "AutoDep". It groups on
                // name plus role, so a user found under two roles gets two summary rows.
                var sqlM = list.Where(p => p.Evaluate_UserName != "" && p.Evaluate_UserName != null && p.Evaluate_UserName != "AutoDep").GroupBy(p => new { p.Evaluate_UserName, p.RoleName }).Select(p => new { p.Key.Evaluate_UserName, p.Key.RoleName }).ToList();
                int index = 0;
                foreach (var item in sqlM)
                {
                    //把人集合起来 
                    List<string> aaa = list.Where(p => p.Evaluate_UserName == item.Evaluate_UserName).Select(p => p.Contract_No).ToList();
                    // isEvaluate, RoleName and DepartName are copied from the first row with this
                    // name, not from the group key's role.
                    var infos = list.Where(p => p.Evaluate_UserName == item.Evaluate_UserName).FirstOrDefault();
                    NoEvaluationUsers itbr = new NoEvaluationUsers();
                    itbr.FoGuid = Guid.NewGuid().ToString();
                    // Joins contract numbers with a full-width comma, so ["A","B"] becomes "A，B".
                    // An empty list gives an empty string.
                    itbr.NotEvaluatedFoNo = string.Join("，", aaa);
                    itbr.Evaluate_UserName = infos.Evaluate_UserName;
                    itbr.UserName = infos.UserName;
                    itbr.isEvaluate = infos.isEvaluate;
                    itbr.RoleName = infos.RoleName;
                    itbr.DepartName = infos.DepartName;
                    // Only this first section fills lsContract_No; the rows added by the sections
                    // below leave it unset.
                    itbr.lsContract_No = aaa;
                    // coIndex keeps counting across all sections, so rows are numbered 0, 1, 2… in
                    // the order they are added.
                    itbr.coIndex = index;
                    listh.Add(itbr);
                    index++;
                }




                //正职part
                var sqlResult = list.Where(e => e.RoleName == "Dep").ToList();
                //执行项目组--》副所长
                var sqlOfCTSSEval = sqlResult.Where(p => p.CTSSEva != "" && p.CTSSEva != null).GroupBy(p => new { p.CTSSEva }).Select(p => new { p.Key.CTSSEva }).ToList();
                // This and the six loops after it follow one pattern. Each takes the distinct
                // non-empty values of one evaluator column among "Dep" rows and looks each one up
                // as a user id. It gathers the "Dep" contracts whose Evaluate_UserName equals that
                // user's Account. A user named in several columns, or already listed in the first
                // section, gets a separate row each time.
                foreach (var item in sqlOfCTSSEval)
                {
                    if (!string.IsNullOrEmpty(item.CTSSEva))
                    {
                        // The contract list is matched on the looked-up Account, not on the id
                        // itself. So if no "Dep" row has that Account as Evaluate_UserName,
                        // NotEvaluatedFoNo is empty.
                        var infos = Sys_UserService.GetUsersByUserId(item.CTSSEva);
                        // isEvaluate and RoleName come from the first "Dep" row whose CTSSEva
                        // equals this id.
                        var CTSSMan = sqlResult.Where(p => p.CTSSEva == item.CTSSEva).FirstOrDefault();
                        //把人集合起来 
                        List<string> aaa = sqlResult.Where(p => p.Evaluate_UserName == infos.Account).Select(p => p.Contract_No).ToList();
                        NoEvaluationUsers itbr = new NoEvaluationUsers();
                        itbr.FoGuid = Guid.NewGuid().ToString();
                        itbr.NotEvaluatedFoNo = string.Join("，", aaa);
                        itbr.Evaluate_UserName = infos.Account;
                        itbr.UserName = infos.UserName;
                        itbr.isEvaluate = CTSSMan.isEvaluate;
                        itbr.RoleName = CTSSMan.RoleName;
                        // This section uses a fixed department label. The MainCEva, UserREva and
                        // ConAREva sections instead look up the user's department through
                        // DepartService.
                        itbr.DepartName = "CTS/S";
                        itbr.coIndex = index;
                        listh.Add(itbr);
                        index++;
                    }

                }

                //CTS/S--》副所长/CTS/C
                var sqlOfCTSCEval = sqlResult.Where(p => p.CTSCEva != "" && p.CTSCEva != null).GroupBy(p => new { p.CTSCEva }).Select(p => new { p.Key.CTSCEva }).ToList();
                // Same pattern as the CTSSEva section, keyed on CTSCEva and labelled "CTS/C".
                foreach (var item in sqlOfCTSCEval)
                {
                    if (!string.IsNullOrEmpty(item.CTSCEva))
                    {
                        var infos = Sys_UserService.GetUsersByUserId(item.CTSCEva);
                        var CTSCMan = sqlResult.Where(p => p.CTSCEva == item.CTSCEva).FirstOrDefault();
                        //把人集合起来 
                        List<string> aaa = sqlResult.Where(p => p.Evaluate_UserName == infos.Account).Select(p => p.Contract_No).ToList();
                        NoEvaluationUsers itbr = new NoEvaluationUsers();
                        itbr.FoGuid = Guid.NewGuid().ToString();
                        itbr.NotEvaluatedFoNo = string.Join("，", aaa);
                        itbr.Evaluate_UserName = infos.Account;
                        itbr.UserName = infos.UserName;
                        itbr.isEvaluate = CTSCMan.isEvaluate;
                        itbr.RoleName = CTSCMan.RoleName;
                        itbr.DepartName = "CTS/C";
                        itbr.coIndex = index;
                        listh.Add(itbr);
                        index++;
                    }

                }


                //外审小组组长--》副所长
                var sqlOfMainCEval = sqlResult.Where(p => p.MainCEva != "" && p.MainCEva != null).GroupBy(p => new { p.MainCEva }).Select(p => new { p.Key.MainCEva }).ToList();
                // Same pattern, keyed on MainCEva. The department comes from the evaluator's own
                // DepartId.
                foreach (var item in sqlOfMainCEval)
                {
                    if (!string.IsNullOrEmpty(item.MainCEva))
                    {
                        var infos = Sys_UserService.GetUsersByUserId(item.MainCEva);
                        // Resolves the department name from the user record's DepartId instead of
                        // using a fixed label.
                        string DepartName = DepartService.GetDepartNameById(infos.DepartId);
                        var MainCMan = sqlResult.Where(p => p.MainCEva == item.MainCEva).FirstOrDefault();
                        //把人集合起来 
                        List<string> aaa = sqlResult.Where(p => p.Evaluate_UserName == infos.Account).Select(p => p.Contract_No).ToList();
                        NoEvaluationUsers itbr = new NoEvaluationUsers();
                        itbr.FoGuid = Guid.NewGuid().ToString();
                        itbr.NotEvaluatedFoNo = string.Join("，", aaa);
                        itbr.Evaluate_UserName = infos.Account;
                        itbr.UserName = infos.UserName;
                        itbr.isEvaluate = MainCMan.isEvaluate;
                        itbr.RoleName = MainCMan.RoleName;
                        itbr.DepartName = DepartName;
                        itbr.coIndex = index;
                        listh.Add(itbr);
                        index++;
                    }

                }

                //质量组组长--》副所长
                var sqlOfUserREval = sqlResult.Where(p => p.UserREva != "" && p.UserREva != null).GroupBy(p => new { p.UserREva }).Select(p => new { p.Key.UserREva }).ToList();
                // Same pattern as the MainCEva section, keyed on UserREva, with the department
                // resolved from the user's DepartId.
                foreach (var item in sqlOfUserREval)
                {
                    if (!string.IsNullOrEmpty(item.UserREva))
                    {
                        var infos = Sys_UserService.GetUsersByUserId(item.UserREva);
                        string DepartName = DepartService.GetDepartNameById(infos.DepartId);
                        var UserRMan = sqlResult.Where(p => p.UserREva == item.UserREva).FirstOrDefault();
                        //把人集合起来 
                        List<string> aaa = sqlResult.Where(p => p.Evaluate_UserName == infos.Account).Select(p => p.Contract_No).ToList();
                        NoEvaluationUsers itbr = new NoEvaluationUsers();
                        itbr.FoGuid = Guid.NewGuid().ToString();
                        itbr.NotEvaluatedFoNo = string.Join("，", aaa);
                        itbr.Evaluate_UserName = infos.Account;
                        itbr.UserName = infos.UserName;
                        itbr.isEvaluate = UserRMan.isEvaluate;
                        itbr.RoleName = UserRMan.RoleName;
                        itbr.DepartName = DepartName;
                        itbr.coIndex = index;
                        listh.Add(itbr);
                        index++;
                    }
                }

                //CTE/D--》副所长/CTE/DEB
                var sqlOfCTMT1Eval = sqlResult.Where(p => p.CTMT1Eva != "" && p.CTMT1Eva != null).GroupBy(p => new { p.CTMT1Eva }).Select(p => new { p.Key.CTMT1Eva }).ToList();
                // Same pattern, keyed on CTMT1Eva and labelled "CTE/D".
                foreach (var item in sqlOfCTMT1Eval)
                {
                    if (!string.IsNullOrEmpty(item.CTMT1Eva))
                    {
                        var infos = Sys_UserService.GetUsersByUserId(item.CTMT1Eva);
                        var CTMT1Man = sqlResult.Where(p => p.CTMT1Eva == item.CTMT1Eva).FirstOrDefault();
                        //把人集合起来 
                        List<string> aaa = sqlResult.Where(p => p.Evaluate_UserName == infos.Account).Select(p => p.Contract_No).ToList();
                        NoEvaluationUsers itbr = new NoEvaluationUsers();
                        itbr.FoGuid = Guid.NewGuid().ToString();
                        itbr.NotEvaluatedFoNo = string.Join("，", aaa);
                        itbr.Evaluate_UserName = infos.Account;
                        itbr.UserName = infos.UserName;
                        itbr.isEvaluate = CTMT1Man.isEvaluate;
                        itbr.RoleName = CTMT1Man.RoleName;
                        itbr.DepartName = "CTE/D";
                        itbr.coIndex = index;
                        listh.Add(itbr);
                        index++;
                    }
                }

                //CTE/D--》副所长/CTE/DEB
                var sqlOfCTMT2Eval = sqlResult.Where(p => p.CTMT2Eva != "" && p.CTMT2Eva != null).GroupBy(p => new { p.CTMT2Eva }).Select(p => new { p.Key.CTMT2Eva }).ToList();
                // Same pattern, keyed on CTMT2Eva, and also labelled "CTE/D". A user found in both
                // CTMT columns gets two rows with the same label.
                foreach (var item in sqlOfCTMT2Eval)
                {
                    if (!string.IsNullOrEmpty(item.CTMT2Eva))
                    {
                        var infos = Sys_UserService.GetUsersByUserId(item.CTMT2Eva);
                        var CTMT2Man = sqlResult.Where(p => p.CTMT2Eva == item.CTMT2Eva).FirstOrDefault();
                        //把人集合起来 
                        List<string> aaa = sqlResult.Where(p => p.Evaluate_UserName == infos.Account).Select(p => p.Contract_No).ToList();
                        NoEvaluationUsers itbr = new NoEvaluationUsers();
                        itbr.FoGuid = Guid.NewGuid().ToString();
                        itbr.NotEvaluatedFoNo = string.Join("，", aaa);
                        itbr.Evaluate_UserName = infos.Account;
                        itbr.UserName = infos.UserName;
                        itbr.isEvaluate = CTMT2Man.isEvaluate;
                        itbr.RoleName = CTMT2Man.RoleName;
                        itbr.DepartName = "CTE/D";
                        itbr.coIndex = index;
                        listh.Add(itbr);
                        index++;
                    }
                }


                //所领导-》CS
                var sqlOfConAREval = sqlResult.Where(p => p.ConAREva != "" && p.ConAREva != null).GroupBy(p => new { p.ConAREva }).Select(p => new { p.Key.ConAREva }).ToList();
                // Last section, keyed on ConAREva, with the department resolved from the user's
                // DepartId.
                foreach (var item in sqlOfConAREval)
                {
                    if (!string.IsNullOrEmpty(item.ConAREva))
                    {
                        var infos = Sys_UserService.GetUsersByUserId(item.ConAREva);
                        string DepartName = DepartService.GetDepartNameById(infos.DepartId);
                        var ConARMan = sqlResult.Where(p => p.ConAREva == item.ConAREva).FirstOrDefault();
                        //把人集合起来 
                        List<string> aaa = sqlResult.Where(p => p.Evaluate_UserName == infos.Account).Select(p => p.Contract_No).ToList();
                        NoEvaluationUsers itbr = new NoEvaluationUsers();
                        itbr.FoGuid = Guid.NewGuid().ToString();
                        itbr.NotEvaluatedFoNo = string.Join("，", aaa);
                        itbr.Evaluate_UserName = infos.Account;
                        itbr.UserName = infos.UserName;
                        itbr.isEvaluate = ConARMan.isEvaluate;
                        itbr.RoleName = ConARMan.RoleName;
                        itbr.DepartName = DepartName;
                        itbr.coIndex = index;
                        listh.Add(itbr);
                        index++;
                    }
                }



            }
            // The record count is the total across all sections before paging, so the pager can
            // show every page.
            this.Grid4.RecordCount = listh.Count;
            // Hands the whole in-memory list to GetPagedDataTable along with the grid, so only the
            // slice for the current page is bound.
            var table = this.GetPagedDataTable(Grid4, listh);
            Grid4.DataSource = table;
            Grid4.DataBind();

        }

        /// <summary>
        /// Stores the new page index on the grid before rebinding, so BindGrid4 can use it when it
        /// pages the rebuilt list.
        /// </summary>
        protected void Grid4_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid4.PageIndex = e.NewPageIndex;
            BindGrid4();
        }

        protected void ddlPageSize4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Takes the page size from the dropdown's value. The value must be an integer string,
            // or Convert.ToInt32 throws.
            Grid4.PageSize = Convert.ToInt32(ddlPageSize4.SelectedValue);
            BindGrid4();
        }

        protected void Grid4_Sort(object sender, GridSortEventArgs e)
        {
            // Stores the sort direction and field on the grid first, so the rebind can apply them
            // to the rebuilt list.
            Grid4.SortDirection = e.SortDirection;
            Grid4.SortField = e.SortField;
            BindGrid4();
        }

        protected void TabStrip1_TabIndexChanged(object sender, EventArgs e)
        {
        }

        protected void Window1_Close(object sender, EventArgs e)
        {
            // Closing Window1 refreshes Grid1, not Grid4.
            this.BindGrid1();
        }
    }
}
