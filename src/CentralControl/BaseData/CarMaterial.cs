/*
 * Describes one material loaded on a car, keyed by an int id and carNo, with creation and
 * modification audit fields.
 */
namespace CentralControl.BaseData
{
    /// <summary>
    /// 小车物料 (data_carmaterial)
    /// </summary>
    public class CarMaterial
    {
        public int id { get; set; }
        public string carNo { get; set; }
        public string materialNo { get; set; }
        public string materialNm { get; set; }
        public string materialBarno { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Create and modify times are text, not DateTime, so their format is whatever the writer
        /// supplies.
        /// </summary>
        public string CreateTime { get; set; }
        public int CreateId { get; set; }
        public string CreateBy { get; set; }
        public string ModifyTime { get; set; }
        public int ModifyId { get; set; }
        public string ModifyBy { get; set; }
    }
}
