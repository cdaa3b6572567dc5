/*
 * Fills an English Excel performance report from a workbook template and saves the filled copy
 * under a new per-export folder. The one method takes eight lists and writes each into its own
 * named worksheet, starting below the header row. It reuses template rows and cells where they
 * exist and creates them where they do not. While writing, it raises the shared percent value
 * using a running row offset across all lists. At the end it sets percent to 100 and stores the
 * saved file's site-relative path in url. The sheet sections run in a fixed order, and each
 * section's progress offset is the sum of the counts of the sections before it, so reordering
 * sections means reordering those sums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using BLL;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Newtonsoft.Json;
using NPOI.HSSF.Util;
using Model;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.Evaluation
{
    public partial class PerformanceReport : PageBase
    {
        #region 英文报表

        /// <summary>
        /// 英文报表
        /// </summary>
        /// <param name="punishList"></param>
        /// <param name="cmList"></param>
        /// <param name="conList"></param>
        /// <param name="OverviewReport"></param>
        /// <param name="safeOverviewReport"></param>
        /// <param name="noEvaluatedUser"></param>
        private void ExportEN(List<Model.View_EMC_Punishment> punishList,
                                        List<Model.View_FC_ContractManagement> cmList,
                                        List<Model.View_FC_Contractor> conList,
                                        List<Model.FC_OverviewReport> OverviewReport,
                                        List<Model.FC_OverviewReport> safeOverviewReport,
                                        List<Model.FC_NoEvaluatedUser> noEvaluatedUser,
                                        List<Model.FC_BigDepartEvaRate> participationRateReport,
                                        List<Model.FC_SESReport> sesReportList)
        {
            // Scale used only by the participation-rate sheet. Each stored rate is multiplied by
            // this before a percent sign is appended, so a stored fraction such as 0.85 is written
            // as 85 followed by %. The two overview sheets append the sign to the stored value
            // without scaling.
            int participationRateRate = 100;    //参与比例的转换成百分比

            // These counts serve two purposes. They guard each sheet's loop, and they form the
            // progress offsets, where every later sheet adds the counts of all sheets written
            // before it.
            int punishCount = punishList.Count();  //违规处罚表记录
            int cmCount = cmList.Count(); //违规处理表记录
            int conCount = conList.Count();  //分包商数量记录
            int overviewReportCount = OverviewReport.Count;   //OverviewReport非安全分包商Overview记录
            int overviewReportCount1 = safeOverviewReport.Count;  //安全分包商Performance Outline
            int participationRateCount = participationRateReport.Count;  //参与比例
            int sesReportCount = sesReportList.Count();  //SES：审核和结算进度统计

            // cnt is the divisor for every progress update. It is zero only when every list is
            // empty, and then no loop body runs, so the divisions inside the loops never divide by
            // zero.
            int cnt = punishCount + cmCount + conCount + overviewReportCount + overviewReportCount1 + noEvaluatedUser.Count + participationRateCount + sesReportCount;//总计(安全用户、常规用户、无评分记录)          
            // The template holds the pre-built sheets, header rows and formulas. It is only read,
            // and the filled copy is written to another path, so the template is the same for
            // every export.
            string strFile = Server.MapPath("~/") + "File\\Excel\\" + "Performance Report_EN.xlsx";//模板
            // Starts from the same Excel folder; a unique subfolder is appended on the next line.
            string savePath = Server.MapPath("~/") + "File\\Excel\\";//保存路径
            string filePath;
            // Each export gets its own folder, named from a 24-hour timestamp plus a GUID without
            // hyphens. Two exports started in the same second therefore still land in different
            // folders.
            savePath = savePath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            // The file name carries a second timestamp whose hour field is in 12-hour form with no
            // AM/PM marker. Uniqueness comes from the folder above, not from this name.
            filePath = savePath + "Performance Report_EN" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx";
            // Loads the template into an in-memory workbook through a read-only stream. Every edit
            // below applies to this copy, and nothing reaches disk until Write at the end.
            XSSFWorkbook wk = new XSSFWorkbook(new FileStream(strFile, FileMode.Open, FileAccess.Read));

            // Shared Arial 11-point regular font, attached to each style this method creates.
            // Wherever one of these styles is assigned to a cell, it replaces the template cell's
            // own style, font included.
            NPOI.SS.UserModel.IFont font2 = wk.CreateFont();
            font2.FontHeightInPoints = 11;
            font2.IsBold = false;
            font2.FontName = "Arial";
            // Solid-fill style built from the RGB bytes below, using the shared font.
            XSSFCellStyle style = (XSSFCellStyle)wk.CreateCellStyle();
            style.FillPattern = FillPattern.SolidForeground;
            XSSFColor color = new XSSFColor();
            byte[] rgb = new byte[] { 255, 192, 203 };
            color.SetRgb(rgb);
            style.SetFillForegroundColor(color);
            style.SetFont(font2);

            //数字型
            IDataFormat format = wk.CreateDataFormat();
            // Number formats with two, one and zero decimals. Excel applies a number format only
            // to numeric cell values. Cells below that receive strings keep their text exactly as
            // written, whatever format their style carries.
            ICellStyle doubleStyle = wk.CreateCellStyle();
            doubleStyle.DataFormat = format.GetFormat("0.00");
            ICellStyle doubleStyle1 = wk.CreateCellStyle();
            doubleStyle1.DataFormat = format.GetFormat("0.0");
            ICellStyle doubleStyle2 = wk.CreateCellStyle();
            doubleStyle2.DataFormat = format.GetFormat("0");
            // eDate carries only the shared font and no number format. It acts as the plain style
            // for most text columns below.
            ICellStyle eDate = wk.CreateCellStyle();
            // βStyle right-aligns and centres vertically. It is used for the numeric total column
            // on both overview sheets.
            ICellStyle βStyle = wk.CreateCellStyle();
            βStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            βStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;

            // rightStyle centres its content both horizontally and vertically.
            ICellStyle rightStyle = wk.CreateCellStyle();
            rightStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            rightStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            rightStyle.SetFont(font2);

            // Fonts are attached after the alignments; this order has no effect, as long as it
            // happens before the workbook is written.
            βStyle.SetFont(font2);
            eDate.SetFont(font2);
            doubleStyle.SetFont(font2);
            doubleStyle1.SetFont(font2);
            doubleStyle2.SetFont(font2);
            // Sheets are looked up by exact name, full-width brackets included. GetSheet gives
            // null for a name the template lacks. The first use of that sheet, either in its loop
            // or at the recalculation flags near the end, would then throw, so these strings must
            // match the template's sheet names.
            XSSFSheet sheet1; //违规处罚
            sheet1 = (XSSFSheet)wk.GetSheet("Violation Penalty（C2）");

            //处理违规处罚
            if (punishCount > 0)
            {
                // Row 0 holds the template header, so data starts at row 1. j is both the target
                // row and this sheet's share of the progress count.
                int j = 1;
                // Existing template rows and cells are reused and only missing ones are created.
                // This sheet assigns no cell style, so the template's own formatting shows through
                // on every row it already defines.
                foreach (var item in punishList)
                {
                    //1.创建行
                    if (sheet1.GetRow(j) == null)
                    {
                        sheet1.CreateRow(j);
                    }
                    //处罚日期
                    if (sheet1.GetRow(j).GetCell(0) == null)
                    {
                        sheet1.GetRow(j).CreateCell(0);
                    }
                    //处罚时间
                    if (sheet1.GetRow(j).GetCell(1) == null)
                    {
                        sheet1.GetRow(j).CreateCell(1);
                    }

                    // The penalty date and time go into two separate text columns from the same
                    // value: date as year/month/day and time as 24-hour hours:minutes. A missing
                    // date writes empty strings to both cells, which also clears any text the
                    // template row held.
                    if (item.PunishDate != null)
                    {
                        sheet1.GetRow(j).GetCell(0).SetCellValue((item.PunishDate).Value.ToString("yyyy/MM/dd"));
                        sheet1.GetRow(j).GetCell(1).SetCellValue((item.PunishDate).Value.ToString("HH:mm"));
                    }
                    else
                    {
                        sheet1.GetRow(j).GetCell(0).SetCellValue("");
                        sheet1.GetRow(j).GetCell(1).SetCellValue("");
                    }
                    //合同编号
                    if (sheet1.GetRow(j).GetCell(2) == null)
                    {
                        sheet1.GetRow(j).CreateCell(2);
                    }
                    // From here on, columns are addressed only by index. The order must match the
                    // template headers, and inserting a template column would shift every value
                    // after it.
                    sheet1.GetRow(j).GetCell(2).SetCellValue(item.FO_NO);

                    //违规相关SES
                    if (sheet1.GetRow(j).GetCell(3) == null)
                    {
                        sheet1.GetRow(j).CreateCell(3);
                    }

                    sheet1.GetRow(j).GetCell(3).SetCellValue(item.ViolationRelatedSes);

                    //专业
                    if (sheet1.GetRow(j).GetCell(4) == null)
                    {
                        sheet1.GetRow(j).CreateCell(4);
                    }
                    sheet1.GetRow(j).GetCell(4).SetCellValue(item.Discipline);

                    //专业CN
                    if (sheet1.GetRow(j).GetCell(5) == null)
                    {
                        sheet1.GetRow(j).CreateCell(5);
                    }
                    sheet1.GetRow(j).GetCell(5).SetCellValue(item.DisciplineCN);

                    //专业En
                    if (sheet1.GetRow(j).GetCell(6) == null)
                    {
                        sheet1.GetRow(j).CreateCell(6);
                    }
                    sheet1.GetRow(j).GetCell(6).SetCellValue(item.DisciplineEn);

                    //分包商
                    if (sheet1.GetRow(j).GetCell(7) == null)
                    {
                        sheet1.GetRow(j).CreateCell(7);
                    }
                    sheet1.GetRow(j).GetCell(7).SetCellValue(item.Contractor);

                    //分包商CN
                    if (sheet1.GetRow(j).GetCell(8) == null)
                    {
                        sheet1.GetRow(j).CreateCell(8);
                    }
                    sheet1.GetRow(j).GetCell(8).SetCellValue(item.ContractorCN);

                    //分包商En
                    if (sheet1.GetRow(j).GetCell(9) == null)
                    {
                        sheet1.GetRow(j).CreateCell(9);
                    }
                    sheet1.GetRow(j).GetCell(9).SetCellValue(item.ContractorEn);

                    //分包商Name
                    if (sheet1.GetRow(j).GetCell(10) == null)
                    {
                        sheet1.GetRow(j).CreateCell(10);
                    }
                    sheet1.GetRow(j).GetCell(10).SetCellValue(item.ContractorShortName);

                    //位置
                    if (sheet1.GetRow(j).GetCell(11) == null)
                    {
                        sheet1.GetRow(j).CreateCell(11);
                    }
                    sheet1.GetRow(j).GetCell(11).SetCellValue(item.Location);

                    //违规描述
                    if (sheet1.GetRow(j).GetCell(12) == null)
                    {
                        sheet1.GetRow(j).CreateCell(12);
                    }
                    sheet1.GetRow(j).GetCell(12).SetCellValue(item.Description);

                    //公司
                    if (sheet1.GetRow(j).GetCell(13) == null)
                    {
                        sheet1.GetRow(j).CreateCell(13);
                    }
                    // Money amounts are written as text rounded to two decimals using the server's
                    // current culture. For example, 12.345 becomes "12.35", and null becomes an
                    // empty string. Formulas over this column see text, not numbers.
                    sheet1.GetRow(j).GetCell(13).SetCellValue(item.Company == null ? "" : ((decimal)item.Company).ToString("0.00"));

                    //个人
                    if (sheet1.GetRow(j).GetCell(14) == null)
                    {
                        sheet1.GetRow(j).CreateCell(14);
                    }
                    sheet1.GetRow(j).GetCell(14).SetCellValue(item.Individual == null ? "" : ((decimal)item.Individual).ToString("0.00"));

                    //Backcharge
                    if (sheet1.GetRow(j).GetCell(15) == null)
                    {
                        sheet1.GetRow(j).CreateCell(15);
                    }
                    sheet1.GetRow(j).GetCell(15).SetCellValue(item.Backcharge == null ? "" : ((decimal)item.Backcharge).ToString("0.00"));

                    //违规等级
                    if (sheet1.GetRow(j).GetCell(16) == null)
                    {
                        sheet1.GetRow(j).CreateCell(16);
                    }
                    sheet1.GetRow(j).GetCell(16).SetCellValue(item.ViolationDegree);

                    //监理工程师
                    if (sheet1.GetRow(j).GetCell(17) == null)
                    {
                        sheet1.GetRow(j).CreateCell(17);
                    }
                    sheet1.GetRow(j).GetCell(17).SetCellValue(item.Contract_Admin);

                    //专业总监
                    if (sheet1.GetRow(j).GetCell(18) == null)
                    {
                        sheet1.GetRow(j).CreateCell(18);
                    }
                    sheet1.GetRow(j).GetCell(18).SetCellValue(item.Main_Coordinator);

                    //MC部门
                    if (sheet1.GetRow(j).GetCell(19) == null)
                    {
                        sheet1.GetRow(j).CreateCell(19);
                    }
                    sheet1.GetRow(j).GetCell(19).SetCellValue(item.MCDept);

                    //用户代表
                    if (sheet1.GetRow(j).GetCell(20) == null)
                    {
                        sheet1.GetRow(j).CreateCell(20);
                    }
                    sheet1.GetRow(j).GetCell(20).SetCellValue(item.User_Representative);

                    //CRU经理
                    if (sheet1.GetRow(j).GetCell(21) == null)
                    {
                        sheet1.GetRow(j).CreateCell(21);
                    }
                    sheet1.GetRow(j).GetCell(21).SetCellValue(item.BYCRU);

                    //检查人
                    if (sheet1.GetRow(j).GetCell(22) == null)
                    {
                        sheet1.GetRow(j).CreateCell(22);
                    }
                    sheet1.GetRow(j).GetCell(22).SetCellValue(item.Violation_Inspector_Name);

                    //检查部门
                    if (sheet1.GetRow(j).GetCell(23) == null)
                    {
                        sheet1.GetRow(j).CreateCell(23);
                    }
                    sheet1.GetRow(j).GetCell(23).SetCellValue(item.InspectionDep);

                    //关联的SES
                    if (sheet1.GetRow(j).GetCell(24) == null)
                    {
                        sheet1.GetRow(j).CreateCell(24);
                    }
                    sheet1.GetRow(j).GetCell(24).SetCellValue(item.SES_No);

                    //完成日期
                    if (sheet1.GetRow(j).GetCell(25) == null)
                    {
                        sheet1.GetRow(j).CreateCell(25);
                    }
                    // Completion and creation dates are written as date-only text; the time part
                    // is dropped.
                    sheet1.GetRow(j).GetCell(25).SetCellValue(item.CompletionDate == null ? "" : ((DateTime)item.CompletionDate).ToString("yyyy/MM/dd"));

                    //创建日期
                    if (sheet1.GetRow(j).GetCell(26) == null)
                    {
                        sheet1.GetRow(j).CreateCell(26);
                    }
                    sheet1.GetRow(j).GetCell(26).SetCellValue(item.CreateDate == null ? "" : ((DateTime)item.CreateDate).ToString("yyyy/MM/dd"));
                    // Progress is set to 100 * overall row / cnt in integer division. On this
                    // first sheet the overall row is just j; for example, with cnt = 200, an
                    // update at row 50 sets percent to 25.
                    if ((90 * j / cnt) > percent)
                    {
                        percent = 100 * j / cnt;
                    }
                    j++;
                }
            }
            // Handling sheet, looked up by its exact template name.
            XSSFSheet sheet2; //违规处理
            sheet2 = (XSSFSheet)wk.GetSheet("Violation and Handling（C4）");

            //处理违规处理
            if (cmCount > 0)
            {
                // Handling records restart at row 1 of their own sheet; only the progress offset
                // carries on from the penalty count.
                int j = 1;
                foreach (var item in cmList)
                {
                    //1.创建行
                    if (sheet2.GetRow(j) == null)
                    {
                        sheet2.CreateRow(j);
                    }
                    //违规日期
                    if (sheet2.GetRow(j).GetCell(0) == null)
                    {
                        sheet2.GetRow(j).CreateCell(0);
                    }
                    // A null occurrence date writes an empty string, clearing whatever the
                    // template row held in that cell.
                    sheet2.GetRow(j).GetCell(0).SetCellValue(item.OccurDate == null ? "" : ((DateTime)item.OccurDate).ToString("yyyy/MM/dd"));

                    //合同编号
                    if (sheet2.GetRow(j).GetCell(1) == null)
                    {
                        sheet2.GetRow(j).CreateCell(1);
                    }
                    sheet2.GetRow(j).GetCell(1).SetCellValue(item.FO_NO);

                    //专业
                    if (sheet2.GetRow(j).GetCell(2) == null)
                    {
                        sheet2.GetRow(j).CreateCell(2);
                    }
                    sheet2.GetRow(j).GetCell(2).SetCellValue(item.Discipline);

                    //专业CN
                    if (sheet2.GetRow(j).GetCell(3) == null)
                    {
                        sheet2.GetRow(j).CreateCell(3);
                    }
                    sheet2.GetRow(j).GetCell(3).SetCellValue(item.DisciplineCN);

                    //专业En
                    if (sheet2.GetRow(j).GetCell(4) == null)
                    {
                        sheet2.GetRow(j).CreateCell(4);
                    }
                    sheet2.GetRow(j).GetCell(4).SetCellValue(item.DisciplineEn);

                    //分包商
                    if (sheet2.GetRow(j).GetCell(5) == null)
                    {
                        sheet2.GetRow(j).CreateCell(5);
                    }
                    sheet2.GetRow(j).GetCell(5).SetCellValue(item.Contractor);

                    //分包商CN
                    if (sheet2.GetRow(j).GetCell(6) == null)
                    {
                        sheet2.GetRow(j).CreateCell(6);
                    }
                    sheet2.GetRow(j).GetCell(6).SetCellValue(item.ContractorCN);

                    //分包商En
                    if (sheet2.GetRow(j).GetCell(7) == null)
                    {
                        sheet2.GetRow(j).CreateCell(7);
                    }
                    sheet2.GetRow(j).GetCell(7).SetCellValue(item.ContractorEn);

                    //分包商Name
                    if (sheet2.GetRow(j).GetCell(8) == null)
                    {
                        sheet2.GetRow(j).CreateCell(8);
                    }
                    sheet2.GetRow(j).GetCell(8).SetCellValue(item.ContractorShortName);

                    //备注
                    if (sheet2.GetRow(j).GetCell(9) == null)
                    {
                        sheet2.GetRow(j).CreateCell(9);
                    }
                    sheet2.GetRow(j).GetCell(9).SetCellValue(item.Remark);

                    //文件类型
                    if (sheet2.GetRow(j).GetCell(10) == null)
                    {
                        sheet2.GetRow(j).CreateCell(10);
                    }
                    sheet2.GetRow(j).GetCell(10).SetCellValue(item.FileType);

                    //联系人
                    if (sheet2.GetRow(j).GetCell(11) == null)
                    {
                        sheet2.GetRow(j).CreateCell(11);
                    }
                    sheet2.GetRow(j).GetCell(11).SetCellValue(item.Contract_Admin);

                    //专业总监
                    if (sheet2.GetRow(j).GetCell(12) == null)
                    {
                        sheet2.GetRow(j).CreateCell(12);
                    }
                    sheet2.GetRow(j).GetCell(12).SetCellValue(item.Main_Coordinator);

                    //MC部门
                    if (sheet2.GetRow(j).GetCell(13) == null)
                    {
                        sheet2.GetRow(j).CreateCell(13);
                    }
                    sheet2.GetRow(j).GetCell(13).SetCellValue(item.MCDept);
                    //用户代表
                    if (sheet2.GetRow(j).GetCell(14) == null)
                    {
                        sheet2.GetRow(j).CreateCell(14);
                    }
                    sheet2.GetRow(j).GetCell(14).SetCellValue(item.User_Representative);

                    //安全部门
                    if (sheet2.GetRow(j).GetCell(15) == null)
                    {
                        sheet2.GetRow(j).CreateCell(15);
                    }
                    sheet2.GetRow(j).GetCell(15).SetCellValue(item.BycDept);

                    //完成日期
                    if (sheet2.GetRow(j).GetCell(16) == null)
                    {
                        sheet2.GetRow(j).CreateCell(16);
                    }
                    // The completion column takes the upload date, date only.
                    sheet2.GetRow(j).GetCell(16).SetCellValue(item.UploadDate == null ? "" : ((DateTime)item.UploadDate).ToString("yyyy/MM/dd"));
                    // The offset is the penalty count, so with 10 penalties the 3rd handling row
                    // counts as overall row 13.
                    if ((90 * (j + punishCount) / cnt) > percent)
                    {
                        percent = 100 * (j + punishCount) / cnt;
                    }
                    j++;
                }
            }
            XSSFSheet sheet3;//分包商数量
            sheet3 = (XSSFSheet)wk.GetSheet("Framework Contractors Number");

            //处理分包商数量
            if (conCount > 0)
            {
                // Framework contract rows. Status and the two dates are copied as text, and null
                // dates become empty strings.
                int j = 1;
                foreach (var item in conList)
                {
                    //1.创建行
                    if (sheet3.GetRow(j) == null)
                    {
                        sheet3.CreateRow(j);
                    }
                    //专业
                    if (sheet3.GetRow(j).GetCell(0) == null)
                    {
                        sheet3.GetRow(j).CreateCell(0);
                    }
                    sheet3.GetRow(j).GetCell(0).SetCellValue(item.Discipline);

                    //分包商
                    if (sheet3.GetRow(j).GetCell(1) == null)
                    {
                        sheet3.GetRow(j).CreateCell(1);
                    }
                    sheet3.GetRow(j).GetCell(1).SetCellValue(item.Contractor);

                    //分包商Name
                    if (sheet3.GetRow(j).GetCell(2) == null)
                    {
                        sheet3.GetRow(j).CreateCell(2);
                    }
                    sheet3.GetRow(j).GetCell(2).SetCellValue(item.ContractorShortName);

                    //合同编号
                    if (sheet3.GetRow(j).GetCell(3) == null)
                    {
                        sheet3.GetRow(j).CreateCell(3);
                    }
                    sheet3.GetRow(j).GetCell(3).SetCellValue(item.FO_NO);

                    //状态
                    if (sheet3.GetRow(j).GetCell(4) == null)
                    {
                        sheet3.GetRow(j).CreateCell(4);
                    }
                    sheet3.GetRow(j).GetCell(4).SetCellValue(item.FC_Status);

                    //发放日期
                    if (sheet3.GetRow(j).GetCell(5) == null)
                    {
                        sheet3.GetRow(j).CreateCell(5);
                    }
                    // Issue and expiry dates as year/month/day text; a null date leaves an empty
                    // string.
                    sheet3.GetRow(j).GetCell(5).SetCellValue(item.Validate_Date == null ? "" : ((DateTime)item.Validate_Date).ToString("yyyy/MM/dd"));

                    //到期日期
                    if (sheet3.GetRow(j).GetCell(6) == null)
                    {
                        sheet3.GetRow(j).CreateCell(6);
                    }
                    sheet3.GetRow(j).GetCell(6).SetCellValue(item.Expire_Date == null ? "" : ((DateTime)item.Expire_Date).ToString("yyyy/MM/dd"));

                    // The offset is penalties plus handling records.
                    if ((90 * (j + punishCount + cmCount) / cnt) > percent)
                    {
                        percent = 100 * (j + punishCount + cmCount) / cnt;
                    }
                    j++;
                }
            }

            XSSFSheet sheet4;//非安全分包商Performance Outline
            sheet4 = (XSSFSheet)wk.GetSheet("Non-Safety Contr. Performance");

            //处理6.分包商的绩效表
            if (overviewReportCount > 0)
            {
                // Non-safety performance rows. Unlike the first three sheets, each cell written
                // here is also given one of the styles created above, so the template's cell
                // formatting is replaced on these rows.
                int j = 1;//行

                foreach (var item in OverviewReport)
                {
                    //1.创建行
                    if (sheet4.GetRow(j) == null)
                    {
                        sheet4.CreateRow(j);
                    }
                    //统计月（A）
                    if (sheet4.GetRow(j).GetCell(0) == null)
                    {
                        sheet4.GetRow(j).CreateCell(0);
                    }
                    sheet4.GetRow(j).GetCell(0).SetCellValue(item.ReportMonth);
                    // The plain style keeps the month text as written.
                    sheet4.GetRow(j).GetCell(0).CellStyle = eDate;

                    //合同编号（B）
                    if (sheet4.GetRow(j).GetCell(1) == null)
                    {
                        sheet4.GetRow(j).CreateCell(1);
                    }
                    sheet4.GetRow(j).GetCell(1).SetCellValue(item.FO_NO);

                    sheet4.GetRow(j).GetCell(1).CellStyle = eDate;
                    //工作包（C）
                    if (sheet4.GetRow(j).GetCell(2) == null)
                    {
                        sheet4.GetRow(j).CreateCell(2);
                    }
                    sheet4.GetRow(j).GetCell(2).SetCellValue(item.Work_Description);
                    sheet4.GetRow(j).GetCell(2).CellStyle = eDate;
                    //分包商（D）
                    if (sheet4.GetRow(j).GetCell(3) == null)
                    {
                        sheet4.GetRow(j).CreateCell(3);
                    }
                    sheet4.GetRow(j).GetCell(3).SetCellValue(item.Contractor);
                    sheet4.GetRow(j).GetCell(3).CellStyle = eDate;
                    //分包商CN（E）
                    if (sheet4.GetRow(j).GetCell(4) == null)
                    {
                        sheet4.GetRow(j).CreateCell(4);
                    }
                    sheet4.GetRow(j).GetCell(4).SetCellValue(item.ContractorCN);
                    sheet4.GetRow(j).GetCell(4).CellStyle = eDate;
                    //分包商EN（F）
                    if (sheet4.GetRow(j).GetCell(5) == null)
                    {
                        sheet4.GetRow(j).CreateCell(5);
                    }
                    sheet4.GetRow(j).GetCell(5).SetCellValue(item.ContractorEN);
                    sheet4.GetRow(j).GetCell(5).CellStyle = eDate;
                    //分包商ShortName（G）
                    if (sheet4.GetRow(j).GetCell(6) == null)
                    {
                        sheet4.GetRow(j).CreateCell(6);
                    }
                    sheet4.GetRow(j).GetCell(6).SetCellValue(item.ContractorShortName);
                    sheet4.GetRow(j).GetCell(6).CellStyle = eDate;

                    //项目监理（H）
                    if (sheet4.GetRow(j).GetCell(7) == null)
                    {
                        sheet4.GetRow(j).CreateCell(7);
                    }
                    sheet4.GetRow(j).GetCell(7).SetCellValue(item.Main_Coordinator);
                    // Column H holds the coordinator name but takes the one-decimal style. A
                    // number format has no effect on text, so only that style's font shows.
                    sheet4.GetRow(j).GetCell(7).CellStyle = doubleStyle1;
                    //总分（I列）
                    if (sheet4.GetRow(j).GetCell(8) == null)
                    {
                        sheet4.GetRow(j).CreateCell(8);
                    }
                    // Total is the one numeric value on this sheet. It goes through its string
                    // form into a float, so Excel can compute with it, and βStyle right-aligns it.
                    // A null total writes 0, not an empty cell. A float keeps about seven
                    // significant digits.
                    sheet4.GetRow(j).GetCell(8).SetCellValue(item.Total == null ? 0 : float.Parse((item.Total).ToString()));

                    //总分（I列）
                    sheet4.GetRow(j).GetCell(8).CellStyle = βStyle;
                    //参与比例（J列）
                    if (sheet4.GetRow(j).GetCell(9) == null)
                    {
                        sheet4.GetRow(j).CreateCell(9);
                    }
                    // The participation rate is shown as stored, with a percent sign appended and
                    // no scaling. A null writes "0" with no sign. Because the cell holds text, the
                    // two-decimal style does not round it.
                    sheet4.GetRow(j).GetCell(9).SetCellValue(item.Participation_Rate == null ? "0" : (item.Participation_Rate).ToString() + "%");
                    sheet4.GetRow(j).GetCell(9).CellStyle = doubleStyle;

                    //总分-项目监理总分（K列）
                    if (sheet4.GetRow(j).GetCell(10) == null)
                    {
                        sheet4.GetRow(j).CreateCell(10);
                    }
                    // Score columns K to O hold the averages as text via ToString, so they show
                    // every decimal the value carries. A null writes an empty cell.
                    sheet4.GetRow(j).GetCell(10).SetCellValue(item.TotalAvgScore1 == null ? "" : (item.TotalAvgScore1).ToString());
                    sheet4.GetRow(j).GetCell(10).CellStyle = doubleStyle;

                    //总分-专业总监总分（L）
                    if (sheet4.GetRow(j).GetCell(11) == null)
                    {
                        sheet4.GetRow(j).CreateCell(11);
                    }
                    sheet4.GetRow(j).GetCell(11).SetCellValue(item.TotalAvgScore2 == null ? "" : (item.TotalAvgScore2).ToString());
                    sheet4.GetRow(j).GetCell(11).CellStyle = doubleStyle;

                    //总分-用户代表（M）
                    if (sheet4.GetRow(j).GetCell(12) == null)
                    {
                        sheet4.GetRow(j).CreateCell(12);
                    }
                    sheet4.GetRow(j).GetCell(12).SetCellValue(item.TotalAvgScore3 == null ? "" : (item.TotalAvgScore3).ToString());
                    sheet4.GetRow(j).GetCell(12).CellStyle = doubleStyle;

                    //常规工程-专业总监（N）
                    if (sheet4.GetRow(j).GetCell(13) == null)
                    {
                        sheet4.GetRow(j).CreateCell(13);
                    }
                    sheet4.GetRow(j).GetCell(13).SetCellValue(item.CTSSAvgScore == null ? "" : (item.CTSSAvgScore).ToString());
                    sheet4.GetRow(j).GetCell(13).CellStyle = doubleStyle;

                    //常规工程-用户代表（O）
                    if (sheet4.GetRow(j).GetCell(14) == null)
                    {
                        sheet4.GetRow(j).CreateCell(14);
                    }
                    sheet4.GetRow(j).GetCell(14).SetCellValue(item.CTSCAvgScore == null ? "" : (item.CTSCAvgScore).ToString());
                    sheet4.GetRow(j).GetCell(14).CellStyle = doubleStyle;

                    //常规工程-总分备注（P列）
                    if (sheet4.GetRow(j).GetCell(15) == null)
                    {
                        sheet4.GetRow(j).CreateCell(15);
                    }
                    // Column P sums the values shown in M, N and O: TotalAvgScore3, CTSSAvgScore
                    // and CTSCAvgScore. A missing value counts as 0, so 30.5, 20 and null give
                    // 50.5. After these substitutions the sum cannot be null. The cell is left
                    // empty only when the sum is exactly zero, which also covers a row where all
                    // three are missing.
                    decimal? TotalAvgScore3 = item.TotalAvgScore3 == null ? 0 : item.TotalAvgScore3;
                    decimal? CTSSAvgScore = item.CTSSAvgScore == null ? 0 : item.CTSSAvgScore;
                    decimal? AAAAA = TotalAvgScore3 + CTSSAvgScore;
                    decimal? CTSCAvgScoreaa = item.CTSCAvgScore == null ? 0 : item.CTSCAvgScore;
                    decimal? BBBBB = (AAAAA == null ? 0 : AAAAA) + (CTSCAvgScoreaa == null ? 0 : CTSCAvgScoreaa);



                    sheet4.GetRow(j).GetCell(15).SetCellValue(BBBBB == null || BBBBB == 0 ? "" : BBBBB.ToString());
                    sheet4.GetRow(j).GetCell(15).CellStyle = doubleStyle;

                    //提交及时性（Q列）
                    if (sheet4.GetRow(j).GetCell(16) == null)
                    {
                        sheet4.GetRow(j).CreateCell(16);
                    }
                    // Columns Q to Y continue the per-criterion and final averages in the same
                    // text form, with null giving an empty cell.
                    sheet4.GetRow(j).GetCell(16).SetCellValue(item.TotalAvgScore4 == null ? "" : (item.TotalAvgScore4).ToString());
                    sheet4.GetRow(j).GetCell(16).CellStyle = doubleStyle;

                    //诚信守法（R列）
                    if (sheet4.GetRow(j).GetCell(17) == null)
                    {
                        sheet4.GetRow(j).CreateCell(17);
                    }
                    sheet4.GetRow(j).GetCell(17).SetCellValue(item.TotalAvgScore5 == null ? "" : (item.TotalAvgScore5).ToString());
                    sheet4.GetRow(j).GetCell(17).CellStyle = doubleStyle;

                    //开完工日期表审核（S列）
                    if (sheet4.GetRow(j).GetCell(18) == null)
                    {
                        sheet4.GetRow(j).CreateCell(18);
                    }
                    sheet4.GetRow(j).GetCell(18).SetCellValue(item.TotalAvgScore6 == null ? "" : (item.TotalAvgScore6).ToString());
                    sheet4.GetRow(j).GetCell(18).CellStyle = doubleStyle;

                    //提交及时性（T列）
                    if (sheet4.GetRow(j).GetCell(19) == null)
                    {
                        sheet4.GetRow(j).CreateCell(19);
                    }
                    sheet4.GetRow(j).GetCell(19).SetCellValue(item.TimelyAvgSocre == null ? "" : (item.TimelyAvgSocre).ToString());
                    sheet4.GetRow(j).GetCell(19).CellStyle = doubleStyle;

                    //诚信守法（U列）
                    if (sheet4.GetRow(j).GetCell(20) == null)
                    {
                        sheet4.GetRow(j).CreateCell(20);
                    }
                    sheet4.GetRow(j).GetCell(20).SetCellValue(item.HonestyAvgScore == null ? "" : (item.HonestyAvgScore).ToString());
                    sheet4.GetRow(j).GetCell(20).CellStyle = doubleStyle;

                    //最终评分-专业总监评分（V列）
                    if (sheet4.GetRow(j).GetCell(21) == null)
                    {
                        sheet4.GetRow(j).CreateCell(21);
                    }
                    sheet4.GetRow(j).GetCell(21).SetCellValue(item.MainCoordinatorAvgScore == null ? "" : (item.MainCoordinatorAvgScore).ToString());
                    sheet4.GetRow(j).GetCell(21).CellStyle = doubleStyle;

                    //最终评分-用户代表评分（W列）
                    if (sheet4.GetRow(j).GetCell(22) == null)
                    {
                        sheet4.GetRow(j).CreateCell(22);
                    }
                    sheet4.GetRow(j).GetCell(22).SetCellValue(item.UserRepresentativeAvgScore == null ? "" : (item.UserRepresentativeAvgScore).ToString());
                    sheet4.GetRow(j).GetCell(22).CellStyle = doubleStyle;

                    //常规工程-总分-最终评分-最终评分-常规工程（X列）
                    if (sheet4.GetRow(j).GetCell(23) == null)
                    {
                        sheet4.GetRow(j).CreateCell(23);
                    }
                    sheet4.GetRow(j).GetCell(23).SetCellValue(item.CTSTAvgScore == null ? "" : (item.CTSTAvgScore).ToString());
                    sheet4.GetRow(j).GetCell(23).CellStyle = doubleStyle;

                    //常规工程-最终评分-分包类别才艺-EPC（Y列）
                    if (sheet4.GetRow(j).GetCell(24) == null)
                    {
                        sheet4.GetRow(j).CreateCell(24);
                    }
                    sheet4.GetRow(j).GetCell(24).SetCellValue(item.CTEDAvgScore == null ? "" : (item.CTEDAvgScore).ToString());
                    sheet4.GetRow(j).GetCell(24).CellStyle = doubleStyle;

                    // The offset adds the framework contract count.
                    if ((90 * (j + punishCount + cmCount + conCount) / cnt) > percent)
                    {
                        percent = 100 * (j + punishCount + cmCount + conCount) / cnt;
                    }
                    j++;
                }
            }
            XSSFSheet sheet5;//安全分包商Performance Outline
            sheet5 = (XSSFSheet)wk.GetSheet("Safety Contr. Performance");
            //处理安全分包商的绩效表
            if (overviewReportCount1 > 0)
            {
                // Safety performance rows use the same layout as the non-safety sheet up to column
                // P. TotalAvgScore4 has no column here, so each later value sits one column
                // further left than on the other sheet; for example, CTEDAvgScore is in X instead
                // of Y.
                int j = 1;//行

                foreach (var item in safeOverviewReport)
                {
                    //1.创建行
                    if (sheet5.GetRow(j) == null)
                    {
                        sheet5.CreateRow(j);
                    }
                    //统计月（A）
                    if (sheet5.GetRow(j).GetCell(0) == null)
                    {
                        sheet5.GetRow(j).CreateCell(0);
                    }
                    sheet5.GetRow(j).GetCell(0).SetCellValue(item.ReportMonth);
                    sheet5.GetRow(j).GetCell(0).CellStyle = eDate;

                    //合同编号（B）
                    if (sheet5.GetRow(j).GetCell(1) == null)
                    {
                        sheet5.GetRow(j).CreateCell(1);
                    }
                    sheet5.GetRow(j).GetCell(1).SetCellValue(item.FO_NO);

                    sheet5.GetRow(j).GetCell(1).CellStyle = eDate;
                    //工作包（C）
                    if (sheet5.GetRow(j).GetCell(2) == null)
                    {
                        sheet5.GetRow(j).CreateCell(2);
                    }
                    sheet5.GetRow(j).GetCell(2).SetCellValue(item.Work_Description);
                    sheet5.GetRow(j).GetCell(2).CellStyle = eDate;
                    //分包商（D）
                    if (sheet5.GetRow(j).GetCell(3) == null)
                    {
                        sheet5.GetRow(j).CreateCell(3);
                    }
                    sheet5.GetRow(j).GetCell(3).SetCellValue(item.Contractor);
                    sheet5.GetRow(j).GetCell(3).CellStyle = eDate;
                    //分包商CN（E）
                    if (sheet5.GetRow(j).GetCell(4) == null)
                    {
                        sheet5.GetRow(j).CreateCell(4);
                    }
                    sheet5.GetRow(j).GetCell(4).SetCellValue(item.ContractorCN);
                    sheet5.GetRow(j).GetCell(4).CellStyle = eDate;
                    //分包商EN（F）
                    if (sheet5.GetRow(j).GetCell(5) == null)
                    {
                        sheet5.GetRow(j).CreateCell(5);
                    }
                    sheet5.GetRow(j).GetCell(5).SetCellValue(item.ContractorEN);
                    sheet5.GetRow(j).GetCell(5).CellStyle = eDate;
                    //分包商ShortName（G）
                    if (sheet5.GetRow(j).GetCell(6) == null)
                    {
                        sheet5.GetRow(j).CreateCell(6);
                    }
                    sheet5.GetRow(j).GetCell(6).SetCellValue(item.ContractorShortName);
                    sheet5.GetRow(j).GetCell(6).CellStyle = eDate;

                    //项目监理（H）
                    if (sheet5.GetRow(j).GetCell(7) == null)
                    {
                        sheet5.GetRow(j).CreateCell(7);
                    }
                    sheet5.GetRow(j).GetCell(7).SetCellValue(item.Main_Coordinator);
                    sheet5.GetRow(j).GetCell(7).CellStyle = doubleStyle1;

                    //总分（I列）
                    if (sheet5.GetRow(j).GetCell(8) == null)
                    {
                        sheet5.GetRow(j).CreateCell(8);
                    }
                    sheet5.GetRow(j).GetCell(8).SetCellValue(item.Total == null ? 0 : float.Parse((item.Total).ToString()));

                    //总分（I列）
                    sheet5.GetRow(j).GetCell(8).CellStyle = βStyle;
                    //参与比例（J列）
                    if (sheet5.GetRow(j).GetCell(9) == null)
                    {
                        sheet5.GetRow(j).CreateCell(9);
                    }
                    sheet5.GetRow(j).GetCell(9).SetCellValue(item.Participation_Rate == null ? "0" : (item.Participation_Rate).ToString() + "%");
                    sheet5.GetRow(j).GetCell(9).CellStyle = doubleStyle;

                    //总分-项目监理总分（K列）
                    if (sheet5.GetRow(j).GetCell(10) == null)
                    {
                        sheet5.GetRow(j).CreateCell(10);
                    }
                    sheet5.GetRow(j).GetCell(10).SetCellValue(item.TotalAvgScore1 == null ? "" : (item.TotalAvgScore1).ToString());
                    sheet5.GetRow(j).GetCell(10).CellStyle = doubleStyle;

                    //总分-专业总监总分（L）
                    if (sheet5.GetRow(j).GetCell(11) == null)
                    {
                        sheet5.GetRow(j).CreateCell(11);
                    }
                    sheet5.GetRow(j).GetCell(11).SetCellValue(item.TotalAvgScore2 == null ? "" : (item.TotalAvgScore2).ToString());
                    sheet5.GetRow(j).GetCell(11).CellStyle = doubleStyle;

                    //总分-用户代表（M）
                    if (sheet5.GetRow(j).GetCell(12) == null)
                    {
                        sheet5.GetRow(j).CreateCell(12);
                    }
                    sheet5.GetRow(j).GetCell(12).SetCellValue(item.TotalAvgScore3 == null ? "" : (item.TotalAvgScore3).ToString());
                    sheet5.GetRow(j).GetCell(12).CellStyle = doubleStyle;

                    //常规工程-专业总监（N）
                    if (sheet5.GetRow(j).GetCell(13) == null)
                    {
                        sheet5.GetRow(j).CreateCell(13);
                    }
                    sheet5.GetRow(j).GetCell(13).SetCellValue(item.CTSSAvgScore == null ? "" : (item.CTSSAvgScore).ToString());
                    sheet5.GetRow(j).GetCell(13).CellStyle = doubleStyle;

                    //常规工程-用户代表（O）
                    if (sheet5.GetRow(j).GetCell(14) == null)
                    {
                        sheet5.GetRow(j).CreateCell(14);
                    }
                    sheet5.GetRow(j).GetCell(14).SetCellValue(item.CTSCAvgScore == null ? "" : (item.CTSCAvgScore).ToString());
                    sheet5.GetRow(j).GetCell(14).CellStyle = doubleStyle;

                    //常规工程-总分备注（P列）
                    if (sheet5.GetRow(j).GetCell(15) == null)
                    {
                        sheet5.GetRow(j).CreateCell(15);
                    }
                    // Same M + N + O sum as column P of the non-safety sheet, with the same rule
                    // of leaving the cell empty when the sum is zero.
                    decimal? TotalAvgScore3 = item.TotalAvgScore3 == null ? 0 : item.TotalAvgScore3;
                    decimal? CTSSAvgScore = item.CTSSAvgScore == null ? 0 : item.CTSSAvgScore;
                    decimal? AAAAA = TotalAvgScore3 + CTSSAvgScore;
                    decimal? CTSCAvgScoreaa = item.CTSCAvgScore == null ? 0 : item.CTSCAvgScore;
                    decimal? BBBBB = (AAAAA == null ? 0 : AAAAA) + (CTSCAvgScoreaa == null ? 0 : CTSCAvgScoreaa);


                    sheet5.GetRow(j).GetCell(15).SetCellValue(BBBBB == null || BBBBB == 0 ? "" : BBBBB.ToString());
                    sheet5.GetRow(j).GetCell(15).CellStyle = doubleStyle;

                    //诚信守法（Q列）
                    if (sheet5.GetRow(j).GetCell(16) == null)
                    {
                        sheet5.GetRow(j).CreateCell(16);
                    }
                    // Column Q here takes TotalAvgScore5, which the non-safety sheet places in R.
                    sheet5.GetRow(j).GetCell(16).SetCellValue(item.TotalAvgScore5 == null ? "" : (item.TotalAvgScore5).ToString());
                    sheet5.GetRow(j).GetCell(16).CellStyle = doubleStyle;

                    //开完工日期表审核（R列）
                    if (sheet5.GetRow(j).GetCell(17) == null)
                    {
                        sheet5.GetRow(j).CreateCell(17);
                    }
                    sheet5.GetRow(j).GetCell(17).SetCellValue(item.TotalAvgScore6 == null ? "" : (item.TotalAvgScore6).ToString());
                    sheet5.GetRow(j).GetCell(17).CellStyle = doubleStyle;

                    //提交及时性（S列）
                    if (sheet5.GetRow(j).GetCell(18) == null)
                    {
                        sheet5.GetRow(j).CreateCell(18);
                    }
                    sheet5.GetRow(j).GetCell(18).SetCellValue(item.TimelyAvgSocre == null ? "" : (item.TimelyAvgSocre).ToString());
                    sheet5.GetRow(j).GetCell(18).CellStyle = doubleStyle;

                    //诚信守法（T列）
                    if (sheet5.GetRow(j).GetCell(19) == null)
                    {
                        sheet5.GetRow(j).CreateCell(19);
                    }
                    sheet5.GetRow(j).GetCell(19).SetCellValue(item.HonestyAvgScore == null ? "" : (item.HonestyAvgScore).ToString());
                    sheet5.GetRow(j).GetCell(19).CellStyle = doubleStyle;

                    //最终评分-专业总监评分（U列）
                    if (sheet5.GetRow(j).GetCell(20) == null)
                    {
                        sheet5.GetRow(j).CreateCell(20);
                    }
                    sheet5.GetRow(j).GetCell(20).SetCellValue(item.MainCoordinatorAvgScore == null ? "" : (item.MainCoordinatorAvgScore).ToString());
                    sheet5.GetRow(j).GetCell(20).CellStyle = doubleStyle;

                    //最终评分-用户代表评分（V列）
                    if (sheet5.GetRow(j).GetCell(21) == null)
                    {
                        sheet5.GetRow(j).CreateCell(21);
                    }
                    sheet5.GetRow(j).GetCell(21).SetCellValue(item.UserRepresentativeAvgScore == null ? "" : (item.UserRepresentativeAvgScore).ToString());
                    sheet5.GetRow(j).GetCell(21).CellStyle = doubleStyle;

                    //常规工程-总分-最终评分-最终评分-常规工程（W列）
                    if (sheet5.GetRow(j).GetCell(22) == null)
                    {
                        sheet5.GetRow(j).CreateCell(22);
                    }
                    sheet5.GetRow(j).GetCell(22).SetCellValue(item.CTSTAvgScore == null ? "" : (item.CTSTAvgScore).ToString());
                    sheet5.GetRow(j).GetCell(22).CellStyle = doubleStyle;

                    //常规工程-最终评分-分包类别才艺-EPC（X列）
                    if (sheet5.GetRow(j).GetCell(23) == null)
                    {
                        sheet5.GetRow(j).CreateCell(23);
                    }
                    sheet5.GetRow(j).GetCell(23).SetCellValue(item.CTEDAvgScore == null ? "" : (item.CTEDAvgScore).ToString());
                    sheet5.GetRow(j).GetCell(23).CellStyle = doubleStyle;

                    // The offset adds the non-safety overview count.
                    if ((90 * (j + punishCount + cmCount + conCount + overviewReportCount) / cnt) > percent)
                    {
                        percent = 100 * (j + punishCount + cmCount + conCount + overviewReportCount) / cnt;
                    }
                    j++;
                }
            }
            XSSFSheet sheet6;   //无评分记录
            //处理无评分记录

            sheet6 = (XSSFSheet)wk.GetSheet("Unevaluated Personnel");
            if (noEvaluatedUser.Count > 0)
            {
                int y = 1; //行
                foreach (var item in noEvaluatedUser)
                {
                    //创建行
                    if (sheet6.GetRow(y) == null)
                    {
                        sheet6.CreateRow(y);
                    }
                    //统计月（A列）
                    if (sheet6.GetRow(y).GetCell(0) == null)
                    {
                        sheet6.GetRow(y).CreateCell(0);
                    }
                    sheet6.GetRow(y).GetCell(0).SetCellValue(item.ReportMonth);
                    sheet6.GetRow(y).GetCell(0).CellStyle = eDate;

                    //类型（B列）
                    if (sheet6.GetRow(y).GetCell(1) == null)
                    {
                        sheet6.GetRow(y).CreateCell(1);
                    }
                    // Only a false IsSafe writes the regular label; any other value writes the
                    // safety label.
                    sheet6.GetRow(y).GetCell(1).SetCellValue(item.IsSafe == false ? "常规" : "安全");
                    sheet6.GetRow(y).GetCell(1).CellStyle = eDate;
                    //姓名（C列）
                    if (sheet6.GetRow(y).GetCell(2) == null)
                    {
                        sheet6.GetRow(y).CreateCell(2);
                    }
                    sheet6.GetRow(y).GetCell(2).SetCellValue(item.UserName);
                    sheet6.GetRow(y).GetCell(2).CellStyle = eDate;
                    //账户（D列）
                    if (sheet6.GetRow(y).GetCell(3) == null)
                    {
                        sheet6.GetRow(y).CreateCell(3);
                    }
                    sheet6.GetRow(y).GetCell(3).SetCellValue(item.Account);
                    sheet6.GetRow(y).GetCell(3).CellStyle = eDate;
                    //是否评分（E列）
                    if (sheet6.GetRow(y).GetCell(4) == null)
                    {
                        sheet6.GetRow(y).CreateCell(4);
                    }
                    sheet6.GetRow(y).GetCell(4).SetCellValue(item.IsEvaluate);
                    sheet6.GetRow(y).GetCell(4).CellStyle = eDate;
                    //角色（F列）
                    if (sheet6.GetRow(y).GetCell(5) == null)
                    {
                        sheet6.GetRow(y).CreateCell(5);
                    }
                    sheet6.GetRow(y).GetCell(5).SetCellValue(item.RoleName);
                    sheet6.GetRow(y).GetCell(5).CellStyle = eDate;
                    //一级部门（G列）
                    if (!String.IsNullOrEmpty(item.DepartName) && item.DepartName != null)
                    {
                        if (sheet6.GetRow(y).GetCell(6) == null)
                        {
                            sheet6.GetRow(y).CreateCell(6);
                        }
                        // Column G gets the first-level department, which is the text before the
                        // first slash. If there is no slash, or the slash is the first character,
                        // the whole name is written; for example, "Eng/Piping" writes "Eng". An
                        // empty or null name leaves G and H untouched.
                        int i = item.DepartName.IndexOf('/');
                        if (i > 0)
                        {
                            sheet6.GetRow(y).GetCell(6).SetCellValue(item.DepartName.Substring(0, i));
                        }
                        else
                        {
                            sheet6.GetRow(y).GetCell(6).SetCellValue(item.DepartName);
                        }
                        sheet6.GetRow(y).GetCell(6).CellStyle = eDate;
                    }
                    //二级部门（H列）
                    if (!String.IsNullOrEmpty(item.DepartName) && item.DepartName != null && item.DepartName.Contains("/"))
                    {
                        // Column H is filled only for names that contain a slash, and it receives
                        // the full path, such as "Eng/Piping", not just the part after the slash.
                        if (sheet6.GetRow(y).GetCell(7) == null)
                        {
                            sheet6.GetRow(y).CreateCell(7);
                        }
                        sheet6.GetRow(y).GetCell(7).SetCellValue(item.DepartName);
                        sheet6.GetRow(y).GetCell(7).CellStyle = eDate;
                    }
                    //DATA（I列以后）
                    string strendData = string.Empty;
                    // Contract numbers are separated by the full-width comma, not the ASCII one.
                    // Split returns at least one element, so this test passes for any string, and
                    // an empty string yields one empty entry in column I. NotEvaluatedFoNo must be
                    // non-null, since Split is called on it directly.
                    if (item.NotEvaluatedFoNo.Split('，').Length > 0)
                    {
                        int i = 0;
                        foreach (string notEvaluatedFoNo in item.NotEvaluatedFoNo.Split('，'))
                        {
                            // Up to 250 numbers get a column each, from index 8 (column I) to
                            // index 257. For each entry, the matching header cell in row 0 is
                            // written with a numbered label and takes the style of the header cell
                            // at index 8. The header therefore grows to match the longest list
                            // seen, and the template must already contain row 0.
                            if (i < 250)
                            {
                                if (sheet6.GetRow(0).GetCell(8 + i) == null)
                                {
                                    sheet6.GetRow(0).CreateCell(8 + i);
                                }
                                sheet6.GetRow(0).GetCell(8 + i).SetCellValue("Contract No. \r\nNot Evaluated" + (i + 1).ToString());
                                sheet6.GetRow(0).GetCell(8 + i).CellStyle = sheet6.GetRow(0).GetCell(8).CellStyle;
                                if (sheet6.GetRow(y).GetCell(8 + i) == null)
                                {
                                    sheet6.GetRow(y).CreateCell(8 + i);
                                }
                                sheet6.GetRow(y).GetCell(8 + i).SetCellValue(notEvaluatedFoNo);
                                sheet6.GetRow(y).GetCell(8 + i).CellStyle = eDate;
                            }
                            else
                            {
                                // Numbers past the first 250 are joined back with full-width
                                // commas into one string. For example, a list of 260 puts the
                                // first 250 in their own columns and the last 10 together in one
                                // cell.
                                strendData += string.IsNullOrEmpty(strendData) ? notEvaluatedFoNo : "，" + notEvaluatedFoNo;
                            }
                            i++;
                        }

                        if (!string.IsNullOrEmpty(strendData))
                        {
                            // The joined overflow string goes into the cell at column index 255 of
                            // the user's row.
                            if (sheet6.GetRow(y).GetCell(255) == null)
                            {
                                sheet6.GetRow(y).CreateCell(255);
                            }
                            sheet6.GetRow(y).GetCell(255).SetCellValue(strendData);
                            sheet6.GetRow(y).GetCell(255).CellStyle = eDate;
                        }
                    }

                    // The offset adds the safety overview count.
                    if ((90 * (y + punishCount + cmCount + conCount + overviewReportCount + overviewReportCount1) / cnt) > percent)
                    {
                        percent = 100 * (y + punishCount + cmCount + conCount + overviewReportCount + overviewReportCount1) / cnt;
                    }
                    y++;
                }
            }

            //参与比例
            XSSFSheet sheet7;
            sheet7 = (XSSFSheet)wk.GetSheet("Participation rate");
            // One row per participation-rate record, carrying month, department, team, rate, rule
            // and type.
            if (participationRateCount > 0)
            {
                int i = 1;
                foreach (var item in participationRateReport)
                {
                    if (sheet7.GetRow(i) == null)
                    {
                        sheet7.CreateRow(i);
                    }
                    //统计月（A列）
                    if (sheet7.GetRow(i).GetCell(0) == null)
                    {
                        sheet7.GetRow(i).CreateCell(0);
                    }
                    sheet7.GetRow(i).GetCell(0).SetCellValue(item.ReportMonth);
                    sheet7.GetRow(i).GetCell(0).CellStyle = eDate;

                    //部门（B列）
                    if (sheet7.GetRow(i).GetCell(1) == null)
                    {
                        sheet7.GetRow(i).CreateCell(1);
                    }
                    sheet7.GetRow(i).GetCell(1).SetCellValue(item.Depart);
                    sheet7.GetRow(i).GetCell(1).CellStyle = eDate;

                    //团队（C列）
                    if (sheet7.GetRow(i).GetCell(2) == null)
                    {
                        sheet7.GetRow(i).CreateCell(2);
                    }
                    sheet7.GetRow(i).GetCell(2).SetCellValue(item.Team);
                    sheet7.GetRow(i).GetCell(2).CellStyle = eDate;

                    //参与比例（D列）
                    if (sheet7.GetRow(i).GetCell(3) == null)
                    {
                        sheet7.GetRow(i).CreateCell(3);
                    }
                    // The rate is scaled by participationRateRate and written as text with a
                    // percent sign. For example, a stored 0.85 becomes 85, with whatever decimals
                    // the value carries, followed by %. A null writes "0" alone.
                    sheet7.GetRow(i).GetCell(3).SetCellValue(item.Participation_Rate == null ? "0" : item.Participation_Rate * participationRateRate + "%");
                    sheet7.GetRow(i).GetCell(3).CellStyle = doubleStyle;

                    //参与比率规则（E列）
                    if (sheet7.GetRow(i).GetCell(4) == null)
                    {
                        sheet7.GetRow(i).CreateCell(4);
                    }
                    sheet7.GetRow(i).GetCell(4).SetCellValue(item.Participation_Rate_Type);
                    sheet7.GetRow(i).GetCell(4).CellStyle = eDate;

                    //类型（F列）
                    if (sheet7.GetRow(i).GetCell(5) == null)
                    {
                        sheet7.GetRow(i).CreateCell(5);
                    }
                    // GetValueOrDefault makes a missing IsSafe count as false, so it writes the
                    // regular label.
                    sheet7.GetRow(i).GetCell(5).SetCellValue(item.IsSafe.GetValueOrDefault() ? "安全" : "常规");
                    sheet7.GetRow(i).GetCell(5).CellStyle = eDate;

                    // The offset adds the unevaluated-user count.
                    if ((90 * (i + punishCount + cmCount + conCount + overviewReportCount + overviewReportCount1 + noEvaluatedUser.Count) / cnt) > percent)
                    {
                        percent = 100 * (i + punishCount + cmCount + conCount + overviewReportCount + overviewReportCount1 + noEvaluatedUser.Count) / cnt;
                    }
                    i++;
                }
            }

            // SES：审核和结算进度统计
            XSSFSheet sheet8;
            sheet8 = (XSSFSheet)wk.GetSheet("Contract settlement amount");
            // SES settlement rows: contract, SES number, budget, actual cost and confirmation
            // month.
            if (sesReportCount > 0)
            {
                int i = 1;
                foreach (var item in sesReportList)
                {
                    if (sheet8.GetRow(i) == null)
                    {
                        sheet8.CreateRow(i);
                    }
                    //FO（A列）
                    if (sheet8.GetRow(i).GetCell(0) == null)
                    {
                        sheet8.GetRow(i).CreateCell(0);
                    }
                    sheet8.GetRow(i).GetCell(0).SetCellValue(item.FO);
                    sheet8.GetRow(i).GetCell(0).CellStyle = eDate;

                    //SES（B列）
                    if (sheet8.GetRow(i).GetCell(1) == null)
                    {
                        sheet8.GetRow(i).CreateCell(1);
                    }
                    sheet8.GetRow(i).GetCell(1).SetCellValue(item.SES_No);
                    sheet8.GetRow(i).GetCell(1).CellStyle = eDate;

                    //预算金额（C列）
                    if (sheet8.GetRow(i).GetCell(2) == null)
                    {
                        sheet8.GetRow(i).CreateCell(2);
                    }
                    // Amounts are text with at most one decimal, rounded: 1234.56 gives "1234.6",
                    // 1200.00 gives "1200", and null gives an empty cell. The zero-decimal style
                    // on these cells does not change the text.
                    sheet8.GetRow(i).GetCell(2).SetCellValue(item.SSR_budget == null ? "" : ((decimal)item.SSR_budget).ToString("0.#"));
                    sheet8.GetRow(i).GetCell(2).CellStyle = doubleStyle2;

                    //实际金额（D列）
                    if (sheet8.GetRow(i).GetCell(3) == null)
                    {
                        sheet8.GetRow(i).CreateCell(3);
                    }
                    sheet8.GetRow(i).GetCell(3).SetCellValue(item.SSR_Actual_cost == null ? "" : ((decimal)item.SSR_Actual_cost).ToString("0.#"));
                    sheet8.GetRow(i).GetCell(3).CellStyle = doubleStyle2;

                    //SES确认月（E列）
                    if (sheet8.GetRow(i).GetCell(4) == null)
                    {
                        sheet8.GetRow(i).CreateCell(4);
                    }
                    // The confirmation date is reduced to year and month joined by a hyphen, with
                    // the day dropped; the composite format accepts the nullable value directly.
                    sheet8.GetRow(i).GetCell(4).SetCellValue(item.SES_Confirmed_on == null ? "" : string.Format("{0:yyyy-MM}", item.SES_Confirmed_on));
                    sheet8.GetRow(i).GetCell(4).CellStyle = eDate;

                    // This last offset adds the participation-rate count; percent is set to 100
                    // after saving in any case.
                    if ((90 * (i + punishCount + cmCount + conCount + overviewReportCount + overviewReportCount1 + noEvaluatedUser.Count + participationRateCount) / cnt) > percent)
                    {
                        percent = 100 * (i + punishCount + cmCount + conCount + overviewReportCount + overviewReportCount1 + noEvaluatedUser.Count + participationRateCount) / cnt;
                    }
                    i++;
                }
            }

            //设置强制重新计算
            sheet1.ForceFormulaRecalculation = true;
            // These flags, like sheet1's just above, make Excel recalculate the sheet's formulas
            // when the file is opened, so template formulas over the new rows show current
            // results. The framework-contractor sheet is not flagged.
            sheet2.ForceFormulaRecalculation = true;
            sheet4.ForceFormulaRecalculation = true;
            sheet5.ForceFormulaRecalculation = true;
            sheet6.ForceFormulaRecalculation = true;
            sheet7.ForceFormulaRecalculation = true;
            sheet8.ForceFormulaRecalculation = true;

            //保存
            var sww = new FileStream(filePath, FileMode.Create); //创建一个真实的文件

            // The stream above uses FileMode.Create, which replaces any file with the same name.
            // Write serialises the whole in-memory workbook to it, and Close then releases the
            // workbook.
            wk.Write(sww);
            wk.Close();
            // Completion is signalled only after the file is written, so this line runs only if
            // every sheet and the save succeeded.
            percent = 100;
            // url is the saved path with the physical site root stripped, leaving a relative path
            // with backslashes, of the form File\Excel\ plus the export folder and the file name.
            url = filePath.Replace(Server.MapPath("~/"), "");
        }
        #endregion
    }
}
