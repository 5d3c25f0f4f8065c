/*
 * Holds one order plan: a string id and orderNo, product code and description, an int amount,
 * PlanOrder and planState, a start time, and up and down amounts.
 */
using System;

namespace CentralControl.BaseData
{
    /// <summary>
    /// 订单计划 (base_orderinfo)
    /// </summary>
    public class Orderplan
    {
        public string id { get; set; }
        public string orderNo { get; set; }
        public string productCode { get; set; }
        public string productDesc { get; set; }
        public int amount { get; set; }
        public int PlanOrder { get; set; }
        public int planState { get; set; }
        public DateTime planStartTime { get; set; }
        public int upAmount { get; set; }
        public int downAmount { get; set; }
    }
}
