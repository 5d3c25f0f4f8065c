/*
 * Links a parent material number to a child material number under a version. The MaterialInfo
 * references stay null unless filled.
 */
namespace CentralControl.BaseData
{
    /// <summary>
    /// Bom关系 (base_materialinfobom)
    /// </summary>
    public class MaterialBom
    {
        public string Id { get; set; }
        public string MaterialNo { get; set; }
        public MaterialInfo ParentMaterialInfo { get; set; }
        public string ChildMaterialNo { get; set; }
        public MaterialInfo ChildMaterialInfo { get; set; }
        public string Version { get; set; }
    }
}
