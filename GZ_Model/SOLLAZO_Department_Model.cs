/*
 * Describes one department record as public properties over private fields, with no validation or
 * derived values; unset members keep their C# defaults of Guid.Empty, null, 0 and
 * DateTime.MinValue.
 */
using System;

namespace GZ_Model
{
    /// <summary>
    /// 班组
    /// </summary>
   public class SOLLAZO_Department_Model
    {
        private Guid _d_id;
        /// <summary>
        /// ID
        /// </summary>
        public Guid d_id
        {
            get { return _d_id; }
            set { _d_id = value; }
        }
        private string _d_name;
        /// <summary>
        /// 部门名称
        /// </summary>
        public string d_name
        {
            get { return _d_name; }
            set { _d_name = value; }
        }
        /// <summary>
        /// Any int is stored; nothing restricts the value to 1 or 0.
        /// </summary>
        private int _d_index;
        /// <summary>
        /// 1 可用 0 不可用
        /// </summary>
        public int d_index
        {
            get { return _d_index; }
            set { _d_index = value; }
        }
        /// <summary>
        /// Plain int with no uniqueness or range rule; the class sorts nothing itself, and two
        /// departments may hold the same value, which leaves their relative order undecided.
        /// </summary>
        private int _d_sort;
        /// <summary>
        /// 部门排序
        /// </summary>
        public int d_sort
        {
            get { return _d_sort; }
            set { _d_sort = value; }
        }
        /// <summary>
        /// DateTime.MinValue until set; the class does not stamp the creation time.
        /// </summary>
        private DateTime _d_cdate;
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime d_cdate
        {
            get { return _d_cdate; }
            set { _d_cdate = value; }
        }
        private string _d_note;
        /// <summary>
        /// 备注
        /// </summary>
        public string d_note
        {
            get { return _d_note; }
            set { _d_note = value; }
        }
    }
}
