/*
 * Records scan entries and reads them back. update fills the label fields of a ClsScanInfo, and
 * insertScanInfo then writes it as a row to ScanInfo through ClsGlobal.objTempDataConnect.
 * DeleteDB and insertDB instead work on MachineSheet through ClsGlobal.objDataConnect.
 * updateNullScanDataAsset finds ScanInfo rows with bUpdateFlag 'N', looks up goods details for
 * each one and writes them back, setting the flag to 'Y'. The query, delete and update methods
 * build SQL from filter strings, where "*" means that filter is left out.
 */
using System;
using System.Data;
using System.Globalization;
using DBAccess.BRATANIA;
using System.Windows.Forms;


namespace Control.STK
{
    /// <summary>
    /// Its static members hide the ClsScanDataControl versions through `new`, so they only run when
    /// called through this class name, not through the base type.
    /// </summary>
    public class ClsASSETScanDataControl : ClsScanDataControl
    {
        /// <summary>
        /// Maps an origin-type code from 0 to 5 to a fixed label; any other code gives an empty
        /// string.
        /// </summary>
        new public static string getTypeName(int nOrginType)
        {
            string txt = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    txt = "无单收货";
                    break;
                case 1:
                    txt = "按单收货";
                    break;
                case 2:
                    txt = "盘点";
                    break;
                case 3:
                    txt = "XX";
                    break;
                case 4:
                    txt = "要货";
                    break;
                case 5:
                    txt = "价签收集";
                    break;
            }

            return txt;
        }

        /// <summary>
        /// Maps the same origin-type codes 0 to 5 to two-letter bill codes, for example 2 gives
        /// "CR"; codes outside that range give an empty string.
        /// </summary>
        new public static string getBillName(int nOrginType)
        {
            string txt = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    txt = "PI";
                    break;
                case 1:
                    txt = "SO";
                    break;
                case 2:
                    txt = "CR";
                    break;
                case 3:
                    txt = "RO";
                    break;
                case 4:
                    txt = "MO";
                    break;
                case 5:
                    txt = "TP";
                    break;
            }

            return txt;
        }

        /// <summary>
        /// Call this before insertScanInfo. The insert writes nType, cRemark3 and bUseFlag exactly
        /// as they stand, and this method is where they are set.
        /// </summary>
        new public static void update(Entity.STK.ClsScanInfo Aobj)
        {
            // Copies the bill number into cRemark3 so the scan row keeps it in a second column.
            Aobj.cRemark3 = Aobj.cBill;
            // nType ends up holding the text label, not a number. An unmapped origin type leaves
            // it empty.
            Aobj.nType = getTypeName(Aobj.nOrginType);
            // Only origin type 5 starts with bUseFlag "N"; every other type, including unmapped
            // ones, gets "X".
            if (Aobj.nOrginType == 5)
            {
                Aobj.bUseFlag = "N";
            }
            else
            {
                Aobj.bUseFlag = "X";
            }
        }
        /// <summary>
        /// Returns 0 once DataExecute returns without throwing and 2 if building or running the SQL
        /// throws; the boolean DataExecute returns is not looked at. On failure the exception and
        /// the SQL text are both logged.
        /// </summary>
        new public static int insertScanInfo(Entity.STK.ClsScanInfo Aobj)
        {
            string sql = string.Empty;

            try
            {

                // The 24 columns listed here line up one for one with the 24 values appended
                // below. Adding or reordering a column means changing both lists in the same
                // position.
                sql = "Insert into ScanInfo (nType,cBarcode,cBatch,cProductDate,cExpireDate,cSelfID,nAmount,nPrice,dtReceive,nChannel,nPort,nSubType,cBill,cComrade,cOperator,cStock,cOPtime,nOrginType,cRemark1,cRemark2,cRemark3,cMachineNo,bUseFlag,cScanner) ";
                
                // dtReceive is turned into text with ClsGlobal.dtFormat before it goes into the
                // statement; the other fields are passed to GetSqlString as they are.
                sql = sql + "values ( "
                                +ClsCommon.GetSqlString(Aobj.nType) +  ", "
                                +ClsCommon.GetSqlString(Aobj.cBarcode) +  ", "
                                +ClsCommon.GetSqlString(Aobj.cBatch) +  ", "
                                +ClsCommon.GetSqlString(Aobj.cProductDate) +  ", "
                                +ClsCommon.GetSqlString(Aobj.cExpireDate) +  ", "                        
                                +ClsCommon.GetSqlString(Aobj.cSelfID) +  ", "
                                +ClsCommon.GetSqlString(Aobj.nAmount) +  ", "
                                +ClsCommon.GetSqlString(Aobj.nPrice) +  ", "                       
                                +ClsCommon.GetSqlString(Aobj.dtReceive.ToString(ClsGlobal.dtFormat)) +  ", "
                                +ClsCommon.GetSqlString(Aobj.nChannel) +  ", "
                                +ClsCommon.GetSqlString(Aobj.nPort) +  ", "
                                +ClsCommon.GetSqlString(Aobj.nSubType) +  ", "                        
                                                        + ClsCommon.GetSqlString(Aobj.cBill) +  ", "
                                                        + ClsCommon.GetSqlString(Aobj.cComrade) +  ", "
                                                        +ClsCommon.GetSqlString(Aobj.cOperator) +  ", "
                                + ClsCommon.GetSqlString(Aobj.cStock) + ", "
                                + ClsCommon.GetSqlString(Aobj.cOPTime) + ", "
                                + ClsCommon.GetSqlString(Aobj.nOrginType) + ", "                        
                                + ClsCommon.GetSqlString(Aobj.cRemark1) + ", "
                                + ClsCommon.GetSqlString(Aobj.cRemark2) + ", "
                                + ClsCommon.GetSqlString(Aobj.cRemark3) + ", "
                                + ClsCommon.GetSqlString(Aobj.cMachineNo) + ", "
                                + ClsCommon.GetSqlString(Aobj.bUseFlag) + ", "
                                + ClsCommon.GetSqlString(Aobj.cScanner) 
                        
                        + ")";

                ClsGlobal.objTempDataConnect.DataExecute(sql);
            }
            catch (Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                Boundary.EAI.ClsFormInfo.LogInfo(sql);
                return 2;
            }
            return 0;
        }
        /// <summary>
        /// Empties MachineSheet on the main connection, not the temporary one that ScanInfo uses.
        /// Returns 0 when DataExecute reports true, and 2 when it reports false or throws.
        /// </summary>
        public static int DeleteDB()
        {
            string sql = string.Empty;

            try
            {              
                sql = "delete from  MachineSheet";
                if (ClsGlobal.objDataConnect.DataExecute(sql) == true)
                {
                    return 0;
                }
                else
                {
                    return 2;
                }

            }
            catch (Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                Boundary.EAI.ClsFormInfo.LogInfo(sql);
                return 2;
            }
        }

        /// <summary>
        /// Writes one MachineSheet row from a scan record, with the same 0 or 2 result rules as
        /// DeleteDB.
        /// </summary>
        public static int insertDB(Entity.STK.ClsScanInfo Aobj)
        {
            string sql = string.Empty;

            try
            {

                // The fields map by position: cBill to ID, cStock to StoreID, cSelfID to GoodsID,
                // cRemark1 to ToStoreID, nOrginType to Type, cComrade to VendorID, nType to Memo,
                // nSerial to SN, nAmount to Qty, nPrice to Price, cRemark2 to CounterNo,
                // nStartFlag to IsNewOrder, nEndFlag to SheetType and cOPTime to OrderDate.
                sql = "INSERT INTO MachineSheet(ID,StoreID,GoodsID,ToStoreID,Type,VendorID,Memo,SN,Qty,Price,Flag,CounterNo,IsNewOrder,SheetType,OrderDate) VALUES (";
               
                sql = sql + ClsCommon.GetSqlString(Aobj.cBill) + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.cStock) + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.cSelfID) + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.cRemark1) + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.nOrginType) + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.cComrade) + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.nType) + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.nSerial) + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.nAmount) + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.nPrice) + ",";
                // Flag is always written as the literal 0, with no quoting step.
                sql = sql + "0" + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.cRemark2) + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.nStartFlag) + ",";
                sql = sql + ClsCommon.GetSqlString(Aobj.nEndFlag);
                sql = sql + "," + ClsCommon.GetSqlString(Aobj.cOPTime) + ")";

                if (ClsGlobal.objDataConnect.DataExecute(sql) == true)
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
                
            }
            catch (Exception ex)
            {             
               Boundary.EAI.ClsFormInfo.LogError(ex);
               Boundary.EAI.ClsFormInfo.LogInfo(sql);
               return 2;
            }         
        }

        /// <summary>
        /// Selects ScanInfo rows whose goods details have not been filled in yet. bUpdateFlag 'N'
        /// marks them, and UpdateNullScanInfoAsset sets it to 'Y'.
        /// </summary>
        public DataTable GetNullScanInfoDataAsset()
        {
            string sql = " select ID, cSelfID,cBarcode  from ScanInfo  where bUpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(sql);
         

        }
        /// <summary>
        /// Fills in goods details for each unfilled scan row. When isLocal is true it looks them up
        /// with getGoodsinfoData2; otherwise it uses getDBGoodsinfoData. It returns true whether or
        /// not any rows were found.
        /// </summary>
        public bool updateNullScanDataAsset(bool isLocal)
        {

            DataTable dt1 = GetNullScanInfoDataAsset();
            if (dt1.Rows.Count > 0)
            {
                DataTable dt2;

                // These locals are declared once, outside the loop, but every branch below assigns
                // each of them again, so no value carries over from the previous row.
                string barcode, selfId, goodsname, spec, unit,vender,address, memo,origin;

                double stockqty;
                string strstock = string.Empty;
                string sto_dateFrom = string.Empty;
                string sto_dateTo = string.Empty;
                double price = 0;
                string updateID;
                foreach (DataRow row in dt1.Rows)
                {
                    updateID = row["ID"].ToString();
                    barcode = row["cBarcode"].ToString();
                    selfId = row["cSelfID"].ToString();
                    if (isLocal)
                    {
                        dt2 = getGoodsinfoData2(selfId, barcode);
                    }
                    else
                    {
                        dt2 = getDBGoodsinfoData(selfId, barcode);
                    }

                    // A failed central query leaves the row unfilled for the next run.
                    if (dt2 == null) continue;
                    // Only the first lookup row is used. If there are several matches, the others
                    // are ignored.
                    if (dt2.Rows.Count > 0)
                    {                      
                        string goodsID1 = dt2.Rows[0]["cgoodsID"].ToString();
                        goodsname = dt2.Rows[0]["cgoodsname"].ToString();
                        string barcode1 = dt2.Rows[0]["cbarcode"].ToString();
                        spec = dt2.Rows[0]["cspec"].ToString();
                        unit = dt2.Rows[0]["cunits"].ToString();

                        vender = dt2.Rows[0]["cvender"].ToString();
                        // The cBatch column of the goods lookup is held as address, and
                        // UpdateNullScanInfoAsset writes it back into ScanInfo.cBatch.
                        address = dt2.Rows[0]["cBatch"].ToString();
                        memo = dt2.Rows[0]["cremark"].ToString();
                       // A DBNull cell turns into an empty string through ToString.
                       string sdoublefamount10 = dt2.Rows[0]["famount"].ToString();
                        // double.Parse uses the current culture. Text that cannot be parsed, such
                        // as "" or "n/a", drops to 0 instead of stopping the loop.
                        try
                        {
                            stockqty = double.Parse(sdoublefamount10);
                        }
                        catch
                        {
                            stockqty = 0;
                        }

                        sdoublefamount10 = dt2.Rows[0]["foutprice_1"].ToString();
                        try
                        {
                            price = double.Parse(sdoublefamount10);
                        }
                        catch
                        {
                            price = 0;
                        }
                        strstock = dt2.Rows[0]["cstock"].ToString();
                        origin = dt2.Rows[0]["corigin"].ToString();
                        unit = dt2.Rows[0]["cunits"].ToString();
                        sto_dateFrom = dt2.Rows[0]["cProductDate"].ToString();
                        sto_dateTo = dt2.Rows[0]["cExpireDate"].ToString();
                   
                    }
                    else
                    {
                        // When the lookup finds nothing, the row is still written with blank
                        // details and zero amounts. Its flag becomes 'Y', so later runs do not
                        // look it up again.
                        goodsname = string.Empty;
                        spec = string.Empty;
                        unit = string.Empty;
                        stockqty = 0;
                        strstock = string.Empty;
                        origin = string.Empty;
                        unit = string.Empty;                  
                        sto_dateFrom = string.Empty;
                        vender = string.Empty;
                        address = string.Empty;
                        memo = string.Empty;
                        sto_dateTo = string.Empty;
                        price = 0;
                    }
                    // The arguments map by position: strstock goes to dept (cStock), origin to
                    // user (cComradeName), sto_dateFrom to usedate (cProductDate), sto_dateTo to
                    // color (cExpireDate) and memo to remark (cremark1).
                    UpdateNullScanInfoAsset(updateID,goodsname, spec, unit, stockqty, strstock, origin, unit, sto_dateFrom, vender, address, price, sto_dateTo, memo);
                }
            }
            return true;
        }
   
        
        /// <summary>
        /// Overwrites the goods columns of one ScanInfo row and marks it filled with bUpdateFlag
        /// 'Y'.
        /// </summary>
        public bool UpdateNullScanInfoAsset(string id, string goodsname, string spec, string unit,double stockqty,string dept,string user,string buydate,string usedate,string vendor, string address,double price3,string color,string remark)
        {
            long nId;
            // A null or non-integer id returns false before any SQL is built. For example, "42"
            // parses and becomes "where ID= 42", while "4a" stops here.
            if (id == null || !long.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out nId))
            {
                return false;
            }
            string sql;
            // The parameters go to columns by name, not by order. vendor goes to cComrade, address
            // to cBatch and color to cExpireDate.
            sql = " update  ScanInfo set bUpdateFlag='Y',cgoodsname=" + ClsCommon.GetSqlString(goodsname)
                + ",cspec=" + ClsCommon.GetSqlString(spec)
                + ",cunits=" + ClsCommon.GetSqlString(unit)
                + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty)
                + ", nPrice=" + ClsCommon.GetSqlString(price3)
                + ", cStock=" + ClsCommon.GetSqlString(dept)
                + ", cBatch=" + ClsCommon.GetSqlString(address)
                + ", cComrade=" + ClsCommon.GetSqlString(vendor)
                + ", cComradeName=" + ClsCommon.GetSqlString(user)
                + ", cremark1=" + ClsCommon.GetSqlString(remark)

                + ", cExpireDate=" + ClsCommon.GetSqlString(color)
                + ", cProductDate=" + ClsCommon.GetSqlString(usedate)
      
               
                + " where ID= " + nId.ToString(CultureInfo.InvariantCulture);
            // The return value of DataExecute is not checked, so once the id parses the method
            // returns true.
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
        }
        
        /// <summary>
        /// Returns scanned rows together with goods rows that have no scan. Filters are built in
        /// two layers: strStockfilter applies to both halves of the UNION before they are merged,
        /// and the later filters apply to the merged result. Any string filter set to "*" is left
        /// out.
        /// </summary>
        public DataTable GetQueryData(string strFrom,string strTo,string strBarcode, string strbatch, string strOPer,string strStock,int originType,bool isAccurate,
            string struseflag,string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo)
        {
            string strStockfilter = string.Empty;
            if (!strStock.Equals("*"))
            {
                strStockfilter = strStockfilter + " and cStock = "
                                                + ClsCommon.GetSqlString(strStock.Trim());
            }

            if (!strBuyFrom.Equals("*"))
            {
                // The buy range is compared against cunits, and the use range against
                // cProductDate. These are text comparisons of whatever GetSqlString produces.
                strStockfilter = strStockfilter + " and cunits>="
                                                + ClsCommon.GetSqlString(strBuyFrom);
            }
            if (!strBuyTo.Equals("*"))
            {
                strStockfilter = strStockfilter + " and cunits<="
                                                + ClsCommon.GetSqlString(strBuyTo);
            }

            if (!strUseFrom.Equals("*"))
            {
                strStockfilter = strStockfilter + " and cProductDate>="
                                                + ClsCommon.GetSqlString( strUseFrom);
            }
            if (!strUseTo.Equals("*"))
            {
                strStockfilter = strStockfilter + " and cProductDate<="
                                                + ClsCommon.GetSqlString( strUseTo);
            }
            string sql = string.Empty;
            sql =
                  " select ID AS FID, nOrginType AS OrginType, nType AS Type, cSelfID AS SelfID, cBarcode AS Barcode, cbatch AS batch,nAmount AS Amount, nPrice AS Price, dtReceive AS Receive, cOPTime AS OPTime, cProductDate AS ProductDate, cExpireDate AS ExpireDate, cMachineNo AS MachineNo, cStock AS Stock, cgoodsname AS goodsname, cspec AS spec, cunits AS units,cComrade as vender,cComradeName as Address  from ScanInfo  where 1=1  "
                  + strStockfilter;
            // The second half lists goods whose barcode never appears in ScanInfo. FID 0 and
            // OrginType -1 mark these rows. In this half foutprice_2 feeds Price, corigin feeds
            // batch and cBatch feeds Address.
            sql = sql + " UNION select 0 AS FID, -1 AS OrginType, '' AS Type,  cgoodsID AS SelfID, cBarcode AS Barcode, corigin AS batch,0 AS Amount, foutprice_2 AS Price, '' AS Receive, '' AS OPTime, cProductDate AS ProductDate, cExpireDate AS ExpireDate, '' AS MachineNo, cStock AS Stock, cgoodsname AS goodsname, cspec AS spec, cunits AS units,cvender as vender,cBatch as Address   from goods  g where 1=1   "
                + strStockfilter;

            // This is appended after the goods half's own filter, so the "not in" condition only
            // narrows the goods rows.
            sql = sql + " and g.cbarcode not in (select cbarcode from ScanInfo ) ";

            // Wrapping the UNION in a derived table lets the later conditions use the common
            // aliases, such as Barcode, SelfID, batch and OPtime, on both halves at once.
            sql = "select * from (" + sql + ") aa where 1=1  ";

            // An empty barcode and "*" both mean no barcode filter. Otherwise the value must match
            // either Barcode or SelfID.
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    sql = sql + " and (Barcode = "
                                + ClsCommon.GetSqlString(strBarcode.Trim()) + " or SelfID="
                                + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    // In non-exact mode the trimmed text is wrapped in % on both sides. For
                    // example, "123" matches any barcode or self id that contains 123.
                    sql = sql + " and (Barcode like "
                                + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or SelfID like "
                                + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }

            if (strbatch.Length > 0 && !strbatch.Equals("*"))
            {
                if (isAccurate)
                {
                    sql = sql + " and batch = "
                                    + ClsCommon.GetSqlString(strbatch.Trim());
                }
                else
                {
                    sql = sql + " and batch like "
                                    + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
                }
            }

            if (!strOPer.Equals("*"))
            {
                sql = sql + " and Operator = "
                                + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strFrom.Equals("*"))
            {
                // A date-only bound is widened to cover the whole day. strFrom gets " 00:00:00"
                // and strTo gets " 23:59:59", so both ends of the range include their full day.
                sql = sql + " and OPtime>="
                                + ClsCommon.GetSqlString( strFrom+" 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                sql = sql + " and OPtime<="
                                + ClsCommon.GetSqlString(strTo + " 23:59:59" );
            }
            // Rows are sorted by Barcode, so a goods row that was never scanned sorts among the
            // scanned rows by its barcode.
            sql = sql + "  order by Barcode ";
            return ClsGlobal.objTempDataConnect.DataQuery(sql);

        }
        /// <summary>
        /// Works like GetQueryData, but gives one row per scanned item instead of one per scan.
        /// ScanInfo rows are grouped by origin type, type, self id and barcode.
        /// </summary>
        public DataTable GetQueryData2(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strStock, 
            int originType, bool isAccurate, string struseflag,
            string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo)
        {
            string strStockfilter = string.Empty;
            if (!strStock.Equals("*"))
            {
                strStockfilter = strStockfilter + " and cStock = "
                                                + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strBuyFrom.Equals("*"))
            {
                strStockfilter = strStockfilter + " and cunits>="
                                                + ClsCommon.GetSqlString(strBuyFrom);
            }
            if (!strBuyTo.Equals("*"))
            {
                strStockfilter = strStockfilter + " and cunits<="
                                                + ClsCommon.GetSqlString(strBuyTo);
            }

            if (!strUseFrom.Equals("*"))
            {
                strStockfilter = strStockfilter + " and cProductDate>="
                                                + ClsCommon.GetSqlString( strUseFrom);
            }
            if (!strUseTo.Equals("*"))
            {
                strStockfilter = strStockfilter + " and cProductDate<="
                                                + ClsCommon.GetSqlString(strUseTo);
            }

            string sql = string.Empty;
            // For each group, Amount is the sum and every other column is the max. For example,
            // two scans of one barcode with amounts 3 and 2 and IDs 7 and 9 become one row with
            // Amount 5 and FID 9.
            sql =
                " select max(ID) AS FID, nOrginType AS OrginType, nType AS Type, cSelfID AS SelfID, cBarcode AS Barcode, max(cbatch) AS batch,sum(nAmount) AS Amount, max(nPrice) AS Price, max(dtReceive) AS Receive, max(cOPTime) AS OPTime, max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo,  max(cStock) AS Stock, max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units,max(cComrade) as vender,max(cComradeName) as OPer,max(cremark1) as remark  from ScanInfo  where 1=1  "
                + strStockfilter;

            // Here the goods half takes Price from foutprice_1 and puts corigin into OPer and
            // cremark into remark. This differs from the column choices in GetQueryData.
            sql = sql + " group by   nOrginType, nType , cSelfID , cBarcode "
                + " UNION select 0 AS FID, -1 AS OrginType, '' AS Type,  cgoodsID AS SelfID, cBarcode AS Barcode, cbatch AS batch,0 AS Amount, foutprice_1 AS Price, '' AS Receive, '' AS OPTime, cProductDate AS ProductDate, cExpireDate AS ExpireDate, '' AS MachineNo, cStock AS Stock, cgoodsname AS goodsname, cspec AS spec, cunits AS units,cvender as vender,corigin as OPer,cremark as remark   from goods  g where 1=1   "
            + strStockfilter;

            sql = sql + " and g.cbarcode not in (select cbarcode from ScanInfo ) ";

            sql = "select * from (" + sql + ") aa where 1=1  ";

            if(strBarcode.Length>0 && !strBarcode.Equals("*"))
            {
                if(isAccurate)
                {
                    sql = sql + " and (Barcode = "
                                + ClsCommon.GetSqlString(strBarcode.Trim())+ " or SelfID="
                                + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    sql = sql + " and (Barcode like "
                                + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or SelfID like "
                                + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%")+ ")";
                }
            }

           if(strbatch.Length>0 && !strbatch.Equals("*"))
           {
               if(isAccurate)
               {
                    sql = sql + " and batch = "
                                    + ClsCommon.GetSqlString(strbatch.Trim());
               }
               else
               {
                    sql = sql + " and batch like "
                                    + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
               }
           }

           if(!strOPer.Equals("*"))
           {
               sql = sql + " and Operator = "
                               + ClsCommon.GetSqlString(strOPer.Trim());
           }
            if(!strFrom.Equals("*"))
            {
                sql = sql + " and OPtime>="
                                + ClsCommon.GetSqlString(strFrom+" 00:00:00");
            }
            if(!strTo.Equals("*"))
            {
                sql = sql + " and OPtime<="
                                + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            sql = sql + "  order by Barcode ";
            return ClsGlobal.objTempDataConnect.DataQuery(sql);
        }

        /// <summary>
        /// Deletes the matching ScanInfo rows directly, with conditions on the raw column names.
        /// With every filter at "*", an empty barcode and batch, and originType 0, the statement is
        /// just "where 1=1" and removes every row.
        /// </summary>
        public bool DeleteQueryData(string strFrom,string strTo,string strBarcode,string strbatch,string strOPer,string strStock,int originType,bool isAccurate,
            string struseflag,
            string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo)
        {
            string sql = "delete from ScanInfo  where 1=1 ";
            // originType is one higher than the stored code, so 0 means any type. For example, 3
            // selects nOrginType 2.
            if(originType>0)
            {
                sql = sql + " and nOrginType = "
                                + ClsCommon.GetSqlString(originType-1);
            }
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    sql = sql + " and (cBarcode = "
                                + ClsCommon.GetSqlString(strBarcode.Trim()) + " or cSelfID="
                                + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    sql = sql + " and (cBarcode like "
                                + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or cSelfID like "
                                + ClsCommon.GetSqlString("%"  + strBarcode.Trim() + "%") +")";
                }
             }

            if (strbatch.Length > 0 && !strbatch.Equals("*"))
            {
                if (isAccurate)
                {
                    sql = sql + " and cbatch = "
                                    + ClsCommon.GetSqlString(strbatch.Trim());
                }
                else
                {
                    sql = sql + " and cbatch like "
                                    + ClsCommon.GetSqlString("%"+ strbatch.Trim() + "%");
                }
            }
            
            if (!strOPer.Equals("*"))
            {
                sql = sql + " and cOperator = "
                                + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strStock.Equals("*"))
            {
                sql = sql + " and cStock = "
                                + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strFrom.Equals("*"))
            {
                sql = sql + " and cOPtime>="
                                + ClsCommon.GetSqlString(strFrom+" 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                sql = sql + " and cOPtime<="
                                + ClsCommon.GetSqlString(strTo + " 23:59:59" );
            }
            if (!strUseFrom.Equals("*"))
            {
                sql = sql + " and cProductDate>="
                                + ClsCommon.GetSqlString( strUseFrom);
            }
            if (!strUseTo.Equals("*"))
            {
                sql = sql + " and cProductDate<="
                                + ClsCommon.GetSqlString( strUseTo);
            }
            // The bUseFlag filter takes the trimmed value, for example "N" or "X" as set by
            // update.
            if (!struseflag.Equals("*"))
            {
                sql = sql + " and bUseFlag = "
                                    + ClsCommon.GetSqlString(struseflag.Trim());
            }
            // The return value of DataExecute is not checked, so the method always reports true.
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
        }


        /// <summary>
        /// Sets bUseFlag to 'Y' on the ScanInfo rows chosen by the same origin-type, barcode,
        /// batch, operator, stock, time and use-flag filters as DeleteQueryData. It always returns
        /// true.
        /// </summary>
        public bool UpdateQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strStock, int originType, bool isAccurate,
            string struseflag, string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo)
        {
            string sql = "update  ScanInfo set bUseFlag='Y'  where 1=1 ";
            if (originType > 0)
            {
                sql = sql + " and nOrginType = "
                                + ClsCommon.GetSqlString(originType - 1);
            }
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    sql = sql + " and (cBarcode = "
                                + ClsCommon.GetSqlString(strBarcode.Trim()) + " or cSelfID="
                                + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    sql = sql + " and (cBarcode like "
                                + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or cSelfID like "
                                + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")";
                }
            }

            if (strbatch.Length > 0 && !strbatch.Equals("*"))
            {
                if (isAccurate)
                {
                    sql = sql + " and cbatch = "
                                    + ClsCommon.GetSqlString(strbatch.Trim());
                }
                else
                {
                    sql = sql + " and cbatch like "
                                    + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");
                }
            }

            if (!strOPer.Equals("*"))
            {
                sql = sql + " and cOperator = "
                                + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strStock.Equals("*"))
            {
                sql = sql + " and cStock = "
                                + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strFrom.Equals("*"))
            {
                sql = sql + " and cOPtime>="
                                + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                sql = sql + " and cOPtime<="
                                + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            if (!struseflag.Equals("*"))
            {
                sql = sql + " and bUseFlag = "
                                    + ClsCommon.GetSqlString(struseflag.Trim());
            }
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
        }
    }
}
