/*
 * Builds two Excel downloads from workbook templates kept under File\Excel: a contractor contact
 * list and an FO report. Each click handler loads rows from a database view and narrows them in
 * memory with the same hidden-field filters (hdConstRecords, hdFoNo, hdDiscipline and the rest),
 * which both handlers read from this page. It then writes one sheet row per record into the
 * template's Sheet1, starting below row 0. The filled workbook is saved as out.xlsx in a fresh
 * per-request folder and streamed back as an attachment before the response is ended.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BLL;
using Model;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedData : PageBase
    {
        protected void btnExport1_Click(object sender, EventArgs e)
        {

            // The template and every generated export folder share this root under the site's
            // physical path.
            string rootPath = Server.MapPath("~/") + "File\\Excel\\";
            string initTemplatePath = rootPath + "FC_Contractor_Contact_Person_List.xlsx";
            // The timestamp plus a GUID gives each export its own folder, so two users exporting
            // at once never write to the same out.xlsx.
            string uploadfilepath = rootPath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            if (!Directory.Exists(uploadfilepath))
            {
                Directory.CreateDirectory(uploadfilepath);
            }
            string newUrl = uploadfilepath + "out.xlsx";

            // The template is opened read-only; all edits stay in the in-memory workbook and are
            // written to newUrl, so the template file itself is never modified.
            FileStream file = new FileStream(initTemplatePath, FileMode.Open, FileAccess.Read);
            XSSFWorkbook hssfworkbook = new XSSFWorkbook(file, false);
            XSSFSheet sheet = (XSSFSheet)hssfworkbook.GetSheet("Sheet1");
            // One font object is created here and reused for every data cell written below.
            XSSFFont font = (XSSFFont)hssfworkbook.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 10;
            // The query keeps only the fixed Type value and the Valid or Expired Soon statuses,
            // newest FO_NO first; ToList loads all of them, so every filter below runs in memory.
            var projectList = BLL.Funs.DB.View_FC_SESRelatedData.Where(x => x.Type == "现场服务类" &&
            (x.FC_Status == "Valid" || x.FC_Status == "Expired Soon")).OrderByDescending(x => x.FO_NO).ToList();

            // Each non-blank hidden field narrows the list further, so the filters combine with
            // AND; a blank field leaves the list unchanged.
            if (!string.IsNullOrEmpty(this.hdConstRecords.Text.Trim()))
            {
                projectList = projectList.Where(x => x.ConstRecords == this.hdConstRecords.Text.Trim()).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdFoNo.Text.Trim()))
            {
                // FO_NO uses a substring match, so a filter of "12" keeps both "12" and "A120".
                projectList = projectList.Where(x => x.FO_NO.Contains(this.hdFoNo.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdDiscipline.Text.Trim()))
            {
                // Discipline is an exact match on the id, unlike the Contains matches used for the
                // other fields.
                projectList = projectList.Where(x => x.DisciplineId == this.hdDiscipline.Text.Trim()).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdContractor.Text.Trim()))
            {
                projectList = projectList.Where(x => x.ContractorId.Contains(this.hdContractor.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdContractAdmin.Text.Trim()))
            {
                projectList = projectList.Where(x => x.Contract_AdminId.Contains(this.hdContractAdmin.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdBuyer.Text.Trim()))
            {
                projectList = projectList.Where(x => x.Buyer.Contains(this.hdBuyer.Text.Trim())).ToList();
            }

            if (!string.IsNullOrEmpty(this.hdMainCoord.Text.Trim()))
            {
                projectList = projectList.Where(x => x.Main_CoordinatorId.Contains(this.hdMainCoord.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdMCDepartment.Text.Trim()))
            {
                projectList = projectList.Where(x => x.MCDept.Contains(this.hdMCDepartment.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdFCStatus.Text.Trim()))
            {
                // The status filter applies on top of the FC_Status prefilter above, and any value
                // other than the three handled here leaves the list as it is. Rows with a null
                // Expire_Date fail each of these comparisons, so any chosen status drops them.
                if (this.hdFCStatus.Text.Trim() == "Valid")
                {
                    projectList = projectList.Where(x => x.Expire_Date > DateTime.Now).ToList();
                }
                else if (this.hdFCStatus.Text.Trim() == "Expired Soon")
                {
                    // Keeps expiry dates that are still ahead but no more than six months away.
                    // For example, an expiry four months from now passes, while one eight months
                    // out fails because eight minus six leaves it two months in the future.
                    projectList = projectList.Where(x => x.Expire_Date > DateTime.Now && (x.Expire_Date.Value.AddMonths(-6) <= DateTime.Now)).ToList();
                }
                else if (this.hdFCStatus.Text.Trim() == "Expired")
                {
                    projectList = projectList.Where(x => x.Expire_Date < DateTime.Now).ToList();
                }

            }
            // With no rows the template is still saved and downloaded, only without data.
            if (projectList.Count > 0)
            {
                //表格里的数据:

                int i = 1;
                foreach (var x in projectList)
                {

                    // Rows and cells that already exist in the template are reused with their
                    // formatting, and only missing ones are created, so GetCell never returns null
                    // in the writes below.
                    if (sheet.GetRow(i) == null)
                        sheet.CreateRow(i);

                    if (sheet.GetRow(i).GetCell(0) == null)
                        sheet.GetRow(i).CreateCell(0);
                    sheet.GetRow(i).GetCell(0).SetCellValue(x.Discipline);
                    // The font is set on the style object the cell currently points to, not on a
                    // new style.
                    sheet.GetRow(i).GetCell(0).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(1) == null)
                        sheet.GetRow(i).CreateCell(1);
                    sheet.GetRow(i).GetCell(1).SetCellValue(x.Contractor);
                    sheet.GetRow(i).GetCell(1).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(2) == null)
                        sheet.GetRow(i).CreateCell(2);
                    // The columns follow the order of this report's template: discipline,
                    // contractor, FO number, then admin, buyer and contact fields through column
                    // 16.
                    sheet.GetRow(i).GetCell(2).SetCellValue(x.FO_NO.ToString());
                    sheet.GetRow(i).GetCell(2).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(3) == null)
                        sheet.GetRow(i).CreateCell(3);
                    sheet.GetRow(i).GetCell(3).SetCellValue(x.Contract_Admin);
                    sheet.GetRow(i).GetCell(3).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(4) == null)
                        sheet.GetRow(i).CreateCell(4);
                    sheet.GetRow(i).GetCell(4).SetCellValue(x.Buyer);
                    sheet.GetRow(i).GetCell(4).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(5) == null)
                        sheet.GetRow(i).CreateCell(5);
                    sheet.GetRow(i).GetCell(5).SetCellValue(x.Main_Coordinator);
                    sheet.GetRow(i).GetCell(5).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(6) == null)
                        sheet.GetRow(i).CreateCell(6);
                    sheet.GetRow(i).GetCell(6).SetCellValue(x.User_Representative);
                    sheet.GetRow(i).GetCell(6).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(7) == null)
                        sheet.GetRow(i).CreateCell(7);
                    sheet.GetRow(i).GetCell(7).SetCellValue(x.Type);
                    sheet.GetRow(i).GetCell(7).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(8) == null)
                        sheet.GetRow(i).CreateCell(8);
                    sheet.GetRow(i).GetCell(8).SetCellValue(x.Contract_Person);
                    sheet.GetRow(i).GetCell(8).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(9) == null)
                        sheet.GetRow(i).CreateCell(9);
                    sheet.GetRow(i).GetCell(9).SetCellValue(x.Contract_Tel);
                    sheet.GetRow(i).GetCell(9).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(10) == null)
                        sheet.GetRow(i).CreateCell(10);
                    sheet.GetRow(i).GetCell(10).SetCellValue(x.Email);
                    sheet.GetRow(i).GetCell(10).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(11) == null)
                        sheet.GetRow(i).CreateCell(11);
                    sheet.GetRow(i).GetCell(11).SetCellValue(x.MainHead);
                    sheet.GetRow(i).GetCell(11).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(12) == null)
                        sheet.GetRow(i).CreateCell(12);
                    sheet.GetRow(i).GetCell(12).SetCellValue(x.MainHeadContact);
                    sheet.GetRow(i).GetCell(12).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(13) == null)
                        sheet.GetRow(i).CreateCell(13);
                    sheet.GetRow(i).GetCell(13).SetCellValue(x.SafetyOfficer);
                    sheet.GetRow(i).GetCell(13).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(14) == null)
                        sheet.GetRow(i).CreateCell(14);
                    sheet.GetRow(i).GetCell(14).SetCellValue(x.SafetyOfficerContact);
                    sheet.GetRow(i).GetCell(14).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(15) == null)
                        sheet.GetRow(i).CreateCell(15);
                    sheet.GetRow(i).GetCell(15).SetCellValue(x.ProjectManager);
                    sheet.GetRow(i).GetCell(15).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(16) == null)
                        sheet.GetRow(i).CreateCell(16);
                    sheet.GetRow(i).GetCell(16).SetCellValue(x.ProjectManagerContact);
                    sheet.GetRow(i).GetCell(16).CellStyle.SetFont(font);




                    i++;
                }
            }

            // This flag makes Excel recalculate the template's formulas when the file is opened,
            // so any formula that reads the filled cells shows the new data.
            sheet.ForceFormulaRecalculation = true;
            using (var fs = File.OpenWrite(newUrl))
            {
                // The workbook is written to out.xlsx before the response is built, because
                // Content-Length below is read from that saved file.
                hssfworkbook.Write(fs);   //向打开的这个xls文件中写入并保存。

            }
            var files = new FileInfo(newUrl);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The file on disk is always out.xlsx; the name the browser sees is the report prefix
            // plus a URL-encoded timestamp.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "FC_Contractor_Contact_Person_List" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", files.Length.ToString());
            Response.ContentType = "application/ms-excel";
            // End stops page processing right after the file is sent, so no page markup is
            // appended to the workbook bytes.
            Response.WriteFile(files.FullName);
            Response.End();
        }
        /// <summary>
        /// Produces the FO report with the same filter set and save-and-stream steps as the contact
        /// list, but from View_FC_Report, with no Type or status prefilter, and with numeric and
        /// date columns.
        /// </summary>
        protected void btnFoExport_Click(object sender, EventArgs e)
        {

            string rootPath = Server.MapPath("~/") + "File\\Excel\\";
            string initTemplatePath = rootPath + "FO Report.xlsx";
            string uploadfilepath = rootPath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            if (!Directory.Exists(uploadfilepath))
            {
                Directory.CreateDirectory(uploadfilepath);
            }
            // As in the contact export, the saved file is always named out.xlsx inside a folder
            // unique to this request.
            string newUrl = uploadfilepath + "out.xlsx";

            FileStream file = new FileStream(initTemplatePath, FileMode.Open, FileAccess.Read);
            XSSFWorkbook hssfworkbook = new XSSFWorkbook(file, false);
            XSSFSheet sheet = (XSSFSheet)hssfworkbook.GetSheet("Sheet1");
            // cellstyle2 gives date cells a yyyy/m/d display format; without it Excel shows a
            // DateTime value as a plain serial number.
            var df = hssfworkbook.CreateDataFormat();
            var cellstyle = hssfworkbook.CreateCellStyle();
            cellstyle.DataFormat = df.GetFormat("#,##0.00");
            var cellstyle2 = hssfworkbook.CreateCellStyle();
            cellstyle2.DataFormat = df.GetFormat("yyyy/m/d");
            // In this report the shared font is applied only to the FO number column.
            XSSFFont font = (XSSFFont)hssfworkbook.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 10;

            // All rows of the view are loaded and sorted by FC_Status text descending before the
            // in-memory filters run.
            var FOList = BLL.Funs.DB.View_FC_Report.OrderByDescending(x => x.FC_Status).ToList();

            // These filters mirror the contact export exactly, reading the same hidden fields, so
            // both downloads reflect one set of screen criteria.
            if (!string.IsNullOrEmpty(this.hdConstRecords.Text.Trim()))
            {
                FOList = FOList.Where(x => x.ConstRecords == this.hdConstRecords.Text.Trim()).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdFoNo.Text.Trim()))
            {
                FOList = FOList.Where(x => x.FO_NO.Contains(this.hdFoNo.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdDiscipline.Text.Trim()))
            {
                FOList = FOList.Where(x => x.DisciplineId == this.hdDiscipline.Text.Trim()).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdContractor.Text.Trim()))
            {
                FOList = FOList.Where(x => x.ContractorId.Contains(this.hdContractor.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdContractAdmin.Text.Trim()))
            {
                FOList = FOList.Where(x => x.Contract_AdminId.Contains(this.hdContractAdmin.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdBuyer.Text.Trim()))
            {
                FOList = FOList.Where(x => x.Buyer.Contains(this.hdBuyer.Text.Trim())).ToList();
            }

            if (!string.IsNullOrEmpty(this.hdMainCoord.Text.Trim()))
            {
                FOList = FOList.Where(x => x.Main_CoordinatorId.Contains(this.hdMainCoord.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdMCDepartment.Text.Trim()))
            {
                FOList = FOList.Where(x => x.MCDept.Contains(this.hdMCDepartment.Text.Trim())).ToList();
            }
            // Because there is no status prefilter here, the Expired branch can actually return
            // rows; rows with a null Expire_Date still drop out under any chosen status.
            if (!string.IsNullOrEmpty(this.hdFCStatus.Text.Trim()))
            {
                if (this.hdFCStatus.Text.Trim() == "Valid")
                {
                    FOList = FOList.Where(x => x.Expire_Date > DateTime.Now).ToList();
                }
                else if (this.hdFCStatus.Text.Trim() == "Expired Soon")
                {
                    FOList = FOList.Where(x => x.Expire_Date > DateTime.Now && (x.Expire_Date.Value.AddMonths(-6) <= DateTime.Now)).ToList();
                }
                else if (this.hdFCStatus.Text.Trim() == "Expired")
                {
                    FOList = FOList.Where(x => x.Expire_Date < DateTime.Now).ToList();
                }

            }
            // An empty result still produces a download of the unchanged template.
            if (FOList.Count > 0)
            {
                //表格里的数据:

                int i = 1;
                foreach (var x in FOList)
                {

                    if (sheet.GetRow(i) == null)
                        sheet.CreateRow(i);

                    if (sheet.GetRow(i).GetCell(0) == null)
                        sheet.GetRow(i).CreateCell(0);
                    sheet.GetRow(i).GetCell(0).SetCellValue(x.FO_NO.ToString());
                    sheet.GetRow(i).GetCell(0).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(1) == null)
                        sheet.GetRow(i).CreateCell(1);
                    sheet.GetRow(i).GetCell(1).SetCellValue(x.Contractor);

                    if (sheet.GetRow(i).GetCell(2) == null)
                        sheet.GetRow(i).CreateCell(2);
                    sheet.GetRow(i).GetCell(2).SetCellValue(x.Discipline);

                    if (sheet.GetRow(i).GetCell(3) == null)
                        sheet.GetRow(i).CreateCell(3);
                    sheet.GetRow(i).GetCell(3).SetCellValue(x.Contract_Admin);

                    if (sheet.GetRow(i).GetCell(4) == null)
                        sheet.GetRow(i).CreateCell(4);
                    sheet.GetRow(i).GetCell(4).SetCellValue(x.Buyer);

                    if (sheet.GetRow(i).GetCell(5) == null)
                        sheet.GetRow(i).CreateCell(5);
                    sheet.GetRow(i).GetCell(5).SetCellValue(x.Main_Coordinator);

                    if (sheet.GetRow(i).GetCell(6) == null)
                        sheet.GetRow(i).CreateCell(6);
                    sheet.GetRow(i).GetCell(6).SetCellValue(x.MCDept);

                    if (sheet.GetRow(i).GetCell(7) == null)
                        sheet.GetRow(i).CreateCell(7);
                    // A null amount is written as 0 rather than left blank, so a missing Budget
                    // appears as 0 in the sheet.
                    sheet.GetRow(i).GetCell(7).SetCellValue(x.Budget == null ? 0 : Convert.ToDouble(x.Budget));

                    if (sheet.GetRow(i).GetCell(8) == null)
                        sheet.GetRow(i).CreateCell(8);
                    sheet.GetRow(i).GetCell(8).SetCellValue(x.Actual_Cost == null ? 0 : Convert.ToDouble(x.Actual_Cost));

                    if (sheet.GetRow(i).GetCell(9) == null)
                        sheet.GetRow(i).CreateCell(9);
                    sheet.GetRow(i).GetCell(9).SetCellValue(x.Commitment == null ? 0 : Convert.ToDouble(x.Commitment));

                    if (sheet.GetRow(i).GetCell(10) == null)
                        sheet.GetRow(i).CreateCell(10);
                    sheet.GetRow(i).GetCell(10).SetCellValue(x.Spending_commitment == null ? 0 : Convert.ToDouble(x.Spending_commitment));

                    if (sheet.GetRow(i).GetCell(11) == null)
                        sheet.GetRow(i).CreateCell(11);
                    // Dates are written only when present, and they get the date style. When the
                    // date is null, a reused template cell keeps whatever value it already held,
                    // and a newly created cell stays empty.
                    if (x.Validate_Date != null)
                    {
                        sheet.GetRow(i).GetCell(11).SetCellValue(Convert.ToDateTime(x.Validate_Date));
                        sheet.GetRow(i).GetCell(11).CellStyle = cellstyle2;
                    }

                    if (sheet.GetRow(i).GetCell(12) == null)
                        sheet.GetRow(i).CreateCell(12);

                    // Expire_Date is the same field the status filter above compares against
                    // DateTime.Now.
                    if (x.Expire_Date != null)
                    {
                        sheet.GetRow(i).GetCell(12).SetCellValue(Convert.ToDateTime(x.Expire_Date));
                        sheet.GetRow(i).GetCell(12).CellStyle = cellstyle2;
                    }

                    if (sheet.GetRow(i).GetCell(13) == null)
                        sheet.GetRow(i).CreateCell(13);
                    // UnusedBudget follows the same null-to-zero rule as the other amount columns.
                    sheet.GetRow(i).GetCell(13).SetCellValue(x.UnusedBudget == null ? 0 : Convert.ToDouble(x.UnusedBudget));

                    if (sheet.GetRow(i).GetCell(14) == null)
                        sheet.GetRow(i).CreateCell(14);
                    // The volume and budget-progress fields from here to column 21 are passed to
                    // SetCellValue unchanged, with no null handling or format applied.
                    sheet.GetRow(i).GetCell(14).SetCellValue(x.UnusedBudgetRate);

                    if (sheet.GetRow(i).GetCell(15) == null)
                        sheet.GetRow(i).CreateCell(15);
                    sheet.GetRow(i).GetCell(15).SetCellValue(x.Volume_Allocation);

                    if (sheet.GetRow(i).GetCell(16) == null)
                        sheet.GetRow(i).CreateCell(16);
                    sheet.GetRow(i).GetCell(16).SetCellValue(x.Target_Volume);

                    if (sheet.GetRow(i).GetCell(17) == null)
                        sheet.GetRow(i).CreateCell(17);
                    sheet.GetRow(i).GetCell(17).SetCellValue(x.Actual_Volume);

                    if (sheet.GetRow(i).GetCell(18) == null)
                        sheet.GetRow(i).CreateCell(18);
                    sheet.GetRow(i).GetCell(18).SetCellValue(x.Volume_Deviation);

                    if (sheet.GetRow(i).GetCell(19) == null)
                        sheet.GetRow(i).CreateCell(19);
                    sheet.GetRow(i).GetCell(19).SetCellValue(x.Volume_allocation_deviation);

                    if (sheet.GetRow(i).GetCell(20) == null)
                        sheet.GetRow(i).CreateCell(20);
                    sheet.GetRow(i).GetCell(20).SetCellValue(x.Budget_Running_out);

                    if (sheet.GetRow(i).GetCell(21) == null)
                        sheet.GetRow(i).CreateCell(21);
                    sheet.GetRow(i).GetCell(21).SetCellValue(x.Budget_progress_VS_Time);




                    i++;
                }
            }

            // Recalculation on open lets any formula columns in the FO template pick up the values
            // written above.
            sheet.ForceFormulaRecalculation = true;
            using (var fs = File.OpenWrite(newUrl))
            {
                // The file is written here and its size read back below for the Content-Length
                // header.
                hssfworkbook.Write(fs);   //向打开的这个xls文件中写入并保存。

            }
            var files = new FileInfo(newUrl);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The download name is the FO Report prefix plus a URL-encoded timestamp, whatever the
            // on-disk name.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "FO Report" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", files.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(files.FullName);
            // Ending the response after WriteFile keeps the page's own output out of the
            // downloaded file.
            Response.End();
        }
    }
}
