using System.Configuration;
using System.Data.Common;
using System.Data.SqlClient;

namespace CommonFunc.Tools
{
    public static class Utils
    {
        static Utils()
        {
            DbProviderFactories.RegisterFactory("System.Data.SqlClient", SqlClientFactory.Instance);
        }

        /// <summary>
        /// 车间MES数据库 (connection string "netClient").
        /// </summary>
        public static readonly DBHelper netClientDBHelper = new DBHelper("netClient");

        /// <summary>
        /// 云服务器用户库 (connection string "client").
        /// </summary>
        public static readonly DBHelper clientDBHelper = new DBHelper("client");

        /// <summary>
        /// The appSettings value of the caller's App.config, or null when the key is missing.
        /// </summary>
        public static string GetAppSetting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
