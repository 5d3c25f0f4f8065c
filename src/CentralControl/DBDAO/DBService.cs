/*
 * Data-access methods for the production-line tables, sent through two shared helpers.
 * CommonFunc.DbHelperSQLServer receives MySQL-style SQL (DATE_FORMAT, IFNULL, now(), @@identity)
 * with MySqlParameter arrays, and CommonFunc.Tools.Utils.netClientDBHelper receives T-SQL (TOP,
 * WITH (NOLOCK), GETDATE, FOR XML PATH) with SqlParameter arrays. Readers either return the first
 * DataTable, usually as null when it has no rows, or map each DataRow into a BaseData model,
 * testing for DBNull or empty text before converting. Writers return affected rows, a bool for at
 * least one row, or the id read back by a trailing select @@identity. Some loaders take lists
 * built by other methods here and attach matching entries to each model.
 */
using CentralControl.BaseData;
using CommonFunc;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace CentralControl.DBDAO
{
    /// <summary>
    /// Declares no fields and keeps no state between calls. Static and instance methods are mixed,
    /// so an instance is needed only for the instance members such as GetUnitList, GetWetPlanInfo
    /// or UpdateSycnFlag.
    /// </summary>
    public class DBService
    {

        /// <summary>
        /// 获取规则和配置物料
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public static List<CentralControl.BaseData.CarProduct> GetCarProductList(string strWhere)
        {

            // Builds a select over data_carproduct in which DATE_FORMAT turns CreateTime and
            // ModifyTime into 'yyyy-mm-dd hh:mm:ss' text, so the model's time fields receive
            // strings rather than DateTime values. strWhere is appended raw after ' where ', so it
            // must be a complete condition without that keyword, for example "carNo='12'". A null,
            // empty or blank strWhere adds no WHERE clause and every row is read.
            var sqlstr = new StringBuilder();
            sqlstr.Append("select");
            sqlstr.Append(" id, carNo, productNo, productNm, IsDeleted, DATE_FORMAT(CreateTime,'%Y-%m-%d %H:%i:%s') CreateTime, CreateId, CreateBy, DATE_FORMAT(ModifyTime,'%Y-%m-%d %H:%i:%s') ModifyTime, ModifyId, ModifyBy");
            sqlstr.Append("  from data_carproduct");
            if (!string.IsNullOrWhiteSpace(strWhere))
                sqlstr.Append(" where " + strWhere);

            List<CarProduct> list = new List<CarProduct>();

            // Tables[0] is indexed without a null or count check, so this relies on the helper
            // returning a DataSet that holds at least one table; a table with no rows just leaves
            // the list empty.
            var ds = DbHelperSQLServer.Query(sqlstr.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    var model = new CarProduct();
                    // Each column is copied only when it is not DBNull, so a NULL in the table
                    // leaves whatever value a new CarProduct already holds for that property.
                    if (dr["id"] != DBNull.Value)
                    {
                        model.id = Convert.ToInt32(dr["id"]);
                    }

                    if (dr["carNo"] != DBNull.Value)
                    {
                        model.carNo = Convert.ToString(dr["carNo"]);
                    }

                    if (dr["productNo"] != DBNull.Value)
                    {
                        model.productNo = Convert.ToString(dr["productNo"]);
                    }

                    if (dr["productNm"] != DBNull.Value)
                    {
                        model.productNm = Convert.ToString(dr["productNm"]);
                    }

                    if (dr["IsDeleted"] != DBNull.Value)
                    {
                        // Only the exact text False maps to false; any other non-null text, such
                        // as True from a boolean column, maps to true. The intermediate 0/1 step
                        // does not change which result comes out.
                        model.IsDeleted = (dr["IsDeleted"].ToString() == "False" ? 0 : 1) == 0 ? false : true;
                    }

                    if (dr["CreateTime"] != DBNull.Value)
                    {
                        model.CreateTime = Convert.ToString(dr["CreateTime"]);
                    }

                    if (dr["CreateId"] != DBNull.Value)
                    {
                        model.CreateId = Convert.ToInt32(dr["CreateId"]);
                    }

                    if (dr["CreateBy"] != DBNull.Value)
                    {
                        model.CreateBy = Convert.ToString(dr["CreateBy"]);
                    }

                    if (dr["ModifyTime"] != DBNull.Value)
                    {
                        model.ModifyTime = Convert.ToString(dr["ModifyTime"]);
                    }

                    if (dr["ModifyId"] != DBNull.Value)
                    {
                        model.ModifyId = Convert.ToInt32(dr["ModifyId"]);
                    }

                    if (dr["ModifyBy"] != DBNull.Value)
                    {
                        model.ModifyBy = Convert.ToString(dr["ModifyBy"]);
                    }



                    list.Add(model);

                }
            }

            // An empty list, never null, comes back when no row matches.
            return list;

        }

        /// <summary>
        /// 获取工厂名称
        /// </summary>
        /// <param name="sitecode"></param>
        /// <returns></returns>
        public DataTable GetFactoryInfo(string sitecode)
        {
            // Runs on the database behind netClientDBHelper with a SqlParameter; a null sitecode
            // is bound as an empty string, which matches only a factory whose code is empty.
            string strSql = "select factory_name from sys_factory where factory_code = @sitecode";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql, new SqlParameter[] { new SqlParameter("@sitecode", sitecode ?? "") });
            // A null DataSet, a DataSet with no table and a table with no rows all come back as
            // null, so callers must test for null before reading factory_name. Most DataTable
            // readers below follow this same rule.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }
        /// <summary>
        /// 根据车号删除车号物料信息
        /// </summary>
        /// <param name="carno"></param>
        /// <returns></returns>
        public static bool DeleteCarProductByCarNo(string carno)
        {
            // Removes every data_carproduct row for the car, however many there are. The car
            // number is bound as a MySqlDbType.String parameter rather than written into the text.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from data_carproduct ");
            strSql.Append(" where carno=@carno");
            MySqlParameter[] parameters = {
					new MySqlParameter("@carno", MySqlDbType.String)			};
            parameters[0].Value = carno;
            int rows = CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql.ToString(), parameters);
            // True means at least one row was deleted; false covers a car that had no product
            // rows, which this method does not treat as an error.
            if (rows > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取出错提示
        /// </summary>
        /// <returns></returns>
        public DataTable GetErrorMessage()
        {
            // Picks one random split-order row still short of its Quantity whose UpQuantity minus
            // DownQuantity is under 50, with the box number of its finished product joined from
            // the BOM. Example: Quantity 100, UpQuantity 80, DownQuantity 40 qualifies, since 80 <
            // 100 and 80 - 40 = 40 < 50. ORDER BY RAND() with limit 1 lets repeated calls return
            // different qualifying rows; desc has no effect on a random order.
            string strSql = "select base_production_order_split.*,base_materialinfobom.materiel_box_no from base_production_order_split "
                            + " left join base_materialinfobom on base_production_order_split.prod_code=base_materialinfobom.materiel_finish_no "
                            + "where UpQuantity<Quantity and UpQuantity-DownQuantity<50 order by RAND() desc limit 1;";
            // Null when no order qualifies; otherwise a table of exactly one row.
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 获取旗帜表
        /// </summary>
        /// <returns></returns>
        public DataTable GetFlag(string flag_no)
        {
            // Returns every column of base_flag for the given flag_no; a null flag_no is bound as
            // an empty string, and null is returned when no flag matches.
            string strSql = "select * from base_flag where flag_no =@flag_no;";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@flag_no", flag_no ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 增加一条小车物料
        /// </summary>
        /// <param name="model"></param>
        public static int AddCarProduct(CarProduct model)
        {
            // Inserts one data_carproduct row with an explicit id taken from the model, then reads
            // the connection's last generated id back through select @@identity in the same
            // command text.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into data_carproduct(");
            strSql.Append("id,carNo,productNo,productNm,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy)");
            strSql.Append(" values (");
            strSql.Append("@id,@carNo,@productNo,@productNm,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy)");
            strSql.Append(";select @@identity;  ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@id", model.id), new MySqlParameter("@carNo", model.carNo), new MySqlParameter("@productNo", model.productNo), new MySqlParameter("@productNm", model.productNm), new MySqlParameter("@IsDeleted", model.IsDeleted), new MySqlParameter("@CreateTime", model.CreateTime), new MySqlParameter("@CreateId", model.CreateId), new MySqlParameter("@CreateBy", model.CreateBy), new MySqlParameter("@ModifyTime", model.ModifyTime), new MySqlParameter("@ModifyId", model.ModifyId), new MySqlParameter("@ModifyBy", model.ModifyBy)                              };

            // Insert and select travel as one command, so both run on one connection and
            // @@identity refers to this insert. A null scalar gives 0; any other value goes
            // through Convert.ToInt32.
            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters);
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
        /// 更新一条物料信息
        /// </summary>
        /// <param name="model"></param>
        public static bool UpdateCarMaterial(CarMaterial model)
        {
            // Overwrites every column of the data_carmaterial row whose id equals model.id,
            // including CreateTime, CreateId and CreateBy, so a caller must start from the full
            // stored record or those fields are replaced by whatever the model holds.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update  data_carmaterial set");
            strSql.Append(" carNo = @carNo , ");
            strSql.Append(" materialNo = @materialNo , ");
            strSql.Append(" materialNm = @materialNm , ");
            strSql.Append(" materialBarno = @materialBarno , ");
            strSql.Append(" IsDeleted = @IsDeleted , ");
            strSql.Append(" CreateTime = @CreateTime , ");
            strSql.Append(" CreateId = @CreateId , ");
            strSql.Append(" CreateBy = @CreateBy , ");
            strSql.Append(" ModifyTime = @ModifyTime , ");
            strSql.Append(" ModifyId = @ModifyId , ");
            strSql.Append(" ModifyBy = @ModifyBy");
            strSql.Append(" where  id = @id");
            // Parameters bind by name, so their order in this array need not follow the SET list.
            MySqlParameter[] parameters = {
					new MySqlParameter("@id", model.id), new MySqlParameter("@carNo", model.carNo), new MySqlParameter("@materialNo", model.materialNo), new MySqlParameter("@materialNm", model.materialNm), new MySqlParameter("@materialBarno", model.materialBarno), new MySqlParameter("@IsDeleted", model.IsDeleted), new MySqlParameter("@CreateTime", model.CreateTime), new MySqlParameter("@CreateId", model.CreateId), new MySqlParameter("@CreateBy", model.CreateBy), new MySqlParameter("@ModifyTime", model.ModifyTime), new MySqlParameter("@ModifyId", model.ModifyId), new MySqlParameter("@ModifyBy", model.ModifyBy)                              };

            int rows = CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql.ToString(), parameters);
            // False means no row was changed, for example when no row has that id.
            if (rows > 0)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 获取车型的物料列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public static List<CentralControl.BaseData.CarMaterial> GetCarMaterialList(string strWhere)
        {

            // Same shape as GetCarProductList but over data_carmaterial, with materialBarno added;
            // strWhere is again appended after ' where ' unchanged, and CreateTime and ModifyTime
            // arrive as formatted text.
            var sqlstr = new StringBuilder();
            sqlstr.Append("select");
            sqlstr.Append(" id, carNo, materialNo, materialNm, materialBarno, IsDeleted, DATE_FORMAT(CreateTime,'%Y-%m-%d %H:%i:%s') CreateTime, CreateId, CreateBy, DATE_FORMAT(ModifyTime,'%Y-%m-%d %H:%i:%s') ModifyTime, ModifyId, ModifyBy");
            sqlstr.Append("  from data_carmaterial");
            if (!string.IsNullOrWhiteSpace(strWhere))
                sqlstr.Append(" where " + strWhere);

            List<CarMaterial> list = new List<CarMaterial>();

            // As in the product reader, Tables[0] is indexed directly and an empty table yields an
            // empty list.
            var ds = DbHelperSQLServer.Query(sqlstr.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    var model = new CarMaterial();
                    if (dr["id"] != DBNull.Value)
                    {
                        model.id = Convert.ToInt32(dr["id"]);
                    }

                    if (dr["carNo"] != DBNull.Value)
                    {
                        model.carNo = Convert.ToString(dr["carNo"]);
                    }

                    if (dr["materialNo"] != DBNull.Value)
                    {
                        model.materialNo = Convert.ToString(dr["materialNo"]);
                    }

                    if (dr["materialNm"] != DBNull.Value)
                    {
                        model.materialNm = Convert.ToString(dr["materialNm"]);
                    }

                    if (dr["materialBarno"] != DBNull.Value)
                    {
                        model.materialBarno = Convert.ToString(dr["materialBarno"]);
                    }

                    if (dr["IsDeleted"] != DBNull.Value)
                    {
                        // Same rule as the product reader: only the text False gives false, every
                        // other non-null text gives true.
                        model.IsDeleted = (dr["IsDeleted"].ToString() == "False" ? 0 : 1) == 0 ? false : true;
                    }

                    if (dr["CreateTime"] != DBNull.Value)
                    {
                        model.CreateTime = Convert.ToString(dr["CreateTime"]);
                    }

                    if (dr["CreateId"] != DBNull.Value)
                    {
                        model.CreateId = Convert.ToInt32(dr["CreateId"]);
                    }

                    if (dr["CreateBy"] != DBNull.Value)
                    {
                        model.CreateBy = Convert.ToString(dr["CreateBy"]);
                    }

                    if (dr["ModifyTime"] != DBNull.Value)
                    {
                        model.ModifyTime = Convert.ToString(dr["ModifyTime"]);
                    }

                    if (dr["ModifyId"] != DBNull.Value)
                    {
                        model.ModifyId = Convert.ToInt32(dr["ModifyId"]);
                    }

                    if (dr["ModifyBy"] != DBNull.Value)
                    {
                        model.ModifyBy = Convert.ToString(dr["ModifyBy"]);
                    }

                    list.Add(model);

                }
            }

            // Empty list, not null, when nothing matches.
            return list;

        }

        /// <summary>
        /// 根据车号删除车号物料信息
        /// </summary>
        /// <param name="carno"></param>
        /// <returns></returns>
        public static bool DeleteCarMaterialByCarNo(string carno)
        {
            // Clears all material rows of one car in data_carmaterial; returns true only when at
            // least one row was deleted, false when the car had none.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from data_carmaterial ");
            strSql.Append(" where carno=@carno");
            MySqlParameter[] parameters = {
					new MySqlParameter("@carno", MySqlDbType.String)			};
            parameters[0].Value = carno;
            int rows = CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 增加一条小车物料
        /// </summary>
        /// <param name="model"></param>
        public static int AddCarMaterial(CarMaterial model)
        {
            // Mirrors AddCarProduct for data_carmaterial: the explicit id is inserted, the
            // connection's @@identity is read back in the same command, and a null scalar is
            // reported as 0.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into data_carmaterial(");
            strSql.Append("id,carNo,materialNo,materialNm,materialBarno,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy)");
            strSql.Append(" values (");
            strSql.Append("@id,@carNo,@materialNo,@materialNm,@materialBarno,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy)");
            strSql.Append("; select @@identity; ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@id", model.id), new MySqlParameter("@carNo", model.carNo), new MySqlParameter("@materialNo", model.materialNo), new MySqlParameter("@materialNm", model.materialNm), new MySqlParameter("@materialBarno", model.materialBarno), new MySqlParameter("@IsDeleted", model.IsDeleted), new MySqlParameter("@CreateTime", model.CreateTime), new MySqlParameter("@CreateId", model.CreateId), new MySqlParameter("@CreateBy", model.CreateBy), new MySqlParameter("@ModifyTime", model.ModifyTime), new MySqlParameter("@ModifyId", model.ModifyId), new MySqlParameter("@ModifyBy", model.ModifyBy)                              };

            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters);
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
        /// Updates an existing setting only; nothing is inserted when settingno is unknown, and the
        /// returned affected-row count is then 0. Null arguments are bound as empty strings, so a
        /// null val stores an empty setting rather than NULL. GetSystemConfigItem reads the value
        /// back.
        /// </summary>
        public static int SetSystemConfigItem(string settingno, string val)
        {
            string strSql = @" update basedata_systemconfig set   settingval=@val  where settingno=@settingno  ; ";

            return CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql, new MySqlParameter[] { new MySqlParameter("@val", val ?? ""), new MySqlParameter("@settingno", settingno ?? "") });

        }

        /// <summary>
        /// Bom关系
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public static List<CentralControl.BaseData.MaterialBom> GetMaterialBomList(string strWhere, List<CentralControl.BaseData.MaterialInfo> mlist)
        {

            // Reads BOM pairs from base_materialinfobom, each linking a finished material
            // (materiel_finish_no) to a box material (materiel_box_no). A non-blank strWhere
            // becomes the whole WHERE condition. mlist is expected to come from
            // GetMaterialInfoList and is scanned twice per row, so cost grows with rows times
            // materials.
            var sqlstr = new StringBuilder();
            sqlstr.Append("select ");
            sqlstr.Append(" Id, materiel_finish_no, materiel_box_no, Version, is_delete, DATE_FORMAT(create_time, '%Y-%m-%d %H:%i:%s') CreateTime,");
            sqlstr.Append(" create_id CreateId, create_by CreateBy, DATE_FORMAT(modify_time, '%Y-%m-%d %H:%i:%s') ModifyTime, modify_id ModifyId, modify_by ModifyBy ");
            sqlstr.Append("from base_materialinfobom");
            if (!string.IsNullOrWhiteSpace(strWhere))
                sqlstr.Append(" where " + strWhere);
            List<BaseData.MaterialBom> list = new List<BaseData.MaterialBom>();
            var ds = DbHelperSQLServer.Query(sqlstr.ToString());
            // Tables[0] is indexed directly; no rows gives an empty list.
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    var model = new MaterialBom();
                    if (dr["Id"] != DBNull.Value)
                    {
                        // Id is kept as text here, while GetMaterialInfoList parses its own Id
                        // column as a Guid.
                        model.Id = dr["Id"].ToString();
                    }
                    if (dr["materiel_finish_no"] != DBNull.Value)
                    {
                        model.MaterialNo = Convert.ToString(dr["materiel_finish_no"]);
                        // The lookup is an exact, case-sensitive string match. GetMaterialInfoList
                        // trims and upper-cases its MaterialNo values, so a BOM code with
                        // lower-case letters or padding finds no entry and ParentMaterialInfo
                        // stays null. mlist must not be null when this column has a value.
                        model.ParentMaterialInfo = mlist.Where(t => t.MaterialNo == model.MaterialNo).FirstOrDefault();
                    }

                    if (dr["materiel_box_no"] != DBNull.Value)
                    {
                        model.ChildMaterialNo = Convert.ToString(dr["materiel_box_no"]);
                        // Same exact-match lookup for the child side; FirstOrDefault takes the
                        // first of several materials sharing one number.
                        model.ChildMaterialInfo = mlist.Where(t => t.MaterialNo == model.ChildMaterialNo).FirstOrDefault();
                    }

                    if (dr["Version"] != DBNull.Value)
                    {
                        model.Version = Convert.ToString(dr["Version"]);
                    }

                    list.Add(model);

                }
            }

            return list;

        }



        /// <summary>
        /// Convert.ToString turns a null scalar (no row for settingno) and a DBNull setting value
        /// into an empty string, so a caller cannot tell a missing key from an empty value. A null
        /// settingno is bound as an empty string.
        /// </summary>
        public static string GetSystemConfigItem(string settingno)
        {
            string strSql = @" select  settingval from   basedata_systemconfig   where settingno=@settingno  ; ";

            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql, new MySqlParameter[] { new MySqlParameter("@settingno", settingno ?? "") });

            return Convert.ToString(obj);

        }
        /// <summary>
        /// Blanks materialno and materialbarno on every row of basedata_carrealinfo, since the
        /// statement has no WHERE clause; the return value is the number of rows the helper reports
        /// as affected.
        /// </summary>
        public static int GetClearMaterial(string where)
        {
            string strSql = @" update basedata_carrealinfo set   materialno='',materialbarno=''  ; ";
            return CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Sends one batch of seven deletes whose cutoffs come from the client clock at call time:
        /// basedata_offlinemateriallist keeps one day, the other six tables keep seven days.
        /// Example: run at 02:00, the first delete removes offline-list rows created before 02:00
        /// of the day before, the others remove rows older than 02:00 a week earlier. Each cutoff
        /// is written as a 'yyyy-MM-dd HH:mm:ss' literal that MySQL compares with createtime.
        /// </summary>
        public static void NightClearOldData()
        {
           string strSql = @"delete from basedata_offlinemateriallist  where createtime <'"+ DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss") + @"';
                delete from basedata_offlinemateriallist_his where createtime < '" + DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd HH:mm:ss") + @"';
                delete from sysnotices where createtime < '" + DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd HH:mm:ss") + @"';
                delete from basedata_uplinescancarlist where createtime < '" + DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd HH:mm:ss") + @"';
                delete from basedata_uplinemateriallist where createtime < '" + DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd HH:mm:ss") + @"';
                delete from sysconfig_operatelog where createtime < '" + DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd HH:mm:ss") + @"';
                delete from basedata_productinfo where createtime < '" + DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd HH:mm:ss") + @"';

            ";
            // The row count is discarded, so this method reports nothing back to its caller.
            CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Clears MaterialNo, but not MaterialNm, on every basedata_linecatcharea row whose
        /// areatype is 4, and returns the affected-row count.
        /// </summary>
        public static int CleartLineAreaMaterial(string where)
        {
            string strSql = @" update  basedata_linecatcharea set  MaterialNo='' where areatype=4 ";
            return CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// lineareaid is written into the text as digits, for example 7 gives 'where id=7'; the
        /// material number and name go through parameters, with null bound as an empty string.
        /// Returns 0 when no area has that id.
        /// </summary>
        public static int SetLineAreaMaterial(int lineareaid, string materialno, string materialnm)
        {
            string strSql = @" update  basedata_linecatcharea set  MaterialNo=@materialno,MaterialNm=@materialnm where id=" + lineareaid.ToString();
            return CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql, new MySqlParameter[] { new MySqlParameter("@materialno", materialno ?? ""), new MySqlParameter("@materialnm", materialnm ?? "") });
        }

        /// <summary>
        /// Asks the server for now() and returns true when a non-null scalar comes back; the time
        /// value itself is dropped, so the result only says whether the query produced an answer.
        /// </summary>
        public static bool GetDBTime(string where)
        {
            string strSql = "select now();";
            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql);
            if (obj != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Deletes every row of basedata_offlinemateriallist_detail and returns the count.
        /// GetLocatorMaterialGroup's total column, which counts these rows, drops to 0 for every
        /// material afterwards.
        /// </summary>
        public static int ClearScanOffMaterialDetailList()
        {
            string strSql = @"delete from basedata_offlinemateriallist_detail;";

            return CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql);

        }
        /// <summary>
        /// Lists undeleted offline material rows oldest first, each with the HadNumber of the car
        /// whose carno equals its carcode. The left join keeps rows whose car is absent from
        /// basedata_carrealinfo, with HadNumber NULL, and a car number stored twice there repeats
        /// the row.
        /// </summary>
        public static DataTable GetOffLocatorMaterialView(string where)
        {
            string strSql = $@" 
select  a.TrayCode,a.ProductBarNo,a.carcode,a.createtime,a.lineno,b.HadNumber
 from  basedata_offlinemateriallist a left join  basedata_carrealinfo b   on  a.carcode=b.carno
  where a.IsDeleted=0  order by a.createtime  

";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql);

            // Null when no undeleted offline row exists.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;



        }

        /// <summary>
        /// 获取报表生产单位
        /// </summary>
        /// <returns></returns>
        public DataTable GetUnitList()
        {
            // Returns split orders with IsOver 0 whose est is at or after midnight yesterday
            // (date_sub(curdate(), interval 1 day)), sorted by line then est. The CASE replaces
            // the stored line_code with a display label; a code outside the four listed gives NULL
            // in that column. Each order joins its box material by prod_code, so a product with
            // several BOM rows appears once per row.
            string strSql = $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 order by a.line_code,a.est ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取报表生产单位
        /// </summary>
        /// <returns></returns>
        public DataTable GetUnitList_new()
        {
            // Same filter as GetUnitList, adding prod_desc and production_sequence and using
            // production_sequence as a third sort key, so orders with equal est keep their planned
            // sequence.
            string strSql = $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,a.prod_desc,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity,a.production_sequence FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 order by a.line_code,a.est,a.production_sequence ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取总数统计
        /// </summary>
        /// <returns></returns>
        public DataTable GetWareHouseList_new_new()
        {
            // One result from three parts: per-material sums of materiel_num in base_cararea
            // (empty codes skipped) tagged 库中, per-material sums in base_waitdownline tagged 队列,
            // and one 总计 row adding both grand totals with NULL counted as 0. Example: cararea
            // A=5, B=3 and waitdownline A=2 give (A,5,库中), (B,3,库中), (A,2,队列), (总计,10,总计). UNION
            // drops rows identical in all three columns; the tag keeps the sources apart.
            string strSql = $@" SELECT materiel_no materielNo,SUM(materiel_num) materielNum,'库中' carStatus FROM base_cararea
			where 1=1 and materiel_no <>''
             GROUP BY materielNo         
             union 
            SELECT materiel_no materielNo,sum(materiel_num) materielNum,'队列' carStatus  FROM base_waitdownline 
             group by materielNo 
             UNION 
             select '总计' materielNo, (SELECT IFNULL(SUM(IFNULL(materiel_num,0)),0) materielNum FROM base_cararea where 1 = 1 and materiel_no<>'')+(SELECT IFNULL(sum(IFNULL(materiel_num,0)),0) materielNum FROM 
             base_waitdownline ) materielNum,'总计' carStatus ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取制造工单信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetWorkOrderList()
        {
            // T-SQL for the netClientDBHelper database. For each work order in status w1 with at
            // least one batch, the correlated FOR XML PATH('') subquery joins its batch codes into
            // ',B1,B2' and STUFF deletes the first character, giving 'B1,B2'. The inner join
            // repeats the order once per batch, and DISTINCT collapses those copies back to one
            // row.
            string strSql = $@"SELECT DISTINCT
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
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取拌料计划
        /// </summary>
        /// <returns></returns>
        public DataTable GetWetPlanInfo(string date,string shiftID)
        {
            // The shift condition is added only when shiftID is non-empty, while @shiftID is
            // always bound, so an empty shift returns every shift of that day.
            string strFilter = "";
            if(!string.IsNullOrEmpty(shiftID))
            {
                strFilter = "and wetDetail.shift_id = @shiftID";
            }
            // Selects one day's wet-material plan details whose work order has end_flag 1 and with
            // no deleted plan or order row, joining the shift description and the order's status
            // and code, ordered by bucket_code. CONVERT(VARCHAR(10), …, 120) cuts plan_time to
            // yyyy-mm-dd; @date is a string, so its first ten characters are compared and must be
            // that form. WITH (NOLOCK) reads without shared locks, so rows still being written by
            // other sessions can appear.
            string strSql = $@"select wetDetail.id,wetDetail.factory_code,wetDetail.material_code as prod_code, wetDetail.sync_flag,wetDetail.plan_time, 
wetDetail.workorder_id,bucket_id,bucket_code,material_code,material_name,
wetDetail.material_name as product_name,shifts.shift_desc,prod_line_code,workorder.status,workorder.workorder_code,route_code
from pro_wet_material_plan_detail wetDetail WITH (NOLOCK) 
left join pro_order_workorder workorder WITH (NOLOCK) on workorder.workorder_id = wetDetail.workorder_id
left JOIN base_shifts_t shifts WITH (NOLOCK) on wetDetail.shift_id = shifts.shift_id
where 1=1 and 
 workorder.end_flag = '1' and workorder.del_flag = '0' and wetDetail.del_flag='0' and CONVERT(VARCHAR(10), wetDetail.plan_time , 120)= CONVERT(VARCHAR(10), @date , 120) "+strFilter+"  ORDER BY bucket_code";
            // Null arguments are bound as empty strings; an empty @date matches no plan day, so
            // the method then returns null.
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql, new SqlParameter[] { new SqlParameter("@date", date ?? ""), new SqlParameter("@shiftID", shiftID ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <returns></returns>
        public List<BaseEquipment> GeteqmentInfo()
        {
            // Maps base_equipment rows by column position, not by name, because the query is
            // SELECT *; adding, removing or reordering table columns shifts every index below.
            // Positions 17 and 19 are not read. NULL numbers become 0 and NULL text becomes an
            // empty string. Unlike the DataTable readers, no rows yields an empty list rather than
            // null.
            List<BaseEquipment> list = new List<BaseEquipment>();
            string strSql = $@"SELECT * FROM base_equipment WHERE 1=1";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    BaseEquipment item = new BaseEquipment()
                    {
                        EquipmentId = dr[0] != DBNull.Value ? Convert.ToInt32(dr[0]) : 0,
                        EquipmentCode = dr[1] != DBNull.Value ? dr[1].ToString() : string.Empty,
                        EquipmentName = dr[2] != DBNull.Value ? dr[2].ToString() : string.Empty,
                        EquipmentBrand = dr[3] != DBNull.Value ? dr[3].ToString() : string.Empty,
                        EquipmentSpec = dr[4] != DBNull.Value ? dr[4].ToString() : string.Empty,
                        EquipmentTypeId = dr[5] != DBNull.Value ? Convert.ToInt64(dr[5]) : 0,
                        EquipmentTypeCode = dr[6] != DBNull.Value ? dr[6].ToString() : string.Empty,
                        EquipmentTypeName = dr[7] != DBNull.Value ? dr[7].ToString() : string.Empty,
                        WorkshopId = dr[8] != DBNull.Value ? Convert.ToInt64(dr[8]) : 0,
                        WorkshopCode =dr[9] != DBNull.Value ? dr[9].ToString() : string.Empty,
                        WorkshopName = dr[10] != DBNull.Value ? dr[10].ToString() : string.Empty,
                        Status = dr[11] != DBNull.Value ? dr[11].ToString() : string.Empty,
                        Remark = dr[12] != DBNull.Value ? dr[12].ToString() : string.Empty,
                        Attr1 = dr[13] != DBNull.Value ? dr[13].ToString() : string.Empty,
                        Attr2 = dr[14] != DBNull.Value ? dr[14].ToString() : string.Empty,
                        Attr3 = dr[15] != DBNull.Value ? dr[15].ToString() : string.Empty,
                        Attr4 = dr[16] != DBNull.Value ? dr[16].ToString() : string.Empty,
                        CreateBy = dr[18] != DBNull.Value ? dr[18].ToString() : string.Empty,
                        UpdateBy = dr[20] != DBNull.Value ? dr[20].ToString() : string.Empty,
                        WorkshopSection = dr[21] !=DBNull.Value? dr[21].ToString() : string.Empty,
                        EquipmentLocation = dr[22] != DBNull.Value ? dr[22].ToString() : string.Empty
                    };

                    list.Add(item);
                }
            }


            return list;
        }

        /// <summary>
        /// 获取工艺信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetFlowInfo(string workorderno)
        {
            // Returns the process steps of the route used by one work order, ordered by order_num,
            // with next-process and colour codes. The filter on workorder_code, a column of the
            // last left-joined table, keeps only steps whose route is linked to that work order,
            // so an unknown code gives null.
            string strSql = $@"SELECT process_code,process_name,order_num,next_process_code,next_process_name,color_code,workorder.workorder_code,route.route_code,route_name,workorder.product_code,workorder.product_name
 FROM [dbo].[pro_route_process] process 
LEFT JOIN pro_route route on process.route_id = route.route_id
LEFT JOIN pro_order_workorder workorder on route.route_code = workorder.route_code
where workorder_code = @workorderno
order by order_num";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql, new SqlParameter[] { new SqlParameter("@workorderno", workorderno ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取SOP说明书
        /// </summary>
        /// <returns></returns>
        public DataTable GetSOPInfo(string processid)
        {
            // The argument is compared with route.route_code. Each file attached to the route
            // (base_file.source_id equal to route_id) gives one row of file_name and file_address;
            // a route with no files still yields one row with NULL file columns, so null comes
            // back only when no route matches.
            string strSql = $@"select file_name,file_address from pro_route route
LEFT JOIN base_file files ON route.route_id = files.source_id
where route.route_code = @processid";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql, new SqlParameter[] { new SqlParameter("@processid", processid ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取烘房状态信息
        /// </summary>
        /// <returns></returns>
        public List<PELDEREL.Models.Model.BaseEquipmentAttached> GetHFStatusInfo()
        {
            // Reads attribute rows whose property is dollyNumber, state or Intheoven for devices
            // whose code contains H anywhere (LIKE '%H%'), ordered by device code. Every column is
            // copied with ToString, so NULL becomes empty text, and a column name missing from the
            // table would throw. Returns null, not an empty list, when no row matches.
            string strSql = $@"SELECT * FROM [dbo].[base_equipment_attached] WHERE (property='dollyNumber' OR property='state' or property='Intheoven') AND device_code LIKE '%H%' ORDER BY device_code";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                List<PELDEREL.Models.Model.BaseEquipmentAttached> list = new List<PELDEREL.Models.Model.BaseEquipmentAttached>();
                foreach(DataRow dr in ds.Tables[0].Rows)
                {
                    PELDEREL.Models.Model.BaseEquipmentAttached Item = new PELDEREL.Models.Model.BaseEquipmentAttached()
                    {
                        id = dr["id"].ToString(),
                        device_type = dr["device_type"].ToString(),
                        device_code = dr["device_code"].ToString(),
                        property = dr["property"].ToString(),
                        explain = dr["explain"].ToString(),
                        isvalue = dr["isvalue"].ToString(),
                        last_update_time = dr["last_update_time"].ToString()
                    };
                    list.Add(Item);
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// 获取物料信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetMaterialInfo(string processid)
        {
            // The argument is matched against workorder_code. One row comes back per prepare
            // detail line of that work order (material code, name, quantity), and a prepare
            // without details still gives one row whose detail columns are NULL.
            string strSql = $@" select workorder_code, product_code, product_name, material_code, material_name,quantity,product_spc from mes_prepare pre
LEFT JOIN mes_prepare_detail detail on pre.prepare_id  = detail.prepare_id
where workorder_code = @processid";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql, new SqlParameter[] { new SqlParameter("@processid", processid ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 查询MES拆胶桶配料领料状态
        /// </summary>
        /// <returns></returns>
        public DataTable GetWorkOrderQitaoLv(string workOrderNo)
        {
            // Looks up mes_prepare status by wet_detail_plan_id, using workOrderNo as that id;
            // several prepares for one plan give several rows, and null comes back when none
            // exist.
            string strSql = $@"select status from mes_prepare where wet_detail_plan_id = @workOrderNo" ;
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql, new SqlParameter[] { new SqlParameter("@workOrderNo", workOrderNo ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }


        /// <summary>
        /// 列表按钮操作
        /// </summary>
        /// <returns></returns>
        public bool UpdateSycnFlag(string workOrderID)
        {
            // Marks one work order as synced: its plan detail rows get sync_flag 'Y' and the work
            // order moves to status 'w2', both stamped with the logged-in user's name and
            // GETDATE(). The two statements go to executeBatchSql in that order, and its bool
            // result is returned unchanged.
            List<string> list = new List<string>();

            // Both values are embedded as T-SQL string literals rather than parameters, so each
            // passes through EscapeSqlServerLiteral first. The user name comes from
            // CommonFunc.LoginUser, not from an argument.
            string userName = EscapeSqlServerLiteral(CommonFunc.LoginUser.UserName);
            string orderId = EscapeSqlServerLiteral(workOrderID);

            string strSql1 = $@"update pro_wet_material_plan_detail set sync_flag = 'Y', update_by = '" + userName + "',update_time = GETDATE() where workorder_id  = '" + orderId + "' ";

            string strSql2 = $@"update pro_order_workorder set status = 'w2', update_by = '" + userName + "',update_time = GETDATE() where workorder_id = '" + orderId + "' ";
            list.Add(strSql1);

            list.Add(strSql2);

            return CommonFunc.Tools.Utils.netClientDBHelper.executeBatchSql(list);
        }

        /// <summary>
        /// Doubles every single quote so the text stays inside one '...' literal, for example a'b
        /// becomes a''b; null becomes an empty string. Only quotes are changed, nothing else.
        /// </summary>
        private static string EscapeSqlServerLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// 重新下发工单按钮
        /// </summary>
        /// <returns></returns>
        public DataTable GetCXJList(string workOrderNo)
        {
            // Lists the production line and bucket code of every wet-plan detail of the work order
            // whose workorder_id equals the argument; an order with no details yields one row with
            // bucket_code NULL.
            string strSql = $@"select prod_line_code,bucket_code
from pro_order_workorder workorder 
LEFT JOIN pro_wet_material_plan_detail wetDetail  on workorder.workorder_id = wetDetail.workorder_id             
where workorder.workorder_id = @workOrderNo";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql, new SqlParameter[] { new SqlParameter("@workOrderNo", workOrderNo ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;

        }

        /// <summary>
        /// 日志查询
        /// </summary>
        /// <returns></returns>
        public DataTable GetLogList(string datetime,string key,string selectin)
        {
            // Two query shapes: with a non-empty selectin the remark must contain it, otherwise
            // only the date and message filters apply. A null selectin is not equal to "", so it
            // takes the first branch and is bound as an empty string, where LIKE '%%' matches
            // every non-null remark. Both return at most 2000 entries of that day, newest first.
            if (selectin != "")
            {
                // The day test compares creter_time cut to yyyy-mm-dd with the first ten
                // characters of @datetime, and key is matched anywhere inside messsge.
                string strSql = $@"SELECT Top 2000 * FROM [dbo].[mes_interface_log] where  CONVERT(VARCHAR(10), creter_time , 120)= CONVERT(VARCHAR(10), @datetime , 120) and remark like '%' + @selectin + '%' and messsge like '%' + @key + '%'  order by creter_time desc ; ";
                DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql, new SqlParameter[] { new SqlParameter("@datetime", datetime ?? ""), new SqlParameter("@selectin", selectin ?? ""), new SqlParameter("@key", key ?? "") });
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
                else
            {
                string strSql = $@"SELECT Top 2000 * FROM [dbo].[mes_interface_log] where  CONVERT(VARCHAR(10), creter_time , 120)= CONVERT(VARCHAR(10), @datetime , 120) and messsge like '%' + @key + '%' order by creter_time desc ; ";
                DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql, new SqlParameter[] { new SqlParameter("@datetime", datetime ?? ""), new SqlParameter("@key", key ?? "") });
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0];
                }
            }


            return null;
        }
        /// <summary>
        /// 日志类型
        /// </summary>
        /// <returns></returns>
        public DataTable GettypeList()
        {
            // Builds the list of log types by removing the markers 回参 and 入参 from each remark
            // before DISTINCT, so 'X入参' and 'X回参' collapse into one entry 'X'.
            string strSql = $@"SELECT DISTINCT REPLACE(REPLACE(remark, '回参', ''), '入参', '') as remark  FROM mes_interface_log";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }


            return null;

        }

        /// <summary>
        /// PlC采集数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetPlcValueList(string key,string deviceCode)
        {
            // Both filters are substring matches; an empty key or deviceCode, or a null one bound
            // as empty, matches anything, so both empty returns every row whose explain and
            // device_code are not NULL.
            string strSql = $@"SELECT * FROM [dbo].[base_equipment_attached] where explain like '%' + @key + '%' and device_code like '%' + @deviceCode + '%' ORDER BY device_code ; ";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql, new SqlParameter[] { new SqlParameter("@key", key ?? ""), new SqlParameter("@deviceCode", deviceCode ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;

        }

        /// <summary>
        /// PlC采集数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetHFPlcValueList(string deviceCode)
        {
            // Returns the whole log history of a single fixed PLC address for one device, newest
            // first; no TOP limit is applied, so the result grows with the log table.
            string strSql = $@"SELECT * FROM mes_plc_log WHERE device_code =@deviceCode and  address='DB1.DBW6034' ORDER BY create_time DESC";
            DataSet ds = CommonFunc.Tools.Utils.netClientDBHelper.getDataSet(strSql, new SqlParameter[] { new SqlParameter("@deviceCode", deviceCode ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;

        }

        /// <summary>
        /// 获取报表生产单位
        /// </summary>
        /// <returns></returns>
        public DataTable GetUnitList_new_new(string line_name)
        {
            // Same order list as GetUnitList_new with an optional line_name filter added before
            // the ORDER BY. @line_name is always in the parameter array; when the filter is
            // skipped the statement simply has no placeholder for it. Example: a null or empty
            // line_name returns every line.
            string strSql = $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,a.prod_desc,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity,a.production_sequence FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 ";

            if (!String.IsNullOrEmpty(line_name))
            {
                strSql = strSql + " and a.line_name=@line_name ";
            }
            strSql += "order by a.line_code,a.est,a.production_sequence";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@line_name", line_name ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取报表生产单位
        /// </summary>
        /// <returns></returns>
        public DataTable GetUnitList_line(string lineCode)
        {
            // Like GetUnitList_new_new but filters on the stored a.line_code, not on the label the
            // CASE produces, so callers must pass a stored code such as D3 rather than A线. An
            // empty lineCode returns all lines.
            string strSql = $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,a.prod_desc,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity,a.production_sequence FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 ";

            if (!String.IsNullOrEmpty(lineCode))
            {
                strSql = strSql + " and a.line_code=@lineCode ";
            }
            strSql += "order by a.line_code,a.est,a.production_sequence ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@lineCode", lineCode ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取报表生产单位
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderZYList()
        {
            // Lists split orders where UpQuantity exceeds outwarehousequantity, with the
            // difference as kzquantity; UpQuantity 30 and outwarehousequantity 12 give 18, and
            // equal counts drop the order. No date or IsOver filter is applied here.
            string strSql = $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.outwarehousequantity,a.UpQuantity-a.outwarehousequantity kzquantity FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.upquantity>a.outwarehousequantity  order by a.line_code,a.est ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取装车单子
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderZFZYList()
        {
            // Same calculation over base_production_order_split_line, restricted to rows with
            // order_status 4.
            string strSql = $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.outwarehousequantity,a.UpQuantity-a.outwarehousequantity kzquantity FROM base_production_order_split_line a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.upquantity>a.outwarehousequantity  and order_status=4  order by a.line_code,a.est ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }
        /// <summary>
        /// 获取替缆单子
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderTJList()
        {
            // Same query text as GetUnitList_new: orders from midnight yesterday on with IsOver 0,
            // sorted by line, est and production_sequence.
            string strSql = $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,a.prod_desc,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity,a.production_sequence FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 order by a.line_code,a.est,a.production_sequence ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取替缆单子
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderTJList_new(string lineCode)
        {
            // Same query as GetUnitList_line; an empty lineCode drops the line_code filter, and
            // the stored code, not the label, must be passed.
            string strSql = $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,a.prod_desc,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.OutWareHouseQuantity,a.production_sequence FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.est>=date_sub(curdate(),interval 1 day) and a.IsOver=0 ";
            if (!String.IsNullOrEmpty(lineCode))
            {
                strSql = strSql + " and a.line_code=@lineCode ";
            }
            strSql += "order by a.line_code,a.est,a.production_sequence ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@lineCode", lineCode ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取报表生产单位
        /// </summary>
        /// <returns></returns>
        public DataTable GetMaterielNoNumber(string materiel_no)
        {
            // Sums materiel_num for one material over cars in areas of warehouses 1, 3 and 4 whose
            // car_status is not 2. An aggregate without GROUP BY yields one row even when nothing
            // matches, and IFNULL turns that empty sum into 0, so the null return is reached only
            // when the helper yields no table or rows.
            string strSql = $@" SELECT IFNULL(sum(materiel_num),0) as materiel_num FROM base_cararea WHERE area_no IN(SELECT area_no FROM base_area WHERE ware_house IN (1,3,4)) AND car_status != 2 AND materiel_no = @materiel_no ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@materiel_no", materiel_no ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取库中增加数量
        /// </summary>
        /// <param name="materiel_no"></param>
        /// <returns></returns>
        public DataTable GetMaterielNoNumber_xb(string line_code, string materiel_no)
        {
            string strSql;
            // Chooses the storage areas to sum by line label, the same labels the order queries'
            // CASE produces: C线 uses warehouse 5, B线 warehouse 6, F线 areas 17, 18 and 19, and any
            // other value, including null, A线 or an unknown label, the fixed default area list.
            // Labels are compared exactly, so a stored code such as TQ also falls to the default.
            if (line_code=="C线")
            {
                strSql = $@"SELECT  IFNULL(SUM(materiel_num),0) AS materiel_num_add FROM base_cararea WHERE area_no IN (SELECT area_no FROM base_area WHERE ware_house = 5) AND materiel_no = @materiel_no  ";
            }
            else if (line_code == "B线")
            {
                strSql = $@"SELECT  IFNULL(SUM(materiel_num),0) AS materiel_num_add FROM base_cararea WHERE area_no IN (SELECT area_no FROM base_area WHERE ware_house = 6) AND materiel_no = @materiel_no  ";
            }
            else if (line_code == "F线")
            {
                strSql = $@"SELECT  IFNULL(SUM(materiel_num),0) AS materiel_num_add FROM base_cararea WHERE area_no IN (17,18,19) AND materiel_no = @materiel_no  ";
            }
            else
            {
                strSql = $@" SELECT  IFNULL(SUM(materiel_num),0) AS materiel_num_add FROM base_cararea WHERE area_no IN (44,10,11,12,13,14,15,16) AND materiel_no = @materiel_no ";
            }

            // As in GetMaterielNoNumber, the aggregate yields one row holding 0 when nothing
            // matches.
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@materiel_no", materiel_no ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取库中增加数量
        /// </summary>
        /// <returns></returns>
        public DataTable GetMaterielNoNumber_dingdan()
        {
            // Returns every split order with all columns of both tables, joined to its BOM rows;
            // orders without a BOM row keep NULL BOM columns.
            string strSql = $@" SELECT * FROM base_production_order_split a LEFT JOIN base_materialinfobom b ON a.prod_code = b.materiel_finish_no  ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// Adds num to UpQuantity of every split row with that order_code inside the UPDATE itself,
        /// so no client-side read is needed. num is an int written as digits: 3 gives
        /// 'UpQuantity=UpQuantity+3', and -2 gives '+-2', which subtracts. Returns the affected-row
        /// count, 0 for an unknown order.
        /// </summary>
        public static int SetUpdateOrderNum(string order_code, int num)
        {
            string strSql = @" update  base_production_order_split set  UpQuantity=UpQuantity+"+ num.ToString()+ " "+
                " where order_code=@order_code";

            return CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });
        }

        /// <summary>
        /// Same increment of UpQuantity, applied to base_production_order_split_line instead of the
        /// split table.
        /// </summary>
        public static int SetUpdateOrderLineNum(string order_code, int num)
        {
            string strSql = @" update  base_production_order_split_line set  UpQuantity=UpQuantity+" + num.ToString() + "  where order_code=@order_code";

            return CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });
        }

        /// <summary>
        /// Adds num to OutWareHouseQuantity of the split rows. Here the number is wrapped in
        /// quotes, for example '3', and MySQL converts that string to a number for the addition, so
        /// the effect matches an unquoted value.
        /// </summary>
        public static int SetUpdateOrderLineNum_zhuanruCK(string order_code, int num)
        {
            string strSql = @" UPDATE base_production_order_split SET OutWareHouseQuantity = OutWareHouseQuantity + '" + num.ToString() + "' WHERE order_code = @order_code"; ;

            return CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });
        }

        /// <summary>
        /// Quoted-number increment of UpQuantity on base_production_order_split, with the same
        /// effect as SetUpdateOrderNum.
        /// </summary>
        public static int SetUpdateOrderLineNum_zhuanru(string order_code, int num)
        {
            string strSql = @" UPDATE base_production_order_split SET UpQuantity = UpQuantity + '" + num.ToString() + "' WHERE order_code = @order_code"; ;

            return CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });
        }

        /// <summary>
        /// 获取报表生产单位
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderZYList(string order_code)
        {
            // One order's split rows, kept only while UpQuantity exceeds outwarehousequantity; an
            // order that has moved everything out returns null.
            string strSql = $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.outwarehousequantity FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.upquantity>a.outwarehousequantity and order_code=@order_code order by a.line_code,a.est ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取报表生产单位
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderZYList(string order_code,string aa)
        {
            // Returns the order's rows whatever their quantities, unlike the one-argument
            // overload, which drops an order with nothing left to move out.
            string strSql = $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.outwarehousequantity FROM base_production_order_split a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where  order_code=@order_code order by a.line_code,a.est ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }

        /// <summary>
        /// 获取装车单子
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderZFZYList(string order_code)
        {
            // One order from base_production_order_split_line with order_status 4 whose UpQuantity
            // is still above outwarehousequantity; null otherwise.
            string strSql = $@" SELECT a.id,a.order_code,case a.line_code when 'D3' then 'A线' when 'TV' then 'B线' when 'TQ' then 'C线' when 'W8' then 'F线' end line_code,a.prod_code,b.materiel_box_no,a.est,a.Quantity,a.UpQuantity,a.outwarehousequantity FROM base_production_order_split_line a LEFT JOIN base_materialinfobom b on a.prod_code = b.materiel_finish_no where a.upquantity>a.outwarehousequantity and order_code=@order_code  and order_status=4  order by a.line_code,a.est ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@order_code", order_code ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }
        /// <summary>
        /// Per material and barcode, aa sums HadNumber over cars holding a material that sit at a
        /// locator (locatorid &gt; 0) or have IsProOutLocator 1; bb counts undeleted, unfinished
        /// offline rows with Number 1 per material; cc counts undeleted detail rows per material.
        /// number is aa minus bb and total is cc, missing joins counting 0. Example: sum 20, bb 3,
        /// cc 5 give number 17, total 5. bb joins on material only, so every barcode row of one
        /// material subtracts the same count.
        /// </summary>
        public static DataTable GetLocatorMaterialGroup(string where)
        {
            string strSql = $@" 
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
            // Sorted by material number descending; null when no car holds a material.
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }
        /// <summary>
        /// Counts cars per material, barcode and position twice, by LocatorId and by LocatorNodeId;
        /// UNION ALL keeps both, so a car with both set is counted at each. Positions map to line
        /// areas for AreaNo and MaxNumber, then counts are summed per material, barcode and area.
        /// The plan part takes week weekno's plans and subtracts that week's scans: amount 100 with
        /// scans 30 and 20 gives total 50. weekno is written as digits and compared with
        /// WEEK(createtime) in the server's default mode.
        /// </summary>
        public static DataTable GetUpLIneMaterialView(int weekno)
        {
            string strSql = @"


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
left join basedata_uplinescancarlist  b on a.productcode=b.materialno and  WEEK(b.createtime)=" + weekno.ToString() + @"  
where    a.planweek=" + weekno.ToString() + @"  group by  productcode,amount ) b
on  a.materialno=b.productcode
ORDER BY  a.AreaNo desc";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }
        public static DataTable GetOffLineMaterialByMESView(string bdt,string edt)
        {
            string strSql = $@" select *  from  basedata_offlinemateriallist_his  where  createtime<=@bdt and  createtime>=@edt;  ";
            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql, new MySqlParameter[] { new MySqlParameter("@bdt", bdt ?? ""), new MySqlParameter("@edt", edt ?? "") });
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];

            }
            return null;
        }
        /// <summary>
        /// Writes a title and content into sysnotices without supplying createtime. No select
        /// follows the insert, so the returned number is not an identity read back by this SQL.
        /// </summary>
        public static int AddSystemLog(string titel, string message)
        {
            string strSql = @"insert into  sysnotices(Title,Content) values(@titel,@message);";

            MySqlParameter[] parameters = {
					new MySqlParameter("@titel", titel), new MySqlParameter("@message",message)                              };

            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql, parameters);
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
        /// Flattens the car into one 'Name:value,' string, for example
        /// 'CarNo:12,CurrNodeId:3,…,IsOver:0,', which always ends with a comma; the CreateDt entry
        /// carries OutLocatorDt. Null strings concatenate as empty text, and DateTime values use
        /// the current culture's default format.
        /// </summary>
        public static int AddSystemLog(string titel, CarRealInfo car)
        {
            string val = "CarNo:" + car.CarNo + ",CurrNodeId:" + car.CurrNodeId + ",IsOutLocator:" + car.IsOutLocator
                + ",IsProOutLocator:" + car.IsProOutLocator + ",Number:" + car.Number + ",HadNumber:" + car.HadNumber
                + ",MaterialNo:" + car.MaterialNo + ",OffMaterialId:" + car.OffMaterialId + ",CreateDt:" + car.OutLocatorDt
                + ",OptDt:" + car.OptDt + ",LocatorId:" + car.LocatorId + ",IsOver:" + car.IsOver + ",";
            


            // This overload stamps createtime with now() on the server; like the other overload it
            // has no select for an id.
            string strSql = @"insert into  sysnotices(Title,Content,createtime) values(@titel,@message,now());";

            MySqlParameter[] parameters = {
					new MySqlParameter("@titel", titel), new MySqlParameter("@message",val)                              };

            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql, parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }


        public static int AddOffLineMaterialList(OffLineMaterialList model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into basedata_offlinemateriallist(");
            strSql.Append("MaterialNo,ProductBarNo,IsOver,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy,Number,CarCode,TrayCode,LineNo");
            strSql.Append(") values (");
            strSql.Append("@MaterialNo,@ProductBarNo,@IsOver,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy,@Number,@CarCode,@TrayCode,@LineNo");
            strSql.Append(") ");
            strSql.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50)
                    , new MySqlParameter("@ProductBarNo",MySqlDbType.VarChar,50), new MySqlParameter("@IsOver", MySqlDbType.Int32,11), new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1), new MySqlParameter("@CreateTime", MySqlDbType.DateTime), new MySqlParameter("@CreateId", MySqlDbType.Int32,11), new MySqlParameter("@CreateBy", MySqlDbType.VarChar,50), new MySqlParameter("@ModifyTime", MySqlDbType.DateTime), new MySqlParameter("@ModifyId", MySqlDbType.Int32,11), new MySqlParameter("@ModifyBy", MySqlDbType.VarChar,50),new MySqlParameter("@Number", MySqlDbType.VarChar,50),new MySqlParameter("@CarCode", MySqlDbType.VarChar,50), new MySqlParameter("@TrayCode", MySqlDbType.VarChar,50), new MySqlParameter("@LineNo", MySqlDbType.VarChar,50)                               };
            // Values are assigned by array index, so these lines must follow the order in which
            // the parameters were declared above.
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
            // The TrayCode column is filled from model.MaterialDes.
            parameters[12].Value = model.MaterialDes;
            parameters[13].Value = model.LineNo;
            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters);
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
        /// Same insert as AddOffLineMaterialList, into basedata_offlinemateriallist_detail; rows
        /// written here are what GetLocatorMaterialGroup counts as total until
        /// ClearScanOffMaterialDetailList empties the table.
        /// </summary>
        public static int AddOffLineMaterialDetailList(OffLineMaterialList model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into basedata_offlinemateriallist_detail(");
            strSql.Append("MaterialNo,ProductBarNo,IsOver,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy,Number,CarCode,TrayCode,LineNo");
            strSql.Append(") values (");
            strSql.Append("@MaterialNo,@ProductBarNo,@IsOver,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy,@Number,@CarCode,@TrayCode,@LineNo");
            strSql.Append(") ");
            strSql.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50)
                    , new MySqlParameter("@ProductBarNo",MySqlDbType.VarChar,50), new MySqlParameter("@IsOver", MySqlDbType.Int32,11), new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1), new MySqlParameter("@CreateTime", MySqlDbType.DateTime), new MySqlParameter("@CreateId", MySqlDbType.Int32,11), new MySqlParameter("@CreateBy", MySqlDbType.VarChar,50), new MySqlParameter("@ModifyTime", MySqlDbType.DateTime), new MySqlParameter("@ModifyId", MySqlDbType.Int32,11), new MySqlParameter("@ModifyBy", MySqlDbType.VarChar,50),new MySqlParameter("@Number", MySqlDbType.VarChar,50),new MySqlParameter("@CarCode", MySqlDbType.VarChar,50),
                    new MySqlParameter("@TrayCode", MySqlDbType.VarChar,50), new MySqlParameter("@LineNo", MySqlDbType.VarChar,50)                               };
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
            // As in the main insert, TrayCode receives MaterialDes.
            parameters[12].Value = model.MaterialDes;
            parameters[13].Value = model.LineNo;
            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters);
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
        /// Same insert into basedata_offlinemateriallist_his, the table GetLastTime and
        /// GetOffLineMaterialByMESView read and NightClearOldData trims to seven days.
        /// </summary>
        public static int AddOffLineMaterialHistoryList(OffLineMaterialList model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into basedata_offlinemateriallist_his(");
            strSql.Append("MaterialNo,ProductBarNo,IsOver,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy,Number,CarCode,TrayCode,LineNo");
            strSql.Append(") values (");
            strSql.Append("@MaterialNo,@ProductBarNo,@IsOver,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy,@Number,@CarCode,@TrayCode,@LineNo");
            strSql.Append(") ");
            strSql.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50)
                    , new MySqlParameter("@ProductBarNo",MySqlDbType.VarChar,50), new MySqlParameter("@IsOver", MySqlDbType.Int32,11), new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1), new MySqlParameter("@CreateTime", MySqlDbType.DateTime), new MySqlParameter("@CreateId", MySqlDbType.Int32,11), new MySqlParameter("@CreateBy", MySqlDbType.VarChar,50), new MySqlParameter("@ModifyTime", MySqlDbType.DateTime), new MySqlParameter("@ModifyId", MySqlDbType.Int32,11), new MySqlParameter("@ModifyBy", MySqlDbType.VarChar,50),new MySqlParameter("@Number", MySqlDbType.VarChar,50),new MySqlParameter("@CarCode", MySqlDbType.VarChar,50), new MySqlParameter("@TrayCode", MySqlDbType.VarChar,50), new MySqlParameter("@LineNo", MySqlDbType.VarChar,50)           };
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
            // A null scalar gives 0; otherwise the connection's last generated id is returned.
            parameters[13].Value = model.LineNo;
            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters);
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
        /// Rewrites one offline-list row by Id: every listed column, including CreateTime and
        /// CreateId, takes the model's value, while TrayCode and ModifyBy are not in the SET list
        /// and keep their stored values. Returns true when the helper reports at least one affected
        /// row.
        /// </summary>
        public static bool UpdateOffLineMaterialList(OffLineMaterialList model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update basedata_offlinemateriallist set ");
            strSql.Append(" MaterialNo = @MaterialNo , ");
            strSql.Append(" ProductBarNo = @ProductBarNo , ");
            strSql.Append(" LineNo = @LineNo , ");
            strSql.Append(" IsOver = @IsOver , ");
            strSql.Append(" IsDeleted = @IsDeleted , ");
            strSql.Append(" CreateTime = @CreateTime , ");
            strSql.Append(" CreateId = @CreateId , ");
            strSql.Append(" CreateBy = @CreateBy , ");
            strSql.Append(" ModifyTime = @ModifyTime , ");
            strSql.Append(" ModifyId = @ModifyId , ");
            strSql.Append(" CarCode = @CarCode , ");
            strSql.Append(" LeftNoData = @LeftNoData , ");
            strSql.Append(" RightNoData = @RightNoData , ");
            strSql.Append(" Number = @Number  ");
            strSql.Append(" where Id=@Id ");
            // The array order differs from the SET order (Number before LeftNoData), which still
            // works because MySqlParameter binds by name; the Value lines below must follow the
            // array indexes, not the SQL text.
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
            int rows = CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql.ToString(), parameters);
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
        /// strwhere is spliced in after 'isdeleted=0 ', so it must be empty or start with 'and',
        /// for example "and CarCode='12'". Rows come back oldest first.
        /// </summary>
        public static List<OffLineMaterialList> getOffLineMaterialLists(string strwhere)
        {
            List<OffLineMaterialList> list = new List<OffLineMaterialList>();

            var sqlstr = $@"select *  FROM basedata_offlinemateriallist   where isdeleted=0 {strwhere}   order by createtime; ";
            var ds = DbHelperSQLServer.Query(sqlstr);
            // Unlike several loaders here, the DataSet and table count are checked, so a missing
            // table yields an empty list instead of an exception.
            if (ds != null && ds.Tables.Count > 0)
            {
                // 返回 Model
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    OffLineMaterialList model = new OffLineMaterialList();
                    // Each numeric or date column is tested with ToString() != "" before parsing;
                    // DBNull.ToString() is an empty string, so NULLs are skipped and keep the
                    // model's defaults. Non-empty text that is not a valid number or date makes
                    // int.Parse or DateTime.Parse throw.
                    if (ds.Tables[0].Rows[n]["Id"].ToString() != "")
                    {
                        model.Id = int.Parse(ds.Tables[0].Rows[n]["Id"].ToString());
                    }
                    model.MaterialNo = ds.Tables[0].Rows[n]["MaterialNo"].ToString();
                    model.ProductBarNo = ds.Tables[0].Rows[n]["ProductBarNo"].ToString();
                    if (ds.Tables[0].Rows[n]["Number"].ToString() != "")
                    {
                        model.Number = int.Parse(ds.Tables[0].Rows[n]["Number"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["CarCode"].ToString() != "")
                    {
                        model.CarCode = ds.Tables[0].Rows[n]["CarCode"].ToString();
                    }
                    if (ds.Tables[0].Rows[n]["IsOver"].ToString() != "")
                    {
                        model.IsOver = int.Parse(ds.Tables[0].Rows[n]["IsOver"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["IsDeleted"].ToString() != "")
                    {
                        // Same text rule as the car readers: False gives 0, any other non-empty
                        // text gives 1.
                        model.IsDeleted = ds.Tables[0].Rows[n]["IsDeleted"].ToString() == "False" ? 0 : 1;
                    }
                    if (ds.Tables[0].Rows[n]["CreateTime"].ToString() != "")
                    {
                        model.CreateTime = DateTime.Parse(ds.Tables[0].Rows[n]["CreateTime"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["CreateId"].ToString() != "")
                    {
                        model.CreateId = int.Parse(ds.Tables[0].Rows[n]["CreateId"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["LeftNoData"].ToString() != "")
                    {
                        model.LeftNoData = int.Parse(ds.Tables[0].Rows[n]["LeftNoData"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["RightNoData"].ToString() != "")
                    {
                        model.RightNoData = int.Parse(ds.Tables[0].Rows[n]["RightNoData"].ToString());
                    }
                    model.CreateBy = ds.Tables[0].Rows[n]["CreateBy"].ToString();
                    if (ds.Tables[0].Rows[n]["ModifyTime"].ToString() != "")
                    {
                        model.ModifyTime = DateTime.Parse(ds.Tables[0].Rows[n]["ModifyTime"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["ModifyId"].ToString() != "")
                    {
                        model.ModifyId = int.Parse(ds.Tables[0].Rows[n]["ModifyId"].ToString());
                    }
                    // LineNo and TrayCode are not copied into the model.
                    model.ModifyBy = ds.Tables[0].Rows[n]["ModifyBy"].ToString();


                    list.Add(model);
                }


            }

            return list;
        }

        public int Addofflinemateriallist(OffLineMaterialList model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into basedata_offlinemateriallist(");
            strSql.Append("MaterialNo,ProductBarNo,LineNo,IsOver,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy,Number");
            strSql.Append(") values (");
            strSql.Append("@MaterialNo,@ProductBarNo,@LineNo,@IsOver,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy,@Number");
            strSql.Append(") ");
            strSql.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50)
                    , new MySqlParameter("@ProductBarNo",MySqlDbType.VarChar,50),
                    new MySqlParameter("@LineNo",MySqlDbType.Int32,11),
                    new MySqlParameter("@IsOver", MySqlDbType.Int32,11),
                    new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1),
                    new MySqlParameter("@CreateTime", MySqlDbType.DateTime),
                    new MySqlParameter("@CreateId", MySqlDbType.Int32,11),
                    new MySqlParameter("@CreateBy", MySqlDbType.VarChar,50),
                    new MySqlParameter("@ModifyTime", MySqlDbType.DateTime),
                    new MySqlParameter("@ModifyId", MySqlDbType.Int32,11),
                    new MySqlParameter("@ModifyBy", MySqlDbType.VarChar,50),
                    new MySqlParameter("@Number", MySqlDbType.VarChar,50)                               };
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
            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters);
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
        /// 上下线映射记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int AddOffProductInfo(OffProductInfo model)
        {
            // Records a product barcode to material mapping in basedata_offproductinfo and returns
            // the @@IDENTITY id, 0 when the scalar is null; CreateBy and ModifyBy are typed
            // LongText here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into basedata_offproductinfo(");
            strSql.Append("ProductBarno,MaterialNo,LineNo,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy");
            strSql.Append(") values (");
            strSql.Append("@ProductBarno,@MaterialNo,@LineNo,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy");
            strSql.Append(") ");
            strSql.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@ProductBarno", MySqlDbType.VarChar,50)
                    , new MySqlParameter("@MaterialNo",MySqlDbType.VarChar,50),
                    new MySqlParameter("@LineNo",MySqlDbType.Int32,11),
                   
                    new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1),
                    new MySqlParameter("@CreateTime", MySqlDbType.DateTime),
                    new MySqlParameter("@CreateId", MySqlDbType.Int32,11),
                    new MySqlParameter("@CreateBy", MySqlDbType.LongText),
                    new MySqlParameter("@ModifyTime", MySqlDbType.DateTime),
                    new MySqlParameter("@ModifyId", MySqlDbType.Int32,11),
                    new MySqlParameter("@ModifyBy", MySqlDbType.LongText)                     };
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

            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters);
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
        /// Sets IsClearCar of one node to val and returns affected rows. getNodeRelation and
        /// GetNodeSettingList copy this column into models, so lists already loaded keep the old
        /// value until they are loaded again.
        /// </summary>
        public static int UpdateNodesettingState(int nodeid, int val)
        {
            string strsql = @"update basedata_nodesetting set IsClearCar=@val where  id=@id";
            MySqlParameter[] parameters = {
					new MySqlParameter("@id", MySqlDbType.Int32,4),
                    new MySqlParameter("@val",MySqlDbType.Int32,4)                              };
            parameters[0].Value = nodeid;
            parameters[1].Value = val;

            return DbHelperSQLServer.ExecuteNonQuery(strsql, parameters);
        }

        public static int UpdateCarOverState(int carno, int val)
        {
            string strsql = @"update basedata_carrealinfo set IsOver=@val where  carno=@id";
            MySqlParameter[] parameters = {
					new MySqlParameter("@id", MySqlDbType.Int32,4),
                    new MySqlParameter("@val",MySqlDbType.Int32,4)                              };
            parameters[0].Value = carno;
            parameters[1].Value = val;

            return DbHelperSQLServer.ExecuteNonQuery(strsql, parameters);
        }

        /// <summary>
        /// Same update as SetLineAreaMaterial, with the id written into the SQL as digits and both
        /// text values parameterised; null values become empty strings.
        /// </summary>
        public static int SetLocatorMaterial(int locatorid, string val, string val1)
        {
            string strsql = @"update   basedata_linecatcharea      set  materialno=@val , materialnm=@val1  where id=" + locatorid.ToString() + ";";

            return DbHelperSQLServer.ExecuteNonQuery(strsql, new MySqlParameter[] { new MySqlParameter("@val", val ?? ""), new MySqlParameter("@val1", val1 ?? "") });

        }

        /// <summary>
        /// 工序关系
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public static List<NodePrecuss> getNodeRelation(string strWhere)
        {

            // Loads every undeleted process link with both end nodes. The select * returns
            // basedata_nodesetting columns twice, and the names read below show how duplicates are
            // renamed: the link keeps Id, the previous node's Id becomes Id1 and the next node's
            // Id2, while the next node's other repeated names get a 1 suffix (NodeNo1, PlcId1).
            // Changing the join order or either table's columns shifts these names. Inner joins
            // drop links whose node row is missing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"     select * from  basedata_nodeprecuss a  INNER join  basedata_nodesetting   b on a.PreNodeId=b.Id INNER join  basedata_nodesetting  c  on a.AfterNodeId=c.Id  where a.isdeleted=0;");
            var ds = DbHelperSQLServer.Query(strSql.ToString());
            List<NodePrecuss> list = new List<NodePrecuss>();
            // Tables[0] is indexed directly; no rows yields an empty list.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    NodePrecuss model = new NodePrecuss();
                    if (ds.Tables[0].Rows[n]["Id"].ToString() != "")
                    {
                        model.Id = int.Parse(ds.Tables[0].Rows[n]["Id"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["PreNodeId"].ToString() != "")
                    {
                        model.PreNodeId = int.Parse(ds.Tables[0].Rows[n]["PreNodeId"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["AfterNodeId"].ToString() != "")
                    {
                        model.AfterNodeId = int.Parse(ds.Tables[0].Rows[n]["AfterNodeId"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["NodeValue"].ToString() != "")
                    {
                        model.NodeValue = int.Parse(ds.Tables[0].Rows[n]["NodeValue"].ToString());
                    }

                    model.PreNodeSetting = new NodeSetting();
                    if (ds.Tables[0].Rows[n]["Id1"].ToString() != "")
                    {
                        model.PreNodeSetting.Id = int.Parse(ds.Tables[0].Rows[n]["Id1"].ToString());
                    }
                    model.PreNodeSetting.NodeNo = ds.Tables[0].Rows[n]["NodeNo"].ToString();
                    model.PreNodeSetting.NodeDesc = ds.Tables[0].Rows[n]["NodeDesc"].ToString();
                    if (ds.Tables[0].Rows[n]["PlcId"].ToString() != "")
                    {
                        // The previous node's PlcId column fills the PlcId1 property; for the next
                        // node the renamed column PlcId1 fills the same property.
                        model.PreNodeSetting.PlcId1 = int.Parse(ds.Tables[0].Rows[n]["PlcId"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["NodeType"].ToString() != "")
                    {
                        model.PreNodeSetting.NodeType = int.Parse(ds.Tables[0].Rows[n]["NodeType"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["LineAreaId"].ToString() != "")
                    {
                        model.PreNodeSetting.LineAreaId = int.Parse(ds.Tables[0].Rows[n]["LineAreaId"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["IsStaticNumber"].ToString() != "")
                    {
                        model.PreNodeSetting.IsStaticNumber = int.Parse(ds.Tables[0].Rows[n]["IsStaticNumber"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["IsClearCar"].ToString() != "")
                    {
                        model.PreNodeSetting.IsClearCar = int.Parse(ds.Tables[0].Rows[n]["IsClearCar"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["LocalThriftip"].ToString() != "")
                    {
                        model.PreNodeSetting.LocalThriftip = ds.Tables[0].Rows[n]["LocalThriftip"].ToString();
                    }
                    if (ds.Tables[0].Rows[n]["LocalThriftport"].ToString() != "")
                    {
                        model.PreNodeSetting.LocalThriftport = int.Parse(ds.Tables[0].Rows[n]["LocalThriftport"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["ServerThriftport"].ToString() != "")
                    {
                        model.PreNodeSetting.ServerThriftport = int.Parse(ds.Tables[0].Rows[n]["ServerThriftport"].ToString());
                    }


                    // The next node reads the same fields from the second copy of the node
                    // columns, whose names carry the 1 suffix or, for Id, the 2 suffix.
                    model.AfterNodeSetting = new NodeSetting();
                    if (ds.Tables[0].Rows[n]["Id2"].ToString() != "")
                    {
                        model.AfterNodeSetting.Id = int.Parse(ds.Tables[0].Rows[n]["Id2"].ToString());
                    }
                    model.AfterNodeSetting.NodeNo = ds.Tables[0].Rows[n]["NodeNo1"].ToString();
                    model.AfterNodeSetting.NodeDesc = ds.Tables[0].Rows[n]["NodeDesc1"].ToString();
                    if (ds.Tables[0].Rows[n]["PlcId1"].ToString() != "")
                    {
                        model.AfterNodeSetting.PlcId1 = int.Parse(ds.Tables[0].Rows[n]["PlcId1"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["NodeType1"].ToString() != "")
                    {
                        model.AfterNodeSetting.NodeType = int.Parse(ds.Tables[0].Rows[n]["NodeType1"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["LineAreaId1"].ToString() != "")
                    {
                        model.AfterNodeSetting.LineAreaId = int.Parse(ds.Tables[0].Rows[n]["LineAreaId1"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["IsStaticNumber1"].ToString() != "")
                    {
                        model.AfterNodeSetting.IsStaticNumber = int.Parse(ds.Tables[0].Rows[n]["IsStaticNumber1"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["IsClearCar1"].ToString() != "")
                    {
                        model.AfterNodeSetting.IsClearCar = int.Parse(ds.Tables[0].Rows[n]["IsClearCar1"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["LocalThriftip1"].ToString() != "")
                    {
                        model.AfterNodeSetting.LocalThriftip = ds.Tables[0].Rows[n]["LocalThriftip1"].ToString();
                    }
                    if (ds.Tables[0].Rows[n]["LocalThriftport1"].ToString() != "")
                    {
                        model.AfterNodeSetting.LocalThriftport = int.Parse(ds.Tables[0].Rows[n]["LocalThriftport1"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["ServerThriftport1"].ToString() != "")
                    {
                        model.AfterNodeSetting.ServerThriftport = int.Parse(ds.Tables[0].Rows[n]["ServerThriftport1"].ToString());
                    }

                    list.Add(model);
                }



            }
            return list;
        }
        /// <summary>
        /// Loads every undeleted car, ordered by OptDt, with its current node's settings from the
        /// left join. The three lists are matched here by id or car number: arealist may be null,
        /// but materialist and productlist must not be.
        /// </summary>
        public static List<CarRealInfo> getCarInfoList(string strWhere, List<LineCatchArea> arealist,
           List<CarMaterial> materialist, List<CarProduct> productlist)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"  select * from  basedata_carrealinfo  a 
left join basedata_nodesetting b  on a.CurrNodeId=b.Id 
    where a.isdeleted=0   order by a.OptDt  ");
            var ds = DbHelperSQLServer.Query(strSql.ToString());
            List<CarRealInfo> list = new List<CarRealInfo>();

            // Tables[0] is indexed directly; an empty table yields an empty list.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    CarRealInfo model = new CarRealInfo();
                    model.CarNo = ds.Tables[0].Rows[n]["CarNo"].ToString();
                    
                    // Each car gets new lists of the materials and products whose carNo equals its
                    // CarNo; an unmatched car gets empty lists, not null.
                    model.LoadingMaterial = materialist.Where(t => t.carNo == model.CarNo).ToList();
                    model.LoadingProduct = productlist.Where(t => t.carNo == model.CarNo).ToList();

                    model.MaterialNo = ds.Tables[0].Rows[n]["MaterialNo"].ToString();
                    model.MaterialBarNo = ds.Tables[0].Rows[n]["MaterialBarNo"].ToString();

                    if (ds.Tables[0].Rows[n]["CurrNodeId"].ToString() != "")
                    {
                        model.CurrNodeId = int.Parse(ds.Tables[0].Rows[n]["CurrNodeId"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["LocatorNodeId"].ToString() != "")
                    {
                        model.LocatorNodeId = int.Parse(ds.Tables[0].Rows[n]["LocatorNodeId"].ToString());
                        // ProLocatorArea is found by LocatorNodeId and LocatorArea below by
                        // LocatorId; both stay null when arealist is null or holds no area with
                        // that id.
                        model.ProLocatorArea = arealist != null ? arealist.FirstOrDefault(t => t.Id == model.LocatorNodeId) : null;
                    }
                    if (ds.Tables[0].Rows[n]["IsOver"].ToString() != "")
                    {
                        model.IsOver = int.Parse(ds.Tables[0].Rows[n]["IsOver"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["HadNumber"].ToString() != "")
                    {
                        model.HadNumber = int.Parse(ds.Tables[0].Rows[n]["HadNumber"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["LocatorId"].ToString() != "")
                    {
                        model.LocatorId = int.Parse(ds.Tables[0].Rows[n]["LocatorId"].ToString());
                        model.LocatorArea = arealist != null ? arealist.FirstOrDefault(t => t.Id == model.LocatorId) : null;

                    }

                    if (ds.Tables[0].Rows[n]["OptDt"].ToString() != "")
                    {
                        model.OptDt = DateTime.Parse(ds.Tables[0].Rows[n]["OptDt"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["createtime"].ToString() != "")
                    {
                        // OutLocatorDt comes from the createtime column, which AddCarRealRecord
                        // and ModifyRealCarinfoRecord set to now() on every write.
                        model.OutLocatorDt = DateTime.Parse(ds.Tables[0].Rows[n]["createtime"].ToString());
                    }
                    // Id is the car row's own key; the joined node's Id arrives renamed as Id1 and
                    // goes to CurrNodeSetting.Id.
                    if (ds.Tables[0].Rows[n]["Id"].ToString() != "")
                    {
                        model.Id = int.Parse(ds.Tables[0].Rows[n]["Id"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["Number"].ToString() != "")
                    {
                        model.Number = int.Parse(ds.Tables[0].Rows[n]["Number"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["OffMaterialId"].ToString() != "")
                    {
                        model.OffMaterialId = int.Parse(ds.Tables[0].Rows[n]["OffMaterialId"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["IsOutLocator"].ToString() != "")
                    {
                        model.IsOutLocator = int.Parse(ds.Tables[0].Rows[n]["IsOutLocator"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["IsProOutLocator"].ToString() != "")
                    {
                        model.IsProOutLocator = int.Parse(ds.Tables[0].Rows[n]["IsProOutLocator"].ToString());
                    }

                    // CurrNodeSetting is always created, even for a car with no current node; its
                    // numeric fields then keep defaults and NodeNo and NodeDesc become empty text
                    // because the joined columns are NULL.
                    model.CurrNodeSetting = new NodeSetting();
                    if (ds.Tables[0].Rows[n]["Id1"].ToString() != "")
                    {
                        model.CurrNodeSetting.Id = int.Parse(ds.Tables[0].Rows[n]["Id1"].ToString());
                    }
                    model.CurrNodeSetting.NodeNo = ds.Tables[0].Rows[n]["NodeNo"].ToString();
                    model.CurrNodeSetting.NodeDesc = ds.Tables[0].Rows[n]["NodeDesc"].ToString();
                    if (ds.Tables[0].Rows[n]["PlcId"].ToString() != "")
                    {
                        model.CurrNodeSetting.PlcId1 = int.Parse(ds.Tables[0].Rows[n]["PlcId"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["NodeType"].ToString() != "")
                    {
                        model.CurrNodeSetting.NodeType = int.Parse(ds.Tables[0].Rows[n]["NodeType"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["LineAreaId"].ToString() != "")
                    {
                        model.CurrNodeSetting.LineAreaId = int.Parse(ds.Tables[0].Rows[n]["LineAreaId"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["IsStaticNumber"].ToString() != "")
                    {
                        model.CurrNodeSetting.IsStaticNumber = int.Parse(ds.Tables[0].Rows[n]["IsStaticNumber"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["IsClearCar"].ToString() != "")
                    {
                        model.CurrNodeSetting.IsClearCar = int.Parse(ds.Tables[0].Rows[n]["IsClearCar"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["LocalThriftip"].ToString() != "")
                    {
                        model.CurrNodeSetting.LocalThriftip = ds.Tables[0].Rows[n]["LocalThriftip"].ToString();
                    }
                    if (ds.Tables[0].Rows[n]["LocalThriftport"].ToString() != "")
                    {
                        model.CurrNodeSetting.LocalThriftport = int.Parse(ds.Tables[0].Rows[n]["LocalThriftport"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["ServerThriftport"].ToString() != "")
                    {
                        model.CurrNodeSetting.ServerThriftport = int.Parse(ds.Tables[0].Rows[n]["ServerThriftport"].ToString());
                    }

                    list.Add(model);
                }



            }

            return list;

        }

        /// <summary>
        /// Lists undeleted cars with isoutlocator 1, oldest createtime first, with the AreaNo of
        /// their locator area (empty text when none). TimeStr is parsed from createtime and
        /// re-formatted as 'yyyy-MM-dd HH:mm:ss'; a NULL createtime becomes an empty string, which
        /// DateTime.Parse rejects with an exception.
        /// </summary>
        public static List<CarRealInfo> getOutCarInfo()
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"  select  carno,a.materialno,a.materialbarno,b.areano,a.createtime from  basedata_carrealinfo   a
left join  basedata_linecatcharea b on a.locatorid=b.id
    where a.isdeleted=0  and isoutlocator=1    order by a.createtime   ");
            var ds = DbHelperSQLServer.Query(strSql.ToString());
            List<CarRealInfo> list = new List<CarRealInfo>();
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    CarRealInfo model = new CarRealInfo();
                    model.CarNo = ds.Tables[0].Rows[n]["carno"].ToString();
                    model.MaterialNo = ds.Tables[0].Rows[n]["materialno"].ToString();
                    model.MaterialBarNo = ds.Tables[0].Rows[n]["materialbarno"].ToString();
                    model.LineAreaNo = ds.Tables[0].Rows[n]["areano"].ToString();
                    model.TimeStr = DateTime.Parse(ds.Tables[0].Rows[n]["createtime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                    list.Add(model);
                }



            }

            return list;

        }

        /// <summary>
        /// Returns every row for one car number, deleted or not, with its locator area and current
        /// node number from left joins, for use as a one-car status view.
        /// </summary>
        public static List<CarRealInfo> getCurrCarInfo(string carno)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"  select  carno,a.materialno,a.materialbarno,b.areano,a.optdt,c.nodeno from  basedata_carrealinfo   a
left join  basedata_linecatcharea b on a.locatorid=b.id
left join  basedata_nodesetting c on a.CurrNodeId=c.id
    where  carno=@carno     ");
            MySqlParameter parameter = new MySqlParameter("@carno", carno);

            var ds = DbHelperSQLServer.Query(strSql.ToString(), parameter);
            List<CarRealInfo> list = new List<CarRealInfo>();
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    CarRealInfo model = new CarRealInfo();
                    model.CarNo = ds.Tables[0].Rows[n]["carno"].ToString();
                    model.MaterialNo = ds.Tables[0].Rows[n]["materialno"].ToString();
                    model.MaterialBarNo = ds.Tables[0].Rows[n]["materialbarno"].ToString();
                    model.LineAreaNo = ds.Tables[0].Rows[n]["areano"].ToString();

                    // optdt is parsed and re-formatted, so a NULL optdt becomes an empty string
                    // and DateTime.Parse throws.
                    model.TimeStr = DateTime.Parse(ds.Tables[0].Rows[n]["optdt"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");


                    model.CurrNodeNo = ds.Tables[0].Rows[n]["nodeno"].ToString();
                    list.Add(model);
                }
            }

            return list;
        }
        /// <summary>
        /// UpDownType 0 adds one to upAmount; any other value adds one to downAount. The increment
        /// happens inside the UPDATE, and the return is the affected-row count, 0 for an unknown
        /// id.
        /// </summary>
        public static int UpdatePlanOrderAmount(int id, int UpDownType)
        {
            string strsql;

            if (UpDownType == 0)
            {
                strsql = @"UPDATE  basedata_orderplan set  upAmount=UpAmount+1  where  id=@id";

            }
            else
            {
                strsql = @"UPDATE  basedata_orderplan set   downAount=downAount+1 where  id=@id";

            }
            MySqlParameter[] parameters = { new MySqlParameter("@id", MySqlDbType.Int32,4),
                new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50)  };

            parameters[0].Value = id;
            parameters[1].Value = UpDownType;
            return DbHelperSQLServer.ExecuteNonQuery(strsql, parameters);
        }

        /// <summary>
        /// Gives the latest createtime among undeleted history rows. MAX over no rows returns one
        /// row holding NULL, which the DBNull test catches; then, or with no rows at all, the
        /// result is ten minutes before now on the client clock, for example 08:50 when called at
        /// 09:00.
        /// </summary>
        public static DateTime GetLastTime()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"select  max(createtime)  from basedata_offlinemateriallist_his   where  isdeleted=0 ;");
            var ds = DbHelperSQLServer.Query(strSql.ToString());
            if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0] != DBNull.Value)
            {
                return Convert.ToDateTime(ds.Tables[0].Rows[0][0]);
            }
            return DateTime.Now.AddMinutes(-10);


        }


        /// <summary>
        /// 增加一条数据——BaseData_ProductInfo
        /// </summary>
        public static int AddProductInfo(Productinfo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into basedata_productinfo(");
            strSql.Append("ProductBarno,MaterialNo,IsDeleted,CreateTime,CreateId,CreateBy,ModifyTime,ModifyId,ModifyBy");
            strSql.Append(") values (");
            strSql.Append("@ProductBarno,@MaterialNo,@IsDeleted,@CreateTime,@CreateId,@CreateBy,@ModifyTime,@ModifyId,@ModifyBy");
            strSql.Append(") ");
            strSql.Append(";select @@IDENTITY");
            MySqlParameter[] parameters = {
					new MySqlParameter("@ProductBarno", MySqlDbType.VarChar,50)
                    , new MySqlParameter("@MaterialNo",MySqlDbType.VarChar,50),
                   
                    new MySqlParameter("@IsDeleted", MySqlDbType.Int32,1),
                    new MySqlParameter("@CreateTime", MySqlDbType.DateTime),
                    new MySqlParameter("@CreateId", MySqlDbType.Int32,11),
                    new MySqlParameter("@CreateBy", MySqlDbType.LongText),
                    new MySqlParameter("@ModifyTime", MySqlDbType.DateTime),
                    new MySqlParameter("@ModifyId", MySqlDbType.Int32,11),
                    new MySqlParameter("@ModifyBy", MySqlDbType.LongText)                     };
            parameters[0].Value = model.ProductBarno;
            parameters[1].Value = model.MaterialNo;
            parameters[2].Value = model.IsDeleted;
            parameters[3].Value = model.CreateTime;
            parameters[4].Value = model.CreateId;
            parameters[5].Value = model.CreateBy;
            parameters[6].Value = model.ModifyTime;
            parameters[7].Value = model.ModifyId;
            parameters[8].Value = model.ModifyBy;
            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters);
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
        /// Loads every undeleted upline scan row in no set order. MaterialNo, CarNo and LineNo are
        /// copied as text with NULL becoming empty, while Id, IsOver and number are parsed only
        /// when their text is non-empty.
        /// </summary>
        public static List<UpLineScanCarList> getUpLineScanCarLists(string strwhere)
        {
            List<UpLineScanCarList> list = new List<UpLineScanCarList>();

            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"select *   from basedata_uplinescancarlist   where  isdeleted=0;");

            var ds = DbHelperSQLServer.Query(strSql.ToString());
            // Tables[0] is indexed directly; no rows gives an empty list.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    UpLineScanCarList model = new UpLineScanCarList();
                    if (ds.Tables[0].Rows[n]["Id"].ToString() != "")
                    {
                        model.Id = int.Parse(ds.Tables[0].Rows[n]["Id"].ToString());
                    }
                    model.MaterialNo = ds.Tables[0].Rows[n]["MaterialNo"].ToString();
                    model.CarNo = ds.Tables[0].Rows[n]["CarNo"].ToString();
                    model.LineNo = ds.Tables[0].Rows[n]["LineNo"].ToString();
                    if (ds.Tables[0].Rows[n]["IsOver"].ToString() != "")
                    {
                        model.IsOver = int.Parse(ds.Tables[0].Rows[n]["IsOver"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["number"].ToString() != "")
                    {
                        model.Number = int.Parse(ds.Tables[0].Rows[n]["number"].ToString());
                    }

                    list.Add(model);
                }
            }

            return list;
        }

        /// <summary>
        /// 删除上线物料表
        /// </summary>
        /// <returns></returns>
        public static bool DeleteUpLineMaterial(int Id)
        {

            // Hard-deletes one scan row by Id rather than setting isdeleted; returns true only
            // when a row was removed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from basedata_uplinescancarlist ");
            strSql.Append(" where Id=@Id ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@Id", MySqlDbType.Int32,11)			};
            parameters[0].Value = Id;

            int rows = CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 删除下线物料表
        /// </summary>
        /// <returns></returns>
        public static bool DeleteOffLineMaterial(int Id)
        {

            // Hard-deletes one offline-list row by Id, so getOffLineMaterialLists and the bb count
            // in GetLocatorMaterialGroup no longer include it; true only when a row was removed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from basedata_offlinemateriallist ");
            strSql.Append(" where Id=@Id ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@Id", MySqlDbType.Int32,11)			};
            parameters[0].Value = Id;

            int rows = CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 增加一条上线物料信息
        /// </summary>
        /// <param name="model"></param>
        public static int AddUpLineScancar(UpLineScanCarList model)
        {
            // Inserts one scan row with the caller's Id, the server's now() as CreateTime and
            // IsDeleted 0. These rows are what GetUpLIneMaterialView subtracts from the weekly
            // plan amount.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into basedata_uplinescancarlist(");
            strSql.Append("Id,MaterialNo,CarNo,MaterialBarCode,ProductMaterialNo,LineNo,Number,CreateTime,IsDeleted");
            strSql.Append(") values (");
            strSql.Append("@Id,@MaterialNo,@CarNo,@MaterialBarCode,@ProductMaterialNo,@LineNo,@Number,now(),0");
            strSql.Append(");select @@IDENTITY ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@Id", MySqlDbType.Int32,11)
                    , new MySqlParameter("@MaterialNo",MySqlDbType.VarChar,50),
                    new MySqlParameter("@CarNo",MySqlDbType.VarChar,50),
                    new MySqlParameter("@MaterialBarCode",MySqlDbType.VarChar,50),
                    new MySqlParameter("@ProductMaterialNo",MySqlDbType.VarChar,50),
                    new MySqlParameter("@LineNo",MySqlDbType.VarChar,50),
                     new MySqlParameter("@Number",MySqlDbType.Int32,11)

                                };
            parameters[0].Value = model.Id;
            parameters[1].Value = model.MaterialNo;
            parameters[2].Value = model.CarNo;
            parameters[3].Value = model.MaterialBarCode;
            parameters[4].Value = model.ProductMaterialNo;
            parameters[5].Value = model.LineNo;

            parameters[6].Value = model.Number;
            int newid = 0;
            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters);
            // A null or DBNull scalar leaves newid at 0; otherwise the connection's @@IDENTITY is
            // returned.
            if (obj != null && obj != DBNull.Value)
            {
                newid = Convert.ToInt32(obj);
            }
            return newid;
        }

        public static List<Orderplan> getOrderPlanList(string strWhere)
        {
            // Joins orders to material names and keeps undeleted orders whose material row is also
            // undeleted; because the b.is_delete test sits in WHERE, an order without a material
            // row is dropped despite the left join. strWhere must not be null, since Trim is
            // called on it, and is appended after ' and ', for example "a.plan_state=1".
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select a.*,b.material_name  FROM base_orderinfo  a left join  "); 
            strSql.Append("base_materialinfo b on a.material_no = b.material_no  where a.is_delete = 0 and b.is_delete = 0 ");

            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }

            var ds = DbHelperSQLServer.Query(strSql.ToString());
            List<Orderplan> list = new List<Orderplan>();

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    Orderplan OrderInfo = new Orderplan();
                    // id stays text; counts and dates are parsed only when their text is
                    // non-empty, so NULLs keep the model's defaults and malformed text throws.
                    if (ds.Tables[0].Rows[n]["id"].ToString() != "")
                    {
                        OrderInfo.id = ds.Tables[0].Rows[n]["id"].ToString();
                    }
                    OrderInfo.orderNo = ds.Tables[0].Rows[n]["order_no"].ToString();
                    OrderInfo.productCode = ds.Tables[0].Rows[n]["material_no"].ToString();
                    OrderInfo.productDesc = ds.Tables[0].Rows[n]["material_name"].ToString();
                    if (ds.Tables[0].Rows[n]["product_amount"].ToString() != "")
                    {
                        OrderInfo.amount = int.Parse(ds.Tables[0].Rows[n]["product_amount"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["product_sortno"].ToString() != "")
                    {
                        OrderInfo.PlanOrder = int.Parse(ds.Tables[0].Rows[n]["product_sortno"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["plan_state"].ToString() != "")
                    {
                        OrderInfo.planState = int.Parse(ds.Tables[0].Rows[n]["plan_state"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["plan_starttime"].ToString() != "")
                    {
                        OrderInfo.planStartTime = DateTime.Parse(ds.Tables[0].Rows[n]["plan_starttime"].ToString());
                    }

                    if (ds.Tables[0].Rows[n]["up_amount"].ToString() != "")
                    {
                        OrderInfo.upAmount = int.Parse (ds.Tables[0].Rows[n]["up_amount"].ToString());
                    }
                    if (ds.Tables[0].Rows[n]["down_amount"].ToString() != "")
                    {
                        OrderInfo.downAmount = int.Parse (ds.Tables[0].Rows[n]["down_amount"].ToString());
                    }

                   
                    list.Add(OrderInfo);
                }
            }

            return list;
        }


        /// <summary>
        /// Returns ProductCode and ProductDesc (as selectitem) from basedata_orderplan; strWhere
        /// follows the same ' and ' rule and must not be null. Null comes back when no plan
        /// matches.
        /// </summary>
        public static DataTable getOrderPlanDt(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select    ProductCode,ProductDesc as selectitem FROM basedata_orderplan     where isdeleted=0 ");

            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }

            var ds = DbHelperSQLServer.Query(strSql.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }


        /// <summary>
        /// count(1) always yields one row, so the scalar is the number of rows for this car; any
        /// non-zero count, duplicates included, reads as true.
        /// </summary>
        public static bool ExistsCarRealInfo(string CarNo)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from BaseData_CarRealInfo");
            strSql.Append(" where CarNo = @CarNo ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@CarNo", MySqlDbType.VarChar,50)			};
            parameters[0].Value = CarNo;

            return Convert.ToInt32(CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters)) != 0;
        }


        /// <summary>
        /// 增加一条数据——BaseData_CarRealInfo
        /// </summary>
        public static int AddCarRealRecord(CarRealInfo model)
        {
            // Inserts a new car row with IsOver fixed at 0, createtime from now(), and OptDt from
            // the client clock at call time rather than from model.OptDt. ExistsCarRealInfo tells
            // whether the car already has a row; ModifyRealCarinfoRecord updates by CarNo and so
            // touches every row with that number.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"
insert into BaseData_CarRealInfo(CarNo,MaterialNo,MaterialBarNo,CurrNodeId,LocatorNodeId,LocatorId,OptDt,OffMaterialId,Number,IsOver,HadNumber,createtime)
values (@CarNo,@MaterialNo,@MaterialBarNo,@CurrNodeId,@LocatorNodeId,@LocatorId,@OptDt,@OffMaterialId,@Number,0,@HadNumber,now())");
            strSql.Append(@"
; select @@identity;  ");
            MySqlParameter[] parameters = {

					new MySqlParameter("@CarNo", MySqlDbType.VarChar,50),
					new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),
					new MySqlParameter("@MaterialBarNo", MySqlDbType.VarChar,50),
					new MySqlParameter("@CurrNodeId",MySqlDbType.Int32),
					new MySqlParameter("@LocatorNodeId", MySqlDbType.Int32),
					new MySqlParameter("@LocatorId", MySqlDbType.Int32),
					new MySqlParameter("@OptDt", MySqlDbType.DateTime),
					new MySqlParameter("@OffMaterialId", MySqlDbType.Int32),
					new MySqlParameter("@Number", MySqlDbType.Int32), 
                          new MySqlParameter("@HadNumber", MySqlDbType.Int32)                                    };
            parameters[0].Value = model.CarNo;
            parameters[1].Value = model.MaterialNo;
            parameters[2].Value = model.MaterialBarNo;
            parameters[3].Value = model.CurrNodeId;
            parameters[4].Value = model.LocatorNodeId;
            parameters[5].Value = model.LocatorId;
            parameters[6].Value = DateTime.Now;
            parameters[7].Value = model.OffMaterialId;
            parameters[8].Value = model.Number;
            parameters[9].Value = model.HadNumber;

            int newid = 0;

            // A null or DBNull scalar gives 0; otherwise the connection's @@identity is returned.
            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters);
            if (obj != null && obj != DBNull.Value)
            {
                newid = Convert.ToInt32(obj);
            }
            return newid;
        }



        /// <summary>
        /// Overwrites every tracked field of all rows with this CarNo from the model and resets
        /// createtime to now(), which getCarInfoList later reads as OutLocatorDt. A car with no row
        /// is not inserted, and the affected count is discarded, so the caller cannot see whether
        /// anything changed.
        /// </summary>
        public static void ModifyRealCarinfoRecord(CarRealInfo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"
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
					new MySqlParameter("@CurrNodeId",MySqlDbType.Int32),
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
            CommonFunc.DbHelperSQLServer.ExecuteNonQuery(strSql.ToString(), parameters);

        }






        /// <summary>
        /// Appends a snapshot of the car to BaseData_CarHistoryInfo with IsOver 0 and OptDt from
        /// the client clock; HadNumber and the two locator flags are not recorded. Returns the
        /// identity, or 0 for a null or DBNull scalar.
        /// </summary>
        public static int AddCarHistoryRecord(CarRealInfo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"
insert into BaseData_CarHistoryInfo(CarNo,MaterialNo,MaterialBarNo,CurrNodeId,LocatorNodeId,LocatorId,OptDt,OffMaterialId,Number,IsOver)
values (@CarNo,@MaterialNo,@MaterialBarNo,@CurrNodeId,@LocatorNodeId,@LocatorId,@OptDt,@OffMaterialId,@Number,0)");
            strSql.Append(@"
; select @@identity;  ");
            MySqlParameter[] parameters = {

					new MySqlParameter("@CarNo", MySqlDbType.VarChar,50),
					new MySqlParameter("@MaterialNo", MySqlDbType.VarChar,50),
					new MySqlParameter("@MaterialBarNo", MySqlDbType.VarChar,50),
					new MySqlParameter("@CurrNodeId",MySqlDbType.Int32),
					new MySqlParameter("@LocatorNodeId", MySqlDbType.Int32),
					new MySqlParameter("@LocatorId", MySqlDbType.Int32),
					new MySqlParameter("@OptDt", MySqlDbType.DateTime),
					new MySqlParameter("@OffMaterialId", MySqlDbType.Int32),
					new MySqlParameter("@Number", MySqlDbType.Int32)                               };
            parameters[0].Value = model.CarNo;
            parameters[1].Value = model.MaterialNo;
            parameters[2].Value = model.MaterialBarNo;
            parameters[3].Value = model.CurrNodeId;
            parameters[4].Value = model.LocatorNodeId;
            parameters[5].Value = model.LocatorId;
            parameters[6].Value = DateTime.Now;
            parameters[7].Value = model.OffMaterialId;
            parameters[8].Value = model.Number;

            int newid = 0;

            object obj = CommonFunc.DbHelperSQLServer.ExecuteScalar(strSql.ToString(), parameters);
            if (obj != null && obj != DBNull.Value)
            {
                newid = Convert.ToInt32(obj);
            }
            return newid;
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static CarRealInfo GetCarModel(string CarNo)
        {
            // Fetches every row for the car number but maps only the first; no row gives null
            // rather than an empty model.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"
select *
from BaseData_CarRealInfo");
            strSql.Append(@"
where CarNo = @CarNo ");
            MySqlParameter[] parameters = {
					new MySqlParameter("@CarNo", MySqlDbType.VarChar,50)			};
            parameters[0].Value = CarNo;

            CarRealInfo model = new CarRealInfo();

            DataSet ds = CommonFunc.DbHelperSQLServer.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];

                if (dr["Id"] != DBNull.Value)
                {
                    model.Id = Convert.ToInt32(dr["Id"]);
                }

                if (dr["CarNo"] != DBNull.Value)
                {
                    model.CarNo = Convert.ToString(dr["CarNo"]);
                }

                if (dr["IsOver"] != DBNull.Value)
                {
                    model.IsOver = Convert.ToInt32(dr["IsOver"]);
                }

                if (dr["MaterialNo"] != DBNull.Value)
                {
                    model.MaterialNo = Convert.ToString(dr["MaterialNo"]);
                }
                if (dr["MaterialBarNo"] != DBNull.Value)
                {
                    model.MaterialBarNo = Convert.ToString(dr["MaterialBarNo"]);
                }
                if (dr["CurrNodeId"] != DBNull.Value)
                {
                    model.CurrNodeId = Convert.ToInt32(dr["CurrNodeId"]);
                }

                if (dr["LocatorNodeId"] != DBNull.Value)
                {
                    model.LocatorNodeId = Convert.ToInt32(dr["LocatorNodeId"]);
                }

                if (dr["LocatorId"] != DBNull.Value)
                {
                    model.LocatorId = Convert.ToInt32(dr["LocatorId"]);
                }

                // Number, HadNumber, OffMaterialId and the locator flags are not read, so the
                // returned model holds defaults for them.
                if (dr["OptDt"] != DBNull.Value)
                {
                    model.OptDt = Convert.ToDateTime(dr["OptDt"]);
                }


                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// where is appended after 'isdeleted=0 ', so it must be empty or begin with 'and'. The
        /// resulting list is what getCarInfoList and GetNodeSettingList match by Id.
        /// </summary>
        public static List<CentralControl.BaseData.LineCatchArea> GetLineCatchAreaList(string where)
        {
            List<CentralControl.BaseData.LineCatchArea> list = new List<LineCatchArea>();


            string strSql = @"select * from  basedata_linecatcharea where isdeleted=0 " + where;

            var ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    LineCatchArea model = new LineCatchArea();

                    if (dr["Id"] != DBNull.Value)
                        model.Id = Convert.ToInt32(dr["Id"]);

                    if (dr["AreaNo"] != DBNull.Value)
                        model.AreaNo = Convert.ToString(dr["AreaNo"]);

                    // MaterialNo and MaterialNm use ToString without a DBNull test, so NULL
                    // becomes empty text; DataRow lookup falls back to a case-insensitive match,
                    // so 'Materialno' finds the MaterialNo column. SetLineAreaMaterial,
                    // SetLocatorMaterial and CleartLineAreaMaterial write these columns.
                    model.MaterialNo = dr["Materialno"].ToString();
                    model.MaterialNm = dr["MaterialNm"].ToString();

                    if (dr["AreaNm"] != DBNull.Value)
                        model.AreaNm = Convert.ToString(dr["AreaNm"]);

                    if (dr["LineNo"] != DBNull.Value)
                        model.LineNo = dr["LineNo"].ToString();

                    // AreaType, MaxNumber and AreaStorageType are parsed only when their text is
                    // non-empty; other text that is not a number makes int.Parse throw.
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


                    list.Add(model);

                }
            }


            return list;

        }



        /// <summary>
        /// 获取工序线边仓存放物料关系
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static DataTable GetLineCatchAreaDt(string where)
        {


            // Returns area numbers as selectitem; unlike most readers here, an empty table is
            // returned as is, and null only when the DataSet or its table is missing.
            string strSql = @"select  areano as  selectitem from  basedata_linecatcharea where isdeleted=0 " + where;

            var ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }

        /// <summary>
        /// Builds a dictionary keyed by PlcNo from all undeleted PLC settings. Dictionary.Add
        /// throws on a duplicate PlcNo and on a NULL PlcNo, which leaves the key null, so every
        /// undeleted row needs a distinct, non-null PlcNo.
        /// </summary>
        public static Dictionary<String, BaseData.PlcSetting> GetPlcSettingList(string where)
        {
            Dictionary<String, CentralControl.BaseData.PlcSetting> dic = new Dictionary<string, PlcSetting>();

            string strSql = @"select * from  BaseData_PlcSetting  where isdeleted=0";

            var ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    PlcSetting model = new PlcSetting();

                    if (dr["Id"] != DBNull.Value)
                        model.Id = Convert.ToInt32(dr["Id"]);

                    if (dr["PlcNo"] != DBNull.Value)
                        model.PlcNo = Convert.ToString(dr["PlcNo"]);

                    if (dr["PlcAddress"] != DBNull.Value)
                        model.PlcAddress = Convert.ToString(dr["PlcAddress"]);


                    if (dr["PlcValueLength"] != DBNull.Value)
                        model.PlcValueLength = Convert.ToString(dr["PlcValueLength"]);

                    if (dr["PlcDataType"] != DBNull.Value)
                        model.PlcDataType = Convert.ToInt32(dr["PlcDataType"]);

                    dic.Add(model.PlcNo, model);

                }
            }


            return dic;

        }

        /// <summary>
        /// Reads every row of BaseData_LinePreInfo without a deleted filter or ordering; each
        /// column is copied only when it is not DBNull.
        /// </summary>
        public static List<LinePreInfo> GetLinePreInfoList(string where)
        {
            List<LinePreInfo> list = new List<LinePreInfo>();


            string strSql = @"select * from  BaseData_LinePreInfo ";

            var ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    LinePreInfo model = new LinePreInfo();

                    if (dr["Id"] != DBNull.Value)
                        model.Id = Convert.ToInt32(dr["Id"]);

                    if (dr["LinePreNo"] != DBNull.Value)
                        model.LinePreNo = Convert.ToString(dr["LinePreNo"]);

                    if (dr["LineStartNo"] != DBNull.Value)
                        model.LineStartNo = Convert.ToString(dr["LineStartNo"]);


                    if (dr["LineEndNo"] != DBNull.Value)
                        model.LineEndNo = Convert.ToString(dr["LineEndNo"]);

                    if (dr["AllNeedTime"] != DBNull.Value)
                        model.AllNeedTime = Convert.ToInt32(dr["AllNeedTime"]);

                    if (dr["RunType"] != DBNull.Value)
                        model.RunType = Convert.ToInt32(dr["RunType"]);
                    list.Add(model);

                }
            }


            return list;
        }



        /// <summary>
        /// Joins each undeleted node to up to five PLC settings and its line area in one row.
        /// Duplicate names are renamed in join order: the node keeps Id, b's Id becomes Id1, g's
        /// (the line area's) Id2, then c, d, e and f get Id3 to Id6, while PLC columns of c to f
        /// get suffixes 1 to 4. That is why model2 reads Id3 but PlcNo1; moving the g join shifts
        /// the Id names.
        /// </summary>
        public static List<NodeSetting> GetNodeSettingList(string where, List<LineCatchArea> Arealist)
        {
            List<NodeSetting> list = new List<NodeSetting>();


            string strSql = @"select * from  basedata_nodesetting a   
left join basedata_plcsetting b  on  a.PlcId=b.Id  
left join basedata_linecatcharea g  on g.Id=a.LineAreaId
left join basedata_plcsetting c  on  a.PlcId2=c.Id  
left join basedata_plcsetting d  on  a.PlcId3=d.Id  
left join basedata_plcsetting e  on  a.PlcId4=e.Id  
left join basedata_plcsetting f  on  a.PlcId5=f.Id  
 where a.isdeleted=0;

 ";

            var ds = CommonFunc.DbHelperSQLServer.Query(strSql);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    NodeSetting model = new NodeSetting();

                    if (dr["Id"] != DBNull.Value)
                        model.Id = Convert.ToInt32(dr["Id"]);

                    if (dr["NodeNo"] != DBNull.Value)
                        model.NodeNo = Convert.ToString(dr["NodeNo"]);

                    if (dr["NodeDesc"] != DBNull.Value)
                        model.NodeDesc = Convert.ToString(dr["NodeDesc"]);


                    // The node's PlcId column fills PlcId1; PlcId2 to PlcId5 are used only through
                    // the joins to c, d, e and f.
                    if (dr["PlcId"] != DBNull.Value)
                        model.PlcId1 = Convert.ToInt32(dr["PlcId"]);

                    if (dr["NodeType"] != DBNull.Value)
                        model.NodeType = Convert.ToInt32(dr["NodeType"]);
                    if (dr["LineAreaId"] != DBNull.Value)
                    {
                        model.LineAreaId = Convert.ToInt32(dr["LineAreaId"]);
                        // Arealist must not be null when any node has a LineAreaId; an id missing
                        // from the list leaves LineCatchArea unset.
                        var tar = Arealist.FirstOrDefault(t => t.Id == model.LineAreaId);
                        if (tar != null)
                        {
                            model.LineCatchArea = tar;
                        }
                    }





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
                        model.IsStaticNumber = Convert.ToInt32(dr["IsStaticNumber"]);

                    if (dr["IsClearCar"] != DBNull.Value)
                        model.IsClearCar = Convert.ToInt32(dr["IsClearCar"]);


                    // All five PlcSetting objects are always created; a node without that PLC gets
                    // one whose fields keep defaults because the joined columns are NULL.
                    PlcSetting model1 = new PlcSetting();

                    if (dr["Id1"] != DBNull.Value)
                        model1.Id = Convert.ToInt32(dr["Id1"]);

                    if (dr["PlcNo"] != DBNull.Value)
                        model1.PlcNo = Convert.ToString(dr["PlcNo"]);

                    if (dr["PlcAddress"] != DBNull.Value)
                        model1.PlcAddress = Convert.ToString(dr["PlcAddress"]);


                    if (dr["PlcValueLength"] != DBNull.Value)
                        model1.PlcValueLength = Convert.ToString(dr["PlcValueLength"]);

                    if (dr["PlcDataType"] != DBNull.Value)
                        model1.PlcDataType = Convert.ToInt32(dr["PlcDataType"]);


                    model.PlcSetting1 = model1;


                    PlcSetting model2 = new PlcSetting();

                    if (dr["Id3"] != DBNull.Value)
                        model2.Id = Convert.ToInt32(dr["Id3"]);

                    if (dr["PlcNo1"] != DBNull.Value)
                        model2.PlcNo = Convert.ToString(dr["PlcNo1"]);

                    if (dr["PlcAddress1"] != DBNull.Value)
                        model2.PlcAddress = Convert.ToString(dr["PlcAddress1"]);


                    if (dr["PlcValueLength1"] != DBNull.Value)
                        model2.PlcValueLength = Convert.ToString(dr["PlcValueLength1"]);

                    if (dr["PlcDataType1"] != DBNull.Value)
                        model2.PlcDataType = Convert.ToInt32(dr["PlcDataType1"]);

                    model.PlcSetting2 = model2;



                    PlcSetting model3 = new PlcSetting();

                    if (dr["Id4"] != DBNull.Value)
                        model3.Id = Convert.ToInt32(dr["Id4"]);

                    if (dr["PlcNo2"] != DBNull.Value)
                        model3.PlcNo = Convert.ToString(dr["PlcNo2"]);

                    if (dr["PlcAddress2"] != DBNull.Value)
                        model3.PlcAddress = Convert.ToString(dr["PlcAddress2"]);


                    if (dr["PlcValueLength2"] != DBNull.Value)
                        model3.PlcValueLength = Convert.ToString(dr["PlcValueLength2"]);

                    if (dr["PlcDataType2"] != DBNull.Value)
                        model3.PlcDataType = Convert.ToInt32(dr["PlcDataType2"]);
                    model.PlcSetting3 = model3;



                    PlcSetting model4 = new PlcSetting();

                    if (dr["Id5"] != DBNull.Value)
                        model4.Id = Convert.ToInt32(dr["Id5"]);

                    if (dr["PlcNo3"] != DBNull.Value)
                        model4.PlcNo = Convert.ToString(dr["PlcNo3"]);

                    if (dr["PlcAddress3"] != DBNull.Value)
                        model4.PlcAddress = Convert.ToString(dr["PlcAddress3"]);


                    if (dr["PlcValueLength3"] != DBNull.Value)
                        model4.PlcValueLength = Convert.ToString(dr["PlcValueLength3"]);

                    if (dr["PlcDataType3"] != DBNull.Value)
                        model4.PlcDataType = Convert.ToInt32(dr["PlcDataType3"]);

                    model.PlcSetting4 = model4;


                    PlcSetting model5 = new PlcSetting();

                    if (dr["Id6"] != DBNull.Value)
                        model5.Id = Convert.ToInt32(dr["Id6"]);

                    if (dr["PlcNo4"] != DBNull.Value)
                        model5.PlcNo = Convert.ToString(dr["PlcNo4"]);

                    if (dr["PlcAddress4"] != DBNull.Value)
                        model5.PlcAddress = Convert.ToString(dr["PlcAddress4"]);


                    if (dr["PlcValueLength4"] != DBNull.Value)
                        model5.PlcValueLength = Convert.ToString(dr["PlcValueLength4"]);

                    if (dr["PlcDataType4"] != DBNull.Value)
                        model5.PlcDataType = Convert.ToInt32(dr["PlcDataType4"]);
                    model.PlcSetting5 = model5;
                    list.Add(model);

                }
            }


            return list;

        }



        /// <summary>
        /// 获取物料表——base_materialinfo
        /// </summary>
        public static List<BaseData.MaterialInfo> GetMaterialInfoList(string strWhere)
        {

            // Reads materials from base_materialinfo with DATE_FORMAT text for the times. When
            // strWhere is not blank the WHERE clause becomes 'is_delete=0 ' followed by strWhere,
            // so strWhere must then start with 'and'.
            var sqlstr = new StringBuilder();
            sqlstr.Append("select" +
                "  Id, material_no, material_name, is_delete, DATE_FORMAT(create_time,'%Y-%m-%d %H:%i:%s') create_time, create_id, " +
                "create_by, DATE_FORMAT(modify_time, '%Y-%m-%d %H:%i:%s') modify_time, modify_id, modify_by");
            sqlstr.Append("  from base_materialinfo");
            if (!string.IsNullOrWhiteSpace(strWhere))
                sqlstr.Append(" where  is_delete=0 " + strWhere);

            List<BaseData.MaterialInfo> list = new List<BaseData.MaterialInfo>();

            // Tables[0] is indexed directly; no rows gives an empty list.
            var ds = DbHelperSQLServer.Query(sqlstr.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    var model = new BaseData.MaterialInfo();
                    if (dr["Id"] != DBNull.Value)
                    {
                        // Id is parsed as a Guid, so a stored value that is not GUID text throws.
                        model.Id = Guid.Parse(dr["Id"].ToString());
                    }

                    if (dr["material_no"] != DBNull.Value)
                    {
                        // Material numbers are trimmed and upper-cased, so lookups against this
                        // list, such as those in GetMaterialBomList, must compare against that
                        // normalised form.
                        model.MaterialNo = Convert.ToString(dr["material_no"]).Trim().ToUpper();
                    }

                    if (dr["material_name"] != DBNull.Value)
                    {
                        model.MaterialNm = Convert.ToString(dr["material_name"]);
                    }
                    list.Add(model);

                }
            }

            return list;

        }


    }
}
