/*
 * Renders a column for a SELECT list, with an alias when one was given; e.g. ("d_name", "n") gives
 * "d_name as n", and ("d_name") gives "d_name".
 */
namespace GZ_DBUtility
{
    public class MyColumn
    {
        private string name = string.Empty;
        private string asName = string.Empty;

        public MyColumn(string name)
        {
            this.name = name;
        }

        public MyColumn(string name, string asName)
        {
            this.name = name;
            this.asName = asName;
        }

        public string ToColumn()
        {
            if (this.asName != string.Empty)
            {
                return string.Format("{0} as {1}", name, asName);
            }
            return name;
        }
    }
}
