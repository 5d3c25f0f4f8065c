/*
 * Exercises offline scan records through both services: adding, listing in a joined view, updating
 * and deleting them. It also covers the related detail, history and product-mapping tables. The
 * constructor empties those five tables before each test. Static and instance add methods write to
 * the same list table, and each is expected to return a larger id than the ones before it.
 */
using System;
using System.Data;
using System.Linq;
using CentralControl.BaseData;
using CentralControl.DBDAO;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class OffLineMaterialTests
    {
        public OffLineMaterialTests()
        {
            Databases.ClearMySql("basedata_offlinemateriallist", "basedata_offlinemateriallist_detail", "basedata_offlinemateriallist_his",
                "basedata_offproductinfo", "basedata_carrealinfo");
        }

        /// <summary>
        /// Builds a scan that is fixed to material M1, car 101, count 1 and one creator. Only the
        /// bar number and line vary, and MaterialDes becomes "Tray-" plus the bar, which the view
        /// reports back as TrayCode.
        /// </summary>
        private static OffLineMaterialList Scan(string barNo, int lineNo)
        {
            return new OffLineMaterialList { MaterialNo = "M1", MaterialDes = "Tray-" + barNo, ProductBarNo = barNo, LineNo = lineNo, CarCode = "101", Number = 1, CreateTime = DateTime.Now, CreateBy = "li" };
        }

        [Fact]
        public void OffLineScansAreAddedUpdatedListedAndDeleted()
        {
            // Car 101 holds 4, and the view joins that in as HadNumber for every scan on the car.
            DBService.AddCarRealRecord(new CarRealInfo { CarNo = "101", HadNumber = 4 });
            int id = DBService.AddOffLineMaterialList(Scan("PB1", 2));
            int second = FinishProdDBService.AddOffLineMaterialList(Scan("PB2", 3));
            Assert.True(second > id);
            Assert.True(new DBService().Addofflinemateriallist(Scan("PB3", 4)) > second);
            Assert.True(new FinishProdDBService().Addofflinemateriallist(Scan("PB4", 5)) > second);

            // An empty condition lists all four scans, whichever service or overload added them.
            DataTable view = DBService.GetOffLocatorMaterialView("");
            Assert.Equal(new[] { "PB1", "PB2", "PB3", "PB4" }, view.Rows.Cast<DataRow>().Select(r => r["ProductBarNo"].ToString()).OrderBy(b => b));
            DataRow first = view.Rows.Cast<DataRow>().Single(r => r["ProductBarNo"].ToString() == "PB1");
            Assert.Equal("Tray-PB1", first["TrayCode"]);
            Assert.Equal(4, Convert.ToInt32(first["HadNumber"]));
            Assert.Equal(new[] { 2, 3, 4, 5 }, FinishProdDBService.GetOffLocatorMaterialView("").Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["lineno"])).OrderBy(n => n));

            // The condition is appended to the query as-is, so it starts with " and ".
            OffLineMaterialList scan = DBService.getOffLineMaterialLists(" and ProductBarNo = 'PB1'").Single();
            Assert.Equal(id, scan.Id);
            Assert.Equal("101", scan.CarCode);
            Assert.Equal(0, scan.IsDeleted);
            // The same object goes to both updates, so the second one still carries LeftNoData 7
            // alongside the new RightNoData 8.
            scan.IsOver = 1;
            scan.LeftNoData = 7;
            Assert.True(DBService.UpdateOffLineMaterialList(scan));
            scan.RightNoData = 8;
            Assert.True(FinishProdDBService.UpdateOffLineMaterialList(scan));
            OffLineMaterialList over = FinishProdDBService.getOffLineMaterialLists(" and IsOver = 1").Single();
            Assert.Equal(7, over.LeftNoData);
            Assert.Equal(8, over.RightNoData);

            // A delete succeeds once. Repeating it for the same id reports false, and two of the
            // four scans remain listed.
            Assert.True(DBService.DeleteOffLineMaterial(id));
            Assert.True(FinishProdDBService.DeleteOffLineMaterial(second));
            Assert.False(DBService.DeleteOffLineMaterial(id));
            Assert.Equal(2, DBService.getOffLineMaterialLists("").Count);
        }

        [Fact]
        public void ScanDetailsHistoryAndProductMappingsAreKept()
        {
            // With no history rows, GetLastTime falls back to ten minutes before now, checked
            // within five seconds.
            Assert.Equal(DateTime.Now.AddMinutes(-10), DBService.GetLastTime(), TimeSpan.FromSeconds(5));

            Assert.True(DBService.AddOffLineMaterialDetailList(Scan("PB1", 1)) > 0);
            Assert.True(FinishProdDBService.AddOffLineMaterialDetailList(Scan("PB2", 1)) > 0);
            // Both services wrote to the same detail table, so the first clear reports 2 rows and
            // the second reports 0.
            Assert.Equal(2, DBService.ClearScanOffMaterialDetailList());
            Assert.Equal(0, FinishProdDBService.ClearScanOffMaterialDetailList());

            // Two history rows dated 2026-05-01 and 2026-05-02. GetLastTime then returns the later
            // CreateTime.
            OffLineMaterialList old = Scan("PB1", 1);
            old.CreateTime = new DateTime(2026, 5, 1, 8, 0, 0);
            Assert.True(DBService.AddOffLineMaterialHistoryList(old) > 0);
            old.CreateTime = new DateTime(2026, 5, 2, 8, 0, 0);
            Assert.True(FinishProdDBService.AddOffLineMaterialHistoryList(old) > 0);
            Assert.Equal(new DateTime(2026, 5, 2, 8, 0, 0), DBService.GetLastTime());
            Assert.Equal(new DateTime(2026, 5, 2, 8, 0, 0), FinishProdDBService.GetLastTime());
            // The first argument is the later bound.
            Assert.Single(DBService.GetOffLineMaterialByMESView("2026-05-01 12:00:00", "2026-04-30 00:00:00").Rows);
            // The range from 04-30 to 05-03 covers both history rows. A range wholly in April
            // finds none and returns null.
            Assert.Equal(2, FinishProdDBService.GetOffLineMaterialByMESView("2026-05-03 00:00:00", "2026-04-30 00:00:00").Rows.Count);
            Assert.Null(DBService.GetOffLineMaterialByMESView("2026-04-30 00:00:00", "2026-04-01 00:00:00"));

            Assert.True(new DBService().AddOffProductInfo(new OffProductInfo { ProductBarno = "PB1", MaterialNo = "M1", LineNo = 2, CreateTime = old.CreateTime, CreateBy = "li" }) > 0);
            Assert.True(new FinishProdDBService().AddOffProductInfo(new OffProductInfo { ProductBarno = "PB2", MaterialNo = "M1", LineNo = 3 }) > 0);
            Assert.Equal(5L, Convert.ToInt64(CommonFunc.DbHelperSQLServer.ExecuteScalar("select sum(LineNo) from basedata_offproductinfo")));
            Assert.Equal("li", CommonFunc.DbHelperSQLServer.ExecuteScalar("select CreateBy from basedata_offproductinfo where CreateTime = '2026-05-02 08:00:00'"));
        }
    }
}
