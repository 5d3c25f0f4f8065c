/*
 * Checks the order, stock and quantity reports of both services against the same seeded MySQL
 * data. Before each test the constructor empties the tables and seeds four split orders, two
 * split-line orders and one BOM link. O3 was created three days ago and O4 has IsOver = 1, which
 * is what separates several report variants. Each report test loops once per service with
 * identical assertions, so the two implementations must agree row for row.
 */
using System;
using System.Data;
using System.Linq;
using CentralControl.DBDAO;
using CommonFunc;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class ReportTests
    {
        private readonly DBService db = new DBService();
        private readonly FinishProdDBService finishProd = new FinishProdDBService();

        public ReportTests()
        {
            Databases.ClearMySql("base_production_order_split", "base_production_order_split_line", "base_materialinfobom", "base_flag",
                "base_cararea", "base_area", "base_waitdownline");
            Databases.MySql(@"insert into base_production_order_split(order_code, line_code, line_name, prod_code, prod_desc, est, Quantity, UpQuantity, DownQuantity, OutWareHouseQuantity, production_sequence, IsOver) values
                ('O1', 'D3', 'A线', 'FIN-1', 'Panel', now(), 100, 60, 20, 10, 2, 0),
                ('O2', 'TV', 'B线', 'FIN-2', 'Frame', now(), 50, 50, 0, 50, 1, 0),
                ('O3', 'D3', 'A线', 'FIN-1', 'Panel', now() - interval 3 day, 10, 10, 0, 0, 1, 0),
                ('O4', 'TQ', 'C线', 'FIN-1', 'Panel', now(), 10, 10, 0, 0, 1, 1)");
            Databases.MySql(@"insert into base_production_order_split_line(order_code, line_code, prod_code, est, Quantity, UpQuantity, OutWareHouseQuantity, order_status) values
                ('O1', 'W8', 'FIN-1', now(), 30, 20, 5, 4), ('O5', 'W8', 'FIN-1', now(), 30, 20, 5, 3)");
            Databases.MySql("insert into base_materialinfobom(materiel_finish_no, materiel_box_no) values ('FIN-1', 'BOX-1')");
        }

        /// <summary>
        /// Reads order_code from each row, and turns a null table into an empty array.
        /// </summary>
        private static string[] Orders(DataTable table)
        {
            return table == null ? new string[0] : table.Rows.Cast<DataRow>().Select(r => r["order_code"].ToString()).ToArray();
        }

        [Fact]
        public void OrderReportsSelectCurrentOpenAndStockedOrders()
        {
            foreach (bool fp in new[] { false, true })
            {
                DataTable units = fp ? finishProd.GetUnitList() : db.GetUnitList();
                // Only O1 and O2 are listed: O3 is three days old and O4 has IsOver = 1. O1
                // precedes O2 in the result.
                Assert.Equal(new[] { "O1", "O2" }, Orders(units));
                // The line_code column holds the line name A线 rather than D3, and the BOM join
                // supplies the box number.
                Assert.Equal("A线", units.Rows[0]["line_code"]);
                Assert.Equal("BOX-1", units.Rows[0]["materiel_box_no"]);
                Assert.Equal(new[] { "O1", "O2" }, Orders(fp ? finishProd.GetUnitList_new() : db.GetUnitList_new()));
                // Filtering by line name keeps O1. An empty or null name applies no filter and
                // both orders return.
                Assert.Equal(new[] { "O1" }, Orders(fp ? finishProd.GetUnitList_new_new("A线") : db.GetUnitList_new_new("A线")));
                Assert.Equal(2, (fp ? finishProd.GetUnitList_new_new("") : db.GetUnitList_new_new(null)).Rows.Count);
                Assert.Equal(new[] { "O2" }, Orders(fp ? finishProd.GetUnitList_line("TV") : db.GetUnitList_line("TV")));
                Assert.Equal(new[] { "O1", "O2" }, Orders(fp ? finishProd.GetOrderTJList() : db.GetOrderTJList()));
                Assert.Equal(new[] { "O1" }, Orders(fp ? finishProd.GetOrderTJList_new("D3") : db.GetOrderTJList_new("D3")));
                // No split order has line code W8, so the lookup returns null.
                Assert.Null(fp ? finishProd.GetOrderTJList_new("W8") : db.GetOrderTJList_new("W8"));

                DataTable stocked = fp ? finishProd.GetOrderZYList() : db.GetOrderZYList();
                // kzquantity is UpQuantity minus OutWareHouseQuantity. O1 gives 60 − 10 = 50,
                // while O2, with 50 − 50 = 0, is left out; the date and IsOver do not matter here.
                Assert.Equal(new[] { "O3", "O1", "O4" }, Orders(stocked));
                Assert.Equal(50L, Convert.ToInt64(stocked.Rows[1]["kzquantity"]));
                Assert.Equal(new[] { "O1" }, Orders(fp ? finishProd.GetOrderZYList("O1") : db.GetOrderZYList("O1")));
                // O2 has nothing left in stock, so the one-argument filter returns null for it.
                // The two-argument form with an empty second argument still returns O2.
                Assert.Null(fp ? finishProd.GetOrderZYList("O2") : db.GetOrderZYList("O2"));
                Assert.Equal(new[] { "O2" }, Orders(fp ? finishProd.GetOrderZYList("O2", "") : db.GetOrderZYList("O2", "")));
                // Only O1 comes back; O5 differs in order_status (3 against 4) and has no split
                // order.
                Assert.Equal(new[] { "O1" }, Orders(fp ? finishProd.GetOrderZFZYList() : db.GetOrderZFZYList()));
                Assert.Equal(new[] { "O1" }, Orders(fp ? finishProd.GetOrderZFZYList("O1") : db.GetOrderZFZYList("O1")));
                Assert.Null(fp ? finishProd.GetOrderZFZYList("O5") : db.GetOrderZFZYList("O5"));
            }

            // An order short of its quantity whose cars on line are fewer than 50.
            Assert.Equal(new[] { "O1" }, Orders(db.GetErrorMessage()));
            // A flag lookup returns the matching row, or null when the flag is absent.
            Databases.MySql("insert into base_flag(flag_no) values ('F1')");
            Assert.Equal("F1", db.GetFlag("F1").Rows[0]["flag_no"]);
            Assert.Null(db.GetFlag("F2"));
        }

        [Fact]
        public void StockIsCountedByWarehouseAndLine()
        {
            // Car areas 17 and 44 used below have no base_area row.
            Databases.MySql("insert into base_area(area_no, ware_house) values (1, 1), (2, 5), (3, 6), (4, 2)");
            Databases.MySql(@"insert into base_cararea(area_no, materiel_no, materiel_num, car_status) values
                (1, 'M1', 4, 1), (1, 'M1', 8, 2), (2, 'M1', 5, 1), (3, 'M1', 6, 1), (17, 'M1', 7, 1), (44, 'M1', 9, 1), (4, 'M2', 2, 1)");
            Databases.MySql("insert into base_waitdownline(materiel_no, materiel_num) values ('M1', 3)");

            foreach (bool fp in new[] { false, true })
            {
                DataTable totals = fp ? finishProd.GetWareHouseList_new_new() : db.GetWareHouseList_new_new();
                Func<string, string, decimal> total = (no, status) => Convert.ToDecimal(totals.Rows.Cast<DataRow>().Single(r => r["materielNo"].ToString() == no && r["carStatus"].ToString() == status)["materielNum"]);
                // In stock, M1 totals 4+8+5+6+7+9 = 39 across both car statuses and all areas. The
                // queue holds 3, and the grand total 44 adds M2's 2.
                Assert.Equal(39m, total("M1", "库中"));
                Assert.Equal(3m, total("M1", "队列"));
                Assert.Equal(44m, total("总计", "总计"));

                // Only the status-1 car in area 1 counts, giving 4; the status-2 car holding 8 is
                // excluded.
                Assert.Equal(4m, Convert.ToDecimal((fp ? finishProd.GetMaterielNoNumber("M1") : db.GetMaterielNoNumber("M1")).Rows[0][0]));
                Func<string, decimal> added = line => Convert.ToDecimal((fp ? finishProd.GetMaterielNoNumber_xb(line, "M1") : db.GetMaterielNoNumber_xb(line, "M1")).Rows[0]["materiel_num_add"]);
                // Each line name maps to one area's M1 count: C线 gives area 2's 5, B线 area 3's 6,
                // F线 area 17's 7 and A线 area 44's 9.
                Assert.Equal(5m, added("C线"));
                Assert.Equal(6m, added("B线"));
                Assert.Equal(7m, added("F线"));
                Assert.Equal(9m, added("A线"));
                Assert.Equal(4, (fp ? finishProd.GetMaterielNoNumber_dingdan() : db.GetMaterielNoNumber_dingdan()).Rows.Count);
            }
        }

        [Fact]
        public void OrderQuantitiesAreIncreased()
        {
            // Each setter returns the number of rows changed, so it returns 1 for O1 and 0 for the
            // unknown O9.
            Assert.Equal(1, DBService.SetUpdateOrderNum("O1", 5));
            Assert.Equal(1, FinishProdDBService.SetUpdateOrderNum("O1", 1));
            Assert.Equal(1, DBService.SetUpdateOrderLineNum_zhuanru("O1", 2));
            Assert.Equal(1, FinishProdDBService.SetUpdateOrderLineNum_zhuanru("O1", 2));
            Assert.Equal(1, DBService.SetUpdateOrderLineNum_zhuanruCK("O1", 3));
            Assert.Equal(1, FinishProdDBService.SetUpdateOrderLineNum_zhuanruCK("O1", 4));
            Assert.Equal(1, DBService.SetUpdateOrderLineNum("O1", 6));
            Assert.Equal(1, FinishProdDBService.SetUpdateOrderLineNum("O1", 1));
            Assert.Equal(0, DBService.SetUpdateOrderNum("O9", 1));

            // Split UpQuantity is 60 + 5 + 1 from SetUpdateOrderNum + 2 + 2 from the zhuanru pair
            // = 70. OutWareHouseQuantity is 10 + 3 + 4 = 17 from the zhuanruCK pair.
            Assert.Equal("70,17", DbHelperSQLServer.ExecuteScalar("select concat(UpQuantity, ',', OutWareHouseQuantity) from base_production_order_split where order_code = 'O1'"));
            // The split-line UpQuantity is 20 + 6 + 1 = 27, from SetUpdateOrderLineNum alone.
            Assert.Equal("27", DbHelperSQLServer.ExecuteScalar("select concat(UpQuantity) from base_production_order_split_line where order_code = 'O1'"));
        }
    }
}
