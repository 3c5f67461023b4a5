/*
 * Maps rows of the SOLLAZO_Overtime table to and from parameterized SQL for insert, update,
 * delete, existence checks, plain queries and paging. The static column-name fields feed both the
 * columns array, which generates column lists and "@" placeholders, and the per-column parameter
 * builders, so a name in SQL text always matches its parameter name. Writing and most reading
 * methods take an optional SqlTransaction: when it is non-null the command joins the caller's
 * transaction, otherwise it runs on its own against WebConnection.ConnectionString. o_id is the
 * key used in every keyed where clause, and o_index is read by queries but never written by Add or
 * Update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GZ_DBUtility;
using System.Text;
using GZ_Model;

namespace GZ_DAL
{
    /// <summary>
    /// 加班信息表
    /// </summary>
    public class SOLLAZO_Overtime_DAL : SqlPagingHandler
    {
        #region 列名与参数构造不须修改
        /// <summary>
        /// 列名
        /// </summary>
        public string[] columns = new string[] { o_eid, o_zhiwujintie, o_xingzheng, o_keshijiegou, o_caokeshifei, o_zaodufei, o_wanzixi, o_kaoqing, o_kaoqingbeizhu, o_heji, o_by1, o_by2, o_by3,o_month ,o_cdate,o_importKey };
        /// <summary>
        /// 根据列名称构造参数项目
        /// </summary>
        public SqlParameter GetParam(string columnName, object value)
        {
            // Builds a typed parameter from a column name, so callers can supply values for where
            // clauses passed to GetWhereData, DeleteWhereData or isExist. Names are matched by
            // exact, case-sensitive string equality: "O_ID" or an unknown name falls through to
            // the exception. o_id and o_index are handled here even though they are not in
            // columns.
            SqlParameter param = null;

            if (o_id == columnName)
                param = this.o_idParam(value);
            else if (o_eid == columnName)
                param = this.o_eidParam(value);
            else if (o_zhiwujintie == columnName)
                param = this.o_zhiwujintieParam(value);
            else if (o_xingzheng == columnName)
                param = this.o_xingzhengParam(value);
            else if (o_keshijiegou == columnName)
                param = this.o_keshijiegouParam(value);
            else if (o_caokeshifei == columnName)
                param = this.o_caokeshifeiParam(value);
            else if (o_zaodufei == columnName)
                param = this.o_zaodufeiParam(value);
            else if (o_wanzixi == columnName)
                param = this.o_wanzixiParam(value);
            else if (o_kaoqing == columnName)
                param = this.o_kaoqingParam(value);
            else if (o_kaoqingbeizhu == columnName)
                param = this.o_kaoqingbeizhuParam(value);
            else if (o_heji == columnName)
                param = this.o_hejiParam(value);
            else if (o_by1 == columnName)
                param = this.o_by1Param(value);
            else if (o_by2 == columnName)
                param = this.o_by2Param(value);
            else if (o_by3 == columnName)
                param = this.o_by3Param(value);
            else if (o_month == columnName)
                param = this.o_monthParam(value);
            else if (o_index == columnName)
                param = this.o_indexParam(value);
            else if (o_cdate == columnName)
                param = this.o_cdateParam(value);
            else if (o_importKey == columnName)
                param = this.o_importKeyParam(value);
            else
                throw new Exception("列名无法找到对应的参数构造方法！");

            return param;
        }
        #endregion
        #region 参数构造 
        /// <summary>
        /// Each builder fixes the SQL type, names the parameter "@" plus the column name, sets
        /// SourceColumn for DataTable mapping and passes the value through unchanged. Converting
        /// Guid.Empty or DateTime.MinValue to DBNull is left to the caller, as Add and Update do.
        /// </summary>
        private SqlParameter o_idParam(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_id, SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "o_id";
            param.Value = value;
            return param;
        }

        private SqlParameter o_eidParam(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_eid, SqlDbType.UniqueIdentifier,16);
            param.SourceColumn = "o_eid";
            param.Value = value;
            return param;
        }

        private SqlParameter o_zhiwujintieParam(object value)
        {
            // The decimal builders pass size 9 but leave Precision and Scale unset. o_heji, o_by1
            // and o_by2 follow the same pattern.
            SqlParameter param = new SqlParameter("@" + o_zhiwujintie, SqlDbType.Decimal, 9);
            param.SourceColumn = "o_zhiwujintie";
            param.Value = value;
            return param;
        }

        private SqlParameter o_xingzhengParam(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_xingzheng, SqlDbType.Decimal, 9);
            param.SourceColumn = "o_xingzheng";
            param.Value = value;
            return param;
        }

        private SqlParameter o_keshijiegouParam(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_keshijiegou, SqlDbType.Decimal, 9);
            param.SourceColumn = "o_keshijiegou";
            param.Value = value;
            return param;
        }

        private SqlParameter o_caokeshifeiParam(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_caokeshifei, SqlDbType.Decimal, 9);
            param.SourceColumn = "o_caokeshifei";
            param.Value = value;
            return param;
        }

        private SqlParameter o_zaodufeiParam(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_zaodufei, SqlDbType.Decimal, 9);
            param.SourceColumn = "o_zaodufei";
            param.Value = value;
            return param;
        }

        private SqlParameter o_wanzixiParam(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_wanzixi, SqlDbType.Decimal, 9);
            param.SourceColumn = "o_wanzixi";
            param.Value = value;
            return param;
        }

        private SqlParameter o_kaoqingParam(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_kaoqing, SqlDbType.Decimal, 9);
            param.SourceColumn = "o_kaoqing";
            param.Value = value;
            return param;
        }

        private SqlParameter o_kaoqingbeizhuParam(object value)
        {
            // Declared length 100, so a longer string is cut to 100 characters when sent.
            SqlParameter param = new SqlParameter("@" + o_kaoqingbeizhu, SqlDbType.NVarChar,100);
            param.SourceColumn = "o_kaoqingbeizhu";
            param.Value = value;
            return param;
        }

        private SqlParameter o_hejiParam(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_heji, SqlDbType.Decimal, 9);
            param.SourceColumn = "o_heji";
            param.Value = value;
            return param;
        }

        private SqlParameter o_by1Param(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_by1, SqlDbType.Decimal, 9);
            param.SourceColumn = "o_by1";
            param.Value = value;
            return param;
        }

        private SqlParameter o_by2Param(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_by2, SqlDbType.Decimal, 9);
            param.SourceColumn = "o_by2";
            param.Value = value;
            return param;
        }

        private SqlParameter o_by3Param(object value)
        {
            // Unlike o_by1 and o_by2, which are decimal, o_by3 is text with length 50.
            SqlParameter param = new SqlParameter("@" + o_by3, SqlDbType.NVarChar,50);
            param.SourceColumn = "o_by3";
            param.Value = value;
            return param;
        }
        private SqlParameter o_monthParam(object value)
        {
            // DateTime parameters get no size; o_cdate is built the same way.
            SqlParameter param = new SqlParameter("@" + o_month, SqlDbType.DateTime);
            param.SourceColumn = "o_month";
            param.Value = value;
            return param;
        }
        private SqlParameter o_indexParam(object value)
        {
            // o_index is only produced through GetParam; Add and Update never bind it.
            SqlParameter param = new SqlParameter("@" + o_index, SqlDbType.Int, 4);
            param.SourceColumn = "o_index";
            param.Value = value;
            return param;
        }
        private SqlParameter o_cdateParam(object value)
        {
            SqlParameter param = new SqlParameter("@" + o_cdate, SqlDbType.DateTime);
            param.SourceColumn = "o_cdate";
            param.Value = value;
            return param;
        }
        private SqlParameter o_importKeyParam(object value)
        {
            // Text with length 50, the same limit as o_by3.
            SqlParameter param = new SqlParameter("@" + o_importKey, SqlDbType.NVarChar, 50);
            param.SourceColumn = "o_importKey";
            param.Value = value;
            return param;
        }
        #endregion
        #region Sql
        /// <summary>
        /// 表名
        /// </summary>
        public static string TableName = "SOLLAZO_Overtime";
        #region 列名
        /// <summary>
        /// These names are spliced directly into generated SQL, so each must equal the real column
        /// name. They are static and not readonly, but the instance columns array copies their
        /// values when the object is constructed, so reassigning one later changes the parameter
        /// builders and o_id clauses but not the columns lists of existing instances.
        /// </summary>
        public static string o_id = "o_id";
        public static string o_eid = "o_eid";
        public static string o_zhiwujintie = "o_zhiwujintie";
        public static string o_xingzheng = "o_xingzheng";
        public static string o_keshijiegou = "o_keshijiegou";
        public static string o_caokeshifei = "o_caokeshifei";
        public static string o_zaodufei = "o_zaodufei";
        public static string o_wanzixi = "o_wanzixi";
        public static string o_kaoqing = "o_kaoqing";
        public static string o_kaoqingbeizhu = "o_kaoqingbeizhu";
        public static string o_heji = "o_heji";
        public static string o_by1 = "o_by1";
        public static string o_by2 = "o_by2";
        public static string o_by3 = "o_by3";
        /// <summary>
        /// 薪资月
        /// </summary>
        public static string o_month = "o_month";
        /// <summary>
        /// 序列
        /// </summary>
        public static string o_index = "o_index";
        public static string o_cdate = "o_cdate";
        public static string o_importKey = "o_importKey";
        #endregion
        #endregion

        #region  执行单表SQL语句

        /// <summary>
        /// 增加一个数据
        /// </summary>
        public bool Add(SOLLAZO_Overtime_Model model, SqlTransaction tran)
        {
            #region SQL
            // Produces "insert into SOLLAZO_Overtime(o_id,o_eid,...,o_importKey) values
            // (@o_id,@o_eid,...,@o_importKey)": o_id is prepended to the 16 entries of columns,
            // giving 17 columns and 17 placeholders.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("insert into {0}(", TableName));
            strSql.Append(string.Format("{0},",o_id));
            strSql.Append(string.Join(",", columns));
            strSql.Append(") values (");
            strSql.Append(string.Format("@{0},",o_id));
            // A comma is added after every placeholder except the last, which keeps the values
            // list well formed.
            for (int i = 0; i < columns.Length; i++)
            {
                strSql.Append("@" + columns[i]);
                if (i != columns.Length - 1)
                    strSql.Append(',');
            }
            strSql.Append(") ");
            #endregion


            #region 参数

            // Parameters bind by name, so their order need not match the SQL, but every
            // placeholder needs one entry here. An unset o_id or o_eid (Guid.Empty) and an unset
            // o_month or o_cdate (DateTime.MinValue) are sent as DBNull, so an insert with no key
            // set stores NULL in o_id.
            SqlParameter[] parameters = new SqlParameter[]
                        {
                             this.o_idParam(model.o_id==Guid.Empty?DBNull.Value:(object)model.o_id),
                             this.o_eidParam(model.o_eid==Guid.Empty?DBNull.Value:(object)model.o_eid),
                             this.o_zhiwujintieParam(model.o_zhiwujintie),
                             this.o_xingzhengParam(model.o_xingzheng),
                             this.o_keshijiegouParam(model.o_keshijiegou),
                             this.o_caokeshifeiParam(model.o_caokeshifei),
                             this.o_zaodufeiParam(model.o_zaodufei),
                             this.o_wanzixiParam(model.o_wanzixi),
                             this.o_kaoqingParam(model.o_kaoqing),
                             this.o_kaoqingbeizhuParam(model.o_kaoqingbeizhu),
                             this.o_hejiParam(model.o_heji),
                             this.o_by1Param(model.o_by1),
                             this.o_by2Param(model.o_by2),
                             this.o_by3Param(model.o_by3),
                             this.o_monthParam(model.o_month==DateTime.MinValue?DBNull.Value:(object)model.o_month),
                             this.o_cdateParam(model.o_cdate==DateTime.MinValue?DBNull.Value:(object)model.o_cdate),
                             this.o_importKeyParam(model.o_importKey)

                        };

            #endregion

            int result = 0;
            // With a transaction the insert takes part in the caller's unit of work, and the
            // caller must commit or roll it back; without one it runs on its own connection.
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            // The helper's return value is treated as the affected row count, so a single inserted
            // row gives true.
            if (result > 0)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// 更新一个对象
        /// </summary>
        public bool Update(SOLLAZO_Overtime_Model model, SqlTransaction tran)
        {
            #region SQL
            // Produces "update SOLLAZO_Overtime set  o_eid = @o_eid , o_zhiwujintie =
            // @o_zhiwujintie , ... where o_id=@o_id". Every column in columns is overwritten, so a
            // model field left at its default replaces the stored value; a DateTime.MinValue
            // month, for example, clears o_month to NULL.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
            for (int i = 0; i < columns.Length; i++)
            {
                strSql.Append(string.Format(" {0} = @{0} ", columns[i]));
                if (i != columns.Length - 1)
                    strSql.Append(',');
            }

            strSql.Append(string.Format(" where {0}=@{0}  ", o_id));
            #endregion

            #region 参数

            // The same 17 parameters as Add. If model.o_id is Guid.Empty it becomes DBNull, "o_id
            // = NULL" matches no row under default ANSI null comparison, and Update returns false.
            SqlParameter[] parameters = new SqlParameter[]
            {
                this.o_idParam(model.o_id==Guid.Empty?DBNull.Value:(object)model.o_id),
                this.o_eidParam(model.o_eid==Guid.Empty?DBNull.Value:(object)model.o_eid),
                this.o_zhiwujintieParam(model.o_zhiwujintie),
                this.o_xingzhengParam(model.o_xingzheng),
                this.o_keshijiegouParam(model.o_keshijiegou),
                this.o_caokeshifeiParam(model.o_caokeshifei),
                this.o_zaodufeiParam(model.o_zaodufei),
                this.o_wanzixiParam(model.o_wanzixi),
                this.o_kaoqingParam(model.o_kaoqing),
                this.o_kaoqingbeizhuParam(model.o_kaoqingbeizhu),
                this.o_hejiParam(model.o_heji),
                this.o_by1Param(model.o_by1),
                this.o_by2Param(model.o_by2),
                this.o_by3Param(model.o_by3),
                this.o_monthParam(model.o_month==DateTime.MinValue?DBNull.Value:(object)model.o_month),
                this.o_cdateParam(model.o_cdate==DateTime.MinValue?DBNull.Value:(object)model.o_cdate),
                this.o_importKeyParam(model.o_importKey)
            };
            #endregion 
            int result = 0;
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            // Returns false when no row has the given o_id, not only when the command fails.
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据主键删除一行数据
        /// </summary>
        public bool DeleteItem(System.Guid key)
        {
            // Runs without a transaction, on its own connection.
            return this.DeleteItem(key, null);
        }
        public bool DeleteItem(System.Guid key, SqlTransaction tran)
        {
            #region SQL
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(string.Format(" where {0}=@{0} ", o_id));
            #endregion
            #region 参数
            // The key is passed as given, without the Guid.Empty-to-DBNull conversion that Add and
            // Update apply.
            SqlParameter param = this.o_idParam(key);
            #endregion
            int result = 0;
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), param);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), param);

            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据主键删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Deletes all keys in one transaction on a connection it opens and owns, so either
            // every delete is committed or none is. The result counts rows actually removed: with
            // keys {a, b, a} where a and b exist, the second delete of a finds nothing and the
            // method returns 2.
            int result = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    // new Guid(key) throws on a string that is not a valid GUID; that exception
                    // reaches the catch block and undoes the deletes already made.
                    foreach (string key in keys)
                        if (DeleteItem(new Guid(key), tran))
                            result++;
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // The rollback is guarded by its own try, so a failing rollback cannot replace
                    // the exception that caused it.
                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    {

                    }
                    throw ex;
                }
            }
            return result;
        }
        /// <summary>
        /// 根据条件删除数据
        /// </summary>
        /// <param name="where">如果传入条件无删除条件请输入"1=1"</param>
        /// <returns>删除记录条数</returns>
        public int DeleteWhereData(string where, SqlTransaction tran, params SqlParameter[] param)
        {
            // The where text is inserted verbatim after " where ", so values belong in param and
            // not in the string. "1=1" deletes every row; an empty string leaves nothing after
            // where, and the statement is not valid SQL.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(string.Format(" where {0} ", where));
            int result = 0;
            if (tran == null)
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), param);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), param);
            }
            return result;
        }
        /// <summary>
        /// 根据条件删除数据
        /// </summary>
        /// <param name="where">如果传入条件无删除条件请输入"1=1"</param>
        /// <returns>删除记录条数</returns>
        public int DeleteWhereData(string where, params SqlParameter[] param)
        {
            // Runs without a transaction, on its own connection.
            return DeleteWhereData(where, null, param);
        }

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）
        /// </summary>
        /// <param name="sql">计算查询结果语句</param>
        /// <param name="commandParameters">语句参数</param>
        /// <returns>查询结果（object）</returns>
        public object ExecuteScalar(string sql, SqlTransaction tran, params SqlParameter[] commandParameters)
        {
            // The sql is run exactly as given; neither this method nor the overload below adds
            // TableName or any columns.
            if (tran != null)
            {
                return SQLServerHelper.ExecuteScalar(tran, CommandType.Text, sql, commandParameters);
            }
            else
            {
                return SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, commandParameters);
            }
        }
        /// <summary>
        /// Uses the caller's connection string instead of WebConnection.ConnectionString, so it can
        /// target another database, and it never joins a transaction.
        /// </summary>
        public object ExecuteScalar(string ConnectionString, string sql, params SqlParameter[] commandParameters)
        {
            return SQLServerHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql, commandParameters);
        }
        #region 查询函数
        /// <summary>
        /// 根据条件查询相应数据
        /// </summary>
        public DataTable GetWhereData(string where, params SqlParameter[] commandParameters)
        {
            // Passes string.Empty as order, so no Order by clause is added.
            return GetWhereData(null, where, string.Empty, commandParameters);
        }
        /// <summary>
        /// 根据条件查询相应数据
        /// </summary>
        public DataTable GetWhereData(string where, string order, params SqlParameter[] commandParameters)
        {
            return GetWhereData(null, where, order, commandParameters);
        }

        /// <summary>
        /// Selects o_id, the 16 columns and o_index, 18 columns in all. Where and order are skipped
        /// only when they equal string.Empty; a null where still appends " Where  " with nothing
        /// after it, giving SQL that is not valid.
        /// </summary>
        public DataTable GetWhereData(SqlTransaction tran, string where, string order, params SqlParameter[] commandParameters)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format(" Select {0},{1}", o_id, string.Join(",", columns)));
            strSql.Append(string.Format(",{0}",o_index));
            strSql.Append(string.Format(" From {0} ", TableName));
            if (where != string.Empty)
                strSql.Append(string.Format(" Where {0} ", where));
            if (order != string.Empty)
                strSql.Append(string.Format(" Order by {0} ", order));

            DataTable dt = null;
            // A null transaction runs on its own connection; otherwise the read sees the
            // transaction's uncommitted changes.
            if (tran == null)
                dt=SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), commandParameters);
            else
                dt=SQLServerHelper.DataTable(tran, CommandType.Text, strSql.ToString(), commandParameters);

            return dt;
        }

        #endregion
        #region 查询与分页查询（自定义查询条件）
        /// <summary>
        /// 分页查询
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // Delegates to the inherited FastPageInfo, passing o_id as the key column, the table
            // name and the query; count receives the total that the base method reports.
            return base.FastPageInfo(WebConnection.ConnectionString, o_id, TableName, pageindex, pagesize, query, out count);
        }
        /// <summary>
        /// Cursor游标分页查询
        /// </summary>
        /// <param name="execSql">执行的SQL语句</param>
        /// <param name="pageindex">页码：从1开始</param>
        /// <param name="pagesize">每页显示的大小</param>
        /// <param name="recordCount">总记录数</param>
        /// <returns>返回分页后的记录</returns>
        public DataTable CursorPageingQuery(string execSql, int pageindex, int pagesize, out int pageCount, out int recordCount)
        {
            // pageindex starts at 1. pageCount and recordCount are set by CursorPageInfo.
            return base.CursorPageInfo(WebConnection.ConnectionString, execSql, pageindex, pagesize, out pageCount, out recordCount);
        }

        /// <summary>
        /// 根据条件查询是否含有记录
        /// </summary>
        /// <returns>返回判断结果</returns>
        public bool isExist(string where, params SqlParameter[] param)
        {
            // "Select 1 Where Exists (...)" returns one row holding 1 when any row matches and no
            // row otherwise, so a null scalar means no match. It always runs on its own
            // connection, so rows written inside an uncommitted transaction are not seen.
            string sql = string.Format("Select 1 Where Exists (Select 1 From {0} where {1})", TableName, where);
            object result = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param);
            if (result != null)
                return true;
            return false;
        }
        /// <summary>
        /// 根据自定义查询对象Query查询
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
            // Both the SQL text and the parameters come from the query object, so this method adds
            // no table name or columns of its own.
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, query.ToSql(), query.ToParameter().ToArray());
        }
        /// <summary>
        /// 根据自定义查询对象Query查询标量
        /// </summary>
        public object QueryScalarData(MyQuery query)
        {
            // Like QueryData, but returns only the scalar the query's SQL yields.
            return SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, query.ToSql(), query.ToParameter().ToArray());
        }
        #endregion
        #endregion

        /// <summary>
        /// 获取人员某月加班信息
        /// </summary>
        public DataRow GetMonthData(Guid user, DateTime month)
        {
            // Reads one employee's row for one month, with the same 18-column select list as
            // GetWhereData. o_month is compared by exact equality, so the month argument must
            // carry the same day and time of day as the stored value; any other day or time does
            // not match.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format(" Select {0},{1}", o_id, string.Join(",", columns)));
            strSql.Append(string.Format(",{0}", o_index));
            strSql.Append(string.Format(" From {0} ", TableName));
            strSql.Append(" Where o_eid=@o_eid AND o_month=@o_month");
            // These parameters are built inline rather than through o_eidParam and o_monthParam,
            // so Guid.Empty and DateTime.MinValue are sent as values and not converted to DBNull.
            SqlParameter prm1 = new SqlParameter("@o_eid", SqlDbType.UniqueIdentifier);
            prm1.Value = user;
            SqlParameter prm2 = new SqlParameter("@o_month", SqlDbType.DateTime);
            prm2.Value = month;
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),prm1,prm2);
        }

    }
}
