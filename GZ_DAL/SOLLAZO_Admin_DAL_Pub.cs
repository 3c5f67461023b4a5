/*
 * Checks admin credentials by selecting the matching SOLLAZO_Admin row, using the same column
 * layout as GetWhereData.
 */
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using GZ_DBUtility;
using GZ_Model;
using GZ_Common;
namespace GZ_DAL
{
	public partial class SOLLAZO_Admin_DAL
	{
        /// <summary>
        /// 登录
        /// </summary>
        public DataRow Login(string username, string password)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format(" Select {0},{1}", a_id, string.Join(",", columns)));
            strSql.Append(string.Format(",{0}", a_index));
            strSql.Append(string.Format(" From {0} ", TableName));
            strSql.Append(" WHERE a_user=@a_user and a_pass=@a_pass   ");
            // The password is encrypted with EncryptString.passKey before the comparison, so
            // a_pass must hold that encrypted form. Add stores a_pass as given.
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), GetParam(a_user, username), GetParam(a_pass, EncryptString.Encrypt(password, EncryptString.passKey)));
        }
	}
}
