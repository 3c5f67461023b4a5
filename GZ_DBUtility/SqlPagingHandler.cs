/*
 * Runs paged reads against SQL Server in two ways. FastPageInfo takes the fragments a MyQuery
 * renders, counts the distinct keys, then nests TOP queries: the first pageSize*pageindex keys in
 * the requested order, the last rows of that window by the reversed order, then a join back to the
 * main table for the display columns. CursorPageInfo passes raw SQL text to a stored procedure,
 * created on first use, that pages with a server cursor.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace GZ_DBUtility
{

    /// <summary>
    /// Provides access to Sql Server paging mechanisms.
    /// </summary>
    public abstract class SqlPagingHandler
    {
        public DataTable FastPageInfo(string ConnectionString, string keyID,  string MainTableName, int pageindex, int pageSize, MyQuery query, out int dataCount)
        {
            #region init sql clause
            string columns = query.ToFastColumn();
            string orderColumns = query.ToFastOrderColumn();
            string from = query.ToFastFrom();
            string where = query.ToFastWhere();
            string order = query.ToFastOrder();
            string pageOrder = query.ToFastPageOrder();
            string showFrom = query.ToFastShowFrom();

            // One parameter array serves both the count and the page query, since both use the
            // same where text.
            SqlParameter[] param = query.ToParameter().ToArray();


            String sqlPage = null;
            #endregion

            #region 分页查询
            int count = SelectCount(ConnectionString, from, keyID, where, param);

            dataCount = count;


            int calcPageSize = pageSize;

            // pageindex is 1-based: page 1 takes TOP pageSize. With pageSize 10 and 25 matching
            // keys, page 3 gives calcTop 30, trimmed to calcPageSize 5 and calcTop 25, so the last
            // five rows come back; page 4 gives calcPageSize -5 and an empty table.
            int calcTop = pageSize * (pageindex);//需返回数据的行数


            //若需返回数据的行数大于数据总行数，则所有数据均可显示在当前页
            //若需返回数据的行数小于数据总行数，则取某一页数据时就需要消除大于总行数的那一部分数据
            if (count < calcTop)
            {
                calcPageSize = calcPageSize - (calcTop - count);
                calcTop = count;
            }

            if (calcPageSize > 0)
            {

                if (where != string.Empty)
                {
                    where = string.Format(" WHERE {0}", where);
                }

                // The innermost select takes DISTINCT TOP calcTop keys plus the or_ sort aliases
                // in the requested order; T1 keeps the last calcPageSize of them via the reversed
                // alias order; T2 is joined to the main table on the key, and the final ORDER BY
                // restores the requested order.
                string strSqlPage = @"Select  
                
                {0}

                From ( SELECT TOP {1} *   

	                FROM 
                	 
	                (SELECT DISTINCT TOP {2} {3} as KeyID,{4}  FROM 
                	 
	                {5}
                	
                    {6}                  

	                ORDER BY  {7})
                	
	                AS T1  
                	
	                ORDER BY {8}

                ) as T2


                INNER JOIN {9} ON T2.KeyID = {9}.{10}
                {11}

                ORDER BY  {7}
                ";


                sqlPage = string.Format(strSqlPage,
                    columns,
                    calcPageSize,
                    calcTop,
                    keyID,
                    orderColumns,
                    from,
                    where,
                    order,
                    pageOrder,
                    MainTableName,
                    keyID,
                    showFrom);

            }
            else {
                return new DataTable();
            }

            #endregion

            return SQLServerHelper.DataTable(ConnectionString, CommandType.Text, sqlPage, param);
        }

        /// <summary>
        /// Counts distinct keys rather than rows, so a source that repeats a key does not inflate
        /// the total; a null or empty where leaves out the WHERE clause.
        /// </summary>
        public int SelectCount(string ConnectionString, string fromStr, string keyID,  string whereClauses, SqlParameter[] parameters)
        {
            string commandText = "Select Count(*) From (Select distinct {0} From {1} {2}) as t";

            commandText = string.Format(commandText, keyID, fromStr, (whereClauses == null || whereClauses == string.Empty) ? "" : " WHERE " + whereClauses);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(ConnectionString, CommandType.Text, commandText, parameters));
        }


        #region generic
        /// <summary>
        /// The procedure counts all rows of execSql into recordCount, sets pagecount to the ceiling
        /// of recordCount over pagesize, and fetches pagesize rows from row
        /// (currentPage-1)*pagesize+1; 25 rows, pagesize 10 and page 3 give 3 pages starting at row
        /// 21.
        /// </summary>
        public DataTable CursorPageInfo(string ConnectionString, string execSql, int currentPage, int pagesize, out int pagecount, out int recordCount)
        {
            string createSql = @"
            create procedure Cursor_Pager
            @sql nvarchar(4000), --要执行的sql语句
            @currentpage int=2, --要显示的页码
            @pagesize int=10, --每页的大小
            @recordcount int=0 out, --记录数
            @pagecount int=0 out --总页数
            as
            set nocount on
            declare @p1 int
            exec sp_cursoropen @p1 output,@sql,@scrollopt=1,@ccopt=1,@rowcount=@pagecount output

            select @recordcount=@pagecount,@pagecount=ceiling(1.0*@pagecount/@pagesize)        
            ,@currentpage=(@currentpage-1)*@pagesize+1        
            exec sp_cursorfetch @p1,16,@currentpage,@pagesize        
            exec sp_cursorclose @p1
            ";
            // The procedure is created only when sysobjects holds no procedure of that name, so
            // later calls reuse it.
            string isExistSql = @"SELECT 1 WHERE Exists(SELECT [name] FROM sysobjects WHERE NAME = 'Cursor_Pager' and type='P')";
            object obj = SQLServerHelper.ExecuteScalar(ConnectionString, CommandType.Text, isExistSql);
            if (obj == null)
            {
                SQLServerHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, createSql);
            }

            SqlParameter paramSql = new SqlParameter("@sql", SqlDbType.NVarChar);
            paramSql.Value = execSql;
            SqlParameter paramCurrentPage = new SqlParameter("@currentpage", SqlDbType.Int);
            paramCurrentPage.Value = currentPage;

            SqlParameter paramPageSize = new SqlParameter("@pagesize", SqlDbType.Int);
            paramPageSize.Value = pagesize;

            SqlParameter paramRecordCount = new SqlParameter("@recordCount", SqlDbType.Int);
            paramRecordCount.Direction = ParameterDirection.Output;

            SqlParameter paramPageCount = new SqlParameter("@pagecount", SqlDbType.Int);
            paramPageCount.Direction = ParameterDirection.Output;


            DataSet ds = SQLServerHelper.ExecuteDataset(ConnectionString,
                CommandType.StoredProcedure,
                "Cursor_Pager",
                paramSql,
                paramCurrentPage,
                paramPageSize,
                paramRecordCount,
                paramPageCount);

            // Output values that come back as DBNull become 0.
            recordCount = paramRecordCount.Value != Convert.DBNull ? Convert.ToInt32(paramRecordCount.Value) : 0;
            pagecount = paramPageCount.Value != Convert.DBNull ? Convert.ToInt32(paramPageCount.Value) : 0;
            // The page is read from the second result set of the call.
            return ds.Tables[1];
        }
        #endregion
    }
}
