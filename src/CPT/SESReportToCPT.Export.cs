/*
 * Writes one CPT as an .xlsx download. The file holds a label/value block for the header, an empty
 * row, a title row, and one row per SES sorted by SES number. Every cell is written as text:
 * decimals to two places and dates as yyyy-MM-dd.
 */
using System;
using System.IO;
using System.Linq;
using BLL;
using NPOI.XSSF.UserModel;

namespace FineUIPro.Web.CPT
{
    /// <summary>
    /// The CPT report export (btnExport) that SESReportToCPT calls and the source does not hold:
    /// the chosen CPT's header and its SES lines as an Excel file.
    /// </summary>
    public partial class SESReportToCPT
    {
        private void ExportExcel(string cptNo)
        {
            // An unknown CPT number shows an alert and writes no file.
            var cpt = Funs.DB.CPTList.FirstOrDefault(x => x.CPT_No == cptNo);
            if (cpt == null)
            {
                Alert.ShowInParent("No data!");
                return;
            }
            var sesList = Funs.DB.SESList.Where(x => x.CPT_No == cptNo).OrderBy(x => x.SES).ToList();
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("CPT");
            // Label and value alternate; each pair becomes one row, so the 12 entries fill rows 0
            // to 5.
            string[] head = { "CPT No.", cpt.CPT_No, "Contract No.", cpt.Contract_No, "Contractor", (cpt.ContractorEng + " " + cpt.ContractorCN).Trim(),
                "Report Date", string.Format("{0:yyyy-MM-dd}", cpt.Report_Date), "Net Amount", cpt.Net_Amount.HasValue ? cpt.Net_Amount.Value.ToString("0.00") : "",
                "Tax Amount", cpt.Tax_Amount };
            for (int i = 0; i < head.Length; i += 2)
            {
                var row = sheet.CreateRow(i / 2);
                row.CreateCell(0).SetCellValue(head[i]);
                // A null value, such as a missing tax amount, becomes an empty cell.
                row.CreateCell(1).SetCellValue(head[i + 1] ?? "");
            }
            string[] cols = { "SES", "Short Description", "Requisitioner", "Start Date", "End Date", "Budget", "Quotation", "Net Value", "Tax Value", "Punishment", "Deviation", "Deduction" };
            // The 12 header entries give 6 rows, so the title row is 7 and row 6 stays empty.
            int r = head.Length / 2 + 1;
            var title = sheet.CreateRow(r++);
            for (int c = 0; c < cols.Length; c++)
            {
                title.CreateCell(c).SetCellValue(cols[c]);
            }
            foreach (var s in sesList)
            {
                var row = sheet.CreateRow(r++);
                object[] v = { s.SES, s.Short_Description, s.Requistioner, string.Format("{0:yyyy-MM-dd}", s.Start_Date), string.Format("{0:yyyy-MM-dd}", s.End_Date),
                    s.Budget, s.Quotation, s.Net_Value, s.Tax_Value, s.Punishment, s.Deviation, s.Deduction };
                for (int c = 0; c < v.Length; c++)
                {
                    // Decimals are written as "0.00" text and other values through ToString, so no
                    // cell holds a number.
                    row.CreateCell(c).SetCellValue(v[c] == null ? "" : (v[c] is decimal d ? d.ToString("0.00") : v[c].ToString()));
                }
            }
            using (var ms = new MemoryStream())
            {
                book.Write(ms);
                Response.Clear();
                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                // UrlEncode keeps characters in the CPT number from breaking the header value.
                Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode(cptNo + ".xlsx"));
                Response.BinaryWrite(ms.ToArray());
                // End stops the page after the file, so no page markup is appended to it.
                Response.End();
            }
        }
    }
}
