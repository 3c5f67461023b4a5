/*
 * Holds one employee's pay slip for a month: a set of earning amounts, a set of deductions, two
 * totals, and bookkeeping fields for the month, validity flag, import key and creation time. Every
 * property is a pass-through over its private field with no arithmetic, so the two totals are
 * values stored by the caller and do not follow changes to the component amounts. Decimals default
 * to 0, the Guids to Guid.Empty, the import key to null and both dates to DateTime.MinValue. The
 * employee link is a stored Guid only and is not checked here.
 */
using System;

namespace GZ_Model
{   
    /// <summary>
    /// 工资表
    /// </summary>
   public class SOLLAZO_Payroll_Model
    {
        private Guid _p_id;
        /// <summary>
        /// ID
        /// </summary>
        public Guid p_id
        {
            get { return _p_id; }
            set { _p_id = value; }
        }
        /// <summary>
        /// Plain stored Guid; a slip built without setting it refers to Guid.Empty.
        /// </summary>
        private Guid _p_eid;
        /// <summary>
        /// 员工ID
        /// </summary>
        public Guid p_eid
        {
            get { return _p_eid; }
            set { _p_eid = value; }
        }
        /// <summary>
        /// Stored independently of p_yingfazongeheji; the class does not relate the two.
        /// </summary>
        private decimal _p_yingfagongzi;
        /// <summary>
        /// 应发工资
        /// </summary>
        public decimal p_yingfagongzi
        {
            get { return _p_yingfagongzi; }
            set { _p_yingfagongzi = value; }
        }
        private decimal _p_gangweigongzi;
       /// <summary>
       /// 岗位工资
       /// </summary>
        public decimal p_gangweigongzi
        {
            get { return _p_gangweigongzi; }
            set { _p_gangweigongzi = value; }
        }
        private decimal _p_xinjigongzi;
        /// <summary>
        /// 薪级工资
        /// </summary>
        public decimal p_xinjigongzi
        {
            get { return _p_xinjigongzi; }
            set { _p_xinjigongzi = value; }
        }
        private decimal _p_gaodinggognzi;
        /// <summary>
        /// 高定工资
        /// </summary>
        public decimal p_gaodinggognzi
        {
            get { return _p_gaodinggognzi; }
            set { _p_gaodinggognzi = value; }
        }
        private decimal _p_baoliudiqubutie;
        /// <summary>
        /// 保留地区补贴
        /// </summary>
        public decimal p_baoliudiqubutie
        {
            get { return _p_baoliudiqubutie; }
            set { _p_baoliudiqubutie = value; }
        }
        private decimal _p_baoliudiqubutieliue;
        /// <summary>
        /// 保留地区补贴留ue
        /// </summary>
        public decimal p_baoliudiqubutieliue
        {
            get { return _p_baoliudiqubutieliue; }
            set { _p_baoliudiqubutieliue = value; }
        }
        private decimal _p_guojiajiankubianyuandiqujintie;
        /// <summary>
        /// 国家基本边缘地区津贴
        /// </summary>
        public decimal p_guojiajiankubianyuandiqujintie
        {
            get { return _p_guojiajiankubianyuandiqujintie; }
            set { _p_guojiajiankubianyuandiqujintie = value; }
        }
        private decimal _p_gangweijintie;
        /// <summary>
        /// 岗位津贴
        /// </summary>
        public decimal p_gangweijintie
        {
            get { return _p_gangweijintie; }
            set { _p_gangweijintie = value; }
        }
        private decimal _p_narujixiaogongzidehuogongzi;

        /// <summary>
        /// 纳入绩效工资的活工资
        /// </summary>
        public decimal p_narujixiaogongzidehuogongzi
        {
            get { return _p_narujixiaogongzidehuogongzi; }
            set { _p_narujixiaogongzidehuogongzi = value; }
        }
        private decimal _p_jixiaogognzi;
        /// <summary>
        /// 绩效工资
        /// </summary>
        public decimal p_jixiaogognzi
        {
            get { return _p_jixiaogognzi; }
            set { _p_jixiaogognzi = value; }
        }
        private decimal _p_bufagongzi;
        /// <summary>
        /// 补发工资
        /// </summary>
        public decimal p_bufagongzi
        {
            get { return _p_bufagongzi; }
            set { _p_bufagongzi = value; }
        }
        /// <summary>
        /// Deduction amounts are stored as given; the class enforces no sign, so a deduction may be
        /// held as positive or negative depending on who fills it.
        /// </summary>
        private decimal _p_gerenjibenyiliaobaoxian;

        /// <summary>
        /// 个人基本医疗保险
        /// </summary>
        public decimal p_gerenjibenyiliaobaoxian
        {
            get { return _p_gerenjibenyiliaobaoxian; }
            set { _p_gerenjibenyiliaobaoxian = value; }
        }
        private decimal _p_shiyedanweishiyebaoxian;
        /// <summary>
        /// 失业单位失业保险
        /// </summary>
        public decimal p_shiyedanweishiyebaoxian
        {
            get { return _p_shiyedanweishiyebaoxian; }
            set { _p_shiyedanweishiyebaoxian = value; }
        }
        private decimal _p_dabingyiliaojiuzhujin;

        /// <summary>
        /// 大病医疗救助金
        /// </summary>
        public decimal p_dabingyiliaojiuzhujin
        {
            get { return _p_dabingyiliaojiuzhujin; }
            set { _p_dabingyiliaojiuzhujin = value; }
        }
        private decimal _p_zhufanggongjijin;
        /// <summary>
        /// 住房公积金
        /// </summary>
        public decimal p_zhufanggongjijin
        {
            get { return _p_zhufanggongjijin; }
            set { _p_zhufanggongjijin = value; }
        }
        /// <summary>
        /// Stored amount only; no tax is calculated in this class.
        /// </summary>
        private decimal _p_gerensuodeshuei;
        /// <summary>
        /// 个人所得税
        /// </summary>
        public decimal p_gerensuodeshuei
        {
            get { return _p_gerensuodeshuei; }
            set { _p_gerensuodeshuei = value; }
        }
        /// <summary>
        /// Like p_daikou2, a decimal that nothing here labels or totals; it defaults to 0.
        /// </summary>
        private decimal _p_daikou1;
        /// <summary>
        /// 代扣1
        /// </summary>
        public decimal p_daikou1
        {
            get { return _p_daikou1; }
            set { _p_daikou1 = value; }
        }
        private decimal _p_daikou2;
        /// <summary>
        /// 代扣2
        /// </summary>
        public decimal p_daikou2
        {
            get { return _p_daikou2; }
            set { _p_daikou2 = value; }
        }
        /// <summary>
        /// Not summed from the earning fields; if p_gangweigongzi changes from 1000 to 1200 this
        /// total stays as it was until the caller sets it again.
        /// </summary>
        private decimal _p_yingfazongeheji; 
        /// <summary>
        /// 应发总额合计
        /// </summary>
        public decimal p_yingfazongeheji
        {
            get { return _p_yingfazongeheji; }
            set { _p_yingfazongeheji = value; }
        }
        /// <summary>
        /// The class does not compute it from any other field; a caller who derives it from a gross
        /// of 5000 and deductions of 800 must assign 4200 itself.
        /// </summary>
        private decimal _p_shifazongeheji;
        /// <summary>
        /// 实发总额合计
        /// </summary>
        public decimal p_shifazongeheji
        {
            get { return _p_shifazongeheji; }
            set { _p_shifazongeheji = value; }
        }
        /// <summary>
        /// Keeps the full DateTime, including day and time, so two slips for the same month compare
        /// equal only if those parts match too.
        /// </summary>
        private DateTime _p_month;
        /// <summary>
        /// 工资发放月份
        /// </summary>
        public DateTime p_month
        {
            get { return _p_month; }
            set { _p_month = value; }
        }
        /// <summary>
        /// Any int is stored; nothing limits it to 1 or 0.
        /// </summary>
        private int _p_index;
        /// <summary>
        /// 是否有效 1 有效 0 无效
        /// </summary>
        public int p_index
        {
            get { return _p_index; }
            set { _p_index = value; }
        }
        /// <summary>
        /// Holds any string or null as given; nothing here generates or checks it.
        /// </summary>
        private string _p_importKey;
        /// <summary>
        /// 导入加密版本
        /// </summary>
        public string p_importKey
        {
            get { return _p_importKey; }
            set { _p_importKey = value; }
        }
        /// <summary>
        /// DateTime.MinValue until set; the class does not stamp the time itself.
        /// </summary>
        private DateTime _p_cdate;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime p_cdate
        {
            get { return _p_cdate; }
            set { _p_cdate = value; }

        }
    }
}
