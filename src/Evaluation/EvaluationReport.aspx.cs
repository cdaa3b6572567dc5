/*
 * Builds an evaluation report page with three grids, each filled from a stored procedure picked by
 * the drpIsSpecial value ("0" or anything else): an overview for one period (Grid1), a 25-month
 * score matrix with one row per record (Grid2) and a list of extreme scores (Grid3). All three
 * derive their date windows from the month text in txtStartTime, read as yyyy-MM. Page_Init
 * restores that month and the type from session lists and builds Grid2's month columns before
 * Page_Load runs. On first load Page_Load either binds Grid1 or, when the query string asks for a
 * header refresh, restores the same session values, opens the second tab and binds Grid2. Paging,
 * page-size and sort handlers store the new grid state and rebind the same grid, while export
 * progress and the export url sit in session for two static page methods to read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Services;
using System.Web.UI.WebControls;
using BLL;
using Newtonsoft.Json;
using Model;

namespace FineUIPro.Web.Evaluation
{
    public partial class EvaluationReport : PageBase
    {
        #region Controls
        /// <summary>
        /// Control fields bound to the markup; the code below works with Grid1 to Grid3, their
        /// page-size dropdowns, txtStartTime, drpIsSpecial, drpContractNo and TabStrip1.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.TabStrip TabStrip1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.DropDownList drpIsSpecial;
        protected global::FineUIPro.DatePicker txtStartTime;
        protected global::FineUIPro.Button btnSubmit;
        protected global::FineUIPro.Button btnExport;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.DropDownList drpContractNo;
        protected global::FineUIPro.Button btnExportScore;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Grid Grid2;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator2;
        protected global::FineUIPro.ToolbarText ToolbarText2;
        protected global::FineUIPro.DropDownList ddlPageSize2;
        protected global::FineUIPro.Grid Grid3;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator3;
        protected global::FineUIPro.ToolbarText ToolbarText3;
        protected global::FineUIPro.DropDownList ddlPageSize3;
        protected global::FineUIPro.Grid Grid4;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator4;
        protected global::FineUIPro.ToolbarText ToolbarText4;
        protected global::FineUIPro.DropDownList ddlPageSize4;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Menu Menu1;
        protected global::FineUIPro.Window WindowExport;
        protected global::FineUIPro.ContentPanel ContentPanel3;
        protected global::System.Web.UI.ScriptManager ScriptManager2;
        #endregion

        #region Property
        /// <summary>
        /// Export progress and file url are kept in the exporting user's session. The two page
        /// methods below return what was stored last in the caller's session.
        /// </summary>
        public int percent { get { return Convert.ToInt32(ExportSession["EvaluationReport_percent"]); } set { ExportSession["EvaluationReport_percent"] = value; } }
        /// <summary>
        /// Convert.ToString on a missing entry yields an empty string rather than null.
        /// </summary>
        public String url { get { return Convert.ToString(ExportSession["EvaluationReport_url"]); } set { ExportSession["EvaluationReport_url"] = value; } }
        /// <summary>
        /// The export thread still writes after the request has ended, so the session is taken
        /// once while the request runs and kept for it.
        /// </summary>
        private System.Web.SessionState.HttpSessionState exportSession;
        private System.Web.SessionState.HttpSessionState ExportSession { get { return exportSession ?? (exportSession = Session); } }
        #endregion

        /// <summary>
        /// Static page method called from client script with session enabled; it reads the calling
        /// request's session directly rather than through a page instance, under the same key the
        /// percent property writes. A missing entry reads as 0.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static int getPercent()
        {
            return Convert.ToInt32(System.Web.HttpContext.Current.Session["EvaluationReport_percent"]);
        }

        /// <summary>
        /// Same lookup as getPercent but for the export url; an unset entry comes back as an empty
        /// string.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static String getUrl()
        {
            return Convert.ToString(System.Web.HttpContext.Current.Session["EvaluationReport_url"]);
        }

        /// <summary>
        /// Session key for a list of Grid2 header names; when such a list is present InitGrid adds
        /// columns from it instead of computing months.
        /// </summary>
        private const string GRID_COLUMN_HEADER = "GRID_COLUMN_HEADER";

        /// <summary>
        /// Session keys for lists of which only item 0 is read, as the month text and as the
        /// drpIsSpecial value. A stored list that is empty makes the index throw wherever it is
        /// read.
        /// </summary>
        private const string GRID_TIME = "GRID_TIME";
        private const string GRID_IsSpecial = "GRID_IsSpecial";

        #region 加载
        /// <summary>
        /// Page_Init has already set txtStartTime and drpIsSpecial and built Grid2's columns when
        /// this runs. The setup below happens only on the first request; postbacks rely on the
        /// event handlers to rebind.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //权限按钮方法
                this.GetButtonPower();
                // Distinct contract numbers from FC_Score in descending order feed drpContractNo,
                // with the contract number as both value and text.
                var contractNoList = Funs.DB.FC_Score.OrderByDescending(x=>x.Contract_No).Select(x => x.Contract_No).Distinct();
                this.drpContractNo.DataValueField = "Contract_No";
                this.drpContractNo.DataTextField = "Contract_No";
                this.drpContractNo.DataSource = contractNoList;
                this.drpContractNo.DataBind();
                Funs.FineUIPleaseSelect(this.drpContractNo);

                // On first load the month box is overwritten with the previous month, e.g. any day
                // in 2024-05 gives 2024-04, replacing what Page_Init put there.
                txtStartTime.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM");

                // Without UPDATE_HEADER in the query string the overview grid is bound. With it,
                // the month and type saved in session are restored, falling back to what the
                // controls already hold, and the page opens on the second tab with Grid2 bound.
                if (!this.NeedUpdateHeader())
                {
                    this.BindGrid1();
                }
                else
                {
                    var getTime = (Session[GRID_TIME] as List<string>);
                    var getIsSpecial = (Session[GRID_IsSpecial] as List<string>);
                    txtStartTime.Text = getTime == null ? txtStartTime.Text : getTime[0];
                    drpIsSpecial.SelectedValue = getIsSpecial == null ? drpIsSpecial.SelectedValue : getIsSpecial[0];
                    TabStrip1.ActiveTabIndex = 1;
                    this.BindGrid2();
                }
            }
        }
        #endregion

        #region BindGrid1
        public void BindGrid1()
        {
            string startTime, endTime;
            startTime = (DateTime.Parse(this.txtStartTime.Text + "-01").AddMonths(1)).ToString("yyyy-MM-dd");
            // Appending -13 to the same month fixes the end on day 13 before the one-month shift.
            endTime = (DateTime.Parse(this.txtStartTime.Text + "-13").AddMonths(1)).ToString("yyyy-MM-dd");
            // Value "0" selects FN_OverviewReport; any other value, including an empty selection,
            // selects FN_Safety_OverviewReport.
            if (drpIsSpecial.SelectedValue == "0")
            {
                var table = SQLHelper.GetDataTableRunText("exec FN_OverviewReport @StartTime,@EndTime", new SqlParameter[] { new SqlParameter("@StartTime", startTime), new SqlParameter("@EndTime", endTime) });
                // RecordCount takes the full row count before the grid and table go to
                // GetPagedDataTable, and only its result is bound, so the pager counts every row
                // while the grid shows what the helper returns.
                Grid1.RecordCount = table.Rows.Count;
                var newtable = GetPagedDataTable(Grid1, table);
                Grid1.DataSource = newtable;
                Grid1.DataBind();
                ((FineUIPro.GroupField)Grid1.Columns[6]).HeaderText = "工作准备<br/>Preparation";
                Grid1.Columns[9].Hidden = false;
            }
            else
            {
                // Same window and paging as the general branch; only the procedure and the column
                // setup differ.
                var table = SQLHelper.GetDataTableRunText("exec FN_Safety_OverviewReport @StartTime,@EndTime", new SqlParameter[] { new SqlParameter("@StartTime", startTime), new SqlParameter("@EndTime", endTime) });
                Grid1.RecordCount = table.Rows.Count;
                var newtable = GetPagedDataTable(Grid1, table);
                Grid1.DataSource = newtable;
                Grid1.DataBind();
                ((FineUIPro.GroupField)Grid1.Columns[6]).HeaderText = "人力资源<br/>Resource";
                // Hides column 9, which the general branch shows again on its next bind.
                Grid1.Columns[9].Hidden = true;
            }
        }
        #endregion

        #region 选择项改变事件
        /// <summary>
        /// 选择项改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpIsSpecial_OnSelectedIndexChanged(object sender, EventArgs e)
        { 
            // Changing the type rebinds only Grid1; Grid2 and Grid3 keep their current data until
            // their own handlers rebind them.
            this.BindGrid1();
        }
        #endregion

        #region 分页、排序
        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored first, since BindGrid1 reruns the procedure and hands
            // Grid1 with its current index to GetPagedDataTable.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid1();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value must parse as an integer or Convert.ToInt32 throws; the page
            // index is left unchanged.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid1();
        }
        #endregion

        #region 排序
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on the grid before the rebind, which rereads the
            // whole result and passes the grid to GetPagedDataTable.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid1();
        }
        #endregion
        #endregion

        #region Grid2

        #region 刷新URL
        /// <summary>
        /// 刷新URL
        /// </summary>
        /// <returns></returns>
        private string FetchRefreshUrl()
        {
            // Builds the relative url that makes NeedUpdateHeader return true, so loading it sends
            // Page_Load down the Grid2 branch.
            return "EvaluationReport.aspx"
            + "?" + UPDATE_HEADER + "=TRUE";
        }
        #endregion

        #region InitGrid
        /// <summary>
        /// InitGrid
        /// </summary>
        private void InitGrid()
        {
            BoundField field = new BoundField();
            // A stored header list takes precedence over computed months; without one, 25 monthly
            // columns are generated from the month text.
            var headerNames = Session[GRID_COLUMN_HEADER] as List<string>;
            if (headerNames == null)
            {
                // The window is 25 months ending the month before the selected one: for 2024-03,
                // minDate is 2022-02-01 and the columns run from 2022-02 to 2024-02.
                var minDate = (DateTime.Parse(this.txtStartTime.Text + "-01").AddMonths(-25)); //当前时间的前25个月
                var maxDate = (DateTime.Parse(this.txtStartTime.Text + "-13").AddMonths(-1));
                List<string> headerDate = new List<string>();
                for (int i = 0; i < 25; i++)
                {
                    // Each column date is rebuilt from minDate's year and month on day 1 and then
                    // offset by i, so i = 0 gives 2022-02 and i = 24 gives 2024-02 in the example
                    // above. Header and data field both use the yyyy-MM text, which has to equal
                    // the column names BindGrid2 adds to its table.
                    var newDate = DateTime.Parse(minDate.Year.ToString() + "-" + minDate.Month.ToString() + "-01").AddMonths(i);
                    headerDate.Add(newDate.ToString("yyyy-MM"));
                    field = new BoundField();
                    field.DataField = newDate.ToString("yyyy-MM");
                    field.DataFormatString = "{0}";
                    field.HeaderText = newDate.ToString("yyyy-MM");
                    Grid2.Columns.Add(field);
                }
                // DataKeyNames becomes the same 25 month strings.
                Grid2.DataKeyNames = headerDate.ToArray();
            }
            else  //表头重新加载(重刷表头)
            {
                for (int i = 5; i < Grid2.Columns.Count; i++)
                {
                    Grid2.Columns.RemoveAt(i);
                }
                // Each stored name serves as both header and data field, so it has to equal a
                // column name in the table BindGrid2 builds, e.g. 2023-07, or that column has no
                // matching data.
                foreach (var headerName in headerNames)
                {
                    field = new BoundField();
                    field.HeaderText = headerName;
                    field.DataField = headerName;
                    field.DataFormatString = "{0}";
                    Grid2.Columns.Add(field);
                }
            }
        }
        #endregion
        #region 是否要刷新表头
        /// <summary>
        /// 是否要刷新表头
        /// </summary>
        /// <returns>是否要刷新表头</returns>
        private bool NeedUpdateHeader()
        {
            // A missing request counts as no refresh.
            if (this.Request == null)
            {
                return false;
            }
            // Only an empty, whitespace or case-insensitive FALSE value means no refresh; any
            // other value, such as TRUE or 1, means refresh.
            var value = this.Request.QueryString[UPDATE_HEADER];
            if (string.IsNullOrWhiteSpace(value)
                || value.ToUpper().Equals("FALSE"))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Page_Init
        /// <summary>
        /// Page_Init
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Init(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so Grid2's added month columns exist each
            // time the grid is used, because columns added in code are not rebuilt by themselves.
            // The month and type come from item 0 of the session lists, defaulting to the current
            // month and "0". They are set before InitGrid because it computes its months from
            // txtStartTime.
            var getTime = (Session[GRID_TIME] as List<string>);
            var getIsSpecial = (Session[GRID_IsSpecial] as List<string>);
            txtStartTime.Text = getTime == null ? DateTime.Now.ToString("yyyy-MM") : getTime[0];
            drpIsSpecial.SelectedValue = getIsSpecial == null ? "0" : getIsSpecial[0];
            InitGrid();
        }
        #endregion

        #region BindGrid2
        /// <summary>
        /// BindGrid2
        /// </summary>
        private const string UPDATE_HEADER = "UPDATE_HEADER";
        public void BindGrid2()
        {
            var minDate = (DateTime.Parse(this.txtStartTime.Text + "-01").AddMonths(-25)); //当前时间的前25个月
            var maxDate = (DateTime.Parse(this.txtStartTime.Text + "-13").AddMonths(-1));
            var newTable = new DataTable();
            // The five fixed columns come first and are written by index 0 to 4 below; InitGrid
            // also treats the grid's columns before index 5 as fixed.
            newTable.Columns.Add("FO_NO");
            newTable.Columns.Add("Discipline");
            newTable.Columns.Add("Contractor");
            newTable.Columns.Add("Contract_Admin");
            newTable.Columns.Add("Main_Coordinator");
            List<Model.View_FC_SESRelatedData> allCoop = null;
            var table = new DataTable();
            // Value "0" takes records whose DisciplineId differs from the fixed id and the general
            // procedure; any other value takes only records with that id and the safety procedure.
            if (drpIsSpecial.SelectedValue == "0")
            {
                allCoop = Funs.DB.View_FC_SESRelatedData.Where(p=>p.DisciplineId != "ddcd51c2-1059-4cc8-8f6f-8936da88a4c4").Select(x => x).ToList();
                table = SQLHelper.GetDataTableRunText("exec FN_YearToDateReport @StartTime,@EndTime", new SqlParameter[] { new SqlParameter("@StartTime", minDate.ToString("yyyy-MM-dd")), new SqlParameter("@EndTime", maxDate.ToString("yyyy-MM-dd")) });
            }
            else
            {
                allCoop = Funs.DB.View_FC_SESRelatedData.Where(p => p.DisciplineId == "ddcd51c2-1059-4cc8-8f6f-8936da88a4c4").Select(x => x).ToList();
                table = SQLHelper.GetDataTableRunText("exec FN_Safety_YearToDateReport @StartTime,@EndTime", new SqlParameter[] { new SqlParameter("@StartTime", minDate.ToString("yyyy-MM-dd")), new SqlParameter("@EndTime", maxDate.ToString("yyyy-MM-dd")) });
            }     
            // Newtonsoft writes the DataTable as a JSON array of row objects and reads it back as
            // YearToDateModel items, matching result columns to properties by name.
            var models = JsonConvert.DeserializeObject<List<YearToDateModel>>(JsonConvert.SerializeObject(table));
            // With no records the table keeps only its five fixed columns and no rows, and the
            // grid is bound to that.
            if (allCoop.Count > 0)
            {
                int count = 0;
                foreach (var coop in allCoop)
                {
                    // Scores are matched by FO_NO only, so two records sharing an FO_NO get
                    // identical month values.
                    var oneCoops = models.Where(p => p.FO_NO == coop.FO_NO).ToList();
                    var addRow = newTable.NewRow();
                    addRow[0] = coop.FO_NO;
                    addRow[1] = coop.Discipline;
                    addRow[2] = coop.Contractor;
                    addRow[3] = coop.Contract_Admin;
                    addRow[4] = coop.Main_Coordinator;
                    for (int i = 0; i < 25; i++)
                    {
                        var newDate = DateTime.Parse(minDate.Year.ToString() + "-" + minDate.Month.ToString() + "-01").AddMonths(i);
                        //获取表头时间
                        if (count == 0)
                        {
                            // Month columns are added only while building the first row; later
                            // rows reuse them, since a DataTable's columns are shared by all its
                            // rows. Month i lands in column i + 5, after the fixed ones.
                            newTable.Columns.Add(newDate.ToString("yyyy-MM"));
                        }
                        //表格数据时间
                        var newValue = oneCoops.Where(p => p.dataMonth == (newDate.ToString("yyyy-MM"))).Count() > 0 ? oneCoops.Where(p => p.dataMonth == (newDate.ToString("yyyy-MM"))).FirstOrDefault().SumScore : "-";
                        addRow[i + 5] = newValue;
                    }
                    newTable.Rows.Add(addRow);
                    count++;
                }
            }
            // As in BindGrid1, RecordCount takes the full row count before paging.
            Grid2.RecordCount = newTable.Rows.Count;
            var newtable = GetPagedDataTable(Grid2, newTable);
            Grid2.DataSource = newtable;
            Grid2.DataBind();
        }
        #endregion

        #region 分页、排序

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new index, then rebuilds the whole table, which is queried again on every
            // page change.
            Grid2.PageIndex = e.NewPageIndex;
            BindGrid2();
        }

        protected void ddlPageSize2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value must parse as an integer or Convert.ToInt32 throws.
            Grid2.PageSize = Convert.ToInt32(ddlPageSize2.SelectedValue);
            BindGrid2();
        }
        #endregion

        #region 排序
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            // Sort state is set on Grid2 before the rebuild. The table itself is built in record
            // order, and the stored state reaches GetPagedDataTable along with the grid.
            Grid2.SortDirection = e.SortDirection;
            Grid2.SortField = e.SortField;
            BindGrid2();
        }
        #endregion
        #endregion
        #endregion

        #region Grid3

        /// <summary>
        /// Fills Grid3 with one entry per row of an extreme-scores procedure, using the same window
        /// as BindGrid1 (for 2024-03, 2024-04-01 to 2024-04-13). A score is copied only when it is
        /// extreme on its scale: from 0 up to a low bound, or exactly the maximum. Properties not
        /// copied keep whatever ExtremeScores gives them by default.
        /// </summary>
        public void BindGrid3()
        {
            string startTime, endTime;
            startTime = (DateTime.Parse(this.txtStartTime.Text + "-01").AddMonths(1)).ToString("yyyy-MM-dd");
            endTime = (DateTime.Parse(this.txtStartTime.Text + "-13").AddMonths(1)).ToString("yyyy-MM-dd");
            List<ExtremeScores> newExtremeScores = new List<ExtremeScores>();
            // Value "0" uses FN_ExtremeScoresReport and any other value
            // FN_Safety_ExtremeScoresReport; the branches differ in which thresholds apply to each
            // score column.
            if (drpIsSpecial.SelectedValue == "0")
            {
                var table = SQLHelper.GetDataTableRunText("exec FN_ExtremeScoresReport @StartTime,@EndTime", new SqlParameter[] { new SqlParameter("@StartTime", startTime), new SqlParameter("@EndTime", endTime) });
                // An empty result skips the loop, and Grid3 is bound to an empty list.
                if (table.Rows.Count > 0)
                {
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        ExtremeScores newExtremeScore = new ExtremeScores();
                        // Fields are read by column name, so the result must contain NewGuid,
                        // FO_NO, Contractor, Work_Description, UserName, Contract_Admin, DateIn,
                        // Role and the score columns read below, or the indexer throws.
                        newExtremeScore.NewGuid = table.Rows[i]["NewGuid"].ToString();
                        newExtremeScore.FO_NO = table.Rows[i]["FO_NO"].ToString();
                        newExtremeScore.Contractor = table.Rows[i]["Contractor"].ToString();
                        newExtremeScore.Work_Description = table.Rows[i]["Work_Description"].ToString();
                        newExtremeScore.User = table.Rows[i]["UserName"].ToString();
                        newExtremeScore.Contract_Admin = table.Rows[i]["Contract_Admin"].ToString();
                        // An empty DateIn, which is also what a database null gives, falls back to
                        // the current time; a non-empty value that does not parse throws.
                        newExtremeScore.DateIn = !string.IsNullOrEmpty(table.Rows[i]["DateIn"].ToString()) ? DateTime.Parse(table.Rows[i]["DateIn"].ToString()) : DateTime.Now;
                        // Role decides where scores go: exactly "User" fills TotalScore1 to
                        // TotalScore6 and TotalTimelyHonesty from Score1 to Score7, and any other
                        // role fills the six team properties from Score1 to Score6.
                        if (table.Rows[i]["Role"].ToString() == "User")
                        {
                            // Empty text skips the column. Otherwise the value is kept when it
                            // lies in 0 to 2 or equals 10: 1.5 and 10 are kept, 5 is not, and -1
                            // passes the first test but fails the >= 0 check. A non-numeric value
                            // makes Convert.ToDecimal throw.
                            if (table.Rows[i]["Score1"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score1"]) <= 2 || Convert.ToDecimal(table.Rows[i]["Score1"]) == 10)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score1"]) >= 0)
                                    {
                                        newExtremeScore.TotalScore1 = table.Rows[i]["Score1"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score2"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score2"]) <= 2 || Convert.ToDecimal(table.Rows[i]["Score2"]) == 10)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score2"]) >= 0)
                                    {
                                        newExtremeScore.TotalScore2 = table.Rows[i]["Score2"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score3"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score3"]) <= 2 || Convert.ToDecimal(table.Rows[i]["Score3"]) == 10)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score3"]) >= 0)
                                    {
                                        newExtremeScore.TotalScore3 = table.Rows[i]["Score3"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score4"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score4"]) <= 2 || Convert.ToDecimal(table.Rows[i]["Score4"]) == 10)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score4"]) >= 0)
                                    {
                                        newExtremeScore.TotalScore4 = table.Rows[i]["Score4"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score5"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score5"]) <= 2 || Convert.ToDecimal(table.Rows[i]["Score5"]) == 10)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score5"]) >= 0)
                                    {
                                        newExtremeScore.TotalScore5 = table.Rows[i]["Score5"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score6"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score6"]) <= 2 || Convert.ToDecimal(table.Rows[i]["Score6"]) == 10)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score6"]) >= 0)
                                    {
                                        newExtremeScore.TotalScore6 = table.Rows[i]["Score6"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score7"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score7"]) <= 2 || Convert.ToDecimal(table.Rows[i]["Score7"]) == 10)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score7"]) >= 0)
                                    {
                                        newExtremeScore.TotalTimelyHonesty = table.Rows[i]["Score7"].ToString();
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (table.Rows[i]["Score1"].ToString() != "")
                            {
                                // Other roles in this branch keep a value in 0 to 1 or exactly 5
                                // for every column: 0.5 and 5 are kept, 2 is not.
                                if (Convert.ToDecimal(table.Rows[i]["Score1"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score1"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score1"]) >= 0)
                                    {
                                        newExtremeScore.CTSSTotalScore = table.Rows[i]["Score1"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score2"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score2"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score2"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score2"]) >= 0)
                                    {
                                        newExtremeScore.CTSCTotalScore = table.Rows[i]["Score2"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score3"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score3"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score3"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score3"]) >= 0)
                                    {
                                        newExtremeScore.MainCoordinatorTotalScore = table.Rows[i]["Score3"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score4"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score4"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score4"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score4"]) >= 0)
                                    {
                                        newExtremeScore.UserRepresentativeTotalScore = table.Rows[i]["Score4"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score5"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score5"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score5"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score5"]) >= 0)
                                    {
                                        newExtremeScore.CTSTScore = table.Rows[i]["Score5"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score6"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score6"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score6"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score6"]) >= 0)
                                    {
                                        newExtremeScore.CTEDTotalScore = table.Rows[i]["Score6"].ToString();
                                    }
                                }
                            }
                        }
                        // Each source row yields exactly one entry, even when none of its scores
                        // qualified.
                        newExtremeScores.Add(newExtremeScore);
                    }
                }
            }
            else
            {
                var table = SQLHelper.GetDataTableRunText("exec FN_Safety_ExtremeScoresReport @StartTime,@EndTime", new SqlParameter[] { new SqlParameter("@StartTime", startTime), new SqlParameter("@EndTime", endTime) });
                if (table.Rows.Count > 0)
                {
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        ExtremeScores newExtremeScore = new ExtremeScores();
                        newExtremeScore.NewGuid = table.Rows[i]["NewGuid"].ToString();
                        newExtremeScore.FO_NO = table.Rows[i]["FO_NO"].ToString();
                        newExtremeScore.Contractor = table.Rows[i]["Contractor"].ToString();
                        newExtremeScore.Work_Description = table.Rows[i]["Work_Description"].ToString();
                        newExtremeScore.User = table.Rows[i]["UserName"].ToString();
                        newExtremeScore.Contract_Admin = table.Rows[i]["Contract_Admin"].ToString();
                        newExtremeScore.DateIn = !string.IsNullOrEmpty(table.Rows[i]["DateIn"].ToString()) ? DateTime.Parse(table.Rows[i]["DateIn"].ToString()) : DateTime.Now;
                        // In the safety branch each User column has its own rule: Score1, Score5
                        // and Score6 keep 0 to 1 or 5, while Score2, Score3 and Score7 keep 0 to 2
                        // or 10. Score4 is not read here, so TotalScore4 keeps its default.
                        if (table.Rows[i]["Role"].ToString() == "User")
                        {
                            if (table.Rows[i]["Score1"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score1"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score1"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score1"]) >= 0)
                                    {
                                        newExtremeScore.TotalScore1 = table.Rows[i]["Score1"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score2"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score2"]) <= 2 || Convert.ToDecimal(table.Rows[i]["Score2"]) == 10)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score2"]) >= 0)
                                    {
                                        newExtremeScore.TotalScore2 = table.Rows[i]["Score2"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score3"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score3"]) <= 2 || Convert.ToDecimal(table.Rows[i]["Score3"]) == 10)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score3"]) >= 0)
                                    {
                                        newExtremeScore.TotalScore3 = table.Rows[i]["Score3"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score5"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score5"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score5"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score5"]) >= 0)
                                    {
                                        newExtremeScore.TotalScore5 = table.Rows[i]["Score5"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score6"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score6"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score6"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score6"]) >= 0)
                                    {
                                        newExtremeScore.TotalScore6 = table.Rows[i]["Score6"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score7"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score7"]) <= 2 || Convert.ToDecimal(table.Rows[i]["Score7"]) == 10)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score7"]) >= 0)
                                    {
                                        newExtremeScore.TotalTimelyHonesty = table.Rows[i]["Score7"].ToString();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Other roles here mix three scales: Score1 and Score4 keep 0 to 3 or
                            // 15, Score3 keeps 0 to 2 or 10, and Score2, Score5 and Score6 keep 0
                            // to 1 or 5. For example, 3 and 15 pass on Score1 while 4 does not.
                            if (table.Rows[i]["Score1"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score1"]) <= 3 || Convert.ToDecimal(table.Rows[i]["Score1"]) == 15)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score1"]) >= 0)
                                    {
                                        newExtremeScore.CTSSTotalScore = table.Rows[i]["Score1"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score2"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score2"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score2"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score2"]) >= 0)
                                    {
                                        newExtremeScore.CTSCTotalScore = table.Rows[i]["Score2"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score3"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score3"]) <= 2 || Convert.ToDecimal(table.Rows[i]["Score3"]) == 10)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score3"]) >= 0)
                                    {
                                        newExtremeScore.MainCoordinatorTotalScore = table.Rows[i]["Score3"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score4"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score4"]) <= 3 || Convert.ToDecimal(table.Rows[i]["Score4"]) == 15)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score4"]) >= 0)
                                    {
                                        newExtremeScore.UserRepresentativeTotalScore = table.Rows[i]["Score4"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score5"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score5"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score5"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score5"]) >= 0)
                                    {
                                        newExtremeScore.CTSTScore = table.Rows[i]["Score5"].ToString();
                                    }
                                }
                            }
                            if (table.Rows[i]["Score6"].ToString() != "")
                            {
                                if (Convert.ToDecimal(table.Rows[i]["Score6"]) <= 1 || Convert.ToDecimal(table.Rows[i]["Score6"]) == 5)
                                {
                                    if (Convert.ToDecimal(table.Rows[i]["Score6"]) >= 0)
                                    {
                                        newExtremeScore.CTEDTotalScore = table.Rows[i]["Score6"].ToString();
                                    }
                                }
                            }
                        }
                        // As in the general branch, every source row adds one entry, whatever its
                        // scores.
                        newExtremeScores.Add(newExtremeScore);
                    }
                }
            }
            // The list of entries goes to GetPagedDataTable instead of a DataTable; RecordCount is
            // the full list size, as for the other grids.
            Grid3.RecordCount = newExtremeScores.Count;
            var tablenewtable = GetPagedDataTable(Grid3, newExtremeScores);
            Grid3.DataSource = tablenewtable;
            Grid3.DataBind();
        }

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid3_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new index, then reruns the procedure and rebuilds the list.
            Grid3.PageIndex = e.NewPageIndex;
            BindGrid3();
        }

        protected void ddlPageSize3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value must parse as an integer or Convert.ToInt32 throws.
            Grid3.PageSize = Convert.ToInt32(ddlPageSize3.SelectedValue);
            BindGrid3();
        }
        #endregion

        #region 排序
        protected void Grid3_Sort(object sender, GridSortEventArgs e)
        {
            // Sort state is stored on Grid3 before the list is rebuilt and handed to
            // GetPagedDataTable with the grid.
            Grid3.SortDirection = e.SortDirection;
            Grid3.SortField = e.SortField;
            BindGrid3();
        }
        #endregion

        #endregion
    }
}
