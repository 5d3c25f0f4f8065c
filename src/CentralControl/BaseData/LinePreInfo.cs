/*
 * Describes one line preset by its number and its start and end numbers, with AllNeedTime and
 * RunType as plain ints.
 */
namespace CentralControl.BaseData
{
    /// <summary>
    /// 产线预设 (basedata_linepreinfo)
    /// </summary>
    public class LinePreInfo
    {
        public int Id { get; set; }
        public string LinePreNo { get; set; }
        public string LineStartNo { get; set; }
        public string LineEndNo { get; set; }
        public int AllNeedTime { get; set; }
        public int RunType { get; set; }
    }
}
