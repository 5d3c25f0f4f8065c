/*
 * Links a preceding node to a following node by id, with an int NodeValue and optional NodeSetting
 * objects for each end.
 */
namespace CentralControl.BaseData
{
    /// <summary>
    /// 工序关系 (basedata_nodeprecuss)
    /// </summary>
    public class NodePrecuss
    {
        public int Id { get; set; }
        public int PreNodeId { get; set; }
        public int AfterNodeId { get; set; }
        public int NodeValue { get; set; }
        public NodeSetting PreNodeSetting { get; set; }
        public NodeSetting AfterNodeSetting { get; set; }
    }
}
