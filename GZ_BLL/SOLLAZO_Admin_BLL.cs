/*
 * Business-layer wrapper for administrator accounts. Each instance method forwards to one DAL
 * object to add, update, delete, check or page through rows. Returned DataRows are turned into
 * SOLLAZO_Admin_Model objects by DataRowToModel, which GetModel, DataTableToList and Login all
 * reuse. Three groups of static helpers check, end or read a login. Each group passes its own
 * cookie key to a fresh GZ_Common.LoginValidate, and all of them redirect to the same login page
 * URL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using GZ_Model;
using GZ_DAL;
using GZ_DBUtility;
using GZ_Common;
namespace GZ_BLL
{
	/// <summary>
	/// SOLLAZO_Admin_BLL
	/// ADMIN表:管理员登录账号,密码,真实姓名
	/// </summary>
	public class SOLLAZO_Admin_BLL
	{
		/// <summary>
		/// Created once per BLL instance; every non-static method below goes through this one DAL
		/// object, so the BLL itself holds no other state.
		/// </summary>
		private readonly GZ_DAL.SOLLAZO_Admin_DAL service = new GZ_DAL.SOLLAZO_Admin_DAL();
		public SOLLAZO_Admin_BLL()
		{ }
        #region ==================== 基础方法集合 ====================
        public SqlParameter GetParam(string ColumnName, object value)
        {
            return service.GetParam(ColumnName, value);
        }
        /// <summary>
        ///增加一条数据
        /// </summary>
        public bool Add(GZ_Model.SOLLAZO_Admin_Model model)
        {
           // Passes a null transaction; use the overload below to make the insert part of a
           // caller's existing SqlTransaction.
           return service.Add(model, null);
        }
        public bool Add(GZ_Model.SOLLAZO_Admin_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }

        /// <summary>
        /// 对数据进行分页查询(推荐,使用自定义查询对象)
        /// </summary>
        ///<param name="pageindex">当前页码</param>
        ///<param name="pagesize">每页大小</param>
        ///<param name="query">查询条件</param>
        ///<param name="count">out参数：返回总记录数</param>
        ///<returns>DataTable</returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // Paging and the total count come straight from the DAL; count is filled through the
            // out parameter alongside the returned page.
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        /// <summary>
        /// 查询方法(推荐使用)
        /// </summary>
        /// <param name="query">查询对象</param>
        /// <returns>DataTable</returns>
        public DataTable QueryData(MyQuery query)
        {
            return service.QueryData(query);
        }
        /// <summary>
        /// 游标查询分页
        /// </summary>
        public DataTable CursorQueryData(int pageindex, int pagesize, MyQuery query, out int recordCount)
        {
            int PageCount;
            // Callers of this overload get only the record count; the page count from the full
            // overload is dropped.
            return CursorQueryData(pageindex, pagesize, query, out PageCount, out recordCount);
        }
        public DataTable CursorQueryData(int pageindex, int pagesize, MyQuery query, out int PageCount, out int recordCount)
        {
            // The query object is first rendered to SQL text with ToSql, so a null query throws
            // NullReferenceException here before the DAL is reached.
            return service.CursorPageingQuery(query.ToSql(), pageindex, pagesize, out PageCount, out recordCount);
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(GZ_Model.SOLLAZO_Admin_Model model)
		{
			// Like Add, this passes a null transaction, and this class has no overload that takes
			// one.
			return service.Update(model,null);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(params string[] keys)
		{
			// A single key must be Guid text, or new Guid throws FormatException, and DeleteItem's
			// bool becomes 1 or 0. Zero keys or two or more go to DeleteList, whose count is
			// returned as is.
			if(keys.Length==1)
				return service.DeleteItem(new Guid(keys[0]))?1:0;
			return service.DeleteList(keys);
		}
        /// <summary>
        /// 查询某列值是否存在
        /// </summary>
        public bool isExist(string columnName, object value)
        {
            // Builds a condition whose placeholder is named after the column, e.g. columnName
            // "a_user" gives "a_user = @a_user", and pairs it with the matching parameter from
            // GetParam.
            return service.isExist(string.Format("{0} = @{0}", columnName), service.GetParam(columnName, value));
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public GZ_Model.SOLLAZO_Admin_Model GetModel(System.Guid key)
        {
            // Looks the row up by the DAL's a_id column name, with the Guid key bound as a
            // parameter.
            DataTable dt = service.GetWhereData(string.Format("{0}=@{0}", SOLLAZO_Admin_DAL.a_id), service.GetParam(SOLLAZO_Admin_DAL.a_id, key));
            // Exactly one row yields a model, more than one row throws, and no row returns null.
            if (dt.Rows.Count == 1)
                return DataRowToModel(dt.Rows[0]);
            else if (dt.Rows.Count > 1)
                throw new Exception("主键查询出现多个结果数据库设计有误！");
            else
                return null;
        }
        /// <summary>
        /// 对DataRow 进行 Model 转换操作
        /// </summary>
        public GZ_Model.SOLLAZO_Admin_Model DataRowToModel(DataRow row)
        {
            GZ_Model.SOLLAZO_Admin_Model model = new GZ_Model.SOLLAZO_Admin_Model();
            // A null row gives null, which is how Login returns null when the DAL hands back no
            // row.
            if (row != null)
            {
                // Each field is tested with ToString() != "" before parsing, so DBNull or empty
                // values leave the model's default and are not parsed.
                if (row["a_id"].ToString() != "")
                {
                    model.a_id = new Guid(row["a_id"].ToString());
                }
                model.a_user = row["a_user"].ToString();
                model.a_pass = row["a_pass"].ToString();
                model.a_name = row["a_name"].ToString();
                if (row["a_index"].ToString() != "")
                {
                    model.a_index = int.Parse(row["a_index"].ToString());
                }
                if (row["a_cdate"].ToString() != "")
                {
                    model.a_cdate = DateTime.Parse(row["a_cdate"].ToString());
                }
                if (row["a_udate"].ToString() != "")
                {
                    model.a_udate = DateTime.Parse(row["a_udate"].ToString());
                }
                if (row["a_islogin"].ToString() != "")
                {
                    // Only "1" or "true" in any letter case counts as true; any other non-empty
                    // text, such as "0" or "False", sets false.
                    if ((row["a_islogin"].ToString() == "1") || (row["a_islogin"].ToString().ToLower() == "true"))
                    {
                        model.a_islogin = true;
                    }
                    else
                    {
                        model.a_islogin = false;
                    }
                }
                model.a_note = row["a_note"].ToString();
                // Same mapping as a_islogin: "1" or case-insensitive "true" gives true, and other
                // non-empty values give false.
                if (row["a_isAdmin"].ToString() != "")
                {
                    if ((row["a_isAdmin"].ToString() == "1") || (row["a_isAdmin"].ToString().ToLower() == "true"))
                    {
                        model.a_isAdmin = true;
                    }
                    else
                    {
                        model.a_isAdmin = false;
                    }
                }
                return model;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 将DataTable转换为List集合
        /// </summary>
        public List<GZ_Model.SOLLAZO_Admin_Model> DataTableToList(DataTable dt)
        {
            List<GZ_Model.SOLLAZO_Admin_Model> modelList = new List<GZ_Model.SOLLAZO_Admin_Model>();
            // An empty table returns null rather than an empty list, so callers must check for
            // null; a null dt throws on dt.Rows.
            if (dt.Rows.Count == 0) return null;
            foreach (DataRow row in dt.Rows)
            {
                modelList.Add(DataRowToModel(row));
            }
            return modelList;
        }
        #endregion ==================== 基础方法集合 ====================
        #region ========================扩展方法集合=========================


        /// <summary>
        /// 系统管理员登录
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param>
        /// <returns>成功:SOLLAZO_Admin_Model;失败:null</returns>
        public GZ_Model.SOLLAZO_Admin_Model Login(string username, string password)
        {
            // The row returned by the DAL's Login goes through DataRowToModel, so a missing row
            // becomes null, as the summary states.
            return DataRowToModel(service.Login(username, password));
        }
        #region SysDataDetLogin.aspx
		/// <summary>
		/// Cookie key for the first login area; the three helpers in this region pass it to
		/// LoginValidate.
		/// </summary>
		public static readonly string Admin = "Google_GZCookie";
        /// <summary>
        /// 检查用户是否登录,如果未登录设置跳转页面
        /// </summary>
		public static void NotLoginBack()
        {
            GZ_Common.LoginValidate login = new GZ_Common.LoginValidate();
            // A new LoginValidate is made on every call, and nothing is cached between calls.
            // backUrl is the shared login page used for the redirect.
            login.NotLoginBack(Admin, backUrl);
        }
        /// <summary>
        /// 退出登录返回登录界面
        /// </summary>
		public static void Exit()
        {
            GZ_Common.LoginValidate login = new GZ_Common.LoginValidate();
            // Ends the login stored under Admin and sends the user back to backUrl.
            login.LoginExist(Admin, backUrl);
        }
        /// <summary>
        /// 得到登录账户
        /// </summary>
        /// <returns>返回Key值</returns>
		public static string GetLoginKey()
        {
            GZ_Common.LoginValidate login = new GZ_Common.LoginValidate();
            // Returns whatever key LoginValidate holds under the Admin cookie name.
            return login.GetLoginKey(Admin);
        }
        #endregion

        #region SysDataDetGZLogin.aspx
        /// <summary>
        /// Second cookie key; the helpers in this region pass it instead of Admin but use the same
        /// backUrl.
        /// </summary>
        public static readonly string GZAdmin = "Google_GZGZCookie";
        /// <summary>
        /// 检查用户是否登录,如果未登录设置跳转页面
        /// </summary>
        public static void GZNotLoginBack()
        {
            GZ_Common.LoginValidate login = new GZ_Common.LoginValidate();
            login.NotLoginBack(GZAdmin, backUrl);
        }
        /// <summary>
        /// 退出登录返回登录界面
        /// </summary>
        public static void GZExit()
        {
            GZ_Common.LoginValidate login = new GZ_Common.LoginValidate();
            login.LoginExist(GZAdmin, backUrl);
        }
        /// <summary>
        /// 得到登录账户
        /// </summary>
        /// <returns>返回Key值</returns>
        public static string GetGZLoginKey()
        {
            GZ_Common.LoginValidate login = new GZ_Common.LoginValidate();
            // Reads the stored key under GZAdmin only, so the result is separate from
            // GetLoginKey's.
            return login.GetLoginKey(GZAdmin);
        }
        #endregion

        #region SysDataDetJBLogin.aspx
        /// <summary>
        /// Third cookie key, used only by the three helpers in this region.
        /// </summary>
        public static readonly string JBAdmin = "Google_GZJBCookie";
        /// <summary>
        /// 检查用户是否登录,如果未登录设置跳转页面
        /// </summary>
        public static void NotJBLoginBack()
        {
            GZ_Common.LoginValidate login = new GZ_Common.LoginValidate();
            // Same check-and-redirect as NotLoginBack, but keyed on JBAdmin.
            login.NotLoginBack(JBAdmin, backUrl);
        }
        /// <summary>
        /// 退出登录返回登录界面
        /// </summary>
        public static void JBExit()
        {
            GZ_Common.LoginValidate login = new GZ_Common.LoginValidate();
            login.LoginExist(JBAdmin, backUrl);
        }
        /// <summary>
        /// 得到登录账户
        /// </summary>
        /// <returns>返回Key值</returns>
        public static string GetJBLoginKey()
        {
            GZ_Common.LoginValidate login = new GZ_Common.LoginValidate();
            // Reads the stored key under JBAdmin only.
            return login.GetLoginKey(JBAdmin);
        }
        #endregion

        /// <summary>
        ///  返回登录界面
        /// </summary>
        private static readonly string backUrl = "~/GZ/login/SysLogin.aspx";

        #endregion ========================扩展方法集合=========================



	}
}
