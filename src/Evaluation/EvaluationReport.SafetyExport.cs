/*
 * Builds the monthly safety evaluation workbook. It runs several stored procedures, loads the
 * Excel template from the site's File\Excel folder, fills six named sheets and saves the result as
 * a new file in a fresh timestamped folder. The sheets are filled in a fixed order: overview,
 * year-to-date months, extreme scores in two passes, unevaluated users, evaluated users, and
 * department participation. Each block writes to fixed row and column positions that must match
 * the template layout, and every sheet reuses one shared Arial 11 font and a small set of styles
 * created up front. While writing, the page's percent value is raised against a denominator built
 * from the source row counts; at the end percent is set to 100 and url to the file's path relative
 * to the site root. txtStartTime.Text must hold a month that parses once "-01" is appended,
 * because the file name, the 25-month window and the department-rate year all come from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BLL;
using Newtonsoft.Json;
using Model;
using System.IO;
using NPOI.XSSF.UserModel;
using NPOI.SS.Util;
using System.Data.SqlClient;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Web.Services;

namespace FineUIPro.Web.Evaluation
{
    public partial class EvaluationReport : PageBase
    {
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="overParList">"Overview当月绩效"参数</param>
        /// <param name="yearToDateParList">Year_to_date Report近二年绩效参数</param>
        /// <param name="sesRelatedData">Year_to_date Report近二年绩效关联数据</param>
        /// <param name="extScoreParList">Extreme Scores极端分数参数</param>
        /// <param name="NoEvalUserList">NO Evaluation Users未评人员</param>
        /// <param name="EvalUserList">Evaluation Users已评人员</param>
        /// <param name="bigDepartParList">Dep Participation Rate部门参与率业务参数</param>
        /// <param name="departParList">Dep Participation Rate部门参与率管理 参数</param>
        private void SafeyExport(SqlParameter[] overParList, SqlParameter[] yearToDateParList, List<Model.View_FC_SESRelatedData> sesRelatedData,
            SqlParameter[] extScoreParList, List<NoEvaluationUsers> NoEvalUserList, List<NoEvaluationUsers> EvalUserList, SqlParameter[] bigDepartParList,
            SqlParameter[] departParList)
        {
            // The overview, extreme-score and both department-rate results are fetched before any
            // sheet is touched, so their row counts are known when the progress denominator is
            // built below. The year-to-date result is fetched separately, further down, and is not
            // part of that count; sheet 2 takes its rows from sesRelatedData instead.
            DataTable tb1 = BLL.SQLHelper.GetDataTableRunProc("FN_Safety_OverviewReport", overParList);
            DataTable extScoreTb = BLL.SQLHelper.GetDataTableRunProc("FN_Safety_ExtremeScoresReport", extScoreParList);
            DataTable bigDepartTb = BLL.SQLHelper.GetDataTableRunProc("sp_Safety_BigDepartEvaRate", bigDepartParList); ;
            DataTable departTb = BLL.SQLHelper.GetDataTableRunProc("sp_Safety_DepartEvaRate", departParList); ;
            // Each count here is reused later as an offset. A block's progress position is its own
            // row index plus the counts of the blocks written before it, so the offsets only make
            // sense while the blocks keep their current order.
            int v1Num = tb1.Rows.Count;
            int v2Num = sesRelatedData.Count();
            int v3Num = extScoreTb.Rows.Count;
            int noEvalUsersNum = NoEvalUserList.Count();
            int evalUsersNum = EvalUserList.Count();
            int bigDepartTbNum = bigDepartTb.Rows.Count;
            int departTbNum = departTb.Rows.Count;
            // Progress denominator: one unit per row written on every sheet. Extreme-score rows
            // are counted twice because they are walked twice, once to build the list and once to
            // write it. Example: 10 overview, 20 year-to-date, 5 extreme, 30 unevaluated, 40
            // evaluated, 3 and 4 department rows give 10+20+2*5+30+40+3+4 = 117.
            int totalNum = v1Num + v2Num + 2 * v3Num + noEvalUsersNum + evalUsersNum + bigDepartTbNum + departTbNum;
            // The year-to-date table is serialized to JSON and read back so its rows become typed
            // YearToDateModel objects. Column names must match the model's property names, or
            // those properties stay at their defaults.
            string jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(BLL.SQLHelper.GetDataTableRunProc("FN_Safety_YearToDateReport", yearToDateParList));
            // yearToDateList is read only by sheet 2. There it is filtered per contract by FO_NO
            // and then per month by comparing dataMonth with "yyyy-MM" text, so dataMonth must
            // arrive in exactly that form to match.
            List<YearToDateModel> yearToDateList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<YearToDateModel>>(jsonStr);
            //模板路径
            string filePath = Server.MapPath("~/") + "File\\Excel\\";
            // The template is only read. Output goes to a new file in a separate folder.
            string newModelExcelPath = filePath + "SafeyEvaluationReport.xlsx";
            // The output folder name joins a timestamp to the second with a GUID in "N" form (32
            // hex digits, no hyphens). Two exports started in the same second therefore still land
            // in different folders and never overwrite each other's files.
            string newOutputPath = string.Empty;
            //导出路径
            newOutputPath = filePath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            // Because the folder name contains a new GUID, this check normally finds no folder and
            // creates one; CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(newOutputPath))
            {
                Directory.CreateDirectory(newOutputPath);
            }
            // The file name carries the selected month text, for example
            // "EvaluationReport2024-03.xlsx".
            string excelPath = newOutputPath + "EvaluationReport" + txtStartTime.Text + ".xlsx";
            // The workbook is loaded into memory from the template stream. Each sheet is then
            // looked up by its exact name, so a renamed template sheet makes GetSheet return null,
            // and the first row access on that sheet throws.
            XSSFWorkbook m_xssfWorkbook = new XSSFWorkbook(new FileStream(newModelExcelPath, FileMode.Open, FileAccess.Read), false);
            // This one font object is attached to every style made below, so its size, weight and
            // name set the look of every cell the method writes.
            NPOI.SS.UserModel.IFont font = m_xssfWorkbook.CreateFont();
            font.FontHeightInPoints = 11;
            font.IsBold = false;
            font.FontName = "Arial"; //字体名称
            // Fill style used on sheet 2 to mark low month scores.
            NPOI.XSSF.UserModel.XSSFCellStyle cellStyle = (NPOI.XSSF.UserModel.XSSFCellStyle)m_xssfWorkbook.CreateCellStyle();//背景色填充方式
            // SolidForeground is what makes the foreground color show as a cell fill; the color
            // itself is set from the RGB bytes below.
            cellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;//背景色
            NPOI.XSSF.UserModel.XSSFColor colors = new NPOI.XSSF.UserModel.XSSFColor();
            // RGB pink used as the fill color for the low-score highlight.
            byte[] rgb = new byte[] { 255, 192, 203 };
            colors.SetRgb(rgb);
            cellStyle.SetFillForegroundColor(colors);
            cellStyle.SetFont(font);
            // The data-format table belongs to the workbook. GetFormat returns the index of a
            // format string, adding the string to the workbook when it is new, and that index is
            // what each style stores.
            IDataFormat dataformat = m_xssfWorkbook.CreateDataFormat();
            // Number formats: two decimals for averages and rates, one decimal for the overview
            // total, and whole numbers for counts. All share the same Arial 11 font.
            ICellStyle SCellStyle1 = m_xssfWorkbook.CreateCellStyle(); //2位小数
            SCellStyle1.DataFormat = dataformat.GetFormat("0.00");
            ICellStyle SCellStyle2 = m_xssfWorkbook.CreateCellStyle();
            SCellStyle2.DataFormat = dataformat.GetFormat("0.0");
            ICellStyle SCellStyle3 = m_xssfWorkbook.CreateCellStyle();
            SCellStyle3.DataFormat = dataformat.GetFormat("0");
            // styleSD has only the shared font and the default General format. It is used for text
            // cells on every sheet and for the scores on sheets 2 and 3 that need no fixed
            // decimals.
            ICellStyle styleSD = m_xssfWorkbook.CreateCellStyle();
            // Right-aligned style used for the participation-rate text.
            ICellStyle styleAvg = m_xssfWorkbook.CreateCellStyle();
            styleAvg.VerticalAlignment = VerticalAlignment.Center;
            styleAvg.Alignment = HorizontalAlignment.Right;
            // Centered style used for the month header cells.
            ICellStyle style2 = m_xssfWorkbook.CreateCellStyle();
            style2.VerticalAlignment = VerticalAlignment.Center;
            style2.Alignment = HorizontalAlignment.Center;
            style2.SetFont(font);
            styleAvg.SetFont(font);
            styleSD.SetFont(font);
            SCellStyle1.SetFont(font);
            SCellStyle2.SetFont(font);
            SCellStyle3.SetFont(font);
            //获取sheet界面
            XSSFSheet m_xssfSheetAry1 = (XSSFSheet)m_xssfWorkbook.GetSheet("Overview当月绩效");
            #region Overview当月绩效
            // Each block checks its source count first, so an empty source leaves that sheet's
            // template rows exactly as they were.
            if (tb1.Rows.Count > 0) //第一个sheet
            {
                // Overview data starts at row 2, below two header rows in the template.
                int linev1 = 2;
                // Columns are addressed by fixed index: 0 to 3 are text, 4 is the total and 5 the
                // rate. Four-column groups of average, evaluation count, overall average and user
                // count start at 6, 10, 14, 18 and 22, followed by single averages in 26 to 33.
                // Adding a column to the template shifts none of these indexes.
                for (int i = 0; i < tb1.Rows.Count; i++)
                {
                    // Rows and cells are reused when the template already has them, which keeps
                    // the template's formatting. Otherwise they are created.
                    if (m_xssfSheetAry1.GetRow(linev1) == null)
                        m_xssfSheetAry1.CreateRow(linev1);
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(0) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(0);
                    // A DataRow value that is DBNull becomes an empty string through ToString, so
                    // a missing text value writes an empty cell instead of throwing.
                    m_xssfSheetAry1.GetRow(linev1).GetCell(0).SetCellValue(tb1.Rows[i]["FO_NO"].ToString());
                    m_xssfSheetAry1.GetRow(linev1).GetCell(0).CellStyle = styleSD;
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(1) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(1);
                    m_xssfSheetAry1.GetRow(linev1).GetCell(1).SetCellValue(tb1.Rows[i]["Work_Description"].ToString());
                    m_xssfSheetAry1.GetRow(linev1).GetCell(1).CellStyle = styleSD;
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(2) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(2);
                    m_xssfSheetAry1.GetRow(linev1).GetCell(2).SetCellValue(tb1.Rows[i]["Contractor"].ToString());
                    m_xssfSheetAry1.GetRow(linev1).GetCell(2).CellStyle = styleSD;
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(3) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(3);
                    m_xssfSheetAry1.GetRow(linev1).GetCell(3).SetCellValue(tb1.Rows[i]["Main_Coordinator"].ToString());
                    m_xssfSheetAry1.GetRow(linev1).GetCell(3).CellStyle = styleSD;
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(4) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(4);
                    // A blank Total is written as the number 0, unlike the score columns to the
                    // right, which leave their cell untouched when blank. float.Parse uses the
                    // current culture, so the text must use that culture's decimal separator.
                    m_xssfSheetAry1.GetRow(linev1).GetCell(4).SetCellValue(!string.IsNullOrEmpty(tb1.Rows[i]["Total"].ToString()) ? float.Parse(tb1.Rows[i]["Total"].ToString()) : 0);
                    m_xssfSheetAry1.GetRow(linev1).GetCell(4).CellStyle = SCellStyle2;
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(5) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(5);
                    // The rate is written as text with a "%" suffix. A blank rate is written as
                    // the text "0".
                    m_xssfSheetAry1.GetRow(linev1).GetCell(5).SetCellValue(!string.IsNullOrEmpty(tb1.Rows[i]["Participation_Rate"].ToString()) ? tb1.Rows[i]["Participation_Rate"].ToString() + "%" : "0");
                    m_xssfSheetAry1.GetRow(linev1).GetCell(5).CellStyle = styleAvg;
                    //业务
                    #region 业务
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(6) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(6);
                    // Blank values leave the cell untouched, so any template content and style
                    // remain.
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["AvgEvaScore1"].ToString()))
                    {
                        // The text is parsed as float and widened to double for NPOI, so the
                        // stored value carries float precision; the 0.00 format shows two decimals
                        // on screen.
                        m_xssfSheetAry1.GetRow(linev1).GetCell(6).SetCellValue((double)float.Parse(tb1.Rows[i]["AvgEvaScore1"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(6).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(7) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(7);
                    // EvaluateNum and UserNum are shared counts, repeated under each evaluator
                    // group.
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["EvaluateNum"].ToString()))
                    {
                        // Counts are stored as numbers with the "0" format, so a value such as 12
                        // shows without decimals.
                        m_xssfSheetAry1.GetRow(linev1).GetCell(7).SetCellValue(float.Parse(tb1.Rows[i]["EvaluateNum"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(7).CellStyle = SCellStyle3;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(8) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(8);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["TotalAvgScore1"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(8).SetCellValue((double)float.Parse(tb1.Rows[i]["TotalAvgScore1"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(8).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(9) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(9);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["UserNum"].ToString()))
                    {
                        // UserNum, like EvaluateNum, is parsed as float and stored as a number; a
                        // fractional value would display rounded by the "0" format.
                        m_xssfSheetAry1.GetRow(linev1).GetCell(9).SetCellValue(float.Parse(tb1.Rows[i]["UserNum"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(9).CellStyle = SCellStyle3;
                    }
                    #endregion
                    //总包HSE管理
                    #region 总包HSE管理
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(10) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(10);
                    // Each group reads its own AvgEvaScoreN and TotalAvgScoreN. Here N is 2, and
                    // the groups that follow use 3, 5 and 6; no group on this sheet reads a suffix
                    // of 4.
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["AvgEvaScore2"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(10).SetCellValue((double)float.Parse(tb1.Rows[i]["AvgEvaScore2"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(10).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(11) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(11);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["EvaluateNum"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(11).SetCellValue(float.Parse(tb1.Rows[i]["EvaluateNum"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(11).CellStyle = SCellStyle3;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(12) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(12);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["TotalAvgScore2"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(12).SetCellValue((double)float.Parse(tb1.Rows[i]["TotalAvgScore2"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(12).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(13) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(13);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["UserNum"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(13).SetCellValue(float.Parse(tb1.Rows[i]["UserNum"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(13).CellStyle = SCellStyle3;
                    }
                    #endregion
                    //总包主管工程师
                    #region 总包主管工程师
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(14) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(14);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["AvgEvaScore3"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(14).SetCellValue((double)float.Parse(tb1.Rows[i]["AvgEvaScore3"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(14).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(15) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(15);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["EvaluateNum"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(15).SetCellValue(float.Parse(tb1.Rows[i]["EvaluateNum"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(15).CellStyle = SCellStyle3;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(16) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(16);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["TotalAvgScore3"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(16).SetCellValue((double)float.Parse(tb1.Rows[i]["TotalAvgScore3"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(16).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(17) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(17);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["UserNum"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(17).SetCellValue(float.Parse(tb1.Rows[i]["UserNum"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(17).CellStyle = SCellStyle3;
                    }
                    #endregion
                    //服务方人员
                    #region 服务方人员
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(18) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(18);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["AvgEvaScore5"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(18).SetCellValue((double)float.Parse(tb1.Rows[i]["AvgEvaScore5"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(18).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(19) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(19);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["EvaluateNum"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(19).SetCellValue(float.Parse(tb1.Rows[i]["EvaluateNum"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(19).CellStyle = SCellStyle3;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(20) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(20);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["TotalAvgScore5"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(20).SetCellValue((double)float.Parse(tb1.Rows[i]["TotalAvgScore5"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(20).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(21) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(21);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["UserNum"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(21).SetCellValue(float.Parse(tb1.Rows[i]["UserNum"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(21).CellStyle = SCellStyle3;
                    }
                    #endregion
                    ///施工方人员
                    #region 施工方人员
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(22) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(22);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["AvgEvaScore6"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(22).SetCellValue((double)float.Parse(tb1.Rows[i]["AvgEvaScore6"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(22).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(23) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(23);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["EvaluateNum"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(23).SetCellValue(float.Parse(tb1.Rows[i]["EvaluateNum"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(23).CellStyle = SCellStyle3;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(24) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(24);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["TotalAvgScore6"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(24).SetCellValue((double)float.Parse(tb1.Rows[i]["TotalAvgScore6"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(24).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(25) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(25);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["UserNum"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(25).SetCellValue(float.Parse(tb1.Rows[i]["UserNum"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(25).CellStyle = SCellStyle3;
                    }
                    #endregion
                    //准时诚信诚实的价值观
                    #region 准时诚信诚实的价值观
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(26) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(26);
                    // Looking up a column by name throws when the result set has no such column,
                    // so this name must match the procedure's output character for character.
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["TimelyAvgSocre"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(26).SetCellValue((double)float.Parse(tb1.Rows[i]["TimelyAvgSocre"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(26).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(27) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(27);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["HonestyAvgScore"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(27).SetCellValue((double)float.Parse(tb1.Rows[i]["HonestyAvgScore"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(27).CellStyle = SCellStyle1;
                    }
                    #endregion
                    // Columns 28 to 33 each hold a single average with no count column beside it,
                    // in the order CTSS, CTSC, main coordinator, user representative, CTST and
                    // CTED.
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(28) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(28);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["CTSSAvgScore"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(28).SetCellValue((double)float.Parse(tb1.Rows[i]["CTSSAvgScore"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(28).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(29) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(29);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["CTSCAvgScore"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(29).SetCellValue((double)float.Parse(tb1.Rows[i]["CTSCAvgScore"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(29).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(30) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(30);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["MainCoordinatorAvgScore"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(30).SetCellValue((double)float.Parse(tb1.Rows[i]["MainCoordinatorAvgScore"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(30).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(31) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(31);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["UserRepresentativeAvgScore"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(31).SetCellValue((double)float.Parse(tb1.Rows[i]["UserRepresentativeAvgScore"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(31).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(32) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(32);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["CTSTAvgScore"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(32).SetCellValue((double)float.Parse(tb1.Rows[i]["CTSTAvgScore"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(32).CellStyle = SCellStyle1;
                    }
                    if (m_xssfSheetAry1.GetRow(linev1).GetCell(33) == null)
                        m_xssfSheetAry1.GetRow(linev1).CreateCell(33);
                    if (!string.IsNullOrEmpty(tb1.Rows[i]["CTEDAvgScore"].ToString()))
                    {
                        m_xssfSheetAry1.GetRow(linev1).GetCell(33).SetCellValue((double)float.Parse(tb1.Rows[i]["CTEDAvgScore"].ToString()));
                        m_xssfSheetAry1.GetRow(linev1).GetCell(33).CellStyle = SCellStyle1;
                    }
                    // Percent only ever moves up, and integer division truncates it. totalNum
                    // cannot be zero here, because this loop runs only when tb1 has rows, which
                    // also count toward totalNum.
                    if ((90 * (linev1 - 1 + 0) / totalNum) > percent)
                    {
                        // The test scales by 90, while the stored value scales by 100. Example:
                        // with totalNum 117 and linev1 12, the test is 990/117 = 8 against
                        // percent, and if that is larger, 1100/117 = 9 is stored.
                        percent = (100 * (linev1 - 1 + 0) / totalNum);
                    }
                    linev1++;
                }
            }
            #endregion
            // Same "yyyy-MM" expectation as the file name: the text with "-01" appended must parse
            // as a date.
            DateTime exportDate = DateTime.Parse(txtStartTime.Text + "-01");
            // The window starts 25 months before the selected month, and the loop below writes 25
            // columns. It therefore ends with the month before the selected one. Example:
            // txtStartTime "2024-03" gives firstDate 2022-02, so the columns run from 2022-02 to
            // 2024-02.
            DateTime firstDate = exportDate.AddMonths(-25);
            XSSFSheet m_xssfSheetAry2 = (XSSFSheet)m_xssfWorkbook.GetSheet("Year_to_date Report近二年绩效");
            #region Year_to_date Report近二年绩效
            // Rows come from sesRelatedData, one per item, not from the year-to-date result. An
            // item with no year-to-date records still gets a row whose 25 month cells are all "-".
            if (sesRelatedData.Count > 0) //第二个sheet
            {
                // list2index counts the rows already written and is only compared with zero, so
                // the month header is written once.
                int list2index = 0;
                // Year-to-date data starts at row 1, right below the month header row.
                int linev2 = 1;
                foreach (var item in sesRelatedData)
                {
                    //固定值
                    if (m_xssfSheetAry2.GetRow(linev2) == null)
                        m_xssfSheetAry2.CreateRow(linev2);
                    if (m_xssfSheetAry2.GetRow(linev2).GetCell(0) == null)
                        m_xssfSheetAry2.GetRow(linev2).CreateCell(0);
                    m_xssfSheetAry2.GetRow(linev2).GetCell(0).SetCellValue(item.FO_NO);
                    m_xssfSheetAry2.GetRow(linev2).GetCell(0).CellStyle = styleSD;
                    if (m_xssfSheetAry2.GetRow(linev2).GetCell(1) == null)
                        m_xssfSheetAry2.GetRow(linev2).CreateCell(1);
                    m_xssfSheetAry2.GetRow(linev2).GetCell(1).SetCellValue(item.Discipline);
                    m_xssfSheetAry2.GetRow(linev2).GetCell(1).CellStyle = styleSD;
                    if (m_xssfSheetAry2.GetRow(linev2).GetCell(2) == null)
                        m_xssfSheetAry2.GetRow(linev2).CreateCell(2);
                    m_xssfSheetAry2.GetRow(linev2).GetCell(2).SetCellValue(item.Contractor);
                    m_xssfSheetAry2.GetRow(linev2).GetCell(2).CellStyle = styleSD;
                    if (m_xssfSheetAry2.GetRow(linev2).GetCell(3) == null)
                        m_xssfSheetAry2.GetRow(linev2).CreateCell(3);
                    m_xssfSheetAry2.GetRow(linev2).GetCell(3).SetCellValue(item.Contract_Admin);
                    m_xssfSheetAry2.GetRow(linev2).GetCell(3).CellStyle = styleSD;
                    if (m_xssfSheetAry2.GetRow(linev2).GetCell(4) == null)
                        m_xssfSheetAry2.GetRow(linev2).CreateCell(4);
                    m_xssfSheetAry2.GetRow(linev2).GetCell(4).SetCellValue(item.Main_Coordinator);
                    m_xssfSheetAry2.GetRow(linev2).GetCell(4).CellStyle = styleSD;
                    // Filters this contract's monthly sums by FO_NO, once per row, for use across
                    // the 25 month columns.
                    var yeartoData = yearToDateList.Where(p => p.FO_NO == item.FO_NO).ToList();
                    // Month columns start at column 5, after the five fixed columns, so month i
                    // lands in column i + 5.
                    for (int i = 0; i < 25; i++)
                    {
                        // startData is rebuilt on the first day of firstDate's month and then
                        // stepped i months. Its "yyyy-MM" text is both the header label and the
                        // key matched against dataMonth. Example: firstDate 2022-02 with i = 11
                        // gives 2023-01.
                        var startData = DateTime.Parse(firstDate.Year.ToString() + "-" + firstDate.Month.ToString() + "-01").AddMonths(i);
                        // The month header in row 0 is written only while filling the first data
                        // row, so it is set once per export.
                        if (list2index == 0)
                        {
                            if (m_xssfSheetAry2.GetRow(0) == null)
                                m_xssfSheetAry2.CreateRow(0);
                            // An existing header cell is reused, but its style is always replaced
                            // by style2, and the label is written as text, not as a date.
                            if (m_xssfSheetAry2.GetRow(0).GetCell(i + 5) == null) m_xssfSheetAry2.GetRow(0).CreateCell(i + 5);
                            m_xssfSheetAry2.GetRow(0).GetCell(i + 5).SetCellValue(startData.ToString("yyyy-MM"));
                            m_xssfSheetAry2.GetRow(0).GetCell(i + 5).CellStyle = style2;
                        }
                        // Both branches below set the value and style of this cell, so every one
                        // of the 25 month cells is written on each row.
                        if (m_xssfSheetAry2.GetRow(linev2).GetCell(i + 5) == null) m_xssfSheetAry2.GetRow(linev2).CreateCell(i + 5);
                        // A month with no matching record, or with a SumScore of zero or less,
                        // falls through to the "-" placeholder below.
                        if (yeartoData.Where(p => p.dataMonth == startData.ToString("yyyy-MM")).Count() > 0)
                        {
                            // If several records for this item share the same month, only the
                            // first one in list order is read; the Count check above ensures it is
                            // not null.
                            var itemData = yeartoData.Where(p => p.dataMonth == startData.ToString("yyyy-MM")).FirstOrDefault();
                            if (BLL.Funs.GetNewDecimal(itemData.SumScore) > 0)
                            {
                                // The sum is rounded to at most two decimals before it is stored
                                // as a number. Example: 72.456 is stored as 72.46.
                                string EvaScore = float.Parse(yeartoData.Where(p => p.dataMonth == startData.ToString("yyyy-MM")).FirstOrDefault().SumScore).ToString("0.##");
                                // The rounded value is stored as a numeric cell, not as the
                                // rounded text.
                                m_xssfSheetAry2.GetRow(linev2).GetCell(i + 5).SetCellValue(double.Parse(EvaScore));
                                // Scores above 0 and below 60 get the pink fill style. All other
                                // written scores get the plain style.
                                if (double.Parse(EvaScore) > 0 && double.Parse(EvaScore) < 60)
                                {
                                    // cellStyle carries the pink fill and the shared font but no
                                    // number format.
                                    m_xssfSheetAry2.GetRow(linev2).GetCell(i + 5).CellStyle = cellStyle;
                                }
                                else
                                    m_xssfSheetAry2.GetRow(linev2).GetCell(i + 5).CellStyle = styleSD;
                                // Skips the "-" placeholder, which applies only to months without
                                // a positive score.
                                continue;
                            }
                        }
                        // The dash is stored as text, so a month column can hold a mix of numeric
                        // scores and text cells.
                        m_xssfSheetAry2.GetRow(linev2).GetCell(i + 5).SetCellValue("-");
                        m_xssfSheetAry2.GetRow(linev2).GetCell(i + 5).CellStyle = styleSD;
                    }
                    // Progress for this sheet is counted after the overview rows.
                    if ((90 * (linev2 + 0 + v1Num) / totalNum) > percent)
                    {
                        // Example: with v1Num 10 and totalNum 117, linev2 = 5 tests 90*15/117 =
                        // 11, and the stored value would be 100*15/117 = 12.
                        percent = (100 * (linev2 + 0 + v1Num) / totalNum);
                    }
                    linev2++;
                    list2index++;
                }
            }
            #endregion
            XSSFSheet m_xssfSheetAry3 = (XSSFSheet)m_xssfWorkbook.GetSheet("Extreme Scores极端分数");
            #region Extreme Scores极端分数
            // The list is filled in table order in the first pass and written in the same order in
            // the second, so the sheet rows follow the procedure's row order.
            List<ExtremeScores> extremeScores = new List<ExtremeScores>();
            if (extScoreTb.Rows.Count > 0)  //第三个sheet
            {
                for (int i = 0; i < extScoreTb.Rows.Count; i++)
                {
                    ExtremeScores newItem = new ExtremeScores();
                    newItem.NewGuid = extScoreTb.Rows[i]["NewGuid"].ToString();
                    newItem.FO_NO = extScoreTb.Rows[i]["FO_NO"].ToString();
                    newItem.Contractor = extScoreTb.Rows[i]["Contractor"].ToString();
                    newItem.Work_Description = extScoreTb.Rows[i]["Work_Description"].ToString();
                    // The name comes from the UserName column and is kept on the item's User
                    // property, which the writing pass places in column 3.
                    newItem.User = extScoreTb.Rows[i]["UserName"].ToString();
                    newItem.Contract_Admin = extScoreTb.Rows[i]["Contract_Admin"].ToString();
                    // A blank DateIn falls back to the current time, so every item has a date.
                    newItem.DateIn = !string.IsNullOrEmpty(extScoreTb.Rows[i]["DateIn"].ToString()) ? DateTime.Parse(extScoreTb.Rows[i]["DateIn"].ToString()) : DateTime.Now;
                    // Rows whose Role is exactly "User" map Score1 to Score7 onto the user
                    // columns. Every other role, including an empty one, maps onto the CTS
                    // columns.
                    if (!string.IsNullOrEmpty(extScoreTb.Rows[i]["Role"].ToString()) && extScoreTb.Rows[i]["Role"].ToString() == "User")
                    {
                        //业务
                        if (extScoreTb.Rows[i]["Score1"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score1"]) <= 1 || Convert.ToDecimal(extScoreTb.Rows[i]["Score1"]) == 5))
                        {
                            // Negative scores are excluded even though they meet the low-bound
                            // test.
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score1"]) >= 0)
                                newItem.TotalScore1 = extScoreTb.Rows[i]["Score1"].ToString();
                        }
                        //总包HSE管理人员
                        if (extScoreTb.Rows[i]["Score2"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score2"]) <= 2 || Convert.ToDecimal(extScoreTb.Rows[i]["Score2"]) == 10))
                        {
                            // Each score check runs the empty-text test first, and && stops there,
                            // so a DBNull score never reaches Convert.ToDecimal. For Score2 the
                            // kept values are 0 to 2 and exactly 10. Example: 1.5 is kept as the
                            // text "1.5", while 7 is dropped and TotalScore2 stays unset.
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score2"]) >= 0)
                                newItem.TotalScore2 = extScoreTb.Rows[i]["Score2"].ToString();
                        }
                        //总包主管工程师及以上人员
                        if (extScoreTb.Rows[i]["Score3"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score3"]) <= 2 || Convert.ToDecimal(extScoreTb.Rows[i]["Score3"]) == 10))
                        {
                            // In this branch Score3 uses the same limits as Score2: 0 to 2, or
                            // exactly 10.
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score3"]) >= 0)
                                newItem.TotalScore3 = extScoreTb.Rows[i]["Score3"].ToString();
                        }
                        //服务方人员
                        if (extScoreTb.Rows[i]["Score5"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score5"]) <= 1 || Convert.ToDecimal(extScoreTb.Rows[i]["Score5"]) == 5))
                        {
                            // Score5 and Score6 use the limits of Score1: 0 to 1, or exactly 5.
                            // Example: 0.5 and 5 are kept, 3 is dropped.
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score5"]) >= 0)
                                newItem.TotalScore5 = extScoreTb.Rows[i]["Score5"].ToString();
                        }

                        //施工方人员
                        if (extScoreTb.Rows[i]["Score6"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score6"]) <= 1 || Convert.ToDecimal(extScoreTb.Rows[i]["Score6"]) == 5))
                        {
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score6"]) >= 0)
                                newItem.TotalScore6 = extScoreTb.Rows[i]["Score6"].ToString();
                        }

                        //准时诚信诚实的价值观
                        if (extScoreTb.Rows[i]["Score7"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score7"]) <= 2 || Convert.ToDecimal(extScoreTb.Rows[i]["Score7"]) == 10))
                        {
                            // Score7 is read only for rows whose Role is "User". Its kept values
                            // are 0 to 2 or exactly 10, and they are stored as TotalTimelyHonesty.
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score7"]) >= 0)
                                newItem.TotalTimelyHonesty = extScoreTb.Rows[i]["Score7"].ToString();
                        }
                    }
                    else
                    {
                        // CTSA人员
                        if (extScoreTb.Rows[i]["Score1"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score1"]) <= 3 || Convert.ToDecimal(extScoreTb.Rows[i]["Score1"]) == 15))
                        {
                            // In this branch Score1 is kept when it is 0 to 3 or exactly 15, and
                            // it goes to CTSSTotalScore rather than TotalScore1. Example: 2.5 and
                            // 15 are kept, 10 is dropped.
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score1"]) >= 0)
                                newItem.CTSSTotalScore = extScoreTb.Rows[i]["Score1"].ToString();
                        }
                        //CTSC管理人员
                        if (extScoreTb.Rows[i]["Score2"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score2"]) <= 1 || Convert.ToDecimal(extScoreTb.Rows[i]["Score2"]) == 5))
                        {
                            // Score2 here uses the narrower limits of 0 to 1 or exactly 5, unlike
                            // the 0 to 2 or 10 used for Score2 in the user branch.
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score2"]) >= 0)
                                newItem.CTSCTotalScore = extScoreTb.Rows[i]["Score2"].ToString();
                        }
                        //CTSC主管工程师及以上人员
                        if (extScoreTb.Rows[i]["Score3"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score3"]) <= 2 || Convert.ToDecimal(extScoreTb.Rows[i]["Score3"]) == 10))
                        {
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score3"]) >= 0)
                                newItem.MainCoordinatorTotalScore = extScoreTb.Rows[i]["Score3"].ToString();
                        }
                        //用户代表
                        if (extScoreTb.Rows[i]["Score4"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score4"]) <= 3 || Convert.ToDecimal(extScoreTb.Rows[i]["Score4"]) == 15))
                        {
                            // Score4 is read only in this branch, with limits of 0 to 3 or exactly
                            // 15; rows whose Role is "User" ignore it.
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score4"]) >= 0)
                                newItem.UserRepresentativeTotalScore = extScoreTb.Rows[i]["Score4"].ToString();
                        }
                        //服务方人员
                        if (extScoreTb.Rows[i]["Score5"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score5"]) <= 1 || Convert.ToDecimal(extScoreTb.Rows[i]["Score5"]) == 5))
                        {
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score5"]) >= 0)
                            {
                                // Score5 and Score6 keep the same limits of 0 to 1 or 5 as in the
                                // user branch, but they go to the CTS fields CTSTScore and
                                // CTEDTotalScore.
                                newItem.CTSTScore = extScoreTb.Rows[i]["Score5"].ToString();
                            }
                        }
                        //施工方人员
                        if (extScoreTb.Rows[i]["Score6"].ToString() != "" && (Convert.ToDecimal(extScoreTb.Rows[i]["Score6"]) <= 1 || Convert.ToDecimal(extScoreTb.Rows[i]["Score6"]) == 5))
                        {
                            if (Convert.ToDecimal(extScoreTb.Rows[i]["Score6"]) >= 0)
                                newItem.CTEDTotalScore = extScoreTb.Rows[i]["Score6"].ToString();
                        }
                    }

                    extremeScores.Add(newItem);
                    // Progress for the first pass over the extreme-score rows, which counts after
                    // the overview and year-to-date rows.
                    if ((90 * (i + 1 + v1Num + v2Num) / totalNum) > percent)
                    {
                        // Example: with v1Num 10, v2Num 20 and totalNum 117, i = 4 tests 90*35/117
                        // = 26 and may store 100*35/117 = 29.
                        percent = (100 * (i + 1 + v1Num + v2Num) / totalNum);
                    }
                }
            }
            // Every table row becomes an item, even one with no kept score, so it still gets a row
            // with its identifying columns.
            if (extremeScores.Count() > 0)
            {
                // Extreme-score data starts at row 2, below two header rows in the template.
                int lineIndex = 2;
                // Each item received values from only one branch. A row filled from the user
                // branch therefore has scores only in columns 5 to 10, and any other row only in
                // columns 11 to 16; the remaining score cells stay as they are in the template.
                foreach (var item in extremeScores)
                {
                    if (m_xssfSheetAry3.GetRow(lineIndex) == null)
                        m_xssfSheetAry3.CreateRow(lineIndex);
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(0) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(0);
                    m_xssfSheetAry3.GetRow(lineIndex).GetCell(0).SetCellValue(item.FO_NO);
                    m_xssfSheetAry3.GetRow(lineIndex).GetCell(0).CellStyle = styleSD;
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(1) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(1);
                    m_xssfSheetAry3.GetRow(lineIndex).GetCell(1).SetCellValue(item.Contractor);
                    m_xssfSheetAry3.GetRow(lineIndex).GetCell(1).CellStyle = styleSD;
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(2) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(2);
                    m_xssfSheetAry3.GetRow(lineIndex).GetCell(2).SetCellValue(item.Work_Description);
                    m_xssfSheetAry3.GetRow(lineIndex).GetCell(2).CellStyle = styleSD;
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(3) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(3);
                    m_xssfSheetAry3.GetRow(lineIndex).GetCell(3).SetCellValue(item.User);
                    m_xssfSheetAry3.GetRow(lineIndex).GetCell(3).CellStyle = styleSD;
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(4) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(4);
                    m_xssfSheetAry3.GetRow(lineIndex).GetCell(4).SetCellValue(item.Contract_Admin);
                    m_xssfSheetAry3.GetRow(lineIndex).GetCell(4).CellStyle = styleSD;
                    //业务
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(5) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(5);
                    if (!string.IsNullOrEmpty(item.TotalScore1))
                    {
                        // The kept score text is parsed again here, as float, and written with
                        // styleSD, so it shows in General format rather than with fixed decimals.
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(5).SetCellValue((double)float.Parse(item.TotalScore1));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(5).CellStyle = styleSD;
                    }
                    //总包HSE管理人员
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(6) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(6);
                    if (!string.IsNullOrEmpty(item.TotalScore2))
                    {
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(6).SetCellValue((double)float.Parse(item.TotalScore2));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(6).CellStyle = styleSD;
                    }
                    //总包主管工程师及以上人员
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(7) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(7);
                    if (!string.IsNullOrEmpty(item.TotalScore3))
                    {
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(7).SetCellValue((double)float.Parse(item.TotalScore3));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(7).CellStyle = styleSD;
                    }
                    //服务方人员
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(8) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(8);
                    if (!string.IsNullOrEmpty(item.TotalScore5))
                    {
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(8).SetCellValue((double)float.Parse(item.TotalScore5));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(8).CellStyle = styleSD;
                    }
                    //施工方人员
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(9) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(9);
                    if (!string.IsNullOrEmpty(item.TotalScore6))
                    {
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(9).SetCellValue((double)float.Parse(item.TotalScore6));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(9).CellStyle = styleSD;
                    }
                    //准时诚信诚实的价值观(人员)
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(10) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(10);
                    if (!string.IsNullOrEmpty(item.TotalTimelyHonesty))
                    {
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(10).SetCellValue((double)float.Parse(item.TotalTimelyHonesty));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(10).CellStyle = styleSD;
                    }
                    //CTSA人员
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(11) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(11);
                    if (!string.IsNullOrEmpty(item.CTSSTotalScore))
                    {
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(11).SetCellValue((double)float.Parse(item.CTSSTotalScore));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(11).CellStyle = styleSD;
                    }
                    //CTSC管理人员
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(12) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(12);
                    if (!string.IsNullOrEmpty(item.CTSCTotalScore))
                    {
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(12).SetCellValue((double)float.Parse(item.CTSCTotalScore));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(12).CellStyle = styleSD;
                    }
                    //CTSC主管工程师及以上人员
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(13) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(13);
                    if (!string.IsNullOrEmpty(item.MainCoordinatorTotalScore))
                    {
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(13).SetCellValue((double)float.Parse(item.MainCoordinatorTotalScore));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(13).CellStyle = styleSD;
                    }
                    //用户代表
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(14) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(14);
                    if (!string.IsNullOrEmpty(item.UserRepresentativeTotalScore))
                    {
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(14).SetCellValue((double)float.Parse(item.UserRepresentativeTotalScore));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(14).CellStyle = styleSD;
                    }
                    //服务方人员
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(15) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(15);
                    if (!string.IsNullOrEmpty(item.CTSTScore))
                    {
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(15).SetCellValue((double)float.Parse(item.CTSTScore));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(15).CellStyle = styleSD;
                    }
                    //施工方人员
                    if (m_xssfSheetAry3.GetRow(lineIndex).GetCell(16) == null)
                        m_xssfSheetAry3.GetRow(lineIndex).CreateCell(16);
                    if (!string.IsNullOrEmpty(item.CTEDTotalScore))
                    {
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(16).SetCellValue((double)float.Parse(item.CTEDTotalScore));
                        m_xssfSheetAry3.GetRow(lineIndex).GetCell(16).CellStyle = styleSD;
                    }
                    // Progress for the second pass over the extreme-score rows, which follows the
                    // first pass (v3Num).
                    if ((90 * (lineIndex - 1 + v1Num + v3Num + v2Num) / totalNum) > percent)
                    {
                        // Example: the first item, at lineIndex 2, counts as position 1 + v1Num +
                        // v3Num + v2Num.
                        percent = (100 * (lineIndex - 1 + v1Num + v3Num + v2Num) / totalNum);
                    }
                    lineIndex++;
                }
            }
            #endregion
            XSSFSheet m_xssfSheetAry4 = (XSSFSheet)m_xssfWorkbook.GetSheet("NO Evaluation Users未评人员");
            if (NoEvalUserList.Count() > 0)   //第4个sheet
            {
                // User rows start at row 1, below a single header row.
                int lineIndex = 1;
                foreach (var item in NoEvalUserList)
                {
                    if (m_xssfSheetAry4.GetRow(lineIndex) == null)
                        m_xssfSheetAry4.CreateRow(lineIndex);
                    if (m_xssfSheetAry4.GetRow(lineIndex).GetCell(0) == null)
                        m_xssfSheetAry4.GetRow(lineIndex).CreateCell(0);
                    // Columns 0 to 4 hold UserName, Evaluate_UserName, isEvaluate, RoleName and
                    // DepartName, in that order, the same layout used on the evaluated-user sheet.
                    m_xssfSheetAry4.GetRow(lineIndex).GetCell(0).SetCellValue(item.UserName);
                    m_xssfSheetAry4.GetRow(lineIndex).GetCell(0).CellStyle = styleSD;
                    if (m_xssfSheetAry4.GetRow(lineIndex).GetCell(1) == null)
                        m_xssfSheetAry4.GetRow(lineIndex).CreateCell(1);
                    m_xssfSheetAry4.GetRow(lineIndex).GetCell(1).SetCellValue(item.Evaluate_UserName);
                    m_xssfSheetAry4.GetRow(lineIndex).GetCell(1).CellStyle = styleSD;
                    if (m_xssfSheetAry4.GetRow(lineIndex).GetCell(2) == null)
                        m_xssfSheetAry4.GetRow(lineIndex).CreateCell(2);
                    m_xssfSheetAry4.GetRow(lineIndex).GetCell(2).SetCellValue(item.isEvaluate);
                    m_xssfSheetAry4.GetRow(lineIndex).GetCell(2).CellStyle = styleSD;
                    if (m_xssfSheetAry4.GetRow(lineIndex).GetCell(3) == null)
                        m_xssfSheetAry4.GetRow(lineIndex).CreateCell(3);
                    m_xssfSheetAry4.GetRow(lineIndex).GetCell(3).SetCellValue(item.RoleName);
                    m_xssfSheetAry4.GetRow(lineIndex).GetCell(3).CellStyle = styleSD;
                    if (m_xssfSheetAry4.GetRow(lineIndex).GetCell(4) == null)
                        m_xssfSheetAry4.GetRow(lineIndex).CreateCell(4);
                    m_xssfSheetAry4.GetRow(lineIndex).GetCell(4).SetCellValue(item.DepartName);
                    m_xssfSheetAry4.GetRow(lineIndex).GetCell(4).CellStyle = styleSD;
                    // Declared inside the loop, so the overflow text starts empty for every user.
                    string noEvalFoNo = string.Empty;
                    // String.Split always returns at least one element, so this test always
                    // passes. An empty NotEvaluatedFoNo still writes one empty cell. A null value
                    // would throw.
                    if (item.NotEvaluatedFoNo.Split('，').Length > 0)
                    {
                        // Numbers are separated by the full-width comma "，", not the ASCII comma.
                        var itemFoNoList = item.NotEvaluatedFoNo.Split('，');
                        // foIndex is the number's position in the split list, and it decides
                        // whether the number gets its own cell or joins the overflow text.
                        int foIndex = 0;
                        foreach (var it in itemFoNoList)
                        {
                            // The first 250 numbers each get their own cell, in columns 5 to 254.
                            // Any beyond that are joined with "，" into column 255. Example: 260
                            // numbers fill 250 cells, and the last 10 go into column 255 as a
                            // single string.
                            if (foIndex < 250)
                            {
                                if (m_xssfSheetAry4.GetRow(lineIndex).GetCell(5 + foIndex) == null)
                                    m_xssfSheetAry4.GetRow(lineIndex).CreateCell(5 + foIndex);
                                // Each number is written as text, exactly as it appears between
                                // separators; Split does not trim, so any spaces around a number
                                // stay in the cell.
                                m_xssfSheetAry4.GetRow(lineIndex).GetCell(5 + foIndex).SetCellValue(it);
                                m_xssfSheetAry4.GetRow(lineIndex).GetCell(5 + foIndex).CellStyle = styleSD;
                            }
                            else
                            {
                                // The overflow keeps the same full-width separator as the source
                                // string.
                                noEvalFoNo += string.IsNullOrEmpty(noEvalFoNo) ? it : ("，" + it);
                            }
                            foIndex++;
                        }
                        if (!string.IsNullOrEmpty(noEvalFoNo))
                        {
                            // Column 255 is the 256th column, directly after the last per-number
                            // cell at 254.
                            if (m_xssfSheetAry4.GetRow(lineIndex).GetCell(255) == null)
                                m_xssfSheetAry4.GetRow(lineIndex).CreateCell(255);
                            m_xssfSheetAry4.GetRow(lineIndex).GetCell(255).SetCellValue(noEvalFoNo);
                            m_xssfSheetAry4.GetRow(lineIndex).GetCell(255).CellStyle = styleSD;
                        }
                    }
                    // Progress for this sheet follows the overview, year-to-date and both
                    // extreme-score passes.
                    if ((90 * (lineIndex + 2 * v3Num + v1Num + v2Num) / totalNum) > percent)
                    {
                        percent = (100 * (lineIndex + 2 * v3Num + v1Num + v2Num) / totalNum);
                    }
                    lineIndex++;
                }
            }
            // This sheet also reads NotEvaluatedFoNo, so its numbered columns hold whatever that
            // property carries for each user in EvalUserList.
            XSSFSheet m_xssfSheetAry5 = (XSSFSheet)m_xssfWorkbook.GetSheet("Evaluation Users已评人员");
            if (EvalUserList.Count() > 0)   //第5个sheet
            {
                // Rows start at 1, below a single header row, as on the unevaluated sheet.
                int lineIndex = 1;
                foreach (var item in EvalUserList)
                {
                    if (m_xssfSheetAry5.GetRow(lineIndex) == null)
                        m_xssfSheetAry5.CreateRow(lineIndex);
                    if (m_xssfSheetAry5.GetRow(lineIndex).GetCell(0) == null)
                        m_xssfSheetAry5.GetRow(lineIndex).CreateCell(0);
                    m_xssfSheetAry5.GetRow(lineIndex).GetCell(0).SetCellValue(item.UserName);
                    m_xssfSheetAry5.GetRow(lineIndex).GetCell(0).CellStyle = styleSD;
                    if (m_xssfSheetAry5.GetRow(lineIndex).GetCell(1) == null)
                        m_xssfSheetAry5.GetRow(lineIndex).CreateCell(1);
                    m_xssfSheetAry5.GetRow(lineIndex).GetCell(1).SetCellValue(item.Evaluate_UserName);
                    m_xssfSheetAry5.GetRow(lineIndex).GetCell(1).CellStyle = styleSD;
                    if (m_xssfSheetAry5.GetRow(lineIndex).GetCell(2) == null)
                        m_xssfSheetAry5.GetRow(lineIndex).CreateCell(2);
                    m_xssfSheetAry5.GetRow(lineIndex).GetCell(2).SetCellValue(item.isEvaluate);
                    m_xssfSheetAry5.GetRow(lineIndex).GetCell(2).CellStyle = styleSD;
                    if (m_xssfSheetAry5.GetRow(lineIndex).GetCell(3) == null)
                        m_xssfSheetAry5.GetRow(lineIndex).CreateCell(3);
                    m_xssfSheetAry5.GetRow(lineIndex).GetCell(3).SetCellValue(item.RoleName);
                    m_xssfSheetAry5.GetRow(lineIndex).GetCell(3).CellStyle = styleSD;
                    if (m_xssfSheetAry5.GetRow(lineIndex).GetCell(4) == null)
                        m_xssfSheetAry5.GetRow(lineIndex).CreateCell(4);
                    m_xssfSheetAry5.GetRow(lineIndex).GetCell(4).SetCellValue(item.DepartName);
                    m_xssfSheetAry5.GetRow(lineIndex).GetCell(4).CellStyle = styleSD;
                    string noEvalFoNo = string.Empty;
                    // Same layout as the unevaluated sheet: up to 250 numbers in columns 5 to 254,
                    // with the remainder joined into column 255.
                    if (item.NotEvaluatedFoNo.Split('，').Length > 0)
                    {
                        var itemFoNoList = item.NotEvaluatedFoNo.Split('，');
                        int foIndex = 0;
                        foreach (var it in itemFoNoList)
                        {
                            if (foIndex < 250)
                            {
                                if (m_xssfSheetAry5.GetRow(lineIndex).GetCell(5 + foIndex) == null)
                                    m_xssfSheetAry5.GetRow(lineIndex).CreateCell(5 + foIndex);
                                m_xssfSheetAry5.GetRow(lineIndex).GetCell(5 + foIndex).SetCellValue(it);
                                m_xssfSheetAry5.GetRow(lineIndex).GetCell(5 + foIndex).CellStyle = styleSD;
                            }
                            else
                            {
                                noEvalFoNo += string.IsNullOrEmpty(noEvalFoNo) ? it : ("，" + it);
                            }
                            foIndex++;
                        }
                        if (!string.IsNullOrEmpty(noEvalFoNo))
                        {
                            if (m_xssfSheetAry5.GetRow(lineIndex).GetCell(255) == null)
                                m_xssfSheetAry5.GetRow(lineIndex).CreateCell(255);
                            m_xssfSheetAry5.GetRow(lineIndex).GetCell(255).SetCellValue(noEvalFoNo);
                            m_xssfSheetAry5.GetRow(lineIndex).GetCell(255).CellStyle = styleSD;
                        }
                    }
                    // Progress for this sheet also includes the unevaluated-user rows written
                    // before it.
                    if ((90 * (lineIndex + noEvalUsersNum + 2 * v3Num + v1Num + v2Num) / totalNum) > percent)
                    {
                        // Example: with noEvalUsersNum 30, v3Num 5, v1Num 10, v2Num 20 and
                        // totalNum 117, lineIndex 1 gives 90*71/117 = 54 in the test and
                        // 100*71/117 = 60 when stored.
                        percent = (100 * (lineIndex + noEvalUsersNum + 2 * v3Num + v1Num + v2Num) / totalNum);
                    }
                    lineIndex++;
                }
            }

            // The selected month text is expected in "yyyy-MM" form so that appending "-01" parses
            // as a date.
            DateTime currentDate = DateTime.Parse(txtStartTime.Text + "-01");
            // Birthday is January 1 of the selected year, and Endtime is January 13 of that year.
            // Both serve as anchors for the monthly windows below.
            DateTime Birthday = DateTime.Parse(currentDate.Year + "-01-01");
            // Endtime is used only as the base for the monthly end dates; adding j months keeps
            // the day at 13.
            DateTime Endtime = Birthday.AddDays(12);
            // currentYear is used only for the header labels.
            string currentYear = currentDate.Year.ToString();

            // Sheet 6 gets a monthly rate grid in rows 1 to 5 and, from row 8 down, the business
            // and management rate lists taken from the result sets fetched at the start.
            XSSFSheet m_xssfSheetAry6 = (XSSFSheet)m_xssfWorkbook.GetSheet("Dep Participation Rate部门参与率");

            // Header row 0, columns 2 to 13, gets one label per month of the selected year, with
            // no zero padding. Example: "2024-1" to "2024-12".
            for (int j = 0; j < 12; j++)
            {
                if (m_xssfSheetAry6.GetRow(0) == null) m_xssfSheetAry6.CreateRow(0);
                if (m_xssfSheetAry6.GetRow(0).GetCell(2 + j) == null) m_xssfSheetAry6.GetRow(0).CreateCell(2 + j);
                // For j from 0 to 11, Birthday.AddMonths(j) stays inside the selected year, so
                // jdate1.Month runs from 1 to 12.
                DateTime jdate1 = Birthday.AddMonths(j);
                // The month number comes from jdate1, but the year is always the selected year.
                string jdate2 = currentYear + "-" + jdate1.Month.ToString();
                m_xssfSheetAry6.GetRow(0).GetCell(2 + j).SetCellValue(jdate2);
                m_xssfSheetAry6.GetRow(0).GetCell(2 + j).CellStyle = style2;
            }
            // Rows 1 to 5 are created up front because the rate loop below calls GetRow(a + 1)
            // without a null check. A result with more than five rows would reach a row that does
            // not exist.
            if (m_xssfSheetAry6.GetRow(1) == null)
                m_xssfSheetAry6.CreateRow(1);
            if (m_xssfSheetAry6.GetRow(2) == null)
                m_xssfSheetAry6.CreateRow(2);
            if (m_xssfSheetAry6.GetRow(3) == null)
                m_xssfSheetAry6.CreateRow(3);
            if (m_xssfSheetAry6.GetRow(4) == null)
                m_xssfSheetAry6.CreateRow(4);
            if (m_xssfSheetAry6.GetRow(5) == null)
                m_xssfSheetAry6.CreateRow(5);

            // j = 0 fills the department code in column 0 and a year-long rate in column 1. Each j
            // from 1 to 12 fills only the rate, in column j + 1. Rows line up by position, so
            // every call is expected to return departments in the same order.
            for (int j = 0; j < 13; j++)
            {
                // This loop runs the department-rate procedure 13 times, once per window, in
                // addition to the call made at the start with bigDepartParList.
                if (j == 0)
                {
                    // The year-long window runs from February 1 of the selected year to February 1
                    // of the next year. Example: 2024 gives 2024-02-01 to 2025-02-01.
                    DataTable table = BLL.SQLHelper.GetDataTableRunText("exec sp_Safety_BigDepartEvaRate @StartTime,@EndTime", new SqlParameter[]
                    {
                        new SqlParameter("@StartTime", (Birthday.AddMonths(1)).ToString()),
                        new SqlParameter("@EndTime", (Birthday.AddYears(1).AddMonths(1)).ToString())
                    });
                    // An empty result writes nothing for that window, so the template's cells in
                    // that column stay as they were.
                    if (table.Rows.Count > 0)
                    {
                        for (int a = 0; a < table.Rows.Count; a++)
                        {
                            if (m_xssfSheetAry6.GetRow(a + 1).GetCell(j) == null) m_xssfSheetAry6.GetRow(a + 1).CreateCell(j);
                            // Replace removes every "Z" in the code, not only a leading one.
                            m_xssfSheetAry6.GetRow(a + 1).GetCell(j).SetCellValue(table.Rows[a]["DepartCode"].ToString().Replace("Z", ""));
                            // SCellStyle1's 0.00 format has no effect on a text cell, so the code
                            // shows as written.
                            m_xssfSheetAry6.GetRow(a + 1).GetCell(j).CellStyle = SCellStyle1;

                            if (m_xssfSheetAry6.GetRow(a + 1).GetCell(j + 1) == null) m_xssfSheetAry6.GetRow(a + 1).CreateCell(j + 1);
                            // A blank rate becomes 0; double.Parse uses the current culture's
                            // decimal separator.
                            m_xssfSheetAry6.GetRow(a + 1).GetCell(j + 1).SetCellValue(!string.IsNullOrEmpty(table.Rows[a]["Rate"].ToString()) ? double.Parse(table.Rows[a]["Rate"].ToString()) : 0);
                            m_xssfSheetAry6.GetRow(a + 1).GetCell(j + 1).CellStyle = SCellStyle1;
                        }
                    }
                }
                else
                {
                    // Column j + 1 uses a window from the 1st to the 13th of the same month.
                    // Example: j = 1 in 2024 gives 2024-02-01 to 2024-02-13, written to column 2.
                    DateTime month5 = Birthday.AddMonths(j);
                    // Each window starts one month after the month named in its column header.
                    // Example: column 2 is headed "2024-1" and covers 2024-02-01 to 2024-02-13,
                    // and j = 12 writes column 13, headed "2024-12", with 2025-01-01 to
                    // 2025-01-13.
                    DateTime month6 = Endtime.AddMonths(j);
                    // The window dates are passed as text from DateTime.ToString(), which uses the
                    // current culture's default format, so the procedure receives them as strings
                    // in that format.
                    DataTable table = BLL.SQLHelper.GetDataTableRunText("exec sp_Safety_BigDepartEvaRate @StartTime,@EndTime", new SqlParameter[]
                    {
                        new SqlParameter("@StartTime", month5.ToString()),
                        new SqlParameter("@EndTime", month6.ToString())
                    });
                    if (table.Rows.Count > 0)
                    {
                        for (int a = 0; a < table.Rows.Count; a++)
                        {
                            if (m_xssfSheetAry6.GetRow(a + 1).GetCell(j + 1) == null) m_xssfSheetAry6.GetRow(a + 1).CreateCell(j + 1);
                            m_xssfSheetAry6.GetRow(a + 1).GetCell(j + 1).SetCellValue(!string.IsNullOrEmpty(table.Rows[a]["Rate"].ToString()) ? double.Parse(table.Rows[a]["Rate"].ToString()) : 0);
                            m_xssfSheetAry6.GetRow(a + 1).GetCell(j + 1).CellStyle = SCellStyle1;
                        }
                    }
                }
            }

            // Business-department rates start at row 8, in columns 0 and 1. The
            // management-department loop below writes columns 10 and 11 of the same rows, so the
            // two lists sit side by side.
            if (bigDepartTb.Rows.Count > 0)
            {
                // bigDepartTb is the result fetched at the start with bigDepartParList, so this
                // list reflects the parameters passed in, not the windows built from the selected
                // year.
                for (int i = 0; i < bigDepartTb.Rows.Count; i++)
                {
                    // Rows from 8 down are created only when the template does not already have
                    // them.
                    if (m_xssfSheetAry6.GetRow(i + 8) == null) m_xssfSheetAry6.CreateRow(i + 8);
                    if (m_xssfSheetAry6.GetRow(i + 8).GetCell(0) == null) m_xssfSheetAry6.GetRow(i + 8).CreateCell(0);
                    m_xssfSheetAry6.GetRow(i + 8).GetCell(0).SetCellValue(bigDepartTb.Rows[i]["DepartCode"].ToString().Replace("Z", ""));
                    m_xssfSheetAry6.GetRow(i + 8).GetCell(0).CellStyle = SCellStyle1;

                    if (m_xssfSheetAry6.GetRow(i + 8).GetCell(1) == null) m_xssfSheetAry6.GetRow(i + 8).CreateCell(1);
                    m_xssfSheetAry6.GetRow(i + 8).GetCell(1).SetCellValue(!string.IsNullOrEmpty(bigDepartTb.Rows[i]["Rate"].ToString()) ? double.Parse(bigDepartTb.Rows[i]["Rate"].ToString()) : 0);
                    m_xssfSheetAry6.GetRow(i + 8).GetCell(1).CellStyle = SCellStyle1;

                    // Progress for this block is counted after the overview, year-to-date, both
                    // extreme-score passes and both user lists.
                    if ((90 * (i + 1 + evalUsersNum + noEvalUsersNum + 2 * v3Num + v1Num + v2Num) / totalNum) > percent)
                    {
                        percent = (100 * (i + 1 + evalUsersNum + noEvalUsersNum + 2 * v3Num + v1Num + v2Num) / totalNum);
                    }
                }
            }
            if (departTb.Rows.Count > 0)
            {
                for (int i = 0; i < departTb.Rows.Count; i++)
                {
                    // The management list reuses rows 8 onward; when it is longer than the
                    // business list, the extra rows are created here.
                    if (m_xssfSheetAry6.GetRow(8 + i) == null) m_xssfSheetAry6.CreateRow(8 + i);
                    if (m_xssfSheetAry6.GetRow(8 + i).GetCell(10) == null) m_xssfSheetAry6.GetRow(8 + i).CreateCell(10);
                    m_xssfSheetAry6.GetRow(i + 8).GetCell(10).SetCellValue(departTb.Rows[i]["DepartCode"].ToString().Replace("Z", ""));
                    m_xssfSheetAry6.GetRow(i + 8).GetCell(10).CellStyle = SCellStyle1;

                    if (m_xssfSheetAry6.GetRow(i + 8).GetCell(11) == null) m_xssfSheetAry6.GetRow(i + 8).CreateCell(11);
                    m_xssfSheetAry6.GetRow(i + 8).GetCell(11).SetCellValue(!string.IsNullOrEmpty(departTb.Rows[i]["Rate"].ToString()) ? double.Parse(departTb.Rows[i]["Rate"].ToString()) : 0);
                    m_xssfSheetAry6.GetRow(i + 8).GetCell(11).CellStyle = SCellStyle1;

                    // Progress for this block is counted after the business-department rows and
                    // the earlier sheets except the evaluated-user rows.
                    if ((90 * (i + 1 + bigDepartTbNum + noEvalUsersNum + 2 * v3Num + v1Num + v2Num) / totalNum) > percent)
                    {
                        // Example: with 3 business rows, noEvalUsersNum 30, v3Num 5, v1Num 10,
                        // v2Num 20, totalNum 117 and i = 0, the test is 90*69/117 = 53 and the
                        // stored value is 100*69/117 = 58.
                        percent = (100 * (i + 1 + bigDepartTbNum + noEvalUsersNum + 2 * v3Num + v1Num + v2Num) / totalNum);
                    }
                }
            }

            //强制计算公式Start
            m_xssfSheetAry1.ForceFormulaRecalculation = true;
            // Makes any template formulas that depend on the written cells recalculate when the
            // file is opened.
            m_xssfSheetAry2.ForceFormulaRecalculation = true;
            m_xssfSheetAry3.ForceFormulaRecalculation = true;
            m_xssfSheetAry4.ForceFormulaRecalculation = true;
            m_xssfSheetAry5.ForceFormulaRecalculation = true;
            m_xssfSheetAry6.ForceFormulaRecalculation = true;
            //强制计算公式End

            FileStream fs1 = new FileStream(excelPath, System.IO.FileMode.Create);
            // FileMode.Create makes a new file or empties an existing one of the same name, and
            // the whole workbook is serialized into that stream.
            m_xssfWorkbook.Write(fs1);
            m_xssfWorkbook.Close();
            // Progress is set to 100 only after the file has been written.
            percent = 100;
            // The link is returned relative to the site root by stripping the physical root path.
            url = excelPath.Replace(Server.MapPath("~/"), "");
        }
    }
}
