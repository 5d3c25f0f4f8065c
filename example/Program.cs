using System;
using System.Configuration;
using System.Data;
using System.IO;
using CentralControl.BaseData;
using CentralControl.DBDAO;
using CommonFunc;
using PELDEREL.Dats.DBServiceFinishProd;
using SqlServerStandIn;

namespace Example
{
    /// <summary>
    /// Plays the caller of the library: logs a user in, writes and reads car products in the
    /// central-control database and operation logs in the plant-MES database.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // The plant-MES database: the SQL Server stand-in on a new SQLite file.
            SqlServerStandInFactory.Register();
            // CreateDatabase deletes any file that the "netClient" connection string names and
            // runs sqlserver.sql from the output folder in a new one, so each run starts from
            // empty plant-MES tables.
            SqlServerStandInFactory.CreateDatabase(ConfigurationManager.ConnectionStrings["netClient"].ConnectionString,
                Path.Combine(AppContext.BaseDirectory, "sqlserver.sql"));

            LoginUser.UserId = "1001";
            LoginUser.UserName = "zhangsan";
            LoginUser.Version = "1.0.0";
            LoginUser.CurrDeviceIP = "127.0.0.1";

            const string carNo = "EX-CAR-01";
            DBService.DeleteCarProductByCarNo(carNo);
            // id is left at 0, and CreateTime is text in the yyyy-MM-dd HH:mm:ss form, because
            // CarProduct keeps its times as strings.
            DBService.AddCarProduct(new CarProduct { carNo = carNo, productNo = "P-100", productNm = "Panel A", CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), CreateBy = LoginUser.UserName });
            DBService.AddCarProduct(new CarProduct { carNo = carNo, productNo = "P-200", productNm = "Panel B", CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), CreateBy = LoginUser.UserName });
            Console.WriteLine("Car products of " + carNo + " (central control, MySQL):");
            foreach (CarProduct product in DBService.GetCarProductList("carNo = '" + carNo + "'"))
            {
                Console.WriteLine("  " + product.id + " " + product.productNo + " " + product.productNm + " created " + product.CreateTime + " by " + product.CreateBy);
            }

            FinishProdDBService finishProd = new FinishProdDBService();
            finishProd.InsertOperationLog("WO-001", "w2", "start", "order", "C6", "M-01", "Material 1");
            finishProd.InsertOperationLog("WO-002", "w3", "report", "order", "C6", "M-02", "Material 2");
            Console.WriteLine("Operation log of device C6 (plant MES, SQL Server stand-in):");
            foreach (DataRow row in finishProd.GetOperationRecord("C6").Rows)
            {
                // A DBNull cell prints as empty text, and a column name absent from the table
                // makes the row indexer throw.
                Console.WriteLine("  " + row["order_code"] + " " + row["operation_desc"] + " " + row["old_value"] + "->" + row["new_value"] + " by " + row["user_name"] + " at " + row["operation_time"]);
            }
        }
    }
}
