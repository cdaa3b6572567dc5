/*
 * Lets a user filter "other" man-hour records by job number and a start and end date, list them in
 * a paged grid, and download them as Excel. On the first request Page_Load applies button rights,
 * syncs the page-size list with the grid and binds it. The search, paging, page-size and sort
 * handlers each change grid state and then call BindGrid, which re-runs the stored procedure with
 * the current filter text. The two export handlers run the same filters through their own
 * procedures, fill a template workbook from its second row down, save it to a new folder and
 * stream it back as an attachment.
 */
using System;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq;
using System.Web;
using BLL;
using Newtonsoft.Json.Linq;
using BLL;
using System.IO;
using System.Text;
using System.Web;
using NPOI.XSSF.UserModel;
using NPOI.SS.Util;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Text;

namespace FineUIPro.Web.Report
{
    public partial class OthersManhours : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; on postbacks the event handlers below rebind
            // the grid themselves.
            if (!IsPostBack)
            {
                // Must run before the user can export, since it is the only code here that unhides
                // the two export buttons.
                this.GetButtonPower();
                // Makes the dropdown show the grid's current page size;
                // ddlPageSize_SelectedIndexChanged later reads this value back with
                // Convert.ToInt32.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // A parameter is added only for a filter box whose trimmed text is non-empty, so the
            // procedure gets just the filters the user filled in; e.g. only a job number typed
            // gives one @jobNo parameter and no date parameters.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@jobNo", this.txtJobNo.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtStartDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@statedate", this.txtStartDate.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtEndDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@enddate", this.txtEndDate.Text.Trim()));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The full result set is fetched on every bind, and RecordCount is taken from it
            // before paging so the pager knows the total; e.g. 45 rows at 20 per page gives 3
            // pages.
            var table = BLL.SQLHelper.GetDataTableRunProc("Proc_OtherManhours", parameter);
            Grid1.RecordCount = table.Rows.Count;              
            // The grid and the full table are passed in, and the returned table is what the grid
            // displays.
            var tb = GetPagedDataTable(Grid1, table);      
            Grid1.DataSource = tb;                             
            Grid1.DataBind();
        }
        #endregion

        #region 查询按钮
        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 翻页
        /// <summary>
        /// 翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be stored on the grid before BindGrid, because binding reads the
            // grid's paging state.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the page size rebinds with the grid's current page index unchanged.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on the grid first so the rebind that follows
            // sees them.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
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
            // The template and every export folder live under File\Excel in the application root.
            string TemplatePath = Server.MapPath("~/") + "File\\Excel\\";
            string cusInTemplatePath = TemplatePath + "Manhours_others_summary Report.xlsx";

            // Each export writes into a folder named by the current time and a unique suffix, so
            // no two exports use the same folder and file name.
            string uploadfilepath = TemplatePath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";

            // The folder name carries a fresh GUID, so this normally creates a new directory for
            // each export.
            if (!Directory.Exists(uploadfilepath))
            {
                Directory.CreateDirectory(uploadfilepath);
            }
            string filePath = uploadfilepath + "out.xlsx";

            // The template is opened read-only and the workbook is built in memory from it, so the
            // template on disk is not changed; the result is saved to out.xlsx in the new folder.
            FileStream cusInFileStream = new FileStream(cusInTemplatePath, FileMode.Open, FileAccess.Read);
            XSSFWorkbook workbook = new XSSFWorkbook(cusInFileStream, false);
            // The sheet name must match the template exactly; if GetSheet finds no such sheet it
            // returns null and the row writes below fail.
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("Manhours_others_summary Report");
            // 创建一个字体样式
            var font = (XSSFFont)workbook.CreateFont();
            font.FontName = "sans-serif"; // 设置字体名称
            font.FontHeightInPoints = 10;
            // Same filter rules as BindGrid, so the export holds every row matching the filters,
            // not only the grid's current page.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@jobNo", this.txtJobNo.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtStartDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@statedate", this.txtStartDate.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtEndDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@enddate", this.txtEndDate.Text.Trim()));
            }
            SqlParameter[] parameter = listStr.ToArray();
            var tb = BLL.SQLHelper.GetDataTableRunProc("Proc_OtherManhours", parameter);
            // With no rows the template is written out with its sheet contents unchanged.
            if (tb.Rows.Count > 0)
            {
                #region 数据录入Sheet
                // Data starts at row index 1, below the template's first row; record i goes to
                // sheet row i + 1, so the third record (i = 2) lands on row index 3, Excel row 4.
                int rowIndex = 1;
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    // GetRow and GetCell return null for rows and cells the template lacks, so
                    // each is created only when missing and template cells keep their formatting.
                    if (sheet.GetRow(rowIndex) == null)
                    {
                        sheet.CreateRow(rowIndex);
                    }

                    if (sheet.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(0);
                    }
                    // Column order is fixed: job number, title, status, roles, account, user name,
                    // man-hours, hours; moving a column means changing these indexes and the
                    // template together.
                    sheet.GetRow(rowIndex)
                                    .GetCell(0).SetCellValue(tb.Rows[i]["ProjectControl_JobNo"].ToString());

                    // 设置单元格样式
                    sheet.GetRow(rowIndex)
                        .GetCell(0).CellStyle.SetFont(font);

                    if (sheet.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(1);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(1).SetCellValue(tb.Rows[i]["ProjectControl_JobTitle"].ToString());

                    if (sheet.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(2);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(2).SetCellValue(tb.Rows[i]["ProjectControl_JobStatus"].ToString());

                    if (sheet.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(3);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(3).SetCellValue(tb.Rows[i]["Roles"].ToString());

                    if (sheet.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(4);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(4).SetCellValue(tb.Rows[i]["Account"].ToString());
                    if (sheet.GetRow(rowIndex).GetCell(5) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(5);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(5).SetCellValue(tb.Rows[i]["UserName"].ToString());

                    if (sheet.GetRow(rowIndex).GetCell(6) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(6);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(6).SetCellValue(Convert.ToDouble(tb.Rows[i]["ManHours"].ToString()));
                    if (sheet.GetRow(rowIndex).GetCell(7) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(7);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(7).SetCellValue(Convert.ToDouble(tb.Rows[i]["Hourss"].ToString()));
                    rowIndex++;
                }
                #endregion
            }

            // 强制重新计算文件中的所有公式
            sheet.ForceFormulaRecalculation = true;
            // File.OpenWrite does not truncate an existing file. The per-export folder makes this
            // a new file.
            using (FileStream stm = File.OpenWrite(filePath))
            {
                // The workbook must be fully written and the stream closed before the file length
                // is read for the Content-Length header.
                workbook.Write(stm);
            }
            FileInfo excel = new FileInfo(filePath);
            // Clears anything already buffered so only the Excel bytes go to the browser.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The download name is a fixed prefix plus a timestamp, independent of out.xlsx on
            // disk.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "P07_Manhours_Report_" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", excel.Length.ToString());
            Response.ContentType = "application/ms-excel";
            // Sends the saved file's bytes as the response body.
            Response.WriteFile(excel.FullName);
            // Ends the response so no page markup is appended after the file.
            Response.End();
        }

        /// <summary>
        /// 按月导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnActual_Click(object sender, EventArgs e)
        {
            // Same flow as btnExport_Click, but with the monthly template, the Actual_ManHour
            // sheet and Proc_Month_OtherManhours.
            string TemplatePath = Server.MapPath("~/") + "File\\Excel\\";
            string cusInTemplatePath = TemplatePath + "Manhours_Actual_Month.xlsx";

            // A timestamp plus GUID gives each monthly export its own folder, as in the summary
            // export.
            string uploadfilepath = TemplatePath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";

            if (!Directory.Exists(uploadfilepath))
            {
                Directory.CreateDirectory(uploadfilepath);
            }
            string filePath = uploadfilepath + "out.xlsx";

            // Opened read-only; only the in-memory workbook is changed.
            FileStream cusInFileStream = new FileStream(cusInTemplatePath, FileMode.Open, FileAccess.Read);
            XSSFWorkbook workbook = new XSSFWorkbook(cusInFileStream, false);
            // This sheet name must exist in the monthly template or the row writes fail.
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("Actual_ManHour");
            // 创建一个字体样式
            var font = (XSSFFont)workbook.CreateFont();
            font.FontName = "sans-serif"; // 设置字体名称
            font.FontHeightInPoints = 10;
            // Same optional filters as the grid, sent to the monthly procedure.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@jobNo", this.txtJobNo.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtStartDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@statedate", this.txtStartDate.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtEndDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@enddate", this.txtEndDate.Text.Trim()));
            }
            SqlParameter[] parameter = listStr.ToArray();
            var tb = BLL.SQLHelper.GetDataTableRunProc("Proc_Month_OtherManhours", parameter);
            // With no rows the monthly template is returned with its sheet contents unchanged.
            if (tb.Rows.Count > 0)
            {
                #region 数据录入Sheet
                // Monthly layout: Months comes first and the other columns shift right by one,
                // with no ManHours column; only Hourss is numeric.
                int rowIndex = 1;
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    // Rows and cells are created only where the template has none.
                    if (sheet.GetRow(rowIndex) == null)
                    {
                        sheet.CreateRow(rowIndex);
                    }

                    if (sheet.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(0);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(0).SetCellValue(tb.Rows[i]["Months"].ToString());

                    // 设置单元格样式
                    sheet.GetRow(rowIndex)
                        .GetCell(0).CellStyle.SetFont(font);

                    if (sheet.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(1);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(1).SetCellValue(tb.Rows[i]["ProjectControl_JobNo"].ToString());
                    // 设置单元格样式
                    sheet.GetRow(rowIndex)
                        .GetCell(1).CellStyle.SetFont(font);
                    if (sheet.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(2);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(2).SetCellValue(tb.Rows[i]["ProjectControl_JobTitle"].ToString());

                    if (sheet.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(3);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(3).SetCellValue(tb.Rows[i]["ProjectControl_JobStatus"].ToString());

                    if (sheet.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(4);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(4).SetCellValue(tb.Rows[i]["Roles"].ToString());

                    if (sheet.GetRow(rowIndex).GetCell(5) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(5);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(5).SetCellValue(tb.Rows[i]["Account"].ToString());
                    if (sheet.GetRow(rowIndex).GetCell(6) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(6);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(6).SetCellValue(tb.Rows[i]["UserName"].ToString());

                    if (sheet.GetRow(rowIndex).GetCell(7) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(7);
                    }
                    sheet.GetRow(rowIndex)
                                    .GetCell(7).SetCellValue(Convert.ToDouble(tb.Rows[i]["Hourss"].ToString()));
                    rowIndex++;
                }
                #endregion
            }

            // 强制重新计算文件中的所有公式
            sheet.ForceFormulaRecalculation = true;
            // File.OpenWrite does not truncate, but the per-export folder makes out.xlsx a new
            // file.
            using (FileStream stm = File.OpenWrite(filePath))
            {
                workbook.Write(stm);
            }
            // The length is read from disk after the using block has closed the stream.
            FileInfo excel = new FileInfo(filePath);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "P07_Manhours_Actual_Report_" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", excel.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(excel.FullName);
            // Stops the page so nothing follows the file in the response.
            Response.End();
        }
        #endregion

        #region 取datatable
        /// <summary>
        /// 根据表名和语句取Datatable
        /// </summary>
        /// <param name="strSql">语句</param>
        /// <param name="tableName">表名</param>
        /// <param name="parameters">参数</param>
        /// <returns>DATATABLE</returns>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "", params SqlParameter[] parameters)
        {
            // The table is named only when a non-empty name is given; otherwise it stays unnamed.
            DataTable tb = string.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
            // The connection comes from Funs.ConnString; the using block disposes it even if
            // opening or filling throws.
            using (SqlConnection conn = new SqlConnection(Funs.ConnString))
            {
                try
                {
                    conn.Open();
                    // The text is run as plain SQL, so any values should be passed as parameters
                    // rather than joined into strInfo-style strings; each SqlParameter can belong
                    // to only one command's collection.
                    SqlCommand Command = new SqlCommand(strSql, conn);
                    Command.CommandType = CommandType.Text;
                    // Calling with no extra arguments gives an empty array, and an explicit null
                    // is skipped here.
                    if (parameters != null)
                    {
                        Command.Parameters.AddRange(parameters);
                    }
                    SqlDataAdapter da = new SqlDataAdapter(Command);
                    // The connection is already open, so Fill uses it and leaves it open; the
                    // finally block closes it.
                    da.Fill(tb);
                }
                finally
                {
                    conn.Close();
                }
            }
            return tb;
        }
        #endregion

        /// <summary>
        /// Asks CommonService for the button rights the current user holds on the menu with this
        /// fixed id; only the Export right is checked, and it unhides both export buttons.
        /// </summary>
        private void GetButtonPower()
        {
            List<string> buttons = CommonService.GetAllButtonList(this.CurrUser.UserId, "86C924AC-F3E2-4E5E-B835-096B0C561F12");
            // An empty list leaves both buttons as the markup defines them.
            if (buttons.Count() > 0)
            {
                if (buttons.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                    this.btnActual.Hidden = false;
                }
            }
        }
    }
}
