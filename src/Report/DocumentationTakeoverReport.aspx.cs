/*
 * Shows documentation takeover records from View_Report_DocumentationTakeoverReport in a paged,
 * filterable grid and exports the same records to an Excel template. The toolbar's job status and
 * job-number prefix narrow the SQL that BindGrid runs. Grid column filters go through
 * FilterDataRowItemImplement. Page, page-size and sort events first store their setting on Grid1
 * and then call BindGrid again. The export runs the toolbar filters again through LINQ, fills a
 * template workbook from its third row, saves it in a folder made for that request and streams it
 * as a download.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FineUIPro;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;

namespace FineUIPro.Web.Report
{
    /// <summary>
    /// Page class; the protected fields below are the controls the handlers read from and write to,
    /// and PageBase supplies CurrUser, the filter hook and the paging helpers used here.
    /// </summary>
    public class DocumentationTakeoverReport : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        /// <summary>
        /// The report grid; its PageIndex, PageSize, SortField, SortDirection and FilteredData are
        /// set by the event handlers and read again on every BindGrid call.
        /// </summary>
        protected Grid Grid1;
        protected Toolbar Toolbar1;
        /// <summary>
        /// Job status filter; the text of its selected item, not its value, is compared with
        /// ProjectControl_JobStatus in both the grid query and the export.
        /// </summary>
        protected DropDownList drpJobStatus;
        /// <summary>
        /// Job number prefix filter; its trimmed text is matched against the start of
        /// ProjectControl_JobNo.
        /// </summary>
        protected TextBox txtJobNo;
        protected Button btnSearch;
        protected ToolbarFill ToolbarFill1;
        /// <summary>
        /// Export button; GetButtonPower makes it visible only for users who hold the "Export"
        /// right.
        /// </summary>
        protected Button btnExport;
        protected DropDownList DropDowsnList1;
        protected DropDownList DropDownList1;
        protected DropDownList DropDownList9;
        protected DropDownList DropDownList10;
        protected DropDownList DropDownList11;
        protected DropDownList DropDownList12;
        protected DropDownList DropDownList2;
        protected DropDownList DropDownList13;
        protected DropDownList DropDownList14;
        protected DropDownList DropDownList15;
        protected DropDownList DropDownList16;
        protected DropDownList DropDownList3;
        protected DropDownList DropDownList4;
        protected DropDownList DropDownList17;
        protected DropDownList DropDownList18;
        protected DropDownList DropDownList7;
        protected DropDownList DropDownList8;
        protected DropDownList DropDownList20;
        protected DropDownList DropDownList24;
        protected DropDownList DropDownList25;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        /// <summary>
        /// Page size selector; each item's value must parse as an integer because the change
        /// handler converts it with Convert.ToInt32.
        /// </summary>
        protected DropDownList ddlPageSize;

        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on every request, before any BindGrid call, so the column filter callback
            // is in place for postbacks as well as the first load.
            this.FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Button rights are checked only on the first load; on a postback the button keeps
                // the Hidden state it already had.
                this.GetButtonPower();
                // Sets the selector to match the grid's current page size so the two agree before
                // the first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // 项目进度
                BLL.ConstService.InitConstValueDropDownList(this.drpJobStatus, "ProjectPlanner-JobStatus", true);
                // First bind runs after the status list is filled, so the job status filter starts
                // out with no status selected and no status condition is added.
                BindGrid();
            }
            else
            {
                // A postback whose event argument is "FilterChange" rebinds here. Other postbacks
                // are left to their own handlers, such as Grid1_FilterChange or btnSearch_Click.
                string reqEvent = GetRequestEventArgument();

                if (reqEvent == "FilterChange")
                {
                    BindGrid();
                }
            }
        }

        /// <summary>
        /// /数据绑定
        /// </summary>
        private void BindGrid()
        {
            // "WHERE 1=1" lets each optional filter add its own " AND ..." clause without checking
            // whether it is the first. Each fragment ends with a space, which the ORDER BY added
            // later relies on, because that clause has no space in front.
            string strSql = @"SELECT * FROM View_Report_DocumentationTakeoverReport WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A value of "null" or empty means no status is chosen, and then no status condition
            // is added.
            if (drpJobStatus.SelectedValue != "null" && !string.IsNullOrEmpty(drpJobStatus.SelectedValue))
            {
                strSql += " AND ProjectControl_JobStatus=@jobStatus ";
                // The parameter holds the item's display text, trimmed, so the view column has to
                // store that text, not the list value.
                listStr.Add(new SqlParameter("@jobStatus", drpJobStatus.SelectedItem.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                // Adding "%" turns this into a prefix match: input "P21" becomes "P21%", which
                // matches "P21005" but not "XP21". The text is passed as a parameter, not joined
                // into the SQL.
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }

            strSql += @"ORDER BY ProjectControl_JobNo DESC";

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);

            // Grid column filters are applied in memory after the SQL filters, on the rows the
            // query returned.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // RecordCount is the full filtered count, set before paging, so the pager sees every
            // matching row while only the current page is bound.
            Grid1.RecordCount = tb.Rows.Count;
            // Only the page chosen by Grid1's current page index and size is bound.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        #endregion

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Decides whether one cell value passes one grid column filter. For each of the 22 columns
        /// checked below, both sides are turned into strings. "equal" needs an exact,
        /// case-sensitive match, and "contain" needs the filter text to be a case-sensitive
        /// substring. Source "P21005" with filter "210" passes under "contain" but fails under
        /// "equal". Any other column or operator returns false.
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool isMatch = false;
            if (column == "ProjectControl_JobNo")
            {
                // Values are compared as text, so for a numeric column, filter "2" under "contain"
                // matches 12 or 20.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "ProjectControl_BUCode")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            // The page-count columns are compared as text as well, using the form ToString gives
            // the stored value.
            if (column == "IFC_HC_A1_Pages")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            // Date-like columns are compared as the stored text, not as dates, so an "equal"
            // filter must be written in the same form as the data.
            if (column == "IFC_Hard_Copy")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "IFC_PDF_in_X_Drive")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "IFC_Native_in_X_Drive")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "IFC_PDF_in_DCTM")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "BUILT_HC_A1_Pages")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "BUILT_Hard_Copy")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "BUILT_PDF_in_X_Drive")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "BUILT_Native_in_X_Drive")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "BUILT_PDF_in_DCTM")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "BUILT_Native_in_DCTM")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "Vendor_Hard_Copy")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "Vendor_PDF_in_X_Drive")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "Vendor_Native_in_X_Drive")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "Vendor_PDF_in_DCTM")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "Vendor_Native_in_DCTM")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "Construction_Hard_Copy")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "Construction_PDF_in_X_Drive")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            // To_Plant and To_CHA can be filtered in the grid, but the export writes no column for
            // them.
            if (column == "To_Plant")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            if (column == "To_CHA")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    isMatch = true;
                }
            }
            // Stays false unless one of the blocks above found a match.
            return isMatch;
        }
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored before BindGrid, which reads Grid1.PageIndex when it builds
            // the page.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is stored on the grid first so that BindGrid pages with it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on the grid before rebinding; the SQL itself
            // always orders by job number, descending.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;

            BindGrid();
        }
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Export flow: load the template into memory, fill the sheet, write it to a new
            // folder under File\Excel (the time and a unique suffix), then stream that file to the
            // browser.
            string rootPath = Server.MapPath("~/");
            // The template and the export folders all live under File\Excel in the site root.
            string oldPath = rootPath + @"File\Excel\";
            string oldFileUrl = oldPath + "Documentation_Status_Takeover.xlsx";
            // Each export gets its own folder, named from the time to the second plus a GUID in
            // "N" format (32 hex digits, no hyphens), so two exports in the same second don't
            // collide.
            string newFileUrl = rootPath + @"File\Excel\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + @"\";
            if (!System.IO.Directory.Exists(newFileUrl))
            {
                System.IO.Directory.CreateDirectory(newFileUrl);
            }
            // The folder is new, so out.xlsx doesn't exist in it yet when it is opened for
            // writing.
            string newFileName = newFileUrl + "out.xlsx";
            NPOI.XSSF.UserModel.XSSFWorkbook workbook;
            // The template is opened read-only and the workbook is built in memory; the stream is
            // closed once loading is done, and the template file is never written.
            using (System.IO.FileStream inputStreamForWorkbook = new System.IO.FileStream(oldFileUrl, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(inputStreamForWorkbook, false);
            }
            // The template must contain a sheet with this exact name; the rest of the method
            // writes into it.
            NPOI.XSSF.UserModel.XSSFSheet sheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("Documentation_Takeover_Report");
            // A 10-point font; it is set only on column 0 cells.
            var font = (NPOI.XSSF.UserModel.XSSFFont)workbook.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 10;
            //创建日期格式
            NPOI.SS.UserModel.IDataFormat datefmt = workbook.CreateDataFormat();
            //创建单元格格式
            NPOI.SS.UserModel.ICellStyle cellStyle = workbook.CreateCellStyle();
            // Shared style for every date cell written below; the format shows year, month and day
            // without leading zeros, separated by slashes.
            cellStyle.DataFormat = datefmt.GetFormat("yyyy/m/d");
            // The query is deferred. The Where clauses below are translated to SQL only at ToList.
            // Here the job number is a prefix match as in the grid (StartsWith becomes LIKE 'x%'),
            // and the status is compared with the selected item's display text.
            var dc = BLL.Funs.DB.View_Report_DocumentationTakeoverReport.Select(x => x);

            // Same status rule as BindGrid: "null" or empty means no filter, otherwise match on
            // the selected item's trimmed text.
            if (drpJobStatus.SelectedValue != "null" && !string.IsNullOrEmpty(drpJobStatus.SelectedValue))
            {
                dc = dc.Where(x => x.ProjectControl_JobStatus == drpJobStatus.SelectedItem.Text.Trim());
            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                dc = dc.Where(x => x.ProjectControl_JobNo.StartsWith(txtJobNo.Text.Trim()));
            }
            // Ordered by job number, descending, like the grid's SQL. Grid column filters and
            // paging are not applied, so the file holds every row that matches the toolbar
            // filters.
            List<Model.View_Report_DocumentationTakeoverReport> list = dc.OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            // With no rows the template is saved unchanged apart from the recalculation flag, and
            // is still downloaded.
            if (list.Count() > 0)
            {
                // Rows 0 and 1 (Excel rows 1 and 2) are left as the template has them; data starts
                // at index 2.
                int row = 2;
                foreach (var item in list)
                {
                    // Rows and cells that already exist in the template are reused so their
                    // formatting stays; missing ones are created first so the GetCell calls that
                    // follow never return null.
                    if (sheet.GetRow(row) == null)
                        sheet.CreateRow(row);
                    if (sheet.GetRow(row).GetCell(0) == null)
                        sheet.GetRow(row).CreateCell(0);
                    sheet.GetRow(row).GetCell(0).SetCellValue(item.ProjectControl_JobNo);
                    // SetFont changes the style object this cell already uses, rather than giving
                    // the cell a new style.
                    sheet.GetRow(row).GetCell(0).CellStyle.SetFont(font);
                    if (sheet.GetRow(row).GetCell(1) == null)
                        sheet.GetRow(row).CreateCell(1);
                    sheet.GetRow(row).GetCell(1).SetCellValue(item.ProjectControl_BUCode);
                    if (sheet.GetRow(row).GetCell(2) == null)
                        sheet.GetRow(row).CreateCell(2);
                    // A null page count leaves the cell as it was. Otherwise the value is written
                    // as a number so Excel can calculate with it.
                    if (item.IFC_HC_A1_Pages != null)
                    {
                        sheet.GetRow(row).GetCell(2).SetCellValue(Convert.ToDouble(item.IFC_HC_A1_Pages.Value));
                    }
                    if (sheet.GetRow(row).GetCell(3) == null)
                        sheet.GetRow(row).CreateCell(3);
                    // Date columns are stored as text. A null or empty value leaves the cell
                    // alone. Anything else is parsed with Convert.ToDateTime under the current
                    // culture, and text it cannot parse throws and stops the export.
                    if (!string.IsNullOrEmpty(item.IFC_Hard_Copy))
                    {
                        sheet.GetRow(row).GetCell(3).SetCellValue(Convert.ToDateTime(item.IFC_Hard_Copy));
                        // The date style replaces the cell's template style, but only for cells
                        // that received a value.
                        sheet.GetRow(row).GetCell(3).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(4) == null)
                        sheet.GetRow(row).CreateCell(4);
                    if (!string.IsNullOrEmpty(item.IFC_PDF_in_X_Drive))
                    {
                        sheet.GetRow(row).GetCell(4).SetCellValue(Convert.ToDateTime(item.IFC_PDF_in_X_Drive));
                        sheet.GetRow(row).GetCell(4).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(5) == null)
                        sheet.GetRow(row).CreateCell(5);
                    if (!string.IsNullOrEmpty(item.IFC_Native_in_X_Drive))
                    {
                        sheet.GetRow(row).GetCell(5).SetCellValue(Convert.ToDateTime(item.IFC_Native_in_X_Drive));
                        sheet.GetRow(row).GetCell(5).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(6) == null)
                        sheet.GetRow(row).CreateCell(6);
                    if (!string.IsNullOrEmpty(item.IFC_PDF_in_DCTM))
                    {
                        sheet.GetRow(row).GetCell(6).SetCellValue(Convert.ToDateTime(item.IFC_PDF_in_DCTM));
                        sheet.GetRow(row).GetCell(6).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(7) == null)
                        sheet.GetRow(row).CreateCell(7);
                    // Same numeric handling as column 2, applied to the BUILT page count.
                    if (item.BUILT_HC_A1_Pages != null)
                    {
                        sheet.GetRow(row).GetCell(7).SetCellValue(Convert.ToDouble(item.BUILT_HC_A1_Pages.Value));
                    }
                    if (sheet.GetRow(row).GetCell(8) == null)
                        sheet.GetRow(row).CreateCell(8);
                    if (!string.IsNullOrEmpty(item.BUILT_Hard_Copy))
                    {
                        sheet.GetRow(row).GetCell(8).SetCellValue(Convert.ToDateTime(item.BUILT_Hard_Copy));
                        sheet.GetRow(row).GetCell(8).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(9) == null)
                        sheet.GetRow(row).CreateCell(9);
                    if (!string.IsNullOrEmpty(item.BUILT_PDF_in_X_Drive))
                    {
                        sheet.GetRow(row).GetCell(9).SetCellValue(Convert.ToDateTime(item.BUILT_PDF_in_X_Drive));
                        sheet.GetRow(row).GetCell(9).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(10) == null)
                        sheet.GetRow(row).CreateCell(10);
                    if (!string.IsNullOrEmpty(item.BUILT_Native_in_X_Drive))
                    {
                        sheet.GetRow(row).GetCell(10).SetCellValue(Convert.ToDateTime(item.BUILT_Native_in_X_Drive));
                        sheet.GetRow(row).GetCell(10).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(11) == null)
                        sheet.GetRow(row).CreateCell(11);
                    if (!string.IsNullOrEmpty(item.BUILT_PDF_in_DCTM))
                    {
                        sheet.GetRow(row).GetCell(11).SetCellValue(Convert.ToDateTime(item.BUILT_PDF_in_DCTM));
                        sheet.GetRow(row).GetCell(11).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(12) == null)
                        sheet.GetRow(row).CreateCell(12);
                    if (!string.IsNullOrEmpty(item.BUILT_Native_in_DCTM))
                    {
                        sheet.GetRow(row).GetCell(12).SetCellValue(Convert.ToDateTime(item.BUILT_Native_in_DCTM));
                        sheet.GetRow(row).GetCell(12).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(13) == null)
                        sheet.GetRow(row).CreateCell(13);
                    if (!string.IsNullOrEmpty(item.Vendor_Hard_Copy))
                    {
                        sheet.GetRow(row).GetCell(13).SetCellValue(Convert.ToDateTime(item.Vendor_Hard_Copy));
                        sheet.GetRow(row).GetCell(13).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(14) == null)
                        sheet.GetRow(row).CreateCell(14);
                    if (!string.IsNullOrEmpty(item.Vendor_PDF_in_X_Drive))
                    {
                        sheet.GetRow(row).GetCell(14).SetCellValue(Convert.ToDateTime(item.Vendor_PDF_in_X_Drive));
                        sheet.GetRow(row).GetCell(14).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(15) == null)
                        sheet.GetRow(row).CreateCell(15);
                    if (!string.IsNullOrEmpty(item.Vendor_Native_in_X_Drive))
                    {
                        sheet.GetRow(row).GetCell(15).SetCellValue(Convert.ToDateTime(item.Vendor_Native_in_X_Drive));
                        sheet.GetRow(row).GetCell(15).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(16) == null)
                        sheet.GetRow(row).CreateCell(16);
                    if (!string.IsNullOrEmpty(item.Vendor_PDF_in_DCTM))
                    {
                        sheet.GetRow(row).GetCell(16).SetCellValue(Convert.ToDateTime(item.Vendor_PDF_in_DCTM));
                        sheet.GetRow(row).GetCell(16).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(17) == null)
                        sheet.GetRow(row).CreateCell(17);
                    if (!string.IsNullOrEmpty(item.Vendor_Native_in_DCTM))
                    {
                        sheet.GetRow(row).GetCell(17).SetCellValue(Convert.ToDateTime(item.Vendor_Native_in_DCTM));
                        sheet.GetRow(row).GetCell(17).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(18) == null)
                        sheet.GetRow(row).CreateCell(18);
                    // Columns 18 and 19 are the last ones written; the sheet layout runs from
                    // index 0 to 19.
                    if (!string.IsNullOrEmpty(item.Construction_Hard_Copy))
                    {
                        sheet.GetRow(row).GetCell(18).SetCellValue(Convert.ToDateTime(item.Construction_Hard_Copy));
                        sheet.GetRow(row).GetCell(18).CellStyle = cellStyle;
                    }
                    if (sheet.GetRow(row).GetCell(19) == null)
                        sheet.GetRow(row).CreateCell(19);
                    if (!string.IsNullOrEmpty(item.Construction_PDF_in_X_Drive))
                    {
                        sheet.GetRow(row).GetCell(19).SetCellValue(Convert.ToDateTime(item.Construction_PDF_in_X_Drive));
                        sheet.GetRow(row).GetCell(19).CellStyle = cellStyle;
                    }
                    row++;
                }
            }
            // Makes Excel recalculate any template formulas on open, so formulas that depend on
            // the new rows show current results.
            sheet.ForceFormulaRecalculation = true;

            // The workbook is written in full and the stream closed before FileInfo reads the size
            // for Content-Length.
            using (var fileWrite = System.IO.File.OpenWrite(newFileName))
            {
                workbook.Write(fileWrite);
            }
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(newFileName);
            // Clears anything already buffered so that only the file bytes are sent.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.UTF8Encoding.UTF8;
            // 添加头信息，为"文件下载/另存为"对话框指定默认文件名
            Response.AddHeader("Content-Disposition", "attachment; filename=P21_Document_Status_Takeover_" + Server.UrlEncode(DateTime.Now.ToString(@"yyyyMMddhhmmss") + ".xlsx"));
            // 添加头信息，指定文件大小，让浏览器能够显示下载进度
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            // 指定返回的是一个不能被客户端读取的流，必须被下载
            Response.ContentType = "application/ms-excel";
            // 把文件流发送到客户端
            Response.WriteFile(fileInfo.FullName);
            // Ends the response at once so no page markup follows the file bytes.
            Response.End();
        }
        /// <summary>
        /// Runs a text SQL command and returns the result as a DataTable, named when tableName is
        /// not empty. Parameters are added only when the array is not null; calling with no
        /// parameters passes an empty array, which adds nothing.
        /// </summary>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "", params SqlParameter[] parameters)
        {
            DataTable table = string.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
            // The connection string comes from BLL.Funs.ConnString. The using block disposes the
            // connection and the finally closes it, even if Open or Fill throws.
            using (SqlConnection connection = new SqlConnection(BLL.Funs.ConnString))
            {
                try
                {
                    connection.Open();
                    SqlCommand cmd = new SqlCommand(strSql, connection);
                    cmd.CommandType = CommandType.Text;
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // Fill loads every row into memory; a query error goes to the caller once the
                    // connection is closed.
                    da.Fill(table);
                }
                finally
                {
                    connection.Close();
                }
            }
            return table;
        }

        #region 权限按钮方法
        /// <summary>
        /// 权限按钮方法
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the button names granted to the current user under a fixed menu key. Only an
            // "Export" entry un-hides the export button, and nothing here hides it again.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "022EB0EA-C04E-4F6B-AFDB-A8FD69B73DBF");
            //导出按钮
            if (buttonList.Count() > 0 && buttonList.Contains("Export"))
            {
                this.btnExport.Hidden = false;
            }
        }
        #endregion

        #region 查询按钮
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Rebinds with the current toolbar values; the page index and size already on the grid
            // are left as they are.
            this.BindGrid();
        }
        #endregion
    }
}
