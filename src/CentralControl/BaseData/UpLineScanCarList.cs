/*
 * Holds one scan row for a car: material and product material numbers, material bar code, a count
 * and an int IsOver. LineNo is text here but an int elsewhere.
 */
namespace CentralControl.BaseData
{
    /// <summary>
    /// 上线扫描小车 (basedata_uplinescancarlist)
    /// </summary>
    public class UpLineScanCarList
    {
        public int Id { get; set; }
        public string MaterialNo { get; set; }
        public string CarNo { get; set; }
        public string MaterialBarCode { get; set; }
        public string ProductMaterialNo { get; set; }
        public string LineNo { get; set; }
        public int Number { get; set; }
        public int IsOver { get; set; }
    }
}
