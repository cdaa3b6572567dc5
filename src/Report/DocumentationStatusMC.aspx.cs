/*
 * Lists rows from a database report view in a paged, filterable grid, and builds Excel workbooks
 * from templates in three layouts. BindGrid builds a parameterised SQL query from the job status,
 * job number and receive date toolbar fields. It then narrows the rows with the grid's column
 * filters and cuts out the current page; every paging, sorting, filter and search event ends in
 * BindGrid. btnExport_Click runs the same toolbar filters through LINQ and hands the rows to
 * Export on a separate thread, which reports progress and the result path through two session keys
 * that the static web methods read back. The two IFC exports fill their templates on the request
 * thread and send the finished file as the response body.
 */
using BLL;
using FineUIPro;
using Model;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Web.UI;

namespace FineUIPro.Web.Report
{
    public partial class DocumentationStatusMC : PageBase
    {
        #region 定义项
        /// <summary>
        /// 定义当前导出进度百分值，[0-100]，存在导出用户自己的会话里
        /// </summary>
        public int percent { get { return Convert.ToInt32(ExportSession["DocumentationStatusMC_percent"]); } set { ExportSession["DocumentationStatusMC_percent"] = value; } }
        /// <summary>
        /// 生成文件存放路径，存在导出用户自己的会话里
        /// </summary>
        public string url { get { return Convert.ToString(ExportSession["DocumentationStatusMC_url"]); } set { ExportSession["DocumentationStatusMC_url"] = value; } }
        /// <summary>
        /// The export thread still writes after the request has ended, so the session is taken
        /// once while the request runs and kept for it.
        /// </summary>
        private System.Web.SessionState.HttpSessionState exportSession;
        /// <summary>
        /// Returns the cached session, filling the cache from the page's Session on first use. That
        /// first use has to happen on the request thread. btnExport_Click assigns percent before it
        /// starts the export thread, so by the time Export writes progress, this field already
        /// holds the session object and the background thread never reaches the page's own Session
        /// lookup. Both percent and url go through this property.
        /// </summary>
        private System.Web.SessionState.HttpSessionState ExportSession { get { return exportSession ?? (exportSession = Session); } }
        /// <summary>
        /// 返回导出进度
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public static int getPercent()
        {
            // Reads the same key the percent property writes; if the two strings ever differ,
            // progress always reads 0. Convert.ToInt32 turns a missing key (null) into 0, so
            // polling before any export has run also gives 0.
            return Convert.ToInt32(HttpContext.Current.Session["DocumentationStatusMC_percent"]);
        }
        /// <summary>
        /// Returns the saved workbook's path relative to the application root, or an empty string
        /// until Export assigns it in this user's session.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string getUrl()
        {
            // btnExport_Click resets this key to an empty string at the start of each export, so a
            // path from an earlier run is not returned while a new export is still running. The
            // key string must match the one used by the url property.
            return Convert.ToString(HttpContext.Current.Session["DocumentationStatusMC_url"]);
        }
        #endregion


        /// <summary>
        /// Wires the column filter callback, then either sets up and binds the page on first load
        /// or rebinds for a filter-change postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on every request, postbacks included, so the column filter callback is in
            // place before any BindGrid call in this request passes the rows to GetFilteredTable.
            this.FilterDataRowItem = new FilterDataRowItemDelegate(this.FilterDataRowItemImplement);

            // On first load, permissions, the page size list and the job status list are set up
            // before the first bind, because BindGrid reads drpJobStatus and the grid's paging
            // settings.
            if (!IsPostBack)
            {
                GetButtonPower();
                // Keeps the page size drop-down in step with the PageSize the grid starts with;
                // ddlPageSize_SelectedIndexChanged later parses this value back into
                // Grid1.PageSize.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BLL.ConstService.InitConstValueDropDownList(this.drpJobStatus, "ProjectPlanner-JobStatus", true);
                // The first bind runs after the job status list is filled, so the status filter
                // sees the list's starting selection.
                this.BindGrid();
            }
            else
            {
                // A postback whose event argument is "FilterChange" rebinds here. Other postbacks
                // go to their own event handlers, each of which calls BindGrid itself.
                if (GetRequestEventArgument() == "FilterChange")
                {
                    BindGrid();
                }
            }
        }

        #region 绑定
        /// <summary>
        /// Queries the report view with the toolbar filters, applies the grid's column filters in
        /// memory, sets the total count and binds only the current page.
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets every optional filter below be appended as " AND ..." without
            // tracking whether it is the first condition.
            string sub = "SELECT * FROM View_Report_DocumentationStatusMC WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();

            // The job status filter applies only when the selection is neither empty nor the
            // literal text "null".
            if (this.drpJobStatus.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpJobStatus.SelectedValue))
            {
                // Joins the display text of all selected items, e.g. items "Open" and "Hold" give
                // "Open,Hold". CHARINDEX then keeps a row when its ProjectControl_JobStatus occurs
                // inside that string. This compares item text, while the exports compare item
                // values, so editing the list's text changes the grid result but not the export
                // result.
                string ProjectControl_JobStatus = String.Join(",", drpJobStatus.SelectedItemArray.Select(e => e.Text));
                sub += " AND CHARINDEX(ProjectControl_JobStatus,@jobStatus)>0";
                listStr.Add(new SqlParameter("@jobStatus", ProjectControl_JobStatus));
            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // Prefix match: entering "P22" binds @JobNO to "P22%", so job numbers starting
                // with P22 are kept. The text goes in as a parameter rather than being joined into
                // the SQL, but % or _ typed by the user still act as LIKE wildcards.
                sub += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtJobReveiveDate.Text.Trim()))
            {
                // Keeps rows received on or after the picked date. Convert.ToDateTime parses the
                // text with the server's current culture and throws FormatException on text it
                // cannot read, which fails the whole postback.
                sub += " AND PM_MA_JobReveive>=@JobReveiveDate ";
                listStr.Add(new SqlParameter("@JobReveiveDate", Convert.ToDateTime(this.txtJobReveiveDate.Text.Trim())));
            }

            // Fixed order: highest job number first, then Phase within a job. The filter and
            // paging steps receive the rows in this order.
            sub += " ORDER BY ProjectControl_JobNo DESC,Phase";

            // The parameter list grows with the filters above, from none to three entries, and
            // always matches the placeholders that were appended.
            SqlParameter[] parameter = listStr.ToArray();
            var table = SQLHelper.GetDataTableRunText(sub, parameter);
            // Column filters from the grid header are applied to the full SQL result in memory,
            // after the toolbar filters.
            var newtable = this.GetFilteredTable(Grid1.FilteredData, table);
            // RecordCount comes from the filtered total before paging, so the pager counts every
            // matching row, not just one page. E.g. 230 filtered rows with PageSize 20 gives
            // RecordCount 230, 12 pages, and the paging step keeps 20 of them.
            Grid1.RecordCount = newtable.Rows.Count;
            // Grid1 is passed with its current PageIndex, PageSize and sort settings, which is why
            // every handler stores those on the grid before it calls BindGrid.
            var newtable1 = this.GetPagedDataTable(Grid1, newtable);
            Grid1.DataSource = newtable1;
            Grid1.DataBind();
        }
        #endregion

        #region FilterChange
        /// <summary>
        /// Server-side filter change event; like the "FilterChange" branch in Page_Load, it simply
        /// rebinds.
        /// </summary>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 过滤
        /// <summary>
        /// Column filter callback that returns true when a cell value passes the filter for one of
        /// the listed columns. Each column uses the same two tests. Operator "equal" needs the two
        /// ToString results to match exactly (ordinal, case-sensitive). Operator "contain" needs
        /// the filter text to occur inside the cell text, also case-sensitive. Columns not listed
        /// and any other operator give false. E.g. column "Phase", operator "contain", cell
        /// "IFC-2", filter "IFC" gives true; filter "ifc" gives false.
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Starts false, so only a matching branch below can let the row pass.
            bool isFilter = false;
            // Each column name equals at most one of the checks that follow, so isFilter is set by
            // at most one block.
            if (column == "ProjectControl_JobNo")
            {
                // Both sides are compared as strings, so a date or number cell is matched on its
                // ToString text, not on its value.
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                // The "equal" test comes first; when it fails, "contain" is tried only if that is
                // the operator actually sent.
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests as the job number block, for the project manager column.
            if (column == "ProjectControl_ProjectManager")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests for the lead-by name column.
            if (column == "ProjectControl_LeadByName")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests for the BU code column.
            if (column == "ProjectControl_BUCode")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests for ProjectControl_MS_MC; the name here must equal the grid's column
            // field name exactly.
            if (column == "ProjectControl_MS_MC")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests for job status; this runs after BindGrid's CHARINDEX filter, so it
            // can only narrow the rows further.
            if (column == "ProjectControl_JobStatus")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests for job type.
            if (column == "ProjectControl_JobType")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests for the TDC manager column.
            if (column == "ProjectControl_TDCManager")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Phase uses the same tests; the example in the method summary traces this column.
            if (column == "Phase")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // From here on the discipline columns follow, each with the same two tests applied to
            // the column's text.
            if (column == "Process")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Names are compared exactly as written, including spellings such as Plumbling,
            // Architectral and MasterpLanning. If a grid column is renamed, it drops out of this
            // list and every filtered row for it returns false.
            if (column == "Plumbling")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            if (column == "Equipment")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests for the Piping column.
            if (column == "Piping")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            if (column == "SHE")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests for the Electrical column.
            if (column == "Electrical")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            if (column == "Communication")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests for the Instrument column.
            if (column == "Instrument")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            if (column == "Civil")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests for Architectral, spelled as the grid names it.
            if (column == "Architectral")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            if (column == "HVAC")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Same two tests for MasterpLanning, with its mixed capitals kept as the grid names
            // it.
            if (column == "MasterpLanning")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // ALLS is the last column checked; its result falls through to the single return
            // below.
            if (column == "ALLS")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == filtered)
                {
                    isFilter = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    isFilter = true;
                }
            }
            // Holds false unless one of the blocks above matched.
            return isFilter;
        }
        #endregion

        #region 页索引改变事件
        /// <summary>
        /// 页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Handler for drop-down changes wired in markup. It only rebinds, so the new selection
            // takes effect through BindGrid's reads of the controls.
            BindGrid();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // BindGrid passes Grid1 to the paging step, so the new index has to be on the grid
            // before the rebind, or the old page would be returned.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        #endregion

        #region ddlPageSize的SelectedIndexChanged事件
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Parses the selected value as the page size, e.g. "50" gives 50 rows per page; a
            // value that is not a number throws FormatException. PageIndex is kept as it is.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 排序
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on the grid, which goes to the paging step with
            // them. The SQL in BindGrid keeps its own fixed ORDER BY.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 导出
        /// <summary>
        /// Starts a background export of the rows that match the toolbar filters, then triggers the
        /// client progress display. The result is reported only through the session keys, not in
        /// this response.
        /// </summary>
        protected void btnExport_Click(object sender, System.EventArgs e)
        {
            // Resets progress in the user's session. This first use of ExportSession also caches
            // the session while the request is running, which the export thread depends on when it
            // writes percent and url.
            percent = 0;
            // Clears any earlier export's path so that a poller does not take it as the result of
            // this run.
            url = "";
            // Applies the same three toolbar filters as BindGrid, written as a LINQ query against
            // the view; nothing runs against the database until ToList.
            var listWork = from x in Funs.DB.View_Report_DocumentationStatusMC
                           select x;
            if (this.drpJobStatus.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpJobStatus.SelectedValue))
            {
                // Keeps rows whose job status equals one of the selected values. This is a
                // whole-value match against SelectedValueArray, not the CHARINDEX test on item
                // text used in BindGrid.
                listWork = listWork.Where(x => drpJobStatus.SelectedValueArray.Contains(x.ProjectControl_JobStatus));
            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // StartsWith on the trimmed job number keeps the same prefix rule as BindGrid's
                // LIKE, e.g. "P22" keeps every job number beginning with P22.
                listWork = listWork.Where(x => x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtJobReveiveDate.Text.Trim()))
            {
                // The same on-or-after date test as the grid. Convert.ToDateTime throws
                // FormatException for unreadable text, here on the request thread, before any
                // thread starts.
                listWork = listWork.Where(x => x.PM_MA_JobReveive >= Convert.ToDateTime(this.txtJobReveiveDate.Text.Trim()));
            }
            // ToList runs the query here on the request thread, while the control values and the
            // data context are at hand; the thread receives only the finished list. The order
            // matches the grid: job number descending, then Phase.
            var list = listWork.OrderByDescending(x => x.ProjectControl_JobNo).ThenBy(x=>x.Phase).ToList();

            // Export runs on its own thread so this postback returns at once. Progress and the
            // result path reach the browser only through the session keys that getPercent and
            // getUrl read.
            Thread t = new Thread(delegate ()
            {
                try
                {
                    // On success, Export writes percent = 100 before it assigns url, so the two
                    // keys change in that order.
                    Export(list);
                }
                catch (Exception)
                {
                    // The export ends without a file: url stays empty, so none is offered.
                    percent = 100;
                }
            });
            // The thread is not joined or kept; nothing in this class waits for it or checks it
            // after starting.
            t.Start();

            // Calls the client function showProcessBar once this postback response is processed;
            // the export thread may still be running at that point.
            PageContext.RegisterStartupScript("showProcessBar()");            
        }

        /// <summary>
        /// 导出文件方法
        /// </summary>
        /// <param name="list">查询到的数据集合</param>
        private void Export(List<Model.View_Report_DocumentationStatusMC> list)
        {
            // Templates and generated files both live under File\Excel in the application root.
            // Each export writes into a new folder named from the time and a unique suffix.
            // This runs on the export thread, so the root comes from HttpRuntime, not the request.
            var TemplateFilePath = HttpRuntime.AppDomainAppPath + "File\\Excel\\";
            // The template supplies the headers and layout. It is opened for reading only, and
            // every change goes into a new file.
            string templateFileUrl = TemplateFilePath + "Documentation_Status_MC.xlsx";
            //新的导出路径
            string fileName = TemplateFilePath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + @"\";
            //如果文件夹不存在，则创建文件夹
            if (!Directory.Exists(fileName))
            {
                // Guid format "N" gives 32 hex digits without dashes, so two exports in the same
                // second still get different folders, and in practice the Exists check is false
                // and the folder is created.
                Directory.CreateDirectory(fileName);
            }
            // The file name stamp uses "hh", a 12-hour hour, so 14:05:09 becomes ...020509; the
            // folder name above uses the 24-hour "HH".
            string newUrl = fileName + "P22_Document_Status_MC_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx";
            // Loads the template into memory; all edits below change only this workbook object
            // until it is written to newUrl.
            XSSFWorkbook workbook = new XSSFWorkbook(new FileStream(templateFileUrl, FileMode.Open, FileAccess.Read), false);
            // The sheet is looked up by its exact name. If the template has no such sheet,
            // GetSheet gives null and the first use of sheet throws, which ends the export through
            // the thread's catch without a file.
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("Documentation_Status_Report");
            // A single 9-point font is shared by all three styles created below.
            XSSFFont font = (XSSFFont)workbook.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 9;
            // style: thin borders on all four sides, centred both ways; used for the text columns
            // 0-3 and 5-7.
            ICellStyle style = workbook.CreateCellStyle();
            style.BorderBottom = BorderStyle.Thin;
            style.BorderLeft = BorderStyle.Thin;
            style.BorderRight = BorderStyle.Thin;
            style.BorderTop = BorderStyle.Thin;
            style.Alignment = HorizontalAlignment.Center;
            style.VerticalAlignment = VerticalAlignment.Center;
            style.SetFont(font);
            // style2: thin borders, left aligned, no vertical alignment set; used only for the
            // Phase column, 8.
            ICellStyle style2 = workbook.CreateCellStyle();
            style2.BorderBottom = BorderStyle.Thin;
            style2.BorderLeft = BorderStyle.Thin;
            style2.BorderRight = BorderStyle.Thin;
            style2.BorderTop = BorderStyle.Thin;
            style2.Alignment = HorizontalAlignment.Left;
            style2.SetFont(font);
            IDataFormat dataformat = workbook.CreateDataFormat();

            // style3 is style plus a date number format. SetCellValue(DateTime) stores a date as a
            // number, so without this format the date cells would show a plain serial number.
            ICellStyle style3 = workbook.CreateCellStyle();
            style3.BorderBottom = BorderStyle.Thin;
            style3.BorderLeft = BorderStyle.Thin;
            style3.BorderRight = BorderStyle.Thin;
            style3.BorderTop = BorderStyle.Thin;
            style3.Alignment = HorizontalAlignment.Center;
            style3.VerticalAlignment = VerticalAlignment.Center;
            style3.SetFont(font);
            // yyyy/m/d shows the month and day without leading zeros.
            style3.DataFormat = dataformat.GetFormat("yyyy/m/d");

            // An empty list skips the loop, which also keeps totalCount from being 0 in the
            // progress division; the bare template is still written and its path published.
            if (list.Count > 0)
            {
                int totalCount = list.Count;//获取条数，用于进度条进度值计算
                // Data starts at row index 2, the third row, leaving rows 0 and 1 for the template
                // headers. count also drives progress: count - 2 is the number of rows already
                // written before the current one.
                int count = 2;
                foreach (Model.View_Report_DocumentationStatusMC point in list)
                {
                    // Rows and cells are fetched or created, so an existing template row keeps its
                    // other cells and its height while the values and styles in columns 0-21 are
                    // replaced.
                    if (sheet.GetRow(count) == null)
                    {
                        sheet.CreateRow(count);
                    }
                    if (sheet.GetRow(count).GetCell(0) == null)
                    {
                        sheet.GetRow(count).CreateCell(0);
                    }
                    // Column 0 takes the job number; columns 1-3 and 5-7 follow with the other
                    // text fields, in the same order as in the grid.
                    sheet.GetRow(count).GetCell(0).SetCellValue(point.ProjectControl_JobNo);
                    sheet.GetRow(count).GetCell(0).CellStyle.SetFont(font);
                    // Assigning the shared style object replaces whatever style the template cell
                    // had.
                    sheet.GetRow(count).GetCell(0).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(1) == null)
                    {
                        sheet.GetRow(count).CreateCell(1);
                    }
                    sheet.GetRow(count).GetCell(1).SetCellValue(point.ProjectControl_ProjectManager);
                    sheet.GetRow(count).GetCell(1).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(2) == null)
                    {
                        sheet.GetRow(count).CreateCell(2);
                    }
                    sheet.GetRow(count).GetCell(2).SetCellValue(point.ProjectControl_LeadByName);
                    sheet.GetRow(count).GetCell(2).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(3) == null)
                    {
                        sheet.GetRow(count).CreateCell(3);
                    }
                    sheet.GetRow(count).GetCell(3).SetCellValue(point.ProjectControl_BUCode);
                    sheet.GetRow(count).GetCell(3).CellStyle = style;

                    if (sheet.GetRow(count).GetCell(4) == null)
                    {
                        sheet.GetRow(count).CreateCell(4);
                    }
                    // Date columns arrive from the view as text. Null or empty text leaves the
                    // cell without a value but still styled. Other text is parsed by
                    // Convert.ToDateTime, and text it cannot parse throws FormatException, which
                    // ends the export through the thread's catch with no file.
                    if (!string.IsNullOrEmpty(point.MC))
                    {
                        sheet.GetRow(count).GetCell(4).SetCellValue(Convert.ToDateTime(point.MC));
                    }
                    // style3 is set even when the value was skipped, so empty date cells keep the
                    // borders of their row.
                    sheet.GetRow(count).GetCell(4).CellStyle = style3;

                    if (sheet.GetRow(count).GetCell(5) == null)
                    {
                        sheet.GetRow(count).CreateCell(5);
                    }
                    sheet.GetRow(count).GetCell(5).SetCellValue(point.ProjectControl_JobStatus);
                    sheet.GetRow(count).GetCell(5).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(6) == null)
                    {
                        sheet.GetRow(count).CreateCell(6);
                    }
                    sheet.GetRow(count).GetCell(6).SetCellValue(point.ProjectControl_JobType);
                    sheet.GetRow(count).GetCell(6).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(7) == null)
                    {
                        sheet.GetRow(count).CreateCell(7);
                    }
                    sheet.GetRow(count).GetCell(7).SetCellValue(point.ProjectControl_TDCManager);
                    sheet.GetRow(count).GetCell(7).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(8) == null)
                    {
                        sheet.GetRow(count).CreateCell(8);
                    }
                    // Phase is the only left-aligned column, using style2.
                    sheet.GetRow(count).GetCell(8).SetCellValue(point.Phase);
                    sheet.GetRow(count).GetCell(8).CellStyle = style2;

                    if (sheet.GetRow(count).GetCell(9) == null)
                    {
                        sheet.GetRow(count).CreateCell(9);
                    }
                    // Columns 9 to 21 repeat the date pattern for the discipline columns in this
                    // order: Process, Plumbling, Equipment, Piping, HSE, Electrical,
                    // Communication, Instrument, Civil, Architectral, HVAC, MasterpLanning, ALLS.
                    if (!string.IsNullOrEmpty(point.Process))
                    {
                        sheet.GetRow(count).GetCell(9).SetCellValue(Convert.ToDateTime(point.Process));
                    }
                    sheet.GetRow(count).GetCell(9).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(10) == null)
                    {
                        sheet.GetRow(count).CreateCell(10);
                    }
                    if (!string.IsNullOrEmpty(point.Plumbling))
                    {
                        sheet.GetRow(count).GetCell(10).SetCellValue(Convert.ToDateTime(point.Plumbling));
                    }
                    sheet.GetRow(count).GetCell(10).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(11) == null)
                    {
                        sheet.GetRow(count).CreateCell(11);
                    }
                    if (!string.IsNullOrEmpty(point.Equipment))
                    {
                        sheet.GetRow(count).GetCell(11).SetCellValue(Convert.ToDateTime(point.Equipment));
                    }
                    sheet.GetRow(count).GetCell(11).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(12) == null)
                    {
                        sheet.GetRow(count).CreateCell(12);
                    }
                    if (!string.IsNullOrEmpty(point.Piping))
                    {
                        sheet.GetRow(count).GetCell(12).SetCellValue(Convert.ToDateTime(point.Piping));
                    }
                    sheet.GetRow(count).GetCell(12).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(13) == null)
                    {
                        sheet.GetRow(count).CreateCell(13);
                    }
                    // Column 13 is filled from the HSE property.
                    if (!string.IsNullOrEmpty(point.HSE))
                    {
                        sheet.GetRow(count).GetCell(13).SetCellValue(Convert.ToDateTime(point.HSE));
                    }

                    sheet.GetRow(count).GetCell(13).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(14) == null)
                    {
                        sheet.GetRow(count).CreateCell(14);
                    }
                    if (!string.IsNullOrEmpty(point.Electrical))
                    {
                        sheet.GetRow(count).GetCell(14).SetCellValue(Convert.ToDateTime(point.Electrical));
                    }
                    sheet.GetRow(count).GetCell(14).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(15) == null)
                    {
                        sheet.GetRow(count).CreateCell(15);
                    }
                    if (!string.IsNullOrEmpty(point.Communication))
                    {
                        sheet.GetRow(count).GetCell(15).SetCellValue(Convert.ToDateTime(point.Communication));
                    }
                    sheet.GetRow(count).GetCell(15).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(16) == null)
                    {
                        sheet.GetRow(count).CreateCell(16);
                    }
                    if (!string.IsNullOrEmpty(point.Instrument))
                    {
                        sheet.GetRow(count).GetCell(16).SetCellValue(Convert.ToDateTime(point.Instrument));
                    }
                    sheet.GetRow(count).GetCell(16).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(17) == null)
                    {
                        sheet.GetRow(count).CreateCell(17);
                    }
                    if (!string.IsNullOrEmpty(point.Civil))
                    {
                        sheet.GetRow(count).GetCell(17).SetCellValue(Convert.ToDateTime(point.Civil));
                    }
                    sheet.GetRow(count).GetCell(17).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(18) == null)
                    {
                        sheet.GetRow(count).CreateCell(18);
                    }
                    if (!string.IsNullOrEmpty(point.Architectral))
                    {
                        sheet.GetRow(count).GetCell(18).SetCellValue(Convert.ToDateTime(point.Architectral));
                    }
                    sheet.GetRow(count).GetCell(18).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(19) == null)
                    {
                        sheet.GetRow(count).CreateCell(19);
                    }
                    if (!string.IsNullOrEmpty(point.HVAC))
                    {
                        sheet.GetRow(count).GetCell(19).SetCellValue(Convert.ToDateTime(point.HVAC));
                    }
                    sheet.GetRow(count).GetCell(19).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(20) == null)
                    {
                        sheet.GetRow(count).CreateCell(20);
                    }
                    if (!string.IsNullOrEmpty(point.MasterpLanning))
                    {
                        sheet.GetRow(count).GetCell(20).SetCellValue(Convert.ToDateTime(point.MasterpLanning));
                    }
                    sheet.GetRow(count).GetCell(20).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(21) == null)
                    {
                        sheet.GetRow(count).CreateCell(21);
                    }
                    // ALLS fills column 21, the last column of this layout.
                    if (!string.IsNullOrEmpty(point.ALLS))
                    {
                        sheet.GetRow(count).GetCell(21).SetCellValue(Convert.ToDateTime(point.ALLS));
                    }
                    sheet.GetRow(count).GetCell(21).CellStyle = style3;

                    //进度条，用于记录导出进度
                    if (((95 * (count - 2)) / totalCount) > percent)
                    {
                        // Progress is updated only when 95 percent of the rows already done
                        // exceeds the stored value; the stored figure is then the full 100-based
                        // one. With 200 rows, after 10 are done (count 12), 95*10/200 = 4 > 0, so
                        // percent becomes 1000/200 = 5. The next update waits until 13 are done,
                        // giving 6. In the loop it stays below 100, because count - 2 is at most
                        // totalCount - 1.
                        percent = (100 * (count - 2)) / totalCount;
                    }
                    // Moves to the next sheet row; rows are written one after another with no
                    // gaps.
                    count++;
                }
            }

            #region 其他信息填充
            // Makes Excel recalculate every formula when the file is opened, so template formulas
            // that refer to the filled rows show current results.
            sheet.ForceFormulaRecalculation = true;

            // File.OpenWrite creates newUrl inside the folder that was just created. The using
            // block closes the stream before progress reaches 100 and the path is published.
            using (FileStream fs = File.OpenWrite(newUrl))
            {
                workbook.Write(fs);
            }

            // 100 is set only after the file has been fully written and closed.
            percent = 100;
            // Removing the site root leaves a site-relative path such as
            // File\Excel\<stamp>\P22_Document_Status_MC_<stamp>.xlsx, with backslashes as the file
            // system gives them.
            url = newUrl.Replace(HttpRuntime.AppDomainAppPath, "");
            #endregion

        }
        /// <summary>
        /// Builds the IFC KPI workbook on the request thread and sends it in this response. Unlike
        /// btnExport_Click, it reports no progress and leaves percent and url untouched. It reads
        /// the _OUT view, which carries the same columns 0-21 plus KPI and schedule fields, and
        /// writes those extra fields to columns 22-44.
        /// </summary>
        protected void btnExportIFC_KPI_Click(object sender, EventArgs e)
        {
            // Server.MapPath("~/") gives the application root here because this code runs inside
            // the request; Export reaches the same folder through HttpRuntime.
            var TemplateFilePath = Server.MapPath("~/") + "File\\Excel\\";
            string templateFileUrl = TemplateFilePath + "Documentation_Status_MC_IFC_KPI.xlsx";
            //新的导出路径
            string fileName = TemplateFilePath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + @"\";
            //如果文件夹不存在，则创建文件夹
            if (!Directory.Exists(fileName))
            {
                Directory.CreateDirectory(fileName);
            }
            // Every run writes the fixed name out.xlsx inside its own new folder; the name the
            // user sees comes from the Content-Disposition header below.
            string fileUrl = fileName + "out" + ".xlsx";
            // The KPI template is opened for reading and loaded into memory, as in Export.
            XSSFWorkbook workbook = new XSSFWorkbook(new FileStream(templateFileUrl, FileMode.Open, FileAccess.Read), false);
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("Documentation_Status_Report");
            XSSFFont font = (XSSFFont)workbook.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 9;
            ICellStyle style = workbook.CreateCellStyle();
            style.BorderBottom = BorderStyle.Thin;
            style.BorderLeft = BorderStyle.Thin;
            style.BorderRight = BorderStyle.Thin;
            style.BorderTop = BorderStyle.Thin;
            style.Alignment = HorizontalAlignment.Center;
            style.VerticalAlignment = VerticalAlignment.Center;
            style.SetFont(font);
            ICellStyle style2 = workbook.CreateCellStyle();
            style2.BorderBottom = BorderStyle.Thin;
            style2.BorderLeft = BorderStyle.Thin;
            style2.BorderRight = BorderStyle.Thin;
            style2.BorderTop = BorderStyle.Thin;
            style2.Alignment = HorizontalAlignment.Left;
            style2.SetFont(font);
            IDataFormat dataformat = workbook.CreateDataFormat();

            ICellStyle style3 = workbook.CreateCellStyle();
            style3.BorderBottom = BorderStyle.Thin;
            style3.BorderLeft = BorderStyle.Thin;
            style3.BorderRight = BorderStyle.Thin;
            style3.BorderTop = BorderStyle.Thin;
            style3.Alignment = HorizontalAlignment.Center;
            style3.VerticalAlignment = VerticalAlignment.Center;
            style3.SetFont(font);
            style3.DataFormat = dataformat.GetFormat("yyyy/m/d");

            // The same filters and order as btnExport_Click, run against the _OUT view. The query
            // executes at ToList below, after the workbook and styles are ready.
            var listWork = from x in Funs.DB.View_Report_DocumentationStatusMC_OUT
                           select x;
            if (this.drpJobStatus.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpJobStatus.SelectedValue))
            {
                listWork = listWork.Where(x => drpJobStatus.SelectedValueArray.Contains(x.ProjectControl_JobStatus));
            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                listWork = listWork.Where(x => x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtJobReveiveDate.Text.Trim()))
            {
                listWork = listWork.Where(x => x.PM_MA_JobReveive >= Convert.ToDateTime(this.txtJobReveiveDate.Text.Trim()));
            }
            var list = listWork.OrderByDescending(x => x.ProjectControl_JobNo).ThenBy(x => x.Phase).ToList();
            // With no matching rows the loop is skipped, and the template is still written and
            // sent with its headers only.
            if (list.Count > 0)
            {
                // Data starts at row index 2, as in Export, below two template header rows.
                int count = 2;
                foreach (Model.View_Report_DocumentationStatusMC_OUT point in list)
                {
                    if (sheet.GetRow(count) == null)
                    {
                        sheet.CreateRow(count);
                    }
                    if (sheet.GetRow(count).GetCell(0) == null)
                    {
                        sheet.GetRow(count).CreateCell(0);
                    }
                    sheet.GetRow(count).GetCell(0).SetCellValue(point.ProjectControl_JobNo);
                    sheet.GetRow(count).GetCell(0).CellStyle.SetFont(font);
                    sheet.GetRow(count).GetCell(0).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(1) == null)
                    {
                        sheet.GetRow(count).CreateCell(1);
                    }
                    sheet.GetRow(count).GetCell(1).SetCellValue(point.ProjectControl_ProjectManager);
                    sheet.GetRow(count).GetCell(1).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(2) == null)
                    {
                        sheet.GetRow(count).CreateCell(2);
                    }
                    sheet.GetRow(count).GetCell(2).SetCellValue(point.ProjectControl_LeadByName);
                    sheet.GetRow(count).GetCell(2).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(3) == null)
                    {
                        sheet.GetRow(count).CreateCell(3);
                    }
                    sheet.GetRow(count).GetCell(3).SetCellValue(point.ProjectControl_BUCode);
                    sheet.GetRow(count).GetCell(3).CellStyle = style;

                    if (sheet.GetRow(count).GetCell(4) == null)
                    {
                        sheet.GetRow(count).CreateCell(4);
                    }
                    if (!string.IsNullOrEmpty(point.MC))
                    {
                        sheet.GetRow(count).GetCell(4).SetCellValue(Convert.ToDateTime(point.MC));
                    }
                    sheet.GetRow(count).GetCell(4).CellStyle = style3;

                    if (sheet.GetRow(count).GetCell(5) == null)
                    {
                        sheet.GetRow(count).CreateCell(5);
                    }
                    sheet.GetRow(count).GetCell(5).SetCellValue(point.ProjectControl_JobStatus);
                    sheet.GetRow(count).GetCell(5).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(6) == null)
                    {
                        sheet.GetRow(count).CreateCell(6);
                    }
                    sheet.GetRow(count).GetCell(6).SetCellValue(point.ProjectControl_JobType);
                    sheet.GetRow(count).GetCell(6).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(7) == null)
                    {
                        sheet.GetRow(count).CreateCell(7);
                    }
                    sheet.GetRow(count).GetCell(7).SetCellValue(point.ProjectControl_TDCManager);
                    sheet.GetRow(count).GetCell(7).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(8) == null)
                    {
                        sheet.GetRow(count).CreateCell(8);
                    }
                    sheet.GetRow(count).GetCell(8).SetCellValue(point.Phase);
                    sheet.GetRow(count).GetCell(8).CellStyle = style2;

                    if (sheet.GetRow(count).GetCell(9) == null)
                    {
                        sheet.GetRow(count).CreateCell(9);
                    }
                    if (!string.IsNullOrEmpty(point.Process))
                    {
                        sheet.GetRow(count).GetCell(9).SetCellValue(Convert.ToDateTime(point.Process));
                    }
                    sheet.GetRow(count).GetCell(9).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(10) == null)
                    {
                        sheet.GetRow(count).CreateCell(10);
                    }
                    if (!string.IsNullOrEmpty(point.Plumbling))
                    {
                        sheet.GetRow(count).GetCell(10).SetCellValue(Convert.ToDateTime(point.Plumbling));
                    }
                    sheet.GetRow(count).GetCell(10).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(11) == null)
                    {
                        sheet.GetRow(count).CreateCell(11);
                    }
                    if (!string.IsNullOrEmpty(point.Equipment))
                    {
                        sheet.GetRow(count).GetCell(11).SetCellValue(Convert.ToDateTime(point.Equipment));
                    }
                    sheet.GetRow(count).GetCell(11).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(12) == null)
                    {
                        sheet.GetRow(count).CreateCell(12);
                    }
                    if (!string.IsNullOrEmpty(point.Piping))
                    {
                        sheet.GetRow(count).GetCell(12).SetCellValue(Convert.ToDateTime(point.Piping));
                    }
                    sheet.GetRow(count).GetCell(12).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(13) == null)
                    {
                        sheet.GetRow(count).CreateCell(13);
                    }
                    if (!string.IsNullOrEmpty(point.HSE))
                    {
                        sheet.GetRow(count).GetCell(13).SetCellValue(Convert.ToDateTime(point.HSE));
                    }

                    sheet.GetRow(count).GetCell(13).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(14) == null)
                    {
                        sheet.GetRow(count).CreateCell(14);
                    }
                    if (!string.IsNullOrEmpty(point.Electrical))
                    {
                        sheet.GetRow(count).GetCell(14).SetCellValue(Convert.ToDateTime(point.Electrical));
                    }
                    sheet.GetRow(count).GetCell(14).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(15) == null)
                    {
                        sheet.GetRow(count).CreateCell(15);
                    }
                    if (!string.IsNullOrEmpty(point.Communication))
                    {
                        sheet.GetRow(count).GetCell(15).SetCellValue(Convert.ToDateTime(point.Communication));
                    }
                    sheet.GetRow(count).GetCell(15).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(16) == null)
                    {
                        sheet.GetRow(count).CreateCell(16);
                    }
                    if (!string.IsNullOrEmpty(point.Instrument))
                    {
                        sheet.GetRow(count).GetCell(16).SetCellValue(Convert.ToDateTime(point.Instrument));
                    }
                    sheet.GetRow(count).GetCell(16).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(17) == null)
                    {
                        sheet.GetRow(count).CreateCell(17);
                    }
                    if (!string.IsNullOrEmpty(point.Civil))
                    {
                        sheet.GetRow(count).GetCell(17).SetCellValue(Convert.ToDateTime(point.Civil));
                    }
                    sheet.GetRow(count).GetCell(17).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(18) == null)
                    {
                        sheet.GetRow(count).CreateCell(18);
                    }
                    if (!string.IsNullOrEmpty(point.Architectral))
                    {
                        sheet.GetRow(count).GetCell(18).SetCellValue(Convert.ToDateTime(point.Architectral));
                    }
                    sheet.GetRow(count).GetCell(18).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(19) == null)
                    {
                        sheet.GetRow(count).CreateCell(19);
                    }
                    if (!string.IsNullOrEmpty(point.HVAC))
                    {
                        sheet.GetRow(count).GetCell(19).SetCellValue(Convert.ToDateTime(point.HVAC));
                    }
                    sheet.GetRow(count).GetCell(19).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(20) == null)
                    {
                        sheet.GetRow(count).CreateCell(20);
                    }
                    if (!string.IsNullOrEmpty(point.MasterpLanning))
                    {
                        sheet.GetRow(count).GetCell(20).SetCellValue(Convert.ToDateTime(point.MasterpLanning));
                    }
                    sheet.GetRow(count).GetCell(20).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(21) == null)
                    {
                        sheet.GetRow(count).CreateCell(21);
                    }
                    if (!string.IsNullOrEmpty(point.ALLS))
                    {
                        sheet.GetRow(count).GetCell(21).SetCellValue(Convert.ToDateTime(point.ALLS));
                    }
                    sheet.GetRow(count).GetCell(21).CellStyle = style3;

                    ////设置KPI列数据

                    if (sheet.GetRow(count).GetCell(22) == null)
                    {
                        sheet.GetRow(count).CreateCell(22);
                    }
                    // KPI columns 22-32 take the values as the view gives them, with the plain
                    // centred style rather than the date style.
                    sheet.GetRow(count).GetCell(22).SetCellValue(point.P1_Process);
                    sheet.GetRow(count).GetCell(22).CellStyle = style;

                    if (sheet.GetRow(count).GetCell(23) == null)
                    {
                        sheet.GetRow(count).CreateCell(23);
                    }
                    // Column 23 takes P3_Plumbing_FF and column 24 takes P2_Mech_Equi, so the
                    // template headers must follow that order.
                    sheet.GetRow(count).GetCell(23).SetCellValue(point.P3_Plumbing_FF);
                    sheet.GetRow(count).GetCell(23).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(24) == null)
                    {
                        sheet.GetRow(count).CreateCell(24);
                    }
                    sheet.GetRow(count).GetCell(24).SetCellValue(point.P2_Mech_Equi);
                    sheet.GetRow(count).GetCell(24).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(25) == null)
                    {
                        sheet.GetRow(count).CreateCell(25);
                    }
                    sheet.GetRow(count).GetCell(25).SetCellValue(point.P4_Piping);
                    sheet.GetRow(count).GetCell(25).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(26) == null)
                    {
                        sheet.GetRow(count).CreateCell(26);
                    }
                    sheet.GetRow(count).GetCell(26).SetCellValue(point.A2_Electrical);
                    sheet.GetRow(count).GetCell(26).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(27) == null)
                    {
                        sheet.GetRow(count).CreateCell(27);
                    }
                    sheet.GetRow(count).GetCell(27).SetCellValue(point.A3_Telec);
                    sheet.GetRow(count).GetCell(27).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(28) == null)
                    {
                        sheet.GetRow(count).CreateCell(28);
                    }
                    sheet.GetRow(count).GetCell(28).SetCellValue(point.A1_Instrument);
                    sheet.GetRow(count).GetCell(28).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(29) == null)
                    {
                        sheet.GetRow(count).CreateCell(29);
                    }
                    sheet.GetRow(count).GetCell(29).SetCellValue(point.C1_Civil);
                    sheet.GetRow(count).GetCell(29).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(30) == null)
                    {
                        sheet.GetRow(count).CreateCell(30);
                    }
                    sheet.GetRow(count).GetCell(30).SetCellValue(point.C3_Architectral);
                    sheet.GetRow(count).GetCell(30).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(31) == null)
                    {
                        sheet.GetRow(count).CreateCell(31);
                    }
                    sheet.GetRow(count).GetCell(31).SetCellValue(point.C4_HVAC);
                    sheet.GetRow(count).GetCell(31).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(32) == null)
                    {
                        sheet.GetRow(count).CreateCell(32);
                    }
                    sheet.GetRow(count).GetCell(32).SetCellValue(point.C2_MasterPlanning);
                    sheet.GetRow(count).GetCell(32).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(33) == null)
                    {
                        sheet.GetRow(count).CreateCell(33);
                    }
                    // Columns 33-42 go back to the date pattern: empty text leaves the cell blank
                    // and other text is parsed. Unreadable text throws FormatException here on the
                    // request thread, so the postback fails and nothing is sent.
                    if (!string.IsNullOrEmpty(point.ApprSch))
                    {
                        sheet.GetRow(count).GetCell(33).SetCellValue(Convert.ToDateTime(point.ApprSch));
                    }
                    sheet.GetRow(count).GetCell(33).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(34) == null)
                    {
                        sheet.GetRow(count).CreateCell(34);
                    }
                    if (!string.IsNullOrEmpty(point.ApprAct))
                    {
                        sheet.GetRow(count).GetCell(34).SetCellValue(Convert.ToDateTime(point.ApprAct));
                    }
                    sheet.GetRow(count).GetCell(34).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(35) == null)
                    {
                        sheet.GetRow(count).CreateCell(35);
                    }
                    // Columns 35-36 take Detail_Eng_Civil_Sch_Start and _End, and 37-38 take
                    // PROJ_DE_CIVIL_ACU_START_DATE and _END_DATE.
                    if (!string.IsNullOrEmpty(point.Detail_Eng_Civil_Sch_Start))
                    {
                        sheet.GetRow(count).GetCell(35).SetCellValue(Convert.ToDateTime(point.Detail_Eng_Civil_Sch_Start));
                    }
                    sheet.GetRow(count).GetCell(35).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(36) == null)
                    {
                        sheet.GetRow(count).CreateCell(36);
                    }
                    if (!string.IsNullOrEmpty(point.Detail_Eng_Civil_Sch_End))
                    {
                        sheet.GetRow(count).GetCell(36).SetCellValue(Convert.ToDateTime(point.Detail_Eng_Civil_Sch_End));
                    }
                    sheet.GetRow(count).GetCell(36).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(37) == null)
                    {
                        sheet.GetRow(count).CreateCell(37);
                    }
                    if (!string.IsNullOrEmpty(point.PROJ_DE_CIVIL_ACU_START_DATE))
                    {
                        sheet.GetRow(count).GetCell(37).SetCellValue(Convert.ToDateTime(point.PROJ_DE_CIVIL_ACU_START_DATE));
                    }
                    sheet.GetRow(count).GetCell(37).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(38) == null)
                    {
                        sheet.GetRow(count).CreateCell(38);
                    }
                    if (!string.IsNullOrEmpty(point.PROJ_DE_CIVIL_ACU_END_DATE))
                    {
                        sheet.GetRow(count).GetCell(38).SetCellValue(Convert.ToDateTime(point.PROJ_DE_CIVIL_ACU_END_DATE));
                    }
                    sheet.GetRow(count).GetCell(38).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(39) == null)
                    {
                        sheet.GetRow(count).CreateCell(39);
                    }
                    // Columns 39-42 mix the two naming schemes in this order:
                    // Detail_Eng_Mech_EI_Sch_Start, PROJ_DE_ME_SCH_END_DATE,
                    // Detail_Eng_Mech_EI_Sch_End, PROJ_DE_ME_ACU_END_DATE.
                    if (!string.IsNullOrEmpty(point.Detail_Eng_Mech_EI_Sch_Start))
                    {
                        sheet.GetRow(count).GetCell(39).SetCellValue(Convert.ToDateTime(point.Detail_Eng_Mech_EI_Sch_Start));
                    }
                    sheet.GetRow(count).GetCell(39).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(40) == null)
                    {
                        sheet.GetRow(count).CreateCell(40);
                    }
                    if (!string.IsNullOrEmpty(point.PROJ_DE_ME_SCH_END_DATE))
                    {
                        sheet.GetRow(count).GetCell(40).SetCellValue(Convert.ToDateTime(point.PROJ_DE_ME_SCH_END_DATE));
                    }
                    sheet.GetRow(count).GetCell(40).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(41) == null)
                    {
                        sheet.GetRow(count).CreateCell(41);
                    }
                    if (!string.IsNullOrEmpty(point.Detail_Eng_Mech_EI_Sch_End))
                    {
                        sheet.GetRow(count).GetCell(41).SetCellValue(Convert.ToDateTime(point.Detail_Eng_Mech_EI_Sch_End));
                    }
                    sheet.GetRow(count).GetCell(41).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(42) == null)
                    {
                        sheet.GetRow(count).CreateCell(42);
                    }
                    if (!string.IsNullOrEmpty(point.PROJ_DE_ME_ACU_END_DATE))
                    {
                        sheet.GetRow(count).GetCell(42).SetCellValue(Convert.ToDateTime(point.PROJ_DE_ME_ACU_END_DATE));
                    }
                    sheet.GetRow(count).GetCell(42).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(43) == null)
                    {
                        sheet.GetRow(count).CreateCell(43);
                    }
                    // Columns 43 and 44 end the row as plain centred values.
                    sheet.GetRow(count).GetCell(43).SetCellValue(point.PM_General_CDI);
                    sheet.GetRow(count).GetCell(43).CellStyle = style;

                    if (sheet.GetRow(count).GetCell(44) == null)
                    {
                        sheet.GetRow(count).CreateCell(44);
                    }
                    sheet.GetRow(count).GetCell(44).SetCellValue(point.OutSourceType);
                    sheet.GetRow(count).GetCell(44).CellStyle = style;


                    count++;
                }
            }

            #region 其他信息填充
            // Template formulas are recalculated when the file is opened, as in Export.
            sheet.ForceFormulaRecalculation = true;

            using (FileStream fs = File.OpenWrite(fileUrl))
            {
                workbook.Write(fs);
            }

            // FileInfo is read after the using block has closed the stream, so Length is the final
            // size sent as Content-Length.
            FileInfo excelFile = new FileInfo(fileUrl);

            // Clears anything already buffered for the page, so only the workbook bytes go out.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The attachment name is a fixed prefix plus a URL-encoded 12-hour stamp and ".xlsx";
            // this is the name the user saves, independent of out.xlsx on disk.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "P22_Document_Status_IFC_KPI_" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", excelFile.Length.ToString());
            Response.ContentType = "application/ms-excel";
            // WriteFile sends the saved file from disk; the file and its folder remain under
            // File\Excel after the response.
            Response.WriteFile(excelFile.FullName);

            // Response.End stops page processing here (ASP.NET raises ThreadAbortException to do
            // so), so no normal page output follows the file.
            Response.End();

            #endregion
        }

        /// <summary>
        /// The same request-thread export as the KPI one, but it reads the IFC view into the sheet
        /// Documentation_Status_Report_IFC, with a plan date and an actual date per discipline in
        /// columns 9-28.
        /// </summary>
        protected void btnExportIFC_Click(object sender, EventArgs e)
        {
            var TemplateFilePath = Server.MapPath("~/") + "File\\Excel\\";
            string templateFileUrl = TemplateFilePath + "Document_Status_IFC.xlsx";
            //新的导出路径
            string fileName = TemplateFilePath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + @"\";
            //如果文件夹不存在，则创建文件夹
            if (!Directory.Exists(fileName))
            {
                Directory.CreateDirectory(fileName);
            }
            string fileUrl = fileName + "out" + ".xlsx";
            XSSFWorkbook workbook = new XSSFWorkbook(new FileStream(templateFileUrl, FileMode.Open, FileAccess.Read), false);
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("Documentation_Status_Report_IFC");
            XSSFFont font = (XSSFFont)workbook.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 9;
            // In this export, style sets only horizontal centring; style3 still centres
            // vertically.
            ICellStyle style = workbook.CreateCellStyle();
            style.BorderBottom = BorderStyle.Thin;
            style.BorderLeft = BorderStyle.Thin;
            style.BorderRight = BorderStyle.Thin;
            style.BorderTop = BorderStyle.Thin;
            style.Alignment = HorizontalAlignment.Center;
            style.SetFont(font);
            ICellStyle style2 = workbook.CreateCellStyle();
            style2.BorderBottom = BorderStyle.Thin;
            style2.BorderLeft = BorderStyle.Thin;
            style2.BorderRight = BorderStyle.Thin;
            style2.BorderTop = BorderStyle.Thin;
            style2.Alignment = HorizontalAlignment.Left;
            style2.SetFont(font);
            IDataFormat dataformat = workbook.CreateDataFormat();


            ICellStyle style3 = workbook.CreateCellStyle();
            style3.BorderBottom = BorderStyle.Thin;
            style3.BorderLeft = BorderStyle.Thin;
            style3.BorderRight = BorderStyle.Thin;
            style3.BorderTop = BorderStyle.Thin;
            style3.Alignment = HorizontalAlignment.Center;
            style3.VerticalAlignment = VerticalAlignment.Center;
            style3.SetFont(font);
            style3.DataFormat = dataformat.GetFormat("yyyy/m/d");

            var listWork = from x in Funs.DB.View_Report_DocumentationStatusIFC
                           select x;
            if (this.drpJobStatus.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpJobStatus.SelectedValue))
            {
                listWork = listWork.Where(x => drpJobStatus.SelectedValueArray.Contains(x.ProjectControl_JobStatus));
            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                listWork = listWork.Where(x => x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtJobReveiveDate.Text.Trim()))
            {
                listWork = listWork.Where(x => x.PM_MA_JobReveive >= Convert.ToDateTime(this.txtJobReveiveDate.Text.Trim()));
            }
            // Sorted by job number only, without the Phase tiebreak used by the other two exports;
            // rows with the same job number come in the order the database returns.
            var list = listWork.OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            if (list.Count > 0)
            {
                // Data starts at row index 3, leaving three header rows in this template.
                int count = 3;
                foreach (Model.View_Report_DocumentationStatusIFC point in list)
                {
                    if (sheet.GetRow(count) == null)
                    {
                        sheet.CreateRow(count);
                    }
                    if (sheet.GetRow(count).GetCell(0) == null)
                    {
                        sheet.GetRow(count).CreateCell(0);
                    }
                    sheet.GetRow(count).GetCell(0).SetCellValue(point.ProjectControl_JobNo);
                    sheet.GetRow(count).GetCell(0).CellStyle.SetFont(font);
                    sheet.GetRow(count).GetCell(0).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(1) == null)
                    {
                        sheet.GetRow(count).CreateCell(1);
                    }
                    sheet.GetRow(count).GetCell(1).SetCellValue(point.ProjectControl_ProjectManager);
                    sheet.GetRow(count).GetCell(1).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(2) == null)
                    {
                        sheet.GetRow(count).CreateCell(2);
                    }
                    sheet.GetRow(count).GetCell(2).SetCellValue(point.ProjectControl_LeadByName);
                    sheet.GetRow(count).GetCell(2).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(3) == null)
                    {
                        sheet.GetRow(count).CreateCell(3);
                    }
                    sheet.GetRow(count).GetCell(3).SetCellValue(point.ProjectControl_BUCode);
                    sheet.GetRow(count).GetCell(3).CellStyle = style;

                    if (sheet.GetRow(count).GetCell(4) == null)
                    {
                        sheet.GetRow(count).CreateCell(4);
                    }
                    if (!string.IsNullOrEmpty(point.MC))
                    {
                        sheet.GetRow(count).GetCell(4).SetCellValue(Convert.ToDateTime(point.MC));
                    }
                    sheet.GetRow(count).GetCell(4).CellStyle = style3;

                    if (sheet.GetRow(count).GetCell(5) == null)
                    {
                        sheet.GetRow(count).CreateCell(5);
                    }
                    sheet.GetRow(count).GetCell(5).SetCellValue(point.ProjectControl_JobStatus);
                    sheet.GetRow(count).GetCell(5).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(6) == null)
                    {
                        sheet.GetRow(count).CreateCell(6);
                    }
                    sheet.GetRow(count).GetCell(6).SetCellValue(point.ProjectControl_JobType);
                    sheet.GetRow(count).GetCell(6).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(7) == null)
                    {
                        sheet.GetRow(count).CreateCell(7);
                    }
                    sheet.GetRow(count).GetCell(7).SetCellValue(point.ProjectControl_TDCManager);
                    sheet.GetRow(count).GetCell(7).CellStyle = style;
                    if (sheet.GetRow(count).GetCell(8) == null)
                    {
                        sheet.GetRow(count).CreateCell(8);
                    }
                    sheet.GetRow(count).GetCell(8).SetCellValue(point.Phase);
                    sheet.GetRow(count).GetCell(8).CellStyle = style2;

                    #region 计划时间和实际时间
                    if (sheet.GetRow(count).GetCell(9) == null)
                    {
                        sheet.GetRow(count).CreateCell(9);
                    }
                    // From column 9 each discipline gets a plan column and then an actual column:
                    // PlanProcess/Process (9/10), PlanPlumbing/Plumbling (11/12),
                    // PlanEquipment/Equipment (13/14), PlanPiping/Piping (15/16).
                    if (!string.IsNullOrEmpty(point.PlanProcess))
                    {
                        sheet.GetRow(count).GetCell(9).SetCellValue(Convert.ToDateTime(point.PlanProcess));
                    }
                    sheet.GetRow(count).GetCell(9).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(10) == null)
                    {
                        sheet.GetRow(count).CreateCell(10);
                    }
                    if (!string.IsNullOrEmpty(point.Process))
                    {
                        sheet.GetRow(count).GetCell(10).SetCellValue(Convert.ToDateTime(point.Process));
                    }
                    sheet.GetRow(count).GetCell(10).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(11) == null)
                    {
                        sheet.GetRow(count).CreateCell(11);
                    }
                    if (!string.IsNullOrEmpty(point.PlanPlumbing))
                    {
                        sheet.GetRow(count).GetCell(11).SetCellValue(Convert.ToDateTime(point.PlanPlumbing));
                    }
                    sheet.GetRow(count).GetCell(11).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(12) == null)
                    {
                        sheet.GetRow(count).CreateCell(12);
                    }
                    if (!string.IsNullOrEmpty(point.Plumbling))
                    {
                        sheet.GetRow(count).GetCell(12).SetCellValue(Convert.ToDateTime(point.Plumbling));
                    }
                    sheet.GetRow(count).GetCell(12).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(13) == null)
                    {
                        sheet.GetRow(count).CreateCell(13);
                    }
                    if (!string.IsNullOrEmpty(point.PlanEquipment))
                    {
                        sheet.GetRow(count).GetCell(13).SetCellValue(Convert.ToDateTime(point.PlanEquipment));
                    }
                    sheet.GetRow(count).GetCell(13).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(14) == null)
                    {
                        sheet.GetRow(count).CreateCell(14);
                    }
                    if (!string.IsNullOrEmpty(point.Equipment))
                    {
                        sheet.GetRow(count).GetCell(14).SetCellValue(Convert.ToDateTime(point.Equipment));
                    }
                    sheet.GetRow(count).GetCell(14).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(15) == null)
                    {
                        sheet.GetRow(count).CreateCell(15);
                    }
                    if (!string.IsNullOrEmpty(point.PlanPiping))
                    {
                        sheet.GetRow(count).GetCell(15).SetCellValue(Convert.ToDateTime(point.PlanPiping));
                    }
                    sheet.GetRow(count).GetCell(15).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(16) == null)
                    {
                        sheet.GetRow(count).CreateCell(16);
                    }
                    if (!string.IsNullOrEmpty(point.Piping))
                    {
                        sheet.GetRow(count).GetCell(16).SetCellValue(Convert.ToDateTime(point.Piping));
                    }
                    sheet.GetRow(count).GetCell(16).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(17) == null)
                    {
                        sheet.GetRow(count).CreateCell(17);
                    }
                    // HSE has a single column (17), which shifts the pairs after it:
                    // PlanElectrical/Electrical 18/19, PlanTelecommunication/Communication 20/21,
                    // PlanInstrument/Instrument 22/23, PlanCivil/CivilStruc 24/25,
                    // PlanHVAC/ArchHVAC 26/27.
                    if (!string.IsNullOrEmpty(point.HSE))
                    {
                        sheet.GetRow(count).GetCell(17).SetCellValue(Convert.ToDateTime(point.HSE));
                    }
                    sheet.GetRow(count).GetCell(17).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(18) == null)
                    {
                        sheet.GetRow(count).CreateCell(18);
                    }
                    if (!string.IsNullOrEmpty(point.PlanElectrical))
                    {
                        sheet.GetRow(count).GetCell(18).SetCellValue(Convert.ToDateTime(point.PlanElectrical));
                    }
                    sheet.GetRow(count).GetCell(18).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(19) == null)
                    {
                        sheet.GetRow(count).CreateCell(19);
                    }
                    if (!string.IsNullOrEmpty(point.Electrical))
                    {
                        sheet.GetRow(count).GetCell(19).SetCellValue(Convert.ToDateTime(point.Electrical));
                    }
                    sheet.GetRow(count).GetCell(19).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(20) == null)
                    {
                        sheet.GetRow(count).CreateCell(20);
                    }
                    if (!string.IsNullOrEmpty(point.PlanTelecommunication))
                    {
                        sheet.GetRow(count).GetCell(20).SetCellValue(Convert.ToDateTime(point.PlanTelecommunication));
                    }
                    sheet.GetRow(count).GetCell(20).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(21) == null)
                    {
                        sheet.GetRow(count).CreateCell(21);
                    }
                    if (!string.IsNullOrEmpty(point.Communication))
                    {
                        sheet.GetRow(count).GetCell(21).SetCellValue(Convert.ToDateTime(point.Communication));
                    }
                    sheet.GetRow(count).GetCell(21).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(22) == null)
                    {
                        sheet.GetRow(count).CreateCell(22);
                    }
                    if (!string.IsNullOrEmpty(point.PlanInstrument))
                    {
                        sheet.GetRow(count).GetCell(22).SetCellValue(Convert.ToDateTime(point.PlanInstrument));
                    }
                    sheet.GetRow(count).GetCell(22).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(23) == null)
                    {
                        sheet.GetRow(count).CreateCell(23);
                    }
                    if (!string.IsNullOrEmpty(point.Instrument))
                    {
                        sheet.GetRow(count).GetCell(23).SetCellValue(Convert.ToDateTime(point.Instrument));
                    }
                    sheet.GetRow(count).GetCell(23).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(24) == null)
                    {
                        sheet.GetRow(count).CreateCell(24);
                    }
                    if (!string.IsNullOrEmpty(point.PlanCivil))
                    {
                        sheet.GetRow(count).GetCell(24).SetCellValue(Convert.ToDateTime(point.PlanCivil));
                    }
                    sheet.GetRow(count).GetCell(24).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(25) == null)
                    {
                        sheet.GetRow(count).CreateCell(25);
                    }
                    if (!string.IsNullOrEmpty(point.CivilStruc))
                    {
                        sheet.GetRow(count).GetCell(25).SetCellValue(Convert.ToDateTime(point.CivilStruc));
                    }
                    sheet.GetRow(count).GetCell(25).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(26) == null)
                    {
                        sheet.GetRow(count).CreateCell(26);
                    }
                    if (!string.IsNullOrEmpty(point.PlanHVAC))
                    {
                        sheet.GetRow(count).GetCell(26).SetCellValue(Convert.ToDateTime(point.PlanHVAC));
                    }
                    sheet.GetRow(count).GetCell(26).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(27) == null)
                    {
                        sheet.GetRow(count).CreateCell(27);
                    }
                    if (!string.IsNullOrEmpty(point.ArchHVAC))
                    {
                        sheet.GetRow(count).GetCell(27).SetCellValue(Convert.ToDateTime(point.ArchHVAC));
                    }
                    sheet.GetRow(count).GetCell(27).CellStyle = style3;
                    if (sheet.GetRow(count).GetCell(28) == null)
                    {
                        sheet.GetRow(count).CreateCell(28);
                    }
                    // ALLS ends the row in column 28.
                    if (!string.IsNullOrEmpty(point.ALLS))
                    {
                        sheet.GetRow(count).GetCell(28).SetCellValue(Convert.ToDateTime(point.ALLS));
                    }
                    sheet.GetRow(count).GetCell(28).CellStyle = style3;
                    #endregion


                    count++;
                }
            }

            #region 其他信息填充
            sheet.ForceFormulaRecalculation = true;

            using (FileStream fs = File.OpenWrite(fileUrl))
            {
                workbook.Write(fs);
            }

            FileInfo excelFile = new FileInfo(fileUrl);

            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The same naming as the KPI export, with the prefix P22_Document_Status_IFC_.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "P22_Document_Status_IFC_" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", excelFile.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(excelFile.FullName);

            // As in the KPI export, the request ends here once the file has been written to the
            // response.
            Response.End();

            #endregion
        }

        /// <summary>
        /// Runs a text SQL command with optional parameters and returns the rows in a new
        /// DataTable, opening and closing its own connection from BLL.Funs.ConnString.
        /// </summary>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "",
             params SqlParameter[] parameters)
        {
            // A null or empty tableName gives an unnamed table; otherwise the table carries that
            // name.
            DataTable returnDate = string.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
            using (SqlConnection conn = new SqlConnection(BLL.Funs.ConnString))
            {                
                try
                {
                    conn.Open();
                    SqlCommand cmd = new SqlCommand(strSql, conn);
                    cmd.CommandType = CommandType.Text;
                    
                    // Null parameters give a plain command. A SqlParameter can belong to only one
                    // command's collection, so passing the same objects to a second call throws
                    // ArgumentException.
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // The connection is already open, so Fill uses it as it is and leaves it open
                    // for the finally block to close.
                    da.Fill(returnDate);
                    
                }
                finally
                {
                    // Close in finally runs even when Open or Fill throws; the exception still
                    // reaches the caller after the close.
                    conn.Close();
                }
            }
            return returnDate;
        }

        #endregion
        #region 获得按钮权

        /// <summary>
        /// 获得按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the current user's button rights under this page's fixed identifier; the code
            // checks the returned list for the entry "Export".
            List<string> unitList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "CA706A80-B290-4CA1-8770-9AEDFB5C85BC");
            if (unitList.Count() > 0)
            {

                // One "Export" right reveals all three export buttons together. Without it, they
                // keep whatever Hidden state they already have.
                if (unitList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                    this.btnExportIFC.Hidden = false;
                    this.btnExportIFC_KPI.Hidden = false;
                }

            }
        }

        #endregion

        /// <summary>
        /// Rebinds with the current toolbar values. Grid1.PageIndex is not reset, so the grid asks
        /// for the same page number of the new result.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            BindGrid();
        }
    }
}
