/*
 * Configures one process node: its number, description, type and line area, the LocalThriftip,
 * LocalThriftport and ServerThriftport values, and int switches.
 */
namespace CentralControl.BaseData
{
    /// <summary>
    /// 工序节点 (basedata_nodesetting)
    /// </summary>
    public class NodeSetting
    {
        public int Id { get; set; }
        public string NodeNo { get; set; }
        public string NodeDesc { get; set; }
        public int NodeType { get; set; }
        public int LineAreaId { get; set; }
        public LineCatchArea LineCatchArea { get; set; }
        public string LocalThriftip { get; set; }
        public int LocalThriftport { get; set; }
        public int ServerThriftport { get; set; }
        public int IsStaticNumber { get; set; }
        public int IsClearCar { get; set; }
        /// <summary>
        /// Only the first PLC has an id field. The five PlcSetting references and LineCatchArea
        /// stay null until a caller sets them.
        /// </summary>
        public int PlcId1 { get; set; }
        public PlcSetting PlcSetting1 { get; set; }
        public PlcSetting PlcSetting2 { get; set; }
        public PlcSetting PlcSetting3 { get; set; }
        public PlcSetting PlcSetting4 { get; set; }
        public PlcSetting PlcSetting5 { get; set; }
    }
}
