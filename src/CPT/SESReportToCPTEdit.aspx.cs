/*
 * Fills a read-only summary of one CPT record on first load. The ID query value selects a CPTList
 * row, and that row's Contract_No then keys both the linked SES report rows and a single SES
 * related-data row. Contract fields go straight to labels, and the SES numbers become slash-joined
 * text. Time progress comes from GetTimeSpan day counts between the validity dates and now, and
 * cost progress from actual over total budget. The SES rows whose CPT_No matches the CPT ID feed
 * the repeater, and nothing is refilled on postback.
 */
using BLL;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;
namespace FineUIPro.Web.CPT
{
    public partial class SESReportToCPTEdit : PageBase
    {
        /// <summary>
        /// Shared by every query that Page_Load runs.
        /// </summary>
        public SGGLDB db = Funs.DB;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The ID must be numeric text, since int.Parse below throws on anything else; an
                // empty value skips the whole fill and leaves the labels untouched.
                string CPTId = Request.Params["ID"].ToString();
                if (!string.IsNullOrEmpty(CPTId))
                {
                    var cpt = int.Parse(CPTId);
                    Model.CPTList cptModel = db.CPTList.FirstOrDefault(p => p.ID == cpt);
                    if (cptModel != null)
                    {
                        // Both lookups match on the contract number, not on the CPT ID: SES
                        // reports by FO, and related data by FO_NO, taking only the first
                        // related-data match.
                        List<Model.FC_SESReportToCPT> sesrelist = db.FC_SESReportToCPT.Where(p => p.FO == cptModel.Contract_No).ToList();
                        Model.FC_SESRelatedData sesReatedData = db.FC_SESRelatedData.FirstOrDefault(p => p.FO_NO == cptModel.Contract_No);
                        lblContract_No.Text = cptModel.Contract_No;
                        lblContractor.Text = cptModel.Contractor;
                        lblFC_Description.Text = cptModel.FC_Desctription;
                        lblFC_Price_scheme.Text = cptModel.FC_Price_Scheme;
                        // The start and end dates must be set, because .Value throws when either
                        // is null.
                        lblFC_Start_Date.Text = cptModel.FC_Start_Date.Value.ToString("yyyy-MM-dd");
                        lblFC_End_Date.Text = cptModel.FC_End_Date.Value.ToString("yyyy-MM-dd");
                        // A missing net amount shows as 0, and '0.##' keeps at most two decimals,
                        // so 1234.567 shows as 1234.57 and 1234.5 as 1234.5.
                        lblAmount_tobe_NET.Text = cptModel.Net_Amount == null ? "0" : cptModel.Net_Amount.Value.ToString("0.##");
                        lblAmount_tobe_Includingtax.Text = cptModel.Tax_Amount;
                        lblTax.Text = cptModel.Tax.ToString();
                        lblCurrency.Text = cptModel.Currency;
                         if (sesrelist.Count > 0)
                        {
                            lblSESs.Text = string.Join("/", sesrelist.Select(p => p.SES_No).ToList());
                            // The remark lists only SES numbers that carry a WBS or Network value;
                            // with SES rows A, B and C where only B has a WBS, lblSESs shows A/B/C
                            // and lblRemark shows B.
                            if (sesrelist.Count(p => !string.IsNullOrEmpty(p.WBS) || !string.IsNullOrEmpty(p.Network)) > 0)
                            {
                                List<string> sesNOs = sesrelist.Where(p => !string.IsNullOrEmpty(p.WBS) || !string.IsNullOrEmpty(p.Network)).Select(p => p.SES_No).ToList();
                                lblRemark.Text = string.Join("/", sesNOs);
                            }
                        }

                        // isSimple stays true only while now lies inside the validity window,
                        // giving 0% before it and 100% after expiry; since Validate_Date is
                        // earlier than Expire_Date, at most one of the two checks can hit.
                        bool isSimple = true;
                        float timeDiff = 0;
                        if (sesReatedData != null)
                        {
                            if (sesReatedData.Validate_Date != null && sesReatedData.Expire_Date != null)
                            {
                                if (sesReatedData.Validate_Date < sesReatedData.Expire_Date)
                                {
                                    if (sesReatedData.Validate_Date > DateTime.Now)
                                    {
                                        isSimple = false;
                                        timeDiff = 0f;
                                    }
                                    if (sesReatedData.Expire_Date < DateTime.Now)
                                    {
                                        isSimple = false;
                                        timeDiff = 100f;
                                    }
                                    if (isSimple)
                                    {
                                        // Both spans are whole days counted from Validate_Date;
                                        // validated 30 days ago with a 60-day window gives 30 / 60
                                        // * 100 = 50%.
                                        int timeSpanNow = GetTimeSpan(sesReatedData.Validate_Date.Value, DateTime.Now, 1);
                                        int timeSpanAll = GetTimeSpan(sesReatedData.Validate_Date.Value, sesReatedData.Expire_Date.Value, 1);
                                        timeDiff = ((float)timeSpanNow / timeSpanAll) * 100;
                                    }
                                    lblTime_Progress.Text = timeDiff.ToString("0.##") + "%";
                                }
                            }
                            decimal costDiff = 0;
                            // The zero check keeps the division defined; an actual of 250 against
                            // a total of 1000 gives 25%, and without budget data the cost label is
                            // left unset.
                            if (sesReatedData.Actual_Budget != null && sesReatedData.Total_Budget != null && sesReatedData.Total_Budget != 0)
                            {
                                costDiff = (decimal)sesReatedData.Actual_Budget / Convert.ToDecimal(sesReatedData.Total_Budget) * 100;
                                lblCost_Progress.Text = costDiff.ToString("0.##") + "%";
                            }
                        }

                        List<Model.SESList> list = new List<Model.SESList>();
                        var q = Model.PredicateExtensions.True<Model.SESList>();
                        string cId = cptModel.ID.ToString();
                        // CPT_No is compared as text, so the numeric ID is turned into a string
                        // before the query.
                        q = q.And(p => p.CPT_No == cId);
                        list = db.SESList.Where(q).ToList();
                        Repeater_list.DataSource = list;
                        Repeater_list.DataBind();
                    }
                }
            }
        }
        /// <summary>
        /// 计算2个时间的时间差v1.2
        /// </summary>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="timeType">返回类型</param>
        public int GetTimeSpan(DateTime startTime, DateTime endTime, int timeType = 1)
        {
            // A start later than the end yields 0 rather than a negative span.
            if (startTime > endTime)
            {
                return 0;
            }

            TimeSpan ts = endTime - startTime;

            // Type 1 returns whole days, while types 2, 3 and any other value return only the
            // hours, minutes or seconds component of the span; for example, 1 day 5 hours gives 5
            // for type 2, not 29.
            switch (timeType)
            {
                case 3:
                    return ts.Minutes;
                case 2:
                    return ts.Hours;
                case 1:
                    return ts.Days;
                default:
                    return ts.Seconds;
            }
        }
    }
}
