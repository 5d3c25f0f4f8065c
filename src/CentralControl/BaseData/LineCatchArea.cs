/*
 * Describes one line-side area by id, AreaNo and AreaNm, the line and material it belongs to, int
 * AreaType and AreaStorageType codes, and MaxNumber.
 */
namespace CentralControl.BaseData
{
    /// <summary>
    /// 线边区域 (basedata_linecatcharea)
    /// </summary>
    public class LineCatchArea
    {
        public int Id { get; set; }
        public string AreaNo { get; set; }
        public string AreaNm { get; set; }
        public string LineNo { get; set; }
        public string MaterialNo { get; set; }
        public string MaterialNm { get; set; }
        public int AreaType { get; set; }
        public int MaxNumber { get; set; }
        public int AreaStorageType { get; set; }
    }
}
