// Stand-in for System.Data.OleDb with the Jet 4.0 provider ("Extended Properties=Excel 8.0"), a Windows component
// that Mono does not have (its OleDbConnection throws NotImplementedException, and again in its finalizer). Only the
// members the import pages call: the connection opens the workbook named by "Data Source", lists its sheets as Jet
// does ("Sheet1$") and the adapter fills a table from "SELECT * FROM [Sheet1$]": the first row gives the column
// names, each cell comes as Jet hands it over (numbers as double, dates as DateTime, text as string, empty as DBNull).
// The reading is NPOI's. Compiled into the web project, these types win over System.Data's (warning CS0436).
using System;
using System.Data;
using System.IO;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public class OleDbConnection : IDisposable
    {
        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        internal IWorkbook Workbook { get; private set; }

        public void Open()
        {
            string source = null;
            foreach (string part in ConnectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    source = part.Substring(eq + 1).Trim();
                }
            }
            using (FileStream fs = new FileStream(source, FileMode.Open, FileAccess.Read))
            {
                try
                {
                    Workbook = WorkbookFactory.Create(fs);
                }
                catch (Exception)
                {
                    throw new InvalidOperationException("External table is not in the expected format.");
                }
            }
        }

        /// <summary>One row per sheet, its TABLE_NAME as Jet gives it: the sheet's name and "$", quoted where it holds a space.</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable table = new DataTable("Tables");
            table.Columns.Add("TABLE_NAME", typeof(string));
            table.Columns.Add("TABLE_TYPE", typeof(string));
            for (int s = 0; s < Workbook.NumberOfSheets; s++)
            {
                string name = Workbook.GetSheetName(s) + "$";
                table.Rows.Add(name.IndexOf(' ') >= 0 ? "'" + name + "'" : name, "TABLE");
            }
            return table;
        }

        public void Close()
        {
            Workbook = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class OleDbCommand
    {
        public string CommandText { get; set; }

        public int CommandTimeout { get; set; }

        public OleDbConnection Connection { get; set; }
    }

    public class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand { CommandText = selectCommandText, CommandTimeout = 30, Connection = selectConnection };
        }

        public OleDbCommand SelectCommand { get; set; }

        /// <summary>Reads the sheet that "SELECT * FROM [name$]" names into a new table srcTable of dataSet; returns its row count.</summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            string text = SelectCommand.CommandText;
            int open = text.IndexOf('['), close = text.LastIndexOf(']');
            string sheetName = text.Substring(open + 1, close - open - 1).Trim('\'');
            if (sheetName.EndsWith("$"))
            {
                sheetName = sheetName.Substring(0, sheetName.Length - 1);
            }
            ISheet sheet = SelectCommand.Connection.Workbook.GetSheet(sheetName);
            if (sheet == null)
            {
                throw new InvalidOperationException("The Microsoft Jet database engine could not find the object '" + sheetName + "$'.");
            }
            DataTable table = new DataTable(srcTable);
            IRow header = sheet.GetRow(sheet.FirstRowNum);
            int width = header == null ? 0 : header.LastCellNum;
            DataFormatter formatter = new DataFormatter();
            for (int c = 0; c < width; c++)
            {
                string name = formatter.FormatCellValue(header.GetCell(c)).Trim();
                if (name.Length == 0 || table.Columns.Contains(name))
                {
                    name = "F" + (c + 1);
                }
                table.Columns.Add(name, typeof(object));
            }
            for (int r = sheet.FirstRowNum + 1; header != null && r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                DataRow dataRow = table.NewRow();
                for (int c = 0; c < width; c++)
                {
                    dataRow[c] = CellValue(row == null ? null : row.GetCell(c));
                }
                table.Rows.Add(dataRow);
            }
            // Like Jet, the sheet ends at its last row that holds a value.
            while (table.Rows.Count > 0 && Array.TrueForAll(table.Rows[table.Rows.Count - 1].ItemArray, v => v == DBNull.Value))
            {
                table.Rows.RemoveAt(table.Rows.Count - 1);
            }
            dataSet.Tables.Add(table);
            return table.Rows.Count;
        }

        private static object CellValue(ICell cell)
        {
            if (cell == null)
            {
                return DBNull.Value;
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        return cell.DateCellValue;
                    }
                    return cell.NumericCellValue;
                case CellType.String:
                    string text = cell.StringCellValue;
                    return string.IsNullOrEmpty(text) ? (object)DBNull.Value : text;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return DBNull.Value;
            }
        }

        public void Dispose()
        {
        }
    }
}
