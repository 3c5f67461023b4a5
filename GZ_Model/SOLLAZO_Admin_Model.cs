/*
 * Holds one administrator account record as a plain property bag: each property reads and writes
 * its own private backing field with no checks, conversion or side effects, so whatever a caller
 * assigns is returned unchanged. Fields left unset keep C# defaults: Guid.Empty for the id, null
 * for strings, 0 for the int flag, false for the bools and DateTime.MinValue for the dates.
 */
using System;

namespace GZ_Model
{
   public class SOLLAZO_Admin_Model
    {
        /// <summary>
        /// Guid.Empty until assigned; the class never generates an id itself.
        /// </summary>
        private Guid _a_id;
        /// <summary>
        /// 主键ID
        /// </summary>
        public Guid a_id
        {
            get { return _a_id; }
            set { _a_id = value; }
        }
        private string _a_user;
        /// <summary>
        /// 登陆用户名
        /// </summary>
        public string a_user
        {
            get { return _a_user; }
            set { _a_user = value; }
        }
        /// <summary>
        /// Stored and returned exactly as assigned; nothing in this class transforms the value.
        /// </summary>
        private string _a_pass;
        /// <summary>
        /// 登陆密码
        /// </summary>
        public string a_pass
        {
            get { return _a_pass; }
            set { _a_pass = value; }
        }
        private string _a_name;
        /// <summary>
        /// 姓名
        /// </summary>
        public string a_name
        {
            get { return _a_name; }
            set { _a_name = value; }
        }
        /// <summary>
        /// Any int is accepted, not only 1 or 0, so code that tests availability decides how other
        /// values count.
        /// </summary>
        private int _a_index;
        /// <summary>
        /// 是否可用1 可用 0 不可用
        /// </summary>
        public int a_index
        {
            get { return _a_index; }
            set { _a_index = value; }
        }
        private DateTime _a_cdate;
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime a_cdate
        {
            get { return _a_cdate; }
            set { _a_cdate = value; }
        }
        private DateTime _a_udate;
        /// <summary>
        /// 最后登陆日期
        /// </summary>
        public DateTime a_udate
        {
            // The class never updates this itself; it stays DateTime.MinValue until a caller sets
            // it.
            get { return _a_udate; }
            set { _a_udate = value; }
        }
        /// <summary>
        /// Set independently of a_udate; nothing here keeps the two in step.
        /// </summary>
        private bool _a_islogin;
        /// <summary>
        /// 是否登陆过
        /// </summary>
        public bool a_islogin
        {
            get { return _a_islogin; }
            set { _a_islogin = value; }
        }
        private string _a_note;
        /// <summary>
        /// 备注
        /// </summary>
        public string a_note
        {
            get { return _a_note; }
            set { _a_note = value; }
        }
        /// <summary>
        /// Backing field and property differ in casing (_a_isadmin versus a_isAdmin); only the
        /// property is public.
        /// </summary>
        private bool _a_isadmin;

        /// <summary>
        /// 是否是管理员
        /// </summary>
        public bool a_isAdmin
        {
            get { return _a_isadmin; }
            set { _a_isadmin = value; }
        }
    }
}
