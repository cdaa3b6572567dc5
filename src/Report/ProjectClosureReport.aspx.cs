/*
 * Lists rows of View_Project_Closure_Report in a paged grid and exports them into a copy of an
 * Excel template. On the first request the page applies button rights, the page-size list and the
 * job status list, then binds. Search, paging, page-size and sort handlers each store their new
 * state on Grid1 and call BindGrid again, which reruns the query and pages the full result. Export
 * reads the same view through BLL.Funs.DB, applies the same two filters in memory, fills the
 * template row by row and streams the saved workbook back as a download.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace FineUIPro.Web.Report
{
    public partial class ProjectClosureReport : PageBase
    {
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; on postbacks the controls keep their state and
            // only the event handlers rebind.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // Syncs the page-size dropdown with the grid's configured PageSize so the two
                // agree before the first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                // Statuses come from the constant group ProjectPlanner-JobStatus; the displayed
                // text, not the value, is what BindGrid and the export compare against the view's
                // status column.
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                BLL.Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);
                this.BindGrid();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            /// 分页
            string strSql = @"SELECT * FROM View_Project_Closure_Report WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The status filter is skipped when the selected value is empty or the literal string
            // "null"; otherwise the selected item's trimmed text must equal
            // ProjectControl_JobStatus exactly.
            if (this.drpJobStatus.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpJobStatus.SelectedValue))
            {
                // Values travel as SqlParameters, so only these fixed clause strings are
                // concatenated into the query text.
                strSql += " AND ProjectControl_JobStatus = @JobStatus ";
                listStr.Add(new SqlParameter("@JobStatus", this.drpJobStatus.SelectedItem.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                // Job number is a prefix match: entering "P23" binds "P23%", which matches "P2301"
                // or "P23-A" but not "XP23". A % or _ typed by the user also acts as a LIKE
                // wildcard.
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // The whole filtered result is loaded. RecordCount is set from it first so the pager
            // knows the total, then GetPagedDataTable cuts out the rows for the grid's current
            // page settings.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable sourceTable = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = sourceTable;
            Grid1.DataBind();
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // PageIndex has to be stored before BindGrid, because the paging step reads it from
            // Grid1.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 分页条数下拉事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values are parsed as integers; the new size takes effect on the rebind
            // that follows.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The SQL in BindGrid adds no ORDER BY, so the field and direction stored here on
            // Grid1 are the only sort input the binding receives.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        /// <summary>
        /// 导出按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, System.EventArgs e)
        {
            // Each export is written under File\Excel\ into a folder named after the current time
            // and a unique suffix. The template file itself is only read.
            string initFile = Server.MapPath("~/") + "File\\Excel\\";
            string sourceFile = initFile + "Project_Closure_Report.xlsx";
            // Folder name is the yyyyMMddHHmmss timestamp, an underscore and a 32-hex-digit GUID
            // (format "N"), so exports started in the same second still get separate folders.
            string newFileName = initFile + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            if (!Directory.Exists(newFileName))
            {
                Directory.CreateDirectory(newFileName);
            }
            string newFile = newFileName + "out.xlsx";

            // The template is opened read-only; every change below happens in the in-memory
            // workbook, which is written to newFile afterwards.
            NPOI.XSSF.UserModel.XSSFWorkbook wk = new NPOI.XSSF.UserModel.XSSFWorkbook(new FileStream(sourceFile, FileMode.Open, FileAccess.Read), false);
            // The sheet name must match the template exactly; otherwise sheet is null and the
            // first row access throws.
            NPOI.XSSF.UserModel.XSSFSheet sheet = (NPOI.XSSF.UserModel.XSSFSheet)wk.GetSheet("Project_Closure_Report");
            //字体
            NPOI.XSSF.UserModel.XSSFFont fontStyle = (NPOI.XSSF.UserModel.XSSFFont)wk.CreateFont();
            // One font object serves the whole export, since each CreateFont call adds an entry to
            // the workbook.
            fontStyle.FontName = "sans-serif";
            fontStyle.FontHeightInPoints = 10;
            // 日期格式
            NPOI.SS.UserModel.IDataFormat dataformat1 = wk.CreateDataFormat();
            NPOI.SS.UserModel.ICellStyle style1 = wk.CreateCellStyle();
            // style1 shows a stored DateTime as year/month/day without leading zeros; every
            // date-valued column below shares it.
            style1.DataFormat = dataformat1.GetFormat("yyyy/m/d");

            //黄色
            NPOI.XSSF.UserModel.XSSFCellStyle styleYellow = (NPOI.XSSF.UserModel.XSSFCellStyle)wk.CreateCellStyle();
            styleYellow.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
            NPOI.XSSF.UserModel.XSSFColor xSSFColor = new NPOI.XSSF.UserModel.XSSFColor();
            byte[] rgb = new byte[] { 244, 164, 96 };
            xSSFColor.SetRgb(rgb);
            styleYellow.SetFillForegroundColor(xSSFColor);

            // Loads the whole view sorted by job number descending, then narrows it in memory with
            // the same two filters BindGrid applies in SQL.
            var ds = BLL.Funs.DB.View_Project_Closure_Report.OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            if (drpJobStatus.SelectedValue != "null" && !string.IsNullOrEmpty(drpJobStatus.SelectedValue))
            {
                ds = ds.Where(x => x.ProjectControl_JobStatus == drpJobStatus.SelectedItem.Text.Trim()).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // Unlike the SQL LIKE in BindGrid, this prefix test is ordinal and
                // case-insensitive, and rows with a null job number are dropped before StartsWith
                // is called.
                ds = ds.Where(x => x.ProjectControl_JobNo != null && x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
            }
            // With no matching rows the template is saved and sent back without data rows.
            if (ds.Count > 0)
            {
                // Data starts at row index 1, leaving row 0 as the template has it.
                int rows = 1;
                foreach (var y in ds)
                {
                    // Rows and cells are fetched and created only when missing, so formatting
                    // already present in template cells is kept; every column repeats this
                    // get-or-create step before writing.
                    if (sheet.GetRow(rows) == null)
                    {
                        sheet.CreateRow(rows);
                    }
                    if (sheet.GetRow(rows).GetCell(0) == null)
                    {
                        sheet.GetRow(rows).CreateCell(0);
                    }
                    sheet.GetRow(rows).GetCell(0).SetCellValue(y.ProjectControl_JobNo);
                    // SetFont changes the CellStyle object the cell points to, and NPOI styles
                    // belong to the workbook, so every cell using that same style picks up this
                    // font.
                    sheet.GetRow(rows).GetCell(0).CellStyle.SetFont(fontStyle);
                    if (sheet.GetRow(rows).GetCell(1) == null)
                    {
                        sheet.GetRow(rows).CreateCell(1);
                    }
                    sheet.GetRow(rows).GetCell(1).SetCellValue(y.ProjectControl_JobType);
                    if (sheet.GetRow(rows).GetCell(2) == null)
                    {
                        sheet.GetRow(rows).CreateCell(2);
                    }
                    sheet.GetRow(rows).GetCell(2).SetCellValue(y.ProjectControl_LeadByName);
                    if (sheet.GetRow(rows).GetCell(3) == null)
                    {
                        sheet.GetRow(rows).CreateCell(3);
                    }
                    sheet.GetRow(rows).GetCell(3).SetCellValue(y.ProjectControl_JobTitle);

                    if (sheet.GetRow(rows).GetCell(4) == null)
                    {
                        sheet.GetRow(rows).CreateCell(4);
                    }
                    // Budget is written as text: {0:N} uses the current culture with two decimals,
                    // so 1234.5 becomes "1,234.50" under en-US, and a missing budget becomes the
                    // text "0".
                    sheet.GetRow(rows).GetCell(4).SetCellValue(y.ProjectControl_OrginalBudget.HasValue ? string.Format("{0:N}", y.ProjectControl_OrginalBudget) : "0");

                    if (sheet.GetRow(rows).GetCell(5) == null)
                    {
                        sheet.GetRow(rows).CreateCell(5);
                    }
                    sheet.GetRow(rows).GetCell(5).SetCellValue(y.ProjectControl_ProjectManager);
                    if (sheet.GetRow(rows).GetCell(6) == null)
                    {
                        sheet.GetRow(rows).CreateCell(6);
                    }
                    sheet.GetRow(rows).GetCell(6).SetCellValue(y.ProjectControl_JobStatus);
                    if (sheet.GetRow(rows).GetCell(7) == null)
                    {
                        sheet.GetRow(rows).CreateCell(7);
                    }
                    // Columns 7, 8, 9, 14 and 15 are written as real dates with style1; when the
                    // value is null the cell is created but left as the template had it.
                    if (y.CompletedDate.HasValue)
                    {
                        sheet.GetRow(rows).GetCell(7).SetCellValue(y.CompletedDate.Value);
                        sheet.GetRow(rows).GetCell(7).CellStyle = style1;
                    }
                    if (sheet.GetRow(rows).GetCell(8) == null)
                    {
                        sheet.GetRow(rows).CreateCell(8);
                    }
                    if (y.CloseDate.HasValue)
                    {
                        sheet.GetRow(rows).GetCell(8).SetCellValue(y.CloseDate.Value);
                        sheet.GetRow(rows).GetCell(8).CellStyle = style1;
                    }
                    if (sheet.GetRow(rows).GetCell(9) == null)
                    {
                        sheet.GetRow(rows).CreateCell(9);
                    }
                    if (y.AsBuiltReceived.HasValue)
                    {
                        sheet.GetRow(rows).GetCell(9).SetCellValue(y.AsBuiltReceived.Value);
                        sheet.GetRow(rows).GetCell(9).CellStyle = style1;
                    }
                    if (sheet.GetRow(rows).GetCell(10) == null)
                    {
                        sheet.GetRow(rows).CreateCell(10);
                    }
                    // For MOC and Other jobs a missing MC signed date shows "N/A"; for every other
                    // job type it stays blank. Present dates are written as zero-padded yyyy/MM/dd
                    // text, not as date values.
                    if (y.ProjectControl_JobType == "MOC" || y.ProjectControl_JobType == "Other")
                    {
                        sheet.GetRow(rows).GetCell(10).SetCellValue(y.MC_Signed.HasValue ? string.Format("{0:yyyy/MM/dd}", y.MC_Signed) : "N/A");
                    }
                    else
                    {
                        sheet.GetRow(rows).GetCell(10).SetCellValue(y.MC_Signed.HasValue ? string.Format("{0:yyyy/MM/dd}", y.MC_Signed) : "");
                    }
                    if (sheet.GetRow(rows).GetCell(11) == null)
                    {
                        sheet.GetRow(rows).CreateCell(11);
                    }
                    // Column 11 (RFSU) follows the same MOC/Other "N/A" rule as column 10.
                    if (y.ProjectControl_JobType == "MOC" || y.ProjectControl_JobType == "Other")
                    {
                        sheet.GetRow(rows).GetCell(11).SetCellValue(y.RFSU.HasValue ? string.Format("{0:yyyy/MM/dd}", y.RFSU) : "N/A");
                    }
                    else
                    {
                        sheet.GetRow(rows).GetCell(11).SetCellValue(y.RFSU.HasValue ? string.Format("{0:yyyy/MM/dd}", y.RFSU) : "");
                    }
                    if (sheet.GetRow(rows).GetCell(12) == null)
                    {
                        sheet.GetRow(rows).CreateCell(12);
                    }
                    // A CM_Punch_CKilledDate1 equal to the fixed date parsed here marks the column
                    // as not applicable and takes precedence over job type; otherwise the shown
                    // date comes from CM_Punch_CKilledDate, a different field, with the MOC/Other
                    // "N/A" rule.
                    if (y.CM_Punch_CKilledDate1.HasValue && Convert.ToDateTime(y.CM_Punch_CKilledDate1) == Convert.ToDateTime("1900-01-01"))
                    {
                        sheet.GetRow(rows).GetCell(12).SetCellValue("不适用");
                    }
                    else if (y.ProjectControl_JobType == "MOC" || y.ProjectControl_JobType == "Other")
                    {
                        sheet.GetRow(rows).GetCell(12).SetCellValue(y.CM_Punch_CKilledDate.HasValue ? string.Format("{0:yyyy/MM/dd}", y.CM_Punch_CKilledDate) : "N/A");
                    }
                    else
                    {
                        sheet.GetRow(rows).GetCell(12).SetCellValue(y.CM_Punch_CKilledDate.HasValue ? string.Format("{0:yyyy/MM/dd}", y.CM_Punch_CKilledDate) : "");
                    }

                    if (sheet.GetRow(rows).GetCell(13) == null)
                    {
                        sheet.GetRow(rows).CreateCell(13);
                    }
                    // This rule is the reverse of the columns above: only Projects jobs leave a
                    // missing FC date blank, and every other type, MOC and Other included, shows
                    // "N/A".
                    if (y.ProjectControl_JobType == "Projects")
                    {
                        sheet.GetRow(rows).GetCell(13).SetCellValue(y.FC_Signed.HasValue ? string.Format("{0:yyyy/MM/dd}", y.FC_Signed) : "");
                    }
                    else
                    {
                        sheet.GetRow(rows).GetCell(13).SetCellValue(y.FC_Signed.HasValue ? string.Format("{0:yyyy/MM/dd}", y.FC_Signed) : "N/A");
                    }

                    if (sheet.GetRow(rows).GetCell(14) == null)
                    {
                        sheet.GetRow(rows).CreateCell(14);
                    }
                    if (y.Business_Colsed.HasValue)
                    {
                        sheet.GetRow(rows).GetCell(14).SetCellValue(y.Business_Colsed.Value);
                        sheet.GetRow(rows).GetCell(14).CellStyle = style1;
                    }
                    if (sheet.GetRow(rows).GetCell(15) == null)
                    {
                        sheet.GetRow(rows).CreateCell(15);
                    }
                    if (y.MD_Updated.HasValue)
                    {
                        sheet.GetRow(rows).GetCell(15).SetCellValue(y.MD_Updated.Value);
                        sheet.GetRow(rows).GetCell(15).CellStyle = style1;
                    }
                    if (sheet.GetRow(rows).GetCell(16) == null)
                    {
                        sheet.GetRow(rows).CreateCell(16);
                    }
                    // Registration date shows "N/A" only for Other jobs; MOC and the rest leave it
                    // blank when missing.
                    if (y.ProjectControl_JobType == "Other")
                    {
                        sheet.GetRow(rows).GetCell(16).SetCellValue(y.Date_of_Registeration.HasValue ? string.Format("{0:yyyy/MM/dd}", y.Date_of_Registeration) : "N/A");
                    }
                    else
                    {
                        sheet.GetRow(rows).GetCell(16).SetCellValue(y.Date_of_Registeration.HasValue ? string.Format("{0:yyyy/MM/dd}", y.Date_of_Registeration) : "");
                    }
                    rows++;
                }
            }
            // Makes Excel recalculate all formulas on open, so template formulas reflect the rows
            // just written.
            sheet.ForceFormulaRecalculation = true;
            // File.OpenWrite creates out.xlsx in the new folder; the stream is closed before the
            // file's length is read for Content-Length.
            using (FileStream fs = File.OpenWrite(newFile))
            {
                wk.Write(fs);//向打开的这个xls文件中写入并保存。
            }

            FileInfo fileInfo = new FileInfo(newFile);
            // Clear drops any page output buffered so far, so the body holds only the workbook
            // bytes.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // 添加头信息，为"文件下载/另存为"对话框指定默认文件名
            Response.AddHeader("Content-Disposition", "attachment; filename=P04_Project_Closure_Report_" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            // 添加头信息，指定文件大小，让浏览器能够显示下载进度
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            // 指定返回的是一个不能被客户端读取的流，必须被下载
            Response.ContentType = "application/ms-excel";
            // 把文件流发送到客户端
            Response.WriteFile(fileInfo.FullName);
            // Response.End stops the request here, so no page rendering is appended after the file
            // bytes.
            Response.End();
        }


        /// <summary>
        /// 查询DataTable
        /// </summary>
        /// <param name="strSql">Sql语句</param>
        /// <param name="tableName">表名</param>
        /// <param name="parameters">参数</param>
        /// <returns>DataTable</returns>
        public static System.Data.DataTable GetDataTableNameRunText(string strSql, string tableName = "", params System.Data.SqlClient.SqlParameter[] parameters)
        {
            // Runs strSql as plain text with the given parameters and returns the filled table,
            // named tableName when one is given and unnamed otherwise.
            System.Data.DataTable table;
            if (string.IsNullOrEmpty(tableName))
            {
                table = new System.Data.DataTable();
            }
            else
            {
                table = new System.Data.DataTable(tableName);
            }
            // The using block and the finally both close the connection, so it is released even
            // when Open or Fill throws; the exception still reaches the caller.
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(BLL.Funs.ConnString))
            {
                try
                {
                    conn.Open();
                    System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
                    cmd.CommandType = System.Data.CommandType.Text;
                    // Passing null explicitly is allowed here; when no parameters are given,
                    // params supplies an empty array.
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(cmd);
                    adapter.Fill(table);

                }
                finally
                { conn.Close(); }
            }
            return table;
        }

        /// <summary>
        /// 权限按钮方法
        /// </summary>
        private void GetButtonPower()
        {
            // Rights are looked up for the current user under this page's fixed menu id. The
            // method only ever unhides Export, so when "Export" is absent the button keeps
            // whatever Hidden value it already has.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "10B14154-1325-43C5-A815-68294054906E");
            //导出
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
