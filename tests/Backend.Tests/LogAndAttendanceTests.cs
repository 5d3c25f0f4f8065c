/*
 * Checks the log, user, attendance and report-history queries of two services against a MES
 * database that each test seeds with raw SQL. Each test reads the seeded rows back through
 * DBService or FinishProdDBService and asserts on the columns of the returned DataTable. A query
 * with no matches is expected to return null rather than an empty table. xUnit builds a new
 * instance for every test, so the constructor's Databases.NewMes call runs before each one.
 */
using System;
using System.Data;
using System.Linq;
using CentralControl.DBDAO;
using CommonFunc.Tools;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class LogAndAttendanceTests
    {
        private readonly DBService db = new DBService();
        private readonly FinishProdDBService finishProd = new FinishProdDBService();

        public LogAndAttendanceTests()
        {
            Databases.NewMes();
        }

        /// <summary>
        /// Turns one column into strings in row order. A null table becomes an empty array, so a
        /// lookup that finds nothing can be compared like any other result instead of throwing.
        /// </summary>
        private static string[] Column(DataTable table, string name)
        {
            return table == null ? new string[0] : table.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        [Fact]
        public void InterfaceLogsAreFilteredByDayTextAndType()
        {
            // Three rows fall on 2026-05-06 and one on the next day. The remarks share two leading
            // prefixes, and those prefixes are what the type filters and the type list work from.
            Databases.Mes(@"INSERT INTO mes_interface_log (messsge, remark, creter_time) VALUES
                ('order WO-1 sent', N'下发入参', '2026-05-06 08:00:00'),
                ('order WO-1 ok', N'下发回参', '2026-05-06 09:00:00'),
                ('report WO-1', N'报工入参', '2026-05-06 10:00:00'),
                ('order WO-2 sent', N'下发入参', '2026-05-07 08:00:00')");

            // Day plus the text WO-1 returns the three matching rows newest first (10:00, 09:00,
            // 08:00). The WO-2 row is on another day and is left out.
            Assert.Equal(new[] { "report WO-1", "order WO-1 ok", "order WO-1 sent" }, Column(db.GetLogList("2026-05-06", "WO-1", ""), "messsge"));
            // Adding the type 下发 keeps only rows whose remark matches it, so the 报工 row drops out
            // of the text match.
            Assert.Equal(new[] { "order WO-1 ok", "order WO-1 sent" }, Column(db.GetLogList("2026-05-06", "order", "下发"), "messsge"));
            // WO-2 exists only on 2026-05-07, so the 05-06 lookup finds nothing and yields null.
            Assert.Null(db.GetLogList("2026-05-06", "WO-2", ""));
            // The FinishProd variant filters by day and type only and takes no text argument.
            Assert.Equal(new[] { "report WO-1" }, Column(finishProd.GetLogList("2026-05-06", "报工"), "messsge"));
            // The four rows collapse to one entry per prefix. The result is sorted here because
            // the query's own order is not asserted.
            Assert.Equal(new[] { "下发", "报工" }, Column(db.GettypeList(), "remark").OrderBy(r => r));
        }

        [Fact]
        public void AttendanceIsClockedInReadAndClockedOut()
        {
            // u2 carries del_flag '2', and the lookup for it below is expected to return null.
            Databases.Mes(@"INSERT INTO sys_user (user_name, nick_name, sex, del_flag) VALUES ('u1', N'张三', 'M', '0'), ('u2', N'李四', 'F', '2')");
            DataTable user = finishProd.GetUserInfoFromCloudServer("u1");
            Assert.Equal("张三", user.Rows[0]["nick_name"]);
            Assert.Null(finishProd.GetUserInfoFromCloudServer("u2"));

            Assert.Null(finishProd.GetExistAttendanceRecord("C6"));
            // Clocking in on device C6 stores a fixed 08:00-17:00 shift and today's date as
            // yyyy-MM-dd.
            Assert.True(finishProd.InsertAttendanceRecord("u1", "张三", "M", "C6"));
            DataRow record = finishProd.GetAttendanceRecord("C6").Rows.Cast<DataRow>().Single();
            Assert.Equal("08:00-17:00", record["attendance_time"]);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), record["attendance_date"]);
            // Records are looked up by the device code, and C7 has none.
            Assert.Null(finishProd.GetAttendanceRecord("C7"));
            Assert.Single(finishProd.GetExistAttendanceRecord("C6").Rows);
            Assert.Null(finishProd.GetExistAttendanceRecord("C7"));

            // Clocked in two and a half hours ago: clocking out records 2.5 working hours.
            Utils.netClientDBHelper.executeUpdate("UPDATE mes_attendance_records SET start_time = '" + DateTime.Now.AddMinutes(-150).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            // An earlier day's record on the same device keeps its clock-out.
            Databases.Mes("INSERT INTO mes_attendance_records (id, user_id, start_time, start_addr, attendance_date, work_hours) VALUES ('old', 'u1', '2026-05-01 08:00:00', 'C6', '2026-05-01', 8)");
            // diff is the hours since start_time: 150 minutes / 60 = 2.5.
            Assert.Equal(2.5, Convert.ToDouble(finishProd.GetAttendanceRecord("C6").Rows[0]["diff"]));
            // Clocking out copies diff into work_hours and sets end_addr to the device. The 8-hour
            // record from 2026-05-01 stays untouched, so only today's record on that device is
            // closed.
            Assert.True(finishProd.UpdateAttendanceRecord("u1", "C6"));
            DataRow closed = finishProd.GetAttendanceRecord("C6").Rows[0];
            Assert.Equal(2.5, Convert.ToDouble(closed["work_hours"]));
            Assert.Equal("C6", closed["end_addr"]);
            Assert.Equal(8.0, Convert.ToDouble(Utils.netClientDBHelper.getScalar("SELECT work_hours FROM mes_attendance_records WHERE id = 'old'")));
            // Nothing was clocked in on C7, so clocking out there reports false.
            Assert.False(finishProd.UpdateAttendanceRecord("u1", "C7"));
        }

        [Fact]
        public void TodaysUploadedReportsAreListedByMachine()
        {
            // Formatted the same way as the stored datetimes, so R1 and R3 count as uploaded
            // today.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Databases.Mes(@"INSERT INTO mes_report_work (id, report_code, workorder_code, machine_code, quantity, upload_time) VALUES
                ('1', 'R1', 'WO-1', 'C6', 5, '" + now + @"'), ('2', 'R2', 'WO-2', 'C6', 6, '2026-01-01 08:00:00'), ('3', 'R3', 'WO-3', 'C7', 7, '" + now + "')");
            // Only R1 qualifies: R2 is on C6 but from an earlier day, and R3 is from today but on
            // C7.
            Assert.Equal(new[] { "R1" }, Column(finishProd.GetCompleteHistoryList("C6"), "report_code"));
            Assert.Null(finishProd.GetCompleteHistoryList("C8"));
        }
    }
}
