/*
 * Shows a time-sheet summary grid and exports the same data to Excel. On first load it sets the
 * export button's visibility, fills the work-center list, matches the page-size selector to the
 * grid and binds once. BindGrid runs Proc_TimeSheetSummary with optional month and work-center
 * parameters, hands the full table to GetPagedDataTable, and puts column totals of the returned
 * rows into the grid's summary row. Each filter, paging, page-size and sort handler first writes
 * its new state onto Grid1 and then calls BindGrid again. Export reruns the procedure, fills a
 * copy of an Excel template with one row per result and a totals row, and streams the file to the
 * client.
 */
using BLL;
using NPOI.XSSF.UserModel;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace FineUIPro.Web.Report
{
    public partial class TimeSheetSummary : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; later postbacks reach BindGrid through the event
            // handlers below.
            if (!IsPostBack)
            {
                // Called before binding; it can only un-hide btnExport, never hide it.
                GetButtonPower();

                BLL.DepartService.InitCTEDepartDropDownList(drpWorkCenter, false);
                // Makes the selector show the page size the grid already uses, so the first
                // ddlPageSize change starts from a consistent value.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();

                BindGrid();
            }
        }

        #region 数据绑定
        /// <summary>
        /// Builds the parameter list from the filters, loads the whole result set, then binds only
        /// the page slice. Callers must set PageIndex, PageSize or sort fields on Grid1 before
        /// calling, because Grid1 is passed to GetPagedDataTable.
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();

            // With no month entered, @YearMonths is left out entirely rather than sent empty.
            if (!string.IsNullOrEmpty(txtMonth.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@YearMonths", this.txtMonth.Text.Trim()));
            }

            // Picking the item whose text is CTE, an empty item, or the value "null" sends no
            // @WorkCenter, so the procedure gets no work-center filter. The export handler builds
            // its own copy of this list, so a filter change must be made there too.
            if (this.drpWorkCenter.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpWorkCenter.SelectedItem.Text.Trim()) && this.drpWorkCenter.SelectedItem.Text != "CTE")
            {
                listStr.Add(new SqlParameter("@WorkCenter", this.drpWorkCenter.SelectedItem.Text.Trim()));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable newtb = BLL.SQLHelper.GetDataTableRunProc("Proc_TimeSheetSummary", parameter);
            // RecordCount comes from the full table before slicing, so the pager counts all rows,
            // not just the current page.
            Grid1.RecordCount = newtb.Rows.Count;
            var values = this.GetPagedDataTable(this.Grid1, newtb);

            Grid1.DataSource = values;
            Grid1.DataBind();

            // Receives the paged table, so the summary row totals only the rows shown on the
            // current page.
            OutputSummaryData(values);
        }

        /// <summary>
        /// Adds up nine hour columns as float and stores each total as a two-decimal string in a
        /// JObject assigned to Grid1.SummaryData; the keys are the table's column names. For
        /// example, NormalWorkHours of 7.5 and 8 give "15.50".
        /// </summary>
        private void OutputSummaryData(DataTable tb)
        {
            float TargetHours = 0; //目标工时
            float GrandHours = 0; //合计工时
            float NormalWorkHours = 0;//正常工时/小时
            float OverTimeHours = 0;//加班工时/小时
            float TripHours = 0;//出差工时/小时
            float TrainingHours = 0;//培训工时/小时
            float LeaveHours = 0;//年假/事假/小时
            float SickLeaveHours = 0;//病假/小时
            float OtherHours = 0;//其它/小时


            // Convert.ToSingle throws on DBNull, so each of the nine columns must hold a value in
            // every row; an empty page leaves all totals at "0.00".
            for (int j = 0; j < tb.Rows.Count; j++)
            {
                TargetHours += Convert.ToSingle(tb.Rows[j]["TargetHours"]);
                GrandHours += Convert.ToSingle(tb.Rows[j]["GrandHours"]);
                NormalWorkHours += Convert.ToSingle(tb.Rows[j]["NormalWorkHours"]);
                OverTimeHours += Convert.ToSingle(tb.Rows[j]["OverTimeHours"]);
                TripHours += Convert.ToSingle(tb.Rows[j]["TripHours"]);
                TrainingHours += Convert.ToSingle(tb.Rows[j]["TrainingHours"]);
                LeaveHours += Convert.ToSingle(tb.Rows[j]["LeaveHours"]);
                SickLeaveHours += Convert.ToSingle(tb.Rows[j]["SickLeaveHours"]);
                OtherHours += Convert.ToSingle(tb.Rows[j]["OtherHours"]);

            }
            var dataObj = new JObject();

            dataObj.Add("TargetHours", TargetHours.ToString("F2"));
            dataObj.Add("GrandHours", GrandHours.ToString("F2"));
            dataObj.Add("NormalWorkHours", NormalWorkHours.ToString("F2"));
            dataObj.Add("OverTimeHours", OverTimeHours.ToString("F2"));
            dataObj.Add("TripHours", TripHours.ToString("F2"));
            dataObj.Add("TrainingHours", TrainingHours.ToString("F2"));
            dataObj.Add("LeaveHours", LeaveHours.ToString("F2"));
            dataObj.Add("SickLeaveHours", SickLeaveHours.ToString("F2"));
            dataObj.Add("OtherHours", OtherHours.ToString("F2"));
            Grid1.SummaryData = dataObj;
        }
        #endregion

        #region 下拉菜单  
        protected void DropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinds with the new filter; the current PageIndex is kept as is.
            BindGrid();
        }
        #endregion

        protected void txtMonth_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        #region 分页
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be on the grid before BindGrid, which slices the table using the
            // grid's state.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 设置每页显示行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each item value in ddlPageSize must parse as an integer or this throws.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Stores sort direction and field on the grid before rebinding.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The template and every export folder live under File\Excel\ in the site root.
            string root = Server.MapPath("~/");
            string fileformpath = root + @"File\Excel\";
            // The template file must exist and contain a sheet named Time_Sheet_Summary, or the
            // open or the sheet lookup fails.
            string filePath = fileformpath + "Time_Sheet_Summary.xlsx";//报表模板路径
            // Each export gets its own folder named from the current time and a unique suffix, and
            // out.xlsx is written inside it.
            string initpath = fileformpath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";//需要生成的文件地址
            if (!Directory.Exists(initpath))
            {
                Directory.CreateDirectory(initpath);
            }
            // The filled workbook is saved here, so the template itself is only read.
            string fileTemptPath = initpath + "out.xlsx";
            #region 读取模板
            FileStream inp = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            XSSFWorkbook hssfworkbook = new XSSFWorkbook(inp, false);
            var sheet = (XSSFSheet)hssfworkbook.GetSheet("Time_Sheet_Summary");

            // One font is created for the whole export and reused, so the workbook gains a single
            // font entry.
            var normalFont = (XSSFFont)hssfworkbook.CreateFont();
            normalFont.FontName = "sans-serif";
            normalFont.FontHeightInPoints = 10;

            List<SqlParameter> listStr = new List<SqlParameter>();

            if (!string.IsNullOrEmpty(txtMonth.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@YearMonths", this.txtMonth.Text.Trim()));
            }

            // Same filter rules as BindGrid, except that emptiness is checked on SelectedValue
            // instead of on the item text.
            if (this.drpWorkCenter.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpWorkCenter.SelectedValue) && this.drpWorkCenter.SelectedItem.Text != "CTE")
            {
                listStr.Add(new SqlParameter("@WorkCenter", this.drpWorkCenter.SelectedItem.Text.Trim()));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunProc("Proc_TimeSheetSummary", parameter);
            // With no rows the template is saved back unchanged apart from the recalculation flag.
            if (tb.Rows.Count > 0)
            {
                // Row indexes are zero-based; row 0 holds the template header, so data starts on
                // the sheet's second row.
                int i = 1;//从下一行开始

                #region 合计总数
                // These double sums cover every returned row, unlike the grid's summary, which
                // covers one page.
                double TargetHoursSum = 0; //目标工时
                double GrandHoursSum = 0; //合计工时
                double NormalWorkHoursSum = 0;//正常工时/小时
                double OverTimeHoursSum = 0;//加班工时/小时
                double TripHoursSum = 0;//出差工时/小时
                double TrainingHoursSum = 0;//培训工时/小时
                double LeaveHoursSum = 0;//年假/事假/小时
                double SickLeaveHoursSum = 0;//病假/小时
                double OtherHoursSum = 0;//其它/小时
                #endregion

                for (int j = 0; j < tb.Rows.Count; j++)
                {
                    #region 赋值
                    // Rows and cells are created only when the template lacks them, so existing
                    // template cells keep their formatting while new ones are unstyled.
                    if (sheet.GetRow(i) == null)
                    {
                        sheet.CreateRow(i);
                    }
                    #region 日期
                    if (sheet.GetRow(i).GetCell(0) == null)
                    {
                        sheet.GetRow(i).CreateCell(0);
                    }
                    sheet.GetRow(i).GetCell(0).SetCellValue(tb.Rows[j]["ManHoursDate"].ToString());
                    // SetFont changes the style object the cell points to, so every other cell
                    // sharing that template style also gets the font.
                    sheet.GetRow(i).GetCell(0).CellStyle.SetFont(normalFont);
                    #endregion
                    #region 工作中心
                    if (sheet.GetRow(i).GetCell(1) == null)
                    {
                        sheet.GetRow(i).CreateCell(1);
                    }
                    sheet.GetRow(i).GetCell(1).SetCellValue(tb.Rows[j]["WorkCenter"].ToString());
                    #endregion
                    #region 姓名
                    if (sheet.GetRow(i).GetCell(2) == null)
                    {
                        sheet.GetRow(i).CreateCell(2);
                    }
                    sheet.GetRow(i).GetCell(2).SetCellValue(tb.Rows[j]["UserName"].ToString());
                    #endregion

                    #region 目标工时
                    if (sheet.GetRow(i).GetCell(3) == null)
                    {
                        sheet.GetRow(i).CreateCell(3);
                    }
                    // This column is written as text, not a number. A database null arrives as
                    // DBNull, whose ToString is empty, so it yields a blank cell.
                    sheet.GetRow(i).GetCell(3).SetCellValue(tb.Rows[j]["TargetHours"] == null ? "" : tb.Rows[j]["TargetHours"].ToString());
                    #endregion
                    #region 合计工时
                    if (sheet.GetRow(i).GetCell(4) == null)
                    {
                        sheet.GetRow(i).CreateCell(4);
                    }
                    sheet.GetRow(i).GetCell(4).SetCellValue(Convert.ToDouble(tb.Rows[j]["GrandHours"]));
                    #endregion
                    #region 正常工时
                    if (sheet.GetRow(i).GetCell(5) == null)
                    {
                        sheet.GetRow(i).CreateCell(5);
                    }
                    sheet.GetRow(i).GetCell(5).SetCellValue(Convert.ToDouble(tb.Rows[j]["NormalWorkHours"]));
                    #endregion
                    #region 加班工时
                    if (sheet.GetRow(i).GetCell(6) == null)
                    {
                        sheet.GetRow(i).CreateCell(6);
                    }
                    sheet.GetRow(i).GetCell(6).SetCellValue(Convert.ToDouble(tb.Rows[j]["OverTimeHours"]));
                    #endregion
                    #region 出差工时
                    if (sheet.GetRow(i).GetCell(7) == null)
                    {
                        sheet.GetRow(i).CreateCell(7);
                    }
                    sheet.GetRow(i).GetCell(7).SetCellValue(Convert.ToDouble(tb.Rows[j]["TripHours"]));
                    #endregion
                    #region 培训工时
                    if (sheet.GetRow(i).GetCell(8) == null)
                    {
                        sheet.GetRow(i).CreateCell(8);
                    }
                    sheet.GetRow(i).GetCell(8).SetCellValue(Convert.ToDouble(tb.Rows[j]["TrainingHours"]));
                    #endregion
                    #region 年假/事假
                    if (sheet.GetRow(i).GetCell(9) == null)
                    {
                        sheet.GetRow(i).CreateCell(9);
                    }
                    sheet.GetRow(i).GetCell(9).SetCellValue(Convert.ToDouble(tb.Rows[j]["LeaveHours"]));
                    #endregion
                    #region 病假
                    if (sheet.GetRow(i).GetCell(10) == null)
                    {
                        sheet.GetRow(i).CreateCell(10);
                    }
                    sheet.GetRow(i).GetCell(10).SetCellValue(Convert.ToDouble(tb.Rows[j]["SickLeaveHours"]));
                    #endregion
                    #region 其它
                    if (sheet.GetRow(i).GetCell(11) == null)
                    {
                        sheet.GetRow(i).CreateCell(11);
                    }
                    sheet.GetRow(i).GetCell(11).SetCellValue(Convert.ToDouble(tb.Rows[j]["OtherHours"]));
                    #endregion
                    #endregion
                    #region 合计
                    // Each total skips a value whose string form is empty, which covers DBNull;
                    // other values are parsed with the current culture. For example, TargetHours
                    // of 160 and 152.5 give 312.5.
                    if (!string.IsNullOrEmpty(tb.Rows[j]["TargetHours"].ToString()))
                    { TargetHoursSum += Convert.ToDouble(tb.Rows[j]["TargetHours"].ToString()); }
                    if (!string.IsNullOrEmpty(tb.Rows[j]["GrandHours"].ToString()))
                    { GrandHoursSum += Convert.ToDouble(tb.Rows[j]["GrandHours"].ToString()); }
                    if (!string.IsNullOrEmpty(tb.Rows[j]["NormalWorkHours"].ToString()))
                    { NormalWorkHoursSum += Convert.ToDouble(tb.Rows[j]["NormalWorkHours"].ToString()); }
                    if (!string.IsNullOrEmpty(tb.Rows[j]["OverTimeHours"].ToString()))
                    { OverTimeHoursSum += Convert.ToDouble(tb.Rows[j]["OverTimeHours"].ToString()); }
                    if (!string.IsNullOrEmpty(tb.Rows[j]["TripHours"].ToString()))
                    { TripHoursSum += Convert.ToDouble(tb.Rows[j]["TripHours"].ToString()); }
                    if (!string.IsNullOrEmpty(tb.Rows[j]["TrainingHours"].ToString()))
                    { TrainingHoursSum += Convert.ToDouble(tb.Rows[j]["TrainingHours"].ToString()); }
                    if (!string.IsNullOrEmpty(tb.Rows[j]["LeaveHours"].ToString()))
                    { LeaveHoursSum += Convert.ToDouble(tb.Rows[j]["LeaveHours"].ToString()); }
                    if (!string.IsNullOrEmpty(tb.Rows[j]["SickLeaveHours"].ToString()))
                    { SickLeaveHoursSum += Convert.ToDouble(tb.Rows[j]["SickLeaveHours"].ToString()); }
                    if (!string.IsNullOrEmpty(tb.Rows[j]["OtherHours"].ToString()))
                    { OtherHoursSum += Convert.ToDouble(tb.Rows[j]["OtherHours"].ToString()); }
                    #endregion
                    // After the loop i points just past the last data row: three results fill rows
                    // 1 to 3 and the totals go in row 4.
                    i++;
                }
                #region 合计
                // The totals row fills only columns 3 to 11; the date, work-center and name
                // columns keep whatever the template has there.
                if (sheet.GetRow(i) == null)
                {
                    sheet.CreateRow(i);
                }
                if (sheet.GetRow(i).GetCell(3) == null)
                {
                    sheet.GetRow(i).CreateCell(3);
                }
                sheet.GetRow(i).GetCell(3).SetCellValue(TargetHoursSum);

                if (sheet.GetRow(i).GetCell(4) == null)
                {
                    sheet.GetRow(i).CreateCell(4);
                }
                sheet.GetRow(i).GetCell(4).SetCellValue(GrandHoursSum);

                if (sheet.GetRow(i).GetCell(5) == null)
                {
                    sheet.GetRow(i).CreateCell(5);
                }
                sheet.GetRow(i).GetCell(5).SetCellValue(NormalWorkHoursSum);

                if (sheet.GetRow(i).GetCell(6) == null)
                {
                    sheet.GetRow(i).CreateCell(6);
                }
                sheet.GetRow(i).GetCell(6).SetCellValue(OverTimeHoursSum);

                if (sheet.GetRow(i).GetCell(7) == null)
                {
                    sheet.GetRow(i).CreateCell(7);
                }
                sheet.GetRow(i).GetCell(7).SetCellValue(TripHoursSum);

                if (sheet.GetRow(i).GetCell(8) == null)
                {
                    sheet.GetRow(i).CreateCell(8);
                }
                sheet.GetRow(i).GetCell(8).SetCellValue(TrainingHoursSum);

                if (sheet.GetRow(i).GetCell(9) == null)
                {
                    sheet.GetRow(i).CreateCell(9);
                }
                sheet.GetRow(i).GetCell(9).SetCellValue(LeaveHoursSum);

                if (sheet.GetRow(i).GetCell(10) == null)
                {
                    sheet.GetRow(i).CreateCell(10);
                }
                sheet.GetRow(i).GetCell(10).SetCellValue(SickLeaveHoursSum);

                if (sheet.GetRow(i).GetCell(11) == null)
                {
                    sheet.GetRow(i).CreateCell(11);
                }
                sheet.GetRow(i).GetCell(11).SetCellValue(OtherHoursSum);
                #endregion

            }
            // Tells Excel to recompute any template formulas when the file is opened, since the
            // cell values were changed without evaluating them.
            sheet.ForceFormulaRecalculation = true;
            // The target sits in a folder created for this request, so OpenWrite writes a new file
            // rather than overwriting an older export.
            using (FileStream fs = File.OpenWrite(fileTemptPath))
            {
                hssfworkbook.Write(fs, false); // 向打开的这个Excel文件中写入表单并保存

            }
            // The saved file's size is needed for the Content-Length header.
            FileInfo fileInfo = new FileInfo(fileTemptPath);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The download is named P12_Time_Sheet_Summary_ followed by a URL-encoded timestamp
            // and .xlsx.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + string.Format("P12_Time_Sheet_Summary_{0}", Server.UrlEncode((DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"))));

            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fileInfo.FullName);
            // Ends the response so no page markup is appended after the file bytes.
            Response.End();
            #endregion
        }

        /// <summary>
        /// 设置按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Loads the button names granted to the current user for the menu identified by this
            // fixed id.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "E578FF6F-5E1F-487B-90B9-8CFE05FFC2B1");
            //导出
            if (buttonList.Count() > 0 && buttonList.Contains("Export"))
            {
                // Shown only when the grant list contains Export; otherwise the button keeps the
                // visibility set in the page markup.
                this.btnExport.Hidden = false;
            }
        }
    }
}
