using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace BLL
{
    /// <summary>
    /// Runs SQL text and stored procedures on the program's database (Funs.ConnString).
    /// </summary>
    public static class SQLHelper
    {
        /// <summary>
        /// A new key value (a Guid as text) for a row of the given entity type.
        /// </summary>
        public static string GetNewID(Type type)
        {
            return Guid.NewGuid().ToString();
        }

        public static string GetNewID()
        {
            return Guid.NewGuid().ToString();
        }

        private static SqlCommand NewCommand(SqlConnection connection, string commandText, CommandType commandType, SqlParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(commandText, connection);
            command.CommandType = commandType;
            command.CommandTimeout = 600;
            if (parameters != null)
            {
                foreach (SqlParameter parameter in parameters)
                {
                    if (parameter == null)
                    {
                        continue;
                    }
                    if (parameter.Value == null && (parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput))
                    {
                        parameter.Value = DBNull.Value;
                    }
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }

        private static DataTable Fill(string commandText, CommandType commandType, SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(Funs.ConnString))
            {
                SqlCommand command = NewCommand(connection, commandText, commandType, parameters);
                DataTable table = new DataTable();
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    adapter.Fill(table);
                }
                command.Parameters.Clear();
                return table;
            }
        }

        /// <summary>
        /// Rows of a SQL query.
        /// </summary>
        public static DataTable GetDataTableRunText(string strSql, SqlParameter[] parameters = null)
        {
            return Fill(strSql, CommandType.Text, parameters);
        }

        /// <summary>
        /// Rows of a SQL query, read through a data reader.
        /// </summary>
        public static DataTable GetSqlDataReaderToDataTable(string strSql, SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(Funs.ConnString))
            {
                SqlCommand command = NewCommand(connection, strSql, CommandType.Text, parameters);
                connection.Open();
                DataTable table = new DataTable();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    table.Load(reader);
                }
                command.Parameters.Clear();
                return table;
            }
        }

        /// <summary>
        /// Rows of a stored procedure.
        /// </summary>
        public static DataTable GetDataTableRunProc(string storedProcName, params SqlParameter[] parameters)
        {
            return Fill(storedProcName, CommandType.StoredProcedure, parameters);
        }

        /// <summary>
        /// Runs a stored procedure; its first result set becomes the table of the given name.
        /// </summary>
        public static DataSet RunProcedure(string storedProcName, IDataParameter[] parameters, string tableName)
        {
            using (SqlConnection connection = new SqlConnection(Funs.ConnString))
            {
                SqlParameter[] sqlParameters = null;
                if (parameters != null)
                {
                    sqlParameters = Array.ConvertAll(parameters, p => (SqlParameter)p);
                }
                SqlCommand command = NewCommand(connection, storedProcName, CommandType.StoredProcedure, sqlParameters);
                DataSet dataSet = new DataSet();
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    adapter.Fill(dataSet, tableName);
                }
                command.Parameters.Clear();
                return dataSet;
            }
        }

        /// <summary>
        /// Runs a SQL query; its rows become the table of the given name.
        /// </summary>
        public static DataSet RunSqlString(string sql, string tableName)
        {
            using (SqlConnection connection = new SqlConnection(Funs.ConnString))
            {
                SqlCommand command = NewCommand(connection, sql, CommandType.Text, null);
                DataSet dataSet = new DataSet();
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    adapter.Fill(dataSet, tableName);
                }
                return dataSet;
            }
        }

        /// <summary>
        /// Runs a SQL statement; returns the number of rows it touched.
        /// </summary>
        public static int ExecutSql(string sql, SqlParameter[] parameters = null)
        {
            using (SqlConnection connection = new SqlConnection(Funs.ConnString))
            {
                SqlCommand command = NewCommand(connection, sql, CommandType.Text, parameters);
                connection.Open();
                int rows = command.ExecuteNonQuery();
                command.Parameters.Clear();
                return rows;
            }
        }

        /// <summary>
        /// The first column of the first row as text, or an empty string.
        /// </summary>
        public static string getStr(string sql, SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(Funs.ConnString))
            {
                SqlCommand command = NewCommand(connection, sql, CommandType.Text, parameters);
                connection.Open();
                object value = command.ExecuteScalar();
                command.Parameters.Clear();
                return value == null || value == DBNull.Value ? string.Empty : value.ToString();
            }
        }

        #region 编号
        // The numbering procedures of the original database (SpGetNewCode, SpGetNewCode3, SpGetNewCode4,
        // SpGetNewCodeByProjectId, SpGetNewCode2ByProjectId, SpGetTrustCodeByProjectId, SpGetFlowCode ...)
        // build their SQL from table and column names; here the same numbering is done in code:
        // the prefix followed by the next free sequence number.

        /// <summary>
        /// Number of digits of the sequence part that the named procedure writes.
        /// </summary>
        private static int DigitsOf(string procName)
        {
            if (procName.Contains("Code2"))
            {
                return 2;
            }
            if (procName.EndsWith("3"))
            {
                return 3;
            }
            return 4;
        }

        private static string NextCode(string tableName, string columnName, string projectId, string prefix, int digits)
        {
            prefix = prefix ?? string.Empty;
            string sql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + columnName + " LIKE @Prefix";
            SqlParameter[] parameters;
            if (projectId != null)
            {
                sql += " AND ProjectId = @ProjectId";
                parameters = new SqlParameter[] { new SqlParameter("@Prefix", prefix + "%"), new SqlParameter("@ProjectId", projectId) };
            }
            else
            {
                parameters = new SqlParameter[] { new SqlParameter("@Prefix", prefix + "%") };
            }
            DataTable table = GetDataTableRunText(sql, parameters);
            int max = 0;
            foreach (DataRow row in table.Rows)
            {
                string code = row[0].ToString();
                if (code.Length > prefix.Length && code.StartsWith(prefix, StringComparison.Ordinal))
                {
                    Match match = Regex.Match(code.Substring(prefix.Length), @"^\d+");
                    int number;
                    if (match.Success && int.TryParse(match.Value, out number) && number > max)
                    {
                        max = number;
                    }
                }
            }
            return prefix + (max + 1).ToString(new string('0', digits));
        }

        /// <summary>
        /// The next code with the prefix in the column of the table.
        /// </summary>
        public static string RunProcNewId(string storedProcName, string tableName, string columnName, string prefix)
        {
            return NextCode(tableName, columnName, null, prefix, DigitsOf(storedProcName));
        }

        /// <summary>
        /// The next code with the prefix in the column of the table, counted within the project.
        /// </summary>
        public static string RunProcNewId(string storedProcName, string tableName, string columnName, string projectId, string prefix)
        {
            return NextCode(tableName, columnName, projectId, prefix, DigitsOf(storedProcName));
        }

        public static string RunProcNewIdByProjectId(string storedProcName, string tableName, string columnName, string projectId, string prefix)
        {
            return NextCode(tableName, columnName, projectId, prefix, DigitsOf(storedProcName));
        }

        /// <summary>
        /// The next running number of the project (a four-digit code).
        /// </summary>
        public static string RunProcFlowCode(string storedProcName, string tableName, string columnName, string projectId)
        {
            return NextCode(tableName, columnName, projectId, string.Empty, 4);
        }
        #endregion
    }
}
