/*
 * Holds one WHERE condition for a query builder. The condition is either text generated from a
 * SqlParameter and an OperType, or text supplied directly together with its parameter, if any. It
 * also stores whether the condition joins with OR rather than AND, and a group number. This class
 * only stores the flag and the group; the getters expose all four values.
 */
using System;
using System.Data.SqlClient;

namespace GZ_DBUtility
{
    /// <summary>
    /// 查询条件: 由参数的 SourceColumn, ParameterName 及 OperType 生成, 或是直接给出的条件文本.
    /// </summary>
    public class MyParameter
    {
        private string where = string.Empty;
        private SqlParameter parameter = null;
        private bool isOr = false;
        private int group = 0;

        public MyParameter(SqlParameter param, OperType operType, bool isOr)
            : this(param, operType, isOr, 0)
        {
        }

        public MyParameter(SqlParameter param, OperType operType, bool isOr, int group)
        {
            this.parameter = param;
            this.isOr = isOr;
            this.group = group;
            // For LIKE types, this call also rewrites the parameter's Value and possibly its Size,
            // so passing the same SqlParameter to a second LIKE condition would wrap its value
            // again, e.g. "%%ab%%".
            this.where = BuildWhere(param, operType);
        }

        public MyParameter(string where, bool isOr)
            : this(where, isOr, 0)
        {
        }

        public MyParameter(string where, bool isOr, int group)
        {
            this.where = where;
            this.isOr = isOr;
            this.group = group;
        }

        /// <summary>
        /// Conditions made with these two constructors always have group 0.
        /// </summary>
        public MyParameter(string where, SqlParameter param)
            : this(where, param, false)
        {
        }

        public MyParameter(string where, SqlParameter param, bool isOr)
        {
            this.where = where;
            this.parameter = param;
            this.isOr = isOr;
        }

        public string getWhere
        {
            get { return where; }
        }

        public SqlParameter getParameter
        {
            get { return parameter; }
        }

        public bool getIsOr
        {
            get { return isOr; }
        }

        public int Group
        {
            get { return group; }
        }

        private static string BuildWhere(SqlParameter param, OperType operType)
        {
            // SourceColumn supplies the column name, and the @ prefix is added when it is missing;
            // e.g. ParameterName "e_name" becomes "@e_name".
            string column = param.SourceColumn;
            string name = param.ParameterName.StartsWith("@") ? param.ParameterName : "@" + param.ParameterName;
            switch (operType)
            {
                case OperType.Equals: return string.Format("{0} = {1}", column, name);
                case OperType.NotEquals: return string.Format("{0} <> {1}", column, name);
                case OperType.GreaterThan: return string.Format("{0} > {1}", column, name);
                case OperType.LessThan: return string.Format("{0} < {1}", column, name);
                case OperType.GreaterThanAndEquals: return string.Format("{0} >= {1}", column, name);
                case OperType.LessThanAndEquals: return string.Format("{0} <= {1}", column, name);
                // IS NULL and IS NOT NULL refer to no placeholder, so the parameter's value plays
                // no part in them.
                case OperType.isNull: return string.Format("{0} IS NULL", column);
                case OperType.isNotNull: return string.Format("{0} IS NOT NULL", column);
                case OperType.Contains: LikeValue(param, "%{0}%"); return string.Format("{0} LIKE {1}", column, name);
                case OperType.NotContains: LikeValue(param, "%{0}%"); return string.Format("{0} NOT LIKE {1}", column, name);
                case OperType.StartContains: LikeValue(param, "{0}%"); return string.Format("{0} LIKE {1}", column, name);
                case OperType.EndContains: LikeValue(param, "%{0}"); return string.Format("{0} LIKE {1}", column, name);
                case OperType.NotStartContains: LikeValue(param, "{0}%"); return string.Format("{0} NOT LIKE {1}", column, name);
                case OperType.NotEndContains: LikeValue(param, "%{0}"); return string.Format("{0} NOT LIKE {1}", column, name);
                default: throw new ArgumentException("未知的查询类型！");
            }
        }

        /// <summary>
        /// % 放进参数值, SQL 文本不拼接字符串; 参数长度随之放宽, 免得 % 被截掉.
        /// </summary>
        private static void LikeValue(SqlParameter param, string format)
        {
            // e.g. Value "ab" with "%{0}%" gives "%ab%", and a Size of 2 grows to 4; a Size of 0
            // means no size was set and is left alone.
            string value = string.Format(format, param.Value);
            if (param.Size > 0 && param.Size < value.Length) param.Size = value.Length;
            param.Value = value;
        }
    }
}
