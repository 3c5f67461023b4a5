/*
 * Wraps a department data-access object so pages can add, update, delete, page through and look up
 * department rows, and turns the DataTable rows that come back into department models. Every query
 * and write goes straight to the one DAL instance the class owns. The only logic added here is
 * choosing between single and bulk delete, building the one-column where clauses for isExist and
 * GetModel, and turning NULL columns into unset model fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace GZ_BLL
{
    public class SOLLAZO_Department_BLL
    {
        /// <summary>
        /// Each new SOLLAZO_Department_BLL creates its own DAL object; no state in this class is
        /// static or shared between instances.
        /// </summary>
        private readonly GZ_DAL.SOLLAZO_Department_DAL service = new GZ_DAL.SOLLAZO_Department_DAL();

        public SqlParameter GetParam(string ColumnName, object value)
        {
            return service.GetParam(ColumnName,value);
        }

        public bool Add(GZ_Model.SOLLAZO_Department_Model model)
        {
            // Passes null as the transaction; the overload below takes a SqlTransaction the caller
            // already holds.
            return service.Add(model,null);
        }
        public bool Add(GZ_Model.SOLLAZO_Department_Model model,SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        public DataTable PageingQuery(int pageindex, int pagesize, GZ_DBUtility.MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex,pagesize,query,out count);
        }
        public DataTable QueryData(GZ_DBUtility.MyQuery query)
        {
            return service.QueryData(query);
        }
        public DataTable CursorQueryData(int pageindex, int pagesize, GZ_DBUtility.MyQuery query, out int recordCount)
        {
            int pagecount;

            // The DAL works out the page count, but this overload drops it, so only the total
            // record count reaches the caller.
            return CursorQueryData(pageindex,pagesize,query,out pagecount,out recordCount);
        }
         public DataTable CursorQueryData(int pageindex, int pagesize, GZ_DBUtility.MyQuery query, out int PageCount, out int recordCount)
        {
            // The query is turned into SQL text with ToSql before paging, whereas PageingQuery
            // hands the DAL the MyQuery object itself.
            return service.CursorPageingQuery(query.ToSql(),pageindex,pagesize,out PageCount, out recordCount);
        }
        public bool Update(GZ_Model.SOLLAZO_Department_Model model)
        {
            return service.Update(model,null);
        }
        public int Delete(params string[] keys)
        {
            // One key goes to DeleteItem, and its bool becomes 1 or 0. Any other count, including
            // an empty array, goes to DeleteList as strings. A single key that is not a valid Guid
            // makes new Guid throw FormatException.
            if (keys.Length==1)
                return service.DeleteItem(new Guid(keys[0]))?1:0;
            else
                return service.DeleteList(keys);
        }
        public bool isExist(string columnName, object value)
        {
            // For columnName "d_name" the clause is "d_name = @d_name", paired with the parameter
            // GetParam builds for the same column. The column name is placed into the SQL text
            // exactly as given.
            return service.isExist(string.Format("{0} = @{0}", columnName), service.GetParam(columnName, value));
        }
        public GZ_Model.SOLLAZO_Department_Model GetModel(Guid key)
        {
            DataTable dt = service.GetWhereData(string.Format("{0}=@{0}", GZ_DAL.SOLLAZO_Department_DAL.d_id), service.GetParam(GZ_DAL.SOLLAZO_Department_DAL.d_id, key));

            // Exactly one row gives a model. More than one throws, because a key lookup must be
            // unique. Zero rows gives null.
            if (dt.Rows.Count == 1)
                return DataRowToModel(dt.Rows[0]);
            else
            {
                if (dt.Rows.Count > 1)
                    throw new Exception("主键查询出现多个结果数据库设计有误！");
                else
                    return null;
            }
        }
        public GZ_Model.SOLLAZO_Department_Model DataRowToModel(DataRow row)
        {
            if (row != null)
            {
                GZ_Model.SOLLAZO_Department_Model model = new GZ_Model.SOLLAZO_Department_Model();
                // DBNull.ToString() returns an empty string, so each empty check leaves a NULL
                // column at the model's default instead of letting the Guid, int or DateTime parse
                // throw. A non-empty value that cannot be parsed still throws. A missing column
                // throws ArgumentException from the row indexer.
                if (row["d_id"].ToString() != string.Empty)
                {
                    model.d_id = new Guid(row["d_id"].ToString());
                }
                model.d_name = row["d_name"].ToString();
                if (row["d_index"].ToString() != string.Empty)
                {
                    model.d_index = int.Parse(row["d_index"].ToString());
                }
                if (row["d_sort"].ToString() != string.Empty)
                {
                    model.d_sort = int.Parse(row["d_sort"].ToString());
                }
                if (row["d_cdate"].ToString() != string.Empty)
                {
                    model.d_cdate = DateTime.Parse(row["d_cdate"].ToString());
                }
                model.d_note = row["d_note"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }
        public List<GZ_Model.SOLLAZO_Department_Model> DataTableToList(DataTable dt)
        {
            List<GZ_Model.SOLLAZO_Department_Model> ModelList = new List<GZ_Model.SOLLAZO_Department_Model>();

            // An empty table yields null rather than an empty list, so callers must check for
            // null. A null dt throws NullReferenceException here.
            if (dt.Rows.Count == 0)
            {
                return null;
            }

            foreach (DataRow row in dt.Rows)
            {
                ModelList.Add(DataRowToModel(row));
            }

            return ModelList;
        }
    }
}
