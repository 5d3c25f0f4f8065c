/*
 * Tests the car-material store and the system-config store through the static DBService and
 * FinishProdDBService members, which share the same tables. Every check depends on what a call
 * returns: a new id, true or false, or an affected row count. Those results show whether a row was
 * actually touched.
 */
using System.Linq;
using CentralControl.BaseData;
using CentralControl.DBDAO;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class CarMaterialAndSettingTests
    {
        public CarMaterialAndSettingTests()
        {
            // xUnit builds a new instance for each test, so this delete runs before every fact and
            // both tables start empty.
            Databases.ClearMySql("data_carmaterial", "basedata_systemconfig");
        }

        [Fact]
        public void CarMaterialsAreAddedUpdatedListedAndDeleted()
        {
            int id = DBService.AddCarMaterial(new CarMaterial { carNo = "C1", materialNo = "M1", materialNm = "Steel", materialBarno = "B1" });
            DBService.AddCarMaterial(new CarMaterial { carNo = "C2", materialNo = "M2" });

            CarMaterial material = DBService.GetCarMaterialList("carNo = 'C1'").Single();
            Assert.Equal(id, material.id);
            Assert.Equal("B1", material.materialBarno);
            Assert.False(material.IsDeleted);

            material.materialNo = "M9";
            material.IsDeleted = true;
            Assert.True(DBService.UpdateCarMaterial(material));
            CarMaterial updated = DBService.GetCarMaterialList("id = " + id).Single();
            Assert.Equal("M9", updated.materialNo);
            Assert.True(updated.IsDeleted);
            // An id 100 past the one just added matches no row, so the update reports false.
            Assert.False(DBService.UpdateCarMaterial(new CarMaterial { id = id + 100 }));

            Assert.True(DBService.DeleteCarMaterialByCarNo("C1"));
            Assert.Equal("C2", DBService.GetCarMaterialList("").Single().carNo);
        }

        [Fact]
        public void SystemSettingsAreWrittenAndRead()
        {
            Databases.MySql("insert into basedata_systemconfig(settingno, settingval) values ('LineSpeed', '10')");

            // SetSystemConfigItem returns the affected row count. It gives 1 for the seeded
            // LineSpeed row and 0 for an unknown key, so it does not insert a missing key.
            Assert.Equal(1, DBService.SetSystemConfigItem("LineSpeed", "12"));
            Assert.Equal("12", DBService.GetSystemConfigItem("LineSpeed"));
            Assert.Equal(1, FinishProdDBService.SetSystemConfigItem("LineSpeed", "15"));
            Assert.Equal("15", FinishProdDBService.GetSystemConfigItem("LineSpeed"));
            // A key with no row reads back as an empty string, not null.
            Assert.Equal("", FinishProdDBService.GetSystemConfigItem("Missing"));
            Assert.Equal(0, DBService.SetSystemConfigItem("Missing", "1"));
        }
    }
}
