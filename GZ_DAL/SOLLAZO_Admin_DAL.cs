/*
 * Provides SQL Server data access for the SOLLAZO_Admin table. Static fields hold the table and
 * column names, and the columns array drives the text of the insert, update and select statements.
 * Per-column helpers build typed SqlParameters named "@" plus the column name, so the generated
 * text and the parameters line up. Each read or write runs on the caller's SqlTransaction when one
 * is passed, and otherwise on WebConnection.ConnectionString through SQLServerHelper. DeleteList
 * wraps several DeleteItem calls in one transaction of its own, and paging is handed to methods
 * inherited from SqlPagingHandler.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using GZ_Model;
using System.Data;
using GZ_DBUtility;
using GZ_Common;
namespace GZ_DAL
{
	/// <summary>
	/// 数据访问类:SOLLAZO_Admin_DAL
	/// </summary>
	public partial  class SOLLAZO_Admin_DAL : SqlPagingHandler
	{
		#region   构造方法
		public SOLLAZO_Admin_DAL()
		{ }
		#endregion
		#region BasicMethod
		/// <summary>
		/// 表名
		/// </summary>
		public static string TableName = "SOLLAZO_Admin";
		/// <summary>
		/// a_id
		/// </summary>
		public static string a_id = "a_id";
		/// <summary>
		/// a_user
		/// </summary>
		public static string a_user = "a_user";
		/// <summary>
		/// a_pass
		/// </summary>
		public static string a_pass = "a_pass";
		/// <summary>
		/// a_name
		/// </summary>
		public static string a_name = "a_name";
		/// <summary>
		/// a_index
		/// </summary>
		public static string a_index = "a_index";
		/// <summary>
		/// a_cdate
		/// </summary>
		public static string a_cdate = "a_cdate";
		/// <summary>
		/// a_udate
		/// </summary>
		public static string a_udate = "a_udate";
		/// <summary>
		/// a_islogin
		/// </summary>
		public static string a_islogin = "a_islogin";
		/// <summary>
		/// a_note
		/// </summary>
		public static string a_note = "a_note";
		/// <summary>
		/// a_isAdmin
		/// </summary>
		public static string a_isAdmin = "a_isAdmin";
		/// <summary>
		/// 所有的列名
		/// </summary>
		public string[] columns = new string[] { a_user,a_pass,a_name,a_cdate,a_udate,a_islogin,a_note,a_isAdmin };

		/// <summary>
        /// 按名称构造sqlparameter
        /// </summary>
		public SqlParameter GetParam(string columnName, object value)
		{
			// sqlparam stays null unless a name matches, which is what the final check relies on.
			SqlParameter sqlparam = null;

			// These are separate ifs rather than else-if, but the column names are all distinct,
			// so at most one of them sets sqlparam. The comparison is by string value and is
			// case-sensitive, so "A_ID" would not match.
			if (a_id == columnName)
				sqlparam =a_idParam(value);
			if (a_user == columnName)
				sqlparam =a_userParam(value);
			if (a_pass == columnName)
				sqlparam =a_passParam(value);
			if (a_name == columnName)
				sqlparam =a_nameParam(value);
			if (a_index == columnName)
				sqlparam =a_indexParam(value);
			if (a_cdate == columnName)
				sqlparam =a_cdateParam(value);
			if (a_udate == columnName)
				sqlparam =a_udateParam(value);
			if (a_islogin == columnName)
				sqlparam =a_isloginParam(value);
			if (a_note == columnName)
				sqlparam =a_noteParam(value);
			if (a_isAdmin == columnName)
				sqlparam =a_isAdminParam(value);
			// An unknown name, such as a misspelled "a_usr", ends here with an exception instead
			// of returning null.
			if (sqlparam == null)
				throw new System.Exception("列名无法找到对应的参数构造方法！");
			return sqlparam;
		}

		/// <summary>
        /// 构建sqlparameter
        /// </summary>
        private SqlParameter a_idParam(object value)
		{
			// Each helper fixes the SQL type and declared size for its column and sets
			// SourceColumn to the column of the same name. Only the value changes between calls.
			SqlParameter param = new SqlParameter("@" + a_id, SqlDbType.UniqueIdentifier, 16);
			param.SourceColumn = a_id;
			param.Value = value;
			return param;
		}

		/// <summary>
        /// 构建sqlparameter
        /// </summary>
        private SqlParameter a_userParam(object value)
		{
			SqlParameter param = new SqlParameter("@" + a_user, SqlDbType.NVarChar, 50);
			param.SourceColumn = a_user;
			param.Value = value;
			return param;
		}

		/// <summary>
        /// 构建sqlparameter
        /// </summary>
        private SqlParameter a_passParam(object value)
		{
			SqlParameter param = new SqlParameter("@" + a_pass, SqlDbType.NVarChar, 100);
			param.SourceColumn = a_pass;
			param.Value = value;
			return param;
		}

		/// <summary>
        /// 构建sqlparameter
        /// </summary>
        private SqlParameter a_nameParam(object value)
		{
			SqlParameter param = new SqlParameter("@" + a_name, SqlDbType.NVarChar, 50);
			param.SourceColumn = a_name;
			param.Value = value;
			return param;
		}

		/// <summary>
        /// 构建sqlparameter
        /// </summary>
        private SqlParameter a_indexParam(object value)
		{
			SqlParameter param = new SqlParameter("@" + a_index, SqlDbType.Int, 4);
			param.SourceColumn = a_index;
			param.Value = value;
			return param;
		}

		/// <summary>
        /// 构建sqlparameter
        /// </summary>
        private SqlParameter a_cdateParam(object value)
		{
			// The DateTime helpers give no size, unlike the other helpers.
			SqlParameter param = new SqlParameter("@" + a_cdate, SqlDbType.DateTime);
			param.SourceColumn = a_cdate;
			param.Value = value;
			return param;
		}

		/// <summary>
        /// 构建sqlparameter
        /// </summary>
        private SqlParameter a_udateParam(object value)
		{
			SqlParameter param = new SqlParameter("@" + a_udate, SqlDbType.DateTime);
			param.SourceColumn = a_udate;
			param.Value = value;
			return param;
		}

		/// <summary>
        /// 构建sqlparameter
        /// </summary>
        private SqlParameter a_isloginParam(object value)
		{
			SqlParameter param = new SqlParameter("@" + a_islogin, SqlDbType.Bit, 1);
			param.SourceColumn = a_islogin;
			param.Value = value;
			return param;
		}

		/// <summary>
        /// 构建sqlparameter
        /// </summary>
        private SqlParameter a_noteParam(object value)
		{
			SqlParameter param = new SqlParameter("@" + a_note, SqlDbType.NVarChar, 100);
			param.SourceColumn = a_note;
			param.Value = value;
			return param;
		}

		/// <summary>
        /// 构建sqlparameter
        /// </summary>
        private SqlParameter a_isAdminParam(object value)
		{
			SqlParameter param = new SqlParameter("@" + a_isAdmin, SqlDbType.Bit, 1);
			param.SourceColumn = a_isAdmin;
			param.Value = value;
			return param;
		}


		/// <summary>
		/// 增加一条记录
		/// </summary>
        public bool Add(SOLLAZO_Admin_Model model, SqlTransaction tran)
		{
			// a_index is not in columns, so it is neither inserted nor updated by this class. a_id
			// is written separately, ahead of the list.
			StringBuilder strSql = new StringBuilder();
			strSql.Append(string.Format("insert into {0}(", TableName));
			strSql.Append(string.Format("{0},", a_id));
			strSql.Append(string.Join(",", columns));
			strSql.Append(") values (");
			strSql.Append(string.Format("@{0},", a_id));
			// With the columns shown, the text becomes "insert into
			// SOLLAZO_Admin(a_id,a_user,...,a_isAdmin) values (@a_id,@a_user,...,@a_isAdmin)". The
			// comma test skips the separator after the last name.
			for (int i = 0; i < columns.Length; i++)
			{
				strSql.Append(string.Format("@{0}", columns[i]));
				if (i != columns.Length - 1)
					strSql.Append(',');
			}
			strSql.Append(") ");

			// Guid.Empty and DateTime.MinValue are the defaults of unset model fields, and they
			// are sent as DBNull. So a model whose a_cdate was never assigned stores NULL rather
			// than DateTime.MinValue. Parameters are matched by name, so their order here need not
			// follow columns.
			SqlParameter[] parameters = new SqlParameter[] {
				a_idParam( model.a_id==Guid.Empty?  Convert.DBNull : model.a_id),
				a_userParam( model.a_user),
				a_passParam( model.a_pass),
				a_nameParam( model.a_name),
				a_cdateParam( model.a_cdate==DateTime.MinValue? Convert.DBNull:(object)model.a_cdate),
				a_udateParam( model.a_udate==DateTime.MinValue? Convert.DBNull:(object)model.a_udate),
				a_isloginParam( model.a_islogin),
				a_noteParam( model.a_note),
				a_isAdminParam( model.a_isAdmin)
			};

			int rows = 0;

			// With a transaction, the command runs inside it and the caller must commit. Without
			// one, the helper runs it on WebConnection.ConnectionString.
			if (tran != null)
				rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
			else
				rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
			// Returns true when at least one row was written.
			if (rows > 0)
			{
				return true;
			}
			else
				return false;

		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(SOLLAZO_Admin_Model model, SqlTransaction tran)
		{
			// Every column in columns is overwritten, including a_cdate, so the model must carry
			// every value to keep. a_id is used only in the where clause.
			StringBuilder strSql = new StringBuilder();
			strSql.Append(string.Format("update {0} set ", TableName));
			for (int i = 0; i < columns.Length; i++)
			{
				// Produces " a_user = @a_user , a_pass = @a_pass ..." with no comma after the last
				// pair.
				strSql.Append(string.Format(" {0} = @{0} ", columns[i]));
				if (i != columns.Length - 1)
					strSql.Append(',');
			}
			strSql.Append(" where a_id=@a_id  ");

			// a_id follows the same Guid.Empty-to-DBNull rule as Add. A false return means no row
			// was updated.
			SqlParameter[] parameters = new SqlParameter[] {
					a_idParam( model.a_id==Guid.Empty?  Convert.DBNull : model.a_id),
					a_userParam( model.a_user),
					a_passParam( model.a_pass),
					a_nameParam( model.a_name),
					a_cdateParam( model.a_cdate==DateTime.MinValue? Convert.DBNull:(object)model.a_cdate),
					a_udateParam( model.a_udate==DateTime.MinValue? Convert.DBNull:(object)model.a_udate),
					a_isloginParam( model.a_islogin),
					a_noteParam( model.a_note),
					a_isAdminParam( model.a_isAdmin)};

			int rows = 0;

			if (tran != null)
				rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
			else
				rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
			if (rows > 0)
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
			// Passing null makes the delete run on its own connection, outside any transaction.
			return DeleteItem(key, null);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool DeleteItem(Guid key, SqlTransaction tran)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append(string.Format("delete from {0} ", TableName));
			strSql.Append(string.Format(" where {0}=@{0} ", a_id));

			// The key goes in as a UniqueIdentifier parameter. A Guid with no matching row gives 0
			// rows and false, not an exception.
			SqlParameter param = a_idParam(key);

			int rows = 0;

			if (tran != null)
				rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), param);
			else
				rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), param);
			if (rows > 0)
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
			// rows counts only the keys whose delete removed a row, so keys that no longer exist
			// add nothing to the total.
			int rows = 0;
			using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
			{
				conn.Open();
				// All deletes share this one transaction, so they take effect together or not at
				// all.
				SqlTransaction tran = conn.BeginTransaction();
				try
				{
					foreach (string key in keys)
					{
						// new Guid throws on a string that is not a valid Guid. That exception,
						// like a failing delete, reaches the catch and undoes the deletes already
						// made. Example: for keys {a valid Guid, "x"}, the first row is deleted,
						// then "x" throws and the rollback restores the row, so nothing is
						// removed.
						if (DeleteItem(new Guid(key), tran))
							rows++;
					}
					tran.Commit();
				}
				catch (Exception e)
				{
					// A failing rollback is ignored, so the exception passed on is the one that
					// started the catch.
					try
					{
						tran.Rollback();
					}
					catch
					{ }
					throw e;
				}
			}
			// An empty keys array commits an empty transaction and returns 0.
			return rows;
		}
		/// <summary>
		/// 按条件删除数据，必须要有where
		/// </summary>
		public int DeleteWhereData(string where, SqlTransaction tran, params SqlParameter[] param)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append(string.Format("delete from {0} ", TableName));
			// The where text is placed verbatim after "where" with no check, so it must be a
			// complete condition. Values belong in param, not in the text. Returns the number of
			// rows deleted.
			strSql.Append(string.Format(" where {0} ", where));

			int rows = 0;
			if (tran == null)
			{
				rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), param);
			}
			else
			{
				rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), param);
			}

			return rows;
		}

		/// <summary>
		/// 按条件删除数据，必须要有where
		/// </summary>
		public int DeleteWhereData(string where, params SqlParameter[] param)
		{
			return DeleteWhereData(where, null, param);
		}

		/// <summary>
		/// 得到符合条件查询结果的第一行第一列数据
		/// </summary>
		public object ExecuteScalar(string sql, SqlTransaction tran,  params SqlParameter[] commandParameters)
		{
			// Returns whatever SQLServerHelper.ExecuteScalar yields for the query's first column
			// of the first row.
			if (tran != null)
				return SQLServerHelper.ExecuteScalar(tran, CommandType.Text, sql, commandParameters);
			else
				return SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, commandParameters);
		}


		/// <summary>
		/// 得到符合条件查询结果的第一行第一列数据
		/// </summary>
		public object ExecuteScalar(string ConnectionString, string sql, params SqlParameter[] commandParameters)
		{
			// Uses the connection string given by the caller instead of
			// WebConnection.ConnectionString, and no transaction.
			return SQLServerHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql, commandParameters);
		} 

		/// <summary>
		/// 得到指定条件的列表
		/// </summary>
		public DataTable GetWhereData(string where,params SqlParameter[] commandParameters)
		{
			// Passing string.Empty for order leaves out the Order by clause.
			return GetWhereData(null, where, string.Empty, commandParameters);
		}

		/// <summary>
		/// 得到指定条件的列表
		/// </summary>
		public DataTable GetWhereData(string where, string order,params SqlParameter[] commandParameters)
		{
			return GetWhereData(null, where, order, commandParameters);
		}
		/// <summary>
		/// 得到指定条件的列表
		/// </summary>
		public DataTable GetWhereData(SqlTransaction tran, string where, string order,params SqlParameter[] commandParameters)
		{
			StringBuilder strSql = new StringBuilder();
			// The select list is a_id, then columns, then a_index; Login uses the same layout.
			strSql.Append(string.Format(" Select {0},{1}", a_id, string.Join(",", columns)));
			strSql.Append(string.Format(",{0}", a_index));
			strSql.Append(string.Format(" From {0} ", TableName));

			// Only string.Empty skips a clause. The where and order texts are inserted verbatim.
			if (where != string.Empty)
				strSql.Append(string.Format(" Where {0} ", where));

			if (order != string.Empty)
				strSql.Append(string.Format(" Order by {0} ", order)); 

			DataTable result = null;
			if (tran == null)
				result = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), commandParameters);
			else
				result = SQLServerHelper.DataTable(tran, CommandType.Text, strSql.ToString(), commandParameters);

			return result;
		}

		/// <summary>
        /// 分页获取数据列表
        /// </summary>
		public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
		{
			// a_id and the table name go with the page arguments to the inherited FastPageInfo,
			// and the total comes back through count.
			return FastPageInfo(WebConnection.ConnectionString, a_id, TableName, pageindex, pagesize, query, out count);
		}

		/// <summary>
        /// 分页获取数据列表
        /// </summary>
		/// <param name="execSql">查询语句，带select，不支持distinct和group by</param>
		public DataTable CursorPageingQuery(string execSql, int pageindex, int pagesize, out int pageCount, out int recordCount)
		{
			// execSql and the page arguments are passed unchanged, with
			// WebConnection.ConnectionString, to the inherited CursorPageInfo.
			return CursorPageInfo(WebConnection.ConnectionString, execSql, pageindex, pagesize, out pageCount, out recordCount);
		}

		/// <summary>
        /// 判断是否存在该条记录
        /// </summary>
		public bool isExist(string where, params SqlParameter[] param)
		{
			// The outer select returns one row holding 1 when any row matches the condition, and
			// no row otherwise.
			string strSql = string.Format("Select 1 Where Exists (Select 1 From {0} where {1})", TableName, where);
			object result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, param);
			// A null scalar, from the empty result, is read as no match.
			if (result != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
        /// 按查询条件对象查询记录
        /// </summary>
        public DataTable QueryData(GZ_DBUtility.MyQuery query)
        {
            // The SQL text and its parameters both come from the same MyQuery, so the parameter
            // names match the text.
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, query.ToSql(), query.ToParameter().ToArray());
        }


        /// <summary>
        /// 按查询条件对象查询记录
        /// </summary>
        public object QueryScalarData(GZ_DBUtility.MyQuery query)
        {
            return SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, query.ToSql(), query.ToParameter().ToArray());
        }
		#endregion  BasicMethod
	}
}
