/*
 * Reads drying-room data from the MES database through DringRoomService. The constructor rebuilds
 * that database and seeds three equ_type_hf rooms, one other machine, device attributes for H1 and
 * H2, one work order and five H1 records. The test covers room listing by a comma-separated code
 * list, record paging driven by a device attribute, and climate readings.
 */
using System;
using System.Data;
using System.Linq;
using PELDEREL.Data.DBService;
using Xunit;

namespace Backend.Tests
{
    public class DryingRoomTests
    {
        private readonly DringRoomService rooms = new DringRoomService();

        public DryingRoomTests()
        {
            Databases.NewMes();
            // H2 has the lower id, but the earlier-created H1 is expected first. C6 has type
            // equ_type_kk and is expected to be left out of the room list.
            Databases.Mes(@"INSERT INTO base_equipment (equipment_id, equipment_code, equipment_name, equipment_type_code, create_time) VALUES
                (1, 'H2', N'二号房', 'equ_type_hf', '2026-01-02 08:00:00'), (2, 'H1', N'一号房', 'equ_type_hf', '2026-01-01 08:00:00'),
                (3, 'H3', N'三号房', 'equ_type_hf', '2026-01-03 08:00:00'), (4, 'C6', N'开壳机', 'equ_type_kk', '2026-01-01 08:00:00')");
            Databases.Mes(@"INSERT INTO base_equipment_attached (id, device_type, device_code, property, explain, isvalue, last_update_time) VALUES
                ('1', 'hf', 'H1', 'Intheoven', N'在炉数', '2', null), ('2', 'hf', 'H1', 'temperature', N'温度', '80', null),
                ('3', 'hf', 'H1', 'humidity', N'湿度', null, null), ('4', 'hf', 'H2', 'temperature', N'温度', '75', null)");
            Databases.Mes(@"INSERT INTO pro_order_workorder (workorder_id, workorder_code, product_name) VALUES ('W1', 'WO-1', N'板')");
            // RF4 carries del_flag 1 and RF5 has type 2, so only RF1 to RF3 are live type-1
            // records, and RF3 is the newest.
            Databases.Mes(@"INSERT INTO mes_dryinghouse_info (rfid_no, device_code, type, factory_no, workorder_code, material_code, del_flag, create_time) VALUES
                ('RF1', 'H1', '1', '1000', 'WO-1', 'M1', '0', '2026-05-06 08:00:00'),
                ('RF2', 'H1', '1', '1000', 'WO-1', 'M1', '0', '2026-05-06 09:00:00'),
                ('RF3', 'H1', '1', '1000', 'WO-1', 'M1', '0', '2026-05-06 10:00:00'),
                ('RF4', 'H1', '1', '1000', 'WO-1', 'M1', '1', '2026-05-06 11:00:00'),
                ('RF5', 'H1', '2', '1000', 'WO-1', 'M1', '0', '2026-05-06 12:00:00')");
        }

        [Fact]
        public void RoomsRecordsAndClimateAreRead()
        {
            DataTable listed = rooms.GetDringRoomInfo("H1,H2,C6");
            Assert.Equal(new[] { "H1", "H2" }, listed.Rows.Cast<DataRow>().Select(r => r["quipCode"].ToString()));
            Assert.Equal("一号房", listed.Rows[0]["quipName"]);
            // A code list that holds no drying room gives null, not an empty table.
            Assert.Null(rooms.GetDringRoomInfo("C6"));

            // The device's 'Intheoven' value (2) sets how many of the newest records come back.
            DataTable records = rooms.GetDringRoomData("H1", 1);
            // RF3 and RF2 come back newest first and are numbered 1 and 2 in RowNumber. RF1 falls
            // outside the limit, and the deleted RF4 is not counted.
            Assert.Equal(new[] { "RF3", "RF2" }, records.Rows.Cast<DataRow>().Select(r => r["rfid_no"].ToString()));
            Assert.Equal(new[] { 1L, 2L }, records.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["RowNumber"])));
            Assert.Equal("板", records.Rows[0]["product_name"]);
            Assert.Equal("RF5", rooms.GetDringRoomData("H1", 2).Rows.Cast<DataRow>().Single()["rfid_no"]);
            // Type 3 has no records and H2 has no records, and both cases give null.
            Assert.Null(rooms.GetDringRoomData("H1", 3));
            Assert.Null(rooms.GetDringRoomData("H2", 1));

            DataTable climate = rooms.GetTemperAndHumilly("H1");
            // H1's humidity value is null and is expected to read as 0 beside the temperature 80.
            // The values are sorted because the row order is not fixed.
            Assert.Equal(new[] { "0", "80" }, climate.Rows.Cast<DataRow>().Select(r => r[0].ToString()).OrderBy(v => v));
            Assert.Null(rooms.GetTemperAndHumilly("H9"));
        }
    }
}
