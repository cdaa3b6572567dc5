/*
 * Shows the current user the contracts they may rate this month and stores each six-part star
 * rating as an FC_Score row, plus one Score_JournalEvaluation row per linked SES record. Page_Load
 * picks a mode in rdbUserType: "1" lists EmailUserView rows, rated as "User", and "2" lists
 * EmailUserLeaderView rows, rated as "Dep". BindGrid then fills Grid1 for that mode, merges in
 * this month's saved scores and hides the Dep columns the user has no type for. A save goes
 * through btnSave_Click, optionally a confirm box answered in PageManager1_CustomEvent, and ends
 * in SubmitScore, which rereads the comma-separated hidSaveValue. The account "gly" also gets an
 * undo of one user's monthly rating for one contract, and an automatic run that from the 12th
 * writes zero ratings dated the 12th for rows whose IsEvaluateType is not 1.
 */
using BLL;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Data.SqlClient;


namespace FineUIPro.Web.Evaluation
{
    public partial class Evaluation : PageBase
    {
        /// <summary>
        /// Runs its setup only on the first request; postbacks rely on control state and the event
        /// handlers rebuild the grid. rdbUserType must be set before BindGrid runs, because
        /// BindGrid reads its SelectedValue to choose the view and the headers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only the account "gly" gets the undo and auto evaluation controls unhidden and
                // the user list filled; for other accounts these controls keep the state the
                // markup gives them.
                if (CurrUser.Account == "gly")
                {
                    this.btnAutoEvaluation.Hidden = false;
                    this.drpUser.Hidden = false;
                    this.drpContractNo.Hidden = false;
                    this.btnUndo.Hidden = false;
                    // Lists each user with at least one FC_Score row dated on days 1 to 11 of the
                    // current month, sorted by name. The LEFT JOIN keeps a score whose UserId has
                    // no Sys_User row, with a null name. Rows written by btnAutoEvaluation_OnClick
                    // are dated the 12th, so an automatic rating alone never puts a user in this
                    // list.
                    string sql = @"SELECT t.UserId,u.UserName FROM
                                           (SELECT UserId FROM dbo.FC_Score
                                            WHERE YEAR(DateIn)=YEAR(GETDATE()) AND MONTH(DateIn)=MONTH(GETDATE()) AND DAY(DateIn)<12
                                            GROUP BY UserId) t
                                            LEFT JOIN dbo.Sys_User u ON u.UserId = t.UserId
                                            ORDER BY u.UserName";
                    DataTable dt = SQLHelper.GetDataTableRunText(sql, null);
                    // UserName is shown and UserId is posted back, which
                    // drpUser_OnSelectedIndexChanged and btnUndo_OnClick then match against
                    // FC_Score.UserId and Score_JournalEvaluation.Evaluate_UserId.
                    this.drpUser.DataTextField = "UserName";
                    this.drpUser.DataValueField = "UserId";
                    this.drpUser.DataSource = dt;
                    this.drpUser.DataBind();
                    // Adds the please-select entry; the handlers below compare against the value
                    // "null" to detect that nothing is chosen.
                    Funs.FineUIPleaseSelect(this.drpUser);
                }

                // Both views are filtered on the trimmed UserId of the current user; a non-empty
                // list means the user has something to rate in that role this month.
                List<EmailUserView> emailUser = Funs.DB.EmailUserView.Where(p => p.UserId == CurrUser.UserId.Trim()).ToList();
                List<EmailUserLeaderView> emailUserLeader = Funs.DB.EmailUserLeaderView.Where(p => p.UserId == CurrUser.UserId.Trim()).ToList();
                // With rows in both views the radio list is shown and starts at "1". With only
                // leader rows it is hidden and fixed at "2". Otherwise, including a user in
                // neither view, it is hidden at "1", and BindGrid then finds no rows to add.
                if (emailUser.Count() > 0 && emailUserLeader.Count() > 0)
                {
                    this.rdbUserType.Hidden = false;
                    this.rdbUserType.SelectedValue = "1";
                }
                else
                {
                    this.rdbUserType.Hidden = true;
                    if (emailUserLeader.Count() > 0)
                    {
                        this.rdbUserType.SelectedValue = "2";
                    }
                    else
                    {
                        this.rdbUserType.SelectedValue = "1";
                    }
                }
                // The first bind happens only after the mode is decided, so the first page already
                // shows the right rows and headers.
                BindGrid();
            }
        }

        /// <summary>
        /// Loads the contracts the chosen user scored on days 1 to 11 of this month, the same
        /// window drpUser uses, so drpContractNo offers only contracts with a manual rating to
        /// undo.
        /// </summary>
        protected void drpUser_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // The value "null" means no user is chosen; drpContractNo then keeps whatever items it
            // had.
            if (this.drpUser.SelectedValue != "null")
            {
                string sqlText = @"SELECT DISTINCT Contract_No FROM dbo.FC_Score
                                  WHERE YEAR(DateIn)=YEAR(GETDATE()) AND MONTH(DateIn)=MONTH(GETDATE()) AND DAY(DateIn)<12
                                  AND UserId=@UserId";
                // The user id is sent as a SQL parameter rather than joined into the text.
                SqlParameter[] parameter = new List<SqlParameter>()
                {
                    new SqlParameter("@UserId", this.drpUser.SelectedValue)
                }.ToArray();
                DataTable dt = SQLHelper.GetDataTableRunText(sqlText, parameter);
                // Text and value are both Contract_No, so SelectedText and SelectedValue of
                // drpContractNo hold the same string; btnUndo_OnClick uses one for each table and
                // still matches the same contract.
                this.drpContractNo.DataTextField = "Contract_No";
                this.drpContractNo.DataValueField = "Contract_No";
                this.drpContractNo.DataSource = dt;
                this.drpContractNo.DataBind();
                Funs.FineUIPleaseSelect(this.drpContractNo);
            }
        }

        /// <summary>
        /// Deletes, for the user in drpUser and the contract in drpContractNo, all journal rows
        /// from this calendar month and all FC_Score rows dated this month, on any day and in both
        /// roles, manual and automatic alike.
        /// </summary>
        protected void btnUndo_OnClick(object sender, EventArgs e)
        {
            // Repeats the account check from Page_Load, so the handler does nothing for any other
            // account even if the button is reached.
            if (CurrUser.Account != "gly")
            {
                return;
            }
            // With no contract chosen nothing is deleted and no message appears.
            if (this.drpContractNo.SelectedValue != "null")
            {
                // Journal rows are matched on Evaluate_UserId and Evaluate_Time, score rows on
                // UserId and DateIn. Year and month come from the server clock, so an undo made in
                // the next month no longer finds the previous month's rows.
                var scoreLists = Funs.DB.Score_JournalEvaluation.Where(x => x.Contract_No == this.drpContractNo.SelectedText && x.Evaluate_UserId == this.drpUser.SelectedValue && x.Evaluate_Time.Value.Year == DateTime.Now.Year
                                                                                         && x.Evaluate_Time.Value.Month == DateTime.Now.Month);
                // Without this delete the user would stay blocked, because SubmitScore refuses a
                // second rating for the same contract, role and month.
                var fcscoreLists = Funs.DB.FC_Score.Where(x => x.Contract_No == this.drpContractNo.SelectedValue && x.UserId == this.drpUser.SelectedValue && x.DateIn.Value.Year == DateTime.Now.Year
                                                                                             && x.DateIn.Value.Month == DateTime.Now.Month);
                Funs.DB.Score_JournalEvaluation.DeleteAllOnSubmit(scoreLists);
                Funs.DB.FC_Score.DeleteAllOnSubmit(fcscoreLists);
                Funs.DB.SubmitChanges();
                // The message is shown whether or not any rows matched.
                Alert.ShowInParent("Contract:" + this.drpContractNo.SelectedText + " Already Undo Evaluation! ");
            }
        }

        /// <summary>
        /// 当前月可评分的单位
        /// </summary>
        private void BindGrid()
        {
            // 当前月份具有可评分资格的EMail
            List<EmailEvaluationModel> emailList = new List<EmailEvaluationModel>();
            // emailUserLeader is kept for the whole method because the visibility loop below reads
            // it. In mode "1" it stays empty, which sends every row to the branch that shows all
            // six score cells.
            List<EmailUserView> emailUser = new List<EmailUserView>();
            List<EmailUserLeaderView> emailUserLeader = new List<EmailUserLeaderView>();
            // Mode "1" adds one grid row per EmailUserView row of the current user, tagged "User";
            // a contract listed in several view rows appears several times.
            if (this.rdbUserType.SelectedValue == "1")
            {
                emailUser = Funs.DB.EmailUserView.Where(p => p.UserId == CurrUser.UserId.Trim()).ToList();
                if (emailUser.Count > 0)
                {
                    foreach (var item in emailUser)
                    {
                        EmailEvaluationModel newModel = new EmailEvaluationModel();
                        // Calling .Value on ConGuid, DateYear or DateMonth throws
                        // InvalidOperationException when the view returns null there, and the
                        // exception leaves BindGrid.
                        newModel.ConGuid = item.ConGuid.Value;
                        newModel.UserId = item.UserId;
                        newModel.UserName = item.UserName;
                        newModel.FO_NO = item.FO_NO;
                        newModel.Discipline = item.Discipline;
                        newModel.Email = item.Email;
                        newModel.UserType = item.UserType;
                        newModel.DateYear = item.DateYear.Value;
                        newModel.DateMonth = item.DateMonth.Value;
                        newModel.EmailType = item.EmailType;
                        newModel.EmailName = item.EmailName;
                        newModel.IsEvaluateType = item.IsEvaluateType;
                        newModel.IsEvaluateName = item.IsEvaluateName;
                        newModel.EvaluateType = "User";
                        emailList.Add(newModel);
                    }
                }
            }
            // Mode "2" reduces the leader rows to one grid row per FO_NO, because one person may
            // hold several user types on the same contract. The first row found for each contract
            // supplies the shown fields, and the row is tagged "Dep".
            if (this.rdbUserType.SelectedValue == "2")
            {
                emailUserLeader = Funs.DB.EmailUserLeaderView.Where(p => p.UserId == CurrUser.UserId.Trim()).ToList();
                if (emailUserLeader.Count > 0)
                {
                    var queryGroup = from p in emailUserLeader
                                     group p by p.FO_NO
                                     into g
                                     select new { g.Key };
                    queryGroup.ToList().ForEach(item =>
                    {
                        // leader always has a value here, since each key was taken from
                        // emailUserLeader itself.
                        var leader = emailUserLeader.FirstOrDefault(p => p.FO_NO == item.Key);
                        if (leader != null)
                        {
                            EmailEvaluationModel newModel = new EmailEvaluationModel();
                            newModel.ConGuid = leader.ConGuid.Value;
                            newModel.UserId = leader.UserId;
                            newModel.UserName = leader.UserName;
                            newModel.FO_NO = leader.FO_NO;
                            newModel.Discipline = leader.Discipline;
                            newModel.Email = leader.Email;
                            newModel.UserType = leader.UserType;
                            newModel.DateYear = leader.DateYear.Value;
                            newModel.DateMonth = leader.DateMonth.Value;
                            newModel.EmailType = leader.EmailType;
                            newModel.EmailName = leader.EmailName;
                            newModel.IsEvaluateType = leader.IsEvaluateType;
                            newModel.IsEvaluateName = leader.IsEvaluateName;
                            newModel.EvaluateType = "Dep";
                            emailList.Add(newModel);
                        }
                    });
                }
            }
            // When the list is empty nothing below runs: Grid1 is not rebound and hidXingNum keeps
            // its old text. The header texts at the end are still set.
            if (emailList.Count > 0)
            {
                // foList is a deferred projection. Each query that uses it with Contains becomes
                // an IN list of the shown contract numbers.
                var foList = emailList.Select(p => p.FO_NO);
                // 已经存在的评分记录
                var fcScoreList = Funs.DB.FC_Score.Where(p => foList.Contains(p.Contract_No) && p.DateIn.Value.Year == DateTime.Now.Year
                                                                && p.DateIn.Value.Month == DateTime.Now.Month && p.UserId == CurrUser.UserId.Trim()).ToList();
                // fcScoreList holds the current user's FC_Score rows for these contracts dated
                // this month. Each grid row copies the six scores from the first row whose Role
                // equals its EvaluateType and whose Contract_No equals its FO_NO; with no match
                // its scores stay null. Because the query filters on the current user, a Dep row
                // shows only what this user saved, not other leaders' ratings.
                emailList.ForEach(p =>
                {
                    if (fcScoreList != null && fcScoreList.Count > 0)
                    {
                        if (p.EvaluateType == "User")
                        {
                            var fcScoreModel = fcScoreList.FirstOrDefault(x => x.Role == "User" && x.Contract_No == p.FO_NO);
                            if (fcScoreModel != null)
                            {
                                // User scores come back as stored, that is twice the star value:
                                // 3.5 stars sent by the page was saved as 7 and shows as 7.
                                p.Score1 = fcScoreModel.Score1;
                                p.Score2 = fcScoreModel.Score2;
                                p.Score3 = fcScoreModel.Score3;
                                p.Score4 = fcScoreModel.Score4;
                                p.Score5 = fcScoreModel.Score5;
                                p.Score6 = fcScoreModel.Score6;
                            }
                        }
                        else
                        {
                            var fcScoreModel = fcScoreList.FirstOrDefault(x => x.Role == "Dep" && x.Contract_No == p.FO_NO);
                            if (fcScoreModel != null)
                            {
                                // Dep scores come back as stored; a column saved as hidden holds
                                // -0.01.
                                p.Score1 = fcScoreModel.Score1;
                                p.Score2 = fcScoreModel.Score2;
                                p.Score3 = fcScoreModel.Score3;
                                p.Score4 = fcScoreModel.Score4;
                                p.Score5 = fcScoreModel.Score5;
                                p.Score6 = fcScoreModel.Score6;
                            }
                        }
                    }
                });
                this.hidXingNum.Text = emailList.Count.ToString();//需要评价的总数
                // Rows are bound in FO_NO order. btnSave_Click and PageManager1_CustomEvent look
                // their row up as Grid1.Rows[index], so indexes refer to this order.
                this.Grid1.DataSource = emailList.OrderBy(x => x.FO_NO).ToList();
                this.Grid1.DataBind();
                if (this.Grid1.Rows.Count > 0)
                {
                    // Contractor names come from View_FC_SESRelatedData, loaded once for all
                    // listed contracts rather than once per row.
                    var votingRecord = Funs.DB.View_FC_SESRelatedData.Where(p => foList.Contains(p.FO_NO)).ToList();
                    for (int i = 0; i < this.Grid1.Rows.Count; i++)
                    {
                        System.Web.UI.WebControls.Label lblContractor = this.Grid1.Rows[i].FindControl("lblContractor") as System.Web.UI.WebControls.Label;
                        HiddenField hidisDepScore1 = this.Grid1.Rows[i].FindControl("hidisDepScore1") as HiddenField;
                        HiddenField hidisDepScore2 = this.Grid1.Rows[i].FindControl("hidisDepScore2") as HiddenField;
                        HiddenField hidisDepScore3 = this.Grid1.Rows[i].FindControl("hidisDepScore3") as HiddenField;
                        HiddenField hidisDepScore4 = this.Grid1.Rows[i].FindControl("hidisDepScore4") as HiddenField;
                        HiddenField hidisDepScore5 = this.Grid1.Rows[i].FindControl("hidisDepScore5") as HiddenField;
                        HiddenField hidisDepScore6 = this.Grid1.Rows[i].FindControl("hidisDepScore6") as HiddenField;
                        HiddenField hidFoNo = this.Grid1.Rows[i].FindControl("hidFoNo") as HiddenField;
                        HiddenField hidIsEvaluateType = this.Grid1.Rows[i].FindControl("hidIsEvaluateType") as HiddenField;
                        HiddenField hidEvaluateType = this.Grid1.Rows[i].FindControl("hidEvaluateType") as HiddenField;
                        // ToList never yields null, so this test always passes. A contract with no
                        // related row keeps its label as it was bound.
                        if (votingRecord != null)
                        {
                            if (votingRecord.Count(p => p.FO_NO == hidFoNo.Text) > 0)
                            {
                                var VotingModel = votingRecord.FirstOrDefault(p => p.FO_NO == hidFoNo.Text);
                                if (VotingModel != null)
                                {
                                    lblContractor.Text = VotingModel.Contractor;
                                }
                            }
                        }
                        // Rows whose IsEvaluateType is 1 get the color1 class.
                        // btnAutoEvaluation_OnClick skips rows with that same flag.
                        if (hidIsEvaluateType.Text == "1")
                        {
                            this.Grid1.Rows[i].RowCssClass = "color1";
                        }
                        // The six score cells are found by id. The branch below shows or hides
                        // them and sets the matching hidisDepScore flags, which a later save reads
                        // back.
                        System.Web.UI.HtmlControls.HtmlGenericControl item1 = this.Grid1.Rows[i].FindControl("score1") as System.Web.UI.HtmlControls.HtmlGenericControl;
                        System.Web.UI.HtmlControls.HtmlGenericControl item2 = this.Grid1.Rows[i].FindControl("score2") as System.Web.UI.HtmlControls.HtmlGenericControl;
                        System.Web.UI.HtmlControls.HtmlGenericControl item3 = this.Grid1.Rows[i].FindControl("score3") as System.Web.UI.HtmlControls.HtmlGenericControl;
                        System.Web.UI.HtmlControls.HtmlGenericControl item4 = this.Grid1.Rows[i].FindControl("score4") as System.Web.UI.HtmlControls.HtmlGenericControl;
                        System.Web.UI.HtmlControls.HtmlGenericControl item5 = this.Grid1.Rows[i].FindControl("score5") as System.Web.UI.HtmlControls.HtmlGenericControl;
                        System.Web.UI.HtmlControls.HtmlGenericControl item6 = this.Grid1.Rows[i].FindControl("score6") as System.Web.UI.HtmlControls.HtmlGenericControl;
                        // Only a Dep row whose contract appears in the user's leader rows gets
                        // per-column visibility. A column is shown and flagged "1" when the user
                        // has a leader row for that contract with the matching user type, and
                        // hidden and flagged "0" otherwise. Example: types 5 and 3 on one contract
                        // show Score1 and Score4 and hide the other four.
                        if (emailUserLeader.Count(p => p.FO_NO == hidFoNo.Text) > 0 && hidEvaluateType.Text == "Dep")
                        {
                            if (emailUserLeader.Count(p => p.FO_NO == hidFoNo.Text && p.UserType == 5) > 0)
                            {
                                item1.Style.Add("display", "");
                                hidisDepScore1.Text = "1";
                            }
                            else
                            {
                                item1.Style.Add("display", "none");
                                hidisDepScore1.Text = "0";
                            }
                            if (emailUserLeader.Count(p => p.FO_NO == hidFoNo.Text && p.UserType == 6) > 0)
                            {
                                item2.Style.Add("display", "");
                                hidisDepScore2.Text = "1";
                            }
                            else
                            {
                                item2.Style.Add("display", "none");
                                hidisDepScore2.Text = "0";
                            }
                            if (emailUserLeader.Count(p => p.FO_NO == hidFoNo.Text && p.UserType == 2) > 0)
                            {
                                item3.Style.Add("display", "");
                                hidisDepScore3.Text = "1";
                            }
                            else
                            {
                                item3.Style.Add("display", "none");
                                hidisDepScore3.Text = "0";
                            }
                            if (emailUserLeader.Count(p => p.FO_NO == hidFoNo.Text && p.UserType == 3) > 0)
                            {
                                item4.Style.Add("display", "");
                                hidisDepScore4.Text = "1";
                            }
                            else
                            {
                                item4.Style.Add("display", "none");
                                hidisDepScore4.Text = "0";
                            }
                            if (emailUserLeader.Count(p => p.FO_NO == hidFoNo.Text && p.UserType == 7) > 0)
                            {
                                item5.Style.Add("display", "");
                                hidisDepScore5.Text = "1";
                            }
                            else
                            {
                                item5.Style.Add("display", "none");
                                hidisDepScore5.Text = "0";
                            }
                            if (emailUserLeader.Count(p => p.FO_NO == hidFoNo.Text && p.UserType == 4) > 0)
                            {
                                item6.Style.Add("display", "");
                                hidisDepScore6.Text = "1";
                            }
                            else
                            {
                                item6.Style.Add("display", "none");
                                hidisDepScore6.Text = "0";
                            }
                        }
                        else
                        {
                            // User rows show all six cells and leave their hidisDepScore fields
                            // untouched; a User save never consults them.
                            item1.Style.Add("display", "");
                            item2.Style.Add("display", "");
                            item3.Style.Add("display", "");
                            item4.Style.Add("display", "");
                            item5.Style.Add("display", "");
                            item6.Style.Add("display", "");
                        }
                    }
                }
            }
            // The same six columns serve both modes, so the group headers are rewritten on every
            // bind. Columns[3] must be a GroupField whose first six children are GroupFields, each
            // with at least one column; otherwise a cast gives null and the assignment throws.
            if (this.rdbUserType.SelectedValue == "1")
            {
                // The mode "1" headers name the six user criteria, with Chinese on each group and
                // English on its inner column.
                this.Grid1.Columns[3].HeaderText = "User(Requisitioner) 用户（请购人与相关工程师线下讨论后再进行评分）";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[0].HeaderText = "工作准备";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[1].HeaderText = "工作表现";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[2].HeaderText = "EHSS管理";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[3].HeaderText = "质量控制";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[4].HeaderText = "时间管理";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[5].HeaderText = "文档管理";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[0] as FineUIPro.GroupField).Columns[0].HeaderText = "Preparation";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[1] as FineUIPro.GroupField).Columns[0].HeaderText = "Performance";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[2] as FineUIPro.GroupField).Columns[0].HeaderText = "EHSS";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[3] as FineUIPro.GroupField).Columns[0].HeaderText = "Quality Control";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[4] as FineUIPro.GroupField).Columns[0].HeaderText = "Timeline Management";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[5] as FineUIPro.GroupField).Columns[0].HeaderText = "Documentation";
            }
            else
            {
                // Any mode other than "1", which in practice is "2", gets the functional
                // department headers. They are in the same column order as the user type mapping
                // used for visibility.
                this.Grid1.Columns[3].HeaderText = "Functional Department 职能部门";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[0].HeaderText = "安全监管";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[1].HeaderText = "安保";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[2].HeaderText = "主协调员";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[3].HeaderText = "用户代表";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[4].HeaderText = "SSR检查";
                (Grid1.Columns[3] as FineUIPro.GroupField).Columns[5].HeaderText = "合同管理";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[0] as FineUIPro.GroupField).Columns[0].HeaderText = "CTS/S";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[1] as FineUIPro.GroupField).Columns[0].HeaderText = "CTS/C";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[2] as FineUIPro.GroupField).Columns[0].HeaderText = "Main Coordinator";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[3] as FineUIPro.GroupField).Columns[0].HeaderText = "User Representative";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[4] as FineUIPro.GroupField).Columns[0].HeaderText = "CTM/T";
                ((Grid1.Columns[3] as FineUIPro.GroupField).Columns[5] as FineUIPro.GroupField).Columns[0].HeaderText = "CTE/D";
            }

        }

        /// <summary>
        /// Handles a row's save button. It collects that row's six hidisDepScore flags in column
        /// order and then either saves at once or asks for confirmation first. All checks and
        /// writes happen in SubmitScore.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Window1 is hidden first, so it is closed on every path that follows, including the
            // error path.
            this.Window1.Hidden = true;
            // The row index travels in CommandArgument. A non-numeric or out-of-range value throws
            // here, before the try block, so it does not become an error notice.
            System.Web.UI.WebControls.Button saveBtn = (System.Web.UI.WebControls.Button)sender;
            HiddenField hidisDepScore1 = this.Grid1.Rows[int.Parse(saveBtn.CommandArgument)].FindControl("hidisDepScore1") as HiddenField;
            HiddenField hidisDepScore2 = this.Grid1.Rows[int.Parse(saveBtn.CommandArgument)].FindControl("hidisDepScore2") as HiddenField;
            HiddenField hidisDepScore3 = this.Grid1.Rows[int.Parse(saveBtn.CommandArgument)].FindControl("hidisDepScore3") as HiddenField;
            HiddenField hidisDepScore4 = this.Grid1.Rows[int.Parse(saveBtn.CommandArgument)].FindControl("hidisDepScore4") as HiddenField;
            HiddenField hidisDepScore5 = this.Grid1.Rows[int.Parse(saveBtn.CommandArgument)].FindControl("hidisDepScore5") as HiddenField;
            HiddenField hidisDepScore6 = this.Grid1.Rows[int.Parse(saveBtn.CommandArgument)].FindControl("hidisDepScore6") as HiddenField;
            // Element n of this list is the flag of column n+1; SubmitScore reads it by that
            // position.
            List<string> depExtendList = new List<string>
            {
                hidisDepScore1.Text,
                hidisDepScore2.Text,
                hidisDepScore3.Text,
                hidisDepScore4.Text,
                hidisDepScore5.Text,
                hidisDepScore6.Text
            };
            try
            {
                // hidSaveValue must have at least nine comma-separated parts: [0] contract number,
                // [1] to [6] the six star values, [7] "1" when the row is already rated, and [8]
                // "User" or "Dep". Fewer parts throw IndexOutOfRangeException, which the catch
                // turns into an error notice.
                string[] fsValue = this.hidSaveValue.Value.Split(new char[] { ',' });
                // A row marked as rated is refused at once, and the grid is rebuilt so the saved
                // scores show.
                if (fsValue[7] == "1")
                {
                    BindGrid();
                    Alert.ShowInParent("You have already evaluated " + fsValue[0] + "!");
                    return;
                }
                if (fsValue[8] == "User")//使用部门用户评价
                {
                    // A part that is exactly "0", "0.5", "1" or "5" opens a confirm box instead of
                    // saving. Its OK button posts "Confirm_OK|row" to PageManager1_CustomEvent,
                    // which saves. Cancel posts "Confirm_Cancel|row", which nothing acts on, so
                    // nothing is saved. The test compares text, so "5.0" or "1.0" does not ask.
                    if (((fsValue[1] == "0" || fsValue[1] == "0.5" || fsValue[1] == "1" || fsValue[1] == "5") ||
                        (fsValue[2] == "0" || fsValue[2] == "0.5" || fsValue[2] == "1" || fsValue[2] == "5") ||
                        (fsValue[3] == "0" || fsValue[3] == "0.5" || fsValue[3] == "1" || fsValue[3] == "5") ||
                        (fsValue[4] == "0" || fsValue[4] == "0.5" || fsValue[4] == "1" || fsValue[4] == "5") ||
                        (fsValue[5] == "0" || fsValue[5] == "0.5" || fsValue[5] == "1" || fsValue[5] == "5") ||
                        (fsValue[6] == "0" || fsValue[6] == "0.5" || fsValue[6] == "1" || fsValue[6] == "5")))
                    {
                        // The box asks whether ratings with zero, half, one or five stars should
                        // really be saved; the row index is carried in both event strings.
                        PageContext.RegisterStartupScript(Confirm.GetShowReference("当前评价结果存在“零星”，“半星”，“一星”，“五星”，是否确认保存？", String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK|" + saveBtn.CommandArgument), PageManager1.GetCustomEventReference("Confirm_Cancel|" + saveBtn.CommandArgument)));
                    }
                    else
                    {
                        SubmitScore(depExtendList);
                    }
                }
                else
                {
                    // For Dep rows only columns flagged "1" can open the box, so an extreme value
                    // in a hidden column is ignored. SubmitScore stores -0.01 for hidden columns
                    // whatever was sent.
                    if (((fsValue[1] == "0" || fsValue[1] == "0.5" || fsValue[1] == "1" || fsValue[1] == "5") && hidisDepScore1.Text == "1") ||
                       ((fsValue[2] == "0" || fsValue[2] == "0.5" || fsValue[2] == "1" || fsValue[2] == "5") && hidisDepScore2.Text == "1") ||
                       ((fsValue[3] == "0" || fsValue[3] == "0.5" || fsValue[3] == "1" || fsValue[3] == "5") && hidisDepScore3.Text == "1") ||
                       ((fsValue[4] == "0" || fsValue[4] == "0.5" || fsValue[4] == "1" || fsValue[4] == "5") && hidisDepScore4.Text == "1") ||
                       ((fsValue[5] == "0" || fsValue[5] == "0.5" || fsValue[5] == "1" || fsValue[5] == "5") && hidisDepScore5.Text == "1") ||
                       ((fsValue[6] == "0" || fsValue[6] == "0.5" || fsValue[6] == "1" || fsValue[6] == "5") && hidisDepScore6.Text == "1"))
                    {
                        PageContext.RegisterStartupScript(Confirm.GetShowReference("当前评价结果存在“零星”，“半星”，“一星”，“五星”，是否确认保存？", String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK|" + saveBtn.CommandArgument), PageManager1.GetCustomEventReference("Confirm_Cancel|" + saveBtn.CommandArgument)));

                    }
                    else
                    {
                        SubmitScore(depExtendList);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is wrapped in single quotes and shown as an error notice;
                // nothing is saved on this path.
                ShowNotify("'" + ex.Message + "'", MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Receives the confirm box result, and only "Confirm_OK|row" acts. It rebuilds the same
        /// six flags btnSave_Click collected for that row. SubmitScore then reads hidSaveValue as
        /// posted with this event, so the field must still hold the values from the save click.
        /// </summary>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            if (e.EventArgument.Split(new char[] { '|' }).First() == "Confirm_OK")
            {
                // Last() takes the text after the final bar, so "Confirm_OK|3" gives row 3; a
                // non-numeric index throws unhandled.
                string i = e.EventArgument.Split(new char[] { '|' }).Last();
                HiddenField hidisDepScore1 = this.Grid1.Rows[int.Parse(i)].FindControl("hidisDepScore1") as HiddenField;
                HiddenField hidisDepScore2 = this.Grid1.Rows[int.Parse(i)].FindControl("hidisDepScore2") as HiddenField;
                HiddenField hidisDepScore3 = this.Grid1.Rows[int.Parse(i)].FindControl("hidisDepScore3") as HiddenField;
                HiddenField hidisDepScore4 = this.Grid1.Rows[int.Parse(i)].FindControl("hidisDepScore4") as HiddenField;
                HiddenField hidisDepScore5 = this.Grid1.Rows[int.Parse(i)].FindControl("hidisDepScore5") as HiddenField;
                HiddenField hidisDepScore6 = this.Grid1.Rows[int.Parse(i)].FindControl("hidisDepScore6") as HiddenField;
                List<string> depExtendList = new List<string>
                {
                    hidisDepScore1.Text,
                    hidisDepScore2.Text,
                    hidisDepScore3.Text,
                    hidisDepScore4.Text,
                    hidisDepScore5.Text,
                    hidisDepScore6.Text
                };
                SubmitScore(depExtendList);
            }
        }
        /// <summary>
        /// Validates and stores one rating read from hidSaveValue. The checks run in order: the
        /// user must be allowed to rate the contract in the sent role, must not already have a
        /// score for it in that role this month, and each star part must be empty or a number from
        /// 0 to 5. Each refusal rebuilds the grid, shows a warning and writes nothing. depExtend
        /// holds the six column flags and is used only for Dep.
        /// </summary>
        private void SubmitScore(List<string> depExtend)
        {
            // The value is split again here rather than passed in, so both callers depend on the
            // layout described in btnSave_Click.
            var fsValue = this.hidSaveValue.Value.Split(new char[] { ',' });
            // With an empty contract part the whole block is skipped, and the method goes straight
            // to SubmitChanges, rebind and the success notice.
            if (!string.IsNullOrEmpty(fsValue[0]))
            {
                string evaluateUserId = CurrUser.UserId.Trim();
                string evaluateFoNo = fsValue[0];
                string evaluateRole = fsValue[8];
                // A "User" rating needs an EmailUserView row, and a "Dep" rating an
                // EmailUserLeaderView row, for this user and contract. Any other role text is
                // refused. This repeats on the server what BindGrid offered, since the posted
                // parts come from the page.
                bool mayEvaluate = evaluateRole == "User"
                    ? Funs.DB.EmailUserView.Any(p => p.UserId == evaluateUserId && p.FO_NO == evaluateFoNo)
                    : evaluateRole == "Dep" && Funs.DB.EmailUserLeaderView.Any(p => p.UserId == evaluateUserId && p.FO_NO == evaluateFoNo);
                if (!mayEvaluate)
                {
                    BindGrid();
                    ShowNotify("This contract is not open for your evaluation!", MessageBoxIcon.Warning);
                    return;
                }
                // The duplicate check uses the year and month of one captured time. A rating saved
                // this month under the same role blocks a second one; a rating under the other
                // role does not.
                DateTime evaluateNow = DateTime.Now;
                if (Funs.DB.FC_Score.Any(p => p.Contract_No == evaluateFoNo && p.UserId == evaluateUserId && p.Role == evaluateRole
                                              && p.DateIn.Value.Year == evaluateNow.Year && p.DateIn.Value.Month == evaluateNow.Month))
                {
                    BindGrid();
                    ShowNotify("You have already evaluated this contract!", MessageBoxIcon.Warning);
                    return;
                }
                // Checks parts 1 to 6 with IsStarValue before any decimal.Parse below, so the
                // parses cannot fail on text or go out of range.
                for (int s = 1; s <= 6; s++)
                {
                    if (!IsStarValue(fsValue[s]))
                    {
                        BindGrid();
                        ShowNotify("Invalid evaluation value!", MessageBoxIcon.Warning);
                        return;
                    }
                }
                // FOType is looked up through the contract's SES related data. It stays empty when
                // the record, its type id or the type is missing, and that sends Timely to the
                // fixed value 5 below.
                FC_SESRelatedData rm = SESRelatedDataService.GetSESRelatedDataByFoNo(fsValue[0]);
                string FOType = string.Empty;
                if (rm != null)
                {
                    if (rm.FOTypeId != null && rm.FOTypeId != "")
                    {
                        Base_FOType ft = FOTypeService.GetFoTypeById(rm.FOTypeId);
                        if (ft != null)
                        {
                            FOType = ft.FOType;
                        }
                    }
                }
                // Both views are read before the role branch, because both branches take Honesty
                // from HonestyTimelyView and Timely from one of the two views.
                var tAR_HonestyTimelyView = Funs.DB.TAR_HonestyTimelyView.FirstOrDefault(p => p.Contract_No == fsValue[0]);
                var honestyTimelyView = Funs.DB.HonestyTimelyView.FirstOrDefault(p => p.Contract_No == fsValue[0]);
                if (fsValue[8] == "User")
                {
                    FC_Score fC_Score = new FC_Score();
                    fC_Score.Contract_No = fsValue[0];
                    // User stars are stored doubled: "3.5" becomes 7 and "5" becomes 10, so User
                    // scores run from 0 to 10. An empty part or "0" stores 0.
                    fC_Score.Score1 = !string.IsNullOrEmpty(fsValue[1]) ? (fsValue[1] == "0" ? 0 : decimal.Parse(fsValue[1]) * 2) : 0;
                    fC_Score.Score2 = !string.IsNullOrEmpty(fsValue[2]) ? (fsValue[2] == "0" ? 0 : decimal.Parse(fsValue[2]) * 2) : 0;
                    fC_Score.Score3 = !string.IsNullOrEmpty(fsValue[3]) ? (fsValue[3] == "0" ? 0 : decimal.Parse(fsValue[3]) * 2) : 0;
                    fC_Score.Score4 = !string.IsNullOrEmpty(fsValue[4]) ? (fsValue[4] == "0" ? 0 : decimal.Parse(fsValue[4]) * 2) : 0;
                    fC_Score.Score5 = !string.IsNullOrEmpty(fsValue[5]) ? (fsValue[5] == "0" ? 0 : decimal.Parse(fsValue[5]) * 2) : 0;
                    fC_Score.Score6 = !string.IsNullOrEmpty(fsValue[6]) ? (fsValue[6] == "0" ? 0 : decimal.Parse(fsValue[6]) * 2) : 0;
                    fC_Score.UserId = CurrUser.UserId;
                    fC_Score.UserName = CurrUser.UserName;
                    fC_Score.Role = CurrUser.RoleId;
                    fC_Score.DateIn = DateTime.Now;
                    // This later assignment is the one kept in Role; the user's role id goes to
                    // RoleId.
                    fC_Score.Role = "User";
                    fC_Score.RoleId = CurrUser.RoleId;
                    // Honesty stays unset when the view has no row for the contract or its value
                    // is null.
                    if (honestyTimelyView != null)
                    {
                        if (honestyTimelyView.Honesty != null)
                        {
                            fC_Score.Honesty = honestyTimelyView.Honesty;
                        }
                    }
                    // Timely depends on the contract type. "FC" takes HonestyTimelyView.Timely and
                    // "TAR" takes TAR_HonestyTimelyView.Timely, each left unset when missing. Any
                    // other type, including an empty one, gets 5. Trim lets a type stored with
                    // trailing spaces still match.
                    if (FOType.Trim() == "FC")
                    {
                        if (honestyTimelyView != null)
                        {
                            if (honestyTimelyView.Timely != null)
                            {
                                fC_Score.Timely = honestyTimelyView.Timely;
                            }
                        }
                    }
                    else if (FOType.Trim() == "TAR")
                    {
                        if (tAR_HonestyTimelyView != null)
                        {
                            if (tAR_HonestyTimelyView.Timely != null)
                            {
                                fC_Score.Timely = tAR_HonestyTimelyView.Timely;
                            }
                        }
                    }
                    else
                    {
                        fC_Score.Timely = Convert.ToDecimal(5);
                    }
                    // The score insert is queued; the journal rows below are queued the same way
                    // before the final SubmitChanges.
                    Funs.DB.FC_Score.InsertOnSubmit(fC_Score);
                    List<Sys_User> sysUserList = new List<Sys_User>();
                    List<FC_SESReportView> reportViewList = new List<FC_SESReportView>();
                    // One journal row is made per SES record of this contract whose Requisitioner
                    // is the current account; with none, only the score row is saved. These are
                    // the same records BindGrid2 lists for user type "1".
                    reportViewList = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == fsValue[0] && p.Requisitioner == CurrUser.Account).ToList();
                    if (reportViewList.Count > 0)
                    {
                        List<Score_JournalEvaluation> list = new List<Score_JournalEvaluation>();
                        foreach (var item in reportViewList)
                        {
                            Score_JournalEvaluation newModel = new Score_JournalEvaluation();
                            newModel.SES_No = item.SES_No;
                            newModel.Contract_No = item.FO_NO;
                            newModel.Role = "User";
                            newModel.Evaluate_UserId = CurrUser.UserId;
                            newModel.Evaluate_UserName = CurrUser.UserName;
                            newModel.Evaluate_Time = DateTime.Now;
                            list.Add(newModel);
                        }
                        Funs.DB.Score_JournalEvaluation.InsertAllOnSubmit(list);
                    }
                }
                if (fsValue[8] == "Dep")
                {
                    // Dep stars are stored as sent, not doubled: "4" stores 4.
                    FC_Score fC_Score = new FC_Score();
                    fC_Score.Contract_No = fsValue[0];
                    //【1表示页面有展示，需要评分；0表示页面没有展示】
                    if (depExtend[0] == "1")
                    {
                        // For a shown column, "4.5" stores 4.5 and an empty part stores 0.
                        fC_Score.Score1 = !string.IsNullOrEmpty(fsValue[1]) ? (fsValue[1] == "0" ? 0 : decimal.Parse(fsValue[1])) : 0;
                    }
                    else
                    {
                        // A hidden column stores -0.01 whatever the client sent, which matches
                        // what btnAutoEvaluation_OnClick writes for a column the leader has no
                        // type for.
                        fC_Score.Score1 = -0.01M;
                    }
                    if (depExtend[1] == "1")
                    {
                        fC_Score.Score2 = !string.IsNullOrEmpty(fsValue[2]) ? (fsValue[2] == "0" ? 0 : decimal.Parse(fsValue[2])) : 0;
                    }
                    else
                    {
                        fC_Score.Score2 = -0.01M;
                    }
                    if (depExtend[2] == "1")
                    {
                        fC_Score.Score3 = !string.IsNullOrEmpty(fsValue[3]) ? (fsValue[3] == "0" ? 0 : decimal.Parse(fsValue[3])) : 0;
                    }
                    else
                    {
                        fC_Score.Score3 = -0.01M;
                    }
                    if (depExtend[3] == "1")
                    {
                        fC_Score.Score4 = !string.IsNullOrEmpty(fsValue[4]) ? (fsValue[4] == "0" ? 0 : decimal.Parse(fsValue[4])) : 0;
                    }
                    else
                    {
                        fC_Score.Score4 = -0.01M;
                    }
                    if (depExtend[4] == "1")
                    {
                        fC_Score.Score5 = !string.IsNullOrEmpty(fsValue[5]) ? (fsValue[5] == "0" ? 0 : decimal.Parse(fsValue[5])) : 0;
                    }
                    else
                    {
                        fC_Score.Score5 = -0.01M;
                    }
                    if (depExtend[5] == "1")
                    {
                        fC_Score.Score6 = !string.IsNullOrEmpty(fsValue[6]) ? (fsValue[6] == "0" ? 0 : decimal.Parse(fsValue[6])) : 0;
                    }
                    else
                    {
                        fC_Score.Score6 = -0.01M;
                    }
                    fC_Score.UserId = CurrUser.UserId;
                    fC_Score.UserName = CurrUser.UserName;
                    fC_Score.Role = CurrUser.RoleId;
                    fC_Score.DateIn = DateTime.Now;
                    // As in the User branch, Role ends up as "Dep", and the role id is kept in
                    // RoleId.
                    fC_Score.Role = "Dep";
                    fC_Score.RoleId = CurrUser.RoleId;
                    if (honestyTimelyView != null)
                    {
                        if (honestyTimelyView.Honesty != null)
                        {
                            fC_Score.Honesty = honestyTimelyView.Honesty;
                        }
                    }
                    if (FOType.Trim() == "FC")
                    {
                        if (honestyTimelyView != null)
                        {
                            if (honestyTimelyView.Timely != null)
                            {
                                fC_Score.Timely = honestyTimelyView.Timely;
                            }
                        }
                    }
                    else if (FOType.Trim() == "TAR")
                    {
                        if (tAR_HonestyTimelyView != null)
                        {
                            if (tAR_HonestyTimelyView.Timely != null)
                            {
                                fC_Score.Timely = tAR_HonestyTimelyView.Timely;
                            }
                        }
                    }
                    else
                    {
                        fC_Score.Timely = Convert.ToDecimal(5);
                    }
                    Funs.DB.FC_Score.InsertOnSubmit(fC_Score);
                    List<FC_SESReportView> reportViewList = new List<FC_SESReportView>();
                    // Users whose RoleId is one of the three listed ids get a journal row for
                    // every SES record of the contract with a non-empty Requisitioner. Other users
                    // get rows only for records that name their account as main coordinator,
                    // contract admin or user representative.
                    if (Funs.DB.Sys_User.Where(p => new string[] { "39e35a17-8fa2-447c-b1da-bf92bff36ad4", "b76dec7a-ba1c-46f1-8859-ece4b18252b1", "111eb3c5-a3b7-49de-a40b-e5bb3fd10944" }.Contains(p.RoleId) && p.UserId == CurrUser.UserId).ToList().Count > 0)
                    {
                        reportViewList = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == fsValue[0] && p.Requisitioner != null && p.Requisitioner != "").ToList();
                    }
                    else
                    {
                        reportViewList = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == fsValue[0]
                                                                     && (p.MainCoordinatorUser == CurrUser.Account
                                                                      || p.ContractAdminUser == CurrUser.Account
                                                                        || p.UserRepresentativeUser == CurrUser.Account)).ToList();
                    }
                    if (reportViewList.Count > 0)
                    {
                        List<Score_JournalEvaluation> list = new List<Score_JournalEvaluation>();
                        foreach (var item in reportViewList)
                        {
                            Score_JournalEvaluation newModel = new Score_JournalEvaluation();
                            newModel.SES_No = item.SES_No;
                            newModel.Contract_No = item.FO_NO;
                            newModel.Role = "Dep";
                            newModel.Evaluate_UserId = CurrUser.UserId;
                            newModel.Evaluate_UserName = CurrUser.UserName;
                            newModel.Evaluate_Time = DateTime.Now;
                            list.Add(newModel);
                        }
                        Funs.DB.Score_JournalEvaluation.InsertAllOnSubmit(list);
                    }
                }

            }
            // Submits the queued rows, then rebinds so the saved values and row state show. The
            // notice names the contract from part 0.
            Funs.DB.SubmitChanges();
            BindGrid();
            ShowNotify(fsValue[0] + " Evaluated successfully!" + "<br/>" + " 谢谢您的参与!", MessageBoxIcon.Success);
        }

        /// <summary>
        /// Accepts an empty string or any decimal from 0 to 5 inclusive: "4.5" and "" pass, while
        /// "6", "-1" and "abc" fail. TryParse here follows the current culture's number format.
        /// </summary>
        private static bool IsStarValue(string value)
        {
            decimal stars;
            return string.IsNullOrEmpty(value) || (decimal.TryParse(value, out stars) && stars >= 0 && stars <= 5);
        }

        /// <summary>
        /// Fills Grid2 with the SES records of one contract that a rating by the current user
        /// covers. User type "1" selects records where the current account is Requisitioner. Any
        /// other value applies the same role split SubmitScore uses for Dep journal rows, so the
        /// list matches the journal rows a save would write.
        /// </summary>
        private void BindGrid2(string FoNo, string UserType)
        {
            List<FC_SESReportView> view = new List<FC_SESReportView>();
            if (UserType != "1")
            {
                if (Funs.DB.Sys_User.Where(p => new string[] { "39e35a17-8fa2-447c-b1da-bf92bff36ad4", "b76dec7a-ba1c-46f1-8859-ece4b18252b1", "111eb3c5-a3b7-49de-a40b-e5bb3fd10944" }.Contains(p.RoleId) && p.UserId == CurrUser.UserId).ToList().Count > 0)
                {
                    view = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == FoNo && (p.Requisitioner != null && p.Requisitioner != "")).ToList();
                }
                else
                {
                    view = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == FoNo && (p.MainCoordinatorUser == CurrUser.Account
                                                                          || p.ContractAdminUser == CurrUser.Account
                                                                            || p.UserRepresentativeUser == CurrUser.Account)).ToList();

                }
            }
            else
            {
                // Only the exact text "1" counts as a user rating; an empty or missing type falls
                // into the Dep rules above.
                view = Funs.DB.FC_SESReportView.Where(p => p.FO_NO == FoNo && (p.Requisitioner == CurrUser.Account)).ToList();
            }
            this.Grid2.DataSource = view;
            this.Grid2.DataBind();

        }

        /// <summary>
        /// BindGrid2=》Window1关闭弹窗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// FCR合同链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LinkFoNo_Click(object sender, EventArgs e)
        {
            // The link text is the contract number, and CommandName carries the user type that
            // BindGrid2 compares with "1". hdFo keeps the contract number for the page.
            System.Web.UI.WebControls.LinkButton linkFoNo = (System.Web.UI.WebControls.LinkButton)sender;
            this.hdFo.Text = linkFoNo.Text;
            this.BindGrid2(linkFoNo.Text, linkFoNo.CommandName);
        }
        /// <summary>
        /// 列表点击行事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // Does the same as LinkFoNo_Click, but takes the contract and user type from the
            // clicked row's hidden fields.
            HiddenField hidUserType = this.Grid1.Rows[e.RowIndex].FindControl("hidUserType") as HiddenField;
            HiddenField hidFoNo = this.Grid1.Rows[e.RowIndex].FindControl("hidFoNo") as HiddenField;
            this.hdFo.Text = hidFoNo.Text;
            this.BindGrid2(hidFoNo.Text, hidUserType.Text);
        }

        /// <summary>
        /// Writes automatic ratings for the current month, only for the account "gly" and only from
        /// the 12th on. Each EmailUserView row whose IsEvaluateType is not 1 gets a User score of
        /// zeros. Each distinct contract, name and user among such EmailUserLeaderView rows gets a
        /// Dep score. Both kinds carry Remark "Auto", are dated the 12th and get journal rows for
        /// the linked SES records.
        /// </summary>
        protected void btnAutoEvaluation_OnClick(object sender, EventArgs e)
        {
            if (CurrUser.Account != "gly")
            {
                return;
            }
            // This run uses its own context variable, disposed at the end of the block, and sets
            // 600 seconds as its command timeout for the per-row queries and batch submits.
            using (SGGLDB db = Funs.DB)
            {
                db.CommandTimeout = 60 * 10;
                // Year and month are taken once as text and joined into year-month-12, which
                // Convert.ToDateTime parses; a run in March gives the current year followed by
                // -3-12. Every automatic row shares that date, which keeps it out of the drpUser
                // and drpContractNo lists, since those only look at days 1 to 11.
                string year = DateTime.Now.Year.ToString();
                string month = DateTime.Now.Month.ToString();

                //每月12号之后才可执行
                if (DateTime.Now.Day >= 12)
                {
                    //使用部门/主协调员/用户代表/合同经理
                    var emailUserList = db.EmailUserView.Where(p => p.IsEvaluateType != 1).ToList();
                    // No existing scores are checked here; the IsEvaluateType filter alone decides
                    // which rows are filled.
                    if (emailUserList != null && emailUserList.Count > 0)
                    {
                        foreach (var itemUser in emailUserList)
                        {
                            // Every automatic User score stores zero in all six columns.
                            FC_Score score = new FC_Score();
                            FC_SESRelatedData fsrd = SESRelatedDataService.GetSESRelatedDataByFoNo(itemUser.FO_NO);
                            string FOType = string.Empty;
                            if (fsrd != null)
                            {
                                if (fsrd.FOTypeId != null && fsrd.FOTypeId != "")
                                {
                                    Base_FOType ft = FOTypeService.GetFoTypeById(fsrd.FOTypeId);
                                    if (ft != null)
                                    {
                                        FOType = ft.FOType;
                                    }
                                }
                            }
                            // Honesty and Timely follow the same rules as in SubmitScore,
                            // including 5 for a contract type other than "FC" or "TAR".
                            var tAR_HonestyTimelyView = db.TAR_HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemUser.FO_NO);
                            var honestyTimelyView = db.HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemUser.FO_NO);
                            score.Contract_No = itemUser.FO_NO;
                            score.Score1 = 0;
                            score.Score2 = 0;
                            score.Score3 = 0;
                            score.Score4 = 0;
                            score.Score5 = 0;
                            score.Score6 = 0;
                            score.UserId = itemUser.UserId;
                            score.UserName = itemUser.UserName;
                            score.DateIn = Convert.ToDateTime(year + "-" + month + "-12");
                            score.Role = "User";
                            score.Remark = "Auto";

                            if (honestyTimelyView != null)
                            {
                                if (honestyTimelyView.Honesty != null)
                                {
                                    score.Honesty = honestyTimelyView.Honesty;
                                }
                            }
                            if (FOType.Trim() == "FC")
                            {
                                if (honestyTimelyView != null)
                                {
                                    if (honestyTimelyView.Timely != null)
                                    {
                                        score.Timely = honestyTimelyView.Timely;
                                    }
                                }
                            }
                            else if (FOType.Trim() == "TAR")
                            {
                                if (tAR_HonestyTimelyView != null)
                                {
                                    if (tAR_HonestyTimelyView.Timely != null)
                                    {
                                        score.Timely = tAR_HonestyTimelyView.Timely;
                                    }
                                }
                            }
                            else
                            {
                                score.Timely = Convert.ToDecimal(5);
                            }

                            db.FC_Score.InsertOnSubmit(score);
                            List<Sys_User> sysUserList = new List<Sys_User>();
                            List<FC_SESReportView> reportViewList = new List<FC_SESReportView>();
                            // FC_SESReportView stores accounts, not user ids, so the user's
                            // account is looked up in Sys_User to find the records where this user
                            // is Requisitioner.
                            var requisitionerAccount = db.Sys_User.Where(u => u.UserId == itemUser.UserId).Select(u => u.Account).FirstOrDefault();
                            reportViewList = db.FC_SESReportView.Where(p => p.FO_NO == itemUser.FO_NO
                                                                          && p.Requisitioner == requisitionerAccount).ToList();
                            if (reportViewList.Count > 0)
                            {
                                List<Score_JournalEvaluation> list = new List<Score_JournalEvaluation>();
                                foreach (var item in reportViewList)
                                {
                                    Score_JournalEvaluation newModel = new Score_JournalEvaluation();
                                    newModel.SES_No = item.SES_No;
                                    newModel.Contract_No = item.FO_NO;
                                    newModel.Role = "User";
                                    newModel.Remark = "Auto";
                                    newModel.Evaluate_UserId = itemUser.UserId;
                                    newModel.Evaluate_UserName = itemUser.UserName;
                                    // Journal rows use the same 12th-of-month date as the score,
                                    // not the time of the run.
                                    newModel.Evaluate_Time = Convert.ToDateTime(year + "-" + month + "-12");
                                    list.Add(newModel);
                                }
                                db.Score_JournalEvaluation.InsertAllOnSubmit(list);
                            }
                        }
                        // The User batch is submitted on its own, so a failure in the Dep loop
                        // below leaves the User rows already saved.
                        db.SubmitChanges();
                    }
                    //职能部门审核
                    var emailUserLeaderList = db.EmailUserLeaderView.Where(p => p.IsEvaluateType != 1).ToList();
                    if (emailUserLeaderList != null && emailUserLeaderList.Count > 0)
                    {
                        // Distinct on contract, name and user id gives one Dep score per person
                        // per contract, however many user types they hold there. The types are
                        // counted again below to choose the columns.
                        var depList = emailUserLeaderList.Select(p => new { p.FO_NO, p.UserName, p.UserId }).Distinct().ToList();
                        foreach (var itemDep in depList)
                        {
                            FC_Score score = new FC_Score();
                            FC_SESRelatedData fsrd = SESRelatedDataService.GetSESRelatedDataByFoNo(itemDep.FO_NO);
                            string FOType = string.Empty;
                            if (fsrd != null)
                            {
                                if (fsrd.FOTypeId != null && fsrd.FOTypeId != "")
                                {
                                    Base_FOType ft = FOTypeService.GetFoTypeById(fsrd.FOTypeId);
                                    if (ft != null)
                                    {
                                        FOType = ft.FOType;
                                    }
                                }
                            }
                            var tAR_HonestyTimelyView = db.TAR_HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemDep.FO_NO);
                            var honestyTimelyView = db.HonestyTimelyView.FirstOrDefault(p => p.Contract_No == itemDep.FO_NO);
                            score.Contract_No = itemDep.FO_NO;
                            // The user types map to score columns in the same way as in BindGrid:
                            // 5 to Score1, 6 to Score2, 2 to Score3, 3 to Score4, 7 to Score5 and
                            // 4 to Score6. The types are counted over this user's rows for this
                            // contract. A column the person has no type for gets -0.01 ("not
                            // applicable"), the others get 0.
                            score.Score1 = emailUserLeaderList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 5) > 0 ? 0 : -0.01M;
                            score.Score2 = emailUserLeaderList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 6) > 0 ? 0 : -0.01M;
                            score.Score3 = emailUserLeaderList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 2) > 0 ? 0 : -0.01M;
                            score.Score4 = emailUserLeaderList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 3) > 0 ? 0 : -0.01M;
                            score.Score5 = emailUserLeaderList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 7) > 0 ? 0 : -0.01M;
                            score.Score6 = emailUserLeaderList.Count(p => p.UserId == itemDep.UserId && p.FO_NO == itemDep.FO_NO && p.UserType == 4) > 0 ? 0 : -0.01M;
                            score.UserId = itemDep.UserId;
                            score.UserName = itemDep.UserName;
                            score.DateIn = Convert.ToDateTime(year + "-" + month + "-12");
                            score.Role = "Dep";
                            score.Remark = "Auto";
                            if (honestyTimelyView != null)
                            {
                                if (honestyTimelyView.Honesty != null)
                                {
                                    score.Honesty = honestyTimelyView.Honesty;
                                }
                            }
                            if (FOType.Trim() == "FC")
                            {
                                if (honestyTimelyView != null)
                                {
                                    if (honestyTimelyView.Timely != null)
                                    {
                                        score.Timely = honestyTimelyView.Timely;
                                    }
                                }
                            }
                            else if (FOType.Trim() == "TAR")
                            {
                                if (tAR_HonestyTimelyView != null)
                                {
                                    if (tAR_HonestyTimelyView.Timely != null)
                                    {
                                        score.Timely = tAR_HonestyTimelyView.Timely;
                                    }
                                }
                            }
                            else
                            {
                                score.Timely = Convert.ToDecimal(5);
                            }
                            db.FC_Score.InsertOnSubmit(score);

                            List<FC_SESReportView> reportViewList = new List<FC_SESReportView>();
                            // Uses the same role split as SubmitScore. Here the Requisitioner test
                            // only excludes the empty string, and the account for the coordination
                            // test is looked up from Sys_User by the row's user id.
                            if (db.Sys_User.Where(p => new string[] { "39e35a17-8fa2-447c-b1da-bf92bff36ad4", "b76dec7a-ba1c-46f1-8859-ece4b18252b1", "111eb3c5-a3b7-49de-a40b-e5bb3fd10944" }.Contains(p.RoleId)
                                                                 && p.UserId == itemDep.UserId).ToList().Count > 0)
                            {
                                reportViewList = db.FC_SESReportView.Where(p => p.FO_NO == itemDep.FO_NO
                                                                              && p.Requisitioner != "").ToList();
                            }
                            else
                            {
                                var depAccount = db.Sys_User.Where(u => u.UserId == itemDep.UserId).Select(u => u.Account).FirstOrDefault();
                                reportViewList = db.FC_SESReportView.Where(p => p.FO_NO == itemDep.FO_NO
                                                                             && (p.MainCoordinatorUser == depAccount
                                                                              || p.ContractAdminUser == depAccount
                                                                                || p.UserRepresentativeUser == depAccount)).ToList();
                            }
                            if (reportViewList.Count > 0)
                            {
                                List<Score_JournalEvaluation> list = new List<Score_JournalEvaluation>();
                                foreach (var item in reportViewList)
                                {
                                    Score_JournalEvaluation newModel = new Score_JournalEvaluation();
                                    newModel.SES_No = item.SES_No;
                                    newModel.Contract_No = item.FO_NO;
                                    newModel.Role = "Dep";
                                    newModel.Remark = "Auto";
                                    newModel.Evaluate_UserId = itemDep.UserId;
                                    newModel.Evaluate_UserName = itemDep.UserName;
                                    newModel.Evaluate_Time = Convert.ToDateTime(year + "-" + month + "-12");
                                    list.Add(newModel);
                                }
                                db.Score_JournalEvaluation.InsertAllOnSubmit(list);
                            }
                        }
                        // Submits the Dep batch. The success notice that follows appears even when
                        // both lists were empty.
                        db.SubmitChanges();
                    }
                    ShowNotify("Complete auto evaluation!", MessageBoxIcon.Success);
                }
                else
                {
                    // Before the 12th nothing is written.
                    ShowNotify("Auto evaluation can be made only after the 12th!", MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Switching the mode rebuilds the grid from the other view and swaps the headers.
        /// </summary>
        protected void rdbUserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Row model bound to Grid1, filled in BindGrid from one row of EmailUserView or
        /// EmailUserLeaderView. The Score properties stay null until a saved FC_Score of the same
        /// role and contract in the current month is copied in.
        /// </summary>
        public class EmailEvaluationModel
        {
            public Guid ConGuid { get; set; }
            public string UserId { get; set; }
            public string UserName { get; set; }
            public string FO_NO { get; set; }
            /// <summary>
            /// 专业
            /// </summary>
            public string Discipline { get; set; }
            public string Email { get; set; }
            /// <summary>
            /// In a Dep row this is the type of the first leader row for the contract. Column
            /// visibility is decided from all of the user's leader rows, not from this value.
            /// </summary>
            public int UserType { get; set; }
            public int DateYear { get; set; }
            public int DateMonth { get; set; }
            /// <summary>
            /// Copied from the source view row as is; nothing on this page reads it.
            /// </summary>
            public int EmailType { get; set; }
            public string EmailName { get; set; }
            /// <summary>
            /// 是否进行评价
            /// </summary>
            public int IsEvaluateType { get; set; }
            /// <summary>
            /// 是否进行评价
            /// </summary>
            public string IsEvaluateName { get; set; }
            //User 用户, Dep 职能部门
            public string EvaluateType { get; set; }
            /// <summary>
            /// User scores hold twice the star value, from 0 to 10. Dep scores hold the star value,
            /// or -0.01 for a column the rater has no type for.
            /// </summary>
            public decimal? Score1 { get; set; }
            public decimal? Score2 { get; set; }
            public decimal? Score3 { get; set; }
            public decimal? Score4 { get; set; }
            public decimal? Score5 { get; set; }
            public decimal? Score6 { get; set; }
        }
    }
}
