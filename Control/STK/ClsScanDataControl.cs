/*
 * Reads and writes the ScanInfo table of scan records and the Goods table through
 * ClsGlobal.objTempDataConnect. It also sends records through ClsGlobal.objDataConnect, using SQL
 * that ClsFileFormatControl builds. A scan is stamped with the settings of its origin type (0 to
 * 4) by update or update787, then stored by insertScanInfo. The updateNullScanData family later
 * looks up each row still flagged bUpdateFlag 'N' in Goods, writes the product details back and
 * sets the flag to 'Y'. The query, update and delete methods share one filter scheme: "*" means no
 * filter, originType is offset by one and savetype selects the cScanner flag. Every statement is
 * built by string concatenation, with text values passed through ClsCommon.GetSqlString and
 * numeric text through getSqlNumber.
 */
using System;
using System.Data;
using System.Globalization;
using Boundary.EAI;
using BRATENO.Properties;
using DBAccess.BRATANIA;
using Entity.STK;
using Properties = BRATENO.Properties;

namespace Control.STK {
    /// <summary>
    /// DataTableº¯Êý
    /// </summary>
    public class ClsScanDataControl {

        /// <summary>
        /// Shared SQL builder for insertDB, insertDB2 and DeleteDB. The two getDBGoodsinfoData
        /// overloads create their own local instance instead, so replacing this protected field
        /// does not change goods lookups.
        /// </summary>
        protected ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();

        /// <summary>
        /// Lets numeric text into SQL unquoted. The value passes only if it parses as a double
        /// under the invariant culture with NumberStyles.Float, which allows a sign, a decimal
        /// point, an exponent and surrounding spaces; the trimmed text is then returned, so " 3 "
        /// gives "3". Anything else, null included, becomes the SQL keyword NULL. Because a
        /// comparison with NULL is not true in SQL, a filter such as "nChannel = NULL" then selects
        /// no rows.
        /// </summary>
        private static string getSqlNumber(string value) {
            double number;
            if (value != null && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return value.Trim();
            return "NULL";
        }

        /// <summary>
        /// Maps an origin type to its display name from CommResource: 0 to 4 give the input,
        /// output, take-stock, bad and fill names; any other value returns an empty string.
        /// </summary>
        public string getTypeName(int nOrginType) {
            string strretName = string.Empty;
            switch (nOrginType) {
                case 0: strretName = CommResource.rsInputName; break;
                case 1: strretName = CommResource.rsOutputName; break;
                case 2: strretName = CommResource.rsTakeStockName; break;
                case 3: strretName = CommResource.rsBadName; break;
                case 4: strretName = CommResource.rsFillName; break;
            }

            return strretName;
        }


        /// <summary>
        /// Stamps a scan with the settings of its origin type before it is stored. For types 0 to 4
        /// it sets the type name and subtype, and overwrites comrade, operator, stock and the three
        /// remarks from Properties.Settings. The bill number is taken from settings only when the
        /// scan has none (null or empty), so a bill already on the scan is kept. Any other origin
        /// type leaves the object unchanged, nType included, and insertScanInfo then writes those
        /// fields as they are.
        /// </summary>
        public void update(ClsScanInfo Aobj) {
            switch (Aobj.nOrginType) {
                case 0://Èë¿â
                    Aobj.nType = CommResource.rsInputName;
                    Aobj.nSubType = Properties.Settings.Default.ssINBillType;
                    if (Aobj.cBill == null || Aobj.cBill.Length == 0) Aobj.cBill = Properties.Settings.Default.ssINID;
                    Aobj.cComrade = Properties.Settings.Default.ssINColl;
                    Aobj.cOperator = Properties.Settings.Default.ssINOPer;
                    Aobj.cStock = Properties.Settings.Default.ssINStock;
                    Aobj.cRemark1 = Properties.Settings.Default.ssINRemark1;
                    Aobj.cRemark2 = Properties.Settings.Default.ssINRemark2;
                    Aobj.cRemark3 = Properties.Settings.Default.ssINRemark3;
                    break;
                case 1://³ö¿â
                    Aobj.nType = CommResource.rsOutputName;
                    Aobj.nSubType = Properties.Settings.Default.ssOUTBillType;
                    if (Aobj.cBill == null || Aobj.cBill.Length == 0) Aobj.cBill = Properties.Settings.Default.ssOUTID;
                    Aobj.cComrade = Properties.Settings.Default.ssOUTColl;
                    Aobj.cOperator = Properties.Settings.Default.ssOUTOPer;
                    Aobj.cStock = Properties.Settings.Default.ssOUTStock;
                    Aobj.cRemark1 = Properties.Settings.Default.ssOUTRemark1;
                    Aobj.cRemark2 = Properties.Settings.Default.ssOUTRemark2;
                    Aobj.cRemark3 = Properties.Settings.Default.ssOUTRemark3;
                    break;
                case 2:
                    Aobj.nType = CommResource.rsTakeStockName;
                    Aobj.nSubType = Properties.Settings.Default.ssTSBillType;
                    if (Aobj.cBill == null || Aobj.cBill.Length == 0) Aobj.cBill = Properties.Settings.Default.ssTSID;
                    Aobj.cComrade = Properties.Settings.Default.ssTSColl;
                    Aobj.cOperator = Properties.Settings.Default.ssTSOPer;
                    Aobj.cStock = Properties.Settings.Default.ssTSStock;
                    Aobj.cRemark1 = Properties.Settings.Default.ssTSRemark1;
                    Aobj.cRemark2 = Properties.Settings.Default.ssTSRemark2;
                    Aobj.cRemark3 = Properties.Settings.Default.ssTSRemark3;
                    break;
                case 3:
                    Aobj.nType = CommResource.rsBadName;
                    Aobj.nSubType = Properties.Settings.Default.ssBADBillType;
                    if (Aobj.cBill == null || Aobj.cBill.Length == 0) Aobj.cBill = Properties.Settings.Default.ssBADID;
                    Aobj.cComrade = Properties.Settings.Default.ssBADColl;
                    Aobj.cOperator = Properties.Settings.Default.ssBADOPer;
                    Aobj.cStock = Properties.Settings.Default.ssBADStock;
                    Aobj.cRemark1 = Properties.Settings.Default.ssBADRemark1;
                    Aobj.cRemark2 = Properties.Settings.Default.ssBADRemark2;
                    Aobj.cRemark3 = Properties.Settings.Default.ssBADRemark3;
                    break;
                case 4:
                    Aobj.nType = CommResource.rsFillName;
                    Aobj.nSubType = Properties.Settings.Default.ssFILLBillType;
                    if (Aobj.cBill == null || Aobj.cBill.Length == 0) Aobj.cBill = Properties.Settings.Default.ssFILLID;
                    Aobj.cComrade = Properties.Settings.Default.ssFILLColl;
                    Aobj.cOperator = Properties.Settings.Default.ssFILLOPer;
                    Aobj.cStock = Properties.Settings.Default.ssFILLStock;
                    Aobj.cRemark1 = Properties.Settings.Default.ssFILLRemark1;
                    Aobj.cRemark2 = Properties.Settings.Default.ssFILLRemark2;
                    Aobj.cRemark3 = Properties.Settings.Default.ssFILLRemark3;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Lighter variant of update. For types 0 to 4 it sets only the type name, the subtype and
        /// the three remarks, so the scan's own bill, comrade, operator and stock survive. Other
        /// origin types leave the object unchanged.
        /// </summary>
        public void update787(ClsScanInfo Aobj) {
            switch (Aobj.nOrginType) {
                case 0://Èë¿â
                    Aobj.nType = CommResource.rsInputName;
                    Aobj.nSubType = Properties.Settings.Default.ssINBillType;
                    Aobj.cRemark1 = Properties.Settings.Default.ssINRemark1;
                    Aobj.cRemark2 = Properties.Settings.Default.ssINRemark2;
                    Aobj.cRemark3 = Properties.Settings.Default.ssINRemark3;
                    break;
                case 1://³ö¿â
                    Aobj.nType = CommResource.rsOutputName;
                    Aobj.nSubType = Properties.Settings.Default.ssOUTBillType;
                    Aobj.cRemark1 = Properties.Settings.Default.ssOUTRemark1;
                    Aobj.cRemark2 = Properties.Settings.Default.ssOUTRemark2;
                    Aobj.cRemark3 = Properties.Settings.Default.ssOUTRemark3;
                    break;
                case 2:
                    Aobj.nType = CommResource.rsTakeStockName;
                    Aobj.nSubType = Properties.Settings.Default.ssTSBillType;
                    Aobj.cRemark1 = Properties.Settings.Default.ssTSRemark1;
                    Aobj.cRemark2 = Properties.Settings.Default.ssTSRemark2;
                    Aobj.cRemark3 = Properties.Settings.Default.ssTSRemark3;
                    break;
                case 3:
                    Aobj.nType = CommResource.rsBadName;
                    Aobj.nSubType = Properties.Settings.Default.ssBADBillType;
                    Aobj.cRemark1 = Properties.Settings.Default.ssBADRemark1;
                    Aobj.cRemark2 = Properties.Settings.Default.ssBADRemark2;
                    Aobj.cRemark3 = Properties.Settings.Default.ssBADRemark3;
                    break;
                case 4:
                    Aobj.nType = CommResource.rsFillName;
                    Aobj.nSubType = Properties.Settings.Default.ssFILLBillType;
                    Aobj.cRemark1 = Properties.Settings.Default.ssFILLRemark1;
                    Aobj.cRemark2 = Properties.Settings.Default.ssFILLRemark2;
                    Aobj.cRemark3 = Properties.Settings.Default.ssFILLRemark3;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ð´ÈëÊý¾Ýµ½ScanInfoÖÐ
        /// </summary>
        /// <param name="Aobj"></param>
        /// <returns></returns>
        public int insertScanInfo(ClsScanInfo Aobj) {
            // Returns 0 when the row is inserted, 1 when it is skipped as a repeat, and 2 when any
            // step throws; in that case both the exception and the SQL built so far are logged.
            // sqlstr is declared outside the try so the catch can log the statement that failed.
            string sqlstr = string.Empty;
            try {
                // The repeat check runs only when ClsGlobal.isBarcodeRepeat is false. It sums
                // nAmount over stored rows with the same origin type, barcode, batch and self ID,
                // on the same connection the insert uses.
                if (!ClsGlobal.isBarcodeRepeat) {
                    sqlstr = "select sum(nAmount) from ScanInfo  where nOrginType=" + ClsCommon.GetSqlString(Aobj.nOrginType) + " and cBarcode=" + ClsCommon.GetSqlString(Aobj.cBarcode) + " and cBatch=" + ClsCommon.GetSqlString(Aobj.cBatch) + " and cSelfID=" + ClsCommon.GetSqlString(Aobj.cSelfID);
                    DataTable dtable = ClsGlobal.objTempDataConnect.DataQuery(sqlstr);
                    if (dtable.Rows.Count > 0) {
                        // SUM over no matching rows yields one NULL cell whose text is empty, so a
                        // first scan skips the comparison and goes on to the insert.
                        if (dtable.Rows[0][0] != null && dtable.Rows[0][0].ToString().Length > 0) {
                            double oldvalue = Double.Parse(dtable.Rows[0][0].ToString());
                            // A scan counts as a repeat when the stored total times the new amount
                            // is at least 1, meaning both have the same sign and their product
                            // reaches 1. Stored 1 and new 1 give 1, so the scan is skipped. Stored
                            // 2 and new -1 give -2, so it is inserted. Stored 0.5 and new 1 give
                            // 0.5, so it is inserted too.
                            if ((oldvalue * Aobj.nAmount) >= 1) {
                                return 1;//¸üÐÂÍê³É
                            }
                        }
                    }
                }
                // The column list and the value list are positional and must stay in the same
                // order. There are 24 columns, each matched by one GetSqlString value below, so
                // adding a column means adding it to both lists at the same position.
                sqlstr = "Insert into ScanInfo (nType,cBarcode,cBatch,cProductDate,cExpireDate,cSelfID,nAmount,nPrice,dtReceive,nChannel,nPort,nSubType,cBill,cComrade,cOperator,cStock,cOPtime,nOrginType,cRemark1,cRemark2,cRemark3,cMachineNo,bUseFlag,cScanner) ";
                sqlstr += "values ( ";
                sqlstr += ClsCommon.GetSqlString(Aobj.nType) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cBarcode) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cBatch) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cProductDate) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cExpireDate) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cSelfID) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.nAmount) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.nPrice) + ", ";
                // dtReceive is stored as text formatted with ClsGlobal.dtFormat, not with the
                // culture's default date text.
                sqlstr += ClsCommon.GetSqlString(Aobj.dtReceive.ToString(ClsGlobal.dtFormat)) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.nChannel) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.nPort) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.nSubType) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cBill) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cComrade) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cOperator) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cStock) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.nOrginType) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cRemark1) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cRemark2) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cRemark3) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cMachineNo) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.bUseFlag) + ", ";
                sqlstr += ClsCommon.GetSqlString(Aobj.cScanner);
                sqlstr += ")";
                ClsGlobal.objTempDataConnect.DataExecute(sqlstr);
            } catch (Exception ex) {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(sqlstr);

                return 2;//Ê§°Ü
            }

            return 0;//³É¹¦
        }
        /// <summary>
        /// ±£¼ÓÊ±Èç¹û¸ÃÊý¾ÝÒÑ¾­´æÔÚ£¬¸üÐÂScanInfoÖÐ
        /// </summary>
        /// <param name="Aobj"></param>
        /// <returns></returns>
        public int updateScanInfoEnd(ClsScanInfo Aobj) {
            // Closes the rows of one bill. Every row with Aobj's bill number and origin type whose
            // bUseFlag equals Aobj.bUseFlag is set to 'N'. Returns 0 on success, or 2 after
            // logging the exception and the SQL.
            string sqlstr = string.Empty;
            try {
                sqlstr = "update  ScanInfo set bUseFlag='N'  where 1=1 " +
                         " and cBill = " + ClsCommon.GetSqlString(Aobj.cBill) +
                        " and nOrginType = " + ClsCommon.GetSqlString(Aobj.nOrginType) +
                        " and bUseFlag = " + ClsCommon.GetSqlString(Aobj.bUseFlag);
                ClsGlobal.objTempDataConnect.DataExecute(sqlstr);
            } catch (Exception ex) {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(sqlstr);
                return 2;//Ê§°Ü
            }

            return 0;//³É¹¦
        }
        /// <summary>
        /// Ð´ÈëÊý¾Ýµ½DBÖÐ
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public int insertDB2(DataRow row) {
            // The command is built from the DataRow before the try block, so only a failure inside
            // DataExecute is logged and reported as 2. DataExecute's return value is not checked
            // here, unlike in insertDB. The statement runs on ClsGlobal.objDataConnect, not on the
            // ScanInfo connection.
            string sqlstr = this.objFileFormatControl.getINSERTSQLCommand2(row);

            try {
                ClsGlobal.objDataConnect.DataExecute(sqlstr);
            } catch (Exception ex) {
                ClsFormInfo.LogError(ex);
                return 2;//Ê§°Ü
            }

            return 0;//³É¹¦
        }

        public int DeleteDB() {
            // Runs the delete statement supplied by ClsFileFormatControl on
            // ClsGlobal.objDataConnect. Returns 0, or 2 after logging a thrown exception; the
            // statement's return value is not examined.
            string sqlstr = this.objFileFormatControl.getDeleteSQLCommand();

            try {
                ClsGlobal.objDataConnect.DataExecute(sqlstr);
            } catch (Exception ex) {
                ClsFormInfo.LogError(ex);
                return 2;//Ê§°Ü
            }

            return 0;//³É¹¦
        }
        /// <summary>
        /// Ð´ÈëÊý¾Ýµ½DBÖÐ
        /// </summary>
        /// <param name="Aobj"></param>
        /// <returns></returns>
        public int insertDB(ClsScanInfo Aobj) {
            // Unlike insertDB2, both building the statement from the scan and executing it sit
            // inside the try. A false result from DataExecute is also reported as 2, so 0 means
            // the connection reported success. Only the exception path logs the SQL.
            string sqlstr = string.Empty;
            try {
                sqlstr = this.objFileFormatControl.getINSERTSQLCommand(Aobj);
                if (ClsGlobal.objDataConnect.DataExecute(sqlstr)) return 0;
                else return 2;//Ê§°Ü

            } catch (Exception ex) {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(sqlstr);
                return 2;//Ê§°Ü
            }
        }

        /// <summary>
        /// This getter and the five after it each return one sorted column of distinct ScanInfo
        /// values: ports, channels, operators, comrades, stocks and bills.
        /// </summary>
        public DataTable getComPort() {
            string sqlstr = "select distinct nPort from ScanInfo  order by nPort ";
            return ClsGlobal.objTempDataConnect.DataQuery(sqlstr);
        }
        public DataTable getChannel() {
            string sqlstr = "select distinct nChannel from ScanInfo  order by nChannel ";
            return ClsGlobal.objTempDataConnect.DataQuery(sqlstr);
        }

        public DataTable getOperator() {
            string sqlstr = "select distinct cOperator from ScanInfo  order by cOperator ";
            return ClsGlobal.objTempDataConnect.DataQuery(sqlstr);
        }
        public DataTable getComrade() {
            string sqlstr = "select distinct cComrade from ScanInfo  order by cComrade";
            return ClsGlobal.objTempDataConnect.DataQuery(sqlstr);
        }
        public DataTable getStock() {
            string sqlstr = "select distinct cStock from ScanInfo  order by cStock";
            return ClsGlobal.objTempDataConnect.DataQuery(sqlstr);
        }
        public DataTable getBill() {
            string sqlstr = "select distinct cBill from ScanInfo  order by cBill";
            return ClsGlobal.objTempDataConnect.DataQuery(sqlstr);
        }

        public DataTable GetAllData(int orgintype, int ordertype) {
            // Returns the unfiltered detail listing. Every text filter is "*", statisticType 1
            // picks the detail form, savetype -1 skips the cScanner test and the use flag is "*".
            // With orgintype 0 all origin types are returned; a positive value n narrows the rows
            // to nOrginType n-1. The call resolves to the 16-parameter GetQueryData overload.
            return this.GetQueryData("*", "*", "*", "*", "*", 1, "*", "*", "*", orgintype, "*", "*", -1, false, ordertype, "*");
        }
        /// <summary>
        /// »ñµÃ²éÑ¯ÐéÄâ±í
        /// </summary>
        /// <param name="strFrom"></param>
        /// <param name="strTo"></param>
        /// <param name="strBarcode"></param>
        /// <param name="strOPer"></param>
        /// <param name="statisticType"></param>
        /// <param name="strBillno"></param>
        /// <param name="strColl"></param>
        /// <param name="strStock"></param>
        /// <param name="originType"></param>
        /// <param name="strChannel"></param>
        /// <param name="strComport"></param>
        /// <param name="savetype"></param>
        /// <param name="isAccurate"></param>
        /// <param name="ordertype"></param>
        /// <returns></returns>
        public DataTable GetQueryData_New(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer,int statisticType,
            string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype,bool isAccurate, int ordertype) {

            // Forwards to the 16-parameter GetQueryData with the use flag "*". Results therefore
            // come from the ScanInfo table path, not from the qryScanInfo views that the other
            // GetQueryData_New reads.
            return GetQueryData(strFrom, strTo, strBarcode, strbatch, strOPer, statisticType,
            strBillno, strColl, strStock, originType, strChannel, strComport, savetype, isAccurate, ordertype, "*");
        }

        /// <summary>
        /// »ñµÃ²éÑ¯ÐéÄâ±í
        /// </summary>
        /// <param name="strFrom"></param>
        /// <param name="strTo"></param>
        /// <param name="strBarcode"></param>
        /// <param name="strOPer"></param>
        /// <param name="statisticType"></param>
        /// <param name="strBillno"></param>
        /// <param name="strColl"></param>
        /// <param name="strStock"></param>
        /// <param name="originType"></param>
        /// <param name="strChannel"></param>
        /// <param name="strComport"></param>
        /// <param name="savetype"></param>
        /// <param name="isAccurate"></param>
        /// <param name="ordertype"></param>
        /// <returns></returns>
        public DataTable GetQueryData_New(string strFrom, string strTo, string strBarcode,string strbatch, string strOPer, int statisticType,
            string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype,
            bool isAccurate, int ordertype,string struseflag) {
            // Builds the WHERE clause first, then puts the view select in front of it. The filters
            // use the views' alias names (OrginType, Barcode, batch, Operator and so on), not the
            // ScanInfo column names, so they only apply to qryScanInfoDetail, qryScanInfoSum and
            // qryScanInfoSum2.
            string strSqlStr = "  where 1=1 ";
            // originType 0 means all types. A positive value is shifted down by one to the stored
            // type, so originType 3 filters OrginType = 2, the take-stock type in getTypeName.
            if (originType > 0) strSqlStr = strSqlStr + " and OrginType = " + ClsCommon.GetSqlString(originType - 1);

            // strBarcode is matched against both Barcode and SelfID. In exact mode the trimmed
            // text is compared; otherwise it is wrapped in % wildcards, so "12" matches any code
            // containing 12. An empty string or "*" adds no condition.
            if (strBarcode.Length > 0 && !strBarcode.Equals("*")) {
                    if (isAccurate) strSqlStr = strSqlStr + " and (Barcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or SelfID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                    else strSqlStr = strSqlStr + " and (Barcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or SelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
            }
            // Batch follows the same exact-or-contains rule as the barcode, on the batch column
            // alone.
            if (strbatch.Length > 0 && !strbatch.Equals("*")) {
                    if (isAccurate) strSqlStr = strSqlStr + " and batch = " + ClsCommon.GetSqlString(strbatch.Trim());
                    else strSqlStr = strSqlStr + " and batch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
            }
            // For these text filters only "*" means no filter. An empty string still adds a
            // condition comparing the column with the empty value.
            if (!strOPer.Equals("*")) strSqlStr = strSqlStr + " and Operator = " + ClsCommon.GetSqlString(strOPer.Trim());
            if (!strBillno.Equals("*")) strSqlStr = strSqlStr + " and Bill = " + ClsCommon.GetSqlString(strBillno.Trim());
            if (!strColl.Equals("*")) strSqlStr = strSqlStr + " and Comrade = " + ClsCommon.GetSqlString(strColl.Trim());
            if (!strStock.Equals("*")) strSqlStr = strSqlStr + " and Stock = " + ClsCommon.GetSqlString(strStock.Trim());
            // Channel is numeric, so it goes through getSqlNumber; a non-numeric channel becomes
            // "= NULL" and the query returns no rows. Port is quoted through GetSqlString instead.
            if (!strChannel.Equals("*")) strSqlStr = strSqlStr + " and Channel = " + getSqlNumber(strChannel.Trim());
            if (!strComport.Equals("*")) strSqlStr = strSqlStr + " and Port = " + ClsCommon.GetSqlString(strComport.Trim());
            // The configured system number decides which time column bounds the date range: OPtime
            // for 767 and 757, Receive for every other system. strFrom and strTo are day texts;
            // appending 00:00:00 and 23:59:59 makes both ends inclusive over whole days.
            if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo767) || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo757)) {
                if (!strFrom.Equals("*")) strSqlStr = strSqlStr + " and OPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
                if (!strTo.Equals("*")) strSqlStr = strSqlStr + " and OPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }else{
                if (!strFrom.Equals("*")) strSqlStr = strSqlStr + " and Receive>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
                if (!strTo.Equals("*")) strSqlStr = strSqlStr + " and Receive<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            if (!struseflag.Equals("*")) strSqlStr = strSqlStr + " and UseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            // savetype 1 keeps rows with Scanner 'N' and 2 keeps rows with 'Y'; 0, negative values
            // and anything above 2 add no condition.
            if (savetype > 0) {
                if (savetype == 1) strSqlStr += " and Scanner ='N' ";
                if (savetype == 2) strSqlStr += " and Scanner ='Y' ";
            }

            // statisticType 1 reads the detail view, ordered by FID when ordertype is 1 and
            // otherwise by Type, Barcode, Channel and Port. 0 reads qryScanInfoSum and any other
            // value reads qryScanInfoSum2, each with a fixed order that ignores ordertype.
            if (statisticType == 1) {//ÏêÏ¸
                strSqlStr = "select * from qryScanInfoDetail  a  " + strSqlStr;
                if (ordertype == 1) strSqlStr += "  order by FID ";
                else strSqlStr += "  order by Type,Barcode,Channel,Port ";
            } else if (statisticType == 0) {//»ã×Ü
                strSqlStr = " select * from qryScanInfoSum  a " + strSqlStr + "  order by Type,OrginType,SelfID,Barcode,Channel,Port,batch ";
            } else {//»ã×Ü1
                strSqlStr = " select * from qryScanInfoSum2  a " + strSqlStr + "  order by  Type,OrginType,SelfID,Barcode,batch ";
            }
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }
        /// <summary>
        /// »ñµÃ²éÑ¯ÐéÄâ±í
        /// </summary>
        /// <param name="strFrom"></param>
        /// <param name="strTo"></param>
        /// <param name="strBarcode"></param>
        /// <param name="strOPer"></param>
        /// <param name="statisticType"></param>
        /// <param name="strBillno"></param>
        /// <param name="strColl"></param>
        /// <param name="strStock"></param>
        /// <param name="originType"></param>
        /// <param name="strChannel"></param>
        /// <param name="strComport"></param>
        /// <param name="savetype"></param>
        /// <param name="isAccurate"></param>
        /// <param name="ordertype"></param>
        /// <returns></returns>
        public DataTable GetQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer,int statisticType,
            string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, int ordertype) {

            // Same as the 16-parameter GetQueryData with the use flag fixed to "*".
            return GetQueryData(strFrom, strTo, strBarcode, strbatch, strOPer, statisticType,
            strBillno, strColl, strStock, originType, strChannel, strComport, savetype, isAccurate, ordertype, "*");
        }

        /// <summary>
        /// »ñµÃ²éÑ¯ÐéÄâ±í
        /// </summary>
        /// <param name="strFrom"></param>
        /// <param name="strTo"></param>
        /// <param name="strBarcode"></param>
        /// <param name="strOPer"></param>
        /// <param name="statisticType"></param>
        /// <param name="strBillno"></param>
        /// <param name="strColl"></param>
        /// <param name="strStock"></param>
        /// <param name="originType"></param>
        /// <param name="strChannel"></param>
        /// <param name="strComport"></param>
        /// <param name="savetype"></param>
        /// <param name="isAccurate"></param>
        /// <param name="ordertype"></param>
        /// <returns></returns>
        public DataTable GetQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer,int statisticType,
            string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate,
            bool ckbNum,
            int ordertype, string struseflag) {
            // Main ScanInfo query. The filters produce an inner "select * from ScanInfo where ..."
            // which, depending on statisticType, is wrapped as a subquery and then either renamed
            // column by column or grouped. The output aliases are the names GetQueryData_New
            // filters on (FID, OrginType, Barcode, batch, Amount and so on).
            string strSqlStr = "select * from ScanInfo  where 1=1 ";
            // The origin filter is shifted by one as in GetQueryData_New: 0 keeps every type, and
            // n keeps nOrginType n-1.
            if (originType > 0) strSqlStr = strSqlStr + " and nOrginType = " + ClsCommon.GetSqlString(originType - 1);
            // In exact mode cBarcode or cSelfID must equal the trimmed text; otherwise both are
            // tested with a contains LIKE.
            if (strBarcode.Length > 0 && !strBarcode.Equals("*")) {
                if (isAccurate) strSqlStr = strSqlStr + " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or cSelfID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                else strSqlStr = strSqlStr + " and (cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
            }
            if (strbatch.Length > 0 && !strbatch.Equals("*")) {
                if (isAccurate) strSqlStr = strSqlStr + " and cbatch = " + ClsCommon.GetSqlString(strbatch.Trim());
                else strSqlStr = strSqlStr + " and cbatch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
            }
            // Only "*" disables these filters; an empty string still adds an equality test against
            // the empty value.
            if (!strOPer.Equals("*")) strSqlStr = strSqlStr + " and cOperator = " + ClsCommon.GetSqlString(strOPer.Trim());
            if (!strBillno.Equals("*")) strSqlStr = strSqlStr + " and cBill = " + ClsCommon.GetSqlString(strBillno.Trim());
            if (!strColl.Equals("*")) strSqlStr = strSqlStr + " and cComrade = " + ClsCommon.GetSqlString(strColl.Trim());
            if (!strStock.Equals("*")) strSqlStr = strSqlStr + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
            // nChannel goes through getSqlNumber, so a non-numeric channel compares with NULL and
            // no row passes; nPort is quoted like text.
            if (!strChannel.Equals("*")) strSqlStr = strSqlStr + " and nChannel = " + getSqlNumber(strChannel.Trim());
            if (!strComport.Equals("*")) strSqlStr = strSqlStr + " and nPort = " + ClsCommon.GetSqlString(strComport.Trim());
            // The system number decides the time column for the date range. Systems 767, 757,
            // 9800, 9900, X7, X6 and 787 use cOPtime, and every other system uses dtReceive. This
            // list is longer than the one in GetQueryData_New, which checks only 767 and 757.
            if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo767) || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo757) || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800) || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9900) || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNoX7) || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNoX6) || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo787)) {
                if (!strFrom.Equals("*")) strSqlStr = strSqlStr + " and cOPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
                if (!strTo.Equals("*")) strSqlStr = strSqlStr + " and cOPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            else {
                // For dtReceive each bound is wrapped in parentheses; the 00:00:00 and 23:59:59
                // suffixes make each end inclusive for the whole day.
                if (!strFrom.Equals("*")) strSqlStr = strSqlStr + " and dtReceive>=(" + ClsCommon.GetSqlString(strFrom + " 00:00:00") + ")";
                if (!strTo.Equals("*")) strSqlStr = strSqlStr + " and dtReceive<=(" + ClsCommon.GetSqlString(strTo + " 23:59:59") + ")";
            }
            if (!struseflag.Equals("*")) strSqlStr = strSqlStr + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            if (savetype > 0) {
                if (savetype == 1) strSqlStr += " and cScanner ='N' ";
                if (savetype == 2) strSqlStr += " and cScanner ='Y' ";
            }
            // ckbNum drops rows whose own amount is zero before any grouping. The grouped cases
            // below also add a HAVING clause, so groups whose amounts cancel out are dropped too.
            if (ckbNum) strSqlStr += " and nAmount <> 0 ";
            // Any statisticType other than 0 to 4 matches no case. The method then returns the
            // plain filtered select * from ScanInfo, with raw column names and no ORDER BY.
            switch (statisticType) {
                case 1:
                    // Detail form: no grouping, only every ScanInfo column renamed to its alias.
                    // ordertype 1 sorts by ID; any other ordertype sorts by type, barcode, channel
                    // and port.
                    strSqlStr = " SELECT ID AS FID, nOrginType AS OrginType, nType AS Type, nSubType AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch, cScanner AS Scanner, nAmount AS Amount, nPrice AS Price, dtReceive AS Receive, cOPTime AS OPTime, nChannel AS Channel, nPort AS Port,  cBill AS Bill, cProductDate AS ProductDate, cExpireDate AS ExpireDate, cMachineNo AS MachineNo, cComrade AS Comrade, cOperator AS Operator, cStock AS Stock,cComradeName AS ComradeName, cOperatorName AS OperatorName, cStockName AS StockName,  cRemark1 AS Remark1, cRemark2 AS Remark2, cRemark3 AS Remark3, cQbarcode AS Qbarcode, cgoodsname AS goodsname, cspec AS spec, cunits AS units, nSumAmount AS SumAmount, bUseFlag AS UseFlag, bUpdateFlag AS UpdateFlag  from ( " + strSqlStr + ") a  ";
                    if (ordertype == 1) strSqlStr += "  order by ID ";
                    else strSqlStr += "  order by nType,cBarcode,nChannel,nPort ";
                    break;
                case 0:
                    // Finest summary: one row per type, origin type, self ID, barcode, channel,
                    // batch, scanner flag, machine, price and bill. Amount is the sum rounded to 2
                    // places. Columns outside the key take their maximum, so text such as remarks
                    // comes from whichever value sorts highest. Two rows of one key with amounts
                    // 1.5 and 2.25 give Amount 3.75.
                    strSqlStr = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch, cScanner AS Scanner, round(sum(nAmount),2) AS Amount, round(nPrice,2) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, nChannel AS Channel, max(nPort) AS Port,  cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, cMachineNo AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,  max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + strSqlStr + ") a GROUP BY nType, nOrginType, cSelfID, cBarcode, nChannel,  cbatch, cScanner, cMachineNo, nPrice, cBill ";
                    // With ckbNum, a group holding +3 and -3 passes the row-level nAmount <> 0
                    // test on both rows, but its sum is 0, so HAVING removes it.
                    if (ckbNum) strSqlStr += " having sum(nAmount) <> 0 ";
                    strSqlStr += " order by nType,nOrginType,cSelfID,cBarcode,nChannel,cbatch  ";
                    break;
                case 2:
                    // Coarser summary keyed by type, origin type, self ID, barcode, batch and
                    // bill. Rows scanned on different channels, ports, machines or prices merge
                    // into one. Price becomes the average rounded to 2 places, so prices 1.00 and
                    // 2.00 give 1.5; the scanner flag becomes its maximum.
                    strSqlStr = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch,  max(cScanner) AS Scanner, round(sum(nAmount),2) AS Amount, round(avg(nPrice),2) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,  max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + strSqlStr + ") a GROUP BY nType, nOrginType, cSelfID, cBarcode, cbatch, cBill ";
                    if (ckbNum) strSqlStr += " having sum(nAmount) <> 0 ";
                    strSqlStr += "  order by  nType,nOrginType,cSelfID,cBarcode,cbatch ";
                    break;
                case 3:
                    // Keyed by type, origin type, barcode, batch and bill only. Rows that share a
                    // barcode but carry different self IDs merge, and SelfID shows the highest
                    // one.
                    strSqlStr = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, max(cSelfID) AS SelfID, cBarcode AS Barcode, cbatch AS batch,  max(cScanner) AS Scanner, round(sum(nAmount),2) AS Amount, round(avg(nPrice),2) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock,max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,   max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + strSqlStr + ") a GROUP BY nType, nOrginType,  cBarcode, cbatch, cBill ";
                    if (ckbNum) strSqlStr += " having sum(nAmount) <> 0 ";
                    strSqlStr += "  order by  nType,nOrginType,cBarcode,cbatch ";
                    break;
                case 4:
                    // Mirror of the previous case, keyed on self ID instead of barcode. Rows with
                    // one self ID but different barcodes merge, and Barcode shows the highest one.
                    strSqlStr = " SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType, cSelfID AS SelfID, max(cBarcode) AS Barcode, cbatch AS batch,  max(cScanner) AS Scanner, round(sum(nAmount),2) AS Amount, round(avg(nPrice),2) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port,   cBill AS Bill, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo, max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock, max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName, max(cStockName) AS StockName,  max(cRemark1) AS Remark1, max(cRemark2) AS Remark2, max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag  from ( " + strSqlStr + ") a GROUP BY nType, nOrginType, cSelfID,  cbatch, cBill ";
                    if (ckbNum) strSqlStr += " having sum(nAmount) <> 0 ";
                    strSqlStr += "  order by  nType,nOrginType,cSelfID,cbatch ";
                    break;
            }
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }
        /// <summary>
        /// »ñµÃ²éÑ¯ÐéÄâ±í
        /// </summary>
        /// <param name="strFrom"></param>
        /// <param name="strTo"></param>
        /// <param name="strBarcode"></param>
        /// <param name="strOPer"></param>
        /// <param name="statisticType"></param>
        /// <param name="strBillno"></param>
        /// <param name="strColl"></param>
        /// <param name="strStock"></param>
        /// <param name="originType"></param>
        /// <param name="strChannel"></param>
        /// <param name="strComport"></param>
        /// <param name="savetype">±£´æ·½Ê½ 0:È«²¿£»1£ºÊÖ²Ù×÷£»2£ºÍ¼Æ¬É¨Ãè</param>
        /// <param name="isAccurate"></param>
        /// <param name="ordertype"></param>
        /// <returns></returns>
        public DataTable GetQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, int statisticType,
            string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate,
            int ordertype, string struseflag) {

            // Runs the main query with ckbNum false, so zero-amount rows and groups are kept.
            return GetQueryData(strFrom, strTo, strBarcode, strbatch, strOPer, statisticType,
            strBillno, strColl, strStock, originType, strChannel, strComport, savetype, isAccurate, false,
            ordertype, struseflag);
        }

        /// <summary>
        /// É¾³ýAll
        /// </summary>
        /// <returns></returns>
        public Boolean DeleteFlaseData() {
            string strSqlStr = "delete from ScanInfo  where 1>1 ";
            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }
        /// <summary>
        /// É¾³ýAll
        /// </summary>
        /// <returns></returns>
        public Boolean DeleteAllData() {
            // Every text filter is "*", originType is 0 and savetype is -1. No condition beyond
            // 1=1 is added, so the statement removes every ScanInfo row.
            return this.DeleteQueryData("*", "*", "*", "*", "*", "*", "*", "*", 0, "*", "*", -1, false, "*");
        }

        /// <summary>
        /// É¾³ýµ±Ç°¼Ç¼
        /// </summary>
        /// <param name="strBarcode"></param>
        /// <returns></returns>
        public Boolean DeleteQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate) {
            // Passes "*" as the use flag, so matching rows are deleted whatever their bUseFlag.
            return this.DeleteQueryData(strFrom, strTo, strBarcode, strbatch, strOPer, strBillno, strColl, strStock, originType, strChannel, strComport, savetype, isAccurate, "*");
        }

        /// <summary>
        /// É¾³ýµ±Ç°¼Ç¼
        /// </summary>
        /// <param name="strBarcode"></param>
        /// <returns></returns>
        public Boolean UpdateQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, string struseflag) {
            // Sets bUseFlag to 'Y' on every ScanInfo row matching the same filters DeleteQueryData
            // uses. Unlike in the queries, the batch filter is a contains LIKE even in exact mode.
            // Returns true once DataExecute returns; its result is not examined.
            string strSqlStr = "update  ScanInfo set bUseFlag='Y'  where 1=1 ";
            if (originType > 0) strSqlStr = strSqlStr + " and nOrginType = " + ClsCommon.GetSqlString(originType - 1);
            if (strBarcode.Length > 0 && !strBarcode.Equals("*")) {
                if (isAccurate) strSqlStr = strSqlStr + " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or cSelfID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                else strSqlStr = strSqlStr + " and (cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
            }
            if (strbatch.Length > 0 && !strbatch.Equals("*")) strSqlStr = strSqlStr + " and cbatch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
            if (!strOPer.Equals("*")) strSqlStr = strSqlStr + " and cOperator = " + ClsCommon.GetSqlString(strOPer.Trim());
            if (!strBillno.Equals("*")) strSqlStr = strSqlStr + " and cBill = " + ClsCommon.GetSqlString(strBillno.Trim());
            if (!strColl.Equals("*")) strSqlStr = strSqlStr + " and cComrade = " + ClsCommon.GetSqlString(strColl.Trim());
            if (!strStock.Equals("*")) strSqlStr = strSqlStr + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
            if (!strChannel.Equals("*")) strSqlStr = strSqlStr + " and nChannel = " + getSqlNumber(strChannel.Trim());
            if (!strComport.Equals("*")) strSqlStr = strSqlStr + " and nPort = " + ClsCommon.GetSqlString(strComport.Trim());
            // The date range here always bounds DTReceive, whatever the system number. On systems
            // whose queries use cOPtime, the same From and To values can select a different row
            // set here than in GetQueryData.
            if (!strFrom.Equals("*")) strSqlStr = strSqlStr + " and DTReceive>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            if (!strTo.Equals("*")) strSqlStr = strSqlStr + " and DTReceive<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            if (!struseflag.Equals("*")) strSqlStr = strSqlStr + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            if (savetype > 0) { if (savetype == 1) strSqlStr += " and cScanner ='N' "; if (savetype == 2) strSqlStr += " and cScanner ='Y' "; }
            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }
        /// <summary>
        /// É¾³ýµ±Ç°¼Ç¼
        /// </summary>
        /// <param name="strBarcode"></param>
        /// <returns></returns>
        public Boolean DeleteQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strBillno, string strColl, string strStock, int originType, string strChannel, string strComport, int savetype, bool isAccurate, string struseflag) {
            // Deletes rows matching the shared filter set. With every filter at "*", originType 0
            // and savetype outside 1 and 2, only 1=1 remains and ScanInfo is emptied. As in
            // UpdateQueryData, batch is always a contains match, and the method returns true once
            // DataExecute returns.
            string strSqlStr = "delete from ScanInfo  where 1=1 ";
            if (originType > 0) strSqlStr = strSqlStr + " and nOrginType = " + ClsCommon.GetSqlString(originType - 1);
            if (strBarcode.Length > 0 && !strBarcode.Equals("*")) {
                if (isAccurate) strSqlStr = strSqlStr + " and (cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or cSelfID=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                else strSqlStr = strSqlStr + " and (cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
            }
            if (strbatch.Length > 0 && !strbatch.Equals("*")) strSqlStr = strSqlStr + " and cbatch like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
            if (!strOPer.Equals("*")) strSqlStr = strSqlStr + " and cOperator = " + ClsCommon.GetSqlString(strOPer.Trim());
            if (!strBillno.Equals("*")) strSqlStr = strSqlStr + " and cBill = " + ClsCommon.GetSqlString(strBillno.Trim());
            if (!strColl.Equals("*")) strSqlStr = strSqlStr + " and cComrade = " + ClsCommon.GetSqlString(strColl.Trim());
            if (!strStock.Equals("*")) strSqlStr = strSqlStr + " and cStock = " + ClsCommon.GetSqlString(strStock.Trim());
            if (!strChannel.Equals("*")) strSqlStr = strSqlStr + " and nChannel = " + getSqlNumber(strChannel.Trim());
            if (!strComport.Equals("*")) strSqlStr = strSqlStr + " and nPort = " + ClsCommon.GetSqlString(strComport.Trim());
            if (!strFrom.Equals("*")) strSqlStr = strSqlStr + " and DTReceive>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            if (!strTo.Equals("*")) strSqlStr = strSqlStr + " and DTReceive<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            if (!struseflag.Equals("*")) strSqlStr = strSqlStr + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            if (savetype > 0) { if (savetype == 1) strSqlStr += " and cScanner ='N' "; if (savetype == 2) strSqlStr += " and cScanner ='Y' "; }
            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }
        public Boolean DeleteDatabyID(string ID) {
            // The ID goes through getSqlNumber. Numeric text deletes that one row; anything else
            // becomes ID = NULL and deletes nothing.
            string strSqlStr = "delete from ScanInfo  where ID =" + getSqlNumber(ID);
            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }
        /// <summary>
        ///8848»ñµÃ¿ÕË½ÈËÐÅÏ¢
        /// </summary>
        /// <returns></returns>
        public DataTable GetNullScanInfoData8848() {
            // Lists unfilled rows for the 8848 pass: each distinct port value, aliased cid, with
            // its barcode, taken from rows whose bUpdateFlag is 'N'. updateNullScanData8848 looks
            // up cid as a Goods cID.
            string strSqlStr = " select distinct nPort as cid,cBarcode  from ScanInfo  where bUpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }

        /// <summary>
        /// »ñµÃ¿ÕË½ÈËÐÅÏ¢
        /// </summary>
        /// <returns></returns>
        public DataTable GetNullScanInfoData2() {
            // Distinct self ID and barcode pairs of rows still flagged 'N'. Each pair is handled
            // once per pass, and the update that follows covers every row sharing that pair.
            string strSqlStr = " select distinct cSelfID,cBarcode  from ScanInfo  where bUpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }

        /// <summary>
        /// °´ÕÕ»õ¼Ç¸ùÉ¨Ãè50µÄ¸ñÊ½»ñµÃbarcode¶ÔÓ¦µÄÏûÏ¢
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getGoodsinfoData2(string barcode) {
            // Matches the code against either the Goods barcode or the goods ID. An empty code
            // adds no condition, so every Goods row comes back, and callers that read Rows[0] take
            // whichever row the query returns first.
            string strSqlStr = "select  cgoodsID,cbarcode,cgoodsname,cspec,cunits,famount,foutprice_1,foutprice_2 from Goods where 1=1 ";
            if (barcode.Length > 0)
                strSqlStr = strSqlStr + "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }

        /// <summary>
        /// °´ÕÕ»õ¼Ç¸ùÉ¨Ãè50µÄ¸ñÊ½»ñµÃbarcode¶ÔÓ¦µÄÏûÏ¢
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getGoodsinfoData2(string selfid,string barcode) {
            // Chooses the match rule from which codes are present. If both are present and equal,
            // either column may match (OR). If both are present and differ, both must match (AND).
            // If only a self ID is present, cgoodsID is matched. Otherwise, including when both
            // are empty, the barcode alone is compared. Self ID A1 with barcode 690 needs a Goods
            // row with cgoodsID A1 and cbarcode 690. The extra batch and date columns feed the
            // 9800 and 747 passes.
            string strSqlStr = "select  cgoodsID,cbarcode,cgoodsname,cspec,cunits,famount,foutprice_1,foutprice_2,cBatch,cProductDate,cExpireDate,cvender,cstock,corigin,cremark from Goods where 1=1 ";
            if (barcode.Length > 0 && selfid.Length>0)
            {
                if (barcode.Equals(selfid))
                    strSqlStr = strSqlStr + "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(selfid) + ") ";
                else
                    strSqlStr = strSqlStr + "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " and cgoodsID=" + ClsCommon.GetSqlString(selfid) + ") ";
            }
            else if (selfid.Length > 0 && barcode.Length == 0)
            {
                strSqlStr = strSqlStr + "and cgoodsID=" + ClsCommon.GetSqlString(selfid);


            }
            else
            {
                strSqlStr = strSqlStr + "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }

        /// <summary>
        /// °´ÕÕ»õ¼Ç¸ùÉ¨Ãè50µÄ¸ñÊ½»ñµÃbarcode¶ÔÓ¦µÄÏûÏ¢
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getGoodsinfoData8848(string id, string barcode) {
            // A non-empty id selects by the numeric Goods cID through getSqlNumber, so a
            // non-numeric id matches nothing. The barcode is tried against cbarcode or cgoodsID
            // only when id is empty.
            string strSqlStr = "select cgoodsID,cbarcode,cgoodsname,cspec,cunits,famount,foutprice_1,foutprice_2 from Goods where 1=1 ";
            if (id.Length > 0)
                strSqlStr = strSqlStr + "and cID=" + getSqlNumber(id);
            else
                strSqlStr = strSqlStr + "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }

        /// <summary>
        /// ÇåÍêºóÐ´Èë
        /// </summary>
        /// <returns></returns>
        public Boolean ClearUpdateFlag() {
            // Resets bUpdateFlag to 'N' on every ScanInfo row. All rows then become candidates
            // again for the updateNullScanData passes and the name fills, which only touch rows
            // still at 'N'.
            string strSqlStr = " update  ScanInfo set bUpdateFlag='N' ";
            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }

        /// <summary>
        /// ÇåÍêºóÐ´Èë
        /// </summary>
        /// <returns></returns>
        public Boolean UpdateNullScanInfo(string querybarcode, string queryselfid, string Qbarcode,
            string sefid, string goodsname, string spec, string unit, double stockqty
       ) {
            // Writes looked-up product details into unfilled rows and marks them done with
            // bUpdateFlag 'Y', so later passes skip them. IIf keeps an existing self ID and writes
            // sefid only where cSelfID is null or empty. cQbarcode, name, spec, units and
            // nSumAmount are always overwritten.
            string strSqlStr = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID='',"
            + ClsCommon.GetSqlString(sefid) + ",cSelfID) ,cQbarcode=" + ClsCommon.GetSqlString(Qbarcode)
            + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname)
            + ",cspec=" + ClsCommon.GetSqlString(spec)
            + ",cunits=" + ClsCommon.GetSqlString(unit)
            + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty);

            if (querybarcode.Equals("6921748043118")) querybarcode = "6921748043118";

            // Rows are chosen by barcode plus self ID. Rows with a null self ID also qualify. With
            // an empty barcode, only rows without a barcode qualify.
            if (querybarcode.Length > 0)
                strSqlStr = strSqlStr +
                " where bUpdateFlag='N' and cBarcode=" + ClsCommon.GetSqlString(querybarcode)
                + "and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ";
            else
                strSqlStr = strSqlStr +
                " where bUpdateFlag='N' and (cBarcode is null or cBarcode='') and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ";

            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }

        /// <summary>
        /// ÇåÍêºóÐ´Èë
        /// </summary>
        /// <returns></returns>
        public Boolean UpdateNullScanInfo9800(string querybarcode, string queryselfid, string Qbarcode,
            string sefid, string goodsname, string spec, string unit, double stockqty, string batch, string productdate, string expiredate
       ) {
            // Same row selection and self-ID rule as UpdateNullScanInfo, but it also overwrites
            // cBatch, cProductDate and cExpireDate with the values passed in, empty strings
            // included. The two branches differ only in the WHERE clause: a non-empty querybarcode
            // matches that barcode, and an empty one matches rows without a barcode.
            string strSqlStr;
            if (querybarcode.Length > 0)
                strSqlStr = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID='',"
            + ClsCommon.GetSqlString(sefid) + ",cSelfID) ,cQbarcode=" + ClsCommon.GetSqlString(Qbarcode)
            + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname)
            + ",cspec=" + ClsCommon.GetSqlString(spec)
            + ",cunits=" + ClsCommon.GetSqlString(unit)
            + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) 
            + ",cBatch=" + ClsCommon.GetSqlString(batch)
            + ",cProductDate=" + ClsCommon.GetSqlString(productdate) 
            + ",cExpireDate=" + ClsCommon.GetSqlString(expiredate) +
                " where bUpdateFlag='N' and cBarcode=" + ClsCommon.GetSqlString(querybarcode)
                + "and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ";
            else
                strSqlStr = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID='',"
            + ClsCommon.GetSqlString(sefid) + ",cSelfID) ,cQbarcode=" + ClsCommon.GetSqlString(Qbarcode)
            + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname)
            + ",cspec=" + ClsCommon.GetSqlString(spec)
            + ",cunits=" + ClsCommon.GetSqlString(unit)
            + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty)
            + ",cBatch=" + ClsCommon.GetSqlString(batch)
            + ",cProductDate=" + ClsCommon.GetSqlString(productdate)
            + ",cExpireDate=" + ClsCommon.GetSqlString(expiredate) +
                " where bUpdateFlag='N' and (cBarcode is null or cBarcode='') and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ";

            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }

        /// <summary>
        /// ÇåÍêºóÐ´Èë
        /// </summary>
        /// <returns></returns>
        public Boolean UpdateNullScanInfo747(string querybarcode, string queryselfid, string Qbarcode,
            string sefid, string goodsname, string spec, string unit, double stockqty, double foutprice_1, string batch, string productdate, string expiredate
       ) {
            // Like UpdateNullScanInfo9800, and it also sets nPrice to foutprice_1. The scanned
            // price is replaced by whatever price the caller passes, 0 included.
            string strSqlStr;
            if (querybarcode.Length > 0)
                strSqlStr = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID='',"
            + ClsCommon.GetSqlString(sefid) + ",cSelfID) ,cQbarcode=" + ClsCommon.GetSqlString(Qbarcode)
            + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname)
            + ",cspec=" + ClsCommon.GetSqlString(spec)
            + ",cunits=" + ClsCommon.GetSqlString(unit)
            + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty)
            + ", nPrice=" + ClsCommon.GetSqlString(foutprice_1)
            + ",cBatch=" + ClsCommon.GetSqlString(batch)
            + ",cProductDate=" + ClsCommon.GetSqlString(productdate)
            + ",cExpireDate=" + ClsCommon.GetSqlString(expiredate) +
                " where bUpdateFlag='N' and cBarcode=" + ClsCommon.GetSqlString(querybarcode)
                + "and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ";
            else
                strSqlStr = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID='',"
            + ClsCommon.GetSqlString(sefid) + ",cSelfID) ,cQbarcode=" + ClsCommon.GetSqlString(Qbarcode)
            + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname)
            + ",cspec=" + ClsCommon.GetSqlString(spec)
            + ",cunits=" + ClsCommon.GetSqlString(unit)
            + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty)
            + ", nPrice=" + ClsCommon.GetSqlString(foutprice_1)
            + ",cBatch=" + ClsCommon.GetSqlString(batch)
            + ",cProductDate=" + ClsCommon.GetSqlString(productdate)
            + ",cExpireDate=" + ClsCommon.GetSqlString(expiredate) +
                " where bUpdateFlag='N' and (cBarcode is null or cBarcode='') and (cSelfID is null or cSelfID= " + ClsCommon.GetSqlString(queryselfid) + ") ";

            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }
        /// <summary>
        /// 8848ÇåÍêºóÐ´Èë
        /// </summary>
        /// <returns></returns>
        public Boolean UpdateNullScanInfo8848(string querybarcode, string queryid, string Qbarcode,
            string sefid, string goodsname, string spec, string unit, double stockqty
       ) {
            // Unlike the other fill updates, cSelfID is overwritten with sefid even when it
            // already has a value. A non-empty queryid selects rows by nPort; otherwise
            // querybarcode is matched against either cbarcode or cSelfID. Only rows still at
            // bUpdateFlag 'N' change.
            string strSqlStr = " update  ScanInfo set bUpdateFlag='Y', cSelfID=" + ClsCommon.GetSqlString(sefid) 
            + ",cQbarcode=" + ClsCommon.GetSqlString(Qbarcode)
            + ",cgoodsname=" + ClsCommon.GetSqlString(goodsname)
            + ",cspec=" + ClsCommon.GetSqlString(spec)
            + ",cunits=" + ClsCommon.GetSqlString(unit)
            + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty)
            + " where bUpdateFlag='N' ";

            if (queryid.Length > 0)
                strSqlStr = strSqlStr + "and nPort=" + ClsCommon.GetSqlString(queryid);
            else
                strSqlStr = strSqlStr + "and (cbarcode=" + ClsCommon.GetSqlString(querybarcode)
                     + " or cSelfID=" + ClsCommon.GetSqlString(querybarcode) + ") ";

            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }


        /// <summary>
        /// ÇåÍêºóÐ´Èë
        /// </summary>
        /// <returns></returns>
        public Boolean UpdateUseFlagbyID(string ID) {
            // Marks one row's bUseFlag as 'Y'. Non-numeric ID text becomes NULL through
            // getSqlNumber, and no row changes.
            string strSqlStr = "update  ScanInfo set bUseFlag='Y'  where ID =" + getSqlNumber(ID);
            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }

        /// <summary>
        /// °´ÕÕ»õ¼Ç¸ùÉ¨Ãè50µÄ¸ñÊ½»ñµÃbarcode¶ÔÓ¦µÄÏûÏ¢
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getDBGoodsinfoData(string barcode) {
            // Looks a code up through ClsGlobal.objDataConnect, using the goods SQL from a fresh
            // ClsFileFormatControl with an empty self ID and an empty third argument. That
            // DataQuery returns a DataSet. A null result is passed on as null, which the
            // updateNullScanData passes skip so the row stays unfilled; otherwise the first table
            // is returned.
            ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();
            string strSqlStr = objFileFormatControl.getGOODSSQLCommand(barcode, string.Empty, string.Empty);
            DataSet DS = ClsGlobal.objDataConnect.DataQuery(strSqlStr);
            if (DS == null) return null;
            return DS.Tables[0];
        }

        /// <summary>
        /// °´ÕÕ»õ¼Ç¸ùÉ¨Ãè50µÄ¸ñÊ½»ñµÃbarcode¶ÔÓ¦µÄÏûÏ¢
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getDBGoodsinfoData(string selfid, string barcode) {
            ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();
            // Same lookup, with the self ID passed as the second argument to getGOODSSQLCommand.
            string strSqlStr = objFileFormatControl.getGOODSSQLCommand(barcode, selfid, string.Empty);
            DataSet DS = ClsGlobal.objDataConnect.DataQuery(strSqlStr);
            if (DS == null) return null;
            return DS.Tables[0];
        }

        /// <summary>
        /// ¸üÐÂ¿ÕÊý¾Ý
        /// </summary>
        /// <param name="isLocal"></param>
        /// <returns></returns>
        public Boolean updateNullScanData(bool isLocal) {
            // Fills product details for rows still flagged 'N'. For each distinct self ID and
            // barcode pair, the lookup code is the barcode, or the self ID when the barcode is
            // empty. isLocal picks the Goods table on objTempDataConnect or the goods query
            // through objDataConnect. Returns true whether or not any product was found.
            DataTable dt_nullInfo = this.GetNullScanInfoData2();
            if (dt_nullInfo.Rows.Count > 0) {
                DataTable dt_Goods;
                string strGoodsID, strBarcode, strQBarcode, strGoodsname, strSpec, strUnits, stramount;
                Double dblAmount;

                foreach (DataRow row in dt_nullInfo.Rows) {
                    strBarcode = row["cBarcode"].ToString();
                    // A pair with an empty barcode and self ID A1 looks up A1. A pair with barcode
                    // 690 and self ID A1 looks up 690 and ignores A1.
                    if (strBarcode.Length == 0) strBarcode = row["cSelfID"].ToString();

                    if (isLocal)
                        dt_Goods = this.getGoodsinfoData2(strBarcode);
                    else
                        dt_Goods = this.getDBGoodsinfoData(strBarcode);

                    // A failed central query leaves the row unfilled for the next run.
                    if (dt_Goods == null) continue;
                    // Only the first matching Goods row is used. A famount that does not parse, an
                    // empty or NULL cell included, becomes 0. An empty goods ID or barcode falls
                    // back to the lookup code.
                    if (dt_Goods.Rows.Count > 0) {
                        strGoodsID = dt_Goods.Rows[0]["cgoodsID"].ToString();
                        strGoodsname = dt_Goods.Rows[0]["cgoodsname"].ToString();
                        strQBarcode = dt_Goods.Rows[0]["cbarcode"].ToString();
                        strSpec = dt_Goods.Rows[0]["cspec"].ToString();
                        strUnits = dt_Goods.Rows[0]["cunits"].ToString();
                        stramount = dt_Goods.Rows[0]["famount"].ToString();
                        try {
                            dblAmount = Double.Parse(stramount);
                        } catch {
                            dblAmount = 0;
                        }

                        if (strGoodsID.Length == 0) strGoodsID = strBarcode;
                        if (strQBarcode.Length == 0) strQBarcode = strBarcode;
                    }
                    else {
                        // No product was found, so the lookup code stands in for goods ID and
                        // barcode, and the descriptive fields are blanked. The update below still
                        // sets bUpdateFlag 'Y', so the pair is not tried again until
                        // ClearUpdateFlag runs.
                        strGoodsID = strBarcode;
                        strQBarcode = strBarcode;
                        strGoodsname = string.Empty;
                        strSpec = string.Empty;
                        strUnits = string.Empty;
                        dblAmount = 0;
                    }



                    // The WHERE keys are the pair's stored barcode and self ID, not the lookup
                    // code, so a row with an empty barcode is reached through the empty-barcode
                    // branch of UpdateNullScanInfo.
                    this.UpdateNullScanInfo(row["cBarcode"].ToString(), row["cSelfID"].ToString(),
                        strQBarcode, strGoodsID, strGoodsname, strSpec, strUnits, dblAmount);
                }
            }
            return true;
        }

        /// <summary>
        /// ¸üÐÂ¿ÕÊý¾Ý
        /// </summary>
        /// <param name="isLocal"></param>
        /// <returns></returns>
        public Boolean updateNullScanData767(bool isLocal) {
            // Variant that looks Goods up with both self ID and barcode, using the match rules of
            // getGoodsinfoData2(selfid, barcode) or of the objDataConnect goods query.
            DataTable dt_nullInfo = this.GetNullScanInfoData2();
            if (dt_nullInfo.Rows.Count > 0) {
                DataTable dt_Goods;
                string strGoodsID, strBarcode, strselfid, strQBarcode, strGoodsname, strSpec, strUnits, stramount;
                Double dblAmount;

                foreach (DataRow row in dt_nullInfo.Rows) {
                    strBarcode = row["cBarcode"].ToString();

                    strselfid = row["cSelfID"].ToString();
                    if (isLocal)
                        dt_Goods = this.getGoodsinfoData2(strselfid, strBarcode);
                    else
                        dt_Goods = this.getDBGoodsinfoData(strselfid, strBarcode);

                    // A failed central query leaves the row unfilled for the next run.
                    if (dt_Goods == null) continue;
                    // Unlike updateNullScanData, empty cgoodsID or cbarcode values from Goods are
                    // passed on as they are, without falling back to the scanned code.
                    if (dt_Goods.Rows.Count > 0) {
                        strGoodsID = dt_Goods.Rows[0]["cgoodsID"].ToString();
                        strGoodsname = dt_Goods.Rows[0]["cgoodsname"].ToString();
                        strQBarcode = dt_Goods.Rows[0]["cbarcode"].ToString();
                        strSpec = dt_Goods.Rows[0]["cspec"].ToString();
                        strUnits = dt_Goods.Rows[0]["cunits"].ToString();
                        stramount = dt_Goods.Rows[0]["famount"].ToString();
                        try {
                            dblAmount = Double.Parse(stramount);
                        } catch {
                            dblAmount = 0;
                        }
                    }
                    else {
                        // On a miss the scanned barcode, which may be empty, stands in for goods
                        // ID and barcode, and the row is still marked done.
                        strGoodsID = strBarcode;
                        strQBarcode = strBarcode;
                        strGoodsname = string.Empty;
                        strSpec = string.Empty;
                        strUnits = string.Empty;
                        dblAmount = 0;
                    }



                    this.UpdateNullScanInfo(row["cBarcode"].ToString(), strselfid,
                        strQBarcode, strGoodsID, strGoodsname, strSpec, strUnits, dblAmount);
                }
            }
            return true;
        }

        /// <summary>
        /// ¸üÐÂ¿ÕÊý¾Ý
        /// </summary>
        /// <param name="isLocal"></param>
        /// <returns></returns>
        public Boolean updateNullScanData9800(bool isLocal) {
            // Variant that also copies batch, production date and expiry date from Goods. The self
            // ID used for the lookup may be shortened first, while the update still keys on the
            // full stored self ID.
            DataTable dt_nullInfo = this.GetNullScanInfoData2();
            if (dt_nullInfo.Rows.Count > 0) {
                DataTable dt_Goods;
                string strGoodsID, strBarcode, strselfid, strQBarcode, strGoodsname, strSpec, strUnits, stramount;
                Double dblAmount;
                string cBatch, cProductDate, cExpireDate, cselfid;
                foreach (DataRow row in dt_nullInfo.Rows) {
                    strBarcode = row["cBarcode"].ToString();

                    strselfid = row["cSelfID"].ToString();
                    cselfid = strselfid;

                    // When ClsGlobal.defaultUnionBarcodeRightCutNum is positive and the self ID is
                    // longer than it, that many characters are cut from the right before the
                    // lookup. A cut of 4 turns ABC12345 into ABC1, while a self ID of exactly 4
                    // characters is left whole.
                    if (ClsGlobal.defaultUnionBarcodeRightCutNum > 0 && strselfid.Length > ClsGlobal.defaultUnionBarcodeRightCutNum)
                        cselfid = strselfid.Substring(0, strselfid.Length - ClsGlobal.defaultUnionBarcodeRightCutNum);
                    if (isLocal)
                        dt_Goods = this.getGoodsinfoData2(cselfid, strBarcode);
                    else
                        dt_Goods = this.getDBGoodsinfoData(cselfid, strBarcode);

                    // A failed central query leaves the row unfilled for the next run.
                    if (dt_Goods == null) continue;
                    if (dt_Goods.Rows.Count > 0) {
                        strGoodsID = dt_Goods.Rows[0]["cgoodsID"].ToString();
                        strGoodsname = dt_Goods.Rows[0]["cgoodsname"].ToString();
                        strQBarcode = dt_Goods.Rows[0]["cbarcode"].ToString();
                        strSpec = dt_Goods.Rows[0]["cspec"].ToString();
                        strUnits = dt_Goods.Rows[0]["cunits"].ToString();
                        stramount = dt_Goods.Rows[0]["famount"].ToString();
                        // Batch and dates come from the first Goods row and replace the scanned
                        // values in ScanInfo.
                        cBatch = dt_Goods.Rows[0]["cBatch"].ToString();
                        cProductDate = dt_Goods.Rows[0]["cProductDate"].ToString();
                        cExpireDate = dt_Goods.Rows[0]["cExpireDate"].ToString();
                        try {
                            dblAmount = Double.Parse(stramount);
                        } catch {
                            dblAmount = 0;
                        }

                        if (strGoodsID.Length == 0) strGoodsID = strBarcode;
                        if (strQBarcode.Length == 0) strQBarcode = strBarcode;
                    }
                    else {
                        strGoodsID = strBarcode;
                        strQBarcode = strBarcode;
                        strGoodsname = string.Empty;
                        strSpec = string.Empty;
                        strUnits = string.Empty;
                        // On a miss, batch and both dates are passed as empty strings.
                        // UpdateNullScanInfo9800 writes them, which clears the scanned values.
                        cBatch = string.Empty;
                        cProductDate = string.Empty;
                        cExpireDate = string.Empty;
                        dblAmount = 0;
                    }



                    this.UpdateNullScanInfo9800(row["cBarcode"].ToString(), strselfid,
                        strQBarcode, strGoodsID, strGoodsname, strSpec, strUnits, dblAmount,
                        cBatch, cProductDate, cExpireDate);
                }
            }
            return true;
        }

        //747
        /// <summary>
        /// ¸üÐÂ¿ÕÊý¾Ý
        /// </summary>
        /// <param name="isLocal"></param>
        /// <returns></returns>
        public Boolean updateNullScanData747(bool isLocal) {
            // Variant of updateNullScanData767 that also copies batch, dates and the Goods price
            // foutprice_1 into the row.
            DataTable dt_nullInfo = this.GetNullScanInfoData2();
            if (dt_nullInfo.Rows.Count > 0) {
                DataTable dt_Goods;
                string strGoodsID, strBarcode, strselfid, strQBarcode, strGoodsname, strSpec, strUnits, stramount, foutprice_1;
                Double dblAmount;
                double foutprice_1__;
                string cBatch, cProductDate, cExpireDate;
                foreach (DataRow row in dt_nullInfo.Rows) {
                    strBarcode = row["cBarcode"].ToString();

                    strselfid = row["cSelfID"].ToString();
                    if (isLocal)
                        dt_Goods = this.getGoodsinfoData2(strselfid, strBarcode);
                    else
                        dt_Goods = this.getDBGoodsinfoData(strselfid, strBarcode);

                    // A failed central query leaves the row unfilled for the next run.
                    if (dt_Goods == null) continue;
                    if (dt_Goods.Rows.Count > 0) {

                        strGoodsID = dt_Goods.Rows[0]["cgoodsID"].ToString();
                        strGoodsname = dt_Goods.Rows[0]["cgoodsname"].ToString();
                        strQBarcode = dt_Goods.Rows[0]["cbarcode"].ToString();
                        strSpec = dt_Goods.Rows[0]["cspec"].ToString();
                        strUnits = dt_Goods.Rows[0]["cunits"].ToString();
                        stramount = dt_Goods.Rows[0]["famount"].ToString();
                        cBatch = dt_Goods.Rows[0]["cBatch"].ToString();
                        cProductDate = dt_Goods.Rows[0]["cProductDate"].ToString();
                        cExpireDate = dt_Goods.Rows[0]["cExpireDate"].ToString();
                        foutprice_1 = dt_Goods.Rows[0]["foutprice_1"].ToString();
                        try {
                            dblAmount = Double.Parse(stramount);
                        } catch {
                            dblAmount = 0;
                        }

                        // A price that does not parse becomes 0, and a miss also gives 0.
                        // UpdateNullScanInfo747 writes that value into nPrice either way.
                        try {
                            foutprice_1__ = Double.Parse(foutprice_1);
                        } catch {
                            foutprice_1__ = 0;
                        }

                        if (strGoodsID.Length == 0) strGoodsID = strBarcode;
                        if (strQBarcode.Length == 0) strQBarcode = strBarcode;
                    }
                    else {
                        strGoodsID = strBarcode;
                        strQBarcode = strBarcode;
                        strGoodsname = string.Empty;
                        strSpec = string.Empty;
                        strUnits = string.Empty;
                        cBatch = string.Empty;
                        cProductDate = string.Empty;
                        cExpireDate = string.Empty;
                        dblAmount = 0;
                        foutprice_1__ = 0;
                    }



                    this.UpdateNullScanInfo747(row["cBarcode"].ToString(), strselfid,
                        strQBarcode, strGoodsID, strGoodsname, strSpec, strUnits, dblAmount, foutprice_1__,
                        cBatch, cProductDate, cExpireDate);
                }
            }
            return true;
        }
        /// <summary>
        /// 8848¸üÐÂ¿ÕÊý¾Ý
        /// </summary>
        /// <returns></returns>
        public Boolean updateNullScanData8848() {
            // Pass keyed by port. Each distinct port (cid) of an unfilled row is looked up as a
            // Goods cID in the table on objTempDataConnect, and the barcode is used instead when
            // the port is empty. Results go through UpdateNullScanInfo8848, which selects rows by
            // nPort when cid is set.
            DataTable dt_nullInfo = this.GetNullScanInfoData8848();
            if (dt_nullInfo.Rows.Count > 0) {
                DataTable dt_Goods;
                string strGoodsID, strBarcode, strselfid, strQBarcode, strGoodsname, strSpec, strUnits, stramount;
                Double dblAmount;

                foreach (DataRow row in dt_nullInfo.Rows) {
                    strBarcode = row["cBarcode"].ToString();

                    strselfid = row["cid"].ToString();
                    dt_Goods = this.getGoodsinfoData8848(strselfid, strBarcode);

                    // Same first-row, parse and fallback rules as updateNullScanData.
                    if (dt_Goods.Rows.Count > 0) {
                        strGoodsID = dt_Goods.Rows[0]["cgoodsID"].ToString();
                        strGoodsname = dt_Goods.Rows[0]["cgoodsname"].ToString();
                        strQBarcode = dt_Goods.Rows[0]["cbarcode"].ToString();
                        strSpec = dt_Goods.Rows[0]["cspec"].ToString();
                        strUnits = dt_Goods.Rows[0]["cunits"].ToString();
                        stramount = dt_Goods.Rows[0]["famount"].ToString();
                        try {
                            dblAmount = Double.Parse(stramount);
                        } catch {
                            dblAmount = 0;
                        }

                        if (strGoodsID.Length == 0) strGoodsID = strBarcode;
                        if (strQBarcode.Length == 0) strQBarcode = strBarcode;
                    }
                    else {
                        strGoodsID = strBarcode;
                        strQBarcode = strBarcode;
                        strGoodsname = string.Empty;
                        strSpec = string.Empty;
                        strUnits = string.Empty;
                        dblAmount = 0;
                    }



                    // The port goes in as queryid, so the update selects rows by nPort; the
                    // barcode decides the rows only when the port is empty.
                    this.UpdateNullScanInfo8848(strBarcode, strselfid,
                        strQBarcode, strGoodsID, strGoodsname, strSpec, strUnits, dblAmount);
                }
            }
            return true;
        }


        /// <summary>
        /// ¸üÐÂ¿ÕÊý¾Ý
        /// </summary>
        /// <param name="isLocal"></param>
        /// <returns></returns>
        public Boolean updateScanData(bool isLocal, string filetype, string sourcecodefield, string sourcenamefield, string codefieldname, string namefieldname) {
            // Generic name fill. Column names are concatenated into the SQL as given, so
            // codefieldname and namefieldname must be ScanInfo column names. Only distinct codes
            // that are neither null nor empty, on rows still flagged 'N', are looked up.
            string strSqlStr = " select distinct " + codefieldname + "  from ScanInfo  where bUpdateFlag='N' and " + codefieldname + " is not null and " + codefieldname + "<>''";
            DataTable dt_nullInfo = ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
            ClsDataOPControl objDataOPControl = new ClsDataOPControl();
            if (dt_nullInfo.Rows.Count > 0) {
                DataTable dtSource;
                string strBarcode;
                string scanvalue;

                foreach (DataRow row in dt_nullInfo.Rows) {
                    scanvalue = row[codefieldname].ToString();

                    // Each code is fetched through ClsDataOPControl.getDatas from the source named
                    // by filetype, matching on sourcecodefield. The first returned row's
                    // sourcenamefield becomes the name.
                    dtSource = objDataOPControl.getDatas(filetype, isLocal, sourcecodefield, scanvalue);

                    // A code with no source row leaves its rows untouched. The update requires
                    // bUpdateFlag 'N' and does not change the flag, so it reaches a row only
                    // before a goods pass marks it 'Y'. It writes the same name into every
                    // unfilled row carrying that code.
                    if (dtSource != null && dtSource.Rows.Count > 0) {
                        strBarcode = dtSource.Rows[0][sourcenamefield].ToString();
                        strSqlStr = " update ScanInfo set  " + namefieldname + "=" + ClsCommon.GetSqlString(strBarcode) + " where bUpdateFlag='N' and " + codefieldname + "= " + ClsCommon.GetSqlString(scanvalue);
                        ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// ¸üÐÂ¿ÕÊý¾Ý
        /// </summary>
        /// <param name="isLocal"></param>
        /// <returns></returns>
        public Boolean updateScanDataComrade(bool isLocal, string codefieldname, string namefieldname) {
            // Resolves names for a code column whose source table depends on the row's origin
            // type. SubType is the constant 1, so only a change of nOrginType triggers a new table
            // choice, and ordering by nOrginType keeps the rows of one type together. Unlike
            // updateScanData, empty codes are not excluded here.
            string strSqlStr = " select distinct nOrginType as  DataType,1 as SubType, " + codefieldname + "  from ScanInfo  where bUpdateFlag='N' and " + codefieldname + " is not null order by nOrginType ";
            DataTable dt_nullInfo = ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
            DataTable dtSource = null;
            ClsDataOPControl objDataOPControl = new ClsDataOPControl();
            if (dt_nullInfo != null && dt_nullInfo.Rows.Count > 0) {
                // lasttype and lastsubtype start at -1, so the first row of type 0 or 1 picks its
                // table.
                int type, subtype, lasttype = -1, lastsubtype = -1;
                string strBarcode;
                string scanvalue;
                string tableName = string.Empty;
                string codefiled = string.Empty;
                string namefield = string.Empty;

                foreach (DataRow row in dt_nullInfo.Rows) {
                    scanvalue = row[codefieldname].ToString();
                    // nOrginType must be non-null on unfilled rows, because int.Parse of an empty
                    // cell throws and ends the whole pass.
                    type = int.Parse(row["DataType"].ToString());
                    subtype = int.Parse(row["SubType"].ToString());
                    // The source table is picked again only when the type changes. Type 0 reads
                    // the vendor file with cvendorID and cvendorname; type 1 reads the customer
                    // file with ccustomerID and ccustomername.
                    if (!type.Equals(lasttype) || !subtype.Equals(lastsubtype)) {
                        tableName = string.Empty;

                        switch (type) {
                            case 0: tableName = ClsFileFormatControl.FILEVENDOR; codefiled = "cvendorID"; namefield = "cvendorname"; break;
                            case 1: tableName = ClsFileFormatControl.FILECUSTOMER; codefiled = "ccustomerID"; namefield = "ccustomername"; break;
                            default:
                                // continue here moves on to the next data row. lasttype is not
                                // updated, so each later row of such a type enters this switch
                                // again and is skipped as well. Types other than 0 and 1 get no
                                // name.
                                continue;
                        }
                        lasttype = type;
                        lastsubtype = subtype;
                    }




                    dtSource = objDataOPControl.getDatas(tableName, isLocal, codefiled, scanvalue);

                    if (dtSource != null && dtSource.Rows.Count > 0) {
                        strBarcode = dtSource.Rows[0][namefield].ToString();
                        // The update also requires nOrginType to equal the row's type. A code used
                        // for a vendor under type 0 and for a customer under type 1 is therefore
                        // named from the matching table for each.
                        strSqlStr = " update ScanInfo set  " + namefieldname + "=" + ClsCommon.GetSqlString(strBarcode) + " where bUpdateFlag='N' and nOrginType=" + ClsCommon.GetSqlString(type) + "  and " + codefieldname + "= " + ClsCommon.GetSqlString(scanvalue);
                        ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Ò©Æ·ÅÌµã
        /// </summary>
        /// <returns></returns>
        public DataTable getqryTakeStock() {
            // Reads the qryTakeStock view, ordered by origin type, self ID, barcode and batch.
            string strSqlStr = "select * from qryTakeStock  order by OrginType,SelfID,Barcode,batch ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }


        /// <summary>
        /// Splits one fixed-width record into fields. fieldlen gives each field's width in order,
        /// and fields are cut one after another from position 0 and trimmed. For null or empty data
        /// or an empty width list it returns 0 and leaves values untouched. Otherwise values is
        /// replaced by a new array of fieldlen.Length entries, and that count is returned.
        /// </summary>
        public int GetDataFormatDatas(int[] fieldlen, string strData, ref string[] values) {
            if (strData == null || strData.Length == 0) return 0;
            if (fieldlen.Length == 0) return 0; //µÃµ½×Ö¶Î³¤¶È

            values = new string[fieldlen.Length]; //¼ÇÂ¼¸öÊý£¬¸ù¾Ý×Ö¶Î³¤¶È
            int flag = 0; //¼ÇÂ¼Éú³ÉµÄ¼ÇÂ¼¸öÊý
            int fieldlenth = 0; //¼ÇÂ¼×Ö¶Î³¤¶È
            int startpos = 0;
            flag = 0;
            startpos = 0; //¼ÇÂ¼¿ªÊ¼¶ÁÈ¡×Ö·ûµÄÎ»ÖÃ

            for (int i = 0; i < fieldlen.Length; i++) {
                fieldlenth = fieldlen[i];
                // Widths {3, 5} with data "AB 12345X" give "AB" (from "AB ") and "12345", and the
                // trailing X is not read. What comes back when fewer characters remain than a
                // width is decided by ClsBitDataControl.getSubString.
                string temp = ClsBitDataControl.getSubString(strData, startpos, fieldlenth);//ÈôÊ£ÓàµÄ×Ö¶ÎÊý¾Ý¸öÊýÐ¡ÓÚ£¬¸Ã×Ö¶ÎµÄ³¤¶È
                temp = temp.Trim(); //È¥³ý¿Õ¸ñ
                values[flag] = temp;

                startpos = startpos + fieldlenth;
                flag = flag + 1;
            }

            // flag advances once per width, so the return value equals fieldlen.Length.
            return flag;
        }

        public Boolean DeleteGoods() {
            // Empties the Goods table on objTempDataConnect. Until it is refilled, the local
            // lookups in getGoodsinfoData2, getGoodsinfoData and the 8848 pass find nothing.
            string strSqlStr = "delete from Goods ";
            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }
        /// <summary>
        /// »ñµÃ²éÑ¯ÐéÄâ±í
        /// </summary>
        /// <param name="strBarcode"></param>
        /// <param name="strName"></param>
        /// <param name="isAccurate"></param>
        /// <returns></returns>
        public DataTable GetQueryData(string strBarcode, string strName, bool isAccurate) {
            //ÍË»õÏÔÊ¾¹Ì¶¨Ãû×Ö
            string strSqlStr = " select cSelfID as SelfID,max(cBarcode) as Barcode,cbatch as batch,sum(nAmount) as Amount,round(avg(nPrice),2) as Price,max(dtReceive) as Receive,max(cOPTime) as OPTime, max(cgoodsname) as goodsname,max(cspec) as spec ,max(nSumAmount) as SumAmount from ScanInfo  where 1=1 ";
            // Summary keyed by self ID, barcode and batch: amounts are summed, price is averaged
            // and rounded to 2 places, and other columns take their maximum. The barcode is tested
            // on cBarcode only, not on cSelfID as in the main query. The goods name is tested by
            // exact equality or by contains. An empty string or "*" skips either filter.
            if (strBarcode.Length > 0 && !strBarcode.Equals("*")) {
                if (isAccurate) strSqlStr = strSqlStr + " and cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim());
                else strSqlStr = strSqlStr + " and cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
            }
            if (strName.Length > 0 && !strName.Equals("*")) {
                if (isAccurate) strSqlStr = strSqlStr + " and cgoodsname = " + ClsCommon.GetSqlString(strName.Trim());
                else strSqlStr = strSqlStr + " and cgoodsname like " + ClsCommon.GetSqlString("%" + strName.Trim() + "%");
            }
            // Rows are grouped by the raw cBarcode, so max(cBarcode) equals the group's own
            // barcode.
            strSqlStr = strSqlStr + "   group by cSelfID,cBarcode,cbatch ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }

        /// <summary>
        /// »ñµÃ²éÑ¯ÐéÄâ±í
        /// </summary>
        /// <returns></returns>
        public DataTable GetQuerySelfIDGroupData() {
            //ÍË»õÏÔÊ¾¹Ì¶¨Ãû×Ö
            string strSqlStr = " select cSelfID as SelfID,'' as Barcode,''as batch,sum(nAmount) as Amount,round(avg(nPrice),2) as Price,max(dtReceive) as Receive,max(cOPTime) as OPTime, max(cgoodsname) as goodsname,max(cspec) as spec ,max(nSumAmount) as SumAmount from ScanInfo  where 1=1 ";
            // Groups by self ID only, with Barcode and batch as empty literals so the columns line
            // up with the barcode-level summary. Rows of self ID A1 with amounts 2 and 3 at prices
            // 1 and 2 give Amount 5 and Price 1.5.
            strSqlStr = strSqlStr + "   group by cSelfID ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }
        /// <summary>
        /// É¾³ýµ±Ç°¼Ç¼
        /// </summary>
        /// <param name="strBarcode"></param>
        /// <param name="strName"></param>
        /// <param name="isAccurate"></param>
        /// <returns></returns>
        public Boolean DeleteQueryData(string strBarcode, string strName, bool isAccurate) {
            // Deletes with the same barcode and name filters as the three-argument GetQueryData.
            // When both are empty or "*", only 1=1 remains and every ScanInfo row is removed.
            string strSqlStr = " delete from ScanInfo  where 1=1 ";
            if (strBarcode.Length > 0 && !strBarcode.Equals("*")) {
                if (isAccurate) strSqlStr = strSqlStr + " and cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim());
                else strSqlStr = strSqlStr + " and cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
            }
            if (strName.Length > 0 && !strName.Equals("*")) {
                if (isAccurate) strSqlStr = strSqlStr + " and cgoodsname = " + ClsCommon.GetSqlString(strName.Trim());
                else strSqlStr = strSqlStr + " and cgoodsname like " + ClsCommon.GetSqlString("%" + strName.Trim() + "%");
            }
            ClsGlobal.objTempDataConnect.DataExecute(strSqlStr);
            return true;
        }

        /// <summary>
        /// »ñµÃ¿ÕË½ÈËÐÅÏ¢
        /// </summary>
        /// <returns></returns>
        public DataTable GetNullScanInfoData() {
            // Distinct barcodes of rows still flagged 'N', without the self ID that
            // GetNullScanInfoData2 adds.
            string strSqlStr = " select distinct  cBarcode  from ScanInfo  where bUpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }

        /// <summary>
        /// °´ÕÕ»õ¼Ç¸ùÉ¨Ãè50µÄ¸ñÊ½»ñµÃbarcode¶ÔÓ¦µÄÏûÏ¢
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable getGoodsinfoData(string barcode) {
            // Barcode-only Goods lookup, without the cunits column. An empty barcode adds no
            // condition and returns every Goods row.
            string strSqlStr = "select cgoodsID,cbarcode,cgoodsname,cspec,famount,foutprice_1,foutprice_2 from Goods where 1=1 ";
            if (barcode.Length > 0) strSqlStr = strSqlStr + "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            return ClsGlobal.objTempDataConnect.DataQuery(strSqlStr);
        }

    }

}
