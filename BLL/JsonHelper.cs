/*
 * Turns DataTables and sequences into JSON text with Newtonsoft.Json, writing dates as yyyy-MM-dd
 * HH:mm:ss in both paths.
 */
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace BLL
{
    /// <summary>
    /// Turns tables and lists into JSON text.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// An array with one object per row, named by column.
        /// </summary>
        public static string DataTableToJSON(DataTable table)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            // A null table gives an empty array, "[]".
            if (table != null)
            {
                foreach (DataRow dr in table.Rows)
                {
                    Dictionary<string, object> row = new Dictionary<string, object>();
                    foreach (DataColumn column in table.Columns)
                    {
                        // DBNull is replaced by null so that empty cells come out as JSON null.
                        row[column.ColumnName] = dr[column] == System.DBNull.Value ? null : dr[column];
                    }
                    rows.Add(row);
                }
            }
            return JsonConvert.SerializeObject(rows, new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss" });
        }

        public static string DataTableToJson(DataTable table)
        {
            // Gives the same output as DataTableToJSON under a different casing of the name.
            return DataTableToJSON(table);
        }

        public static string ListToJson<T>(IEnumerable<T> list)
        {
            // Uses the same date format as DataTableToJSON.
            return JsonConvert.SerializeObject(list, new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss" });
        }
    }
}
