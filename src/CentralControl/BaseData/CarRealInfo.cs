/*
 * Gathers the live state of one car. Its position is held both as node and area ids and as
 * resolved NodeSetting and LineCatchArea objects, together with counts, Is fields, times and the
 * loaded materials and products. Nothing here fills the object references or the lists, so they
 * stay null until a caller sets them.
 */
using System;
using System.Collections.Generic;

namespace CentralControl.BaseData
{
    /// <summary>
    /// 小车实时信息 (basedata_carrealinfo)
    /// </summary>
    public class CarRealInfo
    {
        public int Id { get; set; }
        public string CarNo { get; set; }
        public string MaterialNo { get; set; }
        public string MaterialBarNo { get; set; }
        public int CurrNodeId { get; set; }
        public string CurrNodeNo { get; set; }
        public NodeSetting CurrNodeSetting { get; set; }
        public int LocatorNodeId { get; set; }
        public LineCatchArea ProLocatorArea { get; set; }
        public int LocatorId { get; set; }
        public LineCatchArea LocatorArea { get; set; }
        public string LineAreaNo { get; set; }
        public int OffMaterialId { get; set; }
        public int Number { get; set; }
        public int HadNumber { get; set; }
        /// <summary>
        /// The Is fields are ints, not bools, so any int value can be stored in them.
        /// </summary>
        public int IsOver { get; set; }
        public int IsOutLocator { get; set; }
        public int IsProOutLocator { get; set; }
        public DateTime OptDt { get; set; }
        public DateTime OutLocatorDt { get; set; }
        public string TimeStr { get; set; }
        public List<CarMaterial> LoadingMaterial { get; set; }
        public List<CarProduct> LoadingProduct { get; set; }
    }
}
