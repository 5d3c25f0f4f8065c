/*
 * Checks that both services load materials and BOM links from MySQL and join them by material
 * number. Before each test the constructor empties both tables and seeds three materials and one
 * BOM row linking FIN-1 to BOX-1. One of the materials has is_delete = 1, and one is stored as
 * lowercase 'fin-1 ' with a trailing space.
 */
using System.Collections.Generic;
using System.Linq;
using CentralControl.BaseData;
using CentralControl.DBDAO;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class MaterialTests
    {
        public MaterialTests()
        {
            Databases.ClearMySql("base_materialinfo", "base_materialinfobom");
            Databases.MySql(@"insert into base_materialinfo(Id, material_no, material_name, is_delete) values
                ('6f1c7c5e-0000-4000-8000-000000000001', 'fin-1 ', 'Finished', 0),
                ('6f1c7c5e-0000-4000-8000-000000000002', 'BOX-1', 'Box', 0),
                ('6f1c7c5e-0000-4000-8000-000000000003', 'FIN-OLD', 'Old', 1)");
            Databases.MySql("insert into base_materialinfobom(materiel_finish_no, materiel_box_no, Version) values ('FIN-1', 'BOX-1', 'V2')");
        }

        [Fact]
        public void MaterialsAreFilteredAndBomLinksParentAndChild()
        {
            foreach (var getMaterials in new System.Func<string, List<MaterialInfo>>[] { DBService.GetMaterialInfoList, FinishProdDBService.GetMaterialInfoList })
            {
                List<MaterialInfo> all = getMaterials("");
                // An empty condition returns all three rows, including the one with is_delete = 1.
                Assert.Equal(3, all.Count);
                // The stored 'fin-1 ' is expected back as FIN-1, trimmed and upper-cased, with its
                // Guid Id intact.
                Assert.Contains(all, m => m.MaterialNo == "FIN-1" && m.Id.ToString().EndsWith("001"));
                // A condition applies the is_delete filter too.
                Assert.Equal(new[] { "FIN-1" }, getMaterials(" and material_no like 'fin%'").Select(m => m.MaterialNo));
            }

            List<MaterialInfo> materials = DBService.GetMaterialInfoList("");
            foreach (var getBom in new System.Func<string, List<MaterialInfo>, List<MaterialBom>>[] { DBService.GetMaterialBomList, FinishProdDBService.GetMaterialBomList })
            {
                // Both BOM loaders resolve the parent and child numbers against the passed
                // material list. The parent FIN-1 only matches the stored 'fin-1 ' after it has
                // been normalised.
                MaterialBom bom = getBom("", materials).Single();
                Assert.Equal("FIN-1", bom.MaterialNo);
                Assert.Equal("Finished", bom.ParentMaterialInfo.MaterialNm);
                Assert.Equal("BOX-1", bom.ChildMaterialNo);
                Assert.Equal("Box", bom.ChildMaterialInfo.MaterialNm);
                Assert.Equal("V2", bom.Version);
                // The condition reaches the BOM query. No V1 row exists, so the result is an empty
                // list, not null.
                Assert.Empty(getBom("Version = 'V1'", materials));
            }
        }
    }
}
