/*
 * Lists SES-related contract data with an FO filter and marks rows by expiry and remaining budget.
 * It also prints one contract's report and exports a month-by-month score workbook. BindGrid runs
 * a parameterised query on View_FC_SESRelatedData and is re-run after every search, paging,
 * page-size or sort change. Grid1_RowDataBound looks up each bound row again to choose its colour
 * classes. The export opens an .xlsx template and writes one row per contract that is not
 * "Closed", with one column per month of the chosen range filled from FN_YearToDateReport. It then
 * saves the workbook under a timestamp folder and streams it to the browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Data.SqlClient;
using Model;
using BLL;
using FineUIPro;
using NPOI.XSSF.UserModel;

namespace FineUIPro.Web.Evaluation
{ 
    public partial class ExportDetails : PageBase
    {
        /// <summary>
        /// Target of the JSON round trip in btnExport_Click. Its property names must match the
        /// FN_YearToDateReport column names, or the matching fields stay empty strings.
        /// </summary>
        public class YearToDateModel
        {
            public string FO_NO { get; set; } = string.Empty;
            public string Contract_Title { get; set; } = string.Empty;
            public string Contractor { get; set; } = string.Empty;
            public string Contract_Admin { get; set; } = string.Empty;
            public string Main_Coordinator { get; set; } = string.Empty;
            public string dataMonth { get; set; } = string.Empty;
            public string SumScore { get; set; } = string.Empty;
        }
        #region Events

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetButtonPower();

                // The range defaults to last month through the current month. Both texts are
                // formatted with the pickers' own DateFormatString, which btnExport_Click later
                // completes into full dates by appending a day.
                this.StartTime.Text = DateTime.Now.AddMonths(-1).ToString(StartTime.DateFormatString);
                this.EndTime.Text = DateTime.Now.ToString(EndTime.DateFormatString);
                // Keeps the page-size dropdown in step with the grid's markup PageSize.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }

        }
        #endregion 

        #region 绑定Grid
        /// <summary>
        /// 查询Grid方法
        /// </summary>
        private void BindGrid()
        {
            // "WHERE 1=1" lets each optional filter be appended with a plain " AND ...".
            string strSql = @"SELECT * from View_FC_SESRelatedData WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
           
            if (!string.IsNullOrEmpty(this.txtFo.Text.Trim()))
            {
                strSql += " AND FO_NO LIKE @foNo";
                // The search text goes in as a parameter, wrapped in % on both sides, so it
                // matches the text anywhere in FO_NO.
                listStr.Add(new SqlParameter("@foNo", "%" + this.txtFo.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The count is taken from the query result before GetFilteredTable applies the grid's
            // column filters.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        
        // <summary>
        // 分页
        // </summary>
        // <param name="sender"></param>
        // <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        // <summary>
        // 分页选择下拉改变事件
        // </summary>
        // <param name="sender"></param>
        // <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        // <summary>
        // 排序
        // </summary>
        // <param name="sender"></param>
        // <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion
        #region 打印 button
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            // Only the row given by SelectedRowID is printed; its FO number and the raw start/end
            // picker texts are passed to ReportPrint.aspx as query values with report=4.
            var datail = BLL.SESRelatedDataService.GetSESRelatedDataById(Grid1.SelectedRowID);
            var StartData = this.StartTime.Text;
            var EndData = this.EndTime.Text;
            PageContext.RegisterStartupScript(Window2.GetShowReference(string.Format("../Report/ReportPrint.aspx?report=4&fcid=" + datail.FO_NO + "&sData=" + StartData + "&eData=" + EndData, "Print - ")));
        }
        #endregion
        #region 导出Excel
        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // monthOld uses only year and month, so the appended day has no effect on it. Example:
            // start in month 11 of one year and end in month 2 of the next gives 1*12 + (2-11) + 1
            // = 4 columns. An end month before the start month gives 0 or less and stops here.
            DateTime startTime = DateTime.Parse(this.StartTime.Text + "-01");
            DateTime endTime = DateTime.Parse(this.EndTime.Text + "-13");

            int monthOld = (endTime.Year - startTime.Year) * 12 + (endTime.Month - startTime.Month) + 1;
            if (monthOld <= 0)
            {
                Alert.ShowInParent("The start date cannot be greater than the end date!");
                return;
            }

            // The template is only read. A new folder named after the current time to the second
            // receives the written copy, so exports made in different seconds do not share a
            // folder.
            string rootPath = Server.MapPath("~/") + @"File\Excel\";
            string sourceFile = rootPath + "MonthScoreReport.xlsx";
            string newPath = rootPath + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!System.IO.Directory.Exists(newPath))
            {
                System.IO.Directory.CreateDirectory(newPath);
            }

            string newFile = newPath + "out.xls";
            XSSFWorkbook hssfworkbook;
            using (FileStream file = new FileStream(sourceFile, FileMode.Open, FileAccess.Read))
            {
                hssfworkbook = new XSSFWorkbook(file);
            }
            // Every contract not marked "Closed" gets a row, whether or not it has scores in the
            // range.
            var FCs = (from x in Funs.DB.View_FC_SESRelatedData where x.FC_Status!= "Closed" select x).ToList<View_FC_SESRelatedData>();
            SqlParameter[] parameterS = {
            new SqlParameter("@StartTime",startTime),
            new SqlParameter("@EndTime",endTime)
            };
            // Newtonsoft serialises the DataTable as an array of objects keyed by column name.
            // Deserialising that array maps each row onto YearToDateModel by property name.
            List<YearToDateModel> lm = Newtonsoft.Json.JsonConvert.DeserializeObject <List<YearToDateModel>>(Newtonsoft.Json.JsonConvert.SerializeObject(SQLHelper.GetDataTableRunProc("FN_YearToDateReport", parameterS)));
            var sheet = (XSSFSheet)hssfworkbook.GetSheet("Sheet1");

            IFont font = hssfworkbook.CreateFont();
            //设置字体大小.
            font.FontHeightInPoints = 11;
            font.IsBold = false;
            font.FontName = "Arial";

            // One shared font: cellStyle is for data cells, cellStyleDate for the centred month
            // headers, and cellRed adds a solid fill for low scores.
            ICellStyle cellStyle = hssfworkbook.CreateCellStyle();
            cellStyle.SetFont(font);
            //日期样式
            ICellStyle cellStyleDate = hssfworkbook.CreateCellStyle();
            cellStyleDate.VerticalAlignment = VerticalAlignment.Center;
            cellStyleDate.Alignment = HorizontalAlignment.Center;
            cellStyleDate.SetFont(font);

            //设置红色标记
            XSSFCellStyle cellRed = (XSSFCellStyle)hssfworkbook.CreateCellStyle();
            cellRed.FillPattern = FillPattern.SolidForeground;
            XSSFColor color = new XSSFColor();
            byte[] bb = new byte[] { 255, 192, 203 };
            color.SetRgb(bb);
            cellRed.SetFillForegroundColor(color);
            cellRed.SetFont(font);

            if (FCs.Count > 0)
            {
                // n is the sheet row and starts at 1 because row 0 holds the headers. m counts
                // contracts written, so the month headers are written only while the first
                // contract is processed.
                int m = 0;
                int n = 1;
                foreach (var item in FCs)
                {
                    #region 写入数据
                    // Template rows and cells are reused when present and created only when
                    // missing, so existing template formatting on them is overwritten by the style
                    // set here.
                    if (sheet.GetRow(n) == null)
                        sheet.CreateRow(n);

                    if (sheet.GetRow(n).GetCell(0) == null)
                        sheet.GetRow(n).CreateCell(0);
                    sheet.GetRow(n).GetCell(0).SetCellValue(item.FO_NO);
                    sheet.GetRow(n).GetCell(0).CellStyle = cellStyle;

                    if (sheet.GetRow(n).GetCell(1) == null)
                        sheet.GetRow(n).CreateCell(1);
                    sheet.GetRow(n).GetCell(1).SetCellValue(item.Discipline);
                    sheet.GetRow(n).GetCell(1).CellStyle = cellStyle;

                    if (sheet.GetRow(n).GetCell(2) == null)
                        sheet.GetRow(n).CreateCell(2);
                    sheet.GetRow(n).GetCell(2).SetCellValue(item.Contractor);
                    sheet.GetRow(n).GetCell(2).CellStyle = cellStyle;

                    if (sheet.GetRow(n).GetCell(3) == null)
                        sheet.GetRow(n).CreateCell(3);
                    sheet.GetRow(n).GetCell(3).SetCellValue(item.Contract_Admin);
                    sheet.GetRow(n).GetCell(3).CellStyle = cellStyle;

                    if (sheet.GetRow(n).GetCell(4) == null)
                        sheet.GetRow(n).CreateCell(4);
                    sheet.GetRow(n).GetCell(4).SetCellValue(item.Main_Coordinator);
                    sheet.GetRow(n).GetCell(4).CellStyle = cellStyle;

                    // The month sums of this contract only; each month column below is looked up
                    // in this list by its "yyyy-MM" text.
                    List<YearToDateModel> llys = lm.Where(p => p.FO_NO == item.FO_NO).ToList();
                    for (int i = 0; i < monthOld; i++)
                    {
                        // Column i+5 holds month i of the range. For example, i = 2 is column 7
                        // (H) and shows the start month plus two.
                        var startData = startTime.AddMonths(i);
                        if (m == 0)
                        {
                            if (sheet.GetRow(0) == null)
                                sheet.CreateRow(0);
                            if (sheet.GetRow(0).GetCell(i + 5) == null)
                                sheet.GetRow(0).CreateCell(i + 5);
                            sheet.GetRow(0).GetCell(i + 5).SetCellValue(startData.ToString("yyyy-MM"));
                            sheet.GetRow(0).GetCell(i + 5).CellStyle = cellStyleDate;
                        }
                        if (sheet.GetRow(n).GetCell(i + 5) == null)
                            sheet.GetRow(n).CreateCell(i + 5);

                        if (llys.Count(p => p.dataMonth == startData.ToString("yyyy-MM")) > 0)
                        {
                            // A score is written only when the month has a row and its sum parses
                            // above 0. A missing month, or a sum of 0 or below, falls through to
                            // the "-" below.
                            if (BLL.Funs.GetNewDecimal(llys.FirstOrDefault(p=>p.dataMonth == startData.ToString("yyyy-MM")).SumScore) > 0)
                            {
                                // Going through float and "0.##" keeps at most two decimals, e.g.
                                // 87.456 becomes "87.46", which is then stored as the number
                                // 87.46.
                                string scoreNew = ((float)Convert.ToDouble((llys.FirstOrDefault(p => p.dataMonth == startData.ToString("yyyy-MM")).SumScore))).ToString("0.##");
                                sheet.GetRow(n).GetCell(i + 5).SetCellValue(Convert.ToDouble(scoreNew));
                                //标记红色得分
                                if (Convert.ToDouble(scoreNew)>0 && Convert.ToDouble(scoreNew)< 60)
                                {
                                    sheet.GetRow(n).GetCell(i + 5).CellStyle = cellRed;
                                } 
                                else
                                {
                                    sheet.GetRow(n).GetCell(i + 5).CellStyle = cellStyle;
                                }
                                // Skips the "-" placeholder written for months without a positive
                                // score.
                                continue;
                            }
                        }
                        sheet.GetRow(n).GetCell(i + 5).SetCellValue("-");
                        sheet.GetRow(n).GetCell(i + 5).CellStyle = cellStyle;
                    }
                    #endregion
                    m++;
                    n++;
                }
            }
            // Makes Excel recalculate any formulas from the template when the file is opened,
            // since the cells they read were changed here.
            sheet.ForceFormulaRecalculation = true;

            //向excel写入内容
            using (FileStream files = File.OpenWrite(newFile))
            {
                hssfworkbook.Write(files);
            }
            // The saved copy is sent as an attachment named with the current timestamp.
            // Response.End stops the rest of the page from writing after the file.
            FileInfo fi = new FileInfo(newFile);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "Month_TotalScore_Report" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", fi.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fi.FullName);
            Response.End();

        }
        #endregion

        #region 按钮权限方法
        /// <summary>
        /// 按钮权限方法
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the current user's button rights for the menu id passed here. btnPrint is
            // only ever shown by this method; without "Export" it keeps its markup Hidden state.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "C274C52B-5B66-46A5-BF20-4B6ECE296148");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Export"))
                {
                    this.btnPrint.Hidden = false;
                }
            }
        }
        #endregion
        #region Grid颜色标注

        /// <summary>
        /// 加载附加属性——颜色标注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            int ReceiptBudgetCell = 100;
            int Percentage = 10;

         // Each bound row is looked up again by its ID, so every row costs one record read plus
         // one cost sum.
         string ID = (e.DataItem as System.Data.DataRowView)["ID"].ToString();
         if (!string.IsNullOrEmpty(ID))
         {
            FC_SESRelatedData ssrResetModel = BLL.SESRelatedDataService.GetSESRelatedDataById(ID);
                if (ssrResetModel != null)
                {
                    // Row colour: "color2" once Expire_Date has passed, "color1" when it falls
                    // within the next six months. A row with no Expire_Date gets no class.
                    if (ssrResetModel.Expire_Date.HasValue)
                    {
                        if (ssrResetModel.Expire_Date < DateTime.Now)
                        {
                            e.RowCssClass = "color2";
                        }
                        else
                        {
                            if (ssrResetModel.Expire_Date.Value.AddMonths(-6) <= System.DateTime.Now && ssrResetModel.Expire_Date > System.DateTime.Now)
                            {
                                e.RowCssClass = "color1";
                            }
                        }
                    }

                    //计算实际费用AFE是否少于10%
                    decimal? sumActualCost = BLL.SESReportService.getSumSSRActualCostByFo(ssrResetModel.FO_NO);
                    // If either value is null the difference is null, the comparison below is
                    // false, and the cell stays unmarked.
                    decimal? surplusFee = ssrResetModel.Actual_Budget - sumActualCost;
                    if (ssrResetModel.Actual_Budget > 0)
                    {
                        // Marks cell 30 when under 10% of the budget remains. For example, budget
                        // 1000 and actual cost 950 leave 50, and 50/1000*100 = 5 < 10.
                        if (((surplusFee / ssrResetModel.Actual_Budget) * ReceiptBudgetCell) < Percentage)
                        {
                            e.CellCssClasses[30] = "colorRed";
                        }
                    }
                    if (ssrResetModel.Validate_Date != null && ssrResetModel.Expire_Date != null)
                    {
                        // Days left against the full validity span. For example, 20 of 300 days
                        // gives 20/300*100 ≈ 6.7 < 10, so cell 31 is marked; an expired contract
                        // has negative days left and is marked too.
                        decimal dayNew = (decimal)((ssrResetModel.Expire_Date - DateTime.Now).Value.Days);
                        decimal dayOld = (decimal)((ssrResetModel.Expire_Date - ssrResetModel.Validate_Date).Value.Days);
                        if (dayOld > 0 && (dayNew / dayOld) * ReceiptBudgetCell < 10)
                        {
                            e.CellCssClasses[31] = "colorRed";
                        }
                    }
                }

            }
            }
        #endregion

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
    }
}
