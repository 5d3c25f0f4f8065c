using System;
using System.Configuration;
using System.IO;
using CommonFunc;
using CommonFunc.Tools;
using SqlServerStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    /// <summary>
    /// Test data: empties the central-control tables a test names, and makes the plant-MES
    /// database anew on the SQL Server stand-in.
    /// </summary>
    internal static class Databases
    {
        public static void ClearMySql(params string[] tables)
        {
            foreach (string table in tables)
            {
                DbHelperSQLServer.ExecuteNonQuery("delete from " + table);
            }
        }

        public static void MySql(string sql)
        {
            DbHelperSQLServer.ExecuteNonQuery(sql);
        }

        public static void NewMes()
        {
            SqlServerStandInFactory.Register();
            SqlServerStandInFactory.CreateDatabase(ConfigurationManager.ConnectionStrings["netClient"].ConnectionString,
                Path.Combine(AppContext.BaseDirectory, "sqlserver.sql"));
        }

        public static void Mes(string sql)
        {
            Utils.netClientDBHelper.executeUpdate(sql);
        }
    }
}
