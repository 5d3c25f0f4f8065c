/*
 * Checks up-line scans, order plans and product info through the static methods of both services.
 * Before each test the constructor empties the tables. The plan test links order info, materials,
 * the weekly plan, car records and scans by material number and by the week number the database
 * reports for now.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CentralControl.BaseData;
using CentralControl.DBDAO;
using CommonFunc;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class UpLineAndPlanTests
    {
        public UpLineAndPlanTests()
        {
            Databases.ClearMySql("basedata_uplinescancarlist", "basedata_orderplan", "base_orderinfo", "base_materialinfo",
                "basedata_carrealinfo", "basedata_linecatcharea", "basedata_productinfo");
        }

        [Fact]
        public void UpLineScansAreAddedListedAndDeleted()
        {
            // Ids from both services come from the same table, and the second is expected to be
            // larger.
            int id = DBService.AddUpLineScancar(new UpLineScanCarList { MaterialNo = "M1", CarNo = "101", MaterialBarCode = "B1", ProductMaterialNo = "P1", LineNo = "L1", Number = 2 });
            int second = FinishProdDBService.AddUpLineScancar(new UpLineScanCarList { MaterialNo = "M2", CarNo = "102", LineNo = "L2", Number = 1 });
            Assert.True(second > id);

            // Both services list the same rows with the same field values.
            foreach (List<UpLineScanCarList> scans in new[] { DBService.getUpLineScanCarLists(""), FinishProdDBService.getUpLineScanCarLists("") })
            {
                UpLineScanCarList scan = scans.Single(s => s.Id == id);
                Assert.Equal("101", scan.CarNo);
                Assert.Equal("L1", scan.LineNo);
                Assert.Equal(2, scan.Number);
                Assert.Equal("102", scans.Single(s => s.Id == second).CarNo);
            }

            Assert.True(DBService.DeleteUpLineMaterial(id));
            Assert.True(FinishProdDBService.DeleteUpLineMaterial(second));
            // Deleting an id a second time reports false, and the emptied list comes back empty
            // rather than null.
            Assert.False(DBService.DeleteUpLineMaterial(id));
            Assert.Empty(DBService.getUpLineScanCarLists(""));
        }

        [Fact]
        public void OrderPlansAreFilteredCountedAndComparedWithTheWeeksScans()
        {
            Databases.MySql("insert into base_materialinfo(Id, material_no, material_name) values ('6f1c7c5e-0000-4000-8000-000000000001', 'M1', 'Panel'), ('6f1c7c5e-0000-4000-8000-000000000002', 'M2', 'Frame')");
            // O1 has a start time with up and down amounts 3 and 1. O2 leaves those null and is
            // still expected in the plan list.
            Databases.MySql(@"insert into base_orderinfo(order_no, material_no, product_amount, product_sortno, plan_state, plan_starttime, up_amount, down_amount) values
                ('O1', 'M1', 20, 1, 1, '2026-05-01 08:00:00', 3, 1), ('O2', 'M2', 5, 2, 0, null, null, null)");
            // The week comes from the database's own clock, so plan 1 falls in the current week
            // and plan 2 in the next.
            int week = Convert.ToInt32(DbHelperSQLServer.ExecuteScalar("select week(now())"));
            Databases.MySql("insert into basedata_orderplan(id, ProductCode, ProductDesc, amount, planweek) values (1, 'M1', 'Panel', 20, " + week + "), (2, 'M2', 'Frame', 5, " + (week + 1) + ")");

            foreach (bool finishProd in new[] { false, true })
            {
                // The condition refers to the order table by the alias a, and productDesc comes
                // from the joined material name.
                Orderplan plan = (finishProd ? FinishProdDBService.getOrderPlanList("a.order_no = 'O1'") : DBService.getOrderPlanList("a.order_no = 'O1'")).Single();
                Assert.Equal("Panel", plan.productDesc);
                Assert.Equal(20, plan.amount);
                Assert.Equal(new DateTime(2026, 5, 1, 8, 0, 0), plan.planStartTime);
                Assert.Equal(3, plan.upAmount);
                Assert.Equal(2, (finishProd ? FinishProdDBService.getOrderPlanList("") : DBService.getOrderPlanList("")).Count);

                // selectitem carries the plan's description, Frame for M2.
                DataTable items = finishProd ? FinishProdDBService.getOrderPlanDt("ProductCode = 'M2'") : DBService.getOrderPlanDt("ProductCode = 'M2'");
                Assert.Equal("Frame", items.Rows.Cast<DataRow>().Single()["selectitem"]);
            }

            // Two calls with 0 and one with 1 leave the row at UpAmount 2 and downAount 1, so 0
            // counts toward UpAmount and 1 toward downAount.
            Assert.Equal(1, DBService.UpdatePlanOrderAmount(1, 0));
            Assert.Equal(1, FinishProdDBService.UpdatePlanOrderAmount(1, 0));
            Assert.Equal(1, DBService.UpdatePlanOrderAmount(1, 1));
            Assert.Equal("2,1", Convert.ToString(DbHelperSQLServer.ExecuteScalar("select concat(UpAmount, ',', downAount) from basedata_orderplan where id = 1")));

            // Area Id 1 matches LocatorId 1 of both cars added next.
            Databases.MySql("insert into basedata_linecatcharea(Id, AreaNo, MaxNumber) values (1, 'A1', 10)");
            DBService.AddCarRealRecord(new CarRealInfo { CarNo = "101", MaterialNo = "M1", MaterialBarNo = "B1", LocatorId = 1 });
            DBService.AddCarRealRecord(new CarRealInfo { CarNo = "102", MaterialNo = "M1", MaterialBarNo = "B1", LocatorId = 1 });
            DBService.AddUpLineScancar(new UpLineScanCarList { MaterialNo = "M1", CarNo = "103", Number = 3 });
            // Only M1 is planned for this week. HadNumber 2 counts cars 101 and 102 in area A1. A
            // total of 17 matches amount 20 less the scanned Number 3.
            foreach (DataTable view in new[] { DBService.GetUpLIneMaterialView(week), FinishProdDBService.GetUpLIneMaterialView(week) })
            {
                DataRow row = view.Rows.Cast<DataRow>().Single();
                Assert.Equal("M1", row["MaterialNo"]);
                Assert.Equal(2m, Convert.ToDecimal(row["HadNumber"]));
                Assert.Equal("A1", row["AreaNo"]);
                Assert.Equal(20m, Convert.ToDecimal(row["amount"]));
                Assert.Equal(17m, Convert.ToDecimal(row["total"]));
            }
        }

        [Fact]
        public void ProductInfoIsRecorded()
        {
            // Ids grow across both services, and the returned id finds the row again.
            int id = DBService.AddProductInfo(new Productinfo { ProductBarno = "PB1", MaterialNo = "M1", CreateTime = DateTime.Now, CreateBy = "li" });
            Assert.True(FinishProdDBService.AddProductInfo(new Productinfo { ProductBarno = "PB2", MaterialNo = "M1", CreateTime = DateTime.Now }) > id);
            Assert.Equal("PB1", DbHelperSQLServer.ExecuteScalar("select ProductBarno from basedata_productinfo where Id = " + id));
        }
    }
}
