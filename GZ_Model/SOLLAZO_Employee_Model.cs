/*
 * Holds one employee record, including login credentials and a link to a department through a
 * Guid, as pass-through properties with no validation. The department link is only a stored value:
 * nothing in the class checks it against any department record, so it stays Guid.Empty until set.
 * Strings default to null, the int fields to 0 and the login flag to false.
 */
using System;

namespace GZ_Model
{   
    /// <summary>
    /// 职工表
    /// </summary>
   public class SOLLAZO_Employee_Model
    {
        private Guid _e_id;
        /// <summary>
        /// ID
        /// </summary>
        public Guid e_id
        {
            get { return _e_id; }
            set { _e_id = value; }
        }
        /// <summary>
        /// Holds whatever Guid is assigned; a record built without setting it points at Guid.Empty.
        /// </summary>
        private Guid _e_did; 
        /// <summary>
        /// 部门ID
        /// </summary>
       public Guid e_did
        {
            get { return _e_did; }
            set { _e_did = value; }
        }
        private string _e_name;
        /// <summary>
        /// 姓名
        /// </summary>
       public string e_name
       {
           get { return _e_name; }
           set { _e_name = value; }
       }
        /// <summary>
        /// Kept as a string, so leading zeros or letters survive as given; no uniqueness is
        /// enforced here.
        /// </summary>
        private string _e_number;
        /// <summary>
        /// 员工编号
        /// </summary>
       public string e_number
       {
           get { return _e_number; }
           set { _e_number = value; }
       }
        private string _e_user;
        /// <summary>
        /// 登陆用户
        /// </summary>
       public string e_user
       {
           get { return _e_user; }
           set { _e_user = value; }
       }
        /// <summary>
        /// Stored and returned as assigned, the same way as a_pass on the admin model.
        /// </summary>
        private string _e_pass;

        /// <summary>
        /// 登陆密码
        /// </summary>
       public string e_pass
       {
           get { return _e_pass; }
           set { _e_pass = value; }
       }
        private bool _e_islogin;
        /// <summary>
        /// 是否登陆过
        /// </summary>
       public bool e_islogin
       {
           get { return _e_islogin; }
           set { _e_islogin = value; }
       }
        /// <summary>
        /// Free text; the class accepts any string or null, with no fixed set of values.
        /// </summary>
        private string _e_sex;

        /// <summary>
        /// 性别
        /// </summary>
       public string e_sex
       {
           get { return _e_sex; }
           set { _e_sex = value; }
       }
        /// <summary>
        /// Plain int with no range or uniqueness rule; equal values are allowed.
        /// </summary>
        private int _e_sort;
        /// <summary>
        /// 排序
        /// </summary>
       public int e_sort
       {
           get { return _e_sort; }
           set { _e_sort = value; }
       }
        /// <summary>
        /// Any int is accepted, not only 1 or 0.
        /// </summary>
        private int _e_index;
        /// <summary>
        /// 1 可用 0 不可用
        /// </summary>
        public int e_index
        {
            get { return _e_index; }
            set { _e_index = value; }
        }
        private string _e_note;
        /// <summary>
        /// 备注
        /// </summary>
        public string e_note
        {
            get { return _e_note; }
            set { _e_note = value; }
        }
    }
}
