/*
 * Data access for the SOLLAZO_Employee table. Insert, update, delete and select SQL is built from
 * the static column-name fields and run through SQLServerHelper, either on a caller's transaction
 * or on a fresh connection from WebConnection.ConnectionString. Private per-column factories
 * create typed SqlParameters named "@" plus the column, and GetParam picks one by column name. The
 * columns array sets the shape of every insert, update and select list, while e_id is added
 * separately as the key and e_index is only read. Paging is handed to the SqlPagingHandler base,
 * and Add and Login run passwords through GZ_Common.EncryptString.Encrypt before they reach the
 * database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using GZ_DBUtility;
namespace GZ_DAL
{
	/// <summary>
	/// 数据访问类:SOLLAZO_Employee
	/// </summary>
	public class SOLLAZO_Employee_DAL:SqlPagingHandler
	{
		#region Construct
		/// <summary>
		/// These names are public, static and writable, and every SQL string and parameter name in
		/// the class is built from them, so changing one changes all statements at once.
		/// </summary>
		public static string TableName = "SOLLAZO_Employee";//表名
		public static string e_id = "e_id";
		public static string e_did = "e_did";
		public static string e_name = "e_name";
		public static string e_number = "e_number";
		public static string e_user = "e_user";
		public static string e_pass = "e_pass";
		public static string e_islogin = "e_islogin";
		public static string e_sex = "e_sex";
		public static string e_sort = "e_sort";
		public static string e_index = "e_index";
		public static string e_note = "e_note";
		/// <summary>
		/// The writable columns, in the order Add, Update and the select lists use. e_id is left
		/// out because it is always appended separately as the key, and e_index is only selected,
		/// never inserted or updated. Parameters are matched by name, so the parameter arrays need
		/// not follow this order.
		/// </summary>
		public string[] columns = { e_did, e_name, e_number, e_user, e_pass, e_islogin, e_sex, e_sort, e_note };
		/// <summary>
		/// 根据列值生成参数类型
		/// </summary>
		public SqlParameter GetParam(string columnName, object value)
		{
			SqlParameter sqlparam = null;
			// Each branch compares the name exactly against a static field. For example,
			// GetParam("e_sort", 3) returns an Int parameter "@e_sort" with value 3.
			if (e_id ==columnName )
			{
				sqlparam = e_idParam(value);
			}
			else if (e_did ==columnName )
			{
				sqlparam = e_didParam(value);
			}
			else if (e_name ==columnName )
			{
				sqlparam = e_nameParam(value);
			}
			else if (e_number ==columnName )
			{
				sqlparam = e_numberParam(value);
			}
			else if (e_user ==columnName )
			{
				sqlparam = e_userParam(value);
			}
			else if (e_pass ==columnName )
			{
				sqlparam = e_passParam(value);
			}
			else if (e_islogin ==columnName )
			{
				sqlparam = e_isloginParam(value);
			}
			else if (e_sex ==columnName )
			{
				sqlparam = e_sexParam(value);
			}
			else if (e_sort ==columnName )
			{
				sqlparam = e_sortParam(value);
			}
			else if (e_index ==columnName )
			{
				sqlparam = e_indexParam(value);
			}
			else if (e_note ==columnName )
			{
				sqlparam = e_noteParam(value);
			}
			else
			{
			  // Any name outside the eleven fields ends up here, including a name that differs
			  // only in case, such as "E_NAME".
			  throw new Exception("列名无法找到对应的参数构造方法！");
			}
			return sqlparam;
		}
		private SqlParameter e_idParam(object value)
		{
			// SourceColumn ties the parameter to the DataTable column of the same name, which lets
			// a data adapter fill it from a row.
			SqlParameter sqlparam = new SqlParameter("@"+e_id, SqlDbType.UniqueIdentifier, 16);
			sqlparam.SourceColumn = e_id;
			sqlparam.Value = value;
			return sqlparam;
		}
		private SqlParameter e_didParam(object value)
		{
			SqlParameter sqlparam = new SqlParameter("@"+e_did, SqlDbType.UniqueIdentifier, 16);
			sqlparam.SourceColumn = e_did;
			sqlparam.Value = value;
			return sqlparam;
		}
		private SqlParameter e_nameParam(object value)
		{
			SqlParameter sqlparam = new SqlParameter("@"+e_name, SqlDbType.NVarChar, 50);
			sqlparam.SourceColumn = e_name;
			sqlparam.Value = value;
			return sqlparam;
		}
		private SqlParameter e_numberParam(object value)
		{
			SqlParameter sqlparam = new SqlParameter("@"+e_number, SqlDbType.NVarChar, 50);
			sqlparam.SourceColumn = e_number;
			sqlparam.Value = value;
			return sqlparam;
		}
		private SqlParameter e_userParam(object value)
		{
			SqlParameter sqlparam = new SqlParameter("@"+e_user, SqlDbType.NVarChar, 50);
			sqlparam.SourceColumn = e_user;
			sqlparam.Value = value;
			return sqlparam;
		}
		private SqlParameter e_passParam(object value)
		{
			SqlParameter sqlparam = new SqlParameter("@"+e_pass, SqlDbType.NVarChar, 50);
			sqlparam.SourceColumn = e_pass;
			sqlparam.Value = value;
			return sqlparam;
		}
		private SqlParameter e_isloginParam(object value)
		{
			// The value is stored as a SQL bit, so a bool or 0/1 is expected.
			SqlParameter sqlparam = new SqlParameter("@"+e_islogin, SqlDbType.Bit, 1);
			sqlparam.SourceColumn = e_islogin;
			sqlparam.Value = value;
			return sqlparam;
		}
		private SqlParameter e_sexParam(object value)
		{
			// The size of 1 limits the value to a single character.
			SqlParameter sqlparam = new SqlParameter("@"+e_sex, SqlDbType.NVarChar, 1);
			sqlparam.SourceColumn = e_sex;
			sqlparam.Value = value;
			return sqlparam;
		}
		private SqlParameter e_sortParam(object value)
		{
			SqlParameter sqlparam = new SqlParameter("@"+e_sort, SqlDbType.Int, 4);
			sqlparam.SourceColumn = e_sort;
			sqlparam.Value = value;
			return sqlparam;
		}
		private SqlParameter e_indexParam(object value)
		{
			SqlParameter sqlparam = new SqlParameter("@"+e_index, SqlDbType.Int, 4);
			sqlparam.SourceColumn = e_index;
			sqlparam.Value = value;
			return sqlparam;
		}

		private SqlParameter e_noteParam(object value)
		{
			SqlParameter sqlparam = new SqlParameter("@"+e_note, SqlDbType.NVarChar, 50);
			sqlparam.SourceColumn = e_note;
			sqlparam.Value = value;
			return sqlparam;
		}
		#endregion
		#region  BasicMethod
		/// <summary>
		/// 通用添加：
		/// </summary>
		public bool Add(GZ_Model.SOLLAZO_Employee_Model model,SqlTransaction tran)
		{
			StringBuilder strSql=new StringBuilder();
			// For the current columns this produces "insert into
			// SOLLAZO_Employee(e_id,e_did,...,e_note) values (@e_id,@e_did,...,@e_note) ".
			strSql.Append("insert into "+TableName+"(");
			strSql.Append(e_id+",");
			strSql.Append(string.Join(",",columns));
			strSql.Append(") values (");
			strSql.Append("@"+e_id+",");
			// A comma follows every placeholder except the last, so no trailing comma reaches the
			// values list.
			for(int i=0;i<columns.Length;i++)
			{
			    strSql.Append("@"+columns[i]);
				if (i < columns.Length - 1)
				strSql.Append(',');
			}
			strSql.Append(") ");
			// Guid.Empty ids are sent as DBNull, so the column gets SQL NULL. The password is
			// encrypted with the shared passKey, the same call Login applies, which is how a login
			// lookup can match a stored row.
			SqlParameter[] parameters = {
					e_idParam(model.e_id==Guid.Empty?DBNull.Value:(object)model.e_id),
					e_didParam(model.e_did==Guid.Empty?DBNull.Value:(object)model.e_did),
					e_nameParam(model.e_name),
					e_numberParam(model.e_number),
					e_userParam(model.e_user),
					e_passParam(GZ_Common.EncryptString.Encrypt( model.e_pass,GZ_Common.EncryptString.passKey)),
					e_isloginParam(model.e_islogin),
					e_sexParam(model.e_sex),
					e_sortParam(model.e_sort),
					e_noteParam(model.e_note)};
			int result=0;
			// A non-null transaction makes the command join it. Otherwise the helper runs the
			// command on the default connection string, and the other methods here follow the same
			// split.
			if(tran!=null)
			{
				result=SQLServerHelper.ExecuteNonQuery(tran,CommandType.Text,strSql.ToString(),parameters);
			}
			else
			{
				result=SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString,CommandType.Text,strSql.ToString(),parameters);
			}
			// The result is true as soon as at least one row was affected.
			if (result > 0)
			{
				return true ;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// 通用更新
		/// </summary>
		public bool Update(GZ_Model.SOLLAZO_Employee_Model model,SqlTransaction tran)
		{
			StringBuilder strSql=new StringBuilder();
			// Every column in columns is assigned, so a model field left at its default overwrites
			// the stored value. e_index is never touched. Unlike Add, the password is bound
			// exactly as the model holds it.
			strSql.Append("update "+TableName+" set ");
			for (int i=0;i<columns.Length;i++){
			strSql.Append(" "+columns[i]+" = @"+columns[i]+" ");
			if (i < columns.Length - 1)
			strSql.Append(',');
			}
			// If model.e_id is Guid.Empty it is bound as NULL. Under the default ANSI_NULLS
			// setting "e_id=NULL" matches no row, so the update affects 0 rows and returns false.
			strSql.Append(" where "+e_id+"=@"+e_id+"  ");
			SqlParameter[] parameters = {
					e_idParam(model.e_id==Guid.Empty?DBNull.Value:(object)model.e_id),
					e_didParam(model.e_did==Guid.Empty?DBNull.Value:(object)model.e_did),
					e_nameParam(model.e_name),
					e_numberParam(model.e_number),
					e_userParam(model.e_user),
					e_passParam(model.e_pass),
					e_isloginParam(model.e_islogin),
					e_sexParam(model.e_sex),
					e_sortParam(model.e_sort),
					e_noteParam(model.e_note)};
			int result=0;
			if(tran!=null)
			{
				result=SQLServerHelper.ExecuteNonQuery(tran,CommandType.Text,strSql.ToString(),parameters);
			}
			else
			{
				result=SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString,CommandType.Text,strSql.ToString(),parameters);
			}
			if (result > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		///<summary>		
		///删除单条：
		///</summary>
		public bool DeleteItem(Guid key)
		{
			// Passing a null transaction makes the delete run on its own connection.
			return DeleteItem(key, null);
		}
		/// <summary>
		///删除单条：
		/// </summary>
		public bool DeleteItem(Guid key ,SqlTransaction tran)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from "+TableName+" ");
			strSql.Append(" where "+e_id+"=@"+e_id+" " );
			// Here the key is bound as given, with no Guid.Empty-to-DBNull mapping.
			SqlParameter parameter = e_idParam(key);
			int result = 0;
			if (tran != null)
			{
				result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameter);
			}
			else
			{
				result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameter);
			}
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
		///批量删除数据
		/// </summary>
		public int DeleteList(string[] keys)
		{
			// All deletes share one connection and one transaction, and only keys that actually
			// removed a row are counted. For example, three keys where the second matches nothing
			// return 2.
			int result = 0;
			using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
			{
				conn.Open();
				SqlTransaction tran = conn.BeginTransaction();
				try
				{
					foreach (string key in keys)
					{
					    // A key that is not a valid GUID string makes the Guid constructor throw,
					    // which rolls back the whole batch, including the deletes that had already
					    // succeeded.
					    bool flag = DeleteItem(new Guid(key), tran);
						if(flag)
						result++;
					}
					tran.Commit();
				}
				catch (Exception ex)
				{
					// A failure during Rollback is swallowed so that the original exception is the
					// one rethrown.
					try
					{
					   tran.Rollback();
					}
					catch { }
					throw ex;
				}
			}
			return result;
		}


		/// <summary>
		/// 自定义where条件的删除语句
		/// </summary>
		public int DeleteWhereData(string where,SqlTransaction tran, params SqlParameter[] param)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from "+TableName+" ");
			// The where text is placed verbatim after "where", so it must be non-empty and any
			// values in it should be passed through param.
			strSql.Append(" where "+ where + " " );
			int result = 0;
			if (tran == null)
			{
			    result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),param);
			}
			else
			{
				result = SQLServerHelper.ExecuteNonQuery(tran,CommandType.Text,strSql.ToString(),param);
			}
			return result;
		}

		public int DeleteWhereData(string where, params SqlParameter[] param)
		{			
			// This overload runs without a transaction, on the default connection string.
			return DeleteWhereData(where,null,param);
		}
		/// <summary>
		/// 执行返回单个值
		/// </summary>
		public object ExecuteScalar(string sql, SqlTransaction tran, params SqlParameter[] commandParameters)
		{
			if (tran != null)
			{
				// The shared helper runs the query inside the caller's transaction.
				return SQLServerHelper.ExecuteScalar(tran, CommandType.Text, sql, commandParameters);
			}
			else
			{
				return SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, commandParameters);
			}
		}
		/// <summary>
		/// 执行返回单个值
		/// </summary>
		public object ExecuteScalar(string ConnectionString, string sql, params SqlParameter[] commandParameters)
		{
			// This overload runs on a connection string the caller chooses, so it can target
			// another database, and it takes no transaction.
			return SQLServerHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql, commandParameters);
		}

		/// <summary>
		/// 执行返回DataTable
		/// </summary>
		public DataTable GetWhereData(string where, params SqlParameter[] commandParameters)
		{
			// Passing string.Empty for order leaves out the Order by clause.
			return GetWhereData(null, where, string.Empty, commandParameters);
		}
		/// <summary>
		///执行返回DataTable
		/// </summary>
		public DataTable GetWhereData(string where, string order, params SqlParameter[] commandParameters)
		{
			return GetWhereData(null, where, order, commandParameters);

		}
		/// <summary>
		/// 执行返回DataTable
		/// </summary>
		public DataTable GetWhereData(SqlTransaction tran, string where, string order, params SqlParameter[] commandParameters)
		{
			StringBuilder strSql = new StringBuilder();
			// The select list is e_id, then columns, then e_index, so returned tables carry all
			// eleven columns.
			strSql.Append(" Select " +e_id+ "," + string.Join(",", columns));
			strSql.Append("," + e_index);
			strSql.Append(" From " + TableName + " ");
			// Only an exact string.Empty skips a clause. A null where or order is not equal to
			// string.Empty, so the keyword is still emitted with nothing after it.
			if (where != string.Empty)
			    strSql.Append(" Where " + where + " ");
			if (order != string.Empty)
				strSql.Append(" Order by " + order + " ");
			DataTable result = null;
			if (tran == null)
			{
				result = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), commandParameters);
			}
			else
			{
				result = SQLServerHelper.DataTable(tran, CommandType.Text, strSql.ToString(), commandParameters);
			}
			return result;
		}
		/// <summary>
		/// 分页查询
		/// pageindex := 要查询第几页
		/// pagesize := 每页行数
		/// count := 返回的总行数
		/// </summary>
		public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
		{
			// e_id is passed as the key column for the base paging routine, which also reports the
			// total row count through count.
			return base.FastPageInfo(WebConnection.ConnectionString, e_id, TableName, pageindex, pagesize, query, out count);
		}
		/// <summary>
		///由游标实现分页查询
		/// </summary>
		public DataTable CursorPageingQuery(string execSql, int pageindex, int pagesize, out int pageCount,out int recordCount)
		{
			// The caller's own SQL is paged by the base cursor routine, which returns both the
			// page count and the record count.
			return base.CursorPageInfo(WebConnection.ConnectionString, execSql, pageindex, pagesize,out pageCount,out recordCount);
		}

		/// <summary>
		///  是否存在该记录
		/// </summary>
		public bool isExist(string where, params SqlParameter[] param)
		{
		    // The outer select yields a row only when the inner select matches at least one row,
		    // so any non-null scalar means the record exists.
		    string sql = string.Format("Select 1 Where Exists (Select 1 From {0} where {1})", TableName, where);
			var result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param);
			if (result != null) {
				return true;
				}
				return false;
		}
		#endregion  BasicMethod

		#region Query
		/// <summary>
		/// 执行返回DataTable
		/// </summary>
		public DataTable QueryData(MyQuery query)
		{
			// Both the SQL text and its parameters come from the MyQuery object, and the query
			// runs on the default connection with no transaction.
			return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, query.ToSql(), query.ToParameter().ToArray());
		}
		/// <summary>
		/// 执行返回单个值
		/// </summary>
		public object QueryScalarData(MyQuery query)
		{
			// The SQL and parameters come from the same MyQuery object, and only a single value is
			// returned.
			return SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, query.ToSql(), query.ToParameter().ToArray());
		}
		#endregion  Query

		#region ExtensionMethod

		/// <summary>
		/// Returns the e_id of a row that matches both name and number, as a scalar object. The
		/// query runs inside the given transaction, and neither parameter has a size set.
		/// </summary>
		public object GetEmpKey(string  name,string  number,SqlTransaction tran)
		{
			string sqlString = @"Select e_id From SOLLAZO_Employee where e_name=@e_name AND e_number=@e_number";
			var p_name=new SqlParameter("@e_name",SqlDbType.NVarChar);
			p_name.Value = name;
			var p_number = new SqlParameter("@e_number", SqlDbType.NVarChar);
			p_number.Value = number;
			return SQLServerHelper.ExecuteScalar(tran, CommandType.Text, sqlString,p_name, p_number);
		}

		/// <summary>
		/// The username argument is matched against e_number, not e_user, together with the
		/// encrypted password. The select list is the same one GetWhereData builds.
		/// </summary>
		public DataRow Login(string username, string password)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append(" Select "+e_id+"," + string.Join(",", columns));
			strSql.Append("," + e_index);
			strSql.Append(" From " + TableName + " ");
			strSql.Append(" Where e_number=@e_number AND e_pass=@e_pass  ");
			var number=new SqlParameter("e_number",SqlDbType.NVarChar);
			number.Value = username;
			var pwd=new SqlParameter("e_pass",SqlDbType.NVarChar);
			// The password is encrypted with the same Encrypt call and key that Add uses, so the
			// stored value and the lookup value are produced the same way.
			pwd.Value = GZ_Common.EncryptString.Encrypt(password, GZ_Common.EncryptString.passKey);
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), number, pwd);
		}
		#endregion
	}
}
