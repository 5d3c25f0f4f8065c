/*
 * Seeds a fresh MES database in the constructor with factories, shifts, three work orders, their
 * batches and wet-material plan rows, then checks how DBService and FinishProdDBService read and
 * update that data. xUnit builds a new instance for every test, so each test starts from the same
 * seed. Where row order is not under test, results are sorted before comparing. The sync-flag test
 * reads its updates back through the helper that MesDb returns.
 */
using System;
using System.Data;
using System.Linq;
using CentralControl.DBDAO;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class WorkOrderTests
    {
        private readonly DBService db = new DBService();
        private readonly FinishProdDBService finishProd = new FinishProdDBService();

        public WorkOrderTests()
        {
            // Every insert below depends on this call coming first, so the seed lands in the
            // database the services then query.
            Databases.NewMes();
            Databases.Mes(@"INSERT INTO sys_factory (factory_code, factory_name, f_type) VALUES ('1000', N'一厂', 'f'), ('C100', N'成本一', 'c'), ('C200', N'成本二', 'c')");
            Databases.Mes(@"INSERT INTO base_shifts_t (shift_id, shift_code, shift_desc) VALUES ('S1', 'A', N'白班'), ('S2', 'B', N'夜班')");
            // W3 points to its parent by code ('WO-1'), not by id, while W1 and W2 are top level
            // ('0'). W1 lists two lines ('C6,C7'); the others list only C6.
            Databases.Mes(@"INSERT INTO pro_order_workorder (workorder_id, workorder_code, order_code, parent_order, factory_code, product_code, product_name, product_spc, unit, quantity_split, product_date, prod_line_code, shift_id, route_code, sort_no, status, end_flag, del_flag, workorder_code_sap) VALUES
                ('W1', 'WO-1', 'SO-1', '0', '1000', 'P1', N'板', '10mm', 'PCS', 100, '2026-05-06 08:00:00', 'C6,C7', 'S1', 'R1', 2, 'w1', '1', '0', 'SAP-1'),
                ('W2', 'WO-2', 'SO-1', '0', '1000', 'P2', N'框', '20mm', 'PCS', 50, '2026-05-06 20:00:00', 'C6', 'S2', 'R1', 1, 'w1', '1', '0', 'SAP-2'),
                ('W3', 'WO-3', 'SO-2', 'WO-1', '1000', 'P3', N'子件', '5mm', 'PCS', 40, '2026-05-06 08:00:00', 'C6', 'S1', 'R1', 3, 'w2', '1', '0', 'SAP-3')");
            Databases.Mes(@"INSERT INTO pro_order_workorder_batch (workorder_id, batch_code, batch_quantity, del_flag) VALUES
                ('W1', 'B1', 60, '0'), ('W1', 'B2', 40, '0'), ('W2', 'B3', 50, '1')");
            Databases.Mes(@"INSERT INTO pro_wet_material_plan_detail (id, factory_code, workorder_id, material_code, material_name, bucket_id, bucket_code, plan_time, shift_id, del_flag) VALUES
                ('D1', '1000', 'W1', 'P1', N'板', 'K1', 'BK-2', '2026-05-06 09:00:00', 'S1', '0'),
                ('D2', '1000', 'W2', 'P2', N'框', 'K2', 'BK-1', '2026-05-06 21:00:00', 'S2', '0'),
                ('D3', '1000', 'W1', 'P1', N'板', 'K3', 'BK-3', '2026-05-07 09:00:00', 'S1', '0')");
        }

        [Fact]
        public void FactoryCostCentresAndBatchesAreRead()
        {
            Assert.Equal("一厂", db.GetFactoryInfo("1000").Rows[0]["factory_name"]);
            Assert.Equal("一厂", finishProd.GetFactoryInfo("1000").Rows[0]["factory_name"]);
            // An unknown factory code yields null rather than an empty table.
            Assert.Null(finishProd.GetFactoryInfo("9999"));
            // Only the two rows seeded with f_type 'c' come back; factory 1000 ('f') is left out.
            Assert.Equal(new[] { "C100", "C200" }, finishProd.GetCostCenter().Rows.Cast<DataRow>().Select(r => r["factory_code"].ToString()).OrderBy(c => c));
            Assert.Equal(new[] { "B1", "B2" }, finishProd.piciGetCostCenter("W1").Rows.Cast<DataRow>().Select(r => r["batch_code"].ToString()).OrderBy(c => c));
            // W2's only batch is deleted, so the result is null rather than an empty table.
            Assert.Null(finishProd.piciGetCostCenter("W2"));
        }

        [Fact]
        public void WorkOrdersAndPlansAreListed()
        {
            // Both services must give the same column names and rows; WO-3 is absent even though
            // it is seeded.
            foreach (DataTable orders in new[] { db.GetWorkOrderList(), finishProd.GetWorkOrderList() })
            {
                Assert.Equal(new[] { "WO-1", "WO-2" }, orders.Rows.Cast<DataRow>().Select(r => r["WorkOrderCode"].ToString()).OrderBy(c => c));
                // BatchCode holds every batch of the order joined by commas in no fixed order,
                // hence the split and sort.
                string batches = orders.Rows.Cast<DataRow>().Single(r => r["WorkOrderCode"].ToString() == "WO-1")["BatchCode"].ToString();
                Assert.Equal(new[] { "B1", "B2" }, batches.Split(',').OrderBy(b => b));
            }

            // An empty shift id selects every shift, and D3 on the next day is left out.
            DataTable plans = db.GetWetPlanInfo("2026-05-06", "");
            Assert.Equal(new[] { "BK-1", "BK-2" }, plans.Rows.Cast<DataRow>().Select(r => r["bucket_code"].ToString()));
            // Row 1 is D1 (BK-2), so its shift text and work-order code come from S1 and W1.
            Assert.Equal("白班", plans.Rows[1]["shift_desc"]);
            Assert.Equal("WO-1", plans.Rows[1]["workorder_code"]);
            // A time within the day still selects that day's plans, and shift S1 narrows them to
            // D1.
            DataTable dayShift = db.GetWetPlanInfo("2026-05-06 12:00:00", "S1");
            Assert.Equal("D1", dayShift.Rows.Cast<DataRow>().Single()["id"]);
            // A day with no plans gives null, and a null shift is accepted like the empty one.
            Assert.Null(db.GetWetPlanInfo("2026-05-08", null));

            // C7 appears only inside W1's 'C6,C7', so this overload must match a line inside the
            // list; it returns one row per live batch.
            DataTable devicePlans = finishProd.GetWetPlanInfo("C7", "2026-05-06");
            Assert.Equal(new[] { "B1", "B2" }, devicePlans.Rows.Cast<DataRow>().Select(r => r["batch_code"].ToString()).OrderBy(b => b));
            Assert.Equal("SAP-1", devicePlans.Rows[0]["workorder_code_sap"]);
            // C6 is listed on W1, W2 and W3, yet only WO-1's rows come back.
            Assert.Equal("WO-1", finishProd.GetWetPlanInfo("C6", "2026-05-06").Rows.Cast<DataRow>().Select(r => r["workorder_code"].ToString()).Distinct().Single());
            // Children are found by the parent's code; W3 is the only order whose parent_order is
            // 'WO-1'.
            DataTable children = finishProd.GetSubOrderInfo("WO-1");
            Assert.Equal("WO-3", children.Rows.Cast<DataRow>().Single()["workorder_code"]);
            Assert.Equal("白班", children.Rows[0]["shift_desc"]);

            // Both of W1's plan rows are returned, across both days.
            Assert.Equal(new[] { "BK-2", "BK-3" }, db.GetCXJList("W1").Rows.Cast<DataRow>().Select(r => r["bucket_code"].ToString()).OrderBy(b => b));
            Assert.Equal("C6", finishProd.GetCXJList("W2").Rows[0]["prod_line_code"]);
        }

        [Fact]
        public void SyncFlagsAreSetByOrderIdOrByOrderCode()
        {
            // Keyed by workorder_id: marks the plan row synced, moves the order from w1 to w2 and
            // records the updating user.
            Assert.True(db.UpdateSycnFlag("W1"));
            Assert.Equal("Y", MesDb().getScalar("SELECT sync_flag FROM pro_wet_material_plan_detail WHERE id = 'D1'"));
            Assert.Equal("w2", MesDb().getScalar("SELECT status FROM pro_order_workorder WHERE workorder_id = 'W1'"));
            Assert.Equal("zhang", MesDb().getScalar("SELECT update_by FROM pro_order_workorder WHERE workorder_id = 'W1'"));

            // Keyed by workorder_code: sets status w2 and stores the line code in workorder_name.
            Assert.True(finishProd.UpdateSycnFlag("WO-2", "C6"));
            Assert.Equal("w2|C6", MesDb().getScalar("SELECT status || '|' || workorder_name FROM pro_order_workorder WHERE workorder_code = 'WO-2'"));
            // An unknown order code updates no row and returns false.
            Assert.False(finishProd.UpdateSycnFlag("WO-9", "C6"));
        }

        [Fact]
        public void OperationLogsAreWrittenPerStatusAndReadByDevice()
        {
            Assert.True(finishProd.InsertOperationLog("WO-1", "w2", "start", "order", "C6", "M1", "Steel"));
            Assert.True(finishProd.InsertOperationLog("WO-2", "w3", "it's done", "order", "C6", "M2", "Iron"));
            Assert.True(finishProd.InsertOperationLog("WO-3", "w2", "", "order", "C7", "M3", "Tin"));

            // Only the two C6 logs are read; sorting by order code puts WO-1 first.
            DataRow[] rows = finishProd.GetOperationRecord("C6").Rows.Cast<DataRow>().OrderBy(r => r["order_code"].ToString()).ToArray();
            Assert.Equal(2, rows.Length);
            // New status w2 is logged with w1 as the old value, plus the current user's name and
            // id.
            Assert.Equal(new object[] { "工单开始", "w1", "w2", "zhang", "1001" }, new[] { rows[0]["operation_desc"], rows[0]["old_value"], rows[0]["new_value"], rows[0]["user_name"], rows[0]["user_id"] });
            // The apostrophe in the remark survives the round trip.
            Assert.Equal(new object[] { "工单报工", "w2", "w3", "it's done" }, new[] { rows[1]["operation_desc"], rows[1]["old_value"], rows[1]["new_value"], rows[1]["remark"] });
            // operation_time is stamped at insert, within a minute of now.
            Assert.Equal(DateTime.Now, DateTime.Parse(rows[0]["operation_time"].ToString()), TimeSpan.FromMinutes(1));
            // A device with no logs gives null.
            Assert.Null(finishProd.GetOperationRecord("C8"));
        }

        private static CommonFunc.Tools.DBHelper MesDb()
        {
            return CommonFunc.Tools.Utils.netClientDBHelper;
        }
    }
}
