/*
 * Reads drying-room equipment data from SQL Server through the shared
 * `netClientDBHelper.getDataSet` helper, using three independent queries. One lists equipment of
 * type 'equ_type_hf' whose codes appear in a comma-separated list. One returns a device's recent
 * drying-house records, capped by a count stored in its 'Intheoven' attached row. One returns a
 * device's temperature and humidity values. Each method returns the first result table, or null
 * when no table or no rows come back, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PELDEREL.Data.DBService
{
    /// <summary>
    /// 拉丝工艺，下移烘干房
    /// </summary>
    public class DringRoomService
    {
        /// <summary>
        /// 获取所有烘干房
        /// </summary>
        /// <returns></returns>
        public DataTable GetDringRoomInfo(string list)
        {
            // Split keeps empty entries, so "A,,B" gives three values, one of them an empty
            // string, and each value becomes its own parameter.
            string[] arrString= list.Split(',');
            string strs = "";
            List<SqlParameter> parameters = new List<SqlParameter>();
            foreach (string str in arrString)
            {
                // Names follow the list's running count, so "A,B" gives @code0 and @code1 and the
                // IN clause reads (@code0,@code1).
                string name = "@code" + parameters.Count;
                strs = strs + name + ",";
                parameters.Add(new SqlParameter(name, str));
            }
            // Trim drops the trailing comma the loop leaves after the last name.
            strs = "(" + strs.Trim(',') + ")";
            string sql= "select equipment_code as quipCode,equipment_name as quipName,equipment_type_code from base_equipment WITH (NOLOCK) where equipment_type_code = 'equ_type_hf' and equipment_code in "+strs+"  order by create_time";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(sql, parameters.ToArray());
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else
                return null;
        }

        /// <summary>
        /// 查询烘干房所有信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetDringRoomData(string  devicecode,int inout)
        {
            string sql = "SELECT * FROM [dbo].[base_equipment_attached] WITH (NOLOCK) where device_code=@devicecode and property='Intheoven' ;";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(sql, new SqlParameter("@devicecode", (object)devicecode ?? DBNull.Value));
            // Column index 5 of the first 'Intheoven' row for this device sets how many recent
            // records the next query returns through TOP. A device without that row has none.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;
            // This cell's text is placed right after TOP, so it must read as a row count for the
            // second query to run.
            string table= ds.Tables[0].Rows[0][5].ToString();

            // inout is formatted into a quoted type filter, so 1 gives type = '1'; ROW_NUMBER
            // counts from the newest record, matching the outer order.
            string sql2 = string.Format("SELECT TOP {0} ROW_NUMBER() OVER (ORDER BY dry.create_time desc) AS RowNumber,rfid_no,device_code,type,dry.create_time,dry.update_time,factory_no,dry.workorder_code,material_code,product_name FROM [dbo].[mes_dryinghouse_info] dry WITH (NOLOCK)\r\nLEFT JOIN pro_order_workorder workorder WITH (NOLOCK) on dry.workorder_code = workorder.workorder_code where device_code = @devicecode and type = '{1}' and dry.del_flag='0'  order by dry.create_time desc ;",table, inout);
            DataSet ds2 = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(sql2, new SqlParameter("@devicecode", (object)devicecode ?? DBNull.Value));
            if (ds2 != null && ds2.Tables.Count > 0 && ds2.Tables[0].Rows.Count > 0)
                return ds2.Tables[0];
            else
                return null;
        }

        /// <summary>
        /// 温度湿度
        /// </summary>
        /// <param name="devicecode"></param>
        /// <returns></returns>
        public DataTable GetTemperAndHumilly(string devicecode)
        {
            // Null values come back as 0, and the single unnamed column carries no property label;
            // with no ORDER BY, the order of the temperature and humidity rows is not set by this
            // query.
            string sql = "select isnull(isvalue,0) from  base_equipment_attached WITH (NOLOCK) where device_code = @devicecode and (property='temperature' or property = 'humidity')  ; ";

            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(sql, new SqlParameter("@devicecode", (object)devicecode ?? DBNull.Value));
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else
                return null;
        }



    }
}
