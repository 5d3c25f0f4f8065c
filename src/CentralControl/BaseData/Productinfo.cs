/*
 * Records a product by bar number and material number, with an int IsDeleted and DateTime audit
 * fields. Unlike OffProductInfo, it has no line number.
 */
using System;

namespace CentralControl.BaseData
{
    /// <summary>
    /// 产品记录 (basedata_productinfo)
    /// </summary>
    public class Productinfo
    {
        public string ProductBarno { get; set; }
        public string MaterialNo { get; set; }
        public int IsDeleted { get; set; }
        public DateTime CreateTime { get; set; }
        public int CreateId { get; set; }
        public string CreateBy { get; set; }
        public DateTime ModifyTime { get; set; }
        public int ModifyId { get; set; }
        public string ModifyBy { get; set; }
    }
}
