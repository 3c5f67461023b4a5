/*
 * Small page helpers: an alert shown through MessageBox, and filling a list control from a query
 * result.
 */
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GZ_Common
{
    public class StaticOper
    {
        /// <summary>
        /// 弹出提示.
        /// </summary>
        public static void MessagePop(Page page, string msg)
        {
            MessageBox.Show(page, msg);
        }

        /// <summary>
        /// 填充下拉列表: 值取第一列, 文本取第二列; addBlank 时先加一个空项.
        /// </summary>
        public static void FillDwList(DataTable table, ListControl list, bool addBlank)
        {
            list.Items.Clear();
            if (addBlank) list.Items.Add(new ListItem(string.Empty, string.Empty));
            foreach (DataRow row in table.Rows)
            {
                // Rows are added in table order after the optional blank item; a table with fewer
                // than two columns fails on row[1].
                list.Items.Add(new ListItem(row[1].ToString(), row[0].ToString()));
            }
        }
    }
}
