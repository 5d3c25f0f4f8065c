/*
 * Plain data object for one detail row with the same properties, types and del_flag default as
 * MesTableFirstInspectionDetialModel, but with no shared base type between the two.
 */
namespace PELDEREL.Data.DBService
{
    public class MesTableSelfDetialModel
    {
        public string id { get; set; }//ID
        public string belong_to { get; set; }//所属自检表
        public string remark { get; set; }//备注
        public string bz { get; set; }//标准
        public string factory_code { get; set; }//工厂代码
        public string check_time_s { get; set; }//检验时间
        /// <summary>
        /// check_time_e, like check_time_s, is held as a string, so no date or time format is
        /// enforced here.
        /// </summary>
        public string check_time_e { get; set; }
        public string del_flag { get; set; } = "0";//删除标志
        public string check_result { get; set; }//检验结果
        public string info_code { get; set; }//物料代码
        public string info_name { get; set; }//物料名称
        public int table_line { get; set; }//表格行数
        public int index { get; set; }//序列号
    }
}
