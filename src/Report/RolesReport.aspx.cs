/*
 * Shows five project reports in tabbed grids and exports all five into one Excel workbook built
 * from a template file. Each tab has a Bind method that queries a view or stored procedure,
 * applies the job-number filter (and, on the first tab, the project-manager filter), sets the
 * record count and binds one page; paging, sorting, the search button and tab switches all call
 * back into these. The Gantt grid and the Gantt sheet both turn four phase date ranges into one
 * string column per week over a five-year window, with each column keyed as year-week. Export runs
 * on a background thread started by btnExport_Click and writes its progress and the finished
 * file's path into the user's session. The page polls these through the two static web methods.
 * btnExport_Click resets progress before starting the thread, which also pins the session object
 * the thread writes to.
 */
using BLL;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Services;

namespace FineUIPro.Web.Report
{
    public class RolesReport : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected TabStrip TabStrip1;
        protected Toolbar Toolbar1;
        protected TextBox txtJobNo;
        protected TextBox txtProjectManger;
        protected Button btnSearch;
        protected ToolbarFill ToolbarFill1;
        protected Button btnExport;
        protected Grid Grid1;
        protected Grid Grid2;
        protected Grid Grid3;
        /// <summary>
        /// Grid4 has no week columns of its own here; InitGrid adds one group per year with one
        /// bound column per week, and BindGrid4 adds matching columns to its data table.
        /// </summary>
        protected Grid Grid4;
        protected Grid Grid5;
        protected Window WindowExport;
        protected ContentPanel ContentPanel3;
        protected System.Web.UI.ScriptManager ScriptManager2;

        /// <summary>
        /// 进度，存在导出用户自己的会话里
        /// </summary>
        public int percent { get { return Convert.ToInt32(ExportSession["RolesReport_percent"]); } set { ExportSession["RolesReport_percent"] = value; } }
        /// <summary>
        /// 文件url，存在导出用户自己的会话里
        /// </summary>
        public string url { get { return Convert.ToString(ExportSession["RolesReport_url"]); } set { ExportSession["RolesReport_url"] = value; } }
        /// <summary>
        /// The export thread still writes after the request has ended, so the session is taken
        /// once while the request runs and kept for it.
        /// </summary>
        private System.Web.SessionState.HttpSessionState exportSession;
        /// <summary>
        /// The first read on the request thread stores Session in the field, and every later read
        /// returns that field, even when HttpContext is gone on the export thread. In
        /// btnExport_Click, the percent = 0 line is that first read for an export. Any code that
        /// starts the thread must therefore touch percent or url first; otherwise the first read
        /// would happen on the worker thread.
        /// </summary>
        private System.Web.SessionState.HttpSessionState ExportSession { get { return exportSession ?? (exportSession = Session); } }
        /// <summary>
        /// 获取进度
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public static int getPercent()
        {
            // Called by the page's progress polling. It returns 0 to 100 for the caller's session.
            return Convert.ToInt32(HttpContext.Current.Session["RolesReport_percent"]);
        }
        /// <summary>
        /// 获取文件url
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public static string getUrl()
        {
            // Stays "" until Export has written this user's file, and is then the file path
            // relative to the site root.
            return Convert.ToString(HttpContext.Current.Session["RolesReport_url"]);
        }
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before the IsPostBack branch, so Grid4
            // has its code-built week columns each time it is bound or rendered.
            this.InitGrid();
            if (!IsPostBack)
            {
                // Clears progress and file path on a fresh page load, so that polling on this page
                // does not pick up a finished export left earlier in the same session.
                percent = 0;
                url = "";
                // Decides whether the export button is shown before anything is bound.
                this.GetButtonPower();
                // Only the Overview grid is bound on first load; the other four grids stay empty
                // until their tab is selected or the search button is pressed on that tab.
                this.BindGrid1();
            }
        }

        #region 初始化表格标题
        /// <summary>
        /// 初始化表格标题
        /// </summary>
        private void InitGrid()
        {
            //获取星期数

            System.Globalization.GregorianCalendar gc = new System.Globalization.GregorianCalendar();
            // i runs from -3 to 1, so five years are covered: the current year minus three up to
            // the current year plus one. BindGrid4 and Export use the same range, so their keys
            // match these columns.
            for (int i = -3; i < 2; i++)
            {
                // 31 December is used because its week number is the highest week number of that
                // year, which gives the number of week columns for the year.
                DateTime dt = new DateTime(DateTime.Now.Year + i, 12, 31);

                GroupField tfa = new GroupField();

                tfa.TextAlign = TextAlign.Center;
                tfa.HeaderText = dt.Year + "";
                // Weeks start on Monday, and week 1 is the week that contains 1 January
                // (CalendarWeekRule.FirstDay). For example, a 366-day year that starts on a Monday
                // puts 31 December in week (365 + 0) / 7 + 1 = 53, so that year gets 53 columns.
                for (int z = 1; z <= gc.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday); z++)
                {
                    BoundField bf2 = new BoundField();
                    // The field name is the year, a dash and the week number with no padding. For
                    // year Y this gives "Y-1" to "Y-53", the same strings BindGrid4 uses as column
                    // names and as lookup keys for dates.
                    bf2.DataField = dt.Year + "-" + z;
                    bf2.DataFormatString = "{0}";
                    bf2.HeaderText = z + "";
                    // Each week column is narrow because it only shows a single phase letter.
                    bf2.Width = 50;
                    tfa.Columns.Add(bf2);
                }
                // The GroupField header shows the year above its week columns, so the grid has a
                // two-level header: year, then week number.
                this.Grid4.Columns.Add(tfa);
            }
        }

        #endregion

        #region TabStrip选项卡切换
        /// <summary>
        /// Tab选项卡切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TabStrip1_TabIndexChanged(object sender, EventArgs e)
        {
            // The project-manager box is shown only on tab 0, because BindGrid1 is the only bind
            // method that reads it. Hiding it on other tabs does not clear its text, and
            // btnExport_Click still applies that text to the Overview sheet.
            if (this.TabStrip1.ActiveTabIndex == 0)
            {
                this.txtProjectManger.Hidden = false;
                // Each branch rebinds the newly active grid, so it reflects the current filter
                // text even if that text changed while another tab was active.
                this.BindGrid1();
            }
            else if (this.TabStrip1.ActiveTabIndex == 1)
            {
                this.txtProjectManger.Hidden = true;
                this.BindGrid2();
            }
            else if (this.TabStrip1.ActiveTabIndex == 2)
            {
                this.txtProjectManger.Hidden = true;
                this.BindGrid3();
            }
            else if (this.TabStrip1.ActiveTabIndex == 3)
            {
                this.txtProjectManger.Hidden = true;
                this.BindGrid4();
            }
            else if (this.TabStrip1.ActiveTabIndex == 4)
            {
                this.txtProjectManger.Hidden = true;
                this.BindGrid5();
            }
        }
        #endregion

        #region 绑定Overview
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid1()
        {
            // WHERE 1=1 lets each optional filter be appended with a leading AND, whether or not
            // an earlier filter was added.
            string strSql = @"SELECT * FROM VIEW_Report_Overview WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // The job number is matched as a prefix through a parameter, so the user's text is
                // not spliced into the SQL.
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                // The trailing % makes this a starts-with match. For example, "12" matches "123"
                // and "12A" but not "012".
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtProjectManger.Text.Trim()))
            {
                strSql += " AND ProjectControl_ProjectManager LIKE @ProjectManager ";
                // With % on both sides, the manager text can match anywhere in the name, unlike
                // the job-number prefix match above.
                listStr.Add(new SqlParameter("@ProjectManager", "%" + this.txtProjectManger.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The whole filtered result is loaded; only one page of it is bound below.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is set from the full result before paging, so the pager can show the
            // total page count rather than the size of one page.
            Grid1.RecordCount = tb.Rows.Count;

            // GetPagedDataTable is given both the grid and the full table, so the visible page is
            // cut from the rows already loaded instead of from a paged query.
            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The new sort field and direction are stored on the grid before rebinding, so the
            // next bind works from them.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid1();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The grid keeps the requested page index; rebinding applies it to the freshly queried
            // data.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid1();
        }
        #endregion

        #region 绑定Permit_General
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid2()
        {
            // The permit view is filtered only by job-number prefix; the project-manager box is
            // hidden on this tab and ignored here.
            string strSql = @"SELECT * FROM View_Report_PermitGeneral WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // The total count comes from all matching rows, the same as on the other tabs.
            Grid2.RecordCount = tb.Rows.Count;

            DataTable table = GetPagedDataTable(Grid2, tb);
            Grid2.DataSource = table;
            Grid2.DataBind();
        }

        /// <summary>
        /// 翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid2.PageIndex = e.NewPageIndex;
            this.BindGrid2();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            Grid2.SortDirection = e.SortDirection;
            Grid2.SortField = e.SortField;
            this.BindGrid2();
        }
        #endregion

        #region 绑定Permit_Pressure Piping&Vesse
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid3()
        {
            // Same pattern as BindGrid2, applied to the pressure piping and vessel view.
            string strSql = @"SELECT * FROM View_Report_Permit_PressurePipingVesse WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            Grid3.RecordCount = tb.Rows.Count;

            DataTable table = GetPagedDataTable(Grid3, tb);
            Grid3.DataSource = table;
            Grid3.DataBind();
        }

        /// <summary>
        /// 翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid3_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid3.PageIndex = e.NewPageIndex;
            this.BindGrid3();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid3_Sort(object sender, GridSortEventArgs e)
        {
            Grid3.SortDirection = e.SortDirection;
            Grid3.SortField = e.SortField;
            this.BindGrid3();
        }

        #endregion

        #region 绑定Schedule_Gantt Bar
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid4()
        {
            // The Gantt view is queried with only the job-number filter; week columns are added to
            // the result afterwards.
            string strSql = @"SELECT * FROM View_Report_ScheduleGanttBar WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);


            // The calendar and week rule here must match InitGrid, or the column keys added below
            // would not line up with the grid's DataField names.
            System.Globalization.GregorianCalendar gc = new System.Globalization.GregorianCalendar();
            for (int i = -3; i < 2; i++)//周
            {
                DateTime dt = new DateTime(DateTime.Now.Year + i, 12, 31);
                for (int z = 1; z <= gc.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday); z++)
                {
                    // Each week column is typed as string so it can hold a single phase letter,
                    // "A" to "D"; unmarked weeks stay empty.
                    tb.Columns.Add(dt.Year + "-" + z, System.Type.GetType("System.String"));
                }
            }

            // Each row is walked separately, and each row's marks go into that row's own week
            // columns.
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                // The try covers one row, so a row that throws keeps the marks written so far, and
                // the loop moves on to the next row.
                try
                {
                    // A null database value comes back as DBNull and fails the "is DateTime" tests
                    // below, so any phase with a missing start or end date is not drawn.
                    var ReceiveDate = tb.Rows[i]["ReceiveDate"];
                    var ApprovalDate = tb.Rows[i]["ApprovalDate"];
                    var ConstMECivilStart = tb.Rows[i]["ConstMECivilStart"];
                    var DEMECivilEnd = tb.Rows[i]["DEMECivilEnd"];
                    var ConstMECivilEnd = tb.Rows[i]["ConstMECivilEnd"];

                    // Phase A runs from ReceiveDate up to, but not including, ApprovalDate. The
                    // loop starts at ReceiveDate, marks that date's week and steps forward seven
                    // days at a time while still before ApprovalDate. For example, an end 20 days
                    // after the start gives steps at days 0, 7 and 14, so three consecutive weeks
                    // get "A". If the start is not before the end, nothing is marked.
                    if (ReceiveDate is DateTime && ApprovalDate is DateTime)
                    {
                        for (DateTime date1 = (DateTime)ReceiveDate; date1 < (DateTime)ApprovalDate;)
                        {
                            // A date outside the five-year window has no matching column. The
                            // Contains check skips it instead of letting the assignment throw.
                            if (tb.Columns.Contains(date1.Year + "-" + gc.GetWeekOfYear(date1, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)))
                            {
                                tb.Rows[i][date1.Year + "-" + gc.GetWeekOfYear(date1, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)] = "A";
                            }
                            date1 = date1.AddDays(7);
                        }
                    }
                    // Phase B starts at ApprovalDate. A week that already holds "A" from the end
                    // of phase A is overwritten with "B", because the phases are drawn in order A,
                    // B, C, D and the last write wins.
                    if (ApprovalDate is DateTime && ConstMECivilStart is DateTime)
                    {
                        for (DateTime date2 = (DateTime)ApprovalDate; date2 < (DateTime)ConstMECivilStart;)
                        {
                            if (tb.Columns.Contains(date2.Year + "-" + gc.GetWeekOfYear(date2, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)))
                            {
                                tb.Rows[i][date2.Year + "-" + gc.GetWeekOfYear(date2, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)] = "B";
                            }
                            date2 = date2.AddDays(7);
                        }
                    }
                    // Phase C covers ConstMECivilStart up to DEMECivilEnd, with the same weekly
                    // stepping and overwrite order.
                    if (ConstMECivilStart is DateTime && DEMECivilEnd is DateTime)
                    {
                        for (DateTime date3 = (DateTime)ConstMECivilStart; date3 < (DateTime)DEMECivilEnd;)
                        {
                            if (tb.Columns.Contains(date3.Year + "-" + gc.GetWeekOfYear(date3, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)))
                            {
                                tb.Rows[i][date3.Year + "-" + gc.GetWeekOfYear(date3, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)] = "C";
                            }
                            date3 = date3.AddDays(7);
                        }
                    }
                    // Phase D covers DEMECivilEnd up to ConstMECivilEnd and is drawn last, so it
                    // wins any week it shares with an earlier phase.
                    if (DEMECivilEnd is DateTime && ConstMECivilEnd is DateTime)
                    {
                        for (DateTime date4 = (DateTime)DEMECivilEnd; date4 < (DateTime)ConstMECivilEnd;)
                        {
                            if (tb.Columns.Contains(date4.Year + "-" + gc.GetWeekOfYear(date4, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)))
                            {
                                tb.Rows[i][date4.Year + "-" + gc.GetWeekOfYear(date4, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)] = "D";
                            }
                            date4 = date4.AddDays(7);
                        }
                    }

                }
                catch (Exception)
                {

                }


            }

            // The count is taken after the week columns are added; adding columns does not change
            // the number of rows.
            Grid4.RecordCount = tb.Rows.Count;

            DataTable table = GetPagedDataTable(Grid4, tb);
            Grid4.DataSource = table;
            Grid4.DataBind();
        }

        /// <summary>
        /// 翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid4_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid4.PageIndex = e.NewPageIndex;
            this.BindGrid4();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid4_Sort(object sender, GridSortEventArgs e)
        {
            Grid4.SortDirection = e.SortDirection;
            Grid4.SortField = e.SortField;
            this.BindGrid4();
        }

        #endregion

        #region 绑定Rolesview
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid5()
        {
            // The Rolesview tab calls a stored procedure instead of a view.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // The job number is passed as typed, with no % added. When the box is empty, no
                // parameter is sent at all, so the procedure runs with whatever default it
                // declares.
                listStr.Add(new SqlParameter("@jobno", this.txtJobNo.Text.Trim()));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // GetDataTableRunProc runs the procedure by name with the collected parameters.
            DataTable tb = SQLHelper.GetDataTableRunProc("Proc_Rolesview", parameter);

            Grid5.RecordCount = tb.Rows.Count;

            DataTable table = GetPagedDataTable(Grid5, tb);
            Grid5.DataSource = table;
            Grid5.DataBind();
        }

        /// <summary>
        /// 翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid5_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid5.PageIndex = e.NewPageIndex;
            this.BindGrid5();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid5_Sort(object sender, GridSortEventArgs e)
        {
            Grid5.SortDirection = e.SortDirection;
            Grid5.SortField = e.SortField;
            this.BindGrid5();
        }
        #endregion

        #region 检索
        /// <summary>
        /// 检索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Only the active tab is rebound. The other grids pick up the new filter text when
            // their tab is next selected.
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
            else if (this.TabStrip1.ActiveTabIndex == 4)
            {
                this.BindGrid5();
            }
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Resetting progress and path makes a new export start from 0 with no file. This first
            // use of percent is also what stores the session in exportSession, before the thread
            // below is created.
            percent = 0;
            url = "";

            // The whole Overview view is loaded and sorted by job number, highest first; the
            // filters below then run in memory on that list.
            List<Model.VIEW_Report_Overview> OverviewReport = Funs.DB.VIEW_Report_Overview.OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // The text is read and trimmed here on the request thread. ToList evaluates the
                // filter at once, so the thread never reads the text box. StartsWith uses .NET's
                // case-sensitive, culture-sensitive comparison.
                OverviewReport = OverviewReport.Where(x => x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtProjectManger.Text.Trim()))
            {
                // Rows with no project manager are dropped when a manager filter is given. This is
                // a prefix match, while the grid's query matches the text anywhere in the name.
                OverviewReport = OverviewReport.Where(x => x.ProjectControl_ProjectManager != null && x.ProjectControl_ProjectManager.StartsWith(this.txtProjectManger.Text.Trim())).ToList();
            }

            // The permit list is also sorted by job number, descending, and filtered only by
            // job-number prefix; the manager filter is not applied here.
            List<Model.View_Report_PermitGeneral> Permit_General = Funs.DB.View_Report_PermitGeneral.OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                Permit_General = Permit_General.Where(x => x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim())).ToList();
            }

            // Same loading and filtering as the permit list, for the pressure piping and vessel
            // sheet.
            List<Model.View_Report_Permit_PressurePipingVesse> PressurePipingVesseReport = Funs.DB.View_Report_Permit_PressurePipingVesse.OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                PressurePipingVesseReport = PressurePipingVesseReport.Where(x => x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim())).ToList();
            }

            // The Gantt query text and its parameters are only built here; Export runs the query
            // on the worker thread.
            string strSql = @"SELECT * FROM View_Report_ScheduleGanttBar WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }
            // ORDER BY is appended after any filter, because in SQL it must come after the WHERE
            // clause. This gives the Gantt sheet the same descending job order as the other
            // sheets.
            strSql += " order by ProjectControl_JobNo desc";
            SqlParameter[] parameter = listStr.ToArray();

            List<SqlParameter> listStr1 = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // As in BindGrid5, the procedure gets the exact job-number text, or no parameter
                // when the box is empty.
                listStr1.Add(new SqlParameter("@jobno", this.txtJobNo.Text.Trim()));
            }
            SqlParameter[] par = listStr1.ToArray();

            // The lambda captures the SQL text, both parameter arrays and the three lists, so the
            // worker thread uses only values prepared here plus its own queries.
            Thread t = new Thread(() =>
            {
                try
                {
                    // Any exception from Export ends here: percent jumps to 100 so polling stops,
                    // and url keeps the "" set above, so the page sees no file to download.
                    Export(strSql, parameter, par, Permit_General, OverviewReport, PressurePipingVesseReport);
                }
                catch (Exception)
                {
                    percent = 100;
                }
            });
            // The thread is started and not waited on, so the click returns at once while the
            // workbook is still being built.
            t.Start();
            // Registers the client call showProcessBar() to run when this postback's response
            // reaches the browser.
            PageContext.RegisterStartupScript("showProcessBar()");

        }

        /// <summary>
        /// 创建带填充色和字体颜色的单元格样式
        /// </summary>
        private static XSSFCellStyle CreateFillCellStyle(XSSFWorkbook wk, byte[] rgb, short fontColor)
        {
            // Every call creates a new style in the workbook, so each caller gets its own style
            // object to assign to cells.
            XSSFCellStyle style = (XSSFCellStyle)wk.CreateCellStyle();
            // A solid foreground pattern is needed for the fill colour to show. Without a pattern
            // the cell has no fill.
            style.FillPattern = FillPattern.SolidForeground;
            XSSFColor color = new XSSFColor();
            // The three bytes are red, green and blue, in that order.
            color.SetRgb(rgb);
            style.SetFillForegroundColor(color);
            XSSFFont font = (XSSFFont)wk.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 10;
            // The font colour is an indexed colour (callers pass HSSFColor indexes such as Black
            // or Red), while the fill uses the exact RGB value.
            font.Color = fontColor;
            style.SetFont(font);
            return style;
        }

        private void Export(string strSql, SqlParameter[] parameter, SqlParameter[] par, List<Model.View_Report_PermitGeneral> Permit_General, List<Model.VIEW_Report_Overview> OverviewReport, List<Model.View_Report_Permit_PressurePipingVesse> PressurePipingVesseReport)
        {
            // Both queries run on the worker thread, after the click's request may already have
            // finished.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            DataTable tb1 = SQLHelper.GetDataTableRunProc("Proc_Rolesview", par);
            int OverviewReportCount = OverviewReport.Count();
            int PressurePipingVesseReportCount = PressurePipingVesseReport.Count();
            int Permit_GeneralCount = Permit_General.Count();
            int Schedule_GanttBarCount = tb.Rows.Count;
            int RolesviewCount = tb1.Rows.Count;

            // count is the total number of data rows over all five sheets. Each sheet's loop adds
            // its own rows to the rows of the earlier sheets, so progress climbs across the whole
            // export. The Gantt and Rolesview counts are only known here, because those queries
            // run in this method.
            int count = OverviewReportCount + Permit_GeneralCount + PressurePipingVesseReportCount + Schedule_GanttBarCount + RolesviewCount;
            // Both the template and each generated file sit under File\Excel in the site's
            // physical root folder.
            string rootPath = HttpRuntime.AppDomainAppPath + "File\\Excel\\";
            string originalExcelPath = rootPath + "RolesReport.xlsx";      //原始路径
            string newFilePath;      //生成路径
            DateTime nowTime = DateTime.Now;
            // The timestamp names both the folder and the file; the folder gets a unique suffix.
            // For example, 2024-05-10 21:05:03 gives
            // File\Excel\20240510210503_<guid>\P32_Roles_Report_20240510210503.xlsx.
            string fileName = nowTime.ToString("yyyyMMddHHmmss");
            // The GUID suffix gives each export its own folder, so two exports started in the same
            // second do not write to the same path.
            newFilePath = rootPath + fileName + "_" + Guid.NewGuid().ToString("N") + "\\";
            if (!Directory.Exists(newFilePath))
            {
                Directory.CreateDirectory(newFilePath);
            }
            // The file name repeats the timestamp so the user's download has a readable name; the
            // folder makes it unique.
            newFilePath = newFilePath + "P32_Roles_Report_" + fileName + ".xlsx";     //生成路径
            // The template is only opened for reading; everything is written to newFilePath, so
            // the template stays the same for the next export.
            using (FileStream fs = new FileStream(originalExcelPath, FileMode.Open, FileAccess.Read))
            {
                XSSFWorkbook wk = new XSSFWorkbook(fs, false);
                ISheet sheet;

                // contentFont is shared by dateStyle and by the font changes made on the permit
                // sheets.
                XSSFFont contentFont = (XSSFFont)wk.CreateFont();
                contentFont.FontName = "sans-serif";
                contentFont.FontHeightInPoints = 10;
                IDataFormat format = wk.CreateDataFormat();
                ICellStyle dateStyle = wk.CreateCellStyle();
                // The format shows year, month and day separated by slashes, with no leading
                // zeros.
                dateStyle.DataFormat = format.GetFormat("yyyy/m/d");
                dateStyle.SetFont(contentFont);
                // headStyle is a pale fill with black text. It is the base look of plan rows on
                // both permit sheets.
                XSSFCellStyle headStyle = CreateFillCellStyle(wk, new byte[] { 250, 250, 210 }, HSSFColor.Black.Index);
                // highStyle has the same pale fill as headStyle but red text. It marks a plan date
                // that falls in next month.
                XSSFCellStyle highStyle = CreateFillCellStyle(wk, new byte[] { 250, 250, 210 }, HSSFColor.Red.Index);
                // expireStyle is an orange-brown fill with red text. It marks a plan date more
                // than a month past when the matching actual row still has "-".
                XSSFCellStyle expireStyle = CreateFillCellStyle(wk, new byte[] { 244, 164, 96 }, HSSFColor.Red.Index);
                // dangerStyle is a white fill with red text. It marks an actual date that is later
                // than its plan date.
                XSSFCellStyle dangerStyle = CreateFillCellStyle(wk, new byte[] { 255, 255, 255 }, HSSFColor.Red.Index);
                // overdueStyle combines the orange-brown fill with the date format, so an overdue
                // date cell keeps showing as a date. It sets no font of its own.
                XSSFCellStyle overdueStyle = (XSSFCellStyle)wk.CreateCellStyle();
                overdueStyle.FillPattern = FillPattern.SolidForeground;
                XSSFColor overdueColor = new XSSFColor();
                overdueColor.SetRgb(new byte[] { 244, 164, 96 });
                overdueStyle.SetFillForegroundColor(overdueColor);
                overdueStyle.DataFormat = format.GetFormat("yyyy/m/d");

                #region Overview
                // Data starts at row 1, so row 0 is left as the template has it. Rows follow the
                // list's descending job-number order.
                sheet = wk.GetSheet("Overview");
                if (OverviewReport.Count > 0)
                {
                    int count1 = 1;
                    foreach (Model.VIEW_Report_Overview view in OverviewReport)
                    {

                        // Each cell is fetched from the template and created only if missing. An
                        // existing template cell keeps its formatting and only gets a new value.
                        if (sheet.GetRow(count1) == null)
                        {
                            sheet.CreateRow(count1);
                        }
                        if (sheet.GetRow(count1).GetCell(0) == null)
                        {
                            sheet.GetRow(count1).CreateCell(0);
                        }
                        // Text columns are written as they come from the view. A null string here
                        // goes to SetCellValue unchanged.
                        sheet.GetRow(count1).GetCell(0).SetCellValue(view.ProjectControl_BUCode);

                        if (sheet.GetRow(count1).GetCell(1) == null)
                        {
                            sheet.GetRow(count1).CreateCell(1);
                        }
                        sheet.GetRow(count1).GetCell(1).SetCellValue(view.ProjectControl_JobNo);

                        if (sheet.GetRow(count1).GetCell(2) == null)
                        {
                            sheet.GetRow(count1).CreateCell(2);
                        }
                        sheet.GetRow(count1).GetCell(2).SetCellValue(view.ProjectControl_JobType);

                        if (sheet.GetRow(count1).GetCell(3) == null)
                        {
                            sheet.GetRow(count1).CreateCell(3);
                        }
                        sheet.GetRow(count1).GetCell(3).SetCellValue(view.ProjectControl_LeadByName);

                        if (sheet.GetRow(count1).GetCell(4) == null)
                        {
                            sheet.GetRow(count1).CreateCell(4);
                        }
                        sheet.GetRow(count1).GetCell(4).SetCellValue(view.ProjectControl_JobTitle);

                        if (sheet.GetRow(count1).GetCell(5) == null)
                        {
                            sheet.GetRow(count1).CreateCell(5);
                        }
                        // A budget is written as formatted text, not as a number: the value goes
                        // through float and "{0:N}", which adds group separators and two decimals
                        // under the thread's culture. For example, 1234.5 becomes "1,234.50" in an
                        // English culture. A null budget gives an empty cell.
                        sheet.GetRow(count1).GetCell(5).SetCellValue(view.ProjectControl_OrginalBudget == null ? "" : string.Format("{0:N}", float.Parse(view.ProjectControl_OrginalBudget.ToString())));

                        if (sheet.GetRow(count1).GetCell(6) == null)
                        {
                            sheet.GetRow(count1).CreateCell(6);
                        }
                        sheet.GetRow(count1).GetCell(6).SetCellValue(view.ProjectControl_ProjectManager);

                        if (sheet.GetRow(count1).GetCell(7) == null)
                        {
                            sheet.GetRow(count1).CreateCell(7);
                        }
                        sheet.GetRow(count1).GetCell(7).SetCellValue(view.ProjectControl_ConstManager);

                        if (sheet.GetRow(count1).GetCell(8) == null)
                        {
                            sheet.GetRow(count1).CreateCell(8);
                        }
                        // Date columns hold text in the view. An empty or null value leaves the
                        // cell as the template has it; otherwise the text is parsed into a real
                        // date and given dateStyle. Text that cannot be parsed throws, which ends
                        // the whole export through the thread's catch.
                        if (!string.IsNullOrEmpty(view.PM_MA_ProjectApproval))
                        {
                            sheet.GetRow(count1).GetCell(8).SetCellValue(Convert.ToDateTime(view.PM_MA_ProjectApproval.ToString()));
                            sheet.GetRow(count1).GetCell(8).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(9) == null)
                        {
                            sheet.GetRow(count1).CreateCell(9);
                        }
                        if (!string.IsNullOrEmpty(view.ProjectControl_MS_MC))
                        {
                            sheet.GetRow(count1).GetCell(9).SetCellValue(Convert.ToDateTime(view.ProjectControl_MS_MC.ToString()));
                            sheet.GetRow(count1).GetCell(9).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(10) == null)
                        {
                            sheet.GetRow(count1).CreateCell(10);
                        }
                        if (!string.IsNullOrEmpty(view.MCRevised))
                        {
                            sheet.GetRow(count1).GetCell(10).SetCellValue(Convert.ToDateTime(view.MCRevised.ToString()));
                            sheet.GetRow(count1).GetCell(10).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(11) == null)
                        {
                            sheet.GetRow(count1).CreateCell(11);
                        }
                        sheet.GetRow(count1).GetCell(11).SetCellValue(view.PM_General_Priority);

                        if (sheet.GetRow(count1).GetCell(12) == null)
                        {
                            sheet.GetRow(count1).CreateCell(12);
                        }
                        sheet.GetRow(count1).GetCell(12).SetCellValue(view.PM_General_Category);

                        if (sheet.GetRow(count1).GetCell(13) == null)
                        {
                            sheet.GetRow(count1).CreateCell(13);
                        }
                        sheet.GetRow(count1).GetCell(13).SetCellValue(view.ProjectControl_JobStatus);

                        if (sheet.GetRow(count1).GetCell(14) == null)
                        {
                            sheet.GetRow(count1).CreateCell(14);
                        }
                        sheet.GetRow(count1).GetCell(14).SetCellValue(view.Schedule);

                        if (sheet.GetRow(count1).GetCell(15) == null)
                        {
                            sheet.GetRow(count1).CreateCell(15);
                        }
                        sheet.GetRow(count1).GetCell(15).SetCellValue(view.Cost);

                        if (sheet.GetRow(count1).GetCell(16) == null)
                        {
                            sheet.GetRow(count1).CreateCell(16);
                        }
                        sheet.GetRow(count1).GetCell(16).SetCellValue(view.Scope);

                        if (sheet.GetRow(count1).GetCell(17) == null)
                        {
                            sheet.GetRow(count1).CreateCell(17);
                        }
                        if (!string.IsNullOrEmpty(view.PM_MA_JobReveive))
                        {
                            sheet.GetRow(count1).GetCell(17).SetCellValue(Convert.ToDateTime(view.PM_MA_JobReveive.ToString()));
                            sheet.GetRow(count1).GetCell(17).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(18) == null)
                        {
                            sheet.GetRow(count1).CreateCell(18);
                        }
                        // Same formatting as the budget column: grouped text with two decimals, or
                        // empty when the value is null.
                        sheet.GetRow(count1).GetCell(18).SetCellValue(view.EstimatedFinalCost == null ? "" : string.Format("{0:N}", float.Parse(view.EstimatedFinalCost.ToString())));

                        if (sheet.GetRow(count1).GetCell(19) == null)
                        {
                            sheet.GetRow(count1).CreateCell(19);
                        }
                        if (!string.IsNullOrEmpty(view.MCActual))
                        {
                            sheet.GetRow(count1).GetCell(19).SetCellValue(Convert.ToDateTime(view.MCActual.ToString()));
                            sheet.GetRow(count1).GetCell(19).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(20) == null)
                        {
                            sheet.GetRow(count1).CreateCell(20);
                        }
                        if (!string.IsNullOrEmpty(view.MC_Signed))
                        {
                            sheet.GetRow(count1).GetCell(20).SetCellValue(Convert.ToDateTime(view.MC_Signed.ToString()));
                            sheet.GetRow(count1).GetCell(20).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(21) == null)
                        {
                            sheet.GetRow(count1).CreateCell(21);
                        }
                        if (!string.IsNullOrEmpty(view.FC_Signed))
                        {
                            sheet.GetRow(count1).GetCell(21).SetCellValue(Convert.ToDateTime(view.FC_Signed.ToString()));
                            sheet.GetRow(count1).GetCell(21).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(22) == null)
                        {
                            sheet.GetRow(count1).CreateCell(22);
                        }
                        if (!string.IsNullOrEmpty(view.ProjectControl_BC_CloseDate))
                        {
                            sheet.GetRow(count1).GetCell(22).SetCellValue(Convert.ToDateTime(view.ProjectControl_BC_CloseDate.ToString()));
                            sheet.GetRow(count1).GetCell(22).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(23) == null)
                        {
                            sheet.GetRow(count1).CreateCell(23);
                        }
                        if (!string.IsNullOrEmpty(view.IFC_Received))
                        {
                            sheet.GetRow(count1).GetCell(23).SetCellValue(Convert.ToDateTime(view.IFC_Received.ToString()));
                            sheet.GetRow(count1).GetCell(23).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(24) == null)
                        {
                            sheet.GetRow(count1).CreateCell(24);
                        }
                        if (!string.IsNullOrEmpty(view.As_built_Received))
                        {
                            sheet.GetRow(count1).GetCell(24).SetCellValue(Convert.ToDateTime(view.As_built_Received.ToString()));
                            sheet.GetRow(count1).GetCell(24).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(25) == null)
                        {
                            sheet.GetRow(count1).CreateCell(25);
                        }
                        if (!string.IsNullOrEmpty(view.MD_Received))
                        {
                            sheet.GetRow(count1).GetCell(25).SetCellValue(Convert.ToDateTime(view.MD_Received.ToString()));
                            sheet.GetRow(count1).GetCell(25).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(26) == null)
                        {
                            sheet.GetRow(count1).CreateCell(26);
                        }
                        sheet.GetRow(count1).GetCell(26).SetCellValue(view.ProjectControl_CostEffectvitity);

                        if (sheet.GetRow(count1).GetCell(27) == null)
                        {
                            sheet.GetRow(count1).CreateCell(27);
                        }
                        // The PVI prediction is written as a number rounded to two decimals, and
                        // as 0 when it is null. For example, 0.8765 becomes 0.88.
                        sheet.GetRow(count1).GetCell(27).SetCellValue(view.ProjectControl_PVIPrediction == null ? 0 : Math.Round(Convert.ToDouble(view.ProjectControl_PVIPrediction), 2));

                        if (sheet.GetRow(count1).GetCell(28) == null)
                        {
                            sheet.GetRow(count1).CreateCell(28);
                        }
                        if (!string.IsNullOrEmpty(view.ProjectControl_PC_CancelDate))
                        {
                            sheet.GetRow(count1).GetCell(28).SetCellValue(Convert.ToDateTime(view.ProjectControl_PC_CancelDate.ToString()));
                            sheet.GetRow(count1).GetCell(28).CellStyle = dateStyle;
                        }

                        if (sheet.GetRow(count1).GetCell(29) == null)
                        {
                            sheet.GetRow(count1).CreateCell(29);
                        }
                        sheet.GetRow(count1).GetCell(29).SetCellValue(view.ProjectControl_NetworkNo);

                        if (sheet.GetRow(count1).GetCell(30) == null)
                        {
                            sheet.GetRow(count1).CreateCell(30);
                        }
                        sheet.GetRow(count1).GetCell(30).SetCellValue(view.PM_General_CDI);


                        // The overdue checks repaint cells already written above, so they must
                        // come after the values. The first rule: when today is more than six
                        // months past ProjectControl_MS_MC and MCActual is empty, column 20 gets
                        // overdueStyle.
                        if (!string.IsNullOrEmpty(view.ProjectControl_MS_MC))
                        {
                            DateTime time = Funs.GetNewDateTime(view.ProjectControl_MS_MC).Value.AddMonths(6);
                            // GetNewDateTime returns a nullable date here (its result is read
                            // through .Value above). If it returned null, the lifted > comparison
                            // would be false, and no overdue style would be applied.
                            if ((Funs.GetNewDateTime(System.DateTime.Now.ToShortDateString()) > time) && string.IsNullOrEmpty(view.MCActual))
                            {
                                sheet.GetRow(count1).GetCell(20).CellStyle = overdueStyle;
                            }
                        }
                        // When today is more than 10 days past MCActual and MC_Signed is empty,
                        // column 21 gets overdueStyle.
                        if (!string.IsNullOrEmpty(view.MCActual))
                        {
                            DateTime time = Funs.GetNewDateTime(view.MCActual).Value.AddDays(10);
                            if ((Funs.GetNewDateTime(System.DateTime.Now.ToShortDateString()) > time) && string.IsNullOrEmpty(view.MC_Signed))
                            {
                                sheet.GetRow(count1).GetCell(21).CellStyle = overdueStyle;
                            }
                        }

                        // When today is more than 90 days past MCActual and FC_Signed is empty,
                        // column 22 gets overdueStyle.
                        if (!string.IsNullOrEmpty(view.MCActual))
                        {
                            DateTime time = Funs.GetNewDateTime(view.MCActual).Value.AddDays(90);
                            if ((Funs.GetNewDateTime(System.DateTime.Now.ToShortDateString()) > time) && string.IsNullOrEmpty(view.FC_Signed))
                            {
                                sheet.GetRow(count1).GetCell(22).CellStyle = overdueStyle;
                            }
                        }

                        // When today is more than 180 days past FC_Signed and
                        // ProjectControl_BC_CloseDate is empty, column 23 gets overdueStyle.
                        if (!string.IsNullOrEmpty(view.FC_Signed))
                        {
                            DateTime time = Funs.GetNewDateTime(view.FC_Signed).Value.AddDays(180);
                            if ((Funs.GetNewDateTime(System.DateTime.Now.ToShortDateString()) > time) && string.IsNullOrEmpty(view.ProjectControl_BC_CloseDate))
                            {
                                sheet.GetRow(count1).GetCell(23).CellStyle = overdueStyle;
                            }
                        }

                        // When today is more than 90 days past MCActual and As_built_Received is
                        // empty, column 25 gets overdueStyle.
                        if (!string.IsNullOrEmpty(view.MCActual))
                        {
                            DateTime time = Funs.GetNewDateTime(view.MCActual).Value.AddDays(90);
                            if ((Funs.GetNewDateTime(System.DateTime.Now.ToShortDateString()) > time) && string.IsNullOrEmpty(view.As_built_Received))
                            {
                                sheet.GetRow(count1).GetCell(25).CellStyle = overdueStyle;
                            }
                        }

                        // The test uses 95 times the rows done, but the stored value uses 100
                        // times. Both use integer division. For example, with count = 200 after 10
                        // rows, 950 / 200 = 4 is above 0, so percent becomes 1000 / 200 = 5. count
                        // is at least 1 here, because this loop only runs when the list has rows.
                        if (95 * (count1) / count > percent)
                        {
                            percent = 100 * (count1) / count;
                        }
                        count1++;
                    }
                }
                #endregion

                #region Permit_General
                // Each job normally shows as a 计划 row followed by a 实际 row. Data starts at row 1
                // under the template's header row.
                sheet = wk.GetSheet("Permit_General");
                if (Permit_General.Count > 0)
                {
                    int count1 = 1;
                    foreach (Model.View_Report_PermitGeneral view in Permit_General)
                    {
                        if (sheet.GetRow(count1) == null)
                        {
                            sheet.CreateRow(count1);
                        }
                        // Only 计划 rows get job number, title and manager in columns 0 to 2; 实际
                        // rows leave those cells as the template has them.
                        if (view.PType == "计划")
                        {
                            if (sheet.GetRow(count1).GetCell(0) == null)
                            {
                                sheet.GetRow(count1).CreateCell(0);
                            }
                            sheet.GetRow(count1).GetCell(0).SetCellValue(view.ProjectControl_JobNo);

                            // SetFont changes the style object the cell already has. If that style
                            // is shared with other cells, they change too.
                            sheet.GetRow(count1).GetCell(0).CellStyle.SetFont(contentFont);

                            if (sheet.GetRow(count1).GetCell(1) == null)
                            {
                                sheet.GetRow(count1).CreateCell(1);
                            }
                            sheet.GetRow(count1).GetCell(1).SetCellValue(view.ProjectControl_JobTitle);

                            sheet.GetRow(count1).GetCell(1).CellStyle.SetFont(contentFont);

                            if (sheet.GetRow(count1).GetCell(2) == null)
                            {
                                sheet.GetRow(count1).CreateCell(2);
                            }
                            sheet.GetRow(count1).GetCell(2).SetCellValue(view.ProjectControl_ProjectManager);

                            sheet.GetRow(count1).GetCell(2).CellStyle.SetFont(contentFont);
                        }

                        if (sheet.GetRow(count1).GetCell(3) == null)
                        {
                            sheet.GetRow(count1).CreateCell(3);
                        }
                        // Column 3 shows the row type, 计划 or 实际, for every row.
                        sheet.GetRow(count1).GetCell(3).SetCellValue(view.PType);

                        sheet.GetRow(count1).GetCell(3).CellStyle.SetFont(contentFont);

                        if (sheet.GetRow(count1).GetCell(4) == null)
                        {
                            sheet.GetRow(count1).CreateCell(4);
                        }
                        // Permit columns hold text, either a date or "-" for no date. The styling
                        // below relies on "-" meaning no date.
                        sheet.GetRow(count1).GetCell(4).SetCellValue(view.EnvAssess);

                        sheet.GetRow(count1).GetCell(4).CellStyle.SetFont(contentFont);
                        // Alignment is also set on the cell's current style, the same way as the
                        // font.
                        sheet.GetRow(count1).GetCell(4).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(4).CellStyle.Alignment = HorizontalAlignment.Center;

                        if (sheet.GetRow(count1).GetCell(5) == null)
                        {
                            sheet.GetRow(count1).CreateCell(5);
                        }
                        sheet.GetRow(count1).GetCell(5).SetCellValue(view.EnergySaving);

                        sheet.GetRow(count1).GetCell(5).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(5).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(5).CellStyle.Alignment = HorizontalAlignment.Center;

                        if (sheet.GetRow(count1).GetCell(6) == null)
                        {
                            sheet.GetRow(count1).CreateCell(6);
                        }
                        sheet.GetRow(count1).GetCell(6).SetCellValue(view.ProjectRegistr);

                        sheet.GetRow(count1).GetCell(6).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(6).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(6).CellStyle.Alignment = HorizontalAlignment.Center;

                        if (sheet.GetRow(count1).GetCell(7) == null)
                        {
                            sheet.GetRow(count1).CreateCell(7);
                        }
                        sheet.GetRow(count1).GetCell(7).SetCellValue(view.PlanningPermit);

                        sheet.GetRow(count1).GetCell(7).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(7).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(7).CellStyle.Alignment = HorizontalAlignment.Center;

                        if (sheet.GetRow(count1).GetCell(8) == null)
                        {
                            sheet.GetRow(count1).CreateCell(8);
                        }
                        sheet.GetRow(count1).GetCell(8).SetCellValue(view.SafetyConReview);

                        sheet.GetRow(count1).GetCell(8).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(8).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(8).CellStyle.Alignment = HorizontalAlignment.Center;

                        if (sheet.GetRow(count1).GetCell(9) == null)
                        {
                            sheet.GetRow(count1).CreateCell(9);
                        }
                        sheet.GetRow(count1).GetCell(9).SetCellValue(view.SafetyDesginReview);

                        sheet.GetRow(count1).GetCell(9).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(9).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(9).CellStyle.Alignment = HorizontalAlignment.Center;


                        if (sheet.GetRow(count1).GetCell(10) == null)
                        {
                            sheet.GetRow(count1).CreateCell(10);
                        }
                        sheet.GetRow(count1).GetCell(10).SetCellValue(view.FFDesginReview);

                        sheet.GetRow(count1).GetCell(10).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(10).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(10).CellStyle.Alignment = HorizontalAlignment.Center;


                        if (sheet.GetRow(count1).GetCell(11) == null)
                        {
                            sheet.GetRow(count1).CreateCell(11);
                        }
                        sheet.GetRow(count1).GetCell(11).SetCellValue(view.ConstPermit);

                        sheet.GetRow(count1).GetCell(11).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(11).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(11).CellStyle.Alignment = HorizontalAlignment.Center;


                        if (sheet.GetRow(count1).GetCell(12) == null)
                        {
                            sheet.GetRow(count1).CreateCell(12);
                        }
                        sheet.GetRow(count1).GetCell(12).SetCellValue(view.CMStart);

                        sheet.GetRow(count1).GetCell(12).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(12).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(12).CellStyle.Alignment = HorizontalAlignment.Center;


                        if (sheet.GetRow(count1).GetCell(13) == null)
                        {
                            sheet.GetRow(count1).CreateCell(13);
                        }
                        sheet.GetRow(count1).GetCell(13).SetCellValue(view.MC);

                        sheet.GetRow(count1).GetCell(13).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(13).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(13).CellStyle.Alignment = HorizontalAlignment.Center;


                        if (sheet.GetRow(count1).GetCell(14) == null)
                        {
                            sheet.GetRow(count1).CreateCell(14);
                        }
                        sheet.GetRow(count1).GetCell(14).SetCellValue(view.SafetyFinalAcc);

                        sheet.GetRow(count1).GetCell(14).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(14).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(14).CellStyle.Alignment = HorizontalAlignment.Center;


                        if (sheet.GetRow(count1).GetCell(15) == null)
                        {
                            sheet.GetRow(count1).CreateCell(15);
                        }
                        sheet.GetRow(count1).GetCell(15).SetCellValue(view.FFFinalAcc);

                        sheet.GetRow(count1).GetCell(15).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(15).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(15).CellStyle.Alignment = HorizontalAlignment.Center;

                        if (sheet.GetRow(count1).GetCell(16) == null)
                        {
                            sheet.GetRow(count1).CreateCell(16);
                        }
                        sheet.GetRow(count1).GetCell(16).SetCellValue(view.Usin);

                        sheet.GetRow(count1).GetCell(16).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(16).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(16).CellStyle.Alignment = HorizontalAlignment.Center;


                        if (sheet.GetRow(count1).GetCell(17) == null)
                        {
                            sheet.GetRow(count1).CreateCell(17);
                        }
                        sheet.GetRow(count1).GetCell(17).SetCellValue(view.EnvFinalAcc);

                        sheet.GetRow(count1).GetCell(17).CellStyle.SetFont(contentFont);
                        sheet.GetRow(count1).GetCell(17).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        sheet.GetRow(count1).GetCell(17).CellStyle.Alignment = HorizontalAlignment.Center;

                        // For a 计划 row, styles are applied in layers, and later assignments win.
                        // First headStyle, then highStyle for dates in next month, then
                        // expireStyle for dates more than a month past whose 实际 value is still
                        // "-", and last headStyle again wherever the project record has the
                        // matching permit field set.
                        if (view.PType == "计划")
                        {
                            // All 18 cells first get headStyle. This replaces the font and
                            // alignment changes above for these cells.
                            sheet.GetRow(count1).GetCell(0).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(1).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(2).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(3).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(4).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(5).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(6).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(7).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(8).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(9).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(10).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(11).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(12).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(13).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(14).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(15).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(16).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(17).CellStyle = headStyle;

                            // Only columns 4 to 11, 14, 15 and 17 take part in the date styling
                            // below; columns 12, 13 and 16 keep headStyle. A value other than "-"
                            // must parse as a date, or Convert.ToDateTime throws and the export
                            // stops.
                            if (view.EnvAssess != "-")
                            {
                                // A plan date more than a month from now keeps headStyle, the same
                                // style the row already has.
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.EnvAssess))
                                {
                                    sheet.GetRow(count1).GetCell(4).CellStyle = headStyle;
                                }
                            }
                            if (view.EnergySaving != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.EnergySaving))
                                {
                                    sheet.GetRow(count1).GetCell(5).CellStyle = headStyle;
                                }
                            }
                            if (view.ProjectRegistr != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.ProjectRegistr))
                                {
                                    sheet.GetRow(count1).GetCell(6).CellStyle = headStyle;
                                }
                            }
                            if (view.PlanningPermit != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.PlanningPermit))
                                {
                                    sheet.GetRow(count1).GetCell(7).CellStyle = headStyle;
                                }
                            }
                            if (view.SafetyConReview != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.SafetyConReview))
                                {
                                    sheet.GetRow(count1).GetCell(8).CellStyle = headStyle;
                                }
                            }
                            if (view.SafetyDesginReview != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.SafetyDesginReview))
                                {
                                    sheet.GetRow(count1).GetCell(9).CellStyle = headStyle;
                                }
                            }
                            if (view.FFDesginReview != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.FFDesginReview))
                                {
                                    sheet.GetRow(count1).GetCell(10).CellStyle = headStyle;
                                }
                            }
                            if (view.ConstPermit != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.ConstPermit))
                                {
                                    sheet.GetRow(count1).GetCell(11).CellStyle = headStyle;
                                }
                            }
                            if (view.SafetyFinalAcc != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.SafetyFinalAcc))
                                {
                                    sheet.GetRow(count1).GetCell(14).CellStyle = headStyle;
                                }
                            }
                            if (view.FFFinalAcc != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.FFFinalAcc))
                                {
                                    sheet.GetRow(count1).GetCell(15).CellStyle = headStyle;
                                }
                            }
                            if (view.EnvFinalAcc != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.EnvFinalAcc))
                                {
                                    sheet.GetRow(count1).GetCell(17).CellStyle = headStyle;
                                }
                            }

                            // highStyle marks a planned date that falls in next month. Next month
                            // is taken as DateTime.Now.AddMonths(1).Month together with its
                            // year. For example, on 2024-05-10 any planned date in June
                            // 2024 is highlighted.
                            if (view.EnvAssess != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.EnvAssess).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.EnvAssess).Month)
                                {
                                    sheet.GetRow(count1).GetCell(4).CellStyle = highStyle;
                                }
                            }
                            if (view.EnergySaving != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.EnergySaving).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.EnergySaving).Month)
                                {
                                    sheet.GetRow(count1).GetCell(5).CellStyle = highStyle;
                                }
                            }
                            if (view.ProjectRegistr != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.ProjectRegistr).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.ProjectRegistr).Month)
                                {
                                    sheet.GetRow(count1).GetCell(6).CellStyle = highStyle;
                                }
                            }
                            if (view.PlanningPermit != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.PlanningPermit).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.PlanningPermit).Month)
                                {
                                    sheet.GetRow(count1).GetCell(7).CellStyle = highStyle;
                                }
                            }
                            if (view.SafetyConReview != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.SafetyConReview).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.SafetyConReview).Month)
                                {
                                    sheet.GetRow(count1).GetCell(8).CellStyle = highStyle;
                                }
                            }
                            if (view.SafetyDesginReview != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.SafetyDesginReview).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.SafetyDesginReview).Month)
                                {
                                    sheet.GetRow(count1).GetCell(9).CellStyle = highStyle;
                                }
                            }
                            if (view.FFDesginReview != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.FFDesginReview).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.FFDesginReview).Month)
                                {
                                    sheet.GetRow(count1).GetCell(10).CellStyle = highStyle;
                                }
                            }
                            if (view.ConstPermit != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.ConstPermit).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.ConstPermit).Month)
                                {
                                    sheet.GetRow(count1).GetCell(11).CellStyle = highStyle;
                                }
                            }
                            if (view.SafetyFinalAcc != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.SafetyFinalAcc).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.SafetyFinalAcc).Month)
                                {
                                    sheet.GetRow(count1).GetCell(14).CellStyle = highStyle;
                                }
                            }
                            if (view.FFFinalAcc != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.FFFinalAcc).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.FFFinalAcc).Month)
                                {
                                    sheet.GetRow(count1).GetCell(15).CellStyle = highStyle;
                                }
                            }
                            if (view.EnvFinalAcc != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.EnvFinalAcc).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.EnvFinalAcc).Month)
                                {
                                    sheet.GetRow(count1).GetCell(17).CellStyle = highStyle;
                                }
                            }

                            // Each 计划 row runs its own query for the 实际 row with the same job
                            // number. FirstOrDefault takes the first one if there are several, and
                            // returns null when there is none, which skips the expiry checks.
                            var Permit_General2 = Funs.DB.View_Report_PermitGeneral.FirstOrDefault(x => x.ProjectControl_JobNo == view.ProjectControl_JobNo && x.PType == "实际");
                            if (Permit_General2 != null)
                            {
                                if (view.EnvAssess != "-")
                                {
                                    // A plan date counts as expired when it plus one month is
                                    // before now and the actual value is still "-". For example, a
                                    // plan date two months ago with no actual date turns
                                    // orange-brown.
                                    if ((Convert.ToDateTime(view.EnvAssess)).AddMonths(1) < DateTime.Now && Permit_General2.EnvAssess == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(4).CellStyle = expireStyle;
                                    }
                                }
                                if (view.EnergySaving != "-")
                                {
                                    if ((Convert.ToDateTime(view.EnergySaving)).AddMonths(1) < DateTime.Now && Permit_General2.EnergySaving == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(5).CellStyle = expireStyle;
                                    }
                                }
                                if (view.ProjectRegistr != "-")
                                {
                                    if ((Convert.ToDateTime(view.ProjectRegistr)).AddMonths(1) < DateTime.Now && Permit_General2.ProjectRegistr == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(6).CellStyle = expireStyle;
                                    }
                                }
                                if (view.PlanningPermit != "-")
                                {
                                    if ((Convert.ToDateTime(view.PlanningPermit)).AddMonths(1) < DateTime.Now && Permit_General2.PlanningPermit == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(7).CellStyle = expireStyle;
                                    }
                                }
                                if (view.SafetyConReview != "-")
                                {
                                    if ((Convert.ToDateTime(view.SafetyConReview)).AddMonths(1) < DateTime.Now && Permit_General2.SafetyConReview == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(8).CellStyle = expireStyle;
                                    }
                                }
                                if (view.SafetyDesginReview != "-")
                                {
                                    if ((Convert.ToDateTime(view.SafetyDesginReview)).AddMonths(1) < DateTime.Now && Permit_General2.SafetyDesginReview == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(9).CellStyle = expireStyle;
                                    }
                                }
                                if (view.FFDesginReview != "-")
                                {
                                    if ((Convert.ToDateTime(view.FFDesginReview)).AddMonths(1) < DateTime.Now && Permit_General2.FFDesginReview == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(10).CellStyle = expireStyle;
                                    }
                                }
                                if (view.ConstPermit != "-")
                                {
                                    if ((Convert.ToDateTime(view.ConstPermit)).AddMonths(1) < DateTime.Now && Permit_General2.ConstPermit == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(11).CellStyle = expireStyle;
                                    }
                                }
                                if (view.SafetyFinalAcc != "-")
                                {
                                    if ((Convert.ToDateTime(view.SafetyFinalAcc)).AddMonths(1) < DateTime.Now && Permit_General2.SafetyFinalAcc == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(14).CellStyle = expireStyle;
                                    }
                                }
                                if (view.FFFinalAcc != "-")
                                {
                                    if ((Convert.ToDateTime(view.FFFinalAcc)).AddMonths(1) < DateTime.Now && Permit_General2.FFFinalAcc == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(15).CellStyle = expireStyle;
                                    }
                                }
                                if (view.EnvFinalAcc != "-")
                                {
                                    if ((Convert.ToDateTime(view.EnvFinalAcc)).AddMonths(1) < DateTime.Now && Permit_General2.EnvFinalAcc == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(17).CellStyle = expireStyle;
                                    }
                                }
                            }

                            // When the project record has a permit field set and the plan value is
                            // not "-", the cell goes back to plain headStyle. This overrides any
                            // highlight or expiry colour above.
                            Model.Editor_EProject eproject = BLL.EProjectService.GeteProjectByJobNO(view.ProjectControl_JobNo);
                            if (eproject != null)
                            {
                                if (eproject.Permit_PPA_EnvAssess != null && view.EnvAssess != "-")
                                {
                                    sheet.GetRow(count1).GetCell(4).CellStyle = headStyle;
                                }
                                if (eproject.Permit_PPA_EnergySaving != null && view.EnergySaving != "-")
                                {
                                    sheet.GetRow(count1).GetCell(5).CellStyle = headStyle;
                                }
                                if (eproject.Permit_PPA_ProjectRegistration != null && view.ProjectRegistr != "-")
                                {
                                    sheet.GetRow(count1).GetCell(6).CellStyle = headStyle;
                                }
                                if (eproject.Permit_PPA_PlanningPermit != null && view.PlanningPermit != "-")
                                {
                                    sheet.GetRow(count1).GetCell(7).CellStyle = headStyle;
                                }
                                if (eproject.Permit_PPA_SafetyConRev != null && view.SafetyConReview != "-")
                                {
                                    sheet.GetRow(count1).GetCell(8).CellStyle = headStyle;
                                }
                                if (eproject.Permit_PPA_SafetyDesignRev != null && view.SafetyDesginReview != "-")
                                {
                                    sheet.GetRow(count1).GetCell(9).CellStyle = headStyle;
                                }
                                if (eproject.Permit_PPA_FFDesignReview != null && view.FFDesginReview != "-")
                                {
                                    sheet.GetRow(count1).GetCell(10).CellStyle = headStyle;
                                }
                                if (eproject.Permit_PA_ConstPermit != null && view.ConstPermit != "-")
                                {
                                    sheet.GetRow(count1).GetCell(11).CellStyle = headStyle;
                                }
                                if (eproject.Permit_PA_SafetyFinalACC != null && view.SafetyFinalAcc != "-")
                                {
                                    sheet.GetRow(count1).GetCell(14).CellStyle = headStyle;
                                }
                                if (eproject.Permit_PA_FFFinalACC != null && view.FFFinalAcc != "-")
                                {
                                    sheet.GetRow(count1).GetCell(15).CellStyle = headStyle;
                                }
                                if (eproject.Permit_PA_EnvFinalACC != null && view.EnvFinalAcc != "-")
                                {
                                    sheet.GetRow(count1).GetCell(17).CellStyle = headStyle;
                                }
                            }
                        }

                        // 实际 rows are compared with their job's 计划 row, found with one query per
                        // row, in the same way as above.
                        if (view.PType == "实际")
                        {
                            var Permit_General2 = Funs.DB.View_Report_PermitGeneral.FirstOrDefault(x => x.ProjectControl_JobNo == view.ProjectControl_JobNo && x.PType == "计划");
                            if (Permit_General2 != null)
                            {
                                // An actual date later than its plan date gets dangerStyle. A "-"
                                // on either side skips the comparison, so nothing is parsed for
                                // it. For example, an actual date one day after the plan date is
                                // marked.
                                if (Permit_General2.EnvAssess != "-" && view.EnvAssess != "-" && (Convert.ToDateTime(Permit_General2.EnvAssess)) < Convert.ToDateTime(view.EnvAssess))
                                {
                                    sheet.GetRow(count1).GetCell(4).CellStyle = dangerStyle;
                                }
                                if (Permit_General2.EnergySaving != "-" && view.EnergySaving != "-" && (Convert.ToDateTime(Permit_General2.EnergySaving)) < Convert.ToDateTime(view.EnergySaving))
                                {
                                    sheet.GetRow(count1).GetCell(5).CellStyle = dangerStyle;
                                }
                                if (Permit_General2.ProjectRegistr != "-" && view.ProjectRegistr != "-" && (Convert.ToDateTime(Permit_General2.ProjectRegistr)) < Convert.ToDateTime(view.ProjectRegistr))
                                {
                                    sheet.GetRow(count1).GetCell(6).CellStyle = dangerStyle;
                                }
                                if (Permit_General2.PlanningPermit != "-" && view.PlanningPermit != "-" && (Convert.ToDateTime(Permit_General2.PlanningPermit)) < Convert.ToDateTime(view.PlanningPermit))
                                {
                                    sheet.GetRow(count1).GetCell(7).CellStyle = dangerStyle;
                                }
                                if (Permit_General2.SafetyConReview != "-" && view.SafetyConReview != "-" && (Convert.ToDateTime(Permit_General2.SafetyConReview)) < Convert.ToDateTime(view.SafetyConReview))
                                {
                                    sheet.GetRow(count1).GetCell(8).CellStyle = dangerStyle;
                                }
                                if (Permit_General2.SafetyDesginReview != "-" && view.SafetyDesginReview != "-" && (Convert.ToDateTime(Permit_General2.SafetyDesginReview)) < Convert.ToDateTime(view.SafetyDesginReview))
                                {
                                    sheet.GetRow(count1).GetCell(9).CellStyle = dangerStyle;
                                }
                                if (Permit_General2.FFDesginReview != "-" && view.FFDesginReview != "-" && (Convert.ToDateTime(Permit_General2.FFDesginReview)) < Convert.ToDateTime(view.FFDesginReview))
                                {
                                    sheet.GetRow(count1).GetCell(10).CellStyle = dangerStyle;
                                }
                                if (Permit_General2.ConstPermit != "-" && view.ConstPermit != "-" && (Convert.ToDateTime(Permit_General2.ConstPermit)) < Convert.ToDateTime(view.ConstPermit))
                                {
                                    sheet.GetRow(count1).GetCell(11).CellStyle = dangerStyle;
                                }
                                if (Permit_General2.SafetyFinalAcc != "-" && view.SafetyFinalAcc != "-" && (Convert.ToDateTime(Permit_General2.SafetyFinalAcc)) < Convert.ToDateTime(view.SafetyFinalAcc))
                                {
                                    sheet.GetRow(count1).GetCell(14).CellStyle = dangerStyle;
                                }
                                if (Permit_General2.FFFinalAcc != "-" && view.FFFinalAcc != "-" && (Convert.ToDateTime(Permit_General2.FFFinalAcc)) < Convert.ToDateTime(view.FFFinalAcc))
                                {
                                    sheet.GetRow(count1).GetCell(15).CellStyle = dangerStyle;
                                }
                                if (Permit_General2.EnvFinalAcc != "-" && view.EnvFinalAcc != "-" && (Convert.ToDateTime(Permit_General2.EnvFinalAcc)) < Convert.ToDateTime(view.EnvFinalAcc))
                                {
                                    sheet.GetRow(count1).GetCell(17).CellStyle = dangerStyle;
                                }
                            }
                        }
                        // Progress continues after the Overview rows: rows done on this sheet plus
                        // all Overview rows, out of the total.
                        if (95 * (count1 + OverviewReportCount) / count > percent)
                        {
                            percent = 100 * (count1 + OverviewReportCount) / count;
                        }
                        count1++;
                    }
                }
                #endregion

                #region Permit_Pressure Piping&Vesse
                // The sheet name must match the template exactly, spaces included, since GetSheet
                // looks it up by name.
                sheet = wk.GetSheet("Permit_Pressure Piping & Vesse");
                if (PressurePipingVesseReport.Count > 0)
                {
                    int count1 = 1;
                    foreach (Model.View_Report_Permit_PressurePipingVesse view in PressurePipingVesseReport)
                    {
                        if (sheet.GetRow(count1) == null)
                        {
                            sheet.CreateRow(count1);
                        }
                        // As on the permit sheet, only 计划 rows get job number, title and manager
                        // in columns 0 to 2.
                        if (view.PType == "计划")
                        {
                            if (sheet.GetRow(count1).GetCell(0) == null)
                            {
                                sheet.GetRow(count1).CreateCell(0);
                            }
                            sheet.GetRow(count1).GetCell(0).SetCellValue(view.ProjectControl_JobNo);

                            sheet.GetRow(count1).GetCell(0).CellStyle.SetFont(contentFont);

                            if (sheet.GetRow(count1).GetCell(1) == null)
                            {
                                sheet.GetRow(count1).CreateCell(1);
                            }
                            sheet.GetRow(count1).GetCell(1).SetCellValue(view.ProjectControl_JobTitle);

                            sheet.GetRow(count1).GetCell(1).CellStyle.SetFont(contentFont);

                            if (sheet.GetRow(count1).GetCell(2) == null)
                            {
                                sheet.GetRow(count1).CreateCell(2);
                            }
                            sheet.GetRow(count1).GetCell(2).SetCellValue(view.ProjectControl_ProjectManager);

                            sheet.GetRow(count1).GetCell(2).CellStyle.SetFont(contentFont);
                        }

                        if (sheet.GetRow(count1).GetCell(3) == null)
                        {
                            sheet.GetRow(count1).CreateCell(3);
                        }
                        sheet.GetRow(count1).GetCell(3).SetCellValue(view.PType);

                        sheet.GetRow(count1).GetCell(3).CellStyle.SetFont(contentFont);

                        if (sheet.GetRow(count1).GetCell(4) == null)
                        {
                            sheet.GetRow(count1).CreateCell(4);
                        }
                        // Columns 4 to 8 hold text dates or "-". Only columns 4 and 5 are styled
                        // by date below.
                        sheet.GetRow(count1).GetCell(4).SetCellValue(view.PressurePiping);

                        sheet.GetRow(count1).GetCell(4).CellStyle.SetFont(contentFont);

                        if (sheet.GetRow(count1).GetCell(5) == null)
                        {
                            sheet.GetRow(count1).CreateCell(5);
                        }
                        sheet.GetRow(count1).GetCell(5).SetCellValue(view.PressureVessel);

                        sheet.GetRow(count1).GetCell(5).CellStyle.SetFont(contentFont);

                        if (sheet.GetRow(count1).GetCell(6) == null)
                        {
                            sheet.GetRow(count1).CreateCell(6);
                        }
                        sheet.GetRow(count1).GetCell(6).SetCellValue(view.SQIB);

                        sheet.GetRow(count1).GetCell(6).CellStyle.SetFont(contentFont);

                        if (sheet.GetRow(count1).GetCell(7) == null)
                        {
                            sheet.GetRow(count1).CreateCell(7);
                        }
                        sheet.GetRow(count1).GetCell(7).SetCellValue(view.ArchiveAccep);

                        sheet.GetRow(count1).GetCell(7).CellStyle.SetFont(contentFont);



                        if (sheet.GetRow(count1).GetCell(8) == null)
                        {
                            sheet.GetRow(count1).CreateCell(8);
                        }
                        sheet.GetRow(count1).GetCell(8).SetCellValue(view.ThrdConstJian);

                        sheet.GetRow(count1).GetCell(8).CellStyle.SetFont(contentFont);

                        // The style layers follow the same order as on the permit sheet, limited
                        // to pressure piping (column 4) and pressure vessel (column 5).
                        if (view.PType == "计划")
                        {
                            sheet.GetRow(count1).GetCell(0).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(1).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(2).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(3).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(4).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(5).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(6).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(7).CellStyle = headStyle;
                            sheet.GetRow(count1).GetCell(8).CellStyle = headStyle;

                            if (view.PressurePiping != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.PressurePiping))
                                {
                                    sheet.GetRow(count1).GetCell(4).CellStyle = headStyle;
                                }
                            }
                            if (view.PressureVessel != "-")
                            {
                                if ((DateTime.Now.AddMonths(1)) < Convert.ToDateTime(view.PressureVessel))
                                {
                                    sheet.GetRow(count1).GetCell(5).CellStyle = headStyle;
                                }
                            }


                            if (view.PressurePiping != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.PressurePiping).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.PressurePiping).Month)
                                {
                                    sheet.GetRow(count1).GetCell(4).CellStyle = highStyle;
                                }
                            }
                            if (view.PressureVessel != "-")
                            {
                                if (DateTime.Now.AddMonths(1).Year == Convert.ToDateTime(view.PressureVessel).Year && DateTime.Now.AddMonths(1).Month == Convert.ToDateTime(view.PressureVessel).Month)
                                {
                                    sheet.GetRow(count1).GetCell(5).CellStyle = highStyle;
                                }
                            }

                            // Looks up this job's 实际 row, one query per 计划 row. When there is
                            // none, the expiry checks are skipped.
                            var Permit_General2 = Funs.DB.View_Report_Permit_PressurePipingVesse.FirstOrDefault(x => x.ProjectControl_JobNo == view.ProjectControl_JobNo && x.PType == "实际");
                            if (Permit_General2 != null)
                            {
                                if (view.PressurePiping != "-")
                                {
                                    // Same expiry rule as on the permit sheet: the plan date plus
                                    // one month is before now, and the actual value is still "-".
                                    if ((Convert.ToDateTime(view.PressurePiping)).AddMonths(1) < DateTime.Now && Permit_General2.PressurePiping == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(4).CellStyle = expireStyle;
                                    }
                                }
                                if (view.PressureVessel != "-")
                                {
                                    if ((Convert.ToDateTime(view.PressureVessel)).AddMonths(1) < DateTime.Now && Permit_General2.PressureVessel == "-")
                                    {
                                        sheet.GetRow(count1).GetCell(5).CellStyle = expireStyle;
                                    }
                                }
                            }

                            // A set SQIB field on the project record resets the matching cell to
                            // headStyle, overriding highlight and expiry colours.
                            Model.Editor_EProject eproject = BLL.EProjectService.GeteProjectByJobNO(view.ProjectControl_JobNo);
                            if (eproject != null)
                            {
                                if (eproject.SQIB_PressurePiping != null && view.PressurePiping != "-")
                                {
                                    sheet.GetRow(count1).GetCell(4).CellStyle = headStyle;
                                }
                                if (eproject.SQIB_PressureVessel != null && view.PressureVessel != "-")
                                {
                                    sheet.GetRow(count1).GetCell(5).CellStyle = headStyle;
                                }
                            }
                        }
                        if (view.PType == "实际")
                        {
                            var Permit_General2 = Funs.DB.View_Report_Permit_PressurePipingVesse.FirstOrDefault(x => x.ProjectControl_JobNo == view.ProjectControl_JobNo && x.PType == "计划");
                            if (Permit_General2 != null)
                            {
                                // An actual date later than its plan date gets dangerStyle, as on
                                // the permit sheet.
                                if (Permit_General2.PressurePiping != "-" && view.PressurePiping != "-" && (Convert.ToDateTime(Permit_General2.PressurePiping)) < Convert.ToDateTime(view.PressurePiping))
                                {
                                    sheet.GetRow(count1).GetCell(4).CellStyle = dangerStyle;
                                }
                                if (Permit_General2.PressureVessel != "-" && view.PressureVessel != "-" && (Convert.ToDateTime(Permit_General2.PressureVessel)) < Convert.ToDateTime(view.PressureVessel))
                                {
                                    sheet.GetRow(count1).GetCell(5).CellStyle = dangerStyle;
                                }
                            }
                        }

                        // Progress counts the Overview rows and permit rows before this sheet's
                        // rows.
                        if (95 * (count1 + OverviewReportCount + Permit_GeneralCount) / count > percent)
                        {
                            percent = 100 * (count1 + OverviewReportCount + Permit_GeneralCount) / count;
                        }
                        count1++;
                    }
                }
                #endregion

                #region Schedule_Gantt Bar
                // The Gantt sheet repeats BindGrid4's week columns and marking on the table
                // queried in this method.
                sheet = wk.GetSheet("Schedule_Gantt_Bar");
                System.Globalization.GregorianCalendar gc = new System.Globalization.GregorianCalendar();
                // Adds the same year-week string columns as InitGrid and BindGrid4, over the same
                // five-year window.
                for (int i = -3; i < 2; i++)//周
                {

                    DateTime dt = new DateTime(DateTime.Now.Year + i, 12, 31);
                    for (int z = 1; z <= gc.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday); z++)
                    {
                        tb.Columns.Add(dt.Year + "-" + z, System.Type.GetType("System.String"));
                    }
                }
                // The phase marking is the same as in BindGrid4: A, B, C and D drawn in that order
                // in weekly steps, skipping weeks outside the window, with each row in its own
                // try.
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    try
                    {
                        var ReceiveDate = tb.Rows[i]["ReceiveDate"];
                        var ApprovalDate = tb.Rows[i]["ApprovalDate"];
                        var ConstMECivilStart = tb.Rows[i]["ConstMECivilStart"];
                        var DEMECivilEnd = tb.Rows[i]["DEMECivilEnd"];
                        var ConstMECivilEnd = tb.Rows[i]["ConstMECivilEnd"];

                        if (ReceiveDate is DateTime && ApprovalDate is DateTime)
                        {
                            for (DateTime date1 = (DateTime)ReceiveDate; date1 < (DateTime)ApprovalDate;)
                            {
                                if (tb.Columns.Contains(date1.Year + "-" + gc.GetWeekOfYear(date1, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)))
                                {
                                    tb.Rows[i][date1.Year + "-" + gc.GetWeekOfYear(date1, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)] = "A";
                                }
                                date1 = date1.AddDays(7);
                            }
                        }
                        if (ApprovalDate is DateTime && ConstMECivilStart is DateTime)
                        {
                            for (DateTime date2 = (DateTime)ApprovalDate; date2 < (DateTime)ConstMECivilStart;)
                            {
                                if (tb.Columns.Contains(date2.Year + "-" + gc.GetWeekOfYear(date2, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)))
                                {
                                    tb.Rows[i][date2.Year + "-" + gc.GetWeekOfYear(date2, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)] = "B";
                                }
                                date2 = date2.AddDays(7);
                            }
                        }
                        if (ConstMECivilStart is DateTime && DEMECivilEnd is DateTime)
                        {
                            for (DateTime date3 = (DateTime)ConstMECivilStart; date3 < (DateTime)DEMECivilEnd;)
                            {
                                if (tb.Columns.Contains(date3.Year + "-" + gc.GetWeekOfYear(date3, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)))
                                {
                                    tb.Rows[i][date3.Year + "-" + gc.GetWeekOfYear(date3, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)] = "C";
                                }
                                date3 = date3.AddDays(7);
                            }
                        }
                        if (DEMECivilEnd is DateTime && ConstMECivilEnd is DateTime)
                        {
                            for (DateTime date4 = (DateTime)DEMECivilEnd; date4 < (DateTime)ConstMECivilEnd;)
                            {
                                if (tb.Columns.Contains(date4.Year + "-" + gc.GetWeekOfYear(date4, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)))
                                {
                                    tb.Rows[i][date4.Year + "-" + gc.GetWeekOfYear(date4, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)] = "D";
                                }
                                date4 = date4.AddDays(7);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // count3 numbers the week columns across all five years, starting at 1. Week
                // headers are written at count3 + 6, so the first week sits in sheet column 7,
                // after the seven job columns 0 to 6.
                int count3 = 1;
                // cellStyle2 is a pink fill used only for the header cell of the current week.
                ICellStyle cellStyle2 = wk.CreateCellStyle();
                cellStyle2.FillForegroundColor = HSSFColor.Pink.Index;
                cellStyle2.FillPattern = FillPattern.SolidForeground;
                for (int i = -3; i < 2; i++)//第一行大年
                {
                    DateTime dt = new DateTime(DateTime.Now.Year + i, 12, 31);
                    ICellStyle cellStyle = wk.CreateCellStyle();
                    // Each year gets its own fill colour, selected by its offset from the current
                    // year.
                    switch (i)
                    {
                        case -3:
                            cellStyle.FillForegroundColor = HSSFColor.CornflowerBlue.Index;
                            break;
                        case -2:
                            cellStyle.FillForegroundColor = HSSFColor.LightYellow.Index;
                            break;
                        case -1:
                            cellStyle.FillForegroundColor = HSSFColor.Rose.Index;
                            break;
                        case 0:
                            cellStyle.FillForegroundColor = HSSFColor.Green.Index;
                            break;
                        case 1:
                            cellStyle.FillForegroundColor = HSSFColor.SkyBlue.Index;
                            break;
                    }
                    cellStyle.FillPattern = FillPattern.SolidForeground;

                    for (int z = 1; z <= gc.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday); z++)//第二行周
                    {
                        // Rows 0 and 1 are used without a null check, so the template must already
                        // contain them. Row 0 gets an empty cell for each week, and row 1 gets the
                        // week number.
                        sheet.GetRow(0).CreateCell(count3 + 6);
                        sheet.GetRow(1).CreateCell(count3 + 6).SetCellValue(z);
                        sheet.GetRow(0).GetCell(count3 + 6).CellStyle = cellStyle;
                        // Only the week that contains today, in the current year, uses the pink
                        // style.
                        if (dt.Year == DateTime.Now.Year && gc.GetWeekOfYear(DateTime.Now, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday) == z)
                        {
                            sheet.GetRow(1).GetCell(count3 + 6).CellStyle = cellStyle2;
                            // Alignment and borders are set on the style object itself. That
                            // object is shared by every week cell of the same year (and by the
                            // year cells in row 0), so the last settings apply to all of them.
                            sheet.GetRow(1).GetCell(count3 + 6).CellStyle.VerticalAlignment = VerticalAlignment.Bottom;
                        }
                        else
                        {
                            sheet.GetRow(1).GetCell(count3 + 6).CellStyle = cellStyle;
                            sheet.GetRow(1).GetCell(count3 + 6).CellStyle.VerticalAlignment = VerticalAlignment.Center;
                        }
                        sheet.GetRow(1).GetCell(count3 + 6).CellStyle.BorderLeft = BorderStyle.Thin;
                        sheet.GetRow(1).GetCell(count3 + 6).CellStyle.BorderRight = BorderStyle.Thin;
                        sheet.GetRow(1).GetCell(count3 + 6).CellStyle.BorderTop = BorderStyle.Thin;
                        sheet.GetRow(1).GetCell(count3 + 6).CellStyle.BorderBottom = BorderStyle.Thin;

                        count3++;
                    }
                    // After a year's loop, count3 points just past that year. For example, for the
                    // first year with 53 weeks, count3 ends at 54, so the merged range covers
                    // columns 54 + 6 - 53 = 7 through 59 in row 0.
                    NPOI.SS.Util.CellRangeAddress range = new NPOI.SS.Util.CellRangeAddress(0, 0, count3 + 6 - gc.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday), count3 + 6 - 1);
                    sheet.AddMergedRegion(range);
                    // The year number goes into the first cell of the merged range, and the year's
                    // shared style is centred.
                    sheet.GetRow(0).GetCell(count3 + 6 - gc.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)).SetCellValue(dt.Year);
                    sheet.GetRow(0).GetCell(count3 + 6 - gc.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)).CellStyle.Alignment = HorizontalAlignment.Center;
                }

                // Phase fills: A is yellow, B light blue, C indigo and D light blue. B and D
                // therefore look the same.
                ICellStyle cellStyle3 = wk.CreateCellStyle();
                cellStyle3.FillForegroundColor = HSSFColor.Yellow.Index;
                cellStyle3.FillPattern = FillPattern.SolidForeground;
                ICellStyle cellStyle4 = wk.CreateCellStyle();
                cellStyle4.FillForegroundColor = HSSFColor.LightBlue.Index;
                cellStyle4.FillPattern = FillPattern.SolidForeground;
                ICellStyle cellStyle5 = wk.CreateCellStyle();
                cellStyle5.FillForegroundColor = HSSFColor.Indigo.Index;
                cellStyle5.FillPattern = FillPattern.SolidForeground;
                ICellStyle cellStyle6 = wk.CreateCellStyle();
                cellStyle6.FillForegroundColor = HSSFColor.LightBlue.Index;
                cellStyle6.FillPattern = FillPattern.SolidForeground;

                if (tb.Rows.Count > 0)
                {
                    // Data rows start at row 2, below the year and week header rows.
                    int count2 = 2;
                    for (int i = 0; i < tb.Rows.Count; i++)
                    {
                        if (sheet.GetRow(count2) == null)
                        {
                            sheet.CreateRow(count2);
                        }

                        if (sheet.GetRow(count2).GetCell(0) == null)
                        {
                            sheet.GetRow(count2).CreateCell(0);
                        }
                        // Columns 0 to 6 come from view columns named explicitly, as text.
                        sheet.GetRow(count2).GetCell(0).SetCellValue(tb.Rows[i]["ProjectControl_JobNo"].ToString());

                        if (sheet.GetRow(count2).GetCell(1) == null)
                        {
                            sheet.GetRow(count2).CreateCell(1);
                        }
                        sheet.GetRow(count2).GetCell(1).SetCellValue(tb.Rows[i]["ProjectControl_BUCode"].ToString());

                        if (sheet.GetRow(count2).GetCell(2) == null)
                        {
                            sheet.GetRow(count2).CreateCell(2);
                        }
                        sheet.GetRow(count2).GetCell(2).SetCellValue(tb.Rows[i]["ProjectControl_JobType"].ToString());

                        if (sheet.GetRow(count2).GetCell(3) == null)
                        {
                            sheet.GetRow(count2).CreateCell(3);
                        }
                        sheet.GetRow(count2).GetCell(3).SetCellValue(tb.Rows[i]["ProjectControl_JobTitle"].ToString());

                        if (sheet.GetRow(count2).GetCell(4) == null)
                        {
                            sheet.GetRow(count2).CreateCell(4);
                        }
                        sheet.GetRow(count2).GetCell(4).SetCellValue(tb.Rows[i]["PM_General_Priority"].ToString());

                        if (sheet.GetRow(count2).GetCell(5) == null)
                        {
                            sheet.GetRow(count2).CreateCell(5);
                        }
                        sheet.GetRow(count2).GetCell(5).SetCellValue(tb.Rows[i]["PM_General_Category"].ToString());

                        if (sheet.GetRow(count2).GetCell(6) == null)
                        {
                            sheet.GetRow(count2).CreateCell(6);
                        }
                        sheet.GetRow(count2).GetCell(6).SetCellValue(tb.Rows[i]["Schedule"].ToString());

                        // Sheet column y is filled from table column y + 6, so sheet column 7
                        // takes table column 13, and the loop stops when y + 6 reaches the table's
                        // column count. Whether this lines up with the week headers depends on the
                        // view's own column count.
                        for (int y = 7; y < (tb.Columns.Count - 6); y++)
                        {
                            if (sheet.GetRow(count2).GetCell(y) == null)
                            {
                                sheet.GetRow(count2).CreateCell(y);
                            }
                            sheet.GetRow(count2).GetCell(y).SetCellValue(tb.Rows[i][y + 6].ToString());

                            // Only the letters A to D change a cell's style. An empty cell keeps
                            // its template style.
                            switch (tb.Rows[i][y + 6].ToString())
                            {
                                case "A":
                                    sheet.GetRow(count2).GetCell(y).CellStyle = cellStyle3;
                                    break;
                                case "B":
                                    sheet.GetRow(count2).GetCell(y).CellStyle = cellStyle4;
                                    break;
                                case "C":
                                    sheet.GetRow(count2).GetCell(y).CellStyle = cellStyle5;
                                    break;
                                case "D":
                                    sheet.GetRow(count2).GetCell(y).CellStyle = cellStyle6;
                                    break;
                            }
                        }
                        // count2 starts at 2, so count2 - 1 is the number of Gantt rows done so
                        // far. It is added to the rows of the three earlier sheets.
                        if (95 * (count2 - 1 + OverviewReportCount + Permit_GeneralCount + PressurePipingVesseReportCount) / count > percent)
                        {
                            percent = 100 * (count2 - 1 + OverviewReportCount + Permit_GeneralCount + PressurePipingVesseReportCount) / count;
                        }
                        count2++;

                    }
                }
                #endregion

                #region Rolesview
                // Rolesview data starts at row 2, under the template's header rows, in the order
                // the procedure returns.
                sheet = wk.GetSheet("Rolesview");
                if (tb1.Rows.Count > 0)
                {
                    int count4 = 2;
                    for (int i = 0; i < tb1.Rows.Count; i++)
                    {
                        if (sheet.GetRow(count4) == null)
                        {
                            sheet.CreateRow(count4);
                        }

                        if (sheet.GetRow(count4).GetCell(0) == null)
                        {
                            sheet.GetRow(count4).CreateCell(0);
                        }
                        // Each column copies one named procedure column as text. A missing column
                        // name would throw and end the export.
                        sheet.GetRow(count4).GetCell(0).SetCellValue(tb1.Rows[i]["ProjectControl_BUCode"].ToString());

                        if (sheet.GetRow(count4).GetCell(1) == null)
                        {
                            sheet.GetRow(count4).CreateCell(1);
                        }
                        sheet.GetRow(count4).GetCell(1).SetCellValue(tb1.Rows[i]["ProjectControl_JobNo"].ToString());

                        if (sheet.GetRow(count4).GetCell(2) == null)
                        {
                            sheet.GetRow(count4).CreateCell(2);
                        }
                        sheet.GetRow(count4).GetCell(2).SetCellValue(tb1.Rows[i]["ProjectControl_JobType"].ToString());

                        if (sheet.GetRow(count4).GetCell(3) == null)
                        {
                            sheet.GetRow(count4).CreateCell(3);
                        }
                        sheet.GetRow(count4).GetCell(3).SetCellValue(tb1.Rows[i]["ProjectControl_JobTitle"].ToString());

                        if (sheet.GetRow(count4).GetCell(4) == null)
                        {
                            sheet.GetRow(count4).CreateCell(4);
                        }
                        sheet.GetRow(count4).GetCell(4).SetCellValue(tb1.Rows[i]["ProjectControl_JobStatus"].ToString());

                        if (sheet.GetRow(count4).GetCell(5) == null)
                        {
                            sheet.GetRow(count4).CreateCell(5);
                        }
                        sheet.GetRow(count4).GetCell(5).SetCellValue(tb1.Rows[i]["PM_General_Priority"].ToString());

                        if (sheet.GetRow(count4).GetCell(6) == null)
                        {
                            sheet.GetRow(count4).CreateCell(6);
                        }
                        sheet.GetRow(count4).GetCell(6).SetCellValue(tb1.Rows[i]["ProjectManager"].ToString());

                        if (sheet.GetRow(count4).GetCell(7) == null)
                        {
                            sheet.GetRow(count4).CreateCell(7);
                        }
                        sheet.GetRow(count4).GetCell(7).SetCellValue(tb1.Rows[i]["Proc_Designer"].ToString());

                        if (sheet.GetRow(count4).GetCell(8) == null)
                        {
                            sheet.GetRow(count4).CreateCell(8);
                        }
                        sheet.GetRow(count4).GetCell(8).SetCellValue(tb1.Rows[i]["Proc_Checker"].ToString());

                        if (sheet.GetRow(count4).GetCell(9) == null)
                        {
                            sheet.GetRow(count4).CreateCell(9);
                        }
                        sheet.GetRow(count4).GetCell(9).SetCellValue(tb1.Rows[i]["Proc_Approvers"].ToString());

                        if (sheet.GetRow(count4).GetCell(10) == null)
                        {
                            sheet.GetRow(count4).CreateCell(10);
                        }
                        sheet.GetRow(count4).GetCell(10).SetCellValue(tb1.Rows[i]["ME_Designer"].ToString());

                        if (sheet.GetRow(count4).GetCell(11) == null)
                        {
                            sheet.GetRow(count4).CreateCell(11);
                        }
                        sheet.GetRow(count4).GetCell(11).SetCellValue(tb1.Rows[i]["ME_Checker"].ToString());

                        if (sheet.GetRow(count4).GetCell(12) == null)
                        {
                            sheet.GetRow(count4).CreateCell(12);
                        }
                        sheet.GetRow(count4).GetCell(12).SetCellValue(tb1.Rows[i]["ME_Approvers"].ToString());

                        if (sheet.GetRow(count4).GetCell(13) == null)
                        {
                            sheet.GetRow(count4).CreateCell(13);
                        }
                        sheet.GetRow(count4).GetCell(13).SetCellValue(tb1.Rows[i]["PluFF_Designer"].ToString());

                        if (sheet.GetRow(count4).GetCell(14) == null)
                        {
                            sheet.GetRow(count4).CreateCell(14);
                        }
                        sheet.GetRow(count4).GetCell(14).SetCellValue(tb1.Rows[i]["PluFF_Checker"].ToString());

                        if (sheet.GetRow(count4).GetCell(15) == null)
                        {
                            sheet.GetRow(count4).CreateCell(15);
                        }
                        sheet.GetRow(count4).GetCell(15).SetCellValue(tb1.Rows[i]["PluFF_Approvers"].ToString());

                        if (sheet.GetRow(count4).GetCell(16) == null)
                        {
                            sheet.GetRow(count4).CreateCell(16);
                        }
                        sheet.GetRow(count4).GetCell(16).SetCellValue(tb1.Rows[i]["Piping_Designer"].ToString());

                        if (sheet.GetRow(count4).GetCell(17) == null)
                        {
                            sheet.GetRow(count4).CreateCell(17);
                        }
                        sheet.GetRow(count4).GetCell(17).SetCellValue(tb1.Rows[i]["Piping_Checker"].ToString());

                        if (sheet.GetRow(count4).GetCell(18) == null)
                        {
                            sheet.GetRow(count4).CreateCell(18);
                        }
                        sheet.GetRow(count4).GetCell(18).SetCellValue(tb1.Rows[i]["Piping_Approvers"].ToString());

                        if (sheet.GetRow(count4).GetCell(19) == null)
                        {
                            sheet.GetRow(count4).CreateCell(19);
                        }
                        sheet.GetRow(count4).GetCell(19).SetCellValue(tb1.Rows[i]["Ins_Designer"].ToString());

                        if (sheet.GetRow(count4).GetCell(20) == null)
                        {
                            sheet.GetRow(count4).CreateCell(20);
                        }
                        sheet.GetRow(count4).GetCell(20).SetCellValue(tb1.Rows[i]["Ins_Checker"].ToString());

                        if (sheet.GetRow(count4).GetCell(21) == null)
                        {
                            sheet.GetRow(count4).CreateCell(21);
                        }
                        sheet.GetRow(count4).GetCell(21).SetCellValue(tb1.Rows[i]["Ins_Approvers"].ToString());

                        if (sheet.GetRow(count4).GetCell(22) == null)
                        {
                            sheet.GetRow(count4).CreateCell(22);
                        }
                        sheet.GetRow(count4).GetCell(22).SetCellValue(tb1.Rows[i]["Ele_Designer"].ToString());

                        if (sheet.GetRow(count4).GetCell(23) == null)
                        {
                            sheet.GetRow(count4).CreateCell(23);
                        }
                        sheet.GetRow(count4).GetCell(23).SetCellValue(tb1.Rows[i]["Ele_Checker"].ToString());

                        if (sheet.GetRow(count4).GetCell(24) == null)
                        {
                            sheet.GetRow(count4).CreateCell(24);
                        }
                        sheet.GetRow(count4).GetCell(24).SetCellValue(tb1.Rows[i]["Ele_Approvers"].ToString());

                        if (sheet.GetRow(count4).GetCell(25) == null)
                        {
                            sheet.GetRow(count4).CreateCell(25);
                        }
                        sheet.GetRow(count4).GetCell(25).SetCellValue(tb1.Rows[i]["Civ_Designer"].ToString());

                        if (sheet.GetRow(count4).GetCell(26) == null)
                        {
                            sheet.GetRow(count4).CreateCell(26);
                        }
                        sheet.GetRow(count4).GetCell(26).SetCellValue(tb1.Rows[i]["Civ_Checker"].ToString());

                        if (sheet.GetRow(count4).GetCell(27) == null)
                        {
                            sheet.GetRow(count4).CreateCell(27);
                        }
                        sheet.GetRow(count4).GetCell(27).SetCellValue(tb1.Rows[i]["Civ_Approvers"].ToString());

                        if (sheet.GetRow(count4).GetCell(28) == null)
                        {
                            sheet.GetRow(count4).CreateCell(28);
                        }
                        sheet.GetRow(count4).GetCell(28).SetCellValue(tb1.Rows[i]["MP_Designer"].ToString());

                        if (sheet.GetRow(count4).GetCell(29) == null)
                        {
                            sheet.GetRow(count4).CreateCell(29);
                        }
                        sheet.GetRow(count4).GetCell(29).SetCellValue(tb1.Rows[i]["MP_Checker"].ToString());

                        if (sheet.GetRow(count4).GetCell(30) == null)
                        {
                            sheet.GetRow(count4).CreateCell(30);
                        }
                        sheet.GetRow(count4).GetCell(30).SetCellValue(tb1.Rows[i]["MP_Approvers"].ToString());
                        // The last sheet's progress adds all four earlier sheets' rows to its own.
                        if (95 * (count4 - 1 + OverviewReportCount + Permit_GeneralCount + PressurePipingVesseReportCount + Schedule_GanttBarCount) / count > percent)
                        {
                            percent = 100 * (count4 - 1 + OverviewReportCount + Permit_GeneralCount + PressurePipingVesseReportCount + Schedule_GanttBarCount) / count;
                        }
                        count4++;
                    }
                }
                #endregion



                // Marks each sheet so Excel recalculates its formulas when the file is opened,
                // because the cells were changed without recomputing them.
                wk.GetSheet("Overview").ForceFormulaRecalculation = true;
                wk.GetSheet("Permit_General").ForceFormulaRecalculation = true;
                wk.GetSheet("Permit_Pressure Piping & Vesse").ForceFormulaRecalculation = true;
                wk.GetSheet("Schedule_Gantt_Bar").ForceFormulaRecalculation = true;
                wk.GetSheet("Rolesview").ForceFormulaRecalculation = true;
                // The output file is new in its own fresh folder, so OpenWrite creates it.
                using (FileStream fs1 = File.OpenWrite(newFilePath))
                {
                    wk.Write(fs1);
                }
                // Progress reaches 100 only after the workbook has been written and the stream
                // closed; the url is set after that.
                percent = 100;
                // Stripping the site root leaves a relative path with backslashes, for example
                // File\Excel\20240510210503_<guid>\P32_Roles_Report_20240510210503.xlsx.
                url = newFilePath.Replace(HttpRuntime.AppDomainAppPath, "");
            }
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the names of the buttons the current user may use on the page identified by
            // this menu id.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(CurrUser.UserId, "A1E4E1E3-938C-431F-980A-5BFFF5BF0573");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Export"))
                {
                    // Only unhides the export button. Users without "Export" in their list keep
                    // whatever visibility the page markup gives it.
                    this.btnExport.Hidden = false;
                }
            }
        }
        #endregion
    }
}
