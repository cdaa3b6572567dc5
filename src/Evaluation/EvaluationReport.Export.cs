/*
 * Fills the six worksheets of the EvaluationReport.xlsx template one after another, in a fixed
 * order: overview, two-year trend, extreme scores, not-evaluated users, evaluated users, then
 * department participation. Each sheet follows the same pattern: look up the row and create it if
 * absent, look up each cell and create it if absent, set the value, and usually assign one of the
 * styles built at the start. The page's percent field is a running position across all sheets in
 * that order, so each sheet's progress offset is the sum of the counts of the sheets written
 * before it. The department sheet also calls sp_BigDepartEvaRate thirteen more times with literal
 * date text, once for the year and once per month. The finished workbook is written to a fresh
 * folder, and its relative path goes into url.
 */
using Model;
using NPOI.HPSF;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Evaluation
{
    public partial class EvaluationReport : PageBase
    {
        #region 数据导出
        /// <summary>
        /// Fills the report template with eight result sets and saves a copy under a time-stamped
        /// folder. It updates the page fields percent (progress) and url (the relative path of the
        /// saved file). txtStartTime must hold a year-month such as "yyyy-MM", because "-01" is
        /// appended and the result is parsed as a date. Each sheet is looked up by its exact
        /// template name, so renaming a sheet in the template breaks the export.
        /// </summary>
        private void Export(SqlParameter[] overParList, SqlParameter[] yearToDateParList, List<View_FC_SESRelatedData> sesRelatedData, SqlParameter[] extScoreParList, List<NoEvaluationUsers> NoEvalUserList, List<NoEvaluationUsers> EvalUserList, SqlParameter[] bigDepartParList, SqlParameter[] departParList)
        {
            #region 获取数据集合
           // These four procedures run before any folder is created or the template is opened, so
           // an error from any of them ends the export with nothing written to disk. The parameter
           // arrays arrive ready-made from the caller, which therefore decides the period and
           // filters each sheet shows.
           DataTable dt_overReport = BLL.SQLHelper.GetDataTableRunProc("FN_OverviewReport", overParList);
            // FN_ExtremeScoresReport must return every column read later by name: NewGuid, FO_NO,
            // Contractor, Work_Description, UserName, Contract_Admin, DateIn, Role and Score1 to
            // Score7. The DataRow indexer throws when a named column is absent, so dropping or
            // renaming one in the procedure stops the export at the first row.
            DataTable dt_extRe = BLL.SQLHelper.GetDataTableRunProc("FN_ExtremeScoresReport", extScoreParList);
            // This first sp_BigDepartEvaRate call uses the caller's parameters and feeds the
            // major-department list from row 8 of the department sheet. The same procedure runs
            // thirteen more times further down, with date text built in code, for the yearly and
            // monthly columns.
            DataTable dt_bigDepartRate = BLL.SQLHelper.GetDataTableRunProc("sp_BigDepartEvaRate", bigDepartParList);
            // sp_DepartEvaRate supplies the per-department list written to columns 10 and 11 from
            // row 8 of the department sheet. It is called only here, with departParList.
            DataTable dt_departRate = BLL.SQLHelper.GetDataTableRunProc("sp_DepartEvaRate", departParList);

            // These counts only feed the progress arithmetic. The writing loops test Rows.Count or
            // Count on the sources themselves, so an empty source simply skips its sheet and adds
            // 0 to the denominator.
            int overCount = dt_overReport.Rows.Count;
            // yearCount counts FO entries in sesRelatedData, one trend-sheet row each, not the
            // rows FN_YearToDateReport returns. An FO with twenty months of data still counts as
            // one step.
            int yearCount = sesRelatedData.Count();
            // extScoreCount is the number of rows from FN_ExtremeScoresReport before any score
            // filtering, which is also how many rows the extreme sheet gets.
            int extScoreCount = dt_extRe.Rows.Count;
            int NoEvalCount = NoEvalUserList.Count();
            int EvalCount = EvalUserList.Count();
            // bigDepartCount and departCount cover only the caller-period lists written from row
            // 8. The thirteen calendar-year queries on the department sheet do not count toward
            // the progress denominator.
            int bigDepartCount = dt_bigDepartRate.Rows.Count;
            int departCount = dt_departRate.Rows.Count;

            // This is the progress denominator. Extreme-score rows count twice because that sheet
            // is processed in two passes: the rows are first turned into a list, and then the list
            // is written. For example, 10 overview rows, 20 trend rows, 5 extreme rows, 8
            // not-evaluated users, 12 evaluated users, 3 major departments and 9 departments give
            // 10+20+10+8+12+3+9 = 72. Every progress division below runs only inside a loop over a
            // non-empty set, so totalCount is at least 1 whenever it is used.
            int totalCount = overCount + yearCount + 2 * extScoreCount + NoEvalCount + EvalCount + bigDepartCount + departCount;

            // The round trip through JSON turns the DataTable into typed objects. Column names
            // from FN_YearToDateReport must match the YearToDateModel property names, or those
            // properties stay at their defaults.
            var yearToDateDataString = JsonConvert.SerializeObject(BLL.SQLHelper.GetDataTableRunProc("FN_YearToDateReport", yearToDateParList));
            // An empty result set serializes as an empty JSON array and comes back as an empty
            // list, so every FO then shows "-" in every month. The list is filtered again for each
            // FO in the trend loop, so its full length is scanned once per FO row.
            List<YearToDateModel> yearToDateModel = JsonConvert.DeserializeObject<List<YearToDateModel>>(yearToDateDataString);


            #endregion

            #region excel文件、sheel页实例化及数据写入

            // Output goes under the site root, next to the template, in File\Excel.
            string filePath = Server.MapPath("~/") + "File\\Excel\\";
            // The template must contain all six sheet names used below. GetSheet returns null for
            // a name it does not find, and a later access through that null sheet throws.
            string excelTemplate = filePath + "EvaluationReport.xlsx";
            //创建导出文件夹
            string newFileName = filePath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            // The folder name joins a second-resolution time stamp with a full 32-character GUID.
            // Two exports started in the same second still get separate folders, so the file name
            // inside can be the same for both. Directory.CreateDirectory does nothing when the
            // folder already exists, so this check only avoids a redundant call.
            if (!Directory.Exists(newFileName))
            {
                // The folder is created before the template is opened. If the template is missing,
                // or any later step throws, the new folder already exists without a workbook in
                // it.
                Directory.CreateDirectory(newFileName);
            }

            //导出文件名
            string newFileAllName = newFileName + "EvaluationReport" + this.txtStartTime.Text + ".xlsx";

            // The template is only read. All edits go to the in-memory workbook, which is later
            // written to a new file, so the template itself stays unchanged.
            XSSFWorkbook workbook = new XSSFWorkbook(new FileStream(excelTemplate, FileMode.Open, FileAccess.Read), false);

            #region 样式定义
            // This single font object is shared by all seven styles built below. Changing its
            // size, weight or face here changes every styled cell of the export, on every sheet.
            IFont fontStyle = workbook.CreateFont();
            fontStyle.FontHeightInPoints = 11;
            fontStyle.IsBold = false;
            fontStyle.FontName = "Arial";

            // Pink fill style used to highlight low scores on the two-year trend sheet.
            XSSFCellStyle cStyle = (XSSFCellStyle)workbook.CreateCellStyle();
            // With a solid fill pattern, Excel paints the cell in the fill's foreground colour.
            // This is why the pink is set through SetFillForegroundColor rather than as a
            // background colour; without the pattern the colour would not appear.
            cStyle.FillPattern = FillPattern.SolidForeground;//设置单元格的背景颜色为粉色  
            // SetRgb fills the new XSSFColor in place from the array below, read in red, green,
            // blue order.
            XSSFColor cellBackGroundColor = new XSSFColor();
            byte[] rgb = new byte[3] { 255, 192, 203 };
            cellBackGroundColor.SetRgb(rgb);
            cStyle.SetFillForegroundColor(cellBackGroundColor);
            cStyle.SetFont(fontStyle);//选择需要用到的字体格式  
                                      //单元格内容样式


            NPOI.SS.UserModel.IDataFormat dataFormat = workbook.CreateDataFormat();
            // Number formats: style20 shows two decimals, style3 one decimal, style4 whole
            // numbers. All of them share the same 11-point Arial font.
            ICellStyle style20 = workbook.CreateCellStyle();
            // GetFormat looks up the format string in the workbook, registers it if it is not
            // there yet, and returns the index that DataFormat expects. These formats change only
            // how numbers display; the stored values keep their full precision.
            style20.DataFormat = dataFormat.GetFormat("0.00");
            ICellStyle style3 = workbook.CreateCellStyle();
            // style3's one decimal is used only for the overview Total. style4 rounds the display
            // to whole numbers and is used for the evaluation and user counts.
            style3.DataFormat = dataFormat.GetFormat("0.0");
            ICellStyle style4 = workbook.CreateCellStyle();
            style4.DataFormat = dataFormat.GetFormat("0");

            // stylesType0 carries the font and nothing else, so its cells keep Excel's general
            // number format and default alignment. It is used for the descriptive text columns of
            // every sheet except the department sheet, and for the scores on the trend and
            // extreme-score sheets.
            ICellStyle stylesType0 = workbook.CreateCellStyle();

            // style1 right-aligns and is used only for the participation-rate text on the overview
            // sheet. style2 centres and is used only for the month header cells of the trend and
            // department sheets.
            ICellStyle style1 = workbook.CreateCellStyle();
            // style1 and style2 both centre vertically, which shows only when a template row is
            // taller than its text.
            style1.VerticalAlignment = VerticalAlignment.Center;
            style1.Alignment = HorizontalAlignment.Right;
            ICellStyle style2 = workbook.CreateCellStyle();
            style2.VerticalAlignment = VerticalAlignment.Center;
            style2.Alignment = HorizontalAlignment.Center;
            style2.SetFont(fontStyle);
            // The font goes onto each style separately. A style without SetFont would use the
            // workbook's default font instead of this 11-point Arial.
            style1.SetFont(fontStyle);
            stylesType0.SetFont(fontStyle);//选择需要用到的字体格式 
           style20.SetFont(fontStyle);//选择需要用到的字体格式 
           style3.SetFont(fontStyle);//选择需要用到的字体格式 
            style4.SetFont(fontStyle);//选择需要用到的字体格式  

            #endregion

            #region 自评报告
            // Overview sheet. Data starts at row index 2, below the two template header rows.
            XSSFSheet sheetOverview = (XSSFSheet)workbook.GetSheet("Overview当月绩效");

            //读取数据
            if (dt_overReport.Rows.Count > 0)
            {
                // rowIndex also drives progress. After the row at index r is written, r - 1
                // overview rows are done, so the first row (index 2) counts as one step.
                int rowIndex = 2;

                // One sheet row per FO row from FN_OverviewReport, in the order the procedure
                // returns them.
                for (int i = 0; i < dt_overReport.Rows.Count; i++)
                {

                    // Existing template rows and cells are reused so their formatting survives.
                    // They are created only when absent.
                    if (sheetOverview.GetRow(rowIndex) == null)
                    {
                        // CreateRow returns the new row, but every access below looks the row up
                        // again through GetRow. Once the row is created here, that lookup is never
                        // null for the rest of this iteration.
                        sheetOverview.CreateRow(rowIndex);
                    }
                   

                    #region SheetOverveiw页面
                    // The same get-or-create check repeats for every cell. A template row that
                    // already has some cells keeps them, and only the missing ones are added.
                    if (sheetOverview.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(0);
                    }
                    // ToString on a DBNull value gives an empty string, so a missing FO_NO writes
                    // an empty text cell rather than failing. Every column name read from
                    // dt_overReport must exist in the procedure's result, or the indexer throws.
                    sheetOverview.GetRow(rowIndex).GetCell(0).SetCellValue(dt_overReport.Rows[i]["FO_NO"].ToString());
                    // Assigning CellStyle replaces the template cell's own style. Only cells that
                    // get no style here, such as score cells left empty, keep the look the
                    // template gave them.
                    sheetOverview.GetRow(rowIndex).GetCell(0).CellStyle = stylesType0;


                    if (sheetOverview.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(1);
                    }
                    sheetOverview.GetRow(rowIndex).GetCell(1).SetCellValue(dt_overReport.Rows[i]["Work_Description"].ToString());
                    sheetOverview.GetRow(rowIndex).GetCell(1).CellStyle = stylesType0;

                    if (sheetOverview.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(2);
                    }
                    sheetOverview.GetRow(rowIndex).GetCell(2).SetCellValue(dt_overReport.Rows[i]["Contractor"].ToString());
                    sheetOverview.GetRow(rowIndex).GetCell(2).CellStyle = stylesType0;

                    if (sheetOverview.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(3);
                    }
                    sheetOverview.GetRow(rowIndex).GetCell(3).SetCellValue(dt_overReport.Rows[i]["Main_Coordinator"].ToString());
                    sheetOverview.GetRow(rowIndex).GetCell(3).CellStyle = stylesType0;

                    if (sheetOverview.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(4);
                    }
                    // An empty Total is written as the number 0. Any other value must parse as a
                    // float, or the export throws.
                    sheetOverview.GetRow(rowIndex).GetCell(4).SetCellValue(!string.IsNullOrEmpty(dt_overReport.Rows[i]["Total"].ToString()) ? float.Parse(dt_overReport.Rows[i]["Total"].ToString()) : 0);
                    // style3 shows one decimal, so a Total of 87.46 is stored as a float near
                    // 87.46 and displayed as 87.5. float.Parse uses the server's current culture,
                    // so the decimal separator in the text must match that culture.
                    sheetOverview.GetRow(rowIndex).GetCell(4).CellStyle = style3;

                    if (sheetOverview.GetRow(rowIndex).GetCell(5) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(5);
                    }
                    // Participation rate is written as text with "%" appended, not as a number. An
                    // empty rate becomes the text "0" without a percent sign.
                    sheetOverview.GetRow(rowIndex).GetCell(5).SetCellValue(!string.IsNullOrEmpty(dt_overReport.Rows[i]["Participation_Rate"].ToString()) ? dt_overReport.Rows[i]["Participation_Rate"].ToString() + "%" : "0");
                    // style1 right-aligns this text, so a value such as "85%" sits at the right
                    // edge like the numbers around it. The cell holds text, so sorting this column
                    // orders it as text and puts "100%" before "85%".
                    sheetOverview.GetRow(rowIndex).GetCell(5).CellStyle = style1;
                    #endregion


                    #region 问卷
                    // Columns 6 to 29 hold six questionnaire blocks of four columns each: average
                    // score N, evaluation count, total average N, and user count. EvaluateNum and
                    // UserNum are repeated in every block. For example, block 3 uses columns 14 to
                    // 17.
                    if (sheetOverview.GetRow(rowIndex).GetCell(6) == null)
                    {
                        // Cell 6 is created even when AvgEvaScore1 is empty. Every column from 6
                        // to 37 therefore exists on each written row, whether or not a value goes
                        // into it.
                        sheetOverview.GetRow(rowIndex).CreateCell(6);
                    }
                    // When a score column is empty, the cell is still created but keeps no value
                    // and no style set here.
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["AvgEvaScore1"].ToString()))
                    {
                        // float keeps about seven significant digits, so a score such as
                        // 4.123456789 is stored as roughly 4.123457, and style20 then shows 4.12.
                        sheetOverview.GetRow(rowIndex).GetCell(6).SetCellValue(float.Parse(dt_overReport.Rows[i]["AvgEvaScore1"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(6).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(7) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(7);
                    }
                   
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["EvaluateNum"].ToString()))
                    {
                        // EvaluateNum is a count but still goes through float.Parse, so 12 is
                        // stored as the number 12. style4 shows whole numbers, so a fractional
                        // value such as 12.6 would display as 13 while the cell keeps 12.6.
                        sheetOverview.GetRow(rowIndex).GetCell(7).SetCellValue(float.Parse(dt_overReport.Rows[i]["EvaluateNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(7).CellStyle = style4;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(8) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(8);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["TotalAvgScore1"].ToString()))
                    {
                        // TotalAvgScore1 uses the same two-decimal style as AvgEvaScore1, so both
                        // averages of block 1 show the same number of decimals.
                        sheetOverview.GetRow(rowIndex).GetCell(8).SetCellValue(float.Parse(dt_overReport.Rows[i]["TotalAvgScore1"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(8).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(9) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(9);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["UserNum"].ToString()))
                    {
                        // UserNum is read once per block, six times per row, and each read parses
                        // the same text again.
                        sheetOverview.GetRow(rowIndex).GetCell(9).SetCellValue(float.Parse(dt_overReport.Rows[i]["UserNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(9).CellStyle = style4;
                    }

                    if (sheetOverview.GetRow(rowIndex).GetCell(10) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(10);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["AvgEvaScore2"].ToString()))
                    {
                        // Block 2 repeats block 1 four columns to the right. The average of block
                        // N lands in column 6 + 4 × (N − 1) and its total average two columns
                        // later, so AvgEvaScore2 goes to 10 and TotalAvgScore2 to 12.
                        sheetOverview.GetRow(rowIndex).GetCell(10).SetCellValue(float.Parse(dt_overReport.Rows[i]["AvgEvaScore2"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(10).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(11) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(11);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["EvaluateNum"].ToString()))
                    {
                        // Column 11 receives the same EvaluateNum as column 7, so the six count
                        // columns of a row always match one another.
                        sheetOverview.GetRow(rowIndex).GetCell(11).SetCellValue(float.Parse(dt_overReport.Rows[i]["EvaluateNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(11).CellStyle = style4;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(12) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(12);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["TotalAvgScore2"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(12).SetCellValue(float.Parse(dt_overReport.Rows[i]["TotalAvgScore2"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(12).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(13) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(13);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["UserNum"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(13).SetCellValue(float.Parse(dt_overReport.Rows[i]["UserNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(13).CellStyle = style4;
                    }

                    if (sheetOverview.GetRow(rowIndex).GetCell(14) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(14);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["AvgEvaScore3"].ToString()))
                    {
                        // Block 3 writes AvgEvaScore3 to 14 and TotalAvgScore3 to 16, while
                        // columns 15 and 17 repeat the row's two counts.
                        sheetOverview.GetRow(rowIndex).GetCell(14).SetCellValue(float.Parse(dt_overReport.Rows[i]["AvgEvaScore3"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(14).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(15) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(15);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["EvaluateNum"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(15).SetCellValue(float.Parse(dt_overReport.Rows[i]["EvaluateNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(15).CellStyle = style4;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(16) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(16);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["TotalAvgScore3"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(16).SetCellValue(float.Parse(dt_overReport.Rows[i]["TotalAvgScore3"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(16).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(17) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(17);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["UserNum"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(17).SetCellValue(float.Parse(dt_overReport.Rows[i]["UserNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(17).CellStyle = style4;
                    }

                    if (sheetOverview.GetRow(rowIndex).GetCell(18) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(18);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["AvgEvaScore4"].ToString()))
                    {
                        // Block 4 starts at 6 + 4 × 3 = 18, with TotalAvgScore4 in 20 and the
                        // repeated counts in 19 and 21.
                        sheetOverview.GetRow(rowIndex).GetCell(18).SetCellValue(float.Parse(dt_overReport.Rows[i]["AvgEvaScore4"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(18).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(19) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(19);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["EvaluateNum"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(19).SetCellValue(float.Parse(dt_overReport.Rows[i]["EvaluateNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(19).CellStyle = style4;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(20) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(20);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["TotalAvgScore4"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(20).SetCellValue(float.Parse(dt_overReport.Rows[i]["TotalAvgScore4"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(20).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(21) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(21);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["UserNum"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(21).SetCellValue(float.Parse(dt_overReport.Rows[i]["UserNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(21).CellStyle = style4;
                    }

                    if (sheetOverview.GetRow(rowIndex).GetCell(22) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(22);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["AvgEvaScore5"].ToString()))
                    {
                        // Block 5 starts at 6 + 4 × 4 = 22, with TotalAvgScore5 in 24.
                        sheetOverview.GetRow(rowIndex).GetCell(22).SetCellValue(float.Parse(dt_overReport.Rows[i]["AvgEvaScore5"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(22).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(23) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(23);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["EvaluateNum"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(23).SetCellValue(float.Parse(dt_overReport.Rows[i]["EvaluateNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(23).CellStyle = style4;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(24) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(24);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["TotalAvgScore5"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(24).SetCellValue(float.Parse(dt_overReport.Rows[i]["TotalAvgScore5"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(24).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(25) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(25);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["UserNum"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(25).SetCellValue(float.Parse(dt_overReport.Rows[i]["UserNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(25).CellStyle = style4;
                    }

                    if (sheetOverview.GetRow(rowIndex).GetCell(26) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(26);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["AvgEvaScore6"].ToString()))
                    {
                        // Block 6 starts at 6 + 4 × 5 = 26 and ends at 29, which is why the role
                        // averages begin at column 30.
                        sheetOverview.GetRow(rowIndex).GetCell(26).SetCellValue(float.Parse(dt_overReport.Rows[i]["AvgEvaScore6"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(26).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(27) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(27);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["EvaluateNum"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(27).SetCellValue(float.Parse(dt_overReport.Rows[i]["EvaluateNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(27).CellStyle = style4;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(28) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(28);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["TotalAvgScore6"].ToString()))
                    {
                        // TotalAvgScore6, at column 28, is the last score column of the six
                        // blocks.
                        sheetOverview.GetRow(rowIndex).GetCell(28).SetCellValue(float.Parse(dt_overReport.Rows[i]["TotalAvgScore6"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(28).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(29) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(29);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["UserNum"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(29).SetCellValue(float.Parse(dt_overReport.Rows[i]["UserNum"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(29).CellStyle = style4;
                    }
                    // Columns 30 to 37 hold one average per evaluating role. Each one is written
                    // only when present.
                    if (sheetOverview.GetRow(rowIndex).GetCell(30) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(30);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["TimelyAvgSocre"].ToString()))
                    {
                        // The column is read under the name TimelyAvgSocre exactly as spelled
                        // here, so the procedure must return a column with that name.
                        sheetOverview.GetRow(rowIndex).GetCell(30).SetCellValue(float.Parse(dt_overReport.Rows[i]["TimelyAvgSocre"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(30).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(31) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(31);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["HonestyAvgScore"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(31).SetCellValue(float.Parse(dt_overReport.Rows[i]["HonestyAvgScore"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(31).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(32) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(32);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["CTSSAvgScore"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(32).SetCellValue(float.Parse(dt_overReport.Rows[i]["CTSSAvgScore"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(32).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(33) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(33);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["CTSCAvgScore"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(33).SetCellValue(float.Parse(dt_overReport.Rows[i]["CTSCAvgScore"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(33).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(34) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(34);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["MainCoordinatorAvgScore"].ToString()))
                    {
                        // Columns 34 and 35 take the main coordinator and user representative
                        // averages. On the extreme sheet the matching scores go to columns 14 and
                        // 15.
                        sheetOverview.GetRow(rowIndex).GetCell(34).SetCellValue(float.Parse(dt_overReport.Rows[i]["MainCoordinatorAvgScore"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(34).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(35) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(35);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["UserRepresentativeAvgScore"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(35).SetCellValue(float.Parse(dt_overReport.Rows[i]["UserRepresentativeAvgScore"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(35).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(36) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(36);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["CTSTAvgScore"].ToString()))
                    {
                        // CTSTAvgScore and CTEDAvgScore fill the last two role columns. Nothing is
                        // written to the right of column 37 on this sheet, so any further template
                        // columns keep their content.
                        sheetOverview.GetRow(rowIndex).GetCell(36).SetCellValue(float.Parse(dt_overReport.Rows[i]["CTSTAvgScore"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(36).CellStyle = style20;
                    }
                    if (sheetOverview.GetRow(rowIndex).GetCell(37) == null)
                    {
                        sheetOverview.GetRow(rowIndex).CreateCell(37);
                    }
                    if (!string.IsNullOrEmpty(dt_overReport.Rows[i]["CTEDAvgScore"].ToString()))
                    {
                        sheetOverview.GetRow(rowIndex).GetCell(37).SetCellValue(float.Parse(dt_overReport.Rows[i]["CTEDAvgScore"].ToString()));
                        sheetOverview.GetRow(rowIndex).GetCell(37).CellStyle = style20;
                    }
                    #endregion

                    // Progress only moves forward. The test uses a 90 scale while the stored value
                    // uses a 100 scale, all in integer division. For example, with totalCount 72
                    // and rowIndex 10, 90*9/72 = 11; if that exceeds percent, then percent becomes
                    // 100*9/72 = 12.
                    if ((90 * (rowIndex - 1) / totalCount) > percent)
                    {
                        // The stored value uses the 100 scale and the test uses the 90 scale, so
                        // percent can sit above the next test value for a few rows. With
                        // totalCount 72: rowIndex 10 stores 12. At rowIndex 11 the test gives
                        // 90*10/72 = 12, which is not above 12, so nothing changes. At rowIndex 12
                        // the test gives 13 and stores 100*11/72 = 15.
                        percent = 100 * (rowIndex - 1) / totalCount;
                    }
                    // rowIndex advances only after progress is computed, so the progress test
                    // above sees the index of the row just written.
                    rowIndex++;
                }
            }
            #endregion

            #region Yeartodate近两年绩效
            // The trend window covers the 25 months before the selected month. For a selected
            // month M, the columns run from M-25 to M-1, and month M itself is not included.
            DateTime yearStartMonth = DateTime.Parse(this.txtStartTime.Text + "-01").AddMonths(-25);
            // Trend sheet. Row 0 holds month headers, data starts at row 1, and columns 0 to 4 are
            // the descriptive fields.
            XSSFSheet sheetYear = (XSSFSheet)workbook.GetSheet("Year_to_date Report近二年绩效");
            // The rows come from sesRelatedData, not from the trend data. An FO with no trend rows
            // still gets a row with "-" in every month, and trend rows for an FO missing from
            // sesRelatedData are never written.
            if (sesRelatedData.Count > 0)
            {
                // n counts the FO rows written so far. It is used only so that the month header
                // row is filled once, on the first FO.
                int n = 0;
                int rowIndex = 1;
                // Items are written in the order the caller built the list, so that order becomes
                // the row order on the sheet.
                foreach (var item in sesRelatedData)
                {
                    // Rows start at 1, right below the month header row, and are reused from the
                    // template when present.
                    if (sheetYear.GetRow(rowIndex) == null)
                    {
                        sheetYear.CreateRow(rowIndex);
                    }
                  
                    #region 内容
                    if (sheetYear.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheetYear.GetRow(rowIndex).CreateCell(0);
                    }
                    sheetYear.GetRow(rowIndex).GetCell(0).SetCellValue(item.FO_NO);
                    sheetYear.GetRow(rowIndex).GetCell(0).CellStyle = stylesType0;

                    if (sheetYear.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheetYear.GetRow(rowIndex).CreateCell(1);
                    }
                    // Discipline and Contractor come from the sesRelatedData item, not from the
                    // trend rows, so they show even for an FO without trend data.
                    sheetYear.GetRow(rowIndex).GetCell(1).SetCellValue(item.Discipline);
                    sheetYear.GetRow(rowIndex).GetCell(1).CellStyle = stylesType0;

                    if (sheetYear.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheetYear.GetRow(rowIndex).CreateCell(2);
                    }
                    sheetYear.GetRow(rowIndex).GetCell(2).SetCellValue(item.Contractor);
                    sheetYear.GetRow(rowIndex).GetCell(2).CellStyle = stylesType0;

                    
                    if (sheetYear.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheetYear.GetRow(rowIndex).CreateCell(3);
                    }
                    // Here column 3 holds Contract_Admin and column 4 holds Main_Coordinator,
                    // while the overview sheet has Main_Coordinator in column 3. The two sheets do
                    // not share a column layout.
                    sheetYear.GetRow(rowIndex).GetCell(3).SetCellValue(item.Contract_Admin);
                    sheetYear.GetRow(rowIndex).GetCell(3).CellStyle = stylesType0;
                    

                    if (sheetYear.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheetYear.GetRow(rowIndex).CreateCell(4);
                    }
                    // Main_Coordinator closes the descriptive columns, and the month columns begin
                    // right after it, at 5.
                    sheetYear.GetRow(rowIndex).GetCell(4).SetCellValue(item.Main_Coordinator);
                    sheetYear.GetRow(rowIndex).GetCell(4).CellStyle = stylesType0;




                    #endregion


                    #region 循环截取数据，赋值
                    // Only the trend rows for this FO are kept. Each month below then takes the
                    // first match, so a duplicate month for the same FO is ignored.
                    List<YearToDateModel> yearToDateSingleModel = yearToDateModel.Where(p => p.FO_NO == item.FO_NO).ToList();
                    // The count of 25 must match the AddMonths(-25) that sets yearStartMonth: i =
                    // 0 gives month M-25 and i = 24 gives M-1. Changing one without the other
                    // shifts which months appear.
                    for (int i = 0; i < 25; i++)
                    {
                        // Month i of the window goes into column i + 5, so the 25 months take
                        // columns 5 to 29.
                        DateTime startData = DateTime.Parse(yearStartMonth.Year + "-" + yearStartMonth.Month + "-01").AddMonths(i);
                        // Header cells are written only while handling the first FO, since they
                        // are the same for every row.
                        if (n == 0)
                        {
                            // Row 0 is created only when the template lacks it. Header cells for
                            // all 25 months are written on the first FO, whatever data that FO
                            // has.
                            if (sheetYear.GetRow(0) == null)
                            {
                                sheetYear.CreateRow(0);
                            }
                            if (sheetYear.GetRow(0).GetCell(i + 5) == null)
                            {
                                sheetYear.GetRow(0).CreateCell(i + 5);
                            }
                            // The header text uses the same yyyy-MM form as the dataMonth
                            // comparisons below. A column's header and the scores under it
                            // therefore refer to the same month, as long as dataMonth comes back
                            // in that form.
                            sheetYear.GetRow(0).GetCell(i + 5).SetCellValue(startData.ToString("yyyy-MM"));
                            sheetYear.GetRow(0).GetCell(i + 5).CellStyle = style2;
                        }

                        #region 近两年绩效结果
                        // Each of the 25 month cells is created, so every row has cells 5 to 29
                        // once its FO is done.
                        if (sheetYear.GetRow(rowIndex).GetCell(i + 5) == null)
                        {
                            sheetYear.GetRow(rowIndex).CreateCell(i + 5);
                        }
                        // A month with a positive score shows the number. A month with no row, or
                        // a score of 0 or less, falls through to "-".
                        if ((yearToDateSingleModel.Where(p => p.dataMonth == startData.ToString("yyyy-MM")).Count()) > 0)
                        {
                            // FirstOrDefault cannot be null here, because the Count test above
                            // found a match with the same condition. If GetNewDecimal yields null,
                            // the lifted comparison null > 0 is false, so the month falls through
                            // to "-" like a month without data.
                            decimal? sumScore = BLL.Funs.GetNewDecimal(yearToDateSingleModel.Where(p => p.dataMonth == startData.ToString("yyyy-MM")).FirstOrDefault().SumScore);
                            if (sumScore > 0)
                            {
                                // The score is rounded to at most two decimals through a "0.##"
                                // string before it is stored as a number. For example, 72.456
                                // becomes 72.46 and 80.0 becomes 80.
                                string SumScore = float.Parse(yearToDateSingleModel.Where(p => p.dataMonth == startData.ToString("yyyy-MM")).FirstOrDefault().SumScore.ToString()).ToString("0.##"); 
                                // Parsing the "0.##" text back to double stores a number with at
                                // most two decimals. Both parses use the current culture, so they
                                // read the text the same way it was written.
                                sheetYear.GetRow(rowIndex).GetCell(i + 5).SetCellValue(double.Parse(SumScore));
                                // Scores above 0 and below 60 get the pink fill. Exactly 60 stays
                                // unfilled.
                                if ((double.Parse(SumScore) > 0) && (double.Parse(SumScore) < 60))

                                {
                                    // cStyle sets no number format, so a pink cell shows the score
                                    // in Excel's general format, just like the unfilled
                                    // stylesType0 cells. Only the fill differs.
                                    sheetYear.GetRow(rowIndex).GetCell(i + 5).CellStyle = cStyle;
                                }
                                else
                                {
                                    // Assigning stylesType0 here also clears any fill a reused
                                    // template cell had, so only low scores end up pink.
                                    sheetYear.GetRow(rowIndex).GetCell(i + 5).CellStyle = stylesType0;
                                }
                                // This skips the "-" written below, so a month with a valid score
                                // is never overwritten.
                                continue;
                            }


                        }
                        //无绩效数据时显示"-"
                        sheetYear.GetRow(rowIndex).GetCell(i + 5).SetCellValue("-");
                        // The dash is text, so a template formula over these month cells sees a
                        // text value rather than 0; SUM, for example, skips it.
                        sheetYear.GetRow(rowIndex).GetCell(i + 5).CellStyle = stylesType0;
                        #endregion

                    }
                    #endregion
                    // The trend sheet's progress continues on from the overview count.
                    if ((90 * (rowIndex + overCount) / totalCount) > percent)
                    {
                        // rowIndex starts at 1 on this sheet, so after the first FO the position
                        // is overCount + 1, one step past the overview rows.
                        percent = 100 * (rowIndex + overCount) / totalCount;
                    }
                    rowIndex++;
                    // n is never reset, so only the first FO writes headers. When sesRelatedData
                    // is empty, no header is written and the template's own row 0 stays as it was.
                    n++;
                }
            }


            #endregion

            #region Extreme Scores极端分数

            // Extreme-scores sheet. First, only the extreme values are extracted into a list. Then
            // the list is written starting at row 2.
            XSSFSheet sheetTop10 = (XSSFSheet)workbook.GetSheet("Extreme Scores极端分数");
            // Each ExtremeScores item keeps its scores as text, left null unless the filter below
            // keeps them, so the writer can decide cell by cell with IsNullOrEmpty.
            List<ExtremeScores> extScoreList = new List<ExtremeScores>();


            // An empty dt_extRe skips both passes, so the sheet keeps only its template content
            // and adds nothing to progress.
            if (dt_extRe.Rows.Count > 0)
            {
                for (int i = 0; i < dt_extRe.Rows.Count; i++)
                {
                    ExtremeScores ex = new ExtremeScores();
                    ex.NewGuid = dt_extRe.Rows[i]["NewGuid"].ToString();
                    ex.FO_NO = dt_extRe.Rows[i]["FO_NO"].ToString();
                    ex.Contractor = dt_extRe.Rows[i]["Contractor"].ToString();
                    ex.Work_Description = dt_extRe.Rows[i]["Work_Description"].ToString();
                    // The source column is UserName while the property is User; this is the name
                    // that column 3 of the sheet shows.
                    ex.User = dt_extRe.Rows[i]["UserName"].ToString();
                    ex.Contract_Admin = dt_extRe.Rows[i]["Contract_Admin"].ToString();
                    // A missing DateIn falls back to the current time. A non-empty value must
                    // parse as a date.
                    ex.DateIn = !string.IsNullOrEmpty(dt_extRe.Rows[i]["DateIn"].ToString()) ? DateTime.Parse(dt_extRe.Rows[i]["DateIn"].ToString()) : DateTime.Now;
                    // Rows with role "User" are on a scale where values from 0 to 2, or exactly
                    // 10, count as extreme. All other roles use 0 to 1, or exactly 5. A score
                    // outside these ranges leaves its property null, and its cell is left blank
                    // later. A non-empty score that is not numeric makes Convert.ToDecimal throw.
                    if (dt_extRe.Rows[i]["Role"].ToString() == "User")
                    {
                        // The raw value is compared as text with "". A DBNull gives "" through
                        // ToString, so it skips the score the same way an empty string does.
                        if (dt_extRe.Rows[i]["Score1"].ToString() != "")
                        {
                            // Only values from 0 to 2 pass, together with exactly 10. Negative
                            // values are rejected by the inner test. For example, 2 and 10 are
                            // kept, while 2.5 and 9 are dropped.
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score1"]) <= Convert.ToDecimal(2) || Convert.ToDecimal(dt_extRe.Rows[i]["Score1"]) == Convert.ToDecimal(10))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score1"]) >= Convert.ToDecimal(0))
                                {
                                    // The stored value is the original text, not the converted
                                    // decimal. "2.00" stays "2.00" and is parsed again by
                                    // float.Parse when the sheet is written.
                                    ex.TotalScore1 = dt_extRe.Rows[i]["Score1"].ToString();
                                }
                            }
                        }
                        if (dt_extRe.Rows[i]["Score2"].ToString() != "")
                        {
                            // Convert.ToDecimal parses a string value with the current culture and
                            // converts a numeric value directly. It runs up to three times per
                            // score on the same object.
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score2"]) <= Convert.ToDecimal(2) || Convert.ToDecimal(dt_extRe.Rows[i]["Score2"]) == Convert.ToDecimal(10))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score2"]) >= Convert.ToDecimal(0))
                                {
                                    ex.TotalScore2 = dt_extRe.Rows[i]["Score2"].ToString();
                                }

                            }
                        }
                        if (dt_extRe.Rows[i]["Score3"].ToString() != "")
                        {
                            // The same pattern repeats for Score3 to Score6, each going to its own
                            // numbered TotalScore property and later to columns 7 to 10.
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score3"]) <= Convert.ToDecimal(2) || Convert.ToDecimal(dt_extRe.Rows[i]["Score3"]) == Convert.ToDecimal(10))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score3"]) >= Convert.ToDecimal(0))
                                {
                                    ex.TotalScore3 = dt_extRe.Rows[i]["Score3"].ToString();
                                }
                            }
                        }
                        if (dt_extRe.Rows[i]["Score4"].ToString() != "")
                        {
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score4"]) <= Convert.ToDecimal(2) || Convert.ToDecimal(dt_extRe.Rows[i]["Score4"]) == Convert.ToDecimal(10))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score4"]) >= Convert.ToDecimal(0))
                                {
                                    ex.TotalScore4 = dt_extRe.Rows[i]["Score4"].ToString();
                                }
                            }
                        }
                        if (dt_extRe.Rows[i]["Score5"].ToString() != "")
                        {
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score5"]) <= Convert.ToDecimal(2) || Convert.ToDecimal(dt_extRe.Rows[i]["Score5"]) == Convert.ToDecimal(10))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score5"]) >= Convert.ToDecimal(0))
                                {
                                    ex.TotalScore5 = dt_extRe.Rows[i]["Score5"].ToString();
                                }
                            }
                        }
                        if (dt_extRe.Rows[i]["Score6"].ToString() != "")
                        {
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score6"]) <= Convert.ToDecimal(2) || Convert.ToDecimal(dt_extRe.Rows[i]["Score6"]) == Convert.ToDecimal(10))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score6"]) >= Convert.ToDecimal(0))
                                {
                                    ex.TotalScore6 = dt_extRe.Rows[i]["Score6"].ToString();
                                }
                            }
                        }
                        // Score7 is stored as TotalTimelyHonesty, the only User score without a
                        // numbered TotalScore property.
                        if (dt_extRe.Rows[i]["Score7"].ToString() != "")
                        {
                            // Score7 uses the same User scale as Score1 to Score6: for example,
                            // 1.5 and 10 are kept, while 3 is dropped.
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score7"]) <= Convert.ToDecimal(2) || Convert.ToDecimal(dt_extRe.Rows[i]["Score7"]) == Convert.ToDecimal(10))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score7"]) >= Convert.ToDecimal(0))
                                {
                                    ex.TotalTimelyHonesty = dt_extRe.Rows[i]["Score7"].ToString();
                                }
                            }
                        }
                    }
                    else
                    {
                        // For non-User roles, Score1 to Score6 map to the six role averages, not
                        // to the questionnaire scores. This is why they land in columns 12 to 17
                        // rather than 5 to 11.
                        if (dt_extRe.Rows[i]["Score1"].ToString() != "")
                        {
                            // Here the limits are 1 and 5: for example, 0.5, 1 and 5 are kept,
                            // while 1.5 and 4 are dropped. A negative value passes this test but
                            // fails the one inside, so it is dropped too.
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score1"]) <= Convert.ToDecimal(1) || Convert.ToDecimal(dt_extRe.Rows[i]["Score1"]) == Convert.ToDecimal(5))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score1"]) >= Convert.ToDecimal(0))
                                {
                                    // Score1 of a non-User row goes to CTSSTotalScore, written
                                    // later to column 12, while Score1 of a User row goes to
                                    // TotalScore1 in column 5. The same source column lands in
                                    // different sheet columns depending on Role.
                                    ex.CTSSTotalScore = dt_extRe.Rows[i]["Score1"].ToString();
                                }
                            }
                        }
                        if (dt_extRe.Rows[i]["Score2"].ToString() != "")
                        {
                            // Score2 of these roles goes to CTSCTotalScore, which is written to
                            // column 13.
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score2"]) <= Convert.ToDecimal(1) || Convert.ToDecimal(dt_extRe.Rows[i]["Score2"]) == Convert.ToDecimal(5))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score2"]) >= Convert.ToDecimal(0))
                                {
                                    ex.CTSCTotalScore = dt_extRe.Rows[i]["Score2"].ToString();
                                }
                            }
                        }
                        if (dt_extRe.Rows[i]["Score3"].ToString() != "")
                        {
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score3"]) <= Convert.ToDecimal(1) || Convert.ToDecimal(dt_extRe.Rows[i]["Score3"]) == Convert.ToDecimal(5))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score3"]) >= Convert.ToDecimal(0))
                                {
                                    // Score3 and Score4 fill MainCoordinatorTotalScore and
                                    // UserRepresentativeTotalScore, which the writer puts in
                                    // columns 14 and 15.
                                    ex.MainCoordinatorTotalScore = dt_extRe.Rows[i]["Score3"].ToString();
                                }
                            }
                        }
                        if (dt_extRe.Rows[i]["Score4"].ToString() != "")
                        {
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score4"]) <= Convert.ToDecimal(1) || Convert.ToDecimal(dt_extRe.Rows[i]["Score4"]) == Convert.ToDecimal(5))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score4"]) >= Convert.ToDecimal(0))
                                {
                                    ex.UserRepresentativeTotalScore = dt_extRe.Rows[i]["Score4"].ToString();
                                }
                            }
                        }
                        if (dt_extRe.Rows[i]["Score5"].ToString() != "")
                        {
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score5"]) <= Convert.ToDecimal(1) || Convert.ToDecimal(dt_extRe.Rows[i]["Score5"]) == Convert.ToDecimal(5))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score5"]) >= Convert.ToDecimal(0))
                                {
                                    // Score5 lands in CTSTScore and Score6 in CTEDTotalScore,
                                    // written to columns 16 and 17.
                                    ex.CTSTScore = dt_extRe.Rows[i]["Score5"].ToString();
                                }
                            }
                        }
                        if (dt_extRe.Rows[i]["Score6"].ToString() != "")
                        {
                            if (Convert.ToDecimal(dt_extRe.Rows[i]["Score6"]) <= Convert.ToDecimal(1) || Convert.ToDecimal(dt_extRe.Rows[i]["Score6"]) == Convert.ToDecimal(5))
                            {
                                if (Convert.ToDecimal(dt_extRe.Rows[i]["Score6"]) >= Convert.ToDecimal(0))
                                {
                                    // Score7 is not read for these roles, so TotalTimelyHonesty
                                    // and TotalScore1 to TotalScore6 stay null, and columns 5 to
                                    // 11 are not written for a non-User row.
                                    ex.CTEDTotalScore = dt_extRe.Rows[i]["Score6"].ToString();
                                }
                            }
                        }
                    }

                    // Every source row is added, whatever its scores, so extScoreList.Count always
                    // equals extScoreCount. The 2 × extScoreCount in totalCount and the second
                    // pass's offsets rely on this.
                    extScoreList.Add(ex);
                    // The first pass advances progress by one step per source row.
                    if ((90 * (i+1 + yearCount+ overCount) / totalCount) > percent)
                    {
                        // i starts at 0, so after the first source row the position is overCount +
                        // yearCount + 1.
                        percent = 100 * (i+ 1 + yearCount + overCount) / totalCount;
                    }
                }

            }


            


            // Second pass: one sheet row per extracted item, including items where no score turned
            // out to be extreme. Those rows show only the descriptive columns.
            if (extScoreList.Count > 0)
            {
                // Data starts at row 2, leaving the first two rows to the template, as on the
                // overview sheet.
                int rowIndex = 2;
                // The second pass reads only extScoreList, so no DataRow access happens here.
                // Conversion errors can only come from float.Parse on text that already passed the
                // filter.
                foreach (var item in extScoreList)
                {

                    #region 1.	主体信息
                    #region FO求
                    // Rows from row 2 down are reused from the template when present, so their
                    // template formatting is kept wherever no style is assigned.
                    if (sheetTop10.GetRow(rowIndex) == null)
                    {
                        sheetTop10.CreateRow(rowIndex);
                    }
                    if (sheetTop10.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(0);
                    }
                    // Columns 0 to 4 are always written with stylesType0, even when a value is
                    // empty, so each row carries all of its descriptive fields.
                    sheetTop10.GetRow(rowIndex).GetCell(0).SetCellValue(item.FO_NO);
                    sheetTop10.GetRow(rowIndex).GetCell(0).CellStyle = stylesType0;


                    if (sheetTop10.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(1);
                    }
                    sheetTop10.GetRow(rowIndex).GetCell(1).SetCellValue(item.Contractor);
                    sheetTop10.GetRow(rowIndex).GetCell(1).CellStyle = stylesType0;


                    if (sheetTop10.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(2);
                    }
                    // Work_Description is column 2 here, after Contractor, while the overview
                    // sheet has it in column 1, before Contractor.
                    sheetTop10.GetRow(rowIndex).GetCell(2).SetCellValue(item.Work_Description);
                    sheetTop10.GetRow(rowIndex).GetCell(2).CellStyle = stylesType0;


                    if (sheetTop10.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(3);
                    }
                    sheetTop10.GetRow(rowIndex).GetCell(3).SetCellValue(item.User);
                    sheetTop10.GetRow(rowIndex).GetCell(3).CellStyle = stylesType0;

                    if (sheetTop10.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(4);
                    }
                    sheetTop10.GetRow(rowIndex).GetCell(4).SetCellValue(item.Contract_Admin);
                    sheetTop10.GetRow(rowIndex).GetCell(4).CellStyle = stylesType0;

                    if (sheetTop10.GetRow(rowIndex).GetCell(5) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(5);
                    }
                    // Score cells are written only for values that passed the extreme filter.
                    // Other cells keep any template content.
                    if (!string.IsNullOrEmpty(item.TotalScore1))
                    {
                        // The text already passed Convert.ToDecimal during the filter, so
                        // float.Parse meets a value that is numeric in the same culture; a kept 10
                        // is written as the number 10.
                        sheetTop10.GetRow(rowIndex).GetCell(5).SetCellValue(float.Parse(item.TotalScore1));
                        sheetTop10.GetRow(rowIndex).GetCell(5).CellStyle = stylesType0;
                    }

                    if (sheetTop10.GetRow(rowIndex).GetCell(6) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(6);
                    }
                    if (!string.IsNullOrEmpty(item.TotalScore2))
                    {
                        sheetTop10.GetRow(rowIndex).GetCell(6).SetCellValue(float.Parse(item.TotalScore2));
                        sheetTop10.GetRow(rowIndex).GetCell(6).CellStyle = stylesType0;
                    }


                    if (sheetTop10.GetRow(rowIndex).GetCell(7) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(7);
                    }
                    if (!string.IsNullOrEmpty(item.TotalScore3))
                    {
                        sheetTop10.GetRow(rowIndex).GetCell(7).SetCellValue(float.Parse(item.TotalScore3));
                        sheetTop10.GetRow(rowIndex).GetCell(7).CellStyle = stylesType0;
                    }


                    if (sheetTop10.GetRow(rowIndex).GetCell(8) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(8);
                    }
                    if (!string.IsNullOrEmpty(item.TotalScore4))
                    {
                        sheetTop10.GetRow(rowIndex).GetCell(8).SetCellValue(float.Parse(item.TotalScore4));
                        sheetTop10.GetRow(rowIndex).GetCell(8).CellStyle = stylesType0;
                    }


                    if (sheetTop10.GetRow(rowIndex).GetCell(9) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(9);

                    }
                    if (!string.IsNullOrEmpty(item.TotalScore5))
                    {
                        sheetTop10.GetRow(rowIndex).GetCell(9).SetCellValue(float.Parse(item.TotalScore5));
                        sheetTop10.GetRow(rowIndex).GetCell(9).CellStyle = stylesType0;
                    }


                    if (sheetTop10.GetRow(rowIndex).GetCell(10) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(10);
                    }
                    if (!string.IsNullOrEmpty(item.TotalScore6))
                    {
                        // TotalScore6 lands in column 10, the last of the six numbered scores of a
                        // User row.
                        sheetTop10.GetRow(rowIndex).GetCell(10).SetCellValue(float.Parse(item.TotalScore6));
                        sheetTop10.GetRow(rowIndex).GetCell(10).CellStyle = stylesType0;
                    }


                    if (sheetTop10.GetRow(rowIndex).GetCell(11) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(11);
                    }
                    if (!string.IsNullOrEmpty(item.TotalTimelyHonesty))
                    {
                        // Column 11 comes only from Score7 of a User row.
                        sheetTop10.GetRow(rowIndex).GetCell(11).SetCellValue(float.Parse(item.TotalTimelyHonesty));
                        sheetTop10.GetRow(rowIndex).GetCell(11).CellStyle = stylesType0;
                    }


                    if (sheetTop10.GetRow(rowIndex).GetCell(12) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(12);
                    }
                    if (!string.IsNullOrEmpty(item.CTSSTotalScore))
                    {
                        // Columns 12 to 17 are filled only from non-User rows. On a User row they
                        // keep whatever the template had, just as columns 5 to 11 do on a non-User
                        // row.
                        sheetTop10.GetRow(rowIndex).GetCell(12).SetCellValue(float.Parse(item.CTSSTotalScore));
                        sheetTop10.GetRow(rowIndex).GetCell(12).CellStyle = stylesType0;
                    }


                    if (sheetTop10.GetRow(rowIndex).GetCell(13) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(13);
                    }
                    if (!string.IsNullOrEmpty(item.CTSCTotalScore))
                    {
                        sheetTop10.GetRow(rowIndex).GetCell(13).SetCellValue(float.Parse(item.CTSCTotalScore));
                        sheetTop10.GetRow(rowIndex).GetCell(13).CellStyle = stylesType0;
                    }


                    if (sheetTop10.GetRow(rowIndex).GetCell(14) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(14);
                    }
                    if (!string.IsNullOrEmpty(item.MainCoordinatorTotalScore))
                    {
                        sheetTop10.GetRow(rowIndex).GetCell(14).SetCellValue(float.Parse(item.MainCoordinatorTotalScore));
                        sheetTop10.GetRow(rowIndex).GetCell(14).CellStyle = stylesType0;
                    }


                    if (sheetTop10.GetRow(rowIndex).GetCell(15) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(15);
                    }
                    if (!string.IsNullOrEmpty(item.UserRepresentativeTotalScore))
                    {
                        sheetTop10.GetRow(rowIndex).GetCell(15).SetCellValue(float.Parse(item.UserRepresentativeTotalScore));
                        sheetTop10.GetRow(rowIndex).GetCell(15).CellStyle = stylesType0;
                    }


                    if (sheetTop10.GetRow(rowIndex).GetCell(16) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(16);
                    }
                    if (!string.IsNullOrEmpty(item.CTSTScore))
                    {
                        sheetTop10.GetRow(rowIndex).GetCell(16).SetCellValue(float.Parse(item.CTSTScore));
                        sheetTop10.GetRow(rowIndex).GetCell(16).CellStyle = stylesType0;
                    }


                    if (sheetTop10.GetRow(rowIndex).GetCell(17) == null)
                    {
                        sheetTop10.GetRow(rowIndex).CreateCell(17);
                    }
                    if (!string.IsNullOrEmpty(item.CTEDTotalScore))
                    {
                        sheetTop10.GetRow(rowIndex).GetCell(17).SetCellValue(float.Parse(item.CTEDTotalScore));
                        sheetTop10.GetRow(rowIndex).GetCell(17).CellStyle = stylesType0;
                    }
                    #endregion

                    #endregion

                    // The second pass starts after the first, which is why the base already
                    // includes extScoreCount once.
                    if ((90 * (rowIndex - 1 + extScoreCount + yearCount + overCount) / totalCount) > percent)
                    {
                        // rowIndex starts at 2 here, so rowIndex - 1 is the number of items
                        // written. After the first item the position is overCount + yearCount +
                        // extScoreCount + 1.
                        percent = 100 * (rowIndex - 1 + extScoreCount + yearCount + overCount) / totalCount;
                    }
                    rowIndex++;
                }
            }
            #endregion

            #region Monthly_Plan未评人员
            // Not-evaluated users sheet. Row 0 is the template header, and data starts at row 1.
            XSSFSheet sheetMonthlyPlanAdd = (XSSFSheet)workbook.GetSheet("NO Evaluation Users未评人员");

            // One row is written per NoEvaluationUsers item, in the caller's order. An empty list
            // leaves the sheet as the template has it.
            if (NoEvalUserList.Count > 0)
            {
                // Row 0 stays the template's header. A user list longer than the template's
                // prepared rows gets its extra rows created.
                int rowIndex = 1;
                foreach (var item in NoEvalUserList)
                {

                    #region 基础数据处理
                   
                    if (sheetMonthlyPlanAdd.GetRow(rowIndex) == null)
                    {
                        sheetMonthlyPlanAdd.CreateRow(rowIndex);
                    }
                   
                    #endregion

                    #region 1.	主体信息

                    if (sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheetMonthlyPlanAdd.GetRow(rowIndex).CreateCell(0);
                    }
                    // Unlike the score sheets, nothing on this sheet is parsed as a number, so
                    // every value is written as the item holds it.
                    sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(0).SetCellValue(item.UserName);
                    sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(0).CellStyle = stylesType0;


                    if (sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheetMonthlyPlanAdd.GetRow(rowIndex).CreateCell(1);
                    }
                    sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(1).SetCellValue(item.Evaluate_UserName);
                    sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(1).CellStyle = stylesType0;

                    if (sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheetMonthlyPlanAdd.GetRow(rowIndex).CreateCell(2);
                    }
                    // isEvaluate goes straight to SetCellValue, so its type picks the overload and
                    // decides whether the cell holds text, a number or a boolean.
                    sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(2).SetCellValue(item.isEvaluate);
                    sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(2).CellStyle = stylesType0;

                    if (sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheetMonthlyPlanAdd.GetRow(rowIndex).CreateCell(3);
                    }
                    sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(3).SetCellValue(item.RoleName);
                    sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(3).CellStyle = stylesType0;

                    if (sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheetMonthlyPlanAdd.GetRow(rowIndex).CreateCell(4);
                    }
                    sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(4).SetCellValue(item.DepartName);
                    sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(4).CellStyle = stylesType0;

                    // Collects the FO numbers that do not fit into their own columns.
                    String resulStr = string.Empty;
                    // NotEvaluatedFoNo is split on the full-width comma "，", not the ASCII comma.
                    // Split always returns at least one element, so this block runs for every
                    // user, and an empty string yields one empty cell in column 5. A null
                    // NotEvaluatedFoNo throws here.
                    if (item.NotEvaluatedFoNo.Split('，').Length>0)
                    {
                        // n counts the FO numbers of this user only and restarts at 0 for each
                        // user.
                        int n = 0;
                        // Split runs again here rather than reusing the array from the test above.
                        // An empty piece, such as the one between the two commas of "A，，B",
                        // becomes an empty cell of its own, so later numbers move one column to
                        // the right.
                        foreach (string s in item.NotEvaluatedFoNo.Split('，'))
                        {
                            // The first 250 FO numbers go into columns 5 to 254, one each. Any
                            // further ones are joined with "，" into column 255. For example, 260
                            // numbers fill columns 5 to 254 with 250 of them and put the last 10
                            // in column 255.
                            if (n < 250)
                            {
                                // Inside this branch 5 + n is at most 254, so single FO numbers
                                // never reach column 255, which holds only the overflow text.
                                if (sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(5 +n) == null)
                                {
                                    sheetMonthlyPlanAdd.GetRow(rowIndex).CreateCell(5+ n);
                                }
                                // Each FO number is written as text, even when it looks numeric,
                                // so leading zeros are kept.
                                sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(5 + n).SetCellValue(s);
                                sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(5 + n).CellStyle = stylesType0;
                            }
                            else
                            {
                                // Joining with "，" keeps the overflow in the same separator form
                                // as the source text.
                                resulStr += string.IsNullOrEmpty(resulStr) ? s : "，" + s;
                              
                            }
                                n++;
                        }
                        // resulStr is empty unless more than 250 numbers arrived, so with 250 or
                        // fewer numbers column 255 keeps any template content.
                        if (!string.IsNullOrEmpty(resulStr))
                        {
                            if (sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(255) == null)
                            {
                                sheetMonthlyPlanAdd.GetRow(rowIndex).CreateCell(255);
                            }
                            // Index 255 lies well inside the 16,384-column limit of an .xlsx
                            // sheet, so CreateCell accepts it.
                            sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(255).SetCellValue(resulStr);
                            sheetMonthlyPlanAdd.GetRow(rowIndex).GetCell(255).CellStyle = stylesType0;
                        }
                    }

                    #endregion

                    // Progress for this sheet continues after both extreme-score passes.
                    if ((90 * (rowIndex + 2 * extScoreCount + yearCount + overCount) / totalCount) > percent)
                    {
                        // rowIndex starts at 1 on this sheet, so rowIndex equals the number of
                        // users written. After the first user the position is overCount +
                        // yearCount + 2 × extScoreCount + 1.
                        percent = 100 * (rowIndex + 2 * extScoreCount + yearCount + overCount) / totalCount;
                    }
                    rowIndex++;
                }
            }
            #endregion

            #region Unfinished已评人员
            // Evaluated users sheet. Its layout is identical to the not-evaluated sheet, including
            // the 250-column split of NotEvaluatedFoNo.
            XSSFSheet sheetUnfinish = (XSSFSheet)workbook.GetSheet("Evaluation Users已评人员");

            // The FO numbers on this sheet still come from NotEvaluatedFoNo, the same property the
            // other sheet reads. A null value there throws on the Split below, as it does on the
            // not-evaluated sheet.
            if (EvalUserList.Count > 0)
            {
                int rowIndex = 1;
                foreach (var item in EvalUserList)
                {

                    #region 基础数据处理
                    
                    if (sheetUnfinish.GetRow(rowIndex) == null)
                    {
                        sheetUnfinish.CreateRow(rowIndex);
                    }
                    #endregion

                    #region 1.	主体信息

                    if (sheetUnfinish.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheetUnfinish.GetRow(rowIndex).CreateCell(0);
                    }
                    // Columns 0 to 4 take the same fields in the same order as on the
                    // not-evaluated sheet.
                    sheetUnfinish.GetRow(rowIndex).GetCell(0).SetCellValue(item.UserName);
                    sheetUnfinish.GetRow(rowIndex).GetCell(0).CellStyle = stylesType0;


                    if (sheetUnfinish.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheetUnfinish.GetRow(rowIndex).CreateCell(1);
                    }
                    sheetUnfinish.GetRow(rowIndex).GetCell(1).SetCellValue(item.Evaluate_UserName);
                    sheetUnfinish.GetRow(rowIndex).GetCell(1).CellStyle = stylesType0;

                    if (sheetUnfinish.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheetUnfinish.GetRow(rowIndex).CreateCell(2);
                    }
                    sheetUnfinish.GetRow(rowIndex).GetCell(2).SetCellValue(item.isEvaluate);
                    sheetUnfinish.GetRow(rowIndex).GetCell(2).CellStyle = stylesType0;

                    if (sheetUnfinish.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheetUnfinish.GetRow(rowIndex).CreateCell(3);
                    }
                    sheetUnfinish.GetRow(rowIndex).GetCell(3).SetCellValue(item.RoleName);
                    sheetUnfinish.GetRow(rowIndex).GetCell(3).CellStyle = stylesType0;

                    if (sheetUnfinish.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheetUnfinish.GetRow(rowIndex).CreateCell(4);
                    }
                    sheetUnfinish.GetRow(rowIndex).GetCell(4).SetCellValue(item.DepartName);
                    sheetUnfinish.GetRow(rowIndex).GetCell(4).CellStyle = stylesType0;

                    String resulStr = string.Empty;
                    // Split on the full-width comma always yields at least one element, so this
                    // runs for every user.
                    if (item.NotEvaluatedFoNo.Split('，').Length > 0)
                    {
                        int n = 0;
                        foreach (string s in item.NotEvaluatedFoNo.Split('，'))
                        {
                            // Columns 5 to 254 take the first 250 values, and the remainder is
                            // joined into column 255.
                            if (n < 250)
                            {
                                // The same column rule applies as on the other sheet: 5 + n for
                                // the first 250 numbers.
                                if (sheetUnfinish.GetRow(rowIndex).GetCell(5+n) == null)
                                {
                                    sheetUnfinish.GetRow(rowIndex).CreateCell(5 + n);
                                }
                                sheetUnfinish.GetRow(rowIndex).GetCell(5 + n).SetCellValue(s);
                                sheetUnfinish.GetRow(rowIndex).GetCell(5 + n).CellStyle = stylesType0;
                            }
                            else
                            {
                                resulStr += string.IsNullOrEmpty(resulStr) ? s : "，" + s;

                            }
                           
                            n++;
                        }
                        // resulStr is declared per user, so overflow text never carries over from
                        // one user's row to the next.
                        if (!string.IsNullOrEmpty(resulStr))
                        {
                            if (sheetUnfinish.GetRow(rowIndex).GetCell(255) == null)
                            {
                                sheetUnfinish.GetRow(rowIndex).CreateCell(255);
                            }
                            sheetUnfinish.GetRow(rowIndex).GetCell(255).SetCellValue(resulStr);
                            sheetUnfinish.GetRow(rowIndex).GetCell(255).CellStyle = stylesType0;
                        }
                    }

                    #endregion

                    // Progress continues after the not-evaluated users.
                    if ((90 * (rowIndex + NoEvalCount + 2 * extScoreCount + yearCount + overCount) / totalCount) > percent)
                    {
                        // The offset is everything written before this sheet, overCount +
                        // yearCount + 2 × extScoreCount + NoEvalCount, plus the users written
                        // here.
                        percent = 100 * (rowIndex + NoEvalCount + 2 * extScoreCount + yearCount + overCount) / totalCount;
                    }
                    rowIndex++;
                }
            }
            #endregion

            #region 部门、大部门参与度
            // Department participation uses the calendar year of the selected month, not the
            // 25-month trend window.
            DateTime thisMonthFisrtDay = DateTime.Parse(this.txtStartTime.Text + "-01");
            // Only the year is taken from the selected month; the month itself decides nothing on
            // this sheet.
            int thisYear = thisMonthFisrtDay.Year;


            // startDay is January 1 of that year, built from text, and every window below is
            // counted from it.
            var startDay = DateTime.Parse(thisYear + "-01-01");
            // Each monthly rate query covers a 12-day window starting on the first of that month.
            // For example, January 1 plus 12 days gives January 13.
            var endDay = startDay.AddDays(12);
            // year is used only for the header text of row 0.
            string year = thisYear.ToString();


            // This sheet is written from three sources: the thirteen calendar-year queries into
            // rows 0 to 5, then dt_bigDepartRate and dt_departRate from row 8.
            XSSFSheet sheetDepRate = (XSSFSheet)workbook.GetSheet("Dep Participation Rate部门参与率");

            // Row 0, columns 2 to 13 get year-month headers for months 1 to 12. The month number
            // is not zero-padded, so month 3 shows as "-3".
            for (int i = 0; i < 12; i++)
            {
                // The header row is created on the first pass if the template lacks it, and later
                // passes find it.
                if (sheetDepRate.GetRow(0) == null)
                {
                    sheetDepRate.CreateRow(0);
                }
                if (sheetDepRate.GetRow(0).GetCell(2 + i) == null)
                {
                    sheetDepRate.GetRow(0).CreateCell(2 + i);
                }
                // Because startDay is January 1, AddMonths(i) for i from 0 to 11 stays in the same
                // year, so the year prefix always matches the month.
                sheetDepRate.GetRow(0).GetCell(2 + i).SetCellValue(year + "-" + startDay.AddMonths(i).Month);
                sheetDepRate.GetRow(0).GetCell(2 + i).CellStyle = style2;
            }

            // Rows 1 to 5 are created up front because the rate loops below call GetRow(j + 1)
            // without creating the row. A rate result with more than five rows would reach a row
            // that does not exist.
            if (sheetDepRate.GetRow(1) == null)
            {
                sheetDepRate.CreateRow(1);
            }
            if (sheetDepRate.GetRow(2) == null)
            {
                sheetDepRate.CreateRow(2);
            }
            if (sheetDepRate.GetRow(3) == null)
            {
                sheetDepRate.CreateRow(3);
            }
            if (sheetDepRate.GetRow(4) == null)
            {
                sheetDepRate.CreateRow(4);
            }
            if (sheetDepRate.GetRow(5) == null)
            {
                sheetDepRate.CreateRow(5);
            }
            // Pass 0 writes department codes to column 0 and the yearly rate to column 1. Passes 1
            // to 12 write each month's rate to column i + 1, so columns 2 to 13 line up under the
            // header cells. The results are expected to return departments in the same order on
            // every call, since the row j for a department is taken from its position.
            for (int i = 0; i < 13; i++)
            {
                // Pass 0 is the only pass that writes department codes. The monthly passes add
                // rates by position in rows 1 onward.
                if (i == 0)
                {
                    // The year-long window runs from one month after January 1 to one month after
                    // the next January 1. The dates are inserted using the server culture's
                    // default DateTime text, so sp_BigDepartEvaRate must be able to parse that
                    // form.
                    DataTable rate = BLL.SQLHelper.GetDataTableRunText("exec sp_BigDepartEvaRate '" + startDay.AddMonths(1) + "','" + (startDay.AddYears(1).AddMonths(1)) + "'", new SqlParameter[0]);
                    // GetDataTableRunText receives an empty parameter array, so the dates reach
                    // the procedure only as the quoted literals in the command text.
                    if (rate.Rows.Count > 0)
                    {
                        // j + 1 maps the first result row to sheet row 1, right under the month
                        // headers.
                        for (int j = 0; j < rate.Rows.Count; j++)
                        {
                            if (sheetDepRate.GetRow(j + 1).GetCell(i) == null)
                            {
                                sheetDepRate.GetRow(j + 1).CreateCell(i);
                            }
                            // Every "Z" in the department code is removed, not just a prefix.
                            sheetDepRate.GetRow(j + 1).GetCell(i).SetCellValue(rate.Rows[j]["DepartCode"].ToString().Replace("Z", ""));
                            // style20's "0.00" format applies only to numbers, so the department
                            // code, written as text, shows as it is.
                            sheetDepRate.GetRow(j + 1).GetCell(i).CellStyle = style20;

                            // Column i + 1 is column 1 on pass 0, so the yearly rate sits to the
                            // right of the department code.
                            if (sheetDepRate.GetRow(j + 1).GetCell(i + 1) == null)
                            {
                                sheetDepRate.GetRow(j + 1).CreateCell(i + 1);
                            }
                            // An empty rate becomes 0, and any other value goes through
                            // double.Parse in the current culture. style20 then shows two
                            // decimals, so 0.456 displays as 0.46 and 45.6 as 45.60.
                            sheetDepRate.GetRow(j + 1).GetCell(i + 1).SetCellValue(!string.IsNullOrEmpty(rate.Rows[j]["Rate"].ToString()) ? double.Parse(rate.Rows[j]["Rate"].ToString()) : 0);
                            sheetDepRate.GetRow(j + 1).GetCell(i + 1).CellStyle = style20;
                        }
                    }
                }
                else
                {
                    // For month i, the window starts i months after January 1 and ends 12 days
                    // later.
                    var start = startDay.AddMonths(i);
                    var end = endDay.AddMonths(i);
                    // start and end are turned into text by DateTime's default ToString, which
                    // includes the time part (here midnight) as well as the date.
                    DataTable rate = BLL.SQLHelper.GetDataTableRunText("exec sp_BigDepartEvaRate '" + start + "','" + end + "'", new SqlParameter[0]);
                    // A month whose query returns no rows leaves its column as the template had
                    // it.
                    if (rate.Rows.Count > 0)
                    {
                        for (int j = 0; j < rate.Rows.Count; j++)
                        {
                            if (sheetDepRate.GetRow(j + 1).GetCell(i + 1) == null)
                            {
                                sheetDepRate.GetRow(j + 1).CreateCell(i + 1);
                            }
                            sheetDepRate.GetRow(j + 1).GetCell(i + 1).SetCellValue(!string.IsNullOrEmpty(rate.Rows[j]["Rate"].ToString()) ? double.Parse(rate.Rows[j]["Rate"].ToString()) : 0);
                            // Monthly rates also use style20, so all rates on the sheet show two
                            // decimals.
                            sheetDepRate.GetRow(j + 1).GetCell(i + 1).CellStyle = style20;
                        }
                    }
                }
            };

            // Major-department rates for the selected period start at row 8, in columns 0 and 1.
            if (dt_bigDepartRate.Rows.Count > 0)
            {
                // These rows come from dt_bigDepartRate, fetched at the start with
                // bigDepartParList, so they follow the caller's period rather than the
                // calendar-year windows above.
                for (int i = 0; i < dt_bigDepartRate.Rows.Count; i++)
                {
                    // The list starts at row 8, so this code does not touch rows 6 and 7, and rows
                    // 1 to 5 keep the yearly and monthly rates.
                    if (sheetDepRate.GetRow(i + 8) == null)
                    {
                        sheetDepRate.CreateRow(i + 8);
                    }
                    if (sheetDepRate.GetRow(i + 8).GetCell(0) == null)
                    {
                        sheetDepRate.GetRow(i + 8).CreateCell(0);
                    }
                    // The same Replace as above removes every "Z" from these codes too.
                    sheetDepRate.GetRow(i + 8).GetCell(0).SetCellValue(dt_bigDepartRate.Rows[i]["DepartCode"].ToString().Replace("Z", ""));
                    sheetDepRate.GetRow(i + 8).GetCell(0).CellStyle = style20;

                    if (sheetDepRate.GetRow(i + 8).GetCell(1) == null)
                    {
                        sheetDepRate.GetRow(i + 8).CreateCell(1);
                    }
                    // Major-department rates show two decimals, like the yearly and monthly ones.
                    sheetDepRate.GetRow(i + 8).GetCell(1).SetCellValue(!string.IsNullOrEmpty(dt_bigDepartRate.Rows[i]["Rate"].ToString()) ? double.Parse(dt_bigDepartRate.Rows[i]["Rate"].ToString()) : 0);
                    sheetDepRate.GetRow(i + 8).GetCell(1).CellStyle = style20;

                    // The offset counts NoEvalCount and EvalCount before this list. After the
                    // first major department the position is overCount + yearCount + 2 ×
                    // extScoreCount + NoEvalCount + EvalCount + 1.
                    if ((90 * (i + 1 + NoEvalCount + EvalCount + 2 * extScoreCount + yearCount + overCount) / totalCount) > percent)
                    {
                        percent = 100 * (i + 1 + NoEvalCount + EvalCount + 2 * extScoreCount + yearCount + overCount) / totalCount;
                    }
                }
            }

            // Department rates share rows 8 onward with the major-department list but use columns
            // 10 and 11. When both lists are present, the same row carries both.
            if (dt_departRate.Rows.Count > 0)
            {
                // When this list is longer than the major-department list, the extra rows are
                // created here and hold only columns 10 and 11.
                for (int i = 0; i < dt_departRate.Rows.Count; i++)
                {
                    if (sheetDepRate.GetRow(8 + i) == null)
                    {
                        // Rows beyond the major-department list are created here, so the sheet's
                        // row count follows the longer of the two lists.
                        sheetDepRate.CreateRow(8 + i);
                    }
                    if (sheetDepRate.GetRow(8 + i).GetCell(10) == null)
                    {
                        sheetDepRate.GetRow(8 + i).CreateCell(10);
                    }
                    sheetDepRate.GetRow(i + 8).GetCell(10).SetCellValue(dt_departRate.Rows[i]["DepartCode"].ToString().Replace("Z", ""));
                    sheetDepRate.GetRow(i + 8).GetCell(10).CellStyle = style20;

                    if (sheetDepRate.GetRow(i + 8).GetCell(11) == null)
                    {
                        sheetDepRate.GetRow(i + 8).CreateCell(11);
                    }
                    // An empty department rate becomes 0, and a non-empty one must parse as a
                    // double in the current culture.
                    sheetDepRate.GetRow(i + 8).GetCell(11).SetCellValue(!string.IsNullOrEmpty(dt_departRate.Rows[i]["Rate"].ToString()) ? double.Parse(dt_departRate.Rows[i]["Rate"].ToString()) : 0);
                    sheetDepRate.GetRow(i + 8).GetCell(11).CellStyle = style20;

                    if ((90 * (i + 1 + bigDepartCount + NoEvalCount + 2 * extScoreCount + yearCount + overCount) / totalCount) > percent)
                    {
                        percent = 100 * (i + 1 + bigDepartCount + NoEvalCount + 2 * extScoreCount + yearCount + overCount) / totalCount;
                    }
                }
            }
            #endregion
            #endregion

            #region 导出

            // Makes Excel recompute any template formulas on open, so totals reflect the values
            // written here.
            sheetOverview.ForceFormulaRecalculation = true;
            sheetYear.ForceFormulaRecalculation = true;
            sheetTop10.ForceFormulaRecalculation = true;//公式自动更新
            sheetMonthlyPlanAdd.ForceFormulaRecalculation = true;
            sheetUnfinish.ForceFormulaRecalculation = true;
            sheetDepRate.ForceFormulaRecalculation = true;


            // FileMode.Create replaces a file with the same name in the export folder.
            FileStream file = new FileStream(newFileAllName, FileMode.Create);

            // The workbook is serialized only here. No output file exists until the FileStream
            // above is created, so an error in any earlier step leaves the folder without one.
            workbook.Write(file, false);

            // Close releases the workbook's in-memory package after writing; the workbook object
            // is not used after this point.
            workbook.Close();
            // Progress reaches 100 only after the file is written. url is the path relative to the
            // site root, for the page to link to.
            percent = 100;
            // Replace strips the physical site root from the full path and keeps the Windows
            // backslashes. The result is File\Excel\, then the folder name, then EvaluationReport,
            // the txtStartTime text and .xlsx.
            url = newFileAllName.Replace(Server.MapPath("~/"), "");
            #endregion
        }
        #endregion
    }
}
