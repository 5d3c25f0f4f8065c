/*
 * Describes one product carried by a car; it is the row type that the example inserts and lists by
 * carNo.
 */
namespace CentralControl.BaseData
{
    /// <summary>
    /// 小车产品 (data_carproduct)
    /// </summary>
    public class CarProduct
    {
        public int id { get; set; }
        public string carNo { get; set; }
        public string productNo { get; set; }
        public string productNm { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Times are text here; the example fills CreateTime as yyyy-MM-dd HH:mm:ss.
        /// </summary>
        public string CreateTime { get; set; }
        public int CreateId { get; set; }
        public string CreateBy { get; set; }
        public string ModifyTime { get; set; }
        public int ModifyId { get; set; }
        public string ModifyBy { get; set; }
    }
}
