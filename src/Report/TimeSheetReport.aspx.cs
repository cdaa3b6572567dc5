/*
 * Shows a time sheet report in a paged, sortable grid and offers two exports. BindGrid and
 * btnExport_Click both call Proc_TimeSheetReport with an optional month and an optional work
 * center filter; the grid keeps the full result and binds one page, and a change to either filter
 * or the pager rebinds at once. btnExport_Click copies every row into a template workbook,
 * deriving an activity code in column 6 from the Type, ActType and IsThirdParty fields. The other
 * export goes through Window1: when the column picker closes, its close argument names the
 * columns, the grid is rebound with a very large page size, and those columns are sent as an HTML
 * table with an .xls name.
 */
using BLL;
using FineUIPro;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;

namespace FineUIPro.Web.Report
{
    public partial class TimeSheetReport : PageBase
    {
        #region Load页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // First-request setup: permissions, the work center list and the page-size dropdown
            // are set before the first bind, and btnSelectColumns gets client script that opens
            // TimeSheetReportSelectColumn.aspx in Window1.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                BLL.DepartService.InitCTEDepartDropDownList(this.drpWorkCenter, false);
                this.btnSelectColumns.OnClientClick = Window1.GetShowReference("TimeSheetReportSelectColumn.aspx");   //选择列按钮
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The month text is sent as typed after trimming; an empty box sends no @YearMonths.
            if (!string.IsNullOrEmpty(this.txtMonth.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@YearMonths", this.txtMonth.Text.Trim()));
            }

            // The work center is sent by its display text, not its value; the "null" value or the
            // "CTE" item means no work center filter.
            if (this.drpWorkCenter.SelectedValue != "null" && this.drpWorkCenter.SelectedItem.Text != "CTE")
            {
                listStr.Add(new SqlParameter("@WorkCenter", this.drpWorkCenter.SelectedItem.Text.Trim()));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunProc("Proc_TimeSheetReport", parameter);
            // RecordCount is the size of the whole result, set before GetPagedDataTable cuts it to
            // one page for Grid1.
            this.Grid1.RecordCount = tb.Rows.Count;
            DataTable source = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = source;
            Grid1.DataBind();
        }

        /// <summary>
        /// Filter changes rebind immediately; this page has no separate search button, so both the
        /// dropdown and the month box trigger BindGrid.
        /// </summary>
        protected void DropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void txtMonth_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 分页、排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The query is rerun on each page change and the requested page is cut from the fresh
            // result.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 页数变换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 needs numeric item values; the size goes on Grid1 before rebinding
            // so BindGrid's paging uses it.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort settings are stored on Grid1, which BindGrid passes to GetPagedDataTable, and
            // the query is rerun.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion


        #region 选择列
        /// <summary>
        /// 选择列窗体关闭事件，导出Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // The response is cleared and given its attachment header before any content, so the
            // output downloads as an .xls file named "TimeSheet Report" plus
            // Funs.GetNewFileName(), URL-encoded as UTF-8.
            Response.ClearContent();
            string excelName = Funs.GetNewFileName();
            Response.AddHeader("content-disposition",
             "attachment; filename=" + HttpUtility.UrlEncode("TimeSheet Report" + excelName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;

            // PageSize is raised to 100000 before rebinding so that Grid1.Rows, which
            // GetGridTableHtml reads, comes from one page of up to 100000 rows instead of the
            // normal page size.
            this.Grid1.PageSize = 100000;
            BindGrid();
            // The close argument is a '#'-separated list of header texts, so "Month#Hours" becomes
            // ["Month", "Hours"]; Response.End then stops the page so nothing follows the table.
            Response.Write(GetGridTableHtml(this.Grid1, e.CloseArgument.Split('#')));
            Response.End();
        }

        /// <summary>
        /// 设置输出文本样式
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid, string[] columns)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<meta http-equiv=\"Content-Type\" content=\"application/vnd.ms-excel;charset=utf-8\"/>"); //解决Excel出现乱码
            // columnIndexList records, in grid column order, the ColumnIndex of each column whose
            // HeaderText is in the chosen list; unknown names are ignored, and the order of the
            // list does not change the output column order.
            List<string> columnList = new List<string>(columns);
            List<int> columnIndexList = new List<int>();

            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            sb.Append("<tr>");
            foreach (FineUIPro.GridColumn column in grid.Columns)
            {
                if (columnList.Contains(column.HeaderText))
                {
                    sb.AppendFormat("<td>{0}</td>", column.HeaderText);
                    columnIndexList.Add(column.ColumnIndex);
                }
            }
            sb.Append("</tr>");
            // Values of each row are walked by position, and a value is written only when its
            // position itemIndex equals one of the recorded ColumnIndex values.
            foreach (FineUIPro.GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                int itemIndex = 0;

                foreach (object value in row.Values)
                {
                    if (columnIndexList.Contains(itemIndex))
                    {
                        string cellText = value.ToString();
                        // A template column's value is Grid.TEMPLATE_PLACEHOLDER_PREFIX followed
                        // by a control id; that id locates the control in the row, and its
                        // rendered HTML replaces the placeholder.
                        if (cellText.StartsWith(Grid.TEMPLATE_PLACEHOLDER_PREFIX))
                        {
                            string columnId = cellText.Substring(Grid.TEMPLATE_PLACEHOLDER_PREFIX.Length);
                            Control ctrl = row.FindControl(columnId);
                            cellText = GetRenderedHtmlSource(ctrl);
                        }
                        sb.AppendFormat("<td>{0}</td>", cellText);
                    }
                    itemIndex++;
                }

                sb.Append("</tr>");
            }
            sb.Append("</table>");

            return sb.ToString();
        }

        /// <summary>
        /// 将一个控件转成输出文本
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        private string GetRenderedHtmlSource(Control ctrl)
        {
            // Renders the control through an HtmlTextWriter over a StringWriter and returns the
            // text; a null control, such as an id not found in the row, gives String.Empty.
            if (ctrl != null)
            {
                using (StringWriter sw = new StringWriter())
                {
                    using (HtmlTextWriter htw = new HtmlTextWriter(sw))
                    {
                        ctrl.RenderControl(htw);
                        return sw.ToString();
                    }
                }
            }
            return String.Empty;
        }
        #endregion


        #region 导出
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Reads the template Time_Sheet_Report.xlsx from File\Excel and writes each export
            // into its own folder, named by the time to the second and a GUID, so the template
            // itself is never overwritten.
            string path = Server.MapPath("~/") + @"File\Excel\";
            string hz = path + @"Time_Sheet_Report.xlsx";
            string filePath = path + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + @"\";
            if (!System.IO.Directory.Exists(filePath))
            {
                System.IO.Directory.CreateDirectory(filePath);
            }

            string newUrl = filePath + @"out.xlsx";
            FileStream files = new FileStream(hz, FileMode.Open, FileAccess.Read);
            IWorkbook workbook = new XSSFWorkbook(files, false);
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("Time_Sheet_Report");
            XSSFFont displayFont = (XSSFFont)workbook.CreateFont();
            displayFont.FontName = "sans-serif";
            displayFont.FontHeightInPoints = 10;

            // One shared centered style with the 10-point sans-serif font goes on columns 5, 6, 8
            // and 9, and on column 7 when it has hours.
            ICellStyle dataStyle = workbook.CreateCellStyle();
            dataStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;     //垂直对齐方式
            dataStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;           //水平对齐方式
            dataStyle.SetFont(displayFont);

            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtMonth.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@YearMonths", this.txtMonth.Text.Trim()));
            }

            // Unlike BindGrid, this also skips an empty selected value; otherwise the filters
            // match, and the work center is again sent by its text.
            if (this.drpWorkCenter.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpWorkCenter.SelectedValue) && this.drpWorkCenter.SelectedItem.Text != "CTE")
            {
                listStr.Add(new SqlParameter("@WorkCenter", this.drpWorkCenter.SelectedItem.Text.Trim()));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunProc("Proc_TimeSheetReport", parameter);
            if (tb.Rows.Count > 0)
            {
                // n is the sheet row index starting at 1, leaving row 0 as the template has it;
                // row i of tb lands on sheet row i + 1.
                int n = 1;
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    if (sheet.GetRow(n) == null)
                    {
                        sheet.CreateRow(n);
                    }

                    if (sheet.GetRow(n).GetCell(0) == null)
                    {
                        sheet.GetRow(n).CreateCell(0);
                    }

                    sheet.GetRow(n).GetCell(0).SetCellValue(tb.Rows[i]["Months"].ToString());
                    sheet.GetRow(n).GetCell(0).CellStyle.SetFont(displayFont);
                    if (sheet.GetRow(n).GetCell(1) == null)
                    {
                        sheet.GetRow(n).CreateCell(1);
                    }

                    sheet.GetRow(n).GetCell(1).SetCellValue(tb.Rows[i]["JobTitle"].ToString());
                    if (sheet.GetRow(n).GetCell(2) == null)
                    {
                        sheet.GetRow(n).CreateCell(2);
                    }

                    sheet.GetRow(n).GetCell(2).SetCellValue(tb.Rows[i]["Account"].ToString());
                    // Op and SubOp cells are created and written only for non-empty values, so an
                    // empty value leaves the cell as the template had it.
                    if (!string.IsNullOrEmpty(tb.Rows[i]["Op"].ToString()))
                    {
                        if (sheet.GetRow(n).GetCell(3) == null)
                        {
                            sheet.GetRow(n).CreateCell(3);
                        }

                        sheet.GetRow(n).GetCell(3).SetCellValue(tb.Rows[i]["Op"].ToString());
                    }

                    if (!string.IsNullOrEmpty(tb.Rows[i]["SubOp"].ToString()))
                    {
                        if (sheet.GetRow(n).GetCell(4) == null)
                        {
                            sheet.GetRow(n).CreateCell(4);
                        }

                        sheet.GetRow(n).GetCell(4).SetCellValue(tb.Rows[i]["SubOp"].ToString());
                    }

                    if (sheet.GetRow(n).GetCell(5) == null)
                    {
                        sheet.GetRow(n).CreateCell(5);
                    }

                    sheet.GetRow(n).GetCell(5).SetCellValue(tb.Rows[i]["WorkCtr"].ToString());
                    sheet.GetRow(n).GetCell(5).CellStyle = dataStyle;
                    if (sheet.GetRow(n).GetCell(6) == null)
                    {
                        sheet.GetRow(n).CreateCell(6);
                    }

                    // Column 6 holds an activity code: when Type contains T01_OverTime,
                    // T02_OverTime or T03_OverTime (checked in that order), digit 1, 2 or 3 is
                    // appended to ActType if ActType contains "2", or if it contains "1" and
                    // IsThirdParty equals "是". E.g. Type "T02_OverTime" with ActType "A2" gives
                    // "A22"; ActType "A1" with any other IsThirdParty writes nothing. If ActType
                    // holds both digits, the second write repeats the same value.
                    if (tb.Rows[i]["Type"].ToString().Contains("T01_OverTime"))
                    {
                        string s = tb.Rows[i]["ActType"].ToString();
                        if (s.Contains("2"))
                        {
                            string b = s + "1";
                            sheet.GetRow(n).GetCell(6).SetCellValue(b);
                        }

                        if (s.Contains("1"))
                        {
                            string b = tb.Rows[i]["IsThirdParty"].ToString();
                            if (b != "" && b == "是")
                            {
                                string a = s + "1";
                                sheet.GetRow(n).GetCell(6).SetCellValue(a);
                            }
                        }
                    }
                    else if (tb.Rows[i]["Type"].ToString().Contains("T02_OverTime"))
                    {
                        string s = tb.Rows[i]["ActType"].ToString();
                        if (s.Contains("2"))
                        {
                            string b = s + "2";
                            sheet.GetRow(n).GetCell(6).SetCellValue(b);
                        }

                        if (s.Contains("1"))
                        {
                            string b = tb.Rows[i]["IsThirdParty"].ToString();
                            if (b != "" && b == "是")
                            {
                                string a = s + "2";
                                sheet.GetRow(n).GetCell(6).SetCellValue(a);
                            }
                        }
                    }
                    else if (tb.Rows[i]["Type"].ToString().Contains("T03_OverTime"))
                    {
                        string s = tb.Rows[i]["ActType"].ToString();
                        if (s.Contains("2"))
                        {
                            string b = s + "3";
                            sheet.GetRow(n).GetCell(6).SetCellValue(b);
                        }

                        if (s.Contains("1"))
                        {
                            string b = tb.Rows[i]["IsThirdParty"].ToString();
                            if (b != "" && b == "是")
                            {
                                string a = s + "3";
                                sheet.GetRow(n).GetCell(6).SetCellValue(a);
                            }
                        }
                    }
                    else
                    {
                        // Types with none of the three overtime markers show ActType unchanged.
                        sheet.GetRow(n).GetCell(6).SetCellValue(tb.Rows[i]["ActType"].ToString());
                    }

                    // The style is applied to cell 6 even when no code was written above.
                    sheet.GetRow(n).GetCell(6).CellStyle = dataStyle;
                    if (!string.IsNullOrEmpty(tb.Rows[i]["Hours"].ToString()))
                    {
                        if (sheet.GetRow(n).GetCell(7) == null)
                        {
                            sheet.GetRow(n).CreateCell(7);
                        }

                        sheet.GetRow(n).GetCell(7).SetCellValue(Convert.ToDouble(tb.Rows[i]["Hours"]));
                        sheet.GetRow(n).GetCell(7).CellStyle = dataStyle;
                    }

                    if (sheet.GetRow(n).GetCell(8) == null)
                    {
                        sheet.GetRow(n).CreateCell(8);
                    }

                    // Column 8 repeats the raw Type, so the overtime marker behind column 6's
                    // suffix stays visible.
                    sheet.GetRow(n).GetCell(8).SetCellValue(tb.Rows[i]["Type"].ToString());
                    sheet.GetRow(n).GetCell(8).CellStyle = dataStyle;
                    if (sheet.GetRow(n).GetCell(9) == null)
                    {
                        sheet.GetRow(n).CreateCell(9);
                    }

                    sheet.GetRow(n).GetCell(9).SetCellValue(tb.Rows[i]["UserName"].ToString());
                    sheet.GetRow(n).GetCell(9).CellStyle = dataStyle;
                    if (sheet.GetRow(n).GetCell(10) == null)
                    {
                        sheet.GetRow(n).CreateCell(10);
                    }

                    // PlanedHours and ActualHours are converted without an empty check; a DBNull
                    // value throws, so the procedure must fill both for every row.
                    sheet.GetRow(n).GetCell(10).SetCellValue(Convert.ToDouble(tb.Rows[i]["PlanedHours"]));
                    if (sheet.GetRow(n).GetCell(11) == null)
                    {
                        sheet.GetRow(n).CreateCell(11);
                    }

                    sheet.GetRow(n).GetCell(11).SetCellValue(Convert.ToDouble(tb.Rows[i]["ActualHours"]));
                    n++;
                }
            }

            // Asks Excel to recalculate any template formulas on open, since cell values were
            // changed by code.
            sheet.ForceFormulaRecalculation = true;
            // The using block closes out.xlsx before its length is read for the Content-Length
            // header.
            using (System.IO.FileStream writefile = System.IO.File.OpenWrite(newUrl))
            {
                workbook.Write(writefile, false);
            }

            System.IO.FileInfo DownloadFile = new System.IO.FileInfo(newUrl);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;

            // 添加头信息，为"文件下载/另存为"对话框指定默认文件名
            Response.AddHeader("Content-Disposition", "attachment; filename=P11_Time_Sheet_Report_" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));

            // 添加头信息，指定文件大小，让浏览器能够显示下载进度
            Response.AddHeader("Content-Length", DownloadFile.Length.ToString());

            // 指定返回的是一个不能被客户端读取的流，必须被下载
            Response.ContentType = "application/ms-excel";

            // 把文件流发送到客户端
            Response.WriteFile(DownloadFile.FullName);

            // 停止页面的执行
            Response.End();
        }
        #endregion


        #region 执行返回值为table的SQL语句
        /// <summary>
        /// 执行返回值为Table的sql语句
        /// </summary>
        /// <param name="strSql">sql语句</param>
        /// <returns>表</returns>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "", params SqlParameter[] parameters)
        {
            // An empty or null tableName gives an unnamed table; parameters are added only when
            // the array is not null. The finally closes the connection even if Fill throws, and
            // the exception still reaches the caller.
            DataTable dt = string.IsNullOrEmpty(tableName) ? (new DataTable()) : (new DataTable(tableName));
            using (SqlConnection cn = new SqlConnection(Funs.ConnString))
            {
                try
                {
                    cn.Open();
                    SqlCommand cmd = new SqlCommand(strSql, cn);
                    cmd.CommandType = CommandType.Text;
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }

                    SqlDataAdapter sda = new SqlDataAdapter(cmd);
                    sda.Fill(dt);
                }
                finally
                {
                    cn.Close();
                }
            }

            return dt;
        }
        #endregion

        #region 获取按钮权限
        private void GetButtonPower()
        {
            // Both btnExport and btnSelectColumns depend on the single "Export" permission under
            // this page's fixed identifier; they are only ever shown here, never hidden.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "53057208-5EDE-4972-8570-25183AB9DB63");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                    this.btnSelectColumns.Hidden = false;
                }
            }
        }
        #endregion
    }
}
