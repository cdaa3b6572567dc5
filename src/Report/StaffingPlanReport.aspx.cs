/*
 * Builds a staffing report of planned and booked man-hours for one department, month by month, as
 * an on-screen grid and as an Excel download. A search stores the chosen month range and
 * department in Session["GRID_TIME"] and Session["Dep_Id"], then redirects back to the page. On
 * that request InitGrid, running in Page_Init, adds one grid column per month, and Page_Load binds
 * the grid. BindGrid and btnExport_Click each run the stored procedure
 * Proc_DepartManHoursPlanEditNew and fill the month cells by the same rule. The month counted as
 * current shows booked actual hours, every other month shows planned hours, and those planned
 * hours are added to a forecast total and a realization rate. The export writes one sheet per
 * department user who has rows.
 */
using BLL;
using FineUIPro;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
namespace FineUIPro.Web.Report
{
    /// <summary>
    /// 人工时
    /// </summary>
    public partial class StaffingPlanReport : PageBase
    {
        #region 初始化
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Init(object sender, EventArgs e)
        {
            // InitGrid runs in Init so that the month columns are rebuilt on every request,
            // postbacks included, before paging, sorting or export handlers look them up with
            // FindColumn.
            this.InitGrid();
        }
        /// <summary>
        /// 页面数据加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Button rights are read only on the first GET. The Export button becomes visible
                // only when the user holds the matching right.
                GetButtonPower();
                // This runs only on the GET that follows the redirect in btnSearch_Click. The
                // range is copied back into the text boxes, the grid is bound, and both session
                // keys are kept so later postbacks rebuild the same columns. InitGrid has already
                // read them by this point, because Init runs before Load.
                var list = Session["GRID_TIME"] as List<DateTime>;
                if (list != null)
                {
                    list = list.OrderBy(p => p).ToList();
                    this.txtStartData.Text = list[0].ToString("yyyy-MM");
                    this.txtEndData.Text = list[1].ToString("yyyy-MM");
                    BindGrid(this.ddlDeptList.SelectedValue);
                }
                else
                {
                    // With no stored range both keys are cleared and the grid stays unbound until
                    // a search is made. InitGrid has already used Dep_Id for the dropdown on this
                    // request.
                    Session["GRID_TIME"] = null;
                    Session["Dep_Id"] = null;
                }
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitGrid()
        {
            var user = Sys_UserService.GetUsersByUserId(this.CurrUser.UserId);
            this.ddlDeptList.DataTextField = "DepartCode";
            this.ddlDeptList.DataValueField = "DepartId";
            // The dropdown shows DepartCode and posts back DepartId, which is the value later
            // passed to the stored procedure as @departId.
            this.ddlDeptList.DataSource = DepartService.GetDepartListBySupCheckItem(Sys_UserService.CTEDepartId);
            this.ddlDeptList.DataBind();
            Funs.FineUIPleaseSelect(this.ddlDeptList, "");
            if (Session["Dep_Id"] != null)
            {
                // The saved department is restored here, before Page_Load, so the BindGrid call in
                // Page_Load queries the department chosen at search time.
                this.ddlDeptList.SelectedValue = Session["Dep_Id"].ToString();
            }
            var list = Session["GRID_TIME"] as List<DateTime>;
            if (list != null)
            {
                // Sorting puts the earlier month at index 0. Both entries are first-of-month
                // values, which btnSearch_Click builds by appending "-01".
                list = list.OrderBy(p => p).ToList();
                DateTime start = list[0];
                DateTime end = list[1];
                // 循环遍历日期范围内的每个月
                for (DateTime month = start; month <= end; month = month.AddMonths(1))
                {
                    RenderField Field = new RenderField();
                    Field.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                    int year = month.Year;
                    int monthNo = month.Month;
                    // The month is padded to two digits, so month 3 becomes "03". This keeps
                    // ColumnID in the same "yyyy-MM" form that BindGrid looks up with
                    // _date.ToString("yyyy-MM"). HeaderText uses the form "yyyyMM" with no dash.
                    var monthText = monthNo < 10 ? "0" + monthNo.ToString() : monthNo.ToString();
                    Field.HeaderText = year.ToString() + monthText;
                    // Each month column is added after all existing columns. Fixed indexes such as
                    // 16, 17 and 18 in BindGrid therefore point to the same cells whatever range
                    // is chosen.
                    Field.FieldType = FieldType.Float;
                    Field.ColumnID = year.ToString() + "-" + monthText.ToString();
                    Grid1.Columns.Add(Field);
                }
            }

        }
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid(string sId)
        {
            // The string "null" is the dropdown value this page treats as no department selected,
            // and the grid is emptied for it.
            if (sId == "null")
            {
                this.Grid1.RecordCount = 0;
                Grid1.DataSource = null;
                Grid1.DataBind();
            }
            DataTable table = new DataTable();
            SqlParameter[] parameter = new SqlParameter[] { new SqlParameter("@departId", sId) };
            // Only the first table of the returned DataSet is read. Its rows are plan lines
            // carrying ManHoursPlanId, which the month loop below matches against.
            var ds = SQLHelper.RunProcedure("Proc_DepartManHoursPlanEditNew", parameter, "tt");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // RecordCount is the full row count for the pager. Only the slice returned by
                // GetPagedDataTable is bound, and the month loop below reads plan ids from that
                // slice.
                this.Grid1.RecordCount = ds.Tables[0].Rows.Count;
                table = this.GetPagedDataTable(Grid1, ds.Tables[0]);
                Grid1.DataSource = table;
                Grid1.DataBind();
            }
            else
            {
                Grid1.RecordCount = 0;
                Grid1.DataSource = null;
                Grid1.DataBind();
            }
            // Month cells and totals are filled only when both range boxes hold text. Page_Load
            // copies them from the session range before binding.
            if (!string.IsNullOrWhiteSpace(this.txtStartData.Text) && !string.IsNullOrWhiteSpace(this.txtEndData.Text))
            {
                if (Grid1.Rows.Count > 0)
                {
                    // Picks the month that shows booked actual hours instead of planned hours.
                    // From the 26th onward it is the current month; before that it is the previous
                    // one. On 25 March it is February, and on 26 March it is March.
                    var now = DateTime.Now;
                    var cm = new DateTime(now.Year, now.Month, 1).AddMonths(now.Day >= 26 ? 0 : -1);
                    var manHours_PlanDetailsBySearch = new List<Model.ManHours_PlanDetail>();
                    var manHours_ActualsBySearch = new List<Model.ManHours_Actual>();
                    var manHoursPlanIds = table.AsEnumerable().Select(s => s.Field<string>("ManHoursPlanId")).ToList();
                    // List.Remove drops only the first empty-string id. Details and actuals are
                    // then fetched in two queries, and the per-row loop filters those lists in
                    // memory.
                    manHoursPlanIds.Remove("");
                    if (manHoursPlanIds.Count > 0)
                    {
                        manHours_PlanDetailsBySearch = Funs.DB.ManHours_PlanDetail.Where(p => manHoursPlanIds.Contains(p.PlanManHoursId)).ToList();
                        manHours_ActualsBySearch = Funs.DB.ManHours_Actual.Where(p => manHoursPlanIds.Contains(p.ManHoursPlanId)).ToList();
                    }
                    for (int i = 0; i < Grid1.Rows.Count; i++)
                    {
                        // The first data key of each row is used as its plan id. It is matched
                        // against PlanManHoursId in the details and ManHoursPlanId in the actuals.
                        var manHoursPlanId = this.Grid1.DataKeys[i][0].ToString();
                        var manHours_PlanDetails = manHours_PlanDetailsBySearch.Where(p => p.PlanManHoursId == manHoursPlanId);
                        var manHours_Actuals = manHours_ActualsBySearch.Where(p => p.ManHoursPlanId == manHoursPlanId).ToList();
                        // Values are read by column position. Index 17 is taken as the booked
                        // total that the forecast starts from, and index 16 as the planned total
                        // used as the divisor of the rate.
                        var ManHoursActual = Convert.ToDouble(Grid1.Rows[i].Values[17]);
                        var ManHours = Convert.ToDouble(Grid1.Rows[i].Values[16]);
                        // Appending "-1" to the yyyy-MM text parses to the first day of that
                        // month, so the loop dates compare exactly with cm, which is also a
                        // first-of-month value.
                        var startTime = DateTime.Parse(this.txtStartData.Text + "-1");
                        var endTime = DateTime.Parse(this.txtEndData.Text + "-1");  // 当月第一天
                        for (DateTime _date = startTime; _date <= endTime; _date = _date.AddMonths(1))
                        {
                            // The lookup uses the same "yyyy-MM" ID that InitGrid gave each month
                            // column.
                            RenderField renderField = this.Grid1.FindColumn(_date.ToString("yyyy-MM")) as RenderField;
                            double h = 0;
                            // Only the cutoff month takes booked hours. Its total from
                            // ManHours_Actual rows whose ManHoursDate text equals "yyyy-MM" is
                            // shown, but h stays 0, so it is not added to the forecast.
                            if (_date == cm)
                            {
                                if (manHours_Actuals.Count > 0)
                                {
                                    var eachDayHour = manHours_Actuals.Where(p => p.ManHoursDate == _date.ToString("yyyy-MM")).Select(p => p.Hours).ToList();
                                    if (eachDayHour.Count > 0)
                                    {
                                        eachDayHour.Remove(null);
                                        Grid1.Rows[i].Values[renderField.ColumnIndex] = eachDayHour.Sum(p => p);
                                    }
                                    else
                                    {
                                        Grid1.Rows[i].Values[renderField.ColumnIndex] = 0;
                                    }
                                }
                                else
                                {
                                    Grid1.Rows[i].Values[renderField.ColumnIndex] = 0;
                                }
                            }
                            else
                            {
                                // For any other month, the first plan detail with the same year
                                // and month supplies the hours. If there is none the cell shows 0
                                // and nothing is added.
                                var detail = manHours_PlanDetails.FirstOrDefault(p => p.DateMonth.Value.Year == _date.Year && p.DateMonth.Value.Month == _date.Month);
                                if (detail != null)
                                {
                                    Grid1.Rows[i].Values[renderField.ColumnIndex] = detail.Hour;
                                    var h1 = detail?.Hour ?? 0;
                                    h = h1;
                                }
                                else
                                {
                                    Grid1.Rows[i].Values[renderField.ColumnIndex] = 0;
                                }
                            }
                            ManHoursActual = ManHoursActual + h;
                        }
                        // The forecast is the booked total plus the planned hours of every
                        // non-cutoff month in the range. With 100 booked, 20 planned in one month
                        // and 30 in another, the cell shows 150.
                        Grid1.Rows[i].Values[18] = ManHoursActual;
                        // The rate is skipped when the planned total is 0, which avoids dividing
                        // by zero. With 150 forecast over 120 planned the rate is 1.25, shown as
                        // "1.25", and above 1 the cell gets the totalRed class.
                        if (ManHours != 0)
                        {
                            RenderField renderField = this.Grid1.FindColumn("Realization") as RenderField;
                            var rate = (1 * ManHoursActual / ManHours);
                            var rateText = rate.ToString("0.00");
                            Grid1.Rows[i].Values[renderField.ColumnIndex] = rateText;
                            if (rate > 1)
                            {
                                Grid1.Rows[i].CellCssClasses[renderField.ColumnIndex] = "totalRed";
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region 数据导出
        /// <summary>
        /// 数据导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            var fileName = "人工时";
            XSSFWorkbook m_xlw = new XSSFWorkbook();
            MemoryStream memoryStream = new MemoryStream();
            // The checks match btnSearch_Click, but the export reads the current text boxes and
            // dropdown, not the session range.
            if (ddlDeptList.SelectedValue == "null")
            {
                Alert.ShowInParent("请选择部门!");
                return;
            }
            if (string.IsNullOrWhiteSpace(this.txtStartData.Text))
            {
                Alert.ShowInParent("开始年月不能为空!");
                return;
            }
            if (string.IsNullOrWhiteSpace(this.txtEndData.Text))
            {
                Alert.ShowInParent("结束年月不能为空!");
                return;
            }
            // Both values are first days of their months, so an equal start and end pass and give
            // a one-month range.
            if (DateTime.Parse(this.txtStartData.Text + "-01") > DateTime.Parse(this.txtEndData.Text + "-01"))
            {
                Alert.ShowInParent("结束年月应该大于开始年月!");
                return;
            }
            var startTime = DateTime.Parse(this.txtStartData.Text + "-1");
            var endTime = DateTime.Parse(this.txtEndData.Text + "-1");  // 当月第一天
            DataTable table = new DataTable();
            SqlParameter[] parameter = new SqlParameter[] { new SqlParameter("@departId", this.ddlDeptList.SelectedValue) };
            // This runs the same procedure as the grid, but every row is used, not one page.
            var ds = SQLHelper.RunProcedure("Proc_DepartManHoursPlanEditNew", parameter, "tt");
            if (ds.Tables.Count > 0)
            {
                table = ds.Tables[0];
            }
            // Only users of the selected department with IsPost true are included, the account
            // "gly" is left out, and they are ordered by UserName. That order becomes the sheet
            // order.
            var engineer_list = Funs.DB.Sys_User.Where(p => p.DepartId == this.ddlDeptList.SelectedValue && p.IsPost == true && p.Account != "gly").OrderBy(p => p.UserName).ToList();
            foreach (var item in engineer_list)
            {
                var rows = table.AsEnumerable().Where(s => s.Field<string>("EngineerId") == item.UserId).ToList();
                // A user with no rows whose EngineerId equals their UserId gets no sheet. The
                // sheet takes the user's UserName as its name.
                if (rows.Count != 0)     //个人人工时
                {
                    var sheet = (XSSFSheet)m_xlw.CreateSheet(item.UserName);
                    var font12 = (XSSFFont)m_xlw.CreateFont();
                    font12.FontHeightInPoints = 10;
                    font12.FontName = "Arial";
                    font12.IsBold = true;
                    // Bold, centred, wrapped, thin-bordered style for the header row.
                    var style12 = m_xlw.CreateCellStyle();
                    style12.BorderBottom = BorderStyle.Thin;
                    style12.BorderLeft = BorderStyle.Thin;
                    style12.BorderRight = BorderStyle.Thin;
                    style12.BorderTop = BorderStyle.Thin;
                    style12.VerticalAlignment = VerticalAlignment.Center;
                    style12.Alignment = HorizontalAlignment.Center;
                    style12.WrapText = true;
                    style12.SetFont(font12);
                    var font = (XSSFFont)m_xlw.CreateFont();
                    font.FontHeightInPoints = 10;
                    font.FontName = "Arial";
                    // bodyStyle is left-aligned and used for text and totals. bodyStyle1 is
                    // right-aligned and used for the month cells.
                    var bodyStyle = m_xlw.CreateCellStyle();
                    bodyStyle.BorderBottom = BorderStyle.Thin;
                    bodyStyle.BorderLeft = BorderStyle.Thin;
                    bodyStyle.BorderRight = BorderStyle.Thin;
                    bodyStyle.BorderTop = BorderStyle.Thin;
                    bodyStyle.VerticalAlignment = VerticalAlignment.Center;
                    bodyStyle.Alignment = HorizontalAlignment.Left;
                    bodyStyle.WrapText = true;
                    bodyStyle.SetFont(font);
                    var font1 = (XSSFFont)m_xlw.CreateFont();
                    font1.FontHeightInPoints = 10;
                    font1.FontName = "Arial";
                    var bodyStyle1 = m_xlw.CreateCellStyle();
                    bodyStyle1.BorderBottom = BorderStyle.Thin;
                    bodyStyle1.BorderLeft = BorderStyle.Thin;
                    bodyStyle1.BorderRight = BorderStyle.Thin;
                    bodyStyle1.BorderTop = BorderStyle.Thin;
                    bodyStyle1.VerticalAlignment = VerticalAlignment.Center;
                    bodyStyle1.Alignment = HorizontalAlignment.Right;
                    bodyStyle1.WrapText = true;
                    bodyStyle1.SetFont(font1);
                    var dataFormat = m_xlw.CreateDataFormat();
                    var style = m_xlw.CreateCellStyle();
                    style.BorderBottom = BorderStyle.Thin;
                    style.BorderLeft = BorderStyle.Thin;
                    style.BorderRight = BorderStyle.Thin;
                    style.BorderTop = BorderStyle.Thin;
                    style.VerticalAlignment = VerticalAlignment.Center;
                    style.Alignment = HorizontalAlignment.Left;
                    style.WrapText = true;
                    style.SetFont(font);
                    // This style shows the date columns 8 to 15 in the format yyyy/m/d.
                    style.DataFormat = dataFormat.GetFormat("yyyy/m/d");
                    // NPOI widths are in 1/256 of a character. Column 1 gets 60 * 384 = 23040
                    // units, which is 90 characters, and the others get 20 or 12 characters.
                    sheet.SetColumnWidth(1, 60 * 384);
                    sheet.SetColumnWidth(6, 20 * 256);
                    sheet.SetColumnWidth(7, 20 * 256);
                    sheet.SetColumnWidth(8, 12 * 256);
                    sheet.SetColumnWidth(9, 12 * 256);
                    sheet.SetColumnWidth(10, 12 * 256);
                    sheet.SetColumnWidth(11, 12 * 256);
                    sheet.SetColumnWidth(12, 12 * 256);
                    sheet.SetColumnWidth(13, 12 * 256);
                    sheet.SetColumnWidth(14, 12 * 256);
                    sheet.SetColumnWidth(15, 12 * 256);
                    sheet.SetColumnWidth(16, 12 * 256);
                    sheet.SetColumnWidth(17, 12 * 256);
                    sheet.SetColumnWidth(18, 12 * 256);
                    sheet.SetColumnWidth(19, 12 * 256);
                    var headerRow = (XSSFRow)sheet.CreateRow(0);
                    headerRow.CreateCell(0).SetCellValue("JobNo");
                    headerRow.GetCell(0).CellStyle = style12;
                    headerRow.CreateCell(1).SetCellValue("JobTitle");
                    headerRow.GetCell(1).CellStyle = style12;
                    headerRow.CreateCell(2).SetCellValue("JobStatus");
                    headerRow.GetCell(2).CellStyle = style12;
                    headerRow.CreateCell(3).SetCellValue("JobType");
                    headerRow.GetCell(3).CellStyle = style12;
                    headerRow.CreateCell(4).SetCellValue("Discipline");
                    headerRow.GetCell(4).CellStyle = style12;
                    headerRow.CreateCell(5).SetCellValue("Priority");
                    headerRow.GetCell(5).CellStyle = style12;
                    headerRow.CreateCell(6).SetCellValue("Roles");
                    headerRow.GetCell(6).CellStyle = style12;
                    headerRow.CreateCell(7).SetCellValue("Account");
                    headerRow.GetCell(7).CellStyle = style12;
                    headerRow.CreateCell(8).SetCellValue("ReceivedDate");
                    headerRow.GetCell(8).CellStyle = style12;
                    headerRow.CreateCell(9).SetCellValue("ApprovalDatePlan");
                    headerRow.GetCell(9).CellStyle = style12;
                    headerRow.CreateCell(10).SetCellValue("ApprovalDateActual");
                    headerRow.GetCell(10).CellStyle = style12;
                    headerRow.CreateCell(11).SetCellValue("Civil_RevisedEnd");
                    headerRow.GetCell(11).CellStyle = style12;
                    headerRow.CreateCell(12).SetCellValue("EI_RevisedEnd");
                    headerRow.GetCell(12).CellStyle = style12;
                    headerRow.CreateCell(13).SetCellValue("LLE_RevisedEnd");
                    headerRow.GetCell(13).CellStyle = style12;
                    headerRow.CreateCell(14).SetCellValue("Const_Civil_RevisedEnd");
                    headerRow.GetCell(14).CellStyle = style12;
                    headerRow.CreateCell(15).SetCellValue("Const_EI_RevisedEnd");
                    headerRow.GetCell(15).CellStyle = style12;
                    headerRow.CreateCell(16).SetCellValue("ManHours");
                    headerRow.GetCell(16).CellStyle = style12;
                    headerRow.CreateCell(17).SetCellValue("ManHoursActual");
                    headerRow.GetCell(17).CellStyle = style12;
                    headerRow.CreateCell(18).SetCellValue("ManhourActualForecast");
                    headerRow.GetCell(18).CellStyle = style12;
                    headerRow.CreateCell(19).SetCellValue("Realization");
                    headerRow.GetCell(19).CellStyle = style12;
                    // Month headers start at column 20, right after the 20 fixed columns. They use
                    // the same loop order as the per-row month cells, so each value lands under
                    // its header.
                    int f = 20;
                    for (DateTime dt = startTime; dt <= endTime; dt = dt.AddMonths(1))
                    {
                        headerRow.CreateCell(f).SetCellValue(dt.ToString("yyyy-MM"));
                        headerRow.GetCell(f).CellStyle = style12;
                        f++;
                    }
                    // k is the next sheet row, because row 0 holds the headers.
                    int k = 1;
                    if (rows.Count > 0)       //人工时
                    {
                        var now = DateTime.Now;
                        // The cutoff month is the same as in BindGrid: the current month from the
                        // 26th onward, otherwise the previous month.
                        var cm = new DateTime(now.Year, now.Month, 1).AddMonths(now.Day >= 26 ? 0 : -1);
                        var manHours_PlanDetailsBySearch = new List<Model.ManHours_PlanDetail>();
                        var manHours_ActualsBySearch = new List<Model.ManHours_Actual>();
                        var manHoursPlanIds = rows.Select(s => s.Field<string>("ManHoursPlanId")).ToList();
                        manHoursPlanIds.Remove("");
                        if (manHoursPlanIds.Count > 0)
                        {
                            // Unlike the grid, plan details and actuals are also limited to this
                            // sheet's user, so each sheet shows only that person's hours.
                            manHours_PlanDetailsBySearch = Funs.DB.ManHours_PlanDetail.Where(p => manHoursPlanIds.Contains(p.PlanManHoursId) && p.UserId == item.UserId).ToList();
                            manHours_ActualsBySearch = Funs.DB.ManHours_Actual.Where(p => manHoursPlanIds.Contains(p.ManHoursPlanId) && p.UserId == item.UserId).ToList();
                        }
                        for (int i = 0; i < rows.Count; i++)
                        {
                            var ManHoursActual = Convert.ToDouble(rows[i]["ManHoursActual"]);
                            var ManHours = Convert.ToDouble(rows[i]["ManHours"]);
                            var manHoursPlanId = rows[i]["ManHoursPlanId"].ToString();
                            var manHours_Details = manHours_PlanDetailsBySearch.Where(p => p.PlanManHoursId == manHoursPlanId);
                            var manHours_Actuals = manHours_ActualsBySearch.Where(p => p.ManHoursPlanId == manHoursPlanId).ToList();
                            var headerRow1 = (XSSFRow)sheet.CreateRow(k);
                            // valueNotNull returns false for DBNull, whose ToString is empty, so
                            // missing text fields are written as empty strings.
                            headerRow1.CreateCell(0).SetCellValue(valueNotNull(rows[i]["ProjectControl_JobNo"]) ? rows[i]["ProjectControl_JobNo"].ToString() : string.Empty);
                            headerRow1.CreateCell(1).SetCellValue(valueNotNull(rows[i]["ProjectControl_JobTitle"]) ? rows[i]["ProjectControl_JobTitle"].ToString() : string.Empty);
                            headerRow1.CreateCell(2).SetCellValue(valueNotNull(rows[i]["ProjectControl_JobStatus"]) ? rows[i]["ProjectControl_JobStatus"].ToString() : string.Empty);
                            headerRow1.CreateCell(3).SetCellValue(valueNotNull(rows[i]["ProjectControl_JobType"]) ? rows[i]["ProjectControl_JobType"].ToString() : string.Empty);
                            headerRow1.CreateCell(4).SetCellValue(valueNotNull(rows[i]["Discipline"]) ? rows[i]["Discipline"].ToString() : string.Empty);
                            headerRow1.CreateCell(5).SetCellValue(valueNotNull(rows[i]["PM_General_Priority"]) ? rows[i]["PM_General_Priority"].ToString() : string.Empty);
                            headerRow1.CreateCell(6).SetCellValue(valueNotNull(rows[i]["Roles"]) ? rows[i]["Roles"].ToString() : string.Empty);
                            headerRow1.CreateCell(7).SetCellValue(valueNotNull(rows[i]["ProjectControl_Account"]) ? rows[i]["ProjectControl_Account"].ToString() : string.Empty);
                            // The empty cell is created even when there is no date, because the
                            // styling loop near the end calls GetCell on columns 8 to 15 and needs
                            // every one to exist.
                            if (headerRow1.GetCell(8) == null) { headerRow1.CreateCell(8); }
                            if (rows[i]["ReceivedDate"] != null && rows[i]["ReceivedDate"].ToString() != "")
                            {
                                headerRow1.GetCell(8).SetCellValue(Convert.ToDateTime(rows[i]["ReceivedDate"].ToString()));
                            }

                            if (headerRow1.GetCell(9) == null) { headerRow1.CreateCell(9); }
                            if (rows[i]["ApprovalDatePlan"] != null && rows[i]["ApprovalDatePlan"].ToString() != "")
                            {
                                headerRow1.GetCell(9).SetCellValue(Convert.ToDateTime(rows[i]["ApprovalDatePlan"].ToString()));
                            }
                            if (headerRow1.GetCell(10) == null) { headerRow1.CreateCell(10); }
                            if (rows[i]["ApprovalDateActual"] != null && rows[i]["ApprovalDateActual"].ToString() != "")
                            {
                                headerRow1.GetCell(10).SetCellValue(Convert.ToDateTime(rows[i]["ApprovalDateActual"].ToString()));
                            }

                            if (headerRow1.GetCell(11) == null) { headerRow1.CreateCell(11); }
                            if (rows[i]["Civil_RevisedEnd"] != null && rows[i]["Civil_RevisedEnd"].ToString() != "")
                            {
                                headerRow1.GetCell(11).SetCellValue(Convert.ToDateTime(rows[i]["Civil_RevisedEnd"].ToString()));
                                headerRow1.GetCell(11).CellStyle = style;
                            }
                            if (headerRow1.GetCell(12) == null) { headerRow1.CreateCell(12); }
                            if (rows[i]["EI_RevisedEnd"] != null && rows[i]["EI_RevisedEnd"].ToString() != "")
                            {
                                headerRow1.GetCell(12).SetCellValue(Convert.ToDateTime(rows[i]["EI_RevisedEnd"].ToString()));
                            }
                            if (headerRow1.GetCell(13) == null) { headerRow1.CreateCell(13); }
                            if (rows[i]["LLE_RevisedEnd"] != null && rows[i]["LLE_RevisedEnd"].ToString() != "")
                            {
                                headerRow1.GetCell(13).SetCellValue(Convert.ToDateTime(rows[i]["LLE_RevisedEnd"].ToString()));
                            }

                            if (headerRow1.GetCell(14) == null) { headerRow1.CreateCell(14); }
                            if (rows[i]["Const_Civil_RevisedEnd"] != null && rows[i]["Const_Civil_RevisedEnd"].ToString() != "")
                            {
                                headerRow1.GetCell(14).SetCellValue(Convert.ToDateTime(rows[i]["Const_Civil_RevisedEnd"].ToString()));
                            }
                            if (headerRow1.GetCell(15) == null) { headerRow1.CreateCell(15); }
                            if (rows[i]["Const_EI_RevisedEnd"] != null && rows[i]["Const_EI_RevisedEnd"].ToString() != "")
                            {
                                headerRow1.GetCell(15).SetCellValue(Convert.ToDateTime(rows[i]["Const_EI_RevisedEnd"].ToString()));
                            }
                            // Columns 16 to 19 are first written as text from the procedure.
                            // Columns 18 and 19 are then replaced after the month loop.
                            headerRow1.CreateCell(16).SetCellValue(valueNotNull(rows[i]["ManHours"]) ? rows[i]["ManHours"].ToString() : string.Empty);
                            headerRow1.CreateCell(17).SetCellValue(valueNotNull(rows[i]["ManHoursActual"]) ? rows[i]["ManHoursActual"].ToString() : string.Empty);
                            headerRow1.CreateCell(18).SetCellValue(valueNotNull(rows[i]["ManhourActualForecast"]) ? rows[i]["ManhourActualForecast"].ToString() : string.Empty);
                            headerRow1.CreateCell(19).SetCellValue(valueNotNull(rows[i]["Realization"]) ? rows[i]["Realization"].ToString() : string.Empty);
                            int l = 20;
                            for (DateTime _date = startTime; _date <= endTime; _date = _date.AddMonths(1))
                            {
                                // The month rule matches BindGrid. The cutoff month shows summed
                                // booked hours and adds nothing, while other months show planned
                                // hours and add them to ManHoursActual.
                                if (_date == cm)
                                {
                                    if (manHours_Actuals.Count > 0)
                                    {
                                        var eachDayHour = manHours_Actuals.Where(p => p.ManHoursDate == _date.ToString("yyyy-MM")).Select(p => p.Hours).ToList();
                                        if (eachDayHour.Count > 0)
                                        {
                                            eachDayHour.Remove(null);
                                            double Sum = Convert.ToDouble(eachDayHour.Sum(p => p));
                                            headerRow1.CreateCell(l).SetCellValue(Sum);
                                        }
                                        else
                                        {
                                            headerRow1.CreateCell(l).SetCellValue(0);
                                        }
                                    }
                                    else
                                    {
                                        headerRow1.CreateCell(l).SetCellValue(0);
                                    }
                                }
                                else
                                {
                                    var detail = manHours_Details.FirstOrDefault(p => p.DateMonth.Value.Year == _date.Year && p.DateMonth.Value.Month == _date.Month);
                                    if (detail != null)
                                    {
                                        ManHoursActual = ManHoursActual + (detail?.Hour ?? 0);
                                        headerRow1.CreateCell(l).SetCellValue(Convert.ToDouble(detail?.Hour ?? 0));
                                    }
                                    else
                                    {
                                        headerRow1.CreateCell(l).SetCellValue(0);
                                    }
                                }
                                headerRow1.GetCell(l).CellStyle = bodyStyle1;
                                l++;
                            }
                            // CreateCell on an existing index replaces that cell, so the computed
                            // forecast replaces the text value from the procedure.
                            headerRow1.CreateCell(18).SetCellValue(ManHoursActual);
                            // The rate is 0 unless both totals are positive. The format "0.##"
                            // drops trailing zeros, so 1.5 is written as "1.5" and 1 as "1". There
                            // is no red marking here, unlike the grid.
                            var rate = ((ManHoursActual > 0 && ManHours > 0) ? (1 * ManHoursActual / ManHours) : 0.0);
                            var rateText = rate.ToString("0.##");
                            headerRow1.CreateCell(19).SetCellValue(rateText);
                            // Styles are applied last, because the cells must exist first. Columns
                            // 0 to 7 and 16 to 19 are left-aligned text, and 8 to 15 use the date
                            // format.
                            for (int j = 0; j < 8; j++)
                            {
                                headerRow1.GetCell(j).CellStyle = bodyStyle;
                            }
                            for (int j = 8; j < 16; j++)
                            {
                                headerRow1.GetCell(j).CellStyle = style;
                            }
                            for (int j = 16; j < 20; j++)
                            {
                                headerRow1.GetCell(j).CellStyle = bodyStyle;
                            }
                            k++;
                        }
                    }
                }
            }
            // The workbook is written to memory first so that Content-Length can be set from the
            // exact byte count.
            m_xlw.Write(memoryStream);
            byte[] bytes = memoryStream.ToArray();
            memoryStream.Dispose();
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The download name is the fixed name plus a yyyyMMddHHmmss timestamp and .xlsx, so
            // repeated exports get different names.
            Response.AddHeader("Content-Disposition", "attachment; fileName=" + fileName + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx");// 保存文件为Excel文件  
            Response.AddHeader("Content-Length", bytes.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.BinaryWrite(bytes);
            // In ASP.NET, Response.End stops the rest of page processing after the file bytes are
            // sent.
            Response.End();// 主动结束应用程序,将缓冲区中的数据向客户端输出并使当前页结束
        }
        #endregion
        #region 分页、排序
        /// <summary>  
        /// 分页  
        /// </summary>  
        /// <param name="sender">事件源</param>  
        /// <param name="e"></param>  
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is set before BindGrid, which rebuilds the month values for the
            // rows on the new page.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid(this.ddlDeptList.SelectedValue);
        }
        /// <summary>  
        /// 分页显示条数下拉框  
        /// </summary>  
        /// <param name="sender"></param>  
        /// <param name="e"></param>  
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the page size rebinds with the selected size.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid(this.ddlDeptList.SelectedValue);
        }
        /// <summary>  
        /// 排序  
        /// </summary>  
        /// <param name="sender"></param>  
        /// <param name="e"></param> 
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort settings are stored on the grid before rebinding.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid(this.ddlDeptList.SelectedValue);
        }
        #endregion
        #region 查询
        /// <summary>
        /// 查询条件绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (ddlDeptList.SelectedValue == "null")
            {
                Alert.ShowInParent("请选择部门!");
                return;
            }
            if (string.IsNullOrWhiteSpace(this.txtStartData.Text))
            {
                Alert.ShowInParent("开始年月不能为空!");
                return;
            }
            if (string.IsNullOrWhiteSpace(this.txtEndData.Text))
            {
                Alert.ShowInParent("结束年月不能为空!");
                return;
            }
            if (DateTime.Parse(this.txtStartData.Text + "-01") > DateTime.Parse(this.txtEndData.Text + "-01"))
            {
                Alert.ShowInParent("结束年月应该大于开始年月!");
                return;
            }
            // Both keys are cleared, so the new list holds exactly two entries, the new start and
            // the new end.
            Session.Remove("GRID_TIME");
            Session.Remove("Dep_Id");
            var list = Session["GRID_TIME"] as List<DateTime>;
            if (list == null)
            {
                list = new List<DateTime>();
            }
            // The trimmed "yyyy-MM" text plus "-01" parses to the first day of the month, the form
            // that InitGrid and Page_Load expect.
            list.Add(DateTime.Parse(this.txtStartData.Text.Trim() + "-01"));
            list.Add(DateTime.Parse(this.txtEndData.Text.Trim() + "-01"));
            Session["GRID_TIME"] = list;
            var department = Session["Dep_Id"];
            if (ddlDeptList.SelectedValue != "null")
            {
                Session["Dep_Id"] = this.ddlDeptList.SelectedValue;
            }
            // The redirect is needed because month columns are built only in Init from the
            // session. The fresh request adds columns for the new range, and Page_Load binds them.
            PageContext.Redirect("StaffingPlanReport.aspx");
        }
        /// <summary>
        /// 判断值是否为空
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public bool valueNotNull(object values)
        {
            // A null value is treated as empty. The method returns true only when the value's
            // ToString has non-whitespace text, so null, DBNull and blanks give false.
            bool type = false;
            if (values == null)
            {
                values = string.Empty;
            }
            if (!string.IsNullOrWhiteSpace(values.ToString()))
            {
                type = true;
            }
            return type;
        }
        #endregion
        #region 权限设置
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // The button rights are fetched for the current user and this page's fixed menu id.
            // Export is shown only when "Export" is in the list, and it is never hidden here.
            List<string> buttonList = CommonService.GetAllButtonList(CurrUser.UserId, "D2EF741B-6B3D-4BC9-8A90-72EE0DAA1A46");
            if (buttonList.Count() > 0)
            {
                //导出按钮权限
                if (buttonList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                }
            }
        }
        #endregion
    }
}
