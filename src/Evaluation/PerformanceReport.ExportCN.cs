using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.IO;
using BLL;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using FineUIPro.Web.common;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FineUIPro.Web.DataShow;
namespace FineUIPro.Web.Evaluation
{
    public partial class PerformanceReport : PageBase
    {
        /// <summary>
        /// Fills the Chinese report template with eight lists, one sheet per list, and saves the
        /// result under a new timestamped folder below File\Excel. Progress goes to percent and the
        /// site-relative path goes to url. Every sheet named below must exist in the template.
        /// GetSheet returns null for a missing name, and the recalculation flags near the end are
        /// set on all of these sheets but the contractor one, whatever the list sizes. So a missing
        /// sheet throws there even when its list is empty.
        /// </summary>
        private void ExportCN(List<Model.View_EMC_Punishment> punishList, List<Model.View_FC_ContractManagement> cmList, List<Model.View_FC_Contractor> conList, List<Model.FC_OverviewReport> OverviewReport, List<Model.FC_OverviewReport> safeOverviewReport, List<Model.FC_NoEvaluatedUser> noEvaluatedUser, List<Model.FC_BigDepartEvaRate> participationRateReport, List<Model.FC_SESReport> sesReportList)
        {
            // Scale for the 参与率 sheet: a stored rate is multiplied by this before the percent sign
            // is appended.
            int num = 100;
            int count = punishList.Count();
            int count2 = cmList.Count();
            int count3 = conList.Count();
            int count4 = OverviewReport.Count;
            int count5 = safeOverviewReport.Count;
            int count6 = noEvaluatedUser.Count;
            int count7 = sesReportList.Count;
            int count8 = participationRateReport.Count;
            // Total rows across all sheets, used as the progress denominator. It is only divided
            // inside the loops, and those run only when some list is non-empty, so it is never
            // zero when used.
            int num2 = count + count2 + count3 + count4 + count5 + count6 + count8 + count7;
            string filePath = Server.MapPath("~/") + "File\\Excel\\";
            string text = filePath + "Performance Report_CN.xlsx";
            // Each export gets its own folder named to the second, so repeated exports land in
            // separate folders. Two exports started in the same second share one.
            string text2 = filePath + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!Directory.Exists(text2))
            {
                Directory.CreateDirectory(text2);
            }
            // The file name reads DateTime.Now a second time, so its stamp can differ from the
            // folder name by a second.
            string text5 = text2 + "承包商现场绩效评估报告" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx";
            // The template is only read. Filled data goes to a new file, so the template stays
            // unchanged for the next export.
            NPOI.XSSF.UserModel.XSSFWorkbook xSSFWorkbook = new NPOI.XSSF.UserModel.XSSFWorkbook(new FileStream(text, FileMode.Open, FileAccess.Read), false);
            NPOI.SS.UserModel.IFont font = xSSFWorkbook.CreateFont();
            font.FontHeightInPoints = 11.0;
            font.IsBold = false;
            font.FontName = "Arial";
            NPOI.XSSF.UserModel.XSSFCellStyle xSSFCellStyle = (NPOI.XSSF.UserModel.XSSFCellStyle)xSSFWorkbook.CreateCellStyle();
            xSSFCellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
            NPOI.XSSF.UserModel.XSSFColor xSSFColor = new NPOI.XSSF.UserModel.XSSFColor();
            byte[] rgb = new byte[3]
            {
            byte.Parse("255"),
            byte.Parse("192"),
            byte.Parse("203")
            };
            xSSFColor.SetRgb(rgb);
            xSSFCellStyle.SetFillForegroundColor(xSSFColor);
            xSSFCellStyle.SetFont(font);
            // Number-format and alignment styles, all using the 11 pt Arial font above so filled
            // cells look alike.
            NPOI.SS.UserModel.IDataFormat dataFormat = xSSFWorkbook.CreateDataFormat();
            NPOI.SS.UserModel.ICellStyle cellStyle = xSSFWorkbook.CreateCellStyle();
            cellStyle.DataFormat = dataFormat.GetFormat("0.00");
            NPOI.SS.UserModel.ICellStyle cellStyle2 = xSSFWorkbook.CreateCellStyle();
            cellStyle2.DataFormat = dataFormat.GetFormat("0.0");
            NPOI.SS.UserModel.ICellStyle cellStyle3 = xSSFWorkbook.CreateCellStyle();
            cellStyle3.DataFormat = dataFormat.GetFormat("0");
            NPOI.SS.UserModel.ICellStyle cellStyle4 = xSSFWorkbook.CreateCellStyle();
            NPOI.SS.UserModel.ICellStyle cellStyle5 = xSSFWorkbook.CreateCellStyle();
            cellStyle5.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            cellStyle5.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
            NPOI.SS.UserModel.ICellStyle cellStyle6 = xSSFWorkbook.CreateCellStyle();
            cellStyle6.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            cellStyle6.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            cellStyle6.SetFont(font);
            cellStyle5.SetFont(font);
            cellStyle4.SetFont(font);
            cellStyle.SetFont(font);
            cellStyle2.SetFont(font);
            cellStyle3.SetFont(font);
            // Violation penalties sheet. Row 0 is the template header, so data starts at row 1.
            // Rows and cells the template already has are reused with their formatting; only
            // missing ones are created.
            NPOI.XSSF.UserModel.XSSFSheet xSSFSheet = (NPOI.XSSF.UserModel.XSSFSheet)xSSFWorkbook.GetSheet("违章处罚C2");
            if (count > 0)
            {
                int num3 = 1;
                foreach (Model.View_EMC_Punishment punish in punishList)
                {
                    if (xSSFSheet.GetRow(num3) == null)
                    {
                        xSSFSheet.CreateRow(num3);
                    }
                    if (xSSFSheet.GetRow(num3).GetCell(0) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(0);
                    }
                    if (xSSFSheet.GetRow(num3).GetCell(1) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(1);
                    }
                    // The penalty date and time go to two columns: the date as yyyy/MM/dd and the
                    // time in 24-hour HH:mm. Without a date both get empty strings, which also
                    // clears any text the template row had.
                    if (punish.PunishDate.HasValue)
                    {
                        xSSFSheet.GetRow(num3).GetCell(0).SetCellValue(punish.PunishDate.Value.ToString("yyyy/MM/dd"));
                        xSSFSheet.GetRow(num3).GetCell(1).SetCellValue(punish.PunishDate.Value.ToString("HH:mm"));
                    }
                    else
                    {
                        xSSFSheet.GetRow(num3).GetCell(0).SetCellValue("");
                        xSSFSheet.GetRow(num3).GetCell(1).SetCellValue("");
                    }

                    if (xSSFSheet.GetRow(num3).GetCell(2) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(2);
                    }
                    xSSFSheet.GetRow(num3).GetCell(2).SetCellValue(punish.FO_NO);
                    if (xSSFSheet.GetRow(num3).GetCell(3) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(3);
                    }
                    xSSFSheet.GetRow(num3).GetCell(3).SetCellValue(punish.ViolationRelatedSes);
                    if (xSSFSheet.GetRow(num3).GetCell(4) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(4);
                    }
                    xSSFSheet.GetRow(num3).GetCell(4).SetCellValue(punish.Discipline);
                    if (xSSFSheet.GetRow(num3).GetCell(5) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(5);
                    }
                    xSSFSheet.GetRow(num3).GetCell(5).SetCellValue(punish.DisciplineCN);
                    if (xSSFSheet.GetRow(num3).GetCell(6) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(6);
                    }
                    xSSFSheet.GetRow(num3).GetCell(6).SetCellValue(punish.DisciplineEn);
                    if (xSSFSheet.GetRow(num3).GetCell(7) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(7);
                    }
                    xSSFSheet.GetRow(num3).GetCell(7).SetCellValue(punish.Contractor);
                    if (xSSFSheet.GetRow(num3).GetCell(8) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(8);
                    }
                    xSSFSheet.GetRow(num3).GetCell(8).SetCellValue(punish.ContractorCN);
                    if (xSSFSheet.GetRow(num3).GetCell(9) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(9);
                    }
                    xSSFSheet.GetRow(num3).GetCell(9).SetCellValue(punish.ContractorEn);
                    if (xSSFSheet.GetRow(num3).GetCell(10) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(10);
                    }
                    xSSFSheet.GetRow(num3).GetCell(10).SetCellValue(punish.ContractorShortName);
                    if (xSSFSheet.GetRow(num3).GetCell(11) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(11);
                    }
                    xSSFSheet.GetRow(num3).GetCell(11).SetCellValue(punish.Location);
                    if (xSSFSheet.GetRow(num3).GetCell(12) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(12);
                    }
                    xSSFSheet.GetRow(num3).GetCell(12).SetCellValue(punish.Description);
                    if (xSSFSheet.GetRow(num3).GetCell(13) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(13);
                    }
                    // Amounts are written as text with two decimals, e.g. 1500 becomes "1500.00".
                    // A null amount gives an empty string, not 0.
                    xSSFSheet.GetRow(num3).GetCell(13).SetCellValue((!punish.Company.HasValue) ? "" : punish.Company.Value.ToString("0.00"));
                    if (xSSFSheet.GetRow(num3).GetCell(14) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(14);
                    }
                    xSSFSheet.GetRow(num3).GetCell(14).SetCellValue((!punish.Individual.HasValue) ? "" : punish.Individual.Value.ToString("0.00"));
                    if (xSSFSheet.GetRow(num3).GetCell(15) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(15);
                    }
                    xSSFSheet.GetRow(num3).GetCell(15).SetCellValue((!punish.Backcharge.HasValue) ? "" : punish.Backcharge.Value.ToString("0.00"));

                    if (xSSFSheet.GetRow(num3).GetCell(16) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(16);
                    }
                    xSSFSheet.GetRow(num3).GetCell(16).SetCellValue(punish.ViolationDegree);
                    if (xSSFSheet.GetRow(num3).GetCell(17) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(17);
                    }
                    xSSFSheet.GetRow(num3).GetCell(17).SetCellValue(punish.Contract_Admin);
                    if (xSSFSheet.GetRow(num3).GetCell(18) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(18);
                    }
                    xSSFSheet.GetRow(num3).GetCell(18).SetCellValue(punish.Main_Coordinator);
                    if (xSSFSheet.GetRow(num3).GetCell(19) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(19);
                    }
                    xSSFSheet.GetRow(num3).GetCell(19).SetCellValue(punish.MCDept);
                    if (xSSFSheet.GetRow(num3).GetCell(20) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(20);
                    }
                    xSSFSheet.GetRow(num3).GetCell(20).SetCellValue(punish.User_Representative);
                    if (xSSFSheet.GetRow(num3).GetCell(21) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(21);
                    }
                    xSSFSheet.GetRow(num3).GetCell(21).SetCellValue(punish.BYCRU);
                    if (xSSFSheet.GetRow(num3).GetCell(22) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(22);
                    }
                    xSSFSheet.GetRow(num3).GetCell(22).SetCellValue(punish.Violation_Inspector_Name);
                    if (xSSFSheet.GetRow(num3).GetCell(23) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(23);
                    }
                    xSSFSheet.GetRow(num3).GetCell(23).SetCellValue(punish.InspectionDep);
                    if (xSSFSheet.GetRow(num3).GetCell(24) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(24);
                    }
                    xSSFSheet.GetRow(num3).GetCell(24).SetCellValue(punish.SES_No);
                    if (xSSFSheet.GetRow(num3).GetCell(25) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(25);
                    }
                    xSSFSheet.GetRow(num3).GetCell(25).SetCellValue((!punish.CompletionDate.HasValue) ? "" : punish.CompletionDate.Value.ToString("yyyy/MM/dd"));
                    if (xSSFSheet.GetRow(num3).GetCell(26) == null)
                    {
                        xSSFSheet.GetRow(num3).CreateCell(26);
                    }
                    xSSFSheet.GetRow(num3).GetCell(26).SetCellValue((!punish.CreateDate.HasValue) ? "" : punish.CreateDate.Value.ToString("yyyy/MM/dd"));
                    // Progress uses a 90 scale for the check and a 100 scale for the update, both
                    // with integer division. With 200 rows in all, row 50 gives 90*50/200 = 22,
                    // which beats a percent of 0, so percent becomes 100*50/200 = 25. The new
                    // value is never below the checked one, so percent only rises.
                    if ((90 * num3 / num2) > percent)
                    {
                        percent = 100 * num3 / num2;
                    }
                    num3++;
                }
            }
            // Contract breaches sheet, header in row 0 and data from row 1.
            NPOI.XSSF.UserModel.XSSFSheet xSSFSheet2 = (NPOI.XSSF.UserModel.XSSFSheet)xSSFWorkbook.GetSheet("违规及处理办法C4");
            if (count2 > 0)
            {
                int num4 = 1;
                foreach (Model.View_FC_ContractManagement cm in cmList)
                {
                    if (xSSFSheet2.GetRow(num4) == null)
                    {
                        xSSFSheet2.CreateRow(num4);
                    }
                    if (xSSFSheet2.GetRow(num4).GetCell(0) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(0);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(0).SetCellValue((!cm.OccurDate.HasValue) ? "" : cm.OccurDate.Value.ToString("yyyy/MM/dd"));
                    if (xSSFSheet2.GetRow(num4).GetCell(1) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(1);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(1).SetCellValue(cm.FO_NO);
                    if (xSSFSheet2.GetRow(num4).GetCell(2) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(2);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(2).SetCellValue(cm.Discipline);
                    if (xSSFSheet2.GetRow(num4).GetCell(3) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(3);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(3).SetCellValue(cm.DisciplineCN);
                    if (xSSFSheet2.GetRow(num4).GetCell(4) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(4);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(4).SetCellValue(cm.DisciplineEn);
                    if (xSSFSheet2.GetRow(num4).GetCell(5) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(5);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(5).SetCellValue(cm.Contractor);
                    if (xSSFSheet2.GetRow(num4).GetCell(6) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(6);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(6).SetCellValue(cm.ContractorCN);
                    if (xSSFSheet2.GetRow(num4).GetCell(7) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(7);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(7).SetCellValue(cm.ContractorEn);
                    if (xSSFSheet2.GetRow(num4).GetCell(8) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(8);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(8).SetCellValue(cm.ContractorShortName);
                    if (xSSFSheet2.GetRow(num4).GetCell(9) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(9);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(9).SetCellValue(cm.Remark);
                    if (xSSFSheet2.GetRow(num4).GetCell(10) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(10);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(10).SetCellValue(cm.FileType);
                    if (xSSFSheet2.GetRow(num4).GetCell(11) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(11);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(11).SetCellValue(cm.Contract_Admin);
                    if (xSSFSheet2.GetRow(num4).GetCell(12) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(12);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(12).SetCellValue(cm.Main_Coordinator);
                    if (xSSFSheet2.GetRow(num4).GetCell(13) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(13);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(13).SetCellValue(cm.MCDept);
                    if (xSSFSheet2.GetRow(num4).GetCell(14) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(14);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(14).SetCellValue(cm.User_Representative);
                    if (xSSFSheet2.GetRow(num4).GetCell(15) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(15);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(15).SetCellValue(cm.RenvetraDept);
                    if (xSSFSheet2.GetRow(num4).GetCell(16) == null)
                    {
                        xSSFSheet2.GetRow(num4).CreateCell(16);
                    }
                    xSSFSheet2.GetRow(num4).GetCell(16).SetCellValue((!cm.UploadDate.HasValue) ? "" : cm.UploadDate.Value.ToString("yyyy/MM/dd"));
                    // Rows of earlier sheets are added to the index so progress keeps rising
                    // across sheets. With 40 penalty rows, the 10th row here counts as row 50.
                    if ((90 * (num4 + count) / num2) > percent)
                    {
                        percent = 100 * (num4 + count) / num2;
                    }
                    num4++;
                }
            }
            // Current framework contractors sheet, header in row 0 and data from row 1.
            NPOI.XSSF.UserModel.XSSFSheet xSSFSheet3 = (NPOI.XSSF.UserModel.XSSFSheet)xSSFWorkbook.GetSheet("框架承包商当前数量");
            if (count3 > 0)
            {
                int num5 = 1;
                foreach (Model.View_FC_Contractor contractor in conList)
                {
                    if (xSSFSheet3.GetRow(num5) == null)
                    {
                        xSSFSheet3.CreateRow(num5);
                    }
                    if (xSSFSheet3.GetRow(num5).GetCell(0) == null)
                    {
                        xSSFSheet3.GetRow(num5).CreateCell(0);
                    }
                    xSSFSheet3.GetRow(num5).GetCell(0).SetCellValue(contractor.Discipline);
                    if (xSSFSheet3.GetRow(num5).GetCell(1) == null)
                    {
                        xSSFSheet3.GetRow(num5).CreateCell(1);
                    }
                    xSSFSheet3.GetRow(num5).GetCell(1).SetCellValue(contractor.Contractor);
                    if (xSSFSheet3.GetRow(num5).GetCell(2) == null)
                    {
                        xSSFSheet3.GetRow(num5).CreateCell(2);
                    }
                    xSSFSheet3.GetRow(num5).GetCell(2).SetCellValue(contractor.ContractorShortName);
                    if (xSSFSheet3.GetRow(num5).GetCell(3) == null)
                    {
                        xSSFSheet3.GetRow(num5).CreateCell(3);
                    }
                    xSSFSheet3.GetRow(num5).GetCell(3).SetCellValue(contractor.FO_NO);
                    if (xSSFSheet3.GetRow(num5).GetCell(4) == null)
                    {
                        xSSFSheet3.GetRow(num5).CreateCell(4);
                    }
                    xSSFSheet3.GetRow(num5).GetCell(4).SetCellValue(contractor.FC_Status);
                    if (xSSFSheet3.GetRow(num5).GetCell(5) == null)
                    {
                        xSSFSheet3.GetRow(num5).CreateCell(5);
                    }
                    xSSFSheet3.GetRow(num5).GetCell(5).SetCellValue((!contractor.Validate_Date.HasValue) ? "" : contractor.Validate_Date.Value.ToString("yyyy/MM/dd"));
                    if (xSSFSheet3.GetRow(num5).GetCell(6) == null)
                    {
                        xSSFSheet3.GetRow(num5).CreateCell(6);
                    }
                    xSSFSheet3.GetRow(num5).GetCell(6).SetCellValue((!contractor.Expire_Date.HasValue) ? "" : contractor.Expire_Date.Value.ToString("yyyy/MM/dd"));
                    // Progress offset covers all penalty and breach rows.
                    if ((90 * (num5 + count + count2) / num2) > percent)
                    {
                        percent = 100 * (num5 + count + count2) / num2;
                    }
                    num5++;
                }
            }
            // Regular framework contractor performance. Unlike the sheets above, every cell here
            // gets an explicit style, replacing the template's formatting for that cell.
            NPOI.XSSF.UserModel.XSSFSheet xSSFSheet4 = (NPOI.XSSF.UserModel.XSSFSheet)xSSFWorkbook.GetSheet("常规框架承包商绩效");
            if (count4 > 0)
            {
                int num6 = 1;
                foreach (Model.FC_OverviewReport item in OverviewReport)
                {
                    if (xSSFSheet4.GetRow(num6) == null)
                    {
                        xSSFSheet4.CreateRow(num6);
                    }
                    if (xSSFSheet4.GetRow(num6).GetCell(0) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(0);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(0).SetCellValue(item.ReportMonth);
                    xSSFSheet4.GetRow(num6).GetCell(0).CellStyle = cellStyle4;
                    if (xSSFSheet4.GetRow(num6).GetCell(1) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(1);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(1).SetCellValue(item.FO_NO);
                    xSSFSheet4.GetRow(num6).GetCell(1).CellStyle = cellStyle4;
                    if (xSSFSheet4.GetRow(num6).GetCell(2) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(2);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(2).SetCellValue(item.Work_Description);
                    xSSFSheet4.GetRow(num6).GetCell(2).CellStyle = cellStyle4;
                    if (xSSFSheet4.GetRow(num6).GetCell(3) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(3);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(3).SetCellValue(item.Contractor);
                    xSSFSheet4.GetRow(num6).GetCell(3).CellStyle = cellStyle4;
                    if (xSSFSheet4.GetRow(num6).GetCell(4) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(4);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(4).SetCellValue(item.ContractorCN);
                    xSSFSheet4.GetRow(num6).GetCell(4).CellStyle = cellStyle4;
                    if (xSSFSheet4.GetRow(num6).GetCell(5) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(5);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(5).SetCellValue(item.ContractorEN);
                    xSSFSheet4.GetRow(num6).GetCell(5).CellStyle = cellStyle4;
                    if (xSSFSheet4.GetRow(num6).GetCell(6) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(6);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(6).SetCellValue(item.ContractorShortName);
                    xSSFSheet4.GetRow(num6).GetCell(6).CellStyle = cellStyle4;
                    if (xSSFSheet4.GetRow(num6).GetCell(7) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(7);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(7).SetCellValue(item.Main_Coordinator);
                    xSSFSheet4.GetRow(num6).GetCell(7).CellStyle = cellStyle2;
                    if (xSSFSheet4.GetRow(num6).GetCell(8) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(8);
                    }
                    // Total is the only numeric cell in the row. A null Total becomes 0 rather
                    // than blank, and the value passes through a string into a float, so it
                    // carries float precision.
                    xSSFSheet4.GetRow(num6).GetCell(8).SetCellValue((!item.Total.HasValue) ? 0f : float.Parse(item.Total.ToString()));
                    xSSFSheet4.GetRow(num6).GetCell(8).CellStyle = cellStyle5;
                    if (xSSFSheet4.GetRow(num6).GetCell(9) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(9);
                    }
                    // Participation_Rate is shown as stored with a percent sign appended and no
                    // scaling, e.g. 85.5 becomes "85.5%". Null becomes "0" without the sign.
                    xSSFSheet4.GetRow(num6).GetCell(9).SetCellValue((!item.Participation_Rate.HasValue) ? "0" : (item.Participation_Rate.ToString() + "%"));
                    xSSFSheet4.GetRow(num6).GetCell(9).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(10) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(10);
                    }
                    // Scores are written as text via ToString, keeping the digits the stored
                    // decimal has. Null scores stay blank.
                    xSSFSheet4.GetRow(num6).GetCell(10).SetCellValue((!item.TotalAvgScore1.HasValue) ? "" : item.TotalAvgScore1.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(10).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(11) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(11);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(11).SetCellValue((!item.TotalAvgScore2.HasValue) ? "" : item.TotalAvgScore2.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(11).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(12) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(12);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(12).SetCellValue((!item.TotalAvgScore3.HasValue) ? "" : item.TotalAvgScore3.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(12).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(13) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(13);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(13).SetCellValue((!item.CTSSAvgScore.HasValue) ? "" : item.CTSSAvgScore.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(13).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(14) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(14);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(14).SetCellValue((!item.CTSCAvgScore.HasValue) ? "" : item.CTSCAvgScore.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(14).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(15) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(15);
                    }
                    // Column 15 is the sum of TotalAvgScore3, CTSSAvgScore and CTSCAvgScore, with
                    // missing ones counted as 0, e.g. 3.5 + null + 1.25 = 4.75. Each term is
                    // non-null after ??, so the sum always has a value. A sum of exactly 0,
                    // including all three null, is left blank.
                    decimal? num11 = (item.TotalAvgScore3 ?? 0m) + (item.CTSSAvgScore ?? 0m) + (item.CTSCAvgScore ?? 0m);
                    xSSFSheet4.GetRow(num6).GetCell(15).SetCellValue((num11.HasValue && num11.GetValueOrDefault() != 0m) ? num11.ToString() : "");
                    xSSFSheet4.GetRow(num6).GetCell(15).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(16) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(16);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(16).SetCellValue((!item.TotalAvgScore4.HasValue) ? "" : item.TotalAvgScore4.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(16).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(17) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(17);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(17).SetCellValue((!item.TotalAvgScore5.HasValue) ? "" : item.TotalAvgScore5.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(17).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(18) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(18);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(18).SetCellValue((!item.TotalAvgScore6.HasValue) ? "" : item.TotalAvgScore6.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(18).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(19) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(19);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(19).SetCellValue((!item.TimelyAvgSocre.HasValue) ? "" : item.TimelyAvgSocre.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(19).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(20) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(20);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(20).SetCellValue((!item.HonestyAvgScore.HasValue) ? "" : item.HonestyAvgScore.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(20).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(21) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(21);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(21).SetCellValue((!item.MainCoordinatorAvgScore.HasValue) ? "" : item.MainCoordinatorAvgScore.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(21).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(22) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(22);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(22).SetCellValue((!item.UserRepresentativeAvgScore.HasValue) ? "" : item.UserRepresentativeAvgScore.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(22).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(23) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(23);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(23).SetCellValue((!item.CTSTAvgScore.HasValue) ? "" : item.CTSTAvgScore.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(23).CellStyle = cellStyle;
                    if (xSSFSheet4.GetRow(num6).GetCell(24) == null)
                    {
                        xSSFSheet4.GetRow(num6).CreateCell(24);
                    }
                    xSSFSheet4.GetRow(num6).GetCell(24).SetCellValue((!item.CTEDAvgScore.HasValue) ? "" : item.CTEDAvgScore.ToString());
                    xSSFSheet4.GetRow(num6).GetCell(24).CellStyle = cellStyle;
                    // Progress offset covers all penalty, breach and contractor rows.
                    if ((90 * (num6 + count + count2 + count3) / num2) > percent)
                    {
                        percent = 100 * (num6 + count + count2 + count3) / num2;
                    }
                    num6++;
                }
            }
            // Safety-supervision contractor performance. It has the same columns as the regular
            // sheet through column 15. From column 16 on TotalAvgScore4 is left out, so every
            // later score sits one column to the left of its place on the regular sheet.
            NPOI.XSSF.UserModel.XSSFSheet xSSFSheet5 = (NPOI.XSSF.UserModel.XSSFSheet)xSSFWorkbook.GetSheet("安全监护框架承包商绩效");
            if (count5 > 0)
            {
                int num12 = 1;
                foreach (Model.FC_OverviewReport item2 in safeOverviewReport)
                {
                    if (xSSFSheet5.GetRow(num12) == null)
                    {
                        xSSFSheet5.CreateRow(num12);
                    }
                    if (xSSFSheet5.GetRow(num12).GetCell(0) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(0);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(0).SetCellValue(item2.ReportMonth);
                    xSSFSheet5.GetRow(num12).GetCell(0).CellStyle = cellStyle4;
                    if (xSSFSheet5.GetRow(num12).GetCell(1) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(1);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(1).SetCellValue(item2.FO_NO);
                    xSSFSheet5.GetRow(num12).GetCell(1).CellStyle = cellStyle4;
                    if (xSSFSheet5.GetRow(num12).GetCell(2) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(2);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(2).SetCellValue(item2.Work_Description);
                    xSSFSheet5.GetRow(num12).GetCell(2).CellStyle = cellStyle4;
                    if (xSSFSheet5.GetRow(num12).GetCell(3) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(3);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(3).SetCellValue(item2.Contractor);
                    xSSFSheet5.GetRow(num12).GetCell(3).CellStyle = cellStyle4;
                    if (xSSFSheet5.GetRow(num12).GetCell(4) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(4);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(4).SetCellValue(item2.ContractorCN);
                    xSSFSheet5.GetRow(num12).GetCell(4).CellStyle = cellStyle4;
                    if (xSSFSheet5.GetRow(num12).GetCell(5) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(5);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(5).SetCellValue(item2.ContractorEN);
                    xSSFSheet5.GetRow(num12).GetCell(5).CellStyle = cellStyle4;
                    if (xSSFSheet5.GetRow(num12).GetCell(6) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(6);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(6).SetCellValue(item2.ContractorShortName);
                    xSSFSheet5.GetRow(num12).GetCell(6).CellStyle = cellStyle4;
                    if (xSSFSheet5.GetRow(num12).GetCell(7) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(7);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(7).SetCellValue(item2.Main_Coordinator);
                    xSSFSheet5.GetRow(num12).GetCell(7).CellStyle = cellStyle2;
                    if (xSSFSheet5.GetRow(num12).GetCell(8) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(8);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(8).SetCellValue((!item2.Total.HasValue) ? 0f : float.Parse(item2.Total.ToString()));
                    xSSFSheet5.GetRow(num12).GetCell(8).CellStyle = cellStyle5;
                    if (xSSFSheet5.GetRow(num12).GetCell(9) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(9);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(9).SetCellValue((!item2.Participation_Rate.HasValue) ? "0" : (item2.Participation_Rate.ToString() + "%"));
                    xSSFSheet5.GetRow(num12).GetCell(9).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(10) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(10);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(10).SetCellValue((!item2.TotalAvgScore1.HasValue) ? "" : item2.TotalAvgScore1.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(10).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(11) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(11);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(11).SetCellValue((!item2.TotalAvgScore2.HasValue) ? "" : item2.TotalAvgScore2.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(11).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(12) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(12);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(12).SetCellValue((!item2.TotalAvgScore3.HasValue) ? "" : item2.TotalAvgScore3.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(12).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(13) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(13);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(13).SetCellValue((!item2.CTSSAvgScore.HasValue) ? "" : item2.CTSSAvgScore.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(13).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(14) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(14);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(14).SetCellValue((!item2.CTSCAvgScore.HasValue) ? "" : item2.CTSCAvgScore.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(14).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(15) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(15);
                    }
                    decimal? num17 = (item2.TotalAvgScore3 ?? 0m) + (item2.CTSSAvgScore ?? 0m) + (item2.CTSCAvgScore ?? 0m);
                    xSSFSheet5.GetRow(num12).GetCell(15).SetCellValue((num17.HasValue && num17.GetValueOrDefault() != 0m) ? num17.ToString() : "");
                    xSSFSheet5.GetRow(num12).GetCell(15).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(16) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(16);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(16).SetCellValue((!item2.TotalAvgScore5.HasValue) ? "" : item2.TotalAvgScore5.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(16).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(17) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(17);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(17).SetCellValue((!item2.TotalAvgScore6.HasValue) ? "" : item2.TotalAvgScore6.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(17).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(18) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(18);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(18).SetCellValue((!item2.TimelyAvgSocre.HasValue) ? "" : item2.TimelyAvgSocre.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(18).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(19) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(19);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(19).SetCellValue((!item2.HonestyAvgScore.HasValue) ? "" : item2.HonestyAvgScore.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(19).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(20) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(20);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(20).SetCellValue((!item2.MainCoordinatorAvgScore.HasValue) ? "" : item2.MainCoordinatorAvgScore.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(20).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(21) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(21);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(21).SetCellValue((!item2.UserRepresentativeAvgScore.HasValue) ? "" : item2.UserRepresentativeAvgScore.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(21).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(22) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(22);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(22).SetCellValue((!item2.CTSTAvgScore.HasValue) ? "" : item2.CTSTAvgScore.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(22).CellStyle = cellStyle;
                    if (xSSFSheet5.GetRow(num12).GetCell(23) == null)
                    {
                        xSSFSheet5.GetRow(num12).CreateCell(23);
                    }
                    xSSFSheet5.GetRow(num12).GetCell(23).SetCellValue((!item2.CTEDAvgScore.HasValue) ? "" : item2.CTEDAvgScore.ToString());
                    xSSFSheet5.GetRow(num12).GetCell(23).CellStyle = cellStyle;
                    // Progress offset adds the regular performance rows.
                    if ((90 * (num12 + count + count2 + count3 + count4) / num2) > percent)
                    {
                        percent = 100 * (num12 + count + count2 + count3 + count4) / num2;
                    }
                    num12++;
                }
            }
            // Staff who have not evaluated, one row per person, header in row 0.
            NPOI.XSSF.UserModel.XSSFSheet xSSFSheet6 = (NPOI.XSSF.UserModel.XSSFSheet)xSSFWorkbook.GetSheet("未评人员");
            if (noEvaluatedUser.Count > 0)
            {
                int num18 = 1;
                foreach (Model.FC_NoEvaluatedUser item3 in noEvaluatedUser)
                {
                    if (xSSFSheet6.GetRow(num18) == null)
                    {
                        xSSFSheet6.CreateRow(num18);
                    }
                    if (xSSFSheet6.GetRow(num18).GetCell(0) == null)
                    {
                        xSSFSheet6.GetRow(num18).CreateCell(0);
                    }
                    xSSFSheet6.GetRow(num18).GetCell(0).SetCellValue(item3.ReportMonth);
                    xSSFSheet6.GetRow(num18).GetCell(0).CellStyle = cellStyle4;
                    if (xSSFSheet6.GetRow(num18).GetCell(1) == null)
                    {
                        xSSFSheet6.GetRow(num18).CreateCell(1);
                    }
                    // A null IsSafe shows as 安全 here, while the participation sheet shows a null
                    // IsSafe as 常规.
                    xSSFSheet6.GetRow(num18).GetCell(1).SetCellValue((item3.IsSafe == false) ? "常规" : "安全");
                    xSSFSheet6.GetRow(num18).GetCell(1).CellStyle = cellStyle4;
                    if (xSSFSheet6.GetRow(num18).GetCell(2) == null)
                    {
                        xSSFSheet6.GetRow(num18).CreateCell(2);
                    }
                    xSSFSheet6.GetRow(num18).GetCell(2).SetCellValue(item3.UserName);
                    xSSFSheet6.GetRow(num18).GetCell(2).CellStyle = cellStyle4;
                    if (xSSFSheet6.GetRow(num18).GetCell(3) == null)
                    {
                        xSSFSheet6.GetRow(num18).CreateCell(3);
                    }
                    xSSFSheet6.GetRow(num18).GetCell(3).SetCellValue(item3.Account);
                    xSSFSheet6.GetRow(num18).GetCell(3).CellStyle = cellStyle4;
                    if (xSSFSheet6.GetRow(num18).GetCell(4) == null)
                    {
                        xSSFSheet6.GetRow(num18).CreateCell(4);
                    }
                    xSSFSheet6.GetRow(num18).GetCell(4).SetCellValue(item3.IsEvaluate);
                    xSSFSheet6.GetRow(num18).GetCell(4).CellStyle = cellStyle4;
                    if (xSSFSheet6.GetRow(num18).GetCell(5) == null)
                    {
                        xSSFSheet6.GetRow(num18).CreateCell(5);
                    }
                    xSSFSheet6.GetRow(num18).GetCell(5).SetCellValue(item3.RoleName);
                    xSSFSheet6.GetRow(num18).GetCell(5).CellStyle = cellStyle4;
                    // Column 6 holds the part of DepartName before the first '/', or the whole
                    // name when there is no '/' or it starts with '/'. Column 7 gets the full name
                    // only when it contains '/'. For example, "A/B" gives "A" and "A/B", while "A"
                    // gives "A" and leaves column 7 untouched.
                    if (item3.DepartName != null && !string.IsNullOrEmpty(item3.DepartName))
                    {
                        if (xSSFSheet6.GetRow(num18).GetCell(6) == null)
                        {
                            xSSFSheet6.GetRow(num18).CreateCell(6);
                        }
                        int num19 = item3.DepartName.IndexOf('/');
                        if (num19 > 0)
                        {
                            xSSFSheet6.GetRow(num18).GetCell(6).SetCellValue(item3.DepartName.Substring(0, num19));
                        }
                        else
                        {
                            xSSFSheet6.GetRow(num18).GetCell(6).SetCellValue(item3.DepartName);
                        }
                        xSSFSheet6.GetRow(num18).GetCell(6).CellStyle = cellStyle4;
                    }
                    if (item3.DepartName != null && !string.IsNullOrEmpty(item3.DepartName) && item3.DepartName.Contains("/"))
                    {
                        if (xSSFSheet6.GetRow(num18).GetCell(7) == null)
                        {
                            xSSFSheet6.GetRow(num18).CreateCell(7);
                        }
                        xSSFSheet6.GetRow(num18).GetCell(7).SetCellValue(item3.DepartName);
                        xSSFSheet6.GetRow(num18).GetCell(7).CellStyle = cellStyle4;
                    }
                    string text6 = string.Empty;
                    // The list is split on the full-width comma '，', not ','. Split always returns
                    // at least one element, so this block runs for every row, and an empty string
                    // yields a single empty number in column 8. A null NotEvaluatedFoNo throws
                    // here.
                    if (item3.NotEvaluatedFoNo.Split('，').Length != 0)
                    {
                        int num20 = 0;
                        foreach (string text7 in item3.NotEvaluatedFoNo.Split('，'))
                        {
                            // The first 250 numbers go one per column from column 8 on. Each used
                            // column also gets the header 未评价合同号N in row 0, styled like header
                            // cell 8, so the header row widens to the longest list seen so far.
                            // Row 0 must exist in the template; cell 8 is created on the first
                            // pass if missing.
                            if (num20 < 250)
                            {
                                if (xSSFSheet6.GetRow(0).GetCell(8 + num20) == null)
                                {
                                    xSSFSheet6.GetRow(0).CreateCell(8 + num20);
                                }
                                xSSFSheet6.GetRow(0).GetCell(8 + num20).SetCellValue("未评价合同号" + (num20 + 1));
                                xSSFSheet6.GetRow(0).GetCell(8 + num20).CellStyle = xSSFSheet6.GetRow(0).GetCell(8).CellStyle;
                                if (xSSFSheet6.GetRow(num18).GetCell(8 + num20) == null)
                                {
                                    xSSFSheet6.GetRow(num18).CreateCell(8 + num20);
                                }
                                xSSFSheet6.GetRow(num18).GetCell(8 + num20).SetCellValue(text7);
                                xSSFSheet6.GetRow(num18).GetCell(8 + num20).CellStyle = cellStyle4;
                            }
                            else
                            {
                                // Numbers past the 250th are joined again with full-width commas
                                // into one string.
                                text6 += ((!string.IsNullOrEmpty(text6)) ? ("，" + text7) : text7);
                            }
                            num20++;
                        }
                        // The joined overflow goes into the cell at index 255 of the row; it is
                        // written only when there was overflow.
                        if (!string.IsNullOrEmpty(text6))
                        {
                            if (xSSFSheet6.GetRow(num18).GetCell(255) == null)
                            {
                                xSSFSheet6.GetRow(num18).CreateCell(255);
                            }
                            xSSFSheet6.GetRow(num18).GetCell(255).SetCellValue(text6);
                            xSSFSheet6.GetRow(num18).GetCell(255).CellStyle = cellStyle4;
                        }
                    }

                    // Progress offset adds the regular and safety performance rows.
                    if ((90 * (num18 + count + count2 + count3 + count4 + count5) / num2) > percent)
                    {
                        percent = 100 * (num18 + count + count2 + count3 + count4 + count5) / num2;
                    }
                    num18++;
                }
            }
            // Participation rate sheet, header in row 0 and data from row 1.
            NPOI.XSSF.UserModel.XSSFSheet xSSFSheet7 = (NPOI.XSSF.UserModel.XSSFSheet)xSSFWorkbook.GetSheet("参与率");
            if (count8 > 0)
            {
                int num21 = 1;
                foreach (Model.FC_BigDepartEvaRate item4 in participationRateReport)
                {
                    if (xSSFSheet7.GetRow(num21) == null)
                    {
                        xSSFSheet7.CreateRow(num21);
                    }
                    if (xSSFSheet7.GetRow(num21).GetCell(0) == null)
                    {
                        xSSFSheet7.GetRow(num21).CreateCell(0);
                    }
                    xSSFSheet7.GetRow(num21).GetCell(0).SetCellValue(item4.ReportMonth);
                    xSSFSheet7.GetRow(num21).GetCell(0).CellStyle = cellStyle4;
                    if (xSSFSheet7.GetRow(num21).GetCell(1) == null)
                    {
                        xSSFSheet7.GetRow(num21).CreateCell(1);
                    }
                    xSSFSheet7.GetRow(num21).GetCell(1).SetCellValue(item4.Depart);
                    xSSFSheet7.GetRow(num21).GetCell(1).CellStyle = cellStyle4;
                    if (xSSFSheet7.GetRow(num21).GetCell(2) == null)
                    {
                        xSSFSheet7.GetRow(num21).CreateCell(2);
                    }
                    xSSFSheet7.GetRow(num21).GetCell(2).SetCellValue(item4.Team);
                    xSSFSheet7.GetRow(num21).GetCell(2).CellStyle = cellStyle4;
                    if (xSSFSheet7.GetRow(num21).GetCell(3) == null)
                    {
                        xSSFSheet7.GetRow(num21).CreateCell(3);
                    }
                    // Participation_Rate is a fraction scaled by num, e.g. 0.875 shows as 87.5
                    // followed by %, with decimal places following the stored value. Null becomes
                    // "0" with no sign.
                    xSSFSheet7.GetRow(num21).GetCell(3).SetCellValue((!item4.Participation_Rate.HasValue) ? "0" : (item4.Participation_Rate * num + "%"));
                    xSSFSheet7.GetRow(num21).GetCell(3).CellStyle = cellStyle;
                    if (xSSFSheet7.GetRow(num21).GetCell(4) == null)
                    {
                        xSSFSheet7.GetRow(num21).CreateCell(4);
                    }
                    xSSFSheet7.GetRow(num21).GetCell(4).SetCellValue(item4.Participation_Rate_Type);
                    xSSFSheet7.GetRow(num21).GetCell(4).CellStyle = cellStyle4;
                    if (xSSFSheet7.GetRow(num21).GetCell(5) == null)
                    {
                        xSSFSheet7.GetRow(num21).CreateCell(5);
                    }
                    // Null handling here is the reverse of the not-evaluated sheet: a null IsSafe
                    // shows as 常规.
                    xSSFSheet7.GetRow(num21).GetCell(5).SetCellValue((item4.IsSafe == true) ? "安全" : "常规");
                    xSSFSheet7.GetRow(num21).GetCell(5).CellStyle = cellStyle4;
                    // Progress offset adds the not-evaluated rows.
                    if ((90 * (num21 + count + count2 + count3 + count4 + count5 + count6) / num2) > percent)
                    {
                        percent = 100 * (num21 + count + count2 + count3 + count4 + count5 + count6) / num2;
                    }
                    num21++;
                }
            }
            // Contract settlement amounts sheet, header in row 0 and data from row 1.
            NPOI.XSSF.UserModel.XSSFSheet xSSFSheet8 = (NPOI.XSSF.UserModel.XSSFSheet)xSSFWorkbook.GetSheet("合同结算金额");
            if (count7 > 0)
            {
                int num22 = 1;
                foreach (Model.FC_SESReport item5 in sesReportList)
                {
                    if (xSSFSheet8.GetRow(num22) == null)
                    {
                        xSSFSheet8.CreateRow(num22);
                    }
                    if (xSSFSheet8.GetRow(num22).GetCell(0) == null)
                    {
                        xSSFSheet8.GetRow(num22).CreateCell(0);
                    }
                    xSSFSheet8.GetRow(num22).GetCell(0).SetCellValue(item5.FO);
                    xSSFSheet8.GetRow(num22).GetCell(0).CellStyle = cellStyle4;
                    if (xSSFSheet8.GetRow(num22).GetCell(1) == null)
                    {
                        xSSFSheet8.GetRow(num22).CreateCell(1);
                    }
                    xSSFSheet8.GetRow(num22).GetCell(1).SetCellValue(item5.SES_No);
                    xSSFSheet8.GetRow(num22).GetCell(1).CellStyle = cellStyle4;
                    if (xSSFSheet8.GetRow(num22).GetCell(2) == null)
                    {
                        xSSFSheet8.GetRow(num22).CreateCell(2);
                    }
                    // "#.0" drops a leading zero and keeps one decimal: 0.5 is written as ".5" and
                    // 1234.56 as "1234.6". Null stays blank.
                    xSSFSheet8.GetRow(num22).GetCell(2).SetCellValue((!item5.SSR_budget.HasValue) ? "" : item5.SSR_budget.Value.ToString("#.0"));
                    xSSFSheet8.GetRow(num22).GetCell(2).CellStyle = cellStyle4;
                    if (xSSFSheet8.GetRow(num22).GetCell(3) == null)
                    {
                        xSSFSheet8.GetRow(num22).CreateCell(3);
                    }
                    xSSFSheet8.GetRow(num22).GetCell(3).SetCellValue((!item5.SSR_Actual_cost.HasValue) ? "" : item5.SSR_Actual_cost.Value.ToString("#.0"));
                    xSSFSheet8.GetRow(num22).GetCell(3).CellStyle = cellStyle4;
                    if (xSSFSheet8.GetRow(num22).GetCell(4) == null)
                    {
                        xSSFSheet8.GetRow(num22).CreateCell(4);
                    }
                    // Only the year and month of the confirmation date are kept, as yyyy-MM.
                    xSSFSheet8.GetRow(num22).GetCell(4).SetCellValue(item5.SES_Confirmed_on.HasValue ? string.Format("{0:yyyy-MM}", item5.SES_Confirmed_on) : "");
                    xSSFSheet8.GetRow(num22).GetCell(4).CellStyle = cellStyle4;
                    // Participation rows are counted before settlement rows, following the sheet
                    // order rather than the order of the counts above.
                    if ((90 * (num22 + count + count2 + count3 + count4 + count5 + count6 + count8) / num2) > percent)
                    {
                        percent = 100 * (num22 + count + count2 + count3 + count4 + count5 + count6 + count8) / num2;
                    }
                    num22++;
                }
            }
            // NPOI does not evaluate template formulas when writing. These flags make Excel
            // recalculate them on open, so formulas over the filled rows show current values.
            xSSFSheet.ForceFormulaRecalculation = true;
            xSSFSheet2.ForceFormulaRecalculation = true;
            xSSFSheet4.ForceFormulaRecalculation = true;
            xSSFSheet5.ForceFormulaRecalculation = true;
            xSSFSheet6.ForceFormulaRecalculation = true;
            xSSFSheet7.ForceFormulaRecalculation = true;
            xSSFSheet8.ForceFormulaRecalculation = true;
            // FileMode.Create overwrites any file of the same name.
            FileStream fileStream = new FileStream(text5, FileMode.Create);
            xSSFWorkbook.Write(fileStream, false);
            xSSFWorkbook.Close();
            // Set to 100 only after the file is written, since the loop updates stop short of it
            // whenever the last update rounds down.
            percent = 100.0;
            // Strips the physical site root, leaving a path relative to it with backslashes, e.g.
            // File\Excel\<stamp>\承包商现场绩效评估报告<stamp>.xlsx.
            url = text5.Replace(Server.MapPath("~/"), "");
        }
    }
}
