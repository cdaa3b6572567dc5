/*
 * Lists the current user's projects in Grid1, with paging and a project-code filter. Clicking a
 * project loads its hardness test reports into Grid2, which can be filtered by trust print state
 * and sorted, and every row starts selected. The print button walks the selected Grid2 rows in
 * grid order and marks each report as trust printed. It then reads each report's header and item
 * rows from two stored procedures and lays them out as stacked A4 pages on a single NPOI
 * worksheet. The row offset `page` is shared across all selected reports, so each report starts
 * two rows below the last page drawn; the workbook is saved to a timestamped folder and streamed
 * back as a download.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using BLL;
using AspNet = System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using FineUIPro;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace FineUIPro.Web.ContinuousPrint
{
    public partial class HardnessTestOrderPrint : PageBase
    {
        #region Page_Load
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET binds the project grid; postbacks rebind through the event
            // handlers, so paging and row selection are not reset on every request.
            if (!IsPostBack)
            {
                this.BindGrid();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindGrid()
        {
            // Loads the projects for the current user, then narrows them by code substring when
            // the search box has text. The emptiness check uses the raw text but the match uses
            // the trimmed text, so a box holding only spaces matches every project.
            var detilList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            if (!String.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                detilList = detilList.Where(e => e.ProjectCode.Contains(this.txtProjectCode.Text.Trim())).ToList();
            }

            // RecordCount is set from the whole filtered list before paging so the pager knows the
            // total, and GetPagedDataTable then supplies only the rows of the current page.
            Grid1.RecordCount = detilList.Count;
            var table = this.GetPagedDataTable(Grid1, detilList);
            Grid1.DataSource = table;
            Grid1.DataBind();

        }
        /// <summary>
        /// Loads one project's hardness test reports into Grid2; it is called with Grid1's selected
        /// row ID on row click, on Grid2 sort and on print-state change.
        /// </summary>
        public void BindGrid1(string ProjectId)
        {
            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();
            // An empty dropdown value means no print-state filter; otherwise a parameterised
            // condition is collected here and appended after the base query.
            if (!string.IsNullOrEmpty(drpIsPrint.SelectedValue))
            {
                strSql += " and a.IsPrintTrust=@IsPrintTrust";
                listStr.Add(new SqlParameter("@IsPrintTrust", this.drpIsPrint.SelectedValue));
            }

            // The right-hand side reads strSql before the assignment, so any IsPrintTrust
            // condition collected above ends up after the ProjectId condition, e.g. "where
            // a.ProjectId=@ProjectId  and a.IsPrintTrust=@IsPrintTrust".
            strSql = @"select a.HardTestReportId,a.HardTestReportCode,a.ProjectId,b.ProjectName,a.ISO_ID,a.TrustUnitId,a.TestDate,a.InstrumentType,a.HotProessState,a.SurfaceAppearance,a.TestMethod,a.ContractUnit,a.IsPrintReport,(case a.IsPrintReport when 1 then '已打印' 
else '未打印' end) as IsPrintReportName,(case a.IsPrintTrust when 1 then '已打印' else '未打印' end) as IsPrintTrustName from HJGL_CH_HardTestReport as a "
     + @"inner join Base_Project as b on a.ProjectId=b.ProjectId"
     + @" where a.ProjectId=@ProjectId " + strSql;

            listStr.Add(new SqlParameter("@ProjectId", ProjectId));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table1 = SQLHelper.GetDataTableRunText(strSql, parameter);


            DataView view1 = table1.DefaultView;
            // Sorting is done in memory on the DataView using Grid2's sort field and direction; an
            // empty result is left unsorted.
            if (!String.IsNullOrEmpty(Grid2.SortField))
            {
                if (view1.Count > 0)
                {
                    view1.Sort = String.Format("{0} {1}", Grid2.SortField, Grid2.SortDirection);
                }
            }
            DataTable table = view1.ToTable();

            Grid2.DataSource = table;
            Grid2.DataBind();
            // All rows start selected, so pressing print without touching the selection exports
            // every listed report.
            Grid2.SelectAllRows();
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index must be set before rebinding, because BindGrid pages by Grid1's
            // current state.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 改变每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size comes straight from the dropdown value, which must parse as an
            // integer.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid1(Grid1.SelectedRowID);
        }
        #endregion

        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {

            // Grid1's selected row ID is passed on as the project id, so Grid1's row IDs must be
            // project ids.
            this.BindGrid1(Grid1.SelectedRowID);
        }

        /// <summary>
        /// Returns an empty string for a null input; otherwise it passes the text form of the value
        /// to the joint-info service's converter.
        /// </summary>
        protected string ConvertProessTypes(object ProessTypes)
        {
            string values = string.Empty;
            if (ProessTypes != null)
            {
                values = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return values;
        }

        protected void Window1_Close(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void drpIsPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reapplies the print-state filter to the project that is currently selected.
            this.BindGrid1(this.Grid1.SelectedRowID);
        }

        //打印委托单
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing needs at least one selected report row; otherwise a warning is shown and
            // nothing is written.
            if (this.Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
                return;
            }

            string modelPath = Server.MapPath("~/") + "File\\Excel\\";
            // Each print run writes into its own folder, named from the current time and created
            // if it is absent.
            string NewModelName = modelPath + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!Directory.Exists(NewModelName))
            {
                Directory.CreateDirectory(NewModelName);
            }
            string NewModelNames = NewModelName + "out1.xlsx";

            if (this.Grid2.Rows.Count > 0)
            {
                // page is the sheet row where the next printed page begins; it starts at 0 and
                // moves forward after every page of every report.
                int page = 0;
                XSSFWorkbook workbook = new XSSFWorkbook();
                XSSFSheet ws = (XSSFSheet)workbook.CreateSheet("硬度试验委托单");
                //宽度
                ws.SetColumnWidth(0, 2359);
                // Widths are in 1/256ths of a character width, which is the unit SetColumnWidth
                // takes.
                ws.SetColumnWidth(1, 2916);
                ws.SetColumnWidth(2, 3172);
                ws.SetColumnWidth(3, 2871);
                ws.SetColumnWidth(4, 3684);
                ws.SetColumnWidth(5, 2404);
                ws.SetColumnWidth(6, 2430);
                ws.SetColumnWidth(7, 2760);

                for (int i = 0; i < Grid2.Rows.Count; i++)
                {
                    // Rows are visited in grid order and only selected ones print, so the output
                    // follows grid order, not the order in which rows were selected.
                    if (Grid2.SelectedRowIndexArray.Contains(i))
                    {
                        AspNet.HiddenField HardTestReportId = this.Grid2.Rows[i].FindControl("hidHardTestReportId") as AspNet.HiddenField;
                        AspNet.HiddenField ProjectName = this.Grid2.Rows[i].FindControl("hidProjectName") as AspNet.HiddenField;


                        // The report is flagged as trust printed and stamped with the current time
                        // before its data is read. TrustName becomes HotHardCode followed by "-"
                        // and the date as yyyy-MM-dd.
                        Model.HJGL_CH_HardTestReport CH_HardTestReport = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(HardTestReportId.Value);
                        if (CH_HardTestReport != null)
                        {
                            CH_HardTestReport.IsPrintTrust = true;
                            CH_HardTestReport.PrintTrustDate = DateTime.Now;
                            CH_HardTestReport.TrustName = CH_HardTestReport.HotHardCode + "-" + String.Format("{0:yyyy-MM-dd}", DateTime.Now);
                            BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(CH_HardTestReport);
                        }

                        #region 首页数据取值
                        SqlParameter[] parameterHome = new SqlParameter[]
                            {
                                new SqlParameter("@HardTestReportId",HardTestReportId.Value)
                            };
                        // The header values (project, units, test date, method, standard) are read
                        // from the first row of this result.
                        DataTable dtHome = SQLHelper.GetDataTableRunProc("HJGL_spCH_HardTestReport", parameterHome);
                        #endregion

                        SqlParameter[] parameter = new SqlParameter[]
                            {
                                new SqlParameter("@HardTestReportId",HardTestReportId.Value)
                            };

                        // These item rows fill the table body, one sheet row per item.
                        DataTable dt = SQLHelper.GetDataTableRunProc("HJGL_spCH_HardTestReportItemDistinct2", parameter);
                        //表格总页数
                        double PageList;
                        // Page 1 holds 27 items and every later page holds 38. For example, 27
                        // items give 1 page, 28 give ceil(1/38)+1 = 2, 65 give ceil(38/38)+1 = 2,
                        // and 66 give 3.
                        if (dt.Rows.Count < 27)
                        {
                            PageList = 1;
                        }
                        else
                        {
                            PageList = Math.Ceiling((dt.Rows.Count - 27) / 38f) + 1;
                        }
                        // A report with no items or no header row adds nothing to the sheet, even
                        // though it was already marked as printed above.
                        if ((dt.Rows.Count > 0) && (dtHome.Rows.Count > 0))
                        {
                            // A single bordered, centred 10-point style is shared by every body
                            // cell of this report.
                            ICellStyle cellStyle = CommonPrint.SetExcelStyle(workbook, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin,
                            VerticalAlignment.Center, HorizontalAlignment.Center, 10, true, false, "宋体");
                            for (var s = 1; s <= PageList; s++)
                            {
                                int MergedNum = 0;
                                int DataPageIndex = 0;
                                int RowsSingle = 0;
                                int RowsTo = 0;
                                // The first page draws the 7-row header block at page..page+6 and
                                // reserves data rows page+7..page+34 for item indexes 0 to 26.
                                if (s == 1)
                                {
                                    // Rows and cells must exist before the
                                    // GetRow(...).GetCell(...) calls below, so the header rows are
                                    // created first.
                                    ws = ExcelCreateRowTitle(ws, workbook, page + 0, page + 6, cellStyle, 0, 7);
                                    MergedNum = 0;
                                    DataPageIndex = 27;
                                    RowsSingle = page + 7;
                                    RowsTo = page + 34;
                                    CellRangeAddress region_1 = new CellRangeAddress(page + 0, page + 0, 0, 7);//合并行，
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 0).GetCell(0).SetCellValue("硬 度 试 验 委 托 单");

                                    ws.GetRow(page + 1).GetCell(0).SetCellValue("项目名称");
                                    region_1 = new CellRangeAddress(page + 1, page + 1, 1, 2);//合并值
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 1).GetCell(1).SetCellValue(dtHome.Rows[0]["ProjectName"].ToString());
                                    ws.GetRow(page + 1).GetCell(3).SetCellValue("施 工 号");
                                    ws.GetRow(page + 1).GetCell(4).SetCellValue(dtHome.Rows[0]["ProjectCode"].ToString());
                                    ws.GetRow(page + 1).GetCell(5).SetCellValue("委托编号");
                                    region_1 = new CellRangeAddress(page + 1, page + 1, 6, 7);//合并值
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 1).GetCell(6).SetCellValue(dtHome.Rows[0]["HotHardCode"].ToString());

                                    ws.GetRow(page + 2).GetCell(0).SetCellValue("委托单位");
                                    region_1 = new CellRangeAddress(page + 2, page + 2, 1, 2);//合并值
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 2).GetCell(1).SetCellValue(dtHome.Rows[0]["TrustUnitName"].ToString());
                                    ws.GetRow(page + 2).GetCell(3).SetCellValue("检件名称");
                                    ws.GetRow(page + 2).GetCell(4).SetCellValue("管道焊缝");
                                    ws.GetRow(page + 2).GetCell(5).SetCellValue("委托日期");
                                    region_1 = new CellRangeAddress(page + 2, page + 2, 6, 7);//合并值
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 2).GetCell(6).SetCellValue(dtHome.Rows[0]["TestDate"].ToString());

                                    ws.GetRow(page + 3).GetCell(0).SetCellValue("检测单位");
                                    region_1 = new CellRangeAddress(page + 3, page + 3, 1, 2);//合并值
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 3).GetCell(1).SetCellValue("某某质量试验所");
                                    ws.GetRow(page + 3).GetCell(3).SetCellValue("热处理状态");
                                    ws.GetRow(page + 3).GetCell(4).SetCellValue(dtHome.Rows[0]["HotProessState"].ToString());
                                    ws.GetRow(page + 3).GetCell(5).SetCellValue("检验比例");
                                    region_1 = new CellRangeAddress(page + 3, page + 3, 6, 7);
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 3).GetCell(6).SetCellValue("100%");

                                    ws.GetRow(page + 4).GetCell(0).SetCellValue("检验方法");
                                    region_1 = new CellRangeAddress(page + 4, page + 4, 1, 2);//合并值
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 4).GetCell(1).SetCellValue(dtHome.Rows[0]["TestMethod"].ToString());
                                    ws.GetRow(page + 4).GetCell(3).SetCellValue("试验标准");
                                    ws.GetRow(page + 4).GetCell(4).SetCellValue(dtHome.Rows[0]["TestStandard"].ToString());
                                    ws.GetRow(page + 4).GetCell(5).SetCellValue("被检验产品标准");
                                    region_1 = new CellRangeAddress(page + 4, page + 4, 6, 7);
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 4).GetCell(6).SetCellValue("SH 3501-2011");

                                    ws.GetRow(page + 5).GetCell(0).SetCellValue("委托人");
                                    region_1 = new CellRangeAddress(page + 5, page + 5, 1, 2);//合并值
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 5).GetCell(1).SetCellValue("");
                                    ws.GetRow(page + 5).GetCell(3).SetCellValue("审核人");
                                    ws.GetRow(page + 5).GetCell(4).SetCellValue("");
                                    ws.GetRow(page + 5).GetCell(5).SetCellValue("接收人");
                                    region_1 = new CellRangeAddress(page + 5, page + 5, 6, 7);
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 5).GetCell(6).SetCellValue("");



                                    ws.GetRow(page + 6).GetCell(0).SetCellValue("序号");
                                    ws.GetRow(page + 6).GetCell(1).SetCellValue("检测批号");
                                    ws.GetRow(page + 6).GetCell(2).SetCellValue("检件编号");
                                    ws.GetRow(page + 6).GetCell(3).SetCellValue("焊缝编号");
                                    ws.GetRow(page + 6).GetCell(4).SetCellValue("焊缝规格");
                                    // Material spans columns 5 and 6, matching the per-row merge
                                    // that ExcelCreateRow applies to the data rows; cell 6 is
                                    // never written.
                                    region_1 = new CellRangeAddress(page + 6, page + 6, 5, 6);//合并值
                                    ws.AddMergedRegion(region_1);
                                    ws.GetRow(page + 6).GetCell(5).SetCellValue("材质");
                                    ws.GetRow(page + 6).GetCell(7).SetCellValue("备注");
                                }
                                else
                                {
                                    // Later pages have no header block. Page s takes item indexes
                                    // from 27+(s-2)*38 up to, but not including, 27+(s-1)*38; for
                                    // s = 2 that is items 27..64, written from row page onward.
                                    int MinVal = (s - 1) * 38;
                                    MergedNum = 27 + ((s - 2) * 38);
                                    DataPageIndex = 27 + MinVal;
                                    RowsSingle = page;
                                    RowsTo = page + 38;
                                }



                                // The styled and merged body rows for this page are created before
                                // any value is set.
                                ws = ExcelCreateRow(ws, workbook, RowsSingle, RowsTo, cellStyle, 0, 7);
                                // The slice comes back as a table with the same columns, so row m
                                // of newtable maps to sheet row RowsSingle+m.
                                DataTable newtable = GetPageToTable(dt, MergedNum, DataPageIndex);

                                for (int m = 0; m < newtable.Rows.Count; m++)
                                {
                                    int nrow = RowsSingle + m;
                                    ws.GetRow(nrow).GetCell(0).SetCellValue(newtable.Rows[m]["Number"].ToString());
                                    ws.GetRow(nrow).GetCell(1).SetCellValue(newtable.Rows[m]["BatchCode"].ToString());
                                    ws.GetRow(nrow).GetCell(2).SetCellValue(newtable.Rows[m]["ISO_IsoNo"].ToString());
                                    ws.GetRow(nrow).GetCell(3).SetCellValue(newtable.Rows[m]["JOT_JointNo"].ToString());
                                    ws.GetRow(nrow).GetCell(4).SetCellValue(newtable.Rows[m]["JOT_JointDesc"].ToString());
                                    ws.GetRow(nrow).GetCell(5).SetCellValue(newtable.Rows[m]["STE_Code"].ToString());
                                    ws.GetRow(nrow).GetCell(7).SetCellValue(newtable.Rows[m]["RemarkStr"].ToString());
                                }
                                // This leaves one blank row after each page's last created row;
                                // for example, a first page drawn from row 0 ends at row 34, so
                                // the next page starts at row 36.
                                page = RowsTo + 2;
                            }

                        }
                    }

                }
                // Margins and A4 portrait are set once for the single sheet, after all reports
                // have been laid out.
                ws.SetMargin(MarginType.LeftMargin, 0.5);
                ws.SetMargin(MarginType.RightMargin, 0.5);
                ws.PrintSetup.Landscape = false;
                ws.PrintSetup.PaperSize = 9;//A4
                ws.ForceFormulaRecalculation = true;
                // The workbook is written to disk first, so the response can state the file's
                // exact Content-Length.
                using (FileStream files = System.IO.File.OpenWrite(NewModelNames))
                {
                    workbook.Write(files);
                }

                FileInfo fileInfo = new FileInfo(NewModelNames);
                Response.Clear();
                Response.Charset = "GB2312";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // The download name is URL-encoded so that the Chinese filename survives inside
                // the header.
                Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("硬度试验委托单.xlsx"));
                Response.AddHeader("Content-Length", fileInfo.Length.ToString());
                Response.ContentType = "application/ms-excel";
                Response.WriteFile(fileInfo.FullName);
                // Response.End stops the page's processing once the file has been sent.
                Response.End();
            }
        }

        /// <summary>
        /// Creates rows sRows through eRows inclusive, each 18.8 points high, with cells
        /// cStart..cEnd styled and columns 5 and 6 merged. Body pages call it with spans of 28 rows
        /// on the first page and 39 rows on later pages, one more row than the items they hold.
        /// </summary>
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd)
        {
            for (int r = sRows; r <= eRows; r++)
            {
                ws.CreateRow(r);
                ws.GetRow(r).HeightInPoints = 18.8F;
                for (int c = cStart; c <= cEnd; c++)
                {
                    ws.GetRow(r).CreateCell(c);
                    ws.GetRow(r).GetCell(c).CellStyle = style;
                }

                CellRangeAddress region_1 = new CellRangeAddress(r, r, 5, 6);//合并
                ws.AddMergedRegion(region_1);

            }

            return ws;

        }

        /// <summary>
        /// Creates the header rows; the first row gets a borderless 14-point title style and the
        /// rest get the shared body style.
        /// </summary>
        private XSSFSheet ExcelCreateRowTitle(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd)
        {
            ICellStyle cellStyleTitle = CommonPrint.SetExcelStyle(hssfworkbook, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None,
              VerticalAlignment.Center, HorizontalAlignment.Center, 14, true, true, "宋体");
            for (int r = sRows; r <= eRows; r++)
            {
                ws.CreateRow(r);
                // Heights follow the offset from sRows: 27, 28.5, 26.3, 28.5, 28.5 and 26.3, then
                // 18.8 for the column-caption row. The 16.5 fallback applies only past seven rows,
                // which the call with page..page+6 never reaches.
                ws.GetRow(r).HeightInPoints = r == sRows ? 27F : r == sRows + 1 ? 28.5F : r == sRows + 2 ? 26.3F : r == sRows + 3 ? 28.5F : r == sRows + 4 ? 28.5F : r == sRows + 5 ? 26.3F : r == sRows + 6 ? 18.8F : 16.5F;
                for (int c = cStart; c <= cEnd; c++)
                {
                    ws.GetRow(r).CreateCell(c);
                    ws.GetRow(r).GetCell(c).CellStyle = r == sRows ? cellStyleTitle : style;
                }
            }

            return ws;

        }


        /// <summary>
        /// Returns the rows with indexes StartNum up to EndNum-1 as a new table that has dt's
        /// columns.
        /// </summary>
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            // An EndNum of 0 returns the input table itself rather than a slice, and a null table
            // gives an empty one.
            if (EndNum == 0) return dt;
            if (dt == null)
            {
                return new DataTable();
            }
            // Copy followed by Clear keeps the schema while dropping the rows, so the slice has
            // the same columns as dt.
            DataTable newdt = dt.Copy();
            newdt.Clear();

            // A start at or past the row count gives an empty table, and EndNum is clamped to the
            // count; for example, 30 rows with StartNum 27 and EndNum 65 give indexes 27..29.
            if (StartNum < dt.Rows.Count)
            {
                if (EndNum > dt.Rows.Count) EndNum = dt.Rows.Count;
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
            }
            return newdt;
        }
    }
}
