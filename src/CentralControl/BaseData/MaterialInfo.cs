/*
 * Names a material by number and name, keyed by a Guid rather than an int.
 */
using System;

namespace CentralControl.BaseData
{
    /// <summary>
    /// 物料 (base_materialinfo)
    /// </summary>
    public class MaterialInfo
    {
        public Guid Id { get; set; }
        public string MaterialNo { get; set; }
        public string MaterialNm { get; set; }
    }
}
