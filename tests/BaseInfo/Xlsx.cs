using System.IO.Compression;
using System.Security;
using System.Text;
using NPOI.SS.UserModel;

namespace Sggl.Tests.BaseInfo;

/// <summary>Writes a one-sheet Excel file (Sheet1, inline strings) for the import tests.</summary>
internal static class Xlsx
{
    /// <summary>
    /// Column letters are single characters from 'A', so a row holds at most 26 cells (A to Z). Row
    /// r of the array becomes sheet row r + 1, e.g. rows[1][2] is cell C2.
    /// </summary>
    public static byte[] Sheet(params string[][] rows)
    {
        var sheet = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
        for (int r = 0; r < rows.Length; r++)
        {
            sheet.Append($"<row r=\"{r + 1}\">");
            for (int c = 0; c < rows[r].Length; c++)
                sheet.Append($"<c r=\"{(char)('A' + c)}{r + 1}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(rows[r][c])}</t></is></c>");
            sheet.Append("</row>");
        }
        sheet.Append("</sheetData></worksheet>");
        var files = new Dictionary<string, string>
        {
            ["[Content_Types].xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                + "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>",
            ["_rels/.rels"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                + "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>",
            ["xl/workbook.xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" "
                + "xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
            ["xl/_rels/workbook.xml.rels"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                + "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>",
            ["xl/worksheets/sheet1.xml"] = sheet.ToString(),
        };
        using var ms = new MemoryStream();
        // The archive is left open on ms because its central directory is written only when it is
        // disposed. ToArray therefore has to run after this block closes.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            foreach (var f in files)
                using (var w = new StreamWriter(zip.CreateEntry(f.Key).Open()))
                    w.Write(f.Value);
        return ms.ToArray();
    }

    /// <summary>Fills the rows below a template's header (the file a page's 模板下载 sends) with NPOI: a double or DateTime
    /// goes in as a number or date, null as no cell, anything else as text.</summary>
    public static byte[] Fill(byte[] template, params object?[][] rows)
    {
        var book = WorkbookFactory.Create(new MemoryStream(template));
        var sheet = book.GetSheetAt(0);
        // One date style is shared by every date cell rather than made per cell.
        var date = book.CreateCellStyle();
        date.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd");
        // LastRowNum is zero-based, so data starts just under the header. With a one-row header,
        // the first row goes at index 1 (Excel row 2) and the second at index 2 (Excel row 3).
        int next = sheet.LastRowNum + 1;
        foreach (var values in rows)
        {
            var row = sheet.CreateRow(next++);
            for (int c = 0; c < values.Length; c++)
            {
                switch (values[c])
                {
                    // A null leaves the cell out, so the import reads that column as empty.
                    case null: break;
                    // Only double is written as a number; an int or decimal falls to default and
                    // goes in as text.
                    case double d: row.CreateCell(c).SetCellValue(d); break;
                    case DateTime t: var cell = row.CreateCell(c); cell.SetCellValue(t); cell.CellStyle = date; break;
                    default: row.CreateCell(c).SetCellValue(values[c]!.ToString()); break;
                }
            }
        }
        using var ms = new MemoryStream();
        // The stream is left open so ToArray can still read it after Write.
        book.Write(ms, true);
        return ms.ToArray();
    }
}
