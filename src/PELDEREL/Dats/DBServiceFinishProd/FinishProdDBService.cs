using System;
using System.Collections.Generic;
using System.Linq;
using CentralControl.BaseData;
using CommonFunc.Tools;
using CommonFunc;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using MySql.Data.MySqlClient;

namespace PELDEREL.Dats.DBServiceFinishProd
{
    /// <summary>
    /// 进站数据处理类
    /// </summary>
    public class FinishProdDBService
    {
               /// <summary>
        /// 根据指定SQL语句获取数据
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public static List<CarProduct> GetCarProductList(string strWhere)
        {

            // Builds the data_carproduct query, in which DATE_FORMAT turns both time columns into
            // 'yyyy-MM-dd HH:mm:ss' text, so CreateTime and ModifyTime reach the model as strings
            // rather than DateTime values.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("select");
            databaseString.Append(" id, carNo, productNo, productNm, IsDeleted, DATE_FORMAT(CreateTime,'%Y-%m-%d %H:%i:%s') CreateTime, " +
                "CreateId, CreateBy, DATE_FORMAT(ModifyTime,'%Y-%m-%d %H:%i:%s') ModifyTime, ModifyId, ModifyBy");
            databaseString.Append("  from data_carproduct");
            // strWhere is placed verbatim after WHERE, so it must be a complete condition with its
            // own quoting, for example carNo='12'; a null, empty or whitespace-only value adds no
            // WHERE and every row of the table is returned.
            if (!string.IsNullOrWhiteSpace(strWhere))
                databaseString.Append(" where " + strWhere);

            // The list is created before the query, so an empty result gives an empty list and
            // never null.
            List<CarProduct> modelList = new List<CarProduct>();

            DataSet databaseSet = DbHelperSQLServer.Query(databaseString.ToString());
            // Each row becomes one CarProduct, and every column is checked against DBNull first,
            // so a NULL column leaves the model property at its default instead of throwing in a
            // Convert call.
            if (databaseSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow databaseRow in databaseSet.Tables[0].Rows)
                {
                    CarProduct model = new CarProduct();

                    if (databaseRow["id"] != DBNull.Value)
                    {
                        model.id = Convert.ToInt32(databaseRow["id"]);
                    }

                    if (databaseRow["carNo"] != DBNull.Value)
                    {
                        model.carNo = Convert.ToString(databaseRow["carNo"]);
                    }

                    if (databaseRow["productNo"] != DBNull.Value)
                    {
                        model.productNo = Convert.ToString(databaseRow["productNo"]);
                    }

                    if (databaseRow["productNm"] != DBNull.Value)
                    {
                        model.productNm = Convert.ToString(databaseRow["productNm"]);
                    }

                    if (databaseRow["IsDeleted"] != DBNull.Value)
                    {
                        // The flag is true for any value whose text is not exactly "False": a
                        // boolean column read as False gives false, and True gives true.
                        model.IsDeleted = databaseRow["IsDeleted"].ToString() != "False";
                    }

                    if (databaseRow["CreateTime"] != DBNull.Value)
                    {
                        model.CreateTime = Convert.ToString(databaseRow["CreateTime"]);
                    }

                    if (databaseRow["CreateId"] != DBNull.Value)
                    {
                        model.CreateId = Convert.ToInt32(databaseRow["CreateId"]);
                    }

                    if (databaseRow["CreateBy"] != DBNull.Value)
                    {
                        model.CreateBy = Convert.ToString(databaseRow["CreateBy"]);
                    }

                    if (databaseRow["ModifyTime"] != DBNull.Value)
                    {
                        model.ModifyTime = Convert.ToString(databaseRow["ModifyTime"]);
                    }

                    if (databaseRow["ModifyId"] != DBNull.Value)
                    {
                        model.ModifyId = Convert.ToInt32(databaseRow["ModifyId"]);
                    }

                    if (databaseRow["ModifyBy"] != DBNull.Value)
                    {
                        model.ModifyBy = Convert.ToString(databaseRow["ModifyBy"]);
                    }

                    // Rows are added in the order the database returns them; the query has no
                    // ORDER BY, so that order is not fixed.
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 根据指定SQL语句获取数据
        /// </summary>
        /// <param name="userID">userID</param>
        /// <returns></returns>
        public DataTable GetUserInfoFromCloudServer(string userID)
        {
            // Looks up a user by user_name among rows whose del_flag is '0'; unlike the other
            // T-SQL readers here, this one goes through Utils.clientDBHelper rather than
            // netClientDBHelper.
            string sql = "SELECT user_name,nick_name,sex FROM [dbo].[sys_user] where del_flag = '0' and user_name = @userID";
            // A null userID is sent as an empty string, which matches only a user row whose name
            // is empty.
            DataSet ds = CommonFunc.Tools.Utils.clientDBHelper.getDataSet(sql, new SqlParameter("@userID", userID ?? ""));
            // The checks run in order, so a null DataSet, a DataSet without tables and a table
            // with zero rows all give null; callers see a table only when at least one user
            // matched.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 生成打卡记录
        /// </summary>
        /// <param name="userID">userID</param>
        public bool InsertAttendanceRecord(string userID, string userName, string sex, string deviceCode)
        {
            // The shift window is stored as one text value joined with a hyphen: Start_Time
            // "08:00" and End_Time "17:00" give "08:00-17:00" in attendance_time.
            string time = CommonFunc.LoginUser.Start_Time + "-" + CommonFunc.LoginUser.End_Time;
            // Every caller-supplied value goes through SqlText before being placed in quotes. The
            // id comes from Common.GetUUID, start_time and create_time come from the server clock,
            // attendance_status and age are fixed literals, and work_hours starts at 0.
            // attendance_date is GetDate converted with style 120 and cut to ten characters, which
            // keeps only the yyyy-mm-dd part; end_time and end_addr stay null until
            // UpdateAttendanceRecord fills them.
            string str =
                $@" INSERT INTO [dbo].[mes_attendance_records] 
		([id], [user_id], [user_name], [attendance_status], [sex], [age], 
		[id_number], [start_time], [start_addr], [end_time], [end_addr], [attendance_time], 
		[attendance_date], [work_hours], [create_time]) 
		VALUES 
		('{CommonFunc.Common.GetUUID()}', '{SqlText(userID)}', '{SqlText(userName)}', '正常', '{SqlText(sex)}', 18, 
		null, GetDate(), '{SqlText(deviceCode)}', null, null, '{SqlText(time)}', 
		CONVERT(VARCHAR(10), GetDate() , 120), 0, GetDate());";
            // The insert counts as successful when at least one row was affected; a zero or
            // negative count returns false.
            int count = Utils.netClientDBHelper.executeUpdate(str);
            return count > 0;
        }

        /// <summary>
        /// 更新打卡记录
        /// </summary>
        /// <param name="userID">userID</param>
        public bool UpdateAttendanceRecord(string userID, string deviceCode){
             // Closes every record for this user, started on this device and dated today, by the
             // same ten-character style-120 date used on insert. work_hours is the whole minutes
             // between start_time and now divided by 60.00 and cast to DECIMAL(12,2): 135 minutes
             // give 2.25 and 100 minutes give 1.67. Calling it again overwrites end_time and
             // recomputes the hours from the same start.
             string str =
                $@" UPDATE mes_attendance_records set end_time = GETDATE(),end_addr = '{SqlText(deviceCode)}',work_hours = Convert(DECIMAL(12,2),DATEDIFF((MINUTE), start_time,  GetDate()) / 60.00)
        where user_id = '{SqlText(userID)}' and start_addr = '{SqlText(deviceCode)}' and attendance_date = CONVERT(VARCHAR(10), GetDate() , 120)";
                // Returns true when at least one row was closed; false means no record matched
                // this user, device and day.
                int count = Utils.netClientDBHelper.executeUpdate(str);
            return count > 0;
        }

        /// <summary>
        /// 获取打卡记录
        /// </summary>
        /// <param name="deviceCode">deviceCode</param>
        public DataTable GetAttendanceRecord(string deviceCode){
            // Returns today's records started on the device, plus a diff column holding hours
            // elapsed since start_time, computed the same way as work_hours: a record started 90
            // minutes ago shows 1.50.
            string str = @" select id,	user_id,	user_name,	attendance_status,	sex,	age,
    id_number,	start_time,	start_addr,	end_time,	end_addr,	attendance_time,
	attendance_date,	work_hours,	create_time,Convert(DECIMAL(12,2),DATEDIFF((MINUTE), start_time,  GetDate()) / 60.00) as diff
    from mes_attendance_records where start_addr = @deviceCode and attendance_date = CONVERT(VARCHAR(10), GetDate() , 120)";
            // A null deviceCode is sent as an empty string and only matches rows whose start_addr
            // is empty.
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str, new SqlParameter("@deviceCode", deviceCode ?? ""));
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 判断是否已打卡
        /// </summary>
        /// <param name="deviceCode">deviceCode</param>
        public DataTable GetExistAttendanceRecord(string deviceCode){
            // Runs the same filter as GetAttendanceRecord without the diff column; a non-null
            // result means the device has at least one record dated today.
            string str = $@" select id,	user_id,	user_name,	attendance_status,	sex,	age,
    id_number,	start_time,	start_addr,	end_time,	end_addr,	attendance_time,
	attendance_date,	work_hours,	create_time
    from mes_attendance_records where start_addr = @deviceCode and attendance_date = CONVERT(VARCHAR(10), GetDate() , 120)";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str, new SqlParameter("@deviceCode", deviceCode ?? ""));
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取历史操作记录
        /// </summary>
        /// <param name="deviceCode">sitecode</param>
        /// <returns></returns>
        public DataTable GetOperationRecord(string deviceCode)
        {
            // Reads the whole operation history of a device with no date limit and no ORDER BY, so
            // row order is whatever the server returns.
            string sql = " select user_id,user_name,operation_type,operation_time,operation_desc,old_value,new_value,device_code,remark,order_code from mes_operation_log where device_code = @deviceCode";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(sql, new SqlParameter("@deviceCode", deviceCode ?? ""));
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取历史报工记录
        /// </summary>
        /// <param name="deviceCode">sitecode</param>
        /// <returns></returns>
        public DataTable GetCompleteHistoryList(string deviceCode)
        {
            // Returns report-work rows for the machine whose upload_time falls on today's date,
            // comparing the first ten characters of style-120 text on both sides; rows with a null
            // upload_time never match.
            string sql = "select \r\n" +
                "report_type, report_code, workorder_code, product_code, product_name, \r\n" +
                "spec, unit, quantity, quantity_feedback, quantity_qualified, quantity_unqualified, \r\n" +
                "user_name, nick_name, feedback_channel, feedback_time, record_user, status, \r\n" +
                "remark, work_time, machine_code, machine_name, team_code, shift_code, \r\n" +
                "create_by, create_time, update_time, update_by, upload_time, upload_status, \r\n" +
                "upload_msg, prod_type, use_man, work_center\r\n" +
                "from mes_report_work \r\n" +
                "where CONVERT(VARCHAR(10), upload_time , 120)= CONVERT(VARCHAR(10), GetDate() , 120)  and machine_code = @deviceCode";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(sql, new SqlParameter("@deviceCode", deviceCode ?? ""));
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取消耗清单
        /// </summary>
        /// <param name="workorder">workorder</param>
        /// <returns></returns>
        public DataTable GetCosumeData(string workorder)
        {
            // Lists the active detail lines (del_flag '0') whose parent_work_order is the given
            // order. The constant columns qty ('0') and remark (empty) are added so the returned
            // table already carries those two columns beside the database fields.
            string sql = 
                "select '0' as qty,'' as remark, workorder_code, material_code,material_name,detail.prod_type,material_spc,detail.unit,quantity,\r\n" +
                "detail.create_by,detail.create_time,detail.update_by,detail.update_time,locator,need_date,\r\n" +
                "recoil,fund_quanlity,detail.del_flag,parent_work_order\r\n" +
                "from mes_prepare_detail detail \r\n" +
                "LEFT JOIN mes_prepare pre on detail.prepare_id = pre.prepare_id\r\n" +
                "where detail.parent_work_order =@workorder and detail.del_flag = '0'";
            // A null workorder is sent as an empty string and only matches detail rows whose
            // parent_work_order is empty.
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(sql, new SqlParameter("@workorder", workorder ?? ""));
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取成本中心
        /// </summary>
        /// <returns></returns>
        public DataTable GetCostCenter()
        {
            // Reads the code and name of every sys_factory row whose f_type is 'c'; nothing is
            // passed in, so the result is the same for every caller.
            string sql = "select factory_code,factory_name from sys_factory where f_type = 'c'";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(sql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取工单批次
        /// </summary>
        /// <returns></returns>
        public DataTable piciGetCostCenter(string workorder)
        {
            // Despite the parameter name, the value is compared with workorder_id, not
            // workorder_code; only batches whose del_flag is '0' are returned.
            string sql = " SELECT batch_code FROM pro_order_workorder_batch WHERE workorder_id=@workorder AND del_flag='0'";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(sql, new SqlParameter("@workorder", workorder ?? ""));
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取工厂信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetFactoryInfo(string sitecode)
        {
            // Returns the factory_name for an exact factory_code match, or null when no factory
            // has that code.
            string sql = "select factory_name from sys_factory where factory_code = @sitecode";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(sql, new SqlParameter("@sitecode", sitecode ?? ""));
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 设置系统参数.
        /// </summary>
        /// <param name="settingno"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static int SetSystemConfigItem(string settingno,string val)
        {
            // Only updates an existing setting: when no row has that settingno, nothing is
            // inserted and the returned count is 0.
            string strSql =
                @" update basedata_systemconfig set   settingval=@val  where settingno=@settingno  ; ";
            MySqlParameter[] parameters = {
                    new MySqlParameter("@val", val ?? ""),
                    new MySqlParameter("@settingno", settingno ?? "")
                                   };
            // The return value is the affected-row count reported by the helper.
            return DbHelperSQLServer.ExecuteNonQuery(strSql, parameters);
        }

        /// <summary>
        /// 根据指定SQL语句获取数据
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public static List<MaterialBom> GetMaterialBomList(string strWhere,List<MaterialInfo> mlist)
        {
            // Column aliases such as CreateTime and ModifyTime are given here, but only Id, the
            // two material numbers and Version are copied into each MaterialBom below.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("select ");
            databaseString.Append(" Id, materiel_finish_no, materiel_box_no, Version, is_delete, DATE_FORMAT(create_time, '%Y-%m-%d %H:%i:%s') CreateTime,");
            databaseString.Append(" create_id CreateId, create_by CreateBy, DATE_FORMAT(modify_time, '%Y-%m-%d %H:%i:%s') ModifyTime, modify_id ModifyId, modify_by ModifyBy ");
            databaseString.Append("from base_materialinfobom");
            // strWhere is placed verbatim after WHERE, so it must be a full condition; blank input
            // returns every BOM row.
            if (!string.IsNullOrWhiteSpace(strWhere))
                databaseString.Append(" where " + strWhere);

            List<MaterialBom> modelList = new List<MaterialBom>();

            DataSet databaseSet = DbHelperSQLServer.Query(databaseString.ToString());
            if (databaseSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow databaseRow in databaseSet.Tables[0].Rows)
                {
                    MaterialBom model = new MaterialBom();
                    // Id is kept as text via ToString, so numeric and string keys both fit the
                    // string property.
                    if (databaseRow["Id"] != DBNull.Value)
                    {
                        model.Id = databaseRow["Id"].ToString();
                    }

                    if (databaseRow["materiel_finish_no"] != DBNull.Value)
                    {
                        model.MaterialNo = Convert.ToString(databaseRow["materiel_finish_no"]);
                        // The parent material is found by exact, case-sensitive comparison against
                        // mlist; GetMaterialInfoList stores material numbers trimmed and
                        // upper-cased, so a BOM value of " ab12" finds no match and leaves
                        // ParentMaterialInfo null. mlist must not be null once any row has a
                        // finish number, since FirstOrDefault throws ArgumentNullException on a
                        // null source.
                        model.ParentMaterialInfo = mlist.FirstOrDefault(t => t.MaterialNo == model.MaterialNo);
                    }

                    if (databaseRow["materiel_box_no"] != DBNull.Value)
                    {
                        model.ChildMaterialNo = Convert.ToString(databaseRow["materiel_box_no"]);
                        // The child material is looked up in the same list by the same exact
                        // comparison; a missing match leaves ChildMaterialInfo null without
                        // stopping the loop.
                        model.ChildMaterialInfo = mlist.FirstOrDefault(t => t.MaterialNo == model.ChildMaterialNo);
                    }

                    if (databaseRow["Version"] != DBNull.Value)
                    {
                        model.Version = Convert.ToString(databaseRow["Version"]);
                    }

                    
                    modelList.Add(model);
                }
            }
            // An empty result gives an empty list, not null.
            return modelList;
        }

        /// <summary>
        /// 获取系统参数
        /// </summary>
        /// <param name="settingno"></param>
        /// <returns></returns>
        public static string GetSystemConfigItem(string settingno )
        {
            // Reads a single setting value as a scalar.
            string strSql =
                @" select  settingval from   basedata_systemconfig   where settingno=@settingno  ; ";
            MySqlParameter[] parameters = {
                    new MySqlParameter("@settingno", settingno ?? "")
                                   };
            object content = DbHelperSQLServer.ExecuteScalar(strSql, parameters);
            // Convert.ToString turns both a null scalar (no such setting) and DBNull into an empty
            // string, so callers cannot tell a missing setting from an empty value.
            return Convert.ToString(content);
        }
        /// <summary>
        /// 清空车辆上的物料信息
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns></returns>
        public static int GetClearMaterial(string where)
        {
            // Blanks materialno and materialbarno on every row of basedata_carrealinfo; the
            // statement has no WHERE clause, so all cars are cleared at once.
            string strSql =
                $@" update basedata_carrealinfo set   materialno='',materialbarno=''  ; ";
            return DbHelperSQLServer.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 根据指定SQL语句清理临时表中的数据
        /// </summary>
        public static void NightClearOldData()
        {
            // Cut-offs are taken from the local clock, not the database clock, and written as
            // text: the offline material list keeps one day of rows and the six other tables keep
            // seven. Run at 02:00, offline rows created before 02:00 the previous day are deleted,
            // and the other tables lose rows older than 02:00 seven days earlier.
            string strSql =
                $@"delete from basedata_offlinemateriallist  where createtime <'{DateTime.Now.AddDays(-1):yyyy-MM-dd HH:mm:ss}';
                delete from basedata_offlinemateriallist_his where createtime < '{DateTime.Now.AddDays(-7):yyyy-MM-dd HH:mm:ss}';
                delete from sysnotices where createtime < '{DateTime.Now.AddDays(-7):yyyy-MM-dd HH:mm:ss}';
                delete from basedata_uplinescancarlist where createtime < '{DateTime.Now.AddDays(-7):yyyy-MM-dd HH:mm:ss}';
                delete from basedata_uplinemateriallist where createtime < '{DateTime.Now.AddDays(-7):yyyy-MM-dd HH:mm:ss}';
                delete from sysconfig_operatelog where createtime < '{DateTime.Now.AddDays(-7):yyyy-MM-dd HH:mm:ss}';
                delete from basedata_productinfo where createtime < '{DateTime.Now.AddDays(-7):yyyy-MM-dd HH:mm:ss}';

            ";
            // All seven DELETE statements are sent in one call as a single batch, and the
            // affected-row count is not returned to the caller.
            DbHelperSQLServer.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 清空线边区域里面的料盘
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns></returns>
        public static int CleartLineAreaMaterial(string where)
        {
            // Clears MaterialNo only on areas whose areatype is 4; MaterialNm and all other area
            // types are left as they are.
            string strSql =
                $@" update  basedata_linecatcharea set  MaterialNo='' where areatype=4 ";
            return DbHelperSQLServer.ExecuteNonQuery(strSql);
        }


        /// <summary>
        /// 设置指定线边料盘
        /// </summary>
        /// <param name="lineareaid">线边区域id</param>
        /// <returns></returns>
        public static int SetLineAreaMaterial(int lineareaid,string materialno,string materialnm)
        {
            // lineareaid is written into the SQL as integer text while the material values go in
            // as parameters; the returned count is 0 when no area has that id.
            string strSql =
                $@" update  basedata_linecatcharea set  MaterialNo=@materialno,MaterialNm=@materialnm where id={lineareaid}";
            MySqlParameter[] parameters = {
                    new MySqlParameter("@materialno", materialno ?? ""),
                    new MySqlParameter("@materialnm", materialnm ?? "")
                                   };
            return DbHelperSQLServer.ExecuteNonQuery(strSql, parameters);
        }

        /// <summary>
        /// 获取数据库时间
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns></returns>
        public static bool GetDBTime( string where)
        {
            // Works as a connection probe: the database time is fetched but only its presence
            // matters, so true means the helper returned a non-null scalar.
            string strSql =
                $@"select now();";
            object obj= DbHelperSQLServer.ExecuteScalar(strSql);
            if (obj !=null )
                return true;
            else 
                return false;
        }

        /// <summary>
        /// 清空下线扫描明细数据
        /// </summary>
        /// <returns></returns>
        public static int ClearScanOffMaterialDetailList()
        {
            // Deletes every row of the detail table, which resets the per-material total that
            // GetLocatorMaterialGroup counts from that table.
            string strSql =
                $@"delete from basedata_offlinemateriallist_detail;";
            return DbHelperSQLServer.ExecuteNonQuery(strSql);
        }

 
        /// <summary>
        /// 获取下线扫描分料盘数量
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns></returns>
        public static DataTable GetOffLocatorMaterialView(string where)
        {
            // Lists non-deleted offline rows oldest first, each with HadNumber from the car whose
            // carno equals the row's carcode; the left join keeps rows with no matching car and
            // gives them a null HadNumber.
            string strSql =
                $@" 
select  a.TrayCode,a.ProductBarNo,a.carcode,a.createtime,a.lineno,b.HadNumber
 from  basedata_offlinemateriallist a left join  basedata_carrealinfo b   on  a.carcode=b.carno
  where a.IsDeleted=0  order by a.createtime  

";
            DataSet ds = DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <returns></returns>
        public  DataTable GetUnitList()
        {
            // Returns open order splits (IsOver=0) whose est is on or after yesterday's date. The
            // CASE turns the four known line codes into display names (D3 becomes 'A线'), and any
            // other code gives NULL. ORDER BY a.line_code sorts by the raw code, not the display
            // name.
            string strSql =
                $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 order by a.line_code,a.est ";
            DataSet ds = DbHelperSQLServer.Query(strSql);
         
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetUnitList_new()
        {
            // Same filter and line mapping as GetUnitList, adding prod_desc and
            // production_sequence and using production_sequence as the last sort key, so orders
            // with equal line and est keep their planned sequence.
            string strSql =
                $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,a.prod_desc,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity,a.production_sequence FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 order by a.line_code,a.est,a.production_sequence ";
            DataSet ds = DbHelperSQLServer.Query(strSql);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }
     
        /// <summary>
        /// 获取入库信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetWareHouseList_new_new()
        {
            // Produces one row per material in base_cararea (excluding empty material numbers,
            // labelled '库中'), one per material in base_waitdownline (labelled '队列'), and one
            // grand-total row. The total adds both sums, with IFNULL making an empty table count
            // as 0: 30 in the car areas and 12 in the queue give 42. UNION removes only fully
            // identical rows, and the status label differs per part, so no part's rows are merged
            // with another's.
            string strSql =
                $@" SELECT materiel_no materielNo,SUM(materiel_num) materielNum,'库中' carStatus FROM base_cararea	
            where 1=1 and materiel_no <>''
             GROUP BY materielNo         
             union 
            SELECT materiel_no materielNo,sum(materiel_num) materielNum,'队列' carStatus  FROM base_waitdownline 
             group by materielNo 
             UNION 
             select '总计' materielNo, (SELECT IFNULL(SUM(IFNULL(materiel_num,0)),0) materielNum FROM base_cararea where 1 = 1 and materiel_no<>'')+(SELECT IFNULL(sum(IFNULL(materiel_num,0)),0) materielNum FROM 
             base_waitdownline ) materielNum,'总计' carStatus ";
            DataSet ds = DbHelperSQLServer.Query(strSql);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;

        }

        /// <summary>
        /// Lists work orders in status w1 with all their batch codes joined into one text column;
        /// UpdateSycnFlag later moves an order to w2.
        /// </summary>
        public DataTable GetWorkOrderList()
        {
            // The inner join keeps only orders that have at least one batch, and DISTINCT folds
            // the one-row-per-batch duplicates back to one row per order. FOR XML PATH('')
            // concatenates the batch codes with leading commas, and STUFF(...,1,1,'') removes the
            // first character: ',B1,B2' becomes 'B1,B2'.
            string sql = @"SELECT DISTINCT
	                        t1.workorder_code WorkOrderCode,
	                        t1.order_code OrderCode,
	                        t1.product_name ProductName,
	                        t1.product_spc ProductSpc,
	                        t1.quantity_split QuantitySplit,
	                        STUFF(
		                            ( SELECT ',' + t2.batch_code FROM pro_order_workorder_batch t2 WHERE t1.workorder_id = t2.workorder_id FOR XML PATH ( '' ) ),
		                            1,
		                            1,
		                            '' 
	                             ) AS BatchCode 
                            FROM
	                            pro_order_workorder t1
	                            INNER JOIN pro_order_workorder_batch t2 ON t1.workorder_id = t2.workorder_id 
	                            AND t1.status = 'w1'";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(sql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取工单计划信息
        /// </summary>
        /// <param name="deviceCode">设备编码</param>
        /// <param name="date">计划日期</param>
        /// <returns></returns>
        public DataTable GetWetPlanInfo(string deviceCode, string date)
        {
            // Returns the day's top-level work orders (parent_order '0') with shift, batch and QC
            // status, ordered by sort_no. Both the product date and @date are reduced to
            // ten-character style-120 text before comparing, so date must be text SQL Server can
            // convert. The line test is a substring match, so a deviceCode of 'L1' also matches
            // 'L10'. Because batch.del_flag = 0 sits in WHERE, orders without a live batch are
            // dropped despite the LEFT JOIN, and an order with several batches appears once per
            // batch. NOLOCK reads do not wait for other writers' locks.
            string str =
            "select workorder.factory_code,workorder.product_date as plan_time, workorder.workorder_id,workorder.workorder_code, product_code,product_name,\r\n" +
            "product_spc,shifts.shift_desc,prod_line_code,workorder.status,route_code,quantity_split,unit,workorder.shift_id ,batch.batch_code,batch.batch_quantity,sort_no, workorder.parent_order,batch.qc_status,batch.status as batchStatus,workorder_code_sap\r\n" +
            "from  pro_order_workorder workorder WITH (NOLOCK)\r\n" +
            "left JOIN base_shifts_t shifts WITH (NOLOCK) on workorder.shift_id = shifts.shift_id\r\n" +
            "left JOIN pro_order_workorder_batch batch WITH (NOLOCK) on workorder.workorder_id = batch.workorder_id  \r\n" +
            "where 1=1 and batch.del_flag = 0 and workorder.del_flag = 0 and \r\n" +
            "  workorder.parent_order ='0'"+
            " and CONVERT(VARCHAR(10), workorder.product_date , 120)= CONVERT(VARCHAR(10), @date , 120) and workorder.prod_line_code like '%' + @deviceCode + '%' order by sort_no";
            // Null arguments are sent as empty strings; an empty deviceCode turns the LIKE pattern
            // into '%%', which places no limit on the line.
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str,
                new SqlParameter("@date", date ?? ""),
                new SqlParameter("@deviceCode", deviceCode ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;

        }

        /// <summary>
        /// 获取子工单信息
        /// </summary>
        /// <param name="workorderID">父工单</param>
        /// <returns></returns>
        public DataTable GetSubOrderInfo(string workorderID)
        {
            // Returns the child work orders whose parent_order equals the given value, with their
            // shift description; no del_flag filter is applied here.
            string str =
            "select workorder.factory_code,workorder.product_date as plan_time, workorder.workorder_id,workorder.workorder_code, product_code,product_name,\r\n" +
            "product_spc,shifts.shift_desc,prod_line_code,workorder.status,route_code,quantity_split,unit,workorder.shift_id \r\n" +
            "from  pro_order_workorder workorder \r\n" +
            "left JOIN base_shifts_t shifts on workorder.shift_id = shifts.shift_id\r\n" +
            "where 1=1 and \r\n" +
            " workorder.parent_order =@workorderID";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str, new SqlParameter("@workorderID", workorderID ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;

        }

        /// <summary>
        /// 获取设备信息
        /// </summary>
        public List<BaseEquipment> GeteqmentInfo()
        {
            // The list is created first, so an empty or missing result gives an empty list.
            List<BaseEquipment> equipmentList = new List<BaseEquipment>();
            string strSql = @"SELECT * FROM base_equipment WHERE 1=1";

            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {

                DataTable Dt = ds.Tables[0];
                foreach (DataRow dr in Dt.Rows)
                {
                    // Fields are read by column position from SELECT *, so this mapping depends on
                    // the physical column order of base_equipment: adding, removing or reordering
                    // columns there shifts every later index. Positions 0, 5 and 8 are converted
                    // to numbers, the rest to text, and positions 17 and 19 are skipped. A NULL
                    // gives 0 or an empty string instead of throwing.
                    BaseEquipment equipment = new BaseEquipment()
                    {

                        EquipmentId = (dr[0] != DBNull.Value ? Convert.ToInt32(dr[0]) : 0),
                        EquipmentCode = (dr[1] != DBNull.Value ? dr[1].ToString() : string.Empty),
                        EquipmentName = (dr[2] != DBNull.Value ? dr[2].ToString() : string.Empty),
                        EquipmentBrand = (dr[3] != DBNull.Value ? dr[3].ToString() : string.Empty),
                        EquipmentSpec = (dr[4] != DBNull.Value ? dr[4].ToString() : string.Empty),
                        EquipmentTypeId = (dr[5] != DBNull.Value ? Convert.ToInt64(dr[5]) : 0),
                        EquipmentTypeCode = (dr[6] != DBNull.Value ? dr[6].ToString() : string.Empty),
                        EquipmentTypeName = (dr[7] != DBNull.Value ? dr[7].ToString() : string.Empty),
                        WorkshopId = (dr[8] != DBNull.Value ? Convert.ToInt64(dr[8]) : 0),
                        WorkshopCode = (dr[9] != DBNull.Value ? dr[9].ToString() : string.Empty),
                        WorkshopName = (dr[10] != DBNull.Value ? dr[10].ToString() : string.Empty),
                        Status = (dr[11] != DBNull.Value ? dr[11].ToString() : string.Empty),
                        Remark = (dr[12] != DBNull.Value ? dr[12].ToString() : string.Empty),
                        Attr1 = (dr[13] != DBNull.Value ? dr[13].ToString() : string.Empty),
                        Attr2 = (dr[14] != DBNull.Value ? dr[14].ToString() : string.Empty),
                        Attr3 = (dr[15] != DBNull.Value ? dr[15].ToString() : string.Empty),
                        Attr4 = (dr[16] != DBNull.Value ? dr[16].ToString() : string.Empty),

                        CreateBy = (dr[18] != DBNull.Value ? dr[18].ToString() : string.Empty),
                        UpdateBy = (dr[20] != DBNull.Value ? dr[20].ToString() : string.Empty),
                        WorkshopSection = (dr[21] != DBNull.Value ? dr[21].ToString() : string.Empty),
                        EquipmentLocation = (dr[22] != DBNull.Value ? dr[22].ToString() : string.Empty)
                    };

                    equipmentList.Add(equipment);
                }

            }

            // Each equipment row becomes one BaseEquipment in database order.
            return equipmentList;
        }

        /// <summary>
        /// 获取设备所属车间信息
        /// </summary>
        public DataTable GetCarInfo(string deviceCode)
        {
            // Returns the workshop code and name for an exact equipment_code match.
            string str =
                "SELECT workshop_code,workshop_name FROM [dbo].[base_equipment] where equipment_code = @deviceCode";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str, new SqlParameter("@deviceCode", deviceCode ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;

        }

        /// <summary>
        /// 获取工序路线
        /// </summary>
        /// <returns></returns>
        public DataTable GetFlowInfo(string workorderno)
        {
            // Lists the process steps of the route used by the given work-order code, ordered by
            // order_num. The route is matched through route_code, so steps of every work order
            // sharing that route come from the same route rows.
            string str =
                "SELECT process_code,process_name,order_num,next_process_code,next_process_name,color_code,workorder.workorder_code,route.route_code,route_name,workorder.product_code,workorder.product_name\r\n" +
                " FROM [dbo].[pro_route_process] process \r\n" +
                "LEFT JOIN pro_route route on process.route_id = route.route_id\r\n" +
                "LEFT JOIN pro_order_workorder workorder on route.route_code = workorder.route_code\r\n" +
                "where workorder_code = @workorderno\r\n" +
                "order by order_num";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str, new SqlParameter("@workorderno", workorderno ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取SOP信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetSOPInfo(string processid)
        {
            // Returns file names and addresses attached to a route; the parameter is compared with
            // route_code, and a route without files yields one row with null file columns because
            // of the LEFT JOIN.
            string str =
                "select file_name,file_address from pro_route route\r\n" +
                "LEFT JOIN base_file files ON route.route_id = files.source_id\r\n" +
                "where route.route_code = @processid";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str, new SqlParameter("@processid", processid ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取工单物料信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetMaterialInfo(string processid)
        {
            // Returns the prepared-material lines of a work order, one row per detail line.
            string str =
                " select workorder_code, product_code, product_name, material_code, material_name,quantity,product_spc from mes_prepare pre\r\n" +
                "LEFT JOIN mes_prepare_detail detail on pre.prepare_id  = detail.prepare_id\r\n" +
                "where workorder_code = @processid";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str, new SqlParameter("@processid", processid ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取工单料套率信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetQitaolvInfo(string processid)
        {
            // Returns the prepared-material lines whose parent_work_order is the given value;
            // unlike GetCosumeData it includes rows whose del_flag is not '0' and adds no qty or
            // remark columns.
            string str =
                " select workorder_code, material_code,material_name,detail.prod_type,material_spc,detail.unit,quantity,\r\n" +
                "detail.create_by,detail.create_time,detail.update_by,detail.update_time,locator,need_date,\r\n" +
                "recoil,fund_quanlity,detail.del_flag\r\n" +
                "from mes_prepare_detail detail \r\n" +
                "LEFT JOIN mes_prepare pre on detail.prepare_id = pre.prepare_id\r\n" +
                "where detail.parent_work_order = @processid";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str, new SqlParameter("@processid", processid ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取工单料套率信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetWorkOrderQitaoLv(string workOrderNo)
        {
            // Reads the status of the prepare record tied to a plan detail; the parameter is
            // compared with wet_detail_plan_id, not a work-order code.
            string str =
                "select status from mes_prepare where wet_detail_plan_id = @workOrderNo";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str, new SqlParameter("@workOrderNo", workOrderNo ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 更新同步标志
        /// </summary>
        public bool UpdateSycnFlag(string workOrderID, string deviceCode) 
        {
            // Moves the work order to status w2, stores deviceCode in workorder_name and stamps
            // the logged-in user and server time. Values are quoted through SqlText, and the row
            // is found by workorder_code.
            string str =
                "update pro_order_workorder set status = 'w2',workorder_name = '"+ SqlText(deviceCode) + "', update_by = '"+ SqlText(CommonFunc.LoginUser.UserName) + "',update_time = GETDATE() where workorder_code = '"+ SqlText(workOrderID) +"' ";
            int count = CommonFunc.Tools.Utils.netClientDBHelper.executeUpdate(str);
            // Returns true when at least one work order was updated, false when no order has that
            // code.
            return count > 0;
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal: null becomes an empty string and each
        /// single quote is doubled, so O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(object value)
        {
            return (Convert.ToString(value) ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Writes one operation-log row for a work-order status change, taking user id, user name,
        /// version and device IP from CommonFunc.LoginUser.
        /// </summary>
        public bool InsertOperationLog(string orderCode,string status,string remark,string type,string deviceCode,string materialCode,string materialDesc)
        {
            List<string> list = new List<string>();
            string str = "";
            // status must not be null, since Equals is called on it; only w2 and w3 produce an
            // INSERT, and for any other value the batch holds just an empty string.
            if (status.Equals("w2"))
            {
                // Format slots line up with columns: {3} is operation_type, {4} the new status in
                // new_value, {5} device_code, {6} remark, {7} order_code, {8} and {9} the material
                // code and description, {10} version and {11} ip. For w2 the old_value literal is
                // w1.
                str = string.Format(@"INSERT INTO [dbo].[mes_operation_log] 
                                ([id], [user_id], [user_name], [operation_type], [operation_time], 
                                [operation_desc], [old_value], [new_value], [device_code],[remark],[order_code],[material_code],[material_desc],[version],[ip]) 
                                VALUES 
                                ('{0}', '{1}', '{2}', '{3}', GetDate(),
                                 '工单开始', 'w1', '{4}', '{5}','{6}','{7}','{8}','{9}','{10}','{11}');"
               , CommonFunc.Common.GetUUID(), SqlText(CommonFunc.LoginUser.UserId), SqlText(CommonFunc.LoginUser.UserName), SqlText(type), SqlText(status), SqlText(deviceCode), SqlText(remark), SqlText(orderCode), SqlText(materialCode), SqlText(materialDesc), SqlText(CommonFunc.LoginUser.Version), SqlText(CommonFunc.LoginUser.CurrDeviceIP));
            }
            else if (status.Equals("w3"))
            {
                // Same layout as the w2 branch, with its own fixed description and w2 as
                // old_value.
                str = string.Format(@"INSERT INTO [dbo].[mes_operation_log] 
                                ([id], [user_id], [user_name], [operation_type], [operation_time], 
                                [operation_desc], [old_value], [new_value], [device_code],[remark],[order_code],[material_code],[material_desc],[version],[ip]) 
                                VALUES 
                                ('{0}', '{1}', '{2}', '{3}', GetDate(),
                                 '工单报工', 'w2', '{4}', '{5}','{6}','{7}','{8}','{9}','{10}','{11}');"
               , CommonFunc.Common.GetUUID(), SqlText(CommonFunc.LoginUser.UserId), SqlText(CommonFunc.LoginUser.UserName), SqlText(type), SqlText(status), SqlText(deviceCode), SqlText(remark), SqlText(orderCode), SqlText(materialCode), SqlText(materialDesc), SqlText(CommonFunc.LoginUser.Version), SqlText(CommonFunc.LoginUser.CurrDeviceIP));
            }
            list.Add(str);
            // The statement goes through executeBatchSql as a one-item list, and its boolean
            // result is returned unchanged.
            return CommonFunc.Tools.Utils.netClientDBHelper.executeBatchSql(list);
        }

        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetCXJList(string workOrderNo)
        {
            // Returns the line code and bucket codes for a work order, matched on workorder_id; a
            // work order without plan details yields one row with a null bucket_code.
            string str =
                "select prod_line_code,bucket_code\r\n" +
                "from pro_order_workorder workorder \r\n" +
                "LEFT JOIN pro_wet_material_plan_detail wetDetail  on workorder.workorder_id = wetDetail.workorder_id             \r\n" +
                "where workorder.workorder_id = @workOrderNo";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str, new SqlParameter("@workOrderNo", workOrderNo ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取PLC通讯日志
        /// </summary>
        /// <returns></returns>
        public DataTable GetLogList(string datetime, string key)
        {
            // Filters interface-log rows by the date part of creter_time and by a substring of
            // remark, newest first; an empty key gives the pattern '%%', so only the date limits
            // the result.
            string str =
                "SELECT * FROM [dbo].[mes_interface_log] where  CONVERT(VARCHAR(10), creter_time , 120)= CONVERT(VARCHAR(10), @datetime , 120) and remark like '%' + @key + '%' order by creter_time desc ; ";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str,
                new SqlParameter("@datetime", datetime ?? ""),
                new SqlParameter("@key", key ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取PLC通讯日志
        /// </summary>
        /// <returns></returns>
        public DataTable GetPlcValueList(string key,string deviceCode)
        {
            // Matches both explain and device_code by substring, so empty arguments return every
            // row whose two columns are not null, ordered by device_code.
            string str =
                "SELECT * FROM [dbo].[base_equipment_attached] where explain like '%' + @key + '%' and device_code like '%' + @deviceCode + '%' ORDER BY device_code ; ";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str,
                new SqlParameter("@key", key ?? ""),
                new SqlParameter("@deviceCode", deviceCode ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取加热炉温度信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetHFPlcValueList(string deviceCode)
        {
            // Returns the logged values of one fixed PLC address for a device, newest first, so
            // row 0 holds the latest reading.
            string str =
                "SELECT * FROM mes_plc_log WHERE device_code =@deviceCode and  address='DB1.DBW6034' ORDER BY create_time DESC";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(str, new SqlParameter("@deviceCode", deviceCode ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <param name="line_name">产线名称</param>
        /// <returns></returns>
        public DataTable GetUnitList_new_new(string line_name)
        {
            // Same base query as GetUnitList_new. The line_name filter is added only when a name
            // is given, but the parameter is always sent; the trailing spaces in each fragment
            // keep "order by" separate from the preceding text.
            string strSql =
                $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,a.prod_desc,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity,a.production_sequence FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 ";
            if (!string.IsNullOrEmpty (line_name) )
            {
                strSql = strSql + @" and a.line_name=@line_name ";
            }
            strSql =strSql+ "order by a.line_code,a.est,a.production_sequence";
                
            // A null line_name becomes an empty string parameter, which no statement references
            // once the filter is skipped.
            DataSet ds = DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@line_name", line_name ?? "") });

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <param name="lineCode">产线编码</param>
        /// <returns></returns>
        public DataTable GetUnitList_line(string lineCode)
        {
            // Same as GetUnitList_new_new but filters on line_code, the raw code, not on a display
            // name; an empty lineCode returns every line.
            string strSql =
                $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,a.prod_desc,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity,a.production_sequence FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 ";
            if (!string.IsNullOrEmpty(lineCode))
            {
                strSql = strSql + @" and a.line_code=@lineCode ";
            }
            strSql = strSql + "order by a.line_code,a.est,a.production_sequence ";

            DataSet ds = DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@lineCode", lineCode ?? "") });

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取转运工单
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderZYList()
        {
            // Lists orders with stock still to move: kzquantity is UpQuantity minus
            // outwarehousequantity, and only rows where it is positive are kept, so 50 up and 20
            // out give 30, while 20 and 20 are excluded.
            string strSql =
                $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.outwarehousequantity,a.UpQuantity-a.outwarehousequantity kzquantity FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.upquantity>a.outwarehousequantity  order by a.line_code,a.est ";
            DataSet ds = DbHelperSQLServer.Query(strSql);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取转运工单
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderZFZYList()
        {
            // Same calculation as GetOrderZYList but reads base_production_order_split_line and
            // also requires order_status 4.
            string strSql =
                $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.outwarehousequantity,a.UpQuantity-a.outwarehousequantity kzquantity FROM base_production_order_split_line a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.upquantity>a.outwarehousequantity  and order_status=4  order by a.line_code,a.est ";
            DataSet ds = DbHelperSQLServer.Query(strSql);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取转运工单
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderTJList()
        {
            // Returns the same columns, filter and sort order as GetUnitList_new.
            string strSql =
                $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,a.prod_desc,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity,a.production_sequence FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 order by a.line_code,a.est,a.production_sequence ";
            DataSet ds = DbHelperSQLServer.Query(strSql);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取转运工单
        /// </summary>
        /// <param name="lineCode">产线编码</param>
        /// <returns></returns>
        public DataTable GetOrderTJList_new(string lineCode)
        {
            // Adds an optional line_code filter to the GetOrderTJList query; the parameter is sent
            // even when the filter is omitted.
            string strSql =
                $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,a.prod_desc,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity,a.production_sequence FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 ";
            if (!string.IsNullOrEmpty(lineCode))
            {
                strSql = strSql + @" and a.line_code=@lineCode ";
            }
            strSql = strSql + "order by a.line_code,a.est,a.production_sequence ";
            // A null lineCode is sent as an empty string; with the filter omitted the value is
            // never referenced.
            DataSet ds = DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@lineCode", lineCode ?? "") });

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取物料信息
        /// </summary>
        /// <param name="materiel_no">物料编码</param>
        /// <returns></returns>
        public DataTable GetMaterielNoNumber(string materiel_no)
        {
            // Sums materiel_num for one material across car areas in warehouses 1, 3 and 4,
            // skipping cars whose car_status is 2. An aggregate without GROUP BY always gives
            // exactly one row, and IFNULL makes that row 0 when nothing matches, so a successful
            // query never returns null.
            string strSql =
                @" SELECT IFNULL(sum(materiel_num),0) as materiel_num FROM base_cararea WHERE area_no IN(SELECT area_no FROM base_area WHERE ware_house IN (1,3,4)) AND car_status != 2 AND materiel_no = @materiel_no ";
                    DataSet ds = DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@materiel_no", materiel_no ?? "") });

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }
        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <param name="line_code">产线</param>
        /// <param name="materiel_no">物料编码</param>
        /// <returns></returns>
        public DataTable GetMaterielNoNumber_xb(string line_code,string materiel_no)
        {
            string strSql;
            // line_code is compared with the display names produced by the CASE in the order
            // queries ('C线', 'B线', 'F线'), not with raw codes. Each of those three picks its own
            // set of car areas, and any other value, including null or 'A线', uses the last fixed
            // area list. As in GetMaterielNoNumber, the single aggregate row is 0 when nothing
            // matches.
            if (line_code == "C线")
            {
                strSql =@"SELECT  IFNULL(SUM(materiel_num),0) AS materiel_num_add FROM base_cararea WHERE area_no IN (SELECT area_no FROM base_area WHERE ware_house = 5) AND materiel_no = @materiel_no  ";
            }
            else if (line_code == "B线")
            {
                strSql = @"SELECT  IFNULL(SUM(materiel_num),0) AS materiel_num_add FROM base_cararea WHERE area_no IN (SELECT area_no FROM base_area WHERE ware_house = 6) AND materiel_no = @materiel_no  ";
            }
            else if (line_code == "F线")
            {
                strSql = @"SELECT  IFNULL(SUM(materiel_num),0) AS materiel_num_add FROM base_cararea WHERE area_no IN (17,18,19) AND materiel_no = @materiel_no  ";
            }
            else { strSql = @" SELECT  IFNULL(SUM(materiel_num),0) AS materiel_num_add FROM base_cararea WHERE area_no IN (44,10,11,12,13,14,15,16) AND materiel_no = @materiel_no "; }
            
            // Only the material number is a parameter; the area sets are fixed in the SQL text.
            DataSet ds = DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@materiel_no", materiel_no ?? "") });

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取物料信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetMaterielNoNumber_dingdan()
        {
            // Returns every order split joined to its BOM rows with SELECT *, with no filter; an
            // order with several BOM rows appears once per row.
            string strSql =
                $@" SELECT * FROM base_production_order_split a LEFT JOIN base_materialinfobom b ON a.prod_code = b.materiel_finish_no  ";
            DataSet ds = DbHelperSQLServer.Query(strSql);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }
             /// <summary>
        /// 增加订单上线数量
        /// </summary>
        /// <param name="order_code">订单号</param>
        /// <param name="num">数量</param>
        /// <returns></returns>
        public static int SetUpdateOrderNum(string order_code,int num)
        {
            // num is written into the SQL as integer text, so a negative value lowers the count:
            // num -3 produces UpQuantity+-3. Every split row with that order_code is changed, and
            // the returned count tells how many.
            string strSql =
                @" update  base_production_order_split set  UpQuantity=UpQuantity+" + num.ToString() +"  where order_code=@order_code" ;
            return DbHelperSQLServer.ExecuteNonQuery(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });
        }

        /// <summary>
        /// 增加产线订单上线数量
        /// </summary>
        /// <param name="order_code">订单号</param>
        /// <param name="num">数量</param>
        /// <returns></returns>
        public static int SetUpdateOrderLineNum(string order_code, int num)
        {
            // Same increment as SetUpdateOrderNum, applied to base_production_order_split_line
            // instead of the split table.
            string strSql =
                @" update  base_production_order_split_line set  UpQuantity=UpQuantity+" + num.ToString() + "  where order_code=@order_code";
            return DbHelperSQLServer.ExecuteNonQuery(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });
        }


        
        /// <summary>
        /// 增加订单出库数量
        /// </summary>
        /// <param name="order_code">订单号</param>
        /// <param name="num">数量</param>
        /// <returns></returns>
        public static int SetUpdateOrderLineNum_zhuanruCK(string order_code, int num)
        {
            // Adds num to OutWareHouseQuantity of the split table; num sits in quotes, so MySQL
            // converts the text back to a number in the addition.
            string strSql =
                $@" UPDATE base_production_order_split SET OutWareHouseQuantity = OutWareHouseQuantity + '{num}' WHERE order_code = @order_code";
            return DbHelperSQLServer.ExecuteNonQuery(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });
        }

        
        /// <summary>
        /// 增加订单上线数量
        /// </summary>
        /// <param name="order_code">订单号</param>
        /// <param name="num">数量</param>
        /// <returns></returns>
        public static int SetUpdateOrderLineNum_zhuanru(string order_code, int num)
        {
            // Adds num to UpQuantity of the split table in the same quoted form as the outbound
            // version; apart from that quoting it does what SetUpdateOrderNum does.
            string strSql =
                $@" UPDATE base_production_order_split SET UpQuantity = UpQuantity + '{num}' WHERE order_code = @order_code";
            return DbHelperSQLServer.ExecuteNonQuery(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });
        }

        /// <summary>
        /// 获取转运工单
        /// </summary>
        /// <param name="order_code">订单号</param>
        /// <returns></returns>
        public DataTable GetOrderZYList(string order_code)
        {
            // Returns one order only while its up quantity still exceeds its outbound quantity;
            // once the two are equal the result is null.
            string strSql =
                @" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.outwarehousequantity FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.upquantity>a.outwarehousequantity and order_code=@order_code order by a.line_code,a.est ";
            DataSet ds = DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取转运工单
        /// </summary>
        /// <param name="order_code">订单号</param>
        /// <returns></returns>
        public DataTable GetOrderZYList(string order_code,string aa)
        {
            // Returns the same columns for one order without the quantity condition, so it still
            // finds an order whose stock has all been moved out.
            string strSql =
                @" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.outwarehousequantity FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where  order_code=@order_code order by a.line_code,a.est ";
            DataSet ds = DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 获取转运工单
        /// </summary>
        /// <param name="order_code">订单号</param>
        /// <returns></returns>
        public DataTable GetOrderZFZYList(string order_code)
        {
            // Looks up one order in the split_line table, and only while it has remaining quantity
            // and order_status 4.
            string strSql =
                @" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.outwarehousequantity FROM base_production_order_split_line a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.upquantity>a.outwarehousequantity and order_code=@order_code  and order_status=4  order by a.line_code,a.est ";
            DataSet ds = DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 根据指定SQL语句获取数据
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns></returns>
        public static DataTable GetLocatorMaterialGroup(string where )
        {
            // For each material held by cars that sit in a locator or carry IsProOutLocator=1,
            // number is the summed HadNumber minus the count of open offline rows (not deleted,
            // not over, Number=1), and total is the count of non-deleted detail rows. Cars holding
            // 12 with 3 open rows and 5 detail rows give number 9 and total 5. The offline and
            // detail counts are joined on material number alone, so a material held under two bar
            // numbers subtracts the full count on both rows.
            string strSql =
                $@" 
                  select aa.materialno,aa.MaterialBarNo,(ifnull(aa.number,0)-ifnull(bb.number,0) ) as number,ifnull(cc.number,0) as total 
                         from  (select basedata_carrealinfo.materialno,MaterialBarNo  
            ,sum(ifnull(basedata_carrealinfo.HadNumber,0)) as number
            from   basedata_carrealinfo
             where    basedata_carrealinfo.MaterialNo<>'' and (   basedata_carrealinfo.locatorid>0
            or  basedata_carrealinfo.IsProOutLocator=1 )   group by basedata_carrealinfo.materialno,MaterialBarNo) aa 
                        left join (select basedata_offlinemateriallist.materialno 
            ,count(1) as  number
            from   basedata_offlinemateriallist  where isdeleted=0  and IsOver=0 and Number=1
 group by basedata_offlinemateriallist.materialno) bb  on aa.materialno=bb.materialno
 left join (select basedata_offlinemateriallist_detail.materialno 
            ,count(1) as  number
            from   basedata_offlinemateriallist_detail  where isdeleted=0  
 group by basedata_offlinemateriallist_detail.materialno) cc  on aa.materialno=cc.materialno 
            order by  aa.materialno desc
            ";
            // Returns null when no car holds any material, even if offline or detail rows exist.
            DataSet ds = DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }


        /// <summary>
        /// 根据指定SQL语句获取数据
        /// </summary>
        /// <param name="weekno">计划周</param>
        /// <returns></returns>
        public static DataTable GetUpLIneMaterialView(int weekno)
        {
            // Counts cars per material, bar number and position in two branches, one by LocatorId
            // and one by LocatorNodeId, and UNION ALL keeps both, so a car with both ids positive
            // is counted twice. Positions are mapped to catch areas to sum HadNumber per area. The
            // plan part takes planned amount for weekno and subtracts scanned Numbers whose
            // WEEK(createtime) equals weekno: 100 planned and 40 scanned give total 60. Materials
            // without a plan get 0 for amount and total. weekno must use the numbering MySQL WEEK
            // returns on the server.
            string strSql =
                $@"


select a.MaterialNo,a.MaterialBarNo,a.HadNumber ,a.MaxNumber,a.AreaNo,ifnull(amount,0) as amount,ifnull(total,0) total
from  (
select a.MaterialNo,MaterialBarNo,sum(Number) as HadNumber ,b.MaxNumber,b.AreaNo
from     (
select a.MaterialNo,MaterialBarNo,LocatorId as LocatorId,count(1) as Number
from   basedata_carrealinfo  a
where  a.MaterialNo<>'' and  LocatorId>0 
group by a.MaterialNo,MaterialBarNo,LocatorId
union all 
select b.MaterialNo,MaterialBarNo,LocatorNodeId as LocatorId ,count(1) as Number
from   basedata_carrealinfo  b
where  b.MaterialNo<>'' and  LocatorNodeId>0 
group by b.MaterialNo,MaterialBarNo,LocatorNodeId )  a
left join basedata_linecatcharea b on (a.LocatorId=b.Id )
where  a.MaterialNo<>'' 
group by  a.MaterialNo,MaterialBarNo,b.AreaNo,b.MaxNumber
) a  left join (select productcode,ifnull(amount,0) as amount,(ifnull(amount,0)-sum(ifnull(b.Number,0))) as total from   basedata_orderplan  a
left join basedata_uplinescancarlist  b on a.productcode=b.materialno and  WEEK(b.createtime)={weekno}  
where    a.planweek={weekno}  group by  productcode,amount ) b
on  a.materialno=b.productcode
ORDER BY  a.AreaNo desc";
            // weekno is written into the SQL as integer text in both places, so it must name the
            // same week for the plan filter and the scan filter.
            DataSet ds = DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 根据指定SQL语句上线历史数据
        /// </summary>
        /// <param name="bdt">时间上限</param>
        /// <param name="edt">时间下限</param>
        /// <returns></returns>
        public static DataTable GetOffLineMaterialByMESView(string bdt, string edt)
        {
            // Both bounds are inclusive: bdt is the upper limit and edt the lower, so a swapped
            // pair returns nothing.
            string strSql =
                @" select *  from  basedata_offlinemateriallist_his  where  createtime<=@bdt and  createtime>=@edt;  ";
            MySqlParameter[] parameters = {
                    new MySqlParameter("@bdt", bdt ?? ""),
                    new MySqlParameter("@edt", edt ?? "")
                                   };
            DataSet ds = DbHelperSQLServer.Query(strSql, parameters);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else return null;
        }
        /// <summary>
        /// 添加日志记录
        /// </summary>
        /// <param name="titel">标题</param>
        /// <param name="message">内容</param>
        public static int AddSystemLog(string titel, string message)
        {

            // Writes a notice row from a title and a message; both values go in as parameters.
            string strSql = "insert into  sysnotices(Title,Content) values(@titel,@message);";
            MySqlParameter[] parameters = {
                    new MySqlParameter("@titel", titel),
                    new MySqlParameter("@message", message),         
                                   };
            object obj = DbHelperSQLServer.ExecuteScalar(strSql, parameters);
            // A null scalar from the helper becomes 0; anything else is converted to int.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }

        }

        /// <summary>
        /// 添加日志记录
        /// </summary>
        /// <param name="titel">标题</param>
        /// <param name="car">车辆信息</param>
        public static int AddSystemLog(string titel, CarRealInfo car)
        {
            // Flattens the car's state into a "Name:value," list, for example
            // "CarNo:7,CurrNodeId:3,...,IsOver:0," with a trailing comma. The CreateDt label
            // carries OutLocatorDt. car must not be null, since its members are read directly.
            string message = "CarNo:" + car.CarNo + ",CurrNodeId:" + car.CurrNodeId.ToString() + ",IsOutLocator:" + car.IsOutLocator.ToString() + ",IsProOutLocator:" + car.IsProOutLocator.ToString() + ",Number:" + car.Number.ToString() + ",HadNumber:" + car.HadNumber.ToString() + ",MaterialNo:" + car.MaterialNo + ",OffMaterialId:" + car.OffMaterialId.ToString() + ",CreateDt:" + car.OutLocatorDt.ToString() + ",OptDt:" +
                    car.OptDt.ToString() + ",LocatorId:" + car.LocatorId.ToString() + ",IsOver:" + car.IsOver.ToString() + ",";
            // Unlike the text overload, this insert sets createtime explicitly with the database
            // clock.
            string strSql = "insert into  sysnotices(Title,Content,createtime) values(@titel,@message,now());";
            MySqlParameter[] parameters = {
                    new MySqlParameter("@titel", titel),
                    new MySqlParameter("@message", message),         
                                   };
            object obj = DbHelperSQLServer.ExecuteScalar(strSql, parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }

        }


        /// <summary>
        /// 添加一条数据
        /// </summary>
        public static int AddOffLineMaterialList(OffLineMaterialList model)
        {
            // Inserts a live offline-material row; the same column list is used by the detail and
            // history inserts below, so changes to the table layout must be repeated in all three.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("insert into basedata_offlinemateriallist(");
            databaseString.Append("MaterialNo,ProductBarNo,IsOver,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy,Number,CarCode,TrayCode,LineNo");
            databaseString.Append(") values (");
            databaseString.Append("@MaterialNo,@ProductBarNo,@IsOver,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy,@Number,@CarCode,@TrayCode,@LineNo");
            databaseString.Append(") ");
            // "select @@IDENTITY" runs in the same command, so the scalar returned is the
            // auto-increment id of the row just inserted.
            databaseString.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),            
                    new MySqlParameter("@ProductBarNo", MySqlDbType.VarChar,50),   
                    new MySqlParameter("@IsOver", MySqlDbType.Int32,11),  
                    new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1),            
                    new MySqlParameter("@CreateTime", MySqlDbType.DateTime),        
                    new MySqlParameter("@CreateId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@CreateBy", MySqlDbType.VarChar,50),  
                    new MySqlParameter("@ModifyTime", MySqlDbType.DateTime),            
                    new MySqlParameter("@ModifyId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@ModifyBy", MySqlDbType.VarChar,50),         
                    new MySqlParameter("@Number", MySqlDbType.VarChar,50),        
                    new MySqlParameter("@CarCode", MySqlDbType.VarChar,50),  
                    new MySqlParameter("@TrayCode", MySqlDbType.VarChar,50),
                    new MySqlParameter("@LineNo", MySqlDbType.VarChar,50)
                     };

            parameters[0].Value = model.MaterialNo;
            parameters[1].Value = model.ProductBarNo;
            parameters[2].Value = model.IsOver;
            parameters[3].Value = model.IsDeleted;
            parameters[4].Value = model.CreateTime;
            parameters[5].Value = model.CreateId;
            parameters[6].Value = model.CreateBy;
            parameters[7].Value = model.ModifyTime;
            parameters[8].Value = model.ModifyId;
            parameters[9].Value = model.ModifyBy;
            parameters[10].Value = model.Number;
            parameters[11].Value = model.CarCode;
            // The TrayCode column is filled from the model's MaterialDes property.
            parameters[12].Value = model.MaterialDes;
            parameters[13].Value = model.LineNo;

            // Returns the new row id, or 0 when the helper gives back null.
            object obj = DbHelperSQLServer.ExecuteScalar(databaseString.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }

        }

        /// <summary>
        /// 添加一条数据
        /// </summary>
        public static int AddOffLineMaterialDetailList(OffLineMaterialList model)
        {
            // Same statement and parameter mapping as AddOffLineMaterialList, written to the
            // detail table that GetLocatorMaterialGroup counts and ClearScanOffMaterialDetailList
            // empties.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("insert into basedata_offlinemateriallist_detail(");
            databaseString.Append("MaterialNo,ProductBarNo,IsOver,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy,Number,CarCode,TrayCode,LineNo");
            databaseString.Append(") values (");
            databaseString.Append("@MaterialNo,@ProductBarNo,@IsOver,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy,@Number,@CarCode,@TrayCode,@LineNo");
            databaseString.Append(") ");
            databaseString.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),            
                    new MySqlParameter("@ProductBarNo", MySqlDbType.VarChar,50),   
                    new MySqlParameter("@IsOver", MySqlDbType.Int32,11),  
                    new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1),            
                    new MySqlParameter("@CreateTime", MySqlDbType.DateTime),        
                    new MySqlParameter("@CreateId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@CreateBy", MySqlDbType.VarChar,50),  
                    new MySqlParameter("@ModifyTime", MySqlDbType.DateTime),            
                    new MySqlParameter("@ModifyId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@ModifyBy", MySqlDbType.VarChar,50),         
                    new MySqlParameter("@Number", MySqlDbType.VarChar,50),        
                    new MySqlParameter("@CarCode", MySqlDbType.VarChar,50),  
                    new MySqlParameter("@TrayCode", MySqlDbType.VarChar,50),
                    new MySqlParameter("@LineNo", MySqlDbType.VarChar,50)
                     };

            parameters[0].Value = model.MaterialNo;
            parameters[1].Value = model.ProductBarNo;
            parameters[2].Value = model.IsOver;
            parameters[3].Value = model.IsDeleted;
            parameters[4].Value = model.CreateTime;
            parameters[5].Value = model.CreateId;
            parameters[6].Value = model.CreateBy;
            parameters[7].Value = model.ModifyTime;
            parameters[8].Value = model.ModifyId;
            parameters[9].Value = model.ModifyBy;
            parameters[10].Value = model.Number;
            parameters[11].Value = model.CarCode;
            parameters[12].Value = model.MaterialDes;
            parameters[13].Value = model.LineNo;

            object obj = DbHelperSQLServer.ExecuteScalar(databaseString.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }

        }


        /// <summary>
        /// 添加一条数据
        /// </summary>
        public static int AddOffLineMaterialHistoryList(OffLineMaterialList model)
        {
            // Same statement and mapping again, written to the history table that GetLastTime and
            // GetOffLineMaterialByMESView read and NightClearOldData trims after seven days.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("insert into basedata_offlinemateriallist_his(");
            databaseString.Append("MaterialNo,ProductBarNo,IsOver,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy,Number,CarCode,TrayCode,LineNo");
            databaseString.Append(") values (");
            databaseString.Append("@MaterialNo,@ProductBarNo,@IsOver,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy,@Number,@CarCode,@TrayCode,@LineNo");
            databaseString.Append(") ");
            databaseString.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),            
                    new MySqlParameter("@ProductBarNo", MySqlDbType.VarChar,50),   
                    new MySqlParameter("@IsOver", MySqlDbType.Int32,11),  
                    new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1),            
                    new MySqlParameter("@CreateTime", MySqlDbType.DateTime),        
                    new MySqlParameter("@CreateId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@CreateBy", MySqlDbType.VarChar,50),  
                    new MySqlParameter("@ModifyTime", MySqlDbType.DateTime),            
                    new MySqlParameter("@ModifyId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@ModifyBy", MySqlDbType.VarChar,50),         
                    new MySqlParameter("@Number", MySqlDbType.VarChar,50),        
                    new MySqlParameter("@CarCode", MySqlDbType.VarChar,50), 
                    new MySqlParameter("@TrayCode", MySqlDbType.VarChar,50),
                    new MySqlParameter("@LineNo", MySqlDbType.VarChar,50)
                     };

            parameters[0].Value = model.MaterialNo;
            parameters[1].Value = model.ProductBarNo;
            parameters[2].Value = model.IsOver;
            parameters[3].Value = model.IsDeleted;
            parameters[4].Value = model.CreateTime;
            parameters[5].Value = model.CreateId;
            parameters[6].Value = model.CreateBy;
            parameters[7].Value = model.ModifyTime;
            parameters[8].Value = model.ModifyId;
            parameters[9].Value = model.ModifyBy;
            parameters[10].Value = model.Number;
            parameters[11].Value = model.CarCode;
            parameters[12].Value = model.MaterialDes;
            parameters[13].Value = model.LineNo;

            object obj = DbHelperSQLServer.ExecuteScalar(databaseString.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }

        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static bool UpdateOffLineMaterialList(OffLineMaterialList model)
        {
            // Rewrites every listed column of one live offline row, found by Id, so the model must
            // carry the full current state, CreateTime and CreateId included; fields left at
            // defaults overwrite the stored values.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("update basedata_offlinemateriallist set ");
            databaseString.Append(" MaterialNo = @MaterialNo , ");
            databaseString.Append(" ProductBarNo = @ProductBarNo , ");
            databaseString.Append(" LineNo = @LineNo , ");
            databaseString.Append(" IsOver = @IsOver , ");
            databaseString.Append(" IsDeleted = @IsDeleted , ");
            databaseString.Append(" CreateTime = @CreateTime , ");
            databaseString.Append(" CreateId = @CreateId , ");
            databaseString.Append(" CreateBy = @CreateBy , ");
            databaseString.Append(" ModifyTime = @ModifyTime , ");
            databaseString.Append(" ModifyId = @ModifyId , ");
            databaseString.Append(" CarCode = @CarCode , ");
            databaseString.Append(" LeftNoData = @LeftNoData , ");
            databaseString.Append(" RightNoData = @RightNoData , ");
            databaseString.Append(" Number = @Number  ");
            databaseString.Append(" where Id=@Id ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@Id", MySqlDbType.Int32,11),			
                    new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@ProductBarNo", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@LineNo", MySqlDbType.Int32,11),			
                    new MySqlParameter("@IsOver", MySqlDbType.Int32,11),			
                    new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1),		
                    new MySqlParameter("@CreateTime", MySqlDbType.DateTime),		
                    new MySqlParameter("@CreateId", MySqlDbType.Int32,11),			
                    new MySqlParameter("@CreateBy", MySqlDbType.VarChar,50),		
                    new MySqlParameter("@ModifyTime", MySqlDbType.DateTime),		
                    new MySqlParameter("@ModifyId", MySqlDbType.Int32,11),			
                    new MySqlParameter("@CarCode", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@Number", MySqlDbType.VarChar,50),	
                    new MySqlParameter("@LeftNoData", MySqlDbType.VarChar,50),
                    new MySqlParameter("@RightNoData", MySqlDbType.VarChar,50)
		                                  };

            parameters[0].Value = model.Id;
            parameters[1].Value = model.MaterialNo;
            parameters[2].Value = model.ProductBarNo;
            parameters[3].Value = model.LineNo;
            parameters[4].Value = model.IsOver;
            parameters[5].Value = model.IsDeleted;
            parameters[6].Value = model.CreateTime;
            parameters[7].Value = model.CreateId;
            parameters[8].Value = model.CreateBy;
            parameters[9].Value = model.ModifyTime;
            parameters[10].Value = model.ModifyId;
            parameters[11].Value = model.CarCode;
            parameters[12].Value = model.Number;
            parameters[13].Value = model.LeftNoData;
            parameters[14].Value = model.RightNoData;
            // Returns true when the row was found and written, false when no row has that Id.
            int rows = DbHelperSQLServer.ExecuteNonQuery(databaseString.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// 根据指定SQL语句获取数据
        /// </summary>
        /// <param name="strwhere">查询条件</param>
        /// <returns></returns>
        public static List<OffLineMaterialList> getOffLineMaterialLists(string strwhere)
        {

            List<OffLineMaterialList> modelList = new List<OffLineMaterialList>();
            // strwhere is appended after "isdeleted=0" without a joining keyword, so it must start
            // with "and", for example " and Id=5"; an empty string returns all live rows, oldest
            // first.
            string strSql = "select *  FROM basedata_offlinemateriallist   where isdeleted=0 " + strwhere + "   order by createtime; ";

            DataSet ds = DbHelperSQLServer.Query(strSql);
            // Only a missing DataSet or table is guarded; zero rows simply give an empty list.
            if (ds != null && ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    OffLineMaterialList model = new OffLineMaterialList();
                    // DBNull.ToString() is an empty string, so each != "" check skips NULL columns
                    // before int.Parse or DateTime.Parse can throw.
                    if (ds.Tables[0].Rows[i]["Id"].ToString() != "")
                    {
                        model.Id = int.Parse(ds.Tables[0].Rows[i]["Id"].ToString());
                    }

                    model.MaterialNo = ds.Tables[0].Rows[i]["MaterialNo"].ToString();
                    model.ProductBarNo = ds.Tables[0].Rows[i]["ProductBarNo"].ToString();
                    if (ds.Tables[0].Rows[i]["Number"].ToString() != "")
                    {
                        model.Number = int.Parse(ds.Tables[0].Rows[i]["Number"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["CarCode"].ToString() != "")
                    {
                        model.CarCode = ds.Tables[0].Rows[i]["CarCode"].ToString();
                    }
                    if (ds.Tables[0].Rows[i]["IsOver"].ToString() != "")
                    {
                        model.IsOver = int.Parse(ds.Tables[0].Rows[i]["IsOver"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["IsDeleted"].ToString() != "")
                    {
                        // IsDeleted becomes 0 only for text exactly "False" and 1 for anything
                        // else, so True gives 1.
                        model.IsDeleted = ds.Tables[0].Rows[i]["IsDeleted"].ToString() == "False" ? 0 : 1;
                    }
                    if (ds.Tables[0].Rows[i]["CreateTime"].ToString() != "")
                    {
                        model.CreateTime = DateTime.Parse(ds.Tables[0].Rows[i]["CreateTime"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["CreateId"].ToString() != "")
                    {
                        model.CreateId = int.Parse(ds.Tables[0].Rows[i]["CreateId"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["LeftNoData"].ToString() != "")
                    {
                        model.LeftNoData = int.Parse(ds.Tables[0].Rows[i]["LeftNoData"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["RightNoData"].ToString() != "")
                    {
                        model.RightNoData = int.Parse(ds.Tables[0].Rows[i]["RightNoData"].ToString());
                    }

                    model.CreateBy = ds.Tables[0].Rows[i]["CreateBy"].ToString();
                    if (ds.Tables[0].Rows[i]["ModifyTime"].ToString() != "")
                    {
                        model.ModifyTime = DateTime.Parse(ds.Tables[0].Rows[i]["ModifyTime"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["ModifyId"].ToString() != "")
                    {
                        model.ModifyId = int.Parse(ds.Tables[0].Rows[i]["ModifyId"].ToString());
                    }
                    model.ModifyBy = ds.Tables[0].Rows[i]["ModifyBy"].ToString();

                    // The list keeps the createtime order of the query.
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 添加下线数据
        /// </summary>
        public int Addofflinemateriallist(OffLineMaterialList model)
        {
            // An instance-level variant of the live offline insert that leaves CarCode, TrayCode
            // and the left and right number columns out; it returns the new id the same way.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("insert into basedata_offlinemateriallist(");
            databaseString.Append("MaterialNo,ProductBarNo,LineNo,IsOver,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy,Number");
            databaseString.Append(") values (");
            databaseString.Append("@MaterialNo,@ProductBarNo,@LineNo,@IsOver,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy,@Number");
            databaseString.Append(") ");
            databaseString.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),            
                    new MySqlParameter("@ProductBarNo", MySqlDbType.VarChar,50),   
                       new MySqlParameter("@LineNo", MySqlDbType.Int32,11), 
                    new MySqlParameter("@IsOver", MySqlDbType.Int32,11),  
                    new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1),            
                    new MySqlParameter("@CreateTime", MySqlDbType.DateTime),        
                    new MySqlParameter("@CreateId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@CreateBy", MySqlDbType.VarChar,50),  
                    new MySqlParameter("@ModifyTime", MySqlDbType.DateTime),            
                    new MySqlParameter("@ModifyId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@ModifyBy", MySqlDbType.VarChar,50),         
                    new MySqlParameter("@Number", MySqlDbType.VarChar,50)
                                      };

            parameters[0].Value = model.MaterialNo;
            parameters[1].Value = model.ProductBarNo;
            parameters[2].Value = model.LineNo;
            parameters[3].Value = model.IsOver;
            parameters[4].Value = model.IsDeleted;
            parameters[5].Value = model.CreateTime;
            parameters[6].Value = model.CreateId;
            parameters[7].Value = model.CreateBy;
            parameters[8].Value = model.ModifyTime;
            parameters[9].Value = model.ModifyId;
            parameters[10].Value = model.ModifyBy;
            parameters[11].Value = model.Number;

            object obj = DbHelperSQLServer.ExecuteScalar(databaseString.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }

        }


        /// <summary>
        /// 添加下线数据
        /// </summary>
        public int AddOffProductInfo(OffProductInfo model)
        {
            // Inserts one off-line product record and returns its auto-increment id, or 0 when the
            // helper returns null.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("insert into basedata_offproductinfo(");
            databaseString.Append("ProductBarno,MaterialNo,LineNo,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy");
            databaseString.Append(") values (");
            databaseString.Append("@ProductBarno,@MaterialNo,@LineNo,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy");
            databaseString.Append(") ");
            databaseString.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@ProductBarno", MySqlDbType.VarChar,50),            
                    new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),   
                       new MySqlParameter("@LineNo", MySqlDbType.Int32,11), 
                    new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1),            
                    new MySqlParameter("@CreateTime", MySqlDbType.DateTime),        
                    new MySqlParameter("@CreateId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@CreateBy", MySqlDbType.LongText),  
                    new MySqlParameter("@ModifyTime", MySqlDbType.DateTime),            
                    new MySqlParameter("@ModifyId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@ModifyBy", MySqlDbType.LongText)       
                                      };

            parameters[0].Value = model.ProductBarno;
            parameters[1].Value = model.MaterialNo;
            parameters[2].Value = model.LineNo;
            parameters[3].Value = model.IsDeleted;
            parameters[4].Value = model.CreateTime;
            parameters[5].Value = model.CreateId;
            parameters[6].Value = model.CreateBy;
            parameters[7].Value = model.ModifyTime;
            parameters[8].Value = model.ModifyId;
            parameters[9].Value = model.ModifyBy;

            object obj = DbHelperSQLServer.ExecuteScalar(databaseString.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }

        }

        //修改节点的接收信号状态
        public static int UpdateNodesettingState(int nodeid, int val)
        {
            // Sets IsClearCar of one node by id; the returned count is 0 when no node has that id.
            string sql = "update basedata_nodesetting set IsClearCar=@val where  id=@id";
            MySqlParameter[] parameters = {
					new MySqlParameter("@id", MySqlDbType.Int32,4),			
                    new MySqlParameter("@val", MySqlDbType.Int32,4)
		                                  };
            parameters[0].Value = nodeid;
            parameters[1].Value = val;
            return DbHelperSQLServer.ExecuteNonQuery(sql, parameters);

        }

        //修改Car完成状态
        public static int UpdateCarOverState(int carno, int val)
        {
            // Sets IsOver for the car whose carno equals the integer given; the number is bound as
            // Int32 while carno is compared as stored.
            string sql = "update basedata_carrealinfo set IsOver=@val where  carno=@id";
            MySqlParameter[] parameters = {
					new MySqlParameter("@id", MySqlDbType.Int32,4),			
                    new MySqlParameter("@val", MySqlDbType.Int32,4)
		                                  };
            parameters[0].Value = carno;
            parameters[1].Value = val;
            return DbHelperSQLServer.ExecuteNonQuery(sql, parameters);

        }




        /// <summary>
        /// Writes material number and name into one catch area; locatorid is placed into the SQL as
        /// integer text, and the material values go in as parameters with null turned into an empty
        /// string.
        /// </summary>
        public static int SetLocatorMaterial(int locatorid, string val,string val1)
        {
            string sql = "update   basedata_linecatcharea      set  materialno=@val , materialnm=@val1  where id=" + locatorid.ToString() + ";";
            MySqlParameter[] parameters = {
                    new MySqlParameter("@val", val ?? ""),
                    new MySqlParameter("@val1", val1 ?? "")
                                   };
            return DbHelperSQLServer.ExecuteNonQuery(sql, parameters);

        }


        /// <summary>
        /// 获取节点关系
        /// </summary>
        public static List<NodePrecuss> getNodeRelation(string strWhere)
        {

            StringBuilder strSql = new StringBuilder();
            // Each link row is joined twice to basedata_nodesetting, once for the node before and
            // once for the node after. With SELECT *, repeated column names get numeric suffixes
            // in the DataTable: the link's own Id stays Id, the first node's becomes Id1 and the
            // second's Id2, and the second node's columns end in 1 (NodeNo1, PlcId1). These names
            // move if the joined tables change their columns.
            strSql.Append("     select * from  basedata_nodeprecuss a  INNER join  basedata_nodesetting   b on a.PreNodeId=b.Id INNER join  basedata_nodesetting  c  on a.AfterNodeId=c.Id  where a.isdeleted=0;");

            DataSet ds = DbHelperSQLServer.Query(strSql.ToString());
            List<NodePrecuss> modelList = new List<NodePrecuss>();
            // Tables[0] is read directly; an empty result leaves the list empty.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    NodePrecuss model = new NodePrecuss();

                    if (ds.Tables[0].Rows[i]["Id"].ToString() != "")
                    {
                        model.Id = int.Parse(ds.Tables[0].Rows[i]["Id"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["PreNodeId"].ToString() != "")
                    {
                        model.PreNodeId = int.Parse(ds.Tables[0].Rows[i]["PreNodeId"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["AfterNodeId"].ToString() != "")
                    {
                        model.AfterNodeId = int.Parse(ds.Tables[0].Rows[i]["AfterNodeId"].ToString());
                    }



                    if (ds.Tables[0].Rows[i]["NodeValue"].ToString() != "")
                    {
                        model.NodeValue = int.Parse(ds.Tables[0].Rows[i]["NodeValue"].ToString());
                    }

                    // A new NodeSetting is always created, so PreNodeSetting is never null even
                    // when some of its columns are empty.
                    model.PreNodeSetting = new NodeSetting();/*--定义类中是一个类的对象情况实例化对象--*/
                    if (ds.Tables[0].Rows[i]["Id1"].ToString() != "")                    //判断不为空添加数据
                    {

                        // Id1 is the Id column of the first basedata_nodesetting join, the node
                        // named by PreNodeId.
                        model.PreNodeSetting.Id = int.Parse(ds.Tables[0].Rows[i]["Id1"].ToString());
                    }
                    model.PreNodeSetting.NodeNo = ds.Tables[0].Rows[i]["NodeNo"].ToString();
                    model.PreNodeSetting.NodeDesc = ds.Tables[0].Rows[i]["NodeDesc"].ToString();

                    if (ds.Tables[0].Rows[i]["PlcId"].ToString() != "")
                    {
                        model.PreNodeSetting.PlcId1 = int.Parse(ds.Tables[0].Rows[i]["PlcId"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["NodeType"].ToString() != "")
                    {
                        model.PreNodeSetting.NodeType = int.Parse(ds.Tables[0].Rows[i]["NodeType"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["LineAreaId"].ToString() != "")
                    {
                        model.PreNodeSetting.LineAreaId = int.Parse(ds.Tables[0].Rows[i]["LineAreaId"].ToString());
                    }



                    if (ds.Tables[0].Rows[i]["IsStaticNumber"].ToString() != "")
                    {
                        model.PreNodeSetting.IsStaticNumber = int.Parse(ds.Tables[0].Rows[i]["IsStaticNumber"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["IsClearCar"].ToString() != "")
                    {
                        model.PreNodeSetting.IsClearCar = int.Parse(ds.Tables[0].Rows[i]["IsClearCar"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["LocalThriftip"].ToString() != "")
                    {
                        model.PreNodeSetting.LocalThriftip = ds.Tables[0].Rows[i]["LocalThriftip"].ToString();
                    }

                    if (ds.Tables[0].Rows[i]["LocalThriftport"].ToString() != "")
                    {
                        model.PreNodeSetting.LocalThriftport = int.Parse(ds.Tables[0].Rows[i]["LocalThriftport"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["ServerThriftport"].ToString() != "")
                    {
                        model.PreNodeSetting.ServerThriftport = int.Parse(ds.Tables[0].Rows[i]["ServerThriftport"].ToString());
                    }

                    // The after node is filled from the second join's suffixed columns; the inner
                    // joins guarantee both nodes exist for every row returned.
                    model.AfterNodeSetting = new NodeSetting();/*--定义类中是一个类的对象情况实例化对象--*/
                    if (ds.Tables[0].Rows[i]["Id2"].ToString() != "")                    //判断不为空添加数据
                    {

                        // Id2 is the Id column of the second basedata_nodesetting join, the node
                        // named by AfterNodeId.
                        model.AfterNodeSetting.Id = int.Parse(ds.Tables[0].Rows[i]["Id2"].ToString());
                    }
                    model.AfterNodeSetting.NodeNo = ds.Tables[0].Rows[i]["NodeNo1"].ToString();
                    model.AfterNodeSetting.NodeDesc = ds.Tables[0].Rows[i]["NodeDesc1"].ToString();

                    if (ds.Tables[0].Rows[i]["PlcId1"].ToString() != "")
                    {
                        model.AfterNodeSetting.PlcId1 = int.Parse(ds.Tables[0].Rows[i]["PlcId1"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["NodeType1"].ToString() != "")
                    {
                        model.AfterNodeSetting.NodeType = int.Parse(ds.Tables[0].Rows[i]["NodeType1"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["LineAreaId1"].ToString() != "")
                    {
                        model.AfterNodeSetting.LineAreaId = int.Parse(ds.Tables[0].Rows[i]["LineAreaId1"].ToString());
                    }



                    if (ds.Tables[0].Rows[i]["IsStaticNumber1"].ToString() != "")
                    {
                        model.AfterNodeSetting.IsStaticNumber = int.Parse(ds.Tables[0].Rows[i]["IsStaticNumber1"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["IsClearCar1"].ToString() != "")
                    {
                        model.AfterNodeSetting.IsClearCar = int.Parse(ds.Tables[0].Rows[i]["IsClearCar1"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["LocalThriftip1"].ToString() != "")
                    {
                        model.AfterNodeSetting.LocalThriftip = ds.Tables[0].Rows[i]["LocalThriftip1"].ToString();
                    }

                    if (ds.Tables[0].Rows[i]["LocalThriftport1"].ToString() != "")
                    {
                        model.AfterNodeSetting.LocalThriftport = int.Parse(ds.Tables[0].Rows[i]["LocalThriftport1"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["ServerThriftport1"].ToString() != "")
                    {
                        model.AfterNodeSetting.ServerThriftport = int.Parse(ds.Tables[0].Rows[i]["ServerThriftport1"].ToString());
                    }

                    modelList.Add(model);
                }

            }
            return modelList;


        }

        /// <summary>
        /// 根据指定SQL语句获取数据
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public static List<CarRealInfo> getCarInfoList(string strWhere, List<LineCatchArea> arealist, List<CarMaterial> materialist, List<CarProduct> productlist)
        {

            StringBuilder strSql = new StringBuilder();
            // Reads every non-deleted car with its current node, oldest OptDt first. SELECT * over
            // the join renames the node's Id to Id1, which the CurrNodeSetting block reads below;
            // a car with no current node still appears, with empty node columns.
            strSql.Append("  select * from  basedata_carrealinfo  a \r\n"
                + "left join basedata_nodesetting b  on a.CurrNodeId=b.Id \r\n" +
                "    where a.isdeleted=0   order by a.OptDt  ");

            DataSet ds = DbHelperSQLServer.Query(strSql.ToString());
            List<CarRealInfo> modelList = new List<CarRealInfo>();
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    CarRealInfo model = new CarRealInfo();
                    model.CarNo = ds.Tables[0].Rows[i]["CarNo"].ToString();
                    // Loaded materials and products are matched by exact car number; materialist
                    // and productlist must not be null, since Where throws on a null source.
                    model.LoadingMaterial = materialist.Where(t => t.carNo == model.CarNo).ToList();
                    model.LoadingProduct = productlist.Where(t => t.carNo == model.CarNo).ToList();

                    model.MaterialNo = ds.Tables[0].Rows[i]["MaterialNo"].ToString();
                    model.MaterialBarNo = ds.Tables[0].Rows[i]["MaterialBarNo"].ToString();
                    if (ds.Tables[0].Rows[i]["CurrNodeId"].ToString() != "")
                    {
                        model.CurrNodeId = int.Parse(ds.Tables[0].Rows[i]["CurrNodeId"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["LocatorNodeId"].ToString() != "")
                    {
                        model.LocatorNodeId = int.Parse(ds.Tables[0].Rows[i]["LocatorNodeId"].ToString());
                        // The area lookup is skipped when arealist is null, leaving ProLocatorArea
                        // null; the same happens when no area has that id.
                        model.ProLocatorArea = arealist != null ? arealist.FirstOrDefault(t => t.Id == model.LocatorNodeId) : null;
                    }

                    if (ds.Tables[0].Rows[i]["IsOver"].ToString() != "")
                    {
                        model.IsOver = int.Parse(ds.Tables[0].Rows[i]["IsOver"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["HadNumber"].ToString() != "")
                    {
                        model.HadNumber = int.Parse(ds.Tables[0].Rows[i]["HadNumber"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["LocatorId"].ToString() != "")
                    {
                        model.LocatorId = int.Parse(ds.Tables[0].Rows[i]["LocatorId"].ToString());
                        // LocatorArea is resolved from the same list by LocatorId, with the same
                        // null handling as ProLocatorArea.
                        model.LocatorArea = arealist != null ? arealist.FirstOrDefault(t => t.Id == model.LocatorId) : null;
                    }
                    if (ds.Tables[0].Rows[i]["OptDt"].ToString() != "")
                    {
                        model.OptDt = DateTime.Parse(ds.Tables[0].Rows[i]["OptDt"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["createtime"].ToString() != "")
                    {
                        // The car row's createtime, which ModifyRealCarinfoRecord resets on each
                        // update, is exposed as OutLocatorDt.
                        model.OutLocatorDt = DateTime.Parse(ds.Tables[0].Rows[i]["createtime"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["Id"].ToString() != "")
                    {
                        model.Id = int.Parse(ds.Tables[0].Rows[i]["Id"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["Number"].ToString() != "")
                    {
                        model.Number = int.Parse(ds.Tables[0].Rows[i]["Number"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["OffMaterialId"].ToString() != "")
                    {
                        model.OffMaterialId = int.Parse(ds.Tables[0].Rows[i]["OffMaterialId"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["IsOutLocator"].ToString() != "")
                    {
                        model.IsOutLocator = int.Parse(ds.Tables[0].Rows[i]["IsOutLocator"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["IsProOutLocator"].ToString() != "")
                    {
                        model.IsProOutLocator = int.Parse(ds.Tables[0].Rows[i]["IsProOutLocator"].ToString());
                    }

                    // CurrNodeSetting is always created, so callers can read it without a null
                    // check even when the car has no current node.
                    model.CurrNodeSetting = new NodeSetting();/*--定义类中是一个类的对象情况实例化对象--*/
                    if (ds.Tables[0].Rows[i]["Id1"].ToString() != "")                    //判断不为空添加数据
                    {

                        model.CurrNodeSetting.Id = int.Parse(ds.Tables[0].Rows[i]["Id1"].ToString());
                    }
                    model.CurrNodeSetting.NodeNo = ds.Tables[0].Rows[i]["NodeNo"].ToString();
                    model.CurrNodeSetting.NodeDesc = ds.Tables[0].Rows[i]["NodeDesc"].ToString();

                    if (ds.Tables[0].Rows[i]["PlcId"].ToString() != "")
                    {
                        model.CurrNodeSetting.PlcId1 = int.Parse(ds.Tables[0].Rows[i]["PlcId"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["NodeType"].ToString() != "")
                    {
                        model.CurrNodeSetting.NodeType = int.Parse(ds.Tables[0].Rows[i]["NodeType"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["LineAreaId"].ToString() != "")
                    {
                        model.CurrNodeSetting.LineAreaId = int.Parse(ds.Tables[0].Rows[i]["LineAreaId"].ToString());
                    }



                    if (ds.Tables[0].Rows[i]["IsStaticNumber"].ToString() != "")
                    {
                        model.CurrNodeSetting.IsStaticNumber = int.Parse(ds.Tables[0].Rows[i]["IsStaticNumber"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["IsClearCar"].ToString() != "")
                    {
                        model.CurrNodeSetting.IsClearCar = int.Parse(ds.Tables[0].Rows[i]["IsClearCar"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["LocalThriftip"].ToString() != "")
                    {
                        model.CurrNodeSetting.LocalThriftip = ds.Tables[0].Rows[i]["LocalThriftip"].ToString();
                    }

                    if (ds.Tables[0].Rows[i]["LocalThriftport"].ToString() != "")
                    {
                        model.CurrNodeSetting.LocalThriftport = int.Parse(ds.Tables[0].Rows[i]["LocalThriftport"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["ServerThriftport"].ToString() != "")
                    {
                        model.CurrNodeSetting.ServerThriftport = int.Parse(ds.Tables[0].Rows[i]["ServerThriftport"].ToString());
                    }

                    modelList.Add(model);
                }

            }
            return modelList;
        }

        /// <summary>
        /// 获取下线车辆信息
        /// </summary>
        public static List<CarRealInfo> getOutCarInfo()
        {

            StringBuilder strSql = new StringBuilder();
            // Lists cars flagged isoutlocator=1 with the area number of their locator, oldest
            // createtime first; a car whose locator matches no area gets an empty area number.
            strSql.Append("  select  carno,a.materialno,a.materialbarno,b.areano,a.createtime from  basedata_carrealinfo   a\r\n"
                + "left join  basedata_linecatcharea b on a.locatorid=b.id\r\n" +
                "    where a.isdeleted=0  and isoutlocator=1    order by a.createtime   ");

            DataSet ds = DbHelperSQLServer.Query(strSql.ToString());
            List<CarRealInfo> modelList = new List<CarRealInfo>();
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    CarRealInfo model = new CarRealInfo();
                    model.CarNo = ds.Tables[0].Rows[i]["carno"].ToString();
                    model.MaterialNo = ds.Tables[0].Rows[i]["materialno"].ToString();
                    model.MaterialBarNo = ds.Tables[0].Rows[i]["materialbarno"].ToString();
                    model.LineAreaNo= ds.Tables[0].Rows[i]["areano"].ToString();
                    // createtime is parsed and re-formatted as 'yyyy-MM-dd HH:mm:ss'; a NULL
                    // createtime gives an empty string, which DateTime.Parse rejects with a
                    // FormatException.
                    model.TimeStr = DateTime.Parse(ds.Tables[0].Rows[i]["createtime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                    modelList.Add(model);
                }

            }
            return modelList;
        }

        /// <summary>
        /// 获取当前车辆信息
        /// </summary>
        public static List<CarRealInfo> getCurrCarInfo(string carno)
        {

            StringBuilder strSql = new StringBuilder();
            // Looks up cars by number with their locator area and current node number, without the
            // isdeleted filter used elsewhere.
            strSql.Append("  select  carno,a.materialno,a.materialbarno,b.areano,a.optdt,c.nodeno from  basedata_carrealinfo   a\r\n"
                + "left join  basedata_linecatcharea b on a.locatorid=b.id\r\n" +
                "left join  basedata_nodesetting c on a.CurrNodeId=c.id\r\n" +
                "    where  carno=@carno     ");
            // carno is passed as given; a null value is not swapped for an empty string as in most
            // other methods.
            MySqlParameter parameter = new MySqlParameter("@carno", carno);
            DataSet ds = DbHelperSQLServer.Query(strSql.ToString(), parameter);
            List<CarRealInfo> modelList = new List<CarRealInfo>();
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    CarRealInfo model = new CarRealInfo();
                    model.CarNo = ds.Tables[0].Rows[i]["carno"].ToString();
                    model.MaterialNo = ds.Tables[0].Rows[i]["materialno"].ToString();
                    model.MaterialBarNo = ds.Tables[0].Rows[i]["materialbarno"].ToString();
                    model.LineAreaNo = ds.Tables[0].Rows[i]["areano"].ToString();
                    // TimeStr comes from optdt here, unlike getOutCarInfo which uses createtime,
                    // and it must not be NULL for DateTime.Parse to succeed.
                    model.TimeStr = DateTime.Parse(ds.Tables[0].Rows[i]["optdt"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                    model.CurrNodeNo = ds.Tables[0].Rows[i]["nodeno"].ToString();
                    modelList.Add(model);
                }

            }
            return modelList;
        }

        /// <summary>
        /// 更新计划单数量
        /// </summary>
        public static int UpdatePlanOrderAmount(int id, int UpDownType)
        {
            string sql;
            // UpDownType 0 adds one to upAmount; every other value, not just 1, adds one to
            // downAount instead.
            if (UpDownType == 0)
            {
                sql = "UPDATE  basedata_orderplan set  upAmount=UpAmount+1  where  id=@id";
            }
            else
            {
                sql = "UPDATE  basedata_orderplan set   downAount=downAount+1 where  id=@id";
            }

            MySqlParameter[] parameters = {
          new MySqlParameter("@id", MySqlDbType.Int32,4),
          new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50)
                                           };
            // Only the id parameter is referenced by either statement.
            parameters[0].Value = id;
            parameters[1].Value = UpDownType;
            return DbHelperSQLServer.ExecuteNonQuery(sql, parameters);

        }




        /// <summary>
        /// 获取最近下线的数据时间
        /// </summary>
        public static DateTime GetLastTime()
        {
            StringBuilder databaseString = new StringBuilder();
            // Finds the newest non-deleted history row, the most recent time material was recorded
            // off the line.
            databaseString.Append("select  max(createtime)  from basedata_offlinemateriallist_his   where  isdeleted=0 ;");

            DataSet ds = DbHelperSQLServer.Query(databaseString.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                // MAX over no rows returns one NULL row, so the DBNull check covers an empty
                // history: at 14:30 with nothing recorded, the method returns 14:20 the same day.
                if (ds.Tables[0].Rows[0][0] != DBNull.Value)
                    return Convert.ToDateTime(ds.Tables[0].Rows[0][0]);
                else
                    return DateTime.Now.AddMinutes(-10);
            }
            else
                return DateTime.Now.AddMinutes(-10);
        }



        /// <summary>
        /// 添加生产数据
        /// </summary>
        public static int AddProductInfo(Productinfo model)
        {
            // Inserts a product record; NightClearOldData removes these rows after seven days.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("insert into basedata_productinfo(");
            databaseString.Append("ProductBarno,MaterialNo,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy");
            databaseString.Append(") values (");
            databaseString.Append("@ProductBarno,@MaterialNo,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy");
            databaseString.Append(") ");
            databaseString.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@ProductBarno", MySqlDbType.VarChar,50),            
                    new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50), 
                    new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1),            
                    new MySqlParameter("@CreateTime", MySqlDbType.DateTime),        
                    new MySqlParameter("@CreateId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@CreateBy", MySqlDbType.LongText),  
                    new MySqlParameter("@ModifyTime", MySqlDbType.DateTime),            
                    new MySqlParameter("@ModifyId", MySqlDbType.Int32,11),         
                    new MySqlParameter("@ModifyBy", MySqlDbType.LongText)            
                                      };

            parameters[0].Value = model.ProductBarno;
            parameters[1].Value = model.MaterialNo;
            parameters[2].Value = model.IsDeleted;
            parameters[3].Value = model.CreateTime;
            parameters[4].Value = model.CreateId;
            parameters[5].Value = model.CreateBy;
            parameters[6].Value = model.ModifyTime;
            parameters[7].Value = model.ModifyId;
            parameters[8].Value = model.ModifyBy;

            object obj = DbHelperSQLServer.ExecuteScalar(databaseString.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                // Returns the new auto-increment id, or 0 when the helper returns null.
                return Convert.ToInt32(obj);
            }

        }



        /// <summary>
        /// 根据指定SQL语句获取数据
        /// </summary>
        /// <param name="strwhere">查询条件</param>
        /// <returns></returns>
        public static List<UpLineScanCarList> getUpLineScanCarLists(string strwhere)
        {

            List<UpLineScanCarList> modelList = new List<UpLineScanCarList>();
            StringBuilder databaseString = new StringBuilder();
            // Reads every non-deleted up-line scan row; no filter is applied beyond isdeleted.
            databaseString.Append("select *   from basedata_uplinescancarlist   where  isdeleted=0;");
            DataSet ds = DbHelperSQLServer.Query(databaseString.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    UpLineScanCarList model = new UpLineScanCarList();
                    if (ds.Tables[0].Rows[i]["Id"].ToString() != "")
                    {
                        model.Id = int.Parse(ds.Tables[0].Rows[i]["Id"].ToString());
                    }

                    model.MaterialNo = ds.Tables[0].Rows[i]["MaterialNo"].ToString();


                    model.CarNo = ds.Tables[0].Rows[i]["CarNo"].ToString();

                    // LineNo is kept as text, while IsOver and number are parsed only when their
                    // text is not empty.
                    model.LineNo = ds.Tables[0].Rows[i]["LineNo"].ToString();
                    if (ds.Tables[0].Rows[i]["IsOver"].ToString() != "")
                    {
                        model.IsOver = int.Parse(ds.Tables[0].Rows[i]["IsOver"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["number"].ToString() != "")
                    {
                        model.Number = int.Parse(ds.Tables[0].Rows[i]["number"].ToString());
                    }

                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static bool DeleteUpLineMaterial(int Id)
        {

            // Removes the scan row physically instead of setting isdeleted, so it disappears from
            // every reader and from the weekly totals of GetUpLIneMaterialView.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("delete from basedata_uplinescancarlist ");
            databaseString.Append(" where Id=@Id ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@Id", MySqlDbType.Int32,11)			 };

            parameters[0].Value = Id;
            int rows = DbHelperSQLServer.ExecuteNonQuery(databaseString.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static bool DeleteOffLineMaterial(int Id)
        {

            // Physically deletes one live offline row; history and detail copies of it are left in
            // place.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("delete from basedata_offlinemateriallist ");
            databaseString.Append(" where Id=@Id ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@Id", MySqlDbType.Int32,11)			 };

            parameters[0].Value = Id;
            int rows = DbHelperSQLServer.ExecuteNonQuery(databaseString.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// 添加一条数据
        /// </summary>
        public static int AddUpLineScancar(UpLineScanCarList model)
        {
            // The Id is supplied by the caller rather than left to the database, while CreateTime
            // is set to now() and IsDeleted to 0 in the SQL itself.
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("insert into basedata_uplinescancarlist(");
            databaseString.Append("Id,MaterialNo,CarNo,MaterialBarCode,ProductMaterialNo,LineNo,Number,CreateTime,IsDeleted");
            databaseString.Append(") values (");
            databaseString.Append("@Id,@MaterialNo,@CarNo,@MaterialBarCode,@ProductMaterialNo,@LineNo,@Number,now(),0");
            databaseString.Append(");select @@IDENTITY ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@Id", MySqlDbType.Int32,11),
					new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),            
                    new MySqlParameter("@CarNo", MySqlDbType.VarChar,50),   
                    new MySqlParameter("@MaterialBarCode", MySqlDbType.VarChar,50),            
                    new MySqlParameter("@ProductMaterialNo", MySqlDbType.VarChar,50),            
                    new MySqlParameter("@LineNo", MySqlDbType.VarChar,50),            
                    new MySqlParameter("@Number", MySqlDbType.Int32,11)           
                                      };
            parameters[0].Value = model.Id;
            parameters[1].Value = model.MaterialNo;
            parameters[2].Value = model.CarNo;
            parameters[3].Value = model.MaterialBarCode;
            parameters[4].Value = model.ProductMaterialNo;
            parameters[5].Value = model.LineNo;
            parameters[6].Value = model.Number;
 

            int ID = 0;
            object obj = DbHelperSQLServer.ExecuteScalar(databaseString.ToString(), parameters);
            // Both null and DBNull from the helper give 0; otherwise the scalar is converted to an
            // int id.
            if (obj != null && obj != DBNull.Value)
            {
                ID = Convert.ToInt32(obj);
            }
            return ID;

        }




        /// <summary>
        /// 根据指定SQL语句获取数据
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public static List<Orderplan> getOrderPlanList(string strWhere)
        {

            StringBuilder strSql = new StringBuilder();
        
              // Each order is joined to its material name; a.is_delete and b.is_delete must both
              // be 0.
              strSql.Append("select a.*,b.material_name  FROM base_orderinfo  a left join  ");
              // Because b.is_delete = 0 sits in WHERE, orders whose material row is missing are
              // dropped even though the join is a LEFT JOIN.
              strSql.Append("base_materialinfo b on a.material_no = b.material_no  where a.is_delete = 0 and b.is_delete = 0 ");
            // strWhere must not be null, since Trim is called on it; pass an empty string for no
            // extra filter, otherwise the text is appended after "and".
            if (strWhere.Trim() != "")
                {
                    strSql.Append(" and " + strWhere);
                }

            DataSet ds = DbHelperSQLServer.Query(strSql.ToString());
            List<Orderplan> modelList = new List<Orderplan>();
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Orderplan model = new Orderplan();


                    if (ds.Tables[0].Rows[i]["id"].ToString() != "")
                    {
                        // The id is stored as text, matching the string id property of Orderplan.
                        model.id = ds.Tables[0].Rows[i]["id"].ToString();
                    }
                    model.orderNo = ds.Tables[0].Rows[i]["order_no"].ToString();
                    model.productCode = ds.Tables[0].Rows[i]["material_no"].ToString();
                    model.productDesc = ds.Tables[0].Rows[i]["material_name"].ToString();
                    if (ds.Tables[0].Rows[i]["product_amount"].ToString() != "")
                    {
                        model.amount = int.Parse(ds.Tables[0].Rows[i]["product_amount"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["product_sortno"].ToString() != "")
                    {
                        model.PlanOrder = int.Parse(ds.Tables[0].Rows[i]["product_sortno"].ToString());
                    }

                    if (ds.Tables[0].Rows[i]["plan_state"].ToString() != "")
                    {
                        model.planState= int.Parse(ds.Tables[0].Rows[i]["plan_state"].ToString());
                    }
                    
                    if (ds.Tables[0].Rows[i]["plan_starttime"].ToString() != "")
                    {
                        model.planStartTime = DateTime.Parse(ds.Tables[0].Rows[i]["plan_starttime"].ToString());
                    }
                    
                    if (ds.Tables[0].Rows[i]["up_amount"].ToString() != "")
                    {
                        model.upAmount = int.Parse(ds.Tables[0].Rows[i]["up_amount"].ToString());
                    }
                    if (ds.Tables[0].Rows[i]["down_amount"].ToString() != "")
                    {
                        model.downAmount = int.Parse(ds.Tables[0].Rows[i]["down_amount"].ToString());
                    }

                    modelList.Add(model);
                }
            }
            return modelList;
        }


        /// <summary>
        /// 根据指定SQL语句获取数据
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public static DataTable getOrderPlanDt(string strWhere)
        {

            StringBuilder strSql = new StringBuilder();
            // Returns product codes with their description aliased as selectitem, a shape for
            // binding a selection list; strWhere is appended after "and" and must not be null.
            strSql.Append("select    ProductCode,ProductDesc as selectitem FROM basedata_orderplan     where isdeleted=0 " );
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }
            DataSet ds = DbHelperSQLServer.Query(strSql.ToString());
            // An empty result gives null, like most DataTable readers here.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }
            else
                return null;
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool ExistsCarRealInfo(string CarNo)
        {
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("select count(1) from BaseData_CarRealInfo");
            databaseString.Append(" where CarNo = @CarNo ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@CarNo", MySqlDbType.VarChar,50)			};
            parameters[0].Value = CarNo;

            // COUNT always returns one value, so the result is true exactly when at least one row
            // has that CarNo.
            return Convert.ToInt32(DbHelperSQLServer.ExecuteScalar(databaseString.ToString(), parameters)) != 0;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static int AddCarRealRecord(CarRealInfo model)
        {
            StringBuilder databaseString = new StringBuilder();
            // New cars start with IsOver 0 and createtime from the database clock.
            databaseString.Append(@"
insert into BaseData_CarRealInfo(CarNo,MaterialNo,MaterialBarNo,CurrNodeId,LocatorNodeId,LocatorId,OptDt,OffMaterialId,Number,IsOver,HadNumber,createtime)
values (@CarNo,@MaterialNo,@MaterialBarNo,@CurrNodeId,@LocatorNodeId,@LocatorId,@OptDt,@OffMaterialId,@Number,0,@HadNumber,now())");
            databaseString.Append(@"
; select @@identity;  ");

            MySqlParameter[] parameters = {
					new MySqlParameter("@CarNo", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@MaterialBarNo", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@CurrNodeId", MySqlDbType.Int32),			
                    new MySqlParameter("@LocatorNodeId", MySqlDbType.Int32),			
                    new MySqlParameter("@LocatorId", MySqlDbType.Int32),			
                    new MySqlParameter("@OptDt", MySqlDbType.DateTime),			
                    new MySqlParameter("@OffMaterialId", MySqlDbType.Int32),			
                    new MySqlParameter("@Number", MySqlDbType.Int32),
                 new MySqlParameter("@HadNumber", MySqlDbType.Int32)
                                      };

            parameters[0].Value = model.CarNo;
            parameters[1].Value = model.MaterialNo;
            parameters[2].Value = model.MaterialBarNo;
            parameters[3].Value = model.CurrNodeId;
            parameters[4].Value = model.LocatorNodeId;
            parameters[5].Value = model.LocatorId;
            // OptDt is taken from the local clock at the moment of the call; the model's own OptDt
            // is not used.
            parameters[6].Value = DateTime.Now;
            parameters[7].Value = model.OffMaterialId;
            parameters[8].Value = model.Number;
            parameters[9].Value = model.HadNumber;
            int id = 0;
            object obj = DbHelperSQLServer.ExecuteScalar(databaseString.ToString(), parameters);
            if (obj != null && obj != DBNull.Value)
            {
                id = Convert.ToInt32(obj);
            }
            // Returns the new row id, or 0 when the helper gives null or DBNull.
            return id;

        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void ModifyRealCarinfoRecord(CarRealInfo model)
        {
            StringBuilder databaseString = new StringBuilder();
            // Overwrites the listed columns of the row with the given CarNo and resets createtime
            // to now(), so getOutCarInfo and OutLocatorDt read the time of the last update, not of
            // the first insert.
            databaseString.Append(@"
update BaseData_CarRealInfo set 
	MaterialNo=@MaterialNo,
	MaterialBarNo=@MaterialBarNo,
	CurrNodeId=@CurrNodeId,
	LocatorNodeId=@LocatorNodeId,
	LocatorId=@LocatorId,
OffMaterialId=@OffMaterialId,
IsOver=@IsOver,
Number=@Number,
Number=@Number,
	OptDt=@OptDt,
IsProOutLocator=@IsProOutLocator,
IsOutLocator=@IsOutLocator,
HadNumber=@HadNumber
,createtime=now()
where CarNo = @CarNo ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@CarNo", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@MaterialBarNo", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@CurrNodeId", MySqlDbType.Int32),			
                    new MySqlParameter("@LocatorNodeId", MySqlDbType.Int32),			
                    new MySqlParameter("@LocatorId", MySqlDbType.Int32),			
                    new MySqlParameter("@OptDt", MySqlDbType.DateTime),			
                    new MySqlParameter("@OffMaterialId", MySqlDbType.Int32),			
                    new MySqlParameter("@Number", MySqlDbType.Int32),		
                    new MySqlParameter("@IsOver", MySqlDbType.Int32),		
                    new MySqlParameter("@IsProOutLocator", MySqlDbType.Int32),		
                    new MySqlParameter("@IsOutLocator", MySqlDbType.Int32),
                new MySqlParameter("@HadNumber", MySqlDbType.Int32)
                                      };

            parameters[0].Value = model.CarNo;
            parameters[1].Value = model.MaterialNo;
            parameters[2].Value = model.MaterialBarNo;
            parameters[3].Value = model.CurrNodeId;
            parameters[4].Value = model.LocatorNodeId;
            parameters[5].Value = model.LocatorId;
            parameters[6].Value = model.OptDt;
            parameters[7].Value = model.OffMaterialId;
            parameters[8].Value = model.Number;
            parameters[9].Value = model.IsOver;
            parameters[10].Value = model.IsProOutLocator;
            parameters[11].Value = model.IsOutLocator;
            parameters[12].Value = model.HadNumber;
            // The affected-row count is dropped, so callers cannot tell whether a row with that
            // CarNo existed.
            DbHelperSQLServer.ExecuteNonQuery(databaseString.ToString(), parameters);


        }

        /// <summary>
        /// 添加历史数据.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int AddCarHistoryRecord(CarRealInfo model)
        {
            StringBuilder databaseString = new StringBuilder();
            // Copies the car's current state into the history table with IsOver fixed at 0;
            // IsOutLocator, IsProOutLocator and HadNumber are not part of the history row.
            databaseString.Append(@"
insert into BaseData_CarHistoryInfo(CarNo,MaterialNo,MaterialBarNo,CurrNodeId,LocatorNodeId,LocatorId,OptDt,OffMaterialId,Number,IsOver)
values (@CarNo,@MaterialNo,@MaterialBarNo,@CurrNodeId,@LocatorNodeId,@LocatorId,@OptDt,@OffMaterialId,@Number,0)");
            databaseString.Append(@"
; select @@identity;  ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@CarNo", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@MaterialBarNo", MySqlDbType.VarChar,50),			
                    new MySqlParameter("@CurrNodeId", MySqlDbType.Int32),			
                    new MySqlParameter("@LocatorNodeId", MySqlDbType.Int32),			
                    new MySqlParameter("@LocatorId", MySqlDbType.Int32),			
                    new MySqlParameter("@OptDt", MySqlDbType.DateTime),			
                    new MySqlParameter("@OffMaterialId", MySqlDbType.Int32),			
                    new MySqlParameter("@Number", MySqlDbType.Int32)			
                                      };

            parameters[0].Value = model.CarNo;
            parameters[1].Value = model.MaterialNo;
            parameters[2].Value = model.MaterialBarNo;
            parameters[3].Value = model.CurrNodeId;
            parameters[4].Value = model.LocatorNodeId;
            parameters[5].Value = model.LocatorId;
            // Like AddCarRealRecord, OptDt comes from the local clock rather than from the model.
            parameters[6].Value = DateTime.Now;
            parameters[7].Value = model.OffMaterialId;
            parameters[8].Value = model.Number;
            int id = 0;
            object obj = DbHelperSQLServer.ExecuteScalar(databaseString.ToString(), parameters);
            if (obj != null && obj != DBNull.Value)
            {
                id = Convert.ToInt32(obj);
            }
            return id;

        }

        /// <summary>
        /// 获取指定的车辆信息
        /// </summary>
        /// <param name="CarNo">唯一id</param>
        public static CarRealInfo GetCarModel(string CarNo)
        {
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append(@"
select *
from BaseData_CarRealInfo");
            databaseString.Append(@"
where CarNo = @CarNo ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@CarNo", MySqlDbType.VarChar,50)			};
            parameters[0].Value = CarNo;

            CarRealInfo model = new CarRealInfo();
            // Only the first matching row is mapped; any further rows with the same CarNo are
            // ignored.
            DataSet ds = DbHelperSQLServer.Query(databaseString.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow databaseRow = ds.Tables[0].Rows[0];
                if (databaseRow["Id"] != DBNull.Value)
                {
                    model.Id = Convert.ToInt32(databaseRow["Id"]);
                }
                if (databaseRow["CarNo"] != DBNull.Value)
                {
                    model.CarNo = Convert.ToString(databaseRow["CarNo"]);
                }


                if (databaseRow["IsOver"] != DBNull.Value)
                {
                    model.IsOver = Convert.ToInt32(databaseRow["IsOver"]);
                }


                if (databaseRow["MaterialNo"] != DBNull.Value)
                {
                    model.MaterialNo = Convert.ToString(databaseRow["MaterialNo"]);
                }
                if (databaseRow["MaterialBarNo"] != DBNull.Value)
                {
                    model.MaterialBarNo = Convert.ToString(databaseRow["MaterialBarNo"]);
                }

                if (databaseRow["CurrNodeId"] != DBNull.Value)
                {
                    model.CurrNodeId = Convert.ToInt32(databaseRow["CurrNodeId"]);
                }
                if (databaseRow["LocatorNodeId"] != DBNull.Value)
                {
                    model.LocatorNodeId = Convert.ToInt32(databaseRow["LocatorNodeId"]);
                }
                if (databaseRow["LocatorId"] != DBNull.Value)
                {
                    model.LocatorId = Convert.ToInt32(databaseRow["LocatorId"]);
                }
                if (databaseRow["OptDt"] != DBNull.Value)
                {
                    model.OptDt = Convert.ToDateTime(databaseRow["OptDt"]);
                }


                // Only Id, CarNo, IsOver, the material fields, the node and locator ids and OptDt
                // are filled; the other CarRealInfo properties keep their defaults.
                return model;
            }
            else
            {
                // null means no car has that number, unlike the list readers, which return empty
                // lists.
                return null;
            }
        }


        /// <summary>
        /// 根据条件获取产线扫描数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static List<LineCatchArea> GetLineCatchAreaList(string where)
        {
            List<LineCatchArea> modelList = new List<LineCatchArea>();
            // where is appended after "isdeleted=0" without a keyword, so it must begin with
            // "and", for example " and Id=5"; an empty string returns every live area.
            string strSql =
                $@"select * from  basedata_linecatcharea where isdeleted=0 {where}";
            DataSet ds = DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    LineCatchArea model = new LineCatchArea();
                    if (dr["Id"] != DBNull.Value)
                    {
                        model.Id = Convert.ToInt32(dr["Id"]);
                    }

                    if (dr["AreaNo"] != DBNull.Value)
                    {
                        model.AreaNo = Convert.ToString(dr["AreaNo"]);
                    }

                    // MaterialNo and MaterialNm use ToString without a DBNull check, so NULL
                    // becomes an empty string rather than leaving the property unset.
                    model.MaterialNo = dr["Materialno"].ToString();
                    model.MaterialNm = dr["MaterialNm"].ToString();

                    if (dr["AreaNm"] != DBNull.Value)
                    {
                        model.AreaNm = Convert.ToString(dr["AreaNm"]);
                    }

                    if (dr["LineNo"] != DBNull.Value)
                    {
                        model.LineNo = dr["LineNo"].ToString();
                    }

                    // The numeric columns are parsed only when their text is not empty, which
                    // skips NULL but would still throw on non-numeric text.
                    if (dr["AreaType"].ToString() != "")
                    {
                        model.AreaType = int.Parse(dr["AreaType"].ToString());
                    }

                    if (dr["MaxNumber"].ToString() != "")
                    {
                        model.MaxNumber = int.Parse(dr["MaxNumber"].ToString());
                    }

                    if (dr["AreaStorageType"].ToString() != "")
                    {
                        model.AreaStorageType = int.Parse(dr["AreaStorageType"].ToString());
                    }

                    modelList.Add(model);
                }
            }
            return modelList;

        }




        /// <summary>
        /// 根据条件获取产线数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static DataTable GetLineCatchAreaDt(string where)
        {
            // Returns area numbers aliased as selectitem; where follows "isdeleted=0" and must
            // begin with "and".
            string strSql =
                $@"select  areano as  selectitem from  basedata_linecatcharea where isdeleted=0 {where}";
            DataSet ds = DbHelperSQLServer.Query(strSql);
            // Unlike most readers, the table is returned even when it has no rows, so callers may
            // receive an empty table instead of null.
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else
                return null;
        }

        /// <summary>
        /// 获取Plc数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static Dictionary<string, PlcSetting> GetPlcSettingList(string where)
        {
            Dictionary<string, PlcSetting> modelDic = new Dictionary<string, PlcSetting>();
            // Loads every live PLC setting into a dictionary keyed by PlcNo.
            string strSql =
              $@"select * from  BaseData_PlcSetting  where isdeleted=0";
            DataSet ds = DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {

                    PlcSetting model = new PlcSetting();
                    if (dr["Id"] != DBNull.Value)
                    {
                        model.Id = Convert.ToInt32(dr["Id"]);
                    }

                    if (dr["PlcNo"] != DBNull.Value)
                    {
                        model.PlcNo = Convert.ToString(dr["PlcNo"]);
                    }

                    if (dr["PlcAddress"] != DBNull.Value)
                    {
                        model.PlcAddress = Convert.ToString(dr["PlcAddress"]);
                    }

                    if (dr["PlcValueLength"] != DBNull.Value)
                    {
                        model.PlcValueLength = Convert.ToString(dr["PlcValueLength"]);
                    }
                    if (dr["PlcDataType"] != DBNull.Value)
                    {
                        model.PlcDataType = Convert.ToInt32(dr["PlcDataType"]);
                    }

                    // Dictionary.Add throws ArgumentException when two rows share a PlcNo, so the
                    // key must be unique among non-deleted rows.
                    modelDic.Add(model.PlcNo, model);
                }
            }
            return modelDic;
        }

        /// <summary>
        /// 获取产线连接数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static List<LinePreInfo> GetLinePreInfoList(string where)
        {
            List<LinePreInfo> modelList = new List<LinePreInfo>();
            // Reads every line link row; the where argument takes no part in the query.
            string strSql =
              $@"select * from  BaseData_LinePreInfo ";
            DataSet ds = DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {

                    LinePreInfo model = new LinePreInfo();
                    if (dr["Id"] != DBNull.Value)
                    {
                        model.Id = Convert.ToInt32(dr["Id"]);
                    }
                    if (dr["LinePreNo"] != DBNull.Value)
                    {
                        model.LinePreNo = Convert.ToString(dr["LinePreNo"]);
                    }


                    if (dr["LineStartNo"] != DBNull.Value)
                    {
                        model.LineStartNo = Convert.ToString(dr["LineStartNo"]);
                    }


                    if (dr["LineEndNo"] != DBNull.Value)
                    {
                        model.LineEndNo = Convert.ToString(dr["LineEndNo"]);
                    }

                    // AllNeedTime and RunType are converted only when not NULL, so a NULL leaves
                    // the model default.
                    if (dr["AllNeedTime"] != DBNull.Value)
                    {
                        model.AllNeedTime = Convert.ToInt32(dr["AllNeedTime"]);
                    }
                    if (dr["RunType"] != DBNull.Value)
                    {
                        model.RunType = Convert.ToInt32(dr["RunType"]);
                    }

                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获取节点配置 
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static List<NodeSetting> GetNodeSettingList(string where, List<LineCatchArea> Arealist)
        {
            List<NodeSetting> modelList = new List<NodeSetting>();
            // Joins each node to five PLC settings and its catch area. SELECT * makes repeated
            // column names take numeric suffixes in join order: a.Id stays Id, b.Id becomes Id1,
            // g.Id Id2, then c through f give Id3 to Id6. PLC columns follow the same pattern,
            // with PlcNo from b, PlcNo1 from c and up to PlcNo4 from f. The reads below depend on
            // this order.
            string strSql =
              $@"select * from  basedata_nodesetting a   
left join basedata_plcsetting b  on  a.PlcId=b.Id  
left join basedata_linecatcharea g  on g.Id=a.LineAreaId
left join basedata_plcsetting c  on  a.PlcId2=c.Id  
left join basedata_plcsetting d  on  a.PlcId3=d.Id  
left join basedata_plcsetting e  on  a.PlcId4=e.Id  
left join basedata_plcsetting f  on  a.PlcId5=f.Id  
 where a.isdeleted=0;

 ";

            DataSet ds = DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 )
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {

                    NodeSetting model = new NodeSetting();
                    if (dr["Id"] != DBNull.Value)
                    {
                        model.Id = Convert.ToInt32(dr["Id"]);
                    }

                    if (dr["NodeNo"] != DBNull.Value)
                    {
                        model.NodeNo= Convert.ToString(dr["NodeNo"]);
                    }


                    if (dr["NodeDesc"] != DBNull.Value)
                    {
                        model.NodeDesc = Convert.ToString(dr["NodeDesc"]);
                    }

                    if (dr["PlcId"] != DBNull.Value)
                    {
                        model.PlcId1 = Convert.ToInt32(dr["PlcId"]);
                    }

                    if (dr["NodeType"] != DBNull.Value)
                    {
                        model.NodeType = Convert.ToInt32(dr["NodeType"]);
                    }
                    if (dr["LineAreaId"] != DBNull.Value)
                    {
                        model.LineAreaId = Convert.ToInt32(dr["LineAreaId"]);
                       // Arealist must not be null once any node has a LineAreaId, since
                       // FirstOrDefault throws on a null source; with no match, LineCatchArea is
                       // left as it was.
                       LineCatchArea Area = Arealist.FirstOrDefault(t => t.Id == model.LineAreaId);

                        if (Area != null)
                        {
                            model.LineCatchArea = Area;
                        }
                    }

                    // The port columns are parsed only when their text is non-empty, so NULL
                    // leaves the defaults; non-numeric text would throw.
                    if (dr["LocalThriftip"].ToString() != "")
                    {
                        model.LocalThriftip = dr["LocalThriftip"].ToString();
                    }

                    if (dr["LocalThriftport"].ToString() != "")
                    {
                        model.LocalThriftport = int.Parse(dr["LocalThriftport"].ToString());
                    }

                    if (dr["ServerThriftport"].ToString() != "")
                    {
                        model.ServerThriftport = int.Parse(dr["ServerThriftport"].ToString());
                    }

                    if (dr["IsStaticNumber"] != DBNull.Value)
                    {
                        model.IsStaticNumber = Convert.ToInt32(dr["IsStaticNumber"]);
                    }

                    if (dr["IsClearCar"] != DBNull.Value)
                    {
                        model.IsClearCar = Convert.ToInt32(dr["IsClearCar"]);
                    }

                    // The first PLC comes from join b, so its id is read from Id1; Id2 belongs to
                    // the catch-area join and is skipped.
                    PlcSetting Plc1 = new PlcSetting();

                    if (dr["Id1"] != DBNull.Value)
                    {
                        Plc1.Id = Convert.ToInt32(dr["Id1"]);
                    }

                    if (dr["PlcNo"] != DBNull.Value)
                    {
                        Plc1.PlcNo = Convert.ToString(dr["PlcNo"]);
                    }
                    if (dr["PlcAddress"] != DBNull.Value)
                    {
                        Plc1.PlcAddress = Convert.ToString(dr["PlcAddress"]);
                    }

                    if (dr["PlcValueLength"] != DBNull.Value)
                    {
                        Plc1.PlcValueLength = Convert.ToString(dr["PlcValueLength"]);
                    }

                    if (dr["PlcDataType"] != DBNull.Value)
                    {
                        Plc1.PlcDataType = Convert.ToInt32(dr["PlcDataType"]);
                    }


                    model.PlcSetting1 =Plc1;


                    // PlcSetting2 to PlcSetting5 are always created, so they are never null even
                    // when the node has no second to fifth PLC; in that case their fields stay at
                    // defaults.
                    model.PlcSetting2 =new PlcSetting();

                    // Id3 and the columns ending in 1 belong to join c, the PLC named by PlcId2.
                    if (dr["Id3"] != DBNull.Value)
                    {
                        model.PlcSetting2.Id = Convert.ToInt32(dr["Id3"]);
                    }

                    if (dr["PlcNo1"] != DBNull.Value)
                    {
                        model.PlcSetting2.PlcNo = Convert.ToString(dr["PlcNo1"]);
                    }
                    if (dr["PlcAddress1"] != DBNull.Value)
                    {
                        model.PlcSetting2.PlcAddress = Convert.ToString(dr["PlcAddress1"]);
                    }

                    if (dr["PlcValueLength1"] != DBNull.Value)
                    {
                        model.PlcSetting2.PlcValueLength = Convert.ToString(dr["PlcValueLength1"]);
                    }

                    if (dr["PlcDataType1"] != DBNull.Value)
                    {
                        model.PlcSetting2.PlcDataType = Convert.ToInt32(dr["PlcDataType1"]);
                    }


                    model.PlcSetting3 = new PlcSetting();

                    // Id4 and the columns ending in 2 belong to join d, the PLC named by PlcId3.
                    if (dr["Id4"] != DBNull.Value)
                    {
                        model.PlcSetting3.Id = Convert.ToInt32(dr["Id4"]);
                    }

                    if (dr["PlcNo2"] != DBNull.Value)
                    {
                        model.PlcSetting3.PlcNo = Convert.ToString(dr["PlcNo2"]);
                    }
                    if (dr["PlcAddress2"] != DBNull.Value)
                    {
                        model.PlcSetting3.PlcAddress = Convert.ToString(dr["PlcAddress2"]);
                    }

                    if (dr["PlcValueLength2"] != DBNull.Value)
                    {
                        model.PlcSetting3.PlcValueLength = Convert.ToString(dr["PlcValueLength2"]);
                    }

                    if (dr["PlcDataType2"] != DBNull.Value)
                    {
                        model.PlcSetting3.PlcDataType = Convert.ToInt32(dr["PlcDataType2"]);
                    }



                    model.PlcSetting4 = new PlcSetting();

                    // Id5 and the columns ending in 3 belong to join e, the PLC named by PlcId4.
                    if (dr["Id5"] != DBNull.Value)
                    {
                        model.PlcSetting4.Id = Convert.ToInt32(dr["Id5"]);
                    }

                    if (dr["PlcNo3"] != DBNull.Value)
                    {
                        model.PlcSetting4.PlcNo = Convert.ToString(dr["PlcNo3"]);
                    }
                    if (dr["PlcAddress3"] != DBNull.Value)
                    {
                        model.PlcSetting4.PlcAddress = Convert.ToString(dr["PlcAddress3"]);
                    }

                    if (dr["PlcValueLength3"] != DBNull.Value)
                    {
                        model.PlcSetting4.PlcValueLength = Convert.ToString(dr["PlcValueLength3"]);
                    }

                    if (dr["PlcDataType3"] != DBNull.Value)
                    {
                        model.PlcSetting4.PlcDataType = Convert.ToInt32(dr["PlcDataType3"]);
                    }



                    model.PlcSetting5 = new PlcSetting();

                    // Id6 and the columns ending in 4 belong to join f, the PLC named by PlcId5.
                    if (dr["Id6"] != DBNull.Value)
                    {
                        model.PlcSetting5.Id = Convert.ToInt32(dr["Id6"]);
                    }

                    if (dr["PlcNo4"] != DBNull.Value)
                    {
                        model.PlcSetting5.PlcNo = Convert.ToString(dr["PlcNo4"]);
                    }
                    if (dr["PlcAddress4"] != DBNull.Value)
                    {
                        model.PlcSetting5.PlcAddress = Convert.ToString(dr["PlcAddress4"]);
                    }

                    if (dr["PlcValueLength4"] != DBNull.Value)
                    {
                        model.PlcSetting5.PlcValueLength = Convert.ToString(dr["PlcValueLength4"]);
                    }

                    if (dr["PlcDataType4"] != DBNull.Value)
                    {
                        model.PlcSetting5.PlcDataType = Convert.ToInt32(dr["PlcDataType4"]);
                    }


                    modelList.Add(model);
                }
            }
            return modelList;
        }





        /// <summary>
        /// 根据指定SQL语句获取数据
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public static List<MaterialInfo> GetMaterialInfoList(string strWhere)
        {
            StringBuilder databaseString = new StringBuilder();
            databaseString.Append("select ");
            // Both time columns are formatted as text, though only Id, number and name are copied
            // into the model.
            databaseString.Append(" Id, material_no, material_name, is_delete, DATE_FORMAT(create_time,'%Y-%m-%d %H:%i:%s') create_time, create_id, " +
                "create_by, DATE_FORMAT(modify_time, '%Y-%m-%d %H:%i:%s') modify_time, modify_id, modify_by  ");
            databaseString.Append("from base_materialinfo");
            // The WHERE clause, including is_delete=0, is added only when strWhere is not blank,
            // and strWhere follows "is_delete=0" directly, so it must begin with "and". With blank
            // input every row is returned, deleted ones included.
            if (!string.IsNullOrWhiteSpace(strWhere))
                databaseString.Append(" where "+" is_delete=0 "+ strWhere);

            List<MaterialInfo> modelList = new List<MaterialInfo>();

            DataSet databaseSet = DbHelperSQLServer.Query(databaseString.ToString());
            if (databaseSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow databaseRow in databaseSet.Tables[0].Rows)
                {
                    MaterialInfo model = new MaterialInfo();
                    if (databaseRow["Id"] != DBNull.Value)
                    {
                        // Id must hold GUID text; any other text makes Guid.Parse throw a
                        // FormatException and ends the whole load.
                        model.Id = Guid.Parse(databaseRow["Id"].ToString());
                    }

                    if (databaseRow["material_no"] != DBNull.Value)
                    {
                        // Material numbers are trimmed and upper-cased, so " ab12 " is stored as
                        // "AB12"; lookups against this list, such as the BOM matching in
                        // GetMaterialBomList, need keys in the same form.
                        model.MaterialNo = Convert.ToString(databaseRow["material_no"]).Trim().ToUpper();
                    }

                    if (databaseRow["material_name"] != DBNull.Value)
                    {
                        model.MaterialNm = Convert.ToString(databaseRow["material_name"]);
                    }
               

                    modelList.Add(model);
                }
            }
            return modelList;
        }





    }




}
