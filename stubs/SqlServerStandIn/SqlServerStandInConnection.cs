// Stand-in for SQL Server (not part of the library): a SQLite connection that gives the SQL
// the server functions it calls and hands out commands that translate T-SQL.
using System;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class SqlServerStandInConnection : SqliteConnection
    {
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        public SqlServerStandInConnection()
        {
        }

        public SqlServerStandInConnection(string connectionString)
            : base(connectionString)
        {
        }

        public override void Open()
        {
            base.Open();
            // GETDATE(): local time, stored as text the way the rows of the schema hold times.
            CreateFunction("getdate", () => DateTime.Now.ToString(TimeFormat, CultureInfo.InvariantCulture));
            // DATEDIFF(MINUTE, a, b): the minute boundaries crossed from a to b.
            CreateFunction<string, string, long?>("datediff_minute", (start, end) =>
                start == null || end == null ? (long?)null : (long)(Minute(end) - Minute(start)).TotalMinutes);
        }

        public override SqliteCommand CreateCommand()
        {
            return new SqlServerStandInCommand { Connection = this, Transaction = Transaction };
        }

        private static DateTime Minute(string value)
        {
            DateTime time = DateTime.Parse(value, CultureInfo.InvariantCulture);
            return time.AddTicks(-(time.Ticks % TimeSpan.TicksPerMinute));
        }
    }
}
