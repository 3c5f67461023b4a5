/*
 * Gives pages one entry point for employee records: the same add, update, delete, paging and
 * key-lookup calls as the other BLL classes, all passed to one owned DAL instance, plus login
 * support. Login sends the credentials to the DAL and maps the row it returns into a model. The
 * static NotLoginBack, Exit and GetLoginKey helpers each build a LoginValidate and pass it the
 * Employee key, so all three work on the same Session or Cookie entry. The two helpers that take a
 * URL both receive backUrl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using GZ_Common;
using GZ_Model;

namespace GZ_BLL
{
    public class SOLLAZO_Employee_BLL
    {
        /// <summary>
        /// Each BLL instance creates its own DAL object; the static members below do not use it.
        /// </summary>
        private readonly GZ_DAL.SOLLAZO_Employee_DAL service = new GZ_DAL.SOLLAZO_Employee_DAL();

        /// <summary>
        /// 使用该标识来保存Session或Cookie中
        /// </summary>
        public static readonly string Employee = "Privenex_employee";
        /// <summary>
        /// NotLoginBack and Exit both pass this address to LoginValidate, so changing it changes
        /// the target for both.
        /// </summary>
        static readonly string backUrl = "~/GZ/client/Login.aspx";
        public SqlParameter GetParam(string ColumnName, object value)
        {
            return service.GetParam(ColumnName, value);
        }
        #region 基础数据接口

        public bool Add(GZ_Model.SOLLAZO_Employee_Model model)
        {
            return service.Add(model, null);
        }
        /// <summary>
        /// Taking the caller's transaction lets an insert here and a later GetEmpKey call share the
        /// same SqlTransaction.
        /// </summary>
        public bool Add(GZ_Model.SOLLAZO_Employee_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        public DataTable PageingQuery(int pageindex, int pagesize, GZ_DBUtility.MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        public DataTable QueryData(GZ_DBUtility.MyQuery query)
        {
            return service.QueryData(query);
        }
        public DataTable CursorQueryData(int pageindex, int pagesize, GZ_DBUtility.MyQuery query, out int recordCount)
        {
            int pagecount;

            // The page count from the five-argument overload is discarded; only the record count
            // is returned.
            return CursorQueryData(pageindex, pagesize, query, out pagecount, out recordCount);
        }
        public DataTable CursorQueryData(int pageindex, int pagesize, GZ_DBUtility.MyQuery query, out int PageCount, out int recordCount)
        {
            return service.CursorPageingQuery(query.ToSql(), pageindex, pagesize, out PageCount, out recordCount);
        }
        public bool Update(GZ_Model.SOLLAZO_Employee_Model model)
        {
            return service.Update(model, null);
        }
        public int Delete(params string[] keys)
        {
            // A single key is parsed with new Guid, which throws FormatException on bad text, and
            // DeleteItem's bool is mapped to 1 or 0. Zero or several keys go to DeleteList
            // unchanged.
            if (keys.Length == 1)
                return service.DeleteItem(new Guid(keys[0])) ? 1 : 0;
            else
                return service.DeleteList(keys);
        }
        public bool isExist(string columnName, object value)
        {
            // Called as isExist("e_user", value), it builds "e_user = @e_user" with a matching
            // parameter. The column name goes into the SQL text as given.
            return service.isExist(string.Format("{0} = @{0}", columnName), service.GetParam(columnName, value));
        }
        public GZ_Model.SOLLAZO_Employee_Model GetModel(Guid key)
        {
            DataTable dt = service.GetWhereData(string.Format("{0}=@{0}", GZ_DAL.SOLLAZO_Employee_DAL.e_id), service.GetParam(GZ_DAL.SOLLAZO_Employee_DAL.e_id, key));

            // One row maps to a model, several rows throw, and no rows gives null.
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
        public GZ_Model.SOLLAZO_Employee_Model DataRowToModel(DataRow row)
        {
            if (row != null)
            {
                GZ_Model.SOLLAZO_Employee_Model model = new GZ_Model.SOLLAZO_Employee_Model();
                // An empty string from ToString marks DBNull, so the Guid fields stay at their
                // default rather than failing to parse.
                if (row["e_id"].ToString() != string.Empty)
                {
                    model.e_id = new Guid(row["e_id"].ToString());
                }
                if (row["e_did"].ToString() != string.Empty)
                {
                    model.e_did = new Guid(row["e_did"].ToString());
                }
                model.e_name = row["e_name"].ToString();
                model.e_number = row["e_number"].ToString();
                model.e_user = row["e_user"].ToString();
                model.e_pass = row["e_pass"].ToString();
                if (row["e_islogin"].ToString() != string.Empty)
                {
                    // e_islogin becomes true for "1" or for "true" in any letter case, so both a
                    // numeric flag and a bit column's "True" text match. Any other non-empty text
                    // gives false. An empty value leaves the model's default untouched.
                    if ((row["e_islogin"].ToString() == "1") || (row["e_islogin"].ToString().ToLower() == "true"))
                    {
                        model.e_islogin = true;
                    }
                    else
                    {
                        model.e_islogin = false;
                    }
                }
                model.e_sex = row["e_sex"].ToString();
                if (row["e_sort"].ToString() != string.Empty)
                {
                    // int.Parse throws FormatException if the column holds text that is not a
                    // whole number.
                    model.e_sort = int.Parse(row["e_sort"].ToString());
                }
                if (row["e_index"].ToString() != string.Empty)
                {
                    model.e_index = int.Parse(row["e_index"].ToString());
                }
                model.e_note = row["e_note"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }
        public List<GZ_Model.SOLLAZO_Employee_Model> DataTableToList(DataTable dt)
        {
            List<GZ_Model.SOLLAZO_Employee_Model> ModelList = new List<GZ_Model.SOLLAZO_Employee_Model>();

            // No rows returns null, not an empty list.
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
        #endregion

        /// <summary>
        /// 在主表添加后立刻查询出员工主键标识.
        /// </summary>
        public object GetEmpKey(string name, string number, SqlTransaction tran)
        {
            // Passing the same tran as the preceding Add keeps this lookup inside that
            // transaction. The result comes back as object, so callers convert it themselves.
            return service.GetEmpKey(name, number, tran);
        }

        /// <summary>
        /// 使用指定用户登录操作系统
        /// </summary>
        public SOLLAZO_Employee_Model Login(string username, string password)
        {
            // If the DAL returns a null row, DataRowToModel returns null, so callers get null
            // whenever no row comes back.
            return DataRowToModel(service.Login(username, password));
        }

        /// <summary>
        /// 用于对未登录状态操作时返回到指定页面.
        /// </summary>
        public static void NotLoginBack()
        {
            // A new LoginValidate is created on every call; these static helpers keep no state of
            // their own beyond the two static strings.
            LoginValidate lv = new LoginValidate();


            lv.NotLoginBack(Employee, backUrl);
        }
        /// <summary>
        /// 用于对已经登录状态判定是否已经在别的地方登录
        /// </summary>
        public static void Exit()
        {
            LoginValidate lv = new LoginValidate();


            lv.LoginExist(Employee, backUrl);
        }

        /// <summary>
        /// 获取当前登录用户的标识.
        /// </summary>
        public static string  GetLoginKey()
        {
            LoginValidate lv = new LoginValidate();
            // Reads with the same Employee key the other helpers use, so it sees whatever entry
            // that key currently holds.
            return lv.GetLoginKey(Employee);
        }
    
    }
}
