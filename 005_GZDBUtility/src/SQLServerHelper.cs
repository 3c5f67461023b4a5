using System;
using System.Data;
using System.Data.SqlClient;

namespace GZ_DBUtility
{
    /// <summary>
    /// SQL Server 数据访问帮助类: 每次调用用连接字符串打开自己的连接, 或加入调用者的事务.
    /// </summary>
    public static class SQLServerHelper
    {
        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (SqlCommand cmd = PrepareCommand(conn, null, commandType, commandText, commandParameters))
                {
                    int result = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return result;
                }
            }
        }

        public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlCommand cmd = PrepareCommand(transaction.Connection, transaction, commandType, commandText, commandParameters))
            {
                int result = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                return result;
            }
        }

        /// <summary>
        /// 没有返回行时为 null.
        /// </summary>
        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (SqlCommand cmd = PrepareCommand(conn, null, commandType, commandText, commandParameters))
                {
                    object result = cmd.ExecuteScalar();
                    cmd.Parameters.Clear();
                    return result;
                }
            }
        }

        public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlCommand cmd = PrepareCommand(transaction.Connection, transaction, commandType, commandText, commandParameters))
            {
                object result = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return result;
            }
        }

        public static DataTable DataTable(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return ExecuteDataset(connectionString, commandType, commandText, commandParameters).Tables[0];
        }

        public static DataTable DataTable(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlCommand cmd = PrepareCommand(transaction.Connection, transaction, commandType, commandText, commandParameters))
            {
                DataTable table = new DataTable();
                new SqlDataAdapter(cmd).Fill(table);
                cmd.Parameters.Clear();
                return table;
            }
        }

        /// <summary>
        /// 第一行, 没有数据时为 null.
        /// </summary>
        public static DataRow DataRow(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            DataTable table = DataTable(connectionString, commandType, commandText, commandParameters);
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (SqlCommand cmd = PrepareCommand(conn, null, commandType, commandText, commandParameters))
                {
                    DataSet ds = new DataSet();
                    new SqlDataAdapter(cmd).Fill(ds);
                    cmd.Parameters.Clear();
                    return ds;
                }
            }
        }

        /// <summary>
        /// 跳过为 null 的参数, null 值以 DBNull 发送.
        /// </summary>
        private static SqlCommand PrepareCommand(SqlConnection conn, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand cmd = new SqlCommand(commandText, conn, transaction);
            cmd.CommandType = commandType;
            if (commandParameters != null)
            {
                foreach (SqlParameter p in commandParameters)
                {
                    if (p == null) continue;
                    if (p.Value == null) p.Value = DBNull.Value;
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }
    }
}
