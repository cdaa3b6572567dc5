/*
 * Shows and edits one contractor evaluation, identified by the foNo request parameter, inside a
 * FineUI pop-up window. On first load it reads the evaluation view row and locks or unlocks each
 * input by the user's relation to that row. It fills the fields, counts monthly report totals
 * under 60, and lays 24 months of scores into a four-row grid. From the count of low scores and
 * the NCR count it builds text that it puts at the front of the Proposed field. Save checks the
 * same authority again, copies the fields into the FC_SESRelatedData row and closes the window
 * with a postback; the Forecasted change handler recomputes Total and YearAvg.
 */
using System;
using System.Collections.Generic;
using BLL;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using FineUIPro;
using Newtonsoft.Json;

namespace FineUIPro.Web.Evaluation
{
    public partial class ContractorEvaluationEdit : PageBase
    {
        #region Page load
        /// <summary>
        /// Page load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button hides the window on the client, so closing this way sends no
                // postback and saves nothing.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                // The same key drives the view lookup, the stored procedure call and the bold
                // marking of grid cells that belong to this FO.
                string foNo = Request.Params["foNo"];

                // The query is deferred, so each First() call below runs it again against the
                // database.
                var foview = from x in Funs.DB.View_Contractor_Evaluation
                             where x.FO_NO == foNo
                             select x;
                // With no matching row, every field stays blank, but the month grid below is still
                // built and the Proposed text is still worked out.
                if (foview.Count() > 0)
                {
                    #region State control
                    // The system admin keeps every control enabled. Any other user starts fully
                    // locked with Save hidden, and each role the user holds on this row unlocks
                    // its own fields and shows Save again.
                    if (CurrUser.UserId != Const.sysglyUserId)
                    {
                        this.txtReviewOfFC.Enabled = false;
                        this.lbPriceEvaluation.Enabled = false;
                        this.txtPriceEvaluation1.Enabled = false;
                        this.txtPriceEvaluation2.Enabled = false;
                        this.cbPriceLevel.Enabled = false;
                        this.txtEnumeration.Enabled = false;
                        this.txtForecasted.Enabled = false;
                        this.numNCRTime.Enabled = false;
                        this.numInquiryTime.Enabled = false;
                        this.numWorkRe.Enabled = false;
                        this.txtGreenTimes.Enabled = false;
                        this.txtYellowGreenTimes.Enabled = false;
                        this.txtYellowTimes.Enabled = false;
                        this.txtRedYellowTimes.Enabled = false;
                        this.txtRedTimes.Enabled = false;
                        this.numOthers.Enabled = false;
                        this.txtProposed.Enabled = false;
                        this.txtTechnicalBonus.Enabled = false;
                        this.txtSafetyBonus.Enabled = false;
                        this.btnSave.Hidden = true;
                        // The buyer unlocks the forecast review and price fields. The
                        // lbPriceEvaluation control stays disabled even for the buyer.
                        if (foview.First().BuyerId == CurrUser.UserId)
                        {
                            this.txtReviewOfFC.Enabled = true;
                            this.lbPriceEvaluation.Enabled = false;
                            this.txtPriceEvaluation1.Enabled = true;
                            this.txtPriceEvaluation2.Enabled = true;
                            this.cbPriceLevel.Enabled = true;
                            this.txtEnumeration.Enabled = true;
                            this.btnSave.Hidden = false;
                        }
                        // The contract admin unlocks the NCR, inquiry and rectification counts,
                        // the five colour counts and Others.
                        if (foview.First().Contract_Admin == CurrUser.UserId)
                        {
                            this.numNCRTime.Enabled = true;
                            this.numInquiryTime.Enabled = true;
                            this.numWorkRe.Enabled = true;
                            this.txtGreenTimes.Enabled = true;
                            this.txtYellowGreenTimes.Enabled = true;
                            this.txtYellowTimes.Enabled = true;
                            this.txtRedYellowTimes.Enabled = true;
                            this.txtRedTimes.Enabled = true;
                            this.numOthers.Enabled = true;
                            this.btnSave.Hidden = false;
                        }
                        // Others is unlocked for the contract admin and for the main coordinator
                        // alike, so either one can edit it.
                        if (foview.First().Main_CoordinatorId == CurrUser.UserId)
                        {
                            this.txtForecasted.Enabled = true;
                            this.txtTechnicalBonus.Enabled = true;
                            this.numOthers.Enabled = true;
                            this.txtProposed.Enabled = true;
                            this.btnSave.Hidden = false;
                        }
                        var role = Sys_RoleService.GetRole(CurrUser.RoleId);
                        var dept = DepartService.GetDepartById(CurrUser.DepartId);
                        // The role test matches on a substring, so any role whose name contains
                        // "CTS/S" may edit the safety bonus and save.
                        if (role != null && role.RoleName.Contains("CTS/S"))
                        {
                            this.txtSafetyBonus.Enabled = true;
                            this.btnSave.Hidden = false;
                        }
                    }
                    #endregion
                    this.txtSpending_commitment.Text = foview.First().Spending_commitment.ToString();
                    this.txtForecasted.Text = foview.First().Forecasted.ToString();
                    this.txtTotal.Text = foview.First().Total.ToString();
                    this.txtYearAvg.Text = foview.First().YearAvg.ToString();

                    this.txtFo.Text = foview.First().FO_NO;
                    this.txtContractor.Text = foview.First().Contractor;
                    this.txtDiscipline.Text = foview.First().Discipline;
                    // An empty validity date shows as a blank box instead of throwing on .Value.
                    this.txtValidate_Date.Text = foview.First().Validate_Date == null ? "" : foview.First().Validate_Date.Value.ToString("yyyy-MM-dd");
                    this.txtExpire_Date.Text = foview.First().Expire_Date == null ? "" : foview.First().Expire_Date.Value.ToString("yyyy-MM-dd");
                    this.txtPercentage.Text = foview.First().VolumeAllocation;
                    this.txtYearDiff.Text = foview.First().YearDiff.ToString();
                    // Any IfExtend value other than "Y", null included, leaves the box unchecked.
                    // Its state later picks which branch builds the month grid.
                    if (foview.First().IfExtend == "Y")
                    {
                        this.cbIfExtend.Checked = true;
                    }
                    else
                    {
                        this.cbIfExtend.Checked = false;
                    }
                    if (!string.IsNullOrEmpty(foview.First().PreviousFO))
                    {
                        this.txtPreviousFO.Text = foview.First().PreviousFO.ToString();  //Last FO.
                    }
                    // This looks up the SES record of the previous FO to show that contract's
                    // validity window, not the current FO's.
                    var sESRelatedData = SESRelatedDataService.GetSESRelatedDataByFoNo(this.txtPreviousFO.Text.Trim());
                    if (sESRelatedData != null)
                    {
                        this.txtFoValidateDate.Text = sESRelatedData.Validate_Date.HasValue ? string.Format("{0:yyyy-MM-dd}", sESRelatedData.Validate_Date) : "";
                        this.txtFoExpiryDate.Text = sESRelatedData.Expire_Date.HasValue ? string.Format("{0:yyyy-MM-dd}", sESRelatedData.Expire_Date) : "";
                    }
                    this.txtReviewOfFC.Text = foview.First().ReviewOfFC;
                    this.txtPriceEvaluation1.Text = foview.First().PriceEvaluation1;
                    this.txtPriceEvaluation2.Text = foview.First().PriceEvaluation2;
                    if (!string.IsNullOrEmpty(foview.First().PriceLevel))
                    {
                        this.cbPriceLevel.SelectedValueArray = new string[] { foview.First().PriceLevel };
                    }
                    this.txtEnumeration.Text = foview.First().Enumeration;

                    // The inquiry box loads from InterviewTimes but Save writes it to InquiryNum.
                    // Likewise NCR loads from NCRTimes and saves to NCRReviewNum.
                    this.numInquiryTime.Text = foview.First().InterviewTimes.ToString();
                    this.numNCRTime.Text = foview.First().NCRTimes.ToString();
                    this.numWorkRe.Text = foview.First().RectificationTimes.ToString();
                    this.txtGreenTimes.Text = foview.First().GreenTimes.ToString();
                    this.txtYellowGreenTimes.Text = foview.First().YellowGreenTimes.ToString();
                    this.txtYellowTimes.Text = foview.First().YellowTimes.ToString();
                    this.txtRedYellowTimes.Text = foview.First().RedYellowTimes.ToString();
                    this.txtRedTimes.Text = foview.First().RedTimes.ToString();
                    // The box is checked only when all five colour counts read exactly "0"; it is
                    // never cleared here.
                    if (this.txtGreenTimes.Text.Trim() == "0" && this.txtYellowGreenTimes.Text.Trim() == "0" && this.txtYellowTimes.Text.Trim() == "0" && this.txtRedYellowTimes.Text.Trim() == "0" && this.txtRedTimes.Text.Trim() == "0")
                    {
                        this.cbNotAudit.Checked = true;
                    }
                    this.numOthers.Text = foview.First().OthersNum.ToString();
                    // Loaded from TechnicalBonusMalus, but Save writes it to TechnicalBonus.
                    this.txtTechnicalBonus.Text = foview.First().TechnicalBonusMalus.ToString();

                    // The safety bonus comes from the contractor's SafetyPerformance row with the
                    // highest Years value, not from the FO record. With no row it shows 0.
                    decimal? SafetyBonus = 0;
                    var safetyPerformances = BLL.Funs.DB.SafetyPerformance.Where(x => x.ContractorId == foview.First().ContractorId).OrderByDescending(x => x.Years);
                    if (safetyPerformances.Count() > 0)
                    {
                        SafetyBonus = safetyPerformances.First().Bonus;
                    }
                    this.txtSafetyBonus.Text = SafetyBonus.ToString();

                    // Counts the monthly overview rows of this FO whose Total is below 60. It
                    // stays 0 unless the status is "Expired Soon" or "Valid" and a validity date
                    // exists.
                    int IM60Num = 0;
                    if (foview.First().FC_Status == "Expired Soon" || foview.First().FC_Status == "Valid")
                    {
                        if (foview.First().Validate_Date != null)
                        {
                            // The window starts on day 1 of the validity month. It ends on day 13
                            // of the current month, or of the expiry month if the contract has
                            // already expired. A report month such as "2024-03" becomes the first
                            // of that month, so the end month is included.
                            var startTime = DateTime.Parse(foview.First().Validate_Date.Value.Year + "-" + foview.First().Validate_Date.Value.Month + "-01");
                            var endTime = DateTime.Parse(DateTime.Now.Year + "-" + DateTime.Now.Month + "-13");
                            if (foview.First().Expire_Date != null)
                            {
                                if (foview.First().Expire_Date.Value <= DateTime.Now)
                                {
                                    endTime = DateTime.Parse(foview.First().Expire_Date.Value.Year + "-" + foview.First().Expire_Date.Value.Month + "-13");
                                }
                            }
                            string strText = @"select FO_NO,Total from FC_OverviewReport 
                                               where FO_NO= @FoNo AND CAST(ReportMonth+'-01' AS date)>=@StartTime
                                               AND CAST(ReportMonth+'-01' AS date)<=@EndTime ";
                            SqlParameter[] parameter = new List<SqlParameter>{
                                        new SqlParameter("@StartTime", startTime) ,
                                        new SqlParameter("@EndTime", endTime),
                                         new SqlParameter("@FoNo",foview.First().FO_NO)  }.ToArray();

                            // DataTable.Select filters the rows on the Total column, and Count()
                            // gives the number of rows below 60.
                            IM60Num = SQLHelper.GetDataTableRunText(strText, parameter).Select("Total<60.0").Count();
                        }
                    }

                    this.numIM60.Text = IM60Num.ToString();
                }

                #region month assessment
                // i counts the months shown in the grid with a score under 60, across both years
                // and both branches.
                int i = 0;
                // Going back 23 months and then through the current month gives the 24 months the
                // loops fill, 12 per grid year.
                DateTime beginTime = DateTime.Now.AddMonths(-23);
                var tdStart = DateTime.Parse(beginTime.Year + "-" + beginTime.Month + "-01");
                var tdEnd = DateTime.Parse(DateTime.Now.Year + "-" + DateTime.Now.Month + "-13");
                // On day 12 or earlier, the last included report month is two months back; from
                // day 13 on, it is last month. For example, on day 5 of month M the window ends at
                // day 13 of month M-2.
                if (DateTime.Now.Day <= 12)
                {
                    tdEnd = DateTime.Parse(DateTime.Now.AddMonths(-2).Year + "-" + DateTime.Now.AddMonths(-2).Month + "-13");
                }
                else
                {
                    tdEnd = DateTime.Parse(DateTime.Now.AddMonths(-1).Year + "-" + DateTime.Now.AddMonths(-1).Month + "-13");
                }
                //Does it extend?
                if (cbIfExtend.Checked)
                {
                    SqlParameter[] parameters = new List<SqlParameter>{
                                        new SqlParameter("@StartTime", tdStart) ,
                                        new SqlParameter("@EndTime", tdEnd),
                                        new SqlParameter("@FoNo", foNo)  }.ToArray();
                    var data = BLL.SQLHelper.GetDataTableRunProc("Sp_ContractorEvaluation", parameters);
                    var FCSRelatedData = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(foNo);
                    // Previous-FO rows are added only when the current FO's SES record names a
                    // previous FO.
                    if (FCSRelatedData != null && !string.IsNullOrEmpty(FCSRelatedData.PreviousFO))
                    {
                        SqlParameter[] parameters1 = new List<SqlParameter>{
                                        new SqlParameter("@StartTime", tdStart) ,
                                        new SqlParameter("@EndTime", tdEnd),
                                        new SqlParameter("@FoNo", FCSRelatedData.PreviousFO)  }.ToArray();
                        var data1 = BLL.SQLHelper.GetDataTableRunProc("Sp_ContractorEvaluation", parameters1);
                        // DataTable.Merge without a primary key appends the rows of the previous
                        // FO to those of the current FO.
                        data.Merge(data1);
                    }
                    // The JSON round trip maps each DataTable row onto YearToDateModel by column
                    // name. The procedure therefore has to return FO_NO, dataMonth and SumScore
                    // columns.
                    List<YearToDateModel> yltDataList = JsonConvert.DeserializeObject<List<YearToDateModel>>(JsonConvert.SerializeObject(data));
                    // YearsScore only gives the grid its rows and columns. The loop below
                    // overwrites the cells, so the table needs at least four rows and thirteen
                    // columns.
                    var dtYearScore = BLL.SQLHelper.GetDataTableRunText("SELECT * FROM dbo.YearsScore", null);
                    Grid1.DataSource = dtYearScore;
                    Grid1.DataBind();

                    // Row 0 holds the month labels of year one and row 1 its scores. Rows 2 and 3
                    // do the same for year two. Column 0 holds the year caption, and columns 1 to
                    // 12 hold the months.
                    for (int iMonth = 0; iMonth < 24; iMonth++)
                    {
                        DateTime curDate = DateTime.Parse(beginTime.Year + "-" + beginTime.Month + "-01").AddMonths(iMonth);

                        #region 1st year

                        if (iMonth >= 0 && iMonth < 12)
                        {
                            Grid1.Rows[0].Values[iMonth + 1] = curDate.ToString("yyyy-MM");
                            Grid1.Rows[0].Values[0] = "1st Year";
                            Grid1.Rows[1].Values[0] = "";
                            Grid1.Rows[2].Values[0] = "2st Year";
                            Grid1.Rows[3].Values[0] = "";
                            // A month with no row, or whose score is not a number or is not above
                            // zero, ends up blank. The continue below skips that blanking only
                            // when a score was written.
                            if (yltDataList.Count(p => p.dataMonth == curDate.ToString("yyyy-MM")) > 0)
                            {
                                if (Funs.GetNewDecimal(yltDataList.FirstOrDefault(p => p.dataMonth == curDate.ToString("yyyy-MM")).SumScore) is decimal j)
                                {
                                    if (j > 0)
                                    {
                                        // float.Parse with "0.##" keeps at most two decimals. For
                                        // example, 72.456 shows as "72.46" and 80 shows as "80".
                                        string SumScore = float.Parse(yltDataList.FirstOrDefault(p => p.dataMonth == curDate.ToString("yyyy-MM")).SumScore).ToString("0.##");
                                        Grid1.Rows[1].Values[iMonth + 1] = SumScore;
                                        // Bold marks scores from this FO, setting them apart from
                                        // merged previous-FO scores for the same month.
                                        if (yltDataList.FirstOrDefault(p => p.dataMonth == curDate.ToString("yyyy-MM")).FO_NO == foNo)
                                        {
                                            Grid1.Rows[1].Values[iMonth + 1] = "<font style='font-weight: bold'>" + SumScore + "</font>";
                                        }
                                        // The count uses the rounded text, so 59.996 becomes "60"
                                        // and is not counted as below 60.
                                        if (BLL.Funs.GetNewDecimalOrZero(SumScore) < 60)
                                        {
                                            i++;
                                        }
                                        continue;
                                    }
                                }
                            }
                            Grid1.Rows[1].Values[iMonth + 1] = "";
                        }

                        #endregion


                        #region 2st year

                        if (iMonth >= 12 && iMonth < 24)
                        {
                            // iMonth 12 to 23 maps to columns 1 to 12 of rows 2 and 3 through
                            // iMonth - 11.
                            Grid1.Rows[2].Values[iMonth - 11] = curDate.ToString("yyyy-MM");
                            if (yltDataList.Count(p => p.dataMonth == curDate.ToString("yyyy-MM")) > 0)
                            {
                                if (Funs.GetNewDecimal(yltDataList.FirstOrDefault(p => p.dataMonth == curDate.ToString("yyyy-MM")).SumScore) is decimal k)
                                {
                                    if (k > 0)
                                    {
                                        string SumScore = float.Parse(yltDataList.FirstOrDefault(p => p.dataMonth == curDate.ToString("yyyy-MM")).SumScore).ToString("0.##");
                                        Grid1.Rows[3].Values[iMonth - 11] = SumScore;
                                        if (yltDataList.FirstOrDefault(p => p.dataMonth == curDate.ToString("yyyy-MM")).FO_NO == foNo)
                                        {
                                            Grid1.Rows[3].Values[iMonth - 11] = "<font style='font-weight: bold'>" + SumScore + "</font>";
                                        }
                                        if (BLL.Funs.GetNewDecimalOrZero(SumScore) < 60)
                                        {
                                            i++;
                                        }
                                        continue;
                                    }
                                }
                            }
                            Grid1.Rows[3].Values[iMonth - 11] = "";
                        }

                        #endregion

                    }
                    
                }
                else
                {
                    // Without an extension only this FO's scores are fetched. No cell is bolded
                    // because every row belongs to this FO.
                    SqlParameter[] parameters = new List<SqlParameter>{
                                        new SqlParameter("@StartTime", tdStart) ,
                                        new SqlParameter("@EndTime", tdEnd),
                                        new SqlParameter("@FoNo", foNo)  }.ToArray();
                    var data = BLL.SQLHelper.GetDataTableRunProc("Sp_ContractorEvaluation", parameters);
                    List<YearToDateModel> yltDataList = JsonConvert.DeserializeObject<List<YearToDateModel>>(JsonConvert.SerializeObject(data));
                    var dtYearScore = BLL.SQLHelper.GetDataTableRunText("SELECT * FROM dbo.YearsScore", null);
                    Grid1.DataSource = dtYearScore;
                    Grid1.DataBind();
                    for (int iMonth = 0; iMonth < 24; iMonth++)
                    {
                        DateTime curDate = DateTime.Parse(beginTime.Year + "-" + beginTime.Month + "-01").AddMonths(iMonth);

                        #region 1st year

                        if (iMonth >= 0 && iMonth < 12)
                        {
                            Grid1.Rows[0].Values[iMonth + 1] = curDate.ToString("yyyy-MM");
                            Grid1.Rows[0].Values[0] = "1st Year";
                            Grid1.Rows[1].Values[0] = "";
                            Grid1.Rows[2].Values[0] = "2st Year";
                            Grid1.Rows[3].Values[0] = "";
                            if (yltDataList.Count(p => p.dataMonth == curDate.ToString("yyyy-MM")) > 0)
                            {
                                if (Funs.GetNewDecimal(yltDataList.FirstOrDefault(p => p.dataMonth == curDate.ToString("yyyy-MM")).SumScore) is decimal j)
                                {
                                    if (j > 0)
                                    {
                                        string SumScore = float.Parse(yltDataList.FirstOrDefault(p => p.dataMonth == curDate.ToString("yyyy-MM")).SumScore).ToString("0.##");
                                        Grid1.Rows[1].Values[iMonth + 1] = SumScore;
                                        if (BLL.Funs.GetNewDecimalOrZero(SumScore) < 60)
                                        {
                                            i++;
                                        }
                                        continue;
                                    }
                                }
                            }
                            Grid1.Rows[1].Values[iMonth + 1] = "";
                        }

                        #endregion


                        #region 2st year

                        if (iMonth >= 12 && iMonth < 24)
                        {
                            Grid1.Rows[2].Values[iMonth - 11] = curDate.ToString("yyyy-MM");
                            if (yltDataList.Count(p => p.dataMonth == curDate.ToString("yyyy-MM")) > 0)
                            {
                                if (Funs.GetNewDecimal(yltDataList.FirstOrDefault(p => p.dataMonth == curDate.ToString("yyyy-MM")).SumScore) is decimal k)
                                {
                                    if (k > 0)
                                    {
                                        string SumScore = float.Parse(yltDataList.FirstOrDefault(p => p.dataMonth == curDate.ToString("yyyy-MM")).SumScore).ToString("0.##");
                                        Grid1.Rows[3].Values[iMonth - 11] = SumScore;
                                        if (BLL.Funs.GetNewDecimalOrZero(SumScore) < 60)
                                        {
                                            i++;
                                        }
                                        continue;
                                    }
                                }
                            }
                            Grid1.Rows[3].Values[iMonth - 11] = "";
                        }

                        #endregion

                    }
                }
                // With three or more low months and three or more NCRs, the two-line text is used.
                // With only one rule met, the matching single-line text is used. With neither met,
                // the text stays empty.
                string anal = string.Empty;
                // FirstOrDefault guards this step, which also runs when no view row was found
                // above.
                var foFirst = foview.FirstOrDefault();
                string proposed = foFirst == null ? null : foFirst.Proposed;
                if (i >= 3 && foFirst != null && foFirst.NCRTimes >= 3)
                {
                    anal = "序号1：该合同累计3次月度评估低于60分, 不得参与下轮合同\r\n序号2：该合同累计三个NCR提前终止合同且不得参与下轮合同";
                }
                else if (i >= 3)
                {
                    anal = "序号1：该合同累计3次月度评估低于60分, 不得参与下轮合同";
                }
                else if (foFirst != null && foFirst.NCRTimes >= 3)
                {
                    anal = "序号1：该合同累计三个NCR提前终止合同且不得参与下轮合同";
                }

                // The rule text goes in front of the saved Proposed text unless that text already
                // contains it. Since Save stores the combined text, reopening the page does not
                // add it twice.
                if (!string.IsNullOrEmpty(proposed) && !string.IsNullOrEmpty(anal) && !proposed.Contains(anal))
                {
                    this.txtProposed.Text = anal + "\r\n" + proposed;
                }
                else if (!string.IsNullOrEmpty(proposed))
                {
                    this.txtProposed.Text = proposed;
                }
                else
                {
                    this.txtProposed.Text = anal;
                }
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// One row of the stored procedure output: the FO it belongs to, its month as "yyyy-MM",
        /// and its score as text. Defaults are empty strings so missing columns do not leave nulls.
        /// </summary>
        public class YearToDateModel
        {
            public string FO_NO { get; set; } = string.Empty;
            public string dataMonth { get; set; } = string.Empty;
            public string SumScore { get; set; } = string.Empty;
        }


        #region save
        /// <summary>
        /// save
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Save re-reads the FO from the request rather than from page state.
            string foNo = Request.Params["foNo"];
            // Without an SES record for the FO, nothing is saved and the window just closes.
            Model.FC_SESRelatedData FC_SESRelatedData = Funs.DB.FC_SESRelatedData.FirstOrDefault(x => x.FO_NO == foNo);
            if (FC_SESRelatedData != null)
            {
                var evalView = Funs.DB.View_Contractor_Evaluation.FirstOrDefault(x => x.FO_NO == foNo);
                var curRole = Sys_RoleService.GetRole(CurrUser.RoleId);
                // This repeats the page-load authority on the server: system admin, buyer,
                // contract admin, main coordinator, or a role containing "CTS/S". Anyone else
                // returns here without saving and without the window closing.
                if (CurrUser.UserId != Const.sysglyUserId
                    && (evalView == null || (evalView.BuyerId != CurrUser.UserId && evalView.Contract_Admin != CurrUser.UserId && evalView.Main_CoordinatorId != CurrUser.UserId))
                    && !(curRole != null && curRole.RoleName.Contains("CTS/S")))
                {
                    return;
                }
                // A blank forecast leaves the stored value as it is. Text that is not a number
                // makes Convert.ToDecimal throw.
                if (this.txtForecasted.Text != string.Empty)
                {
                    FC_SESRelatedData.Forecasted = Convert.ToDecimal(this.txtForecasted.Text);
                }
                FC_SESRelatedData.ReviewOfFC = this.txtReviewOfFC.Text.Trim();
                FC_SESRelatedData.PriceEvaluation1 = this.txtPriceEvaluation1.Text.Trim();
                FC_SESRelatedData.PriceEvaluation2 = this.txtPriceEvaluation2.Text.Trim();
                // Only the first selected price level is kept. With nothing selected, the stored
                // level is left as it is.
                if (this.cbPriceLevel.SelectedValueArray.Length > 0)
                {
                    FC_SESRelatedData.PriceLevel = this.cbPriceLevel.SelectedValueArray[0].ToString();
                }
                FC_SESRelatedData.Enumeration = this.txtEnumeration.Text.Trim();
                // Blank counts keep their stored values. Non-numeric text makes Convert.ToInt32
                // throw.
                if (!string.IsNullOrEmpty(this.numInquiryTime.Text))
                {
                    FC_SESRelatedData.InquiryNum = Convert.ToInt32(this.numInquiryTime.Text);
                }
                if (!string.IsNullOrEmpty(this.numNCRTime.Text))
                {
                    FC_SESRelatedData.NCRReviewNum = Convert.ToInt32(this.numNCRTime.Text);
                }
                if (!string.IsNullOrEmpty(this.numOthers.Text))
                {
                    FC_SESRelatedData.OthersNum = Convert.ToInt32(this.numOthers.Text);
                }
                // The rectification and colour counts are stored as trimmed text, so blank boxes
                // overwrite them with empty strings.
                FC_SESRelatedData.RectificationTimes = this.numWorkRe.Text.Trim();
                FC_SESRelatedData.GreenTimes = this.txtGreenTimes.Text.Trim();
                FC_SESRelatedData.YellowGreenTimes = this.txtYellowGreenTimes.Text.Trim();
                FC_SESRelatedData.YellowTimes = this.txtYellowTimes.Text.Trim();
                FC_SESRelatedData.RedYellowTimes = this.txtRedYellowTimes.Text.Trim();
                FC_SESRelatedData.RedTimes = this.txtRedTimes.Text.Trim();

                FC_SESRelatedData.TechnicalBonus = this.txtTechnicalBonus.Text.Trim();
                var role = Sys_RoleService.GetRole(CurrUser.RoleId);
                // The safety bonus shown on load came from SafetyPerformance, so saving copies
                // that value into the SES record.
                FC_SESRelatedData.SafetyBonus = this.txtSafetyBonus.Text.Trim();

                // The saved Proposed text includes any rule text added on load, which is what
                // keeps that text from being added twice later.
                FC_SESRelatedData.Proposed = this.txtProposed.Text.Trim();

                // All field changes go to the database in this single SubmitChanges call.
                Funs.DB.SubmitChanges();

                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Modify FC List!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            // The window is hidden with a postback so the parent page can refresh. This also
            // happens when no SES record existed.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion


        /// <summary>
        /// 预测项修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Forecasted_OnTextChanged(object sender, EventArgs e)
        {
            // A blank forecast leaves Total and YearAvg unchanged. A blank spending commitment
            // counts as 0.
            if (this.txtForecasted.Text != string.Empty)
            {
                // Total is forecast plus spending commitment. For example, a forecast of 100 and a
                // commitment of 50 give 150.
                this.txtTotal.Text = (Convert.ToDecimal(this.txtForecasted.Text) + Convert.ToDecimal(this.txtSpending_commitment.Text != string.Empty ? this.txtSpending_commitment.Text : "0")).ToString();

                if (this.txtYearDiff.Text != string.Empty)
                {
                    // YearAvg is recomputed only when YearDiff is filled in and non-zero, which
                    // avoids dividing by zero. For example, a total of 150 over a YearDiff of 2
                    // gives "75.00".
                    if (Convert.ToDecimal(this.txtYearDiff.Text) != 0)
                    {
                        this.txtYearAvg.Text = ((Convert.ToDecimal(this.txtForecasted.Text) + Convert.ToDecimal(this.txtSpending_commitment.Text != string.Empty ? this.txtSpending_commitment.Text : "0")) / Convert.ToDecimal(this.txtYearDiff.Text)).ToString("0.00");
                    }
                }
            }
        }
    }
}
