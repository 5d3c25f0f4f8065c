/*
 * Tests the live car-position table and its history through DBService and FinishProdDBService,
 * which are called interchangeably on the same rows. The constructor clears six tables and seeds
 * two line areas and one node for the join-based reads to resolve against. The first test follows
 * one car through insert, update, out-of-locator listing, enrichment with areas, materials and
 * products, and history copies. The second checks the per-material locator grouping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CentralControl.BaseData;
using CentralControl.DBDAO;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class CarTrackingTests
    {
        public CarTrackingTests()
        {
            Databases.ClearMySql("basedata_carrealinfo", "basedata_carhistoryinfo", "basedata_linecatcharea", "basedata_nodesetting",
                "basedata_offlinemateriallist", "basedata_offlinemateriallist_detail");
            // The cars below refer to area ids 1 and 2, and the list reads are expected to resolve
            // those ids to A1 and A2.
            Databases.MySql("insert into basedata_linecatcharea(Id, AreaNo, AreaType, MaxNumber) values (1, 'A1', 1, 10), (2, 'A2', 2, 4)");
            Databases.MySql("insert into basedata_nodesetting(Id, NodeNo, NodeDesc, NodeType, LineAreaId, LocalThriftport) values (1, 'N1', 'Start', 1, 1, 9001)");
        }

        [Fact]
        public void CarsAreRecordedMovedAndListed()
        {
            Assert.False(DBService.ExistsCarRealInfo("101"));
            int id = DBService.AddCarRealRecord(new CarRealInfo { CarNo = "101", MaterialNo = "M1", MaterialBarNo = "B1", CurrNodeId = 1, LocatorId = 1, LocatorNodeId = 2, Number = 3, HadNumber = 2 });
            Assert.True(id > 0);
            Assert.True(FinishProdDBService.ExistsCarRealInfo("101"));
            // Both services insert into the same table, so the second car's id is larger than the
            // first.
            Assert.True(FinishProdDBService.AddCarRealRecord(new CarRealInfo { CarNo = "102", MaterialNo = "M2", CurrNodeId = 1 }) > id);

            CarRealInfo car = DBService.GetCarModel("101");
            Assert.Equal(id, car.Id);
            Assert.Equal("B1", car.MaterialBarNo);
            Assert.Equal(1, car.LocatorId);
            // An unknown car number yields null rather than an empty object.
            Assert.Null(FinishProdDBService.GetCarModel("999"));

            car.IsOutLocator = 1;
            car.HadNumber = 5;
            car.OptDt = new DateTime(2026, 3, 4, 5, 6, 7);
            // Setting IsOutLocator to 1 puts the car into getOutCarInfo, and setting it back to 0
            // further down empties that list again.
            DBService.ModifyRealCarinfoRecord(car);
            CarRealInfo outCar = DBService.getOutCarInfo().Single();
            Assert.Equal("101", outCar.CarNo);
            Assert.Equal("A1", outCar.LineAreaNo);
            CarRealInfo current = FinishProdDBService.getCurrCarInfo("101").Single();
            Assert.Equal("N1", current.CurrNodeNo);
            // TimeStr carries OptDt formatted as year-month-day hour:minute:second.
            Assert.Equal("2026-03-04 05:06:07", current.TimeStr);
            car.IsOutLocator = 0;
            FinishProdDBService.ModifyRealCarinfoRecord(car);
            Assert.Empty(FinishProdDBService.getOutCarInfo());

            List<LineCatchArea> areas = DBService.GetLineCatchAreaList("");
            List<CarProduct> products = new List<CarProduct> { new CarProduct { carNo = "101", productNo = "P1" } };
            List<CarMaterial> materials = new List<CarMaterial> { new CarMaterial { carNo = "102", materialNo = "M2" } };
            // Both services get the same areas, materials and products and must attach them the
            // same way. Products and materials are matched to cars by car number, so P1 lands on
            // 101 and M2 on 102.
            foreach (bool finishProd in new[] { false, true })
            {
                List<CarRealInfo> cars = finishProd ? FinishProdDBService.getCarInfoList("", areas, materials, products) : DBService.getCarInfoList("", areas, materials, products);
                CarRealInfo first = cars.Single(c => c.CarNo == "101");
                Assert.Equal(5, first.HadNumber);
                Assert.Equal("A1", first.LocatorArea.AreaNo);
                Assert.Equal("A2", first.ProLocatorArea.AreaNo);
                Assert.Equal("N1", first.CurrNodeSetting.NodeNo);
                Assert.Equal(9001, first.CurrNodeSetting.LocalThriftport);
                Assert.Equal("P1", first.LoadingProduct.Single().productNo);
                Assert.Equal("M2", cars.Single(c => c.CarNo == "102").LoadingMaterial.Single().materialNo);
            }

            // UpdateCarOverState takes the car number as an int and returns the affected row
            // count; car 101 then reads back IsOver = 1.
            Assert.Equal(1, DBService.UpdateCarOverState(101, 1));
            Assert.Equal(1, FinishProdDBService.GetCarModel("101").IsOver);
            Assert.Equal(1, FinishProdDBService.UpdateCarOverState(102, 1));
            Assert.True(DBService.AddCarHistoryRecord(car) > 0);
            Assert.True(FinishProdDBService.AddCarHistoryRecord(car) > 0);
            // Both history inserts used car 101, so its history holds two rows.
            Assert.Equal(2L, Convert.ToInt64(CommonFunc.DbHelperSQLServer.ExecuteScalar("select count(*) from basedata_carhistoryinfo where CarNo = '101'")));
        }

        [Fact]
        public void LocatorMaterialGroupCountsCarsLessOpenOffLineScans()
        {
            // Cars 101 and 102 share material M1 and give 4 + 3 = 7 on hand. Car 103 has LocatorId
            // 0 and is not expected in the grouping.
            DBService.AddCarRealRecord(new CarRealInfo { CarNo = "101", MaterialNo = "M1", MaterialBarNo = "B1", LocatorId = 1, HadNumber = 4 });
            DBService.AddCarRealRecord(new CarRealInfo { CarNo = "102", MaterialNo = "M1", MaterialBarNo = "B1", LocatorId = 2, HadNumber = 3 });
            DBService.AddCarRealRecord(new CarRealInfo { CarNo = "103", MaterialNo = "M2", MaterialBarNo = "B2", LocatorId = 0, HadNumber = 9 });
            // The grouping is expected to report 6 for M1, one less than the 7 on hand, together
            // with a total of 1. The offline rows added here account for that difference.
            DBService.AddOffLineMaterialList(new OffLineMaterialList { MaterialNo = "M1", Number = 1, CreateTime = DateTime.Now });
            DBService.AddOffLineMaterialList(new OffLineMaterialList { MaterialNo = "M1", Number = 2, CreateTime = DateTime.Now });
            DBService.AddOffLineMaterialDetailList(new OffLineMaterialList { MaterialNo = "M1", Number = 1, CreateTime = DateTime.Now });

            foreach (DataTable group in new[] { DBService.GetLocatorMaterialGroup(""), FinishProdDBService.GetLocatorMaterialGroup("") })
            {
                DataRow row = group.Rows.Cast<DataRow>().Single();
                Assert.Equal("M1", row["materialno"]);
                Assert.Equal(6m, Convert.ToDecimal(row["number"]));
                Assert.Equal(1L, Convert.ToInt64(row["total"]));
            }

            // GetClearMaterial returns 3, the number of car rows here, and blanks each car's
            // MaterialNo. Afterwards the grouping finds nothing and returns null instead of an
            // empty table.
            Assert.Equal(3, DBService.GetClearMaterial(""));
            Assert.Equal("", DBService.GetCarModel("101").MaterialNo);
            Assert.Null(FinishProdDBService.GetLocatorMaterialGroup(""));
        }
    }
}
