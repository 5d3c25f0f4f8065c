-- 中控数据库 (central control), MySQL dialect: the tables and columns that
-- DBService and FinishProdDBService read and write through DbHelperSQLServer.
-- The server runs with lower_case_table_names=1 (the code spells some tables in mixed case).

CREATE TABLE data_carproduct (
  id INT AUTO_INCREMENT PRIMARY KEY,
  carNo VARCHAR(50),
  productNo VARCHAR(50),
  productNm VARCHAR(100),
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  CreateTime DATETIME,
  CreateId INT,
  CreateBy VARCHAR(50),
  ModifyTime DATETIME,
  ModifyId INT,
  ModifyBy VARCHAR(50)
);

CREATE TABLE data_carmaterial (
  id INT AUTO_INCREMENT PRIMARY KEY,
  carNo VARCHAR(50),
  materialNo VARCHAR(50),
  materialNm VARCHAR(100),
  materialBarno VARCHAR(50),
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  CreateTime DATETIME,
  CreateId INT,
  CreateBy VARCHAR(50),
  ModifyTime DATETIME,
  ModifyId INT,
  ModifyBy VARCHAR(50)
);

CREATE TABLE basedata_systemconfig (
  settingno VARCHAR(50) PRIMARY KEY,
  settingval VARCHAR(200)
);

CREATE TABLE base_materialinfo (
  Id CHAR(36) PRIMARY KEY,
  material_no VARCHAR(50),
  material_name VARCHAR(100),
  is_delete INT NOT NULL DEFAULT 0,
  create_time DATETIME,
  create_id INT,
  create_by VARCHAR(50),
  modify_time DATETIME,
  modify_id INT,
  modify_by VARCHAR(50)
);

CREATE TABLE base_materialinfobom (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  materiel_finish_no VARCHAR(50),
  materiel_box_no VARCHAR(50),
  Version VARCHAR(50),
  is_delete INT NOT NULL DEFAULT 0,
  create_time DATETIME,
  create_id INT,
  create_by VARCHAR(50),
  modify_time DATETIME,
  modify_id INT,
  modify_by VARCHAR(50)
);

CREATE TABLE base_orderinfo (
  id INT AUTO_INCREMENT PRIMARY KEY,
  order_no VARCHAR(50),
  material_no VARCHAR(50),
  product_amount INT,
  product_sortno INT,
  plan_state INT,
  plan_starttime DATETIME,
  up_amount INT,
  down_amount INT,
  is_delete INT NOT NULL DEFAULT 0
);

CREATE TABLE basedata_orderplan (
  id INT AUTO_INCREMENT PRIMARY KEY,
  ProductCode VARCHAR(50),
  ProductDesc VARCHAR(100),
  amount INT,
  planweek INT,
  UpAmount INT NOT NULL DEFAULT 0,
  downAount INT NOT NULL DEFAULT 0,
  isdeleted INT NOT NULL DEFAULT 0
);

CREATE TABLE basedata_plcsetting (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  PlcNo VARCHAR(50),
  PlcAddress VARCHAR(50),
  PlcValueLength VARCHAR(50),
  PlcDataType INT,
  isdeleted INT NOT NULL DEFAULT 0
);

CREATE TABLE basedata_linecatcharea (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AreaNo VARCHAR(50),
  AreaNm VARCHAR(100),
  LineNo VARCHAR(50),
  MaterialNo VARCHAR(50),
  MaterialNm VARCHAR(100),
  AreaType INT,
  MaxNumber INT,
  AreaStorageType INT,
  isdeleted INT NOT NULL DEFAULT 0
);

CREATE TABLE basedata_nodesetting (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  NodeNo VARCHAR(50),
  NodeDesc VARCHAR(100),
  PlcId INT,
  PlcId2 INT,
  PlcId3 INT,
  PlcId4 INT,
  PlcId5 INT,
  NodeType INT,
  LineAreaId INT,
  IsStaticNumber INT,
  IsClearCar INT,
  LocalThriftip VARCHAR(50),
  LocalThriftport INT,
  ServerThriftport INT,
  isdeleted INT NOT NULL DEFAULT 0
);

CREATE TABLE basedata_nodeprecuss (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  PreNodeId INT,
  AfterNodeId INT,
  NodeValue INT,
  isdeleted INT NOT NULL DEFAULT 0
);

CREATE TABLE basedata_linepreinfo (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  LinePreNo VARCHAR(50),
  LineStartNo VARCHAR(50),
  LineEndNo VARCHAR(50),
  AllNeedTime INT,
  RunType INT
);

CREATE TABLE basedata_carrealinfo (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  CarNo VARCHAR(50),
  MaterialNo VARCHAR(50) DEFAULT '',
  MaterialBarNo VARCHAR(50) DEFAULT '',
  CurrNodeId INT,
  LocatorNodeId INT,
  LocatorId INT,
  OptDt DATETIME,
  OffMaterialId INT,
  Number INT,
  HadNumber INT,
  IsOver INT NOT NULL DEFAULT 0,
  IsOutLocator INT NOT NULL DEFAULT 0,
  IsProOutLocator INT NOT NULL DEFAULT 0,
  isdeleted INT NOT NULL DEFAULT 0,
  createtime DATETIME
);

CREATE TABLE basedata_carhistoryinfo (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  CarNo VARCHAR(50),
  MaterialNo VARCHAR(50),
  MaterialBarNo VARCHAR(50),
  CurrNodeId INT,
  LocatorNodeId INT,
  LocatorId INT,
  OptDt DATETIME,
  OffMaterialId INT,
  Number INT,
  IsOver INT NOT NULL DEFAULT 0
);

CREATE TABLE basedata_offlinemateriallist (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MaterialNo VARCHAR(50),
  ProductBarNo VARCHAR(50),
  TrayCode VARCHAR(50),
  LineNo INT,
  CarCode VARCHAR(50),
  Number INT,
  IsOver INT NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  LeftNoData INT,
  RightNoData INT,
  CreateTime DATETIME,
  CreateId INT,
  CreateBy VARCHAR(50),
  ModifyTime DATETIME,
  ModifyId INT,
  ModifyBy VARCHAR(50)
);

CREATE TABLE basedata_offlinemateriallist_detail LIKE basedata_offlinemateriallist;

CREATE TABLE basedata_offlinemateriallist_his LIKE basedata_offlinemateriallist;

CREATE TABLE basedata_offproductinfo (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ProductBarno VARCHAR(50),
  MaterialNo VARCHAR(50),
  LineNo INT,
  IsDeleted INT NOT NULL DEFAULT 0,
  CreateTime DATETIME,
  CreateId INT,
  CreateBy LONGTEXT,
  ModifyTime DATETIME,
  ModifyId INT,
  ModifyBy LONGTEXT
);

CREATE TABLE basedata_productinfo (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ProductBarno VARCHAR(50),
  MaterialNo VARCHAR(50),
  IsDeleted INT NOT NULL DEFAULT 0,
  CreateTime DATETIME,
  CreateId INT,
  CreateBy LONGTEXT,
  ModifyTime DATETIME,
  ModifyId INT,
  ModifyBy LONGTEXT
);

CREATE TABLE basedata_uplinescancarlist (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MaterialNo VARCHAR(50),
  CarNo VARCHAR(50),
  MaterialBarCode VARCHAR(50),
  ProductMaterialNo VARCHAR(50),
  LineNo VARCHAR(50),
  Number INT,
  IsOver INT NOT NULL DEFAULT 0,
  IsDeleted INT NOT NULL DEFAULT 0,
  CreateTime DATETIME
);

CREATE TABLE basedata_uplinemateriallist (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  createtime DATETIME
);

CREATE TABLE sysconfig_operatelog (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  createtime DATETIME
);

CREATE TABLE sysnotices (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Title VARCHAR(200),
  Content TEXT,
  createtime DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE base_production_order_split (
  id INT AUTO_INCREMENT PRIMARY KEY,
  order_code VARCHAR(50),
  line_code VARCHAR(20),
  line_name VARCHAR(50),
  prod_code VARCHAR(50),
  prod_desc VARCHAR(100),
  est DATETIME,
  Quantity INT NOT NULL DEFAULT 0,
  UpQuantity INT NOT NULL DEFAULT 0,
  DownQuantity INT NOT NULL DEFAULT 0,
  OutWareHouseQuantity INT NOT NULL DEFAULT 0,
  production_sequence INT,
  IsOver INT NOT NULL DEFAULT 0
);

CREATE TABLE base_production_order_split_line (
  id INT AUTO_INCREMENT PRIMARY KEY,
  order_code VARCHAR(50),
  line_code VARCHAR(20),
  prod_code VARCHAR(50),
  est DATETIME,
  Quantity INT NOT NULL DEFAULT 0,
  UpQuantity INT NOT NULL DEFAULT 0,
  OutWareHouseQuantity INT NOT NULL DEFAULT 0,
  order_status INT
);

CREATE TABLE base_flag (
  flag_no VARCHAR(50) PRIMARY KEY
);

CREATE TABLE base_area (
  area_no INT PRIMARY KEY,
  ware_house INT
);

CREATE TABLE base_cararea (
  area_no INT,
  materiel_no VARCHAR(50),
  materiel_num INT,
  car_status INT
);

CREATE TABLE base_waitdownline (
  materiel_no VARCHAR(50),
  materiel_num INT
);
