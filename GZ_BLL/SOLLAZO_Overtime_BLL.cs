/*
 * Handles overtime records for the business layer. Adds, updates, deletes, paged and filtered
 * queries and key lookups go unchanged to one owned DAL instance, and the rows that come back are
 * mapped into overtime models. DataRowToModel is the shared conversion used by GetModel,
 * DataTableToList and GetMonthModel, so a change to a column there affects all three.
 * GetMonthModel fetches one row through the DAL for an employee key and a month and maps it,
 * yielding null when the DAL returns a null row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace GZ_BLL
{
    public class SOLLAZO_Overtime_BLL
    {
        /// <summary>
        /// Each BLL instance owns a separate DAL object; nothing here is shared between instances.
        /// </summary>
        private readonly GZ_DAL.SOLLAZO_Overtime_DAL service = new GZ_DAL.SOLLAZO_Overtime_DAL();

        public SqlParameter GetParam(string ColumnName, object value)
        {
            return service.GetParam(ColumnName,value);
        }

        public bool Add(GZ_Model.SOLLAZO_Overtime_Model model)
        {
            // Passes null for the transaction; the next overload takes the caller's SqlTransaction
            // instead.
            return service.Add(model,null);
        }
        public bool Add(GZ_Model.SOLLAZO_Overtime_Model model,SqlTransaction tran)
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

            // The page count comes back from the other overload but is thrown away here.
            return CursorQueryData(pageindex,pagesize,query,out pagecount,out recordCount);
        }
         public DataTable CursorQueryData(int pageindex, int pagesize, GZ_DBUtility.MyQuery query, out int PageCount, out int recordCount)
        {
            // ToSql turns the MyQuery into SQL text, which is what the cursor paging call takes,
            // unlike PageingQuery.
            return service.CursorPageingQuery(query.ToSql(),pageindex,pagesize,out PageCount, out recordCount);
        }
        public bool Update(GZ_Model.SOLLAZO_Overtime_Model model)
        {
            return service.Update(model,null);
        }
        public int Delete(params string[] keys)
        {
            // One key maps DeleteItem's bool to 1 or 0, and a malformed Guid string throws
            // FormatException. Every other length, including zero, goes to DeleteList.
            if (keys.Length==1)
                return service.DeleteItem(new Guid(keys[0]))?1:0;
            else
                return service.DeleteList(keys);
        }
        public bool isExist(string columnName, object value)
        {
            // For "o_importKey" the clause is "o_importKey = @o_importKey". The column name is
            // inserted into the SQL text as given.
            return service.isExist(string.Format("{0} = @{0}", columnName), service.GetParam(columnName, value));
        }
        public GZ_Model.SOLLAZO_Overtime_Model GetModel(Guid key)
        {
            DataTable dt = service.GetWhereData(string.Format("{0}=@{0}", GZ_DAL.SOLLAZO_Overtime_DAL.o_id), service.GetParam(GZ_DAL.SOLLAZO_Overtime_DAL.o_id, key));

            // One row gives a model, more than one throws, and none gives null.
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
        public GZ_Model.SOLLAZO_Overtime_Model DataRowToModel(DataRow row)
        {
            if (row != null)
            {
                GZ_Model.SOLLAZO_Overtime_Model model = new GZ_Model.SOLLAZO_Overtime_Model();
                // DBNull.ToString() is an empty string, so each check leaves NULL columns at the
                // model's default instead of parsing them.
                if (row["o_id"].ToString() != string.Empty)
                {
                    model.o_id = new Guid(row["o_id"].ToString());
                }
                if (row["o_eid"].ToString() != string.Empty)
                {
                    model.o_eid = new Guid(row["o_eid"].ToString());
                }
                // Each amount column is parsed with decimal.Parse after the empty check. NULL
                // leaves the field at its default, while text that is not a number under the
                // current culture throws FormatException.
                if (row["o_zhiwujintie"].ToString() != string.Empty)
                {
                    model.o_zhiwujintie = decimal.Parse(row["o_zhiwujintie"].ToString());
                }
                if (row["o_xingzheng"].ToString() != string.Empty)
                {
                    model.o_xingzheng = decimal.Parse(row["o_xingzheng"].ToString());
                }
                if (row["o_keshijiegou"].ToString() != string.Empty)
                {
                    model.o_keshijiegou = decimal.Parse(row["o_keshijiegou"].ToString());
                }
                if (row["o_caokeshifei"].ToString() != string.Empty)
                {
                    model.o_caokeshifei = decimal.Parse(row["o_caokeshifei"].ToString());
                }
                if (row["o_zaodufei"].ToString() != string.Empty)
                {
                    model.o_zaodufei = decimal.Parse(row["o_zaodufei"].ToString());
                }
                if (row["o_wanzixi"].ToString() != string.Empty)
                {
                    model.o_wanzixi = decimal.Parse(row["o_wanzixi"].ToString());
                }
                if (row["o_kaoqing"].ToString() != string.Empty)
                {
                    model.o_kaoqing = decimal.Parse(row["o_kaoqing"].ToString());
                }
                // o_kaoqingbeizhu, o_by3 and o_importKey are copied as strings, so a NULL arrives
                // as an empty string rather than being skipped.
                model.o_kaoqingbeizhu = row["o_kaoqingbeizhu"].ToString();
                if (row["o_heji"].ToString() != string.Empty)
                {
                    // o_heji is read as stored. Nothing here adds up the other amount columns, so
                    // a total that disagrees with them passes through unchanged.
                    model.o_heji = decimal.Parse(row["o_heji"].ToString());
                }
                if (row["o_by1"].ToString() != string.Empty)
                {
                    model.o_by1 = decimal.Parse(row["o_by1"].ToString());
                }
                if (row["o_by2"].ToString() != string.Empty)
                {
                    model.o_by2 = decimal.Parse(row["o_by2"].ToString());
                }
                model.o_by3 = row["o_by3"].ToString();
                if (row["o_month"].ToString() != string.Empty)
                {
                    // o_month and o_cdate are parsed from the column's ToString text, which works
                    // when that text was produced under the same culture that parses it.
                    model.o_month = DateTime.Parse(row["o_month"].ToString());
                }
                if (row["o_index"].ToString() != string.Empty)
                {
                    model.o_index = int.Parse(row["o_index"].ToString());
                }
                if (row["o_cdate"].ToString() != string.Empty)
                {
                    model.o_cdate = DateTime.Parse(row["o_cdate"].ToString());
                }
                model.o_importKey = row["o_importKey"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }
        public List<GZ_Model.SOLLAZO_Overtime_Model> DataTableToList(DataTable dt)
        {
            List<GZ_Model.SOLLAZO_Overtime_Model> ModelList = new List<GZ_Model.SOLLAZO_Overtime_Model>();

            // An empty table returns null rather than an empty list.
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

        public GZ_Model.SOLLAZO_Overtime_Model GetMonthModel(Guid user, DateTime month)
        {

            // The DAL's result goes straight into DataRowToModel, whose null branch turns a null
            // row into a null model instead of throwing.
            return DataRowToModel(service.GetMonthData(user, month));
        }
    }
}
