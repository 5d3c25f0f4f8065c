/*
 * Carries a work order id, product code and rfid, all as strings, with no logic.
 */
namespace PELDEREL.Models.Model.FoamingMac
{
    /// <summary>
    /// 进站数据
    /// </summary>
    public class FoamingMacModel
    {
        public string workorder_id { get; set; }
        public string product_code { get; set; }
        public string rfid { get; set; }
    }
}
