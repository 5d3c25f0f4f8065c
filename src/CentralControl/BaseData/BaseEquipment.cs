/*
 * Holds one equipment row as plain settable properties, with no logic, checks or defaults beyond
 * those of the types: text fields start null and numeric ones start at zero.
 */
namespace CentralControl.BaseData
{
    /// <summary>
    /// 设备 (base_equipment)
    /// </summary>
    public class BaseEquipment
    {
        public int EquipmentId { get; set; }
        public string EquipmentCode { get; set; }
        public string EquipmentName { get; set; }
        public string EquipmentBrand { get; set; }
        public string EquipmentSpec { get; set; }
        /// <summary>
        /// EquipmentId is an int while the type and workshop ids are long, so values copied between
        /// them need care with range.
        /// </summary>
        public long EquipmentTypeId { get; set; }
        public string EquipmentTypeCode { get; set; }
        public string EquipmentTypeName { get; set; }
        public long WorkshopId { get; set; }
        public string WorkshopCode { get; set; }
        public string WorkshopName { get; set; }
        public string Status { get; set; }
        public string Remark { get; set; }
        public string Attr1 { get; set; }
        public string Attr2 { get; set; }
        public string Attr3 { get; set; }
        public string Attr4 { get; set; }
        public string CreateBy { get; set; }
        public string UpdateBy { get; set; }
        public string WorkshopSection { get; set; }
        public string EquipmentLocation { get; set; }
    }
}
