-- 车间MES数据库 (plant MES), T-SQL DDL: the tables and columns that the library's SQL reads
-- and writes through Utils.netClientDBHelper, and sys_user of the cloud server's user database
-- (Utils.clientDBHelper). Runs on SQL Server and on the stand-in in stubs/SqlServerStandIn.

CREATE TABLE sys_factory (
  factory_code varchar(32) NOT NULL PRIMARY KEY,
  factory_name nvarchar(100),
  f_type varchar(8)
);

CREATE TABLE sys_user (
  user_name varchar(64) NOT NULL PRIMARY KEY,
  nick_name nvarchar(64),
  sex varchar(8),
  del_flag char(1) DEFAULT '0'
);

CREATE TABLE base_shifts_t (
  shift_id varchar(64) NOT NULL PRIMARY KEY,
  shift_code varchar(32),
  shift_desc nvarchar(64),
  Shift_Start_Time varchar(16),
  Shift_End_Time varchar(16),
  del_flag char(1) DEFAULT '0'
);

CREATE TABLE base_team_t (
  team_id varchar(64) NOT NULL PRIMARY KEY,
  team_code varchar(32),
  team_desc nvarchar(64),
  del_flag char(1) DEFAULT '0'
);

-- Read by column index 0..22 (GeteqmentInfo): keep this order.
CREATE TABLE base_equipment (
  equipment_id int NOT NULL PRIMARY KEY,
  equipment_code varchar(64),
  equipment_name nvarchar(100),
  equipment_brand nvarchar(64),
  equipment_spec nvarchar(64),
  equipment_type_id bigint,
  equipment_type_code varchar(64),
  equipment_type_name nvarchar(64),
  workshop_id bigint,
  workshop_code varchar(64),
  workshop_name nvarchar(64),
  status varchar(8),
  remark nvarchar(200),
  attr1 nvarchar(64),
  attr2 nvarchar(64),
  attr3 nvarchar(64),
  attr4 nvarchar(64),
  create_time datetime,
  create_by varchar(64),
  update_time datetime,
  update_by varchar(64),
  workshop_section nvarchar(64),
  equipment_location nvarchar(64),
  plc_ip varchar(32)
);

-- Read by column index 5 (isvalue, DringRoomService): keep this order.
CREATE TABLE base_equipment_attached (
  id varchar(64) NOT NULL PRIMARY KEY,
  device_type varchar(32),
  device_code varchar(64),
  property varchar(64),
  explain nvarchar(100),
  isvalue varchar(64),
  last_update_time datetime
);

CREATE TABLE pro_order_workorder (
  workorder_id varchar(64) NOT NULL PRIMARY KEY,
  workorder_code varchar(64),
  workorder_name nvarchar(100),
  workorder_code_sap varchar(64),
  order_code varchar(64),
  parent_order varchar(64) DEFAULT '0',
  belong_work_order varchar(64),
  factory_code varchar(32),
  product_code varchar(64),
  product_name nvarchar(100),
  product_spc nvarchar(100),
  unit nvarchar(16),
  quantity_split decimal(18,2),
  car_num int,
  product_date datetime,
  prod_line_code varchar(64),
  shift_id varchar(64),
  route_code varchar(64),
  sort_no int,
  status varchar(8),
  end_flag char(1) DEFAULT '0',
  del_flag char(1) DEFAULT '0',
  attr1 nvarchar(64),
  update_by varchar(64),
  update_time datetime
);

CREATE TABLE pro_order_workorder_batch (
  workorder_id varchar(64) NOT NULL,
  batch_code varchar(64) NOT NULL,
  batch_quantity decimal(18,2),
  qc_status char(1) DEFAULT '0',
  status char(1) DEFAULT '0',
  del_flag char(1) DEFAULT '0',
  update_by varchar(64),
  update_time datetime,
  PRIMARY KEY (workorder_id, batch_code)
);

CREATE TABLE pro_wet_material_plan_detail (
  id varchar(64) NOT NULL PRIMARY KEY,
  factory_code varchar(32),
  workorder_id varchar(64),
  material_code varchar(64),
  material_name nvarchar(100),
  bucket_id varchar(64),
  bucket_code varchar(64),
  plan_time datetime,
  shift_id varchar(64),
  sync_flag char(1) DEFAULT 'N',
  del_flag char(1) DEFAULT '0',
  update_by varchar(64),
  update_time datetime
);

CREATE TABLE pro_route (
  route_id varchar(64) NOT NULL PRIMARY KEY,
  route_code varchar(64),
  route_name nvarchar(100)
);

CREATE TABLE pro_route_process (
  route_id varchar(64) NOT NULL,
  process_code varchar(64) NOT NULL,
  process_name nvarchar(100),
  order_num int,
  next_process_code varchar(64),
  next_process_name nvarchar(100),
  color_code varchar(16),
  PRIMARY KEY (route_id, process_code)
);

CREATE TABLE base_file (
  source_id varchar(64) NOT NULL,
  file_name nvarchar(200) NOT NULL,
  file_address nvarchar(500),
  PRIMARY KEY (source_id, file_name)
);

CREATE TABLE pro_rfid_process_detail (
  rfid varchar(64) NOT NULL,
  workorder_code varchar(64) NOT NULL,
  machine_code varchar(64),
  order_num int,
  work_batch_code varchar(64),
  bind_status char(1) DEFAULT '0',
  create_time datetime,
  update_by varchar(64),
  update_time datetime,
  PRIMARY KEY (rfid, workorder_code)
);

CREATE TABLE mes_prepare (
  prepare_id varchar(64) NOT NULL PRIMARY KEY,
  workorder_code varchar(64),
  wet_detail_plan_id varchar(64),
  product_code varchar(64),
  product_name nvarchar(100),
  product_spc nvarchar(100),
  status varchar(8)
);

CREATE TABLE mes_prepare_detail (
  prepare_id varchar(64) NOT NULL,
  material_code varchar(64) NOT NULL,
  material_name nvarchar(100),
  material_spc nvarchar(100),
  prod_type varchar(16),
  unit nvarchar(16),
  quantity decimal(18,2),
  fund_quanlity decimal(18,2),
  locator varchar(64),
  need_date datetime,
  recoil char(1),
  parent_work_order varchar(64),
  del_flag char(1) DEFAULT '0',
  create_by varchar(64),
  create_time datetime,
  update_by varchar(64),
  update_time datetime,
  PRIMARY KEY (prepare_id, material_code)
);

CREATE TABLE mes_material_transfer_result (
  id varchar(64) NOT NULL PRIMARY KEY,
  [begin] datetime,
  beout datetime,
  equipmentCode varchar(64),
  OrderCode varchar(64),
  sku varchar(64),
  planID varchar(64),
  rfid varchar(64),
  now_process_id varchar(64),
  status varchar(8),
  rfid_status varchar(8),
  taskcode varchar(8),
  state varchar(8),
  work_date datetime,
  shift_id varchar(64),
  create_time datetime,
  update_time datetime
);

CREATE TABLE mes_rfidandsfc_bind (
  rfid varchar(64) NOT NULL PRIMARY KEY,
  create_time datetime
);

CREATE TABLE mes_report_work (
  id varchar(64) NOT NULL PRIMARY KEY,
  report_type varchar(16),
  report_code varchar(64),
  workorder_code varchar(64),
  product_code varchar(64),
  product_name nvarchar(100),
  spec nvarchar(100),
  unit nvarchar(16),
  quantity decimal(18,2),
  quantity_feedback decimal(18,2),
  quantity_qualified decimal(18,2),
  quantity_unqualified decimal(18,2),
  user_name varchar(64),
  nick_name nvarchar(64),
  feedback_channel varchar(16),
  feedback_time datetime,
  record_user nvarchar(64),
  status varchar(16),
  remark nvarchar(200),
  work_time varchar(32),
  machine_code varchar(64),
  machine_name nvarchar(100),
  team_code nvarchar(64),
  shift_code varchar(64),
  attr1 nvarchar(64),
  attr2 nvarchar(64),
  attr3 nvarchar(64),
  attr4 nvarchar(64),
  create_by varchar(64),
  create_time datetime,
  update_time datetime,
  update_by varchar(64),
  upload_time datetime,
  upload_status varchar(8),
  upload_msg nvarchar(200),
  prod_type varchar(16),
  use_man varchar(16),
  work_center varchar(64),
  del_flag char(1) DEFAULT '0',
  batch varchar(64),
  end_report char(1),
  parent_order varchar(64),
  IP varchar(32),
  version varchar(32)
);

CREATE TABLE mes_report_work_consume (
  record_id varchar(64) NOT NULL PRIMARY KEY,
  workorder_code varchar(64),
  material_code varchar(64),
  material_name nvarchar(100),
  material_spc nvarchar(100),
  quantity varchar(32),
  unit nvarchar(16),
  remark nvarchar(200),
  attr1 nvarchar(64),
  attr2 nvarchar(64),
  attr3 nvarchar(64),
  attr4 nvarchar(64),
  create_by varchar(64),
  create_time datetime,
  update_by varchar(64),
  update_time datetime,
  factory_code varchar(32),
  report_code varchar(64),
  del_flag char(1) DEFAULT '0',
  parent_order varchar(64),
  recoil char(1),
  IP varchar(32),
  version varchar(32)
);

CREATE TABLE mes_operation_log (
  id varchar(64) NOT NULL PRIMARY KEY,
  user_id varchar(64),
  user_name varchar(64),
  operation_type varchar(32),
  operation_time datetime,
  operation_desc nvarchar(100),
  old_value varchar(64),
  new_value varchar(64),
  device_code varchar(64),
  remark nvarchar(200),
  order_code varchar(64),
  material_code varchar(64),
  material_desc nvarchar(100),
  version varchar(32),
  ip varchar(32)
);

CREATE TABLE mes_attendance_records (
  id varchar(64) NOT NULL PRIMARY KEY,
  user_id varchar(64),
  user_name nvarchar(64),
  attendance_status nvarchar(16),
  sex varchar(8),
  age int,
  id_number varchar(32),
  start_time datetime,
  start_addr varchar(64),
  end_time datetime,
  end_addr varchar(64),
  attendance_time varchar(64),
  attendance_date varchar(10),
  work_hours decimal(12,2),
  create_time datetime
);

CREATE TABLE mes_changeshift_info (
  id varchar(64) NOT NULL PRIMARY KEY,
  shift_code varchar(32),
  change_time datetime,
  create_time datetime,
  create_by varchar(64),
  last_update datetime,
  update_by varchar(64),
  work_date varchar(10),
  device_code varchar(64)
);

CREATE TABLE mes_dryinghouse_info (
  rfid_no varchar(64) NOT NULL,
  device_code varchar(64) NOT NULL,
  type varchar(8),
  factory_no varchar(32),
  workorder_code varchar(64),
  material_code varchar(64),
  del_flag char(1) DEFAULT '0',
  create_time datetime,
  update_time datetime
);

CREATE TABLE mes_interface_log (
  messsge nvarchar(2000),
  remark nvarchar(100),
  creter_time datetime
);

CREATE TABLE mes_plc_log (
  device_code varchar(64),
  address varchar(32),
  create_time datetime
);

CREATE TABLE mes_interface_url (
  url_type varchar(32),
  url varchar(500),
  del_flag char(1) DEFAULT '0'
);
