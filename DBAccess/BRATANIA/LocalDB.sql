-- LocalDB.sql: schema and initial data of the local database (SQLite).
-- ClsOleDataHepler runs this script once, in one transaction, when LocalDB.db has no tables yet.
-- Dates are stored as text ('yyyy-MM-dd HH:mm:ss'), Y/N flags as text, amounts and prices as DOUBLE.
-- Text columns use COLLATE NOCASE so that '=' compares like Access does.

-- Scans received from the collectors (nOrginType 0 in, 1 out, 2 stocktake, 3 bad, 4 fill).
CREATE TABLE ScanInfo (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    nOrginType INT,
    nType TEXT COLLATE NOCASE,
    nSubType TEXT COLLATE NOCASE,
    cSelfID TEXT COLLATE NOCASE,
    cBarcode TEXT COLLATE NOCASE,
    cBatch TEXT COLLATE NOCASE,
    cScanner TEXT COLLATE NOCASE,
    nAmount DOUBLE,
    nPrice DOUBLE,
    dtReceive TEXT COLLATE NOCASE,
    cOPTime TEXT COLLATE NOCASE,
    nChannel INT,
    nPort TEXT COLLATE NOCASE,
    cBill TEXT COLLATE NOCASE,
    cProductDate TEXT COLLATE NOCASE,
    cExpireDate TEXT COLLATE NOCASE,
    cMachineNo TEXT COLLATE NOCASE,
    cComrade TEXT COLLATE NOCASE,
    cOperator TEXT COLLATE NOCASE,
    cStock TEXT COLLATE NOCASE,
    cComradeName TEXT COLLATE NOCASE,
    cOperatorName TEXT COLLATE NOCASE,
    cStockName TEXT COLLATE NOCASE,
    cRemark1 TEXT COLLATE NOCASE,
    cRemark2 TEXT COLLATE NOCASE,
    cRemark3 TEXT COLLATE NOCASE,
    cQbarcode TEXT COLLATE NOCASE,
    cgoodsname TEXT COLLATE NOCASE,
    cspec TEXT COLLATE NOCASE,
    cunits TEXT COLLATE NOCASE,
    nSumAmount DOUBLE,
    bUseFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bUpdateFlag TEXT COLLATE NOCASE DEFAULT 'N'
);

-- Goods master.
CREATE TABLE Goods (
    cID TEXT COLLATE NOCASE,
    cgoodsID TEXT COLLATE NOCASE,
    cbarcode TEXT COLLATE NOCASE,
    cgoodsname TEXT COLLATE NOCASE,
    cspec TEXT COLLATE NOCASE,
    cunits TEXT COLLATE NOCASE,
    cBatch TEXT COLLATE NOCASE,
    cProductDate TEXT COLLATE NOCASE,
    cExpireDate TEXT COLLATE NOCASE,
    finprice DOUBLE,
    foutprice_1 DOUBLE,
    foutprice_2 DOUBLE,
    famount DOUBLE,
    cvender TEXT COLLATE NOCASE,
    cstock TEXT COLLATE NOCASE,
    corigin TEXT COLLATE NOCASE,
    cremark TEXT COLLATE NOCASE,
    zjf TEXT COLLATE NOCASE,
    imagepath TEXT COLLATE NOCASE
);

-- Bill lines (order, stocktake and price sheets).
CREATE TABLE Bills (
    cBillNo TEXT COLLATE NOCASE,
    cgoodsID TEXT COLLATE NOCASE,
    cbarcode TEXT COLLATE NOCASE,
    cgoodsname TEXT COLLATE NOCASE,
    cspec TEXT COLLATE NOCASE,
    cunits TEXT COLLATE NOCASE,
    cBatch TEXT COLLATE NOCASE,
    cProductDate TEXT COLLATE NOCASE,
    cExpireDate TEXT COLLATE NOCASE,
    finprice DOUBLE,
    foutprice_1 DOUBLE,
    foutprice_2 DOUBLE,
    famount DOUBLE,
    cvender TEXT COLLATE NOCASE,
    cstock TEXT COLLATE NOCASE,
    cremark TEXT COLLATE NOCASE
);

-- The organisation chosen for the collectors (one row).
CREATE TABLE Bill (
    BillNo TEXT COLLATE NOCASE
);

CREATE TABLE Vendor (
    cvendorID TEXT COLLATE NOCASE,
    cvendorname TEXT COLLATE NOCASE,
    czjf TEXT COLLATE NOCASE
);

CREATE TABLE Customer (
    ccustomerID TEXT COLLATE NOCASE,
    ccustomername TEXT COLLATE NOCASE,
    czjf TEXT COLLATE NOCASE
);

CREATE TABLE Stock (
    cstorageID TEXT COLLATE NOCASE,
    cstoragename TEXT COLLATE NOCASE,
    czjf TEXT COLLATE NOCASE,
    cremark TEXT COLLATE NOCASE
);

CREATE TABLE Users (
    cuserID TEXT COLLATE NOCASE,
    cusername TEXT COLLATE NOCASE,
    cuserpassword TEXT COLLATE NOCASE
);

CREATE TABLE Color (
    ccolorID TEXT COLLATE NOCASE,
    ccolorname TEXT COLLATE NOCASE
);

CREATE TABLE Cize (
    csizeID TEXT COLLATE NOCASE,
    csizename TEXT COLLATE NOCASE
);

-- File formats. Rows with ctype = a data type describe its fields (cfieldName is the column of the
-- local table or of the query result). Rows with ctype = type+'IN', 'OUT', 'DB' or 'SELECT' hold one
-- setting each: the name in cfieldName, the value in cdisplayName.
-- FileFormat is used for Chinese, FileFormat_en for other languages.
CREATE TABLE FileFormat (
    nseqno INT DEFAULT 0,
    ctype TEXT COLLATE NOCASE,
    cfieldName TEXT COLLATE NOCASE,
    cdisplayName TEXT COLLATE NOCASE DEFAULT '',
    ctitle TEXT COLLATE NOCASE DEFAULT '',
    bDataFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bdisplayFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bisNumber TEXT COLLATE NOCASE DEFAULT 'N',
    bimportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    nimportIndex INT DEFAULT 0,
    nimportLen INT DEFAULT 0,
    bexportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    nexportIndex INT DEFAULT 0,
    nexportLen INT DEFAULT 0,
    cFormatStr TEXT COLLATE NOCASE DEFAULT '',
    cCustField TEXT COLLATE NOCASE DEFAULT '',
    cOperator TEXT COLLATE NOCASE DEFAULT '',
    cReducedValue TEXT COLLATE NOCASE DEFAULT ''
);

CREATE TABLE FileFormat_en (
    nseqno INT DEFAULT 0,
    ctype TEXT COLLATE NOCASE,
    cfieldName TEXT COLLATE NOCASE,
    cdisplayName TEXT COLLATE NOCASE DEFAULT '',
    ctitle TEXT COLLATE NOCASE DEFAULT '',
    bDataFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bdisplayFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bisNumber TEXT COLLATE NOCASE DEFAULT 'N',
    bimportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    nimportIndex INT DEFAULT 0,
    nimportLen INT DEFAULT 0,
    bexportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    nexportIndex INT DEFAULT 0,
    nexportLen INT DEFAULT 0,
    cFormatStr TEXT COLLATE NOCASE DEFAULT '',
    cCustField TEXT COLLATE NOCASE DEFAULT '',
    cOperator TEXT COLLATE NOCASE DEFAULT '',
    cReducedValue TEXT COLLATE NOCASE DEFAULT ''
);

-- Saved action queries run by ClsOleDataHepler.ExecuteSP(name).
CREATE TABLE SavedQuery (
    cName TEXT COLLATE NOCASE PRIMARY KEY,
    cSQL TEXT
);

-- Saved select queries.
-- Scan details under display names.
CREATE VIEW qryScanInfoDetail AS
SELECT ID AS FID, nOrginType AS OrginType, nType AS Type, nSubType AS SubType, cSelfID AS SelfID, cBarcode AS Barcode,
    cBatch AS batch, cScanner AS Scanner, nAmount AS Amount, nPrice AS Price, dtReceive AS Receive, cOPTime AS OPTime,
    nChannel AS Channel, nPort AS Port, cBill AS Bill, cProductDate AS ProductDate, cExpireDate AS ExpireDate,
    cMachineNo AS MachineNo, cComrade AS Comrade, cOperator AS Operator, cStock AS Stock, cComradeName AS ComradeName,
    cOperatorName AS OperatorName, cStockName AS StockName, cRemark1 AS Remark1, cRemark2 AS Remark2, cRemark3 AS Remark3,
    cQbarcode AS Qbarcode, cgoodsname AS goodsname, cspec AS spec, cunits AS units, nSumAmount AS SumAmount,
    bUseFlag AS UseFlag, bUpdateFlag AS UpdateFlag
FROM ScanInfo;

-- Sum by type, goods, batch, channel, scanner, machine, price and bill.
CREATE VIEW qryScanInfoSum AS
SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, cBarcode AS Barcode,
    cBatch AS batch, cScanner AS Scanner, round(sum(nAmount),2) AS Amount, round(nPrice,2) AS Price, max(dtReceive) AS Receive,
    max(cOPTime) AS OPTime, nChannel AS Channel, max(nPort) AS Port, cBill AS Bill, max(cProductDate) AS ProductDate,
    max(cExpireDate) AS ExpireDate, cMachineNo AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator,
    max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,
    max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode,
    max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount,
    max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag
FROM ScanInfo
GROUP BY nType, nOrginType, cSelfID, cBarcode, nChannel, cBatch, cScanner, cMachineNo, nPrice, cBill;

-- Sum by type, goods, batch and bill, with the average price.
CREATE VIEW qryScanInfoSum2 AS
SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, cBarcode AS Barcode,
    cBatch AS batch, max(cScanner) AS Scanner, round(sum(nAmount),2) AS Amount, round(avg(nPrice),2) AS Price,
    max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port, cBill AS Bill,
    max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade,
    max(cOperator) AS Operator, max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName,
    max(cStockName) AS StockName, max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3,
    max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units,
    max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag
FROM ScanInfo
GROUP BY nType, nOrginType, cSelfID, cBarcode, cBatch, cBill;

-- Stocktake: counted quantity per origin type, goods and batch, with the stock quantity.
CREATE VIEW qryTakeStock AS
SELECT nOrginType AS OrginType, max(nType) AS Type, cSelfID AS SelfID, cBarcode AS Barcode, cBatch AS batch,
    max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, round(sum(nAmount),2) AS Amount,
    max(nSumAmount) AS SumAmount, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate
FROM ScanInfo
GROUP BY nOrginType, cSelfID, cBarcode, cBatch;
-- FileFormat: fields of each data type (Chinese titles) and the settings of each type.
INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'EXPORT', 'Type', '类型', '类型', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 1, 10),
    (2, 'EXPORT', 'SubType', '单据类型', '单据类型', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (3, 'EXPORT', 'Bill', '单号', '单号', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 2, 20),
    (4, 'EXPORT', 'SelfID', '物品编码', '物品编码', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 3, 20),
    (5, 'EXPORT', 'Barcode', '条码', '条码', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 4, 20),
    (6, 'EXPORT', 'Qbarcode', '标准条码', '标准条码', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (7, 'EXPORT', 'goodsname', '物品名称', '物品名称', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 5, 30),
    (8, 'EXPORT', 'spec', '规格', '规格', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (9, 'EXPORT', 'units', '单位', '单位', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (10, 'EXPORT', 'Batch', '批号', '批号', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 6, 20),
    (11, 'EXPORT', 'ProductDate', '生产日期', '生产日期', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (12, 'EXPORT', 'ExpireDate', '有效期', '有效期', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (13, 'EXPORT', 'Amount', '数量', '数量', 'Y', 'Y', 'Y', 'N', 0, 0, 'Y', 7, 10),
    (14, 'EXPORT', 'Price', '单价', '单价', 'Y', 'Y', 'Y', 'N', 0, 0, 'N', 0, 10),
    (15, 'EXPORT', 'Optime', '操作时间', '操作时间', 'Y', 'Y', 'D', 'N', 0, 0, 'Y', 8, 19),
    (16, 'EXPORT', 'Receive', '接收时间', '接收时间', 'Y', 'Y', 'D', 'N', 0, 0, 'N', 0, 19),
    (17, 'EXPORT', 'Operator', '操作员', '操作员', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (18, 'EXPORT', 'OperatorName', '操作员名称', '操作员名称', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 20),
    (19, 'EXPORT', 'Comrade', '往来单位', '往来单位', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (20, 'EXPORT', 'ComradeName', '往来单位名称', '往来单位名称', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 30),
    (21, 'EXPORT', 'Stock', '仓库', '仓库', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (22, 'EXPORT', 'StockName', '仓库名称', '仓库名称', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 30),
    (23, 'EXPORT', 'MachineNo', '机器号', '机器号', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (24, 'EXPORT', 'Channel', '通道', '通道', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 5),
    (25, 'EXPORT', 'Port', '端口', '端口', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (26, 'EXPORT', 'Remark1', '备注1', '备注1', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (27, 'EXPORT', 'Remark2', '备注2', '备注2', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (28, 'EXPORT', 'Remark3', '备注3', '备注3', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (29, 'EXPORT', 'SumAmount', '库存数量', '库存数量', 'Y', 'Y', 'Y', 'N', 0, 0, 'N', 0, 10);
INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'EXPORTIN', 'FILETYPE', 'CSV'),
    (2, 'EXPORTIN', 'SEPARATER', ','),
    (3, 'EXPORTIN', 'HASTITLE', 'Y'),
    (1, 'EXPORTOUT', 'FILETYPE', 'CSV'),
    (2, 'EXPORTOUT', 'SEPARATER', ','),
    (3, 'EXPORTOUT', 'HASTITLE', 'Y'),
    (4, 'EXPORTOUT', 'QUOTE', ''),
    (5, 'EXPORTOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'EXPORTOUT', 'ALLOWNULL', 'Y'),
    (7, 'EXPORTOUT', 'FIXEDSEPARATER', ''),
    (8, 'EXPORTOUT', 'NUMBERDIGIT', '2'),
    (1, 'EXPORTDB', 'TABLENAME', ''),
    (2, 'EXPORTDB', 'CONDITION', ''),
    (1, 'EXPORTSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'EXPORT_2', 'Type', '类型', '类型', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 1, 10),
    (2, 'EXPORT_2', 'SubType', '单据类型', '单据类型', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (3, 'EXPORT_2', 'Bill', '单号', '单号', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 2, 20),
    (4, 'EXPORT_2', 'SelfID', '物品编码', '物品编码', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 3, 20),
    (5, 'EXPORT_2', 'Barcode', '条码', '条码', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 4, 20),
    (6, 'EXPORT_2', 'Qbarcode', '标准条码', '标准条码', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (7, 'EXPORT_2', 'goodsname', '物品名称', '物品名称', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 5, 30),
    (8, 'EXPORT_2', 'spec', '规格', '规格', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (9, 'EXPORT_2', 'units', '单位', '单位', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (10, 'EXPORT_2', 'Batch', '批号', '批号', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 6, 20),
    (11, 'EXPORT_2', 'ProductDate', '生产日期', '生产日期', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (12, 'EXPORT_2', 'ExpireDate', '有效期', '有效期', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (13, 'EXPORT_2', 'Amount', '数量', '数量', 'Y', 'Y', 'Y', 'N', 0, 0, 'Y', 7, 10),
    (14, 'EXPORT_2', 'Price', '单价', '单价', 'Y', 'Y', 'Y', 'N', 0, 0, 'N', 0, 10),
    (15, 'EXPORT_2', 'Optime', '操作时间', '操作时间', 'Y', 'Y', 'D', 'N', 0, 0, 'Y', 8, 19),
    (16, 'EXPORT_2', 'Receive', '接收时间', '接收时间', 'Y', 'Y', 'D', 'N', 0, 0, 'N', 0, 19),
    (17, 'EXPORT_2', 'Operator', '操作员', '操作员', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (18, 'EXPORT_2', 'OperatorName', '操作员名称', '操作员名称', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 20),
    (19, 'EXPORT_2', 'Comrade', '往来单位', '往来单位', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (20, 'EXPORT_2', 'ComradeName', '往来单位名称', '往来单位名称', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 30),
    (21, 'EXPORT_2', 'Stock', '仓库', '仓库', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (22, 'EXPORT_2', 'StockName', '仓库名称', '仓库名称', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 30),
    (23, 'EXPORT_2', 'MachineNo', '机器号', '机器号', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (24, 'EXPORT_2', 'Channel', '通道', '通道', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 5),
    (25, 'EXPORT_2', 'Port', '端口', '端口', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (26, 'EXPORT_2', 'Remark1', '备注1', '备注1', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (27, 'EXPORT_2', 'Remark2', '备注2', '备注2', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (28, 'EXPORT_2', 'Remark3', '备注3', '备注3', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (29, 'EXPORT_2', 'SumAmount', '库存数量', '库存数量', 'Y', 'Y', 'Y', 'N', 0, 0, 'N', 0, 10);
INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'EXPORT_2IN', 'FILETYPE', 'CSV'),
    (2, 'EXPORT_2IN', 'SEPARATER', ','),
    (3, 'EXPORT_2IN', 'HASTITLE', 'Y'),
    (1, 'EXPORT_2OUT', 'FILETYPE', 'CSV'),
    (2, 'EXPORT_2OUT', 'SEPARATER', ','),
    (3, 'EXPORT_2OUT', 'HASTITLE', 'Y'),
    (4, 'EXPORT_2OUT', 'QUOTE', ''),
    (5, 'EXPORT_2OUT', 'NUMBEREXCEPT', 'N'),
    (6, 'EXPORT_2OUT', 'ALLOWNULL', 'Y'),
    (7, 'EXPORT_2OUT', 'FIXEDSEPARATER', ''),
    (8, 'EXPORT_2OUT', 'NUMBERDIGIT', '2'),
    (1, 'EXPORT_2DB', 'TABLENAME', ''),
    (2, 'EXPORT_2DB', 'CONDITION', ''),
    (1, 'EXPORT_2SELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'GOODS', 'cgoodsID', '物品编码', '物品编码', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'GOODS', 'cbarcode', '条码', '条码', 'Y', 'Y', 'N', 'Y', 2, 20, 'Y', 2, 20),
    (3, 'GOODS', 'cgoodsname', '物品名称', '物品名称', 'Y', 'Y', 'N', 'Y', 3, 30, 'Y', 3, 30),
    (4, 'GOODS', 'cspec', '规格', '规格', 'Y', 'Y', 'N', 'Y', 4, 20, 'Y', 4, 20),
    (5, 'GOODS', 'cunits', '单位', '单位', 'Y', 'Y', 'N', 'Y', 5, 10, 'Y', 5, 10),
    (6, 'GOODS', 'cBatch', '批号', '批号', 'Y', 'Y', 'N', 'Y', 6, 20, 'Y', 6, 20),
    (7, 'GOODS', 'cProductDate', '生产日期', '生产日期', 'Y', 'Y', 'N', 'Y', 7, 10, 'Y', 7, 10),
    (8, 'GOODS', 'cExpireDate', '有效期', '有效期', 'Y', 'Y', 'N', 'Y', 8, 10, 'Y', 8, 10),
    (9, 'GOODS', 'finprice', '进价', '进价', 'Y', 'Y', 'Y', 'Y', 9, 10, 'Y', 9, 10),
    (10, 'GOODS', 'foutprice_1', '售价', '售价', 'Y', 'Y', 'Y', 'Y', 10, 10, 'Y', 10, 10),
    (11, 'GOODS', 'foutprice_2', '售价2', '售价2', 'Y', 'Y', 'Y', 'Y', 11, 10, 'Y', 11, 10),
    (12, 'GOODS', 'famount', '库存数量', '库存数量', 'Y', 'Y', 'Y', 'Y', 12, 10, 'Y', 12, 10),
    (13, 'GOODS', 'cvender', '供应商', '供应商', 'Y', 'Y', 'N', 'Y', 13, 20, 'Y', 13, 20),
    (14, 'GOODS', 'cstock', '仓库', '仓库', 'Y', 'Y', 'N', 'Y', 14, 20, 'Y', 14, 20),
    (15, 'GOODS', 'corigin', '产地', '产地', 'Y', 'Y', 'N', 'Y', 15, 20, 'Y', 15, 20),
    (16, 'GOODS', 'cremark', '备注', '备注', 'Y', 'Y', 'N', 'Y', 16, 30, 'Y', 16, 30);
INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'GOODSIN', 'FILETYPE', 'CSV'),
    (2, 'GOODSIN', 'SEPARATER', ','),
    (3, 'GOODSIN', 'HASTITLE', 'Y'),
    (1, 'GOODSOUT', 'FILETYPE', 'CSV'),
    (2, 'GOODSOUT', 'SEPARATER', ','),
    (3, 'GOODSOUT', 'HASTITLE', 'Y'),
    (4, 'GOODSOUT', 'QUOTE', ''),
    (5, 'GOODSOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'GOODSOUT', 'ALLOWNULL', 'Y'),
    (7, 'GOODSOUT', 'FIXEDSEPARATER', ''),
    (8, 'GOODSOUT', 'NUMBERDIGIT', '2'),
    (1, 'GOODSDB', 'TABLENAME', ''),
    (2, 'GOODSDB', 'CONDITION', ''),
    (1, 'GOODSSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'BILLS', 'cBillNo', '单号', '单号', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'BILLS', 'cgoodsID', '物品编码', '物品编码', 'Y', 'Y', 'N', 'Y', 2, 20, 'Y', 2, 20),
    (3, 'BILLS', 'cbarcode', '条码', '条码', 'Y', 'Y', 'N', 'Y', 3, 20, 'Y', 3, 20),
    (4, 'BILLS', 'cgoodsname', '物品名称', '物品名称', 'Y', 'Y', 'N', 'Y', 4, 30, 'Y', 4, 30),
    (5, 'BILLS', 'cspec', '规格', '规格', 'Y', 'Y', 'N', 'Y', 5, 20, 'Y', 5, 20),
    (6, 'BILLS', 'cunits', '单位', '单位', 'Y', 'Y', 'N', 'Y', 6, 10, 'Y', 6, 10),
    (7, 'BILLS', 'cBatch', '批号', '批号', 'Y', 'Y', 'N', 'Y', 7, 20, 'Y', 7, 20),
    (8, 'BILLS', 'cProductDate', '生产日期', '生产日期', 'Y', 'Y', 'N', 'Y', 8, 10, 'Y', 8, 10),
    (9, 'BILLS', 'cExpireDate', '有效期', '有效期', 'Y', 'Y', 'N', 'Y', 9, 10, 'Y', 9, 10),
    (10, 'BILLS', 'finprice', '进价', '进价', 'Y', 'Y', 'Y', 'Y', 10, 10, 'Y', 10, 10),
    (11, 'BILLS', 'foutprice_1', '售价', '售价', 'Y', 'Y', 'Y', 'Y', 11, 10, 'Y', 11, 10),
    (12, 'BILLS', 'foutprice_2', '售价2', '售价2', 'Y', 'Y', 'Y', 'Y', 12, 10, 'Y', 12, 10),
    (13, 'BILLS', 'famount', '库存数量', '库存数量', 'Y', 'Y', 'Y', 'Y', 13, 10, 'Y', 13, 10),
    (14, 'BILLS', 'cvender', '供应商', '供应商', 'Y', 'Y', 'N', 'Y', 14, 20, 'Y', 14, 20),
    (15, 'BILLS', 'cstock', '仓库', '仓库', 'Y', 'Y', 'N', 'Y', 15, 20, 'Y', 15, 20),
    (16, 'BILLS', 'cremark', '备注', '备注', 'Y', 'Y', 'N', 'Y', 16, 30, 'Y', 16, 30);
INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'BILLSIN', 'FILETYPE', 'CSV'),
    (2, 'BILLSIN', 'SEPARATER', ','),
    (3, 'BILLSIN', 'HASTITLE', 'Y'),
    (1, 'BILLSOUT', 'FILETYPE', 'CSV'),
    (2, 'BILLSOUT', 'SEPARATER', ','),
    (3, 'BILLSOUT', 'HASTITLE', 'Y'),
    (4, 'BILLSOUT', 'QUOTE', ''),
    (5, 'BILLSOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'BILLSOUT', 'ALLOWNULL', 'Y'),
    (7, 'BILLSOUT', 'FIXEDSEPARATER', ''),
    (8, 'BILLSOUT', 'NUMBERDIGIT', '2'),
    (1, 'BILLSDB', 'TABLENAME', ''),
    (2, 'BILLSDB', 'CONDITION', ''),
    (1, 'BILLSSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'STOCK', 'cstorageID', '仓库编码', '仓库编码', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'STOCK', 'cstoragename', '仓库名称', '仓库名称', 'Y', 'Y', 'N', 'Y', 2, 30, 'Y', 2, 30),
    (3, 'STOCK', 'czjf', '助记码', '助记码', 'Y', 'Y', 'N', 'Y', 3, 10, 'Y', 3, 10),
    (4, 'STOCK', 'cremark', '备注', '备注', 'Y', 'Y', 'N', 'Y', 4, 30, 'Y', 4, 30);
INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'STOCKIN', 'FILETYPE', 'CSV'),
    (2, 'STOCKIN', 'SEPARATER', ','),
    (3, 'STOCKIN', 'HASTITLE', 'Y'),
    (1, 'STOCKOUT', 'FILETYPE', 'CSV'),
    (2, 'STOCKOUT', 'SEPARATER', ','),
    (3, 'STOCKOUT', 'HASTITLE', 'Y'),
    (4, 'STOCKOUT', 'QUOTE', ''),
    (5, 'STOCKOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'STOCKOUT', 'ALLOWNULL', 'Y'),
    (7, 'STOCKOUT', 'FIXEDSEPARATER', ''),
    (8, 'STOCKOUT', 'NUMBERDIGIT', '2'),
    (1, 'STOCKDB', 'TABLENAME', ''),
    (2, 'STOCKDB', 'CONDITION', ''),
    (1, 'STOCKSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'VENDOR', 'cvendorID', '供应商编码', '供应商编码', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'VENDOR', 'cvendorname', '供应商名称', '供应商名称', 'Y', 'Y', 'N', 'Y', 2, 30, 'Y', 2, 30),
    (3, 'VENDOR', 'czjf', '助记码', '助记码', 'Y', 'Y', 'N', 'Y', 3, 10, 'Y', 3, 10);
INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'VENDORIN', 'FILETYPE', 'CSV'),
    (2, 'VENDORIN', 'SEPARATER', ','),
    (3, 'VENDORIN', 'HASTITLE', 'Y'),
    (1, 'VENDOROUT', 'FILETYPE', 'CSV'),
    (2, 'VENDOROUT', 'SEPARATER', ','),
    (3, 'VENDOROUT', 'HASTITLE', 'Y'),
    (4, 'VENDOROUT', 'QUOTE', ''),
    (5, 'VENDOROUT', 'NUMBEREXCEPT', 'N'),
    (6, 'VENDOROUT', 'ALLOWNULL', 'Y'),
    (7, 'VENDOROUT', 'FIXEDSEPARATER', ''),
    (8, 'VENDOROUT', 'NUMBERDIGIT', '2'),
    (1, 'VENDORDB', 'TABLENAME', ''),
    (2, 'VENDORDB', 'CONDITION', ''),
    (1, 'VENDORSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'CUSTOMER', 'ccustomerID', '客户编码', '客户编码', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'CUSTOMER', 'ccustomername', '客户名称', '客户名称', 'Y', 'Y', 'N', 'Y', 2, 30, 'Y', 2, 30),
    (3, 'CUSTOMER', 'czjf', '助记码', '助记码', 'Y', 'Y', 'N', 'Y', 3, 10, 'Y', 3, 10);
INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'CUSTOMERIN', 'FILETYPE', 'CSV'),
    (2, 'CUSTOMERIN', 'SEPARATER', ','),
    (3, 'CUSTOMERIN', 'HASTITLE', 'Y'),
    (1, 'CUSTOMEROUT', 'FILETYPE', 'CSV'),
    (2, 'CUSTOMEROUT', 'SEPARATER', ','),
    (3, 'CUSTOMEROUT', 'HASTITLE', 'Y'),
    (4, 'CUSTOMEROUT', 'QUOTE', ''),
    (5, 'CUSTOMEROUT', 'NUMBEREXCEPT', 'N'),
    (6, 'CUSTOMEROUT', 'ALLOWNULL', 'Y'),
    (7, 'CUSTOMEROUT', 'FIXEDSEPARATER', ''),
    (8, 'CUSTOMEROUT', 'NUMBERDIGIT', '2'),
    (1, 'CUSTOMERDB', 'TABLENAME', ''),
    (2, 'CUSTOMERDB', 'CONDITION', ''),
    (1, 'CUSTOMERSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'USERS', 'cuserID', '用户编码', '用户编码', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'USERS', 'cusername', '用户名称', '用户名称', 'Y', 'Y', 'N', 'Y', 2, 20, 'Y', 2, 20),
    (3, 'USERS', 'cuserpassword', '密码', '密码', 'Y', 'Y', 'N', 'Y', 3, 20, 'Y', 3, 20);
INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'USERSIN', 'FILETYPE', 'CSV'),
    (2, 'USERSIN', 'SEPARATER', ','),
    (3, 'USERSIN', 'HASTITLE', 'Y'),
    (1, 'USERSOUT', 'FILETYPE', 'CSV'),
    (2, 'USERSOUT', 'SEPARATER', ','),
    (3, 'USERSOUT', 'HASTITLE', 'Y'),
    (4, 'USERSOUT', 'QUOTE', ''),
    (5, 'USERSOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'USERSOUT', 'ALLOWNULL', 'Y'),
    (7, 'USERSOUT', 'FIXEDSEPARATER', ''),
    (8, 'USERSOUT', 'NUMBERDIGIT', '2'),
    (1, 'USERSDB', 'TABLENAME', ''),
    (2, 'USERSDB', 'CONDITION', ''),
    (1, 'USERSSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'Color', 'ccolorID', '颜色编码', '颜色编码', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'Color', 'ccolorname', '颜色名称', '颜色名称', 'Y', 'Y', 'N', 'Y', 2, 30, 'Y', 2, 30);
INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'ColorIN', 'FILETYPE', 'CSV'),
    (2, 'ColorIN', 'SEPARATER', ','),
    (3, 'ColorIN', 'HASTITLE', 'Y'),
    (1, 'ColorOUT', 'FILETYPE', 'CSV'),
    (2, 'ColorOUT', 'SEPARATER', ','),
    (3, 'ColorOUT', 'HASTITLE', 'Y'),
    (4, 'ColorOUT', 'QUOTE', ''),
    (5, 'ColorOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'ColorOUT', 'ALLOWNULL', 'Y'),
    (7, 'ColorOUT', 'FIXEDSEPARATER', ''),
    (8, 'ColorOUT', 'NUMBERDIGIT', '2'),
    (1, 'ColorDB', 'TABLENAME', ''),
    (2, 'ColorDB', 'CONDITION', ''),
    (1, 'ColorSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'Cize', 'csizeID', '尺码编码', '尺码编码', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'Cize', 'csizename', '尺码名称', '尺码名称', 'Y', 'Y', 'N', 'Y', 2, 30, 'Y', 2, 30);
INSERT INTO FileFormat (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'CizeIN', 'FILETYPE', 'CSV'),
    (2, 'CizeIN', 'SEPARATER', ','),
    (3, 'CizeIN', 'HASTITLE', 'Y'),
    (1, 'CizeOUT', 'FILETYPE', 'CSV'),
    (2, 'CizeOUT', 'SEPARATER', ','),
    (3, 'CizeOUT', 'HASTITLE', 'Y'),
    (4, 'CizeOUT', 'QUOTE', ''),
    (5, 'CizeOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'CizeOUT', 'ALLOWNULL', 'Y'),
    (7, 'CizeOUT', 'FIXEDSEPARATER', ''),
    (8, 'CizeOUT', 'NUMBERDIGIT', '2'),
    (1, 'CizeDB', 'TABLENAME', ''),
    (2, 'CizeDB', 'CONDITION', ''),
    (1, 'CizeSELECT', 'CONSEPARATE', 'and');

-- FileFormat_en: fields of each data type (English titles) and the settings of each type.
INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'EXPORT', 'Type', 'Type', 'Type', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 1, 10),
    (2, 'EXPORT', 'SubType', 'Bill Type', 'Bill Type', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (3, 'EXPORT', 'Bill', 'Bill No', 'Bill No', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 2, 20),
    (4, 'EXPORT', 'SelfID', 'Goods ID', 'Goods ID', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 3, 20),
    (5, 'EXPORT', 'Barcode', 'Barcode', 'Barcode', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 4, 20),
    (6, 'EXPORT', 'Qbarcode', 'Standard Barcode', 'Standard Barcode', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (7, 'EXPORT', 'goodsname', 'Goods Name', 'Goods Name', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 5, 30),
    (8, 'EXPORT', 'spec', 'Spec', 'Spec', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (9, 'EXPORT', 'units', 'Units', 'Units', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (10, 'EXPORT', 'Batch', 'Batch', 'Batch', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 6, 20),
    (11, 'EXPORT', 'ProductDate', 'Product Date', 'Product Date', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (12, 'EXPORT', 'ExpireDate', 'Expire Date', 'Expire Date', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (13, 'EXPORT', 'Amount', 'Amount', 'Amount', 'Y', 'Y', 'Y', 'N', 0, 0, 'Y', 7, 10),
    (14, 'EXPORT', 'Price', 'Price', 'Price', 'Y', 'Y', 'Y', 'N', 0, 0, 'N', 0, 10),
    (15, 'EXPORT', 'Optime', 'Operate Time', 'Operate Time', 'Y', 'Y', 'D', 'N', 0, 0, 'Y', 8, 19),
    (16, 'EXPORT', 'Receive', 'Receive Time', 'Receive Time', 'Y', 'Y', 'D', 'N', 0, 0, 'N', 0, 19),
    (17, 'EXPORT', 'Operator', 'Operator', 'Operator', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (18, 'EXPORT', 'OperatorName', 'Operator Name', 'Operator Name', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 20),
    (19, 'EXPORT', 'Comrade', 'Partner', 'Partner', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (20, 'EXPORT', 'ComradeName', 'Partner Name', 'Partner Name', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 30),
    (21, 'EXPORT', 'Stock', 'Storage', 'Storage', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (22, 'EXPORT', 'StockName', 'Storage Name', 'Storage Name', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 30),
    (23, 'EXPORT', 'MachineNo', 'Machine No', 'Machine No', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (24, 'EXPORT', 'Channel', 'Channel', 'Channel', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 5),
    (25, 'EXPORT', 'Port', 'Port', 'Port', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (26, 'EXPORT', 'Remark1', 'Remark 1', 'Remark 1', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (27, 'EXPORT', 'Remark2', 'Remark 2', 'Remark 2', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (28, 'EXPORT', 'Remark3', 'Remark 3', 'Remark 3', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (29, 'EXPORT', 'SumAmount', 'Stock Qty', 'Stock Qty', 'Y', 'Y', 'Y', 'N', 0, 0, 'N', 0, 10);
INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'EXPORTIN', 'FILETYPE', 'CSV'),
    (2, 'EXPORTIN', 'SEPARATER', ','),
    (3, 'EXPORTIN', 'HASTITLE', 'Y'),
    (1, 'EXPORTOUT', 'FILETYPE', 'CSV'),
    (2, 'EXPORTOUT', 'SEPARATER', ','),
    (3, 'EXPORTOUT', 'HASTITLE', 'Y'),
    (4, 'EXPORTOUT', 'QUOTE', ''),
    (5, 'EXPORTOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'EXPORTOUT', 'ALLOWNULL', 'Y'),
    (7, 'EXPORTOUT', 'FIXEDSEPARATER', ''),
    (8, 'EXPORTOUT', 'NUMBERDIGIT', '2'),
    (1, 'EXPORTDB', 'TABLENAME', ''),
    (2, 'EXPORTDB', 'CONDITION', ''),
    (1, 'EXPORTSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'EXPORT_2', 'Type', 'Type', 'Type', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 1, 10),
    (2, 'EXPORT_2', 'SubType', 'Bill Type', 'Bill Type', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (3, 'EXPORT_2', 'Bill', 'Bill No', 'Bill No', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 2, 20),
    (4, 'EXPORT_2', 'SelfID', 'Goods ID', 'Goods ID', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 3, 20),
    (5, 'EXPORT_2', 'Barcode', 'Barcode', 'Barcode', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 4, 20),
    (6, 'EXPORT_2', 'Qbarcode', 'Standard Barcode', 'Standard Barcode', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (7, 'EXPORT_2', 'goodsname', 'Goods Name', 'Goods Name', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 5, 30),
    (8, 'EXPORT_2', 'spec', 'Spec', 'Spec', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (9, 'EXPORT_2', 'units', 'Units', 'Units', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (10, 'EXPORT_2', 'Batch', 'Batch', 'Batch', 'Y', 'Y', 'N', 'N', 0, 0, 'Y', 6, 20),
    (11, 'EXPORT_2', 'ProductDate', 'Product Date', 'Product Date', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (12, 'EXPORT_2', 'ExpireDate', 'Expire Date', 'Expire Date', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (13, 'EXPORT_2', 'Amount', 'Amount', 'Amount', 'Y', 'Y', 'Y', 'N', 0, 0, 'Y', 7, 10),
    (14, 'EXPORT_2', 'Price', 'Price', 'Price', 'Y', 'Y', 'Y', 'N', 0, 0, 'N', 0, 10),
    (15, 'EXPORT_2', 'Optime', 'Operate Time', 'Operate Time', 'Y', 'Y', 'D', 'N', 0, 0, 'Y', 8, 19),
    (16, 'EXPORT_2', 'Receive', 'Receive Time', 'Receive Time', 'Y', 'Y', 'D', 'N', 0, 0, 'N', 0, 19),
    (17, 'EXPORT_2', 'Operator', 'Operator', 'Operator', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (18, 'EXPORT_2', 'OperatorName', 'Operator Name', 'Operator Name', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 20),
    (19, 'EXPORT_2', 'Comrade', 'Partner', 'Partner', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (20, 'EXPORT_2', 'ComradeName', 'Partner Name', 'Partner Name', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 30),
    (21, 'EXPORT_2', 'Stock', 'Storage', 'Storage', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (22, 'EXPORT_2', 'StockName', 'Storage Name', 'Storage Name', 'Y', 'N', 'N', 'N', 0, 0, 'N', 0, 30),
    (23, 'EXPORT_2', 'MachineNo', 'Machine No', 'Machine No', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (24, 'EXPORT_2', 'Channel', 'Channel', 'Channel', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 5),
    (25, 'EXPORT_2', 'Port', 'Port', 'Port', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 10),
    (26, 'EXPORT_2', 'Remark1', 'Remark 1', 'Remark 1', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (27, 'EXPORT_2', 'Remark2', 'Remark 2', 'Remark 2', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (28, 'EXPORT_2', 'Remark3', 'Remark 3', 'Remark 3', 'Y', 'Y', 'N', 'N', 0, 0, 'N', 0, 20),
    (29, 'EXPORT_2', 'SumAmount', 'Stock Qty', 'Stock Qty', 'Y', 'Y', 'Y', 'N', 0, 0, 'N', 0, 10);
INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'EXPORT_2IN', 'FILETYPE', 'CSV'),
    (2, 'EXPORT_2IN', 'SEPARATER', ','),
    (3, 'EXPORT_2IN', 'HASTITLE', 'Y'),
    (1, 'EXPORT_2OUT', 'FILETYPE', 'CSV'),
    (2, 'EXPORT_2OUT', 'SEPARATER', ','),
    (3, 'EXPORT_2OUT', 'HASTITLE', 'Y'),
    (4, 'EXPORT_2OUT', 'QUOTE', ''),
    (5, 'EXPORT_2OUT', 'NUMBEREXCEPT', 'N'),
    (6, 'EXPORT_2OUT', 'ALLOWNULL', 'Y'),
    (7, 'EXPORT_2OUT', 'FIXEDSEPARATER', ''),
    (8, 'EXPORT_2OUT', 'NUMBERDIGIT', '2'),
    (1, 'EXPORT_2DB', 'TABLENAME', ''),
    (2, 'EXPORT_2DB', 'CONDITION', ''),
    (1, 'EXPORT_2SELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'GOODS', 'cgoodsID', 'Goods ID', 'Goods ID', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'GOODS', 'cbarcode', 'Barcode', 'Barcode', 'Y', 'Y', 'N', 'Y', 2, 20, 'Y', 2, 20),
    (3, 'GOODS', 'cgoodsname', 'Goods Name', 'Goods Name', 'Y', 'Y', 'N', 'Y', 3, 30, 'Y', 3, 30),
    (4, 'GOODS', 'cspec', 'Spec', 'Spec', 'Y', 'Y', 'N', 'Y', 4, 20, 'Y', 4, 20),
    (5, 'GOODS', 'cunits', 'Units', 'Units', 'Y', 'Y', 'N', 'Y', 5, 10, 'Y', 5, 10),
    (6, 'GOODS', 'cBatch', 'Batch', 'Batch', 'Y', 'Y', 'N', 'Y', 6, 20, 'Y', 6, 20),
    (7, 'GOODS', 'cProductDate', 'Product Date', 'Product Date', 'Y', 'Y', 'N', 'Y', 7, 10, 'Y', 7, 10),
    (8, 'GOODS', 'cExpireDate', 'Expire Date', 'Expire Date', 'Y', 'Y', 'N', 'Y', 8, 10, 'Y', 8, 10),
    (9, 'GOODS', 'finprice', 'Purchase Price', 'Purchase Price', 'Y', 'Y', 'Y', 'Y', 9, 10, 'Y', 9, 10),
    (10, 'GOODS', 'foutprice_1', 'Sale Price', 'Sale Price', 'Y', 'Y', 'Y', 'Y', 10, 10, 'Y', 10, 10),
    (11, 'GOODS', 'foutprice_2', 'Sale Price 2', 'Sale Price 2', 'Y', 'Y', 'Y', 'Y', 11, 10, 'Y', 11, 10),
    (12, 'GOODS', 'famount', 'Stock Qty', 'Stock Qty', 'Y', 'Y', 'Y', 'Y', 12, 10, 'Y', 12, 10),
    (13, 'GOODS', 'cvender', 'Vendor', 'Vendor', 'Y', 'Y', 'N', 'Y', 13, 20, 'Y', 13, 20),
    (14, 'GOODS', 'cstock', 'Storage', 'Storage', 'Y', 'Y', 'N', 'Y', 14, 20, 'Y', 14, 20),
    (15, 'GOODS', 'corigin', 'Origin', 'Origin', 'Y', 'Y', 'N', 'Y', 15, 20, 'Y', 15, 20),
    (16, 'GOODS', 'cremark', 'Remark', 'Remark', 'Y', 'Y', 'N', 'Y', 16, 30, 'Y', 16, 30);
INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'GOODSIN', 'FILETYPE', 'CSV'),
    (2, 'GOODSIN', 'SEPARATER', ','),
    (3, 'GOODSIN', 'HASTITLE', 'Y'),
    (1, 'GOODSOUT', 'FILETYPE', 'CSV'),
    (2, 'GOODSOUT', 'SEPARATER', ','),
    (3, 'GOODSOUT', 'HASTITLE', 'Y'),
    (4, 'GOODSOUT', 'QUOTE', ''),
    (5, 'GOODSOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'GOODSOUT', 'ALLOWNULL', 'Y'),
    (7, 'GOODSOUT', 'FIXEDSEPARATER', ''),
    (8, 'GOODSOUT', 'NUMBERDIGIT', '2'),
    (1, 'GOODSDB', 'TABLENAME', ''),
    (2, 'GOODSDB', 'CONDITION', ''),
    (1, 'GOODSSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'BILLS', 'cBillNo', 'Bill No', 'Bill No', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'BILLS', 'cgoodsID', 'Goods ID', 'Goods ID', 'Y', 'Y', 'N', 'Y', 2, 20, 'Y', 2, 20),
    (3, 'BILLS', 'cbarcode', 'Barcode', 'Barcode', 'Y', 'Y', 'N', 'Y', 3, 20, 'Y', 3, 20),
    (4, 'BILLS', 'cgoodsname', 'Goods Name', 'Goods Name', 'Y', 'Y', 'N', 'Y', 4, 30, 'Y', 4, 30),
    (5, 'BILLS', 'cspec', 'Spec', 'Spec', 'Y', 'Y', 'N', 'Y', 5, 20, 'Y', 5, 20),
    (6, 'BILLS', 'cunits', 'Units', 'Units', 'Y', 'Y', 'N', 'Y', 6, 10, 'Y', 6, 10),
    (7, 'BILLS', 'cBatch', 'Batch', 'Batch', 'Y', 'Y', 'N', 'Y', 7, 20, 'Y', 7, 20),
    (8, 'BILLS', 'cProductDate', 'Product Date', 'Product Date', 'Y', 'Y', 'N', 'Y', 8, 10, 'Y', 8, 10),
    (9, 'BILLS', 'cExpireDate', 'Expire Date', 'Expire Date', 'Y', 'Y', 'N', 'Y', 9, 10, 'Y', 9, 10),
    (10, 'BILLS', 'finprice', 'Purchase Price', 'Purchase Price', 'Y', 'Y', 'Y', 'Y', 10, 10, 'Y', 10, 10),
    (11, 'BILLS', 'foutprice_1', 'Sale Price', 'Sale Price', 'Y', 'Y', 'Y', 'Y', 11, 10, 'Y', 11, 10),
    (12, 'BILLS', 'foutprice_2', 'Sale Price 2', 'Sale Price 2', 'Y', 'Y', 'Y', 'Y', 12, 10, 'Y', 12, 10),
    (13, 'BILLS', 'famount', 'Stock Qty', 'Stock Qty', 'Y', 'Y', 'Y', 'Y', 13, 10, 'Y', 13, 10),
    (14, 'BILLS', 'cvender', 'Vendor', 'Vendor', 'Y', 'Y', 'N', 'Y', 14, 20, 'Y', 14, 20),
    (15, 'BILLS', 'cstock', 'Storage', 'Storage', 'Y', 'Y', 'N', 'Y', 15, 20, 'Y', 15, 20),
    (16, 'BILLS', 'cremark', 'Remark', 'Remark', 'Y', 'Y', 'N', 'Y', 16, 30, 'Y', 16, 30);
INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'BILLSIN', 'FILETYPE', 'CSV'),
    (2, 'BILLSIN', 'SEPARATER', ','),
    (3, 'BILLSIN', 'HASTITLE', 'Y'),
    (1, 'BILLSOUT', 'FILETYPE', 'CSV'),
    (2, 'BILLSOUT', 'SEPARATER', ','),
    (3, 'BILLSOUT', 'HASTITLE', 'Y'),
    (4, 'BILLSOUT', 'QUOTE', ''),
    (5, 'BILLSOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'BILLSOUT', 'ALLOWNULL', 'Y'),
    (7, 'BILLSOUT', 'FIXEDSEPARATER', ''),
    (8, 'BILLSOUT', 'NUMBERDIGIT', '2'),
    (1, 'BILLSDB', 'TABLENAME', ''),
    (2, 'BILLSDB', 'CONDITION', ''),
    (1, 'BILLSSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'STOCK', 'cstorageID', 'Storage ID', 'Storage ID', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'STOCK', 'cstoragename', 'Storage Name', 'Storage Name', 'Y', 'Y', 'N', 'Y', 2, 30, 'Y', 2, 30),
    (3, 'STOCK', 'czjf', 'Short Code', 'Short Code', 'Y', 'Y', 'N', 'Y', 3, 10, 'Y', 3, 10),
    (4, 'STOCK', 'cremark', 'Remark', 'Remark', 'Y', 'Y', 'N', 'Y', 4, 30, 'Y', 4, 30);
INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'STOCKIN', 'FILETYPE', 'CSV'),
    (2, 'STOCKIN', 'SEPARATER', ','),
    (3, 'STOCKIN', 'HASTITLE', 'Y'),
    (1, 'STOCKOUT', 'FILETYPE', 'CSV'),
    (2, 'STOCKOUT', 'SEPARATER', ','),
    (3, 'STOCKOUT', 'HASTITLE', 'Y'),
    (4, 'STOCKOUT', 'QUOTE', ''),
    (5, 'STOCKOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'STOCKOUT', 'ALLOWNULL', 'Y'),
    (7, 'STOCKOUT', 'FIXEDSEPARATER', ''),
    (8, 'STOCKOUT', 'NUMBERDIGIT', '2'),
    (1, 'STOCKDB', 'TABLENAME', ''),
    (2, 'STOCKDB', 'CONDITION', ''),
    (1, 'STOCKSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'VENDOR', 'cvendorID', 'Vendor ID', 'Vendor ID', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'VENDOR', 'cvendorname', 'Vendor Name', 'Vendor Name', 'Y', 'Y', 'N', 'Y', 2, 30, 'Y', 2, 30),
    (3, 'VENDOR', 'czjf', 'Short Code', 'Short Code', 'Y', 'Y', 'N', 'Y', 3, 10, 'Y', 3, 10);
INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'VENDORIN', 'FILETYPE', 'CSV'),
    (2, 'VENDORIN', 'SEPARATER', ','),
    (3, 'VENDORIN', 'HASTITLE', 'Y'),
    (1, 'VENDOROUT', 'FILETYPE', 'CSV'),
    (2, 'VENDOROUT', 'SEPARATER', ','),
    (3, 'VENDOROUT', 'HASTITLE', 'Y'),
    (4, 'VENDOROUT', 'QUOTE', ''),
    (5, 'VENDOROUT', 'NUMBEREXCEPT', 'N'),
    (6, 'VENDOROUT', 'ALLOWNULL', 'Y'),
    (7, 'VENDOROUT', 'FIXEDSEPARATER', ''),
    (8, 'VENDOROUT', 'NUMBERDIGIT', '2'),
    (1, 'VENDORDB', 'TABLENAME', ''),
    (2, 'VENDORDB', 'CONDITION', ''),
    (1, 'VENDORSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'CUSTOMER', 'ccustomerID', 'Customer ID', 'Customer ID', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'CUSTOMER', 'ccustomername', 'Customer Name', 'Customer Name', 'Y', 'Y', 'N', 'Y', 2, 30, 'Y', 2, 30),
    (3, 'CUSTOMER', 'czjf', 'Short Code', 'Short Code', 'Y', 'Y', 'N', 'Y', 3, 10, 'Y', 3, 10);
INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'CUSTOMERIN', 'FILETYPE', 'CSV'),
    (2, 'CUSTOMERIN', 'SEPARATER', ','),
    (3, 'CUSTOMERIN', 'HASTITLE', 'Y'),
    (1, 'CUSTOMEROUT', 'FILETYPE', 'CSV'),
    (2, 'CUSTOMEROUT', 'SEPARATER', ','),
    (3, 'CUSTOMEROUT', 'HASTITLE', 'Y'),
    (4, 'CUSTOMEROUT', 'QUOTE', ''),
    (5, 'CUSTOMEROUT', 'NUMBEREXCEPT', 'N'),
    (6, 'CUSTOMEROUT', 'ALLOWNULL', 'Y'),
    (7, 'CUSTOMEROUT', 'FIXEDSEPARATER', ''),
    (8, 'CUSTOMEROUT', 'NUMBERDIGIT', '2'),
    (1, 'CUSTOMERDB', 'TABLENAME', ''),
    (2, 'CUSTOMERDB', 'CONDITION', ''),
    (1, 'CUSTOMERSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'USERS', 'cuserID', 'User ID', 'User ID', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'USERS', 'cusername', 'User Name', 'User Name', 'Y', 'Y', 'N', 'Y', 2, 20, 'Y', 2, 20),
    (3, 'USERS', 'cuserpassword', 'Password', 'Password', 'Y', 'Y', 'N', 'Y', 3, 20, 'Y', 3, 20);
INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'USERSIN', 'FILETYPE', 'CSV'),
    (2, 'USERSIN', 'SEPARATER', ','),
    (3, 'USERSIN', 'HASTITLE', 'Y'),
    (1, 'USERSOUT', 'FILETYPE', 'CSV'),
    (2, 'USERSOUT', 'SEPARATER', ','),
    (3, 'USERSOUT', 'HASTITLE', 'Y'),
    (4, 'USERSOUT', 'QUOTE', ''),
    (5, 'USERSOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'USERSOUT', 'ALLOWNULL', 'Y'),
    (7, 'USERSOUT', 'FIXEDSEPARATER', ''),
    (8, 'USERSOUT', 'NUMBERDIGIT', '2'),
    (1, 'USERSDB', 'TABLENAME', ''),
    (2, 'USERSDB', 'CONDITION', ''),
    (1, 'USERSSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'Color', 'ccolorID', 'Color ID', 'Color ID', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'Color', 'ccolorname', 'Color Name', 'Color Name', 'Y', 'Y', 'N', 'Y', 2, 30, 'Y', 2, 30);
INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'ColorIN', 'FILETYPE', 'CSV'),
    (2, 'ColorIN', 'SEPARATER', ','),
    (3, 'ColorIN', 'HASTITLE', 'Y'),
    (1, 'ColorOUT', 'FILETYPE', 'CSV'),
    (2, 'ColorOUT', 'SEPARATER', ','),
    (3, 'ColorOUT', 'HASTITLE', 'Y'),
    (4, 'ColorOUT', 'QUOTE', ''),
    (5, 'ColorOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'ColorOUT', 'ALLOWNULL', 'Y'),
    (7, 'ColorOUT', 'FIXEDSEPARATER', ''),
    (8, 'ColorOUT', 'NUMBERDIGIT', '2'),
    (1, 'ColorDB', 'TABLENAME', ''),
    (2, 'ColorDB', 'CONDITION', ''),
    (1, 'ColorSELECT', 'CONSEPARATE', 'and');

INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName,ctitle,bDataFlag,bdisplayFlag,bisNumber,bimportFlag,nimportIndex,nimportLen,bexportFlag,nexportIndex,nexportLen) VALUES
    (1, 'Cize', 'csizeID', 'Size ID', 'Size ID', 'Y', 'Y', 'N', 'Y', 1, 20, 'Y', 1, 20),
    (2, 'Cize', 'csizename', 'Size Name', 'Size Name', 'Y', 'Y', 'N', 'Y', 2, 30, 'Y', 2, 30);
INSERT INTO FileFormat_en (nseqno,ctype,cfieldName,cdisplayName) VALUES
    (1, 'CizeIN', 'FILETYPE', 'CSV'),
    (2, 'CizeIN', 'SEPARATER', ','),
    (3, 'CizeIN', 'HASTITLE', 'Y'),
    (1, 'CizeOUT', 'FILETYPE', 'CSV'),
    (2, 'CizeOUT', 'SEPARATER', ','),
    (3, 'CizeOUT', 'HASTITLE', 'Y'),
    (4, 'CizeOUT', 'QUOTE', ''),
    (5, 'CizeOUT', 'NUMBEREXCEPT', 'N'),
    (6, 'CizeOUT', 'ALLOWNULL', 'Y'),
    (7, 'CizeOUT', 'FIXEDSEPARATER', ''),
    (8, 'CizeOUT', 'NUMBERDIGIT', '2'),
    (1, 'CizeDB', 'TABLENAME', ''),
    (2, 'CizeDB', 'CONDITION', ''),
    (1, 'CizeSELECT', 'CONSEPARATE', 'and');

-- useOBM_<type>: example database mapping (the button "default setting"): every data field maps to the
-- column of the same name in a database table laid out like the local one (EXPORT: like ScanInfo).
-- useOBM_<type>_en does the same on FileFormat_en. clearOBM_<type> (and _en) removes the mapping.
INSERT INTO SavedQuery (cName, cSQL) VALUES
    ('useOBM_EXPORT',
     'update FileFormat set cCustField=CASE cfieldName WHEN ''Type'' THEN ''nType'' WHEN ''SubType'' THEN ''nSubType'' WHEN ''Bill'' THEN ''cBill'' WHEN ''SelfID'' THEN ''cSelfID'' WHEN ''Barcode'' THEN ''cBarcode'' WHEN ''Qbarcode'' THEN ''cQbarcode'' WHEN ''goodsname'' THEN ''cgoodsname'' WHEN ''spec'' THEN ''cspec'' WHEN ''units'' THEN ''cunits'' WHEN ''Batch'' THEN ''cBatch'' WHEN ''ProductDate'' THEN ''cProductDate'' WHEN ''ExpireDate'' THEN ''cExpireDate'' WHEN ''Amount'' THEN ''nAmount'' WHEN ''Price'' THEN ''nPrice'' WHEN ''Optime'' THEN ''cOPTime'' WHEN ''Receive'' THEN ''dtReceive'' WHEN ''Operator'' THEN ''cOperator'' WHEN ''OperatorName'' THEN ''cOperatorName'' WHEN ''Comrade'' THEN ''cComrade'' WHEN ''ComradeName'' THEN ''cComradeName'' WHEN ''Stock'' THEN ''cStock'' WHEN ''StockName'' THEN ''cStockName'' WHEN ''MachineNo'' THEN ''cMachineNo'' WHEN ''Channel'' THEN ''nChannel'' WHEN ''Port'' THEN ''nPort'' WHEN ''Remark1'' THEN ''cRemark1'' WHEN ''Remark2'' THEN ''cRemark2'' WHEN ''Remark3'' THEN ''cRemark3'' WHEN ''SumAmount'' THEN ''nSumAmount'' ELSE '''' END where ctype=''EXPORT'' and bDataFlag=''Y''; update FileFormat set cdisplayName=''ScanInfo'' where ctype=''EXPORTDB'' and cfieldName=''TABLENAME''; update FileFormat set cdisplayName=''1=1'' where ctype=''EXPORTDB'' and cfieldName=''CONDITION'''),
    ('useOBM_EXPORT_en',
     'update FileFormat_en set cCustField=CASE cfieldName WHEN ''Type'' THEN ''nType'' WHEN ''SubType'' THEN ''nSubType'' WHEN ''Bill'' THEN ''cBill'' WHEN ''SelfID'' THEN ''cSelfID'' WHEN ''Barcode'' THEN ''cBarcode'' WHEN ''Qbarcode'' THEN ''cQbarcode'' WHEN ''goodsname'' THEN ''cgoodsname'' WHEN ''spec'' THEN ''cspec'' WHEN ''units'' THEN ''cunits'' WHEN ''Batch'' THEN ''cBatch'' WHEN ''ProductDate'' THEN ''cProductDate'' WHEN ''ExpireDate'' THEN ''cExpireDate'' WHEN ''Amount'' THEN ''nAmount'' WHEN ''Price'' THEN ''nPrice'' WHEN ''Optime'' THEN ''cOPTime'' WHEN ''Receive'' THEN ''dtReceive'' WHEN ''Operator'' THEN ''cOperator'' WHEN ''OperatorName'' THEN ''cOperatorName'' WHEN ''Comrade'' THEN ''cComrade'' WHEN ''ComradeName'' THEN ''cComradeName'' WHEN ''Stock'' THEN ''cStock'' WHEN ''StockName'' THEN ''cStockName'' WHEN ''MachineNo'' THEN ''cMachineNo'' WHEN ''Channel'' THEN ''nChannel'' WHEN ''Port'' THEN ''nPort'' WHEN ''Remark1'' THEN ''cRemark1'' WHEN ''Remark2'' THEN ''cRemark2'' WHEN ''Remark3'' THEN ''cRemark3'' WHEN ''SumAmount'' THEN ''nSumAmount'' ELSE '''' END where ctype=''EXPORT'' and bDataFlag=''Y''; update FileFormat_en set cdisplayName=''ScanInfo'' where ctype=''EXPORTDB'' and cfieldName=''TABLENAME''; update FileFormat_en set cdisplayName=''1=1'' where ctype=''EXPORTDB'' and cfieldName=''CONDITION'''),
    ('clearOBM_EXPORT',
     'update FileFormat set cCustField='''' where ctype=''EXPORT''; update FileFormat set cdisplayName='''' where ctype=''EXPORTDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('clearOBM_EXPORT_en',
     'update FileFormat_en set cCustField='''' where ctype=''EXPORT''; update FileFormat_en set cdisplayName='''' where ctype=''EXPORTDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('useOBM_EXPORT_2',
     'update FileFormat set cCustField=CASE cfieldName WHEN ''Type'' THEN ''nType'' WHEN ''SubType'' THEN ''nSubType'' WHEN ''Bill'' THEN ''cBill'' WHEN ''SelfID'' THEN ''cSelfID'' WHEN ''Barcode'' THEN ''cBarcode'' WHEN ''Qbarcode'' THEN ''cQbarcode'' WHEN ''goodsname'' THEN ''cgoodsname'' WHEN ''spec'' THEN ''cspec'' WHEN ''units'' THEN ''cunits'' WHEN ''Batch'' THEN ''cBatch'' WHEN ''ProductDate'' THEN ''cProductDate'' WHEN ''ExpireDate'' THEN ''cExpireDate'' WHEN ''Amount'' THEN ''nAmount'' WHEN ''Price'' THEN ''nPrice'' WHEN ''Optime'' THEN ''cOPTime'' WHEN ''Receive'' THEN ''dtReceive'' WHEN ''Operator'' THEN ''cOperator'' WHEN ''OperatorName'' THEN ''cOperatorName'' WHEN ''Comrade'' THEN ''cComrade'' WHEN ''ComradeName'' THEN ''cComradeName'' WHEN ''Stock'' THEN ''cStock'' WHEN ''StockName'' THEN ''cStockName'' WHEN ''MachineNo'' THEN ''cMachineNo'' WHEN ''Channel'' THEN ''nChannel'' WHEN ''Port'' THEN ''nPort'' WHEN ''Remark1'' THEN ''cRemark1'' WHEN ''Remark2'' THEN ''cRemark2'' WHEN ''Remark3'' THEN ''cRemark3'' WHEN ''SumAmount'' THEN ''nSumAmount'' ELSE '''' END where ctype=''EXPORT_2'' and bDataFlag=''Y''; update FileFormat set cdisplayName=''ScanInfo'' where ctype=''EXPORT_2DB'' and cfieldName=''TABLENAME''; update FileFormat set cdisplayName=''1=1'' where ctype=''EXPORT_2DB'' and cfieldName=''CONDITION'''),
    ('useOBM_EXPORT_2_en',
     'update FileFormat_en set cCustField=CASE cfieldName WHEN ''Type'' THEN ''nType'' WHEN ''SubType'' THEN ''nSubType'' WHEN ''Bill'' THEN ''cBill'' WHEN ''SelfID'' THEN ''cSelfID'' WHEN ''Barcode'' THEN ''cBarcode'' WHEN ''Qbarcode'' THEN ''cQbarcode'' WHEN ''goodsname'' THEN ''cgoodsname'' WHEN ''spec'' THEN ''cspec'' WHEN ''units'' THEN ''cunits'' WHEN ''Batch'' THEN ''cBatch'' WHEN ''ProductDate'' THEN ''cProductDate'' WHEN ''ExpireDate'' THEN ''cExpireDate'' WHEN ''Amount'' THEN ''nAmount'' WHEN ''Price'' THEN ''nPrice'' WHEN ''Optime'' THEN ''cOPTime'' WHEN ''Receive'' THEN ''dtReceive'' WHEN ''Operator'' THEN ''cOperator'' WHEN ''OperatorName'' THEN ''cOperatorName'' WHEN ''Comrade'' THEN ''cComrade'' WHEN ''ComradeName'' THEN ''cComradeName'' WHEN ''Stock'' THEN ''cStock'' WHEN ''StockName'' THEN ''cStockName'' WHEN ''MachineNo'' THEN ''cMachineNo'' WHEN ''Channel'' THEN ''nChannel'' WHEN ''Port'' THEN ''nPort'' WHEN ''Remark1'' THEN ''cRemark1'' WHEN ''Remark2'' THEN ''cRemark2'' WHEN ''Remark3'' THEN ''cRemark3'' WHEN ''SumAmount'' THEN ''nSumAmount'' ELSE '''' END where ctype=''EXPORT_2'' and bDataFlag=''Y''; update FileFormat_en set cdisplayName=''ScanInfo'' where ctype=''EXPORT_2DB'' and cfieldName=''TABLENAME''; update FileFormat_en set cdisplayName=''1=1'' where ctype=''EXPORT_2DB'' and cfieldName=''CONDITION'''),
    ('clearOBM_EXPORT_2',
     'update FileFormat set cCustField='''' where ctype=''EXPORT_2''; update FileFormat set cdisplayName='''' where ctype=''EXPORT_2DB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('clearOBM_EXPORT_2_en',
     'update FileFormat_en set cCustField='''' where ctype=''EXPORT_2''; update FileFormat_en set cdisplayName='''' where ctype=''EXPORT_2DB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('useOBM_GOODS',
     'update FileFormat set cCustField=cfieldName where ctype=''GOODS'' and bDataFlag=''Y''; update FileFormat set cdisplayName=''Goods'' where ctype=''GOODSDB'' and cfieldName=''TABLENAME''; update FileFormat set cdisplayName=''1=1'' where ctype=''GOODSDB'' and cfieldName=''CONDITION'''),
    ('useOBM_GOODS_en',
     'update FileFormat_en set cCustField=cfieldName where ctype=''GOODS'' and bDataFlag=''Y''; update FileFormat_en set cdisplayName=''Goods'' where ctype=''GOODSDB'' and cfieldName=''TABLENAME''; update FileFormat_en set cdisplayName=''1=1'' where ctype=''GOODSDB'' and cfieldName=''CONDITION'''),
    ('clearOBM_GOODS',
     'update FileFormat set cCustField='''' where ctype=''GOODS''; update FileFormat set cdisplayName='''' where ctype=''GOODSDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('clearOBM_GOODS_en',
     'update FileFormat_en set cCustField='''' where ctype=''GOODS''; update FileFormat_en set cdisplayName='''' where ctype=''GOODSDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('useOBM_BILLS',
     'update FileFormat set cCustField=cfieldName where ctype=''BILLS'' and bDataFlag=''Y''; update FileFormat set cdisplayName=''Bills'' where ctype=''BILLSDB'' and cfieldName=''TABLENAME''; update FileFormat set cdisplayName=''1=1'' where ctype=''BILLSDB'' and cfieldName=''CONDITION'''),
    ('useOBM_BILLS_en',
     'update FileFormat_en set cCustField=cfieldName where ctype=''BILLS'' and bDataFlag=''Y''; update FileFormat_en set cdisplayName=''Bills'' where ctype=''BILLSDB'' and cfieldName=''TABLENAME''; update FileFormat_en set cdisplayName=''1=1'' where ctype=''BILLSDB'' and cfieldName=''CONDITION'''),
    ('clearOBM_BILLS',
     'update FileFormat set cCustField='''' where ctype=''BILLS''; update FileFormat set cdisplayName='''' where ctype=''BILLSDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('clearOBM_BILLS_en',
     'update FileFormat_en set cCustField='''' where ctype=''BILLS''; update FileFormat_en set cdisplayName='''' where ctype=''BILLSDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('useOBM_STOCK',
     'update FileFormat set cCustField=cfieldName where ctype=''STOCK'' and bDataFlag=''Y''; update FileFormat set cdisplayName=''Stock'' where ctype=''STOCKDB'' and cfieldName=''TABLENAME''; update FileFormat set cdisplayName=''1=1'' where ctype=''STOCKDB'' and cfieldName=''CONDITION'''),
    ('useOBM_STOCK_en',
     'update FileFormat_en set cCustField=cfieldName where ctype=''STOCK'' and bDataFlag=''Y''; update FileFormat_en set cdisplayName=''Stock'' where ctype=''STOCKDB'' and cfieldName=''TABLENAME''; update FileFormat_en set cdisplayName=''1=1'' where ctype=''STOCKDB'' and cfieldName=''CONDITION'''),
    ('clearOBM_STOCK',
     'update FileFormat set cCustField='''' where ctype=''STOCK''; update FileFormat set cdisplayName='''' where ctype=''STOCKDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('clearOBM_STOCK_en',
     'update FileFormat_en set cCustField='''' where ctype=''STOCK''; update FileFormat_en set cdisplayName='''' where ctype=''STOCKDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('useOBM_VENDOR',
     'update FileFormat set cCustField=cfieldName where ctype=''VENDOR'' and bDataFlag=''Y''; update FileFormat set cdisplayName=''Vendor'' where ctype=''VENDORDB'' and cfieldName=''TABLENAME''; update FileFormat set cdisplayName=''1=1'' where ctype=''VENDORDB'' and cfieldName=''CONDITION'''),
    ('useOBM_VENDOR_en',
     'update FileFormat_en set cCustField=cfieldName where ctype=''VENDOR'' and bDataFlag=''Y''; update FileFormat_en set cdisplayName=''Vendor'' where ctype=''VENDORDB'' and cfieldName=''TABLENAME''; update FileFormat_en set cdisplayName=''1=1'' where ctype=''VENDORDB'' and cfieldName=''CONDITION'''),
    ('clearOBM_VENDOR',
     'update FileFormat set cCustField='''' where ctype=''VENDOR''; update FileFormat set cdisplayName='''' where ctype=''VENDORDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('clearOBM_VENDOR_en',
     'update FileFormat_en set cCustField='''' where ctype=''VENDOR''; update FileFormat_en set cdisplayName='''' where ctype=''VENDORDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('useOBM_CUSTOMER',
     'update FileFormat set cCustField=cfieldName where ctype=''CUSTOMER'' and bDataFlag=''Y''; update FileFormat set cdisplayName=''Customer'' where ctype=''CUSTOMERDB'' and cfieldName=''TABLENAME''; update FileFormat set cdisplayName=''1=1'' where ctype=''CUSTOMERDB'' and cfieldName=''CONDITION'''),
    ('useOBM_CUSTOMER_en',
     'update FileFormat_en set cCustField=cfieldName where ctype=''CUSTOMER'' and bDataFlag=''Y''; update FileFormat_en set cdisplayName=''Customer'' where ctype=''CUSTOMERDB'' and cfieldName=''TABLENAME''; update FileFormat_en set cdisplayName=''1=1'' where ctype=''CUSTOMERDB'' and cfieldName=''CONDITION'''),
    ('clearOBM_CUSTOMER',
     'update FileFormat set cCustField='''' where ctype=''CUSTOMER''; update FileFormat set cdisplayName='''' where ctype=''CUSTOMERDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('clearOBM_CUSTOMER_en',
     'update FileFormat_en set cCustField='''' where ctype=''CUSTOMER''; update FileFormat_en set cdisplayName='''' where ctype=''CUSTOMERDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('useOBM_USERS',
     'update FileFormat set cCustField=cfieldName where ctype=''USERS'' and bDataFlag=''Y''; update FileFormat set cdisplayName=''Users'' where ctype=''USERSDB'' and cfieldName=''TABLENAME''; update FileFormat set cdisplayName=''1=1'' where ctype=''USERSDB'' and cfieldName=''CONDITION'''),
    ('useOBM_USERS_en',
     'update FileFormat_en set cCustField=cfieldName where ctype=''USERS'' and bDataFlag=''Y''; update FileFormat_en set cdisplayName=''Users'' where ctype=''USERSDB'' and cfieldName=''TABLENAME''; update FileFormat_en set cdisplayName=''1=1'' where ctype=''USERSDB'' and cfieldName=''CONDITION'''),
    ('clearOBM_USERS',
     'update FileFormat set cCustField='''' where ctype=''USERS''; update FileFormat set cdisplayName='''' where ctype=''USERSDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('clearOBM_USERS_en',
     'update FileFormat_en set cCustField='''' where ctype=''USERS''; update FileFormat_en set cdisplayName='''' where ctype=''USERSDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('useOBM_Color',
     'update FileFormat set cCustField=cfieldName where ctype=''Color'' and bDataFlag=''Y''; update FileFormat set cdisplayName=''Color'' where ctype=''ColorDB'' and cfieldName=''TABLENAME''; update FileFormat set cdisplayName=''1=1'' where ctype=''ColorDB'' and cfieldName=''CONDITION'''),
    ('useOBM_Color_en',
     'update FileFormat_en set cCustField=cfieldName where ctype=''Color'' and bDataFlag=''Y''; update FileFormat_en set cdisplayName=''Color'' where ctype=''ColorDB'' and cfieldName=''TABLENAME''; update FileFormat_en set cdisplayName=''1=1'' where ctype=''ColorDB'' and cfieldName=''CONDITION'''),
    ('clearOBM_Color',
     'update FileFormat set cCustField='''' where ctype=''Color''; update FileFormat set cdisplayName='''' where ctype=''ColorDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('clearOBM_Color_en',
     'update FileFormat_en set cCustField='''' where ctype=''Color''; update FileFormat_en set cdisplayName='''' where ctype=''ColorDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('useOBM_Cize',
     'update FileFormat set cCustField=cfieldName where ctype=''Cize'' and bDataFlag=''Y''; update FileFormat set cdisplayName=''Cize'' where ctype=''CizeDB'' and cfieldName=''TABLENAME''; update FileFormat set cdisplayName=''1=1'' where ctype=''CizeDB'' and cfieldName=''CONDITION'''),
    ('useOBM_Cize_en',
     'update FileFormat_en set cCustField=cfieldName where ctype=''Cize'' and bDataFlag=''Y''; update FileFormat_en set cdisplayName=''Cize'' where ctype=''CizeDB'' and cfieldName=''TABLENAME''; update FileFormat_en set cdisplayName=''1=1'' where ctype=''CizeDB'' and cfieldName=''CONDITION'''),
    ('clearOBM_Cize',
     'update FileFormat set cCustField='''' where ctype=''Cize''; update FileFormat set cdisplayName='''' where ctype=''CizeDB'' and cfieldName in (''TABLENAME'',''CONDITION'')'),
    ('clearOBM_Cize_en',
     'update FileFormat_en set cCustField='''' where ctype=''Cize''; update FileFormat_en set cdisplayName='''' where ctype=''CizeDB'' and cfieldName in (''TABLENAME'',''CONDITION'')');
