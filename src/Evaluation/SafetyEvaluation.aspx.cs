/*
 * Lets the signed-in user score contracts for the current month, either as the requisitioner
 * ("User" rows) or as a functional-department member ("Dep" rows). BindGrid builds Grid1 from
 * EmailUserView or EmailUserLeaderView, depending on rdbUserType. It overlays this month's
 * FC_Score rows, scaled back to star values, and writes per-row hidden fields holding a score cap,
 * a violation message and which department columns the user may score. The row button, the batch
 * button and the confirmation custom event all turn Grid1's modified data into ScoreEditDto items
 * and pass them to SubmitScore. SubmitScore rescales the scores, inserts FC_Score and
 * Score_JournalEvaluation rows, flags matching EMC_Punishment rows and rebinds. The "gly" account
 * can also undo one user's evaluation of one contract for the month, or write zero-score "Auto"
 * evaluations after the 12th; Grid2 lists the SES entries of a clicked contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FineUIPro;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;
using BLL;

namespace FineUIPro.Web.Evaluation
{
    public partial class SafetyEvaluation : PageBase
    {
        #region class
        /// <summary>
        /// Row model bound to Grid1. BindGrid fills it from one of the two views and sets
        /// EvaluateType to "User" or "Dep". Its Score fields hold display values, which are the
        /// stored FC_Score values divided back by the multipliers that SubmitScore applies.
        /// </summary>
        public class EmailEvaluationModel
        {
            /// <summary>
            /// 邮箱模板ID
            /// </summary>
            public Guid ConGuid { get; set; }

            /// <summary>
            /// 接收者ID
            /// </summary>
            public string UserId { get; set; }

            /// <summary>
            /// 接收者名字
            /// </summary>
            public string UserName { get; set; }

            /// <summary>
            /// FO_NO
            /// </summary>
            public string FO_NO { get; set; }

            /// <summary>
            /// Discipline
            /// </summary>
            public string Discipline { get; set; }

            /// <summary>
            /// Email
            /// </summary>
            public string Email { get; set; }

            /// <summary>
            /// 类型
            /// </summary>
            public int UserType { get; set; }

            /// <summary>
            /// 发送年份
            /// </summary>
            public int DateYear { get; set; }

            /// <summary>
            /// 发送月份
            /// </summary>
            public int DateMonth { get; set; }


            /// <summary>
            /// 邮箱类型
            /// </summary>
            public int EmailType { get; set; }

            /// <summary>
            /// 邮箱类型名
            /// </summary>
            public string EmailName { get; set; }

            /// <summary>
            /// 是否已安全评价 1:是 2：否
            /// </summary>
            public int IsEvaluateType { get; set; }

            /// <summary>
            /// 是否评价类型名
            /// </summary>
            public string IsEvaluateName { get; set; }

            /// <summary>
            /// 评价类型
            /// </summary>
            public string EvaluateType { get; set; }

            /// <summary>
            /// 人力资源
            /// </summary>
            public decimal? Score1 { get; set; }

            /// <summary>
            /// 工作表现
            /// </summary>
            public decimal? Score2 { get; set; }

            /// <summary>
            /// EHSS
            /// </summary>
            public decimal? Score3 { get; set; }

            /// <summary>
            /// 文档管理
            /// </summary>
            public decimal? Score4 { get; set; }

            /// <summary>
            /// 廉洁
            /// </summary>
            public decimal? Score5 { get; set; }

            /// <summary>
            /// 及时
            /// </summary>
            public decimal? Score6 { get; set; }
        }

        /// <summary>
        /// Shape of one entry of the JSON returned by Grid1.GetModifiedData(), deserialized with
        /// Newtonsoft.Json in each submit path.
        /// </summary>
        public class ScoreModified
        {
            public string Id { get; set; }
            /// <summary>
            /// Grid row index of the edited row. It is used directly as an index into Grid1.Rows to
            /// read that row's hidden fields and data keys, so it must match the rows of the
            /// current binding.
            /// </summary>
            public int Index { get; set; }
            /// <summary>
            /// Edited cell values keyed by column name ("Score1" to "Score6"). Only edited columns
            /// are present, and a missing key becomes -0.01 in ScoreEditDto.
            /// </summary>
            public Dictionary<string, float> Values { get; set; }
            public string Status { get; set; }
            public int OriginalIndex { get; set; }
        }

        /// <summary>
        /// One row's submission as passed to SubmitScore. The -0.01 defaults mark a score that was
        /// not given: it is never greater than zero, so SubmitScore stores 0 or -0.01 for it
        /// instead of a scaled value.
        /// </summary>
        public class ScoreEditDto
        {
            /// <summary>
            /// Holds the contract number taken from the row's first data key, not a record id.
            /// SubmitScore skips items whose Id is null or empty.
            /// </summary>
            public string Id { get; set; }
            public int Index { get; set; }
            public decimal Score1 { get; set; } = -0.01m;
            public decimal Score2 { get; set; } = -0.01m;
            public decimal Score3 { get; set; } = -0.01m;
            public decimal Score4 { get; set; } = -0.01m;
            public decimal Score5 { get; set; } = -0.01m;
            public decimal Score6 { get; set; } = -0.01m;
            public string EvaluateType { get; set; } = string.Empty;
            /// <summary>
            /// DepExtend1 to DepExtend6 copy the row's hidisDepScore hidden fields. "1" means the
            /// user holds the role for that column on this contract; any other value makes
            /// SubmitScore store -0.01 for the matching Dep score.
            /// </summary>
            public string DepExtend1 { get; set; } = "0";
            public string DepExtend2 { get; set; } = "0";
            public string DepExtend3 { get; set; } = "0";
            public string DepExtend4 { get; set; } = "0";
            public string DepExtend5 { get; set; } = "0";
            public string DepExtend6 { get; set; } = "0";
            /// <summary>
            /// Status and OriginalIndex are copied straight from ScoreModified; SubmitScore does
            /// not read them.
            /// </summary>
            public string Status { get; set; }
            public int OriginalIndex { get; set; }
        }

        #endregion

        #region 页面加载
        /// <summary>
        /// Runs its setup only on the first request. Later postbacks keep the control state and
        /// rebind through the event handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only the account "gly" gets the auto-evaluation button, the user and contract
                // drop-downs and the undo button.
                if (CurrUser.Account == "gly")
                {
                    btnAutoEvaluation.Hidden = false;
                    this.drpUser.Hidden = false;
                    this.drpContractNo.Hidden = false;
                    this.btnUndo.Hidden = false;
                    // Users who have FC_Score rows dated this month before day 12. Auto-evaluation
                    // rows are dated the 12th, so they never add a user to this list.
                    string selectSql = @"SELECT t.UserId,u.UserName FROM
                                           (SELECT UserId FROM dbo.FC_Score
                                            WHERE YEAR(DateIn)=YEAR(GETDATE()) AND MONTH(DateIn)=MONTH(GETDATE()) AND DAY(DateIn)<12
                                            GROUP BY UserId) t
                                            LEFT JOIN dbo.Sys_User u ON u.UserId = t.UserId
                                            ORDER BY u.UserName";
                    DataTable drUser = SQLHelper.GetDataTableRunText(selectSql, null);
                    this.drpUser.DataTextField = "UserName";
                    this.drpUser.DataValueField = "UserId";
                    this.drpUser.DataSource = drUser;
                    drpUser.DataBind();
                    // Adds a leading placeholder item. The handlers below treat a selected value
                    // of "null" as nothing chosen.
                    BLL.Funs.FineUIPleaseSelect(this.drpUser);
                }
                // Both queries decide which mode the page opens in. Only entries flagged
                // IsSafetyEvaluate = 1 for the current user count.
                var emailUserViews = (from p in Funs.DB.EmailUserView
                                      where p.UserId == this.CurrUser.UserId.Trim() && p.IsSafetyEvaluate == 1
                                      select p).ToList();

               var emailUserLeaderViews = (from p in Funs.DB.EmailUserLeaderView
                                      where p.UserId == this.CurrUser.UserId.Trim() && p.IsSafetyEvaluate == 1
                                      select p).ToList();

                // With entries in both views the radio list is shown and starts on "1" (user
                // mode). Otherwise it is hidden and fixed to "2" when only leader entries exist,
                // or to "1" in every other case, including when neither view has entries.
                if(emailUserViews.Count()>0 && emailUserLeaderViews.Count()>0)
                {
                    this.rdbUserType.Hidden = false;
                    this.rdbUserType.SelectedValue = "1";
                }
                else
                {
                    this.rdbUserType.Hidden = true;
                    if (emailUserLeaderViews.Count() > 0) { this.rdbUserType.SelectedValue = "2"; }
                    else { this.rdbUserType.SelectedValue = "1"; }
                }
                // Must run after rdbUserType is set, because BindGrid picks its data source and
                // column headers from that value.
                BindGrid();
            }
        }

        /// <summary>
        /// Fills the contract drop-down for the user chosen by the administrator, using the same
        /// this-month, before-the-12th filter as Page_Load. The user id goes in as a SQL parameter.
        /// </summary>
        protected void drpUser_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(this.drpUser.SelectedValue == "null"))
            {
                string strSql = @"SELECT DISTINCT Contract_No FROM dbo.FC_Score
                                  WHERE YEAR(DateIn)=YEAR(GETDATE()) AND MONTH(DateIn)=MONTH(GETDATE()) AND DAY(DateIn)<12
                                  AND UserId=@UserId";
                SqlParameter[] parameter = new List<SqlParameter>
                {
                    new SqlParameter("@UserId",this.drpUser.SelectedValue)}.ToArray();
                DataTable dtContNo = SQLHelper.GetDataTableRunText(strSql, parameter);
                this.drpContractNo.DataTextField = "Contract_No";
                this.drpContractNo.DataValueField = "Contract_No";
                this.drpContractNo.DataSource = dtContNo;
                drpContractNo.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpContractNo);
            }
        }

        /// <summary>
        /// Removes the chosen user's Score_JournalEvaluation and FC_Score rows for the chosen
        /// contract in the current calendar month. Both deletions are committed by one
        /// SubmitChanges. This filter is not limited to days before the 12th, so "Auto" rows dated
        /// the 12th are removed as well.
        /// </summary>
        protected void btnUndo_OnClick(object sender, EventArgs e)
        {
            if (CurrUser.Account != "gly")
            {
                return;
            }
            if (!(this.drpContractNo.SelectedValue == "null"))
            {
                // Matches the journal on the contract's SelectedText and the scores on its
                // SelectedValue. Both are the same here, because the drop-down binds text and
                // value to Contract_No.
                var journalEvaluation =
                    Funs.DB.Score_JournalEvaluation.Where(
                        x => x.Contract_No == this.drpContractNo.SelectedText &&
                        x.Evaluate_UserId == this.drpUser.SelectedValue &&
                        x.Evaluate_Time.Value.Year == DateTime.Now.Year && x.Evaluate_Time.Value.Month == DateTime.Now.Month);
                var fcScore =
                    Funs.DB.FC_Score.Where(
                        x => x.Contract_No == this.drpContractNo.SelectedValue &&
                        x.UserId == this.drpUser.SelectedValue && x.DateIn.Value.Year == DateTime.Now.Year && x.DateIn.Value.Month == DateTime.Now.Month);
                Funs.DB.Score_JournalEvaluation.DeleteAllOnSubmit(journalEvaluation);
                Funs.DB.FC_Score.DeleteAllOnSubmit(fcScore);
                Funs.DB.SubmitChanges();
                Alert.ShowInParent("Contract:" + this.drpContractNo.SelectedText + " Already Undo Evaluation! ");
            }
        }


        /// <summary>
        /// Rebuilds Grid1 for the current mode and decorates each row. The decoration covers the
        /// contractor name, the score cap and violation message hidden fields, the evaluated
        /// highlight and the per-column department flags. It then relabels the grouped score
        /// headers.
        /// </summary>
        private void BindGrid()
        {
            var lstEmailEvaluationModels = new List<EmailEvaluationModel>();
            var lstEmailUserViews = new List<Model.EmailUserView>();
            var lstEmailUserLeaderViews = new List<Model.EmailUserLeaderView>();

            #region 当前用户为被评价人
            // User mode: one grid row per EmailUserView entry. ConGuid, DateYear and DateMonth are
            // read with .Value, so a null in any of them throws InvalidOperationException.
            if (this.rdbUserType.SelectedValue == "1")
            {
                lstEmailUserViews = (from p in Funs.DB.EmailUserView
                                     where p.UserId == this.CurrUser.UserId.Trim() && p.IsSafetyEvaluate == 1
                                     select p).ToList();
                if (lstEmailUserViews.Count > 0)
                {
                    foreach (var itemUser in lstEmailUserViews)
                    {
                        var lstEmailEvaluationModel = new EmailEvaluationModel();
                        lstEmailEvaluationModel.ConGuid = itemUser.ConGuid.Value;
                        lstEmailEvaluationModel.UserId = itemUser.UserId;
                        lstEmailEvaluationModel.UserName = itemUser.UserName;
                        lstEmailEvaluationModel.FO_NO = itemUser.FO_NO;
                        lstEmailEvaluationModel.Discipline = itemUser.Discipline;
                        lstEmailEvaluationModel.Email = itemUser.Email;
                        lstEmailEvaluationModel.UserType = itemUser.UserType;
                        lstEmailEvaluationModel.DateYear = itemUser.DateYear.Value;
                        lstEmailEvaluationModel.DateMonth = itemUser.DateMonth.Value;
                        lstEmailEvaluationModel.EmailType = itemUser.EmailType;
                        lstEmailEvaluationModel.EmailName = itemUser.EmailName;
                        lstEmailEvaluationModel.IsEvaluateType = itemUser.IsEvaluateType;
                        lstEmailEvaluationModel.IsEvaluateName = itemUser.IsEvaluateName;
                        lstEmailEvaluationModel.EvaluateType = "User";
                        lstEmailEvaluationModels.Add(lstEmailEvaluationModel);
                    }
                }
            }
            #endregion

            #region 当前用户为Leader
            // Leader mode: a leader can appear several times for one contract, once per role
            // (UserType). Grouping by FO_NO keeps one row per contract, filled from the first
            // entry found. The role-specific flags are worked out later from the full list.
            if (this.rdbUserType.SelectedValue == "2")
            {
                lstEmailUserLeaderViews = (from p in Funs.DB.EmailUserLeaderView
                                           where p.UserId == this.CurrUser.UserId.Trim() && p.IsSafetyEvaluate == 1
                                           select p).ToList();
                if (lstEmailUserLeaderViews.Count > 0)
                {
                    var foNoList = (from p in lstEmailUserLeaderViews
                                    group p by p.FO_NO
                        into g
                        select new { FO_NO = g.Key }).ToList();
                    foreach (var item in foNoList)
                    {
                        var itemDep = lstEmailUserLeaderViews.FirstOrDefault(p => p.FO_NO == item.FO_NO);
                        if (itemDep != null)
                        {
                            var lstEmailEvaluationModel = new EmailEvaluationModel();
                            lstEmailEvaluationModel.ConGuid = itemDep.ConGuid.Value;
                            lstEmailEvaluationModel.UserId = itemDep.UserId;
                            lstEmailEvaluationModel.UserName = itemDep.UserName;
                            lstEmailEvaluationModel.FO_NO = itemDep.FO_NO;
                            lstEmailEvaluationModel.Discipline = itemDep.Discipline;
                            lstEmailEvaluationModel.Email = itemDep.Email;
                            lstEmailEvaluationModel.UserType = itemDep.UserType;
                            lstEmailEvaluationModel.DateYear = itemDep.DateYear.Value;
                            lstEmailEvaluationModel.DateMonth = itemDep.DateMonth.Value;
                            lstEmailEvaluationModel.EmailType = itemDep.EmailType;
                            lstEmailEvaluationModel.EmailName = itemDep.EmailName;
                            lstEmailEvaluationModel.IsEvaluateType = itemDep.IsEvaluateType;
                            lstEmailEvaluationModel.IsEvaluateName = itemDep.IsEvaluateName;
                            lstEmailEvaluationModel.EvaluateType = "Dep";
                            lstEmailEvaluationModels.Add(lstEmailEvaluationModel);
                        }
                    }
                }
            }
            #endregion

            if (lstEmailEvaluationModels.Count > 0)
            {
                // foList is a deferred projection over the model list. Inside the LINQ to SQL
                // query below, Contains becomes an IN list of these contract numbers.
                IEnumerable<string> foList = lstEmailEvaluationModels.Select(p => p.FO_NO);
                // Scores that the current user already saved this month for the listed contracts.
                // They are shown again so that an evaluated row displays its stars.
                List<Model.FC_Score> fcScoreList = Funs.DB.FC_Score
                    .Where(p => foList.Contains(p.Contract_No) && p.DateIn.Value.Year == DateTime.Now.Year
                    && p.DateIn.Value.Month == DateTime.Now.Month
                    && p.UserId == CurrUser.UserId.Trim()).ToList();

                lstEmailEvaluationModels.ForEach(p =>
                {
                    // These divisors undo the multipliers in SubmitScore. For example, a User who
                    // gave Performance 4 stars has 8 stored, and 8 / 2 shows 4 again. A Dep Score1
                    // of 3 stars is stored as 9, and 9 / 3 gives 3.
                    int depCount = 2;
                    int depCount1 = 3;
                    if (fcScoreList != null && fcScoreList.Count > 0)
                    {
                        Model.FC_Score fcScore;
                        if (p.EvaluateType == "User")
                        {
                            // User rows take the first "User" score for the contract. Score4 is
                            // not copied, because that column stays hidden in user mode.
                            fcScore = fcScoreList.FirstOrDefault(x =>
                                  x.Role == "User" && x.Contract_No == p.FO_NO);
                            if (fcScore != null)
                            {
                                p.Score1 = fcScore.Score1;
                                p.Score2 = fcScore.Score2 / depCount;
                                p.Score3 = fcScore.Score3 / depCount;
                                p.Score5 = fcScore.Score5;
                                p.Score6 = fcScore.Score6;
                            }
                        }
                        else
                        {
                            // Dep rows divide Score1 and Score4 by 3 and Score3 by 2, matching the
                            // ×3 and ×2 in SubmitScore. Score2, Score5 and Score6 are stored
                            // unscaled, so they are shown as stored.
                            fcScore = fcScoreList.FirstOrDefault(x => x.Role == "Dep" && x.Contract_No == p.FO_NO);
                            if (fcScore != null)
                            {
                                p.Score1 = fcScore.Score1 / depCount1;
                                p.Score2 = fcScore.Score2;
                                p.Score3 = fcScore.Score3 / depCount;
                                p.Score4 = fcScore.Score4 / depCount1;
                                p.Score5 = fcScore.Score5;
                                p.Score6 = fcScore.Score6;
                            }
                        }
                    }
                });
                // Ordering by FO_NO fixes the row order that the loop below walks through with
                // Grid1.Rows[i].
                Grid1.DataSource = lstEmailEvaluationModels.OrderBy(x => x.FO_NO).ToList();
                Grid1.DataBind();
                if (Grid1.Rows.Count > 0)
                {
                    // Loaded once for all listed contracts so that each row can look up its
                    // contractor name in memory.
                    var T = Funs.DB.View_FC_SESRelatedData.Where(p => foList.Contains(p.FO_NO)).ToList();
                    for (int i = 0; i < Grid1.Rows.Count; i++)
                    {
                        System.Web.UI.WebControls.Label lblContractor = Grid1.Rows[i].FindControl("lblContractor") as System.Web.UI.WebControls.Label;
                        HiddenField hidDep1 = Grid1.Rows[i].FindControl("hidisDepScore1") as HiddenField;
                        HiddenField hidDep2 = Grid1.Rows[i].FindControl("hidisDepScore2") as HiddenField;
                        HiddenField hidDep3 = Grid1.Rows[i].FindControl("hidisDepScore3") as HiddenField;
                        HiddenField hidDep4 = Grid1.Rows[i].FindControl("hidisDepScore4") as HiddenField;
                        HiddenField hidDep5 = Grid1.Rows[i].FindControl("hidisDepScore5") as HiddenField;
                        HiddenField hidDep6 = Grid1.Rows[i].FindControl("hidisDepScore6") as HiddenField;
                        HiddenField hidMaxScore1 = Grid1.Rows[i].FindControl("hidMaxScore1") as HiddenField;
                        HiddenField hidMaxScore2 = Grid1.Rows[i].FindControl("hidMaxScore2") as HiddenField;
                        HiddenField hidMsg = Grid1.Rows[i].FindControl("hidMsg") as HiddenField;
                        // The data keys are read by position: 0 is the contract number, 1 the
                        // evaluated flag, 2 "User"/"Dep" and 3 the user type. The grid's
                        // DataKeyNames must keep this order, and RowCommand, RowClick and the
                        // submit paths rely on it too.
                        string foNo = Grid1.Rows[i].DataKeys[0].ToString();
                        string isEvaluate = Grid1.Rows[i].DataKeys[1].ToString();
                        string evaluateType = Grid1.Rows[i].DataKeys[2].ToString();
                        string UserType = Grid1.Rows[i].DataKeys[3].ToString();
                        if (T != null && T.Count(p => p.FO_NO == foNo) > 0)
                        {
                            Model.View_FC_SESRelatedData UserName = T.FirstOrDefault(p => p.FO_NO == foNo);
                            if (UserName != null)
                            {
                                lblContractor.Text = UserName.Contractor;
                            }
                        }
                        // Requisitioner rows. The SES with the highest ViolationDegree on this
                        // contract for the current account sets the cap in hidMaxScore1: "1" gives
                        // 4.5, "2" gives 4, "3" gives 3.5, and no violation (no row or a null
                        // degree) gives 5 with an empty message. SQL Server sorts NULL last in a
                        // descending order, so any recorded degree wins over null.
                        if (UserType == "1")
                        {
                            Model.FC_SESReportView model = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == foNo&& p.Requisitioner == this.CurrUser.Account).OrderByDescending(t=>t.ViolationDegree).FirstOrDefault();
                            switch (model?.ViolationDegree)
                            {
                                case "1":
                                        hidMaxScore1.Text = "4.5";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + model?.SES_No + "存在一般违章，";
                                    break;
                                case "2":
                                    hidMaxScore1.Text = "4";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + model?.SES_No + "存在严重违章，";
                                    break;
                                case "3":
                                    hidMaxScore1.Text = "3.5";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + model?.SES_No + "存在零容忍违章，";
                                    break;
                                default:
                                    hidMaxScore1.Text = "5";
                                    hidMsg.Text = "";
                                    break;
                            }
                        }
                        else
                        {
                            // Department rows. Users whose role is one of the three listed role
                            // ids check every SES with a requisitioner. Other users check only the
                            // SES entries where their account is the main coordinator, contract
                            // admin or user representative.
                            var modelQuery = Funs.DB.FC_SESReportView as IQueryable<Model.FC_SESReportView>;
                            if (Funs.DB.Sys_User.Where(p => new string[] { "39e35a17-8fa2-447c-b1da-bf92bff36ad4", "b76dec7a-ba1c-46f1-8859-ece4b18252b1", "111eb3c5-a3b7-49de-a40b-e5bb3fd10944" }.Contains(p.RoleId) && p.UserId == CurrUser.UserId).ToList().Count() > 0)
                            {
                                modelQuery = modelQuery.Where(p => p.FO_NO == foNo && p.Requisitioner != "" && p.Requisitioner != null && p.Requisitioner != string.Empty).OrderByDescending(t => t.ViolationDegree);
                            }
                            else
                            {
                                modelQuery = modelQuery.Where(p => p.FO_NO == foNo && (p.MainCoordinatorUser == CurrUser.Account || p.ContractAdminUser == CurrUser.Account || p.UserRepresentativeUser == CurrUser.Account)).OrderByDescending(t => t.ViolationDegree);
                            }
                            // The worst degree found sets hidMaxScore2, with the same 4.5 / 4 /
                            // 3.5 / 5 steps as the requisitioner case.
                            Model.FC_SESReportView model = modelQuery.FirstOrDefault();
                            switch (model?.ViolationDegree)
                            {
                                case "1":
                                    hidMaxScore2.Text = "4.5";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + model.SES_No + "存在一般违章，";
                                    break;
                                case "2":
                                    hidMaxScore2.Text = "4";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + model?.SES_No + "存在严重违章，";
                                    break;
                                case "3":
                                    hidMaxScore2.Text = "3.5";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + model?.SES_No + "存在零容忍违章，";
                                    break;
                                default:
                                    hidMaxScore2.Text = "5";
                                    hidMsg.Text = "";
                                    break;
                            }

                        }

                        // A "1" in the second data key means the row was already evaluated, and
                        // the row gets the "color1" style.
                        if (isEvaluate == "1")
                        {
                            Grid1.Rows[i].RowCssClass = "color1";
                        }

                        // The score columns are looked up by column id. Their Hidden setting
                        // applies to the whole grid, so when rows differ the setting from the last
                        // row processed stands.
                        GridColumn score1 = this.Grid1.FindColumn("Score1");
                        GridColumn score2 = this.Grid1.FindColumn("Score2");
                        GridColumn score3 = this.Grid1.FindColumn("Score3");
                        GridColumn score4 = this.Grid1.FindColumn("Score4");
                        GridColumn score5 = this.Grid1.FindColumn("Score5");
                        GridColumn score6 = this.Grid1.FindColumn("Score6");

                        // For a Dep row, each score column is tied to one UserType: Score1 to 5,
                        // Score2 to 6, Score3 to 2, Score4 to 3, Score5 to 7 and Score6 to 4. For
                        // example, a leader who holds types 2 and 3 on the contract gets "1" in
                        // hidisDepScore3 and hidisDepScore4 and "0" in the other four, and those
                        // four cells get the "ycl" class.
                        if (lstEmailUserLeaderViews.Count(p => p.FO_NO == foNo) > 0 && evaluateType == "Dep")
                        {
                            // The user view hides the fourth score; the leader view scores it (user representative).
                            score4.Hidden = false;
                            if (lstEmailUserLeaderViews.Count(p => p.FO_NO == foNo && p.UserType == 5) > 0)
                            {
                                hidDep1.Text = "1";
                            }
                            else
                            {
                                hidDep1.Text = "0";
                                Grid1.Rows[i].CellCssClasses[score1.ColumnIndex] = "ycl";
                            }

                            if (lstEmailUserLeaderViews.Count(p => p.FO_NO == foNo && p.UserType == 6) > 0)
                            {
                                hidDep2.Text = "1";
                            }
                            else
                            {
                                hidDep2.Text = "0";
                                Grid1.Rows[i].CellCssClasses[score2.ColumnIndex] = "ycl";
                            }

                            if (lstEmailUserLeaderViews.Count(p => p.FO_NO == foNo && p.UserType == 2) > 0)
                            {
                                hidDep3.Text = "1";
                            }
                            else
                            {
                                hidDep3.Text = "0";
                                Grid1.Rows[i].CellCssClasses[score3.ColumnIndex] = "ycl";
                            }

                            if (lstEmailUserLeaderViews.Count(p => p.FO_NO == foNo && p.UserType == 3) > 0)
                            {
                                hidDep4.Text = "1";
                            }
                            else
                            {
                                hidDep4.Text = "0";
                                Grid1.Rows[i].CellCssClasses[score4.ColumnIndex] = "ycl";
                            }

                            if (lstEmailUserLeaderViews.Count(p => p.FO_NO == foNo && p.UserType == 7) > 0)
                            {
                                hidDep5.Text = "1";
                            }
                            else
                            {
                                hidDep5.Text = "0";
                                Grid1.Rows[i].CellCssClasses[score5.ColumnIndex] = "ycl";
                            }

                            if (lstEmailUserLeaderViews.Count(p => p.FO_NO == foNo && p.UserType == 4) > 0)
                            {
                                hidDep6.Text = "1";
                            }
                            else
                            {
                                hidDep6.Text = "0";
                                Grid1.Rows[i].CellCssClasses[score6.ColumnIndex] = "ycl";
                            }
                        }
                        else
                        {
                            // Rows that are not Dep rows show every score except the fourth.
                            score1.Hidden = false;
                            score2.Hidden = false;
                            score3.Hidden = false;
                            score4.Hidden = true;
                            score5.Hidden = false;
                            score6.Hidden = false;
                        }
                    }
                }
            }

            #region 当前用户为被评价人
            // The header texts are set on the grouped column at index 3. It holds six child
            // groups, each with one leaf column, and the code addresses them by position. In user
            // mode the child at index 3 keeps its markup text, because its column is hidden.
            if (this.rdbUserType.SelectedValue == "1")
            {
                this.Grid1.Columns[3].HeaderText = "User(Requisitioner) 用户（请购人与相关工程师线下讨论后再进行评分）";
                (this.Grid1.Columns[3] as GroupField).Columns[0].HeaderText = "人力资源";
                (this.Grid1.Columns[3] as GroupField).Columns[1].HeaderText = "工作表现";
                (this.Grid1.Columns[3] as GroupField).Columns[2].HeaderText = "EHSS管理";
                (this.Grid1.Columns[3] as GroupField).Columns[4].HeaderText = "时间管理";
                (this.Grid1.Columns[3] as GroupField).Columns[5].HeaderText = "文档管理";
                ((this.Grid1.Columns[3] as GroupField).Columns[0] as GroupField).Columns[0].HeaderText = "Resource";
                ((this.Grid1.Columns[3] as GroupField).Columns[1] as GroupField).Columns[0].HeaderText = "Performance";
                ((this.Grid1.Columns[3] as GroupField).Columns[2] as GroupField).Columns[0].HeaderText = "EHSS";
                ((this.Grid1.Columns[3] as GroupField).Columns[4] as GroupField).Columns[0].HeaderText = "Timeline Management";
                ((this.Grid1.Columns[3] as GroupField).Columns[5] as GroupField).Columns[0].HeaderText = "Documentation";
                ((this.Grid1.Columns[3] as GroupField).Columns[0] as GroupField).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((this.Grid1.Columns[3] as GroupField).Columns[1] as GroupField).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((this.Grid1.Columns[3] as GroupField).Columns[2] as GroupField).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((this.Grid1.Columns[3] as GroupField).Columns[4] as GroupField).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((this.Grid1.Columns[3] as GroupField).Columns[5] as GroupField).Columns[0].HeaderTextAlign = TextAlign.Center;

                // These locals exist only for the tooltip chains below. Each chained assignment
                // copies the same 0–10 score scale text across the group, subgroup and leaf
                // headers.
                GridColumn clmUser = this.Grid1.Columns[3];
                GridColumn clmResource = (this.Grid1.Columns[3] as GroupField).Columns[0];
                GridColumn clmPerformance = (this.Grid1.Columns[3] as GroupField).Columns[1];
                GridColumn clmEHSS = (this.Grid1.Columns[3] as GroupField).Columns[2];
                GridColumn clmTimeline = (this.Grid1.Columns[3] as GroupField).Columns[4];
                GridColumn clmDocumentation = (this.Grid1.Columns[3] as GroupField).Columns[5];
                GridColumn clmResource1 = ((this.Grid1.Columns[3] as GroupField).Columns[0] as GroupField).Columns[0];
                GridColumn clmPerformance1 = ((this.Grid1.Columns[3] as GroupField).Columns[1] as GroupField).Columns[0];
                GridColumn clmEHSS1 = ((this.Grid1.Columns[3] as GroupField).Columns[2] as GroupField).Columns[0];
                ((this.Grid1.Columns[3] as GroupField).Columns[4] as GroupField).Columns[0].HeaderToolTip = ((this.Grid1.Columns[3] as GroupField).Columns[5] as GroupField).Columns[0].HeaderToolTip =
                    "10分 安全表现卓越   8分 安全表现较好无违章   6分 安全表现可接受有一般违章  4分 安全表现一般有严重违章   2分 安全表现差有零容忍违章   0分 安全表现非常差发生严重事故或违法行为";
                clmEHSS1.HeaderToolTip = clmPerformance1.HeaderToolTip = clmResource1.HeaderToolTip = ((this.Grid1.Columns[3] as GroupField).Columns[5] as GroupField).Columns[0].HeaderToolTip;
                clmDocumentation.HeaderToolTip = clmTimeline.HeaderToolTip = clmEHSS.HeaderToolTip = clmResource1.HeaderToolTip;
                clmPerformance.HeaderToolTip = clmResource.HeaderToolTip = clmUser.HeaderToolTip = clmEHSS.HeaderToolTip;
            }
            #endregion

            #region 当前用户为Leader
            else
            {
                // Leader mode relabels all six child groups, one per department role, in the same
                // order as the UserType mapping used above.
                this.Grid1.Columns[3].HeaderText = "Functional Department 职能部门";

                (this.Grid1.Columns[3] as GroupField).Columns[0].HeaderText = "安全监管";
                (this.Grid1.Columns[3] as GroupField).Columns[1].HeaderText = "安保";
                (this.Grid1.Columns[3] as GroupField).Columns[2].HeaderText = "主协调员";
                (this.Grid1.Columns[3] as GroupField).Columns[3].HeaderText = "用户代表";
                (this.Grid1.Columns[3] as GroupField).Columns[4].HeaderText = "SSR检查";
                (this.Grid1.Columns[3] as GroupField).Columns[5].HeaderText = "合同管理";
                ((this.Grid1.Columns[3] as GroupField).Columns[0] as GroupField).Columns[0].HeaderText = "CTS/S";
                ((this.Grid1.Columns[3] as GroupField).Columns[1] as GroupField).Columns[0].HeaderText = "CTS/C";
                ((this.Grid1.Columns[3] as GroupField).Columns[2] as GroupField).Columns[0].HeaderText = "Main Coordinator";
                ((this.Grid1.Columns[3] as GroupField).Columns[3] as GroupField).Columns[0].HeaderText = "User Representative";
                ((this.Grid1.Columns[3] as GroupField).Columns[4] as GroupField).Columns[0].HeaderText = "CTE/D";
                ((this.Grid1.Columns[3] as GroupField).Columns[5] as GroupField).Columns[0].HeaderText = "CTE/D";
                ((this.Grid1.Columns[3] as GroupField).Columns[0] as GroupField).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((this.Grid1.Columns[3] as GroupField).Columns[1] as GroupField).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((this.Grid1.Columns[3] as GroupField).Columns[2] as GroupField).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((this.Grid1.Columns[3] as GroupField).Columns[3] as GroupField).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((this.Grid1.Columns[3] as GroupField).Columns[4] as GroupField).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((this.Grid1.Columns[3] as GroupField).Columns[5] as GroupField).Columns[0].HeaderTextAlign = TextAlign.Center;

                // As in user mode, the tooltip chains spread the scale text over every level of
                // the header, ending with the top group header.
                GridColumn clmSafety = this.Grid1.Columns[3] as GroupField;
                GridColumn clmSec = (this.Grid1.Columns[3] as GroupField).Columns[0] as GroupField;
                GridColumn clmCC = (this.Grid1.Columns[3] as GroupField).Columns[1] as GroupField;
                GridColumn clmMC = (this.Grid1.Columns[3] as GroupField).Columns[2] as GroupField;
                GridColumn clmUR = (this.Grid1.Columns[3] as GroupField).Columns[3] as GroupField;
                GridColumn clmSSR = (this.Grid1.Columns[3] as GroupField).Columns[4] as GroupField;
                GridColumn clmCTE = (this.Grid1.Columns[3] as GroupField).Columns[5] as GroupField;
                GridColumn clmSec1 = ((this.Grid1.Columns[3] as GroupField).Columns[0] as GroupField).Columns[0];
                GridColumn clmCC1 = ((this.Grid1.Columns[3] as GroupField).Columns[1] as GroupField).Columns[0];
                GridColumn clmMC1 = ((this.Grid1.Columns[3] as GroupField).Columns[2] as GroupField).Columns[0];
                GridColumn clmUR1 = ((this.Grid1.Columns[3] as GroupField).Columns[3] as GroupField).Columns[0];
                ((this.Grid1.Columns[3] as GroupField).Columns[4] as GroupField).Columns[0].HeaderToolTip = ((this.Grid1.Columns[3] as GroupField).Columns[5] as GroupField).Columns[0].HeaderToolTip =
                    "10分 安全表现卓越   8分 安全表现较好无违章   6分 安全表现可接受有一般违章  4分 安全表现一般有严重违章   2分 安全表现差有零容忍违章   0分 安全表现非常差发生严重事故或违法行为";
                clmMC1.HeaderToolTip = clmUR1.HeaderToolTip = ((this.Grid1.Columns[3] as GroupField).Columns[5] as GroupField).Columns[0].HeaderToolTip;
                clmCC1.HeaderToolTip = clmSec1.HeaderToolTip = clmCTE.HeaderToolTip = clmSSR.HeaderToolTip = clmUR1.HeaderToolTip;
                clmUR.HeaderToolTip = clmMC.HeaderToolTip = clmCC.HeaderToolTip = clmSec.HeaderToolTip = clmSSR.HeaderToolTip;
                clmSafety.HeaderToolTip = clmSec.HeaderToolTip;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Handles the per-row "pg" command for the clicked row only. It rejects rows already
        /// evaluated, asks for confirmation when any star value is 0, 0.5, 1 or 5, and otherwise
        /// submits at once. Errors are caught and shown as a notification.
        /// </summary>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            if (e.CommandName == "pg")
            {
                Window1.Hidden = true;
                try
                {
                    // The edits come from the client's unsaved grid changes, not from the
                    // database. Scores reach the server only through this modified-data payload.
                    var modifiedDict = JsonConvert.DeserializeObject<List<ScoreModified>>(Grid1.GetModifiedData().ToString());
                    if (modifiedDict.Count > 0)
                    {
                        // Keeps only the clicked row's edits. If the user edited other rows but
                        // not this one, the list becomes empty, and SubmitScore then only rebinds
                        // and reports success.
                        modifiedDict = modifiedDict.Where(p => p.Index == e.RowIndex).ToList();
                        var scoreEdits = new List<ScoreEditDto>();
                        foreach (var values in modifiedDict)
                        {
                            // The hidden fields set by BindGrid carry each column's department
                            // flag into the DTO as DepExtend1 to DepExtend6.
                            HiddenField hidDep1 = Grid1.Rows[values.Index].FindControl("hidisDepScore1") as HiddenField;
                            HiddenField hidDep2 = Grid1.Rows[values.Index].FindControl("hidisDepScore2") as HiddenField;
                            HiddenField hidDep3 = Grid1.Rows[values.Index].FindControl("hidisDepScore3") as HiddenField;
                            HiddenField hidDep4 = Grid1.Rows[values.Index].FindControl("hidisDepScore4") as HiddenField;
                            HiddenField hidDep5 = Grid1.Rows[values.Index].FindControl("hidisDepScore5") as HiddenField;
                            HiddenField hidDep6 = Grid1.Rows[values.Index].FindControl("hidisDepScore6") as HiddenField;
                            string foNo = Grid1.Rows[values.Index].DataKeys[0].ToString();
                            string isEvaluate = Grid1.Rows[values.Index].DataKeys[1].ToString();
                            string evaluateType = Grid1.Rows[values.Index].DataKeys[2].ToString();

                            // Each score is parsed from the float's string form into a decimal. A
                            // column that was not edited keeps the -0.01 marker.
                            scoreEdits.Add(new ScoreEditDto
                            {
                                Id = foNo,
                                Index = values.Index,
                                Score1 = values.Values.ContainsKey("Score1") ? decimal.Parse(values.Values["Score1"].ToString()) : -0.01m,
                                Score2 = values.Values.ContainsKey("Score2") ? decimal.Parse(values.Values["Score2"].ToString()) : -0.01m,
                                Score3 = values.Values.ContainsKey("Score3") ? decimal.Parse(values.Values["Score3"].ToString()) : -0.01m,
                                Score4 = values.Values.ContainsKey("Score4") ? decimal.Parse(values.Values["Score4"].ToString()) : -0.01m,
                                Score5 = values.Values.ContainsKey("Score5") ? decimal.Parse(values.Values["Score5"].ToString()) : -0.01m,
                                Score6 = values.Values.ContainsKey("Score6") ? decimal.Parse(values.Values["Score6"].ToString()) : -0.01m,
                                EvaluateType = evaluateType,
                                DepExtend1 = hidDep1.Text,
                                DepExtend2 = hidDep2.Text,
                                DepExtend3 = hidDep3.Text,
                                DepExtend4 = hidDep4.Text,
                                DepExtend5 = hidDep5.Text,
                                DepExtend6 = hidDep6.Text,
                                Status = values.Status,
                                OriginalIndex = values.OriginalIndex,
                            });
                        }

                        // Checks the evaluated flag of every row to be submitted. On any hit it
                        // rebinds to clear the edits and lists the contract numbers in the alert,
                        // and nothing is saved.
                        if (scoreEdits.Where(p => Grid1.Rows[p.Index].DataKeys[1].ToString() == "1").ToList().Count() > 0)
                        {
                            this.BindGrid();
                            Alert.ShowInParent("You have already evaluated " + string.Join(",", scoreEdits.Where(p => Grid1.Rows[p.Index].DataKeys[1].ToString() == "1").Select(p => p.Id).ToList()) + "!");
                            return;
                        }

                        // Looks at every edited value, not just the score columns of a Dep row. A
                        // single 0, 0.5, 1 or 5 is enough to trigger the confirmation.
                        var txValue = new List<double>() { 0, 0.5, 1, 5 };
                        if (modifiedDict.ConvertAll(p => p.Values).SelectMany(p => p.Values).ToList().Where(s => txValue.Contains(s)).Count() > 0)
                        {
                            // The OK choice posts the custom event "Confirm_OK_" plus the row
                            // index, for example "Confirm_OK_3" for row 3.
                            // PageManager1_CustomEvent uses that index to resubmit only this row.
                            PageContext.RegisterStartupScript(Confirm.GetShowReference("当前评价结果存在“零星”，“半星”，“一星”，“五星”，是否确认保存？", string.Empty,
                                     MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK_" + e.RowIndex), PageManager1.GetCustomEventReference("Confirm_Cancel")));
                        }
                        else
                        {
                            SubmitScore(scoreEdits);
                        }
                    }
                    else
                    {
                        // With no edits at all, the message depends on the row's evaluated flag.
                        // The grid is rebound first so the display matches the stored state.
                        var message = Grid1.Rows[e.RowIndex].DataKeys[1].ToString() == "1" ? "已评价，无法继续评价!" : "请点击星星评价!";
                        this.BindGrid();
                        Alert.ShowInParent(message);
                    }
                }
                catch (Exception ex)
                {
                    ShowNotify("'" + ex.Message + "'", MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Same flow as the row command, applied to every edited row at once. Its confirmation
        /// sends "Confirm_OK" without a row suffix, so the custom event submits all edits.
        /// </summary>
        protected void BatchEvaluation_Click(object sender, EventArgs e)
        {
            Window1.Hidden = true;
            try
            {
                var modifiedDict = JsonConvert.DeserializeObject<List<ScoreModified>>(Grid1.GetModifiedData().ToString());
                if (modifiedDict.Count > 0)
                {
                    var scoreEdits = new List<ScoreEditDto>();
                    foreach (var values in modifiedDict)
                    {
                        HiddenField hidDep1 = Grid1.Rows[values.Index].FindControl("hidisDepScore1") as HiddenField;
                        HiddenField hidDep2 = Grid1.Rows[values.Index].FindControl("hidisDepScore2") as HiddenField;
                        HiddenField hidDep3 = Grid1.Rows[values.Index].FindControl("hidisDepScore3") as HiddenField;
                        HiddenField hidDep4 = Grid1.Rows[values.Index].FindControl("hidisDepScore4") as HiddenField;
                        HiddenField hidDep5 = Grid1.Rows[values.Index].FindControl("hidisDepScore5") as HiddenField;
                        HiddenField hidDep6 = Grid1.Rows[values.Index].FindControl("hidisDepScore6") as HiddenField;
                        string foNo = Grid1.Rows[values.Index].DataKeys[0].ToString();
                        string isEvaluate = Grid1.Rows[values.Index].DataKeys[1].ToString();
                        string evaluateType = Grid1.Rows[values.Index].DataKeys[2].ToString();

                        scoreEdits.Add(new ScoreEditDto
                        {
                            Id = foNo,
                            Index = values.Index,
                            Score1 = values.Values.ContainsKey("Score1") ? decimal.Parse(values.Values["Score1"].ToString()) : -0.01m,
                            Score2 = values.Values.ContainsKey("Score2") ? decimal.Parse(values.Values["Score2"].ToString()) : -0.01m,
                            Score3 = values.Values.ContainsKey("Score3") ? decimal.Parse(values.Values["Score3"].ToString()) : -0.01m,
                            Score4 = values.Values.ContainsKey("Score4") ? decimal.Parse(values.Values["Score4"].ToString()) : -0.01m,
                            Score5 = values.Values.ContainsKey("Score5") ? decimal.Parse(values.Values["Score5"].ToString()) : -0.01m,
                            Score6 = values.Values.ContainsKey("Score6") ? decimal.Parse(values.Values["Score6"].ToString()) : -0.01m,
                            EvaluateType = evaluateType,
                            DepExtend1 = hidDep1.Text,
                            DepExtend2 = hidDep2.Text,
                            DepExtend3 = hidDep3.Text,
                            DepExtend4 = hidDep4.Text,
                            DepExtend5 = hidDep5.Text,
                            DepExtend6 = hidDep6.Text,
                            Status = values.Status,
                            OriginalIndex = values.OriginalIndex,
                        });
                    }

                    // One evaluated row is enough to block the whole batch; no row is saved.
                    if (scoreEdits.Where(p => Grid1.Rows[p.Index].DataKeys[1].ToString() == "1").ToList().Count() > 0)
                    {
                        this.BindGrid();
                        Alert.ShowInParent("You have already evaluated " + string.Join(",", scoreEdits.Where(p => Grid1.Rows[p.Index].DataKeys[1].ToString() == "1").Select(p => p.Id).ToList()) + "!");
                        return;
                    }

                    var txValue = new List<double>() { 0, 0.5, 1, 5 };
                    if (modifiedDict.ConvertAll(p => p.Values).SelectMany(p => p.Values).ToList().Where(s => txValue.Contains(s)).Count() > 0)
                    {
                        PageContext.RegisterStartupScript(Confirm.GetShowReference("当前评价结果存在“零星”，“半星”，“一星”，“五星”，是否确认保存？", string.Empty,
                                 MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
                    }
                    else
                    {
                        SubmitScore(scoreEdits);
                    }
                }
                else
                {
                    this.BindGrid();
                    Alert.ShowInParent("请点击星星评价!");
                }
            }
            catch (Exception ex)
            {
                ShowNotify("'" + ex.Message + "'", MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs after the user confirms. It rebuilds the DTOs from the grid's modified data as it
        /// stands in this postback. The evaluated check and the star-value check are not repeated
        /// here, and "Confirm_Cancel" is not handled, so cancelling does nothing.
        /// </summary>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            if (e.EventArgument.StartsWith("Confirm_OK"))
            {
                var scoreEdits = new List<ScoreEditDto>();
                var modifiedDict = JsonConvert.DeserializeObject<List<ScoreModified>>(Grid1.GetModifiedData().ToString());
                if (modifiedDict.Count > 0)
                {
                    // The "Confirm_OK_" prefix carries a row index. For example, "Confirm_OK_3"
                    // keeps only the edits of row 3, while plain "Confirm_OK" keeps them all.
                    // There is no try/catch here, so a suffix that is not a number throws from
                    // int.Parse.
                    if (e.EventArgument.StartsWith("Confirm_OK_"))
                    {
                        int confirmRowIndex = int.Parse(e.EventArgument.Substring("Confirm_OK_".Length));
                        modifiedDict = modifiedDict.Where(p => p.Index == confirmRowIndex).ToList();
                    }
                    foreach (var values in modifiedDict)
                    {
                        HiddenField hidDep1 = Grid1.Rows[values.Index].FindControl("hidisDepScore1") as HiddenField;
                        HiddenField hidDep2 = Grid1.Rows[values.Index].FindControl("hidisDepScore2") as HiddenField;
                        HiddenField hidDep3 = Grid1.Rows[values.Index].FindControl("hidisDepScore3") as HiddenField;
                        HiddenField hidDep4 = Grid1.Rows[values.Index].FindControl("hidisDepScore4") as HiddenField;
                        HiddenField hidDep5 = Grid1.Rows[values.Index].FindControl("hidisDepScore5") as HiddenField;
                        HiddenField hidDep6 = Grid1.Rows[values.Index].FindControl("hidisDepScore6") as HiddenField;

                        string foNo = Grid1.Rows[values.Index].DataKeys[0].ToString();
                        string isEvaluate = Grid1.Rows[values.Index].DataKeys[1].ToString();
                        string evaluateType = Grid1.Rows[values.Index].DataKeys[2].ToString();

                        scoreEdits.Add(new ScoreEditDto
                        {
                            Id = foNo,
                            Index = values.Index,
                            Score1 = values.Values.ContainsKey("Score1") ? decimal.Parse(values.Values["Score1"].ToString()) : -0.01m,
                            Score2 = values.Values.ContainsKey("Score2") ? decimal.Parse(values.Values["Score2"].ToString()) : -0.01m,
                            Score3 = values.Values.ContainsKey("Score3") ? decimal.Parse(values.Values["Score3"].ToString()) : -0.01m,
                            Score4 = values.Values.ContainsKey("Score4") ? decimal.Parse(values.Values["Score4"].ToString()) : -0.01m,
                            Score5 = values.Values.ContainsKey("Score5") ? decimal.Parse(values.Values["Score5"].ToString()) : -0.01m,
                            Score6 = values.Values.ContainsKey("Score6") ? decimal.Parse(values.Values["Score6"].ToString()) : -0.01m,
                            EvaluateType = evaluateType,
                            DepExtend1 = hidDep1.Text,
                            DepExtend2 = hidDep2.Text,
                            DepExtend3 = hidDep3.Text,
                            DepExtend4 = hidDep4.Text,
                            DepExtend5 = hidDep5.Text,
                            DepExtend6 = hidDep6.Text,
                            Status = values.Status,
                            OriginalIndex = values.OriginalIndex,
                        });
                    }
                }
                // Called even when no edits remain. In that case the grid is simply rebound and
                // the success message is shown.
                SubmitScore(scoreEdits);
            }
        }

        # region 提交评价
        /// <summary>
        /// 根据按钮提交评价
        /// </summary>
        /// <param name="scoreEdits"></param>
        private void SubmitScore(List<ScoreEditDto> scoreEdits)
        {
            // Saves one FC_Score row per item with a non-empty contract number, plus a journal row
            // per matching SES and the punishment flags. Pending inserts are committed by the
            // first SubmitChanges that runs: either inside a punishment loop or at the end.
            if (scoreEdits.Count > 0)
            {
                foreach (var item in scoreEdits)
                {
                    if (!string.IsNullOrEmpty(item.Id))
                    {
                        //判断项目类型
                        Model.FC_SESRelatedData fcInfo = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(item.Id);
                        // The contract type decides where Timely comes from. It stays empty when
                        // the contract has no related data or no type id, and then Timely falls
                        // back to 5.
                        string foType = string.Empty;
                        if (fcInfo != null && fcInfo.FOTypeId != null && fcInfo.FOTypeId != "")
                        {
                            Model.Base_FOType foTypeModel = BLL.FOTypeService.GetFoTypeById(fcInfo.FOTypeId);
                            if (foTypeModel != null)
                            {
                                foType = foTypeModel.FOType;
                            }
                        }
                        // Both views are keyed by contract number. Honesty always comes from
                        // HonestyTimelyView, while Timely comes from whichever view matches the
                        // contract type.
                        Model.TAR_HonestyTimelyView tarhtModel = Funs.DB.TAR_HonestyTimelyView.FirstOrDefault(p => p.Contract_No == item.Id);
                        Model.HonestyTimelyView hfc = Funs.DB.HonestyTimelyView.FirstOrDefault(p => p.Contract_No == item.Id);
                        if (item.EvaluateType == "User")
                        {
                            Model.FC_Score model = new Model.FC_Score();
                            model.Contract_No = item.Id;
                            // User scaling: Score1, Score5 and Score6 are stored as given, and
                            // Score2 and Score3 are doubled. For example, 4 Performance stars give
                            // 8, and a score that was not given (-0.01) is stored as 0. Score4
                            // keeps -0.01 when not given, because the user view does not score it.
                            model.Score1 = item.Score1 > 0 ? item.Score1 : 0;
                            model.Score2 = item.Score2 > 0 ? item.Score2 * 2 : 0;
                            model.Score3 = item.Score3 > 0 ? item.Score3 * 2 : 0;
                            model.Score4 = item.Score4 > 0 ? item.Score4 * 2 : -0.01m;
                            model.Score5 = item.Score5 > 0 ? item.Score5 : 0;
                            model.Score6 = item.Score6 > 0 ? item.Score6 : 0;
                            model.UserId = CurrUser.UserId;
                            model.UserName = CurrUser.UserName;
                            // Role is set twice. It ends up as "User", and the user's actual role
                            // id goes to RoleId.
                            model.Role = CurrUser.RoleId;
                            model.DateIn = DateTime.Now;
                            model.Role = "User";
                            model.RoleId = CurrUser.RoleId;
                            if (hfc != null && hfc.Honesty != null)
                            {
                                model.Honesty = hfc.Honesty;
                            }
                            // The comparison uses Trim, so a type with surrounding spaces still
                            // matches "FC" or "TAR". If the matching view has no value, Timely is
                            // left unset.
                            if (foType.Trim() == "FC")
                            {
                                if (hfc != null && hfc.Timely != null)
                                {
                                    model.Timely = hfc.Timely;
                                }
                            }
                            else if (foType.Trim() == "TAR")
                            {
                                if (tarhtModel != null && tarhtModel.Timely != null)
                                {
                                    model.Timely = tarhtModel.Timely;
                                }
                            }
                            else
                            {
                                model.Timely = Convert.ToDecimal(5);
                            }
                            Funs.DB.FC_Score.InsertOnSubmit(model);
                            var lsNo = new List<Model.FC_SESReportView>();
                            // One journal row is written for each SES on this contract where the
                            // current account is the requisitioner. These are the same SES entries
                            // that BindGrid used for the score cap.
                            lsNo = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == item.Id && p.Requisitioner == this.CurrUser.Account).ToList();
                            if (lsNo.Count > 0)
                            {
                                var lstJourEvals = new List<Model.Score_JournalEvaluation>();
                                foreach (var itemSESJournal in lsNo)
                                {
                                    Model.Score_JournalEvaluation newJournalEvaluation =
                                    new Model.Score_JournalEvaluation();
                                    newJournalEvaluation.SES_No = itemSESJournal.SES_No;
                                    newJournalEvaluation.Contract_No = itemSESJournal.FO_NO;
                                    newJournalEvaluation.Role = "User";
                                    newJournalEvaluation.Evaluate_UserId = this.CurrUser.UserId;
                                    newJournalEvaluation.Evaluate_UserName = this.CurrUser.UserName;
                                    newJournalEvaluation.Evaluate_Time = DateTime.Now;
                                    lstJourEvals.Add(newJournalEvaluation);
                                }

                                Funs.DB.Score_JournalEvaluation.InsertAllOnSubmit(lstJourEvals);
                            }

                            // Only SES entries with a recorded violation degree look up a
                            // punishment. A match is marked as user-evaluated, and this
                            // SubmitChanges also commits every insert pending at that moment.
                            var lstFcSESReports = lsNo.Where(x => x.ViolationDegree != null);
                            if (lstFcSESReports.Count() > 0)
                            {
                                foreach (var itemIConst in lstFcSESReports)
                                {
                                    var punishment = Funs.DB.EMC_Punishment.FirstOrDefault(x =>
                                                 x.FO_NO == itemIConst.FO_NO && x.ViolationRelatedSes == itemIConst.SES_No);
                                    if (punishment != null)
                                    {
                                        punishment.IsUserEvaluated = true;
                                        punishment.IsUserEvaluatedTime = DateTime.Now;
                                        Funs.DB.SubmitChanges();
                                    }
                                }
                            }
                        }

                        // Dep scaling applies only to columns flagged "1". Score1 and Score4 are
                        // tripled, Score3 is doubled, and Score2, Score5 and Score6 are stored as
                        // given. For example, with DepExtend1 "1", 3 stars give 9; with "0" the
                        // stored value is -0.01 whatever was entered.
                        if (item.EvaluateType == "Dep")
                        {
                            Model.FC_Score model = new Model.FC_Score();
                            model.Contract_No = item.Id;
                            if (item.DepExtend1 == "1")
                            {
                                model.Score1 = item.Score1 > 0 ? item.Score1 * 3 : 0;
                            }
                            else { model.Score1 = -0.01m; }
                            if (item.DepExtend2 == "1")
                            {
                                model.Score2 = item.Score2 > 0 ? item.Score2 : 0;
                            }
                            else { model.Score2 = -0.01m; }
                            if (item.DepExtend3 == "1")
                            {
                                model.Score3 = item.Score3 > 0 ? item.Score3 * 2 : 0;
                            }
                            else { model.Score3 = -0.01m; }
                            if (item.DepExtend4 == "1")
                            {
                                model.Score4 = item.Score4 > 0 ? item.Score4 * 3 : 0;
                            }
                            else { model.Score4 = -0.01m; }
                            if (item.DepExtend5 == "1")
                            {
                                model.Score5 = item.Score5 > 0 ? item.Score5 : 0;
                            }
                            else { model.Score5 = -0.01m; }
                            if (item.DepExtend6 == "1")
                            {
                                model.Score6 = item.Score6 > 0 ? item.Score6 : 0;
                            }
                            else { model.Score6 = -0.01m; }
                            model.UserId = CurrUser.UserId;
                            model.UserName = CurrUser.UserName;
                            model.Role = CurrUser.RoleId;
                            model.DateIn = DateTime.Now;
                            // As in the User path, Role ends up as "Dep" and RoleId keeps the
                            // user's role id.
                            model.Role = "Dep";
                            model.RoleId = CurrUser.RoleId;
                            if (hfc != null && hfc.Honesty != null)
                            {
                                model.Honesty = hfc.Honesty;
                            }
                            if (foType.Trim() == "FC")
                            {
                                if (hfc != null && hfc.Timely != null)
                                {
                                    model.Timely = hfc.Timely;
                                }
                            }
                            else if (foType.Trim() == "TAR")
                            {
                                if (tarhtModel != null && tarhtModel.Timely != null)
                                {
                                    model.Timely = tarhtModel.Timely;
                                }
                            }
                            else
                            {
                                model.Timely = Convert.ToDecimal(5);
                            }
                            Funs.DB.FC_Score.InsertOnSubmit(model);
                            List<Model.FC_SESReportView> lsNo = new List<Model.FC_SESReportView>();
                            //判断是否为Say No小组人员
                            if (Funs.DB.Sys_User.Where(p => new string[] { "39e35a17-8fa2-447c-b1da-bf92bff36ad4", "b76dec7a-ba1c-46f1-8859-ece4b18252b1", "111eb3c5-a3b7-49de-a40b-e5bb3fd10944" }.Contains(p.RoleId) && p.UserId == CurrUser.UserId).ToList().Count() > 0)
                            {
                                lsNo = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == item.Id && p.Requisitioner != "").ToList();
                            }
                            else
                            {
                                // The journal rows for other users cover only the SES entries
                                // where their account is the main coordinator, contract admin or
                                // user representative. The same filter is used in BindGrid and
                                // BindGrid2.
                                lsNo = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == item.Id && (p.MainCoordinatorUser == CurrUser.Account || p.ContractAdminUser == CurrUser.Account || p.UserRepresentativeUser == CurrUser.Account)).ToList();

                            }
                            if (lsNo.Count > 0)
                            {
                                var lstJourEvals = new List<Model.Score_JournalEvaluation>();
                                foreach (var itemSESJournal in lsNo)
                                {
                                    Model.Score_JournalEvaluation newJournalEvaluation =
                                    new Model.Score_JournalEvaluation();
                                    newJournalEvaluation.SES_No = itemSESJournal.SES_No;
                                    newJournalEvaluation.Contract_No = itemSESJournal.FO_NO;
                                    newJournalEvaluation.Role = "Dep";
                                    newJournalEvaluation.Evaluate_UserId = this.CurrUser.UserId;
                                    newJournalEvaluation.Evaluate_UserName = this.CurrUser.UserName;
                                    newJournalEvaluation.Evaluate_Time = DateTime.Now;
                                    lstJourEvals.Add(newJournalEvaluation);
                                }

                                Funs.DB.Score_JournalEvaluation.InsertAllOnSubmit(lstJourEvals);

                            }

                            // Same punishment update as the User path, but it sets the
                            // department-evaluated flag and time.
                            var lstFcSESReports = lsNo.Where(x => x.ViolationDegree != null);
                            if (lstFcSESReports.Count() > 0)
                            {
                                foreach (var itemIConst in lstFcSESReports)
                                {
                                    var punishment = Funs.DB.EMC_Punishment.FirstOrDefault(x =>
                                                 x.FO_NO == itemIConst.FO_NO && x.ViolationRelatedSes == itemIConst.SES_No);
                                    if (punishment != null)
                                    {
                                        punishment.IsDepEvaluated = true;
                                        punishment.IsDepEvaluatedTime = DateTime.Now;
                                        Funs.DB.SubmitChanges();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Commits whatever is still pending, including everything when no punishment was
            // matched. The rebind then shows the new evaluated flags and stored scores.
            Funs.DB.SubmitChanges();
            this.BindGrid();
            ShowNotify("Evaluated successfully!<br/> 谢谢您的参与!", MessageBoxIcon.Success);
        }
        #endregion

        /// <summary>
        /// Fills Grid2 with the SES entries of one contract that the user is linked to, using the
        /// same visibility rules as BindGrid. UserType "1" filters by requisitioner account; any
        /// other value uses the role-list or coordinator/admin/representative filter.
        /// </summary>
        private void BindGrid2(string FoNo,string UserType)
        {
            var lsNo = new List<Model.FC_SESReportView>();
            if (UserType != "1")
            {
                //判断是否为Say No小组人员
                if (Funs.DB.Sys_User.Where(p => new string[] { "39e35a17-8fa2-447c-b1da-bf92bff36ad4", "b76dec7a-ba1c-46f1-8859-ece4b18252b1", "111eb3c5-a3b7-49de-a40b-e5bb3fd10944" }.Contains(p.RoleId) && p.UserId == CurrUser.UserId).ToList().Count() > 0)
                {
                    // Here the role-listed users see every SES on the contract with a non-null,
                    // non-empty requisitioner.
                    lsNo = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == FoNo && p.Requisitioner != null && p.Requisitioner != string.Empty).ToList();
                }
                else
                {
                    lsNo = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == FoNo && (p.MainCoordinatorUser == CurrUser.Account || p.ContractAdminUser == CurrUser.Account || p.UserRepresentativeUser == CurrUser.Account)).ToList();

                }
            }
            else
            {
                lsNo = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == FoNo && p.Requisitioner == this.CurrUser.Account).ToList();
            }
            // Entries with a violation are sorted first, and Grid2_RowDataBound highlights them.
            Grid2.DataSource = lsNo.OrderByDescending(x=>x.ShowViolationDegree).ToList();
            Grid2.DataBind();
        }

        protected void Window1_Close(object sender, EventArgs e)
        {

        }

        protected void LinkFoNo_Click(object sender, EventArgs e)
        {
            // The link's text is the contract number and its CommandName carries the row's user
            // type. Both are passed to BindGrid2 the same way as on a row click.
            var link = (System.Web.UI.WebControls.LinkButton)sender;
            this.hdFo.Text = link.Text;
            BindGrid2(link.Text, link.CommandName);
        }

        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // Reads the contract number and user type from data keys 0 and 3. hdFo keeps the
            // contract number for later requests.
            string FoNo = Grid1.Rows[e.RowIndex].DataKeys[0].ToString();
            string UserType = Grid1.Rows[e.RowIndex].DataKeys[3].ToString();
            this.hdFo.Text = FoNo;
            BindGrid2(FoNo, UserType);
        }

        /// <summary>
        /// Lets the "gly" account give a zero evaluation to every entry in both views whose
        /// IsEvaluateType is not 1, for all users. It runs only on or after day 12 of the month.
        /// Each row is dated the 12th and marked "Auto", which is why the Page_Load and drop-down
        /// queries that use DAY(DateIn) &lt; 12 never pick them up.
        /// </summary>
        protected void btnAutoEvaluation_OnClick(object sender, EventArgs e)
        {
            if (CurrUser.Account != "gly")
            {
                return;
            }
            // The data context comes from Funs.DB and is disposed when the using block ends. The
            // timeout of 600 seconds covers the many queries this loop sends.
            using (Model.SGGLDB db = BLL.Funs.DB)
            {
                db.CommandTimeout = 600;
                var strYear = DateTime.Now.Year.ToString();
                var strMonth = DateTime.Now.Month.ToString();
                if (DateTime.Now.Day >= 12)
                {
                    #region 当前用户为被评价人
                    // Users' own entries that are not yet evaluated. Each gets one FC_Score row
                    // with all six scores at 0 under the "User" role, with the same Honesty and
                    // Timely rules as SubmitScore.
                    var lstEmailUserViews = (from p in db.EmailUserView
                                             where p.IsEvaluateType != 1
                                             select p).ToList();
                    if (lstEmailUserViews != null && lstEmailUserViews.Count > 0)
                    {
                        foreach (var itemUser in lstEmailUserViews)
                        {
                            var fcScore = new Model.FC_Score();
                            Model.FC_SESRelatedData fcInfo = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(itemUser.FO_NO);
                            string foType = string.Empty;
                            if (fcInfo != null && fcInfo.FOTypeId != null && fcInfo.FOTypeId != "")
                            {
                                Model.Base_FOType foTypeModel = BLL.FOTypeService.GetFoTypeById(fcInfo.FOTypeId);
                                if (foTypeModel != null)
                                {
                                    foType = foTypeModel.FOType;
                                }
                            }
                            Model.TAR_HonestyTimelyView tarhtModel =
                                db.TAR_HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemUser.FO_NO);
                            Model.HonestyTimelyView hfc =
                                db.HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemUser.FO_NO);
                            fcScore.Contract_No = itemUser.FO_NO;
                            fcScore.Score1 = 0;
                            fcScore.Score2 = 0;
                            fcScore.Score3 = 0;
                            fcScore.Score4 = 0;
                            fcScore.Score5 = 0;
                            fcScore.Score6 = 0;
                            fcScore.UserId = itemUser.UserId;
                            fcScore.UserName = itemUser.UserName;
                            // Builds the date text from the current year and month plus "12", for
                            // example year Y and month 3 give "Y-3-12", and parses it with the
                            // server culture.
                            fcScore.DateIn = Convert.ToDateTime(strYear + "-" + strMonth + "-" + "12");
                            fcScore.Role = "User";
                            fcScore.Remark = "Auto";
                            if (hfc != null && hfc.Honesty != null)
                            {
                                fcScore.Honesty = hfc.Honesty;
                            }
                            if (foType.Trim() == "FC")
                            {
                                if (hfc != null && hfc.Timely != null)
                                {
                                    fcScore.Timely = hfc.Timely;
                                }
                            }
                            else if (foType.Trim() == "TAR")
                            {
                                if (tarhtModel != null && tarhtModel.Timely != null)
                                {
                                    fcScore.Timely = tarhtModel.Timely;
                                }
                            }
                            else
                            {
                                fcScore.Timely = Convert.ToDecimal(5);
                            }
                            db.FC_Score.InsertOnSubmit(fcScore);
                            var lsNo = new List<Model.FC_SESReportView>();
                            // The SES view stores accounts, not user ids, so the evaluated user's
                            // account is looked up first. The journal rows then match what that
                            // user would have produced by hand.
                            var requisitionerAccount = db.Sys_User.Where(u => u.UserId == itemUser.UserId).Select(u => u.Account).FirstOrDefault();
                            lsNo = db.FC_SESReportView.Where(p => p.FO_NO == itemUser.FO_NO && p.Requisitioner == requisitionerAccount).ToList();
                            if (lsNo.Count > 0)
                            {
                                var lstScoreEvaluates = new List<Model.Score_JournalEvaluation>();
                                foreach (var itemSESJournal in lsNo)
                                {
                                    Model.Score_JournalEvaluation newJournalEvaluation =
                                    new Model.Score_JournalEvaluation();
                                    newJournalEvaluation.SES_No = itemSESJournal.SES_No;
                                    newJournalEvaluation.Contract_No = itemSESJournal.FO_NO;
                                    newJournalEvaluation.Role = "User";
                                    newJournalEvaluation.Remark = "Auto";
                                    newJournalEvaluation.Evaluate_UserId = itemUser.UserId;
                                    newJournalEvaluation.Evaluate_UserName = itemUser.UserName;
                                    newJournalEvaluation.Evaluate_Time = Convert.ToDateTime(strYear + "-" + strMonth + "-" + "12");
                                    lstScoreEvaluates.Add(newJournalEvaluation);
                                }
                                db.Score_JournalEvaluation.InsertAllOnSubmit(lstScoreEvaluates);
                            }
                        }
                        // Commits the user section before the leader section starts, so a failure
                        // in the leader section leaves the user rows saved.
                        db.SubmitChanges();
                    }
                    #endregion
                    #region 当前用户为Leader
                    var lstEmailUserLeaderViews = (from p in db.EmailUserLeaderView
                                                   where p.IsEvaluateType != 1
                                                   select p).ToList();
                    if (lstEmailUserLeaderViews != null && lstEmailUserLeaderViews.Count > 0)
                    {
                        // One entry per contract and leader. A leader who holds several roles on a
                        // contract still gets one FC_Score row.
                        var foNoUserList = (from p in lstEmailUserLeaderViews
                                            group p by new { p.FO_NO, p.UserName, p.UserId } into g
                                            select new { g.Key.FO_NO, g.Key.UserName, g.Key.UserId }).Distinct().ToList();
                        foreach (var itemDep in foNoUserList)
                        {
                            Model.FC_Score fcScore = new Model.FC_Score();
                            Model.FC_SESRelatedData fcInfo = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(itemDep.FO_NO);
                            string foType = string.Empty;
                            if (fcInfo != null && fcInfo.FOTypeId != null && fcInfo.FOTypeId != "")
                            {
                                Model.Base_FOType foTypeModel = BLL.FOTypeService.GetFoTypeById(fcInfo.FOTypeId);
                                if (foTypeModel != null)
                                {
                                    foType = foTypeModel.FOType;
                                }
                            }
                            Model.TAR_HonestyTimelyView tarhtModel = db.TAR_HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemDep.FO_NO);
                            Model.HonestyTimelyView hfc = db.HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemDep.FO_NO);
                            fcScore.Contract_No = itemDep.FO_NO;
                            // A column gets 0 when this leader holds the matching UserType on the
                            // contract, and -0.01 when not, using the same column-to-type mapping
                            // as BindGrid. For example, a leader holding only type 2 gets Score3 =
                            // 0 and -0.01 in the other five.
                            fcScore.Score1 = lstEmailUserLeaderViews.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 5) > 0 ? 0 : -0.01m;
                            fcScore.Score2 = lstEmailUserLeaderViews.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 6) > 0 ? 0 : -0.01m;
                            fcScore.Score3 = lstEmailUserLeaderViews.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 2) > 0 ? 0 : -0.01m;
                            fcScore.Score4 = lstEmailUserLeaderViews.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 3) > 0 ? 0 : -0.01m;
                            fcScore.Score5 = lstEmailUserLeaderViews.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 7) > 0 ? 0 : -0.01m;
                            fcScore.Score6 = lstEmailUserLeaderViews.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 4) > 0 ? 0 : -0.01m;
                            fcScore.UserId = itemDep.UserId;
                            fcScore.UserName = itemDep.UserName;
                            fcScore.DateIn = Convert.ToDateTime(strYear + "-" + strMonth + "-" + "12");
                            fcScore.Role = "Dep";
                            fcScore.Remark = "Auto";
                            if (hfc != null && hfc.Honesty != null)
                            {
                                fcScore.Honesty = hfc.Honesty;
                            }
                            if (foType.Trim() == "FC")
                            {
                                if (hfc != null && hfc.Timely != null)
                                {
                                    fcScore.Timely = hfc.Timely;
                                }
                            }
                            else if (foType.Trim() == "TAR")
                            {
                                if (tarhtModel != null && tarhtModel.Timely != null)
                                {
                                    fcScore.Timely = tarhtModel.Timely;
                                }
                            }
                            else
                            {
                                fcScore.Timely = Convert.ToDecimal(5);
                            }
                            db.FC_Score.InsertOnSubmit(fcScore);
                            var lsNo = new List<Model.FC_SESReportView>();
                            // The role-list check is made on the evaluated leader rather than on
                            // the signed-in administrator, so the journal covers the SES entries
                            // that leader would see.
                            if (db.Sys_User.Where(p => new string[] { "39e35a17-8fa2-447c-b1da-bf92bff36ad4", "b76dec7a-ba1c-46f1-8859-ece4b18252b1", "111eb3c5-a3b7-49de-a40b-e5bb3fd10944" }.Contains(p.RoleId) && p.UserId == itemDep.UserId).ToList().Count() > 0)
                            {
                                lsNo = db.FC_SESReportView.Where(p => p.FO_NO == itemDep.FO_NO && p.Requisitioner != null && p.Requisitioner != string.Empty).ToList();
                            }
                            else
                            {
                                var depAccount = db.Sys_User.Where(u => u.UserId == itemDep.UserId).Select(u => u.Account).FirstOrDefault();
                                lsNo = db.FC_SESReportView.Where(p => p.FO_NO == itemDep.FO_NO && (p.MainCoordinatorUser == depAccount || p.ContractAdminUser == depAccount || p.UserRepresentativeUser == depAccount)).ToList();
                            }
                            if (lsNo.Count > 0)
                            {
                                var lstScoreEvaluates = new List<Model.Score_JournalEvaluation>();
                                foreach (var itemSESJournal in lsNo)
                                {
                                    Model.Score_JournalEvaluation newJournalEvaluation =
                                    new Model.Score_JournalEvaluation();
                                    newJournalEvaluation.SES_No = itemSESJournal.SES_No;
                                    newJournalEvaluation.Contract_No = itemSESJournal.FO_NO;
                                    newJournalEvaluation.Role = "Dep";
                                    newJournalEvaluation.Remark = "Auto";
                                    newJournalEvaluation.Evaluate_UserId = itemDep.UserId;
                                    newJournalEvaluation.Evaluate_UserName = itemDep.UserName;
                                    newJournalEvaluation.Evaluate_Time = Convert.ToDateTime(strYear + "-" + strMonth + "-" + "12");
                                    lstScoreEvaluates.Add(newJournalEvaluation);
                                }
                                db.Score_JournalEvaluation.InsertAllOnSubmit(lstScoreEvaluates);
                            }
                        }
                        db.SubmitChanges();
                    }
                    #endregion
                    // Reported once both sections have run; when the day is before the 12th,
                    // nothing is written and a warning is shown.
                    ShowNotify("Complete auto evaluation!", MessageBoxIcon.Success);
                }
                else
                { ShowNotify("Auto evaluation can be made only after the 12th!", MessageBoxIcon.Warning); }
            }
        }

        /// <summary>
        /// Switching between user and leader mode rebuilds the grid with the other view's rows and
        /// headers.
        /// </summary>
        protected void rdbUserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void Grid2_RowDataBound(object sender, GridRowEventArgs e)
        {
            var model = e.DataItem as Model.FC_SESReportView;
            // Highlights with "color2" any SES row whose ShowViolationDegree is not empty.
            if (!string.IsNullOrEmpty(model.ShowViolationDegree))
            {
                e.RowCssClass = "color2";
            }
        }

        /// <summary>
        /// Maps a violation degree to its Chinese label: "1" is a general violation, "2" a serious
        /// one and "3" zero-tolerance. Null or any other value gives an empty string.
        /// </summary>
        protected string ConvertViolationDegree(object violationDegree)
        {
            string s = string.Empty;
            if (violationDegree != null)
            {
                if (violationDegree.ToString() == "1") { s = "一般违章"; }
                if (violationDegree.ToString() == "2") { s = "严重违章"; }
                if (violationDegree.ToString() == "3") { s = "零容忍违章"; }
            }
            return s;
        }
    }
}
