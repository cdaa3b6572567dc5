/*
 * Shows one month of project cost figures in a paged grid and exports them into a copy of an Excel
 * template. The first request applies button rights, fills the BU and job type lists, sets the
 * month to the current yyyy-MM and binds. Search, paging, page-size and sort handlers update Grid1
 * and call BindGrid again. BindGrid joins Editor_CostReport to Editor_EProject in SQL and derives
 * the budget, commitment and completion columns there, while the export reads
 * View_Report_ProjectCostReport, filters it in memory and streams the saved workbook.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Report
{
    public partial class ProjectCostReport : PageBase
    {
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; postbacks keep the controls' state.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                this.drpBU.DataTextField = "DepartName";
                this.drpBU.DataValueField = "DepartId";
                // The BU list stores DepartId as its value, but both the grid and the export
                // filter compare the department name (item text) with ProjectControl_BUCode.
                this.drpBU.DataSource = BLL.DepartService.GetDepartList();
                this.drpBU.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpBU);
                BLL.ConstService.InitConstValueDropDownList(this.drpJobType, "ProjectPlanner-JobType", true);
                // Defaulting the month makes the first bind show the current month, because
                // BindGrid always applies the month filter.
                this.txtMonth.Text = string.Format("{0:yyyy-MM}", System.DateTime.Now);
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            /// 分页
            string strSql = @"SELECT costReport.CostReportId,
                                     costReport.EProjectId,
                                     costReport.Monthly,
                                     (costReport.OrginalBudget+costReport.ChangedBudget) as OrginalBudget,
                                     costReport.ChangedBudget,
                                     costReport.ActualCost,
                                     (costReport.CommittedPRPO + costReport.CommittedSSRs) AS Commitment,
                                     costReport.CostToComplete,
                                     (CASE WHEN costReport.OrginalBudget > 0 
									then CONVERT(nvarchar(10),CONVERT(DECIMAL(18,2),(CONVERT(DECIMAL(18,2),costReport.CommittedPRPO + costReport.CommittedSSRs + costReport.ActualCost)/CONVERT(DECIMAL(18,2),costReport.OrginalBudget)*100)))+'%'
									else '0.00%' end) as CostCompeted,
                                     eProject.ProjectControl_JobNo,
                                     eProject.ProjectControl_BUCode,
                                     eProject.ProjectControl_JobType,
                                     eProject.ProjectControl_JobTitle,
                                     eProject.ProjectControl_ProjectManager,
                                     eProject.ProjectControl_ConstManager,
                                     eProject.ProjectControl_JobStatus,
                                     CONVERT(NVARCHAR(10),eProject.PM_MA_ProjectApproval,23) as PM_MA_ProjectApproval FROM dbo.Editor_CostReport AS costReport LEFT JOIN dbo.Editor_EProject AS eProject ON eProject.EProjectId = costReport.EProjectId WHERE costReport.Monthly = @monthly ";
            // In the SELECT, OrginalBudget is returned as original plus changed budget, Commitment
            // is CommittedPRPO plus CommittedSSRs, and CostCompeted is (commitment + actual)
            // divided by the original budget alone, times 100, as text. For example, PRPO 200,
            // SSRs 50, actual 250 and original 1000 give 500/1000*100 = "50.00%". A non-positive
            // original budget yields "0.00%" and avoids a division by zero. Style 23 turns the
            // approval date into yyyy-mm-dd text.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Monthly is compared as text with the box's trimmed content, so an empty box binds an
            // empty string rather than dropping the filter.
            listStr.Add(new SqlParameter("@monthly", this.txtMonth.Text.Trim()));
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // Because of the LEFT JOIN, cost rows without a matching project come back with
                // null project columns; any project filter below excludes them.
                strSql += " AND eProject.ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }
            if (this.drpBU.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpBU.SelectedValue))
            {
                strSql += " AND eProject.ProjectControl_BUCode=@buCode ";
                // Compares the selected department's name, not its DepartId, with the BU code
                // column.
                listStr.Add(new SqlParameter("@buCode", this.drpBU.SelectedItem.Text));
            }
            if (this.drpJobType.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpJobType.SelectedValue))
            {
                strSql += " AND eProject.ProjectControl_JobType=@jobType ";
                // The job type filter also compares the item text, skipping it when the value is
                // empty or "null".
                listStr.Add(new SqlParameter("@jobType", this.drpJobType.SelectedItem.Text));
            }
            // Job number ascending is the base order of the table handed to the paging step.
            strSql += " ORDER BY eProject.ProjectControl_JobNo ";
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount comes from the full result before GetPagedDataTable takes the current
            // page's rows.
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
            // PageIndex is stored before rebinding because the paging step reads it from Grid1.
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
            // The new size is parsed from the dropdown and used by the rebind.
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
            // Sort settings are only stored on Grid1; the SQL keeps its own ORDER BY on job
            // number.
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
            // Output goes into a folder of its own (time and unique suffix) under File\Excel\. The
            // template is never written.
            string initFile = Server.MapPath("~/") + "File\\Excel\\";
            string sourceFile = initFile + "Project_Cost_Report.xlsx";
            // Each export gets its own folder named by timestamp plus GUID under File\Excel\.
            string newFileName = initFile + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            if (!Directory.Exists(newFileName))
            {
                Directory.CreateDirectory(newFileName);
            }
            string newFile = newFileName + "out.xlsx";

            // The template is opened read-only and changed only in memory until it is written to
            // newFile.
            NPOI.XSSF.UserModel.XSSFWorkbook wk = new NPOI.XSSF.UserModel.XSSFWorkbook(new FileStream(sourceFile, FileMode.Open, FileAccess.Read), false);
            // The sheet name must match the template, or sheet is null and the first access
            // throws.
            NPOI.XSSF.UserModel.XSSFSheet sheet = (NPOI.XSSF.UserModel.XSSFSheet)wk.GetSheet("Project_Cost_Report");
            //字体
            NPOI.XSSF.UserModel.XSSFFont fontStyle = (NPOI.XSSF.UserModel.XSSFFont)wk.CreateFont();
            fontStyle.FontName = "sans-serif";
            fontStyle.FontHeightInPoints = 10;
            //数值
            NPOI.SS.UserModel.IDataFormat dataformat = wk.CreateDataFormat();
            NPOI.SS.UserModel.ICellStyle style = wk.CreateCellStyle();
            style.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
            // style right-aligns, centres vertically and shows thousands separators with two
            // decimals, so 1234567.8 displays as 1,234,567.80; the three amount columns use it.
            style.DataFormat = dataformat.GetFormat("#,##0.00");
            style.SetFont(fontStyle);

            // 日期格式
            NPOI.SS.UserModel.IDataFormat dataformat1 = wk.CreateDataFormat();
            NPOI.SS.UserModel.ICellStyle style1 = wk.CreateCellStyle();
            style1.DataFormat = dataformat1.GetFormat("yyyy/m/d");

            // Loads the whole cost view sorted by job number descending, then narrows it in
            // memory. Unlike BindGrid, the month filter is skipped when the box is empty, so every
            // month is exported.
            var ds = BLL.Funs.DB.View_Report_ProjectCostReport.OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            if (!string.IsNullOrEmpty(this.txtMonth.Text.Trim()))
            {
                ds = ds.Where(x => x.Monthly == this.txtMonth.Text.Trim()).ToList();
            }

            if (this.drpJobType.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpJobType.SelectedValue))
            {
                // Job type and BU match the selected items' trimmed text, as in BindGrid.
                ds = ds.Where(x => x.ProjectControl_JobType == this.drpJobType.SelectedItem.Text.Trim()).ToList();
            }
            if (this.drpBU.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpBU.SelectedValue))
            {
                ds = ds.Where(x => x.ProjectControl_BUCode == this.drpBU.SelectedItem.Text.Trim()).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // Prefix test is ordinal and case-insensitive; null job numbers are excluded
                // first.
                ds = ds.Where(x => x.ProjectControl_JobNo != null && x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
            }

            if (ds.Count > 0)
            {
                // Row 1 is read without a null check, so the template must contain it; its cell 11
                // receives the selected month as a label, and only when there is data.
                if (sheet.GetRow(1).GetCell(11) == null)
                {
                    sheet.GetRow(1).CreateCell(11);
                }
                sheet.GetRow(1).GetCell(11).SetCellValue(this.txtMonth.Text.Trim());
                // Data rows start at index 3, below the template's fixed top rows.
                int rows = 3;
                foreach (var y in ds)
                {
                    if (sheet.GetRow(rows) == null)
                    {
                        sheet.CreateRow(rows);
                    }
                    if (sheet.GetRow(rows).GetCell(0) == null)
                    {
                        sheet.GetRow(rows).CreateCell(0);
                    }
                    sheet.GetRow(rows).GetCell(0).SetCellValue(y.ProjectControl_BUCode);
                    // SetFont alters the workbook-level style object this cell uses, so all cells
                    // sharing that style get the font.
                    sheet.GetRow(rows).GetCell(0).CellStyle.SetFont(fontStyle);
                    if (sheet.GetRow(rows).GetCell(1) == null)
                    {
                        sheet.GetRow(rows).CreateCell(1);
                    }
                    sheet.GetRow(rows).GetCell(1).SetCellValue(y.ProjectControl_JobNo);
                    if (sheet.GetRow(rows).GetCell(2) == null)
                    {
                        sheet.GetRow(rows).CreateCell(2);
                    }
                    sheet.GetRow(rows).GetCell(2).SetCellValue(y.ProjectControl_JobType);
                    if (sheet.GetRow(rows).GetCell(3) == null)
                    {
                        sheet.GetRow(rows).CreateCell(3);
                    }
                    sheet.GetRow(rows).GetCell(3).SetCellValue(y.ProjectControl_JobTitle);

                    if (sheet.GetRow(rows).GetCell(4) == null)
                    {
                        sheet.GetRow(rows).CreateCell(4);
                    }
                    // Amounts are stored as numbers rather than text, so the #,##0.00 style
                    // formats them and they remain usable in Excel calculations.
                    sheet.GetRow(rows).GetCell(4).SetCellValue((double)y.OrginalBudget);
                    sheet.GetRow(rows).GetCell(4).CellStyle = style;
                    if (sheet.GetRow(rows).GetCell(5) == null)
                    {
                        sheet.GetRow(rows).CreateCell(5);
                    }
                    sheet.GetRow(rows).GetCell(5).SetCellValue((double)y.ActualCost);
                    sheet.GetRow(rows).GetCell(5).CellStyle = style;

                    if (sheet.GetRow(rows).GetCell(6) == null)
                    {
                        sheet.GetRow(rows).CreateCell(6);
                    }
                    // A null commitment is written as 0 so the column stays numeric.
                    sheet.GetRow(rows).GetCell(6).SetCellValue(y.Committeds.HasValue ? (double)y.Committeds.Value : 0);
                    sheet.GetRow(rows).GetCell(6).CellStyle = style;
                    if (sheet.GetRow(rows).GetCell(7) == null)
                    {
                        sheet.GetRow(rows).CreateCell(7);
                    }
                    // The completion rate is copied from the view and converted to text.
                    sheet.GetRow(rows).GetCell(7).SetCellValue(y.CostCompetedRate.ToString());
                    if (sheet.GetRow(rows).GetCell(8) == null)
                    {
                        sheet.GetRow(rows).CreateCell(8);
                    }
                    sheet.GetRow(rows).GetCell(8).SetCellValue(y.ProjectControl_ProjectManager);
                    if (sheet.GetRow(rows).GetCell(9) == null)
                    {
                        sheet.GetRow(rows).CreateCell(9);
                    }
                    sheet.GetRow(rows).GetCell(9).SetCellValue(y.ProjectControl_ConstManager);
                    if (sheet.GetRow(rows).GetCell(10) == null)
                    {
                        sheet.GetRow(rows).CreateCell(10);
                    }
                    sheet.GetRow(rows).GetCell(10).SetCellValue(y.ProjectControl_JobStatus);
                    if (sheet.GetRow(rows).GetCell(11) == null)
                    {
                        sheet.GetRow(rows).CreateCell(11);
                    }
                    // The approval date arrives as a string and is parsed by Convert.ToDateTime
                    // under the current culture, then written as a real date with style1; a null
                    // or empty value leaves the cell untouched.
                    if (!string.IsNullOrEmpty(y.PM_MA_ProjectApproval))
                    {
                        sheet.GetRow(rows).GetCell(11).SetCellValue(Convert.ToDateTime(y.PM_MA_ProjectApproval));
                        sheet.GetRow(rows).GetCell(11).CellStyle = style1;
                    }
                    rows++;
                }
            }
            // Excel recalculates template formulas on open so they include the new rows.
            sheet.ForceFormulaRecalculation = true;
            // The write stream is closed before the length is read for Content-Length.
            using (FileStream fs = File.OpenWrite(newFile))
            {
                wk.Write(fs);//向打开的这个xls文件中写入并保存。
            }

            FileInfo fileInfo = new FileInfo(newFile);
            // Clearing drops buffered page output so the body holds only the file.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // 添加头信息，为"文件下载/另存为"对话框指定默认文件名
            Response.AddHeader("Content-Disposition", "attachment; filename=P03_Project_Cost_Report_" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            // 添加头信息，指定文件大小，让浏览器能够显示下载进度
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            // 指定返回的是一个不能被客户端读取的流，必须被下载
            Response.ContentType = "application/ms-excel";
            // 把文件流发送到客户端
            Response.WriteFile(fileInfo.FullName);
            // Response.End ends the request so nothing is rendered after the file bytes.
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
            // Runs strSql as text with the parameters and returns the filled table, named when
            // tableName is given.
            System.Data.DataTable table;
            if (string.IsNullOrEmpty(tableName))
            {
                table = new System.Data.DataTable();
            }
            else
            {
                table = new System.Data.DataTable(tableName);
            }
            // The using block plus finally release the connection even if Open or Fill throws;
            // errors still propagate.
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(BLL.Funs.ConnString))
            {
                try
                {
                    conn.Open();
                    System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
                    cmd.CommandType = System.Data.CommandType.Text;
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
            // Looks up the current user's rights under this page's fixed menu id and only unhides
            // Export when "Export" is listed; otherwise the button keeps its existing Hidden
            // value.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "B66D0C42-05F2-49AF-AF9C-7378AE4A4F3A");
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
