/*
 * Lists the current user's projects in Grid1 and, when a project row is clicked, fills Grid2 with
 * that project's hardness test reports, optionally filtered by trust print status. The print
 * button walks Grid2's selected rows. For each one it marks the report as trust-printed, fetches
 * its header and item rows through two stored procedures, and lays out one or more form pages on a
 * single shared worksheet. A running row offset, k, carries across reports so that the forms stack
 * downward, and GetPageToTable cuts the item table into one slice per page. The finished workbook
 * is saved under the site's File\Excel folder and streamed back as a download.
 */
using BLL;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;


namespace FineUIPro.Web.ContinuousPrint
{
    public partial class HardnessCheckOrderPrint : PageBase
    {
        #region  加载数据
        /// <summary>
        /// Binds only the project list on first load; Grid2 stays empty until a project row is
        /// clicked, and on postbacks the event handlers do their own rebinding.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.BindGrid();
            }
        }
        public void BindGrid()
        {
            // The check for input uses the raw text but the match uses the trimmed text, so input
            // made only of spaces becomes Contains("") and keeps every project.
            var list = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                list = list.Where(e => e.ProjectCode.Contains(this.txtProjectCode.Text.Trim())).ToList();
            }
            // RecordCount gets the full filtered count, not the page count; the grid with its
            // paging state and the whole list are then handed to GetPagedDataTable to build the
            // bound table.
            this.Grid1.RecordCount = list.Count;
            var table = this.GetPagedDataTable(Grid1, list);
            this.Grid1.DataSource = table;
            Grid1.DataBind();
        }
        /// <summary>
        /// Every caller on this page passes Grid1.SelectedRowID, so the Grid1 row ID is used
        /// directly as the project key in the query.
        /// </summary>
        public void BindGrid1(string ProjectId)
        {

            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();
            // An empty selection in the print status dropdown adds no condition, so reports of
            // both statuses are listed.
            if (!string.IsNullOrEmpty(drpIsPrint.SelectedValue))
            {
                
                strSql += " and a.IsPrintTrust=@IsPrintTrust";
                listStr.Add(new SqlParameter("@IsPrintTrust", drpIsPrint.SelectedValue));
            }
            // The optional status fragment built above is appended after the ProjectId condition,
            // so both conditions share one parameter list; the CASE expressions turn 1 into the
            // printed label and any other value, NULL included, into the not-printed label.
            strSql = @"select a.HardTestReportId,a.HardTestReportCode,a.ProjectId,b.ProjectName,a.ISO_ID,a.TrustUnitId,a.TestDate,a.InstrumentType,a.HotProessState,a.SurfaceAppearance,a.TestMethod,a.ContractUnit,a.IsPrintReport
                                 ,(case a.IsPrintReport when 1 then '已打印' else '未打印' end) as IsPrintReportName,(case a.IsPrintTrust when 1 then '已打印' else '未打印' end) as IsPrintTrustName 
                                 from HJGL_CH_HardTestReport  as a
                                 inner join Base_Project as b on a.ProjectId=b.ProjectId
                                 where a.ProjectId=@ProjectId"+strSql+"";
            listStr.Add(new SqlParameter("@ProjectId", ProjectId));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            DataView view3 = tb.DefaultView;
            // Sorting is applied only when Grid2 has a sort field and the result has rows;
            // otherwise the table keeps the order the query returned.
            if (!string.IsNullOrEmpty(this.Grid2.SortField))
            {
                if (view3.Count > 0)
                {
                    view3.Sort = string.Format("{0} {1}", Grid2.SortField, Grid2.SortDirection);
                }
            }
            DataTable newtb = view3.ToTable();
            Grid2.DataSource = newtb;
            Grid2.DataBind();
            // Preselects every report so that printing right after choosing a project covers all
            // listed rows unless the user clears some.
            Grid2.SelectAllRows();
        }       
        

        #endregion

        #region 分页功能

        /// <summary>
        /// 分页用控件行索引切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new page index before rebinding, since BindGrid reads the grid's paging
            // state.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 每页显示数量下拉框选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value must parse as an integer; the new size takes effect on the rebind
            // that follows.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 排序功能

        /// <summary>
        /// Grid排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Rebinds Grid1 only; Grid2 keeps its current content.
            this.BindGrid();
        }
        /// <summary>
        /// Grid排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            // Re-queries the reports for the project still selected in Grid1 so that BindGrid1 can
            // apply Grid2's new sort field and direction.
            this.BindGrid1(Grid1.SelectedRowID);
        }
        #endregion
        #region 选择左侧项目列表显示对应的数据
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            BindGrid1(Grid1.SelectedRowID);
        }
        /// <summary>
        /// Called from the page markup; a null value yields an empty string, and anything else is
        /// converted through its string form.
        /// </summary>
        protected string ConvertProessTypes(object ProessTypes)
        {
            string requestNo = string.Empty;
            if (ProessTypes != null)
            {
                requestNo = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return requestNo;
        }
        #endregion
        #region  弹出窗口关闭后刷新列表
        /// <summary>
        /// 窗口关闭，刷新页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Refreshes only the project list; the report grid is not rebound here.
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 查询 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            BindGrid();
        }
        #region  选择打印状态刷新列表数据
        /// <summary>
        /// Reloads the reports of the currently selected project with the new status filter.
        /// </summary>
        protected void drpIsPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid1(Grid1.SelectedRowID);
        }
        #endregion

        #region 打印信托单

        #region Excel打印
        /// <summary>
        /// 点击打印按钮，打印硬度检测委托单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {

            // Stops with a warning when no report row is selected, before any folder or file is
            // created.
            if (this.Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
                return;
            }

            string rootPath = Server.MapPath("~/");
            string newFileName = rootPath + "File\\Excel\\";
            // Each export gets its own folder named by a timestamp to the second, holding a file
            // always called out.xlsx; the download name sent to the browser is fixed separately
            // below.
            string excelPath = newFileName + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!Directory.Exists(excelPath))
            {
                Directory.CreateDirectory(excelPath);
            }
            string path = excelPath + @"out.xlsx";
            if (this.Grid2.Rows.Count > 0)
            {
                // k is the sheet row where the next form block starts; it begins at 0 and is never
                // reset between reports, so every selected report is placed below the previous one
                // on the same sheet.
                int k = 0;
                XSSFWorkbook hssfworkbook = new XSSFWorkbook();

                XSSFSheet ws = (XSSFSheet)hssfworkbook.CreateSheet("硬度检测委托单");

                // Widths are in 1/256 of a character; columns 2 and 8 are very narrow and are
                // always covered by the merged regions set below.
                ws.SetColumnWidth(0, 1697);// 设置单元格宽度
                ws.SetColumnWidth(1, 1953);// 设置单元格宽度
                ws.SetColumnWidth(2, 417);// 设置单元格宽度
                ws.SetColumnWidth(3, 2721);// 设置单元格宽度
                ws.SetColumnWidth(4, 2033);// 设置单元格宽度
                ws.SetColumnWidth(5, 2063);// 设置单元格宽度
                ws.SetColumnWidth(6, 1953);// 设置单元格宽度
                ws.SetColumnWidth(7, 1953);// 设置单元格宽度
                ws.SetColumnWidth(8, 161);// 设置单元格宽度
                ws.SetColumnWidth(9, 2209);// 设置单元格宽度
                ws.SetColumnWidth(10, 1697);// 设置单元格宽度
                ws.SetColumnWidth(11, 1124);// 设置单元格宽度
                ws.SetColumnWidth(12, 3528);// 设置单元格宽度

                // Walks every grid row by index and keeps only those whose index appears in the
                // selection array, so output order follows grid order, not click order.
                for (int i = 0; i < this.Grid2.Rows.Count; i++)
                {
                    if (this.Grid2.SelectedRowIndexArray.Contains(i))
                    {

                        System.Web.UI.WebControls.HiddenField hidHardTestReportId = this.Grid2.Rows[i].FindControl("hidHardTestReportId") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidProjectName = this.Grid2.Rows[i].FindControl("hidProjectName") as System.Web.UI.WebControls.HiddenField;

                        // The report is marked as trust-printed before its rows are fetched, so it
                        // counts as printed even if the stored procedures below return nothing for
                        // it.
                        Model.HJGL_CH_HardTestReport newHardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(hidHardTestReportId.Value);
                        if (newHardTestReport != null)
                        {
                            newHardTestReport.IsPrintTrust = true;
                            newHardTestReport.PrintTrustDate = DateTime.Now;
                            // TrustName is the report's HotHardCode, a hyphen, and today's date in
                            // yyyy-MM-dd form.
                            newHardTestReport.TrustName = newHardTestReport.HotHardCode + "-" + string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                            BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(newHardTestReport);
                        }


                        // The header query and the item query each get their own parameter list
                        // holding the same report ID.
                        List<SqlParameter> listStr = new List<SqlParameter>();
                        listStr.Add(new SqlParameter("@HardTestReportId", hidHardTestReportId.Value));

                        SqlParameter[] parameter = listStr.ToArray();
                        DataTable dt = SQLHelper.GetDataTableRunProc("HJGL_spCH_HardTestReport", parameter);


                        List<SqlParameter> listStr2 = new List<SqlParameter>();
                        listStr2.Add(new SqlParameter("@HardTestReportId", hidHardTestReportId.Value));

                        SqlParameter[] parameter2 = listStr2.ToArray();
                        // Each row of this result becomes one numbered line on the form, and the
                        // row count decides how many pages the form needs.
                        DataTable dtITem = SQLHelper.GetDataTableRunProc("HJGL_spCH_HardTestReportItemDistinct2", parameter2);

                        // A form is laid out only when both results have rows; otherwise nothing
                        // is added for this report and k stays where it was.
                        if (dtITem.Rows.Count > 0 && dt.Rows.Count > 0)
                        {
                            CellRangeAddress region;
                            double rowCount = 0;
                            int currentIndexPage = 0;
                            // The four styles are created again for each report inside the loop;
                            // style2 is the 16-point title style, and style_l and style_cl differ
                            // from style1 only in their border and alignment settings.
                            ICellStyle style1 = CommonPrint.SetExcelStyle(hssfworkbook, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Center, 10, true, false, "宋体");
                            ICellStyle style_l = CommonPrint.SetExcelStyle(hssfworkbook, BorderStyle.Thin, BorderStyle.None, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 10, true, false, "宋体");
                            ICellStyle style_cl = CommonPrint.SetExcelStyle(hssfworkbook, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.None, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 10, true, false, "宋体");
                            ICellStyle style2 = CommonPrint.SetExcelStyle(hssfworkbook, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Center, 16, true, true, "宋体");

                            // Page 1 holds 19 items and each later page holds 30. For example, 50
                            // items give Ceiling(31 / 30f) + 1 = 3 pages (items 0–18, 19–48, 49),
                            // 19 items give Ceiling(0) + 1 = 1 page, and 20 items give 2 pages.
                            if (dtITem.Rows.Count < 19)
                            {
                                rowCount = 1;
                            }
                            else
                            {
                                rowCount = Math.Ceiling(((dtITem.Rows.Count - 19) / 30f)) + 1;
                            }
                            //表体

                            for (int page = 1; page <= rowCount; page++)
                            {
                                // StartNum and EndNum are a half-open range into dtITem; rowsStart
                                // and rowsEnd are the inclusive sheet rows that are created for
                                // the data lines.
                                int StartNum = 0;//开始行
                                int EndNum = 0;//结束行
                                int rowsStart = 0;//行开始
                                int rowsEnd = 0;//行结束
                                //表头
                                if (page == 1)
                                {
                                    // The header occupies sheet rows k to k+7; row k+7 is the
                                    // column caption row, and data starts at k+8.
                                    ws = ExcelCreateRowTitle(ws, hssfworkbook, k, k + 7, style1, 0, 12);//创建8行标题栏
                                    StartNum = 0;
                                    EndNum = 19;
                                    rowsStart = k + 8;
                                    rowsEnd = k + 8 + 19;
                                    // The title block spans rows k and k+1: columns 0–2 are left
                                    // blank, columns 3–8 hold the title, and columns 9–12 hold two
                                    // label and value pairs per row.
                                    region = new CellRangeAddress(k, k + 1, 0, 2);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k).GetCell(0).SetCellValue("");
                                    region = new CellRangeAddress(k, k + 1, 3, 8);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k).GetCell(3).SetCellValue("硬度检测委托单");
                                    ws.GetRow(k).GetCell(3).CellStyle = style2;
                                    region = new CellRangeAddress(k, k, 9, 10);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k).GetCell(9).SetCellValue("工程名称：");
                                    region = new CellRangeAddress(k, k, 11, 12);//合并标题
                                    ws.AddMergedRegion(region);
                                    // Column 10 lies inside the merged 9–10 label area and column
                                    // 11 starts the merged 11–12 value area; giving them their own
                                    // styles changes the borders on each side of the join.
                                    ws.GetRow(k).GetCell(10).CellStyle = style_l;
                                    ws.GetRow(k).GetCell(11).SetCellValue(hidProjectName.Value);
                                    ws.GetRow(k).GetCell(11).CellStyle = style_cl;

                                    region = new CellRangeAddress(k + 1, k + 1, 9, 10);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 1).GetCell(9).SetCellValue("单位工程名称：");
                                    region = new CellRangeAddress(k + 1, k + 1, 11, 12);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 1).GetCell(10).CellStyle = style_l;
                                    ws.GetRow(k + 1).GetCell(11).SetCellValue("管道安装工程");
                                    ws.GetRow(k + 1).GetCell(11).CellStyle = style_cl;

                                    region = new CellRangeAddress(k + 2, k + 2, 0, 1);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 2).GetCell(0).SetCellValue("检测单位");

                                    region = new CellRangeAddress(k + 2, k + 2, 2, 5);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 2).GetCell(2).SetCellValue("示例质检机构");

                                    region = new CellRangeAddress(k + 2, k + 2, 6, 7);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 2).GetCell(6).SetCellValue("委托单编号");

                                    region = new CellRangeAddress(k + 2, k + 2, 8, 12);//合并标题
                                    ws.AddMergedRegion(region);
                                    // Header values such as HotHardCode, TestStandard and
                                    // HardQuaStandard are always read from the first row of the
                                    // header result.
                                    ws.GetRow(k + 2).GetCell(8).SetCellValue(dt.Rows[0]["HotHardCode"].ToString());

                                    region = new CellRangeAddress(k + 3, k + 3, 0, 1);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 3).GetCell(0).SetCellValue("接收人");

                                    region = new CellRangeAddress(k + 3, k + 3, 2, 5);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 3).GetCell(2).SetCellValue("");

                                    region = new CellRangeAddress(k + 3, k + 3, 6, 7);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 3).GetCell(6).SetCellValue("检件名称");

                                    region = new CellRangeAddress(k + 3, k + 3, 8, 12);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 3).GetCell(8).SetCellValue("管道焊缝");
                                 

                                    region = new CellRangeAddress(k + 4, k + 4, 0, 1);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 4).GetCell(0).SetCellValue("检测数量");

                                    region = new CellRangeAddress(k + 4, k + 4, 2, 5);//合并标题
                                    ws.AddMergedRegion(region);
                                    // This is the total item count for the report across all of
                                    // its pages, not the count on page 1.
                                    ws.GetRow(k + 4).GetCell(2).SetCellValue(dtITem.Rows.Count.ToString());

                                    region = new CellRangeAddress(k + 4, k + 4, 6, 7);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 4).GetCell(6).SetCellValue("表面质量");

                                    region = new CellRangeAddress(k + 4, k + 4, 8, 12);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 4).GetCell(8).SetCellValue("合格");

                                    region = new CellRangeAddress(k + 5, k + 5, 0, 1);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 5).GetCell(0).SetCellValue("检测时机");

                                    region = new CellRangeAddress(k + 5, k + 5, 2, 5);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 5).GetCell(2).SetCellValue("");

                                    region = new CellRangeAddress(k + 5, k + 5, 6, 7);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 5).GetCell(6).SetCellValue("检测标准");

                                    region = new CellRangeAddress(k + 5, k + 5, 8, 12);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 5).GetCell(8).SetCellValue(dt.Rows[0]["TestStandard"].ToString());

                                    region = new CellRangeAddress(k + 6, k + 6, 0, 1);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 6).GetCell(0).SetCellValue("检测比例");

                                    region = new CellRangeAddress(k + 6, k + 6, 2, 3);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 6).GetCell(2).SetCellValue("100%");

                                    region = new CellRangeAddress(k + 6, k + 6, 4, 5);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 6).GetCell(4).SetCellValue("检测方法");

                                    region = new CellRangeAddress(k + 6, k + 6, 6, 7);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 6).GetCell(6).SetCellValue("布氏硬度");

                                    region = new CellRangeAddress(k + 6, k + 6, 8, 10);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 6).GetCell(8).SetCellValue("合格值");

                                    region = new CellRangeAddress(k + 6, k + 6, 11, 12);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 6).GetCell(11).SetCellValue(dt.Rows[0]["HardQuaStandard"].ToString());


                                    region = new CellRangeAddress(k + 7, k + 7, 0, 0);//合并标题
                                    ws.GetRow(k + 7).GetCell(0).SetCellValue("序号");

                                    region = new CellRangeAddress(k + 7, k + 7, 1, 4);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 7).GetCell(1).SetCellValue("设备部位/管线编号");

                                    region = new CellRangeAddress(k + 7, k + 7, 5, 6);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 7).GetCell(5).SetCellValue("材质");

                                    region = new CellRangeAddress(k + 7, k + 7, 7, 9);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 7).GetCell(7).SetCellValue("规格mm");

                                    region = new CellRangeAddress(k + 7, k + 7, 10, 11);//合并标题
                                    ws.AddMergedRegion(region);
                                    ws.GetRow(k + 7).GetCell(10).SetCellValue("焊口号");

                                    region = new CellRangeAddress(k + 7, k + 7, 12, 12);//合并标题
                                    ws.GetRow(k + 7).GetCell(12).SetCellValue("备注");

                                }
                                else
                                {
                                    // Continuation pages have no header block. Page 2 covers items
                                    // 19–48 (StartNum 19, EndNum 49), and page 3 covers StartNum
                                    // 49 to EndNum 79, which GetPageToTable trims to the real row
                                    // count.
                                    int diff = (page - 1) * 30;
                                    StartNum = 19 + ((page - 2) * 30);
                                    EndNum = 19 + diff;
                                    // Continuation data starts right at k, which already includes
                                    // the gap left after the previous page's footer.
                                    rowsStart = k + 0;
                                    rowsEnd = k + 30;
                                }

                                // Creates the rows from rowsStart to rowsEnd inclusive, each with
                                // the same column merges as the caption row (1–4, 5–6, 7–9,
                                // 10–11), so a value written to the first column of a group fills
                                // the whole group.
                                ws = ExcelCreateRow(ws, hssfworkbook, rowsStart, rowsEnd, style1, 0, 12); //创建数据行
                                // Cuts this page's slice of items; the slice's row i2 is written
                                // to sheet row rowsStart + i2.
                                DataTable dt2 = GetPageToTable(dtITem, StartNum, EndNum);
                                for (int i2 = 0; i2 < dt2.Rows.Count; i2++)
                                {
                                    int i3 = rowsStart + i2; // k 偏移量  i2 DataTable的行或者信托单的行
                                    ws.GetRow(i3).GetCell(0).SetCellValue(dt2.Rows[i2]["Number"].ToString());
                                    ws.GetRow(i3).GetCell(1).SetCellValue(dt2.Rows[i2]["ISO_IsoNo"].ToString());
                                    ws.GetRow(i3).GetCell(5).SetCellValue(dt2.Rows[i2]["STE_Code"].ToString().ToString());
                                    ws.GetRow(i3).GetCell(7).SetCellValue(dt2.Rows[i2]["JOT_JointDesc"].ToString());
                                    ws.GetRow(i3).GetCell(10).SetCellValue(dt2.Rows[i2]["JOT_JointNo"].ToString());
                                    // Only the first cell of each merged group gets a value, which
                                    // matches how the merges created in ExcelCreateRow cover the
                                    // columns.
                                    ws.GetRow(i3).GetCell(12).SetCellValue(dt2.Rows[i2]["RemarkStr"].ToString());

                                }
                                // The footer takes the two rows just after rowsEnd;
                                // ExcelCreateRowTitle gives them heights of 30 and 27 points
                                // because they are the first two rows it creates.
                                ws = ExcelCreateRowTitle(ws, hssfworkbook, rowsEnd + 1, rowsEnd + 2, style1, 0, 12); //创建2行数据
                                // A left-aligned bordered style for the footer text, created again
                                // on every page.
                                ICellStyle newcellStyle8 = CommonPrint.SetExcelStyle(hssfworkbook, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 10, true, false, "宋体");
                                region = new CellRangeAddress(rowsEnd + 1, rowsEnd + 2, 0, 5);//合并标题
                                ws.AddMergedRegion(region);
                                ws.GetRow(rowsEnd + 1).GetCell(0).CellStyle = newcellStyle8;
                                ws.GetRow(rowsEnd + 1).GetCell(0).SetCellValue("委托单位：示例施工单位");

                                region = new CellRangeAddress(rowsEnd + 1, rowsEnd + 1, 6, 12);//合并标题
                                ws.AddMergedRegion(region);
                                ws.GetRow(rowsEnd + 1).GetCell(6).CellStyle = newcellStyle8;
                                ws.GetRow(rowsEnd + 1).GetCell(6).SetCellValue("委托人：");

                                region = new CellRangeAddress(rowsEnd + 2, rowsEnd + 2, 6, 12);//合并标题
                                ws.AddMergedRegion(region);
                                ws.GetRow(rowsEnd + 2).GetCell(6).CellStyle = newcellStyle8;
                                ws.GetRow(rowsEnd + 2).GetCell(6).SetCellValue("日期：    年    月    日");

                                // Moves the next block's start past the footer, leaving row
                                // rowsEnd + 3 empty as a gap between pages and between reports.
                                k = rowsEnd + 4;
                                
                            }



                        }
                    }

                }

                // Margins, orientation and paper size are set once for the whole sheet after all
                // forms are placed, so every page shares them.
                ws.SetMargin(MarginType.LeftMargin, (double)0.60);//左边距; 
                ws.SetMargin(MarginType.RightMargin, (double)0.20);//右边距;
                ws.PrintSetup.Landscape = false;//设置纵向打印;
                ws.PrintSetup.PaperSize = (short)PaperSize.A4;//设置打印页面为A4 */
                ws.ForceFormulaRecalculation = true;

                // The workbook is written to disk first so that its byte length is known for the
                // Content-Length header.
                using (FileStream fs = File.OpenWrite(path))
                {
                    hssfworkbook.Write(fs); //写入工作簿并保存。
                }

                FileInfo excleFile = new FileInfo(path);
                Response.Clear();
                Response.Charset = "GB2312";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // The file name is URL-encoded so that the Chinese name survives in the header.
                Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("硬度检测委托单.xlsx"));
                // 添加头信息，指定文件大小，让浏览器能够显示下载进度
                Response.AddHeader("Content-Length", excleFile.Length.ToString());
                Response.ContentType = "application/ms-excel";
                Response.WriteFile(excleFile.FullName);
                // Response.End stops the rest of the page processing, so nothing else is appended
                // to the file stream.
                Response.End();
            }
        }

        /// <summary>
        /// 创建n行数据
        /// </summary>
        /// <param name="ws">工作单名称</param>
        /// <param name="hssfworkbook">工作簿</param>
        /// <param name="sRows">开始行数</param>
        /// <param name="eRows">结束行数</param>
        /// <param name="style">样式</param>
        /// <param name="cStart">开始列数</param>
        /// <param name="cEnd">结束列数</param>
        /// <returns></returns>
        private XSSFSheet ExcelCreateRowTitle(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd)
        {
            // Creates rows sRows to eRows inclusive with cells from cStart to cEnd in the given
            // style. Heights depend on position: the first row is 30 points, the second 27, the
            // third 28, and the rest 24. For example, the header call for k to k+7 gives 30, 27,
            // 28 and then 24 for the remaining rows.
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                ws.GetRow(i).HeightInPoints = i == sRows ? 30 : (i == (sRows + 1) ? 27 : (i == (sRows + 2) ? 28 : 24));
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = style;
                }

            }

            return ws;
        }
        /// <summary>
        /// 创建n行数据
        /// </summary>
        /// <param name="ws">工作单名称</param>
        /// <param name="hssfworkbook">工作簿</param>
        /// <param name="sRows">开始行数</param>
        /// <param name="eRows">结束行数</param>
        /// <param name="style">样式</param>
        /// <param name="cStart">开始列数</param>
        /// <param name="cEnd">结束列数</param>
        /// <returns></returns>
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd)
        {
            // Creates data rows from sRows to eRows inclusive at 24 points, styles each cell, and
            // merges columns 1–4, 5–6, 7–9 and 10–11 in every row to match the caption layout.
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                ws.GetRow(i).HeightInPoints = 24;
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = style;
                }
                CellRangeAddress region;
                region = new CellRangeAddress(i, i, 1, 4);//合并标题
                ws.AddMergedRegion(region);
                region = new CellRangeAddress(i, i, 5, 6);//合并标题
                ws.AddMergedRegion(region);
                region = new CellRangeAddress(i, i, 7, 9);//合并标题
                ws.AddMergedRegion(region);
                region = new CellRangeAddress(i, i, 10, 11);//合并标题
                ws.AddMergedRegion(region);
            }

            return ws;
        }

        /// <summary>
        /// Returns rows StartNum to EndNum − 1 of dt as a new table with the same columns. EndNum 0
        /// returns dt itself, and that check comes before the null check, so a null table with
        /// EndNum 0 comes back as null. Otherwise a null table gives an empty table, and a StartNum
        /// at or past the row count gives an empty table with the same schema.
        /// </summary>
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            if (EndNum == 0)
                return dt;
            if (dt == null)
            {

                return new DataTable();
            }

            // Copy followed by Clear keeps the column definitions while dropping the rows, so the
            // copied rows can be filled by column name.
            DataTable newdt = dt.Copy();
            newdt.Clear();             //copy 数据表的表架构到newdt　

            if (StartNum >= dt.Rows.Count)
                return newdt;

            // EndNum is trimmed to the row count, so the last page gets only the items that
            // remain. For example, with 50 items, StartNum 49 and EndNum 79 produce a single row.
            if (EndNum > dt.Rows.Count)
                EndNum = dt.Rows.Count;

            // Copies the values column by column into new rows of newdt, so the result does not
            // share DataRow objects with dt.
            for (int i = StartNum; i <= EndNum - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;

        }


        #endregion

        #endregion
    }
}
