/*
 * Runs SQL Server commands and returns a row count, a single value, a DataSet, its first table or
 * its first row. Overloads that take a connection string open a connection through Open and
 * dispose of it when the call ends. Overloads that take a SqlTransaction run on that transaction's
 * connection and leave opening, committing and closing to the caller. Every path builds the
 * command in Execute, with a delegate choosing how the command is run.
 */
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
            return Open(connectionString, conn => Execute(conn, null, commandType, commandText, commandParameters, cmd => cmd.ExecuteNonQuery()));
        }

        public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return Execute(transaction.Connection, transaction, commandType, commandText, commandParameters, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>
        /// 没有返回行时为 null.
        /// </summary>
        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return Open(connectionString, conn => Execute(conn, null, commandType, commandText, commandParameters, cmd => cmd.ExecuteScalar()));
        }

        public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return Execute(transaction.Connection, transaction, commandType, commandText, commandParameters, cmd => cmd.ExecuteScalar());
        }

        public static DataTable DataTable(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // Only the first result set is returned; a command that yields no result set makes
            // Tables[0] throw.
            return ExecuteDataset(connectionString, commandType, commandText, commandParameters).Tables[0];
        }

        public static DataTable DataTable(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return Execute(transaction.Connection, transaction, commandType, commandText, commandParameters, Fill).Tables[0];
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
            return Open(connectionString, conn => Execute(conn, null, commandType, commandText, commandParameters, Fill));
        }

        /// <summary>
        /// The connection is opened before action runs and is disposed as soon as action returns or
        /// throws, so whatever action returns must not need the connection afterwards; a filled
        /// DataSet holds its own data, which is why it can be returned.
        /// </summary>
        private static T Open<T>(string connectionString, Func<SqlConnection, T> action)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                return action(conn);
            }
        }

        private static DataSet Fill(SqlCommand cmd)
        {
            DataSet ds = new DataSet();
            // The adapter runs the command on the connection that is already open and leaves that
            // connection open.
            new SqlDataAdapter(cmd).Fill(ds);
            return ds;
        }

        /// <summary>
        /// 跳过为 null 的参数, null 值以 DBNull 发送; 执行后清空参数, 同一组参数可再交给下一条命令.
        /// </summary>
        private static T Execute<T>(SqlConnection conn, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters, Func<SqlCommand, T> execute)
        {
            using (SqlCommand cmd = new SqlCommand(commandText, conn, transaction))
            {
                cmd.CommandType = commandType;
                if (commandParameters != null)
                {
                    foreach (SqlParameter p in commandParameters)
                    {
                        if (p == null) continue;
                        // The null is replaced on the caller's own SqlParameter object, so DBNull
                        // stays in it after the call.
                        if (p.Value == null) p.Value = DBNull.Value;
                        cmd.Parameters.Add(p);
                    }
                }
                T result = execute(cmd);
                // A SqlParameter can belong to only one SqlParameterCollection at a time, which is
                // why the parameters are cleared here; if execute throws, this line is skipped and
                // the parameters stay attached to the disposed command.
                cmd.Parameters.Clear();
                return result;
            }
        }
    }
}
