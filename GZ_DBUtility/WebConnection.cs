using System.Configuration;

namespace GZ_DBUtility
{
    /// <summary>
    /// 数据库连接字符串: Web.config 的 connectionStrings 中名为 ConnectionString 的一项.
    /// </summary>
    public class WebConnection
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString; }
        }
    }
}
