/*
 * Builds the Chinese contractor performance workbook from eight in-memory lists by loading an
 * .xlsx template with NPOI, writing each list into its own named sheet from row 1 down, and saving
 * the result as a new file. A few fonts and cell styles are created once on the workbook and
 * shared by every sheet section, so changing one style object changes every cell that uses it.
 * Each section repeats the same get-or-create row and cell pattern, then raises the shared percent
 * value. Its progress offset is the summed counts of the sheets written before it, which ties the
 * progress arithmetic to the order of the sections. Only after all sheets are filled are the
 * recalculation flags set, the file written and closed, percent set to 100 and url set to the
 * site-relative path.
 */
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
            int percentScale = 100;
            // The eight counts are taken once, before any writing. Each sheet's progress offset is
            // the sum of the counts of the sheets filled before it, so moving a section means
            // moving its count in every later offset as well. Count() on a List gives the same
            // value as its Count property.
            int punishCount = punishList.Count();
            int cmCount = cmList.Count();
            int conCount = conList.Count();
            int overviewCount = OverviewReport.Count;
            int safeOverviewCount = safeOverviewReport.Count;
            int noEvaluatedCount = noEvaluatedUser.Count;
            int sesReportCount = sesReportList.Count;
            int participationRateCount = participationRateReport.Count;
            // Total rows across all sheets, used as the progress denominator. It is only divided
            // inside the loops, and those run only when some list is non-empty, so it is never
            // zero when used.
            int totalRows = punishCount + cmCount + conCount + overviewCount + safeOverviewCount + noEvaluatedCount + participationRateCount + sesReportCount;
            // MapPath("~/") gives the application's physical root directory. The backslashes
            // appended here make every path below Windows-style, and the url computed at the end
            // keeps them.
            string filePath = Server.MapPath("~/") + "File\\Excel\\";
            // The template sits directly in File\Excel and is opened by exact file name. If it is
            // absent, the FileStream constructor below throws, but the new export folder has
            // already been created by then.
            string templatePath = filePath + "Performance Report_CN.xlsx";
            // Each export gets its own folder named to the second and a unique suffix, so
            // repeated exports, even in the same second, land in separate folders.
            string saveFolder = filePath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            // CreateDirectory also creates any missing parent folders, and it does nothing for a
            // folder that already exists.
            if (!Directory.Exists(saveFolder))
            {
                Directory.CreateDirectory(saveFolder);
            }
            // The file name reads DateTime.Now a second time, so its stamp can differ from the
            // folder name by a second.
            string exportPath = saveFolder + "承包商现场绩效评估报告" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx";
            // The template is only read. Filled data goes to a new file, so the template stays
            // unchanged for the next export.
            NPOI.XSSF.UserModel.XSSFWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(new FileStream(templatePath, FileMode.Open, FileAccess.Read), false);
            // A single 11 pt Arial regular font is shared by the styles below. Fonts and styles
            // belong to the workbook, so building them once here, outside the loops, keeps their
            // number fixed however many rows are written.
            NPOI.SS.UserModel.IFont font = workbook.CreateFont();
            font.FontHeightInPoints = 11.0;
            font.IsBold = false;
            font.FontName = "Arial";
            NPOI.XSSF.UserModel.XSSFCellStyle pinkFillStyle = (NPOI.XSSF.UserModel.XSSFCellStyle)workbook.CreateCellStyle();
            pinkFillStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
            NPOI.XSSF.UserModel.XSSFColor pink = new NPOI.XSSF.UserModel.XSSFColor();
            byte[] rgb = new byte[3]
            {
            byte.Parse("255"),
            byte.Parse("192"),
            byte.Parse("203")
            };
            pink.SetRgb(rgb);
            pinkFillStyle.SetFillForegroundColor(pink);
            pinkFillStyle.SetFont(font);
            // Number-format and alignment styles, all using the 11 pt Arial font above so filled
            // cells look alike.
            NPOI.SS.UserModel.IDataFormat dataFormat = workbook.CreateDataFormat();
            // twoDecimalStyle goes to the participation and score columns of both performance
            // sheets and to the rate column of the 参与率 sheet.
            NPOI.SS.UserModel.ICellStyle twoDecimalStyle = workbook.CreateCellStyle();
            twoDecimalStyle.DataFormat = dataFormat.GetFormat("0.00");
            // oneDecimalStyle is used only for column 7 of the two performance sheets.
            NPOI.SS.UserModel.ICellStyle oneDecimalStyle = workbook.CreateCellStyle();
            oneDecimalStyle.DataFormat = dataFormat.GetFormat("0.0");
            NPOI.SS.UserModel.ICellStyle wholeNumberStyle = workbook.CreateCellStyle();
            wholeNumberStyle.DataFormat = dataFormat.GetFormat("0");
            // plainStyle has no number format or alignment of its own, only the shared font. The
            // last five sheets give it to many of their text cells, replacing whatever style the
            // template cell had.
            NPOI.SS.UserModel.ICellStyle plainStyle = workbook.CreateCellStyle();
            // rightAlignedStyle is set only on column 8, the numeric Total, of the two performance
            // sheets. It has no number format, so the value shows in Excel's General format.
            NPOI.SS.UserModel.ICellStyle rightAlignedStyle = workbook.CreateCellStyle();
            rightAlignedStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            rightAlignedStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
            NPOI.SS.UserModel.ICellStyle centeredStyle = workbook.CreateCellStyle();
            centeredStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            centeredStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            // Fonts are attached after the alignment settings. The order does not matter, because
            // no cell receives any of these styles until the loops below.
            centeredStyle.SetFont(font);
            rightAlignedStyle.SetFont(font);
            plainStyle.SetFont(font);
            twoDecimalStyle.SetFont(font);
            oneDecimalStyle.SetFont(font);
            wholeNumberStyle.SetFont(font);
            // Violation penalties sheet. Row 0 is the template header, so data starts at row 1.
            // Rows and cells the template already has are reused with their formatting; only
            // missing ones are created.
            NPOI.XSSF.UserModel.XSSFSheet punishSheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("违章处罚C2");
            // For an empty list the loop is skipped and the template sheet is left as shipped.
            // Rows past the end of a non-empty list are never touched either, so any sample rows
            // the template holds beyond the data stay in the output.
            if (punishCount > 0)
            {
                // The row index starts below the header and doubles as the 1-based count of rows
                // written so far. The progress check uses it before the increment at the end of
                // the loop body.
                int punishRow = 1;
                // Rows are written in list order; nothing here sorts or filters them.
                foreach (Model.View_EMC_Punishment punish in punishList)
                {
                    // After this check the row exists, so each of the repeated GetRow calls that
                    // follow in this body returns it rather than null.
                    if (punishSheet.GetRow(punishRow) == null)
                    {
                        punishSheet.CreateRow(punishRow);
                    }
                    // Cells 0 and 1 are both made before the date test because each branch below
                    // writes to both of them.
                    if (punishSheet.GetRow(punishRow).GetCell(0) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(0);
                    }
                    if (punishSheet.GetRow(punishRow).GetCell(1) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(1);
                    }
                    // The penalty date and time go to two columns: the date as yyyy/MM/dd and the
                    // time in 24-hour HH:mm. Without a date both get empty strings, which also
                    // clears any text the template row had.
                    if (punish.PunishDate.HasValue)
                    {
                        // In a .NET custom format the '/' stands for the current culture's date
                        // separator, so under a culture whose separator is '-' this text reads
                        // yyyy-MM-dd. The date is stored as text, not as an Excel date value.
                        punishSheet.GetRow(punishRow).GetCell(0).SetCellValue(punish.PunishDate.Value.ToString("yyyy/MM/dd"));
                        // HH is the 24-hour clock, so a time of 2:05 in the afternoon is written
                        // as 14:05. The ':' likewise follows the culture's time separator.
                        punishSheet.GetRow(punishRow).GetCell(1).SetCellValue(punish.PunishDate.Value.ToString("HH:mm"));
                    }
                    else
                    {
                        // Empty strings keep both cells as string cells, the same type as in the
                        // dated case.
                        punishSheet.GetRow(punishRow).GetCell(0).SetCellValue("");
                        punishSheet.GetRow(punishRow).GetCell(1).SetCellValue("");
                    }

                    // All 27 columns, 0 to 26, are written for every row. The column number is the
                    // only link between a property and its header in the template, so inserting a
                    // column means shifting every later index by one.
                    if (punishSheet.GetRow(punishRow).GetCell(2) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(2);
                    }
                    // FO_NO lands in column 2 here, while the breach sheet puts it in column 1 and
                    // the contractor sheet in column 3. Each sheet follows its own template
                    // header.
                    punishSheet.GetRow(punishRow).GetCell(2).SetCellValue(punish.FO_NO);
                    if (punishSheet.GetRow(punishRow).GetCell(3) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(3);
                    }
                    punishSheet.GetRow(punishRow).GetCell(3).SetCellValue(punish.ViolationRelatedSes);
                    if (punishSheet.GetRow(punishRow).GetCell(4) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(4);
                    }
                    // Discipline and Contractor each come in three forms, plain, CN and En, in
                    // adjacent columns 4 to 6 and 7 to 9, with the short name following in column
                    // 10.
                    punishSheet.GetRow(punishRow).GetCell(4).SetCellValue(punish.Discipline);
                    if (punishSheet.GetRow(punishRow).GetCell(5) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(5);
                    }
                    punishSheet.GetRow(punishRow).GetCell(5).SetCellValue(punish.DisciplineCN);
                    if (punishSheet.GetRow(punishRow).GetCell(6) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(6);
                    }
                    punishSheet.GetRow(punishRow).GetCell(6).SetCellValue(punish.DisciplineEn);
                    if (punishSheet.GetRow(punishRow).GetCell(7) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(7);
                    }
                    punishSheet.GetRow(punishRow).GetCell(7).SetCellValue(punish.Contractor);
                    if (punishSheet.GetRow(punishRow).GetCell(8) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(8);
                    }
                    punishSheet.GetRow(punishRow).GetCell(8).SetCellValue(punish.ContractorCN);
                    if (punishSheet.GetRow(punishRow).GetCell(9) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(9);
                    }
                    punishSheet.GetRow(punishRow).GetCell(9).SetCellValue(punish.ContractorEn);
                    if (punishSheet.GetRow(punishRow).GetCell(10) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(10);
                    }
                    punishSheet.GetRow(punishRow).GetCell(10).SetCellValue(punish.ContractorShortName);
                    if (punishSheet.GetRow(punishRow).GetCell(11) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(11);
                    }
                    // Location and Description, columns 11 and 12, are written as given, with no
                    // trimming or length limit applied here.
                    punishSheet.GetRow(punishRow).GetCell(11).SetCellValue(punish.Location);
                    if (punishSheet.GetRow(punishRow).GetCell(12) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(12);
                    }
                    punishSheet.GetRow(punishRow).GetCell(12).SetCellValue(punish.Description);
                    if (punishSheet.GetRow(punishRow).GetCell(13) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(13);
                    }
                    // Amounts are written as text with two decimals, e.g. 1500 becomes "1500.00".
                    // A null amount gives an empty string, not 0.
                    punishSheet.GetRow(punishRow).GetCell(13).SetCellValue((!punish.Company.HasValue) ? "" : punish.Company.Value.ToString("0.00"));
                    if (punishSheet.GetRow(punishRow).GetCell(14) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(14);
                    }
                    // Individual and Backcharge follow the same rule as Company: two-decimal text
                    // with rounding, for example 12.347 becomes "12.35", and a blank cell for
                    // null.
                    punishSheet.GetRow(punishRow).GetCell(14).SetCellValue((!punish.Individual.HasValue) ? "" : punish.Individual.Value.ToString("0.00"));
                    if (punishSheet.GetRow(punishRow).GetCell(15) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(15);
                    }
                    punishSheet.GetRow(punishRow).GetCell(15).SetCellValue((!punish.Backcharge.HasValue) ? "" : punish.Backcharge.Value.ToString("0.00"));

                    if (punishSheet.GetRow(punishRow).GetCell(16) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(16);
                    }
                    // Columns 16 to 24 carry the degree, the responsible people and departments,
                    // the inspector and the SES number, each copied directly from the view.
                    // Contract_Admin through User_Representative, columns 17 to 20, match
                    // breach-sheet columns 11 to 14.
                    punishSheet.GetRow(punishRow).GetCell(16).SetCellValue(punish.ViolationDegree);
                    if (punishSheet.GetRow(punishRow).GetCell(17) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(17);
                    }
                    punishSheet.GetRow(punishRow).GetCell(17).SetCellValue(punish.Contract_Admin);
                    if (punishSheet.GetRow(punishRow).GetCell(18) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(18);
                    }
                    punishSheet.GetRow(punishRow).GetCell(18).SetCellValue(punish.Main_Coordinator);
                    if (punishSheet.GetRow(punishRow).GetCell(19) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(19);
                    }
                    punishSheet.GetRow(punishRow).GetCell(19).SetCellValue(punish.MCDept);
                    if (punishSheet.GetRow(punishRow).GetCell(20) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(20);
                    }
                    punishSheet.GetRow(punishRow).GetCell(20).SetCellValue(punish.User_Representative);
                    if (punishSheet.GetRow(punishRow).GetCell(21) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(21);
                    }
                    punishSheet.GetRow(punishRow).GetCell(21).SetCellValue(punish.BYCRU);
                    if (punishSheet.GetRow(punishRow).GetCell(22) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(22);
                    }
                    punishSheet.GetRow(punishRow).GetCell(22).SetCellValue(punish.Violation_Inspector_Name);
                    if (punishSheet.GetRow(punishRow).GetCell(23) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(23);
                    }
                    punishSheet.GetRow(punishRow).GetCell(23).SetCellValue(punish.InspectionDep);
                    if (punishSheet.GetRow(punishRow).GetCell(24) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(24);
                    }
                    punishSheet.GetRow(punishRow).GetCell(24).SetCellValue(punish.SES_No);
                    if (punishSheet.GetRow(punishRow).GetCell(25) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(25);
                    }
                    // CompletionDate and CreateDate keep only the date part. Any time of day they
                    // carry is dropped by the format, unlike the penalty time, which gets its own
                    // column 1.
                    punishSheet.GetRow(punishRow).GetCell(25).SetCellValue((!punish.CompletionDate.HasValue) ? "" : punish.CompletionDate.Value.ToString("yyyy/MM/dd"));
                    if (punishSheet.GetRow(punishRow).GetCell(26) == null)
                    {
                        punishSheet.GetRow(punishRow).CreateCell(26);
                    }
                    punishSheet.GetRow(punishRow).GetCell(26).SetCellValue((!punish.CreateDate.HasValue) ? "" : punish.CreateDate.Value.ToString("yyyy/MM/dd"));
                    // Progress uses a 90 scale for the check and a 100 scale for the update, both
                    // with integer division. With 200 rows in all, row 50 gives 90*50/200 = 22,
                    // which beats a percent of 0, so percent becomes 100*50/200 = 25. The new
                    // value is never below the checked one, so percent only rises.
                    if ((90 * punishRow / totalRows) > percent)
                    {
                        // Starting from a percent of 0 with 3 rows in all, the steps are 30 > 0
                        // giving 33, 60 > 33 giving 66, and 90 > 66 giving 100. The products use
                        // int arithmetic, so they stay exact only while 100 times the row total
                        // fits in an int, below about 21 million rows.
                        percent = 100 * punishRow / totalRows;
                    }
                    // The increment comes after the progress update, so that update sees the count
                    // of rows finished, this one included.
                    punishRow++;
                }
            }
            // Contract breaches sheet, header in row 0 and data from row 1.
            NPOI.XSSF.UserModel.XSSFSheet cmSheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("违规及处理办法C4");
            // The get-or-create pattern is the same as on the penalty sheet, and an empty list
            // again leaves the template sheet as it is. Columns 0 to 16 are all written for every
            // row.
            if (cmCount > 0)
            {
                int cmRow = 1;
                foreach (Model.View_FC_ContractManagement cm in cmList)
                {
                    if (cmSheet.GetRow(cmRow) == null)
                    {
                        cmSheet.CreateRow(cmRow);
                    }
                    if (cmSheet.GetRow(cmRow).GetCell(0) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(0);
                    }
                    // OccurDate is date-only text in column 0. A null date writes an empty string,
                    // which still replaces any text the template had in that cell.
                    cmSheet.GetRow(cmRow).GetCell(0).SetCellValue((!cm.OccurDate.HasValue) ? "" : cm.OccurDate.Value.ToString("yyyy/MM/dd"));
                    if (cmSheet.GetRow(cmRow).GetCell(1) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(1);
                    }
                    // FO_NO is column 1 here, directly after the date. The discipline forms follow
                    // in columns 2 to 4 and the contractor names and short name in 5 to 8.
                    cmSheet.GetRow(cmRow).GetCell(1).SetCellValue(cm.FO_NO);
                    if (cmSheet.GetRow(cmRow).GetCell(2) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(2);
                    }
                    cmSheet.GetRow(cmRow).GetCell(2).SetCellValue(cm.Discipline);
                    if (cmSheet.GetRow(cmRow).GetCell(3) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(3);
                    }
                    cmSheet.GetRow(cmRow).GetCell(3).SetCellValue(cm.DisciplineCN);
                    if (cmSheet.GetRow(cmRow).GetCell(4) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(4);
                    }
                    cmSheet.GetRow(cmRow).GetCell(4).SetCellValue(cm.DisciplineEn);
                    if (cmSheet.GetRow(cmRow).GetCell(5) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(5);
                    }
                    cmSheet.GetRow(cmRow).GetCell(5).SetCellValue(cm.Contractor);
                    if (cmSheet.GetRow(cmRow).GetCell(6) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(6);
                    }
                    cmSheet.GetRow(cmRow).GetCell(6).SetCellValue(cm.ContractorCN);
                    if (cmSheet.GetRow(cmRow).GetCell(7) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(7);
                    }
                    cmSheet.GetRow(cmRow).GetCell(7).SetCellValue(cm.ContractorEn);
                    if (cmSheet.GetRow(cmRow).GetCell(8) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(8);
                    }
                    cmSheet.GetRow(cmRow).GetCell(8).SetCellValue(cm.ContractorShortName);
                    if (cmSheet.GetRow(cmRow).GetCell(9) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(9);
                    }
                    // Remark and FileType sit between the contractor names and the responsible
                    // people, in columns 9 and 10.
                    cmSheet.GetRow(cmRow).GetCell(9).SetCellValue(cm.Remark);
                    if (cmSheet.GetRow(cmRow).GetCell(10) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(10);
                    }
                    cmSheet.GetRow(cmRow).GetCell(10).SetCellValue(cm.FileType);
                    if (cmSheet.GetRow(cmRow).GetCell(11) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(11);
                    }
                    // Columns 11 to 14 hold the contract admin, main coordinator, its department
                    // and the user representative, the same four fields as penalty columns 17 to
                    // 20.
                    cmSheet.GetRow(cmRow).GetCell(11).SetCellValue(cm.Contract_Admin);
                    if (cmSheet.GetRow(cmRow).GetCell(12) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(12);
                    }
                    cmSheet.GetRow(cmRow).GetCell(12).SetCellValue(cm.Main_Coordinator);
                    if (cmSheet.GetRow(cmRow).GetCell(13) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(13);
                    }
                    cmSheet.GetRow(cmRow).GetCell(13).SetCellValue(cm.MCDept);
                    if (cmSheet.GetRow(cmRow).GetCell(14) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(14);
                    }
                    cmSheet.GetRow(cmRow).GetCell(14).SetCellValue(cm.User_Representative);
                    if (cmSheet.GetRow(cmRow).GetCell(15) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(15);
                    }
                    // RenvetraDept fills column 15, and the upload date in column 16 is the last
                    // column this sheet writes.
                    cmSheet.GetRow(cmRow).GetCell(15).SetCellValue(cm.RenvetraDept);
                    if (cmSheet.GetRow(cmRow).GetCell(16) == null)
                    {
                        cmSheet.GetRow(cmRow).CreateCell(16);
                    }
                    cmSheet.GetRow(cmRow).GetCell(16).SetCellValue((!cm.UploadDate.HasValue) ? "" : cm.UploadDate.Value.ToString("yyyy/MM/dd"));
                    // Rows of earlier sheets are added to the index so progress keeps rising
                    // across sheets. With 40 penalty rows, the 10th row here counts as row 50.
                    if ((90 * (cmRow + punishCount) / totalRows) > percent)
                    {
                        // Because the offset includes every penalty row, percent carries on from
                        // where the penalty sheet left it instead of restarting near 0. With no
                        // penalties, the offset part is just 0.
                        percent = 100 * (cmRow + punishCount) / totalRows;
                    }
                    cmRow++;
                }
            }
            // Current framework contractors sheet, header in row 0 and data from row 1.
            NPOI.XSSF.UserModel.XSSFSheet contractorSheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("框架承包商当前数量");
            // Like the two sheets before it, this sheet keeps the template's cell styles entirely.
            // The sheets that follow assign styles to the cells they write.
            if (conCount > 0)
            {
                int contractorRow = 1;
                foreach (Model.View_FC_Contractor contractor in conList)
                {
                    if (contractorSheet.GetRow(contractorRow) == null)
                    {
                        contractorSheet.CreateRow(contractorRow);
                    }
                    if (contractorSheet.GetRow(contractorRow).GetCell(0) == null)
                    {
                        contractorSheet.GetRow(contractorRow).CreateCell(0);
                    }
                    contractorSheet.GetRow(contractorRow).GetCell(0).SetCellValue(contractor.Discipline);
                    if (contractorSheet.GetRow(contractorRow).GetCell(1) == null)
                    {
                        contractorSheet.GetRow(contractorRow).CreateCell(1);
                    }
                    contractorSheet.GetRow(contractorRow).GetCell(1).SetCellValue(contractor.Contractor);
                    if (contractorSheet.GetRow(contractorRow).GetCell(2) == null)
                    {
                        contractorSheet.GetRow(contractorRow).CreateCell(2);
                    }
                    contractorSheet.GetRow(contractorRow).GetCell(2).SetCellValue(contractor.ContractorShortName);
                    if (contractorSheet.GetRow(contractorRow).GetCell(3) == null)
                    {
                        contractorSheet.GetRow(contractorRow).CreateCell(3);
                    }
                    // FO_NO is column 3 here, after the discipline and the two contractor name
                    // columns, and FC_Status is column 4.
                    contractorSheet.GetRow(contractorRow).GetCell(3).SetCellValue(contractor.FO_NO);
                    if (contractorSheet.GetRow(contractorRow).GetCell(4) == null)
                    {
                        contractorSheet.GetRow(contractorRow).CreateCell(4);
                    }
                    contractorSheet.GetRow(contractorRow).GetCell(4).SetCellValue(contractor.FC_Status);
                    if (contractorSheet.GetRow(contractorRow).GetCell(5) == null)
                    {
                        contractorSheet.GetRow(contractorRow).CreateCell(5);
                    }
                    // Validate_Date and Expire_Date are written as date-only text in the same
                    // yyyy/MM/dd form as the other sheets, blank when null.
                    contractorSheet.GetRow(contractorRow).GetCell(5).SetCellValue((!contractor.Validate_Date.HasValue) ? "" : contractor.Validate_Date.Value.ToString("yyyy/MM/dd"));
                    if (contractorSheet.GetRow(contractorRow).GetCell(6) == null)
                    {
                        contractorSheet.GetRow(contractorRow).CreateCell(6);
                    }
                    contractorSheet.GetRow(contractorRow).GetCell(6).SetCellValue((!contractor.Expire_Date.HasValue) ? "" : contractor.Expire_Date.Value.ToString("yyyy/MM/dd"));
                    // Progress offset covers all penalty and breach rows.
                    if ((90 * (contractorRow + punishCount + cmCount) / totalRows) > percent)
                    {
                        // This is the sheet left out of the recalculation flags at the end, so
                        // this method does not mark a formula on it for recalculation.
                        percent = 100 * (contractorRow + punishCount + cmCount) / totalRows;
                    }
                    contractorRow++;
                }
            }
            // Regular framework contractor performance. Unlike the sheets above, every cell here
            // gets an explicit style, replacing the template's formatting for that cell.
            NPOI.XSSF.UserModel.XSSFSheet overviewSheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("常规框架承包商绩效");
            // Every column from 0 to 24 is written for every row, and none is skipped on null, so
            // a row reused from the template is fully overwritten up to column 24.
            if (overviewCount > 0)
            {
                int overviewRow = 1;
                foreach (Model.FC_OverviewReport overview in OverviewReport)
                {
                    if (overviewSheet.GetRow(overviewRow) == null)
                    {
                        overviewSheet.CreateRow(overviewRow);
                    }
                    if (overviewSheet.GetRow(overviewRow).GetCell(0) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(0);
                    }
                    // ReportMonth, FO_NO, Work_Description and the contractor names are copied as
                    // given into columns 0 to 6, each with plainStyle.
                    overviewSheet.GetRow(overviewRow).GetCell(0).SetCellValue(overview.ReportMonth);
                    overviewSheet.GetRow(overviewRow).GetCell(0).CellStyle = plainStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(1) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(1);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(1).SetCellValue(overview.FO_NO);
                    overviewSheet.GetRow(overviewRow).GetCell(1).CellStyle = plainStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(2) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(2);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(2).SetCellValue(overview.Work_Description);
                    overviewSheet.GetRow(overviewRow).GetCell(2).CellStyle = plainStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(3) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(3);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(3).SetCellValue(overview.Contractor);
                    overviewSheet.GetRow(overviewRow).GetCell(3).CellStyle = plainStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(4) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(4);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(4).SetCellValue(overview.ContractorCN);
                    overviewSheet.GetRow(overviewRow).GetCell(4).CellStyle = plainStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(5) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(5);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(5).SetCellValue(overview.ContractorEN);
                    overviewSheet.GetRow(overviewRow).GetCell(5).CellStyle = plainStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(6) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(6);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(6).SetCellValue(overview.ContractorShortName);
                    overviewSheet.GetRow(overviewRow).GetCell(6).CellStyle = plainStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(7) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(7);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(7).SetCellValue(overview.Main_Coordinator);
                    // Main_Coordinator gets the one-decimal style, the only cell in the row to use
                    // it.
                    overviewSheet.GetRow(overviewRow).GetCell(7).CellStyle = oneDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(8) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(8);
                    }
                    // Total is the only numeric cell in the row. A null Total becomes 0 rather
                    // than blank, and the value passes through a string into a float, so it
                    // carries float precision.
                    overviewSheet.GetRow(overviewRow).GetCell(8).SetCellValue((!overview.Total.HasValue) ? 0f : float.Parse(overview.Total.ToString()));
                    // Total is the only cell in the row written as a number, and rightAlignedStyle
                    // lines it up on the right.
                    overviewSheet.GetRow(overviewRow).GetCell(8).CellStyle = rightAlignedStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(9) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(9);
                    }
                    // Participation_Rate is shown as stored with a percent sign appended and no
                    // scaling, e.g. 85.5 becomes "85.5%". Null becomes "0" without the sign.
                    overviewSheet.GetRow(overviewRow).GetCell(9).SetCellValue((!overview.Participation_Rate.HasValue) ? "0" : (overview.Participation_Rate.ToString() + "%"));
                    // The rate cell holds text such as "85.5%", so it is a string cell even though
                    // it carries the two-decimal style.
                    overviewSheet.GetRow(overviewRow).GetCell(9).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(10) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(10);
                    }
                    // Scores are written as text via ToString, keeping the digits the stored
                    // decimal has. Null scores stay blank.
                    overviewSheet.GetRow(overviewRow).GetCell(10).SetCellValue((!overview.TotalAvgScore1.HasValue) ? "" : overview.TotalAvgScore1.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(10).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(11) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(11);
                    }
                    // Columns 11 to 14 repeat the same null-to-blank text rule for TotalAvgScore2,
                    // TotalAvgScore3, CTSSAvgScore and CTSCAvgScore.
                    overviewSheet.GetRow(overviewRow).GetCell(11).SetCellValue((!overview.TotalAvgScore2.HasValue) ? "" : overview.TotalAvgScore2.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(11).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(12) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(12);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(12).SetCellValue((!overview.TotalAvgScore3.HasValue) ? "" : overview.TotalAvgScore3.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(12).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(13) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(13);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(13).SetCellValue((!overview.CTSSAvgScore.HasValue) ? "" : overview.CTSSAvgScore.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(13).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(14) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(14);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(14).SetCellValue((!overview.CTSCAvgScore.HasValue) ? "" : overview.CTSCAvgScore.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(14).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(15) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(15);
                    }
                    // Column 15 is the sum of TotalAvgScore3, CTSSAvgScore and CTSCAvgScore, with
                    // missing ones counted as 0, e.g. 3.5 + null + 1.25 = 4.75. Each term is
                    // non-null after ??, so the sum always has a value. A sum of exactly 0,
                    // including all three null, is left blank.
                    decimal? scoreSum = (overview.TotalAvgScore3 ?? 0m) + (overview.CTSSAvgScore ?? 0m) + (overview.CTSCAvgScore ?? 0m);
                    // Decimal addition keeps the largest scale among its terms, so 3.50 + 1 + null
                    // gives "4.50", not "4.5", and that text is what the cell shows. A negative
                    // sum is still written, since only exactly 0 is blanked.
                    overviewSheet.GetRow(overviewRow).GetCell(15).SetCellValue((scoreSum.HasValue && scoreSum.GetValueOrDefault() != 0m) ? scoreSum.ToString() : "");
                    overviewSheet.GetRow(overviewRow).GetCell(15).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(16) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(16);
                    }
                    // Columns 16 to 24 go back to one stored score per column: TotalAvgScore4, 5
                    // and 6, then TimelyAvgSocre, HonestyAvgScore, MainCoordinatorAvgScore,
                    // UserRepresentativeAvgScore, CTSTAvgScore and CTEDAvgScore.
                    overviewSheet.GetRow(overviewRow).GetCell(16).SetCellValue((!overview.TotalAvgScore4.HasValue) ? "" : overview.TotalAvgScore4.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(16).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(17) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(17);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(17).SetCellValue((!overview.TotalAvgScore5.HasValue) ? "" : overview.TotalAvgScore5.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(17).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(18) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(18);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(18).SetCellValue((!overview.TotalAvgScore6.HasValue) ? "" : overview.TotalAvgScore6.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(18).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(19) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(19);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(19).SetCellValue((!overview.TimelyAvgSocre.HasValue) ? "" : overview.TimelyAvgSocre.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(19).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(20) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(20);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(20).SetCellValue((!overview.HonestyAvgScore.HasValue) ? "" : overview.HonestyAvgScore.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(20).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(21) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(21);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(21).SetCellValue((!overview.MainCoordinatorAvgScore.HasValue) ? "" : overview.MainCoordinatorAvgScore.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(21).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(22) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(22);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(22).SetCellValue((!overview.UserRepresentativeAvgScore.HasValue) ? "" : overview.UserRepresentativeAvgScore.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(22).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(23) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(23);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(23).SetCellValue((!overview.CTSTAvgScore.HasValue) ? "" : overview.CTSTAvgScore.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(23).CellStyle = twoDecimalStyle;
                    if (overviewSheet.GetRow(overviewRow).GetCell(24) == null)
                    {
                        overviewSheet.GetRow(overviewRow).CreateCell(24);
                    }
                    overviewSheet.GetRow(overviewRow).GetCell(24).SetCellValue((!overview.CTEDAvgScore.HasValue) ? "" : overview.CTEDAvgScore.ToString());
                    overviewSheet.GetRow(overviewRow).GetCell(24).CellStyle = twoDecimalStyle;
                    // Progress offset covers all penalty, breach and contractor rows.
                    if ((90 * (overviewRow + punishCount + cmCount + conCount) / totalRows) > percent)
                    {
                        // The offset now covers the three earlier sheets, so percent keeps rising
                        // from where the contractor sheet stopped.
                        percent = 100 * (overviewRow + punishCount + cmCount + conCount) / totalRows;
                    }
                    overviewRow++;
                }
            }
            // Safety-supervision contractor performance. It has the same columns as the regular
            // sheet through column 15. From column 16 on TotalAvgScore4 is left out, so every
            // later score sits one column to the left of its place on the regular sheet.
            NPOI.XSSF.UserModel.XSSFSheet safeOverviewSheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("安全监护框架承包商绩效");
            // Null handling, styles and text formats match the regular performance sheet column
            // for column. Only the score layout from column 16 on differs.
            if (safeOverviewCount > 0)
            {
                int safeOverviewRow = 1;
                foreach (Model.FC_OverviewReport safeOverview in safeOverviewReport)
                {
                    if (safeOverviewSheet.GetRow(safeOverviewRow) == null)
                    {
                        safeOverviewSheet.CreateRow(safeOverviewRow);
                    }
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(0) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(0);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(0).SetCellValue(safeOverview.ReportMonth);
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(0).CellStyle = plainStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(1) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(1);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(1).SetCellValue(safeOverview.FO_NO);
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(1).CellStyle = plainStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(2) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(2);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(2).SetCellValue(safeOverview.Work_Description);
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(2).CellStyle = plainStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(3) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(3);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(3).SetCellValue(safeOverview.Contractor);
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(3).CellStyle = plainStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(4) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(4);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(4).SetCellValue(safeOverview.ContractorCN);
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(4).CellStyle = plainStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(5) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(5);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(5).SetCellValue(safeOverview.ContractorEN);
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(5).CellStyle = plainStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(6) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(6);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(6).SetCellValue(safeOverview.ContractorShortName);
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(6).CellStyle = plainStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(7) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(7);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(7).SetCellValue(safeOverview.Main_Coordinator);
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(7).CellStyle = oneDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(8) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(8);
                    }
                    // Total again goes through ToString and float.Parse and becomes 0 when null,
                    // so both performance sheets show the same value for the same record.
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(8).SetCellValue((!safeOverview.Total.HasValue) ? 0f : float.Parse(safeOverview.Total.ToString()));
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(8).CellStyle = rightAlignedStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(9) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(9);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(9).SetCellValue((!safeOverview.Participation_Rate.HasValue) ? "0" : (safeOverview.Participation_Rate.ToString() + "%"));
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(9).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(10) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(10);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(10).SetCellValue((!safeOverview.TotalAvgScore1.HasValue) ? "" : safeOverview.TotalAvgScore1.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(10).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(11) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(11);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(11).SetCellValue((!safeOverview.TotalAvgScore2.HasValue) ? "" : safeOverview.TotalAvgScore2.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(11).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(12) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(12);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(12).SetCellValue((!safeOverview.TotalAvgScore3.HasValue) ? "" : safeOverview.TotalAvgScore3.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(12).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(13) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(13);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(13).SetCellValue((!safeOverview.CTSSAvgScore.HasValue) ? "" : safeOverview.CTSSAvgScore.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(13).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(14) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(14);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(14).SetCellValue((!safeOverview.CTSCAvgScore.HasValue) ? "" : safeOverview.CTSCAvgScore.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(14).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(15) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(15);
                    }
                    // This is the same three-term sum as on the regular sheet, blanked only when
                    // it is exactly 0. The variable is scoped to this loop body, so its name does
                    // not clash with the one above.
                    decimal? scoreSum = (safeOverview.TotalAvgScore3 ?? 0m) + (safeOverview.CTSSAvgScore ?? 0m) + (safeOverview.CTSCAvgScore ?? 0m);
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(15).SetCellValue((scoreSum.HasValue && scoreSum.GetValueOrDefault() != 0m) ? scoreSum.ToString() : "");
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(15).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(16) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(16);
                    }
                    // TotalAvgScore5 takes column 16 here, where the regular sheet has
                    // TotalAvgScore4, and CTEDAvgScore ends up in column 23 instead of 24. This
                    // loop writes nothing to column 24, so whatever the template holds there
                    // stays.
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(16).SetCellValue((!safeOverview.TotalAvgScore5.HasValue) ? "" : safeOverview.TotalAvgScore5.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(16).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(17) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(17);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(17).SetCellValue((!safeOverview.TotalAvgScore6.HasValue) ? "" : safeOverview.TotalAvgScore6.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(17).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(18) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(18);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(18).SetCellValue((!safeOverview.TimelyAvgSocre.HasValue) ? "" : safeOverview.TimelyAvgSocre.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(18).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(19) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(19);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(19).SetCellValue((!safeOverview.HonestyAvgScore.HasValue) ? "" : safeOverview.HonestyAvgScore.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(19).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(20) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(20);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(20).SetCellValue((!safeOverview.MainCoordinatorAvgScore.HasValue) ? "" : safeOverview.MainCoordinatorAvgScore.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(20).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(21) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(21);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(21).SetCellValue((!safeOverview.UserRepresentativeAvgScore.HasValue) ? "" : safeOverview.UserRepresentativeAvgScore.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(21).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(22) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(22);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(22).SetCellValue((!safeOverview.CTSTAvgScore.HasValue) ? "" : safeOverview.CTSTAvgScore.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(22).CellStyle = twoDecimalStyle;
                    if (safeOverviewSheet.GetRow(safeOverviewRow).GetCell(23) == null)
                    {
                        safeOverviewSheet.GetRow(safeOverviewRow).CreateCell(23);
                    }
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(23).SetCellValue((!safeOverview.CTEDAvgScore.HasValue) ? "" : safeOverview.CTEDAvgScore.ToString());
                    safeOverviewSheet.GetRow(safeOverviewRow).GetCell(23).CellStyle = twoDecimalStyle;
                    // Progress offset adds the regular performance rows.
                    if ((90 * (safeOverviewRow + punishCount + cmCount + conCount + overviewCount) / totalRows) > percent)
                    {
                        percent = 100 * (safeOverviewRow + punishCount + cmCount + conCount + overviewCount) / totalRows;
                    }
                    safeOverviewRow++;
                }
            }
            // Staff who have not evaluated, one row per person, header in row 0.
            NPOI.XSSF.UserModel.XSSFSheet noEvaluatedSheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("未评人员");
            // noEvaluatedUser.Count is the same value as noEvaluatedCount, taken at the top.
            if (noEvaluatedUser.Count > 0)
            {
                int noEvaluatedRow = 1;
                foreach (Model.FC_NoEvaluatedUser user in noEvaluatedUser)
                {
                    if (noEvaluatedSheet.GetRow(noEvaluatedRow) == null)
                    {
                        noEvaluatedSheet.CreateRow(noEvaluatedRow);
                    }
                    if (noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(0) == null)
                    {
                        noEvaluatedSheet.GetRow(noEvaluatedRow).CreateCell(0);
                    }
                    // The first six columns, from report month to role name, are written for every
                    // person, each with plainStyle.
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(0).SetCellValue(user.ReportMonth);
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(0).CellStyle = plainStyle;
                    if (noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(1) == null)
                    {
                        noEvaluatedSheet.GetRow(noEvaluatedRow).CreateCell(1);
                    }
                    // A null IsSafe shows as 安全 here, while the participation sheet shows a null
                    // IsSafe as 常规.
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(1).SetCellValue((user.IsSafe == false) ? "常规" : "安全");
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(1).CellStyle = plainStyle;
                    if (noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(2) == null)
                    {
                        noEvaluatedSheet.GetRow(noEvaluatedRow).CreateCell(2);
                    }
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(2).SetCellValue(user.UserName);
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(2).CellStyle = plainStyle;
                    if (noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(3) == null)
                    {
                        noEvaluatedSheet.GetRow(noEvaluatedRow).CreateCell(3);
                    }
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(3).SetCellValue(user.Account);
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(3).CellStyle = plainStyle;
                    if (noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(4) == null)
                    {
                        noEvaluatedSheet.GetRow(noEvaluatedRow).CreateCell(4);
                    }
                    // IsEvaluate is written as given in column 4, with no translation like the one
                    // applied to IsSafe in column 1.
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(4).SetCellValue(user.IsEvaluate);
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(4).CellStyle = plainStyle;
                    if (noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(5) == null)
                    {
                        noEvaluatedSheet.GetRow(noEvaluatedRow).CreateCell(5);
                    }
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(5).SetCellValue(user.RoleName);
                    noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(5).CellStyle = plainStyle;
                    // Column 6 holds the part of DepartName before the first '/', or the whole
                    // name when there is no '/' or it starts with '/'. Column 7 gets the full name
                    // only when it contains '/'. For example, "A/B" gives "A" and "A/B", while "A"
                    // gives "A" and leaves column 7 untouched.
                    if (user.DepartName != null && !string.IsNullOrEmpty(user.DepartName))
                    {
                        // Column 6 is created and styled only when DepartName has text. For a null
                        // or empty name, the cell keeps whatever the template row had.
                        if (noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(6) == null)
                        {
                            noEvaluatedSheet.GetRow(noEvaluatedRow).CreateCell(6);
                        }
                        int slashIndex = user.DepartName.IndexOf('/');
                        if (slashIndex > 0)
                        {
                            noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(6).SetCellValue(user.DepartName.Substring(0, slashIndex));
                        }
                        else
                        {
                            noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(6).SetCellValue(user.DepartName);
                        }
                        noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(6).CellStyle = plainStyle;
                    }
                    if (user.DepartName != null && !string.IsNullOrEmpty(user.DepartName) && user.DepartName.Contains("/"))
                    {
                        if (noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(7) == null)
                        {
                            noEvaluatedSheet.GetRow(noEvaluatedRow).CreateCell(7);
                        }
                        noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(7).SetCellValue(user.DepartName);
                        noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(7).CellStyle = plainStyle;
                    }
                    // The overflow text is declared inside the loop, so each person starts with an
                    // empty one and no numbers carry over from one row to the next.
                    string overflowFoNos = string.Empty;
                    // The list is split on the full-width comma '，', not ','. Split always returns
                    // at least one element, so this block runs for every row, and an empty string
                    // yields a single empty number in column 8. A null NotEvaluatedFoNo throws
                    // here.
                    if (user.NotEvaluatedFoNo.Split('，').Length != 0)
                    {
                        // foNoIndex counts every number split out, including those past the limit,
                        // so it also decides which numbers go to the overflow.
                        int foNoIndex = 0;
                        // Splitting a second time gives the same parts as the test above. For
                        // example, a list of 3 numbers fills columns 8, 9 and 10 and leaves the
                        // overflow empty.
                        foreach (string foNo in user.NotEvaluatedFoNo.Split('，'))
                        {
                            // The first 250 numbers go one per column from column 8 on. Each used
                            // column also gets the header 未评价合同号N in row 0, styled like header
                            // cell 8, so the header row widens to the longest list seen so far.
                            // Row 0 must exist in the template; cell 8 is created on the first
                            // pass if missing.
                            if (foNoIndex < 250)
                            {
                                if (noEvaluatedSheet.GetRow(0).GetCell(8 + foNoIndex) == null)
                                {
                                    noEvaluatedSheet.GetRow(0).CreateCell(8 + foNoIndex);
                                }
                                // Header labels are 1-based while the index is 0-based, so column
                                // 8 is titled 未评价合同号1 and column 10 未评价合同号3. Later rows rewrite
                                // the same header text, which leaves it unchanged.
                                noEvaluatedSheet.GetRow(0).GetCell(8 + foNoIndex).SetCellValue("未评价合同号" + (foNoIndex + 1));
                                // For index 0 the source and target are the same cell, so the
                                // template's header style at column 8 is the one every added
                                // header cell copies.
                                noEvaluatedSheet.GetRow(0).GetCell(8 + foNoIndex).CellStyle = noEvaluatedSheet.GetRow(0).GetCell(8).CellStyle;
                                if (noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(8 + foNoIndex) == null)
                                {
                                    noEvaluatedSheet.GetRow(noEvaluatedRow).CreateCell(8 + foNoIndex);
                                }
                                // Each number is written exactly as split, with no trimming, so a
                                // space after a full-width comma stays part of the next number. An
                                // empty part writes an empty cell: "A，，B" fills columns 8, 9 and
                                // 10 with "A", "" and "B".
                                noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(8 + foNoIndex).SetCellValue(foNo);
                                noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(8 + foNoIndex).CellStyle = plainStyle;
                            }
                            else
                            {
                                // Numbers past the 250th are joined again with full-width commas
                                // into one string.
                                overflowFoNos += ((!string.IsNullOrEmpty(overflowFoNos)) ? ("，" + foNo) : foNo);
                            }
                            foNoIndex++;
                        }
                        // The joined overflow goes into the cell at index 255 of the row; it is
                        // written only when there was overflow.
                        if (!string.IsNullOrEmpty(overflowFoNos))
                        {
                            if (noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(255) == null)
                            {
                                noEvaluatedSheet.GetRow(noEvaluatedRow).CreateCell(255);
                            }
                            noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(255).SetCellValue(overflowFoNos);
                            noEvaluatedSheet.GetRow(noEvaluatedRow).GetCell(255).CellStyle = plainStyle;
                        }
                    }

                    // Progress offset adds the regular and safety performance rows.
                    if ((90 * (noEvaluatedRow + punishCount + cmCount + conCount + overviewCount + safeOverviewCount) / totalRows) > percent)
                    {
                        // The offset now adds both performance sheets. A person counts as one row
                        // however many contract numbers their row spreads across.
                        percent = 100 * (noEvaluatedRow + punishCount + cmCount + conCount + overviewCount + safeOverviewCount) / totalRows;
                    }
                    noEvaluatedRow++;
                }
            }
            // Participation rate sheet, header in row 0 and data from row 1.
            NPOI.XSSF.UserModel.XSSFSheet participationRateSheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("参与率");
            // Six columns are written per row, each restyled. Column 3 holds text even though it
            // has the two-decimal style.
            if (participationRateCount > 0)
            {
                int participationRateRow = 1;
                foreach (Model.FC_BigDepartEvaRate rate in participationRateReport)
                {
                    if (participationRateSheet.GetRow(participationRateRow) == null)
                    {
                        participationRateSheet.CreateRow(participationRateRow);
                    }
                    if (participationRateSheet.GetRow(participationRateRow).GetCell(0) == null)
                    {
                        participationRateSheet.GetRow(participationRateRow).CreateCell(0);
                    }
                    // ReportMonth, Depart and Team are copied as given into columns 0 to 2.
                    participationRateSheet.GetRow(participationRateRow).GetCell(0).SetCellValue(rate.ReportMonth);
                    participationRateSheet.GetRow(participationRateRow).GetCell(0).CellStyle = plainStyle;
                    if (participationRateSheet.GetRow(participationRateRow).GetCell(1) == null)
                    {
                        participationRateSheet.GetRow(participationRateRow).CreateCell(1);
                    }
                    participationRateSheet.GetRow(participationRateRow).GetCell(1).SetCellValue(rate.Depart);
                    participationRateSheet.GetRow(participationRateRow).GetCell(1).CellStyle = plainStyle;
                    if (participationRateSheet.GetRow(participationRateRow).GetCell(2) == null)
                    {
                        participationRateSheet.GetRow(participationRateRow).CreateCell(2);
                    }
                    participationRateSheet.GetRow(participationRateRow).GetCell(2).SetCellValue(rate.Team);
                    participationRateSheet.GetRow(participationRateRow).GetCell(2).CellStyle = plainStyle;
                    if (participationRateSheet.GetRow(participationRateRow).GetCell(3) == null)
                    {
                        participationRateSheet.GetRow(participationRateRow).CreateCell(3);
                    }
                    // Participation_Rate is a fraction scaled by percentScale, e.g. 0.875 shows as 87.5
                    // followed by %, with decimal places following the stored value. Null becomes
                    // "0" with no sign.
                    participationRateSheet.GetRow(participationRateRow).GetCell(3).SetCellValue((!rate.Participation_Rate.HasValue) ? "0" : (rate.Participation_Rate * percentScale + "%"));
                    participationRateSheet.GetRow(participationRateRow).GetCell(3).CellStyle = twoDecimalStyle;
                    if (participationRateSheet.GetRow(participationRateRow).GetCell(4) == null)
                    {
                        participationRateSheet.GetRow(participationRateRow).CreateCell(4);
                    }
                    // Participation_Rate_Type is written as given in column 4, next to the rate.
                    participationRateSheet.GetRow(participationRateRow).GetCell(4).SetCellValue(rate.Participation_Rate_Type);
                    participationRateSheet.GetRow(participationRateRow).GetCell(4).CellStyle = plainStyle;
                    if (participationRateSheet.GetRow(participationRateRow).GetCell(5) == null)
                    {
                        participationRateSheet.GetRow(participationRateRow).CreateCell(5);
                    }
                    // Null handling here is the reverse of the not-evaluated sheet: a null IsSafe
                    // shows as 常规.
                    participationRateSheet.GetRow(participationRateRow).GetCell(5).SetCellValue((rate.IsSafe == true) ? "安全" : "常规");
                    participationRateSheet.GetRow(participationRateRow).GetCell(5).CellStyle = plainStyle;
                    // Progress offset adds the not-evaluated rows.
                    if ((90 * (participationRateRow + punishCount + cmCount + conCount + overviewCount + safeOverviewCount + noEvaluatedCount) / totalRows) > percent)
                    {
                        percent = 100 * (participationRateRow + punishCount + cmCount + conCount + overviewCount + safeOverviewCount + noEvaluatedCount) / totalRows;
                    }
                    participationRateRow++;
                }
            }
            // Contract settlement amounts sheet, header in row 0 and data from row 1.
            NPOI.XSSF.UserModel.XSSFSheet sesReportSheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("合同结算金额");
            // Five columns are written per row. The two amounts and the month are text cells, not
            // numbers.
            if (sesReportCount > 0)
            {
                int sesReportRow = 1;
                foreach (Model.FC_SESReport ses in sesReportList)
                {
                    if (sesReportSheet.GetRow(sesReportRow) == null)
                    {
                        sesReportSheet.CreateRow(sesReportRow);
                    }
                    if (sesReportSheet.GetRow(sesReportRow).GetCell(0) == null)
                    {
                        sesReportSheet.GetRow(sesReportRow).CreateCell(0);
                    }
                    // FO and SES_No are copied as given. SES_No also appears in column 24 of the
                    // penalty sheet.
                    sesReportSheet.GetRow(sesReportRow).GetCell(0).SetCellValue(ses.FO);
                    sesReportSheet.GetRow(sesReportRow).GetCell(0).CellStyle = plainStyle;
                    if (sesReportSheet.GetRow(sesReportRow).GetCell(1) == null)
                    {
                        sesReportSheet.GetRow(sesReportRow).CreateCell(1);
                    }
                    sesReportSheet.GetRow(sesReportRow).GetCell(1).SetCellValue(ses.SES_No);
                    sesReportSheet.GetRow(sesReportRow).GetCell(1).CellStyle = plainStyle;
                    if (sesReportSheet.GetRow(sesReportRow).GetCell(2) == null)
                    {
                        sesReportSheet.GetRow(sesReportRow).CreateCell(2);
                    }
                    // "#.0" drops a leading zero and keeps one decimal: 0.5 is written as ".5" and
                    // 1234.56 as "1234.6". Null stays blank.
                    sesReportSheet.GetRow(sesReportRow).GetCell(2).SetCellValue((!ses.SSR_budget.HasValue) ? "" : ses.SSR_budget.Value.ToString("#.0"));
                    // The amounts use plainStyle rather than a number style, so only the text
                    // produced above decides how they look.
                    sesReportSheet.GetRow(sesReportRow).GetCell(2).CellStyle = plainStyle;
                    if (sesReportSheet.GetRow(sesReportRow).GetCell(3) == null)
                    {
                        sesReportSheet.GetRow(sesReportRow).CreateCell(3);
                    }
                    // The actual cost uses the same "#.0" text form as the budget, so a zero
                    // amount is written as ".0".
                    sesReportSheet.GetRow(sesReportRow).GetCell(3).SetCellValue((!ses.SSR_Actual_cost.HasValue) ? "" : ses.SSR_Actual_cost.Value.ToString("#.0"));
                    sesReportSheet.GetRow(sesReportRow).GetCell(3).CellStyle = plainStyle;
                    if (sesReportSheet.GetRow(sesReportRow).GetCell(4) == null)
                    {
                        sesReportSheet.GetRow(sesReportRow).CreateCell(4);
                    }
                    // Only the year and month of the confirmation date are kept, as yyyy-MM.
                    sesReportSheet.GetRow(sesReportRow).GetCell(4).SetCellValue(ses.SES_Confirmed_on.HasValue ? string.Format("{0:yyyy-MM}", ses.SES_Confirmed_on) : "");
                    sesReportSheet.GetRow(sesReportRow).GetCell(4).CellStyle = plainStyle;
                    // Participation rows are counted before settlement rows, following the sheet
                    // order rather than the order of the counts above.
                    if ((90 * (sesReportRow + punishCount + cmCount + conCount + overviewCount + safeOverviewCount + noEvaluatedCount + participationRateCount) / totalRows) > percent)
                    {
                        percent = 100 * (sesReportRow + punishCount + cmCount + conCount + overviewCount + safeOverviewCount + noEvaluatedCount + participationRateCount) / totalRows;
                    }
                    sesReportRow++;
                }
            }
            // NPOI does not evaluate template formulas when writing. These flags make Excel
            // recalculate them on open, so formulas over the filled rows show current values.
            punishSheet.ForceFormulaRecalculation = true;
            cmSheet.ForceFormulaRecalculation = true;
            // The flags are set on the sheet objects fetched above, so these lines run even when
            // the matching list was empty and its loop never touched the sheet.
            overviewSheet.ForceFormulaRecalculation = true;
            safeOverviewSheet.ForceFormulaRecalculation = true;
            noEvaluatedSheet.ForceFormulaRecalculation = true;
            participationRateSheet.ForceFormulaRecalculation = true;
            sesReportSheet.ForceFormulaRecalculation = true;
            // FileMode.Create overwrites any file of the same name.
            FileStream fileStream = new FileStream(exportPath, FileMode.Create);
            // The whole in-memory workbook, template content plus filled rows, is serialized to
            // the new file in this one call.
            workbook.Write(fileStream, false);
            // Close comes after Write, and the workbook is not used again in this method once it
            // is closed.
            workbook.Close();
            // Set to 100 only after the file is written, since the loop updates stop short of it
            // whenever the last update rounds down.
            percent = 100.0;
            // Strips the physical site root, leaving a path relative to it with backslashes, e.g.
            // File\Excel\<stamp>_<guid>\承包商现场绩效评估报告<stamp>.xlsx.
            url = exportPath.Replace(Server.MapPath("~/"), "");
        }
    }
}
