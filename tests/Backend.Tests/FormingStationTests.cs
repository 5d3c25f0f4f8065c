/*
 * Drives FormingMachineService against a freshly built MES database. The constructor logs the
 * station user in through Databases.NewMes and seeds two shifts, three work orders, their batches
 * and the C6 equipment row. Some writes store values that are not in their arguments, such as the
 * equipment code, the user name and the work date. The tests cover the order view and counts,
 * in/out history, the latest-code lookups, order pause and resume with an operation log, and
 * shift-change records.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommonFunc.Tools;
using PELDEREL.Data.DBService;
using PELDEREL.Dats.DBServiceFinishProd;
using PELDEREL.Models.Model.FoamingMac;
using Xunit;

namespace Backend.Tests
{
    public class FormingStationTests
    {
        private readonly FormingMachineService station = new FormingMachineService();

        public FormingStationTests()
        {
            Databases.NewMes();
            // S2 is marked deleted, so GetShiftList returns only shift A.
            Databases.Mes(@"INSERT INTO base_shifts_t (shift_id, shift_code, shift_desc, Shift_Start_Time, Shift_End_Time, del_flag) VALUES
                ('S1', 'A', N'白班', '08:00', '20:00', '0'), ('S2', 'B', N'夜班', '20:00', '08:00', '1')");
            // XC612 contains C6 and C6 equals it, but C9 matches neither. WO-3 is also a child of
            // WO-1 through parent_order, while the other two orders have parent 0.
            Databases.Mes(@"INSERT INTO pro_order_workorder (workorder_id, workorder_code, parent_order, belong_work_order, product_code, product_name, product_spc, unit, quantity_split, car_num, product_date, prod_line_code, shift_id, route_code, sort_no, status, del_flag, attr1) VALUES
                ('W1', 'WO-1', '0', 'WO-1', 'P1', N'板', '10mm', 'PCS', 120, 4, '2026-05-06 08:00:00', 'XC612', 'S1', 'R1', 1, 'w2', '0', 'x'),
                ('W2', 'WO-2', '0', 'WO-2', 'P2', N'框', '20mm', 'PCS', 60, null, '2026-05-06 20:00:00', 'C6', 'S1', 'R1', 2, 'w2', '0', null),
                ('W3', 'WO-3', 'WO-1', 'WO-1', 'P3', N'子件', '5mm', 'KG', 80, null, '2026-05-06 08:00:00', 'C9', 'S1', 'R1', 3, 'w2', '0', null)");
            Databases.Mes("INSERT INTO pro_order_workorder_batch (workorder_id, batch_code, del_flag) VALUES ('W1', 'B1', '0'), ('W2', 'B2', '0')");
            Databases.Mes("INSERT INTO base_equipment (equipment_id, equipment_code, equipment_name, status, plc_ip, equipment_type_code, create_time) VALUES (1, 'C6', N'开壳机', '1', '127.0.0.1', 'equ_type_kk', '2026-01-01 08:00:00')");
        }

        private static object Scalar(string sql)
        {
            return Utils.netClientDBHelper.getScalar(sql);
        }

        [Fact]
        public void StationViewShowsOrdersShiftsCountsAndHistory()
        {
            station.InsertData(new FoamingMacModel { workorder_id = "W1", product_code = "P1", rfid = "RF1" });
            Databases.Mes(@"INSERT INTO mes_material_transfer_result (id, equipmentCode, OrderCode, rfid, taskcode, rfid_status, work_date, shift_id, update_time) VALUES
                ('T1', 'C6', 'W1', 'RF2', '0', '1', '2026-05-06 00:00:00', 'S1', '2026-05-06 09:00:00'),
                ('T2', 'C6', 'W1', 'RF3', '0', '1', '2026-05-06 00:00:00', 'S1', '2026-05-06 10:00:00'),
                ('T3', 'C6', 'W2', 'RF4', '1', '0', '2026-05-06 00:00:00', 'S1', '2026-05-06 11:00:00')");
            Databases.Mes("INSERT INTO pro_rfid_process_detail (rfid, workorder_code, machine_code, work_batch_code, bind_status, update_time) VALUES ('RF2', 'WO-1', 'X1', 'WB1', '0', '2026-05-06 09:00:00'), ('RF3', 'WO-1', 'X1', 'WB2', '0', '2026-05-06 10:00:00'), ('RF4', 'WO-2', 'X1', 'WB3', '1', '2026-05-06 11:00:00'), ('RF5', 'WO-1', 'X2', 'WB4', '0', '2026-05-06 12:00:00')");
            Databases.Mes("INSERT INTO pro_wet_material_plan_detail (id, workorder_id, plan_time) VALUES ('D1', 'W1', '2026-05-06 07:00:00')");

            // The device code matches the line code by LIKE; totalCount counts the day's transfers of each order.
            DataTable orders = station.GetFormingMachineInfo("C6", "2026-05-06 15:00:00");
            DataRow first = orders.Rows.Cast<DataRow>().Single(r => r["workorder_id"].ToString() == "W1");
            // W1 has two transfers on the queried day, T1 and T2, and W2 has one, T3. Shift_Desc
            // comes from shift S1, and car_num comes from the order.
            Assert.Equal("2", first["totalCount"].ToString());
            Assert.Equal("白班", first["Shift_Desc"]);
            Assert.Equal("4", first["car_num"].ToString());
            Assert.Equal("1", orders.Rows.Cast<DataRow>().Single(r => r["workorder_id"].ToString() == "W2")["totalCount"].ToString());
            // A later day matches nothing and yields null.
            Assert.Null(station.GetFormingMachineInfo("C6", "2026-05-07"));

            Assert.Equal("A", station.GetShiftList().Rows.Cast<DataRow>().Single()["shift_code"]);
            // With no team rows the read gives null; after the insert it returns team TA.
            Assert.Null(station.GetTeamList());
            Databases.Mes("INSERT INTO base_team_t (team_id, team_code, team_desc, del_flag) VALUES ('T1', 'TA', N'甲班', '0')");
            Assert.Equal("TA", station.GetTeamList().Rows[0]["team_code"]);

            // Equipment code, work date and shift, by position.
            Assert.Equal("2", station.getnumber("C6", "2026-05-06 00:00:00", "S1"));
            // A device with no transfers gives the string 0, not null or empty.
            Assert.Equal("0", station.getnumber("C7", "2026-05-06 00:00:00", "S1"));
            // GetFormingMachineState returns the equipment row for the code, including plc_ip.
            Assert.Equal("127.0.0.1", station.GetFormingMachineState("C6").Rows[0]["plc_ip"]);

            // For WO-1 on C6, RF2 and RF3 come back newest first, with their batch code and plan
            // D1's plan_time attached. RF5 has process detail but no transfer row, so it is not
            // listed.
            DataTable inOut = station.GetInOutHistoryList("WO-1", "C6", "2026-05-06 00:00:00");
            Assert.Equal(new[] { "RF3", "RF2" }, inOut.Rows.Cast<DataRow>().Select(r => r["rfid"].ToString()));
            Assert.Equal("WB2", inOut.Rows[0]["work_batch_code"]);
            Assert.Equal("2026-05-06 07:00:00", inOut.Rows[0]["plan_time"].ToString());
            Assert.Equal(3, station.GetCompleteHistoryList("C6").Rows.Count);

            // A meaningless argument still returns RF3 then RF2, so the argument does not pick
            // these rows.
            Assert.Equal(new[] { "RF3", "RF2" }, station.GetRfidInfo("ignored").Rows.Cast<DataRow>().Select(r => r["rfid"].ToString()));
        }

        [Fact]
        public void LatestCodesAndInterfaceUrlsAreRead()
        {
            // With empty tables, both latest-code reads still return one row, holding DBNull.
            Assert.Equal(DBNull.Value, station.GetNewRFID().Rows[0]["rfid"]);
            Assert.Equal(DBNull.Value, station.GetReportCode().Rows[0]["report_code"]);
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Among codes created now, the highest is expected: RF0010 over RF0009, and BG0002
            // even though its id is lower. RF0099 is older and is not picked.
            Databases.Mes("INSERT INTO mes_rfidandsfc_bind (rfid, create_time) VALUES ('RF0009', '" + now + "'), ('RF0010', '" + now + "'), ('RF0099', '2026-01-01 08:00:00')");
            Databases.Mes("INSERT INTO mes_report_work (id, report_code, create_time) VALUES ('1', 'BG0002', '" + now + "'), ('2', 'BG0001', '" + now + "')");
            Assert.Equal("RF0010", station.GetNewRFID().Rows[0]["rfid"]);
            Assert.Equal("BG0002", station.GetReportCode().Rows[0]["report_code"]);

            Databases.Mes("INSERT INTO mes_interface_url (url_type, url, del_flag) VALUES ('report', 'http://localhost:8080/report', '0'), ('old', 'http://localhost:8080/old', '1')");
            // Only rows with del_flag 0 count; a deleted type gives an empty string.
            Assert.Equal("http://localhost:8080/report", station.GetInterfaceUrl("report"));
            Assert.Equal("", station.GetInterfaceUrl("old"));
        }

        [Fact]
        public void WorkOrdersArePausedAndResumedWithALog()
        {
            Assert.Equal("w2", station.GetWorkOrderStatus("WO-1"));
            // An unknown order gives an empty string.
            Assert.Equal("", station.GetWorkOrderStatus("WO-9"));

            // Each call changes the status and writes one operation-log row for device C6 with the
            // old and new status. The pause takes w2 to w4 and the resume takes w4 back to w2, and
            // these are the two rows checked below.
            Assert.True(station.UpdateWorkOrder("WO-1", "w4", "break", "pause", "C6"));
            Assert.Equal("w4", station.GetWorkOrderStatus("WO-1"));
            Assert.True(station.UpdateWorkOrder("WO-1", "w2", "go on", "resume", "C6"));
            Assert.Equal("w2", station.GetWorkOrderStatus("WO-1"));
            // The log written by the forming station is read back through FinishProdDBService's
            // GetOperationRecord by device code.
            DataRow[] log = new FinishProdDBService().GetOperationRecord("C6").Rows.Cast<DataRow>().ToArray();
            Assert.Equal(new[] { "工单状态更新-恢复|w4|w2", "工单状态更新-暂停|w2|w4" },
                log.Select(r => r["operation_desc"] + "|" + r["old_value"] + "|" + r["new_value"]).OrderBy(s => s));
            // user_name comes from the login set up by Databases.NewMes, not from any argument.
            Assert.All(log, r => Assert.Equal("zhang", r["user_name"]));
        }

        [Fact]
        public void StationEntryWritesTheDeviceAndTheServerTime()
        {
            // The order id holds an apostrophe, and the stored OrderCode must match it unchanged.
            Assert.True(station.InsertData(new FoamingMacModel { workorder_id = "W'1", product_code = "P1", rfid = "RF1" }));
            DataTable rows = Utils.netClientDBHelper.getDataSet("SELECT * FROM mes_material_transfer_result").Tables[0];
            DataRow row = rows.Rows.Cast<DataRow>().Single();
            // The equipment code is not passed in; the only seeded equipment, C6, is what is
            // stored.
            Assert.Equal("C6", row["equipmentCode"]);
            Assert.Equal("W'1", row["OrderCode"]);
            // All four time columns are set at write time, so each falls on today's date.
            Assert.All(new[] { row["begin"], row["beout"], row["create_time"], row["update_time"] }, time => Assert.Equal(DateTime.Today, Convert.ToDateTime(time).Date));
            // The fixed status values are joined into one string so that a single assert checks
            // them together.
            Assert.Equal("4|1|0|1", row["status"] + "|" + row["rfid_status"] + "|" + row["taskcode"] + "|" + row["state"]);
        }

        [Fact]
        public void ShiftChangeIsRecordedForTheLoggedInUser()
        {
            // Only the device code is passed. The shift code, creator and work date stored come
            // from the login set up in Databases.NewMes.
            Assert.True(station.ChangeShiftsInfo("C6"));
            DataRow row = Utils.netClientDBHelper.getDataSet("SELECT * FROM mes_changeshift_info").Tables[0].Rows[0];
            Assert.Equal("A|zhang|2026-05-06|C6", row["shift_code"] + "|" + row["create_by"] + "|" + row["work_date"] + "|" + row["device_code"]);
        }
    }
}
