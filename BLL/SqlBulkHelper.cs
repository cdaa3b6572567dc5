using System.Collections.Generic;
using System.Data.SqlClient;

namespace BLL
{
    /// <summary>
    /// Writes many rows of one table at once (the SES report import).
    /// </summary>
    public static class SqlBulkHelper
    {
        /// <summary>
        /// A connection to the program's database.
        /// </summary>
        public static SqlConnection GetCon()
        {
            return new SqlConnection(Funs.ConnString);
        }

        /// <summary>
        /// Inserts the rows of list into their table (tableName, the table T is mapped to) over conn;
        /// answers the number of rows written. Given a transaction of conn, the rows are written in it
        /// and conn stays open for the caller to commit.
        /// </summary>
        public static int BulkInsert<T>(SqlConnection conn, string tableName, List<T> list, SqlTransaction transaction = null) where T : class
        {
            using (transaction == null ? conn : null)
            using (var db = new Model.SGGLDB(conn))
            {
                db.Transaction = transaction;
                db.GetTable<T>().InsertAllOnSubmit(list);
                db.SubmitChanges();
            }
            return list.Count;
        }
    }
}
