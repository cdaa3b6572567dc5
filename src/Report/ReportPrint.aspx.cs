/*
 * Builds one of two printable RDLC reports in a ReportViewer, chosen by the "report" query value,
 * on the page's first load. Value "3" looks up a CPT record by number, gathers signer names by
 * role, contract and contractor data, and time and cost progress into report parameters, and binds
 * a SQL-loaded SES table as the "SES" data source. Value "4" runs the FN_AveScore procedure for
 * one fcid and period, maps its rows onto AvgScore objects through a JSON round trip, and feeds
 * the first row's scores to parameters and the whole list to the "ScoreDC" data source. In both
 * branches the report path and data source are set before SetParameters.
 */
using Microsoft.Reporting.WebForms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Report
{
    public partial class ReportPrint : PageBase
    {
        /// <summary>
        /// Row shape for the FN_AveScore result. Rows are filled by serializing the DataTable to
        /// JSON and deserializing into this class, so each property gets its value from the result
        /// column with the matching name, and a property with no matching column keeps its default
        /// (0 or null). A null in a column mapped to a non-nullable float makes deserialization
        /// fail, while the float? members accept null.
        /// </summary>
        public class AvgScore
        {
            /// <summary>
            /// 主键
            /// </summary>
            public string NewGuid { get; set; }
            /// <summary>
            /// 合同号
            /// </summary>
            public string Contract_No { get; set; }
            /// <summary>
            /// 合同名称
            /// </summary>
            public string Contract_Title { get; set; }
            /// <summary>
            /// 承包商
            /// </summary>
            public string Contractor { get; set; }
            /// <summary>
            /// 1. Preparation
            /// </summary>
            public float Score1 { get; set; }
            /// <summary>
            /// 2. Performance
            /// </summary>
            public float Score2 { get; set; }
            /// <summary>
            /// 3. EHSS
            /// </summary>
            public float Score3 { get; set; }
            /// <summary>
            /// 4. Quality control
            /// </summary>
            public float Score4 { get; set; }
            /// <summary>
            /// 5. Time Line management
            /// </summary>
            public float Score5 { get; set; }
            /// <summary>
            /// 6. Documentation
            /// </summary>
            public float Score6 { get; set; }
            /// <summary>
            /// CTSS
            /// </summary>
            public float CTSSAvgScore { get; set; }

            /// <summary>
            /// CTSC
            /// </summary>
            public float CTSCAvgScore { get; set; }

            /// <summary>
            /// 主协调人
            /// </summary>
            public float MainCoordinatorAvgScore { get; set; }

            /// <summary>
            /// 用户代表 UserRepresentative
            /// </summary>
            public float UserRepresentativeAvgScore { get; set; }

            /// <summary>
            /// 中心负责人技术
            /// </summary>
            public float CTSTAvgScore { get; set; }

            /// <summary>
            /// CTE/D 经理
            /// </summary>
            public float CTEDAvgScore { get; set; }
            /// <summary>
            /// 诚信及时性能 / Honesty and Timely performance evaluation
            /// </summary>

            public float? TimelyAvgSocre { get; set; }
            /// <summary>
            /// 诚实度和及时度的评价
            /// </summary>
            public float? HonestyAvgScore { get; set; }

            /// <summary>
            /// 用户得分总和
            /// </summary>
            public float? SumUserAvg { get; set; }
            /// <summary>
            /// 部门总分
            /// </summary>
            public float? SumDepAvg { get; set; }
            /// <summary>
            /// 合同名称
            /// </summary>
            public string Contract_Title_CN { get; set; }
            /// <summary>
            /// 供应商名称
            /// </summary>
            public string ContractorCN { get; set; }
        }

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Actual_Budget thresholds for which signature lines the CPT report shows: budgets up
            // to CTMLimit hide both "ct" and "gm", and budgets above it but up to CTELimit hide
            // only "gm".
            int CTELimit = 200000;
            int CTMLimit = 50000;

            // All report setup runs only on the first request, not on postbacks.
            if (!IsPostBack)
            {
                // Any value other than "3" or "4", or a missing value, leaves the ReportViewer
                // without a report path or data.
                string report = Request.QueryString["report"];
                if (report == "3")
                {
                    //报表3， CPT_No 打印
                    string cptNo = Request.QueryString["CptNo"];
                    if (!string.IsNullOrEmpty(cptNo))
                    {
                        // If no CPT record matches the number, nothing is configured and the
                        // viewer stays empty.
                        var cptModel = BLL.Funs.DB.CPTList.FirstOrDefault(p => p.CPT_No == cptNo);
                        if (cptModel != null)
                        {
                            List<ReportParameter> rptParams = new List<ReportParameter>();


                            // Signer lookup by role: the match uses Contains, so every user whose
                            // role name includes "CTE/D Manager" qualifies, and the report shows
                            // only the first one returned. The next two queries follow the same
                            // pattern for "CT Director" and "CT GM".
                            var ctedManager = BLL.Funs.DB.Sys_User.Join(BLL.Funs.DB.Sys_Role, a => a.RoleId, b => b.RoleId, (a, b) => new
                            {
                                a,
                                b
                            }).Where(h => h.b.RoleName.Contains("CTE/D Manager")).Select(y => new
                            {
                                y.a.UserName,
                                y.a.ChineseName,
                            });


                            var ctDirector = BLL.Funs.DB.Sys_User.Join(BLL.Funs.DB.Sys_Role, a => a.RoleId, b => b.RoleId, (x, y) => new
                            {
                                x,
                                y
                            }).Where(h => h.y.RoleName.Contains("CT Director")).Select(x => new
                            {
                                x.x.UserName,
                                x.x.ChineseName,
                            });


                            var ctGm = BLL.Funs.DB.Sys_User.Join(BLL.Funs.DB.Sys_Role, a => a.RoleId, b => b.RoleId, (x, y) => new
                            {
                                x,
                                y
                            }).Where(h => h.y.RoleName.Contains("CT GM")).Select(x => new
                            {
                                x.x.UserName,
                                x.x.ChineseName,
                            });


                            // FC_Price_Scheme on the CPT record holds a PriceSchemeId, so the
                            // display text comes from Base_PriceScheme.
                            var unitname = BLL.Funs.DB.Base_PriceScheme.FirstOrDefault(p => p.PriceSchemeId == cptModel.FC_Price_Scheme);

                            // SES-to-CPT link rows whose FO equals the CPT's contract number;
                            // materialized here because they are filtered twice for the Remark.
                            var ContractList = BLL.Funs.DB.FC_SESReportToCPT.Where(p => p.FO == cptModel.Contract_No).ToList();


                            // The table row supplies dates and budgets for the progress figures;
                            // the view row on the next line supplies contractor names, admin,
                            // discipline and the Actual_Budget used for the signature thresholds.
                            var conFODataCN = BLL.Funs.DB.FC_SESRelatedData.FirstOrDefault(p => p.FO_NO == cptModel.Contract_No);
                            var conFOData = BLL.Funs.DB.View_FC_SESRelatedData.FirstOrDefault(p => p.FO_NO == cptModel.Contract_No);

                            // Worked cases: Actual_Budget 30000 is at most 50000, so "ct" and "gm"
                            // are both "N/A"; 120000 passes the first test but is at most 200000,
                            // so only "gm" is "N/A"; 300000 adds neither. When the view row is
                            // missing, neither parameter is set here.
                            if (conFOData != null && conFOData.Actual_Budget <= CTMLimit)
                            {
                                rptParams.Add(new ReportParameter("ct", "N/A"));
                                rptParams.Add(new ReportParameter("gm", "N/A"));
                            }
                            else if (conFOData != null && conFOData.Actual_Budget <= CTELimit)
                            {
                                rptParams.Add(new ReportParameter("gm", "N/A"));
                            }
                            rptParams.Add(new ReportParameter("CPT_No", cptModel.CPT_No));
                            rptParams.Add(new ReportParameter("Contract_No", cptModel.Contract_No));


                            // Count() and each FirstOrDefault() evaluate the role query
                            // separately. With no matching user, both the English and Chinese
                            // names fall back to "N/A".
                            if (ctedManager != null && ctedManager.Count() > 0)
                            {
                                var UserName = ctedManager.FirstOrDefault().UserName;
                                rptParams.Add(new ReportParameter("CTED_Manager", UserName));

                                var ChineseName = ctedManager.FirstOrDefault().ChineseName;
                                rptParams.Add(new ReportParameter("CNCTED_Manager", ChineseName));
                            }
                            else
                            {
                                rptParams.Add(new ReportParameter("CTED_Manager", "N/A"));
                                rptParams.Add(new ReportParameter("CNCTED_Manager", "N/A"));

                            }
                            if (ctDirector != null && ctDirector.Count() > 0)
                            {
                                var UserName = ctDirector.FirstOrDefault().UserName;
                                rptParams.Add(new ReportParameter("CT_Director", UserName));

                                var ChineseName = ctDirector.FirstOrDefault().ChineseName;
                                rptParams.Add(new ReportParameter("CNCT_Director", ChineseName));
                            }
                            else
                            {
                                rptParams.Add(new ReportParameter("CT_Director", "N/A"));
                                rptParams.Add(new ReportParameter("CNCT_Director", "N/A"));
                            }
                            if (ctGm != null && ctGm.Count() > 0)
                            {
                                var UserName = ctGm.FirstOrDefault().UserName;
                                rptParams.Add(new ReportParameter("CT_GM", UserName));

                                var ChineseName = ctGm.FirstOrDefault().ChineseName;
                                rptParams.Add(new ReportParameter("CNCT_GM", ChineseName));
                            }
                            else
                            {
                                rptParams.Add(new ReportParameter("CT_GM", "N/A"));
                                rptParams.Add(new ReportParameter("CNCT_GM", "N/A"));
                            }


                            // Each of these four parameters becomes "N/A" when the view row is
                            // missing. Contract_Title_CN takes the same Discipline_Eng value as
                            // FC_Desctription.
                            rptParams.Add(new ReportParameter("Contractor", conFOData != null ? conFOData.Contractor_Eng : "N/A"));
                            rptParams.Add(new ReportParameter("ContractorCN", conFOData != null ? conFOData.Contraor_CN : "N/A"));
                            rptParams.Add(new ReportParameter("FC_Desctription", conFOData != null ? conFOData.Discipline_Eng : "N/A"));
                            rptParams.Add(new ReportParameter("Contract_Title_CN", conFOData != null ? conFOData.Discipline_Eng : "N/A"));
                            // A price scheme id with no matching row gives an empty string rather
                            // than "N/A".
                            if (unitname != null)
                            {
                                rptParams.Add(new ReportParameter("FC_Price_Scheme", unitname.PriceScheme));
                            }
                            else
                            {
                                rptParams.Add(new ReportParameter("FC_Price_Scheme", ""));
                            }
                            // Dates print as yyyy-MM-dd; a null date gives an empty string.
                            rptParams.Add(new ReportParameter("FC_Start_Date", cptModel.FC_Start_Date.HasValue ? string.Format("{0:yyyy-MM-dd}", cptModel.FC_Start_Date) : ""));
                            rptParams.Add(new ReportParameter("FC_End_Date", cptModel.FC_End_Date.HasValue ? string.Format("{0:yyyy-MM-dd}", cptModel.FC_End_Date) : ""));
                            // "0.##" keeps at most two decimals and drops trailing zeros: 1234.5
                            // prints "1234.5" and 1234.567 prints "1234.57". A null amount prints
                            // "0".
                            rptParams.Add(new ReportParameter("Net_Amount", cptModel.Net_Amount.HasValue ? cptModel.Net_Amount.Value.ToString("0.##") : "0"));
                            rptParams.Add(new ReportParameter("Tax_Amount", cptModel.Tax_Amount));
                            rptParams.Add(new ReportParameter("Tax", cptModel.Tax.HasValue ? cptModel.Tax.Value.ToString("0.##") : "0"));
                            rptParams.Add(new ReportParameter("Last_Payment", cptModel.Last_Payment));
                            // Both parameters get "N/A" when the view row is missing.
                            if (conFOData != null)
                            {
                                rptParams.Add(new ReportParameter("Contract_Admin", conFOData.Contract_Admin));
                                rptParams.Add(new ReportParameter("ChineseName", conFOData.ChineseName));
                            }
                            else
                            {
                                rptParams.Add(new ReportParameter("ChineseName", "N/A"));
                                rptParams.Add(new ReportParameter("Contract_Admin", "N/A"));
                            }
                            rptParams.Add(new ReportParameter("Currency", cptModel.Currency));
                            // Remark is set only when some linked row has a WBS or a Network
                            // value. It joins those rows' SES numbers with "/", for example two
                            // rows S1 and S2 give "S1/S2".
                            if (ContractList.Count > 0)
                            {
                                if (ContractList.Where(p => !string.IsNullOrEmpty(p.WBS) || !string.IsNullOrEmpty(p.Network)).Count() > 0)
                                {
                                    var ContractESlist = ContractList.Where(p => !string.IsNullOrEmpty(p.WBS) || !string.IsNullOrEmpty(p.Network)).Select(p => p.SES_No).ToList();
                                    rptParams.Add(new ReportParameter("Remark", string.Join("/", ContractESlist)));
                                }
                            }

                            //时间进度
                            bool isTimeProgress = true;
                            //进度
                            float progress = 0;
                            // Time_Progress is added only when both dates exist and the validate
                            // date is before the expire date; otherwise the parameter is not set
                            // at all.
                            if (conFODataCN != null)
                            {
                                if (conFODataCN.Validate_Date != null && conFODataCN.Expire_Date != null && conFODataCN.Validate_Date < conFODataCN.Expire_Date)
                                {
                                    //如果当前时间小于合同的生效时间，则进度为0
                                    if (conFODataCN.Validate_Date > DateTime.Now)
                                    {
                                        // Before the validate date, progress stays at 0 and the
                                        // day-based calculation is skipped.
                                        isTimeProgress = false;
                                        progress = 0;
                                    }
                                    //如果当前时间大于合同的到期时间，则进度为100
                                    if (conFODataCN.Expire_Date < DateTime.Now)
                                    {
                                        // After the expire date, progress is fixed at 100 and the
                                        // day-based calculation is skipped.
                                        isTimeProgress = false;
                                        progress = 100;
                                    }

                                    if (isTimeProgress) //时间的百分比
                                    {
                                        // Whole days elapsed over whole days in the term: a
                                        // 200-day term with 50 days gone gives 50 / 200 * 100 =
                                        // 25, printed as "25%". A zero-day term gives 0 instead of
                                        // dividing by zero.
                                        int currentDay = GetTimeSpan(conFODataCN.Validate_Date.Value, DateTime.Now);
                                        int allDay = GetTimeSpan(conFODataCN.Validate_Date.Value, conFODataCN.Expire_Date.Value);
                                        progress = allDay > 0 ? (float)currentDay / allDay * 100 : 0;
                                    }
                                    rptParams.Add(new ReportParameter("Time_Progress", progress.ToString("0.##") + "%"));
                                }
                            }

                            //成本进度
                            decimal costprogress = 0;
                            if (conFODataCN != null)
                            {
                                // Cost_Progress is added only when both budgets exist.
                                if (conFODataCN.Actual_Budget != null && conFODataCN.Total_Budget != null)
                                {
                                    {
                                        // Actual over total as a percentage: Actual_Budget 30000
                                        // with Total_Budget 120000 gives 30000 * 100 / 120000 =
                                        // 25, printed "25%". A zero total gives 0 instead of
                                        // dividing by zero.
                                        costprogress = Convert.ToDecimal(conFODataCN.Total_Budget.Value) != 0 ? conFODataCN.Actual_Budget.Value * 100 / Convert.ToDecimal(conFODataCN.Total_Budget.Value) : 0;
                                        rptParams.Add(new ReportParameter("Cost_Progress", costprogress.ToString("0.##") + "%"));
                                    }
                                }
                            }



                            // All SES rows for this CPT number, passed as the @CptNo parameter.
                            // dense_rank over ID descending numbers them into Sort so the highest
                            // ID gets 1, and CONVERT style 23 formats dates as yyyy-mm-dd text.
                            string strSql = @"SELECT ID,dense_rank() OVER(ORDER BY ID DESC) Sort,a.SES,a.CPT_No,a.Requistioner,a.Short_Description,CONVERT(varchar(50),
                                                     a.[Start_Date],23) as [Start_Date],CONVERT(varchar(50),a.End_Date,23) as End_Date,a.Budget,a.Quotation,a.Net_Value,
                                                     a.Tax_Value,a.Deviation,a.By_Perc,a.Deduction,a.Con_Days,a.BoQ_Days
                                                     ,a.SES_Days,CONVERT(varchar(50),a.Submit_Date,23) Submit_Date,a.Remark,a.UserId  
                                              FROM FCLDB.dbo.SESList as a where a.CPT_No=@CptNo";

                            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, new SqlParameter[] { new SqlParameter("@CptNo", cptNo) });
                            // The name "SES" must match the dataset name in CptReport.rdlc for the
                            // table to bind.
                            ReportDataSource SESReportSource = new ReportDataSource("SES", tb);

                            // Path and data source are set before SetParameters, so the parameters
                            // are checked against this report's definition.
                            this.ReportViewer1.LocalReport.ReportPath = "Report/CptReport.rdlc";
                            this.ReportViewer1.LocalReport.DataSources.Add(SESReportSource);
                            this.ReportViewer1.LocalReport.SetParameters(rptParams);
                        }
                    }
                }
                else if (report == "4")
                {
                    //报表4， 承包商评分打印
                    string fcid = Request.QueryString["fcid"];
                    // Both bounds are the same sData query value with a fixed suffix appended,
                    // passed as text to the procedure and shown on the report.
                    string startTime = Request.QueryString["sData"] + "-01";
                    string endTime = Request.QueryString["sData"] + "-13";
                    // Without fcid nothing is configured and the viewer stays empty.
                    if (!string.IsNullOrEmpty(fcid))
                    {
                        var paras = new List<ReportParameter>();

                        // The procedure runs with the two period bounds and the fcid, all passed
                        // as SQL parameters.
                        var scoreTable = BLL.SQLHelper.GetDataTableRunText("exec FN_AveScore @StartTime,@EndTime,@FcId", new SqlParameter[]
                        {
                            new SqlParameter("@StartTime", startTime),
                            new SqlParameter("@EndTime", endTime),
                            new SqlParameter("@FcId", fcid)
                        });

                        paras.Add(new ReportParameter("StartTime", startTime));
                        paras.Add(new ReportParameter("EndTime", endTime));


                        // Newtonsoft writes a DataTable as an array of row objects keyed by column
                        // name, so this round trip turns each result row into an AvgScore.
                        var avgscore = JsonConvert.DeserializeObject<List<AvgScore>>(JsonConvert.SerializeObject(scoreTable));


                        ReportDataSource userSource;
                        // Only the first row feeds the header and score parameters; the whole list
                        // still goes to the "ScoreDC" data source below.
                        if (avgscore.Count > 0)
                        {
                            // Both accumulators start at 0 and only non-null values are added, so
                            // each always has a value when formatted.
                            float? sum = 0;
                            float? sumScore = 0;

                            // Each FirstOrDefault() call here takes the same first row again; the
                            // list is already in memory.
                            paras.Add(new ReportParameter("Contract_NO", avgscore.FirstOrDefault().Contract_No));
                            paras.Add(new ReportParameter("Description", avgscore.FirstOrDefault().Contract_Title));
                            paras.Add(new ReportParameter("Contract_Title_CN", avgscore.FirstOrDefault().Contract_Title_CN));
                            paras.Add(new ReportParameter("Contractor", avgscore.FirstOrDefault().Contractor));
                            paras.Add(new ReportParameter("ContractorCN", avgscore.FirstOrDefault().ContractorCN));
                            paras.Add(new ReportParameter("Preparation", avgscore.FirstOrDefault().Score1.ToString("0.##")));
                            paras.Add(new ReportParameter("Performance", avgscore.FirstOrDefault().Score2.ToString("0.##")));
                            paras.Add(new ReportParameter("EHSS", avgscore.FirstOrDefault().Score3.ToString("0.##")));
                            paras.Add(new ReportParameter("Quality_Control", avgscore.FirstOrDefault().Score4.ToString("0.##")));
                            paras.Add(new ReportParameter("TimeLine_Management", avgscore.FirstOrDefault().Score5.ToString("0.##")));
                            paras.Add(new ReportParameter("Documentation", avgscore.FirstOrDefault().Score6.ToString("0.##")));

                            // UserSum is set only when the row has a value; with null the
                            // parameter is left unset.
                            if(avgscore.FirstOrDefault().SumUserAvg.HasValue)
                            {
                                paras.Add(new ReportParameter("UserSum", avgscore.FirstOrDefault().SumUserAvg.Value.ToString("0.##")));
                            }
                            paras.Add(new ReportParameter("CTS", avgscore.FirstOrDefault().CTSSAvgScore.ToString("0.##")));
                            paras.Add(new ReportParameter("CHA", avgscore.FirstOrDefault().CTSCAvgScore.ToString("0.##")));
                            paras.Add(new ReportParameter("Main_Coordinator", avgscore.FirstOrDefault().MainCoordinatorAvgScore.ToString("0.##")));
                            paras.Add(new ReportParameter("User_Representative", avgscore.FirstOrDefault().UserRepresentativeAvgScore.ToString("0.##")));
                            paras.Add(new ReportParameter("CTM_T", avgscore.FirstOrDefault().CTSTAvgScore.ToString("0.##")));
                            paras.Add(new ReportParameter("CTE_D", avgscore.FirstOrDefault().CTEDAvgScore.ToString("0.##")));
                            // DepSum is set only when the row has a value, like UserSum above.
                            if(avgscore.FirstOrDefault().SumDepAvg.HasValue)
                            {
                                paras.Add(new ReportParameter("DepSum", avgscore.FirstOrDefault().SumDepAvg.Value.ToString("0.##")));
                            } 

                            // Timely and honesty averages are summed, skipping nulls: 8.5 and 9
                            // give "17.5"; with only 8.5 the result is "8.5"; with both null it is
                            // "0".
                            if (avgscore.FirstOrDefault().TimelyAvgSocre != null)
                            {
                                sumScore = sumScore + avgscore.FirstOrDefault().TimelyAvgSocre;
                            }
                            if (avgscore.FirstOrDefault().HonestyAvgScore != null)
                            {
                                sumScore = sumScore + avgscore.FirstOrDefault().HonestyAvgScore;
                            }
                            paras.Add(new ReportParameter("HonestyTimely", sumScore.HasValue ? sumScore.Value.ToString("0.##") : ""));
                            // The total is the user sum plus the department sum, skipping nulls.
                            if (avgscore.FirstOrDefault().SumUserAvg != null)
                            {
                                sum = sum + avgscore.FirstOrDefault().SumUserAvg;
                            }
                            if (avgscore.FirstOrDefault().SumDepAvg != null)
                            {
                                sum = sum + avgscore.FirstOrDefault().SumDepAvg;
                            }

                            // Unlike the other scores, the total keeps one decimal: 42.36 + 40 =
                            // 82.36 prints "82.4".
                            paras.Add(new ReportParameter("ScoreSum", sum.HasValue ? sum.Value.ToString("0.#") : ""));
                        }
                        else
                        {
                            // With no rows, text parameters are empty strings and every score
                            // prints "0".
                            paras.Add(new ReportParameter("Contract_NO", ""));
                            paras.Add(new ReportParameter("Description", ""));
                            paras.Add(new ReportParameter("Contractor", ""));
                            paras.Add(new ReportParameter("Preparation", "0"));
                            paras.Add(new ReportParameter("Performance", "0"));
                            paras.Add(new ReportParameter("EHSS", "0"));
                            paras.Add(new ReportParameter("Quality_Control", "0"));
                            paras.Add(new ReportParameter("TimeLine_Management", "0"));
                            paras.Add(new ReportParameter("Documentation", "0"));
                            paras.Add(new ReportParameter("HonestyTimely", "0"));
                            paras.Add(new ReportParameter("UserSum", "0"));
                            paras.Add(new ReportParameter("Main_Coordinator", "0"));
                            paras.Add(new ReportParameter("User_Representative", "0"));
                            paras.Add(new ReportParameter("CTS", "0"));
                            paras.Add(new ReportParameter("CTM_T", "0"));
                            paras.Add(new ReportParameter("CHA", "0"));
                            paras.Add(new ReportParameter("CTE_D", "0"));
                            paras.Add(new ReportParameter("DepSum", "0"));
                            paras.Add(new ReportParameter("ScoreSum", "0"));
                        }

                  
                        // With no rows this binds an empty list, so the report's table has no
                        // rows.
                        userSource = new ReportDataSource("ScoreDC", avgscore);

                        // ScoreReport.rdlc must define the "ScoreDC" dataset and the parameters
                        // set above.
                        this.ReportViewer1.LocalReport.ReportPath = "Report/ScoreReport.rdlc";
                        this.ReportViewer1.LocalReport.DataSources.Add(userSource);
                        this.ReportViewer1.LocalReport.SetParameters(paras);

                    }
                }
            }
        }

        #endregion

        #region 获取相差多少天
        /// <summary>
        /// Returns one component of the span from startTime to endTime, or 0 when startTime is
        /// later. timeType 1 gives whole days; 2, 3 and any other value give the hours, minutes or
        /// seconds part, not the total. For a span of 1 day 5 hours, type 1 gives 1 and type 2
        /// gives 5.
        /// </summary>
        private int GetTimeSpan(DateTime startTime, DateTime endTime, int timeType = 1)
        {
            if (startTime > endTime)
            {
                return 0;
            }
            // Days truncates toward zero, so 23 hours counts as 0 days.
            TimeSpan timeSpan = endTime - startTime;
            switch (timeType)
            {
                case 1:
                    return timeSpan.Days;
                case 2:
                    return timeSpan.Hours;
                case 3:
                    return timeSpan.Minutes;
                default:
                    return timeSpan.Seconds;
            }
        }
        /// <summary>
        /// 每个月月份的最后一天
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        private DateTime LastDayOfMonth(DateTime datetime)
        {
            // Moves back to day 1 of the same month, keeping the time of day; adding a month and
            // then stepping back one day lands on the month's last day. From the 17th of a 30-day
            // month: day 1, then day 1 of the next month, then day 30.
            DateTime time = datetime.AddDays(1 - datetime.Day);
            time = time.AddMonths(1);
            return time.AddDays(-1);
        }
        #endregion
    }
}
