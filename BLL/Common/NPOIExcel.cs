using System;
using System.IO;
using NPOI.SS.UserModel;

namespace BLL.Common
{
    /// <summary>
    /// An Excel workbook opened from a template file, filled cell by cell and saved to a stream.
    /// </summary>
    public class NPOIExcel
    {
        private readonly IWorkbook workbook;

        public NPOIExcel(string tempPath)
        {
            using (FileStream file = new FileStream(tempPath, FileMode.Open, FileAccess.Read))
            {
                workbook = WorkbookFactory.Create(file);
            }
            ActiveSheet = workbook.GetSheetAt(0);
        }

        /// <summary>
        /// The sheet SetValue writes to (the first one).
        /// </summary>
        public ISheet ActiveSheet { get; set; }

        public ICellStyle CreateCellStyle()
        {
            return workbook.CreateCellStyle();
        }

        /// <summary>
        /// Writes the value into the cell (row and column from 0); null leaves the cell empty.
        /// </summary>
        public void SetValue(int rowIndex, int columnIndex, object value)
        {
            IRow row = ActiveSheet.GetRow(rowIndex) ?? ActiveSheet.CreateRow(rowIndex);
            ICell cell = row.GetCell(columnIndex) ?? row.CreateCell(columnIndex);
            if (value == null)
            {
                cell.SetCellValue(string.Empty);
            }
            else if (value is DateTime)
            {
                cell.SetCellValue(((DateTime)value).ToString("yyyy-MM-dd"));
            }
            else if (value is decimal || value is double || value is float || value is int || value is long)
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
            else
            {
                cell.SetCellValue(value.ToString());
            }
        }

        /// <summary>
        /// The workbook as it is now.
        /// </summary>
        public MemoryStream Save()
        {
            MemoryStream stream = new MemoryStream();
            workbook.Write(stream, true);
            return stream;
        }
    }
}
