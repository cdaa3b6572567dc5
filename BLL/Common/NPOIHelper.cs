/*
 * Turns every sheet of an Excel workbook into a DataTable of strings inside one DataSet. NPOI's
 * WorkbookFactory opens .xls and .xlsx the same way. Each sheet's column count comes from its
 * first row, and the column names are taken from that row or generated. A shared DataFormatter
 * turns each cell into text. Any exception stops the reading, keeps the tables built so far and
 * puts its message into errorInfos, so callers must check errorInfos instead of catching.
 */
using System;
using System.Data;
using System.IO;
using NPOI.SS.UserModel;

namespace BLL.Common
{
    /// <summary>
    /// Reads Excel files (.xls and .xlsx) through NPOI.
    /// </summary>
    public static class NPOIHelper
    {
        /// <summary>
        /// One DataTable per sheet. With isFirstRowColumn the first row gives the column names,
        /// otherwise the columns are named Column1, Column2 ... Rows that are wholly empty are
        /// skipped. A file that cannot be read leaves its reason in errorInfos.
        /// </summary>
        public static DataSet ExcelToDataSet(string filePath, ref string errorInfos, bool isFirstRowColumn)
        {
            DataSet ds = new DataSet();
            try
            {
                IWorkbook workbook;
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    workbook = WorkbookFactory.Create(fs);
                }
                DataFormatter formatter = new DataFormatter();
                for (int s = 0; s < workbook.NumberOfSheets; s++)
                {
                    ISheet sheet = workbook.GetSheetAt(s);
                    DataTable table = new DataTable(sheet.SheetName);
                    IRow first = sheet.GetRow(sheet.FirstRowNum);
                    // A sheet without a first row still adds an empty table, so the DataSet keeps
                    // one table per sheet in sheet order.
                    if (first == null)
                    {
                        ds.Tables.Add(table);
                        continue;
                    }
                    // LastCellNum is one past the last cell of the first row, so it serves as the
                    // column count, and cells beyond it in later rows are dropped. For example, a
                    // header in A to D gives 4 columns.
                    int cellCount = first.LastCellNum;
                    for (int c = 0; c < cellCount; c++)
                    {
                        string name = isFirstRowColumn ? formatter.FormatCellValue(first.GetCell(c)).Trim() : "";
                        // Blank or repeated headers fall back to the position name. For example,
                        // headers Name, blank, Name become Name, Column2, Column3.
                        if (name.Length == 0 || table.Columns.Contains(name))
                        {
                            name = "Column" + (c + 1);
                        }
                        table.Columns.Add(name);
                    }
                    // With headers, the data starts one row below the first row; otherwise the
                    // first row is data too.
                    int start = isFirstRowColumn ? sheet.FirstRowNum + 1 : sheet.FirstRowNum;
                    for (int r = start; r <= sheet.LastRowNum; r++)
                    {
                        IRow row = sheet.GetRow(r);
                        // Rows that do not exist in the sheet come back null and are skipped.
                        if (row == null)
                        {
                            continue;
                        }
                        DataRow dataRow = table.NewRow();
                        bool empty = true;
                        for (int c = 0; c < cellCount; c++)
                        {
                            // Cells are stored as their formatted text, so every DataTable column
                            // holds strings.
                            string value = formatter.FormatCellValue(row.GetCell(c));
                            dataRow[c] = value;
                            if (!string.IsNullOrWhiteSpace(value))
                            {
                                empty = false;
                            }
                        }
                        // A row is kept when any cell has non-blank text, so a row of only spaces
                        // is dropped.
                        if (!empty)
                        {
                            table.Rows.Add(dataRow);
                        }
                    }
                    ds.Tables.Add(table);
                }
            }
            catch (Exception ex)
            {
                // The message replaces whatever errorInfos held, and the partly filled DataSet is
                // still returned below.
                errorInfos = ex.Message;
            }
            return ds;
        }
    }
}
