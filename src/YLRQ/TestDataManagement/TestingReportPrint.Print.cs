// The code-behind calls this.ExcelPrint(reportCode, reportPrint) for a report row's "print" command, and the method is
// not in the repository: written here. It sends the testing report as an Excel file: the report's head (code, seam,
// method, the parameters entered on the RT/UT/MT/PT report window) and the seam's rating rows under that trust.
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using BLL;
using NPOI.XSSF.UserModel;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class TestingReportPrint
    {
        /// <summary>
        /// Builds one sheet from top to bottom, with r as the shared next-row index: a label/value
        /// row for each head field, one blank row, the column titles, then one row per rating. It
        /// then stamps the print on reportPrint, saves it, and ends the response with the workbook
        /// as the download.
        /// </summary>
        private void ExcelPrint(string reportCode, Model.PV_CH_TestingReportPrint reportPrint)
        {
            // Either lookup may find nothing. The seam, method and level rows then get an empty
            // value cell rather than failing.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(x => x.WeldingId == reportPrint.WeldingId);
            var method = Funs.DB.PV_TestMethod.FirstOrDefault(x => x.Ndt_Id == reportPrint.NdtId);
            XSSFWorkbook book = new XSSFWorkbook();
            XSSFSheet sheet = (XSSFSheet)book.CreateSheet("检测报告");
            int r = 0;
            // Each call writes the next row and advances r. A null value gives an empty cell, and
            // every other value is written as its ToString text, so numeric fields land in the
            // sheet as text.
            Action<string, object> head = (name, value) =>
            {
                var row = sheet.CreateRow(r++);
                row.CreateCell(0).SetCellValue(name);
                row.CreateCell(1).SetCellValue(value == null ? string.Empty : value.ToString());
            };
            // Falls back to the code passed in when the record has none yet.
            head("报告编号", reportPrint.ReportCode ?? reportCode);
            head("项目号", BLL.Base_ProjectService.GetProjectCode(reportPrint.ProjectId));
            head("焊缝编号", weld != null ? weld.WeldingCode : null);
            head("规格", reportPrint.Specifications);
            head("检测方法", method != null ? method.Ndt_NdtCode : null);
            head("合格级别", method != null ? method.Ndt_Level : null);
            head("检测时机", reportPrint.TestingTime);
            head("热处理状态", reportPrint.HotProessState);
            // The equipment name is preferred, and the code is used only when the name is null.
            head("设备", reportPrint.EquipmentName ?? reportPrint.EquipmentCode);
            head("透照方式", reportPrint.TransilluminationMode);
            head("管电压", reportPrint.TubeVoltage);
            head("曝光时间", reportPrint.ExposureTime);
            // The UT, MT and PT rows are written for every report whatever its method, so a report
            // that leaves these fields null shows them with empty values.
            head("检测面", reportPrint.UT_DetectionSurface);
            head("探头类型", reportPrint.UT_ProbeType);
            head("电流种类", reportPrint.MT_CurrentType);
            head("检测方法(MT)", reportPrint.MT_TestMethod);
            head("渗透剂", reportPrint.PT_PenetrantGrade);
            // Skipping r here leaves one empty row between the head and the table.
            r++;
            var title = sheet.CreateRow(r++);
            // The order must match the SELECT list, because each data cell is read by position
            // (item[i]). For example, i = 2 puts RepairTag under the third title, so a new column
            // needs adding in both places.
            string[] columns = { "焊缝编号", "底片号", "返修标记", "缺陷性质", "缺陷长度", "评定级别", "是否合格", "备注" };
            for (int i = 0; i < columns.Length; i++)
            {
                title.CreateCell(i).SetCellValue(columns[i]);
            }
            string strSql = @"SELECT w.WeldingCode, q.FilmNum, q.RepairTag, q.DefectNature, q.DefectLength, q.DefectResult, q.IsPass, q.Remark
                              FROM PV_BO_QualityRating AS q
                              JOIN PV_ManagementMethod AS m ON m.MethodId = q.MethodId
                              LEFT JOIN PV_WeldInformation AS w ON w.WeldingId = q.WeldingId
                              WHERE m.EntrustId = @EntrustId AND q.WeldingId = @WeldingId
                              ORDER BY q.FilmNum";
            // Only ratings of this seam whose method belongs to the report's trust are listed. The
            // LEFT JOIN keeps ratings with no matching seam row, and their seam cell comes out
            // empty.
            DataTable table = SQLHelper.GetDataTableRunText(strSql, new[] { new SqlParameter("@EntrustId", reportPrint.EntrustId), new SqlParameter("@WeldingId", reportPrint.WeldingId) });
            foreach (DataRow item in table.Rows)
            {
                var row = sheet.CreateRow(r++);
                for (int i = 0; i < columns.Length; i++)
                {
                    row.CreateCell(i).SetCellValue(item[i] == DBNull.Value ? string.Empty : item[i].ToString());
                }
            }
            // Saved before the file is written, because Response.End stops the request and no code
            // after it would run.
            reportPrint.Printer = this.CurrUser.UserId;
            reportPrint.PrintTime = DateTime.Now;
            Funs.DB.SubmitChanges();

            using (MemoryStream stream = new MemoryStream())
            {
                book.Write(stream);
                Response.Clear();
                Response.ContentType = "application/ms-excel";
                // The name is URL-encoded so its Chinese characters survive the header. A null
                // report code gives a name with no code in it.
                Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("检测报告" + (reportPrint.ReportCode ?? string.Empty) + ".xlsx"));
                Response.BinaryWrite(stream.ToArray());
                Response.End();
            }
        }
    }
}
