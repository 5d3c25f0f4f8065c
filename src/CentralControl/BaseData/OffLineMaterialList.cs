/*
 * Holds one scanned material row: material and product bar numbers, an int line number, a car
 * code, a count and int state fields, plus audit data.
 */
using System;

namespace CentralControl.BaseData
{
    /// <summary>
    /// 下线扫描物料 (basedata_offlinemateriallist 及其明细、历史表)
    /// </summary>
    public class OffLineMaterialList
    {
        public int Id { get; set; }
        public string MaterialNo { get; set; }
        public string MaterialDes { get; set; }
        public string ProductBarNo { get; set; }
        public int LineNo { get; set; }
        public string CarCode { get; set; }
        public int Number { get; set; }
        public int IsOver { get; set; }
        /// <summary>
        /// IsDeleted is an int here while CarMaterial and CarProduct use bool, and the times are
        /// DateTime rather than text.
        /// </summary>
        public int IsDeleted { get; set; }
        public int LeftNoData { get; set; }
        public int RightNoData { get; set; }
        public DateTime CreateTime { get; set; }
        public int CreateId { get; set; }
        public string CreateBy { get; set; }
        public DateTime ModifyTime { get; set; }
        public int ModifyId { get; set; }
        public string ModifyBy { get; set; }
    }
}
