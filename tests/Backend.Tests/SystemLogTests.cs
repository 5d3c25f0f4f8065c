/*
 * Checks the writing of system notices and the nightly purge of old rows through both services.
 * The constructor empties the notice, scan, log and product tables before each test. The purge
 * test runs once per service: it seeds rows of known age, purges, counts what survives, then
 * empties the tables again for the next pass.
 */
using System;
using CentralControl.BaseData;
using CentralControl.DBDAO;
using CommonFunc;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class SystemLogTests
    {
        public SystemLogTests()
        {
            Databases.ClearMySql("sysnotices", "basedata_offlinemateriallist", "basedata_offlinemateriallist_his", "basedata_uplinescancarlist",
                "basedata_uplinemateriallist", "sysconfig_operatelog", "basedata_productinfo");
        }

        /// <summary>
        /// Runs a scalar query and widens the result to long for count assertions.
        /// </summary>
        private static long Count(string sql)
        {
            return Convert.ToInt64(DbHelperSQLServer.ExecuteScalar(sql));
        }

        [Fact]
        public void SystemLogsAreWritten()
        {
            // The string overload is expected to return 0 even though it writes a row; the count
            // of four below includes these rows.
            Assert.Equal(0, DBService.AddSystemLog("start", "line 1 started"));
            Assert.Equal(0, FinishProdDBService.AddSystemLog("stop", "line 1 stopped"));
            CarRealInfo car = new CarRealInfo { CarNo = "101", CurrNodeId = 3, MaterialNo = "M1", LocatorId = 2 };
            // The object overload writes the object's properties into Content as Name:value,
            // pairs, beginning with CarNo and then CurrNodeId.
            DBService.AddSystemLog("car", car);
            FinishProdDBService.AddSystemLog("car", car);
            // The test never supplies createtime, so all four rows getting one shows the services
            // set it.
            Assert.Equal(4, Count("select count(*) from sysnotices where createtime is not null"));
            Assert.StartsWith("CarNo:101,CurrNodeId:3,", Convert.ToString(DbHelperSQLServer.ExecuteScalar("select Content from sysnotices where Title = 'car' limit 1")));
            Assert.True(DBService.GetDBTime(""));
            Assert.True(FinishProdDBService.GetDBTime(""));
        }

        [Fact]
        public void NightClearDeletesOnlyOldRows()
        {
            foreach (Action clear in new Action[] { DBService.NightClearOldData, FinishProdDBService.NightClearOldData })
            {
                foreach (string table in new[] { "basedata_offlinemateriallist_his", "sysnotices", "basedata_uplinescancarlist", "basedata_uplinemateriallist", "sysconfig_operatelog", "basedata_productinfo" })
                {
                    // Each of the six tables gets one row aged 8 days and one aged 6 days.
                    Databases.MySql("insert into " + table + "(createtime) values (now() - interval 8 day), (now() - interval 6 day)");
                }
                // The offline list is seeded with a row aged 2 days and one aged 12 hours.
                Databases.MySql("insert into basedata_offlinemateriallist(createtime) values (now() - interval 2 day), (now() - interval 12 hour)");

                clear();

                // For the offline list only the row younger than one day survives.
                Assert.Equal(1, Count("select count(*) from basedata_offlinemateriallist where createtime > now() - interval 1 day"));
                Assert.Equal(1, Count("select count(*) from basedata_offlinemateriallist"));
                Assert.Equal(1, Count("select count(*) from basedata_productinfo where createtime > now() - interval 7 day"));
                // Each of the six tables keeps just its 6-day row, for a total of 6, so their
                // cutoff lies between 6 and 8 days.
                Assert.Equal(6, Count(@"select (select count(*) from basedata_offlinemateriallist_his) + (select count(*) from sysnotices) + (select count(*) from basedata_uplinescancarlist)
                    + (select count(*) from basedata_uplinemateriallist) + (select count(*) from sysconfig_operatelog) + (select count(*) from basedata_productinfo)"));
                // Emptied again so the second service's pass starts without leftovers inflating
                // its counts.
                Databases.ClearMySql("sysnotices", "basedata_offlinemateriallist", "basedata_offlinemateriallist_his", "basedata_uplinescancarlist",
                    "basedata_uplinemateriallist", "sysconfig_operatelog", "basedata_productinfo");
            }
        }
    }
}
