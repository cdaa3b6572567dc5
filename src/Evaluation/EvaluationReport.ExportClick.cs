/*
 * For the month typed in txtStartTime, derives a query window and a longer look-back window,
 * builds SQL parameter arrays, and runs a not-evaluated and an evaluated report procedure, taking
 * the FN_Safety_ variants when drpIsSpecial is not "0". Each result is collapsed into
 * NoEvaluationUsers entries, one per evaluator and pass, each carrying that evaluator's contract
 * numbers joined into one string. Open View_FC_SESRelatedData rows, split on one discipline id by
 * the same drop-down, go with these lists to Export or SafeyExport on a new thread. Every list is
 * complete before that thread starts; the click then returns and registers the showProcessBar()
 * script.
 */
using BLL;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Evaluation
{
    /// <summary>
    /// 承包商评价报表页面
    /// </summary>
    public partial class EvaluationReport : PageBase
    {
        /// <summary>
        /// Everything up to thread.Start() runs synchronously on the request thread. The export
        /// itself runs on the new thread, which keeps going after this handler has returned.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Clears the page fields percent and url before a new export thread begins. These are
            // class-level state, not locals.
            percent = 0;
            url = "";
            // txtStartTime must hold a year-month text so that appending "-01" or "-13" gives a
            // parseable date. DateTime.Parse throws a FormatException if the box is empty or in
            // another form.
            var startDate = DateTime.Parse(this.txtStartTime.Text + "-01");
            // The query window is the month after the one chosen. For chosen month M, Start
            // becomes day 1 of month M+1 and End becomes day 13 of month M+1, and a December entry
            // rolls into January of the next year. Both values are sent as "yyyy-MM-dd" strings.
            startDate = startDate.AddMonths(1);
            string Start = startDate.ToString("yyyy-MM-dd");
            var endDate = DateTime.Parse(this.txtStartTime.Text + "-13");
            endDate = endDate.AddMonths(1);
            string End = endDate.ToString("yyyy-MM-dd");
            // Six arrays with equal values are built so that each array handed on below has its
            // own SqlParameter objects. A SqlParameter can sit in only one SqlParameterCollection
            // at a time, so one shared set could not be attached to two commands.
            List<System.Data.SqlClient.SqlParameter> jzParList = new List<System.Data.SqlClient.SqlParameter>();
            jzParList.Add(new System.Data.SqlClient.SqlParameter("@StartTime", Start));
            jzParList.Add(new System.Data.SqlClient.SqlParameter("@EndTime", End));
            var overParList = jzParList.ToArray();

            List<System.Data.SqlClient.SqlParameter> yjsParList = new List<System.Data.SqlClient.SqlParameter>();
            yjsParList.Add(new System.Data.SqlClient.SqlParameter("@StartTime", Start));
            yjsParList.Add(new System.Data.SqlClient.SqlParameter("@EndTime", End));
            var extScoreParList = yjsParList.ToArray();

            List<System.Data.SqlClient.SqlParameter> rightxParList = new List<System.Data.SqlClient.SqlParameter>();
            rightxParList.Add(new System.Data.SqlClient.SqlParameter("@StartTime", Start));
            rightxParList.Add(new System.Data.SqlClient.SqlParameter("@EndTime", End));
            var bigDepartParList = rightxParList.ToArray();

            List<System.Data.SqlClient.SqlParameter> wxParList = new List<System.Data.SqlClient.SqlParameter>();
            wxParList.Add(new System.Data.SqlClient.SqlParameter("@StartTime", Start));
            wxParList.Add(new System.Data.SqlClient.SqlParameter("@EndTime", End));
            var departParList = wxParList.ToArray();

            List<System.Data.SqlClient.SqlParameter> zxmParList = new List<System.Data.SqlClient.SqlParameter>();
            zxmParList.Add(new System.Data.SqlClient.SqlParameter("@StartTime", Start));
            zxmParList.Add(new System.Data.SqlClient.SqlParameter("@EndTime", End));
            var unCheckParList = zxmParList.ToArray();

            List<System.Data.SqlClient.SqlParameter> ldhyParList = new List<System.Data.SqlClient.SqlParameter>();
            ldhyParList.Add(new System.Data.SqlClient.SqlParameter("@StartTime", Start));
            ldhyParList.Add(new System.Data.SqlClient.SqlParameter("@EndTime", End));
            var evalTimeParList = ldhyParList.ToArray();

            //按年度日期统计绩效
            var OneYearStartDate = DateTime.Parse(this.txtStartTime.Text + "-01");
            // Look-back window: from day 1 of the month 25 months before the chosen month, to day
            // 13 of the month before it. For chosen month M that is M-25 day 1 through M-1 day 13.
            OneYearStartDate = OneYearStartDate.AddMonths(-25);
            var OneYearEndDate = DateTime.Parse(this.txtStartTime.Text + "-13");
            OneYearEndDate = OneYearEndDate.AddMonths(-1);

            List<System.Data.SqlClient.SqlParameter> yearToDateParList = new List<System.Data.SqlClient.SqlParameter>();
            // These parameters carry DateTime objects rather than the formatted strings used for
            // Start and End, so SQL receives typed date values.
            yearToDateParList.Add(new System.Data.SqlClient.SqlParameter("@StartTime", OneYearStartDate));
            yearToDateParList.Add(new System.Data.SqlClient.SqlParameter("@EndTime", OneYearEndDate));
            var yearToDateParList1 = yearToDateParList.ToArray();


            // drpIsSpecial "0" runs FN_NoEvaluationUsersReport, and any other value runs
            // FN_Safety_NoEvaluationUsersReport. New SqlParameter objects are created inline,
            // which leaves the arrays above unattached for the export thread.
            System.Data.DataTable dtableNoEval = new System.Data.DataTable();
            if (this.drpIsSpecial.SelectedValue == "0")
            {
                dtableNoEval = SQLHelper.GetDataTableRunText("exec FN_NoEvaluationUsersReport @StartTime,@EndTime", new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@StartTime", Start), new System.Data.SqlClient.SqlParameter("@EndTime", End) });
            }
            else
            {
                dtableNoEval = SQLHelper.GetDataTableRunText("exec FN_Safety_NoEvaluationUsersReport @StartTime,@EndTime", new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@StartTime", Start), new System.Data.SqlClient.SqlParameter("@EndTime", End) });
            }
            // Created before the row check, so an empty list rather than null reaches the export
            // thread when the procedure returns nothing.
            List<EvaluationReport.NoEvaluationUsers> NoEvalUserList = new List<EvaluationReport.NoEvaluationUsers>();

            // Converts the DataTable to typed objects by a JSON round trip. Json.NET writes each
            // row as an object keyed by column name. Deserialization then fills the
            // NoEvaluationUsers properties whose names match those columns; columns with no
            // matching property are ignored, and unmatched properties keep their defaults.
            var NoEvalList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<EvaluationReport.NoEvaluationUsers>>(Newtonsoft.Json.JsonConvert.SerializeObject(dtableNoEval));
           
            // With no rows, every pass below is skipped and NoEvalUserList stays empty.
            if (NoEvalList.Count>0)
            {
                    // First pass: one entry per distinct (Evaluate_UserName, RoleName) pair,
                    // ignoring rows whose Evaluate_UserName is null, empty or "AutoDep". An
                    // account that appears under two roles therefore yields two entries.
                    var tempNoEvalUsersCTO = NoEvalList.Where(p => p.Evaluate_UserName != "" &&p.Evaluate_UserName != null&& p.Evaluate_UserName != "AutoDep").Select(p => new { p.Evaluate_UserName, p.RoleName }).GroupBy(p => new { p.Evaluate_UserName, p.RoleName }).Select(p => new { p.Key.Evaluate_UserName, p.Key.RoleName }).ToList();
                    // j numbers the entries in the order they are added. It keeps counting through
                    // every later pass, so coIndex runs 0, 1, 2 and onward over the whole
                    // NoEvalUserList without gaps.
                    int j = 0;
                    foreach (var item in tempNoEvalUsersCTO)
                    {
                        // Collects every contract of this evaluator and role, duplicates included.
                        // Example: rows (u1, R, C1), (u1, R, C2) and (u2, R, C3) give u1 the text
                        // "C1，C2" and u2 the text "C3", joined with the full-width comma.
                        var tempNoContracts = NoEvalList.Where(p => p.Evaluate_UserName == item.Evaluate_UserName && p.RoleName == item.RoleName).Select(p => p.Contract_No).ToList();
                        // UserName, isEvaluate and DepartName come from the first matching row
                        // only. If the rows of one pair differ in these fields, the later values
                        // are not used.
                        var tempM = NoEvalList.FirstOrDefault(p => p.Evaluate_UserName == item.Evaluate_UserName && p.RoleName == item.RoleName);
                        var t = new EvaluationReport.NoEvaluationUsers();
                        t.FoGuid = Guid.NewGuid().ToString();
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempM.Evaluate_UserName;
                            t.UserName = tempM.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = tempM.DepartName;
                            // lsContract_No keeps the same contract numbers as a list. Only this
                            // first pass fills it; the role-column passes below leave it unset.
                            t.lsContract_No = tempNoContracts;

                            t.coIndex = j;
                            NoEvalUserList.Add(t);
                            j++;
                    }
                    #region 监理
                    //CTS分部经理经理评价
                    var tempNoEvalUserCTS = NoEvalList.Where(p => p.RoleName == "Dep").ToList();
                    // The remaining passes read only the rows whose RoleName is "Dep" and ignore
                    // Evaluate_UserName, so "AutoDep" rows with that role count here. This pass
                    // adds one entry per distinct non-empty CTSSEva id, with the contracts of all
                    // Dep rows that name it.
                    foreach (var item in tempNoEvalUserCTS.Where(p => p.CTSSEva != "" && p.CTSSEva != null).Select(p => new { CTSSEva = p.CTSSEva }).GroupBy(p => new { p.CTSSEva }).Select(p => new { CTSSEva = p.Key.CTSSEva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.CTSSEva))
                        {
                            // The column holds a user id, not an account. The user record is
                            // looked up so the entry shows that user's Account and UserName.
                            // isEvaluate and RoleName still come from the first row naming the id,
                            // so RoleName is always "Dep".
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.CTSSEva);
                            var tempM = tempNoEvalUserCTS.FirstOrDefault(p => p.CTSSEva == item.CTSSEva);//评价人角色
                            var tempNoContracts = tempNoEvalUserCTS.Where(p=>p.CTSSEva == item.CTSSEva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                            
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account;
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            // This pass writes a fixed department label instead of looking one up.
                            // The CTSCEva pass uses "CTS/C", and both CTM technical passes share
                            // "CTM/T".
                            t.DepartName = "CTS/S";
                            t.coIndex = j;
                            NoEvalUserList.Add(t);
                            j++;
                        }
                    }

                    //CTS分部主管总监评价
                    foreach (var item in tempNoEvalUserCTS.Where(p => p.CTSCEva != "" && p.CTSCEva != null).Select(p => new { CTSCEva = p.CTSCEva }).GroupBy(p => new { p.CTSCEva }).Select(p => new { CTSCEva = p.Key.CTSCEva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.CTSCEva))
                        {
                            // Same steps keyed on CTSCEva. A user whose id appears in both CTSSEva
                            // and CTSCEva gets two separate entries, one from each pass.
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.CTSCEva);
                            var tempM = tempNoEvalUserCTS.FirstOrDefault(p => p.CTSCEva == item.CTSCEva);//评价人角色
                            var tempNoContracts = tempNoEvalUserCTS.Where(p => p.CTSCEva == item.CTSCEva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                                t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                                t.Evaluate_UserName = tempUser.Account; //登录账号
                                t.UserName = tempUser.UserName; //姓名
                                t.isEvaluate = tempM.isEvaluate;
                                t.RoleName = tempM.RoleName;
                                t.DepartName = "CTS/C";
                                t.coIndex = j;
                                NoEvalUserList.Add(t);
                                j++;
                        }
                    }
                    #endregion

                    #region CTM监理  
                    //CTS分部-主管总监
                    foreach (var item in tempNoEvalUserCTS.Where(p => p.MainCEva != "" && p.MainCEva != null).Select(p => new { MainCEva = p.MainCEva }).GroupBy(p => new { p.MainCEva }).Select(p => new { MainCEva = p.Key.MainCEva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.MainCEva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.MainCEva);


                            // For MainCEva the department is not a fixed label. It is the name of
                            // the department of the looked-up user, found through DepartService
                            // from the user's DepartId.
                            var DepartName = BLL.DepartService.GetDepartNameById(tempUser.DepartId);


                            var tempM = tempNoEvalUserCTS.FirstOrDefault(p => p.MainCEva == item.MainCEva);//评价人角色
                            var tempNoContracts = tempNoEvalUserCTS.Where(p => p.MainCEva == item.MainCEva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                            
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account; //登录账号
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = DepartName;
                            t.coIndex = j;
                            NoEvalUserList.Add(t);
                            j++;
                        }
                    }
                    #endregion

                    #region CTM用户代表，新增助理用户代表
                    // Selects the same "Dep" rows as tempNoEvalUserCTS, as a separate list that
                    // the next four passes read.
                    var tempNoEvalUserCTM = NoEvalList.Where(p => p.RoleName == "Dep").ToList();
                    foreach (var item in tempNoEvalUserCTM.Where(p => p.UserREva != "" && p.UserREva != null).Select(p => new { UserREva = p.UserREva }).GroupBy(p => new { p.UserREva }).Select(p => new { UserREva = p.Key.UserREva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.UserREva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.UserREva);
                            // UserREva entries, like MainCEva, take the department name of the
                            // looked-up user rather than a fixed label.
                            var DepartName = BLL.DepartService.GetDepartNameById(tempUser.DepartId);


                            var tempM = tempNoEvalUserCTM.FirstOrDefault(p => p.UserREva == item.UserREva);//评价人角色 
                            var tempNoContracts = tempNoEvalUserCTM.Where(p => p.UserREva == item.UserREva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                            
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account; //登录账号
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = DepartName;
                            t.coIndex = j;
                            NoEvalUserList.Add(t);
                            j++;
                        }
                    }


                    // The CTMT1Eva and CTMT2Eva passes both label entries "CTM/T". An id found in
                    // both columns therefore produces two entries with the same account and
                    // department text, which differ only in FoGuid, coIndex and their contract
                    // lists.
                    foreach (var item in tempNoEvalUserCTM.Where(p => p.CTMT1Eva != "" && p.CTMT1Eva != null).Select(p => new { CTMT1Eva = p.CTMT1Eva }).GroupBy(p => new { p.CTMT1Eva }).Select(p => new { CTMT1Eva = p.Key.CTMT1Eva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.CTMT1Eva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.CTMT1Eva);
                            var tempM = tempNoEvalUserCTM.FirstOrDefault(p => p.CTMT1Eva == item.CTMT1Eva);//评价人角色 
                            var tempNoContracts = tempNoEvalUserCTM.Where(p => p.CTMT1Eva == item.CTMT1Eva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                            
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account; //登录账号
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = "CTM/T";
                            t.coIndex = j;
                            NoEvalUserList.Add(t);
                            j++;
                        }
                    }


                    foreach (var item in tempNoEvalUserCTM.Where(p => p.CTMT2Eva != "" && p.CTMT2Eva != null).Select(p => new { CTMT2Eva = p.CTMT2Eva }).GroupBy(p => new { p.CTMT2Eva }).Select(p => new { CTMT2Eva = p.Key.CTMT2Eva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.CTMT2Eva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.CTMT2Eva);
                            var tempM = tempNoEvalUserCTM.FirstOrDefault(p => p.CTMT2Eva == item.CTMT2Eva);//评价人角色 
                            var tempNoContracts = tempNoEvalUserCTM.Where(p => p.CTMT2Eva == item.CTMT2Eva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();

                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account; //登录账号
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = "CTM/T";
                            t.coIndex = j;

                            NoEvalUserList.Add(t);
                            j++;
                        }
                    }

                    // ConAREva is the last pass and again resolves the department through the
                    // user's DepartId. After it, j equals the number of entries in NoEvalUserList.
                    foreach (var item in tempNoEvalUserCTM.Where(p => p.ConAREva != "" && p.ConAREva != null).Select(p => new { ConAREva = p.ConAREva }).GroupBy(p => new { p.ConAREva }).Select(p => new { ConAREva = p.Key.ConAREva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.ConAREva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.ConAREva);
                            var DepartName = BLL.DepartService.GetDepartNameById(tempUser.DepartId);
                            var tempM = tempNoEvalUserCTM.FirstOrDefault(p => p.ConAREva == item.ConAREva);//评价人角色 
                            var tempNoContracts = tempNoEvalUserCTM.Where(p => p.ConAREva == item.ConAREva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account; //登录账号
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = DepartName;
                            t.coIndex = j;
                            NoEvalUserList.Add(t);
                            j++;
                        }
                    }

                    #endregion
            }
            
                // The evaluated side repeats the whole procedure with FN_EvaluationUsersReport or
                // FN_Safety_EvaluationUsersReport over the same Start and End window, and fills
                // EvalUserList. Its entries use the same NoEvaluationUsers type.
                System.Data.DataTable dtable = new System.Data.DataTable();
                if (this.drpIsSpecial.SelectedValue == "0")
                {
                    dtable = SQLHelper.GetDataTableRunText("exec FN_EvaluationUsersReport @StartTime,@EndTime", new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@StartTime", Start), new System.Data.SqlClient.SqlParameter("@EndTime", End) });
                }
                else
                {
                    dtable = SQLHelper.GetDataTableRunText("exec FN_Safety_EvaluationUsersReport @StartTime,@EndTime", new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@StartTime", Start), new System.Data.SqlClient.SqlParameter("@EndTime", End) });
                }
                List<EvaluationReport.NoEvaluationUsers> EvalUserList = new List<EvaluationReport.NoEvaluationUsers>();

                var temp1 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<EvaluationReport.NoEvaluationUsers>>(Newtonsoft.Json.JsonConvert.SerializeObject(dtable));

                // temp1 plays the part NoEvalList plays above. If the procedure returns no rows,
                // EvalUserList goes to the export thread empty.
                if (temp1.Count > 0)
                {
                    var tempNoEvalUsersCTO = temp1.Where(p => p.Evaluate_UserName != "" && p.Evaluate_UserName != null && p.Evaluate_UserName != "AutoDep").Select(p => new { p.Evaluate_UserName, p.RoleName }).GroupBy(p => new { p.Evaluate_UserName, p.RoleName }).Select(p => new { p.Key.Evaluate_UserName, p.Key.RoleName }).ToList();
                    // This is a separate counter, so coIndex restarts at 0 in EvalUserList and the
                    // two lists use overlapping index ranges.
                    int j = 0;
                    foreach (var item in tempNoEvalUsersCTO)
                    {
                        var tempNoContracts = temp1.Where(p => p.Evaluate_UserName == item.Evaluate_UserName && p.RoleName == item.RoleName).Select(p => p.Contract_No).ToList();
                        var tempM = temp1.FirstOrDefault(p => p.Evaluate_UserName == item.Evaluate_UserName && p.RoleName == item.RoleName);
                        var t = new EvaluationReport.NoEvaluationUsers();
                        t.FoGuid = Guid.NewGuid().ToString();
                        // NotEvaluatedFoNo receives the joined contract numbers in this list as
                        // well, and only this first pass sets lsContract_No here too.
                        t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                        t.Evaluate_UserName = tempM.Evaluate_UserName;
                        t.UserName = tempM.UserName; //姓名
                        t.isEvaluate = tempM.isEvaluate;
                        t.RoleName = tempM.RoleName;
                        t.DepartName = tempM.DepartName;
                        t.lsContract_No = tempNoContracts;

                        t.coIndex = j;
                        EvalUserList.Add(t);
                        j++;
                    }
                    #region 监理
                    //CTS分部经理经理评价
                    var tempNoEvalUserCTS = temp1.Where(p => p.RoleName == "Dep").ToList();
                    // The role-column passes follow the same order as above (CTSSEva, CTSCEva,
                    // MainCEva, UserREva, CTMT1Eva, CTMT2Eva, ConAREva), each over the "Dep" rows
                    // of temp1 and each continuing j.
                    foreach (var item in tempNoEvalUserCTS.Where(p => p.CTSSEva != "" && p.CTSSEva != null).Select(p => new { CTSSEva = p.CTSSEva }).GroupBy(p => new { p.CTSSEva }).Select(p => new { CTSSEva = p.Key.CTSSEva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.CTSSEva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.CTSSEva);
                            var tempM = tempNoEvalUserCTS.FirstOrDefault(p => p.CTSSEva == item.CTSSEva);//评价人角色
                            var tempNoContracts = tempNoEvalUserCTS.Where(p => p.CTSSEva == item.CTSSEva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account;
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = "CTS/S";
                            t.coIndex = j;
                            EvalUserList.Add(t);
                            j++;
                        }
                    }

                    //CTS分部主管总监评价
                    foreach (var item in tempNoEvalUserCTS.Where(p => p.CTSCEva != "" && p.CTSCEva != null).Select(p => new { CTSCEva = p.CTSCEva }).GroupBy(p => new { p.CTSCEva }).Select(p => new { CTSCEva = p.Key.CTSCEva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.CTSCEva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.CTSCEva);
                            var tempM = tempNoEvalUserCTS.FirstOrDefault(p => p.CTSCEva == item.CTSCEva);//评价人角色
                            var tempNoContracts = tempNoEvalUserCTS.Where(p => p.CTSCEva == item.CTSCEva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account; //登录账号
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = "CTS/C";
                            t.coIndex = j;
                            EvalUserList.Add(t);
                            j++;
                        }
                    }
                    #endregion

                    #region CTM监理

                    //CTS分部-主管总监
                    foreach (var item in tempNoEvalUserCTS.Where(p => p.MainCEva != "" && p.MainCEva != null).Select(p => new { MainCEva = p.MainCEva }).GroupBy(p => new { p.MainCEva }).Select(p => new { MainCEva = p.Key.MainCEva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.MainCEva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.MainCEva);
                            // The department lookup again goes through the user's DepartId. The
                            // fixed-label passes in this list use the same texts as the
                            // not-evaluated list.
                            var DepartName = BLL.DepartService.GetDepartNameById(tempUser.DepartId);
                            var tempM = tempNoEvalUserCTS.FirstOrDefault(p => p.MainCEva == item.MainCEva);//评价人角色
                            var tempNoContracts = tempNoEvalUserCTS.Where(p => p.MainCEva == item.MainCEva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account; //登录账号
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = DepartName;
                            t.coIndex = j;
                            EvalUserList.Add(t);
                            j++;
                        }
                    }
                    #endregion

                    #region CTM用户代表
                    // Same "Dep" filter over temp1 as tempNoEvalUserCTS, feeding the last four
                    // passes of the evaluated list.
                    var tempNoEvalUserCTM = temp1.Where(p => p.RoleName == "Dep").ToList();


                    foreach (var item in tempNoEvalUserCTM.Where(p => p.UserREva != "" && p.UserREva != null).Select(p => new { UserREva = p.UserREva }).GroupBy(p => new { p.UserREva }).Select(p => new { UserREva = p.Key.UserREva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.UserREva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.UserREva);
                            var DepartName = BLL.DepartService.GetDepartNameById(tempUser.DepartId);
                            var tempM = tempNoEvalUserCTM.FirstOrDefault(p => p.UserREva == item.UserREva);//评价人角色 
                            var tempNoContracts = tempNoEvalUserCTM.Where(p => p.UserREva == item.UserREva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account; //登录账号
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = DepartName;
                            t.coIndex = j;
                            EvalUserList.Add(t);
                            j++;
                        }
                    }


                    foreach (var item in tempNoEvalUserCTM.Where(p => p.CTMT1Eva != "" && p.CTMT1Eva != null).Select(p => new { CTMT1Eva = p.CTMT1Eva }).GroupBy(p => new { p.CTMT1Eva }).Select(p => new { CTMT1Eva = p.Key.CTMT1Eva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.CTMT1Eva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.CTMT1Eva);
                            var tempM = tempNoEvalUserCTM.FirstOrDefault(p => p.CTMT1Eva == item.CTMT1Eva);//评价人角色 
                            var tempNoContracts = tempNoEvalUserCTM.Where(p => p.CTMT1Eva == item.CTMT1Eva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account; //登录账号
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = "CTM/T";
                            t.coIndex = j;
                            EvalUserList.Add(t);
                            j++;
                        }
                    }


                    foreach (var item in tempNoEvalUserCTM.Where(p => p.CTMT2Eva != "" && p.CTMT2Eva != null).Select(p => new { CTMT2Eva = p.CTMT2Eva }).GroupBy(p => new { p.CTMT2Eva }).Select(p => new { CTMT2Eva = p.Key.CTMT2Eva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.CTMT2Eva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.CTMT2Eva);
                            var tempM = tempNoEvalUserCTM.FirstOrDefault(p => p.CTMT2Eva == item.CTMT2Eva);//评价人角色 
                            var tempNoContracts = tempNoEvalUserCTM.Where(p => p.CTMT2Eva == item.CTMT2Eva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();

                            t.FoGuid = Guid.NewGuid().ToString();

                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account; //登录账号
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = "CTM/T";
                            t.coIndex = j;

                            EvalUserList.Add(t);
                            j++;
                        }
                    }

                    // Final evaluated pass. Once it ends, both entry lists are complete and are
                    // not modified again by this method.
                    foreach (var item in tempNoEvalUserCTM.Where(p => p.ConAREva != "" && p.ConAREva != null).Select(p => new { ConAREva = p.ConAREva }).GroupBy(p => new { p.ConAREva }).Select(p => new { ConAREva = p.Key.ConAREva }).ToList())
                    {
                        if (!string.IsNullOrEmpty(item.ConAREva))
                        {
                            var tempUser = BLL.Sys_UserService.GetUsersByUserId(item.ConAREva);
                            var DepartName = BLL.DepartService.GetDepartNameById(tempUser.DepartId);
                            var tempM = tempNoEvalUserCTM.FirstOrDefault(p => p.ConAREva == item.ConAREva);//评价人角色 
                            var tempNoContracts = tempNoEvalUserCTM.Where(p => p.ConAREva == item.ConAREva).Select(p => p.Contract_No).ToList();
                            var t = new EvaluationReport.NoEvaluationUsers();
                            t.FoGuid = Guid.NewGuid().ToString();
                            t.NotEvaluatedFoNo = string.Join("，", tempNoContracts);
                            t.Evaluate_UserName = tempUser.Account; //登录账号
                            t.UserName = tempUser.UserName; //姓名
                            t.isEvaluate = tempM.isEvaluate;
                            t.RoleName = tempM.RoleName;
                            t.DepartName = DepartName;
                            t.coIndex = j;
                            EvalUserList.Add(t);
                            j++;
                        }
                    }

                    #endregion
                }

            
            // The same "0" test that chose the stored procedures now chooses both the worker
            // method and which SES-related rows it receives.
            if (this.drpIsSpecial.SelectedValue == "0")
            {
                // Keeps open rows only (FC_Status not "Closed") and excludes the one discipline
                // id; the other branch keeps exactly that discipline, so the two branches split
                // the open rows between them. ToList runs the query here, so the thread gets rows
                // already loaded in memory, not a deferred query.
                var sesRelatedData = BLL.Funs.DB.View_FC_SESRelatedData.Where(x => x.FC_Status != "Closed" && x.DisciplineId != "ddcd51c2-1059-4cc8-8f6f-8936da88a4c4").ToList();

                // The lambda captures the arrays and lists built above. Because nothing changes
                // them after this point, the worker reads complete data.
                Thread thread = new Thread(() => { Export(overParList, yearToDateParList1, sesRelatedData, extScoreParList, NoEvalUserList, EvalUserList, bigDepartParList, departParList); });
                // Start returns at once, so the handler finishes and the response is sent while
                // the export is still running.
                thread.Start();

                //调用js脚本，打开ShowProcessBar();
                PageContext.RegisterStartupScript("showProcessBar()"); //进度导航条
            }
            else
            {
                // Same view and status filter as the other branch, but keeping only the single
                // discipline id.
                var sesRelatedData = BLL.Funs.DB.View_FC_SESRelatedData.Where(x => x.FC_Status != "Closed" && x.DisciplineId == "ddcd51c2-1059-4cc8-8f6f-8936da88a4c4").ToList();

                // SafeyExport receives the same eight arguments, in the same order, as Export
                // does.
                Thread thread = new Thread(() => { SafeyExport(overParList, yearToDateParList1, sesRelatedData, extScoreParList, NoEvalUserList, EvalUserList, bigDepartParList, departParList); });
                thread.Start();

                //调用js脚本，打开ShowProcessBar();
                PageContext.RegisterStartupScript("showProcessBar()"); //进度导航条
            }
        }
    }
}
