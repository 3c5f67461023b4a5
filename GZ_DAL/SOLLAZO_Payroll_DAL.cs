/*
 * Builds and runs parameterized SQL for the SOLLAZO_Payroll table, whose column names are kept as
 * public static string fields. The instance array columns lists every column except p_id and
 * p_index, and Add, Update and GetWhereData build their SQL text by joining that array, then pair
 * it with parameters from the per-column builder methods, so the fields, the array, the builders
 * and GetParam must stay in step. Each write method takes an optional SqlTransaction: with one it
 * joins the caller's work, and with null it runs on its own connection from
 * WebConnection.ConnectionString. DeleteList runs DeleteItem for each key inside one transaction
 * it opens itself, and the paging methods hand off to the base class SqlPagingHandler.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using GZ_DBUtility;
using GZ_Model;
namespace GZ_DAL
{
	/// <summary>
	/// 数据访问类:SOLLAZO_Payroll
	/// </summary>
	public class SOLLAZO_Payroll_DAL:SqlPagingHandler
	{
		/// <summary>
		/// The constructor does nothing; the only per-instance state is the columns array set by
		/// its field initializer, and the table and column names are shared statics.
		/// </summary>
		public SOLLAZO_Payroll_DAL()
		{}
		#region  BasicMethod
        /// <summary>
        /// Maps a column name to its typed parameter. The comparison is exact and case-sensitive,
        /// and any name not listed here throws rather than returning null.
        /// </summary>
        public SqlParameter GetParam(string columnName, object value)
        {
            // Every branch below either assigns param or throws, so this method never returns
            // null; callers get a parameter whose name, type and SourceColumn match the column.
            SqlParameter param = null;
            // The comparisons read the current values of the static name fields, so
            // GetParam("p_eid", v) resolves through p_eid and yields the UniqueIdentifier builder,
            // while "P_EID" or an unlisted name such as "p_foo" falls through to the throw.
            if (p_id == columnName)
                param = p_idParam(value);
            else if (p_eid == columnName)
                param = p_eidParam(value);
            else if (p_yingfagongzi == columnName)
                param = p_yingfagongziParam(value);
            else if (p_gangweigongzi == columnName)
                param = p_gangweigongziParam(value);
            else if (p_xinjigongzi == columnName)
                param = p_xinjigongziParam(value);
            else if (p_gaodinggognzi == columnName)
                param = p_gaodinggognziParam(value);
            else if (p_baoliudiqubutie == columnName)
                param = p_baoliudiqubutieParam(value);
            else if (p_baoliudiqubutieliue == columnName)
                param = p_baoliudiqubutieliueParam(value);
            else if (p_guojiajiankubianyuandiqujintie == columnName)
                param = p_guojiajiankubianyuandiqujintieParam(value);
            else if (p_gangweijintie == columnName)
                param = p_gangweijintieParam(value);
            else if (p_narujixiaogongzidehuogongzi == columnName)
                param = p_narujixiaogongzidehuogongziParam(value);
            else if (p_jixiaogognzi == columnName)
                param = p_jixiaogognziParam(value);
            else if (p_bufagongzi == columnName)
                param = p_bufagongziParam(value);
            else if (p_gerenjibenyiliaobaoxian == columnName)
                param = p_gerenjibenyiliaobaoxianParam(value);
            else if (p_shiyedanweishiyebaoxian == columnName)
                param = p_shiyedanweishiyebaoxianParam(value);
            else if (p_dabingyiliaojiuzhujin == columnName)
                param = p_dabingyiliaojiuzhujinParam(value);
            else if (p_zhufanggongjijin == columnName)
                param = p_zhufanggongjijinParam(value);
            else if (p_gerensuodeshuei == columnName)
                param = p_gerensuodeshueiParam(value);
            else if (p_daikou1 == columnName)
                param = p_daikou1Param(value);
            else if (p_daikou2 == columnName)
                param = p_daikou2Param(value);
            else if (p_yingfazongeheji == columnName)
                param = p_yingfazongehejiParam(value);
            else if (p_shifazongeheji == columnName)
                param = p_shifazongehejiParam(value);
            else if (p_month == columnName)
                param = p_monthParam(value);
            else if (p_index == columnName)
                param = p_indexParam(value);
            else if (p_importKey == columnName)
                param = p_importKeyParam(value);
            else if (p_cdate == columnName)
                param = p_cdateParam(value);
            else
                throw new Exception("列名无法找到对应的参数构造方法！");

            // Reached only when one of the branches above matched.
            return param;
        }

        /// <summary>
        /// Size 16 is the byte length of a Guid. The value is stored as given, so any mapping of
        /// Guid.Empty to DBNull happens in the caller, as Add and Update do.
        /// </summary>
        SqlParameter p_idParam(object value)
        {
            // Each builder sets SourceColumn to the column name, so the parameter can also be used
            // with DataTable-based updates that map rows by column.
            SqlParameter param = new SqlParameter("@p_id", SqlDbType.UniqueIdentifier, 16);
            // SourceColumn must match the column name exactly for DataTable-based updates to pick
            // the right field from a row.
            param.SourceColumn = "p_id";
            param.Value = value;
            return param;
        }
        SqlParameter p_eidParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_eid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "p_eid";
            param.Value = value;
            return param;
        }
        SqlParameter p_yingfagongziParam(object value)
        {
            // The type is Decimal with size 9 and no Precision or Scale set here, so the value
            // supplied decides the digits sent.
            SqlParameter param = new SqlParameter("@p_yingfagongzi", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_yingfagongzi";
            param.Value = value;
            return param;
        }
        SqlParameter p_gangweigongziParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_gangweigongzi", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_gangweigongzi";
            param.Value = value;
            return param;
        }
        SqlParameter p_xinjigongziParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_xinjigongzi", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_xinjigongzi";
            param.Value = value;
            return param;
        }
        SqlParameter p_gaodinggognziParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_gaodinggognzi", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_gaodinggognzi";
            param.Value = value;
            return param;
        }
        SqlParameter p_baoliudiqubutieParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_baoliudiqubutie", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_baoliudiqubutie";
            param.Value = value;
            return param;
        }
        SqlParameter p_baoliudiqubutieliueParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_baoliudiqubutieliue", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_baoliudiqubutieliue";
            param.Value = value;
            return param;
        }
        SqlParameter p_guojiajiankubianyuandiqujintieParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_guojiajiankubianyuandiqujintie", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_guojiajiankubianyuandiqujintie";
            param.Value = value;
            return param;
        }
        SqlParameter p_gangweijintieParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_gangweijintie", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_gangweijintie";
            param.Value = value;
            return param;
        }
        SqlParameter p_narujixiaogongzidehuogongziParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_narujixiaogongzidehuogongzi", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_narujixiaogongzidehuogongzi";
            param.Value = value;
            return param;
        }
        SqlParameter p_jixiaogognziParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_jixiaogognzi", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_jixiaogognzi";
            param.Value = value;
            return param;
        }
        SqlParameter p_bufagongziParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_bufagongzi", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_bufagongzi";
            param.Value = value;
            return param;
        }
        SqlParameter p_gerenjibenyiliaobaoxianParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_gerenjibenyiliaobaoxian", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_gerenjibenyiliaobaoxian";
            param.Value = value;
            return param;
        }
        SqlParameter p_shiyedanweishiyebaoxianParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_shiyedanweishiyebaoxian", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_shiyedanweishiyebaoxian";
            param.Value = value;
            return param;
        }
        SqlParameter p_dabingyiliaojiuzhujinParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_dabingyiliaojiuzhujin", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_dabingyiliaojiuzhujin";
            param.Value = value;
            return param;
        }
        SqlParameter p_zhufanggongjijinParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_zhufanggongjijin", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_zhufanggongjijin";
            param.Value = value;
            return param;
        }
        SqlParameter p_gerensuodeshueiParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_gerensuodeshuei", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_gerensuodeshuei";
            param.Value = value;
            return param;
        }
        SqlParameter p_daikou1Param(object value)
        {
            SqlParameter param = new SqlParameter("@p_daikou1", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_daikou1";
            param.Value = value;
            return param;
        }
        SqlParameter p_daikou2Param(object value)
        {
            SqlParameter param = new SqlParameter("@p_daikou2", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_daikou2";
            param.Value = value;
            return param;
        }
        SqlParameter p_yingfazongehejiParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_yingfazongeheji", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_yingfazongeheji";
            param.Value = value;
            return param;
        }
        SqlParameter p_shifazongehejiParam(object value)
        {
            SqlParameter param = new SqlParameter("@p_shifazongeheji", SqlDbType.Decimal, 9);
            param.SourceColumn = "p_shifazongeheji";
            param.Value = value;
            return param;
        }
        /// <summary>
        /// The value is stored as given; Add and Update turn DateTime.MinValue into DBNull before
        /// calling this.
        /// </summary>
        SqlParameter p_monthParam(object value)
        {
            // No size is given; DateTime parameters have a fixed size.
            SqlParameter param = new SqlParameter("@p_month", SqlDbType.DateTime);
            param.SourceColumn = "p_month";
            param.Value = value;
            return param;
        }
        SqlParameter p_indexParam(object value)
        {
            // Size 4 is the byte width of an Int. p_index is built here and reachable through
            // GetParam, but Add and Update never include it.
            SqlParameter param = new SqlParameter("@p_index", SqlDbType.Int, 4);
            param.SourceColumn = "p_index";
            param.Value = value;
            return param;
        }
        SqlParameter p_importKeyParam(object value)
        {
            // No length is given, so the length comes from the value that is supplied.
            SqlParameter param = new SqlParameter("@p_importKey", SqlDbType.NVarChar);
            param.SourceColumn = "p_importKey";
            param.Value = value;
            return param;
        }
        SqlParameter p_cdateParam(object value)
        {
            // Add and Update pass model.p_cdate directly, so unlike p_month a DateTime.MinValue
            // here is sent as that date rather than as DBNull.
            SqlParameter param = new SqlParameter("@p_cdate", SqlDbType.DateTime);
            param.SourceColumn = "p_cdate";
            param.Value = value;
            return param;
        }
        /// <summary>
        /// 数据表的名称
        /// </summary>
        public static string TableName = "SOLLAZO_Payroll";
        /// <summary>
        /// 主键的名称
        /// </summary>
        public static string p_id = "p_id";
        /// <summary>
        /// These names double as parameter names: every SQL builder prefixes them with @, so
        /// renaming a field changes both the column and the parameter it binds to.
        /// </summary>
        public static string p_eid = "p_eid";
        public static string p_yingfagongzi = "p_yingfagongzi";
        public static string p_gangweigongzi = "p_gangweigongzi";
        public static string p_xinjigongzi = "p_xinjigongzi";
        public static string p_gaodinggognzi = "p_gaodinggognzi";
        public static string p_baoliudiqubutie = "p_baoliudiqubutie";
        public static string p_baoliudiqubutieliue = "p_baoliudiqubutieliue";
        public static string p_guojiajiankubianyuandiqujintie = "p_guojiajiankubianyuandiqujintie";
        public static string p_gangweijintie = "p_gangweijintie";
        public static string p_narujixiaogongzidehuogongzi = "p_narujixiaogongzidehuogongzi";
        public static string p_jixiaogognzi = "p_jixiaogognzi";
        public static string p_bufagongzi = "p_bufagongzi";
        public static string p_gerenjibenyiliaobaoxian = "p_gerenjibenyiliaobaoxian";
        public static string p_shiyedanweishiyebaoxian = "p_shiyedanweishiyebaoxian";
        public static string p_dabingyiliaojiuzhujin = "p_dabingyiliaojiuzhujin";
        public static string p_zhufanggongjijin = "p_zhufanggongjijin";
        public static string p_gerensuodeshuei = "p_gerensuodeshuei";
        public static string p_daikou1 = "p_daikou1";
        public static string p_daikou2 = "p_daikou2";
        public static string p_yingfazongeheji = "p_yingfazongeheji";
        public static string p_shifazongeheji = "p_shifazongeheji";
        /// <summary>
        /// Used by isExistMonthPayroll together with p_eid to look up one record per month.
        /// </summary>
        public static string p_month = "p_month";
        /// <summary>
        /// Kept out of columns, so it is only read: GetWhereData and GetMonthData append it to
        /// their select list by hand.
        /// </summary>
        public static string p_index = "p_index";
        /// <summary>
        /// The one text column; its builder sets no length.
        /// </summary>
        public static string p_importKey = "p_importKey";
        /// <summary>
        /// Last entry in columns, so it also ends the comma-separated lists that Add and Update
        /// produce.
        /// </summary>
        public static string p_cdate = "p_cdate";

        //所有列的集合
        public string[] columns = new string[] {
			p_eid,
            p_yingfagongzi,
            p_gangweigongzi,
            p_xinjigongzi,
            p_gaodinggognzi,
            p_baoliudiqubutie,
            p_baoliudiqubutieliue,
            p_guojiajiankubianyuandiqujintie,
            p_gangweijintie,
            p_narujixiaogongzidehuogongzi,
            p_jixiaogognzi,
            p_bufagongzi,
            p_gerenjibenyiliaobaoxian,
            p_shiyedanweishiyebaoxian,
            p_dabingyiliaojiuzhujin,
            p_zhufanggongjijin,
            p_gerensuodeshuei,
            p_daikou1,
            p_daikou2,
            p_yingfazongeheji,
            p_shifazongeheji,
            p_month,
            p_importKey,
            p_cdate
            };
		/// <summary>
        /// 增加一条数据
        /// </summary>
		public bool Add(SOLLAZO_Payroll_Model model,SqlTransaction tran)
		{
			// With columns reduced to p_eid and p_month, the text built below would be "insert
			// into SOLLAZO_Payroll(p_id,p_eid,p_month) values (@p_id,@p_eid,@p_month) "; with the
			// real array it names 25 columns and 25 parameters.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into " + TableName + "(");
            strSql.Append(p_id + ",");
            // string.Join puts commas only between names, so no trailing comma follows the last
            // column.
            strSql.Append(string.Join(",", columns));
            strSql.Append(") values (");
            // p_id is written first and by hand because columns leaves it out; its value comes
            // from the model, so the caller must set it before calling Add.
            strSql.Append("@" + p_id + ",");
            // Mirrors the string.Join above for the values list: 24 entries in columns give 24
            // placeholders and 23 commas.
            for (int i = 0; i < columns.Length; i++)
            {
                strSql.Append("@" + columns[i]);
                if (i != columns.Length - 1)
                    strSql.Append(',');
            }
            // Closes the values list; nothing else follows, so the statement is a single insert.
            strSql.Append(") ");
            // SqlClient binds these parameters by name, not by position. Each @column produced
            // from columns above must have one entry here.
            SqlParameter[] parameters = {
           p_idParam(model.p_id==Guid.Empty?Convert.DBNull:model.p_id),
           p_eidParam(model.p_eid==Guid.Empty?Convert.DBNull:model.p_eid),
		   p_yingfagongziParam(model.p_yingfagongzi),
		   p_gangweigongziParam(model.p_gangweigongzi),
		   p_xinjigongziParam(model.p_xinjigongzi),
		   p_gaodinggognziParam(model.p_gaodinggognzi),
		   p_baoliudiqubutieParam(model.p_baoliudiqubutie),
		   p_baoliudiqubutieliueParam(model.p_baoliudiqubutieliue),
		   p_guojiajiankubianyuandiqujintieParam(model.p_guojiajiankubianyuandiqujintie),
		   p_gangweijintieParam(model.p_gangweijintie),
		   p_narujixiaogongzidehuogongziParam(model.p_narujixiaogongzidehuogongzi),
		   p_jixiaogognziParam(model.p_jixiaogognzi),
		   p_bufagongziParam(model.p_bufagongzi),
		   p_gerenjibenyiliaobaoxianParam(model.p_gerenjibenyiliaobaoxian),
		   p_shiyedanweishiyebaoxianParam(model.p_shiyedanweishiyebaoxian),
		   p_dabingyiliaojiuzhujinParam(model.p_dabingyiliaojiuzhujin),
		   p_zhufanggongjijinParam(model.p_zhufanggongjijin),
		   p_gerensuodeshueiParam(model.p_gerensuodeshuei),
		   p_daikou1Param(model.p_daikou1),
		   p_daikou2Param(model.p_daikou2),
		   p_yingfazongehejiParam(model.p_yingfazongeheji),
		   p_shifazongehejiParam(model.p_shifazongeheji),
		   p_monthParam(model.p_month==DateTime.MinValue?Convert.DBNull:model.p_month),
		   p_importKeyParam(model.p_importKey),
		   p_cdateParam(model.p_cdate)};
            // Holds the affected-row count returned by the helper; it stays 0 only if the call
            // returns 0.
            int rows = 0;
            // With a transaction the command joins the caller's connection and commit scope.
            // Without one it runs on its own connection from WebConnection.ConnectionString.
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            // Reports true when at least one row was inserted.
            if (rows > 0)
            {
                // One call inserts one row, so true here means that row was written.
                return true;
            }
            else
            {
                // Reached when the insert affected no rows without throwing.
                return false;
            }
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public bool Update(SOLLAZO_Payroll_Model model, SqlTransaction tran)
		{
			// With columns reduced to p_eid and p_month, the text would be "update SOLLAZO_Payroll
			// set  p_eid = @p_eid , p_month = @p_month  where p_id=@p_id  ".
			StringBuilder strSql=new StringBuilder();
            strSql.Append("update " + TableName + " set ");
            for (int i = 0; i < columns.Length; i++)
            {
                // The same name serves as column and parameter, so the order of parameters in the
                // array below does not need to match the order here.
                strSql.Append(" " + columns[i] + " = @" + columns[i] + " ");
                if (i != columns.Length - 1)
                    strSql.Append(',');
            }
            // Every column in columns is overwritten, so fields left at their default in the model
            // replace the stored values. p_id itself is only used to find the row.
            strSql.Append(" where " + p_id + "=@" + p_id + "  ");

            // Same list as in Add. A Guid.Empty p_id becomes DBNull, and under SQL's usual NULL
            // comparison "p_id=NULL" matches nothing, so such an update changes no row and returns
            // false.
            SqlParameter[] parameters = {
					p_idParam(model.p_id==Guid.Empty?Convert.DBNull:model.p_id),
					p_eidParam(model.p_eid==Guid.Empty?Convert.DBNull:model.p_eid),					
					p_yingfagongziParam(model.p_yingfagongzi),
					p_gangweigongziParam(model.p_gangweigongzi),
					p_xinjigongziParam(model.p_xinjigongzi),
					p_gaodinggognziParam(model.p_gaodinggognzi),
					p_baoliudiqubutieParam(model.p_baoliudiqubutie),
					p_baoliudiqubutieliueParam(model.p_baoliudiqubutieliue),
					p_guojiajiankubianyuandiqujintieParam(model.p_guojiajiankubianyuandiqujintie),
					p_gangweijintieParam(model.p_gangweijintie),
					p_narujixiaogongzidehuogongziParam(model.p_narujixiaogongzidehuogongzi),
					p_jixiaogognziParam(model.p_jixiaogognzi),
					p_bufagongziParam(model.p_bufagongzi),
					p_gerenjibenyiliaobaoxianParam(model.p_gerenjibenyiliaobaoxian),
					p_shiyedanweishiyebaoxianParam(model.p_shiyedanweishiyebaoxian),
					p_dabingyiliaojiuzhujinParam(model.p_dabingyiliaojiuzhujin),
					p_zhufanggongjijinParam(model.p_zhufanggongjijin),
					p_gerensuodeshueiParam(model.p_gerensuodeshuei),
					p_daikou1Param(model.p_daikou1),
					p_daikou2Param(model.p_daikou2),
					p_yingfazongehejiParam(model.p_yingfazongeheji),
					p_shifazongehejiParam(model.p_shifazongeheji),
					p_monthParam(model.p_month==DateTime.MinValue?Convert.DBNull:model.p_month),
                    p_importKeyParam(model.p_importKey),
					p_cdateParam(model.p_cdate)};

            // The count of rows whose p_id matched; p_id is the key, so this is expected to be 0
            // or 1.
            int rows = 0;
            // The transaction branch lets Update be combined with Add or DeleteItem in one commit
            // by the caller.
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
			// Returns false when no row has the given p_id, so a missing record is not reported as
			// an error.
			if (rows > 0)
			{
				// At least one row had the given p_id and was overwritten.
				return true;
			}
			else
			{
				// No row matched the p_id, including the case where p_id was Guid.Empty.
				return false;
			}
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool DeleteItem(Guid key)
		{
			// Passing null makes the delete run on its own connection, so it commits on its own.
			return DeleteItem(key, null);
		}
        /// <summary>
        /// DeleteList calls this overload with its shared transaction, so this method must not
        /// commit or roll back anything itself.
        /// </summary>
        public bool DeleteItem(Guid key,SqlTransaction tran)
		{			
			StringBuilder strSql=new StringBuilder();
			// The trailing space keeps the table name apart from the where text appended next.
			strSql.Append("delete from "+TableName+" ");
            strSql.Append(" where "+p_id+"=@" + p_id + " ");
			// The key is passed as given; unlike Add and Update, Guid.Empty is not turned into
			// DBNull, so it is compared as a real Guid value.
			SqlParameter param = p_idParam(key);

            // Reflects how many rows had that key; p_id is the key column, so at most one is
            // expected.
            int rows = 0;
            // Passing a single SqlParameter relies on the helper taking a params array, the same
            // way the multi-parameter calls do.
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), param);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), param);
			// Returns false when no row had that key.
			if (rows > 0)
			{
				// The row with that key existed and was removed.
				return true;
			}
			else
			{
				// No row had that key; this is not treated as an error.
				return false;
			}
		}

		/// <summary>
		/// 批量删除数据
		/// </summary>
        public int DeleteList(string[] keys)
        {
            // Counts successful deletes across the whole batch; it is returned only if the commit
            // is reached.
            int r = 0;
            // The using block closes the connection on every exit path, including after the
            // rethrow below.
            using (SqlConnection connection = new SqlConnection(WebConnection.ConnectionString))
            {
                // The connection must be open before BeginTransaction can be called on it.
                connection.Open();
                // All deletes share one transaction, so the batch either commits as a whole or is
                // rolled back as a whole.
                SqlTransaction tran = connection.BeginTransaction();
                // Every delete and the commit run inside this try, so any failure reaches the
                // rollback below.
                try
                {
                    // An empty array commits nothing and returns 0. A key that is not a valid Guid
                    // string throws inside the try, which rolls back every delete already made in
                    // this batch.
                    foreach (string key in keys)
                    {
                        // Only keys that matched an existing row are counted, so the result can be
                        // lower than keys.Length.
                        if (DeleteItem(new Guid(key), tran))
                            r++;
                    }
                    // Committed only after the last key, so a caller that gets a count back knows
                    // every delete in it is persisted.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // A failure during Rollback is swallowed so that the exception from the delete
                    // loop is the one that reaches the caller.
                    try
                    {
                        // Undoes all deletes made so far in this batch, not just the one that
                        // failed.
                        tran.Rollback();
                    }
                    catch
                    { }
                    // The original exception is thrown again, so the caller sees the delete
                    // failure rather than a count.
                    throw ex;
                }
            }
            // Example: keys with three valid Guid strings where two match rows give r = 2 after a
            // successful commit.
            return r;
        }
		#region 按条件删除等

        /// <summary>
        /// Deletes every row that matches the caller's condition and returns the number of rows
        /// removed, which is 0 when nothing matches. The where text is inserted verbatim after
        /// "where", so values should go through param.
        /// </summary>
        public int DeleteWhereData(string where, SqlTransaction tran,params SqlParameter[] param)
		{
			// With where "p_eid=@p_eid" the text becomes "delete from SOLLAZO_Payroll  where
			// p_eid=@p_eid ", and the matching SqlParameter must be among param.
			StringBuilder sb = new StringBuilder();
            // Only TableName is formatted in; the rest of the statement is the caller's text.
            sb.Append(string.Format("delete from {0} ", TableName));
            sb.Append(string.Format(" where {0} ",where));
			int r = 0;
			// A null transaction runs the delete on its own connection, so it commits on its own.
			if(tran==null){				
				r = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sb.ToString(), param);
			}else{
				r = SQLServerHelper.ExecuteNonQuery(tran,CommandType.Text,sb.ToString(),param);
			}
			// The helper's affected-row count, which can be any number since the condition is not
			// limited to the key.
			return r;
		}

        /// <summary>
        /// Shortcut that passes a null transaction, so the delete runs on its own connection.
        /// </summary>
        public int DeleteWhereData(string where, params SqlParameter[] param)
        {
            return DeleteWhereData(where, null, param);
        }


        /// <summary>
        /// Runs arbitrary SQL. It uses the caller's transaction when one is given, and otherwise
        /// runs on its own connection.
        /// </summary>
        public object ExecuteScalar(string sql, SqlTransaction tran, params SqlParameter[] commandParameters)
        {
            // Nothing here touches TableName; the SQL and its parameters are used exactly as
            // supplied.
            if (tran != null)
                return SQLServerHelper.ExecuteScalar(tran, CommandType.Text, sql, commandParameters);
            else
                return SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, commandParameters);
        }

        /// <summary>
        /// The connection string is passed in by the caller, so this overload can run against a
        /// database other than WebConnection's.
        /// </summary>
        public object ExecuteScalar(string ConnectionString, string sql, params SqlParameter[] commandParameters)
        {
            // Unlike the overload above, this one takes no transaction and always opens its own
            // connection from the string given.
            return SQLServerHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql, commandParameters);
        }

		#endregion
	
		#region 查询数据
        /// <summary>
        /// Passing string.Empty for order leaves out the Order by clause, so row order is not
        /// fixed.
        /// </summary>
        public DataTable GetWhereData(string where,params SqlParameter[] commandParameters)
        {
            return GetWhereData(null, where, string.Empty, commandParameters);
        }

        /// <summary>
        /// Runs without a transaction; order is inserted verbatim after "Order by", for example
        /// "p_month desc".
        /// </summary>
        public DataTable GetWhereData(string where, string order, params SqlParameter[] commandParameters)
        {
            return GetWhereData(null, where, order, commandParameters);
        }
        
        /// <summary>
        /// p_index is selected in addition to p_id and columns, so rows read here carry p_index
        /// even though Add and Update never write it. Only string.Empty suppresses the Where and
        /// Order by clauses.
        /// </summary>
        public DataTable GetWhereData(SqlTransaction tran,string where, string order,params SqlParameter[] commandParameters)
        {
            // Example: where "p_eid=@p_eid" and order "p_month" give " Select
            // p_id,p_eid,...,p_cdate,p_index From SOLLAZO_Payroll  Where p_eid=@p_eid  Order by
            // p_month ".
            StringBuilder strSql = new StringBuilder();
            // Selecting p_id and columns by name keeps the result's column order the same as in
            // Add and Update.
            strSql.Append(string.Format(" Select {0},{1}", p_id, string.Join(",", columns)));          
            strSql.Append(string.Format(",{0}", p_index));            
            strSql.Append(string.Format(" From {0} ", TableName));
            // The where text is placed verbatim after " Where ", so any values in it should be
            // bound through commandParameters.
            if (where != string.Empty)
                strSql.Append(string.Format(" Where {0} ", where));
            if (order != string.Empty)
                strSql.Append(string.Format(" Order by {0} ", order));
           // Set by one of the two helper calls below, whichever matches tran.
           DataTable dt = null;
           // With no transaction the read uses its own connection, so it does not see uncommitted
           // changes made through another caller's transaction.
           if (tran == null)
               dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), commandParameters);
           else
               dt = SQLServerHelper.DataTable(tran, CommandType.Text, strSql.ToString(), commandParameters);
           // Returned as the helper produced it; this method adds no rows or columns of its own.
           return dt;
        }
        /// <summary>
        /// Pages by p_id through the base class's FastPageInfo. count receives the total that
        /// FastPageInfo reports.
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // p_id is passed as the key column FastPageInfo pages on, together with the table name
            // and the caller's query.
            return FastPageInfo(WebConnection.ConnectionString, p_id, TableName, pageindex, pagesize, query,
                              out count);
        }

        /// <summary>
        /// execSql is passed straight to CursorPageInfo. Page count and record count come back
        /// through the out parameters.
        /// </summary>
        public DataTable CursorPageingQuery(string execSql, int pageindex, int pagesize, out int pageCount,
                                    out int recordCount)
        {
            // Nothing from this class is added to execSql, so the caller's SQL decides the table
            // and columns.
            return CursorPageInfo(WebConnection.ConnectionString, execSql, pageindex, pagesize, out pageCount,
                                          out recordCount);
        }
		#endregion		
		/// <summary>
		/// Returns true when at least one row matches the condition; the where text is inserted
		/// verbatim into the inner select.
		/// </summary>
		public bool isExist(string where, params SqlParameter[] param)
		{			
			// Example: where "p_eid=@p_eid" gives "Select 1 Where Exists (Select 1 From
			// SOLLAZO_Payroll where p_eid=@p_eid)", which returns one row holding 1 when a match
			// exists and no row otherwise.
			string sql = string.Format("Select 1 Where Exists (Select 1 From {0} where {1})", TableName, where);
			// Runs on its own connection; there is no transaction overload for this check.
			object obj = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param);
			// ExecuteScalar yields null when the query returns no row, which is the no-match case
			// of the Exists query above.
			if (obj != null)
				return true;
			else
				return false;
        }

        /// <summary>
        /// The SQL text and parameter list both come from the MyQuery object; TableName and columns
        /// are not used.
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
           // Runs on its own connection; the parameters must match the placeholders in
           // query.ToSql().
           return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, query.ToSql(), query.ToParameter().ToArray());
        }

        /// <summary>
        /// Same source of SQL and parameters as QueryData, but only a single value comes back
        /// instead of a table.
        /// </summary>
        public object QueryScalarData(MyQuery query)
        {
            // Runs on its own connection with no transaction.
            return SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, query.ToSql(), query.ToParameter().ToArray());
        }

        //------------------------------自定义的方法函数-------------------------------
        public bool isExistMonthPayroll(Guid p_eidObj, DateTime p_monthObj)
        {
            // Matches on p_eid and p_month together. p_month is compared as a full DateTime, so a
            // value with a different time of day does not match the stored month.
            string sql = "Select 1 where Exists(Select "+p_id+" From "+ TableName + " where "+p_eid+"=@"+p_eid+" AND "+p_month+"=@"+p_month+" )";
            // Going through GetParam gives these parameters the same names, types and SourceColumn
            // as the ones Add uses.
            SqlParameter p_eidPara=GetParam(p_eid, p_eidObj);
            // The month is bound as given, so it should be the same DateTime value that was stored
            // for that month.
            SqlParameter p_monthPara = GetParam(p_month, p_monthObj);
            // Example: if a row was stored with p_month 2020-03-01 00:00, passing 2020-03-01 12:00
            // finds no row and the method returns false.
            object obj = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, p_eidPara, p_monthPara);
            // A missing row and a DBNull result are both treated as "no record for that month".
            if (obj != null && obj != Convert.DBNull)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 根据工号获取月薪
        /// </summary>
        public DataRow GetMonthData(Guid user,DateTime month)
        {
            // Selects the same columns in the same order as GetWhereData, p_index included.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format(" Select {0},{1}", p_id, string.Join(",", columns)));
            strSql.Append(string.Format(",{0}", p_index));
            strSql.Append(string.Format(" From {0} ", TableName));

            // The parameter names are written as literals here rather than taken from the static
            // fields, so renaming a field does not change this query.
            strSql.Append("Where p_eid=@p_eid AND p_month=@p_month");
            // These parameters are built here rather than through GetParam, so they carry no
            // SourceColumn.
            SqlParameter para1 = new SqlParameter("@p_eid", SqlDbType.UniqueIdentifier);
            // The Guid is bound as given; Guid.Empty is not turned into DBNull here, so it is
            // compared as a real value.
            para1.Value = user;
            SqlParameter para2 = new SqlParameter("@p_month", SqlDbType.DateTime);
            para2.Value = month;
            // Runs on its own connection, with no transaction overload.
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),para1,para2);
        }
		//------------------自定义的方法函数----------end-------------
		#endregion  
	}
}
