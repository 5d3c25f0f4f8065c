/*
 * Drives FormingMachineService's work-report path against a freshly seeded MES database holding
 * one machine, two top-level orders and a child of WO-1. Order fetches the station's selected row
 * through FinishProdDBService.GetWetPlanInfo, and each report call takes that row plus the entered
 * values. One overload of GetExecuteReportWorkSql builds a list of SQL statements; the other runs
 * a list as one batch and returns false when it fails. Reports reads mes_report_work back in a
 * fixed order so tests can index rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommonFunc.Tools;
using PELDEREL.Data.DBService;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class WorkReportTests
    {
        private readonly FormingMachineService station = new FormingMachineService();

        public WorkReportTests()
        {
            Databases.NewMes();
            Databases.Mes("INSERT INTO base_equipment (equipment_id, equipment_code, equipment_name) VALUES (1, 'C6', N'开壳机')");
            // W3 is the child of WO-1 (parent_order and belong_work_order), on another line, in
            // KG, with quantity 80, which drives the split in the first test.
            Databases.Mes(@"INSERT INTO pro_order_workorder (workorder_id, workorder_code, parent_order, belong_work_order, product_code, product_name, product_spc, unit, quantity_split, product_date, prod_line_code, shift_id, sort_no, status, del_flag) VALUES
                ('W1', 'WO-1', '0', 'WO-1', 'P1', N'板', '10mm', 'PCS', 120, '2026-05-06 08:00:00', 'C6', 'S1', 1, 'w2', '0'),
                ('W2', 'WO-2', '0', 'WO-2', 'P2', N'框', '20mm', 'PCS', 60, '2026-05-06 08:00:00', 'C6', 'S1', 2, 'w2', '0'),
                ('W3', 'WO-3', 'WO-1', 'WO-1', 'P3', N'子件', '5mm', 'KG', 80, '2026-05-06 08:00:00', 'C9', 'S1', 3, 'w2', '0')");
            // Both batches start at status '1'; the end-report test checks that only B1 is reset.
            Databases.Mes("INSERT INTO pro_order_workorder_batch (workorder_id, batch_code, status, del_flag) VALUES ('W1', 'B1', '1', '0'), ('W2', 'B2', '1', '0')");
        }

        /// <summary>The station's selected work-order row, as FinishProdDBService.GetWetPlanInfo returns it.</summary>
        private static DataRowView Order(string code)
        {
            DataView view = new FinishProdDBService().GetWetPlanInfo("C6", "2026-05-06").DefaultView;
            // Single throws unless exactly one row has that code, so each order must have one
            // batch here.
            return view.Cast<DataRowView>().Single(r => r["workorder_code"].ToString() == code);
        }

        private static DataRow[] Reports()
        {
            // Sorting by work-order code then report code keeps row indexes stable: parent before
            // child, earlier report first.
            return Utils.netClientDBHelper.getDataSet("SELECT * FROM mes_report_work ORDER BY workorder_code, report_code").Tables[0].Rows.Cast<DataRow>().ToArray();
        }

        [Fact]
        public void ReportOfAnOrderWithAChildWritesBothRowsWithTheSplitQuantity()
        {
            // Arguments after the row: planned total 120, reported 30, report code, then the
            // remaining entries, batch B1, end flag '0' and line C6.
            Assert.True(station.ExecuteReportWork(Order("WO-1"), "120", "30", "BG0001", "2.5", "3", "CC1", "B1", "0", "C6"));

            DataRow[] rows = Reports();
            Assert.Equal(new[] { "WO-1", "WO-3" }, rows.Select(r => r["workorder_code"].ToString()));
            Assert.Equal(30.0, Convert.ToDouble(rows[0]["quantity"]));
            Assert.Equal("0", rows[0]["parent_order"]);
            // Machine name comes from base_equipment via line C6, shift code from the order's S1.
            Assert.Equal("开壳机|甲班|S1|U1001|3|CC1|B1", string.Join("|", new[] { "machine_name", "team_code", "shift_code", "user_name", "use_man", "work_center", "batch" }.Select(c => rows[0][c])));
            // 30 of 120 reported: the child gets a quarter of its 80.
            Assert.Equal(20.0, Convert.ToDouble(rows[1]["quantity"]));
            // The child row records its parent's code, while the parent row holds '0'.
            Assert.Equal("WO-1", rows[1]["parent_order"]);
            Assert.Equal("P3", rows[1]["product_code"]);
            Assert.Equal("KG", rows[1]["unit"]);
        }

        [Fact]
        public void ReportOfAnOrderWithoutAChildWritesOneRowAndFailedBatchesWriteNothing()
        {
            Assert.True(station.ExecuteReportWork(Order("WO-2"), "60", "50", "BG0001", "1", "2", "CC1", "B2", "0", "C6"));
            Assert.True(station.ExecuteReportWork(Order("WO-2"), "60", "22.5", "BG0002", "1", "2", "CC1", "B2", "0", "C6"));
            // WO-2 has no child, so each report writes just one row.
            Assert.Equal(new[] { "0", "0" }, Reports().Select(r => r["parent_order"].ToString()));
            // A fraction read back after a whole quantity keeps it, as SQL Server's decimals do.
            Assert.Equal(new[] { 50.0, 22.5 }, Reports().Select(r => Convert.ToDouble(r["quantity_feedback"])));

            // A failing statement rolls the whole batch back.
            List<string> sqls = station.GetExecuteReportWorkSql(Order("WO-1"), "120", "30", "BG0003", "1", "2", "CC1", "B1", "0", "C6");
            // Appended after valid statements so the batch fails only at its end.
            sqls.Add("INSERT INTO no_such_table VALUES (1)");
            Assert.False(station.GetExecuteReportWorkSql(sqls));
            // Nothing from the failed list is kept; only the two WO-2 reports remain.
            Assert.Equal(2, Reports().Length);
        }

        [Fact]
        public void EndReportStatementsCloseTheOrderAndResetTheBatch()
        {
            List<string> sqls = station.GetExecuteReportWorkSql(Order("WO-1"), "120", "60", "BG0004", "1", "2", "CC1", "B1", "1", "C6");
            Assert.Equal(4, sqls.Count);
            Assert.Equal(2, station.GetExecuteReportWorkSql(Order("WO-2"), "60", "6", "BG0005", "1", "2", "CC1", "B2", "0", "C6").Count);
            Assert.True(station.GetExecuteReportWorkSql(sqls));

            DataRow[] rows = Reports();
            // rows[1] is WO-3: 60 of 120 is half, so half of 80 gives 40.
            Assert.Equal(40.0, Convert.ToDouble(rows[1]["quantity"]));
            Assert.Equal("127.0.0.1|1.2.0|1", rows[1]["IP"] + "|" + rows[1]["version"] + "|" + rows[1]["end_report"]);
            // The end report closes the parent and its child at w3.
            Assert.Equal("w3", new FormingMachineService().GetWorkOrderStatus("WO-1"));
            Assert.Equal("w3", new FormingMachineService().GetWorkOrderStatus("WO-3"));
            // WO-2's statements were only built, never run, so its status stays w2.
            Assert.Equal("w2", new FormingMachineService().GetWorkOrderStatus("WO-2"));
            // B1, the reported batch, is reset to '0'; B2 keeps '1'.
            Assert.Equal("0", Utils.netClientDBHelper.getScalar("SELECT status FROM pro_order_workorder_batch WHERE batch_code = 'B1'"));
            Assert.Equal("1", Utils.netClientDBHelper.getScalar("SELECT status FROM pro_order_workorder_batch WHERE batch_code = 'B2'"));
        }

        [Fact]
        public void ConsumptionIsRecordedFromTheOrderOrTheConsumeRow()
        {
            Databases.Mes("INSERT INTO mes_prepare (prepare_id, workorder_code) VALUES ('PR1', 'WO-1')");
            Databases.Mes("INSERT INTO mes_prepare_detail (prepare_id, material_code, material_name, material_spc, unit, quantity, recoil, parent_work_order, del_flag) VALUES ('PR1', 'M1', N'钢', 'S1', 'KG', 12.5, '1', 'WO-1', '0')");
            DataTable consume = new FinishProdDBService().GetCosumeData("WO-1");
            // The in-memory quantity is edited to 7; the stored rows show 7, not the seeded 12.5.
            consume.Rows[0]["qty"] = "7";
            DataRowView consumeRow = consume.DefaultView[0];

            // The manual form records the selected order's product (P2) and recoil '0'.
            Assert.True(station.InsertConsumeInfo("5", "by hand", Order("WO-2"), "BG0001", "1000", "0", "WO-2"));
            Assert.True(station.InsertConsumeInfo(consumeRow, "BG0001", "1000"));
            // Recorded through the SQL-list path, this row gets the IP filled in; the direct
            // insert leaves it empty.
            Assert.True(station.GetExecuteReportWorkSql(new List<string> { station.GetInsertConsumeInfoSql(consumeRow, "BG0002", "1000") }));

            DataRow[] rows = Utils.netClientDBHelper.getDataSet("SELECT * FROM mes_report_work_consume ORDER BY report_code, material_code").Tables[0].Rows.Cast<DataRow>().ToArray();
            // Ordered by report code then material: BG0001's M1 and P2, then BG0002's M1.
            Assert.Equal(new[] { "M1|7|WO-1|1|", "P2|5|WO-2|0|", "M1|7|WO-1|1|127.0.0.1" },
                rows.Select(r => r["material_code"] + "|" + r["quantity"] + "|" + r["parent_order"] + "|" + r["recoil"] + "|" + r["IP"]));
        }

        [Fact]
        public void FirstCheckIsMarkedOnTheBatch()
        {
            // Marks batch B1 of W1 as first-checked and records the updating user.
            Assert.True(station.UpdateFirstCheckTask("W1", "B1"));
            Assert.Equal("1|zhang", Utils.netClientDBHelper.getScalar("SELECT qc_status || '|' || update_by FROM pro_order_workorder_batch WHERE batch_code = 'B1'"));
            // B2 belongs to W2, so this pair matches no row and returns false.
            Assert.False(station.UpdateFirstCheckTask("W1", "B2"));
        }
    }
}
