/*
 * Holds one sort column and direction and renders it as an aliased select column, a sort term, or
 * a reversed sort on that alias; an empty column name yields empty strings.
 */
namespace GZ_DBUtility
{
    public class MyOrder
    {
        private string order = string.Empty;
        private bool isDesc = false;

        public MyOrder(string column, bool isDesc)
        {
            this.order = column;
            this.isDesc = isDesc;
        }

        public MyOrder(string column)
        {
            this.order = column;
        }

        public string ToFastOrderColumn()
        {
            if (this.order != string.Empty)
            {
                return string.Format("{0} as or_{1}", order, order);
            }
            return string.Empty;
        }

        public string ToFastOrder()
        {
            if (this.order != string.Empty)
            {
                return string.Format("{0} {1}", order, isDesc ? "Desc" : "ASC");
            }
            return string.Empty;
        }

        /// <summary>
        /// Flips the direction and sorts on the or_ alias: column Age, ascending, gives "or_Age
        /// Desc " where ToFastOrder gives "Age ASC".
        /// </summary>
        public string ToFastPageOrder()
        {
            if (this.order != string.Empty)
            {
                return string.Format("or_{0} {1} ", order, isDesc ? "ASC" : "Desc");
            }
            return string.Empty;
        }
    }
}
