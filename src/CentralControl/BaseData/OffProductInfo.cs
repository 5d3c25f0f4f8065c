/*
 * Maps a product bar number to a material number on an int line, with an int IsDeleted and
 * DateTime audit fields. It has no separate id property.
 */
using System;

namespace CentralControl.BaseData
{
    /// <summary>
    /// 上下线映射记录 (basedata_offproductinfo)
    /// </summary>
    public class OffProductInfo
    {
        public string ProductBarno { get; set; }
        public string MaterialNo { get; set; }
        public int LineNo { get; set; }
        public int IsDeleted { get; set; }
        public DateTime CreateTime { get; set; }
        public int CreateId { get; set; }
        public string CreateBy { get; set; }
        public DateTime ModifyTime { get; set; }
        public int ModifyId { get; set; }
        public string ModifyBy { get; set; }
    }
}
