/*
 * Describes one PLC point by id, number and address. PlcValueLength is text, while PlcDataType is
 * an int code.
 */
namespace CentralControl.BaseData
{
    /// <summary>
    /// PLC点位 (basedata_plcsetting)
    /// </summary>
    public class PlcSetting
    {
        public int Id { get; set; }
        public string PlcNo { get; set; }
        public string PlcAddress { get; set; }
        public string PlcValueLength { get; set; }
        public int PlcDataType { get; set; }
    }
}
