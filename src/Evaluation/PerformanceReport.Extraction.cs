using BLL;
using FineUIPro.Web.HSSE.EduTrain;
using Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Evaluation
{
    public partial class PerformanceReport : PageBase
    {
        /// <summary>
        /// Rebuilds FC_OverviewReport, FC_NoEvaluatedUser and FC_BigDepartEvaRate from stored
        /// procedures, with one call per procedure for each month from the earliest to the latest
        /// FC_Score month. Progress goes into percentIn under UserId. The tables are emptied first
        /// and then refilled month by month, with a SubmitChanges after each month. A reader
        /// running at the same time sees partial data, and a failure part-way leaves only the
        /// months committed so far.
        /// </summary>
        private void ExtractData(string UserId)
        {
            // 整体情况
            var Reports = (from x in Funs.DB.FC_OverviewReport select x).ToList();
            // Each table is deleted and committed on its own SubmitChanges. If a later step fails,
            // the earlier tables stay empty rather than keeping their old rows.
            Funs.DB.FC_OverviewReport.DeleteAllOnSubmit(Reports);
            Funs.DB.SubmitChanges();
            // 未评分人
            var NotEvaluatedUsers = (from x in Funs.DB.FC_NoEvaluatedUser select x).ToList();
            // DeleteAllOnSubmit works on loaded entities, so the whole table is read into memory
            // first. SubmitChanges then removes the rows one by one.
            Funs.DB.FC_NoEvaluatedUser.DeleteAllOnSubmit(NotEvaluatedUsers);
            Funs.DB.SubmitChanges();
            // 部门参与率
            var BigDepartEvaRate = (from x in Funs.DB.FC_BigDepartEvaRate select x).ToList();
            Funs.DB.FC_BigDepartEvaRate.DeleteAllOnSubmit(BigDepartEvaRate);
            Funs.DB.SubmitChanges();

            // 获取评估月份列表
            var minDate = Funs.DB.FC_Score.Select(x => x.DateIn).Min();
            // If FC_Score holds no row with a DateIn, both aggregates come back null and the
            // .Value reads below throw InvalidOperationException. By then the three report tables
            // have already been emptied, and they stay empty.
            var maxDate = Funs.DB.FC_Score.Select(x => x.DateIn).Max();

            // Number of months from the earliest to the latest score date, both included, e.g. earliest in month 11 of
            // year Y and latest in month 2 of year Y+1 gives (1*12 + 2) - 11 + 1 = 4. Every loop below
            // runs for offsets 0..EvaMonth-1 from the earliest month. When both dates fall in the
            // same month this is 1, so that single month is still extracted.
            var EvaMonth = ((maxDate.Value.Year - minDate.Value.Year) * 12 + maxDate.Value.Month) - minDate.Value.Month + 1;
            // The window for a month runs from day 1 to day 13 of that month. AddMonths(i) on both
            // bounds keeps those days, so every month is queried with the same day range.
            DateTime StartTime = DateTime.Parse(minDate.Value.Year + "-" + minDate.Value.Month + "-01");
            DateTime EndTime = DateTime.Parse(minDate.Value.Year + "-" + minDate.Value.Month + "-13");
            // 地区/工地评估
            for (int i = 0; i < EvaMonth; i++)
            {
                // Progress runs as six phases of EvaMonth steps each. Phase p at step i reports
                // 100 * (i + 1 + p * EvaMonth) / (6 * EvaMonth) using integer division. With
                // EvaMonth = 3 this first phase reports 5, 11, 16, and the last step of the sixth
                // phase reports exactly 100.
                lock (percentIn)
                {
                    // This lock excludes only code that locks on the same percentIn object. The
                    // stored value is an integer percentage from 0 to 100.
                    percentIn[UserId] = 100 * (i + 1) / (EvaMonth * 6);
                }
                // A fresh list each month, so each SubmitChanges inserts only that month's rows.
                List<FC_OverviewReport> items = new List<FC_OverviewReport>();

                var parmarr1 = new List<SqlParameter>() {
                    new SqlParameter("@StartTime", StartTime.AddMonths(i)),
                    new SqlParameter("@EndTime", EndTime.AddMonths(i)),
                }.ToArray();
                var Reportlist = SQLHelper.GetDataTableRunProc("FN_OverviewReport", parmarr1);

                if (Reportlist.Rows.Count > 0)
                {
                    for (int k = 0; k < Reportlist.Rows.Count; k++)
                    {
                        FC_OverviewReport Report = new FC_OverviewReport();
                        // ReportMonth is the text the procedure returns and is not derived from
                        // StartTime. The label stored is whatever the procedure computes for this
                        // window.
                        Report.ReportMonth = Reportlist.Rows[k]["ReportMonth"].ToString();
                        Report.FO_NO = Reportlist.Rows[k]["FO_NO"].ToString();
                        Report.Work_Description = Reportlist.Rows[k]["Work_Description"].ToString();
                        Report.Contractor = Reportlist.Rows[k]["Contractor"].ToString();
                        Report.ContractorCN = Reportlist.Rows[k]["ContractorCN"].ToString();
                        Report.ContractorEN = Reportlist.Rows[k]["ContractorEN"].ToString();
                        Report.ContractorShortName = Reportlist.Rows[k]["ContractorShortName"].ToString();
                        Report.Main_Coordinator = Reportlist.Rows[k]["Main_Coordinator"].ToString();
                        Report.Total = Convert.ToDecimal(Reportlist.Rows[k]["Total"]);
                        Report.Participation_Rate = Convert.ToDecimal(Reportlist.Rows[k]["Participation_Rate"]);
                        Report.EvaluateNum = Convert.ToInt32(Reportlist.Rows[k]["EvaluateNum"]);
                        Report.UserNum = Convert.ToInt32(Reportlist.Rows[k]["UserNum"]);
                        // A DataRow returns DBNull rather than null for an empty column, and
                        // DBNull.ToString() is "". The empty-string test is what maps database
                        // NULLs to null here. Total, Participation_Rate, EvaluateNum and UserNum
                        // have no such check, so a NULL in those columns makes Convert throw.
                        if (Reportlist.Rows[k]["AvgEvaScore1"] != null && Reportlist.Rows[k]["AvgEvaScore1"].ToString() != "")
                        {
                            Report.AvgEvaScore1 = Convert.ToDecimal(Reportlist.Rows[k]["AvgEvaScore1"]);
                        }
                        else
                        {
                            Report.AvgEvaScore1 = null;
                        }
                        if (Reportlist.Rows[k]["TotalAvgScore1"] != null && Reportlist.Rows[k]["TotalAvgScore1"].ToString() != "")
                        {
                            Report.TotalAvgScore1 = Convert.ToDecimal(Reportlist.Rows[k]["TotalAvgScore1"]);
                        }
                        else
                        {
                            Report.TotalAvgScore1 = null;
                        }
                        if (Reportlist.Rows[k]["AvgEvaScore2"] != null && Reportlist.Rows[k]["AvgEvaScore2"].ToString() != "")
                        {
                            Report.AvgEvaScore2 = Convert.ToDecimal(Reportlist.Rows[k]["AvgEvaScore2"]);
                        }
                        else
                        {
                            Report.AvgEvaScore2 = null;
                        }
                        if (Reportlist.Rows[k]["TotalAvgScore2"] != null && Reportlist.Rows[k]["TotalAvgScore2"].ToString() != "")
                        {
                            Report.TotalAvgScore2 = Convert.ToDecimal(Reportlist.Rows[k]["TotalAvgScore2"]);
                        }
                        else
                        {
                            Report.TotalAvgScore2 = null;
                        }
                        if (Reportlist.Rows[k]["AvgEvaScore3"] != null && Reportlist.Rows[k]["AvgEvaScore3"].ToString() != "")
                        {
                            Report.AvgEvaScore3 = Convert.ToDecimal(Reportlist.Rows[k]["AvgEvaScore3"]);
                        }
                        else
                        {
                            Report.AvgEvaScore3 = null;
                        }
                        if (Reportlist.Rows[k]["TotalAvgScore3"] != null && Reportlist.Rows[k]["TotalAvgScore3"].ToString() != "")
                        {
                            Report.TotalAvgScore3 = Convert.ToDecimal(Reportlist.Rows[k]["TotalAvgScore3"]);
                        }
                        else
                        {
                            Report.TotalAvgScore3 = null;
                        }
                        if (Reportlist.Rows[k]["AvgEvaScore4"] != null && Reportlist.Rows[k]["AvgEvaScore4"].ToString() != "")
                        {
                            Report.AvgEvaScore4 = Convert.ToDecimal(Reportlist.Rows[k]["AvgEvaScore4"]);
                        }
                        else
                        {
                            Report.AvgEvaScore4 = null;
                        }
                        if (Reportlist.Rows[k]["TotalAvgScore4"] != null && Reportlist.Rows[k]["TotalAvgScore4"].ToString() != "")
                        {
                            Report.TotalAvgScore4 = Convert.ToDecimal(Reportlist.Rows[k]["TotalAvgScore4"]);
                        }
                        else
                        {
                            Report.TotalAvgScore4 = null;
                        }
                        if (Reportlist.Rows[k]["AvgEvaScore5"] != null && Reportlist.Rows[k]["AvgEvaScore5"].ToString() != "")
                        {
                            Report.AvgEvaScore5 = Convert.ToDecimal(Reportlist.Rows[k]["AvgEvaScore5"]);
                        }
                        else
                        {
                            Report.AvgEvaScore5 = null;
                        }
                        if (Reportlist.Rows[k]["TotalAvgScore5"] != null && Reportlist.Rows[k]["TotalAvgScore5"].ToString() != "")
                        {
                            Report.TotalAvgScore5 = Convert.ToDecimal(Reportlist.Rows[k]["TotalAvgScore5"]);
                        }
                        else
                        {
                            Report.TotalAvgScore5 = null;
                        }
                        if (Reportlist.Rows[k]["AvgEvaScore6"] != null && Reportlist.Rows[k]["AvgEvaScore6"].ToString() != "")
                        {
                            Report.AvgEvaScore6 = Convert.ToDecimal(Reportlist.Rows[k]["AvgEvaScore6"]);
                        }
                        else
                        {
                            Report.AvgEvaScore6 = null;
                        }
                        if (Reportlist.Rows[k]["TotalAvgScore6"] != null && Reportlist.Rows[k]["TotalAvgScore6"].ToString() != "")
                        {
                            Report.TotalAvgScore6 = Convert.ToDecimal(Reportlist.Rows[k]["TotalAvgScore6"]);
                        }
                        else
                        {
                            Report.TotalAvgScore6 = null;
                        }

                        // Rows are read by column name, including the TimelyAvgSocre spelling. If
                        // the procedure result lacks any column read here, the DataRow indexer
                        // throws ArgumentException and extraction stops, with the earlier months
                        // already committed.
                        if (Reportlist.Rows[k]["TimelyAvgSocre"] != null && Reportlist.Rows[k]["TimelyAvgSocre"].ToString() != "")
                        {
                            Report.TimelyAvgSocre = Convert.ToDecimal(Reportlist.Rows[k]["TimelyAvgSocre"]);
                        }
                        else
                        {
                            Report.TimelyAvgSocre = null;
                        }
                        if (Reportlist.Rows[k]["HonestyAvgScore"] != null && Reportlist.Rows[k]["HonestyAvgScore"].ToString() != "")
                        {
                            Report.HonestyAvgScore = Convert.ToDecimal(Reportlist.Rows[k]["HonestyAvgScore"]);
                        }
                        else
                        {
                            Report.HonestyAvgScore = null;
                        }
                        if (Reportlist.Rows[k]["CTSSAvgScore"] != null && Reportlist.Rows[k]["CTSSAvgScore"].ToString() != "")
                        {
                            Report.CTSSAvgScore = Convert.ToDecimal(Reportlist.Rows[k]["CTSSAvgScore"]);
                        }
                        else
                        {
                            Report.CTSSAvgScore = null;
                        }
                        if (Reportlist.Rows[k]["CTSCAvgScore"] != null && Reportlist.Rows[k]["CTSCAvgScore"].ToString() != "")
                        {
                            Report.CTSCAvgScore = Convert.ToDecimal(Reportlist.Rows[k]["CTSCAvgScore"]);
                        }
                        else
                        {
                            Report.CTSCAvgScore = null;
                        }
                        if (Reportlist.Rows[k]["MainCoordinatorAvgScore"] != null && Reportlist.Rows[k]["MainCoordinatorAvgScore"].ToString() != "")
                        {
                            Report.MainCoordinatorAvgScore = Convert.ToDecimal(Reportlist.Rows[k]["MainCoordinatorAvgScore"]);
                        }
                        else
                        {
                            Report.MainCoordinatorAvgScore = null;
                        }
                        if (Reportlist.Rows[k]["UserRepresentativeAvgScore"] != null && Reportlist.Rows[k]["UserRepresentativeAvgScore"].ToString() != "")
                        {
                            Report.UserRepresentativeAvgScore = Convert.ToDecimal(Reportlist.Rows[k]["UserRepresentativeAvgScore"]);
                        }
                        else
                        {
                            Report.UserRepresentativeAvgScore = null;
                        }
                        if (Reportlist.Rows[k]["CTSTAvgScore"] != null && Reportlist.Rows[k]["CTSTAvgScore"].ToString() != "")
                        {
                            Report.CTSTAvgScore = Convert.ToDecimal(Reportlist.Rows[k]["CTSTAvgScore"]);
                        }
                        else
                        {
                            Report.CTSTAvgScore = null;
                        }

                        if (Reportlist.Rows[k]["CTEDAvgScore"] != null && Reportlist.Rows[k]["CTEDAvgScore"].ToString() != "")
                        {
                            Report.CTEDAvgScore = Convert.ToDecimal(Reportlist.Rows[k]["CTEDAvgScore"]);
                        }
                        else
                        {
                            Report.CTEDAvgScore = null;
                        }

                        // Quality and safety rows share FC_OverviewReport and are told apart only
                        // by IsSafe.
                        Report.IsSafe = false;
                        items.Add(Report);
                    }
                }
                // Runs once per month even when the procedure returned no rows; an empty list
                // submits nothing.
                Funs.DB.FC_OverviewReport.InsertAllOnSubmit(items);
                Funs.DB.SubmitChanges();
            }
            // 安全月度考核
            // 地区/工地评估
            for (int n = 0; n < EvaMonth; n++)
            {
                // Second phase: the offset EvaMonth continues the percentage where the quality
                // pass stopped.
                lock (percentIn)
                {
                    percentIn[UserId] = 100 * (n + 1 + EvaMonth) / (EvaMonth * 6);
                }
                List<FC_OverviewReport> Aitems = new List<FC_OverviewReport>();
                var Parmarr2 = new List<SqlParameter>() {
                    new SqlParameter("@StartTime", StartTime.AddMonths(n)),
                    new SqlParameter("@EndTime", EndTime.AddMonths(n)),
                }.ToArray();
                // Same window and column mapping as the quality pass, except that AvgEvaScore4 and
                // TotalAvgScore4 are never read. Safety rows keep those two properties at their
                // default.
                var ReportSafeList = SQLHelper.GetDataTableRunProc("FN_Safety_OverviewReport", Parmarr2);
                if (ReportSafeList.Rows.Count > 0)
                {
                    for (int k = 0; k < ReportSafeList.Rows.Count; k++)
                    {
                        FC_OverviewReport Report = new FC_OverviewReport();
                        Report.ReportMonth = ReportSafeList.Rows[k]["ReportMonth"].ToString();
                        Report.FO_NO = ReportSafeList.Rows[k]["FO_NO"].ToString();
                        Report.Work_Description = ReportSafeList.Rows[k]["Work_Description"].ToString();
                        Report.Contractor = ReportSafeList.Rows[k]["Contractor"].ToString();
                        Report.ContractorCN = ReportSafeList.Rows[k]["ContractorCN"].ToString();
                        Report.ContractorEN = ReportSafeList.Rows[k]["ContractorEN"].ToString();
                        Report.ContractorShortName = ReportSafeList.Rows[k]["ContractorShortName"].ToString();
                        Report.Main_Coordinator = ReportSafeList.Rows[k]["Main_Coordinator"].ToString();
                        Report.Total = Convert.ToDecimal(ReportSafeList.Rows[k]["Total"]);
                        Report.Participation_Rate = Convert.ToDecimal(ReportSafeList.Rows[k]["Participation_Rate"]);
                        Report.EvaluateNum = Convert.ToInt32(ReportSafeList.Rows[k]["EvaluateNum"]);
                        Report.UserNum = Convert.ToInt32(ReportSafeList.Rows[k]["UserNum"]);
                        if (ReportSafeList.Rows[k]["AvgEvaScore1"] != null && ReportSafeList.Rows[k]["AvgEvaScore1"].ToString() != "")
                        {
                            Report.AvgEvaScore1 = Convert.ToDecimal(ReportSafeList.Rows[k]["AvgEvaScore1"]);
                        }
                        else
                        {
                            Report.AvgEvaScore1 = null;
                        }
                        if (ReportSafeList.Rows[k]["TotalAvgScore1"] != null && ReportSafeList.Rows[k]["TotalAvgScore1"].ToString() != "")
                        {
                            Report.TotalAvgScore1 = Convert.ToDecimal(ReportSafeList.Rows[k]["TotalAvgScore1"]);
                        }
                        else
                        {
                            Report.TotalAvgScore1 = null;
                        }
                        if (ReportSafeList.Rows[k]["AvgEvaScore2"] != null && ReportSafeList.Rows[k]["AvgEvaScore2"].ToString() != "")
                        {
                            Report.AvgEvaScore2 = Convert.ToDecimal(ReportSafeList.Rows[k]["AvgEvaScore2"]);
                        }
                        else
                        {
                            Report.AvgEvaScore2 = null;
                        }
                        if (ReportSafeList.Rows[k]["TotalAvgScore2"] != null && ReportSafeList.Rows[k]["TotalAvgScore2"].ToString() != "")
                        {
                            Report.TotalAvgScore2 = Convert.ToDecimal(ReportSafeList.Rows[k]["TotalAvgScore2"]);
                        }
                        else
                        {
                            Report.TotalAvgScore2 = null;
                        }
                        if (ReportSafeList.Rows[k]["AvgEvaScore3"] != null && ReportSafeList.Rows[k]["AvgEvaScore3"].ToString() != "")
                        {
                            Report.AvgEvaScore3 = Convert.ToDecimal(ReportSafeList.Rows[k]["AvgEvaScore3"]);
                        }
                        else
                        {
                            Report.AvgEvaScore3 = null;
                        }
                        if (ReportSafeList.Rows[k]["TotalAvgScore3"] != null && ReportSafeList.Rows[k]["TotalAvgScore3"].ToString() != "")
                        {
                            Report.TotalAvgScore3 = Convert.ToDecimal(ReportSafeList.Rows[k]["TotalAvgScore3"]);
                        }
                        else
                        {
                            Report.TotalAvgScore3 = null;
                        }
                        // Neither AvgEvaScore4 nor TotalAvgScore4 is read, so the safety procedure
                        // result need not contain them. Every other column read here must be
                        // present, or the indexer throws.
                        if (ReportSafeList.Rows[k]["AvgEvaScore5"] != null && ReportSafeList.Rows[k]["AvgEvaScore5"].ToString() != "")
                        {
                            Report.AvgEvaScore5 = Convert.ToDecimal(ReportSafeList.Rows[k]["AvgEvaScore5"]);
                        }
                        else
                        {
                            Report.AvgEvaScore5 = null;
                        }
                        if (ReportSafeList.Rows[k]["TotalAvgScore5"] != null && ReportSafeList.Rows[k]["TotalAvgScore5"].ToString() != "")
                        {
                            Report.TotalAvgScore5 = Convert.ToDecimal(ReportSafeList.Rows[k]["TotalAvgScore5"]);
                        }
                        else
                        {
                            Report.TotalAvgScore5 = null;
                        }
                        if (ReportSafeList.Rows[k]["AvgEvaScore6"] != null && ReportSafeList.Rows[k]["AvgEvaScore6"].ToString() != "")
                        {
                            Report.AvgEvaScore6 = Convert.ToDecimal(ReportSafeList.Rows[k]["AvgEvaScore6"]);
                        }
                        else
                        {
                            Report.AvgEvaScore6 = null;
                        }
                        if (ReportSafeList.Rows[k]["TotalAvgScore6"] != null && ReportSafeList.Rows[k]["TotalAvgScore6"].ToString() != "")
                        {
                            Report.TotalAvgScore6 = Convert.ToDecimal(ReportSafeList.Rows[k]["TotalAvgScore6"]);
                        }
                        else
                        {
                            Report.TotalAvgScore6 = null;
                        }

                        if (ReportSafeList.Rows[k]["TimelyAvgSocre"] != null && ReportSafeList.Rows[k]["TimelyAvgSocre"].ToString() != "")
                        {
                            Report.TimelyAvgSocre = Convert.ToDecimal(ReportSafeList.Rows[k]["TimelyAvgSocre"]);
                        }
                        else
                        {
                            Report.TimelyAvgSocre = null;
                        }
                        if (ReportSafeList.Rows[k]["HonestyAvgScore"] != null && ReportSafeList.Rows[k]["HonestyAvgScore"].ToString() != "")
                        {
                            Report.HonestyAvgScore = Convert.ToDecimal(ReportSafeList.Rows[k]["HonestyAvgScore"]);
                        }
                        else
                        {
                            Report.HonestyAvgScore = null;
                        }
                        if (ReportSafeList.Rows[k]["CTSSAvgScore"] != null && ReportSafeList.Rows[k]["CTSSAvgScore"].ToString() != "")
                        {
                            Report.CTSSAvgScore = Convert.ToDecimal(ReportSafeList.Rows[k]["CTSSAvgScore"]);
                        }
                        else
                        {
                            Report.CTSSAvgScore = null;
                        }
                        if (ReportSafeList.Rows[k]["CTSCAvgScore"] != null && ReportSafeList.Rows[k]["CTSCAvgScore"].ToString() != "")
                        {
                            Report.CTSCAvgScore = Convert.ToDecimal(ReportSafeList.Rows[k]["CTSCAvgScore"]);
                        }
                        else
                        {
                            Report.CTSCAvgScore = null;
                        }
                        if (ReportSafeList.Rows[k]["MainCoordinatorAvgScore"] != null && ReportSafeList.Rows[k]["MainCoordinatorAvgScore"].ToString() != "")
                        {
                            Report.MainCoordinatorAvgScore = Convert.ToDecimal(ReportSafeList.Rows[k]["MainCoordinatorAvgScore"]);
                        }
                        else
                        {
                            Report.MainCoordinatorAvgScore = null;
                        }
                        if (ReportSafeList.Rows[k]["UserRepresentativeAvgScore"] != null && ReportSafeList.Rows[k]["UserRepresentativeAvgScore"].ToString() != "")
                        {
                            Report.UserRepresentativeAvgScore = Convert.ToDecimal(ReportSafeList.Rows[k]["UserRepresentativeAvgScore"]);
                        }
                        else
                        {
                            Report.UserRepresentativeAvgScore = null;
                        }
                        if (ReportSafeList.Rows[k]["CTSTAvgScore"] != null && ReportSafeList.Rows[k]["CTSTAvgScore"].ToString() != "")
                        {
                            Report.CTSTAvgScore = Convert.ToDecimal(ReportSafeList.Rows[k]["CTSTAvgScore"]);
                        }
                        else
                        {
                            Report.CTSTAvgScore = null;
                        }
                        if (ReportSafeList.Rows[k]["CTEDAvgScore"] != null && ReportSafeList.Rows[k]["CTEDAvgScore"].ToString() != "")
                        {
                            Report.CTEDAvgScore = Convert.ToDecimal(ReportSafeList.Rows[k]["CTEDAvgScore"]);
                        }
                        else
                        {
                            Report.CTEDAvgScore = null;
                        }
                        // Marks the row as safety data so it can coexist with the quality rows for
                        // the same month.
                        Report.IsSafe = true;
                        Aitems.Add(Report);
                    }
                }
                Funs.DB.FC_OverviewReport.InsertAllOnSubmit(Aitems);
                Funs.DB.SubmitChanges();
            }
            // 未评分人员
            // 地区/工地评估
            for (int j = 0; j < EvaMonth; j++)
            {
                // Third phase of the progress count.
                lock (percentIn)
                {
                    percentIn[UserId] = 100 * (j + 1 + EvaMonth * 2) / (EvaMonth * 6);
                }

                List<FC_NoEvaluatedUser> NotEvaluatedusers = new List<FC_NoEvaluatedUser>();
                var parmarr1 = new List<SqlParameter>() {
                    new SqlParameter("@StartTime", StartTime.AddMonths(j)),
                    new SqlParameter("@EndTime", EndTime.AddMonths(j)),
                }.ToArray();
                var aa = SQLHelper.GetDataTableRunProc("FN_NoEvaluationUsersReport", parmarr1);
                // Round-trips the DataTable through JSON so each row maps onto NoEvaluationUsers
                // by column name. A column with no matching property is dropped silently.
                var entity = JsonConvert.DeserializeObject<List<NoEvaluationUsers>>(JsonConvert.SerializeObject(aa));
                // An empty DataTable serializes to [] and comes back as an empty list, not null. A
                // month without rows therefore skips the grouping and leaves the list empty.
                if (entity.Count > 0)
                {
                    // 现场
                    var siteEvaluations = entity.Where(p => p.Evaluate_UserName != "" && p.Evaluate_UserName != null && p.Evaluate_UserName != "AutoDep").Select(p => new { p.Evaluate_UserName, p.RoleName }).GroupBy(p => new { p.Evaluate_UserName, p.RoleName }).Select(p => new { p.Key.Evaluate_UserName, p.Key.RoleName }).ToList();
                    foreach (var item in siteEvaluations)
                    {
                        //未参与人
                        var nos = entity.Where(p => p.Evaluate_UserName == item.Evaluate_UserName).Select(p => p.Contract_No).ToList();
                        // Never null, because item was built from a row of entity with this
                        // Evaluate_UserName. Account, UserName, DepartName and IsEvaluate here all
                        // come from this first row, not from the user table.
                        NoEvaluationUsers noEvaluationUsers = entity.Where(p => p.Evaluate_UserName == item.Evaluate_UserName).FirstOrDefault();
                        // 基本资料
                        FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                        {
                            ReportMonth = noEvaluationUsers.ReportMonth,
                            IsSafe = false, // 质量方面
                            NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                            Account = noEvaluationUsers.Evaluate_UserName,
                            UserName = noEvaluationUsers.UserName,
                            IsEvaluate = noEvaluationUsers.isEvaluate,
                            RoleName = noEvaluationUsers.RoleName,
                            DepartName = noEvaluationUsers.DepartName
                        };
                        NotEvaluatedusers.Add(NoEvaluatedUser);
                    }
                    // 质量部
                    var departs = entity.Where(p => p.RoleName == "Dep").ToList();
                    // 安全工程师
                    var CTSSEvaluations = departs.Where(p => p.CTSSEva != "" && p.CTSSEva != null).Select(p => new { p.CTSSEva }).GroupBy(p => new { p.CTSSEva }).Select(p => new { p.Key.CTSSEva }).ToList();
                    foreach (var items in CTSSEvaluations)
                    {
                        if (!string.IsNullOrEmpty(items.CTSSEva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(items.CTSSEva);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = departs.Where(p => p.CTSSEva == items.CTSSEva).FirstOrDefault();
                            // One contract number per department row that names this person as
                            // CTSS evaluator. Duplicates are kept as they come and joined with the
                            // full-width comma.
                            var nos = departs.Where(p => p.CTSSEva == items.CTSSEva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = false, // 质量方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = "CTS/S"
                            };
                            // The department is the fixed label "CTS/S" rather than the user's own
                            // department. Only the MainCEva, UserREva and ConAREva passes look the
                            // department up from DepartId.
                            NotEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 安全主管
                    var CTSCEvaluations = departs.Where(p => p.CTSCEva != "" && p.CTSCEva != null).Select(p => new { p.CTSCEva }).GroupBy(p => new { p.CTSCEva }).Select(p => new { p.Key.CTSCEva }).ToList();
                    foreach (var items in CTSCEvaluations)
                    {
                        if (!string.IsNullOrEmpty(items.CTSCEva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(items.CTSCEva);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = departs.Where(p => p.CTSCEva == items.CTSCEva).FirstOrDefault();
                            var nos = departs.Where(p => p.CTSCEva == items.CTSCEva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = false, // 质量方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = "CTS/C"
                            };
                            NotEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 项目经理
                    var MainCEvaluations = departs.Where(p => p.MainCEva != "" && p.MainCEva != null).Select(p => new { p.MainCEva }).GroupBy(p => new { p.MainCEva }).Select(p => new { p.Key.MainCEva }).ToList();
                    foreach (var items in MainCEvaluations)
                    {
                        if (!string.IsNullOrEmpty(items.MainCEva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(items.MainCEva);
                            // Department comes from the user record, so this also assumes DepartId
                            // resolves through DepartService.
                            string DepartName = BLL.DepartService.GetDepartNameById(User.DepartId);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = departs.Where(p => p.MainCEva == items.MainCEva).FirstOrDefault();
                            var nos = departs.Where(p => p.MainCEva == items.MainCEva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = false, // 质量方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = DepartName
                            };
                            NotEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 用户代表 UserREva
                    var UserREvaluations = departs.Where(p => p.UserREva != "" && p.UserREva != null).Select(p => new { p.UserREva }).GroupBy(p => new { p.UserREva }).Select(p => new { p.Key.UserREva }).ToList();
                    foreach (var items in UserREvaluations)
                    {
                        if (!string.IsNullOrEmpty(items.UserREva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(items.UserREva);
                            // The department name again depends on the user's DepartId. The record
                            // therefore carries the user's current department, not one recorded on
                            // the evaluation row.
                            string DepartName = BLL.DepartService.GetDepartNameById(User.DepartId);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = departs.Where(p => p.UserREva == items.UserREva).FirstOrDefault();
                            var nos = departs.Where(p => p.UserREva == items.UserREva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = false, // 质量方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = DepartName
                            };
                            NotEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 施工经理 CTMT1Eva
                    var CTMT1Evaluations = departs.Where(p => p.CTMT1Eva != "" && p.CTMT1Eva != null).Select(p => new { p.CTMT1Eva }).GroupBy(p => new { p.CTMT1Eva }).Select(p => new { p.Key.CTMT1Eva }).ToList();
                    foreach (var items in CTMT1Evaluations)
                    {
                        if (!string.IsNullOrEmpty(items.CTMT1Eva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(items.CTMT1Eva);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = departs.Where(p => p.CTMT1Eva == items.CTMT1Eva).FirstOrDefault();
                            var nos = departs.Where(p => p.CTMT1Eva == items.CTMT1Eva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = false, // 质量方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = "CTM/T"
                            };
                            NotEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 技术负责人 CTMT2Eva
                    var CTMT2Evaluations = departs.Where(p => p.CTMT2Eva != "" && p.CTMT2Eva != null).Select(p => new { p.CTMT2Eva }).GroupBy(p => new { p.CTMT2Eva }).Select(p => new { p.Key.CTMT2Eva }).ToList();
                    // Recorded under the same "CTM/T" label as the CTMT1Eva pass. The two roles
                    // are therefore told apart only by the evaluator, not by DepartName.
                    foreach (var items in CTMT2Evaluations)
                    {
                        if (!string.IsNullOrEmpty(items.CTMT2Eva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(items.CTMT2Eva);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = departs.Where(p => p.CTMT2Eva == items.CTMT2Eva).FirstOrDefault();
                            var nos = departs.Where(p => p.CTMT2Eva == items.CTMT2Eva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = false, // 质量方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = "CTM/T"
                            };
                            NotEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 合同经理 ConAREva
                    var ConAREvaluations = departs.Where(p => p.ConAREva != "" && p.ConAREva != null).Select(p => new { p.ConAREva }).GroupBy(p => new { p.ConAREva }).Select(p => new { p.Key.ConAREva }).ToList();
                    foreach (var items in ConAREvaluations)
                    {
                        if (!string.IsNullOrEmpty(items.ConAREva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(items.ConAREva);
                            string DepartName = BLL.DepartService.GetDepartNameById(User.DepartId);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = departs.Where(p => p.ConAREva == items.ConAREva).FirstOrDefault();
                            var nos = departs.Where(p => p.ConAREva == items.ConAREva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = false, // 质量方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = DepartName
                            };
                            NotEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                }
                // Skips the submit for months where no evaluator was found.
                if (NotEvaluatedusers.Count() > 0)
                {
                    Funs.DB.FC_NoEvaluatedUser.InsertAllOnSubmit(NotEvaluatedusers);
                    Funs.DB.SubmitChanges();
                }
            }
            // 安全 未评分人员
            for (int n = 0; n < EvaMonth; n++)
            {
                // Fourth phase: safety counterpart of the pass above, with identical grouping. It
                // differs only in the procedure called and in IsSafe = true.
                lock (percentIn)
                {
                    percentIn[UserId] = 100 * (n + 1 + EvaMonth * 3) / (EvaMonth * 6);
                }

                List<FC_NoEvaluatedUser> NotSafeEvaluatedusers = new List<FC_NoEvaluatedUser>();
                var Parmarr2 = new List<SqlParameter>() {
                    new SqlParameter("@StartTime", StartTime.AddMonths(n)),
                    new SqlParameter("@EndTime", EndTime.AddMonths(n)),
                }.ToArray();
                var Safeaa = SQLHelper.GetDataTableRunProc("FN_Safety_NoEvaluationUsersReport", Parmarr2);
                var Safeentity = JsonConvert.DeserializeObject<List<NoEvaluationUsers>>(JsonConvert.SerializeObject(Safeaa));
                if (Safeentity.Count > 0)
                {
                    // 安全现场管理
                    var SafesiteEvaluations = Safeentity.Where(p => p.Evaluate_UserName != "" && p.Evaluate_UserName != null && p.Evaluate_UserName != "AutoDep").Select(p => new { p.Evaluate_UserName, p.RoleName }).GroupBy(p => new { p.Evaluate_UserName, p.RoleName }).Select(p => new { p.Key.Evaluate_UserName, p.Key.RoleName }).ToList();
                    foreach (var item in SafesiteEvaluations)
                    {
                        //未参与人
                        var nos = Safeentity.Where(p => p.Evaluate_UserName == item.Evaluate_UserName).Select(p => p.Contract_No).ToList();
                        // Never null for the same reason as in the quality site pass. The record's
                        // fields come from this first row.
                        NoEvaluationUsers noEvaluationUsers = Safeentity.Where(p => p.Evaluate_UserName == item.Evaluate_UserName).FirstOrDefault();
                        // 基本资料
                        FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                        {
                            ReportMonth = noEvaluationUsers.ReportMonth,
                            IsSafe = true, // 安全方面
                            NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                            Account = noEvaluationUsers.Evaluate_UserName,
                            UserName = noEvaluationUsers.UserName,
                            IsEvaluate = noEvaluationUsers.isEvaluate,
                            RoleName = noEvaluationUsers.RoleName,
                            DepartName = noEvaluationUsers.DepartName
                        };
                        NotSafeEvaluatedusers.Add(NoEvaluatedUser);
                    }
                    // 部门
                    var SafedDepartEvaluations = Safeentity.Where(p => p.RoleName == "Dep").ToList();
                    // 安全工程师
                    var SafeCTSSEvaluations = SafedDepartEvaluations.Where(p => p.CTSSEva != "" && p.CTSSEva != null).Select(p => new { p.CTSSEva }).GroupBy(p => new { p.CTSSEva }).Select(p => new { p.Key.CTSSEva }).ToList();
                    foreach (var item in SafeCTSSEvaluations)
                    {
                        if (!string.IsNullOrEmpty(item.CTSSEva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(item.CTSSEva);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = SafedDepartEvaluations.Where(p => p.CTSSEva == item.CTSSEva).FirstOrDefault();
                            var nos = SafedDepartEvaluations.Where(p => p.CTSSEva == item.CTSSEva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = true, // 安全方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = "CTS/S"
                            };
                            NotSafeEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 安全主管
                    var SafeCTSCEvaluations = SafedDepartEvaluations.Where(p => p.CTSCEva != "" && p.CTSCEva != null).Select(p => new { p.CTSCEva }).GroupBy(p => new { p.CTSCEva }).Select(p => new { p.Key.CTSCEva }).ToList();
                    foreach (var item in SafeCTSCEvaluations)
                    {
                        if (!string.IsNullOrEmpty(item.CTSCEva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(item.CTSCEva);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = SafedDepartEvaluations.Where(p => p.CTSCEva == item.CTSCEva).FirstOrDefault();
                            var nos = SafedDepartEvaluations.Where(p => p.CTSCEva == item.CTSCEva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = true, // 安全方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = "CTS/C"
                            };
                            NotSafeEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 项目经理
                    var SafeMainCEvaluations = SafedDepartEvaluations.Where(p => p.MainCEva != "" && p.MainCEva != null).Select(p => new { p.MainCEva }).GroupBy(p => new { p.MainCEva }).Select(p => new { p.Key.MainCEva }).ToList();
                    foreach (var item in SafeMainCEvaluations)
                    {
                        if (!string.IsNullOrEmpty(item.MainCEva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(item.MainCEva);
                            // Same assumption that DepartId resolves through DepartService.
                            string DepartName = BLL.DepartService.GetDepartNameById(User.DepartId);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = SafedDepartEvaluations.Where(p => p.MainCEva == item.MainCEva).FirstOrDefault();
                            var nos = SafedDepartEvaluations.Where(p => p.MainCEva == item.MainCEva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = true, // 安全方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = DepartName
                            };
                            NotSafeEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 用户代表 UserREva
                    var SafeUserREvaluations = SafedDepartEvaluations.Where(p => p.UserREva != "" && p.UserREva != null).Select(p => new { p.UserREva }).GroupBy(p => new { p.UserREva }).Select(p => new { p.Key.UserREva }).ToList();
                    foreach (var item in SafeUserREvaluations)
                    {
                        if (!string.IsNullOrEmpty(item.UserREva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(item.UserREva);
                            string DepartName = BLL.DepartService.GetDepartNameById(User.DepartId);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = SafedDepartEvaluations.Where(p => p.UserREva == item.UserREva).FirstOrDefault();
                            var nos = SafedDepartEvaluations.Where(p => p.UserREva == item.UserREva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = true, // 安全方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = DepartName
                            };
                            NotSafeEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 施工经理 CTMT1Eva
                    var SafeCTMT1Evaluations = SafedDepartEvaluations.Where(p => p.CTMT1Eva != "" && p.CTMT1Eva != null).Select(p => new { p.CTMT1Eva }).GroupBy(p => new { p.CTMT1Eva }).Select(p => new { p.Key.CTMT1Eva }).ToList();
                    foreach (var item in SafeCTMT1Evaluations)
                    {
                        if (!string.IsNullOrEmpty(item.CTMT1Eva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(item.CTMT1Eva);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = SafedDepartEvaluations.Where(p => p.CTMT1Eva == item.CTMT1Eva).FirstOrDefault();
                            var nos = SafedDepartEvaluations.Where(p => p.CTMT1Eva == item.CTMT1Eva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = true, // 安全方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = "CTM/T"
                            };
                            NotSafeEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 技术负责人 CTMT2Eva
                    var SafeCTMT2Evaluations = SafedDepartEvaluations.Where(p => p.CTMT2Eva != "" && p.CTMT2Eva != null).Select(p => new { p.CTMT2Eva }).GroupBy(p => new { p.CTMT2Eva }).Select(p => new { p.Key.CTMT2Eva }).ToList();
                    foreach (var item in SafeCTMT2Evaluations)
                    {
                        if (!string.IsNullOrEmpty(item.CTMT2Eva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(item.CTMT2Eva);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = SafedDepartEvaluations.Where(p => p.CTMT2Eva == item.CTMT2Eva).FirstOrDefault();
                            var nos = SafedDepartEvaluations.Where(p => p.CTMT2Eva == item.CTMT2Eva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = true, // 安全方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = "CTM/T"
                            };
                            NotSafeEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                    // 合同经理 ConAREva
                    var SafeConAREvaluations = SafedDepartEvaluations.Where(p => p.ConAREva != "" && p.ConAREva != null).Select(p => new { p.ConAREva }).GroupBy(p => new { p.ConAREva }).Select(p => new { p.Key.ConAREva }).ToList();
                    foreach (var item in SafeConAREvaluations)
                    {
                        if (!string.IsNullOrEmpty(item.ConAREva))
                        {
                            //基本信息
                            Sys_User User = BLL.Sys_UserService.GetUsersByUserId(item.ConAREva);
                            string DepartName = BLL.DepartService.GetDepartNameById(User.DepartId);
                            //未参与人
                            NoEvaluationUsers noEvaluationUsers = SafedDepartEvaluations.Where(p => p.ConAREva == item.ConAREva).FirstOrDefault();
                            var nos = SafedDepartEvaluations.Where(p => p.ConAREva == item.ConAREva).Select(p => p.Contract_No).ToList();
                            // 基本资料
                            FC_NoEvaluatedUser NoEvaluatedUser = new FC_NoEvaluatedUser
                            {
                                ReportMonth = noEvaluationUsers.ReportMonth,
                                IsSafe = true, // 安全方面
                                NotEvaluatedFoNo = String.Join("，", nos), // 未参与的合同号
                                Account = User.Account,
                                UserName = User.UserName,
                                IsEvaluate = noEvaluationUsers.isEvaluate,
                                RoleName = noEvaluationUsers.RoleName,
                                DepartName = DepartName
                            };
                            NotSafeEvaluatedusers.Add(NoEvaluatedUser);
                        }
                    }
                }
                // Skips the submit for months with no entries.
                if (NotSafeEvaluatedusers.Count() > 0)
                {
                    Funs.DB.FC_NoEvaluatedUser.InsertAllOnSubmit(NotSafeEvaluatedusers);
                    Funs.DB.SubmitChanges();
                }
            }
            // 部门参与率
            // 地区/工地评估
            for (int i = 0; i < EvaMonth; i++)
            {
                // Fifth phase of the progress count.
                lock (percentIn)
                {
                    percentIn[UserId] = 100 * (i + 1 + EvaMonth * 4) / (EvaMonth * 6);
                }
                List<FC_BigDepartEvaRate> items = new List<FC_BigDepartEvaRate>();
                var parmarr1 = new List<SqlParameter>() {
                    new SqlParameter("@StartTime", StartTime.AddMonths(i)),
                    new SqlParameter("@EndTime", EndTime.AddMonths(i)),
                }.ToArray();
                var Reportlist = SQLHelper.GetDataTableRunProc("sp_DepParticipationRate", parmarr1);
                if (Reportlist.Rows.Count > 0)
                {
                    for (int k = 0; k < Reportlist.Rows.Count; k++)
                    {
                        FC_BigDepartEvaRate Report = new FC_BigDepartEvaRate();
                        Report.ReportMonth = Reportlist.Rows[k]["ReportMonth"].ToString();
                        // Replace removes every "Z" in the code, not just a prefix or suffix.
                        Report.Depart = Reportlist.Rows[k]["DepartCode"].ToString().Replace("Z", "");
                        Report.Team = Reportlist.Rows[k]["SubDepartCode"].ToString();
                        // Rate has no NULL check, so a NULL value makes Convert.ToDecimal throw.
                        Report.Participation_Rate = Convert.ToDecimal(Reportlist.Rows[k]["Rate"]);
                        // A non-empty sub-department code makes this a team rate; an empty one
                        // makes it a department-level rate. ToString() on a DBNull column gives
                        // "", so a NULL code counts as department-level.
                        if (Report.Team != null && !string.IsNullOrEmpty(Report.Team))
                        {
                            // The rate type is stored as this literal text. Within a department,
                            // it and Team are what separate team rows from the department row.
                            Report.Participation_Rate_Type = "团队参与率";
                        }
                        else
                        {
                            Report.Participation_Rate_Type = "部门参与率";
                        }
                        // Quality and safety rates share FC_BigDepartEvaRate and are told apart
                        // only by IsSafe.
                        Report.IsSafe = false;
                        items.Add(Report);
                    }
                    // Unlike the overview passes, the insert happens only when the procedure
                    // returned rows.
                    Funs.DB.FC_BigDepartEvaRate.InsertAllOnSubmit(items);
                    Funs.DB.SubmitChanges();
                }
            }
            // 安全月度考核参与率
            for (int i = 0; i < EvaMonth; i++)
            {
                // Sixth and last phase; its final step brings progress to 100.
                lock (percentIn)
                {
                    percentIn[UserId] = 100 * (i + 1 + EvaMonth * 5) / (EvaMonth * 6);
                }
                List<FC_BigDepartEvaRate> items = new List<FC_BigDepartEvaRate>();
                var parmarr1 = new List<SqlParameter>() {
                    new SqlParameter("@StartTime", StartTime.AddMonths(i)),
                    new SqlParameter("@EndTime", EndTime.AddMonths(i)),
                }.ToArray();
                var Reportlist = SQLHelper.GetDataTableRunProc("sp_Safety_DepParticipationRate", parmarr1);
                if (Reportlist.Rows.Count > 0)
                {
                    for (int k = 0; k < Reportlist.Rows.Count; k++)
                    {
                        FC_BigDepartEvaRate Report = new FC_BigDepartEvaRate();
                        Report.ReportMonth = Reportlist.Rows[k]["ReportMonth"].ToString();
                        // Same Z-stripping and team/department split as the quality rates, stored
                        // with IsSafe = true.
                        Report.Depart = Reportlist.Rows[k]["DepartCode"].ToString().Replace("Z", "");
                        Report.Team = Reportlist.Rows[k]["SubDepartCode"].ToString();
                        Report.Participation_Rate = Convert.ToDecimal(Reportlist.Rows[k]["Rate"]);
                        if (Report.Team != null && !string.IsNullOrEmpty(Report.Team))
                        {
                            Report.Participation_Rate_Type = "团队参与率";
                        }
                        else
                        {
                            Report.Participation_Rate_Type = "部门参与率";
                        }
                        // Safety rate rows for a month sit beside the quality rows of the same
                        // month. Only this flag separates them.
                        Report.IsSafe = true;
                        items.Add(Report);
                    }
                    Funs.DB.FC_BigDepartEvaRate.InsertAllOnSubmit(items);
                    Funs.DB.SubmitChanges();
                }
            }
        }
    }
}
