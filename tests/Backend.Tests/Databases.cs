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

        /// <summary>
        /// Makes the plant-MES database anew and logs the station's user in, as the caller does.
        /// </summary>
        public static void NewMes()
        {
            LoginUser.UserId = "1001";
            LoginUser.UserName = "zhang";
            LoginUser.UserCode = "U1001";
            LoginUser.TeamCode = "甲班";
            LoginUser.ShiftCode = "A";
            LoginUser.WorkDate = "2026-05-06";
            LoginUser.Version = "1.2.0";
            LoginUser.CurrDeviceIP = "127.0.0.1";
            LoginUser.Start_Time = "08:00";
            LoginUser.End_Time = "17:00";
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
