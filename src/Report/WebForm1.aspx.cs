/*
 * Shows the rows of the database view View_Job_List in a paged FineUIPro grid, and exports the
 * same rows to an Excel workbook built from a template. The job-number text box is the one filter
 * both paths share: BindGrid turns it into a parameterised SQL prefix match, and the export
 * applies it in memory with StartsWith. The page-load, search, paging, page-size and sort handlers
 * each put their new state on Grid1 first and then call BindGrid, which reloads the filtered rows
 * and passes them, with the grid, to GetPagedDataTable. The export ignores the grid's page and
 * sort settings: it writes every matching row into the template's 'Light Sheet' from the third row
 * on, saves the workbook in a new folder and streams that file to the browser. The export button
 * is shown only when the user's permission list for this page contains Export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using BLL;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.Text;
using FineUIPro.Web.share;

namespace FineUIPro.Web.Report
{
    public partial class JobListReport : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request. On postbacks the grid is rebuilt by whichever
            // event handler fired, so binding here as well would query the view a second time in
            // the same request.
            if (!IsPostBack)
            {
                // Permissions are applied before the first bind. They only affect whether
                // btnExport is visible, so the grid loads for every user who can open the page.
                this.GetButtonPower();
                // 每页记录数
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // Binds with the page size just copied into the dropdown and an empty filter box.
                // The first view therefore lists every job, ordered by the query's ORDER BY from
                // the highest job number down.
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // 1.设置总项数
            string query = @"SELECT * FROM dbo.View_Job_List            
                              WHERE 1=1 ";
            // Parameters are collected alongside the SQL text. The WHERE 1=1 above lets each
            // optional filter be appended as ' AND ...' without tracking whether it is the first
            // condition.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Input that is only whitespace becomes empty after Trim, so it adds no condition and
            // all rows are listed.
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // Prefix match on the job number. The typed text travels as the @JobNO parameter
                // value rather than being spliced into the SQL string.
                query += " AND ProjectControl_JobNo LIKE @JobNO ";
                // The trailing % makes LIKE match any job number that begins with the trimmed
                // input. For example, typing 'A12' gives the value 'A12%', which matches 'A12' and
                // 'A1234' but not 'BA12'.
                listStr.Add(new SqlParameter("@JobNO",this.txtJobNo.Text.Trim() + "%"));
            }
            // 2.获取当前分页数据
            query += " ORDER BY ProjectControl_JobNo DESC";
            // ToArray gives an empty array when no filter was added, and the helper receives an
            // array in both cases.
            SqlParameter[] parameter = listStr.ToArray();

            // The filtered query runs in one call, and every matching row comes back into memory,
            // not only the rows of the current page.
            var table = SQLHelper.GetDataTableRunText(query, parameter);
            // The pager is driven by the full row count, so it is taken from the unpaged table.
            // For example, 45 rows at a page size of 20 give the pager three pages.
            Grid1.RecordCount = table.Rows.Count;

            // GetPagedDataTable receives both the full table and Grid1. The handlers set Grid1's
            // PageIndex, PageSize, SortField and SortDirection before calling BindGrid. Only the
            // table it returns becomes the grid's data source.
            var data = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = data;
            // DataBind pushes the selected rows into the grid, so RecordCount and DataSource must
            // already be set at this point.
            Grid1.DataBind();
        }
        #endregion

        #region 搜索
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Rebinds with whatever txtJobNo holds now. Nothing else on the grid is changed before
            // the query runs again.
            this.BindGrid();
        }
        #endregion

        #region 翻页、排序
        /// <summary>
        /// 翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index from the pager event is stored on the grid before rebinding, because
            // BindGrid takes no arguments and reads paging state only through Grid1.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        // <summary>
        // 改变每页显示记录数
        // </summary>
        // <param name="sender"></param>
        // <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each dropdown option's value is parsed as an integer, so every value must be a
            // whole-number string; otherwise Convert.ToInt32 throws a FormatException.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        // <summary>
        // 排序
        // </summary>
        // <param name="sender"></param>
        // <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Direction and field are copied onto the grid before rebinding, because BindGrid
            // receives no arguments and GetPagedDataTable sees only the grid. The SQL text itself
            // always orders by job number, descending.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            
                // Physical path of the application root. Both the template and the per-export
                // output folder sit under its File\Excel directory.
                string rootPath = Server.MapPath("~/");
                // The loop below fills in this template workbook's sheet layout, header rows and
                // column order. The template is only read, since the result is saved to a separate
                // path.
                string initTemplatePath =rootPath +"File\\Excel\\" + "P15_CTEM_Job_List.xlsx";
                // Each export gets its own folder, named by the time of the export and a unique
                // suffix. The file inside is always named out.xlsx, so the folder name is what
                // tells exports apart.
                string uploadfilepath = rootPath + "File\\Excel\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
                // Because the folder name contains a new GUID, the folder normally does not exist
                // yet. CreateDirectory also returns without error if it already does.
                if (!Directory.Exists(uploadfilepath))
                {
                    Directory.CreateDirectory(uploadfilepath);
                }
                // Full output path, for example ...\File\Excel\<timestamp>_<32 hex
                // digits>\out.xlsx. The N format writes the GUID without hyphens.
                string filePath = uploadfilepath + "out" + ".xlsx";
                #region 模板设置
                // The template stream is opened for reading only. All edits happen on the
                // in-memory workbook that NPOI builds from it.
                FileStream file = new FileStream(initTemplatePath, FileMode.Open, FileAccess.Read);
                XSSFWorkbook templateInit = new XSSFWorkbook(file, false);
                // Data is written only to the sheet named 'Light Sheet'. If the template has no
                // sheet by that name, GetSheet returns null and the first GetRow call in the loop
                // fails.
                XSSFSheet sheetInit = (XSSFSheet)templateInit.GetSheet("Light Sheet");

                // 设置数据行字体样式
                XSSFFont DataFont = (XSSFFont)templateInit.CreateFont();
                // DataFont (10 point) is later applied only to column 0. The other text and number
                // columns keep the fonts their template cells already carry.
                DataFont.FontName = "sans-serif";
                DataFont.FontHeightInPoints = 10;

                 // 设置日期单元格字体样式
                 XSSFFont TitleFont = (XSSFFont)templateInit.CreateFont();
                 // TitleFont (8 point) goes into Titlestyle, which is assigned to each date cell
                 // written below. Dates therefore print smaller than the 10-point DataFont.
                 TitleFont.FontName = "sans-serif";
                 TitleFont.FontHeightInPoints = 8;
                // A single data-format helper serves the whole workbook. GetFormat returns the
                // index of a format string and adds the string to the workbook first if it is not
                // there yet.
                IDataFormat format = templateInit.CreateDataFormat();
                // title样式
                ICellStyle Titlestyle = templateInit.CreateCellStyle();
                // Dates are centred both vertically and horizontally within their cells.
                Titlestyle.VerticalAlignment = VerticalAlignment.Center;
                Titlestyle.Alignment = HorizontalAlignment.Center;
                // The font must be set on the style before that style is assigned to cells,
                // because later cells receive the style object as it stands.
                Titlestyle.SetFont(TitleFont);
                // Excel stores a DateTime as a serial day number, so without this format the date
                // cells would show plain numbers. 'yyyy/m/d' shows a four-digit year, and month
                // and day without leading zeros.
                Titlestyle.DataFormat = format.GetFormat("yyyy/m/d");
    
                // The export reads the view through the Funs.DB data context instead of SQLHelper.
                // It loads every row, sorted by job number descending, before any filter is
                // applied, so neither paging nor the grid's sort choice plays a part here.
                List<Model.View_Job_List> list = (from x in Funs.DB.View_Job_List orderby x.ProjectControl_JobNo descending  select x).ToList();
                // Uses the same trimmed text-box value as BindGrid, so the file follows the search
                // currently typed, across all pages rather than just the visible one.
                if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
                {
                    // In-memory prefix filter: StartsWith keeps job numbers that begin with the
                    // typed text. For example, 'A12' keeps 'A1234' and drops 'BA12'. The
                    // descending order from the query is preserved.
                    list = list.Where(x => x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim())).ToList();
                }
                // If nothing matches, the loop is skipped. The workbook is still saved with only
                // the template's contents and the recalculation flag, and the user still receives
                // a file.
                if (list.Count > 0)
                {
                    // Row indexes are zero-based, so 2 is the third sheet row and template rows 0
                    // and 1 are left untouched. Each item takes the next row, so the tenth item
                    // lands at index 11.
                    int num = 2;
                    #region 数据行

                    // Each item fills columns 0 to 93 of one row. Every cell follows the same
                    // pattern: fetch the row and the cell, create either one only if the template
                    // has none, then set the value. Template cells therefore keep their existing
                    // formatting.
                    foreach (var item in list)
                    {
                        
                        // Rows already present in the template are reused rather than replaced,
                        // which keeps their height and styles. Only missing rows are created.
                        if (sheetInit.GetRow(num) == null)
                        {
                            sheetInit.CreateRow(num);
                        }

                        if (sheetInit.GetRow(num).GetCell(0) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(0);
                        }
                        // Columns 0 to 8 hold the job's identity fields: BU code, job number,
                        // type, lead, title, budget, manager, priority and status.
                        sheetInit.GetRow(num).GetCell(0).SetCellValue(item.ProjectControl_BUCode);
                        // The font is set on the style object the cell already carries, not on a
                        // new style. NPOI styles belong to the workbook, so every other cell
                        // sharing that style also shows DataFont.
                        sheetInit.GetRow(num).GetCell(0).CellStyle.SetFont(DataFont);
                        // Columns 1 to 4 and 6 to 8 take the model values directly, with no
                        // conversion or fallback.
                        if (sheetInit.GetRow(num).GetCell(1) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(1);
                        }
                        sheetInit.GetRow(num).GetCell(1).SetCellValue(item.ProjectControl_JobNo);
                        if (sheetInit.GetRow(num).GetCell(2) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(2);
                        }
                        sheetInit.GetRow(num).GetCell(2).SetCellValue(item.ProjectControl_JobType);
                        if (sheetInit.GetRow(num).GetCell(3) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(3);
                        }
                        sheetInit.GetRow(num).GetCell(3).SetCellValue(item.ProjectControl_LeadByName);
                        if (sheetInit.GetRow(num).GetCell(4) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(4);
                        }
                        sheetInit.GetRow(num).GetCell(4).SetCellValue(item.ProjectControl_JobTitle);
                       
                        if (sheetInit.GetRow(num).GetCell(5) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(5);
                        }
                        // A missing budget is written as the number 0 rather than left blank,
                        // unlike the duration columns further on, which fall back to an empty
                        // string.
                        sheetInit.GetRow(num).GetCell(5).SetCellValue(item.ProjectControl_OrginalBudget==null?0: Convert.ToDouble(item.ProjectControl_OrginalBudget));
                       
                       
                        if (sheetInit.GetRow(num).GetCell(6) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(6);
                        }
                        sheetInit.GetRow(num).GetCell(6).SetCellValue(item.ProjectControl_ProjectManager);
                        if (sheetInit.GetRow(num).GetCell(7) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(7);
                        }
                        sheetInit.GetRow(num).GetCell(7).SetCellValue(item.PM_General_Priority);
                        if (sheetInit.GetRow(num).GetCell(8) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(8);
                        }
                        sheetInit.GetRow(num).GetCell(8).SetCellValue(item.ProjectControl_JobStatus);
                        if (sheetInit.GetRow(num).GetCell(9) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(9);
                        }
                        // Date columns come from strings in the view. A null or empty string
                        // leaves the cell with no new value or style, so a reused template cell
                        // keeps what it held. Otherwise the text is parsed by Convert.ToDateTime
                        // under the server's current culture; text that does not parse throws a
                        // FormatException and the export stops.
                        if (!string.IsNullOrEmpty(item.PM_MA_JobReveive))
                        {
                            // Calling ToString on a string returns that same string, so
                            // Convert.ToDateTime receives the view field itself.
                            sheetInit.GetRow(num).GetCell(9).SetCellValue(Convert.ToDateTime(item.PM_MA_JobReveive.ToString()));
                            // Titlestyle replaces the cell's style only when a date is written, so
                            // empty date cells keep the template's style.
                            sheetInit.GetRow(num).GetCell(9).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(10) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(10);
                        }
                        // Columns 9 to 24 pair milestone dates with durations: 9 job receipt
                        // alone, 10–11 resource plan, 12 planned EHS review files alone, 13–14 EHS
                        // review files, 15–16 EHS review meeting, 17–18 estimate worksheet, 19–20
                        // budget, 21–22 approval and 23–24 Teco_Alarm_Study.
                        if (!string.IsNullOrEmpty(item.Date_Resource_Plan))
                        {
                            sheetInit.GetRow(num).GetCell(10).SetCellValue(Convert.ToDateTime(item.Date_Resource_Plan.ToString()));
                            sheetInit.GetRow(num).GetCell(10).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(11) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(11);
                        }
                        // Durations are nullable numbers. A value is written as a double, so 12
                        // becomes the numeric cell 12. Null writes an empty string, which makes
                        // the cell a text cell rather than a blank one.
                        if (item.Duration_Resource_Plan.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(11).SetCellValue(Convert.ToDouble(item.Duration_Resource_Plan.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(11).SetCellValue("");
                        }

                        if (sheetInit.GetRow(num).GetCell(12) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(12);
                        }
                        if (!string.IsNullOrEmpty(item.Date_Plan_EHS_Review_Files))
                        {
                            sheetInit.GetRow(num).GetCell(12).SetCellValue(Convert.ToDateTime(item.Date_Plan_EHS_Review_Files.ToString()));
                            sheetInit.GetRow(num).GetCell(12).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(13) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(13);
                        }
                        if (!string.IsNullOrEmpty(item.Date_EHS_Review_Files))
                        {
                            sheetInit.GetRow(num).GetCell(13).SetCellValue(Convert.ToDateTime(item.Date_EHS_Review_Files.ToString()));
                            sheetInit.GetRow(num).GetCell(13).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(14) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(14);
                        }
                        if (item.Duration_EHS_Review_Files.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(14).SetCellValue(Convert.ToDouble(item.Duration_EHS_Review_Files.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(14).SetCellValue("");
                        }

                        if (sheetInit.GetRow(num).GetCell(15) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(15);
                        }
                        if (!string.IsNullOrEmpty(item.Date_EHS_Review_Meeting))
                        {
                            sheetInit.GetRow(num).GetCell(15).SetCellValue(Convert.ToDateTime(item.Date_EHS_Review_Meeting.ToString()));
                            sheetInit.GetRow(num).GetCell(15).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(16) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(16);
                        }
                        if (item.Duration_EHS_Review_Meeting.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(16).SetCellValue(Convert.ToDouble(item.Duration_EHS_Review_Meeting.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(16).SetCellValue("");
                        }

                        if (sheetInit.GetRow(num).GetCell(17) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(17);
                        }
                        if (!string.IsNullOrEmpty(item.Date_Estimate_Worksheet))
                        {
                            sheetInit.GetRow(num).GetCell(17).SetCellValue(Convert.ToDateTime(item.Date_Estimate_Worksheet.ToString()));
                            sheetInit.GetRow(num).GetCell(17).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(18) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(18);
                        }
                        if (item.Duration_Estimate_Worksheet.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(18).SetCellValue(Convert.ToDouble(item.Duration_Estimate_Worksheet.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(18).SetCellValue("");
                        }

                        if (sheetInit.GetRow(num).GetCell(19) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(19);
                        }
                        if (!string.IsNullOrEmpty(item.Date_Budget))
                        {
                            sheetInit.GetRow(num).GetCell(19).SetCellValue(Convert.ToDateTime(item.Date_Budget.ToString()));
                            sheetInit.GetRow(num).GetCell(19).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(20) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(20);
                        }
                        if (item.Duration_Budget.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(20).SetCellValue(Convert.ToDouble(item.Duration_Budget.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(20).SetCellValue("");
                        }

                        if (sheetInit.GetRow(num).GetCell(21) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(21);
                        }
                        if (!string.IsNullOrEmpty(item.Date_Approval))
                        {
                            sheetInit.GetRow(num).GetCell(21).SetCellValue(Convert.ToDateTime(item.Date_Approval.ToString()));
                            sheetInit.GetRow(num).GetCell(21).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(22) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(22);
                        }
                        if (item.Duration_Approval.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(22).SetCellValue(Convert.ToDouble(item.Duration_Approval.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(22).SetCellValue("");
                        }

                        if (sheetInit.GetRow(num).GetCell(23) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(23);
                        }
                        if (!string.IsNullOrEmpty(item.Date_Teco_Alarm_Study))
                        {
                            sheetInit.GetRow(num).GetCell(23).SetCellValue(Convert.ToDateTime(item.Date_Teco_Alarm_Study.ToString()));
                            sheetInit.GetRow(num).GetCell(23).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(24) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(24);
                        }
                        if (item.Duration_Teco_Alarm_Study.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(24).SetCellValue(Convert.ToDouble(item.Duration_Teco_Alarm_Study.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(24).SetCellValue("");
                        }

                        if (sheetInit.GetRow(num).GetCell(25) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(25);
                        }
                        // From column 25 the sheet has groups of four columns per discipline:
                        // start date, end date, actual date and a numeric Light_ value. Process
                        // takes 25–28, and MasterPlanning, Civil, Architectral, HVAC, Plumbing,
                        // Mech_Equi, Piping, Electrical, Telecommunication and Instrument follow,
                        // each group four columns after the previous one, so Instrument ends at
                        // 68.
                        if (!string.IsNullOrEmpty(item.IFC_Start_Process))
                        {
                            sheetInit.GetRow(num).GetCell(25).SetCellValue(Convert.ToDateTime(item.IFC_Start_Process.ToString()));
                            sheetInit.GetRow(num).GetCell(25).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(26) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(26);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_End_Process))
                        {
                            sheetInit.GetRow(num).GetCell(26).SetCellValue(Convert.ToDateTime(item.IFC_End_Process.ToString()));
                            sheetInit.GetRow(num).GetCell(26).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(27) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(27);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Act_Process))
                        {
                            sheetInit.GetRow(num).GetCell(27).SetCellValue(Convert.ToDateTime(item.IFC_Act_Process.ToString()));
                            sheetInit.GetRow(num).GetCell(27).CellStyle = Titlestyle;

                        }
                        if (sheetInit.GetRow(num).GetCell(28) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(28);
                        }
                        // Light_ values follow the same nullable rule as the durations: a number
                        // when present, and an empty text cell when null.
                        if (item.Light_IFC_Process.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(28).SetCellValue(Convert.ToDouble(item.Light_IFC_Process.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(28).SetCellValue("");
                        }

                        // Column numbers are literal in every block. Inserting or removing a
                        // column anywhere shifts every later index by hand, and the template's
                        // header cells must be moved to match.
                        if (sheetInit.GetRow(num).GetCell(29) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(29);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Start_MasterPlanning))
                        {
                            sheetInit.GetRow(num).GetCell(29).SetCellValue(Convert.ToDateTime(item.IFC_Start_MasterPlanning.ToString()));
                            sheetInit.GetRow(num).GetCell(29).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(30) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(30);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_End_MasterPlanning))
                        {
                            sheetInit.GetRow(num).GetCell(30).SetCellValue(Convert.ToDateTime(item.IFC_End_MasterPlanning.ToString()));
                            sheetInit.GetRow(num).GetCell(30).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(31) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(31);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Act_MasterPlanning))
                        {
                            sheetInit.GetRow(num).GetCell(31).SetCellValue(Convert.ToDateTime(item.IFC_Act_MasterPlanning.ToString()));
                            sheetInit.GetRow(num).GetCell(31).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(32) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(32);
                        }
                        if (item.Light_IFC_MasterPlanning.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(32).SetCellValue(Convert.ToDouble(item.Light_IFC_MasterPlanning.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(32).SetCellValue("");
                        }

                        if (sheetInit.GetRow(num).GetCell(33) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(33);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Start_Civil))
                        {
                            sheetInit.GetRow(num).GetCell(33).SetCellValue(Convert.ToDateTime(item.IFC_Start_Civil.ToString()));
                            sheetInit.GetRow(num).GetCell(33).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(34) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(34);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_End_Civil))
                        {
                            sheetInit.GetRow(num).GetCell(34).SetCellValue(Convert.ToDateTime(item.IFC_End_Civil.ToString()));
                            sheetInit.GetRow(num).GetCell(34).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(35) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(35);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Act_Civil))
                        {
                            sheetInit.GetRow(num).GetCell(35).SetCellValue(Convert.ToDateTime(item.IFC_Act_Civil.ToString()));
                            sheetInit.GetRow(num).GetCell(35).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(36) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(36);
                        }
                        if (item.Light_IFC_Civil.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(36).SetCellValue(Convert.ToDouble(item.Light_IFC_Civil.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(36).SetCellValue("");
                        }

                        #region IFC计划建筑

                        // Architectral group, columns 37–40: start, end and actual dates, then the
                        // Light_IFC_Architectral number.
                        if (sheetInit.GetRow(num).GetCell(37) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(37);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Start_Architectral))
                        {
                            sheetInit.GetRow(num).GetCell(37).SetCellValue(Convert.ToDateTime(item.IFC_Start_Architectral.ToString()));
                            sheetInit.GetRow(num).GetCell(37).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(38) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(38);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_End_Architectral))
                        {
                            sheetInit.GetRow(num).GetCell(38).SetCellValue(Convert.ToDateTime(item.IFC_End_Architectral.ToString()));
                            sheetInit.GetRow(num).GetCell(38).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(39) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(39);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Act_Architectral))
                        {
                            sheetInit.GetRow(num).GetCell(39).SetCellValue(Convert.ToDateTime(item.IFC_Act_Architectral.ToString()));
                            sheetInit.GetRow(num).GetCell(39).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(40) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(40);
                        }
                        if (item.Light_IFC_Architectral.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(40).SetCellValue(Convert.ToDouble(item.Light_IFC_Architectral.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(40).SetCellValue("");
                        }
                        #endregion
                        #region IFC计划暖通

                        // HVAC group, columns 41–44, with the same date, date, date, number
                        // layout.
                        if (sheetInit.GetRow(num).GetCell(41) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(41);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Start_HVAC))
                        {
                            sheetInit.GetRow(num).GetCell(41).SetCellValue(Convert.ToDateTime(item.IFC_Start_HVAC.ToString()));
                            sheetInit.GetRow(num).GetCell(41).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(42) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(42);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_End_HVAC))
                        {
                            sheetInit.GetRow(num).GetCell(42).SetCellValue(Convert.ToDateTime(item.IFC_End_HVAC.ToString()));
                            sheetInit.GetRow(num).GetCell(42).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(43) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(43);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Act_HVAC))
                        {
                            sheetInit.GetRow(num).GetCell(43).SetCellValue(Convert.ToDateTime(item.IFC_Act_HVAC.ToString()));
                            sheetInit.GetRow(num).GetCell(43).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(44) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(44);
                        }
                        if (item.Light_IFC_HVAC.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(44).SetCellValue(Convert.ToDouble(item.Light_IFC_HVAC.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(44).SetCellValue("");
                        }
                        #endregion
                        #region IFC计划给排水

                        // Plumbing group, columns 45–48, laid out the same way.
                        if (sheetInit.GetRow(num).GetCell(45) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(45);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Start_Plumbing))
                        {
                            sheetInit.GetRow(num).GetCell(45).SetCellValue(Convert.ToDateTime(item.IFC_Start_Plumbing.ToString()));
                            sheetInit.GetRow(num).GetCell(45).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(46) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(46);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_End_Plumbing))
                        {
                            sheetInit.GetRow(num).GetCell(46).SetCellValue(Convert.ToDateTime(item.IFC_End_Plumbing.ToString()));
                            sheetInit.GetRow(num).GetCell(46).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(47) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(47);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Act_Plumbing))
                        {
                            sheetInit.GetRow(num).GetCell(47).SetCellValue(Convert.ToDateTime(item.IFC_Act_Plumbing.ToString()));
                            sheetInit.GetRow(num).GetCell(47).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(48) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(48);
                        }
                        if (item.Light_IFC_Plumbing.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(48).SetCellValue(Convert.ToDouble(item.Light_IFC_Plumbing.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(48).SetCellValue("");
                        }
                        #endregion
                        #region IFC计划专业设备

                        // Mech_Equi group, columns 49–52.
                        if (sheetInit.GetRow(num).GetCell(49) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(49);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Start_Mech_Equi))
                        {
                            sheetInit.GetRow(num).GetCell(49).SetCellValue(Convert.ToDateTime(item.IFC_Start_Mech_Equi.ToString()));
                            sheetInit.GetRow(num).GetCell(49).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(50) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(50);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_End_Mech_Equi))
                        {
                            sheetInit.GetRow(num).GetCell(50).SetCellValue(Convert.ToDateTime(item.IFC_End_Mech_Equi.ToString()));
                            sheetInit.GetRow(num).GetCell(50).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(51) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(51);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Act_Mech_Equi))
                        {
                            sheetInit.GetRow(num).GetCell(51).SetCellValue(Convert.ToDateTime(item.IFC_Act_Mech_Equi.ToString()));
                            sheetInit.GetRow(num).GetCell(51).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(52) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(52);
                        }
                        if (item.Light_IFC_Mech_Equi.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(52).SetCellValue(Convert.ToDouble(item.Light_IFC_Mech_Equi.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(52).SetCellValue("");
                        }
                        #endregion

                        #region IFC 计划管道


                        // Piping group, columns 53–56.
                        if (sheetInit.GetRow(num).GetCell(53) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(53);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Start_Piping))
                        {
                            sheetInit.GetRow(num).GetCell(53).SetCellValue(Convert.ToDateTime(item.IFC_Start_Piping.ToString()));
                            sheetInit.GetRow(num).GetCell(53).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(54) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(54);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_End_Piping))
                        {
                            sheetInit.GetRow(num).GetCell(54).SetCellValue(Convert.ToDateTime(item.IFC_End_Piping.ToString()));
                            sheetInit.GetRow(num).GetCell(54).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(55) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(55);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Act_Piping))
                        {
                            sheetInit.GetRow(num).GetCell(55).SetCellValue(Convert.ToDateTime(item.IFC_Act_Piping.ToString()));
                            sheetInit.GetRow(num).GetCell(55).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(56) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(56);
                        }
                        if (item.Light_IFC_Piping.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(56).SetCellValue(Convert.ToDouble(item.Light_IFC_Piping.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(56).SetCellValue("");
                        }

                        #endregion
                        #region IFC计划电气


                        // Electrical group, columns 57–60.
                        if (sheetInit.GetRow(num).GetCell(57) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(57);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Start_Electrical))
                        {
                            sheetInit.GetRow(num).GetCell(57).SetCellValue(Convert.ToDateTime(item.IFC_Start_Electrical.ToString()));
                            sheetInit.GetRow(num).GetCell(57).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(58) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(58);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_End_Electrical))
                        {
                            sheetInit.GetRow(num).GetCell(58).SetCellValue(Convert.ToDateTime(item.IFC_End_Electrical.ToString()));
                            sheetInit.GetRow(num).GetCell(58).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(59) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(59);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Act_Electrical))
                        {
                            sheetInit.GetRow(num).GetCell(59).SetCellValue(Convert.ToDateTime(item.IFC_Act_Electrical.ToString()));
                            sheetInit.GetRow(num).GetCell(59).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(60) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(60);
                        }
                        if (item.Light_IFC_Electrical.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(60).SetCellValue(Convert.ToDouble(item.Light_IFC_Electrical.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(60).SetCellValue("");
                        }
                        #endregion
                        #region IFC计划电信

                        // Telecommunication group, columns 61–64.
                        if (sheetInit.GetRow(num).GetCell(61) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(61);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Start_Telecommunication))
                        {
                            sheetInit.GetRow(num).GetCell(61).SetCellValue(Convert.ToDateTime(item.IFC_Start_Telecommunication.ToString()));
                            sheetInit.GetRow(num).GetCell(61).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(62) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(62);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_End_Telecommunication))
                        {
                            sheetInit.GetRow(num).GetCell(62).SetCellValue(Convert.ToDateTime(item.IFC_End_Telecommunication.ToString()));
                            sheetInit.GetRow(num).GetCell(62).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(63) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(63);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Act_Telecommunication))
                        {
                            sheetInit.GetRow(num).GetCell(63).SetCellValue(Convert.ToDateTime(item.IFC_Act_Telecommunication.ToString()));
                            sheetInit.GetRow(num).GetCell(63).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(64) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(64);
                        }
                        if (item.Light_IFC_Telecommunication.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(64).SetCellValue(Convert.ToDouble(item.Light_IFC_Telecommunication.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(64).SetCellValue("");
                        }
                        #endregion


                        #region IFC计划仪表


                        // Instrument group, columns 65–68, the last of the four-column discipline
                        // groups.
                        if (sheetInit.GetRow(num).GetCell(65) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(65);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Start_Instrument))
                        {
                            sheetInit.GetRow(num).GetCell(65).SetCellValue(Convert.ToDateTime(item.IFC_Start_Instrument.ToString()));
                            sheetInit.GetRow(num).GetCell(65).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(66) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(66);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_End_Instrument))
                        {
                            sheetInit.GetRow(num).GetCell(66).SetCellValue(Convert.ToDateTime(item.IFC_End_Instrument.ToString()));
                            sheetInit.GetRow(num).GetCell(66).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(67) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(67);
                        }
                        if (!string.IsNullOrEmpty(item.IFC_Act_Instrument))
                        {
                            sheetInit.GetRow(num).GetCell(67).SetCellValue(Convert.ToDateTime(item.IFC_Act_Instrument.ToString()));
                            sheetInit.GetRow(num).GetCell(67).CellStyle = Titlestyle;

                        }
                        if (sheetInit.GetRow(num).GetCell(68) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(68);
                        }
                        if (item.Light_IFC_Instrument.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(68).SetCellValue(Convert.ToDouble(item.Light_IFC_Instrument.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(68).SetCellValue("");
                        }
                        #endregion
                        #region IFC完成情况
                        // After the discipline groups come three summary columns for IFC: planned
                        // date at 69, actual date at 70, and the numeric Act_Plan_IFC at 71, which
                        // is empty text when null.
                        if (sheetInit.GetRow(num).GetCell(69) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(69);
                        }
                        if (!string.IsNullOrEmpty(item.Date_Plan_IFC))
                        {
                            sheetInit.GetRow(num).GetCell(69).SetCellValue(Convert.ToDateTime(item.Date_Plan_IFC.ToString()));
                            sheetInit.GetRow(num).GetCell(69).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(70) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(70);
                        }
                        if (!string.IsNullOrEmpty(item.Date_Act_IFC))
                        {
                            sheetInit.GetRow(num).GetCell(70).SetCellValue(Convert.ToDateTime(item.Date_Act_IFC.ToString()));
                            sheetInit.GetRow(num).GetCell(70).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(71) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(71);
                        }
                        if (item.Act_Plan_IFC.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(71).SetCellValue(Convert.ToDouble(item.Act_Plan_IFC.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(71).SetCellValue("");
                        }
                        #endregion

                        #region 专业设备
                        // Columns 72–74 repeat the planned date, actual date and nullable number
                        // pattern for MC.
                        if (sheetInit.GetRow(num).GetCell(72) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(72);
                        }
                        if (!string.IsNullOrEmpty(item.Date_Plan_MC))
                        {
                            sheetInit.GetRow(num).GetCell(72).SetCellValue(Convert.ToDateTime(item.Date_Plan_MC.ToString()));
                            sheetInit.GetRow(num).GetCell(72).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(73) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(73);
                        }
                        if (!string.IsNullOrEmpty(item.Date_Act_MC))
                        {
                            sheetInit.GetRow(num).GetCell(73).SetCellValue(Convert.ToDateTime(item.Date_Act_MC.ToString()));
                            sheetInit.GetRow(num).GetCell(73).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(74) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(74);
                        }
                        if (item.Act_Plan_MC.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(74).SetCellValue(Convert.ToDouble(item.Act_Plan_MC.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(74).SetCellValue("");
                        }

                        #endregion

                        #region TECO
                        // Columns 75–76 hold the actual Teco execution date and its nullable
                        // duration.
                        if (sheetInit.GetRow(num).GetCell(75) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(75);
                        }
                        if (!string.IsNullOrEmpty(item.Date_Act_Teco_Execution))
                        {
                            sheetInit.GetRow(num).GetCell(75).SetCellValue(Convert.ToDateTime(item.Date_Act_Teco_Execution.ToString()));
                            sheetInit.GetRow(num).GetCell(75).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(76) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(76);
                        }
                        if (item.Duration_Act_Teco_Execution.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(76).SetCellValue(Convert.ToDouble(item.Duration_Act_Teco_Execution.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(76).SetCellValue("");
                        }

                        #endregion

                        #region 竣工文件
                        // Columns 77–78 hold the as-built date and its nullable duration.
                        if (sheetInit.GetRow(num).GetCell(77) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(77);
                        }
                        if (!string.IsNullOrEmpty(item.Date_As_Built))
                        {
                            sheetInit.GetRow(num).GetCell(77).SetCellValue(Convert.ToDateTime(item.Date_As_Built.ToString()));
                            sheetInit.GetRow(num).GetCell(77).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(78) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(78);
                        }
                        if (item.Duration_As_Built.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(78).SetCellValue(Convert.ToDouble(item.Duration_As_Built.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(78).SetCellValue("");
                        }

                        #endregion

                        #region FC
                        // FC breaks the date-then-duration pairing: the date is at 79, IsNeedFC at
                        // 80 and the duration at 81.
                        if (sheetInit.GetRow(num).GetCell(79) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(79);
                        }
                        if (!string.IsNullOrEmpty(item.Date_FC))
                        {
                            sheetInit.GetRow(num).GetCell(79).SetCellValue(Convert.ToDateTime(item.Date_FC.ToString()));
                            sheetInit.GetRow(num).GetCell(79).CellStyle = Titlestyle;
                        }

                        if (sheetInit.GetRow(num).GetCell(80) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(80);
                        }
                        // IsNeedFC is written as it stands, with no null or empty check, and the
                        // SetCellValue overload used follows its type in the model.
                        sheetInit.GetRow(num).GetCell(80).SetCellValue(item.IsNeedFC);
                        if (sheetInit.GetRow(num).GetCell(81) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(81);
                        }
                        if (item.Duration_FC.HasValue)
                        {
                            sheetInit.GetRow(num).GetCell(81).SetCellValue(Convert.ToDouble(item.Duration_FC.Value));
                        }
                        else
                        {
                            sheetInit.GetRow(num).GetCell(81).SetCellValue("");
                        }
                        #endregion


                        #region 挂起/取消日期
                        // Hold and cancel dates go in columns 82 and 83, with no duration columns
                        // beside them.
                        if (sheetInit.GetRow(num).GetCell(82) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(82);
                        }
                        if (!string.IsNullOrEmpty(item.Hold_Date))
                        {
                            sheetInit.GetRow(num).GetCell(82).SetCellValue(Convert.ToDateTime(item.Hold_Date.ToString()));
                            sheetInit.GetRow(num).GetCell(82).CellStyle = Titlestyle;
                        }
                        if (sheetInit.GetRow(num).GetCell(83) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(83);
                        }
                        if (!string.IsNullOrEmpty(item.Cancel_Date))
                        {
                            sheetInit.GetRow(num).GetCell(83).SetCellValue(Convert.ToDateTime(item.Cancel_Date.ToString()));
                            sheetInit.GetRow(num).GetCell(83).CellStyle = Titlestyle;
                        }
                        #endregion


                        #region 延误课题1
                        // Three delay blocks of three columns follow, each holding team, person
                        // and remark, at 84–86, 87–89 and 90–92. These text values are passed
                        // straight to SetCellValue.
                        if (sheetInit.GetRow(num).GetCell(84) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(84);
                        }
                        sheetInit.GetRow(num).GetCell(84).SetCellValue(item.Job_Delaybyteam1);
                        if (sheetInit.GetRow(num).GetCell(85) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(85);
                        }
                        sheetInit.GetRow(num).GetCell(85).SetCellValue(item.Job_Delaybypersonel1);
                        if (sheetInit.GetRow(num).GetCell(86) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(86);
                        }
                        sheetInit.GetRow(num).GetCell(86).SetCellValue(item.Job_Remark1);
                        #endregion

                        #region 延误课题2
                        // Second delay block, columns 87–89.
                        if (sheetInit.GetRow(num).GetCell(87) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(87);
                        }
                        sheetInit.GetRow(num).GetCell(87).SetCellValue(item.Job_Delaybyteam2);
                        if (sheetInit.GetRow(num).GetCell(88) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(88);
                        }
                        sheetInit.GetRow(num).GetCell(88).SetCellValue(item.Job_Delaybypersonel2);
                        if (sheetInit.GetRow(num).GetCell(89) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(89);
                        }
                        sheetInit.GetRow(num).GetCell(89).SetCellValue(item.Job_Remark2);
                        #endregion

                        #region 延误课题3
                        // Third delay block, columns 90–92, the last of the text columns.
                        if (sheetInit.GetRow(num).GetCell(90) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(90);
                        }
                        sheetInit.GetRow(num).GetCell(90).SetCellValue(item.Job_Delaybyteam3);
                        if (sheetInit.GetRow(num).GetCell(91) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(91);
                        }
                        sheetInit.GetRow(num).GetCell(91).SetCellValue(item.Job_Delaybypersonel3);
                        if (sheetInit.GetRow(num).GetCell(92) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(92);
                        }
                        sheetInit.GetRow(num).GetCell(92).SetCellValue(item.Job_Remark3);
                        #endregion

                        #region 当量数
                        // Column 93 is the last column written, and Equivalent_Qty goes in without
                        // conversion.
                        if (sheetInit.GetRow(num).GetCell(93) == null)
                        {
                            sheetInit.GetRow(num).CreateCell(93);
                        }
                        sheetInit.GetRow(num).GetCell(93).SetCellValue(item.Equivalent_Qty);
                        #endregion
               
                        // Advancing after all 94 columns moves the next job to the following sheet
                        // row.
                        num++;
                    }
                   
                    #endregion
                }

                // Marks the sheet so Excel recalculates its formulas when the file is opened. Any
                // template formulas that refer to the filled cells then show values for the new
                // rows rather than cached ones.
                sheetInit.ForceFormulaRecalculation = true;//自动公式计算
                string path = filePath;
                // File.OpenWrite creates out.xlsx in the new folder. The using block must close
                // the stream before the file's size is read for Content-Length below.
                using (FileStream temp = File.OpenWrite(path))
                {
                    // Serialises the whole in-memory workbook, including the template content and
                    // the filled rows, into the output file.
                    templateInit.Write(temp);
                }

                #endregion



                // The FileInfo is created after the write has finished, so Length reflects the
                // complete file.
                FileInfo fileInfo = new FileInfo(filePath);
                // Clears anything already buffered for the page, so only the headers and file
                // bytes set below are sent.
                Response.Clear();
                Response.Charset = "GB2312";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // 添加头信息，为"文件下载/另存为"对话框指定默认文件名
                Response.AddHeader("Content-Disposition", "attachment; filename=CTEM_Job_List_" +
                Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
                // 添加头信息，指定文件大小，让浏览器能够显示下载进度
                Response.AddHeader("Content-Length", fileInfo.Length.ToString());
                // 指定返回的是一个不能被客户端读取的流，必须被下载
                Response.ContentType = "application/ms-excel"; //Excel类型
                // 把文件流发送到客户端
                Response.WriteFile(fileInfo.FullName);
                // Response.End stops page processing once the file has been sent, so no page
                // markup is added to the download. In ASP.NET Web Forms it does this by raising a
                // ThreadAbortException.
                Response.End();

           
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// Asks the common service for the button names the current user holds under this page's
        /// fixed identifier. btnExport is unhidden only when 'Export' is among them; otherwise the
        /// button keeps the Hidden state set in the page markup.
        /// </summary>
        private void GetButtonPower()
        {
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "92EED539-03DD-49D9-9F63-88759E41F91E");
            // An empty list leaves every button untouched.
            if (buttonList.Count() > 0)
            {
                // List<string>.Contains compares with default string equality, so only the exact,
                // case-sensitive name 'Export' reveals the button.
                if (buttonList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                }

            }
        }
        #endregion

       
    }
}
