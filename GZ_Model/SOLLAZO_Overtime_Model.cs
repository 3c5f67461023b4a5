/*
 * Holds one employee's overtime and allowance amounts for a month as pass-through decimal, string,
 * Guid and DateTime properties. The employee is referenced only by a stored Guid and the month by
 * a DateTime, and neither is checked here. The total is a separate stored field rather than
 * something computed from the amounts, so whoever fills the record must set it, and it stays 0 if
 * they do not. Decimal amounts default to 0, so an unset amount and a real zero cannot be told
 * apart.
 */
using System;

namespace GZ_Model
{
    /// <summary>
    /// 加班费表
    /// </summary>
    public class SOLLAZO_Overtime_Model
    {
        private Guid _o_id;
        /// <summary>
        /// 主键id
        /// </summary>
        public Guid o_id
        {
            get { return _o_id; }
            set { _o_id = value; }
        }
        /// <summary>
        /// Only a stored Guid; no check that it matches an employee record.
        /// </summary>
        private Guid _o_eid;

        /// <summary>
        /// 员工ID
        /// </summary>
        public Guid o_eid
        {
            get { return _o_eid; }
            set { _o_eid = value; }
        }
        private decimal _o_zhiwujintie;

        /// <summary>
        /// 职务津贴
        /// </summary>
        public decimal o_zhiwujintie
        {
            get { return _o_zhiwujintie; }
            set { _o_zhiwujintie = value; }
        }
        private decimal _o_xingzheng;
        /// <summary>
        /// 行政
        /// </summary>
        public decimal o_xingzheng
        {
            get { return _o_xingzheng; }
            set { _o_xingzheng = value; }
        }
        private decimal _o_keshijiegou;

        /// <summary>
        /// 课时-营改增
        /// </summary>
        public decimal o_keshijiegou
        {
            get { return _o_keshijiegou; }
            set { _o_keshijiegou = value; }
        }
        /// <summary>
        /// The class stores only the resulting amount; no rate or hour count is kept or applied
        /// here.
        /// </summary>
        private decimal _o_caokeshifei;

        /// <summary>
        /// 超课时1(17.5/17.5/15)
        /// </summary>
        public decimal o_caokeshifei
        {
            get { return _o_caokeshifei; }
            set { _o_caokeshifei = value; }
        }
        private decimal _o_zaodufei;

        /// <summary>
        /// 早读费
        /// </summary>
        public decimal o_zaodufei
        {
            get { return _o_zaodufei; }
            set { _o_zaodufei = value; }
        }
        private decimal _o_wanzixi;

        /// <summary>
        /// 晚自习(10元)
        /// </summary>
        public decimal o_wanzixi
        {
            get { return _o_wanzixi; }
            set { _o_wanzixi = value; }
        }
        private decimal _o_kaoqing;

        /// <summary>
        /// 考勤
        /// </summary>
        public decimal o_kaoqing
        {
            get { return _o_kaoqing; }
            set { _o_kaoqing = value; }
        }
        /// <summary>
        /// Free-text note paired with o_kaoqing; its content has no effect on any amount.
        /// </summary>
        private string _o_kaoqingbeizhu;
        /// <summary>
        /// 备注
        /// </summary>
        public string o_kaoqingbeizhu
        {
            get { return _o_kaoqingbeizhu; }
            set { _o_kaoqingbeizhu = value; }
        }
        /// <summary>
        /// Not recalculated when other amounts change; after editing any amount the caller must
        /// update this field itself. Example: setting o_zaodufei from 0 to 50 leaves o_heji at its
        /// old value.
        /// </summary>
        private decimal _o_heji;
        /// <summary>
        /// 合计
        /// </summary>
        public decimal o_heji
        {
            get { return _o_heji; }
            set { _o_heji = value; }
        }
        /// <summary>
        /// Like o_by2 and o_by3, read and written by no logic in this class.
        /// </summary>
        private decimal _o_by1;

        /// <summary>
        /// 备用
        /// </summary>
        public decimal o_by1
        {
            get { return _o_by1; }
            set { _o_by1 = value; }
        }
        private decimal _o_by2;
        /// <summary>
        /// 备用
        /// </summary>
        public decimal o_by2
        {
            get { return _o_by2; }
            set { _o_by2 = value; }
        }
        private string _o_by3;
        /// <summary>
        /// 备用
        /// </summary>
        public string o_by3
        {
            get { return _o_by3; }
            set { _o_by3 = value; }
        }

        /// <summary>
        /// A full DateTime, so any day and time set alongside the month are kept; comparing months
        /// by equality needs those parts to be set the same way.
        /// </summary>
        private DateTime _o_month;

        /// <summary>
        /// 考勤月份
        /// </summary>
        public DateTime o_month
        {
            get { return _o_month; }
            set { _o_month = value; }
        }
        /// <summary>
        /// Any int is stored; nothing limits it to 1 or 0.
        /// </summary>
        private int _o_index;

        /// <summary>
        /// 是否可用 1可用 0 不可用
        /// </summary>
        public int o_index
        {
            get { return _o_index; }
            set { _o_index = value; }
        }
        private DateTime _o_cdate;
        /// <summary>
        /// 创建时间
        /// </summary> 
        public DateTime o_cdate
        {
            get { return _o_cdate; }
            set { _o_cdate = value; }
        }
        /// <summary>
        /// Holds any string or null as given; the class neither produces nor checks it.
        /// </summary>
        private string _o_importkey;
        /// <summary>
        /// 导入加密key
        /// </summary>
        public string o_importKey
        {
            get { return _o_importkey; }
            set { _o_importkey = value; }
        }
    }
}
