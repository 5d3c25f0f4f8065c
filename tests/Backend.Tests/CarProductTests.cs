/*
 * Checks that car products added through DBService come back with all their fields and can be
 * filtered by car number with a raw SQL condition. It also checks that they are deleted per car.
 * The table is emptied before each test, so the unfiltered FinishProdDBService list sees exactly
 * the three rows added here.
 */
using System.Linq;
using CentralControl.BaseData;
using CentralControl.DBDAO;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class CarProductTests
    {
        public CarProductTests()
        {
            Databases.ClearMySql("data_carproduct");
        }

        [Fact]
        public void AddedProductsAreListedByCarAndDeletedWithIt()
        {
            int first = DBService.AddCarProduct(new CarProduct { carNo = "C1", productNo = "P1", productNm = "Panel", CreateTime = "2026-01-02 03:04:05", CreateId = 7, CreateBy = "li" });
            int second = DBService.AddCarProduct(new CarProduct { carNo = "C1", productNo = "P2", productNm = "Frame" });
            DBService.AddCarProduct(new CarProduct { carNo = "C2", productNo = "P3" });

            var list = DBService.GetCarProductList("carNo = 'C1'");
            Assert.Equal(new[] { "P1", "P2" }, list.Select(p => p.productNo).OrderBy(p => p));
            CarProduct panel = list.Single(p => p.productNo == "P1");
            Assert.Equal(first, panel.id);
            // Ids grow with each insert, so the second product's id is larger than the first.
            Assert.True(second > first);
            Assert.Equal("2026-01-02 03:04:05", panel.CreateTime);
            Assert.Equal(7, panel.CreateId);
            Assert.False(panel.IsDeleted);
            Assert.Equal(3, FinishProdDBService.GetCarProductList("").Count);

            Assert.True(DBService.DeleteCarProductByCarNo("C1"));
            Assert.Empty(DBService.GetCarProductList("carNo = 'C1'"));
            // A second delete finds no C1 rows and returns false, so the result tells whether
            // anything was removed.
            Assert.False(DBService.DeleteCarProductByCarNo("C1"));
        }
    }
}
