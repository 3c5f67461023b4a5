/*
 * Builds a FROM clause from a main table and the INNER JOINs added by chained FastInnerJoin calls,
 * and returns it either whole or as the joins alone.
 */
using System.Text;

namespace GZ_DBUtility
{
    public class MyFrom
    {
        private string table = string.Empty;
        private StringBuilder joins = new StringBuilder();

        public MyFrom(string table)
        {
            this.table = table;
        }

        public MyFrom FastInnerJoin(string leftTable, string rightTable, string leftColumn, string rightColumn)
        {
            // e.g. ("a", "b", "x", "y") appends " INNER JOIN b ON a.x = b.y ".
            joins.Append(string.Format(" INNER JOIN {1} ON {0}.{2} = {1}.{3} ", leftTable, rightTable, leftColumn, rightColumn));
            return this;
        }

        /// <summary>
        /// 主表及其连接
        /// </summary>
        public string ToFastFrom()
        {
            return table + joins.ToString();
        }

        /// <summary>
        /// 只有连接部分, 分页查询自己连接主表
        /// </summary>
        public string ToFastShowFrom()
        {
            return joins.ToString();
        }
    }
}
