/*
 * Drives a report page that lists View_ConcernReport rows in a FineUI grid, filtered by job number
 * prefix, job type and job status, and exports the filtered rows to Excel. On the first request
 * Page_Load reveals the export button if the user's button list allows it, fills the two
 * drop-downs and binds the grid. The search, paging, page-size and sort handlers all go back
 * through BindGrid, which rebuilds a parameterised query from the filter controls on each call.
 * Export reads the view separately, writes rows into a copy of a template workbook and streams the
 * saved file to the browser.
 */
using FineUIPro.Web.common;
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
    public partial class ConcernReport : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Drop-down sources and the first grid binding are set only on the initial request; on
            // postbacks the controls keep their state and the event handlers rebind.
            if (!IsPostBack)
            {
                // Runs before binding so the export button's visibility is settled for the first
                // render.
                this.GetButtonPower();
                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstValue";
                // Both lists show ConstText and submit ConstValue, yet the filters later compare
                // the selected item's text, not its value, with the view's columns.
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                BLL.Funs.FineUIPleaseSelectJobType(this.drpJobType);

                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                BLL.Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);
                // Keeps the page-size selector in step with the grid's configured page size, so
                // the first bind and the selector agree.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                BindGrid();
            }
        }

        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets each optional filter below be appended as an AND clause, whether or
            // not an earlier one was added.
            string strSql = @"SELECT * FROM View_ConcernReport WHERE 1=1 ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                // The trimmed text gets a trailing % so LIKE is a prefix match: 'P06' matches
                // 'P06-001' but not 'XP06'. The value goes in as a parameter rather than being
                // joined into the SQL.
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }
            // A selected value equal to the string "null" means no type filter; otherwise the job
            // type column is compared with the item's display text.
            if (this.drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }
            // The status filter is skipped both for the "null" value and for a null SelectedValue,
            // since this list is cleared and refilled whenever the job type changes.
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));
            }

            SqlParameter[] parameter = listStr.ToArray();

            // The whole filtered result is loaded; RecordCount takes the full row count before
            // GetPagedDataTable cuts out the rows for the grid's current page and page size.
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;

            Grid1.DataBind();
        }
        #endregion

        /// <summary>
        /// Rebuilds the status choices when the job type changes: the item text "Other" loads the
        /// status group with argument "3", any other type with "2". The grid is not rebound here;
        /// the new filter applies on the next search.
        /// </summary>
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps the previous type's statuses out of the refilled list.
            this.drpJobStatus.Items.Clear();
            if (this.drpJobType.SelectedText == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }
            if (this.drpJobType.SelectedText != "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }
        #region 事件
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // The new index must be stored before BindGrid, which slices the data by the grid's
            // current page index.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 设置分页数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // BindGrid then recomputes the record count and page slice with the new size.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Sort field and direction are stored on the grid before rebinding; BindGrid's own SQL
            // has no ORDER BY clause.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            BindGrid();
        }

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            var Path = Server.MapPath("~/");
            string newUrl = Path + "File\\Excel\\";
            string fileName = newUrl + "ConcernReport.xlsx";

            // The template is ConcernReport.xlsx under File\Excel; each export writes into a new
            // folder named by a yyyyMMddHHmmss timestamp, an underscore and a 32-character
            // hyphen-free GUID, so concurrent exports do not share an out.xlsx.
            string newFileName = newUrl + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            if (!System.IO.Directory.Exists(newFileName))
            {
                System.IO.Directory.CreateDirectory(newFileName);
            }
            var outPutUrl = newFileName + "out.xlsx";

            // The template is opened read-only and the workbook is built in memory, so the changes
            // are saved only to out.xlsx and the template itself is left unchanged.
            FileStream files = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            XSSFWorkbook workbook = new XSSFWorkbook(files, false);
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("ConcernReport");
            IDataFormat dataformat = workbook.CreateDataFormat();
            ICellStyle dateCellStyle = workbook.CreateCellStyle();
            // A single date style with year/month/day format is reused for all four date columns.
            dateCellStyle.DataFormat = dataformat.GetFormat("yyyy/m/d");

            // This 10-point font is applied only to the job number cells.
            XSSFFont font = (XSSFFont)workbook.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 10;


            // The export does not reuse BindGrid. It loads the whole view through LINQ to SQL,
            // sorted by job number descending, and filters in memory. The job number is a prefix
            // match, as in the grid.
            List<Model.View_ConcernReport> getList = BLL.Funs.DB.View_ConcernReport.OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            // These filters read the same controls as BindGrid but compare in memory: the job
            // number prefix ignores case and rows without a job number are dropped.
            if (!string.IsNullOrEmpty(txtJobNo.Text.Trim()))
            {
                getList = getList.Where(x => x.ProjectControl_JobNo != null && x.ProjectControl_JobNo.StartsWith(txtJobNo.Text.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
            }
            // Type and status are compared as trimmed display text with ==, which is
            // case-sensitive; the type filter also skips an empty SelectedValue.
            if (drpJobType.SelectedValue != "null" && !string.IsNullOrEmpty(drpJobType.SelectedValue))       
            {
                getList = getList.Where(x => x.ProjectControl_JobType == drpJobType.SelectedItem.Text.Trim()).ToList();
            }
            if (drpJobStatus.SelectedValue != "null")
            {
                getList = getList.Where(x => x.ProjectControl_JobStatus == drpJobStatus.SelectedItem.Text.Trim()).ToList();
            }
            
            if (getList.Count() > 0)
            {
                // Data starts at row index 2, the third sheet row, so rows 0 and 1 of the template
                // are left as they are.
                int rowIndex = 2;
                foreach (var item in getList)
                {
                    // Rows and cells already present in the template are reused so their
                    // formatting survives; missing ones are created before any value is written.
                    if (sheet.GetRow(rowIndex) == null)
                    {
                        sheet.CreateRow(rowIndex);
                    }

                    #region
                    if (sheet.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(0);
                    }
                    sheet.GetRow(rowIndex).GetCell(0).SetCellValue(item.ProjectControl_JobNo);
                    // The font is set on the cell's existing style object rather than on a new
                    // style.
                    sheet.GetRow(rowIndex).GetCell(0).CellStyle.SetFont(font);
                    if (sheet.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(1);
                    }
                    sheet.GetRow(rowIndex).GetCell(1).SetCellValue(item.ProjectControl_JobType);
                    if (sheet.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(2);
                    }
                    sheet.GetRow(rowIndex).GetCell(2).SetCellValue(item.ProjectControl_JobTitle);
                    if (sheet.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(3);
                    }
                    sheet.GetRow(rowIndex).GetCell(3).SetCellValue(item.ProjectControl_JobStatus);
                    if (sheet.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(4);
                    }
                    sheet.GetRow(rowIndex).GetCell(4).SetCellValue(item.PM_General_Priority);
                    if (sheet.GetRow(rowIndex).GetCell(5) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(5);
                    }
                    sheet.GetRow(rowIndex).GetCell(5).SetCellValue(item.ProjectControl_ProjectManager);
                    if (sheet.GetRow(rowIndex).GetCell(6) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(6);
                    }
                    sheet.GetRow(rowIndex).GetCell(6).SetCellValue(item.ProjectControl_ConstManager);
                    if (sheet.GetRow(rowIndex).GetCell(7) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(7);
                    }
                    // Date columns 7 to 10 are written only when the view's string is non-empty;
                    // the string is parsed with Convert.ToDateTime, which throws on text it cannot
                    // read, and the cell gets the date style. Empty values leave the cell as
                    // created or as in the template.
                    if (!string.IsNullOrEmpty(item.PM_MA_ProjectApproval))
                    {
                        sheet.GetRow(rowIndex).GetCell(7).SetCellValue(Convert.ToDateTime(item.PM_MA_ProjectApproval.ToString()));
                        sheet.GetRow(rowIndex).GetCell(7).CellStyle = dateCellStyle;
                    }
                    if (sheet.GetRow(rowIndex).GetCell(8) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(8);
                    }
                    if (!string.IsNullOrEmpty(item.ProjectControl_MS_MC))
                    {
                        sheet.GetRow(rowIndex).GetCell(8).SetCellValue(Convert.ToDateTime(item.ProjectControl_MS_MC.ToString()));
                        sheet.GetRow(rowIndex).GetCell(8).CellStyle = dateCellStyle;
                    }
                    if (sheet.GetRow(rowIndex).GetCell(9) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(9);
                    }
                    if (!string.IsNullOrEmpty(item.CM_CM_RevisedEnd))
                    {
                        sheet.GetRow(rowIndex).GetCell(9).SetCellValue(Convert.ToDateTime(item.CM_CM_RevisedEnd));
                        sheet.GetRow(rowIndex).GetCell(9).CellStyle = dateCellStyle;
                    }
                    if (sheet.GetRow(rowIndex).GetCell(10) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(10);
                    }
                    if (!string.IsNullOrEmpty(item.EntryDate))
                    {
                        sheet.GetRow(rowIndex).GetCell(10).SetCellValue(Convert.ToDateTime(item.EntryDate.ToString()));
                        sheet.GetRow(rowIndex).GetCell(10).CellStyle = dateCellStyle;
                    }
                    if (sheet.GetRow(rowIndex).GetCell(11) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(11);
                    }
                    // Category and description are written as plain text in the last two columns.
                    sheet.GetRow(rowIndex).GetCell(11).SetCellValue(item.PM_General_Category);
                    if (sheet.GetRow(rowIndex).GetCell(12) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(12);
                    }
                    sheet.GetRow(rowIndex).GetCell(12).SetCellValue(item.Descriptions);

                    #endregion
                    rowIndex++;
                }
            }
            // Asks Excel to recalculate formulas on opening, so any template formulas over the
            // filled rows show current values.
            sheet.ForceFormulaRecalculation = true;
            // The workbook is saved to disk first so its size can be sent as Content-Length.
            using (FileStream OpenWrite = File.OpenWrite(outPutUrl))
            {
                workbook.Write(OpenWrite);
            }
            System.IO.FileInfo StrFile = new System.IO.FileInfo(outPutUrl);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The download name is P06_Concern_Report_ plus a timestamp; this one uses hh, a
            // 12-hour clock, unlike the folder name's HH.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "P06_Concern_Report_" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", StrFile.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(StrFile.FullName);
            // Response.End stops the page after the file is sent, so no page markup follows the
            // workbook bytes.
            Response.End();
        }

        /// <summary>
        /// 获取DataTable通过SQL返回数据
        /// </summary>
        /// <param name="strSql">sql语句</param>
        /// <param name="tableName">表名</param>
        /// <param name="parameters">SqlParameter参数</param>
        /// <returns></returns>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "", params SqlParameter[] parameters)
        {
            // Runs a text SQL command on BLL.Funs.ConnString and fills a DataTable, which is named
            // only when tableName is non-empty; a null parameters array adds no parameters.
            DataTable dt = string.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
            using (SqlConnection sqlConn = new SqlConnection(BLL.Funs.ConnString))
            {
                try
                {
                    // The finally block closes the connection even when Open or Fill throws; the
                    // exception still reaches the caller.
                    sqlConn.Open();
                    SqlCommand sqlCmd = new SqlCommand(strSql, sqlConn);
                    sqlCmd.CommandType = CommandType.Text;
                    if (parameters != null)
                    {
                        sqlCmd.Parameters.AddRange(parameters);
                    }
                    SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCmd);
                    sqlAdapter.Fill(dt);
                }
                finally
                {
                    sqlConn.Close();
                }
            }
            return dt;
        }
        #endregion

        private void GetButtonPower()
        {
            // Fetches the button names the current user holds for the menu entry with this fixed
            // id; btnExport is shown only when the list contains "Export", otherwise its Hidden
            // setting is left unchanged.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "2C53179D-A460-439F-AFBB-DA3FDD823902");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                }
            }
        }
    }
}
