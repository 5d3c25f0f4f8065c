/*
 * Reads and writes a manufacturing database for one piece of equipment through the shared
 * Utils.netClientDBHelper. Query methods fetch a day's work orders with per-order transfer counts,
 * shifts, teams, equipment state, transfer history, and today's highest RFID and report codes.
 * Write methods record station entries, pause or resume work orders, log shift changes, mark first
 * checks and store material consumption. Reads bind their filter values as SqlParameter objects,
 * while writes build SQL text and pass caller and login values through SqlText. The report-work
 * methods look up the equipment name and any child order, then scale the count to the child's
 * split quantity before building their inserts.
 */
using CommonFunc.Tools;
using System.Data;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEREL.Models.Model.FoamingMac;

namespace PELDEREL.Data.DBService
{
    /// <summary>
    /// The class holds no state of its own. Every method goes through the static
    /// Utils.netClientDBHelper, and user, team, shift, IP and version values come from the static
    /// CommonFunc.LoginUser, so the rows written depend on who is signed in.
    /// </summary>
    public class FormingMachineService
    {
        /// <summary>
        /// 获取预算进站工单数据
        /// </summary>
        /// <param name="devicecode"></param>
        /// <param name="workDate"></param>
        /// <returns></returns>
        public DataTable GetFormingMachineInfo(string devicecode, string workDate)
        {

            // DISTINCT collapses rows that the shift join would otherwise repeat. The constant '0'
            // AS totalCount adds a string column that the loop below fills in for each row. Both
            // sides of the date test go through CONVERT(VARCHAR(10), ..., 120), which keeps only
            // the yyyy-mm-dd part. A workDate such as yyyy-MM-dd HH:mm therefore matches every
            // order of that day. The line code is matched with LIKE, so an empty devicecode
            // becomes '%%' and matches every non-null prod_line_code.
            string sql = @"SELECT DISTINCT
	                        ord.workorder_id,
	                        ord.workorder_code,
	                        ord.product_name,
	                        product_code,
	                        isnull( car_num, 0 ) AS car_num,
	                        isnull( product_date, '1900-01-01 08:00:00' ) AS plan_time,
	                        ord.status,
	                        ord.route_code,
	                        ord.attr1,
	                        ord.shift_id,
                        shift.Shift_Desc,'0' as totalCount		
                        FROM
                        pro_order_workorder ord WITH (NOLOCK) 
                        LEFT JOIN base_shifts_t shift WITH (NOLOCK) on ord.shift_id = shift.Shift_Id
                        WHERE
                         CONVERT(VARCHAR(10), ord.product_date , 120) = CONVERT(VARCHAR(10), @workDate, 120 ) 
                         And ord.prod_line_code like '%' + @devicecode + '%' ";


            // A null workDate or devicecode is sent as an empty string rather than as DBNull.
            DataSet ds = Utils.netClientDBHelper.getDataSet(sql, new SqlParameter[]
            {
                new SqlParameter("@workDate", workDate ?? ""),
                new SqlParameter("@devicecode", devicecode ?? "")
            });

            // The method returns null, not an empty table, when the helper returns nothing or no
            // order matches, so callers must test for null.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // One extra count query runs for each returned order, so a day with 30 orders
                // costs 31 round trips.
                foreach (DataRow line in ds.Tables[0].Rows)
                {
                    string workorder_id = line["workorder_id"].ToString();
                    // Unlike the main query, this count matches equipmentCode exactly rather than
                    // with LIKE. It also joins through OrderCode against the order's workorder_id,
                    // which is the value InsertData stores in OrderCode. Because of GROUP BY, an
                    // order with no transfer rows yields no result row at all instead of a row
                    // holding 0.
                    string sql2 = " select count(*) as totalCount from mes_material_transfer_result WITH (NOLOCK) \r\n" +
                        "		where CONVERT(VARCHAR(10), work_date , 120) = CONVERT(VARCHAR(10), @workDate, 120) and equipmentCode = @devicecode and OrderCode = @workorderId group by OrderCode ";
                    DataSet ds2 = Utils.netClientDBHelper.getDataSet(sql2, new SqlParameter[]
                    {
                        new SqlParameter("@workDate", workDate ?? ""),
                        new SqlParameter("@devicecode", devicecode ?? ""),
                        new SqlParameter("@workorderId", workorder_id)
                    });
                    // When the count query returns no row, the totalCount value stays as the '0'
                    // set by the main query. For example, an order with 3 matching transfer rows
                    // shows 3, and one with none keeps '0'.
                    if (ds2 != null && ds2.Tables.Count > 0 && ds2.Tables[0].Rows.Count > 0)
                    {
                        // This writes into the row of the returned table in memory only. Nothing
                        // is saved back to the database.
                        line["totalCount"] = ds2.Tables[0].Rows[0][0];
                    }
                }

                return ds.Tables[0];
            }

            return null;

        }

        /// <summary>
        /// 获取班次数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetShiftList()
        {

            // Only shifts whose del_flag is '0' are listed. The method returns null rather than an
            // empty table when none qualify.
            string sql = @"select shift_id,shift_code,shift_desc,Shift_Start_Time,Shift_End_Time from base_shifts_t where del_flag ='0' ";


            DataSet ds = Utils.netClientDBHelper.getDataSet(sql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;

        }

        /// <summary>
        /// 获取班组
        /// </summary>
        /// <returns></returns>
        public DataTable GetTeamList()
        {

            // Only teams with del_flag '0' are returned, and an empty result gives null rather
            // than an empty table.
            string sql = @"SELECT team_id,team_code,team_desc FROM [dbo].[base_team_t] where del_flag ='0' ";


            DataSet ds = Utils.netClientDBHelper.getDataSet(sql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;

        }
        /// <summary>
        /// Counts the transfer rows with rfid_status '1' of one equipment, work date and shift.
        /// </summary>
        public string getnumber(string equipmentCode,string workDate, string shiftId)
        {
            // work_date is compared as is, without the ten-character date truncation that
            // GetFormingMachineInfo applies. A match therefore depends on workDate being in the
            // form the column holds. Only rows with rfid_status '1' are counted, which is the
            // value InsertData writes.
            string sql = "SELECT COUNT(*) FROM mes_material_transfer_result WHERE equipmentCode=@equipmentCode and work_date=@workDate and shift_id=@shiftId and rfid_status='1'";
            DataSet ds = Utils.netClientDBHelper.getDataSet(sql, new SqlParameter[]
            {
                new SqlParameter("@equipmentCode", equipmentCode ?? ""),
                new SqlParameter("@workDate", workDate ?? ""),
                new SqlParameter("@shiftId", shiftId ?? "")
            });
            // COUNT(*) without GROUP BY always produces exactly one row, so Rows[0] exists
            // whenever a table comes back. No matches gives "0", and null appears only when the
            // helper returns no dataset or no table.
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString();
            }
            return null;

        }

        /// <summary>
        /// 获取开壳机状态
        /// </summary>
        /// <param name="devicecode"></param>
        /// <returns></returns>
        public DataTable GetFormingMachineState(string devicecode)
        {

            // The equipment code is matched exactly here, unlike the LIKE match in
            // GetFormingMachineInfo. An unknown code returns null, and a found code returns its
            // status and plc_ip columns.
            string sql = "select status,plc_ip from base_equipment where equipment_code =  @devicecode; ";

            DataSet ds = Utils.netClientDBHelper.getDataSet(sql, new SqlParameter[]
            {
                new SqlParameter("@devicecode", devicecode ?? "")
            });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }

        /// <summary>
        /// 查询投入历史数据
        /// </summary>
        /// <param name="workOrderCode"></param>
        /// <param name="devicecode"></param>
        /// <param name="workDate"></param>
        /// <returns></returns>
        public DataTable GetInOutHistoryList(string workOrderCode,string devicecode,string workDate)
        {

            // The transfer table's OrderCode is joined to the order's workorder_id, while the
            // filter uses the order's workorder_code. Filtering on an ord column in WHERE drops
            // transfer rows that have no matching order, despite the LEFT JOIN. DISTINCT removes
            // the copies that several wet plan detail rows for one order would create. The newest
            // update_time comes first.
            string sql = @"SELECT DISTINCT ord.workorder_id,ord.workorder_code,res.OrderCode,ord.product_name,product_code,isnull(car_num,0) as car_num,
isnull([begin],'1900-01-01 08:00:00') as [begin],ord.status,ord.route_code,ord.attr1,work_batch_code,res.taskcode,res.rfid,plan_time ,res.update_time
FROM [dbo].[mes_material_transfer_result] res
LEFT JOIN pro_order_workorder ord on res.OrderCode = ord.workorder_id
left JOIN pro_wet_material_plan_detail wet on wet.workorder_id = ord.workorder_id
LEFT JOIN pro_rfid_process_detail rfid on rfid.workorder_code = ord.workorder_code and rfid.rfid = res.rfid
where equipmentCode = @devicecode and work_date = @workDate and ord.workorder_code = @workOrderCode  and res.OrderCode is not null " +
" ORDER BY update_time desc;  ";

            DataSet ds = Utils.netClientDBHelper.getDataSet(sql, new SqlParameter[]
            {
                new SqlParameter("@devicecode", devicecode ?? ""),
                new SqlParameter("@workDate", workDate ?? ""),
                new SqlParameter("@workOrderCode", workOrderCode ?? "")
            });

            // As with the other readers, no matching rows gives null rather than an empty table.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }

        /// <summary>
        /// 获取完工报工历史数据
        /// </summary>
        /// <param name="devicecode"></param>
        /// <returns></returns>
        public DataTable GetCompleteHistoryList(string devicecode)
        {

            // The equipment code is the devicecode argument and taskcode is fixed as '0'. Rows are
            // ordered by plan_time.
            string sql = @"SELECT ord.workorder_id,ord.workorder_code,res.OrderCode,ord.product_name,product_code,isnull(car_num,0) as car_num,
isnull([begin],'1900-01-01 08:00:00') as [begin],ord.status ,ord.route_code,ord.attr1,work_batch_code,res.taskcode,res.rfid,plan_time ,res.update_time
FROM [dbo].[mes_material_transfer_result] res
LEFT JOIN pro_order_workorder ord on res.OrderCode = ord.workorder_id
left JOIN pro_wet_material_plan_detail wet on wet.workorder_id = ord.workorder_id
LEFT JOIN pro_rfid_process_detail rfid on rfid.workorder_code = ord.workorder_code and rfid.rfid = res.rfid
where res.taskcode = '0' and equipmentCode = @devicecode and res.OrderCode is not null " +
" ORDER BY plan_time; ";

            // This call uses the single-parameter overload of getDataSet. There is no date or
            // order filter, so every taskcode '0' row ever written for the device is returned.
            // Unlike GetInOutHistoryList there is no DISTINCT, so several wet plan detail rows for
            // one order repeat its transfer row.
            DataSet ds = Utils.netClientDBHelper.getDataSet(sql, new SqlParameter("@devicecode", devicecode ?? ""));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }


        /// <summary>
        /// 获取工单状态
        /// </summary>
        /// <param name="orderCode"></param>
        /// <returns></returns>
        public string GetWorkOrderStatus(string orderCode)
        {
            // workorder_code is used here, not workorder_id, so callers pass the human-facing
            // order code.
            string sql = "select status from pro_order_workorder where workorder_code = @orderCode";

            object result = Utils.netClientDBHelper.getScalar(sql, new SqlParameter[]
            {
                new SqlParameter("@orderCode", orderCode ?? "")
            });
            // A null result from getScalar gives an empty string. A DBNull status also turns into
            // "" through ToString.
            return result == null ? "" : result.ToString();
        }

        /// <summary>
        /// 暂停工单数据
        /// </summary>
        /// <param name="orderCode"></param>
        /// <param name="status"></param>
        public bool UpdateWorkOrder(string orderCode, string status,string remark,string type,string deviceCode)
        {
            // The status update is added before the log insert, and both go to executeBatchSql as
            // one list.
            List<string> listString = new List<string>();
            string insertLog;
            // The new status "w4" pauses (logged w2 -> w4); any other resumes (logged w4 -> status).
            if (status.Equals("w4"))
            {
                // Placeholder {3} takes type and fills operation_type, {4} takes the new status,
                // {5} the device code, {6} the remark and {7} the order code. The id comes from
                // GetUUID and the time comes from the database's GetDate. A null status throws at
                // the Equals call above before any SQL is built.
                insertLog = string.Format(@"INSERT INTO [dbo].[mes_operation_log] 
                                ([id], [user_id], [user_name], [operation_type], [operation_time], 
                                [operation_desc], [old_value], [new_value], [device_code],[remark],[order_code]) 
                                VALUES 
                                ('{0}', '{1}', '{2}', '{3}', GetDate(),
                                 '工单状态更新-暂停', 'w2', '{4}', '{5}','{6}','{7}');",
                                CommonFunc.Common.GetUUID(), SqlText(CommonFunc.LoginUser.UserId), SqlText(CommonFunc.LoginUser.UserName), SqlText(type), SqlText(status), SqlText(deviceCode), SqlText(remark), SqlText(orderCode));
            }
            else
            {
                // This is the same insert as the pause branch, but with old_value fixed at 'w4'
                // and a different operation_desc literal. It is used for every status other than
                // "w4".
                insertLog = string.Format(@"INSERT INTO [dbo].[mes_operation_log] 
                                ([id], [user_id], [user_name], [operation_type], [operation_time], 
                                [operation_desc], [old_value], [new_value], [device_code],[remark],[order_code]) 
                                VALUES 
                                ('{0}', '{1}', '{2}', '{3}', GetDate(),
                                 '工单状态更新-恢复', 'w4', '{4}', '{5}','{6}','{7}');",
                CommonFunc.Common.GetUUID(), SqlText(CommonFunc.LoginUser.UserId), SqlText(CommonFunc.LoginUser.UserName), SqlText(type), SqlText(status), SqlText(deviceCode), SqlText(remark), SqlText(orderCode));
            }

            // The update matches on workorder_code, the same key GetWorkOrderStatus reads. Doubled
            // single quotes from SqlText keep each value inside its quoted literal.
            string sql = "update pro_order_workorder set status = '" + SqlText(status) + "' where workorder_code = '" + SqlText(orderCode) + "'";
            listString.Add(sql);
            listString.Add(insertLog);
            // The method returns whatever bool the helper reports for the two-statement batch.
            return Utils.netClientDBHelper.executeBatchSql(listString);
        }
        /// <summary>
        ///  创建进站数据
        /// </summary>
        /// <param name="formingModel"></param>
        /// <returns></returns>
        public bool InsertData(FoamingMacModel formingModel)
        {
            // Values are concatenated into the SQL text, so each caller-supplied value goes
            // through SqlText. status is fixed at '4', rfid_status at '1', taskcode at '0' and state
            // at '1'. The equipment code comes from the DeviceCode app setting, not from the
            // model.
            string sql = @"INSERT INTO [mes_material_transfer_result] (
	[id],
	[begin],
	[beout],
	[equipmentCode],
	[OrderCode],
	[sku],
	[planID],
	[rfid],
	[now_process_id],
	[status],
	[create_time],
	[rfid_status],
	[taskcode],
	[state],
    [update_time]
)
VALUES
	(
		'" + CommonFunc.Common.GetUUID() + "',"
+"GetDate(),"
+"GetDate(),"
+"'"+ SqlText(Utils.GetAppSetting("DeviceCode")) + "',"
+"'" + SqlText(formingModel.workorder_id) + "',"
+"'" + SqlText(formingModel.product_code) + "',"
+"'',"
+"'" + SqlText(formingModel.rfid) + "',"
+"'',"
+"'4',"
+"GetDate(),"
+"'1',"
+"'0',"
+"'1',"
+@"GetDate()
	);";
            // The insert counts as a success when the helper reports at least one affected row.
            // The id, begin, beout, create_time and update_time values are produced by GetUUID and
            // the server's GetDate, not taken from the model. planID and now_process_id are
            // written as empty strings.
            int result = Utils.netClientDBHelper.executeUpdate(sql);

            return result > 0;
        }

        /// <summary>
        /// 报工
        /// </summary>
        /// <param name="selectRow"></param>
        /// <param name="orderQuntity"></param>
        /// <param name="workCount"></param>
        /// <param name="reportCode"></param>
        /// <param name="workTime"></param>
        /// <param name="userCount"></param>
        /// <param name="costCenter"></param>
        /// <param name="batchCode"></param>
        /// <param name="isEndReport"></param>
        /// <param name="deviceCode"></param>
        /// <returns></returns>
        public bool ExecuteReportWork(DataRowView selectRow, string orderQuntity, string workCount, string reportCode,
            string workTime, string userCount, string costCenter,string batchCode,string isEndReport,string deviceCode)
        {
            // 设备名称
            string getDeviceNameSql = "SELECT equipment_code,equipment_name FROM [dbo].[base_equipment] WHERE equipment_code=@deviceCode";
            // The name stays "" when the device code is not in base_equipment, and the inserts
            // then write an empty machine_name.
            string deviceName = "";
            DataSet deviceSet = Utils.netClientDBHelper.getDataSet(getDeviceNameSql, new SqlParameter[]
            {
                new SqlParameter("@deviceCode", deviceCode ?? "")
            });
            if (deviceSet != null && deviceSet.Tables.Count > 0 && deviceSet.Tables[0].Rows.Count > 0)
            {
                deviceName = deviceSet.Tables[0].Rows[0]["equipment_name"].ToString();
            }
            //主工单的数据
            string selProduceOrderSql = @"select workorder_code,product_code,product_name,quantity_split,unit  from pro_order_workorder where parent_order = @parentOrder";
            // These stay empty unless a child order exists. An empty workOrderCode is what later
            // selects the single-insert branch.
            string workOrderCode = "";
            string productCode = "";
            string productName = "";
            string quantitySplit = "";
            string unit = "";
            // This looks for orders whose parent_order equals the selected row's workorder_code,
            // that is, a child of the selected order.
            DataSet selProduceOrderSet = Utils.netClientDBHelper.getDataSet(selProduceOrderSql, new SqlParameter[]
            {
                new SqlParameter("@parentOrder", Convert.ToString(selectRow["workorder_code"]))
            });
            // If several children exist, only the first row returned is used. A NULL
            // quantity_split turns into "" through ToString and later yields a split quantity of
            // 0.
            if (selProduceOrderSet != null && selProduceOrderSet.Tables.Count > 0 && selProduceOrderSet.Tables[0].Rows.Count > 0)
            {
                workOrderCode = selProduceOrderSet.Tables[0].Rows[0]["workorder_code"].ToString();
                productCode = selProduceOrderSet.Tables[0].Rows[0]["product_code"].ToString();
                productName = selProduceOrderSet.Tables[0].Rows[0]["product_name"].ToString();
                quantitySplit = selProduceOrderSet.Tables[0].Rows[0]["quantity_split"].ToString();
                unit = selProduceOrderSet.Tables[0].Rows[0]["unit"].ToString();

            }
            double prodProportion = Convert.ToDouble(workCount) / Convert.ToDouble(orderQuntity);
            // The child's share is its quantity_split scaled by the ratio. With a ratio of 0.25
            // and a quantity_split of 400, qtySplit is 100. When quantity_split is empty, Convert
            // is not called and qtySplit is 0.
            double qtySplit = quantitySplit == "" ? 0 : prodProportion * Convert.ToDouble(quantitySplit);
            List<string> exeSqlList = new List<string>();

            // When a child order exists, two report rows are written: one for the selected order
            // and one for its child. Otherwise only the selected order gets a row.
            if (workOrderCode != "")
            {
                // This inserts the selected order's row, with workCount as both quantity and
                // quantity_feedback, and parent_order '0' from the trailing 0 argument.
                // Placeholder {22} is left unquoted because its argument already carries its own
                // quotes around userCount. team_code is written as an N'' literal to keep Unicode
                // text. upload_time is set to the server's GetDate while upload_status is '0'.
                string exeSql = string.Format(@"INSERT INTO [dbo].[mes_report_work] 
                                ([id], [report_type], [report_code], [workorder_code], [product_code], [product_name], 
                                [spec], [unit], [quantity], [quantity_feedback], [quantity_qualified], [quantity_unqualified], 
                                [user_name], [nick_name], [feedback_channel], [feedback_time], [record_user], [status], 
                                [remark], [work_time], [machine_code], [machine_name], [team_code], [shift_code], 
                                [attr1], [attr2], [attr3], [attr4], [create_by], [create_time], 
                                [update_time], [update_by], [upload_time], [upload_status], [upload_msg], [prod_type], 
                                [use_man], [work_center],[del_flag],[batch],[end_report],[parent_order]) 
                                VALUES 
                                ('{0}', 'SELF', '{1}', '{2}', '{3}', '{4}', 
                                '{5}', '{6}', {7}, {8}, 0, 0,
                                '{9}', '{10}', 'PC', '{11}', '{12}', 'PREPARE',
                                '无', '{13}', '{14}', '{15}', N'{16}', '{17}', 
                                NULL, NULL, NULL, NULL, '{18}', '{19}', 
                                '{20}', '{21}',GetDate(), '0',  NULL, 'prod',
                                 {22}, '{23}','0','{24}','{25}','{26}');",
                CommonFunc.Common.GetUUID(), SqlText(reportCode), SqlText(selectRow["workorder_code"]), SqlText(selectRow["product_code"]), SqlText(selectRow["product_name"]), SqlText(selectRow["product_spc"]),
                SqlText(selectRow["unit"]), Convert.ToDouble(workCount), Convert.ToDouble(workCount), SqlText(CommonFunc.LoginUser.UserCode), SqlText(CommonFunc.LoginUser.UserName),
                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName), SqlText(workTime), SqlText(deviceCode), SqlText(deviceName),
                SqlText(CommonFunc.LoginUser.TeamCode), SqlText(selectRow["shift_id"]),SqlText(CommonFunc.LoginUser.UserName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName), 
                "'" + SqlText(userCount) + "'", SqlText(costCenter),SqlText(batchCode),SqlText(isEndReport),0);

                // This inserts the child order's row, using the child's code, product, name and
                // unit with qtySplit as its quantity. parent_order points back to the selected
                // order's workorder_code. spec still comes from the selected row's product_spc,
                // not from the child.
                string exeSql1 = string.Format(@"INSERT INTO [dbo].[mes_report_work] 
                                ([id], [report_type], [report_code], [workorder_code], [product_code], [product_name], 
                                [spec], [unit], [quantity], [quantity_feedback], [quantity_qualified], [quantity_unqualified], 
                                [user_name], [nick_name], [feedback_channel], [feedback_time], [record_user], [status], 
                                [remark], [work_time], [machine_code], [machine_name], [team_code], [shift_code], 
                                [attr1], [attr2], [attr3], [attr4], [create_by], [create_time], 
                                [update_time], [update_by], [upload_time], [upload_status], [upload_msg], [prod_type], 
                                [use_man], [work_center],[del_flag],[batch],[end_report],[parent_order]) 
                                VALUES 
                                ('{0}', 'SELF', '{1}', '{2}', '{3}', '{4}', 
                                '{5}', '{6}', {7}, {8}, 0, 0,
                                '{9}', '{10}', 'PC', '{11}', '{12}', 'PREPARE',
                                '无', '{13}', '{14}', '{15}', N'{16}', '{17}', 
                                NULL, NULL, NULL, NULL, '{18}', '{19}', 
                                '{20}', '{21}',GetDate(), '0',  NULL, 'prod',
                                 {22}, '{23}','0','{24}','{25}','{26}');",
               CommonFunc.Common.GetUUID(), SqlText(reportCode), SqlText(workOrderCode), SqlText(productCode), SqlText(productName), SqlText(selectRow["product_spc"]),
               SqlText(unit), qtySplit, qtySplit, SqlText(CommonFunc.LoginUser.UserCode), SqlText(CommonFunc.LoginUser.UserName),
                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName), SqlText(workTime), SqlText(deviceCode), SqlText(deviceName),
               SqlText(CommonFunc.LoginUser.TeamCode), SqlText(selectRow["shift_id"]), SqlText(CommonFunc.LoginUser.UserName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
               DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName),
               "'" + SqlText(userCount) + "'", SqlText(costCenter), SqlText(batchCode), SqlText(isEndReport), SqlText(selectRow["workorder_code"]));

                exeSqlList.Add(exeSql);
                exeSqlList.Add(exeSql1);
            }
            else
            {

                // Without a child order, the selected order's own parent_order is carried into the
                // row instead of '0'.
                string exeSql = string.Format(@"INSERT INTO [dbo].[mes_report_work] 
                                ([id], [report_type], [report_code], [workorder_code], [product_code], [product_name], 
                                [spec], [unit], [quantity], [quantity_feedback], [quantity_qualified], [quantity_unqualified], 
                                [user_name], [nick_name], [feedback_channel], [feedback_time], [record_user], [status], 
                                [remark], [work_time], [machine_code], [machine_name], [team_code], [shift_code], 
                                [attr1], [attr2], [attr3], [attr4], [create_by], [create_time], 
                                [update_time], [update_by], [upload_time], [upload_status], [upload_msg], [prod_type], 
                                [use_man], [work_center],[del_flag],[batch],[end_report],[parent_order]) 
                                VALUES 
                                ('{0}', 'SELF', '{1}', '{2}', '{3}', '{4}', 
                                '{5}', '{6}', {7}, {8}, 0, 0,
                                '{9}', '{10}', 'PC', '{11}', '{12}', 'PREPARE',
                                '无', '{13}', '{14}', '{15}', N'{16}', '{17}', 
                                NULL, NULL, NULL, NULL, '{18}', '{19}', 
                                '{20}', '{21}',GetDate(), '0',  NULL, 'prod',
                                 {22}, '{23}','0','{24}','{25}','{26}');",
                CommonFunc.Common.GetUUID(), SqlText(reportCode), SqlText(selectRow["workorder_code"]), SqlText(selectRow["product_code"]), SqlText(selectRow["product_name"]), SqlText(selectRow["product_spc"]),
                SqlText(selectRow["unit"]), Convert.ToDouble(workCount), Convert.ToDouble(workCount), SqlText(CommonFunc.LoginUser.UserCode), SqlText(CommonFunc.LoginUser.UserName),
                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName), SqlText(workTime), SqlText(deviceCode), SqlText(deviceName),
                SqlText(CommonFunc.LoginUser.TeamCode), SqlText(selectRow["shift_id"]),SqlText(CommonFunc.LoginUser.UserName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName), 
                "'" + SqlText(userCount) + "'", SqlText(costCenter),SqlText(batchCode),SqlText(isEndReport),SqlText(selectRow["parent_order"]));
                exeSqlList.Add(exeSql);
            }


            // The one or two inserts go to the helper as a single batch, and its bool is returned.
            return Utils.netClientDBHelper.executeBatchSql(exeSqlList);
        }


        /// <summary>
        /// 报工事务获取
        /// </summary>
        /// <param name="reportWorkSqlList"></param>
        /// <returns></returns>
        public bool GetExecuteReportWorkSql(List<string> reportWorkSqlList)
        {
            // This passes a caller-built list, such as the output of the overload below plus
            // consumption statements, to executeBatchSql and returns its result.
            return Utils.netClientDBHelper.executeBatchSql(reportWorkSqlList);
        }


        /// <summary>
        /// 报工
        /// </summary>
        /// <param name="selectRow"></param>
        /// <param name="orderQuntity"></param>
        /// <param name="workCount"></param>
        /// <param name="reportCode"></param>
        /// <param name="workTime"></param>
        /// <param name="userCount"></param>
        /// <param name="costCenter"></param>
        /// <param name="batchCode"></param>
        /// <param name="isEndReport"></param>
        /// <param name="deviceCode"></param>
        /// <returns></returns>
        public List<string> GetExecuteReportWorkSql(DataRowView selectRow, string orderQuntity, string workCount, string reportCode,
            string workTime, string userCount, string costCenter, string batchCode, string isEndReport, string deviceCode)
        {
            // 设备名称
            string getDeviceNameSql = "SELECT equipment_code,equipment_name FROM [dbo].[base_equipment] WHERE equipment_code=@deviceCode";
            // The device name and child order lookups repeat those in ExecuteReportWork and keep
            // the same fallbacks, an empty name and no child.
            string deviceName = "";
            DataSet deviceSet = Utils.netClientDBHelper.getDataSet(getDeviceNameSql, new SqlParameter[]
            {
                new SqlParameter("@deviceCode", deviceCode ?? "")
            });
            if (deviceSet != null && deviceSet.Tables.Count > 0 && deviceSet.Tables[0].Rows.Count > 0)
            {
                deviceName = deviceSet.Tables[0].Rows[0]["equipment_name"].ToString();
            }
            //主工单的数据
            string selProduceOrderSql = @"select workorder_code,product_code,product_name,quantity_split,unit  from pro_order_workorder where parent_order = @parentOrder";
            string workOrderCode = "";
            string productCode = "";
            string productName = "";
            string quantitySplit = "";
            string unit = "";
            DataSet selProduceOrderSet = Utils.netClientDBHelper.getDataSet(selProduceOrderSql, new SqlParameter[]
            {
                new SqlParameter("@parentOrder", Convert.ToString(selectRow["workorder_code"]))
            });
            if (selProduceOrderSet != null && selProduceOrderSet.Tables.Count > 0 && selProduceOrderSet.Tables[0].Rows.Count > 0)
            {
                workOrderCode = selProduceOrderSet.Tables[0].Rows[0]["workorder_code"].ToString();
                productCode = selProduceOrderSet.Tables[0].Rows[0]["product_code"].ToString();
                productName = selProduceOrderSet.Tables[0].Rows[0]["product_name"].ToString();
                quantitySplit = selProduceOrderSet.Tables[0].Rows[0]["quantity_split"].ToString();
                unit = selProduceOrderSet.Tables[0].Rows[0]["unit"].ToString();

            }
            // The same ratio rules apply as in ExecuteReportWork: non-numeric text throws before
            // any SQL is built, and an empty or zero orderQuntity gives an infinite or NaN ratio.
            double prodProportion = Convert.ToDouble(workCount) / Convert.ToDouble(orderQuntity);
            double qtySplit = quantitySplit == "" ? 0 : prodProportion * Convert.ToDouble(quantitySplit);
            List<string> exeSqlList = new List<string>();

            if (workOrderCode != "")
            {
                // This builds the same insert as ExecuteReportWork, except that upload_time is
                // left out of the column list, and the IP and version values from LoginUser are
                // added as {27} and {28}. Nothing is executed here, so a failure surfaces only
                // when the caller runs the list.
                string exeSql = string.Format(@"INSERT INTO [dbo].[mes_report_work] 
                                ([id], [report_type], [report_code], [workorder_code], [product_code], [product_name], 
                                [spec], [unit], [quantity], [quantity_feedback], [quantity_qualified], [quantity_unqualified], 
                                [user_name], [nick_name], [feedback_channel], [feedback_time], [record_user], [status], 
                                [remark], [work_time], [machine_code], [machine_name], [team_code], [shift_code], 
                                [attr1], [attr2], [attr3], [attr4], [create_by], [create_time], 
                                [update_time], [update_by], [upload_status], [upload_msg], [prod_type], 
                                [use_man], [work_center],[del_flag],[batch],[end_report],[parent_order],[IP],[version]) 
                                VALUES 
                                ('{0}', 'SELF', '{1}', '{2}', '{3}', '{4}', 
                                '{5}', '{6}', {7}, {8}, 0, 0,
                                '{9}', '{10}', 'PC', '{11}', '{12}', 'PREPARE',
                                '无', '{13}', '{14}', '{15}', N'{16}', '{17}', 
                                NULL, NULL, NULL, NULL, '{18}', '{19}', 
                                '{20}', '{21}', '0',  NULL, 'prod',
                                 {22}, '{23}','0','{24}','{25}','{26}','{27}','{28}');",
                CommonFunc.Common.GetUUID(), SqlText(reportCode), SqlText(selectRow["workorder_code"]), SqlText(selectRow["product_code"]), SqlText(selectRow["product_name"]), SqlText(selectRow["product_spc"]),
                SqlText(selectRow["unit"]), Convert.ToDouble(workCount), Convert.ToDouble(workCount), SqlText(CommonFunc.LoginUser.UserCode), SqlText(CommonFunc.LoginUser.UserName),
                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName), SqlText(workTime), SqlText(deviceCode), SqlText(deviceName),
                SqlText(CommonFunc.LoginUser.TeamCode), SqlText(selectRow["shift_id"]), SqlText(CommonFunc.LoginUser.UserName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName),
                "'" + SqlText(userCount) + "'", SqlText(costCenter), SqlText(batchCode), SqlText(isEndReport), 0, SqlText(CommonFunc.LoginUser.CurrDeviceIP), SqlText(CommonFunc.LoginUser.Version) );

                // This is the child order's row, carrying qtySplit and pointing parent_order at
                // the selected order, with the IP and version columns added.
                string exeSql1 = string.Format(@"INSERT INTO [dbo].[mes_report_work] 
                                ([id], [report_type], [report_code], [workorder_code], [product_code], [product_name], 
                                [spec], [unit], [quantity], [quantity_feedback], [quantity_qualified], [quantity_unqualified], 
                                [user_name], [nick_name], [feedback_channel], [feedback_time], [record_user], [status], 
                                [remark], [work_time], [machine_code], [machine_name], [team_code], [shift_code], 
                                [attr1], [attr2], [attr3], [attr4], [create_by], [create_time], 
                                [update_time], [update_by], [upload_status], [upload_msg], [prod_type], 
                                [use_man], [work_center],[del_flag],[batch],[end_report],[parent_order],[IP],[version]) 
                                VALUES 
                                ('{0}', 'SELF', '{1}', '{2}', '{3}', '{4}', 
                                '{5}', '{6}', {7}, {8}, 0, 0,
                                '{9}', '{10}', 'PC', '{11}', '{12}', 'PREPARE',
                                '无', '{13}', '{14}', '{15}', N'{16}', '{17}', 
                                NULL, NULL, NULL, NULL, '{18}', '{19}', 
                                '{20}', '{21}', '0',  NULL, 'prod',
                                 {22}, '{23}','0','{24}','{25}','{26}','{27}','{28}');",
               CommonFunc.Common.GetUUID(), SqlText(reportCode), SqlText(workOrderCode), SqlText(productCode), SqlText(productName), SqlText(selectRow["product_spc"]),
               SqlText(unit), qtySplit, qtySplit, SqlText(CommonFunc.LoginUser.UserCode), SqlText(CommonFunc.LoginUser.UserName),
                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName), SqlText(workTime), SqlText(deviceCode), SqlText(deviceName),
               SqlText(CommonFunc.LoginUser.TeamCode), SqlText(selectRow["shift_id"]), SqlText(CommonFunc.LoginUser.UserName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
               DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName),
               "'" + SqlText(userCount) + "'", SqlText(costCenter), SqlText(batchCode), SqlText(isEndReport), SqlText(selectRow["workorder_code"]), SqlText(CommonFunc.LoginUser.CurrDeviceIP), SqlText(CommonFunc.LoginUser.Version));

                exeSqlList.Add(exeSql);
                exeSqlList.Add(exeSql1);
            }
            else
            {

                // The single-row form, which copies the selected row's parent_order, is used when
                // no child order was found.
                string exeSql = string.Format(@"INSERT INTO [dbo].[mes_report_work] 
                                ([id], [report_type], [report_code], [workorder_code], [product_code], [product_name], 
                                [spec], [unit], [quantity], [quantity_feedback], [quantity_qualified], [quantity_unqualified], 
                                [user_name], [nick_name], [feedback_channel], [feedback_time], [record_user], [status], 
                                [remark], [work_time], [machine_code], [machine_name], [team_code], [shift_code], 
                                [attr1], [attr2], [attr3], [attr4], [create_by], [create_time], 
                                [update_time], [update_by], [upload_status], [upload_msg], [prod_type], 
                                [use_man], [work_center],[del_flag],[batch],[end_report],[parent_order],[IP],[version]) 
                                VALUES 
                                ('{0}', 'SELF', '{1}', '{2}', '{3}', '{4}', 
                                '{5}', '{6}', {7}, {8}, 0, 0,
                                '{9}', '{10}', 'PC', '{11}', '{12}', 'PREPARE',
                                '无', '{13}', '{14}', '{15}', N'{16}', '{17}', 
                                NULL, NULL, NULL, NULL, '{18}', '{19}', 
                                '{20}', '{21}', '0',  NULL, 'prod',
                                 {22}, '{23}','0','{24}','{25}','{26}','{27}','{28}');",
                CommonFunc.Common.GetUUID(), SqlText(reportCode), SqlText(selectRow["workorder_code"]), SqlText(selectRow["product_code"]), SqlText(selectRow["product_name"]), SqlText(selectRow["product_spc"]),
                SqlText(selectRow["unit"]), Convert.ToDouble(workCount), Convert.ToDouble(workCount), SqlText(CommonFunc.LoginUser.UserCode), SqlText(CommonFunc.LoginUser.UserName),
                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName), SqlText(workTime), SqlText(deviceCode), SqlText(deviceName),
                SqlText(CommonFunc.LoginUser.TeamCode), SqlText(selectRow["shift_id"]), SqlText(CommonFunc.LoginUser.UserName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlText(CommonFunc.LoginUser.UserName),
                "'" + SqlText(userCount) + "'", SqlText(costCenter), SqlText(batchCode), SqlText(isEndReport), SqlText(selectRow["parent_order"]), SqlText(CommonFunc.LoginUser.CurrDeviceIP), SqlText(CommonFunc.LoginUser.Version));
                exeSqlList.Add(exeSql);
            }

            // A null isEndReport throws here. SqlText already turned it into "" in the inserts, so
            // the exception comes only from this Equals call.
            if (isEndReport.Equals("1"))
            {
                // When this is the end report, every order whose belong_work_order equals the
                // selected code is set to 'w3'. The match is on belong_work_order, not on
                // parent_order.
                string exeSql2 = string.Format(@"update pro_order_workorder set status = 'w3', update_by = '{0}',update_time = GETDATE() where belong_work_order = '{1}' ", SqlText(CommonFunc.LoginUser.UserName), SqlText(selectRow["workorder_code"]));
                exeSqlList.Add(exeSql2);
            }

            // This statement is always added after the report inserts and the optional status
            // change. It resets the status of the batch keyed by the selected row's workorder_id
            // and batchCode to '0'. A batchCode with no matching row updates nothing without
            // raising an error.
            string exeSql3 = string.Format(@"update pro_order_workorder_batch set status = '0', update_by = '{0}',update_time = GETDATE() where workorder_id = '{1}' and batch_code = '{2}' ", SqlText(CommonFunc.LoginUser.UserName), SqlText(selectRow["workorder_id"]), SqlText(batchCode));
            exeSqlList.Add(exeSql3);


            // Statement order in the list is the report inserts, then the optional 'w3' update,
            // then the batch update. The caller decides how and when the list runs.
            return exeSqlList;
        }

        /// <summary>
        /// 更改班组事件
        /// </summary>
        /// <param name="deviceCode"></param>
        /// <returns></returns>
        public bool ChangeShiftsInfo(string deviceCode)
        {
            // The shift code and work date come from LoginUser rather than from parameters, so the
            // current login state must be set before this is called. change_time, create_time and
            // last_update are all set by the server's GetDate.
            string sql = @"INSERT INTO [dbo].[mes_changeshift_info] ([id], [shift_code], [change_time], [create_time], [create_by], [last_update], [update_by], [work_date],[device_code]) 
                            VALUES ('" + CommonFunc.Common.GetUUID() + "', '" + SqlText(CommonFunc.LoginUser.ShiftCode) + "', GetDate(), GetDate(), '" + SqlText(CommonFunc.LoginUser.UserName) +
                "',  GetDate(), '" + SqlText(CommonFunc.LoginUser.UserName) + "', '" + SqlText(CommonFunc.LoginUser.WorkDate) + "','"+ SqlText(deviceCode) + "');";
            // The shift change counts as logged when at least one row is reported inserted.
            int result = Utils.netClientDBHelper.executeUpdate(sql);

            return result > 0;
        }



        /// <summary>
        /// 插入消耗信息
        /// </summary>
        /// <param name="qty"></param>
        /// <param name="remark"></param>
        /// <param name="selectedRow"></param>
        /// <param name="newReportCode"></param>
        /// <param name="siteCode"></param>
        /// <param name="recoil"></param>
        /// <returns></returns>
        public bool InsertConsumeInfo(string qty, string remark, DataRowView selectedRow, string newReportCode, string siteCode,string recoil,string parentOrder)
        {
            // The selected row's product fields are written as material_code, material_name and
            // material_spc, so this records the product itself as the consumed item. qty is
            // spliced in as quoted text rather than as a number, and parentOrder and recoil fill
            // the last two columns.
            string sql = string.Format(@"  INSERT INTO [dbo].[mes_report_work_consume] 
                             ([record_id], [workorder_code], [material_code], [material_name], [material_spc],
                             [quantity], [unit], [remark], [attr1], [attr2],
                             [attr3], [attr4], [create_by], [create_time], [update_by],
                             [update_time], [factory_code], [report_code], [del_flag],[parent_order],[recoil]) 
                             VALUES
                             ('{0}', '{1}', '{2}', '{3}', '{4}',
                             '{5}','{6}', '{7}', NULL, NULL,
                             NULL, NULL, '{8}', GetDate(), '{9}',
                             GetDate(), '{10}', '{11}', '0','{12}','{13}'); ", CommonFunc.Common.GetUUID(),
                   SqlText(selectedRow["workorder_code"]), SqlText(selectedRow["product_code"]), SqlText(selectedRow["product_name"]),
             SqlText(selectedRow["product_spc"]),SqlText(qty), SqlText(selectedRow["unit"]), SqlText(remark), SqlText(CommonFunc.LoginUser.UserName), 
             SqlText(CommonFunc.LoginUser.UserName), SqlText(siteCode), SqlText(newReportCode), SqlText(parentOrder), SqlText(recoil));

            // The consumption counts as recorded when the helper reports at least one affected
            // row.
            int result = Utils.netClientDBHelper.executeUpdate(sql);

            return result > 0;
        }

        /// <summary>
        /// 完成首检
        /// </summary>
        /// <param name="workorderID"></param>
        /// <param name="batchCode"></param>
        /// <returns></returns>
        public bool UpdateFirstCheckTask(string workorderID, string batchCode)
        {
            // This sets qc_status '1' on the batch row identified by workorder id and batch code,
            // stamping the login user and the server time.
            string sql = "update pro_order_workorder_batch set qc_status = '1', update_by = '"
                + SqlText(CommonFunc.LoginUser.UserName) + "',update_time = GETDATE() where workorder_id = '"
                + SqlText(workorderID) + "' and batch_code = '" + SqlText(batchCode) + "'";

            int result = Utils.netClientDBHelper.executeUpdate(sql);

            // No matching batch row gives false, because zero rows were affected.
            return result > 0;
        }






        /// <summary>
        /// 分步进行报工
        /// </summary>
        /// <param name="selectedConsumeRow"></param>
        /// <param name="newReportCode"></param>
        /// <param name="siteCode"></param>
        /// <returns></returns>
        public bool InsertConsumeInfo(DataRowView selectedConsumeRow, string newReportCode, string siteCode)
        {
            // The row view must expose the columns workorder_code, material_code, material_name,
            // material_spc, qty, unit, remark, parent_work_order and recoil. A missing one makes
            // the DataRowView indexer throw before any SQL runs. parent_work_order fills the
            // parent_order column.
            string sql = string.Format(@"  INSERT INTO [dbo].[mes_report_work_consume] 
                             ([record_id], [workorder_code], [material_code], [material_name], [material_spc],
                             [quantity], [unit], [remark], [attr1], [attr2],
                             [attr3], [attr4], [create_by], [create_time], [update_by],
                             [update_time], [factory_code], [report_code], [del_flag],[parent_order],[recoil]) 
                             VALUES
                             ('{0}', '{1}', '{2}', '{3}', '{4}',
                             '{5}','{6}', '{7}', NULL, NULL,
                             NULL, NULL, '{8}', GetDate(), '{9}',
                             GetDate(), '{10}', '{11}', '0','{12}','{13}'); ", CommonFunc.Common.GetUUID(),
                   SqlText(selectedConsumeRow["workorder_code"]), SqlText(selectedConsumeRow["material_code"]),
                   SqlText(selectedConsumeRow["material_name"]), SqlText(selectedConsumeRow["material_spc"]),SqlText(selectedConsumeRow["qty"]), 
                   SqlText(selectedConsumeRow["unit"]), SqlText(selectedConsumeRow["remark"]), SqlText(CommonFunc.LoginUser.UserName),
                    SqlText(CommonFunc.LoginUser.UserName), SqlText(siteCode), SqlText(newReportCode), SqlText(selectedConsumeRow["parent_work_order"]), SqlText(selectedConsumeRow["recoil"]));

            // The helper runs one insert per call, so each consumed material costs its own round
            // trip.
            int result = Utils.netClientDBHelper.executeUpdate(sql);

            return result > 0;
        }



        /// <summary>
        /// 分步进行报工
        /// </summary>
        /// <param name="selectedConsumeRow"></param>
        /// <param name="newReportCode"></param>
        /// <param name="siteCode"></param>
        /// <returns></returns>
        public string GetInsertConsumeInfoSql(DataRowView selectedConsumeRow, string newReportCode, string siteCode)
        {
            // This is the same insert as the row-view overload of InsertConsumeInfo, with the IP
            // and version values from LoginUser added as {14} and {15}. The text is returned for
            // the caller to put into a batch such as the list from GetExecuteReportWorkSql.
            string sql = string.Format(@"  INSERT INTO [dbo].[mes_report_work_consume] 
                             ([record_id], [workorder_code], [material_code], [material_name], [material_spc],
                             [quantity], [unit], [remark], [attr1], [attr2],
                             [attr3], [attr4], [create_by], [create_time], [update_by],
                             [update_time], [factory_code], [report_code], [del_flag],[parent_order],[recoil],[IP],[version]) 
                             VALUES
                             ('{0}', '{1}', '{2}', '{3}', '{4}',
                             '{5}','{6}', '{7}', NULL, NULL,
                             NULL, NULL, '{8}', GetDate(), '{9}',
                             GetDate(), '{10}', '{11}', '0','{12}','{13}','{14}','{15}'); ", CommonFunc.Common.GetUUID(),
                   SqlText(selectedConsumeRow["workorder_code"]), SqlText(selectedConsumeRow["material_code"]),
                   SqlText(selectedConsumeRow["material_name"]), SqlText(selectedConsumeRow["material_spc"]), SqlText(selectedConsumeRow["qty"]),
                   SqlText(selectedConsumeRow["unit"]), SqlText(selectedConsumeRow["remark"]), SqlText(CommonFunc.LoginUser.UserName),
                    SqlText(CommonFunc.LoginUser.UserName), SqlText(siteCode), SqlText(newReportCode), SqlText(selectedConsumeRow["parent_work_order"]),
                    SqlText(selectedConsumeRow["recoil"]), SqlText(CommonFunc.LoginUser.CurrDeviceIP), SqlText(CommonFunc.LoginUser.Version));

       

            // Nothing has run yet at this point, so any database error appears only when the
            // returned text is executed.
            return sql;
        }




        /// <summary>
        /// 获取rfid状态
        /// </summary>
        /// <param name="deviceCode"></param>
        /// <returns></returns>
        public DataTable GetRfidInfo(string deviceCode)
        {

            // The filter is fixed to machine_code 'X1' and bind_status '0', so the deviceCode
            // argument has no effect on the result. TOP 2 with ORDER BY update_time DESC keeps the
            // two most recently updated unbound entries. The LEFT JOIN adds the product_code of
            // the matching order, or NULL when there is none.
            string sql = @"select top 2 rfid.workorder_code, rfid, machine_code,order_num, rfid.create_time, rfid.update_by, rfid.update_time, work_batch_code, bind_status ,workorder.product_code
from pro_rfid_process_detail rfid
LEFT JOIN pro_order_workorder workorder on rfid.workorder_code = workorder.workorder_code
where machine_code = 'X1' and bind_status = '0' order by update_time DESC";


            DataSet ds = Utils.netClientDBHelper.getDataSet(sql);

            // Fewer than two matching entries give fewer rows, and none gives null.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }

        /// <summary>
        /// 获取最新的RFID
        /// </summary>
        /// <returns></returns>
        public DataTable GetNewRFID()
        {
            // Only bind rows created on the server's current date count, compared as yyyy-mm-dd
            // text. MAX over no rows still returns one row whose rfid is NULL, so a table comes
            // back and callers must test the rfid value for DBNull.
            string sql = @"select max(rfid) as rfid from mes_rfidandsfc_bind where CONVERT(VARCHAR(10), create_time , 120) = CONVERT(VARCHAR(10),Getdate(), 120)";

            DataSet ds = Utils.netClientDBHelper.getDataSet(sql);

            // Because the aggregate always produces one row, this check fails only when the helper
            // returns no dataset.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }


        /// <summary>
        /// 获取报工单
        /// </summary>
        /// <returns></returns>
        public DataTable GetReportCode()
        {
            // This returns the highest report_code among reports created on the server's current
            // date. On a day with no reports the single result row holds NULL rather than being
            // absent.
            string sql = @"select max(report_code)  as report_code from mes_report_work where CONVERT(VARCHAR(10), create_time , 120) = CONVERT(VARCHAR(10),Getdate(), 120)";

            DataSet ds = Utils.netClientDBHelper.getDataSet(sql);

            // Because the aggregate always yields a row, null is returned only when the helper
            // gives back no dataset.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }

        /// <summary>
        /// 获取接口地址
        /// </summary>
        /// <param name="v"></param>
        public string GetInterfaceUrl(string v)
        {
            // Only rows with del_flag '0' for the given url_type are read. A null argument is sent
            // as an empty string.
            string sql = @"SELECT url FROM [dbo].[mes_interface_url] where url_type = @urlType and del_flag = '0'";

            DataSet ds = Utils.netClientDBHelper.getDataSet(sql, new SqlParameter[]
            {
                new SqlParameter("@urlType", v ?? "")
            });

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // If several rows match, the first one returned is used.
                return ds.Tables[0].Rows[0][0].ToString();
            }

            // An unknown or deleted url type gives an empty string rather than null.
            return "";

        }

        /// <summary>
        /// 转义为 SQL 字符串字面量内容
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(object value)
        {
            // Convert.ToString turns null into "", so callers can pass DataRow values without a
            // null check. Only single quotes are changed, each doubled, so a value such as a'b
            // becomes a''b. The result is meant to sit between quotes in the SQL text.
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
