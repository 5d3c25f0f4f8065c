namespace CentralControl.BaseData
{
    /// <summary>
    /// 上下线映射记录 (basedata_offproductinfo)
    /// </summary>
    public class OffProductInfo
    {
        public string ProductBarno { get; set; }
        public string MaterialNo { get; set; }
        public int LineNo { get; set; }
    }
}
