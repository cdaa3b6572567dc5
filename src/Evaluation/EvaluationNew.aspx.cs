/*
 * Runs a monthly contractor evaluation page where the signed-in user rates each contract in six
 * star-rated score columns, either as a requisitioning user or as a functional department.
 * BindGrid builds the rows from EmailUserView or EmailUserLeaderView, as chosen by rdbUserType,
 * and overlays this month's FC_Score values. It also writes per-row hidden fields holding the
 * maximum score, a violation message and which department columns apply. The row command, the
 * batch button and the confirmation custom event each turn Grid1's modified data into ScoreEditDto
 * objects and pass them to SubmitScore, which queues FC_Score and Score_JournalEvaluation records,
 * commits them and rebinds the grid. The account "gly" also gets an undo of one user's contract
 * evaluations and a bulk auto evaluation, and clicking a row or contract link lists that
 * contract's SES records in Grid2.
 */
using BLL;
using FineUIPro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using Newtonsoft.Json;

namespace FineUIPro.Web.Evaluation
{
    /// <summary>
    /// Page class for the evaluation grid. Every handler reads Grid1's data keys by position: key 0
    /// is the contract number, key 1 is compared with "1" to mean the row is already evaluated, key
    /// 2 is the evaluator kind that SubmitScore compares with "User" and "Dep", and key 3 is the
    /// user type that selects the SES filter.
    /// </summary>
    public class EvaluationNew : PageBase
    {
        /// <summary>
        /// Control fields for the page markup. The hidisDepScore, hidMaxScore, hidMsg and
        /// lblContractor names also exist as controls inside each Grid1 row. The methods below
        /// reach those per-row copies through FindControl into locals of the same name, which hide
        /// these fields inside those methods.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Panel panelTopRegion;
        protected Grid Grid1;
        protected Toolbar Toolbar1;
        protected RadioButtonList rdbUserType;
        protected DropDownList drpUser;
        protected DropDownList drpContractNo;
        protected Button btnUndo;
        protected Button btnAutoEvaluation;
        protected ToolbarFill ToolbarFill1;
        protected HiddenField hdFo;
        protected Button BatchEvaluation;
        protected System.Web.UI.WebControls.LinkButton LinkFoNo;
        protected HiddenField hidisDepScore1;
        protected HiddenField hidisDepScore2;
        protected HiddenField hidisDepScore3;
        protected HiddenField hidisDepScore4;
        protected HiddenField hidisDepScore5;
        protected HiddenField hidisDepScore6;
        protected HiddenField hidMaxScore1;
        protected HiddenField hidMaxScore2;
        protected HiddenField hidMsg;
        protected System.Web.UI.WebControls.Label lblContractor;
        protected GroupField wjsc;
        protected Panel panelBottomRegion;
        protected Grid Grid2;
        protected System.Web.UI.WebControls.Label Label3;
        protected Window Window1;

        /// <summary>
        /// One Grid1 row. BindGrid copies the contract and mail-view fields from an EmailUserView
        /// or EmailUserLeaderView record, sets EvaluateType to "User" or "Dep", and fills the six
        /// scores from the current user's FC_Score record for this month when one exists.
        /// </summary>
        public class EmailEvaluationModel
        {
            /// <summary>
            /// 邮件ID
            /// </summary>
            public Guid ConGuid { get; set; }
            /// <summary>
            /// 用户ID
            /// </summary>
            public string UserId { get; set; }
            /// <summary>
            /// 用户名称
            /// </summary>
            public string UserName { get; set; }
            /// <summary>
            /// FONO
            /// </summary>
            public string FO_NO { get; set; }
            /// <summary>
            /// 专业
            /// </summary>
            public string Discipline { get; set; }
            /// <summary>
            /// 邮箱
            /// </summary>
            public string Email { get; set; }
            /// <summary>
            /// 用户类型
            /// </summary>
            public int UserType { get; set; }
            /// <summary>
            /// 年份
            /// </summary>
            public int DateYear { get; set; }
            /// <summary>
            /// 月份
            /// </summary>
            public int DateMonth { get; set; }
            /// <summary>
            /// 邮件类型
            /// </summary>
            public int EmailType { get; set; }
            /// <summary>
            /// 邮件类型
            /// </summary>
            public string EmailName { get; set; }
            /// <summary>
            /// 评价类型
            /// </summary>
            public int IsEvaluateType { get; set; }
            /// <summary>
            /// 评价类型名称
            /// </summary>
            public string IsEvaluateName { get; set; }
            /// <summary>
            /// 评价人分类
            /// </summary>
            public string EvaluateType { get; set; }
            /// <summary>
            /// Null until BindGrid finds a matching FC_Score row. For "User" rows they hold the
            /// stored value halved; for "Dep" rows they hold the stored value unchanged, so a
            /// stored -0.01 marker for an inapplicable column shows as -0.01.
            /// </summary>
            public decimal? Score1 { get; set; }
            public decimal? Score2 { get; set; }
            public decimal? Score3 { get; set; }
            public decimal? Score4 { get; set; }
            public decimal? Score5 { get; set; }
            public decimal? Score6 { get; set; }
        }
        /// <summary>
        /// Shape of one entry in the JSON returned by Grid1.GetModifiedData. Index is the grid row,
        /// and Id is the row identifier that SubmitScore treats as the contract number. Values
        /// holds only the cells that were changed, keyed by column name, such as "Score3" mapped to
        /// 4.5.
        /// </summary>
        public class ScoreModified
        {
            public string Id { get; set; }
            public int Index { get; set; }
            public Dictionary<string, float> Values { get; set; }
            public string Status { get; set; }
            public int OriginalIndex { get; set; }
        }

        /// <summary>
        /// Flattened save request for one row. It combines the changed scores with the row's
        /// evaluator kind and its six department-applicability flags, so SubmitScore needs nothing
        /// else from the grid.
        /// </summary>
        public class ScoreEditDto
        {
            public string Id { get; set; }
            public int Index { get; set; }
            public string Status { get; set; }
            public int OriginalIndex { get; set; }
            /// <summary>
            /// -0.01 marks a score cell the user did not change. SubmitScore stores it as 0 on the
            /// user path, because it fails the &gt; 0 test. On the department path it is stored as
            /// 0 when the column applies.
            /// </summary>
            public decimal Score1 { get; set; } = -0.01M;
            public decimal Score2 { get; set; } = -0.01M;
            public decimal Score3 { get; set; } = -0.01M;
            public decimal Score4 { get; set; } = -0.01M;
            public decimal Score5 { get; set; } = -0.01M;
            public decimal Score6 { get; set; } = -0.01M;
            public string EvaluateType { get; set; } = string.Empty;
            /// <summary>
            /// Copies of the row's hidisDepScore fields. "1" means the department column applies to
            /// this evaluator. Any other value makes SubmitScore store -0.01 for that column,
            /// whatever score was entered.
            /// </summary>
            public string DepExtend1 { get; set; } = "0";
            public string DepExtend2 { get; set; } = "0";
            public string DepExtend3 { get; set; } = "0";
            public string DepExtend4 { get; set; } = "0";
            public string DepExtend5 { get; set; } = "0";
            public string DepExtend6 { get; set; } = "0";
        }
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are set up only on the first request; later postbacks keep control state
            // and rebind through the event handlers.
            if (!IsPostBack)
            {
                // The account "gly" gets the admin tools. Its user list holds everyone with an
                // FC_Score row dated this month before the 12th. Auto evaluation dates its rows on
                // the 12th, so users with only auto rows never appear in this list.
                if (this.CurrUser.Account == "gly")
                {
                    this.btnAutoEvaluation.Hidden = false;
                    this.drpUser.Hidden = false;
                    this.drpContractNo.Hidden = false;
                    this.btnUndo.Hidden = false;
                    string strSql = @"SELECT t.UserId,u.UserName FROM
                                           (SELECT UserId FROM dbo.FC_Score
                                            WHERE YEAR(DateIn)=YEAR(GETDATE()) AND MONTH(DateIn)=MONTH(GETDATE()) AND DAY(DateIn)<12
                                            GROUP BY UserId) t
                                            LEFT JOIN dbo.Sys_User u ON u.UserId = t.UserId
                                            ORDER BY u.UserName";
                    // The query has no placeholders, so no parameters are passed.
                    DataTable drpUserTable = SQLHelper.GetDataTableRunText(strSql, null);
                    this.drpUser.DataTextField = "UserName";
                    this.drpUser.DataValueField = "UserId";
                    this.drpUser.DataSource = drpUserTable;
                    this.drpUser.DataBind();
                    // FineUIPleaseSelect adds the placeholder entry that
                    // drpUser_OnSelectedIndexChanged compares against "null".
                    Funs.FineUIPleaseSelect(this.drpUser);
                }
                // Both views are read for the current user, leaving out rows with IsSafetyEvaluate
                // set. Which of them return rows decides the evaluator roles the user may choose.
                var emailUseView = Funs.DB.EmailUserView.Where(p => p.UserId == this.CurrUser.UserId.Trim() && p.IsSafetyEvaluate == 0).ToList();
                var emailUserLeaderView = Funs.DB.EmailUserLeaderView.Where(p => p.UserId == this.CurrUser.UserId.Trim() && p.IsSafetyEvaluate == 0).ToList();
                // A user found in both views sees the radio list, defaulting to "1" (user).
                // Otherwise the list stays hidden and is fixed to "2" when only the leader view
                // has rows, or to "1" in every other case, including when neither view has rows.
                if (emailUseView.Count() > 0 && emailUserLeaderView.Count() > 0)
                {
                    this.rdbUserType.Hidden = false;
                    this.rdbUserType.SelectedValue = "1";
                }
                else
                {
                    this.rdbUserType.Hidden = true;
                    if (emailUserLeaderView.Count() > 0)
                    {
                        this.rdbUserType.SelectedValue = "2";
                    }
                    else
                    {
                        this.rdbUserType.SelectedValue = "1";
                    }
                }
                // BindGrid reads rdbUserType.SelectedValue, so the selection must be set before
                // this call.
                BindGrid();
            }
        }
        #endregion
        #region DataSource绑定
        /// <summary>
        ///  DataSource绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpUser_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // The code treats "null" as the value of the placeholder entry. Choosing it leaves the
            // contract list unchanged.
            if (this.drpUser.SelectedValue != "null")
            {
                // Applies the same current-month, before-the-12th filter as the user list. Only
                // contracts the chosen user scored manually this month are offered for undo.
                string strSql = @"SELECT DISTINCT Contract_No FROM dbo.FC_Score
                                  WHERE YEAR(DateIn)=YEAR(GETDATE()) AND MONTH(DateIn)=MONTH(GETDATE()) AND DAY(DateIn)<12
                                  AND UserId=@UserId";
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@UserId", this.drpUser.SelectedValue));
                // The user id is passed as a SqlParameter instead of being built into the SQL
                // text.
                DataTable drpConNumberTable = SQLHelper.GetDataTableRunText(strSql, listStr.ToArray());
                this.drpContractNo.DataTextField = "Contract_No";
                this.drpContractNo.DataValueField = "Contract_No";
                this.drpContractNo.DataSource = drpConNumberTable;
                this.drpContractNo.DataBind();
                Funs.FineUIPleaseSelect(this.drpContractNo);
            }
        }
        /// <summary>
        /// 撤销评价
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnUndo_OnClick(object sender, EventArgs e)
        {
            // Returns without effect for any account other than "gly", even if the request reaches
            // this handler.
            if (this.CurrUser.Account != "gly")
            {
                return;
            }
            // Works only once a contract is selected. It removes the chosen user's journal entries
            // and FC_Score rows for that contract in the current calendar month, on any day of the
            // month.
            if (this.drpContractNo.SelectedValue != "null")
            {
                var Score_JournalEvaluation = Funs.DB.Score_JournalEvaluation.Where(x => x.Contract_No == this.drpContractNo.SelectedText && x.Evaluate_UserId == this.drpUser.SelectedValue && x.Evaluate_Time.Value.Year == System.DateTime.Now.Year && x.Evaluate_Time.Value.Month==DateTime.Now.Month);
                var FC_Score = Funs.DB.FC_Score.Where(x => x.Contract_No == this.drpContractNo.SelectedValue && x.UserId == this.drpUser.SelectedValue && x.DateIn.Value.Year == System.DateTime.Now.Year && x.DateIn.Value.Month == DateTime.Now.Month);
                // Both deletions are queued and then written by the single SubmitChanges call that
                // follows.
                Funs.DB.Score_JournalEvaluation.DeleteAllOnSubmit(Score_JournalEvaluation);
                Funs.DB.FC_Score.DeleteAllOnSubmit(FC_Score);
                Funs.DB.SubmitChanges();
                // The alert names the contract whose evaluation was removed.
                Alert.ShowInParent("Contract:" + this.drpContractNo.SelectedText + " Already Undo Evaluation! ");
            }

        }
        #endregion

        #region 绑定
        /// <summary>
        /// 绑定
        /// </summary>
        private void BindGrid()
        {
            // Builds the rows for the evaluator role selected in rdbUserType, overlays this
            // month's saved scores and binds Grid1. It then fills each row's contractor label,
            // maximum score, violation message, colour and department flags. Last, it relabels the
            // score column headers for the role. It is called on first load, after every save
            // attempt that ends in a rebind, and on a role change.
            List<EmailEvaluationModel> emailEvaluationModels = new List<EmailEvaluationModel>();
            List<EmailUserView> emailUserViewList = new List<EmailUserView>();
            List<EmailUserLeaderView> emailUserLeaderViewList = new List<EmailUserLeaderView>();
            // User role: one row per EmailUserView record of the current user. The .Value reads
            // need ConGuid, DateYear and DateMonth to be non-null; a null there throws
            // InvalidOperationException.
            if (this.rdbUserType.SelectedValue == "1")
            {
                emailUserViewList = Funs.DB.EmailUserView.Where(p => p.UserId == this.CurrUser.UserId.Trim() && p.IsSafetyEvaluate == 0).ToList();
                if (emailUserViewList.Count > 0)
                {
                    foreach (var item in emailUserViewList)
                    {
                        EmailEvaluationModel emailEvaluationModel = new EmailEvaluationModel();
                        emailEvaluationModel.ConGuid = item.ConGuid.Value;
                        emailEvaluationModel.UserId = item.UserId;
                        emailEvaluationModel.UserName = item.UserName;
                        emailEvaluationModel.FO_NO = item.FO_NO;
                        emailEvaluationModel.Discipline = item.Discipline;
                        emailEvaluationModel.Email = item.Email;
                        emailEvaluationModel.UserType = item.UserType;
                        emailEvaluationModel.DateYear = item.DateYear.Value;
                        emailEvaluationModel.DateMonth = item.DateMonth.Value;
                        emailEvaluationModel.EmailType = item.EmailType;
                        emailEvaluationModel.EmailName = item.EmailName;
                        emailEvaluationModel.IsEvaluateType = item.IsEvaluateType;
                        emailEvaluationModel.IsEvaluateName = item.IsEvaluateName;
                        // The "User" marker flows through the grid data key into
                        // ScoreEditDto.EvaluateType and selects the user path in SubmitScore.
                        emailEvaluationModel.EvaluateType = "User";
                        emailEvaluationModels.Add(emailEvaluationModel);
                    }
                }
            }

            // Department role: the leader view can hold several records per contract, one per
            // department user type. Rows are therefore grouped by FO_NO, and the first record of
            // each group supplies the row's fields.
            if (this.rdbUserType.SelectedValue == "2")
            {
                emailUserLeaderViewList = Funs.DB.EmailUserLeaderView.Where(p => p.UserId == this.CurrUser.UserId.Trim() && p.IsSafetyEvaluate == 0).ToList();

                if (emailUserLeaderViewList.Count > 0)
                {
                    // Example: leader records for contract A with user types 5 and 2, plus one
                    // record for contract B, give two rows, A and B. Both user types of A are
                    // still used later when the column flags are set.
                    foreach (var item in emailUserLeaderViewList.GroupBy(p => p.FO_NO).Select(p => new { FO_NO = p.Key }).ToList())
                    {
                        var emailDep = emailUserLeaderViewList.FirstOrDefault(p => p.FO_NO == item.FO_NO);
                        if (emailDep != null)
                        {
                            EmailEvaluationModel emailEvaluationModel = new EmailEvaluationModel();
                            emailEvaluationModel.ConGuid = emailDep.ConGuid.Value;
                            emailEvaluationModel.UserId = emailDep.UserId;
                            emailEvaluationModel.UserName = emailDep.UserName;
                            emailEvaluationModel.FO_NO = emailDep.FO_NO;
                            emailEvaluationModel.Discipline = emailDep.Discipline;
                            emailEvaluationModel.Email = emailDep.Email;
                            emailEvaluationModel.UserType = emailDep.UserType;
                            emailEvaluationModel.DateYear = emailDep.DateYear.Value;
                            emailEvaluationModel.DateMonth = emailDep.DateMonth.Value;
                            emailEvaluationModel.EmailType = emailDep.EmailType;
                            emailEvaluationModel.EmailName = emailDep.EmailName;
                            emailEvaluationModel.IsEvaluateType = emailDep.IsEvaluateType;
                            emailEvaluationModel.IsEvaluateName = emailDep.IsEvaluateName;
                            emailEvaluationModel.EvaluateType = "Dep";
                            emailEvaluationModels.Add(emailEvaluationModel);
                        }
                    }
                }
            }

            // When there are no rows, Grid1 is not rebound and keeps whatever it showed before.
            // The header relabelling at the end still runs.
            if (emailEvaluationModels.Count > 0)
            {
                // Deferred projection of contract numbers. It is enumerated inside the FC_Score
                // and SES-data queries, where LINQ to SQL turns Contains into an IN list.
                var foList = emailEvaluationModels.Select(p => p.FO_NO);

                // Takes the current user's FC_Score rows for any day of this month, including auto
                // rows dated the 12th.
                var fcScoreList = Funs.DB.FC_Score.Where(p => foList.Contains(p.Contract_No) && p.DateIn.Value.Year == System.DateTime.Now.Year && p.DateIn.Value.Month == DateTime.Now.Month && p.UserId == this.CurrUser.UserId.Trim()).ToList();
                emailEvaluationModels.ForEach(p =>
                {
                    // SubmitScore saves user scores doubled, so they are halved here for display:
                    // a stored 9 shows as 4.5 stars. Department scores are saved as entered and
                    // shown unchanged.
                    int dectainNumber = 2;
                    if (fcScoreList != null && fcScoreList.Count > 0)
                    {
                        if (p.EvaluateType == "User")
                        {
                            // The Role column separates the two evaluator kinds, so a user row
                            // picks up only a "User" record of the same contract. The query has no
                            // ordering, so with several records the first one returned is used.
                            var fc = fcScoreList.FirstOrDefault(x => x.Role == "User" && x.Contract_No == p.FO_NO);
                            if (fc != null)
                            {
                                p.Score1 = fc.Score1 / dectainNumber;
                                p.Score2 = fc.Score2 / dectainNumber;
                                p.Score3 = fc.Score3 / dectainNumber;
                                p.Score4 = fc.Score4 / dectainNumber;
                                p.Score5 = fc.Score5 / dectainNumber;
                                p.Score6 = fc.Score6 / dectainNumber;
                            }
                        }
                        else
                        {
                            // Department rows take the "Dep" record of the contract, including any
                            // -0.01 markers.
                            var fc = fcScoreList.FirstOrDefault(x => x.Role == "Dep" && x.Contract_No == p.FO_NO);
                            if (fc != null)
                            {
                                p.Score1 = fc.Score1;
                                p.Score2 = fc.Score2;
                                p.Score3 = fc.Score3;
                                p.Score4 = fc.Score4;
                                p.Score5 = fc.Score5;
                                p.Score6 = fc.Score6;
                            }
                        }
                    }
                });

                // Rows are sorted by contract number before binding. The loop below matches Rows
                // and DataKeys by the same index i.
                this.Grid1.DataSource = emailEvaluationModels.OrderBy(x => x.FO_NO).ToList();
                this.Grid1.DataBind();
                if (Grid1.Rows.Count > 0)
                {
                    // Contractor names come from one query covering every listed contract and are
                    // matched to each row in memory.
                    var viewFcSesStatisticsList = Funs.DB.View_FC_SESRelatedData.Where(p => foList.Contains(p.FO_NO)).ToList();
                    for (int i = 0; i < this.Grid1.Rows.Count; i++)
                    {
                        // Per-row controls are found by ID within row i; their text values are
                        // what the save handlers read back later.
                        System.Web.UI.WebControls.Label lblContractor = this.Grid1.Rows[i].FindControl("lblContractor") as System.Web.UI.WebControls.Label;
                        HiddenField hidisDepScore1 = this.Grid1.Rows[i].FindControl("hidisDepScore1") as HiddenField;
                        HiddenField hidisDepScore2 = this.Grid1.Rows[i].FindControl("hidisDepScore2") as HiddenField;
                        HiddenField hidisDepScore3 = this.Grid1.Rows[i].FindControl("hidisDepScore3") as HiddenField;
                        HiddenField hidisDepScore4 = this.Grid1.Rows[i].FindControl("hidisDepScore4") as HiddenField;
                        HiddenField hidisDepScore5 = this.Grid1.Rows[i].FindControl("hidisDepScore5") as HiddenField;
                        HiddenField hidisDepScore6 = this.Grid1.Rows[i].FindControl("hidisDepScore6") as HiddenField;

                        HiddenField hidMaxScore1 = this.Grid1.Rows[i].FindControl("hidMaxScore1") as HiddenField;
                        HiddenField hidMaxScore2 = this.Grid1.Rows[i].FindControl("hidMaxScore2") as HiddenField;
                        HiddenField hidMsg = this.Grid1.Rows[i].FindControl("hidMsg") as HiddenField;
                        // Keys are read by position: 0 is the contract number, 1 is the evaluated
                        // flag, 2 is the evaluator kind and 3 is the user type.
                        string foNo = this.Grid1.DataKeys[i][0].ToString();
                        string colorType = this.Grid1.DataKeys[i][1].ToString();
                        string evaluateType = this.Grid1.DataKeys[i][2].ToString();
                        string userType = this.Grid1.DataKeys[i][3].ToString();
                        // lblContractor is filled only when the SES data view has a record for
                        // this contract; otherwise the label keeps its markup value.
                        if (viewFcSesStatisticsList != null && viewFcSesStatisticsList.Count(p => p.FO_NO == foNo) > 0)
                        {
                            var viewFcSes = viewFcSesStatisticsList.FirstOrDefault(p => p.FO_NO == foNo);
                            if (viewFcSes != null)
                            {
                                lblContractor.Text = viewFcSes.Contractor;
                            }
                        }

                        // User type "1" evaluates as requisitioner. Only SES records requisitioned
                        // by the current account count, and the result goes into hidMaxScore1.
                        // Degree codes are single characters, so a descending string sort puts "3"
                        // before "2" before "1" and the worst violation is taken first.
                        if (userType == "1")
                        {
                            var FC_SES = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == foNo && p.Requisitioner == CurrUser.Account).OrderByDescending(t => t.ViolationDegree).FirstOrDefault();
                            // Sets the maximum score from the worst violation: degree "1" gives
                            // 4.5, "2" gives 4 and "3" gives 3.5, with a message naming the
                            // contract and SES number. No SES record, or any other degree, gives 5
                            // and an empty message.
                            switch (FC_SES?.ViolationDegree)
                            {
                                case "1":
                                    hidMaxScore1.Text = "4.5";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + FC_SES?.SES_No + "存在一般违章，";
                                    break;
                                case "2":
                                    hidMaxScore1.Text = "4";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + FC_SES?.SES_No + "存在严重违章，";
                                    break;
                                case "3":
                                    hidMaxScore1.Text = "3.5";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + FC_SES?.SES_No + "存在零容忍违章，";
                                    break;
                                default:
                                    hidMaxScore1.Text = "5";
                                    hidMsg.Text = "";
                                    break;
                            }
                        }
                        else
                        {
                            // Starts from the whole view. The role filter and ordering are added
                            // below and run as one query at FirstOrDefault.
                            IQueryable<FC_SESReportView> iQueryable = Funs.DB.FC_SESReportView.AsQueryable();
                            // Users whose RoleId is one of the three listed IDs see every SES of
                            // the contract that has a requisitioner. Anyone else sees only SES
                            // records where their account is the main coordinator, contract admin
                            // or user representative.
                            if (Funs.DB.Sys_User.Where(p => new string[] { "39e35a17-8fa2-447c-b1da-bf92bff36ad4", "b76dec7a-ba1c-46f1-8859-ece4b18252b1", "111eb3c5-a3b7-49de-a40b-e5bb3fd10944" }.Contains(p.RoleId) && p.UserId == this.CurrUser.UserId).ToList().Count > 0)
                            {
                                iQueryable = iQueryable.Where(p => p.FO_NO == foNo && p.Requisitioner != "" && p.Requisitioner != null).OrderByDescending(t => t.ViolationDegree);
                            }
                            else
                            {
                                iQueryable = iQueryable.Where(p => p.FO_NO == foNo && (p.MainCoordinatorUser == CurrUser.Account || p.ContractAdminUser == CurrUser.Account || p.UserRepresentativeUser == CurrUser.Account)).OrderByDescending(t => t.ViolationDegree);
                            }
                            var FC_SES = iQueryable.FirstOrDefault();
                            // Uses the same degree-to-maximum mapping as the requisitioner branch,
                            // but writes hidMaxScore2.
                            switch (FC_SES?.ViolationDegree)
                            {
                                case "1":
                                    hidMaxScore2.Text = "4.5";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + FC_SES?.SES_No + "存在一般违章，";
                                    break;
                                case "2":
                                    hidMaxScore2.Text = "4";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + FC_SES?.SES_No + "存在严重违章，";
                                    break;
                                case "3":
                                    hidMaxScore2.Text = "3.5";
                                    hidMsg.Text = "当前合同号:" + foNo + "下,SES:" + FC_SES?.SES_No + "存在零容忍违章，";
                                    break;
                                default:
                                    hidMaxScore2.Text = "5";
                                    hidMsg.Text = "";
                                    break;
                            }
                        }
                        // Rows whose data key 1 is "1" get the color1 class; the save handlers
                        // reject these same rows.
                        if (colorType == "1")
                        {
                            this.Grid1.Rows[i].RowCssClass = "color1";
                        }

                        // FindColumn returns the grid-level column. Setting Hidden on it below
                        // affects every row, not only row i.
                        var Score1 = this.Grid1.FindColumn("Score1");
                        var Score2 = this.Grid1.FindColumn("Score2");
                        var Score3 = this.Grid1.FindColumn("Score3");
                        var Score4 = this.Grid1.FindColumn("Score4");
                        var Score5 = this.Grid1.FindColumn("Score5");
                        var Score6 = this.Grid1.FindColumn("Score6");
                        // On department rows a score column applies only if the contract has a
                        // leader-view record of the matching user type: 5→Score1, 6→Score2,
                        // 2→Score3, 3→Score4, 7→Score5, 4→Score6. The flag goes into
                        // hidisDepScoreN as "1" or "0", and inapplicable cells get the ycl class.
                        // Example: user types 5 and 2 only give flags 1,0,1,0,0,0.
                        if (emailUserLeaderViewList.Count(p => p.FO_NO == foNo) > 0 && evaluateType == "Dep")
                        {
                            if (emailUserLeaderViewList.Count(p => p.FO_NO == foNo && p.UserType == 5) > 0)
                            {
                                hidisDepScore1.Text = "1";
                            }
                            else
                            {
                                hidisDepScore1.Text = "0";
                                this.Grid1.Rows[i].CellCssClasses[Score1.ColumnIndex] = "ycl";
                            }
                            if (emailUserLeaderViewList.Count(p => p.FO_NO == foNo && p.UserType == 6) > 0)
                            {
                                hidisDepScore2.Text = "1";
                            }
                            else
                            {
                                hidisDepScore2.Text = "0";
                                this.Grid1.Rows[i].CellCssClasses[Score2.ColumnIndex] = "ycl";
                            }
                            if (emailUserLeaderViewList.Count(p => p.FO_NO == foNo && p.UserType == 2) > 0)
                            {
                                hidisDepScore3.Text = "1";
                            }
                            else
                            {
                                hidisDepScore3.Text = "0";
                                this.Grid1.Rows[i].CellCssClasses[Score3.ColumnIndex] = "ycl";
                            }
                            if (emailUserLeaderViewList.Count(p => p.FO_NO == foNo && p.UserType == 3) > 0)
                            {
                                hidisDepScore4.Text = "1";
                            }
                            else
                            {
                                hidisDepScore4.Text = "0";
                                this.Grid1.Rows[i].CellCssClasses[Score4.ColumnIndex] = "ycl";
                            }
                            if (emailUserLeaderViewList.Count(p => p.FO_NO == foNo && p.UserType == 7) > 0)
                            {
                                hidisDepScore5.Text = "1";
                            }
                            else
                            {
                                hidisDepScore5.Text = "0";
                                this.Grid1.Rows[i].CellCssClasses[Score5.ColumnIndex] = "ycl";
                            }
                            if (emailUserLeaderViewList.Count(p => p.FO_NO == foNo && p.UserType == 4) > 0)
                            {
                                hidisDepScore6.Text = "1";
                            }
                            else
                            {
                                hidisDepScore6.Text = "0";
                                this.Grid1.Rows[i].CellCssClasses[Score6.ColumnIndex] = "ycl";
                            }
                        }
                        else
                        {
                            // Any row outside the department branch makes all six score columns
                            // visible for the whole grid.
                            Score1.Hidden = false;
                            Score2.Hidden = false;
                            Score3.Hidden = false;
                            Score4.Hidden = false;
                            Score5.Hidden = false;
                            Score6.Hidden = false;
                        }
                    }

                }
            }
            // Column 3 is a group of six sub-groups, each wrapping one score column. Only the
            // header texts, their alignment and the tooltips change with the role; the cells stay
            // the same.
            if (this.rdbUserType.SelectedValue == "1")
            {
                this.Grid1.Columns[3].HeaderText = "User(Requisitioner) 用户（请购人与相关工程师线下讨论后再进行评分）";
                ((GroupField)this.Grid1.Columns[3]).Columns[0].HeaderText = "工作准备";
                ((GroupField)this.Grid1.Columns[3]).Columns[1].HeaderText = "工作表现";
                ((GroupField)this.Grid1.Columns[3]).Columns[2].HeaderText = "EHSS管理";
                ((GroupField)this.Grid1.Columns[3]).Columns[3].HeaderText = "质量控制";
                ((GroupField)this.Grid1.Columns[3]).Columns[4].HeaderText = "时间管理";
                ((GroupField)this.Grid1.Columns[3]).Columns[5].HeaderText = "文档管理";

                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[0]).Columns[0].HeaderText = "Preparation";
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[1]).Columns[0].HeaderText = "Performance";
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[2]).Columns[0].HeaderText = "EHSS";
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[3]).Columns[0].HeaderText = "Quality Control";
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[4]).Columns[0].HeaderText = "Timeline Management";
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[5]).Columns[0].HeaderText = "Documentation";

                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[0]).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[1]).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[2]).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[3]).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[4]).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[5]).Columns[0].HeaderTextAlign = TextAlign.Center;

                // The chained assignments that follow copy the single rating-scale tooltip onto
                // all thirteen headers: the group, its six sub-groups and their six child columns.
                var column = this.Grid1.Columns[3];
                var c1 = ((GroupField)this.Grid1.Columns[3]).Columns[0];
                var c2 = ((GroupField)this.Grid1.Columns[3]).Columns[1];
                var c3 = ((GroupField)this.Grid1.Columns[3]).Columns[2];
                var c4 = ((GroupField)this.Grid1.Columns[3]).Columns[3];
                var c5 = ((GroupField)this.Grid1.Columns[3]).Columns[4];
                var c6 = ((GroupField)this.Grid1.Columns[3]).Columns[5];
                var child1 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[0]).Columns[0];
                var child2 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[1]).Columns[0];
                var child3 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[2]).Columns[0];
                var child4 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[3]).Columns[0];
                var child5 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[4]).Columns[0];
                var child6 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[5]).Columns[0];
                child5.HeaderToolTip = child6.HeaderToolTip = "10分 安全表现卓越   8分 安全表现较好无违章   6分 安全表现可接受有一般违章  4分 安全表现一般有严重违章   2分 安全表现差有零容忍违章   0分 安全表现非常差发生严重事故或违法行为";
                child4.HeaderToolTip = child5.HeaderToolTip;
                child3.HeaderToolTip = child4.HeaderToolTip;
                child2.HeaderToolTip = child3.HeaderToolTip;
                child1.HeaderToolTip = child2.HeaderToolTip;
                c6.HeaderToolTip = child1.HeaderToolTip;
                c5.HeaderToolTip = c6.HeaderToolTip;
                c4.HeaderToolTip = c5.HeaderToolTip;
                c3.HeaderToolTip = c4.HeaderToolTip;
                c2.HeaderToolTip = c3.HeaderToolTip;
                c1.HeaderToolTip = c2.HeaderToolTip;
                column.HeaderToolTip = c1.HeaderToolTip;
            }
            else
            {
                // Department labels for the same six sub-groups, with the same alignment.
                this.Grid1.Columns[3].HeaderText = "Functional Department 职能部门";
                ((GroupField)this.Grid1.Columns[3]).Columns[0].HeaderText = "安全监管";
                ((GroupField)this.Grid1.Columns[3]).Columns[1].HeaderText = "安保";
                ((GroupField)this.Grid1.Columns[3]).Columns[2].HeaderText = "主协调员";
                ((GroupField)this.Grid1.Columns[3]).Columns[3].HeaderText = "用户代表";
                ((GroupField)this.Grid1.Columns[3]).Columns[4].HeaderText = "SSR检查";
                ((GroupField)this.Grid1.Columns[3]).Columns[5].HeaderText = "合同管理";

                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[0]).Columns[0].HeaderText = "CTS/S";
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[1]).Columns[0].HeaderText = "CTS/C";
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[2]).Columns[0].HeaderText = "Main Coordinator";
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[3]).Columns[0].HeaderText = "User Representative";
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[4]).Columns[0].HeaderText = "CTE/D";
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[5]).Columns[0].HeaderText = "CTE/D";

                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[0]).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[1]).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[2]).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[3]).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[4]).Columns[0].HeaderTextAlign = TextAlign.Center;
                ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[5]).Columns[0].HeaderTextAlign = TextAlign.Center;

                // Copies the tooltip in the same way as the user branch, so all thirteen headers
                // show the rating scale.
                var column = this.Grid1.Columns[3];
                var c1 = ((GroupField)this.Grid1.Columns[3]).Columns[0];
                var c2 = ((GroupField)this.Grid1.Columns[3]).Columns[1];
                var c3 = ((GroupField)this.Grid1.Columns[3]).Columns[2];
                var c4 = ((GroupField)this.Grid1.Columns[3]).Columns[3];
                var c5 = ((GroupField)this.Grid1.Columns[3]).Columns[4];
                var c6 = ((GroupField)this.Grid1.Columns[3]).Columns[5];
                var child1 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[0]).Columns[0];
                var child2 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[1]).Columns[0];
                var child3 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[2]).Columns[0];
                var child4 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[3]).Columns[0];
                var child5 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[4]).Columns[0];
                var child6 = ((GroupField)((GroupField)this.Grid1.Columns[3]).Columns[5]).Columns[0];
                child5.HeaderToolTip = child6.HeaderToolTip = "10分 安全表现卓越   8分 安全表现较好无违章   6分 安全表现可接受有一般违章  4分 安全表现一般有严重违章   2分 安全表现差有零容忍违章   0分 安全表现非常差发生严重事故或违法行为";
                child4.HeaderToolTip = child5.HeaderToolTip;
                child3.HeaderToolTip = child4.HeaderToolTip;
                child2.HeaderToolTip = child3.HeaderToolTip;
                child1.HeaderToolTip = child2.HeaderToolTip;
                c6.HeaderToolTip = child1.HeaderToolTip;
                c5.HeaderToolTip = c6.HeaderToolTip;
                c4.HeaderToolTip = c5.HeaderToolTip;
                c3.HeaderToolTip = c4.HeaderToolTip;
                c2.HeaderToolTip = c3.HeaderToolTip;
                c1.HeaderToolTip = c2.HeaderToolTip;
                column.HeaderToolTip = c1.HeaderToolTip;
            }
        }
        #endregion

        #region 保存评价
        /// <summary>
        /// Per-row save. The command "pg" saves only the clicked row's changes, after the same
        /// already-evaluated and extreme-rating checks as the batch button.
        /// </summary>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            if (e.CommandName == "pg")
            {
                this.Window1.Hidden = true;
                try
                {
                    // GetModifiedData holds every changed row in the grid, not only the clicked
                    // one. Each entry's Values holds floats such as 4.5 for the edited star cells.
                    List<ScoreModified> gvform = JsonConvert.DeserializeObject<List<ScoreModified>>(this.Grid1.GetModifiedData().ToString());
                    if (gvform.Count > 0)
                    {
                        // If other rows were edited but not this one, the filtered list is empty.
                        // The checks below then pass, and SubmitScore runs with no items,
                        // rebinding and showing the success notice.
                        gvform = gvform.Where(p => p.Index == e.RowIndex)?.ToList();
                        var scoreEditDtos = new List<ScoreEditDto>();
                        foreach (var scoreModified in gvform)
                        {
                            // Department flags come from the hidden fields BindGrid set on this
                            // row. A missing control throws NullReferenceException, which the
                            // catch below reports.
                            HiddenField hidisDepScore1 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore1") as HiddenField;
                            HiddenField hidisDepScore2 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore2") as HiddenField;
                            HiddenField hidisDepScore3 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore3") as HiddenField;
                            HiddenField hidisDepScore4 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore4") as HiddenField;
                            HiddenField hidisDepScore5 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore5") as HiddenField;
                            HiddenField hidisDepScore6 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore6") as HiddenField;
                            var foNo = this.Grid1.DataKeys[scoreModified.Index][0].ToString();
                            var colorType = this.Grid1.DataKeys[scoreModified.Index][1].ToString();
                            var evaluateType = this.Grid1.DataKeys[scoreModified.Index][2].ToString();
                            // Each changed score goes from float to decimal through its string
                            // form, for example 4.5f → "4.5" → 4.5m. Cells missing from Values
                            // keep -0.01.
                            scoreEditDtos.Add(new ScoreEditDto()
                            {
                                Id = scoreModified.Id,
                                Index = scoreModified.Index,
                                Score1 = scoreModified.Values.ContainsKey("Score1") ? decimal.Parse(scoreModified.Values["Score1"].ToString()) : -0.01M,
                                Score2 = scoreModified.Values.ContainsKey("Score2") ? decimal.Parse(scoreModified.Values["Score2"].ToString()) : -0.01M,
                                Score3 = scoreModified.Values.ContainsKey("Score3") ? decimal.Parse(scoreModified.Values["Score3"].ToString()) : -0.01M,
                                Score4 = scoreModified.Values.ContainsKey("Score4") ? decimal.Parse(scoreModified.Values["Score4"].ToString()) : -0.01M,
                                Score5 = scoreModified.Values.ContainsKey("Score5") ? decimal.Parse(scoreModified.Values["Score5"].ToString()) : -0.01M,
                                Score6 = scoreModified.Values.ContainsKey("Score6") ? decimal.Parse(scoreModified.Values["Score6"].ToString()) : -0.01M,
                                EvaluateType = evaluateType,
                                DepExtend1 = hidisDepScore1.Text,
                                DepExtend2 = hidisDepScore2.Text,
                                DepExtend3 = hidisDepScore3.Text,
                                DepExtend4 = hidisDepScore4.Text,
                                DepExtend5 = hidisDepScore5.Text,
                                DepExtend6 = hidisDepScore6.Text,
                                Status = scoreModified.Status,
                                OriginalIndex = scoreModified.OriginalIndex
                            });
                        }
                        // Rows whose data key 1 is "1" count as already evaluated. If any are
                        // present, nothing is saved, the grid is rebound and the alert lists their
                        // Ids.
                        var scores = scoreEditDtos.Where(p => this.Grid1.DataKeys[p.Index][1].ToString() == "1").ToList();
                        if (scores.Count > 0)
                        {
                            BindGrid();
                            Alert.ShowInParent("You have already evaluated " + string.Join(",", scores.Select(p => p.Id).ToList()) + "!");
                            return;
                        }

                        // Any changed value of 0, 0.5, 1 or 5 stars asks for confirmation first.
                        // The float values widen to double for the comparison; all four are exact
                        // in binary, so a 0.5 edit matches. The OK button raises a custom event
                        // carrying "Confirm_OK_" plus the row index, so only this row is saved
                        // afterwards.
                        List<double> txValue = new List<double> { 0, 0.5, 1, 5 };
                        if (gvform.ConvertAll(p => p.Values).SelectMany(p => p.Values).ToList().Where(s => txValue.Contains(s)).Count() > 0)
                        {
                            PageContext.RegisterStartupScript(Confirm.GetShowReference("当前评价结果存在“零星”，“半星”，“一星”，“五星”，是否确认保存？", String.Empty,
                            MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK_" + e.RowIndex),
                            PageManager1.GetCustomEventReference("Confirm_Cancel")));
                        }
                        else
                        {
                            // No extreme rating among the changes, so the row is saved at once
                            // without a dialog.
                            SubmitScore(scoreEditDtos);
                        }
                    }
                    else
                    {
                        // Nothing was changed. The message says the row is already evaluated when
                        // data key 1 is "1", and otherwise asks the user to click the stars.
                        string rowIndex = this.Grid1.DataKeys[e.RowIndex][1].ToString();
                        string proTex = rowIndex == "1" ? "已评价，无法继续评价!" : "请点击星星评价!";
                        BindGrid();
                        Alert.ShowInParent(proTex);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from parsing, control lookup or the database is shown as an
                    // error notice with its message; the grid is not rebound on this path.
                    ShowNotify("'" + ex.Message + "'", MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Batch save. It follows the same steps as the row command, but over every changed row.
        /// The confirmation carries the plain "Confirm_OK" argument, so the custom event saves all
        /// of them.
        /// </summary>
        protected void BatchEvaluation_Click(object sender, EventArgs e)
        {
            this.Window1.Hidden = true;
            try
            {
                // Modified data across the whole grid; no row filter is applied here.
                List<ScoreModified> gvform = JsonConvert.DeserializeObject<List<ScoreModified>>(this.Grid1.GetModifiedData().ToString());
                if (gvform.Count > 0)
                {
                    var scoreEditDtos = new List<ScoreEditDto>();
                    foreach (var scoreModified in gvform)
                    {
                        HiddenField hidisDepScore1 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore1") as HiddenField;
                        HiddenField hidisDepScore2 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore2") as HiddenField;
                        HiddenField hidisDepScore3 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore3") as HiddenField;
                        HiddenField hidisDepScore4 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore4") as HiddenField;
                        HiddenField hidisDepScore5 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore5") as HiddenField;
                        HiddenField hidisDepScore6 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore6") as HiddenField;
                        var foNo = this.Grid1.DataKeys[scoreModified.Index][0].ToString();
                        var colorType = this.Grid1.DataKeys[scoreModified.Index][1].ToString();
                        var evaluateType = this.Grid1.DataKeys[scoreModified.Index][2].ToString();
                        scoreEditDtos.Add(new ScoreEditDto()
                        {
                            Id = scoreModified.Id,
                            Index = scoreModified.Index,
                            Score1 = scoreModified.Values.ContainsKey("Score1") ? decimal.Parse(scoreModified.Values["Score1"].ToString()) : -0.01M,
                            Score2 = scoreModified.Values.ContainsKey("Score2") ? decimal.Parse(scoreModified.Values["Score2"].ToString()) : -0.01M,
                            Score3 = scoreModified.Values.ContainsKey("Score3") ? decimal.Parse(scoreModified.Values["Score3"].ToString()) : -0.01M,
                            Score4 = scoreModified.Values.ContainsKey("Score4") ? decimal.Parse(scoreModified.Values["Score4"].ToString()) : -0.01M,
                            Score5 = scoreModified.Values.ContainsKey("Score5") ? decimal.Parse(scoreModified.Values["Score5"].ToString()) : -0.01M,
                            Score6 = scoreModified.Values.ContainsKey("Score6") ? decimal.Parse(scoreModified.Values["Score6"].ToString()) : -0.01M,
                            EvaluateType = evaluateType,
                            DepExtend1 = hidisDepScore1.Text,
                            DepExtend2 = hidisDepScore2.Text,
                            DepExtend3 = hidisDepScore3.Text,
                            DepExtend4 = hidisDepScore4.Text,
                            DepExtend5 = hidisDepScore5.Text,
                            DepExtend6 = hidisDepScore6.Text,
                            Status = scoreModified.Status,
                            OriginalIndex = scoreModified.OriginalIndex
                        });
                    }

                    // A single already-evaluated row among the changes blocks the whole batch;
                    // nothing is saved for the other rows either.
                    var scores = scoreEditDtos.Where(p => this.Grid1.DataKeys[p.Index][1].ToString() == "1").ToList();
                    if (scores.Count > 0)
                    {
                        BindGrid();
                        Alert.ShowInParent("You have already evaluated " + string.Join(",", scores.Select(p => p.Id).ToList()) + "!");
                        return;
                    }
                    // Checks values from all changed rows together, so one extreme rating anywhere
                    // asks for confirmation of the whole batch.
                    List<double> txValue = new List<double> { 0, 0.5, 1, 5 };
                    if (gvform.ConvertAll(p => p.Values).SelectMany(p => p.Values).ToList().Where(s => txValue.Contains(s)).Count() > 0)
                    {
                        PageContext.RegisterStartupScript(Confirm.GetShowReference("当前评价结果存在“零星”，“半星”，“一星”，“五星”，是否确认保存？", String.Empty,
                        MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"),
                        PageManager1.GetCustomEventReference("Confirm_Cancel")));
                    }
                    else
                    {
                        SubmitScore(scoreEditDtos);
                    }
                }
                else
                {
                    // No changed rows at all: rebinds the grid and asks the user to click the
                    // stars.
                    BindGrid();
                    Alert.ShowInParent("请点击星星评价!");
                }
            }
            catch (Exception ex)
            {
                ShowNotify("'" + ex.Message + "'", MessageBoxIcon.Error);
            }
        }
        #endregion
        /// <summary>
        /// Handles the confirmation's OK. "Confirm_OK_n" limits saving to row n; for example,
        /// "Confirm_OK_3" keeps only entries with Index 3, while plain "Confirm_OK" saves every
        /// changed row. Any other argument, including "Confirm_Cancel", does nothing.
        /// </summary>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            if (e.EventArgument.StartsWith("Confirm_OK"))
            {
                var scoreEditDtos = new List<ScoreEditDto>();
                // Reads the grid's modified data again on this postback instead of reusing the
                // list built by the click handler. The already-evaluated rejection happened before
                // the dialog was shown, and the DTOs are built the same way as there.
                List<ScoreModified> gvform = JsonConvert.DeserializeObject<List<ScoreModified>>(this.Grid1.GetModifiedData().ToString());
                if (gvform.Count > 0)
                {
                    if (e.EventArgument.StartsWith("Confirm_OK_"))
                    {
                        // The row index is the text after the prefix; a non-numeric suffix makes
                        // int.Parse throw.
                        int confirmRowIndex = int.Parse(e.EventArgument.Substring("Confirm_OK_".Length));
                        gvform = gvform.Where(p => p.Index == confirmRowIndex).ToList();
                    }
                    foreach (var scoreModified in gvform)
                    {
                        HiddenField hidisDepScore1 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore1") as HiddenField;
                        HiddenField hidisDepScore2 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore2") as HiddenField;
                        HiddenField hidisDepScore3 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore3") as HiddenField;
                        HiddenField hidisDepScore4 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore4") as HiddenField;
                        HiddenField hidisDepScore5 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore5") as HiddenField;
                        HiddenField hidisDepScore6 = this.Grid1.Rows[scoreModified.Index].FindControl("hidisDepScore6") as HiddenField;
                        var foNo = this.Grid1.DataKeys[scoreModified.Index][0].ToString();
                        var colorType = this.Grid1.DataKeys[scoreModified.Index][1].ToString();
                        var evaluateType = this.Grid1.DataKeys[scoreModified.Index][2].ToString();
                        scoreEditDtos.Add(new ScoreEditDto()
                        {
                            Id = scoreModified.Id,
                            Index = scoreModified.Index,
                            Score1 = scoreModified.Values.ContainsKey("Score1") ? decimal.Parse(scoreModified.Values["Score1"].ToString()) : -0.01M,
                            Score2 = scoreModified.Values.ContainsKey("Score2") ? decimal.Parse(scoreModified.Values["Score2"].ToString()) : -0.01M,
                            Score3 = scoreModified.Values.ContainsKey("Score3") ? decimal.Parse(scoreModified.Values["Score3"].ToString()) : -0.01M,
                            Score4 = scoreModified.Values.ContainsKey("Score4") ? decimal.Parse(scoreModified.Values["Score4"].ToString()) : -0.01M,
                            Score5 = scoreModified.Values.ContainsKey("Score5") ? decimal.Parse(scoreModified.Values["Score5"].ToString()) : -0.01M,
                            Score6 = scoreModified.Values.ContainsKey("Score6") ? decimal.Parse(scoreModified.Values["Score6"].ToString()) : -0.01M,
                            EvaluateType = evaluateType,
                            DepExtend1 = hidisDepScore1.Text,
                            DepExtend2 = hidisDepScore2.Text,
                            DepExtend3 = hidisDepScore3.Text,
                            DepExtend4 = hidisDepScore4.Text,
                            DepExtend5 = hidisDepScore5.Text,
                            DepExtend6 = hidisDepScore6.Text,
                            Status = scoreModified.Status,
                            OriginalIndex = scoreModified.OriginalIndex
                        });
                    }
                }
                // Runs even when nothing changed, in which case SubmitScore only commits, rebinds
                // and shows the success notice.
                SubmitScore(scoreEditDtos);
            }
        }

        /// <summary>
        /// 自动评价
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAutoEvaluation_OnClick(object sender, EventArgs e)
        {
            // Bulk auto evaluation for all users, not only the current one. It is allowed only for
            // the "gly" account and only from the 12th of the month onward. It writes zero-score
            // FC_Score rows and journal entries for every view record whose IsEvaluateType is not
            // 1, all dated the 12th.
            if (this.CurrUser.Account != "gly")
            {
                return;
            }
            using (SGGLDB db = Funs.DB)
            {
                // Raises the command timeout to 600 seconds for the many queries run in the loops
                // below.
                db.CommandTimeout = 600;
                // Year and month are kept as strings. Joined with "12" below, they form the date
                // text that Convert.ToDateTime parses in the current culture.
                var year = System.DateTime.Now.Year.ToString();
                var month = System.DateTime.Now.Month.ToString();
                // Before the 12th, nothing is written and a warning is shown instead.
                if (System.DateTime.Now.Day >= 12)
                {
                    // Every user's record with IsEvaluateType other than 1, not filtered by the
                    // current user.
                    var emailUserViewList = db.EmailUserView.Where(x => x.IsEvaluateType != 1).ToList();
                    if (emailUserViewList != null && emailUserViewList.Count > 0)
                    {
                        foreach (var itemUser in emailUserViewList)
                        {
                            var FC_Score = new FC_Score();
                            //获取合作伙伴分类
                            var fcSES = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(itemUser.FO_NO);
                            // Stays empty unless the SES data has a non-empty FOTypeId that
                            // resolves to an FO type; empty leads to the default Timely of 5
                            // below.
                            string contractorTypeName = string.Empty;
                            if (fcSES != null && fcSES.FOTypeId != null && fcSES.FOTypeId != "")
                            {
                                var foType = BLL.FOTypeService.GetFoTypeById(fcSES.FOTypeId);
                                if (foType != null)
                                {
                                    contractorTypeName = foType.FOType;
                                }
                            }
                            // Both views are read for the contract. Honesty always comes from
                            // HonestyTimelyView, while Timely comes from whichever view the
                            // contract type selects.
                            var FC_AHonestyTimelyByContractor = db.TAR_HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemUser.FO_NO);
                            var fC_HonestyTimelyByContractor = db.HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemUser.FO_NO);

                            FC_Score.Contract_No = itemUser.FO_NO;
                            // User auto rows score 0 in all six columns, the same value
                            // SubmitScore stores for an unchanged user cell.
                            FC_Score.Score1 = 0;
                            FC_Score.Score2 = 0;
                            FC_Score.Score3 = 0;
                            FC_Score.Score4 = 0;
                            FC_Score.Score5 = 0;
                            FC_Score.Score6 = 0;
                            FC_Score.UserId = itemUser.UserId;
                            FC_Score.UserName = itemUser.UserName;
                            // Dated the 12th of this month, so BindGrid's month filter finds these
                            // rows and the admin undo lists, which need a day before the 12th,
                            // skip them.
                            FC_Score.DateIn = Convert.ToDateTime(year + '-' + month + '-' + "12");
                            FC_Score.Role = "User";
                            FC_Score.Remark = "Auto";
                            // Honesty is copied only when the view has a non-null value; otherwise
                            // the column keeps its default.
                            if (fC_HonestyTimelyByContractor != null)
                            {
                                if (fC_HonestyTimelyByContractor.Honesty != null)
                                {
                                    FC_Score.Honesty = fC_HonestyTimelyByContractor.Honesty;
                                }

                            }
                            // Timely depends on the contractor type. Exactly "FC" after trimming
                            // uses HonestyTimelyView, any type containing "TAR" uses
                            // TAR_HonestyTimelyView, and every other type, including an empty one,
                            // gets 5. The "FC" test comes first, so only types other than "FC"
                            // reach the TAR test.
                            if (contractorTypeName.Trim() == "FC")
                            {
                                if (fC_HonestyTimelyByContractor != null)
                                {
                                    if (fC_HonestyTimelyByContractor.Timely != null)
                                    {
                                        FC_Score.Timely = fC_HonestyTimelyByContractor.Timely;
                                    }
                                }
                            }
                            else if (contractorTypeName.Trim().Contains("TAR"))
                            {
                                if (FC_AHonestyTimelyByContractor != null)
                                {
                                    if (FC_AHonestyTimelyByContractor.Timely != null)
                                    {
                                        FC_Score.Timely = FC_AHonestyTimelyByContractor.Timely;
                                    }
                                }
                            }
                            else
                            {
                                FC_Score.Timely = Convert.ToDecimal(5);
                            }

                            // Only queued here; the SubmitChanges after the loop writes the
                            // inserts.
                            db.FC_Score.InsertOnSubmit(FC_Score);

                            var overOneSesList = new List<Model.FC_SESReportView>();

                            // The view stores the requisitioner as an account name, so the user's
                            // account is looked up first.
                            var requisitionerAccount = db.Sys_User.Where(u => u.UserId == itemUser.UserId).Select(u => u.Account).FirstOrDefault();
                            // Every SES this user requisitioned on the contract gets one journal
                            // entry.
                            overOneSesList = db.FC_SESReportView.Where(p => p.FO_NO == itemUser.FO_NO && p.Requisitioner == requisitionerAccount).ToList();
                            if (overOneSesList.Count > 0)
                            {
                                List<Model.Score_JournalEvaluation> addRecords = new List<Model.Score_JournalEvaluation>();
                                foreach (var x in overOneSesList)
                                {
                                    Model.Score_JournalEvaluation evaluation = new Model.Score_JournalEvaluation();
                                    evaluation.SES_No = x.SES_No;
                                    evaluation.Contract_No = x.FO_NO;
                                    evaluation.Role = "User";
                                    evaluation.Remark = "Auto";
                                    evaluation.Evaluate_UserId = itemUser.UserId;
                                    evaluation.Evaluate_UserName = itemUser.UserName;
                                    evaluation.Evaluate_Time = Convert.ToDateTime(year + '-' + month + '-' + "12");
                                    addRecords.Add(evaluation);
                                }
                                db.Score_JournalEvaluation.InsertAllOnSubmit(addRecords);
                            }
                        }
                        // Commits all user rows and their journal entries in one call, before the
                        // department pass starts.
                        db.SubmitChanges();
                    }

                    // Leader-view records of all users with IsEvaluateType other than 1.
                    var emailUserLeaderViewList = db.EmailUserLeaderView.Where(x => x.IsEvaluateType != 1).ToList();
                    if (emailUserLeaderViewList != null && emailUserLeaderViewList.Count > 0)
                    {
                        // Distinct contract, name and user triples, so a leader holding several
                        // user types on one contract gets a single Dep row.
                        var emailDepLeaderList = emailUserLeaderViewList.Select(p => new { p.FO_NO, p.UserName, p.UserId }).Distinct().ToList();
                        foreach (var itemDep in emailDepLeaderList)
                        {
                            var FC_Score = new FC_Score();
                            //获取合作伙伴分类
                            var fcSES = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(itemDep.FO_NO);
                            string contractorTypeName = string.Empty;
                            if (fcSES != null && fcSES.FOTypeId != null && fcSES.FOTypeId != "")
                            {
                                var foType = BLL.FOTypeService.GetFoTypeById(fcSES.FOTypeId);
                                if (foType != null)
                                {
                                    contractorTypeName = foType.FOType;
                                }
                            }
                            var FC_AHonestyTimelyByContractor = db.TAR_HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemDep.FO_NO);
                            var fC_HonestyTimelyByContractor = db.HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemDep.FO_NO);
                            FC_Score.Contract_No = itemDep.FO_NO;
                            // A column applies if this user holds the matching user type on the
                            // contract, using the same mapping as BindGrid: 5,6,2,3,7,4 for Score1
                            // to Score6. It stores 0 when it applies and -0.01 when it does not.
                            // Example: holding only type 2 gives -0.01, -0.01, 0, -0.01, -0.01,
                            // -0.01.
                            FC_Score.Score1 = emailUserLeaderViewList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 5) > 0 ? 0 : (decimal)-0.01;
                            FC_Score.Score2 = emailUserLeaderViewList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 6) > 0 ? 0 : (decimal)-0.01;
                            FC_Score.Score3 = emailUserLeaderViewList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 2) > 0 ? 0 : (decimal)-0.01;
                            FC_Score.Score4 = emailUserLeaderViewList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 3) > 0 ? 0 : (decimal)-0.01;
                            FC_Score.Score5 = emailUserLeaderViewList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 7) > 0 ? 0 : (decimal)-0.01;
                            FC_Score.Score6 = emailUserLeaderViewList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 4) > 0 ? 0 : (decimal)-0.01;
                            FC_Score.UserId = itemDep.UserId;
                            FC_Score.UserName = itemDep.UserName;
                            FC_Score.DateIn = Convert.ToDateTime(year + '-' + month + '-' + "12");
                            FC_Score.Role = "Dep";
                            FC_Score.Remark = "Auto";
                            if (fC_HonestyTimelyByContractor != null)
                            {
                                if (fC_HonestyTimelyByContractor.Honesty != null)
                                {
                                    FC_Score.Honesty = fC_HonestyTimelyByContractor.Honesty;
                                }

                            }
                            if (contractorTypeName.Trim() == "FC")
                            {
                                if (fC_HonestyTimelyByContractor != null)
                                {
                                    if (fC_HonestyTimelyByContractor.Timely != null)
                                    {
                                        FC_Score.Timely = fC_HonestyTimelyByContractor.Timely;
                                    }
                                }
                            }
                            else if (contractorTypeName.Trim().Contains("TAR"))
                            {
                                if (FC_AHonestyTimelyByContractor != null)
                                {
                                    if (FC_AHonestyTimelyByContractor.Timely != null)
                                    {
                                        FC_Score.Timely = FC_AHonestyTimelyByContractor.Timely;
                                    }
                                }
                            }
                            else
                            {
                                FC_Score.Timely = Convert.ToDecimal(5);
                            }
                            // Queued like the user rows and written by the SubmitChanges after
                            // this loop.
                            db.FC_Score.InsertOnSubmit(FC_Score);

                            var overOneSesList = new List<Model.FC_SESReportView>();

                            // Applies the same role split as BindGrid. The three listed RoleIds
                            // cover every SES with a non-empty requisitioner; anyone else gets
                            // only the SES records where their account is coordinator, contract
                            // admin or user representative.
                            if (db.Sys_User.Where(p => new string[] { "39e35a17-8fa2-447c-b1da-bf92bff36ad4", "b76dec7a-ba1c-46f1-8859-ece4b18252b1", "111eb3c5-a3b7-49de-a40b-e5bb3fd10944" }.Contains(p.RoleId) && p.UserId == itemDep.UserId).ToList().Count > 0)
                            {
                                overOneSesList = db.FC_SESReportView.Where(p => p.FO_NO == itemDep.FO_NO && p.Requisitioner != "").ToList();
                            }
                            else
                            {
                                var depAccount = db.Sys_User.Where(u => u.UserId == itemDep.UserId).Select(u => u.Account).FirstOrDefault();
                                overOneSesList = db.FC_SESReportView.Where(p => p.FO_NO == itemDep.FO_NO && (p.MainCoordinatorUser == depAccount || p.ContractAdminUser == depAccount || p.UserRepresentativeUser == depAccount)).ToList();
                            }
                            // Journal entries carry Role "Dep" and the Auto remark, dated the 12th
                            // like the score row.
                            if (overOneSesList.Count > 0)
                            {
                                List<Model.Score_JournalEvaluation> addRecords = new List<Model.Score_JournalEvaluation>();
                                foreach (var x in overOneSesList)
                                {
                                    Model.Score_JournalEvaluation evaluation = new Model.Score_JournalEvaluation();
                                    evaluation.SES_No = x.SES_No;
                                    evaluation.Contract_No = x.FO_NO;
                                    evaluation.Role = "Dep";
                                    evaluation.Remark = "Auto";
                                    evaluation.Evaluate_UserId = itemDep.UserId;
                                    evaluation.Evaluate_UserName = itemDep.UserName;
                                    evaluation.Evaluate_Time = Convert.ToDateTime(year + '-' + month + '-' + "12");
                                    addRecords.Add(evaluation);
                                }
                                db.Score_JournalEvaluation.InsertAllOnSubmit(addRecords);
                            }
                        }
                        db.SubmitChanges();
                    }
                    // Shown after both passes, even when neither view returned records.
                    ShowNotify("Complete auto evaluation!", MessageBoxIcon.Success);
                }
                else
                {
                    ShowNotify("Auto evaluation can be made only after the 12th!", MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// 提交方法
        /// </summary>
        /// <param name="scoreEdits"></param>
        private void SubmitScore(List<ScoreEditDto> scoreEdits)
        {
            if (scoreEdits.Count > 0)
            {
                foreach (var item in scoreEdits)
                {
                    // Items without an Id are skipped silently.
                    if (!string.IsNullOrEmpty(item.Id))
                    {
                        // Uses the same contractor-type lookup and Timely rules as auto
                        // evaluation.
                        var FCSESRelatedData = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(item.Id);
                        //合作伙伴分类
                        string contractorTypeName = string.Empty;
                        if (FCSESRelatedData != null && FCSESRelatedData.FOTypeId != null && FCSESRelatedData.FOTypeId != "")
                        {
                            var foType = BLL.FOTypeService.GetFoTypeById(FCSESRelatedData.FOTypeId);
                            if (foType != null)
                            {
                                contractorTypeName = foType.FOType;
                            }
                        }

                        var FC_AHonestyTimelyByContractor = Funs.DB.TAR_HonestyTimelyView.FirstOrDefault(p => p.Contract_No == item.Id);
                        var fC_HonestyTimelyByContractor = Funs.DB.HonestyTimelyView.FirstOrDefault(p => p.Contract_No == item.Id);

                        if (item.EvaluateType == "User")
                        {
                            #region 用户评价
                            var FC_Score = new Model.FC_Score();
                            FC_Score.Contract_No = item.Id;
                            // Stores twice the star rating, for example 4.5 stars → 9. An
                            // unchanged cell (-0.01) or 0 stores 0. BindGrid halves the value
                            // again for display.
                            FC_Score.Score1 = item.Score1 > 0 ? (item.Score1 * 2) : 0;
                            FC_Score.Score2 = item.Score2 > 0 ? (item.Score2 * 2) : 0;
                            FC_Score.Score3 = item.Score3 > 0 ? (item.Score3 * 2) : 0;
                            FC_Score.Score4 = item.Score4 > 0 ? (item.Score4 * 2) : 0;
                            FC_Score.Score5 = item.Score5 > 0 ? (item.Score5 * 2) : 0;
                            FC_Score.Score6 = item.Score6 > 0 ? (item.Score6 * 2) : 0;
                            // The evaluator is the signed-in user, and DateIn is the current time,
                            // so the row falls into this month's filters. Role ends up as "User"
                            // because the later assignment replaces the role id, which is kept in
                            // RoleId.
                            FC_Score.UserId = CurrUser.UserId;
                            FC_Score.UserName = CurrUser.UserName;
                            FC_Score.Role = CurrUser.RoleId;
                            FC_Score.DateIn = DateTime.Now;
                            FC_Score.Role = "User";
                            FC_Score.RoleId = CurrUser.RoleId;

                            if (fC_HonestyTimelyByContractor != null)
                            {
                                if (fC_HonestyTimelyByContractor.Honesty != null)
                                {
                                    FC_Score.Honesty = fC_HonestyTimelyByContractor.Honesty;
                                }
                            }
                            if (contractorTypeName.Trim() == "FC")
                            {
                                if (fC_HonestyTimelyByContractor != null)
                                {
                                    if (fC_HonestyTimelyByContractor.Timely != null)
                                    {
                                        FC_Score.Timely = fC_HonestyTimelyByContractor.Timely;
                                    }
                                }
                            }
                            else if (contractorTypeName.Trim().Contains("TAR"))
                            {
                                if (FC_AHonestyTimelyByContractor != null)
                                {
                                    if (FC_AHonestyTimelyByContractor.Timely != null)
                                    {
                                        FC_Score.Timely = FC_AHonestyTimelyByContractor.Timely;
                                    }
                                }
                            }
                            else
                            {
                                FC_Score.Timely = Convert.ToDecimal(5);
                            }
                            // Queued; written by a later SubmitChanges call.
                            Funs.DB.FC_Score.InsertOnSubmit(FC_Score);
                            var overOneSesList = new List<Model.FC_SESReportView>();
                            // Every SES requisitioned by the current account on this contract gets
                            // one journal entry.
                            overOneSesList = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == item.Id && p.Requisitioner == CurrUser.Account).ToList();
                            if (overOneSesList.Count > 0)
                            {
                                List<Model.Score_JournalEvaluation> addRecords = new List<Model.Score_JournalEvaluation>();
                                foreach (var x in overOneSesList)
                                {
                                    Model.Score_JournalEvaluation evaluation = new Model.Score_JournalEvaluation();
                                    evaluation.SES_No = x.SES_No;
                                    evaluation.Contract_No = x.FO_NO;
                                    evaluation.Role = "User";
                                    evaluation.Evaluate_UserId = CurrUser.UserId;
                                    evaluation.Evaluate_UserName = CurrUser.UserName;
                                    evaluation.Evaluate_Time = DateTime.Now;
                                    addRecords.Add(evaluation);
                                }
                                Funs.DB.Score_JournalEvaluation.InsertAllOnSubmit(addRecords);

                                // For each SES record that carries a violation degree, the first
                                // EMC_Punishment record tied to that SES gets IsUserEvaluated set.
                                // A SubmitChanges follows each one.
                                var sesSes = overOneSesList.Where(x => x.ViolationDegree != null);
                                if (sesSes.Count() > 0)
                                {
                                    foreach (var p in sesSes)
                                    {
                                        var stu2 = Funs.DB.EMC_Punishment.FirstOrDefault(x => x.FO_NO == p.FO_NO && x.ViolationRelatedSes == p.SES_No);
                                        if (stu2 != null)
                                        {
                                            stu2.IsUserEvaluated = true;
                                            Funs.DB.SubmitChanges();
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                        // Checked independently of the user branch; a row carries only one
                        // evaluator kind, so at most one of the two paths runs.
                        if (item.EvaluateType == "Dep")
                        {
                            #region 职能部门评价
                            var FC_Score = new Model.FC_Score();
                            FC_Score.Contract_No = item.Id;
                            // Department path. Applicable columns (flag "1") store the star value
                            // without scaling, with 0 for unchanged or zero cells. Inapplicable
                            // columns store -0.01 whatever was entered. Example: flags 1 and 0
                            // with entries 3.5 and 4 store 3.5 and -0.01.
                            if (item.DepExtend1 == "1")
                            {
                                FC_Score.Score1 = item.Score1 > 0 ? item.Score1 : 0;
                            }
                            else
                            {
                                FC_Score.Score1 = (decimal)-0.01;
                            }
                            if (item.DepExtend2 == "1")
                            {
                                FC_Score.Score2 = item.Score2 > 0 ? item.Score2 : 0;
                            }
                            else
                            {
                                FC_Score.Score2 = (decimal)-0.01;
                            }
                            if (item.DepExtend3 == "1")
                            {
                                FC_Score.Score3 = item.Score3 > 0 ? item.Score3 : 0;
                            }
                            else
                            {
                                FC_Score.Score3 = (decimal)-0.01;
                            }
                            if (item.DepExtend4 == "1")
                            {
                                FC_Score.Score4 = item.Score4 > 0 ? item.Score4 : 0;
                            }
                            else
                            {
                                FC_Score.Score4 = (decimal)-0.01;
                            }
                            if (item.DepExtend5 == "1")
                            {
                                FC_Score.Score5 = item.Score5 > 0 ? item.Score5 : 0;
                            }
                            else
                            {
                                FC_Score.Score5 = (decimal)-0.01;
                            }
                            if (item.DepExtend6 == "1")
                            {
                                FC_Score.Score6 = item.Score6 > 0 ? item.Score6 : 0;
                            }
                            else
                            {
                                FC_Score.Score6 = (decimal)-0.01;
                            }
                            // Same evaluator fields as the user path; Role ends up as "Dep" and
                            // RoleId keeps the user's role id.
                            FC_Score.UserId = CurrUser.UserId;
                            FC_Score.UserName = CurrUser.UserName;
                            FC_Score.Role = CurrUser.RoleId;
                            FC_Score.DateIn = DateTime.Now;
                            FC_Score.Role = "Dep";
                            FC_Score.RoleId = CurrUser.RoleId;
                            if (fC_HonestyTimelyByContractor != null)
                            {
                                if (fC_HonestyTimelyByContractor.Honesty != null)
                                {
                                    FC_Score.Honesty = fC_HonestyTimelyByContractor.Honesty;
                                }

                            }
                            if (contractorTypeName.Trim() == "FC")
                            {
                                if (fC_HonestyTimelyByContractor != null)
                                {
                                    if (fC_HonestyTimelyByContractor.Timely != null)
                                    {
                                        FC_Score.Timely = fC_HonestyTimelyByContractor.Timely;
                                    }
                                }
                            }
                            else if (contractorTypeName.Trim().Contains("TAR"))
                            {
                                if (FC_AHonestyTimelyByContractor != null)
                                {
                                    if (FC_AHonestyTimelyByContractor.Timely != null)
                                    {
                                        FC_Score.Timely = FC_AHonestyTimelyByContractor.Timely;
                                    }
                                }
                            }
                            else
                            {
                                FC_Score.Timely = Convert.ToDecimal(5);
                            }
                            Funs.DB.FC_Score.InsertOnSubmit(FC_Score);
                            var overOneSesList = new List<Model.FC_SESReportView>();
                            // Uses the same role split as BindGrid to decide which SES records
                            // receive a Dep journal entry.
                            if (Funs.DB.Sys_User.Where(p => new string[] { "39e35a17-8fa2-447c-b1da-bf92bff36ad4", "b76dec7a-ba1c-46f1-8859-ece4b18252b1", "111eb3c5-a3b7-49de-a40b-e5bb3fd10944" }.Contains(p.RoleId) && p.UserId == CurrUser.UserId).ToList().Count > 0)
                            {
                                overOneSesList = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == item.Id && p.Requisitioner != "").ToList();
                            }
                            else
                            {
                                overOneSesList = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == item.Id && (p.MainCoordinatorUser == CurrUser.Account || p.ContractAdminUser == CurrUser.Account || p.UserRepresentativeUser == CurrUser.Account)).ToList();
                            }
                            if (overOneSesList.Count > 0)
                            {
                                List<Model.Score_JournalEvaluation> addRecords = new List<Model.Score_JournalEvaluation>();
                                foreach (var x in overOneSesList)
                                {
                                    Model.Score_JournalEvaluation evaluation = new Model.Score_JournalEvaluation();
                                    evaluation.SES_No = x.SES_No;
                                    evaluation.Contract_No = x.FO_NO;
                                    evaluation.Role = "Dep";
                                    evaluation.Evaluate_UserId = CurrUser.UserId;
                                    evaluation.Evaluate_UserName = CurrUser.UserName;
                                    evaluation.Evaluate_Time = DateTime.Now;
                                    addRecords.Add(evaluation);
                                }
                                Funs.DB.Score_JournalEvaluation.InsertAllOnSubmit(addRecords);

                                // Marks punishments in the same way as the user path, but sets
                                // IsDepEvaluated.
                                var sesSes = overOneSesList.Where(x => x.ViolationDegree != null);
                                if (sesSes.Count() > 0)
                                {
                                    foreach (var p in sesSes)
                                    {
                                        var stu2 = Funs.DB.EMC_Punishment.FirstOrDefault(x => x.FO_NO == p.FO_NO && x.ViolationRelatedSes == p.SES_No);
                                        if (stu2 != null)
                                        {
                                            stu2.IsDepEvaluated = true;
                                            Funs.DB.SubmitChanges();
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                }
            }
            // Commits whatever is still pending, including when the list was empty. The rebind
            // then shows the newly saved scores.
            Funs.DB.SubmitChanges();
            BindGrid();
            ShowNotify("Evaluated successfully!<br/> 谢谢您的参与!", MessageBoxIcon.Success);
        }

        /// <summary>
        /// Fills Grid2 with the contract's SES records that are neither blocked nor deleted,
        /// meaning null or empty Blocked and Deleted. For user type "1" it shows those
        /// requisitioned by the current account. Otherwise it applies the RoleId list, or the
        /// coordinator, contract admin and user representative columns, as BindGrid does.
        /// </summary>
        private void BindGrid2(string FoNo, string UserType)
        {
            var emailDepList = new List<Model.FC_SESReportView>();
            if (UserType != "1")
            {
                if (Funs.DB.Sys_User.Where(p => new string[] { "39e35a17-8fa2-447c-b1da-bf92bff36ad4", "b76dec7a-ba1c-46f1-8859-ece4b18252b1", "111eb3c5-a3b7-49de-a40b-e5bb3fd10944" }.Contains(p.RoleId) && p.UserId == CurrUser.UserId).ToList().Count > 0)
                {
                    emailDepList = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == FoNo && p.Requisitioner != "" && p.Requisitioner != null && (p.Blocked == null || p.Blocked == "") && (p.Deleted == null || p.Deleted == "")).ToList();
                }
                else
                {
                    emailDepList = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == FoNo && (p.MainCoordinatorUser == CurrUser.Account || p.ContractAdminUser == CurrUser.Account || p.UserRepresentativeUser == CurrUser.Account) && (p.Blocked == null || p.Blocked == "") && (p.Deleted == null || p.Deleted == "")).ToList();
                }
            }
            else
            {
                emailDepList = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == FoNo && p.Requisitioner == CurrUser.Account && (p.Blocked == null || p.Blocked == "") && (p.Deleted == null || p.Deleted == "")).ToList();
            }
            // Records with a higher displayed violation degree sort first; Grid2_RowDataBound
            // paints any with a degree in color2.
            this.Grid2.DataSource = emailDepList.OrderByDescending(x => x.ShowViolationDegree);
            this.Grid2.DataBind();
        }
        protected void Window1_Close(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 查看SES记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LinkFoNo_Click(object sender, EventArgs e)
        {
            // The link's text is used as the contract number and its CommandName as the user type.
            var linkFoNo = (System.Web.UI.WebControls.LinkButton)sender;
            // hdFo holds the contract whose SES records Grid2 currently lists.
            this.hdFo.Text = linkFoNo.Text;
            BindGrid2(linkFoNo.Text, linkFoNo.CommandName);
        }
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // Does the same as the link handler, taking the contract number and user type from
            // data keys 0 and 3.
            string foNo = this.Grid1.DataKeys[e.RowIndex][0].ToString();
            string userType = this.Grid1.DataKeys[e.RowIndex][3].ToString();
            this.hdFo.Text = foNo;
            BindGrid2(foNo, userType);
        }

        protected void rdbUserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching role rebuilds the rows from the other view and relabels the headers.
            BindGrid();
        }

        protected void Grid2_RowDataBound(object sender, GridRowEventArgs e)
        {
            // Rows with a non-empty ShowViolationDegree get the color2 class.
            if (!String.IsNullOrEmpty((e.DataItem as FC_SESReportView).ShowViolationDegree))
            {
                e.RowCssClass = "color2";
            }

        }

        /// <summary>
        /// Turns a violation degree code into its label: "1" general, "2" serious, "3"
        /// zero-tolerance, the same terms used in BindGrid's messages. Null or any other value
        /// gives an empty string.
        /// </summary>
        protected string ConvertViolationDegree(object violationDegree)
        {
            string resutl = string.Empty;
            if (violationDegree != null)
            {
                if (violationDegree.ToString() == "1")
                {
                    resutl = "一般违章";
                }
                else if (violationDegree.ToString() == "2")
                {
                    resutl = "严重违章";
                }
                else if (violationDegree.ToString() == "3")
                {
                    resutl = "零容忍违章";
                }
            }
            return resutl;
        }
    }
}
