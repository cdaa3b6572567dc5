/*
 * Serves a report page with four tabbed grids over project-control database views, and builds two
 * Excel exports on background threads. Search, tab, paging and sort events each rebuild one grid's
 * parameterised SQL from the filter boxes. Grid4 and the weekly export turn pairs of dates into
 * lettered week marks stored in year-week columns; InitGrid creates the matching grid columns on
 * every request. Each export button builds its query or lists on the request thread, then starts a
 * thread that fills a workbook template from File\Excel row by row and saves a copy in a new
 * folder. Progress and the finished path live in the clicking user's session through percent and
 * url, which the static page methods read while the browser polls. The reset at the start of each
 * click must run on the request thread, because that first use is what stores the session for the
 * worker.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using System.Data.SqlClient;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;
using System.Drawing;
using NPOI.SS.Util;
using NPOI.HSSF.Util;
using System.Globalization;
using System.Web;

using BLL;

namespace FineUIPro.Web.Report
{
    public partial class OverviewReport : PageBase
    {
        /// <summary>
        /// 百分比，存在导出用户自己的会话里
        /// </summary>
        public int percent { get { return Convert.ToInt32(ExportSession["OverviewReport_percent"]); } set { ExportSession["OverviewReport_percent"] = value; } }
        /// <summary>
        /// 下载路径，存在导出用户自己的会话里
        /// </summary>
        public string url { get { return Convert.ToString(ExportSession["OverviewReport_url"]); } set { ExportSession["OverviewReport_url"] = value; } }
        /// <summary>
        /// The export thread still writes after the request has ended, so the session is taken
        /// once while the request runs and kept for it.
        /// </summary>
        private System.Web.SessionState.HttpSessionState exportSession;
        /// <summary>
        /// The first read stores the page's Session in exportSession, and every later read returns
        /// that stored object. Because of this, percent and url written from the export thread
        /// still land in the session of the user who clicked. That first read must happen while the
        /// request is running. Each export click makes it by resetting percent and url before it
        /// starts its thread.
        /// </summary>
        private System.Web.SessionState.HttpSessionState ExportSession { get { return exportSession ?? (exportSession = Session); } }
        #region 拿到进度百分比
        /// <summary>
        /// 拿到进度百分比
        /// </summary>
        /// <returns></returns>
        /// 
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static int getPercent()
        {
            // Read from the caller's session, so each user sees the progress of the export they
            // started. The export thread raises it, and the page polls it while the thread runs.
            return Convert.ToInt32(HttpContext.Current.Session["OverviewReport_percent"]);
        }

        /// <summary>
        /// Page methods are static and have no page instance, so this reads the session key
        /// directly instead of going through the url property. The key has to stay identical to the
        /// one that url writes, or the poll never sees a path.
        /// </summary>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static string getUrl()
        {
            // Stays empty until the export thread has written this user's workbook. It then holds
            // the path relative to the site root.
            return Convert.ToString(HttpContext.Current.Session["OverviewReport_url"]);
        }
        #endregion
        #region Page_Load
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so Grid4's week columns exist before any
            // event handler binds it. Only the reset, the permission check and the first binding
            // are limited to the first load.
            InitGrid();
            if (!IsPostBack)
            {
                // Resets the user's progress on first load so the page does not start from an
                // earlier export's values.
                percent = 0;
                url = "";

                // Export buttons are revealed only if GetButtonPower finds the Export right for
                // the current user. This check runs only on the first load, before the initial
                // binding.
                this.GetButtonPower();
                // Grid1 is the grid that btnSearch_Click and TabStrip1_TabIndexChanged also bind
                // when tab 0 is active.
                this.BindGrid1();
            }
        }
        /// <summary>
        /// 初始化controls
        /// </summary>
        private void InitGrid()
        {
            // Builds one group column per year for five years, and one 50-pixel bound column per
            // week inside each group. Each column's DataField is the year-week name that BindGrid4
            // gives the columns it adds to its table.
            GregorianCalendar gc = new GregorianCalendar();
            // i takes the values -3, -2, -1, 0 and 1, so the groups run from three years back to
            // next year. BindGrid4, GaExport and Export use the same range, and they must change
            // together with this loop or columns and data stop matching.
            for (int i = -3; i < 2; i++)
            {
                // 31 December is used because its week number equals the number of weeks the year
                // has under the week rule used below.
                System.DateTime toDate = new System.DateTime(System.DateTime.Now.Year + i, 12, 31);

                FineUIPro.GroupField gfTitle = new FineUIPro.GroupField();
                gfTitle.TextAlign = FineUIPro.TextAlign.Center;
                gfTitle.HeaderText = toDate.Year.ToString() ?? "";
                // With CalendarWeekRule.FirstDay and Monday as first day, week 1 is the
                // Monday-to-Sunday week that holds 1 January, however few of its days fall in the
                // new year. As a result the last week number is 53, or 54 when a 366-day year
                // starts on a Sunday. For a 365-day year starting on a Monday, 31 December is
                // itself a Monday and falls in week 53.
                for (int j = 1; j <= gc.GetWeekOfYear(toDate, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday); j++)
                {
                    FineUIPro.BoundField bf1 = new FineUIPro.BoundField();
                    // The key is the year, a hyphen and the unpadded week number, so week 7 gives
                    // a name ending in "-7", not "-07". BindGrid4's column names and the keys it
                    // writes marks to must be built the same way, or the cells stay empty.
                    bf1.DataField = toDate.Year.ToString() + "-" + j.ToString();
                    bf1.DataFormatString = "{0}";
                    bf1.HeaderText = j.ToString() ?? "";
                    // Narrow fixed width; with 53 or 54 weeks per year and five years, the grid
                    // holds over 260 week columns.
                    bf1.Width = Unit.Pixel(50);
                    gfTitle.Columns.Add(bf1);
                }
                // Columns.Add appends, so the year groups come after any columns Grid4 already
                // has.
                this.Grid4.Columns.Add(gfTitle);
            }
        }
        #endregion
        #region TabChanged
        /// <summary>
        /// TabChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TabStrip1_TabIndexChanged(object sender, EventArgs e)
        {
            // Only the Overview query filters on the project manager, engineering manager and
            // engineer boxes. These boxes are therefore shown for tab 0 and hidden for the other
            // tabs, whose queries use the job number alone. Hiding a box does not clear its text.
            if (this.TabStrip1.ActiveTabIndex == 0)
            {
                this.txtProjectManger.Hidden = false;
                this.txtEngineer.Hidden = false;
                this.txtEngineeringManager.Hidden = false;
                this.BindGrid1();
            }
            else if (this.TabStrip1.ActiveTabIndex == 1)
            {
                // Hidden boxes still keep their values, so switching back to tab 0 applies
                // whatever was typed before.
                this.txtProjectManger.Hidden = true;
                this.txtEngineer.Hidden = true;
                this.txtEngineeringManager.Hidden = true;
                this.BindGrid2();
            }
            else if (this.TabStrip1.ActiveTabIndex == 2)
            {
                this.txtProjectManger.Hidden = true;
                this.txtEngineer.Hidden = true;
                this.txtEngineeringManager.Hidden = true;
                this.BindGrid3();
            }
            else if (this.TabStrip1.ActiveTabIndex == 3)
            {
                this.txtProjectManger.Hidden = true;
                this.txtEngineer.Hidden = true;
                this.txtEngineeringManager.Hidden = true;
                this.BindGrid4();
            }
        }
        #endregion

        #region btnSearch_Click
        /// <summary>
        /// btnSearch_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Rebinds only the grid of the active tab with the current filter values. The other
            // grids keep their old rows until their tab is selected, and selecting a tab rebinds
            // that grid as well.
            if (this.TabStrip1.ActiveTabIndex == 0)
            {
                this.BindGrid1();
            }
            else if (this.TabStrip1.ActiveTabIndex == 1)
            {
                this.BindGrid2();
            }
            else if (this.TabStrip1.ActiveTabIndex == 2)
            {
                this.BindGrid3();
            }
            else if (this.TabStrip1.ActiveTabIndex == 3)
            {
                this.BindGrid4();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// Overview Report
        /// </summary>
        private void BindGrid1()
        {
            // WHERE 1=1 lets each optional filter below be appended with a leading AND, whether or
            // not an earlier filter was added. With all boxes empty the query returns the whole
            // view.
            string strSql = "SELECT * FROM VIEW_Report_Overview WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();

            if (!string.IsNullOrEmpty(txtJobNo.Text.Trim()))
            {
                // The job number matches as a prefix, because only a trailing % is added. Typing
                // 12 matches 12 and 123 but not 312. The text travels as a parameter value rather
                // than being pasted into the SQL.
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", txtJobNo.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(txtProjectManger.Text.Trim()))
            {
                // Name filters match anywhere in the column, because the value is wrapped in % on
                // both sides. Whether letter case matters depends on the database collation.
                strSql += " AND ProjectControl_ProjectManager LIKE @ProjectManager ";
                listStr.Add(new SqlParameter("@ProjectManager", "%" + txtProjectManger.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(txtEngineeringManager.Text.Trim()))
            {
                strSql += " AND ProjectControl_EMManager LIKE @EngineeringManager ";
                listStr.Add(new SqlParameter("@EngineeringManager", "%" + txtEngineeringManager.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(txtEngineer.Text.Trim()))
            {
                strSql += " AND Engineer LIKE @Engineer ";
                listStr.Add(new SqlParameter("@Engineer", "%" + txtEngineer.Text.Trim() + "%"));
            }


            // Parameters are bound by name, so their order in the list does not have to follow the
            // order of the conditions.
            SqlParameter[] parameter = listStr.ToArray();

            // The whole filtered result is loaded into memory. Its row count becomes RecordCount
            // before the table is passed, together with Grid1, to GetPagedDataTable, and the grid
            // shows whatever that call returns.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            this.Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion
        #region 排序
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {

            // Sort field and direction are stored on Grid1 before rebinding. The SQL has no ORDER
            // BY, and BindGrid1 hands Grid1 itself to GetPagedDataTable.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid1();
        }
        #endregion
        #region 分页
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored on the grid first for the same reason: binding takes
            // its settings from the grid.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid1();
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// Permit_General
        /// </summary>
        private void BindGrid2()
        {
            // Keeps only rows where at least one of the seven listed permit columns holds
            // something other than "-". The export code treats "-" as "no date" and never parses
            // it. Rows with "-" in all seven columns are left out. Columns such as ConstPermit,
            // which the export also writes, are not part of this test.
            string strSql = "SELECT * FROM View_Report_PermitGeneral WHERE (EnvAssess!='-' OR EnergySaving!='-' \r\n" +
                "                                       OR  ProjectRegistr!='-' OR PlanningPermit!='-'\r\n" +
                "                                       OR SafetyConReview!='-' OR SafetyDesginReview !='-' OR FFDesginReview!='-') ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Grids 2 to 4 filter on the job-number prefix only. The manager and engineer boxes
            // are ignored here, even when they still hold text.
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            // Same load-count-slice sequence as BindGrid1, applied to Grid2.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            this.Grid2.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid2, tb);
            Grid2.DataSource = table;
            Grid2.DataBind();
        }
        #endregion
        #region 分页排序
        protected void Grid2_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Page index is stored before rebinding, as for Grid1.
            this.Grid2.PageIndex = e.NewPageIndex;
            this.BindGrid2();
        }
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            Grid2.SortDirection = e.SortDirection;
            Grid2.SortField = e.SortField;
            this.BindGrid2();
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// Permit_Pressure Piping & Vesse
        /// </summary>
        private void BindGrid3()
        {
            // No condition besides the optional job-number prefix, so every row of the pressure
            // piping and vessel view is shown.
            string strSql = "SELECT * FROM View_Report_Permit_PressurePipingVesse WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            this.Grid3.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid3, tb);
            Grid3.DataSource = table;
            Grid3.DataBind();
        }
        #endregion
        #region 分页排序
        /// <summary>
        ///    PageIndexChange
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid3_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Page index is stored before rebinding, as for Grid1.
            this.Grid3.PageIndex = e.NewPageIndex;
            this.BindGrid3();
        }
        protected void Grid3_Sort(object sender, GridSortEventArgs e)
        {
            Grid3.SortDirection = e.SortDirection;
            Grid3.SortField = e.SortField;
            this.BindGrid3();
        }
        #endregion
        #region 数据绑定
        /// <summary>
        /// Schedule Gantt Bar
        /// </summary>
        private void BindGrid4()
        {
            // Loads the Gantt rows for the job-number prefix. It then adds one string column per
            // week for the same five years as InitGrid, so every week column the grid declares has
            // a field to bind to.
            string strSql = "SELECT * FROM View_Report_ScheduleGanttBar WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            // The view's own columns come first; the week columns are appended after them below.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            GregorianCalendar gc = new GregorianCalendar();
            // Same five-year range as InitGrid; the names must match InitGrid's DataField values
            // one for one.
            for (int k = -3; k < 2; k++)
            {
                System.DateTime toDate = new System.DateTime(System.DateTime.Now.Year + k, 12, 31);
                for (int j = 1; j <= gc.GetWeekOfYear(toDate, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday); j++)
                {
                    // The column names must equal the grid's DataFields and the keys built in the
                    // marking loop below.
                    tb.Columns.Add(toDate.Year.ToString() + "-" + j.ToString(), System.Type.GetType("System.String"));
                }
            }

            // For each row, four date pairs mark the weeks between them with a letter. A runs from
            // ReceiveDate to ApprovalDate, B from ApprovalDate to ConstMECivilStart, C from
            // ConstMECivilStart to DEMECivilEnd, and D from DEMECivilEnd to ConstMECivilEnd. The
            // letters are written in that order, so where ranges overlap the later letter is the
            // one left in the cell.
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                try
                {
                    object orginalStart = tb.Rows[i]["ReceiveDate"];
                    object orginalEnd = tb.Rows[i]["ApprovalDate"];

                    object civilStart = tb.Rows[i]["ConstMECivilStart"];
                    object civilEnd = tb.Rows[i]["DEMECivilEnd"];
                    object mecStart = tb.Rows[i]["ConstMECivilEnd"];

                    // The is DateTime checks skip a pair when either value is DBNull or not a
                    // date. A missing date leaves out only the bars that need it; the other bars
                    // are still drawn.
                    if (orginalStart is DateTime && orginalEnd is DateTime)
                    {
                        // Steps one week at a time from the start while the step is still before
                        // the end, so the end date's own week is marked only if a step lands in
                        // it. Example: a start on a Wednesday and an end on the Monday twelve days
                        // later. This marks the start week and the next week, but not the week
                        // holding that Monday. An end on or before the start marks nothing.
                        for (DateTime m = (DateTime)orginalStart, n = (DateTime)orginalEnd; m < n; m = m.AddDays(7))
                        {
                            // Dates outside the five years have no column, so Contains skips them
                            // instead of letting the row indexer throw. The key uses m.Year with
                            // the same week rule as the columns, so the days of a week that
                            // straddles New Year split between the last week of one year and week
                            // 1 of the next, as the columns do.
                            if (tb.Columns.Contains(m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()))
                            {
                                tb.Rows[i][m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()] = "A";
                            }
                        }
                    }
                    // The B bar starts on the same date the A bar ends on, so the two bars meet
                    // without a gap.
                    if (orginalEnd is DateTime && civilStart is DateTime)
                    {
                        for (DateTime m = (DateTime)orginalEnd, n = (DateTime)civilStart; m < n; m = m.AddDays(7))
                        {
                            if (tb.Columns.Contains(m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()))
                            {
                                tb.Rows[i][m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()] = "B";
                            }
                        }
                    }
                    // The C bar runs from ConstMECivilStart to DEMECivilEnd, read into civilStart
                    // and civilEnd.
                    if (civilStart is DateTime && civilEnd is DateTime)
                    {
                        for (DateTime m = (DateTime)civilStart, n = (DateTime)civilEnd; m < n; m = m.AddDays(7))
                        {
                            if (tb.Columns.Contains(m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()))
                            {
                                tb.Rows[i][m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()] = "C";
                            }
                        }
                    }
                    // The D bar runs from DEMECivilEnd to ConstMECivilEnd, held in the variables
                    // civilEnd and mecStart as they are named.
                    if (civilEnd is DateTime && mecStart is DateTime)
                    {
                        for (DateTime m = (DateTime)civilEnd, n = (DateTime)mecStart; m < n; m = m.AddDays(7))
                        {
                            if (tb.Columns.Contains(m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()))
                            {
                                tb.Rows[i][m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()] = "D";
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // An exception while marking one row keeps the marks already written for that
                    // row and moves on to the next row. continue is the last statement of the loop
                    // body, so it acts the same as falling through.
                    continue;
                }

            }
            // Marking never adds or removes rows, so the count still equals the query's row count.
            this.Grid4.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid4, tb);
            Grid4.DataSource = table;
            Grid4.DataBind();
        }
        #endregion
        #region 分页
        /// <summary>
        ///    PageIndexChange
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid4_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Page index is stored before rebinding. BindGrid4 queries the view and rebuilds the
            // week marks on every page change.
            this.Grid4.PageIndex = e.NewPageIndex;
            this.BindGrid4();
        }
        protected void Grid4_Sort(object sender, GridSortEventArgs e)
        {
            Grid4.SortDirection = e.SortDirection;
            Grid4.SortField = e.SortField;
            this.BindGrid4();
        }
        #endregion
        #region Excel 输出
        protected void btnGaExport_Click(object sender, EventArgs e)
        {

            // Resets this user's progress and path before the worker starts, so a poll cannot pick
            // up the previous export's file. This is also the first use of the session on this
            // request, which stores it for the worker thread.
            percent = 0;
            url = "";

            // The query is built here on the request thread because it reads txtJobNo. The worker
            // only receives the finished SQL text and parameters.
            string strSql = "SELECT * FROM View_GaReport_ScheduleGanttBar WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }
            // Rows come back sorted by job number, descending, and the sheet receives them in that
            // order.
            strSql += " order by ProjectControl_JobNo desc";

            SqlParameter[] parameter = listStr.ToArray();

            // The export runs on a separate thread so the click returns at once. The lambda
            // captures strSql and parameter, and it also captures the page instance, through
            // percent and GaExport.
            System.Threading.Thread thread = new System.Threading.Thread(
          () =>
          {
              try
              {
                  GaExport(strSql, parameter);
              }
              catch (Exception)
              {
                  // Any exception ends the export with percent at 100 and url still empty. That
                  // combination is what a poll sees after a failure.
                  percent = 100;
              }
          }
     );
            // From here the request and the worker run side by side. The worker touches only the
            // captured SQL, the session stored by ExportSession, and files under the application
            // path.
            thread.Start();
            // Registers the client call showProcessBar for when this postback's response arrives.
            // The worker may still be running at that point.
            PageContext.RegisterStartupScript("showProcessBar()");
        }

        private void GaExport(string strSql, SqlParameter[] parameter)
        {
            // Runs the query on the worker thread. tbcount is kept for the progress formula, and
            // it is only divided by inside the rows-present check further down.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            int tbcount = tb.Rows.Count;

            // Template and output folders are built from the application's physical root, so the
            // files live under the site's File\Excel folder.
            string excelPath = HttpRuntime.AppDomainAppPath + "File\\Excel\\";
            string fileName = excelPath + "P31_GanttReport.xlsx";
            string filePath;
            //创建文件目录
            filePath = excelPath + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            // Each export gets its own folder, named from the current time and a new GUID. Two
            // exports started in the same second still write to different folders, so output files
            // never overwrite each other.
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            // The file name repeats a time stamp; the folder name alone already makes the path
            // unique.
            string outFileName = filePath + "P31_GanttReport_" + System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx";
            // The template P31_GanttReport.xlsx must exist in File\Excel. It must contain a sheet
            // named Schedule_Gantt_Bar whose rows 0 and 1 already exist, because the header code
            // calls GetRow(0) and GetRow(1) without checking for null. The template is only read;
            // the result goes to outFileName.
            XSSFWorkbook hssfworkbook = new XSSFWorkbook(new FileStream(fileName, FileMode.Open, FileAccess.Read), false);
            XSSFFont font = (XSSFFont)hssfworkbook.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 10;

            IDataFormat format = hssfworkbook.CreateDataFormat();
            ICellStyle _cellStyle = hssfworkbook.CreateCellStyle();
            _cellStyle.VerticalAlignment = VerticalAlignment.Center;
            _cellStyle.Alignment = HorizontalAlignment.Right;
            _cellStyle.DataFormat = format.GetFormat("#,##0.00");
            _cellStyle.SetFont(font);

            ICellStyle _cellStyle1 = hssfworkbook.CreateCellStyle();
            _cellStyle1.DataFormat = format.GetFormat("yyyy/m/d");
            _cellStyle1.SetFont(font);

            XSSFCellStyle styleYellow = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleYellow.FillPattern = FillPattern.SolidForeground;
            XSSFColor colorY = new XSSFColor();
            byte[] colorbyteY = new byte[3] { 250, 250, 210 };
            colorY.SetRgb(colorbyteY);
            styleYellow.SetFillForegroundColor(colorY);
            XSSFFont fontY = (XSSFFont)hssfworkbook.CreateFont();
            fontY.FontName = "sans-serif";
            fontY.FontHeightInPoints = 10;
            fontY.Color = HSSFColor.Black.Index;
            styleYellow.VerticalAlignment = VerticalAlignment.Center;
            styleYellow.Alignment = HorizontalAlignment.Center;
            styleYellow.SetFont(fontY);

            XSSFCellStyle styleYellow2 = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleYellow2.FillPattern = FillPattern.SolidForeground;
            XSSFColor colorY2 = new XSSFColor();
            byte[] colorbyteY2 = new byte[3] { 250, 250, 210 };
            colorY2.SetRgb(colorbyteY2);
            styleYellow2.SetFillForegroundColor(colorY2);
            XSSFFont fontY2 = (XSSFFont)hssfworkbook.CreateFont();
            fontY2.FontName = "sans-serif";
            fontY2.FontHeightInPoints = 10;
            fontY2.Color = HSSFColor.Red.Index;
            styleYellow2.VerticalAlignment = VerticalAlignment.Center;
            styleYellow2.Alignment = HorizontalAlignment.Center;
            styleYellow2.SetFont(fontY2);

            XSSFCellStyle styleRed = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleRed.FillPattern = FillPattern.SolidForeground;
            XSSFColor colorR = new XSSFColor();
            byte[] colorbyteR = new byte[3] { 244, 164, 96 };
            colorR.SetRgb(colorbyteR);
            styleRed.SetFillForegroundColor(colorR);
            XSSFFont fontR = (XSSFFont)hssfworkbook.CreateFont();
            fontR.FontName = "sans-serif";
            fontR.FontHeightInPoints = 10;
            fontR.Color = HSSFColor.Red.Index;
            styleRed.VerticalAlignment = VerticalAlignment.Center;
            styleRed.Alignment = HorizontalAlignment.Center;
            styleRed.SetFont(fontR);

            XSSFCellStyle styleWhite = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleWhite.FillPattern = FillPattern.SolidForeground;
            XSSFColor color = new XSSFColor();
            byte[] colorbyte = new byte[3] { 255, 255, 255 };
            color.SetRgb(colorbyte);
            styleWhite.SetFillForegroundColor(color);
            XSSFFont fontW = (XSSFFont)hssfworkbook.CreateFont();
            fontW.FontName = "sans-serif";
            fontW.FontHeightInPoints = 10;
            fontW.Color = HSSFColor.Red.Index;
            styleWhite.VerticalAlignment = VerticalAlignment.Center;
            styleWhite.Alignment = HorizontalAlignment.Center;
            styleWhite.SetFont(fontW);

            XSSFCellStyle styleLR = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleLR.FillPattern = FillPattern.SolidForeground;
            XSSFColor color2 = new XSSFColor();
            byte[] colorbyte2 = new byte[3] { 244, 164, 96 };
            color2.SetRgb(colorbyte2);
            styleLR.SetFillForegroundColor(color2);
            styleLR.SetFont(font);

            XSSFCellStyle styleLR2 = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleLR2.FillPattern = FillPattern.SolidForeground;
            XSSFColor color3 = new XSSFColor();
            byte[] colorbyte3 = new byte[3] { 244, 164, 96 };
            color3.SetRgb(colorbyte3);
            styleLR2.SetFillForegroundColor(color3);
            styleLR2.DataFormat = format.GetFormat("yyyy/m/d");
            styleLR2.SetFont(font);

            var sheets2 = (XSSFSheet)hssfworkbook.GetSheet("Schedule_Gantt_Bar");

            GregorianCalendar gc = new GregorianCalendar();

            // Adds sixty string columns, twelve per year for the same five years, named year-month
            // with an unpadded month, so March ends in "-3". This sheet is monthly, while Grid4
            // and the Export sheet are weekly.
            for (int i = -3; i < 2; i++)
            {
                System.DateTime toDate = new System.DateTime(System.DateTime.Now.Year + i, 12, 31);
                // GetMonth on 31 December is always 12, so every year gets months 1 to 12.
                for (int j = 1; j <= gc.GetMonth(toDate); j++)
                {
                    // The month columns go after the view's own columns. The sheet-writing loop
                    // depends on where they start.
                    tb.Columns.Add(toDate.Year.ToString() + "-" + j.ToString(), System.Type.GetType("System.String"));
                }
            }

            // For each row, two monthly bars are computed. The C bar covers the active window from
            // RevisedStartCC/CM to RevisedEndCC/CM and carries PlanHours_S spread per month. The A
            // bar covers the revised window and carries PlanHours_ACP per month. A is written
            // after C, so in months both bars cover, the cell ends up with the A value.
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                try
                {
                    // The variable names aside, orginalStart holds PlanHours_ACP hours and
                    // orginalEnd holds PlanHours_S hours, not dates.
                    object orginalStart = tb.Rows[i]["PlanHours_ACP"];
                    object orginalEnd = tb.Rows[i]["PlanHours_S"];

                    object civilRevised = tb.Rows[i]["Detail_Eng_Civil_ReviseStart"];
                    object mecRevised = tb.Rows[i]["Detail_Eng_MechEI_ReviseStart"];
                    object civliPlan = tb.Rows[i]["RP_Detail_Eng_Civil_Sch_Start"];
                    object mecPlan = tb.Rows[i]["RP_Detail_Eng_Mech_EI_Sch_Start"];
                    object revisedStart = tb.Rows[i]["RevisedStartA"];

                    object civilRevisedEnd = tb.Rows[i]["Detail_Eng_Civil_ReviseEnd"];
                    object mecRevisedEnd = tb.Rows[i]["Detail_Eng_MechEI_ReviseEnd"];
                    object civliPlanEnd = tb.Rows[i]["RP_Detail_Eng_Civil_Sch_End"];
                    object mecPlanEnd = tb.Rows[i]["RP_Detail_Eng_Mech_EI_Sch_End"];
                    object revisedEnd = tb.Rows[i]["RevisedEndA"];

                    object activePlanStart = tb.Rows[i]["RevisedStartCC"];
                    object activeMechStart = tb.Rows[i]["RevisedStartCM"];
                    object activePlanEnd = tb.Rows[i]["RevisedEndCC"];
                    object activeMechEnd = tb.Rows[i]["RevisedEndCM"];

                    // A DBNull value prints as an empty string and becomes 0 hours. Any other
                    // value goes through Convert.ToInt32, which rounds a fractional number to the
                    // nearest whole number with ties to the even one, so 12.5 becomes 12.
                    int orginal = orginalStart.ToString() != "" ? Convert.ToInt32(orginalStart) : 0;
                    int plan = orginalEnd.ToString() != "" ? Convert.ToInt32(orginalEnd) : 0;

                    DateTime? revisedstart_DateTime = null;
                    DateTime? plan_DateTime1 = null;
                    DateTime? plan_DateTime2 = null;
                    DateTime? planEnd_DateTime1 = null;
                    DateTime? planEnd_DateTime2 = null;
                    DateTime? revised_DateTime = null;

                    DateTime? activePlanStart_Time = null;
                    DateTime? activePlanEnd_Time = null;

                    // The A bar's start is RevisedStartA when present. Otherwise the civil start
                    // is RP_Detail_Eng_Civil_Sch_Start, falling back to
                    // Detail_Eng_Civil_ReviseStart, and the mechanical start is picked the same
                    // way from the Mech columns. The earlier of the two is used. With only one
                    // available, that one is used; with none, the A bar is skipped.
                    if (revisedStart.ToString() != "")
                    {
                        // The cast needs the column to hold a DateTime; any other non-empty value
                        // throws. All casts run before the first write to the row, so such a row
                        // gets no bars at all, and the catch moves on to the next row.
                        revisedstart_DateTime = (DateTime)revisedStart;
                    }
                    else
                    {
                        // The RP_ schedule column is preferred; the ReviseStart column is used
                        // only when the schedule column is empty.
                        if (civliPlan.ToString() != "")
                        {
                            plan_DateTime1 = (DateTime)civliPlan;
                        }
                        else if (civilRevised.ToString() != "")
                        {
                            plan_DateTime1 = (DateTime)civilRevised;
                        }
                        if (mecPlan.ToString() != "")
                        {
                            plan_DateTime2 = (DateTime)mecPlan;
                        }
                        else if (mecRevised.ToString() != "")
                        {
                            plan_DateTime2 = (DateTime)mecRevised;
                        }

                        // When both candidates exist, the earlier one wins. Equal dates take the
                        // mechanical one, which is the same value.
                        if (plan_DateTime1 != null && plan_DateTime2 != null)
                        {
                            if (plan_DateTime1 < plan_DateTime2)
                            {
                                revisedstart_DateTime = plan_DateTime1;
                            }
                            else
                            {
                                revisedstart_DateTime = plan_DateTime2;
                            }
                        }
                        else
                        {
                            // In this branch at most one candidate is set, so these two ifs never
                            // both assign.
                            if (plan_DateTime1 != null)
                            {
                                revisedstart_DateTime = plan_DateTime1;
                            }
                            if (plan_DateTime2 != null)
                            {
                                revisedstart_DateTime = plan_DateTime2;
                            }
                        }
                    }

                    // The end works like the start, but takes the later of the civil and
                    // mechanical ends. Each of those prefers the RP_..._Sch_End column over the
                    // ..._ReviseEnd column, and RevisedEndA overrides both.
                    if (revisedEnd.ToString() != "")
                    {
                        revised_DateTime = (DateTime)revisedEnd;
                    }
                    else
                    {
                        if (civliPlanEnd.ToString() != "")
                        {
                            planEnd_DateTime1 = (DateTime)civliPlanEnd;
                        }
                        else if (civilRevisedEnd.ToString() != "")
                        {
                            planEnd_DateTime1 = (DateTime)civilRevisedEnd;
                        }
                        if (mecPlanEnd.ToString() != "")
                        {
                            planEnd_DateTime2 = (DateTime)mecPlanEnd;
                        }
                        else if (mecRevisedEnd.ToString() != "")
                        {
                            planEnd_DateTime2 = (DateTime)mecRevisedEnd;
                        }

                        if (planEnd_DateTime1 != null && planEnd_DateTime2 != null)
                        {
                            // planEnd_DateTime1 < planEnd_DateTime2 picks the second value, so the
                            // later date always wins.
                            if (planEnd_DateTime1 < planEnd_DateTime2)
                            {
                                revised_DateTime = planEnd_DateTime2;
                            }
                            else
                            {
                                revised_DateTime = planEnd_DateTime1;
                            }
                        }
                        else
                        {
                            if (planEnd_DateTime1 != null)
                            {
                                revised_DateTime = planEnd_DateTime1;
                            }
                            if (planEnd_DateTime2 != null)
                            {
                                revised_DateTime = planEnd_DateTime2;
                            }
                        }
                    }

                    //开始日期
                    if (activePlanStart.ToString() != "" && activeMechStart.ToString() != "")
                    {
                        // The C window starts at the earlier of RevisedStartCC and RevisedStartCM,
                        // and ends at the later of RevisedEndCC and RevisedEndCM. When only one
                        // date of a pair is present, it is used alone.
                        if ((DateTime)activePlanStart < (DateTime)activeMechStart)
                        {
                            activePlanStart_Time = (DateTime)activePlanStart;
                        }
                        else
                        {
                            activePlanStart_Time = (DateTime)activeMechStart;
                        }
                    }
                    else
                    {
                        if (activePlanStart.ToString() != "")
                        {
                            activePlanStart_Time = (DateTime)activePlanStart;
                        }
                        if (activeMechStart.ToString() != "")
                        {
                            activePlanStart_Time = (DateTime)activeMechStart;
                        }
                    }

                    //结束日期
                    if (activePlanEnd.ToString() != "" && activeMechEnd.ToString() != "")
                    {
                        // Picks the later end. Equal dates take the CM value, which is the same
                        // value.
                        if ((DateTime)activePlanEnd > (DateTime)activeMechEnd)
                        {
                            activePlanEnd_Time = (DateTime)activePlanEnd;
                        }
                        else
                        {
                            activePlanEnd_Time = (DateTime)activeMechEnd;
                        }
                    }
                    else
                    {
                        if (activePlanEnd.ToString() != "")
                        {
                            activePlanEnd_Time = (DateTime)activePlanEnd;
                        }
                        if (activeMechEnd.ToString() != "")
                        {
                            activePlanEnd_Time = (DateTime)activeMechEnd;
                        }
                    }


                    // Both ends of the window must be known. Unlike the A bar, there is no
                    // start-before-end check here. If the start's month comes after the end's, the
                    // loop condition fails at once and nothing is written.
                    if (activePlanStart_Time.HasValue && activePlanEnd_Time.HasValue)
                    {
                        // month counts calendar months, including both ends. A start in November
                        // and an end in February of the next year give (1 × 12) + (2 − 11) + 1 =
                        // 4.
                        int month = (activePlanEnd_Time.Value.Year - activePlanStart_Time.Value.Year) * 12 + (activePlanEnd_Time.Value.Month - activePlanStart_Time.Value.Month) + 1;
                        // month is 0 only when the start falls exactly one month after the end.
                        // That case is skipped here, so the division below never divides by zero.
                        if (month != 0)
                        {
                            // plan / month is integer division, so the share is truncated before
                            // Math.Round sees it. 100 hours over 3 months gives 33 per month, and
                            // the three cells together show 99.
                            int dayhours = Convert.ToInt32(Math.Round((double)(plan / month)));
                            // The letter suffix tags the bar. The sheet-writing loop strips the
                            // last character for the cell text and uses the letter to pick the
                            // cell colour.
                            string value = dayhours.ToString() + "C";
                            // Walks month by month from the start. It stops after the end month
                            // because the current month is compared with (end year − current year)
                            // × 12 + end month. Example, with an end in February of the next year:
                            // month 12 of the start year passes against 14; January passes against
                            // 2 once the year has moved on; March fails against 2.
                            for (; activePlanStart_Time.Value.Year <= activePlanEnd_Time.Value.Year && activePlanStart_Time.Value.Month <= (activePlanEnd_Time.Value.Year - activePlanStart_Time.Value.Year) * 12 + activePlanEnd_Time.Value.Month; activePlanStart_Time = activePlanStart_Time.Value.AddMonths(1))
                            {
                                // Months outside the five-year window have no column and are
                                // skipped. The same value goes into every covered month, so each
                                // cell shows the monthly share, not a running total.
                                if (tb.Columns.Contains(activePlanStart_Time.Value.Year.ToString() + "-" + activePlanStart_Time.Value.Month.ToString()))
                                {
                                    tb.Rows[i][activePlanStart_Time.Value.Year.ToString() + "-" + activePlanStart_Time.Value.Month.ToString()] = value;
                                }
                            }
                        }
                    }


                    // The A bar also needs the start strictly before the end. Identical start and
                    // end dates give no A bar. A start and end in the same month, with the start
                    // earlier, give a one-month bar.
                    if (revisedstart_DateTime.HasValue && revised_DateTime.HasValue && revisedstart_DateTime < revised_DateTime)
                    {
                        // Same inclusive month count as the C bar. A March start and a June end in
                        // one year give 0 × 12 + 3 + 1 = 4.
                        int month = (revised_DateTime.Value.Year - revisedstart_DateTime.Value.Year) * 12 + (revised_DateTime.Value.Month - revisedstart_DateTime.Value.Month) + 1;
                        if (month != 0)
                        {
                            // Same truncating division, using PlanHours_ACP. 1000 hours over those
                            // four months puts "250A" in each of the four cells.
                            int dayhours = Convert.ToInt32(Math.Round((double)(orginal / month)));
                            string value = dayhours.ToString() + "A";
                            for (; revisedstart_DateTime.Value.Year <= revised_DateTime.Value.Year && revisedstart_DateTime.Value.Month <= (revised_DateTime.Value.Year - revisedstart_DateTime.Value.Year) * 12 + revised_DateTime.Value.Month; revisedstart_DateTime = revisedstart_DateTime.Value.AddMonths(1))
                            {
                                if (tb.Columns.Contains(revisedstart_DateTime.Value.Year.ToString() + "-" + revisedstart_DateTime.Value.Month.ToString()))
                                {
                                    tb.Rows[i][revisedstart_DateTime.Value.Year.ToString() + "-" + revisedstart_DateTime.Value.Month.ToString()] = value;
                                }
                            }
                        }

                    }
                }
                catch (Exception)
                {
                    // Skips the rest of the failing row. Bars written before the exception stay in
                    // the table.
                    continue;
                }

            }



            // Header cells for the monthly columns start at sheet column 11, because
            // ScheduleGanttBarIndex starts at 1 and each cell goes to ScheduleGanttBarIndex + 10.
            // Columns 0 to 10 hold the per-row fields written further down.
            int ScheduleGanttBarIndex = 1;
            font.FontHeightInPoints = 10;
            // endStyle1 marks the current month in row 1. One style object is shared by every cell
            // it is assigned to.
            ICellStyle endStyle1 = hssfworkbook.CreateCellStyle();
            endStyle1.FillForegroundColor = HSSFColor.Pink.Index;
            endStyle1.FillPattern = FillPattern.SolidForeground;

            for (int i = -3; i < 2; i++)
            {
                System.DateTime toDate = new System.DateTime(System.DateTime.Now.Year + i, 12, 31);

                // A new style per year gives each year's header cells their own fill colour. The
                // colour follows the year's offset from the current year, not the calendar year
                // itself.
                ICellStyle endStyle = hssfworkbook.CreateCellStyle();
                switch (i)
                {
                    case -3:
                        endStyle.FillForegroundColor = HSSFColor.CornflowerBlue.Index;
                        break;
                    case -2:
                        endStyle.FillForegroundColor = HSSFColor.LightYellow.Index;
                        break;
                    case -1:
                        endStyle.FillForegroundColor = HSSFColor.Rose.Index;
                        break;
                    case 0:
                        endStyle.FillForegroundColor = HSSFColor.Green.Index;
                        break;
                    case 1:
                        endStyle.FillForegroundColor = HSSFColor.SkyBlue.Index;
                        break;
                }
                endStyle.FillPattern = FillPattern.SolidForeground;

                for (int j = 1; j <= 12; j++)
                {
                    // Row 0 gets an empty cell for each month that the year's merged region will
                    // cover. Row 1 gets the month number, 1 to 12.
                    sheets2.GetRow(0 + 0).CreateCell(ScheduleGanttBarIndex + 10);
                    sheets2.GetRow(1 + 0).CreateCell(ScheduleGanttBarIndex + 10).SetCellValue(j);
                    sheets2.GetRow(0 + 0).GetCell(ScheduleGanttBarIndex + 10).CellStyle = endStyle;

                    // Only the cell for the current month of the current year gets the pink style.
                    // Every other month cell in row 1 shares its year's style.
                    if (toDate.Year == System.DateTime.Now.Year && System.DateTime.Now.Month == j)
                    {
                        sheets2.GetRow(1 + 0).GetCell(ScheduleGanttBarIndex + 10).CellStyle = endStyle1;
                        // These alignment settings change the style object itself, not a single
                        // cell. They therefore apply to every cell holding endStyle1 or this
                        // year's endStyle, including the row 0 cells.
                        sheets2.GetRow(1 + 0).GetCell(ScheduleGanttBarIndex + 10).CellStyle.VerticalAlignment = VerticalAlignment.Bottom;
                    }
                    else
                    {
                        sheets2.GetRow(1 + 0).GetCell(ScheduleGanttBarIndex + 10).CellStyle = endStyle;
                        sheets2.GetRow(1 + 0).GetCell(ScheduleGanttBarIndex + 10).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    }
                    // The borders also go on the shared style object, so the year cells in row 0,
                    // which use the same endStyle, get thin borders as well.
                    sheets2.GetRow(1 + 0).GetCell(ScheduleGanttBarIndex + 10).CellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    sheets2.GetRow(1 + 0).GetCell(ScheduleGanttBarIndex + 10).CellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    sheets2.GetRow(1 + 0).GetCell(ScheduleGanttBarIndex + 10).CellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                    sheets2.GetRow(1 + 0).GetCell(ScheduleGanttBarIndex + 10).CellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    ScheduleGanttBarIndex++;
                }
                // After the twelve months the index has moved 12 places, so the range covers the
                // twelve columns just written. For the first year the index goes from 1 to 13 and
                // the region spans columns 11 to 22; the second year spans 23 to 34.
                CellRangeAddress region = new CellRangeAddress(0 + 0, 0 + 0, ScheduleGanttBarIndex + 10 - 12, ScheduleGanttBarIndex + 9);
                sheets2.AddMergedRegion(region);
                // The year goes in the first cell of the merged range, the cell whose content the
                // merged region displays.
                sheets2.GetRow(0 + 0).GetCell(ScheduleGanttBarIndex + 10 - 12).SetCellValue(toDate.Year);
                sheets2.GetRow(0 + 0).GetCell(ScheduleGanttBarIndex + 10 - 12).CellStyle.Alignment = HorizontalAlignment.Center;

            }

            ICellStyle _cellStyleBlue = hssfworkbook.CreateCellStyle();
            _cellStyleBlue.FillPattern = FillPattern.SolidForeground;

            // Of the styles created here, the data rows use yellow for cells tagged A and
            // lightBlue for cells tagged C.
            ICellStyle yellow = hssfworkbook.CreateCellStyle();
            yellow.FillForegroundColor = HSSFColor.Yellow.Index;
            yellow.FillPattern = FillPattern.SolidForeground;

            ICellStyle lightBlue = hssfworkbook.CreateCellStyle();
            lightBlue.FillForegroundColor = HSSFColor.LightBlue.Index;
            lightBlue.FillPattern = FillPattern.SolidForeground;

            ICellStyle indigo = hssfworkbook.CreateCellStyle();
            indigo.FillForegroundColor = HSSFColor.Indigo.Index;
            indigo.FillPattern = FillPattern.SolidForeground;

            ICellStyle lightBlue2 = hssfworkbook.CreateCellStyle();
            lightBlue2.FillForegroundColor = HSSFColor.LightBlue.Index;
            lightBlue2.FillPattern = FillPattern.SolidForeground;

            // Besides skipping an empty result, this guard keeps tbcount, the divisor in the
            // progress formula, from being zero.
            if (tb.Rows.Count > 0)
            {
                // Data starts at sheet row 2, below the year row and the month row.
                int ScheduleGanttBarIndex2 = 2;
                for (int j = 0; j < tb.Rows.Count; j++)
                {
                    // Rows and cells are created only when the template lacks them. Where the
                    // template already has cells, their styles stay and only the values are
                    // replaced.
                    if (sheets2.GetRow(ScheduleGanttBarIndex2) == null)
                    {
                        sheets2.CreateRow(ScheduleGanttBarIndex2);//创建行
                    }
                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(0) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(0);
                    }
                    // Columns 0 to 10 take the row's identifying fields and hours as text. This
                    // includes PlanHours_ACP and PlanHours_S, whose numbers therefore reach the
                    // sheet as strings.
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(0).SetCellValue(tb.Rows[j]["ProjectControl_JobNo"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(1) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(1);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(1).SetCellValue(tb.Rows[j]["ProjectControl_BUCode"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(2) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(2);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(2).SetCellValue(tb.Rows[j]["ProjectControl_JobType"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(3) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(3);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(3).SetCellValue(tb.Rows[j]["ProjectControl_JobTitle"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(4) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(4);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(4).SetCellValue(tb.Rows[j]["PM_General_Priority"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(5) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(5);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(5).SetCellValue(tb.Rows[j]["PM_General_Category"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(6) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(6);
                    }
                    // ToString of a DBNull gives an empty string, so missing hours show as an
                    // empty cell here, while the bar calculation counted them as 0.
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(6).SetCellValue(tb.Rows[j]["PlanHours_ACP"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(7) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(7);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(7).SetCellValue(tb.Rows[j]["PlanHours_S"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(8) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(8);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(8).SetCellValue(tb.Rows[j]["ProjectControl_LeadByName"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(9) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(9);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(9).SetCellValue(tb.Rows[j]["ProjectControl_JobStatus"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(10) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(10);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(10).SetCellValue(tb.Rows[j]["Schedule"].ToString());

                    // Sheet column i is filled from table column i + 15. The sixty month columns
                    // were appended after the view's columns, so the first month lines up with
                    // sheet column 11 only while the view returns exactly 26 columns. The upper
                    // bound lets i + 15 reach the last table column.
                    for (int i = 11; i < tb.Columns.Count - 15; i++)
                    {
                        if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(i) == null)
                        {
                            sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(i);
                        }
                        // Empty month cells are still created, but they are left blank and keep
                        // whatever style they had.
                        if (tb.Rows[j][i + 15] != null && tb.Rows[j][i + 15].ToString() != "")
                        {
                            // Drops the last character, the A or C tag, so "250A" is written as
                            // the text 250, not as a number.
                            var value = tb.Rows[j][i + 15].ToString().Substring(0, tb.Rows[j][i + 15].ToString().Length - 1);
                            sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(i).SetCellValue(value);
                            // The tag is tested with Contains on the whole string. The number part
                            // cannot contain these letters, so only the tag can match. A is
                            // checked first, but the two tests are independent and each cell
                            // carries only one tag.
                            if (tb.Rows[j][i + 15].ToString().Contains("A"))
                            {
                                sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(i).CellStyle = yellow;
                            }
                            if (tb.Rows[j][i + 15].ToString().Contains("C"))
                            {
                                sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(i).CellStyle = lightBlue;
                            }
                        }
                    }
                    // Progress goes up only when 95 × rows done ÷ total rows, in integer
                    // arithmetic, exceeds the stored value; it is then set to 100 × rows done ÷
                    // total rows. With 10 rows, each row raises it by 10: after row 3, 95 × 3 / 10
                    // = 28 exceeds 20, so percent becomes 30.
                    if (95 * (ScheduleGanttBarIndex2 - 1) / tbcount > percent)
                        percent = 100 * (ScheduleGanttBarIndex2 - 1) / tbcount;
                    ScheduleGanttBarIndex2++;
                }
            }

            //强制公式计算结果集
            sheets2.ForceFormulaRecalculation = true;

            // File.OpenWrite creates the file in the folder made above. The workbook is written
            // and the stream closed before percent and url change, so a client that reads a
            // non-empty url finds a complete file.
            using (FileStream stream = File.OpenWrite(outFileName))
            {
                hssfworkbook.Write(stream, false);
            }
            percent = 100;
            // The stored path is relative to the application root, because the root prefix is
            // removed. It keeps the backslashes of the disk path, for example
            // File\Excel\folder\P31_GanttReport_stamp.xlsx.
            url = outFileName.Replace(HttpRuntime.AppDomainAppPath, "");
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Same reset as in btnGaExport_Click. For the same reason it must run on the request
            // thread, before the worker starts.
            percent = 0;
            url = "";

            // Overview rows are read in full through the data context, sorted by job number
            // descending, and then filtered in memory. The job number is matched as a prefix with
            // StartsWith.
            var OverviewReport = (from x in Funs.DB.VIEW_Report_Overview
                                  select x).OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                OverviewReport = OverviewReport.Where(x => x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtProjectManger.Text.Trim()))
            {
                // Name filters lower both sides and use Contains, so they ignore case. Rows whose
                // name is null are dropped whenever that filter is used.
                OverviewReport = OverviewReport.Where(x => x.ProjectControl_ProjectManager != null && x.ProjectControl_ProjectManager.ToLower().Contains(this.txtProjectManger.Text.Trim().ToLower())).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtEngineeringManager.Text.Trim()))
            {
                OverviewReport = OverviewReport.Where(x => x.ProjectControl_EMManager != null && x.ProjectControl_EMManager.ToLower().Contains(this.txtEngineeringManager.Text.Trim().ToLower())).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtEngineer.Text.Trim()))
            {
                OverviewReport = OverviewReport.Where(x => x.Engineer != null && x.Engineer.ToLower().Contains(this.txtEngineer.Text.Trim().ToLower())).ToList();
            }

            // The permit list is filtered by job number only. BindGrid2's condition on the seven
            // permit columns is not applied here, so rows with "-" in all of them are still
            // exported.
            var Permit_General = (from x in Funs.DB.View_Report_PermitGeneral
                                  select x).OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                Permit_General = Permit_General.Where(x => x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim())).ToList();
            }

            // The pressure piping and vessel list is filtered by job number only, as in BindGrid3.
            var PressurePipingVesseReport = (from x in Funs.DB.View_Report_Permit_PressurePipingVesse
                                             select x).OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                PressurePipingVesseReport = PressurePipingVesseReport.Where(x => x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim())).ToList();
            }

            // The Gantt rows are queried inside the worker from this SQL. The three lists above
            // are finished here on the request thread, because their filters read the text boxes.
            string strSql = "SELECT * FROM View_Report_ScheduleGanttBar WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }
            strSql += " order by ProjectControl_JobNo desc";

            SqlParameter[] parameter = listStr.ToArray();

            // All inputs are built before the thread starts, so the worker never reads the page's
            // controls. It does query the database again through Funs.DB and EProjectService while
            // colouring rows.
            System.Threading.Thread thread = new System.Threading.Thread(
                () =>
                {
                    try
                    {
                        Export(strSql, parameter, Permit_General, OverviewReport, PressurePipingVesseReport);
                    }
                    catch (Exception)
                    {
                        // A failure anywhere in Export ends here with percent at 100 and no url.
                        // This includes a date string that fails to parse on any of the sheets.
                        percent = 100;
                    }
                }
            );
            thread.Start();
            PageContext.RegisterStartupScript("showProcessBar()");
        }

        private void Export(string strSql, SqlParameter[] parameter, List<Model.View_Report_PermitGeneral> Permit_General, List<Model.VIEW_Report_Overview> OverviewReport, List<Model.View_Report_Permit_PressurePipingVesse> PressurePipingVesseReport)
        {
            // Threshold for the FC Signed column. A Projects job whose original budget is at least
            // this amount, and which has a project approval, gets an empty cell instead of "N/A".
            int budgetLimit = 1000000;
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // countall, the sum of all four row counts, is the divisor of the progress formula.
            // Each sheet offsets its row number by the counts of the sheets written before it, so
            // progress runs once across all four sheets. countall is zero only when every list is
            // empty, and then none of the progress lines runs.
            int Overviewcount = OverviewReport.Count();
            int PressurePipingVessecount = PressurePipingVesseReport.Count();
            int Permitcount = Permit_General.Count();
            int tbcount = tb.Rows.Count;
            // With 10 Overview rows, 20 permit rows, 10 pressure rows and 60 Gantt rows, countall
            // is 100. The 5th permit row then reports 100 × (5 + 10) / 100 = 15.
            var countall = Overviewcount + Permitcount + PressurePipingVessecount + tbcount;

            // Same per-export folder scheme as GaExport, with a different template and file name.
            string excelPath = HttpRuntime.AppDomainAppPath + "File\\Excel\\";
            string fileName = excelPath + "OverviewReport.xlsx";
            string filePath;
            //创建文件目录
            filePath = excelPath + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            string outFileName = filePath + "P31_Overview_Report_" + System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx";
            // The OverviewReport.xlsx template must have sheets named Overview, Permit_General,
            // "Permit_Pressure Piping & Vesse" and Schedule_Gantt_Bar. The last one must already
            // contain rows 0 and 1, for the header calls below.
            XSSFWorkbook hssfworkbook = new XSSFWorkbook(new FileStream(fileName, FileMode.Open, FileAccess.Read), false);
            XSSFFont font = (XSSFFont)hssfworkbook.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 10;

            IDataFormat format = hssfworkbook.CreateDataFormat();
            // _cellStyle is the right-aligned two-decimal number format for budget and cost cells.
            // _cellStyle1 is the yyyy/m/d date format for date cells.
            ICellStyle _cellStyle = hssfworkbook.CreateCellStyle();
            _cellStyle.VerticalAlignment = VerticalAlignment.Center;
            _cellStyle.Alignment = HorizontalAlignment.Right;
            _cellStyle.DataFormat = format.GetFormat("#,##0.00");
            _cellStyle.SetFont(font);

            ICellStyle _cellStyle1 = hssfworkbook.CreateCellStyle();
            _cellStyle1.DataFormat = format.GetFormat("yyyy/m/d");
            _cellStyle1.SetFont(font);

            // styleYellow has a light yellow fill and a black font. It marks "计划" rows and the
            // planned dates that the looked-up project record already holds.
            XSSFCellStyle styleYellow = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleYellow.FillPattern = FillPattern.SolidForeground;
            XSSFColor colorY = new XSSFColor();
            byte[] colorbyteY = new byte[3] { 250, 250, 210 };
            colorY.SetRgb(colorbyteY);
            styleYellow.SetFillForegroundColor(colorY);
            XSSFFont fontY = (XSSFFont)hssfworkbook.CreateFont();
            fontY.FontName = "sans-serif";
            fontY.FontHeightInPoints = 10;
            fontY.Color = HSSFColor.Black.Index;
            styleYellow.VerticalAlignment = VerticalAlignment.Center;
            styleYellow.Alignment = HorizontalAlignment.Center;
            styleYellow.SetFont(fontY);

            // styleYellow2 has the same light yellow fill with a red font. It is used for planned
            // dates that fall in the next calendar month.
            XSSFCellStyle styleYellow2 = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleYellow2.FillPattern = FillPattern.SolidForeground;
            XSSFColor colorY2 = new XSSFColor();
            byte[] colorbyteY2 = new byte[3] { 250, 250, 210 };
            colorY2.SetRgb(colorbyteY2);
            styleYellow2.SetFillForegroundColor(colorY2);
            XSSFFont fontY2 = (XSSFFont)hssfworkbook.CreateFont();
            fontY2.FontName = "sans-serif";
            fontY2.FontHeightInPoints = 10;
            fontY2.Color = HSSFColor.Red.Index;
            styleYellow2.VerticalAlignment = VerticalAlignment.Center;
            styleYellow2.Alignment = HorizontalAlignment.Center;
            styleYellow2.SetFont(fontY2);

            // styleRed has an orange fill and a red font. It is used when a planned date is more
            // than a month past and the matching "实际" row still shows "-".
            XSSFCellStyle styleRed = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleRed.FillPattern = FillPattern.SolidForeground;
            XSSFColor colorR = new XSSFColor();
            byte[] colorbyteR = new byte[3] { 244, 164, 96 };
            colorR.SetRgb(colorbyteR);
            styleRed.SetFillForegroundColor(colorR);
            XSSFFont fontR = (XSSFFont)hssfworkbook.CreateFont();
            fontR.FontName = "sans-serif";
            fontR.FontHeightInPoints = 10;
            fontR.Color = HSSFColor.Red.Index;
            styleRed.VerticalAlignment = VerticalAlignment.Center;
            styleRed.Alignment = HorizontalAlignment.Center;
            styleRed.SetFont(fontR);

            // styleWhite has a white fill and a red font. It is used on "实际" rows whose date is
            // later than the planned date.
            XSSFCellStyle styleWhite = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleWhite.FillPattern = FillPattern.SolidForeground;
            XSSFColor color = new XSSFColor();
            byte[] colorbyte = new byte[3] { 255, 255, 255 };
            color.SetRgb(colorbyte);
            styleWhite.SetFillForegroundColor(color);
            XSSFFont fontW = (XSSFFont)hssfworkbook.CreateFont();
            fontW.FontName = "sans-serif";
            fontW.FontHeightInPoints = 10;
            fontW.Color = HSSFColor.Red.Index;
            styleWhite.VerticalAlignment = VerticalAlignment.Center;
            styleWhite.Alignment = HorizontalAlignment.Center;
            styleWhite.SetFont(fontW);

            // styleLR and styleLR2 share the orange fill. styleLR2 also has the date format, so a
            // highlighted date cell still shows a date.
            XSSFCellStyle styleLR = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleLR.FillPattern = FillPattern.SolidForeground;
            XSSFColor color2 = new XSSFColor();
            byte[] colorbyte2 = new byte[3] { 244, 164, 96 };
            color2.SetRgb(colorbyte2);
            styleLR.SetFillForegroundColor(color2);
            styleLR.SetFont(font);

            XSSFCellStyle styleLR2 = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            styleLR2.FillPattern = FillPattern.SolidForeground;
            XSSFColor color3 = new XSSFColor();
            byte[] colorbyte3 = new byte[3] { 244, 164, 96 };
            color3.SetRgb(colorbyte3);
            styleLR2.SetFillForegroundColor(color3);
            styleLR2.DataFormat = format.GetFormat("yyyy/m/d");
            styleLR2.SetFont(font);

            // Returned as null if the template has no Overview sheet. The first row access below
            // would then throw and end the export.
            XSSFSheet sheets = (XSSFSheet)hssfworkbook.GetSheet("Overview");


            // Overview rows go from sheet row 1 down, one per list item, in the list's descending
            // job-number order.
            if (OverviewReport.Count() > 0)
            {
                //Overview sheet
                int OverviewIndex = 1;
                // OverviewIndex counts rows written. It is both the sheet row and the rows-done
                // figure for progress.
                foreach (var x in OverviewReport)
                {
                    // Rows and cells are created only when the template lacks them, so template
                    // styles stay on any cell where no style is set below.
                    if (sheets.GetRow(OverviewIndex) == null)
                    {
                        sheets.CreateRow(OverviewIndex);//创建行
                    }

                    if (sheets.GetRow(OverviewIndex).GetCell(0) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(0);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(0).SetCellValue(x.ProjectControl_BUCode);
                    // Sets the font on the cell's style object, which the workbook shares with
                    // every other cell using that style, not only on this cell.
                    sheets.GetRow(OverviewIndex).GetCell(0).CellStyle.SetFont(font);

                    if (sheets.GetRow(OverviewIndex).GetCell(1) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(1);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(1).SetCellValue(x.ProjectControl_JobNo);

                    if (sheets.GetRow(OverviewIndex).GetCell(2) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(2);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(2).SetCellValue(x.ProjectControl_JobType);

                    if (sheets.GetRow(OverviewIndex).GetCell(3) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(3);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(3).SetCellValue(x.ProjectControl_LeadByName);

                    //Job Title
                    if (sheets.GetRow(OverviewIndex).GetCell(4) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(4);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(4).SetCellValue(x.ProjectControl_JobTitle);

                    if (sheets.GetRow(OverviewIndex).GetCell(5) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(5);
                    }
                    // A null budget is written as 0 with the two-decimal format, so it shows as
                    // 0.00 rather than an empty cell.
                    sheets.GetRow(OverviewIndex).GetCell(5).SetCellValue(x.ProjectControl_OrginalBudget == null ? 0 : (double)x.ProjectControl_OrginalBudget);
                    sheets.GetRow(OverviewIndex).GetCell(5).CellStyle = _cellStyle;

                    //PM
                    if (sheets.GetRow(OverviewIndex).GetCell(6) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(6);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(6).SetCellValue(x.ProjectControl_ProjectManager);

                    //CM
                    if (sheets.GetRow(OverviewIndex).GetCell(7) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(7);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(7).SetCellValue(x.ProjectControl_ConstManager);

                    //EM
                    if (sheets.GetRow(OverviewIndex).GetCell(8) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(8);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(8).SetCellValue(x.ProjectControl_EMManager);

                    //Project Approval
                    if (sheets.GetRow(OverviewIndex).GetCell(9) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(9);
                    }
                    // Date columns hold strings in the view. A non-empty string is parsed with
                    // Convert.ToDateTime under the current culture and written as a date with the
                    // yyyy/m/d style. An empty string leaves the cell as the template has it. A
                    // string that does not parse throws and ends the export.
                    if (!string.IsNullOrEmpty(x.PM_MA_ProjectApproval))
                    {
                        // The value is already a string, so ToString returns it unchanged before
                        // parsing.
                        sheets.GetRow(OverviewIndex).GetCell(9).SetCellValue(Convert.ToDateTime(x.PM_MA_ProjectApproval.ToString()));
                        sheets.GetRow(OverviewIndex).GetCell(9).CellStyle = _cellStyle1;
                    }

                    //MC Signed
                    if (sheets.GetRow(OverviewIndex).GetCell(10) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(10);
                    }
                    if (!string.IsNullOrEmpty(x.ProjectControl_MS_MC))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(10).SetCellValue(Convert.ToDateTime(x.ProjectControl_MS_MC.ToString()));
                        sheets.GetRow(OverviewIndex).GetCell(10).CellStyle = _cellStyle1;
                    }

                    //MC Revised
                    if (sheets.GetRow(OverviewIndex).GetCell(11) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(11);
                    }
                    if (!string.IsNullOrEmpty(x.MCRevised))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(11).SetCellValue(Convert.ToDateTime(x.MCRevised.ToString()));
                        sheets.GetRow(OverviewIndex).GetCell(11).CellStyle = _cellStyle1;
                    }

                    //Priority
                    if (sheets.GetRow(OverviewIndex).GetCell(12) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(12);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(12).SetCellValue(x.PM_General_Priority);

                    //Category
                    if (sheets.GetRow(OverviewIndex).GetCell(13) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(13);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(13).SetCellValue(x.PM_General_Category);

                    //Status
                    if (sheets.GetRow(OverviewIndex).GetCell(14) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(14);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(14).SetCellValue(x.ProjectControl_JobStatus);

                    //Schedule
                    if (sheets.GetRow(OverviewIndex).GetCell(15) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(15);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(15).SetCellValue(x.Schedule);

                    //Cost
                    if (sheets.GetRow(OverviewIndex).GetCell(16) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(16);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(16).SetCellValue(x.Cost);

                    //Scope
                    if (sheets.GetRow(OverviewIndex).GetCell(17) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(17);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(17).SetCellValue(x.Scope);

                    //Project Receive
                    if (sheets.GetRow(OverviewIndex).GetCell(18) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(18);
                    }
                    if (!string.IsNullOrEmpty(x.PM_MA_JobReveive))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(18).SetCellValue(Convert.ToDateTime(x.PM_MA_JobReveive.ToString()));
                        sheets.GetRow(OverviewIndex).GetCell(18).CellStyle = _cellStyle1;
                    }

                    //Final Cost
                    if (sheets.GetRow(OverviewIndex).GetCell(19) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(19);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(19).SetCellValue(x.EstimatedFinalCost == null ? 0 : (double)x.EstimatedFinalCost);
                    sheets.GetRow(OverviewIndex).GetCell(19).CellStyle = _cellStyle;

                    //MC Actual
                    if (sheets.GetRow(OverviewIndex).GetCell(20) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(20);
                    }
                    if (!string.IsNullOrEmpty(x.MCActual))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(20).SetCellValue(Convert.ToDateTime(x.MCActual.ToString()));
                        sheets.GetRow(OverviewIndex).GetCell(20).CellStyle = _cellStyle1;
                    }

                    if (sheets.GetRow(OverviewIndex).GetCell(21) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(21);
                    }
                    // Columns 21 to 23 show the text value when there is one. Without a value, MOC
                    // and Other jobs get "N/A" and every other job type gets an empty string.
                    if (!string.IsNullOrEmpty(x.MC_Signed))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(21).SetCellValue(x.MC_Signed);
                    }
                    else if (x.ProjectControl_JobType == "MOC" || x.ProjectControl_JobType == "Other")
                    {
                        sheets.GetRow(OverviewIndex).GetCell(21).SetCellValue("N/A");
                    }
                    else
                    {
                        sheets.GetRow(OverviewIndex).GetCell(21).SetCellValue("");
                    }

                    if (sheets.GetRow(OverviewIndex).GetCell(22) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(22);
                    }
                    if (!string.IsNullOrEmpty(x.RFSU))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(22).SetCellValue(x.RFSU);
                    }
                    else if (x.ProjectControl_JobType == "MOC" || x.ProjectControl_JobType == "Other")
                    {
                        sheets.GetRow(OverviewIndex).GetCell(22).SetCellValue("N/A");
                    }
                    else
                    {
                        sheets.GetRow(OverviewIndex).GetCell(22).SetCellValue("");
                    }

                    if (sheets.GetRow(OverviewIndex).GetCell(23) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(23);
                    }
                    if (!string.IsNullOrEmpty(x.Punch_C_Killed))
                    {
                        // A value equal to the literal compared here is written as the text "不适用".
                        // Any other non-empty value is written as text, not as a date.
                        if (x.Punch_C_Killed == "1900-01-01")
                        {
                            sheets.GetRow(OverviewIndex).GetCell(23).SetCellValue("不适用");
                        }
                        else
                        {
                            sheets.GetRow(OverviewIndex).GetCell(23).SetCellValue(x.Punch_C_Killed);
                        }
                    }
                    else if (x.ProjectControl_JobType == "MOC" || x.ProjectControl_JobType == "Other")
                    {
                        sheets.GetRow(OverviewIndex).GetCell(23).SetCellValue("N/A");
                    }
                    else
                    {
                        sheets.GetRow(OverviewIndex).GetCell(23).SetCellValue("");
                    }

                    if (sheets.GetRow(OverviewIndex).GetCell(24) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(24);
                    }
                    // FC Signed follows a different rule from the columns before it. Without a
                    // value, only a Projects job with a budget of at least budgetLimit and a
                    // project approval gets an empty cell; every other job gets "N/A". Example: a
                    // Projects job with a budget of 1,200,000 and an approval shows blank, but the
                    // same job at 800,000, or with no budget, shows N/A.
                    if (!string.IsNullOrEmpty(x.FC_Signed))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(24).SetCellValue(x.FC_Signed);
                    }
                    else if (x.ProjectControl_JobType == "Projects" && x.ProjectControl_OrginalBudget >= budgetLimit && !string.IsNullOrEmpty(x.PM_MA_ProjectApproval))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(24).SetCellValue("");
                    }
                    else
                    {
                        sheets.GetRow(OverviewIndex).GetCell(24).SetCellValue("N/A");
                    }

                    //Close Date
                    if (sheets.GetRow(OverviewIndex).GetCell(25) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(25);
                    }
                    if (!string.IsNullOrEmpty(x.ProjectControl_BC_CloseDate))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(25).SetCellValue(Convert.ToDateTime(x.ProjectControl_BC_CloseDate.ToString()));
                        sheets.GetRow(OverviewIndex).GetCell(25).CellStyle = _cellStyle1;
                    }
                    //IFC Received
                    if (sheets.GetRow(OverviewIndex).GetCell(26) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(26);
                    }
                    if (!string.IsNullOrEmpty(x.IFC_Received))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(26).SetCellValue(Convert.ToDateTime(x.IFC_Received.ToString()));
                        sheets.GetRow(OverviewIndex).GetCell(26).CellStyle = _cellStyle1;
                    }
                    //As built Received
                    if (sheets.GetRow(OverviewIndex).GetCell(27) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(27);
                    }
                    if (!string.IsNullOrEmpty(x.As_built_Received))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(27).SetCellValue(Convert.ToDateTime(x.As_built_Received.ToString()));
                        sheets.GetRow(OverviewIndex).GetCell(27).CellStyle = _cellStyle1;
                    }
                    //MD Received
                    if (sheets.GetRow(OverviewIndex).GetCell(28) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(28);
                    }
                    if (!string.IsNullOrEmpty(x.MD_Received))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(28).SetCellValue(Convert.ToDateTime(x.MD_Received.ToString()));
                        sheets.GetRow(OverviewIndex).GetCell(28).CellStyle = _cellStyle1;
                    }
                    //Registration Number
                    if (sheets.GetRow(OverviewIndex).GetCell(29) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(29);
                    }
                    // Only Other jobs get "N/A" when the registration value is empty. MOC jobs get
                    // an empty cell here, unlike in columns 21 to 23.
                    if (!string.IsNullOrEmpty(x.Date_of_Registeration))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(29).SetCellValue(x.Date_of_Registeration);
                    }
                    else if (x.ProjectControl_JobType == "Other")
                    {
                        sheets.GetRow(OverviewIndex).GetCell(29).SetCellValue("N/A");
                    }
                    else
                    {
                        sheets.GetRow(OverviewIndex).GetCell(29).SetCellValue("");
                    }
                    //Cost Effectvitity
                    if (sheets.GetRow(OverviewIndex).GetCell(30) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(30);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(30).SetCellValue(x.ProjectControl_CostEffectvitity);
                    //PVI Prediction
                    if (sheets.GetRow(OverviewIndex).GetCell(31) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(31);
                    }
                    // A null PVI prediction is written as 0; any other value is converted to
                    // double and rounded to two decimals.
                    sheets.GetRow(OverviewIndex).GetCell(31).SetCellValue(x.ProjectControl_PVIPrediction != null ? Math.Round(Convert.ToDouble(x.ProjectControl_PVIPrediction), 2) : 0);
                    //Cancel/Pause Date
                    if (sheets.GetRow(OverviewIndex).GetCell(32) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(32);
                    }
                    if (!string.IsNullOrEmpty(x.ProjectControl_PC_CancelDate))
                    {
                        sheets.GetRow(OverviewIndex).GetCell(32).SetCellValue(Convert.ToDateTime(x.ProjectControl_PC_CancelDate.ToString()));
                        sheets.GetRow(OverviewIndex).GetCell(32).CellStyle = _cellStyle1;
                    }
                    //Account Code
                    if (sheets.GetRow(OverviewIndex).GetCell(33) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(33);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(33).SetCellValue(x.ProjectControl_Account);
                    //Network Number
                    if (sheets.GetRow(OverviewIndex).GetCell(34) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(34);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(34).SetCellValue(x.ProjectControl_NetworkNo);
                    //Study/WO/CR
                    if (sheets.GetRow(OverviewIndex).GetCell(35) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(35);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(35).SetCellValue(x.StudyWo);
                    //CTE Involved
                    if (sheets.GetRow(OverviewIndex).GetCell(36) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(36);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(36).SetCellValue(x.CTEInvolved);
                    //CAPEX Plan No
                    if (sheets.GetRow(OverviewIndex).GetCell(37) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(37);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(37).SetCellValue(x.CAPEXPlanNo);
                    //CDI
                    if (sheets.GetRow(OverviewIndex).GetCell(38) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(38);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(38).SetCellValue(x.PM_General_CDI);
                    //MOC Form Number
                    if (sheets.GetRow(OverviewIndex).GetCell(39) == null)
                    {
                        sheets.GetRow(OverviewIndex).CreateCell(39);
                    }
                    sheets.GetRow(OverviewIndex).GetCell(39).SetCellValue(x.ProjectControl_MOCFormNo);

                    //MC Actual 到期未输入
                    if (!string.IsNullOrEmpty(x.ProjectControl_MS_MC))
                    {
                        // The checks from here on colour a cell orange when a follow-up value is
                        // still missing too long after an earlier date. Column 20 turns orange
                        // when ProjectControl_MS_MC is more than six months old and MCActual is
                        // empty. The comparison is strict: a date on the 10th gives a deadline on
                        // the 10th six months later, and the cell turns orange from the 11th.
                        var dateTime = BLL.Funs.GetNewDateTime(x.ProjectControl_MS_MC).Value.AddMonths(6);
                        var dateTime2 = BLL.Funs.GetNewDateTime(DateTime.Now.ToShortDateString());
                        if (dateTime < dateTime2 && string.IsNullOrEmpty(x.MCActual))
                        {
                            sheets.GetRow(OverviewIndex).GetCell(20).CellStyle = styleLR2;
                        }
                    }

                    //MC Signed 到期未输入
                    if (!string.IsNullOrEmpty(x.MCActual))
                    {
                        // Column 21 turns orange once MCActual is more than ten days past and
                        // MC_Signed is still empty.
                        var dateTime = BLL.Funs.GetNewDateTime(x.MCActual).Value.AddDays(10);
                        var dateTime2 = BLL.Funs.GetNewDateTime(DateTime.Now.ToShortDateString());
                        if (dateTime < dateTime2 && string.IsNullOrEmpty(x.MC_Signed))
                        {
                            sheets.GetRow(OverviewIndex).GetCell(21).CellStyle = styleLR2;
                        }
                    }

                    //FC Signed 到期未输入
                    if (!string.IsNullOrEmpty(x.MCActual))
                    {
                        // Column 24 turns orange ninety days after MCActual if FC_Signed is still
                        // empty. The orange replaces whatever text FC Signed was given above, such
                        // as "N/A", only in colour, not in value.
                        var dateTime = BLL.Funs.GetNewDateTime(x.MCActual).Value.AddDays(90);
                        var dateTime2 = BLL.Funs.GetNewDateTime(DateTime.Now.ToShortDateString());
                        if (dateTime < dateTime2 && string.IsNullOrEmpty(x.FC_Signed))
                        {
                            sheets.GetRow(OverviewIndex).GetCell(24).CellStyle = styleLR2;
                        }
                    }

                    //Close Date 到期未输入
                    if (!string.IsNullOrEmpty(x.FC_Signed))
                    {
                        // FC_Signed is written to column 24 as text, but it is parsed here as a
                        // date for the Close Date check. Column 25 turns orange 180 days after it
                        // if ProjectControl_BC_CloseDate is empty.
                        var dateTime = BLL.Funs.GetNewDateTime(x.FC_Signed).Value.AddDays(180);
                        var dateTime2 = BLL.Funs.GetNewDateTime(DateTime.Now.ToShortDateString());
                        if (dateTime < dateTime2 && string.IsNullOrEmpty(x.ProjectControl_BC_CloseDate))
                        {
                            sheets.GetRow(OverviewIndex).GetCell(25).CellStyle = styleLR2;
                        }
                    }

                    //As Built 到期未输入
                    if (!string.IsNullOrEmpty(x.MCActual))
                    {
                        // Same ninety-day window after MCActual as the FC Signed check, applied to
                        // the As built column.
                        var dateTime = BLL.Funs.GetNewDateTime(x.MCActual).Value.AddDays(90);
                        var dateTime2 = BLL.Funs.GetNewDateTime(DateTime.Now.ToShortDateString());
                        if (dateTime < dateTime2 && string.IsNullOrEmpty(x.As_built_Received))
                        {
                            // Column 27 is highlighted only while it is empty, so the orange style
                            // without a date format is enough.
                            sheets.GetRow(OverviewIndex).GetCell(27).CellStyle = styleLR;
                        }
                    }

                    // Progress for the first sheet uses OverviewIndex alone, because no earlier
                    // sheet has been counted yet.
                    if (95 * OverviewIndex / countall > percent)
                        percent = 100 * OverviewIndex / countall;
                    OverviewIndex++;
                }
            }

            //Permit_General sheet
            var PermitGeneralsheets = (XSSFSheet)hssfworkbook.GetSheet("Permit_General");

            // Permit rows come in two kinds, told apart by PType. "计划" rows carry job number,
            // title and project manager in columns 0 to 2 and get the yellow colouring. "实际" rows
            // leave columns 0 to 2 untouched and are compared with their job's "计划" row.
            if (Permit_General.Count() > 0)
            {
                int PermitGeneralIndex = 1;
                // PermitGeneralIndex is the sheet row, starting at 1. Added to the Overview count,
                // it gives the rows-done figure for progress.
                foreach (var item in Permit_General)
                {
                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex) == null)
                    {
                        PermitGeneralsheets.CreateRow(PermitGeneralIndex);//创建行
                    }
                    // Only "计划" rows write columns 0 to 2. On "实际" rows those cells keep whatever
                    // the template row holds.
                    if (item.PType == "计划")
                    {
                        if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(0) == null)
                        {
                            PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(0);
                        }
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(0).SetCellValue(item.ProjectControl_JobNo);
                        // Font and alignment go on the cell's shared style object. For "计划" rows,
                        // the loop further down later replaces the style of columns 0 to 17 with
                        // styleYellow.
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(0).CellStyle.SetFont(font);
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(0).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(0).CellStyle.Alignment = HorizontalAlignment.Center;

                        if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(1) == null)
                        {
                            PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(1);
                        }
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(1).SetCellValue(item.ProjectControl_JobTitle);
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(1).CellStyle.SetFont(font);

                        if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(2) == null)
                        {
                            PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(2);
                        }
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(2).SetCellValue(item.ProjectControl_ProjectManager);
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(2).CellStyle.SetFont(font);
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(2).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(2).CellStyle.Alignment = HorizontalAlignment.Center;
                    }

                    //类型
                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(3) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(3);
                    }
                    // Column 3 shows the PType text itself on every row.
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(3).SetCellValue(item.PType);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(3).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(3).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(3).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(4) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(4);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(4).SetCellValue(item.EnvAssess);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(4).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(4).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(4).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(5) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(5);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(5).SetCellValue(item.EnergySaving);
                    // _cellStyle1 is the same object the Overview sheet uses for its dates, so the
                    // font and centring set on the next lines apply to those date cells too.
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(5).CellStyle = _cellStyle1;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(5).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(5).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(5).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(6) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(6);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(6).SetCellValue(item.ProjectRegistr);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(6).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(6).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(6).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(7) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(7);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(7).SetCellValue(item.PlanningPermit);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(7).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(7).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(7).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(8) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(8);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(8).SetCellValue(item.SafetyConReview);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(8).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(8).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(8).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(9) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(9);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(9).SetCellValue(item.SafetyDesginReview);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(9).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(9).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(9).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(10) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(10);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(10).SetCellValue(item.FFDesginReview);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(10).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(10).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(10).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(11) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(11);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(11).SetCellValue(item.ConstPermit);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(11).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(11).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(11).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(12) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(12);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(12).SetCellValue(item.CMStart);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(12).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(12).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(12).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(13) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(13);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(13).SetCellValue(item.MC);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(13).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(13).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(13).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(14) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(14);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(14).SetCellValue(item.SafetyFinalAcc);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(14).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(14).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(14).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(15) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(15);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(15).SetCellValue(item.FFFinalAcc);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(15).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(15).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(15).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(16) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(16);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(16).SetCellValue(item.Usin);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(16).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(16).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(16).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(17) == null)
                    {
                        PermitGeneralsheets.GetRow(PermitGeneralIndex).CreateCell(17);
                    }
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(17).SetCellValue(item.EnvFinalAcc);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(17).CellStyle.SetFont(font);
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(17).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(17).CellStyle.Alignment = HorizontalAlignment.Center;

                    // For "计划" rows the colour is decided in stages, each later stage overriding
                    // the earlier ones for its cell: first all of columns 0 to 17 yellow; then
                    // dates more than a month ahead yellow; then dates in the next calendar month
                    // with red font; then dates over a month past with "-" in the "实际" row orange;
                    // then dates the project record holds yellow again. Columns 12, 13 and 16 only
                    // take part in the first stage.
                    if (item.PType == "计划")
                    {
                        // Cells 0 to 17 all exist at this point, because each of them was fetched
                        // or created above for a "计划" row.
                        for (int c = 0; c <= 17; c++)
                        {
                            PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(c).CellStyle = styleYellow;
                        }

                        //计划日期在一个月以后
                        if (item.EnvAssess != "-")
                        {
                            var dateTime = DateTime.Now;
                            // Each checked column holds either "-" or a date string. Anything else
                            // fails to parse and ends the whole export through the thread's catch,
                            // since Export has no per-row catch.
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(item.EnvAssess))
                            {
                                // Because the previous stage already made these cells yellow, this
                                // stage leaves their colour unchanged; it only matters if the
                                // order of stages changes.
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(4).CellStyle = styleYellow;
                            }
                        }
                        if (item.EnergySaving != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(item.EnergySaving))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(5).CellStyle = styleYellow;
                            }
                        }
                        if (item.ProjectRegistr != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(item.ProjectRegistr))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(6).CellStyle = styleYellow;
                            }
                        }
                        if (item.PlanningPermit != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(item.PlanningPermit))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(7).CellStyle = styleYellow;
                            }
                        }
                        if (item.SafetyConReview != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(item.SafetyConReview))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(8).CellStyle = styleYellow;
                            }
                        }
                        if (item.SafetyDesginReview != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(item.SafetyDesginReview))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(9).CellStyle = styleYellow;
                            }
                        }
                        if (item.FFDesginReview != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(item.FFDesginReview))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(10).CellStyle = styleYellow;
                            }
                        }
                        if (item.ConstPermit != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(item.ConstPermit))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(11).CellStyle = styleYellow;
                            }
                        }
                        if (item.SafetyFinalAcc != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(item.SafetyFinalAcc))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(14).CellStyle = styleYellow;
                            }
                        }
                        if (item.FFFinalAcc != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(item.FFFinalAcc))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(15).CellStyle = styleYellow;
                            }
                        }
                        if (item.EnvFinalAcc != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(item.EnvFinalAcc))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(17).CellStyle = styleYellow;
                            }
                        }

                        //计划日期在下个月
                        if (item.EnvAssess != "-")
                        {
                            var dateTime = DateTime.Now;
                            // Matches the year and month of today plus one month, not a 30-day
                            // window. On any day of a month, every planned date in the following
                            // calendar month gets the red font, even one more than a month away.
                            // Example: on the 5th, a date on the 20th of next month passes the
                            // earlier test and then this one, and this later stage wins.
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(item.EnvAssess).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(item.EnvAssess).Month)
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(4).CellStyle = styleYellow2;
                            }
                        }
                        if (item.EnergySaving != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(item.EnergySaving).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(item.EnergySaving).Month)
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(5).CellStyle = styleYellow2;
                            }
                        }
                        if (item.ProjectRegistr != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(item.ProjectRegistr).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(item.ProjectRegistr).Month)
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(6).CellStyle = styleYellow2;
                            }
                        }
                        if (item.PlanningPermit != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(item.PlanningPermit).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(item.PlanningPermit).Month)
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(7).CellStyle = styleYellow2;
                            }
                        }
                        if (item.SafetyConReview != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(item.SafetyConReview).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(item.SafetyConReview).Month)
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(8).CellStyle = styleYellow2;
                            }
                        }
                        if (item.SafetyDesginReview != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(item.SafetyDesginReview).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(item.SafetyDesginReview).Month)
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(9).CellStyle = styleYellow2;
                            }
                        }
                        if (item.FFDesginReview != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(item.FFDesginReview).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(item.FFDesginReview).Month)
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(10).CellStyle = styleYellow2;
                            }
                        }
                        if (item.ConstPermit != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(item.ConstPermit).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(item.ConstPermit).Month)
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(11).CellStyle = styleYellow2;
                            }
                        }
                        if (item.SafetyFinalAcc != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(item.SafetyFinalAcc).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(item.SafetyFinalAcc).Month)
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(14).CellStyle = styleYellow2;
                            }
                        }
                        if (item.FFFinalAcc != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(item.FFFinalAcc).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(item.FFFinalAcc).Month)
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(15).CellStyle = styleYellow2;
                            }
                        }
                        if (item.EnvFinalAcc != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(item.EnvFinalAcc).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(item.EnvFinalAcc).Month)
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(17).CellStyle = styleYellow2;
                            }
                        }

                        //计划日期已过一个月而实际未完成
                        var updateModel = (from y in Funs.DB.View_Report_PermitGeneral where y.ProjectControl_JobNo == item.ProjectControl_JobNo && y.PType == "实际" select y).FirstOrDefault();
                        // The matching "实际" row is found with one database query per "计划" row.
                        // When there is none, the overdue stage is skipped and no cell turns
                        // orange.
                        if (updateModel != null)
                        {
                            if (item.EnvAssess != "-")
                            {
                                var dateTime = Convert.ToDateTime(item.EnvAssess);
                                // Turns orange when the planned date plus one month is before now
                                // and the "实际" row still shows "-". A date planned for the 3rd of
                                // a month turns orange from the 3rd of the following month, since
                                // parsed dates have no time part and now does.
                                if (dateTime.AddMonths(1) < DateTime.Now && updateModel.EnvAssess == "-")
                                {
                                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(4).CellStyle = styleRed;
                                }
                            }
                            if (item.EnergySaving != "-")
                            {
                                var dateTime = Convert.ToDateTime(item.EnergySaving);
                                if (dateTime.AddMonths(1) < DateTime.Now && updateModel.EnergySaving == "-")
                                {
                                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(5).CellStyle = styleRed;
                                }
                            }
                            if (item.ProjectRegistr != "-")
                            {
                                var dateTime = Convert.ToDateTime(item.ProjectRegistr);
                                if (dateTime.AddMonths(1) < DateTime.Now && updateModel.ProjectRegistr == "-")
                                {
                                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(6).CellStyle = styleRed;
                                }
                            }
                            if (item.PlanningPermit != "-")
                            {
                                var dateTime = Convert.ToDateTime(item.PlanningPermit);
                                if (dateTime.AddMonths(1) < DateTime.Now && updateModel.PlanningPermit == "-")
                                {
                                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(7).CellStyle = styleRed;
                                }
                            }
                            if (item.SafetyConReview != "-")
                            {
                                var dateTime = Convert.ToDateTime(item.SafetyConReview);
                                if (dateTime.AddMonths(1) < DateTime.Now && updateModel.SafetyConReview == "-")
                                {
                                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(8).CellStyle = styleRed;
                                }
                            }
                            if (item.SafetyDesginReview != "-")
                            {
                                var dateTime = Convert.ToDateTime(item.SafetyDesginReview);
                                if (dateTime.AddMonths(1) < DateTime.Now && updateModel.SafetyDesginReview == "-")
                                {
                                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(9).CellStyle = styleRed;
                                }
                            }
                            if (item.FFDesginReview != "-")
                            {
                                var dateTime = Convert.ToDateTime(item.FFDesginReview);
                                if (dateTime.AddMonths(1) < DateTime.Now && updateModel.FFDesginReview == "-")
                                {
                                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(10).CellStyle = styleRed;
                                }
                            }
                            if (item.ConstPermit != "-")
                            {
                                var dateTime = Convert.ToDateTime(item.ConstPermit);
                                if (dateTime.AddMonths(1) < DateTime.Now && updateModel.ConstPermit == "-")
                                {
                                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(11).CellStyle = styleRed;
                                }
                            }
                            if (item.SafetyFinalAcc != "-")
                            {
                                var dateTime = Convert.ToDateTime(item.SafetyFinalAcc);
                                if (dateTime.AddMonths(1) < DateTime.Now && updateModel.SafetyFinalAcc == "-")
                                {
                                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(14).CellStyle = styleRed;
                                }
                            }
                            if (item.FFFinalAcc != "-")
                            {
                                var dateTime = Convert.ToDateTime(item.FFFinalAcc);
                                if (dateTime.AddMonths(1) < DateTime.Now && updateModel.FFFinalAcc == "-")
                                {
                                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(15).CellStyle = styleRed;
                                }
                            }
                            if (item.EnvFinalAcc != "-")
                            {
                                var dateTime = Convert.ToDateTime(item.EnvFinalAcc);
                                if (dateTime.AddMonths(1) < DateTime.Now && updateModel.EnvFinalAcc == "-")
                                {
                                    PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(17).CellStyle = styleRed;
                                }
                            }
                        }

                        //已取得许可
                        var eProject = BLL.EProjectService.GeteProjectByJobNO(item.ProjectControl_JobNo);
                        // GeteProjectByJobNO is called once per "计划" row. When the returned record
                        // has a Permit_PPA_ or Permit_PA_ date for a column that has a planned
                        // date, that cell goes back to plain yellow, overriding the red-font and
                        // orange stages.
                        if (eProject != null)
                        {
                            // Each date field of the record is paired with one sheet column:
                            // EnvAssess with 4, EnergySaving with 5, and so on up to EnvFinalACC
                            // with 17.
                            if (eProject.Permit_PPA_EnvAssess.HasValue && item.EnvAssess != "-")
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(4).CellStyle = styleYellow;
                            }
                            if (eProject.Permit_PPA_EnergySaving.HasValue && item.EnergySaving != "-")
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(5).CellStyle = styleYellow;
                            }
                            if (eProject.Permit_PPA_ProjectRegistration.HasValue && item.ProjectRegistr != "-")
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(6).CellStyle = styleYellow;
                            }
                            if (eProject.Permit_PPA_PlanningPermit.HasValue && item.PlanningPermit != "-")
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(7).CellStyle = styleYellow;
                            }
                            if (eProject.Permit_PPA_SafetyConRev.HasValue && item.SafetyConReview != "-")
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(8).CellStyle = styleYellow;
                            }
                            if (eProject.Permit_PPA_SafetyDesignRev.HasValue && item.SafetyDesginReview != "-")
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(9).CellStyle = styleYellow;
                            }
                            if (eProject.Permit_PPA_FFDesignReview.HasValue && item.FFDesginReview != "-")
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(10).CellStyle = styleYellow;
                            }
                            if (eProject.Permit_PA_ConstPermit.HasValue && item.ConstPermit != "-")
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(11).CellStyle = styleYellow;
                            }
                            if (eProject.Permit_PA_SafetyFinalACC.HasValue && item.SafetyFinalAcc != "-")
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(14).CellStyle = styleYellow;
                            }
                            if (eProject.Permit_PA_FFFinalACC.HasValue && item.FFFinalAcc != "-")
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(15).CellStyle = styleYellow;
                            }
                            if (eProject.Permit_PA_EnvFinalACC.HasValue && item.EnvFinalAcc != "-")
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(17).CellStyle = styleYellow;
                            }
                        }
                    }

                    // For "实际" rows, each column is compared with the same column of the job's
                    // "计划" row, again found by one query per row. An actual date later than the
                    // planned one gets styleWhite. Columns where either side is "-" keep their
                    // current style.
                    if (item.PType == "实际")
                    {
                        //实际日期晚于计划日期
                        var planModel = (from y in Funs.DB.View_Report_PermitGeneral where y.ProjectControl_JobNo == item.ProjectControl_JobNo && y.PType == "计划" select y).FirstOrDefault();
                        // With no "计划" row for the job, a "实际" row keeps the styles it got while
                        // its cells were written.
                        if (planModel != null)
                        {
                            // A plan on the 1st and an actual on the 2nd of the same month give a
                            // red font on white. Equal dates do not.
                            if (planModel.EnvAssess != "-" && item.EnvAssess != "-" && Convert.ToDateTime(planModel.EnvAssess) < Convert.ToDateTime(item.EnvAssess))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(4).CellStyle = styleWhite;
                            }
                            if (planModel.EnergySaving != "-" && item.EnergySaving != "-" && Convert.ToDateTime(planModel.EnergySaving) < Convert.ToDateTime(item.EnergySaving))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(5).CellStyle = styleWhite;
                            }
                            if (planModel.ProjectRegistr != "-" && item.ProjectRegistr != "-" && Convert.ToDateTime(planModel.ProjectRegistr) < Convert.ToDateTime(item.ProjectRegistr))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(6).CellStyle = styleWhite;
                            }
                            if (planModel.PlanningPermit != "-" && item.PlanningPermit != "-" && Convert.ToDateTime(planModel.PlanningPermit) < Convert.ToDateTime(item.PlanningPermit))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(7).CellStyle = styleWhite;
                            }
                            if (planModel.SafetyConReview != "-" && item.SafetyConReview != "-" && Convert.ToDateTime(planModel.SafetyConReview) < Convert.ToDateTime(item.SafetyConReview))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(8).CellStyle = styleWhite;
                            }
                            if (planModel.SafetyDesginReview != "-" && item.SafetyDesginReview != "-" && Convert.ToDateTime(planModel.SafetyDesginReview) < Convert.ToDateTime(item.SafetyDesginReview))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(9).CellStyle = styleWhite;
                            }
                            if (planModel.FFDesginReview != "-" && item.FFDesginReview != "-" && Convert.ToDateTime(planModel.FFDesginReview) < Convert.ToDateTime(item.FFDesginReview))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(10).CellStyle = styleWhite;
                            }
                            if (planModel.ConstPermit != "-" && item.ConstPermit != "-" && Convert.ToDateTime(planModel.ConstPermit) < Convert.ToDateTime(item.ConstPermit))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(11).CellStyle = styleWhite;
                            }
                            if (planModel.SafetyFinalAcc != "-" && item.SafetyFinalAcc != "-" && Convert.ToDateTime(planModel.SafetyFinalAcc) < Convert.ToDateTime(item.SafetyFinalAcc))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(14).CellStyle = styleWhite;
                            }
                            if (planModel.FFFinalAcc != "-" && item.FFFinalAcc != "-" && Convert.ToDateTime(planModel.FFFinalAcc) < Convert.ToDateTime(item.FFFinalAcc))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(15).CellStyle = styleWhite;
                            }
                            if (planModel.EnvFinalAcc != "-" && item.EnvFinalAcc != "-" && Convert.ToDateTime(planModel.EnvFinalAcc) < Convert.ToDateTime(item.EnvFinalAcc))
                            {
                                PermitGeneralsheets.GetRow(PermitGeneralIndex).GetCell(17).CellStyle = styleWhite;
                            }
                        }
                    }

                    // Offsets the row number by the Overview count, so progress continues from
                    // where the first sheet left off.
                    if (95 * (PermitGeneralIndex + Overviewcount) / countall > percent)
                        percent = 100 * (PermitGeneralIndex + Overviewcount) / countall;
                    PermitGeneralIndex++;
                }
            }

            //PressurePipingVesseReport sheet
            var PressurePipingVesseReportsheets = (XSSFSheet)hssfworkbook.GetSheet("Permit_Pressure Piping & Vesse");

            // Follows the permit sheet's pattern with only two date columns, 4 for PressurePiping
            // and 5 for PressureVessel. Columns 6 to 8 are written, but only the yellow fill of
            // "计划" rows ever recolours them.
            if (PressurePipingVesseReport.Count() > 0)
            {
                int PressurePipingVesseReportIndex = 1;
                foreach (var x in PressurePipingVesseReport)
                {
                    // Rows start at sheet row 1, one per list item, in descending job-number
                    // order.
                    if (PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex) == null)
                    {
                        PressurePipingVesseReportsheets.CreateRow(PressurePipingVesseReportIndex);//创建行
                    }
                    // As on the permit sheet, only "计划" rows fill columns 0 to 2.
                    if (x.PType == "计划")
                    {
                        if (PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(0) == null)
                        {
                            PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).CreateCell(0);
                        }
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(0).SetCellValue(x.ProjectControl_JobNo);
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(0).CellStyle.SetFont(font);
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(0).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(0).CellStyle.Alignment = HorizontalAlignment.Center;

                        if (PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(1) == null)
                        {
                            PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).CreateCell(1);
                        }
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(1).SetCellValue(x.ProjectControl_JobTitle);
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(1).CellStyle.SetFont(font);

                        if (PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(2) == null)
                        {
                            PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).CreateCell(2);
                        }
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(2).SetCellValue(x.ProjectControl_ProjectManager);
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(2).CellStyle.SetFont(font);
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(2).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(2).CellStyle.Alignment = HorizontalAlignment.Center;
                    }

                    //类型
                    if (PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(3) == null)
                    {
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).CreateCell(3);
                    }
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(3).SetCellValue(x.PType);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(3).CellStyle.SetFont(font);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(3).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(3).CellStyle.Alignment = HorizontalAlignment.Center;

                    if (PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(4) == null)
                    {
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).CreateCell(4);
                    }
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(4).SetCellValue(x.PressurePiping);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(4).CellStyle.SetFont(font);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(4).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(4).CellStyle.Alignment = HorizontalAlignment.Center;


                    if (PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(5) == null)
                    {
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).CreateCell(5);
                    }
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(5).SetCellValue(x.PressureVessel);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(5).CellStyle.SetFont(font);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(5).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(5).CellStyle.Alignment = HorizontalAlignment.Center;


                    if (PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(6) == null)
                    {
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).CreateCell(6);
                    }
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(6).SetCellValue(x.SQIB);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(6).CellStyle.SetFont(font);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(6).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(6).CellStyle.Alignment = HorizontalAlignment.Center;


                    if (PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(7) == null)
                    {
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).CreateCell(7);
                    }
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(7).SetCellValue(x.ArchiveAccep);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(7).CellStyle.SetFont(font);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(7).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(7).CellStyle.Alignment = HorizontalAlignment.Center;


                    if (PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(8) == null)
                    {
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).CreateCell(8);
                    }
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(8).SetCellValue(x.ThrdConstJian);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(8).CellStyle.SetFont(font);
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(8).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(8).CellStyle.Alignment = HorizontalAlignment.Center;

                    // For "计划" rows, the same staged colouring as the permit sheet, applied to
                    // columns 4 and 5 after all nine written columns turn yellow.
                    if (x.PType == "计划")
                    {
                        // Columns 0 to 8 all exist here, because each was fetched or created above
                        // on a "计划" row.
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(0).CellStyle = styleYellow;
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(1).CellStyle = styleYellow;
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(2).CellStyle = styleYellow;
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(3).CellStyle = styleYellow;
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(4).CellStyle = styleYellow;
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(5).CellStyle = styleYellow;
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(6).CellStyle = styleYellow;
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(7).CellStyle = styleYellow;
                        PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(8).CellStyle = styleYellow;

                        // Any value other than "-" must parse as a date; a value that fails throws
                        // and ends the export.
                        if (x.PressurePiping != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(x.PressurePiping))
                            {
                                PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(4).CellStyle = styleYellow;
                            }
                        }
                        if (x.PressureVessel != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1) < Convert.ToDateTime(x.PressureVessel))
                            {
                                PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(5).CellStyle = styleYellow;
                            }
                        }
                        // Runs after the more-than-a-month check, so a date in the next calendar
                        // month ends with the red font.
                        if (x.PressurePiping != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(x.PressurePiping).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(x.PressurePiping).Month)
                            {
                                PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(4).CellStyle = styleYellow2;
                            }
                        }
                        if (x.PressureVessel != "-")
                        {
                            var dateTime = DateTime.Now;
                            if (dateTime.AddMonths(1).Year == Convert.ToDateTime(x.PressureVessel).Year && dateTime.AddMonths(1).Month == Convert.ToDateTime(x.PressureVessel).Month)
                            {
                                PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(5).CellStyle = styleYellow2;
                            }
                        }

                        var updateModel2 = (from y in Funs.DB.View_Report_Permit_PressurePipingVesse where y.ProjectControl_JobNo == x.ProjectControl_JobNo && y.PType == "实际" select y).FirstOrDefault();
                        // With no "实际" row for the job, the overdue stage is skipped for this row.
                        if (updateModel2 != null)
                        {
                            if (x.PressurePiping != "-")
                            {
                                var dateTime = Convert.ToDateTime(x.PressurePiping);
                                var dateTime2 = DateTime.Now;
                                // Same overdue rule as the permit sheet: the planned date plus one
                                // month is past and the "实际" value is still "-".
                                if (dateTime.AddMonths(1) < dateTime2 && updateModel2.PressurePiping == "-")
                                {
                                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(4).CellStyle = styleRed;
                                }
                            }

                            if (x.PressureVessel != "-")
                            {
                                var dateTime = Convert.ToDateTime(x.PressureVessel);
                                var dateTime2 = DateTime.Now;
                                if (dateTime.AddMonths(1) < dateTime2 && updateModel2.PressureVessel == "-")
                                {
                                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(5).CellStyle = styleRed;
                                }
                            }
                        }

                        // One lookup per "计划" row, as on the permit sheet.
                        var updateModel3 = BLL.EProjectService.GeteProjectByJobNO(x.ProjectControl_JobNo);
                        if (updateModel3 != null)
                        {
                            // SQIB_PressurePiping and SQIB_PressureVessel return columns 4 and 5
                            // to plain yellow, as the Permit_ fields do on the permit sheet.
                            if (updateModel3.SQIB_PressurePiping.HasValue && x.PressurePiping != "-")
                            {
                                PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(4).CellStyle = styleYellow;
                            }
                            if (updateModel3.SQIB_PressureVessel.HasValue && x.PressureVessel != "-")
                            {
                                PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(5).CellStyle = styleYellow;
                            }
                        }
                    }

                    if (x.PType == "实际")
                    {
                        // The job's "计划" row is found with one query per "实际" row.
                        var jobnoEpcs = (from y in Funs.DB.View_Report_Permit_PressurePipingVesse where y.ProjectControl_JobNo == x.ProjectControl_JobNo && y.PType == "计划" select y).FirstOrDefault();
                        if (jobnoEpcs != null)
                        {
                            if (jobnoEpcs.PressurePiping != "-" && x.PressurePiping != "-")
                            {
                                var dateTime = Convert.ToDateTime(jobnoEpcs.PressurePiping);
                                var dateTime2 = Convert.ToDateTime(x.PressurePiping);
                                // An actual date later than the planned one gets the red font on
                                // white; equal dates do not.
                                if (dateTime < dateTime2)
                                {
                                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(4).CellStyle = styleWhite;
                                }
                            }
                            if (jobnoEpcs.PressureVessel != "-" && x.PressureVessel != "-")
                            {
                                var dateTime = Convert.ToDateTime(jobnoEpcs.PressureVessel);
                                var dateTime2 = Convert.ToDateTime(x.PressureVessel);
                                if (dateTime < dateTime2)
                                {
                                    PressurePipingVesseReportsheets.GetRow(PressurePipingVesseReportIndex).GetCell(5).CellStyle = styleWhite;
                                }
                            }
                        }
                    }

                    // Offsets by the Overview and permit counts, so this sheet continues the
                    // shared progress.
                    if (95 * (PressurePipingVesseReportIndex + Overviewcount + Permitcount) / countall > percent)
                        percent = 100 * (PressurePipingVesseReportIndex + Overviewcount + Permitcount) / countall;
                    PressurePipingVesseReportIndex++;
                }
            }

            // Unlike GaExport, this Gantt sheet is weekly, like Grid4. The table is filled the
            // same way BindGrid4 fills it, with A to D marks in year-week columns.
            var sheets2 = (XSSFSheet)hssfworkbook.GetSheet("Schedule_Gantt_Bar");

            GregorianCalendar gc = new GregorianCalendar();

            // Same five years and the same year-week names as InitGrid and BindGrid4.
            for (int i = -3; i < 2; i++)
            {
                System.DateTime toDate = new System.DateTime(System.DateTime.Now.Year + i, 12, 31);
                for (int j = 1; j <= gc.GetWeekOfYear(toDate, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday); j++)
                {
                    tb.Columns.Add(toDate.Year.ToString() + "-" + j.ToString(), System.Type.GetType("System.String"));
                }
            }

            // Same marking loop as BindGrid4: weekly steps from each start while before its end,
            // with later letters overwriting earlier ones.
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                try
                {
                    object orginalStart = tb.Rows[i]["ReceiveDate"];
                    object orginalEnd = tb.Rows[i]["ApprovalDate"];

                    object civilStart = tb.Rows[i]["ConstMECivilStart"];
                    object civilEnd = tb.Rows[i]["DEMECivilEnd"];
                    object mecStart = tb.Rows[i]["ConstMECivilEnd"];

                    // Pairs with DBNull or non-date values are skipped, so only the bars with both
                    // dates present are drawn.
                    if (orginalStart is DateTime && orginalEnd is DateTime)
                    {
                        for (DateTime m = (DateTime)orginalStart, n = (DateTime)orginalEnd; m < n; m = m.AddDays(7))
                        {
                            if (tb.Columns.Contains(m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()))
                            {
                                tb.Rows[i][m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()] = "A";
                            }
                        }
                    }
                    if (orginalEnd is DateTime && civilStart is DateTime)
                    {
                        for (DateTime m = (DateTime)orginalEnd, n = (DateTime)civilStart; m < n; m = m.AddDays(7))
                        {
                            if (tb.Columns.Contains(m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()))
                            {
                                tb.Rows[i][m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()] = "B";
                            }
                        }
                    }
                    if (civilStart is DateTime && civilEnd is DateTime)
                    {
                        for (DateTime m = (DateTime)civilStart, n = (DateTime)civilEnd; m < n; m = m.AddDays(7))
                        {
                            if (tb.Columns.Contains(m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()))
                            {
                                tb.Rows[i][m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()] = "C";
                            }
                        }
                    }
                    if (civilEnd is DateTime && mecStart is DateTime)
                    {
                        for (DateTime m = (DateTime)civilEnd, n = (DateTime)mecStart; m < n; m = m.AddDays(7))
                        {
                            if (tb.Columns.Contains(m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()))
                            {
                                tb.Rows[i][m.Year.ToString() + "-" + gc.GetWeekOfYear(m, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday).ToString()] = "D";
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // A failing row keeps the marks written so far, and the loop goes on with the
                    // next row.
                    continue;
                }

            }

            // Week headers start at sheet column 11. Each year gets weekCount columns, 53 or 54,
            // so different years take different widths.
            int ScheduleGanttBarIndex = 1;
            font.FontHeightInPoints = 10;
            // endStyle1 marks the current week in row 1, and is shared by every cell given it.
            ICellStyle endStyle1 = hssfworkbook.CreateCellStyle();
            endStyle1.FillForegroundColor = HSSFColor.Pink.Index;
            endStyle1.FillPattern = FillPattern.SolidForeground;

            for (int i = -3; i < 2; i++)
            {
                System.DateTime toDate = new System.DateTime(System.DateTime.Now.Year + i, 12, 31);
                // Computed once per year, because it sets both how many header cells are written
                // and where the merged year region starts.
                int weekCount = gc.GetWeekOfYear(toDate, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday);

                // One new style per year, coloured by the year's offset from the current year.
                ICellStyle endStyle = hssfworkbook.CreateCellStyle();
                switch (i)
                {
                    case -3:
                        endStyle.FillForegroundColor = HSSFColor.CornflowerBlue.Index;
                        break;
                    case -2:
                        endStyle.FillForegroundColor = HSSFColor.LightYellow.Index;
                        break;
                    case -1:
                        endStyle.FillForegroundColor = HSSFColor.Rose.Index;
                        break;
                    case 0:
                        endStyle.FillForegroundColor = HSSFColor.Green.Index;
                        break;
                    case 1:
                        endStyle.FillForegroundColor = HSSFColor.SkyBlue.Index;
                        break;
                }
                endStyle.FillPattern = FillPattern.SolidForeground;

                // Row 0 gets an empty cell for each week that the merged region will cover. Row 1
                // gets the week number.
                for (int j = 1; j <= weekCount; j++)
                {
                    // GetRow(0) and GetRow(1) must return existing template rows; they are not
                    // created here.
                    sheets2.GetRow(0).CreateCell(ScheduleGanttBarIndex + 10);
                    sheets2.GetRow(1).CreateCell(ScheduleGanttBarIndex + 10).SetCellValue(j);
                    sheets2.GetRow(0).GetCell(ScheduleGanttBarIndex + 10).CellStyle = endStyle;

                    // The current week uses the same week rule as the columns, and is only looked
                    // for in the current year's group.
                    if (toDate.Year == System.DateTime.Now.Year && gc.GetWeekOfYear(System.DateTime.Now, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday) == j)
                    {
                        sheets2.GetRow(1).GetCell(ScheduleGanttBarIndex + 10).CellStyle = endStyle1;
                        sheets2.GetRow(1).GetCell(ScheduleGanttBarIndex + 10).CellStyle.VerticalAlignment = VerticalAlignment.Bottom;
                    }
                    else
                    {
                        sheets2.GetRow(1).GetCell(ScheduleGanttBarIndex + 10).CellStyle = endStyle;
                        sheets2.GetRow(1).GetCell(ScheduleGanttBarIndex + 10).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    }
                    // Borders and alignment go on the shared style object, so they also reach the
                    // row 0 cells that use this year's endStyle.
                    sheets2.GetRow(1).GetCell(ScheduleGanttBarIndex + 10).CellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    sheets2.GetRow(1).GetCell(ScheduleGanttBarIndex + 10).CellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    sheets2.GetRow(1).GetCell(ScheduleGanttBarIndex + 10).CellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                    sheets2.GetRow(1).GetCell(ScheduleGanttBarIndex + 10).CellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    ScheduleGanttBarIndex++;
                }
                // With weekCount weeks just written, the region spans exactly that year's columns.
                // If the first year has 53 weeks, the index goes from 1 to 54 and the region
                // covers columns 11 to 63.
                CellRangeAddress region = new CellRangeAddress(0, 0, ScheduleGanttBarIndex + 10 - weekCount, ScheduleGanttBarIndex + 9);
                sheets2.AddMergedRegion(region);
                // The year is written into the first cell of the merged region.
                sheets2.GetRow(0).GetCell(ScheduleGanttBarIndex + 10 - weekCount).SetCellValue(toDate.Year);
                sheets2.GetRow(0).GetCell(ScheduleGanttBarIndex + 10 - weekCount).CellStyle.Alignment = HorizontalAlignment.Center;
            }

            ICellStyle _cellStyleBlue = hssfworkbook.CreateCellStyle();
            _cellStyleBlue.FillPattern = FillPattern.SolidForeground;

            // Each of the four letters gets its own style object below; B and D both use the
            // LightBlue fill.
            ICellStyle yellow = hssfworkbook.CreateCellStyle();
            yellow.FillForegroundColor = HSSFColor.Yellow.Index;
            yellow.FillPattern = FillPattern.SolidForeground;

            ICellStyle lightBlue = hssfworkbook.CreateCellStyle();
            lightBlue.FillForegroundColor = HSSFColor.LightBlue.Index;
            lightBlue.FillPattern = FillPattern.SolidForeground;

            ICellStyle indigo = hssfworkbook.CreateCellStyle();
            indigo.FillForegroundColor = HSSFColor.Indigo.Index;
            indigo.FillPattern = FillPattern.SolidForeground;

            ICellStyle lightBlue2 = hssfworkbook.CreateCellStyle();
            lightBlue2.FillForegroundColor = HSSFColor.LightBlue.Index;
            lightBlue2.FillPattern = FillPattern.SolidForeground;

            // This guard keeps empty Gantt results from writing rows. countall is at least the row
            // count here, so it is not zero.
            if (tb.Rows.Count > 0)
            {
                // Data starts at sheet row 2, below the year and week header rows.
                int ScheduleGanttBarIndex2 = 2;
                for (int j = 0; j < tb.Rows.Count; j++)
                {
                    if (sheets2.GetRow(ScheduleGanttBarIndex2) == null)
                    {
                        sheets2.CreateRow(ScheduleGanttBarIndex2);//创建行
                    }
                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(0) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(0);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(0).SetCellValue(tb.Rows[j]["ProjectControl_JobNo"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(1) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(1);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(1).SetCellValue(tb.Rows[j]["ProjectControl_BUCode"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(2) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(2);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(2).SetCellValue(tb.Rows[j]["ProjectControl_JobType"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(3) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(3);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(3).SetCellValue(tb.Rows[j]["ProjectControl_JobTitle"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(4) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(4);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(4).SetCellValue(tb.Rows[j]["PM_General_Priority"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(5) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(5);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(5).SetCellValue(tb.Rows[j]["PM_General_Category"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(6) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(6);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(6).SetCellValue(tb.Rows[j]["PlanHours_ACP"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(7) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(7);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(7).SetCellValue(tb.Rows[j]["PlanHours_S"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(8) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(8);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(8).SetCellValue(tb.Rows[j]["ProjectControl_LeadByName"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(9) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(9);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(9).SetCellValue(tb.Rows[j]["ProjectControl_JobStatus"].ToString());

                    if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(10) == null)
                    {
                        sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(10);
                    }
                    sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(10).SetCellValue(tb.Rows[j]["Schedule"].ToString());

                    // Sheet column i is filled from table column i + 10. The first week column
                    // lines up with sheet column 11 only while View_Report_ScheduleGanttBar
                    // returns exactly 21 columns. The bound lets i + 10 reach the last table
                    // column.
                    for (int i = 11; i < tb.Columns.Count - 10; i++)
                    {
                        if (sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(i) == null)
                        {
                            sheets2.GetRow(ScheduleGanttBarIndex2).CreateCell(i);
                        }
                        // Every week cell gets either its letter or an empty string, so the letter
                        // stays visible as the cell's text.
                        sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(i).SetCellValue(tb.Rows[j][i + 10].ToString());
                        // Only the four letters change the style; an empty cell keeps the style it
                        // already had.
                        switch (tb.Rows[j][i + 10].ToString())
                        {
                            case "A":
                                sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(i).CellStyle = yellow;
                                break;
                            case "B":
                                sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(i).CellStyle = lightBlue;
                                break;
                            case "C":
                                sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(i).CellStyle = indigo;
                                break;
                            case "D":
                                sheets2.GetRow(ScheduleGanttBarIndex2).GetCell(i).CellStyle = lightBlue2;
                                break;
                        }

                    }
                    // Offsets by all three earlier sheets. ScheduleGanttBarIndex2 - 1 is the
                    // number of Gantt rows written so far, because the index starts at sheet row
                    // 2.
                    if (95 * (ScheduleGanttBarIndex2 - 1 + Overviewcount + PressurePipingVessecount + Permitcount) / countall > percent)
                        percent = 100 * (ScheduleGanttBarIndex2 - 1 + Overviewcount + PressurePipingVessecount + Permitcount) / countall;
                    ScheduleGanttBarIndex2++;
                }
            }

            //强制公式计算结果集
            sheets.ForceFormulaRecalculation = true;
            // Each of the four sheets is flagged so that Excel recalculates its formulas when the
            // file is opened.
            PermitGeneralsheets.ForceFormulaRecalculation = true;
            PressurePipingVesseReportsheets.ForceFormulaRecalculation = true;
            sheets2.ForceFormulaRecalculation = true;

            // The workbook is written and the stream closed before percent reaches 100 and url is
            // set.
            using (FileStream stream = File.OpenWrite(outFileName))
            {
                hssfworkbook.Write(stream, false);
            }
            percent = 100;
            // Stores the path relative to the application root, with the disk path's backslashes,
            // for getUrl to return.
            url = outFileName.Replace(HttpRuntime.AppDomainAppPath, "");
        }

        /// <summary>
        /// 权限按钮方法
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the button rights the current user has for the menu id given here.
            List<string> btnMenuList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "99BA7A7E-2E49-467F-9062-D02D4AF64410");
            if (btnMenuList.Count() > 0)
            {
                // Both export buttons are shown together, so there is no separate right for the
                // monthly Gantt export. If the list lacks "Export", this method leaves the buttons
                // as they are.
                if (btnMenuList.Contains("Export"))
                {
                    btnExport.Hidden = false;
                    btnGaExport.Hidden = false;
                }
            }

        }
        #endregion
    }
}
