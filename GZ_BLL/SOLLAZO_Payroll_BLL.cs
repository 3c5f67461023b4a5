/*
 * Serves payroll records to the pages in the same way as the other BLL classes: adds, updates,
 * deletes and queries are passed unchanged to one owned DAL instance, and the DataTable rows it
 * returns are mapped into payroll models. DataRowToModel does the mapping for GetModel,
 * DataTableToList and GetMonthModel alike. It parses the amount columns as decimals, the key
 * columns as Guids, the month and creation columns as dates and the index as an int, and leaves
 * any NULL column at the model's default. isExistMonthPayroll and GetMonthModel both work from an
 * employee key and a month, and both pass those values to the DAL unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace GZ_BLL
{
    public class SOLLAZO_Payroll_BLL
    {
        /// <summary>
        /// Created per BLL instance, so two SOLLAZO_Payroll_BLL objects use two separate DAL
        /// objects.
        /// </summary>
        private readonly GZ_DAL.SOLLAZO_Payroll_DAL service = new GZ_DAL.SOLLAZO_Payroll_DAL();

        public SqlParameter GetParam(string ColumnName, object value)
        {
            return service.GetParam(ColumnName,value);
        }

        public bool Add(GZ_Model.SOLLAZO_Payroll_Model model)
        {
            // Passes null for the transaction; use the overload that takes a SqlTransaction to run
            // the insert inside one the caller already opened.
            return service.Add(model,null);
        }
        public bool Add(GZ_Model.SOLLAZO_Payroll_Model model,SqlTransaction tran)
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

            // The out page count from the five-argument overload is discarded here; only
            // recordCount is returned.
            return CursorQueryData(pageindex,pagesize,query,out pagecount,out recordCount);
        }
         public DataTable CursorQueryData(int pageindex, int pagesize, GZ_DBUtility.MyQuery query, out int PageCount, out int recordCount)
        {
            // The MyQuery is turned into SQL text with ToSql before the cursor paging call.
            return service.CursorPageingQuery(query.ToSql(),pageindex,pagesize,out PageCount, out recordCount);
        }
        public bool Update(GZ_Model.SOLLAZO_Payroll_Model model)
        {
            return service.Update(model,null);
        }
        public int Delete(params string[] keys)
        {
            // A single key goes to DeleteItem and its bool becomes 1 or 0. A key that is not a
            // valid Guid throws FormatException from new Guid. Zero or several keys go to
            // DeleteList as strings.
            if (keys.Length==1)
                return service.DeleteItem(new Guid(keys[0]))?1:0;
            else
                return service.DeleteList(keys);
        }
        public bool isExist(string columnName, object value)
        {
            // For columnName "p_importKey" this builds "p_importKey = @p_importKey" plus the
            // matching parameter. The column name is placed into the SQL text unchanged.
            return service.isExist(string.Format("{0} = @{0}", columnName), service.GetParam(columnName, value));
        }
        public GZ_Model.SOLLAZO_Payroll_Model GetModel(Guid key)
        {
            // The key column name comes from the DAL's static p_id field, so the where clause and
            // the parameter always name the same column.
            DataTable dt = service.GetWhereData(string.Format("{0}=@{0}", GZ_DAL.SOLLAZO_Payroll_DAL.p_id), service.GetParam(GZ_DAL.SOLLAZO_Payroll_DAL.p_id, key));

            // Exactly one matching row returns a model, more than one throws, and no rows returns
            // null.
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
        public GZ_Model.SOLLAZO_Payroll_Model DataRowToModel(DataRow row)
        {
            if (row != null)
            {
                GZ_Model.SOLLAZO_Payroll_Model model = new GZ_Model.SOLLAZO_Payroll_Model();
                // DBNull.ToString() returns an empty string, so each empty check leaves a NULL
                // column at the model's default instead of handing it to a parser.
                if (row["p_id"].ToString() != string.Empty)
                {
                    model.p_id = new Guid(row["p_id"].ToString());
                }
                if (row["p_eid"].ToString() != string.Empty)
                {
                    model.p_eid = new Guid(row["p_eid"].ToString());
                }
                // Every amount column from here on follows the same pattern: skip when empty,
                // otherwise decimal.Parse under the current culture. Non-numeric text throws
                // FormatException, and a missing column throws ArgumentException from the row
                // indexer.
                if (row["p_yingfagongzi"].ToString() != string.Empty)
                {
                    model.p_yingfagongzi = decimal.Parse(row["p_yingfagongzi"].ToString());
                }
                if (row["p_gangweigongzi"].ToString() != string.Empty)
                {
                    model.p_gangweigongzi = decimal.Parse(row["p_gangweigongzi"].ToString());
                }
                if (row["p_xinjigongzi"].ToString() != string.Empty)
                {
                    model.p_xinjigongzi = decimal.Parse(row["p_xinjigongzi"].ToString());
                }
                if (row["p_gaodinggognzi"].ToString() != string.Empty)
                {
                    model.p_gaodinggognzi = decimal.Parse(row["p_gaodinggognzi"].ToString());
                }
                if (row["p_baoliudiqubutie"].ToString() != string.Empty)
                {
                    model.p_baoliudiqubutie = decimal.Parse(row["p_baoliudiqubutie"].ToString());
                }
                if (row["p_baoliudiqubutieliue"].ToString() != string.Empty)
                {
                    model.p_baoliudiqubutieliue = decimal.Parse(row["p_baoliudiqubutieliue"].ToString());
                }
                if (row["p_guojiajiankubianyuandiqujintie"].ToString() != string.Empty)
                {
                    model.p_guojiajiankubianyuandiqujintie = decimal.Parse(row["p_guojiajiankubianyuandiqujintie"].ToString());
                }
                if (row["p_gangweijintie"].ToString() != string.Empty)
                {
                    model.p_gangweijintie = decimal.Parse(row["p_gangweijintie"].ToString());
                }
                if (row["p_narujixiaogongzidehuogongzi"].ToString() != string.Empty)
                {
                    model.p_narujixiaogongzidehuogongzi = decimal.Parse(row["p_narujixiaogongzidehuogongzi"].ToString());
                }
                if (row["p_jixiaogognzi"].ToString() != string.Empty)
                {
                    model.p_jixiaogognzi = decimal.Parse(row["p_jixiaogognzi"].ToString());
                }
                if (row["p_bufagongzi"].ToString() != string.Empty)
                {
                    model.p_bufagongzi = decimal.Parse(row["p_bufagongzi"].ToString());
                }
                if (row["p_gerenjibenyiliaobaoxian"].ToString() != string.Empty)
                {
                    model.p_gerenjibenyiliaobaoxian = decimal.Parse(row["p_gerenjibenyiliaobaoxian"].ToString());
                }
                if (row["p_shiyedanweishiyebaoxian"].ToString() != string.Empty)
                {
                    model.p_shiyedanweishiyebaoxian = decimal.Parse(row["p_shiyedanweishiyebaoxian"].ToString());
                }
                if (row["p_dabingyiliaojiuzhujin"].ToString() != string.Empty)
                {
                    model.p_dabingyiliaojiuzhujin = decimal.Parse(row["p_dabingyiliaojiuzhujin"].ToString());
                }
                if (row["p_zhufanggongjijin"].ToString() != string.Empty)
                {
                    model.p_zhufanggongjijin = decimal.Parse(row["p_zhufanggongjijin"].ToString());
                }
                if (row["p_gerensuodeshuei"].ToString() != string.Empty)
                {
                    model.p_gerensuodeshuei = decimal.Parse(row["p_gerensuodeshuei"].ToString());
                }
                if (row["p_daikou1"].ToString() != string.Empty)
                {
                    model.p_daikou1 = decimal.Parse(row["p_daikou1"].ToString());
                }
                if (row["p_daikou2"].ToString() != string.Empty)
                {
                    model.p_daikou2 = decimal.Parse(row["p_daikou2"].ToString());
                }
                // p_yingfazongeheji and p_shifazongeheji are read as stored. Nothing here adds or
                // subtracts the component columns, so totals that disagree with them are passed
                // through as is.
                if (row["p_yingfazongeheji"].ToString() != string.Empty)
                {
                    model.p_yingfazongeheji = decimal.Parse(row["p_yingfazongeheji"].ToString());
                }
                if (row["p_shifazongeheji"].ToString() != string.Empty)
                {
                    model.p_shifazongeheji = decimal.Parse(row["p_shifazongeheji"].ToString());
                }
                // p_month and p_cdate are parsed from the column's ToString text, which
                // round-trips when the same culture formats and parses it.
                if (row["p_month"].ToString() != string.Empty)
                {
                    model.p_month = DateTime.Parse(row["p_month"].ToString());
                }
                // int.Parse throws FormatException if p_index holds non-integer text.
                if (row["p_index"].ToString() != string.Empty)
                {
                    model.p_index = int.Parse(row["p_index"].ToString());
                }
                if (row["p_cdate"].ToString() != string.Empty)
                {
                    model.p_cdate = DateTime.Parse(row["p_cdate"].ToString());
                }
                // p_importKey is copied as a string, so a NULL becomes an empty string rather than
                // staying unset.
                model.p_importKey = row["p_importKey"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }
        public List<GZ_Model.SOLLAZO_Payroll_Model> DataTableToList(DataTable dt)
        {
            List<GZ_Model.SOLLAZO_Payroll_Model> ModelList = new List<GZ_Model.SOLLAZO_Payroll_Model>();

            // An empty table gives null, not an empty list, so callers must check for null before
            // iterating.
            if (dt.Rows.Count == 0)
            {
                return null;
            }

            // Each row goes through DataRowToModel, so a parse error in any row aborts the whole
            // conversion.
            foreach (DataRow row in dt.Rows)
            {
                ModelList.Add(DataRowToModel(row));
            }

            return ModelList;
        }


        public bool isExistMonthPayroll(Guid p_eid, DateTime p_month)
        {

            // Passes the employee key and month to the DAL unchanged; nothing is done to the date
            // here.
            return service.isExistMonthPayroll(p_eid, p_month);
        }


        public GZ_Model.SOLLAZO_Payroll_Model GetMonthModel(Guid user, DateTime month)
        {

            // A null row from the DAL takes DataRowToModel's null branch, so the caller gets null
            // rather than an exception.
            return DataRowToModel(service.GetMonthData(user, month));
        }
    }
}
