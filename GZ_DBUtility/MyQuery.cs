/*
 * Collects the pieces of a SELECT (columns, a source, filter conditions with their SqlParameters,
 * sort columns and an optional row limit) through chainable Add methods, then renders them. ToSql
 * and ToParameter build one complete statement and its parameter list, while the ToFast methods
 * emit separate fragments that the paging routine splices into its own template. Conditions
 * flagged as OR are grouped by their group number, and only ToFastWhere honours that grouping. The
 * source is set once in the constructor and the lists start empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;

namespace GZ_DBUtility
{
    public class MyQuery
    {
        private List<MyColumn> columnList = null;

        public List<MyColumn> ColumnList
        {
            get { return columnList; }
        }


       

        private List<MyOrder> orderList = null;

        public List<MyOrder> OrderList
        {
            get { return orderList; }
        }

        private List<MyParameter> parameterList = null;

        MyFrom from = null;

        /// <summary>
        /// -1 means no TOP clause; any other value, including 0, is emitted as TOP n by ToSql.
        /// </summary>
        private int top = -1;

        public void setTop(int top) {
            this.top = top;
        }

        public MyQuery(MyFrom from)
        {
            columnList = new List<MyColumn>();
            orderList = new List<MyOrder>();
            parameterList = new List<MyParameter>();
            this.from = from;
        }


        public MyQuery AddColumn(string name)
        {
            MyColumn column = new MyColumn(name);
            columnList.Add(column);
            return this;
        }

        public MyQuery AddColumn(string name, string asName)
        {
            MyColumn column = new MyColumn(name, asName);
            columnList.Add(column);
            return this;
        }


        public MyQuery AddParam(SqlParameter param)
        {
            return AddParam(param, OperType.Equals);
        }

        public MyQuery AddParam(SqlParameter param, OperType operType)
        {
            param.ParameterName = string.Format("{0}{1}", param.ParameterName, parameterList.Count);
            MyParameter parameter = new MyParameter(param, operType, false);
            parameterList.Add(parameter);
            return this;
        }

        public MyQuery AddParam(SqlParameter param, OperType operType, bool isOr, int group)
        {
            param.ParameterName = string.Format("{0}{1}", param.ParameterName, parameterList.Count);
            MyParameter parameter = new MyParameter(param, operType, isOr, group);
            parameterList.Add(parameter);
            return this;
        }

        public MyQuery AddParam(SqlParameter param, OperType operType, bool isOr)
        {
            param.ParameterName = string.Format("{0}{1}", param.ParameterName, parameterList.Count);
            MyParameter parameter = new MyParameter(param, operType, isOr);
            parameterList.Add(parameter);
            return this;
        }

        /// <summary>
        /// Condition-text overloads store the text as given and leave parameter names untouched.
        /// </summary>
        public MyQuery AddParam(string where, bool isOr)
        {
            MyParameter parameter = new MyParameter(where, isOr);
            parameterList.Add(parameter);
            return this;
        }

        public MyQuery AddParam(string where, bool isOr, int group)
        {
            MyParameter parameter = new MyParameter(where, isOr, group);
            parameterList.Add(parameter);
            return this;
        }

        public MyQuery AddParam(string where, SqlParameter param)
        {
            MyParameter parameter = new MyParameter(where, param);
            parameterList.Add(parameter);
            return this;
        }

        public MyQuery AddParam(string where, SqlParameter param, bool isOr)
        {
            MyParameter parameter = new MyParameter(where, param, isOr);
            parameterList.Add(parameter);
            return this;
        }




        public MyQuery AddOrder(string order)
        {
            MyOrder orders = new MyOrder(order);
            OrderList.Add(orders);
            return this;
        }

        public MyQuery AddOrder(string order,bool isDesc)
        {
            MyOrder orders = new MyOrder(order,isDesc);
            OrderList.Add(orders);
            return this;
        }

        /// <summary>
        /// Builds SELECT [TOP n], the columns or * when none were added, FROM the source, then
        /// WHERE with every condition joined by AND regardless of OR flags or groups, then the
        /// comma-separated sort terms; each section is left out when its list is empty.
        /// </summary>
        public string ToSql()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            if (top != -1) {
                sb.Append(string.Format(" TOP {0} ", top));
            }
            if (columnList.Count == 0)
            {
                sb.Append("*");
            }
            for (int i = 0; i < columnList.Count; i++)
            {
                MyColumn myColumn = columnList[i];
                sb.Append(myColumn.ToColumn());
                if (i != columnList.Count - 1) sb.Append(",");
            }


            sb.Append(" FROM ");
            sb.Append(from.ToFastFrom());

            for (int i = 0; i < parameterList.Count; i++)
            {
                if (i == 0) sb.Append(" WHERE ");
                MyParameter param = parameterList[i];
                sb.Append(param.getWhere);
                if (i != parameterList.Count - 1) sb.Append(" AND ");
            }

            for (int i = 0; i < orderList.Count; i++)
            {
                if (i == 0) sb.Append(" Order by ");
                MyOrder order = orderList[i];
                sb.Append(order.ToFastOrder());
                if (i != orderList.Count - 1) sb.Append(',');
            }


            return sb.ToString();
            }

        /// <summary>
        /// Returns the parameters in the order they were added, skipping null entries, to go with
        /// the text from ToSql or ToFastWhere.
        /// </summary>
        public List<SqlParameter> ToParameter()
        {
            List<SqlParameter> arr = new List<SqlParameter>();
            foreach (MyParameter parameter in parameterList)
            {
                if (parameter != null)
                {
                    arr.Add(parameter.getParameter);
                }
            }
            return arr;
        }

        /// <summary>
        /// Unlike ToSql, an empty column list yields an empty string rather than *.
        /// </summary>
        public string ToFastColumn()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.columnList.Count; i++)
            {
                MyColumn myColumn = columnList[i];
                sb.Append(myColumn.ToColumn());
                if (i != columnList.Count - 1) sb.Append(",");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Produces aliased sort columns such as "Age as or_Age,Name as or_Name", which the paging
        /// query selects so its reversed ORDER BY can refer to the or_ names.
        /// </summary>
        public string ToFastOrderColumn()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.orderList.Count; i++)
            {
                MyOrder order = orderList[i];
                sb.Append(order.ToFastOrderColumn());
                if (i != orderList.Count - 1) sb.Append( ',');
            }
            return sb.ToString();
        }

        public string ToFastFrom()
        {
            return from.ToFastFrom();
        }



        public string ToFastShowFrom()
        {
            return from.ToFastShowFrom();
        }



        /// <summary>
        /// Builds the WHERE body without the keyword. OR conditions are gathered per group and
        /// joined with OR; the rest are joined with AND; each group is parenthesized and groups are
        /// joined with AND, placed before the AND conditions. Example: A plain, B and C in group 1
        /// gives "((B OR C)) AND A"; the outer parentheses are added only when there is exactly one
        /// group. No conditions gives an empty string.
        /// </summary>
        public string ToFastWhere()
        {
            // Hashtable enumeration order is not defined, so with several groups their order in
            // the output need not match the order they were added.
            System.Collections.Hashtable orsDics = new System.Collections.Hashtable();

            foreach (MyParameter param in parameterList)
            {
                if (param.getIsOr && !orsDics.Contains(param.Group))
                {
                    orsDics.Add(param.Group, new StringBuilder());
                }
            }

            StringBuilder sb = new StringBuilder();
            foreach (System.Collections.DictionaryEntry de in orsDics)
            {
                int group = Convert.ToInt32(de.Key);
                // Each group rescans the whole list, so conditions keep their added order within a
                // group.
                foreach (MyParameter param in parameterList)
                {
                    if (param.getIsOr && param.Group == group)
                    {
                        StringBuilder v = (StringBuilder)de.Value;
                        if (v.Length != 0) v.Append(" OR ");
                        v.Append(param.getWhere);
                    }
                }
            }

            int i = 0;

            foreach (MyParameter param in parameterList)
            {
                if (!param.getIsOr)
                {
                    if (i > 0) sb.Append(" AND ");

                    sb.Append(param.getWhere);
                    i++;
                }
            }


            string result = string.Empty;
            // Only OR groups exist: each is parenthesized and they are joined with AND, e.g. "(B
            // OR C) AND (D)".
            if (sb.Length == 0)
            {
                StringBuilder ors = new StringBuilder();
                i = 0;
                foreach (System.Collections.DictionaryEntry de in orsDics)
                {

                    if (i > 0) ors.Append(" AND ");
                    ors.Append(string.Format("({0})", de.Value));
                    i++;
                }
                result = ors.ToString();
            }
            else {
                if (orsDics.Count == 0)
                {
                    result = sb.ToString();
                }
                else {
                    StringBuilder ors = new StringBuilder();
                    i = 0;
                    foreach (System.Collections.DictionaryEntry de in orsDics)
                    {

                        if (i > 0) ors.Append(" AND ");
                        ors.Append(string.Format("({0})", de.Value));
                        i++;
                    }

                    result = string.Format("{0}{1}{2} AND {3}",
                        i == 1 ? "(" : string.Empty,
                        ors.ToString(),
                        i == 1 ? ")" : string.Empty,
                        sb.ToString());
                }
            }

            return result;
        }

        /// <summary>
        /// Comma-joins the plain sort terms used by both the innermost and the final ORDER BY of
        /// the paging query.
        /// </summary>
        public string ToFastOrder()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.orderList.Count; i++)
            {
                MyOrder order = orderList[i];
                sb.Append(order.ToFastOrder());
                if (i != orderList.Count - 1) sb.Append(',');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same terms as ToFastOrder with each direction flipped and put on the or_ alias, used by
        /// the paging query to take rows from the end of its first window.
        /// </summary>
        public string ToFastPageOrder()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.orderList.Count; i++)
            {
                MyOrder order = orderList[i];
                sb.Append(order.ToFastPageOrder());
                if (i != orderList.Count - 1) sb.Append(',');
            }
            return sb.ToString();
        }
    }
}
