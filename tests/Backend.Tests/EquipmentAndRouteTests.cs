/*
 * Checks MES reads of equipment, drying-room attributes, PLC values and logs, and of an order's
 * route, SOP and materials. Each read runs on an instance of DBService and of FinishProdDBService,
 * which are expected to agree. Each test starts from a freshly built MES database, so every table
 * it reads holds only the rows it inserts. Several reads are expected to return null rather than
 * an empty result when nothing matches.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CentralControl.BaseData;
using CentralControl.DBDAO;
using PELDEREL.Dats.DBServiceFinishProd;
using PELDEREL.Models.Model;
using Xunit;

namespace Backend.Tests
{
    public class EquipmentAndRouteTests
    {
        /// <summary>
        /// These instance methods read the MES database that Databases.Mes writes to. The static
        /// members on the same classes read the tables that ClearMySql empties.
        /// </summary>
        private readonly DBService db = new DBService();
        private readonly FinishProdDBService finishProd = new FinishProdDBService();

        public EquipmentAndRouteTests()
        {
            Databases.NewMes();
        }

        [Fact]
        public void EquipmentIsReadByColumnAndWorkshop()
        {
            // This insert lists no columns, so the values follow the table's column order. The two
            // large numbers check that the type and workshop ids are read as 64-bit values.
            Databases.Mes(@"INSERT INTO base_equipment VALUES
                (7, 'C6', N'开壳机', 'Brand', 'Spec', 30000000001, 'equ_type_kk', N'开壳', 40000000001, 'WS1', N'一车间', '1', 'rem', 'a1', 'a2', 'a3', 'a4',
                 '2026-05-01 08:00:00', 'admin', '2026-05-02 08:00:00', 'li', N'工段', N'位置', '127.0.0.1')");
            // A row with only id and code checks the defaults: a missing type id maps to 0 and a
            // missing name to an empty string.
            Databases.Mes(@"INSERT INTO base_equipment (equipment_id, equipment_code) VALUES (8, 'C7')");

            foreach (List<BaseEquipment> list in new[] { db.GeteqmentInfo(), finishProd.GeteqmentInfo() })
            {
                BaseEquipment machine = list.Single(e => e.EquipmentId == 7);
                // Long literals are needed because comparing object arrays checks the boxed type
                // as well as the value.
                Assert.Equal(new object[] { "C6", "开壳机", "Brand", "Spec", 30000000001L, "equ_type_kk", "开壳", 40000000001L, "WS1", "一车间", "1", "rem" },
                    new object[] { machine.EquipmentCode, machine.EquipmentName, machine.EquipmentBrand, machine.EquipmentSpec, machine.EquipmentTypeId, machine.EquipmentTypeCode,
                        machine.EquipmentTypeName, machine.WorkshopId, machine.WorkshopCode, machine.WorkshopName, machine.Status, machine.Remark });
                Assert.Equal(new[] { "a1", "a2", "a3", "a4", "admin", "li", "工段", "位置" },
                    new[] { machine.Attr1, machine.Attr2, machine.Attr3, machine.Attr4, machine.CreateBy, machine.UpdateBy, machine.WorkshopSection, machine.EquipmentLocation });
                BaseEquipment empty = list.Single(e => e.EquipmentId == 8);
                Assert.Equal(0, empty.EquipmentTypeId);
                Assert.Equal("", empty.EquipmentName);
            }
            // GetCarInfo looks equipment up by code and exposes its workshop_name; an unknown code
            // gives null.
            Assert.Equal("一车间", finishProd.GetCarInfo("C6").Rows[0]["workshop_name"]);
            Assert.Null(finishProd.GetCarInfo("C9"));
        }

        [Fact]
        public void DryingRoomStatesAndPlcValuesAreRead()
        {
            // Before any attribute rows exist, the list read gives null rather than an empty list.
            Assert.Null(db.GetHFStatusInfo());
            Databases.Mes(@"INSERT INTO base_equipment_attached (id, device_type, device_code, property, explain, isvalue, last_update_time) VALUES
                ('1', 'hf', 'H1', 'state', N'状态', '1', '2026-05-01 08:00:00'),
                ('2', 'hf', 'H1', 'Intheoven', N'在炉数', '3', '2026-05-01 08:00:00'),
                ('3', 'hf', 'H1', 'temperature', N'温度', '80', '2026-05-01 08:00:00'),
                ('4', 'kk', 'C6', 'state', N'状态', '2', '2026-05-01 08:00:00')");
            List<BaseEquipmentAttached> states = db.GetHFStatusInfo();
            // Only the hf rows whose property is state or Intheoven are expected, ids 1 and 2. The
            // temperature row and the kk device are left out.
            Assert.Equal(new[] { "1", "2" }, states.Select(s => s.id).OrderBy(i => i));
            Assert.Equal("3", states.Single(s => s.property == "Intheoven").isvalue);
            Assert.Equal("在炉数", states.Single(s => s.id == "2").explain);

            // The two arguments narrow the attribute rows until only H1's temperature row is left.
            // With both arguments empty, all four rows come back.
            foreach (DataTable values in new[] { db.GetPlcValueList("温", "H"), finishProd.GetPlcValueList("温", "H") })
            {
                Assert.Equal("80", values.Rows.Cast<DataRow>().Single()["isvalue"]);
            }
            Assert.Equal(4, finishProd.GetPlcValueList("", "").Rows.Count);

            Databases.Mes(@"INSERT INTO mes_plc_log (device_code, address, create_time) VALUES
                ('H1', 'DB1.DBW6034', '2026-05-01 08:00:00'), ('H1', 'DB1.DBW6034', '2026-05-01 09:00:00'), ('H1', 'DB1.DBW6000', '2026-05-01 10:00:00')");
            // Only H1's DB1.DBW6034 rows are expected, newest first. The DB1.DBW6000 row is left
            // out, and a device with no log gives null.
            foreach (DataTable log in new[] { db.GetHFPlcValueList("H1"), finishProd.GetHFPlcValueList("H1") })
            {
                Assert.Equal(new[] { "2026-05-01 09:00:00", "2026-05-01 08:00:00" }, log.Rows.Cast<DataRow>().Select(r => r["create_time"].ToString()));
            }
            Assert.Null(db.GetHFPlcValueList("H2"));
        }

        [Fact]
        public void RoutesSopAndMaterialsOfAnOrderAreRead()
        {
            // The work order points to route R1 by route code, and the route id RT1 then links the
            // process steps and the SOP file.
            Databases.Mes(@"INSERT INTO pro_order_workorder (workorder_id, workorder_code, product_code, product_name, route_code) VALUES ('W1', 'WO-1', 'P1', N'板', 'R1')");
            Databases.Mes(@"INSERT INTO pro_route (route_id, route_code, route_name) VALUES ('RT1', 'R1', N'成型')");
            // The steps are inserted out of order, and the flow read is expected to sort them by
            // order_num, OP10 before OP20.
            Databases.Mes(@"INSERT INTO pro_route_process (route_id, process_code, process_name, order_num, next_process_code) VALUES
                ('RT1', 'OP20', N'烘干', 2, ''), ('RT1', 'OP10', N'开壳', 1, 'OP20')");
            Databases.Mes(@"INSERT INTO base_file (source_id, file_name, file_address) VALUES ('RT1', 'sop.pdf', '/files/sop.pdf')");
            Databases.Mes(@"INSERT INTO mes_prepare (prepare_id, workorder_code, wet_detail_plan_id, product_code, product_name, product_spc, status) VALUES ('PR1', 'WO-1', 'D1', 'P1', N'板', '10mm', '2')");
            // The two lines differ in recoil and del_flag. GetMaterialInfo and GetQitaolvInfo
            // return both lines, while GetCosumeData returns only M1.
            Databases.Mes(@"INSERT INTO mes_prepare_detail (prepare_id, material_code, material_name, material_spc, unit, quantity, fund_quanlity, recoil, parent_work_order, del_flag) VALUES
                ('PR1', 'M1', N'钢', 'S1', 'KG', 12.5, 10, '1', 'WO-1', '0'), ('PR1', 'M2', N'铁', 'S2', 'KG', 3, 3, '0', 'WO-1', '1')");

            foreach (bool fp in new[] { false, true })
            {
                DataTable flow = fp ? finishProd.GetFlowInfo("WO-1") : db.GetFlowInfo("WO-1");
                Assert.Equal(new[] { "OP10", "OP20" }, flow.Rows.Cast<DataRow>().Select(r => r["process_code"].ToString()));
                Assert.Equal("成型", flow.Rows[0]["route_name"]);
                Assert.Null(fp ? finishProd.GetFlowInfo("WO-9") : db.GetFlowInfo("WO-9"));
                Assert.Equal("/files/sop.pdf", (fp ? finishProd.GetSOPInfo("R1") : db.GetSOPInfo("R1")).Rows[0]["file_address"]);
                Assert.Equal(2, (fp ? finishProd.GetMaterialInfo("WO-1") : db.GetMaterialInfo("WO-1")).Rows.Count);
                // GetWorkOrderQitaoLv is keyed by the wet plan detail id D1 and returns the
                // prepare row's status.
                Assert.Equal("2", (fp ? finishProd.GetWorkOrderQitaoLv("D1") : db.GetWorkOrderQitaoLv("D1")).Rows[0]["status"]);
            }

            Assert.Equal(2, finishProd.GetQitaolvInfo("WO-1").Rows.Count);
            DataRow consume = finishProd.GetCosumeData("WO-1").Rows.Cast<DataRow>().Single();
            Assert.Equal("M1", consume["material_code"]);
            // qty reads as the string 0, while quantity carries the prepared 12.5.
            Assert.Equal("0", consume["qty"]);
            Assert.Equal(12.5, System.Convert.ToDouble(consume["quantity"]));
            // An order with no prepare rows gives null.
            Assert.Null(finishProd.GetCosumeData("WO-2"));
        }
    }
}
