/*
 * Reads and writes rows of the SOLLAZO_Department table in SQL Server. It builds parameterized
 * insert, update, delete and select statements from static column-name strings and runs them
 * through SQLServerHelper, either on a caller's transaction or on a new connection from
 * WebConnection.ConnectionString. The columns array sets the column list for insert, update and
 * select; d_id is handled on its own as the row key, and d_index is selected but never set by Add
 * or Update. Each column has a private builder for a typed SqlParameter, and GetParam maps a
 * column name to its builder. Paging goes through inherited SqlPagingHandler methods, and
 * caller-supplied where and order text is pasted into the SQL unchanged.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using GZ_Model;
using GZ_DBUtility;

namespace GZ_DAL
{
	/// <summary>
    /// 数据访问类:SOLLAZO_Department
	/// </summary>
	public class SOLLAZO_Department_DAL:SqlPagingHandler
	{
    
        /// <summary>
        /// Holds d_name, d_sort, d_cdate and d_note in that order. The static name fields are set
        /// before any instance exists, so they are already filled here. Add, Update and
        /// GetWhereData loop over this array, and the parameter arrays in Add and Update must
        /// supply one parameter for each name in it.
        /// </summary>
        public string[] columns = new string[] { d_name, d_sort, d_cdate, d_note };
		public SOLLAZO_Department_DAL()
		{}
        #region 获取列名对应的参数构造方法
        public SqlParameter GetParam(string columnName, object value)
        {
            SqlParameter sqlParameter = null;
            if (d_id == columnName)
                sqlParameter = d_idParam(value);
            else
            if (d_name == columnName)
                sqlParameter = d_nameParam(value);
            else
            if (d_index == columnName)
                sqlParameter = d_indexParam(value);
            else
            if (d_sort == columnName)
                sqlParameter = d_sortParam(value);
            else
            if (d_cdate == columnName)
                sqlParameter = d_cdateParam(value);
            else
            if (d_note == columnName)
                sqlParameter = d_noteParam(value);
            else
                throw new Exception("列名无法找到对应的参数构造方法！");
            return sqlParameter;
        }
        #endregion

        #region 生成修径向的参数集合.
        /// <summary>
        /// Sets the value exactly as given, so callers must pass DBNull.Value themselves to send
        /// NULL. SourceColumn names the DataTable column a data adapter would read.
        /// </summary>
        private SqlParameter d_idParam(Object value)
        {
            SqlParameter parameter = new SqlParameter("@d_id", SqlDbType.UniqueIdentifier, 16);
            parameter.SourceColumn = "d_id";
            parameter.Value = value;
            return parameter;
        }
        private SqlParameter d_nameParam(Object value)
        {
            SqlParameter parameter = new SqlParameter("@d_name", SqlDbType.NVarChar, 50);
            parameter.SourceColumn = "d_name";
            parameter.Value = value;
            return parameter;
        }
        private SqlParameter d_indexParam(Object value)
        {
            SqlParameter parameter = new SqlParameter("@d_index", SqlDbType.Int, 4);
            parameter.SourceColumn = "d_index";
            parameter.Value = value;
            return parameter;
        }
        private SqlParameter d_sortParam(Object value)
        {
            SqlParameter parameter = new SqlParameter("@d_sort", SqlDbType.Int, 4);
            parameter.SourceColumn = "d_sort";
            parameter.Value = value;
            return parameter;
        }
        private SqlParameter d_cdateParam(Object value)
        {
            // No size is given because the DateTime type has a fixed size.
            SqlParameter parameter = new SqlParameter("@d_cdate", SqlDbType.DateTime);
            parameter.SourceColumn = "d_cdate";
            parameter.Value = value;
            return parameter;
        }
        private SqlParameter d_noteParam(Object value)
        {
            SqlParameter parameter = new SqlParameter("@d_note", SqlDbType.NVarChar, 500);
            parameter.SourceColumn = "d_note";
            parameter.Value = value;
            return parameter;
        }
        #endregion
        #region  Method
        /// <summary>
        /// 增加一条数据
        /// </summary>
		public bool Add(SOLLAZO_Department_Model model, SqlTransaction tran)
		{
			StringBuilder strSql=new StringBuilder();
            // With the current columns this builds "insert into
            // SOLLAZO_Department(d_id,d_name,d_sort,d_cdate,d_note) values
            // (@d_id,@d_name,@d_sort,@d_cdate,@d_note) ".
            strSql.Append("insert into " + TableName+"(");
            strSql.Append(d_id + ",");
            strSql.Append(string.Join(",", columns));
            strSql.Append(") values (");
            strSql.Append("@" + d_id + ",");
            // Puts a comma between placeholders but none after the last one, so the value list
            // matches the column list written just above.
            for (int i = 0; i < columns.Length; i++)
            {
                strSql.Append("@" + columns[i]);
                if (i != columns.Length - 1)
                    strSql.Append(",");
            }
            strSql.Append(") ");
			// Guid.Empty and DateTime.MinValue are sent as NULL. DateTime.MinValue (year 1) lies
			// outside the range of SQL Server's datetime type, which starts in 1753, so it would
			// not be accepted as a value.
			SqlParameter[] parameters = new SqlParameter[]{
				this.d_idParam((model.d_id==Guid.Empty)?DBNull.Value:(object)model.d_id),
				this.d_nameParam(model.d_name),
				this.d_sortParam(model.d_sort),
				this.d_cdateParam((model.d_cdate==DateTime.MinValue)?DBNull.Value:(object)model.d_cdate),
				this.d_noteParam(model.d_note)};

            int result = 0;
            // With a transaction, the statement runs on that transaction's connection and the
            // caller commits. Without one, the helper is given the web connection string instead.
            if (tran != null)
            {
                result = GZ_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
                result = GZ_DBUtility.SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            // Reports success when at least one row was affected.
            if (result > 0)
            {
                return true;
            }
            else
                return false;
		}

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(SOLLAZO_Department_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + TableName + " set ");
            for (int i = 0; i < columns.Length; i++)
            {
                // Produces " d_name = @d_name , d_sort = @d_sort , ..." and the where clause below
                // matches on d_id. If d_id is Guid.Empty it is sent as NULL. Under SQL Server's
                // default ANSI_NULLS setting, "d_id=NULL" matches no row, so the method returns
                // false.
                strSql.Append(" " + columns[i] + " = @" + columns[i] + " ");
                if (i != columns.Length - 1)
                    strSql.Append(",");
            }
            strSql.Append(" where d_id=@d_id  ");
            SqlParameter[] parameters = new SqlParameter[]{
				this.d_idParam((model.d_id==Guid.Empty)?DBNull.Value:(object)model.d_id),
				this.d_nameParam(model.d_name),
				this.d_sortParam(model.d_sort),
				this.d_cdateParam((model.d_cdate==DateTime.MinValue)?DBNull.Value:(object)model.d_cdate),
				this.d_noteParam(model.d_note)};

            int result = 0;
            if (tran != null)
            {
                result = GZ_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
                result = GZ_DBUtility.SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool DeleteItem(Guid key)
        {
            // Runs the delete outside any transaction.
            return DeleteItem(key, null);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from " + TableName + " ");
            strSql.Append(" where " + d_id + "=@" + d_id + " ");
            // The key is passed as is, with no Guid.Empty-to-NULL mapping.
            SqlParameter parameter = this.d_idParam(key);
            int result = 0;
            if (tran != null)
            {
                result = GZ_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameter);
            }
            else
                result = GZ_DBUtility.SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameter);

			if (result > 0)
			{
				return true;
			}
			else
			{
				return false; 
			}
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public int DeleteList(string[] keys)
		{
			// Counts only keys that matched a row. A key with no row is skipped and does not stop
			// the loop.
			int rcount=0;
			using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
			{
				conn.Open();
				// All deletes share one transaction, so they are committed together or rolled back
				// together.
				SqlTransaction tran = conn.BeginTransaction();
				try{
					// The if statement is the only body of the foreach. Commit runs once, after
					// every key is processed.
					foreach(string key in keys)
					if (DeleteItem(new Guid(key),tran))
                        rcount++;
					tran.Commit();
				}catch(Exception ex){
					// A malformed key makes new Guid throw, and that lands here along with SQL
					// errors. The rollback sits in its own try so a failed rollback does not
					// replace the exception being rethrown.
					try { tran.Rollback(); } catch { }
					throw (ex);
				}
			}
			return rcount;
		}

        /// <summary>
        /// Appends the where text verbatim, so values belong in param and not in the text. An empty
        /// string leaves "where" with no condition, which SQL Server rejects. Returns the helper's
        /// affected-row count.
        /// </summary>
        public int DeleteWhereData(string where, SqlTransaction tran, params SqlParameter[] param)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from " + TableName + " ");
            strSql.Append(" where " + where + " ");
            int result = 0;
            if (tran == null)
            {
                result = GZ_DBUtility.SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), param);
            }
            else
            {
                result = GZ_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), param);
            }
            return result;
        }

        /// <summary>
        /// Shorthand that runs without a transaction.
        /// </summary>
        public int DeleteWhereData(string where, params SqlParameter[] param)
        {
            return DeleteWhereData(where, null, param);
        }


        public object ExecuteScalar(string sql, SqlTransaction tran, params SqlParameter[] commandParameters)
        {
            if (tran != null)
            {
                return GZ_DBUtility.SQLServerHelper.ExecuteScalar(tran, CommandType.Text, sql, commandParameters);
            }
            else
                return GZ_DBUtility.SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, commandParameters);
        }


        /// <summary>
        /// Uses the given connection string in place of WebConnection's and never joins a
        /// transaction.
        /// </summary>
        public object ExecuteScalar(string ConnectionString, string sql, params SqlParameter[] commandParameters)
        {
            return GZ_DBUtility.SQLServerHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql, commandParameters);
        }

        /// <summary>
        /// Passes an empty order so no Order by clause is added.
        /// </summary>
        public DataTable GetWhereData(string where, params SqlParameter[] commandParameters)
        {
            return GetWhereData(null, where, string.Empty, commandParameters);
        }

        public DataTable GetWhereData(string where, string order, params SqlParameter[] commandParameters)
        {
            return GetWhereData(null, where, order, commandParameters);
        }
        public DataTable GetWhereData(SqlTransaction tran, string where, string order, params SqlParameter[] commandParameters)
        {
            StringBuilder strSql = new StringBuilder();
            // Selects d_id, then the columns array, then d_index. For example, where "d_sort=@s"
            // and order "d_index" give " Select d_id,d_name,d_sort,d_cdate,d_note,d_index From
            // SOLLAZO_Department  Where d_sort=@s  Order by d_index ".
            strSql.Append(string.Format(" Select {0},{1}", d_id, string.Join(",", columns)));
            strSql.Append(string.Format(",{0}", d_index));
            strSql.Append(string.Format(" From {0} ", TableName));
            // Only an exact empty string skips the clause; any other value, null included, is
            // formatted in.
            if (where != string.Empty)
                strSql.Append(string.Format(" Where {0} ", where));
            if (order != string.Empty)
                strSql.Append(string.Format(" Order by {0} ", order));
            DataTable data = null;
            if (tran == null)
                data = GZ_DBUtility.SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), commandParameters);
            else
                data = GZ_DBUtility.SQLServerHelper.DataTable(tran, CommandType.Text, strSql.ToString(), commandParameters);
            return data;
        }
		#endregion  Method
        #region 自定义扩展方法


        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query,out int count)
        {
            // Passes d_id, TableName and the page arguments to the inherited FastPageInfo; count
            // is whatever that method reports.
            return this.FastPageInfo(WebConnection.ConnectionString, d_id, TableName, pageindex, pagesize, query, out count);
        }
        /// <summary>
        /// The caller's SQL goes unchanged to the inherited CursorPageInfo, and the page and record
        /// counts come back as out values.
        /// </summary>
        public DataTable CursorPageingQuery(string execSql, int pageindex, int pagesize, out int pageCount, out int recordCount)
        {
            return this.CursorPageInfo(WebConnection.ConnectionString, execSql, pageindex, pagesize, out pageCount, out recordCount);
        }

        public bool isExist(string where, params SqlParameter[] param)
        {
            // The outer select returns a single row holding 1 only when some row matches, and no
            // row otherwise. Only a non-null scalar is treated as existing.
            string sql = string.Format("Select 1 Where Exists (Select 1 From {0} where {1})", TableName, where);
            object result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param);
            if (result != null)
            {
                return true;
            }
            return false;
        }

        public DataTable QueryData(MyQuery query)
        {
            // Runs whatever SQL and parameters MyQuery produces, without using TableName, always
            // on a new connection from the web connection string.
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, query.ToSql(), query.ToParameter().ToArray());
        }

        public object QueryScalarData(MyQuery query)
        {
            // Works like QueryData but returns the helper's scalar result instead of a table.
            return SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, query.ToSql(), query.ToParameter().ToArray());
        }

        #endregion

        #region 数据列定义,可以用于表达式引擎及SQL拼接.
        /// <summary>
        /// SOLLAZO_Department
        /// </summary>
        public static string TableName = "SOLLAZO_Department";

        /// <summary>
        /// [不是标识列]
        /// </summary>
        public static string d_id = "d_id";

        /// <summary>
        /// [列名]
        /// </summary>
        public static string d_name = "d_name";

        /// <summary>
        /// Read by GetWhereData and reachable through GetParam, but left out of columns, so Add and
        /// Update never set it.
        /// </summary>
        public static string d_index = "d_index";

        /// <summary>
        /// 类别
        /// </summary>
        public static string d_sort = "d_sort";

        /// <summary>
        /// [日期]
        /// </summary>
        public static string d_cdate = "d_cdate";

        /// <summary>
        /// [文本]
        /// </summary>
        public static string d_note = "d_note";

        #endregion
	}
}
