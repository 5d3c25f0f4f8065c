/*
 * Holds one attached property of a device by device_type and device_code, with explain, isvalue
 * and last_update_time, all kept as strings.
 */
namespace PELDEREL.Models.Model
{
    /// <summary>
    /// 设备附属点位 (base_equipment_attached)
    /// </summary>
    public class BaseEquipmentAttached
    {
        public string id { get; set; }
        public string device_type { get; set; }
        public string device_code { get; set; }
        public string property { get; set; }
        public string explain { get; set; }
        public string isvalue { get; set; }
        public string last_update_time { get; set; }
    }
}
